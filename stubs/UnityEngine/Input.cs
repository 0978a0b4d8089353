// Headless stand-in of the engine: input, which the host sets before each frame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum TouchPhase { }
	public enum DeviceOrientation { }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position, deltaPosition;
		public float deltaTime;
		public int tapCount;
		public TouchPhase phase;
	}

	public static class Input
	{
		static readonly bool[] mouseNow = new bool[3], mousePrev = new bool[3];
		static readonly HashSet<KeyCode> keysNow = new HashSet<KeyCode>(), keysPrev = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> keysSet = new HashSet<KeyCode>();
		static readonly bool[] mouseSet = new bool[3];
		static Vector3 mouseSetPos, mousePrevPos;
		static float scrollSet, scrollNow;
		static Touch[] touchList = new Touch[0];

		public static Vector3 mousePosition { get; private set; }
		public static Vector3 acceleration { get; set; }
		public static int touchCount { get { return touchList.Length; } }
		public static Touch GetTouch(int i) { return touchList[i]; }

		// The host's side: what the player does before the next frame.
		public static void SetMousePosition(float x, float y) { mouseSetPos = new Vector3(x, y, 0f); }
		public static void SetMouseButton(int button, bool down) { mouseSet[button] = down; }
		public static void SetKey(KeyCode key, bool down) { if (down) keysSet.Add(key); else keysSet.Remove(key); }
		/// <summary>A turn of the mouse wheel, read as the "Mouse ScrollWheel" axis in the next frame only.</summary>
		public static void SetScrollWheel(float delta) { scrollSet = delta; }

		internal static void BeginFrame()
		{
			Array.Copy(mouseNow, mousePrev, 3);
			Array.Copy(mouseSet, mouseNow, 3);
			keysPrev.Clear(); keysPrev.UnionWith(keysNow);
			keysNow.Clear(); keysNow.UnionWith(keysSet);
			mousePrevPos = mousePosition;
			mousePosition = mouseSetPos;
			scrollNow = scrollSet; scrollSet = 0f;
		}
		internal static void ResetState()
		{
			Array.Clear(mouseNow, 0, 3); Array.Clear(mousePrev, 0, 3); Array.Clear(mouseSet, 0, 3);
			keysNow.Clear(); keysPrev.Clear(); keysSet.Clear();
			mouseSetPos = mousePrevPos = Vector3.zero; mousePosition = Vector3.zero;
			touchList = new Touch[0]; acceleration = Vector3.zero; scrollSet = scrollNow = 0f;
		}

		public static bool GetMouseButton(int b) { return mouseNow[b]; }
		public static bool GetMouseButtonDown(int b) { return mouseNow[b] && !mousePrev[b]; }
		public static bool GetMouseButtonUp(int b) { return !mouseNow[b] && mousePrev[b]; }
		public static bool GetKey(KeyCode k) { return keysNow.Contains(k); }
		public static bool GetKeyDown(KeyCode k) { return keysNow.Contains(k) && !keysPrev.Contains(k); }
		public static bool GetKeyUp(KeyCode k) { return !keysNow.Contains(k) && keysPrev.Contains(k); }
		public static bool GetKeyUp(string k) { return GetKeyUp(KeyFor(k)); }
		public static bool anyKeyDown { get { return keysNow.Except(keysPrev).Any() || Enumerable.Range(0, 3).Any(GetMouseButtonDown); } }
		public static void ResetInputAxes() { keysSet.Clear(); keysNow.Clear(); Array.Clear(mouseSet, 0, 3); Array.Clear(mouseNow, 0, 3); }

		static KeyCode KeyFor(string name)
		{
			switch (name.ToLowerInvariant())
			{
				case "space": return KeyCode.Space;
				case "up": return KeyCode.UpArrow;
				case "down": return KeyCode.DownArrow;
				case "left": return KeyCode.LeftArrow;
				case "right": return KeyCode.RightArrow;
				case "escape": return KeyCode.Escape;
				case "return": case "enter": return KeyCode.Return;
				case "+": return KeyCode.Plus;
				case "-": return KeyCode.Minus;
			}
			// An unknown key name gives KeyCode.None, so GetKeyUp is false, where Unity throws an
			// ArgumentException.
			return Enum.TryParse(name, true, out KeyCode k) ? k : KeyCode.None;
		}

		// The buttons of the default input settings: Fire1 is the left mouse button or left Ctrl, Jump is space;
		// and the project's own: View1..View10 are the number keys 1..9 and 0.
		static bool Button(string name, Func<KeyCode, bool> key, Func<int, bool> mouse)
		{
			switch (name)
			{
				case "Fire1": return mouse(0) || key(KeyCode.LeftControl);
				case "Fire2": return mouse(1) || key(KeyCode.LeftAlt);
				case "Fire3": return mouse(2) || key(KeyCode.LeftCommand);
				case "Jump": return key(KeyCode.Space);
				// A button name not listed gives false here, where Unity throws an
				// ArgumentException for a button that is not set up.
				default: return name.StartsWith("View") && int.TryParse(name.Substring(4), out int n) && n >= 1 && n <= 10 && key(KeyCode.Alpha0 + n % 10);
			}
		}
		public static bool GetButton(string name) { return Button(name, GetKey, GetMouseButton); }
		public static bool GetButtonDown(string name) { return Button(name, GetKeyDown, GetMouseButtonDown); }
		public static bool GetButtonUp(string name) { return Button(name, GetKeyUp, GetMouseButtonUp); }

		public static float GetAxis(string name)
		{
			switch (name)
			{
				// Arrows and WASD give -1, 0 or 1 at once here, with none of the gravity and
				// sensitivity smoothing Unity applies to these axes.
				case "Horizontal": return (GetKey(KeyCode.RightArrow) || GetKey(KeyCode.D) ? 1f : 0f) - (GetKey(KeyCode.LeftArrow) || GetKey(KeyCode.A) ? 1f : 0f);
				case "Vertical": return (GetKey(KeyCode.UpArrow) || GetKey(KeyCode.W) ? 1f : 0f) - (GetKey(KeyCode.DownArrow) || GetKey(KeyCode.S) ? 1f : 0f);
				case "Mouse X": return (mousePosition.x - mousePrevPos.x) * 0.1f;
				case "Mouse Y": return (mousePosition.y - mousePrevPos.y) * 0.1f;
				case "Mouse ScrollWheel": return scrollNow;
				// An axis name not listed gives 0 here, whereas Unity throws an ArgumentException
				// for an axis that is not set up.
				default: return 0f;
			}
		}
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32, Plus = 43, Minus = 45,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127, KeypadMinus = 269, KeypadPlus = 270, KeypadEnter = 271,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, F1 = 282,
		RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306, RightAlt = 307, LeftAlt = 308, LeftCommand = 310,
		Mouse0 = 323, Mouse1, Mouse2
	}
}
