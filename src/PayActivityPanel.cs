/*
 * Shows up to four pay-promotion activities as tab buttons, each backed by one entry of
 * Game.PayMsg.PromotePayNew, and switches the content area to the sub-panel that matches the
 * selected tab. Refresh copies the first four entries into promotePayEntey0..3, fills each
 * button's icon, title and countdown from its config row, and writes countdown values and flags
 * into Game.PayMsg. Clicking a tab goes through clickBtnType, which marks the entry read,
 * highlights that button, maps the row to an activity type, resets every sub-panel and initialises
 * one of them, then fills the shared photo, title, description and help text. UpdateTime and
 * UpdateActivityEndsTime redraw the countdown labels from values passed in or held in Game.PayMsg.
 * Red-dot events are subscribed for the component's lifetime, the other Game events only while
 * enabled, and curBtnType remembers the tab so re-enabling the panel reselects it.
 */
using UnityEngine;
using net_pb;
using System.Collections.Generic;
/// <summary>
/// _instance (and so Instance) points at whichever panel ran Awake last.
/// </summary>
public class PayActivityPanel : ComponentBase
{

    //设按钮
    public GameObject Btn1;
    public GameObject Btn2;
    public GameObject Btn3;
    public GameObject Btn4;
    /// <summary>
    /// Tab background sprites, switched between S_BtnTexture for the selected tab and N_BtnTexture
    /// for the others.
    /// </summary>
    public UISprite BtnBg1;
    public UISprite BtnBg2;
    public UISprite BtnBg3;
    public UISprite BtnBg4;

    /// <summary>
    /// Selection marks; this class only ever hides them, in Refresh, when a slot has no activity.
    /// </summary>
    public GameObject Select1;
    public GameObject Select2;
    public GameObject Select3;
    public GameObject Select4;

    /// <summary>
    /// Red-dot markers, one per slot, driven by Game.PayMsg.setRedSpr for the matching entry.
    /// </summary>
    public UISprite BtnRedSpr1;
    public UISprite BtnRedSpr2;
    public UISprite BtnRedSpr3;
    public UISprite BtnRedSpr4;

    //按钮上的标题
    public UILabel BtnTitleLab1;
    public UILabel BtnTitleLab2;
    public UILabel BtnTitleLab3;
    public UILabel BtnTitleLab4;
    //按钮上的活动倒计时时间
    public UILabel BtnTimeLab1;
    public UILabel BtnTimeLab2;
    public UILabel BtnTimeLab3;
    public UILabel BtnTimeLab4;

    /// <summary>
    /// Hidden by InitRankActivity for rank activities and shown again by resetPanel before any
    /// other sub-panel opens.
    /// </summary>
    public GameObject BottomBar;
    //累计充值活动panel
    public PayActivityTotalPanel totalPayPanel;
    //消费活动panel
    public PayActivityConsumePanel consumePanel;
    //连续充值活动panel
    public PayActivityContinuousPanel continuousPanel;
    //投资计划活动panel
    public PayAcitivityInvestPlanPanel investPlanPanel;
    //消费活动panel_2
    public PayActivityConsume_2Panel consumePanel_2; 
    //实力榜活动panel
    public PayActivityPowerRankPanel powerRankPanel;
    //活动结束提示
    public GameObject ActivityEnds;
    /// <summary>
    /// Holds the formatted remaining time shown inside the ActivityEnds tip.
    /// </summary>
    public UILabel ActivityEndsTipTime;
    //公会充值排行活动
    public PayActivityAllianceChargeDetail AllianceChargePanel;

    // 赠礼活动
    public GameObject giftgivingPanel; 

    public GameObject RankParent;                       //排行榜活动parent
    /// <summary>
    /// Created from a prefab under RankParent the first time a rank activity (type 8) is opened,
    /// then reused.
    /// </summary>
    private PayActivityRankActivity RankActivity;       //排行榜活动

    /// <summary>
    /// Texture icons of the four tabs; unselected icons sit at local (0,100,0) with their
    /// TweenPosition stopped.
    /// </summary>
    public UITexture BtnIcon1;
    public UITexture BtnIcon2;
    public UITexture BtnIcon3;
    public UITexture BtnIcon4;
    /// <summary>
    /// Quality frames; an empty slot gets ChangeColor so its frame is drawn faint.
    /// </summary>
    public UITexture BtnIcon1_Quality;
    public UITexture BtnIcon2_Quality;
    public UITexture BtnIcon3_Quality;
    public UITexture BtnIcon4_Quality;
    /// <summary>
    /// Parents for the 3D model shown instead of the texture icon when a row's IconType is 1.
    /// </summary>
    public GameObject Cvobj1;
    public GameObject Cvobj2;
    public GameObject Cvobj3;
    public GameObject Cvobj4;
    /// <summary>
    /// Resource ids last assigned to each tab icon, kept so DownLoadAssetCallback can tell which
    /// icon a finished download belongs to.
    /// </summary>
    private string BtnIcon1Str;
    private string BtnIcon2Str;
    private string BtnIcon3Str;
    private string BtnIcon4Str;

    /// <summary>
    /// Sprite names for the selected (S_) and normal (N_) tab backgrounds, filled with defaults in
    /// Awake when unset.
    /// </summary>
    string S_BtnTexture;
    string N_BtnTexture;

    public UITexture ActivityPhoto;                     //活动期间的图片
    public UILabel ActivityTiltleLab;                   //活动期间的标题
    public UILabel ActivityDesLab;                      //活动期间的描述
    public GameObject HelpBtn;

    private UITexture ConsumeBtnTexture;
    private UITexture ContinuousPayBtnTexture;
    private UITexture InvestBtnTexture;


    /// <summary>
    /// White at alpha 80/255 (about 31% opacity), used to fade the quality frame of an empty slot.
    /// </summary>
    Color ChangeColor = new Color(1, 1, 1, 80f / 255f);



    /// <summary>
    /// The four displayed entries, in list order; Refresh replaces all four on every run, so they
    /// are never the stale entries of a previous list.
    /// </summary>
    PromotePayEvent promotePayEntey0;
    PromotePayEvent promotePayEntey1;
    PromotePayEvent promotePayEntey2;
    PromotePayEvent promotePayEntey3;
    /// <summary>
    /// Help text for the selected tab, set in clickBtnType and shown by OnClickHelpBtn; for type 8
    /// it is treated as a format string.
    /// </summary>
    string promoteHelpInfo;

    /// <summary>
    /// True until Refresh has run once; while true, OnEnable skips its rebuild so the first build
    /// comes from InitUI.
    /// </summary>
    bool isfrist = true;

    private static PayActivityPanel _instance;
    public static PayActivityPanel Instance
    {
        get
        {
            return _instance;
        }
    }

    float ScoreActivityCountDown;
    /// <summary>
    /// Resource id of the photo currently wanted, compared by DownLoadAssetCallbackActivityPhoto so
    /// late downloads for another tab are ignored.
    /// </summary>
    string _currActivityPhotoIconimage;

    /// <summary>
    /// The three red-dot subscriptions are paired with OnDestroy, not OnDisable, so red dots keep
    /// updating while the panel is hidden.
    /// </summary>
    void Awake()
    {
        _instance = this;
        Singleton<Game>.Instance.HaveRewardUpdateEvt += setRedSpr;
        Singleton<Game>.Instance.HavePowerRankRewardUpdateEvt += setRedSpr;
        Singleton<Game>.Instance.HavePowerRankTargetUpdateEvt += setRedSpr;


        // Defaults apply only when nothing else has set the names, so a value given before Awake
        // is kept.
        if (S_BtnTexture == null)
        {
            S_BtnTexture = "TY_anniu_caidan1";
        }
        if (N_BtnTexture == null)
        {
            N_BtnTexture = "TY_anniu_caidan2";
        }
    }

