/*
 * Drives the alert panel for an attack on the player's alert formation. It lists qualifying
 * watch-tower reports and pirate attacks in a pooled scroll table, and shows the alert formation's
 * march state with recall, repair and item buttons. The game events subscribed in OnEnable all
 * lead to three refreshes: InitDockRedLightAlert rebuilds the list, InitBtns finds the alert
 * formation and calls InitFormationInfo, and Inititem redraws the item cost and count.
 * InitFormationInfo puts the tracked march into March, InitTimeDetail lays out the buttons for its
 * state, and state 6 starts the CountDown that Update ticks down. Button handlers send requests
 * and wait for the matching event to redraw the panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class DockRedLightAlert : ComponentBase
{
    public UIScrollView SV;
    public UITable Table;
    public UIToggle toggle;
    public UIButton FixBtn;


    public UIButton SendBackBtn;
    public UILabel SendBackLabel;
    public UIButton UseItemBtn;
    public UIButton BueItemBtn;


    public UILabel GoldNum;
    public UILabel ItemNum;
    public UILabel TimeLabe;
    public UISlider slider;

    public GameObject AlredyBack;
    public GameObject OnTheWay;
    public UILabel Sliderlabel;
    public GameObject CenterObj;
    GameObject Child;
    /// <summary>
    /// Item id used for the price, owned count, buy and use. Awake sets it to 196, and
    /// ItemS2CUpdate refreshes only when this id changes.
    /// </summary>
    int itemid = 0;
    static GameObject ThisObj;
    int GoldCost;

    /// <summary>
    /// Pool of list rows keyed by their 1-based display position; rows are reused across refreshes,
    /// not destroyed.
    /// </summary>
    Dictionary<int, WatchTowerItem> WatchTowerItemList = new Dictionary<int, WatchTowerItem>();

    /// <summary>
    /// The march of the alert formation being tracked; null when the formation is not out or
    /// tracking has stopped.
    /// </summary>
    net_pb.PBMarchInfo March = null;
    /// <summary>
    /// Seconds left on the return countdown, decremented each frame by Update.
    /// </summary>
    double CountDown = 0;
    long AllTime = 0;

    void Awake()
    {
        itemid = 196;
        Child = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Radar/WatchTowerItem");
        ThisObj = this.gameObject;
    }
    // Use this for initialization
    void Start()
    {
        InitGoAllOut();
        Inititem();
        InitBtns();
    }
    void Update()
    {
        // Only a running countdown updates the label and slider; once it reaches zero, the
        // on-the-way group is hidden every frame.
        if (CountDown > 0)
        {
            CountDown -= RealTime.deltaTime;
            TimeLabe.text = DateTimeExtend.ToSmartTimeFormatString((int)CountDown);
            if (March != null)
            {
                slider.value = March.curTime / March.targetTime;
            }
        }
        else
        {
            OnTheWay.SetActive(false);
        }
    }

    void OnEnable()
    {
        // Clearing the countdown on each enable keeps an old return timer from showing until
        // InitTimeDetail starts a new one.
        CountDown = 0;
        AllTime = 0;
        // Each handler added here is removed in OnDisable; the two lists must stay paired, or a
        // disabled panel keeps receiving events.
        Game.Instance.ItemUpdate += ItemS2CUpdate;
        Game.Instance.GetGoAllOut += InitGoAllOut;
        Game.Instance.OnUpdateWatchTowerInfoListEvt += OnWatchTowerUpdate;
        Game.Instance.OnWatchTowerInfoRmEvt += RemoveWatchTowerItem;
        Game.Instance.S2CPlayerMarchChangeEvt += InitTimeDetail;
        Game.Instance.OneFormation += UpdateOneFormation;
        Game.Instance.OneFormationState += FormationChangState;
        Game.Instance.GetAlertFormation += InitBtns;
    }
    void OnDisable()
    {
        Game.Instance.ItemUpdate -= ItemS2CUpdate;
        Game.Instance.GetGoAllOut -= InitGoAllOut;
        Game.Instance.OnUpdateWatchTowerInfoListEvt -= OnWatchTowerUpdate;
        Game.Instance.OnWatchTowerInfoRmEvt -= RemoveWatchTowerItem;
        Game.Instance.S2CPlayerMarchChangeEvt -= InitTimeDetail;
        Game.Instance.OneFormation -= UpdateOneFormation;
        Game.Instance.OneFormationState -= FormationChangState;
        Game.Instance.GetAlertFormation -= InitBtns;
    }
    void ItemS2CUpdate(int itemId)
    {
        if (itemid == itemId)
            Inititem();
    }
    void InitGoAllOut()
    {
        toggle.value = Game.DockMgr.GetGoAllOut();
    }


    void OnWatchTowerUpdate(net_pb.S2CWatchInfo watch)
    {
        InitDockRedLightAlert();
    }

    void RemoveWatchTowerItem(net_pb.S2CWatchInfo watch)
    {
        InitDockRedLightAlert();

    }

    void OnUpdateCityEffectByWatchTowerState(net_pb.S2CWatchInfo w = null)
    {
        InitDockRedLightAlert();
    }

    public void InitDockRedLightAlert()
    {
        bool HasList = false;
        int intent = -1;

        int i = 0;

        // Hide every pooled row first; AddList re-activates only the positions used in this pass,
        // so rows left over from a longer earlier list stay hidden.
        foreach (KeyValuePair<int, WatchTowerItem> obj in WatchTowerItemList)
        {
            WatchTowerItemList[obj.Key].gameObject.SetActive(false);
        }

        // Only type 1 reports with intent 1 and target 1 are listed, numbered from 1, and every
        // pirate attack follows with the next numbers. Example: two qualifying reports and one
        // pirate give rows 1, 2 and 3, and an earlier row 4 stays hidden.
        foreach (net_pb.S2CWatchInfo watch in Game.MyMarchListMgr.WatchTowerInfoList)
        {
            if (watch.type == 1)
            {
                intent = watch.hint.target.intent;

                if (intent == 1 && watch.hint.target.target == 1)
                {
                    i++;
                    AddList(watch, i);
                    HasList = true;
                }
            }
        }
        if (WorldUIMain.Instance.PirateAttacklist.Count > 0)
        {
            HasList = true;
            foreach (PirateAnimationData watch in WorldUIMain.Instance.PirateAttacklist)
            {
                i++;
                AddList(watch, i);
                HasList = true;
            }
        }


        // With nothing to show, the panel closes all UI panels instead of showing an empty list.
        if (HasList == false)
        {
            CloseUIWindow();
            return;
        }
        // Repositions now and again after 0.3 seconds; Invoke finds the method by its name string,
        // so renaming ReSetPosition silently drops the delayed call.
        ReSetPosition();
        Invoke("ReSetPosition", 0.3f);
    }
    void ReSetPosition()
    {
        Table.RepositionLate();
        SV.ResetPosition();
    }
    void AddList(net_pb.S2CWatchInfo watch, int index)
    {

        // An existing row at this position is re-initialised with the new report, whatever kind of
        // data it showed before, because both overloads share the same pool.
        if (WatchTowerItemList.ContainsKey(index))
        {
            WatchTowerItemList[index].gameObject.SetActive(true);
            WatchTowerItemList[index].Init(null, watch);
            return;
        }

        GameObject towerObj = NGUITools.AddChild(Table.gameObject, Child);
        WatchTowerItem tower = towerObj.GetComponent<WatchTowerItem>();
        tower.Init(null, watch);
        WatchTowerItemList.Add(index, tower);
    }
    /// <summary>
    /// Pirate counterpart of the report overload; it fills positions in the same pool.
    /// </summary>
    void AddList(PirateAnimationData pirate, int index)
    {

        if (WatchTowerItemList.ContainsKey(index))
        {
            WatchTowerItemList[index].gameObject.SetActive(true);
            WatchTowerItemList[index].Init(null, pirate);
            return;
        }

        GameObject towerObj = NGUITools.AddChild(Table.gameObject, Child);
        WatchTowerItem tower = towerObj.GetComponent<WatchTowerItem>();
        tower.Init(null, pirate);
        WatchTowerItemList.Add(index, tower);
    }






    void UpdateOneFormation(net_pb.S2CWarShipFormation info)
    {
        InitBtns();
    }
    void FormationChangState(net_pb.PBIntKeyValue info)
    {
        InitBtns();
    }

    void InitBtns()
    {

        // Each formation whose id equals the alert formation id is passed on; if none matches, the
        // buttons keep their previous state.
        foreach (net_pb.S2CWarShipFormation info in Game.DockMgr.WarShipFormation)
        {
            if (info.formationId == Game.DockMgr.AlertFormationID)
            {
                InitFormationInfo(info);
            }
        }

    }


    void InitFormationInfo(net_pb.S2CWarShipFormation WarShipFormation)
    {
        // Clearing March first drops any march found for an earlier formation state before the new
        // state is examined.
        March = null;

        SendBackBtn.gameObject.SetActive(false);
        CenterBtn(true);

        // States 4 and 5 look up the player's own battle march for the alert formation; assigning
        // March before calling InitTimeDetail makes that method's marchId check pass.
        if (WarShipFormation.state == 4 || WarShipFormation.state == 5)
        {
            OnTheWay.SetActive(false);
            AlredyBack.SetActive(false);
            FixBtn.gameObject.SetActive(false);

            foreach (KeyValuePair<int, net_pb.PBMarchInfo> info in Game.MyMarchListMgr.MyBattleMarchInfoList)
            {
                if (info.Value.roleId == Game.Instance.ClientRoleInfo.role_id && info.Value.formationId == Game.DockMgr.AlertFormationID)
                {
                    March = info.Value;
                    InitTimeDetail(info.Value);
                }
            }
        }
        else
        {
            // Any other state shows the already-back group with the item buttons disabled; only
            // the fix button and the button layout depend on state 3.
            SendBackBtn.gameObject.SetActive(false);
            OnTheWay.SetActive(false);
            AlredyBack.SetActive(true);
            if (WarShipFormation.state == 3)  //耐久度低于0
            {
                FixBtn.gameObject.SetActive(true);
                CenterBtn(false);
            }
            else
            {
                FixBtn.gameObject.SetActive(false);
                CenterBtn(true);
            }

            BueItemBtn.isEnabled = false;
            UseItemBtn.isEnabled = false;


        }
    }

    void InitTimeDetail(net_pb.PBMarchInfo march)
    {
        // This method also handles every player march change event, so changes to marches other
        // than the tracked one are ignored here.
        if (March == null || March.marchId != march.marchId)
            return;

        LittleLoading.Close();

        // The state tested is that of the march held before this update; when it is 100, tracking
        // stops and no buttons change.
        if (March.state == 100)
        {
            March = null;
            return;
        }
        March = march;
        GameDebug.Log("March.marchType:" + March.marchType + " March.state:" + March.state);
        // Each of the three cases shows the send-back button with its own label, shifts the button
        // group aside and enables the item buttons; ClickSendBack branches on the same conditions,
        // so both must change together. State 6 instead hides send-back and starts the countdown.
        if (((March.marchType == 6 || March.marchType == 21) && March.state == 7) || (March.marchType == 8 && March.state == 9))
        {
            SendBackBtn.gameObject.SetActive(true);  // SendBackBtn
            CenterBtn(false);
            SendBackLabel.text = ExlDataMgr.GetText(2155);
            Inititem();

            BueItemBtn.isEnabled = true;
            UseItemBtn.isEnabled = true;
        }
        else if (March.state == 1)
        {
            SendBackBtn.gameObject.SetActive(true);  // SendBackBtn
            CenterBtn(false);
            SendBackLabel.text = ExlDataMgr.GetText(2156);
            Inititem();

            BueItemBtn.isEnabled = true;
            UseItemBtn.isEnabled = true;
        }
        else if (March.state == 4 || March.state == 5)
        {
            SendBackBtn.gameObject.SetActive(true);  // SendBackBtn
            CenterBtn(false);
            SendBackLabel.text = ExlDataMgr.GetText(2157);
            Sliderlabel.text = ExlDataMgr.GetText(2158);
            Inititem();
            BueItemBtn.isEnabled = true;
            UseItemBtn.isEnabled = true;
        }
        else if (March.state == 6)
        {
            SendBackBtn.gameObject.SetActive(false);
            InitOnTheWay();
            Sliderlabel.text = ExlDataMgr.GetText(2159);
            CenterBtn(true);
        }

    }
    void InitOnTheWay()
    {
        OnTheWay.SetActive(true);
        // The countdown is the remaining march time, target minus current, ticked down locally by
        // Update until the next march event.
        CountDown = March.targetTime - March.curTime;

    }

    void CenterBtn(bool center)
    {
        // Places the button group at x 0 when centred and at x 125 otherwise; callers pass false
        // whenever the send-back or fix button is also shown.
        if (center)
        {
            CenterObj.transform.localPosition = new Vector3(0f, -250f, 0f);
        }
        else
        {
            CenterObj.transform.localPosition = new Vector3(125f, -250f, 0f);
        }
    }
    void Inititem()
    {
        // Closes the loading overlay here, since the item update that follows a buy or use request
        // lands in this method.
        LittleLoading.Close();
        ExlRow row = ExlDataMgr.Item.GetRowById(itemid);
        if (row != null)
        {
            GoldCost = (int)row.GetRowField(ExlField_Item.Cost);
            GoldNum.text = GameCoinUtil.ToQianFenHaoString(GoldCost);
            int ownNum = 0;

            // The first inventory entry with this item id gives the owned count; if none is found,
            // the count stays 0 and the buy button shows instead of use.
            foreach (net_pb.PBItem item in Game.ItemsMgr.ItemAllList)
            {
                if (item.item_id == itemid)
                {
                    ownNum = item.num;
                    break;
                }
            }

            ItemNum.text = ExlDataMgr.GetText(1312) + " " + GameCoinUtil.ToQianFenHaoString(ownNum);
            if (ownNum > 0)
            {
                UseItemBtn.gameObject.SetActive(true);
                BueItemBtn.gameObject.SetActive(false);
            }
            else
            {
                UseItemBtn.gameObject.SetActive(false);
                BueItemBtn.gameObject.SetActive(true);
            }
               
        }
    }

    /// <summary>
    /// Sends the opposite of the current go-all-out setting (0 when on, 1 when off); the toggle
    /// itself is redrawn by InitGoAllOut when the server answers.
    /// </summary>
    public void ClickGoOutBtn()
    {
        int type = 1;
        if (Game.DockMgr.GetGoAllOut())
        {
            type = 0;
        }

        GameSendMsg.C2SGoAllOutState(type);
    }
    public void ClickSendBack()
    {
        // The branches mirror InitTimeDetail. The first asks for confirmation before cancelling
        // the rally, state 1 opens the recall item window, and states 4 or 5 request the march
        // home and show a loading overlay, which InitTimeDetail closes when that march changes.
        if (March == null)
            return;
        if (((March.marchType == 6 || March.marchType == 21) && March.state == 7) || (March.marchType == 8 && March.state == 9))
        {
            MessageCase msgcase = new MessageCase();
            msgcase.Show(ExlDataMgr.GetText(2839), WorldUIMain.Instance.CenterCityUI, CancelRally, null, null, null, string.Empty);
            return;
        }
        if (March.state == 1)
        {
            ComponentBase item = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Items/ItemSingle");
            if (item == null)
                return;
            (item as ItemSingle).InitItemSingleByRecall(108, null, March, null);
        }
        else if (March.state == 4 || March.state == 5)
        {
            GameSendMsg.C2SMarchGoHome(March.marchId);
            LittleLoading.Open(3);
        }
    }
    void CancelRally(object obj)
    {
        GameSendMsg.C2SRallyCancel(March.marchId);
    }

    public void ClickFixBtn()
    {
        // Repair cost for the carrier of the alert formation: cure time is charged per started
        // block of 60 at perCost each, with a minimum of one block. Example: time 125 gives 2.08
        // plus 1, truncated to 3 blocks; time 120 gives exactly 2.
        foreach (net_pb.S2CAirCraftCarrier info in Game.CVMgr.CVInfoList)
        {
            if (info.formationId == Game.DockMgr.AlertFormationID)
            {
                ComponentBase item = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Base/CVCureBox");
                int perCost = int.Parse(ExlField_GameConfig.GetArg2((int)ExlValue_GameConfig.CVCureCost));
                float time = Game.CVMgr.GetCureTimeById(info.produceId);
                int cost = 0;
                if (time >= 60)
                {
                    cost = ((int)(time / 60 + (time % 60 == 0 ? 0 : 1))) * perCost;
                }
                else
                {
                    cost = perCost;
                }

                ExlRow row = ExlDataMgr.CVData.GetRowById(info.infoId);
                (item as CVCureBox).Init(info.produceId, cost, row);
                return;
            }
        }
    }

    public void ClickBuyItem()
    {
        // Too little gold pushes message -10100 and closes all panels without buying.
        if (GoldCost > Game.Instance.ClientRoleInfo.gold)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-10100, false);
            CloseUIWindow();
            return;
        }
        // When role data entry 209 is nonzero, the purchase goes through a confirmation dialog
        // showing the cost, which calls ClickBuyItem2 on accept.
        if (Game.Instance.RoleData[209] != 0)
        {
            //show msg
            MessageCase msgcase = new MessageCase();
            msgcase.Show(string.Format(ExlDataMgr.GetText(222), GameCoinUtil.ToQianFenHaoString(GoldCost)), WorldUIMain.Instance.CenterCityUI, ClickBuyItem2, null, null, null, string.Empty);
        }
        else
        {
            ClickBuyItem2(null);
        }


    }

    /// <summary>
    /// Buys one unit; the resulting item update comes back through ItemS2CUpdate, which swaps the
    /// use and buy buttons.
    /// </summary>
    public void ClickBuyItem2(object obj)
    {
        GameSendMsg.C2SItemBuy(itemid, 1);
    }
    /// <summary>
    /// Uses one unit; the refresh arrives the same way as after a purchase.
    /// </summary>
    public void ClickUseItem()
    {
        GameSendMsg.C2SItemUSe(itemid, 1);
    }
    public void CloseUIWindow()
    {
        WorldUIMain.Instance.CloseAllUIPanel();
    }
    /// <summary>
    /// Static close that closes the current window base, not every UI panel.
    /// </summary>
    public static void CloseRedLight()
    {
        WorldUIMain.Instance.CloseWindowsBase();
    }
}
