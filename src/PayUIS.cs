/*
 * Builds the recharge page: a list of purchasable items loaded from the Pay table over several
 * frames, with an activity area and a row of tab buttons above it. OnEnable subscribes to the
 * month-reward event, rebuilds the activity section through Init, then starts loading through
 * BeginInitItem. After that, Update calls InitItem once per frame, one Pay row per call, until
 * AddGoldItemIndex reaches the row count, and then it shows and lays out the list. Item rows are
 * pooled in _PayInfoList: BeginInitItem deactivates them and GetFreePayInfo reactivates or creates
 * them. PayGetChargeActivityResp moves the list panel's top edge depending on whether activity
 * tabs exist.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using net_pb;

public class PayUIS : ComponentBase {

    public GameObject PayUIPrefab;
    public UITable ItemParents;
    public UIScrollView ItemParentsView;
    public PayAcvitityList pal;
    public GameObject PayListPrefabs;
    public UILabel textLabel;

    public UIScrollView MoreTypePanel;
    public UITable MoreTypeTable;
    public GameObject MoreTypeBg;

    private GameObject ItemListPrefab;
    List<GameObject> itemList = new List<GameObject>();
    List<PayUISMoreTypeList> typeBtnList = new List<PayUISMoreTypeList>();
    UIPanel PayListUIPanel;
    /// <summary>
    /// Tab type id chosen last through ChooseTypeCallBack; -1 until a tab is chosen.
    /// </summary>
    int curOpenTypeId = -1;
    IList buyItemList;
    /// <summary>
    /// Static, so it is shared by every instance; it holds the activity entry count from the latest
    /// layout pass.
    /// </summary>
    private static int _ActivityCount = 0;

    //因为商店列表ExlField_Pay.Pay行数很大，比较容易引发卡顿,分帧加载
    const int AddGoldItemFps = 2;
    /// <summary>
    /// True while rows are still being loaded one per frame; set by BeginInitItem and cleared by
    /// Update once every row has been processed.
    /// </summary>
    bool AddGoldItemWorking = false;
    /// <summary>
    /// Next Pay table row index InitItem will process.
    /// </summary>
    int AddGoldItemIndex = 0;
    /// <summary>
    /// Pool of item rows, sized to the Pay table row count on first use in GetFreePayInfo.
    /// </summary>
    payInfo[] _PayInfoList = null;


    /// <summary>
    /// Returns the component whose Awake ran most recently, or null before any has run.
    /// </summary>
    public static PayUIS Instance
    {
        get {
            return s_Instance;
        }
    }

    void OnEnable()
    {
        // The handler is added here and removed in OnDisable, so month-reward updates rebuild the
        // activity section only while the page is enabled.
        Singleton<Game>.Instance.OnS2CMonthRewardEvt += this.S2CMonthRewardUpdate;
        Init();
        BeginInitItem();
    }
    void OnDisable()
    {
        Singleton<Game>.Instance.OnS2CMonthRewardEvt -= this.S2CMonthRewardUpdate;
    }
    
    void S2CMonthRewardUpdate()
    {
        this.Init();
    }
    
    void Awake()
    {
        s_Instance = this;
    }

    void Update(){
        //分帧加载
        if (AddGoldItemWorking)
        {
            // The first row was already handled in BeginInitItem, so each Update call here handles
            // the next row, one per frame.
            InitItem();
            if (AddGoldItemIndex >= ExlDataMgr.Pay.GetRowCount())
            {
                // Once every row is processed, the activity layout is applied again and the list,
                // hidden during loading, is shown and repositioned.
                PayGetChargeActivityResp();

                if (!ItemParents.gameObject.activeSelf) ItemParents.gameObject.SetActive(true);
                ItemParents.RepositionLate();
                ItemParentsView.RepositionLate();

                AddGoldItemWorking = false;
            }
        }
    }
    void BeginInitItem()
    {
        PayGetChargeActivityResp();

        // The list stays hidden while it is only partly built; Update shows it again when loading
        // ends.
        if (ItemParents.gameObject.activeSelf) ItemParents.gameObject.SetActive(false);

        AddGoldItemWorking = true;
        AddGoldItemIndex = 0;

        // Rows from an earlier pass are deactivated, not destroyed, so GetFreePayInfo can reuse
        // them.
        SetPayInfoAllActive(false);
        InitItem();
    }

    /// <summary>
    /// 初始化充值页面列表
    /// </summary>
    public void Init()
    {
        // Clears the activity data and hides the old change-list entries before the tab buttons
        // are rebuilt from pal's activity list.
        if (pal.Activity_change_List != null) pal.Activity_change_List.Clear();
        if (pal.Activity_exl_List != null && pal.Activity_exl_List.Count > 0) pal.Activity_exl_List.Clear();
        pal.uiCenterOnChild.Recenter();
        UnActiveChildren(pal.Activity_changeList.transform);
        pal.CleanChildren();
        pal.GetActivityCount();
        InitMoreTypeBtn();
        if (typeBtnList != null && typeBtnList.Count > 0)
        {
            // Only real tabs are added to typeBtnList, so index 0 is always a selectable tab;
            // clicking it fills the activity list for that tab through ChooseTypeCallBack.
            typeBtnList[0].OnClickList();
        }
        PayGetChargeActivityResp();
    }

    void UnActiveChildren(Transform parent)
    {
        if(parent != null && parent.childCount > 0)
        {
            for(int i = 0; i < parent.childCount; i++)
            {
                parent.GetChild(i).gameObject.SetActive(false);
            }
        }
    }

    public void PayGetChargeActivityResp()
    {
        // The list panel is looked up once and cached; InitItem uses the same lazy lookup.
        if (PayListUIPanel == null)
        {
            PayListUIPanel = PayListPrefabs.GetComponent<UIPanel>();
        }
        if(!textLabel.gameObject.activeSelf)
            textLabel.gameObject.SetActive(true);
        int topAnchor = 0;
        // The list panel top edge moves to -548 when there are activity entries and at least one
        // tab, and to -20 otherwise, and the tab background is shown or hidden to match.
        if (pal.Activity_exl_List.Count != 0 && typeBtnList.Count > 0)
        {
            topAnchor = -548;
            if (MoreTypeBg != null)
            {
                MoreTypeBg.SetActive(true);
            }
        }
        else
        {
            topAnchor = -20;
            if (MoreTypeBg != null)
            {
                MoreTypeBg.SetActive(false);
            }
        }
        PayListUIPanel.topAnchor.absolute = topAnchor;
        _ActivityCount = pal.Activity_exl_List.Count;
        PayListUIPanel.ResetAnchors();
        PayListUIPanel.UpdateAnchors();
        ItemParents.RepositionLate();
        ItemParentsView.RepositionLate();
    }

    /// <summary>
    /// 初始化充值页面列表
    /// </summary>
    void InitItem()
    {
        // Does nothing once every Pay row has been processed.
        if (AddGoldItemIndex >= ExlDataMgr.Pay.GetRowCount()) return;

        int platform = -1;
        platform = GamePlayerConfig.ClientChannel;
        GameDebug.Log("===========PayUIS============Deviece clientChannel=== " + platform + ",,  PayMgr.payItemList==" + PayMgr.payItemList.Count);
        // When store products are loaded and test purchase is off, a row is shown only if its
        // ClientChannel matches this client and its Goods_ID equals one of the store product IDs.
        // Otherwise the channel match alone is enough.
        if(!SdkforWin.isTestBuy && PayMgr.payItemList != null && PayMgr.payItemList.Count > 0)
        {
            
            ExlRow it = ExlDataMgr.Pay.GetRowByIndex(AddGoldItemIndex);
            if (it != null && (int)it.GetRowField(ExlField_Pay.ClientChannel) == platform )
            {
                for(int i = 0 ; i < PayMgr.payItemList.Count ; i ++)
                {
                    string ifroID = PayMgr.payItemList[i].GetProductID();
                    GameDebug.Log("===PayMgr.payItemList[ii].GetProductID===="+ifroID+",,,line.GetRowField(ExlField_Pay.Goods_ID)=="+it.GetRowField(ExlField_Pay.Goods_ID));
                    if(ifroID == it.GetRowField(ExlField_Pay.Goods_ID).ToString())
                    {
                        CreatMyItemList((int)it.GetRowField(ExlField_Pay.PayID));
                        break;
                    }
                }
            }
        }
        else
        {
            ExlRow it = ExlDataMgr.Pay.GetRowByIndex(AddGoldItemIndex);
            if (it != null && (int)it.GetRowField(ExlField_Pay.ClientChannel) == platform)
            {
                CreatMyItemList((int)it.GetRowField(ExlField_Pay.PayID));
            }
        }

        // The index moves on whether or not a row was created, so each call consumes exactly one
        // table row.
        AddGoldItemIndex++;
        if (PayListUIPanel == null)
        {
            PayListUIPanel = PayListPrefabs.GetComponent<UIPanel>();
        }
        PayListUIPanel.ResetAnchors();
        PayListUIPanel.UpdateAnchors();
    }

    void SetPayInfoAllActive(bool active)
    {
        if (_PayInfoList == null) return;
        for (int i = 0; i < _PayInfoList.Length; i++)
        {
            if (_PayInfoList[i] != null)
            {
                if (_PayInfoList[i].gameObject.activeSelf != active)
                    _PayInfoList[i].gameObject.SetActive(active);
            }
        }
    }
    /// <summary>
    /// Returns the first pooled row that is inactive, after activating it. If there is none, it
    /// creates a row under ItemParents and stores it in the first empty slot. When every slot is
    /// filled, the new row is returned without being stored in the pool.
    /// </summary>
    payInfo GetFreePayInfo()
    {
        if (_PayInfoList == null)
            _PayInfoList = new payInfo[ExlDataMgr.Pay.GetRowCount()];
        int nullIndex = -1;
        for (int i = 0; i < _PayInfoList.Length; i++)
        {
            if (_PayInfoList[i] == null)
            {
                if (nullIndex < 0)
                    nullIndex = i;
                continue;
            }
            if (!_PayInfoList[i].gameObject.activeSelf)
            {
                _PayInfoList[i].gameObject.SetActive(true);
                return _PayInfoList[i];
            } 
        }
        if (ItemListPrefab == null)
        {
            ItemListPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Pay/payList");
        }

        GameObject go = NGUITools.AddChild(ItemParents.gameObject, ItemListPrefab);
        payInfo p_payInfo = go.GetComponent<payInfo>();
        if (nullIndex >= 0) _PayInfoList[nullIndex] = p_payInfo;
        return p_payInfo;
    }

    void CreatMyItemList(int PayId)
    {
        payInfo p_payInfo = GetFreePayInfo();
        // A row whose Limit is 1 is named Pay1000, and any other row uses its zero-padded id, for
        // example Pay0025. After setup, a row whose button is disabled is renamed Pay9999, the
        // highest name in this format.
        if (p_payInfo == null) return;
        if (ExlField_Pay.GetLimit(PayId) == 1)
        {
            p_payInfo.gameObject.name = "Pay" + string.Format("{0:d4}", 1000);
        }
        else
        {
            p_payInfo.gameObject.name = "Pay" + string.Format("{0:d4}", PayId);
        }
        p_payInfo.DragScrollView.scrollView = ItemParentsView;

        GameDebug.Log("=======PayUIS InitItemList=======");
        p_payInfo.InitItemList(PayId);

        if (!p_payInfo.button.isEnabled) p_payInfo.gameObject.name = "Pay" + string.Format("{0:d4}", 9999);
    }

    #region 背包更多類型排列

    /// <summary>
    /// Gathers the distinct nonzero tabTypeId values in ascending order; for example, 3, 0, 1, 3
    /// gives 1 and 3. It then creates one tab button per id after clearing the old buttons.
    /// </summary>
    public void InitMoreTypeBtn()
    {
        List<int> haveTabTypeIdList = new List<int>();
        if(typeBtnList.Count > 0)
        {
            typeBtnList.Clear();
        }
        for (int i = 0; i < pal.Activity_exl_List.Count; i++)
        {
            int tabtypeid = pal.Activity_exl_List[i].tabTypeId;
            if (tabtypeid == 0)
            {
                continue;
            }
            if (!haveTabTypeIdList.Contains(tabtypeid))
            {
                haveTabTypeIdList.Add(tabtypeid);
            }
        }
        haveTabTypeIdList.Sort();
        if (MoreTypePanel != null)
        {
            MoreTypePanel.enabled = true;
        }
        GameObject tmpShowItemPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Pay/PayUISMoreTypeList");
        NGUITools.ClearChildren(MoreTypeTable.transform, false);
        for (int i = 0; i < haveTabTypeIdList.Count; i++)
        {
            GameObject go = NGUITools.AddChild(MoreTypeTable.gameObject, tmpShowItemPrefab);
            if (go != null)
            {
                PayUISMoreTypeList list = go.GetComponent<PayUISMoreTypeList>();
                if (list != null)
                {
                    list.Init(haveTabTypeIdList[i], ChooseTypeCallBack);
                    typeBtnList.Add(list);
                }
            }
        }
        // With one to four tabs, blank placeholders pad the row to five, and the scroll panel is
        // turned off so the fixed row cannot scroll. Placeholders are not added to typeBtnList.
        if (haveTabTypeIdList.Count > 0 && haveTabTypeIdList.Count < 5)
        {
            for (int i = 0; i < 5 - haveTabTypeIdList.Count; i++)
            {
                GameObject go = NGUITools.AddChild(MoreTypeTable.gameObject, tmpShowItemPrefab);
                if (go != null)
                {
                    PayUISMoreTypeList list = go.GetComponent<PayUISMoreTypeList>();
                    if (list != null)
                    {
                        list.InitNull();
                    }
                }
            }
            if (MoreTypePanel != null)
            {
                MoreTypePanel.enabled = false;
            }
        }
        MoreTypeTable.Reposition();
        haveTabTypeIdList = null;
    }

    void ChooseTypeCallBack(int typeId)
    {
        // Id 0 belongs to placeholder buttons and is ignored.
        if (typeId == 0)
        {
            return;
        }
        curOpenTypeId = typeId;
        for (int i = 0; i < typeBtnList.Count; i++)
        {
            int typeid = typeBtnList[i].CurTypeId;
            // Every tab is deselected here; OnClickList then selects the clicked tab after this
            // callback returns.
            typeBtnList[i].ClickSetActive(false);
        }
        if (pal.Activity_change_List != null) pal.Activity_change_List.Clear();
        UnActiveChildren(pal.Activity_changeList.transform);
        // Refills the activity lists for the chosen type, then applies the layout again so the
        // panel anchor matches the new entry count.
        pal.InitChangeList(typeId);
        pal.InitPayAcvitityList(typeId);
        this.PayGetChargeActivityResp();
    }
    #endregion

    public void BtnPayInformation()
    {
        WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Pay/Pay_Information", 0, 0);
    }

    public void Btn_PayToPopuForWindow()
    {
        WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Pay/PayPopupPayUI", 0, 0);
    }
    private static PayUIS s_Instance = null;
}
