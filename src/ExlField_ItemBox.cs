/*
 * Resolves the ItemBox table's column handles in the static constructor and reads a box's name by
 * id.
 */
using UnityEngine;


public class ExlField_ItemBox
{
    public static readonly int ItemBox;
    public static readonly int BoxName;
    public static readonly int BoxTip;
    public static readonly int BoxRule;
    public static readonly int TypeOrID;

    #region 构造函数 -- ExlField_ItemBox

    /// <summary>
    /// If the ItemBox table is absent, every handle keeps its default of 0.
    /// </summary>
    static ExlField_ItemBox()
    {
        ExlData xmlData = ExlDataMgr.ItemBox;

        if (xmlData != null)
        {
            xmlData.GetFieldByName("ItemBox", out ItemBox);
            xmlData.GetFieldByName("BoxName", out BoxName);
            xmlData.GetFieldByName("BoxTip", out BoxTip);
            xmlData.GetFieldByName("BoxRule", out BoxRule);
            xmlData.GetFieldByName("TypeOrID", out TypeOrID);
        }
    }

    #endregion

    #region 取得道具名称 -- GetItemBoxName

    /// <summary>
    /// Returns the BoxName value without translation, or the literal text "null" when the id has no
    /// row.
    /// </summary>
    public static string GetItemBoxName(int itemBoxId)
    {
        ExlRow row = ExlDataMgr.ItemBox.GetRowById(itemBoxId);
        if (row != null)
        {
            return row.GetRowField(BoxName).ToString();
        }
        return "null";
    }

    #endregion
}
