/*
 * Keeps the city queue timer panel in step with game state. OnEnable subscribes handlers to events
 * on Singleton<Game>, and OnDisable removes each of them. Most handlers end in initInfo, which
 * reads free counters from role data and sets the finish buttons of slots 0 and 1. It then
 * rebuilds the building, research, quest and making buttons through InitQueueTime and the march
 * rows through InitMarchInfoTime. March rows are pooled prefab instances under QueueTimeParent_5.
 * The static helpers at the end read Game.QueTimeMgr.QueueTimeList directly to answer questions
 * about research and plane queues.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using net_pb;

public class QueueTimeUI : MonoBehaviour
{
    public static Vector3 MarchQueueBtOne;
    public static Vector3 MarchQueueBtTwo;
    public static Vector3 MarchQueueBtThree;
    public static Vector3 MarchQueueBtFour;
    public static Vector3 MarchQueueBtFive;
    public static Vector3 MarchQueueBtSix;

    private net_pb.PBQueueTimeInfo TimeInfo;

    /// <summary>
    /// BtClose reads this tween's flag.
    /// </summary>
    public QueueTimeTween queueTimeTween;

    public CityTimeBt CityTimeBT;

    public QueueTimeBattleUI queueTimeBattleUi;

    private List<QueueTimeBuildList> TotalQueueTimeList = new List<QueueTimeBuildList>();

    /// <summary>
    /// Set in Awake. QueueTimeTween and the close helpers below reach the panel through it.
    /// </summary>
    public static QueueTimeUI Instance;

    public GameObject CityTimePanel;

    private bool isOpenTimePanel = false;


    public GameObject QueueTimeParent_5;

    public GameObject Panel;

    public bool isVipActive;
    public bool DragQueueMarch;

    /// <summary>
    /// QueueTimeTween.OpenClose clears isClick1 to isClick5 when its flag returns to 0.
    /// </summary>
    public bool isClick1;
    public bool isClick2;
    public bool isClick3;
    public bool isClick4;
    public bool isClick5;
    public bool isClick6;

    private GameObject timePrefab;
    private GameObject timeMarchPrefab;

    /// <summary>
    /// Pool of march rows. Rows are hidden rather than removed, and GetFreeQueueTimeMarchInfo hands
    /// them out again.
    /// </summary>
    private List<QueueTimeMarchInfo> TotalQueueTimeMarchInfoList = new List<QueueTimeMarchInfo>();
    private List<QueueTimeList> tempTimeList = new List<QueueTimeList>();
    private List<QueueTimeMarchInfo> tempMarchList = new List<QueueTimeMarchInfo>();

    /// <summary>
    /// True when the last InitMarchInfoTime found at least one march in a listed state.
    /// </summary>
    private bool IsShowMarchBt = false;

    private TweenState State = TweenState.TWEENDOWN;

    /// <summary>
    /// initInfo refreshes this and ResearchFreescount from role data entries 123 and 128, using 0
    /// when an entry is absent.
    /// </summary>
    public int freenscount;
    public int ResearchFreescount;

    /// <summary>
    /// Queue list size seen on the previous InitQueueTime pass. It lets one more pass run after the
    /// list empties.
    /// </summary>
    private int nextListCount = 0;

    /// <summary>
    /// QueueFreeTimes sets freeBtone for queue index 1 and freeBttwo for index 2.
    /// </summary>
    public bool freeBtone;
    public bool freeBttwo;

    public UISprite _LightLine5;

    /// <summary>
    /// Remaining seconds of the last buildTemp entry examined in Update, or -1 after QueueFreeTimes
    /// resets it.
    /// </summary>
    private float d_delta;

    /// <summary>
    /// Seconds below which QueueFreeTimes marks a queue as free to finish. It stays 30 until
    /// QueueFreeTime replaces it with the VIP limit.
    /// </summary>
    private int FreeTimes = 30;

    private bool FreeTimeIsBegin = true;

    private float AllTime;

    void OnEnable()
    {
        Singleton<Game>.Instance.QueueTimeFinshInMgr += QueueFreeTimes;
        // VIPLevel only refreshes FreeTimes; the other events rebuild the panel or its flags.
        Singleton<Game>.Instance.VIPLevel += QueueFreeTime;
        Singleton<Game>.Instance.QueueTimeUpdate += QueueTimeUpdate;
        Singleton<Game>.Instance.QueueTimeFinish += QueueTimeFinish;
        Singleton<Game>.Instance.S2CPlayerMarchInitEvt += InitMarchInfoTime;
        Singleton<Game>.Instance.S2CPlayerMarchChangeEvt += MarchInfoChange;
        Singleton<Game>.Instance.S2CWoundEvt += FleetHarm;
        Singleton<Game>.Instance.AllianceJoinOrCreate += AllianceJoin;
        Singleton<Game>.Instance.AllianceLeave += AllianceOut;
        Singleton<Game>.Instance.RoleDataUpdateTo += RoleDataUpdateTo;
        Singleton<Game>.Instance.GetPlane += GetPlane;
        Singleton<Game>.Instance.VIPTime += PlayVIPEffect;
        Singleton<Game>.Instance.FinishTimeUpdateEvt += FinishTimeEvt;
        // Unity runs this after Awake, so FreeTimes and Instance are already set when the first
        // rebuild happens.
        initInfo();
    }
    void FleetHarm()
    {
        initInfo();
    }
    void GetPlane()
    {
        initInfo();
    }
    public void initInfo()
    {
        // A missing key yields 0 instead of a failed dictionary lookup.
        if (Singleton<Game>.Instance.RoleData.ContainsKey(123))
        {
            freenscount = (int)Singleton<Game>.Instance.RoleData[123];
        }
        else
        {
            freenscount = 0;
        }

        if (Singleton<Game>.Instance.RoleData.ContainsKey(128))
        {
            ResearchFreescount = (int)Singleton<Game>.Instance.RoleData[128];
        }
        else
        {
            ResearchFreescount = 0;
        }


        // Falls back to the first CityTimeBt among the children when none is assigned; everything
        // below dereferences CityTimeBT.
        if (CityTimeBT == null)
        {
            CityTimeBT = GetComponentInChildren<CityTimeBt>();
        }

        // Slot 0 follows CheckBuildingQueue. Without a qualifying queue, its finish button is
        // cancelled and the manager's IsJustFinish is cleared; otherwise SetFinishBt(1) shows it.
        if (!Game.QueTimeMgr.CheckBuildingQueue())
        {                        
            CityTimeBT.cityTimeBtn[0].SetCanleFinishBt();
            Game.QueTimeMgr.IsJustFinish = false;
        }
        else
        {
            CityTimeBT.cityTimeBtn[0].SetFinishBt(1);
        }
        // Slot 1 follows the plane info: opt 0 cancels its finish button and also clears
        // IsJustFinish, while any other value calls SetFinishBt(9).
        if (Singleton<Game>.Instance.ClientRoleInfo.planeInfo.opt == 0) 
        {
           
            CityTimeBT.cityTimeBtn[1].SetCanleFinishBt();
            Game.QueTimeMgr.IsJustFinish = false;
        }
        else
        {
            CityTimeBT.cityTimeBtn[1].SetFinishBt(9);
        }
        // Order matters: FreeTime resets the buttons only when no queue exists, then InitQueueTime
        // fills them. MarchInfoChange(null) rebuilds the march rows, which InitQueueTime also does
        // when it does not return early, so rows can be built twice per call.
        FreeTime();
        InitQueueTime();
        MarchInfoChange(null);
    }


    public void RoleDataUpdateTo()
    {
        // Closes the loading indicator before rebuilding from the updated role data.
        LittleLoading.Close();
        initInfo();
    }

    public void AllianceOut()
    {
        initInfo();
    }
    public void AllianceJoin()
    {
        initInfo();
    }
    public void PlayVIPEffect()
    {
        initInfo();
    }
    private void FreeTime()
    {
        // With no queue at all, the building, research, quest and making buttons are put back into
        // their idle state.
        if (Game.QueTimeMgr.QueueTimeList.Count == 0)
        {
            CityTimeBT.FreetTime();         
            CityTimeBT.InitResearchs(false);
            CityTimeBT.QueustFreetTime();
            CityTimeBT.MakingFreetTime();
           
        }
    }
    private void OnDisable()
    {
        Singleton<Game>.Instance.VIPLevel -= QueueFreeTime;
        Singleton<Game>.Instance.QueueTimeUpdate -= QueueTimeUpdate;
        Singleton<Game>.Instance.QueueTimeFinshInMgr -= QueueFreeTimes;
        Singleton<Game>.Instance.QueueTimeFinish -= QueueTimeFinish;
        Singleton<Game>.Instance.S2CPlayerMarchInitEvt -= InitMarchInfoTime;
        Singleton<Game>.Instance.S2CPlayerMarchChangeEvt -= MarchInfoChange;
        Singleton<Game>.Instance.RoleDataUpdateTo -= RoleDataUpdateTo;
        Singleton<Game>.Instance.S2CWoundEvt -= FleetHarm;
        Singleton<Game>.Instance.AllianceJoinOrCreate -= AllianceJoin;
        Singleton<Game>.Instance.AllianceLeave -= AllianceOut;
        Singleton<Game>.Instance.VIPTime -= PlayVIPEffect;
        Singleton<Game>.Instance.GetPlane -= GetPlane;
        Singleton<Game>.Instance.FinishTimeUpdateEvt -= FinishTimeEvt;
    }

    private void Awake()
    {
        // Reads the VIP free-time limit first, so FreeTimes is ready before OnEnable's rebuild and
        // any QueueFreeTimes event.
        QueueFreeTime();
        Instance = this;
        // Each prefab loads here at most once; GetFreeQueueTimeMarchInfo loads the march prefab
        // again if it is still null.
        if (timePrefab == null)
        {
            timePrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/QueueTimePrefab/CommQueueTime", false);
        }
        if (timeMarchPrefab == null)
        {
            timeMarchPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/QueueTimePrefab/QueueTimeMarchInfo", false);
        }
    }


    /// <summary>
    /// Update recomputes countdowns at most once per this many real seconds.
    /// </summary>
    private float delayFormatTime = 1;

    float CountTime;

    /// <summary>
    /// buildTemp is the building queue snapshot from the last InitQueueTime; Update and
    /// QueueFreeTimes read it between rebuilds.
    /// </summary>
    List<net_pb.PBQueueTimeInfo> buildTemp = new List<PBQueueTimeInfo>();
    List<net_pb.PBQueueTimeInfo> makingTemp = new List<PBQueueTimeInfo>();
    List<net_pb.PBQueueTimeInfo> questTemp = new List<PBQueueTimeInfo>();

    private PBQueueTimeInfo FreeQueueTime = null;
    void Update()
    {
        // realtimeSinceStartup keeps advancing while Time.timeScale is 0, so this one-second tick
        // is not paused by scaled time.
        if (Time.realtimeSinceStartup > CountTime)
        {
            CountTime = Time.realtimeSinceStartup + delayFormatTime;
            if (buildTemp != null && buildTemp.Count > 0)
            {
                for (int i = 0; i < buildTemp.Count; i++)
                {
                    FreeQueueTime = null;
                    FreeQueueTime = buildTemp[i];
                    // Remaining seconds is endTime minus server milliseconds divided by 1000. For
                    // example, endTime 1000 with the server at 970000 ms gives 30. An overdue
                    // entry falls back to its full span, finalTime - beginTime. After the loop,
                    // FreeQueueTime and d_delta hold the last entry's values.
                    d_delta = FreeQueueTime.endTime - ((Game.GetServerTimeMilliseconds() / 1000));
                    AllTime = FreeQueueTime.finalTime - buildTemp[i].beginTime;
                    if (d_delta <= 0)
                    {
                     
                        d_delta = AllTime;
                    }

                    d_delta -= Time.deltaTime;
                }
            }
            else
            {
                FreeQueueTime = null;
            }
        }
    }

    /// <summary>
    /// 免费加速数（VIP充值获得免费时间）
    /// </summary>
    private void QueueFreeTime()
    {
        FreeTimes = Game.VIPMgr.GetVIPLimit(VIPEnum.FREE_TIME);
    }


    /// <summary>
    /// 队列状态初始化
    /// </summary>
    private void QueueTimeStateInit()
    { }

    private void QueueFreeTimes(QueueTimeType type, int indID, net_pb.PBQueueTimeInfo info)  //队列完成
    {
        // A null snapshot resets both free flags and the countdown and ignores the event.
        if (buildTemp == null)
        {
            FreeQueueTime = null;
            d_delta = -1;
            freeBtone = false;
            freeBttwo = false;
            return;
        }
        // indID picks which flag to recompute. The flag is cleared first and set again only for
        // info.type 1 with less than FreeTimes seconds left. For example, with FreeTimes 300, 120
        // s remaining sets it and 400 s leaves it false. Other indID values change nothing.
        if (indID == 1)
        {
            FreeQueueTime = null;
            d_delta = -1;
            freeBtone = false;
            if (info.type == 1)
            {
                float TimeDelta = info.endTime - Game.GetServerTimeMilliseconds() / 1000;

                if (TimeDelta < FreeTimes)
                {
                    freeBtone = true;
                }
            }
        }
        if (indID == 2)
        {
            FreeQueueTime = null;
            d_delta = -1;
            freeBttwo = false;
            if (info.type == 1)
            {
                float TimeDelta = info.endTime - Game.GetServerTimeMilliseconds() / 1000;

                if (TimeDelta < FreeTimes)
                {
                    freeBttwo = true;
                }
            }

        }
    }


    //透过时间更新ui

    private void FinishTimeEvt()
    {
        initInfo();
        // Requires QueueTimeTween.instance to be set. SetTweenOpen toggles the buttons only if
        // that flag is still 0.
        QueueTimeTween.instance.SetTweenOpen();
    }
   
    private void MarchInfoChange(net_pb.PBMarchInfo info)
    {
        // The changed march itself is ignored; the whole march list is rebuilt.
        InitMarchInfoTime();
    }
    private void ShowMarchInfoBt()
    {
        // The slot 4 button ends up visible only when IsShowMarchBt is true. When it is false, its
        // detail panel is hidden as well.
        CityTimeBT.cityTimeBtn[4].gameObject.SetActive(true);
        if (!IsShowMarchBt)
        {
            CityTimeBT.cityTimeInfoControl.cityTimePan[4].gameObject.SetActive(false);
            CityTimeBT.cityTimeBtn[4].gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// 完成
    /// </summary>
    /// <param name="type"></param>
    private void QueueTimeFinish(QueueTimeType type)  //队列完成
    {
        initInfo();
    }

    /// <summary>
    /// 更新
    /// </summary>
    /// <param name="qInfo"></param>
    private void QueueTimeUpdate(net_pb.PBQueueTimeInfo qInfo) //队列跟新
    {
        initInfo();
        InitQueueTime();
    }
    /// <summary>
    /// 获取空闲的队列--行军队列时间
    /// </summary>
    /// <returns></returns>
    private QueueTimeMarchInfo GetFreeQueueTimeMarchInfo()
    {
        // Reuses the first inactive non-null row and activates it before returning. A new row is
        // instantiated and added to the pool only when none is free.
        foreach (QueueTimeMarchInfo item in TotalQueueTimeMarchInfoList)
        {
            if (item != null && item.gameObject.activeSelf == false)
            {
                item.gameObject.SetActive(true);
                return item;
            }
        }

        if (timeMarchPrefab == null)
        {
            timeMarchPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/QueueTimePrefab/QueueTimeMarchInfo", false);
        }

        GameObject go = NGUITools.AddChild(QueueTimeParent_5, timeMarchPrefab);

        QueueTimeMarchInfo queueTimeMarch = go.GetComponent<QueueTimeMarchInfo>();
        TotalQueueTimeMarchInfoList.Add(queueTimeMarch);

        return queueTimeMarch;
    }



    private void SetTotalQueueTimeMarchVis(bool vis)
    {
        foreach (QueueTimeMarchInfo item in TotalQueueTimeMarchInfoList)
        {
            if (item != null && item.gameObject.activeSelf != vis)
            {
                item.gameObject.SetActive(vis);
            }
        }
    }

    private void SorteTimeListByType()
    {
        // Reorders MyBattleMarchInfoList in place by remaining time (targetTime - curTime),
        // largest first, over keys 0 to Count-1, skipping any missing key. For example, remaining
        // 5, 20, 10 at keys 0, 1, 2 become 20, 10, 5.
        int ListCount = Game.MyMarchListMgr.MyBattleMarchInfoList.Count;

        net_pb.PBMarchInfo MyBattleMarchInfoA = null;
        net_pb.PBMarchInfo MyBattleMarchInfoB = null;
        for (int i = 0; i < ListCount; i++)
        {
            if (Game.MyMarchListMgr.MyBattleMarchInfoList.ContainsKey(i))
            {
                MyBattleMarchInfoA = Game.MyMarchListMgr.MyBattleMarchInfoList[i];
                for (int j = (i + 1); j < ListCount; j++)
                {
                    if (Game.MyMarchListMgr.MyBattleMarchInfoList.ContainsKey(j))
                    {
                        MyBattleMarchInfoB = Game.MyMarchListMgr.MyBattleMarchInfoList[j];
                        if ((MyBattleMarchInfoA.targetTime - MyBattleMarchInfoA.curTime) < (MyBattleMarchInfoB.targetTime - MyBattleMarchInfoB.curTime))
                        {
                            Game.MyMarchListMgr.MyBattleMarchInfoList[i] = MyBattleMarchInfoB;
                            Game.MyMarchListMgr.MyBattleMarchInfoList[j] = MyBattleMarchInfoA;
                            MyBattleMarchInfoA = MyBattleMarchInfoB;
                        }
                    }
                }
            }
        }
    }

    private void InitQueueTime()
    {     
        // The two temp lists are refilled from scratch on each pass, while buildTemp is replaced
        // by the manager's result.
        if (makingTemp.Count != 0) {
            makingTemp.Clear();
        }      
        if (questTemp.Count != 0) {
            questTemp.Clear();
        }
        // Skips the rebuild only when the list is empty now and was empty last pass. The first
        // pass after the list empties still runs, so the buttons are refreshed.
        if (Game.QueTimeMgr.QueueTimeList.Count == 0 && nextListCount == 0)
        {
            return;
        }
        QueueTimeType QueueType = QueueTimeType.QUEUE_NULL;

        buildTemp = Game.QueTimeMgr.GetBuildingTimeInfo(QueueTimeType.QUEUE_BUILDING);
        if (buildTemp.Count != 0)
        {
            CityTimeBT.InitBuilding(buildTemp);
        }
        else
        {
            CityTimeBT.FreetTime();
        }

        //初始化研究队列
        CityTimeBT.InitResearchs(true);
 
        foreach (PBQueueTimeInfo Info in Game.QueTimeMgr.QueueTimeList)
        {
            QueueType = (QueueTimeType)Info.type;
            // A QUEUE_NULL entry ends the whole method at once, so the quest, making and march
            // updates, the sort and the nextListCount update below are skipped for that call.
            if (QueueType == QueueTimeType.QUEUE_NULL)
            {
                return;
            }
            //初始化任务队列
            if ((QueueType == QueueTimeType.QUEUE_ALLIANCE || QueueType == QueueTimeType.QUEUE_QUESTDAILY || QueueType == QueueTimeType.QUEUE_VIP))
            {
                questTemp.Add(Info);
            }

           
            //初始化生产维修队列
            if ((QueueType == QueueTimeType.QUEUE_BBSHIP || QueueType == QueueTimeType.QUEUE_HEALING || QueueType == QueueTimeType.QUEUE_FORGING || QueueType == QueueTimeType.QUEUE_DDSHIP || QueueType == QueueTimeType.QUEUE_CCSHIP))
            {
                makingTemp.Add(Info);
      
            }
        }
        //任务队列
        CityTimeBT.InitQuestion(questTemp);    
        CityTimeBT.InitRepairOrMaking(makingTemp);
        InitMarchInfoTime();

        // The sort runs after the rows are built, so the new order only affects later reads of
        // MyBattleMarchInfoList.
        SorteTimeListByType();
        // Remembering the count is what lets the next empty-list call return early.
        if (nextListCount != Game.QueTimeMgr.QueueTimeList.Count)
        {
            nextListCount = Game.QueTimeMgr.QueueTimeList.Count;
        }
    }
    /// <summary>
    /// 初始化行军队列信息
    /// </summary>
    public void InitMarchInfoTime()
    {

        int queueTimeMarchInfoListNum = 0;
        // Resets the show flag and hides every pooled row before the loop reactivates one row per
        // qualifying march.
        IsShowMarchBt = false;
        SetTotalQueueTimeMarchVis(false);
        if (QueueTimeParent_5.gameObject.transform.childCount > 0)
        {
            NGUITools.ClearChildren(QueueTimeParent_5.transform);
        }
        
        QueueTimeMarchInfo qMarchInfo;

        List<net_pb.PBMarchInfo> MarchPb = new List<PBMarchInfo>();
        foreach (KeyValuePair<int, net_pb.PBMarchInfo> i in Game.MyMarchListMgr.MyBattleMarchInfoList)
        {
            // Only marches in states 1, 2, 3, 5, 6, 7 and 12 get a row and count toward the total.
            if (i.Value.state == 1 || i.Value.state == 2 || i.Value.state == 3 || i.Value.state == 5 || i.Value.state == 6 || i.Value.state == 7 || i.Value.state == 12)
            {
                IsShowMarchBt = true;

                qMarchInfo = GetFreeQueueTimeMarchInfo();
                // The row name is "A" followed by 1000000 plus curTime minus targetTime. The d2
                // format does not apply to a string argument, so, for example, curTime 100 and
                // targetTime 160 give "A999940".
                qMarchInfo.gameObject.name = "A" + string.Format("{0:d2}", "" + (1000000f + (i.Value.curTime - i.Value.targetTime)));

                // The row gets the dictionary key and the march data; MarchPb keeps the same
                // marches for SrotMarch.
                qMarchInfo.InitQueueTimeMarchInfo(i.Key, i.Value);
                MarchPb.Add(i.Value);

                queueTimeMarchInfoListNum++;
            }
        }
        // No marches at all clears the slot 4 button. Marches in listed states set its timer to
        // the one with the smallest remaining time. Marches only in other states just make it
        // unclickable.
        if (Game.MyMarchListMgr.MyBattleMarchInfoList.Count == 0 && !IsShowMarchBt)
        {
            CityTimeBT.cityTimeBtn[4].SetClick(false);
            CityTimeBT.cityTimeBtn[4].IsMarchShow = false;
            CityTimeBT.cityTimeBtn[4]._LineSpr.value = 0;
        }
        else if (MarchPb != null && MarchPb.Count > 0)
        {
            CityTimeBT.cityTimeBtn[4].SetTimeMarch(SrotMarch(MarchPb));
        }
        else
        {
            CityTimeBT.cityTimeBtn[4].SetClick(false);
        }
        CityTimeBT.cityTimeBtn[4].SetTextMarchNum(queueTimeMarchInfoListNum);
        ShowMarchInfoBt();

        // Line4 is hidden for four rows or fewer, and this method never shows it again.
        if (queueTimeMarchInfoListNum <= 4)
        {
            CityTimeBT.cityTimeInfoControl.cityTimePan[4]._Line4.gameObject.SetActive(false);
        }
        // Asks the UITable to lay the rows out in its LateUpdate, after this frame's changes.
        QueueTimeParent_5.GetComponent<UITable>().RepositionLate();

    }

    net_pb.PBMarchInfo SrotMarch(List<net_pb.PBMarchInfo> MarchPb)
    {
        // Returns the march with the smallest targetTime - curTime. On ties the later one wins
        // because < fails for equal values; for example, remaining 30, 10, 10 returns the second
        // 10. The caller passes at least one item.
        net_pb.PBMarchInfo Temp = MarchPb[0];
        if (MarchPb.Count == 1) { return Temp; }

        foreach (net_pb.PBMarchInfo pb in MarchPb)
        {
            Temp = Temp.targetTime - Temp.curTime < pb.targetTime - pb.curTime ? Temp : pb;
        }

        return Temp;
    }


    public int QueueTimeStateGuidInterface(int QType)
    {
        GameDebug.Log("个数为：" + TotalQueueTimeList.Count);
        // Scans in list order and returns 0 at the first inactive entry. An active entry whose
        // QueueTState equals QType returns that value, and no match also returns 0.
        for (int i = 0; i < TotalQueueTimeList.Count; i++)
        {
            var _item = TotalQueueTimeList[i];
            if (!_item.gameObject.activeSelf)
            {
                return 0;
            }

            if (_item.QueueTState != -1)
            {
                if (_item.QueueTState == QType)
                {
                    return _item.QueueTState;
                }
            }
        }

        return 0;
    }
    public void AllClose()
    {
        // The button reset runs first, then the panel reset.
        BtClose();
        PanleClose();
    }
    public void PanleClose()
    {

        if (Instance != null)
        {
            // Works through the static Instance rather than this object.
            Instance.CityTimeBT.AllResetPostion();
            Instance.queueTimeBattleUi.ResetMarchBtnPosition();
        }
    }

    public void BtClose()
    {
        if (Instance == null)
        {
            return;
        }

        // Button positions are reset unless the tween flag is 1.
        if (Instance.queueTimeTween.flag != 1)
        {
            Instance.CityTimeBT.AllResetBtPostion();
        }
    }

    public static bool QueueTimeAcademyState(int AcademySkillID)
    {
        List<int> AcademySkillIds = new List<int>();
        // Collects the first argument of each type 2 queue as an id. A missing or non-numeric
        // argument is caught and recorded as 0, so asking for id 0 also matches such entries.
        foreach (var v in Game.QueTimeMgr.QueueTimeList)
        {
            if (v.type == 2)
            {
                int AcademyId = 0;
                try {
                    AcademyId = Int32.Parse(v.args.values[0]); 
                }
                catch { }
                AcademySkillIds.Add(AcademyId);
            }
        }

        // True when any collected id equals AcademySkillID.
        for (int i = 0; i < AcademySkillIds.Count; i++)
        {
            if (AcademySkillID == AcademySkillIds[i])
            {
                return true;
            }
        }

        return false;
    }

    public static PBQueueTimeInfo GetCurrentResearchQueue(int AcademySkillID)
    {
        // Uses the same parsing as QueueTimeAcademyState but returns the first matching type 2
        // entry itself, or null.
        foreach (var v in Game.QueTimeMgr.QueueTimeList)
        {
            if (v.type == 2)
            {
                int AcademyId = 0;
                try {
                    AcademyId = Int32.Parse(v.args.values[0]); 
                }
                catch { }
                if (AcademySkillID == AcademyId)
                {
                    return v;
                }
            }
        }

        return null;
    }

    // 判断制造队列中正在制造的飞机ID
    public static int ChipIdOfQueueTimeMakePlane()
    {
        int CurMakeChipId = -1;
        // Only the first type 9 entry is examined, because the loop breaks after it whatever its
        // first argument. Returns -1 when there is no type 9 entry or that argument is not "1",
        // the parsed second argument on success, and 0 if parsing fails.
        foreach (var v in Game.QueTimeMgr.QueueTimeList)
        {
            if (v.type == 9)
            {
                GameDebug.Log(v.args.values[0]);
                if (v.args.values[0] == "1") // 1 :制造
                {
                    try
                    {
                        CurMakeChipId = Int32.Parse(v.args.values[1]); // 1 : 芯片topid
                        break;
                    }
                    catch {CurMakeChipId = 0; }
                }
                break;
            }
        }

        return CurMakeChipId;
    }
    // 判断制造队列中正在升级的飞机ID
    public static int AirIdOfQueueTimeUpPlane()
    {
        int CurUpAirId = -1;
        // Also stops at the first type 9 entry. For argument "3", the id is the first '#' piece of
        // the third ';' segment of extend; for example, "x;y;57#12#3" gives 57. Fewer than three
        // segments keeps -1, and a parse failure gives 0.
        foreach (var v in Game.QueTimeMgr.QueueTimeList)
        {
            if (v.type == 9)
            {
                GameDebug.Log(v.args.values[0]);
                if (v.args.values[0] == "3") // 3 :升级
                {
                    try
                    {
                        String[] _extend = v.extend.Split(';');
                        if (_extend.Length > 2) {
                            string _upID1 = _extend[2]; //id1#id2#tolevel; 服务器加主飞机现升级飞机id
                            string[] _split = _upID1.Split('#');
                            if (_split.Length > 0) {
                                CurUpAirId = Int32.Parse(_split[0]);
                            }
                        }
                        break;
                    }
                    catch { CurUpAirId = 0; }
                }
                break;
            }
        }

        return CurUpAirId;
    }
}
