// Stand-in of the menu kit's swipe control, outside code: while enabled, a horizontal drag of the pointer
// (measured in the GUI space of matrix) pages currentValue within 0..maxValue, and smoothValue eases toward it.
using UnityEngine;

public class SwipeControl : MonoBehaviour
{
	public bool controlEnabled;
	public Matrix4x4 matrix = Matrix4x4.identity;
	public int currentValue;
	public int maxValue;
	public float smoothValue;
	public float minSwipeDistance = 40;

	bool pressed;
	float pressX;

	float PointerX() { return matrix.inverse.MultiplyPoint3x4(new Vector3(Input.mousePosition.x, Screen.height - Input.mousePosition.y, 0)).x; }

	void Update()
	{
		if (!controlEnabled) pressed = false;
		else if (Input.GetMouseButtonDown(0)) { pressed = true; pressX = PointerX(); }
		else if (pressed && Input.GetMouseButtonUp(0))
		{
			pressed = false;
			float dx = PointerX() - pressX;
			if (Mathf.Abs(dx) >= minSwipeDistance) currentValue = Mathf.Clamp(currentValue + (dx < 0 ? 1 : -1), 0, maxValue);
		}
		smoothValue = Mathf.Abs(smoothValue - currentValue) < 0.01f ? currentValue : Mathf.Lerp(smoothValue, currentValue, Mathf.Min(1, Time.unscaledDeltaTime * 10));
	}
}
