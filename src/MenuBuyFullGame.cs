/*
 * Shows the demo's upsell screen: a full-screen background, a message, a centered image, an
 * invisible full-screen button and a labelled button. Both buttons ask the shared GameController
 * to enter the triggerBuyFullGame state. OnEnable hides the previous menu screen and registers
 * this one as current, and OnGUI then draws the screen with fixed rects on every GUI event. The
 * inherited alreadyTriggeredSwitchToNextScene flag is cleared in Awake, Start and each OnEnable,
 * so only the first click per activation changes the application state.
 */
using UnityEngine;

[System.Serializable]
public class MenuBuyFullGame : MenuScreenBaseClass {
	public StandardGUI guiController;
	public Texture2D bgTexture;
	public GUISkin guiSkinSystemFontSkin;
	public GUIStyle transparentButtonStyle;
	public Texture2D pimperImage;
	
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
	/// Runs on every activation, so resetting the flag lets the screen fire again when it is shown
	/// later. Awake has normally set the controller already, and the lookup here only covers the
	/// case where it has not.
	/// </summary>
	public override void OnEnable()
	{
		alreadyTriggeredSwitchToNextScene = false;
		
		
		//if gameController was not already set in the awake function, look for it!
		if (!globalGameController) {
			globalGameController = GameController.GetInstance();
		}	
		
		if (globalGameController) {
		
			globalGameController.hidePreviousMenuScreen();
			globalGameController.currentMenuController = this as MenuScreenBaseClass;
		}
	}
	
	
	public override void Awake()
	{
		alreadyTriggeredSwitchToNextScene = false;
		
		globalGameController = GameController.GetInstance();
		audioSource = globalGameController.GetComponent<AudioSource>();
		
		// With GUI layout off, Unity skips the layout pass for OnGUI, so this screen can use only
		// fixed-rect GUI calls and no GUILayout.
		useGUILayout = false;
		
		gameController = GameController.GetInstance();
	}
		 
	public override void Start() {
		alreadyTriggeredSwitchToNextScene = false;
	}
	 
		
	/// <summary>
	/// Offsets of -2, 0 and +2 on each axis, minus the centre, give eight white copies of the text.
	/// The text is then drawn once at posRec in style on top, which leaves a 2-pixel rim.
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
	/// Steps of 1 from -2 to +2 give 25 offsets; minus the centre, that is 24 copies at alpha 0.35,
	/// under the text drawn in styleBig, for a softer, denser border.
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
	
	
		GUI.skin = GUI.skin = guiController.mySkin;
		
		
	
		
		GUI.DrawTexture(new Rect(0, 0,Screen.width, Screen.height), bgTexture);
		
		GUI.color = Color.grey;
		GUI.color = Color.white;
		GUI.Label(new Rect(0, 0,Screen.width, 159), "Thanks for trying the demo! \nThe full game features lots more!");
		
		GUI.DrawTexture(new Rect(Screen.width/2 - 256, Screen.height/2 - 133,512, 256), pimperImage);
		
		
		// Clicks inside the 166 by 42 rectangle, tested against Input.mousePosition, skip the
		// full-screen button, so touching that corner does not start the purchase flow.
		if (!new Rect(0, 0,166, 42).Contains(Input.mousePosition)) //don't trigger single touch menu events if the MoPub view is interacted with, otherwise unwanted game starts might happen...
		{
			if (GUI.Button(new Rect(0,0,Screen.width, Screen.height), "", transparentButtonStyle) ) {
				// Only the first click after activation reaches the controller; later clicks just
				// set the flag again.
				if (!alreadyTriggeredSwitchToNextScene)
				{
					globalGameController.SetApplicationState(ApplicationState.triggerBuyFullGame); 
				}
				
				alreadyTriggeredSwitchToNextScene = true;
			}
		}
		
			
		
		//display play button
		if (GUI.Button(new Rect(Screen.width/2 - 220,Mathf.Max(Screen.height - 72,Screen.height/2 + 60),406,75), "GET FULL GAME ->")) {
		
			// The button's top is Screen.height - 72 but never higher than Screen.height/2 + 60.
			// At height 320 that is max(248, 220) = 248, and at height 200 it is max(128, 160) =
			// 160, so on short screens it stays in the lower half.
			if (!alreadyTriggeredSwitchToNextScene)
			{
				globalGameController.SetApplicationState(ApplicationState.triggerBuyFullGame);
			}
			
			
			alreadyTriggeredSwitchToNextScene = true;
		}
		
	}
}
