/*
 * Drives the bottom bar of the world and city screen: badges with counts for alliance, mail,
 * quests and a "more" menu, plus an edge arrow and distance label that point back to the player's
 * own city. OnEnable subscribes the badge refreshers to events on the Game singleton and calls
 * each once, and OnDisable removes the same handlers. Each refresher hides its badge first and
 * shows it again only if its count or condition holds, so repeated calls leave it matching the
 * current data. Awake publishes the static Instance, and LateUpdate re-aims the arrow every frame.
 */
using UnityEngine;
public class WorldBottomCity : ComponentBase
{
    public GameObject AllianceSpr;
    public UILabel ACountLab;
    public UISprite AllianceGiftTex;
    public GameObject MoreSpr;
    public GameObject MailSpr;
    public UILabel MCountLab;
    public GameObject QuestFinishSpr;
    public GameObject QuestAcceptSpr;
    public UILabel QuestCountLab;
    public GameObject AjustQuest; //点击任务后调整UI
    private static WorldBottomCity _instance;
    public GameObject WorldPosition;
    public GameObject ChatTips;
    public UILabel WorldPositionLabX;
    public UILabel WorldPositionLabY;
    public UISprite PositionBg;
    public GameObject DisPosition;
    public UILabel DisLabel;
    /// <summary>
    /// Reset together by RadioBtnState, which enables a BoxCollider on every entry, so each button
    /// here must carry one.
    /// </summary>
    public UIRadioButton[] FunctionBtn;
    /// <summary>
    /// Horizontal edge offset for the home arrow when it sits on the left or right edge; on the top
    /// and bottom edges SetDistancePosition scales the arrow's x by it instead.
    /// </summary>
    public float Range = 250f;
    /// <summary>
    /// Vertical edge offset for the arrow; SetDistancePosition overwrites it on every call with
    /// TopCityUI's local y minus 180, so the 250 here only holds until the first call.
    /// </summary>
    public float Length = 250f;
    public UILabel[] FuntionLabel = new UILabel[6];
    /// <summary>
    /// Text ids paired by position with FuntionLabel in ChangeLanguage; FuntionLabel must not hold
    /// more entries than these six, or the lookup runs past the end of this array.
    /// </summary>
    private int[] labelIndex = new int[] { 1080, 1077, 1078, 1076, 1079, 2000321 };
    /// <summary>
    /// Every += here has a matching -= in OnDisable; adding a subscription in only one of the two
    /// leaves a handler attached to the Game singleton after this object is disabled.
    /// </summary>
    private void OnEnable()
    {
        Singleton<Game>.Instance.AllianceJoinOrCreate += AllianceOptSuccess;
        Singleton<Game>.Instance.AllianceMyInviteSendCount += AllianceNoMySendCount;
        Singleton<Game>.Instance.AllianceApplianceCountUpdate += AllianceNoMySendCount;
        Singleton<Game>.Instance.OpenAllianceComments += AllianceNoMySendCount;
        Singleton<Game>.Instance.AllianceWarCountUpdate += AllianceNoMySendCount;
        Singleton<Game>.Instance.ACommentAddResp += PostCommentUpdate;
        Singleton<Game>.Instance.AllianceHelpTimeNew += HandleAllianceHelpTimeNew;
        Singleton<Game>.Instance.AllianceHelpTimeDeleteInfo += AllianceNoMySendCount;
        Singleton<Game>.Instance.AllianceEventNoreadUpdate += AllianceNoMySendCount;
        Singleton<Game>.Instance.AllianceTowerResHelpEvent += CVPResOptUpdate;
        Singleton<Game>.Instance.AllianceTowerResOptUpdateEvent += AllianceNoMySendCount;
        Singleton<Game>.Instance.S2CGetHelpsLaterEvent += AllianceNoMySendCount;
        Singleton<Game>.Instance.S2CGetGiftsLaterEvent += AllianceGiftTexState;
        Singleton<Game>.Instance.S2CGetTowerResLaterEvent += AllianceNoMySendCount;
        Singleton<Game>.Instance.S2CGetMemebersLaterEvent += AllianceNoMySendCount;
        Singleton<Game>.Instance.MailGroupInitCount += MailCount;
        Singleton<Game>.Instance.RoleDataUpdateTo += MoreCount;
        Singleton<Game>.Instance.OnS2CAccountBindEvent += MoreCount;
        Singleton<Game>.Instance.OnS2CAccountUnbindEvent += MoreCount;
        Singleton<Game>.Instance.OnS2CAccountBindTypeEvent += bingSprRefresh;
        Singleton<Game>.Instance.OnS2CAccountUnBindTypeEvent += bingSprRefresh;
        Singleton<Game>.Instance.WorldMianRadioBtnState += RadioBtnState;
        Singleton<Game>.Instance.AllianceDisMiss += AllianceOptSuccess;
        Singleton<Game>.Instance.AllianceLeave += AllianceOptSuccess;
        Singleton<Game>.Instance.AllianceChangeMember += AllianceOptSuccess;

        //联盟礼包
        Singleton<Game>.Instance.AllianceNoticeNewGift += AllianceGiftTexState;
        Singleton<Game>.Instance.AllianceGiftOpen += AllianceGiftTexState;

        Singleton<Game>.Instance.MainMissionRespEvt += HandleMainMissionRespEvt;
        Singleton<Game>.Instance.DailyMissionRespEvt += HandleDailyMissionRespEvt;
        Singleton<Game>.Instance.DailyMissionEvt += HandleDailyMissionEvt;
        Singleton<Game>.Instance.RefreshMissionEvt += HandleRefreshMissionEvt;
        Singleton<Game>.Instance.S2CWorldCityPointChange += OnWorldCityPointChang;
        Singleton<Game>.Instance.S2CTeleportEvt += OnTeleportCity;

        //VIP时间刷新
        Singleton<Game>.Instance.VIPTime += QuestResetCheckSprite;
        //军营刷新
        Singleton<Game>.Instance.MainCityDataEvt += CheckIfShowQuestFinish;

        // Run each refresher once now, because events raised while this component was disabled
        // were not delivered to it.
        AllianceGiftTexState();
        AllianceNoMySendCount();
        MailCount();
        MoreCount();
        QuestResetCheckSprite();

        Singleton<Game>.Instance.ChangeLanguageEvt += ChangeLanguage;
    }
    private void OnDisable()
    {
        Singleton<Game>.Instance.AllianceJoinOrCreate -= AllianceOptSuccess;
        Singleton<Game>.Instance.AllianceMyInviteSendCount -= AllianceNoMySendCount;
        Singleton<Game>.Instance.AllianceApplianceCountUpdate -= AllianceNoMySendCount;
        Singleton<Game>.Instance.OpenAllianceComments -= AllianceNoMySendCount;
        Singleton<Game>.Instance.AllianceWarCountUpdate -= AllianceNoMySendCount;
        Singleton<Game>.Instance.ACommentAddResp -= PostCommentUpdate;
        Singleton<Game>.Instance.AllianceHelpTimeNew -= HandleAllianceHelpTimeNew;
        Singleton<Game>.Instance.AllianceHelpTimeDeleteInfo -= AllianceNoMySendCount;
        Singleton<Game>.Instance.AllianceEventNoreadUpdate -= AllianceNoMySendCount;
        Singleton<Game>.Instance.AllianceTowerResHelpEvent -= CVPResOptUpdate;
        Singleton<Game>.Instance.AllianceTowerResOptUpdateEvent -= AllianceNoMySendCount;
        Singleton<Game>.Instance.S2CGetHelpsLaterEvent -= AllianceNoMySendCount;
        Singleton<Game>.Instance.S2CGetGiftsLaterEvent -= AllianceGiftTexState;
        Singleton<Game>.Instance.S2CGetTowerResLaterEvent -= AllianceNoMySendCount;
        Singleton<Game>.Instance.S2CGetMemebersLaterEvent -= AllianceNoMySendCount;
        Singleton<Game>.Instance.MailGroupInitCount -= MailCount;
        Singleton<Game>.Instance.RoleDataUpdateTo -= MoreCount;
        Singleton<Game>.Instance.OnS2CAccountBindEvent -= MoreCount;
        Singleton<Game>.Instance.OnS2CAccountUnbindEvent -= MoreCount;
        Singleton<Game>.Instance.OnS2CAccountBindTypeEvent -= bingSprRefresh;
        Singleton<Game>.Instance.OnS2CAccountUnBindTypeEvent -= bingSprRefresh;
        Singleton<Game>.Instance.WorldMianRadioBtnState -= RadioBtnState;
        Singleton<Game>.Instance.AllianceDisMiss -= AllianceOptSuccess;
        Singleton<Game>.Instance.AllianceLeave -= AllianceOptSuccess;
        Singleton<Game>.Instance.AllianceChangeMember -= AllianceOptSuccess;

        //联盟礼包
        Singleton<Game>.Instance.AllianceNoticeNewGift -= AllianceGiftTexState;
        Singleton<Game>.Instance.AllianceGiftOpen -= AllianceGiftTexState;

        Singleton<Game>.Instance.MainMissionRespEvt -= HandleMainMissionRespEvt;
        Singleton<Game>.Instance.DailyMissionRespEvt -= HandleDailyMissionRespEvt;
        Singleton<Game>.Instance.DailyMissionEvt -= HandleDailyMissionEvt;
        Singleton<Game>.Instance.RefreshMissionEvt -= HandleRefreshMissionEvt;
        Singleton<Game>.Instance.S2CWorldCityPointChange -= OnWorldCityPointChang;
        Singleton<Game>.Instance.S2CTeleportEvt -= OnTeleportCity;

        //VIP时间刷新
        Singleton<Game>.Instance.VIPTime -= QuestResetCheckSprite;
        //军营刷新
        Singleton<Game>.Instance.MainCityDataEvt -= CheckIfShowQuestFinish;

        Singleton<Game>.Instance.ChangeLanguageEvt -= ChangeLanguage;
    }
    /// <summary>
    /// Refreshes the function-button captions from the text table, loading the table first when it
    /// has not been initialised; null label slots are skipped.
    /// </summary>
    private void ChangeLanguage()
    {
        if (ExlDataMgr.Text == null)
        {
            Singleton<ExlDataMgr>.Instance.InitText();
        }
        if (FuntionLabel != null)
        {
            for (int i = 0; i < FuntionLabel.Length; i++)
            {
                UILabel lab = FuntionLabel[i];
                if (lab != null)
                {
                    lab.text = ExlDataMgr.GetText(labelIndex[i]);
                }
            }
        }
    }
    public static WorldBottomCity Instance
    {
        get
        {
            return _instance;
        }
    }
    void Awake()
	{
		// Set before ChangeLanguage so the static Instance is available as soon as the object
		// wakes; a second WorldBottomCity would replace it.
		_instance = this;
        ChangeLanguage();
    }
    void Start()
    {
        // Unity runs every Awake in a loaded scene before any Start, so ArmTowerBtn.Instance has
        // had its chance to be set by this point; if it is still null, the call is skipped.
        if (ArmTowerBtn.Instance != null)
        {
            ArmTowerBtn.Instance.InitArmTowerBtn();
        }
    }
    /// <summary>
    /// Joining, leaving, dismissal and member changes all land here, since alliance membership
    /// decides which gifts, counters and quest lists count.
    /// </summary>
    void AllianceOptSuccess()
    {
        AllianceGiftTexState();
        AllianceNoMySendCount();
        QuestResetCheckSprite();
    }

