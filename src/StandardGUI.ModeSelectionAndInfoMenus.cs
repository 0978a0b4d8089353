/*
 * Builds the immediate-mode GUI screens for picking a game mode, the info menu, costume selection
 * and the changelog, and turns clicks on them into mode setup, menu switches and animations. Each
 * menu first fades GUI.color by its slot in guiOpacity and builds GUI.matrix from that slot's
 * angle, position and scale. It then picks portrait or landscape template rects, anchors buttons
 * to the screen edges around a centred origin, and draws its title through drawHeaderLabel. Back
 * buttons start the AnimateCamera, AnimateBars and AnimateMenu coroutines to bring the previous
 * menu in and move the current one out. The mode grid and costume grid share fields such as
 * gridItemWidth, gridItemHeight, gridItemYSpacing, countVar, countVar2 and
 * characterCustomizationButtonRect, so each menu rewrites them before drawing.
 */
using UnityEngine;
using SmartLocalization;

public partial class StandardGUI : MonoBehaviour {
	
	/// <summary>
	/// Draws one grid cell per entry of challengeModesInfoList whose shouldShowInModeSelectionList
	/// is true, with a label, a button and an icon or lock image; clicking a cell sets up and
	/// starts that mode. Only shown modes advance the grid position, but modeIndex counts every
	/// entry, so the index checks against Blackbox.geklautesSpiel refer to positions in the full
	/// list.
	/// </summary>
	public virtual void drawChallengeSelectionMenu ()
	{
		bool stolenFlag;
		// stolenFlag is fixed at true, so each comparison with it below is true exactly when
		// Blackbox.geklautesSpiel is true.
		stolenFlag=true;
		int gridRows =2;
		int gridColumns = 4;
		int modeCount;
		modeCount = (int)Blackbox.amountOfModesShownInModeSelectionList;
		// With one or no shown modes the grid is a single cell; otherwise the column count is
		// capped at 4 and at the number of shown modes, and it later decides both centring and row
		// wrapping.
		if (modeCount <= 1) {
			gridRows = 1;
			gridColumns = 1;
		} else {
			gridColumns = Mathf.Min (gridColumns, modeCount);
			gridRows = Screen.width / ((gridColumns + 2) * (gridItemWidth + gridItemXSpacing));
			gridRows = (int)Mathf.Max (gridRows, Mathf.Ceil (modeCount / gridColumns));
		}
		
		// Slot 6 of the per-menu arrays belongs to this screen, and it is also the slot the Back
		// button animates out.
		infoSwipeControl.controlEnabled = true;
		int menuIndex = 6;
		float menuOpacity = guiOpacity [menuIndex];
		Color menuColor = GUI.color;
		menuColor.a = menuOpacity;
		GUI.color = menuColor;
		quat.eulerAngles = matAngle [menuIndex];
		// matPos x and y are fractions of the screen size, rounded to whole pixels, while z is
		// used as is; for example 0.5 on a 960-wide screen gives x 480.
		matpos = new Vector3 (Mathf.Round (Screen.width * matPos [menuIndex].x),
		                      Mathf.Round (Screen.height * matPos [menuIndex].y), 
		                      matPos [menuIndex].z);
		GUI.matrix = guiMatrix * Matrix4x4.TRS (matpos,
		                                        quat, 
		                                        Vector3.Scale (matScale [menuIndex], globalScale));
		guiMatrixExternal = GUI.matrix;
		Rect titleRect = new Rect ();
		Rect backRect = new Rect ();
		Rect secondButtonRect = new Rect ();
		// Portrait and landscape each have their own template rects; the copies are shifted by the
		// iPad bar and edge differences, though the title x and the back and customize positions
		// are reassigned further down.
		if (!this.orientationIsLandscape) {
			titleRect = this.levelSelectionTitleRect;
			backRect = this.levelSelectionB1Rect;
			secondButtonRect = this.levelSelectionB2Rect;
			infoTempB4Rect = this.buttonRectSendFeedback;
		} else {
			titleRect = this.levelSelectionTitleLRect;
			backRect = this.levelSelectionB1LRect;
			secondButtonRect = this.levelSelectionB2LRect;
			infoTempB4Rect = this.buttonLRectSendFeedback;
		}
		
		titleRect.y = titleRect.y - ipadTopBarDifference;
		backRect.y = backRect.y + ipadBottomBarDifference;
		secondButtonRect.y = secondButtonRect.y + ipadBottomBarDifference;
		
		titleRect.x = titleRect.x - iPadLeftEdgeDifference;
		backRect.x = backRect.x - iPadLeftEdgeDifference;
		infoTempB4Rect.x = infoTempB4Rect.x + iPadLeftEdgeDifference;
		
		infoTempB4Rect.y = infoTempB4Rect.y - ipadBottomBarDifference;
		
		// The layout treats the origin as the screen centre, so -Screen.width / 2 is the left edge
		// and the title starts 20 pixels in.
		titleRect.x = -(Screen.width / 2) + 20;
		this.drawHeaderLabel (titleRect, "Modes");
		
		// Puts the customize button in the top-right corner, 5 pixels from the right edge; with
		// width 960 and a 150-wide button, x is 480 - 155 = 325.
		infoTempB4Rect.x = Screen.width / 2 - (infoTempB4Rect.width + 5);
		infoTempB4Rect.y = -(Screen.height / 2) ;
		
		GUI.SetNextControlName ("customizecharacter");
		if (GUI.Button (infoTempB4Rect, "Customize Bob")) {
			this.switchToMenuCharacterCustomization ();
			
		}
		
		
		
		// The first y is replaced two lines later, so the button ends 10 pixels from the left and
		// bottom edges; on 960x640 with a 50-high button that is x -470, y 270.
		backRect.y = bottomButtonRowY;
		backRect.x = -(Screen.width / 2) + 10;
		backRect.y = Screen.height / 2 - (backRect.height + 10);
		GUI.SetNextControlName ("back");
		
		// Plays sound 1 and scrolls the title camera back when titleMainMenuScrollSceneInAndOut is
		// set. It also restores the main-menu bar positions and animates menu 0 to position zero
		// with third argument 1, and this menu to (1.5, 0, 0) with 0, each over 0.5.
		if (GUI.Button (backRect, "Back")) {
			AudioController.inst.PlaySound (1);
			if(titleMainMenuScrollSceneInAndOut){
				StartCoroutine(AnimateCamera(mainMenuTitleCamTargetPosX, 1, 0.5f));
			}
			StartCoroutine (AnimateBars (this.tileMainMenuTopBarY, this.tileMainMenuBottomBarY, 0.5f));
			
			StartCoroutine (AnimateMenu (0, new Vector3 (0, 0, 0), 1, 0.5f));
			StartCoroutine (AnimateMenu (6, new Vector3 (1.50F, 0, 0), 0, 0.5f));
			
			
		}
		
		
		
		// Cells are square: width and height both come from the rect's width, and height is reset
		// to width again after each label.
		gridItemWidth =
			(int)characterCustomizationButtonRect.width;
		gridItemHeight =
			(int)characterCustomizationButtonRect.width;
		// Centres gridColumns + 1 cells on x 0, matching the row length set by the wrap below. It
		// reads gridItemXSpacing before the next line assigns 12, so it uses whatever the field
		// held before; with width 100, spacing 12 and 4 columns the result is -(112) * 2.5 = -280.
		characterCustomizationButtonRect.x =
			-(gridItemWidth+gridItemXSpacing) * ((gridColumns+1) * 0.5f);
		gridItemXSpacing = 12;
		gridOffsetX =
			(int)challengeSelectionButtonRect.x;
		gridOffsetY =
			(int)challengeSelectionButtonRect.y;
		gridItemYSpacing = 26;
		// Screens at least 960 wide, and retina devices, get 55 pixels between rows instead of 26.
		if (Screen.width >= 960||Blackbox.retinaDevice)
			gridItemYSpacing = 55;
		if (Screen.width ==  960||Blackbox.retinaDevice)
			gridOffsetX -= gridItemWidth / 2 - 40;
		else
			gridOffsetX -= 150;
		// Replaces the x adjustments just made with the centred x, so cells start there; only
		// gridOffsetY keeps the value read from challengeSelectionButtonRect.
		gridOffsetX = (int)characterCustomizationButtonRect.x;
		// countVar is the column and countVar2 the row; countVar starts at -1 so the first shown
		// mode lands in column 0.
		this.countVar2 = 0;
		this.countVar = -1;
		
		int modeIndex;
		for (modeIndex=0; modeIndex < this.globalGameController.challengeModesInfoList.length; modeIndex++) {
			
			GameMode currentModeInfo = this.globalGameController.challengeModesInfoList [modeIndex] as GameMode;
			if (currentModeInfo.shouldShowInModeSelectionList) {
				this.countVar++;
				
				// A row wraps only when the column exceeds gridColumns, so each row holds
				// gridColumns + 1 modes: with 4 columns, shown modes one to five fill row 0 and
				// the sixth starts row 1.
				if (this.countVar > gridColumns) {
					this.countVar = 0;
					this.countVar2++;
				}
				// The label starts one cell height below the cell top, its width is capped at 160
				// and its height is 79; on retina devices it is moved 50 pixels further left.
				if(Blackbox.retinaDevice)
					this.writeSmallTextWithOutline (currentModeInfo.challengeModeLabelName, 
					                                new Rect (gridOffsetX
					 																			 + this.countVar * (gridItemWidth
					 																													+ gridItemXSpacing)-50, 
					                                          gridItemHeight
					 																			 + gridOffsetY
					 																			 + this.countVar2 * (gridItemHeight
					 																													  + gridItemYSpacing), 
					                                          Mathf.Min (gridItemWidth, 160), 
					                                          80f-1));
				else
				this.writeSmallTextWithOutline (currentModeInfo.challengeModeLabelName, 
				                                new Rect (gridOffsetX
				 																			 + this.countVar * (gridItemWidth
				 																													+ gridItemXSpacing), 
				                                          gridItemHeight
				 																			 + gridOffsetY
				 																			 + this.countVar2 * (gridItemHeight
				 																													  + gridItemYSpacing), 
				                                          Mathf.Min (gridItemWidth, 160), 
				                                          80f-1));
				
				gridItemHeight = gridItemWidth;
				
				
				//draw the current mode button
				if (GUI.Button (new Rect (gridOffsetX + this.countVar * (gridItemWidth + gridItemXSpacing),
				                          gridOffsetY + this.countVar2 * (gridItemHeight + gridItemYSpacing), 
				                          gridItemWidth, 
				                          gridItemHeight), 
				                string.Empty, mySkin.GetStyle("challengeSelectionButtonBg"))) {
					
					// Cancels this component's pending Invoke calls and resets the time scale to
					// 1; the generic branch below sets it back to 0.
					this.CancelInvoke ();
					Time.timeScale=1;
					
					AudioController.inst.PlaySound (1);
					
					this.shouldShowLoadingTexture=true;
					// Cannonball is chosen here and, when Blackbox.geklautesSpiel is true, started
					// at once. It matches none of the names in the chain below, so with the flag
					// false it also reaches the final generic branch, which chooses it again.
					if (currentModeInfo.hSListIdName == "cannonball") {
						Blackbox.inLevelEditor = false;
						this.globalGameController.SetChosenChallengeMode ("cannonball");
						if (Blackbox.geklautesSpiel == stolenFlag) {
							this.globalGameController.switchToChosenChallengeMode ();
						}
					}
					
					// With Blackbox.geklautesSpiel true, any entry past index 0 in the full list
					// sets the buy-full-game state instead of being set up.
					if (Blackbox.geklautesSpiel == stolenFlag && modeIndex > 0) {
						AudioController.inst.PlaySound (1);
						this.globalGameController.SetApplicationState (ApplicationState.inBuyFullGameMenu);
						
					} else {
						// Kite only clears inLevelEditor; playground and smashingBalls also start
						// closeGUIKitGUI before choosing the mode, and each clears a different
						// pause-related setting first.
						if (currentModeInfo.hSListIdName == "kite") {
							Blackbox.inLevelEditor = false;
							this.globalGameController.SetChosenChallengeMode ("kite");
						} else {
							if (currentModeInfo.hSListIdName == "playground") {
								this.globalGameController.guiPauseMenuScript.isInEditorMode = false;
								Blackbox.inLevelEditor = false;
								StartCoroutine (this.closeGUIKitGUI ());
								this.globalGameController.SetChosenChallengeMode ("playground");
							} else {
								if (currentModeInfo.hSListIdName == "smashingBalls") {
									this.globalGameController.setPause (false);
									Blackbox.inLevelEditor = false;
									StartCoroutine (this.closeGUIKitGUI ());
									this.globalGameController.SetChosenChallengeMode ("smashingBalls");
								} else {
									// The two test chambers, car crash and high rise share one
									// setup. Each unpauses, leaves the editor, closes GUIKit, sets
									// gravity to -9.81 on y, marks currentGameModeIsInOwnScene and
									// calls hideWheelchairBob. Each assigns chosenGameMode
									// straight from challengeModesInfoHashList rather than through
									// SetChosenChallengeMode.
									if (currentModeInfo.hSListIdName == "testChamberVelsaVex") {
										Physics.gravity = new Vector3 (0, -9.81F, 0);
										this.globalGameController.hideWheelchairBob ();
										
										this.globalGameController.setPause (false);
										Blackbox.inLevelEditor = false;
										StartCoroutine (this.closeGUIKitGUI ());
										
										Blackbox.currentGameModeIsInOwnScene = true;
										

										this.globalGameController.chosenGameMode = (GameMode)this.globalGameController.challengeModesInfoHashList ["testChamberVelsaVex"];
									} else {
										if (currentModeInfo.hSListIdName == "testChamberExplosives") {
											
											this.globalGameController.setPause (false);
											Blackbox.inLevelEditor = false;
											StartCoroutine (this.closeGUIKitGUI ());
											
											Physics.gravity = new Vector3 (0, -9.81F, 0);
											Blackbox.currentGameModeIsInOwnScene = true;
											this.globalGameController.chosenGameMode = (GameMode)this.globalGameController.challengeModesInfoHashList ["testChamberExplosives"];
											this.globalGameController.hideWheelchairBob ();
										} else {
											if (currentModeInfo.hSListIdName == "car crash") {
												
												this.globalGameController.setPause (false);
												Blackbox.inLevelEditor = false;
												StartCoroutine (this.closeGUIKitGUI ());
												
												Physics.gravity = new Vector3 (0, -9.81F, 0);
												Blackbox.currentGameModeIsInOwnScene = true;
												this.globalGameController.chosenGameMode = (GameMode)this.globalGameController.challengeModesInfoHashList ["car crash"];
												this.globalGameController.hideWheelchairBob ();
											} else {
												if (currentModeInfo.hSListIdName == "high rise") {
													
													this.globalGameController.setPause (false);
													Blackbox.inLevelEditor = false;
													StartCoroutine (this.closeGUIKitGUI ());
													
													Physics.gravity = new Vector3 (0, -9.81F, 0);
													Blackbox.currentGameModeIsInOwnScene = true;
													this.globalGameController.chosenGameMode = (GameMode)this.globalGameController.challengeModesInfoHashList ["high rise"];
													this.globalGameController.hideWheelchairBob ();
												} else {
													
													// Any other mode is unpaused, then time is frozen
													// with timeScale 0. GUIKit is closed only when the
													// mode has fewer than 2 levels, and the mode is
													// chosen by its hSListIdName.
													this.globalGameController.setPause (false);
													Blackbox.inLevelEditor = false;
													Time.timeScale=0;
													if (currentModeInfo.levelCount < 2)
														StartCoroutine (this.closeGUIKitGUI ());
													
													Debug.Log ("currentModeInfo.challengeModeLabelName:" 
													           + currentModeInfo.hSListIdName);
													this.globalGameController.SetChosenChallengeMode (currentModeInfo.hSListIdName);
												
												}
											
											}
										
										}
									
									}
								
								}
							
							}
						
						}
						
						// Modes with more than one level open the level list when
						// Blackbox.geklautesSpiel is false; otherwise the chosen mode starts at
						// once. chosenGameMode here is whatever the branch above set, including
						// the directly assigned own-scene modes.
						if (this.globalGameController.chosenGameMode.levelCount > 1 && (System.Object)typeof(Blackbox) != null && !Blackbox.geklautesSpiel) {
							switchToMenuLevelSelectionList ();
						} else {
							this.globalGameController.switchToChosenChallengeMode ();
						}
					}
					// This runs after the branch above, so for entries past index 3 with the flag
					// set the buy-menu state is set again and sound 1 plays a second time.
					if (modeIndex > 3
						&& Blackbox.geklautesSpiel == stolenFlag) {
						AudioController.inst.PlaySound (1);
						this.globalGameController.SetApplicationState (ApplicationState.inBuyFullGameMenu);
					}
				}
				
				//draw the current mode icon
				
				float lockOffsetY=8;
				// The lock image sits 8 pixels down and is 14 pixels shorter than the cell; on
				// screens exactly 960 wide it is 12 down and 22 shorter.
				float lockHeightOffset=-14;
				
				if (Screen.width == 960) {
					lockOffsetY=12;
					lockHeightOffset=-22;
				}
				
				// Icons are drawn fully opaque whatever fade value the menu set earlier.
				Color iconColor = GUI.color;
				iconColor.a = 1;
				GUI.color = iconColor;
				
				// A mode with a modeIcon shows it over the whole cell; without one,
				// textureLockImage is drawn 3 pixels right and inset by the offsets above.
				if (currentModeInfo.modeIcon) {
					
					GUI.DrawTexture (new Rect (gridOffsetX
							+ this.countVar * (gridItemWidth + gridItemXSpacing), 
							gridOffsetY
							+ this.countVar2 * (gridItemHeight + gridItemYSpacing), gridItemWidth, gridItemHeight), currentModeInfo.modeIcon);
				} else {
					GUI.DrawTexture (new Rect (gridOffsetX
							+ this.countVar * (gridItemWidth + gridItemXSpacing) + 3, 
							gridOffsetY
							+ this.countVar2 * (gridItemHeight + gridItemYSpacing)+lockOffsetY, 
							gridItemWidth,
							gridItemHeight+lockHeightOffset), this.textureLockImage);
				}
			}
		}
		
		// Leaves GUI.color at full alpha for whatever is drawn after this menu.
		Color finalColor = GUI.color;
		finalColor.a = 1;
		GUI.color = finalColor;
	}
	
	
	/// <summary>
	/// Draws the info screen in slot 4, with its title, a Back button on the bottom left, Changelog
	/// and Credits on the bottom right, and Leaderboard on the top right.
	/// </summary>
	public virtual void drawMainInfoMenu ()
	{
		infoSwipeControl.controlEnabled = true;
		float menuOpacity = guiOpacity [4];
		Color menuColor = GUI.color;
		menuColor.a = menuOpacity;
		GUI.color = menuColor;
		quat.eulerAngles = matAngle [4];
		matpos = new Vector3 (Mathf.Round (Screen.width * matPos [4].x),
		                      Mathf.Round (Screen.height * matPos [4].y), 
		                      matPos [4].z);
		GUI.matrix = guiMatrix * Matrix4x4.TRS (matpos,
		                                        quat, 
		                                        Vector3.Scale (matScale [4], globalScale));
		Rect titleRect = new Rect ();
		Rect backRect = new Rect ();
		Rect changelogRect = new Rect ();
		Rect creditsRect = new Rect ();
		Rect feedbackRect = new Rect ();
		Rect leaderboardRect = new Rect ();
		if (!this.orientationIsLandscape) {
			titleRect = this.infoTitleRect;
			backRect = this.infoB1Rect;
			changelogRect = this.changelogButtonRect;
			creditsRect = this.buttonRectCredits;
			feedbackRect = this.buttonRectSendFeedback;
			leaderboardRect = this.buttonRectLeaderboard;
		} else {
			titleRect = this.infoTitleLRect;
			backRect = this.infoB1LRect;
			changelogRect = this.changelogButtonLRect;
			creditsRect = this.buttonLRectCredits;
			feedbackRect = this.buttonLRectSendFeedback;
			leaderboardRect = this.buttonLRectLeaderboard;
		}
		
		titleRect.y = titleRect.y - ipadTopBarDifference;
		backRect.y = backRect.y + ipadBottomBarDifference;
		changelogRect.y = changelogRect.y + ipadBottomBarDifference;
		
		creditsRect.y = creditsRect.y + ipadBottomBarDifference;
		feedbackRect.y = feedbackRect.y - ipadBottomBarDifference;
		titleRect.x = titleRect.x - iPadLeftEdgeDifference;
		backRect.x = backRect.x - iPadLeftEdgeDifference;
		changelogRect.x = changelogRect.x - iPadLeftEdgeDifference;
		
		creditsRect.x = creditsRect.x - iPadLeftEdgeDifference;
		feedbackRect.x = feedbackRect.x + iPadLeftEdgeDifference;
		leaderboardRect.x = leaderboardRect.x + iPadLeftEdgeDifference;
		leaderboardRect.y = leaderboardRect.y - ipadBottomBarDifference;
		
		// Hands this menu's GUI matrix to the swipe control.
		infoSwipeControl.matrix = GUI.matrix;
		
		titleRect.x = -(Screen.width / 2) + 20;
		drawHeaderLabel (titleRect, "Info");
		
		
		
		
		backRect.y = bottomButtonRowY;
		backRect.x = -(Screen.width / 2) + 10;
		backRect.y = Screen.height / 2 - (backRect.height + 10);
		GUI.SetNextControlName ("back");
		
		// Same return path as the mode menu's Back, but it moves slot 4 out instead of slot 6.
		if (GUI.Button (backRect, "Back")) {
			AudioController.inst.PlaySound (1);
			if(titleMainMenuScrollSceneInAndOut){
				StartCoroutine(AnimateCamera(mainMenuTitleCamTargetPosX, 1, 0.5f));
			}
			StartCoroutine (AnimateBars (this.tileMainMenuTopBarY, this.tileMainMenuBottomBarY, 0.5f));
			
			
			StartCoroutine (AnimateMenu (0, new Vector3 (0, 0, 0), 1, 0.5f));
			StartCoroutine (AnimateMenu (4, new Vector3 (1.50F, 0, 0), 0, 0.5f));
			
			
		}
		
		
		
		changelogRect.y = bottomButtonRowY;
		// Puts Changelog left of Credits with a 10-pixel gap; with width 960 and both buttons 120
		// wide, Credits starts at 355 and Changelog spans 225 to 345.
		changelogRect.x = Screen.width/2 - (creditsRect.width + changelogRect.width + 15);
		changelogRect.y = Screen.height/2 - (changelogRect.height + 10);
		
		GUI.SetNextControlName ("changelog");
		if (GUI.Button (changelogRect, "Changelog")) {
			this.switchToMenuChangelog ();
		}
		
		creditsRect.y = bottomButtonRowY;
		creditsRect.x = Screen.width / 2 - (creditsRect.width + 5);
		creditsRect.y = Screen.height/2 - (creditsRect.height + 10);
		GUI.SetNextControlName ("credits");
		if (GUI.Button (creditsRect, "Credits")) {
			this.switchToMenuCredits ();
		}
		
		GUI.SetNextControlName ("highscorelist");
		// Leaderboard sits at the top edge, 15 pixels in from the right.
		leaderboardRect.x = Screen.width / 2 - (leaderboardRect.width + 15);
		leaderboardRect.y = - Screen.height/2;
		
		if (GUI.Button (leaderboardRect, "Leaderboard")) {
			this.switchToMenuLeaderboard ();
		}
	}
	
