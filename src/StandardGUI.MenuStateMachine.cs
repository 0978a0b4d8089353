using UnityEngine;
using System.Collections;

/// <summary>
/// The menu state machine of the GUI kit: the start, the switches between the screens' slots, their
/// animations, opening and closing the menu, the settings and the resources.
/// </summary>
public partial class StandardGUI : MonoBehaviour
{
	public void Start()
	{
		globalGameController = GameController.GetInstance();
		retinaDevice = Blackbox.retinaDevice || testRetinaDisplay;
		generalButtonHeight = mainMenuB1Rect.height;
		if (bobBodyForSkinning) bobModelRenderer = bobBodyForSkinning.renderer;
		musicLevel = savedMusicLevel = PlayerPrefs.GetFloat("MusicLevel", musicLevel);
		soundLevel = savedSoundLevel = PlayerPrefs.GetFloat("SoundLevel", soundLevel);
		LoadResourcesAndScaleRects(scaleFactor >= 1.5f ? resourcePath200Percent : resourcePath100Percent, scaleFactor);
		SetupCameras();
		if (Camera.main) mainMenuTitleCamTargetPosX = Camera.main.transform.position.x;
		StartCoroutine(Tween(1, t => currentFaderOpacity = 1 - t));
		// The main menu stands from the start, behind the fader.
		matPos[0] = Vector3.zero;
		guiOpacity[0] = 1;
		ShowMenu();
	}

	// Runs step with the share of the time gone, 0 to 1, once a frame on real time, so it also runs while the game is paused.
	IEnumerator Tween(float seconds, System.Action<float> step)
	{
		float start = Time.realtimeSinceStartup, t = 0;
		while (t < 1)
		{
			yield return null;
			t = seconds > 0 ? Mathf.Clamp01((Time.realtimeSinceStartup - start) / seconds) : 1;
			step(t);
		}
	}

	/// <summary>Moves a screen's slot to a position (in screens from the centre) and opacity.</summary>
	public IEnumerator AnimateMenu(int slot, Vector3 toPos, float toOpacity, float seconds)
	{
		Vector3 fromPos = matPos[slot];
		float fromOpacity = guiOpacity[slot];
		return Tween(seconds, t => { matPos[slot] = Vector3.Lerp(fromPos, toPos, t); guiOpacity[slot] = Mathf.Lerp(fromOpacity, toOpacity, t); });
	}

	/// <summary>Moves the title camera to x; the background over the 3D title fades out with titleVisibility 1 (the main menu) and in with titleVisibility 0.</summary>
	public IEnumerator AnimateCamera(float targetX, float titleVisibility, float seconds)
	{
		Transform cam = Camera.main ? Camera.main.transform : null;
		float fromX = cam ? cam.position.x : targetX, fromOpacity = currentBGOpacity;
		return Tween(seconds, t =>
		{
			currentBGOpacity = Mathf.Lerp(fromOpacity, 1 - titleVisibility, t);
			if (cam) cam.position = new Vector3(Mathf.Lerp(fromX, targetX, t), cam.position.y, cam.position.z);
		});
	}

	public IEnumerator AnimateBars(float topY, float bottomY, float seconds)
	{
		float fromTop = topBarPos, fromBottom = bottomBarPos;
		return Tween(seconds, t => { topBarPos = Mathf.Lerp(fromTop, topY, t); bottomBarPos = Mathf.Lerp(fromBottom, bottomY, t); });
	}

	void SwitchMenu(int fromSlot, int toSlot, string toMenuName)
	{
		AudioController.inst.PlaySound(1);
		if (titleMainMenuScrollSceneInAndOut) StartCoroutine(AnimateCamera(105, 0, 0.5f));
		StartCoroutine(AnimateBars(tileMainMenuTopBarY, tileMainMenuBottomBarY, 0.5f));
		StartCoroutine(AnimateMenu(fromSlot, new Vector3(-1.5f, 0, 0), 0, 0.5f));
		StartCoroutine(AnimateMenu(toSlot, Vector3.zero, 1, 0.5f));
		previousMenuName = currentMenuName;
		currentMenuName = toMenuName;
	}