    void HandleRefreshMissionEvt(net_pb.S2CRefreshMission info)
    {
        QuestResetCheckSprite();
    }

    void HandleDailyMissionEvt(net_pb.S2CDailyMission info)
    {
        QuestResetCheckSprite();
    }

    void HandleMainMissionRespEvt(net_pb.S2CMissionInfo info)
    {
        QuestResetCheckSprite();
    }

    void HandleDailyMissionRespEvt(net_pb.S2CDailyMissionInfo info)
    {
        QuestResetCheckSprite();
    }

    /// <summary>
    /// Shows the finished-quest badge only when CVBase reaches the level in the config entry's
    /// second argument and any daily, alliance or VIP mission is finished; hiding it first means a
    /// failed check leaves it off.
    /// </summary>
    void CheckIfShowQuestFinish()
    {
        QuestFinishSpr.SetActive(false);
        int level = Game.CityMgr.BuildLevel(BuildingType.CVBase);
        bool levelReached = level >= int.Parse(ExlField_GameConfig.GetArg2((int)GameConfigExplain.傭兵兌換));
        if (levelReached == false)
        {
            return;
        }
        //检测传说及联盟任务
        if (QuestFinishState(Game.QuestMgr.dailyMissionList) || QuestFinishState(Game.QuestMgr.AllianceMissionList) || QuestFinishState(Game.QuestMgr.VIPMissionList))
        {
            QuestFinishSpr.SetActive(true);
        }
    }

