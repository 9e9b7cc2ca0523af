/*
 * Fills one row of the key purchase list from a BuyKey table row. It shows the key count, the item
 * icon and the translated description from the Item table, and looks up a price through
 * Game.PayMsg by pay group. Init must run before OnBuyBtnClick. That handler passes the matched
 * product id to SdkforWin.ThroughArgs, or the pay reward's goods id when no product was found.
 */
using UnityEngine;
using net_pb;

public class BoxGaChaBuyItem : MonoBehaviour {

    /// <summary>
    /// A value of -1 skips the pay reward lookup, so the price label is not set.
    /// </summary>
    int PayGroup;
    /// <summary>
    /// Null when Game.PayMsg has no product for the reward's goods id; OnBuyBtnClick then uses
    /// CurPayReward instead.
    /// </summary>
    Product_Pay payItemInfo;
    S2CPayReward CurPayReward;
    private string IconPath;

    public UITexture IconSpr;
    public UILabel m_GoodsName;
    public UILabel m_GoodsDescription;
    public UILabel m_BuyNum;

    int m_Num;
    public void Init(ExlRow BuyKeyRow)
    {
        // The KeyNumber, PayGroup and ItemID fields are cast to int, so the table must hold
        // integer values there.
        m_Num = (int)BuyKeyRow.GetRowField(ExlField_BuyKey.KeyNumber); 
        PayGroup = (int)BuyKeyRow.GetRowField(ExlField_BuyKey.PayGroup);
        // The name label shows the key count, for example 5 becomes "x5".
        m_GoodsName.text = "x" + m_Num;
        int tempItemId = (int)BuyKeyRow.GetRowField(ExlField_BuyKey.ItemID);
        ExlRow tempItemRow = ExlDataMgr.Item.GetRowById(tempItemId);
        IconPath = tempItemRow.GetRowField(ExlField_Item.Res).ToString();
        IconSpr.mainTexture = GameAssetCache.LoadTexture(IconPath, true, true, true, true, true, null, DownLoaAssetCallback);
        m_GoodsDescription.text = ExlDataMgr.GetTranslation(tempItemRow.GetRowField(ExlField_Item.ItemDescription).ToString());
        SetGiftInfo();
    }

    /// <summary>
    ///设置礼包信息 
    /// </summary>
    void SetGiftInfo()
    {
        if (PayGroup == -1)
            return;

        // The first reward whose payGroup matches wins, and later matches are never looked at.
        for (int i = 0; i < Game.PayMsg.PayRewardList.Count; i++)
        {
            S2CPayReward tempPayReward = Game.PayMsg.PayRewardList[i];
            if (tempPayReward != null && tempPayReward.payGroup == PayGroup)
            {
                SetGiftInfo(tempPayReward);
                return;
            }
        }
    }
    void SetGiftInfo(S2CPayReward payReward)
    {
        CurPayReward = payReward;
        if (payReward == null)
            return;

        string tempMoney = "";

        payItemInfo = Game.PayMsg.getProductItem(payReward.goodsId);
        string szMallMoney = string.Empty;
        // With a product, its formatted price is shown. Otherwise "US$" is put before the reward's
        // pay string, so pay "4.99" shows "US$4.99".
        if (payItemInfo != null)
        {
            szMallMoney = payItemInfo.GetFormat_Price();
            for (int i = 0; i < szMallMoney.Length; i++)
            {
                if (szMallMoney[i] >= '0' && szMallMoney[i] <= '9' || szMallMoney[i] == '.')
                {

                    continue;
                }
                tempMoney += szMallMoney[i];
            }
        }
        else
        {
            szMallMoney = string.Format("US${0}", payReward.pay);
            for (int i = 0; i < szMallMoney.Length; i++)
            {
                if (szMallMoney[i] >= '0' && szMallMoney[i] <= '9' || szMallMoney[i] == '.')
                {
                    continue;
                }
                tempMoney += szMallMoney[i];
            }

            float pay = float.Parse(payReward.pay);
            float payShould = float.Parse(payReward.payShould);

        }
        m_BuyNum.text = szMallMoney;
    }


    public void OnBuyBtnClick()
    {
        if (payItemInfo != null)
        {
            // The product id is preferred, and the goods id is used only when no product was
            // matched.
            SdkforWin.ThroughArgs(payItemInfo.GetProductID());
        }
        else if (CurPayReward != null)
        {
            SdkforWin.ThroughArgs(CurPayReward.goodsId);
        }   
    }


    void DownLoaAssetCallback(string assetName)
    {
        if (string.IsNullOrEmpty(assetName))
        {
            return;
        }
        // Both names are lowered so the comparison ignores case.
        assetName = assetName.ToLower();


        if (IconPath.ToLower() == assetName)
        {
            IconSpr.mainTexture = GameAssetCache.LoadTexture(IconPath, true, true, true, true, true, null, DownLoaAssetCallback);
        }
    }
}
