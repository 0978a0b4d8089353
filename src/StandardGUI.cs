/*
 * Holds the state of a Unity menu GUI component: layout rectangles, styles and textures,
 * orientation and GUI matrix values, fade and background opacity, settings values, drag-scroll
 * state and a leaderboard list. Highscore results arrive through two callbacks. On success,
 * onHighscoreResultsArrived hands the UnityScript array to initializeLeaderboardList, which sizes
 * the scroll content and the vertical scrollbar, stores the entries as a typed array and then
 * raises initializedLeaderboardList. On failure, the message is logged and an error flag is
 * raised. The constructor seeds the scroll panel size from layout fields, so those values exist
 * before any list arrives.
 */
using UnityEngine;
using System;

[Serializable]
public partial class StandardGUI : MonoBehaviour
{
    public UnityEngine.Texture2D bannerEternalBubblesPlayStore;

    /// <summary>
    /// Field initializers run before this body, so levelSelectionListScrollAreaRect already holds
    /// its 477-wide rectangle and panelWidth becomes 477. panelHeight takes the value
    /// scrollAreaHeight holds at this moment, which is 0 from its declaration. Floats are copied by
    /// value, so a later change to scrollAreaHeight does not reach panelHeight.
    /// </summary>
    public StandardGUI()
    {
        panelHeight = scrollAreaHeight;
        panelWidth = levelSelectionListScrollAreaRect.width;
    }

    /// <summary>
    /// Failure path for highscore retrieval. It only logs the message and raises
    /// hasHighscoresLoadingErrorToShow. The flag is not cleared here, and the leaderboard fields
    /// keep whatever an earlier successful call left in them.
    /// </summary>
    public virtual void onHighscoreResultsRetrievingError(string errorMessage)
    {
        Debug.Log("onHighscoreResultsRetrievingError: " + errorMessage);
        hasHighscoresLoadingErrorToShow = true;
    }

    /// <summary>
    /// Success path for highscore retrieval. The array is passed straight on, so arriving results
    /// and a direct call to initializeLeaderboardList end in the same state.
    /// </summary>
    public virtual void onHighscoreResultsArrived(UnityScript.Lang.Array resultArray)
    {
        initializeLeaderboardList(resultArray);
    }

    /// <summary>
    /// Builds the list state in a fixed order: row count, total content height, scrollbar position
    /// and height, the typed data array, and only then the ready flag. A repeat call recomputes
    /// every one of these fields from the new array.
    /// </summary>
    public virtual void initializeLeaderboardList(UnityScript.Lang.Array resultArray)
    {
        // The else branch turns any length that is not positive into 0, so buttonCount is never
        // negative.
        if (resultArray.length > 0)
            buttonCount = resultArray.length;
        else
            buttonCount = 0;

        // Each row is buttonHeight units tall, and buttonSpacing is not added here. For example,
        // 10 results give 10 * 42 = 420.
        contentHeight = buttonCount * buttonHeight;

        // Places the scrollbar one unit inside the right edge of the scroll area. With
        // scrollAreaWidth 213 and scrollBarVWidth at its starting value 0, this is 213 - (0 + 1) =
        // 212, and the cast drops any fraction.
        scrollBarVX = (int) (scrollAreaWidth - (scrollBarVWidth + 1));
        // The scrollbar starts at the same vertical offset as the scroll area, 63 by default,
        // truncated to an int.
        scrollBarVY = (int) scrollAreaOffsetY;
        // The handle height is panelHeight scaled by the visible share of the content, which works
        // out to panelHeight squared over contentHeight. For example, a 320-high panel over 420
        // units of content gives 320 * (320 / 420) ≈ 243.8. Mathf.Max only keeps the ratio from
        // dropping below 0.
        scrollBarVHeight =
                panelHeight *
                Mathf.Max(
                    0f,
                    panelHeight /
                    contentHeight
                ); // which is the same than the height of the scroller dynamic texture

        // ToBuiltin copies the UnityScript Array into a built-in array of the given element type,
        // so each result entry is expected to be a HighscoreListItemObject. The cast only narrows
        // the static type of the returned System.Array.
        dataProviderArray = (HighscoreListItemObject[]) resultArray.ToBuiltin(typeof(HighscoreListItemObject));

        //due to timing reasons, initialization of the list is only allowed when list initialization has finished. Otherwise, a rerender might be trigger before the list is completely initialized
        initializedLeaderboardList = true;
    }

