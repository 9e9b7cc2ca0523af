/*
 * Drives one row of a timed-queue panel. QueueTimeInfo or QuestQueueTimeInfo picks a
 * QueueTimeType, and InitQueueTimeList fetches the matching PBQueueTimeInfo from Game.QueTimeMgr,
 * caches its type, index, args and remaining seconds, and sets bol so Update starts counting down.
 * Each frame Update decrements d_delta, fills the slider and re-evaluates the button mode through
 * QueueTimeStateInit. Every three real seconds it switches the name label between the slot type
 * text and the formatted detail text. When the countdown reaches zero it sends C2SQueueTimeOver
 * once, while Game events re-fetch the entry on server updates and reload the VIP free-time
 * threshold that decides the button mode.
 */
using System;
using UnityEngine;


public class QueueTimeList : MonoBehaviour
{
    [HideInInspector]
    public int type;
    [HideInInspector]
    public int index;
    public UISprite sliderForeg;
    public UITexture Ditu;
    public UISlider queueSlider;
    public UILabel labName;
    public UILabel timeLab;
    public UISprite TouMingDiSpr;
    public UITexture sprIcon;
    public UISprite sprIconBg;
    public UIButton timeListBtn;
    public UILabel timeListBtnLab;
    public UISprite timeListBtnSpr;

    /// <summary>
    /// Real seconds left before the name label switches between type text and detail text; it is
    /// reset to 3 after each switch.
    /// </summary>
    float TICKT_TIME = 3f;

    bool Iconbol = true;
    

    #region private---
    //队列信息

    private net_pb.PBQueueTimeInfo TimeInfo;
    private net_pb.PBStrings args;
   
    /// <summary>
    /// Seconds under which a type 1 queue counts as finishable for free; it is overwritten from the
    /// VIP limit on enable and on each VIP event.
    /// </summary>
    private int FreeTime = 30;

    /// <summary>
    /// Button mode set by QueueTimeStateInit: 1 opens the speed-up window, 2 and 3 send a speed-up
    /// request directly, and it stays 0 until first evaluated.
    /// </summary>
    public int QState
    {
        get
        {
            return QueueTState;
        }
    }
    
    public QueueTimeType QType
    {
        get
        {
            return QTimeType;
        }
    }

    /// <summary>
    /// 加速
    /// </summary>
    int _ags = 0;

    /// <summary>
    /// Copied from is_helped; any nonzero value keeps mode 3 from being chosen.
    /// </summary>
    int IsHelp = 0;

    //状况
    bool bol = false;
    /// <summary>
    /// 计时计时状态
    /// </summary>
    int QueueTState = 0;
    /// <summary>
    /// Slider denominator, finalTime minus beginTime; for example, beginTime 100 and finalTime 160
    /// give 60.
    /// </summary>
    int AllTime = 10;

    /// <summary>
    /// Remaining seconds, kept as a double so Update can subtract fractional frame deltas.
    /// </summary>
    double d_delta;
    /// <summary>
    /// Picks the text for the next three-second tick: true shows the detail text, false the type
    /// text.
    /// </summary>
    bool changebol;

    QueueTimeType QTimeType = QueueTimeType.QUEUE_NULL;

    /// <summary>
    /// VIP免费时间
    /// </summary>
    bool ifRefreshFreeTime = false;

    #endregion

    #region unity--生命周期

    void Awake()
    {
       

    }

    // Use this for initialization
    void Start()
    {
    }

    #endregion

    /// <summary>
    /// OnEnable subscribes five handlers and OnDisable removes the same five, so the two must stay
    /// paired to avoid double subscriptions.
    /// </summary>
    void OnEnable()
    {
        queueSlider.value = 0;
        // Lets Update re-run QueueTimeStateInit once, when the remaining time first drops under
        // FreeTime after this enable.
        ifRefreshFreeTime = true;
		FreeTime = Game.VIPMgr.GetVIPLimit(VIPEnum.FREE_TIME);

       sliderForeg.spriteName = "TY_jindutiao3";
        ifRefreshFreeTime = true;

        

        //监听队列时间更新
        Singleton<Game>.Instance.QueueTimeUpdate += QueueListUpdate;
        Singleton<Game>.Instance.QueueTimeFinish += QueueTimeFinish;

		Singleton<Game>.Instance.VIPLevel += QueueFreeTime;

		Singleton<Game>.Instance.VIPTime += QueueFreeTime;

        Singleton<Game>.Instance.UpdateQueuetime += QueueTimeStateInit;


		QueueFreeTime ();

    }

