/*
 * Builds the key purchase list. The title comes from the item named by the first BuyKey row, and
 * each BuyKey row gets a pooled BoxGaChaBuyItem under the grid. Init hides every pooled row first,
 * then reactivates or creates one row per table row, so calling it again reuses rows. After
 * filling, the grid is repositioned and the scroll view is reset.
 */
using UnityEngine;
using System.Collections.Generic;

public class BoxGaChaBuyPanel : ComponentBase {

    public UIGrid m_BuyGrid;
    public UIScrollView m_BuyScrollView;

    public UILabel m_Title;

    List<BoxGaChaBuyItem> m_BoxGaChaBoxItemList = new List<BoxGaChaBuyItem>();
    void OnEnable()
    {}

    public void Init()
    {
        ExlRow tempBuyKeyRow = null;
        // The BuyKey table must hold at least one row, because row 0 supplies the panel title.
        tempBuyKeyRow = ExlDataMgr.BuyKey.GetRowByIndex(0);
        int tempItemId = (int)tempBuyKeyRow.GetRowField(ExlField_BuyKey.ItemID);
        ExlRow tempItemRow = ExlDataMgr.Item.GetRowById(tempItemId);

        m_Title.text =  ExlDataMgr.GetTranslation(tempItemRow.GetRowField(ExlField_Item.ItemName).ToString());
        for (int x = 0; x < m_BoxGaChaBoxItemList.Count; x++)
        {
            // Hiding every pooled row first keeps rows beyond the current table count hidden.
            m_BoxGaChaBoxItemList[x].gameObject.SetActive(false);
        }

        int tempBoxCount = ExlDataMgr.BuyKey.GetRowCount();
        for (int x = 0; x < tempBoxCount; x++)
        {
            tempBuyKeyRow = null;
            tempBuyKeyRow = ExlDataMgr.BuyKey.GetRowByIndex(x);
            // Null rows are skipped, and no pooled item is taken for them.
            if (tempBuyKeyRow != null)
            {
                BoxGaChaBuyItem buyItem = GetBoxGaChaBoxItem();
                buyItem.gameObject.SetActive(true);

                buyItem.Init(tempBuyKeyRow);
            }

        }

        m_BuyGrid.Reposition();
        m_BuyScrollView.ResetPosition();    
    }

    private BoxGaChaBuyItem GetBoxGaChaBoxItem()
    {
        // The first inactive pooled item is reused. Only when all are active is a new one created
        // from the prefab, for example a fourth row with three pooled items.
        foreach(BoxGaChaBuyItem item in m_BoxGaChaBoxItemList)
        {
            if(item == null || !item.gameObject.activeSelf)
            {
                item.gameObject.SetActive(true);

                return item;
            }
        }

        GameObject gameObject = (GameObject)GameAssetCache.LoadPrefab("Prefabs/ResupplyBoxGaCha/BoxGaChaBuyItem");       
        GameObject clone = NGUITools.AddChild(m_BuyGrid.gameObject, gameObject);
        BoxGaChaBuyItem result = clone.GetComponent<BoxGaChaBuyItem>();
        // New rows join the pool so later Init calls can reuse them.
        m_BoxGaChaBoxItemList.Add(result);

        return result;
    }



    public void OnCloseBtnClick()
    {
        // Closes the window through WorldUIMain with argument 0.
        WorldUIMain.Instance.CloseUIWindow(0);
    }

}