    private bool retinaDevice;

    private float generalButtonHeight;
    private float bottomButtonRowY;
    private float headerLabelY;

    private bool shouldhandleMouseMoveLeaderboard;

    private Rect mainMenuNewsTempRect;

    /// <summary>
    /// Height of the vertical scrollbar handle, written by initializeLeaderboardList from
    /// panelHeight and contentHeight.
    /// </summary>
    private float scrollBarVHeight;

    private Rect leaderboardTempTitleRect;
    private Rect leaderboardTempB1Rect;
    private Rect infoTempB4Rect;

    public bool showingWheelchairBob;
    private Rect posRecOutline;

    private float screenWidth;
    private float screenHeight;

    private int gameID;
    private string version = string.Empty;
    private int launchCount;

    /// <summary>
    /// Public so other scripts can set it, but hidden from inspector editing.
    /// </summary>
    [HideInInspector]
    public bool menuClosedByGameController;

    public bool initialized;

    /// <summary>
    /// Scrollbar position in whole units, both written by initializeLeaderboardList from
    /// scrollAreaWidth, scrollBarVWidth and scrollAreaOffsetY.
    /// </summary>
    private int scrollBarVX;
    private int scrollBarVY;

    /// <summary>
    /// Raised by onHighscoreResultsRetrievingError; nothing in this file lowers it again.
    /// </summary>
    private bool hasHighscoresLoadingErrorToShow;

    public string offsetAtGameModeWithName;
    private string offsetAtGameModeLabelName;

    /// <summary>
    /// The left arrow spans x -260 to -200 and y -200 to -140. The right arrow spans x 160 to 220
    /// and y -250 to -190.
    /// </summary>
    private Rect leftArrowButtonRect = new Rect(-260, -200, 60, 60);
    private Rect rightArrowButtonRect = new Rect(160, -250, 60, 60);

    // ART REFACTORING VARS
    public GUIStyle customGuiStyleIphoneLeftArrowButtonStyle;
    public GUIStyle customGuiStyleIphoneRightArrowButtonStyle;

    private float dummyOffset = 30;

    /// <summary>
    /// Both 1024-wide bars are 46 units tall. The bottom bar starts at 436, so it ends at 436 + 46
    /// = 482.
    /// </summary>
    private Rect topBarRect = new Rect(0, 0, 1024, 46);
    private Rect bottomBarRect = new Rect(0, 436, 1024, 46);

    /// <summary>
    /// Visible height of the scrolled panel, set once in the constructor. initializeLeaderboardList
    /// uses it both as the viewport size and as the scale of the handle height.
    /// </summary>
    private float panelHeight;
    /// <summary>
    /// Both values feed the scrollbar position computed in initializeLeaderboardList. Being public,
    /// inspector values replace these defaults.
    /// </summary>
    public float scrollAreaWidth = 213;
    public float scrollAreaOffsetY = 63;

    public HSController hsControllerScript;

    /// <summary>
    /// Typed copy of the latest highscore results, replaced whole on each initializeLeaderboardList
    /// call; it is null until the first call.
    /// </summary>
    private HighscoreListItemObject[] dataProviderArray;

    /// <summary>
    /// Starts at 0. initializeLeaderboardList subtracts this width plus one unit from
    /// scrollAreaWidth.
    /// </summary>
    private float scrollBarVWidth;

    private float dummyOffsetScrollbar = 30;

    private float contentX;
    private float contentY;
    private float contentWidth;
    /// <summary>
    /// Total list height: buttonCount * buttonHeight, set by initializeLeaderboardList.
    /// </summary>
    private float contentHeight;

    /// <summary>
    /// Set true only as the last step of initializeLeaderboardList, after dataProviderArray and the
    /// scrollbar fields are filled. That method never resets it, so later calls refresh the data
    /// while the flag stays true.
    /// </summary>
    [HideInInspector]
    public bool initializedLeaderboardList;

    public Texture2D[] avatarIcons;

    private Renderer bobModelRenderer;

    private float adViewOffset;
    private float adViewYOffset;

    public Texture2D smallAvatarsTexture;

    public GameObject bobBodyForSkinning;

    public GUIStyle customGuiStyleTitleScreenPlayButtonPressedStyle;