    /// <summary>
    /// Each subscription here is removed in OnDisable; the two lists must stay in step or a hidden
    /// panel would still react to these events.
    /// </summary>
    void OnEnable()
    {
        Singleton<Game>.Instance.OnPromoteEvt += Init;
        Singleton<Game>.Instance.AirItemAdd += GetAAir;
        Singleton<Game>.Instance.ItemBuySuccess += ItemBuySuccess;
        Singleton<Game>.Instance.S2CGetCVEvent += GetCV;
        Singleton<Game>.Instance.OnPromotePayEvt += promotePayUpdate;
         
        // On a later show the slots are rebuilt and the tab chosen before is clicked again; with
        // curBtnType 0 no tab is clicked.
        if (!isfrist)
        {//非第一次加载界面掉用
            Refresh();
            if (curBtnType == 1)
            {
                OnClickBtn1();
            }
            else if (curBtnType == 2)
            {
                OnClickBtn2();
            }
            else if (curBtnType == 3)
            {
                OnClickBtn3();
            }
            else if (curBtnType == 4)
            {
                OnClickBtn4();
            }

        }

    }

    void OnDestroy()
    {
        Singleton<Game>.Instance.HaveRewardUpdateEvt -= setRedSpr;
        Singleton<Game>.Instance.HavePowerRankRewardUpdateEvt -= setRedSpr;
        Singleton<Game>.Instance.HavePowerRankTargetUpdateEvt -= setRedSpr;
    }

    /// <summary>
    /// Setting the flag before Init lets the later Refresh clear it, so subsequent OnEnable calls
    /// rebuild the panel themselves.
    /// </summary>
    public override void InitUI(params object[] paramsList)
    {
        isfrist = true;
        Init();
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.OnPromoteEvt -= Init;
        Singleton<Game>.Instance.AirItemAdd -= GetAAir;
        Singleton<Game>.Instance.ItemBuySuccess -= ItemBuySuccess;
        Singleton<Game>.Instance.S2CGetCVEvent -= GetCV;
        Singleton<Game>.Instance.OnPromotePayEvt -= promotePayUpdate;
    }

    /// <summary>
    /// The pay message itself is not read; any promote-pay update only re-evaluates the four red
    /// dots.
    /// </summary>
    void promotePayUpdate(S2CPromotePay promotePay)
    {
        setRedSpr();
    }

    /// <summary>
    /// The purchase effect plays only when the item tracked in Game.ItemsMgr.UpdataItem has the
    /// bought id; other purchases are ignored here.
    /// </summary>
    void ItemBuySuccess(int successID)
    {
        if (Game.ItemsMgr.UpdataItem != null && Game.ItemsMgr.UpdataItem.ItemID == successID)
        {
            Singleton<GetResAndGoosMgr>.Instance.ShowItemEffect(Game.ItemsMgr.UpdataItem.ItemParent.transform,
                                                           Game.ItemsMgr.UpdataItem.ItemPos.transform,
                                                           Game.ItemsMgr.UpdataItem.ItemID, 1, gameObject);
        }
    }

    /// <summary>
    /// The loading indicator is closed for every reply; only an id found in CVData goes on to close
    /// all panels and windows, open the success panel under CenterCityUI and push message 222 with
    /// the row's image id.
    /// </summary>
    void GetCV(S2CAirCraftCarrier newinfo)
    {
        LittleLoading.Close();

        ExlRow row = ExlDataMgr.CVData.GetRowById(newinfo.infoId);
        if (row != null)
        {
            WorldUIMain.Instance.CloseAllUIPanel();
            WorldUIMain.Instance.CloseAllWindows();
            GameObject cVGetSuccessPanel = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Base/CVGetSuccessPanel");
            GameObject go = NGUITools.AddChild(WorldUIMain.Instance.CenterCityUI, cVGetSuccessPanel);
            go.GetComponent<CVGetSuccessUI>().Init(row, newinfo.colorQuality);
            Singleton<MessageTotalMgr>.Instance.PushMessage(222, false, new object[] { row.GetRowField(ExlField_CVData.CVImageID) });
        }
    }

    /// <summary>
    /// Forwards the plane id of the added item to the plane-effect path.
    /// </summary>
    void GetAAir(PBItem Equip)
    {
        GetAPlane(Equip.plane.plane_id);
    }

    /// <summary>
    /// Builds a level 1 plane record around the id, after closing all UI panels, so the effect
    /// overload has full plane info to show.
    /// </summary>
    void GetAPlane(int itemID)
    {
        WorldUIMain.Instance.CloseAllUIPanel();
        PBHavePlaneInfo air = new PBHavePlaneInfo();
        PBPlaneInfo p = new PBPlaneInfo();
        p.level = 1;
        p.plane_id = itemID;
        air.info = p;
        GetAPlane(air);
    }

    void GetAPlane(PBHavePlaneInfo air)
    {
        // While Game.AirPlaneMgr reports an effect in progress, a new one is not spawned.
        if (Game.AirPlaneMgr.ISPlayAirEffect)
        {
            return;
        }
        GameObject effect = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Factory/AirEffect");
        GameObject go = NGUITools.AddChild(WorldUIMain.Instance.CenterCityUI, effect);
        go.GetComponent<AirEffect>().InitAirEffect(air);
    }

    /// <summary>
    /// Rebuilds all slots and selects the first tab; since Init also handles OnPromoteEvt, every
    /// promote update returns the selection to tab 1.
    /// </summary>
    public void Init()
    {
        Refresh();
        OnClickBtn1();
    }

    /// <summary>
    /// _modelHelper is one field for all four slots: a target parent with no children drops it and
    /// creates a new helper under that parent, otherwise the existing helper is asked to show
    /// strResId.
    /// </summary>
    void setShipShowModel(string strResId, GameObject CVHeadObj)
    {
        if (CVHeadObj.transform.GetChildCount() == 0)
        {
            _modelHelper = null;
        }
        if (_modelHelper == null)
        {
            GameObject m4 = GameAssetCache.LoadPrefab("Prefabs/ResourceMgr/CreateModelHelper") as GameObject;
            GameObject g4 = NGUITools.AddChild(CVHeadObj, m4);
            _modelHelper = g4.GetComponent<CreateModelHelper>();
        }

        _modelHelper.CreateOrRefresh(strResId);
    }

