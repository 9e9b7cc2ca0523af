/*
 * Shows the carrier equipment of one category in a scrolling grid of six items per row, with six
 * category tabs that each have a red dot. InitAllEquip filters Game.CVMgr.RoleItemCVEquipList by
 * place into Children, keyed 0..n-1, and sizes the wrap content by row count. UIWrapContentHelper
 * then calls UpdateItem for each row it renders, binding the items that start at row * 6. Each
 * Select*Page method switches the tab and rebuilds the list; if that tab's dot is lit, it also
 * clears the dot locally, in the manager and through C2SCVEquipTouch. onEquipUPQCEvent plays an
 * effect for the reported item, and onUpdateCVEquipEvent rebuilds the current category but is only
 * subscribed while the panel is enabled.
 */
using System;
using System.Collections.Generic;
using net_pb;
using UnityEngine;

public class ACEquipmentPanel : ComponentBase
{
    private GameObject ItemListPrefab;
    public GameObject ItemParents;
    private UITable ItemParent_Tab;
    public Transform Root;
    public UIScrollView InfoListParentScro;
    /// <summary>
    /// Item id from the last onEquipUPQCEvent received while this object was active; AnimationPlay
    /// replays the effect for it.
    /// </summary>
    private int NextId;
    /// <summary>
    /// Index into Children of the item shown in the detail view, moved one step by LeftClick and
    /// RightClick.
    /// </summary>
    private int curIndex;
    /// <summary>
    /// Item id recorded by an item's selection callback; 0 means nothing is selected, which
    /// SetDressState treats as clearing every dress state.
    /// </summary>
    private int curItemID;
    private UIWrapContent wrapcontent;
    private UIWrapContentHelper WrapContentHelper;
    /// <summary>
    /// Number of grid rows, the ceiling of Children.Count / RowLength, passed to the wrap helper.
    /// </summary>
    private int RowCount;
    public GameObject ListTable;
    private GameObject ItemListPrefabGroup;
    public UILabel NoneEquipLab;
    [HideInInspector]
    public List<EquipmentItem_Adjust_Upgrade> EquipmentList = new List<EquipmentItem_Adjust_Upgrade>();
    private bool IsCreat = true;
    /// <summary>
    /// Equipment of the current category keyed by consecutive positions 0..n-1, so UpdateItem,
    /// LeftClick and RightClick can index it like a list.
    /// </summary>
    private Dictionary<int, PBRoleItemCVEquip> Children = new Dictionary<int, PBRoleItemCVEquip>();
    private ButtonMakeState buttonMakeState = ButtonMakeState.Upgrade;
    /// <summary>
    /// Items per grid row; both UpdateItem's slot math and the RowCount formula depend on it.
    /// </summary>
    private int RowLength = 6;
    //红点
    private bool isFirstRedJudge = false;
    public UIRadioButton GuidedBtn;
    public UIRadioButton PowerFacilityBtn;
    public UIRadioButton FishBtn;
    public UIRadioButton AirNavigationRadarBtn;
    public UIRadioButton PhalanxBtn;
    public UIRadioButton SearchRadarBtn;

    public GameObject GuidedRed;
    public GameObject PowerFacilityRed;
    public GameObject FishRed;
    public GameObject AirNavigationRadarRed;
    public GameObject PhalanxRed;
    public GameObject SearchRadarRed;

    /// <summary>
    /// onEquipUPQCEvent is bound for the object's whole lifetime and removed in OnDestroy. The wrap
    /// helper's render event is bound once here and sends each row refresh to UpdateItem.
    /// </summary>
    void Awake()
    {
        ItemListPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Equipment/EquipmentItem_Adjust_Upgrade");
        ItemListPrefabGroup = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Equipment/ItemListPrefabGroup");
        ItemParent_Tab = ItemParents.GetComponent<UITable>();
        Game.Instance.onEquipUPQCEvent += UpdateEquipment;
        // The wrap content is looked up on ListTable only if no reference is already held.
        if (wrapcontent == null)
        {
            wrapcontent = ListTable.GetComponent<UIWrapContent>();
        }

        WrapContentHelper = UIWrapContentHelper.Create(wrapcontent);
        WrapContentHelper.OnRenderEvent += UpdateItem;

        CVBaseUI.Instane.SetEquipInfo(this);
        InfoListParentScro.gameObject.GetComponent<UIPanel>().SetAnchor(CVBaseUI.Instane.gameObject);
    }
    void OnDestroy()
    {
        Game.Instance.onEquipUPQCEvent -= UpdateEquipment;
    }

