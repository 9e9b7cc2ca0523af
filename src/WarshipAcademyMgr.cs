/*
 * Holds the unlock ids the client has received and answers whether an unlock table row, a weapon
 * or a listed condition is satisfied. AllUnlockOne replaces the whole list from the server, and
 * UnlockOne appends one id and notifies Game. The Contains methods look ids up in the unlock table
 * through ExlDataMgr.
 */
using UnityEngine;
using System.Collections.Generic;

public class WarshipAcademyMgr
{
    /// <summary>解锁的种类（研究所解锁列表）</summary>
    public enum UnLockType
    {
        Unlock_Weapon,
    }

    List<int> _UnlockShipWeaponList = new List<int>();
    // Export=client
    public List<int> UnlockShipWeaponList
    {
        get { return _UnlockShipWeaponList; }
        set { _UnlockShipWeaponList = value; }
    }
    /// <summary>
    /// Clears and refills the existing list in place, so anyone holding the list from the property
    /// sees the new contents.
    /// </summary>
    public void AllUnlockOne(List<int> ids)
    {
        _UnlockShipWeaponList.Clear();
        _UnlockShipWeaponList.AddRange(ids);
    }

    /// <summary>
    /// Appends without checking for duplicates, then reports the id to Game.
    /// </summary>
    public void UnlockOne(int id)
    {
        GameDebug.Log("收到1个解锁的武器：：：：" + id);
        _UnlockShipWeaponList.Add(id);
        Game.S2CUnlockOk(id);
    }

    /// <summary>
    /// True when the row's UnlockID is in the list, found by a linear scan.
    /// </summary>
    public bool CanIfUnlock(ExlRow line)
    {
        int typeint = (int)line.GetRowField(ExlField_Unlock.UnlockID);
        foreach (int item in _UnlockShipWeaponList)
        {
            if (item==typeint)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// A non-positive weapon id returns false at once. Otherwise each unlocked id is tested through
    /// ContainsByTypeAndId, and the first match returns true.
    /// </summary>
    public bool ContainsWeaponById(int weaponId)
    {
        if(weaponId <= 0)
        {
            return false;
        }

        int unlockId = 0;
        for (int index = 0; index < _UnlockShipWeaponList.Count; index++ )
        {
            unlockId = _UnlockShipWeaponList[index];
            //一定是武器解锁
            if(ContainsByTypeAndId(unlockId,(int)UnLockType.Unlock_Weapon,weaponId))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Returns false for any non-positive argument or an id with no row in the unlock table.
    /// Otherwise it returns true only when the row's UnlockType equals unlockType and its SorWID
    /// equals sorWID.
    /// </summary>
    public bool ContainsByTypeAndId(int unlockId,int unlockType,int sorWID)
    {
        if(unlockId <= 0 || unlockType <= 0 ||sorWID <= 0)
        {
            return false;
        }

        ExlRow unlockRow = ExlDataMgr.Unlock.GetRowById(unlockId);
        if(unlockRow == null)
        {
            return false;
        }

        if(unlockType != int.Parse(unlockRow.GetRowField(ExlField_Unlock.UnlockType).ToString()))
        {
            return false;
        }

        return sorWID == int.Parse(unlockRow.GetRowField(ExlField_Unlock.SorWID).ToString());
    }

    /// <summary>
    /// 这个方法真正的固定,返回ture，表示条满足，返回false，条件不成立。
    /// </summary>
    public bool JudgeCondition(int type, string id, int level)
    {
        // Type -1 always passes. For every other type, id is parsed as an int, so a non-numeric id
        // throws. Type 1 needs the building at level or higher, type 2 needs a barrack entry with
        // that id and ignores level, type 3 needs at least level items owned, and any other type
        // fails.
        if (type == -1)
        {
            return true;
        }

        int conditionId = int.Parse(id);
        if (type == 1)//建筑
        {
            int cLevel = Game.CityMgr.BuildLevel((BuildingType)conditionId);
            if (cLevel >= level)
            {
                return true;
            }
            return false;
        }
        else if (type == 2)//兵种
        {
            foreach (var ship in Game.BarrackMgr.BarrackInfo)
            {
                if (ship.id == conditionId)
                {
                    return true;
                }
            }
            return false;
        }
        else if (type == 3)//道具数量
        {
            int itemCue = Game.ItemsMgr.ItemOwnCount(conditionId);
            if (itemCue >= level)
            {
                return true;
            }
            return false;
        }
        return false;
    }

}
