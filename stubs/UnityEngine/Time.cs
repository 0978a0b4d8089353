// Headless stand-in of the engine: game time, advanced by the frame loop by a fixed step.
namespace UnityEngine
{
	public static class Time
	{
		static float scale = 1f;
		internal static float levelLoadTime;
		static bool inFixed;
		static float frameDelta;
		public static float time { get; private set; }
		public static float fixedTime { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float realtimeSinceStartup { get { return unscaledTime; } }
		public static float deltaTime { get { return inFixed ? fixedDeltaTime : frameDelta; } }
		/// <summary>
		/// Not smoothed here: it equals the scaled frame step.
		/// </summary>
		public static float smoothDeltaTime { get { return frameDelta; } }
		public static float unscaledDeltaTime { get; private set; }
		public static float fixedDeltaTime = 0.02f;
		public static float maximumDeltaTime = 0.3333333f;
		public static int frameCount { get; private set; }
		public static float timeSinceLevelLoad { get { return time - levelLoadTime; } }
		public static float timeScale { get { return scale; } set { scale = value < 0f ? 0f : value; } }

		/// <summary>
		/// The step is not clamped to maximumDeltaTime, as Unity clamps deltaTime.
		/// </summary>
		internal static void Advance(float step)
		{
			frameCount++;
			unscaledDeltaTime = step;
			unscaledTime += step;
			frameDelta = step * scale;
			time += frameDelta;
		}
		internal static void BeginFixed() { inFixed = true; fixedTime += fixedDeltaTime; }
		internal static void EndFixed() { inFixed = false; }
		internal static void ResetState()
		{
			scale = 1f; time = fixedTime = unscaledTime = frameDelta = unscaledDeltaTime = levelLoadTime = 0f;
			frameCount = 0; fixedDeltaTime = 0.02f; inFixed = false;
		}
	}
}
