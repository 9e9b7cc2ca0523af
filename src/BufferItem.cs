/*
 * One row of the buff list, in one of two modes. As an AllBuff row (the Init that takes a bool) it
 * only shows table text and an icon. As a Buff row (the other Init) it can show a countdown for an
 * active boost or for the pirate attack march. While flag is set, Update counts nowTime down,
 * writes the prefix text and time to the label and fills the slider. RefreshUI re-reads
 * BufferMgr.itemUserBuff on each buff update, and clicking opens either the AllBuff window or the
 * item-use window, whose use callback is CheckGetState.
 */
using System;
using System.Collections.Generic;
using net_pb;
using UnityEngine;

public class BufferItem : MonoBehaviour
{
	public UITexture image;
	private string imageStr;
	public UILabel title;
	public UILabel des;
	public UILabel ProBarLbl;
	public GameObject slider;
	public UISprite bgSprite;
	[HideInInspector]
	public ExlRow row;
	public UILabel iconJiaobiao;
	private string _strctText;
	/// <summary>
	/// Set only by the Buff-row Init; a pirate row ignores clicks.
	/// </summary>
	public bool IsPirate;
	[HideInInspector]
	public bool IsAllBuff;
	/// <summary>
	/// Seconds left, paired with totalTime as the full span; the slider shows the fraction that has
	/// passed.
	/// </summary>
	private double nowTime;
	private double totalTime;
	/// <summary>
	/// True while the countdown runs; Update does nothing when it is false.
	/// </summary>
	private bool flag;
	private int BuffID;
	/// <summary>
	/// The boost map last passed to RefreshUI, or taken in the cross-server branch of Init;
	/// CheckGetState reads it.
	/// </summary>
	private Dictionary<int, PBBoostsLimitCount> dict;

	private void OnEnable()
	{
		Game.Instance.BuffUpdate += new Game.OnBuffUpdate(this.InitBufferState);
	}

	private void OnDisable()
	{
		Game.Instance.BuffUpdate -= new Game.OnBuffUpdate(this.InitBufferState);
	}

	private void InitBufferState()
	{
		this.RefreshUI(BufferMgr.itemUserBuff);
	}

	private void Update()
	{
		bool isCountingDown = this.flag;
		if (isCountingDown)
		{
			this.nowTime -= RealTime.deltaTime;
			this.ProBarLbl.text = this._strctText + " " + ((int)this.nowTime).ToSmartTimeFormatString();
			// Fills from 0 to 1 as time runs out. For example, totalTime 600 and nowTime 150 give
			// 1 - 0.25 = 0.75.
			this.slider.GetComponent<UISlider>().value = (float)(1.0 - this.nowTime / this.totalTime);
			bool isTimeUp = this.nowTime <= 0.0;
			if (isTimeUp)
			{
				this.flag = false;
				this.slider.SetActive(false);
				// Expects the parent to hold a UITable; the reflow closes the gap left by the
				// hidden slider.
				this.transform.parent.GetComponent<UITable>().repositionNow = true;
			}
		}
	}

	/// <summary>
	/// AllBuff mode reads icon, name and description from the AllBuff table. RefreshUI returns
	/// early in this mode, so no countdown starts.
	/// </summary>
	public void Init(ExlRow line, bool ISAllBUff = false)
	{
		this.row = line;
		this.IsAllBuff = ISAllBUff;
		this.BuffID = (int)this.row.GetRowField(ExlField_AllBuff.BuffID);
		this.imageStr = this.row.GetRowField(ExlField_AllBuff.Res).ToString();
		this.image.mainTexture = GameAssetCache.LoadTexture(this.imageStr, true, true, true, true, true, null, new DownLoadEndCallback(this.DownLoadAssetCallback));
		this.title.text = ExlDataMgr.GetTranslation(this.row.GetRowField(ExlField_AllBuff.Name).ToString());
		this.des.text = ExlDataMgr.GetTranslation(this.row.GetRowField(ExlField_AllBuff.Show).ToString());
		this.slider.gameObject.SetActive(false);
		this.RefreshUI(BufferMgr.itemUserBuff);
	}

