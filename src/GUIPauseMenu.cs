/*
 * Draws the in-game overlay with Unity's immediate-mode GUI: info and pause/play buttons at the
 * top right, an instructions panel, a mode-completed banner and a centred pause menu. OnGUI runs
 * on every GUI event. It recomputes the button column position, handles key and button input, and
 * calls drawPauseMenu only on the pauseMenu or none screen while Blackbox.gameStateGameIsPaused is
 * set. Start must run first: it scales the rects for retina or 960-pixel-wide screens and finds
 * the PauseController that OnGUI reads. DidPause copies a pause state into Blackbox and clears
 * alreadyTriggeredSwitchToNextScene, which otherwise blocks the menu buttons.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class GUIPauseMenu : MenuScreenBaseClass
{
	public GameObject	levelSelectionMenuGO;
	/// <summary>
	/// Deactivated together with all its children whenever the info, pause, play or continue action
	/// fires.
	/// </summary>
	public GameObject	menuScreenChallengeSelectionGO;

	public StandardGUI guiController;
	/// <summary>
	/// When set, OnGUI draws the mode-completed banner on every pass while the game is not paused.
	/// </summary>
	[HideInInspector] public	bool		shouldShowModeCompletedGUI;
	public Texture2D					labelHeaderAllLevelsWon;
	/// <summary>
	/// Anchor of the pause menu column. OnGUI recomputes x and y on every pass and drawPauseMenu
	/// overwrites y again, so only the width and height keep their values: 275 by 50, or 550 by 100
	/// once Start doubles them.
	/// </summary>
	private	Rect						menuItemsRect					= new Rect(140,90,275,50);
	private			int					gridColumnCount					= 1; 
	private 		int 				gridRowCount					= 4;
	/// <summary>
	/// Serves as both the horizontal and the vertical gap. drawPauseMenu changes it from 7 to 3
	/// after computing its first y, so later passes use 3.
	/// </summary>
	private			int					gridItemXSpacing				= 7;
	/// <summary>
	/// Info button icon: closeButtonTexture while the instructions panel is open, infoButtonTexture
	/// otherwise.
	/// </summary>
	private Texture2D					targetTexture;
	private Rect						pauseButtonRect					= new Rect(196,	-2,		55,49);
	/// <summary>
	/// Its bottom edge plus 130 is the highest y at which OnGUI lets the menu column start.
	/// </summary>
	private Rect						topBarRect						= new Rect(0,0, 1024, 46);
	private Rect						bottomBarRect					= new Rect(0,436,1024, 46);
	public Texture						iphoneGUITopBarBgHorizontal;
	public Texture						iphoneGUIMenuBarBgHorizontal;
	private		GameController			globalGameController;
	
	[NonSerialized] private static GUIPauseMenu instance;
	
	public	bool					isInEditorMode;

	public GUISkin					defaultKeyboardButtonSkin;
	public GUIStyle					customGuiStyleTitleScreenPlayButtonStyle;
	public GUIStyle					customGuiStyleChallengeSelectionButtonSubLabelStyle;
	public GUIStyle					customGuiStyleIphoneButtonStyle;
	public GUIStyle					systemmessagefontRedLabel;
	public GUIStyle 				styleRedLabel;
	public		Texture				titleScreenBobTexture;
	public		Texture				textureMenuHeaderLabelLogo;
	public		Texture				textureTitlescreenNewsbarBg;
	
	private		PauseController 	pauseController;
	
	public 		AudioSource 		audioSource;
	
	public	Texture2D				pauseButtonTexture;
	public	Texture2D				infoButtonTexture;
	public	Texture2D				closeButtonTexture;
	public	Texture2D				playButtonTexture;
	/// <summary>
	/// Copied from menuItemsRect in Start after any doubling, so the centring uses the scaled size.
	/// </summary>
	float							gridItemWidth;
	float							gridItemHeight;
	int								screenWidth;
	int								screenHalfWidth;
	
	/// <summary>
	/// Registers this menu as the GameController's currentMenuController, looking the controller up
	/// only when none is cached.
	/// </summary>
	public override void OnEnable ()
	{
		if (!globalGameController) globalGameController = GameController.GetInstance();
		if (globalGameController) globalGameController.currentMenuController		= this;
	}
	
	/// <summary>
	/// Finds the scene's GUIPauseMenu on first use and caches it. Unity's overloaded bool test
	/// makes a destroyed cached instance count as missing. When none exists it logs an error and
	/// returns null.
	/// </summary>
	public static GUIPauseMenu GetInstance()
	{
		if (!instance) 
		{
			instance = (GUIPauseMenu) FindObjectOfType(typeof(GUIPauseMenu));
			if (!instance)
				Debug.LogError(("There needs to be one active GUIPauseMenu script on a GameObject in your scene."));
			return instance;
		} else {
			return instance;
		}
	}
	
	/// <summary>
	/// The Blackbox flag gates the red outline label and the pause menu. Clearing the scene-switch
	/// guard makes the menu buttons act again.
	/// </summary>
	public override void DidPause (bool paused)
	{
		alreadyTriggeredSwitchToNextScene	= false;
		Blackbox.gameStateGameIsPaused		= paused;
	}
	
	/// <summary>
	/// Scales all four fields. Rect is a struct, so the caller sees the change only through the
	/// return value. Example: (0,436,1024,46) by 2 gives (0,872,2048,92).
	/// </summary>
	public override Rect MultiplyRectBy (Rect myRect, float factor)
	{
		myRect.x 		= myRect.x		*factor;
		myRect.y 		= myRect.y		*factor;
		myRect.width 	= myRect.width	*factor;
		myRect.height 	= myRect.height	*factor;
		return myRect;
	}
	
	public override void Start ()
	{
		globalGameController				= GameController.GetInstance();
		targetTexture						= closeButtonTexture;
		menuItemsRect.x						= 80;
		pauseButtonRect.x					= Screen.width-(pauseButtonRect.width+1);
		// On a 960-wide or retina screen every layout rect is doubled. Example at 960: the pause
		// button becomes 110 wide and x = 960 - 115 + 10 = 855.
		if (Screen.width == 960 || Blackbox.retinaDevice)
		{
			menuItemsRect					= MultiplyRectBy(menuItemsRect,2);
			pauseButtonRect					= MultiplyRectBy(pauseButtonRect,2);
			pauseButtonRect.x				= Screen.width-(pauseButtonRect.width+5)+10;
			topBarRect						= MultiplyRectBy(topBarRect,2);
			bottomBarRect					= MultiplyRectBy(bottomBarRect,2);
		}
		
		// Runs after any doubling, so the bottom bar is pinned to the screen bottom using its
		// final height.
		bottomBarRect.y						= Screen.height-bottomBarRect.height;
		
		gridItemWidth						= menuItemsRect.width;
		gridItemHeight						= menuItemsRect.height;
		
		isInEditorMode						= false;
		useGUILayout						= false;
		if (!alreadyTriggeredSwitchToNextScene)
		{
			// OnGUI and drawPauseMenu read pauseController, so the scene needs one.
			pauseController = (PauseController) FindObjectOfType(typeof(PauseController));
			if (!pauseController){
				Debug.LogError(("GUIPauseMenu: There needs to be one active PauseController script on a GameObject in the scene."));
			}
		}
	}
	
	public override void getAudioSource ()
	{
		globalGameController	= GameController.GetInstance();
		// Takes the AudioSource from the GameController's own GameObject.
		audioSource				= (AudioSource) globalGameController.GetComponent (typeof(AudioSource));
	}
		
	/// <summary>
	/// With outlineSize 1, i and j run over -1, 0 and 1. Skipping the centre leaves 8 copies drawn
	/// one pixel out in the blue tint. The text is then drawn once more in white on top. Both
	/// passes use the skin's challengeSelectionButtonLabelStyle, and GUI.color ends as white.
	/// </summary>
	public override void writeTextWithOutlineBlueLabelVersion (string textToWrite , Rect posRec)
	{
		var outlineSize	= 1f;
		GUIStyle rotTxt	= new GUIStyle(systemmessagefontRedLabel);
		GUI.color		= new Color(0.1137f,0.45098f,0.77254f,1f);
		
		for (int i = (int) -outlineSize; i <= outlineSize; i++)
		{
			for (int j = (int) -outlineSize; j <= outlineSize; j++)
			{
				if (i == 0 && j == 0) continue; 
				Rect posRecOutline = new Rect(posRec.x+i,posRec.y+j,posRec.width,posRec.height );
				GUI.Label( posRecOutline, textToWrite , GUI.skin.GetStyle("challengeSelectionButtonLabelStyle"));
			}
		}
		GUI.color = Color.white;
		GUI.Label( posRec, textToWrite , GUI.skin.GetStyle("challengeSelectionButtonLabelStyle"));
	}
	
	/// <summary>
	/// Draws only while Blackbox.gameStateGameIsPaused is set.
	/// </summary>
	public override void writeTextWithOutlineRedLabelVersion (String textToWrite , Rect posRec)
	{
		if (Blackbox.gameStateGameIsPaused)
		{
			var outlineSize		= 2f;
			GUIStyle rotTxtWhite	= new GUIStyle(systemmessagefontRedLabel);
			rotTxtWhite.normal.textColor	= new Color(1,1,1,1);
			GUIStyle rotTxt	= new GUIStyle(systemmessagefontRedLabel);
			rotTxt.normal.textColor			= new Color(0,0,0,1);
			for (int i = (int) -outlineSize; i <= outlineSize*2; i+=2)
			{
				for (int j = (int) -outlineSize; j <= outlineSize*2; j+=2)
				{
					if (i == 0 && j == 0) continue; 
					Rect posRecOutline = new Rect(posRec.x+i,posRec.y+j,posRec.width,posRec.height );
				}
			}
			// Steps of 2 from -2 to 2 give offsets -2, 0 and 2 on each axis, so 8 outline copies
			// are drawn 2 pixels out in the current GUI.color.
			for (int i = (int) -outlineSize; i <= outlineSize; i+=2)
			{
				for (int j = (int) -outlineSize; j <= outlineSize; j+=2)
				{
					if (i == 0 && j == 0) continue; 
					Rect posRecOutline = new Rect(posRec.x+i,posRec.y+j,posRec.width,posRec.height );
					GUI.Label( posRecOutline, textToWrite , GUI.skin.GetStyle("challengeSelectionButtonLabelStyle"));
				}
			}
			// The centre text is drawn in black, and the colour is reset to white for later GUI
			// calls.
			GUI.color = Color.black;
			GUI.Label( posRec, textToWrite , GUI.skin.GetStyle("challengeSelectionButtonLabelStyle"));
			GUI.color = Color.white;
		}
	}
	
	/// <summary>
	/// Draws the text once with the skin's LargeLabel style and leaves GUI.color white.
	/// </summary>
	public override void writeHeaderTextWithOutline (string textToWrite , Rect posRec)
	{
		var outlineSize		= 2f;
		GUI.Label( posRec, textToWrite, GUI.skin.GetStyle("LargeLabel"));
		GUI.color		= Color.white;
	}
	
		
	public override void OnGUI ()
	{
		GUI.skin	= Blackbox.defaultGUISkin;
		// Centres the column. Example on a 1024 by 768 screen with 275 by 50 items and spacing 7:
		// x = 512 - 282/2 = 371 and y = 384 - (4*57)/2 = 270. Screen.width/2 and Screen.height/2
		// are integer divisions.
		menuItemsRect.x			= Mathf.Floor(Screen.width/2-((gridColumnCount*(gridItemWidth+gridItemXSpacing))/2));
		menuItemsRect.y 		= Mathf.Floor(Screen.height/2-((gridRowCount*(gridItemHeight+gridItemXSpacing))/2));
		// Moves the column 30 pixels down, but never higher than 130 pixels below the top bar. In
		// the example that is max(300, 46+130) = 300.
		menuItemsRect.y			= Mathf.Max(menuItemsRect.y+30, topBarRect.y+topBarRect.height+130);
		
		if (!globalGameController) globalGameController	= GameController.GetInstance();

		string controlsDescriptionText;

		float infoButtonOffsetX	= 55;
		
		if (globalGameController.shouldShowPauseButton)
		{
			if (pauseController.paused)
			{
				float staticGuitextureAlphaOffset	=  .57f;
				Color tempColor						= GUI.color;
				tempColor.a							= staticGuitextureAlphaOffset;
				GUI.color							= tempColor;
				float instructionBoxAlphaOffset		= (1);
				tempColor							= GUI.color;
				tempColor.a							= instructionBoxAlphaOffset;
				GUI.color							= tempColor;
			} 
			
			// Draws the instructions panel. The box is drawn at (-1,-1) and (+1,+1) in black at
			// 0.125 alpha as a shadow, then in white at (110,100), sized Screen.width-160 by
			// Screen.height-110. The mode's smallInfoLabelText follows, then the control text with
			// black copies at -1 and +1 pixels under a white one.
			if (Blackbox.gameStateShouldShowInstructionMenu)
			{
				controlsDescriptionText = string.Empty;
				if (Blackbox.isRunningOnMobile) controlsDescriptionText = "\nResume game\n \n \nZoom in and out: pinch with two fingers";
				else controlsDescriptionText = "\nResume game\n \n\nZoom in and out: plus, minus on keypad or mousewheel" + "\nPause: Escape or P" + "\nInfo and Instructions: I, H";
				GUI.color														= Color.black;
				var staticGuitextureAlphaOffset									= .125f;
				Color tempColor													= GUI.color;
				tempColor.a														= staticGuitextureAlphaOffset;
				GUI.color														= tempColor;
				GUI.Box(new Rect(110-1,100-1, Screen.width-160, Screen.height-110), "Instructions\n\n" + globalGameController.chosenGameMode.infoLabelText + "\n\n", GUI.skin.GetStyle("InstructionsInfoPanelBg"));
				GUI.Box(new Rect(110+1,100+1, Screen.width-160, Screen.height-110), "Instructions\n\n" + globalGameController.chosenGameMode.infoLabelText + "\n\n", GUI.skin.GetStyle("InstructionsInfoPanelBg"));
				var colTextureStaticgui				= 1f;
				Color tempColorT					= GUI.color;
				tempColorT.a						= colTextureStaticgui;
				GUI.color							= tempColorT;
				GUI.color							= Color.white;
				GUI.Box(new Rect(110, 100, Screen.width-160, Screen.height-110), "Instructions\n\n" + globalGameController.chosenGameMode.infoLabelText + "\n\n", GUI.skin.GetStyle("InstructionsInfoPanelBg"));
				GUI.Label(new Rect(Screen.width*.04f,Screen.height*.12f, Screen.width*.92f,Screen.height*.8f), globalGameController.chosenGameMode.smallInfoLabelText, GUI.skin.GetStyle("InstructionsInfoPanelControlsDescriptionLabel"));
				
				float transparancyOffset		= 0.25f;
				Color temptransparancyColor		= GUI.color;
				temptransparancyColor.a			= transparancyOffset;
				GUI.color						= temptransparancyColor;
				GUI.color = Color.black;
				GUI.Label(new Rect(Screen.width*.04f-1,Screen.height*.35f-1, Screen.width*.92f,Screen.height*.8f), controlsDescriptionText, GUI.skin.GetStyle("InstructionsInfoPanelControlsDescriptionLabel"));
				GUI.Label(new Rect(Screen.width*.04f+1,Screen.height*.35f+1, Screen.width*.92f,Screen.height*.8f), controlsDescriptionText, GUI.skin.GetStyle("InstructionsInfoPanelControlsDescriptionLabel"));
				var alphaOffset					= 1f;
				Color originalTempColor			= GUI.color;
				originalTempColor.a				= alphaOffset;
				GUI.color						= originalTempColor;
				GUI.color = Color.white;
				GUI.Label(new Rect(Screen.width*.04f,Screen.height*.35f, Screen.width*.92f,Screen.height*.8f), controlsDescriptionText, GUI.skin.GetStyle("InstructionsInfoPanelControlsDescriptionLabel"));
			}
			
			infoButtonOffsetX	= 55;
			// Places the info button one pause-button width to the left: 55 pixels, or 110 on
			// retina, where the button is 110 wide.
			if (Blackbox.retinaDevice) 					infoButtonOffsetX = 110;
			
			pauseButtonRect.x							= Screen.width-(pauseButtonRect.width);
			
			if (!pauseController.paused)
			{
				//bring up instructions
				if (Blackbox.gameStateShouldShowInstructionMenu) targetTexture = closeButtonTexture;
				else targetTexture = infoButtonTexture;

				// H, I, F1 or the button toggle the instructions panel. Opening it sets
				// Time.timeScale to 0 and closing sets it back to 1. Neither touches timeScale
				// when Blackbox already marks the game paused, so a real pause is not undone.
				if ( Input.GetKeyDown(KeyCode.H) || Input.GetKeyDown(KeyCode.I) || Input.GetKeyDown(KeyCode.F1) || GUI.Button(new Rect(pauseButtonRect.x-infoButtonOffsetX,pauseButtonRect.y, pauseButtonRect.width, pauseButtonRect.height), targetTexture))
				{
					Input.ResetInputAxes();
					AudioController.inst.PlaySound(1);
					Blackbox.gameStateShouldShowInstructionMenu = !Blackbox.gameStateShouldShowInstructionMenu;
					menuScreenChallengeSelectionGO.SetActiveRecursively(false);
					if (Blackbox.gameStateShouldShowInstructionMenu)
					{
						if (!Blackbox.gameStateGameIsPaused) Time.timeScale				= 0;
					}
					else
					{
						if (!Blackbox.gameStateGameIsPaused)	Time.timeScale			= 1;
					}
				}
			}
			
			if (!pauseController.paused)
			{
				if (shouldShowModeCompletedGUI) drawModeCompletedGUI();
				// The pause button is hidden while the instructions panel is open. P or the button
				// toggles pause through the GameController and ends score-submission keyboard
				// mode.
				if (!Blackbox.gameStateShouldShowInstructionMenu) if ( Input.GetKeyDown(KeyCode.P) || GUI.Button(new Rect(pauseButtonRect.x,pauseButtonRect.y, pauseButtonRect.width, pauseButtonRect.height), pauseButtonTexture))
				{
					AudioController.inst.PlaySound(1);
					globalGameController.inShowingKeyboardForScoreSubmitMode			= false;
					menuScreenChallengeSelectionGO.SetActiveRecursively(false);
					globalGameController.setPause(!pauseController.paused);
					
					if (menuScreenChallengeSelectionGO != null) menuScreenChallengeSelectionGO.SetActiveRecursively(false);
				}
			}
			else
			{
				// While paused, the same spot shows the play button. Resuming also closes the
				// instructions panel and hides the level selection menu.
				if (Input.GetKeyDown(KeyCode.P) || GUI.Button(new Rect(pauseButtonRect.x,pauseButtonRect.y, pauseButtonRect.width, pauseButtonRect.height), playButtonTexture))
				{
					levelSelectionMenuGO.SetActiveRecursively(false);
					AudioController.inst.PlaySound(1);
					menuScreenChallengeSelectionGO.SetActiveRecursively(false);
					Blackbox.gameStateShouldShowInstructionMenu					= false;
					globalGameController.setPause(!pauseController.paused);
				}
			}
		}
		
		// The pause menu appears only on the pause or no-menu screen, while Blackbox marks the
		// game paused and the instructions panel is closed.
		if ((globalGameController.currentMenuScreen == MenuScreen.pauseMenu || globalGameController.currentMenuScreen == MenuScreen.none) && Blackbox.gameStateGameIsPaused)
		{
			if (!Blackbox.gameStateShouldShowInstructionMenu)
			{
				screenWidth			= Screen.width;
				screenHalfWidth		= (int)(screenWidth*.5f);
				float	hsllt		= 0f;
				// hsllt moves the Paused header 35 pixels down in the lite version; otherwise the
				// header sits at y -60.
				if (globalGameController.isLiteVersion) hsllt = 35;

				if (Blackbox.retinaDevice)writeHeaderTextWithOutline("Paused", new Rect(Screen.width/2-60*3,-60+hsllt, 410,60));
				else writeHeaderTextWithOutline("Paused", new Rect(Screen.width/2 - 115*2f,-60+hsllt, 410,100));
				drawPauseMenu();
			}
		}
	}
	
	/// <summary>
	/// Draws the banner texture 256 by 64 at x = Screen.width/2 - 243, y 46, then calls
	/// showWheelchairBob. It then writes the blue-outlined message in a 450-wide rect centred at y
	/// 58.
	/// </summary>
	public override void drawModeCompletedGUI ()
	{
		GUI.DrawTexture(new Rect(Screen.width/2-(256*.5f)+3+-118,30-7+23, 256,64), labelHeaderAllLevelsWon, ScaleMode.StretchToFill, true,0);
		globalGameController.showWheelchairBob();
		Rect labelRecHsNameLabel 	= new Rect(Screen.width/2-225,58,450,50);

		writeTextWithOutlineBlueLabelVersion("you completed all challenges in this mode", labelRecHsNameLabel);
	}
	
	/// <summary>
	/// Lays the buttons out as one column: continue one slot above menuItemsRect.y, then select
	/// level, play different mode, quit and publish my score, and quit to main menu at 0 to 3 slots
	/// below it. Nothing is drawn once a scene switch has been triggered.
	/// </summary>
	public override void drawPauseMenu ()
	{
		screenWidth		= Screen.width;
		screenHalfWidth	= (int)(screenWidth*.5f);
		
		if (Blackbox.gameStateGameIsPaused)
		{
			if (!alreadyTriggeredSwitchToNextScene)
			{
				var hsllt = 0f;
				if (globalGameController.isLiteVersion) hsllt = 35;
			
				float guiTextureAlphaOffset = (1);
				Color tempColor = GUI.color;
				tempColor.a = guiTextureAlphaOffset;
				GUI.color = tempColor;
				float defaultGuiTextureAlphaOffset = (1);
				Color tempColorO = GUI.color;
				tempColorO.a = defaultGuiTextureAlphaOffset;
				GUI.color = tempColorO;

				// When Blackbox.inLevelEditor or Blackbox.geklautesSpiel is set, only play
				// different mode and quit to main menu remain.
				if (!Blackbox.inLevelEditor && !Blackbox.geklautesSpiel)
				{
					// Centres three slots. Example on a 768-high screen with spacing 3 and 50-high
					// items: 384 - (3*53)/2 = 304.5, floored to 304, so the buttons sit at 251,
					// 304, 357, 410 and 463.
					menuItemsRect.y = Mathf.Floor(Screen.height/2-((gridRowCount-(1))*(gridItemHeight+gridItemXSpacing))/2);
					gridItemXSpacing = 3;
					if (GUI.Button(new Rect(menuItemsRect.x,menuItemsRect.y-(menuItemsRect.height+gridItemXSpacing), menuItemsRect.width, menuItemsRect.height), "continue")) 
					{
						AudioController.inst.PlaySound(1);
						globalGameController.inShowingKeyboardForScoreSubmitMode			= false;
						menuScreenChallengeSelectionGO.SetActiveRecursively(false);
						globalGameController.setPause(!pauseController.paused);
						
						if (menuScreenChallengeSelectionGO != null) menuScreenChallengeSelectionGO.SetActiveRecursively(false);
					}
					// select level is shown only for level-based modes, and it keeps time frozen
					// while the level selection screen is up.
					if (globalGameController.chosenGameMode.isLevelBased)
					if (GUI.Button(new Rect(menuItemsRect.x,menuItemsRect.y, menuItemsRect.width, menuItemsRect.height), "select level"))
					{
							if (!alreadyTriggeredSwitchToNextScene)
							{
								globalGameController.hideAdmobView();
								globalGameController.alreadyTriggeredShowingAdmobview				= false;
								AudioController.inst.PlaySound(1);
								Time.timeScale						= 0;
								globalGameController.SetMenuScreen(MenuScreen.levelSelectionMenu, false);
								
							}
					}


					// Shown only when the mode allows score submission and the challenge score is
					// above 0.
					if (globalGameController.chosenGameMode.allowsScoreSubmit && globalGameController.totalScoreThisChallenge > 0)
					{
					if (GUI.Button(new Rect(menuItemsRect.x,menuItemsRect.y + 2*(menuItemsRect.height+gridItemXSpacing), menuItemsRect.width, menuItemsRect.height), "quit and publish my score")) 
					{
						AudioController.inst.PlaySound(1);
						if (!alreadyTriggeredSwitchToNextScene) 
						{ 
							globalGameController.hideAdmobView();
							globalGameController.alreadyTriggeredShowingAdmobview = false;
							// Unpauses both the PauseController and Blackbox but keeps
							// Time.timeScale at 0, so the game stays frozen behind the
							// score-submission keyboard.
							pauseController.setPause(false);
							Blackbox.gameStateGameIsPaused = false;
							Time.timeScale = 0;
							globalGameController.bringUpScoreSubmissionKeyboard();
						}
					}
					}
				}
				if (GUI.Button(new Rect(menuItemsRect.x, menuItemsRect.y + (menuItemsRect.height+gridItemXSpacing), menuItemsRect.width, menuItemsRect.height), "play different mode"))
				{
				
					if (!alreadyTriggeredSwitchToNextScene) 
					{
						AudioController.inst.PlaySound(1);
						globalGameController.hideAdmobView();
						globalGameController.alreadyTriggeredShowingAdmobview		= false;
						globalGameController.SetMenuScreen(MenuScreen.modeSelectionMenu, false);
					}
				}


				// Sets the guard before starting the GameController's quit coroutine. Later GUI
				// passes then draw no menu and cannot start the coroutine twice until DidPause
				// clears the guard.
				if (GUI.Button(new Rect(menuItemsRect.x, menuItemsRect.y + 3*(menuItemsRect.height+gridItemXSpacing), menuItemsRect.width, menuItemsRect.height), "quit to main menu")) 
				{
					if (!alreadyTriggeredSwitchToNextScene) 
					{ 								
						alreadyTriggeredSwitchToNextScene						= true;
						AudioController.inst.PlaySound(1);
						StartCoroutine(globalGameController.triggerQuitToMain());
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Coroutine that yields once, then starts FadeAndLoadLevel toward _backToEmptyScene with black
	/// and 0.25, then waits 0.55 seconds. The fade is started on the fade component, so it runs on
	/// that object rather than on this menu.
	/// </summary>
	public System.Collections.IEnumerator switchToStart ()
	{
		GUITexture pauseButton = (GUITexture) pauseController.gameObject.GetComponent(typeof(GUITexture));
		isInEditorMode				= false;
		yield return new WaitForSeconds(0);
		globalGameController.levelLoadFadeOnGUIBased.StartCoroutine(globalGameController.levelLoadFadeOnGUIBased.FadeAndLoadLevel("_backToEmptyScene", Color.black, .25f));
		yield return new WaitForSeconds(.55f);
	}

	
		public override void HideAssets ()
		{
		}
	
}
