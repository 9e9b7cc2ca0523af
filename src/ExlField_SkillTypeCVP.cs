/*
 * Holds the column indices of the SkillTypeCVP table, resolved once by the static constructor, and
 * a linear lookup by SkillCVPID. The IconRes field reads the table column named "Res", so the
 * field name and the column name differ. If ExlDataMgr.SkillTypeCVP is null on first use of the
 * type, every index stays 0.
 */
using UnityEngine;
using net_pb;

/// <summary>
/// 将魂技能类型   配置表字段意义
/// </summary>
public class ExlField_SkillTypeCVP
{
    public static readonly int SkillCVPID;

    public static readonly int SkillCVPName;

    public static readonly int SkillCVPTip;

    public static readonly int SkillCVPQua;

    public static readonly int SkillCVP_LvMax;

    public static readonly int SkillCVPPlace;

    public static readonly int LinkSkillCVPID;

    public static readonly int LinkPoint;

    public static readonly int IconRes;

    static ExlField_SkillTypeCVP()
    {
        ExlData SkillTypeCVP = ExlDataMgr.SkillTypeCVP;
        if (SkillTypeCVP != null)
        {
            SkillTypeCVP.GetFieldByName("SkillCVPID", out  SkillCVPID);
            SkillTypeCVP.GetFieldByName("SkillCVPName", out  SkillCVPName);
            SkillTypeCVP.GetFieldByName("SkillCVPTip", out  SkillCVPTip);
            SkillTypeCVP.GetFieldByName("SkillCVPQua", out  SkillCVPQua);
            SkillTypeCVP.GetFieldByName("SkillCVP_LvMax", out  SkillCVP_LvMax);
            SkillTypeCVP.GetFieldByName("SkillCVPPlace", out  SkillCVPPlace);
            SkillTypeCVP.GetFieldByName("SkillCVPPlace", out  SkillCVPPlace);
            SkillTypeCVP.GetFieldByName("LinkSkillCVPID", out  LinkSkillCVPID);
            SkillTypeCVP.GetFieldByName("LinkPoint", out  LinkPoint);
            // The icon column is stored under the name "Res" in the table, even though the field
            // is called IconRes.
            SkillTypeCVP.GetFieldByName("Res", out  IconRes);
        }
    }

    /// <summary>
    /// 根据技能类型返回技能数据单条数据
    /// </summary>
    /// <param name="techTypeId">技能类型</param>
    public static ExlRow GetRowById(int techTypeId)
    {

        ExlRow row = null;
        if (techTypeId != -1)
        {
            for (int i = 0; i < ExlDataMgr.SkillTypeCVP.GetRowCount(); i++)
            {
                row = ExlDataMgr.SkillTypeCVP.GetRowByIndex(i);
                // The cell is cast straight to int, so the SkillCVPID column must hold boxed int
                // values.
                if ((int)row.GetRowField(SkillCVPID) == techTypeId)
                {
                    return row;
                }
            }
        }
        // When nothing matches, the result is null.
        return null;
    }

}
