/*
 * Runs the new-player guide on top of the city and world UI. Each step is a row of the GuideDetail
 * table, and the step is handled according to that row's DetailType: a dialog, a pointing finger,
 * a camera tween, a jump on the world map, a special prefab or a building panel. judgeType
 * prepares a step by setting camera touch locks, closing other panels, storing the target and
 * reading the row's delay, and then calls Guide, which calls judgeType2 to show the step. The
 * Game.Guide event reaches FreshmanGuide, which moves to the next step by calling judgeType with
 * the Guide and Next fields of the stored row. All of these share the static Instance and ifGuide,
 * plus GuideId/GuidetailID, ToGuideID/ToGuideIDDetail, thisline and isShowMM.
 */
using UnityEngine;
using net_pb;
using System;
using System.Collections.Generic;

/// <summary>
/// ui新手引导管理类
/// </summary>
public  class UIGuideMgr : MonoBehaviour
{    
    /// <summary>
    /// Singleton access point for other classes. It is assigned in Awake, and again in
    /// FreshmanGuide if it is still null, so the most recently woken instance wins.
    /// </summary>
    public static UIGuideMgr Instance = null;
    /// <summary>
    /// Full-screen blocking overlay. It is switched on while a step is running and off when the
    /// step ends. ISGuideforExit treats an active Box as a guide in progress.
    /// </summary>
    public GameObject Box;
    /// <summary>
    /// Second overlay. It is switched off when a time-driven guide finishes, by guide 211 and by
    /// SendGoToCVP, and ISGuideforExit also checks it.
    /// </summary>
    public GameObject Box2;
    /// <summary>
    /// judgeType hides this overlay for guide ids 1, 3 and 8 and shows it for every other guide id.
    /// </summary>
    public GameObject Box3;
    /// <summary>
    /// Dialog instance. ShowGuideMM creates it from MMChild on first use and afterwards only
    /// reactivates it. Callback keeps Box on while it is visible.
    /// </summary>
    public GameObject GuideMM;
    /// <summary>
    /// Guide currently shown. judgeType2 sets it, judgeType sets it for guide 37, and Update moves
    /// it from 11 to 41.
    /// </summary>
    public int GuideId;
    /// <summary>
    /// Detail row id of the last step shown. judgeType2 stores the new ID only after logging, so
    /// during that call it still holds the previous step; 0 means no detail step yet.
    /// </summary>
    public int GuidetailID;   

    /// <summary>
    /// Pointer object. ShowFinger creates it from FingerPrefab as a child of this object; the other
    /// step types and CloseFinger only deactivate it.
    /// </summary>
    public GameObject Finger;
    private GameObject FingerPrefab;
    /// <summary>
    /// Row of the current step, kept only while that row's Next is not -1. FreshmanGuide advances
    /// from it, and Callback sends C2CGuide instead of judging the next trigger when it is set.
    /// </summary>
    public ExlRow thisline;
    /// <summary>
    /// True while a dialog-type or special-deal step is on screen. While it is true, FreshmanGuide
    /// ignores the server's next-step event.
    /// </summary>
    public bool isShowMM;

    public int TextGuideID;
    public int TextGuideDetailID;

    /// <summary>
    /// One-shot flag. Scale and Move set it, and Callback clears it, so one finished camera tween
    /// sends exactly one advance.
    /// </summary>
    private bool send;
    /// <summary>
    /// Global guide-active flag. gettype reads it, judgeType sets it to true, and settype(false)
    /// clears it.
    /// </summary>
    private static bool ifGuide;
    /// <summary>
    /// Makes Update run its block of entry trigger checks only once after FreshmanGuideMgr reports
    /// EnteredGameScene.
    /// </summary>
    private bool InitGameBeginedGuide;
    private GameObject MMChild;

    /// <summary>
    /// Set when the grayscale intro starts. Guide 3's first step restores colour only if it is set,
    /// and PrepareToShowShowGuideMM waits 2.8 s when it is set.
    /// </summary>
    private bool TrunGrayed;
    /// <summary>
    /// Recommended quest id read in Start. judgeType compares it with 1004 before starting guide 1.
    /// </summary>
    private int CommondQuestID;

    [HideInInspector]
    public bool GuideForGotoSeeBattle;
    /// <summary>
    /// Static flag. Start re-checks it only if it is already true on entry, and then keeps it only
    /// if all of the intro conditions still hold.
    /// </summary>
    public static bool  IsPlayStartAnimation = false;
    public CityCameraControl CityCro;
    private CityCameraControl WorldCro;

    /// <summary>
    /// March id taken from the single battle march that Update follows during guide 11.
    /// </summary>
    private int PiratemarchId;

    /// <summary>
    /// Starts as true. StartShowBottom acts only while it is false, and sets it back to true when
    /// it reveals the bar.
    /// </summary>
    private bool ShowBottom = true;


    /// <summary>
    /// Resets per-scene state, caches the two guide prefabs, hides both overlays and opens the
    /// loading screen before any guide can start.
    /// </summary>
    private void Awake()
    {
        Instance = this;
        thisline = null;
        ifGuide = false;
        send = true;
        FingerPrefab = GameAssetCache.LoadPrefab("Prefabs/FreshmanGuide/GuideFinger") as GameObject;
       MMChild= GameAssetCache.LoadPrefab("Prefabs/FreshmanGuide/GuideFreshman") as GameObject;       
        Box.SetActive(false);
        Box2.SetActive(false);
        EnterGameLoading.Open();
        GuideForGotoSeeBattle = false;
        // Looks up a GameObject named "Collider" carrying a CityCameraControl. settype, judgeType
        // and judgeType2 write CanTouchMove on it, so that object must exist when Awake runs.
        WorldCro = GameObject.Find("Collider").GetComponent<CityCameraControl>();
      
    }
    private void OnEnable()
    {
        // Subscribes the step handler and the resource-reply handler. OnDisable removes them with
        // new delegates of the same target and method, which C# delegate removal matches by
        // equality.
        Singleton<Game>.Instance.Guide += new Game.OnC2CGuide(this.FreshmanGuide);
        Singleton<Game>.Instance.GetARes += new Game.OnS2CGetARes(GetARes);
    }
    private void OnDisable()
    {
        Singleton<Game>.Instance.Guide -= new Game.OnC2CGuide(this.FreshmanGuide);         
        Singleton<Game>.Instance.GetARes -= new Game.OnS2CGetARes(GetARes);         
    }
    private void Start()
    {       
        // Worked example: the flag stays true only if the recommended quest is 1004, guide 1 has
        // not happened, the PowerPlant level is 0 and GamePlayerConfig.Guide is 1. With a
        // PowerPlant at level 1 the flag becomes false and the intro is skipped.
        if (IsPlayStartAnimation)
        {

            CommondQuestID = Game.QuestMgr.GetRecommonedQuestId();
            if (CommondQuestID == 1004 &&
                !Game.FreshmanGuideMgr.ifHappendByID(1) &&
                    Game.CityMgr.BuildLevel(BuildingType.PowerPlant) == 0 &&
                    GamePlayerConfig.Guide == 1)
            {
               IsPlayStartAnimation = true;
            }else{
               IsPlayStartAnimation = false;
            }
        }
        // Intro setup: grays the city, hides the top and bottom UI, and marks TrunGrayed so that
        // guide 3's first step later restores colour. It also shows Box and sets both audio
        // sources to full volume.
        if (IsPlayStartAnimation)
        {            
            if (GameFps.GetInstance() != null)
            {
                GameFps.GetInstance().logPost(21);
            }
            if (CityMainBackgroupMgr.Instance != null)
            {
                CityMainBackgroupMgr.Instance.ResetCityBackObjPos();
            }
            SetBackGray();
            SetUI(false);
            TrunGrayed = true;
            Box.SetActive(true);

            BackSoundMgr.Instance.SoundRes.volume = 1;
            BackSoundMgr.Instance.BackgroudSoundRes.volume = 1;
         
        }
        // Asks the guide manager to evaluate each trigger type once at start. The list matches
        // Update's entry checks, with GoToCVP added.
        JudgeifShowBottomItem();
        Game.FreshmanGuideMgr.judge(GuideTouchTypeEnum.ENTER_HALL);
        Game.FreshmanGuideMgr.judge(GuideTouchTypeEnum.AFTER_GRADE);
        Game.FreshmanGuideMgr.judge(GuideTouchTypeEnum.FINISH_QUEST);
        Game.FreshmanGuideMgr.judge(GuideTouchTypeEnum.ACCEPT_QUEST);
        Game.FreshmanGuideMgr.judge(GuideTouchTypeEnum.IS_UPGRADING);
        Game.FreshmanGuideMgr.judge(GuideTouchTypeEnum.VIP_Level);
        Game.FreshmanGuideMgr.judge(GuideTouchTypeEnum.GoToCVP);
        CommonClickEffect.InitCommonClickEffect(this.gameObject,this.gameObject.GetComponent<Camera>());
    }

