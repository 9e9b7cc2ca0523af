/*
 * Shows one running timed queue, or one march, as a bar with a countdown label, a progress slider,
 * a main action button and a finish-now button that carries a gold price. Queue data enters
 * through InitQueueTimeBottomUI, InitQueueTimeType or QueueTimeInfo, which copy a PBQueueTimeInfo
 * into fields, build two label texts from table rows and start the countdown.
 * InitMarchTimeBottomUI instead stores a march record that Update redraws every frame. While bol
 * is set, Update lowers d_delta, moves the slider, reprices the instant finish, recomputes the
 * button mode through QueueTimeStateInit and alternates the two label texts every three seconds;
 * at zero it sends a time-over message and closes. Game events attached in OnEnable and detached
 * in OnDisable recompute the button mode, or refresh or close the bar when the server reports on
 * this same type and index.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;

public class QueueTimeBuildList : MonoBehaviour
{
        public GameObject thisgame;
        public GameObject All;
        public UISlider queueSlider;
        public UILabel labName;
        public UILabel timeLab;
        public UISprite sliderForeg, sliderBack, sliderThumb;
        public UIButton timeListBtn,timeCancelBtn,FinishBtn;
        public UILabel FinishBtnCostGold;

        public UILabel timeListBtnLab;
        public UISprite timeListBtnSpr;
        /// <summary>
        /// Queue type and slot index of the shown queue, copied in QueueTimeInfo; together they
        /// identify the queue in every message sent to the server and in the event filters below.
        /// </summary>
        int type;
        int index;
        PBStrings args;

        /// <summary>
        /// Copied from is_helped; QueueTimeStateInit offers the alliance help action only while
        /// this is zero.
        /// </summary>
        int IsHelp = 0;

        /// <summary>
        /// True while a queue countdown runs; set last in QueueTimeInfo and cleared by Close, by
        /// reaching zero in Update, or when a march reaches its target time.
        /// </summary>
        bool bol = false;

        /// <summary>
        /// Total span of the queue, finalTime minus beginTime, used as the denominator of the
        /// slider progress.
        /// </summary>
        int AllTime;
        /// <summary>
        /// Starts as an empty non-null instance, so the null checks in OnEnable and QueueListUpdate
        /// pass before any real queue is assigned.
        /// </summary>
        PBQueueTimeInfo TimeInfo = new PBQueueTimeInfo();
        /// <summary>
        /// Mode of the main button, recomputed by QueueTimeStateInit and sent as the first value of
        /// the speed-up request.
        /// </summary>
        [HideInInspector]
        public int QueueTState;

        /// <summary>
        /// Seconds left until the name label flips between its two texts; reset to 3 on each flip.
        /// </summary>
        private float TICKT_TIME = 3;

        /// <summary>
        /// _LableShowInfoOne holds the short category text and _LableShowInfoTwo the detailed text,
        /// both built in SetQueueTimeShowInfo; ChangShowInfo is the format template the detailed
        /// text is filled from.
        /// </summary>
        private string _LableShowInfoTwo;
        private string ChangShowInfo; 
        private string _LableShowInfoOne;

        /// <summary>
        /// Remaining seconds below which a type 1 queue is finished for free; 30 until
        /// QueueFreeTime replaces it with the VIP limit plus one.
        /// </summary>
        private int FreeTime = 30;

        /// <summary>
        /// Extra key that tells apart several queues of one type: args[3] for building queues,
        /// args[2] for type 2 queues, otherwise -1.
        /// </summary>
        private int _agrs = -1;

        public void SetPosition()
        {
                if (All != null)
                {
                        All.transform.localPosition = new Vector3(0f, 45f, 0f);
                }
        }

        /// <summary>
        /// Reads the VIP free-time limit first so the button state computed at the end already uses
        /// it; each handler attached here is detached in OnDisable, so a hidden bar gets no events.
        /// </summary>
        private void OnEnable()
        {
                QueueFreeTime();
                Singleton<Game>.Instance.QueueTimeUpdate += QueueListUpdate;
                Singleton<Game>.Instance.QueueTimeFinshInMgr += QueueTimeFinish;
                Singleton<Game>.Instance.VIPLevel += QueueFreeTime;
                Singleton<Game>.Instance.AllianceJoinOrCreate += AllianceJoinOrCreat;
                Singleton<Game>.Instance.AllianceDisMiss += AllianceDisMiss;
                Singleton<Game>.Instance.AllianceLeave += AllianceDisMiss;
                thisgame = gameObject;
                if (TimeInfo != null)
                {
                        // The countdown does not advance while the object is disabled, so
                        // remaining seconds are derived again from endTime against server time.
                        // Example: endTime 1000 and server time 940000 ms give 1000 - 940 = 60
                        // seconds.
                        float Time = TimeInfo.endTime - Game.GetServerTimeMilliseconds() / 1000;
                    d_delta = Time;
                    AllTime = TimeInfo.finalTime - TimeInfo.beginTime;
                }
                QueueTimeStateInit();
        }

        private void OnDisable()
        {
                Singleton<Game>.Instance.QueueTimeUpdate -= QueueListUpdate;
                Singleton<Game>.Instance.QueueTimeFinshInMgr -= QueueTimeFinish;
                Singleton<Game>.Instance.VIPLevel -= QueueFreeTime;
                Singleton<Game>.Instance.AllianceJoinOrCreate -= AllianceJoinOrCreat;
                Singleton<Game>.Instance.AllianceDisMiss -= AllianceDisMiss;
                Singleton<Game>.Instance.AllianceLeave -= AllianceDisMiss;
        }
        /// <summary>
        /// Joining, creating, leaving or disbanding an alliance changes whether help can be
        /// offered, so these handlers only recompute the button state.
        /// </summary>
        void AllianceJoinOrCreat()
        {
                QueueTimeStateInit();
        }
        void AllianceDisMiss()
        {
                QueueTimeStateInit();
        }

        /// <summary>
        /// Adds one because QueueTimeStateInit uses a strict less-than on whole seconds: a VIP
        /// limit of 300 gives 301, so 300 remaining seconds still qualify.
        /// </summary>
        void QueueFreeTime()
        {
            FreeTime = Game.VIPMgr.GetVIPLimit(VIPEnum.FREE_TIME) + 1;
        }

        /// <summary>
        /// Last whole-second value priced; SetNeedGold returns early when the value is unchanged,
        /// so the tables and label are touched at most once per second, and -1 lets the first call
        /// through.
        /// </summary>
        int OldTime = -1;
        int CostGold = 0;//原价
    int NewCostGold = 0;//折扣价
        /// <summary>
        /// Prices an instant finish for the given seconds: the base cost comes from the
        /// instant-cost table and the discounted cost from the discount table applied to that base;
        /// for type 1 queues a flat amount from game config is added to both. The label shows the
        /// undiscounted total, and CommonCostGold receives both figures.
        /// </summary>
        void SetNeedGold(int time)
        {
            if (OldTime == time)
                return;

            OldTime = time;
            CostGold = 0;
            NewCostGold = 0;
            int oldcost = ExlField_ItemInstantCost.GetCostGoldByTime(OldTime);
            CostGold += oldcost;
            NewCostGold = ExlField_AccelerateDiscounts.GetDisCount(oldcost);
            if (type == 1)
            {
                int mStones = int.Parse(ExlField_GameConfig.GetArg1((int)net_pb.GameConfig_ConfigID.CONFIG_FILLMONEY_IMMEDIATELY));
                CostGold += mStones;
                NewCostGold += mStones;
            }

            if (FinishBtnCostGold != null)
            {
                FinishBtnCostGold.text = GameCoinUtil.ToQianFenHaoString(CostGold);
                CommonCostGold.AddCostGold(FinishBtnCostGold, CostGold, NewCostGold, Vector3.zero);

            }
        }

        /// <summary>
        /// Closes only when the finished queue matches both the shown type and index, so finishing
        /// another queue leaves this bar open.
        /// </summary>
        private void QueueTimeFinish(QueueTimeType qType, int Inindex, PBQueueTimeInfo info)
        {
                if (type == (int)qType)
                {
                        if (index == Inindex)
                        {
                                Close();
                        }
                }
        }
        /// <summary>
        /// Takes an update only for the same type and index; the new info replaces TimeInfo and
        /// restarts the countdown from its endTime.
        /// </summary>
        void QueueListUpdate(PBQueueTimeInfo qInfo)
        {
                if (TimeInfo != null)
                {
                        if (TimeInfo.type == qInfo.type && TimeInfo.index == qInfo.index)
                        {
                                QueueTimeInfo(qInfo);
                        }
                }
        }

        /// <summary>
        /// Shows the queue the manager returns for this type; when there is none, nothing changes,
        /// not even visibility.
        /// </summary>
        public void InitQueueTimeType(int queueType)
        {
                PBQueueTimeInfo info = Game.QueTimeMgr.GetQueueTimeInfo((QueueTimeType)queueType);
                if (info == null)
                        return;
                QueueTimeInfo(info);
        }

        /// <summary>
        /// Opens the single-item window set up for recalling the current march; the return is then
        /// driven from that window rather than by a direct message.
        /// </summary>
        private void OnRecall()
        {
                ComponentBase winObj = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Items/ItemSingle", 0, 0);
                if (winObj == null)
                        return;
                ItemSingle item = (ItemSingle)winObj;
                item.InitItemSingleByRecall(108, null, _marchInfo, null, "Use Item");
        }

        /// <summary>
        /// Takes an unused object so it can serve as a MessageCase confirm callback and also be
        /// called directly.
        /// </summary>
        private void JustGoHome(object obj)
        {
                GameSendMsg.C2SMarchGoHome(_marchInfo.marchId);
        }

        /// <summary>
        /// Asks for confirmation with the current CostGold only when the role data entry
        /// MAX_STONE_HADBUY is nonzero; otherwise the buy-over request goes out at once. CostGold
        /// is the undiscounted price kept current by SetNeedGold during Update.
        /// </summary>
        public void ClickFinishBtn()
        {
            MessageCase mc2 = new MessageCase();
            if (Singleton<Game>.Instance.RoleData[(int)MaxEnum.MAX_STONE_HADBUY] != 0)
            {
                mc2.Show(string.Format(ExlDataMgr.GetText((int)GameTextItemEnum.CONFIRM_FOR_MSTONES), GameCoinUtil.ToQianFenHaoString(CostGold)), WorldUIMain.Instance.CenterCityUI, ClickFinishBtnSure, null, null, null);
            }
            else
            {
                ClickFinishBtnSure(null);
            }
        }


        /// <summary>
        /// Sends the instant-finish request only; the bar is not closed here, and QueueTimeFinish
        /// closes it when the matching finish event arrives.
        /// </summary>
        public void ClickFinishBtnSure(object obj)
        {
                GameSendMsg.QueueTimeBuyOver(index, type);
        }

        /// <summary>
        /// For a march the return goes ahead only if the miracle manager allows it: a march in
        /// M_START goes through the recall item window, state 12 asks for confirmation first, and
        /// any other state returns at once. For a queue it shows a cancel confirmation whose text
        /// depends on the queue kind, and Queuetimeover runs on confirm.
        /// </summary>
        private void ClickStopBtn()
        {
                MessageCase mc = new MessageCase();
                if (IsOpenMarchInfo)
                {
                        if (Game.MiracleMgr.RetrunMarch(_marchInfo.marchId))
                        {
                                if (_marchInfo.state == (int)MarchStateEnum.M_START)
                                {
                                        OnRecall();
                                }
                                else if (_marchInfo.state == 12)
                                {
                                        mc.Show(ExlDataMgr.GetText(6038), WorldUIMain.Instance.CenterCityUI, JustGoHome, null, null, null);
                                }
                                else
                                {
                                        JustGoHome(null);
                                }
                        }
                        else
                        {
                                Singleton<MessageTotalMgr>.Instance.PushMessage((int)GameTextItemEnum.TEXT_CAN_NOT_FR_GO_HOME, false);
                        }
                        // March handling ends here, so the queue cancel path below never runs for
                        // a march.
                        return;
                }

                //如果是飞机
                if (TimeInfo.type == (int)QueueTimeType.QUEUE_AIRPLANE)
                {
                        // For airplane queues the first arg chooses between two confirmation
                        // texts, "1" picking the first.
                        if (TimeInfo.args.values[0] == "1")
                        {
                                mc.Show(ExlDataMgr.GetText((int)GameTextItemEnum.CONFIRM_FOR_SAMPLE_CANCLE), WorldUIMain.Instance.CenterCityUI, Queuetimeover, null, null, null);
                        }
                        else
                        {
                                mc.Show(ExlDataMgr.GetText((int)GameTextItemEnum.CONFIRM_FOR_SAMPLE_MAKING_CANCLE), WorldUIMain.Instance.CenterCityUI, Queuetimeover, null, null, null);
                        }
                }
                else
                {
                        mc.Show(ExlDataMgr.GetText((int)GameTextItemEnum.CONFIRM_FOR_BUILDING_CANCLE), WorldUIMain.Instance.CenterCityUI, Queuetimeover, null, null, null);
                }
        }
        /// <summary>
        /// For an airplane queue whose first arg is "1", the second arg is stored on AirPlaneUI
        /// before the delete message is sent. The bar is closed only if it is still active, so a
        /// bar hidden before the confirm arrived is left as it is.
        /// </summary>
        private void Queuetimeover(object obj)
        {
                if (TimeInfo.type == (int)QueueTimeType.QUEUE_AIRPLANE && TimeInfo.args.values[0] == "1")
                {
                        AirPlaneUI.CB.cancelChipItem = int.Parse(TimeInfo.args.values[1]);
                }
                GameSendMsg.C2SQueueTimeDelete(TimeInfo);
                if (thisgame != null && thisgame.activeSelf)
                {
                        Close();
                }
        }

        /// <summary>
        /// In march mode, OnSpeed opens the march speed-up item window and other values open
        /// nothing. In queue mode, FINISH_SPEED_UP opens the speed-up window, passing _agrs only
        /// for building and type 2 queues and -1 otherwise; any other mode sends the speed-up
        /// request with QueueTState and closes the bar.
        /// </summary>
        private void ClickQueueSpeedUp()
        {
            if (IsOpenMarchInfo)
            {
                if (_SpeedType == "OnSpeed")
                {
                    ComponentBase itemComp = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Items/ItemCommon", 0, 0);
                    if (itemComp == null) return;
                    (itemComp as ItemCommon).InitItemCommon((int)UseableItemType.ITEM_MARCH_SPEED_UP, WorldUIMain.Instance.MarchSpeenUpProcess, _marchInfo.marchId);
                }
                else if (_SpeedType == "OnSpeedErr")
                    Singleton<MessageTotalMgr>.Instance.PushMessage((int)GameTextItemEnum.TEXT_ERR_ON_SPEED_MARCH, false);
        
            }
            else
            {
                    if (QueueTState == (int)QueueFinishType.FINISH_SPEED_UP)//不足
                            {
                                    ComponentBase gameObj = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/QueueTimePrefab/QueueTimeSpeedUp", 0, 0);
                                    if (gameObj == null)
                                            return;
                                    if (type == (int)QueueTimeType.QUEUE_BUILDING || type == 2)
                                    {
                                            (gameObj as QueueTimeSpeedUp).InitQueueSpeedUp(type, index, _agrs);
                                    }
                                    else (gameObj as QueueTimeSpeedUp).InitQueueSpeedUp(type, index, -1);
                                    AudioClip audioEnter = GameAssetCache.LoadAudioClip((int)AssetType.UI_Missile, null);
                                    if (audioEnter != null)
                                    {
                                            BackSoundMgr.Instance.SoundRes.PlayOneShot(audioEnter);
                                    }
                            }
                            else
                            {
                                    if (QueueTState == 3)//联盟帮助
                                    {
                                            AudioClip audioPushSpeed = GameAssetCache.LoadAudioClip((int)AssetType.UI_Energy, null);
                                            if (audioPushSpeed != null)
                                            {
                                                    BackSoundMgr.Instance.SoundRes.PlayOneShot(audioPushSpeed);
                                            }
                                            WorldUIMain.Instance.OpenLastWeakGuide();
                                            Singleton<MessageTotalMgr>.Instance.PushMessage((int)GameTextItemEnum.MSG_ITEM_MIND_EVENT, false);
                                    }
                                    // Type 1 queues send their first arg with the request, all
                                    // others send "0". In mode 2, when that arg equals
                                    // AIRPLAY_MAKE, the guide step runs before sending.
                                    if (TimeInfo.args != null && TimeInfo.type == 1)
                                    {
                                            if (QueueTState == 2 && type == 1)
                                            {
                                                    if (int.Parse(TimeInfo.args.values[0]) == (int)AirPlayerState.AIRPLAY_MAKE)
                                                    {
                                                            Game.C2CGuide();
                                                    }
                                            }
                                            GameSendMsg.C2SQueueTimeSpeedUp(QueueTState, type, index, 0, TimeInfo.args.values[0], 1);
                                    }
                                    else
                                    {
                                            GameSendMsg.C2SQueueTimeSpeedUp(QueueTState, type, index, 0, "0", 1);
                                    }
                                    // Closed right after sending, without waiting for a reply.
                                    Close();
                            }
            }
        }

        /// <summary>
        /// Takes the first queue in the manager's list with this type; a building queue must also
        /// have args[3] equal to agss and a type 2 queue args[2] equal to agss, while other types
        /// take the first match. With no match the bar closes. Example: for a building with agss 5,
        /// entries whose args[3] is not 5 are skipped.
        /// </summary>
        public void InitQueueTimeBottomUI(QueueTimeType queuetype, int agss = 0)
        {
            _agrs = agss;
            List<PBQueueTimeInfo> listInfo = Game.QueTimeMgr.QueueTimeList;
            foreach (PBQueueTimeInfo info in listInfo)
            {
                if (info.type == (int)queuetype)
                {
                    if (queuetype == QueueTimeType.QUEUE_BUILDING)
                    {
                        if (int.Parse(info.args.values[3]) == _agrs)
                        {
                            // Activated before QueueTimeInfo, so OnEnable runs first with the old
                            // TimeInfo and QueueTimeInfo then overwrites what it set.
                            gameObject.SetActive(true);
                            QueueTimeInfo(info);
                            return;
                        }
                    }
                    else if(info.type == 2)
                    {
                        if (int.Parse(info.args.values[2]) == _agrs)
                        {
                            gameObject.SetActive(true);
                            QueueTimeInfo(info);
                            return;
                        }
                    }
                    else
                    {
                        gameObject.SetActive(true);
                        QueueTimeInfo(info);
                        return;
                    }
                }
            }
            Close();
        }
        /// <summary>
        /// Puts the bar into march mode; nothing in this class clears it again.
        /// </summary>
        bool IsOpenMarchInfo = false;
        private PBMarchInfo _marchInfo;
        /// <summary>
        /// Ignores null; otherwise stores the march, sets the label and speed mode, then recomputes
        /// the buttons, which disables the finish button for Assembly_War_A marches.
        /// </summary>
        public void InitMarchTimeBottomUI(PBMarchInfo marchInfo)
        {
                if (marchInfo != null)
                {
                        _marchInfo = marchInfo;
                        IsOpenMarchInfo = true;
                        SetMarchLaInfo();
                        QueueTimeStateInit();
                }
        }

        /// <summary>
        /// Maps the march state to label text and speed mode. M_RESETTLE sets only the label and
        /// keeps any _SpeedType left by an earlier march, and unlisted states change neither.
        /// </summary>
        private void SetMarchLaInfo()
        {
                if (_marchInfo.state == (int)MarchStateEnum.M_START)
                {
                        _SpeedType = "OnSpeed";
                        labName.text = ExlDataMgr.GetText((int)GameTextItemEnum.QUEUETIME_RETURN);
                }
                else if (_marchInfo.state == (int)MarchStateEnum.M_MOVEBACK)
                {
                        _SpeedType = "OnSpeed";
                        labName.text = ExlDataMgr.GetText((int)GameTextItemEnum.QUEUETIME_MOVE);
                }
                else if (_marchInfo.state == (int)MarchStateEnum.M_RESETTLE)
                        labName.text = ExlDataMgr.GetText((int)GameTextItemEnum.QUEUETIME_RESETTLE);
                else if (_marchInfo.state == 12)
                {
                        _SpeedType = "DontMove";
                        labName.text = ExlDataMgr.GetText((int)GameTextItemEnum.QUEUETIME_MISSILE);
                }
        }
        /// <summary>
        /// Stops the countdown and zeroes the slider before hiding, so a reused bar starts empty;
        /// hiding triggers OnDisable, which detaches the events.
        /// </summary>
        public void Close()
        {
                bol = false;
                if (queueSlider != null)
                        queueSlider.value = 0;
                gameObject.SetActive(false);
        }

        /// <summary>
        /// Main entry for queue mode. It copies the type, index and args, derives _agrs, the
        /// remaining seconds and the total span, builds both texts, applies the first text and
        /// button mode, and then starts the countdown. The order matters: SetQueueTimeShowInfo
        /// reads TimeInfo and type, and InitInfo shows the texts it builds.
        /// </summary>
        public void QueueTimeInfo(PBQueueTimeInfo info)
        {
                TimeInfo = info;
                type = info.type;
                index = info.index;
                args = info.args;
                if (info.type == (int)QueueTimeType.QUEUE_BUILDING)
                {
                    _agrs = int.Parse(info.args.values[3]);
                }
                else if (info.type == 2)
                {
                    _agrs = int.Parse(info.args.values[2]);
                }
                else
                {
                    _agrs = -1;
                }
                IsHelp = info.is_helped;
                float Time = info.endTime - Game.GetServerTimeMilliseconds() / 1000;
                d_delta = Time;
                // Example: beginTime 100 and finalTime 400 give AllTime 300; with 60 seconds left,
                // Update sets the slider to 240 / 300 = 0.8.
                AllTime = info.finalTime - info.beginTime;
                SetQueueTimeShowInfo();
                InitInfo();
                bol = true; 
             
        }


        /// <summary>
        /// Sets the finish button and the main button's mode. An Assembly_War_A march disables the
        /// finish button, and in state 12 the main button too. Otherwise the order is: a type 1
        /// queue under FreeTime seconds gets a free instant finish; a type whose slot entry reports
        /// 1, not yet helped, while in an alliance, gets alliance help; anything else gets
        /// speed-up. Update calls this each frame, so the button switches as soon as time drops
        /// below the limit.
        /// </summary>
        private void QueueTimeStateInit()
        {
            if ((_marchInfo != null && _marchInfo.marchType == (int)MarchType.Assembly_War_A))
            {
                if (FinishBtn != null)
                    FinishBtn.isEnabled = false;
            }
            else
            {
                if (FinishBtn != null)
                    FinishBtn.isEnabled = true;
            }

            if (_marchInfo != null && _marchInfo.marchType == (int)MarchType.Assembly_War_A && _marchInfo.state == 12)
            {
                if (timeListBtn != null)
                    timeListBtn.isEnabled = false;
                timeListBtnLab.color = new Color(142f / 255f, 142f / 255f, 142f / 255f);
            }
            else
            {
                if (timeListBtn != null)
                    timeListBtn.isEnabled = true;
                if (((int)d_delta < FreeTime) && type == 1)  //判断时间 如果时间小于vip可以秒的时间则 进行免费秒
                {
                    QueueTState = (int)QueueFinishType.FINISH_TIME_EVENT;
                    timeListBtnLab.text = ExlDataMgr.GetText((int)GameTextItemEnum.INSTANT_QUEUING);
                    timeListBtnLab.color = new Color(1, 1, 1, 1);
                    timeListBtn.normalSprite = "TY_anniu1_zi";
                    timeListBtn.hoverSprite = "TY_anniu1_zi";
                    timeListBtn.pressedSprite = "TY_anniu1_zi";

                    timeListBtnSpr.spriteName = "TY_anniu1_zi";
                    sliderForeg.spriteName = "TY_jindutiao";

                }
                else
                {
                    int supportState = ExlField_SlotsType.GetSlotsSupportHelp(type);
                    if (supportState == 1 && IsHelp == 0 && Game.AlliancesMgr.AllianceState)//当在联盟中而且求助按钮为真的情况下可以进行联盟帮忙操作。。否则都是去加速
                    {
                        QueueTState = (int)QueueFinishType.FINISH_ALLIANCE_HELP;
                        timeListBtnLab.text = ExlDataMgr.GetText((int)GameTextItemEnum.ITEM_ALLIANCE_HELP);
                        timeListBtnLab.color = new Color(1, 1, 1, 1);
                        timeListBtn.normalSprite = "TY_anniu1_zi";
                        timeListBtn.hoverSprite = "TY_anniu1_zi";
                        timeListBtn.pressedSprite = "TY_anniu1_zi";

                        timeListBtnSpr.spriteName = "TY_anniu1_zi";
                        sliderForeg.spriteName = "TY_jindutiao";
                    }
                    else
                    {
                        QueueTState = (int)QueueFinishType.FINISH_SPEED_UP;
                        timeListBtnLab.text = ExlDataMgr.GetText((int)GameTextItemEnum.GENERAL_SPEED_UP);
                        timeListBtnLab.color = new Color(1, 1, 1, 1);
                        timeListBtn.normalSprite = "TY_anniu1_zi";
                        timeListBtn.hoverSprite = "TY_anniu1_zi";
                        timeListBtn.pressedSprite = "TY_anniu1_zi";

                        timeListBtnSpr.spriteName = "TY_anniu1_zi";
                        sliderForeg.spriteName = "TY_jindutiao";
                    }
                }

            }


        }
        /// <summary>
        /// March speed mode set by SetMarchLaInfo and read by ClickQueueSpeedUp.
        /// </summary>
        private string _SpeedType;
        /// <summary>
        /// In march mode the bar redraws from the march record every frame; the queue countdown
        /// runs only while bol is true.
        /// </summary>
        void Update()
        {
            if (IsOpenMarchInfo&&_marchInfo!=null)
            {
                SetMarchInfo();
            }
                if (bol)
                {
                        // The label is written before the frame time is subtracted, so it shows
                        // the value left by the previous frame.
                        timeLab.text = DateTimeExtend.ToSmartTimeFormatString((int)d_delta);
                        d_delta -= Time.deltaTime;
                        double curTime = AllTime - d_delta;
                        queueSlider.value = (float)(curTime / AllTime);
                        if (type == 1)
                        {
                            // Type 1 queues are priced only for time beyond the free window: with
                            // 100 seconds left and FreeTime 31, the price is for 69 seconds.
                            SetNeedGold((int)d_delta - FreeTime);
                        }
                        else
                        {
                            SetNeedGold((int)d_delta);
                        }
                        QueueTimeStateInit();

                        // On expiry the countdown stops and a time-over message is sent with the
                        // client's UTC ticks, and type 1 queues also send their first arg.
                        if (d_delta <= 0)
                        {
                            d_delta = 0.1f;  //清除queueTime的过程中，不加上这个0.1秒，会触发timeover协议，所以特意添加
                            bol = false;
                            if (TimeInfo.type == 1 && TimeInfo.args != null)
                            {
                                GameSendMsg.C2SQueueTimeOver(type, index, System.DateTime.UtcNow.Ticks, TimeInfo.args.values[0]);
                            }
                            else
                            {
                                GameSendMsg.C2SQueueTimeOver(type, index, System.DateTime.UtcNow.Ticks, "0");
                            }
                            
                            Close();
                        }
                        // Every 3 seconds the name label alternates: InitShowInfo shows the
                        // detailed text and InitInfo the short one, except for type 2, where both
                        // show the detailed text.
                        TICKT_TIME -= Time.deltaTime;
                        if (TICKT_TIME <= 0)
                        {

                            if (changebol == true)
                            {
                                InitShowInfo();
                                TICKT_TIME = 3;
                                changebol = false;
                            }
                            else
                            {
                                InitInfo();
                                TICKT_TIME = 3;
                                changebol = true;
                            }
                        }
                }
        }

        /// <summary>
        /// Remaining seconds, lowered by frame time in Update and set again from server time in
        /// OnEnable and QueueTimeInfo.
        /// </summary>
        private double d_delta;
        /// <summary>
        /// Decides which text the next flip shows; true means the detailed text.
        /// </summary>
        private bool changebol = false;
        private double refreshCountTime = 0d;
        float startNextFrame;
        /// <summary>
        /// Shows remaining march time as targetTime minus curTime and progress as curTime over
        /// targetTime. curTime is only read here, never advanced, and bol is cleared once it
        /// reaches targetTime.
        /// </summary>
        private void SetMarchInfo()
        {
            if (_marchInfo.marchType == (int)MarchType.Assembly_War_A)
            {
                float itemCount = (_marchInfo.getCount) / _marchInfo.targetTime * _marchInfo.curTime;
                if (Time.realtimeSinceStartup > startNextFrame)
                {
                    startNextFrame = Time.realtimeSinceStartup + 3;
                }
                timeLab.text = DateTimeExtend.ToSmartTimeFormatString((int)((_marchInfo.targetTime - _marchInfo.curTime)));
            }
            else
            {
                timeLab.text = DateTimeExtend.ToSmartTimeFormatString((int)((_marchInfo.targetTime - _marchInfo.curTime)));
            }
            queueSlider.value = _marchInfo.curTime / _marchInfo.targetTime;
            if (_marchInfo.curTime >= _marchInfo.targetTime)
            {
                bol = false;
            }
            if (refreshCountTime > 0d)
            {
                refreshCountTime -= RealTime.deltaTime;
            }
            else
            {
                refreshCountTime = 1d;
            }


        }

        /// <summary>
        /// Types 7, 11 and 12 get fixed name colours (RGB 235/79/72, 83/201/88 and 226/194/97)
        /// before the detailed text is shown; other types keep the current colour.
        /// </summary>
        private void InitShowInfo()
        {
            Color mycolor;
            mycolor = new Color();
            if (type == 7)
            {
                mycolor.r = 235 / (float)255;
                mycolor.g = 79 / (float)255;
                mycolor.b = 72 / (float)255;
                mycolor.a = 1f;
                labName.color = mycolor;
            }
            else if (type == 11)
            {
                mycolor.r = 83 / (float)255;
                mycolor.g = 201 / (float)255;
                mycolor.b = 88 / (float)255;
                mycolor.a = 1f;
                labName.color = mycolor;
            }
            else if (type == 12)
            {
                mycolor.r = 226 / (float)255;
                mycolor.g = 194 / (float)255;
                mycolor.b = 97 / (float)255;
                mycolor.a = 1f;
                labName.color = mycolor;
            }

            labName.text = _LableShowInfoTwo;

        }


        /// <summary>
        /// Recomputes the button mode and applies the same type colours as InitShowInfo, then shows
        /// the short text, except for type 2, which keeps the detailed text.
        /// </summary>
        private void InitInfo()
        {
            QueueTimeStateInit();
            Color mycolor;
            mycolor = new Color();
            if (type == 7)
            {
                mycolor.r = 235 / (float)255;
                mycolor.g = 79 / (float)255;
                mycolor.b = 72 / (float)255;
                mycolor.a = 1f;
                labName.color = mycolor;
            }
            else if (type == 11)
            {
                mycolor.r = 83 / (float)255;
                mycolor.g = 201 / (float)255;
                mycolor.b = 88 / (float)255;
                mycolor.a = 1f;
                labName.color = mycolor;
            }
            else if (type == 12)
            {
                mycolor.r = 226 / (float)255;
                mycolor.g = 194 / (float)255;
                mycolor.b = 97 / (float)255;
                mycolor.a = 1f;
                labName.color = mycolor;
            }
            if (type != 2)
            {
                labName.text = _LableShowInfoOne;
            }
            else
            {
                if (labName.text != _LableShowInfoTwo)
                {
                        labName.text = _LableShowInfoTwo;
                }
            }
           

        }

        /// <summary>
        /// Splits the slot show string on '&amp;' into short texts and fills the slot template with
        /// names looked up by args. Building: args[1] gives the building row and args[2] fills the
        /// second slot. Types 7, 11 and 12: args[0] picks unlock, ship or tank mode and the short
        /// text index 0, 1 or 2. Airplane: args[0] picks part, make or fix. Type 10 uses the
        /// template as is, and type 2 uses the skill row from args[0] with args[1]. Other types
        /// keep texts from an earlier queue.
        /// </summary>
        private void SetQueueTimeShowInfo()
        {
            ExlRow nRow = null;
            string[] s_Show = ExlField_SlotsType.GetSlotsShowType(type).Split('&');

            ChangShowInfo = ExlField_SlotsType.GetSlotsShowInfo(type);

            string strChange = null;
            if (type == (int)QueueTimeType.QUEUE_BUILDING)
            {
                nRow = ExlDataMgr.Building.GetRowById(int.Parse(TimeInfo.args.values[1]));//args.values[1]就是 buildingtype  对应着building.txt
                if (s_Show != null && nRow != null)
                {
                    
                    _LableShowInfoOne = s_Show[0];
                    _LableShowInfoTwo = string.Format(ChangShowInfo,
                        ExlDataMgr.GetTranslation(nRow.GetRowField(ExlField_Building.BuildingName).ToString()),
                        TimeInfo.args.values[2].ToString());
                }
            }
            else if (type == 7 ||
                type == 11 ||
                type == 12
                )
            {
                if (s_Show != null)
                {
                    if (int.Parse(TimeInfo.args.values[0]) == (int)UnlockType.UNLOCK_BUILDINGGRID) //如果是1 则用args[1]去unlock.txt里面找
                    {
                        nRow = ExlDataMgr.Unlock.GetRowById(int.Parse(TimeInfo.args.values[1]));
                        strChange = s_Show[0];
                        if (nRow != null)
                        {
                            _LableShowInfoTwo  = ExlDataMgr.GetTranslation(nRow.GetRowField(ExlField_Unlock.UnlockName).ToString());
                        }

                    }

                    else if (int.Parse(TimeInfo.args.values[0]) == (int)UnlockType.UNLOCK_SHIPGRID)//如果是2 则用args[1]去ship.txt里面找
                    {
                        nRow = ExlDataMgr.Ship.GetRowById(int.Parse(TimeInfo.args.values[1]));
                        strChange = s_Show[1];
                        if (nRow != null)
                        {
                            _LableShowInfoTwo  = string.Format(ChangShowInfo,
                            ExlDataMgr.GetTranslation(nRow.GetRowField(ExlField_Ship.ShipName).ToString()),
                            TimeInfo.args.values[2]);
                        }
                    }
                    else if (int.Parse(TimeInfo.args.values[0]) == (int)UnlockType.UNLOCK_TANKGRID)
                    {
                        nRow = ExlDataMgr.Ship.GetRowById(int.Parse(TimeInfo.args.values[1]));
                        strChange = s_Show[2];
                        if (nRow != null)
                        {
                            _LableShowInfoTwo  = string.Format(ChangShowInfo,
                            ExlDataMgr.GetTranslation(nRow.GetRowField(ExlField_Ship.ShipName).ToString()),
                            TimeInfo.args.values[2]);
                        }
                    }
                        // Assigned even when args[0] matched none of the three modes, in which
                        // case the short text becomes null.
                        _LableShowInfoOne = strChange;
                }
            }
            else if (type == (int)QueueTimeType.QUEUE_AIRPLANE)
            {
                string planeName = string.Empty;
                // Part mode finds the plane through the make table's MakePlaneID, fix mode reads
                // the plane table directly, and make mode leaves planeName empty.
                if (int.Parse(TimeInfo.args.values[0]) == (int)AirPlayerState.AIRPLAY_PART)
                {
                    nRow = ExlDataMgr.AirPlaneMake.GetRowById(int.Parse(TimeInfo.args.values[1]));
                    if (nRow != null)
                    {
                        int makeId = (int)nRow.GetRowField(ExlField_AirPlaneMake.MakePlaneID);
                        ExlRow planeRow = ExlDataMgr.AirPlane.GetRowById(makeId);
                        if (planeRow != null)
                        {
                            planeName = ExlDataMgr.GetTranslation(planeRow.GetRowField(ExlField_AirPlane.PlaneName).ToString());
                        }
                    }
                }
                else if (int.Parse(TimeInfo.args.values[0]) == (int)AirPlayerState.AIRPLAY_FIX)
                {
                    nRow = ExlDataMgr.AirPlane.GetRowById(int.Parse(TimeInfo.args.values[1]));
                    if (nRow != null)
                    {
                        planeName = ExlDataMgr.GetTranslation(nRow.GetRowField(ExlField_AirPlane.PlaneName).ToString());
                    }
                }

                if (s_Show != null)
                {
                    if (int.Parse(TimeInfo.args.values[0]) == (int)AirPlayerState.AIRPLAY_PART) 
                    {
                        if (s_Show != null)
                        {
                            strChange = s_Show[0];
                            _LableShowInfoTwo = planeName;
                        }
                    }
                    else if (int.Parse(TimeInfo.args.values[0]) == (int)AirPlayerState.AIRPLAY_MAKE)
                    {
                        strChange = s_Show[1];
                        _LableShowInfoTwo = planeName;
                    }
                    else if (int.Parse(TimeInfo.args.values[0]) == (int)AirPlayerState.AIRPLAY_FIX)
                    {
                        strChange = s_Show[2];
                        _LableShowInfoTwo = string.Format(ChangShowInfo, planeName);
                    }
                    _LableShowInfoOne = strChange;
                }
            }
            else if(type == 10)
            {
                // Type 10 has no per-queue lookup, so the template itself becomes the detailed
                // text.
                strChange = s_Show[0];
                _LableShowInfoTwo = ChangShowInfo;
                _LableShowInfoOne = strChange;
            }
                    else if (type == 2)
                    {
                            nRow = ExlDataMgr.SkillType.GetRowById(int.Parse(TimeInfo.args.values[0]));//args.values[0]对应着techtype 就是SkillType.txt里面的skillId
                            strChange = s_Show[0];
                            _LableShowInfoTwo = string.Format(ChangShowInfo,
                                        ExlDataMgr.GetTranslation(nRow.GetRowField(ExlField_SkillType.SkillName).ToString()),
                                        TimeInfo.args.values[1]);
                                _LableShowInfoOne = strChange;

                    }

        }


}
