// Stands in for the Unity engine (UnityEngine.Time): the engine's frame clock. Each frame run by
// Player.RunFrames lasts Player.FrameTime unscaled seconds; the clock is the engine's own, not the wall's,
// so realtimeSinceStartup is the unscaled time of the frames run so far.
namespace UnityEngine
{
	public static class Time
	{
		internal static double s_Time, s_Unscaled;
		static float s_TimeScale = 1f;

		public static float time { get { return (float)s_Time; } }
		public static float deltaTime { get; private set; }
		public static float unscaledTime { get { return (float)s_Unscaled; } }
		public static float unscaledDeltaTime { get; private set; }
		public static float realtimeSinceStartup { get { return (float)s_Unscaled; } }
		public static int frameCount { get; private set; }
		public static float timeScale
		{
			get { return s_TimeScale; }
			set { if (value < 0f) { Debug.LogError("Time.timeScale is out of range. Needs to be between 0 and 100."); return; } s_TimeScale = value; }
		}

		internal static void BeginFrame(float frameTime)
		{
			frameCount++;
			unscaledDeltaTime = frameTime;
			deltaTime = frameTime * s_TimeScale;
			s_Unscaled += frameTime;
			s_Time += deltaTime;
		}

		internal static void ResetAll()
		{
			s_Time = 0; s_Unscaled = 0; s_TimeScale = 1f;
			deltaTime = 0f; unscaledDeltaTime = 0f; frameCount = 0;
		}
	}
}
