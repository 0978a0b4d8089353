/*
 * Draws an immediate-mode menu that lays out the visible challenge modes as a grid of icon buttons
 * with outlined labels, plus a Back button and a "Modes" header. Start sizes the button tile to
 * the screen and derives the column and row counts from
 * Blackbox.amountOfModesShownInModeSelectionList. OnGUI then recomputes pixel offsets on every GUI
 * event and walks globalGameController.challengeModesInfoList, skipping entries whose
 * shouldShowInModeSelectionList is false. A click records the chosen mode on the shared
 * GameController and either switches to it or opens the buy-full-game state, then deactivates this
 * object. alreadyTriggeredSwitchToNextScene blocks a second click until OnEnable resets it.
 */
using Boo.Lang;
using UnityEngine;

[System.Serializable]
public class GUIChallengeSelectionMenuOld : MenuScreenBaseClass
{
	public StandardGUI guiController;
	/// <summary>
	/// Start overwrites x and y, and its width becomes both the width and height of every grid
	/// tile; backButtonRect keeps its x and size, while its y is re-anchored to the screen bottom.
	/// </summary>
	private Rect challengeSelectionButtonRect = new Rect(-145,-71,70,65);
	private Rect backButtonRect = new Rect(3,284,116,50);
	public GameObject bobModelGO;
	public GUIStyle style;
	public GUIStyle systemmessagefont ;
	public GUIStyle styleBig ;
	public GUIStyle systemmessagefontBig ;

	/// <summary>
	/// Kept as a float so Start's division by gridColumnCount yields a fraction for Mathf.Ceil to
	/// round up.
	/// </summary>
	private float gridItemCount=1;
	private int gridRowCount=2;
	/// <summary>
	/// Upper bound on columns; Start lowers it to the item count when fewer modes are shown.
	/// </summary>
	private float gridColumnCount=4;
	private int gridItemWidth=75;
	private int gridItemHeight=55;
	private int gridOffsetX=127;
	private int gridOffsetY;
	private int gridItemXSpacing=5;
	/// <summary>
	/// Column and row index of the current visible item while OnGUI draws the grid; both are reset
	/// on each OnGUI call.
	/// </summary>
	private int countVar;
	private int countVar2;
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
	public Texture textureLabelLoading;
	private GameController globalGameController ;

	public override void Awake (){
		if(!globalGameController){globalGameController=GameController.GetInstance();}
		// Turns off Unity's layout event pass for OnGUI, so only fixed-rect GUI calls may be used
		// here.
		useGUILayout = false;
	}

	/// <summary>
	/// Scales position and size alike, e.g. (3,284,116,50) times 2 gives (6,568,232,100). Rect is a
	/// struct, so callers must assign the returned value.
	/// </summary>
	public override Rect MultiplyRectBy (Rect myRect ,float factor)
	{
		myRect.x*=factor;
		myRect.y*=factor;
		myRect.width*=factor;
		myRect.height*=factor;
		return myRect;
	}

	public override void  Start (){
		if(!globalGameController)
		{
			globalGameController=GameController.GetInstance();
		}

		challengeSelectionButtonRect.x=80;
		// At 960 px width or on a retina device both rects double (tile 70x65 becomes 140x130);
		// narrower screens below 513 px only widen the tile to 75.
		if(Screen.width==960 || Blackbox.retinaDevice)
		{
			challengeSelectionButtonRect=MultiplyRectBy(challengeSelectionButtonRect,2);
			backButtonRect=MultiplyRectBy(backButtonRect,2)	;
		}
		
		else if(Screen.width<513 )
		{
			challengeSelectionButtonRect.width=75;
		}
		// Sets y to 4 px below flush with the bottom; OnGUI later sets it flush each frame.
		backButtonRect.y=Screen.height-backButtonRect.height+4;

		gridItemWidth=(int)challengeSelectionButtonRect.width;
		// Height also comes from the width, so tiles are square.
		gridItemHeight=(int)challengeSelectionButtonRect.width;

		//calculate number of rows and columns
		gridItemCount=Blackbox.amountOfModesShownInModeSelectionList;
		if(gridItemCount<=1)
		{
			gridRowCount=1;
			gridColumnCount=1;
		}
		else
		{
			gridColumnCount=Mathf.Min(gridColumnCount,gridItemCount);
			// Example: screen 480, tile 75, spacing 5, 4 columns gives 480/(6*80) = 1 row; with 6
			// items the next line raises it to ceil(6/4) = 2.
			gridRowCount=(int)(Screen.width/((gridColumnCount+2)*(gridItemWidth+gridItemXSpacing) ) );
			gridRowCount=(int)Mathf.Max(gridRowCount,Mathf.Ceil(gridItemCount/gridColumnCount));
		}
		Debug.Log("gridItemCount:"+gridItemCount+", gridColumnCount:"+gridColumnCount+", gridRowCount: "+gridRowCount);
		//now set the grid positions
		challengeSelectionButtonRect.x=Mathf.Floor((Screen.width/2)-(gridColumnCount*(gridItemWidth+gridItemXSpacing)/2));
		challengeSelectionButtonRect.y=Mathf.Floor(Screen.height/2-(gridRowCount*(gridItemHeight+gridItemXSpacing)/2));

		if(globalGameController)
		{
			globalGameController.shouldShowLoadingTexture=false;
		}
	}

