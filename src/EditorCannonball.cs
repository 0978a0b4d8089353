/*
 * Runs a cannonball level editor in Unity with two modes, editing and play testing, chosen by the
 * inherited `playing` flag. In editing mode, OnGUI draws a texture toolbar with invisible buttons
 * over it, and each button sets the `currentAction` string. Update then reads the mouse or touch
 * for that action: it places prefabs through a transparent preview, drag-draws boxes, and moves,
 * scales or deletes objects. The object being worked on is held in `ghostObject`. Play testing
 * broadcasts BeginSimulation and EndSimulation to both level parents. Levels are saved to
 * PlayerPrefs as "#"-separated records ending in "|", and every object is named by a running id
 * counter. Loading re-imports these records, then wires FixedJoints by object name 0.25 seconds
 * later.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[System.Serializable]
public class EditorCannonball : BaseClassGameController
{
	/// <summary>
	/// Supplies the skin whose style draws the shot counter in play mode. Start looks it up in the
	/// scene if none is assigned.
	/// </summary>
	public StandardGUI guiController;
	public GUIStyle scaleSliderStyle;
	public GUIStyle scaleSliderThumbStyle;
	public Texture2D stopButtonTexture;
	/// <summary>
	/// These rects are laid out for a 480x320 screen. Start doubles their sizes on 960-wide or
	/// retina screens, and OnGUI places the zoom and help buttons again each frame.
	/// </summary>
	private Rect editGUIMainToolsbarRect = new Rect(0,0,480,320);
	private Rect editGUIZoomOutButtonRect = new Rect(0,256,64,64);
	private Rect editGUIZoomInButtonRect = new Rect(416,256,64,64);
	/// <summary>
	/// Only its x is placed from the screen width, so its y stays at 128.
	/// </summary>
	private Rect editGUIHelpButtonRect = new Rect(416,128,64,64);
	
	/// <summary>
	/// Sets the size of the stop button in play mode. Start doubles it on retina screens.
	/// </summary>
	int    customButtonWidth = 41;
	/// <summary>
	/// Sets the side length of the square marker drawn behind the selected tool button.
	/// </summary>
	int    selectedButtonMarkerWidth = 64;
	/// <summary>
	/// These are the hit areas of the invisible tool buttons along the top row, in 480x320 layout
	/// pixels. Start doubles all four values of each rect on retina screens.
	/// </summary>
	Rect   buttonRectPlay                                 = new Rect(3,  3,  41, 41);
	Rect   buttonRectCreateStaticBox = new Rect(50,  5,  41, 41);
	Rect   buttonRectCreateMovableBox = new Rect(92,  5,  41, 41);
	Rect   buttonRectCreateRope                            = new Rect(135,  5,  41, 41);
	Rect   buttonRectCreateStoneWheel = new Rect(176,  5,  41, 41);
	Rect   buttonRectCreateMotorWheelClockwise = new Rect(219,  5,  41, 41);
	Rect   buttonRectCreateMotorWheelCounterClockwise = new Rect(259,  5,  41, 41);
	Rect   buttonRectCreateBarrel                          = new Rect(302,  5,  41, 41);
	Rect   buttonRectCreateMine                            = new Rect(343,  5,  41, 41);
	Rect   buttonRectCreateWoodenCrate = new Rect(385,  5,  41, 41);
	/// <summary>
	/// These buttons form the left column, below the play button.
	/// </summary>
	Rect   buttonRectMoveObject                                     = new Rect(5,  48, 41, 41);
	Rect   buttonRectScaleObject                                    = new Rect(5,  90, 41, 41);
	Rect   buttonRectDeleteObject                                   = new Rect(5,  133, 41, 41);
	Rect   buttonRectLoadMap                                   = new Rect(5,  176, 41, 41);
	Rect   buttonRectSaveMap                                   = new Rect(5,  218, 41, 41);

	public	Texture2D editGUIMainToolsbar;
	public	Texture2D editGUIZoomInButton;
	public	Texture2D editGUIZoomOutButton;
	public	Texture2D editGUIHelpButton;
	/// <summary>
	/// While true, OnGUI draws the toolbar, zoom and help textures. DidPause, StartPlaying and
	/// StopPlaying switch it.
	/// </summary>
	bool 	  editGUIEnabled=true;
	public	Texture2D previousTryCrosshair;
    /// <summary>
    /// ImportString fills this list with loaded ropes and blocks that have at least one dragger
    /// with a connected body. setupJointConnectionsOnMapLoad then reads it to build their joints.
    /// </summary>
    ArrayList objectsWithConnectedBodiesOnLoad;
	/// <summary>
	/// Tracks the highest object id seen while importing. LoadScene raises spawnedObjectId to it,
	/// so new objects never reuse a loaded id.
	/// </summary>
	int loadSceneTempSpawnedObjectId=1;
	/// <summary>
	/// Holds the transparent placement previews. deleteTempObjects destroys all of its children.
	/// </summary>
	public Transform tempObjectsContainer;
	/// <summary>
	/// Is true from the press to the release of a placement. While it is set, the zoom-button
	/// handling in Update is skipped.
	/// </summary>
	bool placingObjectRightNow=false;
	public Material highlightMaterial;
	public Material nonHighlightedMaterial;
	
	/// <summary>
	/// Holds the last id handed out for naming level objects and their draggers. DeleteLevel and
	/// LoadScene reset it to 1.
	/// </summary>
	int spawnedObjectId=1;
	/// <summary>
	/// Holds a screen point, and an x of 0 means there is no previous shot to mark. StopPlaying
	/// clears it the same way.
	/// </summary>
	Vector2 previousTryAimingPoint;
	public AimGun aimGun;
	public Camera detailViewCam;
	public GUITexture detailViewCamBg;
	public Transform draggerCirclePrefab;
	/// <summary>
	/// A drawn box's cube gets depth blockHeight and height 2.5 times blockHeight.
	/// </summary>
	public float blockHeight=1;
	public Material blockMaterial;
	public Material movableBlockMaterial;
	public PhysicMaterial blockPhysicMaterial;
	/// <summary>
	/// Holds the world point where a box drag started, with z forced to 0.
	/// </summary>
	Vector3 mouseHit;
	public bool dragCreatingBlockRightNow;
	/// <summary>
	/// MousePoint returns this value again when its raycast misses, so a drag keeps its last valid
	/// point.
	/// </summary>
	Vector3 lastMousePosition;
	/// <summary>
	/// While true, drag creation of boxes stops, ghost dragging is skipped, and the zoom view is
	/// not shown.
	/// </summary>
	public bool isPinchingRightNow;
	public Texture2D selectedButtonMarker;
	/// <summary>
	/// Holds the top-left corner of the current tool button in GUI coordinates. markSelectedButton
	/// draws the marker there.
	/// </summary>
	Vector2 selectedButtonMarkerPos = new Vector2(0,0);
	/// <summary>
	/// Is true while the on-screen keyboard for the map name is open. During that time the save
	/// window shows a prompt instead of the slot buttons.
	/// </summary>
	bool inShowingKeyboardForMapnameEntryMode=false;
	TouchScreenKeyboard mapnameKeyboard;
	/// <summary>
	/// Each holds the offset from the dragged object's position to the ray hit point at the moment
	/// of pressing. Adding it back to later hit points keeps the grabbed spot under the finger.
	/// </summary>
	float ghostObjectOriginXInOnPressMoment;
	float ghostObjectOriginYInOnPressMoment;

	public GUITexture playGUI;
	public GUITexture editGUI;
	
	public	bool helpGUIEnabled;
	
	public Texture2D helpGUITexture;
	
	public Transform cannonObject;
	public Transform bullseyeObject;
	public Camera myCam;
	public bool movingObject;
	public bool scalingObject;
	public GUISkin mySkin;
	
	/// <summary>
	/// The other code hands in the aim point of the last shot. PlayGUI draws a half-transparent
	/// crosshair there.
	/// </summary>
	override public void SetpreviousTryAimingPoint2D(Vector2 aimingPoint)
	{
		previousTryAimingPoint = aimingPoint;
	}
	
	/// <summary>
	/// Pausing hides every overlay and returns early. Unpausing brings back the play GUI or the
	/// edit toolbar, depending on `playing`, but it never turns help back on.
	/// </summary>
	override public void DidPause(bool paused)
	{
		gameIsPaused = paused;
		if (gameIsPaused) {
			playGUI.enabled = false;
			editGUIEnabled = false;
			helpGUIEnabled = false;
			return;
		} else {
			if (playing) {
				playGUI.enabled = true;
				editGUIEnabled = false;
			} else {
				playGUI.enabled = false;
				editGUIEnabled = true;
			}
		}
	}
	
	/// <summary>
	/// Every object the user creates is a child of LevelObjectsParent. SaveScene walks it,
	/// DeleteLevel empties it, and simulation messages are broadcast to it.
	/// </summary>
	public Transform LevelObjectsParent;
	/// <summary>
	/// When joints are rebuilt on load, connected-body ids "0" and "1" are looked up as direct
	/// children of this parent.
	/// </summary>
	public Transform NonDeletableLevelObjectsParent;
	/// <summary>
	/// Finds and caches the scene's EditorCannonball on first use. If none exists it logs a message
	/// and returns null, so callers get null in that case.
	/// </summary>
	public static EditorCannonball GetInstance() {
        if (!instance) {
            instance = (EditorCannonball)FindObjectOfType(typeof(EditorCannonball));
            if (!instance)
               Debug.Log ("There needs to be one active EditorCannonball script on a GameObject in your scene.");
			return instance;
        }else  
            return instance;
    }
	
	/// <summary>
	/// Increments first and then returns the value, so the first id after a reset to 1 is 2. For
	/// example, three calls after a reset give 2, 3 and 4.
	/// </summary>
	public virtual int getNextSpawnedObjectId()
	{
		spawnedObjectId++;
		return spawnedObjectId;
		
	}
	
	/// <summary>
	/// Uses the same pre-increment rule for the counter used while loading.
	/// </summary>
	public virtual int getNextLoadSceneTempSpawnedObjectId()
	{
		loadSceneTempSpawnedObjectId++;
		return loadSceneTempSpawnedObjectId;
	}
	
	/// <summary>
	/// Clears the input and mode flags each time the component is enabled. It then takes the shared
	/// pause button from the global GameController and shows it.
	/// </summary>
	override public void OnEnable ()
	{
		wasPlayingInPreviousFrame=false;
		gameIsPaused=false;
		isPinchingRightNow=false;
		dragCreatingBlockRightNow=false;
		inShowingKeyboardForMapnameEntryMode=false;
		readyToSave=false;
		movingObject=false;
		scalingObject=false;
		
		// If there is no GameController, pauseButton and its texture stay unassigned.
		globalGameController=GameController.GetInstance();
		if (globalGameController) { 
			pauseButton = globalGameController.pauseButton;
			pauseButton.SetActiveRecursively(true);
			pauseButtonGUITexture = (GUITexture)pauseButton.GetComponentInChildren(typeof(GUITexture));
			globalGameController.shouldShowPauseButton = true;
		}
	}
	
	private	int  lastRotation;
	private	Transform lastSpawned;
	private bool wasRotating;
	
	/// <summary>
	/// Indexes placementPrefabs for the "place" action. The same number is broadcast as the prefab
	/// name and is saved as the object's type.
	/// </summary>
	private	int  currentPlacement;
	/// <summary>
	/// Points at the object the current gesture acts on. In "place" mode this is a transparent
	/// preview under tempObjectsContainer, while in move and scale mode it is a real level object.
	/// This is why several paths destroy it only outside "scale".
	/// </summary>
	public	Transform ghostObject;
	/// <summary>
	/// Remembers which object got the highlight material, so it can be restored or destroyed when
	/// the mouse is released.
	/// </summary>
	private	Transform lastHighlightedGhostObject;
	/// <summary>
	/// Sets the uniform scale for new placements, and it is also the value of the scale slider,
	/// which runs from 0.5 to 2.
	/// </summary>
	private float objectScaling=1;
	/// <summary>
	/// Is indexed by type number. The edit buttons use 2 for the wooden crate, 4 for the barrel, 5
	/// for the stone wheel, 6 and 9 for the motor wheels, 7 for the mine and 8 for the rope.
	/// </summary>
	public	Transform[] placementPrefabs;
	public	string[] placementNames;
	/// <summary>
	/// Holds the current mode, one of "move", "scale", "delete", "place", "createStaticBox",
	/// "createMovableBox", "load", "save", "help" or "showSendFeedbackWindow". It is empty while
	/// play testing or while a zoom button is held.
	/// </summary>
	public	string currentAction=string.Empty;
	/// <summary>
	/// setCurrentAction records the mode being left here, and Update restores it when a zoom button
	/// is released.
	/// </summary>
	public	string previousCurrentAction=string.Empty;
	/// <summary>
	/// Holds the mode to return to after play testing, help, load or save.
	/// </summary>
	public	string preSwitchToTestingOrHelpAction=string.Empty;
	/// <summary>
	/// Index 0 ("Random") holds white, and indices 1 to 8 hold the named colours.
	/// </summary>
	Color[] ColorArray;
    string[] ColorNames;
    Color currentColor = Color.red;
    int currentColorNr;
	GameObject pauseButton;
	GUITexture pauseButtonGUITexture;
	
	GameController globalGameController;
	
	/// <summary>
	/// Is not serialized, so the cached singleton is found again through GetInstance instead of
	/// being kept in serialized data.
	/// </summary>
	[System.NonSerialized]
	static EditorCannonball instance;
	/// <summary>
	/// Is set while a zoom area is held. When the button is released, Update uses it to restore the
	/// previous mode once.
	/// </summary>
	bool usedZoomButtons=false;
	
	//screens
	Rect windowRect1;
	/// <summary>
	/// windowRect2 and windowRect5 are 300x200 and centred, like windowRect1, while windowRect3 and
	/// windowRect4 cover the whole screen. windowRect1 positions the load window and windowRect2
	/// the save window.
	/// </summary>
	Rect windowRect2;
	Rect windowRect3;
	Rect windowRect4;
	Rect windowRect5;
	/// <summary>
	/// Each holds a label of the form "Slot n: title", or "Slot n: empty" when that slot has no
	/// title. LoadSaveSlotInfo builds them.
	/// </summary>
	string saveSlotInfo1;
	string saveSlotInfo2;
	string saveSlotInfo3;
	string saveSlotInfo4;
	/// <summary>
	/// Holds the title offered for the next save. LoadScene and LoadSaveSlotInfo replace it with a
	/// stored title when one exists.
	/// </summary>
	string newSlotTitle = "doodle 1";
	/// <summary>
	/// While false, or while the title is empty, SaveGameWindow asks for a name before offering
	/// slots.
	/// </summary>
	bool readyToSave;
	/// <summary>
	/// Once set, the save window shows a confirmation and an Ok button instead of the slot buttons.
	/// </summary>
	bool hasSaved;
	public GUIStyle customButton;
	
	
	/// <summary>
	/// Resets the edit state and hides the zoom view. It then sizes the dialog windows for the
	/// current screen, starts in the feedback state with "move" as the mode to return to, and fills
	/// the colour table.
	/// </summary>
	override public void Awake ()
	{		
		wasPlayingInPreviousFrame=false;
		placingObjectRightNow=false;
		usedZoomButtons=false;
		detailViewCam.enabled=false;
		detailViewCamBg.enabled=false;
		
		// This call fills the static instance before any other script asks for it.
		EditorCannonball instanceCheck = EditorCannonball.GetInstance ();
		
		gameIsPaused=false;
		isPinchingRightNow=false;
		dragCreatingBlockRightNow=false;
		inShowingKeyboardForMapnameEntryMode=false;
		readyToSave=false;
		selectedButtonMarkerPos = new Vector2(0,0);
		movingObject=false;
		scalingObject=false;
		
		// Centres a 300x200 window: on a 480x320 screen it sits at (90,60).
		windowRect1	= new Rect(Screen.width / 2 - 150, Screen.height / 2 - 100, 300, 200);
		windowRect2	= new Rect(Screen.width / 2 - 150, Screen.height / 2 - 100, 300, 200);
		windowRect3	= new Rect(0, 0, Screen.width, Screen.height);
		windowRect4	= new Rect(0, 0, Screen.width, Screen.height);
		windowRect5	= new Rect(Screen.width / 2 - 150, Screen.height / 2 - 100, 300, 200);
		// EditGUI turns this state into "move" on its first edit frame.
		currentAction="showSendFeedbackWindow";
		preSwitchToTestingOrHelpAction = "move";
		selectedButtonMarkerPos = new Vector2(buttonRectMoveObject.x, buttonRectMoveObject.y);
		
		//colors		
		ColorNames = new string[9];
    	ColorArray = new Color[9];
		// ColorNames and ColorArray are parallel arrays, and the same index picks both the name
		// and the colour.
		ColorNames[0] = "Random";	   		ColorArray[0] = Color.white;
        ColorNames[1] = "Red";	   		ColorArray[1] = Color.red;
        ColorNames[2] = "Black";	   		ColorArray[2] = Color.black;
        ColorNames[3] = "Blue";	   		ColorArray[3] = Color.blue;
        ColorNames[4] = "White";	   		ColorArray[4] = Color.white;
        ColorNames[5] = "Green";	   		ColorArray[5] = Color.green;
        ColorNames[6] = "Yellow";	   		ColorArray[6] = Color.yellow;
      	ColorNames[7] = "Magenta";	   	ColorArray[7] = Color.magenta;
        ColorNames[8] = "Cyan";	   		ColorArray[8] = Color.cyan;
        currentColor = Color.red;
    	currentColorNr = 1;
		
		// Looks up the slot edited last and whether that slot has a stored title. Awake returns
		// either way without loading a map.
		bool hasSaveSlot =PlayerPrefs.HasKey("editorCannonballLastEditedMap");
		int saveSlot;
		if( hasSaveSlot )
		{
			saveSlot=PlayerPrefs.GetInt ("editorCannonballLastEditedMap");
			bool hasMap=PlayerPrefs.HasKey ("saveSlotInfo" + saveSlot);
			if (hasMap) return;
		}
	}
	
	/// <summary>
	/// Draws the marker 2 px left of and 3 px above the button's corner. It is not drawn while help
	/// is open or while the zoom view is shown.
	/// </summary>
	public virtual void markSelectedButton(int xPos,int yPos)
	{
		if (currentAction != "help" && !detailViewCamBg.enabled) {
			
			GUI.DrawTexture(new Rect(xPos-2,yPos-3, selectedButtonMarkerWidth, selectedButtonMarkerWidth), selectedButtonMarker);		
		}
	}
	
	/// <summary>
	/// Only records that the target was hit, and the points value is not used here.
	/// </summary>
	override public void OnBullseyeHit(int points)
	{
		bullseyeHit=true;
	}
	
	/// <summary>
	/// Runs every GUI event. It draws the edit textures if enabled, then the help overlay, then the
	/// shot counter and PlayGUI while playing, or EditGUI otherwise. Nothing interactive is drawn
	/// while paused.
	/// </summary>
	override public void OnGUI()
	{
		
		if (editGUIEnabled) {
				GUI.DrawTexture(editGUIMainToolsbarRect, editGUIMainToolsbar);	
				// Placing the buttons again each call pins the zoom-out button to the bottom-left
				// corner and zoom-in to the bottom-right, whatever the screen size.
				editGUIZoomOutButtonRect.x = 0;
				editGUIZoomOutButtonRect.y = Screen.height-editGUIZoomOutButtonRect.height;
				GUI.DrawTexture(editGUIZoomOutButtonRect, editGUIZoomOutButton);	
				editGUIZoomInButtonRect.x = Screen.width-editGUIZoomInButtonRect.width;
				editGUIZoomInButtonRect.y = Screen.height-editGUIZoomInButtonRect.height;
				GUI.DrawTexture(editGUIZoomInButtonRect, editGUIZoomInButton);	
				// x is Screen.width minus (width minus 10), so the help button hangs 10 px past
				// the right edge. With a 64 px button on a 480 px screen, x is 426.
				editGUIHelpButtonRect.x = Screen.width-(editGUIHelpButtonRect.width-10);
				GUI.DrawTexture(editGUIHelpButtonRect, editGUIHelpButton);	
		}
		
		if (helpGUIEnabled) {
				// Up to 480 px wide, the 512 px help image is drawn from the corner. On wider
				// screens it is centred horizontally and placed 40 px above the vertical centre,
				// since y is height/2 minus 216 rather than 256.
				if (Screen.width <= 480) GUI.DrawTexture(new Rect(0, 0, 512, 512), helpGUITexture);
				else GUI.DrawTexture(new Rect(Screen.width / 2 - 256, Screen.height / 2 - 216, 512, 512), helpGUITexture);
		}
		
		if (!gameIsPaused) {
			GUI.skin = mySkin;

			if (playing) {
					// Switches briefly to the GUI controller's skin to use its label style, then
					// switches back to this editor's skin.
					GUI.skin=GUI.skin = guiController.mySkin;
					
					GUI.Label(new Rect(360, 5, 200, 100), "shots: " + aimGun.tries, GUI.skin.GetStyle("challengeSelectionButtonLabelStyle"));
					GUI.skin = mySkin;
				
				PlayGUI();
			}
			else EditGUI();
			
		}
	}
	
	/// <summary>
	/// Unity GUI y runs downward while Input.mousePosition y runs upward, so each crosshair's y is
	/// Screen.height minus the pointer y minus half of the 128 px texture.
	/// </summary>
	public virtual void PlayGUI()
	{
		if (!gameIsPaused) {
			if (Input.GetMouseButton(0) ) {
				Color whiteColor = GUI.color;
				whiteColor.a = 1;
				GUI.color = whiteColor;
				GUI.DrawTexture(new Rect(Input.mousePosition.x-64, Screen.height - Input.mousePosition.y - 64, 128,128), previousTryCrosshair);
			}
			
			// The previous shot's crosshair is drawn at alpha 0.5, and GUI.color goes back to full
			// alpha afterwards so later GUI calls are not faded.
			if (previousTryAimingPoint.x != 0) {
				Color whiteColor = GUI.color;
				whiteColor.a = 0.5f;
				GUI.color = whiteColor;
				
				GUI.DrawTexture(new Rect(previousTryAimingPoint.x-64, Screen.height - previousTryAimingPoint.y - 64, 128,128), previousTryCrosshair);
				
				Color whiteColor2 = GUI.color;
				whiteColor2.a = 1;
				GUI.color = whiteColor2;
			}
			
			// The stop texture is drawn first, and an invisible button is laid over the same rect
			// to catch the click.
			GUI.DrawTexture(new Rect(3,5, customButtonWidth, customButtonWidth), stopButtonTexture);
			
			if (GUI.Button(new Rect(3,5, customButtonWidth, customButtonWidth),string.Empty,customButton)) {
				StopPlaying();
			}
		}
	}
	
	/// <summary>
	/// Scales position and size alike, so the layout grows from the top-left corner. For example,
	/// (50,5,41,41) times 2 gives (100,10,82,82).
	/// </summary>
	override public Rect MultiplyRectBy(Rect myRect, float factor)
	{
		myRect.x=myRect.x*factor;
		myRect.y=myRect.y*factor;
		myRect.width=myRect.width*factor;
		myRect.height=myRect.height*factor;
		return myRect;
	}
	
	override public void Start()
	{
	
		useGUILayout = false;
		
		// Falls back to a scene search if no GUI controller was assigned in the inspector.
		if (!guiController) guiController = (StandardGUI)FindObjectOfType(typeof(StandardGUI));
		
		bool retinaScreen960Width=false;
		// A 960 px wide screen or a retina flag doubles every hardcoded GUI size and position
		// below.
		if (Screen.width == 960 || Blackbox.retinaDevice)
		{
			retinaScreen960Width=true;	
		}
		
		if (retinaScreen960Width) {
			// These rects only grow in size here, because their positions are set from the screen
			// edges further down and again in OnGUI.
			editGUIMainToolsbarRect.width*=2;
			editGUIMainToolsbarRect.height*=2;
			customButtonWidth*=2;
			selectedButtonMarkerWidth*=2;
			editGUIZoomOutButtonRect.width*=2;
			editGUIZoomOutButtonRect.height*=2;
			editGUIZoomInButtonRect.width*=2;
			editGUIZoomInButtonRect.height*=2;
			editGUIHelpButtonRect.width*=2;
			editGUIHelpButtonRect.height*=2;
			
			// Button rects are doubled in position as well as size, matching a toolbar texture
			// drawn at twice the size from the origin.
			buttonRectPlay = MultiplyRectBy(buttonRectPlay,2);
			buttonRectCreateStaticBox = MultiplyRectBy(buttonRectCreateStaticBox,2);
			buttonRectCreateMovableBox = MultiplyRectBy(buttonRectCreateMovableBox,2);
			buttonRectCreateRope = MultiplyRectBy(buttonRectCreateRope,2);
			buttonRectCreateStoneWheel = MultiplyRectBy(buttonRectCreateStoneWheel,2);
			buttonRectCreateMotorWheelClockwise = MultiplyRectBy(buttonRectCreateMotorWheelClockwise,2);
			buttonRectCreateMotorWheelCounterClockwise = MultiplyRectBy(buttonRectCreateMotorWheelCounterClockwise,2);
			buttonRectCreateBarrel = MultiplyRectBy(buttonRectCreateBarrel,2);
			buttonRectCreateMine = MultiplyRectBy(buttonRectCreateMine,2);
			buttonRectCreateWoodenCrate = MultiplyRectBy(buttonRectCreateWoodenCrate,2);
			buttonRectMoveObject = MultiplyRectBy(buttonRectMoveObject,2);
			buttonRectScaleObject = MultiplyRectBy(buttonRectScaleObject,2);
			buttonRectDeleteObject = MultiplyRectBy(buttonRectDeleteObject,2);
			buttonRectLoadMap = MultiplyRectBy(buttonRectLoadMap,2);
			buttonRectSaveMap = MultiplyRectBy(buttonRectSaveMap,2);
			
			// Moves the marker onto the doubled move button, since Awake placed it using the
			// undoubled rect.
			selectedButtonMarkerPos = new Vector2(buttonRectMoveObject.x, buttonRectMoveObject.y);
		}
		
		// This runs after any doubling, so the corner anchoring uses the final button sizes.
		editGUIZoomOutButtonRect.y = Screen.height-editGUIZoomOutButtonRect.height;
		editGUIZoomInButtonRect.x = Screen.width-editGUIZoomInButtonRect.width;
		editGUIZoomInButtonRect.y = Screen.height-editGUIZoomInButtonRect.height;
		editGUIHelpButtonRect.x = Screen.width-editGUIHelpButtonRect.width;
		
		// Hides the menu model and the challenge menu, because the editor replaces them on screen.
		if (!globalGameController) globalGameController=GameController.GetInstance();
		if (globalGameController) {
			if (globalGameController.menuBobModelGO)            globalGameController.menuBobModelGO.SetActiveRecursively(false);
			
			globalGameController.HideChallengeSelectionMenu();
		}
		// The pause menu is found by object name and switched into editor mode.
		GameObject pauseMenuButton = GameObject.Find("GameObjectGUIPauseMenu");
		if (pauseMenuButton) { 
			GUIPauseMenu guiPauseMenu = (GUIPauseMenu)pauseMenuButton.GetComponent(typeof( GUIPauseMenu ));
			guiPauseMenu.isInEditorMode = true;
		}
		// Prepares the gun for the newly loaded scene.
		aimGun.setReadyAfterSceneLoad();
		
		if (globalGameController) {
			// Registers this editor as the active game mode and remembers the mode it replaces.
			globalGameController.previousGameModeController = globalGameController.currentGameModeController;
			globalGameController.currentGameModeController = this;
		} else Debug.Log ("globalGameController missing");
		
	}

	/// <summary>
	/// Remembers the current mode for StopPlaying, then empties the mode, which also clears
	/// movingObject and scalingObject. A preview or picked ghost is destroyed unless the mode was
	/// "scale", because there the ghost is a real level object.
	/// </summary>
	public virtual void StartPlaying()
	{
		playing=true;
		preSwitchToTestingOrHelpAction=currentAction;
		setCurrentAction(string.Empty);
		if (preSwitchToTestingOrHelpAction!="scale") {
			if (ghostObject) Destroy(ghostObject.gameObject);
		}
		// DontRequireReceiver lets the message pass objects that have no BeginSimulation handler
		// without raising an error.
		LevelObjectsParent.BroadcastMessage("BeginSimulation", SendMessageOptions.DontRequireReceiver);
		NonDeletableLevelObjectsParent.BroadcastMessage("BeginSimulation", SendMessageOptions.DontRequireReceiver);
		
		playGUI.enabled = true;
		editGUIEnabled = false;
		helpGUIEnabled = false;
	}
	
	/// <summary>
	/// Resets per-try state and sends EndSimulation to both level parents. It then re-arms the gun
	/// and returns to edit mode with the mode saved by StartPlaying.
	/// </summary>
	public virtual void StopPlaying()
	{
		wasPlayingInPreviousFrame = false;
		previousTryAimingPoint.x = 0;
		bullseyeHit = false;
		playing = false;
		LevelObjectsParent.BroadcastMessage("EndSimulation", SendMessageOptions.DontRequireReceiver);
		NonDeletableLevelObjectsParent.BroadcastMessage("EndSimulation", SendMessageOptions.DontRequireReceiver);
		aimGun.OnSceneEnabled(false);
		aimGun.prepareForFirstShot();
		aimGun.prepareForNextShot();
		playGUI.enabled = false;
		editGUIEnabled = true;
		// Assigns the mode directly instead of going through setCurrentAction, so scalingObject
		// has to be restored by hand for "scale".
		currentAction=preSwitchToTestingOrHelpAction;
		if (currentAction=="scale") scalingObject=true;
	}

	/// <summary>
	/// Is the callback for the load window. Both "New Map" and an empty slot clear the level, while
	/// a filled slot loads it and selects the move tool. Setting the mode to anything other than
	/// "load" closes the window on the next GUI pass.
	/// </summary>
	public virtual void LoadGameWindow(int id)
	{
		if (GUILayout.Button ("New Map")) {
			DeleteLevel();
			currentAction = string.Empty;
		}
		
		GUILayout.Label ("Or select a slot to open.");
		
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		// The comparison uses the exact label LoadSaveSlotInfo writes for an empty slot.
		if (saveSlotInfo1 == "Slot 1: empty") {
			if (GUILayout.Button (saveSlotInfo1)) {
				DeleteLevel();
				currentAction = string.Empty;
			}
		}
		else if (GUILayout.Button (saveSlotInfo1)) {
			LoadScene (1);
			currentAction = "move";
			selectedButtonMarkerPos = new Vector2(buttonRectMoveObject.x,buttonRectMoveObject.y);
		}
		GUILayout.Space(30);


		if (saveSlotInfo2 == "Slot 2: empty") {
			if (GUILayout.Button (saveSlotInfo2)) {
				DeleteLevel();
				currentAction = string.Empty;
			}
		}
		else if (GUILayout.Button (saveSlotInfo2)) {
			LoadScene (2);
			currentAction = "move";
			selectedButtonMarkerPos = new Vector2(buttonRectMoveObject.x,buttonRectMoveObject.y);
		}
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();


		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		if (saveSlotInfo3 == "Slot 3: empty") {
			if (GUILayout.Button (saveSlotInfo3)) {
				DeleteLevel();
				currentAction = string.Empty;
			}
		}
		else if (GUILayout.Button (saveSlotInfo3)) {
			LoadScene (3);
			currentAction = "move";
			selectedButtonMarkerPos = new Vector2(buttonRectMoveObject.x,buttonRectMoveObject.y);
		}
		GUILayout.Space(30);


		if (saveSlotInfo4 == "Slot 4: empty") {
			if (GUILayout.Button (saveSlotInfo4)) {
				DeleteLevel();
				currentAction = string.Empty;
			}
		}
		else if (GUILayout.Button (saveSlotInfo4)) {
			LoadScene (4);
			currentAction = "move";
			selectedButtonMarkerPos = new Vector2(buttonRectMoveObject.x,buttonRectMoveObject.y);
		}
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();

		GUILayout.FlexibleSpace();
		// Ok returns to move mode without loading anything.
		if (GUILayout.Button ("Ok")) {
			setCurrentAction("move");
			selectedButtonMarkerPos = new Vector2(buttonRectMoveObject.x,buttonRectMoveObject.y);
		}
	}
	
	/// <summary>
	/// Rebuilds a level from a slot. It resets the id counters, clears the current level, imports
	/// each stored chunk in order, picks up the title and raises the spawn counter. Joints are
	/// wired later, once the new objects exist.
	/// </summary>
	public virtual void LoadScene(int saveSlot)
	{
		// Starts a fresh list for this load, so joints from an earlier load are not wired twice.
		objectsWithConnectedBodiesOnLoad = null;
		objectsWithConnectedBodiesOnLoad = new ArrayList();
		loadSceneTempSpawnedObjectId=1;
		spawnedObjectId=1;
		// Recording the slot here means Awake's lookup points at the map that was opened last.
		PlayerPrefs.SetInt("editorCannonballLastEditedMap", saveSlot);
		
		DeleteLevel();
		
		// Chunks are numbered from 0, and reading stops at the first missing key. If a slot has
		// keys 0 and 1, both chunks are imported.
		for (int i = 0; PlayerPrefs.HasKey("saveSlot"+saveSlot+"_"+i); i++) {
			string wholeSaveGame = PlayerPrefs.GetString("saveSlot"+saveSlot+"_"+i);
			ImportString(wholeSaveGame);
		}
		// An empty or missing title falls back to the default name.
		string saveName = PlayerPrefs.GetString("saveSlotInfo"+saveSlot);
		if (string.IsNullOrEmpty(saveName)  ||  saveName.Length <= 0)
			newSlotTitle = "doodle 1";
		else
			newSlotTitle = saveName;
		
		
		// If the highest loaded id is 42, new objects start from 43, so the names that joints use
		// to find bodies stay unique.
		spawnedObjectId = Mathf.Max(spawnedObjectId, loadSceneTempSpawnedObjectId);

		// Destroy in DeleteLevel takes effect only at the end of the frame. The delay means
		// GameObject.Find searches the new objects rather than the old ones with the same names.
		Invoke ("setupJointConnectionsOnMapLoad", 0.25f); // wait for all objects to be loaded
	}

	/// <summary>
	/// For each loaded rope or block, it visits every PositionStore in its hierarchy, including
	/// inactive ones, and reads the connected-body id. If the named body can be found, it adds a
	/// FixedJoint on that dragger pointing at the body's Rigidbody.
	/// </summary>
	public virtual void setupJointConnectionsOnMapLoad()
	{
		int arrLength = objectsWithConnectedBodiesOnLoad.Count;

		string loadedObjectConnectedBodyId;
		GameObject connectedBody = null;
		string loadedObjectName;
		Transform loadedObject;
		Transform facingObjectsParent;
		FixedJoint addedFixedJoint;
		

		
		//create FixedJoints for objects with connected bodies on load of the map   
		for(int i = 0; i < arrLength; i++) {
			// Entries can be null here if an object was destroyed between import and this delayed
			// call, so those are skipped.
			loadedObject = (Transform)objectsWithConnectedBodiesOnLoad[i];
			if (loadedObject != null) {
				loadedObjectName = loadedObject.gameObject.name;
				foreach (Component localChild in loadedObject.gameObject.GetComponentsInChildren(typeof(PositionStore), true)) {
					connectedBody = null;
						loadedObjectConnectedBodyId=((PositionStore)localChild).getConnectedBodyId();
						// "-1" means the dragger was not attached to anything when saved.
						if (loadedObjectConnectedBodyId != "-1") {
						// "0" and "1" are the fixed ids the save format gives the cannon and the
						// bullseye. Those are searched only among direct children of the
						// non-deletable parent.
						if (loadedObjectConnectedBodyId == "0" || loadedObjectConnectedBodyId == "1") {
								facingObjectsParent =  NonDeletableLevelObjectsParent;
								if (facingObjectsParent != null) connectedBody = facingObjectsParent.Find(loadedObjectConnectedBodyId).gameObject;	
							} else {
								facingObjectsParent =  LevelObjectsParent;
								// Any other id is searched by name across the whole scene, and the
								// first object with that name is used.
								if (facingObjectsParent != null) connectedBody = GameObject.Find(loadedObjectConnectedBodyId).gameObject;
							}
						if (connectedBody != null) {
							addedFixedJoint = (FixedJoint)localChild.gameObject.AddComponent(typeof(FixedJoint));
							// Collisions are turned off between every collider of the dragger's
							// parent object and every collider of the connected body, so the
							// joined pieces do not push each other apart.
							Component[] thisObjectColliderGOs = addedFixedJoint.transform.parent.gameObject.GetComponentsInChildren(typeof(Collider));
							Component[] connectedBodyColliderGOs = connectedBody.GetComponentsInChildren(typeof(Collider));
								foreach (Collider thisObjectColliderGO in thisObjectColliderGOs) {
									foreach (Collider connectedBodyColliderGO in connectedBodyColliderGOs) {
										Physics.IgnoreCollision(connectedBodyColliderGO, thisObjectColliderGO);
									}
								}
							// The Rigidbody comes from the connected body's own GameObject, not
							// from its children.
							addedFixedJoint.connectedBody = (Rigidbody)connectedBody.GetComponent(typeof(Rigidbody));
						}
						}
				}
			}
		}
	}
	
	/// <summary>
	/// Parses records of the form "x#y#id#rotX#rotY#rotZ#scaleX#scaleY#scaleZ#extra#type#", each
	/// ending in "|". Types 0 and 1 move the existing cannon and bullseye, type 10 rebuilds a drawn
	/// box, and any other type instantiates placementPrefabs at that index. For type 8 and 10 the
	/// extra field restores the draggers. The loop ends when no "|" is left, when "|" comes first,
	/// or after 1000 records.
	/// </summary>
	public virtual void ImportString(string importString)
	{
		int loadSceneTempSpawnedObjectIdLocal=0;
		int prefabNr=0;
		string removeImporString=null;
		string s;
		int s1=0;
		int s2=0;
		float p1x;
		float p1y;
		int objectHolderId;
		float rX;
		float rY;
		float rZ;
		float sX;
		float sY;
		float sZ;
		int geometryType;
		Vector3 endpoint1 = Vector3.zero;
		Vector3 endpoint2 = Vector3.zero;
		string facingObjectId;
		// IndexOf returns -1 when there is no "|" and 0 when the string starts with one, and both
		// stop the loop.
		while (importString.IndexOf("|") >=1)   // found a |  ==> new command
		{
			loadSceneTempSpawnedObjectIdLocal++;
			// Takes one record, and s is then consumed field by field, each time up to the next
			// "#".
			removeImporString = importString.Substring(0, importString.IndexOf("|"));
			s = removeImporString;
			s1 = 0;
			s2 = 0;
			// Every numeric field is parsed from the text before the next "#", then that field and
			// its "#" are cut off.
			p1x = UnityBuiltins.parseFloat(s.Substring(0, s.IndexOf("#")));
			s = s.Substring(s.IndexOf("#")+1);
			p1y = UnityBuiltins.parseFloat(s.Substring(0, s.IndexOf("#")));
			s = s.Substring(s.IndexOf("#")+1);
			// The saved id becomes the object's name and raises the load counter. For example, ids
			// 3, 9 and 5 leave the counter at 9.
			objectHolderId = UnityBuiltins.parseInt(s.Substring(0, s.IndexOf("#")));
			loadSceneTempSpawnedObjectId=Mathf.Max(loadSceneTempSpawnedObjectId, objectHolderId);
			s = s.Substring(s.IndexOf("#")+1);
			rX = UnityBuiltins.parseFloat(s.Substring(0, s.IndexOf("#")));
			s = s.Substring(s.IndexOf("#")+1);
			s2 = s.IndexOf("#", s1) - s1;
			rY = UnityBuiltins.parseFloat(s.Substring(0, s.IndexOf("#")));
			s = s.Substring(s.IndexOf("#")+1);
			rZ = UnityBuiltins.parseFloat(s.Substring(0, s.IndexOf("#")));
			s = s.Substring(s.IndexOf("#")+1);			
			sX = UnityBuiltins.parseFloat(s.Substring(0, s.IndexOf("#")));
			s = s.Substring(s.IndexOf("#")+1);
			sY = UnityBuiltins.parseFloat(s.Substring(0, s.IndexOf("#")));
			s = s.Substring(s.IndexOf("#")+1);			
			sZ = UnityBuiltins.parseFloat(s.Substring(0, s.IndexOf("#")));
			s = s.Substring(s.IndexOf("#")+1);
			prefabNr = 1;
			// This field is "1" for plain prefabs, is empty for the cannon and bullseye, and holds
			// dragger data for ropes and boxes.
			facingObjectId = s.Substring(0, s.IndexOf("#"));
			s = s.Substring(s.IndexOf("#")+1);
			// This type number matches the prefab name that SaveScene wrote.
			geometryType = UnityBuiltins.parseInt(s.Substring(0, s.IndexOf("#")));
			Transform spawnedLocal = null;
			// For a drawn box the extra field is "id,x,y,body!id,x,y,body!boxType". For example,
			// "5,1.2,3.4,-1!6,2.5,3.4,7!1" gives draggers 5 and 6 at (1.2,3.4) and (2.5,3.4),
			// dragger 6 attached to body "7", and a movable box.
			if (geometryType == 10)
			{
				
				string[] split1 = facingObjectId.Split('!');
				string split1part1 = split1[0];
				string split1part2 = split1[1];
				// The third '!' part is the box type written by SaveScene: 0 builds a static box
				// and anything else a movable one.
				int split1part3 = UnityBuiltins.parseInt(split1[2]);

				string[] split1part1array = split1part1.Split(',');
				string[] split1part2array = split1part2.Split(',');
				
				
				endpoint1 = new Vector3(UnityBuiltins.parseFloat(split1part1array[1]), UnityBuiltins.parseFloat(split1part1array[2]), 0);
				endpoint2 = new Vector3(UnityBuiltins.parseFloat(split1part2array[1]), UnityBuiltins.parseFloat(split1part2array[2]), 0);
				
				string createBoxType = null;
				if (split1part3 == 0) createBoxType = "createStaticBox"; else createBoxType = "createMovableBox";
				// CreateBox names the container and both draggers with the saved ids, and it
				// already parents the result under LevelObjectsParent.
				spawnedLocal = CreateBox(endpoint1, endpoint2, createBoxType, objectHolderId, UnityBuiltins.parseInt(split1part1array[0]), UnityBuiltins.parseInt(split1part2array[0]));
			}
			SimulationObjectRuntimeDrawnBlock drawnBlock;
			if (geometryType == 0 || geometryType == 1)
			{
				// The cannon and bullseye are not created anew. The objects already in the scene
				// are moved, rotated and scaled to the saved values.
				if (geometryType == 0) spawnedLocal = cannonObject;
				if (geometryType == 1) spawnedLocal = bullseyeObject;
				spawnedLocal.position = new Vector3(p1x, p1y, 0);
				spawnedLocal.eulerAngles = new Vector3(rX, rY, rZ);
				spawnedLocal.localScale = new Vector3(sX, sY, sZ);
			}
			else 
			{
				// A type-10 box already exists from CreateBox, so only other types are
				// instantiated here, at the saved x and y with z at 0.
				if (geometryType != 10) spawnedLocal = (Transform)Instantiate(placementPrefabs[geometryType], new Vector3(p1x, p1y, 0), Quaternion.identity);
				
				spawnedLocal.eulerAngles = new Vector3(rX, rY, rZ);
				spawnedLocal.localScale = new Vector3(sX, sY, sZ);
				// Only drawn boxes carry this component. Their cube is stretched again between the
				// endpoints parsed above, because the saved scale applies to the container.
				drawnBlock = (SimulationObjectRuntimeDrawnBlock) spawnedLocal.GetComponent( typeof( SimulationObjectRuntimeDrawnBlock ) );
				if (drawnBlock) {
					resizeRuntimeDrawnBox(spawnedLocal.gameObject, drawnBlock.myMesh, new Vector3(endpoint1.x, endpoint1.y, 0), new Vector3(endpoint2.x, endpoint2.y, 0));
				}
				// Naming the object by its saved id lets setupJointConnectionsOnMapLoad find it
				// with GameObject.Find.
				spawnedLocal.name = "" + (objectHolderId);
				spawnedLocal.parent = LevelObjectsParent;
				
			}
			// Ropes (8) and boxes (10) read their draggers' ids, positions and connected-body ids
			// back from the extra field. The fourth comma field of each half is the connected-body
			// id, and "-1" means none.
			if (geometryType == 8 || geometryType == 10) {
				
				string[] split1 = facingObjectId.Split('!');
				string split1part1 = split1[0];
				string split1part2 = split1[1];

				string[] split1part1array = split1part1.Split(',');
				string[] split1part2array = split1part2.Split(',');
				
				
				endpoint1 = new Vector3(UnityBuiltins.parseFloat(split1part1array[1]), UnityBuiltins.parseFloat(split1part1array[2]), 0);
				endpoint2 = new Vector3(UnityBuiltins.parseFloat(split1part2array[1]), UnityBuiltins.parseFloat(split1part2array[2]), 0);
				
				string split1part4 = split1part1array[3];
				string split1part5 = split1part2array[3];
				
				if (geometryType == 8) {
					// A new rope prefab has children named "1" and "2", and they are renamed to
					// the saved dragger ids so joints can find them again.
					Transform dragger1 = spawnedLocal.Find("1");
					Transform dragger2 = spawnedLocal.Find("2");
					dragger1.gameObject.name=split1part1array[0];
					dragger2.gameObject.name=split1part2array[0];
				}
				// The second dragger's id is the largest of the rope's or block's three ids, since
				// they are allocated in order, so it raises the counter.
				loadSceneTempSpawnedObjectId=(int)Mathf.Max(loadSceneTempSpawnedObjectId, UnityBuiltins.parseFloat(split1part2array[0]));
				
				
				bool isFirst = true;
				PositionStore positionStore;

				// Inactive draggers are included. The first one returned gets endpoint 1 and the
				// rest get endpoint 2, so the child order decides which end is which.
				Component[] components = spawnedLocal.GetComponentsInChildren (typeof (SimulationObjectDragger), true);

				foreach (SimulationObjectDragger simulationObjectDragger in components) {
					positionStore = (PositionStore)simulationObjectDragger.gameObject.GetComponent(typeof( PositionStore ));
					if (isFirst) {
						simulationObjectDragger.gameObject.transform.position = endpoint1;
						positionStore.setConnectedBodyId(split1part4);
						isFirst = false;
					}
					else {
						positionStore.setConnectedBodyId(split1part5);

						simulationObjectDragger.gameObject.transform.position = endpoint2;
					}
				}
				// The object is queued for joint wiring if either end was attached when saved.
				if (split1part4 != "-1" || split1part5 != "-1") {
					objectsWithConnectedBodiesOnLoad.Add(spawnedLocal);
				} 
			}
			// Broadcasting the type lets SaveScene read it back through getPrefabName.
			spawnedLocal.BroadcastMessage("setPrefabName", geometryType);
			
			// Drops the processed record and its "|" so the next pass starts on the following
			// record.
			importString = importString.Substring(importString.IndexOf("|")+1);				// new string without the command
			// Stops after 1000 records in a single call, and any records after that in this string
			// are not imported.
			if (loadSceneTempSpawnedObjectIdLocal >= 1000) return;

		}	
	}
	
	/// <summary>
	/// Builds the four slot labels from the stored titles. It resets the save dialog to slot
	/// choice, with the title taken from slot 1 or the default.
	/// </summary>
	public virtual void LoadSaveSlotInfo()
	{
		// "Slot 1: " is 8 characters long, so a label of 8 characters or fewer means the stored
		// title was missing or empty.
		saveSlotInfo1 = "Slot 1: " + PlayerPrefs.GetString("saveSlotInfo1");
		saveSlotInfo2 = "Slot 2: " + PlayerPrefs.GetString("saveSlotInfo2");
		saveSlotInfo3 = "Slot 3: " + PlayerPrefs.GetString("saveSlotInfo3");
		saveSlotInfo4 = "Slot 4: " + PlayerPrefs.GetString("saveSlotInfo4");
		if (string.IsNullOrEmpty(saveSlotInfo1)  ||  saveSlotInfo1.Length <= 8)
			saveSlotInfo1 = "Slot 1: empty";
		if (string.IsNullOrEmpty(saveSlotInfo2)  ||  saveSlotInfo2.Length <= 8)
			saveSlotInfo2 = "Slot 2: empty";
		if (string.IsNullOrEmpty(saveSlotInfo3)  ||  saveSlotInfo3.Length <= 8)
			saveSlotInfo3 = "Slot 3: empty";
		if (string.IsNullOrEmpty(saveSlotInfo4)  ||  saveSlotInfo4.Length <= 8)
			saveSlotInfo4 = "Slot 4: empty";
		
		// At this point saveSlotInfo1 is either a real label or "Slot 1: empty", which is longer
		// than 8. So this takes the stored slot 1 title whenever one exists.
		if (string.IsNullOrEmpty(saveSlotInfo1)  ||  saveSlotInfo1.Length <= 8)
			newSlotTitle = "doodle 1";
		else
			newSlotTitle = PlayerPrefs.GetString("saveSlotInfo1");
		// With readyToSave set, the save window goes straight to slot choice unless the title is
		// empty.
		readyToSave = true;
		hasSaved = false;
	}
	
	/// <summary>
	/// Is the callback for the feedback dialog. Either button returns to move mode, and the first
	/// also opens a mailto link in the system mail client.
	/// </summary>
	public virtual void SendFeedbackWindow(int id)
	{
		GUILayout.Label("This is a preview version of the upcoming free cannonball editor expansion. \nGive it a try, hope you like it. \nCheck for updates and send feedback to influence how this evolves =)");
	
		if (GUILayout.Button ("Send feedback to support@prilarel.com")) {
			currentAction = "move";
			Application.OpenURL("mailto:support@prilarel.com?subject=stuntmanbob%20cannonbal%20editor");
		}
		
		if (GUILayout.Button("Try")) {
			currentAction = "move";
		}
	}

	/// <summary>
	/// Is the callback for the save window, which has three stages: a name field, then four slot
	/// buttons, then a saved confirmation. Saving to a slot that already holds a map replaces its
	/// title and chunks.
	/// </summary>
	public virtual void SaveGameWindow(int id)
	{
		// An empty title sends the user back to the name field, even after readyToSave was set.
		if (!readyToSave || newSlotTitle == string.Empty) {
			GUILayout.Label("Please specify a name for this new save game:");
			newSlotTitle = GUILayout.TextField(newSlotTitle);
			if (GUILayout.Button ("Select a save slot")) {
				readyToSave = true;
			}
		}
		else if (!hasSaved) {
			GUILayout.Label("Select a save slot for \"" + newSlotTitle + "\".");
			GUILayout.BeginHorizontal();
			GUILayout.FlexibleSpace();
			// Each slot button shows the label from LoadSaveSlotInfo, so the user sees which title
			// would be overwritten.
			if (GUILayout.Button (saveSlotInfo1,GUILayout.MinWidth (50))) {
				SaveScene (1, newSlotTitle);
				hasSaved = true;
			}
			GUILayout.Space(30);
			if (GUILayout.Button (saveSlotInfo2, GUILayout.MinWidth (50))) {
				SaveScene (2, newSlotTitle);
				hasSaved = true;
			}
			GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();
			
			GUILayout.BeginHorizontal();
			GUILayout.FlexibleSpace();
			if (GUILayout.Button (saveSlotInfo3, GUILayout.MinWidth (50))) {
				SaveScene (3, newSlotTitle);
				hasSaved = true;
			}
			GUILayout.Space(30);
			if (GUILayout.Button (saveSlotInfo4, GUILayout.MinWidth (50))) {
				SaveScene (4, newSlotTitle);
				hasSaved = true;
			}
			GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();
		}
		else GUILayout.Label("\"" + newSlotTitle + "\" has been saved!");
		
		GUILayout.FlexibleSpace();
		// Cancel is shown before saving and Ok after. Both return to move mode, which closes the
		// window.
		if (!hasSaved) {
			if (GUILayout.Button ("Cancel")) {
				setCurrentAction("move");
				selectedButtonMarkerPos = new Vector2(buttonRectMoveObject.x,buttonRectMoveObject.y);
			}
		}
		else if (GUILayout.Button ("Ok")) {
			setCurrentAction("move");
			selectedButtonMarkerPos = new Vector2(buttonRectMoveObject.x,buttonRectMoveObject.y);
		}
	}
	
	/// <summary>
	/// Rounds down to three decimals, toward negative infinity. For example, 1.23456 gives 1.234
	/// and -1.2341 gives -1.235.
	/// </summary>
	public virtual float CutOffPrecision(float value)
	{
		return Mathf.Floor(value * 1000) / 1000;
	}
	
	/// <summary>
	/// Writes the level to a slot. It deletes the slot's old chunk keys, stores the title, then
	/// builds one record per child of LevelObjectsParent and writes a chunk for every 150 objects.
	/// The cannon and bullseye records go first in the last chunk.
	/// </summary>
	public virtual void SaveScene(int saveSlot, string title)
	{
		PlayerPrefs.SetInt("editorCannonballLastEditedMap", saveSlot);
		
		// Clears placement previews before the level is serialized.
		deleteTempObjects();
		
		// Old chunks are removed first, so a smaller level does not leave chunks from an earlier,
		// larger save that LoadScene would then import.
		for (int i = 0; PlayerPrefs.HasKey("saveSlot"+saveSlot+"_"+i); i++) PlayerPrefs.DeleteKey("saveSlot"+saveSlot+"_"+i);
		PlayerPrefs.SetString ("saveSlotInfo" + saveSlot, title);
		
		string wholeSaveGame = string.Empty;
		int localChildIndex=0;
		int localChildCount=0;
		string facingObjectIds = null;
		// Only direct children are saved. Each child's name is its id.
		foreach ( Transform localChild in LevelObjectsParent) {
			
			string recognizedClassifier;
			string localChildName = localChild.gameObject.name;
			localChildCount++;
			// Gets the prefab number broadcast at creation time, used for ropes and plain prefabs.
			SimulationObject simulationObject = (SimulationObject)localChild.gameObject.GetComponentInChildren(typeof( SimulationObject ));
		
			// A drawn box is saved as type 10. Its extra field is each dragger's "name,x,y,body!"
			// followed by the box type.
			if ((SimulationObjectRuntimeDrawnBlock)localChild.gameObject.GetComponentInChildren(typeof( SimulationObjectRuntimeDrawnBlock ))) {
				recognizedClassifier = "10";
				SimulationObjectRuntimeDrawnBlock localChildBlock = (SimulationObjectRuntimeDrawnBlock)localChild.gameObject.GetComponentInChildren(typeof( SimulationObjectRuntimeDrawnBlock ));
				facingObjectIds = string.Empty;
				// storeCurrentPosition is called on each dragger before its stored point and
				// connected-body id are read, so the record holds their current state.
				Component[] positionStoreArray = localChild.gameObject.GetComponentsInChildren(typeof( PositionStore ));
				for (int n = 0; n < positionStoreArray.Length; n++) {
					((PositionStore)positionStoreArray[n]).storeCurrentPosition();
					facingObjectIds += ((PositionStore)positionStoreArray[n]).gameObject.name + "," + ((PositionStore)positionStoreArray[n]).ptoStore.x + "," + ((PositionStore)positionStoreArray[n]).ptoStore.y + ",";
					if (((PositionStore)positionStoreArray[n]).getConnectedBodyIdOnMapSave() == "-1") facingObjectIds += "-1!";
					else facingObjectIds += ((PositionStore)positionStoreArray[n]).getConnectedBodyIdOnMapSave() + "!";
				}
				
				facingObjectIds += localChildBlock.blockTypeToStore;
			} else if (simulationObject && simulationObject.getPrefabName()==8) {
				// A rope (prefab 8) stores the same dragger data but no trailing box type.
				facingObjectIds = string.Empty;
				recognizedClassifier = "8";
				
				Component[] positionStoreArray = localChild.gameObject.GetComponentsInChildren(typeof( PositionStore ));
				for (int n = 0; n < positionStoreArray.Length; n++) {
					((PositionStore)positionStoreArray[n]).storeCurrentPosition();
					facingObjectIds += ((PositionStore)positionStoreArray[n]).gameObject.name + "," + ((PositionStore)positionStoreArray[n]).ptoStore.x + "," + ((PositionStore)positionStoreArray[n]).ptoStore.y + ",";
					if (((PositionStore)positionStoreArray[n]).getConnectedBodyIdOnMapSave() == "-1") facingObjectIds += "-1!";
					else facingObjectIds += ((PositionStore)positionStoreArray[n]).getConnectedBodyIdOnMapSave() + "!";
				}
			} else {
				// Any other object is saved under its prefab number with the placeholder extra
				// field "1".
				recognizedClassifier = simulationObject.getPrefabName().ToString();
				facingObjectIds = "1";
			}
			simulationObject=null;
			
			// New records go in front of the text gathered so far, so objects come out in reverse
			// order within a chunk. Position, rotation and scale are cut to three decimals.
			wholeSaveGame = string.Empty + CutOffPrecision(localChild.position.x) + "#" + CutOffPrecision(localChild.position.y) + "#" + localChildName + "#" + CutOffPrecision(localChild.rotation.eulerAngles.x) + "#" + CutOffPrecision(localChild.rotation.eulerAngles.y) + "#" + CutOffPrecision(localChild.rotation.eulerAngles.z) + "#" + CutOffPrecision(localChild.localScale.x) + "#" + CutOffPrecision(localChild.localScale.y) + "#" + CutOffPrecision(localChild.localScale.z) + "#" + facingObjectIds + "#" + recognizedClassifier + "#|" + wholeSaveGame;
			
			// localChildCount is an integer, so dividing by 150 truncates. When the count reaches
			// 150 the index becomes 1, and the first 150 records are written to chunk 0 before the
			// next one starts.
			float chunkIndex = Mathf.Floor(localChildCount / 150);
			if (localChildIndex != chunkIndex) {
				PlayerPrefs.SetString("saveSlot"+saveSlot+"_"+localChildIndex, wholeSaveGame);
				wholeSaveGame = string.Empty;
			}
			
			// The chunk index written next is the one just computed.
			localChildIndex = (int)chunkIndex;
			
		  }
				
		  facingObjectIds = string.Empty;
		  
		// The cannon and the bullseye get fixed ids 0 and 1 and types 0 and 1, with an empty extra
		// field, and are put in front of the last chunk.
		Transform cannonObjectLocal = cannonObject;
		wholeSaveGame = string.Empty + CutOffPrecision(cannonObjectLocal.position.x) + "#" + CutOffPrecision(cannonObjectLocal.position.y) + "#0#" + CutOffPrecision(cannonObjectLocal.rotation.eulerAngles.x) + "#" + CutOffPrecision(cannonObjectLocal.rotation.eulerAngles.y) + "#" + CutOffPrecision(cannonObjectLocal.rotation.eulerAngles.z) + "#" + CutOffPrecision(cannonObjectLocal.localScale.x) + "#" + CutOffPrecision(cannonObjectLocal.localScale.y) + "#" + CutOffPrecision(cannonObjectLocal.localScale.z) + "#" + facingObjectIds + "#0#|" + wholeSaveGame;
		Transform bullseyeObjectLocal = bullseyeObject;
		wholeSaveGame = string.Empty + CutOffPrecision(bullseyeObjectLocal.position.x) + "#" + CutOffPrecision(bullseyeObjectLocal.position.y) + "#1#" + CutOffPrecision(bullseyeObjectLocal.rotation.eulerAngles.x) + "#" + CutOffPrecision(bullseyeObjectLocal.rotation.eulerAngles.y) + "#" + CutOffPrecision(bullseyeObjectLocal.rotation.eulerAngles.z) + "#" + CutOffPrecision(bullseyeObjectLocal.localScale.x) + "#" + CutOffPrecision(bullseyeObjectLocal.localScale.y) + "#" + CutOffPrecision(bullseyeObjectLocal.localScale.z) + "#" + facingObjectIds + "#1#|" + wholeSaveGame;
		
		
		// Writes the last, partly filled chunk. An empty level still gets chunk 0 with only the
		// cannon and bullseye.
		PlayerPrefs.SetString("saveSlot"+saveSlot+"_"+localChildIndex, wholeSaveGame);
	}
	
	/// <summary>
	/// Switches to placing prefab i at scale 1 and destroys any ghost still referenced.
	/// </summary>
	public virtual void SelectTool(int i)
	{
		currentPlacement=i;
		setCurrentAction("place");
		objectScaling=1;
		if (ghostObject) Destroy(ghostObject.gameObject);
	}
	
	/// <summary>
	/// Every mode change clears movingObject, and only a change to "scale" keeps scalingObject. The
	/// outgoing mode is remembered only if it is not empty, so a zoom from an empty mode keeps the
	/// older one.
	/// </summary>
	public virtual void setCurrentAction(string newCurrentAction)
	{	
		movingObject=false;
		if (currentAction != string.Empty) previousCurrentAction=currentAction;
		if (newCurrentAction != "scale") scalingObject=false;
		currentAction=newCurrentAction;
	}
	
	/// <summary>
	/// Draws the selection marker and handles each invisible tool button. It then runs the scale
	/// slider, stores dragger points on release, shows the delete hint, handles the play button and
	/// the map-name keyboard, and opens the load or save window for the current mode.
	/// </summary>
	public virtual void EditGUI()
	{
		if (!gameIsPaused) {
			
			markSelectedButton((int)selectedButtonMarkerPos.x,(int)selectedButtonMarkerPos.y);
			
			// Most tool buttons drop the ghost reference without destroying it, then switch mode.
			if (GUI.Button(buttonRectCreateStaticBox,string.Empty,customButton)) {
				selectedButtonMarkerPos = new Vector2(buttonRectCreateStaticBox.x,buttonRectCreateStaticBox.y);
				if (ghostObject) ghostObject = null;
				setCurrentAction("createStaticBox");
			}
			
			if (GUI.Button(buttonRectCreateMovableBox,string.Empty,customButton)) {
				selectedButtonMarkerPos = new Vector2(buttonRectCreateMovableBox.x,buttonRectCreateMovableBox.y);
				if (ghostObject) ghostObject = null;
				setCurrentAction("createMovableBox");
			}
			
			if (GUI.Button(buttonRectCreateRope,string.Empty,customButton)) {
				selectedButtonMarkerPos = new Vector2(buttonRectCreateRope.x,buttonRectCreateRope.y);
				if (ghostObject) ghostObject = null;
				SelectTool(8);
			}
			
			if (GUI.Button(buttonRectCreateStoneWheel,string.Empty,customButton)) {
				selectedButtonMarkerPos = new Vector2(buttonRectCreateStoneWheel.x,buttonRectCreateStoneWheel.y);
				if (ghostObject) ghostObject = null;
				SelectTool(5);
			}
			
			if (GUI.Button(buttonRectCreateMotorWheelClockwise,string.Empty,customButton)) {
				selectedButtonMarkerPos = new Vector2(buttonRectCreateMotorWheelClockwise.x,buttonRectCreateMotorWheelClockwise.y);
				if (ghostObject) ghostObject = null;
				SelectTool(6);
			}
			
			if (GUI.Button(buttonRectCreateMotorWheelCounterClockwise,string.Empty,customButton)) {
				selectedButtonMarkerPos = new Vector2(buttonRectCreateMotorWheelCounterClockwise.x,buttonRectCreateMotorWheelCounterClockwise.y);
				if (ghostObject) ghostObject = null;
				SelectTool(9);
			}
			
			if (GUI.Button(buttonRectCreateBarrel,string.Empty,customButton)) {
				selectedButtonMarkerPos = new Vector2(buttonRectCreateBarrel.x,buttonRectCreateBarrel.y);
				if (ghostObject) ghostObject = null;
				SelectTool(4);
			};
			
			if (GUI.Button(buttonRectCreateMine,string.Empty,customButton)) {
				selectedButtonMarkerPos = new Vector2(buttonRectCreateMine.x,buttonRectCreateMine.y);
				if (ghostObject) ghostObject = null;
				SelectTool(7);
			}
			
			if (GUI.Button(buttonRectCreateWoodenCrate,string.Empty,customButton)) {
				selectedButtonMarkerPos = new Vector2(buttonRectCreateWoodenCrate.x,buttonRectCreateWoodenCrate.y);
				SelectTool(2);
				if (ghostObject) ghostObject = null;
			}
			
			if (GUI.Button(buttonRectMoveObject,string.Empty,customButton)) {
				selectedButtonMarkerPos = new Vector2(buttonRectMoveObject.x,buttonRectMoveObject.y);
				if (ghostObject) ghostObject = null;
				setCurrentAction("move");
			}
			
			// scalingObject is set first, and setCurrentAction keeps it because the new mode is
			// "scale".
			if (GUI.Button(buttonRectScaleObject,string.Empty,customButton)) {
				selectedButtonMarkerPos = new Vector2(buttonRectScaleObject.x,buttonRectScaleObject.y);
				scalingObject=true;
				setCurrentAction("scale");
			}
			
			if (GUI.Button(buttonRectDeleteObject,string.Empty,customButton)) {
				selectedButtonMarkerPos = new Vector2(buttonRectDeleteObject.x,buttonRectDeleteObject.y);
				// In scale mode the ghost is a real level object, so the reference is only
				// dropped. In other modes the ghost is destroyed.
				if (ghostObject) { if (currentAction!="scale") Destroy(ghostObject.gameObject); else ghostObject=null; }
				setCurrentAction("delete");
			}
			
			// Refreshes the slot labels before the load window shows, and keeps the current mode
			// to return to later.
			if (GUI.Button(buttonRectLoadMap,string.Empty,customButton)) {
				selectedButtonMarkerPos = new Vector2(buttonRectLoadMap.x,buttonRectLoadMap.y);
				LoadSaveSlotInfo();
				preSwitchToTestingOrHelpAction   = currentAction;
				setCurrentAction("load");
				if (ghostObject) {
					if (preSwitchToTestingOrHelpAction!="scale") {
						Destroy(ghostObject.gameObject);
					} else {
						ghostObject=null;
					}
				}
			}
			
			// Opens the on-screen keyboard with the current title. The save window waits until the
			// keyboard closes.
			if (GUI.Button(buttonRectSaveMap,string.Empty,customButton)) {
				selectedButtonMarkerPos = new Vector2(buttonRectSaveMap.x,buttonRectSaveMap.y);
				inShowingKeyboardForMapnameEntryMode=true;
				LoadSaveSlotInfo();
				mapnameKeyboard = TouchScreenKeyboard.Open(newSlotTitle);
				preSwitchToTestingOrHelpAction    =currentAction;
				setCurrentAction("save");
				if (ghostObject) {
					if (preSwitchToTestingOrHelpAction!="scale") {
						Destroy(ghostObject.gameObject);
					} else {
						ghostObject=null;
					}
				}
			}
			
			// Each press toggles help and the pause button. Closing help restores the earlier mode
			// and turns scaling back on if that mode was "scale".
			if (GUI.Button(editGUIHelpButtonRect,string.Empty,customButton)) {
				if (currentAction != "help" ) {
					preSwitchToTestingOrHelpAction = currentAction;
					setCurrentAction("help");
					if (ghostObject) {
						if (preSwitchToTestingOrHelpAction!="scale") {
							Destroy(ghostObject.gameObject);
						} else {
							ghostObject=null;
						}
					}
				}else{
					currentAction = preSwitchToTestingOrHelpAction;
					if (currentAction == "scale") scalingObject=true;
				}
				globalGameController.shouldShowPauseButton = !globalGameController.shouldShowPauseButton;
				helpGUIEnabled=!helpGUIEnabled;
			}
			// While help is shown, a full-screen invisible button closes it on any tap.
			if (currentAction=="help" && GUI.Button(new Rect(0,0,Screen.width,Screen.height),string.Empty,customButton)) {
				globalGameController.shouldShowPauseButton = true;
				helpGUIEnabled=false;
				currentAction = preSwitchToTestingOrHelpAction;
			}
						
			// While scaling, a slider follows the object's screen position, clamped to x between 5
			// and 420 and y at most 290. Its 0.5 to 2 value is written to the object only when it
			// differs from the current x scale.
			if (ghostObject) {
				if (scalingObject) {
					float lastObjectScaling = 0;
					if (ghostObject) lastObjectScaling = ghostObject.localScale.x;
					else lastObjectScaling = objectScaling;
					Vector3 screenPos = myCam.WorldToScreenPoint (ghostObject.position);
					objectScaling = GUI.HorizontalSlider (new Rect (Mathf.Max (5, Mathf.Min (420, screenPos.x)), Mathf.Min (290, Screen.height - screenPos.y), 59, 41), objectScaling, 0.5f, 2);
					if (objectScaling != lastObjectScaling) {
						if (ghostObject) ghostObject.localScale = new Vector3 (objectScaling, objectScaling, objectScaling);
					}
				}
				// On release, both draggers of a drawn box store their current positions as setup
				// points.
				if (Input.GetButtonUp ("Fire1") && ghostObject) {   // store the dragger points of runtime drawn boxes
					SimulationObjectRuntimeDrawnBlock drawnBlock = (SimulationObjectRuntimeDrawnBlock)ghostObject.transform.gameObject.GetComponent (typeof(SimulationObjectRuntimeDrawnBlock));
					if (drawnBlock) {
						drawnBlock.dragger1PositionStorer.storeSetupPoints (new Vector2 (drawnBlock.dragger1PositionStorer.gameObject.transform.position.x, drawnBlock.dragger1PositionStorer.gameObject.transform.position.y));
						drawnBlock.dragger2PositionStorer.storeSetupPoints (new Vector2 (drawnBlock.dragger2PositionStorer.gameObject.transform.position.x, drawnBlock.dragger2PositionStorer.gameObject.transform.position.y));
					}
				}
			}
			
			if (currentAction == "delete" ) {
				
				// The delete hint is drawn at fixed coordinates.
				GUI.Label(new Rect(166, 371, 219, 25),"Currently deleting objects");
			}
			
			
			if (GUI.Button(buttonRectPlay,string.Empty,customButton)) StartPlaying();
			
			// The name typed on the keyboard becomes the title, and the save window opens once it closes.
			if (inShowingKeyboardForMapnameEntryMode && !mapnameKeyboard.active) { if (!mapnameKeyboard.wasCanceled) newSlotTitle = mapnameKeyboard.text; inShowingKeyboardForMapnameEntryMode = false; }
			GUILayout.BeginVertical();
				// The feedback state is replaced by move mode the first time this runs. The load
				// window uses id 0 and the save window id 1.
				if (currentAction == "showSendFeedbackWindow") currentAction = "move";
				else if (currentAction == "load") windowRect1 = GUILayout.Window(0, windowRect1, LoadGameWindow, "Open a scene");
				else if (currentAction == "save") if (inShowingKeyboardForMapnameEntryMode) GUI.Label( new Rect(70, 60, Screen.width, 320), "Enter a name for your level"); else windowRect2 = GUILayout.Window(1, windowRect2, SaveGameWindow, "Save your scene");
			GUILayout.EndVertical();
			
			
		}
	}
	
	/// <summary>
	/// Stores the chosen colour and its index, and sends a Colorize message to the ghost if there
	/// is one.
	/// </summary>
	public virtual void ChangeColor(Color col, int i)
	{
		currentColorNr = i;
        currentColor = col;
		if (ghostObject && !(col == null) ) ghostObject.BroadcastMessage("Colorize", col);
	}
	
	/// <summary>
	/// Destroy takes effect at the end of the frame, so the children are still present until then.
	/// </summary>
	public virtual void deleteTempObjects()
	{
		foreach (Transform child in tempObjectsContainer) {
			Destroy(child.gameObject);
		}
	}
	
	/// <summary>
	/// Empties the level and resets the id counter and the zoom and placement flags. The cannon and
	/// bullseye stay, because they are not children of LevelObjectsParent.
	/// </summary>
	public virtual void DeleteLevel()
	{
		placingObjectRightNow=false;
		usedZoomButtons=false;
		spawnedObjectId=1;	
		foreach (Transform child in LevelObjectsParent) {
			Destroy(child.gameObject);
		}
		deleteTempObjects();
	}

	/// <summary>
	/// The toolbar is at the top of the screen, but Input.mousePosition has y increasing upward, so
	/// the top strip is the band from Screen.height minus 52 to Screen.height. The left column
	/// reaches 263 px down from the top. On retina screens both rects are doubled, for example a
	/// 104 px strip.
	/// </summary>
	public virtual bool mouseIsInEdtitingToolsButtonRect()
	{
		Rect buttonLeft;
		Rect buttonRight;
		
		if (Screen.width == 960 || Blackbox.retinaDevice) {
			buttonLeft = new Rect(0,Screen.height-104, 864, 104);
			buttonRight = new Rect(0,Screen.height-526, 108, 526);
		} else {
			buttonLeft = new Rect(0,Screen.height-52, 432, 52);
			buttonRight = new Rect(0,Screen.height-263, 54, 263);
		}
		bool isInRect = false;
		if (Input.mousePosition.x >= buttonLeft.x && Input.mousePosition.x <= buttonLeft.x + buttonLeft.width && Input.mousePosition.y >= buttonLeft.y && Input.mousePosition.y <= buttonLeft.y + buttonLeft.height) isInRect=true;
		if (Input.mousePosition.x >= buttonRight.x && Input.mousePosition.x <= buttonRight.x + buttonRight.width && Input.mousePosition.y >= buttonRight.y && Input.mousePosition.y <= buttonRight.y + buttonRight.height) isInRect=true;
		return isInRect;
	}
	
	
	/// <summary>
	/// The zoom areas are the bottom corners in input coordinates, where y starts at 0 at the
	/// bottom, sized like the zoom buttons.
	/// </summary>
	public virtual bool mouseIsInZoomButtonsRect()
	{
		Rect buttonLeft = new Rect(0,0,editGUIZoomOutButtonRect.width,editGUIZoomOutButtonRect.height);
		Rect buttonRight = new Rect(Screen.width - editGUIZoomInButtonRect.width,0 ,editGUIZoomInButtonRect.width,editGUIZoomInButtonRect.height);
		bool isInRect = false;
		if (Input.mousePosition.x >= buttonLeft.x && Input.mousePosition.x <= buttonLeft.x + buttonLeft.width && Input.mousePosition.y >= buttonLeft.y && Input.mousePosition.y <= buttonLeft.y + buttonLeft.height) isInRect=true;
		if (Input.mousePosition.x >= buttonRight.x && Input.mousePosition.x <= buttonRight.x + buttonRight.width && Input.mousePosition.y >= buttonRight.y && Input.mousePosition.y <= buttonRight.y + buttonRight.height) isInRect=true;
		return isInRect;
	}

	/// <summary>
	/// Highlighting puts the highlight material on the ghost's first renderer. That material gets
	/// the ghost's texture and a tint of (0.9, 0.8, 0.9), and the original material is kept in
	/// nonHighlightedMaterial. Unhighlighting destroys the object if it is a placement preview, or
	/// else puts the kept material back.
	/// </summary>
	public virtual void highlightGhostObject(bool shouldHighlight)
	{
		if (shouldHighlight) {
			if (ghostObject) {
				lastHighlightedGhostObject = ghostObject;
				Renderer renderGO = (Renderer)ghostObject.GetComponentInChildren(typeof( Renderer ));
				highlightMaterial.mainTexture = renderGO.sharedMaterial.mainTexture;
				highlightMaterial.color = new Color(1.0f - 0.1f, 1.0f - 0.2f, 1.0f - 0.1f);
				nonHighlightedMaterial = renderGO.sharedMaterial;
				renderGO.sharedMaterial = highlightMaterial;
			}
		} else {
			if (lastHighlightedGhostObject) {
				if (lastHighlightedGhostObject.parent == tempObjectsContainer) Destroy(lastHighlightedGhostObject.gameObject);
				else {
					Renderer renderGO = (Renderer)lastHighlightedGhostObject.GetComponentInChildren(typeof( Renderer ));
					renderGO.sharedMaterial = nonHighlightedMaterial;
					lastHighlightedGhostObject = null;
				}
			}
		}
	}

	/// <summary>
	/// Handles per-frame editor input when not paused. Release hides the zoom view, holding shows
	/// it over a ghost, box modes drag-create boxes, and the zoom corners change the camera. The
	/// ghost follows the pointer and snaps draggers to bodies, and presses perform the action of
	/// the current mode.
	/// </summary>
	override public void Update()
	{
		LineRenderer lineRenderer = null;
		if (!gameIsPaused) {
			
			if (Input.GetButtonUp("Fire1")) {
				
				detailViewCam.enabled=false;
				detailViewCamBg.enabled=false;
				highlightGhostObject(false);
			}

			if (!playing) {
				if (Input.GetButton("Fire1")) {
					// Pressing in any mode that drags something, outside the toolbar and zoom
					// corners, highlights the ghost once and switches on the zoom view.
					if (currentAction == "createStaticBox" || currentAction == "createMovableBox" || currentAction=="place" || currentAction=="move" || dragCreatingBlockRightNow)
					{
						if (!mouseIsInEdtitingToolsButtonRect() && !mouseIsInZoomButtonsRect())
						{
							if (ghostObject || dragCreatingBlockRightNow) {
								if (!isPinchingRightNow) {
									if (ghostObject && !detailViewCamBg.enabled) highlightGhostObject(true);
									if (!isPinchingRightNow) {
										detailViewCam.enabled=true;
										detailViewCamBg.enabled=true;
									} else {
										detailViewCam.enabled=false;
										detailViewCamBg.enabled=false;
										highlightGhostObject(false);
									}
								}
							}
						}

					}
				}

				// In box modes a press records the start point, and the release builds the box. A
				// pinch cancels a drag in progress.
				if (currentAction == "createStaticBox" || currentAction == "createMovableBox")
				{
					if( Input.GetButtonDown("Fire1") && !mouseIsInEdtitingToolsButtonRect() && !mouseIsInZoomButtonsRect()) {
						mouseHit = MousePoint();
						mouseHit.z = 0;
						dragCreatingBlockRightNow=true;
					}
					if (isPinchingRightNow) dragCreatingBlockRightNow=false;
					// Both ends are raised by 0.2 in y. The end with the larger x becomes p1:
					// dragging from x=1 to x=4 calls CreateBox with the x=4 point first.
					if( Input.GetButtonUp("Fire1") && dragCreatingBlockRightNow ) {   // construct the block
						dragCreatingBlockRightNow = false;
						Vector3 oldMouseHit = MousePoint();
						mouseHit.y+=0.2f;oldMouseHit.y+=0.2f;
						// The three id calls run left to right. With the counter at 4, the
						// container is named 5 and the draggers 6 and 7.
						if (mouseHit.x>=oldMouseHit.x) {   //createblock
							CreateBox(mouseHit, oldMouseHit, currentAction, getNextSpawnedObjectId(), getNextSpawnedObjectId(), getNextSpawnedObjectId());
						} else if (mouseHit.x<oldMouseHit.x) {   //createblock
							CreateBox(oldMouseHit, mouseHit, currentAction, getNextSpawnedObjectId(), getNextSpawnedObjectId(), getNextSpawnedObjectId());
						}
					}

					// The LineRenderer on this object shows a line from the start point to the
					// pointer while dragging, and is hidden otherwise.
					lineRenderer = (LineRenderer)this.GetComponent(typeof(LineRenderer));
					if (dragCreatingBlockRightNow) {
						lineRenderer.enabled=true;
						lineRenderer.SetPosition(0, mouseHit);
						lineRenderer.SetPosition(1, MousePoint());
					} else lineRenderer.enabled=false;
				}


				// Zooming by holding a corner works only when no move, scale, placement or box
				// drag is in progress. It leaves the current mode, which setCurrentAction records
				// for the restore on release.
				if (currentAction != "help" && Input.GetButton("Fire1")  && !placingObjectRightNow) {
					if (currentAction != "move" || !movingObject) {
						if (currentAction != "scale" || !scalingObject) {
							if (!dragCreatingBlockRightNow) {
								// Holding the bottom-left area zooms out by 0.225 per frame. An
								// orthographic size is clamped to 2 to 15, and a perspective
								// camera z to 4 to 64.
								if (Input.mousePosition.y < editGUIZoomOutButtonRect.height) {
									if (Input.mousePosition.x < editGUIZoomOutButtonRect.width) {
										if (currentAction != string.Empty) {
											deleteTempObjects();
											setCurrentAction(string.Empty);
										}
										usedZoomButtons=true;
										if (ghostObject && ghostObject.parent == tempObjectsContainer) Destroy(ghostObject.gameObject);
										if (myCam.orthographic) {
											myCam.orthographicSize = myCam.orthographicSize + 0.225f;
											myCam.orthographicSize = Mathf.Clamp(myCam.orthographicSize, 2, 15);
										} else {
											Vector3 camPosition = myCam.transform.position;
											camPosition.z += 0.225f;
											camPosition.z = Mathf.Max(camPosition.z, 4);
											camPosition.z = Mathf.Min(camPosition.z, 64);
											myCam.transform.position = camPosition;
										}
									}
								}
								// Holding the bottom-right area zooms in by 0.125 per frame, with
								// the same clamps.
								if (Input.mousePosition.y < editGUIZoomInButtonRect.height) {
									if (Input.mousePosition.x > Screen.width - editGUIZoomInButtonRect.width) {
										if (currentAction != string.Empty) {
											if (ghostObject && ghostObject.parent == tempObjectsContainer) Destroy(ghostObject.gameObject);
											deleteTempObjects();
											setCurrentAction(string.Empty);
										}
										usedZoomButtons=true;
										if (ghostObject && ghostObject.parent == tempObjectsContainer) Destroy(ghostObject.gameObject);
										if (myCam.orthographic) {
											myCam.orthographicSize = myCam.orthographicSize - 0.125f;
											myCam.orthographicSize = Mathf.Clamp(myCam.orthographicSize, 2, 15);
										} else {
											Vector3 camPosition = myCam.transform.position;
											camPosition.z = Mathf.Max(camPosition.z - 0.125f, 4);
											camPosition.z = Mathf.Min(camPosition.z, 64);
											myCam.transform.position = camPosition;
										}
	
									}
								}
							}
						}
					}
				}
	
				// On release after zooming, the mode that was active before the zoom comes back
				// once.
				if (!Input.GetButton("Fire1")) {
					if (usedZoomButtons) {
						setCurrentAction(previousCurrentAction);
						usedZoomButtons=false;
					}
				}
				
				
				bool hitSomething=false;  
				RaycastHit hit = new RaycastHit();
				Ray ray;
				Vector3 mouseWorldPos;
				
				// Uses the first camera in Camera.allCameras and a 100-unit ray. `hit` stays
				// default when nothing is hit.
				ray = Camera.allCameras[0].ScreenPointToRay(Input.mousePosition);
				
				if (Physics.Raycast(ray,out hit, 100)) {   
					hitSomething = true;
				}
				// While a ghost exists outside scale mode, it follows the pointer's hit point plus
				// the offset recorded at press time.
				if (ghostObject && currentAction!="scale") {
					mouseWorldPos = Camera.allCameras[0].ScreenToWorldPoint(Input.mousePosition);
					if (!isPinchingRightNow) {
						Ray r = Camera.allCameras[0].ScreenPointToRay(Input.mousePosition);
						Vector3 farAway = r.GetPoint(1000.0f);
						Vector3 ghostPosition = ghostObject.position;
						ghostPosition.x = ghostObjectOriginXInOnPressMoment + hit.point.x;
						ghostObject.position = ghostPosition;
						ghostPosition = ghostObject.position;
						ghostPosition.y = ghostObjectOriginYInOnPressMoment + hit.point.y;
						ghostObject.position = ghostPosition;
						// Dragging a box or rope end stores its rounded position. For a box, the
						// cube is stretched between both stored ends and the draggers snap to
						// them.
						if (ghostObject.transform.tag == "draggerCircle") {
							PositionStore positionStore1 = (PositionStore) ghostObject.GetComponent(typeof( PositionStore ));
							positionStore1.storeSetupPoints (new Vector2 (CutOffPrecision (ghostObject.transform.position.x), CutOffPrecision (ghostObject.transform.position.y)));
							SimulationObjectRuntimeDrawnBlock sim1 = (SimulationObjectRuntimeDrawnBlock) ghostObject.transform.parent.gameObject.GetComponent(typeof( SimulationObjectRuntimeDrawnBlock ));
							if (sim1) {
								resizeRuntimeDrawnBox (ghostObject.transform.parent.gameObject, sim1.myMesh, new Vector3 (sim1.dragger1PositionStorer.ptoStore.x, sim1.dragger1PositionStorer.ptoStore.y, 0), new Vector3 (sim1.dragger2PositionStorer.ptoStore.x, sim1.dragger2PositionStorer.ptoStore.y, 0));
								Vector3 dragger1Position = sim1.dragger1PositionStorer.gameObject.transform.position;
								dragger1Position.x = sim1.dragger1PositionStorer.ptoStore.x;
								dragger1Position.y = sim1.dragger1PositionStorer.ptoStore.y;
								sim1.dragger1PositionStorer.gameObject.transform.position = dragger1Position;
								Vector3 dragger2Position = sim1.dragger2PositionStorer.gameObject.transform.position;
								dragger2Position.x = sim1.dragger2PositionStorer.ptoStore.x;
								dragger2Position.y = sim1.dragger2PositionStorer.ptoStore.y;
								sim1.dragger2PositionStorer.gameObject.transform.position = dragger2Position;
							}
							if (lineRenderer) lineRenderer.enabled=false;
							// Any collider within 0.65 of the dragger that belongs to another
							// object attaches the dragger to that object's Rigidbody with a
							// FixedJoint. Colliders of the dragger's own rope or box, and the
							// placement-ray trigger, are skipped.
							Collider[] hitColliders = Physics.OverlapSphere(ghostObject.transform.position, 0.65f);
							bool foundConnectedBody = false;
							FixedJoint attachedFixedJoint = null;
							if (hitColliders != null) {
								foreach (Collider hitCollider in hitColliders) {
									GameObject hitObject = hitCollider.gameObject;
									if (hitObject.transform.parent.parent != ghostObject.transform.parent && hitObject.transform.parent != ghostObject.transform.parent && hitObject.transform.parent != ghostObject.transform  && hitObject.name != "colliderForPlacingRayButTriggerSoitDoesntMessWithOthercolliders") {
										// A wheel's inner spinning part is replaced by its parent,
										// so the joint goes to the wheel itself.
										if (hitObject.name == "wheelInnerSpinningPart") hitObject = hitObject.transform.parent.gameObject;
										Rigidbody hitRigidbody = (Rigidbody) hitObject.GetComponent(typeof( Rigidbody ));
										// Falls back to the parent's Rigidbody when the hit object
										// has none.
										if (!hitRigidbody) hitRigidbody = (Rigidbody) hitObject.transform.parent.gameObject.GetComponent(typeof( Rigidbody ));
										foundConnectedBody = true;
										// An existing joint is reused, so a dragger never gets
										// more than one joint here.
										attachedFixedJoint = (FixedJoint) ghostObject.GetComponent(typeof( FixedJoint ));
										if (!attachedFixedJoint) attachedFixedJoint = (FixedJoint) ghostObject.gameObject.AddComponent(typeof( FixedJoint ));
										attachedFixedJoint.connectedBody = hitRigidbody;
										Component[] thisObjectColliderGOs=attachedFixedJoint.transform.parent.gameObject.GetComponentsInChildren(typeof(Collider));
										Component[] connectedBodyColliderGOs=hitObject.GetComponentsInChildren(typeof(Collider));
										foreach (Collider thisObjectColliderGO in thisObjectColliderGOs) {
											foreach (Collider connectedBodyColliderGO in connectedBodyColliderGOs) {
												// Collisions are turned off between non-trigger
												// colliders of the two objects, except for the
												// collider that was hit.
												if (!connectedBodyColliderGO.isTrigger && !thisObjectColliderGO.isTrigger && connectedBodyColliderGO != hitObject.collider) Physics.IgnoreCollision(connectedBodyColliderGO, thisObjectColliderGO);
											}
										}
										// Only the first suitable collider is used.
										break;
									}
								}
							}
							// With no body nearby, a joint left from an earlier frame is removed
							// and the dragger's connected-body id goes back to "-1".
							if (!foundConnectedBody) {
								attachedFixedJoint = (FixedJoint) ghostObject.GetComponent(typeof( FixedJoint ));
								if (attachedFixedJoint) {
									positionStore1.setConnectedBodyId("-1");
									Destroy(attachedFixedJoint);
								}
							}
						}
					} else ghostObject = null;
					// The "Hor2" axis rotates the ghost about the world up axis.
					if ((Input.GetAxis ("Hor2")) != 0) ghostObject.Rotate(Vector3.up * Input.GetAxis ("Hor2") * 1);
				}
				// Place mode has two steps. The press creates or reuses a transparent preview at
				// the hit point, and the release instantiates the real prefab there and destroys
				// the preview.
				if (currentAction == "place") {
					if (!usedZoomButtons) {
						Color placementColor = currentColor;
						if (placementColor == null) {
							int randomColorIndex = Random.Range(1, ColorArray.Length - 1);
							placementColor = ColorArray[randomColorIndex];
						}
						
						// A press starts a placement only when the ray hit something and the
						// pointer is outside the toolbar and zoom corners.
						if (Input.GetButtonDown("Fire1") && !mouseIsInEdtitingToolsButtonRect() && !mouseIsInZoomButtonsRect()) {
							if (hitSomething) {
								placingObjectRightNow=true;
								if (!ghostObject) {    
									ghostObject = (Transform)Instantiate( placementPrefabs[currentPlacement], new Vector3 (0,0,0), Quaternion.identity);
									ghostObject.localScale = new Vector3 (objectScaling, objectScaling, objectScaling);
									ghostObject.BroadcastMessage("SetTransparant");
									ghostObject.parent=tempObjectsContainer;
									ghostObject.position = hit.point;
									// Layer 2 is Unity's built-in Ignore Raycast layer. Putting
									// the preview and two levels of its children there keeps the
									// placement ray and MousePoint from hitting the preview
									// itself.
									ghostObject.gameObject.layer=2;
									foreach (Transform child in ghostObject) {
										child.gameObject.layer = 2;
										foreach (Transform child2 in child) {
											child2.gameObject.layer = 2;   
										}

									}
								}
								if (ghostObject) {
									mouseWorldPos = myCam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
									// The offset keeps the grabbed point of the preview under the
									// pointer during the drag.
									ghostObjectOriginXInOnPressMoment = ghostObject.transform.position.x - hit.point.x;
									ghostObjectOriginYInOnPressMoment = ghostObject.transform.position.y - hit.point.y;
								}
							}
						}
						
						if ( Input.GetButtonUp("Fire1")) {
							placingObjectRightNow=false;
							if (hitSomething && ghostObject) {
									// The real object copies the preview's position and rotation
									// and takes the current scale. Its z is then forced to 0.
									lastSpawned = (Transform)Instantiate( placementPrefabs[currentPlacement], ghostObject.position, ghostObject.rotation);
									lastSpawned.localScale=new Vector3 (objectScaling, objectScaling, objectScaling);
									lastSpawned.BroadcastMessage("setPrefabName", currentPlacement);
									// With the counter at 10, the object is named 11. A rope or
									// box then names its draggers 12 and 13.
									lastSpawned.name = getNextSpawnedObjectId().ToString();
									Vector3 lastSpawnedPosition = lastSpawned.transform.position;
									lastSpawnedPosition.z = 0;
									lastSpawned.transform.position = lastSpawnedPosition;
									if (currentPlacement==8 || currentPlacement==10) {
										Transform dragger1 = lastSpawned.Find("1");
										Transform dragger2 = lastSpawned.Find("2");
										dragger1.gameObject.name=getNextSpawnedObjectId().ToString();
										dragger2.gameObject.name=getNextSpawnedObjectId().ToString();
									}
									lastSpawned.parent=LevelObjectsParent;
									Destroy(ghostObject.gameObject);
							}
						}
					}
				}
				else if (currentAction == "delete") {
					// Delete skips objects tagged SceneItem, nonDeletableObjects or
					// nonEditableObjects. It destroys the hit object, or its parent or
					// grandparent, going up at most two levels and stopping below
					// LevelObjectsParent.
					if ( Input.GetButtonDown("Fire1") && hitSomething && !mouseIsInEdtitingToolsButtonRect() && !mouseIsInZoomButtonsRect()) {   // remove objects
							if ( hit.transform!=null && hit.transform.tag!="SceneItem" && hit.transform.tag!="nonDeletableObjects" && hit.transform.tag!="nonEditableObjects") {
								if (hit.transform.parent && hit.transform.parent != LevelObjectsParent) {
									if (hit.transform.parent.parent && hit.transform.parent.parent != LevelObjectsParent) {
										Destroy(hit.transform.parent.parent.gameObject);
									} else {
										Destroy(hit.transform.parent.gameObject);
									}
								} else {
									Destroy(hit.transform.gameObject);
								}
							}
					}
				} else if (currentAction == "scale") {
					// Scale picks the object the same way as delete but does not pick children of
					// the non-deletable parent. The slider starts at the object's x scale.
					if ( Input.GetButtonDown("Fire1") && hitSomething && !mouseIsInEdtitingToolsButtonRect() && !mouseIsInZoomButtonsRect()) {   // pick objects to scale
							if ( hitSomething && hit.transform!=null && hit.transform.tag!="SceneItem" && hit.transform.tag!="nonEditableObjects") {
								if (hit.transform.parent && hit.transform.parent != LevelObjectsParent && hit.transform.parent != NonDeletableLevelObjectsParent) {
									if (hit.transform.parent.parent && hit.transform.parent.parent != LevelObjectsParent) {
										ghostObject = hit.transform.parent.parent.gameObject.transform;
									} else {
										ghostObject = hit.transform.parent.gameObject.transform;
									}
								} else {
									ghostObject = hit.transform.gameObject.transform;
								}
								if (ghostObject) objectScaling = ghostObject.localScale.x;
							}
					}
				} else if (currentAction == "move") {
					if (Input.GetButtonDown("Fire1") && !mouseIsInEdtitingToolsButtonRect() && !mouseIsInZoomButtonsRect()) {
							if ( hitSomething && hit.transform!=null && hit.transform.tag!="SceneItem" && hit.transform.tag!="nonEditableObjects") {

								if (hit.transform.parent && hit.transform.parent != LevelObjectsParent && hit.transform.parent != NonDeletableLevelObjectsParent) {
									// A dragger circle is moved on its own, not with its whole
									// rope or box.
									if (hit.transform.tag == "draggerCircle") {
										movingObject=true;
										ghostObject = hit.transform;
									} else if (hit.transform.parent.parent && hit.transform.parent.parent != LevelObjectsParent) {
										movingObject=true;
										ghostObject = hit.transform.parent.parent.gameObject.transform;
									} else {
										ghostObject = hit.transform.parent.gameObject.transform;
										movingObject=true;
									}
								} else {
									ghostObject = hit.transform.gameObject.transform;
									movingObject=true;
								}
								if (ghostObject) {
									mouseWorldPos = myCam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
									// Records the grab offset, so the object does not jump to
									// center itself on the pointer.
									ghostObjectOriginXInOnPressMoment = ghostObject.transform.position.x - hit.point.x;
									ghostObjectOriginYInOnPressMoment = ghostObject.transform.position.y - hit.point.y;
								}
							}
					} 
				}
				// Releasing ends a move and drops the reference, so the object stays where it is.
				if (Input.GetButtonUp("Fire1") && movingObject) {
					ghostObject=null;
					movingObject=false;
				}
			}
			// Stays unchanged only on a release frame while playing, and otherwise mirrors
			// `playing`.
			if ( !Input.GetButtonUp("Fire1") || !playing ) { wasPlayingInPreviousFrame= playing; }
		}

	}

	/// <summary>
	/// Moves the container to the midpoint of p1 and p2 and turns the cube's local x axis along
	/// p1→p2. It then sets the cube's x scale to the distance measured in the container's local
	/// space. For example, (0,0) to (4,3) centres it at (2,1.5) with length 5 when the container is
	/// unscaled.
	/// </summary>
	public virtual void resizeRuntimeDrawnBox(GameObject blockContainer, GameObject newLedge, Vector3 p1, Vector3 p2)
	{
		Vector3 newCubeCenter = (p1 + p2) * 0.5f;
		blockContainer.transform.position = newCubeCenter;
		// LookAt with forward as the up hint points the cube's z at p2. The 90° turn about y then
		// lines up its x axis with the segment.
		newLedge.transform.LookAt(p2, Vector3.forward);
		newLedge.transform.Rotate(0, 90, 0);
		// The distance is measured in container space, so a scaled container gives the right local
		// length.
		p1 = blockContainer.transform.InverseTransformPoint(p1);
		p2 = blockContainer.transform.InverseTransformPoint(p2);
		float xNew = Vector3.Distance(p1, p2);
		var localScaleTemp = newLedge.transform.localScale;
		localScaleTemp.x = xNew;
		newLedge.transform.localScale = localScaleTemp;
	}

	public virtual Transform CreateBox(Vector3 p1, Vector3 p2, string currentAction, int overrideId, int overrideIdDragger1, int overrideIdDragger2)
	{
		// A drag shorter than 0.125 on both axes makes no box and returns null. For example, a tap
		// that moves (0.1, 0.05) is ignored.
		if ( Mathf.Abs(p1.x-p2.x)<=0.125f && Mathf.Abs(p1.y-p2.y)<=0.125f ) return null;
		Vector2 p1ForStore = new Vector2(CutOffPrecision(p1.x), CutOffPrecision(p1.y));
		Vector2 p2ForStore = new Vector2(CutOffPrecision(p2.x), CutOffPrecision(p2.y));
		int storeBoxTypeAsNr;
		// A movable box is stored as type 1 and any other action as 0. ImportString reads this
		// value back.
		if (currentAction == "createMovableBox") storeBoxTypeAsNr = 1; else storeBoxTypeAsNr = 0;
		p1.z = 0;
		p2.z = 0;
		Vector3 newCubeCenter = (p1 + p2) * 0.5f;
		// The container is named with the given id, and the cube and both dragger circles become
		// its children.
		GameObject go = new GameObject(overrideId.ToString());
		GameObject newLedge = GameObject.CreatePrimitive(PrimitiveType.Cube);
		newLedge.transform.parent = go.transform;
		go.transform.position = newCubeCenter;
		// Uses the same orientation steps as resizeRuntimeDrawnBox.
		newLedge.transform.LookAt(p2, Vector3.forward);
		newLedge.transform.Rotate(0, 90, 0);
		float xNew = Vector3.Distance(p1, p2);
		var localScaleTemp = newLedge.transform.localScale;
		localScaleTemp.x = xNew;
		newLedge.transform.localScale = localScaleTemp;
		localScaleTemp = newLedge.transform.localScale;
		// The height is 2.5 times blockHeight and the depth is blockHeight.
		localScaleTemp.y = blockHeight * 2.5f;
		newLedge.transform.localScale = localScaleTemp;
		localScaleTemp = newLedge.transform.localScale;
		localScaleTemp.z = blockHeight;
		newLedge.transform.localScale = localScaleTemp;
		// Dragger circles go at both ends and are named with the given ids, so joints and the save
		// format can refer to them.
		Transform dragger1Instance = (Transform)Instantiate(draggerCirclePrefab, new Vector3(p1.x,p1.y,0), Quaternion.identity);
		dragger1Instance.parent = go.transform;
		dragger1Instance.gameObject.name = overrideIdDragger1.ToString();
		Transform dragger2Instance = (Transform)Instantiate(draggerCirclePrefab, new Vector3(p2.x, p2.y, 0), Quaternion.identity);
		dragger2Instance.parent = go.transform;
		dragger2Instance.gameObject.name = overrideIdDragger2.ToString();

		if (blockMaterial) newLedge.renderer.material = blockMaterial;
		// The Rigidbody sits on the container and uses continuous collision detection. A static
		// box has gravity off.
		Rigidbody blockRigidbody = (Rigidbody) go.gameObject.AddComponent(typeof( Rigidbody ));
		blockRigidbody.collisionDetectionMode = CollisionDetectionMode.Continuous;
		// A movable box uses the movable material. A world-space ConfigurableJoint locks z motion
		// and x and y rotation, so it stays in the plane.
		if (currentAction == "createMovableBox") {
			newLedge.renderer.material = movableBlockMaterial;
			ConfigurableJoint addedConfigurableJoint = (ConfigurableJoint) go.gameObject.AddComponent(typeof(ConfigurableJoint));
			addedConfigurableJoint.zMotion = ConfigurableJointMotion.Locked;
			addedConfigurableJoint.angularXMotion = ConfigurableJointMotion.Locked;
			addedConfigurableJoint.angularYMotion = ConfigurableJointMotion.Locked;
			addedConfigurableJoint.configuredInWorldSpace = true;
			if (blockPhysicMaterial) {
				Collider colliderGO = (Collider) newLedge.GetComponent(typeof(Collider));
				colliderGO.material = blockPhysicMaterial;
			}
		} else blockRigidbody.useGravity = false;
		// The block component keeps the rounded endpoints and type for saving, and links the cube
		// and both draggers for resizing.
		SimulationObjectRuntimeDrawnBlock simulationObjectBar = (SimulationObjectRuntimeDrawnBlock) go.gameObject.AddComponent(typeof( SimulationObjectRuntimeDrawnBlock ));
		simulationObjectBar.storeSetupPoints(p1ForStore, p2ForStore, storeBoxTypeAsNr);
		simulationObjectBar.myMesh = newLedge;
		simulationObjectBar.dragger1PositionStorer = (PositionStore) dragger1Instance.gameObject.GetComponent(typeof( PositionStore ));
		simulationObjectBar.dragger2PositionStorer = (PositionStore) dragger2Instance.gameObject.GetComponent(typeof(PositionStore));
		// Each dragger stores its own endpoint, rounded to three decimals.
		simulationObjectBar.dragger1PositionStorer.storeSetupPoints (new Vector2 (CutOffPrecision (p1.x), CutOffPrecision (p1.y)));
		simulationObjectBar.dragger2PositionStorer.storeSetupPoints (new Vector2 (CutOffPrecision (p2.x), CutOffPrecision (p2.y)));
	
		// The prefab name 10 marks this as a drawn box for the save format.
		go.BroadcastMessage("setPrefabName", 10);
		go.transform.parent = LevelObjectsParent;

		return go.transform;
	}

	public virtual Vector3 MousePoint() {
		Ray ray = myCam.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit = new RaycastHit();
		// The mask -5 sets every bit except the one for layer 2, so placement previews on the
		// Ignore Raycast layer are never hit.
		if (Physics.Raycast(ray, out hit, 100, -5)) {
			lastMousePosition = hit.point;
		}
		// On a miss, the previous hit point is returned, always with z 0.
		lastMousePosition.z = 0;
		return lastMousePosition;
	}
	
}