    /// <summary>
    /// This 480-by-30 top bar and the bottom bar at y 290 together cover the top and bottom 30
    /// units of the 480-by-320 screenRect, since 290 + 30 = 320.
    /// </summary>
    [HideInInspector]
    public Rect bgTopBarRect = new Rect(0, 0, 480, 30);
    [HideInInspector]
    public Rect bgBottomBarRect = new Rect(0, 290, 480, 30);

    private string currentMenuName = string.Empty;
    private string previousMenuName = string.Empty;

    private GameController globalGameController;

    public int currentLyShownListIndex;



    /// <summary>
    /// Read by the constructor to seed panelHeight. With no initializer it is 0 at that point.
    /// </summary>
    private float scrollAreaHeight;


    public GameObject bobModelGO;



    public GUIStyle style;
    public GUIStyle systemmessagefont;

    public GUIStyle styleBig;
    public GUIStyle systemmessagefontBig;

    // ART REFACTORING VARS
    private int gridRowCount = 2;
    /// <summary>
    /// Together with gridRowCount 2, these values give 2 * 5 = 10 cells. Five 55-wide cells with
    /// 5-unit gaps span 5 * 55 + 4 * 5 = 295 units starting from gridOffsetX 127. Each row step is
    /// 55 + 7 = 62 units.
    /// </summary>
    private int gridColumnCount = 5;
    private int gridItemWidth = 55;
    private int gridItemHeight = 55;
    private int gridOffsetX = 127;
    private int gridOffsetY;
    private int gridItemXSpacing = 5;
    private int gridItemYSpacing = 7;
    private int countVar;
    private int countVar2;

    public Texture2D bgTexture;
    private Rect generalUsageRect;

    public GUISkin defaultKeyboardButtonSkin;

    public GUIStyle customGuiStyleTitleScreenPlayButtonStyle;
    public GUIStyle customGuiStyleChallengeSelectionButtonSubLabelStyle;
    public GUIStyle customGuiStyleIphoneButtonStyle;

    public Texture backToMainMenuTexture;
    public Texture titleScreenBobTexture;
    public Texture textureMenuHeaderLabelLogo;
    public Texture textureTitlescreenNewsbarBg;
    public Texture2D textureLockImage;
    [HideInInspector]
    public bool alreadyTriggeredSwitchToNextScene;
    private bool drawLoadingText;

    [HideInInspector]
    public bool disableExternalScriptGUIRotationUpdate;

    private int tileMainMenuTopBarY = -105;
    public int tileMainMenuBottomBarY = 100;
    public GameObject[] menuScreenContainerGameObjects;
    private GameObject targetMenuScreenContainerGO;

    private int ipadTopBarDifference;
    private int ipadBottomBarDifference;
    private int iPadLeftEdgeDifference;

    private float mainMenuTitleCamTargetPosX;
    public GUISkin mySkin;

    public bool testRetinaDisplay;
    /// <summary>
    /// Both folder prefixes end in a slash, so an asset name can be appended without adding a
    /// separator.
    /// </summary>
    private string resourcePath100Percent = "GUI/100percent/";
    private string resourcePath200Percent = "GUI/200percent/";

    public bool allowOrientationLandscapeLeft = true;
    public bool allowOrientationLandscapeRight = true;
    public bool allowOrientationPortrait = true;
    public bool allowOrientationPortraitUpsideDown = true;
    public bool autoRotateKeyboard;
    // Set this boolean to false if you don't use the external rotation script. This internal rotation thus works for any GUI that uses Normal() rotation only. The code does nothing otherwise.
    public bool rotateCamerasWithMatrixAngle = true;

    public bool alignCoordinateSystemToScreenOrientation;

    public Camera[] cams;
    public bool adjustCameraFOV = true;
    private float[] camFOV;

    /// <summary>
    /// The offsets step by 90 per orientation: LandscapeLeft 0, Portrait 90, LandscapeRight 180 and
    /// PortraitUpsideDown 270. LandscapeLeftAngleOffset has no initializer, so it is 0.
    /// </summary>
    private float LandscapeLeftAngleOffset;
    private float PortraitUpsideDownAngleOffset = 270;
    private float LandscapeRightAngleOffset = 180;
    private float PortraitAngleOffset = 90;

    public DeviceOrientation currentDeviceOrientation;

