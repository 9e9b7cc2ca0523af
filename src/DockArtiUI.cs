/*
 * A four-tab panel for the ArtiDock building: war room (alliance defend and rally marches),
 * resource traffic, building upgrade and daily activity. The field state records the active tab.
 * HideAll switches the GameObjs content by BotGameDesc index, together with the bottom
 * descriptions. Each tab handler marks the radio buttons through ChangeRadioButton. The opener
 * must call Init to store the building info and build the title, and the panel then starts on the
 * daily tab. War-room data arrives asynchronously: a request is sent behind LittleLoading, and the
 * HallWarAllianceMarches event fills a pooled list of WarItemList rows. The war and traffic tabs
 * require a dock level read from config.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;

public class DockArtiUI : ComponentBase
{
    /// <summary>
    /// Set to the most recently enabled panel in OnEnable; OnDisable does not clear it, so it can
    /// refer to a hidden panel.
    /// </summary>
    public static DockArtiUI CB;

    [HideInInspector]
    public S2CBuildingInfo info;

    public UILabel RallBuff;
    public UILabel TrafficBuff;
    public UILabel RecourBuff;
    public UILabel NoHallWarLab;
    public UILabel TrafficDesc;

    GameObject CityBuildingUpPrefab   = null;
    GameObject HallOfWarListPerfab    = null;
    CommonUITitle UITitle             = null;

    /// <summary>
    /// Active tab: 1 war room, 2 traffic, 3 upgrade, 4 daily. NoHallWarLabState, HideAll and
    /// CheckDockLevel all branch on it.
    /// </summary>
    int state                           = 0;

    GameObject titlePrefab = null;
    public CommonUITitle uiTitle;

    /// <summary>
    /// statetraffic and stateup become 1 after the traffic and upgrade tabs are first opened, so
    /// their lists are built only once per panel instance. OnEnable does not reset them.
    /// </summary>
    int statetraffic                    = 0;
    int stateup = 0;
    BuildingUpItemList com;

    public ActiveDailyUI ActivityDaiyUI;

    public GameObject Warpic;

    public GameObject BottomBg;
    public GameObject[] GameDesc;

    private List<GameObject> WarList = new List<GameObject>();
    private List<PBMarchInfo> AllMarches = new List<PBMarchInfo>();
    /// <summary>
    /// OnEnable sets this to true, and opening the gold UI in the title clears it. When it is
    /// false, disabling the panel does not reset the toggles to the daily tab.
    /// </summary>
    bool ifResetRatioBtnSp = true;

    void Awake()
    {
    }

    void Start()
    {
        CommonUITitle title = gameObject.GetComponentInChildren<CommonUITitle>();
        if (title != null)
        {
            GoldUI gold = title.GetComponentInChildren<GoldUI>();
            if (gold != null)
            {
                gold.onOpenAction = () => { ifResetRatioBtnSp = false; };
            }
        }
    }

    void OnEnable()
    {
        ifResetRatioBtnSp = true;
        // state is set to 4 before CheckAllianceState, so enabling the panel sends no marches
        // request; that happens only when the war tab is chosen.
        this.state = 4;
        CB = this;

        HallOfWarListPerfab = GameAssetCache.LoadPrefab("Prefabs/DockArti/WarItemList", false, true) as GameObject;
        CityBuildingUpPrefab = GameAssetCache.LoadPrefab("Prefabs/CityUI/BuildingUpItemList", false, true) as GameObject;

        CheckAllianceState();

        RallBuff.text = GameCoinUtil.ToQianFenHaoString(Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsBuffType.eWarMarchSpeedUp));
        TrafficBuff.text = GameCoinUtil.ToQianFenHaoString(Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsBuffType.eSendResCarryUp));
        RecourBuff.text = GameCoinUtil.ToQianFenHaoString(Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsBuffType.eCampProduceUp));

        // These handlers are added and removed in the OnEnable/OnDisable pair, so the panel reacts
        // only while it is active.
        Singleton<Game>.Instance.HallWarAllianceMarches += S2CAllianceMarches;
        Singleton<Game>.Instance.AllianceWarCountUpdate += AllianceWarChangeUpdate;
        Singleton<Game>.Instance.OneFormation += UpdateOneFormation;
        Singleton<Game>.Instance.MainCityDataEvt += BuildUpdate;

    }
    
    void OnDisable()
    {
        if (ifResetRatioBtnSp)
        {
            ResetRadioButtonSp();
        }

        Singleton<Game>.Instance.HallWarAllianceMarches -= S2CAllianceMarches;
        Singleton<Game>.Instance.AllianceWarCountUpdate -= AllianceWarChangeUpdate;
        Singleton<Game>.Instance.OneFormation -= UpdateOneFormation;
        Singleton<Game>.Instance.MainCityDataEvt -= BuildUpdate;
    }

    /// <summary>
    /// Holds the last server reply; it starts empty, so the label checks and the list build work
    /// before any reply arrives.
    /// </summary>
    S2CAllianceMarches marches = new S2CAllianceMarches();

    void ResetRadioButtonSp()
    {
        for (int i = 0; i < Buttons.Length; i++)
        {
            // Selects only the fourth toggle (the daily tab) and clears the others.
            Buttons[i].GetComponent<UIToggle>().Set(i == 3);
        }
    }

    void S2CAllianceMarches(S2CAllianceMarches Marches)
    {
        LittleLoading.Close();
        marches = Marches;

        Game.QueTimeMgr.StartCountDown();
        // AllMarches is rebuilt from scratch: all defend marches plus the rally marches whose
        // pirateId is 0 or less. For example, no defend marches and two rallies with pirateId 5
        // give a count of 0, so the empty label shows while on the war tab.
        if (AllMarches.Count > 0)
        {
            AllMarches.Clear();
        }
          
        AllMarches.AddRange(Marches.defend_marches);
        for (int i = 0; i < Marches.rally_marches.Count; i++)
        {
            if (Marches.rally_marches[i].pirateId <= 0)
            {
                AllMarches.Add(Marches.rally_marches[i]);
            }
        }
        GameDebug.Log("AllMarches.Count" + AllMarches.Count);
        CreatHallOfWarList();//显现战斗列表

        NoHallWarLabState(AllMarches, 1);
    }

    void ClickWarDefenseBtn()//点击防御显示
    {
        NoHallWarLabState(marches.rally_marches, 1);
    }

    void ClickWarRally()//点击集结时的显示
    {
        NoHallWarLabState(marches.rally_marches, 0);
    }

    void CreatHallOfWarList()//创建一个战斗列表
    {
        // Pools the rows: all are hidden first, then inactive ones are reused through
        // FindAWarlist. A new row is instantiated under GameGrid[0] only when no hidden row is
        // left. Defend rows are set up with type 1 and rally rows with type 0.
        SetFalseWarList();
        Warpic.SetActive(false);
        foreach (var item in marches.defend_marches)
        {
            GameObject gameObject = null;
            gameObject = FindAWarlist();
            
            if (gameObject == null)
            {
                gameObject = NGUITools.AddChild(GameGrid[0], HallOfWarListPerfab);
                WarList.Add(gameObject);
            }
            gameObject.SetActive(true);

            WarItemList mWar = gameObject.GetComponent<WarItemList>();
            
            mWar.InitHallOfWarList(item, 1, marches.defend_troops, marches);
        }      

        foreach (var item in marches.rally_marches)
        {
            // Rally marches with a positive pirateId get no row, matching the filter used for
            // AllMarches.
            if (item.pirateId > 0) continue;

            GameObject gameObject = null;
            gameObject = FindAWarlist();

            if (gameObject == null)
            {
                gameObject = NGUITools.AddChild(GameGrid[0], HallOfWarListPerfab);
                WarList.Add(gameObject);
            }
            gameObject.SetActive(true);

            WarItemList mWar = gameObject.GetComponent<WarItemList>();

            mWar.InitHallOfWarList(item, 0, marches.rally_troops, marches);
        }

        // The table and scroll view are laid out again because rows were just switched on and off.
        GameGrid[0].GetComponent<UITable>().Reposition();
        GameGrid[0].transform.parent.GetComponent<UIScrollView>().RepositionLate();
    }

    void SetFalseWarList()//应该设置成false
    {
        if (WarList == null || WarList.Count == 0) return;

        foreach (var item in WarList)
        {
            if (item.activeSelf)
            {
                item.SetActive(false);
            }
        }
    }

    GameObject FindAWarlist()//目前又两种挂在物件 一种是在显示 另一种是隐藏
    {
        // Returns the first hidden row in the pool, or null when the pool is empty or every row is
        // in use.
        if (WarList == null || WarList.Count == 0) return null;
        foreach (var item in WarList)
        {
            if (!item.activeSelf)
            {
                return item;               
            }
        }
        return null;
    }

    void AllianceWarChangeUpdate()
    {
        // The loading overlay stays up until the HallWarAllianceMarches reply closes it in
        // S2CAllianceMarches.
        LittleLoading.Open(10);
        GameSendMsg.HallOfWarAllianceMarches(Game.AlliancesMgr.GetWarCount());
    }

    void BuildUpdate()
    {
        RecourBuff.text = GameCoinUtil.ToQianFenHaoString(Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsBuffType.eCampProduceUp));
    }

    private void UpdateOneFormation(S2CWarShipFormation info)
    {
        LittleLoading.Close();
    }

    public void Init(S2CBuildingInfo info)
    {
        this.info = info;

        // The title prefab and title instance are created once per panel, and later Init calls
        // reuse them; UITitle.Init still runs every time.
        if (titlePrefab == null)
        {
            titlePrefab = GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CommonUITitle", false, true) as GameObject;
        }

        if (UITitle == null)
        {
            UITitle = NGUITools.AddChild(gameObject, titlePrefab).GetComponent<CommonUITitle>();
        }

        UITitle.Init(info, null, null, -1, true);
        UITitle.InitStrategyId(false, 0);

        // HideAll() with index 0 briefly activates the war-room content, then ActivityDaily
        // switches to index 3.
        HideAll();

        ActivityDaily();
        if (SectionTaskBtn.Instance != null)
        {
            int nTaskTypeID = SectionTaskBtn.Instance.GetTaskTypeByID();
            // For task type 4002 the panel switches to the upgrade tab after 0.1 seconds; Invoke
            // finds UpgradeBtn by its string name.
            if (nTaskTypeID == 4002)
            {
               
                Invoke("UpgradeBtn", 0.1f);
            }
        }
    }

    void CheckAllianceState()
    {
        // Acts only on the war tab. Without an alliance it updates the empty label from the last
        // reply's rally marches; with one it requests fresh marches.
        if (state == 1)
        {
            if (!Game.AlliancesMgr.AllianceState)
            {
                NoHallWarLabState(marches.rally_marches, 0);
            }
            else
            {
                LittleLoading.Open(10);
                GameSendMsg.HallOfWarAllianceMarches(Game.AlliancesMgr.GetWarCount());
            }
        }
    }
    
    void NoHallWarLabState(List<PBMarchInfo> MInfo, int index)
    {
        // The "no war" label is shown only when the list is empty and the war tab is active; in
        // every other case it is hidden.
        if (MInfo.Count <= 0 && state == 1)
        {
            NoHallWarLab.gameObject.SetActive(true);
            GameDebug.Log("显现出来了");
        }
        else
        {
            NoHallWarLab.gameObject.SetActive(false);
        }
    }

    void ActivityDaily()
    {
        state = 4;
        HideAll(3);
        // Every handler passes 0 for the active tab's button and 1 for the others.
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[0],120);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[1],120);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[2],120);
        Singleton<Game>.Instance.ChangeRadioButton(0, Buttons[3],120);
        ActivityDaiyUI.InitActivityDaily();
    }

    //作战室和资源页签需要的航母等级不足时，保持当前页签并提示
    bool CheckDockLevel()
    {
        int dockLevel = Game.CityMgr.BuildLevel(BuildingType.ArtiDock);
        // Reads the required level from config row 118; int.Parse throws if that field is not
        // numeric.
        int needLevel = int.Parse(ExlField_GameConfig.GetArg1(118));
        if (dockLevel >= needLevel)
        {
            return true;
        }

        // Example: dock level 5 with 10 required returns false. From the daily tab (state 4)
        // button 3 stays selected, and from upgrade (state 3) button 2 does, so the buttons match
        // the unchanged state. A message with the needed level is then shown.
        if (state == 4)
        {
            KeepRadioButton(3);
        }
        else if (state == 3)
        {
            KeepRadioButton(2);
        }
        Singleton<MessageTotalMgr>.Instance.PushMessage(-120001, false, new object[] { needLevel });
        return false;
    }

    void KeepRadioButton(int selected)
    {
        // Sets both the button sprite and the UIToggle state, so the two stay consistent.
        for (int i = 0; i < 4; i++)
        {
            Singleton<Game>.Instance.ChangeRadioButton(i == selected ? 0 : 1, Buttons[i], 120);
        }
        for (int i = 0; i < 4; i++)
        {
            Buttons[i].GetComponent<UIToggle>().Set(i == selected);
        }
    }

    //航母作战室的警报
    void WarBtn()
    {
        if (!CheckDockLevel())
        {
            return;
        }
        // state must be 1 before CheckAllianceState, otherwise no marches request is sent.
        state = 1;
        CheckAllianceState();
        // HideAll hides Warpic, so it is switched on again afterwards. With index 0 the empty
        // label stays visible only if GameGrid[0] has no child rows.
        HideAll();
        Warpic.SetActive(true);
        Singleton<Game>.Instance.ChangeRadioButton(0, Buttons[0], 120);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[1],120);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[2],120);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[3],120);
    }

    void TrafficBtn()
    {
        if (!CheckDockLevel())
        {
            return;
        }
        state = 2;
        HideAll(1);
        // The traffic list is built only on the first visit; later visits just show the tab.
        if (statetraffic == 0)
        {
            ShowTrafficItemList();
        }
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[0],120);
        Singleton<Game>.Instance.ChangeRadioButton(0, Buttons[1],120);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[2],120);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[3],120);
        statetraffic = 1;
    }

    private void ShowTrafficItemList()
    {
        GameObject pfAllianceHistoryItem = GameAssetCache.LoadPrefab("Prefabs/DockArti/TrafficItem", false, true) as GameObject;
        // Reuses an existing TrafficItem under GameGrid[1] if there is one, and refreshes it with
        // InitAllianceResourceHelp.
        TrafficItem trafficItem = GameGrid[1].GetComponentInChildren<TrafficItem>();
        if (trafficItem == null)
        {
             trafficItem = NGUITools.AddChild(GameGrid[1], pfAllianceHistoryItem).GetComponent<TrafficItem>();
        }

        trafficItem.InitAllianceResourceHelp();
    }

    /// <summary>
    /// Unlike the war and traffic tabs, this tab has no dock-level check.
    /// </summary>
    private void UpgradeBtn()
    {
        state = 3;
        HideAll(2);
        if (stateup == 0)
        {
            UpByDockAirt();
        }
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[0],120);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[1],120);
        Singleton<Game>.Instance.ChangeRadioButton(0, Buttons[2],120);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[3],120);
        stateup = 1;
    }

    private void UpByDockAirt()
    {
        if (com == null)
        {
            // The upgrade list is instantiated once. Through stateup, it is initialised with info
            // only on the first upgrade-tab visit.
            com = NGUITools.AddChild(GameObjs[2], CityBuildingUpPrefab).GetComponent<BuildingUpItemList>();
        }
        com.Init(info, BuildingCreateOrUpgradeState.EUpgrade);
    }

    public GameObject[] Buttons;
    public GameObject[] GameObjs;
    public GameObject[] GameGrid;
    
    /// <summary>
    /// index is a BotGameDesc value. Only GameObjs[index] stays active, and the matching
    /// description and bottom background are set. Warpic is always hidden here.
    /// </summary>
    void HideAll(int index = 0)
    {
        Warpic.SetActive(false);

        if (state!=1)
        {
            NoHallWarLab.gameObject.SetActive(false);
        }else{
			NoHallWarLab.gameObject.SetActive(true);

            // childCount also counts hidden pooled rows, so once rows have ever been created the
            // label is hidden here even if the last reply was empty.
            if (index != 0 || GameGrid[0].transform.childCount > 0)
            {
                NoHallWarLab.gameObject.SetActive(false);
            }
        }

        if (TrafficDesc.gameObject.activeSelf)
        {
            TrafficDesc.gameObject.SetActive(false);
        }

        // BottomBg is turned off when a description was visible; the branches below turn it back
        // on for war room, resource and upgrade.
        if (GameDesc[0].gameObject.activeSelf)
        {
            BottomBg.gameObject.SetActive(false);
        }
        GameDesc[0].gameObject.SetActive(false);

        if (GameDesc[1].gameObject.activeSelf)
        {
            BottomBg.gameObject.SetActive(false);
        }
        GameDesc[1].gameObject.SetActive(false);

        // War room shows GameDesc[0]; resource shows TrafficDesc and GameDesc[1]. Both also show
        // the bottom background.
        if (index == (int)BotGameDesc.Warroom)//作战
        {
            GameDesc[0].SetActive(true);
            BottomBg.gameObject.SetActive(true);
        }
        else if (index == (int)BotGameDesc.Resouce)//航母
        {
            if (!TrafficDesc.gameObject.activeSelf)
            {
                TrafficDesc.gameObject.SetActive(true);
            }
            GameDesc[1].SetActive(true);
            BottomBg.gameObject.SetActive(true);
        }

       
        for (int i = 0; i < GameObjs.Length; i++)
        {
            if (i == index)
            {
                GameObjs[i].SetActive(true);

                // Upgrade turns the bottom background on and ActivityDaily turns it off; other
                // indexes keep what the description branches set.
                if (index == (int)BotGameDesc.Upgrade)
                {
                    BottomBg.gameObject.SetActive(true);
                }

                if (index == (int)BotGameDesc.ActivityDaily)
                {
                    BottomBg.gameObject.SetActive(false);
                }
            }
            else
            {
                GameObjs[i].SetActive(false);
            }
        }
    }
}
/// <summary>
/// Values 0 to 3 are used as indexes into GameObjs and as the HideAll argument.
/// </summary>
public enum BotGameDesc
{
    Warroom,
    Resouce,
    Upgrade,
    ActivityDaily,
}
