using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The cannonball level editor, reached from the mode selection and driven with typed commands.
public class EditorTests : Harness
{
	static EditorCannonball Editor { get { return Find<EditorCannonball>(); } }
	static Transform[] Objects { get { return Editor.LevelObjectsParent.Cast<Transform>().Where(t => t).ToArray(); } }
	static Transform Object(string name) { return Objects.Single(t => t.name == name); }

	// The toolbar's buttons on the 960-wide screen, which draws the 480-wide layout doubled: their centres.
	const string Play = "47 47", StaticBlock = "141 51", MovableBlock = "225 51", Rope = "311 51", StoneWheel = "393 51", Barrel = "645 51",
		Mine = "727 51", Crate = "780 51", Move = "51 137", Scale = "51 221", Delete = "51 307", Load = "51 393", Save = "51 477", Stop = "44 46";

	static void Click(string kind, string text, float fy = 0.5f, float fx = 0.5f)
	{
		Match m = Regex.Match(ScreenShown(), "(?m)^" + kind + " \"" + Regex.Escape(text) + "\" \\(([-\\d.]+),([-\\d.]+) ([-\\d.]+)x([-\\d.]+)\\)");
		Assert.True(m.Success, kind + " " + text + " not shown");
		float F(int i) { return float.Parse(m.Groups[i].Value, CultureInfo.InvariantCulture); }
		Run(string.Format(CultureInfo.InvariantCulture, "click {0} {1}", F(1) + F(3) * fx, F(2) + F(4) * fy), "wait 40");
	}

	// From the title: Play, then the editor's tile in the mode selection, or Create Levels in the cannonball level list.
	static void OpenEditor(bool fromLevelList = false)
	{
		Start();
		Run("wait 40");
		Click("Button", "Play");
		if (fromLevelList) { Click("Label", "cannonball", -0.5f); Click("Button", "Create Levels"); }
		else Click("Label", "level editor", -0.5f);
		Run("wait 80");
		Assert.Equal("_challengesCannonballEditor", Application.loadedLevelName);
	}

	// GUI coordinates of a point of the level's plane, as the camera shows it now.
	static string At(float x, float y)
	{
		Vector3 s = Camera.main.WorldToScreenPoint(new Vector3(x, y, 0));
		return string.Format(CultureInfo.InvariantCulture, "{0:0.##} {1:0.##}", s.x, Screen.height - s.y);
	}

	static void Tool(string button) { Run("click " + button, "wait 2"); }
	static void Drag(Vector2 from, Vector2 to)
	{
		Run("press " + At(from.x, from.y), "drag " + At((from.x + to.x) / 2, (from.y + to.y) / 2), "drag " + At(to.x, to.y), "release " + At(to.x, to.y), "wait 2");
	}
	static void PlaceAt(string tool, float x, float y) { Tool(tool); Run("click " + At(x, y), "wait 2"); }

	static void Near(Vector3 expected, Vector3 actual, float within = 0.05f)
	{
		Assert.True((expected - actual).magnitude < within, "expected " + expected + ", got " + actual);
	}

	static Transform Newest { get { return Objects.OrderBy(t => int.Parse(t.name)).Last(); } }
	static int PrefabOf(Transform t) { return t.GetComponentInChildren<SimulationObject>().getPrefabName(); }
	static SimulationObjectRuntimeDrawnBlock Block(Transform t) { return t.GetComponent<SimulationObjectRuntimeDrawnBlock>(); }