	public void switchToMenuChallengeSelection() { SwitchMenu(0, 6, "menuChallengeSelection"); }
	public void switchToMenuSettings() { SwitchMenu(0, 1, "menuSettings"); }
	public void switchToMenuMainInfo() { SwitchMenu(0, 4, "menuMainInfo"); }
	public void switchToMenuChangelog() { SwitchMenu(4, 5, "menuChangelog"); }

	public void switchToMenuCredits()
	{
		infoStartTimeOffset = Time.realtimeSinceStartup;
		SwitchMenu(4, 2, "menuCredits");
	}

	/// <summary>Opens the leaderboard at the first mode that has a list.</summary>
	public void switchToMenuLeaderboard()
	{
		currentLyShownListIndex = -1;
		triggerSwitchToNextList();
		SwitchMenu(4, 9, "menuLeaderboard");
	}

	public void switchToMenuLevelSelectionList()
	{
		levelSelectionListMenuOnEnable();
		SwitchMenu(6, 7, "menuLevelSelectionList");
	}

	/// <summary>Reached from the settings and from the modes; its Back returns by previousMenuName.</summary>
	public void switchToMenuCharacterCustomization()
	{
		bool fromSettings = guiOpacity[1] > guiOpacity[6];
		currentMenuName = fromSettings ? "menuSettings" : "menuChallengeSelection";
		SwitchMenu(fromSettings ? 1 : 6, 8, "menuCharacterCustomization");
	}

	/// <summary>Closes the whole menu when a mode starts.</summary>
	public IEnumerator closeGUIKitGUI()
	{
		for (int slot = 0; slot < guiOpacity.Length; slot++)
			if (guiOpacity[slot] > 0) StartCoroutine(AnimateMenu(slot, new Vector3(-1.5f, 0, 0), 0, 0.5f));
		yield return StartCoroutine(Wait.WaitForSecRealtime(0.5f));
		mainMenuOn = pauseMenuOn = false;
		currentBGOpacity = 0;
		// Screens outside the kit that follow its matrix get it without the offset of a slot that slid out.
		guiMatrixExternal = guiMatrix;
	}

	/// <summary>Opens the main menu, at the start and after the return to "_backToEmptyScene".</summary>
	public void ShowMenu()
	{
		mainMenuOn = true;
		pauseMenuOn = false;
		alreadyTriggeredSwitchToNextScene = false;
		currentMenuName = "menuMain";
		if (titleMainMenuScrollSceneInAndOut) StartCoroutine(AnimateCamera(mainMenuTitleCamTargetPosX, 1, 0.5f));
		StartCoroutine(AnimateBars(tileMainMenuTopBarY, tileMainMenuBottomBarY, 0.5f));
		StartCoroutine(AnimateMenu(0, Vector3.zero, 1, 0.5f));
	}

	/// <summary>The in-game menu: the settings screen with Quit and Resume; time stands while freezeTime is set.</summary>
	public IEnumerator ShowPauseMenu()
	{
		pauseButtonBusy = true;
		pauseMenuOn = true;
		previousMenuName = currentMenuName;
		currentMenuName = "menuSettings";
		if (freezeTime) Time.timeScale = 0;
		StartCoroutine(AnimateBars(tileMainMenuTopBarY, tileMainMenuBottomBarY, 0.5f));
		yield return StartCoroutine(AnimateMenu(1, Vector3.zero, 1, 0.5f));
		pauseButtonBusy = false;
	}

	public IEnumerator CloseMenu()
	{
		yield return StartCoroutine(Wait.WaitForSecRealtime(0.5f));
		pauseMenuOn = false;
		if (freezeTime) Time.timeScale = 1;
	}

	/// <summary>The popup's Yes of the in-game menu's Quit.</summary>
	public void QuitToMainMenu()
	{
		StartCoroutine(AnimateMenu(1, new Vector3(1.5f, 0, 0), 0, 0.5f));
		pauseMenuOn = false;
		Time.timeScale = 1;
		StartCoroutine(globalGameController.triggerQuitToMain());
	}

	/// <summary>The popup's Yes of the news box.</summary>
	public void OpenLink()
	{
		Application.OpenURL(newsTextTargetURL);
	}

