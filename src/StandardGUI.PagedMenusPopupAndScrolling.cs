/*
 * Draws paged menu screens with Unity's immediate-mode GUI (a credits image pager and a level
 * picker), a pause button and a yes/no popup, and handles drag scrolling for a leaderboard list
 * and a level list. The paged screens read a swipe control's fractional smoothValue: the rounded
 * part picks the page, and the fraction slides that page and its neighbours while cross-fading
 * their alpha. Each draw method sets GUI.color and GUI.matrix from per-menu arrays before drawing.
 * The drag handlers share firstPos, firstPanelPos, min, max and inertia, so the down handler runs
 * first, then move, then up.
 */
using System;
using UnityEngine;

public partial class StandardGUI : MonoBehaviour
{
	/// <summary>
	/// Uses slot 2 of guiOpacity, matAngle, matPos and matScale; Back starts AnimateMenu on slot 4
	/// and on slot 2, each over 0.5 seconds.
	/// </summary>
	public void drawCreditsMenu()
	{
		infoSwipeControl.controlEnabled = true;
		Rect titleRect;
		Rect button1Rect;
		float actualinfoSwipeValue;
		float infoScrollOffset;
		float currentGUIAlpha = guiOpacity[2];
		var tmpGUIColor = GUI.color;
		tmpGUIColor.a = currentGUIAlpha;
		GUI.color = tmpGUIColor;

		quat.eulerAngles = matAngle[2];
		// Position is a fraction of the screen size rounded to whole pixels; e.g. matPos.x 0.5 on
		// a 1024-wide screen gives 512. The per-menu TRS is multiplied after guiMatrix, so it is
		// applied inside the global transform.
		matpos = new Vector3(Mathf.Round(Screen.width * matPos[2].x), Mathf.Round(Screen.height * matPos[2].y), matPos[2].z);
		GUI.matrix = guiMatrix * Matrix4x4.TRS(matpos, quat, Vector3.Scale(matScale[2], globalScale));

		titleRect = new Rect();
		button1Rect = new Rect();
		if (orientationIsLandscape == false)
		{
			titleRect = creditsTitleRect;
			button1Rect = creditsB1Rect;
		}
		else
		{
			titleRect = creditsTitleLRect;
			button1Rect = creditsB1LRect;
		}
		
		// titleRect.y keeps this offset, but the x values and button1Rect.y are assigned again
		// further down.
		titleRect.y -= ipadTopBarDifference;
		button1Rect.y += ipadBottomBarDifference;
		titleRect.x -= iPadLeftEdgeDifference;
		button1Rect.x -= iPadLeftEdgeDifference;

		// The swipe control gets the same transform that is used to draw the pages.
		infoSwipeControl.matrix = GUI.matrix;

		actualinfoSwipeValue = 0;
		infoScrollOffset = 0;

		if (infoScrollsInsteadOfSwipe == true)
		{
			// Auto-advance mode: elapsed seconds times 0.3 wrap over maxValue + 2, are rounded and
			// have 1 subtracted, so currentValue runs from -1 to maxValue + 1 and then restarts.
			// E.g. maxValue 3 and 6 s elapsed gives Repeat(1.8, 5) = 1.8, which rounds to 2, so
			// the page is 1.
			infoSwipeControl.currentValue = (int)(-1 + Mathf.Round(Mathf.Repeat(((Time.realtimeSinceStartup - infoStartTimeOffset) * 0.3f), infoSwipeControl.maxValue + 2)));

			// Once the smoothed value passes the last page, the start is pushed 0.9 s back: 0.9 *
			// 0.3 = 0.27 rounds to 0, so currentValue becomes -1 and the cycle restarts.
			if (infoSwipeControl.smoothValue > infoSwipeControl.maxValue + 0.99f)
				infoStartTimeOffset = Time.realtimeSinceStartup - 0.9f;

			// Nothing is drawn while currentValue is -1 or while the smooth value is past the last
			// page.
			if (infoSwipeControl.currentValue >= 0 && infoSwipeControl.smoothValue <= infoSwipeControl.maxValue + 0.9f)
			{
				// Signed lag of the smooth value behind the target page. E.g. smoothValue 0.75
				// with currentValue 1 gives -0.25, so the pages sit a quarter of infoRect.height
				// lower, the main image at alpha 0.75 and the previous one at alpha 0.25.
				actualinfoSwipeValue = infoSwipeControl.smoothValue - infoSwipeControl.currentValue;
				infoScrollOffset = infoRect.y - (actualinfoSwipeValue * infoRect.height);

				if (infoSwipeControl.currentValue >= 0 && infoSwipeControl.currentValue < infoImg.Length && infoImg[infoSwipeControl.currentValue] != null)
				{
				    var alpha = 1 - Mathf.Abs(actualinfoSwipeValue);
				    var tempGuiColor = GUI.color;
				    tempGuiColor.a = alpha;
					GUI.color = tempGuiColor;
					GUI.DrawTexture(new Rect(creditsRect.x, infoScrollOffset, creditsRect.width, creditsRect.height), infoImg[infoSwipeControl.currentValue]); // Draw main image
				}

				// Neighbour alpha is the signed fraction: the previous page only shows when the
				// fraction is negative and the next page only when it is positive, and the a > 0
				// checks skip the other one.
				var alphaPrevious = -actualinfoSwipeValue;
				var tempGUIColor2 = GUI.color;
				tempGUIColor2.a = alphaPrevious;
				GUI.color = tempGUIColor2;

				if (infoSwipeControl.currentValue - 1 >= 0 && infoSwipeControl.currentValue - 1 < infoImg.Length && infoImg[infoSwipeControl.currentValue - 1] != null) // Make sure previous image exists in array
					if (GUI.color.a > 0 && infoSwipeControl.currentValue - 1 >= 0 && infoSwipeControl.currentValue - 1 < infoImg.Length)
						GUI.DrawTexture(new Rect(creditsRect.x, infoScrollOffset - creditsRect.height, creditsRect.width, creditsRect.height), infoImg[infoSwipeControl.currentValue - 1]); // Draw previous image
			    
		        var alphaNext = actualinfoSwipeValue;
			    var tempGUIColor3 = GUI.color;
			    tempGUIColor3.a = alphaNext;
			    GUI.color = tempGUIColor3;

				if (infoSwipeControl.currentValue + 1 >= 0 && infoSwipeControl.currentValue + 1 < infoImg.Length && infoImg[infoSwipeControl.currentValue + 1] != null) // Make sure next image exists in array
                    if (GUI.color.a > 0 && infoSwipeControl.currentValue + 1 < infoImg.Length && infoSwipeControl.currentValue + 1 >= 0)
                        GUI.DrawTexture(new Rect(creditsRect.x, infoScrollOffset + creditsRect.height, creditsRect.width, creditsRect.height), infoImg[infoSwipeControl.currentValue + 1]); // Draw next image

			    // Alpha goes back to fully opaque for the title, brackets and Back button drawn
			    // after the pages.
			    var tempGuiColor4 = GUI.color;
			    tempGuiColor4.a = 1f;
			    GUI.color = tempGuiColor4;
			}
		}
		else
		{
			// Manual swipe mode: the dot row gets the image count and the nearest page, and the
			// pages slide horizontally.
			BlackishGUI.Dots(new Vector2(0, 86 * scaleFactor), infoImg.Length, (int)(Mathf.Round(infoSwipeControl.smoothValue)), scaleFactor);
			
			// Fraction relative to the nearest page, in [-0.5, 0.5]. E.g. smoothValue 2.3 rounds
			// to 2 with fraction 0.3, so page 2 is drawn 0.3 widths left at alpha 0.7 and page 3
			// one width to its right at alpha 0.3.
			actualinfoSwipeValue = infoSwipeControl.smoothValue - Mathf.Round(infoSwipeControl.smoothValue);
			infoScrollOffset = infoRect.x - (actualinfoSwipeValue * infoRect.width);
			
			// The bounds check keeps an overshoot past either end from indexing outside infoImg;
			// each neighbour has its own check below.
			if ((Mathf.Round(infoSwipeControl.smoothValue) >= 0) && (Mathf.Round(infoSwipeControl.smoothValue) < infoImg.Length))
			{
                var alpha = 1 - Mathf.Abs(actualinfoSwipeValue);
				var tempGuiColor = GUI.color;
				tempGuiColor.a = alpha;
				GUI.color = tempGuiColor;
				GUI.DrawTexture(new Rect(infoScrollOffset, infoRect.y, infoRect.width, infoRect.height), infoImg[(int)(Mathf.Round(infoSwipeControl.smoothValue))]); // Draw main image
			}
			
			var alphaVal = -actualinfoSwipeValue;
			var tempGUIColor2 = GUI.color;
			tempGUIColor2.a = alphaVal;
			GUI.color = tempGUIColor2;
			
			if ((GUI.color.a > 0) && (Mathf.Round(infoSwipeControl.smoothValue) - 1 >= 0) && (Mathf.Round(infoSwipeControl.smoothValue) - 1 < infoImg.Length)) // Make sure previous image exists in array
				GUI.DrawTexture(new Rect(infoScrollOffset - infoRect.width, infoRect.y, infoRect.width, infoRect.height), infoImg[(int)(Mathf.Round(infoSwipeControl.smoothValue) - 1)]); // Draw previous image
			
			var alphaVal2 = actualinfoSwipeValue;
			var tempGUIColor3 = GUI.color;
			tempGUIColor3.a = alphaVal2;
			GUI.color = tempGUIColor3;
			
			if ((GUI.color.a > 0) && (Mathf.Round(infoSwipeControl.smoothValue) + 1 < infoImg.Length) && (Mathf.Round(infoSwipeControl.smoothValue) + 1 >= 0)) // Make sure next image exists in array
				GUI.DrawTexture(new Rect(infoScrollOffset + infoRect.width, infoRect.y, infoRect.width, infoRect.height), infoImg[(int)(Mathf.Round(infoSwipeControl.smoothValue) + 1)]); // Draw next image
			
			var tempGUIColor4 = GUI.color;
			tempGUIColor4.a = 1;
			GUI.color = tempGUIColor4;
		}

		// Measured from the matrix origin: half the screen width to the left, plus 20 pixels.
		// Screen.width / 2 is integer division.
		titleRect.x = -(Screen.width / 2) + 20;	
		drawHeaderLabel(titleRect, "Credits");

		GUI.DrawTexture(bracketLeftRect, bracketImg);
		GUI.DrawTexture(bracketRightRect, bracketImg);
		
		button1Rect.y = bottomButtonRowY;
		
		button1Rect.y = bottomButtonRowY;
		button1Rect.x = -(Screen.width / 2) + 10;
		// Back is placed 10 pixels in from the left, with its bottom 10 pixels above Screen.height
		// / 2 in matrix space; this value replaces the two earlier y assignments.
		button1Rect.y = Screen.height / 2 - (button1Rect.height + 10);

		// Gives the Back button the control name "back" so it can be focused by that name.
		GUI.SetNextControlName("back");
		if (GUI.Button(button1Rect, "Back"))
		{
			AudioController.inst.PlaySound(1);
			// The camera only animates when the title scene scrolls in and out; the bars and both
			// menus animate in every case.
			if(titleMainMenuScrollSceneInAndOut)
				StartCoroutine(AnimateCamera(105f, 0f, 0.5f));
			StartCoroutine(AnimateBars(tileMainMenuTopBarY, tileMainMenuBottomBarY, 0.5f));
			StartCoroutine(AnimateMenu(4, new Vector3(0f, 0f, 0f), 1f, 0.5f));
			StartCoroutine(AnimateMenu(2, new Vector3(1.5f, 0f, 0f), 0f, 0.5f));
		}
	}
	
