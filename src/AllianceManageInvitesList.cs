/*
 * One player row used by several alliance lists: applicants, search results, sent invites and
 * blacklist entries. InitManageInvitesList stores the player, takes the row's mode from the type
 * number, and sets the visible buttons, labels, icon and stats. The click handlers then send an
 * alliance operation whose type and arguments depend on that mode. A row can be reused for
 * different players, so every call overwrites the stored player and role id.
 */
using net_pb;
using UnityEngine;

/// <summary> .cs .
/// 管理界面->邀请->队列 .
/// </summary>
public class AllianceManageInvitesList : MonoBehaviour
{
    public UITexture RoleIcon;
    public UILabel RoleName;
    public UILabel RolePower;
    public UILabel RoleKills;
    public UIButton OkBtn;
    public UILabel OkBtnLab;
    public GameObject NoBtn;
    public UILabel NoBtnLab;
    public UIButton InviteBtn;
    public UILabel InviteBtnLabel;
    public UILabel RefuseBtnLabel;

    private long UserId;
    /// <summary>
    /// Set only when a caller passes a window. A reused row keeps any window it was given before.
    /// </summary>
    private AllianceManageInvite AllianceManageInvitetemp;
    /// <summary>
    /// Holds a ManageInviteListType value and picks the branch taken in ClickOkBtn and BtnState.
    /// </summary>
    public int InvitesType;
    private bool isSentInvite = false;
    public long RoleId;
    private PBPlayerInfo PlayerInfo;

    void Start()
    {

    }

    void ClickNoBtn()
    {
        // Sends the same operation as the applicant accept in ClickOkBtn, but with "0" instead of
        // "1" as the third argument.
        GameSendMsg.C2SAllianceOperate((int)EConstants.OPT_TYPE_ACCEPT, RoleId, "0", string.Empty, null, string.Empty);
    }

    void ClickOkBtn()
    {
        // Each mode maps to one operation and one set of arguments. Any type not matched,
        // including values other than the four named ones, falls to the last branch, which sends a
        // blacklist reset with "1" as the fourth argument.
        if (InvitesType == (int)ManageInviteListType.SearchAPlayer)
        {
            GameSendMsg.C2SAllianceOperate((int)EConstants.OPT_TYPE_INVITE, RoleId, "0", string.Empty, PlayerInfo, PlayerInfo.role_name);
        }
        else if (InvitesType == (int)ManageInviteListType.SearchSentInvite)
        {
            GameSendMsg.C2SAllianceOperate((int)EConstants.OPT_TYPE_INVITE, RoleId, "1", string.Empty, null, PlayerInfo.role_name);
        }
        else if (InvitesType == (int)ManageInviteListType.Applicant)
        {
            GameSendMsg.C2SAllianceOperate((int)EConstants.OPT_TYPE_ACCEPT, RoleId, "1", string.Empty, null, PlayerInfo.role_name);
        }
        else if (InvitesType == (int)ManageInviteListType.ManageBlack)
        {
            GameSendMsg.C2SAllianceOperate((int)EConstants.OPT_TYPE_RESET_BLACKLIST, RoleId, "0", "0", PlayerInfo, PlayerInfo.role_name);
        }
        else
        {
            GameSendMsg.C2SAllianceOperate((int)EConstants.OPT_TYPE_RESET_BLACKLIST, RoleId, "0", "1", null, PlayerInfo.role_name);
        }

        // Lets the invite window ask for its sent list again. FreshSentInvitesBtn itself decides
        // whether to.
        if (AllianceManageInvitetemp != null)
        {
            AllianceManageInvitetemp.FreshSentInvitesBtn();
        }
    }

    void OnClickInviteBtn()
    {
        // Both checks return before any request is sent, so the row stays visible.
        if (Game.CrossServerMgr.IsCrossServer)
        {
            // 跨服通用提示
            Game.CrossServerMgr.PushMessage();
            return;
        }
        if( Game.LeagueMatchMgr.GetJoinState() )
        {
            Game.LeagueMatchMgr.ErrorTip( 1 );
            return;
        }
        GameSendMsg.C2SAllianceOperate((int)EConstants.OPT_TYPE_INVITE, RoleId, "0", string.Empty, PlayerInfo, PlayerInfo.role_name);
        // Hiding the row also frees it for reuse by the invite window's pool. The parent must
        // carry a UITable for the reposition.
        gameObject.SetActive(false);
        transform.parent.GetComponent<UITable>().Reposition();
    }

