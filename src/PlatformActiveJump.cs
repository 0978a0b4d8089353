using UnityEngine;

[System.Serializable]
public class PlatformActiveJump : MonoBehaviour {
	
	/// <summary>
	/// Player sends this to the platform that the ball bounces off; each bounce scores a point.
	/// </summary>
	public virtual void  hitPlatform (){
		GameControllerActiveJump gameControl = (GameControllerActiveJump) FindObjectOfType(typeof(GameControllerActiveJump));
		gameControl.score++;
	}
}
