/*
 * Cannonball() builds the scene in a fixed order, and every object goes through CannonballPart. It
 * names the layers, creates the controller with its pause and score-entry parts, builds the
 * projectile and ragdoll templates, lays out ten levels, and then wires the cannon and the camera.
 * The controller is the shared hub: the projectile, the ragdoll and the gun each hold a reference
 * to it. The controller also owns the level arrays that the loop fills. The gun holds the
 * projectile's Rigidbody and the ragdoll, so CannonballShot must run before the cannon is wired.
 */
using UnityEngine;

// The cannonball challenge's own scene "_challengesCannonball": the ground, a cannon at the origin that
// shoots toward -x, the projectile and ragdoll templates (inactive, as prefabs), one container per level
// with its bullseye and crate, and the camera that looks along -z with its five views.
public static partial class Scenes
{
	/// <summary>
	/// The crate layer also feeds the bullseye's crate mask, so 1 &lt;&lt; 11 gives 2048.
	/// </summary>
	public const int CannonballPlayerLayer = 9, CannonballTargetLayer = 10, CannonballCrateLayer = 11;

	/// <summary>
	/// The parent is set before the position, so `at` is a world position even for children. A null
	/// parent leaves the object at the root, and the layer defaults to 0.
	/// </summary>
	static GameObject CannonballPart(string name, GameObject parent, Vector3 at, int layer = 0)
	{
		var g = new GameObject(name);
		if (parent) g.transform.parent = parent.transform;
		g.transform.position = at;
		g.layer = layer;
		return g;
	}

	/// <summary>
	/// A view is a bare transform with no camera; the view switcher below gets the five of them.
	/// </summary>
	static Transform CannonballView(string name, Vector3 at, Vector3 euler)
	{
		GameObject g = CannonballPart(name, null, at);
		g.transform.rotation = Quaternion.Euler(euler);
		return g.transform;
	}

	/// <summary>
	/// Layers 9, 10 and 11 come from the constants, while 12, 14 and 15 are given only here by
	/// number.
	/// </summary>
	static void CannonballLayers()
	{
		LayerMask.SetLayerName(CannonballPlayerLayer, LayerNames.LAYERNAME_PLAYER);
		LayerMask.SetLayerName(CannonballTargetLayer, LayerNames.LAYERNAME_PLAYERFINAL);
		LayerMask.SetLayerName(CannonballCrateLayer, LayerNames.LAYERNAME_WOODENCRATE);
		LayerMask.SetLayerName(12, LayerNames.LAYERNAME_PLAYERRAGDOLL);
		LayerMask.SetLayerName(14, LayerNames.LAYERNAME_PROJECTILEBOB);
		LayerMask.SetLayerName(15, LayerNames.LAYERNAME_GAMEFINISHED);
	}

	// The projectile, Bob rolled up, with a model whose bones the ragdoll takes over by name; both inactive, as prefabs.
	static BobCannonBallProjectileControl CannonballShot(BaseClassGameController controller, out GameObject ragdoll)
	{
		// The projectile waits at y -100, on the projectile layer 14, well below the ground.
		GameObject bob = CannonballPart("BobProjectile", null, new Vector3(0, -100, 0), 14);
		bob.AddComponent<SphereCollider>().radius = 0.4f;
		Rigidbody bobBody = bob.AddComponent<Rigidbody>();
		bob.AddComponent<AudioSource>();
		BobCannonBallProjectileControl flight = bob.AddComponent<BobCannonBallProjectileControl>();
		flight.gameControllerThisChallenge = controller;
		// The model and its spine child share the projectile's position and layer.
		flight.myModel = CannonballPart("BobModel", bob, bob.transform.position, 14);
		CannonballPart("spine", flight.myModel, bob.transform.position, 14);
		bob.SetActive(false);

		// The ragdoll that takes over at the first contact.
		ragdoll = CannonballPart("BobRagdoll", null, new Vector3(0, -200, 0), CannonballPlayerLayer);
		// The ragdoll waits at y -200, on the player layer 9, not the projectile's layer.
		ragdoll.AddComponent<BoxCollider>().size = new Vector3(0.6f, 1.2f, 0.6f);
		Rigidbody ragdollBody = ragdoll.AddComponent<Rigidbody>();
		ragdoll.AddComponent<AudioSource>();
		ragdoll.AddComponent<PlayerControls>().hurtSound = new AudioClip { name = "bobHurt" };
		CannonballRagdollControl landing = ragdoll.AddComponent<CannonballRagdollControl>();
		landing.gameControllerThisChallenge = controller;
		// The spine is a child placed at the ragdoll's own position.
		landing.ragdollSpineTransform = CannonballPart("spine", ragdoll, ragdoll.transform.position, CannonballPlayerLayer).transform;
		// This is the ragdoll root's own Rigidbody, not a separate body on the spine.
		landing.mySplineRigidybody = ragdollBody;
		ragdoll.SetActive(false);
		return flight;
	}

