/*
 * Runs the capsule machine screen and its server round trips, reading state cached on Game.PayMsg.
 * Start reads cost settings from the egg config, subscribes to three server events and requests
 * machine info. The info handler requests timing data, refills the prize slots from a pool and
 * shows the refresh cost. The timing handler prices the single and multi open buttons and updates
 * the progress bar and latest record. An open reply puts the won item on the drop ball and
 * schedules door, ball and reward animations by name with Invoke, while Update redraws the
 * cooldown and free-draw countdowns.
 */
using UnityEngine;
using net_pb;
using System.Collections.Generic;

public class CapsuleToysPanel : ComponentBase
{
    public UILabel CDTimeLabel;

    public UILabel CapsuleToysCountLabel;
    public UISlider CapsuleToysCountSlider;
    /// <summary>
    /// Denominator for the progress label and slider, read from egg config argument 8 in Start.
    /// </summary>
    private int maxCount;

    public UITable ListTable;
    private GameObject listPrefab;
    private Vector3 DropListInitPos = Vector3.zero;
    /// <summary>
    /// Pool of slot rows; rows are hidden, not destroyed, and handed out again by GetFreeList.
    /// </summary>
    private List<CapsuleToysList> totalList = new List<CapsuleToysList>();

    public UILabel ChangeCostTitleLab;
    public UILabel ChangeCostFreeLab;
    public UILabel ChangeCostGoldLab;

    public UILabel SelfOpenGetLab;

    public GameObject OpenFreeBtn;
    public UIButton OpenBtn;
    public UILabel OpenBtnGoldLab;
    public UILabel OpenBtnFreeLab;

    public UIButton Open10Btn;
    public UILabel Open10BtnTitleLab;
    public UILabel Open10BtnGoldLab;

    /// <summary>
    /// Refresh pricing from the egg config: the first paid refresh, the increase for each later
    /// one, and the cap. InitBaseInfo and setBtn both use these in the same formula.
    /// </summary>
    private int refreshBoxMaxCost;
    private int refreshBoxOneCost;
    private int refreshBoxAddCost;

    public TweenPosition DoorTopObj;
    public TweenPosition DoorBottomObj;

    public AnimationCurve OpenDoorCurve;
    public AnimationCurve CloseDoorCurve;

    public CapsuleToysList DropList;
    public GameObject DropListFarme;

    public TweenPosition DragBallObj;
    public TweenRotation DragRodObj;

    public TweenRotation RotateBtnObj;

    public GameObject DesBtn;

    public GameObject FrameObj;
    public GameObject DoorFrameObj;

    private bool isInit;

    /// <summary>
    /// Flags that make Update redraw the two countdowns; each clears itself once the matching time
    /// on Game.PayMsg reaches zero.
    /// </summary>
    private bool isCapsuleToysCd;
    private bool isCapsuleToysFree;

    /// <summary>
    /// Last open reply, kept for getRewardAnimation, which runs later through Invoke.
    /// </summary>
    private S2CExtractGashapon rewardInfo;

    /// <summary>
    /// The handlers added in Start stay attached while the panel is merely inactive, so each
    /// handler first checks activeSelf and returns if the panel is hidden.
    /// </summary>
    void OnDestroy()
    {
        Singleton<Game>.Instance.OnS2CCapsuleToysInfoEvent -= InitBaseInfo;
        Singleton<Game>.Instance.OnS2CCapsuleToysTimesEvent -= InitTimeCount;
        Singleton<Game>.Instance.OnS2COpenCapsuleToysEvent -= openItem;
    }

