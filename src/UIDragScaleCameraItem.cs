using UnityEngine;

/// <summary>
/// One camera that UIDragScaleCameraView zooms: the limits of its orthographic size (or field of
/// view) and how strongly a pinch moves it.
/// </summary>
[System.Serializable]
public class UIDragScaleCameraItem
{
	public Camera camera;

	public bool isOrthographic = true;

	public float MinScale;

	public float MaxScale;

	public float smooth = 1f;
}
