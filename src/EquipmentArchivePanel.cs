/*
 * Lists equipment for an archive screen under six category tabs. On the first tab click,
 * GetAllEuipment reads the equipment table once into six id lists and SortAllEquipments orders
 * each by rank. Every click hides the pooled rows, reactivates or creates enough of them and
 * repositions the table and scroll view. It then initialises each row with its id and the highest
 * owned id in its group. The tab handlers differ only in which button is marked and which list is
 * shown, and OnEnable always returns to the first tab.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EquipmentArchivePanel : ComponentBase
{
    /// <summary>
    /// Highest owned id from the last GetHaveItemId call; reset to 0 on every tab click and lookup.
    /// </summary>
    int HaveItemId = 0;
    GameObject ItemListPrefab = null;
    public GameObject ItemParents;//父容器
    public UIScrollView InfoListParentScro;
    UITable ItemParent_Tab;
    public GameObject[] Buttons;

    /// <summary>
    /// Set to the latest instance in Awake and read only through the private static instance
    /// property.
    /// </summary>
    private static EquipmentArchivePanel _instance = null;
    bool isJump = false;
    [HideInInspector]
    public List<EquipmentItem> EquipmentList = new List<EquipmentItem>();

    /// <summary>
    /// One id list per category. GetAllEuipment fills them once, guarded by isEquipLoaded, and
    /// SortAllEquipments then sorts them.
    /// </summary>
    List<int> Equip_GuidedList = new List<int>();//制导武器
    List<int> Equip_PhalanxList = new List<int>();//方阵武器
    List<int> Equip_FishList = new List<int>();//鱼雷武器
    List<int> Equip_EjectorList = new List<int>();//电磁武器
    List<int> Equip_FacilityList = new List<int>();//设施
    List<int> Equip_RadarList = new List<int>();//雷达
    bool isEquipLoaded = false;
    public DropDownPanel mDropDownPanel;
    static EquipmentArchivePanel instance
    {
        get
        {
            return _instance;
        }
    }

    void Awake()
    {
        _instance = this;
        // Prefab that InitAllEquipment instantiates when the pool has no free row.
        ItemListPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Equipment/EquipmentItem",false);
        ItemParent_Tab = ItemParents.GetComponent<UITable>();

    }

    void OnEnable()
    {
        // Marks only button 0 before loading the guided list, so each reopening starts on that
        // tab.
        ResetButtonState();
        GuidedBtnClick();
    }
    void OnDestroy()
    {

    }

    public void GetRoleCVEquips(net_pb.S2CRoleCVEquips info)
    {
        // Replies while inactive do not close the loading overlay.
        if (!this.gameObject.activeSelf)
        {
            return;
        }
        LittleLoading.Close();
    }

    public void OnDragFinished()
    {
        InfoListParentScro.RepositionLate();
    }


    public void GuidedBtnClick()
    {
        // The chosen tab gets 0 and the other five get 1. Buttons needs six entries in the order
        // guided, phalanx, fish, ejector, facility, radar.
        Singleton<Game>.Instance.ChangeRadioButton(0, Buttons[0], 120);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[1], 120);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[2], 120);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[3], 120);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[4], 120);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[5], 120);
        BtnClick(Equip_GuidedList, EquipmentOfType.Guided);
    }

    private void BtnClick(List<int> equipList, EquipmentOfType type)
    {
        HaveItemId = 0;
        // An open dropdown is closed, and every row's radio button is cleared, before rows are
        // rehidden.
        if (mDropDownPanel.gameObject.activeSelf)
        {
            CloseAllItem();
        }
        CloseAllItemRadioButton();

        // GetAllEuipment fills all six lists in one pass, so the table is read only once.
        if (!isEquipLoaded)
        {
            isEquipLoaded = true;
            GetAllEuipment();
            SortAllEquipments();
        }
        // With no null pool entries, HideAll followed by InitAllEquipment leaves exactly the first
        // equipList.Count rows active, which the indexing below relies on.
        HideAll();
        InitAllEquipment(equipList);
        ItemParent_Tab.Reposition();
        InfoListParentScro.RepositionLate();
        for (int i = 0; i < equipList.Count; i++)
        {
            int itemid = GetHaveItemId(equipList[i]);
            // Each row gets its id, the whole pool, the shared dropdown and the table's parent
            // object. It also gets the highest owned id of its group, which is 0 when none is
            // owned.
            EquipmentList[i].InitArchive(equipList[i], EquipmentList, mDropDownPanel, ItemParents.transform.parent.gameObject, itemid);
        }
     
    }

    bool isHave = false;
    /// <summary>
    /// Groups ids by itemid / 10, so ids differing only in the last digit match. For 3015 the group
    /// is 301, and owning 3012 and 3014 returns 3014. The item and aircraft equipment lists are
    /// both searched.
    /// </summary>
    private int GetHaveItemId(int itemid)
    {
        HaveItemId = 0;
        isHave = false;
        int typeid = itemid / 10;
        for (int i = 0; i < Game.CVMgr.RoleItemCVEquipList.Count; i++)
        {
            if (Game.CVMgr.RoleItemCVEquipList[i] != null && Game.CVMgr.RoleItemCVEquipList[i].itemId / 10 == typeid)
            {
                isHave = true;
                if (Game.CVMgr.RoleItemCVEquipList[i].itemId > HaveItemId)
                {
                    HaveItemId = Game.CVMgr.RoleItemCVEquipList[i].itemId;
                }
            }
        }

        for (int i = 0; i < Game.CVMgr.RoleAircraftCVEquipList.Count; i++)
        {
            if (Game.CVMgr.RoleAircraftCVEquipList[i] != null && Game.CVMgr.RoleAircraftCVEquipList[i].itemId / 10 == typeid)
            {
                isHave = false;
                if (Game.CVMgr.RoleAircraftCVEquipList[i].itemId > HaveItemId)
                {
                    HaveItemId = Game.CVMgr.RoleAircraftCVEquipList[i].itemId;
                }
            }
        }
        return HaveItemId;
    }

    void HideAll()
    {
        if (EquipmentList.Count > 0)
        {
            for (int i = 0; i < EquipmentList.Count; i++)
            {
                if (EquipmentList[i].gameObject.activeSelf)
                {
                    EquipmentList[i].gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// For each id, re-enables the first inactive pooled row. When none is free, it instantiates
    /// the prefab under ItemParents and appends it, so the pool only grows.
    /// </summary>
    public void InitAllEquipment(List<int> info)
    {
        for (int i = 0; i < info.Count; i++)
        {
            isJump = true;
            for (int j = 0; j < EquipmentList.Count; j++)
            {
                if (EquipmentList[j] != null && !EquipmentList[j].gameObject.activeSelf)
                {
                    EquipmentList[j].gameObject.SetActive(true);
                    isJump = false;
                    break;
                }
            }

            if (isJump)
            {
                GameObject ob = NGUITools.AddChild(ItemParents, ItemListPrefab);
                EquipmentItem item = ob.GetComponent<EquipmentItem>();
                EquipmentList.Add(item);
            }
        }
    }

    /// <summary>
    /// Turns button 0 on and the rest off through their radio components, without calling
    /// ChangeRadioButton.
    /// </summary>
    private void ResetButtonState()
    {
        for (int i = 0; i < Buttons.Length; i++)
        {
            if (i == 0)
            {
                Buttons[i].GetComponent<UIRadioButton>().Set(true);
            }
            else
            {
                Buttons[i].GetComponent<UIRadioButton>().Set(false);
            }
        }
    }
    public void PhalanxBtnClick()
    {
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[0], 120);
        Singleton<Game>.Instance.ChangeRadioButton(0, Buttons[1], 120);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[2], 120);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[3], 120);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[4], 120);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[5], 120);
        BtnClick(Equip_PhalanxList, EquipmentOfType.Phalanx);
    }

    public void FishBtnClick()
    {
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[0], 120);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[1], 120);
        Singleton<Game>.Instance.ChangeRadioButton(0, Buttons[2], 120);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[3], 120);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[4], 120);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[5], 120);
        BtnClick(Equip_FishList, EquipmentOfType.Fish);
    }

    public void EjectorBtn()
    {
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[0], 120);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[1], 120);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[2], 120);
        Singleton<Game>.Instance.ChangeRadioButton(0, Buttons[3], 120);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[4], 120);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[5], 120);
        BtnClick(Equip_EjectorList, EquipmentOfType.Ejector);
    }

    public void FacilityBtn()
    {
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[0], 120);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[1], 120);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[2], 120);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[3], 120);
        Singleton<Game>.Instance.ChangeRadioButton(0, Buttons[4], 120);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[5], 120);
        BtnClick(Equip_FacilityList, EquipmentOfType.Facility);
    }

    public void RadarBtn()
    {
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[0], 120);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[1], 120);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[2], 120);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[3], 120);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[4], 120);
        Singleton<Game>.Instance.ChangeRadioButton(0, Buttons[5], 120);
        BtnClick(Equip_RadarList, EquipmentOfType.Radar);
    }

    public void GetAllEuipment()
    {
        int maxItmeLevel = 0;
        // Walks rows from last to first and keeps only the first row seen in each run of
        // consecutive rows sharing itemID / 10. Rows 3011, 3012, 3013 in table order yield only
        // 3013. GetIfShow is checked on that row alone.
        for (int i = ExlDataMgr.CVEquipment.GetRowCount() - 1; i >= 0; i--)
        {
            ExlRow r = ExlDataMgr.CVEquipment.GetRowByIndex(i);
            if (r != null)
            {
                int itemID = (int)r.GetRowField(ExlField_CVEquipment.ItemId);
                if (maxItmeLevel != itemID / 10)
                {
                    maxItmeLevel = itemID / 10;
                    bool isshow = ExlField_CVEquipment.GetIfShow(itemID);
                    if (isshow)
                    {
                        // Position 1 feeds guided, 2 facility, 3 fish, 4 ejector, 5 phalanx and 6
                        // radar; any other position is dropped.
                        switch ((int)r.GetRowField(ExlField_CVEquipment.EquipmentPosition))
                        {
                            case 1:
                                Equip_GuidedList.Add(itemID);
                                break;
                            case 2:
                                Equip_FacilityList.Add(itemID);
                                break;
                            case 3:
                                Equip_FishList.Add(itemID);
                                break;
                            case 4:
                                Equip_EjectorList.Add(itemID);
                                break;
                            case 5:
                                Equip_PhalanxList.Add(itemID);
                                break;
                            case 6:
                                Equip_RadarList.Add(itemID);
                                break;
                        }
                    }

                }

            }
        }
    }

    /// <summary>
    /// Re-sorts only the list for the given type, using the same comparison as SortAllEquipments.
    /// </summary>
    public void SortAllEquip(EquipmentOfType type)
    {
        switch (type)
        {
            case EquipmentOfType.Guided:
                Equip_GuidedList.Sort(SortEquipList);
                break;
            case EquipmentOfType.Phalanx:
                Equip_PhalanxList.Sort(SortEquipList);
                break;
            case EquipmentOfType.Fish:
                Equip_FishList.Sort(SortEquipList);
                break;
            case EquipmentOfType.Ejector:
                Equip_EjectorList.Sort(SortEquipList);
                break;
            case EquipmentOfType.Facility:
                Equip_FacilityList.Sort(SortEquipList);
                break;
            case EquipmentOfType.Radar:
                Equip_RadarList.Sort(SortEquipList);
                break;
        }
    }
    public void SortAllEquipments()
    {
        Equip_GuidedList.Sort(SortEquipList);
        Equip_PhalanxList.Sort(SortEquipList);
        Equip_FishList.Sort(SortEquipList);
        Equip_EjectorList.Sort(SortEquipList);
        Equip_FacilityList.Sort(SortEquipList);
        Equip_RadarList.Sort(SortEquipList);
    }
    /// <summary>
    /// Orders by rank descending, so higher ranks come first. Equal ranks return 0, and since
    /// List.Sort is not stable their relative order may change.
    /// </summary>
    public int SortEquipList(int x, int y)
    {
        int qualityX = ExlField_CVEquipment.GetRankById(x);
        int qualityY = ExlField_CVEquipment.GetRankById(y);
        if (qualityX > qualityY)
        {
            return -1;
        }
        else if (qualityX < qualityY)
        {
            return 1;
        }
        return 0;
    }

    /// <summary>
    /// Hides the dropdown reference of every active row, then the shared dropdown panel.
    /// </summary>
    public void CloseAllItem()
    {
        for (int i = 0; i < EquipmentList.Count; i++)
        {
            if (EquipmentList[i] != null && EquipmentList[i].gameObject.activeSelf)
            {
                EquipmentList[i].DropDownRefer.gameObject.SetActive(false);
            }
        }
        if (mDropDownPanel.gameObject.activeSelf)
        {

            mDropDownPanel.gameObject.SetActive(false);
        }
    }
    public void CloseAllItemRadioButton()
    {
        for (int i = 0; i < EquipmentList.Count; i++)
        {
            // Every pool entry must be non-null, since none is checked here.
            EquipmentList[i].SetRadioButton(false);
        }
    }



    public void OnClickCloseBtn()
    {
        // Closes through WorldUIMain.CloseUIWindow with index 0, not CloseWindowsBase as the
        // upgrade panel does.
        WorldUIMain.Instance.CloseUIWindow(0);
    }
}
