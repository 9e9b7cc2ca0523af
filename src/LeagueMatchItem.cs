/*
 * Shows the league activity entry: a title, a countdown line that Update keeps in step with the
 * bean's state, and a confirmed-sign-up marker. The marker follows LeagueMatchMgr's confirmed
 * state and is refreshed on init and whenever either battle confirm event fires. Those handlers
 * stay subscribed only while the object is enabled. A click opens a panel chosen by the bean's
 * state and does nothing when there is no activity.
 */
using UnityEngine;
/// <summary>
/// 联赛活动
/// </summary>
public class LeagueMatchItem : MonoBehaviour
{
    bool StartCountDown;
    string stateStr;
    Color Green = new Color(155f / 255f, 1f, 124f / 255f, 1f);
    Color red = new Color(1, 83f / 255f, 83f / 255f, 1);

    public UILabel title;
    public UILabel EventTime;
    public UILabel EventName;
    public UISprite ConfirmedState;

    void OnEnable()
    {
        Singleton<Game>.Instance.S2CBattleNeedConfirmSignupEvent += BattleNeedConfirmSignupHandle;
        Singleton<Game>.Instance.S2CBattleConfirmEvent += BattleConfirmHandle;
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.S2CBattleNeedConfirmSignupEvent -= BattleNeedConfirmSignupHandle;
        Singleton<Game>.Instance.S2CBattleConfirmEvent -= BattleConfirmHandle;
    }

    void BattleConfirmHandle(net_pb.PBInt pbdata)
    {
        if (ConfirmedState != null)
        {
            ConfirmedState.gameObject.SetActive(Game.LeagueMatchMgr.GetConfirmedState());
        }
    }

    void BattleNeedConfirmSignupHandle(net_pb.PBInt pbdata)
    {
        if (ConfirmedState != null)
        {
            ConfirmedState.gameObject.SetActive(Game.LeagueMatchMgr.GetConfirmedState());
        }
    }

    public void InitLeagueMatch()
    {
        // The handler ignores its argument, so calling it with null sets the marker immediately.
        BattleNeedConfirmSignupHandle(null);
        title.text = ExlDataMgr.GetText(2000876);// "联赛活动";
        EventName.text = ExlDataMgr.GetText(2000876);//"联赛活动";
        // EventTime starts with a state label; unless there is no activity, Update replaces it
        // with countdown text on the next frame.
        EventTime.text = GetStateText((int)Game.LeagueMatchMgr.GetBean().GetState());
    }

    void OnClick()
    {
        if (Game.LeagueMatchMgr.GetBean().GetState() == LeagueMatchState.NoActivity)
        {
            return;
        }
        if (Game.LeagueMatchMgr.GetBean().GetState() == LeagueMatchState.WaitForSighUp)
        {
            ReadyLeaguePanel readrLeagueUi = (ReadyLeaguePanel)WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/LeagueMatch/ReadyLeaguePanel", WindowsOpenType.WINDOW_RIGHT);
            if (readrLeagueUi != null)
            {
                readrLeagueUi.Init();
            }
        }
        else if (Game.LeagueMatchMgr.GetBean().GetState() == LeagueMatchState.EndShow)
        {
            RankingPromotionPanel su = (RankingPromotionPanel)WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/LeagueMatch/RankingPromotionPanel", WindowsOpenType.WINDOW_RIGHT);
            su.Init();
        }
        else if (Game.LeagueMatchMgr.GetBean().GetState() == LeagueMatchState.RaceCourse)
        {
            StormReadyTime su = (StormReadyTime)WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Storm/StormReadyTime",0,0);
        }
        else
        {
            // Any state not handled above opens the main league panel.
            LeagueMatchPanel leaguePanel = (LeagueMatchPanel)WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/LeagueMatch/LeagueMatchPanel", WindowsOpenType.WINDOW_RIGHT);
            if (leaguePanel != null)
            {
                leaguePanel.Init();
            }
        }
    }

    void Update()
    {
        if (Game.LeagueMatchMgr.GetBean().GetState() == LeagueMatchState.NoActivity)
        {
            return;
        }

        // GetCDText is evaluated again for the assignment. For states 1 to 3 each evaluation calls
        // a countdown getter, which may recompute the state or reload the bean once its boundary
        // passes.
        if (EventTime.text != GetCDText((int)Game.LeagueMatchMgr.GetBean().GetState()))
        {
            EventTime.text = GetCDText((int)Game.LeagueMatchMgr.GetBean().GetState());
        }
    }

    /// <summary>
    /// Maps the state's int value to a label. Values 0 and 3 share one text, and values above 3
    /// fall to the default.
    /// </summary>
    public string GetStateText(int state)
    {
        switch (state)
        {
            case 0:
                return ExlDataMgr.GetText(2000985);//"无活动";
            case 1:
                return ExlDataMgr.GetText(2000877);//"联赛报名中";
            case 2:
                return ExlDataMgr.GetText(2000984);//"联赛预告";
            case 3:
                return ExlDataMgr.GetText(2000985);//"无活动";
            default:
                return ExlDataMgr.GetText(2000647);//"活动已结束";
        }
    }

    /// <summary>
    /// States 1 to 3 prefix a countdown formatted as days, hours, minutes and seconds. State 5
    /// formats the remaining display time, converted from milliseconds to seconds, into its text.
    /// State 6 returns an empty string, and other values fall to the default text.
    /// </summary>
    public string GetCDText(int state)
    {
        switch (state)
        {
            case 1:
                return string.Format("{0}{1}", ExlDataMgr.GetText(2000983), DateTimeExtend.ToDayHourMinuteSecondString(Game.LeagueMatchMgr.GetBean().GetSignCD()));//"剩余报名时间:";
            case 2:
                return string.Format("{0}{1}", ExlDataMgr.GetText(2000986), DateTimeExtend.ToDayHourMinuteSecondString(Game.LeagueMatchMgr.GetBean().GetActivityCD()));//"赛前倒计时:";
            case 3:
                return string.Format("{0}{1}", ExlDataMgr.GetText(2000987), DateTimeExtend.ToDayHourMinuteSecondString(Game.LeagueMatchMgr.GetBean().GetNextCD()));//"下次比赛:";
            case 5:
                long cd = (Game.LeagueMatchMgr.GetBean().GetShowEndTime() - Game.GetServerTimeMilliseconds());
                return string.Format(ExlDataMgr.GetText(2001180), DateTimeExtend.ToDayHourMinuteSecondString((int)(cd / 1000)));
            case 6://无需显示倒计时
                return string.Format(string.Empty);

            default:
                return ExlDataMgr.GetText(2000647);//"活动已结束";
        }
    }
}
