/*
 * Drives one queue bar: it holds a single queue record, counts its remaining seconds down each
 * frame, fills the slider with elapsed over total time, and picks what the action button does.
 * QueueTimeInfo loads a record and derives remaining and total time. SetQueueTimeShowInfo builds
 * two label texts from config tables, and InitInfo with QueueTimeStateInit applies them and sets
 * the button state. Update alternates the two texts every three seconds and reports the end to the
 * server when time runs out. While enabled, it listens for server-time, VIP, city-data and
 * language events, so time, threshold and texts can be rebuilt.
 */
using UnityEngine;
using System;
using net_pb;

public class CommQueueTime : MonoBehaviour
{
    private GameObject thisgame;

    #region love me
    public UISlider queueSlider;
    public UILabel labName;
    public UILabel timeLab;
    public UISprite sliderForeg;
    public UISprite sliderBack;
    public UIButton timeListBtn;
    public UILabel timeListBtnLab;
    public UISprite timeListBtnSpr;
    void Awake()
    {

    }
    #endregion

    /// <summary>
    /// Seconds until the name label swaps to its other text; reset to 3 after each swap.
    /// </summary>
    float TICKT_TIME = 3f;
    private int type;
    private int index;
    private PBStrings args;
    private int IsHelp;
    /// <summary>
    /// Remaining seconds below which a type 1 queue may be sped up for free. It is replaced by the
    /// VIP limit on each load.
    /// </summary>
    private int FreeTime = 30;
    /// <summary>
    /// Arms Update. It is cleared when the countdown ends or when a null record is loaded.
    /// </summary>
    private bool bol;
    private int AllTime;
    /// <summary>
    /// Button mode read by ClickQueueSpeedUp: 1 is paid speed-up, 2 is free speed-up, 3 is alliance
    /// help, and 4 is the idle plane slot.
    /// </summary>
    private int QueueTState;
    private double d_delta;
    /// <summary>
    /// Chooses which label text Update shows next: true means InitShowInfo, false means InitInfo.
    /// </summary>
    private bool changebol;
    /// <summary>
    /// Starts as an empty record rather than null, so the recomputation in OnEnable runs even
    /// before any queue is loaded.
    /// </summary>
    private PBQueueTimeInfo TimeInfo = new PBQueueTimeInfo();
    void OnEnable()
    {
        Singleton<Game>.Instance.ServerTimeUpdateEvt += InitQueueTime;
        //--s2c vip数据发生变化  这里赋值免费时间
        Singleton<Game>.Instance.VIPLevel += QueueFreeTime;
        Singleton<Game>.Instance.MainCityDataEvt += BuildingUpdate;
        // Recomputing from server time on enable accounts for the time that passed while the
        // object was inactive.
        if (TimeInfo != null)
        {
            d_delta = TimeInfo.endTime - Game.GetServerTimeMilliseconds() / 1000;
            AllTime = TimeInfo.finalTime - TimeInfo.beginTime;
        }
        Singleton<Game>.Instance.ChangeLanguageEvt += SetQueueTimeShowInfo;
        SetQueueTimeShowInfo();
    }
    void OnDisable()
    {
        Singleton<Game>.Instance.ServerTimeUpdateEvt -= InitQueueTime;
        Singleton<Game>.Instance.MainCityDataEvt -= BuildingUpdate;
        Singleton<Game>.Instance.VIPLevel -= QueueFreeTime;
        Singleton<Game>.Instance.ChangeLanguageEvt -= SetQueueTimeShowInfo;
    }

    /// <summary>
    /// Reloads the stored record, so remaining time is derived again whenever server time is
    /// updated.
    /// </summary>
    void InitQueueTime()
    {
        QueueTimeInfo(TimeInfo);
    }

    /// <summary>
    /// Both alliance handlers only re-evaluate the button, because the alliance-help mode depends
    /// on alliance state.
    /// </summary>
    void AllianceJoinOrCreat()
    {
        QueueTimeStateInit();
    }

    void AllianceDisMiss()
    {
        QueueTimeStateInit();
    }

    void QueueFreeTime()
    {
        FreeTime = Game.VIPMgr.GetVIPLimit(VIPEnum.FREE_TIME);
    }

    //建筑升级成功 可能需要设置队列时间（如军械厂）
    void BuildingUpdate()
    {
        FreeTime = Game.VIPMgr.GetVIPLimit(VIPEnum.FREE_TIME);
    }