	/// <summary>
	/// Level picker on menu slot 3. The nearest page is the selected level, drawn with a locked
	/// (-1) or complete (1) overlay while its neighbours cross-fade in, and a locked level shows a
	/// disabled Locked button in place of Play.
	/// </summary>
	public void drawLevelSelectionPagingGUIKitStyle()
	{
		levelSelectionSwipeControl.controlEnabled = true;
		Rect titleRect;
		Rect button1Rect;
		Rect button2Rect;
		float currentGUIAlpha = guiOpacity[3];
		var tmpGUIColor = GUI.color;
		tmpGUIColor.a = currentGUIAlpha;
		GUI.color = tmpGUIColor;

		quat.eulerAngles = matAngle[3];
		matpos = new Vector3(Mathf.Round(Screen.width * matPos[3].x), Mathf.Round(Screen.height * matPos[3].y), matPos[3].z);
		GUI.matrix = guiMatrix * Matrix4x4.TRS(matpos, quat, Vector3.Scale(matScale[3], globalScale));

		titleRect = new Rect();
		button1Rect = new Rect();
		button2Rect = new Rect();
		if (orientationIsLandscape == false)
		{
			titleRect = levelSelectionTitleRect;
			button1Rect = levelSelectionB1Rect;
			button2Rect = levelSelectionB2Rect;
		}
		else
		{
			titleRect = levelSelectionTitleLRect;
			button1Rect = levelSelectionB1LRect;
			button2Rect = levelSelectionB2LRect;
		}
		
		titleRect.y -= ipadTopBarDifference;
		button1Rect.y += ipadBottomBarDifference;
		button2Rect.y += ipadBottomBarDifference;
		titleRect.x -= iPadLeftEdgeDifference;
		button1Rect.x -= iPadLeftEdgeDifference;

		titleRect.x = -(Screen.width / 2) + 20;	
		drawHeaderLabel(titleRect, "Select Level");
		
		GUI.DrawTexture(bracketLeftRect, bracketImg);
		GUI.DrawTexture(bracketRightRect, bracketImg);
		
		levelSelectionSwipeControl.matrix = GUI.matrix;
		
		// Rounded swipe value; while the swipe overshoots, it can fall outside the level range
		// until it is clamped before the Play button.
		selectedLevel = (int)Mathf.Round(levelSelectionSwipeControl.smoothValue);
		
		BlackishGUI.Dots(new Vector2(0, 86 * scaleFactor), levelStatus, selectedLevel, scaleFactor);

		// E.g. smoothValue 4.6 rounds to 5 with fraction -0.4: level 5 is drawn 0.4 widths right
		// at alpha 0.6, and level 4 one width to its left at alpha 0.4.
		float actualLevelSelectionValue = levelSelectionSwipeControl.smoothValue - Mathf.Round(levelSelectionSwipeControl.smoothValue);
		float levelButtonScrollOffset = levelSelectionImgRect.x - (actualLevelSelectionValue * levelSelectionImgRect.width);
		
		if (selectedLevel >= 0 && selectedLevel < levelImg.Length)
		{
            var alpha = 1 - Mathf.Abs(actualLevelSelectionValue);
            var tempGUIColor = GUI.color;
            tempGUIColor.a = alpha;
            GUI.color = tempGUIColor;

			GUI.DrawTexture(new Rect(levelButtonScrollOffset, levelSelectionImgRect.y, levelSelectionImgRect.width, levelSelectionImgRect.height), levelImg[selectedLevel]);

			// Status -1 draws the locked overlay, 1 draws the complete overlay, and any other
			// value draws none; an unassigned overlay texture is skipped. levelStatus is indexed
			// under levelImg's bounds checks, so it must be at least as long as levelImg.
			if (levelImgOverlayLocked != null && levelStatus[selectedLevel] == -1)
				GUI.DrawTexture(new Rect(levelButtonScrollOffset, levelSelectionImgRect.y, levelSelectionImgRect.width, levelSelectionImgRect.height), levelImgOverlayLocked);
			else if (levelImgOverlayComplete != null && levelStatus[selectedLevel] == 1)
				GUI.DrawTexture(new Rect(levelButtonScrollOffset, levelSelectionImgRect.y, levelSelectionImgRect.width, levelSelectionImgRect.height), levelImgOverlayComplete);
		}
		
		var alphaNegative = -actualLevelSelectionValue;
		var tempGUIColor2 = GUI.color;
		tempGUIColor2.a = alphaNegative;
		GUI.color = tempGUIColor2;

		if (GUI.color.a > 0 && (selectedLevel - 1 >= 0) && (selectedLevel - 1 < levelImg.Length))
		{
			GUI.DrawTexture(new Rect(levelButtonScrollOffset - levelSelectionImgRect.width, levelSelectionImgRect.y, levelSelectionImgRect.width, levelSelectionImgRect.height), levelImg[selectedLevel - 1]);

			if (levelImgOverlayLocked != null && levelStatus[selectedLevel-1] == -1)
				GUI.DrawTexture(new Rect(levelButtonScrollOffset - levelSelectionImgRect.width, levelSelectionImgRect.y, levelSelectionImgRect.width, levelSelectionImgRect.height), levelImgOverlayLocked);
			else if (levelImgOverlayComplete != null && levelStatus[selectedLevel - 1] == 1)
				GUI.DrawTexture(new Rect(levelButtonScrollOffset - levelSelectionImgRect.width, levelSelectionImgRect.y, levelSelectionImgRect.width, levelSelectionImgRect.height), levelImgOverlayComplete);
		}
		
		var alpha2 = actualLevelSelectionValue;
		var tempGUIColor3 = GUI.color;
		tempGUIColor3.a = alpha2;
		GUI.color = tempGUIColor3;
		
		if (GUI.color.a > 0 && (selectedLevel + 1 < levelImg.Length  && selectedLevel + 1 >= 0))
		{
			GUI.DrawTexture(new Rect(levelButtonScrollOffset + levelSelectionImgRect.width, levelSelectionImgRect.y, levelSelectionImgRect.width, levelSelectionImgRect.height), levelImg[selectedLevel + 1]);

			if (levelImgOverlayLocked != null && levelStatus[selectedLevel + 1] == -1)
				GUI.DrawTexture(new Rect(levelButtonScrollOffset + levelSelectionImgRect.width, levelSelectionImgRect.y, levelSelectionImgRect.width, levelSelectionImgRect.height), levelImgOverlayLocked);
			else if (levelImgOverlayComplete != null && levelStatus[selectedLevel + 1] == 1) 
				GUI.DrawTexture(new Rect(levelButtonScrollOffset + levelSelectionImgRect.width, levelSelectionImgRect.y, levelSelectionImgRect.width, levelSelectionImgRect.height), levelImgOverlayComplete);
		}
		
		var tempGUIColor4 = GUI.color;
		tempGUIColor4.a = 1;
		GUI.color = tempGUIColor4;
		
		button1Rect.y = bottomButtonRowY;
		button1Rect.x = -(Screen.width / 2) + 10;
		button1Rect.y = Screen.height / 2 - (button1Rect.height + 10);
		// Back brings menu slot 0 in and moves this menu (slot 3) to x 1.5; when scrolling is
		// enabled, the camera goes to mainMenuTitleCamTargetPosX.
		if (GUI.Button(button1Rect, "Back"))
		{
			AudioController.inst.PlaySound(1);
			if(titleMainMenuScrollSceneInAndOut)
				StartCoroutine(AnimateCamera(mainMenuTitleCamTargetPosX, 1f, 0.5f));
			StartCoroutine(AnimateBars(tileMainMenuTopBarY, tileMainMenuBottomBarY, 0.5f));
			StartCoroutine(AnimateMenu(0, new Vector3(0f, 0f, 0f), 1f, 0.5f));
			StartCoroutine(AnimateMenu(3, new Vector3(1.5f, 0f, 0f), 0f, 0.5f));
		}
		
		// While the swipe overshoots the first or last level, Play and Locked refer to that level.
		selectedLevel = Mathf.Clamp(selectedLevel, 0, levelStatus.Length - 1);
		// Setting GUI.enabled to false greys out the Locked button; it is set back to true after
		// the if, so later widgets stay interactive.
		if (levelStatus[selectedLevel] == -1)
		{
			GUI.enabled = false;
			GUI.Button(button2Rect, "Locked");
		} else if (GUI.Button(button2Rect, "Play")) {
			AudioController.inst.PlaySound(1);
			StartCoroutine(AnimateMenu(3, new Vector3(1.5f, 0f, 0f), 0f, 0.5f));
			// Play hides this menu and loads the scene named at the clamped index, so
			// levelSceneNames needs an entry for every level index.
			StartCoroutine(LoadLevelAndCloseMenu(levelSceneNames[selectedLevel]));
		}
		GUI.enabled = true;
	}

