using UnityEngine;

// The cannonball level editor's own scene "_challengesCannonballEditor": the editor with its toolbar art, an
// orthographic camera that looks along -z with the pan and zoom script, the floor and a backdrop that the
// pointer's rays land on, the cannon "0" and the bullseye "1" that every map has, the parent of the level's
// objects, and the placeable objects with the dragger circle, kept as prefabs under an inactive holder.
public static partial class Scenes
{
	static Material EditorMat(string name) { return new Material((Shader)null) { name = name }; }

	static GameObject EditorPart(string name, GameObject parent, Vector3 at, string tag = "Untagged")
	{
		GameObject g = CannonballPart(name, parent, at);
		g.tag = tag;
		return g;
	}

	// A visible, solid part: a box or a sphere collider and a renderer with its own material.
	static GameObject EditorBody(string name, GameObject parent, Vector3 at, Vector3 size, bool round = false)
	{
		GameObject g = EditorPart(name, parent, at);
		if (round) g.AddComponent<SphereCollider>().radius = size.x / 2; else g.AddComponent<BoxCollider>().size = size;
		g.AddComponent<MeshRenderer>().sharedMaterial = EditorMat(name);
		return g;
	}

	// A block or rope end: the circle that the move tool drags and that joins its object to another body.
	static GameObject EditorDragger(string name, GameObject parent, Vector3 at)
	{
		GameObject g = EditorBody(name, parent, at, Vector3.one * 0.8f, true);
		g.tag = "draggerCircle";
		g.AddComponent<Rigidbody>().isKinematic = true;
		g.GetComponent<Rigidbody>().useGravity = false;
		g.AddComponent<PositionStore>();
		g.AddComponent<SimulationObjectDragger>().myRenderer = g.GetComponent<MeshRenderer>();
		return g;
	}

	// A placeable object: a body that the play test sets free, frozen while editing.
	static Transform EditorPrefab(GameObject holder, string name, Vector3 size, bool round = false)
	{
		GameObject g = EditorBody(name, holder, Vector3.zero, size, round);
		g.AddComponent<Rigidbody>();
		g.AddComponent<SimulationObject>();
		return g.transform;
	}

	// A motor wheel: a fixed hub with the spinning part, which its joint keeps on the hub.
	static Transform EditorMotorWheel(GameObject holder, string name)
	{
		GameObject hub = EditorPart(name, holder, Vector3.zero);
		hub.AddComponent<SimulationObject>();
		GameObject inner = EditorBody("wheelInnerSpinningPart", hub, Vector3.zero, Vector3.one * 1.5f, true);
		inner.AddComponent<Rigidbody>();
		inner.AddComponent<SimulationObjectWheelInner>();
		ConfigurableJoint axle = inner.AddComponent<ConfigurableJoint>();
		axle.xMotion = axle.yMotion = axle.zMotion = ConfigurableJointMotion.Locked;
		return hub.transform;
	}

