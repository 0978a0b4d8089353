using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The kite challenge, started from the title scene (Play, kite, a level) and flown with typed tilts.
public class KiteTests : Harness
{
	static Rect[] Drawn(string kind, string text)
	{
		return ScreenShown().Split('\n').Select(l => Regex.Match(l, "^" + kind + " \"" + Regex.Escape(text) + "\" \\(([-\\d.]+),([-\\d.]+) ([-\\d.]+)x([-\\d.]+)\\)"))
			.Where(m => m.Success).Select(m => new Rect(F(m, 1), F(m, 2), F(m, 3), F(m, 4))).ToArray();
	}
	static float F(Match m, int i) { return float.Parse(m.Groups[i].Value, CultureInfo.InvariantCulture); }
	static bool Shows(string text) { return Drawn("Label", text).Length > 0; }

	// Clicks near the top left corner of the first drawing of kind "text": the buttons lie under their labels.
	static void Click(string kind, string text, float dx = 40f, float dy = 10f, int frames = 40)
	{
		Rect r = Drawn(kind, text).First();
		Run(string.Format(CultureInfo.InvariantCulture, "click {0} {1}", r.x + dx, r.y + dy), "wait " + frames);
	}

	static GameControllerKite Kite { get { return GameControllerKite.GetInstance(); } }
	static Transform Bob { get { return Kite.ingameBobControllableGO.transform; } }

	static void StartLevel1()
	{
		Blackbox.gameStateGameIsPaused = Blackbox.gameStateShouldShowInstructionMenu = Blackbox.gameStateSceneSwitchTriggered = false;
		Start();
		Run("wait 40");
		Click("Button", "Play", 75, 26);
		Click("Label", "kite", 10, -10);
		Click("Button", "Level 1", 20, 20);
	}

	// Runs frames until Bob flies, at most 400.
	static void WaitForFlight()
	{
		for (int i = 0; i < 400 && Kite.applicationState != ApplicationState.bobFlyingPhase; i++) Run("wait 1");
		Assert.Equal(ApplicationState.bobFlyingPhase, Kite.applicationState);
	}

	// Tilts, then flies until Bob is at x.
	static void FlyTo(float x, float tilt)
	{
		Run("tilt " + tilt.ToString(CultureInfo.InvariantCulture) + " 0 0");
		for (int i = 0; i < 1000 && Bob.position.x < x; i++) Run("wait 1");
	}

	static bool Says(string message) { return ScreenShown().Contains(message); }

	[Fact]
	public void AfterTheIntroTiltSteersBobAndRingsAndMarksScore()
	{
		StartLevel1();
		Run("tilt 0.5 0 0", "wait 20");
		Assert.Equal(new Vector3(0, 5, 0), Bob.position);
		WaitForFlight();
		Assert.True(Shows("level: 1") && Shows("0 / 5") && Shows("points: 0 / 100"));
		FlyTo(10.5f, 0f);
		Assert.Equal(5f, Bob.position.y, 1);
		Assert.True(Shows("points: 0 / 100"));
		// Climbing misses the first mark and passes the second: a mark out of order gives 25.
		FlyTo(20.5f, 0.5f);
		Assert.True(Bob.position.y > 8.5f);
		Assert.True(Says("mark passed (+25)") && Shows("points: 25 / 100"));
		FlyTo(31f, 0f);
		Assert.True(Says("mark passed in right order (+50)") && Shows("points: 75 / 100"));
		FlyTo(41f, -0.5f);
		Assert.True(Says("ring passed (+15)") && Shows("1 / 5") && Shows("points: 90 / 100"));
	}

	[Fact]
	public void TheRingGoalWinsWithEnoughPointsAndOffersANextTryWithTooFew()
	{
		StartLevel1();
		GameController gc = GameController.GetInstance();
		WaitForFlight();
		FlyTo(81f, 0f);
		Run("wait 5");
		Assert.False(Bob.rigidbody.useGravity);
		Assert.True(Shows("5 / 5") && Shows("next try ->") && Shows("You got 75 points this level, you needed: 100"));
		Click("Label", "next try ->");
		WaitForFlight();
		Assert.Equal(2, gc.currentAttemptNum);
		Assert.True(Shows("points: 0 / 100") && Shows("0 / 5"));
		// The goal switched gravity off; the new try flies from the start with it on again.
		Assert.True(Bob.rigidbody.useGravity && Bob.position.x < 10f);
		FlyTo(10.5f, 0f); FlyTo(20.5f, 0.5f); FlyTo(31f, 0f); FlyTo(41f, -0.5f); FlyTo(81f, 0f);
		Run("wait 5");
		Assert.True(Shows("let's try another") && Shows("points this level: 150 total score: 150"));
		Assert.Equal(2, PlayerPrefs.GetInt("unlockedLevels_kite"));
		Run("wait 80");
		Assert.True(Shows("level: 2"));
		Assert.Equal(150, gc.totalScoreThisChallenge);
		Assert.True(Kite.currentLevelsObjectsContainer[1].activeInHierarchy && !Kite.currentLevelsObjectsContainer[0].activeInHierarchy);
		WaitForFlight();
		Assert.True(Shows("0 / 5") && Shows("points: 0 / 140"));
	}

	// The level's tries end when the attempt count reaches its cap (10000): set here as after the last try.
	static void EndTheLastTry()
	{
		GameController.GetInstance().currentAttemptNum = 10000;
		Run("click 40 40", "wait 5");
	}

	[Fact]
	public void OutOfTriesCostsACreditToRetryUntilNoneAreLeft()
	{
		StartLevel1();
		GameController gc = GameController.GetInstance();
		WaitForFlight();
		FlyTo(41f, 0f);
		EndTheLastTry();
		Assert.True(Shows("let's try again") && Shows("retry level") && Shows("You got 15 points this level, you needed: 100"));
		Assert.Equal(0f, Time.timeScale);
		Click("Label", "retry level");
		WaitForFlight();
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(1, gc.creditsAlreadyUsed);
		Assert.Equal(15, gc.totalScoreThisChallenge);
		EndTheLastTry();
		Click("Label", "retry level");
		WaitForFlight();
		Assert.Equal(2, gc.creditsAlreadyUsed);
		EndTheLastTry();
		Assert.True(Shows("No credits left!") && Shows("publish my score"));
		Assert.False(Shows("retry level"));
		Click("Label", "publish my score");
		Assert.True(gc.inShowingKeyboardForScoreSubmitMode);
	}
}
