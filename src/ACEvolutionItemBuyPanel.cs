/*
 * Fills a scrollable UI table with purchase rows for the items an evolution step consumes, drawing
 * rows from a pool that only grows. Each InitItemCommon overload first hides every pooled row,
 * then pairs a comma-separated price list with a comma-separated buy-count list and initialises
 * one row per pair with the cost item, its count, the price, a quality and the buy count. When the
 * source flags replenishment, extra material rows come from the first Replenish table row that
 * matches a carrier id and a quality of at least 2. The table is then repositioned and its parent
 * scroll view reset, so only the active rows are laid out from the start. GetFreeUpNeedItem hands
 * out every row, either reactivating a hidden one or cloning the cached prefab under the table.
 */
using UnityEngine;
using System.Collections.Generic;

public class ACEvolutionItemBuyPanel : ComponentBase
{
    public UITable Uitable;

    /// <summary>
    /// Carrier info from the evolution manager, fetched on the first replenishment lookup of the
    /// row-based overload; once set it is reused by later calls whatever Info they pass.
    /// </summary>
    private net_pb.S2CAirCraftCarrier ThisCvInfo = null;

    /// <summary>
    /// Quality stored by the array-based overload before SetUpNeedMaterialItem reads it;
    /// replenishment rows need it to be at least 2.
    /// </summary>
    private int _AirQuality;

    /// <summary>
    /// Row prefab, loaded on the first GetFreeUpNeedItem call and reused for every later clone.
    /// </summary>
    private GameObject UpNeedItem;

    /// <summary>
    /// Row components under Uitable; entries are never removed, only hidden at the start of a
    /// refresh and reactivated on demand.
    /// </summary>
    private List<ItemBuyItem> UpNeedList = new List<ItemBuyItem>();

