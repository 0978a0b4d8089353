/*
 * Shows the level selection screen. OnEnable resets the current level to 1 and registers the
 * screen with the game controller. Start sizes the back button and has the StandardGUI component
 * on listScrollerGO build the level selection list. OnGUI draws only the Back button, which plays
 * a sound, returns to the previous menu screen and deactivates this object tree. The index and
 * label can be cycled through the game controller's highscore-mode list, but no scores are fetched
 * here.
 */
using UnityEngine;

[System.Serializable]
public class MenuLevelSelectionList : MenuScreenBaseClass {
	
	public StandardGUI guiController;
	
	
	
	
	
	
	public void OnEnable(){
		alreadyTriggeredSwitchToNextScene = false;
		
	
		if(!globalGameController)
			globalGameController = GameController.GetInstance();
		if(globalGameController){
			// Each time the screen is shown, the current level starts again at 1.
			globalGameController.currentLevel = 1;
			globalGameController.hidePreviousMenuScreen();
			globalGameController.currentMenuController = this;			
		}
	}
	
	private Rect backButtonRect = new Rect(3, 284, 116, 50);
	
	/// <summary>
	/// Draws 8 white copies offset by 2 pixels, then the text in buttonTextColor on top. The white
	/// style is a copy, so systemmessagefont keeps its own colour.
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
	   
