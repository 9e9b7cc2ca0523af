// Replaces the NGUI plug-in's tweens (UITweener, TweenPosition/Scale/Rotation/Alpha/Color/Height/Transform) and UIPlayTween: a tween moves its value from `from` to `to` over `duration` on the player loop's frames, then runs onFinished.
using System.Collections.Generic;
using AnimationOrTween;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once, Loop, PingPong }

	public Style style = Style.Once;
	// When set, shapes the factor; otherwise the value moves evenly.
	public AnimationCurve animationCurve;
	public float delay;
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	// The older NGUI way to be told: callWhenFinished is sent to eventReceiver with the tween as argument.
	public GameObject eventReceiver;
	public string callWhenFinished;

	bool mStarted;
	float mDelayLeft;
	float mAmountPerDelta = 1000f;
	float mFactor;

	// Factor change per second, negative when playing in reverse.
	float amountPerDelta
	{
		get
		{
			float a = duration > 0f ? 1f / duration : 1000f;
			if (Mathf.Abs(mAmountPerDelta) != a) mAmountPerDelta = mAmountPerDelta < 0f ? -a : a;
			return mAmountPerDelta;
		}
	}

	protected virtual void Update()
	{
		float delta = RealTime.deltaTime;
		if (!mStarted)
		{
			mStarted = true;
			mDelayLeft = delay;
		}
		if (mDelayLeft > 0f)
		{
			mDelayLeft -= delta;
			return;
		}
		float apd = amountPerDelta;
		mFactor += apd * delta;
		if (style == Style.Loop)
		{
			if (mFactor > 1f) mFactor -= Mathf.Floor(mFactor);
			else if (mFactor < 0f) mFactor += Mathf.Ceil(-mFactor);
		}
		else if (style == Style.PingPong)
		{
			if (mFactor > 1f) { mFactor = 1f - (mFactor - Mathf.Floor(mFactor)); mAmountPerDelta = -apd; }
			else if (mFactor < 0f) { mFactor = -mFactor; mFactor -= Mathf.Floor(mFactor); mAmountPerDelta = -apd; }
		}
		if (style == Style.Once && (duration == 0f || mFactor > 1f || mFactor < 0f))
		{
			mFactor = Mathf.Clamp01(mFactor);
			Sample(mFactor, true);
			enabled = false;
			Finish();
		}
		else Sample(mFactor, false);
	}

	void Finish()
	{
		EventDelegate.Execute(onFinished);
		if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
	}

	public void SetOnFinished(EventDelegate.Callback del) { EventDelegate.Set(onFinished, new EventDelegate(del)); }
	public void SetOnFinished(EventDelegate del) { EventDelegate.Set(onFinished, del); }
	public void RemoveOnFinished(EventDelegate del) { onFinished.Remove(del); }

	// Applies the value for a factor 0..1.
	protected void Sample(float factor, bool isFinished)
	{
		float val = Mathf.Clamp01(factor);
		OnUpdate(animationCurve != null ? animationCurve.Evaluate(val) : val, isFinished);
	}

	protected abstract void OnUpdate(float factor, bool isFinished);

	public void Play() { Play(true); }
	public void PlayForward() { Play(true); }
	public void PlayReverse() { Play(false); }

	public void Play(bool forward)
	{
		mAmountPerDelta = Mathf.Abs(amountPerDelta);
		if (!forward) mAmountPerDelta = -mAmountPerDelta;
		enabled = true;
	}

	// Back to the start of the current direction: `from` going forward, `to` in reverse; the delay counts again.
	public void ResetToBeginning()
	{
		mStarted = false;
		mFactor = amountPerDelta < 0f ? 1f : 0f;
		Sample(mFactor, false);
	}

	public void Toggle()
	{
		if (mFactor > 0f) mAmountPerDelta = -amountPerDelta;
		else mAmountPerDelta = Mathf.Abs(amountPerDelta);
		enabled = true;
	}

	// The tween of type T on the object (added if missing), reset to its start and playing forward.
	public static T Begin<T>(GameObject go) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.mStarted = false;
		comp.mFactor = 0f;
		comp.mAmountPerDelta = Mathf.Abs(comp.amountPerDelta);
		comp.enabled = true;
		return comp;
	}

	// Begin with a duration, for the static Begin(go, duration, to) of each tween: a zero duration applies the end at once.
	protected static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = Begin<T>(go);
		comp.duration = duration;
		comp.style = Style.Once;
		comp.eventReceiver = null;
		comp.callWhenFinished = null;
		return comp;
	}

	protected void FinishAtOnceIfNoDuration()
	{
		if (duration > 0f) return;
		Sample(1f, true);
		enabled = false;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	public Vector3 value { get { return transform.localPosition; } set { transform.localPosition = value; } }

	protected override void OnUpdate(float factor, bool isFinished) { value = from * (1f - factor) + to * factor; }

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition comp = Begin<TweenPosition>(go, duration);
		comp.from = comp.value;
		comp.to = pos;
		comp.FinishAtOnceIfNoDuration();
		return comp;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	public Vector3 value { get { return transform.localScale; } set { transform.localScale = value; } }

	protected override void OnUpdate(float factor, bool isFinished) { value = from * (1f - factor) + to * factor; }

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale comp = Begin<TweenScale>(go, duration);
		comp.from = comp.value;
		comp.to = scale;
		comp.FinishAtOnceIfNoDuration();
		return comp;
	}
}

