// Stand-in for the Unity engine (UnityEngine): Time, advanced by Host.Frame.
namespace UnityEngine
{
	public static class Time
	{
		static float sDeltaTime;
		internal static bool sInFixedStep;

		public static float time;
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
		public static float unscaledDeltaTime;
		public static float realtimeSinceStartup;
		public static int frameCount;

		// FixedUpdate の中では fixedDeltaTime (Unity と同じ)
		public static float deltaTime { get { return sInFixedStep ? fixedDeltaTime : sDeltaTime; } }

		internal static void Advance(float dt)
		{
			unscaledDeltaTime = dt;
			sDeltaTime = dt * timeScale;
			time += sDeltaTime;
			// realtimeSinceStartup moves only by the step passed in here, whereas in Unity it
			// follows the real clock and keeps running between frames.
			realtimeSinceStartup += dt;
			frameCount++;
		}

		internal static void Reset()
		{
			sDeltaTime = unscaledDeltaTime = time = realtimeSinceStartup = 0f;
			timeScale = 1f;
			fixedDeltaTime = 0.02f;
			frameCount = 0;
			sInFixedStep = false;
		}
	}
}