    void Start()
    {
        isInit = false;
        if (listPrefab == null)
        {
            listPrefab = GameAssetCache.LoadPrefab("Prefabs/CapsuleToys/CapsuleToysList") as GameObject;
        }
        // int.Parse throws on a config value that is not an integer, which stops Start before the
        // events are subscribed and the info request is sent.
        refreshBoxAddCost = int.Parse(ExlField_EggConfig.GetEggConfigArg1(2));
        refreshBoxOneCost = int.Parse(ExlField_EggConfig.GetEggConfigArg1(1));
        refreshBoxMaxCost = int.Parse(ExlField_EggConfig.GetEggConfigArg2(1));
        maxCount = int.Parse(ExlField_EggConfig.GetEggConfigArg1(8));

        // Stored so openItem can put the drop ball back at its start after a previous animation
        // moved it.
        DropListInitPos = DropList.transform.localPosition;
        Singleton<Game>.Instance.OnS2CCapsuleToysInfoEvent += InitBaseInfo;
        Singleton<Game>.Instance.OnS2CCapsuleToysTimesEvent += InitTimeCount;
        Singleton<Game>.Instance.OnS2COpenCapsuleToysEvent += openItem;

        // Request chain: the reply to this info request runs InitBaseInfo, which sends the times
        // request, and that reply runs InitTimeCount.
        LittleLoading.Open(20f);
        GameSendMsg.C2SCapsuleToysInfo();
    }

    void InitBaseInfo()
    {
        if (!gameObject.activeSelf)
        {
            return;
        }
        LittleLoading.Open(3f);
        GameSendMsg.C2SCapsuleToysTimes();
        LittleLoading.Close();

        if (!FrameObj.activeSelf)
        {
            FrameObj.SetActive(true);
        }
        if (!DoorFrameObj.activeSelf)
        {
            DoorFrameObj.SetActive(true);
        }
        // All existing slots are hidden first so GetFreeList hands them out again in order; slots
        // beyond the new list length stay hidden.
        if (ListTable.transform.childCount > 0)
        {
            for (int i = 0; i < ListTable.transform.childCount; i++)
            {
                ListTable.transform.GetChild(i).gameObject.SetActive(false);
            }
        }

        for (int i = 0; i < Game.PayMsg.CapsuleToysInfo.gashaponList.Count; i++)
        {
            CapsuleToysList tmpItem = GetFreeList();
            tmpItem.Init(Game.PayMsg.CapsuleToysInfo.gashaponList[i]);
        }
        ListTable.Reposition();

        // Refresh cost: with no previous refreshes the free label shows; otherwise cost = one +
        // (RefreshBoxNum − 1) × add, capped at max. For example, with one 10, add 5 and max 30, 3
        // refreshes give 10 + 2×5 = 20, and 10 refreshes give 55, capped to 30.
        if (Game.PayMsg.RefreshBoxNum <= 0)
        {
            ChangeCostFreeLab.gameObject.SetActive(true);
            ChangeCostTitleLab.gameObject.SetActive(false);
            refreshGold = refreshBoxOneCost;
        }
        else
        {
            refreshGold = refreshBoxOneCost + (Game.PayMsg.RefreshBoxNum - 1) * refreshBoxAddCost;
            refreshGold = refreshGold > refreshBoxMaxCost ? refreshBoxMaxCost : refreshGold;
            ChangeCostGoldLab.text = GameCoinUtil.ToQianFenHaoString(refreshGold);
            ChangeCostFreeLab.gameObject.SetActive(false);
            ChangeCostTitleLab.gameObject.SetActive(true);
        }

        // Type 2 plays the ball and rod tweens backwards, returning them from the pulled position
        // that OnClickDrag set.
        animationToDrag(2);
    }

