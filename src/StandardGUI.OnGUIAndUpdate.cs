/*
 * Draws a rotatable, scalable immediate-mode menu system every GUI pass and runs the drag, inertia
 * and spring-back physics for two scrolling lists every frame. OnGUI builds a global GUI matrix,
 * then visits menu screens by index 0 to 9. A screen is drawn only while its guiOpacity entry is
 * above zero and its matPos entry lies inside the square from -1 to 1. Screens 0, 2 and 4 to 9
 * also switch their container GameObject on or off to match. Update sets orientationIsLandscape,
 * which OnGUI uses to choose layouts, and reads the bar rects that OnGUI computes to bound the
 * level list. Buttons start AnimateMenu coroutines keyed by the same screen indices.
 */
using UnityEngine;

public partial class StandardGUI : MonoBehaviour {
  /// <summary>
  /// Unity may call this several times per frame, once for each GUI event. Everything is drawn in
  /// the order called, so later screens, the popup and the fader paint over earlier ones.
  /// </summary>
  public void OnGUI () {
    GUI.skin = mySkin;
    // Coordinates here are centre-relative, and Screen.height / 2 is integer division. With height
    // 800 and generalButtonHeight 60, this gives 800 - (60 + 400 + 50) = 290.
    bottomButtonRowY = Screen.height - (generalButtonHeight + Screen.height / 2 + 50);
    // With height 800, this gives 10 - 400 - 20 = -410, which is 410 px above the centre of the
    // GUI space.
    headerLabelY = 10 - Screen.height / 2 - 20;
    if (Blackbox.retinaDevice) headerLabelY -= 50;
    if (mainMenuOn || pauseMenuOn) {
      quat.eulerAngles = new Vector3(0, 0, matrixAngle + offsetAngle);
      // When globalPos is zero, the origin moves to the screen centre, so every rect below is
      // measured from the middle. The values are rounded to whole pixels.
      matpos = new Vector3(Mathf.Round(Screen.width * (0.5f + globalPos.x)), Mathf.Round(Screen.height * (0.5f + globalPos.y)), globalPos.z);
      GUI.matrix = Matrix4x4.TRS(matpos, quat, globalScale);
      // Cached so that each screen's own transform is multiplied onto this global matrix rather
      // than onto the previous screen's matrix.
      guiMatrix = GUI.matrix;
      // The background texture is drawn only while screen 0 sits outside the visibility square.
      if (!new Rect(-1, -1, 2, 2).Contains(matPos[0])) if (backgroundImg) {
        Color color;
        color = GUI.color;
        // The background fades with currentBGOpacity, scaled down by backgroundMaxOpacity.
        color.a = currentBGOpacity * backgroundMaxOpacity;
        GUI.color = color;
        // The background is a square sized from the longer side so it covers the view. For
        // example, width 1280 and backgroundSizeFactor 0.1 give a square at -768 with side 1536.
        if (Screen.width > Screen.height) {
          GUI.DrawTexture(new Rect((-0.5f - backgroundSizeFactor) * Screen.width, (-0.5f - backgroundSizeFactor) * Screen.width, Screen.width * (1 + backgroundSizeFactor * 2), Screen.width * (1 + backgroundSizeFactor * 2)), backgroundImg);
        } else {
          GUI.DrawTexture(new Rect((-0.5f - backgroundSizeFactor) * Screen.height, (-0.5f - backgroundSizeFactor) * Screen.height, Screen.height * (1 + backgroundSizeFactor * 2), Screen.height * (1 + backgroundSizeFactor * 2)), backgroundImg);
        }
        // Alpha goes back to 1 so controls drawn afterwards are not faded by the background alpha.
        color = GUI.color;
        color.a = 1;
        GUI.color = color;
      }
      if (bgBarsBgImg) {
        Color color;
        color = GUI.color;
        color.a = currentBGOpacity * backgroundMaxOpacity;
        GUI.color = color;
        // These rects are not drawn here, but Update reads them to place the level list between
        // the bars. The top bar's bottom edge ends at topBarPos * scaleFactor - 2.
        bgTopBarRect.x = (-0.5f - backgroundSizeFactor) * Screen.width;
        bgTopBarRect.y = -Screen.height * 1f - 2;
        bgTopBarRect.width = Screen.width * (1 + backgroundSizeFactor * 2);
        bgTopBarRect.height = Screen.height * 1f + topBarPos * scaleFactor;
        bgBottomBarRect.x = (-0.5f - backgroundSizeFactor) * Screen.width;
        bgBottomBarRect.y = bottomBarPos * scaleFactor + ipadBottomBarDifference;
        bgBottomBarRect.width = Screen.width * (1 + backgroundSizeFactor * 2);
        bgBottomBarRect.height = Screen.height * 1f;
        if (Screen.width > Screen.height) {
          color = GUI.color;
          color.a = 0.9f;
          GUI.color = color;
          color = GUI.color;
          color.a = 0.9f;
          GUI.color = color;
          color = GUI.color;
          color.a = 1f;
          GUI.color = color;
        }
      }
      Color menuColor;
      menuColor = GUI.color;
      menuColor.a = 0.9f;
      GUI.color = menuColor;
      menuColor = GUI.color;
      menuColor.a = 1;
      GUI.color = menuColor;
      // While a popup is open, every menu control drawn below is disabled. GUI.enabled is turned
      // back on near the end of this method once the popup has closed.
      if (showPopupWindow) GUI.enabled = false;
      // targetMenuScreenContainerGO is a scratch field that is reused for each screen's container
      // below.
      targetMenuScreenContainerGO = menuScreenContainerGameObjects[0];
      // Rect.Contains tests only x and y. A screen moved to x 1.5 counts as off-screen and is
      // skipped even while its opacity is still above 0.
      if (guiOpacity[0] > 0 && new Rect(-1, -1, 2, 2).Contains(matPos[0])) {
        // The active state is checked first so that SetActiveRecursively is called only when the
        // state actually changes, not on every GUI pass.
        if (!targetMenuScreenContainerGO.active) targetMenuScreenContainerGO.SetActiveRecursively(true);
        Color color;
        color = GUI.color;
        color.a = guiOpacity[0];
        GUI.color = color;
        quat.eulerAngles = matAngle[0];
        // matPos is a fraction of the screen size. For example, x 1.5 on a 1000 px wide screen
        // puts the screen 1500 px right of the global origin.
        matpos = new Vector3(Mathf.Round(Screen.width * matPos[0].x), Mathf.Round(Screen.height * matPos[0].y), matPos[0].z);
        // The screen's own scale is multiplied component-wise with globalScale.
        GUI.matrix = guiMatrix * Matrix4x4.TRS(matpos, quat, Vector3.Scale(matScale[0], globalScale));
        GUI.SetNextControlName("start");
        // This right-aligns the button with a 10 px margin. With width 1000 and a button 200 wide,
        // x = 500 - 210 = 290.
        mainMenuB1Rect.x = Screen.width / 2 - (mainMenuB1Rect.width + 10);
        // The banner button opens an external store page in the browser.
        if (GUI.Button(new Rect(Screen.width / 2 - (bannerEternalBubblesPlayStore.width + 200), Screen.height / 2 - (bannerEternalBubblesPlayStore.height), bannerEternalBubblesPlayStore.width, bannerEternalBubblesPlayStore.height), bannerEternalBubblesPlayStore)) Application.OpenURL("http://play.google.com/store/apps/details?id=com.example.puzzlegame");
        if (GUI.Button(mainMenuB1Rect, startButtonName)) switchToMenuChallengeSelection();
        GUI.backgroundColor = GUI.contentColor = Color.white;
        // Places the button in the bottom-left corner of the centre-origin space, 10 px from each
        // edge.
        mainMenuB2Rect.x = -(Screen.width / 2) + 10;
        mainMenuB2Rect.y = Screen.height / 2 - (mainMenuB2Rect.height + 10);
        if (GUI.Button(mainMenuB2Rect, settingsButtonName)) switchToMenuSettings();
        mainMenuB3Rect.x = Screen.width / 2 - (mainMenuB3Rect.width + 10);
        mainMenuB3Rect.y = Screen.height / 2 - (mainMenuB3Rect.height + 10);
        if (GUI.Button(mainMenuB3Rect, infoButtonName)) switchToMenuMainInfo();
        // Rect is a struct, so mainMenuNewsTempRect is a copy. Adding ipadBottomBarDifference
        // below therefore never builds up on the stored layout rects.
        if (!orientationIsLandscape) mainMenuNewsTempRect = mainMenuNewsRect; 
        else mainMenuNewsTempRect = mainMenuNewsLRect;
        mainMenuNewsTempRect.y = mainMenuNewsTempRect.y + ipadBottomBarDifference;
        // Because && short-circuits, the news button is not even drawn unless both newsText and
        // newsURL are non-empty.
        if (newsText != string.Empty && newsURL != string.Empty && GUI.Button(mainMenuNewsTempRect, newsText, GUI.skin.GetStyle("NewsBox"))) {
          AudioController.inst.PlaySound(1);
          if (newsTextTargetURL != string.Empty) {
            // The click does not open the link directly. It shows the popup with a question and
            // sets popupMessageYes, and drawPopupWindow later in this method handles it.
            showPopupWindow = true;
            popupString = "Open Link in Browser?";
            popupMessageYes = "OpenLink";
          }
        }
      } else {
        if (targetMenuScreenContainerGO.active) targetMenuScreenContainerGO.SetActiveRecursively(false);
      }
      // Screen 1 holds the settings and pause controls. It has no container GameObject to toggle.
      if (guiOpacity[1] > 0) if (new Rect(-1, -1, 2, 2).Contains(matPos[1])) {
        Color color;
        color = GUI.color;
        color.a = guiOpacity[1];
        GUI.color = color;
        quat.eulerAngles = matAngle[1];
        matpos = new Vector3(Mathf.Round(Screen.width * matPos[1].x), Mathf.Round(Screen.height * matPos[1].y), matPos[1].z);
        GUI.matrix = guiMatrix * Matrix4x4.TRS(matpos, quat, Vector3.Scale(matScale[1], globalScale));
        Rect settingsTitleRect;
        Rect settingsSlider1Rect;
        Rect settingsSlider2Rect;
        Rect settingsB1Rect;
        Rect settingsB2Rect;
        Rect buttonRectSendFeedback;
        // These locals shadow the fields with struct copies, so the iPad offsets applied below
        // change only this pass's layout.
        if (!orientationIsLandscape) {
          settingsTitleRect = this.settingsTitleRect;
          settingsSlider1Rect = this.settingsSlider1Rect;
          settingsSlider2Rect = this.settingsSlider2Rect;
          settingsB1Rect = this.settingsB1Rect;
          settingsB2Rect = this.settingsB2Rect;
          buttonRectSendFeedback = this.buttonRectSendFeedback;
        } else {
          settingsTitleRect = this.settingsTitleLRect;
          settingsSlider1Rect = this.settingsSlider1LRect;
          settingsSlider2Rect = this.settingsSlider2LRect;
          settingsB1Rect = this.settingsB1LRect;
          settingsB2Rect = this.settingsB2LRect;
          buttonRectSendFeedback = this.buttonLRectSendFeedback;
        }
        settingsTitleRect.y = settingsTitleRect.y - ipadTopBarDifference;
        settingsB1Rect.y = settingsB1Rect.y + ipadBottomBarDifference;
        settingsTitleRect.x = settingsTitleRect.x - iPadLeftEdgeDifference;
        settingsB1Rect.x = settingsB1Rect.x - iPadLeftEdgeDifference;
        settingsB2Rect.y = settingsB2Rect.y + ipadBottomBarDifference;
        buttonRectSendFeedback.x = buttonRectSendFeedback.x + iPadLeftEdgeDifference;
        buttonRectSendFeedback.y = buttonRectSendFeedback.y - ipadBottomBarDifference;
        // The customize button ends up pinned to the top-right corner. With width 1000 and a
        // button 150 wide, x = 500 - 155 = 345 and y is the top edge.
        buttonRectSendFeedback.x = Screen.width / 2 - (buttonRectSendFeedback.width + 5);
        buttonRectSendFeedback.y = -(Screen.height / 2);
        GUI.SetNextControlName("customizecharacter");
        if (GUI.Button(buttonRectSendFeedback, "Customize Bob")) switchToMenuCharacterCustomization();
        settingsTitleRect.x = -(Screen.width / 2) + 20;
        drawHeaderLabel(settingsTitleRect, "Settings");
        // Both sliders return a level between 0 and 1, stored straight back into the fields.
        musicLevel = GUI.HorizontalSlider(settingsSlider1Rect, musicLevel, 0, 1f, mySkin.GetStyle("musicSlider"), mySkin.GetStyle("musicSliderThumb"));
        soundLevel = GUI.HorizontalSlider(settingsSlider2Rect, soundLevel, 0, 1f, mySkin.GetStyle("musicSlider"), mySkin.GetStyle("soundSliderThumb"));
        // A save happens once more than checkSettingsAtThisInterval seconds of real time have
        // passed since lastTimeSettingsWereChecked. Real time keeps running even when timeScale is
        // zero.
        if (Time.realtimeSinceStartup - checkSettingsAtThisInterval > lastTimeSettingsWereChecked) SaveSettings();
        // When opened as a pause menu, this screen offers Quit and Resume; from the main menu it
        // offers only Back.
        if (pauseMenuOn) {
          if (GUI.Button(settingsB1Rect, "Quit")) {
            AudioController.inst.PlaySound(1);
            showPopupWindow = true;
            popupString = "Do you really want to quit?";
            popupMessageYes = "QuitToMainMenu";
          }
          if (GUI.Button(settingsB2Rect, "Resume")) {
            AudioController.inst.PlaySound(1);
            // Screen 1 is sent to (1.5, 0, 0), which is outside the visibility square, while
            // CloseMenu runs as a separate coroutine.
            StartCoroutine(AnimateMenu(1, new Vector3(1.5f, 0, 0), 0, 0.5f));
            StartCoroutine(CloseMenu());
          }
        } else {
          settingsB1Rect.x = -(Screen.width / 2) + 10;
          settingsB1Rect.y = Screen.height / 2 - (settingsB1Rect.height + 10);
          if (GUI.Button(settingsB1Rect, "Back")) {
            AudioController.inst.PlaySound(1);
            // Back reverses the transition from the main menu. The camera pan is optional, the
            // bars return to their main-menu positions, screen 0 returns to the centre, and screen
            // 1 slides out.
            if (titleMainMenuScrollSceneInAndOut) StartCoroutine(AnimateCamera(mainMenuTitleCamTargetPosX, 1, 0.5f));
            StartCoroutine(AnimateBars(tileMainMenuTopBarY, tileMainMenuBottomBarY, 0.5f));
            StartCoroutine(AnimateMenu(0, new Vector3(0, 0, 0), 1f, 0.5f));
            StartCoroutine(AnimateMenu(1, new Vector3(1.5f, 0, 0), 0, 0.5f));
          }
        }
      }
      // Screens 2 and 4 to 9 follow the same pattern as screen 0: show the container and draw
      // while visible, otherwise hide it.
      targetMenuScreenContainerGO = menuScreenContainerGameObjects[2];
      if (guiOpacity[2] > 0 && new Rect(-1, -1, 2, 2).Contains(matPos[2])) {
        if (!targetMenuScreenContainerGO.active) targetMenuScreenContainerGO.SetActiveRecursively(true);
        drawCreditsMenu();
      } else {
        // Swipe input for the credits screen is switched off while the screen is hidden, so
        // gestures do not reach it.
        if (infoSwipeControl.controlEnabled) infoSwipeControl.controlEnabled = false;
        if (targetMenuScreenContainerGO.active) targetMenuScreenContainerGO.SetActiveRecursively(false);
      }
      if (guiOpacity[3] > 0 && new Rect(-1, -1, 2, 2).Contains(matPos[3])) {
        // Screen 3 has no container GameObject; only its swipe control is switched off when
        // hidden.
        drawLevelSelectionPagingGUIKitStyle();
      } else {
        if (levelSelectionSwipeControl.controlEnabled) levelSelectionSwipeControl.controlEnabled = false;
      }
      targetMenuScreenContainerGO = menuScreenContainerGameObjects[4];
      if (guiOpacity[4] > 0 && new Rect(-1, -1, 2, 2).Contains(matPos[4])) {
        if (!targetMenuScreenContainerGO.active) targetMenuScreenContainerGO.SetActiveRecursively(true);
        drawMainInfoMenu();
      } else {
        if (targetMenuScreenContainerGO.active) targetMenuScreenContainerGO.SetActiveRecursively(false);
      }
      targetMenuScreenContainerGO = menuScreenContainerGameObjects[5];
      if (guiOpacity[5] > 0 && new Rect(-1, -1, 2, 2).Contains(matPos[5])) {
        if (!targetMenuScreenContainerGO.active) targetMenuScreenContainerGO.SetActiveRecursively(true);
        drawChangelogMenu();
      } else {
        if (targetMenuScreenContainerGO.active) targetMenuScreenContainerGO.SetActiveRecursively(false);
      }
      targetMenuScreenContainerGO = menuScreenContainerGameObjects[6];
      if (guiOpacity[6] > 0 && new Rect(-1, -1, 2, 2).Contains(matPos[6])) {
        if (!targetMenuScreenContainerGO.active) targetMenuScreenContainerGO.SetActiveRecursively(true);
        drawChallengeSelectionMenu();
      } else {
        if (targetMenuScreenContainerGO.active) targetMenuScreenContainerGO.SetActiveRecursively(false);
      }
      targetMenuScreenContainerGO = menuScreenContainerGameObjects[7];
      if (guiOpacity[7] > 0 && new Rect(-1, -1, 2, 2).Contains(matPos[7])) {
        if (!targetMenuScreenContainerGO.active) targetMenuScreenContainerGO.SetActiveRecursively(true);
        drawLevelSelectionList();
      } else {
        if (targetMenuScreenContainerGO.active) targetMenuScreenContainerGO.SetActiveRecursively(false);
      }
      targetMenuScreenContainerGO = menuScreenContainerGameObjects[8];
      if (guiOpacity[8] > 0 && new Rect(-1, -1, 2, 2).Contains(matPos[8])) {
        if (!targetMenuScreenContainerGO.active) targetMenuScreenContainerGO.SetActiveRecursively(true);
        drawMenuCharacterCustomization();
      } else {
        if (targetMenuScreenContainerGO.active) targetMenuScreenContainerGO.SetActiveRecursively(false);
      }
      targetMenuScreenContainerGO = menuScreenContainerGameObjects[9];
      if (guiOpacity[9] > 0 && new Rect(-1, -1, 2, 2).Contains(matPos[9])) {
        if (!targetMenuScreenContainerGO.active) targetMenuScreenContainerGO.SetActiveRecursively(true);
        drawMenuLeaderboard();
      } else {
        if (targetMenuScreenContainerGO.active) targetMenuScreenContainerGO.SetActiveRecursively(false);
      }
    }
    // The popup is drawn after all menu screens so it appears on top, and its own controls must
    // re-enable GUI to be usable. Once it closes, GUI.enabled is restored here.
    if (showPopupWindow) drawPopupWindow(); 
    else if (!GUI.enabled) GUI.enabled = true;
    if (showInGamePauseButton) if (pauseButtonImg) drawPauseButton();
    // The matrix is reset to identity so the fader covers real screen pixels whatever rotation,
    // position or scale the menus used.
    GUI.matrix = Matrix4x4.identity;
    if (currentFaderOpacity > 0) {
      Color color;
      color = GUI.color;
      color.a = currentFaderOpacity;
      GUI.color = color;
      // A full-screen texture whose alpha is currentFaderOpacity. Alpha is reset to 1 afterwards.
      GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), faderImg);
      color = GUI.color;
      color.a = 1f;
      GUI.color = color;
    }
  }
  /// <summary>
  /// Refreshes the cams array with every Camera in the scene. Update walks this array whenever
  /// rotateCamerasWithMatrixAngle is set.
  /// </summary>
  public void rotateCamToAddressGlowBug () {
    if (rotateCamerasWithMatrixAngle) {
      cams = (Camera[])FindObjectsOfType(typeof (Camera));
      for (var index = 0; index < cams.Length; index++) {
      }
    }
  }
  /// <summary>
  /// Runs once per frame. It sets the orientation and camera rotation, reloads resources on scale
  /// changes, and steps the scroll physics of the level list and the leaderboard.
  /// </summary>
  public void Update () {
    // Either flag stops all menu handling for the frame, including the escape key.
    if (showingWheelchairBob) return;
    if (menuClosedByGameController) return;
    // Escape opens the pause menu only during play, when neither menu is showing. Unity also
    // reports the Android back key as escape.
    if (!mainMenuOn && !pauseMenuOn && Input.GetKeyUp("escape")) StartCoroutine(ShowPauseMenu());
    // The angle is wrapped into 0 to 360, so -90 becomes 270 and 450 becomes 90.
    matrixAngleClamped = matrixAngle;
    while (matrixAngleClamped < 0) matrixAngleClamped += 360;
    while (matrixAngleClamped > 360) matrixAngleClamped -= 360;
    // The view counts as landscape in three cases. First, when both sides exceed 480 *
    // scaleFactor. Second, when the width is under it and the GUI is turned near 90 or 270
    // degrees. Third, when the height is under it and the GUI is near 0 or 180 degrees. For
    // example, 320x480 at scale 1 and angle 90 matches the second case.
    if (Screen.width > 480 * scaleFactor && Screen.height > 480 * scaleFactor || (Screen.width < 480 * scaleFactor && (matrixAngleClamped > 45 && matrixAngleClamped < 135 || matrixAngleClamped > 225 && matrixAngleClamped < 315)) || (Screen.height < 480 * scaleFactor && (matrixAngleClamped <= 45 || (matrixAngleClamped >= 135 && matrixAngleClamped <= 225) || matrixAngleClamped >= 315)))
      orientationIsLandscape = true;
    else
      orientationIsLandscape = false;
    if (rotateCamerasWithMatrixAngle) {
      int camIndex = 0;
      while (camIndex < cams.Length) {
        // Destroyed cameras compare as false in Unity, so stale entries in cams are skipped.
        if (cams[camIndex]) {
          Vector3 eulerAngles = cams[camIndex].transform.eulerAngles;
          eulerAngles.z = matrixAngleClamped;
          cams[camIndex].transform.eulerAngles = eulerAngles;
        }
        camIndex++;
      }
    }
    // A scale of 1.5 or more loads the 200 percent resources and anything lower loads the 100
    // percent set. For example, 2 picks 200 and 1.25 picks 100.
    if (scaleFactor != prevScaleFactor) {
      string iPadPath = resourcePath100Percent;
      if (scaleFactor >= 1.5f)
        iPadPath = resourcePath200Percent;
      LoadResourcesAndScaleRects(iPadPath, scaleFactor);
    }
    disableExternalScriptGUIRotationUpdate = false;
    // The level list physics runs only while screen 7 is visible and initialized is set.
    if (guiOpacity[7] > 0) if (new Rect(-1, -1, 2, 2).Contains(matPos[7]) && initialized) {
      panelWidth = levelSelectionListScrollAreaRect.width;
      levelSelectionListScrollAreaRect.y = bgTopBarRect.y + bgTopBarRect.height;
      scrollAreaHeight = levelSelectionListScrollAreaRect.height;
      // The last value is the gap between the top bar's bottom edge and the bottom bar's top. For
      // example, with the top bar ending at 80 and the bottom bar at 700, the height is 620.
      scrollAreaHeight = screenRect.y + screenRect.height - (bgTopBarRect.y + bgTopBarRect.height);
      scrollAreaHeight -= screenRect.y + screenRect.height - bgBottomBarRect.y;
      scrollAreaWidth = levelSelectionListScrollAreaRect.width;
      // The list's content height is one buttonHeight per button.
      _contentHeight = buttonCount * buttonHeight;
      float scrollBarMargin = 5;
      if (Screen.width >= 960) scrollBarMargin = 10;
      // The scroll bar sits at the list's right edge or the screen's right edge minus its width
      // and margin, whichever lies further right.
      _scrollBarV_X = Mathf.Max(levelSelectionListScrollAreaRect.x + levelSelectionListScrollAreaRect.width - 3, levelSelectionListScrollAreaRect.x + screenRect.width - (_scrollBarV_Width + scrollBarMargin));
      // The thumb height is proportional to the visible fraction. An area of 620 over content of
      // 1240 gives 310. Content shorter than the area gives a thumb taller than the area.
      _scrollBarV_Height = scrollAreaHeight * Mathf.Max(0, scrollAreaHeight / _contentHeight);
      if (Input.GetMouseButtonDown(0)) handleMouseDown();
      if (Input.GetMouseButtonUp(0)) handleMouseUp();
      if (shouldHandleMouseMove) handleMouseMove();
      // This frame's pointer delta, computed after the handlers above have run. lastPos then
      // advances for the next frame.
      diff.y = Input.mousePosition.y - lastPos.y;
      diff.x = Input.mousePosition.x - lastPos.x;
      lastPos.y = Input.mousePosition.y;
      lastPos.x = Input.mousePosition.x;
      // While a drag is in progress, only the scroll bar follows; springs and inertia apply only
      // after release.
      if (!isDragging) {
        if (useVertical) {
          // Pulled past the top: the offset shrinks by 20 percent per frame, for example 50, 40,
          // 32, and snaps to 0 once below 1.
          if (_contentY > 0) {
            inertia.y = 0;
            _contentY *= 0.8f;
            if (_contentY < 1) _contentY = 0;
          }
          // Pulled past the bottom: 20 percent of the gap closes each frame. With minY -620 and
          // contentY -700, the gap of 80 moves it to -684. A gap of 1 or less is closed at once.
          if (_contentHeight >= scrollAreaHeight && _contentY < scrollAreaHeight - _contentHeight) {
            inertia.y = 0;
            double minY = scrollAreaHeight - _contentHeight;
            var distanceBack = minY - _contentY;
            if (distanceBack > 1) distanceBack *= 0.2f;
            _contentY = (float)(_contentY + distanceBack);
          }
          // When the content fits inside the area, any upward offset eases back to 0 in the same
          // way.
          if (_contentHeight < scrollAreaHeight && _contentY < 0) {
            inertia.y = 0;
            _contentY *= 0.8f;
            if (_contentY > -1) _contentY = 0;
          }
          // Momentum moves the list and decays by 5 percent per frame until it drops to 0.5. A
          // speed of 10 takes 59 frames to stop.
          if (Mathf.Abs(inertia.y) > 0.5f) {
            _contentY += inertia.y;
            inertia.y = inertia.y * 0.95f;
          } else inertia.y = 0;
          // The thumb's top is placed at the area top plus the area height times the scrolled
          // fraction, clamped inside the area. For example, 80 + 620 * (310 / 1240) = 235.
          _scrollBarV_Y = Mathf.Min(
           levelSelectionListScrollAreaRect.y + scrollAreaHeight - _scrollBarV_Height,
           Mathf.Min(
            levelSelectionListScrollAreaRect.y + scrollAreaHeight + scrollAreaBorderGraphicsHeight - _scrollBarV_Height,
            Mathf.Max(
             levelSelectionListScrollAreaRect.y,
             levelSelectionListScrollAreaRect.y + scrollAreaHeight * Mathf.Min(1, -_contentY / _contentHeight)))
          );
        }
        // The horizontal axis uses the same springs against panelWidth, but momentum stops below 1
        // rather than 0.5.
        if (useHorizontal) {
          if (_contentX > 0) {
            inertia.x = 0;
            _contentX *= 0.8f;
            if (_contentX < 1) _contentX = 0;
          }
          if (_contentWidth >= panelWidth && _contentX < panelWidth - _contentWidth) {
            inertia.x = 0;
            double minX = panelWidth - _contentWidth;
            var distanceBack = minX - _contentX;
            if (distanceBack > 1) distanceBack *= 0.2f;
            _contentX = (float)(_contentX + distanceBack);
          }
          if (_contentWidth < panelWidth && _contentX < 0) {
            inertia.x = 0;
            _contentX *= 0.8f;
            if (_contentX > -1) _contentX = 0;
          }
          if (Mathf.Abs(inertia.x) > 1) {
            _contentX += inertia.x;
            inertia.x = inertia.x * 0.95f;
          } else inertia.x = 0;
        }
      } else if (useVertical) _scrollBarV_Y = Mathf.Min(levelSelectionListScrollAreaRect.y + scrollAreaHeight - _scrollBarV_Height, Mathf.Min(levelSelectionListScrollAreaRect.y + scrollAreaHeight + scrollAreaBorderGraphicsHeight - _scrollBarV_Height, Mathf.Max(levelSelectionListScrollAreaRect.y, levelSelectionListScrollAreaRect.y + scrollAreaHeight * Mathf.Min(1, -_contentY / _contentHeight))));
    }
    if (guiOpacity[9] > 0) if (new Rect(-1, -1, 2, 2).Contains(matPos[9])) {
      // The leaderboard's content is one row per score, each as high as the list's row rect.
      contentHeight = buttonCount * leaderboardListScrollAreaRect.height;
      // These checks return from the whole of Update, not just from the leaderboard step.
      if (!gameObject.active) return;
      if (!enabled) return;
      if (initializedLeaderboardList) {
        scrollAreaWidth = leaderboardListScrollAreaRect.width;
        scrollAreaWidth = leaderboardListScrollAreaRect.width;
        float scrollBarMargin = 5;
        if (Screen.width >= 960) scrollBarMargin = 10;
        // Like the list's scroll bar, but also kept at least 8 px inside the screen's right edge
        // and truncated to int.
        scrollBarVX = (int)Mathf.Min(Screen.width - 8, Mathf.Max(leaderboardListScrollAreaRect.x + leaderboardListScrollAreaRect.width - 3, leaderboardListScrollAreaRect.x + screenRect.width - (scrollBarVWidth + scrollBarMargin)));
        // scrollAreaHeight is not recomputed here. It keeps the value the level list section last
        // stored.
        scrollBarVHeight = scrollAreaHeight * Mathf.Max(0, scrollAreaHeight / contentHeight);
        if (Input.GetMouseButtonDown(0)) this.handleMouseDownLeaderboard();
        if (Input.GetMouseButtonUp(0)) this.handleMouseUpLeaderboard();
        if (shouldhandleMouseMoveLeaderboard) this.handleMouseMoveLeaderboard();
        // The leaderboard shares diff, lastPos, isDragging, inertia and the axis flags with the
        // level list.
        diff.y = Input.mousePosition.y - lastPos.y;
        diff.x = Input.mousePosition.x - lastPos.x;
        lastPos.y = Input.mousePosition.y;
        lastPos.x = Input.mousePosition.x;
        if (!isDragging) {
          if (useVertical) {
            if (contentY > 0) {
              inertia.y = 0;
              contentY *= 0.8f;
              if (contentY < 1) contentY = 0;
            }
            if (contentHeight >= scrollAreaHeight && contentY < scrollAreaHeight - contentHeight) {
              inertia.y = 0;
              double minY = scrollAreaHeight - contentHeight;
              var distanceBack = minY - contentY;
              if (distanceBack > 1) distanceBack *= 0.2f;
              contentY = (float)(contentY + distanceBack);
            }
            if (contentHeight < scrollAreaHeight && contentY < 0) {
              inertia.y = 0;
              contentY *= 0.8f;
              if (contentY > -1) contentY = 0;
            }
            if (Mathf.Abs(inertia.y) > 0.5f) {
              contentY += inertia.y;
              inertia.y = inertia.y * 0.95f;
            } else inertia.y = 0;
            // The same clamped thumb placement as the list, shifted by dummyOffsetScrollbar and
            // truncated to int.
            scrollBarVY = (int)(Mathf.Min(leaderboardListScrollAreaRect.y + scrollAreaHeight - scrollBarVHeight, Mathf.Min(leaderboardListScrollAreaRect.y + scrollAreaHeight + scrollAreaBorderGraphicsHeight - scrollBarVHeight, Mathf.Max(leaderboardListScrollAreaRect.y, leaderboardListScrollAreaRect.y + scrollAreaHeight * Mathf.Min(1, -contentY / contentHeight)))) + dummyOffsetScrollbar);
          }
          if (useHorizontal) {
            if (contentX > 0) {
              inertia.x = 0;
              contentX *= 0.8f;
              if (contentX < 1) contentX = 0;
            }
            // The horizontal springs here measure against scrollAreaWidth instead of panelWidth.
            if (contentWidth >= scrollAreaWidth && contentX < scrollAreaWidth - contentWidth) {
              inertia.x = 0;
              double minX = scrollAreaWidth - contentWidth;
              var distanceBack = minX - contentX;
              if (distanceBack > 1) distanceBack *= 0.2f;
              contentX = (float)(contentX + distanceBack);
            }
            if (contentWidth < scrollAreaWidth && contentX < 0) {
              inertia.x = 0;
              contentX *= 0.8f;
              if (contentX > -1) contentX = 0;
            }
            if (Mathf.Abs(inertia.x) > 1) {
              contentX += inertia.x;
              inertia.x = inertia.x * 0.95f;
            } else inertia.x = 0;
          }
        } else if (useVertical) scrollBarVY = (int)(Mathf.Min(leaderboardListScrollAreaRect.y + scrollAreaHeight - scrollBarVHeight, Mathf.Min(leaderboardListScrollAreaRect.y + scrollAreaHeight + scrollAreaBorderGraphicsHeight - scrollBarVHeight, Mathf.Max(leaderboardListScrollAreaRect.y, leaderboardListScrollAreaRect.y + scrollAreaHeight * Mathf.Min(1, -contentY / contentHeight)))) + dummyOffsetScrollbar);
      }
    }
  }
  public void OnLevelWasLoaded () {
  }

  /// <summary>
  /// Settings are saved once more on quit, so changes made since the last interval-based save are
  /// written too.
  /// </summary>
  public void OnApplicationQuit () {
    SaveSettings();
  }
}
