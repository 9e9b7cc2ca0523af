/*
 * Runs a battle panel for a contested map site, showing one attacker and one defender plus
 * scrolling lists of queued attacker and defender marches. InitMiracleRss is the entry point: it
 * stores the site, fills the title and description from table data and asks the server to open the
 * war view. Server events then switch the panel between a no-defender, a waiting and a result
 * layout, each passing first through MiracleSateComFun, and they rebuild, insert, update or delete
 * list rows. Rows are pooled in AttackList and DefenderList and placed at y = -TitleIndex * byy.
 * Most war state is read from and written to Game.MiracleMgr.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using net_pb;

/// <summary>
/// A UI component that publishes its live instance through the static Single so that row and popup
/// objects can reach it; all server handlers are hooked in OnEnable and unhooked in OnDisable.
/// </summary>
public class MiracleActioningUI : ComponentBase
{

    /// <summary>
    /// Filled in InitMiracleRss with the site title taken from the text tables or the building
    /// table.
    /// </summary>
    public UILabel titleText;//希本名称

    /// <summary>
    /// Parent under which InitInfos creates the single info popup.
    /// </summary>
    public GameObject titlePrent;

    /// <summary>
    /// Container for the defender rows; GetDefenderInfo creates new rows under it, and it is hidden
    /// by MiracleFightingComFun and shown again once a defender exists.
    /// </summary>
    public GameObject miracleGuardParent;//防守父物体

    /// <summary>
    /// Container for the attacker rows, handled like miracleGuardParent but from the attacker list.
    /// </summary>
    public GameObject miracleActionParent;//攻击父物体
    
    /// <summary>
    /// Panel that SetDoubleInfo fills from the current title's defender_march and InitGuardTitle
    /// then populates.
    /// </summary>
    public MiraclePlayerInfo miracleGuardInfo;//对方信息
    
    /// <summary>
    /// Panel that SetDoubleInfo fills from the current title's attacker_march and InitActionTitle
    /// then populates.
    /// </summary>
    public MiraclePlayerInfo miracleActionInfo;//自己信息

    /// <summary>
    /// Only turned on in the no-action state when a defender march is present.
    /// </summary>
    public GameObject miraclePlayerInfo;//vs
    
    [HideInInspector]
    public MiracleActionTitleInfo loseTitleInfo;//失败者信息

    /// <summary>
    /// Countdown label; Update rewrites it every frame while IsShowActionTime is true.
    /// </summary>
    public UILabel actionTime;//时间

    /// <summary>
    /// Label rebuilt every frame by Update while it is active; moved to y 13 when DefenceLabel
    /// shows and to y -3 when it is hidden.
    /// </summary>
    public UILabel guardTime;//总时间

    /// <summary>
    /// Shows "defendValue / maxDefendValue" from the latest defend info.
    /// </summary>
    public UILabel DefenceLabel;
    
    /// <summary>
    /// Turned on by the waiting and result states after updateTime is set, and off in
    /// MiracleSateComFun, so the countdown never runs with a stale time.
    /// </summary>
    private bool IsShowActionTime = false;//显示时间
    
    private bool IsShowResutTime = false;//显示时间

    //==============================================

    private int TweenIndex = 0;//哪一个坐标在空降

    public UILabel actionInfo;

    public UILabel guardInfo;

    /// <summary>
    /// Loaded in Awake and cloned by GetAttackInfo when no inactive attacker row is left in the
    /// pool.
    /// </summary>
    private GameObject miracleActionTitlePrefab;//攻击列表对象

    /// <summary>
    /// Loaded in Awake and cloned by GetDefenderInfo when no inactive defender row is left in the
    /// pool.
    /// </summary>
    private GameObject miracleGuardTitlePrefab;//防守列表对象

    /// <summary>
    /// Pool of attacker rows: entries are added but never removed here; an inactive entry is a free
    /// slot that GetAttackInfo hands out again.
    /// </summary>
    private List<MiracleActionTitleInfo> AttackList = new List<MiracleActionTitleInfo>();//攻击列表

    /// <summary>
    /// Pool of defender rows with the same reuse rule as AttackList.
    /// </summary>
    private List<MiracleActionTitleInfo> DefenderList = new List<MiracleActionTitleInfo>();//防守列表



    /// <summary>  添加动画标识  </summary>
    private bool IsPlayAdd = false;


    /// <summary>
    /// 奇迹战争继承对象
    /// </summary>
    public static MiracleActioningUI Single;
    /// <summary>
    /// Vertical distance between list rows; a row with index 3 sits at y = -3 * 40 = -120.
    /// </summary>
    public static float byy = 40;//忙距

    /// <summary>
    /// Shown by the waiting and result states and by the no-action state when a defender is
    /// present.
    /// </summary>
    public GameObject LoopEff;//循环的动画

    public GameObject VsEff;//Vs

    public GameObject LiftEffLose;//左边胜负

    public GameObject RightEffLose;//右边胜负
    /// <summary>
    /// Hidden in OnDisable and ClosePanle along with the other effects.
    /// </summary>
    public GameObject qiuEff;//种的夜光球

    [HideInInspector]
    public float updateTime = 0;

    /// <summary>
    /// Created once by InitInfos; MiracleSateComFun and ShowPopInfo dereference it, so InitInfos
    /// must have run before any state event or popup call.
    /// </summary>
    private MiracleActionInfoPop miracleActionInfoPop;

    private GameObject _miracleActionInfoPopPre;

    /// <summary>
    /// Entry to the history view, shown only in the result state and hidden again by
    /// MiracleSateComFun.
    /// </summary>
    public GameObject ActionResult;//历史的入口

    private GameObject _MiracleHistory;
    
    /// <summary>
    /// Placeholder shown by SetEmptyInfo when there is no defender; its label MiracleEmptyLa
    /// carries the site description.
    /// </summary>
    public GameObject MiracleEmpty;

    public UILabel MiracleEmptyLa;

    /// <summary>
    /// Prefix placed before the seconds in the countdown text; the waiting and result states each
    /// load their own table text into it.
    /// </summary>
    private string upString = null;

    /// <summary>
    /// Attacker row currently highlighted; kept so the old highlight can be switched off when
    /// another row is chosen.
    /// </summary>
    private MiracleActionTitleInfo _MirActionInfoShow;

    /// <summary>
    /// Defender row currently highlighted, handled like _MirActionInfoShow.
    /// </summary>
    private MiracleActionTitleInfo _MirGuardInfoShow;

    /// <summary>
    /// Site state seen when the panel was opened or when the list arrived; ChangeState closes the
    /// panel once a pushed state differs from it.
    /// </summary>
    private int _JustMiracleState;

    /// <summary>
    /// Site opened through InitMiracleRss; while null, InitActionList ignores march lists and
    /// OnDisable sends no close message.
    /// </summary>
    private PBRss pbRss;

    private float InTime;

    /// <summary>
    /// Role id of the shown attacker, used to match avatar replies in s2cGetUploadPhotoDSuccess.
    /// </summary>
    private long actionRoleId;

    /// <summary>
    /// Role id of the shown defender, matched against avatar replies after the attacker id.
    /// </summary>
    private long guardRoleId;

    /// <summary>
    /// Counts the first defender added through AddMoveList; it is never reset here, so that call
    /// refreshes the defender panel only once per component.
    /// </summary>
    private int OnceGuradCount;

    void Awake()
    {//这里预制体动态加载
        // Published before anything else so that other objects can call back into this panel
        // through Single.
        Single = this;

        // Prefabs are loaded once per instance and reused each time the panel is enabled.
        miracleActionTitlePrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Miracle/MiracleActionTitleInfo");

        miracleGuardTitlePrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Miracle/MiracleGuardTitleInfo");
        
        _miracleActionInfoPopPre = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Miracle/MiracleActionInfoPop");

        _MiracleHistory = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Miracle/MiracleHistoryUI");

    }
    void OnEnable()
    {//添加消息
        // Each handler added here is removed in OnDisable, so repeated enable and disable cycles
        // do not stack duplicate handlers.
        Singleton<Game>.Instance.OnS2CMiracleWarMarchEvt += InitActionList;
        Singleton<Game>.Instance.OnS2CMiracleChangeStateEvt += ChangeState;
        Singleton<Game>.Instance.OnS2CMiracleWarMarchStateNoActionEvt += MiracleStateNoAction;
        Singleton<Game>.Instance.OnS2CMiracleWarMarchStateWaitingEvt += MiracleStateWaiting;
        Singleton<Game>.Instance.OnS2CMiracleWarMarchStateResultEvt += MiracleStateResult;
        Singleton<Game>.Instance.OnS2CMiracleWarMarchAddEvt += AddListMarch;
        Singleton<Game>.Instance.OnS2CMiracleWarMarchDelEvt += DelListMarch;
        Singleton<Game>.Instance.OnS2CMiracleWarMarchUpdataEvt += UpdateListMarch;
        Singleton<Game>.Instance.OnS2CGetUploadPhotoEvent += this.s2cGetUploadPhotoDSuccess;
        Singleton<Game>.Instance.OnS2CWonderDevendWinCountEvent += ShowWinCount;
        Singleton<Game>.Instance.OnS2CWonderDevendInfoEvent += RefreshDefenceInfo;
    }

    private void InitInfos()
    {//初始化信息
        // The popup is built once, centred under titlePrent and hidden until ShowPopInfo is
        // called.
        if(miracleActionInfoPop == null)
        {
            this.miracleActionInfoPop = NGUITools.AddChild(this.titlePrent, _miracleActionInfoPopPre).GetComponent<MiracleActionInfoPop>();
            this.miracleActionInfoPop.gameObject.transform.localPosition = Vector3.zero;
            this.miracleActionInfoPop.gameObject.SetActive(false);
        }
        // When World.IsUpdateMiracle() is true the cached defend info is applied; if that cache is
        // null, RefreshDefenceInfo hides the label in the same way as the else branch.
        if (World.IsUpdateMiracle())
        {
            RefreshDefenceInfo(World.Instance.defendInfo);
        }
        else
        {
            // y -3 is the label position used when no defence value is shown, matching the null
            // branch of RefreshDefenceInfo.
            this.guardTime.transform.localPosition = new Vector3(0f,-3);
            this.DefenceLabel.gameObject.SetActive(false);
        }
        
    }

 
    void OnDisable()
    {//清楚消息
        // Clears the shared site so that other readers of MiracleMgr no longer see an open war
        // view.
        Game.MiracleMgr.MriacleWorld = null;
        Singleton<Game>.Instance.OnS2CMiracleWarMarchStateNoActionEvt -= MiracleStateNoAction;
        Singleton<Game>.Instance.OnS2CMiracleWarMarchStateWaitingEvt -= MiracleStateWaiting;
        Singleton<Game>.Instance.OnS2CMiracleWarMarchStateResultEvt -= MiracleStateResult;
        Singleton<Game>.Instance.OnS2CMiracleWarMarchEvt -= InitActionList;
        Singleton<Game>.Instance.OnS2CMiracleWarMarchAddEvt -= AddListMarch;
        Singleton<Game>.Instance.OnS2CMiracleWarMarchDelEvt -= DelListMarch;
        Singleton<Game>.Instance.OnS2CMiracleWarMarchUpdataEvt -= UpdateListMarch;
        Singleton<Game>.Instance.OnS2CMiracleChangeStateEvt -= ChangeState;
        Singleton<Game>.Instance.OnS2CGetUploadPhotoEvent -= this.s2cGetUploadPhotoDSuccess;
        Singleton<Game>.Instance.OnS2CWonderDevendWinCountEvent -= ShowWinCount;
        Singleton<Game>.Instance.OnS2CWonderDevendInfoEvent -= RefreshDefenceInfo;

        // The close message mirrors the open message sent in InitMiracleRss: id 0 for an NPC site,
        // and wonderId for types 200 through 300 and for SERVERPT_FFIELD.
        if (pbRss != null)
        {
            Game.MiracleMgr.IsOpenMiracle = false;
            Game.MiracleMgr.MiracleTypeId = 0;
            if(pbRss.type == (int)PBPointType.SERVERPT_NPC)
            {
                GameSendMsg.C2S_CLOSE_WONDER_WAR(0);
            }
            else if(pbRss.type > 199 && pbRss.type < 301 )
            {
                GameSendMsg.C2S_CLOSE_WONDER_WAR(pbRss.wonderId);
                
            }
            else if(pbRss.type == (int)PBPointType.SERVERPT_FFIELD)
            {
                 GameSendMsg.C2S_CLOSE_WONDER_WAR(pbRss.wonderId);
            }
        }

        // Effects and panels are reset so that the next time the panel opens no state left over
        // from this session is visible.
        VsEff.SetActive(false);
        LiftEffLose.SetActive(false);
        RightEffLose.SetActive(false);
        qiuEff.SetActive(false);

        miracleGuardInfo.gameObject.SetActive(false);
        miracleActionInfo.gameObject.SetActive(false);

        MiracleEmpty.SetActive(false);
        DefenceLabel.gameObject.SetActive(false);
    }

    private void ShowWinCount(PBInt winCount)
    {
        // The settlement window opens only if the module is on, an attack-victory round exists and
        // there is more than one defender; for example, with GuardList.Count of 1 the method
        // returns early.
        if (!Game.FunctionMgr.IsOpenModule(FunctionSwitchType.QiJi))
        {
            return;
        }
        S2CWonderWar attackInfo = Game.MiracleMgr.GetAttackVictoryHuiheInfo();
        if (attackInfo == null)
        {
            return;
        }
        if (Game.MiracleMgr.GuardList.Count <= 1)
        {
            return;
        }
        // The returned base is cast to SettlementPanel, so the prefab at this path must carry that
        // component.
        ComponentBase comBase = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Miracle/SettlementPanel");

        (comBase as SettlementPanel).UpdateAttackWinCount(winCount,World.Instance.GetCachedMarchByID(attackInfo.attacker_march));

    }

    private void ChangeState(PBRss pb = null)
    {
        // A null message or one with the same state is ignored; any other state change closes the
        // panel.
        if (pb != null && pb.state != _JustMiracleState)
        {
            ClosePanle();
        }
    }

    public void InitMiracleRss(PBRss pb = null)
    {//初始化入口界面
        // The site is stored even when pb is null; in that case only InitInfos runs and the title
        // and description labels keep their earlier text.
        pbRss = pb;
        if(pbRss != null)
        {
            _JustMiracleState = pbRss.state;
        }
        string titleS = null;
        string des = null;
        InitInfos();//初始化信息
        if (pbRss !=null)
        {
            // MiracleTypeId starts as wonderId, and the NPC branch below overrides it with 10000.
            Game.MiracleMgr.MiracleTypeId = pbRss.wonderId;
            Game.MiracleMgr.MriacleWorld = pbRss;
            // A loading overlay with a 3 second limit; MiracleSateComFun closes it when the first
            // state message arrives.
            LittleLoading.Open(3f);

            // Only three kinds of site set text and send an open request: NPC, SERVERPT_FFIELD,
            // and types 200 through 300. Any other type leaves titleS and des null, and they are
            // written to the labels anyway.
            if (pbRss.type == (int)PBPointType.SERVERPT_NPC)
            {
                titleS = ExlDataMgr.GetText(7012);//玛丽玛亚的希本石
                des = ExlDataMgr.GetText(2000164);
                GameSendMsg.C2S_OPEN_WONDER_WAR(0);
                Game.MiracleMgr.MiracleTypeId = 10000;
            }
            else if (pbRss.type == (int)PBPointType.SERVERPT_FFIELD)
            {
                titleS = ExlDataMgr.GetText(2000189);
                des = ExlDataMgr.GetText(2000190);
                GameSendMsg.C2S_OPEN_WONDER_WAR(pbRss.wonderId);
            }
            else if(pbRss.type > 199 && pbRss.type < 301)
            {
                titleS = string.Empty;
                des = string.Empty;
                // The building table is keyed by type and point; if no row is found, the title and
                // description stay empty strings.
                ExlRow row = ExlField_BuildingDistribution.GetBuildingRow(pbRss.type, pbRss.point);
                if(row != null)
                {
                    titleS = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_BuildingDistribution.BuildingName).ToString());
                    des = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_BuildingDistribution.BuildingDes).ToString());
                }
                if (pbRss.type == 204)   
                {
                    // Type 204 puts two values from battle config row 2 into the text, each
                    // divided by 100; a stored 1500 shows as "15%". int.Parse throws if the field
                    // does not hold integer text.
                    int Percent = int.Parse(ExlDataMgr.BattleConfig.GetRowById(2).GetRowField(ExlField_BattleConfig.Arg2).ToString());
                    int Percent1 = int.Parse(ExlDataMgr.BattleConfig.GetRowById(2).GetRowField(ExlField_BattleConfig.Arg4).ToString());
                    titleS =string.Format(titleS,(Percent/100f) + "%",(Percent1/100f) + "%");
                    des = string.Format(des,(Percent/100f) + "%",(Percent1/100f) + "%");
                }
                else if(pbRss.type == 205)
                {
                    // Type 205 uses Arg1 of config row 3 in the same way, for a single value; for
                    // example, 250 becomes "2.5%".
                    float Percent = int.Parse(ExlDataMgr.BattleConfig.GetRowById(3).GetRowField(ExlField_BattleConfig.Arg1).ToString());
                    Percent = Percent/100f;
                    titleS = string.Format(titleS,(Percent) + "%");
                    des = string.Format(des,(Percent) + "%");

                }
                // The open request goes out only after the text has been prepared, for every type
                // in this range.
                GameSendMsg.C2S_OPEN_WONDER_WAR(pbRss.wonderId);
            }
            titleText.text = titleS;
            MiracleEmptyLa.text = des;

            // Set only when a site was given; OnDisable sets it back to false.
            Game.MiracleMgr.IsOpenMiracle = true;
        }
    }

    private void IsShowQiu(bool ishow = true)
    {
        if (!ishow)
        {
            if (qiuEff.gameObject.activeSelf)
            {
                qiuEff.gameObject.SetActive(false);
            }

        }
        else
        {
            if (!qiuEff.gameObject.activeSelf)
            {
                qiuEff.gameObject.SetActive(false);
            }
        }
        
    }

    /// <summary>
    /// Toggles the VS effect only when its state differs from the request.
    /// </summary>
    private void IsShowVs(bool ishow = true)
    {
        if (!ishow)
        {
            if (VsEff.gameObject.activeSelf)
            {
                VsEff.gameObject.SetActive(ishow);
            }
        }
        else
        {
            if (!VsEff.gameObject.activeSelf)
            {
                VsEff.gameObject.SetActive(ishow);
            }
        }

    }

    /// <summary>
    /// Toggles the looping effect only when its state differs from the request.
    /// </summary>
    private void IsShowLoopEff(bool ishow = true)
    {
        if (!ishow)
        {
            if (LoopEff.gameObject.activeSelf)
            {
                LoopEff.gameObject.SetActive(ishow);
            }
        }
        else
        {
            if (!LoopEff.gameObject.activeSelf)
            {
                LoopEff.gameObject.SetActive(ishow);
            }
        }
    }

    void InitActionList(S2CWonderWarMarch info)
    {//初始化列表

        // A march list that arrives without an opened site is ignored; otherwise the saved state
        // is taken from pbRss again before the rebuild.
        if(pbRss != null)
        {
            _JustMiracleState = pbRss.state;
        }
        else
        {
            return;
        }
        
        // Every row and panel is hidden first, so InitList rebuilds from a clean pool.
        MiracleFightingComFun();
        
        InitList();
    }

    void MiracleStateNoAction(S2CWonderWar info)
    {//无防守者
      
        IsShowVs(false);
        IsShowLoopEff(false);

        // The common reset runs before TweenLoseObj, and the attacker rows are cleared afterwards,
        // because this state has no attacker.
        MiracleSateComFun(info);
        
        TweenLoseObj();

        if(!guardTime.gameObject.activeSelf)
        {
            guardTime.gameObject.SetActive(true);
        }

        IsShowQiu(false);

        InitClearActionList();

        // A defender_march that is not 0 means a defender holds the site: its panel is filled
        // while the attacker panel shows its empty frame. With 0, the empty placeholder shows and
        // both lists are cleared.
        if (info.defender_march != 0)
        {

            if (!DefenceLabel.gameObject.activeSelf)
            {
                DefenceLabel.gameObject.SetActive(true);
            }

            IsShowQiu(true);
            IsShowLoopEff(true);

            if (MiracleEmpty.activeSelf)
            {
                MiracleEmpty.SetActive(false);
            }
            if (!miracleGuardInfo.EmptyKuang.gameObject.activeSelf)
            {
                miracleGuardInfo.EmptyKuang.gameObject.SetActive(true);
            }
            
            if (!miraclePlayerInfo.activeSelf)
            {
                miraclePlayerInfo.SetActive(true);
            }

            if(miracleActionInfo.EmptyInfo.gameObject.activeSelf)
            {
                miracleActionInfo.EmptyInfo.gameObject.SetActive(false);
                miracleActionInfo.SetBuffActive(false);
            }

            // Argument 2 refreshes the defender panel and the side colours.
            SetDoubleInfo(2);

        }
        else
        {
            SetEmptyInfo();
            InitClearActionList();
            InitClearGuradList();
        }

    }

    private void RefreshDefenceInfo(S2CWonderDefendInfo defendInfo)
    {
        // A value such as 350 of 1000 shows as "350 / 1000", and the time label moves up to y 13
        // to make room for it.
        if(defendInfo != null)
        {
            this.DefenceLabel.gameObject.SetActive(true);
           this.guardTime.transform.localPosition = new Vector3(0f,13);
            this.DefenceLabel.text = string.Format("{0} / {1}",defendInfo.defendValue,defendInfo.maxDefendValue);

        }
        else
        {
            this.DefenceLabel.gameObject.SetActive(false);
            this.guardTime.transform.localPosition = new Vector3(0f,-3);
            this.DefenceLabel.text = string.Empty;

        }
    }
    
    void MiracleStateWaiting(S2CWonderWar info)
    {   //等待满人

        // Both panels are shown, and VS appears because an attacker and a defender are now
        // matched.
        IsShowQiu(true);
        IsShowLoopEff(true);

        TweenLoseObj();

        MiracleSateComFun(info);

        if (!guardTime.gameObject.activeSelf)
        {
            guardTime.gameObject.SetActive(true);
        }

        if (!DefenceLabel.gameObject.activeSelf)
        {
            DefenceLabel.gameObject.SetActive(true);
        }

        if(!miracleActionInfo.gameObject.activeSelf)
        {
            miracleActionInfo.gameObject.SetActive(true);
        }

        if(!miracleActionInfo.EmptyInfo.gameObject.activeSelf)
        {
            miracleActionInfo.EmptyInfo.gameObject.SetActive(true);
            miracleActionInfo.SetBuffActive(true);
        }


        IsShowVs(true);

        // Both panels are refreshed: 1 for the attacker, then 2 for the defender and colours.
        SetDoubleInfo(1);
        SetDoubleInfo(2);

        if (!actionTime.gameObject.activeSelf)
        {
            actionTime.gameObject.SetActive(true);
        }
        upString = ExlDataMgr.GetText(7006);

        // Remaining seconds are timer + 1 minus the time since the server stamp; with timer 30,
        // server_timer 1000 and a server time of 1004000 ms, the result is 30 + 1 - (1004 - 1000)
        // = 27.
        updateTime = info.timer + 1 - (Game.GetServerTimeMilliseconds() / 1000 - info.server_timer);

        actionTime.color = MiracleMgr.redColor;

        // The countdown is switched on only after updateTime is set, so Update never reads a value
        // from an earlier state.
        IsShowActionTime = true;
        // Highlights the rows of the pair now fighting.
        SetSelectNowAttObj();

    }

    void MiracleStateResult(S2CWonderWar info)
    {//战斗结束

        IsShowQiu(true);
        IsShowLoopEff(true);

        IsShowVs(false);

        MiracleSateComFun(info);

        if (!actionTime.gameObject.activeSelf)
        {
            actionTime.gameObject.SetActive(true);
        }

        if(!ActionResult.activeSelf)
        {
            ActionResult.SetActive(true);
        }

        // The same formula as in the waiting state, shown in blue with the result text as prefix.
        updateTime = info.timer + 1 - (Game.GetServerTimeMilliseconds() / 1000 - info.server_timer);

        actionTime.color = MiracleMgr.blueColor;

        IsShowActionTime = true;

        upString = ExlDataMgr.GetText(7026);

        // Panels are refreshed only when MiracleMgr has a loser for this round.
        if(Game.MiracleMgr.LosepPlayer != null)
        {
            
           SetDoubleInfo(1);
           SetDoubleInfo(2);
        }

        // When attacker_march equals winner_march the attacker won: the left effect shows and the
        // defender panel is greyed; otherwise the right effect shows and the attacker panel is
        // greyed.
        if(info.attacker_march == info.winner_march)
        {//进攻方赢了
           if(!LiftEffLose.activeSelf)
           {
               LiftEffLose.SetActive(true);
           }
           LoseColorNormal(miracleGuardInfo);
        }
        else
        {//仿守夫赢了
            if(!RightEffLose.activeSelf)
           {
               RightEffLose.SetActive(true);
           }
           LoseColorNormal(miracleActionInfo);
        }
        // Runs after the panel colours so that the loser's list row is also marked.
        SetLoserObj();
    }

    void MiracleSateComFun(S2CWonderWar info)
    {//穿插的公用方法

        // Closes the loading overlay opened in InitMiracleRss; every state handler runs this
        // first.
        LittleLoading.Close();
        if (LiftEffLose.activeSelf)
        {
            LiftEffLose.SetActive(false);
        }
        if (RightEffLose.activeSelf)
        {
            RightEffLose.SetActive(false);
        }
        if (ActionResult.activeSelf)
        {
            ActionResult.SetActive(false);
        }
        if (miracleActionInfoPop.gameObject.activeSelf)
        {
            miracleActionInfoPop.gameObject.SetActive(false);
        }
        // The countdown stops here and only the waiting and result states turn it on again.
        IsShowActionTime = false;
        if (actionTime.gameObject.activeSelf)
        {
            actionTime.gameObject.SetActive(false);
        }

        // Both player panels end up visible with their empty frames shown, and each state handler
        // then hides or fills what it needs.
        if (!miracleActionInfo.gameObject.activeSelf)
        {
            miracleActionInfo.gameObject.SetActive(true);
        }
        
        if(!miracleActionInfo.EmptyInfo.gameObject.activeSelf)
        {
            miracleActionInfo.EmptyInfo.gameObject.SetActive(true);
            miracleActionInfo.SetBuffActive(true);
        }
        if(!miracleGuardInfo.EmptyInfo.gameObject.activeSelf)
        {
            miracleGuardInfo.EmptyInfo.gameObject.SetActive(true);
            // This branch checks the guard frame and sets buffs on the defender panel.
            miracleGuardInfo.SetBuffActive(true);
        }

        if (!miracleGuardInfo.gameObject.activeSelf)
        {
            miracleGuardInfo.gameObject.SetActive(true);
        }
    }

    void Update()
    {
        // The value is floored and clamped at 0; with 4.7 seconds left the label shows 4, and
        // below 0 it shows 0.
        if (IsShowActionTime)
        {
            updateTime -= Time.deltaTime;
            int time = Mathf.FloorToInt(updateTime);
            if (time < 0)
                time = 0;
            this.actionTime.text = this.upString + " " + time.ToString() + " " + ExlDataMgr.GetText(7007);
        }
        // The guard label is rebuilt only while it is visible, and it is left empty unless the
        // site is in WST_RUNNING.
        if(guardTime.gameObject.activeSelf)
        {
            InTime = InTime + Time.deltaTime;
         
            string gTimeLab = string.Empty;
            if (this.guardTime != null && Game.MiracleMgr.MriacleWorld != null)
            {
                int defState = 0;
                if (Game.MiracleMgr.MriacleWorld.state == (int)PBWonderStateType.WST_RUNNING)
                {
                    // A site with alliance 0 uses state 0; otherwise the state is read from the
                    // world at the site's point.
                    if(Game.MiracleMgr.MriacleWorld.allianceId == 0)
                    {
                        defState = 0;
                    }
                    else
                    {
                        defState = World.Instance.GetPBRssState(Game.MiracleMgr.MriacleWorld.point);
                    }
                    if(defState != (int)BuildingState.UNOCCUPIED && World.IsUpdateMiracle())
                    {
                        // In the ACTIVE state table text 2000724 is formatted with the seconds
                        // left until defendTargetTime, taken from a millisecond difference divided
                        // by 1000.
                        if(defState == (int)BuildingState.ACTIVE)
                        {
                            gTimeLab = string.Format(ExlDataMgr.GetText(2000724),DateTimeExtend.ToDayHourMinuteSecondString(
                            (int)((World.Instance.defendTargetTime - Game.GetServerTimeMilliseconds())/1000)));
                        }
                        else
                        {
                            // This branch uses targetTime - curTime of the site directly, without
                            // dividing by 1000.
                            gTimeLab = ExlDataMgr.GetText(7026) + " " +DateTimeExtend.ToDayHourMinuteSecondString(
                            (int)(Game.MiracleMgr.MriacleWorld.targetTime - Game.MiracleMgr.MriacleWorld.curTime));
                        }
                       
                    }
                    else
                    {
                        // Fallback when the building is unoccupied or World.IsUpdateMiracle() is
                        // false: the site's target time from the world minus server time, divided
                        // by 1000.
                        gTimeLab = ExlDataMgr.GetText(7026) + " " +DateTimeExtend.ToDayHourMinuteSecondString(
                            (int)((World .Instance .GetTargetTimeForPBRss (Game.MiracleMgr.MriacleWorld)- Game.GetServerTimeMilliseconds())/1000));
                    }
                }
         
                this.guardTime.text = gTimeLab;
            }
        }
    }

    private void SetDoubleInfo(int IsAction)
    {//设置攻防信息
        // Panel data is refreshed from the cached marches of the current title first; a march
        // missing from the cache leaves that panel's earlier data in place.
        if(Game.MiracleMgr.MiracleTitle != null)
        {
            if(Game.MiracleMgr.MiracleTitle.attacker_march != 0)
            {
                PBMarchInfo attInfo = World.Instance.GetCachedMarchByID(Game.MiracleMgr.MiracleTitle.attacker_march) ;
                if(attInfo != null)
                {
                    IMiracle attMiracle = new MiracleData();
                    attMiracle.MriacleMarch = attInfo;
                    miracleActionInfo.MiracleInfo = attMiracle;
                }
            }
            if(Game.MiracleMgr.MiracleTitle.defender_march != 0 )
            {
                PBMarchInfo defInfo = World .Instance.GetCachedMarchByID(Game.MiracleMgr.MiracleTitle.defender_march);

                if(defInfo != null)
                {
                    IMiracle defMiracle = new MiracleData();
                    defMiracle.MriacleMarch = defInfo;
                    miracleGuardInfo.MiracleInfo = defMiracle;
                }

            }
        }
        
        // 1 fills the attacker panel, 2 fills the defender panel and sets side colours; any other
        // value only refreshes the data.
        if(IsAction == 1)
        {
            SetPlayerColor(miracleActionInfo);
            InitActionTitle(miracleActionInfo.MiracleInfo);
        }
        else if(IsAction == 2)
        {
            if (Game.MiracleMgr.GuardList != null)
            {
                SetPlayerColor(miracleGuardInfo);
                // Compares the site's alliance with the player's alliance to choose which panel
                // gets which colour helper; MriacleWorld and AllianceInfo must be non-null here.
                if (Game.MiracleMgr.MriacleWorld.allianceId == Game.AlliancesMgr.AllianceInfo.id)
                {
                    HostColorNormal(miracleActionInfo);
                    OwnColorNormal(miracleGuardInfo);
                }
                else
                {
                    HostColorNormal(miracleGuardInfo);
                    OwnColorNormal(miracleActionInfo);
                }

                InitGuardTitle(miracleGuardInfo.MiracleInfo);
            }

        }
    }
    /// <summary>
    /// 设置默认信息
    /// </summary>
    private void SetEmptyInfo()
    {
        // Shows the empty placeholder and hides the time and defence labels and both player panels
        // along with their frames and buffs.
        if(!MiracleEmpty.activeSelf)
        {
            MiracleEmpty.SetActive(true);
        }
        if (guardTime.gameObject.activeSelf)
        {
            guardTime.gameObject.SetActive(false);
        }

        if (DefenceLabel.gameObject.activeSelf)
        {
            DefenceLabel.gameObject.SetActive(false);
        }

        if (miracleActionInfo.gameObject.activeSelf)
        {
            miracleActionInfo.gameObject.SetActive(false);
        }
        if(miracleActionInfo.EmptyInfo.gameObject.activeSelf)
        {
            miracleActionInfo.EmptyInfo.gameObject.SetActive(false);
            miracleActionInfo.SetBuffActive(false);
        }
         if (miracleGuardInfo.EmptyInfo.gameObject.activeSelf)
        {
            miracleGuardInfo.EmptyInfo.gameObject.SetActive(false);
            miracleGuardInfo.SetBuffActive(false);
        }
        if (miracleGuardInfo.gameObject.activeSelf)
        {
            miracleGuardInfo.gameObject.SetActive(false);
        }
    }

    private void InitActionTitle(IMiracle titleinfo)
    {
        // A null info leaves the panel untouched.
        if (titleinfo != null)
        {
            // The name reads "(tag)hero", with the alliance tag in parentheses before the hero
            // name.
            miracleActionInfo.PlayerName.text = "(" + titleinfo.MriacleMarch.originAllianceTag + ")" + titleinfo.MriacleMarch.heroName;

            int AirCraftNum = titleinfo.MriacleMarch.airCraftId;

            // The CVData row for airCraftId gives the head resource path and the quality;
            // actionPath keeps the path for the later avatar reply.
            ExlRow row = ExlDataMgr.CVData.GetRowById(AirCraftNum);

            actionPath = row.GetRowField(ExlField_CVData.HeadRes).ToString();

            miracleActionInfo.HeadIcon.mainTexture = GameAssetCache.LoadTexture(actionPath);
            // Turning the icon off and on again makes it show the new texture.
            miracleActionInfo.HeadIcon.gameObject.SetActive(false);
            miracleActionInfo.HeadIcon.gameObject.SetActive(true);
            actionRoleId = titleinfo.MriacleMarch.roleId;

            // Asks for the role's custom avatar; the reply is handled in
            // s2cGetUploadPhotoDSuccess.
            GameSendMsg.C2SGetUploadPhoto(actionRoleId);

            miracleActionInfo.MiracleQuIcon.spriteName = GameAssetCache.GetQualityBg((int)row.GetRowField(ExlField_CVData.CVQuality_New));

            // Power is formatted with GameCoinUtil.ToQianFenHaoString.
            miracleActionInfo.AcitonNum.text = GameCoinUtil.ToQianFenHaoString(titleinfo.MriacleMarch.power);

            int TrainCount = 0;

            if (titleinfo.MriacleMarch.troop != null && titleinfo.MriacleMarch.troop.Count > 0)
            {
                for (int i = 0; i < titleinfo.MriacleMarch.troop.Count; i++)
                {
                    TrainCount += titleinfo.MriacleMarch.troop[i].value;
                }

            }
            // Shows the sum of all troop values against command * 6; troops of 100 and 250 with
            // command 60 give "350/360".
            miracleActionInfo.ActionShip.text = TrainCount + "/" + (titleinfo.MriacleMarch.command * 6);
            miracleActionInfo.InitBuff(titleinfo.MriacleMarch);
        }
    }

     /// <summary>
     /// Head path kept for the attacker; passed along with the custom avatar when the reply
     /// arrives.
     /// </summary>
     string actionPath = string.Empty;
    string guardPath = string.Empty;

    /// <summary>
    /// Mirrors InitActionTitle for the defender panel, except that the quality icon comes from
    /// Game.DockMgr.
    /// </summary>
    private void InitGuardTitle(IMiracle titleinfo)
    {
        if (titleinfo != null)
        {
            miracleGuardInfo.PlayerName.text = "(" + titleinfo.MriacleMarch.originAllianceTag + ")" + titleinfo.MriacleMarch.heroName;

            
            int AirCraftNum = titleinfo.MriacleMarch.airCraftId;
            
            ExlRow row = ExlDataMgr.CVData.GetRowById(AirCraftNum);

            guardPath = row.GetRowField(ExlField_CVData.HeadRes).ToString();

            miracleGuardInfo.HeadIcon.mainTexture =  GameAssetCache.LoadTexture(guardPath);
            miracleGuardInfo.HeadIcon.gameObject.SetActive(false);
            miracleGuardInfo.HeadIcon.gameObject.SetActive(true);
            // Stored so that the avatar reply can be routed to the defender panel.
            guardRoleId = titleinfo.MriacleMarch.roleId;

            GameSendMsg.C2SGetUploadPhoto(guardRoleId);

            miracleGuardInfo.MiracleQuIcon.spriteName = Game.DockMgr.GetqualityIcon((int)row.GetRowField(ExlField_CVData.CVQuality_New));

            miracleGuardInfo.AcitonNum.text = GameCoinUtil.ToQianFenHaoString(titleinfo.MriacleMarch.power);

            int TrainCount = 0;

            if (titleinfo.MriacleMarch.troop != null && titleinfo.MriacleMarch.troop.Count > 0)
            {
                for (int i = 0; i < titleinfo.MriacleMarch.troop.Count; i++)
                {
                    TrainCount += titleinfo.MriacleMarch.troop[i].value;
                }

            }
            miracleGuardInfo.ActionShip.text = TrainCount + "/" + (titleinfo.MriacleMarch.command * 6);
            miracleGuardInfo.InitBuff(titleinfo.MriacleMarch);
        }
    }

    private void s2cGetUploadPhotoDSuccess(S2CRoleAvatar info)
    {//获得自定义头像
        // The attacker id is checked first, so if both sides share a role id only the attacker
        // panel is updated.
        if (actionRoleId == info.roleId)
        {
            Game.HeadImageDownAndLoadMgr.SetImage(miracleActionInfo.HeadIcon,
                actionPath, info.avatarCustom);
        }
        else if (guardRoleId == info.roleId)
        {
            Game.HeadImageDownAndLoadMgr.SetImage(miracleGuardInfo.HeadIcon,
                guardPath, info.avatarCustom);
        }
    }

    void DelSingleAction(IMiracle info)
    {
        // Plays the delete tween on the first row whose marchId matches; the row stays in
        // AttackList, and UpActionDelData deactivates it later.
        for (int i = 0; i < AttackList.Count; i++)
        {
            if (AttackList[i].miracleData.MriacleMarch.marchId
                == info.MriacleMarch.marchId)
            {
                GUIDebugger.AddDebugString("ActionSetDelAnimation;  . index " + AttackList[i].miracleData.Index

+ "   _miracleActionLsit[i].miracleData.name " + AttackList[i].miracleData.MriacleMarch.heroName);
                SetDelAnimation(AttackList[i]);
                return;
            }
        }
    }

    void DelSingleGuard(IMiracle info)
    {
        GUIDebugger.AddDebugString("====DelSingleGuard index = " + info.Index 
            + "   name = " + info.MriacleMarch.heroName);
        // Looks up the matching defender row by marchId and starts its delete tween, in the same
        // way as DelSingleAction.
        int guardNum = DefenderList.Count;

        for (int i = 0; i < DefenderList.Count; i++)
        {
            if (guardNum == DefenderList.Count && 
                DefenderList[i].miracleData.MriacleMarch.marchId
                == info.MriacleMarch.marchId)
            {
                GUIDebugger.AddDebugString("GuardSetDelAnimation;  . index " + DefenderList[i].miracleData.Index

 + "   _miracleGurdLsit[i].miracleData.name " + DefenderList[i].miracleData.MriacleMarch.heroName);
                SetDelAnimation(DefenderList[i]);
                return;
            }
        }
    }

    private void InitList()
    {//初始化攻防列表
        // Each defender gets a pooled row placed from its Index; Index 2 gives y = -80 and the
        // object name "10002".
        if (Game.MiracleMgr.GuardList.Count != 0)
        {
            if (!miracleGuardParent.activeSelf)
            {
                miracleGuardParent.SetActive(true);
            }
            int guardCount = 0;
            guardCount = Game.MiracleMgr.GuardList.Count;
            for (int i = 0; i < guardCount; i++)
            {
                MiracleActionTitleInfo info = GetDefenderInfo();
                info.ResetState();
                info.gameObject.transform.localPosition =
                    new Vector3(0, -Game.MiracleMgr.GuardList[i].Index * byy, 0);
                info.gameObject.name = (10000 + Game.MiracleMgr.GuardList[i].Index).ToString();
                info.TweenPosY =
                    info.gameObject.transform.localPosition.y;
                info.TitleIndex = Game.MiracleMgr.GuardList[i].Index;
                info.miracleData = Game.MiracleMgr.GuardList[i];
                info.SetTitleInfo(Game.MiracleMgr.MriacleWorld);

                // The row whose formationId equals the title's defender_march becomes the
                // highlighted defender, and any earlier highlight is turned off.
                if(Game.MiracleMgr.MiracleTitle != null && Game.MiracleMgr.MiracleTitle.defender_march == Game.MiracleMgr.GuardList[i].MriacleMarch.formationId)
                {
                    if(_MirGuardInfoShow != null)
                    {
                        _MirGuardInfoShow.ShowSelectObj(false);
                    }
                    info.ShowSelectObj(true);
                    _MirGuardInfoShow = info;
                }
            }
            // The defender panel is refreshed once, after all defender rows are placed.
            SetDoubleInfo(2);
        }
        if (Game.MiracleMgr.ActionList.Count != 0)
        {
            if (!miracleActionParent.activeSelf)
            {
                miracleActionParent.SetActive(true);
            }
            int actionCount = 0;

            actionCount = Game.MiracleMgr.ActionList.Count;


            for (int j = 0; j < actionCount; j++)
            {

                MiracleActionTitleInfo info = GetAttackInfo();

                info.ResetState();
                // Attacker rows are built the same way as defender rows, with highlighting matched
                // against attacker_march.
                info.miracleData = Game.MiracleMgr.ActionList[j];
                info.gameObject.transform.localPosition =
                    new Vector3(0, -Game.MiracleMgr.ActionList[j].Index * byy, 0);
                info.gameObject.name = (10000 + Game.MiracleMgr.ActionList[j].Index).ToString();
                info.TweenPosY =
                    info.gameObject.transform.localPosition.y;
                info.TitleIndex = Game.MiracleMgr.ActionList[j].Index;
                info.miracleData = Game.MiracleMgr.ActionList[j];
                info.SetTitleInfo(Game.MiracleMgr.MriacleWorld);

                if(Game.MiracleMgr.MiracleTitle != null && Game.MiracleMgr.MiracleTitle.attacker_march == Game.MiracleMgr.ActionList[j].MriacleMarch.formationId)
                {
                    if(_MirActionInfoShow != null)
                    {
                        _MirActionInfoShow.ShowSelectObj(false);
                    }
                    info.ShowSelectObj(true);
                    _MirActionInfoShow = info;
                }
    
            }
        }

        // A final pass moves the highlights to the fighting pair while the war is in WST_MATCHING.
        SetSelectNowAttObj();
    }

    private void InitClearActionList()
    {
        // Rows are only deactivated, which returns them to the pool for GetAttackInfo; nothing is
        // destroyed.
        for (int i = 0; i < AttackList.Count; i++)
        {
            if (AttackList[i].gameObject.activeSelf)
            {
                AttackList[i].gameObject.SetActive(false);
            }

        }
    }

    private MiracleActionTitleInfo GetAttackInfo()
    {
        // Returns the first inactive pooled row and activates it; if none is free, it creates a
        // new child under miracleActionParent and adds it to the pool. Callers call ResetState on
        // the row before filling it.
        for (int i = 0; i < AttackList.Count; i++)
        {
            if (AttackList[i] != null && AttackList[i].gameObject != null && !AttackList[i].gameObject.activeSelf)
            {
                AttackList[i].gameObject.SetActive(true);
                return AttackList[i];
            }
        }
        var item = NGUITools.AddChild(miracleActionParent, miracleActionTitlePrefab);
        var info = item.GetComponent<MiracleActionTitleInfo>();
        AttackList.Add(info);
        return info;
    }

    private MiracleActionTitleInfo GetDefenderInfo()
    {
        // Same reuse rule as GetAttackInfo, for the defender pool and parent.
        for (int i = 0; i < DefenderList.Count; i++)
        {
            if (DefenderList[i] != null && DefenderList[i].gameObject != null && !DefenderList[i].gameObject.activeSelf)
            {
                DefenderList[i].gameObject.SetActive(true);
                return DefenderList[i];
            }
        }
        var item = NGUITools.AddChild(miracleGuardParent, miracleGuardTitlePrefab);
        var info = item.GetComponent<MiracleActionTitleInfo>();
        DefenderList.Add(info);
        return info;
    }

    private void MiracleFightingComFun()
    {
        // Highlight and loser references are dropped together with the rows they point to, so
        // later calls do not touch rows that are about to be reused.
        if(_MirActionInfoShow != null)
        {
            _MirActionInfoShow = null;
        }
        if( _MirGuardInfoShow != null )
        {
            _MirGuardInfoShow = null;
        }
        if (loseTitleInfo != null)
        {
            loseTitleInfo = null;
        }

        // All rows and both panels and parents are hidden; InitList shows again what the new lists
        // need.
        InitClearActionList();
        InitClearGuradList();

        if (miracleActionInfo.gameObject.activeSelf)
        {
            miracleActionInfo.gameObject.SetActive(false);
        }
        if (miracleActionParent.activeSelf)
        {
            miracleActionParent.SetActive(false);
        }
        if (miracleGuardInfo.gameObject.activeSelf)
        {
            miracleGuardInfo.gameObject.SetActive(false);
        }
        if (miracleGuardParent.activeSelf)
        {
            miracleGuardParent.SetActive(false);
        }

    }

    private void InitClearGuradList()
    {
        for (int i = 0; i < DefenderList.Count; i++)
        {
            if (DefenderList[i].gameObject.activeSelf)
            {
                DefenderList[i].gameObject.SetActive(false);
            }
        }
    }

    public void UpDateSingleInfo(List<MiracleActionTitleInfo> titleInfoList, IMiracle change)
    {
        // Replaces the data of the first row whose marchId matches and redraws it; with no match
        // or an empty list nothing changes. change must not be null.
        if (titleInfoList != null && titleInfoList.Count > 0)
        {
            for (int i = 0; i < titleInfoList.Count; i++)
            {
                if (change.MriacleMarch.marchId == titleInfoList[i].miracleData.MriacleMarch.marchId)
                {
                    titleInfoList[i].miracleData = change;
                    titleInfoList[i].SetTitleInfo(Game.MiracleMgr.MriacleWorld);
                    break;
                }
            }

        }
    }

    public void AddMoveList(IMiracle info)
    {//添加
        MiracleActionTitleInfo title = null;
        // Fight 1 inserts into the attacker list, 2 into the defender list; any other value adds
        // nothing.
        if(info.Fight == 1)
        {
            if (!miracleActionParent.activeSelf)
            {
                miracleActionParent.SetActive(true);
            }
            // Rows at or below the new index move down one slot. With rows at 0, 1, 2 and a new
            // Index of 1, the old rows 1 and 2 become 2 and 3 at y -80 and -120, and the new row
            // takes y -40.
            for (int OldI = 0; OldI < AttackList.Count; OldI++)
            {
                if (AttackList[OldI].TitleIndex >= info.Index)
                {
                    AttackList[OldI].TitleIndex += 1;
                    AttackList[OldI].gameObject.transform.localPosition =
                        new Vector3(AttackList[OldI].gameObject.transform.localPosition.x,-(AttackList[OldI].TitleIndex* MiracleActioningUI.byy), 0);
                }
            }
            title = GetAttackInfo();
            title.ResetState();
            title.miracleData = info;
            int index = info.Index;
            title.TitleIndex = index;

            title.TweenPosY =  -(index * MiracleActioningUI.byy);

            title.gameObject.transform.localPosition =
                new Vector3(title.transform.localPosition.x, title.TweenPosY, 0);

            // Sorting and renumbering turns the indices back into a compact 0..n-1 order, with
            // active rows first.
            InitTitleIndex(AttackList);

            SetAddAnimation(title);

        }
        else if (info.Fight == 2)
        {
            if (!miracleGuardParent.activeSelf)
            {
                miracleGuardParent.SetActive(true);
            }
            for (int OldI = 0; OldI < DefenderList.Count; OldI++)
            {
                if (DefenderList[OldI].TitleIndex >= info.Index)
                {
                    DefenderList[OldI].TitleIndex += 1;
                    DefenderList[OldI].gameObject.transform.localPosition =
                        new Vector3(DefenderList[OldI].gameObject.transform.localPosition.x,-(DefenderList[OldI].TitleIndex* MiracleActioningUI.byy), 0);
                }
            }
            title = GetDefenderInfo();
            title.ResetState();
            title.miracleData = info;
            int index = info.Index;
            title.TitleIndex = index;

            title.TweenPosY =-(index * MiracleActioningUI.byy) ;

            title.gameObject.transform.localPosition =
                new Vector3(title.transform.localPosition.x, title.TweenPosY, 0);

            InitTitleIndex(DefenderList);
                // Only the first defender added this way refreshes the defender panel.
                if (OnceGuradCount == 0)
                {
                 OnceGuradCount++;
                 SetDoubleInfo(2);
                }
            SetAddAnimation(title);  

        }
        
    }
        /// <summary>
        /// 对列表进行排序
        /// </summary>
        /// <param name="itemlist"></param>

        private void InitTitleIndex(List<MiracleActionTitleInfo> itemlist)
        {
           // Sorts with SortList and then writes each row's list position into TitleIndex; active
           // rows with indices 0, 2 and 5 become 0, 1 and 2. List.Sort is not stable, so rows with
           // equal keys may change order.
           itemlist.Sort(SortList);
           //设置下标
           for (int i = 0; i < itemlist.Count; i++ )
           {
               itemlist[i].TitleIndex = i;
           }       
        }

        /// <summary>
        /// Active rows sort before inactive ones, and within the same state a lower TitleIndex
        /// comes first.
        /// </summary>
        private int SortList(MiracleActionTitleInfo a, MiracleActionTitleInfo b)
        {
            //Array坐标，Ture:存在， false:不存在
            if (a.gameObject.activeSelf && !b.gameObject.activeSelf)
            {
                return -1;
            }
            //Item1坐标，Ture:不存在， false:存在
            if (!a.gameObject.activeSelf && b.gameObject.activeSelf)
            {
                return 1;
            }
            if (a.TitleIndex < b.TitleIndex)
            {
                return -1;
            }
            if (a.TitleIndex > b.TitleIndex)
            {
                return 1;
            }
            return 0;
        }

    /// <summary>
    /// 攻击防守动画
    /// </summary>
    /// <param name="action">传入信息</param>
    private void SetAddAnimation(MiracleActionTitleInfo action)
    {
        // The row is redrawn before its tween; Fight 1 plays the attacker tween and any other
        // value plays the defender tween. The highlight is then recomputed.
        if(action.miracleData.Fight == 1)
        {//攻击方动画
            action.SetTitleInfo(Game.MiracleMgr.MriacleWorld);
            action.AddABoundTween();
        }
        else
        {
            action.SetTitleInfo(Game.MiracleMgr.MriacleWorld);
            action.AddGBoundTween();
        }
        SetSelectNowAttObj();
    }

    private void DelListMarch(IMiracle info)
    {
           
            // Fight 1 goes to the attacker list; every other value is treated as a defender.
            if (info.Fight == 1)
            {
                   
                DelSingleAction(info);
                   
            }
            else
            {
                   
                DelSingleGuard(info);
                  
            }
            
    }

    private void AddListMarch(IMiracle info)
    {
        AddMoveList(info);
    }

    private void UpdateListMarch(IMiracle info)
    {
        // Routes the update to the attacker pool for Fight 1 and to the defender pool otherwise.
        if (info.Fight == 1)
        {
                  
            UpDateSingleInfo(AttackList, info);
                  
        }
        else
        {
                  
           UpDateSingleInfo(DefenderList, info);
           
        }
    }
    /// <summary>
    /// 执行删除动画    
    /// </summary>
    /// <param name="action"></param>
    private void SetDelAnimation(MiracleActionTitleInfo action)
    {
        // The row is redrawn and the delete tween for its side is played; the row is not
        // deactivated here.
        if (action.miracleData.Fight == 1)
        {//攻击方动画
            action.SetTitleInfo(Game.MiracleMgr.MriacleWorld);
            GUIDebugger.AddDebugString("SetDelAnimation  攻击删除");
            action.DelABoundTween();
            
        }
        else
        {

            action.SetTitleInfo(Game.MiracleMgr.MriacleWorld);
            GUIDebugger.AddDebugString("SetDelAnimation  防守删除");
            action.DelGBoundTween();
            
            
        }
        action = null;
    }

    private void TweenLoseObj()
    {
        // Acts only while a loser, a title and a loser row from the last result all exist and the
        // war has not reached WST_END; it then passes the loser's march to MiracleMgr's update for
        // its side.
        if (Game.MiracleMgr.LosepPlayer != null && Game.MiracleMgr.MiracleTitle != null && Game.MiracleMgr.MiracleTitle.waring_state != (int)PBWonderWarStateType.WST_END && loseTitleInfo != null)
        {
            if (Game.MiracleMgr.LosepPlayer.Fight == 1)
            {
                if (loseTitleInfo != null)
                {
                    Game.MiracleMgr.UpdataAction(Game.MiracleMgr.LosepPlayer.MriacleMarch);
                }

            }
            else if (Game.MiracleMgr.LosepPlayer.Fight == 2)
            {
                Game.MiracleMgr.UpdataGuard(Game.MiracleMgr.LosepPlayer.MriacleMarch);
            }
        }
    }

    private void SetLoserObj()//设置失败者
    {
        // Picks the list by the loser's side, finds the row and greys it; if no row is found,
        // loseTitleInfo becomes null.
        if(Game.MiracleMgr.LosepPlayer != null)
        {
            if(Game.MiracleMgr.LosepPlayer.Fight ==1)
            {
                loseTitleInfo = GetLoserObj(AttackList);
            }
            else if(Game.MiracleMgr.LosepPlayer.Fight == 2)
            {
                loseTitleInfo = GetLoserObj(DefenderList);
            }
            if(loseTitleInfo != null)
            {
                loseTitleInfo.SetLoseColor();
            }
        }
    }

    private MiracleActionTitleInfo GetLoserObj(List<MiracleActionTitleInfo> loserTitle)
    {
        MiracleActionTitleInfo loserObj = null;
        // A null or empty list gives null; otherwise the last row whose marchId matches the
        // loser's is returned.
        if(loserTitle == null || loserTitle.Count <= 0)
        {
            loserObj = null;
        }
        else
        {
            for (int i = 0; i < loserTitle.Count; i++)
            {
                if (loserTitle[i].miracleData.MriacleMarch.marchId == Game.MiracleMgr.LosepPlayer.MriacleMarch.marchId)
                {
                    loserObj = loserTitle[i];
                }
            }
        }
        return loserObj;
    }

    private void SetPlayerColor(MiraclePlayerInfo setColor)
    {
        // Restores normal colours on a panel, which undoes a grey from LoseColorNormal.
        setColor.AcitonNum.color = MiracleMgr.chengseColor;
        setColor.ActionShip.color = MiracleMgr.whiteColor;
        setColor.headKuang.color = MiracleMgr.whiteColor;
        setColor.HeadIcon.color = MiracleMgr.whiteColor ;
        setColor.MiracleQuIcon.color = MiracleMgr.whiteColor ;
        setColor.MiracleIcon.color = MiracleMgr.whiteColor ;
        setColor.MiracleIconBg.color = MiracleMgr.whiteColor ;
    }

    private void OwnColorNormal(MiraclePlayerInfo setColor)
    {
        setColor.AcitonNum.color = MiracleMgr.chengseColor;
    }

    private void HostColorNormal(MiraclePlayerInfo setColor)
    {
        setColor.AcitonNum.color = MiracleMgr.chengseColor;
    }

    /// <summary>
    /// 失败者颜色置灰
    /// </summary>
    /// <param name="setColor"></param>
    private void LoseColorNormal(MiraclePlayerInfo setColor)
    {
            // Greys the text and darkens the icons of the panel of the side that lost.
            setColor.AcitonNum.color = MiracleMgr.grayColor;
            setColor.ActionShip.color = MiracleMgr.grayColor;
            setColor.PlayerName.color = MiracleMgr.grayColor;
            setColor.headKuang.color = MiracleMgr.blackPColor;
            setColor.HeadIcon.color = MiracleMgr.blackPColor ;
            setColor.MiracleQuIcon.color = MiracleMgr.blackPColor ;
            setColor.MiracleIcon.color = MiracleMgr.blackPColor ;
            setColor.MiracleIconBg.color = MiracleMgr.blackPColor ;
    }
    
    public void ActionSingleTween(IMiracle ADel)
    {
        GUIDebugger.AddDebugString("ADel......" + ADel.Fight +"    ADel.Index = "+ ADel.Index);
        // When deletions are pending, the entry is dropped from ActionDelList and the row
        // deactivated; in every case the list is then re-sorted and the active rows moved to their
        // new slots.
        if(Game.MiracleMgr.ActionDelList != null && Game.MiracleMgr.ActionDelList.Count > 0)
        {
            for (int i = 0; i <= Game.MiracleMgr.ActionDelList.Count - 1; i++)
            {
                if(ADel.MriacleMarch.marchId == Game.MiracleMgr.ActionDelList[i].MriacleMarch.marchId)
                {
                    Game.MiracleMgr.ActionDelList.Remove(ADel);
                    break;
                }
            }
            UpActionDelData(ADel);
        }
        // Re-sorting after deactivation packs the remaining active rows into indices 0..k-1 before
        // they are repositioned.
        InitTitleIndex(AttackList);
        UpdataActionList();
        
    }

    private void UpActionDelData(IMiracle DelInfo)
    {
        // Deactivates the first attacker row with the same marchId, which frees it for reuse.
        for (int i = 0; i < AttackList.Count; i++)
            {
                if(DelInfo.MriacleMarch.marchId == AttackList[i].miracleData.MriacleMarch.marchId)
                {
                    AttackList[i].gameObject.SetActive(false);
                    break;
                }
            }
    }
    

    private void UpdataActionList()
    {
        // Moves each active attacker row to -TitleIndex * byy, keeping its x.
        for (int i = 0; i < AttackList.Count; i++)
        {
            if (AttackList[i] != null && AttackList[i].gameObject.activeSelf )
                AttackList[i].gameObject.transform.localPosition = new Vector3(AttackList[i].gameObject.transform.localPosition.x, -(AttackList[i].TitleIndex * MiracleActioningUI.byy), 0);
        }
    }

    public void GuardSingleTween(IMiracle Gdel)
    {
        // Defender counterpart of ActionSingleTween: it drops the pending entry, deactivates the
        // row, then re-sorts and repositions.
        if(Game.MiracleMgr.GuardDelList != null && Game.MiracleMgr.GuardDelList.Count > 0)
        {
            for (int i = 0; i <= Game.MiracleMgr.GuardDelList.Count - 1; i++)
            {
                if(Gdel.MriacleMarch.marchId == Game.MiracleMgr.GuardDelList[i].MriacleMarch.marchId)
                {
                    Game.MiracleMgr.GuardDelList.Remove(Gdel);
                    break;
                }
            }
            UpGuardDelData(Gdel);
        }
        InitTitleIndex(DefenderList);
        UpdataGuardList();
    }

    private void UpGuardDelData(IMiracle DelInfo)
    {
        for (int i = 0; i < DefenderList.Count; i++)
            {
                if(DelInfo.MriacleMarch.marchId == DefenderList[i].miracleData.MriacleMarch.marchId)
                {
                    DefenderList[i].gameObject.SetActive(false);
                    break;
                }
            }
    }

    /// <summary>
    /// Repositions every non-null defender row from its TitleIndex.
    /// </summary>
    private void UpdataGuardList()
    {
        for (int i = 0; i < DefenderList.Count; i++)
        {
            if (DefenderList[i] != null)
                DefenderList[i].gameObject.transform.localPosition = new Vector3(DefenderList[i].gameObject.transform.localPosition.x, -(DefenderList[i].TitleIndex * MiracleActioningUI.byy), 0);
        }
    }

    private void SetSelectNowAttObj()
    {
        // Only while the war is in WST_MATCHING, moves each highlight to the row whose marchId
        // matches the title's defender or attacker; if several rows match, the last one keeps it.
        if(Game.MiracleMgr.MiracleTitle != null && Game.MiracleMgr.MiracleTitle.waring_state == (int)PBWonderWarStateType.WST_MATCHING)
        {
            for (int i = 0; i < DefenderList.Count; i++)
            {
                if(DefenderList[i].miracleData.MriacleMarch.marchId == Game.MiracleMgr.MiracleTitle.defender_march)
                {
                    if(_MirGuardInfoShow != null)
                    {
                        _MirGuardInfoShow.ShowSelectObj(false);
                    }
                    DefenderList[i].ShowSelectObj(true);
                    _MirGuardInfoShow = DefenderList[i];
                } 
            }
           for (int i = 0; i < AttackList.Count; i++)
           {
              if(AttackList[i].miracleData.MriacleMarch.marchId == Game.MiracleMgr.MiracleTitle.attacker_march)
              {
                  if(_MirActionInfoShow != null)
                  {
                      _MirActionInfoShow.ShowSelectObj(false);
                  }
                   AttackList[i].ShowSelectObj(true);
                   _MirActionInfoShow = AttackList[i];
              } 
           }
        }
    }

    public void SetPopActive()
    {
       miracleActionInfoPop.gameObject.SetActive(false);
    }

    public void ShowPopInfo(IMiracle _mriacleData,PBRss pbRss = null)
    {
        // Data and text are refreshed on every call, but Init runs only when the popup was hidden.
        miracleActionInfoPop.miracleData = _mriacleData;
        miracleActionInfoPop.SetTitleInfo(Game.MiracleMgr.MriacleWorld);
        if (!miracleActionInfoPop.gameObject.activeSelf)
        {
            
            miracleActionInfoPop.gameObject.SetActive(true);
            miracleActionInfoPop.Init(_mriacleData.MriacleMarch);
        }
    }

    public void RetrunCity(IMiracle miracleRe)
    {
        // The current loser cannot be sent home while MiracleMgr.IsDelMarch() is false; message
        // -127021 is shown instead.
        if (!Game.MiracleMgr.IsDelMarch() && miracleRe.MriacleMarch.marchId == Game.MiracleMgr.LosepPlayer.MriacleMarch.marchId)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-127021,false);
            return;
        }
        // MiracleMgr decides whether the march may return; if it may, a go-home request is sent,
        // otherwise message -127001 is shown.
        if (Game.MiracleMgr.RetrunMarch(miracleRe.MriacleMarch.marchId))
        {
           GameSendMsg.C2SMarchGoHome(miracleRe.MriacleMarch.marchId);
        }
        else
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-127001,false);
        }
    }

    public void ActionResultList()
    {
        ComponentBase comBase = null; 
        // Opens the history window and passes it the site and this panel.
        comBase = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Miracle/MiracleHistoryUI");
        
        (comBase as MiracleHistoryUI).InitVideoRss(Game.MiracleMgr.MriacleWorld,this);


    }

    public void RePlayMove()
    {
        IMiracle attMarch = null;
        // Looks up the current attacker march; if it is found, asks the server for its fight
        // replay and records the site for the battle record view.
        attMarch = Game.MiracleMgr.GetAttckMarch(Game.MiracleMgr.MiracleTitle.attacker_march);

        if(attMarch != null)
        {
            GameSendMsg.C2SShowFight(attMarch.MriacleMarch.fightId);
            BattleRecordMgr.SetWonderRes(pbRss, BattlePosition.None);
        }
    }

    public  void ClosePanle()
    {
        IsShowQiu(false);
        // Closes the top UI panel with its close effect, then resets the water position from the
        // camera.
        WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.CLOSE_EFFECT);
        UpdateWaterControl.Intance.SetWaterPosByCamera();
    }
}
