// Stand-in for the Unity engine: Time, read from the fixed-step frame clock of EngineHost.
namespace UnityEngine
{
	public static class Time
	{
		internal static double s_Time, s_Unscaled;

		public static float time { get { return (float)s_Time; } }
		public static float deltaTime { get; private set; }
		public static float timeScale { get; set; } = 1f;
		internal static int frameCount;

		internal static void Advance()
		{
			frameCount++;
			deltaTime = EngineHost.FrameTime * timeScale;
			s_Time += deltaTime;
			s_Unscaled += EngineHost.FrameTime;
		}

		internal static void Reset()
		{
			s_Time = s_Unscaled = 0;
			deltaTime = 0f;
			timeScale = 1f;
			frameCount = 0;
		}
	}
}
