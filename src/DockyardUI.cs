/*
 * Drives the dockyard panel. Awake loads the ship-list, info and upgrade prefabs and creates the
 * InformationUI child. Init takes a building record and builds the title, one ShipFactoryList row
 * per qualifying ship, the upgrade-requirement block and an information sheet computed from static
 * tables and Game.BarrackMgr.BarrackInfo. While the panel is enabled it listens to Game events:
 * troop events call InitWarShip2, which asks every created row to re-read barrack data, and city
 * data events refresh the stored building record. Init must run after Awake because the
 * information sheet writes into infoUI.
 */
using UnityEngine;
using ProtoBuf;
using System.Collections.Generic;
using net_pb;

public class DockyardUI : ComponentBase
{
    public GameObject WarShipListParents;
    public GameObject UpdatePanel;
    public GameObject InfoPanel;

    public UILabel ToggleLabel_1;
    public UILabel ToggleLabel_2;
    public UILabel ToggleLabel_3;

    public UILabel XiangkeLabel;

    /// <summary>
    /// Row prefab instantiated once per ship in InitWarShip; loaded in Awake, so it exists before
    /// Init.
    /// </summary>
    private GameObject ListPrefab;
    /// <summary>
    /// Every row created by InitWarShip; InitWarShip2 walks this list to refresh counts, so it is
    /// empty and that refresh does nothing until Init has run.
    /// </summary>
    private List<GameObject> WarShipList = new List<GameObject>();
    private string totaltroops;
    private UIScrollView scrollview;
    /// <summary>
    /// Building record passed to Init; its id is used to find the fresh copy on city updates, and
    /// its level selects the highlighted row in the training-speed table.
    /// </summary>
    private S2CBuildingInfo info;

    /// <summary>
    /// Set by the queue-time handlers below and read nowhere in this class.
    /// </summary>
    private bool _HaveQueueTime = false;
   
    private InformationUI infoUI;
    private GameObject InfoUIPrefab;


    private BuildingUpItemList buildingUpdateMgr;
    private GameObject BuildingUpdatePrefab;

    private GameObject titlePrefab;
    private CommonUITitle uiTitle;

    /// <summary>
    /// Runs before Init, so infoUI is ready when InitDockyardInfo fills it.
    /// </summary>
    void Awake()
    {
        ListPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Shipyard/ShipFactoryList", false, true);
        InfoUIPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/InformationUI/InfoUI", false, true);
        BuildingUpdatePrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/CityUI/BuildingUpItemList", false, true);
        this.infoUI = NGUITools.AddChild(InfoPanel, InfoUIPrefab).GetComponent<InformationUI>();
    }

    void Start()
    {  
    }

    /// <summary>
    /// Each handler added here is removed in OnDisable, so enable/disable cycles never stack
    /// duplicate subscriptions. MainCityDataEvt gets two handlers.
    /// </summary>
    void OnEnable()
    {
        Singleton<Game>.Instance.AllTroopUpdate += InitWarShip2;
        Singleton<Game>.Instance.BarracksTroopUpdate += WarShipUpdate;
        Singleton<Game>.Instance.QueueTimeUpdate += QueueTimeUpdate;
        Singleton<Game>.Instance.BarrackRealCount += ShowRealCount;
        Singleton<Game>.Instance.MainCityDataEvt +=Instance_MainCityDataEvt;
        Singleton<Game>.Instance.QueueTimeFinish += OnQueueTimeFinish;
        Singleton<Game>.Instance.MainCityDataEvt += BuildUpdate;
        // Refreshes rows that already exist; on the first enable before Init there are none.
        InitWarShip2();
    }

    /// <summary>
    /// Replaces the stored record with the matching building from the latest city data, so later
    /// reads see the current level. Does nothing until Init has set info; if no id matches, the old
    /// record stays.
    /// </summary>
    void Instance_MainCityDataEvt()
    {
        if (info != null)
        {
            foreach (S2CBuildingInfo b in Game.CityMgr.MainCityInfo.building_info)
            {
                if (b.id == info.id) 
                {
                    info = b;
                    break;
                }
            }
        }
    }