	public override  void  OnEnable (){
		if(!globalGameController)
		{
			globalGameController=GameController.GetInstance();
		}
		if(globalGameController)
		{
			globalGameController.hidePreviousMenuScreen();
			globalGameController.currentMenuController=this;
		}

		// The menu Bob model is shown only when arriving from a screen other than the pause menu
		// or none.
		if(globalGameController && globalGameController.getPreviousMenuScreen()!=MenuScreen.pauseMenu && globalGameController.getPreviousMenuScreen()!=MenuScreen.none)
		{
			globalGameController.menuBobModelGO.SetActiveRecursively(true);
		}

		// Re-arms the grid buttons; otherwise a menu deactivated after a click would ignore input
		// when shown again.
		alreadyTriggeredSwitchToNextScene=false;
	}

	public override void writeHeaderTextWithOutline (string textToWrite ,Rect posRec){
		// Draws the text once in the skin's LargeLabel style, with no outline pass, then resets
		// GUI.color to white.
		GUI.Label(posRec,textToWrite,GUI.skin.GetStyle("LargeLabel"));
		GUI.color = Color.white;
	}

	public override void writeButtonLabelWithOutline (string textToWrite ,Rect posRec){
		// WRITE OUTLINE AROUND THE POSITION
		var fontOffset = 2;
		
		// Offsets -2..2 on both axes minus the center give 24 copies in the current GUI.color
		// before the red text is drawn on top.
		for(float x=-fontOffset; x <= fontOffset; x+=1){
			for(float y=-fontOffset; y <= fontOffset; y+=1){
				if(x!=0 || y!=0)
				{
					var oPos = new Rect(posRec.x+x,posRec.y+y,posRec.width,posRec.height);
					GUI.Label(oPos,  textToWrite, GUI.skin.GetStyle("challengeSelectionButtonLabelStyle"));
				}
			}
		}
		GUI.color = Color.red;
		GUI.Label(posRec,textToWrite,GUI.skin.GetStyle("challengeSelectionButtonLabelStyle"));
		GUI.color = Color.white;
	}

	public override void writeTextWithOutline (string textToWrite, Rect posRec){
		//WRITE TEXT OUTLINE AROUND THE POSITION
		var textOffset=2;
		
		// A fresh style copy is built on each call so recoloring it to white leaves
		// systemmessagefont untouched.
		GUIStyle textColor = new GUIStyle(systemmessagefont);
		textColor.normal.textColor = new Color(1,1,1,1);
		
		//WRITE OUTLINE COLOR
		for(int x=-textOffset; x <= textOffset; x+=2){
			for(int z = -textOffset; z <= textOffset; z+=2){
				if(x!=0 || z!=0){
					var oPosOut = new Rect(posRec.x+x,posRec.y+z,posRec.width, posRec.height);
					GUI.Label(oPosOut, textToWrite, textColor);
				}
			}
		}
		
		//WRITE TEXT ITSELF
		GUI.Label(posRec,textToWrite,style);
		
	}

