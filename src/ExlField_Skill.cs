/*
 * Resolves the column indices of the Skill table once, in the static constructor, and uses them to
 * read rows. Name and icon lookups take a skill row's SkillID column and pass it to
 * ExlField_SkillType, which holds the display data. GetSkillRowByTypeAndLevel finds the row for a
 * type and level on the current server. The hit-point methods feed each (type, level) pair through
 * that search, classify the row's BonusID with ExlField_RoleBoosts, and add BonusNum to a flat
 * total or a ratio total. The static constructor runs before the first use of any static member,
 * so ExlDataMgr.Skill must already be loaded then.
 */
using System.Collections.Generic;
using UnityEngine;




/// <summary>
/// 武将技能  配置表结构
/// </summary>
public class ExlField_Skill
{

    /// <summary>
    /// Each field holds a column index in the Skill table, set by GetFieldByName and passed to
    /// ExlRow.GetRowField to read that column of a row.
    /// </summary>
    public static readonly int ID;

    public static readonly int SkillID;

    public static readonly int Skill_Lv;

    public static readonly int BonusID;

    public static readonly int BonusNum;

    public static readonly int Necessary1Type;

    public static readonly int Necessary1ID;

    public static readonly int Necessary1_Lv;

    public static readonly int Necessary2Type;

    public static readonly int Necessary2ID;

    public static readonly int Necessary2_Lv;

    public static readonly int Necessary3Type;

    public static readonly int Necessary3ID;

    public static readonly int Necessary3_Lv;

    public static readonly int NeedOil;

    public static readonly int NeedEnergy;

    public static readonly int NeedUranium;

    public static readonly int Power;

    public static readonly int OriginalTime;

    public static readonly int ServerID;

    static ExlField_Skill()
    {
        ExlData skill = ExlDataMgr.Skill;
        // If the table is null, every index keeps its default of 0. A static constructor runs once
        // per type, so the indices are not filled in later.
        if (skill != null)
        {
            skill.GetFieldByName("ID", out  ID);
            skill.GetFieldByName("SkillID", out  SkillID);
            skill.GetFieldByName("Skill_Lv", out  Skill_Lv);
            skill.GetFieldByName("BonusID", out  BonusID);
            skill.GetFieldByName("BonusNum", out  BonusNum);
            skill.GetFieldByName("Necessary1Type", out  Necessary1Type);
            skill.GetFieldByName("Necessary1ID", out  Necessary1ID);
            skill.GetFieldByName("Necessary1_Lv", out  Necessary1_Lv);
            skill.GetFieldByName("Necessary2Type", out  Necessary2Type);
            skill.GetFieldByName("Necessary2ID", out  Necessary2ID);
            skill.GetFieldByName("Necessary2_Lv", out  Necessary2_Lv);
            skill.GetFieldByName("Necessary3Type", out  Necessary3Type);
            skill.GetFieldByName("Necessary3ID", out  Necessary3ID);
            skill.GetFieldByName("Necessary3_Lv", out  Necessary3_Lv);
            skill.GetFieldByName("NeedOil", out  NeedOil);
            skill.GetFieldByName("NeedEnergy", out  NeedEnergy);
            skill.GetFieldByName("NeedUranium", out  NeedUranium);
            skill.GetFieldByName("Power", out  Power);
            skill.GetFieldByName("OriginalTime", out  OriginalTime);
            skill.GetFieldByName("ServerID", out  ServerID);
        }
    }

    /// <summary>
    /// 根据技能id获取技能名称
    /// </summary>
    /// <param name="skillId">技能ID</param>
    /// <returns></returns>
    public static string GetSkillNameByID(int skillId)
    {
        // The result is an empty string when no row has this id.
        string skillName = string.Empty;
        ExlRow row = ExlDataMgr.Skill.GetRowById(skillId);
        if (row != null)
        {
            // A row's SkillID column is the key into the skill-type table, which holds the display
            // name. It is not the same as the row id passed in.
            int tempId_1 = (int)row.GetRowField(SkillID);
            skillName = ExlField_SkillType.GetSkillName(tempId_1);
        }
        return skillName;
    }