	/// <summary>
	/// Draws the pause button in the top-right corner while currentBGOpacity is below 1, fading it
	/// as the background grows opaque. A click only opens the pause menu when the button is fully
	/// opaque, neither the main menu nor the pause menu is on, and pauseButtonBusy is false.
	/// </summary>
	public void drawPauseButton()
	{
		if (currentBGOpacity < 1.0f)
		{
			quat.eulerAngles = new Vector3(0, 0, matrixAngle);
			matpos = new Vector3(Mathf.Round(Screen.width * 0.5f), Mathf.Round(Screen.height * 0.5f), globalPos.z);
			GUI.matrix = Matrix4x4.TRS(matpos, quat, globalScale);
			Rect pauseRect = new Rect();
			// When matrixAngleClamped is between 45 and 135 or between 225 and 315 degrees, the
			// screen's width and height swap roles in the layout. E.g. on a 1024x768 screen, x =
			// 384 - image height - 3.
			if ((matrixAngleClamped > 45 && matrixAngleClamped < 135) || (matrixAngleClamped > 225 && matrixAngleClamped < 315))
				pauseRect = new Rect((Screen.height * 0.5f) - pauseButtonImg.height - 3, (-Screen.width * 0.5f) + 2, pauseButtonImg.width, pauseButtonImg.height);
			else
				pauseRect = new Rect((Screen.width * 0.5f) - pauseButtonImg.width - 3, (-Screen.height * 0.5f) + 2, pauseButtonImg.width, pauseButtonImg.height);
			
			float alpha = 1 - currentBGOpacity;
	        var tempGUIColor = GUI.color;
            tempGUIColor.a = alpha;
            GUI.color = tempGUIColor;
			// In the first branch the button is still drawn, but its click result is discarded.
			if (GUI.color.a < 1.0f || mainMenuOn || pauseMenuOn)
				GUI.Button(pauseRect, pauseButtonImg, GUIStyle.none);
			else if (GUI.Button(pauseRect, pauseButtonImg, GUIStyle.none) && pauseButtonBusy == false)
			{
				AudioController.inst.PlaySound(1);
				StartCoroutine(ShowPauseMenu());
			}

			var tempGuiColor = GUI.color;
			tempGuiColor.a = 1;
			GUI.color = tempGuiColor;
		}
	}