    /// <summary>
    /// Mirrors OnEnable one-for-one; a handler left subscribed would keep firing on a disabled
    /// panel.
    /// </summary>
    void OnDisable()
    {
        Singleton<Game>.Instance.AllTroopUpdate -= InitWarShip2;
        Singleton<Game>.Instance.BarracksTroopUpdate -= WarShipUpdate;
        Singleton<Game>.Instance.QueueTimeUpdate -= QueueTimeUpdate;
        Singleton<Game>.Instance.BarrackRealCount -= ShowRealCount;
        Singleton<Game>.Instance.MainCityDataEvt -= Instance_MainCityDataEvt;
        Singleton<Game>.Instance.QueueTimeFinish -= OnQueueTimeFinish;
        Singleton<Game>.Instance.MainCityDataEvt -= BuildUpdate;
    }

    private void BuildUpdate()
    {

    }

    /// <summary>
    /// Entry point after the panel is created. The title prefab and its instance are created only
    /// on the first call and reused afterwards, then everything is re-initialised from the new
    /// record.
    /// </summary>
    public void Init(S2CBuildingInfo info)
    {
        this.info = info;
        if (titlePrefab == null)
        {
            titlePrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CommonUITitle", false, true);
        }
        if (uiTitle == null)
        {
            uiTitle = NGUITools.AddChild(this.gameObject, titlePrefab).GetComponent<CommonUITitle>();
        }
        uiTitle.Init(info);
        uiTitle.InitStrategyId(true, ExlField_StrategyId.GetUIToStrategyId("ShipyardUI"));
        // Row creation comes before the info sheet, but the two do not depend on each other; both
        // only need Awake to have run.
        InitWarShip();

        InitUpdateRequirement();
        InitDockyardInfo();
    }

    /// <summary>
    /// Scans the Ship table and creates a row for each ship whose ShipId is 15 or lower; rows are
    /// named by table index and get no ShipFactoryUI, so their description and info callbacks do
    /// nothing.
    /// </summary>
    void InitWarShip()
    {
        for (int i = 0; i <= ExlDataMgr.Ship.GetRowCount(); i++)
        {
            ExlRow line = ExlDataMgr.Ship.GetRowByIndex(i);
            if (line != null)
            {
                // A row with ShipId 15 gets a list entry; one with ShipId 16 is skipped.
                if ((int)line.GetRowField(ExlField_Ship.ShipId) <= 15)
                {
                    GameObject list = NGUITools.AddChild(WarShipListParents, ListPrefab);
                    list.name = i.ToString();
                    WarShipList.Add(list);
                    ShipFactoryList shipfac = list.GetComponent<ShipFactoryList>();
                    shipfac.InitWarShipList(line);
                }
            }
        }
        // The UIGrid lays out the new children only when told to, so this must follow the loop.
        WarShipListParents.gameObject.GetComponent<UIGrid>().Reposition();
    }

    /// <summary>
    /// Creates the upgrade list once under UpdatePanel, then re-initialises it with the current
    /// record in upgrade mode on every call.
    /// </summary>
    void InitUpdateRequirement()
    {
        if (buildingUpdateMgr == null)
        {
            buildingUpdateMgr = NGUITools.AddChild(this.UpdatePanel, BuildingUpdatePrefab).GetComponent<BuildingUpItemList>();
        }
        buildingUpdateMgr.Init(this.info, BuildingCreateOrUpgradeState.EUpgrade);
    }

