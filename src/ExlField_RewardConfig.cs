/*
 * Filters the daily activity reward table by group and by cumulative day. GetRowByDayNum asks
 * ExlField_SeverGroup for the server type and passes it as the group to GetAllRows. It then
 * returns the first row of that group whose Days matches. GetAllRows collects its rows into the
 * shared static list _listRows, which is also what it returns.
 */
using System.Collections.Generic;

/// <summary>
/// 日常活动奖励表(FL_RewardConfig)
/// </summary>
public class ExlField_RewardConfig
{
    /// <summary>
    /// 1 :ID
    /// </summary>
    public static readonly int ID;
    /// <summary>
    /// 2 :累计天数
    /// </summary>
    public static readonly int Days;
    /// <summary>
    /// 3 :奖励类型
    /// </summary>
    public static readonly int RewardType;
    /// <summary>
    /// 4 :奖励ID
    /// </summary>
    public static readonly int RewardID;
    /// <summary>
    /// 5 :奖励数量
    /// </summary>
    public static readonly int RewardNum;
    /// <summary>
    /// 6 :分组
    /// </summary>
    public static readonly int Type;

    static ExlField_RewardConfig()
    {
        ExlData exlData = ExlDataMgr.RewardConfig;
        if (null != exlData)
        {
            exlData.GetFieldByName("ID", out ID);
            exlData.GetFieldByName("Days", out Days);
            exlData.GetFieldByName("RewardType", out RewardType);
            exlData.GetFieldByName("RewardID", out RewardID);
            exlData.GetFieldByName("RewardNum", out RewardNum);
            exlData.GetFieldByName("Type", out Type);
        }
    }

    /// <summary>
    /// Holds the result of the latest GetAllRows call. It is the same object that call handed back.
    /// </summary>
    private static List<ExlRow> _listRows;

    #region 读取行

    /// <summary>
    /// 获取所有行
    /// </summary>
    public static List<ExlRow> GetAllRows(int type)
    {
        // A non-empty list is replaced rather than cleared, so a list handed out earlier keeps its
        // rows. Only an empty list is reused, and a caller still holding it sees it filled by the
        // next call.
        if (null == _listRows || _listRows.Count > 0)
        {
            _listRows = new List<ExlRow>();
        }

        if (ExlDataMgr.RewardConfig.RowList != null && ExlDataMgr.RewardConfig.RowList != null)
        {
            for (int i = 0; i < ExlDataMgr.RewardConfig.RowList.Length; i++)
            {
                // Rows are matched on the Type column through GetRowFieldInt, in RowList order.
                if (ExlDataMgr.RewardConfig.RowList[i].GetRowFieldInt(ExlField_RewardConfig.Type) == type)
                {
                    _listRows.Add(ExlDataMgr.RewardConfig.RowList[i]);
                }
            }
        }
        return _listRows;
    }

    /// <summary>
    /// 获取指定天数的行
    /// </summary>
    /// <param name="dayNum"></param>
    public static ExlRow GetRowByDayNum(int dayNum)
    {
        int serverTypeID = ExlField_SeverGroup.GetServerType();
        List<ExlRow> listRow = GetAllRows(serverTypeID);//同一天，不同服，额外奖励配置不一样
        for (int i = 0; i < listRow.Count; i++)
        {
            // Days is compared exactly. A day with no row for this server type gives null.
            if (listRow[i].GetRowFieldInt(ExlField_RewardConfig.Days) == dayNum)
            {
                return listRow[i];
            }
        }
        return null;
    }
    #endregion
}
