/*
 * Draws a fixed level picker of ten buttons in two rows of five, plus a back button, using Unity's
 * immediate-mode GUI each time OnGUI runs. Awake caches the shared GameController and its
 * AudioSource. OnEnable resets the controller's current level to 1, and OnSceneEnabled copies the
 * target challenge scene name and clears the controller's loading flag. A level button only reacts
 * when the chosen game mode's unlockedLevelsCount is high enough, and the inherited
 * alreadyTriggeredSwitchToNextScene flag makes every button ignore clicks once one has been
 * accepted. A level click stores currentLevel on the controller and starts the controller's
 * coroutine that switches to the stored challenge scene.
 */
using UnityEngine;

[System.Serializable]
public class GUILevelSelectionMenu : MenuScreenBaseClass
{
	public GUIStyle style;
	public GUIStyle systemmessagefont;
	public GUIStyle styleLevelButtonLabel;
	public GUIStyle buttonTextColor;
	public GUIStyle styleBig;
	public GUIStyle systemmessagefontBig;
	public GUISkin defaultKeyboardButtonSkin;
	public GUIStyle customGuiStyleTitleScreenPlayButtonStyle;
	public GUIStyle customGuiStyleChallengeSelectionButtonSubLabelStyle;
	public GUIStyle customGuiStyleIphoneButtonStyle;
	public Texture backToChallengeSelButtonTexture;
	public Texture titleScreenBobTexture;
	public Texture textureMenuHeaderLabelLogo;
	public Texture textureTitlescreenNewsbarBg;
	public Texture textureLockImage;
	/// <summary>
	/// Only indices 0 and 1 are read, so the array needs at least two entries or drawing throws.
	/// Within each row the buttons alternate between them, starting at index 0.
	/// </summary>
	public Texture[] texturesIphoneStyleSelectionButtons;
	/// <summary>
	/// Set in Awake and then dereferenced without null checks by every other method here.
	/// </summary>
	private GameController globalGameController;
	/// <summary>
	/// Replaced in Awake by the controller's AudioSource, so a value set in the inspector does not
	/// survive; it is played as click feedback.
	/// </summary>
	public AudioSource audioSource;
	/// <summary>
	/// Copied from the controller in OnSceneEnabled and passed to the scene switch on every level
	/// click. It holds whatever the controller had when the screen was last enabled.
	/// </summary>
	private string targetChallengeSceneName;
	public Texture textureLabelLoading;

	public override void Awake ()
	{
		// The controller is looked up first because the AudioSource is fetched from that same
		// object.
		globalGameController = GameController.GetInstance ();
		audioSource = (AudioSource) globalGameController.GetComponent (typeof (AudioSource));
		// With GUILayout off, Unity skips the layout pass, so OnGUI is not also called for Layout
		// events. Everything here uses absolute Rects, so no layout is needed.
		useGUILayout = false;
	}
	
	public override void OnEnable ()
	{
		// Every time the screen is enabled the selection falls back to level 1 until a button
		// click sets another level.
		globalGameController.currentLevel = 1;
	}
	
	public override void OnSceneEnabled ()
	{
		// This is a snapshot: later changes on the controller are not seen until this runs again.
		targetChallengeSceneName = globalGameController.targetChallengeSceneName;
		// This clears the flag on the controller, not the inherited shouldShowLoadingTexture that
		// OnGUI sets and reads on this screen.
		globalGameController.shouldShowLoadingTexture = false;
	}
	
	public override void writeTextWithOutline (string textToWrite, Rect posRec)
	{
		
		// With outlineAmount 2 the loops run x and y from -2 to 2. That draws 24 shifted copies
		// (25 minus the centre) in half-transparent white, then the real label on top, for a halo
		// about two pixels wide.
		float outlineAmount = 2;
		
		// The copy constructor is used so that changing the colour leaves systemmessagefont
		// untouched.
		GUIStyle guiStyleOutline = new GUIStyle (systemmessagefont);
		guiStyleOutline.normal.textColor = new Color (1.0f, 1.0f, 1.0f, 0.5f);
		
		
		for (int x = (int)-outlineAmount; x <= outlineAmount; x++) {
			for (int y = (int)-outlineAmount; y <= outlineAmount; y++) {
				// The centre cell is skipped because the final label is drawn there.
				if (x != 0 || y != 0) {
					Rect posRecOutline = new Rect (posRec.x + x, posRec.y + y, posRec.width, posRec.height);
					GUI.Label (posRecOutline, textToWrite, guiStyleOutline);
				}
			}
		}
		// The real label is drawn last so it sits above the halo. It uses buttonTextColor rather
		// than systemmessagefont, so its font and size can differ from the copies.
		GUI.Label (posRec, textToWrite, buttonTextColor);
	}
	
