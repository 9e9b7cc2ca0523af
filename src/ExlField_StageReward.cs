/*
 * Holds the column indices of the stage-reward table and two readers. GetAllRows collects every
 * row whose Type column equals a server type. GetRowByNeedDay gets the current server type from
 * ExlField_SeverGroup, filters through GetAllRows, and returns the first filtered row whose
 * NeedDay equals the argument, or null. Both readers rebuild the filtered list on each call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 领取奖励表字段
/// </summary>
public class ExlField_StageReward
{

    public static readonly int id;

    public static readonly int NeedDay;

    public static readonly int RewardType;

    public static readonly int RewardID;

    public static readonly int IconRes;

    public static readonly int Size;

    public static readonly int Type;

    static ExlField_StageReward()
    {
        ExlData StageReward = ExlDataMgr.StageReward;
        if (StageReward != null)
        {
            StageReward.GetFieldByName("id", out  id);
            StageReward.GetFieldByName("NeedDay", out  NeedDay);
            StageReward.GetFieldByName("RewardType", out  RewardType);
            StageReward.GetFieldByName("RewardID", out  RewardID);
            StageReward.GetFieldByName("IconRes", out  IconRes);
            StageReward.GetFieldByName("Size", out  Size);
            StageReward.GetFieldByName("Type", out  Type);
        }
    }

    /// <summary>
    /// Shared list returned by GetAllRows. A non-empty list from an earlier call is replaced rather
    /// than cleared, so a list already handed out keeps its rows. An empty one is reused and filled
    /// in place.
    /// </summary>
    static List<ExlRow> _listRows;

    /// <summary>
    /// serverType defaults to 0, so calling with no argument returns the rows whose Type is 0.
    /// </summary>
    public static List<ExlRow> GetAllRows(int serverType = 0)
    {
        if(_listRows == null || _listRows.Count > 0)
            _listRows = new List<ExlRow>();
        // A null RowList yields an empty list, not null.
        if(ExlDataMgr.StageReward.RowList != null)
        {
            for (int i = 0; i < ExlDataMgr.StageReward.RowList.Length; i++)
            {
                if(ExlDataMgr.StageReward.RowList[i].GetRowFieldInt(ExlField_StageReward.Type) == serverType)
                    _listRows.Add(ExlDataMgr.StageReward.RowList[i]);
            }
        }
        return _listRows;
    }

    public static ExlRow GetRowByNeedDay(int num)
    {
        ExlRow row = null;
        // The server type decides which rows are searched. For example, day 7 under server type 1
        // returns the first type-1 row with NeedDay 7, or null if there is none.
        int serverType = ExlField_SeverGroup.GetServerType();
        List<ExlRow> listRows = GetAllRows(serverType);
        if(ExlDataMgr.StageReward.RowList != null)
        {
            for (int i = 0; i < listRows.Count; i++)
            {
                if(listRows[i].GetRowFieldInt(ExlField_StageReward.NeedDay) == num)
                {
                    row = listRows[i];
                    break;
                }
            }
        }
        return row;
    }

}