    /// <summary>
    /// Fills infoUI in order: a troop-total section, a per-troop upkeep table, a training-speed
    /// table by level, an HP-recovery section and a defense-bonus table. Each call appends to
    /// infoUI.
    /// </summary>
    void InitDockyardInfo()
    {
        infoUI.SetInfoKeyLabelOneCenter(ExlDataMgr.GetText(1321));

        //计算兵力数量
        int Troop_Upkeep = 0;
        int total_num = 0;
        int total_resource = 0;
        // Only barrack entries with a positive count contribute. Example: a troop with Upkeep 3
        // and count 200 adds 200 to total_num and 600 to total_resource.
        for (int i = 0; i <= ExlDataMgr.Troop.GetRowCount(); i++)
        {
            ExlRow line = ExlDataMgr.Troop.GetRowByIndex(i);
            if (line != null)
            {
                Troop_Upkeep = (int)line.GetRowField(ExlField_Troop.Upkeep);
                int troopID = (int)line.GetRowField(ExlField_Troop.TroopID);
                foreach (S2CTroopInfo info in Game.BarrackMgr.BarrackInfo)
                {
                    // The loop variable info hides the field of the same name inside this loop
                    // only; the field is used again after it.
                    if (info.id == troopID && info.count > 0)
                    {
                        total_num = total_num + info.count;
                        total_resource = total_resource + info.count * Troop_Upkeep;
                    }
                }
            }
        }
        //兵力总数
        infoUI.SetInfoValueLabelOneLeft(ExlDataMgr.GetText(1322) + GameCoinUtil.ToQianFenHaoString(total_num));
        //资源消耗总数
        infoUI.SetInfoValueLabelOneLeft(ExlDataMgr.GetText(1323) + GameCoinUtil.ToQianFenHaoString(total_resource));

        infoUI.SetInfoKeyLabelOneCenter(ExlDataMgr.GetText(1324));
        infoUI.SetInfoValueLableTwoBgTwoLevel(ExlDataMgr.GetText(1325), ExlDataMgr.GetText(1326));
        // Second pass over the same tables, writing one line per owned troop as name:(count)
        // beside count × upkeep.
        for (int i = 0; i <= ExlDataMgr.Troop.GetRowCount(); i++)
        {
            ExlRow line = ExlDataMgr.Troop.GetRowByIndex(i);
            if (line != null)
            {
                Troop_Upkeep = (int)line.GetRowField(ExlField_Troop.Upkeep);
                string tropName = line.GetRowField(ExlField_Troop.TroopName).ToString();
                int troopID = (int)line.GetRowField(ExlField_Troop.TroopID);
                foreach (S2CTroopInfo info in Game.BarrackMgr.BarrackInfo)
                {
                    if (info.id == troopID && info.count > 0)
                    {
                        infoUI.SetInfoValueLableTwoBgTwoLevel(tropName + ":(" + GameCoinUtil.ToQianFenHaoString(info.count) + ")", GameCoinUtil.ToQianFenHaoString(info.count * Troop_Upkeep));
                    }
                }
            }
        }

        infoUI.SetInfoKeyLabelOneCenter(ExlDataMgr.GetText(1327));
        infoUI.SetInfoValueLabelTwoCenter(ExlDataMgr.GetText(1328), ExlDataMgr.GetText(1329));

        // One row per BarracksUP level, showing its TrainingSpeed; the third argument true
        // highlights the row whose ID equals the building's current level.
        for (int i = 0; i < ExlDataMgr.BarracksUP.GetRowCount(); i++)
        {
            ExlRow line = ExlDataMgr.BarracksUP.GetRowByIndex(i);
            int barrackslvl = (int)line.GetRowField(ExlField_BarracksUP.ID);
            long speed = long.Parse(line.GetRowField(ExlField_BarracksUP.TrainingSpeed).ToString());

            if (barrackslvl == info.level)
            {
                infoUI.SetInfoValueLabelTwoCenter(barrackslvl.ToString(), GameCoinUtil.ToQianFenHaoString(speed), true);
            }
            else
            {
                infoUI.SetInfoValueLabelTwoCenter(barrackslvl.ToString(), GameCoinUtil.ToQianFenHaoString(speed));
            }
        }

        infoUI.SetInfoKeyLabelOneCenter(ExlDataMgr.GetText(1330));
        // Both boosts are summed by RoleBoostsBufferMgr from the player's active buffers.
        long hp_speed = Game.RoleBoostsBufferMgr.CommonBufferBoosts((int)BufferBoostType.Barrack_HpRecoverSpeedAdd);
        long hp_speed_per = Game.RoleBoostsBufferMgr.CommonBufferBoosts((int)BufferBoostType.Barrack_HpRecoverSpeedPer);
        // Shows the percent boost as hp_speed_per / 100 rounded to one decimal, so 2500 shows as
        // 25%.
        infoUI.SetInfoValueLabelOneLeft(ExlDataMgr.GetText(1331) + System.Math.Round(hp_speed_per / 100.0, 1) + "%");
        // Shows the same boost as a share of the boosted total: 2500 × 100 / (10000 + 2500) = 20%.
        infoUI.SetInfoValueLabelOneLeft(ExlDataMgr.GetText(1332) + System.Math.Round(hp_speed_per * 100.0 / (10000 + hp_speed_per), 1) + "%");
        infoUI.SetInfoValueLabelOneLeft(ExlDataMgr.GetText(1333) + GameCoinUtil.ToQianFenHaoString(hp_speed));

        infoUI.SetInfoKeyLabelOneCenter(ExlDataMgr.GetText(1334));
        infoUI.SetInfoValueLabelTwoCenter(ExlDataMgr.GetText(1328), ExlDataMgr.GetText(1342));
        // Compares each level with the next; the last row has no successor and is skipped by the
        // null check.
        for (int i = 0; i < ExlDataMgr.BarracksUP.GetRowCount(); i++)
        {
            ExlRow line = ExlDataMgr.BarracksUP.GetRowByIndex(i);
            ExlRow lineAdd = ExlDataMgr.BarracksUP.GetRowByIndex(i + 1);
            if (line != null && lineAdd != null)
            {
                int def = (int)line.GetRowField(ExlField_BarracksUP.TroopDefense_Bonus);
                long addbouns = (int)lineAdd.GetRowField(ExlField_BarracksUP.TroopDefense_Bonus);
                // A level is listed only when its defense bonus differs from the previous level,
                // and it is labelled with the later level's ID.
                if (def != addbouns) 
                {
                    int ID = (int)lineAdd.GetRowField(ExlField_BarracksUP.ID);
                    // Integer division truncates: a bonus of 1550 shows as +15%.
                    infoUI.SetInfoValueLabelTwoCenter(ID.ToString(), "+" + (addbouns / 100) + "%");
                }
            }
        }
    }

