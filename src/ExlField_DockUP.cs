/*
 * Resolves the DockUP table's column indices by name once. GetAllNumber then scans the table for
 * the row of a given level that belongs to the current server, and returns the number paired with
 * boost code 55. Each row carries three Boosts_n/Num_n slots, which are checked in the order 1, 2,
 * 3.
 */
using UnityEngine;

public class ExlField_DockUP
{
    public static readonly int ID;
    public static readonly int BuildingID;
    public static readonly int Level;
    public static readonly int Power;
    public static readonly int OriginalTime;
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
    public static readonly int Defend;

    static ExlField_DockUP()
    {
        ExlData exlData = ExlDataMgr.DockUP;
        if (exlData != null)
        {
            exlData.GetFieldByName("ID", out ID);
            exlData.GetFieldByName("BuildingID", out BuildingID);
            exlData.GetFieldByName("Level", out Level);
            exlData.GetFieldByName("Power", out Power);
            exlData.GetFieldByName("OriginalTime", out OriginalTime);
            exlData.GetFieldByName("Boosts_1", out Boosts_1);
            exlData.GetFieldByName("Num_1", out Num_1);
            exlData.GetFieldByName("Boosts_2", out Boosts_2);
            exlData.GetFieldByName("Num_2", out Num_2);
            exlData.GetFieldByName("Boosts_3", out Boosts_3);
            exlData.GetFieldByName("Num_3", out Num_3);
            exlData.GetFieldByName("UnlockSkill_1", out UnlockSkill_1);
            exlData.GetFieldByName("UnlockSkill_2", out UnlockSkill_2);
            exlData.GetFieldByName("UnlockSkill_3", out UnlockSkill_3);
            exlData.GetFieldByName("Info_1", out Info_1);
            exlData.GetFieldByName("Info_2", out Info_2);
            exlData.GetFieldByName("Info_3", out Info_3);
            exlData.GetFieldByName("ServerID", out ServerID);
            exlData.GetFieldByName("Defend", out Defend);
        }
    }

    /// <summary>
    /// Returns the Num column of the first slot whose Boosts value is 55, taken from the first row
    /// whose Level equals docklevel and whose ServerID ExlDataMgr.IsCurrentServer accepts. For
    /// example, Boosts_1 = 12, Boosts_2 = 55 and Num_2 = 300 gives 300. A matching row with no 55
    /// slot does not end the scan, so a later row can still supply the value.
    /// </summary>
    public static int GetAllNumber(int docklevel)
    {
        int CapacityMax = 0;
        int count = ExlDataMgr.DockUP.GetRowCount();
        for (int i = 0; i < count; i++)
        {
            ExlRow er = ExlDataMgr.DockUP.GetRowByIndex(i);
            if (er != null)
            {
                int level = (int)er.GetRowField(Level);
                // ServerID is passed as text, so IsCurrentServer decides membership, and rows at
                // the same level for other servers are ignored.
                if (level==docklevel&&ExlDataMgr.IsCurrentServer(er.GetRowField(ServerID).ToString()))
                {
                    if ((int)er.GetRowField(Boosts_1)==55)
                    {
                        return (int)er.GetRowField(Num_1);
                    }
                    else if ((int)er.GetRowField(Boosts_2)==55)
                    {
                        return (int)er.GetRowField(Num_2);
                    }
                    else if ((int)er.GetRowField(Boosts_3)==55)
                    {
                        return (int)er.GetRowField(Num_3);
                    }
                }
            }
        }
        // Stays 0 when no row qualifies.
        return CapacityMax;
    }
}