		GUI.Label(posRec, textToWrite, buttonTextColor);
	}
	
	public GUIStyle style;
	public Texture textureLabelLoading;
	
	public AudioSource audioSource;
	
	public GUIStyle buttonTextColor;
	
	public GUIStyle systemmessagefont;
	public Texture backToMainMenuTexture;
	
	public GUIStyle customGuiStyleIphoneLeftArrowButtonStyle;
	public GUIStyle customGuiStyleIphoneRightArrowButtonStyle;
	
	public Texture iphoneGUITopBarBgHorizontal;
	public Texture iphoneGUIMenuBarBgHorizontal;
	
	public Rect MultiplyRectBy( Rect myRect, float factor ){
		myRect.x = myRect.x * factor;
		myRect.y = myRect.y * factor;
		myRect.width = myRect.width * factor;
		myRect.height = myRect.height * factor;
		return myRect;
	}
	
	
	
	public void Start () {
		// Doubles the button on a 960-pixel width or when Blackbox.retinaDevice is set.
		if( Screen.width == 960 || Blackbox.retinaDevice){
			backButtonRect = MultiplyRectBy(backButtonRect, 2);
		}
		
		// This is only the starting position; OnGUI recomputes y every frame without the +4.
		backButtonRect.y = Screen.height - backButtonRect.height  + 4 ;
		
		if(!globalGameController)
			globalGameController = GameController.GetInstance();
			
		
		alreadyTriggeredSwitchToNextScene = false;
		// Fails here if the scroller object has no StandardGUI, whose level list is the scroller that
		// is initialized below.
		listScrollerScript = listScrollerGO.GetComponent("StandardGUI") as StandardGUI;
	if(!globalGameController)
			globalGameController = GameController.GetInstance();
		
		var gameMode = globalGameController.chosenGameMode;
		// Here offsetAtGameModeWithName holds the mode's label name, not its highscore id.
		offsetAtGameModeWithName = gameMode.challengeModeLabelName;
		
		currentLyShownListIndex = 0;
		listScrollerScript.initializeLevelSelectionListMenu();
	}
	
	public GameObject listScrollerGO;
	public StandardGUI listScrollerScript;
	
	private GameController globalGameController;
	
	public int currentLyShownListIndex = 0;
	public string offsetAtGameModeWithName;
	
	
	public GUIStyle customGuiStyleTitleScreenPlayButtonStyle;
	
	/// <summary>
	/// Wraps the same way as the highscore screen, for example from the last index back to 0, but
	/// only the index, the scroller flag and the label change.
	/// </summary>
	public void triggerSwitchToNextList(){
		currentLyShownListIndex+=1;

		
		if(currentLyShownListIndex > globalGameController.infoItemsOfModesWithHSListList.length-1 ){
			currentLyShownListIndex = 0;
		}
		GameMode tmpGameMode = globalGameController.infoItemsOfModesWithHSListList[currentLyShownListIndex] as GameMode;
		listScrollerScript.initialized = false;
		offsetAtGameModeWithName = tmpGameMode.challengeModeLabelName;
	}
	
	public void triggerSwitchToPreviousList(){
		currentLyShownListIndex-=1;

		
		if(currentLyShownListIndex < 0){
			currentLyShownListIndex = globalGameController.infoItemsOfModesWithHSListList.length-1;
		}
		GameMode tmpGameMode = globalGameController.infoItemsOfModesWithHSListList[currentLyShownListIndex] as GameMode;
		listScrollerScript.initialized = false;
		offsetAtGameModeWithName = tmpGameMode.challengeModeLabelName;
	}
	/// <summary>
	/// Holds the last outline rect drawn by writeHeaderTextWithOutline; after a call it is posRec
	/// moved by (2, 2).
	/// </summary>
	public Rect posRecOutline;
	
	public GUIStyle styleBig;
	public GUIStyle systemmessagefontBig;
	public int adViewYOffset;
	
	public void writeHeaderTextWithOutline(string textToWrite, Rect posRec){
		var outlineSize  = 2;
		
		GUIStyle whiteStyle2 = new GUIStyle(systemmessagefontBig);
		whiteStyle2.normal.textColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		for(var x=-outlineSize; x<=(outlineSize); x+=2){
	    	for(var y=-outlineSize; y<=(outlineSize); y+=2){
	        	if(x!=0 || y!=0){
	        		posRecOutline = new Rect(posRec.x + x, posRec.y + y, posRec.width, posRec.height);
		           	GUI.Label(posRecOutline, textToWrite, whiteStyle2);
	            }
	        }
	   }
	   
		GUI.Label(posRec, textToWrite, styleBig);
	}
	
	public override void OnGUI () {	
		if (!gameObject.active){
			return;
		}
		
		if (!enabled)
			return;

			
		GUI.skin = GUI.skin = guiController.mySkin;
		GUI.depth = 1;
		
		// Alpha is set to 0.97, then 0.5, then 1, so only the final 1 is in force when the button
		// is drawn.
		var tmpTransparencity  = 0.97f;
		var myColorField = GUI.color;
		myColorField.a = tmpTransparencity;
		GUI.color = myColorField;

		tmpTransparencity  = 0.5f;
		myColorField = GUI.color;
		myColorField.a = tmpTransparencity;
		GUI.color = myColorField;
		
		var trueTransparencity  = 1;
		myColorField = GUI.color;
		myColorField.a = trueTransparencity;
		GUI.color = myColorField;
		
		myColorField = GUI.color;
		myColorField.a = trueTransparencity;
		GUI.color = myColorField;
		// Recomputed each frame so the button follows the screen height: at 640 with the doubled
		// height of 100 it sits at 540.
		backButtonRect.y = Screen.height - backButtonRect.height;
		
		if ( GUI.Button (new Rect(backButtonRect.x,backButtonRect.y, backButtonRect.width, backButtonRect.height), "Back")){
			if (!alreadyTriggeredSwitchToNextScene ){			
				AudioController.inst.PlaySound(1);
				alreadyTriggeredSwitchToNextScene = true;	
				globalGameController.goOneMenuScreenBack();
				// After navigating back, the whole screen's object tree is switched off.
				gameObject.SetActiveRecursively(false);
			}			
		} 
	}
	
	/// <summary>
	/// Ignores resultArray and rebuilds the level list from the scroller's own data.
	/// </summary>
	public void onHighscoreResultsArrived(UnityScript.Lang.Array resultArray) {
		if(listScrollerScript){
			listScrollerScript.initializeLevelSelectionListMenu();
		}
	}
}
