/*
 * Result popup for a battle round. It shows the win count, a score derived from it, the march's
 * remaining HP and total ships, and a countdown that closes the window at zero.
 * UpdateAttackWinCount supplies the data and stores the march for QuitBtnClick. Update reads the
 * countdown every frame from MiracleActioningUI.Single, so that instance must exist while this
 * panel is open.
 */
using UnityEngine;
using System;
using net_pb;

public class SettlementPanel : ComponentBase
{
    public UILabel VictoryLabel;
    public UILabel DestoryDefenceLabel;
    public UILabel SurplusHpLabel;
    public UILabel SurplusShipLabel;
    public UILabel CountDownLabel;

    private float countDownTime;

    /// <summary>
    /// Score per win. It stays 20 unless a non-null march is passed and ReadWinValue replaces it
    /// from the table.
    /// </summary>
    private int winValue = 20;  //默认20分
     
    private PBMarchInfo marchInfo;

    //调用CloseBtnClick销毁
    void Update()
    {
        UpdateCountDownLabel();
    }

    #region 倒计时自动关闭

    void UpdateCountDownLabel()
    {
        countDownTime = MiracleActioningUI.Single.updateTime;
        int showTime = Mathf.FloorToInt(countDownTime);
        // Flooring makes 0.9 seconds show as 0 and close the panel, while 1.7 shows 1.
        if (showTime <= 0)
        {
            CloseBtnClick();
        }
        else
        {
            CountDownLabel.text = string.Format(ExlDataMgr.GetText(2000705), showTime);
        }
    }
    #endregion
        
    //退出战斗
    public void QuitBtnClick()
    {
        // marchInfo is only set after UpdateAttackWinCount received a non-null march, so quitting
        // depends on that call having happened.
        GameSendMsg.C2SMarchGoHome(marchInfo.marchId);      //自动退出战斗
        WorldUIMain.Instance.CloseWindowsBase();            //关闭UI
    }

    //继续作战
    public void ContinueBtnClick()
    {
        WorldUIMain.Instance.CloseWindowsBase();
    }

    //关闭
    public void CloseBtnClick()
    {
        WorldUIMain.Instance.CloseWindowsBase();
    }

    //更新攻击
    public void UpdateAttackWinCount(PBInt winCount, PBMarchInfo marchInfo)
    {
        // Without a march, HP and ships show 0, and winValue keeps its previous value.
        if (marchInfo == null)
            UpdateValue(winCount, 0, 0);
        else
        {
            this.marchInfo = marchInfo;
            ReadWinValue();
            UpdateValue(winCount, marchInfo.currentHp, CalculationShipCount(marchInfo));
        }
    }
    
    private void ReadWinValue()
    {
        ExlRow exlRow;
        // Table row 0 is used when the march target type is 4, and row 1 otherwise.
        if (marchInfo.targetRssType == 4)       //百慕大数据
        {
            exlRow = ExlDataMgr.Bermuda.GetRowByIndex(0);
        }
        else                                    //奇迹数据
        {
            exlRow = ExlDataMgr.Bermuda.GetRowByIndex(1);
        }
        // int.Parse throws if the field is not an integer string.
        winValue = int.Parse(exlRow.GetRowField(ExlField_Bermuda.FailScore).ToString());
    }

    private void UpdateValue(PBInt winCount, int currentHp, int nowShipCount)
    {
        VictoryLabel.text = winCount.value + string.Empty;
        // For example, 3 wins with winValue 20 show 60.
        DestoryDefenceLabel.text = (winCount.value * winValue) + string.Empty;
        SurplusHpLabel.text = currentHp + string.Empty;
        SurplusShipLabel.text = nowShipCount + string.Empty;
    }

    //计算现存战船
    private int CalculationShipCount(PBMarchInfo marchInfo)
    {
        int count = 0;
        // Sums every troop entry's value; an empty troop list gives 0.
        for (int i = 0; i < marchInfo.troop.Count; i++)
        {
            count += marchInfo.troop[i].value;
        }
        return count;
    }
}