    /// <summary>
    /// Pairs with OnEnable so that list rebuilds from onUpdateCVEquipEvent only happen while the
    /// panel is enabled; the scroll is also reset before the panel is hidden.
    /// </summary>
    void OnDisable()
    {
        WrapContentHelper.ResetScroll();
        Game.Instance.onUpdateCVEquipEvent -= UpdateCVEquip;
    }

    void OnEnable()
    {
        isFirstRedJudge = true;
        Game.Instance.onUpdateCVEquipEvent += UpdateCVEquip;
    }
    private EquipmentOfType equipmentOfType = EquipmentOfType.Guided;
    /// <summary>
    /// Rebuilds the grid for one category and stores it, so UpdateCVEquip can rebuild the same
    /// category later.
    /// </summary>
    public void InitAllEquip(EquipmentOfType type = EquipmentOfType.Guided)
    {
        equipmentOfType = type;
        GetAllEquipmentInfoList(type);
        for (int i = 0; i < ListTable.transform.childCount; i++)
        {
            ListTable.transform.GetChild(i).gameObject.SetActive(false);
        }
        // With no matching items, only the empty-state label is shown. Returning here also skips
        // the first-time red-dot pass.
        if (Children.Count == 0)
        {
            NoneEquipLab.gameObject.SetActive(true);
            NoneEquipLab.text = ExlDataMgr.GetTranslation("{1712703}");
            return;
        }
        else
        {
            NoneEquipLab.gameObject.SetActive(false);
        }

        // Takes eight row groups from the pool, creating new ones under ItemParents when none are
        // free, and spaces them 100 units apart; the fourth lands at y = -300.
        for (int i = 0; i < 8; i++)
        {
            GetFreeList().transform.localPosition = new Vector3(0, -100f * i, 0);
        }
        for (int i = 0; i < ListTable.transform.childCount; i++)
        {
            ListTable.transform.GetChild(i).gameObject.SetActive(false);
        }
        WrapContentHelper.ResetScroll();
        // Ceiling division. For 13 items, 13 / 6 is 2 with remainder 1, giving 3 rows; 12 items
        // give exactly 2 rows.
        RowCount = Children.Count % RowLength == 0 ? Children.Count / RowLength : Children.Count / RowLength + 1;
        WrapContentHelper.Refresh(RowCount, 1, 1, false, false);
        InfoListParentScro.disableDragIfFits = true;
        InfoListParentScro.RepositionLate();
        
        if(isFirstRedJudge)
        {
            isFirstRedJudge = false;
            JudgeAllRedDot();
        }
    }

    /// <summary>
    /// Render callback from the wrap helper: go is one row object and realIndex is its row number.
    /// The sign is dropped, so row -2 binds the same data as row 2.
    /// </summary>
    void UpdateItem(GameObject go, int realIndex)
    {
        int index = Mathf.Abs(realIndex);
        int childCount = go.transform.childCount;
        int childIndex = 0;
        // Only children that carry EquipmentItem_Adjust_Upgrade advance childIndex, so other
        // children in the row do not shift the data slots.
        for (int i = 0; i < childCount; i++)
        {
            EquipmentItem_Adjust_Upgrade item = go.transform.GetChild(i).GetComponent<EquipmentItem_Adjust_Upgrade>();
            if (item != null)
            {
                // For row 2, third item: 2 * 6 + 2 = 14. Slots at or past Children.Count are
                // hidden, which blanks the unused tail of the final row.
                int dataIndex = index * RowLength + childIndex;
                item.gameObject.SetActive(dataIndex < Children.Count);
                if (dataIndex < Children.Count)
                {
                    // Only the last item receives true for this flag, the same rule LeftClick and
                    // RightClick use when they rebuild the detail view.
                    if (dataIndex == Children.Count - 1)
                    {
                        item.InitEquip(Children[dataIndex], dataIndex, LeftClick, RightClick, SetChooseEquipment, true, buttonMakeState);
                    }
                    else
                    {
                        item.InitEquip(Children[dataIndex], dataIndex, LeftClick, RightClick, SetChooseEquipment, false, buttonMakeState);
                    }
                }
                childIndex++;
            }
        }
    }
    /// <summary>
    /// Reuses and activates the first non-null, inactive group in equipments. Only when none is
    /// free does it instantiate ItemListPrefabGroup under ItemParents and append it; nothing here
    /// ever removes pool entries.
    /// </summary>
    public GameObject GetFreeList()
    {
        for (int i = 0; i < equipments.Count; i++)
        {
            if (equipments[i] != null && !equipments[i].activeSelf)
            {
                equipments[i].SetActive(true);
                return equipments[i];
            }
        }
        GameObject g = NGUITools.AddChild(ItemParents, ItemListPrefabGroup);
        equipments.Add(g);
        return g;
    }

