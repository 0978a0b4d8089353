using System.Collections;
using UnityEngine;

[System.Serializable]
public class LevelLoadFadeOnGUIBased : MonoBehaviour {

	public StandardGUI guiControllerStandardGUI;
	// for few assets that are still on the level and that are to be deactivated when we get into the main menu
	public GameObject outsideGameplaygui3dElementsContainer;

	public Texture2D fadeTexture;
	private bool shouldShowLoadingMessage = false;
	public GUISkin baseSkin;
	public StandardGUI guiController;
	public bool shouldDhowFadeTextureInOnGUI = true;

	[HideInInspector]
	public float currentFadeValue = 0.0f;
	[HideInInspector]
	public GameObject fadeTextureContainerGO;
	[HideInInspector]
	public GameController globalGameController;
	[HideInInspector]
	public LevelLoadFadeOnGUIBased fadeLevelLoadFade;

	public virtual void Awake (){

		if (!guiControllerStandardGUI) {
			guiControllerStandardGUI = FindObjectOfType(typeof(StandardGUI)) as StandardGUI;
		}
	}

	public virtual void Start (){
		if (!globalGameController) { globalGameController = GameController.GetInstance();}
		// Looked up again here in case no StandardGUI existed yet during Awake.
		if (!guiControllerStandardGUI) {
			guiControllerStandardGUI = FindObjectOfType(typeof(StandardGUI)) as StandardGUI;
		}
		if (!guiController) guiController = guiControllerStandardGUI;
	}

	//everything that is driven from outside comes here, since cannot call co-routines from the inspector...
	public virtual IEnumerator  FadeAndLoadLevel ( string level ,   Color color ,   float fadeLength   ){

		Debug.Log("FadeAndLoadLevel(),level:"+level);

		//dont destroy this object until the loading process takes place
		DontDestroyOnLoad(transform.gameObject);

		// Cleared again only at the end of DoFade, after the scene has loaded and faded back in.
		Blackbox.gameStateSceneSwitchTriggered = true;
		Time.timeScale = 1.0f;
		yield return null;
		GUI.depth = -10;

		if (!fadeTexture) {
			//create a 1x1 texture and draw the fade color on it:
			fadeTexture = new Texture2D(1, 1);
			// The colour is only used when no fadeTexture exists yet, so later calls keep the
			// first colour.
			fadeTexture.SetPixel(0, 0, color);
			fadeTexture.Apply();
		}

		if (!fadeTextureContainerGO) {
			fadeTextureContainerGO = gameObject;
			fadeTextureContainerGO.layer = 13;
			fadeLevelLoadFade = this;
			fadeTextureContainerGO.AddComponent(typeof(GUITexture));
			// Viewport coordinates: 0.5, 0.5 is the screen centre; the large z draws it in front
			// of GUITextures with lower z.
			fadeTextureContainerGO.transform.position = new Vector3(0.5f, 0.5f, 1000.0f);
			fadeTextureContainerGO.guiTexture.texture = fadeTexture;
			//do this to force it don't get destroyed
			DontDestroyOnLoad(gameObject);
			DontDestroyOnLoad(fadeTexture);
			DontDestroyOnLoad(fadeTextureContainerGO);
		}
		// Force to alway show, method is now only called when needed, no need for UI refresh:
		shouldDhowFadeTextureInOnGUI = true;
		// Now fade the level, passing the level name and fade length.
		fadeLevelLoadFade.StartCoroutine(fadeLevelLoadFade.DoFade(level, fadeLength, true));
	}

	//everything that is driven from outside comes here, since cannot call co-routines from the inspector...
	public virtual void  FadeAndLoadLevelWithLevelInt (int level ,   Color color ,   float fadeLength   ){

		if (!fadeTexture) {
			//create a 1x1 texture and draw the fade color on it:
			fadeTexture = new Texture2D(1, 1);
			fadeTexture.SetPixel(0, 0, color);
			fadeTexture.Apply();
		}

		if (!fadeTextureContainerGO) {
			fadeTextureContainerGO = new GameObject("Fade");
			fadeTextureContainerGO.layer = 13;
			// The coroutine runs on this new persistent "Fade" object rather than on the caller.
			fadeLevelLoadFade = fadeTextureContainerGO.AddComponent(typeof(LevelLoadFadeOnGUIBased)) as LevelLoadFadeOnGUIBased;
			fadeLevelLoadFade.fadeTexture = fadeTexture;
			fadeTextureContainerGO.AddComponent(typeof(GUITexture));
			fadeTextureContainerGO.transform.position = new Vector3(0.5f, 0.5f, 1000.0f);
			fadeTextureContainerGO.guiTexture.texture = fadeTexture;
			//do this to force it don't get destroyed
			DontDestroyOnLoad(fadeTexture);
			DontDestroyOnLoad(fadeTextureContainerGO);
		}
		// Now fade the level, passing the level number and fade length.
		fadeLevelLoadFade.StartCoroutine(fadeLevelLoadFade.DoFadeWithLevelInt(level, fadeLength, true));
	}

