// Replaces the NGUI plug-in's controls (UIButtonColor, UIButton, UIImageButton, UIButtonMessage, UIToggle, UIProgressBar, UISlider, UIInput): they keep their state and run their event lists when UICamera sends them clicks, presses and drags.
using System.Collections.Generic;
using UnityEngine;

public class UIButtonColor : UIWidgetContainer
{
	public enum State { Normal, Hover, Pressed, Disabled }

	GameObject mTweenTarget;
	protected State mState = State.Normal;
	bool mNoColliderEnabled = true;

	// The object whose sprite shows the state; the button's own object unless set.
	public GameObject tweenTarget { get { if (mTweenTarget == null) mTweenTarget = gameObject; return mTweenTarget; } set { mTweenTarget = value; } }

	// Enabled, and (as NGUI has it) its collider enabled; a button without a collider keeps the flag itself.
	public virtual bool isEnabled
	{
		get
		{
			if (!enabled) return false;
			Collider c = GetComponent<Collider>();
			return c != null ? c.enabled : mNoColliderEnabled;
		}
		set
		{
			Collider c = GetComponent<Collider>();
			if (c != null) c.enabled = value;
			else mNoColliderEnabled = value;
			SetState(value ? State.Normal : State.Disabled);
		}
	}

	protected virtual void SetState(State state) { mState = state; }

	protected virtual void OnHover(bool isOver) { if (isEnabled) SetState(isOver ? State.Hover : State.Normal); }
	protected virtual void OnPress(bool isPressed) { if (isEnabled) SetState(isPressed ? State.Pressed : State.Normal); }
}

public class UIButton : UIButtonColor
{
	public List<EventDelegate> onClick = new List<EventDelegate>();
	string mNormalSprite, mHoverSprite, mPressedSprite, mDisabledSprite;

	public string normalSprite { get { return mNormalSprite ?? SpriteName(); } set { mNormalSprite = value; if (mState == State.Normal) Show(value); } }
	public string hoverSprite { get { return mHoverSprite; } set { mHoverSprite = value; if (mState == State.Hover) Show(value); } }
	public string pressedSprite { get { return mPressedSprite; } set { mPressedSprite = value; if (mState == State.Pressed) Show(value); } }
	public string disabledSprite { get { return mDisabledSprite; } set { mDisabledSprite = value; if (mState == State.Disabled) Show(value); } }

	string SpriteName()
	{
		UISprite sp = tweenTarget.GetComponent<UISprite>();
		return sp != null ? sp.spriteName : null;
	}

	void Show(string sprite)
	{
		UISprite sp = tweenTarget.GetComponent<UISprite>();
		if (sp != null && !string.IsNullOrEmpty(sprite)) sp.spriteName = sprite;
	}

	protected override void SetState(State state)
	{
		if (mNormalSprite == null) mNormalSprite = SpriteName();
		base.SetState(state);
		string s = state == State.Hover ? mHoverSprite : state == State.Pressed ? mPressedSprite : state == State.Disabled ? mDisabledSprite : null;
		Show(string.IsNullOrEmpty(s) ? mNormalSprite : s);
	}

	protected virtual void OnClick()
	{
		if (isEnabled) EventDelegate.Execute(onClick);
	}
}

public class UIImageButton : MonoBehaviour
{
	public UISprite target;
	public string normalSprite, hoverSprite, pressedSprite, disabledSprite;
	bool mNoColliderEnabled = true;

	public bool isEnabled
	{
		get
		{
			Collider c = GetComponent<Collider>();
			return c != null ? c.enabled : mNoColliderEnabled;
		}
		set
		{
			Collider c = GetComponent<Collider>();
			if (c != null) c.enabled = value;
			else mNoColliderEnabled = value;
			Show(value ? normalSprite : disabledSprite);
		}
	}

	void Show(string sprite)
	{
		if (target == null) target = GetComponentInChildren<UISprite>();
		if (target != null && !string.IsNullOrEmpty(sprite)) target.spriteName = sprite;
	}

