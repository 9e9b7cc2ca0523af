/*
 * Shows one required upgrade material from a quality-table row as an item slot, and opens a
 * purchase window for it on click. Init stores the item id and count for the chosen slot in the
 * two fields. ClickBuyItem reuses those fields, so Init must run before a click.
 */
using UnityEngine;
/// <summary>
/// 基础属性升阶材料UI
/// </summary>
public class BaseClassMaterItemUI : NeedItemUI
{
    private int _ItemId;
    private int _ItemCount;

    /// <summary>
    /// The slot hides itself when the row is null, when the chosen item id is below 1, or when the
    /// item table has no such id. Only a fully resolved item is passed to InitItemInfo and then
    /// shown.
    /// </summary>
    public void Init(ExlRow row, int itemIndex)
    {
        if (row == null)
        {
            if (gameObject.activeSelf)
            {
                gameObject.SetActive(false);
            }
            return;
        }
        GetNeedItemInfo(row, itemIndex);
        if (_ItemId < 1)
        {
            if (gameObject.activeSelf)
            {
                gameObject.SetActive(false);
            }
            return;
        }
        ExlRow itemRow = ExlDataMgr.Item.GetRowById(_ItemId);
        if (itemRow == null)
        {
            if (gameObject.activeSelf)
            {
                gameObject.SetActive(false);
            }
            return;
        }
        InitItemInfo(itemRow, _ItemCount);
        if (!this.gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Index 1, 2 or 3 selects the matching NeedItemID/NeedItemNUM column pair; any other index
    /// leaves both fields holding their earlier values.
    /// </summary>
    private void GetNeedItemInfo(ExlRow row, int itemIndex)
    {
        if (itemIndex == 1)
        {
            _ItemId = (int)row.GetRowField(ExlField_CVQualityNew.NeedItemID_1);
            _ItemCount = (int)row.GetRowField(ExlField_CVQualityNew.NeedItemNUM_1);
        }
        else if (itemIndex == 2)
        {
            _ItemId = (int)row.GetRowField(ExlField_CVQualityNew.NeedItemID_2);
            _ItemCount = (int)row.GetRowField(ExlField_CVQualityNew.NeedItemNUM_2);
        }
        else if (itemIndex == 3)
        {
            _ItemId = (int)row.GetRowField(ExlField_CVQualityNew.NeedItemID_3);
            _ItemCount = (int)row.GetRowField(ExlField_CVQualityNew.NeedItemNUM_3);
        }
    }


    public void ClickBuyItem()
    {
        ComponentBase wight = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Items/ItemBuyMoreCommon", -200);
        if (wight != null)
        {
            ItemBuyMoreCommon currItem = (ItemBuyMoreCommon)wight;
            currItem.InitItemBuyMoreCommon(_ItemId, _ItemCount);
        }
    }
}
