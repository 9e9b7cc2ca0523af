/*
 * Holds the column indices of the storehouse upgrade table, read from ExlDataMgr.StoreHouseUP by
 * the static constructor on first use of the type. Each row carries building and level keys, power
 * and time, three numbered boost/number column pairs, three numbered unlock-skill columns, three
 * numbered info columns and a ServerID. The class has no readers, so rows are read by passing
 * these indices to ExlRow.GetRowField. If the table is null at first use, every index stays 0 for
 * the life of the program.
 */
using UnityEngine;

/// <summary>
/// 仓库升级配置表
/// </summary>
public class ExlField_StorehouseUP
{

    public static readonly int ID;

    public static readonly int BuildingID;

    public static readonly int Level;

    public static readonly int Power;

    public static readonly int OriginalTime;

    /// <summary>
    /// Boosts_1 to Boosts_3 and Num_1 to Num_3 index numbered column pairs that share a suffix in
    /// the same row.
    /// </summary>
    public static readonly int Boosts_1;

    public static readonly int Num_1;

    public static readonly int Boosts_2;

    public static readonly int Num_2;

    public static readonly int Boosts_3;

    public static readonly int Num_3;

    public static readonly int UnlockSkill_1;

    public static readonly int UnlockSkill_2;

    public static readonly int UnlockSkill_3;

    public static readonly int Info_1;

    public static readonly int Info_2;

    public static readonly int Info_3;

    public static readonly int ServerID;

    static ExlField_StorehouseUP()
    {
        // The property here is named StoreHouseUP, and the column names below must match the table
        // headers exactly for GetFieldByName to resolve them.
        ExlData StorehouseUP = ExlDataMgr.StoreHouseUP;
        if (StorehouseUP != null)
        {
            StorehouseUP.GetFieldByName("ID", out  ID);
            StorehouseUP.GetFieldByName("BuildingID", out  BuildingID);
            StorehouseUP.GetFieldByName("Level", out  Level);
            StorehouseUP.GetFieldByName("Power", out  Power);
            StorehouseUP.GetFieldByName("OriginalTime", out  OriginalTime);
            StorehouseUP.GetFieldByName("Boosts_1", out  Boosts_1);
            StorehouseUP.GetFieldByName("Num_1", out  Num_1);
            StorehouseUP.GetFieldByName("Boosts_2", out  Boosts_2);
            StorehouseUP.GetFieldByName("Num_2", out  Num_2);
            StorehouseUP.GetFieldByName("Boosts_3", out  Boosts_3);
            StorehouseUP.GetFieldByName("Num_3", out  Num_3);
            StorehouseUP.GetFieldByName("UnlockSkill_1", out  UnlockSkill_1);
            StorehouseUP.GetFieldByName("UnlockSkill_2", out  UnlockSkill_2);
            StorehouseUP.GetFieldByName("UnlockSkill_3", out  UnlockSkill_3);
            StorehouseUP.GetFieldByName("Info_1", out  Info_1);
            StorehouseUP.GetFieldByName("Info_2", out  Info_2);
            StorehouseUP.GetFieldByName("Info_3", out  Info_3);
            StorehouseUP.GetFieldByName("ServerID", out  ServerID);
        }

    }

}
