/*
 * Builds and refreshes a fleet card panel under Grid with three sections: carriers, surface ships
 * in three type lists, and plane rows. Each section keeps a dictionary from a key (carrier
 * produceId, ship type id or row index) to a spawned item. A refresh reactivates and renames
 * existing items and instantiates only the missing ones, and OnDisable hides every cached item
 * instead of destroying it. Prefabs load in Awake, OnEnable pulls data from the game managers
 * through InitData, and game events subscribed in Start trigger partial refreshes while the panel
 * is active. Each refresh ends with UITable.Reposition so the table lays out the changed children.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Object = UnityEngine.Object;
using net_pb;

public class FleetCardMain : ComponentBase
{
    public GameObject Grid;

    /// <summary>
    /// CvAllCount and the three labels below are written only in InitData, so event-driven
    /// refreshes leave the totals as they were at the last enable.
    /// </summary>
    public UILabel CvAllCount;

    public UILabel PlaneAllCount, ShipsAllCount, RepairAllCount;

    /// <summary>
    /// Section headers are switched on when their section has data and are never switched off in
    /// this class.
    /// </summary>
    public GameObject CvTitle,ShipTitle,FlyTitle;

    private GameObject _FleetAirPrefab;

    private GameObject _FleetShipPrefab;

    private GameObject _FleetFlyPrefab;

    /// <summary>
    /// Working references to the manager's ordered type-id lists; GetMinItem replaces these initial
    /// empty lists with the manager's own list objects on each fleet refresh.
    /// </summary>
    private List<int> tempBatttleList = new List<int>();

    private List<int> tempCruiserList = new List<int>();

    private List<int> tempDestroyerList = new List<int>();

    /// <summary>
    /// Each Max field holds the last type id of its list, which SetShipPreName reads to decide
    /// whether a new item shows the type icon; each Min field holds the first id, or 0 when the
    /// list is null or empty.
    /// </summary>
    private int _battlesSortMax = 0;
    private int _battlesSortMin = 0;

    private int _cruiserSortMax = 0;
    private int _cruiserSortMin = 0;

    private int _destroyerSortMax = 0;
    private int _destroyerSortMin = 0;
    private int _fleetMax = 0;

    private int _CVCount = 0;
    private int _flyCount = 0;

    private List<GameObject> CvInfo = null;
    private List<GameObject> FleetInfo = null;
    private List<GameObject> FlyInfo = null;


    private UITable fleetGrid;

    /// <summary>
    /// Spawned items keyed by carrier produceId, by ship type id and by 0-based plane row index.
    /// Entries are only ever added, so an item outlives its data and is reused when its key
    /// reappears.
    /// </summary>
    private Dictionary<int, GameObject> CvCache;
    private Dictionary<int, GameObject> FleetCache;
    private Dictionary<int, GameObject> FlyCache;

    /// <summary>
    /// Set in Awake to the most recently awakened instance; FleetCardShipItem uses it to hide this
    /// panel when it opens a shipyard window.
    /// </summary>
    private static FleetCardMain _Intance;

    /// <summary>
    /// Row count from the last AddFlyList call; SetFlyPreName reads it, so it must be set before
    /// any row is created.
    /// </summary>
    private int Flyrow;

    public static FleetCardMain Intance { get { return _Intance; } }

    /// <summary>
    /// Unity runs Awake before the first OnEnable, so the static instance and the three item
    /// prefabs used by the Set...PreName methods are ready before the first build.
    /// </summary>
    private void Awake ()
	{
		_Intance = this;

		if (_FleetAirPrefab == null)
		{
			_FleetAirPrefab = GameAssetCache.LoadPrefab("Prefabs/FleetCard/FleetCardAircraftItem") as GameObject;
		}
		if (_FleetShipPrefab == null)
		{
			_FleetShipPrefab = GameAssetCache.LoadPrefab ("Prefabs/FleetCard/FleetCardShipItem") as GameObject;
		}
		if (_FleetFlyPrefab == null)
		{
			_FleetFlyPrefab = GameAssetCache.LoadPrefab("Prefabs/FleetCard/FleetCardFlyItem") as GameObject;
		}
	}

    /// <summary>
    /// Runs on every activation, and before Start on the first one, so the first build happens
    /// before the event handlers are subscribed. The UITable is fetched here because each Add
    /// method ends with Reposition on it.
    /// </summary>
    void OnEnable () {
		Game.FleetCardMgr.GetMaxLock ();
        fleetGrid = Grid.GetComponent<UITable>();
        InitData();
		
    }
    void Start() 
	{  
		// Subscribed once for the component's lifetime; each handler ignores events while the
		// panel is inactive in the hierarchy.
		Game.Instance.S2CWoundEvt += AddFleetList;
		Game.Instance.GetPrepareFormation += AddFleetList;
		Game.Instance.AllTroopUpdate += AddFleetList;
		Game.Instance.S2CCVInfoUpdateEvent += AddCvList;
		Game.Instance.AirItemAdd += AirItemAdd;
		Game.Instance.AirItemDelete += AirItemDelete;
		Game.Instance.CancelUpgradeEvt += updateUpgradeBtns;
    }

    void OnDestroy()
    {
		// Mirrors Start so the long-lived Game instance keeps no delegates to a destroyed panel.
		Game.Instance.S2CWoundEvt -= AddFleetList;
		Game.Instance.GetPrepareFormation -= AddFleetList;
		Game.Instance.AllTroopUpdate -= AddFleetList;
		Game.Instance.S2CCVInfoUpdateEvent -= AddCvList;
		Game.Instance.AirItemAdd -= AirItemAdd;
		Game.Instance.AirItemDelete -= AirItemDelete;
		Game.Instance.CancelUpgradeEvt -= updateUpgradeBtns;
    }

    void OnDisable()
    {

        // Hides rather than destroys cached items; the next OnEnable reactivates only the items
        // whose keys are still present in the data.
        if (CvCache != null)
        {
            foreach (var item in CvCache)
            {
                item.Value.SetActive(false);
            }
        }

        if (FleetCache != null)
        {
            foreach (var item in FleetCache)
            {
                item.Value.SetActive(false);
            }
        }

        if (FlyCache != null && FlyCache.Count > 0)
        {
            foreach (var item in FlyCache)
            {
                item.Value.SetActive(false);
            }
        }
    }



    /// <summary>
    /// Called on CancelUpgradeEvt. GetComponentsInChildren skips inactive objects by default, so
    /// only visible ship items refresh their repair button.
    /// </summary>
    public void updateUpgradeBtns()
    {
        if (gameObject.activeInHierarchy == false)
            return;
        FleetCardShipItem[] items = Grid.GetComponentsInChildren<FleetCardShipItem>();
        for (int i = 0; i < items.Length;i++)
        {
            items[i].updateUpgradeBtn();
        }
    }



    /// <summary>
    /// 移除飞机道具刷新显示
    /// </summary>
    void AirItemDelete(int AriId)
    {
        if (gameObject.activeInHierarchy == false)
            return;
        AirItemChange();
    }

    /// <summary>
    ///增加飞机道具刷新显示
    /// </summary>
    void AirItemAdd(PBItem Equip)
    {
        if (gameObject.activeInHierarchy == false)
            return;
        AirItemChange();
    }
    /// <summary>
    /// 同时移除和增加道具刷新显示
    /// </summary>
    void AirItemChange()
    {
        // Both adding and deleting rebuild every plane row, because the row count depends on the
        // total plane count.
        AddFlyList();
    }

    public void InitData()
    {
        // Fills the four totals, then builds the sections in the order carriers, ships, planes.
        CvAllCount.text = Game.CVMgr.CVInfoList.Count.ToString();
		
		PlaneAllCount.text = Game.FleetCardMgr.GetNewAllPlane().Count.ToString(); 
		ShipsAllCount.text = Game.FleetCardMgr.GetAllShipsCount().ToString(); 
        RepairAllCount.text = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)ROLEBOOSTS.Repair).ToString();
        // AddCvList does not read its argument and rereads the sorted carrier list, so null is
        // acceptable here.
        AddCvList(null);
        AddFleetList();
        AddFlyList();
    }

    /// <summary>
    /// 添加航空母舰
    /// </summary>
    void AddCvList(S2CAirCraftCarrier info)
    {
        if (gameObject.activeInHierarchy == false)
            return;

        if (gameObject.activeInHierarchy == true)
        {
            if (CvCache == null)
            {
                CvCache = new Dictionary<int, GameObject>();
            }
            // The manager's sorted list is walked from last to first. Existing items are refreshed
            // in place, and missing ones are created and cached by produceId.
            List<S2CAirCraftCarrier> list = Game.FleetCardMgr.GetCVSort();
            if (list != null)
            {
                CvTitle.SetActive(true);
            }
            for (int j = list.Count - 1; j >= 0; j--)
            {
                int infoId = list[j].infoId;
                ExlRow cvRow = ExlDataMgr.CVData.GetRowById(infoId);
               
                int CVQuality = (int)cvRow.GetRowField(ExlField_CVData.CVQuality_New);
                if (CvCache.ContainsKey(list[j].produceId))
                {
                    CvCache[list[j].produceId].SetActive(true);
					// The name packs sort keys after the A100 prefix: 1000 minus level, then 10
					// minus quality. Level 25 with quality 4 gives A1009756, and level 30 gives
					// A1009706. In name order a higher level comes first and, at equal level, a
					// higher quality. This holds while 1000 minus level has three digits and
					// quality is 0 to 9.
					CvCache[list[j].produceId].name = "A100" + (1000 - list[j].level) + "" +(10-  CVQuality);

                    FleetCradCvItem cvInfoItem = CvCache[list[j].produceId].GetComponent<FleetCradCvItem>();
                    cvInfoItem.SetCvinfo(list[j]);
                }
                else
                {
					SetCvPreName("A100" + (1000 - list[j].level) + "" +(10-  CVQuality),list[j]);
                }
            }

            fleetGrid.Reposition();
        }
    }

    /// <summary>
    /// 添加战列舰
    /// </summary>
    void AddFleetList()
    {
        if (gameObject.activeInHierarchy == false)
            return;
        if (FleetCache == null)
        {
            FleetCache = new Dictionary<int, GameObject>();
        }
        // GetMinItem refreshes the three list references from the manager before any of them is
        // read.
        GetMinItem();
        if (tempBatttleList != null && tempBatttleList.Count > 0)
        {
            // The category's last id is stored before its loop because SetShipPreName compares new
            // items against it. While battleship items are created, the cruiser and destroyer
            // maxima still hold values from the previous refresh, or 0 the first time.
            _battlesSortMax = tempBatttleList[tempBatttleList.Count - 1];
            if (!ShipTitle.activeSelf)
            {
                ShipTitle.SetActive(true);
            }
            for (int i = 0; i < tempBatttleList.Count; i++)
            {
                if (FleetCache.ContainsKey(tempBatttleList[i]))
                {
                    FleetCache[tempBatttleList[i]].SetActive(true);
                    // The name is B200 followed by 100 minus the type id, so type 12 gives B20088.
                    // Cached items always get the type icon shown and their flags refreshed.
                    FleetCache[tempBatttleList[i]].name = "B200" + (100 - tempBatttleList[i]);
                    if (FleetCache.ContainsKey(tempBatttleList[i]))
                    {
                        FleetCardShipItem fleetShipitem = FleetCache[tempBatttleList[i]].GetComponent<FleetCardShipItem>();
                        if (fleetShipitem != null)
                        {
                            fleetShipitem.SetTypeIconShow(true);
                            fleetShipitem.SetFlags();
                        }
                    }
                }
                else
                {
                    SetShipPreName("B200" + (100 - tempBatttleList[i]), tempBatttleList[i]);
                }

            }
        }

        if (tempCruiserList != null && tempCruiserList.Count > 0)
        {
            // Cruisers go through the same steps as battleships, with the C300 prefix.
            _cruiserSortMax = tempCruiserList[tempCruiserList.Count - 1];
            ShipTitle.SetActive(true);
            for (int i = 0; i < tempCruiserList.Count; i++)
            {
                if (FleetCache.ContainsKey(tempCruiserList[i]))
                {
                    FleetCache[tempCruiserList[i]].SetActive(true);
                    FleetCache[tempCruiserList[i]].name = "C300" + (100 - tempCruiserList[i]);
                    if (FleetCache.ContainsKey(tempCruiserList[i]))
                    {
                        FleetCardShipItem fleetShipitem = FleetCache[tempCruiserList[i]].GetComponent<FleetCardShipItem>();
                        if (fleetShipitem != null)
                        {
                            fleetShipitem.SetTypeIconShow(true);
                            fleetShipitem.SetFlags();
                        }
                    }

                }
                else
                {
                    SetShipPreName("C300" + (100 - tempCruiserList[i]), tempCruiserList[i]);
                }
            }
        }


        if (tempDestroyerList != null && tempDestroyerList.Count > 0)
        {
            // Destroyers go through the same steps with their own prefix.
            _destroyerSortMax = tempDestroyerList[tempDestroyerList.Count - 1];
            ShipTitle.SetActive(true);
            for (int i = 0; i < tempDestroyerList.Count; i++)
            {
                if (FleetCache.ContainsKey(tempDestroyerList[i]))
                {
                    FleetCache[tempDestroyerList[i]].SetActive(true);
                    FleetCache[tempDestroyerList[i]].name = "D300" + (100 - tempDestroyerList[i]);
                    if (FleetCache.ContainsKey(tempDestroyerList[i]))
                    {
                        FleetCardShipItem fleetShipitem = FleetCache[tempDestroyerList[i]].GetComponent<FleetCardShipItem>();
                        if (fleetShipitem != null)
                        {
                            fleetShipitem.SetTypeIconShow(true);
                            fleetShipitem.SetFlags();
                        }
                    }
                }
                else
                {
                    SetShipPreName("D400" + (100 - tempDestroyerList[i]), tempDestroyerList[i]);
                }
            }
        }

        fleetGrid.Reposition();
    }

    /// <summary>
    /// 添加飞机
    /// </summary>
    void AddFlyList()
    {
        // Planes are shown three per row: 7 planes give Ceil(7/3) = 3 rows, and 0 planes give
        // none. Rows are keyed 0 to Flyrow-1, and rows above a smaller new count are left as they
        // were.
        int fleet = Game.FleetCardMgr.GetNewAllPlane().Count;
        Flyrow = (int)Mathf.Ceil((float)fleet / 3);
        if (FlyCache == null)
        {
            FlyCache = new Dictionary<int, GameObject>();
        }

        // The header depends on AirPlaneMgr's list, while the row count comes from FleetCardMgr.
        if (Game.AirPlaneMgr.AirPlaneList != null && Game.AirPlaneMgr.AirPlaneList.Count > 0)
        {
            FlyTitle.SetActive(true);
        }

        for (int i = 0; i < Flyrow; i++)
        {
            if (FlyCache.ContainsKey(i))
            {
                FlyCache[i].SetActive(true);
                // With 3 rows, i = 0, 1, 2 gives the names E1003, E1002, E1001, and FlyInit
                // receives 3, 2, 1.
                FlyCache[i].name = "E" + (Flyrow + 1000 - i);
                FleetCradFlyItem cvInfoItem = FlyCache[i].GetComponent<FleetCradFlyItem>();
                cvInfoItem.FlyInit(Flyrow - i);
            }
            else
            {
                SetFlyPreName("E" + (Flyrow + 1000 - i), i);
            }

        }

        fleetGrid.Reposition();
    }


    /// <summary>
    /// Must only be called for a produceId not yet in CvCache, since Dictionary.Add throws on a
    /// duplicate key; AddCvList checks ContainsKey first.
    /// </summary>
    void SetCvPreName(string changeName, S2CAirCraftCarrier warInfo)
    {
        GameObject go = NGUITools.AddChild(Grid, _FleetAirPrefab);
        go.name = changeName;
        FleetCradCvItem cvInfoItem = go.GetComponent<FleetCradCvItem>();
        cvInfoItem.SetCvinfo(warInfo);
      
        CvCache.Add(warInfo.produceId, go);
    }

    /// <summary>
    /// TypeId is assigned before SetFlags because SetFlags looks up the ship row by it. A new item
    /// shows the type icon only when its type equals one of the stored maxima; otherwise ShowType
    /// keeps its prefab state. The item is cached under its type id, so callers must check
    /// FleetCache first.
    /// </summary>
    void SetShipPreName(string changeName, int type = 0)
    {
        GameObject go = NGUITools.AddChild(Grid, _FleetShipPrefab);
        FleetCardShipItem cvInfoItem = go.GetComponent<FleetCardShipItem>();
        cvInfoItem.TypeId = type;
        if (Game.FleetCardMgr.BattlesSort != null)
        {
            if (_battlesSortMax == type)
            {
                cvInfoItem.SetTypeIconShow(true);
            }

            if (_cruiserSortMax == type)
            {
                cvInfoItem.SetTypeIconShow(true);
            }

            if (_destroyerSortMax == type)
            {
                cvInfoItem.SetTypeIconShow(true);
            }
        }
        else if (Game.FleetCardMgr.BattlesSort == null)
        {
            if (_cruiserSortMax == type)
            {
                cvInfoItem.SetTypeIconShow(true);
            }

            if (_destroyerSortMax == type)
            {
                cvInfoItem.SetTypeIconShow(true);
            }
        }

        else if (Game.FleetCardMgr.BattlesSort == null && Game.FleetCardMgr.CruiserSort == null && _destroyerSortMax == type)
        {
            cvInfoItem.SetTypeIconShow(true);
        }
        go.name = changeName;
        cvInfoItem.SetFlags();
        FleetCache.Add(type, go);
    }

    /// <summary>
    /// The row index is the cache key, and FlyInit gets Flyrow minus that index, so Flyrow must
    /// already hold the current row count.
    /// </summary>
    void SetFlyPreName(string changeName, int rows)
    {
        GameObject go = NGUITools.AddChild(Grid, _FleetFlyPrefab);
        go.name = changeName;
        FleetCradFlyItem cvInfoItem = go.GetComponent<FleetCradFlyItem>();
        cvInfoItem.FlyInit(Flyrow - rows);
        FlyCache.Add(rows, go);
    }

    public void CloseWindow()
    {
        // Closes the window at the BUTTOM depth level through WorldUIMain.
        WorldUIMain.Instance.CloseUIWindow((int)eDepthLvl.BUTTOM);
    }

    /// <summary>
    /// Takes the manager's lists by reference without copying and records each list's first id, or
    /// 0 when the list is null or empty.
    /// </summary>
    void GetMinItem()
    {
        tempBatttleList = Game.FleetCardMgr.BattlesSort;
        tempCruiserList = Game.FleetCardMgr.CruiserSort;
        tempDestroyerList = Game.FleetCardMgr.DestroyerSort;

        if (tempBatttleList == null || tempBatttleList.Count <= 0)
        {
            _battlesSortMin = 0;
        }
        else
        {
            _battlesSortMin = tempBatttleList[0];
        }

        if (tempCruiserList == null || tempCruiserList.Count <= 0)
        {
            _cruiserSortMin = 0;
        }
        else
        {
            _cruiserSortMin = tempCruiserList[0];
        }

        if (tempDestroyerList == null || tempDestroyerList.Count <= 0)
        {
            _destroyerSortMin = 0;
        }
        else
        {
            _destroyerSortMin = tempDestroyerList[0];
        }
    }

}
