/*
 * Builds a four-slot aircraft purchase page from one content-table row: InitAirGoldBuyItem reads
 * the row into PlaneEvolutionItems, creates one radio button per slot with a positive plane id,
 * then selects a default slot. ClickPlaneButton is the hub: for the chosen slot it resolves a
 * quality and aircraft row, then fills the icon, stars, attack grid, diagram and buffs, the needed
 * materials, the purchase mode and the blocking tips, in that order. PlaneEvolutionItems,
 * CurIndex, AirQuality, AirDataLine and the pooled UpNeedList are shared across these steps, so
 * InitAirGoldBuyItem must run before any click or item-update refresh. Separately, a five-second
 * timer flips the centered child between the attribute diagram and slider panels after each drag.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using net_pb;

/// <summary>
/// Plain record for one slot, filled by the per-slot InitPlaneEvolutionItems overload from the
/// columns whose suffix is the slot number; Id is the 1-based slot number (slot 0 gets Id 1).
/// </summary>
public class PlaneEvolutionItem
{
	public int Id;
	public int ButtonId;
	public string STitle;
	/// <summary>
	/// needid and needlv go to JudgeIFHavePlaneTypeIDAir; limitnum and limintgroup go to
	/// JudgeIFBeyondOwnAir in JudgeBtn.
	/// </summary>
	public int PlaneId, needid, needlv, limitnum;
	public string limintgroup;
	/// <summary>
	/// price is used as a pay group and matched against payGroup in the pay reward list; CostItem
	/// above zero selects item purchase when no gold or pay-group mode applies.
	/// </summary>
	public int price, CostItem, CostItemCount;
	public string Slogan;
	public string Acquire;
	/// <summary>
	/// A value of 1 makes SetUpNeedItem add extra material entries taken from the Replenish table.
	/// </summary>
	public int IfReplenish;
	/// <summary>
	/// Itemprice and BuyNum are copied into BuyItemStuffStrId and BuyItemStuffStrNum when an active
	/// material entry is short.
	/// </summary>
	public string Itemprice;
	/// <summary>
	/// Values greater than 1 select gold purchase ahead of every other mode; 0 or 1 leave the
	/// choice to price and CostItem.
	/// </summary>
	public int GoldNum;
	public string BuyNum;
}

public class AirGoldBuyItem : ComponentBase
{
	public GameObject UpNeed;
	public UIGrid UpNeedGrid;
	/// <summary>
	/// UpNeedItem is the entry prefab, loaded on first use; UpNeedList is a reuse pool whose active
	/// entries are read by SetGiftInfo for the enough check and handed to ItemCostUI.
	/// </summary>
	private GameObject UpNeedItem;
	private List<ACEvolutionNeedItem> UpNeedList = new List<ACEvolutionNeedItem>();//需要道具
	public UIButton UpBtn;//升级按钮
	public UISprite bacakground;
	public UILabel Title;
	public UILabel Subhead;//副标题
	public UILabel SloganLabel;//广告词
	public UILabel TimeLabel;//过期时间
	public UITexture AirIcon;
	public UIGrid Grid;
	public UIScrollView ScrollView;
	public UIGrid StarGrid;
	/// <summary>
	/// SetStars activates the first N entries of this array and hides the rest.
	/// </summary>
	public GameObject[] stars;
	public AttrDiagramMgr AirDiagramObj;
	public GameObject AtkBufferParent;
	public GameObject AddBufferParent;
	public GameObject AtkAreaParent;
	/// <summary>
	/// Container of all purchase controls; slot 0 hides it, and SetGiftInfo or JudgeBtn may hide it
	/// again after ClickPlaneButton shows it.
	/// </summary>
	public GameObject AllBuyBtns;
	public GameObject PayBtnByItem;
	public UILabel OffLabel;
	public UILabel PayBtnByItemLabel;
	public UICenterOnChild uiCenterOnChild;
	public UITexture AttrDiagramState;
	public UITexture AttrSliderState;
	public CommoObjMgr AttrDiagramMgrObj;
	public CommoObjMgr AttrSliderMgrObj;
	public UILabel PlaneAtkAreaLabel;
	public UILabel BuyTips;
	public UILabel GetWay;
	public GameObject ItemBuyAirBtn;
	public UILabel LabPayPriceAir;
	public GameObject BuyBtn;
    
	private string AiriconStr = string.Empty;
	/// <summary>
	/// Quality for the selected slot, replaced on every click; SetUpNeedMaterialItem does nothing
	/// while it is below 2.
	/// </summary>
	private int AirQuality = 1;
    private string CostItemIconStr = string.Empty;
	private ExlRow WorkContentline;
	private ExlRow AirDataLine;	
    private ExlRow PlaneEvolutionLine;
    /// <summary>
    /// PlaneID of the selected slot's quality-specific aircraft row, set in InitAirInfo and read by
    /// SetBuff, so it differs from the slot's plane type id.
    /// </summary>
    private int PlaneId;
    /// <summary>
    /// Fixed slot count; it sizes both PlaneEvolutionItems and ClassBtn and matches the four
    /// numbered column groups read from the content row.
    /// </summary>
    private int EvolutionContent = 4;
    private PlaneEvolutionItem[] PlaneEvolutionItems;
	private UIRadioButton[] ClassBtn;
    
	private S2CPayReward CurPayReward; //当前飞机绑定的礼包
	private int curPayId;
	public Product_Pay payItemInfo;
	private string priceStr;
	private Texture change_hui_ad;
	private Texture change_lan_ad;
	private GameObject ButtonPrefab;
    private int EvolutionContentId;
    /// <summary>
    /// Plane type id of the selected slot, set in SetGiftInfo; sent with the item evolution request
    /// and mapped to a make id in OnClickBuyAirBtn.
    /// </summary>
    private int Evolutoionid;
    private int CostItem;
    private int CostItemCount;
    /// <summary>
    /// Slot last shown by ClickPlaneButton; Refreshnum redraws this slot, and it starts at 0.
    /// </summary>
    private int CurIndex;
    private int CVGoldCost;
    private GameObject BufferItem;
    /// <summary>
    /// One pool shared by both buff parents; a reused entry is reparented to whichever parent the
    /// caller asks for.
    /// </summary>
    private List<GameObject> BuffetItemList = new List<GameObject>();
    /// <summary>
    /// Number of entries placed under each parent during the current SetBuff pass, used to stack
    /// them vertically; SetBuff zeroes both before placing.
    /// </summary>
    private int AtkBufferNum = 0;
    private int AddBufferNum = 0;
    private string BuyItemStuffStrId;
    private string BuyItemStuffStrNum;
    /// <summary>
    /// Result of the last item-mode enough check in SetGiftInfo; EvolutionByItemOk sends the
    /// request only while it is true.
    /// </summary>
    private bool ItemEnough = true;
    private bool _initActivtying;
    /// <summary>
    /// True when the slider panel is the centered one; OnDragFinished sets it from the scroll
    /// position and Update flips it after each automatic switch.
    /// </summary>
    private bool isSlider;
    /// <summary>
    /// Snapshot taken only when SetUpNeedItem runs, then passed to the item buy panel by
    /// OpenItemPenl; when the need check fails for a slot, these still describe an earlier slot.
    /// </summary>
    private int _index;
    private int _EvolutionaryQuality;
    private PlaneEvolutionItem[] _PlaneEvolutionItems;

    /// <summary>
    /// The item-update subscription lives from Awake to OnDestroy, so updates arrive even while the
    /// object is hidden; Refreshnum filters those out. The two textures are loaded once because the
    /// fields start null.
    /// </summary>
    void Awake()
    {
        Game.Instance.S2CUpdateItemEvent += Refreshnum;
        if (change_hui_ad== null)
        {
            change_hui_ad = GameAssetCache.LoadTexture("Textures/Pay/TY-qiehuanxiaodian-hui", true, true, true, true, true, null, null);
        }
        if (change_lan_ad== null)
        {
            change_lan_ad = GameAssetCache.LoadTexture("Textures/Pay/TY-qiehuanxiaodian-lan", true, true, true, true, true, null, null);
        }
		BufferItem = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Factory/AirBufferItem", false, true, true);
    }

    void OnDestroy()
    {
        // Without this removal the game's event would keep calling into a destroyed component.
        Game.Instance.S2CUpdateItemEvent -= Refreshnum;
    }

    void OnEnable()
    {
		// Pairing this with OnDisable keeps the drag handler attached only while enabled and stops
		// it from being added twice.
		uiCenterOnChild.onFinished += OnDragFinished;
    }

	void OnDisable()
	{
		uiCenterOnChild.onFinished -= OnDragFinished;
	}

	bool bolChange = false;
	/// <summary>
	/// Countdown in seconds; zero means idle, and TweenPositionFinish arms it to 5.
	/// </summary>
	float changeTimes = 0;
	/// <summary>
	/// RealTime.deltaTime ignores the time scale, so the switch continues while the game is paused.
	/// Example: with changeTimes at 0.3 and a 0.5 s frame it drops to -0.2, is rearmed to 5, the
	/// other panel is centered and isSlider flips, so switching repeats every five seconds.
	/// </summary>
	void Update()
	{
		if (changeTimes > 0)
		{
			changeTimes -= RealTime.deltaTime;
			if (changeTimes <= 0)
			{
				changeTimes = 5f;
				changeItem();
				isSlider = !isSlider;
			}
		}
	}

	/// <summary>
	/// The centered child must carry a CommoObjMgr, otherwise nothing changes. The parent's local x
	/// decides which panel is visible: above -350 the diagram indicator gets the highlighted
	/// texture and isSlider is false, at or below it the slider indicator does; the timer is then
	/// rearmed so the automatic switch waits five seconds after a drag.
	/// </summary>
	void OnDragFinished()
	{
		CommoObjMgr mgr = uiCenterOnChild.centeredObject.GetComponent<CommoObjMgr>();
		if (mgr == null)
		{
			return;
		}
		int toCenterId = mgr.CenterOnId;
		if(uiCenterOnChild.transform.parent.localPosition.x > -350)
		{
		    AttrDiagramState.mainTexture = change_lan_ad;
		    AttrSliderState.mainTexture = change_hui_ad;
		    isSlider = false;
		}
		else
		{
		    AttrDiagramState.mainTexture = change_hui_ad;
		    AttrSliderState.mainTexture = change_lan_ad;
		    isSlider = true;
		}
        
        TweenPositionFinish();
	}

    private void TweenPositionFinish()
    {
        changeTimes = 5f;
        bolChange = true;
    }

	/// <summary>
	/// Centers the panel opposite to the current state: while the slider is shown (isSlider true)
	/// it moves to the diagram; Update flips isSlider afterwards so the flag matches again.
	/// </summary>
	private void changeItem()
	{
		if(isSlider)
		{
            uiCenterOnChild.CenterOn(AttrDiagramMgrObj.transform);
		}
		else
		{
            uiCenterOnChild.CenterOn(AttrSliderMgrObj.transform);
		}
	}
    /// <summary>
    /// 初始化页面左侧的选项按钮
    /// </summary>
    public void InitAirGoldBuyItem(EvolutionInfo Info)
    {
        WorkContentline = ExlDataMgr.WorkContent.GetRowById(Info.ContentId);
        if (WorkContentline == null)
        {
            return;
        }
        if (EvolutionContentId != Info.ContentId)
        {
            Subhead.text = ExlDataMgr.GetTranslation(WorkContentline.GetRowField(ExlField_WorkContent.SubHeading).ToString());
            InitPlaneEvolutionItems(WorkContentline);
            InitButtons(PlaneEvolutionItems);
        }
        InitDefaultOnclick(Info.FrisInitClass);
    }

    /// <summary>
    /// 初始化底层数据物件
    /// </summary>
    /// <param name="line"></param>
    public void InitPlaneEvolutionItems(ExlRow line)
    {
        if (line == null) { return; }

        // A fresh array on every call, so the overload below always creates new records here and
        // old slot data is dropped.
        PlaneEvolutionItems = new PlaneEvolutionItem[EvolutionContent];

        int CLass_1 = (int)line.GetRowField(ExlField_WorkContent.Class_1);
        int CLass_2 = (int)line.GetRowField(ExlField_WorkContent.Class_2);
        int CLass_3 = (int)line.GetRowField(ExlField_WorkContent.Class_3);
        int CLass_4 = (int)line.GetRowField(ExlField_WorkContent.Class_4);

        string Title_1 = line.GetRowField(ExlField_WorkContent.Page_1).ToString();
        string Title_2 = line.GetRowField(ExlField_WorkContent.Page_2).ToString();
        string Title_3 = line.GetRowField(ExlField_WorkContent.Page_3).ToString();
        string Title_4 = line.GetRowField(ExlField_WorkContent.Page_4).ToString();

        int Price_1 = (int)line.GetRowField(ExlField_WorkContent.Price_1);
        int Price_2 = (int)line.GetRowField(ExlField_WorkContent.Price_2);
        int Price_3 = (int)line.GetRowField(ExlField_WorkContent.Price_3);
        int Price_4 = (int)line.GetRowField(ExlField_WorkContent.Price_4);

        int CostItem_1 = (int)line.GetRowField(ExlField_WorkContent.ConsumeID_1);
        int CostItem_2 = (int)line.GetRowField(ExlField_WorkContent.ConsumeID_2);
        int CostItem_3 = (int)line.GetRowField(ExlField_WorkContent.ConsumeID_3);
        int CostItem_4 = (int)line.GetRowField(ExlField_WorkContent.ConsumeID_4);

        int CostItemCount_1 = (int)line.GetRowField(ExlField_WorkContent.ConsumeNumber_1);
        int CostItemCount_2 = (int)line.GetRowField(ExlField_WorkContent.ConsumeNumber_2);
        int CostItemCount_3 = (int)line.GetRowField(ExlField_WorkContent.ConsumeNumber_3);
        int CostItemCount_4 = (int)line.GetRowField(ExlField_WorkContent.ConsumeNumber_4);

        int NeedId_1 = (int)line.GetRowField(ExlField_WorkContent.PreNeed_1);
        int NeedLevel_1 = (int)line.GetRowField(ExlField_WorkContent.PreNeed_Level_1);
        string LimitGroup_1 = line.GetRowField(ExlField_WorkContent.LimitGroup_1).ToString();
        int LimitNum_1 = (int)line.GetRowField(ExlField_WorkContent.LimitNum_1);
        int NeedId_2 = (int)line.GetRowField(ExlField_WorkContent.PreNeed_2);
        int NeedLevel_2 = (int)line.GetRowField(ExlField_WorkContent.PreNeed_Level_2);
        string LimitGroup_2 = line.GetRowField(ExlField_WorkContent.LimitGroup_2).ToString();
        int LimitNum_2 = (int)line.GetRowField(ExlField_WorkContent.LimitNum_2);
        int NeedId_3 = (int)line.GetRowField(ExlField_WorkContent.PreNeed_3);
        int NeedLevel_3 = (int)line.GetRowField(ExlField_WorkContent.PreNeed_Level_3);
        string LimitGroup_3 = line.GetRowField(ExlField_WorkContent.LimitGroup_3).ToString();
        int LimitNum_3 = (int)line.GetRowField(ExlField_WorkContent.LimitNum_3);
        int NeedId_4 = (int)line.GetRowField(ExlField_WorkContent.PreNeed_4);
        int NeedLevel_4 = (int)line.GetRowField(ExlField_WorkContent.PreNeed_Level_4);
        string LimitGroup_4 = line.GetRowField(ExlField_WorkContent.LimitGroup_4).ToString();
        int LimitNum_4 = (int)line.GetRowField(ExlField_WorkContent.LimitNum_4);

        string Slogan_1 = line.GetRowField(ExlField_WorkContent.Slogan_1).ToString();
        string Slogan_2 = line.GetRowField(ExlField_WorkContent.Slogan_2).ToString();
        string Slogan_3 = line.GetRowField(ExlField_WorkContent.Slogan_3).ToString();
        string Slogan_4 = line.GetRowField(ExlField_WorkContent.Slogan_4).ToString();

        string Acquire_1 = line.GetRowField(ExlField_WorkContent.Acquire_1).ToString();
        string Acquire_2 = line.GetRowField(ExlField_WorkContent.Acquire_2).ToString();
        string Acquire_3 = line.GetRowField(ExlField_WorkContent.Acquire_3).ToString();
        string Acquire_4 = line.GetRowField(ExlField_WorkContent.Acquire_4).ToString();

        int IfReplenish_1 = (int)line.GetRowField(ExlField_WorkContent.IfReplenish_1);
        int IfReplenish_2 = (int)line.GetRowField(ExlField_WorkContent.IfReplenish_2);
        int IfReplenish_3 = (int)line.GetRowField(ExlField_WorkContent.IfReplenish_3);
        int IfReplenish_4 = (int)line.GetRowField(ExlField_WorkContent.IfReplenish_4);

        string ItemPrice_1 = line.GetRowField(ExlField_WorkContent.ItemPrice_1).ToString();
        string ItemPrice_2 = line.GetRowField(ExlField_WorkContent.ItemPrice_2).ToString();
        string ItemPrice_3 = line.GetRowField(ExlField_WorkContent.ItemPrice_3).ToString();
        string ItemPrice_4 = line.GetRowField(ExlField_WorkContent.ItemPrice_4).ToString();

        int GoldNum_1 = (int)line.GetRowField(ExlField_WorkContent.GoldNum_1);
        int GoldNum_2 = (int)line.GetRowField(ExlField_WorkContent.GoldNum_2);
        int GoldNum_3 = (int)line.GetRowField(ExlField_WorkContent.GoldNum_3);
        int GoldNum_4 = (int)line.GetRowField(ExlField_WorkContent.GoldNum_4);

        string BuyNum_1 = line.GetRowField(ExlField_WorkContent.BuyNum_1).ToString();
        string BuyNum_2 = line.GetRowField(ExlField_WorkContent.BuyNum_2).ToString();
        string BuyNum_3 = line.GetRowField(ExlField_WorkContent.BuyNum_3).ToString();
        string BuyNum_4 = line.GetRowField(ExlField_WorkContent.BuyNum_4).ToString();

        InitPlaneEvolutionItems(0, CLass_1, Title_1, CostItem_1, CostItemCount_1, Price_1, NeedId_1, NeedLevel_1, LimitGroup_1, LimitNum_1, Slogan_1, Acquire_1, IfReplenish_1, ItemPrice_1, GoldNum_1, BuyNum_1);
        InitPlaneEvolutionItems(1, CLass_2, Title_2, CostItem_2, CostItemCount_2, Price_2, NeedId_2, NeedLevel_2, LimitGroup_2, LimitNum_2, Slogan_2, Acquire_2, IfReplenish_2, ItemPrice_2, GoldNum_2, BuyNum_2);
        InitPlaneEvolutionItems(2, CLass_3, Title_3, CostItem_3, CostItemCount_3, Price_3, NeedId_3, NeedLevel_3, LimitGroup_3, LimitNum_3, Slogan_3, Acquire_3, IfReplenish_3, ItemPrice_3, GoldNum_3, BuyNum_3);
        InitPlaneEvolutionItems(3, CLass_4, Title_4, CostItem_4, CostItemCount_4, Price_4, NeedId_4, NeedLevel_4, LimitGroup_4, LimitNum_4, Slogan_4, Acquire_4, IfReplenish_4, ItemPrice_4, GoldNum_4, BuyNum_4);
    }
	
    /// <summary>
    /// Overwrites every field of one slot; Id is index + 1, the value InitDefaultOnclick compares
    /// against the requested default.
    /// </summary>
    private void InitPlaneEvolutionItems(int index, int PlaneId, string STitle, int CostItemId, int CistItemCount, int price, int needid, int needlevel, string limitgroup, int limitnum, string slogan, string Acquire, int ifReplenish, string ItemPrice, int goldNum, string buyNum)
    {
        if (PlaneEvolutionItems[index] == null)
        {
            PlaneEvolutionItems[index] = new PlaneEvolutionItem();
        }
        PlaneEvolutionItems[index].Id = index + 1;
        PlaneEvolutionItems[index].PlaneId = PlaneId;
        PlaneEvolutionItems[index].STitle = STitle;
        PlaneEvolutionItems[index].price = price;
        PlaneEvolutionItems[index].CostItem = CostItemId;
        PlaneEvolutionItems[index].CostItemCount = CistItemCount;
        PlaneEvolutionItems[index].needid = needid;
        PlaneEvolutionItems[index].needlv = needlevel;
        PlaneEvolutionItems[index].limintgroup = limitgroup;
        PlaneEvolutionItems[index].limitnum = limitnum;
        PlaneEvolutionItems[index].Slogan = slogan;
        PlaneEvolutionItems[index].Acquire = Acquire;
        PlaneEvolutionItems[index].IfReplenish = ifReplenish;
        PlaneEvolutionItems[index].Itemprice = ItemPrice;
        PlaneEvolutionItems[index].GoldNum = goldNum;
        PlaneEvolutionItems[index].BuyNum = buyNum;
    }

    /// <summary>
    /// 初始化step按钮
    /// </summary>
    /// <param name="planeEvolutionItems"></param>
    private void InitButtons(PlaneEvolutionItem[] planeEvolutionItems)
    {
        if (planeEvolutionItems == null)
        {
            return;
        }
        if (ClassBtn == null)
        {
            ClassBtn = new UIRadioButton[EvolutionContent];
        }
        for (int i = 0; i < ClassBtn.Length; i++)
        {
            if (ClassBtn[i] != null && ClassBtn[i].gameObject.activeSelf)
            {
                ClassBtn[i].gameObject.SetActive(false);
            }
        }
        for (int i = 0; i < planeEvolutionItems.Length; i++)
        {
            if (planeEvolutionItems[i] == null || planeEvolutionItems[i].PlaneId <= 0)
            {
                continue;
            }
            // The button prefab is loaded on first need and the new button is added as a child of
            // Grid.
            if (ClassBtn[i] == null)
            {
                if (ButtonPrefab == null)
                {
                    ButtonPrefab = GameAssetCache.LoadPrefab("Prefabs/Factory/AirGoldBuyItemButton", false, true, true) as GameObject;
                }
                ClassBtn[i] = Grid.AddChild(ButtonPrefab).GetComponent<UIRadioButton>();
            }

            if (ClassBtn[i].Label != null)
            {
                ClassBtn[i].Label.text = ExlDataMgr.GetTranslation(planeEvolutionItems[i].STitle);
            }
            // SendData, FunctionSendMessage and FunctionName route a click back to
            // ClickPlaneButton on this object with the slot index as argument.
            ClassBtn[i].SendData = i;
            ClassBtn[i].FunctionSendMessage = gameObject;
            ClassBtn[i].FunctionName = "ClickPlaneButton";
            // The prefab must carry a UIDragScrollView; this lets drags that start on a button
            // scroll the list.
            ClassBtn[i].GetComponent<UIDragScrollView>().scrollView = ScrollView;

            if (!ClassBtn[i].gameObject.activeSelf)
            {
                ClassBtn[i].gameObject.SetActive(true);
            }
        }
        // Repositioning after the show/hide pass closes the gaps left by hidden buttons.
        Grid.Reposition();
        ScrollView.RepositionLate();
    }

    /// <summary>
    /// 初始化默认数据，设置默认选择按钮
    /// </summary>
    /// <param name="currAirPlaneEvolutionID"></param>
    private void InitDefaultOnclick(int currAirPlaneEvolutionID)
    {
        if (PlaneEvolutionItems == null)
        {
            return;
        }
        for (int i = 0; i < PlaneEvolutionItems.Length; i++)
        {
            if (PlaneEvolutionItems[i] != null && PlaneEvolutionItems[i].Id == currAirPlaneEvolutionID)
            {
                ClickPlaneButton(i);
                return;
            }
        }
    }

    /// <summary>
    /// Ignored while the object is inactive; otherwise the current slot is redrawn so material
    /// counts, ItemEnough and the purchase buttons reflect the new inventory.
    /// </summary>
    private void Refreshnum(S2CItemUpdate info) //根据服务器返回消息刷新材料数量
    {
        if (!gameObject.activeSelf)
        {
            return;
        }
        ClickPlaneButton(CurIndex);
    }

    /// <summary>
    /// 设置界面显示点击按钮对应的数据
    /// </summary>
    /// <param name="index"></param>
    public void ClickPlaneButton(int index)
    {
        if (index < 0 || index > PlaneEvolutionItems.Length)
        {
            return;
        }
        if (ClassBtn != null && index < ClassBtn.Length)
        {
            // Marks the matching radio button as selected when a button exists for this index.
            ClassBtn[index].Set(true);
        }
        // Slot 0 never shows purchase controls; other slots show the container first and may hide
        // it again below.
        if (index == 0)
        {
            if (AllBuyBtns.activeSelf)
                AllBuyBtns.SetActive(false);
        }
        else
        {
            if (!AllBuyBtns.activeSelf)
                AllBuyBtns.SetActive(true);
        }
        CurIndex = index;
        // The quality lookup takes the 1-based slot number, and the aircraft row is then looked up
        // by plane type id and that quality.
        AirQuality = Game.EvolutionMgr.GetTrggerAirQuailty(WorkContentline, index + 1);
        AirDataLine = ExlField_AirPlane.GetPlaneRowByTypeIdAndQuality(PlaneEvolutionItems[index].PlaneId, AirQuality);
        Title.text = ExlField_AirPlane.GetPlaneNameByTypeId(PlaneEvolutionItems[index].PlaneId);
        Subhead.text = string.Empty; 
        int EvolutionaryQuality = (int)AirDataLine.GetRowField(ExlField_AirPlane.EvolutionaryQuality);
        // Materials are rebuilt only when this check passes; if it fails, the entries and snapshot
        // from the previously shown slot stay as they were.
        if (Game.EvolutionMgr.JudgeIFHavePlaneTypeIDAir(PlaneEvolutionItems[index].needid, PlaneEvolutionItems[index].needlv))
            SetUpNeedItem(index, EvolutionaryQuality);
         InitAirInfo(PlaneEvolutionItems[index].PlaneId);   
        SetGiftInfo(PlaneEvolutionItems[index].PlaneId, PlaneEvolutionItems[index].price, PlaneEvolutionItems[index].CostItem, PlaneEvolutionItems[index].CostItemCount, PlaneEvolutionItems[index].GoldNum, PlaneEvolutionItems[index].Itemprice, PlaneEvolutionItems[index].BuyNum);
        JudgeBtn(PlaneEvolutionItems[index].needid, PlaneEvolutionItems[index].needlv, PlaneEvolutionItems[index].limintgroup, PlaneEvolutionItems[index].limitnum, PlaneEvolutionItems[index].Slogan, PlaneEvolutionItems[index].Acquire);
    }
  
	//判断是否显示按钮
	private void JudgeBtn(int needid, int needlevel, string limitgroup, int limitnum, string slogan, string acquire)
    {
        BuyTips.text =  string.Empty;
        GetWay.text = string.Empty;
        SetSlogan(slogan);
        if (Game.EvolutionMgr.JudgeIFBeyondOwnAir(limitgroup, limitnum))
        {
            AllBuyBtns.SetActive(false);
            BuyTips.text = ExlDataMgr.GetText(2001063);
            UpNeed.SetActive(false);
            UpNeedGrid.gameObject.SetActive(false);
        }
        else if (!Game.EvolutionMgr.JudgeIFHavePlaneTypeIDAir(needid, needlevel))
        {
            AllBuyBtns.SetActive(false);            
            // The acquire hint appears only when the check with level 0 also fails; an acquire
            // value of "-1" means no hint.
            if (!Game.EvolutionMgr.JudgeIFHavePlaneTypeIDAir(needid, 0))
            {
                if (acquire == "-1")
                {
                    GetWay.text = string.Empty;
                }
                else
                {
                    GetWay.text = ExlDataMgr.GetTranslation(acquire);
                }
            }
            // string.Format throws when the text has placeholders beyond the two arguments; the
            // catch logs that and leaves the tip labels as they were.
            try
            {
                BuyTips.text = string.Format(ExlDataMgr.GetText(2001064), ExlField_AirPlane.GetPlaneNameByTypeId(needid), needlevel);
                UpNeed.SetActive(true);
                UpNeedGrid.gameObject.SetActive(true);
                // BuyTips was just filled, so in practice the need panel shown above ends up
                // hidden again.
                if (GetWay.text != string.Empty || BuyTips.text != string.Empty)
                {
                    UpNeed.SetActive(false);
                    UpNeedGrid.gameObject.SetActive(false);
                }                
            }
            catch
            {
                Debug.Log("2001064参数错误");
            }
        }
    }
    /// <summary>
    /// Both "-1" and "0" hide the slogan; any other value is treated as a translation key.
    /// </summary>
    private void SetSlogan(string slogan)
    {
        if (slogan == "-1" || slogan == "0")
        {
            SloganLabel.gameObject.SetActive(false);
        }
        else
        {
            SloganLabel.gameObject.SetActive(true);
            SloganLabel.text = ExlDataMgr.GetTranslation(slogan);
        }
    }
    /// <summary>
    /// 初始化页面右侧
    /// </summary>
    private void InitAirInfo(int planetypeid)
    {	
		if (AirDataLine != null)
		{
		    PlaneId = (int)AirDataLine.GetRowField(ExlField_AirPlane.PlaneID);
            AiriconStr = AirDataLine.GetRowField(ExlField_AirPlane.Res).ToString();
		    AirIcon.mainTexture = GameAssetCache.LoadTexture(AiriconStr, true, true, true, true, true, null, DownLoadAssetCallback);
            SetStars((int)AirDataLine.GetRowField(ExlField_AirPlane.PlaneStart));
            AttackAreaShow((int)AirDataLine.GetRowField(ExlField_AirPlane.AttackWay));
		}
        setDiagram(planetypeid);
        SetBuff();
    }

    #region 画攻击范围
    /// <summary>
    /// Grid-cell prefab, loaded on first use and shared by the enemy and friend loops.
    /// </summary>
    GameObject attackAreaGridPre;
    /// <summary>
    /// Clears earlier cells so switching slots doesn't pile them up. Each Show column holds cells
    /// as "x,y" pairs separated by ';' and is skipped when its Eff column is "-1". A cell is placed
    /// at (78*(x-1), -34*y): "1,1;2,3" gives cells at (0,-34) and (78,-102).
    /// </summary>
    private void AttackAreaShow(int typeId)
    {
        NGUITools.ClearChildren(AtkAreaParent.transform, false);

        ExlRow typeRow = ExlDataMgr.AttackType.GetRowById(typeId);
        if (typeRow != null)
        {
            //敌方攻击范围
            if (typeRow.GetRowField(ExlField_AttackType.Enemy_Eff).ToString() != "-1")
            {
                string[] enemyStr = typeRow.GetRowField(ExlField_AttackType.Enemy_Show).ToString().Split(';');
                for (int i = 0; i < enemyStr.Length; i++)
                {
                    string[] mEnemyStr = enemyStr[i].Split(',');
                    // int.Parse throws on a non-numeric part, and a pair without a comma has no
                    // second element, so the Show columns must be well formed.
                    int x = int.Parse(mEnemyStr[0]);
                    int y = int.Parse(mEnemyStr[1]);
                    float localX = (y - 1) * (-7.5f);

                    if (attackAreaGridPre == null)
                    {
                        attackAreaGridPre = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Factory/AttackAreaGrid", false, true, true);
                    }
                    GameObject attackArea = NGUITools.AddChild(AtkAreaParent, attackAreaGridPre);
                    attackArea.GetComponent<UISprite>().spriteName = "TY_bushu_dongji";
                    attackArea.name = "EnemyGrid" + i;
                    attackArea.transform.localPosition = new Vector3(78 * (x - 1), -34 * y, 0);
                }
            }

            //我方攻击范围
            if (typeRow.GetRowField(ExlField_AttackType.Friend_Eff).ToString() != "-1")
            {
                // Same layout and spacing as the enemy cells, with a different sprite and names
                // prefixed FriendGrid.
                string[] friendStr = typeRow.GetRowField(ExlField_AttackType.Friend_Show).ToString().Split(';');
                for (int i = 0; i < friendStr.Length; i++)
                {
                    string[] mEnemyStr = friendStr[i].Split(',');
                    int x = int.Parse(mEnemyStr[0]);
                    int y = int.Parse(mEnemyStr[1]);

                    // This reuses the grid prefab cached in attackAreaGridPre, loading it here if
                    // the enemy loop has not.
                    if (attackAreaGridPre == null)
                    {
                        attackAreaGridPre = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Factory/AttackAreaGrid", false, true, true);
                    }
                    GameObject attackArea = NGUITools.AddChild(AtkAreaParent, attackAreaGridPre);
                    attackArea.GetComponent<UISprite>().spriteName = "TY_bushu_zhiliao";
                    attackArea.name = "FriendGrid" + i;
                    attackArea.transform.localPosition = new Vector3(78 * (x - 1), -34 * y, 0);
                }
            }
        }
    }
    #endregion 画攻击范围

    /// <summary>
    /// Chooses one purchase mode by precedence: goldNum above 1 gives gold purchase, else PayGroup
    /// above 0 gives cash purchase, else costItem above 0 gives item purchase, else no purchase.
    /// Example: GoldNum 1, price 0 and CostItem 5 select item purchase. The gold button and
    /// discount label are reset first so a previous slot's mode doesn't linger.
    /// </summary>
    private void SetGiftInfo(int planeid, int PayGroup, int costItem, int costItemCount, int goldNum, string Itemprice, string BuyNum)
    {
        Evolutoionid = planeid;
        AllianceBossHelper.SetActiveObject(ItemBuyAirBtn, false);
        OffLabel.transform.parent.gameObject.SetActive(false);
        if (goldNum >1)
        {
            CVGoldCost = goldNum;
            ShowGoldBuyBtn();
            AllianceBossHelper.SetLableText(LabPayPriceAir, GameCoinUtil.ToQianFenHaoString(goldNum));
        }
        else if (PayGroup > 0)
        {            
            // Takes the first reward whose payGroup equals PayGroup; when none matches, the
            // purchase controls are hidden.
            for (int i = 0; i < Game.PayMsg.PayRewardList.Count; i++)
            {
                S2CPayReward info = Game.PayMsg.PayRewardList[i];
                if (info != null && info.payGroup == PayGroup)
                {
                    ShowCashBuyBtn();
                    SetGiftInfo(info);
                    return;
                }
            }
            AllBuyBtns.SetActive(false);
        }   
        else if (costItem > 0)
        {
            ShowItemBuyBtn();
            CostItem = costItem;
            ItemEnough = true;
            // Only active material entries count; the first short one switches to BuyBtn and
            // records the slot's Itemprice and BuyNum, and the loop returns before showing
            // PayBtnByItem.
            for (int m = 0; m < UpNeedList.Count; m++)
            {
                if (UpNeedList[m].gameObject.activeSelf)
                {
                    if (!UpNeedList[m].ISEnough)
                    {
                        ItemEnough = false;
                        BuyItemStuffStrId = Itemprice;
                        BuyItemStuffStrNum = BuyNum;                   
                        PayBtnByItem.SetActive(false);
                        BuyBtn.SetActive(true);
                        return;
                    }
                }
            }
            // All active entries are sufficient, or there are none, so the item purchase button is
            // shown.
            PayBtnByItem.SetActive(true);
            BuyBtn.SetActive(false);
        }   
        else
        {
            AllBuyBtns.SetActive(false);
        }
    }

    /// <summary>
    /// Cash mode: the container is shown with the item, buy and gold controls all hidden.
    /// </summary>
    private void ShowCashBuyBtn()
    {
        AllBuyBtns.SetActive(true);
        PayBtnByItem.SetActive(false);
        BuyBtn.SetActive(false);
        AllianceBossHelper.SetActiveObject(ItemBuyAirBtn, false);
    }

    /// <summary>
    /// Item mode: shows PayBtnByItem and hides BuyBtn and the gold button; SetGiftInfo may then
    /// swap PayBtnByItem for BuyBtn.
    /// </summary>
    private void ShowItemBuyBtn()
    {
        AllBuyBtns.SetActive(true);
        PayBtnByItem.SetActive(true);
        BuyBtn.SetActive(false);
        AllianceBossHelper.SetActiveObject(ItemBuyAirBtn, false);
    }

    /// <summary>
    /// Gold mode: shows the gold button and hides both item controls.
    /// </summary>
    private void ShowGoldBuyBtn()
    {
        AllBuyBtns.SetActive(true);
        AllianceBossHelper.SetActiveObject(PayBtnByItem, false);
        BuyBtn.SetActive(false);
        AllianceBossHelper.SetActiveObject(ItemBuyAirBtn, true);
    }

    /// <summary>
    /// Stores the reward and its product entry for Btn_pay; a null reward clears CurPayReward and
    /// stops. The discount is (1 - 1/payShould) * 100: payShould "5" gives 80 and "(80%OFF)". An
    /// empty payShould parses as 0, so 1/0 yields infinity and a negative value, and no discount
    /// text is added. float.Parse throws on a non-numeric payShould.
    /// </summary>
    private void SetGiftInfo(S2CPayReward payReward)
    {
        CurPayReward = payReward;
        if (payReward == null)
        {
            return;
        }
        curPayId = payReward.id;
        String priceNumStr = string.Empty;
        payItemInfo = Game.PayMsg.getProductItem(payReward.goodsId);
        string offValueStr = string.Empty;

        float price = string.IsNullOrEmpty(payReward.payShould) ? 0f : float.Parse(payReward.payShould);
        float value = (1 - (1 / price)) * 10000 / 100;
        GameDebug.Log("  CommonPayInfo InitCommonPayInfo should : " + price + ",  value:" + value);
        if (!string.IsNullOrEmpty(payReward.payShould) && !payReward.payShould.Equals("0") && value > 0)
        {
            offValueStr = "(" + Mathf.RoundToInt(value) + "%OFF)";
        }

        string priceStr = string.Empty;

        OffLabel.text = ExlDataMgr.GetTranslation(payReward.heading) + offValueStr;
        if (Singleton<Game>.Instance.IfInAuditService())
        {
            // While in the audit service, the word "OFF" in the label is replaced with another
            // literal.
            OffLabel.text = OffLabel.text.Replace("OFF", "已售");
        }
        // The label's parent stays visible unless the text is exactly "0".
        OffLabel.transform.parent.gameObject.SetActive(OffLabel.text != "0");        
         
        if (payItemInfo != null)
        {
            priceStr = payItemInfo.GetFormat_Price();
            // Keeps every character except digits and '.', leaving the currency part: "US$4.99"
            // yields "US$".
            for (int i = 0; i < priceStr.Length; i++)
            {
                if ((priceStr[i] >= '0' && priceStr[i] <= '9') || priceStr[i] == '.')
                {
                    continue;
                }
                priceNumStr += priceStr[i];
            }
        }
        else
        {
            //无产品id数据
            priceStr = string.Format("US${0}", payReward.pay);
            for (int i = 0; i < priceStr.Length; i++)
            {
                if ((priceStr[i] >= '0' && priceStr[i] <= '9') || priceStr[i] == '.')
                {
                    continue;
                }
                priceNumStr += priceStr[i];
            }

            float youhui = float.Parse(payReward.pay);
            float yuanjia = string.IsNullOrEmpty(payReward.payShould) ? 0f : float.Parse(payReward.payShould);
        }
        // The local priceStr shadows the field, so the field is set explicitly through this.
        this.priceStr = priceStr;

        int Payvalue = int.Parse(payReward.res);
    }

    /***
    *  加载资源
    */
    private void DownLoadAssetCallback(string assetName)
    {
        if (string.IsNullOrEmpty(assetName))
        {
            return;
        }
        assetName = assetName.ToLower();

        if (AiriconStr.ToLower() == assetName)
        {
            AirIcon.mainTexture = GameAssetCache.LoadTexture(AiriconStr, true, true, true, true, true, null, DownLoadAssetCallback);
            return;
        }       
    }   

	/// <summary>
	/// 点击支付按钮
	/// </summary>
	public void Btn_pay()
	{
		if (payItemInfo != null)
		{
			SdkforWin.ThroughArgs(payItemInfo.GetProductID());
        }
        else if (CurPayReward != null)
        {
            SdkforWin.ThroughArgs(CurPayReward.goodsId);
        }
    }

    /// <summary>
    /// 点击扣道具进化
    /// </summary>
    public void EvolutionByItem()
    {
        ComponentBase go = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/MunitionStore/ItemCostUI", 0, 0);
        if (go == null)
        {
            return;
        }
        ((ItemCostUI)go).InitMoreCostUI(UpNeedList, EvolutionByItemOk,true);       
    }

    /// <summary>
    /// Uses ItemEnough from the last SetGiftInfo pass: when true it sends the request with the
    /// selected plane type id, otherwise it pushes message -10106.
    /// </summary>
    private void EvolutionByItemOk()
    {
        if (ItemEnough)
        {
            GameSendMsg.C2SEvolutionByItem(2, Evolutoionid);
        }
        else
        {
            //道具不足。
            Singleton<MessageTotalMgr>.Instance.PushMessage(-10106, false, new object[]{ });
        }
    }

    public void CloseWindow()
    {
        WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.CLOSE_EFFECT);
    }

	/// <summary>
	/// The diagram always uses the quality-1 row of the plane type, whatever quality is selected.
	/// </summary>
	private void setDiagram(int planetypeid)
	{
		if (AirDiagramObj != null)
		{
			AirDiagramObj.Init(5, 72);
            ExlRow AirPlaneLvRow = ExlField_AirPlane.GetPlaneRowByTypeIdAndQuality(planetypeid, 1);
            int foutId = (int)AirPlaneLvRow.GetRowField(ExlField_AirPlane.PlaneID);

            AirDiagramObj.SetDiagram(2, foutId);
		}
	}	

	#region 力量面板
	/// <summary>
	/// Hides every pooled entry and zeroes both counters, then places one entry per position of the
	/// comma lists Buff_Activate, Buff_DataID and Buff_Quality, which must line up. An activate
	/// value of 1 passes true with level 0; any other value passes false with the level from
	/// Buff_Quality. GetBufferObjById equal to 1 picks the attack parent, anything else the add
	/// parent.
	/// </summary>
	private void SetBuff()
	{
        foreach (GameObject items in BuffetItemList)
        {
            items.SetActive(false);
        }
        AtkBufferNum = 0;
        AddBufferNum = 0;
        ExlRow PlaneLine = ExlDataMgr.AirPlane.GetRowById(PlaneId); 
        // The attack-way label is set before the buff lists are parsed.
        SetAttackWay(PlaneLine);
        
        string datastr = PlaneLine.GetRowField(ExlField_AirPlane.Buff_DataID).ToString();
        string[] datatr = datastr.Split(',');

        string atkstr = PlaneLine.GetRowField(ExlField_AirPlane.Buff_Activate).ToString();
        string[] atkList = atkstr.Split(',');

        string levelstr = PlaneLine.GetRowField(ExlField_AirPlane.Buff_Quality).ToString();
        string[] levelList = levelstr.Split(',');

        for (int i = 0; i < atkList.Length; i++)
        {
            if (int.Parse(atkList[i]) == 1)
            {
                if (ExlField_BuffData.GetBufferObjById(int.Parse(datatr[i])) == 1)
                {
                    GameObject buffItem = GetFreeBufferItem(1);
                    // GetFreeBufferItem has already incremented the counter, so the first entry
                    // under a parent sits at y 0, the second at -75, and so on.
                    buffItem.transform.localPosition = new Vector3(0, 75 * (AtkBufferNum - 1) * (-1), 0);
                    AirBufferItem item = buffItem.GetComponent<AirBufferItem>();
                    item.InitAirBufferItem(int.Parse(datatr[i]), true, 0, false, 0);
                    item.showName(1);
                }
                else
                {
                    GameObject buffItem = GetFreeBufferItem(2);
                    buffItem.transform.localPosition = new Vector3(0, 75 * (AddBufferNum - 1) * (-1), 0);
                    AirBufferItem item = buffItem.GetComponent<AirBufferItem>();
                    item.InitAirBufferItem(int.Parse(datatr[i]), true, 0, false, 0);
                    item.showName(2);
                }
            }
            else
            {
                if (ExlField_BuffData.GetBufferObjById(int.Parse(datatr[i])) == 1)
                {
                    GameObject buffItem = GetFreeBufferItem(1);
                    buffItem.transform.localPosition = new Vector3(0, 75 * (AtkBufferNum - 1) * (-1), 0);
                    AirBufferItem item = buffItem.GetComponent<AirBufferItem>();
                    item.InitAirBufferItem(int.Parse(datatr[i]), false, int.Parse(levelList[i]), false, 0);
                    item.showName(3);
                }
                else
                {
                    GameObject buffItem = GetFreeBufferItem(2);
                    buffItem.transform.localPosition = new Vector3(0, 75 * (AddBufferNum - 1) * (-1), 0);
                    AirBufferItem item = buffItem.GetComponent<AirBufferItem>();
                    item.InitAirBufferItem(int.Parse(datatr[i]), false, int.Parse(levelList[i]), false, 0);
                    item.showName(3);
                }

            }
        }
	}

    /// <summary>
    /// Leaves the label unchanged when the aircraft row or its attack-type row is missing.
    /// </summary>
    private void SetAttackWay(ExlRow row)
    {
        if (row == null)
        {
            return;
        }
        int AttackWayId = (int)row.GetRowField(ExlField_AirPlane.AttackWay);
        ExlRow infoLine = ExlDataMgr.AttackType.GetRowById(AttackWayId);
        if (infoLine == null)
        {
            return;
        }
        string str = ExlDataMgr.GetTranslation(infoLine.GetRowField(ExlField_AttackType.Info).ToString());
        PlaneAtkAreaLabel.text = str;
    }

    /// <summary>
    /// Joins three texts with newlines and opens the tip at offset (10, 150) from this object.
    /// </summary>
    public void ClickTips()
    {
        string mes = ExlDataMgr.GetText(2001058) + "\n" + ExlDataMgr.GetText(2001059) + "\n" + ExlDataMgr.GetText(2001067);
        DesTipMgr.OnenTip(string.Empty, mes, this.gameObject, new Vector3(10f, 150, 0), false, true);
    }

    /// <summary>
    /// 获得未被使用的BufferItem
    /// </summary>
    /// <returns></returns>
    private GameObject GetFreeBufferItem(int type)
    {
		if (BufferItem == null)
        {
			BufferItem = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Factory/AirBufferItem", false, true, true);
        }
        GameObject go = null;
        for (int i = 0; i < BuffetItemList.Count; ++i)
        {
            if (!BuffetItemList[i].activeSelf)
            {
                BuffetItemList[i].SetActive(true);
                if (type == 1)
                {
                    BuffetItemList[i].transform.parent = AtkBufferParent.transform;
                    AtkBufferNum++;
                }
                else
                {
                    BuffetItemList[i].transform.parent = AddBufferParent.transform;
                    AddBufferNum++;
                }
                return BuffetItemList[i];
            }
        }
        //没有空闲的Buff，增加一个新的Item
        if (type == 1)
        {
            go = NGUITools.AddChild(AtkBufferParent, BufferItem);
            AtkBufferNum++;
        }
        else
        {
            go = NGUITools.AddChild(AddBufferParent, BufferItem);
            AddBufferNum++;
        }

        BuffetItemList.Add(go);
        return go;
    }
	#endregion

    #region 进化所需道具
    /// <summary>
    /// Example: with five stars and count 3, entries 0 to 2 are shown and 3 to 4 hidden; a count of
    /// 0 or less hides all. SetActive is called only where the state changes.
    /// </summary>
    private void SetStars(int count)
    {
        for (int i = 0; i < stars.Length; i++)
        {
            if (i < count && !stars[i].gameObject.activeSelf)
            {
                stars[i].gameObject.SetActive(true);
            }
            else if (i >= count && stars[i].gameObject.activeSelf)
            {
                stars[i].gameObject.SetActive(false);
            }
        }
        StarGrid.Reposition();
    }

    /// <summary>
    /// Saves the snapshot for OpenItemPenl, hides all material entries and the panel, and stops
    /// when the slot's CostItem is negative, leaving the panel hidden. Otherwise it shows the panel
    /// with the cost item first, then replenish materials when IfReplenish is 1. The grid's parent
    /// must carry a UIScrollView, which is reset to the start.
    /// </summary>
    private void SetUpNeedItem(int index,int EvolutionaryQuality)
    {
        _index = index;
        _EvolutionaryQuality = EvolutionaryQuality;
        _PlaneEvolutionItems = PlaneEvolutionItems;
        for (int i = 0; i < UpNeedList.Count; i++)
        {
            UpNeedList[i].gameObject.SetActive(false);
        }
        UpNeed.SetActive(false);
        UpNeedGrid.gameObject.SetActive(false);
        ACEvolutionNeedItem item = null;
        int UpNeedId = -1;
        UpNeedId = PlaneEvolutionItems[index].CostItem;
        if (UpNeedId < 0)
        {
            return;
        }
        UpNeed.SetActive(true);
        UpNeedGrid.gameObject.SetActive(true);
        item = GetFreeUpNeedItem();
        item.Init(UpNeedId, PlaneEvolutionItems[index].CostItemCount, -1, EvolutionaryQuality);
        if (PlaneEvolutionItems[index].IfReplenish == 1)
        {
            int preNeed = PlaneEvolutionItems[index].PlaneId;
            SetUpNeedMaterialItem(preNeed);
        }
        UpNeedGrid.Reposition();
        UpNeedGrid.transform.parent.gameObject.GetComponent<UIScrollView>().ResetPosition();
    }

    //需要材料
    private void SetUpNeedMaterialItem(int preNeed)
    {
        if (preNeed < 0 || AirQuality < 2)
        {   
            return;
        }
        ExlRow line = null;
        for (int i = 0; i < ExlDataMgr.Replenish.GetRowCount(); i++)
        {
            line = ExlDataMgr.Replenish.GetRowByIndex(i);
            if ((int)line.GetRowField(ExlField_Replenish.CVImageID) == preNeed && (int)line.GetRowField(ExlField_Replenish.CVQualityNum) == AirQuality)
            {
                string[] ItemID = line.GetRowField(ExlField_Replenish.ItemID).ToString().Split('|');
                string[] ItemNum = line.GetRowField(ExlField_Replenish.ItemNum).ToString().Split('|');
                for (int j = 0; j < ItemID.Length; j++)
                {
                    ACEvolutionNeedItem item = GetFreeUpNeedItem();
                    item.Init(int.Parse(ItemID[j]), int.Parse(ItemNum[j]), -1,0);
                }
                return;
            }
        }
    }
    /// <summary>
    /// 获得未被使用的EvolutionNeedItem
    /// </summary>
    /// <returns></returns>
    private ACEvolutionNeedItem GetFreeUpNeedItem()
    {
        if (UpNeedItem == null)
        {
            UpNeedItem = GameAssetCache.LoadPrefab("Prefabs/Base/ACEvolutionNeedItem", false, true, true) as GameObject;
        }
        for (int i = 0; i < UpNeedList.Count; ++i)
        {
            if (UpNeedList[i] != null && !UpNeedList[i].gameObject.activeSelf)
            {
                UpNeedList[i].gameObject.SetActive(true);
                return UpNeedList[i];
            }
        }
        GameObject go = NGUITools.AddChild(UpNeedGrid.gameObject, UpNeedItem);
        ACEvolutionNeedItem UpNeedData = go.GetComponent<ACEvolutionNeedItem>();
        UpNeedList.Add(UpNeedData);
        return UpNeedData;
    }

    /// <summary>
    /// Maps the selected plane type to a make id and opens the chip-make window for it; nothing
    /// happens when the id is not positive, the make row is missing or the window fails to open.
    /// </summary>
    public void OnClickBuyAirBtn()
    {
        int planemakeId = AirPlaneEvolutionMgr.GetPlaneMakeIdForPlaneType(Evolutoionid);
        if (planemakeId > 0)
        {
            ExlRow makeRow = ExlDataMgr.AirPlaneMake.GetRowById(planemakeId);
            if (makeRow != null)
            {
                var createGame = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Factory/AirChipMakeUI", 0, 0);
                if (createGame == null)
                {
                    return;
                }
                AirChipMakeUI script = (AirChipMakeUI)createGame;
                PBItem buyItem = new PBItem();
                buyItem.item_id = planemakeId;
                script.Init(buyItem, makeRow, 1, planemakeId, 1, string.Empty);
            }
        }
    }
    /// <summary>
    /// Passes the snapshot from the last SetUpNeedItem call along with the current AirQuality, so
    /// the panel reflects the last slot whose materials were built.
    /// </summary>
    public void OpenItemPenl()
    {
        var go = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Factory/ACEvolutionItemBuyPanel", 0, 0);
        if (go == null)
        {
            return;
        }
        ((ACEvolutionItemBuyPanel)go).InitItemCommon(_index, _EvolutionaryQuality, _PlaneEvolutionItems, AirQuality);
    }
    #endregion 进化所需道具
}
