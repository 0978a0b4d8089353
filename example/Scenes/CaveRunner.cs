using UnityEngine;

// The cave runner: "gameCaveRunner" with its controller, the runner and the camera that rides behind it, the
// start platform and the platform creator at its far end with the platform, obstacle and gem prefabs; and
// "endCaveRunner", which leads straight into a new run.
public static partial class Scenes
{
	static GameObject RunnerPart(string name, Vector3 position, Vector3 scale, Transform parent = null)
	{
		var g = new GameObject(name);
		g.transform.parent = parent;
		g.transform.localPosition = position;
		g.transform.localScale = scale;
		g.AddComponent<MeshRenderer>();
		return g;
	}

	static void GameCaveRunner()
	{
		// Run alone, the scene brings the GameController that the title scene would have left, which takes the score.
		if (!GameController.GetInstance()) new GameObject("_GameController").AddComponent<GameController>();

		var skin = new GUISkin { name = "caveRunnerSkin", customStyles = new[] { new GUIStyle { name = "LevelUp" } } };
		GameControllerCaveRunner ctrl = new GameObject("GameControllerCaveRunner").AddComponent<GameControllerCaveRunner>();
		ctrl.LevelUpText = new[] { "Level up!", "Faster!", "Keep running!" };
		ctrl.GUIskin = skin;
		ctrl.Gems = new Texture2D(4, 4) { name = "Gems" };

		GameObject runner = RunnerPart("PlayerCaveRunner", new Vector3(0, 1, 0), new Vector3(1, 2, 1));
		runner.tag = "PlayerCaveRunner";
		// The runner slides along what it touches rather than sticking to walls.
		runner.AddComponent<BoxCollider>().material = new PhysicMaterial("runner") { dynamicFriction = 0, staticFriction = 0, frictionCombine = PhysicMaterialCombine.Minimum };
		runner.AddComponent<Rigidbody>().freezeRotation = true;
		runner.AddComponent<PlayerControlsCaveRunner>();

		var camGO = new GameObject("Main Camera");
		camGO.tag = "MainCamera";
		camGO.transform.parent = runner.transform;
		camGO.transform.localPosition = new Vector3(0, 2, -4);
		camGO.transform.rotation = Quaternion.Euler(15, 0, 0);
		camGO.AddComponent<Camera>();
		camGO.AddComponent<Shake>();

		RunnerPart("StartPlatform", new Vector3(0, -0.5f, 10), new Vector3(12, 1, 40)).AddComponent<BoxCollider>();

		// Prefabs are kept under an inactive holder; their clones come out active.
		var prefabs = new GameObject("Prefabs");
		prefabs.SetActive(false);
		GameObject platform = RunnerPart("Platform", Vector3.zero, Vector3.one, prefabs.transform);
		platform.AddComponent<BoxCollider>();
		GameObject obstacle = RunnerPart("Obstacle", Vector3.zero, new Vector3(1.5f, 1.5f, 1.5f), prefabs.transform);
		obstacle.AddComponent<BoxCollider>().isTrigger = true;
		obstacle.AddComponent<AudioSource>();
		Obstacle hit = obstacle.AddComponent<Obstacle>();
		hit.HitSound = new AudioClip { name = "obstacleHit" };
		hit.HitAnimationTime = 1;
		hit.JumpChangeTime = 3;
		hit.JumpChange = 0.7f;
		hit.Offset = new Vector3(0, 0.75f, 0);
		GameObject gem = RunnerPart("Gem", Vector3.zero, Vector3.one, prefabs.transform);
		gem.tag = "Gem";
		gem.AddComponent<SphereCollider>().isTrigger = true;

		var creatorGO = new GameObject("PlatformCreator");
		creatorGO.tag = "PlatformCreator";
		creatorGO.transform.position = new Vector3(0, 0, 30);
		PlatformCreator creator = creatorGO.AddComponent<PlatformCreator>();
		creator.Platform = platform;
		creator.Obstacle = obstacle;
		creator.Gem = gem;
	}

	static void EndCaveRunner()
	{
		var camGO = new GameObject("Main Camera");
		camGO.tag = "MainCamera";
		camGO.AddComponent<Camera>();
		new GameObject("LoadLevel").AddComponent<LoadLevel>();
	}
}
