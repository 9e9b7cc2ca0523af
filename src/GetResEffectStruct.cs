using UnityEngine;

/// <summary>
/// Where and how fast one flying resource icon goes (GetResEffectItem.InitTween): its end position
/// and the scale it shrinks or grows through, each with its tween's duration.
/// </summary>
public class GetResEffectStruct
{
	public Vector3 ToPos;

	public float TPDuration;

	public Vector3 FromScale;

	public Vector3 ToScale;

	public float TSDuration;
}
