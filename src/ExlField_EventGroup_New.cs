/*
 * Does the same lookups as the EventGroup helpers, but against the EventGroup_New table, whose
 * rows are keyed by a ServerID range instead of AreaStart. Column indexes are resolved by name
 * once in the static constructor and stay 0 if the table is null at that moment. GetEventGroup
 * returns the Rank of the first row for an Object whose ServerID and PowerRange pairs contain the
 * given server and power, or 0. GetEventPowerRange turns that Rank into a row id to read its
 * PowerRange text.
 */
using System;
using UnityEngine;

public class ExlField_EventGroup_New
{
    public static readonly int Rank;
    public static readonly int Object;
    public static readonly int ServerID;
    public static readonly int PowerRange;

    static ExlField_EventGroup_New()
    {
        ExlData exlData = ExlDataMgr.EventGroup_New;
        if (exlData != null)
        {
            exlData.GetFieldByName("Rank", out Rank);
            exlData.GetFieldByName("Object", out Object);
            exlData.GetFieldByName("ServerID", out ServerID);
            exlData.GetFieldByName("PowerRange", out PowerRange);
        }
    }

    //在该活动的填表里面，获得能参加该活动积分的等级，只是算出积分等级，不判断是否满足活动要求
    public static int GetEventGroup(int ob, int ServerId, long power)
    {
        int group = 0;
        ExlRow exlRow = null;
        for (int id = 0; id < ExlDataMgr.EventGroup_New.GetRowCount(); id++)
        {
            exlRow = ExlDataMgr.EventGroup_New.GetRowByIndex(id);
            if ((int)exlRow.GetRowField(Object) == ob)
            {
                string _ServerId = exlRow.GetRowField(ServerID).ToString();
                string _power = exlRow.GetRowField(PowerRange).ToString();
                string[] ServerIdArray = _ServerId.Split(new char[] { ',' });
                string[] powerArray = _power.Split(new char[] { ',' });
                if (ServerIdArray.Length == 2 && powerArray.Length == 2)
                {
                    // Inclusive on both ends; power bounds are parsed as long, so they may exceed
                    // the int range. Example: ServerID "1,20" and PowerRange "1000,5000" match
                    // ServerId 7 with power 3000.
                    if (ServerId >= int.Parse(ServerIdArray[0]) && ServerId <= int.Parse(ServerIdArray[1])
                        && power >= long.Parse(powerArray[0]) && power <= long.Parse(powerArray[1]))
                    {
                        return (int)exlRow.GetRowField(Rank);
                    }
                }
            }
        }
        return group;
    }

    public static string GetEventPowerRange(int ob, int serverid, long power)
    {
        int group = GetEventGroup(ob, serverid, power);
        // Gives an empty string when GetRowById finds no row whose id equals the Rank.
        ExlRow exlRow = ExlDataMgr.EventGroup_New.GetRowById(group);
        if (exlRow != null)
        {
            return exlRow.GetRowField(PowerRange).ToString();
        }
        else
            return string.Empty;
    }

    public static string GetEventPowerRangeBygroup(int id)
    {
        ExlRow exlRow = ExlDataMgr.EventGroup_New.GetRowById(id);
        if (exlRow != null)
        {
            return exlRow.GetRowField(PowerRange).ToString();
        }
        else
            return string.Empty;
    }
}