    void InitTimeCount()
    {
        if (!gameObject.activeSelf)
        {
            return;
        }
        LittleLoading.Close();
        if (Game.PayMsg.CapsuleToysCdTime > 0)
        {
            isCapsuleToysCd = true;
        }
        // The multi-open button is disabled when CurOpenCount is 1 or less.
        bool tmpBool = Game.PayMsg.CurOpenCount > 1 ? false : true;

        int tmpGold = int.Parse(ExlField_EggConfig.GetEggConfigArg1(5));
        openGold = tmpGold;
        OpenBtnGoldLab.text = GameCoinUtil.ToQianFenHaoString(tmpGold);

        // Multi-open price = single price × min(CurOpenCount, 10) × discount, where config
        // argument 6 is in ten-thousandths. For example, price 100, CurOpenCount 12 and argument
        // 8000 give 100 × 10 × 0.8 = 800; the int cast drops any fraction.
        int curOpenTemp = Mathf.Min(Game.PayMsg.CurOpenCount, 10);
        double disCount = int.Parse(ExlField_EggConfig.GetEggConfigArg1(6)) / 10000.0;
        int tmpGold2 = (int)(tmpGold * curOpenTemp * disCount);
        open10Gold = tmpGold2;
        Open10BtnGoldLab.text = GameCoinUtil.ToQianFenHaoString(tmpGold2);

        if (tmpBool)
        {
            Open10Btn.isEnabled = false;
            Open10BtnGoldLab.color = Color.gray;
        }
        else
        {
            Open10Btn.isEnabled = true;
            Open10BtnGoldLab.color = Color.white;
        }

        // From 10 upward the title shows the saving percentage, (1 − 0.8) × 100 = 20 for the same
        // argument; below 10 a fixed text is used.
        if (Game.PayMsg.CurOpenCount >= 10)
        {
            float tmpNum2 = int.Parse(ExlField_EggConfig.GetEggConfigArg1(6)) / 10000.0f;
            Open10BtnTitleLab.text = string.Format(ExlDataMgr.GetText(2000540), (1 - tmpNum2) * 100);
        }
        else
        {
            Open10BtnTitleLab.text = ExlDataMgr.GetText(2000541);
        }

        CapsuleToysCountLabel.text = Game.PayMsg.CurOpenCount + "/" + maxCount;
        CapsuleToysCountSlider.value = Game.PayMsg.CurOpenCount * 1.0f / maxCount * 1.0f;

        // Only the first record is shown, its item name prefixed with an NGUI colour tag chosen by
        // quality.
        if (Game.PayMsg.CapsuleToysInfo != null && Game.PayMsg.CapsuleToysInfo.records != null && Game.PayMsg.CapsuleToysInfo.records.Count > 0)
        {
            PBGashaponRecord tmpRecord = Game.PayMsg.CapsuleToysInfo.records[0];
            int itemQua = ExlField_EggItem.GetEggItemQua(tmpRecord.orderId);
            string qualityColor = getItemColor(itemQua);
            string tmpStr = string.Format(ExlDataMgr.GetText(2000536), qualityColor + ExlField_Item.GetItemName(tmpRecord.itemId, tmpRecord.itemNum));

            SelfOpenGetLab.text = tmpStr;
        }

        if (Game.PayMsg.CurOpenCount <= 0)
        {
            isInit = false;
        }
        setBtn();
    }

    /// <summary>
    /// Returns NGUI colour tags holding the same colours as CapsuleToysList.setBgColor for each
    /// quality; unknown qualities get no tag.
    /// </summary>
    string getItemColor(int qua)
    {
        if (qua == 0 || qua == 1)
        {
            return "[D2D2D2]";
        }
        else if (qua == 2)
        {
            return "[4CFB14]";
        }
        else if (qua == 3)
        {
            return "[40A4FF]";
        }
        else if (qua == 4)
        {
            return "[FF47F2]";
        }
        else if (qua == 5)
        {
            return "[FF9A01]";
        }
        return string.Empty;
    }

    int refreshGold;
    int openGold;
    int open10Gold;

