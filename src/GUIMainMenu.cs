/*
 * Draws the title screen with immediate-mode GUI: a right-hand column of four buttons, an optional
 * logo and, outside the lite version, a bottom news bar. Awake caches the GameController and its
 * AudioSource. OnEnable hides bobModelGO and registers this screen as the controller's current
 * menu after hiding the previous one. Each button sets alreadyTriggeredSwitchToNextScene, hides
 * myBobModelGO and asks the controller for a new application state. Once that flag is set, OnGUI
 * returns at once and draws nothing.
 */
using UnityEngine;

[System.Serializable]
public class GUIMainMenu : MenuScreenBaseClass
{
	public bool shouldShowTitlescreenLogoInOngui;
	public GameObject myBobModelGO;
	public GameObject bobModelGO;
	public GUIStyle style;
	public GUIStyle systemmessagefont;
	public GUIStyle customGuiGeneralUsageShimBgStyle;
	/// <summary>
	/// Sized in OnGUI to 1093 by 1230 on screens wider than 480 pixels, and to 512 by 512
	/// otherwise.
	/// </summary>
	private Rect generalUsageRect;
	public GUISkin defaultKeyboardButtonSkin;
	public GUIStyle customGuiStyleTitleScreenPlayButtonStyle;

	public GUIStyle customGuiStyleTitlescreenNewsbarTextStyle;
	public Texture titleScreenBobTexture;
	public Texture textureLabelStuntmanBob;
	public Texture textureTitlescreenNewsbarBg;
	
	public Texture2D textureIconMilelin;
	public Texture2D newsbarBg;
	
	public AudioSource audioSource;
	
	private GameController globalGameController;
	
	public override void OnEnable ()
	{
		
		if (bobModelGO)
			bobModelGO.SetActiveRecursively (false);
		// The controller is fetched here if Awake has not set it. If none exists, registration is
		// skipped.
		if (!globalGameController) {
			globalGameController = GameController.GetInstance ();
		}
		
		if (globalGameController) {
			// The previous screen is hidden before the reference is replaced, so only this screen
			// is recorded as current.
			globalGameController.hidePreviousMenuScreen ();
			globalGameController.currentMenuController = this;
		}
	}

	
	public override void writeTextWithOutline (string textToWrite, Rect posRec)
	{
		
		float outlineAmount = 2;
		
		GUIStyle guiStyleOutline = new GUIStyle (systemmessagefont);
		
		guiStyleOutline.normal.textColor = new Color (1, 1, 1, 1);
		
		// Stepping by 2 from -2 to 2 gives offsets of -2, 0 and 2 on each axis. That makes 8
		// opaque white copies at the corners and edge midpoints, with the real text drawn on top
		// in style.
		for (int x = (int)-outlineAmount; x <= outlineAmount; x+=2) {
			for (int y =  (int)-outlineAmount; y <= outlineAmount; y+=2) {
				if (x != 0 || y != 0) {
					Rect posRecOutline = new Rect (posRec.x + x, posRec.y + y, posRec.width, posRec.height);
					GUI.Label (posRecOutline, textToWrite, guiStyleOutline);
				}
			}
		}
		GUI.Label (posRec, textToWrite, style);
	}
	
	public override void Start ()
	{
		
	}
	
	public override void Awake ()
	{
        // Layout is turned off because every control here is placed with absolute Rects.
        useGUILayout = false;
        globalGameController = GameController.GetInstance ();
    	
        audioSource = (AudioSource)globalGameController.GetComponent (typeof(AudioSource));
       	
        globalGameController.shouldShowLoadingTexture = false;
        
    }
    
