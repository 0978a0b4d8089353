// Headless stand-in of the engine: the player application; levels are the scenes that the host registered.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, OSXWebPlayer, OSXDashboardPlayer, WindowsWebPlayer, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

	public static class Application
	{
		/// <summary>The URLs that OpenURL was asked to open, oldest first.</summary>
		public static readonly List<string> openedURLs = new List<string>();
		public static int loadedLevel { get; internal set; } = -1;
		public static string loadedLevelName { get; internal set; } = "";
		public static int levelCount { get { return Engine.SceneCount; } }
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static bool isEditor { get { return false; } }
		public static bool isLoadingLevel { get { return false; } }
		public static bool runInBackground;
		public static int targetFrameRate = -1;
		public static bool quitRequested { get; private set; }
		public static string persistentDataPath { get { return PlayerPrefs.Folder; } }

		public static void LoadLevel(string name) { Engine.RequestLoad(name, false); }
		public static void LoadLevel(int index) { Engine.RequestLoad(Engine.SceneName(index) ?? "#" + index, false); }
		public static void LoadLevelAdditive(string name) { Engine.RequestLoad(name, true); }
		public static void LoadLevelAdditive(int index) { Engine.RequestLoad(Engine.SceneName(index) ?? "#" + index, true); }
		public static void OpenURL(string url) { openedURLs.Add(url); Debug.Log("OpenURL: " + url); }
		public static void Quit() { quitRequested = true; }

		internal static void ResetState() { openedURLs.Clear(); loadedLevel = -1; loadedLevelName = ""; quitRequested = false; }
	}
}
