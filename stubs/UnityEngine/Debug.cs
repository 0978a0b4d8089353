// Headless stand-in of the engine: logging, printed through the log that the host sets.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { Engine.log(message == null ? "Null" : message.ToString()); }
		public static void LogError(object message) { Log("Error: " + message); }
		public static void LogException(Exception e) { Log("Exception: " + e); }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}
}
