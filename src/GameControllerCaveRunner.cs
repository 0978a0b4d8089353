/*
 * Tracks run distance and gems for the cave runner mode, raises the level whenever distance passes
 * a growing threshold, and draws the HUD. On a level-up, Update sets LevelUp, puts the banner at
 * the right edge, speeds up the player and changes the platform generator's ranges and rates.
 * OnGUI clears LevelUp on its next pass, then slides the banner left until it is offscreen.
 * TotalDistance and TotalGems are only read here; EndLevel saves them, fills the shared score
 * controller and loads the end scene.
 */
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;
[System.Serializable]
public class GameControllerCaveRunner : MonoBehaviour
{
	private GameObject Player;
	private GameObject PlatformCreator;
	public int CurrentLevel = 1;
	public int DistanceToLevelUp = 100;
	public string[] LevelUpText;
	private string CurrentLevelUpText;
	private bool LevelUp;
	public int LevelUpRumble = 200;
	public float MaxSpeedChange = 0.1f;
	public float PlatformWidthChange = 0.05f;
	public float PlatformLengthChange = 0.05f;
	public float PlatformHeightChange = 0.05f;
	public float PlatformGapChange = 0.05f;
	public float PlatformRotateChange = 0.05f;
	public float PlatformShiftChange = 0.05f;
	public float ObstacleRateChange = 0.05f;
	public float GemRateChange = 0.05f;
	/// <summary>
	/// Starts fully offscreen to the left, so no banner shows before the first level-up.
	/// </summary>
	private float LevelUpPosX = -Screen.width;
	[HideInInspector()]
	public float TotalDistance;
	private float LastLevelDistance;
	[HideInInspector()]
	public float TotalGems;
	private GameController globalGameController;
	public GUISkin GUIskin;
	public Texture2D Gems;
	private float targetY;
	public virtual void Start()
	{
		useGUILayout = false;
		Physics.gravity = new Vector3(0.0f, -20.0f, 0.0f);
		globalGameController = GameController.GetInstance();
		Player = GameObject.FindWithTag("PlayerCaveRunner");
		PlatformCreator = GameObject.FindWithTag("PlatformCreator");
	}
	public virtual void Update()
	{
		if (Blackbox.gameStateGameIsPaused || Blackbox.gameStateShouldShowInstructionMenu)
		{
			return;
		}
		// The threshold is DistanceToLevelUp times the level plus the distance at the last
		// level-up; with 100, level-ups come at 100, 300 and 600.
		if (!LevelUp && !(TotalDistance < (float)DistanceToLevelUp * (float)CurrentLevel + LastLevelDistance))
		{
			LevelUp = true;
			LastLevelDistance = TotalDistance;
			CurrentLevel++;
			LevelUpPosX = Screen.width;
			// LevelUpText needs at least one entry; the integer Random.Range excludes its upper
			// bound, so any entry can be picked.
			CurrentLevelUpText = LevelUpText[Random.Range(0, LevelUpText.Length)];
			Shake shake = Camera.main.GetComponent("Shake") as Shake;
			shake.ob = LevelUpRumble;
			PlayerControlsCaveRunner playerControls = Player.GetComponent("PlayerControlsCaveRunner") as PlayerControlsCaveRunner;
			playerControls.MaxSpeed = playerControls.MaxSpeed + MaxSpeedChange;
			PlatformCreator platformCreator = this.PlatformCreator.GetComponent("PlatformCreator") as PlatformCreator;
			platformCreator.PlatformWidthRange.x = platformCreator.PlatformWidthRange.x + PlatformWidthChange;
			platformCreator.PlatformWidthRange.y = platformCreator.PlatformWidthRange.y + PlatformWidthChange;
			platformCreator.PlatformLengthRange.x = platformCreator.PlatformLengthRange.x + PlatformLengthChange;
			platformCreator.PlatformLengthRange.y = platformCreator.PlatformLengthRange.y + PlatformLengthChange;
			// Height, rotation and shift ranges widen both ways (minimum down, maximum up), while
			// width, length and gap ranges both move up.
			platformCreator.PlatformHeightRange.x = platformCreator.PlatformHeightRange.x - PlatformHeightChange;
			platformCreator.PlatformHeightRange.y = platformCreator.PlatformHeightRange.y + PlatformHeightChange;
			platformCreator.PlatformGapRange.x = platformCreator.PlatformGapRange.x + PlatformGapChange;
			platformCreator.PlatformGapRange.y = platformCreator.PlatformGapRange.y + PlatformGapChange;
			platformCreator.PlatformRotateRange.x = platformCreator.PlatformRotateRange.x - PlatformRotateChange;
			platformCreator.PlatformRotateRange.y = platformCreator.PlatformRotateRange.y + PlatformRotateChange;
			platformCreator.PlatformShiftRange.x = platformCreator.PlatformShiftRange.x - PlatformShiftChange;
			platformCreator.PlatformShiftRange.y = platformCreator.PlatformShiftRange.y + PlatformShiftChange;
			platformCreator.ObstacleRate = platformCreator.ObstacleRate + ObstacleRateChange;
			platformCreator.GemRate = platformCreator.GemRate + GemRateChange;
		}
	}
	public virtual void prepareScoreForScoreSubmission()
	{
		int pointsPerGem = 100;
		int pointsPerMetre = 10;
		// For example, 250.7 m and 3 gems give 2507 + 300 = 2807 points; the long cast truncates
		// any fraction.
		float score = TotalDistance * pointsPerMetre + TotalGems * pointsPerGem;
		globalGameController.totalScoreThisChallenge = (long)score;
		globalGameController.currentLevel = CurrentLevel;
		globalGameController.hsStatsCurrentModeCollectible1Count = (long)TotalDistance;
		globalGameController.hsStatsCurrentModeCollectible2Count = (long)TotalGems;
	}
	public virtual void EndLevel()
	{
		// The int casts drop fractions, so 99.9 m is stored as 99.
		PlayerPrefs.SetInt("TotalDistance", (int)TotalDistance);
		PlayerPrefs.SetInt("TotalGems", (int)TotalGems);
		// The score is filled in before the scene load, which replaces this scene's objects.
		prepareScoreForScoreSubmission();
		Application.LoadLevel("endCaveRunner");
	}
	public virtual void OnGUI()
	{
		// Hides the HUD during scene switches, pauses, the instructions menu or a zero time scale.
		if (Blackbox.gameStateSceneSwitchTriggered || Time.timeScale == 0 || Blackbox.gameStateGameIsPaused || Blackbox.gameStateShouldShowInstructionMenu)
		{
			return;
		}
		GUI.skin = GUIskin;
		if (Blackbox.retinaDevice)
		{
			GUI.Label(new Rect(Mathf.Min(Screen.width - 240f, Screen.width * 0.98f), Mathf.Min(2f, Screen.height * 0.01f), 0f, 0f), Mathf.Round(TotalDistance).ToString() + " M");
		}
		else
		{
			GUI.Label(new Rect(Mathf.Min(Screen.width - 180f, Screen.width * 0.98f), Mathf.Min(2f, Screen.height * 0.01f), 0, 0), Mathf.Round(TotalDistance).ToString() + " M");
		}
		GUI.Label(new Rect(-22f, Mathf.Min(2f, Screen.height * 0.01f), 200f, 0f), "Level: " + CurrentLevel);
		// The gem counter sits at 10% of screen height and at least 50 px down (90 on retina); a
		// 1080 px screen gives 108.
		targetY = Mathf.Max(50f, Screen.height * 0.1f);
		if (Blackbox.retinaDevice)
		{
			targetY = Mathf.Max(targetY, 90f);
		}
		GUI.Label(new Rect(Screen.width * 0.93f, targetY, 0f, 0f), TotalGems.ToString());
		GUI.DrawTexture(new Rect(Screen.width * 0.94f, targetY, 32f, 32f), Gems);
		// The banner is drawn only while LevelUp is false and its x is above -Screen.width; the
		// first pass after a level-up takes the else branch and only clears the flag.
		if (!LevelUp && !(LevelUpPosX <= -Screen.width))
		{
			GUI.Label(new Rect(LevelUpPosX, Screen.height * 0.85f, 200f, 50f), CurrentLevelUpText, "LevelUp");
			// Moves 10 px on every OnGUI call, not scaled by time.
			LevelUpPosX -= 10.0f;
		}
		else
		{
			if (LevelUp)
			{
				LevelUp = false;
			}
		}
	}
	public virtual void Main()
	{
	}
}
