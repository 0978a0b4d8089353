// Headless stand-in of the engine: automatic GUI layout, a plain stacking of rows and columns.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GUILayoutOption
	{
		internal float minWidth;
	}

	// Controls stack down a column or along a row with 4 px between them; columns give controls their full width.
	// Flexible space shares what the group's previous pass left over (the Layout event measures for the events after it).
	public static class GUILayout
	{
		const float Spacing = 4f;
		sealed class Group { public Rect rect; public bool horizontal; public float pos, cross, flexUnit; public int key, items, flex; }
		struct Measure { public float used, cross; public int flex; }

		static readonly List<Group> stack = new List<Group>();
		static readonly Dictionary<int, Measure> measures = new Dictionary<int, Measure>();
		static int counter;

		internal static void ResetState() { stack.Clear(); measures.Clear(); counter = 0; }
		internal static void BeginEvent() { stack.Clear(); counter = 0; }
		internal static void BeginScript() { stack.Clear(); }

		static Group Top { get { if (stack.Count == 0) Push(new Rect(0f, 0f, Screen.width, Screen.height), false); return stack[stack.Count - 1]; } }

		static Group Push(Rect r, bool horizontal)
		{
			var g = new Group { rect = r, horizontal = horizontal, key = counter++ };
			if (measures.TryGetValue(g.key, out Measure m) && m.flex > 0) g.flexUnit = Math.Max(0f, ((horizontal ? r.width : r.height) - m.used) / m.flex);
			stack.Add(g);
			return g;
		}

		static void Advance(Group g, float d, bool flexible = false)
		{
			g.pos += d;
			if (flexible) g.flex++;
			measures[g.key] = new Measure { used = g.pos - g.flexUnit * g.flex, cross = g.cross, flex = g.flex };
		}

		// The start of the next item of the top group.
		static Vector2 Start(Group g)
		{
			if (g.items++ > 0) Advance(g, Spacing);
			return g.horizontal ? new Vector2(g.rect.x + g.pos, g.rect.y) : new Vector2(g.rect.x, g.rect.y + g.pos);
		}

		static Rect Next(Vector2 size)
		{
			Group g = Top;
			Vector2 p = Start(g);
			if (!g.horizontal) size.x = Math.Max(size.x, g.rect.width);
			g.cross = Math.Max(g.cross, g.horizontal ? size.y : size.x);
			Advance(g, g.horizontal ? size.x : size.y);
			return new Rect(p.x, p.y, size.x, size.y);
		}

		// A rough size of the text at a 12 px font: 6.6 px per character, 15 px per line, wrapped to wrapWidth when that is above 0.
		static Vector2 Size(string text, float wrapWidth, GUILayoutOption[] options)
		{
			const float cw = 6.6f, pad = 12f;
			string[] lines = (text ?? "").Split('\n');
			int rows = 0;
			float w = 0f;
			foreach (string l in lines)
			{
				rows += wrapWidth > pad ? Math.Max(1, (int)Math.Ceiling(l.Length * cw / (wrapWidth - pad))) : 1;
				w = Math.Max(w, l.Length * cw + pad);
			}
			if (options != null) foreach (GUILayoutOption o in options) if (o != null) w = Math.Max(w, o.minWidth);
			return new Vector2(w, Math.Max(20f, rows * 15f + 6f));
		}

		public static GUILayoutOption MinWidth(float minWidth) { return new GUILayoutOption { minWidth = minWidth }; }

		public static void Space(float pixels) { Group g = Top; if (g.items++ > 0) Advance(g, Spacing); Advance(g, pixels); g.items = 0; }
		public static void FlexibleSpace() { Group g = Top; Advance(g, g.flexUnit, true); g.items = 0; }

		public static void BeginHorizontal() { BeginGroup(true); }
		public static void BeginVertical() { BeginGroup(false); }
		public static void EndHorizontal() { EndGroup(); }
		public static void EndVertical() { EndGroup(); }

		static void BeginGroup(bool horizontal)
		{
			Group parent = Top;
			Vector2 p = Start(parent);
			measures.TryGetValue(counter, out Measure m);
			float w = parent.horizontal ? (horizontal ? m.used : m.cross) : parent.rect.width - (p.x - parent.rect.x);
			float h = parent.horizontal ? parent.rect.height : (horizontal ? m.cross : m.used);
			Push(new Rect(p.x, p.y, w, h), horizontal);
		}

		static void EndGroup()
		{
			if (stack.Count < 2) return;
			Group g = stack[stack.Count - 1];
			stack.RemoveAt(stack.Count - 1);
			Group parent = stack[stack.Count - 1];
			float along = g.horizontal == parent.horizontal ? g.pos : g.cross, across = g.horizontal == parent.horizontal ? g.cross : g.pos;
			parent.cross = Math.Max(parent.cross, across);
			Advance(parent, along);
		}

		// An area is a column of its own, as inside a window.
		internal static int BeginArea(Rect screenRect) { Push(screenRect, false); return stack.Count - 1; }
		internal static void EndArea(int index) { if (index < stack.Count) stack.RemoveRange(index, stack.Count - index); }

		public static void Label(string text, params GUILayoutOption[] options)
		{
			Group g = Top;
			GUI.Label(Next(Size(text, g.horizontal ? 0f : g.rect.width, options)), text);
		}
		public static bool Button(string text, params GUILayoutOption[] options) { return GUI.Button(Next(Size(text, 0f, options)), text); }
		public static string TextField(string text, params GUILayoutOption[] options) { return GUI.TextField(Next(Size("", 0f, options)), text); }

		public static Rect Window(int id, Rect screenRect, GUI.WindowFunction func, string text) { return GUI.Window(screenRect, func, id, text); }
	}
}