    /// <summary>
    /// Counts accepted missions for the accept badge: daily missions always, alliance missions only
    /// while in an alliance, VIP missions only while VIP is active. For example, 2 daily plus 1
    /// alliance mission gives "3". At zero the badge stays hidden and QuestCountLab keeps its last
    /// text.
    /// </summary>
    void QuestResetCheckSprite()
    {
        CheckIfShowQuestFinish();
        QuestAcceptSpr.SetActive(false);
        int count = 0;
        count += QuestAcceptCount(Game.QuestMgr.dailyMissionList);
        if (Game.AlliancesMgr.AllianceState)
        {
            count += QuestAcceptCount(Game.QuestMgr.AllianceMissionList);
        }
        if (Game.VIPMgr.GetifActive())
        {
            count += QuestAcceptCount(Game.QuestMgr.VIPMissionList);
        }
        if (count > 0)
        {
            QuestAcceptSpr.SetActive(true);
            QuestCountLab.text = count.ToString();
        }
    }

    /// <summary>
    /// Returns true at once whenever any empire quest is finished, whatever list is passed, so such
    /// a quest alone lights the finish badge; otherwise true if any entry has MISSION_FINISH state.
    /// An empty list with no finished empire quests gives false.
    /// </summary>
    bool QuestFinishState(System.Collections.Generic.List<net_pb.S2CDailyMissionInfo> list)
    {
        if (Game.QuestMgr.EmpireQuestFinished.Count > 0)
        {
            return true;
        }
        foreach (var info in list)
        {
            if (info.state == (int)NetMessage.RoleMissionStatus.MISSION_FINISH)
            {
                return true;
            }
        }
        return false;
    }