    void BtnState(int Type)
    {
        // NoBtn is hidden first, so only Applicant mode shows it. SearchSentInvite changes nothing
        // else and keeps whatever state the buttons had.
        NoBtn.SetActive(false);
        if (Type == (int)ManageInviteListType.SearchAPlayer)
        {
            NoBtn.SetActive(false);
            OkBtn.gameObject.SetActive(false);
            InviteBtn.gameObject.SetActive(true);
        }
        else if (Type == (int)ManageInviteListType.SearchSentInvite)
        {

        }
        else if (Type == (int)ManageInviteListType.Applicant)
        {
            NoBtn.SetActive(true);
            OkBtn.gameObject.SetActive(true);
            InviteBtn.gameObject.SetActive(false);
            OkBtnLab.text = ExlDataMgr.GetText(1856);
        }
        else if (Type == (int)ManageInviteListType.ManageBlack)
        {
            // Sets a static flag on AllianceBlackManage, so this reaches state outside the row.
            AllianceBlackManage.ShowPlayerBlack = false;
            OkBtnLab.text = ExlDataMgr.GetText(28);
        }
        else
        {
            OkBtnLab.text = ExlDataMgr.GetText(27);
        }
    }

    public void InitManageInvitesList(PBPlayerInfo sendList, int Type, AllianceManageInvite temp = null)
    {
        if (temp != null)
        {
            AllianceManageInvitetemp = temp;
        }
        PlayerInfo = new PBPlayerInfo();
        PlayerInfo = sendList;
        InvitesType = Type;
        RoleId = PlayerInfo.role_id;
        UserId = PlayerInfo.user_id;

        isSentInvite = false;
        // Marks the player as already invited when their role id is in the shared SentInvites.
        foreach (PBPlayerInfo I in Game.AlliancesMgr.SentInvites)
        {
            if (sendList.role_id == I.role_id)
            {
                isSentInvite = true;
                break;
            }
        }

        // Invite is enabled only for a player not yet invited whose alliance_id is 0 or less. The
        // label shows text 18, or text 209 once the player is invited.
        if (!isSentInvite)
        {
            if (InviteBtnLabel != null)
            {
                InviteBtnLabel.text = ExlDataMgr.GetText(18);
            }
            if (sendList.alliance_id > 0)
            {
                InviteBtn.isEnabled = false;
            }
            else
            {
                InviteBtn.isEnabled = true;
            }
        }
        else
        {
            InviteBtn.isEnabled = false;
            if (InviteBtnLabel != null)
            {
                InviteBtnLabel.text = ExlDataMgr.GetText(209);
            }
        }

        // Runs after the invite button is set up, so BtnState can still show or hide that button
        // by mode.
        BtnState(InvitesType);

        string headIcon = "Textures/HeadIcons/" + PlayerInfo.avatar;
        // A local head icon is loaded first. SetImage is then given the same path along with the
        // custom avatar.
        RoleIcon.mainTexture = GameAssetCache.LoadTexture(headIcon);

        Game.HeadImageDownAndLoadMgr.SetImage(RoleIcon, headIcon, PlayerInfo.avatarCustom );
        // With an alliance and tag T, the name reads "(T)" followed by the role name. With an
        // empty tag or no alliance, only the role name shows.
        if (PlayerInfo.alliance_id > 0)
        {
            if (PlayerInfo.alliance_tag == string.Empty)
            {
                RoleName.text = PlayerInfo.role_name;
            }
            else
            {
                RoleName.text = "(" + PlayerInfo.alliance_tag + ")" + PlayerInfo.role_name;
            }
        }
        else
        {
            RoleName.text = PlayerInfo.role_name;
        }
        RolePower.text = GameCoinUtil.ToQianFenHaoString(PlayerInfo.power);
        RoleKills.text = GameCoinUtil.ToQianFenHaoString(PlayerInfo.kills);
        if (RefuseBtnLabel != null)
        {
            RefuseBtnLabel.text = ExlDataMgr.GetText(197);
        }
    }

    public void ClickPhoto()
    {
        // The opened window's component must be a RoleOtherAttrbute, or the cast throws
        // InvalidCastException.
        ComponentBase cb = WorldUIMain.Instance.OpenWindowsBase("Prefabs/RoleAttrbutePrefab/RoleOtherAttrbute");
        ((RoleOtherAttrbute)cb).InitOtherAttrbute(RoleId, UserId);
    }
}
