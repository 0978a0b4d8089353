/*
 * Shows the game-over screen. When enabled, it hides the first GUIText found, reads the final
 * score from PlayerPrefs and saves it as the high score if it is higher. OnGUI draws the title,
 * both scores and a Play Again button that calls restartGame on the game controller.
 */
using UnityEngine;

[System.Serializable]
public class gameover_GUI : MonoBehaviour {
	
	private int aScore;
	private int highScore;
	private bool gotHighScore;
	private GameControllerActiveJump gameControl;
	
	public StandardGUI guiController;
	
	public GUIText ingameScoreText;
	
	private Rect playAgainButtonRect;
	public virtual void  OnEnable (){
		ingameScoreText = FindObjectOfType(typeof(GUIText)) as GUIText;
		ingameScoreText.enabled = false;
			
		// Missing keys read as 0, so any positive first score becomes the high score.
		aScore = PlayerPrefs.GetInt("finalScore");
		highScore = PlayerPrefs.GetInt("highScore");
		if(aScore > highScore){
			highScore = aScore;
			PlayerPrefs.SetInt("highScore", aScore);
		}
	} 
	
	public virtual Rect MultiplyRectBy(Rect myRect, float factor)  {
		myRect.x = myRect.x * factor;
		myRect.y = myRect.y * factor;
		myRect.width = myRect.width * factor;
		myRect.height = myRect.height * factor;
		return myRect;
	}
	
	public virtual void  Start (){
		
		guiController = FindObjectOfType(typeof(StandardGUI)) as StandardGUI;
		
		// On 960-wide or retina screens the rect is doubled, e.g. 180×49 becomes 360×98.
		playAgainButtonRect = new Rect(Screen.width/2 - 90, 290, 180, 49);
		if (Screen.width == 960 || Blackbox.retinaDevice)
			playAgainButtonRect = MultiplyRectBy(playAgainButtonRect, 2);
	}
	
	public virtual void  OnGUI (){
		if (Screen.width == 960 || Blackbox.retinaDevice)
			playAgainButtonRect.x = Screen.width/2 - 360;
		
		//has this check around it to make sure we don't show this until the game is actually over and scoreboard is shown
		if(Blackbox.gameStateSceneSwitchTriggered || Time.timeScale == 0 || Blackbox.gameStateGameIsPaused ||
		Blackbox.gameStateShouldShowInstructionMenu) return;
		
		
		if(guiController) GUI.skin = GUI.skin = guiController.mySkin;
		
		if(Blackbox.gameStateGameIsPaused || Blackbox.gameStateShouldShowInstructionMenu) return;
		
		// The controller is found on the first draw and cached.
		if(null == gameControl) gameControl = (GameControllerActiveJump) FindObjectOfType(typeof(GameControllerActiveJump));
		
		if(guiController) GUI.skin = GUI.skin = guiController.mySkin;

		// The position is recomputed every frame, centred and 20 pixels above the bottom,
		// overriding the positions set in Start and above.
		playAgainButtonRect.x = (Screen.width/2) - (playAgainButtonRect.width / 2);
		playAgainButtonRect.y = Screen.height - (playAgainButtonRect.height + 20);
		if(GUI.Button(playAgainButtonRect, "PLAY AGAIN")){
			gameControl.restartGame();
		}
		
		GUI.Label (new Rect ((Screen.width/2) - (280/2), 50, 280, 49),"GAME OVER");
		GUI.Label (new Rect ((Screen.width/2) - (320/2), 110, 320, 49),"TOTAL SCORE: " + aScore);
			
		GUI.Label (new Rect ((Screen.width/2) - (320/2), 170, 320, 49),"BEST SCORE : " + highScore);
	} 
	
}