    /// <summary>
    /// With free draws left, openGold becomes 0, so OnClickOpenOneBtn compares the player's gold
    /// against 0. Otherwise the paid button shows, and Update counts down to the next free draw if
    /// one is pending.
    /// </summary>
    void setBtn()
    {
        int freeDraws = Game.PayMsg.CapsuleToysTimes.freeExtractNum;
        if (freeDraws > 0)
        {
            OpenBtnFreeLab.gameObject.SetActive(false);
            openGold = 0;
            OpenFreeBtn.SetActive(true);
            OpenBtn.gameObject.SetActive(false);
        }
        else
        {
            OpenBtnFreeLab.gameObject.SetActive(true);
            OpenFreeBtn.SetActive(false);
            OpenBtn.gameObject.SetActive(true);
            if (Game.PayMsg.CapsuleToysFreeTime > 0)
            {
                isCapsuleToysFree = true;
            }
        }

        // Same refresh cost calculation as InitBaseInfo, needed because this method also runs
        // after each open reply.
        if (Game.PayMsg.RefreshBoxNum <= 0)
        {
            ChangeCostFreeLab.gameObject.SetActive(true);
            ChangeCostTitleLab.gameObject.SetActive(false);
            refreshGold = refreshBoxOneCost;
        }
        else
        {
            refreshGold = refreshBoxOneCost + (Game.PayMsg.RefreshBoxNum - 1) * refreshBoxAddCost;
            refreshGold = refreshGold > refreshBoxMaxCost ? refreshBoxMaxCost : refreshGold;
            ChangeCostGoldLab.text = GameCoinUtil.ToQianFenHaoString(refreshGold);
            ChangeCostFreeLab.gameObject.SetActive(false);
            ChangeCostTitleLab.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Update only reads the remaining times from Game.PayMsg; it does not count them down itself.
    /// </summary>
    void Update()
    {
        if (isCapsuleToysCd)
        {
            if (CDTimeLabel != null)
            {
                CDTimeLabel.text = ExlDataMgr.GetText(2699) + DateTimeExtend.ToDayHourMinuteSecondString((int)Game.PayMsg.CapsuleToysCdTime);
            }
            if (Game.PayMsg.CapsuleToysCdTime <= 0)
            {
                isCapsuleToysCd = false;
                // When the cooldown ends, the last opened UI panel is closed.
                WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.CLOSE_EFFECT);
            }
        }

        if (isCapsuleToysFree)
        {
            if (OpenBtnFreeLab != null)
            {
                OpenBtnFreeLab.text = string.Format(ExlDataMgr.GetText(10455), DateTimeExtend.ToDayHourMinuteSecondString((int)Game.PayMsg.CapsuleToysFreeTime));
            }
            // When the free-draw wait ends, the free button replaces the paid one.
            if (Game.PayMsg.CapsuleToysFreeTime <= 0)
            {
                isCapsuleToysFree = false;
                OpenFreeBtn.SetActive(true);
                OpenBtn.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Activates and returns the first hidden pooled slot, skipping entries whose objects were
    /// destroyed. If none is hidden, a new slot is created under ListTable and added to the pool.
    /// </summary>
    private CapsuleToysList GetFreeList()
    {
        for (int i = 0; i < totalList.Count; i++)
        {
            if (totalList[i] != null && !totalList[i].gameObject.activeSelf)
            {
                totalList[i].gameObject.SetActive(true);
                return totalList[i];
            }
        }
        GameObject tmpObj = NGUITools.AddChild(ListTable.gameObject, listPrefab);
        CapsuleToysList tmpItem = tmpObj.GetComponent<CapsuleToysList>();
        totalList.Add(tmpItem);
        return tmpItem;
    }

    /// <summary>
    /// 我的抽取奖品
    /// </summary>
    public void OnClickSelfReward()
    {
        ComponentBase uc = WorldUIMain.Instance.OpenWindowsBase("Prefabs/CapsuleToys/CapsuleToysSelfGetPanel", 0);
        CapsuleToysSelfGetPanel tmpPanel = (CapsuleToysSelfGetPanel)uc;
        tmpPanel.Init();
    }

    /// <summary>
    /// 奖品池
    /// </summary>
    public void OnClickRewardList()
    {
        ComponentBase uc = WorldUIMain.Instance.OpenWindowsBase("Prefabs/CapsuleToys/CapsuleToysRewardPanel", 0);
        CapsuleToysRewardPanel tmpPanel = (CapsuleToysRewardPanel)uc;
        tmpPanel.Init();
    }

    /// <summary>
    /// A refresh is free while RefreshBoxNum is 0. A paid refresh is refused with a message when
    /// gold is short. If role data 219 exists and is 0, a confirmation box appears instead, and
    /// confirming runs OnClickDrag2.
    /// </summary>
    public void OnClickDrag()
    {
        if (Game.PayMsg.RefreshBoxNum > 0)
        {
            if (refreshGold > Singleton<Game>.Instance.ClientRoleInfo.gold)
            {
                Singleton<MessageTotalMgr>.Instance.PushMessage(-10100, false);
                return;
            }
            else
            {
                if (Singleton<Game>.Instance.RoleData.ContainsKey(219))
                {
                    long tmpNum = Singleton<Game>.Instance.RoleData[219];
                    if (tmpNum == 0)
                    {
                        MessageCase tmpCase = new MessageCase();
                        tmpCase.Show(ExlDataMgr.GetText(10456), WorldUIMain.Instance.CenterCityUI, OnClickDrag2, null, null, null);
                        return;
                    }
                }
            }
        }
        animationToDrag(1);
        FrameObj.SetActive(false);
        DoorFrameObj.SetActive(false);
        // The request waits 0.6 s so the lever tween plays first; the method is looked up by its
        // name string.
        Invoke("sendRefresjMessageLater", 0.6f);
    }

    void sendRefresjMessageLater()
    {
        isInit = false;
        LittleLoading.Open(20f);
        GameSendMsg.C2SRefreshCapsuleToys();
    }

    void sendOpenMessageLater()
    {
        LittleLoading.Open(20f);
        GameSendMsg.C2SOpenCapsuleToys(1);
    }

    void sendOpen10MessageLater()
    {
        LittleLoading.Open(20f);
        GameSendMsg.C2SOpenCapsuleToys(2);
    }

    /// <summary>
    /// Same as the delayed path in OnClickDrag, but the refresh request is sent at once.
    /// </summary>
    void OnClickDrag2(object obj)
    {
        isInit = false;
        animationToDrag(1);
        FrameObj.SetActive(false);
        DoorFrameObj.SetActive(false);
        LittleLoading.Open(20f);
        GameSendMsg.C2SRefreshCapsuleToys();
    }

    /// <summary>
    /// Copies the entry with a count of 1, so the drop ball shows the icon and a count of one; Init
    /// would hide the icon for zero or less.
    /// </summary>
    public void InitDropList(PBGashapon info)
    {
        PBGashapon tmpItem = new PBGashapon();
        tmpItem.eggId = info.eggId;
        tmpItem.orderId = info.orderId;
        tmpItem.itemId = info.itemId;
        tmpItem.itemNum = 1;
        DropList.Init(tmpItem);
    }

    public void OnClickOpenOneBtn()
    {
        if (openGold > Singleton<Game>.Instance.ClientRoleInfo.gold)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-10100, false);
            return;
        }
        // animationRotate adds a one-shot finish callback that sends the open request with mode 1,
        // so the message goes out only after the rotation; OnClickOpen10Btn does the same with
        // mode 2.
        animationRotate(1, 1);
    }

    public void OnClickOpen10Btn()
    {
        if (open10Gold > Singleton<Game>.Instance.ClientRoleInfo.gold)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-10100, false);
            return;
        }
        animationRotate(1, 2);
    }

