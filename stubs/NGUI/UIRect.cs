// Replaces the NGUI plug-in's UIRect: the base of widgets and panels, with its four edge anchors.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public class AnchorPoint
	{
		public Transform target;
		public float relative;
		public int absolute;

		public AnchorPoint() { }
		public AnchorPoint(float relative) { this.relative = relative; }

		public void Set(Transform target, float relative, float absolute)
		{
			this.target = target;
			this.relative = relative;
			this.absolute = Mathf.FloorToInt(absolute + 0.5f);
		}
	}

	public AnchorPoint leftAnchor = new AnchorPoint(0f);
	public AnchorPoint rightAnchor = new AnchorPoint(1f);
	public AnchorPoint bottomAnchor = new AnchorPoint(0f);
	public AnchorPoint topAnchor = new AnchorPoint(1f);

	public abstract float alpha { get; set; }

	bool isAnchored { get { return leftAnchor.target != null || rightAnchor.target != null || bottomAnchor.target != null || topAnchor.target != null; } }

	// The corners (bottom-left, top-left, top-right, bottom-right) in world space.
	public abstract Vector3[] worldCorners { get; }

	// Sets the edges, given in the parent's space.
	protected abstract void SetRect(float left, float bottom, float right, float top);

	// Anchor targets are read each time the anchors are applied, so there is nothing cached to reset.
	public void ResetAnchors() { }

	public void UpdateAnchors()
	{
		if (!isAnchored) return;
		Vector3[] own = worldCorners;
		Transform parent = transform.parent;
		Vector3 bl = ToParent(parent, own[0]), tr = ToParent(parent, own[2]);
		float left = Side(leftAnchor, parent, true, bl.x);
		float right = Side(rightAnchor, parent, true, tr.x);
		float bottom = Side(bottomAnchor, parent, false, bl.y);
		float top = Side(topAnchor, parent, false, tr.y);
		SetRect(left, bottom, right, top);
	}

	static Vector3 ToParent(Transform parent, Vector3 world) { return parent != null ? parent.InverseTransformPoint(world) : world; }

	static float Side(AnchorPoint ap, Transform parent, bool horizontal, float current)
	{
		if (ap.target == null) return current;
		// Only a UIRect target counts as an area here; any other target, a camera included, is
		// taken as the single point of its position, whereas NGUI anchors to a camera's view
		// rectangle.
		UIRect rect = ap.target.GetComponent<UIRect>();
		Vector3 min, max;
		if (rect != null)
		{
			Vector3[] c = rect.worldCorners;
			min = ToParent(parent, c[0]);
			max = ToParent(parent, c[2]);
		}
		else min = max = ToParent(parent, ap.target.position);
		float a = horizontal ? min.x : min.y, b = horizontal ? max.x : max.y;
		return a + (b - a) * ap.relative + ap.absolute;
	}

	public void SetAnchor(GameObject go)
	{
		Transform t = go != null ? go.transform : null;
		leftAnchor.Set(t, 0f, 0f);
		bottomAnchor.Set(t, 0f, 0f);
		rightAnchor.Set(t, 1f, 0f);
		topAnchor.Set(t, 1f, 0f);
		UpdateAnchors();
	}

	public void SetAnchor(GameObject go, int left, int bottom, int right, int top)
	{
		Transform t = go != null ? go.transform : null;
		leftAnchor.Set(t, 0f, left);
		bottomAnchor.Set(t, 0f, bottom);
		rightAnchor.Set(t, 1f, right);
		topAnchor.Set(t, 1f, top);
		UpdateAnchors();
	}

	protected virtual void Update()
	{
		UpdateAnchors();
	}
}
