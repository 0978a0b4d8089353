/*
 * Shows a fixed changelog text under an outlined header, with a back button that sends the shared
 * GameController one menu screen back. OnEnable hides the previous screen, registers this one as
 * current and switches the controller's menu bob model on. HideAssets switches the model off again
 * before the base cleanup runs. Awake caches a renderer from the inspector-assigned bobModelGO.
 * Start fetches the controller and its AudioSource, which the back button needs for its click
 * sound. All drawing happens in OnGUI with fixed rects, using the same outline helpers as the
 * other menu screens.
 */
using UnityEngine;

[System.Serializable]
public class MenuChangelog : MenuScreenBaseClass {
	public GUISkin guiSkinSystemFontSkin;
	
	
	
	private GameController gameController;
	
	public Texture2D smallAvatarsTexture; 
	public GUIStyle customGuiGeneralUsageShimBgStyle;
	

	
	private GameController globalGameController;
	public GUIStyle styleBig;
	public GUIStyle systemmessagefontBig;

	
	
	public GameObject bobModelGO;
	private Renderer bobModelRenderer;
	
	public Texture2D textureLockImage;
	
	public int adViewYOffset; //make variable that can be set in inspector
	
	public GUIStyle customGuiStyleTitleScreenPlayButtonStyle;
	
	public GUIStyle style;
	public GUIStyle systemmessagefont;
			
	public AudioSource audioSource;
	
	
	/// <summary>
	/// On the first activation, OnEnable runs before Start, so this lookup is what sets the
	/// controller in time. The bob model is activated recursively so it stays visible while this
	/// screen is shown.
	/// </summary>
	public override void OnEnable()
	{
		alreadyTriggeredSwitchToNextScene = false;
		
		
		//if gameController was not already set in the awake function, look for it!
		if (!globalGameController) {
			globalGameController = GameController.GetInstance();
		}	
		
		if (globalGameController) {
		
			Debug.Log("here2");
			globalGameController.hidePreviousMenuScreen();
			globalGameController.currentMenuController = this;
			
			
			globalGameController.menuBobModelGO.SetActiveRecursively(true);
		}
	}
	
	
	public override void Awake()
	{
		// bobModelGO must be assigned in the inspector, or GetComponent is called on a missing
		// object and throws.
		bobModelRenderer = bobModelGO.GetComponent<Renderer>();	
			
		useGUILayout = false;
	}
		 
	public override void Start() {
		alreadyTriggeredSwitchToNextScene = false;
		
		// audioSource is filled here rather than in Awake, so the back button's sound depends on
		// Start having run. Unity runs Start before the first OnGUI of an enabled behaviour.
		globalGameController = GameController.GetInstance();
		audioSource = globalGameController.GetComponent<AudioSource>();
		
		
	}
	
	
	
	/// <summary>
	/// Uses the same eight-copy outline as the other screens: offsets -2, 0 and +2 per axis without
	/// the centre, in opaque white, then the text itself in style.
	/// </summary>
	public override void writeTextWithOutline(string textToWrite, Rect posRec)
	{
		float myOutlineSize = 2;
		GUIStyle myOutlineStyle;
		myOutlineStyle = new GUIStyle(systemmessagefont);
		myOutlineStyle.normal.textColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		
		
		//border
		for (float i2 = -myOutlineSize; i2<= myOutlineSize; i2 +=2)
		{
	
			for (float k2= -myOutlineSize; k2<= myOutlineSize; k2+=2)
			{
				//don't repeat if x and y are 0
				if ( (i2 != 0) || (k2 !=0) )
				{
					Rect outlineRec2 = new Rect(posRec.x + i2  , posRec.y + k2, posRec.width, posRec.height);
					
					GUI.Label( outlineRec2,textToWrite, myOutlineStyle);
				}
			}		
		}
		
		GUI.Label( posRec, textToWrite, style);
		
    }
	