    void Start()
    {

    }
    /// <summary>
    /// Hiding all rows first keeps rows from an earlier call from staying visible; an early return
    /// below therefore leaves the panel empty and skips the layout reset at the end.
    /// </summary>
    public void InitItemCommon(int index, int EvolutionaryQuality, PlaneEvolutionItem[] PlaneEvolutionItems, int AirQuality)
    {
        for (int i = 0; i < UpNeedList.Count; i++)
        {
            if (UpNeedList[i] != null)
            {
                UpNeedList[i].gameObject.SetActive(false);
            }
        }
        _AirQuality = AirQuality;
        ItemBuyItem temp = null;
        int itemId = -1;
        itemId = PlaneEvolutionItems[index].CostItem;
        // A negative cost item id means the step has nothing to buy, so no rows are shown.
        if (itemId < 0)
            return;

        string sze = PlaneEvolutionItems[index].Itemprice;
        string sze2 = PlaneEvolutionItems[index].BuyNum;
        // Itemprice and BuyNum are parallel lists: "100,200" with "5,10" gives two rows, price 100
        // with buy count 5 and price 200 with buy count 10; lists of unequal length abort without
        // rows.
        string[] i2 = sze.Split(',');
        string[] i3 = sze2.Split(',');
        if (i2 == null || i3 == null || i2.Length != i3.Length)
        {
            return;
        }
        int[] i1 = new int[i2.Length];
        int[] i4 = new int[i3.Length];
        for (int i = 0; i < i1.Length; i++)
        {
            // int.Parse throws on any non-numeric entry, such as the empty piece left by a
            // trailing comma.
            i1[i] = int.Parse(i2[i]);
            i4[i] = int.Parse(i3[i]);

            temp = GetFreeUpNeedItem();
            // Every row shares the item id and its per-step count; only the price and buy count
            // change from pair to pair.
            temp.Init(itemId, PlaneEvolutionItems[index].CostItemCount, i1[i], EvolutionaryQuality, i4[i]);
        }

        // A flag of 1 appends replenishment rows for the entry's PlaneId at the quality stored in
        // _AirQuality.
        if (PlaneEvolutionItems[index].IfReplenish == 1)
        {
            int cvId = PlaneEvolutionItems[index].PlaneId;
            SetUpNeedMaterialItem(cvId);
        }
        // Reposition lays out only active rows so hidden ones leave no gaps; the table's parent
        // must carry a UIScrollView.
        Uitable.Reposition();
        Uitable.transform.parent.gameObject.GetComponent<UIScrollView>().ResetPosition();
    }
    /// <summary>
    /// Same flow as the other overload, but the data comes from a spreadsheet row; index 1 to 4
    /// picks which numbered column group of ExlField_WorkContent is read.
    /// </summary>
    public void InitItemCommon(int index, ExlRow EvolutionLine, EvolutionInfo Info)
    {
        for (int i = 0; i < UpNeedList.Count; i++)
        {
            if (UpNeedList[i] != null)
            {
                UpNeedList[i].gameObject.SetActive(false);
            }
        }
        ItemBuyItem temp = null;
        int itemId = -1;
        int Consume = -1;
        int Price = -1;
        int BuyNum = -1;
        int ConsumeNumber = -1;
        int IfReplenish = -1;
        int PreNeed = -1;
        int Class = -1;
        int QuaID = -1;
        // Any index outside 1 to 4 leaves every column id at -1 before the row fields are read.
        switch (index)
        {
            case 1:
                Consume = ExlField_WorkContent.ConsumeID_1;
                Price = ExlField_WorkContent.ItemPrice_1;
                BuyNum = ExlField_WorkContent.BuyNum_1;
                ConsumeNumber = ExlField_WorkContent.ConsumeNumber_1;
                IfReplenish = ExlField_WorkContent.IfReplenish_1;
                PreNeed = ExlField_WorkContent.PreNeed_1;
                Class = ExlField_WorkContent.Class_1;
                break;
            case 2:
                Consume = ExlField_WorkContent.ConsumeID_2;
                Price = ExlField_WorkContent.ItemPrice_2;
                BuyNum = ExlField_WorkContent.BuyNum_2;
                ConsumeNumber = ExlField_WorkContent.ConsumeNumber_2;
                IfReplenish = ExlField_WorkContent.IfReplenish_2;
                PreNeed = ExlField_WorkContent.PreNeed_2;
                Class = ExlField_WorkContent.Class_2;
                break;
            case 3:
                Consume = ExlField_WorkContent.ConsumeID_3;
                Price = ExlField_WorkContent.ItemPrice_3;
                BuyNum = ExlField_WorkContent.BuyNum_3;
                ConsumeNumber = ExlField_WorkContent.ConsumeNumber_3;
                IfReplenish = ExlField_WorkContent.IfReplenish_3;
                PreNeed = ExlField_WorkContent.PreNeed_3;
                Class = ExlField_WorkContent.Class_3;
                break;
            case 4:
                Consume = ExlField_WorkContent.ConsumeID_4;
                Price = ExlField_WorkContent.ItemPrice_4;
                BuyNum = ExlField_WorkContent.BuyNum_4;
                ConsumeNumber = ExlField_WorkContent.ConsumeNumber_4;
                IfReplenish = ExlField_WorkContent.IfReplenish_4;
                PreNeed = ExlField_WorkContent.PreNeed_4;
                Class = ExlField_WorkContent.Class_4;
                break;
            default:
                break;
        }
        itemId = (int)EvolutionLine.GetRowField(Consume);
        if (itemId < 0)
            return;

        // The Class field is parsed through its string form and mapped to an evolutionary quality
        // id, which every purchase row receives as its quality.
        QuaID = ExlField_CVData.GetEvolutionaryQualityID(int.Parse(EvolutionLine.GetRowField(Class).ToString()));
        string sze = EvolutionLine.GetRowField(Price).ToString();
        string sze2 = EvolutionLine.GetRowField(BuyNum).ToString();


        string[] i2 = sze.Split(',');
        string[] i3 = sze2.Split(',');
        if (i2 == null || i3 == null || i2.Length != i3.Length)
        {
            return;
        }
        int[] i1 = new int[i2.Length];
        int[] i4 = new int[i3.Length];

        for (int i = 0; i < i1.Length; i++)
        {
            i1[i] = int.Parse(i2[i]);
            i4[i] = int.Parse(i3[i]);

            temp = GetFreeUpNeedItem();
            temp.Init(itemId, int.Parse(EvolutionLine.GetRowField(ConsumeNumber).ToString()), i1[i], QuaID, i4[i]);
        }
        // Here the Class field doubles as the carrier id for the Replenish lookup; if no carrier
        // info is found, Qua stays -1 and SetUpNeedItem adds nothing.
        if ((int)EvolutionLine.GetRowField(IfReplenish) == 1)
        {
            int cvId = (int)EvolutionLine.GetRowField(Class);
            int Qua = -1;
            if (ThisCvInfo == null)
            {
                ThisCvInfo = Game.EvolutionMgr.GetTrggerCVinfo(Info, 0);
            }
            if (ThisCvInfo != null)
            {
                Qua = ThisCvInfo.colorQuality;
            }
            SetUpNeedItem(cvId, Qua);
        }
        Uitable.Reposition();
        Uitable.transform.parent.gameObject.GetComponent<UIScrollView>().ResetPosition();
    }

