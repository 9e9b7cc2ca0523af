/*
 * Window listing every shown buff row, any running AllBuff entries and an optional pirate row.
 * Init fills it: it clears the AllBuff red-point flag, sets up PirateItem from the current pirate
 * march, clones one BufferItem per Buff table row whose IfShow is not 0, and appends items for
 * AllBuff indices that still have time left. March-change events refresh only the pirate row, and
 * AllBuffMgr countdown events hide AllBuff items whose time has run out. Subscriptions are added
 * in OnEnable and removed in OnDisable.
 */
using System;
using System.Collections.Generic;
using net_pb;
using UnityEngine;

public class BufferUI : ComponentBase
{
	/// <summary>
	/// Buff items in table order, followed by AllBuff items; Refresh scans the list by IsAllBuff.
	/// </summary>
	private List<BufferItem> bufferItems = new List<BufferItem>();
	/// <summary>
	/// Counter for item names; it starts at 100 and keeps counting across Init calls.
	/// </summary>
	private int index = 100;
	public GameObject BufferUIRoot;
	public UIScrollView view;
	/// <summary>
	/// Pirate stamp set by BufferBtnState.OnClick; Init passes it to PirateItem to compute elapsed
	/// time.
	/// </summary>
	public long PriOldTime;
	public BufferItem PirateItem;

	private void Awake()
	{
	}

	private void UpDataMarchChange(PBMarchInfo info)
	{
		PBMarchInfo pirateAttackMarch = Game.MyMarchListMgr.GetPirateAttackMarch();
		bool hasPirateMarch = pirateAttackMarch != null;
		if (hasPirateMarch)
		{
			bool isPirateItemHidden = !this.PirateItem.gameObject.activeSelf;
			if (isPirateItemHidden)
			{
				this.PirateItem.gameObject.SetActive(true);
			}
			PBBoostsLimitCount pbCount = new PBBoostsLimitCount
			{
				begin_time = (int)pirateAttackMarch.curTime,
				end_time = (int)pirateAttackMarch.targetTime,
				id = -1
			};
			ExlRow rowByBoxId = ExlField_Buff.GetRowByBoxId();
			// A zero stamp means PirateItem adds no elapsed seconds to its total.
			this.PriOldTime = 0L;
			this.PirateItem.Init(rowByBoxId, pbCount, pirateAttackMarch, this.PriOldTime);
		}
		else
		{
			bool activeSelf = this.PirateItem.gameObject.activeSelf;
			if (activeSelf)
			{
				this.PirateItem.gameObject.SetActive(false);
			}
			this.RefreshTable();
		}
	}

	private void OnEnable()
	{
		Game.Instance.S2CPlayerMarchChangeEvt += new Game.OnS2CPlayerMarchChange(this.UpDataMarchChange);
		Game.AllBuffMgr.CutDownTimeEvent += new AllBuffMgr.CutDownTime(this.Refresh);
		this.Init();
		base.Invoke("RefreshTable", 0.1f);
	}

	private void OnDisable()
	{
		Game.Instance.S2CPlayerMarchChangeEvt -= new Game.OnS2CPlayerMarchChange(this.UpDataMarchChange);
		Game.AllBuffMgr.CutDownTimeEvent -= new AllBuffMgr.CutDownTime(this.Refresh);
	}

	/// <summary>
	/// Acts only when time is zero or less. It hides every AllBuff item whose OrderId matches the
	/// table row at allBuffIndex, then reflows the view and table.
	/// </summary>
	private void Refresh(int allBuffIndex, int time)
	{
		bool isTimeLeft = time > 0;
		if (!isTimeLeft)
		{
			ExlRow rowByIndex = ExlDataMgr.AllBuff.GetRowByIndex(allBuffIndex);
			for (int i = 0; i < this.bufferItems.Count; i++)
			{
				bool isAllBuff = this.bufferItems[i].IsAllBuff;
				if (isAllBuff)
				{
					bool isSameOrder = rowByIndex.GetRowField(ExlField_AllBuff.OrderId) == this.bufferItems[i].row.GetRowField(ExlField_AllBuff.OrderId);
					if (isSameOrder)
					{
						this.bufferItems[i].gameObject.SetActive(false);
					}
				}
			}
			bool hasView = this.view != null;
			if (hasView)
			{
				this.view.RepositionLate();
			}
			this.BufferUIRoot.GetComponent<UITable>().RepositionLate();
		}
	}