	/// <summary>
	/// Draws 24 faint copies at alpha 0.35, one per offset from -2 to +2 in steps of 1 except the
	/// centre, then the header in styleBig on top.
	/// </summary>
	public override void writeHeaderTextWithOutline(string textToWrite, Rect posRec)
	{
		float myOutlineSize = 2;
		
		
		GUIStyle myOutlineStyle;
		myOutlineStyle = new GUIStyle(systemmessagefontBig);
		myOutlineStyle.normal.textColor = new Color(1.0f, 1.0f, 1.0f, 0.35f);
		
		
		//border
		for (float i2 = -myOutlineSize; i2<= myOutlineSize; i2 +=1)
		{
	
			for (float k2= -myOutlineSize; k2<= myOutlineSize; k2+=1)
			{
				//don't repeat if x and y are 0
				if ( (i2 != 0) || (k2 !=0) )
				{
					Rect outlineRec2 = new Rect(posRec.x + i2  , posRec.y + k2, posRec.width, posRec.height);
					
					GUI.Label( outlineRec2,textToWrite, myOutlineStyle);
				}
			}		
		}
		
		GUI.Label( posRec, textToWrite, styleBig);
		
    }
	
	
	
	public override void OnGUI() {
	
	
		// The header's top is 10 plus adViewYOffset, so the inspector value pushes it down by that
		// many pixels.
		writeHeaderTextWithOutline("changelog",new Rect(Screen.width/2 - 82,10 + adViewYOffset,410,100));
		
		
		
		
		// The button has no text of its own; the "<- back" label drawn next sits on it. A click
		// plays the sound, sets the flag and asks the controller to go back one screen.
		if (GUI.Button(new Rect(3,Screen.height - 42,116, 39), "", customGuiStyleTitleScreenPlayButtonStyle)) {
			audioSource.Play();
		
			
			alreadyTriggeredSwitchToNextScene = true;
			
			globalGameController.goOneMenuScreenBack();
			
		}
		
		writeTextWithOutline("<- back",new Rect(16,Screen.height - 33 ,210,100));
		
		
		// The whole history is one concatenated string in a single 366 by 739 label with the shim
		// background style. There is no scroll view, so text below the screen edge is cut off.
		GUI.Label( new Rect(Screen.width/2 - 120, 50, 366, 739), 
		"\nVersion 0.9.5.4 : \n -added retina display support, -improved menus: nice transitions, smooth rotation adooption, -anagylph 3d support,-cannonball mode levels,-mehr modes,-gyroscope mode"
		+"\nVersion 0.9.5.3 : \n -improved performance on newer (openGL>=ES2) devices\n -added 3D visuals to cannonball editor\n -improved menus: auto switching between levels, \n quicker access \n -switch to any mode directly from ingame pause menu."
		+"\n -changed titlescreen, now with 3D bob"
		+"\n"
		+"\nVersion 0.9.5.2 : \n -Shortened startup load times"
		+"\n -improved performance and stability on older devices"
		+"\n -improved backgrounds and general texture quality"
		+"\n -streamlined cannonball, better flow"
		+"\n -added multiple ragdolls support on newer devices "
		+"\n"
		+"\nVersion 0.9.5.1 : \n -Universal binary: Play on iPod touch, iPhone and iPad!"
		+"\n -improved physics collision detection and reaction"
		+"\n -enhanced visuals on iPad, iPhone & iPod touch>= 3gs"
		+"\n"
		
		+"\nVersion 0.9.5 : \n-added 10 more levels to kite mode "
		+"\n-improved kite mode controls"
		+"\n-added the info menu and this changelog menu  "
		+"\n-added more bob costumes "
		+"\n"
		
		
		+"\nVersion 0.9.4 : "
		+"\n-added basic character customization "
		+"\n-added 5 more levels to cannonball mode "
		+"\n-added cannonball level editor "
		+"\n"
		+"\nVersion 0.9.2 : "
		+"\nsecond added stunt mode: kite mode with 10 levels version "
		+"\n"
		+"\nVersion 0.9.1 : "
		+"\nfirst added stuntmode: cannonball mode with 10 levels "
		+"\n"
		+"\nVersion 0.9.0 : "
		+"\nonly playground mode with throwing bob around",

		customGuiGeneralUsageShimBgStyle);
						
	}
	
	/// <summary>
	/// Deactivates the bob model that OnEnable turned on, then lets the base class hide its own
	/// assets.
	/// </summary>
	public override void HideAssets()
	{
	
		globalGameController.menuBobModelGO.SetActiveRecursively(false);	
		
		base.HideAssets();
		
	}
}
