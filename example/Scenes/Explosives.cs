using UnityEngine;

// The explosives mode's own scenes. "SBStage1", the test chamber that the mode starts in: the pointer drops a
// singularity bomb where the floor is clicked, while the stage's own bomb test plays by itself (AutoPlay) and
// then fades to "SBStage2", the second test (AutoPlay1), which fades to "SBStage3", the sandbox: the camera's
// mode buttons switch between dragging bodies, placing explosions and placing mines, barrels take damage, and
// holding the pointer on the back wall paints its texture.
public static partial class Scenes
{
	static GameObject SbObject(string name, GameObject parent, Vector3 position, bool active = true)
	{
		var g = new GameObject(name);
		if (parent) g.transform.parent = parent.transform;
		g.transform.localPosition = position;
		g.SetActive(active);
		return g;
	}

	static GameObject SbBox(string name, GameObject parent, Vector3 position, Vector3 size)
	{
		GameObject g = SbObject(name, parent, position);
		g.transform.localScale = size;
		g.AddComponent<BoxCollider>();
		g.AddComponent<MeshRenderer>();
		return g;
	}

	static ParticleEmitter SbParticles(string name, GameObject parent, bool active)
	{
		return SbObject(name, parent, Vector3.zero, active).AddComponent<ParticleEmitter>();
	}

	static GameObject SbBody(string name, Vector3 position, string tag)
	{
		GameObject g = SbBox(name, null, position, Vector3.one);
		g.tag = tag;
		g.AddComponent<Rigidbody>();
		return g;
	}

	// The camera, the floor and the walls of a chamber; the returned holder keeps the prefabs, inactive.
	static GameObject SbChamber(out Camera cam)
	{
		GameObject camGO = SbObject("Main Camera", null, new Vector3(0, 10, -16));
		camGO.tag = "MainCamera";
		camGO.transform.LookAt(Vector3.zero);
		cam = camGO.AddComponent<Camera>();
		camGO.AddComponent<CameraShake>();
		SbObject("Light", null, new Vector3(0, 12, 0)).AddComponent<Light>();
		SbBox("Floor", null, new Vector3(0, -0.5f, 0), new Vector3(30, 1, 30)).tag = "Floor";
		SbBox("WallBack", null, new Vector3(0, 3, 15.5f), new Vector3(30, 6, 1));
		SbBox("WallLeft", null, new Vector3(-15.5f, 3, 0), new Vector3(1, 6, 30));
		SbBox("WallRight", null, new Vector3(15.5f, 3, 0), new Vector3(1, 6, 30));
		SbBox("WallFront", null, new Vector3(0, 1, -15.5f), new Vector3(30, 2, 1));
		return SbObject("Prefabs", null, Vector3.zero, false);
	}

	// Bodies that the bomb grabs: crates, and a ragdoll whose root is not tagged CanGrab.
	static Rigidbody SbBodies(Vector3[] crates, Vector3 ragdollAt)
	{
		for (int i = 0; i < crates.Length; i++)
		{
			GameObject crate = SbBody("Crate" + i, crates[i], "CanGrab");
			crate.AddComponent<AudioSource>();
			crate.AddComponent<ApplyEffects>();
		}
		GameObject ragdoll = SbObject("Ragdoll", null, ragdollAt);
		ragdoll.AddComponent<AudioSource>();
		GameObject pelvis = SbObject("Pelvis", ragdoll, new Vector3(0, 0.5f, 0));
		pelvis.tag = "CanGrab";
		pelvis.AddComponent<BoxCollider>().size = new Vector3(0.6f, 0.4f, 0.4f);
		pelvis.AddComponent<AudioSource>();
		pelvis.AddComponent<ApplyEffects>();
		SbBox("Spine", pelvis, new Vector3(0, 0.5f, 0), new Vector3(0.5f, 0.6f, 0.3f));
		SbBox("Head", pelvis, new Vector3(0, 1.05f, 0), new Vector3(0.3f, 0.3f, 0.3f));
		return pelvis.AddComponent<Rigidbody>();
	}

	static GameObject SbGrabParticles(GameObject holder)
	{
		GameObject g = SbObject("GrabParticles", holder, Vector3.zero);
		g.AddComponent<ParticleEmitter>();
		return g;
	}

