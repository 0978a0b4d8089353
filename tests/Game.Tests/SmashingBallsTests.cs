using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The smashing-balls mode, started from the mode selection: the balls roll, the score counts, a hit ends the run.
public class SmashingBallsTests : Harness
{
	const string Scene = "_challengesSmashingBalls";

	// Clicks the first drawing of kind "text", at a share fy of its height (a mode's tile is right above its label).
	static void ClickOn(string kind, string text, float fy = 0.5f, int frames = 40)
	{
		Match m = Regex.Match(ScreenShown(), "^" + kind + " \"" + Regex.Escape(text) + "\" \\(([-\\d.]+),([-\\d.]+) ([-\\d.]+)x([-\\d.]+)\\)", RegexOptions.Multiline);
		Assert.True(m.Success, kind + " " + text + " not shown");
		Func<int, float> f = i => float.Parse(m.Groups[i].Value, CultureInfo.InvariantCulture);
		Run(string.Format(CultureInfo.InvariantCulture, "click {0} {1}", f(1) + f(3) / 2, f(2) + f(4) * fy), "wait " + frames);
	}

	// Runs frame by frame until done; given the player, it jumps with Space over each ball about to reach it.
	static void RunUntil(Func<bool> done, int frames = 1500, GameObject dodging = null)
	{
		for (int i = 0; i < frames && !done(); i++) Run(dodging && BallComing(dodging) ? "key Space" : "wait 1");
		Assert.True(done());
	}

	// Whether the player stands and a ball low enough to hit it will reach it within 0.6 s, when a jump is well above it.
	static bool BallComing(GameObject player)
	{
		Bounds p = player.collider.bounds;
		return player.GetComponent<CharacterController>().isGrounded && UnityEngine.Object.FindObjectsOfType<smashingBallsBallHandler>()
			.Any(b => { Bounds o = b.collider.bounds; return o.min.y < p.max.y && p.min.x - o.max.x > -0.5f && p.min.x - o.max.x < 0.6f * b.rigidbody.velocity.x; });
	}

	// Returns the controller, and the time at which its scene was loaded.
	static GameControllerSmashingBalls StartFromModeSelection(out float loadedAt)
	{
		Blackbox.gameStateGameIsPaused = Blackbox.gameStateShouldShowInstructionMenu = Blackbox.gameStateSceneSwitchTriggered = false;
		// The balls' sizes and launches are random: a fixed seed plays the same run each time.
		UnityEngine.Random.InitState(0);
		Start();
		Run("wait 40");
		ClickOn("Button", "Play");
		ClickOn("Label", "smashing balls", -0.5f, 0);
		RunUntil(() => Application.loadedLevelName == Scene);
		loadedAt = Time.time;
		RunUntil(() => !Blackbox.gameStateSceneSwitchTriggered);
		return Find<GameControllerSmashingBalls>();
	}

	[Fact]
	public void ABallPastTheRightEdgeScoresAndComesBackAndTheLevelRisesEveryTenSeconds()
	{
		GameControllerSmashingBalls ctrl = StartFromModeSelection(out float t0);
		// Watched frame by frame: the ball furthest right until the point, where it is then, and the level shown.
		smashingBallsBallHandler[] balls = UnityEngine.Object.FindObjectsOfType<smashingBallsBallHandler>();
		smashingBallsBallHandler back = null;
		string backAfterPoint = null, at9 = null, at10 = null;
		RunUntil(() =>
		{
			if (ctrl.points == 0) back = balls.OrderBy(b => b.transform.position.x).Last();
			else backAfterPoint = backAfterPoint ?? ScreenShown() + back.renderer.enabled + " " + (back.transform.position.x < -30) + " " + GameController.GetInstance().totalScoreThisChallenge;
			if (Time.time >= t0 + 9.9f) at9 = at9 ?? ScreenShown();
			if (Time.time >= t0 + 10.2f) at10 = at10 ?? ScreenShown();
			return backAfterPoint != null && at10 != null;
		}, 1500, ctrl.playerGO);
		Assert.Contains("Level: 1", at9);
		Assert.Contains("Level: 2", at10);
		Assert.Contains("Score: 1", backAfterPoint);
		Assert.EndsWith("False True 1", backAfterPoint);
		RunUntil(() => back.renderer.enabled, 600, ctrl.playerGO);

		RunUntil(() => Time.time >= t0 + 20.3f, 1500, ctrl.playerGO);
		Assert.Contains("Level: 3", ScreenShown());
		Assert.Equal(1.3f, Time.timeScale, 3);
	}