    public override void OnGUI ()
	{
	
        if (alreadyTriggeredSwitchToNextScene==true) {
            return;
        }
		
		if (!alreadyTriggeredSwitchToNextScene) {
			
			// create shim
			if(Screen.width>480)
			{
				generalUsageRect.width = 1093;
				generalUsageRect.height = 1230;
			}
			else
			{
				generalUsageRect.width = 512;
				generalUsageRect.height = 512;
			}
			
			// The lite offset of 250 moves only the logo, not the buttons.
			int questOffset=0;
			if (globalGameController.isLiteVersion)
				questOffset=250;
			
			
			// set gui skin
			Color thisGuiColor = GUI.color;
			thisGuiColor.a = 1;
			GUI.color = thisGuiColor;
			GUI.skin = defaultKeyboardButtonSkin;
			Color thisGuiColorAlpha = GUI.color;
			thisGuiColorAlpha.a = 1;
			GUI.color = thisGuiColorAlpha;
			
			if (
                    shouldShowTitlescreenLogoInOngui
                    
                ) {
				GUI.DrawTexture (
                new Rect (1, 1+questOffset, 512, 64),
                textureLabelStuntmanBob,
                ScaleMode.StretchToFill,
                true, 0
            );	
			}
			
			
			if (!globalGameController.isLiteVersion) {
				// The bar covers the full screen width across the bottom 64 pixels.
				GUI.DrawTexture (new Rect (0, Screen.height - 64, Screen.width, 64), newsbarBg, ScaleMode.StretchToFill, true, 0); // newsbar
				
				// newsicon
				GUI.DrawTexture (new Rect (Screen.width-60, Screen.height-60, 64, 64), textureIconMilelin, ScaleMode.StretchToFill, true, 0);
				GUI.Label(new Rect(10,Screen.height-60, 386, 166),
					"News: Wohoo, update time! In this update:\n-added 3d visuals to cannonball editor\n"+
					" -improved menus\n -improved performance on openGL >=ES2 devices",
					customGuiStyleTitlescreenNewsbarTextStyle);
			}
			
			
			
			
			int secondRowriginOffsetThatAlwaysExists = 64;
			
			int SelectionRegionHeight=Screen.height-secondRowriginOffsetThatAlwaysExists;
			int numItemsInMenu=4;
			int gfxItemHeights=51;
			// The menu is centred vertically in the height above the bar. For example, with
			// Screen.height 320: region = 256, 256/2 = 128, 4*51/2 = 102, and 128 - 102 - 51 + 30
			// = 5. The four buttons then sit at y 56, 107, 158 and 209.
			int defaultOffsetBetweenMenuItem=( (int)Mathf.Floor(SelectionRegionHeight/2-((numItemsInMenu*gfxItemHeights)/2)))-gfxItemHeights+30;
			
			
			// Buttons are 150 wide at Screen.width - 157, leaving a 7-pixel right margin.
			if (GUI.Button (
					new Rect (Screen.width-157, defaultOffsetBetweenMenuItem+gfxItemHeights*1, 150, 45),
					string.Empty, customGuiGeneralUsageShimBgStyle)&&!alreadyTriggeredSwitchToNextScene) 
			{
				audioSource.Play ();
				alreadyTriggeredSwitchToNextScene=true;
				myBobModelGO.SetActiveRecursively (false);
				globalGameController.SetApplicationStateInOneFrame (ApplicationState.inChallengeSelectionMenu);
			}
			writeTextWithOutline ("play", new Rect (Screen.width-103, defaultOffsetBetweenMenuItem+gfxItemHeights*1+11, 210, 100));
			
			// customize bob
			if (GUI.Button 
				(new Rect (Screen.width-157,
			                  defaultOffsetBetweenMenuItem+gfxItemHeights*2, 150, 45), 
					string.Empty, customGuiGeneralUsageShimBgStyle)&&!alreadyTriggeredSwitchToNextScene) 
			{
				if (audioSource)
					audioSource.Play ();
				alreadyTriggeredSwitchToNextScene = true;
				myBobModelGO.SetActiveRecursively (false);
				globalGameController.SetApplicationState (ApplicationState.inCharacterCustomizationMenu);
			}
			writeTextWithOutline ("customize Bob", new Rect (Screen.width-150, defaultOffsetBetweenMenuItem+gfxItemHeights*2+11, 210, 100));
			
			
			// button 3
			if (GUI.Button (
					new Rect (Screen.width-157, defaultOffsetBetweenMenuItem+gfxItemHeights*3, 150, 45),
					string.Empty, customGuiGeneralUsageShimBgStyle) &&!alreadyTriggeredSwitchToNextScene) {
				alreadyTriggeredSwitchToNextScene = true;
				if (audioSource)
					audioSource.Play ();
				myBobModelGO.SetActiveRecursively (false);
				globalGameController.SetApplicationState (ApplicationState.inHighscoreListMenu);
			}
			// From the leaderboard row onward, labels are skipped once a click earlier in this
			// same pass has set the flag.
			if(!alreadyTriggeredSwitchToNextScene)
				writeTextWithOutline ("leaderboard", new Rect (Screen.width-135, defaultOffsetBetweenMenuItem+gfxItemHeights*3+11, 210, 100));
			
			// The flag is checked before GUI.Button, so after an earlier click in this pass the
			// info button is not drawn at all.
			if(!alreadyTriggeredSwitchToNextScene &&
				GUI.Button (
					new Rect (Screen.width-157, defaultOffsetBetweenMenuItem+gfxItemHeights*4, 150, 45),
					string.Empty, customGuiGeneralUsageShimBgStyle)&&!alreadyTriggeredSwitchToNextScene) {
				alreadyTriggeredSwitchToNextScene = true;
				if (audioSource)
					audioSource.Play ();
				myBobModelGO.SetActiveRecursively (false);
				globalGameController.SetApplicationState (ApplicationState.inMainInfoMenu);
			}
			
			if(!alreadyTriggeredSwitchToNextScene)
				writeTextWithOutline ("info", new Rect (Screen.width-100, defaultOffsetBetweenMenuItem+gfxItemHeights*4+11, 210, 100));
		}	
	}
	
	public override void HideAssets ()
	{
		// The model is hidden before the base class's own hiding runs.
		myBobModelGO.SetActiveRecursively (false);
		base.HideAssets ();
	}
}