	// The bomb: its base, the singularity that grows, the light that shakes, the orb, the flash with its strobe,
	// the compression wave and the cloud, each effect switched on by SingularityBomb's timeline.
	static GameObject SbBomb(GameObject holder)
	{
		GameObject root = SbObject("SingularityBomb", holder, Vector3.zero);
		root.AddComponent<AudioSource>();
		SingularityBomb bomb = root.AddComponent<SingularityBomb>();
		bomb.grabPS = SbGrabParticles(holder);
		bomb.baseMesh = SbObject("BaseMesh", root, Vector3.zero);
		bomb.baseMesh.AddComponent<MeshRenderer>();
		bomb.singularity = SbObject("Singularity", root, new Vector3(0, 1.5f, 0));
		bomb.singularity.AddComponent<MeshRenderer>();
		bomb.singularity.AddComponent<AudioSource>();
		bomb.singularity.AddComponent<Animation>();
		bomb.singularity.AddComponent<AlphaCTRL>();
		GameObject light = SbObject("SingularityLight", root, new Vector3(0, 1.5f, 0));
		bomb.singularityLight = light.AddComponent<Light>();
		light.AddComponent<LightControl>();
		bomb.singularityPS = SbParticles("SingularityParticles", root, false);
		bomb.orb = SbObject("Orb", root, new Vector3(0, 1.5f, 0));
		bomb.orb.AddComponent<AudioSource>();
		Orb orb = bomb.orb.AddComponent<Orb>();
		orb.innerSphere = SbObject("InnerSphere", bomb.orb, Vector3.zero).transform;
		orb.innerSphere.gameObject.AddComponent<MeshRenderer>();
		orb.outerSphere = SbObject("OuterSphere", bomb.orb, Vector3.zero).transform;
		orb.outerSphere.gameObject.AddComponent<MeshRenderer>();
		bomb.orbPS = SbParticles("OrbParticles", root, false);
		bomb.flashA = SbObject("Flash", root, new Vector3(0, 1.5f, 0), false);
		bomb.flashA.AddComponent<MeshRenderer>();
		bomb.flashA.AddComponent<AlphaCTRL>();
		GameObject strobe = SbObject("FlashStrobe", bomb.flashA, Vector3.zero);
		strobe.AddComponent<Light>();
		strobe.AddComponent<Strobe>();
		bomb.flashPS = SbParticles("FlashParticles", root, false);
		bomb.debrisPS = SbParticles("DebrisParticles", root, false);
		bomb.cWave = SbObject("CompressionWave", root, new Vector3(0, 1.5f, 0), false);
		CompressionWave wave = bomb.cWave.AddComponent<CompressionWave>();
		wave.waveMesh = SbObject("WaveMesh", bomb.cWave, Vector3.zero);
		wave.waveMesh.AddComponent<MeshRenderer>();
		bomb.cloudMist = SbParticles("CloudMist", root, false);
		bomb.cloudSparkle = SbParticles("CloudSparkle", root, false);
		return root;
	}

	static GUIText SbText(string text)
	{
		GameObject g = SbObject("MainGUI", null, new Vector3(0.02f, 0.95f, 0));
		GUIText t = g.AddComponent<GUIText>();
		t.text = text;
		return t;
	}

	static T SbAutoPlay<T>(GameObject bomb, string text) where T : MonoBehaviour
	{
		GameObject g = SbObject("AutoPlay", null, Vector3.zero);
		T auto = g.AddComponent<T>();
		Transform start = SbObject("StartPoint", null, Vector3.zero).transform;
		GUIText gui = SbText(text);
		if (auto is AutoPlay a) { a.singularityBomb = a.singularityBombLQ = bomb; a.startPoint = start; a.mainGUI = gui; }
		if (auto is AutoPlay1 b) { b.singularityBomb = b.singularityBombLQ = bomb; b.startPoint = start; b.mainGUI = gui; }
		return auto;
	}

