/*
 * Pauses and resumes the game by setting Time.timeScale to 0 or 1 and sending DidPause to every
 * active GameObject. It also stores level-completed and killed flags set from outside, and
 * restores the time scale to 1 on quit.
 */
using UnityEngine;

[System.Serializable]
public class PauseController : MonoBehaviour
{



	
	public		bool			paused = false;
	private		bool 			levelCompleted;
	private		bool			playerKilled;
	public		bool			mouseIsOnMe;


	public		AudioSource		audioSource;
	
	private		GameController		globalGameController;
	private		GUIPauseMenu		guiPauseMenuController;
	
	private		bool			wasLocked = false;	
	
	public virtual void  Awake (){
		audioSource = GetComponentInChildren(typeof(AudioSource)) as AudioSource;

	}
	
	public virtual void  onLevelCompleted ( bool completed  ){
		levelCompleted = completed;
	}
	
	public virtual void  onKilled ( bool killed  ){
		playerKilled = killed;
	}

	public virtual void  Start (){
		globalGameController = GameController.GetInstance();
		guiPauseMenuController = GUIPauseMenu.GetInstance();
		
	}
	
        
        

	
	public virtual void  OnApplicationQuit (){
		Time.timeScale = 1;
	}
	
	
	
	
	public virtual void  setPause ( bool pause  ){
		// Resets input axes so input held before the change does not carry over.
		Input.ResetInputAxes();
		
		
		// FindObjectsOfType returns only active objects; DontRequireReceiver lets objects without
		// a DidPause method pass silently.
		Object[] gameObjectObjectsInScene = FindObjectsOfType(typeof(GameObject));
		
		foreach (GameObject go in gameObjectObjectsInScene) {
			go.SendMessage("DidPause", pause, SendMessageOptions.DontRequireReceiver);
		}
		
		
		if (pause) {
			 mouseIsOnMe = true;
			Time.timeScale = 0;
		} else {
			mouseIsOnMe = false;
		
			Time.timeScale = 1.0f;
		}
		
		paused = pause;
	}
	
	
	/// <summary>
	/// Empty receiver, so the broadcast also reaches this object without any effect.
	/// </summary>
	public virtual void  DidPause ( bool pause  ){
	}
	
	
	
	
	
	public virtual void  Update (){
	}
}