	/// <summary>
	/// Draws labelText in the LargeLabel style over a soft shadow. The x steps add up to 15 pixels
	/// left of targetRect.x, while y is always replaced by headerLabelY, so the earlier y steps and
	/// the retina branch do not change where it is drawn.
	/// </summary>
	public virtual void drawHeaderLabel (Rect targetRect, string labelText)
	{
		
		GUI.color = Color.black;
		targetRect.x = targetRect.x + 2;
		targetRect.y = targetRect.y - 10;
		GUI.color = Color.white;
		
		targetRect.x = targetRect.x - 2;
		targetRect.y = targetRect.y - 3;
		
		targetRect.x = targetRect.x - 15;
		targetRect.y = targetRect.y + 15;
		if (retinaDevice)
			targetRect.y = targetRect.y - 135;
		
		targetRect.y=this.headerLabelY;
		
		GUI.color = Color.black;
		
		// The shadow is black at alpha 0.35, one pixel left and one pixel down, and is drawn
		// before the white text so the text sits on top.
		float shadowAlpha = 0.35F;
		Color shadowColor = GUI.color;
		shadowColor.a = shadowAlpha;
		GUI.color = shadowColor;
		GUI.Label(new Rect(targetRect.x - 1, targetRect.y + 1, targetRect.width, targetRect.height), labelText, mySkin.GetStyle("LargeLabel"));
		
		
		Color fullColor = GUI.color;
		fullColor.a = 1;
		GUI.color = fullColor;
		// Leaves GUI.color opaque white on return, so controls the caller draws afterwards are no
		// longer faded by that menu's guiOpacity value.
		GUI.color = Color.white;
		
		GUI.Label(targetRect, labelText, mySkin.GetStyle("LargeLabel"));
	}
	
	
	public virtual void triggerSendFeedback ()
	{
		// This opens the platform mail client with a prefilled subject. The %20s stand for spaces
		// in the query; a mail URL does not read '+' as a space.
		Application.OpenURL("mailto:support@gamestudio.example?subject=stuntmanbob%20cannonbal%20editor");
	}
	
