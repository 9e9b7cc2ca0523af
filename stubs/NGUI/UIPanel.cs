// Replaces the NGUI plug-in's UIPanel: holds depth, alpha and the clip region that scroll views move.
using UnityEngine;

public class UIPanel : UIRect
{
	public delegate void OnClippingMoved(UIPanel panel);

	public OnClippingMoved onClipMove;
	public bool cullWhileDragging = true;
	public bool alwaysOnScreen;
	// x, y: centre and z, w: size of the clip region in the panel's space; a zero size means no clipping.
	public Vector4 baseClipRegion = Vector4.zero;

	float mAlpha = 1f;
	int mDepth;
	Vector2 mClipOffset = Vector2.zero;

	public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }
	public int depth { get { return mDepth; } set { mDepth = value; } }
	internal bool hasClipping { get { return baseClipRegion.z > 0f && baseClipRegion.w > 0f; } }

	public Vector2 clipOffset
	{
		get { return mClipOffset; }
		set
		{
			if (mClipOffset == value) return;
			mClipOffset = value;
			if (onClipMove != null) onClipMove(this);
		}
	}

	public Vector4 finalClipRegion { get { return new Vector4(baseClipRegion.x + mClipOffset.x, baseClipRegion.y + mClipOffset.y, baseClipRegion.z, baseClipRegion.w); } }

	public override Vector3[] worldCorners
	{
		get
		{
			Vector4 r = finalClipRegion;
			float x0 = r.x - r.z * 0.5f, y0 = r.y - r.w * 0.5f, x1 = x0 + r.z, y1 = y0 + r.w;
			return new Vector3[] { transform.TransformPoint(new Vector3(x0, y0)), transform.TransformPoint(new Vector3(x0, y1)), transform.TransformPoint(new Vector3(x1, y1)), transform.TransformPoint(new Vector3(x1, y0)) };
		}
	}

	protected override void SetRect(float left, float bottom, float right, float top)
	{
		Vector3 p = transform.localPosition;
		baseClipRegion = new Vector4((left + right) * 0.5f - p.x - mClipOffset.x, (bottom + top) * 0.5f - p.y - mClipOffset.y, right - left, top - bottom);
	}

	// Nothing is batched or drawn, so there is nothing to rebuild.
	public void Refresh() { }

	// True when the child lies wholly above the clip region.
	public bool NoContainTop(Transform t)
	{
		return hasClipping && NGUIMath.CalculateRelativeWidgetBounds(transform, t).min.y > finalClipRegion.y + finalClipRegion.w * 0.5f;
	}

	// True when the child lies wholly below the clip region.
	public bool NoContainBottom(Transform t)
	{
		return hasClipping && NGUIMath.CalculateRelativeWidgetBounds(transform, t).max.y < finalClipRegion.y - finalClipRegion.w * 0.5f;
	}
}