    private void JudgeifShowBottomItem()
    {
    }

    

    private void StartShowBottom()
    {
        if (!ShowBottom)
        {
            if (WorldUIMain.Instance != null)
            {
                ShowBottom = true;
                WorldUIMain.Instance.BottomAll.SetActive(ShowBottom);
            }
        }
    }
   
    private void Update()
    {
        //第一次进游戏引导
        if (Game.FreshmanGuideMgr != null && Game.FreshmanGuideMgr.EnteredGameScene && !InitGameBeginedGuide)
        {
            // Runs at most once, on the first frame after the game scene is entered, because
            // InitGameBeginedGuide is set at the end of this block.
            Game.FreshmanGuideMgr.judge(GuideTouchTypeEnum.ENTER_HALL);
            Game.FreshmanGuideMgr.judge(GuideTouchTypeEnum.AFTER_GRADE);
            Game.FreshmanGuideMgr.judge(GuideTouchTypeEnum.FINISH_QUEST);
            Game.FreshmanGuideMgr.judge(GuideTouchTypeEnum.ACCEPT_QUEST);
            Game.FreshmanGuideMgr.judge(GuideTouchTypeEnum.IS_UPGRADING);
            Game.FreshmanGuideMgr.judge(GuideTouchTypeEnum.VIP_Level);
            InitGameBeginedGuide = true;
        }

        // During guide 11 in the world, with guide config 1 and exactly one battle march, the
        // camera follows that march's destination every frame. Changing GuideId to 41 once the
        // march reaches state 6 makes this condition false on the next frame, so JudgeAccecpGuide
        // is scheduled only once.
        if (GuideId == 11 && WorldUIMain.Instance.isInWorld&&GamePlayerConfig.Guide==1&&Game.MyMarchListMgr.MyBattleMarchInfoList!=null&&Game.MyMarchListMgr.MyBattleMarchInfoList.Count==1)
        {                
                // The list holds exactly one entry here, so the loop simply takes that entry's
                // march id.
                foreach (var item in Game.MyMarchListMgr.MyBattleMarchInfoList)
                {
                   PiratemarchId = item.Value.marchId;
                }
                WorldMarchMgr worldMarchMgr=World.Instance.GetWorldMarchMgr(PiratemarchId);
                if (worldMarchMgr!=null)
                {
                    Vector3 targetPixelPosition = worldMarchMgr.MarchGotoPosition;
                    // Centres the camera 100 pixels above the march target, over 0.3 s.
                    World.Instance.GotoPixelPosition(targetPixelPosition.x, targetPixelPosition.y+100, false, false, false, false, 0.3f);
                    if (!Box.activeSelf)
                    {
                        Box.SetActive(true);
                    }                
                    if (worldMarchMgr.myMarch!=null&&worldMarchMgr.myMarch.state==6)
                    {
                        GuideId = 41;
                        Invoke("JudgeAccecpGuide", 1.0f);
                    }
                }
            }         
    }

    /// <summary>
    /// Runs 1 s after the march reaches state 6. It drops the overlay and re-evaluates the
    /// ACCEPT_QUEST trigger.
    /// </summary>
    void JudgeAccecpGuide()
    {      
        Box.SetActive(false);
        Game.FreshmanGuideMgr.judge(GuideTouchTypeEnum.ACCEPT_QUEST);        
    }    
    
    public static bool gettype()
    {
        return ifGuide;
    }
    /// <summary>
    /// Passing true closes any open message box. Passing false ends guide mode and gives drag
    /// control back to both the city camera and the world camera.
    /// </summary>
    public void settype(bool type)
    {
        GameDebug.Log("设置引导 ======================= " + type);
        ifGuide = type;
        if (type)
        {
            CloseMessageBox();
        }else{
            CityCro.CanTouchMove = true;
            WorldCro.CanTouchMove = true;
        }
    }

    /// <summary>
    /// 判断服务器发的下一步引导,用于时间引导
    /// </summary>
    private void FreshmanGuide()
    {
        // Handler for the Game.Guide event, which the server's next-step message drives. It
        // restores Instance first, because the event may arrive before this instance has been
        // assigned.
        if (Instance == null)
        {
            Instance = this;
        }
        
        GameDebug.Log("-----------------------------------------收到新手下一步的消息--------------------------------------");
        // Dialog steps advance through their own UI, so the server's next-step event is ignored
        // while a dialog is showing.
        if (!isShowMM)
        {
            // A stored row means the current guide has more steps. For example, a stored row with
            // Guide 3 and Next 19 leads to judgeType(3, 19).
            if (thisline != null && thisline.FieldList != null)
            {
                judgeType((int)thisline.GetRowField(ExlField_GuideDetail.Guide), (int)thisline.GetRowField(ExlField_GuideDetail.Next));
                return;
            }
            // No stored row: for the listed time-driven guide ids, the finished guide is closed
            // locally, recorded with the manager, and the manager judges which guide comes next.
            if (ifGuide)
            {
                if (GuideId == 1 || GuideId == 2 || GuideId == 3 || GuideId == 4 ||
                    GuideId == 7 || GuideId == 8 || GuideId == 9 || GuideId == 21 || GuideId==101)
                {
                    GUIDebugger.AddDebugString("时间队列自动走完 结束了！: " + GuideId);
                    Box.SetActive(false);
                    settype(false);
                    Box2.SetActive(false);
                    CloseFinger();
                    Game.FreshmanGuideMgr.AddGuide(GuideId);
                    Game.FreshmanGuideMgr.judge(Game.FreshmanGuideMgr.Nexttype);
                }
            }            
        }
    }


    public  void judgeType(int guideid, int ID = 0)
    {
        // Touch lock rule: if the current detail is the last one (Next "-1") or no detail has run
        // yet, only the listed guide ids keep both cameras locked. In the middle of a guide, both
        // cameras are always locked.
        if (ExlField_GuideDetail.GetNextByID(GuidetailID) == "-1"||GuidetailID==0)
        {
            if (GuideId == 8 || GuideId == 3 || GuideId == 5 || GuideId==11 || GuideId==27 || GuideId == 33 || GuideId == 39 || GuideId ==210)
            {
                CityCro.CanTouchMove = false;
                WorldCro.CanTouchMove = false;
            }
            else
            {
                CityCro.CanTouchMove = true;
                WorldCro.CanTouchMove = true;
            }
          
        }else{
            CityCro.CanTouchMove = false;
            WorldCro.CanTouchMove = false;
        }

        // Guide ids 1, 3 and 8 run without Box3. All other guide ids turn it on if it is off.
        if (guideid == 1 || guideid == 3 || guideid == 8)
        {
            Box3.SetActive(false);
        }
        else
        {
            if (!Box3.activeSelf)
            {
                Box3.SetActive(true);
            }
        }
        GameDebug.Log(guideid + ":" +ID);
        GuideForGotoSeeBattle = false;
        // Duplicate-start guard. A second judgeType(5, 0) for the guide already targeted returns
        // here, so a repeated trigger does not restart the guide. Guide 1 always passes because
        // guideid must be greater than 1.
        if (ToGuideID == guideid && ToGuideIDDetail == ID && ID == 0  && guideid > 1)
        {
            return;
        }
        // Guide 37 only records its id and raises GuideForGotoSeeBattle; no step UI is shown for
        // it here.
        if (guideid == 37)
        {
            GuideId = guideid;
            GuideForGotoSeeBattle = true;
            return;
        }
        //收藏里面的任务出问题取消第一步
        if (CommondQuestID == 1004 && ID == 0 && guideid == 1)
        {            
            // Before guide 1 starts while quest 1004 is recommended, the recommended quest is
            // refreshed. If a PowerPlant already exists, the start is abandoned.
            CommondQuestID = Game.QuestMgr.GetRecommonedQuestId();
            if (Game.CityMgr.BuildLevel(BuildingType.PowerPlant) > 0)
            {
                GUIDebugger.AddDebugString("任务出错了！");
                return;
            }
        }

        // Clears competing UI before the step: the quest list is shown, weak guides are hidden and
        // the task UI is closed.
        if (AjustQuest.Instance != null)
        {
            AjustQuest.Instance.ShowQuest();
        }
        WorldUIMain.Instance.HideWeakGuide();
        if (TaskBtn.Instance != null)
        {
            TaskBtn.Instance.CloseTaskUI();
        }
       
        // The target is stored in fields because Guide reads ToGuideID and ToGuideIDDetail,
        // possibly after an Invoke delay. A newer judgeType call before the timer fires therefore
        // changes which step runs.
        ifGuide = true;
        ToGuideID = guideid;
        ToGuideIDDetail = ID;

        // Starting a new guide (detail 0) also dismisses the weak go-home and battle hints, the
        // air effect and any success or alliance-join popups.
        if (ToGuideIDDetail == 0)
        {
            WorldUIMain.Instance.SetGoHomWeakGuide(false);
            WorldUIMain.Instance.SetBattleGuideFalse();
            if (AirEffect.Instance != null)
            {
                AirEffect.Instance.PressDown2();
            }
            if (CVGetSuccessUI.Instance != null && CVGetSuccessUI.Instance.gameObject != null)
            {
                Destroy(CVGetSuccessUI.Instance.gameObject);
            }
            if (AllianceJoinTipUI.Instance != null && AllianceJoinTipUI.Instance.gameObject != null)
            {
                Destroy(AllianceJoinTipUI.Instance.gameObject);
            }
        }
        CloseMessageBox();
        BackPanel.Open();

        HideWeakGuideFinger();
        if (LoginRewardBtn.Instance != null)
        {
            LoginRewardBtn.Instance.SetWeakGuide(false);
        }
        PriateFinger.ClosePirateFinger();
        // isShowMM is set from the row's type before the delayed step runs, so a next-step event
        // that arrives during the delay is already ignored for dialog rows.
        JudgeShowMM();

        // Guide 23 at detail 118 only raises the overlay and marks a dialog as active. Guide is
        // not called for it here.
        if (GuideId == 23 && ToGuideIDDetail == 118)
        {
            isShowMM = true;
            Box.SetActive(true);
            return;
        }

        // The delay comes from the step's row. Detail 0 uses the guide's first detail row, and
        // guide 1's first step skips the lookup entirely. A Delay of 1.5, for example, runs Guide
        // through Invoke 1.5 s later; 0 runs it at once.
        if (ID == 0)
        {
            if (guideid == 1)
            {
                Guide();
            }
            else
            {
                float time = (float)(ExlDataMgr.GuideDetail.GetRowById(ExlField_GuideDetail.getFristGuideDetail(guideid)).GetRowField(ExlField_GuideDetail.Delay));
                if (time == 0)
                {
                    Guide();
                }
                else
                {
                    Invoke("Guide", time);
                }
            }
        } 
        else
        {
            float time = (float)(ExlDataMgr.GuideDetail.GetRowById(ID).GetRowField(ExlField_GuideDetail.Delay));
            if (time == 0)
            {
                Guide();
            }
            else
            {
                Invoke("Guide", time);
            }
        }
        //底部菜单是否需要特殊引导
        int bottomBtn=0;
        // Reads the bottom-button column from the same row that the delay came from. A value above
        // 0 is forwarded to Game.C2CShowBottomBtn, and the value 1 also re-shows the bottom bar
        // first.
        if (ID == 0)
        {
            bottomBtn = (int)(ExlDataMgr.GuideDetail.GetRowById
               (ExlField_GuideDetail.getFristGuideDetail(guideid)).GetRowField(ExlField_GuideDetail.BottomBtnID));
        }
        else
        {
            bottomBtn = (int)(ExlDataMgr.GuideDetail.GetRowById(ID).GetRowField(ExlField_GuideDetail.BottomBtnID));
        }
        if (bottomBtn > 0)
        {            
            if (bottomBtn == 1)
            {
                StartShowBottom();
            }
            Game.C2CShowBottomBtn(bottomBtn);
        }        
    }