    /// <summary>
    /// 根据技能id获取技能图标
    /// </summary>
    /// <param name="skillId"></param>
    /// <returns></returns>
    public static string GetSkillIconByID(int skillId)
    {
        string skillRes = string.Empty;
        ExlRow row = ExlDataMgr.Skill.GetRowById(skillId);
        if (row != null)
        {
            // The icon is read from the skill-type row with that key, the same way the name is.
            int tempId = (int)row.GetRowField(SkillID);
            skillRes = ExlField_SkillType.GetSkillIcon(tempId);
        }
        return skillRes;
    }


    /// <summary>
    /// 根据技能类型返回技能数据单条数据
    /// </summary>
    /// <param name="skillType">技能类型(两位数)</param>
    public static ExlRow GetSkillRowByTypeAndLevel(int skillType, int level)
    {
        // A type or level below 1 returns null without scanning, so a level of 0 costs nothing.
        if (skillType < 1 || level < 1)
        {
            return null;
        }
        ExlRow row = null;
        // This is a linear scan, and the first row that matches type, level and current server
        // wins. For example, two rows with type 12 and level 3 but different ServerID values
        // resolve to the one for which IsCurrentServer is true.
        for (int i = 0; i < ExlDataMgr.Skill.GetRowCount(); i++)
        {
            row = ExlDataMgr.Skill.GetRowByIndex(i);
            if ((int)row.GetRowField(SkillID) == skillType && (int)row.GetRowField(Skill_Lv) == level)
            {
                // ServerID is compared as text, so a number cell is converted with ToString first.
                string sid = row.GetRowField(ServerID).ToString();
                if (ExlDataMgr.IsCurrentServer(sid))
                    return row;
            }
        }
        return null;
    }
    /// <summary>
    /// 获得科技对城门血量的加成 value  血值
    /// </summary>
    static public void GetCvSkillHpByCvId(out int hpValue, out int hpRatio)
    {
        // This overload uses the academy skill list held by Game.AcademyMgr.
        GetCvSkillHpByCvId(Game.AcademyMgr.AcademySkillList, out hpValue, out hpRatio);
    }

    /// <summary>
    /// 科技技能配置表与自己科技值对照，得到全局科技将加成 value  血值
    /// </summary>
    static public void GetCvSkillHpByCvId(List<net_pb.PBIntKeyValue> skillList, out int hpValue, out int hpRatio)
    {
        // Both outputs start at 0, so a null or empty list yields (0, 0).
        hpValue = 0;
        hpRatio = 0;
        if (skillList == null)
            return;
        net_pb.PBIntKeyValue pb;
        ExlRow row;
        int boostId;
        int type;
        // Each pair's key is a skill type and its value is a level. A pair adds nothing if its
        // level is below 1, no row matches, or the row's BonusID is below 1.
        for (int i = 0; i < skillList.Count; i++)
        {
            pb = skillList[i];
            if (pb.value < 1)
            {
                continue;
            }
            row = GetSkillRowByTypeAndLevel(pb.key, pb.value);
            if (row == null)
            {
                continue;
            }
            boostId = (int)row.GetRowField(BonusID);
            if (boostId < 1)
            {
                continue;
            }
            // Type 0 adds BonusNum to hpValue and type 1 adds it to hpRatio; other types are
            // ignored. For example, two matched rows with BonusNum 500 (type 0) and 5 (type 1)
            // give hpValue 500 and hpRatio 5.
            type = ExlField_RoleBoosts.GetCVHpValueType(boostId);
            if (type == 0)
            {
                hpValue += (int)row.GetRowField(BonusNum);
                GameDebug.Log("-------------------" + pb.key + "   value : " + pb.value + "   boostId : " + boostId + "    num : " + (int)row.GetRowField(BonusNum) + "   id : " + (int)row.GetRowField(ID) + "    hpValue : " + hpValue);
            }
            if (type == 1)
            {
                hpRatio += (int)row.GetRowField(BonusNum);
                GameDebug.Log("-------------------" + pb.key + "   value : " + pb.value + "   boostId : " + boostId + "    num : " + (int)row.GetRowField(BonusNum) + "   id : " + (int)row.GetRowField(ID) + "    hpRatio : " + hpRatio);
            }

        }
    }
}
