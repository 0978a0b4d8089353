/*
 * Draws the menu text and two scrolling list screens, the leaderboard and the level selection, for
 * the immediate-mode GUI, so every method here is meant to run inside a Unity GUI pass such as
 * OnGUI. Outline helpers draw shifted copies of a label in an outline colour and then the label
 * itself on top. The leaderboard screen keeps its current list in shared fields: an index, an id
 * and a label name. The two switch methods change those fields and start a score download, and
 * drawMenuLeaderboard reads them on the next frame.
 */
using UnityEngine;

public partial class StandardGUI : MonoBehaviour
{
	public virtual void  writeHeaderTextWithOutline (string textToWrite, Rect posRec)
	{
		// Offsets run from -2 to 2 in steps of 1 on both axes, skipping (0,0), so 24 copies at 35%
		// white go under the main label.
		float thepixeloffsetX = 2;
		GUIStyle outlineStyle = new GUIStyle(systemmessagefontBig);
		outlineStyle.normal.textColor = new Color(1, 1, 1, 0.35f);
		for (float x = -thepixeloffsetX; x <= thepixeloffsetX; x += 1) {
			for (float y = -thepixeloffsetX; y <= thepixeloffsetX; y += 1)
				if (x != 0 || y != 0) {
				posRecOutline = new Rect(posRec.x + x, posRec.y + y, posRec.width, posRec.height);
				GUI.Label(posRecOutline, textToWrite, outlineStyle);
			}
		}
		// The main label is drawn last so it sits on top of the halo; it uses styleBig, while the
		// halo copies systemmessagefontBig.
		GUI.Label(posRec, textToWrite, styleBig);
		
	}
	public virtual void  writeTextWithOutline (string textToWrite, Rect posRec)
	{
		float thepixeloffsetX = 2;
		GUIStyle outlineStyle = new GUIStyle(systemmessagefont);
		outlineStyle.normal.textColor = new Color(1, 1, 1, 1);
		GUIStyle blackoutlineStyle = new GUIStyle(systemmessagefont);
		blackoutlineStyle.normal.textColor = new Color(0, 0, 0, 1);
		for (int x = (int)-thepixeloffsetX; x <= thepixeloffsetX * 2; x += 2) {
			for (int y = (int)-thepixeloffsetX; y <= thepixeloffsetX * 2; y += 2)
				if (x != 0 || y != 0)
					posRecOutline = new Rect(posRec.x + x, posRec.y + y, posRec.width, posRec.height);
		}
		// With an offset of 2 and a step of 2, x and y each take -2, 0 and 2; skipping (0,0)
		// leaves 8 opaque white copies around the label.
		for (int x = (int)-thepixeloffsetX; x <= thepixeloffsetX; x += 2) {
			for (int y = (int)-thepixeloffsetX; y <= thepixeloffsetX; y += 2)
				if (x != 0 || y != 0) {
				posRecOutline = new Rect(posRec.x + x, posRec.y + y, posRec.width, posRec.height);
				GUI.Label(posRecOutline, textToWrite, outlineStyle);
			}
		}
		GUI.Label(posRec, textToWrite, style);
		
	}
	public virtual void  writeSmallTextWithOutline (string textToWrite, Rect posRec)
	{
		// A one-unit offset with a step of 2 gives x and y values of only -1 and 1, so 4 diagonal
		// copies are drawn at 25% black.
		float thepixeloffsetX = 1;
		GUIStyle outlineStyle = new GUIStyle(GUI.skin.GetStyle("challengeSelectionButtonLabelStyle"));
		outlineStyle.normal.textColor = new Color(0, 0, 0, 0.25f);
		GUIStyle blackoutlineStyle = new GUIStyle(GUI.skin.GetStyle("challengeSelectionButtonLabelStyle"));
		blackoutlineStyle.normal.textColor = new Color(0, 0, 0, 1);
		// The shift is applied to posRec before any copy is placed, so on retina devices the
		// outline and the main label move right together by 50.
		if (retinaDevice)
			posRec.x += 50;
		for (int x = (int)-thepixeloffsetX; x <= thepixeloffsetX * 2; x += 2) {
			for (int y = (int)-thepixeloffsetX; y <= thepixeloffsetX * 2; y += 2)
				if (x != 0 || y != 0)
					posRecOutline = new Rect(posRec.x + x, posRec.y + y, posRec.width, posRec.height);
		}
		for (int x = (int)-thepixeloffsetX; x <= thepixeloffsetX; x += 2) {
			for (int y = (int)-thepixeloffsetX; y <= thepixeloffsetX; y += 2)
				if (x != 0 || y != 0) {
				posRecOutline = new Rect(posRec.x + x, posRec.y + y, posRec.width, posRec.height);
				GUI.Label(posRecOutline, textToWrite, outlineStyle);
			}
		}
		customGuiStyleChallengeSelectionButtonSubLabelStyle.normal.textColor = Color.white;
		GUI.Label(posRec, textToWrite, GUI.skin.GetStyle("challengeSelectionButtonLabelStyle"));
		customGuiStyleChallengeSelectionButtonSubLabelStyle.normal.textColor = Color.white;
		
	}
	public virtual void  triggerSwitchToNextList ()
	{
		// contentY goes back to 0 so the new list opens scrolled to the top.
		contentY = 0;
		currentLyShownListIndex++;
		// Wraps past the end; with 3 lists, index 2 becomes 3, which is over 2, so it returns to
		// 0.
		if (currentLyShownListIndex > globalGameController.infoItemsOfModesWithHSListList.length - 1)
			currentLyShownListIndex = 0;
		GameMode thisGameMode = (GameMode)globalGameController.infoItemsOfModesWithHSListList[currentLyShownListIndex];
		// Clearing this flag stops drawMenuLeaderboard from drawing the list group until something
		// sets it true again, so the old scores are not shown under the new title.
		initializedLeaderboardList = false;
		offsetAtGameModeWithName = thisGameMode.hSListIdName;
		offsetAtGameModeLabelName = thisGameMode.challengeModeLabelName;
		hasHighscoresLoadingErrorToShow = false;
		// The download runs as a coroutine on hsControllerScript, keyed by the new list's
		// hSListIdName.
		hsControllerScript.StartCoroutine(hsControllerScript.getScores(offsetAtGameModeWithName));
		
	}
	public virtual void  triggerSwitchToPreviousList ()
	{
		hasHighscoresLoadingErrorToShow = false;
		contentY = 0;
		currentLyShownListIndex--;
		// Wraps below zero; with 3 lists, index 0 becomes -1 and then 2.
		if (currentLyShownListIndex < 0)
			currentLyShownListIndex = globalGameController.infoItemsOfModesWithHSListList.length - 1;
		GameMode thisGameMode = (GameMode)globalGameController.infoItemsOfModesWithHSListList[currentLyShownListIndex];
		initializedLeaderboardList = false;
		offsetAtGameModeWithName = thisGameMode.hSListIdName;
		offsetAtGameModeLabelName = thisGameMode.challengeModeLabelName;
		hsControllerScript.StartCoroutine(hsControllerScript.getScores(offsetAtGameModeWithName));
		
	}
	public virtual void  drawMenuLeaderboard ()
	{
		GUI.skin = mySkin;
		Color origGuiColor = GUI.color;
		// Index 9 is this screen's slot in the per-menu opacity, angle, position and scale arrays.
		origGuiColor.a = guiOpacity[9];
		GUI.color = origGuiColor;
		quat.eulerAngles = matAngle[9];
		// matPos holds fractions of the screen size; they are rounded to whole pixels before the
		// matrix is built.
		matpos = new Vector3(Mathf.Round(Screen.width * matPos[9].x), Mathf.Round(Screen.height * matPos[9].y), matPos[9].z);
		GUI.matrix = guiMatrix * Matrix4x4.TRS(matpos, quat, Vector3.Scale(matScale[9], globalScale));
		// Portrait and landscape layouts use different template rects. They are copied into temp
		// fields so the iPad adjustments below never change the templates.
		if (!orientationIsLandscape) {
			leaderboardTempTitleRect = leaderboardTitleRect;
			leaderboardTempB1Rect = creditsB1Rect;
		} else {
			leaderboardTempTitleRect = leaderboardTitleLRect;
			leaderboardTempB1Rect = creditsB1LRect;
		}
		leaderboardTempTitleRect.y -= ipadTopBarDifference;
		leaderboardTempB1Rect.y += ipadBottomBarDifference;
		leaderboardTempTitleRect.x -= iPadLeftEdgeDifference;
		leaderboardTempB1Rect.x -= iPadLeftEdgeDifference;
		leftArrowButtonRect.y = rightArrowButtonRect.y = headerLabelY - 20;
		// Coordinates here are measured from a centred origin, so -(Screen.width / 2) + 20 puts
		// the title 20 units in from the left edge.
		leaderboardTempTitleRect.x = -(Screen.width / 2) + 20;
		leaderboardTempTitleRect.width = Mathf.Min(Screen.width - 15, leaderboardTempTitleRect.width);
		drawHeaderLabel(leaderboardTempTitleRect, offsetAtGameModeLabelName + " mode top 100");
		if (hasHighscoresLoadingErrorToShow)
			GUI.Label(new Rect(leaderboardTempTitleRect.x, -Screen.height / 2 + 150, leaderboardTempTitleRect.width, leaderboardTempTitleRect.height), "Could not load scores. Please try again later with stable internet connection.", mySkin.GetStyle("LargeLabel"));
		buttonHeight = (int)leaderboardTempB1Rect.height;
		Color origGuiColor3 = GUI.color;
		origGuiColor3.a = 0.97f;
		GUI.color = origGuiColor3;
		GUI.depth = 1;
		// The arrows appear only when there is more than one list to cycle through, the index is
		// valid, and no scene switch has started.
		if (globalGameController.infoItemsOfModesWithHSListList.length > 1 && currentLyShownListIndex >= 0 && !alreadyTriggeredSwitchToNextScene) {
            leftArrowButtonRect.y = rightArrowButtonRect.y = headerLabelY + 10;
			leftArrowButtonRect.x = -(Screen.width / 2) - 15;
			rightArrowButtonRect.x = Screen.width / 2 - 50;
			// Retina devices move the arrows further outward and 35 units lower than the
			// non-retina layout.
			if (Blackbox.retinaDevice) {
				leftArrowButtonRect.x = -(Screen.width / 2) - 25;
				rightArrowButtonRect.x = Screen.width / 2 - 85;
				leftArrowButtonRect.y = rightArrowButtonRect.y = headerLabelY + 45;
			}
			if (GUI.Button(leftArrowButtonRect, string.Empty, customGuiStyleIphoneLeftArrowButtonStyle)) {
				if (audioSource)
					audioSource.Play();
				triggerSwitchToPreviousList();
			}
			if (GUI.Button(rightArrowButtonRect, string.Empty, customGuiStyleIphoneRightArrowButtonStyle)) {
				if (audioSource)
					audioSource.Play();
				triggerSwitchToNextList();
			}
		}
		scrollAreaHeight = bottomBarRect.y - (topBarRect.y + topBarRect.height);
		GUI.SetNextControlName("back");
		leaderboardTempB1Rect.y = bottomButtonRowY;
		leaderboardTempB1Rect.x = -470;
		leaderboardTempB1Rect.y = 320 - leaderboardTempB1Rect.height;
		leaderboardTempB1Rect.x = -(Screen.width / 2) + 10;
		// The button ends up 10 units in from the left and bottom edges of the centred frame.
		leaderboardTempB1Rect.y = Screen.height / 2 - (leaderboardTempB1Rect.height + 10);
		// Back clears the error flag, then starts the camera, bar and menu animations together.
		// Menu 9 is this screen and gets (0,-1,0) and 0, while menu 4 gets (0,0,0) and 1.
		if (GUI.Button(leaderboardTempB1Rect, "Back")) {
			AudioController.inst.PlaySound(1);
			hasHighscoresLoadingErrorToShow = false;
			if (titleMainMenuScrollSceneInAndOut)
				StartCoroutine(AnimateCamera(105, 0, 0.5f));
			StartCoroutine(AnimateBars(tileMainMenuTopBarY, tileMainMenuBottomBarY, 0.5f));
			StartCoroutine(AnimateMenu(9, new Vector3(0, -1, 0), 0, 0.5f));
			StartCoroutine(AnimateMenu(4, new Vector3(0, 0, 0), 1f, 0.5f));
		}
		// Screens wider than 480 get 1093 by 1230; smaller ones get 512 by 512.
		if (Screen.width > 480) {
			generalUsageRect.width = 1093;
			generalUsageRect.height = 1230;
		} else {
			generalUsageRect.width = 512;
			generalUsageRect.height = 512;
		}
		scrollAreaWidth = leaderboardListScrollAreaRect.width;
		// For example, 20 rows at a height of 60 give 1200. This is compared with the area height
		// to decide whether the content overflows.
		_contentHeight = buttonCount * buttonHeight;
		if (initializedLeaderboardList) {
			GUI.depth = 2;
			gridItemHeight = (int)characterCustomizationButtonRect.width;
			float max_y = Screen.height / 2 - (leaderboardTempB1Rect.height + 10);
			// For example, with a screen height of 768, gridItemHeight 100 and scrollAreaHeight
			// 500, the candidates are -264 and -230. Max picks -230. With a 60-high back button,
			// max_y is 314 and the new height is 314 + 230 - 40 = 504.
			float min_y = Mathf.Max(-Screen.height / 2 + gridItemHeight + 20, -(scrollAreaHeight / 2) + 20);
			// The area ends 40 units above max_y, leaving a margin above the back button; the group
			// and the scroll limits both use this height.
			scrollAreaHeight = max_y - min_y - 40;
			leaderboardListScrollAreaRect.width = scrollAreaWidth;
			GUI.BeginGroup(new Rect(leaderboardListScrollAreaRect.x, min_y, leaderboardListScrollAreaRect.width, scrollAreaHeight), string.Empty);
			DoScrollAreaLeaderboard();
			GUI.EndGroup();
		}
		// This branch runs only when the rows are taller than the visible area.
		if (initializedLeaderboardList && !(_contentHeight <= scrollAreaHeight)) {
			Color origGuiColor2 = GUI.color;
			origGuiColor2.a = 0.7f;
			GUI.color = origGuiColor2;
			scrollBarVX = (int)(leaderboardListScrollAreaRect.x + leaderboardListScrollAreaRect.width - 3);
			Color origGuiColor4 = GUI.color;
			origGuiColor4.a = 1;
			GUI.color = origGuiColor4;
		}
	}
	public virtual void  drawLevelSelectionList ()
	{
		Color origGuiColor = GUI.color;
		origGuiColor.a = guiOpacity[7];
		GUI.color = origGuiColor;
		quat.eulerAngles = matAngle[7];
		// Index 7 is the level selection menu's slot in the shared opacity, angle, position and
		// scale arrays.
		matpos = new Vector3(Mathf.Round(Screen.width * matPos[7].x), Mathf.Round(Screen.height * matPos[7].y), matPos[7].z);
		GUI.matrix = guiMatrix * Matrix4x4.TRS(matpos, quat, Vector3.Scale(matScale[7], globalScale));
		Rect titleRect = new Rect();
		Rect backRect = new Rect();
		Rect createLevelsRect = new Rect();
		if (!orientationIsLandscape) {
			titleRect = creditsTitleRect;
			backRect = creditsB1Rect;
			createLevelsRect = buttonRectSendFeedback;
		} else {
			titleRect = creditsTitleLRect;
			backRect = creditsB1LRect;
			createLevelsRect = buttonLRectSendFeedback;
		}
		titleRect.y -= ipadTopBarDifference;
		backRect.y += ipadBottomBarDifference;
		titleRect.x -= iPadLeftEdgeDifference;
		backRect.x -= iPadLeftEdgeDifference;
		createLevelsRect.x += iPadLeftEdgeDifference;
		createLevelsRect.y -= ipadBottomBarDifference;
		// The button is placed flush with the top edge, 5 units in from the right edge.
		createLevelsRect.x = Screen.width / 2 - (createLevelsRect.width + 5);
		createLevelsRect.y = -Screen.height / 2;
		GUI.SetNextControlName("editLevels");
		// Only the mode whose list id is "cannonball" offers the editor button.
		if (globalGameController.chosenGameMode.hSListIdName == "cannonball") {
			if (GUI.Button(createLevelsRect, "Create Levels")) {
				globalGameController.setPause(false);
				Blackbox.inLevelEditor = true;
				StartCoroutine(closeGUIKitGUI());
				// Before switchToEditor runs, the chosen mode is swapped for the
				// "levelEditorCannonball" entry of challengeModesInfoHashList, with the game
				// unpaused and the GUI closing.
				globalGameController.chosenGameMode = (GameMode)globalGameController.challengeModesInfoHashList["levelEditorCannonball"];
				globalGameController.setPause(false);
				globalGameController.switchToEditor();
			}
		}
		titleRect.x = -(Screen.width / 2) + 20;
		drawHeaderLabel(titleRect, "Levels");
		buttonHeight = (int)backRect.height;
		Color origGuiColor3 = GUI.color;
		origGuiColor3.a = 0.97f;
		GUI.color = origGuiColor3;
		GUI.SetNextControlName("back");
		backRect.y = bottomButtonRowY;
		backRect.x = -(Screen.width / 2) + 10;
		backRect.y = Screen.height / 2 - (backRect.height + 10);
		if (GUI.Button(backRect, "Back")) {
			AudioController.inst.PlaySound(1);
			if (titleMainMenuScrollSceneInAndOut)
				StartCoroutine(AnimateCamera(105, 0, 0.5f));
			StartCoroutine(AnimateBars(tileMainMenuTopBarY, tileMainMenuBottomBarY, 0.5f));
			// Menu 6 gets (0,0,0) and 1, while this screen, menu 7, gets (1.5,0,0) and 0.
			StartCoroutine(AnimateMenu(6, new Vector3(0, 0, 0), 1f, 0.5f));
			StartCoroutine(AnimateMenu(7, new Vector3(1.5f, 0, 0), 0, 0.5f));
		}
		if (Screen.width > 480) {
			generalUsageRect.width = 1093;
			generalUsageRect.height = 1230;
		} else {
			generalUsageRect.width = 512;
			generalUsageRect.height = 512;
		}
		scrollAreaWidth = levelSelectionListScrollAreaRect.width;
		_contentHeight = buttonCount * buttonHeight;
		if (initialized) {
			GUI.depth = 2;
			// On retina devices the starting height comes from bottomButtonRowY and the
			// leaderboard's scroll rect, not from the value left by the last frame.
			if (retinaDevice)
				scrollAreaHeight = bottomButtonRowY - leaderboardListScrollAreaRect.y;
			gridItemHeight = (int)characterCustomizationButtonRect.width;
			float max_y = Screen.height / 2 - (backRect.height + 10);
			// This screen takes the lower of the two candidates, unlike the leaderboard, which
			// takes the higher. With height 768, gridItemHeight 100 and scrollAreaHeight 500, the
			// result is min(-264, -270) = -270. Non-retina then adds 40, giving -230.
			float min_y = Mathf.Min(-Screen.height / 2 + gridItemHeight + 20, -(scrollAreaHeight / 2) - 20);
			if (!Blackbox.retinaDevice)
				min_y += 40;
			// No margin is subtracted here, so the area reaches all the way to max_y.
			scrollAreaHeight = max_y - min_y;
			GUI.BeginGroup(new Rect(levelSelectionListScrollAreaRect.x, min_y, levelSelectionListScrollAreaRect.width, scrollAreaHeight), string.Empty);
			DoScrollAreaLevelSelectionList();
			GUI.EndGroup();
		}
		if (initialized && !(_contentHeight <= scrollAreaHeight)) {
			Color origGuiColor2 = GUI.color;
			origGuiColor2.a = 0.7f;
			GUI.color = origGuiColor2;
			// The scrollbar is drawn in three parts: a 3-unit top cap, a stretched middle and a
			// 3-unit bottom cap.
			GUI.DrawTexture(new Rect(_scrollBarV_X, _scrollBarV_Y, _scrollBarV_Width, 3), iphoneGUIScrollbarTop, ScaleMode.StretchToFill, true, 0);
			// The middle is drawn only when the bar is taller than the two caps; a height of 50
			// gives a middle of 44 starting 3 below the top.
			if (!(_scrollBarV_Height <= 6))
				GUI.DrawTexture(new Rect(_scrollBarV_X, _scrollBarV_Y + 3, _scrollBarV_Width, _scrollBarV_Height - 6), iphoneGUIScrollbarMiddle, ScaleMode.StretchToFill, true, 0);
			// Max keeps the bottom cap at least 3 units down, so a bar 4 high puts it at +3 rather
			// than +1, directly under the top cap.
			GUI.DrawTexture(new Rect(_scrollBarV_X, _scrollBarV_Y + Mathf.Max(3, _scrollBarV_Height - 3), _scrollBarV_Width, 3), iphoneGUIScrollbarBottom, ScaleMode.StretchToFill, true, 0);
			Color origGuiColor4 = GUI.color;
			origGuiColor4.a = 1;
			GUI.color = origGuiColor4;
		}
	}
}
