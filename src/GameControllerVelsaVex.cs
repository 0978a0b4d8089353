using UnityEngine;

[System.Serializable()]
public class GameControllerVelsaVex : BaseClassGameController
{	
	public GUIText guiLeft;
	public GUIText guiRight;

	public GUIStyle retryButtonStyle;
	private Rect retryButtonRect = new Rect(4,4,64,64);
	
	public AudioSource audioSource;
	
	//reference the global game controller (thus the game settings)
	private GameController globalGameController;
	
	/// <summary>
	/// Rect is a struct, so only the returned copy is scaled.
	/// </summary>
	public override Rect MultiplyRectBy (Rect myRect, float factor)
	{
		myRect.x = myRect.x * factor;
		myRect.y = myRect.y * factor;
		myRect.width = myRect.width * factor;
		myRect.height = myRect.height * factor;
		return myRect;
	}
	
	public override void Awake ()
	{
	}
	
	public override void Start ()
	{
		useGUILayout = false;
		
		globalGameController = GameController.GetInstance();
		
		// adjust our rect if we are running at high res for hidef displays
		if (Screen.width == 960) 
		{
			// At 960 wide the button becomes 8,8,128,128 instead of 4,4,64,64.
			retryButtonRect = MultiplyRectBy(retryButtonRect, 2);
		}
		
		//hide the challenge selection menu
		if (globalGameController) globalGameController.HideChallengeSelectionMenu();
		
		//show the pause button
		if (globalGameController)
		{
			globalGameController.shouldShowPauseButton = true;
		
			//update the game mode controller
			globalGameController.previousGameModeController = globalGameController.currentGameModeController;

			// Previous is copied before current is replaced; in the other order previous would
			// also point at this controller.
			globalGameController.currentGameModeController = this;
		}
	}
	
	public override void OnGUI ()
	{
		// The retry button is drawn without a global controller, or while the game is neither
		// paused nor showing instructions.
		if(!globalGameController || (!Blackbox.gameStateGameIsPaused && !Blackbox.gameStateShouldShowInstructionMenu))
		{
			// GUI.Button returns true if the button is pressed this frame.
			if (GUI.Button(retryButtonRect, string.Empty, retryButtonStyle))
			{
				//one click - one sound.
				if (audioSource) audioSource.Play();
				
				//restart the level from the beginning
				Application.LoadLevel(Application.loadedLevel);
			}
		}
	}
}