    /// <summary>
    /// Rebuilds the four tab buttons from Game.PayMsg.PromotePayNew; slots beyond the list length
    /// are shown empty.
    /// </summary>
    void Refresh()
    {
        isfrist = false;
        // Fresh entries first, so an unfilled slot holds a default PromotePayEvent rather than
        // null and the field checks below can read it directly.
        promotePayEntey0 = new PromotePayEvent();
        promotePayEntey1 = new PromotePayEvent();
        promotePayEntey2 = new PromotePayEvent();
        promotePayEntey3 = new PromotePayEvent();
        // The nested checks copy only existing items: with a count of 2, slots 0 and 1 take list
        // items and slots 2 and 3 keep their defaults.
        int count = Game.PayMsg.PromotePayNew.Count;
        if (count > 0)
        {
            promotePayEntey0 = Game.PayMsg.PromotePayNew[0];
            if (count > 1)
            {
                promotePayEntey1 = Game.PayMsg.PromotePayNew[1];
                if (count > 2)
                {
                    promotePayEntey2 = Game.PayMsg.PromotePayNew[2];
                    if (count > 3)
                    {
                        promotePayEntey3 = Game.PayMsg.PromotePayNew[3];
                    }
                }
            }
        }

        // Only slot 0 looks at EvetnType; type 1 reads PromotePayNew and type 2 reads
        // PowerRankEvent, while slots 1 to 3 are always read as PromotePayNew.
        if (promotePayEntey0 != null)
        {
            if (promotePayEntey0.EvetnType == 1)
            {
                if (promotePayEntey0.PromotePay != null && promotePayEntey0.PromotePay.promotePayId != 0)
                {
                    BtnIcon1.gameObject.SetActive(true);
                    BtnTitleLab1.gameObject.SetActive(true);

                    int promotePayId = promotePayEntey0.PromotePay.promotePayId;
                    ExlRow row = ExlDataMgr.PromotePayNew.GetRowById(promotePayId);
                    if (row != null)
                    {
                        // IconType 1 shows a 3D model in Cvobj1 and hides the texture; any other
                        // value loads the texture, and DownLoadAssetCallback reapplies it if it
                        // arrives later.
                        int IconType = (int)row.GetRowField(ExlField_PromotePayNew.IconType);
                        string resid = row.GetRowField(ExlField_PromotePayNew.IconRes).ToString();
                        BtnIcon1Str = resid;
                        if (IconType == 1)
                        {
                            BtnIcon1.gameObject.SetActive(false);
                            setShipShowModel(resid, Cvobj1);
                        }
                        else if (IconType == 2)  //技能
                        {
                            BtnIcon1.gameObject.SetActive(true);
                            BtnIcon1.mainTexture = GameAssetCache.LoadTexture(resid, true, true, true, true, true, null, DownLoadAssetCallback);

                        }
                        else//CV
                        {
                            BtnIcon1.gameObject.SetActive(true);
                            BtnIcon1.mainTexture = GameAssetCache.LoadTexture(resid, true, true, true, true, true, null, DownLoadAssetCallback);
                        }

                        // With event type 1, setBtnTime also writes this tab's title, which is why
                        // the title is not set in this branch.
                        setBtnTime(1, row, 1);
                    }
                }
                else
                {
                    // No valid promotion: the tab's title, time, icon and selection mark are
                    // hidden and the quality frame is faded.
                    BtnTitleLab1.gameObject.SetActive(false);
                    BtnTimeLab1.gameObject.SetActive(false);
                    BtnIcon1.gameObject.SetActive(false);
                    Select1.SetActive(false);
                    BtnIcon1_Quality.color = ChangeColor;
                }
            }
            else if (promotePayEntey0.EvetnType == 2)
            {
                if (promotePayEntey0.PowerRankEvent != null && promotePayEntey0.PowerRankEvent.eventId != 0)
                {
                    BtnIcon1.gameObject.SetActive(true);
                    BtnTitleLab1.gameObject.SetActive(true);

                    int promotePayId = promotePayEntey0.PowerRankEvent.eventId;
                    ExlRow row = ExlDataMgr.PowerRankEvent.GetRowById(promotePayId);
                    if (row != null)
                    {
                        int IconType = (int)row.GetRowField(ExlField_PowerRankEvent.IconType);
                        string resid = row.GetRowField(ExlField_PowerRankEvent.IconRes).ToString();
                        BtnIcon1Str = resid;
                        if (IconType == 1)
                        {
                            BtnIcon1.gameObject.SetActive(false);
                            setShipShowModel(resid, Cvobj1);
                        }
                        else if (IconType == 2)  //技能
                        {
                            BtnIcon1.gameObject.SetActive(true);
                            BtnIcon1.mainTexture = GameAssetCache.LoadTexture(resid, true, true, true, true, true, null, DownLoadAssetCallback);

                        }
                        else//CV
                        {
                            BtnIcon1.gameObject.SetActive(true);
                            BtnIcon1.mainTexture = GameAssetCache.LoadTexture(resid, true, true, true, true, true, null, DownLoadAssetCallback);
                        }
                        // Power-rank titles are set here because setBtnTime's event type 2 branch
                        // only handles the countdown.
                        BtnTitleLab1.text = ExlDataMgr.GetTranslation((string)row.GetRowField(ExlField_PowerRankEvent.Heading));

                        setBtnTime(1, row, 2);
                    }
                }
                else
                {
                    // Unlike the empty promotion case, the selection mark and quality frame are
                    // not changed here.
                    BtnTitleLab1.gameObject.SetActive(false);
                    BtnTimeLab1.gameObject.SetActive(false);
                    BtnIcon1.gameObject.SetActive(false);
                }
            }
        }
        // Slots 1 to 3 are empty whenever PromotePay is missing or has id 0, regardless of
        // EvetnType.
        if (promotePayEntey1.PromotePay != null && promotePayEntey1.PromotePay.promotePayId != 0)
        {
            BtnIcon2.gameObject.SetActive(true);
            BtnTitleLab2.gameObject.SetActive(true);

            int promotePayId = promotePayEntey1.PromotePay.promotePayId;
            ExlRow row = ExlDataMgr.PromotePayNew.GetRowById(promotePayId);
            if (row != null)
            {
                int IconType = (int)row.GetRowField(ExlField_PromotePayNew.IconType);
                string resid = row.GetRowField(ExlField_PromotePayNew.IconRes).ToString();
                BtnIcon2Str = resid;
                if (IconType == 1)
                {
                    BtnIcon2.gameObject.SetActive(false);
                    setShipShowModel(resid, Cvobj2);
                }
                else if (IconType == 2)  //技能
                {
                    BtnIcon2.gameObject.SetActive(true);
                    BtnIcon2.mainTexture = GameAssetCache.LoadTexture(resid, true, true, true, true, true, null, DownLoadAssetCallback);

                }
                else//CV
                {
                    BtnIcon2.gameObject.SetActive(true);
                    BtnIcon2.mainTexture = GameAssetCache.LoadTexture(resid, true, true, true, true, true, null, DownLoadAssetCallback);
                }
                BtnTitleLab2.text = ExlDataMgr.GetTranslation((string)row.GetRowField(ExlField_PromotePayNew.Heading));


                // No event type is passed; setBtnTime's branches for buttons 2 to 4 always read
                // PromotePayNew columns.
                setBtnTime(2, row);

            }
        }
        else
        {
            BtnTitleLab2.gameObject.SetActive(false);
            BtnTimeLab2.gameObject.SetActive(false);
            BtnIcon2.gameObject.SetActive(false);
            Select2.SetActive(false);
            BtnIcon2_Quality.color = ChangeColor;
        }

        if (promotePayEntey2.PromotePay != null && promotePayEntey2.PromotePay.promotePayId != 0)
        {
            BtnIcon3.gameObject.SetActive(true);
            BtnTitleLab3.gameObject.SetActive(true);

            int promotePayId = promotePayEntey2.PromotePay.promotePayId;
            ExlRow row = ExlDataMgr.PromotePayNew.GetRowById(promotePayId);
            if (row != null)
            {
                int IconType = (int)row.GetRowField(ExlField_PromotePayNew.IconType);
                string resid = row.GetRowField(ExlField_PromotePayNew.IconRes).ToString();
                BtnIcon3Str = resid;
                if (IconType == 1)
                {
                    BtnIcon3.gameObject.SetActive(false);
                    setShipShowModel(resid, Cvobj3);
                }
                else if (IconType == 2)  //技能
                {
                    BtnIcon3.gameObject.SetActive(true);
                    BtnIcon3.mainTexture = GameAssetCache.LoadTexture(resid, true, true, true, true, true, null, DownLoadAssetCallback);

                }
                else//CV
                {
                    BtnIcon3.gameObject.SetActive(true);
                    BtnIcon3.mainTexture = GameAssetCache.LoadTexture(resid, true, true, true, true, true, null, DownLoadAssetCallback);
                }
                BtnTitleLab3.text = ExlDataMgr.GetTranslation((string)row.GetRowField(ExlField_PromotePayNew.Heading));

                setBtnTime(3, row);
            }
        }
        else
        {
            BtnTitleLab3.gameObject.SetActive(false);
            BtnTimeLab3.gameObject.SetActive(false);
            BtnIcon3.gameObject.SetActive(false);
            Select3.SetActive(false);
            BtnIcon3_Quality.color = ChangeColor;
        }

        if (promotePayEntey3.PromotePay != null && promotePayEntey3.PromotePay.promotePayId != 0)
        {
            BtnIcon4.gameObject.SetActive(true);
            BtnTitleLab4.gameObject.SetActive(true);

            int promotePayId = promotePayEntey3.PromotePay.promotePayId;
            ExlRow row = ExlDataMgr.PromotePayNew.GetRowById(promotePayId);
            if (row != null)
            {
                int IconType = (int)row.GetRowField(ExlField_PromotePayNew.IconType);
                string resid = row.GetRowField(ExlField_PromotePayNew.IconRes).ToString();
                BtnIcon4Str = resid;
                if (IconType == 1)
                {
                    BtnIcon4.gameObject.SetActive(false);
                    setShipShowModel(resid, Cvobj4);
                }
                else if (IconType == 2)  //技能
                {
                    BtnIcon4.gameObject.SetActive(true);
                    BtnIcon4.mainTexture = GameAssetCache.LoadTexture(resid, true, true, true, true, true, null, DownLoadAssetCallback);

                }
                else//CV
                {
                    BtnIcon4.gameObject.SetActive(true);
                    BtnIcon4.mainTexture = GameAssetCache.LoadTexture(resid, true, true, true, true, true, null, DownLoadAssetCallback);
                }
                BtnTitleLab4.text = ExlDataMgr.GetTranslation((string)row.GetRowField(ExlField_PromotePayNew.Heading));

                setBtnTime(4, row);
            }
        }
        else
        {
            BtnTitleLab4.gameObject.SetActive(false);
            BtnTimeLab4.gameObject.SetActive(false);
            BtnIcon4.gameObject.SetActive(false);
            Select4.SetActive(false);
            BtnIcon4_Quality.color = ChangeColor;
        }


        // Red dots are evaluated only after all four entries are assigned, since each dot reads
        // its entry.
        setRedSpr();
    }

