/*
 * Resolves the CVSkillType table's columns once, then offers name and icon lookups by skill id and
 * an HP total over a card's skills. The HP path takes key/value pairs, reading each key as a
 * CVSkillType row id and each value as a level. It picks that level's entry from the row's
 * comma-separated ValueId list and adds the matching CVSkillValue bonus to a flat or ratio total.
 * Which total it goes to depends on what ExlField_RoleBoosts.GetCVHpValueType reports for the
 * row's BonusId.
 */
using System;
using System.Collections.Generic;

using net_pb;

/// <summary>
/// 舰船技能表
/// </summary>
public class ExlField_CVSkillType
{
    public static readonly int SkillID;
    public static readonly int SkillName;
    public static readonly int SkillQuality;
    public static readonly int SkillMaxLv;
    public static readonly int BonusId;
    public static readonly int ValueId;
    public static readonly int Res;

    /// <summary>
    /// This separator array is shared by every Split call in the HP summation, so it is not rebuilt
    /// on each call.
    /// </summary>
    private static char[] valueSplits = new char[] { ',' };

    static ExlField_CVSkillType()
    {
        ExlData CVSkillType = ExlDataMgr.CVSkillType;
        if (CVSkillType != null)
        {
            CVSkillType.GetFieldByName("SkillID", out SkillID);
            CVSkillType.GetFieldByName("SkillName", out SkillName);
            CVSkillType.GetFieldByName("SkillQua", out SkillQuality);
            CVSkillType.GetFieldByName("Skill_Lv", out SkillMaxLv);
            CVSkillType.GetFieldByName("BonusID", out BonusId);
            CVSkillType.GetFieldByName("ValueID", out ValueId);
            CVSkillType.GetFieldByName("Res", out Res);
        }
    }

    public static string GetHeroSkillName(int id)
    {
        ExlRow line = ExlDataMgr.CVSkillType.GetRowById(id);
        if (line != null)
        {
            return ExlDataMgr.GetTranslation(line.GetRowField(SkillName).ToString());
        }
        // A missing row yields the literal text "null", not a null reference; GetHeroSkillIcon
        // does the same.
        return "null";
    }

    public static string GetHeroSkillIcon(int id)
    {
        ExlRow line = ExlDataMgr.CVSkillType.GetRowById(id);
        if (line != null)
        {
            return line.GetRowField(Res).ToString();
        }
        return "null";
    }

    //====================舰船技能相关

    /// <summary>
    /// 根据舰船技能类型ID和等级，得到属性值
    /// </summary>
    /// <param name="cvProductId"></param>
    /// <param name="hpValue"></param>
    /// <param name="hpRatio"></param>
    public static void GetCVSkillHpByCvId(int cvProductId, out int hpValue, out int hpRatio)
    {
        // Gets the card's skill list from Game.CVMgr and delegates to the list overload; a null
        // list leaves both outputs at 0.
        GetCVSkillHpByCvId(Game.CVMgr.GetCVSkillList(cvProductId), out hpValue, out hpRatio);
    }

    /// <summary>
    /// 根据值，得到血量属性
    /// </summary>
    /// <param name="skillList"></param>
    /// <param name="hpValue"></param>
    /// <param name="hpRatio"></param>
    public static void GetCVSkillHpByCvId(List<PBIntKeyValue> skillList, out int hpValue, out int hpRatio)
    {
        hpValue = 0;
        hpRatio = 0;
        if (skillList == null)
        {
            return;
        }

        PBIntKeyValue skillInfo = null;
        ExlRow skillTypeRow = null;
        int bonusId = 0;
        int hpType = -1;
        string[] valueList = null;
        for (int i = 0; i < skillList.Count; ++i)
        {
            skillInfo = skillList[i];
            // The value is used as a 1-based level; below 1 the entry is skipped.
            if (skillInfo.value < 1)
            {
                continue;
            }
            skillTypeRow = ExlDataMgr.CVSkillType.GetRowById(skillInfo.key);
            if (skillTypeRow == null)
            {
                continue;
            }
            bonusId = (int)skillTypeRow.GetRowField(BonusId);
            if (bonusId < 1)
            {
                continue;
            }
            valueList = skillTypeRow.GetRowField(ValueId).ToString().Split(valueSplits);
            // The entry is skipped when its level exceeds the number of ValueId entries. For
            // example, ValueId "11,12,13" with level 2 reads "12" and looks up bonus id 12 in
            // CVSkillValue.
            if (valueList.Length < skillInfo.value)
            {
                continue;
            }
            // A type of 0 adds to hpValue, 1 adds to hpRatio, and any other type adds nothing.
            hpType = ExlField_RoleBoosts.GetCVHpValueType(bonusId);
            if (hpType == 0)
            {
                hpValue += ExlField_CVSkillValue.GetBonusNumById(int.Parse(valueList[skillInfo.value - 1]));
            }
            if (hpType == 1)
            {
                hpRatio += ExlField_CVSkillValue.GetBonusNumById(int.Parse(valueList[skillInfo.value - 1]));
            }
        }
    }
}
