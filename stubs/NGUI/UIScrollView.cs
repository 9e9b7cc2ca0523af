// Replaces the NGUI plug-in's scrolling parts (UIScrollView, UIDragScrollView, SpringPanel): scrolling moves the panel's transform and shifts its clip offset back by the same amount, so the content slides under a fixed clip region.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	public enum Movement { Horizontal, Vertical, Unrestricted }
	public enum EPositionDir { Top, Bottom }

	public delegate void OnDragNotification();
	public delegate void OnPositionChange(EPositionDir dir);

	public Movement movement = Movement.Horizontal;
	public bool disableDragIfFits;
	public OnDragNotification onDragStarted;
	public OnDragNotification onDragFinished;
	// Called when a move brings the top or the bottom edge of the content into the clip region.
	public OnPositionChange onPositionChange;

	UIPanel mPanel;
	bool mDragging;
	bool mLate;

	// A scroll view always has a panel (NGUI requires one on its object).
	public UIPanel panel { get { if (mPanel == null) mPanel = NGUITools.AddMissingComponent<UIPanel>(gameObject); return mPanel; } }
	// The content's bounds in the panel's space.
	Bounds bounds { get { return NGUIMath.CalculateRelativeWidgetBounds(transform, transform); } }

	bool canMoveHorizontally { get { return movement == Movement.Horizontal || movement == Movement.Unrestricted; } }
	bool canMoveVertically { get { return movement == Movement.Vertical || movement == Movement.Unrestricted; } }

	public bool shouldMoveHorizontally { get { return canMoveHorizontally && (!disableDragIfFits || bounds.size.x > panel.finalClipRegion.z); } }
	public bool shouldMoveVertically { get { return canMoveVertically && (!disableDragIfFits || bounds.size.y > panel.finalClipRegion.w); } }

	public void MoveRelative(Vector3 relative)
	{
		transform.localPosition += relative;
		Vector2 co = panel.clipOffset;
		co.x -= relative.x;
		co.y -= relative.y;
		panel.clipOffset = co;
		if (onPositionChange == null || relative.y == 0f || !panel.hasClipping) return;
		Bounds b = bounds;
		Vector4 r = panel.finalClipRegion;
		if (relative.y < 0f && b.max.y <= r.y + r.w * 0.5f) onPositionChange(EPositionDir.Top);
		else if (relative.y > 0f && b.min.y >= r.y - r.w * 0.5f) onPositionChange(EPositionDir.Bottom);
	}

	// 0..1 along each axis: x 0 shows the left edge of the content, 1 the right edge; y 0 the top, 1 the bottom.
	public void SetDragAmount(float x, float y, bool updateScrollbars)
	{
		DisableSpring();
		Bounds b = bounds;
		Vector4 r = panel.finalClipRegion;
		if (r.z <= 0f || r.w <= 0f) return;
		float hx = r.z * 0.5f, hy = r.w * 0.5f;
		float cx = b.size.x > r.z ? Mathf.Lerp(b.min.x + hx, b.max.x - hx, x) : b.min.x + hx;
		float cy = b.size.y > r.w ? Mathf.Lerp(b.max.y - hy, b.min.y + hy, y) : b.max.y - hy;
		Vector3 move = Vector3.zero;
		if (canMoveHorizontally) move.x = r.x - cx;
		if (canMoveVertically) move.y = r.y - cy;
		if (move != Vector3.zero) MoveRelative(move);
	}

	public void ResetPosition() { SetDragAmount(0f, 0f, false); }

	// Undoes all scrolling: the panel goes back to where its clip offset is zero.
	public void ResetClipping()
	{
		DisableSpring();
		Vector2 co = panel.clipOffset;
		if (co != Vector2.zero) MoveRelative(new Vector3(co.x, co.y, 0f));
	}

	// Pulls the content back so it covers the clip region (or lies inside it when smaller); true when it had to move.
	public bool RestrictWithinBounds(bool instant)
	{
		Bounds b = bounds;
		Vector4 r = panel.finalClipRegion;
		if (r.z <= 0f || r.w <= 0f) return false;
		Vector2 area = new Vector2(r.x - r.z * 0.5f, r.y - r.w * 0.5f);
		Vector3 c = NGUIMath.ConstrainRect(b.min, b.max, area, area + new Vector2(r.z, r.w));
		if (!canMoveHorizontally) c.x = 0f;
		if (!canMoveVertically) c.y = 0f;
		if (c.sqrMagnitude < 0.01f) return false;
		if (instant) MoveRelative(c);
		else SpringPanel.Begin(gameObject, transform.localPosition + c, 13f);
		return true;
	}

	public void DisableSpring()
	{
		SpringPanel sp = GetComponent<SpringPanel>();
		if (sp != null) sp.enabled = false;
	}

	// Lays out the tables and grids under the view at the end of this frame, then shows the content from its start.
	public void RepositionLate() { mLate = true; }

	void LateUpdate()
	{
		if (!mLate) return;
		mLate = false;
		foreach (UITable t in GetComponentsInChildren<UITable>()) t.Reposition();
		foreach (UIGrid g in GetComponentsInChildren<UIGrid>()) g.Reposition();
		ResetPosition();
	}

	// Input as UIDragScrollView forwards it.
	public void Press(bool pressed)
	{
		if (pressed) { DisableSpring(); return; }
		if (!mDragging) return;
		mDragging = false;
		RestrictWithinBounds(false);
		if (onDragFinished != null) onDragFinished();
	}

	public void Drag(Vector2 delta)
	{
		if (!mDragging)
		{
			mDragging = true;
			if (onDragStarted != null) onDragStarted();
		}
		Vector3 move = new Vector3(shouldMoveHorizontally ? delta.x : 0f, shouldMoveVertically ? delta.y : 0f, 0f);
		if (move != Vector3.zero) MoveRelative(move);
	}
}

public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;

	UIScrollView view { get { if (scrollView == null) scrollView = NGUITools.FindInParents<UIScrollView>(gameObject); return scrollView; } }

	void OnPress(bool pressed) { if (enabled && view != null) view.Press(pressed); }
	void OnDrag(Vector2 delta) { if (enabled && view != null) view.Drag(delta); }
}

// Moves a panel (through its scroll view when it has one) towards a target position, a little more each frame.
public class SpringPanel : MonoBehaviour
{
	public delegate void OnFinished();

	public Vector3 target = Vector3.zero;
	public float strength = 10f;
	public OnFinished onFinished;

	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.onFinished = null;
		sp.enabled = true;
		return sp;
	}

	// The distance still to travel on the main axis: positive when the content springs up (or left), as after pulling past its start.
	public float PlaceXY()
	{
		Vector3 d = target - transform.localPosition;
		return Mathf.Abs(d.x) > Mathf.Abs(d.y) ? -d.x : d.y;
	}

	// Stops the spring where the panel is.
	public void Reset()
	{
		target = transform.localPosition;
		enabled = false;
	}

	void Update()
	{
		Vector3 before = transform.localPosition;
		Vector3 after = Vector3.Lerp(before, target, Mathf.Clamp01(strength * Time.deltaTime));
		bool done = (after - target).sqrMagnitude < 0.01f;
		if (done) after = target;
		Move(after - before);
		if (!done) return;
		enabled = false;
		if (onFinished != null) onFinished();
	}

	void Move(Vector3 relative)
	{
		UIScrollView sv = GetComponent<UIScrollView>();
		if (sv != null) { sv.MoveRelative(relative); return; }
		transform.localPosition += relative;
		UIPanel p = GetComponent<UIPanel>();
		if (p != null) p.clipOffset -= new Vector2(relative.x, relative.y);
	}
}
