using System.Reflection;
using UnityEngine;

// The title scene "_menuTitleScreen": one root that GameController keeps across scene loads, holding the
// controller, the GUI kit menu (StandardGUI), the MenuScreenBaseClass screens, the pause menu, the fader,
// the menu camera, music and models, and the roots of the modes that play in this scene.
public static partial class Scenes
{
	// A root of a mode that plays in this scene gets its objects here, from the builder of that mode.
	static partial void BuildKite(GameObject root, Camera menuCamera);
	static partial void BuildPlayground(GameObject root, Camera menuCamera);

	static GameObject MenuChild(GameObject parent, string name, bool active = true)
	{
		var g = new GameObject(name);
		g.transform.parent = parent.transform;
		g.SetActive(active);
		return g;
	}

	static Texture2D MenuTex(string name) { return new Texture2D(4, 4) { name = name }; }

	// As the engine's serializer does, every style field holds a style; each texture field gets a placeholder named for the field.
	static T Inspected<T>(T c, GUISkin skin) where T : Component
	{
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (f.GetValue(c) != null) continue;
			if (f.FieldType == typeof(GUIStyle)) f.SetValue(c, new GUIStyle { name = f.Name });
			else if (f.FieldType == typeof(GUISkin)) f.SetValue(c, skin);
			else if (f.FieldType == typeof(Texture) || f.FieldType == typeof(Texture2D)) f.SetValue(c, MenuTex(f.Name));
		}
		return c;
	}

	static T MenuScreenGO<T>(GameObject root, GameObject[] screens, MenuScreen slot, GUISkin skin) where T : MenuScreenBaseClass
	{
		GameObject g = MenuChild(root, typeof(T).Name, false);
		screens[(int)slot] = g;
		return Inspected(g.AddComponent<T>(), skin);
	}

	static Texture2D[] MenuTextures(string prefix, int count)
	{
		var t = new Texture2D[count];
		for (int i = 0; i < count; i++) t[i] = MenuTex(prefix + i);
		return t;
	}

	static void Title()
	{
		var skin = new GUISkin { name = "menuSkin" };
		var root = new GameObject("_GameController");
		root.AddComponent<AudioSource>();
		GameController gc = root.AddComponent<GameController>();
		root.AddComponent<HSController>();

		GameObject sound = MenuChild(root, "AudioController");
		sound.AddComponent<AudioSource>();
		sound.AddComponent<AudioController>().sounds = new[] { null, new AudioClip { name = "click" }, new AudioClip { name = "hit" } };
		GameObject music = MenuChild(root, "Music");
		music.AddComponent<AudioSource>().clip = new AudioClip { name = "music" };
		music.AddComponent<audioSettingsAdopter>();

		GameObject camGO = MenuChild(root, "Main Camera");
		camGO.tag = "MainCamera";
		camGO.transform.position = new Vector3(0, 1, -10);
		Camera cam = camGO.AddComponent<Camera>();

		// The menu model, dressed in the chosen costume, and the model of the completed mode.
		GameObject bob = MenuChild(root, "MenuBob");
		GameObject body = MenuChild(bob, "BobBody");
		body.AddComponent<MeshRenderer>();
		body.AddComponent<ApplyChosenAvatarTextures>();
		gc.menuBobModelGO = bob;
		gc.wheelchairBobGO = MenuChild(root, "WheelchairBob", false);
		gc.costumeTextures = MenuTextures("costume", 10);
		gc.costumeMaterial = new Material((Shader)null) { name = "bobCostume" };

		// The GUI kit menu and its leaderboard's score loader.
		GameObject kit = MenuChild(root, "GUIKit");
		StandardGUI gui = kit.AddComponent<StandardGUI>();
		gui.hsControllerScript = kit.AddComponent<HSController>();
		gui.levelSelectionSwipeControl = kit.AddComponent<SwipeControl>();
		gui.infoSwipeControl = kit.AddComponent<SwipeControl>();
		gui.mySkin = skin;
		gui.bannerEternalBubblesPlayStore = new Texture2D(128, 64) { name = "promoBanner" };
		gui.avatarIcons = MenuTextures("avatarIcon", 10);
		gui.bobModelGO = bob;
		gui.bobBodyForSkinning = body;
		gui.infoImgName = new[] { "Credits1", "Credits2", "Credits3" };
		gui.levelImgName = new string[0];
		gui.matAngle = new Vector3[10];
		gui.matScale = new Vector3[10];
		gui.matPos = new Vector3[10];
		gui.guiOpacity = new float[10];
		gui.menuScreenContainerGameObjects = new GameObject[10];
		for (int i = 0; i < 10; i++)
		{
			gui.matScale[i] = Vector3.one;
			gui.matPos[i] = new Vector3(1.5f, 0, 0);
			gui.menuScreenContainerGameObjects[i] = MenuChild(kit, "menuScreen" + i, false);
		}
		Inspected(gui, skin);

		GameObject fade = MenuChild(root, "LevelLoadFade");
		gc.levelLoadFadeOnGUIBased = fade.AddComponent<LevelLoadFadeOnGUIBased>();
		gc.levelLoadFadeOnGUIBased.guiControllerStandardGUI = gui;
		gc.levelLoadFadeOnGUIBased.shouldDhowFadeTextureInOnGUI = false;
		Inspected(gc.levelLoadFadeOnGUIBased, skin);

		// The in-game pause: its controller on the pause button, and the pause menu.
		gc.pauseButton = MenuChild(root, "PauseButton");
		gc.pauseButton.AddComponent<GUITexture>().enabled = false;
		gc.pauseButton.AddComponent<PauseController>();
		gc.guiPauseMenuGO = MenuChild(root, "GameObjectGUIPauseMenu");
		gc.guiPauseMenuScript = Inspected(gc.guiPauseMenuGO.AddComponent<GUIPauseMenu>(), skin);
		gc.guiPauseMenuScript.guiController = gui;

		// The MenuScreenBaseClass screens that GameController switches, hidden until then.
		var screens = new GameObject[(int)MenuScreen.optionsMenu + 1];
		MenuScreenGO<GUIMainMenu>(root, screens, MenuScreen.mainMenu, skin).myBobModelGO = bob;
		MenuScreenChallengeSelection modes = MenuScreenGO<MenuScreenChallengeSelection>(root, screens, MenuScreen.modeSelectionMenu, skin);
		modes.guiKit = gui;
		modes.texturesIphoneStyleSelectionButtons = MenuTextures("modeButton", 10);
		MenuScreenGO<GUILevelSelectionMenu>(root, screens, MenuScreen.levelSelectionMenu, skin).texturesIphoneStyleSelectionButtons = MenuTextures("levelButton", 2);
		MenuCharacterCustomization looks = MenuScreenGO<MenuCharacterCustomization>(root, screens, MenuScreen.characterCustomizationMenu, skin);
		looks.bobBodyForSkinning = body;
		looks.avatarIcons = gui.avatarIcons;
		MenuScreenGO<MenuScreenMainInfo>(root, screens, MenuScreen.mainInfoMenu, skin);
		MenuScreenGO<MenuChangelog>(root, screens, MenuScreen.changelogMenu, skin).bobModelGO = bob;
		MenuHighscoreList scores = MenuScreenGO<MenuHighscoreList>(root, screens, MenuScreen.highscoreListMenu, skin);
		screens[(int)MenuScreen.highscoresDisplayMenu] = scores.gameObject;
		scores.guiController = gui;
		scores.hsControllerScript = scores.gameObject.AddComponent<HSController>();
		scores.listScrollerGO = scores.gameObject;
		Inspected(scores.gameObject.AddComponent<GeneralUsageGuiListScroller>(), skin).guiController = gui;
		gc.menuScreens = screens;
		gc.guiPauseMenuScript.menuScreenChallengeSelectionGO = screens[(int)MenuScreen.modeSelectionMenu];
		gc.guiPauseMenuScript.levelSelectionMenuGO = screens[(int)MenuScreen.levelSelectionMenu];
		gc.buyFullGameMenu = MenuChild(root, "MenuBuyFullGame", false);
		Inspected(gc.buyFullGameMenu.AddComponent<MenuBuyFullGame>(), skin).guiController = gui;

		// The modes that play in this scene, switched on when chosen.
		GameObject kite = MenuChild(root, "challengeSceneKite2D", false), playground = MenuChild(root, "challengeScenePlayground", false);
		BuildKite(kite, cam);
		BuildPlayground(playground, cam);
		gc.challengeRoots = new[] { kite, playground };
	}

	// The menu objects stay loaded across scenes, so returning here adds nothing.
	// The empty scene under the menu. Reached from a mode scene that was started on its own, it brings the title's objects.
	static void BackToEmpty() { if (!Object.FindObjectOfType<GameController>()) Title(); }
}
