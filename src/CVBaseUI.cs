/*
 * Runs the carrier base window: five radio tabs (base, research, equipment, skin, upgrade) each
 * show one panel, and a two-slot carousel pages through the player's carriers. Awake sets the
 * static instance and preloads prefabs; Start subscribes to Game events that OnDestroy removes
 * again, and each handler returns early while this object is inactive. InitStrongholdUI opens the
 * base tab, stores the building info and fills Children, a 1-based map from carousel slot to
 * carrier data that the arrow, red-dot and quality handlers read through GetIndex. Tab panels are
 * instantiated on demand by OpenPanel, and the Set...Info methods swap in the widget references of
 * a given panel, so fields such as CVBasePanel or CVListObj1 can be null before that.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;
using LitJson;

public class CVBaseUI : ComponentBase
{
    /// <summary>航母基地打开的子窗口用默认的层</summary>
    private const int _DEFAULT_UI_GENERATE_Z = 0;
    public GameObject CVBaseBtn;					//CV基地按钮
    public GameObject CVResearchBtn;			    //CV研发按钮
    public GameObject CVUpdateBtn;				    //CV升级按钮
    public GameObject CVSkinBtn;                    //CV涂装按钮
    public GameObject CVEquipBtn;                   //CV装备按钮

    public UIButton CVDecomposeBtn;                 //分解按钮
    public UIButton CVLevelUpBtn;//升级按钮
    public UIButton CVStrengthBtn;//强化按钮
    public UIButton CVQualityBtn;//品阶按钮

    public GameObject CVBasePanel;			        //CV面板
    public GameObject CVBaseSpritePanel;            //CV基地Sprite面板
    public GameObject CVResearchPanel;		        //研发的面板
    public GameObject CVUpdatePanel;                //CV升级面板
    public CVSkinUI CVSkinPanel;                    //CV涂装面板
    public GameObject CVEquipPanel;		            //CV装备面板

    /// <summary>
    /// Parent of the pooled CVList objects: GetFreeCVList adds new ones under it and ClearCVList
    /// hides all of its children.
    /// </summary>
    public UICenterOnChild CVListParent;            //引导CV List 父类
    /// <summary>
    /// CVListObj1 is loaded with slot 1 by InitCV; the arrow handlers load the target slot into
    /// CVListObj2 and move both objects, so GetIndex checks either one for the current carrier.
    /// </summary>
    public CVList CVListObj1;                       //左右两个CVList
    public CVList CVListObj2;
    public GameObject CVResearchListParent;         //研究CV List 父类
    public GameObject LeftCVBtn;                    //左右按钮
    public GameObject RightCVBtn;
    public GameObject UpdatePanel;                  //升级的界面

    public GameObject InfoPanel;                    //信息显示Panel
    public UISprite CVPinZhiBgXiao2;
    public UILabel StrengthenBtnLabel;
    /// <summary>
    /// Shown when the current carrier has skill points above zero (SetInfoShow) and moved together
    /// with the other dots by JudgeIfShowDecomposeBtn.
    /// </summary>
    public GameObject RedPoint;
    public GameObject BaseBottomBtn;
    public GameObject BaseBottomBg;

    public UIButton BottomDockBtn;
    public UILabel BottomDockBtnLabel;

    public UILabel ResearchBottomLab;

    public GameObject EquipBottomBtn;

    //新手指引
    public GameObject GuideFingerObj;


    //是否领取
    public GameObject CanGetSprObj;
    //是否为新皮肤
    public GameObject IsNewSkinSprObj;

    //CV基地等级红点
    public UISprite LevelRedDot;

    //CV品质升级红点
    public UISprite UpQualityRedDot;

    //装备界面红点
    public GameObject CVEquipmentRedDot;
    //节点开启等级
    int equipLevel;

    /// <summary>
    /// Written only by ShowRadioBtn; the lock handlers read it to restore the previously selected
    /// tab button.
    /// </summary>
    bool isClickResearchBtn = false;
    public bool IsClickResearchBtn
    {
        get
        {
            return isClickResearchBtn;
        }
    }
    

    /// <summary>
    /// Awake overwrites this, so the most recently awakened instance is the one Instane returns.
    /// </summary>
    static CVBaseUI _instance;
    public static CVBaseUI Instane
    {
        get
        {
            return _instance;
        }
    }
    /// <summary>
    /// Re-arms the first-show flag each time the window is enabled, so the next freshly
    /// instantiated base panel is again kept hidden by OpenPanel until InitCV shows it.
    /// </summary>
    private void OnEnable()
    {
        isFrist = true;
        isFirstCVBasePanel = true;
    }

    /// <summary>
    /// Every handler registered here starts with an activeSelf check, so events raised while the
    /// window is hidden are dropped rather than queued.
    /// </summary>
    private void Start()
    {
        Singleton<Game>.Instance.CVAddDeleteEvent += CVNumChange;
        Singleton<Game>.Instance.MainCityDataEvt += BuildUpdate;
        Singleton<Game>.Instance.S2CGetCVEvent += GetCV;
        Singleton<Game>.Instance.ItemUpdate += ItemS2CUpdate;
        Singleton<Game>.Instance.OnResourceUpdate += OnResourceUpdate;
        Singleton<Game>.Instance.OnShipSkinInitEvt += shipSkinInit;
        Singleton<Game>.Instance.S2CCVInfoUpdateEvent += UpdateCV;
        Singleton<Game>.Instance.onUpdateFirePowerEvent += UpdateFirePowerValue;


    }

    private void OnDestroy()
    {
        Singleton<Game>.Instance.CVAddDeleteEvent -= CVNumChange;
        Singleton<Game>.Instance.MainCityDataEvt -= BuildUpdate;
        Singleton<Game>.Instance.S2CGetCVEvent -= GetCV;
        Singleton<Game>.Instance.ItemUpdate -= ItemS2CUpdate;
        Singleton<Game>.Instance.OnResourceUpdate -= OnResourceUpdate;
        Singleton<Game>.Instance.OnShipSkinInitEvt -= shipSkinInit;
        Singleton<Game>.Instance.S2CCVInfoUpdateEvent -= UpdateCV;
        Singleton<Game>.Instance.onUpdateFirePowerEvent -= UpdateFirePowerValue;

        // The wrap helper exists only after SetCVResearchInfo has run, so the research tab may
        // never have created it.
        if (WrapContentHelper != null)
        {
            WrapContentHelper.OnRenderEvent -= UpdateItem;
        }
    }

    /// <summary>
    /// Runs before Start, so Instane is valid for anything created in the same frame;
    /// cvResearchlistPrefab is later replaced by the research panel's own prefab in
    /// SetCVResearchInfo.
    /// </summary>
    void Awake()
    {
        _instance = this;
        cvlistPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Base/CVList", false);
        cvResearchlistPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Base/CVResearchList", false);
        BuildingUpdatePrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/CityUI/BuildingUpItemList", false);
        InfoUIPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/InformationUI/InfoUI", false);
    }

    /// <summary>
    /// Rebuilds the carousel from the manager's current list with isInit false, so InitCV skips
    /// ListObjReSet and the two list objects keep their positions; the overload below does the same
    /// for a formation message.
    /// </summary>
    void ForMationUpdate()
    {
        maxCount = Game.CVMgr.CVInfoList.Count;
        isInit = false;
        InitCV();
        LittleLoading.Close();
    }
    /// <summary>
    /// Forwards the update only when the carrier is in Children, is the selected one and a current
    /// CVList has been recorded; the loop stops after that one forward.
    /// </summary>
    public void  UpdateFirePowerValue(net_pb.S2CAirCraftCarrier info)
    {
        //主城中的cv
        if (!gameObject.activeSelf)
            return;
        
        foreach (KeyValuePair<int, net_pb.S2CAirCraftCarrier> curKVPClient in Children)
        {
            if (info.produceId == curKVPClient.Value.produceId)
            {
                // curCVlist is set only when SetInfoShow is called with isList true, so until then
                // nothing is forwarded.
                if (null != curCVlist && curCVProduceId == info.produceId)
                {
                    curCVlist.UpdateFirePowerValue(info);
                    break;
                }
            }

        }
    }

    void ForMationUpdate(net_pb.S2CWarShipFormation info)
    {
        maxCount = Game.CVMgr.CVInfoList.Count;
        isInit = false;
        InitCV();
        LittleLoading.Close();
        
    }


    /// <summary>
    /// wrapcontent更新时会调用这个函数
    /// </summary> 
    void UpdateItem(GameObject go, int realIndex)
    {
        if (!gameObject.activeSelf)
        {
            return;
        }

        int tempIndex = Mathf.Abs(realIndex);
        InitCVResearch2(go, tempIndex);
    }

    /// <summary>
    /// Shows both arrows, then hides the left one at slot 1 and the right one at the last slot;
    /// with 3 carriers at slot 3 only the left arrow remains. If GetIndex finds no match (-100)
    /// both stay visible.
    /// </summary>
    public void LaterInitCVInfo(GameObject obj)
    {
        maxCount = Game.CVMgr.CVInfoList.Count;
        LeftCVBtn.SetActive(true);
        RightCVBtn.SetActive(true);

        int tempIndex = 0;
        tempIndex = GetIndex();
        if (tempIndex == 1)
            LeftCVBtn.SetActive(false);
        if (tempIndex == maxCount)
            RightCVBtn.SetActive(false);

    }

    void BuildUpdate()
    {
        if (!gameObject.activeSelf)
            return;
    }

    //初始化基地
    public void InitStrongholdUI(net_pb.S2CBuildingInfo info)
    {
        OnClickBaseBtn();
        SetGuide(false);
        BuildInfo = info;
        CommonUITitle title = gameObject.GetComponentInChildren<CommonUITitle>();
        if (title != null)
            title.Init(info, null, null, 1);
        
        //基地按钮开启
        BaseBottomBtn.SetActive(true);

        ResearchBottomLab.gameObject.SetActive(false);

        BuildUpdate();

        isInit = true;
        InitCV();
        SetCanGetSpr(Game.CVMgr.CanReveice());
        SetNewSkinSprObj(Game.CVMgr.haveNewSkin());
        SetGuide();
        if (SectionTaskBtn.Instance != null)
        {
            int sectionID = SectionTaskBtn.Instance.GetTaskTypeByID();
            // When the building is level 3 or more and the section task reports type 4002, the
            // upgrade tab is opened 0.2 s later; Invoke finds it by name, so renaming
            // OnClickUpdateBtn breaks this.
            if (info.level >= 3 && sectionID == 4002)
            {
                Invoke("OnClickUpdateBtn", 0.2f);
            }
        }
    }
    //初始化航母UI
    void InitCV()
    {
        if (Children != null && Children.Count > 0)
        {
            Children.Clear();
        }

        if (CVBasePanel != null)
        {
            // Clearing the flag here lets later base panels appear at once; OpenPanel hides only
            // the first instance while the flag is still set.
            isFirstCVBasePanel = false;
            CVBasePanel.SetActive(true);
        }
        int index = 0;
        for (int i = 0; i < Game.CVMgr.CVInfoList.Count; i++)
        {
            index++;
            if (!Children.ContainsKey(index))
                Children.Add(index, Game.CVMgr.CVInfoList[i]);
        }
       
        if (isInit)
        {
            ListObjReSet();
        }
        if (Children.ContainsKey(1))
        {
            if (CVListObj1 != null)
            {
                CVListObj1.Init(Children[1], 1, 1);
                CVListObj1.gameObject.SetActive(true);
            }
        }
        JudgeLevelRedDot();
        if (Children.ContainsKey(1))
            DisplayUpQualityRedDot(Children[1]);
        // This only turns the equipment dot on; it is turned off when the equipment tab opens.
        if (CheckEquipOpen((int)CheckSystemCode.SpyCode) && Game.CVMgr.EquipAllRedDot())
        {
            CVEquipmentRedDot.SetActive(true);
        }
        // After this, the next opening of the equipment tab may re-show the dot before the later
        // activeSelf check clears it.
        isFirstOpenEquip = false;
    }

    /// <summary>
    /// Pools carousel items: the first inactive pooled CVList is reactivated and returned; only
    /// when none is free is a new one created under CVListParent and added to totalCVList.
    /// </summary>
    CVList GetFreeCVList()
    {
        foreach (CVList item in totalCVList)
        {
            if (item != null && !item.gameObject.activeSelf)
            {
                item.gameObject.SetActive(true);
                return item;
            }
        }

        if (cvlistPrefab == null)
        {
            cvlistPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Base/CVList", false);
        }
        GameObject go = NGUITools.AddChild(CVListParent.gameObject, cvlistPrefab);
        if (go == null)
        {
            Debug.LogError("Load CV List is null...");
        }
        go.name = "CVList";
        CVList cvListItem = go.GetComponent<CVList>();
        totalCVList.Add(cvListItem);
        return cvListItem;
    }

    /// <summary>
    /// Locates the carrier's slot by produceId, forwarding to the current CVList if it is the
    /// selected one, then replaces the stored data so later reads of Children see the update; -99
    /// serves as a key no slot uses, so an unknown carrier changes nothing in Children.
    /// </summary>
    void UpdateCV(net_pb.S2CAirCraftCarrier info)
    {
        if (!gameObject.activeSelf)
            return;
        LittleLoading.Close();
        int key = -99;
        foreach (KeyValuePair<int, net_pb.S2CAirCraftCarrier> curKVPClient in Children)
        {
            if (info.produceId == curKVPClient.Value.produceId)
            {
                key = curKVPClient.Key;
                if (null != curCVlist && curCVProduceId == info.produceId)
                {
                    curCVlist.UpdateCV(info);
                    break;
                }
            }
           
        }
        if (Children.ContainsKey(key))
        {
            Children[key] = info;
        }
        // Panel text and the quality dot are refreshed only for the selected carrier; updates for
        // other carriers just replace their stored entry.
        if (curCVProduceId == info.produceId)
        {
            SetInfoShow(info, false);
        }

        if (info != null && curCVProduceId == info.produceId)
            DisplayUpQualityRedDot(info);
       
    }



    /// <summary>
    /// CV增加删除,刷新CV
    /// </summary>
    /// <param name="cvInfoId"></param>
    void CVNumChange(int cvInfoId)
    {
        if (!gameObject.activeSelf)
            return;
        Children.Clear();
        maxCount = Game.CVMgr.CVInfoList.Count;
        isInit = false;
        InitCV();    
        LittleLoading.Close();
        if (Game.CVMgr.IsDeleteCV)
        {
            CityOutSortMgr.Instance.InitCV();
            Singleton<MessageTotalMgr>.Instance.PushMessage(MessageTotalMgr.MSGTYPE.CITY_OUT_BOXCOLLIDER);
        }
    }

    /// <summary>
    /// Hides every child of the carousel parent, which makes them free for GetFreeCVList, and
    /// empties the slot map.
    /// </summary>
    void ClearCVList()
    {
        for (int i = 0; i < CVListParent.transform.childCount; i++)
        {
            CVListParent.transform.GetChild(i).gameObject.SetActive(false);
        }
        Children.Clear();
    }

    /// <summary>
    /// Collects every config row whose IfShow field is 1, sorts them by the sort field and tells
    /// the wrap helper the new count; rows are then drawn on demand through UpdateItem.
    /// </summary>
    void InitCVResearch()
    {
        if (thisCVRList != null && thisCVRList.Count > 0)
            thisCVRList.Clear();
        for (int i = ExlDataMgr.CVData.GetRowCount(); i >= 0; i--)
        {
            ExlRow line = ExlDataMgr.CVData.GetRowByIndex(i);
            if (line != null && (int)line.GetRowField(ExlField_CVData.IfShow) == 1)
            {
                thisCVRList.Add(line);
            }
        }

        thisCVRList.Sort(listSort);

        WrapContentHelper.ResetScroll();
        WrapContentHelper.Refresh(thisCVRList.Count, 2, 3);
    }

    /// <summary>
    /// Ascending order by the sort field, e.g. sort 5 against sort 2 returns 1 so the sort-2 row
    /// comes first. List.Sort is not stable, so rows with equal sort values may come out in either
    /// order.
    /// </summary>
    int listSort(ExlRow a, ExlRow b)
    {
        int thisResult = (int)a.GetRowField(ExlField_CVData.sort);
        int thatResult = (int)b.GetRowField(ExlField_CVData.sort);
        if (thisResult < thatResult)
            return -1;
        else if (thisResult > thatResult)
            return 1;
        else
            return 0;
    }

    /// <summary>
    /// Indices at or beyond the list length leave the item untouched. The object is named with the
    /// sort value in two digits, e.g. 7 becomes "07", and its guide target is named after the piece
    /// id so it can be found by name.
    /// </summary>
    void InitCVResearch2(GameObject go, int index)
    {
        if (thisCVRList.Count <= index)
            return;
        CVResearchList cvrListItem = go.GetComponent<CVResearchList>();
        cvrListItem.Init(thisCVRList[index], true);
        cvrListItem.gameObject.name = string.Format("{0:d2}", (int)thisCVRList[index].GetRowField(ExlField_CVData.sort));
        cvrListItem.GuideTarget.name = "CVResearchList" + thisCVRList[index].GetRowField(ExlField_CVData.CVPieceID).ToString();
    }

    /// <summary>
    /// Runs 0.22 s after the research tab opens, giving the scroll view a late reposition once its
    /// items exist.
    /// </summary>
    void RefreshCVPiece()
    {
        CVResearchListParent.transform.parent.GetComponent<UIScrollView>().RepositionLate();
    }

    /// <summary>
    /// Only while the guide manager is active, reports gettype() true and is on guide 27, the
    /// research scroll view is snapped to its start position.
    /// </summary>
    void SetDragAmount()
    {
        if (UIGuideMgr.Instance != null)
        {
            if (UIGuideMgr.gettype() && UIGuideMgr.Instance.GuideId == 27)
            {
                CVResearchListParent.transform.parent.GetComponent<UIScrollView>().SetDragAmount(0, 0, false);
            }
        }
    }
    void SendToGuide()
    {
        Game.C2CGuide();
    }


    void CVPieceRefreach()
    {
    }


    public void SetCVRTipsClose()
    {
    }

    /// <summary>
    /// Null-safe, and SetActive is only called when the state actually changes.
    /// </summary>
    void SetCanGetSpr(bool active)
    {
        if (CanGetSprObj != null)
        {
            if (CanGetSprObj.activeSelf != active)
            {
                CanGetSprObj.SetActive(active);
            }
        }
    }

    //设置是否有新皮肤
    public void SetNewSkinSprObj(bool active)
    {
        if (IsNewSkinSprObj != null)
        {
            if (IsNewSkinSprObj.activeSelf != active)
            {
                IsNewSkinSprObj.SetActive(active);
            }
        }
    }

    /// <summary>
    /// Creates the building upgrade list once under UpdatePanel and reuses it; it is re-initialised
    /// from BuildInfo each time, so InitStrongholdUI must have stored the building info first.
    /// </summary>
    void InitUpgrade()
    {
        if (buildingUpdateMgr == null)
        {
            GameObject jiancai = NGUITools.AddChild(UpdatePanel, BuildingUpdatePrefab);
            buildingUpdateMgr = jiancai.GetComponent<BuildingUpItemList>();
        }
        buildingUpdateMgr.Init(BuildInfo, BuildingCreateOrUpgradeState.EUpgrade);
    }

    /// <summary>
    /// When the skin data is missing, a loading indicator is opened and the data requested; the
    /// panel is then initialised by shipSkinInit, the OnShipSkinInitEvt handler, instead of here.
    /// </summary>
    void InitSkin()
    {
        if (Game.CVMgr.CurShipSkinInfo == null || Game.CVMgr.CurShipSkinInfo.currSkinInfo == null)
        {
            LittleLoading.Open(20);
            GameSendMsg.C2SShipSkinInfo();
        }
        else
        {
            if (CVSkinPanel != null) CVSkinPanel.Init();
        }
    }
    void shipSkinInit()
    {
        if (!gameObject.activeSelf)
            return;
        if (CVSkinPanel != null) CVSkinPanel.Init();
    }

    /// <summary>
    /// 刷新界面数据，以及更改指示灯
    /// </summary>
    /// <param name="cvInfo"></param>
    public void SetInfoShow(net_pb.S2CAirCraftCarrier cvInfo, bool isList, CVList cvList = null)
    {
        if (isList && cvList != null)
            curCVlist = cvList;
        curCVInfo = cvInfo;
        curCVProduceId = cvInfo.produceId;
        JudgeIfShowDecomposeBtn(cvInfo.produceId);
        curCVInfoId = cvInfo.infoId;
        curCVFormatinoId = cvInfo.formationId;
        curCVLine = ExlDataMgr.CVData.GetRowById(cvInfo.infoId);
        if (curCVLine == null)
            return;
		curCVNameStr = ExlDataMgr.GetTranslation(curCVLine.GetRowField(ExlField_CVData.CVName).ToString());

		curSellPriceStr = (int)curCVLine.GetRowField(ExlField_CVData.CVSale);
		
        // The label is text 5011 followed by the carrier's skill points.
        StrengthenBtnLabel.text = ExlDataMgr.GetText(5011) + " " + cvInfo.skillPoint.ToString();
        if (cvInfo.skillPoint > 0)
        {
            RedPoint.SetActive(true);
        }
        else
        {
            RedPoint.SetActive(false);
        }
    }

    /// <summary>
    /// Tints the quality background for values 1 to 6; any other value leaves the colour unchanged.
    /// </summary>
    void SetLv(int lv) //品阶
    {
        if (lv == 1)
        {
            CVPinZhiBgXiao2.color = Color.white;
        }
        else if (lv == 2)
        {
            CVPinZhiBgXiao2.color = new Color(58.0f / 255.0f, 255.0f / 255.0f, 87.0f / 255.0f);
        }
        else if (lv == 3)
        {
            CVPinZhiBgXiao2.color = new Color(96.0f / 255.0f, 222.0f / 255.0f, 255.0f / 255.0f);
        }
        else if (lv == 4)
        {
            CVPinZhiBgXiao2.color = new Color(255.0f / 255.0f, 0.0f, 237.0f / 255.0f);
        }
        else if (lv == 5)
        {
            CVPinZhiBgXiao2.color = new Color(255.0f / 255.0f, 181.0f / 255.0f, 49.0f / 255.0f);
        }
        else if (lv == 6)
        {
            Color co = new Color(255.0f / 255.0f, 24 / 255.0f, 24 / 255.0f);
            CVPinZhiBgXiao2.color = co;
        }

    }

    /// <summary>
    /// Uses curCVInfo, which is null until SetInfoShow has run.
    /// </summary>
    public void ShowDes()
    {
        ComponentBase cbase = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Base/CVDesPanel", _DEFAULT_UI_GENERATE_Z);
        ((CVDesPanel)cbase).Init(curCVInfo, false);
    }

    public bool IsClickSkinBtn
    {
        get
        {
            return isClickSkinBtn;
        }
    }

    //基地按钮被点击
    public void OnClickBaseBtn()
    {
        ShowRadioBtn(1);
        SetCVRTipsClose();
    }

    //研发按钮被点击
    public void OnClickResearchBtn()
    {
        if (!CheckBuildOpen((int)CheckSystemCode.CVResearch))
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-127006, false);
            if (isClickBaseBtn)
            {
                CVBaseBtn.GetComponent<UIRadioButton>().Set(true);
            }
            CVResearchBtn.GetComponent<UIRadioButton>().Set(false);
            if (isClickUpdateBtn)
            {
                CVUpdateBtn.GetComponent<UIRadioButton>().Set(true);
            }
            if (isClickSkinBtn)
            {
                CVSkinBtn.GetComponent<UIRadioButton>().Set(true);
            }
            if (isClickEquipBtn)
            {
                CVEquipBtn.GetComponent<UIRadioButton>().Set(true);
            }
        }
        else
        {
            OnClickResearchBtn1();
        }

    }

    /// <summary>
    /// Two gates in order: the equipment function itself, then the base level from config; either
    /// failure restores the previous tab buttons, and the second message carries the level that
    /// CheckEquipOpen just stored in equipLevel.
    /// </summary>
    public void OnClickEquipBtn()
    {
        if (!Game.FunctionMgr.JudgeCVEquipmentFunction())
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-13115, false);
            if (isClickBaseBtn)
            {
                CVBaseBtn.GetComponent<UIRadioButton>().Set(true);
            }
            CVEquipBtn.GetComponent<UIRadioButton>().Set(false);
            if (isClickUpdateBtn)
            {
                CVUpdateBtn.GetComponent<UIRadioButton>().Set(true);
            }
            if (isClickSkinBtn)
            {
                CVSkinBtn.GetComponent<UIRadioButton>().Set(true);
            }
            if (isClickResearchBtn)
            {
                CVResearchBtn.GetComponent<UIRadioButton>().Set(true);
            }
            return;
        }

        if (!CheckEquipOpen((int)CheckSystemCode.SpyCode))
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-127091, false, new object[] { equipLevel });
            if (isClickBaseBtn)
            {
                CVBaseBtn.GetComponent<UIRadioButton>().Set(true);
            }
            CVEquipBtn.GetComponent<UIRadioButton>().Set(false);
            if (isClickUpdateBtn)
            {
                CVUpdateBtn.GetComponent<UIRadioButton>().Set(true);
            }
            if (isClickSkinBtn)
            {
                CVSkinBtn.GetComponent<UIRadioButton>().Set(true);
            }
            if (isClickResearchBtn)
            {
                CVResearchBtn.GetComponent<UIRadioButton>().Set(true);
            }
        }
        else
        {
            OnClickEquipBtn1();
        }

    }

    void OnClickEquipBtn1()
    {
        ShowRadioBtn(3);
        // Whichever branch runs, the equipment dot ends hidden, because the activeSelf check below
        // turns off anything shown here.
        if (isFirstOpenEquip && Game.CVMgr.EquipAllRedDot())
        {
            CVEquipmentRedDot.SetActive(true);
        }
        isFirstOpenEquip = true;

        if (CVEquipmentRedDot.activeSelf)
        {
            CVEquipmentRedDot.SetActive(false);
        }

        InitCVEquiment();
        CVEquipPanel.GetComponent<ACEquipmentPanel>().SelectGuidedPage();
        Singleton<Game>.Instance.ChangeRadioButton2(0,
            CVEquipPanel.GetComponent<ACEquipmentPanel>().GuidedBtn.gameObject, (int)ButtonColorSet.CVBase);
    }

    //检查开启节点
    bool CheckEquipOpen(int configId)
    {
        bool isOpen = false;
        //CVBase等级
        ExlRow line = ExlDataMgr.GameConfig.GetRowById(configId);
        equipLevel = int.Parse(line.GetRowField(ExlField_GameConfig.Arg1).ToString());
        if (line != null && Game.CityMgr.BuildLevel(BuildingType.CVBase) >= equipLevel)
        {
            isOpen = true;
        }

        return isOpen;
    }

    //初始化装备界面
    void InitCVEquiment()
    {
        GameSendMsg.C2SCVEquipTouch(0, 0);
        CVEquipPanel.GetComponent<ACEquipmentPanel>().InitAllEquip(EquipmentOfType.Guided);
    }

    /// <summary>
    /// Opens the tab, fills the list, then runs three steps by name at 0.22, 0.3 and 0.5 s, so the
    /// scroll reposition happens before the drag reset and the guide call; renaming those methods
    /// breaks the Invoke calls.
    /// </summary>
    void OnClickResearchBtn1()
    {
        ShowRadioBtn(2);
        InitCVResearch();
        Invoke("RefreshCVPiece", 0.22f);
        Invoke("SetDragAmount", 0.3f);
        Invoke("SendToGuide", 0.5f);
    }

    /// <summary>
    /// Reads the required level from Arg2 of the config row into _level; the feature is open only
    /// if the base building reaches it and its unlock value is above zero. A missing config row
    /// returns false.
    /// </summary>
    bool CheckBuildOpen(int configId)
    {
        net_pb.S2CBuildingInfo info = null;
        bool isOpen = false;
        ExlRow line = ExlDataMgr.GameConfig.GetRowById(configId);
        if (line != null)
        {
            _level = int.Parse(line.GetRowField(ExlField_GameConfig.Arg2).ToString());
            info = Game.CityMgr.GetBuildingInfoById((int)BuildingType.CVBase);
            if (info.level >= _level && info.unlock > 0)
            {
                isOpen = true;
            }
        }
        return isOpen;
    }

    //升级按钮被点击
    public void OnClickUpdateBtn()
    {
        ShowRadioBtn(5);
        InitUpgrade();
        Game.C2CGuide();
        CVBaseBtn.GetComponent<UIRadioButton>().Set(false);
        SetGuide(false);
        WorldUIMain.Instance.HideWeakGuide();
        WorldUIMain.Instance.OpenSecondWeakGuide();
    }

    //涂装按钮被点击
    public void OnClickSkinBtn()
    {
        if (!CheckBuildOpen((int)CheckSystemCode.CVSkin))
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-13115, false);
            if (isClickResearchBtn)
            {
                CVResearchBtn.GetComponent<UIRadioButton>().Set(true);
            }
            if (isClickBaseBtn)
            {
                CVBaseBtn.GetComponent<UIRadioButton>().Set(true);
            }
            if (isClickUpdateBtn)
            {
                CVUpdateBtn.GetComponent<UIRadioButton>().Set(true);
            }
            if (isClickEquipBtn)
            {
                CVEquipBtn.GetComponent<UIRadioButton>().Set(true);
            }
            CVSkinBtn.GetComponent<UIRadioButton>().Set(false);
        }
        else
        {
            OnClickSkinBtn1();
        }
    }

    public void OnClickSkinBtn1()
    {
        ShowRadioBtn(4);
        InitSkin();
    }

    /// <summary>
    /// 当点击左箭头 
    /// </summary>
    public void OnClickLeft()
    {
        int index = GetIndex();
        if (Children.ContainsKey(index - 1))
        {
            if ((CVListObj2.transform.localPosition.x > -340) || (CVListObj2.transform.localPosition.x < 340))
            {
                CVListObj2.Init(Children[index - 1], index - 1, 1);
                DisplayUpQualityRedDot(Children[index - 1]);
                CVListObj2.Move(1);
                CVListObj1.Move(2);
                JudgeLevelRedDot();
            }
        }
        else if (Children.ContainsKey(index - 2))
        {
            if ((CVListObj2.transform.localPosition.x > -340) || (CVListObj2.transform.localPosition.x < 340))
            {
                CVListObj2.Init(Children[index - 2], index - 2, 1);
                DisplayUpQualityRedDot(Children[index - 2]);
                CVListObj2.Move(2);
                CVListObj1.Move(1);
                JudgeLevelRedDot();
            }
        }

    }

    /// <summary>
    /// 当点击右箭头 
    /// </summary>
    public void OnClickRight()
    {
        int index = GetIndex();
        if (Children.ContainsKey(index + 1))
        {
            if ((CVListObj2.transform.localPosition.x > -340) || (CVListObj2.transform.localPosition.x < 340))
            {
                CVListObj2.Init(Children[index + 1], index + 1, 1);
                DisplayUpQualityRedDot(Children[index + 1]);
                CVListObj2.Move(4);
                CVListObj1.Move(3);
                JudgeLevelRedDot();
            }
        }
        else if (Children.ContainsKey(index + 2))
        {
            if ((CVListObj2.transform.localPosition.x > -340) || (CVListObj2.transform.localPosition.x < 340))
            {
                CVListObj2.Init(Children[index + 2], index + 2, 1);
                DisplayUpQualityRedDot(Children[index + 2]);
                CVListObj2.Move(4);
                CVListObj1.Move(3);
                JudgeLevelRedDot();
            }
        }

    }

    /// <summary>
    /// 重置两个ListObj的位置
    /// </summary>
    void ListObjReSet()
    {
        CVListObj1.Move(101);
        CVListObj2.Move(102);
    }

    //初始化位置
    void InitPosition()
    {
        if (Children.ContainsKey(1))
        {
        }
    }

    //获得当前的CV信息对应的 Index
    int GetIndex()
    {
        if (CVListObj1 != null && CVListObj1.CVProduceId == curCVProduceId)
        {
            return CVListObj1.curIndex;
        }
        else if (CVListObj2 != null && CVListObj2.CVProduceId == curCVProduceId)
        {
            return CVListObj2.curIndex;
        }
        return -100;
    }

    //强化按钮被点击
    public void OnClickStrengthBtn()
    {
        ComponentBase cbase = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Base/CVSkillPanel", _DEFAULT_UI_GENERATE_Z);
        ((CVSkillPanel)cbase).InitCVSkillTree(curCVProduceId, curCVInfoId);

    }

    /// <summary>
    /// Opens the upgrade panel for the selected carrier, passing the HeroExp item box as an int.
    /// </summary>
    public void OnClickUpgrade()
    {
        ItemBox itemBox = ItemBox.HeroExp;

        ComponentBase cbase = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Base/CVUpgradePanel", _DEFAULT_UI_GENERATE_Z, 0);
        ((CVUpgradePanel)cbase).transform.localPosition = new Vector3(cbase.transform.localPosition.x, cbase.transform.localPosition.y, _DEFAULT_UI_GENERATE_Z);
        if (cbase == null)
            return;
        ((CVUpgradePanel)cbase).Init(Game.CVMgr.GetCVInfoByProduceId(curCVProduceId), (int)itemBox);
    }

    /// <summary>
    /// Checks in order: the maximum quality for the carrier's info id and quality, then the base
    /// level against Arg1 of the quality config, whose message carries that level.
    /// </summary>
    public void OnClickUpQua()
    {
        net_pb.S2CAirCraftCarrier cvInfo = Children[GetIndex()];
        if (Game.CVMgr.JudgeQualityMaxLevel(cvInfo.infoId, cvInfo.colorQuality))
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-127049, false);
            return;
        }

        //判断是否达到开启条件
        int neededLevel = int.Parse(ExlField_GameConfig.GetArg1((int)CheckSystemCode.CVQuality));
        if (Game.CityMgr.BuildLevel(BuildingType.CVBase) < neededLevel)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-127048, false, new object[] { neededLevel });
            return;
        }

        ComponentBase cBase = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Base/CVBaseClassUIPrefab", _DEFAULT_UI_GENERATE_Z);
        cBase.InitUI(new object[] { Children[GetIndex()] });
    }

    //是否显示分解按钮
    void JudgeIfShowDecomposeBtn(int cvid)
    {
        net_pb.S2CAirCraftCarrier cvInfo = Game.CVMgr.GetCVInfoByProduceId(curCVProduceId);
        Vector3 redPointPos = Vector3.zero;

        CVLevelUpBtn.gameObject.transform.localPosition = new Vector3(240, 75, 0);
        CVStrengthBtn.gameObject.transform.localPosition = new Vector3(-80, 75, 0);
        CVQualityBtn.gameObject.transform.localPosition = new Vector3(80, 75, 0);

        CVLevelUpBtn.tweenTarget.gameObject.GetComponent<UISprite>().width = 157;
        CVStrengthBtn.tweenTarget.gameObject.GetComponent<UISprite>().width = 157;
        CVQualityBtn.tweenTarget.gameObject.GetComponent<UISprite>().width = 157;

        CVLevelUpBtn.gameObject.GetComponent<BoxCollider>().size = new Vector3(150, 66, 0);
        CVStrengthBtn.gameObject.GetComponent<BoxCollider>().size = new Vector3(150, 66, 0);
        CVQualityBtn.gameObject.GetComponent<BoxCollider>().size = new Vector3(150, 66, 0);
        redPointPos = new Vector3(60, 21.4f, 0);

        // Without decomposition the three remaining buttons spread to -205, 0 and 205 with wider
        // sprites and colliders, and the dots move to x 81 to sit on the wider buttons.
        if (cvInfo == null || (cvInfo != null && !ExlField_CVData.JudgeIfDecompose(cvInfo.infoId)) || !Game.FunctionMgr.JudgeIfCanDecomposeAC())
        {
            CVDecomposeBtn.gameObject.SetActive(false);
            CVLevelUpBtn.gameObject.transform.localPosition = new Vector3(-205, 75, 0);
            CVStrengthBtn.gameObject.transform.localPosition = new Vector3(0, 75, 0);
            CVQualityBtn.gameObject.transform.localPosition = new Vector3(205, 75, 0);
            CVLevelUpBtn.tweenTarget.gameObject.GetComponent<UISprite>().width = 192;
            CVStrengthBtn.tweenTarget.gameObject.GetComponent<UISprite>().width = 192;
            CVQualityBtn.tweenTarget.gameObject.GetComponent<UISprite>().width = 192;
            CVLevelUpBtn.gameObject.GetComponent<BoxCollider>().size = new Vector3(200, 66, 0);
            CVStrengthBtn.gameObject.GetComponent<BoxCollider>().size = new Vector3(200, 66, 0);
            CVQualityBtn.gameObject.GetComponent<BoxCollider>().size = new Vector3(200, 66, 0);

            redPointPos = new Vector3(81, 21.4f, 0);
        }
        else
        {
            CVDecomposeBtn.gameObject.SetActive(true);
            CVDecomposeBtn.gameObject.transform.localPosition = new Vector3(-240, 75, 0);
            CVDecomposeBtn.isEnabled = true;
        }
       
        RedPoint.gameObject.transform.localPosition = redPointPos;
        LevelRedDot.gameObject.transform.localPosition = redPointPos;
        UpQualityRedDot.gameObject.transform.localPosition = redPointPos;
    }

    /// <summary>
    /// Refuses when the formation list holds exactly one entry, and refuses unless the carrier is
    /// resting and not in the alert formation.
    /// </summary>
    public void OnClickDecompose()
    {
        if (Game.DockMgr.WarShipFormation.Count == 1)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-127116, false);
            return;
        }
        net_pb.S2CAirCraftCarrier cvInfo = Game.CVMgr.GetCVInfoByProduceId(curCVProduceId);
        // Equivalent to: state is not resting, or the carrier's formation is the alert formation.
        if (cvInfo.state != (int)CVState.ACRest || (cvInfo.state == (int)CVState.ACRest && cvInfo.formationId == Game.DockMgr.AlertFormationID))
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-127113, false);
            return;
        }
        ComponentBase cBase = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Base/CVDecomposeUI", _DEFAULT_UI_GENERATE_Z);
        CVDecomposeUI tempCVDecomposeUI = (CVDecomposeUI)cBase;
        tempCVDecomposeUI.InitCVDecomposeUI(cvInfo, true);
    }

    /// <summary>
    /// Closes the loading indicator in every case, but only a carrier with a config row clears all
    /// open panels and windows, shows the success panel under the city UI and pushes the new-ship
    /// message with its image id.
    /// </summary>
    void GetCV(net_pb.S2CAirCraftCarrier newinfo)
    {
        if (!gameObject.activeSelf)
            return;
        LittleLoading.Close();
        ExlRow line = ExlDataMgr.CVData.GetRowById(newinfo.infoId);
        if (line != null)
        {
            WorldUIMain.Instance.CloseAllUIPanel();
            WorldUIMain.Instance.CloseAllWindows();
            GameObject CVgetSuccessUI = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Base/CVGetSuccessPanel", false);
            GameObject obj = NGUITools.AddChild(WorldUIMain.Instance.CenterCityUI, CVgetSuccessUI);
            obj.GetComponent<CVGetSuccessUI>().Init(line, newinfo.colorQuality);
            Singleton<MessageTotalMgr>.Instance.PushMessage(
                MessageTotalMgr.MSGTYPE.CVBASE_GETNEWSHIP, false, new object[] { line.GetRowField(ExlField_CVData.CVImageID) });
        }
    }

    /// <summary>
    /// Defers the decision by 0.5 s; the bool overload below is the direct on/off switch.
    /// </summary>
    void SetGuide()
    {
        Invoke("SetGuide2", 0.5f);
    }
    /// <summary>
    /// Shows the finger only when the building is level 2 and the guide manager is absent or does
    /// not report an exit; needs BuildInfo to be set.
    /// </summary>
    void SetGuide2()
    {
        int temp = BuildInfo.level;
        if (temp != 2)
        {
            SetGuide(false);
            return;
        }
        else
        {
            if (UIGuideMgr.Instance != null && UIGuideMgr.Instance.ISGuideforExit())
            {
                SetGuide(false);
                return;
            }
            SetGuide(true);
        }
    }

    /// <summary>
    /// Null-safe because the finger object is optional.
    /// </summary>
    void SetGuide(bool temp)
    {
        if (GuideFingerObj == null)
            return;
        GuideFingerObj.SetActive(temp);
    }

    void CancleGuide(bool temp)
    {
        if (!gameObject.activeSelf)
            return;
        SetGuide(false);
    }

    //判断是否显示升级小红点
    void JudgeLevelRedDot()
    {
        if (LevelRedDot == null)
            return;
        if (Game.ItemsMgr.ContainsItemByBoxId((int)ItemBox.CVLevelUpMat))
        {
            LevelRedDot.gameObject.SetActive(true);
        }
        else
        {
            LevelRedDot.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Any item change may affect both level materials and quality requirements, so both dots are
    /// recomputed for the current slot.
    /// </summary>
    void ItemS2CUpdate(int itemId)
    {
        if (!gameObject.activeSelf)
            return;
        JudgeLevelRedDot();
        DisplayUpQualityRedDot(Children[GetIndex()]);

    }

    /// <summary>
    /// 显示CV升级小红点
    /// </summary>
    void DisplayUpQualityRedDot(net_pb.S2CAirCraftCarrier info)
    {
        if (Game.CVMgr.JudgeCanUpQua(info))
        {
            if (!UpQualityRedDot.gameObject.activeSelf)
                UpQualityRedDot.gameObject.SetActive(true);
        }
        else
        {
            if (UpQualityRedDot.gameObject.activeSelf)
                UpQualityRedDot.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 值发生变化的回调
    /// </summary>
    /// <param name="type"></param>
    void OnResourceUpdate(int type)
    {
        if (!gameObject.activeSelf)
            return;
        GameDebug.Log(type + " : " + Singleton<Game>.Instance.ClientRoleInfo.uranium);

        switch (type)
        {
            case 1:
                DisplayUpQualityRedDot(Children[GetIndex()]);
                break;
        }
    }

    public void OpenEquipmentArchive()
    {
        ComponentBase cbase = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Equipment/EquipmentArchive", _DEFAULT_UI_GENERATE_Z);
        if (cbase == null)
            return;
    }

    /// <summary>
    /// Type codes: 1 base, 2 research, 3 equipment, 4 skin, 5 upgrade; for 1 to 5 exactly one flag
    /// is true, other values clear them all. The selected button gets style 0, the rest style 1;
    /// the bottom background hides only on the skin tab.
    /// </summary>
    void ShowRadioBtn(int type)
    {
        isClickBaseBtn = type == 1;
        isClickResearchBtn = type == 2;
        isClickEquipBtn = type == 3;
        isClickSkinBtn = type == 4;
        isClickUpdateBtn = type == 5;
        CVBaseBtn.GetComponent<UIRadioButton>().Set(isClickBaseBtn);
        CVResearchBtn.GetComponent<UIRadioButton>().Set(isClickResearchBtn);
        CVEquipBtn.GetComponent<UIRadioButton>().Set(isClickEquipBtn);
        CVSkinBtn.GetComponent<UIRadioButton>().Set(isClickSkinBtn);
        CVUpdateBtn.GetComponent<UIRadioButton>().Set(isClickUpdateBtn);

        //改变高宽
        Singleton<Game>.Instance.ChangeRadioButton(isClickBaseBtn ? 0 : 1, CVBaseBtn, (int)ButtonColorSet.CVBase);
        Singleton<Game>.Instance.ChangeRadioButton(isClickResearchBtn ? 0 : 1, CVResearchBtn, (int)ButtonColorSet.CVBase);
        Singleton<Game>.Instance.ChangeRadioButton(isClickEquipBtn ? 0 : 1, CVEquipBtn, (int)ButtonColorSet.CVBase);
        Singleton<Game>.Instance.ChangeRadioButton(isClickSkinBtn ? 0 : 1, CVSkinBtn, (int)ButtonColorSet.CVBase);
        Singleton<Game>.Instance.ChangeRadioButton(isClickUpdateBtn ? 0 : 1, CVUpdateBtn, (int)ButtonColorSet.CVBase);
        BaseBottomBtn.SetActive(isClickBaseBtn);
        BaseBottomBg.SetActive(!isClickSkinBtn);
        ResearchBottomLab.gameObject.SetActive(isClickResearchBtn);
        EquipBottomBtn.SetActive(isClickEquipBtn);
        DelayOpenPanel(type);
        CVBaseSpritePanel.SetActive(isClickBaseBtn);

    }


    /// <summary>
    /// Hides every existing tab panel first, then lets OpenPanel show or create only the selected
    /// one.
    /// </summary>
    void DelayOpenPanel(int type)
    {
        if (CVBasePanel != null)
        {
            CVBasePanel.SetActive(false);
        }
        if (CVResearchPanel != null)
        {
            CVResearchPanel.SetActive(false);
        }
        if (CVEquipPanel != null)
        {
            CVEquipPanel.SetActive(false);
        }
        if (CVSkinPanel != null)
        {
            CVSkinPanel.gameObject.SetActive(false);
        }
        if (CVUpdatePanel != null)
        {
            CVUpdatePanel.gameObject.SetActive(false);
        }
        OpenPanel("Prefabs/Base/CVBasePanel", CVBasePanel, type, isClickBaseBtn);
        OpenPanel("Prefabs/Base/ResearchPanel", CVResearchPanel, type, isClickResearchBtn);
        OpenPanel("Prefabs/Base/EquipmentPanel", CVEquipPanel, type, isClickEquipBtn);
        OpenPanel("Prefabs/Base/SkinPanel", CVSkinPanel == null ? null : CVSkinPanel.gameObject, type, isClickSkinBtn);
        OpenPanel("Prefabs/Base/UpdatePanel", CVUpdatePanel, type, isClickUpdateBtn);


    }

    /// <summary>
    /// True from OnEnable until InitCV runs with a base panel set.
    /// </summary>
    bool isFirstCVBasePanel = true;
    /// <summary>
    /// Creates the panel from its prefab under PanelParent with zero position and unit scale when
    /// none exists. The new instance is held only in the parameter; the Set...Info methods are what
    /// assign the matching fields.
    /// </summary>
    void OpenPanel(string panelPath, GameObject panelObj, int type, bool isOpen)
    {
        if (!isOpen)
        {
            if (panelObj != null) panelObj.SetActive(false);
        }
        else
        {
            if (panelObj == null)
            {
                panelObj = Instantiate(GameAssetCache.LoadPrefab(panelPath, false)) as GameObject;
                panelObj.transform.parent = PanelParent;
                panelObj.transform.localPosition = Vector3.zero;
                panelObj.transform.localScale = Vector3.one;
            }
            panelObj.SetActive(true);
            // Instantiate appends "(Clone)", so this matches only an instance created from the
            // CVBasePanel prefab; it is hidden until InitCV shows it so its show animation plays
            // then.
            if (panelObj.name == "CVBasePanel(Clone)" && isFirstCVBasePanel)
            {
                //先关闭再开启，保证实例化预制体时后显示动画
                panelObj.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Replaces the base widget references with those held by the given panel.
    /// </summary>
    public void SetCVBaseInfo(CVBasePanel cvBp)
    {
        CVBasePanel = cvBp._CVBasePanel;
        CVListObj1 = cvBp.CVListObj1;
        CVListObj2 = cvBp.CVListObj2;
        LeftCVBtn = cvBp.LeftCVBtn;
        RightCVBtn = cvBp.RightCVBtn;
        if (CVBaseSpritePanel != null)
        {
            CVBaseSpritePanel.SetActive(true);
        }

    }

    /// <summary>
    /// Takes the research widgets from the given panel and creates the wrap helper once, then
    /// subscribes UpdateItem and resets the scroll.
    /// </summary>
    public void SetCVResearchInfo(ResearchPanel rp)
    {
        CVResearchPanel = rp.CVResearchPanel;
        CVResearchListParent = rp.CVResearchListParent;
        cvResearchlistPrefab = rp.CVResearchListPre;

        if (wrapContent == null)
        {
            wrapContent = CVResearchListParent.GetComponent<UIWrapContent>();
        }
        if (WrapContentHelper == null)
        {
            WrapContentHelper = UIWrapContentHelper.Create(wrapContent);
        }

        if (WrapContentHelper != null)
        {
            WrapContentHelper.OnRenderEvent += UpdateItem;
            WrapContentHelper.ResetScroll();
        }
    }

    public void SetUpdateInfo(UpdatePanel up)
    {
        CVUpdatePanel = up.CVUpdatePanel;
        UpdatePanel = up._UpdatePanel;
    }

    public void SetSkinInfo(CVSkinUI cvSkinUI)
    {
        CVSkinPanel = cvSkinUI;
    }

    public void SetEquipInfo(ACEquipmentPanel acEp)
    {
        CVEquipPanel = acEp.gameObject;
    }

    [HideInInspector]
    public static int exchangeCVId = -1;

    /// <summary>
    /// -1 until SetInfoShow selects a carrier; it is the key used to match updates and list objects
    /// to the selection.
    /// </summary>
    int curCVProduceId = -1;
    string curCVNameStr = string.Empty;
    int curSellPriceStr = 0;

    net_pb.S2CAirCraftCarrier curCVInfo;
    int curCVInfoId;
    int curCVFormatinoId;
    int maxCount;
    bool isFrist = true;
    GameObject cvlistPrefab;
    GameObject cvResearchlistPrefab;
    ExlRow curCVLine;
    UIWrapContent wrapContent;
    UIWrapContentHelper WrapContentHelper;

    GameObject InfoUIPrefab;
    BuildingUpItemList buildingUpdateMgr;
    net_pb.S2CBuildingInfo BuildInfo;
    GameObject BuildingUpdatePrefab;

    public Transform PanelParent;               //Panel的父类
    bool isInit = false;
    bool isFirstOpenEquip = false;
    /// <summary>
    /// Slot number (from 1) to carrier data, rebuilt by InitCV from CVMgr's list order.
    /// </summary>
    Dictionary<int, net_pb.S2CAirCraftCarrier> Children = new Dictionary<int, net_pb.S2CAirCraftCarrier>();
    CVList curCVlist;
    /// <summary>
    /// Research rows shown in the wrap list, sorted by their sort field.
    /// </summary>
    List<ExlRow> thisCVRList = new List<ExlRow>();
    /// <summary>
    /// Pool of carousel items reused by GetFreeCVList.
    /// </summary>
    List<CVList> totalCVList = new List<CVList>();
    bool isClickBaseBtn = false;
    bool isClickUpdateBtn = false;
    bool isClickSkinBtn = false;
    bool isClickEquipBtn = false;

    /// <summary>
    /// Required level last read by CheckBuildOpen.
    /// </summary>
    int _level;
}