	[Fact]
	public void TheToolsDrawBlocksPlaceMoveScaleAndDeleteObjectsAndABlockEndJoinsWhatItIsDraggedTo()
	{
		OpenEditor();
		// A stone wheel, made twice as big with the slider that comes up beside it.
		PlaceAt(StoneWheel, 0, 1);
		Transform wheel = Newest;
		Assert.Equal(5, PrefabOf(wheel));
		Tool(Scale);
		Run("click " + At(0, 1), "wait 2");
		Click("Slider", "1", 0.5f, 0.99f);
		Near(Vector3.one * 2, wheel.localScale);
		// Delete next leaves the scaled wheel alone.
		Tool(Delete);
		Assert.True(wheel);

		// A static and a movable block, drawn by dragging; both ends are lifted 0.2.
		Tool(StaticBlock);
		Drag(new Vector2(2, 3), new Vector2(-2, 3));
		Transform ledge = Newest;
		Assert.Equal(0, Block(ledge).blockTypeToStore);
		Near(new Vector3(0, 3.2f, 0), ledge.position);
		Near(new Vector3(4, 0.5f, 0.2f), Block(ledge).myMesh.transform.localScale);
		Tool(MovableBlock);
		Drag(new Vector2(2, 6), new Vector2(-1, 6));
		Assert.Equal(1, Block(Newest).blockTypeToStore);
		Assert.NotNull(Newest.GetComponent<ConfigurableJoint>());

		// A barrel, a rope and a mine where the pointer lets go; each takes the next id.
		PlaceAt(Barrel, -4, 2);
		Transform barrel = Newest;
		Assert.Equal(4, PrefabOf(barrel));
		Near(new Vector3(-4, 2, 0), barrel.position, 0.1f);
		PlaceAt(Rope, 3, 6);
		Assert.Equal(8, PrefabOf(Newest));
		PlaceAt(Mine, -6, 5);
		Transform mine = Newest;
		Assert.Equal(7, PrefabOf(mine));
		Assert.Equal(new[] { "2", "3", "6", "9", "10", "13" }, Objects.Select(t => t.name).ToArray());

		// Moved by its middle, the barrel follows the pointer; the mine is deleted.
		Tool(Move);
		Drag(new Vector2(-4, 2), new Vector2(-4, 4));
		Near(new Vector3(-4, 4, 0), barrel.position, 0.1f);
		Tool(Delete);
		Run("click " + At(-6, 5), "wait 2");
		Assert.False(mine);

		// The ledge's left end, dragged next to the barrel, joins it; the ledge stretches to the new end.
		Tool(Move);
		Drag(new Vector2(-2, 3.2f), new Vector2(-3.5f, 3.2f));
		PositionStore end = ledge.GetComponentsInChildren<PositionStore>()[1];
		Assert.Equal(barrel.name, end.getConnectedBodyId());
		Assert.Equal(barrel.GetComponent<Rigidbody>(), end.GetComponent<FixedJoint>().connectedBody);
		Near(new Vector3(5.5f, 0.5f, 0.2f), Block(ledge).myMesh.transform.localScale);
	}

	static bool Shows(string kind, string text) { return ScreenShown().Contains(kind + " \"" + text + "\" ("); }

	// Every object and block or rope end with its place and, for an end, the body that it is joined to.
	static string[] Layout()
	{
		return Objects.Select(t => t.name + " " + t.position.ToString("0.00") + " " + t.localScale.ToString("0.00") + " " + t.eulerAngles.ToString("0"))
			.Concat(Editor.LevelObjectsParent.GetComponentsInChildren<PositionStore>().Select(p => p.name + " " + p.transform.position.ToString("0.00") + " joined to "
				+ (p.GetComponent<FixedJoint>() ? p.GetComponent<FixedJoint>().connectedBody.name : "-")))
			.Concat(new[] { Editor.cannonObject.position.ToString("0.00"), Editor.bullseyeObject.position.ToString("0.00") }).OrderBy(l => l).ToArray();
	}

	// A ledge with its left end joined to a crate, a rope, a moved bullseye, and last a movable block, saved in slot 2.
	static string[] BuildAndSave()
	{
		OpenEditor();
		Tool(StaticBlock);
		Drag(new Vector2(2, 3), new Vector2(-2, 3));
		PlaceAt(Crate, -4, 4);
		Tool(Move);
		Drag(new Vector2(-2, 3.2f), new Vector2(-3.4f, 3.2f));
		Drag(new Vector2(-8, 0.25f), new Vector2(-9, 0.25f));
		PlaceAt(Rope, 3, 6);
		Tool(MovableBlock);
		Drag(new Vector2(0, 6), new Vector2(-3, 7));
		Tool(Save);
		Assert.True(Shows("Label", "Enter a name for your level"));
		Run("type my level");
		Click("Button", "Slot 2: empty");
		Assert.True(Shows("Label", "\"my level\" has been saved!"));
		Click("Button", "Ok");
		return Layout();
	}

	[Fact]
	public void ALevelSavedUnderANameInASlotComesBackAfterARestartWithItsJoints()
	{
		string[] saved = BuildAndSave();
		Assert.Contains("4 (-3.40, 3.20, 0.00) joined to 5", saved);

		OpenEditor();
		Assert.Empty(Objects);
		Tool(Load);
		Click("Button", "Slot 2: my level");
		Run("wait 20");
		Assert.Equal(saved, Layout());
	}

	// The last object saved is a block, whose ends hold the highest ids: a new object after loading gets the next one, not an end's name.
	[Fact]
	public void AnObjectAddedAfterLoadingTakesAnIdAboveTheLoadedBlockEnds()
	{
		BuildAndSave();
		OpenEditor();
		Tool(Load);
		Click("Button", "Slot 2: my level");
		Run("wait 20");
		PlaceAt(Barrel, -6, 5);
		Assert.Equal("12", Newest.name);
	}

