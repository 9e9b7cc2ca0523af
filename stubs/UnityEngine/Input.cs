// Stand-in for the Unity engine (UnityEngine.dll): Input of a player with no touch screen, mouse or keys pressed.
namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { None = 0, Escape = 27, Home = 278 }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		static readonly Touch[] s_NoTouches = new Touch[0];

		public static Touch[] touches { get { return s_NoTouches; } }
		public static int touchCount { get { return 0; } }
		public static bool multiTouchEnabled { get; set; } = true;
		public static Vector3 mousePosition { get { return new Vector3(0f, 0f, 0f); } }

		public static Touch GetTouch(int index) { return s_NoTouches[index]; }
		public static bool GetKeyDown(KeyCode key) { return false; }
		public static bool GetKeyUp(string name) { return false; }
	}
}