    /// <summary>
    /// Pool of row groups handed out by GetFreeList; null entries are skipped, not removed.
    /// </summary>
    public List<GameObject> equipments = new List<GameObject>();

    /// <summary>
    /// Refills Children with each entry of RoleItemCVEquipList whose place from
    /// ExlField_CVEquipment equals the category's integer value, keeping list order. Keys start at
    /// 0 and rise by one per match, so matches at list positions 1, 4 and 7 become keys 0, 1 and 2.
    /// </summary>
    void GetAllEquipmentInfoList(EquipmentOfType type)
    {
        if (Children != null && Children.Count > 0)
            Children.Clear();
        int index = 0;
        for (int i = 0; i < Game.CVMgr.RoleItemCVEquipList.Count; i++)
        {
            if (ExlField_CVEquipment.GetPlaceById(Game.CVMgr.RoleItemCVEquipList[i].itemId) == (int)type)
            {
                Children.Add(index, Game.CVMgr.RoleItemCVEquipList[i]);
                index++;
            }
        }
    }

    void UpdateEquipment(PBRoleItemCVEquip info)
    {
        // The check uses activeSelf, so an event that arrives while this object is switched off is
        // dropped and NextId stays unchanged.
        if (!gameObject.activeSelf)
        {
            return;
        }
        NextId = info.itemId;
        Singleton<GetResAndGoosMgr>.Instance.ShowCVEquipEffect(Root, Root ,NextId);
    }

    /// <summary>
    /// Replays the effect for the id last stored by UpdateEquipment; before any event, NextId is 0.
    /// </summary>
    public void AnimationPlay()
    {

        Singleton<GetResAndGoosMgr>.Instance.ShowCVEquipEffect(Root, Root, NextId);
    }

    /// <summary>
    /// Handler for onUpdateCVEquipEvent. It recomputes the current category's dot first and then
    /// rebuilds the list. Only after that does it report the touch to the server and clear the
    /// manager's dot for that place, using the category's integer value as the place.
    /// </summary>
    public void UpdateCVEquip()
    {
        LittleLoading.Close();
        JudgeRedDot(equipmentOfType);
        InitAllEquip(equipmentOfType);

        GameSendMsg.C2SCVEquipTouch(0, (int)equipmentOfType);
        Game.CVMgr.CloseEquipRedDotByPlace((int)equipmentOfType);
    }
    
    /// <summary>
    /// 判断单个类别装备红点
    /// </summary>
    void JudgeRedDot(EquipmentOfType type)
    {
        // Place numbers 1 to 6 follow tab order (guided, facility, fish, ejector, phalanx, radar)
        // and match the numbers the Select*Page methods send. Any other type changes no dot.
        switch(type)
        {
            case EquipmentOfType.Guided:
                GuidedRed.SetActive(Game.CVMgr.EquipNewDotJudgment(1));
                break;
            case EquipmentOfType.Facility:
                PowerFacilityRed.SetActive(Game.CVMgr.EquipNewDotJudgment(2));
                break;
            case EquipmentOfType.Fish:
                FishRed.SetActive(Game.CVMgr.EquipNewDotJudgment(3));
                break;
            case EquipmentOfType.Ejector:
                AirNavigationRadarRed.SetActive(Game.CVMgr.EquipNewDotJudgment(4));
                break;
            case EquipmentOfType.Phalanx:
                PhalanxRed.SetActive(Game.CVMgr.EquipNewDotJudgment(5));
                break;
            case EquipmentOfType.Radar:
                SearchRadarRed.SetActive(Game.CVMgr.EquipNewDotJudgment(6));
                break;
        }
    }
    
