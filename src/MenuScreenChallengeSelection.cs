/*
 * Draws the challenge selection menu as an immediate-mode GUI: a grid of two rows of five image
 * buttons, each with an outlined label underneath. The first four buttons pick the cannonball,
 * kite, playground or level-editor mode through the shared GameController, and the other six draw
 * a lock image over themselves. While Blackbox.geklautesSpiel is true, the kite, playground and
 * locked buttons open the buy-full-game menu instead. OnEnable hides the previous screen and
 * registers this one as the controller's current menu. Once a press has started a switch, the
 * alreadyTriggeredSwitchToNextScene flag makes later presses do nothing until OnEnable clears it
 * again.
 */
using UnityEngine;

[System.Serializable]
public class MenuScreenChallengeSelection : MenuScreenBaseClass
{

	/// <summary>
	/// Matrix applied to GUI.matrix on every OnGUI call; it starts as identity and takes the kit's
	/// matrix whenever the kit holds a non-identity one and has not disabled external rotation
	/// updates.
	/// </summary>
	[HideInInspector]
	public Matrix4x4 guiMatrixExternal = Matrix4x4.identity;

	public		 StandardGUI		guiKit;
	public GameObject bobModelGO;
	public GUIStyle style;
	public GUIStyle systemmessagefont;	
	public GUIStyle styleBig;
	public GUIStyle systemmessagefontBig;
	
	/// <summary>
	/// Only the 2 rows and 5 columns set here decide how many buttons are drawn; OnGUI overwrites
	/// item size, spacing and offsets on every call.
	/// </summary>
	int gridRowCount = 2;
	int gridColumnCount = 5;
	int gridItemWidth = 55;
	int gridItemHeight = 55;
	int gridOffsetX = 127;
	int gridOffsetY;
	int gridItemXSpacing = 5;
	
	
	
	/// <summary>
	/// Column and row counters for the grid loops in OnGUI, which reset them to 0 each time.
	/// </summary>
	int countVar;
	int countVar2;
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
	/// <summary>
	/// Indexed 0 to 9 by the grid loop, so it needs at least ten entries or OnGUI throws.
	/// </summary>
	public Texture[] texturesIphoneStyleSelectionButtons;
	
	public Texture textureLabelLoading;
	
	private GameController globalGameController;
	public AudioSource audioSource;
	
	/// <summary>
	/// With useGUILayout off, Unity skips the layout pass for OnGUI; every control here is placed
	/// with an explicit Rect.
	/// </summary>
	public override void  Awake (){
		if (!globalGameController) globalGameController = GameController.GetInstance();
		useGUILayout = false;
	}
	
	/// <summary>
	/// Takes the AudioSource from the controller's object for the click sound played in OnGUI, and
	/// clears the controller's loading flag.
	/// </summary>
	public override void  Start (){
		if (!globalGameController) globalGameController = GameController.GetInstance();
		if (globalGameController) {
			audioSource = globalGameController.GetComponent(typeof(AudioSource)) as AudioSource;
			globalGameController.shouldShowLoadingTexture = false;
		}
	}
	
	public override void  OnEnable (){
		if (!globalGameController) globalGameController = GameController.GetInstance();
		if (globalGameController) {
			globalGameController.hidePreviousMenuScreen();
			globalGameController.currentMenuController = this;
			
		}
		
		// The 3D model is shown only when the controller has one and the previous screen was
		// neither the pause menu nor none.
		if (globalGameController && globalGameController.getPreviousMenuScreen() != MenuScreen.pauseMenu && globalGameController.getPreviousMenuScreen() != MenuScreen.none && globalGameController.menuBobModelGO) {
			
			globalGameController.menuBobModelGO.SetActiveRecursively(true);
		}
		
		// Cleared so that a press on the newly shown grid can start a switch again.
		alreadyTriggeredSwitchToNextScene = false;
	}

	
	/// <summary>
	/// Draws the text 24 times, at every whole offset from -2 to 2 on both axes except the centre,
	/// in a copy of systemmessagefontBig tinted white at 35% alpha, then once on top in styleBig to
	/// form a soft glow.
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
	
	
	/// <summary>
	/// Offsets step by 2 from -2 to 2, so the text is drawn in opaque white at the 8 positions
	/// around the centre before the final pass in style.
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
	/// With glowSize 1 and step 2, the offsets are only -1 and 1, so four diagonal shadows in 35%
	/// black are drawn. The final label forces the shared sub-label style's text colour to white,
	/// which changes that style for any other user.
	/// </summary>
	public override void  writeSmallTextWithOutline ( string textToWrite ,   Rect posRec  ){
		float glowSize = 1;
		var textShadowStyle = new GUIStyle(customGuiStyleChallengeSelectionButtonSubLabelStyle);
		Color c = Color.black;
		c.a = .35f;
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
		customGuiStyleChallengeSelectionButtonSubLabelStyle.normal.textColor = Color.white;
		GUI.Label(posRec, textToWrite, customGuiStyleChallengeSelectionButtonSubLabelStyle);
		customGuiStyleChallengeSelectionButtonSubLabelStyle.normal.textColor = Color.white;
	}
	