    //队列时间完成
    void QueueTimeFinish(QueueTimeType qType)
    {
        if (type == (int)qType)
        {
        }
    }

    void QueueListUpdate(PBQueueTimeInfo qInfo)
    {
        QueueTimeInfo(qInfo);
    }

    //飞机队列调整
    public void QetueListUpdateFly(int FlyType)
    {
        // With a null record and type 4, QueueTimeStateInit shows the idle plane state.
        type = FlyType;
        QueueTimeStateInit();
    }

    void ClickStopBtn()
    {
        MessageCase msgCase = new MessageCase();
        // Plane queues (type 9) get a different confirmation text; in either case, confirming
        // calls Queuetimeover.
        if (TimeInfo.type == 9)
            msgCase.Show(ExlDataMgr.GetText(6037), WorldUIMain.Instance.CenterCityUI, Queuetimeover, null);  //确定要解散军舰
        else
            msgCase.Show(ExlDataMgr.GetText(6038), WorldUIMain.Instance.CenterCityUI, Queuetimeover, null);  //确定要取消
    }

    void Queuetimeover(object obj)
    {
        // Sends whichever record is held when the dialog is confirmed.
        GameSendMsg.C2SQueueTimeDelete(TimeInfo);
    }

    void ClickQueueSpeedUp()
    {
        if (QueueTState == 1)
        {   //加速
            var comSpeed = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/QueueTimePrefab/QueueTimeSpeedUp");
            // Returns without acting if the speed-up window could not be opened.
            if (comSpeed == null)
            {
                return;
            }
            // Type 1 passes an extra number parsed from args index 3, and type 2 from args index
            // 2. Other types pass none.
            if (TimeInfo.type == 1)
            {
                ((QueueTimeSpeedUp)comSpeed).InitQueueSpeedUp(type, index, int.Parse(TimeInfo.args.values[3]));
            }
            else if (TimeInfo.type == 2)
            {
                ((QueueTimeSpeedUp)comSpeed).InitQueueSpeedUp(type, index, int.Parse(TimeInfo.args.values[2]));
            }
            else
            {
                ((QueueTimeSpeedUp)comSpeed).InitQueueSpeedUp(type, index);
            }

        }
        else if (QueueTState == 4)
        {   //召回
            // Recall clears the plane flag on the city panel, when that panel exists, before
            // requesting the plane from the server.
            if (QueueTimeUI.Instance != null)
            {
                QueueTimeUI.Instance.CityTimeBT.cityTimeInfoControl.IsGetFly = false;
                QueueTimeUI.Instance.CityTimeBT.cityTimeInfoControl.SetFlyStrct();
            }

            GameSendMsg.C2SGetPlane();

        }
        else if (QueueTState == 3)
        {   //联盟帮助
            // Type 1 records with args send their first arg value; every other record sends "0".
            if ((TimeInfo.args != null) && (1 == TimeInfo.type))
            {
                GameSendMsg.C2SQueueTimeSpeedUp(QueueTState, type, index, 0, TimeInfo.args.values[0], 1);  //直接加速武装
            }
            else
            {
                GameSendMsg.C2SQueueTimeSpeedUp(QueueTState, type, index, 0, "0", 1);
            }
            Singleton<MessageTotalMgr>.Instance.PushMessage(71, false);//联盟帮助 消息
        }
        else if (QueueTState == 2)
        {   //免费加速
            if ((TimeInfo.args != null) && (1 == TimeInfo.type))
            {
                GameSendMsg.C2SQueueTimeSpeedUp(QueueTState, type, index, 0, TimeInfo.args.values[0], 1);  //直接加速武装
            }
            else
            {
                GameSendMsg.C2SQueueTimeSpeedUp(QueueTState, type, index, 0, "0", 1);
            }
        }
    }

    //建筑详情界面传入小队时间条初始化
    public void InitQueueTimeBottomUI(QueueTimeType queuetype)
    {
        // The first record of the requested type is used. Activating the object first lets
        // OnEnable run before the record is loaded, and QueueTimeInfo then overwrites what
        // OnEnable set. If no record matches, the bar is hidden.
        foreach (PBQueueTimeInfo i in Game.QueTimeMgr.QueueTimeList)
        {
            if (i.type == (int)queuetype)
            {
                this.gameObject.SetActive(true);
                QueueTimeInfo(i);
                return;
            }
        }
        Close();
    }

    public void Close()
    {
        this.gameObject.SetActive(false);
    }