	public void Init()
	{
		// Opening the window uses up the first-click red point once an AllBuff exists.
		bool needsRedPointClear = Game.AllBuffMgr.m_ISHaveAllBuff && Game.AllBuffMgr.m_ISFirstClick;
		if (needsRedPointClear)
		{
			Game.AllBuffMgr.m_ISFirstClick = false;
			Game.AllBuffMgr.RunRedPointEvent();
		}
		PBMarchInfo pirateAttackMarch = Game.MyMarchListMgr.GetPirateAttackMarch();
		bool hasPirateMarch = pirateAttackMarch != null;
		if (hasPirateMarch)
		{
			bool isPirateItemHidden = !this.PirateItem.gameObject.activeSelf;
			if (isPirateItemHidden)
			{
				this.PirateItem.gameObject.SetActive(true);
			}
			PBBoostsLimitCount pbCount = new PBBoostsLimitCount
			{
				begin_time = (int)pirateAttackMarch.curTime,
				end_time = (int)pirateAttackMarch.targetTime,
				id = -1
			};
			ExlRow rowByBoxId = ExlField_Buff.GetRowByBoxId();
			this.PirateItem.Init(rowByBoxId, pbCount, pirateAttackMarch, this.PriOldTime);
		}
		else
		{
			bool activeSelf = this.PirateItem.gameObject.activeSelf;
			if (activeSelf)
			{
				this.PirateItem.gameObject.SetActive(false);
			}
		}
		List<ExlRow> shownRows = new List<ExlRow>();
		for (int i = 0; i < ExlDataMgr.Buff.GetRowCount(); i++)
		{
			// Row index 0 is never listed.
			bool isNotFirstRow = i != 0;
			if (isNotFirstRow)
			{
				ExlRow rowByIndex = ExlDataMgr.Buff.GetRowByIndex(i);
				bool hasRow = rowByIndex != null;
				if (hasRow)
				{
					bool isHidden = (int)rowByIndex.GetRowField(ExlField_Buff.IfShow) == 0;
					if (!isHidden)
					{
						shownRows.Add(rowByIndex);
					}
				}
			}
		}
		GameObject itemPrefab = GameAssetCache.LoadPrefab("Prefabs/BufferUI/BufferUIItem", false, true, true, null) as GameObject;
		// Clones exactly one row per listed Buff entry, so shownRows and bufferItems share indices in
		// the next loop.
		this.bufferItems = ComponentBase.CloneInner<BufferItem>(this.BufferUIRoot.GetComponent<UITable>(), shownRows.Count, itemPrefab, 1, false);
		for (int j = 0; j < shownRows.Count; j++)
		{
			bool isBoostActive = BufferMgr.itemUserBuff.ContainsKey((int)shownRows[j].GetRowField(ExlField_Buff.BoostsID));
			if (isBoostActive)
			{
				this.SetGameObjectName(this.bufferItems[j].gameObject);
				this.bufferItems[j].Init(shownRows[j], BufferMgr.itemUserBuff[(int)shownRows[j].GetRowField(ExlField_Buff.BoostsID)], null, 0L);
			}
			else
			{
				this.SetGameObjectName(this.bufferItems[j].gameObject);
				this.bufferItems[j].Init(shownRows[j], null, null, 0L);
			}
		}
		bool hasAllBuffTimes = Game.AllBuffMgr.AllBuffDistanceEndTime != null && Game.AllBuffMgr.AllBuffDistanceEndTime.Count > 0;
		if (hasAllBuffTimes)
		{
			ExlRow exlRow = null;
			// Loop bound uses the AllBuff row count.
			for (int k = 0; k < ExlDataMgr.AllBuff.GetRowCount(); k++)
			{
				exlRow = ExlDataMgr.AllBuff.GetRowByIndex(k);
				for (int l = 0; l < Game.AllBuffMgr.AllBuffDistanceEndTime.Count; l++)
				{
					// An index that appears more than once with positive time produces one item
					// per matching entry.
					bool isRunningAllBuff = k == Game.AllBuffMgr.AllBuffDistanceEndTime[l].allBuffIndex && Game.AllBuffMgr.AllBuffDistanceEndTime[l].distanceTime > 0f;
					if (isRunningAllBuff)
					{
						GameObject allBuffItem = NGUITools.AddChild(this.BufferUIRoot, itemPrefab);
						// The name ends with the table index k; for example, k = 3 gives
						// "Item0013".
						allBuffItem.name = "Item001" + k;
						BufferItem bufferItem = allBuffItem.GetComponent<BufferItem>();
						bufferItem.Init(exlRow, true);
						this.bufferItems.Add(bufferItem);
					}
				}
			}
		}
		bool hasView = this.view != null;
		if (hasView)
		{
			this.view.RepositionLate();
		}
		this.BufferUIRoot.GetComponent<UITable>().RepositionLate();
	}

	/// <summary>
	/// Names items "Item100", "Item101" and so on. While UIGuideMgr.gettype() is true, the item
	/// that would get "Item110" is named "Item001" instead.
	/// </summary>
	private void SetGameObjectName(GameObject obj)
	{
		bool isGuideItem = UIGuideMgr.gettype() && this.index == 110;
		if (isGuideItem)
		{
			obj.name = "Item001";
		}
		else
		{
			obj.name = "Item" + this.index.ToString();
		}
		this.index++;
	}

	/// <summary>
	/// Called by name from OnEnable 0.1 seconds later, and directly when the pirate row hides.
	/// </summary>
	private void RefreshTable()
	{
		this.BufferUIRoot.GetComponent<UITable>().RepositionLate();
	}
}
