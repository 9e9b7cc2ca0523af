/*
 * Holds daily counts keyed by id. DayCountDictionary fills them from a server list, and
 * DayCountUpdate changes one id at a time, replacing any existing value.
 */
using System.Collections.Generic;
using net_pb;
using UnityEngine;
/// <summary>
/// 每日公会仓库次数
/// </summary>
public class DayCountMgr 
{
    private Dictionary<int, int> _DayCount = new Dictionary<int, int>();

    public Dictionary<int, int> DayCount
    {
        get { return _DayCount; }
        set { _DayCount = value; }
    }

    public void DayCountDictionary(List<PBCount> DCount)
    {
        if (DayCount != null)
        {
            DayCount.Clear();

        }
        foreach (var DCountinfo in DCount)
        {            
            // Add throws on an id repeated in the list. Id 4 also sets up PopupControlMgr.
            DayCount.Add(DCountinfo.id, DCountinfo.count);
            if (DCountinfo.id == 4) Game.PopupControlMgr.InitWork(DCountinfo.count);
        }
    }
    public void DayCountUpdate(PBCount DayCountOne)
    {
        DayCount.Remove(DayCountOne.id);
        DayCount.Add(DayCountOne.id, DayCountOne.count);
    }
}