    public void QueueTimeInfo(PBQueueTimeInfo info, int ags = 0)
    {
        // FreeTime is refreshed before anything reads it, so the free speed-up check sees the
        // current VIP limit.
        QueueFreeTime();
        TimeInfo = info;
        if (TimeInfo != null)
        {

            type = info.type;
            index = info.index;
            args = info.args;
            IsHelp = info.is_helped;

            // Example: a record running from begin 1000 to final 1600 and ending 300 s from now
            // gives d_delta 300 and AllTime 600, so the slider starts at 0.5.
            d_delta = info.endTime - Game.GetServerTimeMilliseconds() / 1000;
            AllTime = info.finalTime - info.beginTime;

            // The texts must be built before InitInfo, which writes _LableShowInfoOne to the
            // label.
            SetQueueTimeShowInfo();

            InitInfo();
            bol = true;
        }
        else
        {
            // A null record stops the countdown. Type keeps its previous value, so the idle branch
            // applies only if type was already 4.
            bol = false;
            QueueTimeStateInit();
        }
    }

    /// <summary>
    /// Puts the second text on the name label. Colors are set only for types 7, 11 and 12; other
    /// types keep the label's current color.
    /// </summary>
    void InitShowInfo()
    {
        Color _SprColor = new Color();
        if (type == 7)
        {   //红色
            _SprColor.r = 234f / 255f;
            _SprColor.g = 79f / 255f;
            _SprColor.b = 72f / 255f;
            _SprColor.a = 1f;
            labName.color = _SprColor;
        }
        else if (type == 11)
        {   //绿色
            _SprColor.r = 83f / 255f;
            _SprColor.g = 201f / 255f;
            _SprColor.b = 88f / 255f;
            _SprColor.a = 1f;
            labName.color = _SprColor;
        }
        else if (type == 12)
        {   //金色
            _SprColor.r = 226f / 255f;
            _SprColor.g = 194f / 255f;
            _SprColor.b = 97f / 255f;
            _SprColor.a = 1f;
            labName.color = _SprColor;
        }
        labName.text = _LableShowInfoTwo;
    }

    //初始化 队列显示信息
    private string ChangShowInfoOne;
    /// <summary>
    /// These are the two label texts filled by SetQueueTimeShowInfo and alternated by Update. A
    /// branch that sets neither keeps the texts from the previous record.
    /// </summary>
    private string _LableShowInfoTwo;
    private string ChangShowInfo;
    private string _LableShowInfoOne;
    /// <summary>
    /// Same as InitShowInfo but with the first text; it also re-evaluates the button state first.
    /// </summary>
    void InitInfo()
    {
        QueueTimeStateInit();
        Color _SprColor = new Color();
        if (type == 7)
        {   //红色
            _SprColor.r = 234f / 255f;
            _SprColor.g = 79f / 255f;
            _SprColor.b = 72f / 255f;
            _SprColor.a = 1f;
            labName.color = _SprColor;
        }
        else if (type == 11)
        {   //绿色
            _SprColor.r = 83f / 255f;
            _SprColor.g = 201f / 255f;
            _SprColor.b = 88f / 255f;
            _SprColor.a = 1f;
            labName.color = _SprColor;
        }
        else if (type == 12)
        {   //金色
            _SprColor.r = 226f / 255f;
            _SprColor.g = 194f / 255f;
            _SprColor.b = 97f / 255f;
            _SprColor.a = 1f;
            labName.color = _SprColor;
        }
        labName.text = _LableShowInfoOne;
    }

