/*
 * Shows another player's profile in an NGUI panel, with stats, rankings, title, flag, alliance and
 * action buttons. InitOtherAttrbute stores the target ids, opens a loading indicator and sends a
 * request. The reply arrives through the Game.Instance OtherRoleDateInfo event, which is
 * subscribed only between OnEnable and OnDisable, and is handled by OtherRoleAttbrInfo. That
 * handler caches the reply, fills labels and button states, rebuilds the stat and ranking rows
 * from pooled items, and then repositions the table. Click handlers send further requests whose
 * replies come back through the other subscribed events, or they open other windows using the
 * cached reply.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using net_pb;

public class RoleOtherAttrbute : ComponentBase
{
    public UILabel roleName;
    public UITexture RoleImg;
    public UILabel allianceName;
    public UILabel powerLab;
    public UILabel killsLab;
    public UILabel VipLvLab;
    public UIButton SetTitleBtn;
    public UITexture TitleIcon;
    /// <summary>
    /// Path of the current title texture, kept so DownLoadAssetCallback can match a finished
    /// download and load it again.
    /// </summary>
    private string TitleIconStr;
    public UIButton TrackBtn;
    public UIButton goAllianceBtn;
    public UISprite goAllianceBtnSpr;
    public UILabel goAllianceBtnLab;
    public UIButton InviteAllianceBtn;
    public UIButton BlockBtn;
    public UIButton CancelBlockBtn;
    public UIButton ResHelpBtn;
    public UISprite ResHelpBtnSpr;
    public UILabel ResHelpBtnLab;
    public UIButton MarkBtn;
    public UISprite MarkBtnSpr;
    public UILabel MarkBtnLab;
    public GameObject RoleOtherStatsParents;
    public GameObject StateTitle;
    public GameObject RankTitle;
    public UITexture FlagTexture;
    /// <summary>
    /// Flag texture path, matched by DownLoadAssetCallback in the same way as TitleIconStr.
    /// </summary>
    private string FlagTexturePath;
    public GameObject MoreBtnObj;
    public GameObject PowerAreaBtn;
    public GameObject BigHeadIconObj;
    public UITexture BigHeadIconTex;
    /// <summary>
    /// Set only when the target has an alliance; passed to ChatFriendManage by ClickManageBtn.
    /// </summary>
    private string AllianceTag = string.Empty;
    private bool isBlock;
    /// <summary>
    /// When false, goAllianceBtn is still shown for an allied target, but it is disabled and drawn
    /// black and grey.
    /// </summary>
    private bool _isActiveAllianceBtn = true;
    /// <summary>
    /// Zero means the target has no alliance; this chooses between the go and invite buttons and is
    /// sent by ClickAlliance together with CityId.
    /// </summary>
    private long AllianceId;
    private int CityId;
    /// <summary>
    /// Last profile reply; many click handlers read name, avatar, tag and point from it, so they
    /// depend on a reply having arrived.
    /// </summary>
    private S2COtherAttbrInfo otherInfo;
    private GameObject Prefab;
    /// <summary>
    /// Target's power from the reply, passed on to the block request and to ChatFriendManage.
    /// </summary>
    private int power;
    private long UserId;
    private long RoleId;
    private string RoleAvatar;
    /// <summary>
    /// True when any watch tower entry of type 2 tracks this RoleId; OnTrack then asks for
    /// confirmation before sending.
    /// </summary>
    private bool _isTrack;
    private int TitleId;
    private string titleName;
    private string titleInfo;

    /// <summary>
    /// Role data keyed by type; merged across replies rather than cleared, and read by
    /// InitRoleAttrbuteList with fixed keys and with StatsID keys.
    /// </summary>
    private Dictionary<int, long> _OtherRoleData = new Dictionary<int, long>();
    public Dictionary<int, long> OtherRoleData
    {
        get { return _OtherRoleData; }
        set { _OtherRoleData = value; }
    }

    /// <summary>
    /// Ranking values keyed by stats id, rebuilt on every reply; InitOtherRank displays each one as
    /// value + 1.
    /// </summary>
    private Dictionary<int, int> _OtherRolePower = new Dictionary<int, int>();
    public Dictionary<int, int> OtherRolePower
    {
        get { return _OtherRolePower; }
        set { _OtherRolePower = value; }
    }

    /// <summary>
    /// Row pools: stat rows and ranking rows are kept in separate lists, but both sit under
    /// RoleOtherStatsParents and are reused while inactive.
    /// </summary>
    List<RoleAttrbuteList> totalAttlist = new List<RoleAttrbuteList>();
    List<RoleAttrbuteList> totalRanklist = new List<RoleAttrbuteList>();

    // Use this for initialization
    void Awake()
    {
        // Loaded once here and used as the template for both row pools.
        Prefab = GameAssetCache.LoadPrefab("Prefabs/RoleAttrbutePrefab/RoleAttrbuteListOther") as GameObject;
        if (PowerAreaBtn != null)
        {
            // The power area button is hidden while Game reports audit service mode.
            PowerAreaBtn.SetActive(!Game.Instance.IfInAuditService());
        }
    }

    /// <summary>
    /// The reply is handled by OtherRoleAttbrInfo, which closes the loading indicator; the panel
    /// must be enabled when the reply arrives, or it is ignored. userId defaults to 0.
    /// </summary>
    public void InitOtherAttrbute(long roleId, long userId = 0, bool isActiveAllianceBtn = true)
    {
        _isActiveAllianceBtn = isActiveAllianceBtn;
        UserId = userId;
        RoleId = roleId;
        LittleLoading.Open(10);
        GameSendMsg.GetOtherRoleBoosts(userId, roleId);
    }

    void OnEnable()
    {
        // Each subscription here is matched by a removal in OnDisable, so a hidden panel does not
        // react to server events.
        Game.Instance.OtherRoleDateInfo += OtherRoleAttbrInfo;
        Game.Instance.OtherRoleHeroInfo += HeroInfo;
        Game.Instance.OtherAllianceInfo += OtherAllianceInfo;
        Game.Instance.AllianceSentListResp += SendInviteCallback;
        Game.Instance.FriendBlockAdd += AddBlockSuccess;
        Game.Instance.FriendBlockDelete += DeleteBlockSuccess;
        Game.Instance.SetTitleSuccess += TitleChangeSuccess;
        // The more menu starts closed every time the panel is shown.
        ClickCloseMoreBtnObj();
    }

    void OnDisable()
    {
        Game.Instance.OtherRoleDateInfo -= OtherRoleAttbrInfo;
        Game.Instance.OtherRoleHeroInfo -= HeroInfo;
        Game.Instance.OtherAllianceInfo -= OtherAllianceInfo;
        Game.Instance.AllianceSentListResp -= SendInviteCallback;
        Game.Instance.FriendBlockAdd -= AddBlockSuccess;
        Game.Instance.FriendBlockDelete -= DeleteBlockSuccess;
        Game.Instance.SetTitleSuccess -= TitleChangeSuccess;
    }

    /// <summary>
    /// The payload is not inspected; the handler only swaps the pair so that CancelBlockBtn is
    /// shown.
    /// </summary>
    void AddBlockSuccess(S2CFriendBlock info)
    {
        BlockBtn.gameObject.SetActive(false);
        CancelBlockBtn.gameObject.SetActive(true);
    }

    /// <summary>
    /// Reverse of AddBlockSuccess: BlockBtn is shown again and the roleId argument is not used.
    /// </summary>
    void DeleteBlockSuccess(long roleId)
    {
        BlockBtn.gameObject.SetActive(true);
        CancelBlockBtn.gameObject.SetActive(false);
    }

    void SendInviteCallback()
    {
    }

    //信息列表刷新
    void RoleDataDictionary(List<PBRoleData> otherRoleData)
    {
        // Upsert: types missing from a new list keep their earlier values, and a duplicate type in
        // one list ends with its last value.
        foreach (var OData in otherRoleData)
        {
            if (_OtherRoleData.ContainsKey(OData.type))
            {
                _OtherRoleData[OData.type] = OData.data;
            }
            else
            {
                _OtherRoleData.Add(OData.type, OData.data);
            }
        }
    }

    //排行信息
    void RolePowerDictionary(List<PBIntKeyValue> OPower)
    {
        // Cleared first, so only rankings from the latest reply remain; a duplicate key ends with
        // its last value.
        _OtherRolePower.Clear();
        foreach (var OData in OPower)
        {
            if (_OtherRolePower.ContainsKey(OData.key))
            {
                _OtherRolePower[OData.key] = OData.value;
            }
            else
            {
                _OtherRolePower.Add(OData.key, OData.value);
            }
        }
    }

    /// <summary>
    /// Both title widgets are hidden first. A title of 0, when the local client's title flag is 1,
    /// shows only the set button; any nonzero title is shown through TitleChangeSuccess; a title of
    /// 0 without the flag leaves both hidden.
    /// </summary>
    void InitTitle(int titleId)
    {
        TitleId = titleId;
        SetTitleBtn.gameObject.SetActive(false);
        if (TitleIcon != null)
        {
            TitleIcon.gameObject.SetActive(false);
        }
        if (titleId == 0 && Game.Instance.ClientRoleInfo.title == 1)
        {
            TitleChangeSuccess(0);
        }
        else if (titleId != 0 && Game.Instance.ClientRoleInfo.title == 1)
        {
            TitleChangeSuccess(titleId);
        }
        else if (titleId != 0)
        {
            TitleChangeSuccess(titleId);
        }
    }

    /// <summary>
    /// Also raised by the SetTitleSuccess event. With the client title flag at 1 the set button is
    /// shown. A nonzero id shows the icon, caches the name and info used by the OnClickDown
    /// tooltip, and loads the texture. An id of 0 leaves the earlier cached values as they were.
    /// </summary>
    void TitleChangeSuccess(int titleId)
    {
        if (Game.Instance.ClientRoleInfo.title == 1)
        {
            SetTitleBtn.gameObject.SetActive(true);
            if (TitleIcon != null)
            {
                TitleIcon.gameObject.SetActive(false);
            }
        }
        if (titleId != 0)
        {
            if (TitleIcon != null)
            {
                TitleIcon.gameObject.SetActive(true);
            }
            titleName = ExlField_Title.GetTitleName(titleId);
            titleInfo = ExlField_Title.GetTitleInfo(titleId);
            TitleIconStr = ExlField_Title.GetRes(titleId);
            if (TitleIcon != null)
            {
                // DownLoadAssetCallback is passed as the completion callback; it receives an asset
                // name and reloads whichever stored path matches.
                TitleIcon.mainTexture = GameAssetCache.LoadTexture(TitleIconStr, true, true, true, true, true, null, DownLoadAssetCallback);
            }
        }
    }

    /// <summary>
    /// One callback serves both the title and the flag textures. The name comparison ignores case,
    /// so "Tex/A" matches "tex/a". A name that matches neither path, or an empty name, changes
    /// nothing.
    /// </summary>
    private void DownLoadAssetCallback(string assetName)
    {
        if (string.IsNullOrEmpty(assetName))
        {
            return;
        }
        assetName = assetName.ToLower();
        if (!string.IsNullOrEmpty(TitleIconStr) && TitleIconStr.ToLower() == assetName && TitleIcon != null)
        {
            TitleIcon.mainTexture = GameAssetCache.LoadTexture(TitleIconStr, true, true, true, true, true, null, DownLoadAssetCallback);
        }
        if (!string.IsNullOrEmpty(FlagTexturePath) && FlagTexturePath.ToLower() == assetName && FlagTexture != null)
        {
            FlagTexture.mainTexture = GameAssetCache.LoadTexture(FlagTexturePath, true, true, true, true, true, null, DownLoadAssetCallback);
        }
    }

    /// <summary>
    /// Reply to ClickAlliance: the loading indicator is closed and the alliance information window
    /// opens with mode 1.
    /// </summary>
    void OtherAllianceInfo(PBAlliance otherAInfo)
    {
        LittleLoading.Close();
        ComponentBase AllianceInfo = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Alliance/AllianceInformation", 0);
        (AllianceInfo as AllianceInformation).InitAllianceInfo(otherAInfo, 1);
    }

    /// <summary>
    /// Reply to ClickHeroBtn; if the hero panel cannot be opened, the reply is dropped after the
    /// loading indicator closes.
    /// </summary>
    void HeroInfo(S2CHeroInfo OHeroInfo)
    {
        LittleLoading.Close();
        ComponentBase roleOtherHeroPanel = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/RoleAttrbutePrefab/RoleOtherHero");
        if (roleOtherHeroPanel == null)
        {
            return;
        }
        (roleOtherHeroPanel as RoleOtherHero).InitHero(OHeroInfo);
    }

    /// <summary>
    /// The reply is stored and both dictionaries are filled before InitRoleAttrbute runs, because
    /// the row builders read them.
    /// </summary>
    private void OtherRoleAttbrInfo(S2COtherAttbrInfo otherInfo)
    {
        this.otherInfo = otherInfo;
        InitTitle(otherInfo.title);
        RoleDataDictionary(otherInfo.role_datas);
        RolePowerDictionary(otherInfo.rankings);
        RoleAvatar = otherInfo.avatar;
        // The built-in head icon is loaded from the avatar path first, then the image, path and
        // avatarCustom are handed to HeadImageDownAndLoadMgr.
        RoleImg.mainTexture = GameAssetCache.LoadTexture("Textures/HeadIcons/" + otherInfo.avatar);
        Game.HeadImageDownAndLoadMgr.SetImage(RoleImg, "Textures/HeadIcons/" + otherInfo.avatar, otherInfo.avatarCustom);
        roleName.text = otherInfo.name;
        power = otherInfo.power;
        powerLab.text = GameCoinUtil.ToQianFenHaoString(otherInfo.power);
        killsLab.text = GameCoinUtil.ToQianFenHaoString(otherInfo.kills);
        SetVipLv(otherInfo.vip_level);
        CityId = otherInfo.countryId;
        AllianceId = otherInfo.allianceInd;
        // An empty countryFlag falls back to the flag entry for key "0".
        if (string.IsNullOrEmpty(otherInfo.countryFlag) || otherInfo.Equals("0"))
        {
            FlagTexturePath = ExlField_Flag.GetRes("0");
        }
        else
        {
            FlagTexturePath = ExlField_Flag.GetRes(otherInfo.countryFlag);
        }
        if (FlagTexture != null)
        {
            FlagTexture.mainTexture = GameAssetCache.LoadTexture(FlagTexturePath, true, true, true, true, true, null, DownLoadAssetCallback);
        }
        // Block state is recomputed on each reply by scanning FriendMgr.BlockList for RoleId.
        isBlock = false;
        foreach (var block in Game.FriendMgr.BlockList)
        {
            if (block.roleId == RoleId)
            {
                isBlock = true;
                break;
            }
        }
        if (isBlock)
        {
            BlockBtn.gameObject.SetActive(false);
            CancelBlockBtn.gameObject.SetActive(true);
        }
        else
        {
            BlockBtn.gameObject.SetActive(true);
            CancelBlockBtn.gameObject.SetActive(false);
        }
        // The loop does not break, so any matching watch tower entry leaves _isTrack true.
        _isTrack = false;
        for (int i = 0; i < Game.MyMarchListMgr.WatchTowerInfoList.Count; i++)
        {
            if (Game.MyMarchListMgr.WatchTowerInfoList[i].type == 2 && RoleId == Game.MyMarchListMgr.WatchTowerInfoList[i].track.trackRoleId)
            {
                _isTrack = true;
            }
        }
        // An allied target gets the go button and its name prefixed with its tag, for example tag
        // "AB" and name "Xy" gives "(AB)Xy". A target without an alliance gets the invite button
        // instead.
        if (AllianceId != 0)
        {
            InviteAllianceBtn.gameObject.SetActive(false);
            goAllianceBtn.gameObject.SetActive(true);
            AllianceTag = otherInfo.allianceTag;
            allianceName.text = "(" + AllianceTag + ")" + otherInfo.allianceName;
            if (_isActiveAllianceBtn)
            {
                goAllianceBtn.isEnabled = true;
                goAllianceBtnSpr.color = Color.white;
                goAllianceBtnLab.color = Color.white;
            }
            else
            {
                goAllianceBtn.isEnabled = false;
                goAllianceBtnSpr.color = Color.black;
                goAllianceBtnLab.color = Color.grey;
            }
        }
        else
        {
            allianceName.text = string.Empty;
            goAllianceBtn.gameObject.SetActive(false);
            InviteAllianceBtn.gameObject.SetActive(true);
        }
        // Resource help and marking are enabled only for members of the local player's alliance;
        // otherwise both are disabled and greyed.
        var _isInMyAlliance = Game.AlliancesMgr.isInMyAlliance(RoleId);
        if (_isInMyAlliance)
        {
            ResHelpBtn.isEnabled = true;
            ResHelpBtnSpr.color = Color.white;
            ResHelpBtnLab.color = Color.white;
            MarkBtn.isEnabled = true;
            MarkBtnSpr.color = Color.white;
            MarkBtnLab.color = Color.white;
        }
        else
        {
            ResHelpBtn.isEnabled = false;
            ResHelpBtnSpr.color = Color.black;
            ResHelpBtnLab.color = Color.grey;
            MarkBtn.isEnabled = false;
            MarkBtnSpr.color = Color.black;
            MarkBtnLab.color = Color.grey;
        }
        InitRoleAttrbute();
        // Called by name after 0.1 s, so renaming ResetTable breaks it without a compile error.
        Invoke("ResetTable", 0.1f);
        LittleLoading.Close();
    }

    /// <summary>
    /// Repositions the table, then resets the scroll view; the parent of RoleOtherStatsParents must
    /// carry a UIScrollView.
    /// </summary>
    private void ResetTable()
    {
        RoleOtherStatsParents.GetComponent<UITable>().Reposition();
        RoleOtherStatsParents.transform.parent.GetComponent<UIScrollView>().ResetPosition();
    }

    /// <summary>
    /// Levels below 10 get a space: 5 gives "VIP 5", while 12 gives "VIP12".
    /// </summary>
    private void SetVipLv(int lv)
    {
        if (lv < 10)
        {
            VipLvLab.text = "VIP " + lv;
        }
        else
        {
            VipLvLab.text = "VIP" + lv;
        }
    }

    /// <summary>
    /// The target's data is left in MiracleMgr fields before the window opens, so the window can
    /// read it from there.
    /// </summary>
    public void SetTitleName()
    {
        Game.MiracleMgr.IsOtherInfo = 1;
        Game.MiracleMgr.OtherInfo = otherInfo;
        Game.MiracleMgr.OtherInfoRoleId = RoleId;
        WorldUIMain.Instance.OpenWindowsBase("Prefabs/Miracle/MiracleChangeUI");
    }

    /// <summary>
    /// Press and hold shows the title tooltip 75 units below the icon; OnClickUp closes it.
    /// </summary>
    public void OnClickDown()
    {
        DesTipMgr.OnenTip(titleName, titleInfo, TitleIcon.gameObject, new Vector3(0, -75, 0), true);
    }

    public void OnClickUp()
    {
        DesTipMgr.CloseTip();
    }

    /// <summary>
    /// Blocked on cross-server. Otherwise the building with id 4 must be unlocked. If this role is
    /// already tracked, a confirmation runs OnTrack2; if not, the request is sent at once. Both
    /// paths send the same type 2 request with zero coordinates.
    /// </summary>
    public void OnTrack()
    {
        if (Game.CrossServerMgr.IsCrossServer)
        {
            Game.CrossServerMgr.PushMessage();
        }
        else
        {
            S2CBuildingInfo build = Game.CityMgr.GetBuildingInfoById(4);
            if (build.unlock == 0)
            {
                Singleton<MessageTotalMgr>.Instance.PushMessage(-120036);
            }
            else
            {
                if (_isTrack)
                {
                    MessageCase mc = new MessageCase();
                    mc.Show(ExlDataMgr.GetText(2000407), WorldUIMain.Instance.CenterCityUI, OnTrack2);
                }
                else
                {
                    GameSendMsg.C2SAddTrackingPosRoleId(2, 0, 0, RoleId);
                }
            }
        }
    }

    public void OnTrack2(object obj)
    {
        GameSendMsg.C2SAddTrackingPosRoleId(2, 0, 0, RoleId);
    }

    /// <summary>
    /// The reply arrives through OtherAllianceInfo, which closes the loading indicator.
    /// </summary>
    public void ClickAlliance()
    {
        GameSendMsg.AllianceShowOtherInfo(AllianceId, CityId);
        LittleLoading.Open(10);
    }

    /// <summary>
    /// Acts only on a change of state; ClickCloseMoreBtnObj is the matching close.
    /// </summary>
    public void ClickMoreBtn()
    {
        if (MoreBtnObj != null && !MoreBtnObj.activeSelf)
        {
            MoreBtnObj.SetActive(true);
        }
    }

    /// <summary>
    /// Stops with a message when Game.PowerAreaMgr reports the feature closed; otherwise the
    /// request is sent for this RoleId.
    /// </summary>
    public void ClickPowerAreaBtn()
    {
        if (!Game.PowerAreaMgr.GetIfOpen())
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-13115);
            return;
        }
        LittleLoading.Open(3);
        GameSendMsg.C2SGetPowerAreaInfo(RoleId);
    }

    public void ClickCloseMoreBtnObj()
    {
        if (MoreBtnObj != null && MoreBtnObj.activeSelf)
        {
            MoreBtnObj.SetActive(false);
        }
    }

    /// <summary>
    /// Checks run in order: cross-server, whether the local player is in an alliance, and whether
    /// SelfRank is at least 3. Only then is a PBPlayerInfo built from the cached reply and an
    /// operate request of type 2 sent.
    /// </summary>
    public void OnClickInviteAllianceBtn()
    {
        if (Game.CrossServerMgr.IsCrossServer)
        {
            Game.CrossServerMgr.PushMessage();
            return;
        }
        if (!Game.AlliancesMgr.AllianceState)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-15024);
        }
        else if (Game.AlliancesMgr.SelfRank < 3)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-15010);
        }
        else
        {
            var player = new PBPlayerInfo();
            player.user_id = UserId;
            player.role_id = RoleId;
            player.role_name = otherInfo.name;
            player.avatar = otherInfo.avatar;
            player.alliance_id = otherInfo.allianceInd;
            player.alliance_name = otherInfo.allianceName;
            player.alliance_tag = otherInfo.allianceTag;
            player.kills = otherInfo.kills;
            player.apply_time = 0;
            GameSendMsg.C2SAllianceOperate(2, RoleId, "0", string.Empty, player, otherInfo.name, null);
        }
    }

    /// <summary>
    /// A confirmation with the target's name runs ClickOK; the server result comes back through
    /// FriendBlockAdd, which swaps the buttons.
    /// </summary>
    public void ClickBlock()
    {
        if (Game.CrossServerMgr.IsCrossServer)
        {
            Game.CrossServerMgr.PushMessage();
            return;
        }
        MessageCase mc = new MessageCase();
        mc.Show(string.Format(ExlDataMgr.GetText(1801), otherInfo.name), WorldUIMain.Instance.CenterCityUI, ClickOK);
    }

    /// <summary>
    /// Same pattern as ClickBlock, with ClickOK2 sending the unblock and FriendBlockDelete
    /// restoring BlockBtn.
    /// </summary>
    public void ClickCancelBlock()
    {
        MessageCase mc = new MessageCase();
        mc.Show(string.Format(ExlDataMgr.GetText(1870), otherInfo.name), WorldUIMain.Instance.CenterCityUI, ClickOK2);
    }

    private void ClickOK(object obj)
    {
        GameSendMsg.C2SFriendBlock(RoleId, otherInfo.name, otherInfo.allianceTag, otherInfo.avatar, power);
    }

    private void ClickOK2(object obj)
    {
        GameSendMsg.C2SFriendUnblock(RoleId);
    }

    /// <summary>
    /// Viewing one's own role shows a single-button message and stops; otherwise ChatFriendManage
    /// opens with the cached identity and power.
    /// </summary>
    private void ClickManageBtn()
    {
        if (RoleId.Equals(Game.Instance.ClientRoleInfo.role_id))
        {
            MessageCase mc = new MessageCase();
            mc.ShowSingleBtn(ExlDataMgr.GetText(1581));
            return;
        }
        ComponentBase chatFriendManage = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Chat/ChatFriendManage");
        (chatFriendManage as ChatFriendManage).Init(RoleId, UserId, roleName.text, RoleAvatar, power, AllianceTag);
    }

    /// <summary>
    /// Acts only when the shown role is the local player's own; the panel's gameObject is handed to
    /// the rename window.
    /// </summary>
    public void OnClickEditNaBtn()
    {
        if (RoleId != Game.Instance.ClientRoleInfo.role_id)
        {
            return;
        }
        ComponentBase changeName = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Base/StrongholdChangeName");
        if (changeName == null)
        {
            return;
        }
        (changeName as StrongholdChangeName).StrongholdUI = gameObject;
    }

    /// <summary>
    /// The reply arrives through HeroInfo, which closes the loading indicator and opens the hero
    /// panel.
    /// </summary>
    private void ClickHeroBtn()
    {
        LittleLoading.Open(10);
        GameSendMsg.GetOtherRoleHeroInfo(UserId, RoleId);
    }

    /// <summary>
    /// Blocked on cross-server. Every path closes all windows; when alliance mail is open, the last
    /// panel is also closed with its effect. The inbox then opens addressed to this role.
    /// </summary>
    private void ClickMailBtn()
    {
        if (Game.CrossServerMgr.IsCrossServer)
        {
            Game.CrossServerMgr.PushMessage();
            return;
        }
        if (Game.MailMgr.IsOpenPlayerMail && !Game.MailMgr.IsOpenAllianceMail)
        {
            WorldUIMain.Instance.CloseAllWindows();
        }
        else
        {
            WorldUIMain.Instance.CloseAllWindows();
            if (Game.MailMgr.IsOpenAllianceMail)
            {
                WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.CLOSE_EFFECT);
            }
        }
        ComponentBase mailPlayerInboxPlayer = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Mail/MailPlayerInboxPlayer");
        if (mailPlayerInboxPlayer == null)
        {
            return;
        }
        (mailPlayerInboxPlayer as MailPlayerInboxPlayer).InitSendPlayer(roleName.text, otherInfo.allianceTag, RoleId);
    }

    public void OnClickCopyNameBtn()
    {
        CommonClipboard.CopyToClipboard(roleName.text);
    }

    /// <summary>
    /// The label gets the tag prefix only for allied targets, for example "(AB)Xy". The reply's
    /// land point is converted to unit coordinates before collecting.
    /// </summary>
    public void OnClickMark()
    {
        string nameinfo = string.Empty;
        if (otherInfo != null)
        {
            nameinfo = otherInfo.name;
            if (otherInfo.allianceInd != 0)
            {
                nameinfo = "(" + otherInfo.allianceTag + ")" + nameinfo;
            }
        }
        var unit = World.TransformLandToUnit(otherInfo.point.x, otherInfo.point.y);
        WorldUIMain.Instance.OnCollect(unit.x, unit.y, nameinfo);
    }

    /// <summary>
    /// Requires the same zone. The ArtiDock level is compared with config arg 118, parsed by
    /// int.Parse, which throws on text that is not a number. With a limit of 10 and level 9, the
    /// message is pushed with 10.
    /// </summary>
    public void OnClickResHelp()
    {
        if (!Game.AlliancesMgr.GetIfInOneZone(RoleId))
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-127063);
            return;
        }
        var level = Game.CityMgr.BuildLevel(BuildingType.ArtiDock);
        var level_limit = int.Parse(ExlField_GameConfig.GetArg1(118));
        if (level >= level_limit)
        {
            ComponentBase trafficResouHelp = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/DockArti/TrafficResouHelp");
            if (trafficResouHelp == null)
            {
                return;
            }
            (trafficResouHelp as TrafficResouHelp).InitMarket(UserId, RoleId, true);
        }
        else
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-120004, false, level_limit);
        }
    }

    /// <summary>
    /// Rebuilds the stat and ranking rows from the cached dictionaries without a new request.
    /// </summary>
    public void StatisticsBtn()
    {
        InitRoleStats();
    }

    /// <summary>
    /// Closes the loading indicator as well, then builds the rows.
    /// </summary>
    private void InitRoleAttrbute()
    {
        LittleLoading.Close();
        InitRoleStats();
    }

    //属性
    void InitRoleStats()
    {
        for (int i = 0; i < RoleOtherStatsParents.transform.childCount; i++)
        {
            RoleOtherStatsParents.transform.GetChild(i).gameObject.SetActive(false);
        }
        SetTitleActive(true);
        int index = 1;
        for (int i = 0; i <= ExlDataMgr.RoleStats.GetRowCount(); i++)
        {
            ExlRow Row = ExlDataMgr.RoleStats.GetRowByIndex(i);
            if (Row != null && (int)Row.GetRowField(ExlField_RoleStats.If_Show_1) == 1
                 && (int)Row.GetRowField(ExlField_RoleStats.StatsType) != 2)
            {
                RoleAttrbuteList list = GetFreeAttributeList();
                list.gameObject.name = "Stats1" + String.Format("{0:d2}", (int)Row.GetRowField(ExlField_RoleStats.ID));
                InitRoleAttrbuteList(list, Row, index, 1);
                index++;
            }
        }

        InitOtherRanking();
    }

    /// <summary>
    /// Reuses the first inactive pooled row, activating it; otherwise it instantiates the prefab
    /// under RoleOtherStatsParents and adds the new row to the pool.
    /// </summary>
    RoleAttrbuteList GetFreeAttributeList()
    {
        foreach (var total in totalAttlist)
        {
            if (total != null && !total.gameObject.activeSelf)
            {
                total.gameObject.SetActive(true);
                return total;
            }
        }
        var go = NGUITools.AddChild(RoleOtherStatsParents, Prefab);
        if (go == null)
        {
            Debug.LogError("atttibute list is null");
        }
        var list = go.GetComponent<RoleAttrbuteList>();
        totalAttlist.Add(list);
        return list;
    }

    private void SetTitleActive(bool isavtive)
    {
        StateTitle.SetActive(isavtive);
        RankTitle.SetActive(isavtive);
    }

    /// <summary>
    /// 排行
    /// </summary>
    private void InitOtherRanking()
    {
        GameObject RoleAttrbuteListPerfab = GameAssetCache.LoadPrefab("Prefabs/RoleAttrbutePrefab/RoleAttrbuteListOther") as GameObject;
        int index = 60;
        for (int i = 0; i < ExlDataMgr.Stats.GetRowCount(); i++)
        {
            ExlRow Row = ExlDataMgr.Stats.GetRowByIndex(i);
            if (int.Parse(Row.GetRowField(ExlField_Stats.If_Rank).ToString()) == 1)
            {
                RoleAttrbuteList list = GetFreeRankList();
                list.gameObject.name = "Stats2" + String.Format("{0:d2}", (int)Row.GetRowField(ExlField_RoleStats.ID));
                int key = int.Parse(Row.GetRowField(ExlField_Stats.StatsID).ToString());
                if (_OtherRolePower.ContainsKey(key))
                {
                    InitOtherRank(list, Row, index, key, _OtherRolePower[key], true);
                }
                else
                {
                    InitOtherRank(list, Row, index, 0, 0);
                }
                index++;
            }

        }
    }

    /// <summary>
    /// Same pooling as GetFreeAttributeList, but over the ranking pool.
    /// </summary>
    RoleAttrbuteList GetFreeRankList()
    {
        for (int i = 0; i < totalRanklist.Count; i++)
        {
            if (totalRanklist[i] != null && !totalRanklist[i].gameObject.activeSelf)
            {
                totalRanklist[i].gameObject.SetActive(true);
                return totalRanklist[i];
            }
        }
        var go = NGUITools.AddChild(RoleOtherStatsParents, Prefab);
        if (go == null)
        {
            Debug.LogError("atttibute list is null");
        }
        var list = go.GetComponent<RoleAttrbuteList>();
        totalRanklist.Add(list);
        return list;
    }

    /// <summary>
    /// Even indexes use "TY_wenzidi1" and odd ones use "a0". StatsID 7 is data[1] as a share of
    /// data[1]+data[2]: 30 and 10 give "75%", and a zero sum gives "0". StatsID 13 is
    /// (data[9]+data[10])/(data[11]+data[12]) to two places: 15 over 4 gives "3.75", and a zero
    /// divisor gives "1". The dictionary indexer throws KeyNotFoundException when a key is absent.
    /// </summary>
    void InitRoleAttrbuteList(RoleAttrbuteList list, ExlRow line, int index, int Type)
    {
        list.AttrbuteName.text = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_RoleStats.StatsName).ToString());
        if (index % 2 == 0)
        {
            list.AttrbuteBg.spriteName = "TY_wenzidi1";
        }
        else
        {
            list.AttrbuteBg.spriteName = "a0";
        }
        int Statsid = (int)line.GetRowField(ExlField_RoleStats.StatsID);
        if (Statsid == 7)
        {
            if ((OtherRoleData[1] + OtherRoleData[2]) == 0)
            {
                list.AttrbuteNum.text = "0";
            }
            else
            {
                list.AttrbuteNum.text = Mathf.Round((OtherRoleData[1] / ((float)(OtherRoleData[1] + OtherRoleData[2])) * 100)) + "%";
            }
        }
        else if (Statsid == 13)
        {
            if ((OtherRoleData[11] + OtherRoleData[12]) == 0)
            {
                list.AttrbuteNum.text = "1";
            }
            else
            {
                list.AttrbuteNum.text = Math.Round((((float)OtherRoleData[9] + OtherRoleData[10]) / (OtherRoleData[11] + OtherRoleData[12])), 2).ToString();
            }
        }
        else
        {
            list.AttrbuteNum.text = GameCoinUtil.ToQianFenHaoString(OtherRoleData[Statsid]);
        }


    }

    /// <summary>
    /// Opens the title panel only when the local client's title flag is 1, passing the shown role's
    /// title and identity.
    /// </summary>
    void ClickTitlePanel()
    {
        if (Game.Instance.ClientRoleInfo.title == 1)
        {
            ComponentBase titlePanel = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/RoleAttrbutePrefab/RoleTitlePanel");
            if (titlePanel == null)
            {
                return;
            }
            (titlePanel as RoleTitlePanel).InitRoleTitlePanel(gameObject, TitleId, UserId, RoleId, roleName.text);
        }
    }

    /// <summary>
    /// With flag set, the stored rank is shown plus one, so 0 displays as "1". Without it, the name
    /// comes from the row's StatsID and the value is text 3405.
    /// </summary>
    void InitOtherRank(RoleAttrbuteList list, ExlRow row, int index, int key, int value, bool flag = false)
    {
        if (index % 2 == 0)
        {
            list.AttrbuteBg.spriteName = "TY_wenzidi1";
        }
        else
        {
            list.AttrbuteBg.spriteName = "a0";
        }
        if (flag)
        {
            list.AttrbuteName.text = ExlField_Stats.GetNameByStatsID(key);
            list.AttrbuteNum.text = GameCoinUtil.ToQianFenHaoString(value + 1);
        }
        else
        {
            list.AttrbuteName.text = ExlField_Stats.GetNameByStatsID(int.Parse(row.GetRowField(ExlField_Stats.StatsID).ToString()));
            list.AttrbuteNum.text = ExlDataMgr.GetText(3405);
        }
    }

    /// <summary>
    /// Shows the overlay and reuses the avatar texture already loaded, so no new load happens.
    /// </summary>
    public void OnClickBigPhoto()
    {
        setBigHeadIcon(true);
        if (RoleImg != null && RoleImg.mainTexture != null && BigHeadIconTex != null)
        {
            BigHeadIconTex.mainTexture = RoleImg.mainTexture;
        }
    }

    /// <summary>
    /// The texture reference is cleared when the overlay closes.
    /// </summary>
    public void OnClickBigPhotoClose()
    {
        setBigHeadIcon(false);
        if (BigHeadIconTex != null)
        {
            BigHeadIconTex.mainTexture = null;
        }
    }

    /// <summary>
    /// SetActive is called only when the state actually changes.
    /// </summary>
    private void setBigHeadIcon(bool isActive)
    {
        if (BigHeadIconObj != null && BigHeadIconObj.activeSelf != isActive)
        {
            BigHeadIconObj.SetActive(isActive);
        }
    }

    public void CloseBtn()
    {
        WorldUIMain.Instance.CloseWindowsBase();
    }
}