    /// <summary>
    /// 弹跳过引导
    /// </summary>

    public void IFSkipMessage()
    {
        // Opens the skip-guide prompt, but only when the centre city UI root exists.
        GameObject prefab = GameAssetCache.LoadPrefab("Prefabs/FreshmanGuide/GuideSkipTips") as GameObject;
        if (WorldUIMain.Instance.CenterCityUI != null)
        {
            NGUITools.AddChild(WorldUIMain.Instance.CenterCityUI, prefab);
        }
    }
    /// <summary>
    /// 跳过全部引导
    /// </summary>
    public void SkipGuide()
    {
        // Skips every guide through the manager, then restores the hidden city UI, the bottom bar
        // and every bottom-bar button.
        Game.FreshmanGuideMgr.SkipAllGuide();
        Box.SetActive(false);
        SetUI(true);
        if (WorldUIMain.Instance != null)
        {
            WorldUIMain.Instance.BottomAll.SetActive(true);
            WorldBottomBtnControl Worldbuttom = WorldUIMain.Instance.BottomAll.transform.parent.gameObject.GetComponent<WorldBottomBtnControl>();
            if (Worldbuttom != null)
            {
                Worldbuttom.SetAllBtnTrue();
            }
        }
        
    }

    /// <summary>
    /// 重新开始引导
    /// </summary>
    public void DotSkipGuide()
    {
        // Restarts from guide 1's first step. Guide 1 is never blocked by judgeType's
        // duplicate-start guard.
        reminder = true;
        judgeType(1, 0);
    }
   

    public void CloseMessageBox()
    {
        // Cancels any message box under this object so that it cannot cover the guide UI.
        MessageBoxMgr message = this.gameObject.GetComponentInChildren<MessageBoxMgr>();
        if (message != null)
        {
            message.OnClickCancel2();
        }
    }

    public void SetBoxFalse()
    {
       // Defers the check by 0.1 s through Invoke. SetBoxFalse2 acts only when guide 23 is
       // current: it closes the overlays, ends guide mode and judges FINISH_QUEST.
       Invoke("SetBoxFalse2",0.1f);
    }
    void SetBoxFalse2()
    {
        if (GuideId == 23)
        {
            BackPanel.Close();
            Box.SetActive(false);
            CloseFinger();
            settype(false);
            Game.FreshmanGuideMgr.judge(GuideTouchTypeEnum.FINISH_QUEST);
        }
    }

    private void JudgeShowMM()
    {
        // The local variable hides the field, so this method only decides isShowMM and never
        // changes the stored step row. If the row is missing, isShowMM keeps its previous value.
        ExlRow thisline = null;
        if (ToGuideIDDetail == 0)
        {
            thisline = ExlDataMgr.GuideDetail.GetRowById(ExlField_GuideDetail.getFristGuideDetail(ToGuideID));
        }
        else
        {
            thisline = ExlDataMgr.GuideDetail.GetRowById(ToGuideIDDetail);
        }
        if (thisline != null)
        {

            int type = (int)(thisline.GetRowField(ExlField_GuideDetail.DetailType));
            if (type == 1)
            {
                isShowMM = true;
            }
            else
            {
                isShowMM = false;
            }
        }
    } 

    private void Guide()
    {
        // Runs either directly or through Invoke from judgeType. It always uses the stored target,
        // not values captured when the delay was scheduled.
        judgeType2(ToGuideID, ToGuideIDDetail);
    }

    private bool reminder;
    /// <summary>
    /// Target guide and detail id written by judgeType. They feed the duplicate-start guard,
    /// JudgeShowMM, Guide and the pirate checks.
    /// </summary>
    private int ToGuideID;
    private int ToGuideIDDetail;

