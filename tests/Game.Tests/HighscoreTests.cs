using System;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;
using Xunit;

// The leaderboards and the score submission against the highscore server stand-in, driven from the title scene.
public class HighscoreTests : Harness
{
	static HighscoreServer server;

	// .NET reads http_proxy once per process, so one server serves the whole run and the variable is set before any test runs.
	[ModuleInitializer]
	internal static void StartServer()
	{
		server = new HighscoreServer();
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + server.Port);
	}

	// Stops the server and starts it again on the same port with the secret given (null: the game's key).
	static void RestartServer(string secret)
	{
		int port = server.Port;
		server.Dispose();
		server = new HighscoreServer(port, secret);
	}

	static Rect[] Drawn(string kind, string text)
	{
		return ScreenShown().Split('\n').Select(l => Regex.Match(l, "^" + kind + " \"" + Regex.Escape(text) + "\" \\(([-\\d.]+),([-\\d.]+) ([-\\d.]+)x([-\\d.]+)\\)"))
			.Where(m => m.Success).Select(m => new Rect(F(m, 1), F(m, 2), F(m, 3), F(m, 4))).ToArray();
	}
	static float F(Match m, int i) { return float.Parse(m.Groups[i].Value, CultureInfo.InvariantCulture); }
	static bool Shows(string text) { return Drawn("Label", text).Length > 0; }
	static void ClickAt(Rect r, int frames = 40) { Run(string.Format(CultureInfo.InvariantCulture, "click {0} {1}", r.x + r.width / 2, r.y + r.height / 2), "wait " + frames); }
	static void Click(string kind, string text, int frames = 40) { ClickAt(Drawn(kind, text).First(), frames); }

	// Runs frames while the requests go over the network, until the text is shown (at most about 10 s).
	static bool WaitToShow(string text)
	{
		for (int i = 0; i < 500 && !ScreenShown().Contains(text); i++) { Thread.Sleep(20); Run("wait 1"); }
		return ScreenShown().Contains(text);
	}

	// A row on the server as the game's add-score URL sends it.
	static void Store(string name, long score, string mode)
	{
		var w = new WWW("http://highscores.example/php/addstuntmanbobscore.php?username=" + name + "&gamemode=" + mode + "&score=" + score + "&hash=" + Md5.Md5Sum(name + score + "YOUR_SECRET_KEY"));
		while (!w.isDone) Thread.Sleep(5);
		Assert.Null(w.error);
	}

	static void OpenLeaderboard()
	{
		Blackbox.gameStateGameIsPaused = Blackbox.gameStateShouldShowInstructionMenu = Blackbox.gameStateSceneSwitchTriggered = false;
		Start();
		Run("wait 40");
		Click("Button", "Info");
		Click("Button", "Leaderboard");
	}

	[Fact]
	public void TheLeaderboardShowsAModesScoresBestFirstAndPagesToTheNextMode()
	{
		server.Clear();
		Store("bob", 50, "cannonball"); Store("amy", 70, "cannonball"); Store("kit", 9, "kite");
		OpenLeaderboard();
		Assert.True(WaitToShow("Label \"amy\""));
		Assert.True(Shows("cannonball mode top 100") && Shows("70") && Shows("50"));
		Assert.True(Drawn("Label", "amy")[0].y < Drawn("Label", "bob")[0].y);
		Assert.False(Shows("kit"));
		// The arrows are the two empty buttons at the top; the right one pages on.
		ClickAt(Drawn("Button", "").Where(r => r.y < 100).OrderBy(r => r.x).Last(), 1);
		Assert.True(WaitToShow("Label \"kit\""));
		Assert.True(Shows("kite mode top 100") && Shows("9"));
		Assert.False(Shows("amy"));
	}

	// Dragged far up, a list longer than its area stops with its last row at the bottom.
	[Fact]
	public void ALongLeaderboardScrollsToItsLastRowAndNoFurther()
	{
		server.Clear();
		for (int i = 0; i < 20; i++) Store("p" + i, 100 - i, "cannonball");
		OpenLeaderboard();
		Assert.True(WaitToShow("Label \"p0\""));
		Assert.False(Shows("p19"));
		Run("press 480 500", "drag 480 300", "drag 480 100", "release 480 100", "wait 100");
		Assert.True(Shows("p19") && Shows("p5"));
	}

	[Fact]
	public void WithTheServerStoppedTheLeaderboardSaysItCouldNotLoadScores()
	{
		int port = server.Port;
		server.Dispose();
		try
		{
			OpenLeaderboard();
			Assert.True(WaitToShow("Could not load scores. Please try again later with stable internet connection."));
		}
		finally { server = new HighscoreServer(port); }
	}

	static GameControllerKite Kite { get { return GameControllerKite.GetInstance(); } }

	// Flies with the tilt given until Bob is at x.
	static void FlyTo(float x, float tilt)
	{
		Run("tilt " + tilt.ToString(CultureInfo.InvariantCulture) + " 0 0");
		for (int i = 0; i < 1000 && Kite.ingameBobControllableGO.transform.position.x < x; i++) Run("wait 1");
	}

	static void WaitForFlight()
	{
		for (int i = 0; i < 400 && Kite.applicationState != ApplicationState.bobFlyingPhase; i++) Run("wait 1");
	}

	// The kite's first level won on the second try (150 points), then the pause menu.
	static void PlayKiteAndPause()
	{
		Blackbox.gameStateGameIsPaused = Blackbox.gameStateShouldShowInstructionMenu = Blackbox.gameStateSceneSwitchTriggered = false;
		Start();
		Run("wait 40");
		Click("Button", "Play");
		ClickAt(Drawn("Label", "kite").Select(r => new Rect(r.x, r.y - r.height, r.width, r.height)).First());
		Click("Button", "Level 1");
		WaitForFlight();
		FlyTo(81f, 0f);
		Run("wait 5");
		Click("Label", "next try ->");
		WaitForFlight();
		FlyTo(10.5f, 0f); FlyTo(20.5f, 0.5f); FlyTo(31f, 0f); FlyTo(41f, -0.5f); FlyTo(81f, 0f);
		Run("wait 85");
		Assert.Equal(150, GameController.GetInstance().totalScoreThisChallenge);
		Click("Button", "pauseButtonTexture");
	}

	[Fact]
	public void APublishedScoreAsksForANameAndShowsInTheNextList()
	{
		server.Clear();
		Store("kit", 200, "kite"); Store("lou", 20, "kite");
		PlayKiteAndPause();
		Click("Button", "quit and publish my score", 5);
		Assert.NotNull(TouchScreenKeyboard.current);
		Run("type Ann Lee");
		Assert.True(WaitToShow("Label \"Ann Lee\""));
		Assert.True(Shows("kite mode top 100") && Shows("150"));
		Assert.True(Drawn("Label", "kit")[0].y < Drawn("Label", "Ann Lee")[0].y && Drawn("Label", "Ann Lee")[0].y < Drawn("Label", "lou")[0].y);
		// Three rows need no scrolling, so the list shows no scrollbar.
		Run("wait 1");
		Assert.DoesNotContain("iphoneGUIScrollbar", ScreenShown());
		Click("Button", "Continue");
		Assert.False(Shows("Ann Lee"));
		Assert.True(Drawn("Button", "Play").Length > 0);
	}

	[Fact]
	public void AScoreWhoseHashDoesNotCheckOutIsRefusedAndNotListed()
	{
		RestartServer("another secret");
		try
		{
			PlayKiteAndPause();
			Click("Button", "quit and publish my score", 5);
			Run("type Eve");
			Assert.True(WaitToShow("could not publish the score: 403 Forbidden"));
			Assert.False(GameController.GetInstance().inShowingKeyboardForScoreSubmitMode);
		}
		finally { RestartServer(null); }
		Store("cal", 5, "cannonball"); Store("lou", 20, "kite");
		OpenLeaderboard();
		Assert.True(WaitToShow("Label \"cal\""));
		ClickAt(Drawn("Button", "").Where(r => r.y < 100).OrderBy(r => r.x).Last(), 1);
		Assert.True(WaitToShow("Label \"lou\""));
		Assert.False(Shows("Eve"));
	}

	// The cannonball's end screen publishes the run's score; a refused publish brings the end screen back.
	[Fact]
	public void TheCannonballsEndScreenPublishesTheRunsScoreAndARefusalBringsTheScreenBack()
	{
		Rect publish = new Rect(124, 226, 256, 29);
		RestartServer("another secret");
		try
		{
			CannonballTests.WinLevel1();
			ClickAt(publish, 5);
			Assert.NotNull(TouchScreenKeyboard.current);
			Assert.False(Shows("let's try another"));
			Run("type Eve");
			Assert.True(WaitToShow("let's try another"));
		}
		finally { RestartServer(null); }
		ClickAt(publish, 5);
		Run("type Ann");
		Assert.True(WaitToShow("Label \"Ann\""));
		Assert.True(Shows("cannonball mode top 100") && Shows("400"));
	}

	// The cannonball runs in its own scene: a refused publish from its pause menu says so there too, and continue goes on.
	[Fact]
	public void ARefusedPublishInTheCannonballSaysSoAndContinueGoesOn()
	{
		RestartServer("another secret");
		try
		{
			CannonballTests.StartLevel(1);
			GameController.GetInstance().totalScoreThisChallenge = 200;
			Click("Button", "pauseButtonTexture", 5);
			Click("Button", "quit and publish my score", 5);
			Run("type Eve");
			Assert.True(WaitToShow("could not publish the score: 403 Forbidden"));
		}
		finally { RestartServer(null); }
		float stopped = Time.time;
		Click("Button", "pauseButtonTexture", 5);
		Click("Button", "continue");
		Assert.True(Time.time > stopped);
	}

	[Fact]
	public void TheLeftArrowWrapsToTheLastModeWhoseIdHasASpace()
	{
		server.Clear();
		Store("cal", 5, "cannonball"); Store("max", 300, "high+rise");
		OpenLeaderboard();
		Assert.True(WaitToShow("Label \"cal\""));
		ClickAt(Drawn("Button", "").Where(r => r.y < 100).OrderBy(r => r.x).First(), 1);
		Assert.True(WaitToShow("Label \"max\""));
		Assert.True(Shows("high rise mode top 100") && Shows("300"));
	}
}
