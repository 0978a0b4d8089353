// Headless stand-in of the engine: the immediate-mode GUI; it records what is drawn and answers clicks, drags and typing.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Only these event types occur here. Unity also has MouseMove, KeyUp, ScrollWheel and others,
	/// and the numbers kept here match Unity's.
	/// </summary>
	public enum EventType { MouseDown = 0, MouseUp = 1, MouseDrag = 3, KeyDown = 4, Repaint = 7, Layout = 8, Used = 12 }
	public enum ScaleMode { StretchToFill }

	public sealed class Event
	{
		// The event that OnGUI is handling; mousePosition is in screen GUI coordinates (top-left origin), before GUI.matrix and groups.
		public static Event current;
		public EventType type;
		/// <summary>
		/// Unity gives this position already in the current group's and matrix's coordinates.
		/// Scripts here that read it inside a group see screen coordinates.
		/// </summary>
		public Vector2 mousePosition;
		public KeyCode keyCode;
		public void Use() { type = EventType.Used; }
	}

	/// <summary>One thing drawn by OnGUI: kind ("Label", "Button", "Box", "Texture", "Toggle", "Slider", "TextField", "Window", "Group"), its text or texture name, its rect in screen pixels (top-left origin).</summary>
	public struct GUIDrawRecord
	{
		public string kind, text;
		public Rect rect;
		public Color color;
		public bool enabled;
		public int depth;
		public override string ToString()
		{
			CultureInfo c = CultureInfo.InvariantCulture;
			string s = kind + " \"" + text + "\" (" + rect.x.ToString("0.#", c) + "," + rect.y.ToString("0.#", c) + " " + rect.width.ToString("0.#", c) + "x" + rect.height.ToString("0.#", c) + ")";
			if (!enabled) s += " disabled";
			if (color.a < 1f) s += " alpha=" + color.a.ToString("0.##", c);
			return s;
		}
	}

	public static class GUIRecorder
	{
		internal static List<GUIDrawRecord> last = new List<GUIDrawRecord>();
		/// <summary>What the Repaint event of the last frame drew, back to front (higher GUI.depth first, then call order).</summary>
		public static IReadOnlyList<GUIDrawRecord> Last { get { return last; } }
	}

	public static class GUI
	{
		public delegate void WindowFunction(int id);
		struct Group { public Vector2 offset; public Rect clip; }

		static readonly List<Group> groups = new List<Group>();
		static List<GUIDrawRecord> drawing = new List<GUIDrawRecord>();
		static GUISkin defaultSkin, currentSkin;
		static string focusedField, sliderHot, pendingText = "";
		static Vector2 lastMouse;

		public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
		public static Color color = Color.white, backgroundColor = Color.white, contentColor = Color.white;
		public static bool enabled = true, changed;
		public static int depth;
		public static GUISkin skin
		{
			get { return currentSkin ?? (currentSkin = defaultSkin ?? (defaultSkin = new GUISkin { name = "Default" })); }
			set { currentSkin = value; }
		}

		/// <summary>The host's keyboard: appends text to the focused text field on the next event.</summary>
		public static void TypeText(string text) { pendingText += text; }

		internal static void ResetState()
		{
			GUIRecorder.last = new List<GUIDrawRecord>();
			focusedField = sliderHot = null; pendingText = ""; lastMouse = Vector2.zero; Event.current = null;
			GUILayout.ResetState();
		}

		internal static void RunEvents(Action<bool> callOnGUI)
		{
			var mouse = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
			bool moved = mouse != lastMouse;
			lastMouse = mouse;
			var events = new List<KeyValuePair<EventType, KeyCode>>();
			if (Input.GetMouseButtonDown(0)) events.Add(new KeyValuePair<EventType, KeyCode>(EventType.MouseDown, KeyCode.None));
			else if (Input.GetMouseButton(0) && moved) events.Add(new KeyValuePair<EventType, KeyCode>(EventType.MouseDrag, KeyCode.None));
			if (Input.GetMouseButtonUp(0)) events.Add(new KeyValuePair<EventType, KeyCode>(EventType.MouseUp, KeyCode.None));
			foreach (KeyCode k in Enum.GetValues(typeof(KeyCode)))
				if (k != KeyCode.None && Input.GetKeyDown(k)) events.Add(new KeyValuePair<EventType, KeyCode>(EventType.KeyDown, k));
			drawing = new List<GUIDrawRecord>();
			Run(EventType.Layout, KeyCode.None, mouse, callOnGUI);
			foreach (var e in events) Run(e.Key, e.Value, mouse, callOnGUI);
			Run(EventType.Repaint, KeyCode.None, mouse, callOnGUI);
			GUIRecorder.last = drawing.OrderByDescending(d => d.depth).ToList();
			Event.current = null;
			pendingText = "";
			if (!Input.GetMouseButton(0)) sliderHot = null;
		}

		static void Run(EventType type, KeyCode key, Vector2 mouse, Action<bool> callOnGUI)
		{
			Event.current = new Event { type = type, keyCode = key, mousePosition = mouse };
			GUILayout.BeginEvent();
			callOnGUI(type == EventType.Layout);
		}

		// Each script's OnGUI starts from the default state, as in Unity.
		internal static void BeginScript()
		{
			matrix = Matrix4x4.identity;
			color = backgroundColor = contentColor = Color.white;
			enabled = true; changed = false; depth = 0; currentSkin = null;
			groups.Clear();
			GUILayout.BeginScript();
		}

		static EventType Type { get { return Event.current == null ? EventType.Repaint : Event.current.type; } }

		// The mouse in the coordinates of the current group; false when it is outside the group's clip.
		static bool Mouse(out Vector2 p)
		{
			p = Event.current == null ? Vector2.zero : (Vector2)matrix.inverse.MultiplyPoint3x4(Event.current.mousePosition);
			if (groups.Count == 0) return true;
			Group g = groups[groups.Count - 1];
			bool inside = g.clip.Contains(p);
			p -= g.offset;
			return inside;
		}
		static bool Hit(Rect r) { return Mouse(out Vector2 p) && r.Contains(p); }

		// The rect in screen pixels: offset and clipped by the groups, then through the matrix (bounding box of the corners).
		static bool ToScreen(Rect r, out Rect s)
		{
			s = r;
			if (groups.Count > 0)
			{
				Group g = groups[groups.Count - 1];
				r.x += g.offset.x; r.y += g.offset.y;
				r = Rect.MinMaxRect(Math.Max(r.xMin, g.clip.xMin), Math.Max(r.yMin, g.clip.yMin), Math.Min(r.xMax, g.clip.xMax), Math.Min(r.yMax, g.clip.yMax));
				if (r.width < 0f || r.height < 0f) return false;
			}
			Matrix4x4 m = matrix;
			Vector3 a = m.MultiplyPoint3x4(new Vector3(r.xMin, r.yMin, 0f)), b = m.MultiplyPoint3x4(new Vector3(r.xMax, r.yMin, 0f));
			Vector3 c = m.MultiplyPoint3x4(new Vector3(r.xMin, r.yMax, 0f)), d = m.MultiplyPoint3x4(new Vector3(r.xMax, r.yMax, 0f));
			s = Rect.MinMaxRect(Math.Min(Math.Min(a.x, b.x), Math.Min(c.x, d.x)), Math.Min(Math.Min(a.y, b.y), Math.Min(c.y, d.y)),
				Math.Max(Math.Max(a.x, b.x), Math.Max(c.x, d.x)), Math.Max(Math.Max(a.y, b.y), Math.Max(c.y, d.y)));
			return true;
		}
		static string Key(string kind, Rect r) { ToScreen(r, out Rect s); return kind + s; }

		static void Record(string kind, string text, Rect r)
		{
			if (Type != EventType.Repaint || !ToScreen(r, out Rect s)) return;
			if (s.xMax < 0f || s.yMax < 0f || s.xMin > Screen.width || s.yMin > Screen.height) return;
			drawing.Add(new GUIDrawRecord { kind = kind, text = text ?? "", rect = s, color = color, enabled = enabled, depth = depth });
		}
		static string Name(Texture t) { return t == null ? "" : t.name; }

		// A click: the mouse is released inside the rect; the event is used, so one control takes it.
		static bool Clicked(Rect r)
		{
			// Any release inside the rect counts. Unity's controls also need the press to have
			// begun on the same control.
			if (!enabled || Type != EventType.MouseUp || !Hit(r)) return false;
			Event.current.Use();
			changed = true;
			return true;
		}

		public static void Label(Rect position, string text) { Record("Label", text, position); }
		/// <summary>
		/// The style is ignored, as in every overload here; Unity draws and sizes the control with
		/// it.
		/// </summary>
		public static void Label(Rect position, string text, GUIStyle style) { Record("Label", text, position); }
		public static void Box(Rect position, string text) { Record("Box", text, position); }
		public static void Box(Rect position, string text, GUIStyle style) { Record("Box", text, position); }
		public static void Box(Rect position, Texture image, GUIStyle style) { Record("Box", Name(image), position); }

		public static void DrawTexture(Rect position, Texture image) { DrawTexture(position, image, ScaleMode.StretchToFill, true, 0f); }
		/// <summary>
		/// scaleMode, alphaBlend and imageAspect are ignored; only StretchToFill exists, while
		/// Unity also has ScaleAndCrop and ScaleToFit.
		/// </summary>
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect)
		{
			if (image != null) Record("Texture", image.name, position);
		}

		public static bool Button(Rect position, string text) { return DoButton(position, text); }
		public static bool Button(Rect position, string text, GUIStyle style) { return DoButton(position, text); }
		public static bool Button(Rect position, Texture image) { return DoButton(position, Name(image)); }
		public static bool Button(Rect position, Texture image, GUIStyle style) { return DoButton(position, Name(image)); }
		static bool DoButton(Rect r, string text)
		{
			Record("Button", text, r);
			return Clicked(r);
		}

		public static bool Toggle(Rect position, bool value, string text)
		{
			if (Clicked(position)) value = !value;
			Record("Toggle", (value ? "[x] " : "[ ] ") + text, position);
			return value;
		}

		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue) { return HorizontalSlider(position, value, leftValue, rightValue, null, null); }
		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue, GUIStyle slider, GUIStyle thumb)
		{
			string key = Key("Slider", position);
			EventType t = Type;
			if (enabled && (t == EventType.MouseDown && Hit(position) || t == EventType.MouseDrag && (sliderHot == key || Hit(position))))
			{
				sliderHot = key;
				Mouse(out Vector2 p);
				value = leftValue + (rightValue - leftValue) * Mathf.Clamp01((p.x - position.x) / position.width);
				changed = true;
				Event.current.Use();
			}
			Record("Slider", value.ToString("0.###", CultureInfo.InvariantCulture), position);
			return value;
		}

		// A single-line text field: a press inside focuses it, a press elsewhere unfocuses it; the host's typed text and Backspace edit the focused one.
		internal static string TextField(Rect position, string text)
		{
			text = text ?? "";
			string key = Key("TextField", position);
			EventType t = Type;
			if (enabled && t == EventType.MouseDown) { if (Hit(position)) { focusedField = key; Event.current.Use(); } else if (focusedField == key) focusedField = null; }
			if (enabled && focusedField == key && t != EventType.Layout)
			{
				if (t == EventType.KeyDown && Event.current.keyCode == KeyCode.Backspace && text.Length > 0) { text = text.Substring(0, text.Length - 1); changed = true; Event.current.Use(); }
				if (pendingText.Length > 0) { text += pendingText; pendingText = ""; changed = true; }
			}
			Record("TextField", text, position);
			return text;
		}

		/// <summary>
		/// Empty in this stub; in Unity the name lets GUI.FocusControl and
		/// GUI.GetNameOfFocusedControl find the next control.
		/// </summary>
		public static void SetNextControlName(string name) { }
		/// <summary>
		/// Unity's UnfocusWindow takes focus from windows; this stub clears the focused text field
		/// instead.
		/// </summary>
		public static void UnfocusWindow() { focusedField = null; }

		public static void BeginGroup(Rect position, string text) { BeginGroup(position, text, GUIStyle.none); }
		public static void BeginGroup(Rect position, GUIStyle style) { BeginGroup(position, "", style); }
		static void BeginGroup(Rect position, string text, GUIStyle style)
		{
			if (style != null && style != GUIStyle.none || !string.IsNullOrEmpty(text)) Record("Group", text, position);
			Group g = groups.Count > 0 ? groups[groups.Count - 1] : new Group { clip = new Rect(-1e7f, -1e7f, 2e7f, 2e7f) };
			Rect r = new Rect(position.x + g.offset.x, position.y + g.offset.y, position.width, position.height);
			groups.Add(new Group
			{
				offset = r.position,
				clip = Rect.MinMaxRect(Math.Max(r.xMin, g.clip.xMin), Math.Max(r.yMin, g.clip.yMin), Math.Min(r.xMax, g.clip.xMax), Math.Min(r.yMax, g.clip.yMax))
			});
		}
		public static void EndGroup() { if (groups.Count > 0) groups.RemoveAt(groups.Count - 1); }

		internal static Rect Window(Rect clientRect, WindowFunction func, int id, string title)
		{
			// The window is drawn in place at the current depth, whereas Unity's windows float
			// above normal controls and can be dragged.
			Record("Window", title, clientRect);
			BeginGroup(clientRect, "", GUIStyle.none);
			int n = groups.Count;
			int area = GUILayout.BeginArea(new Rect(6f, 20f, clientRect.width - 12f, clientRect.height - 26f));
			try { func(id); }
			finally
			{
				GUILayout.EndArea(area);
				while (groups.Count >= n) EndGroup();
			}
			return clientRect;
		}
	}
}
