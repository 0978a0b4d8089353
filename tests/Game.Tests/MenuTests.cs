/*
 * Drives the title scene's menus with typed commands through the host and checks what the last
 * frame drew. Drawn turns the screen text into rects for one kind and text, and Click aims at a
 * share of the first such rect, then runs frames so the menus can move. StartAtTitle clears three
 * Blackbox flags before each start, so tests can start twice. The second start reads PlayerPrefs
 * written by the first, because the harness keeps one prefs folder for the whole test.
 */
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The menus of the title scene, driven from the start with typed commands.
public class MenuTests : Harness
{
	// The rects of what the last frame drew as kind "text", front to back as the screen lists them.
	static Rect[] Drawn(string kind, string text)
	{
		// Matches lines such as Button "Play" (10,20 100x30), which gives Rect(10, 20, 100, 30);
		// the text is escaped so that dots or brackets in a label match literally, and an empty
		// array means nothing of that kind and text was drawn.
		return ScreenShown().Split('\n').Select(l => Regex.Match(l, "^" + kind + " \"" + Regex.Escape(text) + "\" \\(([-\\d.]+),([-\\d.]+) ([-\\d.]+)x([-\\d.]+)\\)"))
			.Where(m => m.Success).Select(m => new Rect(F(m, 1), F(m, 2), F(m, 3), F(m, 4))).ToArray();
	}
	/// <summary>
	/// Parses with the invariant culture so that a decimal point in the screen text reads the same
	/// under any system culture.
	/// </summary>
	static float F(Match m, int i) { return float.Parse(m.Groups[i].Value, CultureInfo.InvariantCulture); }
	static bool Shows(string kind, string text) { return Drawn(kind, text).Length > 0; }

	// Clicks at a share of the width and height of the first drawing of kind "text", then lets the menus move.
	static string Click(string kind, string text, float fx = 0.5f, float fy = 0.5f, int frames = 40)
	{
		// First throws when nothing matched, so a missing button fails the test at the click
		// rather than clicking elsewhere.
		Rect r = Drawn(kind, text).First();
		// With the rect (10,20 100x30) and the default shares, this clicks at 60,35; the host's
		// output of both commands is returned so tests can look for log lines.
		return Run(string.Format(CultureInfo.InvariantCulture, "click {0} {1}", r.x + r.width * fx, r.y + r.height * fy), "wait " + frames);
	}

	// A mode's tile is the empty button right above its label.
	static string ClickMode(string label, int frames = 40) { return Click("Label", label, 0.5f, -0.5f, frames); }

	static string StartAtTitle()
	{
		// A test may start twice, so the flags are cleared again each time.
		Blackbox.gameStateGameIsPaused = Blackbox.gameStateShouldShowInstructionMenu = Blackbox.gameStateSceneSwitchTriggered = false;
		// The forty frames let the title menu appear before the first click.
		return Start() + Run("wait 40");
	}

	[Fact]
	public void TitleShowsTheMainMenu()
	{
		StartAtTitle();
		Assert.True(Shows("Button", "Play") && Shows("Button", "Settings") && Shows("Button", "Info"));
	}

