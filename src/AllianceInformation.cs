/*
 * Shows one alliance's details panel, either for the player's own alliance (type 0) or for another
 * one. InitAllianceInfo stores the alliance with its id, country id and type. It then fills the
 * name, description, icon, leader, member, power, activity, gift-level and language labels and
 * chooses the joined or not-joined layout. OnEnable and OnDisable add and remove handlers on
 * Game.Instance events, so replies are handled only while the panel is active, and those handlers
 * close the loading indicator that the click handlers open. Click handlers use local AlliancesMgr
 * data for the own alliance and send server requests for any other alliance.
 */
using UnityEngine;
using net_pb;

public class AllianceInformation :ComponentBase
{

    public UILabel DescriptionLab;
    public UILabel AllianceNameLab;
    public UILabel PowerLab;
    public UILabel LeaderLab;
    public UILabel MomberLab;
    public UILabel GiftLevelLab;
    public UIButton JoinBtn;
    public UILabel JoinBtnLab;
    public UILabel LanguageLabel;

    public GameObject AllianceTrueObj;
    public GameObject AllianceFlaseObj;//已加入联盟
    public UILabel ActiveLab;
    public UITexture Icon;
    private PBAlliance AInfo;
    /// <summary>
    /// 0 for the player's own alliance, taken from InitAllianceInfo's Type; ChangeLeaderSuccess,
    /// ClickMember and ClickStats branch on it, and ClickStats handles only 0 and 1.
    /// </summary>
    private int MyOROtherType;
    private int CityId;
    private long Id;
    private int AddORApply;
    private AllianceMember MemberInfo;
    /// <summary>
    /// Joined with the alliance's symbol to form the icon texture path, e.g. symbol 3 gives
    /// "Textures/AllianceIcon/3".
    /// </summary>
    private string iconStr = "Textures/AllianceIcon/";
    private ComponentBase MemberObj;
    void Awake () {}
    void OnEnable()
    {
        // OnDisable removes the same method groups, so a disabled panel receives none of these
        // events.
        Game.Instance.OtherAllianceMemberInfo += S2CAllianceOtherMemberList;
        Game.Instance.AllianceApplySuccess += AllianceApplySuccess;
        Game.Instance.AllianceJoinOrCreate += AllianceJoinOrCreatSucc;
        Game.Instance.OtherAllianceInfo += OtherAllianceInfo;
    }
    void OnDisable()
    {
        Game.Instance.OtherAllianceMemberInfo -= S2CAllianceOtherMemberList;
        Game.Instance.AllianceApplySuccess -= AllianceApplySuccess;
        Game.Instance.AllianceJoinOrCreate -= AllianceJoinOrCreatSucc;
        Game.Instance.OtherAllianceInfo -= OtherAllianceInfo;
    }
    private void OtherAllianceInfo(PBAlliance otherAInfo)
    {
        LittleLoading.Close();
        // The event can carry any alliance, so only a reply for the alliance shown here updates
        // the labels.
        if (otherAInfo.id==Id)
        {
            // The member cap defaults to 100 and is replaced by the value of a cvp_attrs entry
            // with key 1002 when one exists, e.g. 37 members and no such entry show "37/100".
            int membersNum = 100;
            if (otherAInfo.cvp_attrs != null)
            {
                PBIntKeyValue member = otherAInfo.cvp_attrs.Find(it => { return it.key == 1002; });
                if (member != null)
                {
                    membersNum = member.value;
                }
            }
            MomberLab.text = otherAInfo.members_num.ToString() + "/" + membersNum;
            AllianceBossHelper.SetLableText(ActiveLab, otherAInfo.activeScore.ToString());
        }
    }
    void BtnState(int RecruitState)
    {
        // Recruit state 0 only changes the button text; any other state also sets the button
        // enabled unless an application to this alliance is pending.
        if (RecruitState==0)
        {
            JoinBtnLab.text = ExlDataMgr.GetText(30);
        }
        else
        {
            JoinBtnLab.text = ExlDataMgr.GetText(1833);
            JoinBtn.isEnabled = !HasPendingApply();
        }
    }
    private bool HasPendingApply()
    {
        // Scans the shared AllianceJoinUI.AllicesApplyLists for an entry with this panel's Id.
        foreach (var item in AllianceJoinUI.AllicesApplyLists)
        {
            if (item.id==Id)
            {
                return true;
            }
        }
        return false;
    }
    public void InitAllianceInfo(PBAlliance allianceInfo, int Type=0)//Type==0是我的联盟
    {
        MyOROtherType = Type;
        CityId = allianceInfo.country_id;
        AInfo = allianceInfo;
        Id = allianceInfo.id;
        AddORApply = allianceInfo.recruit_state;
        // A pending application disables the join button here; BtnState below sets it again for
        // non-zero recruit states.
        foreach (var item in AllianceJoinUI.AllicesApplyLists)
        {
            if (item.id==Id)
            {
                JoinBtn.isEnabled = false;
            }
        }
        // A player already in an alliance (id above 0) gets the joined layout, and the join button
        // setup is skipped.
        if (Game.AlliancesMgr.AllianceInfo.id>0)
        {
            AllianceFlaseObj.SetActive(true);
            AllianceTrueObj.SetActive(false);
        }
        else
        {
            AllianceFlaseObj.SetActive(false);
            AllianceTrueObj.SetActive(true);
            BtnState(allianceInfo.recruit_state);
        }
        if (allianceInfo.introduction==string.Empty)
        {
            DescriptionLab.text=ExlDataMgr.GetText(131);
        }
        else
        {
            DescriptionLab.text = allianceInfo.introduction;
        }

        string icon = iconStr + allianceInfo.symbol;
        Icon.mainTexture = GameAssetCache.LoadTexture(icon);

        AllianceNameLab.text = "("+allianceInfo.tag + ")" + allianceInfo.name;
        // Relies on MyOROtherType and AInfo, both set at the top of this method.
        ChangeLeaderSuccess();
        int membersNum = 100;
        if (allianceInfo.cvp_attrs != null)
        {
            PBIntKeyValue member = allianceInfo.cvp_attrs.Find(it => { return it.key == 1002; });
            if (member != null)
            {
                membersNum = member.value;
            }
        }
        // For the player's own alliance, the live member list count is used instead of the
        // members_num sent with the alliance.
        if (Game.AlliancesMgr.AllianceInfo!=null && Game.AlliancesMgr.AllianceInfo.id== allianceInfo.id)
        {
            MomberLab.text = Game.AlliancesMgr.AllianceInfo.members.Count.ToString() + "/" + membersNum;
        }
        else
        {
            MomberLab.text = allianceInfo.members_num.ToString()+"/"+membersNum;
        }        
        PowerLab.text = GameCoinUtil.ToQianFenHaoString(allianceInfo.power);
        // The activity row's parent is shown only when AllianceMgr.IsOpenNewJoin returns true.
        if (AllianceMgr.IsOpenNewJoin())
        {
            AllianceBossHelper.SetActiveObject(ActiveLab.transform.parent,true);
            AllianceBossHelper.SetLableText(ActiveLab, allianceInfo.activeScore.ToString());
        }
        else
        {
            AllianceBossHelper.SetActiveObject(ActiveLab.transform.parent,false);
        }
        int giftlevel=allianceInfo.gift_level;
        GiftLevelLab.text = ExlDataMgr.GetText(1619) + giftlevel;
        if (LanguageLabel!=null)//不能在预制体中挂载，因为多个预制体的显示不一样
        {
            LanguageLabel.text = ExlField_Language.GetLanguageName(allianceInfo.recommend_lang);
        }
    }
    void ChangeLeaderSuccess()
    {
        // Own alliance: a role_id of 0 uses AllianceInfo.role_name directly; otherwise the member
        // with that role_id supplies the name, and if none matches, the label keeps its previous
        // text.
        if (MyOROtherType==0)
        {
            long leader = Game.AlliancesMgr.AllianceInfo.role_id;
            if (leader==0)
            {
                LeaderLab.text = Game.AlliancesMgr.AllianceInfo.role_name;
            }
            else
            {
                foreach (var item in Game.AlliancesMgr.AllianceInfo.members)
                {
                    if (item.role_id==leader)
                    {
                        LeaderLab.text = item.role_name;
                        break;
                    }
                }
            }
        }
        else
        {
            LeaderLab.text = AInfo.role_name;
        }
    }
    void AllianceApplySuccess(long allianceId)
    {
        // Closes the indicator opened by ClickJoinBtn; the join button is disabled for any
        // apply-success event.
        LittleLoading.Close();
        JoinBtn.isEnabled = false;
    }
    void AllianceJoinOrCreatSucc()
    {
        LittleLoading.Close();
        WorldUIMain.Instance.CloseAllWindows();
        WorldUIMain.Instance.OpenMainFuncUIPanelBase("Prefabs/Alliance/AllianceMainUI");
    }
    void ClickJoinBtn()
    {
        // The indicator is closed by the apply-success or join/create handlers.
        LittleLoading.Open(10f);
        GameSendMsg.C2SAllianceJoin(Id);
    }
    void ClickComment()
    {
        var comp = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Alliance/AllianceLeaveMessage");
        if (comp == null)
        {
            return;
        }
        ((AllianceLeaveMessage)comp).C2SGetCommrnList(AInfo.id);
    }
    void S2CAllianceOtherMemberList(S2CAllianceMemberList ays)
    {
        LittleLoading.Close();
        // Opens the other alliance's members as a window, passing the reply's leader id and name
        // and false where ClickMember's own-alliance path passes true.
        MemberObj = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Alliance/AllianceMemberOther");
         MemberInfo = (AllianceMember)MemberObj;
        MemberInfo.InitMemberList(ays.allianceMemberList, ays.alliance_role_id, ays.alliance_role_name, false);
    }
    void ClickMember()
    {
        // Own alliance: the member panel is filled from local data with leader id 0 and an empty
        // name. Another alliance: a request is sent, and S2CAllianceOtherMemberList opens the
        // panel when the reply event fires.
        if (MyOROtherType == 0)
        {
            WorldUIMain.Instance.CloseWindowsBase();
            MemberObj=WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Alliance/AllianceMember");
            MemberInfo =(AllianceMember)MemberObj;
            MemberInfo.InitMemberList(Game.AlliancesMgr.AllianceInfo.members,0L,string.Empty, true);
        }
        else
        {
            LittleLoading.Open(10f);
            GameSendMsg.AllianceOtherMemberInfo(AInfo.id, CityId);
        }
    }
    void ClickStats()
    {
        // The own alliance opens the stats panel in mode 0 after closing the current window; type
        // 1 opens the other-alliance window in mode 1; other types do nothing.
        if (MyOROtherType == 0)
        {
            WorldUIMain.Instance.CloseWindowsBase();
            var comp=WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Alliance/AllianceSummaryStats");
            if (comp==null)
            {
                return;
            }
            ((AllianceSummaryStats)comp).InitAllianceStatInfo(AInfo.id, CityId,0);
        }
        else if (MyOROtherType == 1)
        {
            ComponentBase panelObj = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Alliance/AllianceSummaryStatsOther");
            ((AllianceSummaryStats)panelObj).InitAllianceStatInfo(AInfo.id, CityId,1);
        }
    }
    void ClickLerder()
    {
        // The mail recipient is the leader name currently shown in LeaderLab, so it depends on
        // ChangeLeaderSuccess having run.
        var comp=WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Mail/MailSend");
        if (comp==null)
        {
            return;
        }
        ((MailSend)comp).InitMailSend(MailSendType.MailPlayerSend,LeaderLab.text, string.Empty);
    }
    public void OnClickClose()
    {
        WorldUIMain.Instance.CloseWindowsBase();
    }
}
