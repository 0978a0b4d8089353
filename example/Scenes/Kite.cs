using UnityEngine;

// The kite mode's root in the title scene "_menuTitleScreen": its controller, Bob on the player layer 9 with his
// flight script, ten levels of rings and queued marks, the camera views, and the flight cameras on the main camera.
public static partial class Scenes
{
	// The ring goal of each level, as the controller's table has it.
	static readonly int[] KiteRingsInLevels = { 5, 5, 6, 5, 5, 5, 5, 5, 5, 7 };

	static GameObject KiteChild(GameObject parent, string name, float x, float y, float z = 0f, bool active = true)
	{
		GameObject g = MenuChild(parent, name, active);
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	// A ring or a mark: its trigger with RingHitHandlerKite2D, and beside it the plane shown once it is passed.
	static void KiteTrigger(GameObject level, string name, float x, float y, bool mark, int index)
	{
		GameObject holder = MenuChild(level, name);
		GameObject trigger = MenuChild(holder, "Trigger");
		var box = trigger.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = new Vector3(1f, 3f, 4f);
		RingHitHandlerKite2D hit = trigger.AddComponent<RingHitHandlerKite2D>();
		hit.detectInQueue = mark;
		hit.myIndex = index;
		hit.isACountedMandatoryGoalTrigger = !mark;
		MenuChild(holder, "Plane").AddComponent<MeshRenderer>().enabled = false;
		holder.transform.localPosition = new Vector3(x, y, 0f);
	}

	static partial void BuildKite(GameObject root, Camera menuCamera)
	{
		GameControllerKite kite = Inspected(root.AddComponent<GameControllerKite>(), null);

		// Bob flies right from (0, 5); he hangs still until his flight script is switched on.
		GameObject bob = KiteChild(root, "KiteBob", 0f, 5f);
		bob.layer = 9;
		bob.AddComponent<MeshRenderer>();
		bob.AddComponent<BoxCollider>();
		Rigidbody body = bob.AddComponent<Rigidbody>();
		body.isKinematic = true;
		body.freezeRotation = true;
		body.drag = 1f;
		bob.AddComponent<SpaceshipKite2D>().enabled = false;
		kite.ingameBobControllableGO = bob;

		// Each level: three queued marks high up at x 10, 20, 30, then its rings on Bob's line from x 40 on.
		GameObject allLevels = MenuChild(root, "KiteLevels");
		kite.allLevelObjectsContainer = allLevels;
		kite.currentLevelsObjectsContainer = new GameObject[KiteRingsInLevels.Length];
		kite.camAimingViewPosInLevels = new Transform[KiteRingsInLevels.Length];
		for (int l = 0; l < KiteRingsInLevels.Length; l++)
		{
			GameObject level = MenuChild(allLevels, "KiteLevel" + (l + 1), false);
			for (int m = 0; m < 3; m++) KiteTrigger(level, "Mark" + m, 10f + 10f * m, 9f, true, m);
			for (int r = 0; r < KiteRingsInLevels[l]; r++) KiteTrigger(level, "Ring" + r, 40f + 10f * r, 5f, false, r);
			kite.currentLevelsObjectsContainer[l] = level;
			kite.camAimingViewPosInLevels[l] = KiteChild(root, "KiteAimView" + (l + 1), 8f, 5f, -20f).transform;
		}

		GameObject distance = KiteChild(root, "KiteDistance", 0.02f, 0.08f);
		kite.guiDistanceTravelled = distance.AddComponent<GUIText>();

		// The main camera carries the view switcher, the flight cameras, the zoom and the image effect, all off until the mode runs.
		GameObject cam = menuCamera.gameObject;
		CameraCTRLViewSwitcherKite views = cam.AddComponent<CameraCTRLViewSwitcherKite>();
		views.view1 = KiteChild(root, "KiteView1", 40f, 8f, -60f).transform;
		views.view2 = KiteChild(root, "KiteView2", 60f, 5f, -25f).transform;
		views.view3 = kite.camAimingViewPosInLevels[0];
		views.enabled = false;
		CameraScrollingRocket scrolling = cam.AddComponent<CameraScrollingRocket>();
		scrolling.target = bob.transform;
		scrolling.enabled = false;
		CameraFocusRocket focus = cam.AddComponent<CameraFocusRocket>();
		focus.target = bob.transform;
		focus.enabled = false;
		kite.zoomCameraControl = cam.AddComponent<GardaliaZoomCamera>();
		kite.zoomCameraControl.myCam = menuCamera;
		kite.zoomCameraControl.enabled = false;
		kite.bloomAndFlaresEffect = cam.AddComponent<BloomAndFlares>();
	}
}
