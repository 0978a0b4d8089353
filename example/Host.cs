using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// The host's part of the player: starts a scene and carries out typed commands, one a line.
/// GUI coordinates have their origin at the top left, as OnGUI has them.
/// </summary>
public static class Host
{
	public const string TitleScene = "_menuTitleScreen";
	static readonly StringBuilder output = new StringBuilder();

	/// <summary>Starts afresh at the scene named, or at the title scene.</summary>
	public static string Start(string scene = null)
	{
		output.Clear();
		Engine.Reset();
		Engine.log = line => output.AppendLine(line);
		Scenes.RegisterAll();
		Application.LoadLevel(scene ?? TitleScene);
		Engine.Step(5);
		return Flush();
	}

	static string Flush() { string s = output.ToString(); output.Clear(); return s; }
	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
	static void MouseTo(string x, string y) { Input.SetMousePosition(F(x), Screen.height - F(y)); }

	/// <summary>Carries out one command and returns what it printed; null after quit.</summary>
	public static string Run(string line)
	{
		string[] p = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (p.Length == 0) return "";
		switch (p[0])
		{
			case "quit": return null;
			case "screen": output.Append(ScreenText()); break;
			case "click": MouseTo(p[1], p[2]); Engine.Frame(); Input.SetMouseButton(0, true); Engine.Frame(); Input.SetMouseButton(0, false); Engine.Step(2); break;
			case "press": MouseTo(p[1], p[2]); Input.SetMouseButton(0, true); Engine.Frame(); break;
			case "drag": MouseTo(p[1], p[2]); Engine.Frame(); break;
			case "release": MouseTo(p[1], p[2]); Input.SetMouseButton(0, false); Engine.Frame(); break;
			case "key":
				KeyCode k;
				if (!Enum.TryParse(p[1], true, out k)) { output.AppendLine("unknown key " + p[1]); break; }
				Input.SetKey(k, true); Engine.Frame(); Input.SetKey(k, false); Engine.Frame();
				break;
			case "type":
				string text = line.Trim().Substring(4).Trim();
				if (TouchScreenKeyboard.current != null) TouchScreenKeyboard.current.Type(text); else GUI.TypeText(text);
				Engine.Step(2);
				break;
			case "scroll": Input.SetScrollWheel(F(p[1])); Engine.Frame(); break;
			case "tilt": Input.acceleration = new Vector3(F(p[1]), F(p[2]), F(p[3])); Engine.Frame(); break;
			case "wait": Engine.Step(p.Length > 1 ? int.Parse(p[1]) : 1); break;
			default: output.AppendLine("commands: screen, click X Y, press X Y, drag X Y, release X Y, key NAME, type TEXT, tilt X Y Z, scroll N, wait N, quit"); break;
		}
		return Flush();
	}

	/// <summary>What the last frame showed: the OnGUI drawings and the visible GUI elements, with rects in pixels.</summary>
	public static string ScreenText()
	{
		var sb = new StringBuilder();
		sb.AppendLine("scene " + Application.loadedLevelName + ", time " + Time.time.ToString("0.00", CultureInfo.InvariantCulture));
		foreach (var r in GUIRecorder.Last) sb.AppendLine(r.ToString());
		if (TouchScreenKeyboard.current != null) sb.AppendLine("Keyboard open \"" + TouchScreenKeyboard.current.text + "\" (type TEXT to enter)");
		foreach (GUIElement e in GUIElement.AllVisible())
		{
			if (e is GUITexture gt && gt.color.a <= 0f) continue;
			Rect r = e.GetScreenRect();
			string what = e is GUIText t ? "GUIText \"" + t.text + "\"" : "GUITexture " + (((GUITexture)e).texture ? ((GUITexture)e).texture.name : "none");
			sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "{0} ({1:0},{2:0} {3:0}x{4:0})", what, r.x, Screen.height - r.yMax, r.width, r.height));
		}
		return sb.ToString();
	}
}