    /// <summary>
    /// 设置ACI所需的材料
    /// </summary>
    /// <param name="preNeed">ACID</param>
    /// <param name="Qua">品质</param>
    void SetUpNeedItem(int preNeed, int Qua)
    {
        // A negative id or a quality below 2 means no replenishment rows.
        if (preNeed < 0 || Qua < 2)
            return;

        ExlRow _Replenish = null;
        // Linear scan of the Replenish table; ItemID and ItemNum are parallel '|' lists, so
        // "3001|3002" with "2|5" adds 2 of item 3001 and 5 of item 3002.
        for (int i = 0; i < ExlDataMgr.Replenish.GetRowCount(); i++)
        {
            _Replenish = ExlDataMgr.Replenish.GetRowByIndex(i);
            if ((int)_Replenish.GetRowField(ExlField_Replenish.CVImageID) == preNeed && (int)_Replenish.GetRowField(ExlField_Replenish.CVQualityNum) == Qua)
            {
                string[] arr1 = _Replenish.GetRowField(ExlField_Replenish.ItemID).ToString().Split('|');
                string[] arr2 = _Replenish.GetRowField(ExlField_Replenish.ItemNum).ToString().Split('|');
                for (int j = 0; j < arr1.Length; j++)
                {
                    ItemBuyItem temp = GetFreeUpNeedItem();
                    // Replenishment rows get price -1, quality 0 and buy count 1, unlike the
                    // purchase rows.
                    temp.Init(int.Parse(arr1[j]), int.Parse(arr2[j]), -1, 0, 1);
                }
                // Only the first matching table row is used.
                return;
            }
        }
    }
    /// <summary>
    /// 设置ACI所需的材料
    /// </summary>
    /// <param name="preNeed">ACID</param>
    void SetUpNeedMaterialItem(int preNeed)
    {
        // Same lookup as SetUpNeedItem, with the quality taken from _AirQuality, so it must run
        // after InitItemCommon has stored that value.
        if (preNeed < 0 || _AirQuality < 2)
            return;

        ExlRow _Replenish = null;
        for (int i = 0; i < ExlDataMgr.Replenish.GetRowCount(); i++)
        {
            _Replenish = ExlDataMgr.Replenish.GetRowByIndex(i);
            if ((int)_Replenish.GetRowField(ExlField_Replenish.CVImageID) == preNeed && (int)_Replenish.GetRowField(ExlField_Replenish.CVQualityNum) == _AirQuality)
            {
                string[] arr1 = _Replenish.GetRowField(ExlField_Replenish.ItemID).ToString().Split('|');
                string[] arr2 = _Replenish.GetRowField(ExlField_Replenish.ItemNum).ToString().Split('|');
                for (int j = 0; j < arr1.Length; j++)
                {
                    ItemBuyItem temp = GetFreeUpNeedItem();
                    temp.Init(int.Parse(arr1[j]), int.Parse(arr2[j]), -1, 0, 1);
                }
                return;
            }
        }
    }
    /// <summary>
    /// Returns the first hidden non-null pooled row after reactivating it; only when none is hidden
    /// does it clone a new one, so the pool grows to the largest row count shown at once.
    /// </summary>
    ItemBuyItem GetFreeUpNeedItem()
    {
        if (UpNeedItem == null)
        {
            UpNeedItem = GameAssetCache.LoadPrefab("Prefabs/Factory/ItemBuyItem", false, true, true, null) as GameObject;
        }
        for (int i = 0; i < UpNeedList.Count; i++)
        {
            if (UpNeedList[i] != null && !UpNeedList[i].gameObject.activeSelf)
            {
                UpNeedList[i].gameObject.SetActive(true);
                return UpNeedList[i];
            }

        }
        // AddChild parents the clone under the table, so the next Reposition lays it out with the
        // others.
        GameObject newObj = NGUITools.AddChild(Uitable.gameObject, UpNeedItem);
        ItemBuyItem buycomp = newObj.GetComponent<ItemBuyItem>();
        UpNeedList.Add(buycomp);
        return buycomp;
    }

    public void Close()
    {
        // Closes the window through the world UI manager.
        WorldUIMain.Instance.CloseUIWindow(0);
    }
}
