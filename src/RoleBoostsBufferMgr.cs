/*
 * Sums an integer boost for one boost id from the talent tables in Game.RoleBoostsMgr plus the
 * BufferMgr buff total, for one talent category or all of them, and splits carrier HP boosts into
 * flat and ratio parts. For ENUM_TotalLevel alone the sum is scaled by another buff value read as
 * parts per ten thousand; BoostsSpecialValue does this for the per-category methods, which take
 * its result in place of their own sum whenever it is not zero.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class RoleBoostsBufferMgr
{
	public RoleBoostsBufferMgr()
	{

	}

	//预备单次
	public int HeroBufferBoosts(int boostId)
	{
		int fValue = 0;

		//天赋
		if (Game.RoleBoostsMgr.HeroBoosts.ContainsKey (boostId)) 
		{
			fValue += Game.RoleBoostsMgr.HeroBoosts [boostId];
		}

		//buffer
		fValue += BufferMgr.GetSumValueByID(boostId);

		// Example for ENUM_TotalLevel: hero talent 100 plus buffs 20 give 120; an UpperLimit buff
		// of 500 makes the special value (int)(120 * 1.05) = 126, which replaces 120. Other ids
		// get 0 here and keep the plain sum.
		if (BoostsSpecialValue (boostId, RoleBoostsType.HERO, (int)BuffEnum.ENUM_UpperLimit) != 0) 
		{
			fValue = BoostsSpecialValue (boostId, RoleBoostsType.HERO, (int)BuffEnum.ENUM_UpperLimit);
		} 

		return fValue;
	}

	//预备单次
	public int SexyGirlBufferBoosts(int boostId)
	{
		int fValue = 0;

		//赛代天赋
		if (Game.RoleBoostsMgr.SexyGirlBoosts.ContainsKey (boostId)) 
		{
			fValue += Game.RoleBoostsMgr.SexyGirlBoosts [boostId];
		}

		//buffer
		fValue += BufferMgr.GetSumValueByID(boostId);

		if (BoostsSpecialValue (boostId, RoleBoostsType.SEXY_GIRL, (int)BuffEnum.ENUM_UpperLimit) != 0) 
		{
			fValue = BoostsSpecialValue (boostId, RoleBoostsType.SEXY_GIRL, (int)BuffEnum.ENUM_UpperLimit);
		} 
			
		return fValue;
	}

	//预备单次
	public int CommonBufferBoosts(int boostId)
	{
		int fValue = 0;

		//普通天赋
		if (Game.RoleBoostsMgr.CommonBoosts.ContainsKey (boostId)) 
		{
			fValue += Game.RoleBoostsMgr.CommonBoosts [boostId];
		}

		//buffer
		fValue += BufferMgr.GetSumValueByID(boostId);

		if (BoostsSpecialValue (boostId, RoleBoostsType.COMMON, (int)BuffEnum.ENUM_UpperLimit) != 0) 
		{
			fValue = BoostsSpecialValue (boostId, RoleBoostsType.COMMON, (int)BuffEnum.ENUM_UpperLimit);
		} 

		return fValue;
	}

    /// <summary>
    /// The buffer total is added before the alliance talent; the order does not change the sum.
    /// </summary>
    public int GetAllianceBoosts(int boostId)
    {
        int fValue = 0;

        //buffer
        fValue += BufferMgr.GetSumValueByID(boostId);

        //联盟天赋
        if (Game.RoleBoostsMgr.AllianceBoosts.ContainsKey(boostId))
        {
            fValue += Game.RoleBoostsMgr.AllianceBoosts[boostId];
        }

        if (BoostsSpecialValue(boostId, RoleBoostsType.ALLIANCE, (int)BuffEnum.ENUM_UpperLimit) != 0)
        {
            fValue = BoostsSpecialValue(boostId, RoleBoostsType.ALLIANCE, (int)BuffEnum.ENUM_UpperLimit);
        }

        return fValue;
    }

    /// <summary>
    /// 计算Buff总值
    /// </summary>
    /// <param name="boostId"> boostID</param>
    public int BoostsBufferOnceTotalValue(int boostId)
	{
		//单次总值
		int fValue = 0;
		
		//武将天赋
		if (Game.RoleBoostsMgr.HeroBoosts.ContainsKey (boostId)) 
		{
			fValue += Game.RoleBoostsMgr.HeroBoosts[boostId];
		}

		//赛代天赋
		if (Game.RoleBoostsMgr.SexyGirlBoosts.ContainsKey (boostId)) 
		{
			fValue += Game.RoleBoostsMgr.SexyGirlBoosts[boostId];
		}

		//其他天赋
		if (Game.RoleBoostsMgr.CommonBoosts.ContainsKey (boostId)) 
		{
			fValue += Game.RoleBoostsMgr.CommonBoosts[boostId];
		}

		//装备天赋
		if (Game.RoleBoostsMgr.EquipBoosts.ContainsKey (boostId)) 
		{
			fValue += Game.RoleBoostsMgr.EquipBoosts [boostId];
		}

        //联盟天赋
        if (Game.RoleBoostsMgr.AllianceBoosts.ContainsKey(boostId))
        {
            fValue += Game.RoleBoostsMgr.AllianceBoosts[boostId];
        }

		//buffer
		fValue += BufferMgr.GetSumValueByID(boostId);

		// Only ENUM_TotalLevel is scaled, by the buff summed under id 54 rather than the
		// UpperLimit buff the category methods use; e.g. 200 with 250 under id 54 gives (int)(200
		// * 1.025) = 205. Equip boosts count here but in no single-category method.
		if (boostId == (int)BuffEnum.ENUM_TotalLevel) 
		{
			fValue = (int)(fValue * (1.0f + BufferMgr.GetSumValueByID(54) / 10000.0f));
		}

		return fValue;
	}

	/// <summary>
	/// Each entry of all five talent tables is classified by GetCVHpValueType: 0 adds to hpValue, 1
	/// to hpRatio, other types are skipped. BufferMgr buffs are not included, and an id present in
	/// several tables counts once per table.
	/// </summary>
	public void GetCvBoostBuffHpBy(out int hpValue, out int hpRatio)
	{
		int hpType = -1;
		hpValue = hpRatio = 0;

		//武将天赋
		foreach (KeyValuePair<int, int> kv in Game.RoleBoostsMgr.HeroBoosts) 
		{
			hpType = ExlField_RoleBoosts.GetCVHpValueType (kv.Key);
			if (hpType == 0) {
				hpValue += kv.Value;
			} else if (hpType == 1) {
				hpRatio += kv.Value;
			}
		}

		//赛代天赋
		foreach (KeyValuePair<int, int> kv in Game.RoleBoostsMgr.SexyGirlBoosts) 
		{
			hpType = ExlField_RoleBoosts.GetCVHpValueType (kv.Key);
			if (hpType == 0) {
				hpValue += kv.Value;
			} else if (hpType == 1) {
				hpRatio += kv.Value;
			}
		}

		//其他天赋
		foreach (KeyValuePair<int, int> kv in Game.RoleBoostsMgr.CommonBoosts) 
		{
			hpType = ExlField_RoleBoosts.GetCVHpValueType (kv.Key);
			if (hpType == 0) {
				hpValue += kv.Value;
			} else if (hpType == 1) {
				hpRatio += kv.Value;
			}
		}

		//装备天赋
		foreach (KeyValuePair<int, int> kv in Game.RoleBoostsMgr.EquipBoosts) 
		{
			hpType = ExlField_RoleBoosts.GetCVHpValueType (kv.Key);
			if (hpType == 0) {
				hpValue += kv.Value;
			} else if (hpType == 1) {
				hpRatio += kv.Value;
			}
		}

        //联盟天赋
        foreach (KeyValuePair<int, int> kv in Game.RoleBoostsMgr.AllianceBoosts)
        {
            hpType = ExlField_RoleBoosts.GetCVHpValueType(kv.Key);
            if (hpType == 0)
            {
                hpValue += kv.Value;
            }
            else if (hpType == 1)
            {
                hpRatio += kv.Value;
            }
        }
    }

	/// <summary>
	/// Returns 0 for every id except ENUM_TotalLevel. A Type without a case, EQUIP included, starts
	/// from 0 before the buffer is added. The int cast truncates, e.g. 121 * 1.05 = 127.05 becomes
	/// 127.
	/// </summary>
	int BoostsSpecialValue(int boostId, RoleBoostsType Type ,int specialId)
	{
		
		if (boostId != (int)BuffEnum.ENUM_TotalLevel) 
		{
			return 0;
		}
		
		//总值
		int fValue = 0;
		
		switch (Type) 
		{
		case RoleBoostsType.COMMON:
			Game.RoleBoostsMgr.CommonBoosts.TryGetValue (boostId, out fValue);
			break;
		case RoleBoostsType.HERO:
			Game.RoleBoostsMgr.HeroBoosts.TryGetValue (boostId, out fValue);
			break;
		case RoleBoostsType.SEXY_GIRL:
			Game.RoleBoostsMgr.SexyGirlBoosts.TryGetValue (boostId, out fValue);
			break;
		case RoleBoostsType.ALLIANCE:
			Game.RoleBoostsMgr.AllianceBoosts.TryGetValue (boostId, out fValue);
			break;
		default:
			break;
		}
		
		//buffer
		fValue += BufferMgr.GetSumValueByID(boostId);
		
		if (boostId == (int)BuffEnum.ENUM_TotalLevel) 
		{
			fValue = (int)(fValue * (1.0f + BufferMgr.GetSumValueByID(specialId) / 10000.0f));
		}
		
		return fValue;
		
	}

}
