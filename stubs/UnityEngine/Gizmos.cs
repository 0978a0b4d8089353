// Part of the headless stand-in of the engine: editor gizmos, which draw nothing here.
namespace UnityEngine
{
	public static class Gizmos
	{
		public static void DrawIcon(Vector3 center, string name) { }
	}
}
