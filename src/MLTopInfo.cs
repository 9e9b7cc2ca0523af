/*
 * Shows the header of the season panel: a title, a time range, a row of stage markers with the
 * current stage selected, and a countdown. RefreshInitUI must run first with the season bean.
 * IsInActivity subtracts Time.deltaTime on each call, so it is polled per frame. It does its real
 * work about once per UpdateRate seconds: it recomputes the countdown from server time, and it
 * calls RefreshState again when the bean reports state 2. Its result tells whether the season, or
 * the display period after it, is still running.
 */
using UnityEngine;
using net_pb;

public class MLTopInfo : MonoBehaviour
{
    /// <summary>
    /// Seconds between countdown refreshes in IsInActivity.
    /// </summary>
    private static readonly float UpdateRate = 1;       //奇迹连盟信息刷新频率（秒）
    public UILabel MatchTitleLabel;
    public UILabel TimeLimitLabel;
    public UILabel CountDownTimeLabel;
    public UIGrid CycleGrid;
    public System.Collections.Generic.List<GameObject> CyclePreList;
    

    private MiracleLeagueBean seasonBean;
    private MiracleLeagueBean  stageBean;

    /// <summary>
    /// Seconds left until the season end, as of the last refresh.
    /// </summary>
    private int cdTime;
    private int endShowTime;
    /// <summary>
    /// Throttle counter. The refresh branch runs only after it drops below zero, so with the
    /// default 0 the first call only subtracts deltaTime and the next call refreshes.
    /// </summary>
    private float timeRecord;
    private long serverTime;

    /// <summary>
    /// 刷新赛季初始化UI
    /// </summary>
    /// <param name="seasonBean"></param>
    public void RefreshInitUI(MiracleLeagueBean seasonBean)
    {
        this.seasonBean = seasonBean;
        // The field is assigned before the null check, so a null argument also makes IsInActivity
        // return false later on.
        if(seasonBean == null)
        {
            //错误处理
            GameDebug.LogError("==Error==", 1);
            return;
        }

        RefreshState();
    }

    public bool IsInActivity()
    {
        if(seasonBean == null)
        {
            return false;
        }
        if (timeRecord < 0)
        {
            // The counter is reset before the work is done. At 60 fps, 1 second is counted down by
            // about 0.0167 per call, so this branch runs roughly every 61 calls.
            timeRecord = UpdateRate;

            //赛季时间倒计时
            serverTime = Game.GetServerTimeMilliseconds();
            sbyte state = seasonBean.GetShowState(serverTime);
            // A negative show state ends the activity: the countdown shows zero and false is
            // returned.
            if (state < 0)
            {
                CountDownTimeLabel.text = DateTimeExtend.ToDayHourMinuteSecondString(0);
                return false;
            }
            else if (state == 2)
            {
                //时间到下一赛程,刷新当前赛程对应图标
                RefreshState();
            }
            // Converts milliseconds to seconds with truncation, so 90500 ms left gives 90.
            cdTime = (int)((seasonBean.GetEndTime() - serverTime) / 1000);
            if(cdTime > 0)
            {
                CountDownTimeLabel.text = DateTimeExtend.ToDayHourMinuteSecondString(cdTime);
            }
            else
            {
                //赛季结束，查看是否到最终赛程结束
                endShowTime = Game.MiracleLeagueMgr.GetMLShowCd(serverTime);
                if (endShowTime > 0) {
                    CountDownTimeLabel.text = ExlDataMgr.GetText(2001045);
                    return true;
                }else
                {
                    return false;
                }
            }
        }
        else
        {
            timeRecord -= Time.deltaTime;
        }
        // Between refreshes, the last outcome is assumed to still hold.
        return true ;
    }

    /// <summary>
    /// 刷新界面状态
    /// </summary>
    private void RefreshState()
    {

        // Markers beyond the stage count are hidden. SetActive is called only on a change, and
        // Reposition then lays out the visible markers.
        for (int index = 0; index < CyclePreList.Count; index++)
        {
            bool isActive = index < seasonBean.GetStageLength();
            if (CyclePreList[index].activeSelf != isActive)
            {
                CyclePreList[index].SetActive(isActive);
            }
        }
        CycleGrid.Reposition();

        MatchTitleLabel.text = ExlDataMgr.GetTranslation(seasonBean.GetTitleTrans());
        TimeLimitLabel.text = seasonBean.GetTimeStr();
        //刷新阶段状态
        int curStageIndex = seasonBean.GetIndex();
        // An out-of-range index is clamped to the last stage while the show end time is still
        // ahead. Once that time has passed, the method logs and leaves the current selection as it
        // was.
        if(curStageIndex < 0 || curStageIndex >= seasonBean.GetStageLength())
        {
            if(seasonBean.GetShowEndTime() < Game.GetServerTimeMilliseconds())
            {
                GameDebug.LogError("==Index 超出==" + curStageIndex, 1);
                return;
            }
            //如果超出赛程赛季长度，
            curStageIndex = seasonBean.GetStageLength() - 1;
        }
        // Requires CyclePreList to hold at least GetStageLength entries, each carrying a
        // UIRadioButton.
        CyclePreList[curStageIndex].GetComponent<UIRadioButton>().Set(true);
    }

   
    /// <summary>
    /// 查看详情按钮
    /// </summary>
    public void LookDetailBtnClick()
    {
        // The prefab at this path must carry a CityDefenceTipPanel, because the result is cast to
        // it.
        ComponentBase LastBattleReport = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Miracle/CityDefenceTipPanel");
        int length = 5;
        int[] strNumber = new int[length];
        for (int index = 0; index < length; index++)
        {
            strNumber[index] = 2000871 + index;     //2000871 ~ 2000875为奇迹连盟tip文本
        }
        (LastBattleReport as CityDefenceTipPanel).UpdateTipLabel(2000870, strNumber);       // 规则说明
    }
}
