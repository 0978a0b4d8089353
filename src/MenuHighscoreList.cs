/*
 * Draws a highscore screen for one game mode at a time and lets the player cycle through the modes
 * in the game controller's infoItemsOfModesWithHSListList. Start sizes the layout to the screen,
 * finds the chosen mode's position in that list and asks the highscore controller for its scores.
 * The arrow buttons in OnGUI move that position with wrap-around and request the new list. Results
 * and errors come in through the two methods at the end, which pass them on to the list scroller.
 * The flag alreadyTriggeredSwitchToNextScene keeps Continue from navigating twice, and the arrows
 * are hidden once it is set.
 */
using UnityEngine;

[System.Serializable]
public class MenuHighscoreList : MenuScreenBaseClass {
	
	public StandardGUI guiController;
	
	public void Awake(){
		globalGameController = GameController.GetInstance();
		
		alreadyTriggeredSwitchToNextScene = false;
		
		audioSource = globalGameController.GetComponent<AudioSource>();
	}
	
	public void OnEnable(){
		// Cleared each time the screen is shown, so Continue works again after the player comes
		// back to this screen.
		alreadyTriggeredSwitchToNextScene = false;
		
	
		if(!globalGameController)
			globalGameController = GameController.GetInstance();
		if(globalGameController){
			// The previous screen is hidden before this one registers itself as the current menu
			// controller.
			globalGameController.hidePreviousMenuScreen();
			globalGameController.currentMenuController = this;			
		}
	}
	
	/// <summary>
	/// These are base layout values. Start doubles them at a screen width of 960, then pins the
	/// back button and bottom bar to the bottom edge and the right arrow to the right edge.
	/// </summary>
	private Rect backButtonRect = new Rect(3, 284, 116, 50);
	private Rect topBarRect = new Rect(0, 0, 1024, 46);
	private Rect bottomBarRect = new Rect(0, 436, 1024, 46);
	
	private Rect leftArrowButtonRect = new Rect(0, 0, 60, 60);
	private Rect rightArrowButtonRect = new Rect(420, 0, 60, 60);
	
