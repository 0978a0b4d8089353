using System.Globalization;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The bouncing ball ("high rise") and bullriding, started at their scenes and played with typed commands.
public class ActiveJumpTests : Harness
{
	static Vector3 Ball { get { return Find<Player>().transform.position; } }

	static string StartScene(string scene)
	{
		Blackbox.gameStateGameIsPaused = Blackbox.gameStateShouldShowInstructionMenu = Blackbox.gameStateSceneSwitchTriggered = false;
		Blackbox.camSteer = 0;
		return Start(scene);
	}

	// Runs frames until the screen shows the text, at most n.
	static void WaitFor(string text, int n)
	{
		for (int i = 0; i < n && !ScreenShown().Contains(text); i++) Run("wait 1");
		Assert.Contains(text, ScreenShown());
	}

	// Clicks the first drawing of that kind and text, at the given share of its height.
	static void Click(string kind, string text, float fy = 0.5f)
	{
		Match m = Regex.Match(ScreenShown(), kind + " \"" + text + "\" \\(([-\\d.]+),([-\\d.]+) ([-\\d.]+)x([-\\d.]+)\\)");
		Assert.True(m.Success, text);
		float F(int i) => float.Parse(m.Groups[i].Value, CultureInfo.InvariantCulture);
		Run(string.Format(CultureInfo.InvariantCulture, "click {0} {1}", F(1) + F(3) / 2, F(2) + F(4) * fy), "wait 40");
	}

	[Fact]
	public void HighRiseInTheModeSelectionStartsTheBouncingBall()
	{
		StartScene(null);
		Run("wait 40");
		Click("Button", "Play");
		// A mode's tile is the empty button right above its label.
		Click("Label", "high rise", -0.5f);
		Run("wait 20");
		Assert.Equal(Scenes.ActiveJumpScene, Application.loadedLevelName);
		Assert.Equal(-1.6f, Ball.x, 2);
		WaitFor("GUIText \"0\"", 10);
		Run("wait 60");
		Assert.True(Ball.y > 5f);
	}

	// The platforms alternate between x -1.6 and 1.6, and the ball starts on the left one: a pointer left of
	// the centre steers it to +x, right of the centre to -x.
	[Fact]
	public void TheBallBouncesUpSteersWithThePointerStopsAtTheWallsAndAFallEndsTheRound()
	{
		Blackbox.isRunningOnMobile = false;
		try
		{
			StartScene(Scenes.ActiveJumpScene);
			Run("drag 100 320", "wait 40");
			Assert.Equal(new Vector3(-1.6f, 0.75f, 0), Ball);
			WaitFor("GUIText \"1\"", 120);
			Run("drag 860 320");
			WaitFor("GUIText \"2\"", 80);
			Run("drag 100 320");
			WaitFor("GUIText \"3\"", 80);
			Assert.True(Ball.y > 33f);
			Run("drag 480 320");
			WaitFor("GAME OVER", 100);
			Assert.Contains("TOTAL SCORE: 3", ScreenShown());
			Assert.Contains("BEST SCORE : 3", ScreenShown());
			Assert.DoesNotContain("GUIText", ScreenShown());
			Run("click 480 570", "wait 5");
			Assert.DoesNotContain("GAME OVER", ScreenShown());
			Assert.Contains("GUIText \"0\"", ScreenShown());
			// Held to one side, the ball stops at the wall and misses the next platform: a worse round
			// leaves the best score as it was.
			Run("drag 860 320", "wait 90");
			Assert.InRange(Ball.x, -2.55f, -2.5f);
			WaitFor("GAME OVER", 100);
			Assert.Contains("TOTAL SCORE: 0", ScreenShown());
			Assert.Contains("BEST SCORE : 3", ScreenShown());
			Assert.Equal(3, PlayerPrefs.GetInt("highScore"));
		}
		finally { Blackbox.isRunningOnMobile = true; }
	}

	[Fact]
	public void OnAPhoneATiltSteersOnlyPastTheDeadZone()
	{
		StartScene(Scenes.ActiveJumpScene);
		Run("tilt 0 0.03 0", "wait 60");
		Assert.Equal(-1.6f, Ball.x, 2);
		Run("tilt 0 -0.5 0", "wait 25");
		Assert.InRange(Ball.x, -2.55f, -2.5f);
	}

	[Fact]
	public void BullridingsQuitGoesBackToTheEmptyScene()
	{
		StartScene(Scenes.BullridingScene);
		Run("wait 5");
		Assert.Contains("Button \"QUIT\" (10,10 100x40)", ScreenShown());
		Run("click 60 30", "wait 40");
		Assert.Equal("_backToEmptyScene", Application.loadedLevelName);
		Assert.Null(Find<GameControllerBullriding>());
		Assert.Contains("Button \"Play\"", ScreenShown());
	}
}
