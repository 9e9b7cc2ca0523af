// Replaces the NGUI plug-in's UIWidget: a rectangle of the UI with colour, depth, size and pivot; nothing is drawn.
using UnityEngine;

public class UIWidget : UIRect
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	protected Color mColor = Color.white;
	protected Pivot mPivot = Pivot.Center;
	protected int mWidth = 100;
	protected int mHeight = 100;
	protected int mDepth;

	public Color color { get { return mColor; } set { mColor = value; } }
	public override float alpha { get { return mColor.a; } set { mColor.a = value; } }
	public int depth { get { return mDepth; } set { mDepth = value; } }
	public virtual int width { get { return mWidth; } set { mWidth = Mathf.Max(value, 2); } }
	public virtual int height { get { return mHeight; } set { mHeight = Mathf.Max(value, 2); } }
	public virtual Texture mainTexture { get { return null; } set { } }
	public virtual Vector4 border { get { return Vector4.zero; } set { } }
	// Nothing is drawn here, so no widget has a draw call.
	public UIDrawCall drawCall { get { return null; } }

	public Pivot pivot
	{
		get { return mPivot; }
		set
		{
			if (mPivot == value) return;
			// NGUI keeps the rectangle in place when the pivot moves.
			Vector2 before = pivotOffset;
			mPivot = value;
			Vector2 after = pivotOffset;
			Vector3 p = transform.localPosition;
			p.x += (after.x - before.x) * mWidth;
			p.y += (after.y - before.y) * mHeight;
			transform.localPosition = p;
		}
	}

	// 0..1 position of the pivot inside the rectangle, from the bottom-left.
	protected Vector2 pivotOffset
	{
		get
		{
			int i = (int)mPivot;
			return new Vector2((i % 3) * 0.5f, 1f - (i / 3) * 0.5f);
		}
	}

	public Vector2 localSize { get { return new Vector2(width, height); } }

	// Left, bottom, right, top in local space.
	public virtual Vector4 drawingDimensions
	{
		get
		{
			Vector2 po = pivotOffset;
			float x0 = -po.x * width, y0 = -po.y * height;
			return new Vector4(x0, y0, x0 + width, y0 + height);
		}
	}

	Vector3[] localCorners
	{
		get
		{
			Vector4 d = drawingDimensions;
			return new Vector3[] { new Vector3(d.x, d.y), new Vector3(d.x, d.w), new Vector3(d.z, d.w), new Vector3(d.z, d.y) };
		}
	}

	public override Vector3[] worldCorners
	{
		get
		{
			Vector3[] c = localCorners;
			for (int i = 0; i < 4; i++) c[i] = transform.TransformPoint(c[i]);
			return c;
		}
	}

	public Vector3 worldCenter
	{
		get
		{
			Vector4 d = drawingDimensions;
			return transform.TransformPoint(new Vector3((d.x + d.z) * 0.5f, (d.y + d.w) * 0.5f));
		}
	}

	public UIPanel panel { get { return NGUITools.FindInParents<UIPanel>(gameObject); } }

	public void SetDimensions(int w, int h)
	{
		width = w;
		height = h;
	}

	protected override void SetRect(float left, float bottom, float right, float top)
	{
		int w = Mathf.FloorToInt(right - left + 0.5f), h = Mathf.FloorToInt(top - bottom + 0.5f);
		width = w;
		height = h;
		Vector2 po = pivotOffset;
		Vector3 p = transform.localPosition;
		p.x = left + po.x * w;
		p.y = bottom + po.y * h;
		transform.localPosition = p;
	}

	// Snaps the position to whole pixels; sprites and textures also take their source size.
	public virtual void MakePixelPerfect()
	{
		Vector3 p = transform.localPosition;
		p.x = Mathf.Round(p.x);
		p.y = Mathf.Round(p.y);
		transform.localPosition = p;
	}
}

// Replaces the NGUI plug-in's UIDrawCall: only its render queue is read.
public class UIDrawCall : MonoBehaviour
{
	public int renderQueue;
}
