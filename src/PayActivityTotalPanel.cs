/*
 * Shows the cumulative purchase activity panel. Awake publishes the last awakened instance through
 * Instance. Init skips events of type 2 and events with no PromotePay data. Otherwise it works out
 * the end time as the begin date plus the configured days, writes the countdown into Game.PayMsg,
 * and sets the title. For activity type 4 it fills the table with entries from PayActivityPanel.
 * UpdateTime refreshes the countdown label from values supplied by the caller.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;

public class PayActivityTotalPanel : MonoBehaviour
{
    public GameObject TotalPayTable;//累购购买活动

    public UILabel TotalPayPanelTitle;
    public UILabel TotalPayPanelTime;

    UITexture TotalPayBtnTexture;
    private bool isEnd;
    /// <summary>
    /// Assigned in Awake; when several instances exist, the last one awakened wins.
    /// </summary>
    private static PayActivityTotalPanel _instance;

    public static PayActivityTotalPanel Instance
    {
        get { return _instance; }
    }

    void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// 剩余时间
    /// </summary>
    /// <param name="totalPayCDTime"></param>
    public void UpdateTime(float totalPayCDTime)
    {
        if (totalPayCDTime > 0)
        {
            TotalPayPanelTime.text = ExlDataMgr.GetText(2699) + DateTimeExtend.ToDayHourMinuteSecondString((int)totalPayCDTime);
        }
    }

    /// <summary>
    /// Returns early for event type 2 or for missing PromotePay data, leaving the panel and isEnd
    /// unchanged.
    /// </summary>
    public void Init(int promotePayId, ExlRow line, PromotePayEvent tempPay)
    {
        if (line != null)
        {
            if (tempPay.EvetnType == 2)
            {
                return;
            }
            if (tempPay.PromotePay == null)
            {
                return;
            }
            this.gameObject.SetActive(true);

            //活动剩余时间计算
            int endTime;
            long time = 0;
            // OverTime is in days; -1 skips the countdown, so isEnd keeps its previous value.
            endTime = (int)line.GetRowField(ExlField_PromotePayNew.OverTime);
            if (endTime != -1)
            {
                // End time in seconds: the begin date's seconds plus days times 86400, so 3 days
                // adds 259200.
                time = long.Parse(PayAcvitityList.endDateSeconds(tempPay.PromotePay.beginDate)) + endTime * 24 * 60 * 60;
                // An overTime of 0 or less, or one still in the future, counts as running, and the
                // countdown is the end time minus the server time in seconds. Otherwise the
                // countdown is set to 0.
                if (tempPay.PromotePay.overTime <= 0)
                {
                    isEnd = false;
                    Game.PayMsg.TotalPayCDTime = time - Game.GetServerTimeMilliseconds() / 1000;
                    Game.PayMsg.IsTotalPayCD = true;
                }
                else if (tempPay.PromotePay.overTime > Game.GetServerTimeMilliseconds() / 1000f)
                {
                    isEnd = false;
                    Game.PayMsg.TotalPayCDTime = time - Game.GetServerTimeMilliseconds() / 1000;
                    Game.PayMsg.IsTotalPayCD = true;
                }
                else
                {
                    isEnd = true;
                    Game.PayMsg.TotalPayCDTime = 0;
                    TotalPayPanelTime.text = ExlDataMgr.GetText(2699) + DateTimeExtend.ToDayHourMinuteSecondString((int)Game.PayMsg.TotalPayCDTime);
                    Game.PayMsg.IsTotalPayCD = false;
                }
            }


            if (isEnd)
            {
                TotalPayPanelTitle.text = string.Empty;
            }
            else
            {
                TotalPayPanelTitle.text = ExlDataMgr.GetTranslation((string)line.GetRowField(ExlField_PromotePayNew.Header));
            }

            setPanelType(promotePayId, ExlField_PromotePayNew.GetPromoteId(promotePayId), tempPay.PromotePay);
        }
        // Also runs when line is null, using whatever isEnd was left by an earlier call.
        if (isEnd)
        {
            TotalPayPanelTime.text = ExlDataMgr.GetText(2000422);
        }
    }


    /// <summary>
    /// Only activity type 4 builds entries; they are named Item000, Item001 and so on, with zero
    /// padding.
    /// </summary>
    private void setPanelType(int promotePayId, int activityType, S2CPromotePay promotePay)
    {
        if (activityType == 4)
        {
            int _item = 0;
            List<ExlRow> rows = ExlField_TotalRecharge.GetEntryListsByType(promotePayId);
            for (int i = 0; i < rows.Count; i++)
            {
                PayActivityPanelEntry temp = PayActivityPanel.Instance.GetFreeItem(TotalPayTable);
                temp.gameObject.name = "Item" + string.Format("{0:d3}", _item);
                temp.InitTotalPay(activityType, rows[i], promotePay);
                _item++;
            }
            TotalPayTable.GetComponent<UITable>().Reposition();
            // Assumes the table's parent has a UIScrollView; it is scrolled back to its start
            // after the table is repositioned.
            TotalPayTable.transform.parent.GetComponent<UIScrollView>().ResetPosition();
        }
    }

    /// <summary>
    /// Hides the panel and every child of the table.
    /// </summary>
    public void resetPanel()
    {
        this.gameObject.SetActive(false);
        for (int i = 0; i < TotalPayTable.transform.childCount; i++)
        {
            TotalPayTable.transform.GetChild(i).gameObject.SetActive(false);
        }
    }
}
