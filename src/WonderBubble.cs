/*
 * Drives a status bubble over a world-map landmark from a PBRss record, plus an optional
 * city-defence panel with a value, a slider and a countdown. InitWonderBubble(PBRss, ...) stores
 * the record, picks a colour and base text from its state and calls UpdateQiPaoLabel, which
 * appends a countdown; JudgeUpdateQiPaoLabel reruns that method. UpdateDefenceValue fills the
 * panel and stores the defence state, the bonus and an absolute server-time deadline that
 * JudgeUpdateCDLabel and UpdateCountDownLabel count down from. Joining a league match hides the
 * bubble and tip button and shrinks the panel; setPos places the object over a world point.
 */
using UnityEngine;
using net_pb;

public class WonderBubble : MonoBehaviour
{
    public GameObject BubbleObj;//气泡
    public UILabel Content;                 //显示内容
    public GameObject CityDefenceValueObj; //城防
    public UILabel DefenceValueLabel;  //防守奇迹获取防守值labe
    public UILabel DefenceStateLabel;  //当前防守状态
    public UILabel CountDownTimeLabel; //防守奇迹剩余时长 奇迹恢复剩余时间
    public UISlider DefenceValueSlider;//防守值滑动条
    public UISprite CityDefenceBg; //城防底板

    private WorldLandObj parentLandObj;

    static readonly float UpdateRate = 0.2f;

    /// <summary>
    /// Defence state from the last UpdateDefenceValue; 0 stops both countdown methods.
    /// </summary>
    int state = 0;//防守状态 0-未激活，1-激活，2-停止防守
    int addDefenceValue = 0;
    /// <summary>
    /// Seconds until the next countdown refresh; starts at 0.
    /// </summary>
    float timeRecord = 0;

    /// <summary>
    /// Deadline in server milliseconds.
    /// </summary>
    long countDownAddDefendTime = 0;
    public GameObject TipBtn;

    private PBRss pbRss = null;

    Color Red = new Color(255 / 255f, 95 / 255f, 95 / 255f);
    Color Green = new Color(160 / 255f, 255 / 255f, 131 / 255f);

    public PBRss PBRss
    {
        get
        {
            return pbRss;
        }
    }

    void OnEnable()
    {
        // In a league match the defence panel is drawn at 0.65 scale and the bubble and tip button
        // are hidden; the activeSelf checks toggle an object only when its state disagrees.
        if(Game.LeagueMatchMgr.GetJoinState())
        {
            CityDefenceValueObj.transform.localScale = Vector3.one*0.65f;
        }
        else
        {
            CityDefenceValueObj.transform.localScale = Vector3.one;
        }

        if (BubbleObj != null && BubbleObj.activeSelf == Game.LeagueMatchMgr.GetJoinState())
        {
            BubbleObj.SetActive(!Game.LeagueMatchMgr.GetJoinState());
        }

        if(TipBtn!=null && TipBtn.activeSelf == Game.LeagueMatchMgr.GetJoinState())
        {
            TipBtn.SetActive(!Game.LeagueMatchMgr.GetJoinState());
        }
    }

    void OnDisable()
    {
  
    }

    /// <summary>
    /// 更新防护值
    /// </summary>
    /// <param name="defenceValue">当前防护值</param>
    /// <param name="maxDefenceValue">最大防护值</param>
    /// <param name="state">0-未激活，1-激活，2-停止防守</param>
    /// <param name="curTime">防守奇迹获取防守值 跳转时间点</param>
    /// <param name="targetTime">奇迹防守恢复时间 跳转时间点</param>
    /// <param name="addDefenceValue">增加值</param>
    public void UpdateDefenceValue(int defenceValue, int maxDefenceValue, int state, int curTime, int targetTime, int addDefenceValue,bool IsSafe)
    {
        // With the wonder module switched off, the panel is hidden and nothing is stored.
        if(!IsUpdate())
        {
            CityDefenceValueObj.SetActive( false );
            return;
        }

        this.state = state;

        // The remaining seconds become an absolute deadline: targetTime 1000 and curTime 940 give
        // now + 60000 ms.
        countDownAddDefendTime = (targetTime - curTime) * 1000 + Game.GetServerTimeMilliseconds();

        this.addDefenceValue = addDefenceValue;

        bool isShutOff = state == 0;
        bool isDefending = state == 1;
        bool isPaused = state == 2;

        if (isShutOff)
        {
            DefenceStateLabel.text = ExlDataMgr.GetText(2000721);
        }
        else if (isDefending)
        {
            DefenceStateLabel.text = ExlDataMgr.GetText(2000709);
        }
        else if (isPaused)
        {
            DefenceStateLabel.text = ExlDataMgr.GetText(2000710);
        }

        if(pbRss!=null)
        {
            // States 6, 7 and 8 hide the panel whatever IsSafe says; otherwise, or with no record
            // yet, the panel shows only when not safe.
            if(pbRss.state == 6 || pbRss.state==7 || pbRss.state==8)
            {
                CityDefenceValueObj.SetActive( false );
            }
            else
            {
                CityDefenceValueObj.SetActive( !IsSafe );
            }
        }
        else
        {
            CityDefenceValueObj.SetActive( !IsSafe );
        }

        CountDownTimeLabel.gameObject.SetActive(!isShutOff);

        // Inactive defence shows placeholder marks and a 112-high background with no countdown;
        // the other states show value / max and a 140-high background, and refresh the countdown
        // at once.
        if (isShutOff)
        {
            DefenceValueLabel.text = string.Format("[CEE9FFFF]{0}[DBA621FF]{1}", ExlDataMgr.GetText(2000708), "？？？？");
            CityDefenceBg.height = 112;
        }
        else
        {
            DefenceValueLabel.text = string.Format("[CEE9FFFF]{0}[DBA621FF]{1}", ExlDataMgr.GetText(2000708), string.Format("{0} / {1}", defenceValue, maxDefenceValue));
            CityDefenceBg.height = 140;
            UpdateCountDownLabel();
        }

        // Fill ratio: 30 of 120 gives 0.25; a zero maximum shows a full bar.
        DefenceValueSlider.value = maxDefenceValue == 0 ? 1 : defenceValue / (float)maxDefenceValue;
    }

