/*
 * Drives a tabbed aircraft workshop panel with five tabs: planes (owned and those placed in
 * formations), chips, materials, upgrade and shop. Each list keeps a pool of row objects under its
 * own grid; the Get* helpers reuse an inactive row or add a new prefab child, and the Set*False
 * helpers hide rows before a rebuild. OnEnable loads prefabs, resets per-visit state and
 * subscribes to Game.Instance events, and OnDisable unsubscribes and resets the tab buttons. Init
 * stores the building info and opens the planes tab. HideAll sets TagIn, and TagIn, isQueueTime
 * and planeInfo.opt together decide which bottom bar, timer bar or get-plane object is visible.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;

public class AirPlaneUI : ComponentBase
{

    /// <summary>
    /// 当前选择的材料
    /// </summary>
    public UILabel AirMaterialName;

    /// <summary>
    /// Shows the selected material's acquisition text; ShowMaterial hides it when the material's
    /// GetWay field is "0".
    /// </summary>
    public UILabel pathways;

    /// <summary>
    /// Disabled by AirMaterialInit when there are no materials, and enabled again by
    /// AirMaterialInit or SetComBineBtnState.
    /// </summary>
    public UIButton ComBineBnt;

    public UILabel ComBineLab;

    /// <summary>
    /// Visible when planeInfo.opt is neither 0 nor 1 (see SetGetPlane, InitGetPlane and HideAll
    /// case 3); ClickGetPlane is its handler.
    /// </summary>
    public GameObject GetPlaneObj;

    public UILabel GetPlaneLab;


    /// <summary>
    /// Assigned in OnEnable, so it refers to the instance enabled most recently.
    /// </summary>
    public static AirPlaneUI CB;

    /// <summary>
    /// ShowMaterial replaces this with the list it is given, so it shares that list's reference
    /// rather than holding a copy.
    /// </summary>
    [HideInInspector]
    public List<PBItem> CheckItemIs = new List<PBItem>();

    /// <summary>
    /// 装配零件列表
    /// </summary>
    List<AirChipItemList> totalReward = new List<AirChipItemList>();

    /// <summary>
    /// 商店零件列表
    /// </summary>
    List<AirChipItemBigList> shop = new List<AirChipItemBigList>();

    /// <summary>
    /// 凯旋机列表
    /// </summary>
    List<AirItemList> airItemTotal = new List<AirItemList>();

    /// <summary>
    /// 合成材料列表
    /// </summary>
    List<AirMaterialList> materialTotal = new List<AirMaterialList>();

    float chipheights = 115;

    float chipwidths = 120;

    /// <summary>
    /// Set by Init and passed on to the title bar and to the upgrade list in UpgradeByAir.
    /// </summary>
    [HideInInspector]
    public S2CBuildingInfo info;


    /// <summary>
    /// Set to true by CheakQueueTime while a type 9 queue entry exists, and set back to false only
    /// by QueueFinish for QUEUE_FORGING; while true, most bottom bars stay hidden.
    /// </summary>
    [HideInInspector]
    public bool isQueueTime = false;


    GameObject itemObj;

    GameObject buildinfoPrefab;

    GameObject cityprefab;

    GameObject AirMaterialObi;

    GameObject AirChipObj;

    GameObject AirShopChipObj;

    /// <summary>
    /// Tab radio buttons. The ChangeRadioButton calls pass 0 for the tab being opened and 1 for
    /// every other tab. Buttons[3] belongs to the upgrade tab (TagIn 4) and Buttons[4] to the shop
    /// tab (TagIn 3), so button index and TagIn differ for those two.
    /// </summary>
    public GameObject[] Buttons;

    /// <summary>
    /// One content root per tab, indexed by TagIn; HideAll activates only GameObjs[index], and
    /// GameObjs[4] hosts the upgrade list.
    /// </summary>
    public GameObject[] GameObjs;

    public UIScrollView AirSV;

    public UIScrollView ChipSV;

    public UIScrollView MaterialSV;

    public UIScrollView ShopSV;

    /// <summary>
    /// Pool parents: 0 holds plane rows, 1 chip rows, 2 material rows, 3 shop rows. The grandparent
    /// of grid 3 also hosts the promotion banner.
    /// </summary>
    public GameObject[] GameGrids;

    /// <summary>
    /// Per-tab bottom bars; for tabs 0 to 3 the bar index equals TagIn, and tab 4 has no bar.
    /// </summary>
    public GameObject[] BottomObjs;

    /// <summary>
    /// Rebuilt by CheakQueueTime with one QueueTimeBottomUI child for each type 9 queue entry.
    /// </summary>
    public GameObject TimeBottomObj;

    /// <summary>
    /// Current tab, 0 to 4, written by HideAll; InitGetPlane, CheakQueueTime, QueueFinish and
    /// RefreshSaleItem read it.
    /// </summary>
    public int TagIn;

    public UILabel BottomInfoLa;

    public UILabel BottomCompound;

    /// <summary>
    /// Its top anchor is moved to -510 when a promotion banner is shown and back to -290 when the
    /// banner is hidden.
    /// </summary>
    public UIPanel AirsPanel;

    public UISprite OneType;

    public UISprite LastType;

    /// <summary>
    /// Guide finger that Init creates under the "People" object for task type 4014 and reuses on
    /// later calls.
    /// </summary>
    public GameObject findQuest;

    GameObject AirObj;

    GameObject QuestPrefab;

    /// <summary>
    /// Created once, on the first Init call, as a child of this object; later Init calls only
    /// re-initialise it.
    /// </summary>
    CommonUITitle uiTitle;

    /// <summary>
    /// 最大强化等级
    /// </summary>
    int maxLevel = 5;

    /// <summary>
    /// Hides every bottom bar at startup, so only the later checks in OnEnable, InitGetPlane and
    /// HideAll decide which bar appears.
    /// </summary>
    void Awake()
    {
        for (int i = 0; i < BottomObjs.Length; ++i)
        {
            BottomObjs[i].SetActive(false);
        }
    }

    /// <summary>
    /// Called when the material list shows nothing, so the detail labels do not keep the previous
    /// material's text.
    /// </summary>
    void SetEmpty()
    {
        if (AirMaterialName != null)
        {
            AirMaterialName.text = string.Empty;
        }
        if (pathways != null)
        {
            pathways.text = string.Empty;
        }
    }

    /// <summary>
    /// For example, opt 2 or 3 shows the get-plane object, while opt 0 or 1 hides it. The label is
    /// refreshed in both cases.
    /// </summary>
    void SetGetPlane()
    {
        if (Game.Instance.ClientRoleInfo.planeInfo.opt != 0 && Game.Instance.ClientRoleInfo.planeInfo.opt != 1)
        {
            GetPlaneObj.SetActive(true);
        }
        else
        {
            GetPlaneObj.SetActive(false);
        }
        SetGetPlaneLabel();

    }

    /// <summary>
    /// Only opt values 1 and 3 change the label text. Any other value, 2 included, leaves whatever
    /// text the label already has.
    /// </summary>
    void SetGetPlaneLabel()
    {
        if (Game.Instance.ClientRoleInfo.planeInfo.opt == 1)
        {
            GetPlaneLab.text = ExlDataMgr.GetText(3267);//"需要制造" 
            return;
        }
        else if (Game.Instance.ClientRoleInfo.planeInfo.opt == 2)
        {
            return;
        }
        else if (Game.Instance.ClientRoleInfo.planeInfo.opt == 3)
        {
            GetPlaneLab.text = ExlDataMgr.GetText(3281);//"需要建造"
            return;
        }
    }

    /// <summary>
    /// Per-visit state is reset here: the chip that suppresses highlighting, the upgrade-built flag
    /// and the selected material id. Prefabs are loaded and the first tab button is marked as
    /// active. CheakQueueTime must run before InitGetPlane because InitGetPlane reads the
    /// isQueueTime value that CheakQueueTime sets.
    /// </summary>
    void OnEnable()
    {
        CB = this;
        cancelChipItem = 0;
        buildinfoPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/InformationUI/BuildingInfoUI");
        cityprefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/CityUI/BuildingUpItemList");
        itemObj = GameAssetCache.LoadPrefab("Prefabs/Factory/AirItemList") as GameObject;
        AirMaterialObi = GameAssetCache.LoadPrefab("Prefabs/Factory/AirMaterialList") as GameObject;
        AirChipObj = GameAssetCache.LoadPrefab("Prefabs/Factory/AirChipItemList") as GameObject;
        Game.Instance.ChangeRadioButton(0, Buttons[0], 120);
        Game.Instance.ChangeRadioButton(1, Buttons[1], 120);
        Game.Instance.ChangeRadioButton(1, Buttons[2], 120);
        Game.Instance.ChangeRadioButton(1, Buttons[3], 120);
        Game.Instance.ChangeRadioButton(1, Buttons[4], 120);
        // With the static selection cleared, ShowMaterial falls back to selecting the first listed
        // material.
        AirMaterialList.MateraiID = 0;

        // Every subscription here has a matching removal in OnDisable. AirItemDelete handles both
        // the item-delete and delete-success events.
        Game.Instance.AirItemAdd += AirItemAdd;
        Game.Instance.AirOnACChanged += AirOnACChanged;
        Game.Instance.AirItemDelete += AirItemDelete;
        Game.Instance.AirDeleteSuccessEve += AirItemDelete;
        Game.Instance.ItemUpdate += ItemS2CUpdate;
        Game.Instance.QueueTimeUpdate += QueueTimeUpdate;
        Game.Instance.QueueTimeFinish += QueueFinish;
        Game.Instance.GetPlane += InitGetPlane;
        Game.Instance.S2CAirDecomposeEve += AirDecomposeEve;
        Game.Instance.S2CShopPromotionEvent += RefreshSaleItem;
        CheakQueueTime();
        InitGetPlane();
        SetGetPlane();
        SetChipEffect();
        stateup = 0;
    }

    /// <summary>
    /// Puts the radio buttons back so that only the first one is set, then removes every handler
    /// added in OnEnable.
    /// </summary>
    void OnDisable()
    {
        ResetRadioButtonSp();
        Game.Instance.AirItemAdd -= AirItemAdd;
        Game.Instance.AirOnACChanged -= AirOnACChanged;
        Game.Instance.AirItemDelete -= AirItemDelete;
        Game.Instance.AirDeleteSuccessEve -= AirItemDelete;
        Game.Instance.ItemUpdate -= ItemS2CUpdate;
        Game.Instance.QueueTimeUpdate -= QueueTimeUpdate;
        Game.Instance.QueueTimeFinish -= QueueFinish;
        Game.Instance.GetPlane -= InitGetPlane;
        Game.Instance.S2CAirDecomposeEve -= AirDecomposeEve;
        Game.Instance.S2CShopPromotionEvent -= RefreshSaleItem;
    }

    /// <summary>
    /// A result of 1 closes the whole window; any other result only closes the loading indicator.
    /// </summary>
    void AirDecomposeEve(S2CPlaneDecomPose info)
    {
        LittleLoading.Close();
        if(info.result == 1)
        {
            WorldUIMain.Instance.CloseWindowsBase();
        }
    }

    void ResetRadioButtonSp()
    {
        for (int i = 0; i < Buttons.Length; i++)
        {
            Buttons[i].GetComponent<UIRadioButton>().Set(i == 0);
        }
    }

    /// <summary>
    /// Uses the get-plane object instead of the timer bar on tabs 0, 1 and 3 while opt is neither 0
    /// nor 1. Otherwise it shows the bar for tab 0 or 1, or BottomObjs[3] when TagIn is 5, as long
    /// as no queue is running.
    /// </summary>
    void InitGetPlane()
    {
        if (Game.Instance.ClientRoleInfo.planeInfo.opt != 0 && (TagIn <= 1 || TagIn == 3) && Game.Instance.ClientRoleInfo.planeInfo.opt != 1)
        {
            GetPlaneObj.SetActive(true);
            TimeBottomObj.SetActive(false);
        }
        else
        {
            GetPlaneObj.SetActive(false);
            if (TagIn < 2 && !isQueueTime)
            {
                BottomObjs[TagIn].SetActive(true);
            }
            else if (TagIn == 5 && !isQueueTime)
            {
                BottomObjs[3].SetActive(true);
            }
        }

        SetGetPlaneLabel();
    }

    /// <summary>
    /// The deleted id is not used; the whole plane list for the current tab is rebuilt.
    /// </summary>
    void AirItemDelete(int id)
    {
        AirPortInit();
    }

    /// <summary>
    /// When ShowAirByType returns null for the current tab, the new plane's id is passed to
    /// GetAPlane, which plays the acquisition effect.
    /// </summary>
    void AirItemAdd(net_pb.PBItem Equip)
    {
        AirPortInit();
        AirPortInit();

        List<net_pb.PBItem> tabPlanes = Game.AirPlaneMgr.ShowAirByType(this.TagIn, 0);
        if (tabPlanes == null)
        {
            GetAPlane(Equip.plane.plane_id);
        }
    }

    /// <summary>
    /// Wraps a bare plane id in a level 1 PBHavePlaneInfo after closing all open panels, then
    /// delegates to the overload.
    /// </summary>
    void GetAPlane( int itemID )
    {
        WorldUIMain.Instance.CloseAllUIPanel();
        net_pb.PBHavePlaneInfo haveAir = new net_pb.PBHavePlaneInfo();
        net_pb.PBPlaneInfo info = new net_pb.PBPlaneInfo();
        info.level = 1;
        info.plane_id = itemID;
        haveAir.info = info;
        GetAPlane(haveAir);
    }

    /// <summary>
    /// The AirEffect prefab is added under CenterCityUI, so it stays visible after this panel's
    /// parents are closed.
    /// </summary>
    void GetAPlane(net_pb.PBHavePlaneInfo air)
    {
        GameObject itemObj = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Factory/AirEffect");
        GameObject item = NGUITools.AddChild(WorldUIMain.Instance.CenterCityUI, itemObj);
        item.GetComponent<AirEffect>().InitAirEffect(air);

    }

    void AirOnACChanged(net_pb.PBPlaneInfo info)
    {
        AirPortInit();
        AirPortInit();
    }

    /// <summary>
    /// Refreshes the timer bar, then both highlight sets so they match the updated queue, then
    /// notifies the guide system.
    /// </summary>
    void QueueTimeUpdate(PBQueueTimeInfo qInfo)
    {
        CheakQueueTime(qInfo);
        SetChipEffect();
        SetEffect();
        Game.C2CGuide();
    }

    /// <summary>
    /// On tabs 0, 1 and 3 the timer bar is shown; when qInfo is given, the bar is hidden if its
    /// first argument equals "1". The children are then cleared and rebuilt, one per type 9 entry
    /// in the queue list. Each such entry sets isQueueTime and hides the current tab's bar. This
    /// method never sets isQueueTime back to false.
    /// </summary>
    void CheakQueueTime(PBQueueTimeInfo qInfo = null)
    {
        if (TagIn < 2 || TagIn == 3)
        {
            if (qInfo == null)
            {
                TimeBottomObj.SetActive(true);
            }
            else
            {
                TimeBottomObj.SetActive(!qInfo.args.values[0].Equals("1"));
            }
        }
        NGUITools.ClearChildren(TimeBottomObj.transform);
        foreach (PBQueueTimeInfo info in Game.QueTimeMgr.QueueTimeList)
        {
            if (info.type == 9)
            {
                isQueueTime = true;
                if (TagIn < 3)
                {
                    BottomObjs[TagIn].SetActive(false);
                }
                else if (TagIn == 3)
                {
                    BottomObjs[3].SetActive(false);
                }
                GameObject timeItem = (GameObject)GameAssetCache.LoadPrefab("Prefabs/QueueTimePrefab/QueueTimeBottomUI");
                GameObject temp = NGUITools.AddChild(TimeBottomObj, timeItem);
                QueueTimeBuildList queueTimeList = temp.GetComponent<QueueTimeBuildList>();
                queueTimeList.QueueTimeInfo(info);
            }
        }
    }

    /// <summary>
    /// Only the QUEUE_FORGING type re-shows a bar and clears isQueueTime. With opt 0, tabs 0 to 3
    /// get their bar back; with a non-zero opt, only tab 2 does. For example, TagIn 1 with opt 2
    /// matches no branch, so its bar stays hidden. Highlights are refreshed for every queue type.
    /// </summary>
    void QueueFinish(QueueTimeType type)
    {
        if (type == QueueTimeType.QUEUE_FORGING)
        {
            if (TagIn > 1 && TagIn < 3 && Game.Instance.ClientRoleInfo.planeInfo.opt != 0)
            {
                BottomObjs[TagIn].SetActive(true);
            }
            else if (TagIn < 3 && Game.Instance.ClientRoleInfo.planeInfo.opt == 0)
            {
                BottomObjs[TagIn].SetActive(true);
            }
            else if (TagIn == 3 && Game.Instance.ClientRoleInfo.planeInfo.opt == 0)
            {
                BottomObjs[3].SetActive(true);
            }
            isQueueTime = false;
        }
        SetChipEffect();
        SetEffect();
    }

    #region 装配

    /// <summary>
    /// Reuses the first inactive pooled row and activates it; entries that compare equal to null,
    /// such as destroyed objects, are skipped. A new row is added under GameGrids[1] only when no
    /// inactive row is left.
    /// </summary>
    AirChipItemList GetFreeRewardObj()
    {
        foreach (AirChipItemList i in totalReward)
        {
            if (i != null)
            {
                if (!i.gameObject.activeSelf)
                {
                    i.gameObject.SetActive(true);
                    return i;
                }
            }
        }
        if (AirChipObj == null)
        {
            AirChipObj = GameAssetCache.LoadPrefab("Prefabs/Factory/AirChipItemList") as GameObject;
        }
        GameObject obj = NGUITools.AddChild(GameGrids[1], AirChipObj);
        AirChipItemList ma = obj.GetComponent<AirChipItemList>();
        totalReward.Add(ma);
        return ma;
    }

    /// <summary>
    /// Turns the special effect off before hiding each row, so a reused row starts without a
    /// highlight until SetChipEffect runs.
    /// </summary>
    void SetAllFalse()
    {
        foreach (AirChipItemList i in totalReward)
        {
            if (i != null)
            {
                if (i.gameObject.activeSelf == true)
                {
                    if (i.SpecialEffect.activeSelf)
                    {
                        i.SpecialEffect.SetActive(false);
                    }
                    i.gameObject.SetActive(false);
                }
            }
        }
    }
    #endregion

    #region 商店
    /// <summary>
    /// Same pooling as GetFreeRewardObj, with its own list and GameGrids[3]; the prefab is loaded
    /// the first time it is needed.
    /// </summary>
    AirChipItemBigList GetShoplist()
    {
        foreach (AirChipItemBigList i in shop)
        {
            if(i != null)
            {
                if(!i.gameObject.activeSelf)
                {
                    i.gameObject.SetActive(true);
                    return i;
                }
            }
        }

        if (AirShopChipObj == null)
        {
            AirShopChipObj = GameAssetCache.LoadPrefab("Prefabs/Factory/AirChipItemBigList") as GameObject;
        }
        GameObject obj = NGUITools.AddChild(GameGrids[3], AirShopChipObj);
        AirChipItemBigList item = obj.GetComponent<AirChipItemBigList>();
        this.shop.Add(item);
        return item;
    }

    void SetShopAllFalse()
    {
        foreach (AirChipItemBigList i in shop)
        {
            if(i != null)
            {
                if(i.gameObject.activeSelf == true)
                {
                    i.gameObject.SetActive(false);
                }
            }
        }
    }

    #endregion

    #region 飞行器

    /// <summary>
    /// Same pooling scheme for plane rows under GameGrids[0]; the prefab from OnEnable is reloaded
    /// if it is null.
    /// </summary>
    AirItemList GetAirItemList()
    {
        foreach (AirItemList i in airItemTotal)
        {
            if (i != null)
            {
                if (!i.gameObject.activeSelf)
                {
                    i.gameObject.SetActive(true);
                    return i;
                }
            }
        }

        if (itemObj == null)
        {
            itemObj = GameAssetCache.LoadPrefab("Prefabs/Factory/AirItemList") as GameObject;
        }
        GameObject airObj = NGUITools.AddChild(GameGrids[0], itemObj);
        AirItemList item = airObj.GetComponent<AirItemList>();
        airItemTotal.Add(item);
        return item;
    }

    void SetAirItemAllFalse()
    {
        foreach (AirItemList i in airItemTotal)
        {
            if (i != null)
            {
                if (i.gameObject.activeSelf == true)
                {
                    i.gameObject.SetActive(false);
                }
            }
        }
    }

    #endregion

    #region 材料列表

    /// <summary>
    /// Same pooling scheme for material rows under GameGrids[2].
    /// </summary>
    AirMaterialList GetMaterialList()
    {
        foreach (AirMaterialList i in materialTotal)
        {
            if (i == null) continue;
            if (!i.gameObject.activeSelf)
            {
                i.gameObject.SetActive(true);
                return i;
            }
        }
        if (AirMaterialObi == null)
        {
            AirMaterialObi = GameAssetCache.LoadPrefab("Prefabs/Factory/AirMaterialList") as GameObject;
        }
        GameObject obj = NGUITools.AddChild(GameGrids[2], AirMaterialObi);
        AirMaterialList item = obj.GetComponent<AirMaterialList>();
        materialTotal.Add(item);
        return item;
    }

    void SetAirMaterialAllFalse()
    {
        foreach (AirMaterialList i in materialTotal)
        {
            if (i != null)
            {
                if (i.gameObject.activeSelf == true)
                {
                    i.gameObject.SetActive(false);
                }
            }
        }
    }
    #endregion

    /// <summary>
    /// Ids from 20110 up to but not including 29000 are looked up in AirChipList, and the first
    /// matching entry with num 0 is removed. The break is required because removing an element
    /// during foreach would make the next iteration throw. Any other id refreshes both the chip
    /// list and the material list.
    /// </summary>
    void ItemS2CUpdate(int itemId)
    {

        int startIDPlane = 20110;

        bool ispicec = false;
        if (itemId >= startIDPlane && itemId < 29000)
        {
            ispicec = true;
        }
        else
        {
            ispicec = false;
        }
        if (ispicec)
        {
            foreach (PBItem i in Game.AirPlaneMgr.AirChipList)
            {
                if (itemId == i.item_id)
                {
                    if (i.num == 0)
                    {
                        Game.AirPlaneMgr.AirChipList.Remove(i);
                        break;
                    }
                }
            }
            AirChipInit();
        }
        else
        {
            AirChipInit();
            AirMaterialInit();
        }
    }

    /// <summary>
    /// HideAll with no argument switches to tab 0 before the plane list is built. TipRead is shown
    /// when any chips are owned.
    /// </summary>
    public void Init(S2CBuildingInfo info)
    {
        this.info = info;
        if (uiTitle == null)
        {
            GameObject title = (GameObject)GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CommonUITitle");
            uiTitle = NGUITools.AddChild(gameObject, title).GetComponent<CommonUITitle>();
        }
        uiTitle.Init(info, null, null);
        uiTitle.InitStrategyId(false, 0);
        
        HideAll();
        AirPortInit();

        TipRead.gameObject.SetActive(Game.AirPlaneMgr.AirChipList.Count > 0);
        if (SectionTaskBtn.Instance != null)
        {
            int type = SectionTaskBtn.Instance.GetTaskTypeByID();
            if (type == 4002)
            {
                // Invoke looks up the method by name, so renaming ClickUpgrade would silently stop
                // task 4002 from opening the upgrade tab after 0.1 seconds.
                Invoke("ClickUpgrade", 0.1f);
            }

            if (type == 4014)// 找寻可制造装备的材料
            {

                // The scene object and the finger prefab are looked up only while both fields are
                // still null.
                if (AirObj == null && QuestPrefab == null)
                {
                    AirObj = GameObject.Find("People");
                    QuestPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/FreshmanGuide/QuestFinger");
                }
                if (findQuest == null && AirObj != null)
                {
                    findQuest = NGUITools.AddChild(AirObj, QuestPrefab);
                    // Fixed offset and double scale place the finger relative to the "People"
                    // object.
                    findQuest.transform.localPosition = new Vector3(-45f, -135, 0);
                    findQuest.transform.localScale = new Vector3(2, 2, 2);
                }
                else if (findQuest != null)
                {
                    findQuest.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Also marks the chip tab's radio button, for callers outside the tab bar.
    /// </summary>
    public void OpenChipPanel()
    {
        ClickAirChip();
        Buttons[1].GetComponent<UIRadioButton>().Set(true);
    }

    /// <summary>
    /// Returns to tab 0, rebuilds the plane list and marks Buttons[0] as the active tab.
    /// </summary>
    void ClickAirPort()
    {
        HideAll();
        AirPortInit();
        Game.Instance.ChangeRadioButton(0, Buttons[0], 120);
        Game.Instance.ChangeRadioButton(1, Buttons[1], 120);
        Game.Instance.ChangeRadioButton(1, Buttons[2], 120);
        Game.Instance.ChangeRadioButton(1, Buttons[3], 120);
        Game.Instance.ChangeRadioButton(1, Buttons[4], 120);
    }

    /// <summary>
    /// A null result rebuilds nothing, so the rows already shown are left in place.
    /// </summary>
    void AirPortInit()
    {
        List<net_pb.PBItem> ItemList = Game.AirPlaneMgr.ShowAirByType(this.TagIn, 0);
        if (ItemList != null)
        {
            ShowPort(ItemList);
        }
    }

    /// <summary>
    /// Copies the input so that adding formation planes does not change the manager's list. A plane
    /// in formation 3 becomes an item with item_id -3, and a negative id makes Init get the true
    /// flag. A non-zero index keeps only formation planes whose PlaneType equals it. The merged
    /// list is sorted, rows without an AirPlane entry are skipped, and zero-padded names such as
    /// Index007 sort alphabetically in list order.
    /// </summary>
    void ShowPort(List<net_pb.PBItem> ItemList, int index = 0)
    {
        SetAirItemAllFalse();

        int itemIndex = 0;

        List<net_pb.PBItem> itemLists = new List<net_pb.PBItem>();
        itemLists.AddRange(ItemList);

        foreach (var formation in Game.CVMgr.CVInfoList)
        {
            if (formation.battlePlane == null) continue;

            foreach (var plane in formation.battlePlane)
            {
                if (plane.info == null || plane.info.plane_id <= 0) continue;

                ExlRow line1 = ExlDataMgr.AirPlane.GetRowById(plane.info.plane_id);
                if (line1 == null) continue;

                if (index != 0 && (int)line1.GetRowField(ExlField_AirPlane.PlaneType) != index) continue;

                net_pb.PBItem item = new net_pb.PBItem();
                item.item_id = -formation.formationId;
                item.num = 1;
                item.plane = plane.info;
                itemLists.Add(item);
            }
        }
        itemLists.Sort(AirPlaneMgr.SortTemp);

        foreach (net_pb.PBItem i in itemLists)
        {
            ExlRow row = ExlDataMgr.AirPlane.GetRowById(i.plane.plane_id);
            if (row == null)
                continue;
            AirItemList item_List = GetAirItemList();
            if (i.item_id < 0)
            {
                item_List.Init(i, i.plane, row, true);
            }
            else
            {
                item_List.Init(i, i.plane, row);
            }
            item_List.name = "Index" + string.Format("{0:d3}", itemIndex);
            itemIndex++;
        }
        GameGrids[0].GetComponent<UIGrid>().Reposition();
        SetEffect();
        if (AirSV != null)
        {
            AirSV.RepositionLate();
        }
    }

    /// <summary>
    /// Only the active row whose ProduceId equals the plane in the upgrade queue shows its effect;
    /// every other active row has it turned off.
    /// </summary>
    void SetEffect()
    {
        int queueTimeUpPlane = QueueTimeUI.AirIdOfQueueTimeUpPlane();
        foreach (AirItemList i in airItemTotal)
        {
            if (i != null)
            {
                if (i.gameObject.activeSelf)
                {
                    if (queueTimeUpPlane == i.ProduceId)
                    {
                        i.Effect.SetActive(true);
                    }
                    else
                    {
                        i.Effect.SetActive(false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Sets all five radio buttons explicitly so that only the chip tab appears selected.
    /// </summary>
    public void GoToAirChip()
    {
        ClickAirChip();
        Buttons[0].GetComponent<UIRadioButton>().Set(false);
        Buttons[1].GetComponent<UIRadioButton>().Set(true);
        Buttons[2].GetComponent<UIRadioButton>().Set(false);
        Buttons[3].GetComponent<UIRadioButton>().Set(false);
        Buttons[4].GetComponent<UIRadioButton>().Set(false);
    }

    /// <summary>
    /// Buttons[0]'s radio component is cached on the first call. stateAirChip stays 0 in this
    /// class, so every click rebuilds the chip list. SendToGuide is also called through Invoke by
    /// its name.
    /// </summary>
    public void ClickAirChip()
    {
        if (!btn)
        {
            btn = Buttons[0].GetComponent<UIRadioButton>();
        }
        if (btn != null) btn.Set(false);

        HideAll(1);

        if (stateAirChip == 0)
        {
            AirChipInit();
        }

        Game.Instance.ChangeRadioButton(1, Buttons[0], 120);
        Game.Instance.ChangeRadioButton(0, Buttons[1], 120);
        Game.Instance.ChangeRadioButton(1, Buttons[2], 120);
        Game.Instance.ChangeRadioButton(1, Buttons[3], 120);
        Game.Instance.ChangeRadioButton(1, Buttons[4], 120);
        Invoke("SendToGuide", 0.1f);
    }
    private int stateAirChip = 0;
    private UIRadioButton btn;

    private void SendToGuide()
    {
        Game.C2CGuide();
    }

    void AirChipInit()
    {
        ShowChip(Game.AirPlaneMgr.AirChipList);

    }

    /// <summary>
    /// Walks the AirPlaneMake table in row order. For each row whose ChipType matches tag (0
    /// matches all), the owned PBItem with the same id replaces the placeholder. For example, a
    /// chip that is not owned keeps a new PBItem with num 0 and is dropped. The kept chips are
    /// sorted with SortChipTemp before pooled rows are filled.
    /// </summary>
    void ShowChip(List<PBItem> ItemList, int tag = 0)
    {
        SetAllFalse();

        int shownCount = 0;
        List<net_pb.PBItem> ownedChips = new List<net_pb.PBItem>();
        for (int i = 0; i < ExlDataMgr.AirPlaneMake.GetRowCount(); i++)
        {
            ExlRow row = ExlDataMgr.AirPlaneMake.GetRowByIndex(i);
            if (row != null)
            {
                int chiptype = (int)row.GetRowField(ExlField_AirPlaneMake.ChipType);
                int chipid = (int)row.GetRowField(ExlField_AirPlaneMake.ChipID);
                PBItem item = new PBItem();
                item.item_id = chipid;
                if (tag == 0 || tag == (int)row.GetRowField(ExlField_AirPlaneMake.ChipType))
                {
                    foreach (PBItem info in ItemList)
                    {
                        if (info.item_id == chipid)
                        {
                            item = info;
                            break;
                        }
                    }
                    if (item.num > 0)
                    {
                        ownedChips.Add(item);
                    }
                }
            }
        }
        ownedChips.Sort(Game.AirPlaneMgr.SortChipTemp);

        foreach (AirChipItemList i in totalReward)
        {
            if (i != null)
            {
                if (i.gameObject.activeSelf == false)
                {
                    i.gameObject.SetActive(false);
                }
            }
        }

        // Each row is initialised with its AirPlaneMake entry, looked up by the chip's item id.
        foreach (PBItem i in ownedChips)
        {
            AirChipItemList rewardObj = GetFreeRewardObj();
            ExlRow p_row = ExlDataMgr.AirPlaneMake.GetRowById(i.item_id);

            rewardObj.Init(i, p_row, i.item_id);
            shownCount++;
        }

        // Repositions the grid, then the scroll view a frame later, so the scroll bounds match the
        // new row count.
        GameGrids[1].GetComponent<UIGrid>().Reposition();
        if (ChipSV != null)
        {
            ChipSV.RepositionLate();
        }
        SetChipEffect();
    }

    /// <summary>
    /// stateAirMaterial also stays 0 here, so the material list is rebuilt on every click.
    /// </summary>
    void ClickAirMaterial()
    {
        HideAll(2);
        if (stateAirMaterial == 0)
        {
            AirMaterialInit();
        }
        Game.Instance.ChangeRadioButton(1, Buttons[0], 120);
        Game.Instance.ChangeRadioButton(1, Buttons[1], 120);
        Game.Instance.ChangeRadioButton(0, Buttons[2], 120);
        Game.Instance.ChangeRadioButton(1, Buttons[3], 120);
        Game.Instance.ChangeRadioButton(1, Buttons[4], 120);
    }

    private int stateAirMaterial = 0;

    /// <summary>
    /// Uses the type 2 list from ShowAirByType, sorts it by item rank and enables the combine
    /// button only when the list has entries.
    /// </summary>
    void AirMaterialInit()
    {
        List<net_pb.PBItem> materials = Game.AirPlaneMgr.ShowAirByType(2, 0);
        materials.Sort(SortAirMaterialList);
        if (materials.Count <= 0)
        {
            ComBineBnt.isEnabled = false;
            ComBineLab.color = Color.gray;
        }
        else
        {
            ComBineBnt.isEnabled = true;
            ComBineLab.color = new Color(1f, 1f, 1f);
        }
        ShowMaterial(materials);
    }

    /// <summary>
    /// 排序凯旋机材料
    /// </summary>
    public int SortAirMaterialList(PBItem x, PBItem y)
    {
        // Orders by ascending item rank, and equal ranks compare as 0. List.Sort is not stable, so
        // items of equal rank may appear in any order.
        int rankx = ExlField_Item.GetRankById(x.item_id);
        int ranky = ExlField_Item.GetRankById(y.item_id);
        if (rankx > ranky)
        {
            return 1;
        }
        else if (rankx < ranky)
        {
            return -1;
        }
        return 0;
    }

    /// <summary>
    /// The first shown entry fills the detail panel and is kept as the fallback. A later entry
    /// whose id equals the static MateraiID is selected instead. For example, with A, B, C and
    /// MateraiID set to C, the detail panel first shows A and then switches to C. If nothing
    /// matches, A is selected. An empty result clears the labels.
    /// </summary>
    void ShowMaterial(List<PBItem> ItemList)
    {
        SetAirMaterialAllFalse();
        CheckItemIs = ItemList;

        int shownCount = 0;
        bool selectId = false;
        AirMaterialList airMater = null;
        if (ItemList == null) return;
        foreach (PBItem i in ItemList)
        {
            ExlRow row = ExlDataMgr.Material.GetRowById(i.item_id);
            if (row == null)
                continue;
            AirMaterialList material = GetMaterialList();
            material.Init(i, row);
            if (shownCount == 0)
            {
                ShowMaterial(row, i);
                airMater = material;
            }
            else
            {
                if (i.item_id == AirMaterialList.MateraiID)
                {
                    material.RadioButton.Set(true);
                    material.RadionBtn();
                    selectId = true;
                }
                else
                {
                    material.RadioButton.Set(false);
                }
            }
            material.name = "Index" + string.Format("{0:d3}", shownCount);
            shownCount++;
        }
        if (shownCount == 0)
        {
            SetEmpty();
        }
        GameGrids[2].GetComponent<UIGrid>().Reposition();
        if (MaterialSV != null)
        {
            MaterialSV.RepositionLate();
        }
        if (!selectId && airMater != null)
        {
            airMater.RadioButton.Set(true);
            airMater.RadionBtn();
        }
    }

    /// <summary>
    /// Config row 55 gives a building type in arg3 and a required level in arg4, and int.Parse
    /// throws if either is not numeric. When the level is high enough, the info window opens with
    /// the material that ShowMaterial stored. Otherwise message -11008 is pushed with both values.
    /// </summary>
    public void CombineClick()
    {
        int BuindId = int.Parse(ExlField_GameConfig.GetArg3(55));
        int NeedLevel = int.Parse(ExlField_GameConfig.GetArg4(55));
        if (Game.CityMgr.BuildLevel((BuildingType)BuindId) >= NeedLevel)
        {
            ComponentBase uiBase = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Factory/AirMaterialInfo");
            if (uiBase == null)
            {
                return;
            }
            ((AirMaterialInfo)uiBase).Init(this, MaterialRow, airmatid, airmatnum);
        }
        else
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-11008, false, new object[] { BuindId, NeedLevel });
        }
    }

    /// <summary>
    /// These fields hold the material picked last through ShowMaterial(ExlRow, PBItem);
    /// CombineClick reads them.
    /// </summary>
    int MaterialID;
    ExlRow MaterialRow;
    int airmatid;
    int airmatnum;
    int materiLevel;
    /// <summary>
    /// The name label is a fixed prefix text followed by the translated material name. A GetWay
    /// value of "0" hides the pathways label; any other value is translated and shown.
    /// </summary>
    public void ShowMaterial(ExlRow AirMat_Row, PBItem airitem)
    {
        this.MaterialRow = AirMat_Row;
        airmatid = airitem.item_id;
        airmatnum = airitem.num;
        SetComBineBtnState(airmatnum);
        MaterialID = (int)AirMat_Row.GetRowField(ExlField_Material.ID);
        AirMaterialName.text = string.Format("{0}{1}", ExlDataMgr.GetText(2000021), ExlDataMgr.GetTranslation(AirMat_Row.GetRowField(ExlField_Material.Name).ToString()));
        string getWay = AirMat_Row.GetRowField(ExlField_Material.GetWay).ToString();

        if (getWay == "0")
        {
            pathways.gameObject.SetActive(false);
        }
        else
        {
            pathways.gameObject.SetActive(true);

            pathways.text = ExlDataMgr.GetTranslation(getWay);
        }
    }

    /// <summary>
    /// Returns an empty string for a null row; otherwise returns the translated GetWay text.
    /// </summary>
    public static string GetPathWays(ExlRow line)
    {
        if (line == null) return string.Empty;
        string getWay = line.GetRowField(ExlField_Material.GetWay).ToString();
        return ExlDataMgr.GetTranslation(getWay);
    }

    /// <summary>
    /// Same as GetPathWays, but reads the GetWay_2 field.
    /// </summary>
    public static string GetPathWays_2(ExlRow line)
    {
        if (line == null) return string.Empty;
        string getWay = line.GetRowField(ExlField_Material.GetWay_2).ToString();
        return ExlDataMgr.GetTranslation(getWay);
    }

    /// <summary>
    /// Appends one line for every comma-separated entry equal to needNum, so "2,5,5" with needNum 5
    /// and type 1 gives two lines. Types other than 1 to 4 add nothing, and int.Parse throws on a
    /// non-numeric entry.
    /// </summary>
    static string GetPathWays2(string nums, int needNum, int type)
    {
        string getWay = string.Empty;
        string[] arraynum = nums.Split(new char[]
        { ',' });
        for (int j = 0; j < arraynum.Length; j++)
        {
            if (int.Parse(arraynum[j]) == needNum)
            {
                switch (type)
                {
                    case 1:
                        getWay += ExlDataMgr.GetText(3283) + needNum + "\n";
                        break;
                    case 2:
                        getWay += ExlDataMgr.GetText(3284) + needNum + "\n";
                        break;
                    case 3:
                        getWay += ExlDataMgr.GetText(3285) + needNum + "\n";
                        break;
                    case 4:
                        getWay += ExlDataMgr.GetText(3286) + needNum + "\n";
                        break;
                }
            }
        }
        return getWay;
    }

    /// <summary>
    /// Caches the material level. It only ever enables the button, so a count of 0 leaves the state
    /// that AirMaterialInit chose.
    /// </summary>
    void SetComBineBtnState(int num)
    {
        materiLevel = (int)MaterialRow.GetRowField(ExlField_Material.MaterialLevel);
        if (num >= 1)
        {
            ComBineBnt.isEnabled = true;
            ComBineLab.color = new Color(1f, 1f, 1f);
        }
    }
    #region 促销数据
    /// <summary>
    /// Created by ClickAirShop the first time a promotion exists, and then only shown or hidden.
    /// </summary>
    StoreAir PromotionAir = null;
    #endregion
    /// <summary>
    /// Shown by Init when the player owns at least one chip.
    /// </summary>
    public UISprite TipRead;
    /// <summary>
    /// A promotion change rebuilds the shop only while the shop tab (TagIn 3) is open.
    /// </summary>
    void RefreshSaleItem(int saleid)
    {
        if (TagIn != 3) return;
        ClickAirShop();
    }
    /// <summary>
    /// The banner and the panel anchor are updated before HideAll(3) switches the content.
    /// Buttons[4] is marked as the shop tab.
    /// </summary>
    void ClickAirShop()
    {
        ExlRow row = Game.StoreMgr.GetPromotionLine(4);
        if (row != null)
        {
            if (PromotionAir == null)
            {
                PromotionAir = StoreAir.AddStoreAir(GameGrids[3].transform.parent.parent.gameObject, 170);
            }
            else
            {
                PromotionAir.gameObject.SetActive(true);
            }
            AirsPanel.topAnchor.absolute = -510;
            PromotionAir.InitStoreAir(row);
        }
        else
        {
            if (PromotionAir != null)
            {
                PromotionAir.gameObject.SetActive(false);
                AirsPanel.topAnchor.absolute = -290;
            }
        }
        HideAll(3);
        if (stateAirShop == 0)
        {
            AirShopInit();
        }
        Game.Instance.ChangeRadioButton(1, Buttons[0], 120);
        Game.Instance.ChangeRadioButton(1, Buttons[1], 120);
        Game.Instance.ChangeRadioButton(1, Buttons[2], 120);
        Game.Instance.ChangeRadioButton(1, Buttons[3], 120);
        Game.Instance.ChangeRadioButton(0, Buttons[4], 120);
    }

    private int stateAirShop = 0;

    void AirShopInit()
    {
        ShowShop();
    }

    /// <summary>
    /// The chip pool is hidden along with the shop pool. Shop rows are listed in this order:
    /// limited-time items, then permanent items, then activity items. Each group is sorted on its
    /// own, so ranks are ordered only within a group. Row names run qualityKT100, qualityKT101 and
    /// so on.
    /// </summary>
    void ShowShop(int tag = 0)
    {

        SetAllFalse();

        int shownCount = 0;
        SetShopAllFalse();
        List<net_pb.PBItem> shopItems = GetShopList(false, tag);

        shopItems.AddRange(GetShopList(true, tag));

        shopItems.AddRange(GetActivityShopList());


        List<net_pb.PBItem> allplanes = Game.AirPlaneMgr.GetAllPlanes();

        int nameIndex = 100;
        foreach (PBItem i in shopItems)
        {
            AirChipItemBigList shopList = GetShoplist();
            shopList.gameObject.name = "qualityKT" + nameIndex;
            nameIndex++;

            ExlRow p_row = ExlDataMgr.AirPlaneMake.GetRowById(i.item_id);
            shopList.InitAirChipItemBig(i, p_row, i.item_id);

            shopList.SetShowState(allplanes);

            shownCount++;
        }

        GameGrids[3].GetComponent<UIGrid>().Reposition();
        if (ShopSV != null)
        {
            ShopSV.RepositionLate();
        }
    }

    /// <summary>
    /// Keeps rows with IfShow 1 that match tag and whose item has IFSell 1. A SellTime of "-1" puts
    /// the item only in the permanent list. Any other SellTime puts it only in the limited list,
    /// and only while the end time is still ahead: end 1000 and now 900 give 100 &gt; 0, so it is
    /// included.
    /// </summary>
    List<PBItem> GetShopList(bool isForever, int tag = 0)
    {
        List<PBItem> shopItems = new List<PBItem>();
        for (int i = 0; i < ExlDataMgr.AirPlaneMake.GetRowCount(); i++)
        {
            ExlRow row = ExlDataMgr.AirPlaneMake.GetRowByIndex(i);
            if (row == null) continue;
            if ((int)row.GetRowField(ExlField_AirPlaneMake.IfShow) != 1) continue;

            int chiptype = (int)row.GetRowField(ExlField_AirPlaneMake.ChipType);
            int chipid = (int)row.GetRowField(ExlField_AirPlaneMake.ChipID);
            PBItem item = new PBItem();
            item.item_id = chipid;
            if (tag == 0 || tag == (int)row.GetRowField(ExlField_AirPlaneMake.ChipType))
            {
                ExlRow rowItem = ExlDataMgr.Item.GetRowById(item.item_id);
                bool canBuy = false;
                if ((int)rowItem.GetRowField(ExlField_Item.IFSell) == 1)//可以购买
                {
                    if (rowItem.GetRowField(ExlField_Item.SellTime).ToString() == "-1")//限时永久销售
                    {
                        if (isForever)
                        {
                            canBuy = true;
                        }
                    }
                    else//限时销售时间不是-1
                    {
                        double endtimeF = double.Parse(PayAcvitityList.endDateSeconds(rowItem.GetRowField(ExlField_Item.SellTime).ToString()));
                        double xtimeF = double.Parse(PayAcvitityList.xDateSeconds());//当前时间

                        if(endtimeF - xtimeF > 0 && !isForever)
                        {
                            canBuy = true;
                        }
                    }
                }
                
                if (canBuy)
                {//可以购买并且在限时销售时间
                    shopItems.Add(item);
                }
            }
        }

        shopItems.Sort(SortShopTemp);
        return shopItems;
    }

    /// <summary>
    /// Applies no tag filter; it keeps visible rows whose item has IFSell different from 1.
    /// </summary>
    List<PBItem> GetActivityShopList()
    {
        List<PBItem> activityItems = new List<PBItem>();
        for (int i = 0; i < ExlDataMgr.AirPlaneMake.GetRowCount(); i++)
        {
            ExlRow row = ExlDataMgr.AirPlaneMake.GetRowByIndex(i);
            if (row == null) continue;
            if ((int)row.GetRowField(ExlField_AirPlaneMake.IfShow) != 1) continue;

            int chiptype = (int)row.GetRowField(ExlField_AirPlaneMake.ChipType);
            int chipid = (int)row.GetRowField(ExlField_AirPlaneMake.ChipID);
            PBItem item = new PBItem();
            item.item_id = chipid;

            ExlRow rowItem = ExlDataMgr.Item.GetRowById(item.item_id);
            if ((int)rowItem.GetRowField(ExlField_Item.IFSell) != 1)//对目前配置来说，如果是不能购买的，就是活动产物，如果之后配置变了这里要跟着改
            {
                activityItems.Add(item);
            }
        }
        activityItems.Sort(SortShopTemp);
        return activityItems;
    }

    /// <summary>
    /// Same ascending-rank comparison as SortAirMaterialList.
    /// </summary>
    public int SortShopTemp(PBItem x, PBItem y)
    {
        int rankx = ExlField_Item.GetRankById(x.item_id);
        int ranky = ExlField_Item.GetRankById(y.item_id);
        if (rankx > ranky)
        {
            return 1;
        }
        else if (rankx < ranky)
        {
            return -1;
        }
        return 0;
    }

    /// <summary>
    /// The upgrade list is built only on the first visit after OnEnable, because stateup is reset
    /// to 0 there and set to 1 here. Buttons[3] is marked as the upgrade tab.
    /// </summary>
    void ClickUpgrade()
    {

        HideAll(4);
        if (stateup == 0)
        {
            UpgradeByAir();
        }
        Game.Instance.ChangeRadioButton(1, Buttons[0], 120);
        Game.Instance.ChangeRadioButton(1, Buttons[1], 120);
        Game.Instance.ChangeRadioButton(1, Buttons[2], 120);
        Game.Instance.ChangeRadioButton(0, Buttons[3], 120);
        Game.Instance.ChangeRadioButton(1, Buttons[4], 120);
        stateup = 1;
        Game.C2CGuide();
        // 隐藏2个额外的特效
        WorldUIMain.Instance.HideForUpAirFactury();
        WorldUIMain.Instance.OpenSecondWeakGuide();
    }
    int stateup = 0;

    BuildingUpItemList upList;

    /// <summary>
    /// Depends on cityprefab, which OnEnable loads, and on info, which Init stores; the list object
    /// is created once and re-initialised on later calls.
    /// </summary>
    void UpgradeByAir()
    {
        if (upList == null)
        {
            GameObject item = NGUITools.AddChild(GameObjs[4], cityprefab);
            upList = item.GetComponent<BuildingUpItemList>();
        }

        upList.Init(info, BuildingCreateOrUpgradeState.EUpgrade);
    }

    /// <summary>
    /// TagIn must be set before InitGetPlane, which reads it. The timer bar is forced visible
    /// during a queue except on tab 4, and forced hidden on tabs 2 and 4. Bars are cleared unless a
    /// queue is running with an opt of 0 or less; the switch then re-shows the tab's own bar.
    /// Example: index 1, no queue, opt 0 shows BottomObjs[1].
    /// </summary>
    void HideAll(int index = 0)
    {
        if (index != 4)
        {
            if (isQueueTime)
            {
                TimeBottomObj.SetActive(true);
            }
        }
        if (index == 4 || index == 2)
        {
            TimeBottomObj.SetActive(false);
        }
        TagIn = index;
        InitGetPlane();
        BottomObjs[2].SetActive(false);
        for (int i = 0; i < BottomObjs.Length; i++)
        {
            if (!isQueueTime || Game.Instance.ClientRoleInfo.planeInfo.opt > 0)
            {
                BottomObjs[i].SetActive(false);
            }
        }

        for (int i = 0; i < GameObjs.Length; i++)
        {
            if (i == index)
            {
                GameObjs[i].SetActive(true);
            }
            else
            {
                GameObjs[i].SetActive(false);
            }
        }
        switch (index)
        {
            case 0:
                if (!isQueueTime && Game.Instance.ClientRoleInfo.planeInfo.opt == 0)
                {
                    BottomObjs[0].SetActive(true);
                }
                break;
            case 1:
                if (!isQueueTime && Game.Instance.ClientRoleInfo.planeInfo.opt == 0)
                {
                    BottomObjs[1].SetActive(true);
                }
                break;
            case 2:

                // The material tab's bar is shown regardless of queue state or opt.
                BottomObjs[2].SetActive(true);
                break;
            case 3:
                if (!isQueueTime && Game.Instance.ClientRoleInfo.planeInfo.opt == 0)
                {
                    BottomObjs[3].SetActive(true);
                }
                else if (Game.Instance.ClientRoleInfo.planeInfo.opt != 0)
                {
                    // On the shop tab, a non-zero opt shows the get-plane object in place of the
                    // bar.
                    GetPlaneObj.SetActive(true);
                }
                break;
            case 4:


                break;
        }
    }

    /// <summary>
    /// Plays the effect only on material rows that are currently shown; hidden pooled rows are
    /// skipped.
    /// </summary>
    public void PlayEffect()
    {
        foreach (AirMaterialList i in materialTotal)
        {
            if (i != null)
            {
                if (i.gameObject.activeSelf)
                {
                    i.ShowEffect();
                }
            }
        }
    }
    /// <summary>
    /// 自己制造的飞机
    /// </summary>
    public void ClickGetPlane()
    {
        // Sends the get-plane request, then closes all panels.
        GameSendMsg.C2SGetPlane();
        WorldUIMain.Instance.CloseAllUIPanel();
    }

    public void CloseAllUIPanel()
    {
        WorldUIMain.Instance.CloseAllUIPanel();
    }

    /// <summary>
    /// Highlights the active chip row whose id matches the chip in the plane-making queue, unless
    /// that id equals cancelChipItem, which OnEnable resets to 0.
    /// </summary>
    public void SetChipEffect()
    {
        int queueTimeUpChip = QueueTimeUI.ChipIdOfQueueTimeMakePlane();
        foreach (AirChipItemList i in totalReward)
        {
            if (i != null)
            {
                if (i.gameObject.activeSelf)
                {
                    if (i.ItemId == queueTimeUpChip && cancelChipItem != i.ItemId)
                    {
                        i.SpecialEffect.SetActive(true);
                    }
                    else
                    {
                        i.SpecialEffect.SetActive(false);
                    }
                }
            }
        }
    }

    public int cancelChipItem;

    /// <summary>
    /// Returns true when no planes are owned or the chip has no AirPlaneMake row. Otherwise it
    /// returns false only if an owned plane's id equals the row's MakePlaneID; for example, with
    /// MakePlaneID 7 and an owned plane 7 the result is false.
    /// </summary>
    public bool CheckCanBeMade(PBItem itemId)
    {
        List<PBItem> planeLists = null;
        planeLists = Game.AirPlaneMgr.ShowAirByType(0, 0);
        if (planeLists == null || planeLists.Count <= 0)
        {
            return true;
        }

        ExlRow p_row = ExlDataMgr.AirPlaneMake.GetRowById(itemId.item_id);
        if (p_row != null)
        {
            int planeId_make = int.Parse(p_row.GetRowField(ExlField_AirPlaneMake.MakePlaneID).ToString());
            for (int i = 0; i < planeLists.Count; i++)
            {
                if (planeId_make == planeLists[i].plane.plane_id)
                {
                    return false;
                }
            }
            return true;
        }
        return true;
    }

    public int AirCombleId = 0;

    /// <summary>
    /// Opens the shared item window and initialises it with the value 40; nothing happens if the
    /// window fails to open.
    /// </summary>
    public void BuyItems()
    {
        ComponentBase uiBase = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Items/ItemCommon");
        if (uiBase == null)
        {
            return;
        }
        ((ItemCommon)uiBase).InitItemCommon(40);
    }

}
