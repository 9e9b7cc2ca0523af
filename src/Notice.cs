/*
 * Plays queued text as a horizontally scrolling notice bar. InitNotice queues items, and
 * BeginNotice, also the finish callback of the reopening scale tween, starts the first one. Each
 * item scrolls count times with interval-second pauses, and TweenFinish steps to the next pass or
 * item. When the queue runs empty, the bar shrinks to zero width, and TweenScaleFinish then
 * reopens it if items arrived meanwhile or hides it. isShow keeps it to one item at a time.
 */
using System.Collections.Generic;
using UnityEngine;

public class NoticeItem
{
	public string notice;

	public int count;

	public float interval;
}

public class Notice : MonoBehaviour
{
	public UILabel Des;

	public TweenPosition Tp;

	private float MoveSpeed;

	private int DesWidth;

	private int PlayCount;

	private List<NoticeItem> desList = new List<NoticeItem>();

	public bool isShow;

	private int _CurrCount;

	private NoticeItem _CurrItem;

	private bool _IsTweenScaleEnd;

	private void Awake()
	{
		MoveSpeed = int.Parse(ExlField_GameConfig.GetArg2(70).ToString());
		isShow = false;
	}

	private void Start()
	{
	}

	public void InitNotice(string noticemessage, int count = 1, float interval = 0.1f)
	{
		NoticeItem noticeItem = new NoticeItem();
		noticeItem.notice = noticemessage.Replace("\n", "  ");
		noticeItem.count = count;
		noticeItem.interval = interval;
		desList.Add(noticeItem);
		// Items added while the bar is fully open start at once if nothing is playing; otherwise
		// they wait in the queue.
		if (_IsTweenScaleEnd)
		{
			ShowNotice();
		}
	}

	public void BeginNotice()
	{
		if (!isShow)
		{
			ShowNotice();
		}
		_IsTweenScaleEnd = true;
	}

	private void ShowNotice()
	{
		if (!isShow)
		{
			if (desList.Count <= 0)
			{
				EndNotice();
				return;
			}
			isShow = true;
			if (Des != null && !Des.gameObject.activeSelf)
			{
				Des.gameObject.SetActive(value: true);
			}
			_CurrItem = desList[0];
			Des.text = _CurrItem.notice;
			DesWidth = Des.width;
			PlayCount = _CurrItem.count;
			MoveTarget();
		}
	}

	private void MoveTarget()
	{
		// Scrolls from x 250 to -(width+250), a distance of width+500 covered at MoveSpeed, so the
		// speed stays the same whatever the text length: width 300 at speed 100 covers 800 units
		// in 8 seconds.
		Tp.from = new Vector3(250f, 0f, 0f);
		Tp.to = new Vector3(-DesWidth - 250, 0f, 0f);
		Tp.duration = (DesWidth + 500f) / MoveSpeed;
		Tp.ResetToBeginning();
		Tp.enabled = true;
		PlayCount--;
	}

	public void TweenFinish()
	{
		if (_CurrItem == null || PlayCount < 1)
		{
			PlayNext();
		}
		else
		{
			Invoke("LoopPlayNext", _CurrItem.interval);
		}
	}

	private void LoopPlayNext()
	{
		if (PlayCount > 0)
		{
			MoveTarget();
		}
		else
		{
			PlayNext();
		}
	}

	/// <summary>
	/// Drops the finished head item, which stays in desList while it plays, and clears isShow so
	/// ShowNotice can start the next one.
	/// </summary>
	private void PlayNext()
	{
		if (desList.Count >= 1)
		{
			desList.RemoveAt(0);
		}
		isShow = false;
		ShowNotice();
	}

	private void EndNotice()
	{
		isShow = false;
		if (Des != null && Des.gameObject.activeSelf)
		{
			Des.gameObject.SetActive(value: false);
		}
		TweenScale componentInChildren = base.gameObject.GetComponentInChildren<TweenScale>();
		componentInChildren.from = componentInChildren.gameObject.transform.localScale;
		componentInChildren.to = new Vector3(0f, componentInChildren.gameObject.transform.localScale.y, componentInChildren.gameObject.transform.localScale.z);
		componentInChildren.callWhenFinished = "TweenScaleFinish";
		componentInChildren.eventReceiver = base.gameObject;
		componentInChildren.ResetToBeginning();
		componentInChildren.PlayForward();
	}

	public void TweenScaleFinish()
	{
		// Cleared so that InitNotice only queues items until the bar has reopened.
		_IsTweenScaleEnd = false;
		if (desList.Count > 0)
		{
			TweenScale scaleTween = GetComponent<TweenScale>();
			scaleTween.from = new Vector3(0f, scaleTween.gameObject.transform.localScale.y, scaleTween.gameObject.transform.localScale.z);
			scaleTween.to = new Vector3(1f, scaleTween.gameObject.transform.localScale.y, scaleTween.gameObject.transform.localScale.z);
			scaleTween.callWhenFinished = "BeginNotice";
			scaleTween.eventReceiver = base.gameObject;
			scaleTween.ResetToBeginning();
			scaleTween.PlayForward();
			base.gameObject.SetActive(value: true);
		}
		else
		{
			base.gameObject.SetActive(value: false);
		}
	}
}