	/// <summary>
	/// Draws the popup with No and Yes buttons. Either button closes it and, if a message name is
	/// set, calls that method on this GameObject with SendMessage and then clears the name so it
	/// fires once. GUI.enabled is left false when the method returns.
	/// </summary>
	public void drawPopupWindow()
	{
		GUI.enabled = true;
		GUI.Box(popupRect, popupString, mySkin.GetStyle("PopupWindow"));
		if (GUI.Button(popupNoRect, "No"))
		{
			AudioController.inst.PlaySound(1);
			showPopupWindow = false;
			if (!string.IsNullOrEmpty(popupMessageNo))
			{
				SendMessage(popupMessageNo);
				popupMessageNo = string.Empty;
			}
		}
		// Only the Yes button is tinted yellow; the tint is set back to white after it.
		GUI.backgroundColor = Color.yellow;
		if (GUI.Button(popupYesRect, "Yes"))
		{
			AudioController.inst.PlaySound(1);
			showPopupWindow = false;
			if (!string.IsNullOrEmpty(popupMessageYes))
			{
				SendMessage(popupMessageYes);
				popupMessageYes = string.Empty;
			}
		}
		GUI.backgroundColor = Color.white;
		GUI.enabled = false;
	}

	/// <summary>
	/// panelWidth becomes the horizontal extent that handleMouseDown uses for the level list.
	/// </summary>
	public void initializeLevelSelectionListMenu()
	{
		panelWidth = levelSelectionListScrollAreaRect.width;
		initialized = true;
	}

