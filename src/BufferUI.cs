using System;
using System.Collections.Generic;
using net_pb;
using UnityEngine;

/// <summary>
/// Boost list window: pirate row, one row per shown Buff entry, then server-wide buffs with time
/// left.
/// </summary>
public class BufferUI : ComponentBase
{
	private List<BufferItem> bufferItems = new List<BufferItem>();
	/// <summary>
	/// Row names start at Item100; SetGameObjectName turns the 11th into "Item001" while the guide
	/// runs.
	/// </summary>
	private int index = 100;
	public GameObject BufferUIRoot;
	public UIScrollView view;
	public long PriOldTime;
	public BufferItem PirateItem;

	private void Awake()
	{
	}

	private void UpDataMarchChange(PBMarchInfo info)
	{
		PBMarchInfo pirateAttackMarch = Game.MyMarchListMgr.GetPirateAttackMarch();
		bool flag = pirateAttackMarch != null;
		if (flag)
		{
			bool flag2 = !this.PirateItem.gameObject.activeSelf;
			if (flag2)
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
			this.PriOldTime = 0L;
			// PriOldTime is reset to 0 so the pirate row restarts its total from the fresh march
			// times.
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
	/// Hides the server-wide buff row whose OrderId matches once its time reaches zero.
	/// </summary>
	private void Refresh(int allBuffIndex, int time)
	{
		bool flag = time > 0;
		if (!flag)
		{
			ExlRow rowByIndex = ExlDataMgr.AllBuff.GetRowByIndex(allBuffIndex);
			for (int i = 0; i < this.bufferItems.Count; i++)
			{
				bool isAllBuff = this.bufferItems[i].IsAllBuff;
				if (isAllBuff)
				{
					bool flag2 = rowByIndex.GetRowField(ExlField_AllBuff.OrderId) == this.bufferItems[i].row.GetRowField(ExlField_AllBuff.OrderId);
					if (flag2)
					{
						this.bufferItems[i].gameObject.SetActive(false);
					}
				}
			}
			bool flag3 = this.view != null;
			if (flag3)
			{
				this.view.RepositionLate();
			}
			this.BufferUIRoot.GetComponent<UITable>().RepositionLate();
		}
	}

	public void Init()
	{
		// Opening the window clears the first-click red point on the status button.
		bool flag = Game.AllBuffMgr.m_ISHaveAllBuff && Game.AllBuffMgr.m_ISFirstClick;
		if (flag)
		{
			Game.AllBuffMgr.m_ISFirstClick = false;
			Game.AllBuffMgr.RunRedPointEvent();
		}
		PBMarchInfo pirateAttackMarch = Game.MyMarchListMgr.GetPirateAttackMarch();
		bool flag2 = pirateAttackMarch != null;
		if (flag2)
		{
			bool flag3 = !this.PirateItem.gameObject.activeSelf;
			if (flag3)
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
		List<ExlRow> list = new List<ExlRow>();
		for (int i = 0; i < ExlDataMgr.Buff.GetRowCount(); i++)
		{
			// Row index 0 is always skipped.
			bool flag4 = i != 0;
			if (flag4)
			{
				ExlRow rowByIndex = ExlDataMgr.Buff.GetRowByIndex(i);
				bool flag5 = rowByIndex != null;
				if (flag5)
				{
					bool flag6 = (int)rowByIndex.GetRowField(ExlField_Buff.IfShow) == 0;
					if (!flag6)
					{
						list.Add(rowByIndex);
					}
				}
			}
		}
		GameObject gameObject = GameAssetCache.LoadPrefab("Prefabs/BufferUI/BufferUIItem", false, true, true, null) as GameObject;
		// Clones exactly one row per listed Buff entry, so list and bufferItems share indices in
		// the next loop.
		this.bufferItems = ComponentBase.CloneInner<BufferItem>(this.BufferUIRoot.GetComponent<UITable>(), list.Count, gameObject, 1, false);
		for (int j = 0; j < list.Count; j++)
		{
			bool flag7 = BufferMgr.itemUserBuff.ContainsKey((int)list[j].GetRowField(ExlField_Buff.BoostsID));
			if (flag7)
			{
				this.SetGameObjectName(this.bufferItems[j].gameObject);
				this.bufferItems[j].Init(list[j], BufferMgr.itemUserBuff[(int)list[j].GetRowField(ExlField_Buff.BoostsID)], null, 0L);
			}
			else
			{
				this.SetGameObjectName(this.bufferItems[j].gameObject);
				this.bufferItems[j].Init(list[j], null, null, 0L);
			}
		}
		bool flag8 = Game.AllBuffMgr.AllBuffDistanceEndTime != null && Game.AllBuffMgr.AllBuffDistanceEndTime.Count > 0;
		if (flag8)
		{
			ExlRow exlRow = null;
			// Loop bound uses the AllBuff row count.
			for (int k = 0; k < ExlDataMgr.AllBuff.GetRowCount(); k++)
			{
				exlRow = ExlDataMgr.AllBuff.GetRowByIndex(k);
				for (int l = 0; l < Game.AllBuffMgr.AllBuffDistanceEndTime.Count; l++)
				{
					bool flag9 = k == Game.AllBuffMgr.AllBuffDistanceEndTime[l].allBuffIndex && Game.AllBuffMgr.AllBuffDistanceEndTime[l].distanceTime > 0f;
					if (flag9)
					{
						GameObject gameObject2 = NGUITools.AddChild(this.BufferUIRoot, gameObject);
						gameObject2.name = "Item001" + k;
						BufferItem component = gameObject2.GetComponent<BufferItem>();
						component.Init(exlRow, true);
						this.bufferItems.Add(component);
					}
				}
			}
		}
		bool flag10 = this.view != null;
		if (flag10)
		{
			this.view.RepositionLate();
		}
		this.BufferUIRoot.GetComponent<UITable>().RepositionLate();
	}

	private void SetGameObjectName(GameObject obj)
	{
		bool flag = UIGuideMgr.gettype() && this.index == 110;
		if (flag)
		{
			obj.name = "Item001";
		}
		else
		{
			obj.name = "Item" + this.index.ToString();
		}
		this.index++;
	}

	private void RefreshTable()
	{
		this.BufferUIRoot.GetComponent<UITable>().RepositionLate();
	}
}
