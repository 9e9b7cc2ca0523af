// Stand-in for the Unity engine (UnityEngine.dll): UnityException, the engine's exception type.
using System;

namespace UnityEngine
{
	public class UnityException : Exception
	{
	}
}