    public Texture2D faderImg; // this should be a 1x1 pixel texture with the desired fader color
    public Color faderColor = Color.black;
    /// <summary>
    /// The fader starts fully opaque at 1. currentBGOpacity starts at 0 below, under a
    /// backgroundMaxOpacity of 1.
    /// </summary>
    public float currentFaderOpacity = 1;

    public Texture2D backgroundImg;
    public Texture2D bgBarsBgImg;
    public Color backgroundColor = new Color(0.15F, 0.15F, 0.15F);
    public float backgroundSizeFactor;
    public float backgroundMaxOpacity = 1;
    public float currentBGOpacity;

    public bool freezeTime = true;
    public float freezeTimeTransitionDuration = 1.0F;
    private bool freezeTimeBusy;

    // variables used in the specific states of the FSM
    // MAIN MENU
    private Texture2D mainMenuTitleImg;
    /// <summary>
    /// Each private Texture2D in these groups is paired with a public name string, so the inspector
    /// edits only the name. The texture fields themselves start null.
    /// </summary>
    public string mainMenuTitleImgName = "TitleMainMenu";
    private string startButtonName = "Play";
    public string settingsButtonName = "Settings";
    public string infoButtonName = "Info";
    public string newsURL = string.Empty;
    public string newsText = "Welcome!";
    public string newsTextIfOffline = "Woohoo, update time! Have fun with the new stunt modes!";
    private string newsTextTargetURL = string.Empty;
    /// <summary>
    /// The value equals the name of the toggle2 field, whose label settingsToggle2Label is
    /// "Online".
    /// </summary>
    public string playerPrefsOnlineToggleName = "Toggle2";

    // LEVEL SELECTION
    private Texture2D levelSelectionTitleImg;
    public string levelSelectionTitleImgName = "TitleLevelSelection";
    private Texture2D bracketImg;
    public string bracketImgName = "Bracket";

    public bool skipLevelSelection;

    private Texture2D[] levelImg;
    public string[] levelImgName;
    private Texture2D levelImgOverlayLocked;
    public string levelImgOverlayLockedName = "LevelLocked";
    private Texture2D levelImgOverlayComplete;
    public string levelImgOverlayCompleteName = "LevelComplete";

    public int[] levelStatus;
    public string[] levelSceneNames;

    public bool loadLevelsAdditively = true;
    public int selectedLevel;
    public GameObject currentlyLoadedLevelRoot;

    public SwipeControl levelSelectionSwipeControl;

    // SETTINGS
    private Texture2D settingsTitleImg;
    public string settingsTitleImgName = "TitleSettings";
    /// <summary>
    /// Music and sound default to 0.7 and 0.8. savedMusicLevel and savedSoundLevel are separate
    /// floats, so the live values can change without touching the saved ones.
    /// </summary>
    public float musicLevel = 0.7F;
    public float soundLevel = 0.8F;
    private float savedMusicLevel;
    private float savedSoundLevel;

    public string settingsToggle1Label = "Particles";
    public string settingsToggle2Label = "Online";
    public bool toggle1;
    public bool toggle2 = true;
    /// <summary>
    /// The method names are plain strings kept next to their target GameObjects. The compiler never
    /// checks them, so renaming a target method means editing these strings too.
    /// </summary>
    public string toggle1TargetFunctionName = "ToggleParticles";
    public GameObject toggle1Target;
    public string toggle2TargetFunctionName = "DownloadNews";
    public GameObject toggle2Target;
    private bool savedToggle1;
    private bool savedToggle2;
    private float toggle1Val;
    private float toggle2Val;
    /// <summary>
    /// An interval of 0.3 paired with the last check time, which starts at 0.
    /// </summary>
    private float checkSettingsAtThisInterval = 0.3F;
    private float lastTimeSettingsWereChecked;

    // INFO
    private Texture2D infoTitleImg;
    public string infoTitleImgName = "TitleCredits";
    private Texture2D[] infoImg;
    public string[] infoImgName;
    public bool infoScrollsInsteadOfSwipe = true;
    public SwipeControl infoSwipeControl;
    private float infoStartTimeOffset;

    // IN-GAME
    public bool showInGamePauseButton = true;
    private Texture2D pauseButtonImg;
    public string pauseButtonImgName = "PauseButton";