    /// <summary>
    /// Absolute end times in seconds, per button, derived in setBtnTime.
    /// </summary>
    long endtime1;
    long endtime2;
    long endtime3;
    long endtime4;
    /// <summary>
    /// Decides whether a tab shows a countdown and stores the remaining seconds in Game.PayMsg:
    /// PromoteID 3 hides the label; otherwise OverTime -1 means no end (label shown, flag false,
    /// stored time left unchanged), and any other value ends OverTime days after beginDate, e.g.
    /// OverTime 7 adds 604800 s, and a begin of 1000000 with server time 1300000 leaves 304800 s (3
    /// days 12 h 40 min).
    /// </summary>
    void setBtnTime(int btnIndex, ExlRow line, int eventTpye = 0)
    {
        if (btnIndex == 1)
        {
            if (line == null)
            {
                return;
            }
            // Event type 1 (promotion) also sets the title; event type 2 (power rank) takes its
            // end time from the server event; type 0 changes nothing for button 1.
            if (eventTpye == 1)
            {
                BtnTitleLab1.text = ExlDataMgr.GetTranslation((string)line.GetRowField(ExlField_PromotePayNew.Heading));
                BtnTimeLab1.gameObject.SetActive(false);
                if ((int)line.GetRowField(ExlField_PromotePayNew.PromoteID) != 3)
                {
                    BtnTimeLab1.gameObject.SetActive(true);
                    endtime1 = 0;
                    int OverTime = (int)line.GetRowField(ExlField_PromotePayNew.OverTime);
                    // The flag is cleared first so it stays false whenever no end time is
                    // computed.
                    Game.PayMsg.IsPromoteCDTime1 = false;
                    if (OverTime != -1)
                    {
                        endtime1 = long.Parse(PayAcvitityList.endDateSeconds(promotePayEntey0.PromotePay.beginDate)) + OverTime * 24 * 60 * 60;
                        Game.PayMsg.promoteCDTime1 = endtime1 - (Game.GetServerTimeMilliseconds() / 1000);
                        Game.PayMsg.IsPromoteCDTime1 = true;
                    }
                }
            }
            else if (eventTpye == 2)
            {
                BtnTimeLab1.gameObject.SetActive(true);
                long timed = Game.GetServerTimeMilliseconds() / 1000;
                endtime1 = promotePayEntey0.PowerRankEvent.endTime;
                Game.PayMsg.IsPromoteCDTime1 = false;
                // A countdown is set only when the end is still ahead of server time and is not
                // -1; otherwise only the flag is cleared.
                if (timed < endtime1 && endtime1 != -1)
                {
                    Game.PayMsg.promoteCDTime1 = endtime1 - timed;
                    Game.PayMsg.IsPromoteCDTime1 = true;
                }
            }



        }
        else if (btnIndex == 2)
        {
            // Buttons 3 and 4 have no null check; their callers pass only rows that were found.
            if (line == null)
            {
                return;
            }
            BtnTimeLab2.gameObject.SetActive(false);
            if ((int)line.GetRowField(ExlField_PromotePayNew.PromoteID) != 3)
            {
                BtnTimeLab2.gameObject.SetActive(true);
                endtime2 = 0;
                int OverTime = (int)line.GetRowField(ExlField_PromotePayNew.OverTime);
                Game.PayMsg.IsPromoteCDTime2 = false;
                if (OverTime != -1)
                {
                    endtime2 = long.Parse(PayAcvitityList.endDateSeconds(promotePayEntey1.PromotePay.beginDate)) + OverTime * 24 * 60 * 60;
                    Game.PayMsg.promoteCDTime2 = endtime2 - (Game.GetServerTimeMilliseconds() / 1000);
                    Game.PayMsg.IsPromoteCDTime2 = true;
                }
            }
        }
        else if (btnIndex == 3)
        {
            BtnTimeLab3.gameObject.SetActive(false);
            if ((int)line.GetRowField(ExlField_PromotePayNew.PromoteID) != 3)
            {
                BtnTimeLab3.gameObject.SetActive(true);
                endtime3 = 0;
                int OverTime = (int)line.GetRowField(ExlField_PromotePayNew.OverTime);
                Game.PayMsg.IsPromoteCDTime3 = false;
                if (OverTime != -1)
                {
                    endtime3 = long.Parse(PayAcvitityList.endDateSeconds(promotePayEntey2.PromotePay.beginDate)) + OverTime * 24 * 60 * 60;
                    Game.PayMsg.promoteCDTime3 = endtime3 - (Game.GetServerTimeMilliseconds() / 1000);
                    Game.PayMsg.IsPromoteCDTime3 = true;
                }
            }
        }
        else if (btnIndex == 4)
        {
            BtnTimeLab4.gameObject.SetActive(false);
            if ((int)line.GetRowField(ExlField_PromotePayNew.PromoteID) != 3)
            {
                BtnTimeLab4.gameObject.SetActive(true);
                endtime4 = 0;
                int OverTime = (int)line.GetRowField(ExlField_PromotePayNew.OverTime);
                Game.PayMsg.IsPromoteCDTime4 = false;
                if (OverTime != -1)
                {
                    endtime4 = long.Parse(PayAcvitityList.endDateSeconds(promotePayEntey3.PromotePay.beginDate)) + OverTime * 24 * 60 * 60;
                    Game.PayMsg.promoteCDTime4 = endtime4 - (Game.GetServerTimeMilliseconds() / 1000);
                    Game.PayMsg.IsPromoteCDTime4 = true;
                }
            }
        }

    }

    /// <summary>
    /// Called when a texture download finishes; the name is compared case-insensitively with each
    /// remembered icon id, and every tab using that id reloads its texture, passing this callback
    /// again.
    /// </summary>
    void DownLoadAssetCallback(string assetName)
    {
        if (string.IsNullOrEmpty(assetName))
        {
            return;
        }
        assetName = assetName.ToLower();
        if (BtnIcon1Str != null && BtnIcon1Str.ToLower() == assetName)
        {
            BtnIcon1.mainTexture = GameAssetCache.LoadTexture(BtnIcon1Str, true, true, true, true, true, null, DownLoadAssetCallback);
        }
        if (BtnIcon2Str != null && BtnIcon2Str.ToLower() == assetName)
        {
            BtnIcon2.mainTexture = GameAssetCache.LoadTexture(BtnIcon2Str, true, true, true, true, true, null, DownLoadAssetCallback);
        }
        if (BtnIcon3Str != null && BtnIcon3Str.ToLower() == assetName)
        {
            BtnIcon3.mainTexture = GameAssetCache.LoadTexture(BtnIcon3Str, true, true, true, true, true, null, DownLoadAssetCallback);
        }
        if (BtnIcon4Str != null && BtnIcon4Str.ToLower() == assetName)
        {
            BtnIcon4.mainTexture = GameAssetCache.LoadTexture(BtnIcon4Str, true, true, true, true, true, null, DownLoadAssetCallback);
        }
    }