    /// <summary>
    /// Sets panelWidth from the list scroll area, the same way initializeLevelSelectionListMenu
    /// does.
    /// </summary>
    public void TapScroller(GUITexture content, double width, double height)
    {
        panelWidth = levelSelectionListScrollAreaRect.width;
    }

    public GUITexture GetContent()
    {
        return _content;
    }

    /// <summary>
    /// Drag step for the leaderboard: movement since the press starts dragging once an enabled axis
    /// moves past scrollFactor, and isDragging stays set until release. Content then moves relative
    /// to the position saved on press.
    /// </summary>
    private void handleMouseMoveLeaderboard()
	{
		totalX = Input.mousePosition.x - firstPos.x;
		totalY = Input.mousePosition.y - firstPos.y;

		if (useVertical && Mathf.Abs(totalY) > scrollFactor)
			isDragging = true;

		if (useHorizontal && Mathf.Abs(totalX) > scrollFactor)
			isDragging = true;

		if (isDragging)
		{
			if (useVertical)
			{
				if (useInvertedVerticalScrolling)
				{
			        // Past the limits, the overshoot is square-rooted to add resistance; e.g. 100
			        // pixels beyond max.y moves only 10.
			        if (totalY < min.y)
			            totalY = min.y - Mathf.Sqrt(min.y - totalY);
			        if (totalY > max.y)
			            totalY = max.y + Mathf.Sqrt(totalY - max.y);
			        contentY = firstPanelPos.y + totalY;
				}
				else
					contentY = firstPanelPos.y - totalY;
			} if (useHorizontal) {
		        if (totalX < min.x)
		            totalX = min.x - Mathf.Sqrt(min.x - totalX);
		        if (totalX > max.x)
		            totalX = max.x + Mathf.Sqrt(totalX - max.x);
		        contentX = firstPanelPos.x + totalX;
			}
		}
	}
	
