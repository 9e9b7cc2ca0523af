/*
 * Shows a growth-fund promotion panel with two buy options: FunBtn, labelled with the row's
 * GrowthCost in gold, and CashBtn, which shows the price of a pay offer. Init uses the promotion's
 * condValue and the row ID to choose which button is visible, then fills InvestTable with
 * growth-fund entries. While the panel is enabled, it hides both buttons when a matching
 * promote-pay update arrives. The gold path checks gold, may ask for confirmation, then sends the
 * invest request. Btn_pay starts a store purchase for the offer picked by SetGiftInfo.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;

public class PayAcitivityInvestPlanPanel : MonoBehaviour
{
    public GameObject InvestTable;
    public GameObject CashBtn;
    public UILabel NewPrize;
    public GameObject FunBtn;
    public UILabel FunBtnMontyLab;

    /// <summary>
    /// The offer picked for the cash button. Btn_pay falls back to its goodsId when there is no
    /// product record.
    /// </summary>
    private net_pb.S2CPayReward CurPayReward;

    private int curPayId;
    private Product_Pay payItemInfo;
    /// <summary>
    /// The row's GrowthCost, compared with the player's gold in OnClickInvestBtn. It stays 0 until
    /// Init reads a row.
    /// </summary>
    private int GoldCost = 0;
    void OnEnable()
    {
        // Subscribed only while enabled, and OnDisable removes the handler.
        Singleton<Game>.Instance.OnPromotePayEvt += this.promotePayUpdate;
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.OnPromotePayEvt -= this.promotePayUpdate;
    }

    void promotePayUpdate(S2CPromotePay promotePay)
    {
        // A type-3 promotion with condValue 1 hides both buy buttons.
        if (ExlField_PromotePayNew.GetPromoteId(promotePay.promotePayId) == 3 && promotePay.condValue == 1)
        {
            FunBtn.SetActive(false);
            CashBtn.SetActive(false);
        }
    }

    /// <summary>
    /// 初始化界面
    /// </summary>
    /// <param name="promotePayId"></param>
    /// <param name="line"></param>
    /// <param name="tempPay"></param>
    public void Init(int promotePayId, ExlRow line, PromotePayEvent tempPay)
    {
        // EvetnType 2 or a missing PromotePay leaves the panel unchanged and hidden state
        // untouched.
        if (tempPay.EvetnType == 2)
        {
            return;
        }

        if (tempPay.PromotePay == null)
            return;

        this.gameObject.SetActive(true);

        // condValue 1 hides both buttons. Row 1003 shows the cash offer when GetFromServer on the
        // role's serverId reaches config 206 arg1. Otherwise the gold button is shown.
        if (tempPay.PromotePay.condValue == 1)
        {
            FunBtn.gameObject.SetActive(false);
            CashBtn.SetActive(false);
        }
        else if ((int)line.GetRowField(ExlField_PromotePayNew.ID) == 1003 && GetFromServer(Singleton<Game>.Instance.ClientRoleInfo.serverId) >= int.Parse(ExlField_GameConfig.GetArg1(206)))
        {
            CashBtn.SetActive(true);
            FunBtn.gameObject.SetActive(false);
            SetGiftInfo();
        }
        else
        {
            CashBtn.SetActive(false);
            FunBtn.gameObject.SetActive(true);
        }

        if (line != null)
        {
            // The cost label and the entries are set only when a row is present.
            GoldCost = (int)line.GetRowField(ExlField_PromotePayNew.GrowthCost);
            FunBtnMontyLab.text = GoldCost + string.Empty;
            //这里只支持单种类型。 不支持多种活动类型合并的情况
            setPanelType(promotePayId, ExlField_PromotePayNew.GetPromoteId(promotePayId),tempPay.PromotePay);
        }
    }

    void SetGiftInfo()
    {
        // Takes the first offer in PayRewardList whose payGroup equals config 206 arg2. When
        // nothing matches, the previous offer is kept.
        int payGroup = int.Parse(ExlField_GameConfig.GetArg2(206));
        for (int i = 0; i < Game.PayMsg.PayRewardList.Count; i++)
        {
            S2CPayReward tempinfo = Game.PayMsg.PayRewardList[i];
            if(tempinfo != null && tempinfo.payGroup == payGroup)
            {
                SetGiftInfo(tempinfo);
                break;
            }
        }
    }
    void SetGiftInfo(S2CPayReward payReward)
    {
        // Stored even when null, which clears the offer and leaves the label as it was.
        CurPayReward = payReward;
        if (payReward == null)
        {
            return;
        }
        curPayId = payReward.id;
        //购物信息为 购物id+对应折扣价格
        payItemInfo = Game.PayMsg.getProductItem(payReward.goodsId);

        string discountPersent = string.Empty;
        float realPayValue = string.IsNullOrEmpty(payReward.payShould) ? 0f : float.Parse(payReward.payShould);//应付
        // A payShould of "4" gives (1 - 1/4) * 100 = 75, which appears as "(75%OFF)".
        float percent = (1 - 1f / realPayValue) * 10000f / 100f;
        GameDebug.Log("  CommonPayInfo InitCommonPayInfo should : " + realPayValue + ",  value:" + percent); //应付价格  打折
        //是否该出现进度条：如果 应付价格为0  或者不应该显示折扣百分比（表格中设置）， 或者不存在折扣（应付价格与付费价格相同） 这三种情况不显示Percent的相关信息
        if (!string.IsNullOrEmpty(payReward.payShould) && !payReward.payShould.Equals("0") && percent > 0)
        {
            discountPersent = "(" + Mathf.RoundToInt(percent) + "%OFF)";
        }

        //注册货币类型的字符串, 如: dollar
        string registMoneyUnit = string.Empty;
        //购买价格字符串, 如: $
        string purchasePriceString = string.Empty;

        if (payItemInfo != null)
        {
            purchasePriceString = payItemInfo.GetFormat_Price();
            //购买价格字符串是纯数字表示的, 货币类型字符串为空
            for (int i = 0; i < purchasePriceString.Length; i++)
            {
                int wordTemp = purchasePriceString[i];
                // 48 to 57 are the ASCII digits and 46 is '.', so only the other characters are
                // collected. For example, "US$4.99" yields "US$".
                if ((wordTemp >= 48 && wordTemp <= 57) || wordTemp == 46)
                {
                    continue;
                }

                registMoneyUnit += purchasePriceString[i];
            }
        }
        else
        {
            // Without a product record, the label falls back to "US$" plus the offer's pay string.
            purchasePriceString = string.Format("US${0}", payReward.pay);
            for (int i = 0; i < purchasePriceString.Length; i++)
            {
                int wordTemp = purchasePriceString[i];
                if ((wordTemp >= 48 && wordTemp <= 57) || wordTemp == 46)
                {
                    continue;
                }

                registMoneyUnit += purchasePriceString[i];
            }

            float tempf = float.Parse(payReward.pay);
            float tempf1 = string.IsNullOrEmpty(payReward.payShould) ? 0f : float.Parse(payReward.payShould); 
        }
        NewPrize.text = purchasePriceString;
    }

    public void Btn_pay()
    {
        // Prefers the product record's ID and falls back to the offer's goodsId. Does nothing when
        // neither was set.
        if (payItemInfo != null)
        {
            SdkforWin.ThroughArgs(payItemInfo.GetProductID());
        }
        else if(CurPayReward != null)
        {
            SdkforWin.ThroughArgs(CurPayReward.goodsId);
        }
    }

    private int GetFromServer(long roleid)
    {
        // Returns the first four digits for values above 999, and 0 otherwise. For example, 12345
        // gives 1234 and 1000 gives 1000.
        if (roleid <= 999)
        {
            return 0;
        }
        string temp = roleid.ToString().Substring(0, 4);
        int tempint = int.Parse(temp);
        return tempint;
    }

    /// <summary>
    /// 这个应该是多种类型公用
    /// </summary>
    /// <param name="promotePayId"></param>
    /// <param name="activityType"></param>
    /// <param name="promotePay"></param>
    private void setPanelType(int promotePayId, int activityType, S2CPromotePay promotePay)
    {
        // Only activity type 3 adds entries, and other types leave the table as it is. Each
        // growth-fund row for promotePayId gets one entry from the panel pool.
        if (activityType == 3)
        {
            int itemCount = 0;
            List<ExlRow> lline = ExlField_GrowthFund.GetEntryListsByType(promotePayId);
            for (int i = 0; i < lline.Count; i++)
            {
                PayActivityPanelEntry entry = PayActivityPanel.Instance.GetFreeItem(InvestTable);
                // Entries are named Item000, Item001 and so on, in row order.
                entry.gameObject.name = "Item" + string.Format("{0:d3}", itemCount);
                entry.InitGrowthFund(activityType, lline[i], promotePay);
                itemCount++;
            }

            // The table is laid out after all entries are added, then its parent scroll view is
            // reset.
            InvestTable.GetComponent<UITable>().Reposition();
            InvestTable.transform.parent.GetComponent<UIScrollView>().ResetPosition();
        }
    }
    /// <summary>
    /// 点击购买按钮。
    /// </summary>
    public void OnClickInvestBtn()
    {
        // Too little gold pushes message -10100. Otherwise, a non-zero RoleData 209 asks for
        // confirmation with text 222 and the formatted cost, and 0 buys at once.
        if (GoldCost > Singleton<Game>.Instance.ClientRoleInfo.gold)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-10100, false);
        }
        else
        {
            if (Singleton<Game>.Instance.RoleData[209] != 0)
            {
                MessageCase mc = new MessageCase();
                mc.Show(string.Format(ExlDataMgr.GetText(222), GameCoinUtil.ToQianFenHaoString(this.GoldCost)),
                    WorldUIMain.Instance.CenterCityUI,
                    this.OnClickInvestBtn2);
            }
            else
            {
                this.OnClickInvestBtn2(null);
            }
        }
    }

    private void OnClickInvestBtn2(object obj)
    {
        // Shows LittleLoading with 20f, then sends the invest purchase request.
        LittleLoading.Open(20f);
        GameSendMsg.C2SBuyInvestPromote();
    }
    public void OnClickToPayBtn()
    {
        //打开充值界面 特惠tap
        WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Pay/PayUIS");
    }

    public void resetPanel()
    {
        // Hides the panel and every InvestTable child.
        this.gameObject.SetActive(false);
        for (int i = 0; i < InvestTable.transform.childCount; i++)
        {
            InvestTable.transform.GetChild(i).gameObject.SetActive(false);
        }
    }

}