	/// <summary>
	/// Buff mode: a null pb means inactive with no slider, a pb with id -1 means the pirate march
	/// countdown, and any other pb means an active boost countdown.
	/// </summary>
	public void Init(ExlRow line, PBBoostsLimitCount pb = null, PBMarchInfo buffMarch = null, long PirateTime = 0L)
	{
		this.row = line;
		int boostId = (int)this.row.GetRowField(ExlField_Buff.BoostsID);
		this.imageStr = this.row.GetRowField(ExlField_Buff.Icon).ToString();
		this.image.mainTexture = GameAssetCache.LoadTexture(this.imageStr, true, true, true, true, true, null, new DownLoadEndCallback(this.DownLoadAssetCallback));
		this.title.text = ExlDataMgr.GetTranslation(this.row.GetRowField(ExlField_Buff.Title).ToString());
		this.des.text = ExlDataMgr.GetTranslation(this.row.GetRowField(ExlField_Buff.Tip).ToString());
		// Boost ids 58, 52 and 59 show no countdown on a cross-server. RefreshUI skips them as
		// well, and also skips them while Game.LeagueMatchMgr.GetJoinState() is true.
		bool isCrossServerBoost = (boostId == 58 || boostId == 52 || boostId == 59) && Game.CrossServerMgr.IsCrossServer;
		if (isCrossServerBoost)
		{
			this.dict = BufferMgr.itemUserBuff;
			this.flag = false;
			this.slider.SetActive(false);
		}
		else
		{
			bool hasBoost = pb != null;
			if (hasBoost)
			{
				bool isPirateRow = pb.id == -1;
				if (isPirateRow)
				{
					this.IsPirate = true;
					// nowTime is the full march span, and totalTime adds the seconds since
					// PirateTime, so the slider starts partly filled. A span of 600 with 30
					// elapsed gives totalTime 630 and a starting value near 0.048. A PirateTime of
					// 0 adds nothing.
					this.nowTime = pb.end_time - pb.begin_time;
					long elapsedSeconds = 0L;
					bool hasPirateTime = PirateTime > 0L;
					if (hasPirateTime)
					{
						elapsedSeconds = Game.GetServerTimeMilliseconds() / 1000L - PirateTime;
					}
					this.totalTime = this.nowTime + elapsedSeconds;
					ExlRow rowById = ExlDataMgr.GameConfig.GetRowById(87);
					int configValue = 0;
					bool hasConfigRow = rowById != null;
					if (hasConfigRow)
					{
						// int.Parse throws if Arg1 does not hold an integer.
						configValue = int.Parse(rowById.GetRowField(ExlField_GameConfig.Arg1).ToString());
					}
					// The config value is divided by 100 using integer division and shown with a
					// percent sign in the tip's first placeholder; for example, 2500 gives "25%".
					this.des.text = string.Format(ExlDataMgr.GetTranslation(this.row.GetRowField(ExlField_Buff.Tip).ToString()), new object[]
					{
						(configValue / 100).ToString() + "%"
					});
					bool hasMarch = buffMarch != null;
					if (hasMarch)
					{
						// Prefix text is chosen only for the three PVE march types; other types
						// leave _strctText unchanged.
						bool isPveMarch = buffMarch.marchType == (int)WorldMarchEnum.PVEAttack || buffMarch.marchType == (int)WorldMarchEnum.PVERallyJoin || buffMarch.marchType == (int)WorldMarchEnum.PVERally;
						if (isPveMarch)
						{
							bool isMarching = buffMarch.state == (int)WorldMarchStateEnum.Marching;
							if (isMarching)
							{
								this._strctText = ExlDataMgr.GetText(6039);
							}
							bool isReturning = buffMarch.state == (int)WorldMarchStateEnum.Returning;
							if (isReturning)
							{
								this._strctText = ExlDataMgr.GetText(6040);
							}
							bool isAttacking = buffMarch.state == (int)WorldMarchStateEnum.Attack;
							if (isAttacking)
							{
								this._strctText = ExlDataMgr.GetText(6043);
							}
							bool isRallying = buffMarch.state == (int)WorldMarchStateEnum.Rally;
							if (isRallying)
							{
								this._strctText = ExlDataMgr.GetText(6044);
							}
							// This second set of checks tests the same states with the same texts,
							// so the result matches the first set; RallyMarchLeave uses text 6039,
							// the same as Marching.
							bool isMarchingRecheck = buffMarch.state == (int)WorldMarchStateEnum.Marching;
							if (isMarchingRecheck)
							{
								this._strctText = ExlDataMgr.GetText(6039);
							}
							bool isReturningRecheck = buffMarch.state == (int)WorldMarchStateEnum.Returning;
							if (isReturningRecheck)
							{
								this._strctText = ExlDataMgr.GetText(6040);
							}
							bool isAttackingRecheck = buffMarch.state == (int)WorldMarchStateEnum.Attack;
							if (isAttackingRecheck)
							{
								this._strctText = ExlDataMgr.GetText(6043);
							}
							bool isRallyingRecheck = buffMarch.state == (int)WorldMarchStateEnum.Rally;
							if (isRallyingRecheck)
							{
								this._strctText = ExlDataMgr.GetText(6044);
							}
							bool isRallyMarchLeave = buffMarch.state == (int)WorldMarchStateEnum.RallyMarchLeave;
							if (isRallyMarchLeave)
							{
								this._strctText = ExlDataMgr.GetText(6039);
							}
						}
					}
				}
				else
				{
					this.IsPirate = false;
					// Remaining seconds are the distance to end_time, and totalTime is the boost's
					// full span.
					this.nowTime = Mathf.Abs(pb.end_time - Game.GetServerTimeMilliseconds() / 1000L);
					this.totalTime = pb.end_time - pb.begin_time;
					this._strctText = ExlDataMgr.GetText(1036);
				}
				this.slider.SetActive(true);
				this.flag = true;
			}
			else
			{
				this.flag = false;
				this.slider.SetActive(false);
			}
			// Runs after Init's own timer setup. If this row's boost is in itemUserBuff, RefreshUI
			// overwrites nowTime, totalTime and the prefix from that entry.
			this.RefreshUI(BufferMgr.itemUserBuff);
		}
	}

