/*
 * Places a label over a world-map point and keeps two readouts on it: a defence panel (value,
 * state and a countdown to the next defence gain) and a bubble text with its own countdown taken
 * from a PBRss record. UpdateDefenceValue stores the defence state and an absolute deadline on the
 * server clock. Update then refreshes the countdown every 0.2 seconds of real time and the bubble
 * every frame. The bubble stays idle until InitWonderInfo supplies a record and picks its text.
 * While enabled, a language change reloads that text from its stored id.
 */
using UnityEngine;
using net_pb;

public class WorldQiJi : MonoBehaviour
{
    /// <summary>
    /// Seconds of real time between countdown label refreshes.
    /// </summary>
    static readonly float UpdateRate = 0.2f;
    public UILabel QiPao;
    public GameObject CityDefenceValueObj;
    public UILabel DefenceValueLabel;
    public UILabel DefenceStateLabel;
    public UILabel CountDownTimeLabel;
    public UISlider DefenceValueSlider;
    public UISprite CityDefenceBg;
    /// <summary>
    /// Defence state from UpdateDefenceValue: 0 lost, 1 original, 2 growing. It defaults to 0, so
    /// the countdown does nothing before the first UpdateDefenceValue call.
    /// </summary>
    private int state{get;set;}
    private int curTime;
    private int targetTime;
    private int addDefenceValue;
    /// <summary>
    /// Starts at 0, which is not below zero, so the first refresh comes one frame later, after the
    /// first decrement.
    /// </summary>
    private float timeRecord = 0.0f;
    private long countDownAddDefendTime;
    private string qipaoText;
    private int qiPaoTextId;
    private float InTime = 0;
    public GameObject TipBtn;

    PBRss pbRss;
    public PBRss PBRss
    {
        get { return pbRss; }
    }

    World parentWorld;
    private Vector3 targetPos;
    private int AllLeftTime = 10;
    private float LeftTime = 10;
    Color orginColor = new Color(0.019607844f, 0.14117648f, 0.21568628f);
    /// <summary>
    /// Camera distance at which the label reaches full size; at distance 2000 the scale is 1000 /
    /// 2000 = 0.5.
    /// </summary>
    float m_sacle = 1000f;

    void Start()
    {

    }
    void OnEnable()
    {
        Singleton<Game>.Instance.ChangeLanguageEvt += RefrushQiPaoText;
        if (QiPao != null)
        {
            // The bubble shows only when not joined to a league match; it is toggled only when its
            // active flag disagrees with that rule.
            if (QiPao.gameObject.activeSelf == Game.LeagueMatchMgr.GetJoinState())
            {
                QiPao.gameObject.SetActive(!Game.LeagueMatchMgr.GetJoinState());
            }
        }
        if (TipBtn != null)
        {
            if (TipBtn.activeSelf == Game.LeagueMatchMgr.GetJoinState())
            {
                TipBtn.SetActive(!Game.LeagueMatchMgr.GetJoinState());
            }
        }
    }
    void OnDisable()
    {
        // Pairs with the subscription in OnEnable so a disabled label gets no language events.
        Singleton<Game>.Instance.ChangeLanguageEvt -= RefrushQiPaoText;
    }
    void Update()
    {
        JudgeUpdateCDLabel();
        JudgeUpdateQiPaoLabel();
    }

    public void setPos(Vector3 v3)
    {
        // Position and scale are recomputed only when the target point changes.
        if (targetPos == v3)
            return;
        targetPos = v3;
        // Projects the world point to the screen with the world camera, then back into the UI
        // camera's space at depth 0.
        Vector2 p2 = World.Instance.WorldCamera.WorldToScreenPoint(v3);
        Vector3 p3 = WorldInit.Instance.UIMainParent.GetComponent<Camera>().ScreenToWorldPoint(new Vector3(p2.x, p2.y, 0));
        float scale = m_sacle / Vector3.Distance(targetPos, World.Instance.WorldCamera.transform.position);
        gameObject.transform.position = p3;
        // Clamped to 1 so the label shrinks with distance but never grows past its normal size.
        gameObject.transform.localScale = Vector3.one * Mathf.Min(1.0f, scale);
    }