    /// <summary>
    /// 引导不同类型处理
    /// </summary>
    private void judgeType2(int guideid, int ID = 0)
    {
        //医院引导控制
        if (guideid==5&&ID==31)
        {
            // Guide 5 at detail 31 needs the quest object visible before the step is shown.
            WorldUIMain.Instance.ShowQuestGameObject();
        }        
        DesTipMgr.CloseTip();
        GUIDebugger.AddDebugString("正在引导\t\t" + guideid + "\t\t" + ID);
        GuideId = guideid;
        BackPanel.Close();
        // Rows whose button is "4AllianceBtn" or "1questBtn" need the plain world UI view. These
        // rows close the teleport view and the mini-map, and close all panels except for guide 45.
        if (ExlField_GuideDetail.GetBtnsByID(ID) == "4AllianceBtn"||ExlField_GuideDetail.GetBtnsByID(ID)=="1questBtn")
        {
            if (Worldteleport.Instance != null)
            {
                Destroy(Worldteleport.Instance.gameObject);
                Worldteleport.Instance = null;
            }
            if (!WorldUIMain.Instance.isWorldUIView)
            {
                WorldUIMain.Instance.OnView();
            }
            if (guideid != 45)
            {
                WorldUIMain.Instance.CloseAllUIPanel();
            }            
            if (WorldLittleDiTuUI.Instance != null)
            {
                WorldLittleDiTuUI.Instance.Destroy();
            }
        }
        // Step logging. If there is no previous detail, nothing is logged for a first step, and
        // the guide's first detail row is logged for a later step. Otherwise the previous detail
        // is logged, raised to at least the guide's first row; for example, with a first row of 40
        // and a previous detail of 12, row 40 is logged.
        if (ID == 0 && GuidetailID == 0)
        {
        }
        else if (ID != 0 && GuidetailID == 0)
        {
            int ynGuide = ExlField_GuideDetail.getFristGuideDetail(GuideId);            
            Game.FreshmanGuideMgr.GuideLogAndSendMessage(GuideId, ExlField_GuideDetail.GetNewGuideID(ynGuide));
        }
        else
        {
            int fristIndex = ExlField_GuideDetail.getFristGuideDetail(GuideId);
            if (fristIndex > GuidetailID)
            {
                GuidetailID = fristIndex;
            }
            GameDebug.Log(GuidetailID + "老打点id === GuidetailID");
            Game.FreshmanGuideMgr.GuideLogAndSendMessage(GuideId, ExlField_GuideDetail.GetNewGuideID(GuidetailID));
         }
        // Looks at the row before the current one (ID - 1). Unless that row pointed at "QuestBG",
        // the weak-guide fingers are cleared.
        ExlRow laststep = ExlDataMgr.GuideDetail.GetRowById(ID - 1);
        if (laststep != null)
        {
            if (laststep.GetRowField(ExlField_GuideDetail.Param_1).ToString() != "QuestBG" )
            {
                HideWeakGuideFinger();
                if (LoginRewardBtn.Instance != null)
                {
                    LoginRewardBtn.Instance.SetWeakGuide(false);
                }
            }
        }
        // Updated only after logging, so that the logging above still saw the previous step.
        GuidetailID = ID;

        // The first step of guides 24 and 25 resets the air effect in the same way that judgeType
        // does for any new guide.
        if (ToGuideID == 24 || ToGuideID == 25)
        {
            if (ToGuideIDDetail == 0)
            {
                if (AirEffect.Instance != null)
                {
                    AirEffect.Instance.PressDown2();
                }
            }
        }


        // Guide 1's first step starts the same grayscale intro that Start can trigger.
        if (guideid == 1 && ID == 0)
        {
            SetBackGray();
            SetUI(false);
            TrunGrayed = true;           
        }

        if (guideid == 28 && ID == 0)
        {
            World.Instance.SetCameraSizeForGuide();
        }
        // Guide 3's first step after the intro slides the UI back in. The city grayscale goes off
        // at once, while the UI grayscale stays on until SetBackColored runs 2 s later.
        if (guideid == 3 && ID == 0 && TrunGrayed)
        {
            Invoke("SetBackColored", 2.0f);
            ShowUI();
            PlayElectSound();
             ScreenEffectCtrl.Instance.CityGrayscalecActive = false;
             ScreenEffectCtrl.Instance.UIGrayscalecActive = true;
        }
        if (ID == 0)
        {
            // For a new guide whose Guide row TouchType is not 11, the world UI view is reset.
            // Panels stay open for guide 45 and for guides 216 to 224, and an EnterCity value of 1
            // also changes scene.
            if ((int)ExlDataMgr.Guide.GetRowById(guideid).GetRowField(ExlField_Guide.TouchType) != 11)
            {
                    if (Worldteleport.Instance != null)
                    {
                        Destroy(Worldteleport.Instance.gameObject);
                        Worldteleport.Instance = null;
                    }
                    if (!WorldUIMain.Instance.isWorldUIView)
                    {
                        WorldUIMain.Instance.OnView();
                    }
                    if (guideid != 45 && (guideid < 216 || guideid > 224))
                    {
                        WorldUIMain.Instance.CloseAllUIPanel();
                    }
                    
                    if (WorldLittleDiTuUI.Instance != null)
                    {
                        WorldLittleDiTuUI.Instance.Destroy();
                    }
                    if ((int)ExlDataMgr.Guide.GetRowById(guideid).GetRowField(ExlField_Guide.EnterCity) == 1)
                    {
                        ChangeScene();
                    }
            }            
        }
        ExlRow thisline = null;
        if (ID == 0)
        {
            thisline = ExlDataMgr.GuideDetail.GetRowById(ExlField_GuideDetail.getFristGuideDetail(GuideId));

        }
        else
        {
            thisline = ExlDataMgr.GuideDetail.GetRowById(ID);
        }
        if (thisline != null)
        {
            // A StartSound other than "0" is played once in the row's language, except on dialog
            // rows (type 1).
            string StartSound = thisline.GetRowField(ExlField_GuideDetail.StartSound).ToString();
            int type = (int)(thisline.GetRowField(ExlField_GuideDetail.DetailType));
            if (StartSound != "0" && type != 1)
            {
                AudioClip havesound = GameAssetCache.LoadAudioClip(StartSound, ExlField_FunctionSound.GetSoundLanguage(StartSound));
                if (havesound != null)
                {
                    BackSoundMgr.Instance.SoundRes.PlayOneShot(havesound);
                }
            }
            // The step runs only if the row belongs to guideid and, for a nonzero ID, has exactly
            // that ID. Otherwise the method returns without showing anything.
            if ((int)thisline.GetRowField(ExlField_GuideDetail.Guide) == guideid && ((ID != 0 && (int)thisline.GetRowField(ExlField_GuideDetail.ID) == ID) || ID == 0))
            {
                // A Next of -1 marks the last step, so the stored row is cleared and FreshmanGuide
                // will not try to advance from it.
                if ((int)thisline.GetRowField(ExlField_GuideDetail.Next) == -1)
                {
                    this.thisline = null;
                }
                else
                {
                    this.thisline = thisline;
                }

                if ((DetailTypeEnum)((int)(thisline.GetRowField(ExlField_GuideDetail.DetailType))) == DetailTypeEnum.MM)
                {
                    ShowGuideMM(thisline);
                }


                else if ((DetailTypeEnum)((int)(thisline.GetRowField(ExlField_GuideDetail.DetailType))) == DetailTypeEnum.NORMAL
                    || (DetailTypeEnum)((int)(thisline.GetRowField(ExlField_GuideDetail.DetailType))) == DetailTypeEnum.CLICK
                    || (DetailTypeEnum)((int)(thisline.GetRowField(ExlField_GuideDetail.DetailType))) == DetailTypeEnum.MOVETOTARAGET
                    || (DetailTypeEnum)((int)(thisline.GetRowField(ExlField_GuideDetail.DetailType))) == DetailTypeEnum.BACK
                     || (DetailTypeEnum)((int)(thisline.GetRowField(ExlField_GuideDetail.DetailType))) == DetailTypeEnum.BACKF1
                    || (DetailTypeEnum)((int)(thisline.GetRowField(ExlField_GuideDetail.DetailType))) == DetailTypeEnum.HighLight)
                {
                    // In Guide21, a "SpeedUpBtn" step that has a following row is skipped when the
                    // player is not in an alliance. The early return also skips the guide 211 end
                    // and the drag restore below.
                    if (GuideId == (int)GuideEnum.Guide21 && ExlDataMgr.GuideDetail.GetRowById(GuidetailID) != null && ExlDataMgr.GuideDetail.GetRowById(GuidetailID + 1) != null &&
                            ExlDataMgr.GuideDetail.GetRowById(GuidetailID).GetRowField(ExlField_GuideDetail.Param_1).ToString() == "SpeedUpBtn"
                           && Game.AlliancesMgr.AllianceState == false)
                    {
                        Game.C2CGuide();
                        return;
                    }
                    else
                    {
                        ShowFinger(thisline);
                    }
                }
                else if ((DetailTypeEnum)((int)(thisline.GetRowField(ExlField_GuideDetail.DetailType))) == DetailTypeEnum.SCALE
                      || (DetailTypeEnum)((int)(thisline.GetRowField(ExlField_GuideDetail.DetailType))) == DetailTypeEnum.MOVE)
                {
                    // SCALE and MOVE rows both go to ShowMove, which receives the enum value as an
                    // int.
                    ShowMove(thisline, (int)((DetailTypeEnum)((int)(thisline.GetRowField(ExlField_GuideDetail.DetailType)))));
                }

                else if ((DetailTypeEnum)((int)(thisline.GetRowField(ExlField_GuideDetail.DetailType))) == DetailTypeEnum.AUTOMOVETOTARAGET)
                {
                    FindPirate(thisline);
                }
                else if ((DetailTypeEnum)((int)(thisline.GetRowField(ExlField_GuideDetail.DetailType))) == DetailTypeEnum.WANTEDPIRATE)
                {
                    WantedPirate(thisline);
                }
                else if ((DetailTypeEnum)((int)(thisline.GetRowField(ExlField_GuideDetail.DetailType))) == DetailTypeEnum.SPECIALDEAL)
                {
                    // Special deals mark isShowMM. The guide 3 intro waits 2.5 s so the UI can
                    // slide in; detail 244 first plays the aircraft effect and waits 4 s; any
                    // other row shows at once.
                    isShowMM = true;
                    if (guideid == 3 && ID == 0 && TrunGrayed)
                    {

                        WorldUIMain.Instance.CloseAllUIPanel();
                        PrepareToShowSpecialDeal(thisline, 2.5f);
                    }
                    else if (ID == 244)
                    {
                        PlayAirGoToMyCityEffect();
                        PrepareToShowSpecialDeal(thisline, 4.0f); 
                    }
                    else
                    {
                        SpecialDeal(thisline);
                    }
                }

                else if ((DetailTypeEnum)((int)(thisline.GetRowField(ExlField_GuideDetail.DetailType))) == DetailTypeEnum.GOTOPOSITION)
                {
                    GoToMyPosition(thisline);
                }
                else if ((DetailTypeEnum)((int)(thisline.GetRowField(ExlField_GuideDetail.DetailType))) == DetailTypeEnum.GOTOMYCVPCITY)
                {                                       
                    SendGoToCVP(thisline);
                }
                else if ((DetailTypeEnum)((int)(thisline.GetRowField(ExlField_GuideDetail.DetailType))) == DetailTypeEnum.FINDRES)
                {
                    FindRes(thisline);
                }
                else if ((DetailTypeEnum)((int)(thisline.GetRowField(ExlField_GuideDetail.DetailType))) == DetailTypeEnum.OCCUPYRES)
                {
                    OccupyRes(thisline);
                }
                else if ((DetailTypeEnum)((int)(thisline.GetRowField(ExlField_GuideDetail.DetailType))) == DetailTypeEnum.OpenBuilding)
                {
                    if (Worldteleport.Instance != null)
                    {
                        Destroy(Worldteleport.Instance.gameObject);
                        Worldteleport.Instance = null;
                    }
                    if (!WorldUIMain.Instance.isWorldUIView)
                    {
                        WorldUIMain.Instance.OnView();
                    }
                    WorldUIMain.Instance.CloseAllUIPanel();
                    if (WorldLittleDiTuUI.Instance != null)
                    {
                        WorldLittleDiTuUI.Instance.Destroy();
                    }
                    OpenBuilding(thisline);
                }
                // Guide 211 is ended as soon as its step has been dispatched.
                if (GuideId == 211)
                {
                    Game.FreshmanGuideMgr.EndGuide(GuideId);
                    Box2.SetActive(false);
                }



                // Once the last step is shown, both cameras can be dragged again.
                if(ExlField_GuideDetail.GetNextByID(GuidetailID) == "-1")
                {
                    CityCro.CanTouchMove = true;
                    WorldCro.CanTouchMove = true;
                    GameDebug.Log("可以拖动");
                }
             
                return;
            }    
               
        }
    }