	static void SBStage1()
	{
		GameObject holder = SbChamber(out _);
		SbObject("MainCTRL", null, Vector3.zero).AddComponent<MainCTRL>();
		SbBodies(new[] { new Vector3(-5, 0.5f, 2), new Vector3(5, 0.5f, 2), new Vector3(-3, 0.5f, -4), new Vector3(4, 0.5f, -3) }, new Vector3(0, 0, 6));
		GameObject bomb = SbBomb(holder);
		AutoPlay auto = SbAutoPlay<AutoPlay>(bomb, "Singularity bomb test 1: click on the floor to drop your own");

		// The pointer marks the clicked floor; its trigger box sits just above the floor, and layer 8 keeps
		// it out of the sandbox tools' rays.
		GameObject pointer = SbObject("Pointer", null, new Vector3(0, 0, -8));
		pointer.layer = 8;
		pointer.AddComponent<MeshRenderer>();
		BoxCollider box = pointer.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.center = new Vector3(0, 0.15f, 0);
		box.size = new Vector3(1, 0.2f, 1);
		pointer.AddComponent<Rigidbody>().isKinematic = true;
		PointerCTRL ctrl = pointer.AddComponent<PointerCTRL>();
		ctrl.singularityBomb = ctrl.singularityBombLQ = bomb;
		ctrl.mainGUI = auto.mainGUI;
		// Where no bomb may be dropped: the doorway zone in the front right corner, which rays pass by.
		GameObject door = SbObject("DoorZone", null, new Vector3(10, 1, -10));
		door.layer = 2;
		door.transform.localScale = new Vector3(4, 2, 4);
		door.AddComponent<BoxCollider>().isTrigger = true;
	}

	static void SBStage2()
	{
		GameObject holder = SbChamber(out _);
		SbBodies(new[] { new Vector3(-4, 0.5f, 3), new Vector3(4, 0.5f, 3), new Vector3(0, 0.5f, -5) }, new Vector3(-3, 0, -3));
		SbBarrel("Barrel", new Vector3(3, 0.5f, -3), SbExplosion(holder)).tag = "Enemy";
		SbAutoPlay<AutoPlay1>(SbBomb(holder), "Singularity bomb test 2");
	}

	static Transform SbExplosion(GameObject holder)
	{
		GameObject g = SbObject("Explosion", holder, Vector3.zero);
		g.AddComponent<ParticleEmitter>().emit = false;
		g.AddComponent<ExplosionAdvanced>().explosionPower = 500;
		return g.transform;
	}

	// A barrel that takes damage and, at 0 hit points, turns its fire on and detonates.
	static GameObject SbBarrel(string name, Vector3 position, Transform explosion)
	{
		GameObject g = SbBody(name, position, "Untagged");
		g.transform.localScale = new Vector3(1, 1.2f, 1);
		SbParticles("Fire", g, true).emit = false;
		g.AddComponent<DamageReceiver>().explosion = explosion;
		return g;
	}

	static void SBStage3()
	{
		GameObject holder = SbChamber(out Camera cam);
		Transform explosion = SbExplosion(holder);
		GameObject mine = SbObject("Mine", holder, Vector3.zero);
		BoxCollider mineBox = mine.AddComponent<BoxCollider>();
		mineBox.center = new Vector3(0, 0.1f, 0);
		mineBox.size = new Vector3(0.6f, 0.2f, 0.6f);
		mine.AddComponent<MeshRenderer>();
		mine.AddComponent<Mine>().explosionPrefab = explosion;

		for (int i = 0; i < 3; i++) SbBody("Crate" + i, new Vector3(-6 + i * 2, 0.5f, 2), "Untagged");
		SbBarrel("Barrel0", new Vector3(2.5f, 0.6f, 2), explosion);
		SbBarrel("Barrel1", new Vector3(5, 0.6f, 0), explosion);
		Rigidbody ragdoll = SbBodies(new Vector3[0], new Vector3(0, 0, -4));

		// The mode tools and the painter act through the camera.
		GameObject camGO = cam.gameObject;
		camGO.AddComponent<ModeManager>();
		camGO.AddComponent<RagdollMode1>().defaultRB = ragdoll.transform;
		camGO.AddComponent<RagdollMode2>().explosionPrefab = explosion;
		camGO.AddComponent<RagdollMode3>().minePrefab = mine.transform;
		var decal = new Texture2D(8, 8) { name = "paintDecal" };
		Color[] red = new Color[64];
		for (int i = 0; i < red.Length; i++) red[i] = Color.red;
		decal.SetPixels(red);
		camGO.AddComponent<PaintOnTexture>().decalMap = decal;

		// The painting wall, a mesh on layer 8, which the mode tools' rays pass by.
		GameObject wall = SbObject("PaintWall", null, new Vector3(0, 3, 14.9f));
		wall.layer = 8;
		wall.transform.localScale = new Vector3(12, 6, 0.2f);
		wall.AddComponent<MeshCollider>();
		var paper = new Texture2D(64, 64) { name = "wallPaper" };
		Color[] white = new Color[64 * 64];
		for (int i = 0; i < white.Length; i++) white[i] = Color.white;
		paper.SetPixels(white);
		wall.AddComponent<MeshRenderer>().sharedMaterial = new Material((Shader)null) { name = "wall", mainTexture = paper };
	}
}