	// Plays until a ball rolls on the floor after game time "from", then returns its acceleration along x over two frames.
	static float Push(GameControllerSmashingBalls ctrl, float from)
	{
		smashingBallsBallHandler ball = null;
		RunUntil(() => Time.time > from && (ball = UnityEngine.Object.FindObjectsOfType<smashingBallsBallHandler>().FirstOrDefault(b =>
			b.renderer.enabled && b.transform.position.x > -30 && b.transform.position.x < 30 && Mathf.Abs(b.rigidbody.velocity.y) < 0.01f)) != null, 2000, ctrl.playerGO);
		float v = ball.rigidbody.velocity.x, t = Time.fixedTime;
		Run("wait 2");
		return (ball.rigidbody.velocity.x - v) / (Time.fixedTime - t);
	}

	[Fact]
	public void TheBallsPushHarderAsTheRunGoesOn()
	{
		UnityEngine.Random.InitState(0);
		Start(Scene);
		GameControllerSmashingBalls ctrl = Find<GameControllerSmashingBalls>();
		// At difficulty 1 a ball gains 4.5 to 5.2 a second; every 3 s the difficulty adds 1.5 to that.
		Assert.InRange(Push(ctrl, 0f), 4.5f, 5.2f);
		Assert.True(Push(ctrl, 20f) > 9f);
		Assert.False(ctrl.isGameOver);
	}

	[Fact]
	public void ABallThatHitsThePlayerEndsTheRunAndTryAgainStartsAfresh()
	{
		PlayerPrefs.SetFloat("SoundLevel", 0.5f);
		GameControllerSmashingBalls ctrl = StartFromModeSelection(out float t0);
		RunUntil(() => ctrl.points == 1, 1500, ctrl.playerGO);
		RunUntil(() => ctrl.isGameOver);

		Assert.False(ctrl.playerGO.activeSelf || ctrl.dummyPlayerGO.activeSelf);
		Assert.Single(UnityEngine.Object.FindObjectsOfType<splatterCore>());
		Assert.Contains(AudioSource.playedAtPoint, c => c.name == "die");
		string shown = ScreenShown();
		Assert.True(ctrl.points >= 1);
		Assert.Contains("Bummer, Game Over\nBut you scored: " + ctrl.points, shown);
		Assert.DoesNotContain("Score:", shown);

		ClickOn("Button", "Try again", 0.5f);
		ctrl = Find<GameControllerSmashingBalls>();
		Assert.False(ctrl.isGameOver);
		Assert.True(ctrl.playerGO.activeSelf);
		Assert.Equal(0, GameController.GetInstance().totalScoreThisChallenge);
		shown = ScreenShown();
		Assert.Contains("Score: 0", shown);
		// The new run starts at level 1 and normal speed, however long the game has been running.
		Assert.Contains("Level: 1", shown);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void OnlyTheBallsLayerKillsAndNothingCountsAfterTheEnd()
	{
		Start(Scene);
		GameControllerSmashingBalls ctrl = Find<GameControllerSmashingBalls>();
		Run("wait 5");
		var other = new GameObject("crate");
		other.AddComponent<BoxCollider>();
		other.AddComponent<Rigidbody>().useGravity = false;
		other.transform.position = ctrl.playerGO.transform.position;
		Run("wait 5");
		Assert.False(ctrl.isGameOver);

		// A ball on the player within the first two seconds ends the run, but makes no splatter yet.
		smashingBallsBallHandler ball = UnityEngine.Object.FindObjectsOfType<smashingBallsBallHandler>().First();
		ball.transform.position = ctrl.playerGO.transform.position;
		Run("wait 2");
		Assert.True(ctrl.isGameOver);
		Assert.Empty(UnityEngine.Object.FindObjectsOfType<splatterCore>());
		Assert.Contains("Bummer, Game Over", ScreenShown());
		Assert.DoesNotContain("But you scored", ScreenShown());

		ctrl.addPoint(1);
		Assert.Equal(0, ctrl.points);
	}
}