    /// <summary>
    /// 判断所有类别红点
    /// </summary>
    void JudgeAllRedDot()
    {
        GuidedRed.SetActive(Game.CVMgr.EquipNewDotJudgment(1));
        PowerFacilityRed.SetActive(Game.CVMgr.EquipNewDotJudgment(2));
        FishRed.SetActive(Game.CVMgr.EquipNewDotJudgment(3));
        AirNavigationRadarRed.SetActive(Game.CVMgr.EquipNewDotJudgment(4));
        PhalanxRed.SetActive(Game.CVMgr.EquipNewDotJudgment(5));
        SearchRadarRed.SetActive(Game.CVMgr.EquipNewDotJudgment(6));
    }
    
    public void CloseAllItemRadioButton()
    {
        for (int i = 0; i < EquipmentList.Count; i++)
        {
            EquipmentList[i].SetRadioButton(false);
        }
    }
    private void HideAll()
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
    /// With no selection (curItemID 0), every entry's dress state is cleared. Otherwise the entries
    /// whose ItemId equals curItemID are marked chosen and the rest unmarked. Only this second
    /// branch skips null entries.
    /// </summary>
    private void SetDressState()
    {

        for (int i = 0; i < EquipmentList.Count; i++)
        {
            if (curItemID == 0)
            {
                EquipmentList[i].SetDressState(false);
            }
            else
            {
                if (EquipmentList[i] == null)
                {
                    continue;
                }
                if (EquipmentList[i].ItemId != curItemID)
                {
                    EquipmentList[i].setChoose(false);
                }
                else
                {
                    EquipmentList[i].setChoose(true);
                }
            }
        }
    }
    /// <summary>
    /// Passed to each item in UpdateItem as its selection callback. It only records the id;
    /// SetDressState reads it.
    /// </summary>
    private void SetChooseEquipment(int equipInfoID)
    {
        curItemID = equipInfoID;
    }
    /// <summary>
    /// Steps the detail view to the previous item. obj must carry
    /// EquipmentDetailsOperation_Upgrade, which is rebuilt with the new entry and these same
    /// handlers so that further clicks chain. curIndex is written before the bounds check, so a
    /// click at index 0 leaves it at -1 and changes nothing else.
    /// </summary>
    public void LeftClick(int index, GameObject obj)
    {
        curIndex = index - 1;
        if (curIndex < 0)
        {
            return;
        }
        if (obj == null)
        {
            return;
        }
        if (curIndex == Children.Count - 1)
        {
            obj.GetComponent<EquipmentDetailsOperation_Upgrade>().InitAllEquip(Children[curIndex], curIndex, LeftClick, RightClick, true, false, false);
        }
        else
        {
            obj.GetComponent<EquipmentDetailsOperation_Upgrade>().InitAllEquip(Children[curIndex], curIndex, LeftClick, RightClick, false, false, false);
        }
    }

    /// <summary>
    /// Mirror of LeftClick. With 5 items, index 3 moves to 4 and passes true as the last-item flag.
    /// Index 4 gives 5, fails the bounds check, and returns with curIndex left at 5.
    /// </summary>
    public void RightClick(int index, GameObject obj)
    {
        curIndex = index + 1;
        if (curIndex >= Children.Count)
        {
            return;
        }
        if (obj == null)
        {
            return;
        }
        if (curIndex == Children.Count - 1)
        {
            obj.GetComponent<EquipmentDetailsOperation_Upgrade>().InitAllEquip(Children[curIndex], curIndex, LeftClick, RightClick, true, false, false);
        }
        else
        {
            obj.GetComponent<EquipmentDetailsOperation_Upgrade>().InitAllEquip(Children[curIndex], curIndex, LeftClick, RightClick, false, false, false);
        }
    }