	static void CannonballEditor()
	{
		CannonballLayers();
		var skin = new GUISkin { name = "editorSkin" };
		GameObject holder = EditorPart("Prefabs", null, Vector3.zero);
		holder.SetActive(false);

		// The floor, and the backdrop behind the level's plane where a drag in empty space lands.
		GameObject scenery = EditorPart("Scenery", null, Vector3.zero);
		EditorPart("Floor", scenery, new Vector3(0, -0.5f, 0), "SceneItem").AddComponent<BoxCollider>().size = new Vector3(80, 1, 4);
		BoxCollider backdrop = EditorPart("Backdrop", scenery, new Vector3(0, 0, -3), "SceneItem").AddComponent<BoxCollider>();
		backdrop.size = new Vector3(200, 100, 1);
		backdrop.isTrigger = true;

		GameObject editorGO = EditorPart("EditorCannonball", null, Vector3.zero);
		editorGO.AddComponent<LineRenderer>().enabled = false;
		EditorCannonball editor = editorGO.AddComponent<EditorCannonball>();
		editor.mySkin = skin;
		editor.blockHeight = 0.2f;
		editor.blockMaterial = EditorMat("block");
		editor.movableBlockMaterial = EditorMat("movableBlock");
		editor.blockPhysicMaterial = new PhysicMaterial { name = "block" };
		editor.highlightMaterial = EditorMat("highlight");
		editor.LevelObjectsParent = EditorPart("LevelObjects", null, Vector3.zero).transform;
		editor.NonDeletableLevelObjectsParent = EditorPart("NonDeletableLevelObjects", null, Vector3.zero).transform;
		editor.tempObjectsContainer = EditorPart("TempObjects", null, Vector3.zero).transform;
		editor.playGUI = EditorPart("PlayGUI", editorGO, new Vector3(0.5f, 0.5f, 0)).AddComponent<GUITexture>();
		editor.playGUI.texture = MenuTex("playGUI");
		editor.playGUI.enabled = false;
		editor.editGUI = EditorPart("EditGUI", editorGO, Vector3.zero).AddComponent<GUITexture>();
		editor.editGUI.enabled = false;
		editor.detailViewCamBg = EditorPart("DetailViewBg", editorGO, new Vector3(0.5f, 0.5f, 0)).AddComponent<GUITexture>();
		editor.detailViewCamBg.texture = MenuTex("detailViewBg");

		// The camera; the magnifier's camera draws after it, so the first camera stays this one.
		GameObject camGO = EditorPart("Main Camera", null, new Vector3(-2, 3, 20), "MainCamera");
		camGO.transform.rotation = Quaternion.Euler(0, 180, 0);
		Camera cam = editor.myCam = camGO.AddComponent<Camera>();
		cam.orthographic = true;
		cam.orthographicSize = 7;
		CameraControl pan = camGO.AddComponent<CameraControl>();
		pan.myCam = cam;
		pan.editorCannonal = editor;
		editor.detailViewCam = EditorPart("DetailViewCam", camGO, camGO.transform.position).AddComponent<Camera>();
		editor.detailViewCam.depth = 1;

		// The cannon and the bullseye: moved but never deleted.
		GameObject cannon = EditorBody("0", editor.NonDeletableLevelObjectsParent.gameObject, new Vector3(5, 0.75f, 0), new Vector3(1, 1, 1));
		cannon.tag = "nonDeletableObjects";
		cannon.AddComponent<SimulationObject>();
		editor.cannonObject = cannon.transform;
		GameObject bullseye = EditorBody("1", editor.NonDeletableLevelObjectsParent.gameObject, new Vector3(-8, 0.25f, 0), new Vector3(3, 0.5f, 3));
		bullseye.tag = "nonDeletableObjects";
		bullseye.AddComponent<SimulationObject>();
		BullseyeTargetController target = bullseye.AddComponent<BullseyeTargetController>();
		target.inLevelEditor = true;
		target.challengeGameController = editor;
		editor.bullseyeObject = bullseye.transform;

		BobCannonBallProjectileControl flight = CannonballShot(null, out GameObject ragdoll);
		flight.target = bullseye;
		AimGun gun = editor.aimGun = cannon.AddComponent<AimGun>();
		gun.inLevelEditor = true;
		gun.playingWithScrollingCameraMode = false;
		gun.projectile = flight.GetComponent<Rigidbody>();
		gun.ragdollReplacement = ragdoll;
		gun.colliderCannonBarrel = cannon.GetComponent<Collider>();
		gun.bulletOffsetMarker = EditorPart("Muzzle", cannon, cannon.transform.position + new Vector3(0, 0, 1.2f));
		gun.bobAnimatedPreShootVersion = EditorPart("BobPreShoot", cannon, cannon.transform.position);

		// The placeable objects, by their toolbar index.
		editor.draggerCirclePrefab = EditorDragger("draggerCircle", holder, Vector3.zero).transform;
		var prefabs = editor.placementPrefabs = new Transform[10];
		prefabs[2] = EditorPrefab(holder, "WoodenCrate", Vector3.one);
		prefabs[4] = EditorPrefab(holder, "Barrel", new Vector3(0.8f, 1.2f, 0.8f));
		prefabs[5] = EditorPrefab(holder, "StoneWheel", Vector3.one * 1.5f, true);
		prefabs[6] = EditorMotorWheel(holder, "MotorWheelClockwise");
		prefabs[9] = EditorMotorWheel(holder, "MotorWheelCounterClockwise");
		GameObject mine = EditorPart("Mine", holder, Vector3.zero);
		mine.AddComponent<Rigidbody>();
		mine.AddComponent<SimulationObject>();
		MineEditorVersion fuse = mine.AddComponent<MineEditorVersion>();
		fuse.mineGO = EditorBody("MineModel", mine, Vector3.zero, Vector3.one * 0.6f, true);
		fuse.explosionPrefab = EditorPart("Explosion", holder, Vector3.zero).transform;
		fuse.explosionPrefab.gameObject.AddComponent<ExplosionAdvanced>();
		prefabs[7] = mine.transform;
		GameObject rope = EditorPart("Rope", holder, Vector3.zero);
		rope.AddComponent<SimulationObject>();
		EditorDragger("1", rope, new Vector3(0.75f, 0, 0));
		EditorDragger("2", rope, new Vector3(-0.75f, 0, 0));
		prefabs[8] = rope.transform;
		editor.placementNames = new[] { "cannon", "bullseye", "wooden crate", "", "barrel", "stone wheel", "motor wheel", "mine", "rope", "motor wheel" };
		Inspected(editor, skin);
		// Reached from the menu, the editor takes its label skin from the menu's GUI kit; started on its own, from a kit that stays off.
		if (!Object.FindObjectOfType<StandardGUI>()) (editor.guiController = holder.AddComponent<StandardGUI>()).mySkin = skin;
	}
}
