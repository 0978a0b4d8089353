/*
 * Drives one cannonball level as a state machine. Update reacts to the current ApplicationState,
 * starts camera view switches and then parks in idleWait. OnCameraReachedTargetViewPosition uses
 * the remembered previous state to step through three intro views into aiming, or to reload the
 * scene between attempts. Hit callbacks add points both here and on the global GameController.
 * Once the level's last attempt ends, time is frozen and OnGUI picks a won, all-won, credit-lost
 * or all-credits-lost screen from the points against the level's target and the credits left. Each
 * screen's buttons end in a scene load or in score submission.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// Runs one level through the states in applicationState: three intro camera views, aiming,
/// flight, landing, then the end-of-level screens. Per-player values live on the global
/// GameController, which this component reads at Start and writes back before any scene load.
/// </summary>
[Serializable]
public class GameControllerCannonball : BaseClassGameController
{
    // Coordinates the challenges

    public GameObject gameObjectBobContainerRigidBodyShootersion;
    /// <summary>
    /// Indexed by currentLevel - 1; Start makes the entry for the current level the shot's target.
    /// </summary>
    public GameObject[] bullseyeTargetsInLevels;
    public Transform[] camAimingViewPosInLevels;
    public GameObject allLevelObjectsContainer;

    /// <summary>
    /// One container per level, also indexed by currentLevel - 1; Start activates only the current
    /// level's entry and deactivates all others.
    /// </summary>
    public GameObject[] currentLevelsObjectsContainer;

    public virtual void Awake()
    {
    }


    /// <summary>
    /// Set by SetApplicationState to the state being left. Update moves every intro phase and
    /// aiming on to idleWait at once, so during idleWait this holds the phase actually in progress.
    /// OnCameraReachedTargetViewPosition, DidPause and the power meter in OnGUI all rely on that.
    /// </summary>
    private ApplicationState previousApplicationState = ApplicationState.preShootInitPhase;
    private MessageDisplayer messageDisplayer;
    public GUIText guiDistanceTravelled;
    private CameraCTRLViewSwitcherCannonball viewSwitcher;

    /// <summary>
    /// Hands the meter's unfilled percentage at the moment of firing to the global controller,
    /// where OnGUI reads it back to place the marker for the previous shot.
    /// </summary>
    public virtual void StorePreviousAttemptPowSetting(float powUnfilledPercentageOnFireMoment)
    {
        globalGameController.StorePreviousAttemptPowSetting(powUnfilledPercentageOnFireMoment);
    }

    [NonSerialized]
    private static GameControllerCannonball instance;

    public GameObject cannonObject;
    private AimGun aimgun;

    private GameController globalGameController;

    /// <summary>
    /// Caches the first GameControllerCannonball found in the scene. Unity's null check also
    /// searches again after the cached one was destroyed. When none exists it logs an error and
    /// returns null.
    /// </summary>
    public static GameControllerCannonball GetInstance()
    {
        if (!instance)
        {
            instance = (GameControllerCannonball)UnityEngine.Object.FindObjectOfType(typeof(GameControllerCannonball));

            if (!instance) Debug.LogError("There needs to be one active GameControllerCannonball script on a GameObject in your scene.");

        }

        return instance;
    }

    private PauseController pauseController;
    public GameObject[] ingameGuiElements;
    public GameObject pauseGui;

    public GUIStyle systemmessagefont;

    private string applicationPhase;

    private CameraScrollingCannonball cameraScrollingScript;

    /// <summary>
    /// Set after a landing with shots left and cleared by Start and by
    /// OnAfterCurrentAttemptHasEnded; while true, OnGUI draws the next-try button.
    /// </summary>
    public bool ShowNextTryGuiButton;
    public Vector3 powMeterTargetPosition;

    public GameObject guiIphoneKeyboardForScoreSubmit;
    public bool inShowingKeyboardForScoreSubmitMode;

    public GameObject pauseButton;

    /// <summary>
    /// Queue behind the on-screen message line: DisplayMessage appends at the end and
    /// DeleteOldestMessage removes from the front.
    /// </summary>
    private UnityScript.Lang.Array messages = new UnityScript.Lang.Array();
    private string formattedMessages;
    public GUIStyle style;

    public Texture textureLabelLoading;

    /// <summary>
    /// Turned on in intro phase 3 and off by intro phase 1 and every end screen.
    /// </summary>
    private bool shouldDisplayTopPointsHud;
    private bool shouldDisplayCurrentAttemptPointResult;
    public Texture powMeterLabel;
    public Texture powBarBg;
    public Texture powBarFill;
    public Texture powMeterMarker;


    public Texture labelHeaderLevelWon;
    public Texture labelHeaderAllLevelsWon;
    public Texture labelHeaderLevelLost;

    private string powFillMode = "fill";

    //UI Buttons
    public GUIStyle customGuiStyleNextLevelButtonStyle;
    public GUIStyle customGuiStyleNextTryButtonStyle;
    public GUIStyle customGuiStyleQuitSubmitScoreButtonStyle;
    public GUIStyle customGuiStyleSubmitScoreButtonStyle;
    public GUIStyle customGuiStyleRetryLevelButtonStyle;
    public GUIStyle customGuiStyleQuitToMainButtonStyle;
    public GUIStyle customGuiStyleSkipAttemptButtonStyle;

    /// <summary>
    /// Set when the level's last attempt has ended. It switches OnGUI from the in-game HUD to the
    /// end screens until the scene reloads or changes.
    /// </summary>
    private bool showOnAfterAllAttemptsThisLevelHaveEndedGUI = false;


    private long pointsGottenThisAttempt = 0;

    private int currentAttemptNum;
    private int totalShotsAvailableThisLevel;
    /// <summary>
    /// When the won level equals this number, OnGUI shows the all-levels-won screen, which has no
    /// next-level button.
    /// </summary>
    private int totalLevelsAvailable = 10;
    private long pointsGottenThisLevel = 0;
    private long totalScoreThisChallenge = 0;
    private int targetPointsRequiredThisLevel;

    /// <summary>
    /// Credits pay for retries. OnGUI raises this by one from the global count when a level is
    /// lost, and initRetry writes it back.
    /// </summary>
    private int creditsAlreadyUsed = 0;
    private int totalCreditsAvailable;

    public string gameModeName = "cannonball";

    /// <summary>
    /// Points needed to pass each level, indexed by currentLevel - 1, so level 3 needs 400. The
    /// entries are boxed ints, which getPlayerVarsFromGlobalGameController casts back.
    /// </summary>
    private UnityScript.Lang.Array targetPointsequiredInLevels = new UnityScript.Lang.Array(new object[] { 250, 300, 400, 300, 350, 400, 250, 300, 300, 200, 200, 200, 200, 225, 150, 300, 250, 200, 250, 175 });

    private bool showOnAfterDudAttemptGUI = false;

    public AudioSource audioSource;

    //CORE GAME MECHANIC BEGIN


    //functions
    public GameControllerCannonball()
    {
    }

    /// <summary>
    /// Copies the player's progress from the global controller into the local fields read by the
    /// HUD and the end screens. currentLevel is 1-based, so the target lookup needs it between 1
    /// and the table's 20 entries.
    /// </summary>
    public virtual void getPlayerVarsFromGlobalGameController()
    {
        currentAttemptNum = globalGameController.currentAttemptNum;
        totalShotsAvailableThisLevel = globalGameController.totalShotsAvailableThisLevel;
        currentLevel = globalGameController.currentLevel;

        pointsGottenThisLevel = globalGameController.pointsGottenThisLevel;
        totalScoreThisChallenge = globalGameController.totalScoreThisChallenge;

        creditsAlreadyUsed = globalGameController.creditsAlreadyUsed;
        totalCreditsAvailable = globalGameController.totalCreditsAvailable;
        targetPointsRequiredThisLevel = (int)targetPointsequiredInLevels[currentLevel - 1];
    }

    /// <summary>
    /// Advances by the state that started the camera move. After the first view it waits 0.25 s and
    /// starts phase 2; after the second it waits 0.5 s and starts phase 3; after the third it goes
    /// straight to aiming. After an attempt with shots left, it cancels pending invokes and reloads
    /// the current scene, which starts the next attempt with the already incremented global attempt
    /// number.
    /// </summary>
    public virtual IEnumerator OnCameraReachedTargetViewPosition()
    {
        if (previousApplicationState == ApplicationState.preShootInitPhase)
        {
            yield return new WaitForSeconds(0.25f);

            SetApplicationState(ApplicationState.preShootInitPhase2);
        }
        else if (previousApplicationState == ApplicationState.preShootInitPhase2)
        {
            yield return new WaitForSeconds(0.5f);
            SetApplicationState(ApplicationState.preShootInitPhase3);
        }
        else if (previousApplicationState == ApplicationState.preShootInitPhase3)
        {
            SetApplicationState(ApplicationState.aimingPhase);
        }
        else if (previousApplicationState == ApplicationState.OnAfterCurrentAttemptHasEnded)
        {
            CancelInvoke();
            globalGameController.LoadLevelNumber(Application.loadedLevel);
        }
    }

    /// <summary>
    /// Reached from the next-try or skip button, or by Invoke one second after the last shot has
    /// landed.
    /// </summary>
    public virtual void OnAfterCurrentAttemptHasEnded()
    {
        ShowNextTryGuiButton = false;

        // Shots remain while the global attempt number is below the level's total. With 3 shots,
        // attempts 1 and 2 take this branch and attempt 3 ends the level.
        if (totalShotsAvailableThisLevel > globalGameController.currentAttemptNum)
        {
            globalGameController.currentAttemptNum += 1;
            viewSwitcher.StartCoroutine_Auto(viewSwitcher.triggerSwitchView(3));
            SetApplicationState(ApplicationState.OnAfterCurrentAttemptHasEnded);
            // The second call makes previousApplicationState equal to
            // OnAfterCurrentAttemptHasEnded as well. OnCameraReachedTargetViewPosition checks for
            // that value to reload the scene once view 3 is reached. Update has no branch for this
            // state, so nothing else happens meanwhile.
            SetApplicationState(ApplicationState.OnAfterCurrentAttemptHasEnded);

        }
        else
        {
            // On a lost level the earned points are banked into the global total and the level
            // count is cleared. On a won level they stay in the level count until the next-level
            // button banks them.
            if (pointsGottenThisLevel < targetPointsRequiredThisLevel)
            {
                globalGameController.pointsGottenThisLevel = pointsGottenThisLevel;
                globalGameController.totalScoreThisChallenge += globalGameController.pointsGottenThisLevel;

                globalGameController.pointsGottenThisLevel = 0;
            }

            showOnAfterAllAttemptsThisLevelHaveEndedGUI = true;

            // Freezes scaled time, which covers physics, Invoke and WaitForSeconds, while the end
            // screen is up. timeScale is global and persists across scene loads, so the quit
            // buttons, the retry and Start set it back to 1.
            Time.timeScale = 0f;
        }
    }

    public virtual void OnRingHit(int result)
    {
        pointsGottenThisAttempt = result;

        // Keeps the local and global level totals equal. With 120 already earned, a 50-point ring
        // leaves both at 170; the crate and bullseye handlers chain the same way.
        pointsGottenThisLevel = globalGameController.pointsGottenThisLevel += pointsGottenThisAttempt;

        string message = "ring passed (+" + result + ")";
        DisplayMessage(message);
    }

    public override void OnCrateHit(int result)
    {
        pointsGottenThisAttempt = result;

        pointsGottenThisLevel = globalGameController.pointsGottenThisLevel += pointsGottenThisAttempt;

        string message = "crate hit bullseye (+" + result + ")";
        DisplayMessage(message);
    }


    public override void OnBullseyeHit(int result)
    {
        pointsGottenThisAttempt = result;

        pointsGottenThisLevel = globalGameController.pointsGottenThisLevel += pointsGottenThisAttempt;

        bullseyeHit = true;
        string message = "nice shot! (+" + result + ")";
        DisplayMessage(message);
    }

    public virtual void Start()
    {
        ShowNextTryGuiButton = false;
        Time.timeScale = 1;

        // Expects a GameObject named _GameController carrying a GameController. GetComponent is
        // called on Find's result, so a missing object throws here.
        globalGameController = GameObject.Find("_GameController").GetComponent<GameController>();
        globalGameController.currentGameModeController = this;

        // Must run before the level objects and target are chosen below, because it sets
        // currentLevel.
        getPlayerVarsFromGlobalGameController();

        // Only the chosen level's objects are on; its bullseye is the shot's target.
        for (int i = 0; i < currentLevelsObjectsContainer.Length; i++)
            currentLevelsObjectsContainer[i].SetActiveRecursively(i == currentLevel - 1);
        target = bullseyeTargetsInLevels[currentLevel - 1];

        aimgun = cannonObject.GetComponent(typeof(AimGun)) as AimGun;
        pauseController = FindObjectOfType(typeof(PauseController)) as PauseController;
        viewSwitcher = Camera.main.GetComponent(typeof(CameraCTRLViewSwitcherCannonball)) as CameraCTRLViewSwitcherCannonball;
        viewSwitcher.OnSceneEnabled();
    }

    public virtual void disablePauseButton()
    {
        pauseButton.gameObject.SetActiveRecursively(false);
    }

    public virtual void disableIngameGUIElements()
    {
        int ingameGuiElementsLength = ingameGuiElements.Length;
        int i;

        for (i = 0; i < ingameGuiElementsLength; i++)
        {
            GameObject element = ingameGuiElements[i];
            element.gameObject.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// Pausing disables aiming, hides the in-game GUI and the pause button's texture, and shows the
    /// pause menu. Resuming reverses these steps.
    /// </summary>
    public virtual void DidPause(bool pause)
    {
        GameObject element;
        int ingameGuiElementsLength = 0;
        int i;

        if (pause)
        {
            gameIsPaused = true;

            if (aimgun)
                aimgun.enabled = false;

            disableIngameGUIElements();

            pauseController.gameObject.guiTexture.enabled = false;
            pauseGui.gameObject.SetActiveRecursively(true);

        }
        else
        {
            gameIsPaused = false;

            Debug.Log(applicationState);
            // Aiming is re-enabled only if the player was aiming. After aimingPhase Update moves
            // to idleWait, so during aiming the previous state is aimingPhase.
            if (applicationState == ApplicationState.aimingPhase || previousApplicationState == ApplicationState.aimingPhase)
                aimgun.enabled = true;

            ingameGuiElementsLength = ingameGuiElements.Length;
            for (i = 0; i < ingameGuiElementsLength; i++)
            {
                element = ingameGuiElements[i];
                element.gameObject.SetActiveRecursively(true);
            }

            pauseController.gameObject.guiTexture.enabled = true;
            pauseGui.gameObject.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// Draws the text in blue at each one-pixel offset around posRec except the centre, eight
    /// copies in all, then once more with style on top to form an outline. The loops follow
    /// textOutlineWidth, so a width of 2 would draw 24 offset copies.
    /// </summary>
    public virtual void writeTextWithOutline(String textToWrite, Rect posRec)
    {
        float textOutlineWidth = 1.00f;

        GUIStyle tempStyle = new GUIStyle(systemmessagefont);
        tempStyle.normal.textColor = new Color(0.1137f, 0.45098f, 0.77254f, 1.00f);

        for (int x = -(int)textOutlineWidth; x <= textOutlineWidth; ++x)
        {
            for (int y = -(int)textOutlineWidth; y <= textOutlineWidth; ++y)
            {
                if (x != 0 || y != 0)
                {
                    Rect rec = new Rect(posRec.x + x, posRec.y + y, posRec.width, posRec.height);
                    GUI.Label(rec, textToWrite, tempStyle);
                }
            }
        }
        GUI.Label(posRec, textToWrite, style);
    }

    /// <summary>
    /// Cancels every pending delete and removes up to four messages from the front. A queue longer
    /// than four keeps the rest.
    /// </summary>
    public virtual void clearMessageDisplayerMessages()
    {
        CancelInvoke("DeleteOldestMessage");
        DeleteOldestMessage();
        DeleteOldestMessage();
        DeleteOldestMessage();
        DeleteOldestMessage();
    }

    /// <summary>
    /// Won-level screen, redrawn every OnGUI frame while the score keyboard is not shown.
    /// </summary>
    public virtual void drawLevelCompletedGUI()
    {
        Rect labelRect;

        if (!inShowingKeyboardForScoreSubmitMode)
        {
            handleDrawingQuitSubmitScoreButton();
            shouldDisplayTopPointsHud = false;

            //increment unlocked level count if needed, if playerprefs has somehow been deleted, it will still set the new level
            if (globalGameController.chosenGameMode.unlockedLevelsCount < currentLevel + 1)
            {
                // Raises the unlocked count to the next level and saves it. With currentLevel 3
                // and a count of 3 it becomes 4; a higher count is left alone.
                globalGameController.chosenGameMode.unlockedLevelsCount = currentLevel + 1;
                PlayerPrefs.SetInt(globalGameController.chosenGameMode.unlockedLevelsPlayerPrefsVarname,
                    globalGameController.chosenGameMode.unlockedLevelsCount);
            }

            GUI.DrawTexture(new Rect(165, 23, 128, 51), labelHeaderLevelWon, ScaleMode.StretchToFill, true, 0);

            labelRect = new Rect(197, 58, 300, 50);
            writeTextWithOutline("let's try another", labelRect);

            // Shows the larger of the local level points and the global total plus global level
            // points. With 200 banked and 300 this level, that is 500.
            totalScoreThisChallenge = (long)Mathf.Max((float)pointsGottenThisLevel,
                                        (float)(globalGameController.totalScoreThisChallenge +
                                        globalGameController.pointsGottenThisLevel));

            labelRect = new Rect(79, 90, 300, 50);
            writeTextWithOutline("points this level: " + pointsGottenThisLevel +
                                  " total score: " + totalScoreThisChallenge,
                                  labelRect);

            labelRect = new Rect(189, 110, 300, 50);
            writeTextWithOutline("credits left: " + (totalCreditsAvailable - creditsAlreadyUsed),
                                  labelRect);

            // Advances the global level, banks this level's points into the total, restarts at
            // attempt 1 and loads the challenge scene.
            if (GUI.Button(new Rect(151, 125, 210, 100), "", customGuiStyleNextLevelButtonStyle))
            {
                alreadyTriggeredSwitchToNextScene = true;
                audioSource.Play();
                globalGameController.currentLevel = globalGameController.currentLevel + 1;

                globalGameController.totalScoreThisChallenge += globalGameController.pointsGottenThisLevel;
                globalGameController.pointsGottenThisLevel = 0;
                globalGameController.currentAttemptNum = 1;

                GUI.DrawTexture(new Rect(395, 28, 71, 21), textureLabelLoading, ScaleMode.StretchToFill, true, 0);
                clearMessageDisplayerMessages();

                CancelInvoke();
                globalGameController.LoadLevelWithName("_challengesCannonball");
            }

            // A quit press acts only once: alreadyTriggeredSwitchToNextScene blocks a second press
            // and makes OnGUI keep drawing the loading label.
            if (GUI.Button(new Rect(154, 276, 186, 29), "", customGuiStyleQuitToMainButtonStyle) && !alreadyTriggeredSwitchToNextScene)
            {
                alreadyTriggeredSwitchToNextScene = true;
                audioSource.Play();
                Time.timeScale = 1;
                GUI.DrawTexture(new Rect(395, 28, 71, 21), textureLabelLoading, ScaleMode.StretchToFill, true, 0);

                //super slow! hence loading screen being drawn first
                GameObject[] go = (GameObject[])UnityEngine.Object.FindObjectsOfType(typeof(GameObject));
                // Every GameObject gets onSceneChange with true before the menu loads;
                // DontRequireReceiver skips objects without a handler.
                int i = 0;
                for (int l = go.Length; i < l; i++)
                {
                    go[i].SendMessage("onSceneChange", true, SendMessageOptions.DontRequireReceiver);
                }
                clearMessageDisplayerMessages();

                CancelInvoke();
                globalGameController.LoadLevelWithName("_menuTitleScreen");
            }
        }
    }

    /// <summary>
    /// All-levels-won screen. Unlike the single-level screen, it offers score submission but no
    /// next level.
    /// </summary>
    public virtual void drawAllLevelsCompletedGUI()
    {
        Rect labelRect;

        shouldDisplayTopPointsHud = false;

        if (!inShowingKeyboardForScoreSubmitMode)
        {

            //increment unlocked level count if needed, if playerprefs has somehow been deleted, it will still set the new level
            if (globalGameController.chosenGameMode.unlockedLevelsCount < globalGameController.currentLevel + 1)
            {
                globalGameController.chosenGameMode.unlockedLevelsCount = globalGameController.currentLevel + 1;
                PlayerPrefs.SetInt(globalGameController.chosenGameMode.unlockedLevelsPlayerPrefsVarname,
                    globalGameController.chosenGameMode.unlockedLevelsCount);
            }

            GUI.DrawTexture(new Rect(125, 23, 212, 42), labelHeaderAllLevelsWon, ScaleMode.StretchToFill, true, 0);

            labelRect = new Rect(35, 58, 300, 50);
            writeTextWithOutline("you completed all levels available right now", labelRect);

            totalScoreThisChallenge = (long)Mathf.Max((float)pointsGottenThisLevel,
                                        (float)(globalGameController.totalScoreThisChallenge +
                                        globalGameController.pointsGottenThisLevel));

            labelRect = new Rect(79, 90, 300, 50);
            writeTextWithOutline("points this level: " + pointsGottenThisLevel +
                                  " total score: " + totalScoreThisChallenge,
                                  labelRect);

            labelRect = new Rect(189, 110, 300, 50);
            writeTextWithOutline("credits left: " + (totalCreditsAvailable - creditsAlreadyUsed),
                                  labelRect);


            handleDrawingSubmitScoreButton();

            if (GUI.Button(new Rect(154, 276, 186, 29), "", customGuiStyleQuitToMainButtonStyle) && !alreadyTriggeredSwitchToNextScene)
            {
                alreadyTriggeredSwitchToNextScene = true;
                audioSource.Play();
                Time.timeScale = 1;
                GUI.DrawTexture(new Rect(395, 28, 71, 21), textureLabelLoading, ScaleMode.StretchToFill, true, 0);

                //super slow! hence loading screen being drawn first
                GameObject[] go = (GameObject[])UnityEngine.Object.FindObjectsOfType(typeof(GameObject));
                int i = 0;
                for (int l = go.Length; i < l; i++)
                {
                    go[i].SendMessage("onSceneChange", true, SendMessageOptions.DontRequireReceiver);
                }

                CancelInvoke("DeleteOldestMessage");
                DeleteOldestMessage();
                DeleteOldestMessage();
                DeleteOldestMessage();
                DeleteOldestMessage();

                CancelInvoke();
                globalGameController.LoadLevelWithName("_menuTitleScreen");
            }
        }
    }

    /// <summary>
    /// Lost-level screen while credits remain. The retry button is hidden when the credit OnGUI
    /// just charged was the last one.
    /// </summary>
    public virtual void drawCreditLostGUI()
    {
        Rect labelRect;

        shouldDisplayTopPointsHud = false;

        if (!inShowingKeyboardForScoreSubmitMode)
        {
            handleDrawingQuitSubmitScoreButton();
            GUI.DrawTexture(new Rect(165, 13, 180, 43), labelHeaderLevelLost, ScaleMode.StretchToFill, true, 0);

            labelRect = new Rect(197, 48, 300, 50);
            writeTextWithOutline("let's try again", labelRect);

            labelRect = new Rect(29, 80, 300, 50);
            writeTextWithOutline("You got " + pointsGottenThisLevel +
                             " points this level, you needed: " + targetPointsRequiredThisLevel,
                             labelRect);

            totalScoreThisChallenge = (long)Mathf.Max((float)pointsGottenThisLevel,
                (float)(globalGameController.totalScoreThisChallenge + globalGameController.pointsGottenThisLevel));

            labelRect = new Rect(109, 100, 300, 50);
            writeTextWithOutline("credits left: " + (totalCreditsAvailable - creditsAlreadyUsed) +
                             " total score: " + totalScoreThisChallenge,
                             labelRect);

            // creditsAlreadyUsed already includes the credit charged for this loss. With 3 credits
            // and 1 used before, 2 < 3 shows retry.
            if (creditsAlreadyUsed < totalCreditsAvailable)
            {
                if (GUI.Button(new Rect(151, 115, 210, 100), "", customGuiStyleRetryLevelButtonStyle) && !alreadyTriggeredSwitchToNextScene)
                {
                    alreadyTriggeredSwitchToNextScene = true;
                    audioSource.Play();
                    initRetry();
                }
            }

            if (GUI.Button(new Rect(154, 286, 186, 29), "", customGuiStyleQuitToMainButtonStyle) && !alreadyTriggeredSwitchToNextScene)
            {
                alreadyTriggeredSwitchToNextScene = true;
                audioSource.Play();
                Time.timeScale = 1;
                GUI.DrawTexture(new Rect(395, 28, 71, 21), textureLabelLoading, ScaleMode.StretchToFill, true, 0);

                //super slow! hence loading screen being drawn first
                GameObject[] go = (GameObject[])UnityEngine.Object.FindObjectsOfType(typeof(GameObject));
                int i = 0;
                for (int l = go.Length; i < l; i++)
                {
                    go[i].SendMessage("onSceneChange", true, SendMessageOptions.DontRequireReceiver);
                }

                CancelInvoke("DeleteOldestMessage");
                DeleteOldestMessage();
                DeleteOldestMessage();
                DeleteOldestMessage();
                DeleteOldestMessage();

                CancelInvoke();
                globalGameController.LoadLevelWithName("_menuTitleScreen");
            }
        }
    }

    /// <summary>
    /// Leaves keyboard mode so the end screens draw again.
    /// </summary>
    public virtual void OnScoreSubmitKeyboardClosed(String result)
    {
        guiIphoneKeyboardForScoreSubmit.SetActiveRecursively(false);
        inShowingKeyboardForScoreSubmitMode = false;
    }

    /// <summary>
    /// Marks the score as submitted so the submit buttons disappear. Keyboard mode stays on, which
    /// keeps the end screen's contents hidden.
    /// </summary>
    public virtual void onHighscoreSubmittingError(String result)
    {
        scoreAlreadySubmitted = true;
        inShowingKeyboardForScoreSubmitMode = true;
    }

    /// <summary>
    /// Same as on error, then loads the highscore list scene.
    /// </summary>
    public virtual void onHighscoreSubmittingSuccess(String result)
    {
        scoreAlreadySubmitted = true;
        inShowingKeyboardForScoreSubmitMode = true;
        Application.LoadLevel("_menuHighscoreList");
    }

    /// <summary>
    /// Shows the submit button only before a submission and while the displayed total is above
    /// zero. Pressing it shows the keyboard object and enters keyboard mode. That stops the end
    /// screens from drawing until OnScoreSubmitKeyboardClosed or a submit result.
    /// </summary>
    public virtual void handleDrawingSubmitScoreButton()
    {
        if (!scoreAlreadySubmitted && Mathf.Max((float)pointsGottenThisLevel, (float)(globalGameController.totalScoreThisChallenge + globalGameController.pointsGottenThisLevel)) > 0)
        {
            //submit score button
            if (GUI.Button(new Rect(164, 226, 169, 29), "", customGuiStyleSubmitScoreButtonStyle))
            {
                guiIphoneKeyboardForScoreSubmit.SetActiveRecursively(true);
                inShowingKeyboardForScoreSubmitMode = true;
                audioSource.Play();
            }
        }
    }

    /// <summary>
    /// Same rule as handleDrawingSubmitScoreButton with a wider button at another spot. The
    /// won-level and lost-level screens use it.
    /// </summary>
    public virtual void handleDrawingQuitSubmitScoreButton()
    {
        if (!scoreAlreadySubmitted && Mathf.Max((float)pointsGottenThisLevel, (float)(globalGameController.totalScoreThisChallenge + globalGameController.pointsGottenThisLevel)) > 0)
        {
            //submit score button
            if (GUI.Button(new Rect(124, 226, 256, 29), "", customGuiStyleQuitSubmitScoreButtonStyle))
            {
                guiIphoneKeyboardForScoreSubmit.SetActiveRecursively(true);
                inShowingKeyboardForScoreSubmitMode = true;
                audioSource.Play();
            }
        }
    }

    /// <summary>
    /// Game-over screen once no credits are left; only score submission and quitting remain.
    /// </summary>
    public virtual void drawAllCreditsLostGUI()
    {
        Rect labelRect;

        shouldDisplayTopPointsHud = false;

        if (!inShowingKeyboardForScoreSubmitMode)
        {
            GUI.DrawTexture(new Rect(165, 23, 180, 43), labelHeaderLevelLost, ScaleMode.StretchToFill, true, 0);

            labelRect = new Rect(197, 58, 300, 50);
            writeTextWithOutline("let's try again", labelRect);

            totalScoreThisChallenge = globalGameController.totalScoreThisChallenge + globalGameController.pointsGottenThisLevel;
            labelRect = new Rect(29, 90, 300, 50);
            writeTextWithOutline("You got " + pointsGottenThisLevel +
                             " points this level, you needed: " + targetPointsRequiredThisLevel,
                             labelRect);

            totalScoreThisChallenge = (long)Mathf.Max((float)pointsGottenThisLevel,
                (float)(globalGameController.totalScoreThisChallenge + globalGameController.pointsGottenThisLevel));

            //note that the below is a weird solution for a messy interface, avoiding overlap and readability issues on small screens
            labelRect = new Rect(183, 112, 300, 50);
            writeTextWithOutline(" total score: " + totalScoreThisChallenge,
                             labelRect);

            labelRect = new Rect(189, 135, 300, 50);
            writeTextWithOutline("No credits left!",
                             labelRect);

            handleDrawingSubmitScoreButton();

            if (GUI.Button(new Rect(154, 286, 186, 29), string.Empty, customGuiStyleQuitToMainButtonStyle) && !alreadyTriggeredSwitchToNextScene)
            {
                alreadyTriggeredSwitchToNextScene = true;
                audioSource.Play();
                Time.timeScale = 1;
                GUI.DrawTexture(new Rect(395, 28, 71, 21), textureLabelLoading, ScaleMode.StretchToFill, true, 0);

                //super slow! hence loading screen being drawn first
                GameObject[] go = (GameObject[])UnityEngine.Object.FindObjectsOfType(typeof(GameObject));
                int i = 0;
                for (int l = go.Length; i < l; i++)
                {
                    go[i].SendMessage("onSceneChange", true, SendMessageOptions.DontRequireReceiver);
                }

                CancelInvoke();
                globalGameController.LoadLevelWithName("_menuTitleScreen");
            }
        }
    }

    /// <summary>
    /// Each message schedules its own removal 2.5 s later, so messages leave in arrival order.
    /// Invoke counts scaled time, so messages stay while timeScale is 0.
    /// </summary>
    public override void DisplayMessage(object message)
    {
        messages.Add(message);
        UpdateDisplay();
        shouldDisplayCurrentAttemptPointResult = true;
        Invoke("DeleteOldestMessage", 2.5f);
    }

    public virtual void DeleteOldestMessage()
    {
        // An empty queue makes this do nothing, so extra calls from clearMessageDisplayerMessages
        // have no effect.
        if (messages.length > 0)
        {
            messages.Shift();
            UpdateDisplay();
        }
    }

    public virtual void UpdateDisplay()
    {
        formattedMessages = "";

        // Messages are joined with no separator between them.
        formattedMessages = (string)messages.Join("");

    }

    /// <summary>
    /// Draws the HUD during play and, after the level's last attempt, the end screen chosen from
    /// points and credits. While paused, only the loading label can appear.
    /// </summary>
    public virtual void OnGUI()
    {

        if (alreadyTriggeredSwitchToNextScene)
            GUI.DrawTexture(new Rect(395, 28, 71, 21), textureLabelLoading, ScaleMode.StretchToFill, true, 0);

        if (gameIsPaused == false)
        {
            if (ShowNextTryGuiButton == true)
            {
                if (GUI.Button(new Rect(151, 125, 210, 100), "", customGuiStyleNextTryButtonStyle))
                {
                    audioSource.Play();
                    OnAfterCurrentAttemptHasEnded();
                }
            }

            if (applicationState == ApplicationState.bobFlyingPhase && showOnAfterAllAttemptsThisLevelHaveEndedGUI == false)
            {
                // During flight the player can cut the attempt short; this also leads to
                // OnAfterCurrentAttemptHasEnded.
                if (GUI.Button(new Rect(54, 276, 197, 29), "", customGuiStyleSkipAttemptButtonStyle) && !alreadyTriggeredSwitchToNextScene)
                {
                    audioSource.Play();
                    OnAfterCurrentAttemptHasEnded();
                }

            }

            Rect labelRect = new Rect();

            if (showOnAfterAllAttemptsThisLevelHaveEndedGUI == false)
            {
                if (shouldDisplayCurrentAttemptPointResult){
                    labelRect = new Rect(220, 30, 300, 50);

                    GUI.Label(labelRect, formattedMessages, style);

                }
                if (shouldDisplayTopHud)
                {
                    labelRect = new Rect(35, 10, 300, 50);
                    GUI.Label(labelRect, "shot: " + currentAttemptNum + " / " + totalShotsAvailableThisLevel, style);

                    labelRect = new Rect(156, 10, 300, 50);
                    GUI.Label(labelRect, "level: " + currentLevel, style);
                }

                if (shouldDisplayTopPointsHud)
                {
                    labelRect = new Rect(259, 10, 300, 50);
                    GUI.Label(labelRect, "points: " + pointsGottenThisLevel + " / " + targetPointsRequiredThisLevel, style);
                }

                // The power meter shows only while aiming, recognised by idleWait following
                // aimingPhase.
                if (applicationState == ApplicationState.idleWait && previousApplicationState == ApplicationState.aimingPhase)
                {
                    GUI.DrawTexture(new Rect(20, 232, 55, 32), powMeterLabel, ScaleMode.StretchToFill, true, 0);

                    GUI.DrawTexture(new Rect(30, 125, 37, 106), powBarBg, ScaleMode.StretchToFill, true, 0);

                    // The bar's inner area is 102 pixels high, 2 pixels inside the 106-pixel
                    // background. At 50 percent unfilled, a 51-pixel fill is drawn down from its
                    // top.
                    float fillHeight = (powUnfilledPercentage / 100f) * 102;
                    GUI.DrawTexture(new Rect(32, 127, 33, fillHeight), powBarFill, ScaleMode.StretchToFill, true, 0);

                    // A stored value of -1 or lower means there is no earlier shot to mark.
                    // Otherwise the marker's y is 119 plus that value, so 40 puts it at 159.
                    if (!(globalGameController.powUnfilledPercentageOnFireMoment <= -1))
                    {
                        GUI.DrawTexture(new Rect(52, 119 + globalGameController.powUnfilledPercentageOnFireMoment, 28, 18),
                            powMeterMarker, ScaleMode.StretchToFill, true, 0);
                    }
                }
            }

            if (showOnAfterAllAttemptsThisLevelHaveEndedGUI == true)
            {

                disablePauseButton();

                //did u get enough points? if yes: go to next level, if now: cost 1 credit, reload the same level.

                totalScoreThisChallenge = globalGameController.totalScoreThisChallenge +
                                          globalGameController.pointsGottenThisLevel;

                // The level is won when its points reach the target; with a target of 300, exactly
                // 300 passes.
                if (pointsGottenThisLevel >= targetPointsRequiredThisLevel)
                {
                    //great j0b
                    if (currentLevel == totalLevelsAvailable)
                    {
                        //ya won all levels, congrats you get all the points! go and submit your score!
                        drawAllLevelsCompletedGUI();
                    }
                    else
                    {
                        drawLevelCompletedGUI();
                    }
                }
                else
                {
                    // This runs every frame. creditsAlreadyUsed is recomputed from the unchanged
                    // global count plus one, so one loss charges one credit, and the global level
                    // points are cleared each time. If that credit was the last, the next frame
                    // fails this check and shows the all-credits-lost screen.
                    if (creditsAlreadyUsed < totalCreditsAvailable)
                    {
                        creditsAlreadyUsed = globalGameController.creditsAlreadyUsed + 1;
                        globalGameController.pointsGottenThisLevel = 0;

                        //try again yo
                        drawCreditLostGUI();
                    }
                    else
                    {
                        //credits are finished! game over
                        drawAllCreditsLostGUI();
                    }
                }

            }
        }
    }

    /// <summary>
    /// Remembers the state being left so callers can tell which phase idleWait is waiting on.
    /// </summary>
    public override void SetApplicationState(ApplicationState stateName)
    {
        previousApplicationState = applicationState;
        applicationState = stateName;
    }

    /// <summary>
    /// Does nothing if no distance label is assigned.
    /// </summary>
    public virtual void UpdateBobsTravelledDistance(float distanceNum)
    {
        if (guiDistanceTravelled)
            guiDistanceTravelled.text = "distance: " + distanceNum + " m";

    }

    /// <summary>
    /// Writes the credit charged in OnGUI to the global controller, restarts at attempt 1,
    /// unfreezes time and reloads the current scene. OnGUI has already cleared the global level
    /// points.
    /// </summary>
    public virtual void initRetry()
    {
        showOnAfterAllAttemptsThisLevelHaveEndedGUI = false;

        globalGameController.creditsAlreadyUsed = creditsAlreadyUsed;

        globalGameController.currentAttemptNum = 1;
        CancelInvoke();
        Time.timeScale = 1;
        globalGameController.LoadLevelNumber(Application.loadedLevel);
    }

    /// <summary>
    /// idleWait means a camera move or aiming is under way, so nothing happens until a callback
    /// changes the state. Every other handled state except flight does its work once and moves to
    /// idleWait at once.
    /// </summary>
    public virtual void Update()
    {
        if (applicationState == ApplicationState.idleWait)
            return;

        if (applicationState == ApplicationState.preShootInitPhase)
        {
            shouldDisplayTopHud = false;
            shouldDisplayTopPointsHud = false;
            // Views 1 and 2 show the level without the HUD; view 3 turns both HUD rows on ahead of
            // aiming.
            viewSwitcher.StartCoroutine_Auto(viewSwitcher.triggerSwitchView(1));
            SetApplicationState(ApplicationState.idleWait);
        }
        else if (applicationState == ApplicationState.preShootInitPhase2)
        {
            viewSwitcher.StartCoroutine_Auto(viewSwitcher.triggerSwitchView(2));
            SetApplicationState(ApplicationState.idleWait);
        }
        else if (applicationState == ApplicationState.preShootInitPhase3)
        {
            shouldDisplayTopHud = true;
            shouldDisplayTopPointsHud = true;
            viewSwitcher.StartCoroutine_Auto(viewSwitcher.triggerSwitchView(3));
            SetApplicationState(ApplicationState.idleWait);
        }
        else if (applicationState == ApplicationState.aimingPhase)
        {
            aimgun.enabled = true;
            playing = true;
            SetApplicationState(ApplicationState.idleWait);
        }
        else if (applicationState == ApplicationState.bobFlyingPhase)
        {
            shouldDisplayTopHud = false;
        }
        else if (applicationState == ApplicationState.bobHasLandedAfterThrow)
        {
            SetApplicationState(ApplicationState.idleWait);
            // With shots left, the game waits for the next-try button. After the last shot, the
            // level ends after one second of scaled time.
            if (totalShotsAvailableThisLevel > globalGameController.currentAttemptNum)
            {
                //show textsun. tap screen to throw again
                ShowNextTryGuiButton = true;
            }
            else
            {
                Invoke("OnAfterCurrentAttemptHasEnded", 1);
            }
        }
    }



    public virtual void Main()
    {
    }
}
//CORE GAMEMECHANICSEND