	/// <summary>
	/// Draws the costume picker in slot 8 as a 5 by 2 grid whose buttons map to costume indices 0
	/// to 9 in row-major order. The button for the current GetChosenCostumeTextureIndex uses the
	/// defaultButtonSelected style. gridItemYSpacing is also written by the mode grid, so it is set
	/// again here on each call.
	/// </summary>
	public virtual void drawMenuCharacterCustomization ()
	{
		this.gridColumnCount = 5;
		this.gridRowCount = 2;
		this.gridItemYSpacing = 15;
		
		infoSwipeControl.controlEnabled = true;
		float menuOpacity = guiOpacity [8];
		Color menuColor = GUI.color;
		menuColor.a = menuOpacity;
		GUI.color = menuColor;
		quat.eulerAngles = matAngle [8];
		matpos = new Vector3 (Mathf.Round (Screen.width * matPos [8].x),
		                      Mathf.Round (Screen.height * matPos [8].y), 
		                      matPos [8].z);
		GUI.matrix = guiMatrix * Matrix4x4.TRS (matpos,
		                                        quat, 
		                                        Vector3.Scale (matScale [8], globalScale));
		Rect titleRect = new Rect ();
		Rect backRect = new Rect ();
		Rect changelogRect = new Rect ();
		Rect creditsRect = new Rect ();
		Rect feedbackRect = new Rect ();
		
		if (!this.orientationIsLandscape) {
			titleRect = this.infoTitleRect;
			backRect = this.infoB1Rect;
			changelogRect = this.changelogButtonRect;
			creditsRect = this.buttonRectCredits;
			feedbackRect = this.buttonRectSendFeedback;
		} else {
			titleRect = this.infoTitleLRect;
			backRect = this.infoB1LRect;
			changelogRect = this.changelogButtonLRect;
			creditsRect = this.buttonLRectCredits;
			feedbackRect = this.buttonLRectSendFeedback;
		}
		
		titleRect.y = titleRect.y - ipadTopBarDifference;
		backRect.y = backRect.y + ipadBottomBarDifference;
		changelogRect.y = changelogRect.y + ipadBottomBarDifference;
		
		creditsRect.y = creditsRect.y + ipadBottomBarDifference;
		feedbackRect.y = feedbackRect.y - ipadBottomBarDifference;
		titleRect.x = titleRect.x - iPadLeftEdgeDifference;
		backRect.x = backRect.x - iPadLeftEdgeDifference;
		changelogRect.x = changelogRect.x - iPadLeftEdgeDifference;
		
		creditsRect.x = creditsRect.x - iPadLeftEdgeDifference;
		feedbackRect.x = feedbackRect.x + iPadLeftEdgeDifference;
		
		infoSwipeControl.matrix = GUI.matrix;
		
		this.changelogTextRect.x = this.changelogTextRect.x + iPadLeftEdgeDifference;
		
		
		titleRect.x = -(Screen.width / 2) + 20;
		drawHeaderLabel (titleRect, "Customize Bob");
		
		backRect.y = bottomButtonRowY;
		backRect.x = -(Screen.width / 2) + 10;
		backRect.y = Screen.height / 2 - (backRect.height + 10);
		
		GUI.SetNextControlName ("back");
		
		// Moves this menu down and out, then brings back whichever menu previousMenuName records
		// and swaps previousMenuName and currentMenuName. For any other value only this menu is
		// animated and both names stay unchanged.
		if (GUI.Button (backRect, "Back")) {
			AudioController.inst.PlaySound (1);
			if(titleMainMenuScrollSceneInAndOut){
				StartCoroutine(AnimateCamera(105, 0, 0.5f));
			}
			StartCoroutine (AnimateBars (this.tileMainMenuTopBarY, this.tileMainMenuBottomBarY, 0.5f));
			
			StartCoroutine (AnimateMenu (8, new Vector3 (0, -1f, 0), 0, 0.5f));
			if (this.previousMenuName == "menuChallengeSelection") {
				StartCoroutine (AnimateMenu (1, new Vector3 (1, 0, 0), 0, 0.5f));
				StartCoroutine (AnimateMenu (6, new Vector3 (0, 0, 0), 1, 0.5f));
	
				this.previousMenuName = this.currentMenuName;
				this.currentMenuName = "menuChallengeSelection";
			} else if (this.previousMenuName == "menuSettings") {
				StartCoroutine (AnimateMenu (6, new Vector3 (1, 0, 0), 0, 0.5f));
				StartCoroutine (AnimateMenu (1, new Vector3 (0, 0, 0), 1, 0.5f));
				this.previousMenuName = this.currentMenuName;
				this.currentMenuName = "menuSettings";
			}
		}
		
		
		// Unlike the mode grid, cells here keep the rect's own height.
		gridItemWidth =
			(int)characterCustomizationButtonRect.width;
		gridItemHeight =
			(int)characterCustomizationButtonRect.height;
		
		float gridStartX=characterCustomizationButtonRect.x;
		float gridStartY=characterCustomizationButtonRect.y;
		
		int costumeIndex=-1;
		int maxCostumeIndex=9;
		
		int iconIndex=0;
		
		// With width 80 and spacing 12 this gives -(92) * 2.5 = -230, so the columns start at
		// -230, -138, -46, 46 and 138.
		characterCustomizationButtonRect.x = -(gridItemWidth+gridItemXSpacing) * (this.gridColumnCount * 0.5f);
		gridStartX=characterCustomizationButtonRect.x;
		GUIStyle buttonStyle;
		countVar2 = 0;
		while (this.countVar2 < this.gridRowCount) {
			countVar = 0;
			while (countVar < this.gridColumnCount) {
				
				// Incremented before use, so the first button is costume 0 and each later one is
				// row * 5 + column.
				costumeIndex++;
				
				if (GameController.GetInstance().GetChosenCostumeTextureIndex() != costumeIndex) {
					buttonStyle = this.mySkin.GetStyle("button");
				} else {
					buttonStyle = this.mySkin.GetStyle("defaultButtonSelected");
				}
				
				// The button is 14 pixels taller than the cell and raised 12 pixels, and the icon
				// is raised 2, so the icon sits 10 pixels below the button's top and 4 above its
				// bottom.
				if (GUI.Button (new Rect (gridStartX
				                          + countVar * (gridItemWidth + gridItemXSpacing), 
				                          gridStartY+ countVar2 * (gridItemHeight 
				                                            + gridItemYSpacing)-12, 
				                          gridItemWidth, 
				                          gridItemHeight+14), 
				                string.Empty, buttonStyle)) {
					
					AudioController.inst.PlaySound (1);
					
					// maxCostumeIndex is 9 and the grid only yields indices 0 to 9, so every click
					// passes this check. The texture goes onto sharedMaterial, so every renderer
					// sharing that material changes along with bobModelRenderer.
					if(maxCostumeIndex >= costumeIndex){
						
						GameController.GetInstance().SetChosenCostumeTextureIndex(costumeIndex);
						bobModelRenderer.sharedMaterial.mainTexture = GameController.GetInstance().GetChosenCostumeTexture();
					}
					
				}
				
				// avatarIcons is only read for the first 10 cells, which in a 5 by 2 grid is all
				// of them.
				if(iconIndex<10){
					GUI.DrawTexture(
						new Rect (gridStartX
		                          + countVar * (gridItemWidth + gridItemXSpacing), 
		                          gridStartY+ countVar2 * (gridItemHeight 
		                                            + gridItemYSpacing)-2, 
		                          gridItemWidth, 
		                          gridItemHeight), 
						avatarIcons[iconIndex]);
				}
				iconIndex++;
				
				countVar++;
			}
			

			countVar2++;
		}
	}
	
