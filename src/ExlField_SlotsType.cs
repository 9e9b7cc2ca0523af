/*
 * Holds the column indices of the slots table, read from ExlDataMgr.Slots, and readers that fetch
 * a row by id. The two text readers translate the cell and return the text "0" on a miss.
 * GetSlotsSupportHelp returns -1 on a miss, so a missing row differs from a stored 0. The indices
 * are set once by the static constructor and stay 0 if the table is null.
 */
using UnityEngine;

/// <summary>
/// 槽位配置表
/// </summary>
public class ExlField_SlotsType
{
    /// <summary>
    /// 插槽ID
    /// </summary>
    public static readonly int SlotsType;

    /// <summary>
    /// 描述插槽数量
    /// </summary>
    public static readonly int SlotsNum;

    /// <summary>
    /// 插槽描述显示内容类型
    /// </summary>
    public static readonly int ShowType;

    /// <summary>
    /// 插槽描述显示内容
    /// </summary>
    public static readonly int ShowInfo;

    /// <summary>
    /// 对应武将帮助类型
    /// </summary>
    public static readonly int SupportHelp;

    static ExlField_SlotsType()
    {
        ExlData Slots = ExlDataMgr.Slots;
        if (Slots != null)
        {
            Slots.GetFieldByName("SlotsType", out  SlotsType);
            Slots.GetFieldByName("SlotsNum", out  SlotsNum);
            Slots.GetFieldByName("SlotsNum", out  SlotsNum);
            Slots.GetFieldByName("ShowType", out  ShowType);
            Slots.GetFieldByName("ShowInfo", out  ShowInfo);
            Slots.GetFieldByName("SupportHelp", out  SupportHelp);
        }
    }
    public static string GetSlotsShowType(int index)
    {
        ExlRow row = ExlDataMgr.Slots.GetRowById(index);
        if (row != null)
        {
            // The ShowType cell is treated as a translation key, even though the field names a
            // content type.
            return ExlDataMgr.GetTranslation(row.GetRowField(ExlField_SlotsType.ShowType).ToString());
        }
        // A miss gives the string "0", not an empty string or null.
        return "0";
    }
    public static string GetSlotsShowInfo(int index)
    {
        ExlRow row = ExlDataMgr.Slots.GetRowById(index);
        if (row != null)
        {
            return ExlDataMgr.GetTranslation(row.GetRowField(ExlField_SlotsType.ShowInfo).ToString());
        }
        return "0";
    }
    public static int GetSlotsSupportHelp(int index)
    {
        ExlRow row = ExlDataMgr.Slots.GetRowById(index);
        if (row != null)
        {
            // The SupportHelp cell must be a boxed int for this cast.
            return (int)row.GetRowField(ExlField_SlotsType.SupportHelp);
        }
        return -1;
    }
}
