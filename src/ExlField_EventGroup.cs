/*
 * Resolves the EventGroup table's Rank, Object, AreaStart and PowerRange column indexes once in
 * the static constructor, then looks rows up through them. GetEventGroup finds the Rank of the
 * first row for an Object whose AreaStart and PowerRange pairs contain the given values.
 * GetEventPowerRange feeds that Rank into GetRowById and returns that row's PowerRange text.
 * GetEventPowerRangeBygroup does the same lookup for an id given directly.
 */
using System;
using UnityEngine;

public class ExlField_EventGroup
{
    public static readonly int Rank;
	public static readonly int Object;
	public static readonly int AreaStart;
	public static readonly int PowerRange;

    static ExlField_EventGroup()
    {
        ExlData exlData = ExlDataMgr.EventGroup;
        if (exlData != null)
         {
            exlData.GetFieldByName("Rank", out Rank);
			exlData.GetFieldByName("Object", out Object);
			exlData.GetFieldByName("AreaStart", out AreaStart);
			exlData.GetFieldByName("PowerRange", out PowerRange);
        }
    }

    //在该活动的填表里面，获得能参加该活动积分的等级，只是算出积分等级，不判断是否满足活动要求
    public static int GetEventGroup(int ob, int areastart,long power)
    {
        // Returned when no row matches, including when every row for the Object has pairs without
        // exactly two parts.
        int group = 0;
        ExlRow exlRow = null;
        for (int id = 0; id < ExlDataMgr.EventGroup.GetRowCount(); id++)
        {
            exlRow = ExlDataMgr.EventGroup.GetRowByIndex(id);
            if ((int)exlRow.GetRowField(Object) == ob)
            {
                string _areastart = exlRow.GetRowField(AreaStart).ToString();
                string _power = exlRow.GetRowField(PowerRange).ToString();
                string[] areaArray = _areastart.Split(new char[] { ',' });
                string[] powerArray = _power.Split(new char[] { ',' });
                if (areaArray.Length == 2 && powerArray.Length == 2)
                {
                    // Both pairs are inclusive, and power is compared as long. Example: with
                    // AreaStart "1,10" and PowerRange "0,99999", areastart 4 and power 5000 return
                    // that row's Rank.
                    if (areastart >= int.Parse(areaArray[0]) && areastart <= int.Parse(areaArray[1])
                        && power >= long.Parse(powerArray[0]) && power <= long.Parse(powerArray[1]))
                    {
                        return (int)exlRow.GetRowField(Rank);
                    }
                }
            }
        }
        return group;
    }

    public static string GetEventPowerRange(int ob, int areastart, long power)
    {
        int group = GetEventGroup(ob, areastart, power);
        // The Rank is used as a row id, so this reads the row whose id equals the Rank; an empty
        // string comes back when GetRowById yields null.
        ExlRow exlRow = ExlDataMgr.EventGroup.GetRowById(group);
        if (exlRow != null)
        {
            return exlRow.GetRowField(PowerRange).ToString();
        }
        else
            return string.Empty;
    }

    public static string GetEventPowerRangeBygroup(int id)
    {
        ExlRow exlRow = ExlDataMgr.EventGroup.GetRowById(id);
        if (exlRow != null)
        {
            return exlRow.GetRowField(PowerRange).ToString();
        }
        else
            return string.Empty;
    }
}
