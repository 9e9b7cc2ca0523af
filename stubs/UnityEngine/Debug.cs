// Stand-in for the Unity engine (UnityEngine.dll): Debug writes each message to the console, one line each.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		static void Write(string level, object message)
		{
			string text = (message == null ? "Null" : message.ToString()).Replace("\r", " ").Replace("\n", " ");
			Console.Out.WriteLine(level + text);
		}

		public static void Log(object message) { Write("", message); }
		public static void LogWarning(object message) { Write("Warning: ", message); }
		public static void LogError(object message) { Write("Error: ", message); }
		// an exception the player loop caught in a script
		internal static void LogException(Exception exception) { Write("Exception: ", exception); }

		// no screen to draw on
		public static void DrawLine(Vector3 start, Vector3 end) { }
	}
}