    //隐藏与显示城市UI

    private void SetUI(bool temp)
    {
        // Shows or hides the top-right, top city and bottom UI groups together; nothing happens if
        // there is no world UI.
        if (WorldUIMain.Instance != null)
        {
            WorldUIMain.Instance.TopRight.SetActive(temp);
            WorldUIMain.Instance.TopCityUI.SetActive(temp);
            WorldUIMain.Instance.BottomUI.gameObject.SetActive(temp);
        }
    }
    private void PlayElectSound()
    {
    }
    //UI动画
    private void ShowUI()
    {
        if (WorldUIMain.Instance != null)
        {
            // Slides the bottom bar up from -230, the top bar down from 300 and the right bar in
            // from 100 on x, all to the origin after a 1 s delay. ResetToBeginning makes each
            // replay start from these from values.
            TweenPosition Bottom = WorldUIMain.Instance.ToMoveBottom.GetComponent<TweenPosition>();
            TweenPosition Top = WorldUIMain.Instance.ToMoveTop.GetComponent<TweenPosition>();
            TweenPosition Right = WorldUIMain.Instance.ToMoveRight.GetComponent<TweenPosition>();
            Bottom.from = new Vector3(0, -230, 0);
            Top.from = new Vector3(0, 300, 0);
            Right.from = new Vector3(100, 0, 0);
            Bottom.to = new Vector3(0, 0, 0);
            Top.to = new Vector3(0, 0, 0);
            Right.to = new Vector3(0, 0, 0);
            Bottom.delay =  1.0f;
            Top.delay =  1.0f;
            Right.delay =1.0f;
            Bottom.ResetToBeginning();
            Top.ResetToBeginning();
            Right.ResetToBeginning();
            Bottom.PlayForward();
            Top.PlayForward();
            Right.PlayForward();
            SetUI(true);
        }
        if (CityMainBackgroupMgr._Instance != null)
        {
            CityMainBackgroupMgr._Instance.GuideLaterMove();
        }
    }

    //背景灰白动画
    private void SetBackGray()
    {
        // Only the city grayscale is switched on here. ShowUI and SetBackColored later turn the
        // effects off in two stages.
        ScreenEffectCtrl.Instance.CityGrayscalecActive = true;
    }
    private void SetBackColored()
    {
        // Sends C2SAddNewGuide with the arguments as written, then clears the UI grayscale that
        // guide 3's first step left on.
        GameSendMsg.C2SAddNewGuide(-1, 10010011);
        ScreenEffectCtrl.Instance.UIGrayscalecActive = false;
    }

    //其他

    //顶大拇指
    ExlRow MMline;

    /// <summary>
    /// MMline is shared by both delayed paths. A second call before the timer fires replaces the
    /// row that will be shown.
    /// </summary>
    private void PrepareToShowSpecialDeal(ExlRow line, float wait)
    {
        Box.SetActive(true);
        MMline = line;
        if (wait > 0)
        {
            Invoke("TOShowSpecialDeal", wait);
        }
        else
        {
            SpecialDeal(line);
        }
    }

    private void PrepareToShowShowGuideMM(ExlRow line)
    {
        Box.SetActive(true);
        MMline = line;
        if (TrunGrayed)
        {
            // After the grayscale intro, the dialog waits 2.8 s; otherwise it is shown at once.
            Invoke("TOShowGuideMM", 2.8f);
        }else{
            ShowGuideMM(line);
        }
    }
    void TOShowGuideMM()
    {
        // The timer callback cannot take arguments, so the row is read back from MMline.
        if (MMline!=null)
        {
            ShowGuideMM(MMline);
        }
    }
    void TOShowSpecialDeal()
    {
        if (MMline != null)
        {
            SpecialDeal(MMline);
        }
    }
    //对话框

    private void ShowGuideMM(ExlRow line)
    {
        // Hides the finger and any weak-guide finger before the dialog opens. Open message boxes
        // are closed so they cannot cover it.
        isShowMM = true;
        Box.SetActive(true);
        HideWeakGuideFinger();
        if (Finger != null)
        {
            Finger.SetActive(false);
        }
        if (GuideMM == null)
        {
            // The dialog is instantiated once under the centre city UI and reused afterwards.
            GuideMM = NGUITools.AddChild(WorldUIMain.Instance.CenterCityUI, MMChild);
        }
        else
        {
            GuideMM.SetActive(true);
        }
        CloseMessageBox();
        FreshmanGuide GuideMsg = GuideMM.GetComponent<FreshmanGuide>();
        GuideMsg.Show();
        GuideMsg.InitGuide(line);
        GuideMsg.gameObject.SetActive(true);
    }
    //手指指向

    private void ShowFinger(ExlRow line)
    {
        // Hides any open dialog, then points the finger at the target described by the row. The
        // finger object is created on first use and reactivated later.
        Box.SetActive(true);
        if (GuideMM != null)
        {
            FreshmanGuide fmg = GuideMM.GetComponent<FreshmanGuide>();
            fmg.Hide(false);
        }
        if (Finger == null)
        {
            Finger = NGUITools.AddChild(this.gameObject, FingerPrefab);
        }
        else
        {
            Finger.SetActive(true);
        }
        CloseMessageBox();
        GuideFinger guideFinger = Finger.GetComponent<GuideFinger>();
        GameDebug.Log("显示手指" + (int)line.GetRowField(ExlField_GuideDetail.ID));
        guideFinger.InitGuideFinger(line);
    }
    //移动镜头

    private void ShowMove(ExlRow line, int type)
    {
        // Camera steps hide both the finger and the dialog. Detail 12 starts its camera move 1 s
        // late through moveLine, and every other detail starts at once.
        Box.SetActive(true);
        if (Finger != null)
        {
            Finger.SetActive(false);
        }
        if (GuideMM != null)
        {
            FreshmanGuide fmg = GuideMM.GetComponent<FreshmanGuide>();
            fmg.Hide(false);
        }
        if (GuidetailID == 12)
        {
            moveLine = line;
            Invoke("DelayToMove", 1.0f);
        }
        else
        {

            Scale(line);
            Move(line);
        }

    }
    /// <summary>
    /// moveLine holds the row for the delayed move. Moveline is the last row passed to Move, and
    /// Callback checks it when deciding how to advance.
    /// </summary>
    ExlRow moveLine;
    ExlRow Moveline;
    void DelayToMove()
    {
        if (moveLine!=null)
        {
            Scale(moveLine);
            Move(moveLine);
        }
    }
    public void CloseFinger()
    {
        if (Finger != null)
        {
            Finger.SetActive(false);
        }
    }

    //缩放镜头
    private void Scale(ExlRow line)
    {
        // Param_2 is the duration and Param_1 holds targets separated by '!'. The first part goes
        // to state 0, which only logs. float.Parse throws a FormatException if Param_2 is not
        // numeric.
        float longzoom = float.Parse(line.GetRowField(ExlField_GuideDetail.Param_2).ToString());
        string zoom1 = line.GetRowField(ExlField_GuideDetail.Param_1).ToString();
        string[] zoom2 = zoom1.Split('!');

        PlayCityTween(0, zoom2[0], longzoom);
        send = true;
    }



