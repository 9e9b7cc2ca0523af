/*
 * Drives one row that counts down a single queue's remaining time on a slider and a label, with
 * delete and speed-up actions. QueueTimeStudyInfo or QueueTimeInit loads the queue by type and
 * starts the countdown. Update then lowers the local remaining time every frame, reports expiry to
 * the server and hides the row, and every three seconds switches the name label between the slot
 * type text and the formatted detail text. Update and finish events, subscribed while the row is
 * enabled, reload or hide the row when they concern its queue.
 */
using UnityEngine;
using net_pb;

public class QueueTimeStudyList : MonoBehaviour
{
    private int type;
    private int index;
    private PBStrings args;
    private int IsHelp;

    public GameObject deleteBtn;
    public UISlider queueSlider;
    public UILabel labName;
    public UILabel timeLab;

    public UISprite sliderBack;
    public UISprite sliderForeg;
    public UISprite sliderThumb;

    public UILabel timeListBtnLab;
    public UISprite timeListBtnSpr;
    public UIButton timeListBtn;

    /// <summary>
    /// Seconds until the next name-label switch in Update.
    /// </summary>
    private float TICKT_TIME = 3;
    /// <summary>
    /// Set from the first init call and kept afterwards; event reloads and the delete and forging
    /// checks use it.
    /// </summary>
    private QueueTimeType StudyTimeType = QueueTimeType.QUEUE_NULL;

    private PBQueueTimeInfo TimeInfo = new PBQueueTimeInfo();
    private bool bol;

    /// <summary>
    /// AllTime is the full duration (finalTime minus beginTime) and d_delta the remaining seconds,
    /// counted down locally by frame time; changebol picks which text the next switch shows.
    /// </summary>
    private int AllTime;
    private int QueueTState;
    private double d_delta;
    private bool changebol;

    private void OnEnable()
    {
        Game.Instance.QueueTimeUpdate += QueueListUpdate;
        Game.Instance.QueueTimeFinish += QueueTimeFinish;
    }

    private void OnDisable()
    {
        Game.Instance.QueueTimeUpdate -= QueueListUpdate;
        Game.Instance.QueueTimeFinish -= QueueTimeFinish;
    }

    void SetFalse()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Only the type is compared, so a finish of any queue of this type hides the row.
    /// </summary>
    void QueueTimeFinish(QueueTimeType qType)
    {
        if ((int)qType == type)
        {
            SetFalse();
        }
    }

    void QueueListUpdate(PBQueueTimeInfo qInfo)
    {
        // Reloads only for this row's type and index, using the stored type and not the event's.
        if (qInfo.type == type && qInfo.index == index)
        {
            QueueTimeInit(StudyTimeType);
        }
    }

    private void ClickDeleteQueueTimeBtn()
    {
        // These four queue types ask for confirmation, and only an accepted confirmation sends the
        // delete; other types delete at once.
        if (StudyTimeType == QueueTimeType.QUEUE_FORGING || StudyTimeType == QueueTimeType.QUEUE_BBSHIP
            || StudyTimeType == QueueTimeType.QUEUE_SCIENCE || StudyTimeType == QueueTimeType.QUEUE_CITYDEFENSE)
        {
            MessageCase Case = new MessageCase();
            Case.Show(ExlDataMgr.GetText(1579), WorldUIMain.Instance.CenterCityUI, Queuetimeover, null, null, null, string.Empty);
        }
        else
        {
            GameSendMsg.C2SQueueTimeDelete(TimeInfo);
        }

    }


    void Queuetimeover(object obj)
    {
        GameSendMsg.C2SQueueTimeDelete(TimeInfo);
    }

    private void ClickQueueSpeedUp()
    {
        // With state HAVE the speed-up window opens for this queue; otherwise the state value
        // itself is sent as the request kind, after an alliance message for NEED_ALLSTANCES. If
        // the window cannot open, the guide step is skipped.
        if (QueueTState == (int)ItemState.HAVE)
        {
            ComponentBase obj = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/QueueTimePrefab/QueueTimeSpeedUp");
            if (obj == null)
            {
                return;
            }
            QueueTimeSpeedUp ThisUI = (QueueTimeSpeedUp)obj;
            ThisUI.InitQueueSpeedUp(type, index);
        }
        else
        {
            if (QueueTState == (int)ItemState.NEED_ALLSTANCES)
            {
                Singleton<MessageTotalMgr>.Instance.PushMessage((int)MessageDefine.ALLIANCESHAVEASK, false);
            }

            if (TimeInfo.args != null && TimeInfo.type == 1)
            {
                GameSendMsg.C2SQueueTimeSpeedUp(QueueTState, type, index, 0, TimeInfo.args.values[0], 1);
            }
            else
            {
                GameSendMsg.C2SQueueTimeSpeedUp(QueueTState, type, index, 0, "0", 1);
            }
        }
        Game.C2CGuide();

    }

    public void QueueTimeStudyInfo(QueueTimeType queueType)
    {
        if (queueType == QueueTimeType.QUEUE_FORGING
            || queueType == QueueTimeType.QUEUE_BBSHIP
            || queueType == QueueTimeType.QUEUE_SCIENCE
             || queueType == QueueTimeType.QUEUE_CITYDEFENSE)
        {
            if (deleteBtn != null)
                deleteBtn.SetActive(true);
        }

        // A missing queue hides the row and leaves the countdown stopped.
        PBQueueTimeInfo TimeInfo = Game.QueTimeMgr.GetQueueTimeInfo(queueType) as PBQueueTimeInfo;
        if (TimeInfo == null)
        {
            SetFalse();
            return;
        }

        if (StudyTimeType == QueueTimeType.QUEUE_NULL)
        {
            StudyTimeType = queueType;
        }

        this.TimeInfo = TimeInfo;
        type = TimeInfo.type;
        index = TimeInfo.index;
        args = TimeInfo.args;
        IsHelp = TimeInfo.is_helped;
        // Example: endTime 1300 and server time 1000 give 300 s remaining; with a duration of 600
        // the slider starts at 0.5.
        long nowTime = Game.GetServerTimeMilliseconds() / 1000;
        d_delta = (float)(TimeInfo.endTime - nowTime);
        AllTime = TimeInfo.finalTime - TimeInfo.beginTime;

        // Unlike QueueTimeInit, this also sets the button label text for the help or normal state.
        QueueTimeStateInit();
        bol = true;
    }

