// Headless stand-in of the engine: the player application; levels are the scenes that the host registered.
namespace UnityEngine
{
	public enum RuntimePlatform { OSXWebPlayer, WindowsWebPlayer, LinuxPlayer = 13 }

	public static class Application
	{
		public static int loadedLevel { get; internal set; } = -1;
		public static string loadedLevelName { get; internal set; } = "";
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		// A player, never the editor: always playing.
		public static bool isPlaying { get { return true; } }

		public static void LoadLevel(string name) { Engine.RequestLoad(name, false); }
		public static void LoadLevel(int index) { Engine.RequestLoad(Engine.SceneName(index) ?? "#" + index, false); }
		public static void LoadLevelAdditive(string name) { Engine.RequestLoad(name, true); }
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }

		internal static void ResetState() { loadedLevel = -1; loadedLevelName = ""; }
	}
}