    //移动城市
    private void Move(ExlRow line)
    {
        // The second part of Param_1 starts the real camera tween. If Param_1 has no '!', no tween
        // is started here.
        Moveline = line;
        float longMove = float.Parse(line.GetRowField(ExlField_GuideDetail.Param_2).ToString());
        string zoom1 = line.GetRowField(ExlField_GuideDetail.Param_1).ToString();
        string[] zoom2 = zoom1.Split('!');
        if (zoom2.Length >= 2)
        {
            PlayCityTween(1, zoom2[1], longMove);
            send = true;
        } 
    }
    void TweenCameraScaleViewCallback()
    {
        Callback();
    }

    List<EventDelegate> tweenEvtList;
    TweenPosition CityTP;
    TweenScale CityTS;
    /// <summary>
    /// A fresh list with a single Callback delegate is built on every call. State 1 tweens the city
    /// camera from its current local position to (-9, 40, -25) over the given duration, adding a
    /// TweenPosition component if the camera has none.
    /// </summary>
    private void PlayCityTween(int state, string poss, float duration)
    {
        tweenEvtList = new List<EventDelegate>();
        tweenEvtList.Add(new EventDelegate(new EventDelegate.Callback(Callback)));
        string[] posArray = poss.Split(',');
        if (state==0)
        {
            GameDebug.Log("移动相机");        
        }
        if (state == 1)
        {
          if (CityTP == null)
            {
                CityTP = CityMainBackgroupMgr.Instance.CityCamera.GetComponent<TweenPosition>();
            }
            if (CityTP == null)
            {
                CityTP = CityMainBackgroupMgr.Instance.CityCamera.gameObject.AddComponent<TweenPosition>();
            }
            CityTP.from = CityMainBackgroupMgr.Instance.CityCamera.transform.localPosition;
            CityTP.to = new Vector3(-9, 40, -25);
            CityTP.duration = duration;
            // Registers Callback to run when the tween finishes; Callback removes it again.
            CityTP.SetOnFinished(tweenEvtList[0]);
            CityTP.ResetToBeginning();
            CityTP.PlayForward();
        }
    }

    private void ChangeScene()
    {
        // Switches scene only if the player is currently in the world view.
        if (WorldUIMain.Instance.isInWorld)
        {
            WorldUIMain.Instance.OnSceneChange(null, true);
        }
    }
    private void Callback()
    {
        if (CityTP != null)
        {
            // Removes its own delegate so that later tweens on the same component do not run this
            // callback again.
            CityTP.RemoveOnFinished(tweenEvtList[0]);
        }
        // Keeps the overlay only if a dialog is still visible on screen.
        if (GuideMM != null && GuideMM.activeSelf)
        {
            Box.SetActive(true);
        }
        else
        {
            Box.SetActive(false);
        }
        if (send)
        {
            send = false;
            // The advance happens once, because send is cleared first. A stored step row or a
            // moved row sends C2CGuide to the server; otherwise the manager judges the next
            // trigger.
            if (thisline != null || Moveline != null)
            {
                Game.C2CGuide();
            }
            else
            {
                Game.FreshmanGuideMgr.judge(Game.FreshmanGuideMgr.Nexttype);
            }
        }
    }

    /// <summary>
    /// Pirate tile found by FindPirate. DetailPirate2 later reads it.
    /// </summary>
    private WorldUnit unit;

    //查找海盗
    private void FindPirate(ExlRow line)
    {
        Box.SetActive(true);
        if (Finger != null)
        {
            Finger.SetActive(false);
        }
        if (GuideMM != null)
        {
            FreshmanGuide fmg = GuideMM.GetComponent<FreshmanGuide>();
            fmg.Hide(false);
        }

        // Param_1 is the pirate level and Param_2 a position value. If no unit is found, or x or y
        // is not positive, the guide given in the row's Guide field is ended instead.
        int level = int.Parse(line.GetRowField(ExlField_GuideDetail.Param_1).ToString());
        int pos = int.Parse(line.GetRowField(ExlField_GuideDetail.Param_2).ToString());
       unit = Game.PirateMgr.GetPirateUnit(level, pos, true);
       GameDebug.Log("第一次攻打海盗的等级 : 数" +level +":"+pos);
        if (unit == null || unit.x <=0 || unit.y <=0)
        {
            Game.FreshmanGuideMgr.EndGuide((int)line.GetRowField(ExlField_GuideDetail.Guide));
            return;
        }
        WorldUnit worldunit = World.TransformUnitToViewUnit(unit.x, unit.y);
        // The camera jumps to the pirate only while the world map is showing.
        if (WorldUIMain.Instance.isInWorld)
        {
            World.Instance.GotoPositionByUnit(unit.x, unit.y, true, true, 0.3f);
            GameDebug.Log("第一次攻打海盗的位置x : y" + unit.x + ":" + unit.y);
        }


    }  

    //查找资源
    public static int FindResType;
    /// <summary>
    /// Static state read outside this file. FindRes writes FindResType before sending the search
    /// request.
    /// </summary>
    public static bool StartFindRes;
    private void FindRes(ExlRow line)
    {
        FindResType=int.Parse(line.GetRowField(ExlField_GuideDetail.Param_1).ToString());
        Box.SetActive(true);
        GameDebug.Log("开始找资源");
        // In this class the result comes back either through the GetARes event handler or through
        // FindResOver.
        GameSendMsg.FindResForGuide();  
    }

    //占领资源
    private void OccupyRes(ExlRow line)
    {
        // Shows the pirate finger at a fixed UI position and turns on the resource info button in
        // the world.
        PriateFinger.OpenPirateFinger(false);
        PriateFinger.SetPosition(new Vector3(130, 55, 0));
        World.Instance.SetWorldRseInfoObjBtn(true);
    }
  
    private void GetARes(S2CRoleCreateRss info) 
    {
        // On success, the land change is applied and the camera moves to the tile. If the tile's
        // object is loaded, the tip text from the stored row is shown; a translation of "0" or
        // empty closes the tip instead. A missing tile or a failed reply ends the current guide.
        GameDebug.Log("收到资源 是否成功：" + info.isSuccess);
        if (info.isSuccess)
        {
            Game.S2CLandResChange(info.rss);
           WorldUnit worldunit = World.TransformLandToUnit(info.rss.point.x, info.rss.point.y);
            World.Instance.GotoPositionByUnit(worldunit.x, worldunit.y, false, true, 0.3f);
            WorldLandData reswordlanddata = World.Instance.GetWorldLandData(worldunit.x, worldunit.y, false);
            if (reswordlanddata != null && reswordlanddata.worldLandObj != null)
            {
                Box.SetActive(false);
                PriateFinger.OpenPirateFinger(false);
                Box.SetActive(false);
                string guideTitle = ExlDataMgr.GetTranslation(thisline.GetRowField(ExlField_GuideDetail.Text).ToString());
                if (guideTitle != "0" && guideTitle != string.Empty)
                {
                    float newY = (float)thisline.GetRowField(ExlField_GuideDetail.TextPositionY);
                    GuideTips.OpenGuideTips(Vector3.zero, newY);
                    GuideTips.Instance.InitGuideTips(thisline.GetRowField(ExlField_GuideDetail.BodyRes).ToString(),
                        thisline.GetRowField(ExlField_GuideDetail.Title).ToString(),
                        ExlDataMgr.GetTranslation(thisline.GetRowField(ExlField_GuideDetail.Text).ToString()),false);
                }
                else
                {
                     GuideTips.CloseGuideTips();
                }
            }
            else
            {
                GameDebug.Log("没有地块结束引导");
                Game.FreshmanGuideMgr.EndGuide(GuideId);
                Box.SetActive(false);
            }

        }
        else
        {
            Game.FreshmanGuideMgr.EndGuide(GuideId);
            Box.SetActive(false);
        }
        
    }

    public void FindResOver(WorldUnit unit)
    {
        // Same flow as GetARes, starting from a unit the caller already resolved. A null unit ends
        // the guide.
        if (unit != null)
        {
            World.Instance.GotoPositionByUnit(unit.x, unit.y, false, true, 0.3f);
            WorldLandData reswordlanddata = World.Instance.GetWorldLandData(unit.x, unit.y, false);
            if (reswordlanddata != null && reswordlanddata.worldLandObj != null)
            {
                Box.SetActive(false);
                PriateFinger.OpenPirateFinger(false);
                Box.SetActive(false);
                string guideTitle = ExlDataMgr.GetTranslation(thisline.GetRowField(ExlField_GuideDetail.Text).ToString());
                if (guideTitle != "0" && guideTitle != string.Empty)
                {
                    float newY = (float)thisline.GetRowField(ExlField_GuideDetail.TextPositionY);
                    GuideTips.OpenGuideTips(Vector3.zero, newY);
                    GuideTips.Instance.InitGuideTips(thisline.GetRowField(ExlField_GuideDetail.BodyRes).ToString(),
                        thisline.GetRowField(ExlField_GuideDetail.Title).ToString(),
                        ExlDataMgr.GetTranslation(thisline.GetRowField(ExlField_GuideDetail.Text).ToString()), false);
                }
                else
                {
                    GuideTips.CloseGuideTips();
                }
            }
            else
            {
                GameDebug.Log("没有地块结束引导");
                Game.FreshmanGuideMgr.EndGuide(GuideId);
                Box.SetActive(false);
            }

        }
        else
        {
            Game.FreshmanGuideMgr.EndGuide(GuideId);
            Box.SetActive(false);
        }
    }

