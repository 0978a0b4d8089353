// Stand-in of the menu kit's page dots, outside code: one small label a page, "*" for the selected one, "x" for a locked one (status -1).
using UnityEngine;

public static class BlackishGUI
{
	public static void Dots(Vector2 center, int count, int selected, float scale) { Dots(center, new int[count], selected, scale); }

	public static void Dots(Vector2 center, int[] status, int selected, float scale)
	{
		float size = 12 * scale;
		for (int i = 0; i < status.Length; i++)
			GUI.Label(new Rect(center.x + (i - status.Length * 0.5f) * size, center.y, size, size), i == selected ? "*" : status[i] == -1 ? "x" : ".");
	}
}
