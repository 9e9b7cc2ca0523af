/*
 * Mirrors the server's ship ownership as a list of troop entries, one per ship id, and keeps
 * weapon fragment counts from bag type 8. Full updates replace the list, while partial and single
 * updates merge through SetTroop by id. Each public update then fires the matching Game event so
 * the factory UI can refresh.
 */
using System.Collections.Generic;
using net_pb;

/// <summary>
/// 兵营（战舰工厂）管理：拥有的战舰（种类和数量）、船坞里的战舰总数、战舰武器碎片
/// </summary>
public class ShipFactoryMgr
{
	/// <summary>背包类型8：战舰武器碎片</summary>
	public const int BAG_WEAPON_PATCH = 8;

	private List<S2CTroopInfo> _BarrackInfo = new List<S2CTroopInfo>();
	/// <summary>已解锁（拥有过）的战舰及数量</summary>
	public List<S2CTroopInfo> BarrackInfo
	{
		get { return _BarrackInfo; }
	}

	/// <summary>战舰总数（服务器统计）</summary>
	public int BarracksNum { get; private set; }

	private Dictionary<int, int> _ShipWeaponPatchList = new Dictionary<int, int>();
	/// <summary>武器碎片：道具id -> 数量</summary>
	public Dictionary<int, int> ShipWeaponPatchList
	{
		get { return _ShipWeaponPatchList; }
	}

	public void InitBarrackInfo(S2CTroop troops)
	{
		// A null message empties the list but leaves BarracksNum at its old value.
		_BarrackInfo.Clear();
		if (troops != null)
		{
			_BarrackInfo.AddRange(troops.troops);
			BarracksNum = troops.troopsNum;
		}
	}

	public void UpdateBarrackAll(S2CTroop troops)
	{
		InitBarrackInfo(troops);
		Game.S2CTroopAllUpdate();
	}

	/// <summary>部分战舰更新</summary>
	public void UpdateBarrack6(S2CTroop troops)
	{
		foreach (S2CTroopInfo info in troops.troops)
		{
			// Merges each entry by id. Ship types not sent in this message keep their previous
			// entries.
			SetTroop(info);
		}
		Game.S2CTroopAllUpdate();
	}

	public void BarrackTroopUpdate(S2CTroopInfo info)
	{
		// A ship type seen for the first time also fires the add event before the general update.
		if (SetTroop(info))
		{
			Game.S2CBarracksTroopAddUpdate(info);
		}
		Game.S2CBarracksTroopUpdate(info);
	}

	/// <summary>建造完成的战舰出厂</summary>
	public void DeliverShip(S2CTroopInfo info)
	{
		// The delivered ship is stored before the animation plays, so handlers of S2CDeliverShip
		// already see the new count.
		SetTroop(info);
		Game.S2CDeliverShip(info);
		if (WarShipAnim.Intance != null)
		{
			WarShipAnim.Intance.PlayMakedWarShipFunction(info);
		}
	}

	public void BarrackRealCount(PBInt count)
	{
		BarracksNum = count.value;
		Game.S2CBarrackRealCount(count);
	}

	/// <summary>新的战舰种类时返回true</summary>
	bool SetTroop(S2CTroopInfo info)
	{
		// Replaces the entry with the same id, or appends it, so the list holds at most one entry
		// per id.
		for (int i = 0; i < _BarrackInfo.Count; i++)
		{
			if (_BarrackInfo[i].id == info.id)
			{
				_BarrackInfo[i] = info;
				return false;
			}
		}
		_BarrackInfo.Add(info);
		return true;
	}

	public bool GetIfUnlock(int shipId)
	{
		return _BarrackInfo.Exists(t => t.id == shipId);
	}

	public int GetShipNumById(int shipId)
	{
		S2CTroopInfo info = _BarrackInfo.Find(t => t.id == shipId);
		return info == null ? 0 : info.count;
	}

	/// <summary>在城里播放该舰种（1战列 2巡洋 3驱逐）拥有的最高级战舰的出厂动画</summary>
	public void PlayShipAnim(int shipType)
	{
		if (WarShipAnim.Intance == null)
		{
			return;
		}
		// Picks the owned ship of the given type with the highest id. For example, owning ids 1, 4
		// and 7 of that type plays 7. Nothing plays if none match.
		S2CTroopInfo best = null;
		foreach (S2CTroopInfo info in _BarrackInfo)
		{
			ExlRow line = ExlDataMgr.Ship.GetRowById(info.id);
			if (line != null && int.Parse(line.GetRowField(ExlField_Ship.ShipType).ToString()) == shipType && (best == null || info.id > best.id))
			{
				best = info;
			}
		}
		if (best != null)
		{
			WarShipAnim.Intance.PlayMakedWarShipFunction(best);
		}
	}

	public int ItemOwnCount(int itemId)
	{
		int ownCount;
		return _ShipWeaponPatchList.TryGetValue(itemId, out ownCount) ? ownCount : 0;
	}

	public void WeaponPatchListInit(PBAllBags bag)
	{
		// Replaces all counts with the bag contents, taking every item in the bag.
		_ShipWeaponPatchList.Clear();
		foreach (PBItem item in bag.items)
		{
			_ShipWeaponPatchList[item.item_id] = item.num;
		}
	}

	public void WeaponDebrisUpdate(S2CItemUpdate update)
	{
		// Updates for other bag types are ignored and fire no event.
		if (update.type != BAG_WEAPON_PATCH)
		{
			return;
		}
		// A count of zero or less removes the entry, so ItemOwnCount then returns 0.
		if (update.num > 0)
		{
			_ShipWeaponPatchList[update.item_id] = update.num;
		}
		else
		{
			_ShipWeaponPatchList.Remove(update.item_id);
		}
		Game.S2CWeaponDebrisUpdate();
	}
}