	/// <summary>Keeps the sliders' levels in PlayerPrefs ("SoundLevel" is what the sound players read).</summary>
	public void SaveSettings()
	{
		lastTimeSettingsWereChecked = Time.realtimeSinceStartup;
		if (musicLevel != savedMusicLevel) PlayerPrefs.SetFloat("MusicLevel", savedMusicLevel = musicLevel);
		if (soundLevel != savedSoundLevel) PlayerPrefs.SetFloat("SoundLevel", savedSoundLevel = soundLevel);
	}

	public void SetupCameras()
	{
		cams = FindObjectsOfType<Camera>();
		camFOV = new float[cams.Length];
		for (int i = 0; i < cams.Length; i++) camFOV[i] = cams[i].fieldOfView;
	}

	Texture2D LoadImg(string resPath, string imgName) { return Resources.Load(resPath + imgName, typeof(Texture2D)) as Texture2D; }

	/// <summary>Loads the kit's images by their names from resPath and scales the GUI by scale against the last scale.</summary>
	public void LoadResourcesAndScaleRects(string resPath, float scale)
	{
		mainMenuTitleImg = LoadImg(resPath, mainMenuTitleImgName);
		levelSelectionTitleImg = LoadImg(resPath, levelSelectionTitleImgName);
		settingsTitleImg = LoadImg(resPath, settingsTitleImgName);
		infoTitleImg = LoadImg(resPath, infoTitleImgName);
		bracketImg = LoadImg(resPath, bracketImgName);
		levelImgOverlayLocked = LoadImg(resPath, levelImgOverlayLockedName);
		levelImgOverlayComplete = LoadImg(resPath, levelImgOverlayCompleteName);
		pauseButtonImg = LoadImg(resPath, pauseButtonImgName);
		levelImg = new Texture2D[levelImgName.Length];
		for (int i = 0; i < levelImg.Length; i++) levelImg[i] = LoadImg(resPath, levelImgName[i]);
		infoImg = new Texture2D[infoImgName.Length];
		for (int i = 0; i < infoImg.Length; i++) infoImg[i] = LoadImg(resPath, infoImgName[i]);
		levelSelectionSwipeControl.maxValue = levelImg.Length - 1;
		infoSwipeControl.maxValue = infoImg.Length - 1;
		globalScale *= scale / prevScaleFactor;
		prevScaleFactor = scale;
	}

	/// <summary>Loads the level at once, or added to this scene, as the menu closes.</summary>
	public IEnumerator LoadLevelAndCloseMenu(string levelName)
	{
		yield return StartCoroutine(closeGUIKitGUI());
		if (loadLevelsAdditively) Application.LoadLevelAdditive(levelName);
		else Application.LoadLevel(levelName);
	}

	/// <summary>The rows of the level list inside its scroll group: levels past the mode's unlocked count show a lock and don't start.</summary>
	public void DoScrollAreaLevelSelectionList()
	{
		for (int i = 0; i < buttonCount; i++)
		{
			float y = _contentY + i * (buttonHeight + buttonSpacing);
			if (y <= -(buttonHeight + 20) || y >= scrollAreaHeight) continue;
			bool locked = i >= globalGameController.chosenGameMode.unlockedLevelsCount;
			Rect row = new Rect(0, y, levelSelectionListScrollAreaRect.width, buttonHeight);
			// A release that ends a drag of the list is no click.
			if (GUI.Button(row, "Level " + (i + 1)) && !locked && Mathf.Abs(totalY) <= scrollFactor && !alreadyTriggeredSwitchToNextScene)
			{
				AudioController.inst.PlaySound(1);
				alreadyTriggeredSwitchToNextScene = true;
				globalGameController.currentLevel = i + 1;
				StartCoroutine(closeGUIKitGUI());
				globalGameController.StartCoroutine(globalGameController.SwitchToChallengeGOByChallengeModeName(targetChallengeSceneName));
			}
			if (locked) GUI.DrawTexture(new Rect(row.xMax - buttonHeight, y, buttonHeight, buttonHeight), textureLockImage);
		}
	}
}
