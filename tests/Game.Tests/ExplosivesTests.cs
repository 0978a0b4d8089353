/*
 * Tests for the explosives scenes, each started directly or from the title, driven with typed
 * commands through Run and checked against scene objects and the text ScreenShown reports of each
 * OnGUI drawing. At turns world points into the GUI coordinates those commands take, and
 * ClickDrawn finds a drawn control's rectangle in that text and clicks inside it. WaitFor steps a
 * frame at a time until a condition holds or its budget runs out, adding each frame's output to
 * the instance field printed, which the stage test then searches for exceptions.
 */
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The explosives mode: the singularity bomb, the auto-play stages, mines and explosions, the sandbox modes and painting.
public class ExplosivesTests : Harness
{
	// A world point as the main camera shows it, in GUI coordinates.
	static string At(Vector3 world)
	{
		Vector3 s = Camera.main.WorldToScreenPoint(world);
		// Screen y counts up from the bottom and GUI y down from the top: on a 640-high screen a
		// screen y of 100 becomes 540. The invariant culture keeps a dot as the decimal point in
		// the command.
		return string.Format(CultureInfo.InvariantCulture, "{0} {1}", s.x, Screen.height - s.y);
	}
	static GameObject Named(string name) { return GameObject.Find(name); }
	/// <summary>
	/// Height is ignored: a = (3,5,4) and b = (0,0,0) become (3,0,4) and (0,0,0), giving 5. The
	/// vectors are structs, so the caller's values stay unchanged.
	/// </summary>
	static float Flat(Vector3 a, Vector3 b) { a.y = b.y = 0; return Vector3.Distance(a, b); }
	// What WaitFor's frames printed.
	string printed = "";
	bool WaitFor(System.Func<bool> done, int frames)
	{
		for (int i = 0; i < frames && !done(); i++) printed += Run("wait 1");
		// Checked once more, so a condition that first holds on the last frame still counts.
		return done();
	}
	static int Count<T>() where T : Object { return Object.FindObjectsOfType<T>().Length; }

	// Clicks the middle of the first OnGUI drawing of that kind and text.
	static string ClickDrawn(string kind, string text, float fy = 0.5f)
	{
		// Each match gives x, y, width and height in groups 1 to 4; First throws when nothing of
		// that kind and text is drawn.
		Match m = ScreenShown().Split('\n').Select(l => Regex.Match(l, "^" + kind + " \"" + Regex.Escape(text) + "\" \\(([-\\d.]+),([-\\d.]+) ([-\\d.]+)x([-\\d.]+)\\)")).First(x => x.Success);
		float F(int i) => float.Parse(m.Groups[i].Value, CultureInfo.InvariantCulture);
		// fy picks the height within the rectangle: 0.5 is its middle, and -0.5 with a rectangle
		// at y 100 and 40 high clicks y 80, above the label.
		return Run(string.Format(CultureInfo.InvariantCulture, "click {0} {1}", F(1) + F(3) / 2, F(2) + F(4) * fy), "wait 40");
	}

	[Fact]
	public void ReleasingOverTheFloorDropsABombThatPullsThenBlastsTheBodies()
	{
		Start("SBStage1");
		GameObject crate = Named("Crate0");
		// The origin lies over the floor, so the click drops a bomb there.
		Run("click " + At(Vector3.zero));
		SingularityBomb bomb = Find<SingularityBomb>();
		Assert.True(Flat(bomb.transform.position, Vector3.zero) < 0.5f);
		float before = Flat(crate.transform.position, bomb.transform.position);

		// The timeline: by frame 80 the crate is grabbed, by 245 it has been pulled closer, by 305
		// blasted further out than it began and grabbable again, and by 505 the bomb is gone.
		string said = Run("wait 80");
		Assert.Equal("Grabbed", crate.tag);
		said += Run("wait 165");
		Assert.True(Flat(crate.transform.position, bomb.transform.position) < before);
		said += Run("wait 60");
		Assert.True(Flat(crate.transform.position, bomb.transform.position) > before);
		Assert.Equal("CanGrab", crate.tag);
		said += Run("wait 200");
		// A destroyed Unity object tests as false.
		Assert.False(bomb);
		// Each effect's message, the camera's shake among them, found its receiver.
		Assert.DoesNotContain("receiver", said);
		Assert.DoesNotContain("Exception", said);
	}

	[Fact]
	public void NoBombIsDroppedWhileThePointerOverlapsATrigger()
	{
		Start("SBStage1");
		// This point overlaps a trigger, so firing is blocked and no bomb appears; the point after
		// it is clear.
		Run("click " + At(new Vector3(10, 0, -10)));
		Assert.False(Find<PointerCTRL>().canFire);
		Assert.Equal(0, Count<SingularityBomb>());
		Run("click " + At(new Vector3(-6, 0, -8)));
		Assert.True(Find<PointerCTRL>().canFire);
		Assert.Equal(1, Count<SingularityBomb>());
	}