	public void writeTextWithOutline(string textToWrite, Rect posRec){
		var outlineSize  = 2;
		
		// With outlineSize 2 and a step of 2, x and y each take -2, 0 and 2. Skipping (0,0) leaves
		// 8 offset copies around the text, and the text is then drawn once more on top.
		for(var x=-outlineSize; x<=(outlineSize); x+=2){
	    	for(var y=-outlineSize; y<=(outlineSize); y+=2){
	        	if(x!=0 || y!=0){
	        		var outlinePosRec = new Rect(posRec.x + x, posRec.y + y, posRec.width, posRec.height);
		           	GUI.Label(outlinePosRec, textToWrite, GUI.skin.GetStyle("challengeSelectionButtonLabelStyle"));
	            }
	        }
	   }
	   
		// The centre copy is tinted red, and white is restored afterwards so later GUI calls are
		// not tinted.
		GUI.color = Color.red;
		GUI.Label(posRec, textToWrite, GUI.skin.GetStyle("challengeSelectionButtonLabelStyle"));
		GUI.color = Color.white;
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
	
	/// <summary>
	/// Rect is a struct, so the scaling is done on the parameter's copy and returned; the caller
	/// must assign the result.
	/// </summary>
	public Rect MultiplyRectBy( Rect myRect, float factor ){
		myRect.x = myRect.x * factor;
		myRect.y = myRect.y * factor;
		myRect.width = myRect.width * factor;
		myRect.height = myRect.height * factor;
		return myRect;
	}
	
	
	
	public void Start () {
		// Only an exact width of 960 doubles the layout; every other width keeps the base values.
		if( Screen.width == 960){
			backButtonRect = MultiplyRectBy(backButtonRect, 2);
			topBarRect = MultiplyRectBy(topBarRect, 2);
			bottomBarRect = MultiplyRectBy(bottomBarRect, 2);
			leftArrowButtonRect = MultiplyRectBy(leftArrowButtonRect, 2);
			rightArrowButtonRect = MultiplyRectBy(rightArrowButtonRect, 2);
		}	
		
		// The +4 lets the button run 4 pixels past the bottom edge: at a height of 640 with the
		// doubled height of 100, y is 544.
		backButtonRect.y = Screen.height - backButtonRect.height + 4;
		bottomBarRect.y = Screen.height - bottomBarRect.height;
		
		rightArrowButtonRect.x = Screen.width - rightArrowButtonRect.width;
		// Centres both arrows vertically on the top bar. Unscaled this is 46/2 - 60/2 = -7, so
		// they overhang the bar's top edge slightly.
		leftArrowButtonRect.y = topBarRect.height / 2 - rightArrowButtonRect.height/2;
		rightArrowButtonRect.y = topBarRect.height / 2 - rightArrowButtonRect.height/2;
		
		listScrollerScript = listScrollerGO.GetComponent("GeneralUsageGuiListScroller") as GeneralUsageGuiListScroller;
	if( listScrollerScript){
			listScrollerScript.hasErrorToShow = false;
		}	
		
		globalGameController.shouldShowLoadingTexture = false;
		
		var gameMode = globalGameController.chosenGameMode;
		offsetAtGameModeWithName = gameMode.hSListIdName;
		offsetAtGameModeLabelName = gameMode.challengeModeLabelName;
		
		// If the chosen mode is not in the list, the index stays 0 while the label and scores
		// still belong to the chosen mode. If several entries share the id, the last one wins.
		currentLyShownListIndex = 0;
		for(var i = 0; i < globalGameController.infoItemsOfModesWithHSListList.length; i++){
			GameMode currentGameMode = globalGameController.infoItemsOfModesWithHSListList[i] as GameMode;
			
			if(currentGameMode.hSListIdName == gameMode.hSListIdName){
				currentLyShownListIndex = i;
			}
		}
		// The fetch is started as a coroutine on the highscore controller, so it runs on that
		// object rather than on this screen.
		if(hsControllerScript){
			hsControllerScript.StartCoroutine(hsControllerScript.getScores(gameMode.hSListIdName));
		}
	}
	
	public GameObject listScrollerGO;
	public GeneralUsageGuiListScroller listScrollerScript;
	
	public HSController hsControllerScript;
	private GameController globalGameController;
	
	/// <summary>
	/// Position of the shown list inside the game controller's infoItemsOfModesWithHSListList.
	/// </summary>
	public int currentLyShownListIndex = 0;
	public string offsetAtGameModeWithName;
	private string offsetAtGameModeLabelName;
	
	public GUIStyle customGuiStyleTitleScreenPlayButtonStyle;
	
	/// <summary>
	/// With 3 lists, index 2 becomes 3, which is past the last index 2, so it wraps to 0. The
	/// scroller's initialized flag is then cleared, and the title and id are switched before the
	/// new scores are requested.
	/// </summary>
	public void triggerSwitchToNextList(){
		currentLyShownListIndex+=1;

		if(currentLyShownListIndex > globalGameController.infoItemsOfModesWithHSListList.length-1 ){
			currentLyShownListIndex = 0;
		}
		GameMode tmpGameMode = (GameMode)globalGameController.infoItemsOfModesWithHSListList[currentLyShownListIndex];
		listScrollerScript.initialized = false;
		offsetAtGameModeWithName = tmpGameMode.hSListIdName;
		offsetAtGameModeLabelName = tmpGameMode.challengeModeLabelName;

		hsControllerScript.StartCoroutine(hsControllerScript.getScores(offsetAtGameModeWithName));
	}
	
	/// <summary>
	/// Mirror of the next-list step: from 0 the index goes to -1 and wraps to the last index, which
	/// is 2 for three lists.
	/// </summary>
	public void triggerSwitchToPreviousList(){
		currentLyShownListIndex-=1;

		
		if(currentLyShownListIndex < 0){
			currentLyShownListIndex = globalGameController.infoItemsOfModesWithHSListList.length-1;
		}
		GameMode tmpGameMode = (GameMode)globalGameController.infoItemsOfModesWithHSListList[currentLyShownListIndex];
		listScrollerScript.initialized = false;
		offsetAtGameModeWithName = tmpGameMode.hSListIdName;
		offsetAtGameModeLabelName = tmpGameMode.challengeModeLabelName;
		hsControllerScript.StartCoroutine(hsControllerScript.getScores(offsetAtGameModeWithName));
	}
	
	/// <summary>
	/// With outlineSize 1 and a step of 2, x and y take only -1 and 1, so 4 diagonal copies are
	/// drawn in 35% black as a faint shadow. The style is copied so the skin's own style keeps its
	/// colour.
	/// </summary>
	public void writeSmallTextWithOutline(string textToWrite, Rect posRec){
		var outlineSize  = 1;
		
		GUIStyle transparentBlackLabelStyle = 
			new GUIStyle(GUI.skin.GetStyle("challengeSelectionButtonLabelStyle"));
		transparentBlackLabelStyle.normal.textColor  = new Color(0.0f, 0.0f, 0.0f, 0.35f);

		for(var x=-outlineSize; x<=(outlineSize); x+=2){
	    	for(var y=-outlineSize; y<=(outlineSize); y+=2){
	        	if(x!=0 || y!=0){
	        		var outlinePosRec = new Rect(posRec.x + x, posRec.y + y, posRec.width, posRec.height);
		          	GUI.Label(outlinePosRec, textToWrite, transparentBlackLabelStyle);
		            }
	        }
	   }
	   
		GUI.Label(posRec, textToWrite, GUI.skin.GetStyle("challengeSelectionButtonLabelStyle"));
	}
	
	public override void OnGUI () {	
		GUI.skin = GUI.skin = guiController.mySkin;

		
		// Both bars are drawn at 17% alpha, and alpha is set back to 1 before the text and
		// buttons.
		var tmpTransparencity  = 0.17f;
		var myColorField = GUI.color;
		myColorField.a = tmpTransparencity;
		GUI.color = myColorField;
		
		GUI.DrawTexture(new Rect(topBarRect.x, topBarRect.y, topBarRect.width, topBarRect.height), iphoneGUITopBarBgHorizontal, ScaleMode.StretchToFill, true, 0.0F);
		GUI.DrawTexture(new Rect(bottomBarRect.x, bottomBarRect.y, bottomBarRect.width, bottomBarRect.height), iphoneGUIMenuBarBgHorizontal, ScaleMode.StretchToFill, true, 0.0F);
	

		var trueTransparencity  = 1;
		var myColorFieldTrue = GUI.color;
		myColorFieldTrue.a = trueTransparencity;
		GUI.color = myColorFieldTrue;
		
		GUI.depth = 1;
	    // The subtitle sits 10 pixels left of the title and 22 pixels below it, both anchored 120
	    // pixels left of the screen centre.
	    writeSmallTextWithOutline( "" + offsetAtGameModeLabelName + " mode top 100", 
	    		new Rect(Screen.width/2 -120 -10, 25, 290, 30));
	    	writeTextWithOutline("highscores", 
    			new Rect(Screen.width/2 -120 , 3, 290, 30));

		if ( GUI.Button (new Rect(backButtonRect.x,backButtonRect.y, backButtonRect.width, backButtonRect.height), "Continue")){
			// The flag makes a second click, in this or a later frame, do nothing until OnEnable
			// clears it.
			if (!alreadyTriggeredSwitchToNextScene ){			
				if(audioSource){
					audioSource.Play();
				}
				alreadyTriggeredSwitchToNextScene = true;	
				globalGameController.goOneMenuScreenBack();
			}		
		} 
		
		// The arrows appear only when there is more than one list to cycle through, and not once
		// Continue has been pressed.
		if(globalGameController.infoItemsOfModesWithHSListList.length > 1  && currentLyShownListIndex >= 0){
			if ( !alreadyTriggeredSwitchToNextScene) {
				if (GUI.Button (
						leftArrowButtonRect, 
						"",
						customGuiStyleIphoneLeftArrowButtonStyle
					)){	
					if(audioSource){
						audioSource.Play();
					}
					triggerSwitchToPreviousList();
					}	
				
				if (GUI.Button (
						rightArrowButtonRect, 
						"",
						customGuiStyleIphoneRightArrowButtonStyle
					)){	
					if(audioSource){
						audioSource.Play();
					}
					triggerSwitchToNextList();
					}	
			}
		}
	}
	
	
	/// <summary>
	/// Passes the error text to the scroller, and does nothing if no scroller is set.
	/// </summary>
	public void onHighscoreResultsRetrievingError(string errorMessage) {
		if(listScrollerScript){
			listScrollerScript.showErrorMessage(errorMessage);
		}
	}
	
	/// <summary>
	/// Hands the received rows to the scroller to build the list, and does nothing if no scroller
	/// is set.
	/// </summary>
	public void onHighscoreResultsArrived(UnityScript.Lang.Array resultArray) {
		if(listScrollerScript){
			listScrollerScript.initialize(resultArray);
		}
	}
}
