/*
 * Draws the info menu: an outlined "info" header and three image buttons with outlined text. Back
 * returns one screen, changelog switches the application state to the changelog menu, and send
 * feedback opens a mail link. OnEnable makes this screen the controller's current menu and shows
 * the shared 3D model, which HideAssets hides again. All rectangles are placed directly from
 * Screen.width and Screen.height.
 */
using UnityEngine;

[System.Serializable]
public class MenuScreenMainInfo : MenuScreenBaseClass
{
	public GUISkin guiSkinSystemFontSkin;
	private	 GameController		gameController;
	
	
	public	Texture2D			smallAvatarsTexture;
	
	public GUIStyle				customGuiGeneralUsageShimBgStyle;
	
	private GameController globalGameController;
	
	
	

	
	public GUIStyle styleBig;
	public GUIStyle systemmessagefontBig;	
	
	
	public GameObject bobModelGO;
	
	private Renderer bobModelRenderer;
	
	
	
	public Texture2D textureLockImage;
	public int adViewYOffset;
	public GUIStyle customGuiStyleTitleScreenPlayButtonStyle;	
	public GUIStyle style;
	
	public GUIStyle systemmessagefont;
	
	public AudioSource audioSource;
	

		
	
	/// <summary>
	/// Enables menuBobModelGO without checking it, so the controller must have the model assigned
	/// whenever it exists.
	/// </summary>
	public override void  OnEnable (){
		alreadyTriggeredSwitchToNextScene = false;
		
		if (!globalGameController) globalGameController = GameController.GetInstance();
		if (globalGameController) {
			globalGameController.hidePreviousMenuScreen();
			globalGameController.currentMenuController = this;
			globalGameController.menuBobModelGO.SetActiveRecursively(true);
		}
		
			
	}
	
	

	/// <summary>
	/// The controller is fetched in OnEnable and Start; Awake only turns off the GUI layout pass.
	/// </summary>
	public override void  Awake (){
		useGUILayout = false;
	}
	
	
	public override void  Start (){
		alreadyTriggeredSwitchToNextScene = false;
		if (!globalGameController) globalGameController = GameController.GetInstance();
		
	}
	
	
	/// <summary>
	/// Draws eight opaque white copies at offsets of -2, 0 and 2 on each axis around the centre,
	/// then the text in style on top.
	/// </summary>
	public override void  writeTextWithOutline ( string textToWrite ,   Rect posRec  ){
		float glowSize = 2;
		var textShadowStyle = new GUIStyle(systemmessagefont);
		Color c = Color.white;
		c.a = 1;
		textShadowStyle.normal.textColor = c;
		
		Rect rect;
		
		for ( var i = -glowSize;i <= glowSize;i += 2) {
			for ( var j = -glowSize;j <= glowSize;j += 2) {
				if (!(i == 0 && j == 0)) {
					 rect  =  new Rect(posRec.x + i, posRec.y + j, posRec.width, posRec.height);
					 GUI.Label(rect, textToWrite, textShadowStyle);
				}
			}
		}
		GUI.Label(posRec, textToWrite, style);
		
	}
	
	
	/// <summary>
	/// Draws twenty-four copies tinted white at 35% alpha, at every whole offset from -2 to 2, then
	/// the text in styleBig on top.
	/// </summary>
	public override void  writeHeaderTextWithOutline ( string textToWrite ,   Rect posRec  ){
		float glowSize = 2.0f;
		var textShadowStyle = new GUIStyle(systemmessagefontBig);
		Color c = Color.white;
		c.a = .35f;
		textShadowStyle.normal.textColor = c;
		
		 for ( var f  =  - glowSize;f <= glowSize;f += 1.0f) {
			 for ( var j  =  - glowSize;j <= glowSize;j += 1.0f) {
				 if (!(f == 0 && j == 0)) {
					 var rect  =  new Rect(posRec.x + f, posRec.y + j, posRec.width, posRec.height);
					 GUI.Label(rect, textToWrite, textShadowStyle);
					
				 }
			 }
		 }
		GUI.Label(posRec, textToWrite, styleBig);
	}
				
	
	
	
	
	public override void  OnGUI (){
		


		// Uses integer division, so on a 480-wide screen the header starts at x 228; adViewYOffset
		// moves it down.
		writeHeaderTextWithOutline("info", new Rect(Screen.width / 2 - 12, adViewYOffset + 10, 410, 100));
		// The back button sits 3 units from the left and 42 from the bottom. Its label is drawn
		// after it so the text appears over the button image.
		if (GUI.Button(new Rect(3, Screen.height-42, 116, 39), "", customGuiStyleTitleScreenPlayButtonStyle )) {
			
			alreadyTriggeredSwitchToNextScene = true;
			globalGameController.goOneMenuScreenBack();
		}
		writeTextWithOutline("<- back", new Rect(16, Screen.height-33, 210, 100));
		
		
		// Example on a 480x320 screen: the changelog button spans x 120 to 246 and the feedback
		// button x 266 to 442, both starting at y 250.
		if (GUI.Button(new Rect(Screen.width / 2 - 120,Screen.height / 2 + 90 ,126, 39), "", customGuiStyleTitleScreenPlayButtonStyle )) {
			
			alreadyTriggeredSwitchToNextScene = true;
			globalGameController.SetApplicationState(ApplicationState.inChangelogMenuMenu);
		}
		writeTextWithOutline("changelog", new Rect(Screen.width / 2 - 107, Screen.height / 2 + 100, 210, 100));
		
		if (GUI.Button(new Rect(Screen.width / 2 + 26,Screen.height / 2 + 90 ,176, 39), "", customGuiStyleTitleScreenPlayButtonStyle )) {
			
			alreadyTriggeredSwitchToNextScene = true;
			// Opens the platform mail client with a prefilled subject; spaces in the subject are
			// written as %20, since mail URLs do not read '+' as a space.
			Application.OpenURL("mailto:support@studio.example?subject=stuntmanbob%20cannonbal%20editor");
		}
		writeTextWithOutline("send feedback", new Rect(Screen.width / 2 + 41, Screen.height / 2 + 100, 220, 100));
	}
	
	

	
	/// <summary>
	/// Hides the model without a null check, then runs the base hiding.
	/// </summary>
	public override void HideAssets (){
		globalGameController.menuBobModelGO.SetActiveRecursively(false);
		base.HideAssets();
	}
	
	
}
