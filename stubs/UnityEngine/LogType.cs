// Stand-in for the Unity engine (UnityEngine.dll): the kinds of log message.
namespace UnityEngine
{
	public enum LogType
	{
		Error,
		Assert,
		Warning,
		Log,
		Exception
	}
}
