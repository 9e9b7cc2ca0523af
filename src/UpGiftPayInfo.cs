/*
 * Fills one upgrade-gift card from an S2CPayReward: the name with a discount tag, the old and new
 * price, the icon, the title and a countdown. A coroutine counts the remaining seconds down and
 * hides the card when they run out. Clicking the card opens the payment popup and records the
 * reward on Game.UpgradeGiftMgr, and OnDisable clears that record.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UpGiftPayInfo : MonoBehaviour
{
    public UILabel GiftTitle;//礼包标题
    public UILabel GiftName;
    public UILabel GiftTime;
    public UITexture GiftIcon;
    public UILabel OldPrize;
    public UILabel NewPrize;
    public UILabel onePrize;
    public GameObject PrizeObj;
    public GameObject DisCount;
    public UIButton PayBtn;
    public GameObject Effect;
    /// <summary>
    /// The remaining seconds of the offer, counted down by SetTime.
    /// </summary>
    public double times;

    public Product_Pay payItemInfo;

    private net_pb.S2CPayReward CurPayReward;


    private string priceStr;

    //当前礼包私有数据id
    private int curPayId;

    /// <summary>
    /// 初始化数据，并设置按钮状态
    /// </summary>
    /// <param name="payReward">数据结构</param>
    /// <param name="showEffect">是否显示复次特效</param>
    public void InitUpGiftPayInfo(net_pb.S2CPayReward payReward, bool showEffect = true)
    {
        // The effect is set before the null check, so it follows showEffect even when the card
        // then hides.
        if (Effect != null)
            Effect.SetActive(showEffect);
        GiftTitle.gameObject.SetActive(false);
        // Stored before the null check, so a null reward also clears the card's current reward.
        CurPayReward = payReward;
        if (payReward == null)
        {
            Debug.Log("hide");
            gameObject.SetActive(false);
            return;
        }
        if (!gameObject.activeSelf)
            gameObject.SetActive(true);

        curPayId = payReward.id;
        string prix = string.Empty;
        payItemInfo = Game.PayMsg.getProductItem(payReward.goodsId);
        string discount = string.Empty;
        // payShould is a price multiplier, so the discount is 1 - 1/value as a percentage; 2 gives
        // "(50%OFF)". An empty value reads as 0 and shows no discount.
        float value = string.IsNullOrEmpty(payReward.payShould) ? 0f : float.Parse(payReward.payShould);
        float disValue = (1 - 1 / value) * 10000 / 100;
        GameDebug.Log("  CommonPayInfo InitCommonPayInfo should : " + value + ",  value:" + disValue);
        // No tag is added when payShould is missing, "0", or makes disValue non-positive. For
        // example, 1 gives 0% and 0.5 gives -100%. A value of 4 gives (1 - 0.25) × 100, which
        // shows "(75%OFF)".
        if (!string.IsNullOrEmpty(payReward.payShould) && !payReward.payShould.Equals("0") && disValue > 0)
            discount = "(" + Mathf.RoundToInt(disValue) + "%OFF)";
        string show = string.Empty;
        GiftName.text = ExlDataMgr.GetTranslation(payReward.heading) + discount;

        if (Singleton<Game>.Instance.IfInAuditService())
        {
            // When the game reports the audit service, the "OFF" in the name is replaced with
            // other text.
            GiftName.text = GiftName.text.Replace("OFF", "已售");
        }
        // The name hides only when the whole text, including any tag, is exactly "0".
        GiftName.gameObject.SetActive(GiftName.text != "0");
        if (payItemInfo != null)
        {
            show = payItemInfo.GetFormat_Price();
            // Keeps every character except digits and '.', which leaves the currency prefix. For
            // example, "US$4.99" gives "US$".
            for (int i = 0; i < show.Length; i++)
            {
                int ss = show[i];
                if ((ss >= 48 && ss <= 57) || ss == 46)
                    continue;
                prix += show[i];
            }
            // The old price is the product price multiplied by payShould divided by 1,000,000,
            // shown with two decimals after the prefix.
            OldPrize.text = prix + string.Format("{0:f2}", payItemInfo.GetPrice() * ((string.IsNullOrEmpty(payReward.payShould) ? 0f : float.Parse(payReward.payShould)) / 1000000));
        }
        else
        {
            show = string.Format("US${0}", payReward.pay);
            for (int i = 0; i < show.Length; i++)
            {
                int ss = show[i];
                if ((ss >= 48 && ss <= 57) || ss == 46)
                    continue;
                prix += show[i];
            }
            float old = float.Parse(payReward.pay);
            float tem = string.IsNullOrEmpty(payReward.payShould) ? 0f : float.Parse(payReward.payShould);
            // In this branch, the old price is pay multiplied by payShould directly. For example,
            // pay "4.99" and payShould "2" give "US$9.98".
            OldPrize.text = prix + string.Format("{0:f2}", old * tem);
        }
        // priceStr keeps the shown price, so OnClick can pass it when no product info was found.
        NewPrize.text = show;
        priceStr = show;
        int count = payReward.rewardCnd;
        long curTime = long.Parse(PayAcvitityList.xDateSeconds());
        long startTime = long.Parse(PayAcvitityList.endDateSeconds(payReward.startingTime));
        long endTime = long.Parse(PayAcvitityList.endDateSeconds(payReward.rewardTs));
        // rewardHour is in hours and leisureTime in seconds, so 24 gives 86400.
        long leisureTime = payReward.rewardHour * 3600;
        // Outside the offer window, the method returns before the countdown, icon and title are
        // set. The title stays hidden from the step above.
        if (curTime > endTime || curTime < startTime)
        {
            return;
        }
        // A rewardCnd of 0 counts down to the offer end. Any other value counts down a per-player
        // window of leisureTime seconds from a start time, cut off at the offer end. Example:
        // start 1000, leisureTime 3600, end 10000 and now 2000 give 4600 ≤ 10000, so the countdown
        // is 2600 seconds.
        if (count == 0)
        {
            times = double.Parse(PayAcvitityList.endDateSeconds(payReward.rewardTs)) - double.Parse(PayAcvitityList.xDateSeconds());
        }
        else
        {
            if (SdkforWin.isTestBuy)
            {
                int startT = SdkforWin.testRewardGetItem(payReward.id);
                long compTimem = startT + leisureTime;
                if (compTimem > endTime)
                {
                    times = endTime - curTime;
                }
                else if (compTimem <= endTime)
                {
                    times = compTimem - curTime;
                }
            }
            else
            {
                //正式IOS
                //获取第一次登录游戏商品的时间
                Product_Pay productTemp = Game.PayMsg.getProductItem(payReward.goodsId);
                // A missing product counts down to the offer end.
                long compTimem = productTemp != null ? productTemp.GetCND_Start_time() + leisureTime : endTime;
                if (compTimem > endTime)
                {
                    times = endTime - curTime;
                }
                else if (compTimem <= endTime)
                {
                    times = compTimem - curTime;
                }
            }
        }
        // Stops any countdown from an earlier call, so re-initialising never leaves two countdowns
        // running.
        StopAllCoroutines();
        StartCoroutine(SetTime(0));
        ExlRow row = ExlField_PayReward.GetRowByID(payReward.id);
        if (row != null)
        {
            GiftIcon.mainTexture = GameAssetCache.LoadTexture(row.GetRowField(ExlField_PayReward.TopIcon).ToString());
        }
        SetGiftTitle(CurPayReward.rewardText);
    }

    /// <summary>
    /// 读表设置文字提示
    /// </summary>
    /// <param name="textstr">表中text id</param>
    private void SetGiftTitle(string textstr)
    {
        int textId = 0;
        if (int.TryParse(textstr, out textId))
        {
            if (textId != 0)
            {
                GiftTitle.gameObject.SetActive(true);
                GiftTitle.text = ExlDataMgr.GetText(textId);
            }
            else
            {
                GiftTitle.gameObject.SetActive(false);
                GiftTitle.text = string.Empty;
            }
        }
        else
        {
            GiftTitle.gameObject.SetActive(false);
            GiftTitle.text = string.Empty;
        }
    }

    /// <summary>
    /// 设置时间倒计时
    /// </summary>
    IEnumerator SetTime(int openType)
    {
        // Subtracts unscaled frame time once per frame and shows the whole seconds through the
        // template from text 2905.
        while (times > 0)
        {
            times -= RealTime.deltaTime;
            string timeStr = DateTimeExtend.ToDayHourMinuteSecondString((int)times);
            GiftTime.text = string.Format(ExlDataMgr.GetText(2905), timeStr);
            yield return 1;
        }
        // openType 1 always hides the card. Otherwise the card hides when the truncated remainder
        // is zero or below.
        if (openType == 1)
        {
            Debug.Log("hide");
            gameObject.SetActive(false);
        }
        else
        {
            if (((int)times) <= 0)
            {
                Debug.Log("hide " + times);
                gameObject.SetActive(false);
            }
            else {
                gameObject.SetActive(true);
            }
        }
    }
    void OnDisable()
    {
        // Clears the reward that OnClick recorded whenever the card turns off.
        Game.UpgradeGiftMgr.CurPayReward = null;
    }

    /// <summary>
    /// 点击购买
    /// </summary>
    void OnClick()
    {
        // The popup may fail to open, and then nothing is recorded.
        ComponentBase co = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Pay/PayPopupPayUI", -200);
        if (co == null)
            return;
        Pay_ToPopup pt = (Pay_ToPopup)co;
        if (payItemInfo != null)
        {
            // Passes the product's formatted price when product info exists, and falls back to the
            // price shown on the card.
            pt.PayGetChargeActivityResp(CurPayReward, payItemInfo.GetFormat_Price(), null, null, 0);
        }
        else
        {
            pt.PayGetChargeActivityResp(CurPayReward, priceStr, null, null, 0);
        }
        pt.SetPanelDepth(265);
        pt.HideCountDown();
        Game.UpgradeGiftMgr.CurPayReward = CurPayReward;
    }

    public bool OnCenter(GameObject centerObj)
    {
        // True only for this card's own object, so a null argument turns the effect off. The
        // effect is set only when its state has to change.
        var result = centerObj== this.gameObject;
        if(Effect!= null && Effect.activeSelf != result)
        {
            Effect.SetActive(centerObj == this.gameObject);
        }
        return result;
    }
}