    /// <summary>
    /// 制导页面
    /// </summary>
    public void SelectGuidedPage()
    {
        // Each Select*Page method follows the same steps: set the radio states so only its own tab
        // is on, pass 0 for its tab and 1 for the other five to ChangeRadioButton2, then rebuild
        // the list for its category.
        GuidedBtn.Set(true);
        PowerFacilityBtn.Set(false);
        FishBtn.Set(false);
        AirNavigationRadarBtn.Set(false);
        PhalanxBtn.Set(false);
        SearchRadarBtn.Set(false);

        Game.Instance.ChangeRadioButton2(1, PowerFacilityBtn.gameObject);
        Game.Instance.ChangeRadioButton2(1, FishBtn.gameObject);
        Game.Instance.ChangeRadioButton2(1, AirNavigationRadarBtn.gameObject);
        Game.Instance.ChangeRadioButton2(1, PhalanxBtn.gameObject);
        Game.Instance.ChangeRadioButton2(1, SearchRadarBtn.gameObject);
        Game.Instance.ChangeRadioButton2(0, GuidedBtn.gameObject);

        // The list is rebuilt before the dot check. Place 1 is reported and cleared only if the
        // dot was visible, so revisiting a tab whose dot is already off sends nothing.
        InitAllEquip(EquipmentOfType.Guided);
        if(GuidedRed.activeSelf)
        {
            GuidedRed.SetActive(false);
            GameSendMsg.C2SCVEquipTouch(0, 1);
            Game.CVMgr.CloseEquipRedDotByPlace(1);
        }
    }

    /// <summary>
    /// 动力设施页面
    /// </summary>
    public void SelectPowerFacilityPage()
    {
        // Same steps as the guided tab, using place 2 for the touch message and the red-dot
        // clearing.
        GuidedBtn.Set(false);
        PowerFacilityBtn.Set(true);
        FishBtn.Set(false);
        AirNavigationRadarBtn.Set(false);
        PhalanxBtn.Set(false);
        SearchRadarBtn.Set(false);

        Game.Instance.ChangeRadioButton2(0, PowerFacilityBtn.gameObject);
        Game.Instance.ChangeRadioButton2(1, FishBtn.gameObject);
        Game.Instance.ChangeRadioButton2(1, AirNavigationRadarBtn.gameObject);
        Game.Instance.ChangeRadioButton2(1, PhalanxBtn.gameObject);
        Game.Instance.ChangeRadioButton2(1, SearchRadarBtn.gameObject);
        Game.Instance.ChangeRadioButton2(1, GuidedBtn.gameObject);

        InitAllEquip(EquipmentOfType.Facility);
        if (PowerFacilityRed.activeSelf)
        {
            PowerFacilityRed.SetActive(false);
            GameSendMsg.C2SCVEquipTouch(0, 2);
            Game.CVMgr.CloseEquipRedDotByPlace(2);
        }
    }

    /// <summary>
    /// 水面鱼雷页面
    /// </summary>
    public void SelectFishPage()
    {
        // Same steps, using place 3 for this category.
        GuidedBtn.Set(false);
        PowerFacilityBtn.Set(false);
        FishBtn.Set(true);
        AirNavigationRadarBtn.Set(false);
        PhalanxBtn.Set(false);
        SearchRadarBtn.Set(false);

        Game.Instance.ChangeRadioButton2(1, PowerFacilityBtn.gameObject);
        Game.Instance.ChangeRadioButton2(0, FishBtn.gameObject);
        Game.Instance.ChangeRadioButton2(1, AirNavigationRadarBtn.gameObject);
        Game.Instance.ChangeRadioButton2(1, PhalanxBtn.gameObject);
        Game.Instance.ChangeRadioButton2(1, SearchRadarBtn.gameObject);
        Game.Instance.ChangeRadioButton2(1, GuidedBtn.gameObject);

        InitAllEquip(EquipmentOfType.Fish);
        if (FishRed.activeSelf)
        {
            FishRed.SetActive(false);
            GameSendMsg.C2SCVEquipTouch(0, 3);
            Game.CVMgr.CloseEquipRedDotByPlace(3);
        }
    }