	[Fact]
	public void SettingsKeepTheSlidersAcrossStarts()
	{
		StartAtTitle();
		Click("Button", "Settings");
		Assert.True(Shows("Label", "Settings"));
		// A slider's text is its value: clicking a quarter of the way along the one showing 0.7
		// sets it to 0.25, which the next lines read as MusicLevel.
		Click("Slider", "0.7", 0.25f);
		Click("Slider", "0.8", 0.5f);
		Assert.Equal(0.25f, PlayerPrefs.GetFloat("MusicLevel"), 2);
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("SoundLevel"), 2);
		Click("Button", "Back");
		Assert.True(Shows("Button", "Play"));
		// The second start keeps this test's prefs folder, so the sliders come back at 0.25 and
		// 0.5.
		StartAtTitle();
		Click("Button", "Settings");
		Assert.True(Shows("Slider", "0.25") && Shows("Slider", "0.5"));
		AudioSource music = Find<audioSettingsAdopter>().audio;
		Assert.True(music.isPlaying);
		Assert.Equal(0.5f, music.volume, 2);
	}

	[Fact]
	public void ModeSelectionListsTheModesAndStartsThem()
	{
		StartAtTitle();
		Click("Button", "Play");
		foreach (string label in new[] { "cannonball", "kite", "playground", "level editor", "smashing balls", "test chamber", "explosives", "car crash", "high rise" })
			Assert.True(Shows("Label", label), label);
		// Clicks half a label height above the label's top: a label at y 300 that is 20 high is
		// clicked at y 290, inside the tile.
		ClickMode("kite");
		Assert.True(Shows("Label", "Levels") && Shows("Button", "Level 1"));
		Click("Button", "Back");
		ClickMode("playground");
		GameController gc = GameController.GetInstance();
		Assert.Equal("playground", gc.chosenGameMode.hSListIdName);
		// Playground runs inside this scene, so its scene object is active and the mode list is
		// gone.
		Assert.True(GameObject.Find("challengeScenePlayground").activeSelf);
		Assert.False(Shows("Label", "kite"));
		StartAtTitle();
		Click("Button", "Play");
		// Car crash loads its own scene, so more frames are run and the output is checked for the
		// load line.
		string said = ClickMode("car crash", 80);
		Assert.Contains("FadeAndLoadLevel(),level:_challengesCarCrash", said);
	}

	[Fact]
	public void LockedLevelsDontStartAndAnUnlockedOneStartsThatLevel()
	{
		// Set before the start so that the level list reads three unlocked levels.
		PlayerPrefs.SetInt("unlockedLevels_kite", 3);
		StartAtTitle();
		Click("Button", "Play");
		ClickMode("kite");
		Assert.NotEmpty(Drawn("Texture", "textureLockImage"));
		// A locked level leaves the list in place and no kite scene object is made.
		Click("Button", "Level 5");
		Assert.True(Shows("Button", "Level 5"));
		Assert.Null(GameObject.Find("challengeSceneKite2D"));
		Click("Button", "Level 3");
		Assert.Equal(3, GameController.GetInstance().currentLevel);
		Assert.NotNull(GameObject.Find("challengeSceneKite2D"));
		Assert.False(Shows("Button", "Level 1"));
	}

	[Fact]
	public void TheChosenCostumeIsKeptAndDressesTheModel()
	{
		StartAtTitle();
		Click("Button", "Play");
		Click("Button", "Customize Bob");
		Click("Texture", "avatarIcon4");
		Assert.Equal(4, PlayerPrefs.GetInt("chosenCostumeTextureIndex"));
		Assert.Equal("costume4", GameObject.Find("BobBody").renderer.sharedMaterial.mainTexture.name);
		Click("Button", "Back");
		Assert.True(Shows("Label", "kite"));
		StartAtTitle();
		// After a restart the model is dressed again from the stored costume index.
		Assert.Equal("costume4", GameObject.Find("BobBody").renderer.sharedMaterial.mainTexture.name);
	}

	[Fact]
	public void InfoCreditsAndChangelogOpenAndGoBack()
	{
		StartAtTitle();
		Click("Button", "Info");
		Assert.True(Shows("Label", "Info") && Shows("Button", "Leaderboard"));
		Click("Button", "Credits");
		Assert.True(Shows("Label", "Credits") && Shows("Texture", "GUI/100percent/Bracket"));
		Click("Button", "Back");
		Click("Button", "Changelog");
		Assert.True(Shows("Label", "Changelog"));
		Click("Button", "Back");
		Assert.True(Shows("Button", "Credits"));
		Click("Button", "Back");
		Assert.True(Shows("Button", "Play"));
	}

	[Fact]
	public void PauseMenuInAMode()
	{
		StartAtTitle();
		Click("Button", "Play");
		ClickMode("kite");
		Click("Button", "Level 1");
		Click("Button", "infoButtonTexture");
		Assert.Contains("Instructions", ScreenShown());
		Click("Button", "closeButtonTexture");
		Click("Button", "pauseButtonTexture");
		Assert.True(Shows("Label", "Paused") && Shows("Button", "select level"));
		Click("Button", "continue");
		Assert.False(Shows("Label", "Paused"));
		Click("Button", "pauseButtonTexture");
		Click("Button", "select level");
		Assert.True(Shows("Label", "levels"));
		Click("Button", "levelButton0");
		Assert.False(Shows("Label", "levels") || Blackbox.gameStateGameIsPaused);
		Click("Button", "pauseButtonTexture");
		Click("Button", "play different mode");
		Assert.True(Shows("Label", "editor"));
		Click("Button", "playButtonTexture");
		Click("Button", "pauseButtonTexture");
		// Quitting loads a scene, so eighty frames are run.
		string said = Click("Button", "quit to main menu", frames: 80);
		Assert.Contains("_backToEmptyScene", said);
		Assert.Equal("_backToEmptyScene", Application.loadedLevelName);
		Assert.True(Shows("Button", "Play"));
		// A level was started from the list: the leaderboard still has its arrows.
		Click("Button", "Info");
		Click("Button", "Leaderboard");
		// Exactly two empty buttons are expected: the leaderboard's arrows.
		Assert.Equal(2, Drawn("Button", "").Length);
		Click("Button", "Back");
		Click("Button", "Back");
		// From a mode in its own scene into a mode of this scene: that scene goes, the chosen mode starts.
		Click("Button", "Play");
		// One hundred twenty frames are run so the car crash scene can load before pausing.
		ClickMode("car crash", 120);
		Click("Button", "pauseButtonTexture");
		Click("Button", "play different mode");
		// Choosing a mode of the title scene from the car crash scene must not throw, must remove
		// the car and must make the kite controller current.
		said = Click("Button", "modeButton1");
		Assert.DoesNotContain("Exception", said);
		Assert.Null(GameObject.Find("Car"));
		Assert.Same(Find<GameControllerKite>(), GameController.GetInstance().currentGameModeController);
	}

	[Fact]
	public void BuyFullGameOnlyWhenFlaggedAndTheStoreLeavesTheGameAsItWas()
	{
		try
		{
			// The finally sets the flag back even when an assertion throws.
			Blackbox.geklautesSpiel = true;
			StartAtTitle();
			Click("Button", "Play");
			ClickMode("kite");
			Assert.True(Shows("Button", "GET FULL GAME ->"));
			string said = Click("Button", "GET FULL GAME ->");
			// The store is expected to leave the flag set, hide the button and keep the mode list
			// showing.
			Assert.Contains("not paid", said);
			Assert.True(Blackbox.geklautesSpiel);
			Assert.False(Shows("Button", "GET FULL GAME ->"));
			Assert.True(Shows("Label", "kite"));
		}
		finally { Blackbox.geklautesSpiel = false; }
	}
}
