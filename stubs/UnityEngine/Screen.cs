// Headless stand-in of the engine: the screen size, which the host sets.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width = 960;
		public static int height = 640;
	}
}