    // GUI ORIENTATION AND WORLD POSITION COMPENSATION
    public float matrixAngle;
    private float matrixAngleClamped;
    public float offsetAngle;
    public Vector3 globalPos;
    public Vector3 globalScale = Vector3.one;
    public float scaleFactor = 1.0F;
    private float prevScaleFactor = 1.0F;
    /// <summary>
    /// Both matrices start as identity, which maps every point to itself until a different matrix
    /// is assigned.
    /// </summary>
    public Matrix4x4 guiMatrix = Matrix4x4.identity;
    public Matrix4x4 guiMatrixExternal = Matrix4x4.identity;
    public Vector3[] matAngle = new Vector3[5];
    private Vector3 matpos;
    private Quaternion quat = Quaternion.identity;
    /// <summary>
    /// matAngle, matPos, matScale and guiOpacity each have five entries. Entry 0 starts at x -1.5
    /// with opacity 1, while entries 1 to 4 start at x 1.5 with opacity 0. All five start at unit
    /// scale and zero angle.
    /// </summary>
    public Vector3[] matPos = new Vector3[]{
                                               new Vector3 (-1.5F, 0, 0F),
                                               new Vector3 (1.5F, 0, 0),
                                               new Vector3 (1.5F, 0, 0),
                                               new Vector3 (1.5F, 0, 0),
                                               new Vector3 (1.5F, 0, 0)
                                           };
    public Vector3[] matScale = new Vector3[]{
                                                 Vector3.one,
                                                 Vector3.one,
                                                 Vector3.one,
                                                 Vector3.one,
                                                 Vector3.one
                                             };
    public float[] guiOpacity = new float[]{
                                               1F,
                                               0F,
                                               0F,
                                               0F,
                                               0F
                                           };

    // MENU STATE AND TITLE CAM LERP

    private bool orientationIsLandscape = true;

    private float topBarPos;
    private float bottomBarPos;
    public bool titleMainMenuScrollSceneInAndOut = true;
    private bool camBusy;

    private int savedScreenWidth;
    private int savedScreenHeight;
    private float aspectRatio;

    private bool mainMenuOn;
    private bool pauseMenuOn;
    private bool barsBusy;
    private bool menuBusy;
    private bool rotationBusy;
    private bool pauseButtonBusy;

    //boolean variables for popup window
    private bool showPopupWindow;

    private string popupString = string.Empty;
    private string popupMessageNo = string.Empty;
    private string popupMessageYes = string.Empty;

    // placeholder var for info CREDITS rect
    private Rect changelogTextRect = new Rect(-154, -99, 380, 195);
    /// <summary>
    /// The level selection area is 477 by 320 and supplies panelWidth in the constructor. The
    /// leaderboard area has the same origin and width but is only 24 high.
    /// </summary>
    private Rect levelSelectionListScrollAreaRect = new Rect(-240, -105, 477, 320);
    private Rect leaderboardListScrollAreaRect = new Rect(-240, -105, 477, 24);

    // placeholder var for screen rect
    private Rect screenRect = new Rect(0, 0, 480, 320);
    // challenge selection assets
    private Rect challengeSelectionButtonRect = new Rect(-145, -91, 100, 110);
    /// <summary>
    /// Shares x -145 with challengeSelectionButtonRect, but is smaller and starts 20 units lower.
    /// </summary>
    private Rect characterCustomizationButtonRect = new Rect(-145, -71, 75, 65);

    // MAIN MENU //
    // placholder var for main menu title rect
    private Rect mainMenuTitleRect = new Rect(-244, -159, 400, 52);
    // placholder var for main menu button rects
    private Rect mainMenuB1Rect = new Rect(320, -15, 150, 52);
    /// <summary>
    /// B2 spans x -390 to -240 and B3 spans x 240 to 390, both at y 237, so they mirror each other
    /// around x 0.
    /// </summary>
    private Rect mainMenuB2Rect = new Rect(-390, 237, 150, 52);
    private Rect mainMenuB3Rect = new Rect(240, 237, 150, 52);
    //
    private Rect mainMenuNewsRect = new Rect(-150, 107, 300, 75);
    /// <summary>
    /// Both news rects are centred on x 0: the portrait one spans -150 to 150, the landscape one
    /// -230 to 230.
    /// </summary>
    private Rect mainMenuNewsLRect = new Rect(-230, 107, 460, 50);

