using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The cannonball challenge, from the mode selection through its levels, driven with typed commands.
public class CannonballTests : Harness
{
	static GameControllerCannonball Controller { get { return Find<GameControllerCannonball>(); } }

	static bool Shows(string kind, string text)
	{
		return ScreenShown().Split('\n').Any(l => l.StartsWith(kind + " \"" + text + "\" ("));
	}
	static void Click(string kind, string text, float fy = 0.5f, int frames = 40)
	{
		Match m = Regex.Match(ScreenShown(), "(?m)^" + kind + " \"" + Regex.Escape(text) + "\" \\(([-\\d.]+),([-\\d.]+) ([-\\d.]+)x([-\\d.]+)\\)");
		float F(int i) { return float.Parse(m.Groups[i].Value, CultureInfo.InvariantCulture); }
		Run(string.Format(CultureInfo.InvariantCulture, "click {0} {1}", F(1) + F(3) / 2, F(2) + F(4) * fy), "wait " + frames);
	}

	// GUI coordinates of a world point in the cannon's plane, as the camera shows it now.
	static string At(float x, float y)
	{
		Vector3 s = Camera.main.WorldToScreenPoint(new Vector3(x, y, 0));
		return string.Format(CultureInfo.InvariantCulture, "{0:0.##} {1:0.##}", s.x, Screen.height - s.y);
	}

	static void Until(System.Func<bool> done, int frames = 600)
	{
		for (int i = 0; i < frames && !done(); i++) Run("wait 1");
		Assert.True(done());
	}

	// Waits through the intro views until the cannon takes aim, and past the 0.75 s that it waits for the scene.
	static void UntilAiming(GameControllerCannonball old = null)
	{
		Until(() => Controller && Controller != old && Controller.playing);
		Run("wait 40");
	}

	static void ChooseCannonball()
	{
		Blackbox.gameStateGameIsPaused = Blackbox.gameStateShouldShowInstructionMenu = Blackbox.gameStateSceneSwitchTriggered = false;
		Start();
		Run("wait 40");
		Click("Button", "Play");
		Click("Label", "cannonball", -0.5f);
	}

	internal static void StartLevel(int level)
	{
		ChooseCannonball();
		Click("Button", "Level " + level);
		UntilAiming();
	}

	// Aims at the point (-d, d) of the cannon's plane, 45 degrees up toward the targets, and lets go there.
	static void Shoot(float d)
	{
		string p = At(-d, d);
		Run("drag " + p, "press " + p, "release " + p);
	}
	const float OnBullseye = 6f, OnCrate = 5.3f, Short = 3f;

	static void UntilLanded()
	{
		Until(() => Controller.applicationState == ApplicationState.idleWait);
	}

	static void NextTry()
	{
		GameControllerCannonball old = Controller;
		Run("click 256 175");
		UntilAiming(old);
	}

	[Fact]
	public void ThePointerAimsAndSetsThePowerAndReleaseFiresOneShotAtIt()
	{
		StartLevel(1);
		AimGun gun = Find<AimGun>();
		GameControllerCannonball c = Controller;

		Run("drag " + At(-4, 4));
		Assert.True(Vector3.Distance(new Vector3(-1, 1, 0).normalized, gun.transform.forward) < 1e-4f);
		Assert.Equal(100 - 5 * Mathf.Sqrt(32), c.powUnfilledPercentage, 2);
		Run("drag " + At(-8, 8));
		Assert.Equal(100 - 5 * Mathf.Sqrt(128), c.powUnfilledPercentage, 2);
		Assert.Contains("Texture \"powBarFill\" (32,127 33x44.", ScreenShown());
		Assert.Null(c.focussedProjectile);

		Shoot(8);
		Assert.Equal(1, gun.tries);
		Rigidbody shot = c.focussedProjectile.rigidbody;
		Assert.Equal(27 * 5 * Mathf.Sqrt(128) / 100, shot.velocity.magnitude, 2);
		Assert.Equal(ApplicationState.bobFlyingPhase, c.applicationState);
		Shoot(4);
		Assert.Equal(1, gun.tries);
		Assert.Same(shot, c.focussedProjectile.rigidbody);
	}

	[Fact]
	public void NoShotBeforeTheSceneIsReadyNorAfterTheBullseyeIsHit()
	{
		ChooseCannonball();
		Click("Button", "Level 1");
		// During the intro views the cannon rests and a release fires nothing.
		Run("wait 20");
		Shoot(OnBullseye);
		Assert.Null(Controller.focussedProjectile);
		// Nor in the first 0.75 s of aiming.
		Until(() => Controller && Controller.playing);
		Shoot(OnBullseye);
		Assert.Null(Controller.focussedProjectile);
		Run("wait 40");
		Shoot(OnBullseye);
		Assert.NotNull(Controller.focussedProjectile);
		Until(() => Controller.bullseyeHit);
		AimGun gun = Find<AimGun>();
		gun.SetPlayerHasAlreadyTriggeredFire(false);
		Shoot(OnBullseye);
		Assert.Equal(1, gun.tries);
	}

	[Fact]
	public void TheBullseyeScores200AndACrate5OnceEachAndTheHudShowsIt()
	{
		StartLevel(1);
		Assert.True(Shows("Label", "shot: 1 / 3") && Shows("Label", "level: 1") && Shows("Label", "points: 0 / 250"));
		Shoot(OnBullseye);
		UntilLanded();
		Run("wait 50");
		Assert.True(Shows("Label", "nice shot! (+200)") && Shows("Label", "points: 200 / 250"));

		// The next try reloads the level behind the fader, which fades in and out again.
		GameControllerCannonball first = Controller;
		Run("click 256 175", "wait 40");
		Assert.Contains("GUITexture fadeTexture (0,0 960x640)", ScreenShown());
		UntilAiming(first);
		Assert.DoesNotContain("GUITexture fadeTexture", ScreenShown());
		Assert.True(Shows("Label", "shot: 2 / 3") && Shows("Label", "points: 200 / 250"));
		Shoot(OnCrate);
		UntilLanded();
		Run("wait 50");
		Assert.True(Shows("Label", "crate hit bullseye (+5)") && Shows("Label", "points: 205 / 250"));
		Assert.Equal(205, GameController.GetInstance().pointsGottenThisLevel);
	}

