/*
 * Resolves column indices for an upgrade table whose name is chosen at runtime, then finds the row
 * for a given level on the current server. Init must run before Getline, because until then every
 * index is 0. The fields are plain shared statics, so each Init call rebinds them for all callers.
 * Getline should receive the same table that Init was last given, because it reads cells with
 * indices taken from that table.
 */
using UnityEngine;

public class ExlField_BuildingUpgradeCommon
{
    public static int Level;
    public static int NeedBuilding;
    public static int NeedBuildingLv;
    public static int NeedItem;
    public static int NeedItemNum;
    public static int NeedRes_1;
    public static int NeedNum_1;
    public static int NeedRes_2;
    public static int NeedNum_2;
    public static int NeedRes_3;
    public static int NeedNum_3;
    public static int Power;
    public static int OriginalTime;
    public static int Boosts_1;
    public static int BoostsNum_1;
    public static int Boosts_2;
    public static int BoostsNum_2;
    public static int Boosts_3;
    public static int BoostsNum_3;
    public static int UnlockSkill_1;
    public static int UnlockSkill_2;
    public static int UnlockSkill_3;
    public static int Num_1;
    public static int Info_1;
    public static int Info_2;
    public static int Info_3;
    public static int ServerID;

    public static void Init(string upgradeDataName)
    {
        ExlData expData = ExlDataMgr.GetDataByName(upgradeDataName);
        expData.GetFieldByName("Level", out Level);
        expData.GetFieldByName("NeedBuilding", out NeedBuilding);
        expData.GetFieldByName("NeedBuildingLv", out NeedBuildingLv);
        expData.GetFieldByName("NeedItem", out NeedItem);
        expData.GetFieldByName("NeedItemNum", out NeedItemNum);
        expData.GetFieldByName("NeedRes_1", out NeedRes_1);
        expData.GetFieldByName("NeedNum_1", out NeedNum_1);
        expData.GetFieldByName("NeedRes_2", out NeedRes_2);
        expData.GetFieldByName("NeedNum_2", out NeedNum_2);
        expData.GetFieldByName("NeedRes_3", out NeedRes_3);
        expData.GetFieldByName("NeedNum_3", out NeedNum_3);
        expData.GetFieldByName("Power", out Power);
        expData.GetFieldByName("OriginalTime", out OriginalTime);
        expData.GetFieldByName("Boosts_1", out Boosts_1);
        expData.GetFieldByName("Boosts_2", out Boosts_2);
        expData.GetFieldByName("Boosts_3", out Boosts_3);
        // The Num_1 column is read here into BoostsNum_1 and again below into Num_1, so those two
        // fields always hold the same index; Num_2 and Num_3 feed only the boost counts.
        expData.GetFieldByName("Num_1", out BoostsNum_1);
        expData.GetFieldByName("Num_2", out BoostsNum_2);
        expData.GetFieldByName("Num_3", out BoostsNum_3);
        expData.GetFieldByName("UnlockSkill_1", out UnlockSkill_1);
        expData.GetFieldByName("UnlockSkill_2", out UnlockSkill_2);
        expData.GetFieldByName("UnlockSkill_3", out UnlockSkill_3);
        expData.GetFieldByName("Num_1", out Num_1);
        expData.GetFieldByName("Info_1", out Info_1);
        expData.GetFieldByName("Info_2", out Info_2);
        expData.GetFieldByName("Info_3", out Info_3);
        expData.GetFieldByName("ServerID", out ServerID);
    }

    /// <summary>
    /// Scans rows in table order and returns the first one whose Level equals buildinglevel and
    /// whose ServerID text is accepted by ExlDataMgr.IsCurrentServer. Rows of the right level for
    /// another server are skipped and the scan continues; null means no row matched.
    /// </summary>
    public static ExlRow Getline(ExlData data, int buildinglevel)
    {
        for (int i = 0; i < data.GetRowCount(); i++)
        {
            ExlRow row = data.GetRowByIndex(i);
            if (row != null)
            {
                // Level is cast straight to int, so the cell must hold an integer.
                int level = (int)row.GetRowField(Level);
                if (level == buildinglevel)
                {
                    string serverIdField = row.GetRowField(ServerID).ToString();
                    if (ExlDataMgr.IsCurrentServer(serverIdField) && level == buildinglevel)
                    {
                        return row;
                    }

                }
            }
        }
        return null;
    }
}
