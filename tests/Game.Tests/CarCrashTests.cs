using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The car crash and the test chamber, started from the mode selection and driven with typed commands.
public class CarCrashTests : Harness
{
	static Rect[] Drawn(string kind, string text)
	{
		return ScreenShown().Split('\n').Select(l => Regex.Match(l, "^" + kind + " \"" + Regex.Escape(text) + "\" \\(([-\\d.]+),([-\\d.]+) ([-\\d.]+)x([-\\d.]+)\\)"))
			.Where(m => m.Success).Select(m => new Rect(F(m.Groups[1].Value), F(m.Groups[2].Value), F(m.Groups[3].Value), F(m.Groups[4].Value))).ToArray();
	}
	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
	static bool Shows(string kind, string text) { return Drawn(kind, text).Length > 0; }
	static string At(float x, float y) { return string.Format(CultureInfo.InvariantCulture, "{0} {1}", x, y); }
	static string Click(string kind, string text, int frames = 5)
	{
		Rect r = Drawn(kind, text).First();
		return Run("click " + At(r.center.x, r.center.y), "wait " + frames);
	}
	// Where a point of the world shows on screen, in GUI coordinates.
	static Vector2 OnScreen(Vector3 world)
	{
		Vector3 p = Camera.main.WorldToScreenPoint(world);
		return new Vector2(p.x, Screen.height - p.y);
	}
	static void Drag(Vector3 world, float dx, float dy)
	{
		Vector2 p = OnScreen(world);
		Run("press " + At(p.x, p.y), "drag " + At(p.x + dx / 2, p.y + dy / 2), "drag " + At(p.x + dx, p.y + dy), "release " + At(p.x + dx, p.y + dy));
	}
	static Vector3 Pos(string name) { return GameObject.Find(name).transform.position; }
	static int Kmh() { return int.Parse(Regex.Match(ScreenShown(), "Label \"km/h: (\\d+)\"").Groups[1].Value); }

	// From the title through the mode selection into the mode's own scene, after the fade.
	static void StartMode(string label)
	{
		Blackbox.gameStateGameIsPaused = Blackbox.gameStateShouldShowInstructionMenu = Blackbox.gameStateSceneSwitchTriggered = false;
		Start();
		Run("wait 40");
		Click("Button", "Play", 40);
		Rect r = Drawn("Label", label).First();
		Run("click " + At(r.center.x, r.y - r.height / 2), "wait 120");
	}

	[Fact]
	public void CarCrashArrangeLaunchWatchAndReset()
	{
		StartMode("car crash");
		Assert.Equal("_challengesCarCrash", Application.loadedLevelName);
		Vector3 crate = Pos("Crate1");
		Drag(crate, 96, 0);
		Assert.InRange(Pos("Crate1").x - crate.x, 3f, 3.8f);
		Assert.Equal(crate.y, Pos("Crate1").y, 1);
		Drag(new Vector3(-6, 0, -10), 96, 0);
		Assert.Equal(new Vector3(0, -0.5f, 0), Pos("Floor"));

		Click("Button", "GO FOR IT", 50);
		Assert.False(Shows("Button", "GO FOR IT"));
		int kmh = Kmh();
		Assert.True(kmh > 20, "km/h " + kmh);
		Assert.Equal(kmh, (int)(GameObject.Find("Car").rigidbody.velocity.magnitude * 3.6f));

		Click("Button", "Reset");
		Assert.True(Shows("Button", "GO FOR IT"));
		Assert.Equal(new Vector3(0, 0.5f, 0), Pos("Crate1"));
		Assert.Equal(-12f, Pos("Car").x, 3);

		// Manual control, on the desktop: the arrow key is the throttle while there is fuel.
		try
		{
			Blackbox.isRunningOnMobile = false;
			Run("wait 2");
			Click("Toggle", "[ ] ");
			Assert.True(Shows("Toggle", "[x] "));
			Click("Button", "GO FOR IT", 20);
			Rigidbody car = GameObject.Find("Car").rigidbody;
			Assert.Equal(0f, car.velocity.magnitude, 2);
			Assert.True(Shows("Label", "Fuel ") && Shows("Label", "Use arrow keys to control vehicle"));
			for (int i = 0; i < 20; i++) Run("key UpArrow");
			gameControllerCarCrash game = Find<gameControllerCarCrash>();
			Assert.InRange(game.fuelCount, 0.9f, 0.999f);
			Assert.True(car.velocity.magnitude > 1f);

			game.fuelCount = 0.0001f;
			Run("key UpArrow", "wait 100");
			Assert.Equal(0f, game.fuelCount);
			Assert.False(Shows("Label", "Use arrow keys to control vehicle"));
			float coasting = car.velocity.magnitude;
			for (int i = 0; i < 20; i++) Run("key UpArrow");
			Assert.True(car.velocity.magnitude <= coasting);
		}
		finally { Blackbox.isRunningOnMobile = true; }
	}

