/*
 * Runs one playground challenge in which the player grabs and throws a ragdoll and can retry at
 * any time. OnSceneEnabled caches the scene objects, stores the starting poses of the camera and
 * both ragdoll transforms, and then starts reloadLevelForNextTry, which restores those poses. That
 * order is required, because the reload uses the cached camera scroller and the stored poses.
 * Other code sets applicationState to a transient value, and Update reacts to it once with an
 * on-screen message and then sets it back to waitForPlayerAction. OnGUI draws a retry button that
 * restarts the same reload coroutine.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class GameControllerPlayground : BaseClassGameController
{
    public StandardGUI guiController = null;
    /// <summary>
    /// Starts at 64x64 in GUI pixels, and Start may double it once.
    /// </summary>
    Rect retryButtonRect = new Rect(4, 4, 64, 64);
    public GameObject myLightGO;
    public GUIStyle retryButtonStyle;
    /// <summary>
    /// Set to Time.time whenever the scene is enabled and on every retry.
    /// </summary>
    public float offsetTime = -10;
    CameraScrollingCannonball cameraScrolling;
    public GameObject messagDisplayerGO;
    public Transform ragdollReplacement;
    public Transform ragdollReplacementRoot;
    public Transform bobAnimatedStaticContainer;
    /// <summary>
    /// Although public, this is overwritten in OnSceneEnabled with the pose the ragdoll has in the
    /// scene.
    /// </summary>
    public Vector3 ragdollReplacementDefaultPosition;
    Quaternion ragdollReplacementDefaultRotation;
    Vector3 ragdollReplacementRootDefaultPosition;
    Quaternion ragdollReplacementRootDefaultRotation;
    private bool inDebugMode = false;
    private GameController globalGameController;
    [HideInInspector]
    public MessageDisplayer messageDisplayer;
    public GUIText guiDistanceTravelled;
    CameraCTRLViewSwitcherCannonball viewSwitcher;
    Vector3 cameraDefaultPosition;
    Quaternion cameraDefaultRotation;
    [NonSerialized]
    static GameControllerPlayground instance;
    public GameObject[] ingameGuiElements;
    public GameObject pauseGui;
    PauseController pauseController;
    private DragController playerInputControllerThisChallenge;
    /// <summary>
    /// Set once and never cleared here, so the grab hint appears only on the first grab in this
    /// instance's lifetime.
    /// </summary>
    private bool alreadyShownFirstTimeHelpMessage;

    /// <summary>
    /// Multiply a Rect object 
    /// </summary>
    public override Rect MultiplyRectBy(Rect myRect, float factor)
    {
        // Rect is a struct, so only the local copy is scaled and the caller's value stays as it
        // was until it assigns the result.
        myRect.x = myRect.x * factor;
        myRect.y = myRect.y * factor;
        myRect.width = myRect.width * factor;
        myRect.height = myRect.height * factor;
        return myRect;
    }

    public override void Start()
    {
        useGUILayout = false;
        // At a screen width of exactly 960, or when the retina flag is set, (4, 4, 64, 64) becomes
        // (8, 8, 128, 128).
        if (Screen.width == 960 || Blackbox.retinaDevice) retryButtonRect = MultiplyRectBy(retryButtonRect, 2);
        if (!guiController) guiController = FindObjectOfType(typeof(StandardGUI)) as StandardGUI;
        globalGameController = GameController.GetInstance();
        globalGameController.currentGameModeController = this;
    }

    /**
	 * reset the location of games objects and enable the player to
	 * give the game another try
	 */
    public IEnumerator reloadLevelForNextTry()
    {
        offsetTime = Time.time;
        gameIsPaused = false;
        applicationState = ApplicationState.preThrowShowTip1;

        // Player input stays off during the reset so that no drag can act on the ragdoll while it
        // is being moved.
        DragController playerControls = (DragController)ragdollReplacement.GetComponentInChildren(typeof(DragController));
        if (playerControls) playerControls.enabled = false;

        bobAnimatedStaticContainer.gameObject.SetActiveRecursively(true);
        Camera.main.transform.position = cameraDefaultPosition;
        Camera.main.transform.rotation = cameraDefaultRotation;
        cameraScrolling.SetTarget(null);

        // The bodies are made kinematic with zero velocity before they are moved, so that physics
        // does not fight the teleport.
        Component[] rigidbodies = ragdollReplacementRoot.gameObject.GetComponentsInChildren(typeof(Rigidbody));
        foreach (Rigidbody rb in rigidbodies)
        {
            rb.velocity = new Vector3(0, 0, 0);
            rb.isKinematic = true;
        }

        ragdollReplacement.transform.position = ragdollReplacementDefaultPosition;
        ragdollReplacement.transform.rotation = ragdollReplacementDefaultRotation;
        ragdollReplacementRoot.transform.position = ragdollReplacementRootDefaultPosition;
        ragdollReplacementRoot.transform.rotation = ragdollReplacementRootDefaultRotation;

        // Poses the ragdoll bones to match the static animated model, matching them by name.
        CopyTransformsRecurse(bobAnimatedStaticContainer, ragdollReplacement.transform);
        // Waits one frame with the bodies still kinematic, so the copied pose is in place before
        // physics resumes below.
        yield return null;

        Component[] skinnedMeshRenderers = ragdollReplacementRoot.GetComponentsInChildren(typeof(Renderer));
        // Hides every renderer under the ragdoll root, so after a reset only the reactivated
        // static container is shown.
        foreach (Renderer skin in skinnedMeshRenderers) skin.enabled = false;
        rigidbodies = ragdollReplacementRoot.gameObject.GetComponentsInChildren(typeof(Rigidbody));
        foreach (Rigidbody rb in rigidbodies)
        {
            rb.isKinematic = false;
        }
    }

    public static void CopyTransformsRecurse(Transform src, Transform dst)
    {
        // World position and rotation are copied, not local values.
        dst.position = src.position;
        dst.rotation = src.rotation;
        foreach (Transform child in dst)
        {
            // Find with a plain name looks only at src's direct children. A dst child with no
            // match keeps its transform, and its subtree is skipped.
            var curSrc = src.Find(child.name);
            if (curSrc)
            {
                CopyTransformsRecurse(curSrc, child);
            }
        }
    }

    public static GameControllerPlayground GetInstance()
    {
        // The lookup is cached after the first success. While no instance exists, every call
        // searches the scene again and returns null.
        if (!instance)
        {
            instance = FindObjectOfType(typeof(GameControllerPlayground)) as GameControllerPlayground;
            if (!instance)
            {
                return null;
            }
        }
        return instance;
    }

    public override void OnGUI()
    {
        if (!enabled) return;
        // Nothing is drawn during a scene switch, while time is frozen, while paused, or while the
        // instructions menu is showing.
        if (Blackbox.gameStateSceneSwitchTriggered || Time.timeScale == 0 || Blackbox.gameStateGameIsPaused || Blackbox.gameStateShouldShowInstructionMenu) return;
        if (!globalGameController) globalGameController = GameController.GetInstance();
        //draw retry button
        if (!Blackbox.gameStateGameIsPaused && !Blackbox.gameStateShouldShowInstructionMenu)
        {
            // The label is empty, so retryButtonStyle must supply the button's look.
            if (GUI.Button(new Rect(retryButtonRect.x, retryButtonRect.y, retryButtonRect.width, retryButtonRect.height), string.Empty, retryButtonStyle))
            {
                StartCoroutine(reloadLevelForNextTry());
            }
        }
        if (inDebugMode)
        {
            // Shows the rate of the current frame only. A deltaTime of 0.02 s shows 50.
            int FPS = (int)(1.0f / Time.deltaTime);
            GUI.Label(new Rect(100, 100, 300, 50), FPS.ToString());
        }
    }

    /**
	 * called by the pause button when the player taps it in order to either
	 * pause or un-pause the game
	 */
    public override void DidPause(bool pause)
    {
        GameObject item = null;
        int count;
        if (pause)
        {
            gameIsPaused = true;
            // The DragController is found lazily, because the field may still be unset if this
            // runs before OnSceneEnabled.
            if (!playerInputControllerThisChallenge) playerInputControllerThisChallenge = FindObjectOfType(typeof(DragController)) as DragController;
            if (playerInputControllerThisChallenge) playerInputControllerThisChallenge.enabled = false;
            // Every in-game GUI element is hidden on pause and shown again on resume. A null entry
            // would throw.
            count = ingameGuiElements.Length;
            for (int i = 0; i < count; i++)
            {
                item = ingameGuiElements[i];
                item.gameObject.SetActiveRecursively(false);
            }
        }
        else
        {
            gameIsPaused = false;
            if (!playerInputControllerThisChallenge) playerInputControllerThisChallenge = FindObjectOfType(typeof(DragController)) as DragController;
            if (playerInputControllerThisChallenge) playerInputControllerThisChallenge.enabled = true;
            count = ingameGuiElements.Length;
            for (int i = 0; i < count; i++)
            {
                item = ingameGuiElements[i];
                item.gameObject.SetActiveRecursively(true);
            }
        }
    }

    public override void onSceneChange()
    {
        enabled = false;
    }

    /**
	 * called as soon as this challenge becomes the active scene
	 */
    public override void OnSceneEnabled()
    {
        offsetTime = Time.time;
        gameIsPaused = false;
        cameraScrolling = Camera.main.GetComponent(typeof(CameraScrollingCannonball)) as CameraScrollingCannonball;

        //find the input controller
        playerInputControllerThisChallenge = FindObjectOfType(typeof(DragController)) as DragController;

        globalGameController = GameController.GetInstance();

        // Hides the menu's model so that it does not appear alongside the challenge's own ragdoll.
        if (globalGameController.menuBobModelGO) globalGameController.menuBobModelGO.SetActiveRecursively(false);

        messagDisplayerGO.SetActiveRecursively(true);
        // Activates the displayer object before the lookup, because GetComponentInChildren skips
        // inactive objects by default.
        messageDisplayer = messagDisplayerGO.GetComponentInChildren(typeof(MessageDisplayer)) as MessageDisplayer;

        useGUILayout = false;

        //set bob start position
        cameraDefaultPosition = Camera.main.transform.position;
        cameraDefaultRotation = Camera.main.transform.rotation;
        ragdollReplacementDefaultPosition = ragdollReplacement.transform.position;
        ragdollReplacementDefaultRotation = ragdollReplacement.transform.rotation;
        ragdollReplacementRootDefaultPosition = ragdollReplacementRoot.transform.position;
        ragdollReplacementRootDefaultRotation = ragdollReplacementRoot.transform.rotation;

        viewSwitcher = (CameraCTRLViewSwitcherCannonball)Camera.main.GetComponent("CameraCTRLViewSwitcherCannonball");
        applicationState = ApplicationState.preThrowShowTip1;

        // globalGameController was already dereferenced above, so this check only affects the
        // steps inside it.
        if (globalGameController)
        {
            globalGameController.shouldShowLoadingTexture = false;
            pauseGui = globalGameController.guiPauseMenuGO;
            inDebugMode = globalGameController.inDebugMode;
            globalGameController.challengeGameControllerOnStart();
        }
        // Runs the same reset as a retry, which also hides the ragdoll and sets the tip state
        // again.
        StartCoroutine(reloadLevelForNextTry());
    }

    public override ApplicationState GetApplicationState()
    {
        return applicationState;
    }

    public override void SetApplicationState(ApplicationState stateName)
    {
        applicationState = stateName;
    }

    public override void UpdateBobsTravelledDistance(float distanceNum)
    {
        // Builds the text by plain concatenation, so 12.5 shows as "distance: 12.5 m".
        if (guiDistanceTravelled) guiDistanceTravelled.text = "distance: " + distanceNum + " m";
    }

    public override void initRetry()
    {
        // Invoke calls this method by its name, so renaming it would silently stop the automatic
        // retry after a homerun.
        StartCoroutine(reloadLevelForNextTry());
    }

    public override void onHomerun()
    {
        messageDisplayer.displayMessage("homerun!", false);
        applicationState = ApplicationState.waitForPlayerAction;
        // Starts the retry two seconds later, scaled by Time.timeScale.
        Invoke("initRetry", 2);
    }

    public override void Update()
    {
        // Each transient state is handled once: its message is shown and the state drops to
        // waitForPlayerAction, so the message is not sent again on every frame.
        if (applicationState == ApplicationState.preThrowShowTip1)
        {
            if (guiDistanceTravelled) guiDistanceTravelled.text = String.Empty;
            messageDisplayer.displayMessage("press bob to grab him", false);
            applicationState = ApplicationState.waitForPlayerAction;
        }
        else if (applicationState == ApplicationState.grabbedBob)
        {
            if (!alreadyShownFirstTimeHelpMessage)
            {
                if (messageDisplayer) messageDisplayer.displayMessage("now move right fast and release bob", false);
                alreadyShownFirstTimeHelpMessage = true;
            }
            applicationState = ApplicationState.waitForPlayerAction;
        }
        else if (applicationState == ApplicationState.bobFlyingPhase)
        {
            // An empty message clears any earlier hint while the ragdoll is in flight.
            messageDisplayer.displayMessage(string.Empty, false);
            applicationState = ApplicationState.waitForPlayerAction;
        }
        else if (applicationState == ApplicationState.bobHasLandedAfterThrow)
        {
            messageDisplayer.displayMessage("nice one!", false);
            applicationState = ApplicationState.waitForPlayerAction;
        }
    }
}