    int QuestAcceptCount(System.Collections.Generic.List<net_pb.S2CDailyMissionInfo> list)
    {
        int count = 0;
        foreach (var info in list)
        {
            if (info.state == (int)NetMessage.RoleMissionStatus.MISSION_ACCEPTED)
            {
                count++;
            }
        }
        return count;
    }

    /// <summary>
    /// Acts only when the stack count is zero, re-initialising each function button and re-enabling
    /// its collider; any other count leaves the buttons untouched.
    /// </summary>
    void RadioBtnState(int StackCount)
    {
        if (StackCount == 0)
        {
            for (int i = 0; i < FunctionBtn.Length; i++)
            {
                FunctionBtn[i].InitRaidBtn();
                FunctionBtn[i].gameObject.GetComponent<BoxCollider>().enabled = true;
            }
        }
    }

    /// <summary>
    /// Hidden first, and left hidden while MainCityInfo is null or CVBase is below the level in the
    /// config entry's first argument. Otherwise the inbox and report counts are summed and capped
    /// as text: 60 and 45 give 105, shown as "99+", while 60 and 39 show "99".
    /// </summary>
    public void MailCount()
    {
        if (MailSpr.activeSelf)
        {
            MailSpr.SetActive(false);
        }
        if (Game.CityMgr.MainCityInfo == null)
        {
            return;
        }
        if (Game.CityMgr.BuildLevel(BuildingType.CVBase) >= int.Parse(ExlField_GameConfig.GetArg1((int)GameConfigExplain.傭兵兌換)))
        {
            if (Game.MailMgr.InboxCount != 0 || Game.MailMgr.ReportsCount != 0)
            {
                if (!MailSpr.activeSelf)
                {
                    MailSpr.SetActive(true);
                }
                if (Game.MailMgr.InboxCount + Game.MailMgr.ReportsCount > 99)
                {
                    MCountLab.text = "99+";
                }
                else
                {
                    MCountLab.text = (Game.MailMgr.InboxCount + Game.MailMgr.ReportsCount).ToString();
                }
            }
        }
    }
    /// <summary>
    /// The more-menu dot shows when the wish-list flag is 1 with at least one open castle, or when
    /// the account bind type is BOUND. If either wish-list key is absent from RoleData, the
    /// wish-list part stays false.
    /// </summary>
    void MoreCount()
    {
        MoreSpr.SetActive(false);
        bool isWishSpr = false;//心愿单
        bool isBindSpr = false;//绑定
        if (Singleton<Game>.Instance != null)
        {
            if (Singleton<Game>.Instance.RoleData.ContainsKey((int)NetMessage.RoleInfoType.WISHLIST_SIGN_SHOW) && Singleton<Game>.Instance.RoleData.ContainsKey((int)NetMessage.RoleInfoType.WISHLIST_OPEN_CASTLE_NUM))
            {
                if (Singleton<Game>.Instance.RoleData[(int)NetMessage.RoleInfoType.WISHLIST_SIGN_SHOW] == 1 && Singleton<Game>.Instance.RoleData[(int)NetMessage.RoleInfoType.WISHLIST_OPEN_CASTLE_NUM] >= 1)
                {
                    isWishSpr = true;
                }
                else
                {
                    isWishSpr = false;
                }
            }
            if (Singleton<Game>.Instance.BindType == (int)NetMessage.AccountBindType.BOUND)
            {
                isBindSpr = true;
            }
            else
            {
                isBindSpr = false;
            }
        }
        GameDebug.Log("WorldBottomCity====isWishSpr==" + isWishSpr + ",,,isBindSpr===" + isBindSpr);
        if (isWishSpr == false && isBindSpr == false)
        {
            MoreSpr.SetActive(false);
        }
        else
        {
            MoreSpr.SetActive(true);
        }
    }
    /// <summary>
    /// Adapter for the bind-type events; the type argument is ignored and the whole more-menu state
    /// is recomputed.
    /// </summary>
    void bingSprRefresh(int type)
    {
        MoreCount();
    }
    void PostCommentUpdate(net_pb.PBAllianceComment comment)
    {
        AllianceNoMySendCount();
    }
    /// <summary>
    /// The gift marker shows when at least one alliance gift has state 0; the loop stops at the
    /// first such gift, and an empty gift list leaves the marker hidden.
    /// </summary>
    void AllianceGiftTexState()
    {
        AllianceGiftTex.gameObject.SetActive(false);
        bool result = false;
        foreach (var gift in Game.AlliancesMgr.AllianceInfo.gifts)
        {
            if (gift.state == 0)
            {
                result = true;
                break;
            }
        }
        if (result)
        {
            AllianceGiftTex.gameObject.SetActive(true);
        }
    }
    void HandleAllianceHelpTimeNew(net_pb.PBAllianceHelpInfo helpInfo)
    {
        AllianceNoMySendCount();
    }
    void CVPResOptUpdate(System.Collections.Generic.List<net_pb.PBIntLongKeyValue> helps)
    {
        AllianceNoMySendCount();
    }
    /// <summary>
    /// Alliance badge total: unread events, pending applications, both fields of AllianceWarCount,
    /// and help requests the player can still answer. Nothing is shown while the player is outside
    /// an alliance.
    /// </summary>
    public void AllianceNoMySendCount()
    {
        if (AllianceSpr.activeSelf)
        {
            AllianceSpr.SetActive(false);
        }
        if (!Game.AlliancesMgr.AllianceState)
        {
            return;
        }
        int count = 0;
        count += Game.AlliancesMgr.EventMsgNoReadCount;
        count += Game.AlliancesMgr.AllianceInfo.apply_list_count;
        count += Game.AlliancesMgr.AllianceWarCount.key;
        count += Game.AlliancesMgr.AllianceWarCount.value;
        int count4Helps = 0;
        // A help counts when it belongs to another role and its end_time, in seconds, is still
        // later than server time, which is converted here from milliseconds.
        foreach (var helpInfo in Game.AlliancesMgr.AllianceInfo.helps)
        {
            if (helpInfo.role_id != Singleton<Game>.Instance.ClientRoleInfo.role_id
                && helpInfo.end_time > (Game.GetServerTimeMilliseconds() / 1000))
            {
                count4Helps++;
            }
        }
        // A resource request counts when it is another role's, not expired, open, not yet helped
        // by this role, and still below its helper cap of MaxResHelpCount plus helpLimit4Boosts;
        // with 5 plus 2, a request that already has 7 helpers is left out.
        for (int index = 0; index < Game.AlliancesMgr.AllianceResOptInfoList.Count; index++)
        {
            if (Game.AlliancesMgr.AllianceResOptInfoList[index].roleId != Singleton<Game>.Instance.ClientRoleInfo.role_id
                    &&
                    Game.AlliancesMgr.AllianceResOptInfoList[index].endTime > (Game.GetServerTimeMilliseconds() / 1000)
                    &&
                    Game.AlliancesMgr.AllianceResOptInfoList[index].helpedRoles.Count < (Game.AlliancesMgr.MaxResHelpCount + Game.AlliancesMgr.AllianceResOptInfoList[index].helpLimit4Boosts)
                    &&
                   !Game.AlliancesMgr.AllianceResOptInfoList[index].helpedRoles.Contains(Singleton<Game>.Instance.ClientRoleInfo.role_id)
                   && Game.AlliancesMgr.AllianceResOptInfoList[index].state == (int)net_pb.PBAllianceResOptInfo.State.STATE_OPEN)
            {
                count4Helps++;
            }
        }
        count += count4Helps;
        if (count > 0)
        {
            if (!AllianceSpr.activeSelf)
            {
                AllianceSpr.SetActive(true);
            }
            // Counts above 99 are shown as "99+" to fit the label.
            if (count > 99)
            {
                ACountLab.text = "99+";
            }
            else
            {
                ACountLab.text = count.ToString();
            }
        }
    }

