using UnityEngine;

// The own scene of the "smashingBalls" mode: the controller, the player standing in the balls' lane with its
// trigger and its controls, its dummy model, the camera that casts the splatter, the floor, and the balls on layer 16
// that roll in from the left.
public static partial class Scenes
{
	static GameObject BallsBox(string name, Vector3 position, Vector3 scale)
	{
		var g = new GameObject(name);
		g.transform.position = position;
		g.transform.localScale = scale;
		g.AddComponent<MeshRenderer>();
		g.AddComponent<BoxCollider>();
		return g;
	}

	static void SmashingBalls()
	{
		// Prefabs are kept under an inactive holder; their clones come out active.
		var prefabs = new GameObject("Prefabs");
		prefabs.SetActive(false);
		var drip = new GameObject("Drip");
		drip.transform.parent = prefabs.transform;
		drip.AddComponent<MeshRenderer>();
		var splat = new GameObject("Splat");
		splat.transform.parent = prefabs.transform;
		splat.AddComponent<MeshRenderer>();
		splat.AddComponent<splatterCore>().drip = drip;

		var camGO = new GameObject("Main Camera");
		camGO.tag = "MainCamera";
		camGO.transform.position = new Vector3(-10, 12, -70);
		camGO.AddComponent<Camera>();
		camGO.AddComponent<splatterCast>().splat = splat;

		BallsBox("Floor", new Vector3(0, -0.5f, 0), new Vector3(300, 1, 40));

		var ctrlGO = new GameObject("GameControllerSmashingBalls");
		ctrlGO.AddComponent<AudioSource>();
		GameControllerSmashingBalls ctrl = ctrlGO.AddComponent<GameControllerSmashingBalls>();
		ctrl.dieSound = new AudioClip { name = "die" };

		GameObject player = BallsBox("Player", new Vector3(0, 1, 0), new Vector3(1, 2, 1));
		player.collider.isTrigger = true;
		// The arrow keys run and Space jumps, under the scene's gravity, well over the biggest ball (12 across); the
		// controller's height, doubled by the player's scale, spans the player's box.
		player.AddComponent<CharacterController>().height = 1;
		Controller2D controls = player.AddComponent<Controller2D>();
		controls.jumpHeight = 20;
		controls.gravity = 40;
		playerColliderWithBallsHandler hits = player.AddComponent<playerColliderWithBallsHandler>();
		hits.splatterHandler = camGO.GetComponent<splatterCast>();
		hits.gameController = ctrl;
		ctrl.playerGO = player;
		ctrl.dummyPlayerGO = new GameObject("DummyPlayer");
		ctrl.dummyPlayerGO.transform.position = player.transform.position;
		ctrl.dummyPlayerGO.AddComponent<MeshRenderer>();

		for (int i = 0; i < 3; i++)
		{
			var ball = new GameObject("Ball" + i);
			ball.layer = 16;
			ball.AddComponent<MeshRenderer>();
			ball.AddComponent<SphereCollider>();
			ball.AddComponent<Rigidbody>();
			ball.AddComponent<smashingBallsBallHandler>().FirstLaunchDelay = 2 + 3 * i;
		}
	}
}
