using UnityEngine;

// The playground's root in the title scene "_menuTitleScreen": its controller, the animated Bob that the click swaps
// for the hidden ragdoll (same bone names; bodies on the hips and the chest, held by a fixed joint; the drag script on
// the hips), the ground, the message line, the distance label, the retry button, and the follow camera on the main camera.
public static partial class Scenes
{
	// Bob's bones: name, parent, local position, box size, and for the ragdoll the mass of the bone's own body (0: its
	// box belongs to the body above it).
	static readonly (string name, string parent, Vector3 at, Vector3 size, float mass)[] PlaygroundBones =
	{
		("Hips", null, Vector3.zero, new Vector3(0.5f, 0.3f, 0.3f), 10f),
		("LegL", "Hips", new Vector3(-0.15f, -0.5f, 0f), new Vector3(0.2f, 0.6f, 0.2f), 0f),
		("LegR", "Hips", new Vector3(0.15f, -0.5f, 0f), new Vector3(0.2f, 0.6f, 0.2f), 0f),
		("Chest", "Hips", new Vector3(0f, 0.45f, 0f), new Vector3(0.5f, 0.5f, 0.3f), 5f),
		("Head", "Chest", new Vector3(0f, 0.5f, 0f), new Vector3(0.3f, 0.3f, 0.3f), 0f),
		("ArmL", "Chest", new Vector3(-0.45f, 0f, 0f), new Vector3(0.2f, 0.5f, 0.2f), 0f),
		("ArmR", "Chest", new Vector3(0.45f, 0f, 0f), new Vector3(0.2f, 0.5f, 0.2f), 0f),
	};

	// Bob's bones under top; for the ragdoll each gets its box, and the hips and chest their bodies, held by a fixed joint.
	static void PlaygroundBob(GameObject top, bool physics)
	{
		var made = new System.Collections.Generic.Dictionary<string, Transform>();
		foreach (var bone in PlaygroundBones)
		{
			Transform parent = bone.parent == null ? top.transform : made[bone.parent];
			GameObject g = MenuChild(parent.gameObject, bone.name);
			g.transform.localPosition = bone.at;
			made[bone.name] = g.transform;
			g.AddComponent<MeshRenderer>();
			if (!physics) continue;
			g.AddComponent<BoxCollider>().size = bone.size;
			if (bone.mass == 0f) continue;
			g.AddComponent<Rigidbody>().mass = bone.mass;
			if (bone.parent != null) g.AddComponent<FixedJoint>().connectedBody = parent.GetComponent<Rigidbody>();
		}
	}

	static partial void BuildPlayground(GameObject root, Camera menuCamera)
	{
		GameControllerPlayground playground = Inspected(root.AddComponent<GameControllerPlayground>(), null);

		// The ground that the thrown ragdoll lands on, its top at y 0.
		GameObject ground = MenuChild(root, "PlaygroundGround");
		ground.transform.position = new Vector3(100f, -0.5f, 0f);
		ground.AddComponent<BoxCollider>().size = new Vector3(4000f, 1f, 20f);

		// Bob stands at x 102, left of where the menu leaves the camera (x 105, looking along +z); the ragdoll
		// waits at the same place, hidden.
		GameObject animated = MenuChild(root, "BobAnimated");
		animated.transform.position = new Vector3(102f, 1f, 0f);
		PlaygroundBob(animated, false);
		GameObject ragdoll = MenuChild(root, "BobRagdoll");
		ragdoll.transform.position = animated.transform.position;
		PlaygroundBob(ragdoll, true);
		Transform hips = ragdoll.transform.Find("Hips");
		hips.gameObject.AddComponent<DragController>().enabled = false;
		animated.AddComponent<RagdollSwapOnClick>().ragdollReplacement = ragdoll.transform;
		playground.bobAnimatedStaticContainer = animated.transform;
		playground.ragdollReplacement = ragdoll.transform;
		playground.ragdollReplacementRoot = hips;

		GameObject messages = MenuChild(root, "MessageDisplayer");
		Inspected(messages.AddComponent<MessageDisplayer>(), null);
		playground.messagDisplayerGO = messages;

		GameObject distance = MenuChild(root, "PlaygroundDistance");
		distance.transform.position = new Vector3(0.4f, 0.95f, 0f);
		playground.guiDistanceTravelled = distance.AddComponent<GUIText>();

		// The retry icon over the controller's retry button rect (8, 8, 128, 128).
		GameObject retry = MenuChild(root, "RetryButton");
		retry.transform.position = new Vector3(72f / 960f, 1f - 72f / 640f, 1f);
		retry.transform.localScale = Vector3.zero;
		GUITexture icon = retry.AddComponent<GUITexture>();
		icon.pixelInset = new Rect(-64f, -64f, 128f, 128f);
		GUITextureRetryButton retryButton = Inspected(retry.AddComponent<GUITextureRetryButton>(), null);
		icon.texture = retryButton.inActiveTexture;
		retryButton.shouldreloadPlaygroundScene = true;
		playground.ingameGuiElements = new[] { retry, distance };

		// The camera follows the ragdoll from 10 in front (the menu camera looks along +z).
		menuCamera.gameObject.AddComponent<CameraScrollingCannonball>().distance = 10f;
	}
}