    /// <summary>
    /// 每帧调用 更新防御值
    /// </summary>
    public void JudgeUpdateCDLabel()
    {
        if(!IsUpdate())
        {
            return;
        }

        if (state == 0)
        {
            return;
        }

        // Refreshes roughly every UpdateRate seconds: a timer at 0 is first decremented below
        // zero, then the next call refreshes and resets it to 0.2.
        if (timeRecord < 0)
        {
            timeRecord = UpdateRate;

            UpdateCountDownLabel();
        }
        else
        {
            timeRecord -= RealTime.deltaTime;
        }
    }

    private void UpdateCountDownLabel()
    {
        //不处于防御状态不需要刷新
        if (state == 0)
        {
            return;
        }

        //合理避免小于0
        if (countDownAddDefendTime < Game.GetServerTimeMilliseconds())
        {
            return;
        }

        // The cast applies to the millisecond difference before dividing, so 61500 ms shows 61 s.
        int countDown = (int)(countDownAddDefendTime - Game.GetServerTimeMilliseconds())/1000;

        if (countDown < 0)
            countDown = 0;

        // Active defence uses text 2000724 with the time; any other non-zero state uses 2000711
        // with the time and the bonus value.
        string textA = state == 1 ? string.Format(ExlDataMgr.GetText(2000724), DateTimeExtend.ToDayHourMinuteSecondString(countDown)) :
                                    string.Format(ExlDataMgr.GetText(2000711), DateTimeExtend.ToDayHourMinuteSecondString(countDown), addDefenceValue);
        CountDownTimeLabel.text = textA;
    }

    public bool IsUpdate()
    {
        return Game.FunctionMgr.IsOpenModule(FunctionSwitchType.QiJi);
    }

    public void TipBtnClick()
    {
        // Opens the tip panel, which must be a CityDefenceTipPanel for the cast to work, and loads
        // text 2000713 into it.
        var tipWindow = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Miracle/CityDefenceTipPanel", WindowType.Window_Normal);
        (tipWindow as CityDefenceTipPanel).UpdateWonderContent(2000713);
        // 防守值点击气泡面板关闭资源详情面板
        if (World.Instance != null && World.Instance.GetWorldResInfoUI() != null)
        {
            World.Instance.GetWorldResInfoUI().CloseWorldResAndFalse();
        }
    }

    /// <summary>
    /// 矿，有信息的城池，墓碑，神迹
    /// </summary>
    public void JudgeUpdateQiPaoLabel()
    {
        if (pbRss == null)
        {
            return;
        }

        // Skips the refresh while the module is on, defence is inactive and the record is in state
        // 3.
        if(IsUpdate() && state == 0 && pbRss.state == 3 )
        {
            return;
        }

        UpdateQiPaoLabel();
    }

