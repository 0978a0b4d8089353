using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The cave runner, started as its own scene: the run with its level-ups, obstacle hits, and the end of the run.
public class CaveRunnerTests : Harness
{
	static GameControllerCaveRunner ctrl;
	static PlayerControlsCaveRunner runner;

	static void StartRun()
	{
		Blackbox.gameStateGameIsPaused = Blackbox.gameStateShouldShowInstructionMenu = Blackbox.gameStateSceneSwitchTriggered = false;
		Start("gameCaveRunner");
		// The pointer to the middle of the screen: the runner keeps to the middle of the cave.
		Run("drag 480 320");
		ctrl = Find<GameControllerCaveRunner>();
		runner = Find<PlayerControlsCaveRunner>();
	}

	static float MetresShown()
	{
		Match m = Regex.Match(ScreenShown(), "^Label \"(\\d+) M\"", RegexOptions.Multiline);
		Assert.True(m.Success);
		return float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture);
	}

	// Runs frame by frame. With jumpGaps it plays as a person would: it jumps from the ground where the ground 2 m
	// ahead ends, and jumps again when it falls over a gap.
	static void RunUntil(Func<bool> done, bool jumpGaps, int frames = 5000)
	{
		for (int i = 0; i < frames && !done(); i++)
		{
			Vector3 p = runner.transform.position;
			Func<float, bool> groundAt = ahead => Physics.Raycast(p + new Vector3(0, 0, ahead), Vector3.down, p.y + 3);
			bool grounded = Physics.Raycast(p, Vector3.down, 1.1f);
			bool jump = grounded ? !groundAt(2) : runner.rigidbody.velocity.y < 0 && !groundAt(0) && runner.JumpState < 2;
			Run(jumpGaps && jump ? "click 480 320" : "wait 1");
		}
		Assert.True(done());
	}

	// A prefab of the platform creator, put down in front of the runner.
	static GameObject PutAhead(GameObject prefab, float metres)
	{
		Vector3 p = runner.transform.position;
		return (GameObject)UnityEngine.Object.Instantiate(prefab, new Vector3(p.x, 0.5f, p.z + metres), Quaternion.identity);
	}

	[Fact]
	public void TheRunnerRunsOnLevelsUpAt100And300And600MetresAndAnObstacleSlowsIt()
	{
		StartRun();
		PlatformCreator creator = Find<PlatformCreator>();
		Run("wait 100");
		float first = MetresShown();
		Assert.True(first > 0);

		// Until the hit the runner speeds up; the hit takes a fifth off.
		float speed = 0;
		PutAhead(creator.Obstacle, 3);
		RunUntil(() => { bool hit = runner.Speed < speed; if (!hit) speed = runner.Speed; return hit; }, false, 50);
		Assert.InRange(runner.Speed / speed, 0.79f, 0.82f);
		Assert.True(runner.rigidbody.velocity.y > 9);
		Assert.Equal(0.5f, runner.TurnDamping, 3);
		Assert.Equal(0.7f, runner.JumpChange, 3);

		foreach (int level in new[] { 2, 3, 4 })
		{
			float metres = new[] { 0, 0, 100, 300, 600 }[level];
			RunUntil(() => ctrl.TotalDistance >= metres - 1, true);
			Assert.Contains("Level: " + (level - 1), ScreenShown());
			RunUntil(() => ctrl.CurrentLevel == level, true, 100);
			Run("wait 5");
			string shown = ScreenShown();
			Assert.Contains("Level: " + level, shown);
			Assert.Contains(ctrl.LevelUpText, t => shown.Contains("Label \"" + t + "\""));
			Assert.True(MetresShown() >= metres);
			Assert.InRange(Camera.main.GetComponent<Shake>().ob, 150, 200);
		}
		Assert.Equal(10.3f, runner.MaxSpeed, 3);
		Assert.Equal(0.35f, creator.ObstacleRate, 3);
		Assert.Equal(-1.15f, creator.PlatformShiftRange.x, 3);
		Assert.Equal(1.15f, creator.PlatformShiftRange.y, 3);
		Assert.Equal("gameCaveRunner", Application.loadedLevelName);
	}

	[Fact]
	public void AFallEndsTheRunSavesTheDistanceAndGemsAndHandsTheScoreOn()
	{
		StartRun();
		Run("wait 50");
		PutAhead(Find<PlatformCreator>().Gem, 3);
		RunUntil(() => ctrl.TotalGems == 1, false, 50);
		Assert.Contains("Label \"1\"", ScreenShown());

		RunUntil(() => Application.loadedLevelName == "endCaveRunner", false);
		// The controller is gone with its scene; its fields still tell how far the run went.
		float metres = ctrl.TotalDistance, gems = ctrl.TotalGems;
		Assert.True(metres > 30 && gems >= 1);
		Assert.Equal((int)metres, PlayerPrefs.GetInt("TotalDistance"));
		Assert.Equal((int)gems, PlayerPrefs.GetInt("TotalGems"));
		GameController gc = GameController.GetInstance();
		Assert.Equal((long)(metres * 10 + gems * 100), gc.totalScoreThisChallenge);
		Assert.Equal(1, gc.currentLevel);
		Assert.Equal((long)metres, gc.hsStatsCurrentModeCollectible1Count);
		Assert.Equal((long)gems, gc.hsStatsCurrentModeCollectible2Count);

		// The end scene leads straight into a new run.
		Run("wait 2");
		Assert.Equal("gameCaveRunner", Application.loadedLevelName);
		Assert.Contains("Label \"0 M\"", ScreenShown());
	}

	[Fact]
	public void NoLevelUpWhilePausedAndEveryBannerTextComesUp()
	{
		StartRun();
		Blackbox.gameStateGameIsPaused = true;
		ctrl.TotalDistance = 100;
		Run("wait 3");
		Assert.Equal(1, ctrl.CurrentLevel);
		Blackbox.gameStateGameIsPaused = false;
		Run("wait 3");
		Assert.Equal(2, ctrl.CurrentLevel);

		// The distance that each next level needs is set ahead by the test; the banner shows a text drawn at random.
		var seen = new System.Collections.Generic.HashSet<string>();
		for (int level = 2; level < 40; level++)
		{
			ctrl.TotalDistance += ctrl.DistanceToLevelUp * level;
			Run("wait 3");
			Assert.Equal(level + 1, ctrl.CurrentLevel);
			seen.UnionWith(ctrl.LevelUpText.Where(t => ScreenShown().Contains("Label \"" + t + "\"")));
		}
		Assert.Equal(ctrl.LevelUpText.Length, seen.Count);
	}
}