    void QueueTimeStateInit()
    {
        // Only a missing record on type 4 shows the idle state. Plane opt 1 and opt 3 set the
        // button text, while opt 2 leaves it unchanged.
        if (TimeInfo == null && 4 == type)
        {   //没有时间条显示无飞机
            if (Singleton<Game>.Instance.ClientRoleInfo.planeInfo.opt == 1)
            {
                timeListBtnLab.text = ExlDataMgr.GetText(6030);   //补充
                timeListBtnLab.color = new Color(1f, 1f, 1f, 1f);
            }
            else if (Singleton<Game>.Instance.ClientRoleInfo.planeInfo.opt == 2)
            {

            }
            else if (Singleton<Game>.Instance.ClientRoleInfo.planeInfo.opt == 3)
            {
                timeListBtnLab.text = ExlDataMgr.GetText(6031);   //建造
                timeListBtnLab.color = new Color(1f, 1f, 1f, 1f);
            }

            timeLab.text = "00:00:00";
            labName.text = ExlDataMgr.GetText(6032);   //闲置
            queueSlider.value = 1f;

            timeListBtn.normalSprite = "TY_anniu2_huang";
            timeListBtn.hoverSprite = "TY_anniu2_huang";
            timeListBtn.pressedSprite = "TY_anniu2_huang";
            timeListBtn.disabledSprite = "TY_anniu2_huang";
            sliderForeg.spriteName = "TY_jindutiao";
            QueueTState = 4;
        }
        else if ((int)d_delta < FreeTime && 1 == type)
        {   //免费
            // The free mode needs the truncated remaining time to be below FreeTime on type 1:
            // 29.7 s truncates to 29, which is below 30, while exactly 30 s falls through.
            QueueTState = 2;
            timeListBtnLab.text = ExlDataMgr.GetText(6033);   //免费  
            timeListBtnLab.color = new Color(1f, 1f, 1f, 1f);
            timeListBtn.normalSprite = "TY_anniu2_lan";
            timeListBtn.hoverSprite = "TY_anniu2_lan";
            timeListBtn.pressedSprite = "TY_anniu2_lan";
            timeListBtnSpr.spriteName = "TY_anniu2_lan";
            sliderForeg.spriteName = "TY_jindutiao";
        }
        else
        {

            // Alliance help needs three things: the slot type supports help, the record has not
            // been helped yet, and the player is in an alliance. Otherwise the paid speed-up is
            // offered.
            int IsHelpHis = ExlField_SlotsType.GetSlotsSupportHelp(type);  //是否可帮助
            if (IsHelpHis == 1 && IsHelp == 0 && Game.AlliancesMgr.AllianceState)
            {   //联盟帮助
                QueueTState = 3;
                timeListBtnLab.text = ExlDataMgr.GetText(6034);   //联盟帮助 
                timeListBtnLab.color = new Color(1f, 1f, 1f, 1f);
                sliderForeg.spriteName = "TY_jindutiao";
                timeListBtn.normalSprite = "TY_anniu2_lv";
                timeListBtn.hoverSprite = "TY_anniu2_lv";
                timeListBtn.pressedSprite = "TY_anniu2_lv";
                timeListBtnSpr.spriteName = "TY_anniu2_lv";
                sliderForeg.spriteName = "TY_jindutiao";
            }
            else
            {   //金钱加速
                QueueTState = 1;
                timeListBtnLab.text = ExlDataMgr.GetText(6035);   //加速
                timeListBtnLab.color = new Color(1f, 1f, 1f, 1f);
                sliderForeg.spriteName = "TY_jindutiao";
                timeListBtn.normalSprite = "TY_anniu2_lan";
                timeListBtn.hoverSprite = "TY_anniu2_lan";
                timeListBtn.pressedSprite = "TY_anniu2_lan";
                timeListBtnSpr.spriteName = "TY_anniu2_lan";
                sliderForeg.spriteName = "TY_jindutiao";
            }
        }
    }

    void Update()
    {
        if (bol)
        {
            // The label shows the value from before this frame's decrement.
            timeLab.text = DateTimeExtend.ToSmartTimeFormatString((int)d_delta);
            d_delta -= Time.deltaTime;

            double tempFinishTime = AllTime - d_delta;
            queueSlider.value = (float)(tempFinishTime / AllTime);

            if (d_delta <= 0f)
            {   //时间到了
                // Clearing bol stops further countdown frames, so the time-over message is sent
                // once per loaded record.
                d_delta = 0.1f;
                bol = false;
                // Type 1 records with args send their first arg value and others send "0"; the
                // current UTC ticks are sent as well.
                if (1 == TimeInfo.type && TimeInfo.args != null)
                    GameSendMsg.C2SQueueTimeOver(type, index, DateTime.UtcNow.Ticks, TimeInfo.args.values[0]);  //直接加速武装
                else
                    GameSendMsg.C2SQueueTimeOver(type, index, DateTime.UtcNow.Ticks, "0");
            }

            // The button is re-evaluated every frame, so the free mode appears as soon as a type 1
            // queue drops below FreeTime.
            QueueTimeStateInit();

            // Every three seconds, the name label flips between the two texts, starting with the
            // second text.
            TICKT_TIME -= Time.deltaTime;
            if (TICKT_TIME <= 0f)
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
        }
    }