    /// <summary>
    /// Each dot's visibility is decided by Game.PayMsg for the entry in the same slot; runs after
    /// Refresh and on the three red-dot events.
    /// </summary>
    void setRedSpr()
    {
        BtnRedSpr1.gameObject.SetActive(Game.PayMsg.setRedSpr(promotePayEntey0));
        BtnRedSpr2.gameObject.SetActive(Game.PayMsg.setRedSpr(promotePayEntey1));
        BtnRedSpr3.gameObject.SetActive(Game.PayMsg.setRedSpr(promotePayEntey2));
        BtnRedSpr4.gameObject.SetActive(Game.PayMsg.setRedSpr(promotePayEntey3));
    }

    //更新活动结束倒计时时间
    public void UpdateActivityEndsTime()
    {
        // With curBtnType outside 1 to 4 the fresh entry is kept, and the PromotePay check below
        // then returns.
        PromotePayEvent promotePayEntey = new PromotePayEvent();
        switch (curBtnType)
        {
            case 1:
                promotePayEntey = promotePayEntey0;
                break;
            case 2:
                promotePayEntey = promotePayEntey1;
                break;
            case 3:
                promotePayEntey = promotePayEntey2;
                break;
            case 4:
                promotePayEntey = promotePayEntey3;
                break;
            default:
                break;
        }
        // Power-rank tabs normally have no PromotePay, so they return here without touching the
        // tip.
        if (promotePayEntey.PromotePay == null)
        {
            return;
        }
        ExlRow row = ExlDataMgr.PromotePayNew.GetRowById(promotePayEntey.PromotePay.promotePayId);
        //活动结束提示
        if (row == null || (int)row.GetRowField(ExlField_PromotePayNew.OverShow) <= 0)
        {
            if (ActivityEnds != null)
            {
                ActivityEnds.gameObject.SetActive(false);
            }

            return;
        }
        int timed = (int)(Game.GetServerTimeMilliseconds() / 1000);
        long time = 0;
        switch (curBtnType)
        {
            case 1:
                time = Game.PayMsg.promoteCDTime1;
                break;
            case 2:
                time = Game.PayMsg.promoteCDTime2;
                break;
            case 3:
                time = Game.PayMsg.promoteCDTime3;
                break;
            case 4:
                time = Game.PayMsg.promoteCDTime4;
                break;
            default:
                break;
        }
        // A non-negative value from GetActivityTime hides the tip; only a negative one goes on to
        // show it.
        if (ExlField_PromotePayNew.GetActivityTime(promotePayEntey.PromotePay.promotePayId) >= 0)
        {
            if (ActivityEnds != null)
            {
                ActivityEnds.gameObject.SetActive(false);
            }
            return;
        }

        if (ActivityEnds != null && !ActivityEnds.gameObject.activeSelf)
        {
            ActivityEnds.gameObject.SetActive(true);
        }

        if (ActivityEndsTipTime != null)
        {
            // Text 2001395 is the format and receives the current tab's stored remaining seconds
            // as a day-hour-minute-second string.
            ActivityEndsTipTime.text = string.Format(ExlDataMgr.GetText(2001395), DateTimeExtend.ToDayHourMinuteSecondString((int)time));
        }
    }
    //更新倒计时,  跟据了截止时间人
    public void UpdateTime(float promoteCDTime1, float promoteCDTime2, float promoteCDTime3, float promoteCDTime4)
    {
        int promotePayId = 0;
        if (promoteCDTime1 > 0)
        {
            BtnTimeLab1.text = DateTimeExtend.ToDayHourMinuteSecondString((int)promoteCDTime1);
        }
        else
        {
            // An expired power-rank countdown on tab 1 shows fixed text 2000422 instead of a time.
            if (promotePayEntey0 != null && promotePayEntey0.EvetnType == 2)
            {
                BtnTimeLab1.text = ExlDataMgr.GetText(2000422);
            }
            else
            {
                if (promotePayEntey0 == null || promotePayEntey0.PromotePay == null)
                {
                    // Returning here leaves tabs 2 to 4 untouched for this call.
                    return;
                }
                promotePayId = promotePayEntey0.PromotePay.promotePayId;
                ExlRow row = ExlDataMgr.PromotePayNew.GetRowById(promotePayId);
                if (row != null && (int)row.GetRowField(ExlField_PromotePayNew.OverShow) > 0
                    && promotePayEntey0.PromotePay != null)
                {
                    long data = long.Parse(PayAcvitityList.endDateSeconds(promotePayEntey0.PromotePay.beginDate)) +
                            (ExlField_PromotePayNew.GetOverTime(promotePayId) * 24 * 60 * 60 + ExlField_PromotePayNew.GetOverShow(promotePayId));

                    // The extended remainder is written back to Game.PayMsg so the next call, and
                    // UpdateActivityEndsTime, use it.
                    Game.PayMsg.promoteCDTime1 = data - Game.GetServerTimeMilliseconds() / 1000;
                    promoteCDTime1 = Game.PayMsg.promoteCDTime1;
                    if (promoteCDTime1 > 0)
                    {
                        BtnTimeLab1.text = DateTimeExtend.ToDayHourMinuteSecondString((int)promoteCDTime1);
                        Game.PayMsg.IsPromoteCDTime1 = true;
                    }
                    else
                    {
                        BtnTimeLab1.text = string.Empty;
                    }
                }
                else
                {
                    BtnTimeLab1.text = string.Empty;
                }
            }
        }

        if (promoteCDTime2 > 0)
        {
            BtnTimeLab2.text = DateTimeExtend.ToDayHourMinuteSecondString((int)promoteCDTime2);
        }
        else
        {
            // If this slot has no PromotePay, promotePayId keeps the previous slot's id; the
            // PromotePay check in the condition below then keeps that id from being used.
            if (promotePayEntey1 != null && promotePayEntey1.PromotePay != null)
            {
                promotePayId = promotePayEntey1.PromotePay.promotePayId;
            }
            ExlRow row = ExlDataMgr.PromotePayNew.GetRowById(promotePayId);
            if (row != null && (int)row.GetRowField(ExlField_PromotePayNew.OverShow) > 0
                && promotePayEntey1.PromotePay != null)
            {
                long data = long.Parse(PayAcvitityList.endDateSeconds(promotePayEntey1.PromotePay.beginDate)) +
                            (ExlField_PromotePayNew.GetOverTime(promotePayId) * 24 * 60 * 60 + ExlField_PromotePayNew.GetOverShow(promotePayId));

                Game.PayMsg.promoteCDTime2 = data - Game.GetServerTimeMilliseconds() / 1000;
                promoteCDTime2 = Game.PayMsg.promoteCDTime2;
                if (promoteCDTime2 > 0)
                {
                    BtnTimeLab2.text = DateTimeExtend.ToDayHourMinuteSecondString((int)promoteCDTime2);
                    Game.PayMsg.IsPromoteCDTime2 = true;
                }
                else
                {
                    BtnTimeLab2.text = string.Empty;
                }
            }
            else
            {
                BtnTimeLab2.text = string.Empty;
            }
        }
        if (promoteCDTime3 > 0)
        {
            BtnTimeLab3.text = DateTimeExtend.ToDayHourMinuteSecondString((int)promoteCDTime3);

        }
        else
        {
            if (promotePayEntey2 != null && promotePayEntey2.PromotePay != null)
            {
                promotePayId = promotePayEntey2.PromotePay.promotePayId;
            }
            ExlRow row = ExlDataMgr.PromotePayNew.GetRowById(promotePayId);
            if (row != null && (int)row.GetRowField(ExlField_PromotePayNew.OverShow) > 0
                && promotePayEntey2.PromotePay != null)
            {
                long data = long.Parse(PayAcvitityList.endDateSeconds(promotePayEntey2.PromotePay.beginDate)) +
                            (ExlField_PromotePayNew.GetOverTime(promotePayId) * 24 * 60 * 60 + ExlField_PromotePayNew.GetOverShow(promotePayId));

                Game.PayMsg.promoteCDTime3 = data - Game.GetServerTimeMilliseconds() / 1000;
                promoteCDTime3 = Game.PayMsg.promoteCDTime3;
                if (promoteCDTime3 > 0)
                {
                    BtnTimeLab3.text = DateTimeExtend.ToDayHourMinuteSecondString((int)promoteCDTime3);
                    Game.PayMsg.IsPromoteCDTime3 = true;
                }
                else
                {
                    BtnTimeLab3.text = string.Empty;
                }
            }
            else
            {
                BtnTimeLab3.text = string.Empty;
            }
        }
        if (promoteCDTime4 > 0)
        {
            BtnTimeLab4.text = DateTimeExtend.ToDayHourMinuteSecondString((int)promoteCDTime4);

        }
        else
        {
            if (promotePayEntey3 != null && promotePayEntey3.PromotePay != null)
            {
                promotePayId = promotePayEntey3.PromotePay.promotePayId;
            }
            ExlRow row = ExlDataMgr.PromotePayNew.GetRowById(promotePayId);
            if (row != null && (int)row.GetRowField(ExlField_PromotePayNew.OverShow) > 0
                && promotePayEntey3.PromotePay != null)
            {
                long data = long.Parse(PayAcvitityList.endDateSeconds(promotePayEntey3.PromotePay.beginDate)) +
                            (ExlField_PromotePayNew.GetOverTime(promotePayId) * 24 * 60 * 60 + ExlField_PromotePayNew.GetOverShow(promotePayId));
                Game.PayMsg.promoteCDTime4 = data - Game.GetServerTimeMilliseconds() / 1000;
                promoteCDTime4 = Game.PayMsg.promoteCDTime4;
                if (promoteCDTime4 > 0)
                {
                    BtnTimeLab4.text = DateTimeExtend.ToDayHourMinuteSecondString((int)promoteCDTime4);
                    Game.PayMsg.IsPromoteCDTime4 = true;
                }
                else
                {
                    BtnTimeLab4.text = string.Empty;
                }
            }
            else
            {
                BtnTimeLab4.text = string.Empty;
            }
        }
    }

