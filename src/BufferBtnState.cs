/*
 * Drives one button that shows the icon and remaining time of the player's active timed boosts,
 * plus an entry with id -1 built from the current pirate attack march. InitBufferBtnState rebuilds
 * the static buffState list from that march and BufferMgr.itemUserBuff whenever the game raises
 * its buff or march events, then shows the first entry's icon and countdown. Update counts the
 * label down each frame and, while two or more entries exist, moves to the next entry every three
 * seconds with a fading color tween. Clicking opens BufferUI and passes it the pirate timestamp,
 * so both views measure elapsed time from the same moment.
 */
using System;
using System.Collections.Generic;
using net_pb;
using UnityEngine;

public class BufferBtnState : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Static, so every instance shares one list. Each rebuild clears it, puts the pirate entry (id
	/// -1) first when present and adds the shown boosts after it.
	/// </summary>
	public static List<PBBoostsLimitCount> buffState = new List<PBBoostsLimitCount>();
	public UITexture Tex;
	private string TexStr;
	public UISprite NormolSp;
	public UISprite KuangSpr;
	public TweenColor TColor;
	/// <summary>
	/// Seconds left on the entry whose countdown is displayed; getUpdateTime sets it and Update
	/// subtracts frame time from it.
	/// </summary>
	private double nowTime;
	private double totalTime;
	public UILabel ProBarLbl;
	/// <summary>
	/// Seconds until the next icon rotation; SetIconChange sets it back to 3.
	/// </summary>
	private float tick_time = 3f;
	private UIGrid grid;
	/// <summary>
	/// Position of the next entry SetIconChange will show; it wraps to 0 once it passes the end of
	/// the list.
	/// </summary>
	private int Index;
	/// <summary>
	/// True while the icon rotates between entries; Update sets it on any frame where the list
	/// holds more than one entry.
	/// </summary>
	private bool disappear;
	private int buffCount;
	public GameObject RedPoint;
	/// <summary>
	/// Server time in whole seconds when the pirate entry was last built. getUpdateTime subtracts
	/// it from the current time to get elapsed seconds, and 0 means no stamp.
	/// </summary>
	private long PriOldTime;

	private void Awake()
	{
		// Expects the button to sit directly under a UIGrid; otherwise grid stays null and
		// Reposition does nothing.
		this.grid = this.gameObject.transform.parent.gameObject.GetComponent<UIGrid>();
	}

	private void OnEnable()
	{
		this.RedPointActivy();
		// Each subscription here has a matching removal in OnDisable, so a disabled button gets no
		// events.
		Game.Instance.BuffUpdate += new Game.OnBuffUpdate(this.InitBufferBtnState);
		Game.Instance.BufferInit += new Game.OnBuffInit(this.InitBufferBtnState);
		Game.Instance.S2CPlayerMarchChangeEvt += new Game.OnS2CPlayerMarchChange(this.UpDataMarchChange);
		if (Game.AllBuffMgr != null)
		{
			Game.AllBuffMgr.RedPointEvent += new AllBuffMgr.RedPoint(this.RedPointActivy);
		}
		this.InitBufferBtnState();
		// Waits 0.2 seconds so the grid lays out after this frame's activation changes.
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

	/// <summary>
	/// Shows the red point while AllBuffMgr.m_ISFirstClick is true; BufferUI.Init clears that flag
	/// and calls RunRedPointEvent.
	/// </summary>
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
	/// After a full rebuild, refreshes the pirate entry. With a pirate march, every id -1 entry is
	/// overwritten with fresh times, or one is appended if none exists. Without a march, only the
	/// first id -1 entry is removed, because of the break.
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
			// The stamp is taken in the same step as the entry's times, so elapsed seconds count
			// from zero.
			this.PriOldTime = Game.GetServerTimeMilliseconds() / 1000L;
			pBBoostsLimitCount.id = -1;
			bool replacedPirate = false;
			if (BufferBtnState.buffState.Count > 0)
			{
				for (int i = 0; i < BufferBtnState.buffState.Count; i++)
				{
					bool isPirateEntry = BufferBtnState.buffState[i].id == -1;
					if (isPirateEntry)
					{
						replacedPirate = true;
						BufferBtnState.buffState[i] = pBBoostsLimitCount;
					}
				}
				bool pirateMissing = !replacedPirate;
				if (pirateMissing)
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
			bool hasEntries = BufferBtnState.buffState.Count > 0;
			if (hasEntries)
			{
				for (int j = 0; j < BufferBtnState.buffState.Count; j++)
				{
					bool isPirateEntry = BufferBtnState.buffState[j].id == -1;
					if (isPirateEntry)
					{
						BufferBtnState.buffState.RemoveAt(j);
						break;
					}
				}
			}
		}
	}

	private void Update()
	{
		// A single entry never starts rotation here; rotation needs at least two entries.
		bool hasSeveral = BufferBtnState.buffState.Count > 1;
		if (hasSeveral)
		{
			this.disappear = true;
		}
		bool isCycling = this.disappear;
		if (isCycling)
		{
			// Uses RealTime.deltaTime, so the countdown follows real seconds.
			this.tick_time -= RealTime.deltaTime;
			bool tickDone = this.tick_time <= 0f;
			if (tickDone)
			{
				this.SetIconChange();
			}
		}
		bool timerShown = this.ProBarLbl != null && this.ProBarLbl.gameObject.activeSelf;
		if (timerShown)
		{
			this.nowTime -= RealTime.deltaTime;
			// Once the countdown drops below zero, the label hides and the list is rebuilt, which
			// drops entries the managers no longer report.
			bool timeUp = this.nowTime < 0.0;
			if (timeUp)
			{
				this.ProBarLbl.gameObject.SetActive(false);
				this.InitBufferBtnState();
			}
			// nowTime is cut to an int before formatting, so 59.7 is formatted as 59.
			this.ProBarLbl.text = string.Format(((int)this.nowTime).ToSmartTimeFormatString(), new object[0]);
		}
	}

	/// <summary>
	/// Clears and refills buffState, then switches between the empty look (only NormolSp shown,
	/// frame and label hidden) and the active look (Tex with the first entry's icon, frame and
	/// label shown).
	/// </summary>
	private void InitBufferBtnState()
	{
		BufferBtnState.buffState.Clear();
		PBMarchInfo pirateAttackMarch = Game.MyMarchListMgr.GetPirateAttackMarch();
		bool hasPirate = pirateAttackMarch != null;
		if (hasPirate)
		{
			PBBoostsLimitCount pBBoostsLimitCount = new PBBoostsLimitCount();
			pBBoostsLimitCount.begin_time = (int)pirateAttackMarch.curTime;
			pBBoostsLimitCount.end_time = (int)pirateAttackMarch.targetTime;
			this.PriOldTime = 0L;
			this.PriOldTime = Game.GetServerTimeMilliseconds() / 1000L;
			pBBoostsLimitCount.id = -1;
			BufferBtnState.buffState.Add(pBBoostsLimitCount);
		}
		// Only boosts that BufferMgr.GetIfShowByBoostsID accepts join the list.
		foreach (PBBoostsLimitCount boost in BufferMgr.itemUserBuff.Values)
		{
			bool ifShowByBoostsID = BufferMgr.GetIfShowByBoostsID(boost.id);
			if (ifShowByBoostsID)
			{
				BufferBtnState.buffState.Add(boost);
			}
		}
		bool isEmpty = BufferBtnState.buffState.Count == 0;
		if (isEmpty)
		{
			this.disappear = false;
			this.KuangSpr.gameObject.SetActive(false);
			bool activeSelf = this.ProBarLbl.gameObject.activeSelf;
			if (activeSelf)
			{
				this.ProBarLbl.gameObject.SetActive(false);
			}
			this.NormolSp.gameObject.SetActive(true);
			bool hasTex = this.Tex != null;
			if (hasTex)
			{
				this.Tex.gameObject.SetActive(false);
			}
			this.disappear = false;
		}
		else
		{
			this.NormolSp.gameObject.SetActive(false);
			bool hasTexToShow = this.Tex != null;
			if (hasTexToShow)
			{
				this.Tex.gameObject.SetActive(true);
			}
			bool hasEntry = BufferBtnState.buffState.Count >= 1;
			if (hasEntry)
			{
				bool timerHidden = this.ProBarLbl != null && !this.ProBarLbl.gameObject.activeSelf;
				if (timerHidden)
				{
					this.ProBarLbl.gameObject.SetActive(true);
				}
				// Stops rotation for now; Update turns it back on next frame if two or more
				// entries exist.
				this.disappear = false;
				bool hasTexToTint = this.Tex != null;
				if (hasTexToTint)
				{
					this.Tex.color = new UnityEngine.Color(1f, 1f, 1f, 1f);
				}
				// The first entry drives the countdown and icon until rotation moves on.
				this.getUpdateTime(BufferBtnState.buffState[0]);
				string icon = ExlField_Buff.GetIcon(this.GetBufferBol(BufferBtnState.buffState[0].id));
				this.TexStr = icon;
				// LoadTexture may finish later; DownLoadAssetCallback then reloads the icon if
				// TexStr still names it.
				this.Tex.mainTexture = GameAssetCache.LoadTexture(this.TexStr, true, true, true, true, true, null, new DownLoadEndCallback(this.DownLoadAssetCallback));
			}
			bool singleEntry = BufferBtnState.buffState.Count == 1;
			if (singleEntry)
			{
				// With one entry the tween is disabled and its target set fully opaque, so the
				// icon does not fade.
				this.TweenAlphaFinish();
			}
			this.KuangSpr.gameObject.SetActive(true);
			bool hasTexToReset = this.Tex != null;
			if (hasTexToReset)
			{
				this.Tex.color = new UnityEngine.Color(1f, 1f, 1f, 1f);
			}
		}
	}

	/// <summary>
	/// Scans the Buff table for the row whose BoostsID equals boostsId and returns that row's ID.
	/// Null rows are skipped, and 0 is returned when nothing matches.
	/// </summary>
	private int GetBufferBol(int boostsId)
	{
		for (int i = 0; i <= ExlDataMgr.Buff.GetRowCount(); i++)
		{
			ExlRow buffRow = ExlDataMgr.Buff.GetRowByIndex(i);
			bool hasRow = buffRow != null;
			if (hasRow)
			{
				bool matches = (int)buffRow.GetRowField(ExlField_Buff.BoostsID) == boostsId;
				if (matches)
				{
					return (int)buffRow.GetRowField(ExlField_Buff.ID);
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
	/// Moves rotation on by one entry. It restarts the tween fading from alpha 1 to 0.4 over 3
	/// seconds, shows the entry at Index, then increments Index. With three entries, successive
	/// calls show indices 0, 1, 2, 0.
	/// </summary>
	public void SetIconChange()
	{
		this.tick_time = 3f;
		this.TColor.ResetToBeginning();
		this.TColor.from = new UnityEngine.Color(1f, 1f, 1f, 1f);
		this.TColor.to = new UnityEngine.Color(1f, 1f, 1f, 0.4f);
		this.TColor.duration = 3f;
		this.TColor.enabled = true;
		bool indexPastEnd = this.Index > BufferBtnState.buffState.Count - 1;
		if (indexPastEnd)
		{
			this.Index = 0;
		}
		string iconPath = "Textures/CommonIcons/BUFF-bufftubiao";
		PBBoostsLimitCount pBBoostsLimitCount = new PBBoostsLimitCount();
		pBBoostsLimitCount = BufferBtnState.buffState[this.Index];
		this.Index++;
		this.getUpdateTime(pBBoostsLimitCount);
		// A null entry falls back to the fixed common icon and stops rotation.
		bool noEntry = pBBoostsLimitCount == null;
		if (noEntry)
		{
			this.Index = 0;
			this.TexStr = iconPath;
			bool hasTex = this.Tex != null;
			if (hasTex)
			{
				this.Tex.mainTexture = GameAssetCache.LoadTexture(this.TexStr, true, true, true, true, true, null, new DownLoadEndCallback(this.DownLoadAssetCallback));
			}
			this.tick_time = 3f;
			this.disappear = false;
		}
		else
		{
			bool timerHidden = this.ProBarLbl != null && !this.ProBarLbl.gameObject.activeSelf;
			if (timerHidden)
			{
				this.ProBarLbl.gameObject.SetActive(true);
			}
			iconPath = ExlField_Buff.GetIcon(this.GetBufferBol(pBBoostsLimitCount.id));
			this.TexStr = iconPath;
			bool hasTex = this.Tex != null;
			if (hasTex)
			{
				this.Tex.mainTexture = GameAssetCache.LoadTexture(this.TexStr, true, true, true, true, true, null, new DownLoadEndCallback(this.DownLoadAssetCallback));
			}
			this.tick_time = 3f;
			this.disappear = true;
		}
	}

	/// <summary>
	/// Compares names without regard to case and ignores downloads for icons that are no longer
	/// current, because rotation may have changed TexStr since the request.
	/// </summary>
	private void DownLoadAssetCallback(string assetName)
	{
		bool noAsset = string.IsNullOrEmpty(assetName);
		if (!noAsset)
		{
			assetName = assetName.ToLower();
			bool isCurrentIcon = this.TexStr.ToLower() == assetName;
			if (isCurrentIcon)
			{
				this.Tex.mainTexture = GameAssetCache.LoadTexture(this.TexStr, true, true, true, true, true, null, new DownLoadEndCallback(this.DownLoadAssetCallback));
			}
		}
	}

	/// <summary>
	/// Pirate entry: nowTime = end_time - begin_time - elapsed. For example, begin 1000, end 1600,
	/// stamped at 5000 and now 5030 gives 600 - 30 = 570. Other entries: nowTime = |end_time - now|
	/// in seconds, so end 2000 at now 1900 gives 100.
	/// </summary>
	private void getUpdateTime(PBBoostsLimitCount bufferInfo)
	{
		bool isPirate = bufferInfo.id == -1;
		if (isPirate)
		{
			float elapsed = 0f;
			bool hasStamp = this.PriOldTime > 0L;
			if (hasStamp)
			{
				elapsed = Game.GetServerTimeMilliseconds() / 1000L - this.PriOldTime;
			}
			this.nowTime = bufferInfo.end_time - bufferInfo.begin_time - elapsed;
		}
		else
		{
			this.nowTime = Mathf.Abs(bufferInfo.end_time - Game.GetServerTimeMilliseconds() / 1000L);
			this.totalTime = bufferInfo.end_time - bufferInfo.begin_time;
		}
	}

	private void OnClick()
	{
		// Passes PriOldTime so the window's pirate item uses the same stamp for elapsed time.
		ComponentBase cmpt = WorldUIMain.Instance.OpenWindowsBase("Prefabs/BufferUI/BufferUI", 0);
		BufferUI bufferUI = (BufferUI)cmpt;
		bufferUI.PriOldTime = this.PriOldTime;
	}

	/// <summary>
	/// Returns true when dict is empty or holds exactly one boost that GetIfShowByBoostsID rejects;
	/// every other case returns false. The break means only the first value is ever examined.
	/// </summary>
	private bool CheckSpecialBuff(Dictionary<int, PBBoostsLimitCount> dict)
	{
		bool isEmpty = dict.Count == 0;
		bool result;
		if (isEmpty)
		{
			result = true;
		}
		else
		{
			foreach (PBBoostsLimitCount boost in dict.Values)
			{
				bool onlyHidden = dict.Count == 1 && !BufferMgr.GetIfShowByBoostsID(boost.id);
				if (onlyHidden)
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
