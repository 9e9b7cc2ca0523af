/*
 * Lists every alliance member except the player for one management action: expel, downgrade,
 * promote or change leader. The opener must call InitAllianceManageMember with that action. That
 * call records the player's own rank, sorts the shared member list and makes one row per other
 * member; OptManageType then passes the member and rank to the row's matching Init method. While
 * enabled, a member change destroys and rebuilds all rows, a rank change runs OptManageType again
 * on the affected rows, and a leader change closes the panel.
 */
using net_pb;
using System.Collections.Generic;
using UnityEngine;

public class AllianceManageMember : ComponentBase
{
    /// <summary>
    /// The player's own rank, filled by InitMyRank. Each row compares it with the member's rank.
    /// </summary>
    public int MyRank;
    public GameObject ManageParents;
    public UILabel LabelNoMember;

    /// <summary>
    /// Kept so that rebuilds driven by events reuse the action the panel was opened with.
    /// </summary>
    private int ManageType;
    List<AllianceManageMemberList> ManageMemberLis = new List<AllianceManageMemberList>();

    void Awake()
    {
        this.gameObject.GetComponentInChildren<CommonUITitleSmall>().Init(ExlDataMgr.GetText(161), 0, false);
    }

    void Start()
    {

    }

    void OnEnable()
    {
        Game.Instance.AllianceChangeMember += new Game.OnAllianceChangeMember(AllianceChangeMemberRefresh);
        Game.Instance.AllianceChangeLeaderSuccess += new Game.OnAllianceChangeLeaderSuccess(ChangeLeaderSuccess);
        Game.Instance.AllianceChangeRank += new Game.OnAllianceChangeRank(AllianceChangeRankSuccess);
    }

    void OnDisable()
    {
        Game.Instance.AllianceChangeMember -= new Game.OnAllianceChangeMember(AllianceChangeMemberRefresh);
        Game.Instance.AllianceChangeLeaderSuccess -= new Game.OnAllianceChangeLeaderSuccess(ChangeLeaderSuccess);
        Game.Instance.AllianceChangeRank -= new Game.OnAllianceChangeRank(AllianceChangeRankSuccess);
    }
    
    void Update()
    {
    }

    void AllianceChangeRankSuccess(List<S2CAllianceRankChange> changeRank)
    {
        LittleLoading.Close();
        foreach (S2CAllianceRankChange ac in changeRank)
        {
            // Each reported role id is updated on its own. Ids with no row, such as the player's
            // own, are skipped in AllianceInfoMemberUpdate.
            AllianceInfoMemberUpdate(ac.role_id);
        }
    }

    void AllianceInfoMemberUpdate(long roleId)
    {
        PBAllianceMember member = null;
        AllianceManageMemberList list = null;

        foreach (PBAllianceMember p in Game.AlliancesMgr.AllianceInfo.members)
        {
            if (p.role_id == roleId)
            {
                member = p;
                break;
            }
        }
        foreach (AllianceManageMemberList ml in ManageMemberLis)
        {
            if (ml.RoleId == roleId)
            {
                list = ml;
                break;
            }
        }

        // Nothing happens unless the member is still in the alliance and has a row. MyRank is not
        // worked out again here.
        if (member != null && list != null)
        {
            OptManageType(list, member);
        }
    }

    void AllianceChangeMemberRefresh()
    {
        LittleLoading.Close();
        if(ManageParents.transform.childCount > 0)
        {
            // Unlike the invite lists, these rows are not pooled; the rebuild makes new ones.
            NGUITools.ClearChildren(ManageParents.transform, false);
        }
        InitAllianceManageMember(ManageType);
    }

    void ChangeLeaderSuccess()
    {
        LittleLoading.Close();
        // Closes the topmost panel with no close effect.
        WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.NO_CLOSE_EFFECT);
    }

    void InitMyRank()
    {
        // If the player's id is not found, MyRank keeps its earlier value.
        foreach (PBAllianceMember p in Game.AlliancesMgr.AllianceInfo.members)
        {
            if (p.role_id == Singleton<Game>.Instance.ClientRoleInfo.role_id)
            {
                MyRank = p.rank;
                break;
            }
        }
    }

    public void InitAllianceManageMember(int type)
    {
        ManageType = type;
        InitMyRank();
        //成员等级排序
        Game.AlliancesMgr.MemberRankSort();

        // A new list replaces the old one, so rank updates find only rows built in this call.
        ManageMemberLis = new List<AllianceManageMemberList>();
        GameObject MemberList = GameAssetCache.LoadPrefab("Prefabs/Alliance/AllianceManageMemberList", false, true) as GameObject;
        int i = 0;
        //成员
        foreach (PBAllianceMember p in Game.AlliancesMgr.AllianceInfo.members)
        {
            if (p.role_id != Singleton<Game>.Instance.ClientRoleInfo.role_id)//我自己先排除掉）
            {
                GameObject Member = NGUITools.AddChild(ManageParents, MemberList);
                UIDragScrollView td = Member.GetComponent<UIDragScrollView>();
                // Rows scroll with the UIScrollView on ManageParents' parent, which must be there.
                td.scrollView = ManageParents.transform.parent.gameObject.GetComponent< UIScrollView>();

                AllianceManageMemberList aml = Member.GetComponent<AllianceManageMemberList>();
                ManageMemberLis.Add(aml);
                OptManageType(aml, p);
                i++;
            }
        }
        ManageParents.GetComponent<UITable>().Reposition();

        if (LabelNoMember != null)
        {
            LabelNoMember.text = ExlDataMgr.GetText(196);
        }

        // The no-member label shows when no row was added, for example when the player is the only
        // member.
        if (ManageParents.transform.childCount > 0)
        {
            LabelNoMember.gameObject.SetActive(false);
        }
        else
        {
            LabelNoMember.gameObject.SetActive(true);
        }
    }

    void OptManageType(AllianceManageMemberList list, PBAllianceMember member)
    {
        // Any other ManageType leaves the row as it was made.
        if (ManageType == (int)ManageMemberType.Expel)
        {
            list.InitDeleteRole(member, MyRank);
        }
        else if (ManageType == (int)ManageMemberType.Downgrade)
        {
            list.InitDownRank(member, MyRank);
        }
        else if (ManageType == (int)ManageMemberType.Promote)
        {
            list.InitUpRank(member, MyRank);
        }
        else if (ManageType == (int)ManageMemberType.ChangeLeader)
        {
            list.InitTransterLeader(member, MyRank);
        }
    }
}
