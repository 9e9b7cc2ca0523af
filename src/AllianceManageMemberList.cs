/*
 * One member row in the management list. It shows the member, and its button sends the kick,
 * promote, demote or leader-transfer operation picked by Type. Each Init method sets Type and the
 * button text, then asks the alliance limit table whether the player's rank may do that action.
 * The result goes to MemberInfo, which can disable the button based on the rank gap; promote and
 * downgrade then add a rank bound of their own.
 */
using net_pb;
using UnityEngine;

public class AllianceManageMemberList : MonoBehaviour
{
    public int Type;
    public long RoleId;
    public UILabel Name;
    public UITexture RoleIcon;
    public UITexture RoleRank;
    public UILabel BtnLab;
    public UIImageButton ChangeBtn;

    void Start()
    {

    }

    void ClickChangeBtn()
    {
        LittleLoading.Open(10f);
        if (Type == (int)ManageMemberType.Expel)
        {
            string msgStr = string.Format(ExlDataMgr.GetText(31), Name.text);
            MessageCase messageCase = new MessageCase();
            // The kick is sent only from the confirm callback. The prompt names the member using
            // the Name label's text.
            messageCase.Show(msgStr, null, delegate(object ob)
            {
                GameSendMsg.C2SAllianceOperate((int)EConstants.OPT_TYPE_KICK, RoleId, string.Empty, string.Empty);
            }, null, null, null);
        }
        else if (Type == (int)ManageMemberType.Promote)//promote
        {
            GameSendMsg.C2SAllianceOperate((int)EConstants.OPT_TYPE_UP_RANK, RoleId, string.Empty, string.Empty);
        }
        else if (Type == (int)ManageMemberType.Downgrade)//DOWNGRADE
        {
            GameSendMsg.C2SAllianceOperate((int)EConstants.OPT_TYPE_DOWN_RANK, RoleId, string.Empty, string.Empty);
        }
        else if (Type == (int)ManageMemberType.ChangeLeader)// Leader
        {
            // A player whose title equals PT_ONLINE gets a single-button message (text 185), and
            // no transfer request is sent.
            if (Singleton<Game>.Instance.ClientRoleInfo.title == (int)PlayerTitle.PT_ONLINE)
            {
                MessageCase messageCase = new MessageCase();
                messageCase.ShowSingleBtn(ExlDataMgr.GetText(185),null);
                return;
            }
            GameSendMsg.C2SAllianceOperate((int)EConstants.OPT_TYPE_DIMISSION, RoleId, string.Empty, string.Empty);
        }
    }

    /// <summary>
    /// Type must already be set, because the rank checks below branch on it. Every Init method
    /// assigns it first.
    /// </summary>
    void MemberInfo(PBAllianceMember member, int MyRank, int limState)
    {
        RoleId = member.role_id;
        Name.text = member.role_name;
        string headIcon = "Textures/HeadIcons/" + member.role_avatar;
        RoleIcon.mainTexture = GameAssetCache.LoadTexture(headIcon);
        AllianceUI.SelectRankIcon(RoleRank, member.rank);
        // A limit of 0 disables the button whatever the ranks are. Nothing here turns a disabled
        // button back on.
        if (limState == 0)
        {
            ChangeBtn.isEnabled = false;
        }
        else
        {
            if (Type == (int)ManageMemberType.Expel)
            {
                // Expel and downgrade need the player at least one rank above the member. MyRank 4
                // against rank 3 gives a gap of 1 and keeps the button; equal ranks give 0 and
                // disable it.
                if ((MyRank - member.rank) < 1)
                {
                    ChangeBtn.isEnabled = false;
                }
            }
            else if (Type == (int)ManageMemberType.Promote)
            {
                // Promote needs a gap of at least 2. MyRank 4 against rank 3 gives 1 and disables
                // the button; against rank 2 it gives 2 and keeps it. Change-leader rows get no
                // rank check here.
                if ((MyRank - member.rank) < 2)
                {
                    ChangeBtn.isEnabled = false;
                }
            }
            else if (Type == (int)ManageMemberType.Downgrade)
            {
                if ((MyRank - member.rank) < 1)
                {
                    ChangeBtn.isEnabled = false;
                }
            }
        }
    }

    public void InitUpRank(PBAllianceMember member, int MyRank)
    {
        Type = (int)ManageMemberType.Promote;
        BtnLab.text = ExlDataMgr.GetText(102);

        int limState = ExlField_AllianceLimit.GetAllianceLimitRank((int)ExlAllianceOperType.AO_UP_RANK, MyRank);

        MemberInfo(member, MyRank, limState);

        // Checked after MemberInfo: a member at FELLOW rank or above cannot be promoted.
        if (member.rank >= (int)AllianceRank.FELLOW)
        {
            ChangeBtn.isEnabled = false;
        }
    }

    public void InitDownRank(PBAllianceMember member, int MyRank)
    {
        Type = (int)ManageMemberType.Downgrade;
        BtnLab.text = ExlDataMgr.GetText(103);

        int limState = ExlField_AllianceLimit.GetAllianceLimitRank((int)ExlAllianceOperType.AO_DOWN_RANK, MyRank);

        MemberInfo(member, MyRank, limState);

        // A member at MEMBER rank or below cannot be downgraded.
        if (member.rank <= (int)AllianceRank.MEMBER)
        {
            ChangeBtn.isEnabled = false;
        }
    }

    public void InitDeleteRole(PBAllianceMember member, int MyRank)
    {
        Type = (int)ManageMemberType.Expel;
        BtnLab.text = ExlDataMgr.GetText(104);

        // Expel and leader transfer rely only on the limit and on MemberInfo's checks.
        int limState = ExlField_AllianceLimit.GetAllianceLimitRank((int)ExlAllianceOperType.AO_KICK, MyRank);

        MemberInfo(member, MyRank, limState);
    }

    public void InitTransterLeader(PBAllianceMember member, int MyRank)
    {
        Type = (int)ManageMemberType.ChangeLeader;
        BtnLab.text = ExlDataMgr.GetText(105);

        int limState = ExlField_AllianceLimit.GetAllianceLimitRank((int)ExlAllianceOperType.AO_DIMISSION, MyRank);

        MemberInfo(member, MyRank, limState);
    }
}