	/// <summary>
	/// Reloads the image only when the finished download matches imageStr, ignoring case.
	/// </summary>
	private void DownLoadAssetCallback(string assetName)
	{
		bool isEmptyName = string.IsNullOrEmpty(assetName);
		if (!isEmptyName)
		{
			assetName = assetName.ToLower();
			bool isOwnImage = this.imageStr.ToLower() == assetName;
			if (isOwnImage)
			{
				this.image.mainTexture = GameAssetCache.LoadTexture(this.imageStr, true, true, true, true, true, null, new DownLoadEndCallback(this.DownLoadAssetCallback));
			}
		}
	}

	/// <summary>
	/// Buff mode only. When the row's boost id is in buffers and neither the cross-server nor the
	/// league exclusion applies, it restarts the countdown from that entry and reflows the parent
	/// table. A boost missing from buffers leaves the current slider and flag as they are.
	/// </summary>
	private void RefreshUI(Dictionary<int, PBBoostsLimitCount> buffers)
	{
		bool isAllBuff = this.IsAllBuff;
		if (!isAllBuff)
		{
			this.dict = buffers;
			bool hasRow = this.row != null;
			if (hasRow)
			{
				int boostId = (int)this.row.GetRowField(ExlField_Buff.BoostsID);
				bool isCrossServerBoost = (boostId == 58 || boostId == 52 || boostId == 59) && Game.CrossServerMgr.IsCrossServer;
				if (!isCrossServerBoost)
				{
					bool isLeagueBoost = (boostId == 58 || boostId == 52 || boostId == 59) && Game.LeagueMatchMgr.GetJoinState();
					if (!isLeagueBoost)
					{
						bool isBoostActive = buffers.ContainsKey(boostId);
						if (isBoostActive)
						{
							this.slider.SetActive(true);
							this.nowTime = Mathf.Abs(buffers[(int)row.GetRowField(ExlField_Buff.BoostsID)].end_time - Game.GetServerTimeMilliseconds() / 1000L);
							this.totalTime = buffers[(int)this.row.GetRowField(ExlField_Buff.BoostsID)].end_time - buffers[(int)this.row.GetRowField(ExlField_Buff.BoostsID)].begin_time;
							this._strctText = ExlDataMgr.GetText(1036);
							this.transform.parent.GetComponent<UITable>().Reposition();
							this.flag = true;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Item-use callback from ItemCommon. If this boost is active and the item's Arg2 names the
	/// same boost but its Arg3 differs from the active count, the player must confirm (text 2402)
	/// first, and the dialog's callback sends the item. Every other case goes through
	/// IsUseTheShield, opens a 10-second loading overlay and sends one use.
	/// </summary>
	public void CheckGetState(object msg, int itemId)
	{
		bool isBoostActive = this.dict.ContainsKey((int)this.row.GetRowField(ExlField_Buff.BoostsID));
		if (isBoostActive)
		{
			ExlRow rowById = ExlDataMgr.Item.GetRowById(itemId);
			bool needsConfirm = (int)rowById.GetRowField(ExlField_Item.Arg2) == (int)this.row.GetRowField(ExlField_Buff.BoostsID) && (int)rowById.GetRowField(ExlField_Item.Arg3) != this.dict[(int)this.row.GetRowField(ExlField_Buff.BoostsID)].count;
			if (needsConfirm)
			{
				MessageCase messageCase = new MessageCase();
				messageCase.Show(ExlDataMgr.GetText(2402), null, delegate(object dex)
				{
					GameSendMsg.C2SItemUSe(itemId, 1);
				}, null, null, null, string.Empty, 0);
			}
			else
			{
				bool isShieldRefused = !this.IsUseTheShield(itemId);
				if (!isShieldRefused)
				{
					LittleLoading.Open(10f);
					GameSendMsg.C2SItemUSe(itemId, 1);
				}
			}
		}
		else
		{
			// On a cross-server, items of type 25, 26 or 29 are not sent for an inactive boost;
			// CrossServerMgr.PushMessage runs instead.
			bool isRefusedCrossServer = Game.CrossServerMgr.IsCrossServer && (ExlField_Item.GetItemType(itemId) == 25 || ExlField_Item.GetItemType(itemId) == 26 || ExlField_Item.GetItemType(itemId) == 29);
			if (isRefusedCrossServer)
			{
				Game.CrossServerMgr.PushMessage();
			}
			else
			{
				bool isShieldRefused = !this.IsUseTheShield(itemId);
				if (!isShieldRefused)
				{
					LittleLoading.Open(10f);
					GameSendMsg.C2SItemUSe(itemId, 1);
				}
			}
		}
	}

	private void OnClick()
	{
		bool isAllBuff = this.IsAllBuff;
		if (isAllBuff)
		{
			ComponentBase componentBase = WorldUIMain.Instance.OpenWindowsBase("Prefabs/BufferUI/AllBuffWindow", 0);
			bool isWindowMissing = componentBase == null;
			if (!isWindowMissing)
			{
				((AllBuffeWindow)componentBase).Init(this.row);
			}
		}
		else
		{
			bool isPirate = this.IsPirate;
			if (!isPirate)
			{
				ComponentBase componentBase = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Items/ItemCommon", 0, 0);
				bool isWindowMissing = componentBase == null;
				if (!isWindowMissing)
				{
					((ItemCommon)componentBase).InitItemCommon((int)this.row.GetRowField(ExlField_Buff.ItemBox), new ItemCommon.ItemUseFunction(this.CheckGetState), null);
				}
			}
		}
	}

	/// <summary>
	/// Items 97, 98, 99 and 162 pass when the CVBase level is at least 8. Below that level they are
	/// refused with message -127119 when RoleData[114] equals 1. Every other case returns true.
	/// </summary>
	private bool IsUseTheShield(int itemID)
	{
		bool result;
		if (itemID == 97 || itemID == 98 || itemID == 99 || itemID == 162)
		{
			bool isBaseLevelEnough = Game.CityMgr.BuildLevel(BuildingType.CVBase) >= 8;
			if (isBaseLevelEnough)
			{
				result = true;
				return result;
			}
			bool isShieldBlocked = Singleton<Game>.Instance.RoleData[114] == 1L;
			if (isShieldBlocked)
			{
				Singleton<MessageTotalMgr>.Instance.PushMessage(-127119, false, new object[0]);
				result = false;
				return result;
			}
		}
		result = true;
		return result;
	}
}
