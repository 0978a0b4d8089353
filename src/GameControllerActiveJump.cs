using UnityEngine;

/// <summary>
/// The round of the bouncing ball: the ball hangs still for a second, then bounces up the platforms,
/// each bounce a point; a fast fall ends the round, keeps the score as "finalScore" and shows the
/// game-over screen, whose PLAY AGAIN reloads the scene.
/// </summary>
[System.Serializable]
public class GameControllerActiveJump : MonoBehaviour {
	
	public float gameWidth = 2.5f;  // the ball stops at plus or minus this x
	public Player player;
	public gameover_GUI gameoverGUI;  // disabled until the round ends
	public GUIText scoreText;
	public int score;
	
	public virtual void  Start (){
		score = 0;
		SmoothFollowActiveJump follow = FindObjectOfType(typeof(SmoothFollowActiveJump)) as SmoothFollowActiveJump;
		if (follow) follow.setTarget(player.transform);
		Invoke("startGame", 1);
	}
	
	public virtual void  startGame (){
		player.gameStart();
	}
	
	public virtual void  Update (){
		scoreText.text = "" + score;
	}
	
	public virtual void  endGame (){
		player.gameEnd();
		PlayerPrefs.SetInt("finalScore", score);
		gameoverGUI.enabled = true;
	}
	
	public virtual void  restartGame (){
		Application.LoadLevel(Application.loadedLevel);
	}
}