    /// <summary>
    /// 空中导弹、雷达页面
    /// </summary>
    public void SelectAirNavigationRadarPage()
    {
        // Ejector category, place 4; its button and dot fields use the AirNavigationRadar names.
        GuidedBtn.Set(false);
        PowerFacilityBtn.Set(false);
        FishBtn.Set(false);
        AirNavigationRadarBtn.Set(true);
        PhalanxBtn.Set(false);
        SearchRadarBtn.Set(false);

        Game.Instance.ChangeRadioButton2(1, PowerFacilityBtn.gameObject);
        Game.Instance.ChangeRadioButton2(1, FishBtn.gameObject);
        Game.Instance.ChangeRadioButton2(0, AirNavigationRadarBtn.gameObject);
        Game.Instance.ChangeRadioButton2(1, PhalanxBtn.gameObject);
        Game.Instance.ChangeRadioButton2(1, SearchRadarBtn.gameObject);
        Game.Instance.ChangeRadioButton2(1, GuidedBtn.gameObject);

        InitAllEquip(EquipmentOfType.Ejector);
        if (AirNavigationRadarRed.activeSelf)
        {
            AirNavigationRadarRed.SetActive(false);
            GameSendMsg.C2SCVEquipTouch(0, 4);
            Game.CVMgr.CloseEquipRedDotByPlace(4);
        }
    }

    /// <summary>
    /// 近防炮页面
    /// </summary>
    public void SelectPhalanxPage()
    {
        // Same steps, using place 5 for this category.
        GuidedBtn.Set(false);
        PowerFacilityBtn.Set(false);
        FishBtn.Set(false);
        AirNavigationRadarBtn.Set(false);
        PhalanxBtn.Set(true);
        SearchRadarBtn.Set(false);

        Game.Instance.ChangeRadioButton2(1, PowerFacilityBtn.gameObject);
        Game.Instance.ChangeRadioButton2(1, FishBtn.gameObject);
        Game.Instance.ChangeRadioButton2(1, AirNavigationRadarBtn.gameObject);
        Game.Instance.ChangeRadioButton2(0, PhalanxBtn.gameObject);
        Game.Instance.ChangeRadioButton2(1, SearchRadarBtn.gameObject);
        Game.Instance.ChangeRadioButton2(1, GuidedBtn.gameObject);

        InitAllEquip(EquipmentOfType.Phalanx);
        if (PhalanxRed.activeSelf)
        {
            PhalanxRed.SetActive(false);
            GameSendMsg.C2SCVEquipTouch(0, 5);
            Game.CVMgr.CloseEquipRedDotByPlace(5);
        }
    }

    /// <summary>
    /// 搜索雷达页面
    /// </summary>
    public void SelectSearchRadarPage()
    {
        // Radar category, place 6; its button and dot fields use the SearchRadar names.
        GuidedBtn.Set(false);
        PowerFacilityBtn.Set(false);
        FishBtn.Set(false);
        AirNavigationRadarBtn.Set(false);
        PhalanxBtn.Set(false);
        SearchRadarBtn.Set(true);


        Game.Instance.ChangeRadioButton2(1, PowerFacilityBtn.gameObject);
        Game.Instance.ChangeRadioButton2(1, FishBtn.gameObject);
        Game.Instance.ChangeRadioButton2(1, AirNavigationRadarBtn.gameObject);
        Game.Instance.ChangeRadioButton2(1, PhalanxBtn.gameObject);
        Game.Instance.ChangeRadioButton2(0, SearchRadarBtn.gameObject);
        Game.Instance.ChangeRadioButton2(1, GuidedBtn.gameObject);

        InitAllEquip(EquipmentOfType.Radar);
        if (SearchRadarRed.activeSelf)
        {
            SearchRadarRed.SetActive(false);
            GameSendMsg.C2SCVEquipTouch(0, 6);
            Game.CVMgr.CloseEquipRedDotByPlace(6);
        }
    }
}