    bool ifFindWantedPirate;

    //杀死海盗
    private void WantedPirate(ExlRow line)
    {
        // Only arms ifFindWantedPirate. The navigation itself waits for a later FindWantedPirate
        // call.
        Box.SetActive(true);
        if (Finger != null)
        {
            Finger.SetActive(false);
        }
        if (GuideMM != null)
        {
            FreshmanGuide fmg = GuideMM.GetComponent<FreshmanGuide>();
            fmg.Hide(false);
        }
        ifFindWantedPirate = true;       
    }    
    /// <summary>
    /// Counts FindWantedPirate retries. It is only ever incremented, so this object schedules at
    /// most 10 retries over its lifetime.
    /// </summary>
    private int Count = 0;
    public void FindWantedPirate()
    {
        // When armed, goes to PirateUnit, ends the guide if this was its last step, and marks the
        // finger as shown.
        if (ifFindWantedPirate)
        {
            GoToWantedPirate(PirateUnit);
            EndWantPirateGuide();
            ifshowFiger = true;
        }
        GameDebug.Log("现在没有引导攻打海盗显示1");
        ifFindWantedPirate = false;
        // Otherwise retries every 0.2 s until the finger has been shown or 10 retries have been
        // used, which is about 2 s in total.
        if (!ifFindWantedPirate && !ifshowFiger && Count < 10)
        {
            Count++;
            Invoke("FindWantedPirate", 0.2f);
            GameDebug.Log("引导检测次数" + Count);
        }
    }
    [HideInInspector]
    public WorldUnit PirateUnit = new WorldUnit();
    private void GoToWantedPirate(WorldUnit unit)
    {
        // The finger appears 0.3 s later, and only if the tile's object is loaded in the world
        // view and the current step row is missing or has DetailType 15.
        Box.SetActive(false);
        WorldLandData reswordlanddata = World.Instance.GetWorldLandData(unit.x, unit.y, false);
        if (reswordlanddata != null && reswordlanddata.worldLandObj != null && WorldUIMain.Instance.isInWorld)
        {
            GameDebug.Log("ToGuideIDDetail" + ToGuideIDDetail);
            ExlRow thisline = ExlDataMgr.GuideDetail.GetRowById(ToGuideIDDetail);
            if (thisline != null && (int)(thisline.GetRowField(ExlField_GuideDetail.DetailType)) != 15)
            {
                return;
            }
            GameDebug.Log("现在开始第一次制造飞机后引导攻打海盗显示2");
            Invoke("startFiger", 0.3f);
        }
        GameDebug.Log("现在没有引导攻打海盗显示2");  
    }
    void startFiger()
    {
        PriateFinger.OpenPirateFinger(false);
    }
    bool ifshowFiger;
    GameObject findObj;
    int num=0;
    void  GoOnFiger()
    {
        // Polls for the finger object. Like Count, num is never reset, so it re-opens the finger
        // at most 10 times.
        findObj = PriateFinger.GetFigerObj();
        if (findObj == null && num<10)
        {
            Invoke("startFiger", 0.2f);
            num++;
           GameDebug.Log("是否有引导框检测次数"+num);
        }
    }
    //结束打海盗引导
    private void EndWantPirateGuide()
    {
        // Finishes the guide only if the current detail row is its last step (Next -1): the guide
        // is recorded, guide mode is left and the next trigger is judged.
        ExlRow line = ExlDataMgr.GuideDetail.GetRowById(Instance.GuidetailID);
        if (line!=null&&(int)line.GetRowField(ExlField_GuideDetail.Next) == -1)
        {
            Game.FreshmanGuideMgr.AddGuide((int)line.GetRowField(ExlField_GuideDetail.Guide));
            settype(false);
            Game.FreshmanGuideMgr.judge(Game.FreshmanGuideMgr.Nexttype);
        }
    }
    //打海盗引导
    public void DetailPirate()
    {
        // Waits 0.5 s so that the world tiles can load before the pirate tile is checked.
        Invoke("DetailPirate2", 0.5f);
    }
    public void DetailPirate2()
    {
        // Uses the unit stored by FindPirate. The finger opens only for a step row of DetailType
        // 12; if the tile is not loaded, the overlay is simply dropped.
        WorldLandData reswordlanddata = World.Instance.GetWorldLandData(unit.x, unit.y, false);
        if (reswordlanddata != null && reswordlanddata.worldLandObj != null && WorldUIMain.Instance.isInWorld)
        {
            ExlRow thisline = ExlDataMgr.GuideDetail.GetRowById(ToGuideIDDetail);
            if (thisline != null)
            {
                if ((int)(thisline.GetRowField(ExlField_GuideDetail.DetailType)) != 12)
                {
                    return;
                }
                PriateFinger.OpenPirateFinger(false);
                Box.SetActive(false);
            }
        }
        else
        {
            Box.SetActive(false);
        }
    }

    //显示特殊物件

    private void SpecialDeal(ExlRow line)
    {
        // Removes the aircraft effect left by PlayAirGoToMyCityEffect. For detail 244 this means
        // the effect runs for the 4 s wait and is then replaced by the deal.
        if (AssistAir != null)
        {
            Destroy(AssistAir);
        }
        Box.SetActive(true);
        HideWeakGuideFinger();
        if (LoginRewardBtn.Instance != null)
        {
            LoginRewardBtn.Instance.SetWeakGuide(false);
        }
        if (Finger != null)
        {
            Finger.SetActive(false);
        }
        if (GuideMM != null)
        {
            FreshmanGuide fmg = GuideMM.GetComponent<FreshmanGuide>();
            fmg.Hide(false);
        }
        // Param_1 is the prefab path. The prefab may carry ship tips, an animation that takes
        // Param_2, and a type effect, and each is initialised only if present.
        string temp = line.GetRowField(ExlField_GuideDetail.Param_1).ToString();
        GameObject prefab = GameAssetCache.LoadPrefab(temp) as GameObject;
        GameObject specialobj = NGUITools.AddChild(WorldUIMain.Instance.CenterCityUI, prefab);
        CloseMessageBox();

        GuideShipTips shiptips = specialobj.GetComponent<GuideShipTips>();
        if (shiptips != null)
        {
            shiptips.InitGuideShipTips(line);
        }
        GuideShowAC specialAC = specialobj.GetComponentInChildren<GuideShowAC>();
        if (specialAC != null)
        {
            specialAC.Init(line.GetRowField(ExlField_GuideDetail.Param_2).ToString());
            GuideTypeEffect guideTypeEffect = specialobj.GetComponentInChildren<GuideTypeEffect>();
            if (guideTypeEffect != null)
            {
                guideTypeEffect.InitGuideTypeEffect(line);
            }
        }
    }
  
    //跳转到玩家城堡
    private void GoToMyPosition(ExlRow line)
    {
        // Only acts in the world view. If the role has no positive coordinates yet, HavenoPoint is
        // set so that ReGoToMyPosition can retry later.
        if (WorldUIMain.Instance.isInWorld)
        {
            WorldUnit position = World.TransformLandToPixel(Singleton<Game>.Instance.ClientRoleInfo.point.x, Singleton<Game>.Instance.ClientRoleInfo.point.y);
            if (Singleton<Game>.Instance.ClientRoleInfo.point.x <= 0 || Singleton<Game>.Instance.ClientRoleInfo.point.y<=0)
            {
                HavenoPoint = true;
                return;
            }
            World.Instance.GotoPixelPosition(position.x, position.y, true, false, false, false, 0.3f);                              
            GoToMyPosition2();
        }
    }


    private void SendGoToCVP(ExlRow line)
    {     
        // Ends the guide locally and records it. 1.5 s later the go-to-CVP message is sent,
        // GoToMyCity is set, and the next guide and pending level-up are handled.
        CloseFinger();
        Box2.SetActive(false);
        Box.SetActive(true);        
        settype(false);
        GuideTips.CloseGuideTips();
        Game.FreshmanGuideMgr.AddGuide(GuideId);
        Invoke("SendGoToCVPMsg", 1.5f);     
    }
    private void SendGoToCVPMsg()
    {       
        Box.SetActive(false);
        GameSendMsg.GoToCVP();
        GoToMyCity = true;         
        Game.FreshmanGuideMgr.judge(Game.FreshmanGuideMgr.Nexttype);     
        Game.FreshmanGuideMgr.pushOutLevelup();
    }