// from and to are Euler angles.
public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	public Quaternion value { get { return transform.localRotation; } set { transform.localRotation = value; } }

	protected override void OnUpdate(float factor, bool isFinished)
	{
		value = Quaternion.Euler(new Vector3(Mathf.Lerp(from.x, to.x, factor), Mathf.Lerp(from.y, to.y, factor), Mathf.Lerp(from.z, to.z, factor)));
	}

	public static TweenRotation Begin(GameObject go, float duration, Quaternion rot)
	{
		TweenRotation comp = Begin<TweenRotation>(go, duration);
		comp.from = comp.value.eulerAngles;
		comp.to = rot.eulerAngles;
		comp.FinishAtOnceIfNoDuration();
		return comp;
	}
}

// Tweens the alpha of the object's widget or panel.
public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;
	UIRect mRect;

	UIRect rect { get { if (mRect == null) { mRect = GetComponent<UIRect>(); if (mRect == null) mRect = GetComponentInChildren<UIRect>(); } return mRect; } }

	public float value { get { return rect != null ? rect.alpha : 1f; } set { if (rect != null) rect.alpha = value; } }

	protected override void OnUpdate(float factor, bool isFinished) { value = Mathf.Lerp(from, to, factor); }

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha comp = Begin<TweenAlpha>(go, duration);
		comp.from = comp.value;
		comp.to = alpha;
		comp.FinishAtOnceIfNoDuration();
		return comp;
	}
}

public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;
	UIWidget mWidget;

	UIWidget widget { get { if (mWidget == null) mWidget = GetComponentInChildren<UIWidget>(); return mWidget; } }

	public Color value { get { return widget != null ? widget.color : Color.white; } set { if (widget != null) widget.color = value; } }

	protected override void OnUpdate(float factor, bool isFinished) { value = Color.Lerp(from, to, factor); }

	public static TweenColor Begin(GameObject go, float duration, Color color)
	{
		TweenColor comp = Begin<TweenColor>(go, duration);
		comp.from = comp.value;
		comp.to = color;
		comp.FinishAtOnceIfNoDuration();
		return comp;
	}
}

public class TweenHeight : UITweener
{
	public int from = 100;
	public int to = 100;

	UIWidget widget { get { return GetComponent<UIWidget>(); } }

	public int value { get { return widget.height; } set { widget.height = value; } }

	protected override void OnUpdate(float factor, bool isFinished) { value = Mathf.RoundToInt(from * (1f - factor) + to * factor); }

	public static TweenHeight Begin(UIWidget widget, float duration, int height)
	{
		TweenHeight comp = Begin<TweenHeight>(widget.gameObject, duration);
		comp.from = widget.height;
		comp.to = height;
		comp.FinishAtOnceIfNoDuration();
		return comp;
	}
}

// Moves, turns and scales the object from the `from` transform's place to the `to` transform's (from defaults to where it starts).
public class TweenTransform : UITweener
{
	public Transform from;
	public Transform to;
	Vector3 mPos, mScale;
	Quaternion mRot;
	bool mHaveStart;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		if (to == null) return;
		if (from == null && !mHaveStart)
		{
			mHaveStart = true;
			mPos = transform.position;
			mRot = transform.rotation;
			mScale = transform.localScale;
		}
		Vector3 p0 = from != null ? from.position : mPos, s0 = from != null ? from.localScale : mScale;
		Quaternion r0 = from != null ? from.rotation : mRot;
		transform.position = p0 * (1f - factor) + to.position * factor;
		transform.localScale = s0 * (1f - factor) + to.localScale * factor;
		transform.rotation = Quaternion.Slerp(r0, to.rotation, factor);
	}
}

// Plays the tweens of a target (its own object unless set) when clicked or when Play is called, and runs onFinished when they are all done.
public class UIPlayTween : MonoBehaviour
{
	public GameObject tweenTarget;
	public Direction playDirection = Direction.Forward;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	int mActive;

	void OnClick() { if (enabled) Play(true); }

	public void Play(bool forward)
	{
		GameObject go = tweenTarget != null ? tweenTarget : gameObject;
		if (!go.activeInHierarchy) return;
		int dir = forward ? (int)playDirection : -(int)playDirection;
		mActive = 0;
		foreach (UITweener tw in go.GetComponents<UITweener>())
		{
			mActive++;
			if (dir == 0) tw.Toggle();
			else tw.Play(dir > 0);
			EventDelegate.Add(tw.onFinished, OnTweenFinished, true);
		}
	}

	void OnTweenFinished()
	{
		if (--mActive <= 0) EventDelegate.Execute(onFinished);
	}
}
