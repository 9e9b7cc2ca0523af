// Replaces smaller parts of the NGUI plug-in: UISpriteAnimation, TypewriterEffect, UIAnchor, UIDragMove and UIDragPinchObject.
using System.Collections.Generic;
using UnityEngine;

// Plays the atlas sprites whose names start with namePrefix, in name order, framesPerSecond a second; once, or over and over with loop.
public class UISpriteAnimation : MonoBehaviour
{
	public int framesPerSecond = 30;
	public bool loop = true;
	string mPrefix = "";
	UISprite mSprite;
	readonly List<string> mNames = new List<string>();
	float mDelta;
	int mIndex;
	bool mActive = true;

	public string namePrefix { get { return mPrefix; } set { if (mPrefix != value) { mPrefix = value; RebuildSpriteList(); } } }

	void Start() { RebuildSpriteList(); }

	void Update()
	{
		if (!mActive || mNames.Count < 2 || framesPerSecond <= 0) return;
		mDelta += RealTime.deltaTime;
		float rate = 1f / framesPerSecond;
		while (mActive && mDelta >= rate)
		{
			mDelta -= rate;
			if (mIndex + 1 >= mNames.Count && !loop) { mActive = false; break; }
			mIndex = (mIndex + 1) % mNames.Count;
			mSprite.spriteName = mNames[mIndex];
		}
	}

	public void RebuildSpriteList()
	{
		if (mSprite == null) mSprite = GetComponent<UISprite>();
		mNames.Clear();
		mIndex = 0;
		if (mSprite == null || mSprite.atlas == null) return;
		foreach (UISpriteData sd in mSprite.atlas.spriteList)
			if (sd.name.StartsWith(mPrefix)) mNames.Add(sd.name);
		mNames.Sort(string.CompareOrdinal);
	}

	// Plays again from the first frame.
	public void ResetToBeginning()
	{
		mActive = true;
		mIndex = 0;
		mDelta = 0f;
		if (mSprite != null && mNames.Count > 0) mSprite.spriteName = mNames[0];
	}
}

// Shows the label's text a few characters at a time, charsPerSecond a second, from when it is enabled.
public class TypewriterEffect : MonoBehaviour
{
	public int charsPerSecond = 20;
	UILabel mLabel;
	string mFullText = "";
	int mCount;
	float mNext;

	void OnEnable()
	{
		if (mLabel == null) mLabel = GetComponent<UILabel>();
		if (mLabel == null) return;
		mFullText = mLabel.text;
		mCount = 0;
		mNext = 0f;
		mLabel.text = "";
	}

	// Disabled before the end, the label keeps the whole text.
	void OnDisable()
	{
		if (mLabel != null) mLabel.text = mFullText;
	}

	void Update()
	{
		if (mLabel == null || mCount >= mFullText.Length) return;
		mNext += RealTime.deltaTime * Mathf.Max(1, charsPerSecond);
		while (mNext >= 1f && mCount < mFullText.Length) { mNext -= 1f; mCount++; }
		mLabel.text = mFullText.Substring(0, mCount);
	}
}

// Puts the object at a side of its container (a widget or panel, else its parent) plus a pixel offset, once each time it is enabled.
public class UIAnchor : MonoBehaviour
{
	public enum Side { BottomLeft, Left, TopLeft, Top, TopRight, Right, BottomRight, Bottom, Center }

	public GameObject container;
	public Side side = Side.Center;
	public Vector2 pixelOffset = Vector2.zero;
	bool mLate;

	void Update()
	{
		Anchor();
		enabled = false;
	}

	// Anchors again at the end of this frame, after the layouts of this frame.
	public void ReAnchorLate() { mLate = true; }

	void LateUpdate()
	{
		if (!mLate) return;
		mLate = false;
		Anchor();
	}

	void Anchor()
	{
		GameObject go = container != null ? container : transform.parent != null ? transform.parent.gameObject : null;
		UIRect rect = go != null ? go.GetComponent<UIRect>() : null;
		if (rect == null) return;
		Vector3[] c = rect.worldCorners;
		int s = (int)side;
		float fx = s <= 2 ? 0f : s == 3 || s >= 7 ? 0.5f : 1f;
		float fy = s == 0 || s == 6 || s == 7 ? 0f : s == 1 || s == 5 || s == 8 ? 0.5f : 1f;
		Vector3 p = new Vector3(Mathf.Lerp(c[0].x, c[2].x, fx), Mathf.Lerp(c[0].y, c[2].y, fy), transform.position.z);
		Transform parent = transform.parent;
		Vector3 local = parent != null ? parent.InverseTransformPoint(p) : p;
		local.x += pixelOffset.x;
		local.y += pixelOffset.y;
		local.z = transform.localPosition.z;
		transform.localPosition = local;
	}
}

// Drags its object along with the touch.
public class UIDragMove : MonoBehaviour
{
	void OnDrag(Vector2 delta)
	{
		if (enabled) transform.localPosition += new Vector3(delta.x, delta.y, 0f);
	}
}

// Drags its object along with the touch; Move shifts a target by a world-space offset.
public class UIDragPinchObject : MonoBehaviour
{
	public void Move(Vector3 worldOffset, Transform t)
	{
		if (t != null) t.position += worldOffset;
	}

	void OnDrag(Vector2 delta)
	{
		if (enabled) transform.localPosition += new Vector3(delta.x, delta.y, 0f);
	}
}
