// Stand-in for the Unity engine (UnityEngine.dll): small engine enums and constants the scripts name.
namespace UnityEngine
{
	/// <summary>Whether SendMessage/BroadcastMessage complain when no component has the method.</summary>
	public enum SendMessageOptions
	{
		RequireReceiver = 0,
		DontRequireReceiver = 1
	}
}