	static void Cannonball()
	{
		// The layer names are set before anything else in the scene is built.
		CannonballLayers();
		var skin = new GUISkin { name = "cannonballSkin" };

		// The ground's centre is x -20 and it is 80 wide, so it spans x -60 to 20. Its top lies at
		// y 0, because the centre is -0.5 and the height is 1.
		CannonballPart("Ground", null, new Vector3(-20, -0.5f, 0)).AddComponent<BoxCollider>().size = new Vector3(80, 1, 10);

		GameObject root = CannonballPart("GameControllerCannonball", null, Vector3.zero);
		GameControllerCannonball controller = root.AddComponent<GameControllerCannonball>();
		controller.audioSource = root.AddComponent<AudioSource>();
		controller.pauseButton = CannonballPart("PauseButton", root, Vector3.zero);
		controller.pauseGui = CannonballPart("PauseGUI", root, Vector3.zero);
		// The pause screen starts hidden.
		controller.pauseGui.SetActive(false);
		controller.guiIphoneKeyboardForScoreSubmit = CannonballPart("ScoreSubmitKeyboard", root, Vector3.zero);
		// The score-entry keyboard also starts hidden.
		controller.guiIphoneKeyboardForScoreSubmit.SetActive(false);
		controller.guiIphoneKeyboardForScoreSubmit.AddComponent<ScoreSubmitKeyboard>();
		// An empty array means there are no extra in-game GUI objects.
		controller.ingameGuiElements = new GameObject[0];
		Inspected(controller, skin);

		BobCannonBallProjectileControl flight = CannonballShot(controller, out GameObject ragdoll);
		// The gun is handed this Rigidbody as its projectile.
		Rigidbody bobBody = flight.GetComponent<Rigidbody>();

		// One container per level: the bullseye, further off level by level, and a crate in front of it.
		const int levels = 10;
		controller.bullseyeTargetsInLevels = new GameObject[levels];
		controller.currentLevelsObjectsContainer = new GameObject[levels];
		controller.allLevelObjectsContainer = CannonballPart("LevelObjects", null, Vector3.zero);
		for (int i = 0; i < levels; i++)
		{
			// Each level sits 2 units further along -x: level 1 at x -14 and level 10 at x -32.
			float x = -14 - 2 * i;
			GameObject level = controller.currentLevelsObjectsContainer[i] = CannonballPart("Level" + (i + 1), controller.allLevelObjectsContainer, Vector3.zero);
			// The bullseye's centre is at 0.25 and it is 0.5 high, so it rests on the ground top
			// at y 0.
			GameObject bullseye = controller.bullseyeTargetsInLevels[i] = CannonballPart("Bullseye", level, new Vector3(x, 0.25f, 0), CannonballTargetLayer);
			bullseye.AddComponent<BoxCollider>().size = new Vector3(3, 0.5f, 3);
			bullseye.AddComponent<BullseyeTargetController>().woodenCrateMask = 1 << CannonballCrateLayer;
			// The crate sits 2.2 units nearer the cannon, at x -11.8 for level 1. Its default unit
			// box centred at y 0.5 rests on the ground.
			GameObject crate = CannonballPart("Crate", level, new Vector3(x + 2.2f, 0.5f, 0), CannonballCrateLayer);
			crate.AddComponent<BoxCollider>();
			crate.AddComponent<Rigidbody>();
			crate.AddComponent<CrateHitHandler>();
		}
		// The projectile starts with level 1's bullseye as its target.
		flight.target = controller.bullseyeTargetsInLevels[0];

		// The cannon, aimed by the pointer once the controller lets it.
		GameObject cannon = controller.cannonObject = CannonballPart("Cannon", null, Vector3.zero);
		AimGun gun = cannon.AddComponent<AimGun>();
		gun.enabled = false;
		gun.inNonEditorCannonballMode = true;
		gun.gameControllerThisChallenge = controller;
		gun.projectile = bobBody;
		gun.ragdollReplacement = ragdoll;
		// The muzzle marker is a child of the cannon at world (0, 0, 1).
		gun.bulletOffsetMarker = CannonballPart("Muzzle", cannon, new Vector3(0, 0, 1));
		gun.bobAnimatedPreShootVersion = CannonballPart("BobPreShoot", cannon, Vector3.zero);

		// The camera at the aiming view; view 1 shows the whole range, 2 the targets, 3 the cannon.
		Transform[] views = {
			CannonballView("View1", new Vector3(-20, 8, 40), new Vector3(0, 180, 0)),
			CannonballView("View2", new Vector3(-20, 3, 14), new Vector3(0, 180, 0)),
			CannonballView("View3", new Vector3(-8, 4, 18), new Vector3(0, 180, 0)),
			CannonballView("View4", new Vector3(-16, 30, 0), new Vector3(90, 180, 0)),
			CannonballView("View5", new Vector3(-4, 2, 8), new Vector3(0, 200, 0)),
		};
		// The camera starts at views[2], which is View3.
		GameObject cam = CannonballPart("Main Camera", null, views[2].position);
		cam.tag = "MainCamera";
		cam.transform.rotation = views[2].rotation;
		cam.AddComponent<Camera>();
		cam.AddComponent<CameraScrollingCannonball>().distance = -18;
		CameraCTRLViewSwitcherCannonball switcher = cam.AddComponent<CameraCTRLViewSwitcherCannonball>();
		// The view1 to view5 fields take the markers in array order.
		switcher.view1 = views[0]; switcher.view2 = views[1]; switcher.view3 = views[2]; switcher.view4 = views[3]; switcher.view5 = views[4];
	}
}