    public void UpdateDefenceValue(int defenceValue, int maxDefenceValue, int state,int curTime, int targetTime,
    int addDefenceValue, bool IsSafe)
    {
        if (!IsUpdate())
        {
            CityDefenceValueObj.SetActive(false);
            return;
        }
        this.state = state;
        // The time arguments are seconds; their difference becomes an absolute deadline in server
        // milliseconds, e.g. target 500 and current 440 give now + 60000.
        countDownAddDefendTime = (targetTime - curTime) * 1000 + Game.GetServerTimeMilliseconds();
        this.addDefenceValue = addDefenceValue;
        bool isLost = state == 0;
        bool isOriginalState = state == 1;
        bool isGrowing = state == 2;
        if (isLost)
        {
            DefenceStateLabel.text = ExlDataMgr.GetText(2000721);
        }
        else if (isOriginalState)
        {
            DefenceStateLabel.text = ExlDataMgr.GetText(2000709);
        }
        else if (isGrowing)
        {
            DefenceStateLabel.text = ExlDataMgr.GetText(2000710);
        }
        // IsSafe only hides the panel; its labels and slider are still updated.
        CityDefenceValueObj.SetActive(!IsSafe);
        CountDownTimeLabel.gameObject.SetActive(!isLost);
        if (isLost)
        {

            DefenceValueLabel.text = string.Format("[CEE9FFFF]{0}[DBA621FF]{1}", ExlDataMgr.GetText(2000708), "？？？？");
            // The background is shorter when the countdown row is hidden.
            CityDefenceBg.height = 112;
        }
        else
        {
            DefenceValueLabel.text = string.Format("[CEE9FFFF]{0}[DBA621FF]{1}", ExlDataMgr.GetText(2000708), string.Format("{0} / {1}", defenceValue, maxDefenceValue));
            CityDefenceBg.height = 140;
            UpdateCountDownLabel();
        }
        // A zero maximum fills the slider instead of dividing by zero; otherwise 300 / 1200 gives
        // 0.25.
        DefenceValueSlider.value = maxDefenceValue == 0 ? 1 : defenceValue / (float)maxDefenceValue;
    }

    public void JudgeUpdateCDLabel()
    {
        if (!IsUpdate())
        {
            return;
        }
        if (state == 0)
        {
            return;
        }
        // Counts RealTime.deltaTime down and refreshes once it drops below zero, then resets to
        // UpdateRate.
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
        if (state == 0)
        {
            return;
        }
        // Once the deadline passes, the label keeps its last text.
        if (countDownAddDefendTime < Game.GetServerTimeMilliseconds())
        {
            return;
        }
        // Whole seconds left, truncated: 61500 ms gives 61.
        int time = (int)(countDownAddDefendTime - Game.GetServerTimeMilliseconds()) / 1000;
        time = time < 0 ? 0 : time;
        // State 1 formats the time alone; any other nonzero state also passes addDefenceValue into
        // its text.
        string countDownTimeStr = state == 1
            ? string.Format(ExlDataMgr.GetText(2000724), time.ToDayHourMinuteSecondString())
        : string.Format(ExlDataMgr.GetText(2000711), time.ToDayHourMinuteSecondString(), addDefenceValue);
        CountDownTimeLabel.text = countDownTimeStr;
    }

    /// <summary>
    /// Both defence updates do nothing while the QiJi module is closed or FunctionMgr is null.
    /// </summary>
    public bool IsUpdate()
    {
        return Game.FunctionMgr != null && Game.FunctionMgr.IsOpenModule(FunctionSwitchType.QiJi);
    }

