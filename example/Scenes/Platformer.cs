using UnityEngine;

// The 2D platformer: the router scene, whose GameControllerHardcore2DPlatformer loads the level of
// GameController.currentLevel, the levels (one layout), and the end screen.
public static partial class Scenes
{
	public const string PlatformerRouterScene = "_challengesHardcore2DPlatformer", PlatformerEndScene = "hardcore2DPlatformerEnd";
	public static readonly string[] PlatformerLevels = { "hardcore2DPlatformerLevel1", "hardcore2DPlatformerLevel2" };

	static GUISkin PlatformerSkin() { return new GUISkin { name = "platformerSkin", customStyles = new[] { new GUIStyle { name = "mainMenuTitle" } } }; }

	// A box of the level: solid, or a trigger.
	static GameObject PlatformerBox(string name, Vector3 at, Vector3 size, bool trigger = false)
	{
		var g = new GameObject(name);
		g.transform.position = at;
		BoxCollider box = g.AddComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = trigger;
		return g;
	}

	static void PlatformerRouter()
	{
		// Started on its own, the scene gets the controller that the title scene would have kept.
		if (!GameController.GetInstance()) new GameObject("_GameController").AddComponent<GameController>();
		new GameObject("GameControllerHardcore2DPlatformer").AddComponent<GameControllerHardcore2DPlatformer>().targetLevelsSceneNames = PlatformerLevels;
	}

	static void PlatformerLevel(string nextLevel)
	{
		var camGO = new GameObject("Main Camera") { tag = "MainCamera" };
		camGO.transform.position = new Vector3(4, 3, -20);
		camGO.AddComponent<Camera>();

		var player = new GameObject("Player") { tag = "Player" };
		player.transform.position = new Vector3(0, 1, 0);
		player.AddComponent<CharacterController>();
		player.AddComponent<Controller2D>();

		PlatformerBox("Ground", new Vector3(10, -0.5f, 0), new Vector3(32, 1, 2));
		PlatformerBox("WallLeft", new Vector3(-6.5f, 3, 0), new Vector3(1, 6, 2));
		// The way runs past the spikes onto the jump pad, which throws the player over the wall onto the enemy's
		// block, then down past the moving platform to the end.
		GameObject pad = PlatformerBox("JumpPad", new Vector3(10.5f, 0.5f, 0), new Vector3(1, 1, 2), true);
		pad.AddComponent<AudioSource>();
		pad.AddComponent<Jumppad>();

		// An enemy on a block too high to jump onto, with a wall at its left end.
		PlatformerBox("EnemyLedge", new Vector3(15, 1.5f, 0), new Vector3(6, 3, 2));
		PlatformerBox("EnemyWall", new Vector3(12.5f, 4.5f, 0), new Vector3(1, 3, 2));
		// The prefab is kept under an inactive holder; its clones come out active.
		var prefabs = new GameObject("Prefabs");
		prefabs.SetActive(false);
		var explosion = new GameObject("explosao");
		explosion.transform.parent = prefabs.transform;
		var enemy = new GameObject("Enemy") { layer = 8 };
		enemy.transform.position = new Vector3(15, 4, 0);
		enemy.AddComponent<CharacterController>();
		enemy.AddComponent<EnemyIA1Hardcore2DPlatformer>().explosao = explosion;

		var spikes = new GameObject("Spikes");
		spikes.transform.position = new Vector3(9, 0, 0);
		spikes.AddComponent<Animation>()["SpikeMoving"].wrapMode = WrapMode.Default;
		spikes.AddComponent<SpikeAnimation>().waitModifier = 1;

		GameObject platform = PlatformerBox("MovingPlatform", new Vector3(22, 2, 0), new Vector3(2, 0.5f, 2));
		PlatformMover mover = platform.AddComponent<PlatformMover>();
		mover.targetA = new GameObject("PlatformTargetA");
		mover.targetA.transform.position = new Vector3(22, 2, 0);
		mover.targetA.AddComponent<PlatformTarget>();
		mover.targetB = new GameObject("PlatformTargetB");
		mover.targetB.transform.position = new Vector3(22, 6, 0);
		mover.targetB.AddComponent<PlatformTarget>();

		DialogHardcore2DPlatformer dialog = new GameObject("Dialog").AddComponent<DialogHardcore2DPlatformer>();
		dialog.gSkin = PlatformerSkin();
		dialog.text = new[] { "Run with the arrows,#jump with Space.", "Reach the flag!" };

		GameObject end = PlatformerBox("LevelEnd", new Vector3(25, 1, 0), new Vector3(1, 2, 2), true);
		end.AddComponent<AudioSource>();
		EndLevelHardcore2DPlatformer endLevel = end.AddComponent<EndLevelHardcore2DPlatformer>();
		endLevel.nextLevel = nextLevel;
		endLevel.audioClip = new AudioClip { name = "levelEnd" };
	}

	static void PlatformerLevel1() { PlatformerLevel(PlatformerLevels[1]); }
	static void PlatformerLevel2() { PlatformerLevel(PlatformerEndScene); }

	static void PlatformerEnd()
	{
		EndGameGUI end = new GameObject("EndGameGUI").AddComponent<EndGameGUI>();
		end.gSkin = PlatformerSkin();
		end.Display = "You made it! Thanks for playing.";
		end.NextLevel = "_backToEmptyScene";
	}
}