	[Fact]
	public void AnEmptyNameKeepsTheNamingStepAndAnEmptySlotOpensANewMap()
	{
		OpenEditor();
		PlaceAt(Barrel, -4, 2);
		Tool(Save);
		Run("type");
		Assert.True(Shows("Label", "Please specify a name for this new save game:"));
		Click("Button", "Select a save slot");
		Assert.True(Shows("Label", "Please specify a name for this new save game:"));
		Click("TextField", "");
		Run("type tower");
		Click("Button", "Slot 1: empty");
		Click("Button", "Ok");

		Tool(Load);
		Click("Button", "Slot 3: empty");
		Assert.Empty(Objects);
		Tool(Load);
		Click("Button", "Slot 1: tower");
		Assert.Equal(4, PrefabOf(Objects.Single()));
	}

	static BobCannonBallProjectileControl[] Flying { get { return UnityEngine.Object.FindObjectsOfType<BobCannonBallProjectileControl>(); } }

	[Fact]
	public void PlayLetsObjectsFallAndShotsFireFromThePoolAndStopPutsEverythingBack()
	{
		OpenEditor();
		PlaceAt(Crate, -4, 4);
		PlaceAt(StoneWheel, 0, 3);
		Transform crate = Object("2"), wheel = Object("3");
		Vector3 crateAt = crate.position, wheelAt = wheel.position;
		Tool(Play);
		Run("wait 30");
		Assert.True(Editor.playing);
		Assert.Equal(0, Editor.aimGun.tries);
		Assert.True(crate.position.y < 3 && wheel.position.y < 2, crate.position + " " + wheel.position);

		Run("click " + At(-3, 6), "wait 30", "click " + At(-2, 7), "wait 5");
		Assert.Equal(2, Flying.Length);
		Assert.True(Shows("Label", "shots: 2"));
		Assert.True(Shows("Texture", "previousTryCrosshair"));

		Run("click " + Stop, "wait 2");
		Assert.False(Editor.playing);
		Assert.Empty(Flying);
		Assert.Equal(crateAt, crate.position);
		Assert.Equal(wheelAt, wheel.position);
		Assert.True(crate.rigidbody.isKinematic);

		// Played again, the pool's ragdoll that was falling when stopped comes back at rest.
		Tool(Play);
		Run("wait 30", "click " + At(-3, 6), "wait 1");
		Assert.All(UnityEngine.Object.FindObjectsOfType<CannonballRagdollControl>(), r => Assert.True(r.rigidbody.velocity.magnitude < 1, r.rigidbody.velocity.ToString()));
	}

	[Fact]
	public void TheCameraPansAndZoomsWithinItsBounds()
	{
		OpenEditor(true);
		Camera cam = Camera.main;
		Vector3 at = cam.transform.position;
		Run("key LeftArrow");
		Assert.Equal(at.x - 0.1f, cam.transform.position.x, 3); // the camera looks along -z: the level moves left

		// Dragging the empty backdrop pans by at most a unit a frame, and the camera stays within x -15..15, y -5..15.
		Run("press 300 300");
		for (int i = 1; i <= 40; i++) Run("drag " + (300 + 100 * i) + " " + (300 + 100 * i));
		Run("release 4300 4300");
		Assert.Equal(new Vector2(15, 15), (Vector2)cam.transform.position);

		// Holding the bottom-left corner zooms out up to size 15, the bottom-right one in down to 2; the tool comes back after.
		Run("press 30 610", "wait 60");
		Assert.Equal(15f, cam.orthographicSize);
		Assert.Equal("", Editor.currentAction);
		Run("release 30 610", "press 930 610", "wait 120");
		Assert.Equal(2f, cam.orthographicSize);
		Run("release 930 610");
		Assert.Equal("move", Editor.currentAction);

		// The wheel and the minus and plus keys zoom too, within the same bounds.
		Run("scroll -1");
		Assert.Equal(3.6f, cam.orthographicSize, 3);
		for (int i = 0; i < 10; i++) Run("scroll -1");
		Assert.Equal(15f, cam.orthographicSize);
		Run("key Plus");
		Assert.Equal(14.775f, cam.orthographicSize, 3);
		for (int i = 0; i < 3; i++) Run("key Minus");
		Assert.Equal(15f, cam.orthographicSize);
		for (int i = 0; i < 10; i++) Run("scroll 1");
		Assert.Equal(2f, cam.orthographicSize);

		// Paused, the keys still pan at the same speed.
		Run("key P");
		Assert.Equal(0f, Time.timeScale);
		at = cam.transform.position;
		Run("key LeftArrow");
		Assert.Equal(at.x - 0.1f, cam.transform.position.x, 3);
		Run("key P");

		// A perspective camera zooms in by moving along z, 0.125 a frame, down to 4.
		cam.orthographic = false;
		Run("press 930 610", "wait 7");
		Assert.Equal(19f, cam.transform.position.z);
		Run("wait 200");
		Assert.Equal(4f, cam.transform.position.z);
		Run("release 930 610");
	}
}
