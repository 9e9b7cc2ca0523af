using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the UI animation of a prefab: the tweens under it run together for TotalTime seconds,
/// once or looping, and the CallbackList entries are sent to their targets when their time comes.
/// </summary>
public class UIAnimationCtrl : MonoBehaviour
{
	public int id;

	public int depth;

	public float TotalTime = 1f;

	public bool IsLoop = true;

	public bool StartPlay = true;

	public bool NoSetStruct = false;

	public UIAnimationCallback[] CallbackList;

	private bool _IsPlaying = false;

	private float _CurrTime = 0f;

	private List<bool> _Called = new List<bool>();

	private UITweener[] _Tweens;

	private UIWidget[] _Widgets;

	private int[] _WidgetDepths;

	public bool isPlaying
	{
		get { return _IsPlaying; }
	}

	void Start()
	{
		if (StartPlay)
		{
			Play();
		}
	}

	/// <summary>
	/// Finds the tweens and widgets under this object and keeps the widgets' own depths, to which
	/// SetDepth adds.
	/// </summary>
	public void InitUIAnimations()
	{
		_Tweens = GetComponentsInChildren<UITweener>(true);
		_Widgets = GetComponentsInChildren<UIWidget>(true);
		_WidgetDepths = new int[_Widgets.Length];
		for (int i = 0; i < _Widgets.Length; i++)
		{
			_WidgetDepths[i] = _Widgets[i].depth;
		}
	}

	public void SetDepth(int value)
	{
		if (_Widgets == null)
		{
			InitUIAnimations();
		}
		depth = value;
		for (int i = 0; i < _Widgets.Length; i++)
		{
			_Widgets[i].depth = _WidgetDepths[i] + value;
		}
	}

	public void SetLabelContext(string context, Color color, int size, int addDepth)
	{
		UILabel label = GetComponentInChildren<UILabel>(true);
		if (label == null)
		{
			return;
		}
		label.text = context;
		label.color = color;
		if (size > 0)
		{
			label.fontSize = size;
		}
		label.depth += addDepth;
	}

	public void Play()
	{
		if (_Tweens == null)
		{
			InitUIAnimations();
		}
		_CurrTime = 0f;
		ResetCalls();
		for (int i = 0; i < _Tweens.Length; i++)
		{
			_Tweens[i].ResetToBeginning();
			_Tweens[i].PlayForward();
		}
		_IsPlaying = true;
	}

	public void Stop()
	{
		_IsPlaying = false;
		_CurrTime = 0f;
		if (_Tweens == null)
		{
			return;
		}
		for (int i = 0; i < _Tweens.Length; i++)
		{
			_Tweens[i].enabled = false;
		}
	}

	/// <summary>
	/// Goes back to the first frame and holds there, shown.
	/// </summary>
	public void Pause()
	{
		Stop();
		if (_Tweens == null)
		{
			return;
		}
		for (int i = 0; i < _Tweens.Length; i++)
		{
			_Tweens[i].ResetToBeginning();
		}
	}

	/// <summary>
	/// Plays on from where Pause held the animation.
	/// </summary>
	public void PausePlay()
	{
		if (_Tweens == null)
		{
			InitUIAnimations();
		}
		ResetCalls();
		for (int i = 0; i < _Tweens.Length; i++)
		{
			_Tweens[i].enabled = true;
		}
		_IsPlaying = true;
	}

	void Update()
	{
		if (!_IsPlaying)
		{
			return;
		}
		_CurrTime += Time.deltaTime;
		if (CallbackList != null)
		{
			for (int i = 0; i < CallbackList.Length && i < _Called.Count; i++)
			{
				UIAnimationCallback callback = CallbackList[i];
				if (!_Called[i] && callback != null && _CurrTime >= callback._CallbackTime)
				{
					_Called[i] = true;
					if (callback._CallbackTarget != null && !string.IsNullOrEmpty(callback._CallbackFunction))
					{
						callback._CallbackTarget.SendMessage(callback._CallbackFunction, SendMessageOptions.DontRequireReceiver);
					}
				}
			}
		}
		if (_CurrTime >= TotalTime)
		{
			if (IsLoop)
			{
				Play();
			}
			else
			{
				_IsPlaying = false;
			}
		}
	}

	private void ResetCalls()
	{
		_Called.Clear();
		int count = CallbackList == null ? 0 : CallbackList.Length;
		for (int i = 0; i < count; i++)
		{
			_Called.Add(false);
		}
	}
}
