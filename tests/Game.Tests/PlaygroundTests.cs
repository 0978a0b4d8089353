/*
 * Tests drive the playground through the harness: Start and Run send pointer and wait commands,
 * and ScreenShown returns a dump with one line per drawing, which Drawn parses into rectangles.
 * Click finds a drawing by kind and text and clicks at an offset from its corner. StartPlayground
 * chains the title scene, the Play button and the playground label. Checks then read game state
 * through the controller singleton, comparing the animated Bob with the ragdoll under
 * ragdollReplacementRoot.
 */
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The playground, started from the title scene (Play, playground): grab Bob with the pointer, throw him, reset.
public class PlaygroundTests : Harness
{
	static Rect[] Drawn(string kind, string text)
	{
		// A line matches only if it starts with the kind, then the quoted text, then "(x,y wxh)";
		// for example, Button "Play" (10,20 150x52) gives Rect(10,20,150,52), and no match gives
		// an empty array.
		return ScreenShown().Split('\n').Select(l => Regex.Match(l, "^" + kind + " \"" + Regex.Escape(text) + "\" \\(([-\\d.]+),([-\\d.]+) ([-\\d.]+)x([-\\d.]+)\\)"))
			.Where(m => m.Success).Select(m => new Rect(F(m, 1), F(m, 2), F(m, 3), F(m, 4))).ToArray();
	}
	/// <summary>
	/// Invariant culture reads the decimal point the same under any locale.
	/// </summary>
	static float F(Match m, int i) { return float.Parse(m.Groups[i].Value, CultureInfo.InvariantCulture); }
	static bool Says(string message) { return Drawn("Label", message).Length > 0; }
	// The distance label's number, or null while it is empty.
	static float? Distance()
	{
		// For example, "distance: 12.5 m" anywhere in the dump gives 12.5.
		Match m = Regex.Match(ScreenShown(), "GUIText \"distance: ([-\\d.]+) m\"");
		return m.Success ? float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture) : (float?)null;
	}

	static void Click(string kind, string text, float dx, float dy)
	{
		// First throws when the drawing is not shown, which fails the test at this point; dx and
		// dy are measured from the rectangle's x and y.
		Rect r = Drawn(kind, text).First();
		Run(string.Format(CultureInfo.InvariantCulture, "click {0} {1}", r.x + dx, r.y + dy), "wait 40");
	}

	static GameControllerPlayground Playground { get { return GameControllerPlayground.GetInstance(); } }
	static Transform Hips { get { return Playground.ragdollReplacementRoot; } }
	static GameObject AnimatedBob { get { return Playground.bobAnimatedStaticContainer.gameObject; } }
	/// <summary>
	/// All gives true for an empty set, so a ragdoll without renderers also counts as shown.
	/// </summary>
	static bool RagdollShown { get { return Hips.GetComponentsInChildren<Renderer>().All(r => r.enabled); } }

	static void StartPlayground()
	{
		Start();
		Run("wait 40");
		Click("Button", "Play", 75, 26);
		Click("Label", "playground", 37, -37);
	}

	// Bob stands at x 313 on the screen; this grabs him there and throws him right and up.
	static void Throw(int step)
	{
		// With step 20 this presses at (313,320), drags to (333,310) and releases at (353,300),
		// moving right and up on the screen at each stage.
		Run("press 313 320", "wait 5", "drag " + (313 + step) + " " + (320 - step / 2), "release " + (313 + 2 * step) + " " + (320 - step));
	}

	// Runs frames until the label says message, at most 600.
	static void WaitFor(string message)
	{
		// The check runs before each frame, so a message that is already shown costs no frames.
		for (int i = 0; i < 600 && !Says(message); i++) Run("wait 1");
		Assert.True(Says(message));
	}

	[Fact]
	public void PressingRightOfTheEdgeGrabsBobAndReleasingWhileMovingThrowsHim()
	{
		StartPlayground();
		Assert.True(Says("press bob to grab him"));
		Assert.True(AnimatedBob.activeInHierarchy && !RagdollShown);
		Run("press 313 320", "wait 5");
		Assert.False(AnimatedBob.activeInHierarchy);
		Assert.True(RagdollShown && Says("now move right fast and release bob"));
		Vector3 grabbed = Hips.position;
		Run("drag 343 310", "wait 1");
		// While dragged, the hips follow the pointer right by more than 0.2 and upward.
		Assert.True(Hips.position.x > grabbed.x + 0.2f && Hips.position.y > grabbed.y);
		Run("release 373 300", "wait 1");
		Assert.Equal(ApplicationState.waitForPlayerAction, Playground.applicationState);
		Assert.False(Says("now move right fast and release bob"));
		float first = Distance().Value;
		Run("wait 20");
		Assert.True(Distance() > first);
		WaitFor("nice one!");
		Assert.True(Hips.position.x > grabbed.x + 10f && Hips.position.y < 1f);
		// The shown distance equals the hips' x travel, rounded to zero decimal places.
		Assert.Equal(Hips.position.x - grabbed.x, Distance().Value, 0);
	}

	[Fact]
	public void TheRetryButtonPutsBobBackAndShowsTheFirstHintAgain()
	{
		StartPlayground();
		Vector3 camera = Camera.main.transform.position, start = AnimatedBob.transform.position;
		Throw(20);
		WaitFor("nice one!");
		Run("click 72 72", "wait 5");
		Assert.True(Says("press bob to grab him") && Distance() == null);
		Assert.True(AnimatedBob.activeInHierarchy && !RagdollShown);
		Assert.Equal(start, AnimatedBob.transform.position);
		Assert.Equal(start.x, Hips.position.x, 1);
		Assert.Equal(camera, Camera.main.transform.position);
		// After the reset the ragdoll's bodies are non-kinematic and almost still, and dragging
		// stays off until the next grab.
		Assert.True(Hips.GetComponentsInChildren<Rigidbody>().All(b => !b.isKinematic && b.velocity.magnitude < 1f));
		Assert.False(Hips.GetComponent<DragController>().enabled);
		// Bob can be grabbed again; the first grab's hint does not come back.
		Run("press 313 320", "wait 5");
		Assert.True(RagdollShown && Says("press bob to grab him"));
	}

	[Fact]
	public void APressAtTheLeftEdgeDoesNotGrabBob()
	{
		StartPlayground();
		Run("press 90 320", "wait 5", "release 90 320", "wait 5");
		Assert.True(AnimatedBob.activeInHierarchy && !RagdollShown && Says("press bob to grab him"));
	}

	[Fact]
	public void AThrowBeyondAHundredMetresIsAHomerunAndResetsByItself()
	{
		StartPlayground();
		Throw(60);
		WaitFor("homerun!");
		Assert.True(Distance() >= 100f);
		// During these 50 frames the homerun text must not give way to "nice one!"; after 60 more
		// frames the scene has reset by itself.
		Run("wait 50");
		Assert.False(Says("nice one!"));
		Run("wait 60");
		Assert.True(Says("press bob to grab him") && AnimatedBob.activeInHierarchy);
	}

	[Fact]
	public void PauseHidesTheRetryButtonAndDistanceAndContinueBringsThemBack()
	{
		StartPlayground();
		Throw(20);
		Run("wait 10");
		Click("Button", "pauseButtonTexture", 55, 49);
		string paused = ScreenShown();
		Assert.DoesNotContain("GUITexture inActiveTexture", paused);
		Assert.DoesNotContain("distance:", paused);
		Click("Button", "continue", 275, 50);
		Assert.Contains("GUITexture inActiveTexture", ScreenShown());
		WaitFor("nice one!");
	}
}