	[Fact]
	public void TheStagesDropTheirBombsAndMoveOnFromTheModeSelection()
	{
		// Flags left by another test could pause the game or hold the scene switch.
		Blackbox.gameStateGameIsPaused = Blackbox.gameStateShouldShowInstructionMenu = Blackbox.gameStateSceneSwitchTriggered = false;
		Start();
		Run("wait 40");
		ClickDrawn("Button", "Play");
		ClickDrawn("Label", "explosives", -0.5f);
		foreach (string[] step in new[] { new[] { "SBStage1", "SBStage2" }, new[] { "SBStage2", "SBStage3" } })
		{
			// The stage drops nothing until 2.8 s after its load; 20 frames later there is one
			// bomb.
			Assert.True(WaitFor(() => Application.loadedLevelName == step[0] && Time.timeSinceLevelLoad >= 2.8f, 250));
			Assert.Equal(0, Count<SingularityBomb>());
			Run("wait 20");
			Assert.Equal(1, Count<SingularityBomb>());
			Run("wait 500");
			Assert.Contains("GUIText \"Test Successful\"", ScreenShown());
			Assert.True(WaitFor(() => Application.loadedLevelName == step[1], 250));
		}
		// Started from the title, as README starts them, the stages hand on to the next without a fault.
		Assert.DoesNotContain("Exception", printed);
	}

	static Color Pixel(Texture2D t, int x, int y) { return t.GetPixels(x, y, 1, 1)[0]; }

	[Fact]
	public void ABodyOnAMineSetsOffAnExplosionAndAReceiverAtZeroDetonates()
	{
		Start("SBStage3");
		ClickDrawn("Button", "Mine");
		Run("click " + At(new Vector3(0, 0, 2)));
		Assert.Equal(1, Count<Mine>());
		ClickDrawn("Button", "Drag");
		DamageReceiver near = Named("Barrel0").GetComponent<DamageReceiver>(), far = Named("Barrel1").GetComponent<DamageReceiver>();
		Vector3 nearAt = near.transform.position;
		// The crate is dragged across the mine.
		Run(Enumerable.Range(0, 20).Select(i => "drag " + At(new Vector3(-2 + i * 0.15f, 1, 2))).Prepend("press " + At(new Vector3(-2, 1, 2))).Append("wait 5").ToArray());
		Assert.Equal(0, Count<Mine>());
		Assert.Equal(1, Count<ExplosionAdvanced>());
		// The near barrel is hurt but alive and not burning, while the barrel blasted directly
		// drops to zero and burns.
		Assert.InRange(near.hitPoints, 1f, 99f);
		Assert.True(Flat(near.transform.position, nearAt) > 0.3f);
		Assert.False(near.GetComponentInChildren<ParticleEmitter>().emit);

		Run("release " + At(new Vector3(1, 1, 2)));
		ClickDrawn("Button", "Blast");
		Run("click " + At(far.transform.position + Vector3.up * 0.6f), "wait 6");
		Assert.True(far.hitPoints <= 0);
		Assert.True(far.GetComponentInChildren<ParticleEmitter>().emit);
		Run("wait 150");
		Assert.Equal(0, Count<ExplosionAdvanced>());
	}

	[Fact]
	public void ADeadReceiverTakesNoMoreDamage()
	{
		Start("SBStage3");
		DamageReceiver barrel = Named("Barrel0").GetComponent<DamageReceiver>();
		// The barrel is already at zero; the blast then leaves it at exactly zero.
		barrel.ApplyDamage(100);
		ClickDrawn("Button", "Blast");
		Run("click " + At(barrel.transform.position + Vector3.up * 0.6f), "wait 10");
		Assert.Equal(1, Count<ExplosionAdvanced>());
		Assert.Equal(0f, barrel.hitPoints);
	}

