// Stand-in for the Unity engine (UnityEngine.dll): Unity is the host of this code and is not rebuilt here.
namespace UnityEngine
{
	public partial class Object
	{
	}
}
