/*
 * Fills one time-slot entry of a sign-up list from a TimeCompetitionBean. Init writes the date,
 * the start and end hours, the coloured sign-up progress, the status text and the multiplier
 * sprite, and sets the selected background. Clicking the entry passes it and its bean to the
 * BattleSignUpPanel above it. SetSelectState keeps any entry whose bean is in sign state shown as
 * selected.
 */
using System;
using UnityEngine;

public class TimeCompetitionInfo : MonoBehaviour
{
    public UILabel TypeLabel;//竞赛类型的名称
    public UILabel DateLabel;//日期
    public UILabel HourLabel;//开始和结束时间
    public UILabel ProcessLabel;//报名进度
    public GameObject SignStateObj;//显示状态的挂载物体，
    public GameObject SelfBgObj;//选中状态的挂载物体
    public GameObject OtherBgObj;//未选中状态的挂载物体
    public UISprite CountStateSpr;// 报名后几倍状态的挂载物体
    public UILabel CountLabel;//几倍的挂载
    public TimeCompetitionBean bean;

    public void Init(TimeCompetitionBean bean)
    {
        this.bean = bean;
        DateLabel.text = bean.GetStartTime().ToDayString("-");
        // Times are divided by 1000 before formatting, so the bean values are treated as
        // milliseconds and the formatter as taking seconds.
        string st = DateTimeExtend.ToTimeFormatStringByQuan((int)(bean.GetStartTime() / 1000), 2);
        string et = DateTimeExtend.ToTimeFormatStringByQuan((int)(bean.GetEndTime() / 1000), 2);
        HourLabel.text = string.Format("{0}~{1}", st, et);
        CountLabel.gameObject.SetActive(false); ;//默认先关掉倍数，可能没有
        string processStr = string.Format("[ED6931FF]\n{0}/{1}[-]\n", bean.GetSignProcess(), bean.GetMaxProcess());
        // Full or over-full shows red FF5353 (for example 50/50); below the maximum it shows green
        // 9BFF7C (for example 12/50).
        if (bean.GetMaxProcess() <= bean.GetSignProcess())
        {
            processStr = string.Format("[FF5353]\n{0}/{1}[-]\n", bean.GetSignProcess(), bean.GetMaxProcess());

        }
        else
        {
            processStr = string.Format("[9BFF7C]\n{0}/{1}[-]\n", bean.GetSignProcess(), bean.GetMaxProcess());
        }

        // The signed state takes precedence over the sign state for the status text, and both mark
        // the entry selected.
        if (bean.GetSignedState())
        {

            ProcessLabel.text = string.Format("{0}[ED6931FF]{1}[-]", processStr, ExlDataMgr.GetText(2000884));
            SetSelectState(true);
        }
        else if (bean.GetSignState())
        {
            ProcessLabel.text = string.Format("{0}[ED6931FF]{1}[-]", processStr, ExlDataMgr.GetText(2001128));
            SetSelectState(true);
        }
        else
        {
            ProcessLabel.text = processStr;
            SetSelectState(false);
        }
        CountLabel.text = bean.GetSignCount().ToString();
        // An empty sign string hides the multiplier sprite; otherwise the string itself is used as
        // the sprite name.
        if (bean.GetSignStr().Equals(string.Empty))
        {
            CountStateSpr.gameObject.SetActive(false);
        }
        else
        {
            CountStateSpr.gameObject.SetActive(true);
            CountStateSpr.spriteName = bean.GetSignStr();
        }
    }

    private void OnClick()
    {
        // This throws if no BattleSignUpPanel is found among the parents.
        GetComponentInParent<BattleSignUpPanel>().SelectTimeCom(this, bean);
    }

    /// <summary>
    /// 设置选择状态的显示
    /// </summary>
    /// <param name="isSelect">如果选择了，则显示选择状态</param>
    public void SetSelectState(bool isSelect)
    {
        // A bean in sign state stays selected even when asked to deselect, so selecting another
        // entry cannot clear it.
        isSelect = isSelect || bean.GetSignState();
        SelfBgObj.SetActive(isSelect);
        OtherBgObj.SetActive(!isSelect);
    }

    public TimeCompetitionBean GetBean()
    {
        return bean;
    }
}