    /// <summary>
    /// Selected tab, 1 to 4, or 0 before any click; read by OnEnable to reselect and by
    /// UpdateActivityEndsTime.
    /// </summary>
    int curBtnType;//当前状态

    /// <summary>
    /// curBtnType is set even for an empty slot; clickBtnType then leaves the highlight and
    /// sub-panel as they were.
    /// </summary>
    public void OnClickBtn1()
    {
        curBtnType = 1;
        clickBtnType(1);
    }

    public void OnClickBtn2()
    {
        curBtnType = 2;
        clickBtnType(2);
    }

    public void OnClickBtn3()
    {
        curBtnType = 3;
        clickBtnType(3);
    }

    public void OnClickBtn4()
    {
        curBtnType = 4;
        clickBtnType(4);
    }

    public void OnClickHelpBtn()
    {
        // Shows promoteHelpInfo, as set by the last clickBtnType, in a tip anchored at HelpBtn
        // with a fixed offset.
        DesTipMgr.OnenTip(string.Empty, promoteHelpInfo, HelpBtn, new Vector3(-330, -70f, 0), false, true);

    }

    /// <summary>
    /// Activates one tab: marks its entry read, highlights it, maps its row to an activity type
    /// (tpye), opens the matching sub-panel, then fills the shared photo, title, description and
    /// help text.
    /// </summary>
    void clickBtnType(int btntype)
    {
        int tpye = 0;
        ExlRow row = null;
        int promotePayId = 0;
        PromotePayEvent promotePayEntey = new PromotePayEvent();
        if (btntype == 1)
        {
            promotePayEntey = promotePayEntey0;
            if (promotePayEntey0.EvetnType == 1)
            {
                // Read marking runs before the id check, sending the server message and updating
                // Game.PayMsg locally.
                if (promotePayEntey0.PromotePay != null && promotePayEntey0.PromotePay.isRead == 0)
                {
                    GameSendMsg.C2SSetRead(promotePayEntey0.PromotePay.promotePayId);
                    Game.PayMsg.SetIsRead(promotePayEntey0.PromotePay.promotePayId);
                }

                if (promotePayEntey0.PromotePay != null && promotePayEntey0.PromotePay.promotePayId != 0)
                {

                    // All tabs are first reset to unselected, then this tab gets the selected
                    // sprite, a running icon tween and white labels while the other three turn
                    // blue-grey.
                    radioBtnUnactive();
                    BtnBg1.spriteName = S_BtnTexture;
                    BtnIcon1.GetComponent<TweenPosition>().enabled = true;
                    ChangeRadioButton(0, Btn1);
                    ChangeRadioButton(1, Btn2);
                    ChangeRadioButton(1, Btn3);
                    ChangeRadioButton(1, Btn4);

                    promotePayId = promotePayEntey0.PromotePay.promotePayId;
                    row = ExlDataMgr.PromotePayNew.GetRowById(promotePayId);
                    if (row != null)
                    {
                        // The row's PromoteID picks the sub-panel: 1 continuous, 2 consume, 3
                        // invest plan, 4 total pay, 5 single consume, 8 rank, 9 alliance charge.
                        tpye = (int)row.GetRowField(ExlField_PromotePayNew.PromoteID);
                        setBtnTime(1, row,1);
                    }
                }
            }
            else if (promotePayEntey0.EvetnType == 2)
            {
                // For power rank the read request is sent without changing any local state; the
                // server's reply is left to update reddot.
                if (promotePayEntey0.PowerRankEvent != null && promotePayEntey0.PowerRankEvent.reddot == 0)
                {
                    GameSendMsg.C2SPowerRankEventSetRead();
                }

                if (promotePayEntey0.PowerRankEvent != null && promotePayEntey0.PowerRankEvent.eventId != 0)
                {

                    radioBtnUnactive();
                    BtnBg1.spriteName = S_BtnTexture;
                    BtnIcon1.GetComponent<TweenPosition>().enabled = true;
                    ChangeRadioButton(0, Btn1);
                    ChangeRadioButton(1, Btn2);
                    ChangeRadioButton(1, Btn3);
                    ChangeRadioButton(1, Btn4);

                    promotePayId = promotePayEntey0.PowerRankEvent.eventId;
                    row = ExlDataMgr.PowerRankEvent.GetRowById(promotePayId);
                    if (row != null)
                    {
                        // Power-rank events have no PromoteID column, so type 6 is set directly.
                        tpye = 6;
                        setBtnTime(1, row, 2);
                    }
                }
            }
        }
        else if (btntype == 2)
        {
            promotePayEntey = promotePayEntey1;
            if (promotePayEntey1.PromotePay != null && promotePayEntey1.PromotePay.isRead == 0)
            {
                GameSendMsg.C2SSetRead(promotePayEntey1.PromotePay.promotePayId);
                Game.PayMsg.SetIsRead(promotePayEntey1.PromotePay.promotePayId);
            }
            if (promotePayEntey1.PromotePay != null && promotePayEntey1.PromotePay.promotePayId != 0)
            {

                radioBtnUnactive();
                BtnBg2.spriteName = S_BtnTexture;
                BtnIcon2.GetComponent<TweenPosition>().enabled = true;
                ChangeRadioButton(1, Btn1);
                ChangeRadioButton(0, Btn2);
                ChangeRadioButton(1, Btn3);
                ChangeRadioButton(1, Btn4);

                promotePayId = promotePayEntey1.PromotePay.promotePayId;
                row = ExlDataMgr.PromotePayNew.GetRowById(promotePayId);
                if (row != null)
                {
                    tpye = (int)row.GetRowField(ExlField_PromotePayNew.PromoteID);
                    setBtnTime(2, row);
                }
            }
        }
        else if (btntype == 3)
        {
            promotePayEntey = promotePayEntey2;
            if (promotePayEntey2.PromotePay != null && promotePayEntey2.PromotePay.isRead == 0)
            {
                GameSendMsg.C2SSetRead(promotePayEntey2.PromotePay.promotePayId);
                Game.PayMsg.SetIsRead(promotePayEntey2.PromotePay.promotePayId);
            }
            if (promotePayEntey2.PromotePay != null && promotePayEntey2.PromotePay.promotePayId != 0)
            {

                radioBtnUnactive();
                BtnBg3.spriteName = S_BtnTexture;
                BtnIcon3.GetComponent<TweenPosition>().enabled = true;
                ChangeRadioButton(1, Btn1);
                ChangeRadioButton(1, Btn2);
                ChangeRadioButton(0, Btn3);
                ChangeRadioButton(1, Btn4);

                promotePayId = promotePayEntey2.PromotePay.promotePayId;
                row = ExlDataMgr.PromotePayNew.GetRowById(promotePayId);
                if (row != null)
                {
                    tpye = (int)row.GetRowField(ExlField_PromotePayNew.PromoteID);
                    setBtnTime(3, row);
                }
            }
        }
        else if (btntype == 4)
        {
            promotePayEntey = promotePayEntey3;
            if (promotePayEntey3.PromotePay != null && promotePayEntey3.PromotePay.isRead == 0)
            {
                GameSendMsg.C2SSetRead(promotePayEntey3.PromotePay.promotePayId);
                Game.PayMsg.SetIsRead(promotePayEntey3.PromotePay.promotePayId);
            }
            if (promotePayEntey3.PromotePay != null && promotePayEntey3.PromotePay.promotePayId != 0)
            {

                radioBtnUnactive();
                BtnBg4.spriteName = S_BtnTexture;
                BtnIcon4.GetComponent<TweenPosition>().enabled = true;
                ChangeRadioButton(1, Btn1);
                ChangeRadioButton(1, Btn2);
                ChangeRadioButton(1, Btn3);
                ChangeRadioButton(0, Btn4);

                promotePayId = promotePayEntey3.PromotePay.promotePayId;
                row = ExlDataMgr.PromotePayNew.GetRowById(promotePayId);
                if (row != null)
                {
                    tpye = (int)row.GetRowField(ExlField_PromotePayNew.PromoteID);
                    setBtnTime(4, row);
                }
            }
        }

        // Every branch resets all sub-panels before opening its own (type 9 inside
        // InitAllianceChargePanel); tpye 0, 7 or any unlisted value leaves the current sub-panel
        // showing.
        if (tpye == 1)
        {
            resetPanel();
            continuousPanel.Init(promotePayId,row, promotePayEntey);
        }
        else if (tpye == 2)
        {
            resetPanel();
            consumePanel.Init(promotePayId, row, promotePayEntey); 
        }
        else if (tpye == 3)
        {
            resetPanel();
            investPlanPanel.Init(promotePayId, row, promotePayEntey);
        }
        else if (tpye == 4)
        {//累计充值
            resetPanel();
            totalPayPanel.Init(promotePayId, row, promotePayEntey); 
        }
        else if (tpye == 5)
        {//单笔消费
            resetPanel();
            consumePanel_2.Init(promotePayId, row, promotePayEntey); 
        }
        else if (tpye == 6)
        {//实力榜
            resetPanel();
            powerRankPanel.Init(promotePayId, row, promotePayEntey);
        }
        else if (tpye == 8)
        {
            resetPanel();
            InitRankActivity(promotePayId);
        }
        else if (tpye == 9)
        {
            InitAllianceChargePanel(promotePayId);
        }
        // The same header fields come from PromotePayNew columns for event type 1 and from
        // PowerRankEvent columns for type 2.
        if (promotePayEntey.EvetnType == 1)
        {
            if (promotePayEntey.PromotePay != null && promotePayEntey.PromotePay.promotePayId != 0 && row != null)
            {
                promoteHelpInfo = ExlDataMgr.GetTranslation((string)row.GetRowField(ExlField_PromotePayNew.Info));

                _currActivityPhotoIconimage = (string)row.GetRowField(ExlField_PromotePayNew.IconRes_People);
                // The texture may not be available yet; MakePixelPerfect runs only if it is, and
                // DownLoadAssetCallbackActivityPhoto finishes the job otherwise.
                ActivityPhoto.mainTexture = GameAssetCache.LoadTexture(_currActivityPhotoIconimage, true, true, true, true, true, null, DownLoadAssetCallbackActivityPhoto);
                if (ActivityPhoto.mainTexture != null)
                {
                    ActivityPhoto.MakePixelPerfect();
                }

                ActivityTiltleLab.text = ExlDataMgr.GetTranslation((string)row.GetRowField(ExlField_PromotePayNew.Heading));

                // Row 1003 swaps its description for text 2001033 when the first four digits of
                // the role's serverId reach the value in GameConfig 206, arg 1.
                if ((int)row.GetRowField(ExlField_PromotePayNew.ID) == 1003)
                {
                    if (GetFromServer(Singleton<Game>.Instance.ClientRoleInfo.serverId) >= int.Parse(ExlField_GameConfig.GetArg1(206)))
                    {
                        ActivityDesLab.text = ExlDataMgr.GetText(2001033);
                    }
                    else
                    {
                        ActivityDesLab.text = ExlDataMgr.GetTranslation((string)row.GetRowField(ExlField_PromotePayNew.Text));
                    }
                }
                else
                {
                    ActivityDesLab.text = ExlDataMgr.GetTranslation((string)row.GetRowField(ExlField_PromotePayNew.Text));
                }


                // Must come after promoteHelpInfo and ActivityDesLab are set, because it formats
                // their current text.
                SetTextForScoreRankActivity(tpye, promotePayId);
            }
        }
        else if (promotePayEntey.EvetnType == 2)
        {
            if (promotePayEntey.PowerRankEvent != null && promotePayEntey.PowerRankEvent.eventId != 0 && row != null)
            {
                promoteHelpInfo = ExlDataMgr.GetTranslation((string)row.GetRowField(ExlField_PowerRankEvent.Info));

                _currActivityPhotoIconimage = (string)row.GetRowField(ExlField_PowerRankEvent.IconRes_People);
                ActivityPhoto.mainTexture = GameAssetCache.LoadTexture(_currActivityPhotoIconimage, true, true, true, true, true, null, DownLoadAssetCallbackActivityPhoto);
                if (ActivityPhoto.mainTexture != null)
                {
                    ActivityPhoto.MakePixelPerfect();
                }
                ActivityTiltleLab.text = ExlDataMgr.GetTranslation((string)row.GetRowField(ExlField_PowerRankEvent.Heading));
                ActivityDesLab.text = ExlDataMgr.GetTranslation((string)row.GetRowField(ExlField_PowerRankEvent.Text));

                SetTextForScoreRankActivity(tpye, promotePayId);
            }
        }

        // The off/on toggle re-runs the widget's disable and enable handling after the size
        // change.
        if (ActivityPhoto.mainTexture != null)
        {
            ActivityPhoto.MakePixelPerfect();
            ActivityPhoto.enabled = false;
            ActivityPhoto.enabled = true;
        }
    }