    public void OnClickDes()
    {
        string tmpStr = ExlField_EggConfig.GetEggConfigArg1(9);
        DesTipMgr.OnenTip(string.Empty, string.Format(ExlDataMgr.GetText(10454), tmpStr), DesBtn.gameObject, new Vector3(-470, -115f, 0f), false, true);
    }

    void openItem(S2CExtractGashapon info)
    {
        if (!gameObject.activeSelf)
        {
            return;
        }
        rewardInfo = info;

        DropList.transform.localPosition = DropListInitPos;
        DropList.transform.localPosition = DropListInitPos;
        DropList.gameObject.SetActive(true);
        if (info.gashaponList != null && info.gashaponList.Count > 0)
        {
            InitDropList(info.gashaponList[0]);
        }
        // Timeline in seconds after an open reply: doors open at 0.8, the ball frame hides at 1.0,
        // rewards run at 1.5, doors close at 2.0, the ball resets at 2.3 and the rotate button
        // turns back at 3.0. InitTimeCount below refreshes prices and counters at once.
        Invoke("animationOpenDoor", 0.8f);
        Invoke("animationCloseDoor", 2f);
        Invoke("getRewardAnimation", 1.5f);
        InitTimeCount();
    }

    void dragBall()
    {
        DropListFarme.gameObject.SetActive(false);
    }

