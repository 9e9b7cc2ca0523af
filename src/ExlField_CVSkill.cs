/*
 * Resolves the CVSkill table's column indices once and answers two lookups by scanning every row.
 * GetSkillLine finds the row that pairs a card id with a skill id. GetSkillIdByLinkId collects the
 * skills whose link list contains a given skill at a given unlock level.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 舰载技能表
/// </summary>
public class ExlField_CVSkill
{
    public static readonly int ID;
    public static readonly int CVImageId;
    public static readonly int SkillId;
    public static readonly int LinkSkillId;
    public static readonly int LinkPoint;
    public static readonly int SkillPlace;
    public static readonly int UnlockLv;

    static ExlField_CVSkill()
    {
        ExlData CVSkill = ExlDataMgr.CVSkill;
        if (CVSkill != null)
        {
            CVSkill.GetFieldByName("ID", out ID);
            CVSkill.GetFieldByName("CVImageID", out CVImageId);
            CVSkill.GetFieldByName("SkillID", out SkillId);
            CVSkill.GetFieldByName("LinkSkillID", out LinkSkillId);
            CVSkill.GetFieldByName("LinkPoint", out LinkPoint);
            CVSkill.GetFieldByName("SkillPlace", out SkillPlace);
            CVSkill.GetFieldByName("Unlock_Lv", out UnlockLv);
        }
    }

    public static ExlRow GetSkillLine(int cvinfoId, int skillid)
    {
        ExlRow line = null;
        // A skillid of -1 skips the scan; otherwise the first row matching both cvinfoId and
        // skillid is returned.
        if (skillid != -1)
        {
            for (int i = 0; i < ExlDataMgr.CVSkill.GetRowCount(); i++)
            {
                line = ExlDataMgr.CVSkill.GetRowByIndex(i);
                if ((int)line.GetRowField(CVImageId) == cvinfoId && 
                    (int)line.GetRowField(SkillId)==skillid)
                {
                    return line;
                }
            }
        }
        // When the scan finds no match this returns null, so callers can treat null as "not found".
        return null;
    }
    /// <summary>
    /// 根据技能ID得到所对应的新技能
    /// </summary>
    /// <param name="skillId"></param>
    /// <param name="skillLv"></param>
    /// <returns></returns>
    public static List<int> GetSkillIdByLinkId(int skillId, int skillLv)
    {
        List<int> result = new List<int>();

        for (int i = 0; i < ExlDataMgr.CVSkill.GetRowCount(); i++)
        {
            ExlRow RoleDataRow = ExlDataMgr.CVSkill.GetRowByIndex(i);
            // LinkSkillId is read as comma-separated text, so a row can link to several skills,
            // and every entry must parse as an int or int.Parse throws. A row adds its SkillId
            // once per matching entry. For example, LinkSkillId "7,9" with UnlockLv 2, called with
            // (9, 2), adds that row's SkillId.
            string[] skill = RoleDataRow.GetRowField(LinkSkillId).ToString().Split(',');
            for (int j = 0; j < skill.Length; j++)
            {
                if (int.Parse(skill[j]) == skillId && (int)RoleDataRow.GetRowField(UnlockLv) == skillLv)
                {
                    result.Add((int)RoleDataRow.GetRowField(SkillId));
                }
            }
        }
        return result;
    }
}
