/*
 * Holds the column indices of the SkillCVP table, resolved once by the static constructor, and
 * finds the row for a given SkillCVPID and level. Each row has three numbered bonus column groups
 * (type, id, number), three numbered requirement pairs (type, id) and a NeedCVPEXP column. These
 * indices are what ExlRow.GetRowField needs to read them. If ExlDataMgr.SkillCVP is null on first
 * use of the type, every index stays 0.
 */
using UnityEngine;


/// <summary>
/// 将魂技能  配置表结构
/// </summary>
public class ExlField_SkillCVP
{

    /// <summary>
    /// This is the column index of the ID field. The fields below are likewise column indices,
    /// named after their table columns.
    /// </summary>
    public static readonly int ID;

    public static readonly int SkillCVPID;

    public static readonly int SkillCVP_Lv;

    public static readonly int BonusCVPType_1;

    public static readonly int BonusCVPID_1;

    public static readonly int BonusCVPNum_1;

    public static readonly int BonusCVPType_2;

    public static readonly int BonusCVPID_2;

    public static readonly int BonusCVPNum_2;

    public static readonly int BonusCVPType_3;

    public static readonly int BonusCVPID_3;

    public static readonly int BonusCVPNum_3;

    public static readonly int NecessaryCVPType_1;

    public static readonly int NecessaryCVPID_1;

    public static readonly int NecessaryCVPType_2;

    public static readonly int NecessaryCVPID_2;

    public static readonly int NecessaryCVPType_3;

    public static readonly int NecessaryCVPID_3;

    public static readonly int NeedCVPEXP;

    static ExlField_SkillCVP()
    {
        ExlData SkillCVP = ExlDataMgr.SkillCVP;
        // A null table leaves all indices at 0, and the constructor does not run again.
        if (SkillCVP != null)
        {
            SkillCVP.GetFieldByName("ID", out  ID);
            SkillCVP.GetFieldByName("SkillCVPID", out  SkillCVPID);
            SkillCVP.GetFieldByName("SkillCVP_Lv", out  SkillCVP_Lv);
            SkillCVP.GetFieldByName("BonusCVPType_1", out  BonusCVPType_1);
            SkillCVP.GetFieldByName("BonusCVPID_1", out  BonusCVPID_1);
            SkillCVP.GetFieldByName("BonusCVPNum_1", out  BonusCVPNum_1);
            SkillCVP.GetFieldByName("BonusCVPType_2", out  BonusCVPType_2);
            SkillCVP.GetFieldByName("BonusCVPID_2", out  BonusCVPID_2);
            SkillCVP.GetFieldByName("BonusCVPNum_2", out  BonusCVPNum_2);
            SkillCVP.GetFieldByName("BonusCVPType_3", out  BonusCVPType_3);
            SkillCVP.GetFieldByName("BonusCVPID_3", out  BonusCVPID_3);
            SkillCVP.GetFieldByName("BonusCVPNum_3", out  BonusCVPNum_3);
            SkillCVP.GetFieldByName("NecessaryCVPType_1", out  NecessaryCVPType_1);
            SkillCVP.GetFieldByName("NecessaryCVPID_1", out  NecessaryCVPID_1);
            SkillCVP.GetFieldByName("NecessaryCVPType_2", out  NecessaryCVPType_2);
            SkillCVP.GetFieldByName("NecessaryCVPID_2", out  NecessaryCVPID_2);
            SkillCVP.GetFieldByName("NecessaryCVPType_3", out  NecessaryCVPType_3);
            SkillCVP.GetFieldByName("NecessaryCVPID_3", out  NecessaryCVPID_3);
            SkillCVP.GetFieldByName("NeedCVPEXP", out  NeedCVPEXP);
        }
    }

    /// <summary>
    /// Scans the rows in order and returns the first whose SkillCVPID and SkillCVP_Lv both equal
    /// the arguments. For example, (7, 2) returns the first row with SkillCVPID 7 and level 2. A
    /// techTypeId of -1 skips the scan. There is no index, so the cost grows with the number of
    /// rows.
    /// </summary>
    public static ExlRow GetRowByIdAndLv(int techTypeId, int lv)
    {

        ExlRow row = null;
        if (techTypeId != -1)
        {
            for (int i = 0; i < ExlDataMgr.SkillCVP.GetRowCount(); i++)
            {
                row = ExlDataMgr.SkillCVP.GetRowByIndex(i);
                // Both cells are cast straight to int, so the two columns must hold boxed int
                // values.
                if ((int)row.GetRowField(SkillCVPID) == techTypeId && (int)row.GetRowField(SkillCVP_Lv) == lv)
                {
                    return row;
                }
            }
        }
        // When nothing matches, the result is null.
        // Callers can tell a miss from a hit by null.
        return null;
    }

}
