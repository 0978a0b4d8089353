/*
 * Box is the helper for every collider object, and Floor is one Box on layer 18. View makes
 * ViewInfo markers, which can be parented and can ask the camera to follow their parent.
 * ViewCamera places the camera at the first marker and hands all of them to CameraCTRLVelsaVex.
 * CarCrash wires the car, that switcher and the fuel-bar textures into its controller.
 * TestChamberVelsaVex builds blocks, two views and a controller with a style and an audio source.
 */
using UnityEngine;

// The own scenes of the car crash ("_challengesCarCrash") and the test chamber ("_challengesTestChamberVelsaVex"):
// a floor on layer 18 that the pick ray skips, objects to arrange, and a camera with its preset views.
public static partial class Scenes
{
	/// <summary>
	/// The parent is assigned before the position, so `at` is world space. The body flag adds a
	/// Rigidbody.
	/// </summary>
	static GameObject Box(string name, Vector3 at, Vector3 size, bool body, GameObject parent = null)
	{
		var g = new GameObject(name);
		if (parent) g.transform.parent = parent.transform;
		g.transform.position = at;
		g.AddComponent<BoxCollider>().size = size;
		if (body) g.AddComponent<Rigidbody>();
		return g;
	}

	static GameObject Floor()
	{
		// The floor is 400 by 40, and its top surface is at y 0.
		GameObject floor = Box("Floor", new Vector3(0, -0.5f, 0), new Vector3(400, 1, 40), false);
		floor.layer = 18;
		return floor;
	}

	/// <summary>
	/// With no parent the marker stays at the root. The follow flag is stored unchanged in the
	/// ViewInfo.
	/// </summary>
	static ViewInfo View(string name, Vector3 at, Vector3 euler, Transform parent = null, bool follow = false)
	{
		var g = new GameObject(name);
		g.transform.parent = parent;
		g.transform.position = at;
		g.transform.rotation = Quaternion.Euler(euler);
		return new ViewInfo { viewTransform = g.transform, camShouldBecomeChildOfTargetWhenReached = follow };
	}

	// The main camera at the first of its views.
	static CameraCTRLVelsaVex ViewCamera(params ViewInfo[] views)
	{
		var g = new GameObject("Main Camera");
		g.tag = "MainCamera";
		// At least one view is required: with none, views[0] throws.
		g.transform.position = views[0].viewTransform.position;
		g.transform.rotation = views[0].viewTransform.rotation;
		g.AddComponent<Camera>();
		CameraCTRLVelsaVex switcher = g.AddComponent<CameraCTRLVelsaVex>();
		switcher.views = views;
		return switcher;
	}

	static void CarCrash()
	{
		Floor();
		// The car is 1.2 high and centred at y 0.6, so it rests on the floor. Turning it 90° about
		// y lays its 4-long side along x.
		GameObject car = Box("Car", new Vector3(-12, 0.6f, 0), new Vector3(1.8f, 1.2f, 4), true);
		car.transform.rotation = Quaternion.Euler(0, 90, 0);
		car.AddComponent<CarController>();
		// It rolls on its wheels rather than sliding.
		car.collider.sharedMaterial = new PhysicMaterial("tyres") { dynamicFriction = 0 };

		// Both crates are unit cubes centred at y 0.5, so they rest on the floor at x 0 and x 5.
		Box("Crate1", new Vector3(0, 0.5f, 0), Vector3.one, true);
		Box("Crate2", new Vector3(5, 0.5f, 0), Vector3.one, true);
		// A wall of two parts, picked by either part and dragged as a whole.
		var wall = new GameObject("Wall");
		// The root has no collider; only its parts carry boxes.
		wall.transform.position = new Vector3(9, 0, 0);
		// Part 0 is centred at y 1 and part 1 at y 3, each 2 high, so the wall stands from y 0 to
		// y 4.
		for (int i = 0; i < 2; i++)
			Box("WallPart" + i, new Vector3(9, 1 + 2 * i, 0), new Vector3(1, 2, 4), false, wall).AddComponent<ColliderRootTransformInfo>().mainContainerTransform = wall.transform;

		// Only ViewChase is parented to the car with follow set, while the other two views are
		// fixed.
		CameraCTRLVelsaVex views = ViewCamera(
			View("ViewFront", new Vector3(0, 3, -20), Vector3.zero),
			View("ViewAbove", new Vector3(0, 18, -14), new Vector3(45, 0, 0)),
			View("ViewChase", new Vector3(-18, 3, 0), new Vector3(0, 90, 0), car.transform, true));

		// In the 2×1 fill texture, pixel 0 is red and pixel 1 is green.
		var fill = new Texture2D(2, 1) { name = "fuelbarFill" };
		fill.SetPixel(0, 0, Color.red);
		fill.SetPixel(1, 0, Color.green);
		gameControllerCarCrash controller = new GameObject("GameControllerCarCrash").AddComponent<gameControllerCarCrash>();
		controller.vehicles = new[] { car };
		controller.viewSwitcher = views;
		controller.mainSkin = new GUISkin { name = "carCrashSkin" };
		controller.fuelbarBackgroundTexture = new Texture2D(100, 16) { name = "fuelbarBackground" };
		controller.fuelbarForegroundTexture = new Texture2D(100, 16) { name = "fuelbarForeground" };
		controller.fuelbarFillTexture = fill;
	}

	static void TestChamberVelsaVex()
	{
		Floor();
		// The blocks step up and to the right: block 0 at (-3, 0.5) and block 3 at (3, 6.5), above
		// the floor.
		for (int i = 0; i < 4; i++) Box("Block" + i, new Vector3(-3 + 2 * i, 0.5f + 2 * i, 0), Vector3.one, true);
		// The camera starts at ViewFront, the first view given.
		ViewCamera(View("ViewFront", new Vector3(0, 3, -20), Vector3.zero), View("ViewSide", new Vector3(20, 4, 0), new Vector3(0, -90, 0)));
		var g = new GameObject("GameControllerVelsaVex");
		GameControllerVelsaVex controller = g.AddComponent<GameControllerVelsaVex>();
		controller.retryButtonStyle = new GUIStyle { name = "retryButton" };
		controller.audioSource = g.AddComponent<AudioSource>();
	}
}
