/*
 * Holds the column indices of the skill-type table and readers keyed by row id. ExlField_Skill
 * calls GetSkillName and GetSkillIcon with a skill row's SkillID. The name and the tip pass
 * through ExlDataMgr.GetTranslation, so those cells hold translation keys, while the icon cell in
 * the Res column is returned as stored. A miss yields an empty string from the text readers and 0
 * from GetQuality.
 */
using UnityEngine;
using net_pb;

/// <summary>
/// 科技技能配置表
/// </summary>
public class ExlField_SkillType
{
    /// <summary>
    /// These are column indices, set once by the static constructor from ExlDataMgr.SkillType. They
    /// stay 0 if that table is null.
    /// </summary>
    public static readonly int SkillID;
    public static readonly int SkillName;
    public static readonly int SkillTip;
    public static readonly int SkillQua;
    public static readonly int Skill_LvMax;
    public static readonly int LinkSkillID;
    public static readonly int SkillPlace;
    public static readonly int SkillType;
    public static readonly int SkillTypeName;
    public static readonly int Res;

    static ExlField_SkillType()
    {
        ExlData skillTypeData = ExlDataMgr.SkillType;
        if (skillTypeData != null)
        {
            skillTypeData.GetFieldByName("SkillID", out  SkillID);
            skillTypeData.GetFieldByName("SkillName", out  SkillName);
            skillTypeData.GetFieldByName("SkillTip", out  SkillTip);
            skillTypeData.GetFieldByName("SkillQua", out  SkillQua);
            skillTypeData.GetFieldByName("Skill_LvMax", out  Skill_LvMax);
            skillTypeData.GetFieldByName("LinkSkillID", out  LinkSkillID);
            skillTypeData.GetFieldByName("SkillPlace", out  SkillPlace);
            skillTypeData.GetFieldByName("SkillType", out  SkillType);
            skillTypeData.GetFieldByName("SkillTypeName", out  SkillTypeName);
            skillTypeData.GetFieldByName("Res", out  Res);
        }
    }
    /// <summary>
    /// index is a row id given to GetRowById, not a position in the table.
    /// </summary>
    public static string GetSkillName(int index)
    {
        ExlRow row = ExlDataMgr.SkillType.GetRowById(index);
        if (row != null)
        {
            // The cell is a key that GetTranslation turns into display text.
            return ExlDataMgr.GetTranslation(row.GetRowField(ExlField_SkillType.SkillName).ToString());
        }
        return string.Empty;
    }

    public static string GetSkillIcon(int index)
    {
        ExlRow row = ExlDataMgr.SkillType.GetRowById(index);
        if (row != null)
        {
            // The resource name is returned untranslated.
            return row.GetRowField(ExlField_SkillType.Res).ToString();
        }
        return string.Empty;
    }


    public static string GetTips(int index)
    {
        ExlRow row = ExlDataMgr.SkillType.GetRowById(index);
        if (row != null)
        {
            return ExlDataMgr.GetTranslation(row.GetRowField(ExlField_SkillType.SkillTip).ToString());
        }
        return string.Empty;
    }

    public static int GetQuality(int index)
    {
        ExlRow row = ExlDataMgr.SkillType.GetRowById(index);
        if (row != null)
        {
            // The quality cell must be a boxed int for this cast to succeed.
            return (int)row.GetRowField(ExlField_SkillType.SkillQua);
        }
        return 0;
    }


}
