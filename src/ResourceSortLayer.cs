using UnityEngine;

/// <summary>
/// Puts every renderer under this object on one sorting layer (e.g. "ScreenEffect"), so the effect
/// draws above or below the UI as that layer does.
/// </summary>
public class ResourceSortLayer : MonoBehaviour
{
	public string LayerName;

	public void InitLayer(string layerName)
	{
		LayerName = layerName;
		Renderer[] renderers = GetComponentsInChildren<Renderer>(true);
		for (int i = 0; i < renderers.Length; i++)
		{
			renderers[i].sortingLayerName = layerName;
		}
	}
}