	void OnHover(bool isOver) { if (isEnabled) Show(isOver ? hoverSprite : normalSprite); }
	void OnPress(bool pressed) { if (isEnabled) Show(pressed ? pressedSprite : normalSprite); }
}

// Sends functionName (with this object as argument) to the target, or to its own object, when clicked.
public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	void OnClick()
	{
		if (!enabled || string.IsNullOrEmpty(functionName)) return;
		(target != null ? target : gameObject).SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}

public class UIToggle : UIWidgetContainer
{
	static readonly List<UIToggle> list = new List<UIToggle>();

	public int group;
	public bool startsActive;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	bool mIsActive;
	bool mStarted;

	// Before the toggle starts, the value only sets the state it starts in.
	public bool value
	{
		get { return mStarted ? mIsActive : startsActive; }
		set { if (!mStarted) startsActive = value; else Set(value); }
	}

	void OnEnable() { list.Add(this); }
	void OnDisable() { list.Remove(this); }

	void Start()
	{
		if (mStarted) return;
		mStarted = true;
		mIsActive = startsActive;
	}

	// A click switches the toggle, except that the chosen one of a group stays on.
	void OnClick()
	{
		if (!enabled || (value && group != 0)) return;
		value = !value;
	}

	// Switches the toggle; switching one of a group on switches the others of that group off. onChange runs on every change after the start.
	public void Set(bool state)
	{
		if (!mStarted) { startsActive = state; Start(); return; }
		if (mIsActive == state) return;
		if (state && group != 0)
			foreach (UIToggle t in list.ToArray())
				if (t != this && t.group == group) t.Set(false);
		mIsActive = state;
		EventDelegate.Execute(onChange);
	}
}

public class UIProgressBar : UIWidgetContainer
{
	public delegate void OnDragFinished();

	public UIWidget foregroundWidget;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	public OnDragFinished onDragFinished;

	protected float mValue = 1f;
	int mFullWidth;

	// 0..1; a change fills the foreground and runs onChange.
	public float value
	{
		get { return mValue; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (v == mValue) return;
			mValue = v;
			Fill();
			EventDelegate.Execute(onChange);
		}
	}

	// A filled sprite takes the value as fill amount; another foreground is resized to that share of its full width.
	void Fill()
	{
		if (foregroundWidget == null) return;
		UIBasicSprite sp = foregroundWidget as UIBasicSprite;
		if (sp != null && sp.type == UIBasicSprite.Type.Filled) { sp.fillAmount = mValue; return; }
		if (mFullWidth == 0) mFullWidth = foregroundWidget.width;
		foregroundWidget.width = Mathf.RoundToInt(mFullWidth * mValue);
	}

	// Dragging moves the value by the share of the bar's length dragged over.
	protected virtual void OnDrag(Vector2 delta)
	{
		if (!enabled || foregroundWidget == null) return;
		if (mFullWidth == 0) mFullWidth = foregroundWidget.width;
		value = mValue + delta.x / mFullWidth;
	}

	protected virtual void OnPress(bool pressed)
	{
		if (!pressed && enabled && onDragFinished != null) onDragFinished();
	}
}

public class UISlider : UIProgressBar
{
	public delegate void OnDragPressed();

	public OnDragPressed onDragPressed;
	float mAddValue;
	float mAddValueOffset;

	// The bonus share shown on top of the value.
	public void AddValue(float add) { mAddValue = add; }

	// Offset, in pixels, of the bonus overlay from the bar's end.
	public void SetAddValueOffset(float offset) { mAddValueOffset = offset; }

	protected override void OnPress(bool pressed)
	{
		if (pressed && enabled && onDragPressed != null) onDragPressed();
		base.OnPress(pressed);
	}
}

public class UIInput : UIWidgetContainer
{
	public UILabel label;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	string mValue = "";

	// The text typed in; the label shows it, and onChange runs when it changes.
	public string value
	{
		get { return mValue; }
		set
		{
			string v = value ?? "";
			if (label != null) label.text = v;
			if (v == mValue) return;
			mValue = v;
			EventDelegate.Execute(onChange);
		}
	}
}
