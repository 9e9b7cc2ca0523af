/*
 * Factory window for one ship type, chosen from the building type. Init rebuilds one card per Ship
 * table row of that type. Selecting a card calls SetInfoShow, which shows exactly one of the lock
 * and unlock panels. While the window is enabled, every troop update from Game makes each card
 * refresh its own count and unlock state.
 */
using System.Collections.Generic;
using UnityEngine;
using net_pb;

/// <summary>
/// 战舰工厂界面（战列/巡洋/驱逐舰工厂）：列出该舰种的战舰，选中一艘时显示解锁或建造面板
/// </summary>
public class ShipFactoryUI : ComponentBase
{
	public CommonUITitle uiTitle;
	public GameObject WarShipListParents;
	public ShipFactoryWarShipLock LockPanel;
	public ShipFactoryWarShipUnLock UnLockPanel;
	public GameObject QueueTimeNode;
	public UISprite Bg;
	public GameObject DesPanel;
	public UILabel DesNameLabel;
	public UILabel DesLabel;
	public QueueTimeBuildList QueueTimeBottom;
	/// <summary>选中的战舰要重新刷新面板</summary>
	public bool shipRefresh;

	private S2CBuildingInfo _BuildingInfo;
	private GameObject _ListPrefab;
	private List<ShipFactoryList> _Ships = new List<ShipFactoryList>();

	/// <summary>1 战列舰, 2 巡洋舰, 3 驱逐舰</summary>
	public int ShipType { get; private set; }

	void OnEnable()
	{
		// Subscribing in OnEnable and removing in OnDisable keeps a hidden window from handling
		// troop updates and keeps the event from holding on to it.
		Singleton<Game>.Instance.BarracksTroopUpdate += WarShipUpdate;
	}

	void OnDisable()
	{
		Singleton<Game>.Instance.BarracksTroopUpdate -= WarShipUpdate;
	}

	/// <summary>兵营的战舰数量变化时刷新各战舰卡片的数量和解锁状态</summary>
	void WarShipUpdate(S2CTroopInfo info)
	{
		_Ships.ForEach(ship => ship.InitS2CBarrackListInfo());
	}

	public void Init(S2CBuildingInfo info)
	{
		_BuildingInfo = info;
		// BattleshipFactory gives 1, CruiserShipFactory gives 2, and any other building type gives
		// 3.
		switch ((BuildingType)info.type)
		{
			case BuildingType.BattleshipFactory: ShipType = 1; break;
			case BuildingType.CruiserShipFactory: ShipType = 2; break;
			default: ShipType = 3; break;
		}
		if (uiTitle != null)
		{
			uiTitle.Init(info);
		}
		InitWarShip();
	}

	/// <summary>从舰队卡片打开：打开工厂并选中这艘战舰</summary>
	public void OpenUpgrade(int shipId, S2CBuildingInfo info)
	{
		Init(info);
		ExlRow line = ExlDataMgr.Ship.GetRowById(shipId);
		if (line != null)
		{
			// The troop entry is null when the ship is not owned. The unlock state comes from the
			// same list.
			SetInfoShow(line, Game.BarrackMgr.BarrackInfo.Find(t => t.id == shipId), Game.BarrackMgr.GetIfUnlock(shipId), false);
		}
	}

	void InitWarShip()
	{
		if (_ListPrefab == null)
		{
			_ListPrefab = GameAssetCache.LoadPrefab("Prefabs/Shipyard/ShipFactoryList", false, true) as GameObject;
		}
		if (_ListPrefab == null || WarShipListParents == null)
		{
			return;
		}
		// Old cards are destroyed before rebuilding, so repeated Init calls do not stack cards.
		NGUITools.DestroyChildren(WarShipListParents.transform);
		_Ships.Clear();
		// Scans every Ship row in table order and keeps those whose ShipType matches this factory.
		for (int i = 0; i < ExlDataMgr.Ship.GetRowCount(); i++)
		{
			ExlRow line = ExlDataMgr.Ship.GetRowByIndex(i);
			if (line != null && (int)line.GetRowField(ExlField_Ship.ShipType) == ShipType)
			{
				ShipFactoryList ship = NGUITools.AddChild(WarShipListParents, _ListPrefab).GetComponent<ShipFactoryList>();
				ship.InitWarShipList(line, this);
				_Ships.Add(ship);
			}
		}
	}

	/// <summary>选中战舰：已解锁的显示建造面板，未解锁的显示解锁面板</summary>
	public void SetInfoShow(ExlRow shipline, S2CTroopInfo info, bool isUnLock, bool nextIsUnLock)
	{
		int shipId = (int)shipline.GetRowField(ExlField_Ship.ShipId);
		if (LockPanel != null)
		{
			// Exactly one panel is active: the lock panel for ships not yet unlocked, the unlock
			// panel otherwise. Only the visible panel is initialised.
			LockPanel.gameObject.SetActive(!isUnLock);
			if (!isUnLock)
			{
				LockPanel.Init(shipId, shipline, nextIsUnLock);
			}
		}
		if (UnLockPanel != null)
		{
			UnLockPanel.gameObject.SetActive(isUnLock);
			if (isUnLock)
			{
				UnLockPanel.Init(shipId, shipline, info, nextIsUnLock);
			}
		}
		// Cleared after each selection so the pending refresh request is consumed.
		shipRefresh = false;
	}

	public void SetQueueTime(bool show)
	{
		if (QueueTimeNode != null)
		{
			QueueTimeNode.SetActive(show);
		}
	}

	/// <summary>type 0 未解锁，其余为战舰的舰种</summary>
	public void SetBgColor(int type)
	{
		if (Bg != null)
		{
			// Type 0 greys the background, and any other type shows it white.
			Bg.color = type == 0 ? Color.gray : Color.white;
		}
	}

	public void SetDesPanel(bool show, string shipName, string des)
	{
		if (DesPanel != null)
		{
			DesPanel.SetActive(show);
		}
		if (DesNameLabel != null)
		{
			DesNameLabel.text = shipName;
		}
		if (DesLabel != null)
		{
			DesLabel.text = des;
		}
	}
}
