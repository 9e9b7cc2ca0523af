// Stand-in for the Unity engine (UnityEngine.dll): the immediate-mode GUI (GUI, GUILayout, GUIStyle, GUIContent,
// GUISkin, Event) that OnGUI methods call. Nothing is drawn and no control takes input or focus here.
namespace UnityEngine
{
	public class GUIContent
	{
		public string text;

		public GUIContent(string text) { this.text = text; }
	}

	public class GUIStyleState
	{
		public Color textColor = Color.black;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public int fontSize;

		/// <summary>Height of the content's lines, from the font size (the default font's when 0).</summary>
		public float CalcHeight(GUIContent content, float width)
		{
			int lines = content == null || content.text == null ? 1 : content.text.Split('\n').Length;
			return lines * ((fontSize > 0 ? fontSize : 13) + 3f);
		}
	}

	public sealed class GUISkin
	{
		public GUIStyle box = new GUIStyle();
		public GUIStyle label = new GUIStyle();
	}

	public class GUI
	{
		static readonly GUISkin s_Skin = new GUISkin();

		public static GUISkin skin { get { return s_Skin; } }

		public static void Label(Rect position, string text, GUIStyle style) { }

		public static void SetNextControlName(string name) { }

		/// <summary>The name of the control with keyboard focus: none has it here.</summary>
		public static string GetNameOfFocusedControl() { return ""; }
	}

	public class GUILayout
	{
		public static void BeginArea(Rect screenRect, GUIStyle style) { }
		public static void EndArea() { }
		public static void BeginVertical() { }
		public static void EndVertical() { }
		public static Vector2 BeginScrollView(Vector2 scrollPosition) { return scrollPosition; }
		public static void EndScrollView() { }
		public static void Label(GUIContent content) { }
		/// <summary>The field's text; nobody types here, so it comes back as it went in.</summary>
		public static string TextField(string text) { return text; }
		/// <summary>Whether the button was clicked: nobody clicks here.</summary>
		public static bool Button(string text) { return false; }
	}

	/// <summary>A GUI event; Event.current is the one OnGUI is handling, none outside OnGUI.</summary>
	public sealed class Event
	{
		public KeyCode keyCode;

		public static Event current { get; internal set; }

		/// <summary>A key event for a key named as in "return", "a", "escape".</summary>
		public static Event KeyboardEvent(string key)
		{
			Event e = new Event();
			switch (key.ToLowerInvariant())
			{
				case "return": e.keyCode = (KeyCode)13; break;
				case "escape": e.keyCode = KeyCode.Escape; break;
				default: if (key.Length == 1) e.keyCode = (KeyCode)char.ToLowerInvariant(key[0]); break;
			}
			return e;
		}

		public override bool Equals(object obj)
		{
			Event o = obj as Event;
			return o != null && o.keyCode == keyCode;
		}

		public override int GetHashCode() { return (int)keyCode; }
	}
}
