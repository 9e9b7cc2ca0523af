/*
 * Drives a panel that shows up to four evolution targets for one work-content row and lets the
 * player evolve a carrier with items. InitACEvolutionUI loads the row, labels the four tabs and
 * opens the tab named by Info.FrisInitClass. Each OnClickBtnN then fills the name, model, stars,
 * attribute views and special-boost list, checks the limit and prerequisite rules in JudgeBtn,
 * builds the cost list and finally picks between the upgrade and buy buttons. Need items and boost
 * items are pooled children that are hidden and reused on each refresh, item-update and evolution
 * events from Game rebuild or close the panel, and a five-second timer switches the attribute area
 * between its diagram and slider pages.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using net_pb;

public class ACEvolutionUI : ComponentBase
{
    public UITable UpTable;
    public GameObject UpNeed;
    public UIGrid UpNeedGrid;
    private GameObject UpNeedItem;
    public UIButton UpBtn;
    public GameObject BuyBtn;
    public UILabel CvName;
    public UILabel SubHead;
    public GameObject CVHeadObj;
    public UIGrid StarGrid;
    public UnityEngine.GameObject[] Stars;
    public UILabel OffLabel;
    public UILabel CountDown;
    public UIGrid BuffParent;
    public ACAllSiderUI AcAllSilderMgr;
    public AttrDiagramMgr AttrDiagramMgr;
    public CommoObjMgr AttrDiagramMgrObj;
    public CommoObjMgr AttrSliderMgrObj;
    public UILabel BuyTips;
    private List<ACEvolutionBufferItem> BufferList = new List<ACEvolutionBufferItem>();
    private GameObject BufferItemPrefab;
    /// <summary>
    /// Colour quality of the triggering carrier used for boost lookups; InitACInfo resets it to 1
    /// when no carrier info is found, before AddBuffer reads it.
    /// </summary>
    int ColorQuality = 1;
    int curPayId = 0;
    string CostItemIconStr = string.Empty;
    string CurrentCvRes;
    /// <summary>
    /// Last EvolutionInfo passed to InitACEvolutionUI; Refreshnum replays it and OpenItemPenl
    /// forwards it.
    /// </summary>
    EvolutionInfo Info;
    /// <summary>
    /// Set by SetUpBtnActivy; OnClidkOK only sends the evolution request while it is true.
    /// </summary>
    bool ItemEnough = true;
    Product_Pay payItemInfo;
    string priceStr;
    int CurrentState;
    S2CPayReward CurPayReward;
    /// <summary>
    /// Carrier returned by Game.EvolutionMgr.GetTrggerCVinfo, cached for one setup. It is cleared
    /// only in InitACEvolutionUI, so the first lookup after a setup fixes it for later tabs and for
    /// SetUpNeedItem.
    /// </summary>
    S2CAirCraftCarrier ThisCvInfo;
    int CostItem;
    int CostItemCount;
    bool _initActivtying;
    bool isSlider;

    /// <summary>
    /// Each subscription here has a matching removal in OnDestroy, since Game is a singleton that
    /// would otherwise keep holding this component's handlers.
    /// </summary>
    private void Awake()
    {
        uiCenterOnChild.onFinished += OnDragFinished;
        Singleton<Game>.Instance.S2CCVBuyAndUpEvt += GetCV;
        Singleton<Game>.Instance.S2CUpdateItemEvent += Refreshnum;
    }
    void OnDestroy()
    {
        uiCenterOnChild.onFinished -= OnDragFinished;
        Singleton<Game>.Instance.S2CCVBuyAndUpEvt -= GetCV;
        Singleton<Game>.Instance.S2CUpdateItemEvent -= Refreshnum;
    }
    /// <summary>
    /// Any item update rebuilds the panel from the stored Info, which also clears ThisCvInfo and
    /// reopens the tab named by Info.FrisInitClass rather than the tab currently selected. Updates
    /// arriving while the object is inactive are ignored.
    /// </summary>
    private void Refreshnum(S2CItemUpdate info) 
    {
        if (!gameObject.activeSelf)
            return;

        InitACEvolutionUI(Info);
    }
    ExlRow EvolutionLine;
    /// <summary>
    /// A null Info or a ContentId with no WorkContent row closes the window instead of showing it.
    /// ThisCvInfo is cleared first so the opened tab fetches fresh carrier data. A FrisInitClass
    /// outside 1 to 4 opens no tab. Tabs whose Class id is zero or less are hidden, so a Class_3 of
    /// 0 hides the third button.
    /// </summary>
    public void InitACEvolutionUI(EvolutionInfo Info)
    {
        ThisCvInfo = null;
        this.Info = Info;
        if (Info == null)
        {
            CloseWindows();
            return;
        }
        OffLabel.transform.parent.gameObject.SetActive(false);
        EvolutionLine = ExlDataMgr.WorkContent.GetRowById(Info.ContentId);
        if (EvolutionLine == null)
        {
            CloseWindows();
            return;
        }
         
        // Btnlabel and CVBtns must each hold at least four entries; slot N matches the Page_N and
        // Class_N columns.
        Btnlabel[0].text= ExlDataMgr.GetTranslation(EvolutionLine.GetRowField(ExlField_WorkContent.Page_1).ToString());
        Btnlabel[1].text= ExlDataMgr.GetTranslation(EvolutionLine.GetRowField(ExlField_WorkContent.Page_2).ToString());
        Btnlabel[2].text= ExlDataMgr.GetTranslation(EvolutionLine.GetRowField(ExlField_WorkContent.Page_3).ToString());
        Btnlabel[3].text= ExlDataMgr.GetTranslation(EvolutionLine.GetRowField(ExlField_WorkContent.Page_4).ToString());
        SubHead.text = ExlDataMgr.GetTranslation(EvolutionLine.GetRowField(ExlField_WorkContent.SubHeading).ToString());
        if (Info.FrisInitClass == 1)
        {
            OnClickBtn1();
        }
        if (Info.FrisInitClass == 2)
        {
            OnClickBtn2();
        }
        if (Info.FrisInitClass == 3)
        {
            OnClickBtn3();
        }
        if (Info.FrisInitClass == 4)
        {
            OnClickBtn4();
        }
        int class_1 = (int)EvolutionLine.GetRowField(ExlField_WorkContent.Class_1);
        int class_2 = (int)EvolutionLine.GetRowField(ExlField_WorkContent.Class_2);
        int class_3= (int)EvolutionLine.GetRowField(ExlField_WorkContent.Class_3);
        int class_4= (int)EvolutionLine.GetRowField(ExlField_WorkContent.Class_4);
        CVBtns[0].gameObject.SetActive(class_1 > 0);
        CVBtns[1].gameObject.SetActive(class_2 > 0);
        CVBtns[2].gameObject.SetActive(class_3 > 0);
        CVBtns[3].gameObject.SetActive(class_4 > 0);
        // These ids are what OnDragFinished reads from the centred CommoObjMgr: 1 marks the
        // diagram page and 2 the slider page.
        AttrDiagramMgrObj.InitCenterOnIndex(1);
        AttrSliderMgrObj.InitCenterOnIndex(2);
    }
    /// <summary>
    /// Class id of the tab opened last; OnClidkOK sends it with the evolution request.
    /// </summary>
    int Evolutoionid;
    public UIRadioButton[] CVBtns;
    public UILabel[] Btnlabel;
    /// <summary>
    /// Tab handler; OnClickBtn2 to OnClickBtn4 repeat it with the _2 to _4 columns. InitACInfo runs
    /// first so ThisCvInfo is cached before SetUpNeedItem may need it, JudgeBtn resets UpBtn to
    /// active before its checks, the cost list is built only when ContainAcAndLevel passes for
    /// PreNeed at PreNeed_Level, and SetUpBtnActivy runs last because it reads both UpBtn's state
    /// and the freshly built need items.
    /// </summary>
    private void OnClickBtn1()
    {
        SetRadioBtn(0);
        InitACInfo((int)EvolutionLine.GetRowField(ExlField_WorkContent.Class_1), 1);
        Evolutoionid = (int)EvolutionLine.GetRowField(ExlField_WorkContent.Class_1);
        int needid = (int)EvolutionLine.GetRowField(ExlField_WorkContent.PreNeed_1);
        int needlevel = (int)EvolutionLine.GetRowField(ExlField_WorkContent.PreNeed_Level_1);
        string limitgroup = EvolutionLine.GetRowField(ExlField_WorkContent.LimitGroup_1).ToString();
        int limitnum = (int)EvolutionLine.GetRowField(ExlField_WorkContent.LimitNum_1);
        string acquire= EvolutionLine.GetRowField(ExlField_WorkContent.Acquire_1).ToString();
        JudgeBtn(needid, needlevel, limitgroup, limitnum,acquire);
      
        if (Game.CVMgr.ContainAcAndLevel(needid, needlevel))
        {
            SetUpNeedItem(1);
        }
        SetUpBtnActivy();
    }

    private void OnClickBtn2()
    {
        SetRadioBtn(1);
        InitACInfo((int)EvolutionLine.GetRowField(ExlField_WorkContent.Class_2), 2);
        Evolutoionid = (int)EvolutionLine.GetRowField(ExlField_WorkContent.Class_2);
        int needid = (int)EvolutionLine.GetRowField(ExlField_WorkContent.PreNeed_2);
        int needlevel = (int)EvolutionLine.GetRowField(ExlField_WorkContent.PreNeed_Level_2);
        string limitgroup = EvolutionLine.GetRowField(ExlField_WorkContent.LimitGroup_2).ToString();
        int limitnum = (int)EvolutionLine.GetRowField(ExlField_WorkContent.LimitNum_2);
        string acquire = EvolutionLine.GetRowField(ExlField_WorkContent.Acquire_2).ToString(); JudgeBtn(needid, needlevel, limitgroup, limitnum,acquire);

        if (Game.CVMgr.ContainAcAndLevel(needid, needlevel))
        {
            SetUpNeedItem(2);
        }
        SetUpBtnActivy();
    }

    private void OnClickBtn3()
    {
        SetRadioBtn(2);
        InitACInfo((int)EvolutionLine.GetRowField(ExlField_WorkContent.Class_3), 3);
        Evolutoionid = (int)EvolutionLine.GetRowField(ExlField_WorkContent.Class_3);
        int needid = (int)EvolutionLine.GetRowField(ExlField_WorkContent.PreNeed_3);
        int needlevel = (int)EvolutionLine.GetRowField(ExlField_WorkContent.PreNeed_Level_3);
        string limitgroup = EvolutionLine.GetRowField(ExlField_WorkContent.LimitGroup_3).ToString();
        int limitnum = (int)EvolutionLine.GetRowField(ExlField_WorkContent.LimitNum_3);
        string acquire = EvolutionLine.GetRowField(ExlField_WorkContent.Acquire_3).ToString(); JudgeBtn(needid, needlevel, limitgroup, limitnum,acquire);

        if (Game.CVMgr.ContainAcAndLevel(needid, needlevel))
        {
            SetUpNeedItem(3);
        }
        SetUpBtnActivy();
    }

    private void OnClickBtn4()
    {
        SetRadioBtn(3);
        InitACInfo((int)EvolutionLine.GetRowField(ExlField_WorkContent.Class_4), 4);
        Evolutoionid = (int)EvolutionLine.GetRowField(ExlField_WorkContent.Class_4);
        int needid = (int)EvolutionLine.GetRowField(ExlField_WorkContent.PreNeed_4);
        int needlevel = (int)EvolutionLine.GetRowField(ExlField_WorkContent.PreNeed_Level_4);
        string limitgroup = EvolutionLine.GetRowField(ExlField_WorkContent.LimitGroup_4).ToString();
        int limitnum = (int)EvolutionLine.GetRowField(ExlField_WorkContent.LimitNum_4);
        string acquire = EvolutionLine.GetRowField(ExlField_WorkContent.Acquire_4).ToString(); JudgeBtn(needid, needlevel, limitgroup, limitnum,acquire);

        if (Game.CVMgr.ContainAcAndLevel(needid, needlevel))
        {
            SetUpNeedItem(4);
        }
        SetUpBtnActivy();
    }

    /// <summary>
    /// Does nothing when JudgeBtn has hidden UpBtn, so a blocked tab keeps both buttons hidden.
    /// Otherwise every active need item must report ISEnough; with two active items where the
    /// second is short, ItemEnough becomes false, UpBtn hides and BuyBtn shows. Inactive pooled
    /// items left from an earlier tab are skipped.
    /// </summary>
    private void SetUpBtnActivy()
    {
        if (!UpBtn.gameObject.activeSelf)
            return;
        ItemEnough = true;
        for(int i=0;i< UpNeedList.Count;i++)
        {
            if (!UpNeedList[i].gameObject.activeSelf)
                continue;
            if (!UpNeedList[i].ISEnough)
            {
                ItemEnough = false;
                UpBtn.gameObject.SetActive(false);
                BuyBtn.SetActive(true);
                return;
            }
        }
        UpBtn.gameObject.SetActive(true);
        BuyBtn.SetActive(false);
    }
    /// <summary>
    /// Pool of cost rows under UpNeedGrid; an item counts as in use only while its GameObject is
    /// active.
    /// </summary>
    List<ACEvolutionNeedItem> UpNeedList = new List<ACEvolutionNeedItem>();
    /// <summary>
    /// Opens the cost confirmation window with the current need list; the request itself is sent
    /// from OnClidkOK once that window confirms.
    /// </summary>
    public void OnUpBtnClick()
    {
        ComponentBase UI = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/MunitionStore/ItemCostUI", -500, 0);
        ItemCostUI ui = (ItemCostUI)UI;
        ui.InitMoreCostUI(UpNeedList, OnClidkOK, true);
    }
    /// <summary>
    /// ItemEnough is checked again here, so a confirmation arriving while items are short shows a
    /// message instead of sending.
    /// </summary>
    private void OnClidkOK()
    {
        if (ItemEnough)
            GameSendMsg.C2SEvolutionByItem(1, Evolutoionid);
        else
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage((int)Message.MSG_ID_TEXT.ACCVEvolutionItemNotEnough);
        }
    }
    public UILabel GetWay;
    /// <summary>
    /// Tab number, 1 to 4, last passed to SetUpNeedItem; OpenItemPenl hands it to the buy panel. It
    /// is not updated when a tab fails its prerequisite check.
    /// </summary>
    int _index = 0;
    /// <summary>
    /// Builds the cost list for tab index 1 to 4. All pooled items and both containers are hidden
    /// first, so only items taken from GetFreeUpNeedItem in this call stay visible. A ConsumeID
    /// below zero leaves the list empty and hidden. The main item gets a Preneed of -1 and the
    /// evolution quality id of the target Class; any other index only repositions the layout.
    /// </summary>
    private void SetUpNeedItem(int index)
    {
        _index = index;
        for (int i = 0; i < UpNeedList.Count; i++)
        {
            UpNeedList[i].gameObject.SetActive(false);
        }
        UpNeed.SetActive(false);
        UpNeedGrid.gameObject.SetActive(false);
        ACEvolutionNeedItem neeItem = null;
        int item = -1;
        int Preneed = -1;
        int Quale;
        int carrierQuality =1;
        switch (index)
        {
            case 1:
                item = (int)EvolutionLine.GetRowField(ExlField_WorkContent.ConsumeID_1);
                Quale = ExlField_CVData.GetEvolutionaryQualityID(int.Parse(EvolutionLine.GetRowField(ExlField_WorkContent.Class_1).ToString()));

                if (item >= 0)
                {
                    UpNeed.SetActive(true);
                    UpNeedGrid.gameObject.SetActive(true);
                    neeItem = GetFreeUpNeedItem();
                    neeItem.Init(item, (int)EvolutionLine.GetRowField(ExlField_WorkContent.ConsumeNumber_1), Preneed, Quale);
                    // When IfReplenish is 1, extra Replenish items are added for the carrier's
                    // current colour quality. carrierQuality stays 1 when no carrier is found, and the
                    // overload then adds nothing.
                    if ((int)EvolutionLine.GetRowField(ExlField_WorkContent.IfReplenish_1) == 1)
                    {
                        int preNeed = (int)EvolutionLine.GetRowField(ExlField_WorkContent.Class_1);
                        if (ThisCvInfo == null)
                        {
                            ThisCvInfo = Game.EvolutionMgr.GetTrggerCVinfo(Info, 0);
                        }
                        if (ThisCvInfo != null)
                        {
                            carrierQuality = ThisCvInfo.colorQuality;
                        }
                        SetUpNeedItem(preNeed, carrierQuality);
                    }
                }
                break;
            case 2:
                item = (int)EvolutionLine.GetRowField(ExlField_WorkContent.ConsumeID_2);
                Quale = ExlField_CVData.GetEvolutionaryQualityID(int.Parse(EvolutionLine.GetRowField(ExlField_WorkContent.Class_2).ToString()));

                if (item >= 0)
                {
                    UpNeed.SetActive(true);
                    UpNeedGrid.gameObject.SetActive(true);
                    neeItem = GetFreeUpNeedItem();
                    neeItem.Init(item, (int)EvolutionLine.GetRowField(ExlField_WorkContent.ConsumeNumber_2), Preneed, Quale);
                    if ((int)EvolutionLine.GetRowField(ExlField_WorkContent.IfReplenish_2) == 1)
                    {
                        int preNeed = (int)EvolutionLine.GetRowField(ExlField_WorkContent.Class_2);
                        if (ThisCvInfo == null)
                        {
                            ThisCvInfo = Game.EvolutionMgr.GetTrggerCVinfo(Info, 0);
                        }
                        if (ThisCvInfo != null)
                        {
                            carrierQuality = ThisCvInfo.colorQuality;
                        }
                        SetUpNeedItem(preNeed, carrierQuality);
                    }
                }
                break;
            case 3:
                item = (int)EvolutionLine.GetRowField(ExlField_WorkContent.ConsumeID_3);
                Quale = ExlField_CVData.GetEvolutionaryQualityID(int.Parse(EvolutionLine.GetRowField(ExlField_WorkContent.Class_3).ToString()));

                if (item >= 0)
                {
                    UpNeed.SetActive(true);
                    UpNeedGrid.gameObject.SetActive(true);
                    neeItem = GetFreeUpNeedItem();
                    neeItem.Init(item, (int)EvolutionLine.GetRowField(ExlField_WorkContent.ConsumeNumber_3), Preneed, Quale);
                    if ((int)EvolutionLine.GetRowField(ExlField_WorkContent.IfReplenish_3) == 1)
                    {
                        int preNeed = (int)EvolutionLine.GetRowField(ExlField_WorkContent.Class_3);
                        if (ThisCvInfo == null)
                        {
                            ThisCvInfo = Game.EvolutionMgr.GetTrggerCVinfo(Info, 0);
                        }
                        if (ThisCvInfo != null)
                        {
                            carrierQuality = ThisCvInfo.colorQuality;
                        }
                        SetUpNeedItem(preNeed, carrierQuality);
                    }
                }
                break;
            case 4:
                item = (int)EvolutionLine.GetRowField(ExlField_WorkContent.ConsumeID_4);
                Quale = ExlField_CVData.GetEvolutionaryQualityID(int.Parse(EvolutionLine.GetRowField(ExlField_WorkContent.Class_4).ToString()));

                if (item >= 0)
                {
                    UpNeed.SetActive(true);
                    UpNeedGrid.gameObject.SetActive(true);
                    neeItem = GetFreeUpNeedItem();
                    neeItem.Init(item, (int)EvolutionLine.GetRowField(ExlField_WorkContent.ConsumeNumber_4), Preneed, Quale);
                    if ((int)EvolutionLine.GetRowField(ExlField_WorkContent.IfReplenish_4) == 1)
                    {
                        int preNeed = (int)EvolutionLine.GetRowField(ExlField_WorkContent.Class_4);
                        if (ThisCvInfo == null)
                        {
                            ThisCvInfo = Game.EvolutionMgr.GetTrggerCVinfo(Info, 0);
                        }
                        if (ThisCvInfo != null)
                        {
                            carrierQuality = ThisCvInfo.colorQuality;
                        }
                        SetUpNeedItem(preNeed, carrierQuality);
                    }
                }
                break;
            default:
                break;
        }
        // The grid is laid out before the table that contains it, then the scroll view's position
        // is reset for the rebuilt list.
        UpNeedGrid.Reposition();
        UpTable.Reposition();
        UpTable.transform.parent.gameObject.GetComponent<UIScrollView>().ResetPosition();
       
    }

    /// <summary>
    /// Returns an inactive pooled need item after activating it, or creates a new child under
    /// UpNeedGrid and adds it to the pool. The prefab is loaded once and kept in UpNeedItem.
    /// Callers fill the returned item through Init.
    /// </summary>
    private ACEvolutionNeedItem GetFreeUpNeedItem()
    {
        if (UpNeedItem == null)
            UpNeedItem = GameAssetCache.LoadPrefab("Prefabs/Base/ACEvolutionNeedItem") as GameObject;
        for (int i = 0; i < UpNeedList.Count; i++)
        {
            if (UpNeedList[i] != null && !UpNeedList[i].gameObject.activeSelf)
            {
                UpNeedList[i].gameObject.SetActive(true);
                return UpNeedList[i];
            }
        }
        GameObject obj = NGUITools.AddChild(UpNeedGrid.gameObject, UpNeedItem);
        ACEvolutionNeedItem item = obj.GetComponent<ACEvolutionNeedItem>();
        UpNeedList.Add(item);
        return item;
    }

    /// <summary>
    /// Adds replenish costs from the first Replenish row whose CVImageID equals preNeed and whose
    /// CVQualityNum equals Qua; a negative preNeed or a quality below 2 adds nothing. ItemID and
    /// ItemNum are parallel '|'-separated lists, so ItemID "101|102" with ItemNum "5|3" adds two
    /// items, 101 x5 and 102 x3. Both lists need the same number of numeric entries for int.Parse
    /// and the shared index to succeed.
    /// </summary>
    private void SetUpNeedItem(int preNeed, int  Qua)
    {
        if (preNeed < 0 ||Qua<2)
            return;
        ExlRow row = null;

        for (int i = 0; i < ExlDataMgr.Replenish.GetRowCount(); i++)
        {
            row = ExlDataMgr.Replenish.GetRowByIndex(i);
            if ((int)row.GetRowField(ExlField_Replenish.CVImageID) == preNeed && (int)row.GetRowField(ExlField_Replenish.CVQualityNum) == Qua)
            {
                string[] itemids = row.GetRowField(ExlField_Replenish.ItemID).ToString().Split('|');
                string[] itemsnums = row.GetRowField(ExlField_Replenish.ItemNum).ToString().Split('|');
                for (int j=0;j< itemids.Length;j++)
                {
                    ACEvolutionNeedItem neeItem = GetFreeUpNeedItem();
                    neeItem.Init(int.Parse(itemids[j]), int.Parse(itemsnums[j]), -1, 0);
                }
                return;
            }
        }

    }
    /// <summary>
    /// Starts from cleared tips with UpBtn active. If IfBeyond returns true for limitgroup and
    /// limitnum, text 2001063 is shown, both buttons and the cost list are hidden, and the
    /// prerequisite check is skipped. Otherwise, when ContainAcAndLevel fails for needid at
    /// needlevel, both buttons hide and text 2001064 is formatted with that carrier's name and
    /// level. The acquire text is added only when the player has no such carrier even at level 0
    /// and acquire is not "-1".
    /// </summary>
    private void JudgeBtn(int needid, int needlevel,string limitgroup,int limitnum,string acquire)
    {
        BuyTips.text = string.Empty;
        GetWay.text = string.Empty;
        UpBtn.gameObject.SetActive(true);
        if (Game.CVMgr.IfBeyond(limitgroup, limitnum))
        {
            UpBtn.gameObject.SetActive(false);
            BuyBtn.SetActive(false);
            BuyTips.text = ExlDataMgr.GetText(2001063);
            UpNeed.SetActive(false);
            UpNeedGrid.gameObject.SetActive(false);
            return;
        }
        if (!Game.CVMgr.ContainAcAndLevel(needid, needlevel))
        {
            UpBtn.gameObject.SetActive(false);
            BuyBtn.SetActive(false);
            BuyTips.text = string.Format(ExlDataMgr.GetText(2001064), ExlField_CVData.GetName(needid), needlevel);
            if (!Game.CVMgr.ContainAcAndLevel(needid, 0) && acquire != "-1")
            {
                GetWay.text = ExlDataMgr.GetTranslation(acquire);
            }
            // Hides the cost list whenever either tip has text.
            if (GetWay.text != string.Empty || BuyTips.text != string.Empty)
            {
                UpNeed.SetActive(false);
                UpNeedGrid.gameObject.SetActive(false);
            }
        }
    }
    // 图标切换．
    public UISprite AttrDiagramState;
    public UISprite AttrSliderState;
    public UICenterOnChild uiCenterOnChild;
    /// <summary>
    /// Indicator sprites: OnDragFinished gives the lan sprite to the page in view and the hui
    /// sprite to the other.
    /// </summary>
    string change_hui_ad = "TY-qiehuanxiaodian-hui";
    string change_lan_ad = "TY-qiehuanxiaodian-lan";
    /// <summary>
    /// Runs when the centring scroll settles. Id 1 lights the diagram indicator and clears
    /// isSlider; Id 2 lights the slider indicator and sets it. Any settle, including one with
    /// another Id, restarts the five-second timer, but a centred object without CommoObjMgr is
    /// ignored.
    /// </summary>
    private void OnDragFinished()
    {
        CommoObjMgr obj = uiCenterOnChild.centeredObject.GetComponent<CommoObjMgr>();
        if (obj == null)
            return;

        int Id = obj.CenterOnId;
        if (Id == 1)
        {
            AttrDiagramState.spriteName = change_lan_ad;
            AttrSliderState.spriteName = change_hui_ad;
            isSlider = false;
        }
        else if (Id == 2)
        {
            AttrDiagramState.spriteName = change_hui_ad;
            AttrSliderState.spriteName = change_lan_ad;
            isSlider = true;
        }
        TweenPositionFinish();
    }
    /// <summary>
    /// Arms the countdown read by Update; each call restarts it at 5 seconds.
    /// </summary>
    private void TweenPositionFinish()
    {
        changeTimes = 5f;
        bolChange = true;
    }
    bool bolChange;
    float changeTimes;

    /// <summary>
    /// Counts down with NGUI's RealTime.deltaTime, which ignores Time.timeScale, and calls
    /// changeItem once when the timer reaches zero.
    /// </summary>
    private void Update()
    {
        
        if (bolChange)
        {
            changeTimes -= RealTime.deltaTime;
            if (changeTimes <= 0)
            {
                changeItem();
                bolChange = false;
            }
        }
    }
    /// <summary>
    /// Centres the page not currently shown: the diagram while the slider is in view, the slider
    /// otherwise. When that scroll settles, onFinished reaches OnDragFinished and re-arms the
    /// timer, so the pages keep alternating.
    /// </summary>
    private void changeItem()
    {
        if (isSlider)
            uiCenterOnChild.CenterOn(AttrDiagramMgrObj.transform);
        else
            uiCenterOnChild.CenterOn(AttrSliderMgrObj.transform);
    }
    /// <summary>
    /// Rebuilds the special-boost list for a CVData row. Every pooled item is hidden first, so a
    /// null row leaves the list empty. Each of the three slots appears only when its CVSpecial
    /// column is not "0" and getBufferValue returns text for that slot at the current ColorQuality,
    /// which is why InitACInfo sets ColorQuality before calling here.
    /// </summary>
    private void AddBuffer(ExlRow CvRow)
    {
        for (int i = 0; i < BufferList.Count; i++)
        {
            BufferList[i].gameObject.SetActive(false);
        }
        if (CvRow == null)
            return;
        string cvSpecial_1 = CvRow.GetRowField(ExlField_CVData.CVSpecial).ToString();
        string cvSpecial_2 = CvRow.GetRowField(ExlField_CVData.CVSpecial_2).ToString();
        string cvSpecial_3 = CvRow.GetRowField(ExlField_CVData.CVSpecial_3).ToString();

        string _bufferValue1 = getBufferValue((int)CvRow.GetRowField(ExlField_CVData.CVImageID), ColorQuality, 1);
        string _bufferValue2 = getBufferValue((int)CvRow.GetRowField(ExlField_CVData.CVImageID), ColorQuality, 2);
        string _bufferValue3 = getBufferValue((int)CvRow.GetRowField(ExlField_CVData.CVImageID), ColorQuality, 3);
        if (cvSpecial_1 != "0" && _bufferValue1 != string.Empty)
        {
            string name = CvRow.GetRowField(ExlField_CVData.Special_Icon_1).ToString();
            int quality = (int)CvRow.GetRowField(ExlField_CVData.IconQuality_1);
            ACEvolutionBufferItem item = GetFreeBufferItem();
            item.InitBufferItem(cvSpecial_1, _bufferValue1, name, quality);
        }
        if (cvSpecial_2 != "0" && _bufferValue2 != string.Empty)
        {
            string name = CvRow.GetRowField(ExlField_CVData.Special_Icon_2).ToString();
            int quality = (int)CvRow.GetRowField(ExlField_CVData.IconQuality_2);
            ACEvolutionBufferItem item = GetFreeBufferItem();
            item.InitBufferItem(cvSpecial_2, _bufferValue2, name, quality);
        }
        if (cvSpecial_3 != "0" && _bufferValue3 != string.Empty)
        {
            string name = CvRow.GetRowField(ExlField_CVData.Special_Icon_3).ToString();
            int quality = (int)CvRow.GetRowField(ExlField_CVData.IconQuality_3);
            ACEvolutionBufferItem item = GetFreeBufferItem();
            item.InitBufferItem(cvSpecial_3, _bufferValue3, name, quality);
        }

        BuffParent.Reposition();
    }
    /// <summary>
    /// Formats the bonus text for slot 1 to 3 from the CVQualityNew row matching infoId and
    /// colorQuality. An empty string, which hides the slot, comes back when the row is missing,
    /// index is not 1 to 3, the boost id is 0 or less, or the amount is 0 or less. ValueType is
    /// read from the RoleBoosts row and stays 0, a flat bonus, if that row is missing.
    /// </summary>
    private string getBufferValue(int infoId, int colorQuality, int index)
    {
        ExlRow row = ExlField_CVQualityNew.GetQualityRow(infoId, colorQuality);

        if (row == null)
            return string.Empty;
        int bufferid = 0;
        int val = 0;
        switch (index)
        {
            case 1:
                bufferid = (int)row.GetRowField(ExlField_CVQualityNew.SpecialBoostID_1);
                val = (int)row.GetRowField(ExlField_CVQualityNew.Num_1);
                break;
            case 2:
                bufferid = (int)row.GetRowField(ExlField_CVQualityNew.SpecialBoostID_2);
                val = (int)row.GetRowField(ExlField_CVQualityNew.Num_2);
                break;
            case 3:
                bufferid = (int)row.GetRowField(ExlField_CVQualityNew.SpecialBoostID_3);
                val = (int)row.GetRowField(ExlField_CVQualityNew.Num_3);
                break;
            default:
                break;
        }
        if (bufferid > 0)
        {
            ExlRow bufferRow = ExlDataMgr.RoleBoosts.GetRowById(bufferid);

            int attributeid = 0;
            int battletype = 0;
            int valuetype = 0;
            if (bufferRow != null)
            {
                attributeid = (int)bufferRow.GetRowField(ExlField_RoleBoosts.AttributeID);
                battletype = (int)bufferRow.GetRowField(ExlField_RoleBoosts.BattleType);
                valuetype = (int)bufferRow.GetRowField(ExlField_RoleBoosts.ValueType);
            }
            if (val > 0)
            {
                return returnValue(valuetype, val);
            }
        }
        return string.Empty;
    }
    /// <summary>
    /// Builds NGUI colour-tagged text. Type 0 gives a flat " +val"; type 1 treats val as parts per
    /// ten thousand, so 250 becomes 250 / 10000 * 100 = 2.5 and shows " +2.5%". Any other type
    /// yields an empty string.
    /// </summary>
    string returnValue(int valueyType, int val)
    {
        if (valueyType == 0)
        {
            return "[1AFF4B]" + " +" + val + "[-]";
        }
        if (valueyType == 1)
        {
            return "[1AFF4B]" + " +" + val * 1.0f / 10000f * 100 + "%[-]";
        }
        return string.Empty;
    }
    /// <summary>
    /// Same pooling as GetFreeUpNeedItem, but for boost items under BuffParent; the prefab is
    /// loaded only when a new item must be created.
    /// </summary>
    private ACEvolutionBufferItem GetFreeBufferItem()
    {
        for (int i = 0; i < BufferList.Count; i++)
        {
            if (!BufferList[i].gameObject.gameObject.activeSelf)
            {
                BufferList[i].gameObject.SetActive(true);
                return BufferList[i];
            }
        }
        if (BufferItemPrefab == null)
            BufferItemPrefab = GameAssetCache.LoadPrefab("Prefabs/Base/ACEvolutionBufferItem") as GameObject;
        GameObject obj = NGUITools.AddChild(BuffParent.gameObject, BufferItemPrefab);
        ACEvolutionBufferItem item = obj.GetComponent<ACEvolutionBufferItem>();
        BufferList.Add(item);
        return item;
    }
    /// <summary>
    /// Checks only the radio button at index and unchecks the rest; an index outside CVBtns leaves
    /// all unchecked.
    /// </summary>
    void SetRadioBtn(int index = 0)
    {
        for (int i = 0; i < CVBtns.Length; i++)
        {
            if (index == i)
                CVBtns[i].Set(true);
            else
                CVBtns[i].Set(false);
        }
    }
    /// <summary>
    /// Fills the header views for CVData id infoid; an unknown id returns early and leaves the
    /// previous tab's display in place. index, the tab number, is passed to GetTrggerCVinfo only
    /// when no carrier is cached yet. With no carrier, ColorQuality falls back to 1 and the slider
    /// view receives null.
    /// </summary>
    private void InitACInfo(int infoid, int index)
    {
        ExlRow row = ExlDataMgr.CVData.GetRowById(infoid);
        if (row == null)
        {
            return;
        }
        CvName.text = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_CVData.CVName).ToString());
        CurrentCvRes = row.GetRowField(ExlField_CVData.BodyRes).ToString();
        setShipShowModel(CurrentCvRes);
        SetStars((int)row.GetRowField(ExlField_CVData.CVQuality_New));
        AttrDiagramMgr.Init(MAXHEXAGON, MAX);
        AttrDiagramMgr.SetDiagram(1, infoid);
        if (ThisCvInfo == null)
        {
            ThisCvInfo = Game.EvolutionMgr.GetTrggerCVinfo(Info, index);
        }

        if (ThisCvInfo == null)
            ColorQuality = 1;
        else
            ColorQuality = ThisCvInfo.colorQuality;
        AcAllSilderMgr.InitACAllSiderUI(infoid, ThisCvInfo);
        AddBuffer(row);
    }

    const int MAX = 76;
    const int MAXHEXAGON = 6;
    CreateModelHelper _modelHelper;

    /// <summary>
    /// Creates the CreateModelHelper child under CVHeadObj on first use only; later calls reuse it
    /// and just refresh the model.
    /// </summary>
    private void setShipShowModel(string resId)
    {
        if (_modelHelper == null)
        {
            var modelPrefab = GameAssetCache.LoadPrefab("Prefabs/ResourceMgr/CreateModelHelper") as GameObject;
            var modelObj = NGUITools.AddChild(CVHeadObj, modelPrefab);
            _modelHelper = modelObj.GetComponent<CreateModelHelper>();
        }
        _modelHelper.CreateOrRefresh(resId);
    }
    /// <summary>
    /// Activates the first count stars and hides the rest; with five stars and count 3, stars 0 to
    /// 2 show. A star is toggled only when its state changes, and a count above the array length
    /// shows them all.
    /// </summary>
    private void SetStars(int count)
    {
        for (int i = 0; i < Stars.Length; ++i)
        {
            bool activeFlag = i < count;

            if (Stars[i].activeSelf != activeFlag)
                Stars[i].SetActive(activeFlag);
        }
        StarGrid.Reposition();
    }
    void DownLoadAssetCallback(string assetName)
    {

        if (string.IsNullOrEmpty(assetName))
            return;

        assetName = assetName.ToLower();
    }

    /// <summary>
    /// Closes the last opened UI panel with its close effect.
    /// </summary>
    public void CloseWindows()
    {
        WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.CLOSE_EFFECT);
    }
    /// <summary>
    /// Shows texts 2001060, 2001061 and 2001067 as one tip, one per line, offset from this object.
    /// </summary>
    public void ClickTips()
    {
        string Dec = ExlDataMgr.GetText(2001060) + "\n" + ExlDataMgr.GetText(2001061) + "\n" + ExlDataMgr.GetText(2001067);
        DesTipMgr.OnenTip(string.Empty, Dec, gameObject, new Vector3(10, 150, 0));
    }
    /// <summary>
    /// Handles the buy-or-evolve result only while this panel is active in the hierarchy. It calls
    /// CloseWindows and closes the loading indicator, then, if infoId names a CVData row, closes
    /// every panel and window, adds the success panel under CenterCityUI with the reported colour
    /// quality and pushes the success message with the carrier's CVImageID.
    /// </summary>
    void GetCV(S2CAirCraftCarrier info)
    {
        if (!this.gameObject.activeInHierarchy)
            return;
        CloseWindows();
        int cvid = 0;
        LittleLoading.Close();
        if (info != null)
            cvid = info.infoId;
        ExlRow row = ExlDataMgr.CVData.GetRowById(cvid);
        if (row != null)
        {
            WorldUIMain.Instance.CloseAllUIPanel();
            WorldUIMain.Instance.CloseAllWindows();
            var uiObj = GameAssetCache.LoadPrefab("Prefabs/Base/CVGetSuccessPanel") as GameObject;
            var panel = NGUITools.AddChild(WorldUIMain.Instance.CenterCityUI, uiObj);
            panel.GetComponent<CVGetSuccessUI>().Init(row, info.colorQuality);
            Singleton<MessageTotalMgr>.Instance.PushMessage((int)Message.MSG_ID_TEXT.ACCVEvolutionSuccess2, false, (int)row.GetRowField(ExlField_CVData.CVImageID));
        }


    }
    /// <summary>
    /// Opens the item purchase panel for the tab in _index with the current row and Info; nothing
    /// more happens if the window does not open.
    /// </summary>
    public void OpenItemPenl()
    {
        ComponentBase UI = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Factory/ACEvolutionItemBuyPanel", 0, 0);
        if (UI == null)
            return;
        ((ACEvolutionItemBuyPanel)UI).InitItemCommon(_index, EvolutionLine, Info);

    }
}