	public virtual IEnumerator  DoFadeWithLevelInt ( int level ,   float fadeLength ,   bool destroyTexture   ){
		DontDestroyOnLoad(transform.gameObject);
		//set the guitexture alpha...
		if(guiTexture){	Color startColor = guiTexture.color; startColor.a = 0; guiTexture.color = startColor;	currentFadeValue = 0;}
		float  time  =  0;
		//then fade in...
		while( time < fadeLength ){
			time += Time.deltaTime;
			if(guiTexture){	Color fadeInColor = guiTexture.color; fadeInColor.a = Mathf.InverseLerp(0, fadeLength, time); guiTexture.color = fadeInColor;	}
			currentFadeValue = Mathf.InverseLerp(0, fadeLength, time);
			yield return null;
		}
		//show loading screen:
		if(guiTexture){		Color loadingColor = guiTexture.color; loadingColor.a = 1; guiTexture.color = loadingColor;		}
		currentFadeValue = 1;
		// Waits one frame at full alpha so the opaque overlay is drawn before LoadLevel switches
		// the scene.
		yield return null;
		Application.LoadLevel(level);
		//then fade in...
		time = 0;
		while( time < fadeLength ){
			time += Time.deltaTime;
			if(guiTexture){	Color fadeOutColor = guiTexture.color; fadeOutColor.a = Mathf.InverseLerp(fadeLength, 0, time); guiTexture.color = fadeOutColor;	}
			currentFadeValue = Mathf.InverseLerp(fadeLength, 0, time);
			yield return null;
		}
		//end loading screen
		if(guiTexture){		Color endColor = guiTexture.color; endColor.a = 0; guiTexture.color = endColor;		}
		currentFadeValue = 0;
		yield return null;
	}
	public virtual IEnumerator  DoFade ( string level ,   float fadeLength ,   bool destroyTexture   ){
		Debug.Log("DoFade(),level:"+level);

		// Time.deltaTime is scaled, so with a paused timeScale of 0 the fade loops would never
		// advance and never end.
		Time.timeScale = 1.0f;
		GUI.depth = 0;
		// Both the component and its object must survive Application.LoadLevel, or the coroutine
		// dies with the old scene and the fade back in never runs.
		DontDestroyOnLoad(this);
		DontDestroyOnLoad(transform.gameObject);

		// The label stays up through both fades and is cleared only after the fade back in.
		shouldShowLoadingMessage = true;
		currentFadeValue = 0;
		float time = 0;
		//We can get rid of guiText and just set GUITextures alpha to zero...
		Color fadeColor = guiTexture.color;
		fadeColor.a = 0;
		guiTexture.color = fadeColor;

		globalGameController.shouldShowPauseButton = false;

		//then fade in...
		while( time < fadeLength ){
			time += Time.deltaTime;
			fadeColor = guiTexture.color;
			// InverseLerp clamps to 0..1; with fadeLength 0.5 and time 0.2 alpha is 0.4. A
			// fadeLength of 0 or less skips the loop entirely.
			fadeColor.a = Mathf.InverseLerp(0, fadeLength, time);
			guiTexture.color = fadeColor;
			currentFadeValue = Mathf.InverseLerp(0, fadeLength, time);
			yield return null;
		}
		if(globalGameController)
		{
			globalGameController.hidePreviousMenuScreen();
			globalGameController.hideCurrentMenuScreen();
			globalGameController.HideLevelSelectionMenu();
			globalGameController.HideChallengeSelectionMenu();
			globalGameController.HideScenesChallengeSceneCannonball();
			globalGameController.HideScenesChallengeSceneKite2D();
			globalGameController.HideScenesChallengePlayground();
		}
		if(level == "_backToEmptyScene")
		{
			globalGameController.hideWheelchairBob();
		}
		//show loading screen:
		currentFadeValue = 1;
		fadeColor = guiTexture.color;
		fadeColor.a = 1;
		guiTexture.color = fadeColor;
		// Waits one frame at full alpha so the opaque overlay is drawn before LoadLevel switches
		// the scene.
		yield return null;
		//deactivate this level's unnecessary bits
		if(outsideGameplaygui3dElementsContainer)outsideGameplaygui3dElementsContainer.SetActiveRecursively(false);
		Application.LoadLevel(level);
		//then fade in...
		time = 0;
		while( time < fadeLength ){
			time += Time.deltaTime;
			fadeColor = guiTexture.color;
			// Reversed bounds run alpha from 1 down to 0; with fadeLength 0.5 and time 0.2 alpha
			// is 0.6.
			fadeColor.a = Mathf.InverseLerp(fadeLength, 0, time);
			guiTexture.color = fadeColor;
			currentFadeValue = Mathf.InverseLerp(fadeLength, 0, time);
			yield return null;
		}
		//end loading screen
		currentFadeValue = 0;
		fadeColor = guiTexture.color;
		fadeColor.a = 0;
		guiTexture.color = fadeColor;
		yield return null;
		shouldShowLoadingMessage = false;

		if(level != "_backToEmptyScene")
		{
			globalGameController.shouldShowPauseButton = true;
		}
		else
		{
			globalGameController.resetCamera();
			// Drops the cameras held from the previous scene before SetupCameras runs.
			guiController.cams = new Camera[0];
			guiController.SetupCameras();
			if(outsideGameplaygui3dElementsContainer)outsideGameplaygui3dElementsContainer.SetActiveRecursively(true);
			guiController.menuClosedByGameController = false;
			guiController.ShowMenu();

		}

		// OnGUI stops drawing the overlay; FadeAndLoadLevel turns it on again before each load.
		shouldDhowFadeTextureInOnGUI = false;
		Blackbox.gameStateSceneSwitchTriggered = false;
	}

	public virtual void  OnGUI (){
		GUI.depth = 0;

		if(shouldDhowFadeTextureInOnGUI)
		{
			//MUST SET AT EVERY ONGUI!!
			Color guiColor = GUI.color;
			guiColor.a = currentFadeValue;
			GUI.color = guiColor;
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height), fadeTexture);
		}

		//MUST SET AT EVERY ONGUI!!
		GUI.skin = GUI.skin = guiControllerStandardGUI.mySkin;

		// The loading label is never shown on retina devices.
		if(shouldShowLoadingMessage && !Blackbox.retinaDevice)
		{
			GUI.Label(new Rect(Screen.width - 105, 5, 100, 50), "loading", GUI.skin.GetStyle("challengeSelectionButtonLabelStyle"));
		}
	}

}
