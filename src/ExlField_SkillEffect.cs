/*
 * Holds the column indices of the SkillEffect table and three readers that fetch a row by id and
 * return its EffectType, EffectNum or ValueType. Each reader returns 0 when the id has no row, so
 * a 0 result can mean a missing row or a stored 0. The indices come from ExlDataMgr.SkillEffect on
 * first use of the type, and stay 0 if that table is null.
 */
using System;
using UnityEngine;


/// <summary>
/// 效果Buff表
/// </summary>
public class ExlField_SkillEffect
{

    public static readonly int EffectId;

    public static readonly int EffectType;

    public static readonly int BoostsID;

    public static readonly int EffectNum;

    public static readonly int ValueType;

    public static readonly int CountType;

    static ExlField_SkillEffect()
    {
        ExlData SkillEffect = ExlDataMgr.SkillEffect;
        if (SkillEffect != null)
        {
            SkillEffect.GetFieldByName("EffectId", out  EffectId);
            SkillEffect.GetFieldByName("EffectType", out  EffectType);
            SkillEffect.GetFieldByName("BoostsID", out  BoostsID);
            SkillEffect.GetFieldByName("EffectNum", out  EffectNum);
            SkillEffect.GetFieldByName("ValueType", out  ValueType);
            SkillEffect.GetFieldByName("CountType", out  CountType);
        }
    }

    /// <summary>
    /// 获取互斥Id
    /// </summary>
    /// <param name="itemId"></param>
    /// <returns></returns>
    public static int GetEffectTypeById(int itemId)
    {
        ExlRow row = ExlDataMgr.SkillEffect.GetRowById(itemId);
        if (row != null)
        {
            // EffectType goes through ToString and int.Parse, so it works whether the cell is
            // stored as text or as a number. int.Parse throws on text that is not an integer.
            return int.Parse(row.GetRowField(ExlField_SkillEffect.EffectType).ToString());
        }
        return 0;
    }

    public static int GetNumTypeById(int itemId)
    {
        ExlRow row = ExlDataMgr.SkillEffect.GetRowById(itemId);
        if (row != null)
        {
            // A direct (int) cast needs the cell to be a boxed int. A cell of any other type
            // throws InvalidCastException.
            return (int)row.GetRowField(ExlField_SkillEffect.EffectNum);
        }
        return 0;
    }

    public static int GetValueTypeById(int itemId)
    {
        ExlRow row = ExlDataMgr.SkillEffect.GetRowById(itemId);
        if (row != null)
        {
            return (int)row.GetRowField(ExlField_SkillEffect.ValueType);
        }
        return 0;
    }


}