    /// <summary>
    /// Set after the go-to-CVP message is sent. Other classes read it through GetGotoMyCity and
    /// clear it through SetGotoMyCityFalse.
    /// </summary>
    private bool GoToMyCity;
    public bool GetGotoMyCity()
    {
        return GoToMyCity;
    }

    public void SetGotoMyCityFalse()
    {
        GoToMyCity = false;
    }
    private int PirateXIndex;
    private int PirateYIndex;
    public void PrePareToSendArmy(int x,int y)
    {
        // Stores the target tile for the next SendArmy call.
        PirateXIndex = x;
        PirateYIndex = y;
    }
    public void SendArmy()
    {
        // The level defaults to 7 and is replaced by the Param_1 of the first AUTOMOVETOTARAGET
        // row. If that value does not parse, the loop still stops and 7 is sent; a value of "3"
        // sends 3.
        int level=7;
        ExlRow markline = null; 
        for (int i = 0; i < ExlDataMgr.GuideDetail.GetRowCount(); i++)
        {
            markline = ExlDataMgr.GuideDetail.GetRowByIndex(i);
            if (markline != null
                && (DetailTypeEnum)((int)(markline.GetRowField(ExlField_GuideDetail.DetailType))) == DetailTypeEnum.AUTOMOVETOTARAGET)
            {
                try
                {
                    level = int.Parse(markline.GetRowField(ExlField_GuideDetail.Param_1).ToString());
                }
                catch
                {
                }             
                break;
            }
        }      
        GameSendMsg.C2SMarch(WorldMarchEnum.PVEAttack,
            PirateXIndex, PirateYIndex, -1, -1, 1, level
            , null, 0, -1, null, 0, 0, 0);
    }

    private bool HavenoPoint=false;
    public void ReGoToMyPosition()
    {
        // Acts only after GoToMyPosition found no coordinates. It raises the flag again if they
        // are still missing.
        if (!HavenoPoint)
        {
            return;
        }
        HavenoPoint=false;
        WorldUnit position = World.TransformLandToPixel(Singleton<Game>.Instance.ClientRoleInfo.point.x, Singleton<Game>.Instance.ClientRoleInfo.point.y);
        if (Singleton<Game>.Instance.ClientRoleInfo.point.x <= 0 || Singleton<Game>.Instance.ClientRoleInfo.point.y <= 0)
        {
            HavenoPoint = true;
            return;
        }
        World.Instance.GotoPixelPosition(position.x, position.y, true, false, false, false, 0.3f);
        GoToMyPosition2();
    }
    public void GoToMyPosition2()
    {
       
        WorldUnit position = World.TransformLandToUnit(Singleton<Game>.Instance.ClientRoleInfo.point.x, Singleton<Game>.Instance.ClientRoleInfo.point.y);
      
        // Opens the pirate finger in its own-city mode and shows the stored row's tip text, or
        // closes the tip when the text is "0" or empty.
        PriateFinger.OpenPirateFinger(true);
        Box.SetActive(false);
        string guideTitle = ExlDataMgr.GetTranslation(thisline.GetRowField(ExlField_GuideDetail.Text).ToString());
        if (guideTitle != "0" && guideTitle != string.Empty)
        {
            float newY = (float)thisline.GetRowField(ExlField_GuideDetail.TextPositionY);
            GuideTips.OpenGuideTips(Vector3.zero, newY);
            GuideTips.Instance.InitGuideTips(thisline.GetRowField(ExlField_GuideDetail.BodyRes).ToString(),
                thisline.GetRowField(ExlField_GuideDetail.Title).ToString(),
                ExlDataMgr.GetTranslation(thisline.GetRowField(ExlField_GuideDetail.Text).ToString()),false);
        }
        else
        {
            GuideTips.CloseGuideTips();
        }

    }



    /// <summary>
    /// 打开建筑物
    /// </summary>
    private void OpenBuilding(ExlRow line)
    {
        // Param_2 is a building type. The first matching city building opens its Dock, Shipyard,
        // Lab or Factory panel, and if the panel fails to open the method returns.
        Box.SetActive(true);
        if (Finger != null)
        {
            Finger.SetActive(false);
        }
        if (GuideMM != null)
        {
            FreshmanGuide fmg = GuideMM.GetComponent<FreshmanGuide>();
            fmg.Hide(false);
        }

        foreach (S2CBuildingInfo info in Game.CityMgr.MainCityInfo.building_info)
        {
            if (info.type == int.Parse(line.GetRowField(ExlField_GuideDetail.Param_2).ToString()))
            {
                if (info.type == (int)BuildingType.Dock)
                {
                    ComponentBase panel = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Dock/DockUI",0);
                    if (panel == null) return;
                    ((DockUI)panel).Init(info);
                }
                if (info.type == (int)BuildingType.ShipFactory)
                {
                    ComponentBase panel = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Shipyard/CCShipyardUI",0);
                    if (panel == null) return;
                    ShipFactoryUI factory = (ShipFactoryUI)panel;
                    factory.Init(info);
                }
                if (info.type == (int)BuildingType.Lab)
                {
                    ComponentBase panel = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/LabImproved/LabImprovedUI",0);
                    if (panel == null) return;
                    StrengthenAcademyUI labupgrade = (StrengthenAcademyUI)panel;
                    labupgrade.Init(info);
                }
                if (info.type == (int)BuildingType.Factory)
                {
                    ComponentBase panel = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Factory/FactoryUI",0);
                    if (panel == null) return;
                    AirPlaneUI airplane = (AirPlaneUI)panel;
                    airplane.Init(info);
                }
            }
        }
    }


    private GameObject AssistAir;
    /// <summary>
    /// 飞机飞向玩家城堡
    /// </summary>
    private void PlayAirGoToMyCityEffect()
    {

        // Places the battle animation under the World object at (400, 500, 0) with its attack and
        // bullet parts hidden. It is kept in AssistAir so that SpecialDeal can remove it.
        GameObject prefab = GameAssetCache.LoadPrefab("Prefabs/World/BattleAnimation") as GameObject;
        GameObject centerWorldUI = World.Instance.gameObject;
        if (prefab != null)
        {
            AssistAir = NGUITools.AddChild(centerWorldUI, prefab);
            AssistAir.transform.localPosition = new Vector3(400, 500, 0);
            if (AssistAir != null)
            {
                BattleAnimation FreshmanUI = AssistAir.GetComponent<BattleAnimation>();
                if (FreshmanUI != null)
                {
                    FreshmanUI.AirAttack.SetActive(false);
                    FreshmanUI.Bullet.SetActive(false);
                    FreshmanUI.InitForGuide();
                }
            }
        }
    }
    //弱引导UI
    private void HideWeakGuideFinger()
    {
        // Clears the quest weak-guide fingers. judgeType, judgeType2, ShowGuideMM and SpecialDeal
        // call this before showing a step.
        if (AjustQuest.Instance != null)
        {
            AjustQuest.Instance.HideThisFinger(0);
            AjustQuest.Instance.CloseQuestFinger();
        }        
    }                   
    //点击界面出现弱引导自由指引
    public void ShowWeakGuideFreshman(string des)
    {
        // Closes every open panel before adding the weak-guide prompt with the given text.
        WorldUIMain.Instance.CloseAllUIPanel();

        GameObject prefab = GameAssetCache.LoadPrefab("Prefabs/FreshmanGuide/WeakGuideFreshman") as GameObject;
        GameObject specialobj = NGUITools.AddChild(WorldUIMain.Instance.CenterCityUI, prefab);
        WeakGuideFreshman WeakGuide = specialobj.GetComponent<WeakGuideFreshman>();
        if (WeakGuide != null)
        {
            WeakGuide.InitWeakGuideFreshman(des);
        }
    }

    public bool ISGuideforExit()
    {
        // Reports a guide in progress if the guide flag is set or if the dialog, finger, Box or
        // Box2 is visible; otherwise it returns false.
        if (gettype())
        {
            return true;
        }
        if (GuideMM != null && GuideMM.activeSelf)
        {
            return true;
        }
        if (Finger != null && Finger.activeSelf)
        {
            return true;
        }
        if (Box.activeSelf)
        {
            return true;
        }
        if (Box2.activeSelf)
        {
            return true;
        }
        if (AccountUIPanel.ISFaceBookLinkFaild)
        {
            return false;
        }
        return false;
    }

    public bool IfCanOnclick()
    {
        // Clicks are allowed only at guide 1 detail 7, guide 3 detail 19 and guide 8 with no
        // detail.
        if ((GuideId == 1 && GuidetailID == 7) || (GuideId == 3 && GuidetailID == 19) || (GuideId == 8 && GuidetailID == 0))
        {
            return true;
        }
        return false;
    }
}