    /// <summary>
    /// City moves and teleports re-aim the home arrow at once rather than waiting for the next
    /// LateUpdate.
    /// </summary>
    public void OnWorldCityPointChang()
    {
        SetDistancePosition();
    }
    public void OnTeleportCity(net_pb.S2CTeleport teleport)
    {
        SetDistancePosition();
    }

    /// <summary>
    /// Updates only while the X coordinate label is active: it writes x and y, restarts every
    /// TweenColor under WorldPosition from its beginning so the colour animation plays again, and
    /// then recomputes the distance label.
    /// </summary>
    public void SetWorldPosition(int x, int y)
    {
        if (WorldPositionLabX.gameObject.activeSelf)
        {
            WorldPositionLabX.text = x.ToString();
            WorldPositionLabY.text = y.ToString();
            TweenColor[] tween = WorldPosition.GetComponentsInChildren<TweenColor>();
            foreach (TweenColor t in tween)
            {
                t.ResetToBeginning();
                t.enabled = true;
            }
            SetDistance(x, y);
        }
    }

    /// <summary>
    /// Runs every frame so the arrow follows view changes; SetDistancePosition itself returns early
    /// while PositionBg is fully transparent or the world view is not active.
    /// </summary>
    void LateUpdate()
    {
        SetDistancePosition();
    }