    public void QueueTimeInit(QueueTimeType queueType)
    {
        if (queueType == QueueTimeType.QUEUE_FORGING
            || queueType == QueueTimeType.QUEUE_BBSHIP
            || queueType == QueueTimeType.QUEUE_SCIENCE
             || queueType == QueueTimeType.QUEUE_CITYDEFENSE)
        {
            if (deleteBtn != null)
                deleteBtn.SetActive(true);
        }

        PBQueueTimeInfo TimeInfo = Game.QueTimeMgr.GetQueueTimeInfo(queueType) as PBQueueTimeInfo;
        if (TimeInfo == null)
        {
            GameDebug.Log(" 没有这类型的事件队列 " + queueType);
            SetFalse();
            return;
        }

        if (StudyTimeType == QueueTimeType.QUEUE_NULL)
        {
            StudyTimeType = queueType;
        }

        this.TimeInfo = TimeInfo;
        type = TimeInfo.type;
        index = TimeInfo.index;
        args = TimeInfo.args;
        IsHelp = TimeInfo.is_helped;
        long nowTime = Game.GetServerTimeMilliseconds() / 1000;
        d_delta = (float)(TimeInfo.endTime - nowTime);
        AllTime = TimeInfo.finalTime - TimeInfo.beginTime;

        // Sets only the name and state and leaves the button label as it is.
        QueueTimeStateInit2();
        bol = true;
    }

    private void QueueTimeStateInit2()
    {
        labName.text = ExlField_SlotsType.GetSlotsShowType(type);
        int temp = ExlField_SlotsType.GetSlotsSupportHelp(type);
        // The state is NEED_ALLSTANCES only when the slot type supports help (value 1), the queue
        // has not been helped, and the alliance state is true; otherwise it is HAVE.
        QueueTState = (temp == 1 && IsHelp == 0 && Game.AlliancesMgr.AllianceState)
            ? (int)ItemState.NEED_ALLSTANCES : (int)ItemState.HAVE;
    }

    private void InitShowInfo()
    {
        string Str = ExlField_SlotsType.GetSlotsShowInfo(type);

        // Forging queues with at least three values show only the third one; other queues fill the
        // format string with all values, and no values shows the raw text.
        if (args != null && args.values.Count != 0)
        {
            if (StudyTimeType == QueueTimeType.QUEUE_FORGING)
            {
                if (args.values.Count >= 3)
                {
                    labName.text = string.Format(Str, args.values[2]);
                }
                else
                {
                    labName.text = string.Format(Str, args.values.ToArray());
                }
            }
            else
            {
                labName.text = string.Format(Str, args.values.ToArray());
            }
        }
        else
        {
            labName.text = Str;
        }
    }


    void QueueTimeStateInit()
    {
        labName.text = ExlField_SlotsType.GetSlotsShowType(type);

        int temp = ExlField_SlotsType.GetSlotsSupportHelp(type);
        if (temp == 1 && IsHelp == 0 && Game.AlliancesMgr.AllianceState)
        {
            QueueTState = (int)ItemState.NEED_ALLSTANCES;
            timeListBtnLab.gameObject.SetActive(true);
            timeListBtnLab.text = ExlDataMgr.GetText(4200);
        }
        else
        {
            QueueTState = (int)ItemState.HAVE;
            // The button label takes one text in both states; only the help state also shows the
            // label game object.
            timeListBtnLab.text = timeListBtnLab.text = timeListBtnLab.text = ExlDataMgr.GetText(6035);
            timeListBtnLab.color = new Color(1, 1, 1, 1);
        }
    }

    void Update()
    {
        if (bol)
        {
            // Example: with AllTime 600 and 150 s left, the slider shows (600-150)/600 = 0.75.
            timeLab.text = DateTimeExtend.ToSmartTimeFormatString((int)d_delta);
            d_delta -= RealTime.deltaTime;
            double LeaveTime = (AllTime - d_delta);
            queueSlider.value = (float)(LeaveTime / AllTime);

            if (d_delta <= 0)
            {
                // Setting d_delta to 0.1 and clearing bol means the expiry message is sent once
                // before the row hides.
                d_delta = 0.1;
                bol = false;
                if (TimeInfo.type == 1 && TimeInfo.args != null)
                {
                    GameSendMsg.C2SQueueTimeOver(type, index, System.DateTime.UtcNow.Ticks, TimeInfo.args.values[0]);
                }
                else
                {
                    GameSendMsg.C2SQueueTimeOver(type, index, System.DateTime.UtcNow.Ticks, "0");
                }
                SetFalse();
            }

            // Every three seconds the name label switches between detail text (InitShowInfo) and
            // slot type text (QueueTimeStateInit2), which also refreshes the help state.
            TICKT_TIME -= RealTime.deltaTime;
            if (TICKT_TIME <= 0)
            {
                if (changebol == true)
                {
                    InitShowInfo();
                    TICKT_TIME = 3f;
                    changebol = false;
                }
                else
                {
                    QueueTimeStateInit2();
                    TICKT_TIME = 3f;
                    changebol = true;
                }
            }
        }
    }
}
