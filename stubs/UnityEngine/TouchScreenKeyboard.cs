// Headless stand-in of the engine: the on-screen keyboard; the host types its text.
namespace UnityEngine
{
	public enum TouchScreenKeyboardType { Default }

	public class TouchScreenKeyboard
	{
		/// <summary>The keyboard open now, if any: the host types into it.</summary>
		public static TouchScreenKeyboard current;
		public string text;
		public bool active, done, wasCanceled;
		public static bool hideInput;

		public static TouchScreenKeyboard Open(string text) { return Open(text, TouchScreenKeyboardType.Default); }
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType type) { return Open(text, type, true, false, false); }
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType type, bool autocorrection, bool multiline, bool secure)
		{
			return current = new TouchScreenKeyboard { text = text ?? "", active = true };
		}

		/// <summary>The host's side: types the text and closes the keyboard as done.</summary>
		public void Type(string typed) { text = typed; done = true; active = false; if (current == this) current = null; }
	}
}
