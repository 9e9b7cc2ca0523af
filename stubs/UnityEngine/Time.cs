// Stand-in for the Unity engine (UnityEngine.dll): Time, advanced by the stand-in's player loop one frame at a time;
// realtimeSinceStartup follows the real clock.
using System.Diagnostics;

namespace UnityEngine
{
	public static class Time
	{
		static readonly Stopwatch s_Clock = Stopwatch.StartNew();

		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float smoothDeltaTime { get; private set; }
		public static int frameCount { get; private set; }
		public static float realtimeSinceStartup { get { return (float)s_Clock.Elapsed.TotalSeconds; } }

		internal static void NextFrame()
		{
			frameCount++;
			unscaledDeltaTime = StandInPlayer.FrameTime;
			deltaTime = unscaledDeltaTime;
			smoothDeltaTime = deltaTime;
			time += deltaTime;
		}
	}
}
