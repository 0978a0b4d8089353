using UnityEngine;

/// <summary>
/// The ragdoll sandbox's mode switcher: its buttons, in the box at (10,10,136,50) that the modes leave
/// alone, turn on one of RagdollMode1 (drag bodies), RagdollMode2 (explosions) and RagdollMode3 (mines)
/// on this object and turn the others off.
/// </summary>
[System.Serializable]
public class ModeManager : MonoBehaviour
{
	public string[] modeNames = { "Drag", "Blast", "Mine" };
	public int mode;
	// True while a press that began on the mode box is held, so dragging out of it does not act in the scene.
	public bool buttonPressed;
	private MonoBehaviour[] modes;

	public virtual void Start()
	{
		modes = new MonoBehaviour[] { GetComponent<RagdollMode1>(), GetComponent<RagdollMode2>(), GetComponent<RagdollMode3>() };
		SetMode(mode);
	}

	public virtual void Update()
	{
		Vector3 m = Input.mousePosition;
		if (Input.GetMouseButtonDown(0)) buttonPressed = new Rect(10, 10, 136, 50).Contains(new Vector2(m.x, Screen.height - m.y));
		else if (!Input.GetMouseButton(0)) buttonPressed = false;
	}

	public virtual void OnGUI()
	{
		GUI.Box(new Rect(10, 10, 136, 50), modeNames[mode]);
		for (int i = 0; i < modes.Length; i++)
			if (GUI.Button(new Rect(14 + i * 44, 32, 40, 24), modeNames[i])) SetMode(i);
	}

	public virtual void SetMode(int newMode)
	{
		mode = newMode;
		for (int i = 0; i < modes.Length; i++) modes[i].enabled = i == mode;
	}
}
