/*
 * Drives the watchtower window: a list tab of incoming pirate attacks and march watch entries, and
 * an upgrade tab for the building. Init loads the title and fills the list. InitInifo,
 * RemoveWatchTowerItem and OnWatchTowerUpdate then rebuild or patch the list as game events
 * arrive. Rows come from a pool in totalTower: hiding every Grid child frees them, GetFreeItem
 * reactivates or creates one, and itemList maps each row's (id, type) key to its row for later
 * updates. Two list events stay subscribed from Awake to OnDestroy, while the city data event is
 * heard only while the window is enabled.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class WatchTowerMain : ComponentBase
{
    public UIRadioButton[] Buttons;
    public UIPanel layerIndex;
    public UIPanel layerUpdate;
    public GameObject Grid;
    public UILabel TrackBtnLabel;
    public UILabel EmptyLable;
    public GameObject[] RatarBT;
    public UILabel InedexLabel;
    public UILabel UpdateLabel;
    public UILabel Toggle_3Label;
    public GameObject UpdatePanel;
    public GameObject InfoParentPanel;
    public GameObject TextLabel;
    private GameObject prefab;

    private const int width1 = 100;
    private const int width2 = 200;
    private bool isInit = false;

    private net_pb.S2CBuildingInfo info;
    /// <summary>
    /// Pirate rows are keyed by their index in the pirate list with type 1, and march rows by the
    /// watch id and type. Dictionary.Add throws on a repeated key, so every rebuild clears the map
    /// first.
    /// </summary>
    private Dictionary<WatchTowerKey, WatchTowerItemAndObj> itemList = new Dictionary<WatchTowerKey, WatchTowerItemAndObj>();
    private BuildingUpItemList buildingUpdateMgr;
    private GameObject buildingUpdatePrefab;

    /// <summary>
    /// The label of the tab being shown gets NoSelectColor (white) and the other label gets
    /// SelectColor. For example, on the list tab InedexLabel is white and UpdateLabel is (140, 166,
    /// 181).
    /// </summary>
    private Color SelectColor = new Color(140 / 255f, 166 / 255f, 181 / 255f);
    private Color NoSelectColor = new Color(1, 1, 1);

    private GameObject InfoUIPrefab;
    private InformationUI main;

    private GameObject titlePrefab;
    private CommonUITitle uiTitle;

    /// <summary>
    /// Pool of every row created under Grid; rows are only hidden and reused here, never destroyed.
    /// </summary>
    List<WatchTowerItem> totalTower = new List<WatchTowerItem>();

    /// <summary>
    /// Per-type counters used by SetObjName. Each starts its own band of 10000 and only counts up
    /// while the window lives.
    /// </summary>
    int attack = 10000;
    int sourt = 20000;
    int help = 30000;
    int transport = 40000;
    int track = 50000;

    void Awake()
    {
        buildingUpdatePrefab = GameAssetCache.LoadPrefab("Prefabs/CityUI/BuildingUpItemList") as GameObject;
        // Subscribed in Awake and removed in OnDestroy, so list updates still reach this window
        // while it is disabled.
        Singleton<Game>.Instance.OnUpdateWatchTowerInfoListEvt += OnWatchTowerUpdate;
        Singleton<Game>.Instance.OnWatchTowerInfoRmEvt += RemoveWatchTowerItem;
    }

    void OnEnable()
    {
        // City data changes refresh the list only while the window is enabled.
        Singleton<Game>.Instance.MainCityDataEvt += BuildUpdate;
        Grid.GetComponent<UITable>().RepositionLate();
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.MainCityDataEvt -= BuildUpdate;
    }

    void OnDestroy()
    {
        Singleton<Game>.Instance.OnUpdateWatchTowerInfoListEvt -= OnWatchTowerUpdate;
        Singleton<Game>.Instance.OnWatchTowerInfoRmEvt -= RemoveWatchTowerItem;
    }

    public void Init(net_pb.S2CBuildingInfo info)
    {
        this.info = info;
        if (titlePrefab == null)
        {
            titlePrefab = GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CommonUITitle") as GameObject;
        }
        if(uiTitle==null)
        {
            uiTitle = NGUITools.AddChild(this.gameObject, titlePrefab).GetComponent<CommonUITitle>();
        }
        uiTitle.Init(info,null,null,-1);
        uiTitle.InitStrategyId(true, ExlField_StrategyId.GetUIToStrategyId("WatchtowerUI"));

        if (InfoUIPrefab == null)
        {
            InfoUIPrefab = GameAssetCache.LoadPrefab("Prefabs/InformationUI/InfoUI") as GameObject;
        }

        itemList.Clear();
        // Hiding every Grid child returns all pooled rows to GetFreeItem.
        for (int i = 0; i < Grid.transform.childCount; i++)
        {
            Grid.transform.GetChild(i).gameObject.SetActive(false);
        }
        // key counts every pirate entry, including those that get no row, so key == 0 means the
        // pirate list is empty. It also becomes the row id of each pirate entry that is shown.
        int key = 0;
        foreach (var item in Game.PirateMgr.GetPirateAttackList())
        {
            if (item.GetType() == 1)
            {
                InitPirateItem(item, key);
            }
            key++;
        }

        foreach (var item in Game.MyMarchListMgr.WatchTowerInfoList)
        {
            if (EmptyLable.gameObject.activeSelf)
            {
                EmptyLable.gameObject.SetActive(false);
            }
            InitItem(item);
        }
        // The empty label stays only when there are no pirate entries and no march entries.
        if (key == 0 && Game.MyMarchListMgr.WatchTowerInfoList.Count <= 0)
        {
            if (!EmptyLable.gameObject.activeSelf)
            {
                EmptyLable.text = ExlDataMgr.GetText(4314);
                EmptyLable.gameObject.SetActive(true);
            }
        }
        else
        {
            if (EmptyLable.gameObject.activeSelf)
            {
                EmptyLable.gameObject.SetActive(false);
            }
        }
        // Set before a tab is chosen, since OnInedexShow calls InitInifo, which returns early
        // until this is true.
        isInit = true;
        // The config value goes through int.Parse, which throws if it is not a number. Below that
        // level the upgrade tab opens after 0.2 s; Invoke finds OnUpdateShow by name, so renaming
        // that method stops this call.
        if (info.level < int.Parse(ExlField_GameConfig.GetArg2(11)))
        {
            Invoke("OnUpdateShow", 0.2f);
        }
        else
        {
            OnInedexShow();
        }
    }

    public void OnInedexShow()
    {
        Buttons[0].Set(true);
        Buttons[1].Set(false);
        // Swapping depths 135 and 120 draws the shown tab's layer above the other.
        layerIndex.depth = 135;
        layerUpdate.depth = 120;
        InedexLabel.color = NoSelectColor;
        UpdateLabel.color = SelectColor;
        UpdatePanel.SetActive(false);
        layerIndex.gameObject.SetActive(true);
        TextLabel.SetActive(true);
        if (EmptyLable.gameObject.activeSelf)
        {
            EmptyLable.gameObject.SetActive(true);
        }
        // The list is rebuilt each time this tab is shown, so its rows follow the managers'
        // current lists.
        InitInifo();
    }

    public void OnUpdateShow()
    {
        Buttons[0].Set(false);
        Buttons[1].Set(true);
        InitUpdatePanel();
        layerIndex.depth = 120;
        layerUpdate.depth = 135;
        UpdatePanel.SetActive(true);
        InedexLabel.color = SelectColor;
        UpdateLabel.color = NoSelectColor;
        if (EmptyLable.gameObject.activeSelf)
        {
            EmptyLable.gameObject.SetActive(false);
        }
        layerIndex.gameObject.SetActive(false);
        TextLabel.SetActive(false);
    }

    private void InitInifo()
    {
        // Until Init has run there is no building info, so calls from tab switches or city events
        // do nothing.
        if (!isInit)
        {
            return;
        }
        // Rows are hidden and itemList is cleared here, so InitItem can add each (id, type) again.
        itemList.Clear();
        for (int i = 0; i < Grid.transform.childCount; i++)
        {
            Grid.transform.GetChild(i).gameObject.SetActive(false);
        }
        int key = 0;
        foreach (var item in Game.PirateMgr.GetPirateAttackList())
        {
            if (item.GetType() == 1)
            {
                InitPirateItem(item, key);
            }
            key++;
        }
        foreach (var item in Game.MyMarchListMgr.WatchTowerInfoList)
        {
            InitItem(item);
        }
        if (key == 0 && Game.MyMarchListMgr.WatchTowerInfoList.Count == 0)
        {
            if (layerIndex.gameObject.activeSelf && !EmptyLable.gameObject.activeSelf)
            {
                EmptyLable.gameObject.SetActive(true);
                EmptyLable.text = ExlDataMgr.GetText(4314);
            }

        }
        Grid.GetComponent<UITable>().RepositionLate();
    }

    private void BuildUpdate()
    {
        // If the building info reports an empty slot, all UI panels are closed before the list is
        // refreshed.
        if (info != null && info.is_empty)
        {
            WorldUIMain.Instance.CloseAllUIPanel();
        }
        InitInifo();
    }

    private void InitItem(net_pb.S2CWatchInfo watch)
    {
        if (EmptyLable.gameObject.activeSelf)
        {
            EmptyLable.gameObject.SetActive(false);
        }
        WatchTowerItem item = GetFreeItem();
        // Watch type 1 names the row by the target's intent value, and every other type uses band
        // 5.
        if (watch.type.Equals(1))
        {
            SetObjName(item.gameObject, watch.hint.target.intent);
            
        }
        else
        {
            SetObjName(item.gameObject, 5);
        }

        item.Init(this,watch);
        WatchTowerKey key = new WatchTowerKey();
        key.id = watch.id;
        key.type = watch.type;
        itemList.Add(key, new WatchTowerItemAndObj { WatchTowerItem = item, Obj = item.gameObject });
    }
    private void InitPirateItem(PirateAnimationData watch, int id)
    {
        if (EmptyLable.gameObject.activeSelf)
        {
            EmptyLable.gameObject.SetActive(false);
        }
        WatchTowerItem item = GetFreeItem();
        SetObjName(item.gameObject, 1);
        item.Init(this, watch);
        WatchTowerKey key = new WatchTowerKey();
        key.id = id;
        key.type = 1;
        itemList.Add(key, new WatchTowerItemAndObj { WatchTowerItem = item, Obj = item.gameObject });
    }
    /// <summary>
    /// Returns the first hidden pooled row after making it active. A new row is instantiated under
    /// Grid and added to the pool only when no pooled row is free; the prefab is loaded once, on
    /// first use.
    /// </summary>
    private WatchTowerItem GetFreeItem()
    {
        if (prefab == null)
        {
            prefab = GameAssetCache.LoadPrefab("Prefabs/Radar/WatchTowerItem") as GameObject;
        }
        for (int i = 0; i < totalTower.Count; i++)
        {
            if (totalTower[i] != null && !totalTower[i].gameObject.activeSelf)
            {
                totalTower[i].gameObject.SetActive(true);
                return totalTower[i];
            }
        }

        GameObject guiObject = NGUITools.AddChild(Grid, prefab);
        WatchTowerItem item = guiObject.GetComponent<WatchTowerItem>();

        totalTower.Add(item);
        return item;
    }

    private void InitUpdatePanel()
    {
        if (buildingUpdateMgr == null)
        {
            buildingUpdateMgr = NGUITools.AddChild(UpdatePanel, buildingUpdatePrefab).GetComponent<BuildingUpItemList>();
        }
        buildingUpdateMgr.Init(info, BuildingCreateOrUpgradeState.EUpgrade);
    }

    /// <summary>
    /// Builds a table of level ranges from WatchTowerUP rows whose Extra field is neither empty nor
    /// "0". Each kept row covers the levels from its ID up to one below the next kept row's ID,
    /// e.g. kept IDs 1, 5 and 10 give 1~4, 5~9 and 10.
    /// </summary>
    private void InitInformation()
    {
        main = NGUITools.AddChild(InfoParentPanel, InfoUIPrefab).GetComponent<InformationUI>();
        main.SetInfoKeyLabelOneCenter(ExlDataMgr.GetText(1096));
        main.SetInfoValueLableTwoLevelAndDesResizeHeight(ExlDataMgr.GetText(1328), ExlDataMgr.GetText(1102),false);
        List<ExlRow> list = new List<ExlRow>();
        for (int i = 0; i < ExlDataMgr.WatchTowerUP.GetRowCount(); i++)
        {
            ExlRow row = ExlDataMgr.WatchTowerUP.GetRowByIndex(i);
            string t = row.GetRowField(ExlField_WatchTower.Extra).ToString();
            if (t == "0" || string.IsNullOrEmpty(t))
            {
                continue;
            }
            list.Add(row);

        }
        for (int j = 1; j <= list.Count; j++)
        {
            if (j < list.Count)
            {
                // A level is current when it lies in [this ID, next ID); for IDs 1 and 5, levels 1
                // through 4 match.
                bool isCurrentLevel = info.level >= int.Parse(list[j - 1].GetRowField(ExlField_WatchTower.ID).ToString()) && info.level < int.Parse(list[j].GetRowField(ExlField_WatchTower.ID).ToString());
                main.SetInfoValueLableTwoLevelAndDesResizeHeight(list[j - 1].GetRowField(ExlField_WatchTower.ID).ToString() + "~" + (int.Parse(list[j].GetRowField(ExlField_WatchTower.ID).ToString()) - 1).ToString(), list[j - 1].GetRowField(ExlField_WatchTower.Extra).ToString(), isCurrentLevel, false);
            }
            else
            {
                // The last range is a single level, so it is current only on an exact match, e.g.
                // level 10 for ID 10 but not level 12.
                bool isCurrentLevel = info.level == int.Parse(list[j - 1].GetRowField(ExlField_WatchTower.ID).ToString());
                main.SetInfoValueLableTwoLevelAndDesResizeHeight(list[j - 1].GetRowField(ExlField_WatchTower.ID).ToString(), list[j - 1].GetRowField(ExlField_WatchTower.Extra).ToString(), isCurrentLevel, false);
            }
        }
        main.Repositionlater();
    }

    /// <summary>
    /// Types 1 to 4 map to fixed text ids; any other type returns an empty string.
    /// </summary>
    public static string GetTitleText(int type)
    {
        string s = string.Empty;
        if (type == 1)
        {
            s = ExlDataMgr.GetText(1000);
        }
        else if (type == 2)
        {
            s = ExlDataMgr.GetText(1004);
        }
        else if (type == 3)
        {
            s = ExlDataMgr.GetText(1002);
        }
        else if (type == 4)
        {
            s = ExlDataMgr.GetText(1006);
        }
        return s;
    }
    /// <summary>
    /// Rebuilds the whole list. Pooled rows are hidden, the map is cleared, the empty label is
    /// shown and pirate rows are added again. The row whose (id, type) matches the removed entry
    /// among the rows added so far is then hidden. March rows come last, and InitItem hides the
    /// empty label again if any are added.
    /// </summary>
    public void RemoveWatchTowerItem(net_pb.S2CWatchInfo watch)
    {
        itemList.Clear();
        for (int i = 0; i < Grid.transform.childCount; i++)
        {
            Grid.transform.GetChild(i).gameObject.SetActive(false);
        }
        EmptyLable.gameObject.SetActive(true);
        EmptyLable.text = ExlDataMgr.GetText(4314);
        int key = 0;
        foreach (var item in Game.PirateMgr.GetPirateAttackList())
        {
            if (item.GetType() == 1)
            {
                InitPirateItem(item, key);
            }
            key++;
        }
        if (watch != null)
        {
            foreach (var item in itemList)
            {
                if (item.Key.id == watch.id && item.Key.type == watch.type)
                {
                    item.Value.Obj.gameObject.SetActive(false);
                    break;
                }
            }
        }
        foreach (var item in Game.MyMarchListMgr.WatchTowerInfoList)
        {
            InitItem(item);
        }
        Grid.GetComponent<UITable>().Reposition();
        Grid.GetComponent<UITable>().RepositionLate();
    }
    /// <summary>
    /// Shows the empty label first, and the loop hides it as soon as itemList has any entry. A row
    /// whose (id, type) matches is reactivated and re-initialized in place; otherwise a new row is
    /// taken from the pool.
    /// </summary>
    private void OnWatchTowerUpdate(net_pb.S2CWatchInfo watch)
    {
        EmptyLable.gameObject.SetActive(true);
        EmptyLable.text = ExlDataMgr.GetText(4314);
        foreach (var item in itemList)
        {
            if (EmptyLable.gameObject.activeSelf)
            {
                EmptyLable.gameObject.SetActive(false);
            }
            if (item.Key.id == watch.id && item.Key.type == watch.type)
            {
                if (!item.Value.WatchTowerItem.gameObject.activeSelf)
                {
                    item.Value.WatchTowerItem.gameObject.SetActive(true);
                }
                item.Value.WatchTowerItem.Init(this, watch);
                Grid.GetComponent<UITable>().RepositionLate();
                return;
            }
        }
        InitItem(watch);
        Grid.GetComponent<UITable>().Reposition();
    }
    private void OnTracking()
    {
        // Opens the world search window with AddTrackingPositon as the callback that receives the
        // chosen coordinates.
        ComponentBase ui = WorldUIMain.Instance.OpenWindowsBase("Prefabs/WorldUI/WorldSearchUI");
        WorldSearchUI worldSearchUI = (WorldSearchUI)ui;
        worldSearchUI.Init(AddTrackingPositon, ExlDataMgr.GetText(1008));
    }
    private void AddTrackingPositon(int x, int y)
    {
        // Tracking is refused while on a cross server or while the league match join state is set;
        // each case shows its own message and sends nothing.
        if (Game.CrossServerMgr.IsCrossServer)
        {
            Game.CrossServerMgr.PushMessage();
            return;
        }
        if (Game.LeagueMatchMgr.GetJoinState())
        {
            Game.LeagueMatchMgr.ErrorTip(1);
            return;
        }
        // The chosen view coordinates are converted to world units and then to land units before
        // they are sent.
        WorldUnit w = World.TransformViewUnitToUnit(x, y);
        WorldUnit uw = World.TransformUnitToLand(w.x, w.y);
        GameSendMsg.C2SAddTrackingPosRoleId(1, uw.x, uw.y, 0);
    }
    /// <summary>
    /// Names a row by type band. The first type 1 row becomes item10000 and the next item10001;
    /// type 2 starts at item40000, type 3 at item20000, type 4 at item30000 and type 5 at
    /// item50000. Any other type leaves the name unchanged.
    /// </summary>
    void SetObjName(GameObject obj, int type)
    {
        switch (type)
        {
            case 1:
                obj.name = "item" + attack;
                attack++;
                break;
            case 2:
                obj.name = "item" + transport;
                transport++;
                break;
            case 3:
                obj.name = "item" + sourt;
                sourt++;
                break;
            case 4:
                obj.name = "item" + help;
                help++;
                break;
            case 5:
                obj.name = "item" + track;
                track++;
                break;
            default:
                break;
        }
    }
}