    public void TipBtnClick()
    {
        ComponentBase go = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Miracle/CityDefenceTipPanel", 0);
        ((CityDefenceTipPanel)go).UpdateWonderContent(2000712);
        // After the tip panel opens, the WorldMiralceUI is hidden if one exists.
        if (WorldMiralceUI.Single != null)
        {
            WorldMiralceUI.Single.gameObject.SetActive(false);
        }

    }

    public void InitWonderInfo(PBRss miracleWorld, World parentWorld)
    {
        // A null record hides the bubble and leaves any earlier record in place.
        if (miracleWorld == null)
        {
            QiPao.gameObject.SetActive(false);
            return;
        }
        this.pbRss = miracleWorld;
        this.parentWorld = parentWorld;
        if (QiPao.gameObject.activeSelf == Game.LeagueMatchMgr.GetJoinState())
        {
            QiPao.gameObject.SetActive(!Game.LeagueMatchMgr.GetJoinState());
        }
        // State 3 is red, and its text depends on whether an alliance owns it. State 6 is green.
        // Other states keep the previous text and colour.
        if (pbRss.state == 3)
        {
            QiPao.color = MiracleMgr.redColor;
            if (pbRss.allianceId == 0)
            {
                qipaoText = ExlDataMgr.GetText(7018);
                qiPaoTextId = 7018;
            }
            else
            {
                qipaoText = ExlDataMgr.GetText(7019);
                qiPaoTextId = 7019;
            }

        }
        else if (pbRss.state == 6)
        {
            QiPao.color = MiracleMgr.greenColor;
            qipaoText = ExlDataMgr.GetText(7020);
            qiPaoTextId = 7020;
        }
        UpdateQiPaoLabel();
    }

    public void JudgeUpdateQiPaoLabel()
    {
        if (pbRss == null)
        {
            return;
        }

        // Skips the refresh when the module is open, the defence state is neither 1 nor 2, and the
        // record state is 3.
        if (IsUpdate() && state != 1 && state != 2 && pbRss.state == 3)
            return;

        UpdateQiPaoLabel();
    }

    private void UpdateQiPaoLabel()
    {

        // The unowned branch comes first, so an unowned record in state 3 shows the next-open
        // countdown, not the target-time one.
        if (pbRss.allianceId == 0)
        {
            // wonderNextOpenTime is compared in seconds: the server milliseconds are divided by
            // 1000, then the frame time is subtracted. For example, 1000 - 940 - 0.016 gives
            // 59.98, which truncates to 59.
            int curTime = (int)(pbRss.wonderNextOpenTime - Game.GetServerTimeMilliseconds() / 1000 - RealTime.deltaTime);
            if (curTime <= 0)
            {
                curTime = 0;
                QiPao.text = qipaoText;
            }
            else
            {
                QiPao.text = qipaoText + "\n" + curTime.ToDayHourMinuteSecondString();
            }
        }
        else if (pbRss.state == 6)
        {
            int curTime = (int)(pbRss.wonderNextOpenTime - Game.GetServerTimeMilliseconds() / 1000 - RealTime.deltaTime);
            if (curTime <= 0)
            {
                curTime = 0;
                QiPao.text = qipaoText;
            }
            else
            {
                QiPao.text = qipaoText + "\n" + curTime.ToDayHourMinuteSecondString();
            }
        }
        else if (pbRss.state == 3)
        {
            int time = 0;
            // Owned records in state 3 count down to World's target time, in milliseconds,
            // converted to seconds.
            time = (int)((World.Instance.GetTargetTimeForPBRss(pbRss) - Game.GetServerTimeMilliseconds()) / 1000);
            if (time <= 0)
            {
                time = 0;
                QiPao.text = qipaoText;
            }
            else
            {
                QiPao.text = qipaoText + "\n" + time.ToDayHourMinuteSecondString();
            }
        }
    }

    void RefrushQiPaoText()
    {
        // Id 0 means no text has been chosen yet, so there is nothing to reload.
        if (qiPaoTextId != 0)
        {
            qipaoText = ExlDataMgr.GetText(qiPaoTextId);
        }
    }
}