    // SETTINGS //
    // placeholder var for settings title rects
    private Rect settingsTitleRect = new Rect(-166, -185, 480, 88);
    // placholder var for settings button rects
    private Rect settingsSlider1Rect = new Rect(-140, -60, 280, 42);
    /// <summary>
    /// Slider 1 covers y -60 to -18 and slider 2 covers y -9 to 33, leaving a 9-unit gap.
    /// </summary>
    private Rect settingsSlider2Rect = new Rect(-140, -9, 280, 42);
    /// <summary>
    /// The toggles span x -140 to -5 and 5 to 140, mirrored around 0 with a 10-unit gap.
    /// </summary>
    private Rect settingsToggle1Rect = new Rect(-140, 52, 135, 21);
    private Rect settingsToggle2Rect = new Rect(5, 52, 135, 21);
    //
    private Rect settingsB1Rect = new Rect(-143, 107, 120, 52);
    /// <summary>
    /// The buttons span x -143 to -23 and 23 to 143, symmetric around 0.
    /// </summary>
    private Rect settingsB2Rect = new Rect(23, 107, 120, 52);
    // portrait vs. landscape rect offsets
    private Rect settingsTitleLRect = new Rect(-250, -185, 480, 88);
    private Rect settingsSlider1LRect = new Rect(-170, -60, 390, 42);
    private Rect settingsSlider2LRect = new Rect(-170, -9, 390, 42);
    private Rect settingsToggle1LRect = new Rect(-200, 42, 205, 52);
    private Rect settingsToggle2LRect = new Rect(5, 42, 215, 52);
    /// <summary>
    /// The landscape buttons span x -223 to -103 and 103 to 223, keeping the symmetry on a wider
    /// layout.
    /// </summary>
    private Rect settingsB1LRect = new Rect(-223, 107, 120, 52);
    private Rect settingsB2LRect = new Rect(103, 107, 120, 52);

    // CREDITS //
    private Rect creditsTitleRect = new Rect(-166, -185, 480, 88);
    /// <summary>
    /// The credits body is 370 wide, 50 wider than infoRect, while both start near x -160.
    /// </summary>
    private Rect creditsRect = new Rect(-160, -96, 370, 200);
    private Rect creditsB1Rect = new Rect(-143, 107, 120, 52);
    // portrait vs. landscape rect offsets
    private Rect creditsTitleLRect = new Rect(-250, -185, 480, 88);
    private Rect creditsB1LRect = new Rect(-223, 107, 120, 52);

    // LEADERBOARD //
    private Rect leaderboardTitleRect = new Rect(-156, -235, 600, 88);
    // portrait vs. landscape rect offsets
    private Rect leaderboardTitleLRect = new Rect(-225, -225, 600, 88);

    // INFO //
    private Rect infoTitleRect = new Rect(-166, -185, 480, 88);
    private Rect infoRect = new Rect(-160, -96, 320, 200);
    private Rect infoB1Rect = new Rect(-143, 107, 120, 52);
    // portrait vs. landscape rect offsets
    private Rect infoTitleLRect = new Rect(-250, -185, 480, 88);
    private Rect infoB1LRect = new Rect(-223, 107, 120, 52);

    // CHANGELOG //
    private Rect changelogButtonRect = new Rect(-8, 107, 140, 52);
    // portrait vs. landscape rect offsets
    private Rect changelogButtonLRect = new Rect(-88, 107, 140, 52);

    // ADD-ONS //
    private Rect buttonRectCredits = new Rect(147, 107, 160, 52);
    // portrait vs. landscape rect offset
    private Rect buttonLRectCredits = new Rect(67, 107, 160, 52);

    // FEEDBACK //
    private Rect buttonRectSendFeedback = new Rect(137, -159, 170, 52);
    // portrait vs. landscape rect offset
    private Rect buttonLRectSendFeedback = new Rect(57, -159, 170, 52);

    // LEADERBOARD BUTTON IN-GAME //
    private Rect buttonRectLeaderboard = new Rect(137, -159, 170, 52);
    // portrait vs. landscape rect offset
    private Rect buttonLRectLeaderboard = new Rect(-127, -159, 170, 52);

