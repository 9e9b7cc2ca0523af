/*
 * Resolves column indices for the CCShipyardUP table once, in the static constructor, into
 * readonly fields. The columns it uses are those read by ExlField_BuildingUpgradeCommon plus ID
 * and BuildingID. Unlike that class, it is fixed to one table and cannot be rebound later. If
 * ExlDataMgr.CCShipyardUP is null at first use, every index stays 0. Several fields are named
 * differently from the columns they read, so a search by column name must look at the string
 * literals.
 */
using UnityEngine;

public class ExlField_CCShipyardUP
{
    /// <summary>
    /// 建筑ID号
    /// </summary>
    public static readonly int ID;

    /// <summary>
    /// 所属建筑
    /// </summary>
    public static readonly int BuildingId;

    /// <summary>
    /// 等级
    /// </summary>
    public static readonly int Level;	

    /// <summary>
    /// 建造所需建筑1
    /// </summary>
    public static readonly int NeedBuilding_1;

    /// <summary>
    /// 建造所需建筑1等级
    /// </summary>
    public static readonly int NeedBuilding_1_lv;

    /// <summary>
    /// 建造所需道具
    /// </summary>
    public static readonly int NeedItem;

    /// <summary>
    /// 建造所需道具数量
    /// </summary>
    public static readonly int NeedItemNum;

    /// <summary>
    /// 建造所需资源1
    /// </summary>
    public static readonly int NeedRes_1;

    /// <summary>
    /// 建造所需资源1数量
    /// </summary>
    public static readonly int NeedRes_1Num;

    /// <summary>
    /// 建造所需资源2
    /// </summary>
    public static readonly int NeedRes_2;

    /// <summary>
    /// 建造所需资源2数量
    /// </summary>
    public static readonly int NeedRes_2Num;

    /// <summary>
    /// 建造所需资源3
    /// </summary>
    public static readonly int NeedRes_3;

    /// <summary>
    /// 建造所需资源3数量
    /// </summary>
    public static readonly int NeedRes_3Num;

    /// <summary>
    /// 需要科技点
    /// </summary>
    public static readonly int Power;

    /// <summary>
    /// 基础时间
    /// </summary>
    public static readonly int OriginalTime;

    /// <summary>
    /// 加速道具1
    /// </summary>
    public static readonly int Boosts_1;

    /// <summary>
    /// 加速道具1数量
    /// </summary>
    public static readonly int Boosts_1Num;

    /// <summary>
    /// 加速道具2
    /// </summary>
    public static readonly int Boosts_2;

    /// <summary>
    /// 加速道具2数量
    /// </summary>
    public static readonly int Boosts_2Num;

    /// <summary>
    /// 加速道具3
    /// </summary>
    public static readonly int Boosts_3;

    /// <summary>
    /// 加速道具3数量
    /// </summary>
    public static readonly int Boosts_3Num;

    /// <summary>
    /// 解锁技能1
    /// </summary>
    public static readonly int UnlockSkill_1;

    /// <summary>
    /// 解锁技能2
    /// </summary>
    public static readonly int UnlockSkill_2;

    /// <summary>
    /// 解锁技能3
    /// </summary>
    public static readonly int UnlockSkill_3;

    /// <summary>
    /// 属性加成1
    /// </summary>
    public static readonly int Info_1;

    /// <summary>
    /// 属性加成2
    /// </summary>
    public static readonly int Info_2;

    /// <summary>
    /// 属性加成3
    /// </summary>
    public static readonly int Info_3;

    /// <summary>
    /// 服务器ID
    /// </summary>
    public static readonly int ServerID;

    static ExlField_CCShipyardUP()
    {
        // This runs once, on first use of the class, so the table has to be loaded before any of
        // these fields is read.
        ExlData expData = ExlDataMgr.CCShipyardUP;
        if (expData != null)
        {
            expData.GetFieldByName("ID", out ID);
            // Column BuildingID feeds the field BuildingId, and NeedBuilding and NeedBuildingLv
            // feed the fields ending in _1 and _1_lv.
            expData.GetFieldByName("BuildingID", out BuildingId);
            expData.GetFieldByName("Level", out Level);
            expData.GetFieldByName("NeedBuilding", out NeedBuilding_1);
            expData.GetFieldByName("NeedBuildingLv", out NeedBuilding_1_lv);
            expData.GetFieldByName("NeedItem", out NeedItem);
            expData.GetFieldByName("NeedItemNum", out NeedItemNum);
            expData.GetFieldByName("NeedRes_1", out NeedRes_1);
            // Resource amounts come from the NeedNum_1 to NeedNum_3 columns, not from columns
            // named after the fields.
            expData.GetFieldByName("NeedNum_1", out NeedRes_1Num);
            expData.GetFieldByName("NeedRes_2", out NeedRes_2);
            expData.GetFieldByName("NeedNum_2", out NeedRes_2Num);
            expData.GetFieldByName("NeedRes_3", out NeedRes_3);
            expData.GetFieldByName("NeedNum_3", out NeedRes_3Num);
            expData.GetFieldByName("Power", out Power);
            expData.GetFieldByName("OriginalTime", out OriginalTime);
            expData.GetFieldByName("Boosts_1", out Boosts_1);
            // Boost amounts come from the Num_1 to Num_3 columns, the same column names that
            // ExlField_BuildingUpgradeCommon reads for its boost counts.
            expData.GetFieldByName("Num_1", out Boosts_1Num);
            expData.GetFieldByName("Boosts_2", out Boosts_2);
            expData.GetFieldByName("Num_2", out Boosts_2Num);
            expData.GetFieldByName("Boosts_3", out Boosts_3);
            expData.GetFieldByName("Num_3", out Boosts_3Num);
            expData.GetFieldByName("UnlockSkill_1", out UnlockSkill_1);
            expData.GetFieldByName("UnlockSkill_2", out UnlockSkill_2);
            expData.GetFieldByName("UnlockSkill_3", out UnlockSkill_3);
            expData.GetFieldByName("Info_1", out Info_1);
            expData.GetFieldByName("Info_2", out Info_2);
            expData.GetFieldByName("Info_3", out Info_3);
            expData.GetFieldByName("ServerID", out ServerID);
        }
    }
}