    private void UpdateQiPaoLabel()
    {
        // With no alliance, the countdown targets wonderNextOpenTime in seconds, after also
        // subtracting the frame's deltaTime: 5000 against 4,940,000 ms gives about 60 s, shown on
        // a second line. At zero only the base text remains.
        if (pbRss.allianceId == 0)
        {
            int nextTime = (int)(pbRss.wonderNextOpenTime - Game.GetServerTimeMilliseconds() / 1000 - RealTime.deltaTime);

            if (nextTime <= 0)
            {
                nextTime = 0;

                InitWonderBubble(MinMiracleStrctStr);
            }
            else
            {
                InitWonderBubble(MinMiracleStrctStr + "\n" + DateTimeExtend.ToDayHourMinuteSecondString(nextTime));
            }
        }
        else
        {
            if (pbRss.state == 6 || pbRss.state == 7)
            {
                // States 6 and 7 count down the same way; on reaching zero they also hide the
                // parent land object's wonder head.
                int nextTime = (int)(pbRss.wonderNextOpenTime - Game.GetServerTimeMilliseconds() / 1000 - RealTime.deltaTime);

                if (nextTime <= 0)
                {
                    nextTime = 0;
                    InitWonderBubble(MinMiracleStrctStr);

                    if(parentLandObj != null)
                    {
                        parentLandObj.HideWonderHead();
                    }
                }
                else
                {
                    InitWonderBubble(MinMiracleStrctStr + "\n" + DateTimeExtend.ToDayHourMinuteSecondString(nextTime));
                }
            }
            else if (pbRss.state == 3)//联盟主城被占领倒计时
            {
                int nextTime = 0;
                // State 3 counts down to a target that World returns in milliseconds.
                nextTime = (int)(( World.Instance.GetTargetTimeForPBRss(pbRss) - Game.GetServerTimeMilliseconds() ) / 1000);

                if (nextTime <= 0)
                {
                    nextTime = 0;
                    InitWonderBubble(MinMiracleStrctStr);
                }
                else
                {
                    InitWonderBubble(MinMiracleStrctStr + "\n" + DateTimeExtend.ToDayHourMinuteSecondString(nextTime));
                }
            }
            else if (pbRss.state == 8)
            {
                // State 8 shows only the base text, which InitWonderBubble sets to empty, and
                // empty text hides the bubble.
                InitWonderBubble(MinMiracleStrctStr);
            }
        }
    }

    /// <summary>
    /// Base bubble text set per state by InitWonderBubble; states other than 3, 6, 7 and 8 keep the
    /// previous value.
    /// </summary>
    string MinMiracleStrctStr;

    public void InitWonderBubble(PBRss res, WorldLandObj parentLandObj)
    {
        pbRss = res;
        this.parentLandObj = parentLandObj;

        // Only states 3, 6, 7 and 8 change the colour and text; 6, 7 and 8 also hide the defence
        // panel.
        if (pbRss.state == 3)
        {
            Content.color = Red;
            MinMiracleStrctStr = ExlDataMgr.GetText(2000184);
        }
        else if (pbRss.state == 8)  //用于显示神迹关闭的处于没有联盟的情况下或者是有联盟，但是联盟不满足条件
        {
            Content.color = Red;
            MinMiracleStrctStr = string.Empty;
            CityDefenceValueObj.SetActive(false);
        }
        else if (pbRss.state == 7)
        {
            Content.color = Red;
            MinMiracleStrctStr = ExlDataMgr.GetText(2000185);
            CityDefenceValueObj.SetActive(false);
        }
        else if (pbRss.state == 6)
        {
            Content.color = Green;
            MinMiracleStrctStr = ExlDataMgr.GetText(2000183);
            CityDefenceValueObj.SetActive(false);
        }

        UpdateQiPaoLabel();
    }

    public void InitWonderBubble(string text)
    {
        Content.text = text;

        // Empty text hides the bubble; any other text shows it, unless in a league match.
        if(text == string.Empty)
        {
            BubbleObj.SetActive(false);
        }     
        else
        {
            if (BubbleObj.activeSelf == Game.LeagueMatchMgr.GetJoinState())
            {
                BubbleObj.SetActive(!Game.LeagueMatchMgr.GetJoinState());
            }
        }
    }

    Vector3 targetPos;

    float m_sacle = 1000f;

    public void setPos(Vector3 goPos)
    {
        // Skips the projection when the target has not moved.
        if (targetPos == goPos)
            return;
        targetPos = goPos;
        Vector2 posit = World.Instance.WorldCamera.WorldToScreenPoint(goPos);
        // Projects the world point to the screen through the world camera and back through the UI
        // camera; the Vector2 drops the depth, so the UI point is taken at screen z 0.
        Vector3 Screen2Pos = WorldInit.Instance.UIMainParent.GetComponent<Camera>().ScreenToWorldPoint(posit);
        // Scale shrinks with distance from the world camera and is capped at 1.1: distance 2000
        // gives 0.5, while distance 800 gives 1.25, which is capped to 1.1.
        float dis = m_sacle / Vector3.Distance(goPos, World.Instance.WorldCamera.transform.position);
        gameObject.transform.position = Screen2Pos;
        gameObject.transform.localScale = Vector3.one * Mathf.Min(1.1f, dis);
    }
}