    // LEVEL SELECTION //
    private Rect levelSelectionImgRect = new Rect(-160, -72, 320, 150);
    // placeholder var for settings title rects
    private Rect levelSelectionTitleRect = new Rect(-166, -165, 480, 88);
    // placholder var for settings button rects
    private Rect levelSelectionB1Rect = new Rect(-143, 107, 120, 52);
    /// <summary>
    /// Same positions as the settings button pair, so both screens place their two buttons
    /// identically.
    /// </summary>
    private Rect levelSelectionB2Rect = new Rect(23, 107, 120, 52);
    // portrait vs. landscape rect offsets
    private Rect levelSelectionTitleLRect = new Rect(-250, -185, 480, 88);
    private Rect levelSelectionB1LRect = new Rect(-223, 107, 120, 52);
    private Rect levelSelectionB2LRect = new Rect(103, 107, 120, 52);

    // BRACKET RECTS //
    private Rect bracketLeftRect = new Rect(-240, -96, 80, 200);
    /// <summary>
    /// The width is -80, so this rect runs leftward from x 240 to 160. That mirrors
    /// bracketLeftRect, which runs from -240 to -160.
    /// </summary>
    private Rect bracketRightRect = new Rect(240, -96, -80, 200);

    // POPUP WINDOW
    private Rect popupRect = new Rect(-160, -64, 320, 156);
    /// <summary>
    /// Inside the 320-wide popup centred on x 0, the No button spans x -125 to -5 and Yes spans 5
    /// to 125. Both cover y 34 to 86, which ends within the popup's lower edge at 92.
    /// </summary>
    private Rect popupNoRect = new Rect(-125, 34, 120, 52);
    private Rect popupYesRect = new Rect(5, 34, 120, 52);

    private bool isUnityPro;

    public float scrollAreaBorderGraphicsHeight = 44;

    [HideInInspector]
    public bool shouldShowLoadingTexture;

    private float totalX;
    private float totalY;

    private string targetChallengeSceneName;

    //styles
    private float _contentX;
    private float _contentY;
    /// <summary>
    /// Row height used by initializeLeaderboardList. buttonSpacing is 0, so each row takes exactly
    /// 42 units.
    /// </summary>
    private int buttonHeight = 42;
    private int buttonSpacing = 0;
    /// <summary>
    /// Number of leaderboard rows, set from the result count and clamped at 0.
    /// </summary>
    private int buttonCount;
    private float _contentWidth;
    private float _contentHeight;

    private bool shouldHandleMouseMove;

    // ART REFACTORING VARS

    public Texture iphoneGUIMenuBarBgHorizontal;
    public Texture iphoneGUIScoreListItemBar1;
    public Texture iphoneGUIScoreListItemBar2;
    public Texture iphoneGUIFullScrollbar;

    // scrollbar handle
    public Texture iphoneGUIScrollbarTop;
    public Texture iphoneGUIScrollbarMiddle;
    public Texture iphoneGUIScrollbarBottom;

    //end styles

    //points by which to scroll
    public float scrollFactor = 10;

    //if bar should be drawn horizontally or vertically
    public bool useVertical = true;
    public bool useHorizontal;

    private bool useInvertedVerticalScrolling;
    private GUITexture _content;
    private GUITexture _scrollBarV;
    private GUITexture _scrollBarH;
    private float _scrollBarV_X;
    private float _scrollBarV_Y;
    private float _scrollBarV_Width;
    private float _scrollBarV_Height;

    //static variables, used for the momentum effect
    private bool isDragging;
    /// <summary>
    /// The drag positions, inertia and bounds all start at Vector2.zero.
    /// </summary>
    private Vector2 lastPos = Vector2.zero;
    private Vector2 firstPos = Vector2.zero;
    private Vector2 firstPanelPos = Vector2.zero;
    private Vector2 diff = Vector2.zero;
    private Vector2 inertia = Vector2.zero;
    /// <summary>
    /// Set to 477 in the constructor from levelSelectionListScrollAreaRect.width.
    /// </summary>
    private float panelWidth;
    private Vector2 min = Vector2.zero;
    private Vector2 max = Vector2.zero;

    //end scroll

    public bool hasErrorToShow;
    /// <summary>
    /// Private message paired with the public hasErrorToShow flag; it starts null.
    /// </summary>
    private string errorMessage;


    public AudioSource audioSource;

    public GUIStyle styleBlackText;

    public GUIStyle buttonTextColor;

    public GUIStyle customGuiGeneralUsageShimBgStyle;

    //end scroll
    private Vector2 listScroller;
}