    void QueueTimeUpdate(PBQueueTimeInfo qInfo)
    {
    }

    void CreatQueueTime()
    {
        foreach (PBQueueTimeInfo info in Game.QueTimeMgr.QueueTimeList)
        {
            if (info.type == 7)
            {
                scrollview.RepositionLate();
                _HaveQueueTime = true;
            }
        }
    }

    /// <summary>
    /// Only the QUEUE_BBSHIP queue finishing clears the flag; the scroll view is repositioned only
    /// if one has been set.
    /// </summary>
    void OnQueueTimeFinish(QueueTimeType type)
    {
        if (type == QueueTimeType.QUEUE_BBSHIP)
        {
            _HaveQueueTime = false;
            if (scrollview != null)
            {
                scrollview.RepositionLate();
            }
        }
    }

    /// <summary>
    /// Any single troop change triggers a full refresh of every row rather than just the changed
    /// one.
    /// </summary>
    void WarShipUpdate(S2CTroopInfo bInfo)
    {
        InitWarShip2();
    }

    /// <summary>
    /// 雷区兵力实数
    /// </summary>
    /// <param name="info"></param>
    void ShowRealCount(PBInt info)
    {
        MessageCase mess = new MessageCase();
        string content = string.Empty;
        // A non-zero value is formatted into text 1345; zero shows text -11006 instead.
        if (info.value != 0)
        {
            content = string.Format(ExlDataMgr.GetText(1345), GameCoinUtil.ToQianFenHaoString(info.value));
           
         }
        else
        {
            content= ExlDataMgr.GetText(-11006);
        }
        GameObject show = WorldUIMain.Instance.CenterCityUI;

        // The popup needs a parent; if CenterCityUI is missing, nothing is shown.
        if (show != null) 
        {
            mess.ShowSingleBtn(content, show);   
        }
        
    }

    /// <summary>
    /// Asks each row to re-read Game.BarrackMgr.BarrackInfo, updating unlock state, counts and
    /// weapon slots.
    /// </summary>
    void InitWarShip2() 
    {
        foreach (GameObject o in WarShipList)
        {
            ShipFactoryList shipfac = o.GetComponent<ShipFactoryList>();
            shipfac.InitS2CBarrackListInfo();
        }

    }

    /// <summary>
    /// Destroying the object runs OnDisable, which unsubscribes all Game handlers.
    /// </summary>
    void CloseBarracks()
    {
        Destroy(this.gameObject);
    }


    public void Setamount()
    {
    }
}
