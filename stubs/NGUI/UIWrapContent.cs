// Replaces the NGUI plug-in's UIWrapContent, UICenterOnChild and UICenterOnClick: a few items re-used along an endless list, and centring a child in the scroll view's clip region.
using System.Collections.Generic;
using UnityEngine;

public class UIWrapContent : MonoBehaviour
{
	public delegate void OnInitializeItem(GameObject go, int wrapIndex, int realIndex);

	public int itemSize = 100;
	public bool cullContent = true;
	// The range of real indices items may take; equal values mean no limit.
	public int minIndex;
	public int maxIndex;
	public OnInitializeItem onInitializeItem;

	UIPanel mPanel;
	UIScrollView mScroll;
	bool mHorizontal;
	readonly List<Transform> mChildren = new List<Transform>();

	void Start()
	{
		SortBasedOnScrollMovement();
		WrapContent();
		if (mPanel != null) mPanel.onClipMove += OnMove;
	}

	void OnMove(UIPanel panel) { WrapContent(); }

	bool CacheScrollView()
	{
		mPanel = NGUITools.FindInParents<UIPanel>(gameObject);
		mScroll = mPanel != null ? mPanel.GetComponent<UIScrollView>() : null;
		if (mScroll == null) return false;
		mHorizontal = mScroll.movement == UIScrollView.Movement.Horizontal;
		return true;
	}

	// Orders the active children along the scroll direction and lines them up one item size apart.
	public void SortBasedOnScrollMovement()
	{
		if (!CacheScrollView()) return;
		mChildren.Clear();
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform t = transform.GetChild(i);
			if (t.gameObject.activeSelf) mChildren.Add(t);
		}
		if (mHorizontal) mChildren.Sort((a, b) => a.localPosition.x.CompareTo(b.localPosition.x));
		else mChildren.Sort((a, b) => b.localPosition.y.CompareTo(a.localPosition.y));
		for (int i = 0; i < mChildren.Count; i++)
		{
			Transform t = mChildren[i];
			Vector3 p = t.localPosition;
			if (mHorizontal) p.x = i * itemSize; else p.y = -i * itemSize;
			t.localPosition = p;
			UpdateItem(t, i);
		}
	}

	// Items that fell more than half the list length behind the clip centre jump to the other end, if their new index is allowed.
	public void WrapContent()
	{
		if (mPanel == null || mChildren.Count == 0) return;
		float extents = itemSize * mChildren.Count * 0.5f;
		Vector4 r = mPanel.finalClipRegion;
		Vector3 center = transform.InverseTransformPoint(mPanel.transform.TransformPoint(new Vector3(r.x, r.y, 0f)));
		for (int i = 0; i < mChildren.Count; i++)
		{
			Transform t = mChildren[i];
			Vector3 p = t.localPosition;
			float d = mHorizontal ? p.x - center.x : p.y - center.y;
			float shift = d < -extents ? extents * 2f : d > extents ? -extents * 2f : 0f;
			if (shift == 0f) continue;
			if (mHorizontal) p.x += shift; else p.y += shift;
			int realIndex = Mathf.RoundToInt((mHorizontal ? p.x : p.y) / itemSize);
			if (minIndex != maxIndex && (realIndex < minIndex || realIndex > maxIndex)) continue;
			t.localPosition = p;
			UpdateItem(t, i);
		}
	}

	protected virtual void UpdateItem(Transform item, int index)
	{
		if (onInitializeItem == null) return;
		int realIndex = Mathf.RoundToInt((mHorizontal ? item.localPosition.x : item.localPosition.y) / itemSize);
		onInitializeItem(item.gameObject, index, realIndex);
	}
}

public class UICenterOnChild : MonoBehaviour
{
	public delegate void OnCenterCallback(GameObject centeredObject);

	public float springStrength = 8f;
	public SpringPanel.OnFinished onFinished;
	public OnCenterCallback onCenter;

	GameObject mCenteredObject;
	UIScrollView mScroll;

	public GameObject centeredObject { get { return mCenteredObject; } }

	void Start()
	{
		mScroll = NGUITools.FindInParents<UIScrollView>(gameObject);
		if (mScroll != null) mScroll.onDragFinished += Recenter;
		Recenter();
	}

	// Centres the active child nearest to the clip centre.
	public void Recenter()
	{
		UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);
		if (panel == null) return;
		Vector3 center = ClipCenter(panel);
		Transform best = null;
		float min = float.MaxValue;
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform t = transform.GetChild(i);
			if (!t.gameObject.activeInHierarchy) continue;
			float d = (t.position - center).sqrMagnitude;
			if (d < min) { min = d; best = t; }
		}
		if (best != null) CenterOn(best);
	}

	static Vector3 ClipCenter(UIPanel panel)
	{
		Vector4 r = panel.finalClipRegion;
		return panel.transform.TransformPoint(new Vector3(r.x, r.y, 0f));
	}

	public void CenterOn(Transform target)
	{
		UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);
		if (panel == null || target == null) return;
		Transform pt = panel.transform;
		Vector3 offset = pt.InverseTransformPoint(target.position) - pt.InverseTransformPoint(ClipCenter(panel));
		if (mScroll == null) mScroll = NGUITools.FindInParents<UIScrollView>(gameObject);
		if (mScroll != null)
		{
			if (mScroll.movement == UIScrollView.Movement.Horizontal) offset.y = 0f;
			if (mScroll.movement == UIScrollView.Movement.Vertical) offset.x = 0f;
		}
		offset.z = 0f;
		mCenteredObject = target.gameObject;
		SpringPanel.Begin(panel.gameObject, pt.localPosition - offset, springStrength).onFinished = onFinished;
		if (onCenter != null) onCenter(mCenteredObject);
	}
}

// Centres its object in the scroll view when clicked, through the UICenterOnChild above it.
public class UICenterOnClick : MonoBehaviour
{
	void OnClick()
	{
		UICenterOnChild center = NGUITools.FindInParents<UICenterOnChild>(gameObject);
		if (center != null && center.enabled) center.CenterOn(transform);
	}
}
