using System;
using System.Collections.Generic;
using net_pb;
using UnityEngine;

/// <summary>
/// Status button that cycles through the active boosts, showing each icon and its remaining
/// seconds; it switches every 3 seconds when more than one boost is shown.
/// </summary>
public class BufferBtnState : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Shared across every instance and rebuilt by InitBufferBtnState; entry 0 drives the first
	/// icon shown, and an entry with id -1 stands for the pirate attack march.
	/// </summary>
	public static List<PBBoostsLimitCount> buffState = new List<PBBoostsLimitCount>();
	public UITexture Tex;
	private string TexStr;
	public UISprite NormolSp;
	public UISprite KuangSpr;
	public TweenColor TColor;
	private double nowTime;
	private double totalTime;
	public UILabel ProBarLbl;
	private float tick_time = 3f;
	private UIGrid grid;
	private int Index;
	private bool disappear;
	private int buffCount;
	public GameObject RedPoint;
	private long PriOldTime;

	private void Awake()
	{
		this.grid = this.gameObject.transform.parent.gameObject.GetComponent<UIGrid>();
	}

	private void OnEnable()
	{
		this.RedPointActivy();
		// Each subscription made here is removed in OnDisable with a matching delegate, so
		// re-enabling never stacks handlers.
		Game.Instance.BuffUpdate += new Game.OnBuffUpdate(this.InitBufferBtnState);
		Game.Instance.BufferInit += new Game.OnBuffInit(this.InitBufferBtnState);
		Game.Instance.S2CPlayerMarchChangeEvt += new Game.OnS2CPlayerMarchChange(this.UpDataMarchChange);
		if (Game.AllBuffMgr != null)
		{
			Game.AllBuffMgr.RedPointEvent += new AllBuffMgr.RedPoint(this.RedPointActivy);
		}
		this.InitBufferBtnState();
		// Delayed so the grid lays out after this button's visibility has been set for the frame.
		base.Invoke("Reposition", 0.2f);
	}

	private void OnDisable()
	{
		Game.Instance.BuffUpdate -= new Game.OnBuffUpdate(this.InitBufferBtnState);
		Game.Instance.BufferInit -= new Game.OnBuffInit(this.InitBufferBtnState);
		Game.Instance.S2CPlayerMarchChangeEvt -= new Game.OnS2CPlayerMarchChange(this.UpDataMarchChange);
		if (Game.AllBuffMgr != null)
		{
			Game.AllBuffMgr.RedPointEvent -= new AllBuffMgr.RedPoint(this.RedPointActivy);
		}
	}

	public void RedPointActivy()
	{
		if (this.RedPoint != null && Game.AllBuffMgr != null)
		{
			this.RedPoint.SetActive(Game.AllBuffMgr.m_ISFirstClick);
		}
	}

	private void Reposition()
	{
		if (this.grid != null)
		{
			this.grid.Reposition();
			this.grid.repositionNow = true;
		}
	}

	/// <summary>
	/// Rebuilds the list first, then makes sure exactly one id -1 entry reflects the current pirate
	/// march, or removes it when there is none.
	/// </summary>
	private void UpDataMarchChange(PBMarchInfo info)
	{
		this.InitBufferBtnState();
		PBMarchInfo pirateAttackMarch = Game.MyMarchListMgr.GetPirateAttackMarch();
		if (pirateAttackMarch != null)
		{
			PBBoostsLimitCount pBBoostsLimitCount = new PBBoostsLimitCount();
			pBBoostsLimitCount.begin_time = (int)pirateAttackMarch.curTime;
			pBBoostsLimitCount.end_time = (int)pirateAttackMarch.targetTime;
			this.PriOldTime = 0L;
			// Server time is divided by 1000 here and elsewhere; getUpdateTime subtracts seconds
			// elapsed since this stamp from the pirate duration.
			this.PriOldTime = Game.GetServerTimeSeconds() / 1000L;
			pBBoostsLimitCount.id = -1;
			bool flag = false;
			if (BufferBtnState.buffState.Count > 0)
			{
				// Every id -1 entry is replaced rather than only the first, so duplicates would
				// all share the new object.
				for (int i = 0; i < BufferBtnState.buffState.Count; i++)
				{
					bool flag2 = BufferBtnState.buffState[i].id == -1;
					if (flag2)
					{
						flag = true;
						BufferBtnState.buffState[i] = pBBoostsLimitCount;
					}
				}
				bool flag3 = !flag;
				if (flag3)
				{
					BufferBtnState.buffState.Add(pBBoostsLimitCount);
				}
			}
			else
			{
				BufferBtnState.buffState.Add(pBBoostsLimitCount);
			}
		}
		else
		{
			bool flag4 = BufferBtnState.buffState.Count > 0;
			if (flag4)
			{
				for (int j = 0; j < BufferBtnState.buffState.Count; j++)
				{
					bool flag5 = BufferBtnState.buffState[j].id == -1;
					if (flag5)
					{
						// The loop stops after the first removal, so only one pirate entry is
						// dropped per call.
						BufferBtnState.buffState.RemoveAt(j);
						break;
					}
				}
			}
		}
	}

	private void Update()
	{
		// Cycling starts only with two or more entries; a single boost keeps a steady icon.
		bool flag = BufferBtnState.buffState.Count > 1;
		if (flag)
		{
			this.disappear = true;
		}
		bool flag2 = this.disappear;
		if (flag2)
		{
			this.tick_time -= RealTime.deltaTime;
			bool flag3 = this.tick_time <= 0f;
			if (flag3)
			{
				this.SetIconChange();
			}
		}
		bool flag4 = this.ProBarLbl != null && this.ProBarLbl.gameObject.activeSelf;
		if (flag4)
		{
			// Counts down locally by real frame time between server refreshes; on reaching below
			// zero the list is rebuilt from BufferMgr.
			this.nowTime -= RealTime.deltaTime;
			bool flag5 = this.nowTime < 0.0;
			if (flag5)
			{
				this.ProBarLbl.gameObject.SetActive(false);
				this.InitBufferBtnState();
			}
			// The casted integer second count drives the label, so 12.7 seconds shows as 12.
			this.ProBarLbl.text = string.Format(((int)this.nowTime).ToSmartTimeFormatString(), new object[0]);
		}
	}

	private void InitBufferBtnState()
	{
		// Pirate entry is added before item boosts so it is always shown first when present.
		BufferBtnState.buffState.Clear();
		PBMarchInfo pirateAttackMarch = Game.MyMarchListMgr.GetPirateAttackMarch();
		bool flag = pirateAttackMarch != null;
		if (flag)
		{
			PBBoostsLimitCount pBBoostsLimitCount = new PBBoostsLimitCount();
			pBBoostsLimitCount.begin_time = (int)pirateAttackMarch.curTime;
			pBBoostsLimitCount.end_time = (int)pirateAttackMarch.targetTime;
			this.PriOldTime = 0L;
			this.PriOldTime = Game.GetServerTimeSeconds() / 1000L;
			pBBoostsLimitCount.id = -1;
			BufferBtnState.buffState.Add(pBBoostsLimitCount);
		}
		foreach (PBBoostsLimitCount current in BufferMgr.itemUserBuff.Values)
		{
			bool ifShowByBoostsID = BufferMgr.GetIfShowByBoostsID(current.id);
			if (ifShowByBoostsID)
			{
				BufferBtnState.buffState.Add(current);
			}
		}
		// With nothing to show, the plain sprite replaces the texture and cycling stops.
		bool flag2 = BufferBtnState.buffState.Count == 0;
		if (flag2)
		{
			this.disappear = false;
			this.KuangSpr.gameObject.SetActive(false);
			bool activeSelf = this.ProBarLbl.gameObject.activeSelf;
			if (activeSelf)
			{
				this.ProBarLbl.gameObject.SetActive(false);
			}
			this.NormolSp.gameObject.SetActive(true);
			bool flag3 = this.Tex != null;
			if (flag3)
			{
				this.Tex.gameObject.SetActive(false);
			}
			this.disappear = false;
		}
		else
		{
			this.NormolSp.gameObject.SetActive(false);
			bool flag4 = this.Tex != null;
			if (flag4)
			{
				this.Tex.gameObject.SetActive(true);
			}
			bool flag5 = BufferBtnState.buffState.Count >= 1;
			if (flag5)
			{
				bool flag6 = this.ProBarLbl != null && !this.ProBarLbl.gameObject.activeSelf;
				if (flag6)
				{
					this.ProBarLbl.gameObject.SetActive(true);
				}
				this.disappear = false;
				bool flag7 = this.Tex != null;
				if (flag7)
				{
					this.Tex.color = new UnityEngine.Color(1f, 1f, 1f, 1f);
				}
				this.getUpdateTime(BufferBtnState.buffState[0]);
				string icon = ExlField_Buff.GetIcon(this.GetBufferBol(BufferBtnState.buffState[0].id));
				this.TexStr = icon;
				this.Tex.mainTexture = GameAssetCache.LoadTexture(this.TexStr, true, true, true, true, true, null, new DownLoadEndCallback(this.DownLoadAssetCallback));
			}
			// With one entry the tween is parked at full opacity, so the icon does not fade.
			bool flag8 = BufferBtnState.buffState.Count == 1;
			if (flag8)
			{
				this.TweenAlphaFinish();
			}
			this.KuangSpr.gameObject.SetActive(true);
			bool flag9 = this.Tex != null;
			if (flag9)
			{
				this.Tex.color = new UnityEngine.Color(1f, 1f, 1f, 1f);
			}
		}
	}

	/// <summary>
	/// Maps a boost id to the Buff table row ID by linear scan; returns 0 when no row matches. The
	/// upper bound is inclusive, so a null row at the end is skipped by the null check.
	/// </summary>
	private int GetBufferBol(int boostsId)
	{
		for (int i = 0; i <= ExlDataMgr.Buff.GetRowCount(); i++)
		{
			ExlRow rowByIndex = ExlDataMgr.Buff.GetRowByIndex(i);
			bool flag = rowByIndex != null;
			if (flag)
			{
				bool flag2 = (int)rowByIndex.GetRowField(ExlField_Buff.BoostsID) == boostsId;
				if (flag2)
				{
					return (int)rowByIndex.GetRowField(ExlField_Buff.ID);
				}
			}
		}
		return 0;
	}

	public void TweenAlphaFinish()
	{
		this.TColor.to = new UnityEngine.Color(1f, 1f, 1f, 1f);
		this.TColor.enabled = false;
	}

	/// <summary>
	/// Advances to the next entry and restarts a 3 second fade from opaque to 40% alpha. Index
	/// wraps to 0 once it passes the last entry, so a list that shrank cannot be over-read.
	/// </summary>
	public void SetIconChange()
	{
		this.tick_time = 3f;
		this.TColor.ResetToBeginning();
		this.TColor.from = new UnityEngine.Color(1f, 1f, 1f, 1f);
		this.TColor.to = new UnityEngine.Color(1f, 1f, 1f, 0.4f);
		this.TColor.duration = 3f;
		this.TColor.enabled = true;
		bool flag = this.Index > BufferBtnState.buffState.Count - 1;
		if (flag)
		{
			this.Index = 0;
		}
		string text = "Textures/CommonIcons/BUFF-bufftubiao";
		PBBoostsLimitCount pBBoostsLimitCount = new PBBoostsLimitCount();
		pBBoostsLimitCount = BufferBtnState.buffState[this.Index];
		this.Index++;
		this.getUpdateTime(pBBoostsLimitCount);
		bool flag2 = pBBoostsLimitCount == null;
		if (flag2)
		{
			this.Index = 0;
			this.TexStr = text;
			bool flag3 = this.Tex != null;
			if (flag3)
			{
				this.Tex.mainTexture = GameAssetCache.LoadTexture(this.TexStr, true, true, true, true, true, null, new DownLoadEndCallback(this.DownLoadAssetCallback));
			}
			this.tick_time = 3f;
			this.disappear = false;
		}
		else
		{
			bool flag4 = this.ProBarLbl != null && !this.ProBarLbl.gameObject.activeSelf;
			if (flag4)
			{
				this.ProBarLbl.gameObject.SetActive(true);
			}
			text = ExlField_Buff.GetIcon(this.GetBufferBol(pBBoostsLimitCount.id));
			this.TexStr = text;
			bool flag5 = this.Tex != null;
			if (flag5)
			{
				this.Tex.mainTexture = GameAssetCache.LoadTexture(this.TexStr, true, true, true, true, true, null, new DownLoadEndCallback(this.DownLoadAssetCallback));
			}
			this.tick_time = 3f;
			this.disappear = true;
		}
	}

	/// <summary>
	/// The texture may still be downloading; only a finished asset whose name matches the current
	/// icon (case-insensitively) is reapplied, so a late callback for an older icon is ignored.
	/// </summary>
	private void DownLoadAssetCallback(string assetName)
	{
		bool flag = string.IsNullOrEmpty(assetName);
		if (!flag)
		{
			assetName = assetName.ToLower();
			bool flag2 = this.TexStr.ToLower() == assetName;
			if (flag2)
			{
				this.Tex.mainTexture = GameAssetCache.LoadTexture(this.TexStr, true, true, true, true, true, null, new DownLoadEndCallback(this.DownLoadAssetCallback));
			}
		}
	}

	/// <summary>
	/// Pirate entries count down from the march length minus seconds since PriOldTime; item boosts
	/// use end_time minus server seconds. Example: end 1000, now 940 gives 60.
	/// </summary>
	private void getUpdateTime(PBBoostsLimitCount bufferInfo)
	{
		bool flag = bufferInfo.id == -1;
		if (flag)
		{
			float num = 0f;
			bool flag2 = this.PriOldTime > 0L;
			if (flag2)
			{
				num = Game.GetServerTimeSeconds() / 1000L - this.PriOldTime;
			}
			this.nowTime = bufferInfo.end_time - bufferInfo.begin_time - num;
		}
		else
		{
			this.nowTime = Mathf.Abs(bufferInfo.end_time - Game.GetServerTimeSeconds() / 1000L);
			this.totalTime = bufferInfo.end_time - bufferInfo.begin_time;
		}
	}

	private void OnClick()
	{
		// The pirate timestamp is handed on so the list window computes the same elapsed time.
		ComponentBase cmpt = WorldUIMain.Instance.OpenWindowsBase("Prefabs/BufferUI/BufferUI", 0);
		BufferUI bufferUI = (BufferUI)cmpt;
		bufferUI.PriOldTime = this.PriOldTime;
	}

	/// <summary>
	/// True when there is nothing to show: an empty dictionary, or one entry whose boost is hidden.
	/// </summary>
	private bool CheckSpecialBuff(Dictionary<int, PBBoostsLimitCount> dict)
	{
		bool flag = dict.Count == 0;
		bool result;
		if (flag)
		{
			result = true;
		}
		else
		{
			foreach (PBBoostsLimitCount current in dict.Values)
			{
				bool flag2 = dict.Count == 1 && !BufferMgr.GetIfShowByBoostsID(current.id);
				if (flag2)
				{
					result = true;
					return result;
				}
				break;
			}
			result = false;
		}
		return result;
	}
}
