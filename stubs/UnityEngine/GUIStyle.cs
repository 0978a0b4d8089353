// Headless stand-in of the engine: GUI styles and skins, which only hold their settings.
using System;
using System.Linq;

namespace UnityEngine
{
	[Serializable]
	public class GUIStyleState
	{
		public Color textColor = Color.black;
	}

	[Serializable]
	public class GUIStyle
	{
		static GUIStyle noneStyle;
		public string name = "";
		public GUIStyleState normal = new GUIStyleState();

		public GUIStyle() { }
		public GUIStyle(GUIStyle other)
		{
			if (other == null) return;
			name = other.name;
			normal = new GUIStyleState { textColor = other.normal == null ? Color.black : other.normal.textColor };
		}

		public static implicit operator GUIStyle(string styleName) { return GUI.skin.GetStyle(styleName); }
		public static GUIStyle none { get { return noneStyle ?? (noneStyle = new GUIStyle { name = "none" }); } }
	}

	public class GUISkin : Object
	{
		public GUIStyle box = new GUIStyle { name = "box" }, label = new GUIStyle { name = "label" }, button = new GUIStyle { name = "button" };
		public GUIStyle toggle = new GUIStyle { name = "toggle" }, textField = new GUIStyle { name = "textfield" }, window = new GUIStyle { name = "window" };
		public GUIStyle horizontalSlider = new GUIStyle { name = "horizontalslider" }, horizontalSliderThumb = new GUIStyle { name = "horizontalsliderthumb" };
		public GUIStyle[] customStyles = new GUIStyle[0];

		// The built-in style of that name ("button", "label"...) or the custom style so named (case-insensitive), else GUIStyle.none.
		public GUIStyle GetStyle(string styleName)
		{
			var builtIn = new[] { "box", "label", "button", "toggle", "textfield", "window", "horizontalslider", "horizontalsliderthumb" };
			int i = Array.IndexOf(builtIn, (styleName ?? "").ToLowerInvariant());
			GUIStyle s = i >= 0 ? new[] { box, label, button, toggle, textField, window, horizontalSlider, horizontalSliderThumb }[i] : null;
			// A name found nowhere gives GUIStyle.none here with no message, whereas Unity logs a
			// warning that it cannot find the style before returning it.
			return s ?? (customStyles ?? new GUIStyle[0]).FirstOrDefault(c => c != null && string.Equals(c.name, styleName, StringComparison.OrdinalIgnoreCase)) ?? GUIStyle.none;
		}
	}
}
