using UnityEngine;

/// <summary>
/// Child lists built from one prefab: children are reused by index and hidden rather than
/// destroyed, so a list that shrinks and grows again keeps its objects.
/// </summary>
public static class ExtendTransformTools
{
	public static void ShowAllChild(this Transform parent, bool show)
	{
		for (int i = 0; i < parent.childCount; i++)
		{
			parent.GetChild(i).gameObject.SetActive(show);
		}
	}

	/// <summary>
	/// The child at index, shown; a new one from prefab (appended with NGUITools.AddChild) when the
	/// parent has no child there yet.
	/// </summary>
	public static GameObject GetOrCreateChild(this Transform parent, int index, GameObject prefab)
	{
		GameObject child = index < parent.childCount ? parent.GetChild(index).gameObject : NGUITools.AddChild(parent.gameObject, prefab);
		child.SetActive(true);
		return child;
	}

	/// <summary>
	/// The index of child under parent, -1 when it is not a direct child.
	/// </summary>
	public static int GetChildIndex(Transform parent, GameObject child)
	{
		for (int i = 0; i < parent.childCount; i++)
		{
			if (parent.GetChild(i).gameObject == child)
			{
				return i;
			}
		}
		return -1;
	}
}