    void dragBallReset()
    {
        DropList.gameObject.SetActive(false);
        DropListFarme.gameObject.SetActive(true);
    }

    void getRewardAnimation()
    {
        if (rewardInfo == null)
        {
            return;
        }
        // Only the first reward in group 9 starts the plane effect; the loop breaks after creating
        // it.
        for (int i = 0; i < rewardInfo.rewards.Count; i++)
        {
            int itemId = (int)rewardInfo.rewards[i].arg1;

            int itemGroupType = ExlField_Item.GetItemGroup(itemId);

            if (itemGroupType == 9)
            {
                WorldUIMain.Instance.CloseAllUIPanel();
                PBHavePlaneInfo info = new PBHavePlaneInfo();
                PBPlaneInfo info_plane = new PBPlaneInfo();
                info_plane.level = 1;
                info_plane.plane_id = itemId;
                info.info = info_plane;

                // If a plane effect is already playing, this returns from the whole method, so
                // ItemUpDate below is skipped as well.
                if (Game.AirPlaneMgr.ISPlayAirEffect) 
                    return;

                GameObject tmpObj3 = GameAssetCache.LoadPrefab("Prefabs/Factory/AirEffect") as GameObject;
                GameObject objEffect = NGUITools.AddChild(WorldUIMain.Instance.CenterCityUI, tmpObj3);
                AirEffect EffectScript = objEffect.GetComponent<AirEffect>();
                EffectScript.InitAirEffect(info);
                break;
            }
        }
        // Hands all rewards to the item-gain display at a vertical offset of −220.
        if (rewardInfo.rewards != null)
        {
            Singleton<Game>.Instance.IsOpenByLevelUp = false;
            Singleton<GetResAndGoosMgr>.Instance.ItemUpDate(rewardInfo.rewards, -220f);
        }
    }

    /// <summary>
    /// Type 1 plays the ball and rod tweens forward and type 2 plays them back; other values do
    /// nothing.
    /// </summary>
    void animationToDrag(int aniType)
    {
        if (aniType == 1)
        {
            DragBallObj.PlayForward();
            DragRodObj.PlayForward();
        }
        else if (aniType == 2)
        {
            DragBallObj.PlayReverse();
            DragRodObj.PlayReverse();
        }
    }

    void animationOpenDoor()
    {

        // The curve is swapped before each play because the same tweens run forward to open and
        // backward to close.
        DoorTopObj.animationCurve = OpenDoorCurve;
        DoorTopObj.PlayForward();
        DoorBottomObj.animationCurve = OpenDoorCurve;
        DoorBottomObj.PlayForward();
        Invoke("dragBall", 0.2f);
        Invoke("dragBallReset", 1.5f);
    }

    void animationCloseDoor()
    {
        DoorTopObj.animationCurve = CloseDoorCurve;
        DoorTopObj.PlayReverse();
        DoorBottomObj.animationCurve = CloseDoorCurve;
        DoorBottomObj.PlayReverse();

        Invoke("animationRotateClose", 1f);
    }

    /// <summary>
    /// aniType 1 plays the button forward and, for openType 1 or 2, first adds a one-shot
    /// onFinished callback that sends the single or multi open request. aniType 2 plays it
    /// backwards.
    /// </summary>
    void animationRotate(int aniType, int openType = 0)
    {
        if (aniType == 1)
        {
            if (openType == 1)
            {
                EventDelegate.Add(RotateBtnObj.onFinished, sendOpenMessageLater, true);
            }
            else if (openType == 2)
            {
                EventDelegate.Add(RotateBtnObj.onFinished, sendOpen10MessageLater, true);
            }
            RotateBtnObj.PlayForward();
        }
        else if (aniType == 2)
        {
            RotateBtnObj.PlayReverse();
        }
    }

    void animationRotateClose()
    {
        RotateBtnObj.PlayReverse();
    }
}