	[Fact]
	public void TheModeButtonsSwitchBetweenDraggingExplosionsAndMines()
	{
		Start("SBStage3");
		Rigidbody crate = Named("Crate1").rigidbody;
		Vector3 from = crate.transform.position;
		Run("press " + At(from + Vector3.up * 0.5f), "drag " + At(from + new Vector3(3, 0.5f, 0)), "wait 60");
		Assert.True(crate.transform.position.x > from.x + 1.5f);
		// A dragged body has drag 10 while held and 0 once released.
		Assert.Equal(10f, crate.drag);
		Run("release " + At(from + new Vector3(3, 0.5f, 0)));
		Assert.Equal(0f, crate.drag);

		ClickDrawn("Button", "Blast");
		Assert.Equal("Blast", Find<ModeManager>().modeNames[Find<ModeManager>().mode]);
		Run("click " + At(new Vector3(-2, 0, 6)), "wait 6");
		Assert.True(Flat(Find<ExplosionAdvanced>().transform.position, new Vector3(-2, 0, 6)) < 0.3f);

		ClickDrawn("Button", "Mine");
		// One press and two drags place one mine at each of three points, and no explosion is
		// added.
		Run("press " + At(new Vector3(-8, 0, -6)), "drag " + At(new Vector3(-6, 0, -6)), "drag " + At(new Vector3(-4, 0, -6)), "release " + At(new Vector3(-4, 0, -6)));
		Assert.Equal(3, Count<Mine>());
		Assert.Equal(1, Count<ExplosionAdvanced>());
	}

	[Fact]
	public void TheModeBoxAndPlacedMinesAreLeftAlone()
	{
		Start("SBStage3");
		ClickDrawn("Button", "Blast");
		// A click on the mode box only switches the mode; it sets off nothing.
		ClickDrawn("Button", "Blast");
		Assert.Equal(0, Count<ExplosionAdvanced>());
		ClickDrawn("Button", "Mine");
		Assert.Equal(0, Count<Mine>());
		// A press that begins on the mode box places nothing when it is dragged into the scene.
		Run("press 60 30", "drag " + At(new Vector3(-6, 0, -6)), "wait 5", "release " + At(new Vector3(-6, 0, -6)));
		Assert.Equal(0, Count<Mine>());
		// Held still, the press hits its own mine from the second frame on.
		Run("press " + At(new Vector3(-6, 0, -6)), "wait 10", "release " + At(new Vector3(-6, 0, -6)));
		Assert.Equal(1, Count<Mine>());
	}

	[Fact]
	public void HoldingThePointerOnTheWallPaintsTheDecalIntoACopyOfItsTexture()
	{
		Start("SBStage3");
		Renderer wall = Named("PaintWall").renderer;
		var paper = (Texture2D)wall.sharedMaterial.mainTexture;
		Run("press " + At(new Vector3(0, 3, 14.8f)), "wait 3", "release " + At(new Vector3(0, 3, 14.8f)));
		var painted = (Texture2D)wall.sharedMaterial.mainTexture;
		Assert.NotSame(paper, painted);
		// The decal covers the centre pixel but not one 12 pixels to its left, and the wall's
		// first texture stays white.
		Assert.Equal(Color.red, Pixel(painted, 32, 32));
		Assert.Equal(Color.white, Pixel(painted, 20, 32));
		Assert.Equal(Color.white, Pixel(paper, 32, 32));
	}

	[Fact]
	public void PaintingAWallLeavesAnotherOfTheSameMaterialClean()
	{
		Start("SBStage3");
		GameObject wall = Named("PaintWall");
		Renderer other = ((GameObject)Object.Instantiate(wall, new Vector3(0, 3, 40), Quaternion.identity)).renderer;
		Texture paper = other.sharedMaterial.mainTexture;
		Run("press " + At(new Vector3(0, 3, 14.8f)), "wait 3", "release " + At(new Vector3(0, 3, 14.8f)));
		Assert.NotSame(paper, wall.renderer.sharedMaterial.mainTexture);
		// The copy keeps the texture it shared with the wall, so painting gives the wall a texture
		// of its own.
		Assert.Same(paper, other.sharedMaterial.mainTexture);
	}

	[Fact]
	public void PaintingCropsAtTheEdgesAndSkipsOtherColliders()
	{
		Start("SBStage3");
		Renderer wall = Named("PaintWall").renderer;
		var paper = wall.sharedMaterial.mainTexture;
		Run("press " + At(new Vector3(-3, 0, 0)), "wait 3", "release " + At(new Vector3(-3, 0, 0)));
		// That point is on another collider, so nothing is painted.
		Assert.Same(paper, wall.sharedMaterial.mainTexture);
		Run("press " + At(new Vector3(-5.98f, 0.03f, 14.8f)), "wait 3", "release " + At(new Vector3(-5.98f, 0.03f, 14.8f)));
		var painted = (Texture2D)wall.sharedMaterial.mainTexture;
		Assert.Equal(Color.red, Pixel(painted, 0, 0));
		Assert.Equal(Color.red, Pixel(painted, 3, 3));
		// Near the bottom-left corner the decal is cropped: pixels (0,0) and (3,3) are red, (5,5)
		// stays white.
		Assert.Equal(Color.white, Pixel(painted, 5, 5));
	}
}