    void OnDisable()
    {
        Singleton<Game>.Instance.QueueTimeUpdate -= QueueListUpdate;
		Singleton<Game>.Instance.VIPLevel -= QueueFreeTime;
        Singleton<Game>.Instance.QueueTimeFinish -= QueueTimeFinish;
		Singleton<Game>.Instance.VIPTime -= QueueFreeTime;
        Singleton<Game>.Instance.UpdateQueuetime -= QueueTimeStateInit;
    }

	void QueueFreeTime()
	{
		
		FreeTime = Game.VIPMgr.GetVIPLimit (VIPEnum.FREE_TIME);
	}

    void QueueTimeFinish(QueueTimeType qType)
    {
        if (type == (int)qType)
        {
        }
    }

    /// <summary>
    /// Reacts only when both type and index match this row, then re-fetches the entry.
    /// </summary>
    void QueueListUpdate(net_pb.PBQueueTimeInfo qInfo)
    {
        if (type == qInfo.type && index == qInfo.index)
        {
            InitQueueTimeList();
        }
    }

    /// <summary>
    /// Acts by QueueTState: 1 opens the speed-up window and hides the queue panel, 3 pushes message
    /// 71 and then sends a request, and any other value only sends the request.
    /// </summary>
    void ClickQueueSpeedUp()
    {
        if (QueueTState == 1)
        {
            ComponentBase com = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/QueueTimePrefab/QueueTimeSpeedUp", 0, 0);

            if (com == null) { return; }
            QueueTimeSpeedUp QSP = (QueueTimeSpeedUp)com;
            if (type == 1)
            {
                // For type 1 the fourth arg is parsed as the acceleration value, so args.values
                // must hold at least four numeric entries here.
                _ags =System.Int32.Parse( args.values[3]);
                QSP.InitQueueSpeedUp(type, index, System.Int32.Parse(args.values[3]));
            }
            else
            {
                QSP.InitQueueSpeedUp(type, index, -1);
            }
            

            if (QueueTimeUI.Instance != null)
            {
                QueueTimeUI.Instance.Panel.gameObject.SetActive(false);
            }

           
        }
        else if (QueueTState == 3)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(71, false);
            // Type 1 entries with args pass their first arg as the last parameter; all others pass
            // the string "0".
            if (TimeInfo.args != null && TimeInfo.type == 1)
            {
                GameSendMsg.C2SQueueTimeSpeedUp(QueueTState, type, index, 0, TimeInfo.args.values[0]);
            }
            else
            {
                GameSendMsg.C2SQueueTimeSpeedUp(QueueTState, type, index, 0, "0");
            }
        }
		else
		{
			//发送加速状态
			if (TimeInfo.args !=null && TimeInfo.type ==1)
			{
                GameSendMsg.C2SQueueTimeSpeedUp(QueueTState, type, index, 0, TimeInfo.args.values[0]);
			}
			else
			{
                GameSendMsg.C2SQueueTimeSpeedUp(QueueTState, type, index, 0, "0");
			}
			
		}
        
    }

    /// <summary>
    /// 任务队列
    /// </summary>
    public void QuestQueueTimeInfo(QueueTimeType queueType)
    {
        // Hides the icon, background, button and transparent base, tints and moves the name label,
        // then loads the entry.
        QTimeType = queueType;
        Ditu.gameObject.SetActive(false);
        Iconbol = false;
        sprIcon.gameObject.SetActive(false);
        Ditu.gameObject.SetActive(false);
        sprIconBg.gameObject.SetActive(false);
        timeListBtn.gameObject.SetActive(false);
        TouMingDiSpr.gameObject.SetActive(false);

        labName.color = new Color(215f / 255f, 244f / 255f, 212f / 255f);
        labName.transform.localPosition = new Vector3(labName.transform.localPosition.x,8,0);

        InitQueueTimeList();
    }

    public void QueueTimeInfo(QueueTimeType queueType, bool sprIconStatebol = true, bool BtnStatebol = true , int backWidth = 0, int foregWidth = 0 ,int _agss = -1)
    {
        // _agss only reaches the manager lookup for building and science queues; its default is
        // -1.
        _ags = _agss;
        QTimeType = queueType;
        // Names the button after the queue type's integer value, so a value of 3 gives
        // "queueTime3".
        timeListBtn.name = "queueTime" + (int)queueType;

        // Stops the countdown while reloading; bol is set again only if an entry is found.
        bol = false;

        Iconbol = sprIconStatebol;
        if (!Iconbol)
        {
            sprIcon.gameObject.SetActive(false);
            sprIconBg.gameObject.SetActive(false);
            Ditu.gameObject.SetActive(false);
           
        }
        if (!BtnStatebol)
        {
            timeListBtn.gameObject.SetActive(false);
            
        }
        InitQueueTimeList();

        GUIDebugger.AddDebugString("初始化时间队列");
    }

    /// <summary>
    /// 初始化时间队列
    /// </summary>
    private void InitQueueTimeList()
    {

        
        net_pb.PBQueueTimeInfo pbQueue = null;

        // Building and science queues are looked up with the extra _ags key, and every other type
        // by its type alone.
        if (QTimeType == QueueTimeType.QUEUE_BUILDING)
        {
            pbQueue = Game.QueTimeMgr.GetQueueTimeInfo(QTimeType, _ags);
        }
        else if (QTimeType == QueueTimeType.QUEUE_SCIENCE)
        {
            pbQueue = Game.QueTimeMgr.GetQueueTimeInfo(QTimeType, _ags);
        }
       
       
        else
        {
            pbQueue = Game.QueTimeMgr.GetQueueTimeInfo(QTimeType);
        }

        // With no entry the row unwinds the Panel parent and deactivates itself, which also stops
        // Update from running.
        if (pbQueue == null)
        {
            StopShowGuidePanel();
            this.gameObject.SetActive(false);
            return;
        }

        type = pbQueue.type;
        TimeInfo = pbQueue; 
        index = pbQueue.index;
        args = pbQueue.args;
        IsHelp = pbQueue.is_helped;
        // endTime is in seconds while the server clock is read in milliseconds, hence the division
        // by 1000. A queue that has already expired is held at zero instead of showing a negative
        // time.
        d_delta = pbQueue.endTime - Game.GetServerTimeMilliseconds() / 1000;
        AllTime = pbQueue.finalTime - pbQueue.beginTime;

        if (d_delta <= 0)
        {
            // This keeps the countdown from going negative so Update runs its expiry path on the
            // next frame.
            d_delta = 0;
        }

       
        
        InitInfo();

        

        // Turns on the per-frame countdown only after every cached field is filled.
        bol = true;
    }

    /// <summary>
    /// Detail text comes from the slot's format string: with no args the raw string is shown,
    /// forging queues with more than two args format only the third, and every other case passes
    /// all args.
    /// </summary>
    private void InitShowInfo()
    {
        string normalshow = ExlField_SlotsType.GetSlotsShowInfo(type);

        if (args.values.Count == 0)
        {
            labName.text = normalshow;
        }
        else
        {
            if (QTimeType == QueueTimeType.QUEUE_FORGING)
            {
                if (args.values.Count > 2)
                {
                    labName.text = string.Format(normalshow, args.values[2]);
                }
                else
                {
                    labName.text = string.Format(normalshow, args.values.ToArray());
                }
            }
            else
            {
                labName.text = string.Format(normalshow, args.values.ToArray());
            }

        }
    }

    /// <summary>
    /// Re-evaluates the button mode, then shows the slot type text; Update calls this on
    /// alternating ticks.
    /// </summary>
    private void InitInfo()
    {
        QueueTimeStateInit();

        labName.text = ExlField_SlotsType.GetSlotsShowType(type);

    }

    /// <summary>
    /// Truncates before comparing: d_delta 29.7 with FreeTime 30 becomes 29 and returns 1; at 30 or
    /// more it returns 0.
    /// </summary>
    public int QueueBtnState()
    {
        if ((int)d_delta < FreeTime)
        {
            return 1;
        }
        else
        {
            return 0;
        }
    }


    /// <summary>
    /// Seconds beyond the free window: d_delta 100 with FreeTime 30 gives 70, and anything under
    /// the threshold gives 0.
    /// </summary>
    public int QueueTimeSpare()
    {
        if ((int)d_delta < FreeTime)
        {
            return 0;
            
        }
        else
        {
           
            return (int)d_delta - FreeTime;
           
        }
    }

    /// <summary>
    /// Subtracts FreeTime like QueueTimeSpare only for type 1 entries; other types, or no entry
    /// yet, return the whole truncated remaining time.
    /// </summary>
    public int GetQueueTimeLeft()
    {
        if (TimeInfo != null && TimeInfo.type == 1 )
        {
            if ((int)d_delta < FreeTime)
            {
                return 0;

            }
            else
            {

                return (int)d_delta - FreeTime;

            }
        }
        else
        {
            return (int)d_delta;
        }
    }

    
	
	/// <summary>
	/// 初始化加速后状态
	/// </summary>
	private void QueueTimeStateInit()
	{

        // Mode 2 applies only to type 1 rows inside the free window. Otherwise mode 3 needs a slot
        // that supports help, no help received yet and an alliance state, and everything else
        // falls back to mode 1. Update calls this every frame, so these assignments repeat each
        // frame.
        if ((int)d_delta < FreeTime && type == 1)
        {
            QueueTState = 2;
            timeListBtnLab.text = ExlDataMgr.GetText(1122);
            timeListBtnLab.color = new Color(1f, 1f, 1f,1f);
            timeListBtn.normalSprite = "TY-ANhuang_01";
            timeListBtn.hoverSprite = "TY-ANhuang_01";
            timeListBtn.pressedSprite = "TY-ANhuang_02";

            timeListBtnSpr.spriteName = "TY-ANhuang_01";

            sliderForeg.spriteName = "TY_jindutiao_hl";
        }
        else
        {

            int ifSupportHelp = ExlField_SlotsType.GetSlotsSupportHelp(type);

            if (ifSupportHelp == 1 && IsHelp == 0&&Game.AlliancesMgr.AllianceState)
            {
                QueueTState = 3;
                timeListBtnLab.text = ExlDataMgr.GetText(4200);
                timeListBtnLab.color = new Color(1f, 1f, 1f, 1f);
                timeListBtn.normalSprite = "TY-ANlv_01";
                timeListBtn.hoverSprite = "TY-ANlv_01";
                timeListBtn.pressedSprite = "TY-ANlv_02";

                timeListBtnSpr.spriteName = "TY-ANlv_01";
            }
            else
            {
                QueueTState = 1;
                timeListBtnLab.text = ExlDataMgr.GetText(1086);
                timeListBtn.normalSprite = "TY-ANlan_01";
                timeListBtn.hoverSprite = "TY-ANlan_01";
                timeListBtn.pressedSprite = "TY-ANlan_02";

                timeListBtnSpr.spriteName = "TY-ANlan_01";

                sliderForeg.spriteName = "TY_jindutiao3";

            }
        }
		
	}

    void Update()
    {
        if (bol == true)
        {
            // The label is written before this frame's delta is subtracted, so it shows the value
            // from the start of the frame.
            timeLab.text = DateTimeExtend.ToSmartTimeFormatString((int)d_delta);
            d_delta -= Time.deltaTime;

            // Progress is elapsed over total: AllTime 60 and d_delta 15 give 45 / 60 = 0.75.
            double d_work = AllTime - d_delta;
            queueSlider.value = (float)(d_work / AllTime);

            if (d_delta <= 0)
            {
                GUIDebugger.AddDebugString("倒计时已经结束");
                StopShowGuidePanel();
                d_delta = 0.1f;
                // Clearing bol keeps later frames out of this branch, so the expiry message is
                // sent once per countdown.
                bol = false;
                //发送加速状态
                if (TimeInfo.type == 1 && TimeInfo.args != null)
                {
                    // Sends the current UTC tick count; type 1 rows with args add their first arg.
                    GameSendMsg.C2SQueueTimeOver(type, index, System.DateTime.UtcNow.Ticks, TimeInfo.args.values[0]);
                }
                else
                {
                    GameSendMsg.C2SQueueTimeOver(type, index, System.DateTime.UtcNow.Ticks, "0");
                }
            }
            QueueTimeStateInit();
            // The label interval runs on RealTime.deltaTime, separate from the countdown's
            // Time.deltaTime.
            TICKT_TIME -= RealTime.deltaTime;

            if (TICKT_TIME<=0f)
            {
                if (changebol)
                {
                    InitShowInfo();
                    TICKT_TIME = 3f;
                    changebol = false;
                }
                else
                {
                    InitInfo();
                    TICKT_TIME = 3f;
                    changebol = true;
                }
               
            }

            // Fires at most once per enable, because ifRefreshFreeTime is cleared inside.
            if ((int)d_delta < FreeTime && ifRefreshFreeTime && ifRefreshFreeTime)
            {
                ifRefreshFreeTime = false;
                QueueTimeStateInit();
            }

           
        }
    }

    

   


    /// <summary>
    /// Only when the button's parent is named "Panel": moves the button to that object's parent,
    /// then destroys its UIEventProcess and the Panel object. Otherwise nothing changes.
    /// </summary>
    public void StopShowGuidePanel()
    {
        GameObject objPanel = timeListBtn.gameObject.transform.parent.gameObject;
        if (objPanel.name == "Panel")
        {
            timeListBtn.transform.parent = objPanel.transform.parent;
            UIEventProcess pShow = timeListBtn.gameObject.GetComponent<UIEventProcess>();
            Destroy(pShow);
            Destroy(objPanel);
        }
    }
}
