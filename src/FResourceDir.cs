using UnityEngine;

/// <summary>
/// The two facings of a resource (ResourceMgr.SetDir): its scale, mirrored on x for the left.
/// </summary>
public static class FResourceDir
{
	public static readonly Vector3 RightDir = new Vector3(1f, 1f, 1f);

	public static readonly Vector3 LeftDir = new Vector3(-1f, 1f, 1f);
}
