using UnityEngine;

/// <summary>
/// Drives a UIWrapContent over a list of a given length: the few row objects are re-used while
/// scrolling and OnRenderEvent fills a row for its list index (realIndex; NGUI counts downwards in
/// a vertical list, so callers take Mathf.Abs of it).
/// </summary>
public class UIWrapContentHelper
{
	public delegate void OnRender(GameObject go, int realIndex);

	public event OnRender OnRenderEvent;

	private UIWrapContent _WrapContent;

	private UIScrollView _ScrollView;

	public static UIWrapContentHelper Create(UIWrapContent wrapContent)
	{
		UIWrapContentHelper helper = new UIWrapContentHelper();
		helper._WrapContent = wrapContent;
		helper._ScrollView = NGUITools.FindInParents<UIScrollView>(wrapContent.gameObject);
		wrapContent.onInitializeItem = helper.OnInitializeItem;
		return helper;
	}

	private void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
	{
		if (OnRenderEvent != null)
		{
			OnRenderEvent(go, realIndex);
		}
	}

	/// <summary>
	/// Scrolls back to the start of the list.
	/// </summary>
	public void ResetScroll()
	{
		if (_ScrollView != null)
		{
			_ScrollView.ResetPosition();
		}
	}

	/// <summary>
	/// Shows a list of count entries: rows beyond count are hidden (a caller shows them again
	/// before a longer list), the wrap is limited to the list's indices, and the rows are laid out
	/// from the first and rendered. The spacing and the two flags are taken from the callers as
	/// they pass them; rows here are spaced by the wrap's itemSize alone.
	/// </summary>
	public void Refresh(int count, float spaceStart = 0f, float spaceEnd = 0f, bool flagA = false, bool flagB = false)
	{
		Transform parent = _WrapContent.transform;
		for (int i = count; i < parent.childCount; i++)
		{
			parent.GetChild(i).gameObject.SetActive(false);
		}
		bool horizontal = _ScrollView != null && _ScrollView.movement == UIScrollView.Movement.Horizontal;
		_WrapContent.minIndex = horizontal ? 0 : 1 - count;
		_WrapContent.maxIndex = horizontal ? count - 1 : 0;
		_WrapContent.SortBasedOnScrollMovement();
	}
}