	/// <summary>
	/// Draws the changelog screen in slot 5 with its title and a Back button that returns to the
	/// info menu.
	/// </summary>
	public virtual void drawChangelogMenu ()
	{
		infoSwipeControl.controlEnabled = true;
		float menuOpacity = guiOpacity [5];
		Color menuColor = GUI.color;
		menuColor.a = menuOpacity;
		GUI.color = menuColor;
		quat.eulerAngles = matAngle [5];
		matpos = new Vector3 (Mathf.Round (Screen.width * matPos [5].x),
		                      Mathf.Round (Screen.height * matPos [5].y), 
		                      matPos [5].z);
		GUI.matrix = guiMatrix * Matrix4x4.TRS (matpos,
		                                        quat, 
		                                        Vector3.Scale (matScale [5], globalScale));
		Rect titleRect = new Rect ();
		Rect backRect = new Rect ();
		Rect changelogRect = new Rect ();
		Rect creditsRect = new Rect ();
		Rect feedbackRect = new Rect ();
		
		if (!this.orientationIsLandscape) {
			titleRect = this.infoTitleRect;
			backRect = this.infoB1Rect;
			changelogRect = this.changelogButtonRect;
			creditsRect = this.buttonRectCredits;
			feedbackRect = this.buttonRectSendFeedback;
		} else {
			titleRect = this.infoTitleLRect;
			backRect = this.infoB1LRect;
			changelogRect = this.changelogButtonLRect;
			creditsRect = this.buttonLRectCredits;
			feedbackRect = this.buttonLRectSendFeedback;
		}
		
		titleRect.y = titleRect.y - ipadTopBarDifference;
		backRect.y = backRect.y + ipadBottomBarDifference;
		changelogRect.y = changelogRect.y + ipadBottomBarDifference;
		
		creditsRect.y = creditsRect.y + ipadBottomBarDifference;
		feedbackRect.y = feedbackRect.y - ipadBottomBarDifference;
		titleRect.x = titleRect.x - iPadLeftEdgeDifference;
		backRect.x = backRect.x - iPadLeftEdgeDifference;
		changelogRect.x = changelogRect.x - iPadLeftEdgeDifference;
		
		creditsRect.x = creditsRect.x - iPadLeftEdgeDifference;
		feedbackRect.x = feedbackRect.x + iPadLeftEdgeDifference;
		
		infoSwipeControl.matrix = GUI.matrix;
		
		this.changelogTextRect.x = this.changelogTextRect.x + iPadLeftEdgeDifference;
		
		
		titleRect.x = -(Screen.width / 2) + 20;
		drawHeaderLabel (titleRect, "Changelog");
		
		backRect.y = bottomButtonRowY;
		backRect.x = -(Screen.width / 2) + 10;
		backRect.y = Screen.height / 2 - (backRect.height + 10);
		
		GUI.SetNextControlName ("back");
		
		if (GUI.Button (backRect, "Back")) {
			AudioController.inst.PlaySound (1);
			if(titleMainMenuScrollSceneInAndOut){
				StartCoroutine(AnimateCamera(105, 0, 0.5f));
			}
			StartCoroutine (AnimateBars (this.tileMainMenuTopBarY, this.tileMainMenuBottomBarY, 0.5f));; 
			
			// Sets infoStartTimeOffset 2.5 seconds before the current real time, which keeps
			// running while timeScale is 0. It then brings the info menu in slot 4 back and moves
			// this menu to (0, 1, 0) with third argument 0.
			this.infoStartTimeOffset = Time.realtimeSinceStartup - 2.5f;
			StartCoroutine (AnimateMenu (4, new Vector3 (0, 0, 0), 1, 0.5f));
			StartCoroutine (AnimateMenu (5, new Vector3 (0, 1, 0), 0, 0.5f));
			
			
		}
	}
}
