/*
 * Holds the game's modes, the chosen mode and level with the run's score, and the menu state, and
 * survives scene loads. Awake registers every mode through AddMode, and GetInstance hands this
 * object to other scripts. Menu screens are shown through ShowMenuScreen, which keeps one current
 * and one previous screen so that goOneMenuScreenBack can step back. A mode starts with
 * SetChosenChallengeMode, which resets the run, and then switchToChosenChallengeMode, which hides
 * the menus and the other roots and then either activates the mode's root here or fades to its own
 * scene. A score goes out when the keyboard from bringUpScoreSubmissionKeyboard closes: Update
 * posts it through HSController, and the two onHighscoreSubmitting callbacks either end the run or
 * allow another try.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// The central controller, kept across scene loads: the game modes, the chosen mode and level with
/// the run's score, the state machine of the MenuScreenBaseClass screens, starting and leaving a
/// mode, pause, and the costume choice.
/// </summary>
[System.Serializable]
public class GameController : MonoBehaviour
{
	/// <summary>
	/// Set in Awake; GetInstance searches the loaded objects only while this is still unset.
	/// </summary>
	private static GameController instance;

	/// <summary>
	/// Modes in the order AddMode registered them; entry 0 is the mode chosen at start.
	/// </summary>
	public UnityScript.Lang.Array challengeModesInfoList = new UnityScript.Lang.Array();
	public UnityScript.Lang.Array infoItemsOfModesWithHSListList = new UnityScript.Lang.Array();
	/// <summary>
	/// The same GameMode objects keyed by their id, e.g. "kite"; SetChosenChallengeMode looks modes
	/// up here.
	/// </summary>
	public Hashtable challengeModesInfoHashList = new Hashtable();
	public GameMode chosenGameMode;
	public string targetChallengeSceneName;
	public bool isLiteVersion;
	public bool inDebugMode;

	public int currentLevel = 1;
	public int currentAttemptNum = 1;
	public int totalShotsAvailableThisLevel = 3;
	public int creditsAlreadyUsed;
	public int totalCreditsAvailable = 3;
	public long pointsGottenThisLevel;
	public long totalScoreThisChallenge;
	public long hsStatsCurrentModeCollectible1Count;
	public long hsStatsCurrentModeCollectible2Count;
	/// <summary>
	/// -1 means no setting is stored; SetChosenChallengeMode puts it back to -1 for every new run.
	/// </summary>
	public float powUnfilledPercentageOnFireMoment = -1;
	public int indexOfLastQuedBonusTriggerPassed = -1;
	public bool cameraTransitionIntroAlreadyPlayedForChallenge;
	public bool inShowingKeyboardForScoreSubmitMode;
	public bool scoreSubmitAlreadyTriggered;
	public bool alreadyTriggeredShowingAdmobview;
	public bool shouldShowPauseButton;
	public bool shouldShowLoadingTexture;
	public BaseClassGameController currentGameModeController;
	public BaseClassGameController previousGameModeController;

	public MenuScreenBaseClass currentMenuController;
	public MenuScreen currentMenuScreen = MenuScreen.none;
	/// <summary>
	/// Only one step of history is kept: each ShowMenuScreen moves current into previous, so an
	/// older screen is lost.
	/// </summary>
	private MenuScreen previousMenuScreen = MenuScreen.none;
	private GameObject currentMenuGO;
	private GameObject previousMenuGO;

	/// <summary>The MenuScreenBaseClass screens, indexed by MenuScreen; the buy screen has no MenuScreen.</summary>
	public GameObject[] menuScreens = new GameObject[0];
	/// <summary>
	/// Shown under the unchanged currentMenuScreen value, so going back from it returns to the
	/// screen it covered.
	/// </summary>
	public GameObject buyFullGameMenu;
	/// <summary>The roots of the modes that live in this scene, named as their GameMode.targetChallengeSceneName.</summary>
	public GameObject[] challengeRoots = new GameObject[0];
	public GameObject menuBobModelGO;
	public GameObject wheelchairBobGO;
	public GameObject pauseButton;
	public GameObject guiPauseMenuGO;
	public GUIPauseMenu guiPauseMenuScript;
	public LevelLoadFadeOnGUIBased levelLoadFadeOnGUIBased;
	public Texture2D[] costumeTextures = new Texture2D[0];
	public Material costumeMaterial;

	/// <summary>
	/// Captured from Camera.main in Start; resetCamera puts it back here after a mode's own scene
	/// or a return to the empty scene.
	/// </summary>
	private Transform menuCamera;
	private Vector3 menuCameraPosition;
	private Quaternion menuCameraRotation;

	public static GameController GetInstance()
	{
		if (!instance) instance = FindObjectOfType(typeof(GameController)) as GameController;
		return instance;
	}

	public virtual void Awake()
	{
		// DontDestroyOnLoad keeps this object, and so the registered modes and run state, across
		// every Application.LoadLevel.
		instance = this;
		DontDestroyOnLoad(gameObject);
		if (!guiPauseMenuScript && guiPauseMenuGO) guiPauseMenuScript = guiPauseMenuGO.GetComponent<GUIPauseMenu>();
		// Arguments are label, id, root or scene name, level count, whether the mode has a
		// highscore list, whether it lives in its own scene, and the info text. The order of these
		// calls is the list order, so cannonball is the default mode.
		AddMode("cannonball", "cannonball", "_challengesCannonball", 10, true, true, "Aim with the pointer, release to fire Bob. Land on the bullseye for 200 points, a crate gives 5.");
		AddMode("kite", "kite", "challengeSceneKite2D", 10, true, false, "Steer Bob through the rings by tilting. Pass the marks in order for a bonus.");
		AddMode("playground", "playground", "challengeScenePlayground", 1, false, false, "Grab Bob, move right fast and let go to throw him.");
		AddMode("level editor", "levelEditorCannonball", "_challengesCannonballEditor", 1, false, true, "Build a level with the toolbar, then press play to try it.");
		AddMode("smashing balls", "smashingBalls", "_challengesSmashingBalls", 1, true, true, "Dodge the rolling balls.");
		AddMode("test chamber", "testChamberVelsaVex", "_challengesTestChamberVelsaVex", 1, false, true, "Arrange the objects, then watch what happens.");
		AddMode("explosives", "testChamberExplosives", "SBStage1", 1, false, true, "Watch the bomb test.");
		AddMode("car crash", "car crash", "_challengesCarCrash", 1, true, true, "Arrange the obstacles, then press GO FOR IT.");
		AddMode("high rise", "high rise", "_challengesHighRise", 1, true, true, "Steer the bouncing ball up from platform to platform; a long fall ends the round.");
		// Nine AddMode calls above, so the count is 9.
		Blackbox.amountOfModesShownInModeSelectionList = challengeModesInfoList.length;
		chosenGameMode = (GameMode)challengeModesInfoList[0];
		targetChallengeSceneName = chosenGameMode.targetChallengeSceneName;
	}

	void AddMode(string label, string id, string scene, int levels, bool hasList, bool ownScene, string info)
	{
		// Each mode gets the PlayerPrefs key "unlockedLevels_" plus its id, e.g.
		// "unlockedLevels_kite", and its icon from Resources at "GUI/100percent/ModeIcon_kite".
		// The test levels > 1 holds only for cannonball and kite.
		var m = new GameMode(label, scene, id, levels, "unlockedLevels_" + id, 1, hasList, ownScene, levels > 1, hasList, Resources.Load("GUI/100percent/ModeIcon_" + id) as Texture2D, true);
		// With no saved value the default of 1 applies, so a new player has only level 1 open.
		m.unlockedLevelsCount = PlayerPrefs.GetInt(m.unlockedLevelsPlayerPrefsVarname, 1);
		m.infoLabelText = info;
		challengeModesInfoList.push(m);
		// A repeated id would replace the earlier entry here while the list kept both.
		challengeModesInfoHashList[id] = m;
		if (hasList) infoItemsOfModesWithHSListList.push(m);
	}

	public virtual void Start()
	{
		if (Camera.main) menuCamera = Camera.main.transform;
		if (menuCamera) { menuCameraPosition = menuCamera.position; menuCameraRotation = menuCamera.rotation; }
	}

	// the MenuScreenBaseClass screens
	GameObject ScreenGO(MenuScreen s) { return (int)s < menuScreens.Length ? menuScreens[(int)s] : null; }

	/// <summary>
	/// A null go records the screen as current without showing anything; setPause uses this for the
	/// pause menu.
	/// </summary>
	void ShowMenuScreen(MenuScreen s, GameObject go)
	{
		previousMenuScreen = currentMenuScreen;
		currentMenuScreen = s;
		previousMenuGO = currentMenuGO;
		currentMenuGO = go;
		if (!go) return;
		go.SetActiveRecursively(true);
		MenuScreenBaseClass screen = go.GetComponent<MenuScreenBaseClass>();
		if (screen) screen.OnSceneEnabled();
	}

	void HideMenuGO(GameObject go)
	{
		// Returns early for a null or already inactive screen, so HideAssets runs only on a screen
		// being hidden.
		if (!go || !go.active) return;
		MenuScreenBaseClass screen = go.GetComponent<MenuScreenBaseClass>();
		if (screen) screen.HideAssets();
		go.SetActiveRecursively(false);
	}

	public void SetMenuScreen(MenuScreen s, bool unused) { ShowMenuScreen(s, ScreenGO(s)); }
	public MenuScreen getPreviousMenuScreen() { return previousMenuScreen; }
	/// <summary>
	/// Skipped when both are the same object, so the screen on display is not hidden by this call.
	/// </summary>
	public void hidePreviousMenuScreen() { if (previousMenuGO != currentMenuGO) HideMenuGO(previousMenuGO); }
	public void hideCurrentMenuScreen() { HideMenuGO(currentMenuGO); }
	public void HideChallengeSelectionMenu() { HideMenuGO(ScreenGO(MenuScreen.modeSelectionMenu)); }
	public void HideLevelSelectionMenu() { HideMenuGO(ScreenGO(MenuScreen.levelSelectionMenu)); }

	/// <summary>
	/// The previous pair is read first because ShowMenuScreen overwrites it. Going back from mode
	/// selection to main menu makes mode selection the previous screen, so two calls switch between
	/// the two screens.
	/// </summary>
	public void goOneMenuScreenBack()
	{
		MenuScreen back = previousMenuScreen;
		GameObject backGO = previousMenuGO;
		hideCurrentMenuScreen();
		ShowMenuScreen(back, backGO);
	}

	public void SetApplicationState(ApplicationState state)
	{
		switch (state)
		{
			// After this, previous holds the covered screen's object, so goOneMenuScreenBack below
			// hides the buy menu and shows that screen again.
			case ApplicationState.inBuyFullGameMenu: ShowMenuScreen(currentMenuScreen, buyFullGameMenu); break;
			case ApplicationState.triggerBuyFullGame:
				// Only the store's answer changes the game: a paid purchase ends the lite version.
				if (Store.BuyFullGame()) isLiteVersion = false;
				goOneMenuScreenBack();
				break;
			case ApplicationState.inTitleScreenMenu: SetMenuScreen(MenuScreen.mainMenu, false); break;
			case ApplicationState.inMainInfoMenu: SetMenuScreen(MenuScreen.mainInfoMenu, false); break;
			case ApplicationState.inCharacterCustomizationMenu: SetMenuScreen(MenuScreen.characterCustomizationMenu, false); break;
			case ApplicationState.inChallengeSelectionMenu: SetMenuScreen(MenuScreen.modeSelectionMenu, false); break;
			case ApplicationState.inLevelSelectionMenu: SetMenuScreen(MenuScreen.levelSelectionMenu, false); break;
			case ApplicationState.inChangelogMenuMenu: SetMenuScreen(MenuScreen.changelogMenu, false); break;
			case ApplicationState.inHighscoreListMenu: SetMenuScreen(MenuScreen.highscoreListMenu, false); break;
		}
	}

	public void SetApplicationStateInOneFrame(ApplicationState state) { SetApplicationState(state); }

	// choosing and starting a mode
	public void SetChosenChallengeMode(string id)
	{
		// The id must be one registered in Awake; an unknown id gives null, and the next line then
		// throws.
		chosenGameMode = (GameMode)challengeModesInfoHashList[id];
		targetChallengeSceneName = chosenGameMode.targetChallengeSceneName;
		// Level, attempt, credits, scores, the fire setting and the submit flag all start fresh
		// for the new mode.
		currentLevel = currentAttemptNum = 1;
		creditsAlreadyUsed = 0;
		pointsGottenThisLevel = totalScoreThisChallenge = 0;
		powUnfilledPercentageOnFireMoment = -1;
		scoreSubmitAlreadyTriggered = false;
	}

	public void switchToChosenChallengeMode()
	{
		// Read again because chosenGameMode may have changed since it was last read.
		targetChallengeSceneName = chosenGameMode.targetChallengeSceneName;
		StartCoroutine(SwitchToChallengeGOByChallengeModeName(targetChallengeSceneName));
	}

	public void switchToEditor()
	{
		// Set before the switch; triggerQuitToMain clears it again.
		Blackbox.inLevelEditor = true;
		switchToChosenChallengeMode();
	}

	GameObject ChallengeRoot(string rootName)
	{
		// The first root whose name matches wins; null entries in the array are skipped.
		foreach (GameObject root in challengeRoots) if (root && root.name == rootName) return root;
		return null;
	}

	void HideChallengeRoot(GameObject root)
	{
		if (!root || !root.active) return;
		BaseClassGameController modeController = root.GetComponentInChildren<BaseClassGameController>();
		// The controller's three callbacks run while its root is still active, before the
		// deactivation below.
		if (modeController) { modeController.OnSceneDisabled(); modeController.disableComponents(); modeController.hideModeAssets(); }
		root.SetActiveRecursively(false);
	}

	/// <summary>
	/// Modes in their own scene have no entry in challengeRoots, so ChallengeRoot returns null and
	/// nothing is hidden.
	/// </summary>
	void HideChallengeOfMode(string id) { HideChallengeRoot(ChallengeRoot(((GameMode)challengeModesInfoHashList[id]).targetChallengeSceneName)); }
	public void HideScenesChallengeSceneCannonball() { HideChallengeOfMode("cannonball"); }
	public void HideScenesChallengeSceneKite2D() { HideChallengeOfMode("kite"); }
	public void HideScenesChallengePlayground() { HideChallengeOfMode("playground"); }

	/// <summary>Starts the chosen mode at currentLevel: its root in this scene, else its own scene through the fade.</summary>
	public IEnumerator SwitchToChallengeGOByChallengeModeName(string rootOrSceneName)
	{
		bool leavingOwnScene = Blackbox.currentGameModeIsInOwnScene;
		hidePreviousMenuScreen();
		hideCurrentMenuScreen();
		HideLevelSelectionMenu();
		HideChallengeSelectionMenu();
		setPause(false);
		Blackbox.chosenChallengeModeLabelName = chosenGameMode.challengeModeLabelName;
		Blackbox.currentGameModeIsInOwnScene = chosenGameMode.currentGameModeIsInOwnScene;
		hideWheelchairBob();
		// Every root but the target is shut down, whether or not it was running.
		foreach (GameObject other in challengeRoots) if (other && other.name != rootOrSceneName) HideChallengeRoot(other);
		GameObject root = ChallengeRoot(rootOrSceneName);
		// No root of that name here means the name is a scene, loaded through the fade.
		if (!root)
		{
			// The mode's scene brings its own camera.
			if (menuCamera) menuCamera.gameObject.SetActive(false);
			yield return levelLoadFadeOnGUIBased.StartCoroutine(levelLoadFadeOnGUIBased.FadeAndLoadLevel(rootOrSceneName, Color.black, 0.5f));
			yield break;
		}
		if (leavingOwnScene)
		{
			// A mode of this scene, chosen in another mode's own scene: that scene goes first, quietly, and the menu camera comes back.
			Blackbox.gameStateSceneSwitchTriggered = true;
			Application.LoadLevel("_backToEmptyScene");
			// Waits one frame so the load takes place while the flag is still set.
			yield return null;
			Blackbox.gameStateSceneSwitchTriggered = false;
			resetCamera();
		}
		root.SetActiveRecursively(true);
		shouldShowPauseButton = true;
		BaseClassGameController modeController = root.GetComponentInChildren<BaseClassGameController>();
		if (modeController)
		{
			// The old controller is kept as previousGameModeController before the new one takes
			// over.
			previousGameModeController = currentGameModeController;
			currentGameModeController = modeController;
			modeController.OnSceneEnabled();
		}
	}

	public IEnumerator triggerQuitToMain()
	{
		setPause(false);
		Blackbox.currentGameModeIsInOwnScene = false;
		Blackbox.inLevelEditor = false;
		// Waits until the pause menu's switchToStart has finished.
		yield return StartCoroutine(guiPauseMenuScript.switchToStart());
	}

	public void LoadLevelWithName(string levelName)
	{
		// This scene stays loaded under everything; going back to it is the quit to the main menu.
		if (levelName == "_menuTitleScreen") { StartCoroutine(triggerQuitToMain()); return; }
		// The fade runs as a coroutine on the fade component, not on this object.
		levelLoadFadeOnGUIBased.StartCoroutine(levelLoadFadeOnGUIBased.FadeAndLoadLevel(levelName, Color.black, 0.5f));
	}

	public void LoadLevelNumber(int level) { levelLoadFadeOnGUIBased.FadeAndLoadLevelWithLevelInt(level, Color.black, 0.5f); }

	// A plain load of "_backToEmptyScene" returns to the main menu too; the fade's own load reopens it itself.
	public virtual void OnLevelWasLoaded(int level)
	{
		// Not for a title that this load has just built (its Start opens the menu), nor during the fade.
		if (Application.loadedLevelName != "_backToEmptyScene" || Blackbox.gameStateSceneSwitchTriggered || !menuCamera) return;
		Blackbox.currentGameModeIsInOwnScene = false;
		resetCamera();
		StandardGUI gui = FindObjectOfType(typeof(StandardGUI)) as StandardGUI;
		if (!gui) return;
		gui.cams = new Camera[0];
		gui.SetupCameras();
		gui.menuClosedByGameController = false;
		gui.ShowMenu();
	}

	public void resetCamera()
	{
		// Without a camera captured in Start this does nothing.
		if (!menuCamera) return;
		menuCamera.gameObject.SetActive(true);
		menuCamera.position = menuCameraPosition;
		menuCamera.rotation = menuCameraRotation;
	}

	public void setPause(bool pause)
	{
		PauseController pauseController = FindObjectOfType(typeof(PauseController)) as PauseController;
		if (pauseController) pauseController.setPause(pause);
		// Only the pause state is recorded; the pause menu itself is drawn elsewhere. Unpausing
		// clears current but leaves the previous pair.
		if (pause) ShowMenuScreen(MenuScreen.pauseMenu, null);
		else { currentMenuScreen = MenuScreen.none; currentMenuGO = null; }
	}

	// the models in the menus
	public void showWheelchairBob() { SetWheelchairBob(true); }
	public void hideWheelchairBob() { SetWheelchairBob(false); }
	void SetWheelchairBob(bool on)
	{
		if (wheelchairBobGO) wheelchairBobGO.SetActiveRecursively(on);
		// Keeps the GUI's showingWheelchairBob flag in step with the model's visibility.
		StandardGUI guiKit = FindObjectOfType(typeof(StandardGUI)) as StandardGUI;
		if (guiKit) guiKit.showingWheelchairBob = on;
	}

	public int GetChosenCostumeTextureIndex() { return PlayerPrefs.GetInt("chosenCostumeTextureIndex", 0); }
	public void SetChosenCostumeTextureIndex(int index) { PlayerPrefs.SetInt("chosenCostumeTextureIndex", index); }
	public Texture GetChosenCostumeTexture()
	{
		int index = GetChosenCostumeTextureIndex();
		// An index at or past the array's end gives null, e.g. with 3 textures, index 5 gives
		// null.
		return index < costumeTextures.Length ? costumeTextures[index] : null;
	}
	public Material GetChosenCostumeMaterial()
	{
		// The one shared material is changed in place, so every object using it takes the chosen
		// texture.
		costumeMaterial.mainTexture = GetChosenCostumeTexture();
		return costumeMaterial;
	}

	// the run in a mode
	public void StorePreviousAttemptPowSetting(float powUnfilledPercentage) { powUnfilledPercentageOnFireMoment = powUnfilledPercentage; }
	public void challengeGameControllerOnAwake() { hideWheelchairBob(); }
	public void challengeGameControllerOnStart() { shouldShowPauseButton = true; }

	/// <summary>A completed level unlocks the next one, kept in PlayerPrefs.</summary>
	public void updateStatsOnLevelCompleted()
	{
		// With 2 levels open, finishing level 1 returns here because 2 >= 2; finishing level 2
		// saves 3. Replaying an earlier level never lowers the count.
		if (chosenGameMode.unlockedLevelsCount >= currentLevel + 1) return;
		chosenGameMode.unlockedLevelsCount = currentLevel + 1;
		PlayerPrefs.SetInt(chosenGameMode.unlockedLevelsPlayerPrefsVarname, chosenGameMode.unlockedLevelsCount);
	}

	// the score submission: a name on the touch-screen keyboard, then the run's score to the highscore server
	private TouchScreenKeyboard scoreSubmitKeyboard;

	public void bringUpScoreSubmissionKeyboard()
	{
		inShowingKeyboardForScoreSubmitMode = true;
		scoreSubmitKeyboard = TouchScreenKeyboard.Open("", TouchScreenKeyboardType.Default, false, false, false);
	}

	public virtual void Update()
	{
		// Polled each frame until the keyboard closes; the reference is then cleared, so one
		// closed keyboard is handled once.
		if (scoreSubmitKeyboard == null || scoreSubmitKeyboard.active) return;
		TouchScreenKeyboard keyboard = scoreSubmitKeyboard;
		scoreSubmitKeyboard = null;
		// A cancel, or a score already sent, only leaves keyboard mode.
		if (keyboard.wasCanceled || scoreSubmitAlreadyTriggered) { inShowingKeyboardForScoreSubmitMode = false; return; }
		// Set before posting, so only the error callback below allows a second submission.
		scoreSubmitAlreadyTriggered = true;
		HSController hs = GetComponent<HSController>();
		// The score sent is the finished levels' total plus this level's points; HSController must
		// sit on this same object.
		hs.StartCoroutine(hs.postScore(keyboard.text, totalScoreThisChallenge + pointsGottenThisLevel, "", currentLevel, chosenGameMode.hSListIdName, "", System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), Blackbox.geklautesSpiel ? "1" : "0",
			(int)Time.realtimeSinceStartup, currentAttemptNum, chosenGameMode.unlockedLevelsCount, 0, (int)hsStatsCurrentModeCollectible1Count, (int)hsStatsCurrentModeCollectible2Count, 0, 0, 0));
	}

	/// <summary>The score is on the server: the run ends and the list of its mode comes up.</summary>
	public IEnumerator onHighscoreSubmittingSuccess(string result)
	{
		inShowingKeyboardForScoreSubmitMode = false;
		// The run ends first; the highscore list opens after the return to the main menu has
		// finished.
		yield return StartCoroutine(triggerQuitToMain());
		SetApplicationState(ApplicationState.inHighscoreListMenu);
	}

	/// <summary>The server refused the score or could not be reached: the run's screen comes back with the error, and publishing can be tried again.</summary>
	public void onHighscoreSubmittingError(string error)
	{
		// Both flags are cleared so that the next closed keyboard posts again.
		inShowingKeyboardForScoreSubmitMode = scoreSubmitAlreadyTriggered = false;
		if (currentGameModeController) currentGameModeController.DisplayMessage("could not publish the score: " + error);
	}
	public void hideAdmobView() { AdView.Hide(); }
}
