// Stand-in for the Unity engine (UnityEngine.dll): Unity is the host of this code and is not rebuilt here.
// ScriptableObject: a data asset; Resources.Load makes one from its .asset file (see Resources.cs).
namespace UnityEngine
{
	public partial class ScriptableObject : Object
	{
	}
}