    /// <summary>
    /// If a teleport window exists, the click only destroys it; a later click then closes the
    /// land-info circle, recentres through GotoMyPosition and calls the two World methods that
    /// clear the miracle UI.
    /// </summary>
    public void ClickDistance()
    {
        if (Worldteleport.Instance != null)
        {
            Object.Destroy(Worldteleport.Instance.gameObject);
        }
        else
        {
            World.Instance.CloseLandInfoCircle();
            World.Instance.GotoMyPosition();
            World.Instance.NullMinMiracleUISetFalse();
            World.Instance.NullMiracleUISetFlaset();
        }
    }
    /// <summary>
    /// Distance from the player's city (land point converted to unit coordinates) to x,y: 2 or less
    /// hides the label, 3 to 9 shows it only if World.Instance.ifShowDis() returns true, and 10 or
    /// more always shows it.
    /// </summary>
    void SetDistance(int x, int y)
    {
        WorldUnit unit = World.TransformLandToUnit(Singleton<Game>.Instance.ClientRoleInfo.point.x, Singleton<Game>.Instance.ClientRoleInfo.point.y);
        int dis = World.GetDistance(unit.x, unit.y, x, y);
        if (dis < 10)
        {
            if (dis <= 2)
            {
                DisPosition.SetActive(false);
                return;
            }
            else
            {
                bool DisState = World.Instance.ifShowDis();
                DisPosition.SetActive(DisState);
                if (!DisState)
                {
                    return;
                }
            }
        }
        else
        {
            if (!DisPosition.activeSelf)
            {
                DisPosition.SetActive(true);
            }
        }
        DisLabel.text = dis.ToString();
        // The label is turned 180 degrees when the target x is at or beyond the city's x, and
        // reset to 0 otherwise.
        if (x >= unit.x)
        {
            DisLabel.transform.localEulerAngles = new Vector3(0, 0, 180);
        }
        else
        {
            DisLabel.transform.localEulerAngles = Vector3.zero;
        }
    }