    /// <summary>
    /// Applies a finished download only if it matches, case-insensitively, the photo currently
    /// wanted, so a late download for a previously selected tab is ignored.
    /// </summary>
    void DownLoadAssetCallbackActivityPhoto(string assetName)
    {
        if (!string.IsNullOrEmpty(assetName))
        {
            if (_currActivityPhotoIconimage.ToLower() == assetName.ToLower())
            {
                ActivityPhoto.mainTexture = GameAssetCache.LoadTexture(_currActivityPhotoIconimage, true, true, true, true, true, null, DownLoadAssetCallbackActivityPhoto);
                if (ActivityPhoto.mainTexture != null)
                {
                    ActivityPhoto.MakePixelPerfect();
                    ActivityPhoto.enabled = false;
                    ActivityPhoto.enabled = true;
                }
            }
        }
    }

    /// <summary>
    /// Resets all sub-panels itself, so the type 9 branch of clickBtnType does not call resetPanel
    /// first.
    /// </summary>
    void InitAllianceChargePanel(int id)
    {
        resetPanel();
        if (AllianceChargePanel != null)
        {
            AllianceChargePanel.gameObject.SetActive(true);
            AllianceChargePanel.InitAllianceChargeDetail(id);
        }
    }

    /// <summary>
    /// Returns the first four decimal digits of the id, e.g. 10023 gives 1002; ids of 999 or less,
    /// negatives included, give 0, which also avoids a Substring on fewer than four digits.
    /// </summary>
    int GetFromServer(long roleid)
    {
        if (roleid <= 999)
        {
            return 0;
        }
        string id = roleid.ToString().Substring(0, 4);
        int ids = int.Parse(id);
        return ids;
    }

