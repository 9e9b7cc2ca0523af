/*
 * Shows the alliance's rally and defense marches as a scrollable list of reusable rows, along with
 * red-dot counts and the player's rally and reinforcement capacity boosts. On enable it subscribes
 * to three Game events. If the player is in no alliance it only sets the empty label; otherwise it
 * opens a loading indicator and asks the server for marches. The reply comes in through
 * S2CAllianceMarches, which stores it in `marches`, rebuilds the list through AddAllRally and
 * CreatHallOfWarList, and reports the rally and defense counts back to the alliance manager.
 * `marches` is the one shared copy of the last reply, read by the list build, by BuildUpdate and
 * by IfJoinPVEByTarget.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using net_pb;

public class HallOfWarUI : ComponentBase
{
    /// <summary>
    /// Parent of the pooled WarItemList rows. It needs a UITable, and its own parent needs a
    /// UIScrollView, because CreatHallOfWarList fetches both after every rebuild.
    /// </summary>
    public GameObject HallWarListParents;
    public UILabel RallBuff;
    public UILabel TrafficBuff;
    public UILabel NoHallWarLab;
    public UILabel NoUnlockDockArtiLabel;
    public GameObject WarRallyDes;

    public GameObject WarRallySpr;
    public UILabel WarRallyLab;
    public GameObject WarDefenseSpr;
    public UILabel WarDefenseLab;
    public GameObject RallySpr;
    public UILabel RallyLab;
    public GameObject DefenseSpr;
    public UILabel DefenseLab;

    public UILabel WarRallyBtnLabel;
    public UILabel WarDefenseBtnLabel;
    public UISprite HeightBg;

    /// <summary>
    /// Stored by InitHallWarUI. ClickInformation reads its level to pick the highlighted row, so
    /// InitHallWarUI has to run before ClickInformation.
    /// </summary>
    private S2CBuildingInfo info;
    bool stats = false;
    /// <summary>
    /// Set by InitRallyDefence. CreatHallOfWarList reads it only to decide whether to log when no
    /// row was added.
    /// </summary>
    bool WorldOpenWindow = false;
    /// <summary>
    /// Loaded once in Awake and cloned by GetFreeWarList each time the pool has no hidden row to
    /// reuse.
    /// </summary>
    GameObject HallOfWarListPerfab;
    /// <summary>
    /// Holds the most recently awakened instance, so other code can reach this window without a
    /// reference.
    /// </summary>
    public static HallOfWarUI Instance;
    private CommonUITitle uiTitle;
    /// <summary>
    /// Rebuilt from each reply and used only to decide whether the "no war" label shows, so that
    /// label matches exactly the rows the list displays.
    /// </summary>
    List<PBMarchInfo> AllRallys = new List<PBMarchInfo>();
    /// <summary>
    /// Starts as an empty message so that `marches` is not null when CheckAllianceState or
    /// BuildUpdate reads it before the first server reply.
    /// </summary>
    S2CAllianceMarches marches = new S2CAllianceMarches();
    /// <summary>
    /// Every row ever created. Rows are never destroyed here; they are only hidden and handed out
    /// again by GetFreeWarList.
    /// </summary>
    List<WarItemList> totalWarList = new List<WarItemList>();
    /// <summary>
    /// Each subscription here is undone in OnDisable, so a hidden window does not react to war
    /// updates. The red dots are refreshed first, and then the data request (or empty label)
    /// follows.
    /// </summary>
    void OnEnable()
    {
        Game.Instance.HallWarAllianceMarches += S2CAllianceMarches;
        Game.Instance.AllianceWarCountUpdate += AllianceWarChangeUpdate;
        Game.Instance.MainCityDataEvt += BuildUpdate;
        CheckAllianceState();
        AllianceWarTishiCount();
    }

    void OnDisable()
    {
        Game.Instance.HallWarAllianceMarches -= S2CAllianceMarches;
        Game.Instance.AllianceWarCountUpdate -= AllianceWarChangeUpdate;
        Game.Instance.MainCityDataEvt -= BuildUpdate;
    }
    void Awake()
    {
        HallOfWarListPerfab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/DockArti/WarItemList", false, true, true, null);
        Instance = this;
    }

    /// <summary>
    /// Runs when main city data changes. It replays the last reply so CreatHallOfWarList re-checks
    /// the building unlock against the new city data without asking the server again.
    /// </summary>
    void BuildUpdate()
    {
        if (marches != null)
        {
            S2CAllianceMarches(marches);
        }
    }

    /// <summary>
    /// The flag argument is only stored. Both boost totals are formatted with ToQianFenHaoString
    /// before they are shown.
    /// </summary>
    public void InitAllianceWar(bool temp = false)
    {
        stats = temp;
        gameObject.GetComponentInChildren<CommonUITitleSmall>().Init(ExlDataMgr.GetText(123),0,false);
        RallBuff.text = GameCoinUtil.ToQianFenHaoString(Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.OTHER_RALLY_CAPACITY));
        TrafficBuff.text = GameCoinUtil.ToQianFenHaoString(Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.OTHER_REINFORCEMENT_CAPACITY));
    }

    /// <summary>
    /// Sets the same boost labels as InitAllianceWar but leaves the title alone, and marks the
    /// window as opened through this path.
    /// </summary>
    public void InitRallyDefence()
    {
        WorldOpenWindow = true;
        RallBuff.text = GameCoinUtil.ToQianFenHaoString(Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.OTHER_RALLY_CAPACITY));
        TrafficBuff.text = GameCoinUtil.ToQianFenHaoString(Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.OTHER_REINFORCEMENT_CAPACITY));
    }

    /// <summary>
    /// The two button labels are optional and are skipped if they are not bound. The title prefab
    /// is instantiated only on the first call; later calls re-initialise the existing title. The
    /// closing CheckAllianceState issues a second request on top of the one from OnEnable.
    /// </summary>
    public void InitHallWarUI(S2CBuildingInfo info)
    {
        if (WarRallyBtnLabel != null)
        {
            WarRallyBtnLabel.text = ExlDataMgr.GetText(2806);
        }
        if (WarDefenseBtnLabel != null)
        {
            WarDefenseBtnLabel.text = ExlDataMgr.GetText(2807);
        }
        this.info = info;
        if (uiTitle == null)
        {
            GameObject obj = (GameObject)GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CommonUITitle", false, true, true, null);

            uiTitle = NGUITools.AddChild(gameObject, obj).GetComponent<CommonUITitle>();
        }
        uiTitle.Init(info, null, null);
        uiTitle.InitStrategyId(true, ExlField_StrategyId.GetUIToStrategyId("HallOfWarUI"));
        CheckAllianceState();
    }

    /// <summary>
    /// Runs when the alliance war count changes. It refreshes the red dots straight away, then
    /// re-requests the march list using the manager's current war count.
    /// </summary>
    void AllianceWarChangeUpdate()
    {
        AllianceWarTishiCount();
        LittleLoading.Open(10);
        GameSendMsg.HallOfWarAllianceMarches(Game.AlliancesMgr.GetWarCount());
    }

    /// <summary>
    /// 判断是否加入联盟
    /// </summary>
    void CheckAllianceState()
    {
        // Without an alliance, no request is sent, and the label is driven by whatever rally list
        // is already stored. Before any reply that list comes from the initial empty message.
        if (!Game.AlliancesMgr.AllianceState)
        {
            NoHallWarLabState(marches.rally_marches);
        }
        else
        {
            LittleLoading.Open(10);
            GameSendMsg.HallOfWarAllianceMarches(Game.AlliancesMgr.GetWarCount());
        }
    }

    /// <summary>
    /// 同联盟战争中联盟战争类型次数的 小红点提示
    /// </summary>
    void AllianceWarTishiCount()
    {
        // Both dots are hidden first, so a count of zero leaves its dot off. `key` drives the
        // rally dot and `value` drives the defense dot. For example, key 2 and value 0 show only
        // the rally dot, labelled "2".
        WarRallySpr.SetActive(false);
        WarDefenseSpr.SetActive(false);
        if (Game.AlliancesMgr.AllianceWarCount.key > 0)
        {
            WarRallySpr.SetActive(true);
            WarRallyLab.text = Game.AlliancesMgr.AllianceWarCount.key.ToString();
        }
        if (Game.AlliancesMgr.AllianceWarCount.value > 0)
        {
            WarDefenseSpr.SetActive(true);
            WarDefenseLab.text = Game.AlliancesMgr.AllianceWarCount.value.ToString();
        }
    }

    /// <summary>
    /// 是否显示暂无联盟战争的label
    /// </summary>
    /// <param name="MInfo">列表数量</param>
    void NoHallWarLabState(List<PBMarchInfo> MInfo)
    {
        // Lets prefabs without this label use the same code.
        if (NoHallWarLab == null)
        {
            return;
        }
        // Any march at all hides the label; zero marches shows it.
        if (MInfo.Count <= 0)
        {
            NoHallWarLab.gameObject.SetActive(true);
        }
        else
        {
            NoHallWarLab.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 获得的行军数据
    /// </summary>
    public void S2CAllianceMarches(S2CAllianceMarches Marches)
    {
        // Closes the loading indicator opened by the request that produced this reply.
        LittleLoading.Close();
        //开启计时器
        Game.QueTimeMgr.StartCountDown();
        marches = Marches;
        AddAllRally();
        // These counts include pirate rallies, which the list leaves out. For example, 3 rallies
        // with 1 pirate and 2 defenses report key 3 and value 2, while the list shows 4 rows.
        PBIntKeyValue allianceWarCount = new PBIntKeyValue();
        allianceWarCount.key = marches.rally_marches.Count;
        allianceWarCount.value = marches.defend_marches.Count;
        Game.AlliancesMgr.AllianceWarCountUpdate2(allianceWarCount);
    }

    /// <summary>
    /// 是否已经加入目标的行军
    /// </summary>
    public bool IfJoinPVEByTarget(int x, int y, int marchId = 0)
    {
        // Returns true when a rally on tile (x, y), other than marchId, has a rallyId equal to
        // that of one of the player's own battle marches. With the default marchId of 0, only
        // marches whose id is 0 are excluded.
        foreach (PBMarchInfo pBMarchInfo in marches.rally_marches)
        {
            if (pBMarchInfo.target.x == x && pBMarchInfo.target.y == y && pBMarchInfo.marchId != marchId)
            {
                foreach (var keyValue in Game.MyMarchListMgr.MyBattleMarchInfoList)
                {
                    if (keyValue.Value.rallyId == pBMarchInfo.rallyId)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Hides rows instead of destroying them, so GetFreeWarList can reactivate them on the next
    /// rebuild.
    /// </summary>
    void ClearTransform()
    {
        if (HallWarListParents.transform.childCount > 0)
        {
            for (int i = 0; i < HallWarListParents.transform.childCount; i++)
            {
                HallWarListParents.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 联盟列表
    /// </summary>
    void CreatHallOfWarList()
    {
        // Every row is hidden first, so rows left over from a longer earlier reply do not stay
        // visible.
        ClearTransform();
        GameDebug.Log("CreatHallOfWarList");
        // The list is built only while a building of type 3 is unlocked; otherwise only
        // NoUnlockDockArtiLabel is shown.
        if (CheckDockArti())
        {
            if (WarRallyDes != null)
            {
                WarRallyDes.SetActive(true);
            }
            NoUnlockDockArtiLabel.gameObject.SetActive(false);
            // Counts the rows shown and names them in order: rally rows first, then defense rows,
            // as warItemList0, warItemList1 and so on. Rally rows pass 0 and defense rows pass 1
            // to InitHallOfWarList.
            int index = 0;
            foreach (var pbMars in marches.rally_marches)
            {
                // Rallies with a positive pirateId are skipped, the same filter that AddAllRally
                // uses.
                if(pbMars.pirateId <= 0)
                {
                    WarItemList itemlist = GetFreeWarList();
                    itemlist.gameObject.name = "warItemList" + index;
                    itemlist.InitHallOfWarList(pbMars, 0, marches.rally_troops, marches);
                    index += 1;
                }
            }
            foreach (var pbMarsde in marches.defend_marches)
            {
                WarItemList itemlist = GetFreeWarList();
                itemlist.gameObject.name = "warItemList" + index;
                itemlist.InitHallOfWarList(pbMarsde, 1, marches.defend_troops, marches);
                index += 1;
            }
            if (index == 0)
            {
                if (WorldOpenWindow)
                {
                    GameDebug.Log(" index = " + 0);
                }
            }
            // The table and scroll view have to be re-laid out after rows change their active
            // state; otherwise the shown rows keep their old positions.
            HallWarListParents.GetComponent<UITable>().Reposition();
            HallWarListParents.transform.parent.gameObject.GetComponent<UIScrollView>().ResetPosition();
            HallWarListParents.transform.parent.gameObject.GetComponent<UIScrollView>().RepositionLate();
        }
        else
        {
            NoUnlockDockArtiLabel.gameObject.SetActive(true);
            if (WarRallyDes != null)
            {
                WarRallyDes.SetActive(false);
            }
        }

        // Height comes from the total child count, which includes hidden pooled rows: 0 or 1 gives
        // 350, 2 gives 500, 3 gives 670, and 4 or more gives 742.
        if (HeightBg != null)
        {
            switch (HallWarListParents.transform.childCount)
            {
                case 0:
                case 1:
                    HeightBg.height = 350;
                    break;
                case 2:
                    HeightBg.height = 500;
                    break;
                case 3:
                    HeightBg.height = 670;
                    break;
                default:
                    HeightBg.height = 742;
                    break;
            }
        }
    }

    /// <summary>
    /// Hides WarRallyDes on every call. CreatHallOfWarList turns it on before adding rows, so it
    /// stays visible only when no row was added.
    /// </summary>
    WarItemList GetFreeWarList()
    {
        if (WarRallyDes != null)
        {
            WarRallyDes.SetActive(false);
        }
        // The first hidden pooled row is reused and activated; null entries are skipped.
        foreach (var stat in totalWarList)
        {
            if (stat != null && !stat.gameObject.activeSelf)
            {
                stat.gameObject.SetActive(true);
                return stat;
            }
        }

        // When no hidden row exists, a new row is created under the list parent and added to the
        // pool for later reuse.
        var listobj = NGUITools.AddChild(HallWarListParents, HallOfWarListPerfab);
        if (listobj == null)
        {
            Debug.LogError("war list is null");
        }

        var list = listobj.GetComponent<WarItemList>();
        totalWarList.Add(list);
        return list;
    }

    /// <summary>
    /// Returns true as soon as any main city building has type 3 and unlock 1. The loop variable
    /// `info` hides the field of the same name inside the loop.
    /// </summary>
    bool CheckDockArti()
    {
        foreach (var info in Game.CityMgr.MainCityInfo.building_info)
        {
            if (info.type == 3 && info.unlock == 1)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 判断是否具有行军目标
    /// </summary>
    void AddAllRally()
    {
        // Rebuilds the visible set as all defense marches plus the non-pirate rallies, updates the
        // empty label from that set, and then rebuilds the rows.
        if (AllRallys.Count > 0)
        {
            AllRallys.Clear();
        }
        AllRallys.AddRange(marches.defend_marches);
        for (int i = 0; i < marches.rally_marches.Count; i++)
        {
            if(marches.rally_marches[i].pirateId <= 0)
            {
                AllRallys.Add(marches.rally_marches[i]);
            }
        }
        NoHallWarLabState(AllRallys);
        CreatHallOfWarList();
    }

    /// <summary>
    /// 统计
    /// </summary>
    void ClickInformation()
    {
        // If the window cannot be opened, nothing else runs. Two tables are filled from the
        // HallofWarUP rows: ID against RallyCapacity, then ID against Extra.
        ComponentBase obj = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/InformationUI/InfoUI");
        if (obj == null)
        {
            return;
        }
        InformationUI infoUI = (InformationUI)obj;
        infoUI.SetInfoHeading(ExlDataMgr.GetText(1042));
        infoUI.SetInfoTitle(ExlDataMgr.GetText(ExlField_Building.GetBuildingDescription(41)));
        infoUI.SetInfoKeyLabelOneCenter(ExlDataMgr.GetText(2802));

        infoUI.SetInfoValueLabelTwoCenter(ExlDataMgr.GetText(1328), ExlDataMgr.GetText(2803));

        ExlRow row = null;
        int level = 0;
        long CapacityNumber = 0;
        for (int i = 0; i < ExlDataMgr.HallofWarUP.GetRowCount(); i++)
        {
            row = ExlDataMgr.HallofWarUP.GetRowByIndex(i);
            level = (int)row.GetRowField(ExlField_HallOfWarUP.ID);
            // The field is converted to a string and then parsed, so a non-numeric RallyCapacity
            // throws FormatException.
            CapacityNumber = long.Parse(row.GetRowField(ExlField_HallOfWarUP.RallyCapacity).ToString());
            // The row whose ID equals the building's current level gets the extra true argument,
            // which sets it apart from the others.
            if (level == info.level)
            {
                infoUI.SetInfoValueLabelTwoCenter(level.ToString(), GameCoinUtil.ToQianFenHaoString(CapacityNumber), true);
            }
            else
            {
                infoUI.SetInfoValueLabelTwoCenter(level.ToString(), GameCoinUtil.ToQianFenHaoString(CapacityNumber));
            }
        }

        infoUI.SetInfoKeyLabelOneCenter(ExlDataMgr.GetText(1334));
        infoUI.SetInfoValueLabelTwoCenter(ExlDataMgr.GetText(1328), ExlDataMgr.GetText(2801));
        for (int i = 0; i < ExlDataMgr.HallofWarUP.GetRowCount(); i++)
        {
            ExlRow rows = ExlDataMgr.HallofWarUP.GetRowByIndex(i);
            // Rows whose Extra is empty or "0" are left out of the second table.
            if (!string.IsNullOrEmpty(rows.GetRowField(ExlField_HallOfWarUP.Extra).ToString())
                && rows.GetRowField(ExlField_HallOfWarUP.Extra).ToString() != "0")
            {
                infoUI.SetInfoValueLabelTwoCenter(rows.GetRowField(ExlField_HallOfWarUP.ID).ToString(),
                    rows.GetRowField(ExlField_HallOfWarUP.Extra).ToString());
            }
        }
    }



    /// <summary>
    /// Closes this window through WorldUIMain.
    /// </summary>
    public void CloseUIWindow()
    {
        WorldUIMain.Instance.CloseUIWindow();
    }
}
