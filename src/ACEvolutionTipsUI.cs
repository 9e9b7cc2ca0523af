/*
 * Shows a popup that describes a needed item and lets the player buy it. OpenACEvolutionTips
 * lazily creates a single shared instance under the center-city UI and fills it through Init, and
 * CloseTips hides it rather than destroying it, so later opens reuse it. The buy button either
 * forwards a product id to SdkforWin when PayGroup is positive, or checks gold and opens
 * ItemBuyMoreIconUI. That window's confirm callback checks the total price and sends C2SItemBuy,
 * asking for confirmation first when RoleData[209] is nonzero.
 */
using UnityEngine;

public class ACEvolutionTipsUI : MonoBehaviour
{
    public UILabel TipTitle;
    public UILabel TipDes;
    public UILabel BtnLab;
    public UIButton BuyBtn;

    int PayGroup;
    int ItemId;
    int GoldCost;
    int NeedNum;
    Product_Pay payItemInfo;
    net_pb.S2CPayReward CurPayReward;
    net_pb.S2CAirCraftCarrier ThisCvInfo;

    /// <summary>
    /// Caches the item's unit gold cost from the item table for the gold check in ClickbuyBtn and
    /// fills the title and description; payItemInfo and CurPayReward are not set here.
    /// </summary>
    public void Init(int needNum, int itemId, int payGroup)
    {
        ItemId = itemId;
        PayGroup = payGroup;
        NeedNum = needNum;
        ExlRow row = ExlDataMgr.Item.GetRowById(itemId);
        GoldCost = (int)row.GetRowField(ExlField_Item.Cost);
        TipTitle.text = ExlField_Item.GetItemName(itemId, 0);
        TipDes.text = ExlField_Item.GetItemDes(itemId);
    }
    private void SetGiftInfo(net_pb.S2CPayReward payReward)
    {
        CurPayReward = payReward;
        string curGiftRewardsPara = string.Empty;
        payItemInfo = Game.PayMsg.getProductItem(payReward.goodsId);
        string curGiftDiscountStr = string.Empty;
        float curGiftShouldV = string.IsNullOrEmpty(payReward.payShould) ? 0f : float.Parse(payReward.payShould);
        float discountV = (1 - (1 / curGiftShouldV)) * 10000 / 100;
        GameDebug.Log("  CommonPayInfo InitCommonPayInfo should : " + curGiftShouldV + ",  value:" + discountV);
        if (!string.IsNullOrEmpty(payReward.payShould) && !payReward.payShould.Equals("0") && discountV > 0)
        {
            curGiftDiscountStr = "(" + Mathf.RoundToInt(discountV) + "%OFF)";
        }
        string curGiftProcportStr = string.Empty;

        if (payItemInfo != null)
        {
            curGiftProcportStr = payItemInfo.GetFormat_Price();
            // Keeps only the characters that are not digits or '.', which leaves the currency
            // symbols and letters of the formatted price.
            for (int i = 0; i < curGiftProcportStr.Length; i++)
            {
                int cInt = curGiftProcportStr[i];//字符的Ascll
                if ((cInt >= 48 && cInt <= 57) || cInt == 46)
                {

                    continue;
                }
                else
                {
                    curGiftRewardsPara += curGiftProcportStr[i];
                }

            }

        }
        else
        {
            curGiftProcportStr = string.Format("US${0}", payReward.pay);
            for (int i = 0; i < curGiftProcportStr.Length; i++)
            {
                int cInt = curGiftProcportStr[i];//字符的Ascll
                if ((cInt >= 48 && cInt <= 57) || cInt == 46)
                {

                    continue;
                }
                else
                {
                    curGiftRewardsPara += curGiftProcportStr[i];
                }

            }
            float curGiftInPayValue = float.Parse(payReward.pay);
            float curGiftDiscountValue = curGiftShouldV;

        }


        BtnLab.text = curGiftProcportStr;

    }

    public void ClickbuyBtn()
    {
         
        // Pay path: prefers the product id from payItemInfo, falls back to the reward's goodsId,
        // and closes the popup even when neither is set.
        if (PayGroup > 0)
        {
            if (payItemInfo != null)
            {
                SdkforWin.ThroughArgs(payItemInfo.GetProductID());
            }
            else if (CurPayReward != null)
            {
                SdkforWin.ThroughArgs(CurPayReward.goodsId);
            }
            CloseTips();
            return;
        }

        // GoldCost is the price of one unit, so this is only a first check; the total for the
        // chosen count is checked again in ItemBuyMoreIconOK.
        if (GoldCost > Singleton<Game>.Instance.ClientRoleInfo.gold)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-10100);
            CloseTips();
            return;
        }
        ComponentBase openWindow = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Items/ItemBuyMoreIconUI");
        ItemBuyMoreIconUI ibmInfo = (ItemBuyMoreIconUI)openWindow;
        var OwnNum = Game.ItemsMgr.ItemOwnCount(ItemId);
        // Proposes buying the shortfall, at least 1: NeedNum 5 with 2 owned gives 3; with 7 owned,
        // 5 - 7 is negative, so it gives 1.
        ibmInfo.InitItemBuyMoreUI((NeedNum - OwnNum) > 0 ? (NeedNum - OwnNum) : 1, ItemId, new ItemBuyMoreIconUI.OnSubmit(this.ItemBuyMoreIconOK));
        CloseTips();
    }

    /// <summary>
    /// itemcount and itemid arrive boxed and are unboxed with an int cast, so the buy window must
    /// pass ints. money is the total price for the chosen count.
    /// </summary>
    void ItemBuyMoreIconOK(object itemcount, object itemid, int money)
    {
        //此处要弹系统消息询问玩家是否真的购买
        int id = (int)itemid;
        int count = (int)itemcount;
        if (money > Singleton<Game>.Instance.ClientRoleInfo.gold)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-10100);
            return;
        }

        // When this role flag is nonzero, the player sees a confirmation message with the
        // formatted price, and the purchase is sent only from its OK callback.
        if (Singleton<Game>.Instance.RoleData[209] != 0)
        {

            MessageCase msgCase = new MessageCase();
            msgCase.Show(string.Format(ExlDataMgr.GetText(222), GameCoinUtil.ToQianFenHaoString(money)),
                WorldUIMain.Instance.CenterCityUI,
                obj =>
                {
                    GameSendMsg.C2SItemBuy(id, count);
                }, null);
        }
        else
        {
            GameSendMsg.C2SItemBuy(id, count);
        }
    }

    public static GameObject ACEvolutionTips;
    /// <summary>
    /// The static field holds the one popup object; if that object was destroyed, Unity's null
    /// comparison is true and a new one is created.
    /// </summary>
    public static void OpenACEvolutionTips(int needNum, int itemId, int payGroup)
    {
        if (ACEvolutionTips == null)
        {
            GameObject prefab = GameAssetCache.LoadPrefab("Prefabs/Base/ACEvolutionTipsUI") as GameObject;
            ACEvolutionTips = NGUITools.AddChild(WorldUIMain.Instance.CenterCityUI, prefab);
        }
        if (ACEvolutionTips != null)
        {
            if (!ACEvolutionTips.activeSelf)
            {
                ACEvolutionTips.SetActive(true);
            }
            var ATips = ACEvolutionTips.GetComponent<ACEvolutionTipsUI>();
            ATips.Init(needNum, itemId, payGroup);
        }
    }

    /// <summary>
    /// Hides the shared popup object no matter which component instance calls it.
    /// </summary>
    public  void CloseTips()
    {
        if (ACEvolutionTips != null)
        {
            ACEvolutionTips.SetActive(false);
        }
    }
}