	/// <summary>
	/// Ends the leaderboard drag and turns the last movement in diff into inertia, with the same y
	/// sign choice as the move handler.
	/// </summary>
	private void handleMouseUpLeaderboard()
	{
		shouldhandleMouseMoveLeaderboard = false;
		isDragging = false;


		if (useVertical)
		{
			if (useInvertedVerticalScrolling)
				inertia.y = diff.y;
			else
				inertia.y = -diff.y;
		}

		if (useHorizontal)
		{
			inertia.x = diff.x;
		}
	}
	
	/// <summary>
	/// Saves the pointer and content start positions and the drag limits. E.g. contentY -50,
	/// contentHeight 800, scrollAreaHeight 300 gives max.y 50 and min.y = min(50, -800 + 300 + 50)
	/// = -450, so contentY stays within -500 to 0.
	/// </summary>
	private void handleMouseDownLeaderboard()
	{
		shouldhandleMouseMoveLeaderboard = true;
		inertia.y = 0;
		inertia.x = 0;
		firstPos.x = Input.mousePosition.x;
		firstPos.y = Input.mousePosition.y;
		firstPanelPos.x = contentX;
		firstPanelPos.y = contentY;
		min.x = Mathf.Min(-contentX, -contentWidth + scrollAreaWidth - contentX);
		min.y = Mathf.Min(-contentY, -contentHeight + scrollAreaHeight - contentY);
		max.x = -contentX;
		max.y = -contentY;
		
		// Bar height is the scroll area times the visible fraction; e.g. 300 * (300 / 800) =
		// 112.5.
		scrollBarVHeight = scrollAreaHeight * Mathf.Max(0, scrollAreaHeight / contentHeight);
	}

