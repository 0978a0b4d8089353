/*
 * A serializable plain class, not a MonoBehaviour, whose virtual Update is empty.
 */
using UnityEngine; 

[System.Serializable]
public class ChallengeGameController {
	
	public virtual void Update () {
	}
}