	/// <summary>
	/// Empty here, so the calls to drawLoadingText in OnGUI draw nothing from this class.
	/// </summary>
	public override void  drawLoadingText (){
	}

	
	
	/// <summary>
	/// Loads the scene by name; it has to be included in the build for this to succeed.
	/// </summary>
	public override void  switchToStart (){
		Application.LoadLevel("_backToEmptyScene");
	}
	
	
	
	
	public override void  OnGUI (){
		if (!this.gameObject.active) {
			
			return;
		}
		if (!this.enabled) {
			
			return;
		}
		

		
		// update gui matrix only once and only when matrix kit and game exist
		if (guiKit.guiMatrixExternal != null)
			if (!guiKit.disableExternalScriptGUIRotationUpdate)
		{
			// can happen once, if default matrix is in use
			if (guiKit.guiMatrixExternal!=Matrix4x4.identity)
				guiMatrixExternal = guiKit.guiMatrixExternal;
		
		} else {
			// runtime update
			GUI.matrix = guiMatrixExternal;
		}
		// The stored matrix is applied here whatever the branch above did, so every control below
		// is placed in that matrix's space.
		GUI.matrix = guiMatrixExternal;
		GUI.skin = defaultKeyboardButtonSkin;
		
		if (Screen.width > 480){
			gridItemWidth = 64;
			gridItemHeight = 64;
		} else {
			gridItemWidth = 64;
			gridItemHeight = 64;
		}
		
			
		// With 64-unit items, columns sit 76 units apart and rows 100 apart, starting at (-140,
		// -75). Example: button 7 (row 1, column 2) lands at x = -140 + 2 * 76 = 12, y = -75 + 100
		// = 25.
		gridItemXSpacing = 12;
		var vertOffsetBetweenStuff = 36;
		
			gridOffsetX = -140;
			gridOffsetY = -75;
			
			// Incremented before use, so the index runs 0 to 9 in row-major order: index = row * 5
			// + column.
			var itemCounter = -1;
			
			for ( countVar2 = 0;countVar2 < gridRowCount;countVar2++) {
				for ( countVar = 0;countVar < gridColumnCount;countVar++) {
					itemCounter++;
					
					// GUI.Button is evaluated before the flag check, so the button is still drawn
					// after a switch has started; only its press is ignored.
					if (GUI.Button(new Rect(gridOffsetX + countVar * (gridItemWidth + gridItemXSpacing), gridOffsetY + countVar2 * (gridItemHeight + vertOffsetBetweenStuff), gridItemWidth, gridItemHeight), texturesIphoneStyleSelectionButtons[itemCounter], customGuiStyleIphoneButtonStyle) && !alreadyTriggeredSwitchToNextScene) {
						
						// Indexes 0 to 3 are the playable entries; the sound plays and the flag is
						// set before branching, so even a redirect to the buy menu blocks further
						// presses.
						if (itemCounter <= 3) {
							
							audioSource.Play();
							alreadyTriggeredSwitchToNextScene = true;
							
 							// Raised so the end of OnGUI keeps calling drawLoadingText on later
 							// frames.
 							shouldShowLoadingTexture = true;
							drawLoadingText();
							
							if (itemCounter < 3 ) {
								
								
								// Cannonball stays available under Blackbox.geklautesSpiel and
								// starts at once in that case. When the flag is false, index 0
								// reaches the else branch below, which starts the chosen mode.
								if (itemCounter == 0) {
									Blackbox.inLevelEditor = false;
									globalGameController.SetChosenChallengeMode("cannonball");
									if (Blackbox.geklautesSpiel == true) globalGameController.switchToChosenChallengeMode();
								}
								// Kite and playground are sent to the buy-full-game menu while
								// Blackbox.geklautesSpiel is true.
								if (Blackbox.geklautesSpiel == true && itemCounter > 0) {
								
									audioSource.Play();
									alreadyTriggeredSwitchToNextScene = true;
									globalGameController.SetApplicationState(ApplicationState.inBuyFullGameMenu);
								
								} else {
									if (itemCounter == 1) {
										Blackbox.inLevelEditor = false;
										globalGameController.SetChosenChallengeMode("kite");
									} 
									// Playground also clears the pause menu's editor-mode flag
									// before its mode is chosen.
									if (itemCounter == 2) {
										globalGameController.guiPauseMenuScript.isInEditorMode = false;
										
										Blackbox.inLevelEditor = false;
										globalGameController.SetChosenChallengeMode("playground");
									} 
									globalGameController.switchToChosenChallengeMode();
								}
								
								
								
							} else if (itemCounter == 3) {

								
								// The editor entry is not gated by Blackbox.geklautesSpiel. It
								// unpauses, marks the editor as active and takes the
								// levelEditorCannonball entry from the controller's mode table;
								// the as cast yields null if that entry is missing or is not a
								// GameMode.
								globalGameController.setPause(false);

								Blackbox.inLevelEditor = true;
								globalGameController.chosenGameMode = (globalGameController.challengeModesInfoHashList["levelEditorCannonball"] as GameMode);
								globalGameController.setPause(false);
								globalGameController.switchToEditor();

							}
						
						} else {
								// Locked buttons 4 to 9 react only while Blackbox.geklautesSpiel
								// is true; otherwise a press does nothing and leaves the trigger
								// flag clear.
								if (Blackbox.geklautesSpiel == true) {
								
									audioSource.Play();
									alreadyTriggeredSwitchToNextScene = true;
									globalGameController.SetApplicationState(ApplicationState.inBuyFullGameMenu);
								
								}
						}	
						
					}
					
					// Drawn after the button and shifted 3 units right, so the lock covers buttons
					// 4 to 9.
					if (itemCounter > 3) GUI.DrawTexture(new Rect(gridOffsetX + countVar * (gridItemWidth + gridItemXSpacing) + 3, gridOffsetY + countVar2 * (gridItemHeight + vertOffsetBetweenStuff), 64, 64), textureLockImage);
					
				}
			}
			
			
			// Resets GUI.color to fully opaque before the labels are drawn.
			var alphaVar = 1.0f;
			Color origCol = GUI.color;
		  origCol.a = alphaVar;
		  GUI.color = origCol;
		  
		// The first row's labels sit 60 units below its top and the second row's 160 below, under
		// each button; the x offsets are fixed per label and not computed from the 76-unit column
		// pitch.
		writeSmallTextWithOutline("cannonball", new Rect(gridOffsetX - 5, gridOffsetY + 60, 160, 19));	
		writeSmallTextWithOutline("kite", new Rect(gridOffsetX + 95, gridOffsetY + 60, 100, 19));
		writeSmallTextWithOutline("playground", new Rect(gridOffsetX + 145, gridOffsetY + 60, 100, 19));
		writeSmallTextWithOutline("editor", new Rect(gridOffsetX + 240, gridOffsetY + 60, 100, 19));
		writeSmallTextWithOutline("?", new Rect(gridOffsetX + 330, gridOffsetY + 60, 100, 19));
		
		writeSmallTextWithOutline("?", new Rect(gridOffsetX + 25, gridOffsetY + 160, 100, 19));
		writeSmallTextWithOutline("?", new Rect(gridOffsetX + 110, gridOffsetY + 160, 100, 19));
		writeSmallTextWithOutline("?", new Rect(gridOffsetX + 180, gridOffsetY + 160, 100, 19));
		writeSmallTextWithOutline("?", new Rect(gridOffsetX + 255, gridOffsetY + 160, 100, 19));
		writeSmallTextWithOutline("?", new Rect(gridOffsetX + 330, gridOffsetY + 160, 100, 19));
			
			if (shouldShowLoadingTexture) {
				drawLoadingText();
			}

	}
	
	
	
	/// <summary>
	/// Hides the shared 3D model when the controller has one, then lets the base class hide the
	/// rest.
	/// </summary>
	public override void HideAssets (){
		if (globalGameController.menuBobModelGO) {
			
			globalGameController.menuBobModelGO.SetActiveRecursively(false);
		}
		base.HideAssets();
	}
	
}