    /// <summary>
    /// Only for type 8: help and description are used as format strings with {0} filled by the
    /// limit cost rank, and the help gets a line of OpenActivity text wrapped in an NGUI colour tag
    /// [FD9530]...[-].
    /// </summary>
    void SetTextForScoreRankActivity(int activityType, int id)
    {
        if (activityType == 8)
        {
            int limitcostrank = ExlField_PromotePayNew.GetLimitCostRank(id);
            promoteHelpInfo = string.Format(promoteHelpInfo, limitcostrank);
            ActivityDesLab.text = string.Format(ActivityDesLab.text, limitcostrank);
            promoteHelpInfo = promoteHelpInfo + "\n[FD9530]" + ExlField_OpenActivity.GetTextByID(id) + "[-]";
        }
    }

    /// <summary>
    /// Each assigned sub-panel is reset and the bottom bar shown again; InitRankActivity, which
    /// runs after this, hides the bar when needed.
    /// </summary>
    void resetPanel()
    {
        if (totalPayPanel != null)
        {
            totalPayPanel.resetPanel();
        }
        if (consumePanel != null)
        {
            consumePanel.resetPanel();
        }
        if (continuousPanel != null)
        {
            continuousPanel.resetPanel();
        }
        if (investPlanPanel != null)
        {
            investPlanPanel.resetPanel();
        }
        if (consumePanel_2 != null)
        {
            consumePanel_2.resetPanel();
        }
        if (powerRankPanel != null)
        {
            powerRankPanel.resetPanel();
        }
        if (AllianceChargePanel != null)
        {
            AllianceChargePanel.resetPanel();
        }
        if (RankActivity != null)
        {
            RankActivity.resetPanel();
        }
        if (BottomBar != null)
        {
            BottomBar.SetActive(true);
        }
    }

    /// <summary>
    /// Pool of entry widgets handed out by GetFreeItem; an entry counts as free while its
    /// GameObject is inactive.
    /// </summary>
    private List<PayActivityPanelEntry> totalEntry = new List<PayActivityPanelEntry>();
    private GameObject entrylistPrefab;
    /// <summary>
    /// Reuses the first inactive entry by activating it and moving it under parent; with none free,
    /// instantiates the prefab (loaded once and cached) under parent and adds it to the pool.
    /// Destroyed entries are skipped but stay in the list.
    /// </summary>
    public PayActivityPanelEntry GetFreeItem(GameObject parent)
    {
        for (int i = 0; i < totalEntry.Count; i++)
        {
            if (totalEntry[i] != null && totalEntry[i].gameObject.activeSelf==false)
            {
                totalEntry[i].gameObject.SetActive(true);
                totalEntry[i].transform.parent = parent.transform;
                return totalEntry[i];
            }
        }
        if (entrylistPrefab == null)
        {
            entrylistPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Pay/PayActivityPanelEntry");
                                                                           
        }
        GameObject obj = NGUITools.AddChild(parent, entrylistPrefab);
        PayActivityPanelEntry comp = obj.GetComponent<PayActivityPanelEntry>();
        totalEntry.Add(comp);
        return comp;
    }

    /// <summary>
    /// Runs after resetPanel in clickBtnType, so its hiding of BottomBar wins over resetPanel
    /// showing it.
    /// </summary>
    void InitRankActivity(int ActivityID)
    {
        if (BottomBar != null)
        {
            BottomBar.SetActive(false);
        }
        if (RankActivity == null)
        {
            GameObject prefabRankActivity = GameAssetCache.LoadPrefab("Prefabs/Pay/PayActivityRankActivity") as GameObject;
            GameObject goRankActivity = NGUITools.AddChild(RankParent, prefabRankActivity);
            RankActivity = goRankActivity.GetComponent<PayActivityRankActivity>();
        }
        else
        {
            RankActivity.gameObject.SetActive(true);
        }

        // Called on both the first and later openings, so the rank view always reloads for the
        // given id.
        RankActivity.InitPayActivityRankActivity(ActivityID);

    }


    /// <summary>
    /// Puts all four tabs into the unselected look; backgrounds are null-checked but the icons and
    /// their TweenPosition components must exist.
    /// </summary>
    void radioBtnUnactive()
    {
        if (BtnBg1 != null)
        {
            BtnBg1.spriteName = N_BtnTexture;
        }
        if (BtnBg2 != null)
        {
            BtnBg2.spriteName = N_BtnTexture;
        }
        if (BtnBg3 != null)
        {
            BtnBg3.spriteName = N_BtnTexture;
        }
        if (BtnBg4 != null)
        {
            BtnBg4.spriteName = N_BtnTexture;
        }

        BtnIcon1.GetComponent<TweenPosition>().enabled = false;
        BtnIcon1.transform.localPosition = new Vector3(0, 100, 0);

        BtnIcon2.GetComponent<TweenPosition>().enabled = false;
        BtnIcon2.transform.localPosition = new Vector3(0, 100, 0);

        BtnIcon3.GetComponent<TweenPosition>().enabled = false;
        BtnIcon3.transform.localPosition = new Vector3(0, 100, 0);

        BtnIcon4.GetComponent<TweenPosition>().enabled = false;
        BtnIcon4.transform.localPosition = new Vector3(0, 100, 0);
    }

    /// <summary>
    /// index 0 colours every label under the button white (selected); any other index colours them
    /// (70,113,125)/255 blue-grey, title and time labels included.
    /// </summary>
    void ChangeRadioButton(int index, GameObject obj)
    {
        UILabel[] labs = obj.GetComponentsInChildren<UILabel>();
        if (index == 0)
        {
            for (int i = 0; i < labs.Length; i++)
            {
                if (labs[i] != null)
                {
                    labs[i].color = new Color(1, 1, 1);
                }
            }
        }
        else
        {
            for (int i = 0; i < labs.Length; i++)
            {
                if (labs[i] != null)
                {
                    labs[i].color = new Color(70f / 255f, 113f / 255f, 125.0f / 255f);
                }
            }
        }
    }

    /// <summary>
    /// Maps quality ids 1 to 6 to frame colours; any other id gives opaque white.
    /// </summary>
    Color ChangeBtnQuality(int qualityId)//按纽品质颜色
    {
        switch (qualityId)
        {
            case 1:
                return new Color(126f / 255f, 167f / 255f, 195f / 255f, 1f);//蓝
            case 2:
                return new Color(76f / 255f, 234f / 255f, 189f / 255f, 1f);//绿
            case 3:
                return new Color(6f / 255f, 121f / 255f, 189f / 255f, 1f);//蓝
            case 4:
                return new Color(217 / 255f, 45f / 255f, 189f / 255f, 1f);//紫
            case 5:
                return new Color(255f / 255f, 153f / 255f, 0f / 255f, 1f);//橙
            case 6:
                return new Color(255f / 255f, 0f / 255f, 0f / 255, 1f);//红
            default:
                return new Color(1, 1, 1, 1f);
        }
    }

    /// <summary>
    /// Single model helper shared by all four slots; see setShipShowModel for when it is replaced.
    /// </summary>
    CreateModelHelper _modelHelper;
}
