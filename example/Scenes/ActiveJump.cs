using UnityEngine;

// The bouncing ball, the "high rise" mode's own scene: the ball with Player, a tower of platforms on layer 9,
// the round's controller with its score text and game-over screen, the sounds that Player finds by name,
// and the camera that follows the ball. And the bullriding scene with its controller.
public static partial class Scenes
{
	public const string ActiveJumpScene = "_challengesHighRise", BullridingScene = "_challengesBullriding";

	static void ActiveJump()
	{
		var camGO = new GameObject("Main Camera") { tag = "MainCamera" };
		camGO.transform.position = new Vector3(0, 1.75f, 5);
		camGO.transform.rotation = Quaternion.Euler(0, 180, 0);
		camGO.AddComponent<Camera>();
		camGO.AddComponent<SmoothFollowActiveJump>();

		var ball = new GameObject("Ball");
		ball.transform.position = new Vector3(-1.6f, 0.75f, 0);
		ball.AddComponent<Rigidbody>();
		Player player = ball.AddComponent<Player>();

		// A platform every 11 units, so that a bounce (13.6 high) can reach the next one, each on the other
		// side: the ball has to be steered over.
		for (int i = 0; i < 40; i++)
		{
			var platform = new GameObject("Platform" + i) { layer = 9 };
			platform.transform.position = new Vector3(i % 2 == 0 ? -1.6f : 1.6f, i * 11, 0);
			platform.AddComponent<BoxCollider>().size = new Vector3(2, 0.5f, 2);
			platform.AddComponent<PlatformActiveJump>();
		}

		foreach (string sound in new[] { "SOUNDFX_platform_hit", "SOUNDFX_falling_down", "SOUNDFX_ground_hit" })
			new GameObject(sound).AddComponent<AudioSource>().clip = new AudioClip { name = sound };

		var controllerGO = new GameObject("GameControllerActiveJump");
		GameControllerActiveJump controller = controllerGO.AddComponent<GameControllerActiveJump>();
		controller.player = player;
		var scoreGO = new GameObject("ScoreText");
		scoreGO.transform.position = new Vector3(0.05f, 0.95f, 0);
		controller.scoreText = scoreGO.AddComponent<GUIText>();
		controller.gameoverGUI = controllerGO.AddComponent<gameover_GUI>();
		controller.gameoverGUI.enabled = false;
	}

	static void Bullriding()
	{
		var camGO = new GameObject("Main Camera") { tag = "MainCamera" };
		camGO.AddComponent<Camera>();
		new GameObject("GameControllerBullriding").AddComponent<GameControllerBullriding>();
	}
}