	public override void writeHeaderTextWithOutline (string textToWrite, Rect posRec)
	{
		
		// This is the same 24-copy halo, using systemmessagefontBig at alpha 0.35 and styleBig for
		// the top text. The float counters step by exactly 1.0 from -2, so 0 is hit exactly and
		// the centre test still works.
		float outlineAmount = 2;
		
		GUIStyle guiStyleOutline = new GUIStyle (systemmessagefontBig);
		guiStyleOutline.normal.textColor = new Color (1.0f, 1.0f, 1.0f, 0.35f);
		
		
		for (float x = -outlineAmount; x <= outlineAmount; x += 1.0f) {
			for (float y = -outlineAmount; y <= outlineAmount; y += 1.0f) {
				if (x != 0 || y != 0) {
					Rect posRecOutline = new Rect (posRec.x + x, posRec.y + y, posRec.width, posRec.height);
					GUI.Label (posRecOutline, textToWrite, guiStyleOutline);
				}
			}
		}
		GUI.Label (posRec, textToWrite, styleBig);
	}
	
	
	public override void drawLoadingText ()
	{
		// The rect is fixed in pixels: x = 512 - 117 = 395, y = 28, size 128 by 32, whatever the
		// screen size.
		GUI.DrawTexture (new Rect (512 - 117, 28, 128, 32), textureLabelLoading, ScaleMode.StretchToFill, true, 0);
	}
	
	
	////
	//GUI
	////
	
	
	public override void OnGUI ()
	{
		
		// In the lite version questOffset moves the title and both button rows 35 pixels down. The
		// back button, the loading label and the bottom label stay put.
		int questOffset = 0;
		if (globalGameController.isLiteVersion)
			questOffset = 35;
		
		Rect r;
		
		// Alpha is forced to 1 so a fade left in GUI.color by earlier GUI code does not dim this
		// screen.
		Color thisGuiColor = GUI.color;
		thisGuiColor.a = 1;
		GUI.color = thisGuiColor;
		
		// set gui skin
		GUI.skin = defaultKeyboardButtonSkin;
		
		Color thisGuiColorAlpha = GUI.color;
		thisGuiColorAlpha.a = 1f;
		GUI.color = thisGuiColorAlpha;
		
		// The && operator evaluates GUI.Button first, so the button is always drawn even when the
		// flag blocks its action. This one changes the application state instead of loading a
		// scene.
		if (
            GUI.Button (new Rect (3, 280, 246, 39), string.Empty, customGuiStyleTitleScreenPlayButtonStyle) && !alreadyTriggeredSwitchToNextScene
        ) {
			audioSource.Play ();
			alreadyTriggeredSwitchToNextScene = true;
			globalGameController.SetApplicationStateInOneFrame (ApplicationState.inChallengeSelectionMenu);
		}
		
		// The text is drawn over the button's empty content.
		writeTextWithOutline ("<- challenge selection", new Rect (16, 285, 220, 100));
		
		if (globalGameController.isLiteVersion)
			writeHeaderTextWithOutline ("levels", new Rect (196, 25 + questOffset, 210, 100));
		else
			writeHeaderTextWithOutline ("levels", new Rect (196, 25 + questOffset, 210, 100));
		
		r = new Rect ();
		// Level 1 has no unlock check, so it is always selectable once no transition has started.
		if (
            GUI.Button (
                    new Rect (36 + 24, 99 + questOffset, 64, 64),
                    texturesIphoneStyleSelectionButtons [0],
                    customGuiStyleIphoneButtonStyle
                ) && !alreadyTriggeredSwitchToNextScene
        ) {
			// The flag is set before OnGUI is called again. The nested pass therefore redraws
			// every button without being able to trigger a second selection, and it ends by
			// drawing the loading label because shouldShowLoadingTexture is now true.
			audioSource.Play ();
			alreadyTriggeredSwitchToNextScene = true;
			shouldShowLoadingTexture = true;
			drawLoadingText ();
			OnGUI ();
			
			// set level to 1
			globalGameController.currentLevel = 1;
			
			// load level
			globalGameController.StartCoroutine (globalGameController.SwitchToChallengeGOByChallengeModeName (targetChallengeSceneName));
		}
		
		r = new Rect (
                       87,
                        115 + questOffset,
                        300,
                        50
                    );
		// The label sits 16 pixels below the button top, at x 87, 27 pixels right of the button.
		// Level 1 never shows a lock.
		GUI.Label (r, "1", styleLevelButtonLabel);
		
		
		// Unlock rule: level n responds only when unlockedLevelsCount > n - 1. With a count of 3,
		// levels 1 to 3 respond, and levels 4 to 10 still draw their buttons but ignore clicks.
		if (
            GUI.Button (
                    new Rect (112 + 24, 99 + questOffset, 64, 64),
                    texturesIphoneStyleSelectionButtons [1],
                    customGuiStyleIphoneButtonStyle
                ) && !alreadyTriggeredSwitchToNextScene && globalGameController.chosenGameMode.unlockedLevelsCount > 1
        ) {
			audioSource.Play ();
			alreadyTriggeredSwitchToNextScene = true;
			shouldShowLoadingTexture = true;
			drawLoadingText ();
			OnGUI ();
			
			// set level to 2
			globalGameController.currentLevel = 2;
			
			// load level
			globalGameController.StartCoroutine (globalGameController.SwitchToChallengeGOByChallengeModeName (targetChallengeSceneName));
		}
		
		// draw the level label only when this level is unlocked
		if (globalGameController.chosenGameMode.unlockedLevelsCount > 1) {
			// Unlocked levels get their number. Locked ones instead get a 48 by 48 lock at button
			// x + 10 and button y + 8, over the button that is still drawn.
			r = new Rect (
                           163,
                            115 + questOffset,
                            300,
                            50
                        );
			GUI.Label (r, "2", styleLevelButtonLabel);
			
		} else
			GUI.DrawTexture (new Rect (146, 107 + questOffset, 48, 48), textureLockImage, ScaleMode.StretchToFill, true, 0);
		
		
		//
		// level 3
		//
		
		
		if (
            GUI.Button (
                    new Rect (213, 99 + questOffset, 64, 64),
                    texturesIphoneStyleSelectionButtons [0],
                    customGuiStyleIphoneButtonStyle
                ) && !alreadyTriggeredSwitchToNextScene && globalGameController.chosenGameMode.unlockedLevelsCount > 2
        ) {
			// First-row buttons sit at x 60, 136, 213, 289 and 365, each 64 pixels square at y 99.
			// The second row uses nearly the same x values at y 172.
			audioSource.Play ();
			alreadyTriggeredSwitchToNextScene = true;
			shouldShowLoadingTexture = true;
			drawLoadingText ();
			OnGUI ();
			
			// set level to 3
			globalGameController.currentLevel = 3;
			
			// load level
			globalGameController.StartCoroutine (globalGameController.SwitchToChallengeGOByChallengeModeName (targetChallengeSceneName));
		}
		
		// draw the level label only when this level is unlocked
		if (globalGameController.chosenGameMode.unlockedLevelsCount > 2) {
			r = new Rect (
                           239,
                            115 + questOffset,
                            300,
                            50
                        );
			GUI.Label (r, "3", styleLevelButtonLabel);
			
		} else
			GUI.DrawTexture (new Rect (224, 107 + questOffset, 48, 48), textureLockImage, ScaleMode.StretchToFill, true, 0);
		
		//
		// level 4
		//
		
		
		if (
            GUI.Button (
                    new Rect (289, 99 + questOffset, 64, 64),
                    texturesIphoneStyleSelectionButtons [1],
                    customGuiStyleIphoneButtonStyle
                ) && !alreadyTriggeredSwitchToNextScene && globalGameController.chosenGameMode.unlockedLevelsCount > 3
        ) {
			audioSource.Play ();
			alreadyTriggeredSwitchToNextScene = true;
			shouldShowLoadingTexture = true;
			drawLoadingText ();
			OnGUI ();
			
			// set level to 4
			globalGameController.currentLevel = 4;
			
			// load level
			globalGameController.StartCoroutine (globalGameController.SwitchToChallengeGOByChallengeModeName (targetChallengeSceneName));
		}
		
		// draw the level label only when this level is unlocked
		if (globalGameController.chosenGameMode.unlockedLevelsCount > 3) {
			r = new Rect (
                           315,
                            115 + questOffset,
                            300,
                            50
                        );
			GUI.Label (r, "4", styleLevelButtonLabel);
			
		} else
			GUI.DrawTexture (new Rect (300, 107 + questOffset, 48, 48), textureLockImage, ScaleMode.StretchToFill, true, 0);
		
		//
		// level 5
		//
		
		
		if (
            GUI.Button (
                    new Rect (365, 99 + questOffset, 64, 64),
                    texturesIphoneStyleSelectionButtons [0],
                    customGuiStyleIphoneButtonStyle
                ) && !alreadyTriggeredSwitchToNextScene && globalGameController.chosenGameMode.unlockedLevelsCount > 4
        ) {
			audioSource.Play ();
			alreadyTriggeredSwitchToNextScene = true;
			shouldShowLoadingTexture = true;
			drawLoadingText ();
			OnGUI ();
			
			// set level to 5
			globalGameController.currentLevel = 5;
			
			// load level
			globalGameController.StartCoroutine (globalGameController.SwitchToChallengeGOByChallengeModeName (targetChallengeSceneName));
		}
		
		// draw the level label only when this level is unlocked
		if (globalGameController.chosenGameMode.unlockedLevelsCount > 4) {
			r = new Rect (
                           391,
                            115 + questOffset,
                            300,
                            50
                        );
			GUI.Label (r, "5", styleLevelButtonLabel);
			
		} else
			GUI.DrawTexture (new Rect (376, 107 + questOffset, 48, 48), textureLockImage, ScaleMode.StretchToFill, true, 0);
		
		
		
		
		//ROW 2
		
		
		//
		// level 6
		//
		
		
		
		if (
            GUI.Button (
                    new Rect (61, 172 + questOffset, 64, 64),
                    texturesIphoneStyleSelectionButtons [0],
                    customGuiStyleIphoneButtonStyle
                ) && !alreadyTriggeredSwitchToNextScene && globalGameController.chosenGameMode.unlockedLevelsCount > 5
        ) {
			// Level 6 starts the second row and again uses texture index 0, so the alternation
			// restarts rather than continuing from level 5.
			audioSource.Play ();
			alreadyTriggeredSwitchToNextScene = true;
			shouldShowLoadingTexture = true;
			drawLoadingText ();
			OnGUI ();
			
			// set level to 6
			globalGameController.currentLevel = 6;
			
			// load level
			globalGameController.StartCoroutine (globalGameController.SwitchToChallengeGOByChallengeModeName (targetChallengeSceneName));
		}
		
		
		
		// draw the level label only when this level is unlocked
		if (globalGameController.chosenGameMode.unlockedLevelsCount > 5) {
			r = new Rect (
                           87,
                            188 + questOffset,
                            300,
                            50
                        );
			GUI.Label (r, "6", styleLevelButtonLabel);
			
		} else
			GUI.DrawTexture (new Rect (72, 180 + questOffset, 48, 48), textureLockImage, ScaleMode.StretchToFill, true, 0);
		
		//
		// level 7
		//
		
		
		if (
            GUI.Button (
                    new Rect (137, 172 + questOffset, 64, 64),
                    texturesIphoneStyleSelectionButtons [1],
                    customGuiStyleIphoneButtonStyle
                ) && !alreadyTriggeredSwitchToNextScene && globalGameController.chosenGameMode.unlockedLevelsCount > 6
        ) {
			audioSource.Play ();
			alreadyTriggeredSwitchToNextScene = true;
			shouldShowLoadingTexture = true;
			drawLoadingText ();
			OnGUI ();
			
			// set level to 7
			globalGameController.currentLevel = 7;
			
			// load level
			globalGameController.StartCoroutine (globalGameController.SwitchToChallengeGOByChallengeModeName (targetChallengeSceneName));
		}
		
		
		
		// draw the level label only when this level is unlocked
		if (globalGameController.chosenGameMode.unlockedLevelsCount > 6) {
			r = new Rect (
                           163,
                           188 + questOffset,
                           300,
                           50
                        );
			GUI.Label (r, "7", styleLevelButtonLabel);
			
		} else
			GUI.DrawTexture (new Rect (148, 180 + questOffset, 48, 48), textureLockImage, ScaleMode.StretchToFill, true, 0);
		
		
		// Level 8 needs unlockedLevelsCount of at least 8, because the check is > 7.
		if (
            GUI.Button (
                    new Rect (213, 172 + questOffset, 64, 64),
                    texturesIphoneStyleSelectionButtons [0],
                    customGuiStyleIphoneButtonStyle
                ) && !alreadyTriggeredSwitchToNextScene && globalGameController.chosenGameMode.unlockedLevelsCount > 7
        ) {
			audioSource.Play ();
			alreadyTriggeredSwitchToNextScene = true;
			shouldShowLoadingTexture = true;
			drawLoadingText ();
			OnGUI ();
			
			// set level to 8
			globalGameController.currentLevel = 8;
			
			// load level
			globalGameController.StartCoroutine (globalGameController.SwitchToChallengeGOByChallengeModeName (targetChallengeSceneName));
		}
		
		
		
		// draw the level label only when this level is unlocked
		if (globalGameController.chosenGameMode.unlockedLevelsCount > 7) {
			r = new Rect (
                           239,
                           188 + questOffset,
                           300,
                           50
                        );
			GUI.Label (r, "8", styleLevelButtonLabel);
			
		} else
			GUI.DrawTexture (new Rect (224, 180 + questOffset, 48, 48), textureLockImage, ScaleMode.StretchToFill, true, 0);
		
		
		if (
            GUI.Button (
                    new Rect (289, 172 + questOffset, 64, 64),
                    texturesIphoneStyleSelectionButtons [1],
                    customGuiStyleIphoneButtonStyle
                ) && !alreadyTriggeredSwitchToNextScene && globalGameController.chosenGameMode.unlockedLevelsCount > 8
        ) {
			audioSource.Play ();
			alreadyTriggeredSwitchToNextScene = true;
			shouldShowLoadingTexture = true;
			drawLoadingText ();
			OnGUI ();
			
			// set level to 9
			globalGameController.currentLevel = 9;
			
			// load level
			globalGameController.StartCoroutine (globalGameController.SwitchToChallengeGOByChallengeModeName (targetChallengeSceneName));
		}
		
		
		
		// draw the level label only when this level is unlocked
		if (globalGameController.chosenGameMode.unlockedLevelsCount > 8) {
			r = new Rect (
                           315,
                           188 + questOffset,
                           300,
                           50
                        );
			GUI.Label (r, "9", styleLevelButtonLabel);
			
		} else
			GUI.DrawTexture (new Rect (300, 180 + questOffset, 48, 48), textureLockImage, ScaleMode.StretchToFill, true, 0);
		
		
		
		
		
		
		//
		// level 10
		//
		
		if (
            GUI.Button (
                    new Rect (365, 172 + questOffset, 64, 64),
                    texturesIphoneStyleSelectionButtons [0],
                    customGuiStyleIphoneButtonStyle
                ) && !alreadyTriggeredSwitchToNextScene && globalGameController.chosenGameMode.unlockedLevelsCount > 9
        ) {
			audioSource.Play ();
			alreadyTriggeredSwitchToNextScene = true;
			shouldShowLoadingTexture = true;
			drawLoadingText ();
			OnGUI ();
			
			// set level to 10
			globalGameController.currentLevel = 10;
			
			// load level
			globalGameController.StartCoroutine (globalGameController.SwitchToChallengeGOByChallengeModeName (targetChallengeSceneName));
		}
		
		
		
		// draw the level label only when this level is unlocked
		if (globalGameController.chosenGameMode.unlockedLevelsCount > 9) {
			r = new Rect (
                           387,
                           188 + questOffset,
                           300,
                           50
                        );
			// The two-character label sits at 387, four pixels left of the button x + 26 offset
			// used for the single digits.
			GUI.Label (r, "10", styleLevelButtonLabel);
			
		} else
			GUI.DrawTexture (new Rect (376, 180 + questOffset, 48, 48), textureLockImage, ScaleMode.StretchToFill, true, 0);
		// end of levelselection buttons
		
		
		if (shouldShowLoadingTexture)
			drawLoadingText ();
		
		
		
		
		// No style is passed, so this uses the active skin's default label style. It is not
		// shifted by questOffset.
		GUI.Label(new Rect(13,320,378,106),"News\nI'm already busy working on the next stunt mode.\nFor now have fun with the kite flying mode i just added :) \n");
	}
}
