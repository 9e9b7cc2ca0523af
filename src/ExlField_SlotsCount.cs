/*
 * Resolves the GroupID and SlotsNum column indices of the SlotsCount table once, on first use of
 * the type. Both stay 0 if ExlDataMgr.SlotsCount is null at that time.
 */
using UnityEngine;
using net_pb;

/// <summary>
/// 插槽个数表
/// </summary>
public class ExlField_SlotsCount
{
    /// <summary>
    /// ID
    /// </summary>
    public static readonly int GroupID;

    /// <summary>
    /// 描述插槽数量
    /// </summary>
    public static readonly int SlotsNum;

    static ExlField_SlotsCount()
    {
        ExlData SlotsCount = ExlDataMgr.SlotsCount;

        if (SlotsCount != null)
        {
            SlotsCount.GetFieldByName("GroupID", out  GroupID);
            SlotsCount.GetFieldByName("SlotsNum", out  SlotsNum);
        }
    }
}