	/// <summary>
	/// Same drag logic as the leaderboard version, but it writes _contentX and _contentY for the
	/// level list.
	/// </summary>
	private void handleMouseMove()
	{
		totalX = Input.mousePosition.x - firstPos.x;
		totalY = Input.mousePosition.y - firstPos.y;

		if (useVertical && Mathf.Abs(totalY) > scrollFactor)
			isDragging = true;

		if (useHorizontal && Mathf.Abs(totalX) > scrollFactor) 
			isDragging = true;

		if (isDragging)
		{
			if (useVertical)
			{
				if(useInvertedVerticalScrolling)
				{
			        if (totalY < min.y)
			            totalY = min.y - Mathf.Sqrt(min.y - totalY);
			        if (totalY > max.y)
			            totalY = max.y + Mathf.Sqrt(totalY - max.y);
			        _contentY = firstPanelPos.y + totalY;
				}
				else
					_contentY = firstPanelPos.y - totalY;
			} if (useHorizontal)
			{
		        if (totalX < min.x)
		            totalX = min.x - Mathf.Sqrt(min.x - totalX);
		        if (totalX > max.x)
		            totalX = max.x + Mathf.Sqrt(totalX - max.x);
		        _contentX = firstPanelPos.x + totalX;
			}
		}
	}
	
	/// <summary>
	/// Ends the level-list drag, with inertia taken from diff as in the leaderboard handler.
	/// </summary>
	private void handleMouseUp()
	{
		shouldHandleMouseMove = false;
		isDragging = false;


		if (useVertical)
		{
			if (useInvertedVerticalScrolling)
				inertia.y = diff.y;
			else
				inertia.y = -diff.y;
		}

		if (useHorizontal)
		{
			inertia.x = diff.x;
		}
	}

	/// <summary>
	/// The horizontal limit uses panelWidth, so initializeLevelSelectionListMenu or TapScroller
	/// must run before the first press.
	/// </summary>
	private void handleMouseDown()
	{	
		shouldHandleMouseMove = true;
		inertia.y = 0;
		inertia.x = 0;
		firstPos.x = Input.mousePosition.x;
		firstPos.y = Input.mousePosition.y;
		firstPanelPos.x = _contentX;
		firstPanelPos.y = _contentY;
		min.x = Mathf.Min(-_contentX, -_contentWidth + panelWidth - _contentX);
		min.y = Mathf.Min(-_contentY, -_contentHeight + scrollAreaHeight - _contentY);
		max.x = -_contentX;
		max.y = -_contentY;

		_scrollBarV_Height = scrollAreaHeight * Mathf.Max(0, scrollAreaHeight / _contentHeight);
	}