	public override void writeSmallTextWithOutline (string textToWrite, Rect posRec){
		//WRITE BLACK TEXT OUTLINE AROUND THE POSITION
		var textOffset=1;
		
		if(Blackbox.retinaDevice)
		{
			// posRec is a copy, so this 60 px retina shift does not affect the caller's rect.
			posRec.x+=60;
		}
		
		GUIStyle textColor = new GUIStyle(GUI.skin.GetStyle("challengeSelectionButtonLabelStyle"));
		textColor.normal.textColor = new Color(0,0,0,.35f);
		
		//WRITE OUTLINE COLOR
		for(int x=-textOffset; x <= textOffset; x+=2){
			for(int z = -textOffset; z <= textOffset; z+=2){
				if(x!=0 || z!=0){
					var oPosOut = new Rect(posRec.x+x,posRec.y+z,posRec.width, posRec.height);
					GUI.Label(oPosOut, textToWrite, textColor);
				}
			}
		}
		
		//WRITE TEXT ITSELF
		GUI.Label(posRec,textToWrite,GUI.skin.GetStyle("challengeSelectionButtonLabelStyle"));
	}

	public override void drawLoadingText (){
	}

	public override  void  switchToStart (){
		Application.LoadLevel("_backToEmptyScene");
	}

	public override void OnGUI (){
		var orientationAndSoundWorks = true;
		// OnGUI can still be called on this component, so drawing stops here once the object or
		// component is inactive.
		if(!gameObject.active) return;
		if(!enabled) return;
		if(Screen.width>480)
		{
			generalUsageRect.width=1093;
			generalUsageRect.height=1230;
		}
		else
		{
			generalUsageRect.width=512;
			generalUsageRect.height=512;
		}

		GUI.skin = GUI.skin = guiController.mySkin;

		//setting grid columns and rows
		gridItemXSpacing=12;
		int requiredHeightOffset;
		// Vertical gap added under each row, leaving room for the label drawn beneath each tile.
		if(Screen.width<960 && !Blackbox.retinaDevice)
		{
			requiredHeightOffset=26;
		}
		else
		{
			requiredHeightOffset=55;
		}

		// Example: 2 rows, tile 75, offset 26 gives 2*101 - 26 = 176 px, since the last row needs
		// no gap below it.
		int gridHeight=((gridRowCount)*(gridItemWidth+requiredHeightOffset)) -requiredHeightOffset;

		// Example: screen 480, tile 75, spacing 12, 4 columns gives 240 - 87*2 - 30 = 36; on a 320
		// px tall screen with gridHeight 176, gridOffsetY = 160 - 88 - 10 = 62.
		gridOffsetX=(int)((Screen.width/2)-((gridItemWidth+gridItemXSpacing)*(gridColumnCount*.5f)) -30);
		gridOffsetY=(Screen.height/2)-(gridHeight/2)-10;

		countVar2=0;
		// Starts at -1 so the first visible item's increment lands on column 0.
		countVar=-1;

		//draw the challenge mode selection grid
		for(int i=0;i<globalGameController.challengeModesInfoList.length ;i++)
		{
			GameMode currentModeInfo=globalGameController.challengeModesInfoList[i] as GameMode;
			if(currentModeInfo.shouldShowInModeSelectionList)
			{
				countVar++;
				// countVar wraps once it reaches gridColumnCount, so each row holds
				// gridColumnCount items; with 4 columns, visible items 0 to 3 share row 0 and
				// the fifth starts row 1.
				if(countVar>=gridColumnCount)
				{
					countVar=0;
					countVar2++;
				}

				//Challenge mode button draw with label
				if(Blackbox.retinaDevice)
				{
					// The label starts at the tile's bottom edge, 5 px further left and 10 px
					// wider than the tile, so names spill symmetrically past it.
					writeSmallTextWithOutline(currentModeInfo.challengeModeLabelName,new Rect(gridOffsetX+countVar*(gridItemWidth+gridItemXSpacing)-5,gridItemHeight+gridOffsetY+countVar2*(gridItemHeight+requiredHeightOffset),gridItemWidth+10,79));
				}
				else
				{
					writeSmallTextWithOutline(currentModeInfo.challengeModeLabelName,new Rect(gridOffsetX+countVar*(gridItemWidth+gridItemXSpacing)-5,gridItemHeight+gridOffsetY+countVar2*(gridItemHeight+requiredHeightOffset),gridItemWidth+10,79));
				}

				// The button has no text; its background is drawn first and the mode icon is drawn
				// over the same rect further down.
				if(GUI.Button(new Rect(gridOffsetX+countVar*(gridItemWidth+gridItemXSpacing),gridOffsetY+countVar2*(gridItemHeight+requiredHeightOffset),gridItemWidth,gridItemHeight),string.Empty, guiController.mySkin.GetStyle("challengeSelectionButtonBg"))==true && !alreadyTriggeredSwitchToNextScene)
				{
					AudioController.inst.PlaySound(1);
					alreadyTriggeredSwitchToNextScene=true;

					// This menu's own loading flag, checked at the end of OnGUI, not the
					// controller's flag cleared in Start.
					shouldShowLoadingTexture=true;
					drawLoadingText();


					// After this block, control continues to the check below; with the flag false,
					// the final else branch sets "cannonball" again and switches.
					if(currentModeInfo.hSListIdName=="cannonball")
					{

						Blackbox.inLevelEditor=false;;
						globalGameController.SetChosenChallengeMode("cannonball");

						if(Blackbox.geklautesSpiel==orientationAndSoundWorks)
						{
							globalGameController.switchToChosenChallengeMode();
						}
					}

					// orientationAndSoundWorks is always true, so this tests
					// Blackbox.geklautesSpiel; i counts every list entry, hidden ones included, so
					// only the list's first entry stays playable then.
					if(Blackbox.geklautesSpiel==orientationAndSoundWorks && i>0)
					{
						AudioController.inst.PlaySound(1);
						alreadyTriggeredSwitchToNextScene=true;
						globalGameController.SetApplicationState(ApplicationState.inBuyFullGameMenu);
					}
					else
					{
						if(currentModeInfo.hSListIdName=="kite")
						{
							Blackbox.inLevelEditor=false;
							globalGameController.SetChosenChallengeMode("kite");
						}
						else if(currentModeInfo.hSListIdName=="playground")
						{
							globalGameController.guiPauseMenuScript.isInEditorMode=false;

							Blackbox.inLevelEditor=false;
							globalGameController.SetChosenChallengeMode("playground");

						}
						else if(currentModeInfo.hSListIdName=="smashingBalls")
						{
							globalGameController.setPause(false);
							Blackbox.inLevelEditor=false;
							globalGameController.chosenGameMode =(GameMode)globalGameController.challengeModesInfoHashList["smashingBalls"];
							globalGameController.hideWheelchairBob();
							globalGameController.SetChosenChallengeMode("smashingBalls");

						}
						else if(currentModeInfo.hSListIdName=="testChamberVelsaVex")
						{
							Blackbox.inLevelEditor=false;
							Debug.Log("here");
							globalGameController.hideWheelchairBob();


							globalGameController.setPause(false);

							// The three branches that set currentGameModeIsInOwnScene assign
							// chosenGameMode from challengeModesInfoHashList directly instead of
							// calling SetChosenChallengeMode before the switch below.
							Blackbox.currentGameModeIsInOwnScene=true;
							globalGameController.chosenGameMode =(GameMode)globalGameController.challengeModesInfoHashList["testChamberVelsaVex"];

						}
						else if(currentModeInfo.hSListIdName=="testChamberExplosives")
						{
							globalGameController.setPause(false);
							Blackbox.inLevelEditor=false;

							Blackbox.currentGameModeIsInOwnScene=true;
							globalGameController.chosenGameMode =(GameMode)globalGameController.challengeModesInfoHashList["testChamberExplosives"];

							globalGameController.hideWheelchairBob();

						}
						else if(currentModeInfo.hSListIdName=="car crash")
						{
							globalGameController.setPause(false);
							Blackbox.inLevelEditor=false;

							Blackbox.currentGameModeIsInOwnScene=true;
							globalGameController.chosenGameMode =(GameMode)globalGameController.challengeModesInfoHashList["car crash"];

							globalGameController.hideWheelchairBob();

						}

						else if(currentModeInfo.hSListIdName=="high rise")
						{
							globalGameController.setPause(false);
							Blackbox.inLevelEditor=false;

							Blackbox.currentGameModeIsInOwnScene=true;
							globalGameController.chosenGameMode =(GameMode)globalGameController.challengeModesInfoHashList["high rise"];

							globalGameController.hideWheelchairBob();
						}

						else
						{
							globalGameController.setPause(false);
							Blackbox.inLevelEditor=false;

							Debug.Log("currentModeInfo.challengeModeLabelName:"+currentModeInfo.hSListIdName);
							globalGameController.SetChosenChallengeMode(currentModeInfo.hSListIdName);
						}

						// Every branch except the buy-full-game path ends here.
						globalGameController.switchToChosenChallengeMode();
					}

					// Deactivating the hierarchy makes the check at the top of OnGUI skip drawing
					// from then on.
					gameObject.SetActiveRecursively(false);
				}

				//MODE SELECTION ICON DRAWING
				var alpha=1.00f;
				Color gridItemColor;
				gridItemColor = GUI.color;
				gridItemColor.a=alpha;
				GUI.color=gridItemColor;

				float addHeightOffsetForSmallIcons=8;
				float addHeightForSmallIcons=-14;

				// Modes without an icon show the lock image 3 px right, 8 px lower and 14 px
				// shorter (12 and 22 at 960 px or on retina).
				if(Screen.width==960 || Blackbox.retinaDevice)
				{
					addHeightOffsetForSmallIcons=12;
					addHeightForSmallIcons=-22;
				}

				//MODE ICON
				if(currentModeInfo.modeIcon)
				{

					GUI.DrawTexture(new Rect(gridOffsetX+countVar*(gridItemWidth+gridItemXSpacing),gridOffsetY+countVar2*(gridItemHeight+requiredHeightOffset),gridItemWidth,gridItemHeight),currentModeInfo.modeIcon);
				}
				else
				{
					GUI.DrawTexture(new Rect(gridOffsetX+countVar*(gridItemWidth+gridItemXSpacing)+3,gridOffsetY+countVar2*(gridItemHeight+requiredHeightOffset)+addHeightOffsetForSmallIcons,gridItemWidth,gridItemHeight+addHeightForSmallIcons),textureLockImage);

				}
			}
		}

		// Lite versions push the header down 35 px.
		int shouldOffsetForRestoreButton=0;
		if(globalGameController!=null && globalGameController.isLiteVersion)
		{
			shouldOffsetForRestoreButton=35;
		}

		//BackButton
		float menuAlpha = 1.0f;
		Color textColor;
		textColor = GUI.color;
		textColor.a=menuAlpha;
		GUI.color=textColor;
		Color contentColor = GUI.color;
		contentColor.a=menuAlpha;
		GUI.color=contentColor;

		// Recomputed on each call so the button stays flush with the bottom if the screen size
		// changes.
		backButtonRect.y=Screen.height-backButtonRect.height;
		// Going back also sets the click guard and deactivates the menu, so the grid cannot fire
		// in the same pass.
		if(GUI.Button(new Rect(backButtonRect.x,backButtonRect.y,backButtonRect.width,backButtonRect.height),"Back"))
		{
			AudioController.inst.PlaySound(1);
			alreadyTriggeredSwitchToNextScene=true;
			globalGameController.HideChallengeSelectionMenu();
			globalGameController.goOneMenuScreenBack();
			gameObject.SetActiveRecursively(false);
		}

		if(globalGameController)
		{
			if(globalGameController.isLiteVersion)
			{
				// Lite versions place the header at a fixed x of 96; otherwise it is roughly
				// centered, half of its 410 px width being 205.
				writeHeaderTextWithOutline("Modes",new Rect(95 + 1,-60 + shouldOffsetForRestoreButton , 410,100));
			}
			else
			{
				writeHeaderTextWithOutline("Modes",new Rect(Screen.width/2-190,-60+shouldOffsetForRestoreButton ,410,100));

			}

		}
		else
		{
			writeHeaderTextWithOutline("Modes",new Rect(Screen.width/2-190,-60+shouldOffsetForRestoreButton ,410,100));
		}

		if(shouldShowLoadingTexture)
		{
			drawLoadingText();
		}
	}

	public override void  HideAssets (){

		// Hides the controller's Bob model before the base class hides its own assets.
		if(globalGameController.menuBobModelGO)globalGameController.menuBobModelGO.SetActiveRecursively(false);

		base.HideAssets();
	}

}
