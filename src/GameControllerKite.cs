/*
 * Runs one level of a kite challenge in a Unity scene. It restores the controllable object's start
 * pose, takes the level's point and ring targets from two 20-entry tables, and steps a state
 * machine through camera intro views into aiming and flying. Update advances that state each
 * frame, the camera switcher calls back OnCameraReachedTargetViewPosition when a view is reached,
 * and the hit callbacks add points and count rings. Level points, attempts, credits and the level
 * number live in the global GameController and are copied back by
 * getPlayerVarsFromGlobalGameController. OnGUI draws the HUD and the end-of-level screens, and
 * neither it nor Update acts until OnSceneEnabled has set sceneIsActivated.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Per-scene controller for the kite mode; it overrides the BaseClassGameController hooks that the
/// global GameController and the camera switcher call at each step of a try.
/// </summary>
[System.Serializable]
public class GameControllerKite : BaseClassGameController {
	/// <summary>
	/// hookup variables
	/// </summary>
	public StandardGUI guiControllerStandardGUI;
	public BloomAndFlares bloomAndFlaresEffect;
	public GardaliaZoomCamera zoomCameraControl;
	/// <summary>
	/// Anchor for the top-left retry button. Its size is doubled in Start on 960-pixel-wide
	/// screens, and the HUD labels and the end screen buttons take their positions and heights from
	/// it.
	/// </summary>
	Rect retryButtonRect = new Rect(4, 4, 64, 64);
	public GUIStyle retryButtonStyle;
    public Rect posRec;
	public Rect posRecOutline;
    Rect generalUsageRect;
	public GUIStyle systemmessagefontRedLabel;
	public GUIStyle styleRedLabel;
	
	/// <summary>
	/// Last hit message built by OnRingHit, OnCrateHit or OnBullseyeHit before it is queued for
	/// display.
	/// </summary>
	public string m;
	/// <summary>
	/// Set by OnSceneEnabled and cleared by OnSceneDisabled. Update and OnGUI do nothing while it
	/// is false.
	/// </summary>
	bool sceneIsActivated;
	public Texture2D wheelchairBobTexture;
	
	/// <summary>
	/// prefab variables
	/// </summary>
	private bool inDebugMode;
	/// <summary>
	/// False until the first reloadLevelForNextTry after the scene is enabled. After that, every
	/// reload resets the aiming view to the current level's entry in camAimingViewPosInLevels.
	/// </summary>
	private bool alreadyShownCloseupZoomBefore = false;
	public Texture queuedPointTriggerTexture;
	/// <summary>
	/// Pose captured in Awake and again in Start. Each reload puts the controllable object back to
	/// it.
	/// </summary>
	private Vector3 bobsStartPosition;
	private Quaternion bobsStartRotation;
	public Transform camViewAimingPosCloseupZoomPosForLervel1;
	public GameObject gameObjectBobContainerRigidBodyShootersion;
	public GameObject[] bullseyeTargetsInLevels;
	public Transform[] camAimingViewPosInLevels;
	public GameObject allLevelObjectsContainer;
	public GameObject[] currentLevelsObjectsContainer;
	/// <summary>
	/// State held before the last SetApplicationState call. OnCameraReachedTargetViewPosition reads
	/// it to decide which intro step follows, because Update moves the current state to idleWait as
	/// soon as it starts a camera move.
	/// </summary>
	ApplicationState previousApplicationState = ApplicationState.preShootInitPhase;
	
	MessageDisplayer messageDisplayer;
	
	public GUIText guiDistanceTravelled; // the GUIText to output points to
	CameraCTRLViewSwitcherKite viewSwitcher;
	/// <summary>
	/// Cached result of GetInstance. It is filled lazily by a scene search.
	/// </summary>
	[System.NonSerialized]
	static GameControllerKite instance;

	public GameObject ingameBobControllableGO;
	
	SpaceshipKite2D bobInputScript;
	GameController globalGameController;
	PauseController pauseController;
	
	public GameObject[] ingameGuiElements;
	public GameObject pauseGui;
	
	public GUIStyle systemmessagefont;
	
	CameraScrollingRocket cameraScrollingScript;
	CameraFocusRocket cameraFocusScript;
	
	string userInputText = string.Empty;
	public GameObject guiIphoneKeyboardForScoreSubmit;
	
	/// <summary>
	/// Queue of hit messages. DisplayMessage appends, DeleteOldestMessage removes from the front,
	/// and UpdateDisplay joins them into formattedMessages for OnGUI.
	/// </summary>
	UnityScript.Lang.Array messages = new UnityScript.Lang.Array();
	string formattedMessages;
	
	public bool ShowNextTryGuiButton = false;

	public Vector3 powMeterTargetPosition;
	public GameObject pauseButton;
	public GUIStyle style;
	
	private bool shouldDisplayTopPointsHud = false;
	private bool shouldDisplayCurrentAttemptPointResult = false;
	
	
	// end prefab variables
	
	public Texture iPhoneControlsHelpIconTiltControlsTexture;
	public Texture powMeterLabel;
	public Texture powBarBg;
	public Texture powBarFill;
	public Texture powMeterMarker;
	public Texture nextTryTexture;
	public Texture labelHeaderLevelWon;
	public Texture labelHeaderAllLevelsWon;
	public Texture labelHeaderLevelLost;
	
	/// <summary>
	/// Set to "fill" on each reload.
	/// </summary>
	string powFillMode = "fill";
	
	
	public GUIStyle customGuiStyleGeneralButtonStyle;
	public GUIStyle customGuiStyleNextLevelButtonStyle;
	public GUIStyle customGuiStyleNextTryButtonStyle;
	public GUIStyle customGuiStyleQuitSubmitScoreButtonStyle;
	public GUIStyle customGuiStyleSubmitScoreButtonStyle;
	public GUIStyle customGuiStyleRetryLevelButtonStyle;
	public GUIStyle customGuiStyleQuitToMainButtonStyle;
	public GUIStyle customGuiStyleSkipAttemptButtonStyle;	
	
	/// <summary>
	/// True once the level's attempts are over or the ring and point targets are both reached.
	/// OnGUI then hides the HUD and draws the won or lost screen, and the retry button during
	/// flight is hidden.
	/// </summary>
	bool showOnAfterAllAttemptsThisLevelHaveEndedGUI = false;
	long pointsGottenThisAttempt;
	int currentAttemptNum;
	/// <summary>
	/// Fixed at 10000 by getPlayerVarsFromGlobalGameController. Because of this, the "attempts
	/// remain" checks pass until OnRingHit sets the attempt number equal to it on a win.
	/// </summary>
	int totalShotsAvailableThisLevel;
	int totalLevelsAvailable;
	long pointsGottenThisLevel;
	long totalScoreThisChallenge;
	/// <summary>
	/// Both targets are read from the tables at index currentLevel - 1. For example, level 1 needs
	/// 100 points and 5 rings, and level 10 needs 325 points and 7 rings.
	/// </summary>
	int targetPointsRequiredThisLevel;
	int targetRingCountToPassInThisLevel;
	int ringCountAlreadyPassedInThisLevel;
	
	/// <summary>
	/// Local copy of the global credit count. OnGUI sets it to the global value plus one when a
	/// level is lost, and initRetry writes it back to the global controller.
	/// </summary>
	int creditsAlreadyUsed;
	int totalCreditsAvailable;
	
	UnityScript.Lang.Array targetPointsRequiredInLevelsJSArray;
	
	UnityScript.Lang.Array targetRingCountToPassInLevelsJSArray;
	
	float[] targetPointsRequiredInLevelsBuiltinArray;
	float[] targetRingCountToPassInLevelsBuiltinArray;
	
	public AudioSource audioSource;
	
	public override void  OnEnable (){
	
	}
	
	/// <summary>
	/// Prepares the scene for a new challenge run. It hides the menu model, resets the credits, and
	/// hooks up the camera, audio and pause-button references. It then fills the target tables,
	/// resolves the current level, sets the aiming view, switches on that level's objects, and
	/// finally calls reloadLevelForNextTry to start the first try. The tables must be filled before
	/// any lookup by level.
	/// </summary>
	public override  void OnSceneEnabled (){
		
		globalGameController = GameController.GetInstance();
		// Clearing this flag makes the first reloadLevelForNextTry of this run play the full
		// camera intro.
		globalGameController.cameraTransitionIntroAlreadyPlayedForChallenge = false; // in the GameControllerKite OnSceneEnabled set cameraTransitionIntroAlreadyPlayedForChallenge false for all levels obviously
		
		if (globalGameController.menuBobModelGO) {
			globalGameController.menuBobModelGO.SetActiveRecursively(false);	
		}
		
		creditsAlreadyUsed = 0;
		
		gameIsPaused = false;
		
		// hookup camera stuff
		viewSwitcher = Camera.main.GetComponent("CameraCTRLViewSwitcherKite") as CameraCTRLViewSwitcherKite; 
		viewSwitcher.enabled = true;
		viewSwitcher.OnSceneEnabled();
		// The audio source of the global controller is played on button presses and when the next
		// level starts.
		audioSource = globalGameController.GetComponent(typeof(AudioSource)) as AudioSource;
		
		pauseButton = globalGameController.pauseButton;
		
		// hookups
		totalLevelsAvailable = globalGameController.chosenGameMode.levelCount;
		
		ringCountAlreadyPassedInThisLevel = 0;
		
		this.useGUILayout = false;
		// Puts the controllable object back to the pose captured in Awake or Start, before any
		// level objects are switched on.
		ingameBobControllableGO.transform.position = bobsStartPosition;
		ingameBobControllableGO.transform.rotation = bobsStartRotation;
		style = new GUIStyle(systemmessagefont);
		style.normal.textColor = new Color(255f, 255f, 255f, 1f);
		
	
		messageDisplayer = MessageDisplayer.GetInstance();
		
		// Entry n - 1 holds the point target for level n. There are 20 entries, so a level above
		// 20 would index past the end.
		targetPointsRequiredInLevelsJSArray = new UnityScript.Lang.Array();
		
		targetPointsRequiredInLevelsJSArray.Add(100); // 1
		targetPointsRequiredInLevelsJSArray.Add(140);
		targetPointsRequiredInLevelsJSArray.Add(180);
		
		targetPointsRequiredInLevelsJSArray.Add(225);
		targetPointsRequiredInLevelsJSArray.Add(225); // 5
		targetPointsRequiredInLevelsJSArray.Add(225);// 6
		targetPointsRequiredInLevelsJSArray.Add(225); // 7
		
		targetPointsRequiredInLevelsJSArray.Add(225); // 8
		
		targetPointsRequiredInLevelsJSArray.Add(250); // 9
		targetPointsRequiredInLevelsJSArray.Add(325); // 10
		
		targetPointsRequiredInLevelsJSArray.Add(300); // 11
		targetPointsRequiredInLevelsJSArray.Add(300); // 12
		targetPointsRequiredInLevelsJSArray.Add(300); // 13
		targetPointsRequiredInLevelsJSArray.Add(300); // 14		
		targetPointsRequiredInLevelsJSArray.Add(300); // 15
		
		
		targetPointsRequiredInLevelsJSArray.Add(355); // 16
		
		targetPointsRequiredInLevelsJSArray.Add(300); // 17
		targetPointsRequiredInLevelsJSArray.Add(300); // 18
		targetPointsRequiredInLevelsJSArray.Add(350); // 19
		
		targetPointsRequiredInLevelsJSArray.Add(320); // 20
	
	
		// Ring targets, laid out the same way as the point table. Entry n - 1 is the number of
		// counted rings level n needs.
		targetRingCountToPassInLevelsJSArray = new UnityScript.Lang.Array();
	
		targetRingCountToPassInLevelsJSArray.Add(5); // 1
		targetRingCountToPassInLevelsJSArray.Add(5);
		targetRingCountToPassInLevelsJSArray.Add(6);
		
		targetRingCountToPassInLevelsJSArray.Add(5);
		targetRingCountToPassInLevelsJSArray.Add(5);
		targetRingCountToPassInLevelsJSArray.Add(5);
		targetRingCountToPassInLevelsJSArray.Add(5);
		targetRingCountToPassInLevelsJSArray.Add(5);
		
		targetRingCountToPassInLevelsJSArray.Add(5);
		targetRingCountToPassInLevelsJSArray.Add(7); // 10
		
		targetRingCountToPassInLevelsJSArray.Add(6);
		targetRingCountToPassInLevelsJSArray.Add(6);
		targetRingCountToPassInLevelsJSArray.Add(7);
		targetRingCountToPassInLevelsJSArray.Add(7); // 14
		targetRingCountToPassInLevelsJSArray.Add(6);
		
		
		targetRingCountToPassInLevelsJSArray.Add(10); // 16
		
		targetRingCountToPassInLevelsJSArray.Add(7);
		targetRingCountToPassInLevelsJSArray.Add(7);
		targetRingCountToPassInLevelsJSArray.Add(9);
		
		targetRingCountToPassInLevelsJSArray.Add(6); // 20
	
		// The level number is only known after this copy from the global controller.
		getPlayerVarsFromGlobalGameController();
		
	
		currentLevel = globalGameController.currentLevel;
		
		// A level of 0 is treated as level 1, here and in the global controller that each reload
		// reads it from, so the table lookups stay in range.
		if (currentLevel == 0) {
			Debug.Log("didn't know level!!");
			currentLevel = globalGameController.currentLevel = 1;
		}
		
		
		// Convert.ToInt32 turns the boxed table entries into ints. Level 3, for example, reads
		// entry 2 and gets 180 points and 6 rings.
		targetPointsRequiredThisLevel = System.Convert.ToInt32(targetPointsRequiredInLevelsJSArray[currentLevel - 1]);
		targetRingCountToPassInThisLevel = System.Convert.ToInt32(targetRingCountToPassInLevelsJSArray[currentLevel - 1]);
		
		cameraScrollingScript = Camera.main.GetComponent("CameraScrollingRocket") as CameraScrollingRocket;	
		// The scrolling, focus and input scripts stay off until Update reaches aimingPhase and
		// switches them on.
		cameraScrollingScript.enabled = false;
		cameraFocusScript = Camera.main.GetComponent("CameraFocusRocket") as CameraFocusRocket;	
		cameraFocusScript.enabled = false;
		
		bobInputScript = ingameBobControllableGO.GetComponent("SpaceshipKite2D") as SpaceshipKite2D;	
		bobInputScript.enabled = false;
		
		if (currentLevel > -1 || alreadyShownCloseupZoomBefore) {
			viewSwitcher.view3 = camAimingViewPosInLevels[currentLevel - 1];
		} else if(!alreadyShownCloseupZoomBefore) {
			viewSwitcher.view3 = camViewAimingPosCloseupZoomPosForLervel1;
			Camera.main.transform.position = camViewAimingPosCloseupZoomPosForLervel1.transform.position;
		} else {
			viewSwitcher.view3 = camAimingViewPosInLevels[currentLevel - 1];	
		}
		
		// All level objects are switched off first and the current container is switched on last;
		// the container of all levels itself stays on, so the current level inside it is active.
		allLevelObjectsContainer.SetActiveRecursively(false);
		allLevelObjectsContainer.active = true;
		
		// One container per level, indexed by currentLevel - 1. Level 1 uses entry 0.
		GameObject currentContainer = currentLevelsObjectsContainer[currentLevel - 1] as GameObject;
		currentContainer.SetActiveRecursively(true);
		
		// Set only after all hookups above, so that Update and OnGUI never run against missing
		// references.
		sceneIsActivated = true;
		
		reloadLevelForNextTry();
		
		
	}
	
	/// <summary>
	/// Leaves the scene. It resets the closeup flag so the next enable starts fresh, tells the view
	/// switcher, and stops the camera scrolling. Update and OnGUI go idle once sceneIsActivated is
	/// false.
	/// </summary>
	public override void OnSceneDisabled() {
		alreadyShownCloseupZoomBefore = false;
		viewSwitcher.OnSceneDisabled();
		sceneIsActivated = false;
		cameraScrollingScript.enabled = false;
	}
	
	/// <summary>
	/// Resets everything for a new try of the current level and starts the camera. It restores the
	/// object pose, reads the counters from the global controller, refreshes the targets, snaps the
	/// camera to the aiming view, broadcasts resetLevelObjectsOnLevelReload, reactivates the level
	/// container, clears messages, power and ring counts, and then either starts the full intro or
	/// goes straight to aiming. It is called on scene enable, on the next try, on retry, and on the
	/// next level.
	/// </summary>
	public override  void reloadLevelForNextTry (){
	
		// On the first call after enable, view3 keeps what OnSceneEnabled chose. On later calls it
		// is reset to the level's aiming view.
		if (alreadyShownCloseupZoomBefore) {
			viewSwitcher.view3 = camAimingViewPosInLevels[currentLevel - 1];
		}
		
		alreadyShownCloseupZoomBefore = true;
		
		gameIsPaused = false;
		
		// Undoes the zero time scale that OnAfterCurrentAttemptHasEnded sets when the end screen
		// shows.
		Time.timeScale = 1f;
			
		ShowNextTryGuiButton = false;
		
		showOnAfterAllAttemptsThisLevelHaveEndedGUI = false;
		
		enablePauseButton();
		
		bobInputScript.enabled = false;
		
		cameraScrollingScript.distance = 20;
		
		bobInputScript.canControl = true;
		
		ingameBobControllableGO.transform.position = bobsStartPosition;

		ingameBobControllableGO.transform.rotation = bobsStartRotation;
		
		getPlayerVarsFromGlobalGameController();
		
		// Read again because triggerNextLevel raises the global level number before calling this
		// method.
		targetPointsRequiredThisLevel = System.Convert.ToInt32(targetPointsRequiredInLevelsJSArray[currentLevel - 1]);
		targetRingCountToPassInThisLevel = System.Convert.ToInt32(targetRingCountToPassInLevelsJSArray[currentLevel - 1]);
		
		//set camera pos back to the start:
		viewSwitcher.transform.position = viewSwitcher.view3.position;
		viewSwitcher.transform.rotation = viewSwitcher.view3.rotation;
		
		// Level objects that define resetLevelObjectsOnLevelReload return to their start state
		// here, before their container is reactivated.
		BroadcastMessage("resetLevelObjectsOnLevelReload");
		
		allLevelObjectsContainer.SetActiveRecursively(false);
		allLevelObjectsContainer.active = true;
		
		GameObject currentContainer = currentLevelsObjectsContainer[currentLevel - 1] as GameObject;
		currentContainer.SetActiveRecursively(true);
		
		
		applicationState = ApplicationState.preShootInitPhase;
		
		previousApplicationState = ApplicationState.preShootInitPhase;
		
		gameIsPaused = false;
		
		alreadyTriggeredSwitchToNextScene = false;
		scoreAlreadySubmitted = false;
		
		messages = new UnityScript.Lang.Array();
		formattedMessages = string.Empty;
		
		ShowNextTryGuiButton = false;
		
		// 100 percent unfilled gives an empty power bar, which OnGUI draws 102 pixels tall.
		powUnfilledPercentage = 100f;
		powFillMode = "fill";
		showOnAfterAllAttemptsThisLevelHaveEndedGUI = false;
		
		pointsGottenThisAttempt = 0;
		
		ringCountAlreadyPassedInThisLevel = 0;
		cameraScrollingScript.enabled = false;
		getPlayerVarsFromGlobalGameController();
	
		// camera intro
		viewSwitcher.currentView = 4;
		shouldDisplayTopHud = true;
		shouldDisplayTopPointsHud = true;
		// Assigning preShootInitPhase3 directly and then calling SetApplicationState leaves the
		// previous state at preShootInitPhase3 and the current state at aimingPhase. Update then
		// enables control on the next frame.
		applicationState = ApplicationState.preShootInitPhase3;
		SetApplicationState(ApplicationState.aimingPhase);
		viewSwitcher.StartCoroutine(viewSwitcher.triggerSwitchView(3));		
		
		// The first try of a challenge or level overrides that aiming state with
		// preShootInitPhase, so Update runs the full three-view intro. The flag stops the intro
		// from playing again on later tries.
		if(globalGameController.cameraTransitionIntroAlreadyPlayedForChallenge == false){
			applicationState = ApplicationState.preShootInitPhase;
			globalGameController.cameraTransitionIntroAlreadyPlayedForChallenge = true;
			cameraFocusScript.enabled = true;
			
			
		} else {
			// skip camera intro
			viewSwitcher.currentView = 4;
			shouldDisplayTopHud = true;
			shouldDisplayTopPointsHud = true;
			applicationState = ApplicationState.preShootInitPhase3;
			SetApplicationState(ApplicationState.aimingPhase);
			viewSwitcher.StartCoroutine(viewSwitcher.triggerSwitchView(3));
			
			
		}
		
		// The global controller's awake and start hooks run last, after this controller has set
		// all of its own state.
		globalGameController.challengeGameControllerOnAwake();
		
		inDebugMode = globalGameController.inDebugMode;
		
		globalGameController.shouldShowLoadingTexture = false;
		
		ShowNextTryGuiButton = false;
		Time.timeScale = 1f;
		
		getPlayerVarsFromGlobalGameController();
		
		pauseGui = globalGameController.guiPauseMenuGO;
		

		
		globalGameController.challengeGameControllerOnStart();
		
	}
	
	
	/// <summary>
	/// Clears the level points here and in the global controller. It also sets the last ordered
	/// trigger index to -1, so that a queued trigger with index 0 earns the order bonus first.
	/// </summary>
	public override void  OnNextTryOrLevelTriggered (){
		
		globalGameController.pointsGottenThisLevel = pointsGottenThisLevel = 0;
		
		// reset the indexOfLastQuedBonusTriggerPassed var
		globalGameController.indexOfLastQuedBonusTriggerPassed = -1;
	}
	
	/// <summary>
	/// Captures the start pose before any try moves the object. OnSceneEnabled and
	/// reloadLevelForNextTry restore it.
	/// </summary>
	public override void  Awake (){
	
		  bobsStartPosition = ingameBobControllableGO.transform.position;
		  bobsStartRotation = ingameBobControllableGO.transform.rotation;
		
	}
	
	
	/// <summary>
	/// Scales the position and size of a Rect by one factor. For example, (4, 4, 64, 64) times 2
	/// gives (8, 8, 128, 128).
	/// </summary>
	public override  Rect MultiplyRectBy ( Rect myRect , float factor ){
		myRect.x = myRect.x * factor;
		myRect.y = myRect.y * factor;
		myRect.width = myRect.width * factor;
		myRect.height = myRect.height * factor;
		
		return myRect;
	}
	
	public override  void Start (){
	
		this.useGUILayout = false;
		
		if (!guiControllerStandardGUI) {
			guiControllerStandardGUI = FindObjectOfType(typeof(StandardGUI)) as StandardGUI;	
		}
		
		
		
		// A 960-pixel-wide screen doubles the retry button rect, and the HUD positions derived
		// from it move with it.
		if (Screen.width == 960) { // iphone4 hack
    		retryButtonRect = MultiplyRectBy(retryButtonRect, 2);
    	}
    	
		
		applicationState = ApplicationState.preShootInitPhase;
	
		globalGameController.scoreSubmitAlreadyTriggered = false;
		
		bobsStartPosition = ingameBobControllableGO.transform.position;
		bobsStartRotation = ingameBobControllableGO.transform.rotation;
		
		globalGameController = GameController.GetInstance();
		globalGameController.previousGameModeController = globalGameController.currentGameModeController;
		// Registers this controller as the current game mode controller and keeps the one it
		// replaces in previousGameModeController.
		globalGameController.currentGameModeController = this;
		
		
	}
	
	public override void StorePreviousAttemptPowSetting(float powUnfilledPercentageOnFireMoment) {
		globalGameController.StorePreviousAttemptPowSetting(powUnfilledPercentageOnFireMoment);
	}
	
	/// <summary>
	/// Returns the cached controller or searches the scene for one. If none exists it logs an error
	/// and returns null.
	/// </summary>
	public static GameControllerKite GetInstance (){
		if (!instance) {
			// First we try to find an existing instance
			instance = FindObjectOfType(typeof(GameControllerKite)) as GameControllerKite;
			if(!instance) Debug.LogError("There needs to be one active GameControllerKite script on a GameObject in your scene.");
		}
		
		return instance;
	}
	 
	 
	 
	/// <summary>
	/// vars from main game controller
	/// </summary>
	public override void getPlayerVarsFromGlobalGameController (){
		// Copies the attempt, level, points, total score and credit counters from the global
		// controller into this object's fields. It is called several times in each reload so the
		// local copies match the global state.
		currentAttemptNum = globalGameController.currentAttemptNum;
		
		totalShotsAvailableThisLevel = 10000;
		
		currentLevel = globalGameController.currentLevel;
		
		pointsGottenThisLevel = globalGameController.pointsGottenThisLevel;
		
		totalScoreThisChallenge = globalGameController.totalScoreThisChallenge;
		
		creditsAlreadyUsed = globalGameController.creditsAlreadyUsed;
		totalCreditsAvailable = globalGameController.totalCreditsAvailable;
	}
	
	/// <summary>
	/// Camera arrival callback that chains the intro. After view 1 it waits 0.25 s and moves to
	/// phase 2. After view 2 it waits 0.5 s and moves to phase 3. After view 3 it turns on zoom and
	/// aims. After an ended attempt it clears the level points and reloads. The match uses
	/// previousApplicationState, because Update has already set the current state to idleWait.
	/// </summary>
	public override IEnumerator OnCameraReachedTargetViewPosition(){
		if (previousApplicationState == ApplicationState.preShootInitPhase) {
	    	yield return new WaitForSeconds(0.25f);
	    	SetApplicationState(ApplicationState.preShootInitPhase2);
	    } else if (previousApplicationState == ApplicationState.preShootInitPhase2){	
	    	yield return new WaitForSeconds(0.5f);
	    	SetApplicationState(ApplicationState.preShootInitPhase3);
	    	 
	    } else if (previousApplicationState == ApplicationState.preShootInitPhase3) {
	    	zoomCameraControl.enabled = true;
	    	SetApplicationState(ApplicationState.aimingPhase);
	     } else if(previousApplicationState == ApplicationState.OnAfterCurrentAttemptHasEnded) {
	    	// Cancels all pending Invokes, including message removals and a delayed
	    	// OnAfterCurrentAttemptHasEnded, before the reload.
	    	CancelInvoke();
	    	OnNextTryOrLevelTriggered();
	    	
	    	reloadLevelForNextTry();
	    }
	}
	
	/// <summary>
	/// Ends the current attempt. If attempts remain, it advances the global attempt number and
	/// sends the camera back to view 3. When the camera arrives, OnCameraReachedTargetViewPosition
	/// triggers the reload. Otherwise it records a failed level's points into the total, shows the
	/// end screen and freezes time.
	/// </summary>
	public override void OnAfterCurrentAttemptHasEnded(){
		// check if any attempts remain
		
		ShowNextTryGuiButton = false;
		
		// With 10000 shots available, this branch runs unless OnRingHit has already set the
		// attempt number to 10000 on a win.
		if(totalShotsAvailableThisLevel > globalGameController.currentAttemptNum) {
			// advance the attempt number in the main game controller
			globalGameController.currentAttemptNum = globalGameController.currentAttemptNum + 1;
			
			viewSwitcher.StartCoroutine(viewSwitcher.triggerSwitchView(3));
			
			// After two calls, both the current and the previous state are
			// OnAfterCurrentAttemptHasEnded, and that is the value the camera arrival callback
			// matches.
			SetApplicationState(ApplicationState.OnAfterCurrentAttemptHasEnded);
			
			// trigger next try by resetting the camera viewpos to default, and make the camera move to the starting level pos using triggerswitchview(3) in the view switcher
			
			SetApplicationState(ApplicationState.OnAfterCurrentAttemptHasEnded);
			
		} else {
			// no attempt left, too bad
			
			if (pointsGottenThisLevel < targetPointsRequiredThisLevel) { // player failed
				// On a failed level, its points are added to the challenge total and the global
				// level points are cleared, so they are not counted twice.
				globalGameController.pointsGottenThisLevel = pointsGottenThisLevel;
				globalGameController.totalScoreThisChallenge = globalGameController.totalScoreThisChallenge + globalGameController.pointsGottenThisLevel;
				globalGameController.pointsGottenThisLevel = 0;
			 }
			
			showOnAfterAllAttemptsThisLevelHaveEndedGUI = true;
			// Stops physics and time-based Invokes while the end screen shows. OnGUI still draws
			// and takes button input at zero time scale.
			Time.timeScale = 0f;
		}
	}
	
	
	
	
	/// <summary>
	/// Gives a 25-point bonus when the triggers are passed in index order, then handles the hit as
	/// a ring. For example, if the last index passed was 2, hitting index 3 adds 25 and the text "
	/// in right order". Hitting index 5 next gives no bonus, but 5 becomes the new last index.
	/// </summary>
	public override void OnQueuedPointTriggerHit(int result, string resultMessage, bool isACountedMandatoryGoalTrigger, int myIndex){
			if (globalGameController.indexOfLastQuedBonusTriggerPassed == (myIndex - 1)) {
				result = result + 25;
				resultMessage = resultMessage + " in right order";			
			}
			globalGameController.indexOfLastQuedBonusTriggerPassed = myIndex;
			OnRingHit(result,  resultMessage, isACountedMandatoryGoalTrigger);
	}
	
	
	/// <summary>
	/// Adds the hit's points to the level total and shows the message, and counts the ring if it is
	/// a mandatory one. When the ring target is reached, control and gravity stop. If the points
	/// target is met too, the level is won and the next level follows after 1.5 s. If not, the
	/// state goes to bobHasLandedAfterThrow, so Update offers another try.
	/// </summary>
	public override void OnRingHit(int result, string resultMessage, bool isACountedMandatoryGoalTrigger){
		
		pointsGottenThisAttempt = result;
		// The global controller holds the points. The local field is set to the same sum, so the
		// two stay equal.
		pointsGottenThisLevel = globalGameController.pointsGottenThisLevel = globalGameController.pointsGottenThisLevel + pointsGottenThisAttempt;
		
		m = resultMessage + " (+" + result + ")\n";
			DisplayMessage(m);
		shouldDisplayCurrentAttemptPointResult = true;
		
		if (isACountedMandatoryGoalTrigger) {
			ringCountAlreadyPassedInThisLevel++;
		}
		
		if (ringCountAlreadyPassedInThisLevel >= targetRingCountToPassInThisLevel) {
			
			bobInputScript.canControl = false;
			
			
			zoomCameraControl.enabled = false;
			Rigidbody bobRB = ingameBobControllableGO.GetComponent(typeof(Rigidbody)) as Rigidbody;
			bobRB.useGravity = false;
			cameraScrollingScript.distance = 8;
			
			if (pointsGottenThisLevel >= targetPointsRequiredThisLevel) {
				cameraScrollingScript.distance = 3;
				// Setting the attempt number to the total shots makes the "attempts remain" checks
				// fail, so no further try is offered on a won level.
				currentAttemptNum = globalGameController.currentAttemptNum = totalShotsAvailableThisLevel;
				showOnAfterAllAttemptsThisLevelHaveEndedGUI = true;
				ShowNextTryGuiButton = false;
				
				SetApplicationState(ApplicationState.idleWait);
				
				// On the last level no next level is scheduled, and OnGUI draws the
				// all-levels-completed screen instead.
				if (currentLevel != totalLevelsAvailable) {
					Invoke("triggerNextLevel", 1.5f);
				}
			} else {
				if (!showOnAfterAllAttemptsThisLevelHaveEndedGUI) {
					SetApplicationState(ApplicationState.bobHasLandedAfterThrow);
				}
				
				
			}
			
			disablePauseButton();
		}
	}
	
	
		
	/// <summary>
	/// Adds crate-hit points to the level total and shows the message. Unlike OnRingHit, it does
	/// not count rings, so it can never end the level.
	/// </summary>
	public override void OnCrateHit(int result){
		
		pointsGottenThisAttempt = result;
		pointsGottenThisLevel = globalGameController.pointsGottenThisLevel = globalGameController.pointsGottenThisLevel + pointsGottenThisAttempt;
		m = "crate hit bullseye (+" + result + ")\n";
		DisplayMessage(m);
		shouldDisplayCurrentAttemptPointResult = true;
	}
	
	/// <summary>
	/// Adds bullseye points the same way as OnCrateHit. It does not count rings.
	/// </summary>
	public override void OnBullseyeHit(int result){
		pointsGottenThisAttempt = result;
		pointsGottenThisLevel = globalGameController.pointsGottenThisLevel = globalGameController.pointsGottenThisLevel + pointsGottenThisAttempt;
		m = "nice shot! (+" + result + ")\n";
		DisplayMessage(m);
		shouldDisplayCurrentAttemptPointResult = true;
	}
	
	public override void enablePauseButton(){
		if (pauseButton) pauseButton.gameObject.SetActiveRecursively(true);		
	}
		
	public override void disablePauseButton(){
		if (pauseButton) {
			
		}
	}
	
	/// <summary>
	/// Switches off every in-game GUI object listed in ingameGuiElements. An empty array does
	/// nothing.
	/// </summary>
	public override void disableIngameGUIElements() {	
	var l = ingameGuiElements.Length;
		for	(var i = 0; i < l; i++) {
		GameObject item = ingameGuiElements[i];
			item.gameObject.SetActiveRecursively(false);	
		}
	}
	
	/// <summary>
	/// On pause, it stops input, hides the in-game GUI and shows the pause menu. On resume, it
	/// shows the in-game GUI again and restores input only if the current or the previous state is
	/// aimingPhase.
	/// </summary>
	public override void DidPause (bool pause){
		GameObject item;
		if (pause) {
			gameIsPaused = true;
			bobInputScript.enabled = false;
			
			disableIngameGUIElements();
			pauseGui.gameObject.SetActiveRecursively(true);
			
		} else {
			gameIsPaused = false;
			
			// If game controls should be activated, restore here.
			if(applicationState == ApplicationState.aimingPhase || 
			   previousApplicationState == ApplicationState.aimingPhase){ bobInputScript.enabled = true; }
			
			var l = ingameGuiElements.Length;
			for	(var i = 0; i < l; i++) {
				item = ingameGuiElements[i];
				item.gameObject.SetActiveRecursively(true);
			}	
	
		}
	}
	
	/// <summary>
	/// Draws text with a one-pixel outline. With f = 1, the loops place 8 copies at every offset
	/// from -1 to 1 except the centre, and then draw the main label on top in white.
	/// </summary>
	public override void writeTextWithOutline (string textToWrite , Rect posRec){
	float f = 1; // this says how far out from the centre the copies will be, you could make this look like a glow by using a lower value here
		
	    GUIStyle style = new GUIStyle(systemmessagefont); 
	    GUI.color = new Color(29f/255f, 115f/255f, 197f/255f); // dark blue
	    
	    for(int i = (int) -f; i <= f; ++i){
		        for(int j = (int) -f; j <= f; ++j){
			           if((i != 0) || (j != 0)){
				            
				            Rect posRecCopy = new Rect(posRec.x + i, posRec.y + j, posRec.width, posRec.height);
							
				            // The labels use the skin's challengeSelectionButtonLabelStyle. The
				            // local style is not passed to them.
				            GUI.Label(posRecCopy, textToWrite, GUI.skin.GetStyle("challengeSelectionButtonLabelStyle"));
				            
				            
			            } 
		} 
	}
		
		// The colour is reset so that GUI calls made later in the frame are not tinted.
		GUI.color = Color.white;
		GUI.Label(posRec, textToWrite, GUI.skin.GetStyle("challengeSelectionButtonLabelStyle"));
	}
	
	/// <summary>
	/// Cancels the pending timed removals and removes up to four queued messages at once. Removing
	/// from an empty queue does nothing.
	/// </summary>
	public override void clearMessageDisplayerMessages (){
		CancelInvoke("DeleteOldestMessage");
		DeleteOldestMessage();
		DeleteOldestMessage();
		DeleteOldestMessage();
		DeleteOldestMessage();
	}
	

		
	
	/// <summary>
	/// Draws a label in red over a soft outline. The second loop, with f = 2, draws 24 offset
	/// copies from -2 to 2 on each axis before the red main label, and then the colour is reset to
	/// white.
	/// </summary>
	public override void writeTextWithOutlineRedLabelVersion(string textToWrite, Rect posRec){ 
		
		
		float f = 2;
		
	    var styleRedLabelOutline = new GUIStyle(systemmessagefontRedLabel); 
	    styleRedLabelOutline.normal.textColor = new Color(1f, 1f, 1f, 0.35f);
		int i;
		int j;
		// These loops only reassign posRecOutline. They draw nothing, so the last value is
		// overwritten by the loop below.
		for(i = (int) -f; i <= f*2; ++i){
		    for(j = (int) -f; j <= f*2; ++j) {
			           if((i != 0) || (j != 0)) {
							posRecOutline = new Rect(posRec.x + i, posRec.y + j, posRec.width, posRec.height);
						}
			} 
		}
		
		var styleRedLabelOutline2 = new GUIStyle(systemmessagefontRedLabel); 
	    styleRedLabelOutline2.normal.textColor = new Color(0, 0, 0, 0.125f);
	   
		for(i = (int) -f; i <= f; ++i) {
		    for(j = (int) -f; j <= f; ++j){
			           if((i != 0) || (j != 0)) {
							posRecOutline = new Rect(posRec.x + i, posRec.y + j, posRec.width, posRec.height);
							
				            GUI.Label(posRecOutline, textToWrite, GUI.skin.GetStyle("challengeSelectionButtonLabelStyle"));
						}
			} 
		}
		
		GUI.color = Color.red;
		GUI.Label(posRec, textToWrite, GUI.skin.GetStyle("challengeSelectionButtonLabelStyle"));
		GUI.color = Color.white;
	}
	
	
	
		
/// <summary>
/// Moves on to the next level. It plays the sound, raises the global level number, adds the level's
/// points to the challenge total, resets the attempt to 1, clears messages and pending Invokes,
/// re-arms the camera intro, and reloads. It is run by Invoke 1.5 s after a win.
/// </summary>
public override	void triggerNextLevel () {
		
		// The flag is set first. reloadLevelForNextTry clears it again at the end.
		alreadyTriggeredSwitchToNextScene = true;
		
		if (audioSource) audioSource.Play();
		
		globalGameController.currentLevel = globalGameController.currentLevel + 1;
	
		globalGameController.totalScoreThisChallenge = globalGameController.totalScoreThisChallenge + globalGameController.pointsGottenThisLevel;
		globalGameController.pointsGottenThisLevel = 0;
		
		globalGameController.currentAttemptNum = 1;
		
		// send the clearing method to the message
		clearMessageDisplayerMessages();
		
		CancelInvoke();
		
		OnNextTryOrLevelTriggered();
		
		globalGameController.cameraTransitionIntroAlreadyPlayedForChallenge = false;
		
		reloadLevelForNextTry();
	}
	
	/// <summary>
	/// Draws the level-won screen unless the score keyboard is showing. The total shown is the
	/// larger of the level points and the global total plus the global level points. For example,
	/// with 180 level points and a global total of 400 plus 0, it shows 400.
	/// </summary>
	public override void drawLevelCompletedGUI(){
		
		if (!globalGameController.inShowingKeyboardForScoreSubmitMode) {
			
	
			handleDrawingQuitSubmitScoreButton();
			
		shouldDisplayTopPointsHud = false;
		
			// Called on every OnGUI pass while this screen is visible.
			globalGameController.updateStatsOnLevelCompleted();
			
		GUI.DrawTexture(new Rect(Screen.width / 2 - 107, 23, 128, 64), labelHeaderLevelWon, ScaleMode.StretchToFill, true, 0);
			
			posRec = new Rect(Screen.width / 2 - 167, 68, 300, 50);
			writeTextWithOutline(("let's try another"), posRec);
			
			totalScoreThisChallenge = (long) Mathf.Max(pointsGottenThisLevel, (globalGameController.totalScoreThisChallenge + globalGameController.pointsGottenThisLevel));
			
			posRec = new Rect(Screen.width / 2 - 229, 100, 500, 50);
			writeTextWithOutline(("points this level: " + pointsGottenThisLevel + " total score: " + totalScoreThisChallenge), posRec);
			
			posRec = new Rect(Screen.width / 2 - 79, 110, 300, 50);
		}
	}
	
	/// <summary>
	/// Restores normal time and loads the scene named _backToEmptyScene.
	/// </summary>
	public override void switchToStart () {
		Time.timeScale = 1;
		Application.LoadLevel("_backToEmptyScene");
		
		
	}
	
	/// <summary>
	/// Draws the challenge-completed screen with the final score and the score-publish button. It
	/// is hidden while the score keyboard is shown. The size of generalUsageRect depends on whether
	/// the screen is wider than 480 pixels.
	/// </summary>
	public override void drawAllLevelsCompletedGUI(){
		
	
	
		shouldDisplayTopPointsHud = false;
		
		if (!globalGameController.inShowingKeyboardForScoreSubmitMode) {
			globalGameController.updateStatsOnLevelCompleted();
		
		
			if (Screen.width > 480) {
				generalUsageRect.width = 1093;
				generalUsageRect.height = 1230;
			} else {
				generalUsageRect.width = 512;
				generalUsageRect.height = 512;
			}
			
			/// challenge completed gui //
			GUI.DrawTexture(new Rect(Screen.width / 2 - 115, 23, 256, 64), labelHeaderAllLevelsWon, ScaleMode.StretchToFill, true, 0);
			
			globalGameController.showWheelchairBob();
			
			posRec = new Rect(Screen.width / 2 - 225, 58, 450, 50);
			writeTextWithOutline(("you completed all challenges in this mode"), posRec);
			
			totalScoreThisChallenge = (long) Mathf.Max(pointsGottenThisLevel, (globalGameController.totalScoreThisChallenge + globalGameController.pointsGottenThisLevel));
			
			posRec = new Rect(Screen.width / 2 - 229, 90, 500, 50);
			writeTextWithOutline(("points this level: " + pointsGottenThisLevel + " total score: " + totalScoreThisChallenge), posRec);
			
			
			posRec = new Rect(Screen.width / 2 - 99, 110, 300, 50);
			
			handleDrawingSubmitScoreButton();
		
	}
		
		
	}
	
	/// <summary>
	/// Draws the level-lost screen. While credits remain, it shows a retry button that calls
	/// initRetry once. The alreadyTriggeredSwitchToNextScene guard blocks repeated taps until the
	/// reload clears it.
	/// </summary>
	public override void drawCreditLostGUI(){
		shouldDisplayTopPointsHud = false;
		
		if (!globalGameController.inShowingKeyboardForScoreSubmitMode) {
			handleDrawingQuitSubmitScoreButton();
			
		GUI.DrawTexture(new Rect(Screen.width / 2 - 125, 13, 256, 64), labelHeaderLevelLost, ScaleMode.StretchToFill, true, 0);
	
		posRec = new Rect(Screen.width / 2 - 97, 48, 300, 50);
		writeTextWithOutline(("let's try again"), posRec);
		
		posRec = new Rect(Screen.width / 2 - 239, 80, 500, 50);
		writeTextWithOutline(("You got " + pointsGottenThisLevel + " points this level, you needed: " + targetPointsRequiredThisLevel), posRec);
	
		totalScoreThisChallenge = (long) Mathf.Max(pointsGottenThisLevel, (globalGameController.totalScoreThisChallenge + globalGameController.pointsGottenThisLevel));
		
		posRec = new Rect(Screen.width / 2 - 109, 100, 300, 50);
		
		if (creditsAlreadyUsed < totalCreditsAvailable) {
			// The button is drawn with an empty caption, and the red label under it supplies the
			// text. The button height follows retryButtonRect, so it doubles on 960-pixel-wide
			// screens.
			if (GUI.Button(new Rect(Screen.width / 2 - 149, 151, 300, retryButtonRect.height), "")) {
				if (!alreadyTriggeredSwitchToNextScene) {
					alreadyTriggeredSwitchToNextScene = true;
					
					if (audioSource) audioSource.Play();
					
					initRetry();	
				}
			}
			
			writeTextWithOutlineRedLabelVersion(("retry level"), new Rect(Screen.width / 2 - 47, 141 + retryButtonRect.height / 2, 256, 32));
		}
		}
	
	}
	
	/// <summary>
	/// Shows the publish button only if no score has been submitted and the larger of the level
	/// points and the global total is above zero. Pressing it opens the score keyboard and sets the
	/// flag that makes the end screens stop drawing.
	/// </summary>
	public override void handleDrawingSubmitScoreButton(){
		Debug.Log("banana");
		if (!scoreAlreadySubmitted && !(Mathf.Max(pointsGottenThisLevel, (globalGameController.totalScoreThisChallenge + globalGameController.pointsGottenThisLevel)) <= 0)) {
			if (GUI.Button(new Rect(Screen.width / 2 - 119, 196, 256, retryButtonRect.height), "")) {
				alreadyTriggeredSwitchToNextScene = true;
				globalGameController.bringUpScoreSubmissionKeyboard();
				globalGameController.inShowingKeyboardForScoreSubmitMode = true;
				
				if (audioSource) audioSource.Play();
			}
			
			writeTextWithOutlineRedLabelVersion(("publish my score"), new Rect(Screen.width / 2 - 119, 186  + retryButtonRect.height / 2, 256, 32));
		}
	}
	
	public override void handleDrawingQuitSubmitScoreButton(){
	}
	
	
	/// <summary>
	/// Draws the out-of-credits screen with the level result, the total score and the publish
	/// button. It is hidden while the score keyboard is shown.
	/// </summary>
	public override void drawAllCreditsLostGUI(){
		shouldDisplayTopPointsHud = false;
		if (!globalGameController.inShowingKeyboardForScoreSubmitMode) {
		
		GUI.DrawTexture(new Rect(Screen.width / 2 - 125, 23, 256, 64), labelHeaderLevelLost, ScaleMode.StretchToFill, true, 0);
		
		posRec = new Rect(Screen.width / 2 - 97, 58, 300, 50);
		writeTextWithOutline(("let's try again"), posRec);
		
			totalScoreThisChallenge = globalGameController.totalScoreThisChallenge + globalGameController.pointsGottenThisLevel;
		
		
			posRec = new Rect(Screen.width / 2 - 239, 90, 500, 50);
		writeTextWithOutline(("You got " + pointsGottenThisLevel + " points this level, you needed: " + targetPointsRequiredThisLevel), posRec);
		
		totalScoreThisChallenge = (long) Mathf.Max(pointsGottenThisLevel, (globalGameController.totalScoreThisChallenge + globalGameController.pointsGottenThisLevel));
		
		posRec = new Rect(Screen.width / 2 - 83, 112, 300, 50);
		writeTextWithOutline((" total score: " + totalScoreThisChallenge), posRec);
		
		posRec = new Rect(Screen.width / 2 - 75, 135, 300, 50);
		writeTextWithOutline(("No credits left!"), posRec);
		
		handleDrawingSubmitScoreButton();
		}
	}
	
	/// <summary>
	/// Queues a message, refreshes the joined text, and schedules its removal. Each message is
	/// dropped 2.5 s after it was added, oldest first.
	/// </summary>
	public override void DisplayMessage(object message) {

			messages.Add(message);
			UpdateDisplay();
			Invoke("DeleteOldestMessage", 2.5f);
	}
	
	/// <summary>
	/// Removes the oldest message if there is one. Extra calls on an empty queue do nothing.
	/// </summary>
	public override void DeleteOldestMessage() {
		if (messages.length > 0) {
			messages.Shift();
			UpdateDisplay();
		}
	}
	
	/// <summary>
	/// Joins the queued messages with no separator. The messages already end in a newline, so each
	/// one shows on its own line.
	/// </summary>
	public override void UpdateDisplay() {
		formattedMessages = "";
		formattedMessages = messages.Join("");
	}
	
	/// <summary>
	/// Draws the scene's immediate-mode GUI. It shows the frame rate in debug mode, the next-try
	/// prompt, the retry button while flying, hit messages, and the ring and points HUD. When the
	/// level's attempts have ended, it shows the won screen if the points target was met and the
	/// lost or out-of-credits screen if not.
	/// </summary>
	public override void OnGUI() {
		
		// Nothing is drawn while a scene switch is pending, the game is paused or instructions are
		// shown. The end-of-attempts screen draws while time is frozen.
		if (Blackbox.gameStateSceneSwitchTriggered || Blackbox.gameStateGameIsPaused || Blackbox.gameStateShouldShowInstructionMenu) return;
		
		 GUI.skin = GUI.skin = guiControllerStandardGUI.mySkin; // OK, this line means your loosing the previous theme & using the GUI skin is assigned to "mySkin" theme.
		 
		Rect posRec = new Rect();

			if (sceneIsActivated) {
				if (inDebugMode) {
					// Frame rate estimate from a single frame. For example, a delta of 0.016 s
					// gives 62.
					var fps = (int) (1.0f / Time.deltaTime);
					GUI.Label(new Rect(10, 10, 300, 50), fps.ToString());
				}
				
				
				
				
				if (!gameIsPaused) {
					if (ShowNextTryGuiButton) {
							var textPosRect = new Rect(Screen.width / 2 - 239, 80, 500, 50);
							
							writeTextWithOutline(("You got " + pointsGottenThisLevel + " points this level, you needed: " + targetPointsRequiredThisLevel), textPosRect);
	
							// NEXT TRY
						if (GUI.Button(new Rect(Screen.width / 2 - 99, 187, 200, retryButtonRect.height), "")) {
								if (audioSource) audioSource.Play();
								
								OnAfterCurrentAttemptHasEnded();
							} 
							writeTextWithOutlineRedLabelVersion(("next try ->"), new Rect(Screen.width / 2 - 120, 177 + retryButtonRect.height / 2, 256, 128));
						
					}
						if (applicationState == ApplicationState.bobFlyingPhase) {
							if (!showOnAfterAllAttemptsThisLevelHaveEndedGUI) {
								
								// The retry button during flight ends the attempt early through
								// the same path as the next-try button.
								if (GUI.Button(new Rect(retryButtonRect.x, retryButtonRect.y, retryButtonRect.width, retryButtonRect.height), "", retryButtonStyle)) {
									if (!alreadyTriggeredSwitchToNextScene) {	
										
										if (audioSource) audioSource.Play();
										
										OnAfterCurrentAttemptHasEnded();
									}
									
								}
							}
						}
						
						if (!showOnAfterAllAttemptsThisLevelHaveEndedGUI) {
								if (shouldDisplayCurrentAttemptPointResult) {
					    			posRec = new Rect(retryButtonRect.x + retryButtonRect.width + 10, 30, 340, 50);
						
									GUI.Label (posRec, formattedMessages, GUI.skin.GetStyle("challengeSelectionButtonLabelStyle"));
								}
						
					if (shouldDisplayTopHud) {
						   posRec = new Rect(retryButtonRect.x + retryButtonRect.width - 2, 10, 300, 50);
						   GUI.Label(posRec, "level: " + currentLevel, GUI.skin.GetStyle("challengeSelectionButtonLabelStyle"));
					}
					
					if (shouldDisplayTopPointsHud) {
						GUI.DrawTexture(new Rect(retryButtonRect.x + retryButtonRect.width + 5, 3, 32, 32), queuedPointTriggerTexture, ScaleMode.StretchToFill, true, 0);
					    
						// Each HUD counter is drawn twice in black at 12.5 percent opacity, offset
						// by one pixel, and then once in white between them, which gives a faint
						// shadow.
						GUI.color = Color.black;
						float a = 0.125f;
					    var color = GUI.color;
					    color.a = a;
					    GUI.color = color;
					    
					    posRec = new Rect(retryButtonRect.x + retryButtonRect.width - 96, 9, 300, 50);
						GUI.Label(posRec, ringCountAlreadyPassedInThisLevel + " / " + targetRingCountToPassInThisLevel, GUI.skin.GetStyle("challengeSelectionButtonLabelStyle"));
					    
						posRec = new Rect(retryButtonRect.x + retryButtonRect.width - 94, 11, 300, 50);
						GUI.Label(posRec, ringCountAlreadyPassedInThisLevel + " / " + targetRingCountToPassInThisLevel, GUI.skin.GetStyle("challengeSelectionButtonLabelStyle"));
						
					    var color2 = GUI.color;
					    color2.a = 1;
					    GUI.color = color2;
					    
					   GUI.color = Color.white;
					    
					    posRec = new Rect(retryButtonRect.x + retryButtonRect.width - 95, 10, 300, 50);
						GUI.Label(posRec, ringCountAlreadyPassedInThisLevel + " / " + targetRingCountToPassInThisLevel, GUI.skin.GetStyle("challengeSelectionButtonLabelStyle"));
					    
					  
					    
					    GUI.color = Color.black;
					    var color3 = GUI.color;
					    color3.a = a;
					    GUI.color = color3;
						int alignOffsetX = 0;
						// On retina devices, the points counter moves 70 pixels further right.
						if (Blackbox.retinaDevice) {
							alignOffsetX = 70;
						}
						
						posRec = new Rect(retryButtonRect.x + retryButtonRect.width + 100 + alignOffsetX, 9, 300, 50);
						GUI.Label(posRec, "points: " + pointsGottenThisLevel + " / " + targetPointsRequiredThisLevel, GUI.skin.GetStyle("challengeSelectionButtonLabelStyle"));
						posRec = new Rect(retryButtonRect.x + retryButtonRect.width + 98 + alignOffsetX, 11, 300, 50);
						GUI.Label(posRec, "points: " + pointsGottenThisLevel + " / " + targetPointsRequiredThisLevel, GUI.skin.GetStyle("challengeSelectionButtonLabelStyle"));
						
					    var color4 = GUI.color;
					    color4.a = 1;
					    GUI.color = color4;
					    
					   GUI.color = Color.white;
					    
					    posRec = new Rect(retryButtonRect.x + retryButtonRect.width + 99 + alignOffsetX, 10, 300, 50);
						GUI.Label(posRec, "points: " + pointsGottenThisLevel + " / " + targetPointsRequiredThisLevel, GUI.skin.GetStyle("challengeSelectionButtonLabelStyle"));
					    
					  
					}
					
						// The power bar shows only while waiting after the aiming phase.
						if (applicationState == ApplicationState.idleWait && previousApplicationState == ApplicationState.aimingPhase) {
							// pow bar
							GUI.DrawTexture(new Rect(20, 232, 55, 32), powMeterLabel, ScaleMode.StretchToFill, true, 0); 
							
							// Percentage to bar height. 100 gives 102 pixels and 50 gives 51.
							float powUnfilledPixels = powUnfilledPercentage / 100 * 102;
							
							GUI.DrawTexture(new Rect(30, 125, 37, 106), powBarBg, ScaleMode.StretchToFill, true, 0);
							
							GUI.DrawTexture(new Rect(32, 127, 33, powUnfilledPixels), powBarFill, ScaleMode.StretchToFill, true, 0);
							
							// A value of -1 or below means no power was stored for the previous
							// attempt, so the marker is skipped.
							if (!(globalGameController.powUnfilledPercentageOnFireMoment <= -1)) { // only show if this has been set
								GUI.DrawTexture(new Rect(52, 119 + globalGameController.powUnfilledPercentageOnFireMoment, 28, 18), powMeterMarker, ScaleMode.StretchToFill, true, 0);
							}
						}
						
						
						
					}
					if (showOnAfterAllAttemptsThisLevelHaveEndedGUI) {
						ShowNextTryGuiButton = false;
						
						disablePauseButton();
						
						totalScoreThisChallenge = globalGameController.totalScoreThisChallenge + globalGameController.pointsGottenThisLevel;
						
						
						
						
						if (pointsGottenThisLevel >= targetPointsRequiredThisLevel) {
							if (currentLevel == totalLevelsAvailable) {
								drawAllLevelsCompletedGUI();								
							} else {
								drawLevelCompletedGUI();	
							}
							
							
						} else {
							// challenge failed
							if (creditsAlreadyUsed < totalCreditsAvailable) {
								// This is recomputed from the global count on each frame, so
								// repeated frames do not add up. initRetry stores the new value
								// globally when the player retries.
								creditsAlreadyUsed = globalGameController.creditsAlreadyUsed + 1;
								globalGameController.pointsGottenThisLevel = 0;
								drawCreditLostGUI();
								
								
							} else {
								drawAllCreditsLostGUI();
							
							}
						}
						
						
					
						
					}
					
				}
				
			}
		}
	
		/// <summary>
		/// Records the outgoing state before switching. A single call is enough for
		/// OnCameraReachedTargetViewPosition and DidPause to see where the machine came from.
		/// </summary>
		public override void SetApplicationState(ApplicationState newState) {
			previousApplicationState = applicationState;
			applicationState = newState;
		}
		
		/// <summary>
		/// Shows the distance if a GUIText is hooked up. For example, 12.5 appears as "distance:
		/// 12.5 m".
		/// </summary>
		public override void UpdateBobsTravelledDistance(float distanceNum) {

			if (guiDistanceTravelled) {
				guiDistanceTravelled.text = "distance: " + distanceNum + " m";
			}
		}
		

		/// <summary>
		/// Starts the level again after a loss. It hides the end screen, saves the incremented
		/// credit count globally, resets the attempt to 1, cancels pending Invokes, clears the
		/// level points, and reloads.
		/// </summary>
		public override void initRetry(){ 
			showOnAfterAllAttemptsThisLevelHaveEndedGUI = false;
			globalGameController.creditsAlreadyUsed = creditsAlreadyUsed;
			globalGameController.currentAttemptNum = 1;
			CancelInvoke();
			OnNextTryOrLevelTriggered();	
			reloadLevelForNextTry();			
		}
		
		// Update is called once per frame
		public override  void Update (){
			
			// Advances the state machine one step per frame. The intro phases start camera views
			// 1, 2 and 3 and then wait in idleWait for the camera callback. The aiming phase turns
			// on input and the cameras and moves to flying. The landing phase either shows the
			// next-try button or, when no attempts remain, ends the attempt after 1 s.
			if (sceneIsActivated) {
			// If the view switcher reference is lost, it is fetched from the main camera again
			// before any state uses it.
			if (viewSwitcher == null) {
				viewSwitcher = Camera.main.GetComponent("CameraCTRLViewSwitcherKite") as CameraCTRLViewSwitcherKite; 
				viewSwitcher.enabled = true;
			}
			
			if (applicationState == ApplicationState.idleWait) {
				// do nothing
				} else if (applicationState == ApplicationState.preShootInitPhase) {
				shouldDisplayTopHud = true;
				shouldDisplayTopPointsHud = false;
				
				viewSwitcher.StartCoroutine(viewSwitcher.triggerSwitchView(1));
				
					// idleWait keeps the view from being restarted on every frame until
					// OnCameraReachedTargetViewPosition moves the state on.
					SetApplicationState(ApplicationState.idleWait);
					
				} else if (applicationState == ApplicationState.preShootInitPhase2) {
					viewSwitcher.StartCoroutine(viewSwitcher.triggerSwitchView(2));
					
					SetApplicationState(ApplicationState.idleWait);
				
				} else if (applicationState == ApplicationState.preShootInitPhase3) {
					shouldDisplayTopHud = true;
					shouldDisplayTopPointsHud = true;
					viewSwitcher.StartCoroutine(viewSwitcher.triggerSwitchView(3));
					SetApplicationState(ApplicationState.idleWait);
				}	else if (applicationState == ApplicationState.aimingPhase) {
					bobInputScript.enabled = true;
					cameraFocusScript.enabled = true;
					cameraScrollingScript.enabled = true;
					
					SetApplicationState(ApplicationState.bobFlyingPhase);
				}	else if (applicationState == ApplicationState.bobFlyingPhase) {
					shouldDisplayTopHud = true;
				}	else if (applicationState == ApplicationState.bobHasLandedAfterThrow) {
					
					// The state is moved to idleWait first, so the next-try button or the delayed
					// call happens only once per landing.
					SetApplicationState(ApplicationState.idleWait);
					
					if (totalShotsAvailableThisLevel > globalGameController.currentAttemptNum) {
						ShowNextTryGuiButton = true;
					} else {
						// invoke a call to lost, win screen in a short while
						Invoke("OnAfterCurrentAttemptHasEnded", 1);
					}
						
				}
			}
			
		}
}