	[Fact]
	public void CamButtonAndViewKeysMoveTheCameraBetweenTheViews()
	{
		StartMode("car crash");
		Transform cam = Camera.main.transform;
		Vector3 front = Pos("ViewFront"), above = Pos("ViewAbove");
		Assert.Equal(front, cam.position);
		Click("Button", "Cam", 30);
		Assert.Equal(above, cam.position);
		Run("key Alpha1", "wait 30");
		Assert.Equal(front, cam.position);
		CameraCTRLVelsaVex views = Find<CameraCTRLVelsaVex>();
		Run("key Alpha1");
		Assert.True(views.canMove);
		Assert.Equal(front, cam.position);
		Run("key Alpha2", "wait 30");
		Assert.Equal(above, cam.position);
	}

	[Fact]
	public void TestChamberRetryReloadsAndThePauseButtonShows()
	{
		StartMode("test chamber");
		Assert.Equal("_challengesTestChamberVelsaVex", Application.loadedLevelName);
		Assert.True(Shows("Button", "pauseButtonTexture"));
		GameControllerVelsaVex chamber = Find<GameControllerVelsaVex>();
		Assert.Same(chamber, GameController.GetInstance().currentGameModeController);
		Assert.True(Pos("Block3").y < 6);
		Click("Button", "", 1);
		Assert.Equal(6.5f, Pos("Block3").y, 1);
		Assert.NotSame(chamber, Find<GameControllerVelsaVex>());
		Assert.Equal(new Rect(8, 8, 128, 128), Drawn("Button", "").First());
	}

	// The vehicle settles under physics, freezes after 2 s while the scene is arranged, and is let go by
	// the launch; a launch within the 2 s keeps it from freezing later.
	[Fact]
	public void TheVehicleFreezesWhileArrangedAndOnlyThen()
	{
		StartMode("car crash");
		Run("wait 50");
		Assert.True(GameObject.Find("Car").rigidbody.isKinematic);
		Click("Button", "GO FOR IT");
		Assert.False(GameObject.Find("Car").rigidbody.isKinematic);

		Start("_challengesCarCrash");
		Click("Button", "GO FOR IT", 150);
		Rigidbody car = GameObject.Find("Car").rigidbody;
		Assert.False(car.isKinematic);
		Assert.True(car.position.x > -5f);
	}

	// A part that names its container drags the whole container; a press that hits nothing moves nothing.
	[Fact]
	public void APartDragsItsContainerAndAMissDragsNothing()
	{
		StartMode("car crash");
		Vector3 wall = Pos("Wall"), top = Pos("WallPart1");
		Drag(Pos("WallPart0"), 0, -50);
		Vector3 moved = Pos("Wall") - wall;
		Assert.True(moved.y > 1f);
		Assert.True((Pos("WallPart1") - top - moved).magnitude < 1e-4f);
		Drag(new Vector3(0, 14, 0), 96, 0);
		Assert.True((Pos("Wall") - wall - moved).magnitude < 1e-4f);
	}

	// Keys are ignored while the camera is moving, numbers past the last view do nothing, and the chase
	// view hands the camera to the vehicle, which it then follows.
	[Fact]
	public void ViewKeysWaitForTheMoveAndTheChaseViewFollowsTheVehicle()
	{
		StartMode("car crash");
		Transform cam = Camera.main.transform;
		Run("key Alpha2", "key Alpha3", "wait 30");
		Assert.Equal(Pos("ViewAbove"), cam.position);
		Run("key Alpha5", "wait 30");
		Assert.Equal(Pos("ViewAbove"), cam.position);
		Run("key Alpha3", "wait 30");
		Transform car = GameObject.Find("Car").transform;
		Assert.Same(car, cam.parent);
		Click("Button", "GO FOR IT", 50);
		Assert.True(car.position.x > -10f);
		Assert.Equal(car.position.x - 6f, cam.position.x, 2);
	}

	// The mode's GUI steps aside while the instructions show, and the retry button while paused.
	[Fact]
	public void TheModesGUIIsHiddenUnderTheInstructionsAndThePause()
	{
		StartMode("car crash");
		Click("Button", "infoButtonTexture");
		Assert.Contains("Instructions", ScreenShown());
		Assert.False(Shows("Button", "GO FOR IT") || Shows("Button", "Cam"));
		Click("Button", "closeButtonTexture");
		Assert.True(Shows("Button", "GO FOR IT"));

		StartMode("test chamber");
		Click("Button", "pauseButtonTexture");
		Assert.False(Shows("Button", ""));
		Click("Button", "playButtonTexture");
		Assert.True(Shows("Button", ""));
	}

	// The throttle of the launch is held for 100 s and then let go: the vehicle, off the end of the floor by
	// then, keeps its speed along the ground.
	[Fact]
	public void TheLaunchThrottleEndsAfter100Seconds()
	{
		Start("_challengesCarCrash");
		foreach (string name in new[] { "Wall", "Crate1", "Crate2" }) GameObject.Find(name).SetActive(false);
		Click("Button", "GO FOR IT", 4900);
		Rigidbody car = GameObject.Find("Car").rigidbody;
		float before = car.velocity.x;
		Run("wait 20");
		Assert.True(car.velocity.x > before + 1f);
		Run("wait 200");
		float after = car.velocity.x;
		Run("wait 50");
		Assert.Equal(after, car.velocity.x, 3);
	}
}