    void SetQueueTimeShowInfo()
    {
        ExlRow _ExlRow = null;
        // The slot's show-type string is split on '&' into per-variant title texts. ChangShowInfo
        // is the format pattern for the second text.
        string[] _showTypeStr = ExlField_SlotsType.GetSlotsShowType(type).Split('&');

        ChangShowInfo = ExlField_SlotsType.GetSlotsShowInfo(type);
        string _LableShowInfoOneStr = null;

        // For building queues, the row from args[1] gives the building name, and args[2] fills the
        // pattern's second slot.
        if (type == 1 && TimeInfo != null)
        {   //建筑
            _ExlRow = ExlDataMgr.Building.GetRowById(int.Parse(TimeInfo.args.values[1]));
            if (_showTypeStr != null && _ExlRow != null)
            {
                _LableShowInfoOne = _showTypeStr[0];
                _LableShowInfoTwo = string.Format(ChangShowInfo, ExlDataMgr.GetTranslation(_ExlRow.GetRowField(ExlField_Building.BuildingName).ToString()), TimeInfo.args.values[2].ToString());
            }
        }
        else if (TimeInfo != null && (type == 7 ||
            type == 11 ||
            type == 12))
        {   //巡洋舰制作  等同于战列舰制作
            if (_showTypeStr != null)
            {
                // args[0] picks the variant. Variant 1 reads the Unlock table and uses the name
                // alone; variants 2 and 3 read the Ship table and format the name with args[2].
                // Variant n uses title text n-1.
                if (int.Parse(TimeInfo.args.values[0]) == 1)
                {   //巡洋舰
                    _ExlRow = ExlDataMgr.Unlock.GetRowById(int.Parse(TimeInfo.args.values[1]));
                    _LableShowInfoOneStr = _showTypeStr[0];
                    _LableShowInfoTwo = ExlDataMgr.GetTranslation(_ExlRow.GetRowField(ExlField_Unlock.UnlockName).ToString());
                }
                else if (int.Parse(TimeInfo.args.values[0]) == 2)
                {   //战列舰
                    _ExlRow = ExlDataMgr.Ship.GetRowById(int.Parse(TimeInfo.args.values[1]));
                    _LableShowInfoOneStr = _showTypeStr[1];
                    _LableShowInfoTwo = string.Format(ChangShowInfo, ExlDataMgr.GetTranslation(_ExlRow.GetRowField(ExlField_Ship.ShipName).ToString()), TimeInfo.args.values[2]);
                }
                else if (int.Parse(TimeInfo.args.values[0]) == 3)
                {   //驱逐舰
                    _ExlRow = ExlDataMgr.Ship.GetRowById(int.Parse(TimeInfo.args.values[1]));
                    _LableShowInfoOneStr = _showTypeStr[2];
                    _LableShowInfoTwo = string.Format(ChangShowInfo, ExlDataMgr.GetTranslation(_ExlRow.GetRowField(ExlField_Ship.ShipName).ToString()), TimeInfo.args.values[2]);
                }

                _LableShowInfoOne = _LableShowInfoOneStr;
            }
        }
        else if (type == 9 && TimeInfo != null)
        {   //飞机
            string _LableShowInfoTwoStr = string.Empty;
            // For planes, args[0] again picks the variant. Variant 1 resolves a make row to a
            // plane id and then to a plane name, variant 3 reads the plane row directly, and
            // variant 2 leaves the name empty.
            if (int.Parse(TimeInfo.args.values[0]) == 1)
            {   //造机队列
                _ExlRow = ExlDataMgr.AirPlaneMake.GetRowById(int.Parse(TimeInfo.args.values[1]));
                if (_ExlRow != null)
                {
                    int PlanI = (int)_ExlRow.GetRowField(ExlField_AirPlaneMake.MakePlaneID);
                    ExlRow _airPlaneR = ExlDataMgr.AirPlane.GetRowById(PlanI);
                    if (_airPlaneR != null)
                    {
                        _LableShowInfoTwoStr = ExlDataMgr.GetTranslation(_airPlaneR.GetRowField(ExlField_AirPlane.PlaneName).ToString());
                    }
                }
            }
            else if (int.Parse(TimeInfo.args.values[0]) == 2)
            {   //升级队列

            }
            else if (int.Parse(TimeInfo.args.values[0]) == 3)
            {   //回收队列
                _ExlRow = ExlDataMgr.AirPlane.GetRowById(int.Parse(TimeInfo.args.values[1]));
                if (_ExlRow != null)
                {
                    _LableShowInfoTwoStr = ExlDataMgr.GetTranslation(_ExlRow.GetRowField(ExlField_AirPlane.PlaneName).ToString());
                }
            }
            if (_showTypeStr != null)
            {
                if (int.Parse(TimeInfo.args.values[0]) == 1)
                {   //造机队列
                    _LableShowInfoOneStr = _showTypeStr[0];
                    _LableShowInfoTwo = _LableShowInfoTwoStr;
                }
                else if (int.Parse(TimeInfo.args.values[0]) == 2)
                {   //升级队列
                    _LableShowInfoOneStr = _showTypeStr[1];
                    _LableShowInfoTwo = _LableShowInfoTwoStr;
                }
                else if (int.Parse(TimeInfo.args.values[0]) == 3)
                {   //回收队列
                    _LableShowInfoOneStr = _showTypeStr[2];
                    // Only the recycle variant formats the name into the pattern.
                    _LableShowInfoTwo = string.Format(ChangShowInfo, _LableShowInfoTwoStr);
                }
                _LableShowInfoOne = _LableShowInfoOneStr;
            }
        }
        else if (type == 10)
        {   //维修队列 最大号船坞
            // Repair queues use fixed texts and need no record.
            _LableShowInfoOneStr = _showTypeStr[0];
            _LableShowInfoTwo = ChangShowInfo;
            _LableShowInfoOne = _LableShowInfoOneStr;
        }
        else if (type == 2)
        {   //技能研究
            // The skill row comes from args[0]. With fewer than two args, or with no matching row,
            // the second text keeps its previous value.
            if (TimeInfo != null && TimeInfo.args != null && TimeInfo.args.values.Count >= 2)
            {
                _ExlRow = ExlDataMgr.SkillType.GetRowById(int.Parse(TimeInfo.args.values[0]));
            }
            _LableShowInfoOneStr = _showTypeStr[0];
            // The name line is built only when the args check above found a matching skill row.
            if (_ExlRow != null)
            {
                _LableShowInfoTwo = string.Format(ChangShowInfo, ExlDataMgr.GetTranslation(_ExlRow.GetRowField(ExlField_SkillType.SkillName).ToString()), TimeInfo.args.values[1]);
            }
            _LableShowInfoOne = _LableShowInfoOneStr;
        }
        else if (type == 4)
        {   //研究任务
            // Quest types 4, 5 and 3 share one layout: the row from args[1] supplies a name that
            // is formatted into the title text, and the second text is the pattern as it stands.
            if (TimeInfo != null && TimeInfo.args != null && TimeInfo.args.values.Count >= 2)
            {
                _ExlRow = ExlDataMgr.QuestArg.GetRowById(int.Parse(TimeInfo.args.values[1]));
            }
            if (_showTypeStr != null && _ExlRow != null)
            {
                _LableShowInfoOneStr = _showTypeStr[0];
                _LableShowInfoTwo = ChangShowInfo;
                _LableShowInfoOne = string.Format(_LableShowInfoOneStr, ExlDataMgr.GetTranslation(_ExlRow.GetRowField(ExlField_DailyQuestArg.Name).ToString()));
            }
        }
        else if (type == 5)
        {   //任务 建筑升级
            if (TimeInfo != null && TimeInfo.args != null && TimeInfo.args.values.Count >= 2)
            {
                _ExlRow = ExlDataMgr.QuestArg.GetRowById(int.Parse(TimeInfo.args.values[1]));
            }
            if (_showTypeStr != null && _ExlRow != null)
            {
                _LableShowInfoOneStr = _showTypeStr[0];
                _LableShowInfoTwo = ChangShowInfo;
                _LableShowInfoOne = string.Format(_LableShowInfoOneStr, ExlDataMgr.GetTranslation(_ExlRow.GetRowField(ExlField_DailyQuestArg.Name).ToString()));
            }
        }
        else if (type == 3)
        {   //任务 科技升级
            if (TimeInfo != null && TimeInfo.args != null && TimeInfo.args.values.Count >= 2)
            {
                _ExlRow = ExlDataMgr.QuestArg.GetRowById(int.Parse(TimeInfo.args.values[1]));
            }
            if (_showTypeStr != null && _ExlRow != null)
            {
                _LableShowInfoOneStr = _showTypeStr[0];
                _LableShowInfoTwo = ChangShowInfo;
                _LableShowInfoOne = string.Format(_LableShowInfoOneStr, ExlDataMgr.GetTranslation(_ExlRow.GetRowField(ExlField_DailyQuestArg.Name).ToString()));
            }
        }
    }
}