	// Level 1 won with two bullseyes and a short shot, 400 points, up to its end screen.
	internal static void WinLevel1()
	{
		StartLevel(1);
		float[] shots = { OnBullseye, OnBullseye, Short };
		for (int i = 0; i < 3; i++)
		{
			if (i > 0) NextTry();
			Shoot(shots[i]);
			UntilLanded();
		}
		Run("wait 60");
	}

	[Fact]
	public void EnoughPointsWinTheLevelUnlockTheNextAndMoveOn()
	{
		WinLevel1();
		Assert.True(Shows("Label", "let's try another") && Shows("Label", "points this level: 400 total score: 400"));
		Assert.Equal(2, PlayerPrefs.GetInt("unlockedLevels_cannonball"));
		NextTry();
		Assert.True(Shows("Label", "level: 2") && Shows("Label", "points: 0 / 300"));
		Assert.Equal(2, PlayerPrefs.GetInt("unlockedLevels_cannonball"));
		Assert.Same(Controller.bullseyeTargetsInLevels[1], Controller.target);

		// A new start lists level 2 as open.
		ChooseCannonball();
		Click("Button", "Level 2");
		UntilAiming();
		Assert.Equal(2, Controller.currentLevel);
	}

	[Fact]
	public void TooFewPointsCostACreditAndNoCreditsLeftEndTheRun()
	{
		StartLevel(1);
		for (int i = 0; i < 3; i++)
		{
			if (i > 0) NextTry();
			Shoot(Short);
			UntilLanded();
		}
		Run("wait 60");
		Assert.True(Shows("Label", "You got 0 points this level, you needed: 250") && Shows("Label", "credits left: 2 total score: 0"));
		GameControllerCannonball lost = Controller;
		Run("click 256 165");
		UntilAiming(lost);
		Assert.Equal(1, GameController.GetInstance().creditsAlreadyUsed);
		Assert.True(Shows("Label", "shot: 1 / 3") && Shows("Label", "level: 1"));

		// A run that has spent two credits ends with the next lost level, which offers only the way out.
		ChooseCannonball();
		GameController.GetInstance().creditsAlreadyUsed = 2;
		Click("Button", "Level 1");
		UntilAiming();
		for (int i = 0; i < 3; i++)
		{
			if (i > 0) NextTry();
			Shoot(Short);
			UntilLanded();
		}
		Run("wait 60");
		Assert.True(Shows("Label", "No credits left!"));
		Assert.DoesNotContain("Button \"\" (151,115 210x100)", ScreenShown());
	}

	// A cannon whose controller is not wired finds the level's own before it sets up its ragdolls, and fires.
	[Fact]
	public void ACannonWithoutItsControllerWiredFindsItAndFires()
	{
		ChooseCannonball();
		Click("Button", "Level 1", frames: 0);
		Until(() => Find<AimGun>());
		Find<AimGun>().gameControllerThisChallenge = null;
		UntilAiming();
		Shoot(OnBullseye);
		Assert.NotNull(Controller.focussedProjectile);
	}

	[Fact]
	public void PauseWhileAimingHoldsTheCannonUntilContinued()
	{
		StartLevel(1);
		AimGun gun = Find<AimGun>();
		// As the pause menu does; its button's own click would also be the release that fires.
		GameController.GetInstance().setPause(true);
		Run("wait 1");
		Assert.True(Shows("Label", "Paused") && Controller.pauseGui.activeSelf);
		Assert.False(gun.enabled);
		GameController.GetInstance().setPause(false);
		Assert.True(gun.enabled && !Controller.pauseGui.activeSelf);
		Shoot(OnBullseye);
		Assert.Equal(1, gun.tries);
	}

	[Fact]
	public void TheCameraGoesThroughTheIntroViewsTheKeysAndToTheTarget()
	{
		ChooseCannonball();
		Click("Button", "Level 1", frames: 0);
		Until(() => Controller);
		CameraCTRLViewSwitcherCannonball views = Camera.main.GetComponent<CameraCTRLViewSwitcherCannonball>();
		Transform cam = Camera.main.transform;
		Transform[] all = { views.view1, views.view2, views.view3, views.view4, views.view5 };
		// The views that the camera stood at on the way, in order.
		var stood = new System.Collections.Generic.List<int>();
		for (int i = 0; i < 400 && !Controller.playing; i++)
		{
			Run("wait 1");
			int at = System.Array.FindIndex(all, v => v.position == cam.position) + 1;
			if (at > 0 && (stood.Count == 0 || stood.Last() != at)) stood.Add(at);
		}
		Assert.Equal(new[] { 1, 2, 3 }, stood);

		foreach (int key in new[] { 4, 1, 5, 2, 3 })
		{
			Run("key Alpha" + key, "wait 30");
			Assert.Equal(key, views.currentView);
			Assert.Equal(all[key - 1].position, cam.position);
		}

		Run("wait 40");
		Shoot(OnBullseye);
		Until(() => views.currentView == 2);
		Assert.True(Vector3.Distance(Controller.focussedProjectile.transform.position, Controller.target.transform.position) < 5);
	}
}
