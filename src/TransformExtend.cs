using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Transform helpers the UI code calls as if they were the engine's: GetChildArray lists every
/// object under a transform (children, their children ...), so a part can be found by its name.
/// </summary>
public static class TransformExtend
{
	public static Transform[] GetChildArray(this Transform parent)
	{
		List<Transform> list = new List<Transform>();
		AddChildren(parent, list);
		return list.ToArray();
	}

	private static void AddChildren(Transform parent, List<Transform> list)
	{
		for (int i = 0; i < parent.childCount; i++)
		{
			Transform child = parent.GetChild(i);
			list.Add(child);
			AddChildren(child, list);
		}
	}
}
