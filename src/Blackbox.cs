using UnityEngine;

[System.Serializable]
public class Blackbox : MonoBehaviour {
	
	public static float camSteer = 0.0f;

	
	// this is for accelerometer + livefilter  !(for z-accelerometer)!, the lower the value, the more sensitive (think of -/+ 0.1 is very sensitive, -/+1.8 is not sensitive at all
	// this hides the legacy code name, will reference this attribute for showing smashingBalls in the universal version
	public static float accelerometerSensitivitySmashingBalls = 0.9f;

	
	public static bool isRunningOnMobile = true;  // -> thats the only left over, has to be checked once
	
	
	public static bool isRunningInEditor  =false;
	
	
	public static bool retinaDevice = false; 

	
	public static GUISkin defaultGUISkin;  // for example CppGameskin.guiSkin or WhiteGuiSkin.guiSkin
	
	public static BaseClassGameController gameControllerCurrentGameMode;
	
	public static string chosenChallengeModeLabelName;  // this is also used for car, because we dont want to create a new carModel every time
	
	
	public static string currentGameVersion = "1010";
	
	
	public static bool inLevelEditor  =false;   // since the same script resides in both scenes
	
	public static bool currentGameModeIsInOwnScene = false;
	
	
	public static float amountOfModesShownInModeSelectionList; 
	
	
	// security things
	public static bool geklautesSpiel;
	
	
	// central mechanism which gets triggered by the pause menu like triggering all the bools to false so nothing happens during transition and some stats stuff executing
	public static bool gameStateGameIsPaused = false;
	
	
	/// <summary>
	/// Blocks aiming and firing in the same way as the pause flag while the instruction menu is
	/// shown.
	/// </summary>
	public static bool gameStateShouldShowInstructionMenu = false;
	

	public static bool gameStateSceneSwitchTriggered = false;

}
