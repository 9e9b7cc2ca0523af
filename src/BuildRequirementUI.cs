/*
 * Fills the building upgrade window. Init reads the building's upgrade table for the current and
 * next level. It lists the wood, stone, silver, building and item requirements in TopRequireGrid
 * and the power, boost and skill gains in CenterRewardGrid, then hands the gold totals and button
 * state to BuildingUI. Rows in both grids come from two pools of reusable children, and Init hides
 * every grid child first so the pools can hand them out again. While enabled, the component
 * listens to the game's queue-time events: it rebuilds itself when this land's building queue
 * updates and closes the window when a queue finishes.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;

public class BuildRequirementUI : ComponentBase
{
    public GameObject TopRequireGrid;
    public GameObject CenterRewardGrid;
    public BuildingRequirementUpUI BuildingUI;
    public GameObject UpgradeBtnBottom;

    public GameObject Require;
    public GameObject Reward;

    public UILabel nameLabel;
    public UILabel detailLabel;

    public GameObject Icon;
    public UITexture TypeIcon;

    /// <summary>
    /// Land id that queue-time entries are matched against. Only an Init call with a non-null
    /// BuildingInfo sets it, so UpBuildingInit keeps the id from the earlier call.
    /// </summary>
    private int curLandId;

    //BuildingRewardItem Prefab
    private GameObject buildingrewarditem;
    /// <summary>
    /// Running suffix for SetName, shared by both grids and never reset, so the first pooled child
    /// is named Item101 and the next Item102.
    /// </summary>
    private int index = 101;

    /// <summary>
    /// Upgrade-table row for the level after the building's current one, set by Init; while it is
    /// null, OnEnable and RefreshGold skip their work.
    /// </summary>
    private ExlRow line = null;
    /// <summary>
    /// Row for the building's current level; its boost numbers and power are subtracted from those
    /// in line to show the gain.
    /// </summary>
    private ExlRow curLine = null;
    [HideInInspector]
    public S2CBuildingInfo buildinginfo;
    private string upgradeDataName;
    /// <summary>
    /// Pool of requirement rows under TopRequireGrid; an inactive entry counts as free for
    /// GetFreeItem.
    /// </summary>
    private List<CityBUildingRequireItemMgr> totalItem = new List<CityBUildingRequireItemMgr>();
    private List<BuildingRewardItem> totalReward = new List<BuildingRewardItem>();

    private string InfoRes1;
    private string InfoRes2;
    private string InfoRes3;

    private int curInfo1Num;
    private int curInfo2Num;
    private int curInfo3Num;
    private int curPower;

    /// <summary>
    /// Item ids and counts read by RefreshGold, where -1 means no item. Init assigns only
    /// needItemId1, so the other two stay -1 and RefreshGold skips them.
    /// </summary>
    private int needItemId1 = -1;
    private int needItemId2 = -1;
    private int needItemId3 = -1;

    private int needItemNum1;
    private int needItemNum2;
    private int needItemNum3;

    /// <summary>
    /// Model id chosen by building type 10, 11 or 12 in Init; while it stays -1, SetResModel
    /// returns at once.
    /// </summary>
    private int resId = -1;

    /// <summary>
    /// Set in Awake to the instance that woke last, giving static access to it.
    /// </summary>
    public static BuildRequirementUI CB = null;

    [HideInInspector]
    public bool QueueTimeState = false;
    /// <summary>
    /// Created by AddQueueTime on first use from a prefab and kept as a child for later calls.
    /// </summary>
    private QueueTimeBuildList QueueTimeBottom;

    /// <summary>
    /// Fourth argument of the latest matching queue update, parsed as an int.
    /// </summary>
    private int _ags;

    private const int logoWidth = 130;

    /// <summary>
    /// Model attached under Icon, created once and pointed at resId again on each SetResModel call.
    /// </summary>
    private ResourceMgr _shipResMgr;

    private void Awake()
    {
        CB = this;
    }

    public void OnEnable()
    {
        UpgradeBtnBottom.SetActive(true);

        // These subscriptions are removed in OnDisable; the two must stay paired or a hidden
        // window would keep reacting to queue events.
        Singleton<Game>.Instance.QueueTimeUpdate += QueueTimeUpdate;
        Singleton<Game>.Instance.QueueTimeFinish += QueueTimeFinish;

        // Recomputes gold from the line left by the previous Init, so the costs reflect current
        // stock when the window reopens.
        RefreshGold();
        if (line != null)
        {
            int btnState = CityBuildNeedChecker.CheckBuildUpState(line, upgradeDataName);
            BuildingUI.SetActiveState(btnState);
        }
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.QueueTimeUpdate -= QueueTimeUpdate;
        Singleton<Game>.Instance.QueueTimeFinish -= QueueTimeFinish;
    }

    private void QueueTimeFinish(QueueTimeType type)
    {
        // Any finished queue closes the window; only a building queue also shows the upgrade
        // button again.
        WorldUIMain.Instance.CloseUIWindow(E_WindowsType.E_WT_BuildRequirement);
        if (type == QueueTimeType.QUEUE_BUILDING)
        {
           
            UpgradeBtnBottom.SetActive(true);
        }
    }

    void QueueTimeUpdate(PBQueueTimeInfo ays)
    {
        // Type 1 with a first argument equal to curLandId marks this land's building queue.
        // args.values must hold at least four entries with integer strings at index 0 and 3, or
        // the index or int.Parse throws.
        if (ays.type == 1 && int.Parse(ays.args.values[0]) == curLandId)
        {
            UpgradeBtnBottom.SetActive(false);
            _ags = int.Parse(ays.args.values[3]);
            // The state is set to 3 before the rebuild so that Init and the button panel read the
            // new state.
            buildinginfo.state = 3;
            UpBuildingInit(buildinginfo, BuildingCreateOrUpgradeState.EUpgrade);
        }
    }

    void AddQueueTime()
    {
        PBQueueTimeInfo tmpInfo = null;
        // Takes the first building-queue entry (type 1) whose first argument is this land's id.
        foreach (PBQueueTimeInfo info in Game.QueTimeMgr.QueueTimeList)
        {
            if (info.type == 1 && int.Parse(info.args.values[0]) == curLandId)
            {
                tmpInfo = info;
                break;
            }
        }
        if (tmpInfo == null)
            return;

        if (tmpInfo.type == 1 && int.Parse(tmpInfo.args.values[0]) == curLandId)
        {
            // The queue-time panel is loaded and parented once; later calls only refresh its data.
            if (QueueTimeBottom == null)
            {
                GameObject qtPrefab = GameAssetCache.LoadPrefab("Prefabs/QueueTimePrefab/CreateBuildTimeUI", false) as GameObject;
                GameObject objQT = NGUITools.AddChild(gameObject, qtPrefab);
                QueueTimeBottom = objQT.GetComponent<QueueTimeBuildList>();
            }
            QueueTimeBottom.QueueTimeInfo(tmpInfo);
            QueueTimeBottom.gameObject.SetActive(true);
            UpgradeBtnBottom.SetActive(false);
        }
        else
        {
            UpgradeBtnBottom.SetActive(true);
        }
    }

    private void SetName(GameObject go)
    {
        // Gives each new pooled child a distinct name, Item101, then Item102, and so on.
        go.name = "Item" + index;
        ++index;
    }

    /// <summary>
    /// Returns the first inactive requirement row after switching it on. Otherwise it instantiates
    /// the row prefab under TopRequireGrid and adds it to the pool, loading the prefab into item
    /// only once.
    /// </summary>
    private CityBUildingRequireItemMgr GetFreeItem()
    {
        // 找到一个空闲的对象
        foreach (var obj in totalItem)
        {
            if ((obj != null) && !obj.gameObject.activeSelf)
            {
                obj.gameObject.SetActive(true);
                return obj;
            }
        }

        // 如果没有空闲的,新建一个对象
        if (item == null)
        {
            item = GameAssetCache.LoadPrefab("Prefabs/CityUI/BuildingRequirementItemRes", false) as GameObject;
        }
        GameObject itemObj = NGUITools.AddChild(TopRequireGrid, item);
        if (itemObj == null)
        {
            Debug.LogError("Load itemList is null...");
        }
        SetName(itemObj);
        CityBUildingRequireItemMgr goTemp = itemObj.GetComponent<CityBUildingRequireItemMgr>();
        totalItem.Add(goTemp);
        return goTemp;
    }

    /// <summary>
    /// Same pooling as GetFreeItem, applied to reward rows under CenterRewardGrid, with the prefab
    /// cached in buildingrewarditem.
    /// </summary>
    private BuildingRewardItem GetFreeRewardObj()
    {
        // 找到一个空闲的对象
        for (int i = 0; i < totalReward.Count; i++)
        {
            var obj = totalReward[i];
            if ((obj != null) && !obj.gameObject.activeSelf)
            {
                obj.gameObject.SetActive(true);
                return obj;
            }
        }

        // 如果没有空闲的,新建一个对象
        if (buildingrewarditem == null)
        {
            buildingrewarditem = GameAssetCache.LoadPrefab("Prefabs/CityUI/BuildingRewardItemRes", false) as GameObject;
        }
        GameObject rewardObj = NGUITools.AddChild(CenterRewardGrid, buildingrewarditem);
        SetName(rewardObj);
        BuildingRewardItem goTemp = rewardObj.GetComponent<BuildingRewardItem>();
        totalReward.Add(goTemp);
        return goTemp;
    }

    /// <summary>
    /// Adds a copy of item under TopRequireGrid outside the pool, so Init's hide loop hides it but
    /// GetFreeItem never reuses it.
    /// </summary>
    private GameObject SetRewardItem(GameObject item)
    {
        GameObject go = NGUITools.AddChild(TopRequireGrid, item);
        SetName(go);

        return go;
    }

    /// <summary>
    /// Rebuilds the panel without a BuildingInfo, so name, detail, icon and curLandId keep their
    /// earlier values; then calls Game.C2CGuide.
    /// </summary>
    public void UpBuildingInit(S2CBuildingInfo info, BuildingCreateOrUpgradeState state)
    {
        Init(info, state);

        Game.C2CGuide();
    }

    /// <summary>
    /// Creates the type model under Icon once. On every call it re-parents the model, sets resId
    /// and resets local position, rotation and scale so the model sits at Icon's origin.
    /// </summary>
    void SetResModel()
    {
        if (resId < 0) return;

        if (_shipResMgr == null)
            _shipResMgr = ResourceAddMgr.AddRes(Icon.gameObject, resId, 0, 2);

        if (_shipResMgr != null)
        {
            _shipResMgr.transform.parent = Icon.transform;
            _shipResMgr.SetRes(resId, 0, 2, EResourceState.E_Normal);
        }

        _shipResMgr.transform.localPosition = Vector3.zero;
        _shipResMgr.transform.localEulerAngles = Vector3.zero;
        _shipResMgr.transform.localScale = Vector3.one;
    }

    private void ShowTextColor(int type)
    {
        // Types 10, 11 and 12 all get the same name and detail colors; any other type leaves the
        // label colors as they were.
        switch (type)
        {
            case 10:
                nameLabel.color = new Color(1, 0.9372549F, 0.41960785F);
                detailLabel.color = new Color(1, 1, 1);
                break;
            case 11:
                nameLabel.color = new Color(1, 0.9372549F, 0.41960785F);
                detailLabel.color = new Color(1, 1, 1);
                break;
            case 12:
                nameLabel.color = new Color(1, 0.9372549F, 0.41960785F);
                detailLabel.color = new Color(1, 1, 1);
                break;
        }
    }

    /// <summary>
    /// info is required. reInfo is optional, and only when it is given are the right-hand labels,
    /// curLandId and the type model refreshed.
    /// </summary>
    public void Init(S2CBuildingInfo info, BuildingCreateOrUpgradeState state, BuildingInfo reInfo = null)
    {
        if (info == null)
            return;
        buildinginfo = info;
        //右侧信息
        if (reInfo != null)
        {
            nameLabel.text = reInfo.BuildingName;
            detailLabel.text = reInfo.DetailString;
            ShowTextColor(reInfo.BuildingType);
            curLandId = info.id ;
            if (reInfo.BuildingType == 10)
            {
                resId = 747;
                TypeIcon.mainTexture = GameAssetCache.LoadTexture("Textures/CommonIcons/ZY-uranium");
            }
            else if (reInfo.BuildingType == 11)
            {
                resId = 752;
                TypeIcon.mainTexture = GameAssetCache.LoadTexture("Textures/CommonIcons/ZY-oil");
            }
            else if (reInfo.BuildingType == 12)
            {
                resId = 757;
                TypeIcon.mainTexture = GameAssetCache.LoadTexture("Textures/CommonIcons/ZY-electric");
            }
            SetResModel();
        }

        // At or above the level in game-config arg 11, the button panel shows its max-level state
        // and the grids and line are left untouched.
        if (buildinginfo.level >= int.Parse(ExlField_GameConfig.GetArg2(11)))
        {
            BuildingUI.InitByBuildingMaxLev(info);
        }
        else
        {
            //清空升级信息
            int count1 = TopRequireGrid.transform.childCount;
            // Hiding every child returns all pooled rows to the free state before new ones are
            // drawn; children outside the pools are hidden as well.
            for (int i = 0; i < count1; i++)
            {
                TopRequireGrid.transform.GetChild(i).gameObject.SetActive(false);
            }

            int count2 = CenterRewardGrid.transform.childCount;
            for (int i = 0; i < count2; i++)
            {
                CenterRewardGrid.transform.GetChild(i).gameObject.SetActive(false);
            }

            Require.SetActive(true);
            Reward.SetActive(true);

            ExlRow buildingRow = ExlDataMgr.Building.GetRowById(info.type);

            // With one building queue in use, a queue-time requirement row appears only when
            // CheckBuildQueueTime finds no item time left. With two or more, it always appears.
            List<PBQueueTimeInfo> tTimeInfos = Game.QueTimeMgr.GetBuildingTimeInfo(QueueTimeType.QUEUE_BUILDING);
            if (tTimeInfos != null)
            {
                if (tTimeInfos.Count == 1)
                {
                    bool isRemainTime = CheckBuildQueueTime();
                    if (!isRemainTime)
                    {
                        var block = GetFreeItem();
                        block.InitQueueTimeRequire(null, 1);
                        block.SetBgTitle(index1);
                    }
                }
                else if (tTimeInfos.Count > 1)
                {
                    var block = GetFreeItem();
                    block.InitQueueTimeRequire(null, 1);
                    block.SetBgTitle(index1);
                }
            }

            if (buildingRow != null)
            {
                // If the building row is missing, these fields keep the names read by the previous
                // Init.
                upgradeDataName = (string)buildingRow.GetRowField(ExlField_Building.Upgrade);
                InfoRes1 = buildingRow.GetRowField(ExlField_Building.Res_1).ToString();
                InfoRes2 = buildingRow.GetRowField(ExlField_Building.Res_2).ToString();
                InfoRes3 = buildingRow.GetRowField(ExlField_Building.Res_3).ToString();
            }
            //因为用的data8_，建筑data8_先要删除重复的数据
            ExlData tData = ExlDataMgr.GetDataByName(upgradeDataName);
            int totalRequireGold = 0;
            // Prepares the field layout of the chosen upgrade table before any row field is read
            // below.
            ExlField_BuildingUpgradeCommon.Init(upgradeDataName);
            line = null;
            curLine = null;
            // Scans for the next-level row (line) and the current-level row (curLine), counting
            // only rows whose ServerID passes IsCurrentServer. It stops once both are found; for a
            // level-5 building it looks for levels 6 and 5.
            for (int i = 0; i < tData.GetRowCount(); i++)
            {
                ExlRow row = tData.GetRowByIndex(i);
                if (row != null)
                {
                    int level = (int)row.GetRowField(ExlField_BuildingUpgradeCommon.Level);
                    if (level == info.level + 1 || level == info.level)
                    {
                        string serverID = row.GetRowField(ExlField_BuildingUpgradeCommon.ServerID).ToString();
                        if (ExlDataMgr.IsCurrentServer(serverID))
                        {
                            if (level == info.level + 1)
                            {
                                line = row;
                            }
                            if (level == info.level)
                            {
                                curLine = row;
                            }
                            if (line != null && curLine != null)
                            {
                                break;
                            }
                        }
                    }

                }
            }
            //升级需求
            if (line != null)
            {
                // A count of 0 means the resource is not needed; the third argument is the slot 1,
                // 2 or 3.
                int woodNeed = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.NeedNum_1);
                if (woodNeed != 0)
                {
                    GetFreeItem().InitResoureceRequire(ResourceType.EWood, woodNeed, 1);
                    totalRequireGold += CityBuildNeedChecker.GetNeedResGold(ResourceType.EWood, woodNeed);
                }

                int stoneNeed = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.NeedNum_2);
                if (stoneNeed != 0)
                {
                    GetFreeItem().InitResoureceRequire(ResourceType.EStone, stoneNeed, 2);
                    totalRequireGold += CityBuildNeedChecker.GetNeedResGold(ResourceType.EStone, stoneNeed);
                }

                int silverNeed = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.NeedNum_3);
                if (silverNeed != 0)
                {
                    GetFreeItem().InitResoureceRequire(ResourceType.ESilver, silverNeed, 3);
                    totalRequireGold += CityBuildNeedChecker.GetNeedResGold(ResourceType.ESilver, silverNeed);
                }

                int buildind = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.NeedBuilding);
                // A NeedBuilding of -1 means there is no building prerequisite.
                if (buildind != -1)
                {
                    int level = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.NeedBuildingLv);
                    GetFreeItem().InitBuildingRequire(buildind, level);
                }

                int book = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.NeedItem);
                // Stored even when -1 so that RefreshGold can tell there is no item to price.
                needItemId1 = book;
                const ResourceType neededType = ResourceType.RallyBook;
                if (book != -1)
                {
                    int bookNum = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.NeedItemNum);
                    needItemNum1 = bookNum;

                    GetFreeItem().InitItemRequire(book, bookNum, neededType);
                    totalRequireGold += CityBuildNeedChecker.GetNeedItemGold(book, bookNum);
                }
                //时间需求
                int needTime = CityBuildNeedChecker.GetNeedQueueTimeGold(info);
                int needGoldZero = ExlField_AccelerateDiscounts.GetDisCount(needTime);
                int needRealGold = totalRequireGold + needTime;
                totalRequireGold += needGoldZero;
                //升级按钮信息
                BuildingUI.Init(info, state, CityBuildNeedChecker.CheckBuildUpState(line, null), totalRequireGold, needRealGold);

                int info1 = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.Boosts_1);
                int info2 = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.Boosts_2);
                int info3 = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.Boosts_3);

                int info1Num = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.BoostsNum_1);
                int info2Num = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.BoostsNum_2);
                int info3Num = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.BoostsNum_3);

                // Without a current-level row, the cur fields keep the values from the previous
                // Init, or zero on first use.
                if (curLine != null)
                {
                    curInfo1Num = (int)curLine.GetRowField(ExlField_BuildingUpgradeCommon.BoostsNum_1);
                    curInfo2Num = (int)curLine.GetRowField(ExlField_BuildingUpgradeCommon.BoostsNum_2);
                    curInfo3Num = (int)curLine.GetRowField(ExlField_BuildingUpgradeCommon.BoostsNum_3);
                    curPower = (int)curLine.GetRowField(ExlField_BuildingUpgradeCommon.Power);
                }

                //奖励
                int unLockSkill1 = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.UnlockSkill_1);
                int unLockSkill2 = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.UnlockSkill_2);
                int unLockSkill3 = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.UnlockSkill_3);

                // 奖励
                string upStr = "Textures/Item/Get/TY-zaochuanshuliang";
                // nextLevelPower holds the next level's power, so the gain is that
                // value minus curPower. For example, 1500 - 1200 gives +1,200 → +300.
                int nextLevelPower = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.Power);
                int curPowerOfBuilding = nextLevelPower - curPower;
                // With a next-level power of 1500 and a current power of 1200, the row shows "+"
                // followed by 300 as formatted by GameCoinUtil.ToQianFenHaoString.
                SetRewardTitle(ExlDataMgr.GetText(4840), "+" + GameCoinUtil.ToQianFenHaoString(curPowerOfBuilding), upStr);
                // Each boost slot with an id other than -1 adds a reward row. The row shows the
                // next level's value minus the current one, with the icon path from the matching
                // Res field of the building row.
                if (info1 != -1)
                {
                    ExlRow row1 = ExlDataMgr.RoleBoosts.GetRowById(info1);
                    if (row1 != null)
                    {
                        int valueType = (int)row1.GetRowField(ExlField_RoleBoosts.ValueType);
                        string boostName1 = ExlDataMgr.GetTranslation((string)row1.GetRowField(ExlField_RoleBoosts.BoostsName));
                        int curNum = info1Num - curInfo1Num;
                        string info1Str = string.Empty;
                        // ValueType 0 shows a plain number. Any other type reads the number as
                        // parts per 10000 and shows a percent, so 250 becomes 2.5%.
                        if (valueType == 0)
                        {
                            info1Str = GameCoinUtil.ToQianFenHaoString(curNum);
                        }
                        else
                        {
                            info1Str = ((curNum * 1.0f) / 10000) * 100 + "%";
                        }
                        SetRewardTitle(boostName1, info1Str, InfoRes1);
                    }
                }

                if (info2 != -1)
                {
                    ExlRow row2 = ExlDataMgr.RoleBoosts.GetRowById(info2);
                    if (row2 != null)
                    {
                        int valueType = (int)row2.GetRowField(ExlField_RoleBoosts.ValueType);
                        string boostName2 = ExlDataMgr.GetTranslation((string)row2.GetRowField(ExlField_RoleBoosts.BoostsName));
                        int curNum = info2Num - curInfo2Num;

                        string info2Str = string.Empty;
                        if (valueType == 0)
                        {
                            info2Str = GameCoinUtil.ToQianFenHaoString(curNum);
                        }
                        else
                        {
                            info2Str = ((curNum * 1.0f) / 10000) * 100 + "%";
                        }
                        SetRewardTitle(boostName2, info2Str, InfoRes2);
                    }
                }

                if (info3 != -1)
                {
                    ExlRow row3 = ExlDataMgr.RoleBoosts.GetRowById(info3);
                    if (row3 != null)
                    {
                        int valueType = (int)row3.GetRowField(ExlField_RoleBoosts.ValueType);
                        string boostName3 = ExlDataMgr.GetTranslation((string)row3.GetRowField(ExlField_RoleBoosts.BoostsName));
                        int curNum = info3Num - curInfo3Num;

                        string info3Str = string.Empty;
                        if (valueType == 0)
                        {
                            info3Str = GameCoinUtil.ToQianFenHaoString(curNum);
                        }
                        else
                        {
                            info3Str = ((curNum * 1.0f) / 10000) * 100 + "%";
                        }
                        SetRewardTitle(boostName3, info3Str, InfoRes3);
                    }
                }

                // Each unlock skill id other than -1 adds a row titled with text 1617, showing
                // that skill's name and icon.
                if (unLockSkill1 != -1)
                {
                    string skillName = ExlField_Skill.GetSkillNameByID(unLockSkill1);
                    string skillIcon = ExlField_Skill.GetSkillIconByID(unLockSkill1);
                    SetRewardTitle(ExlDataMgr.GetText(1617), skillName, skillIcon);
                }

                if (unLockSkill2 != -1)
                {
                    string skillName = ExlField_Skill.GetSkillNameByID(unLockSkill2);
                    string skillIcon = ExlField_Skill.GetSkillIconByID(unLockSkill2);
                    SetRewardTitle(ExlDataMgr.GetText(1617), skillName, skillIcon);
                }

                if (unLockSkill3 != -1)
                {
                    string skillName = ExlField_Skill.GetSkillNameByID(unLockSkill3);
                    string skillIcon = ExlField_Skill.GetSkillIconByID(unLockSkill3);
                    SetRewardTitle(ExlDataMgr.GetText(1617), skillName, skillIcon);
                }

                // Both tables are repositioned after all rows are activated, so reused and new
                // rows are laid out together.
                TopRequireGrid.GetComponent<UITable>().RepositionLate();
                CenterRewardGrid.GetComponent<UITable>().RepositionLate();

            }
        }
    }
    private bool CheckBuildQueueTime()
    {
        // True while Game.QueTimeMgr.ItemTime is later than the server time, converted from
        // milliseconds to seconds.
        if (Game.QueTimeMgr.ItemTime > Game.GetServerTimeMilliseconds() / 1000)
        {
            return true;
        }
        return false;
    }


    /// <summary>
    /// Counts SetObjPanel calls to pick the x offset; it is never reset.
    /// </summary>
    private int objIndex = 0;
    /// <summary>
    /// Requirement-row prefab, cached by GetFreeItem on first use.
    /// </summary>
    private GameObject item = null;
    private void SetObjPanel(ResourceType type, int ResourceNum)
    {
        GameObject tmp = null;
        tmp.GetComponent<BuildingRecourcesItem>().InitResoureceRequire(type, ResourceNum);
        // The first three calls place the item at x = -200, 0 and 200; later calls leave its
        // position as it is.
        switch (objIndex)
        {
            case 0:
                tmp.transform.localPosition = new Vector3(-200, 0, 0);
                break;
            case 1:
                tmp.transform.localPosition = new Vector3(0, 0, 0);
                break;
            case 2:
                tmp.transform.localPosition = new Vector3(200, 0, 0);
                break;
            default:
                break;
        }

        objIndex++;
    }

    //标题
    private int index1 = 0;

    //设置金币显示
    private void RefreshGold()
    {
        // Repeats Init's gold total from the item ids and the wood, stone and silver fields of
        // line.
        if (line != null)
        {
            int totalRequireGold = 0;
            // The sum matches Init's: item gold plus the gold for each non-zero resource, with the
            // order of addition making no difference.
            if (needItemId1 != -1)
            {
                totalRequireGold += CityBuildNeedChecker.GetNeedItemGold(needItemId1, needItemNum1);
            }
            if (needItemId2 != -1)
            {
                totalRequireGold += CityBuildNeedChecker.GetNeedItemGold(needItemId2, needItemNum2);
            }
            if (needItemId3 != -1)
            {
                totalRequireGold += CityBuildNeedChecker.GetNeedItemGold(needItemId3, needItemNum3);
            }

            int stoneNeed = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.NeedNum_2);
            if (stoneNeed != 0)
            {
                totalRequireGold += CityBuildNeedChecker.GetNeedResGold(ResourceType.EStone, stoneNeed);
            }
            int woodNeed = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.NeedNum_1);
            if (woodNeed != 0)
            {
                totalRequireGold += CityBuildNeedChecker.GetNeedResGold(ResourceType.EWood, woodNeed);
            }
            int silverNeed = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.NeedNum_3);
            if (silverNeed != 0)
            {
                totalRequireGold += CityBuildNeedChecker.GetNeedResGold(ResourceType.ESilver, silverNeed);
            }
            //总时间需求
            int needTime = CityBuildNeedChecker.GetNeedQueueTimeGold(buildinginfo);
            int needGoldZero = ExlField_AccelerateDiscounts.GetDisCount(needTime);
            int needRealGold = totalRequireGold + needTime;
            totalRequireGold += needGoldZero;

            BuildingUI.GoldLab.text = GameCoinUtil.ToQianFenHaoString(totalRequireGold);

            // The label text is set first and then passed, together with both totals, to
            // CommonCostGold.AddCostGold.
            CommonCostGold.AddCostGold(BuildingUI.GoldLab, totalRequireGold, needRealGold, Vector3.zero);
        }
    }

    /// <summary>
    /// Level 0, or type 1, shows the full value of column vIndex. Other types show the difference
    /// from the row in data whose id is level, so 500 against 350 gives +150. Type 1 adds text 1124
    /// and a colon in front; type 2 adds text 1313.
    /// </summary>
    private void SetItemPowerOrHeroXp(int type, int vIndex, int level, ExlRow line, ExlData data)
    {
        int troops = 0;
        if (level == 0)
        {
            troops = (int)line.GetRowField(vIndex);
        }
        else
        {
            ExlRow lastRow = data.GetRowById(level);
            if (type == 1)
            {
                troops = (int)line.GetRowField(vIndex);
            }
            else
            {
                int lastPower = (int)lastRow.GetRowField(vIndex);
                int curPower = (int)line.GetRowField(vIndex);

                troops = curPower - lastPower;
            }
        }

        string reward = "+" + GameCoinUtil.ToQianFenHaoString(troops);
        if (type == 1)
        {
            reward = ExlDataMgr.GetText(1124) + ":" + reward;
        }
        else if (type == 2)
        {
            reward = ExlDataMgr.GetText(1313) + reward;
        }
        GetFreeItem().InitReward(type, reward);
    }

    private void SetRewardTitle(string title, string val, string resPath)
    {
        // Takes a free reward row and numbers it with index1, which grows by one per title and is
        // not reset by Init.
        var tmpObj = GetFreeRewardObj();
        tmpObj.InitReward(title, val, resPath, index1);
        ++index1;
    }


    private void SetItemReward(int type, int tIndex, int vIndex, ExlRow line)
    {
        // Column tIndex holds a format string whose {0} receives the formatted number from column
        // vIndex.
        string str = line.GetRowField(tIndex).ToString();
        int vNum = (int)line.GetRowField(vIndex);
        string reward = string.Format(str, GameCoinUtil.ToQianFenHaoString(vNum));

        GetFreeItem().InitReward(type, reward);
    }

    private void SetItemRewardPer(int type, int tIndex, int vIndex, int level, ExlRow line, ExlData data, bool isPercent = true)
    {
        string str = line.GetRowField(tIndex).ToString();
        int vNum = 0;

        // As in SetItemPowerOrHeroXp, level 0 uses the full value and other levels use the
        // difference from the row whose id is level.
        if (level == 0)
        {
            vNum = (int)line.GetRowField(vIndex);
        }
        else
        {
            ExlRow lastRow = data.GetRowById(level);

            int lastScore = (int)lastRow.GetRowField(vIndex);
            int curScore = (int)line.GetRowField(vIndex);

            vNum = curScore - lastScore;
        }

        string reward = string.Empty;
        // With isPercent, the value is divided by 100 in integer arithmetic, so 1250 shows as 12
        // and 99 as 0.
        if (isPercent)
        {
            // 策划加了个base 除以100
            reward = string.Format(str, GameCoinUtil.ToQianFenHaoString(vNum / 100));
        }
        else
        {
            reward = string.Format(str, GameCoinUtil.ToQianFenHaoString(vNum));
        }

        GetFreeItem().InitReward(type, reward);
    }

    public void CloseBtn()
    {
        WorldUIMain.Instance.CloseUIWindow(E_WindowsType.E_WT_BuildRequirement);
    }
}