    /// <summary>
    /// Used to convert the radians from Mathf.Atan into degrees for the arrow rotation.
    /// </summary>
    private float Pi = 3.1415927f;
    /// <summary>
    /// Places the arrow on the screen edge facing the player's city. x and y are the negated local
    /// position of ColliderObj, compared with the city's pixel position. The larger of dx and dy
    /// chooses a left/right edge at plus or minus Range or a top/bottom edge at plus or minus
    /// Length, and the other axis is scaled by the ratio of the two offsets.
    /// </summary>
    void SetDistancePosition()
    {
        if (PositionBg.color.a == 0f || !WorldUIMain.Instance.isInWorld)
        {
            return;
        }

        WorldUnit unit = World.TransformLandToPixel(Singleton<Game>.Instance.ClientRoleInfo.point.x, Singleton<Game>.Instance.ClientRoleInfo.point.y);
        Length = WorldUIMain.Instance.TopCityUI.transform.localPosition.y - 180f;
        int x = -(int)World.Instance.ColliderObj.transform.localPosition.x;
        int y = -(int)World.Instance.ColliderObj.transform.localPosition.y;
        int dx = Mathf.Abs(x - unit.x);
        int dy = Mathf.Abs(y - unit.y);
        // Example: view at x=100, y=50 with the city at 0,0 gives dx=100 and dy=50, so the
        // left-edge branch places the arrow at (-Range, -Length/2), rotated atan(0.5) ≈ 26.6
        // degrees plus 180, about 206.6.
        if (dx >= dy)
        {
            if (dx == (x - unit.x))
            {
                // A dx of 0 here means dy is also 0, so the view sits on the city; a fixed
                // left-edge pose is used instead of dividing by zero.
                if (dx == 0)
                {
                    DisPosition.transform.localPosition = new Vector3(-Range, 0, 0);
                    DisPosition.transform.localEulerAngles = new Vector3(0, 0, 180f);
                }
                else
                {
                    DisPosition.transform.localPosition = new Vector3(-Range, -Length * (y - unit.y) / dx, 0);
                    DisPosition.transform.localEulerAngles = new Vector3(0, 0, (Mathf.Atan((y - unit.y) * 1f / dx) * 180f) / Pi + 180f);
                }
            }
            else
            {
                DisPosition.transform.localPosition = new Vector3(Range, -Length * (y - unit.y) / dx, 0);
                DisPosition.transform.localEulerAngles = new Vector3(0, 0, -(Mathf.Atan((y - unit.y) * 1f / dx) * 180) / Pi);
            }
        }
        else
        {
            // In this branch dy > dx, so dy is never 0. A non-negative y - unit.y puts the arrow
            // at -Length, otherwise at +Length, with x set to Range times (unit.x - x)/dy.
            if (dy == (y - unit.y))
            {
                if (dy == 0)
                {
                    DisPosition.transform.localPosition = new Vector3(0, Length, 0);
                    DisPosition.transform.localEulerAngles = new Vector3(0, 0, 0);
                }
                else
                {
                    DisPosition.transform.localPosition = new Vector3(Range * (unit.x - x) / dy, -Length, 0);
                    DisPosition.transform.localEulerAngles = new Vector3(0, 0, (Mathf.Atan((unit.x - x) * 1f / dy) * 180f) / Pi - 90f);
                }
            }
            else
            {
                DisPosition.transform.localPosition = new Vector3(Range * (unit.x - x) / dy, Length, 0);
                DisPosition.transform.localEulerAngles = new Vector3(0, 0, -(Mathf.Atan((unit.x - x) * 1f / dy) * 180) / Pi + 90f);
            }
        }
    }


    public void AjustQuestView(bool b)
    {
        if (b)
        {
            AjustQuest.SetActive(true);
        }
        else
        {
            AjustQuest.SetActive(false);
        }
    }

    /// <summary>
    /// Toggles the coordinate panel; SetWorldPosition only writes coordinates while its X label is
    /// active.
    /// </summary>
    public void SetWorldPositionState(bool inworld)
    {
        if (inworld)
        {
            WorldPosition.SetActive(true);
        }
        else
        {
            WorldPosition.SetActive(false);
        }
    }
}
