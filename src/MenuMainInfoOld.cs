/*
 * Shows an info screen with a fixed block of text, a back button, a changelog button and a
 * feedback button, and shows the menu model object while the screen is up. OnEnable registers the
 * screen with the game controller and activates that model. HideAssets deactivates the model again
 * before running the base class's hiding. Each button is drawn with an empty caption, and its text
 * is drawn separately on top with an outline.
 */
using UnityEngine;

[System.Serializable]
public class MenuMainInfoOld : MenuScreenBaseClass {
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
	
	public int adViewYOffset;
	
	public GUIStyle customGuiStyleTitleScreenPlayButtonStyle;
	public GUIStyle style;
	public GUIStyle systemmessagefont;
	public AudioSource audioSource;

	
	public void OnEnable(){
		alreadyTriggeredSwitchToNextScene = false;
	
		if(!globalGameController)
			globalGameController = GameController.GetInstance();
		if(globalGameController){
			globalGameController.hidePreviousMenuScreen();
			globalGameController.currentMenuController = this;
			// The model is switched on here and off again in HideAssets.
			globalGameController.menuBobModelGO.SetActiveRecursively(true);
		}
	}
	
	public void Awake(){
		bobModelRenderer  = bobModelGO.GetComponent<Renderer>();
		// Turning off useGUILayout skips Unity's GUILayout pass; OnGUI places everything with
		// fixed rects.
		useGUILayout  = false;
	}
		
	public void Start () {
		alreadyTriggeredSwitchToNextScene = false;
		
		if(!globalGameController)
			globalGameController = GameController.GetInstance();
	
		// The buttons reuse the game controller's AudioSource. OnGUI calls Play on it without a
		// null check, so that object must carry one.
		audioSource  = globalGameController.GetComponent<AudioSource>();
	}
	
	/// <summary>
	/// Draws 8 white copies offset by 2 pixels, then the text in style on top.
	/// </summary>
	public void writeTextWithOutline(string textToWrite, Rect posRec){
		var outlineSize  = 2;
		
		GUIStyle whiteStyle2 = new GUIStyle(systemmessagefont);
		whiteStyle2.normal.textColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		for(var x=-outlineSize; x<=(outlineSize); x+=2){
	    	for(var y=-outlineSize; y<=(outlineSize); y+=2){
	        	if(x!=0 || y!=0){
	        		var outlinePosRec = new Rect(posRec.x + x, posRec.y + y, posRec.width, posRec.height);
		           	GUI.Label(outlinePosRec, textToWrite, whiteStyle2);
		            }
		        }
		   }
	   
		GUI.Label(posRec, textToWrite, style);
	}
	
	public void writeHeaderTextWithOutline(string textToWrite, Rect posRec){
		var outlineSize  = 2;
		
		GUIStyle whiteStyle2 = new GUIStyle(systemmessagefontBig);
		whiteStyle2.normal.textColor = new Color(1.0f, 1.0f, 1.0f, 0.35f);
		// The step here is 1, so x and y each run from -2 to 2. That gives 5 × 5 positions minus
		// the centre, 24 copies at 35% white, forming a soft glow rather than a hard outline.
		for(var x=-outlineSize; x<=(outlineSize); x+=1){
	    	for(var y=-outlineSize; y<=(outlineSize); y+=1){
	        	if(x!=0 || y!=0){
	        		var outlinePosRec = new Rect(posRec.x + x, posRec.y + y, posRec.width, posRec.height);
		           	GUI.Label(outlinePosRec, textToWrite, whiteStyle2);
	            }
	        }
	   }
	   
		GUI.Label(posRec, textToWrite, styleBig);
	}
	
	public override void OnGUI () {	
		// adViewYOffset pushes the header down, so other content can sit above it.
		writeHeaderTextWithOutline("info", new Rect( Screen.width/2 - 12, 10 + adViewYOffset, 410, 100));
		
		// The back button sits at the bottom-left corner; its caption is drawn over it afterwards.
		if ( GUI.Button (new Rect(3,Screen.height - 42, 116, 39), "", customGuiStyleTitleScreenPlayButtonStyle)){
			audioSource.Play();
			alreadyTriggeredSwitchToNextScene = true;	
			globalGameController.goOneMenuScreenBack();
		} 
		writeTextWithOutline( "<- back", new Rect(16, Screen.height - 33, 210, 100));
		GUI.Label(new Rect( Screen.width/2 - 120, Screen.height/2-120, 356, 339), "Stuntman Bob is all about, well,  Bob who wants to become the greatest Stuntman of all time. Or die tryin. It gets updated regularly with new stunt modes, levels and other additions and improvements. Most recently i've turned it into a universal binary, now it runs on everything from iPod touch 1st gen to latest iPhone and iPad and on the newer devices it has some nicer visuals, so yeah, it has come a long way from the first basic toy version with only one mode and no levels i made as experiment to get into doing iPhone 3D stuff in 2008 :-) There�s still tons i'd like to add and improve so hope you have some fun with it, if so stay tuned for future updates, submit feedback and tell your friends about it. Thanks for playing.", customGuiGeneralUsageShimBgStyle);
		
		
		if ( GUI.Button (new Rect(Screen.width/2 - 120,Screen.height/2+90, 126,39), "", customGuiStyleTitleScreenPlayButtonStyle)){
			audioSource.Play();
			alreadyTriggeredSwitchToNextScene = true;	
			// Moves to the changelog screen through the game controller's application state.
			globalGameController.SetApplicationState(ApplicationState.inChangelogMenuMenu);
		} 
		writeTextWithOutline( "changelog", new Rect(Screen.width/2 - 107, Screen.height/2+90 + 10, 210, 100));
		
		if ( GUI.Button (new Rect(Screen.width/2 + 26,Screen.height/2+90, 176,39), "", customGuiStyleTitleScreenPlayButtonStyle)){
			audioSource.Play();
			alreadyTriggeredSwitchToNextScene = true;	
			// Opens a mail link with Application.OpenURL; apart from the flag, no state on this
			// screen changes.
			Application.OpenURL("mailto:support@gamestudio.example?subject=stuntmanbob%20cannonbal%20editor");
		} 
		writeTextWithOutline( "send feedback", new Rect(Screen.width/2 + 41, Screen.height/2+90 + 10, 220, 100));
	}
	
	/// <summary>
	/// The model is hidden first, then the base class collects this screen's objects.
	/// </summary>
	public override void HideAssets(){
		globalGameController.menuBobModelGO.SetActiveRecursively(false);
		
		base.HideAssets();
	}
}
