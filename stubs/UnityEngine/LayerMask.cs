// Stand-in for the Unity engine (UnityEngine.dll): LayerMask, a set of the 32 layers, and the layer names.
namespace UnityEngine
{
	public struct LayerMask
	{
		// the engine's built-in layers, then the project's own layers that the scripts name (from 8 on, where user layers start)
		static readonly string[] s_Names =
		{
			"Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "",
			"MyUI", "Scene"
		};

		int m_Mask;

		public int value { get { return m_Mask; } set { m_Mask = value; } }

		/// <summary>The layer's number, or -1 when no layer has that name.</summary>
		public static int NameToLayer(string layerName)
		{
			if (string.IsNullOrEmpty(layerName)) return -1;
			return System.Array.IndexOf(s_Names, layerName);
		}

		/// <summary>The layer's name, or "" when the layer has none.</summary>
		public static string LayerToName(int layer)
		{
			return layer >= 0 && layer < s_Names.Length ? s_Names[layer] : "";
		}
	}
}
