/*
 * Resolves the ItemGroup table's column handles once and reads a group's tip text by id.
 */
using UnityEngine;


public class ExlField_ItemGroup
{
    public static readonly int ItemGroup;
    public static readonly int GroupName;
    public static readonly int GroupTip;

    #region 构造函数 -- ExlField_ItemGroup

    static ExlField_ItemGroup()
    {
        ExlData xmlData = ExlDataMgr.ItemGroup;

        if (xmlData != null)
        {
            xmlData.GetFieldByName("ItemGroup", out ItemGroup);
            xmlData.GetFieldByName("GroupName", out GroupName);
            xmlData.GetFieldByName("GroupTip", out GroupTip);
        }
    }

    #endregion

    #region  取得道具描述 -- GetItemGroupTip

    /// <summary>
    /// The argument is used as a row id, not a position. GroupTip comes back untranslated, and a
    /// missing row gives the text "null".
    /// </summary>
    public static string GetItemGroupTip(int index)
    {
        ExlRow row = ExlDataMgr.ItemGroup.GetRowById(index);
        if (row != null)
        {
            return row.GetRowField(GroupTip).ToString();
        }
        return "null";
    }

    #endregion
}