    /// <summary>
    /// Stores the text and sets hasErrorToShow; this method never clears the flag.
    /// </summary>
    public void showErrorMessage(string incomingErrorMessage)
    {
        errorMessage = incomingErrorMessage;
        hasErrorToShow = true;
    }

    /// <summary>
    /// Resets the level list: scrolls to the top, clears the scene-switch and loading flags, and
    /// takes the button count from the chosen game mode. The first line reads globalGameController
    /// before GameController.GetInstance() assigns it, so the field must already be set.
    /// </summary>
    public void levelSelectionListMenuOnEnable()
    {
        var gameMode = globalGameController.chosenGameMode;
        audioSource = globalGameController.GetComponent(typeof(AudioSource)) as AudioSource;
        offsetAtGameModeWithName = gameMode.hSListIdName;
        currentLyShownListIndex = 0;
        initializeLevelSelectionListMenu();
        alreadyTriggeredSwitchToNextScene = false;
        shouldShowLoadingTexture = false;
        _contentY = 0;
        globalGameController = GameController.GetInstance();
        targetChallengeSceneName = globalGameController.targetChallengeSceneName;
        audioSource = globalGameController.GetComponent(typeof(AudioSource)) as AudioSource;
        buttonCount = globalGameController.chosenGameMode.levelCount;
        // Uses the same visible-fraction formula as the press handlers, with a fixed bar width of
        // 7.
        _scrollBarV_Height = scrollAreaHeight * Mathf.Max(0, scrollAreaHeight / _contentHeight);
        _scrollBarV_Width = 7;
        scrollAreaWidth = levelSelectionListScrollAreaRect.width;
        _scrollBarV_Height = scrollAreaHeight * Mathf.Max(0, scrollAreaHeight / _contentHeight);
    }

    /// <summary>
    /// Draws one row per index below buttonCount, reading dataProviderArray up to that index. Null
    /// entries and rows outside the scroll area are skipped, and each drawn row gets a striped
    /// background plus rank, name and score labels.
    /// </summary>
    public void DoScrollAreaLeaderboard()
    {
        for (var i = 0; i < buttonCount; i++)
        {
            HighscoreListItemObject item = dataProviderArray[i];
            
            if(item == null)
            {
                continue;
            }
            
            // Rows stack at row height plus spacing, shifted by contentY; e.g. height 60, spacing
            // 4 and contentY -100 put row 3 at y 92.
            float y = contentY + i * (leaderboardListScrollAreaRect.height + buttonSpacing);
            
            // Skips rows lying more than a row height plus 20 pixels above the top of the area.
            if (y <= -(leaderboardListScrollAreaRect.height + 20))
            {
                continue;
            }
            
            // The height terms cancel, so this skips rows whose top is at or below
            // scrollAreaHeight.
            if (y - leaderboardListScrollAreaRect.height + leaderboardListScrollAreaRect.height >= scrollAreaHeight)
            {
                continue;
            }
            
            Texture cellBackgroundTexture = null;
            
            // Even rows use the first bar texture and odd rows the second.
            if (i % 2 == 0)
            {
                cellBackgroundTexture = iphoneGUIScoreListItemBar1;
            }
            else
            {
                cellBackgroundTexture = iphoneGUIScoreListItemBar2;
            }
            
            GUI.DrawTexture(new Rect(0, y, leaderboardListScrollAreaRect.width, leaderboardListScrollAreaRect.height), cellBackgroundTexture, ScaleMode.StretchToFill, true, 0);
            
            // A row with no username keeps its background bar but gets no labels.
            if(string.IsNullOrEmpty(item.username))
            {
                continue;
            }

            // Rank is 1-based: i + 1 is added as integers first, and the empty string then turns
            // the sum into text.
            GUI.Label(new Rect(-55, y + 10, 180, buttonHeight),  i + 1 + string.Empty, GUI.skin.GetStyle("challengeSelectionButtonLabelStyle"));    
            
            // Name and score are drawn in black, then the color goes back to white; the rank label
            // uses whatever color was current before.
            GUI.color = Color.black;

            GUI.Label(new Rect(105, y + 10, 350, buttonHeight + 2),  item.username, GUI.skin.GetStyle("challengeSelectionButtonLabelStyle"));
            GUI.Label(new Rect(leaderboardListScrollAreaRect.width - 430, y + 10, 200, buttonHeight),  item.score, GUI.skin.GetStyle("challengeSelectionButtonLabelStyle"));
            
            GUI.color = Color.white;
        }
    }
}
