// Stand-in for UnityEngine (Unity engine): Time. Frames of 1/60 s, no wall clock (the Runner advances it).
using UnityEngine.StandIn;

namespace UnityEngine
{
	public static class Time
	{
		internal const float Frame = 1f / 60f;

		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float time { get { return (float)Runner.time; } }
		public static float unscaledTime { get { return (float)Runner.unscaledTime; } }
		public static float realtimeSinceStartup { get { return (float)Runner.unscaledTime; } }
		public static float timeSinceLevelLoad { get { return time - levelLoadTime; } }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get; private set; }

		internal static float levelLoadTime;

		internal static void Reset()
		{
			deltaTime = unscaledDeltaTime = levelLoadTime = 0f;
			timeScale = 1f;
			fixedDeltaTime = 0.02f;
			frameCount = 0;
		}

		internal static void Advance()
		{
			frameCount++;
			unscaledDeltaTime = Frame;
			deltaTime = Frame * timeScale;
		}
	}
}
