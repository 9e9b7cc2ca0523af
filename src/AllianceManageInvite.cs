/*
 * Lets the player search for other players to invite and shows the invites already sent. On enable
 * it subscribes to player-search replies and operation replies, then requests the sent list.
 * Search results (Game.AlliancesMgr.SendInvites) and sent invites (SentInvites) each have their
 * own parent and their own row pool, both filled from one prefab. Hiding every child of a parent
 * frees its rows for reuse. SendInvitesList tracks the search rows now shown so an invite reply
 * can find the row to grey out, and rows call back FreshSentInvitesBtn after each click.
 */
using net_pb;
using System.Collections.Generic;
using UnityEngine;

/// <summary> .cs .
/// 管理邀请 . 
/// </summary>
public class AllianceManageInvite : ComponentBase
{
    public UILabel TipLab;
    public UIInput SendInvitesInput;
    public GameObject SendInvitesParents;
    public GameObject SentInvitesParents;
    public GameObject SendInvitesBtn;
    public UILabel SendInvitesBtnLab;
    public GameObject SentInvitesBtn;
    public UILabel SentInvitesBtnLab;
    public UILabel SearchBtnLabel;


    private GameObject InvitesListPrefab;

    //已发送
    List<AllianceManageInvitesList> totalSentList = new List<AllianceManageInvitesList>();
    /// <summary>
    /// Holds only the search rows now shown and is rebuilt in each InitASendInvite call.
    /// SendInviteState looks rows up here.
    /// </summary>
    List<AllianceManageInvitesList> SendInvitesList = new List<AllianceManageInvitesList>();
    //请求列表
    List<AllianceManageInvitesList> totalSendList = new List<AllianceManageInvitesList>();

    /// <summary>
    /// Compared with RaiodBtnState values. FreshSentInvitesBtn asks for the sent list again only
    /// when this equals AfterClick.
    /// </summary>
    int state = 0;

    void Awake()
    {
        InvitesListPrefab = GameAssetCache.LoadPrefab("Prefabs/Alliance/AllianceManageInvitesList", false, true) as GameObject;
        if (SearchBtnLabel != null)
        {
            SearchBtnLabel.text = ExlDataMgr.GetText(195);
        }
    }

    void OnEnable()
    {
        Game.Instance.GetPlayerInfo += new Game.OnGetPlayerInfo(InitASendInvite);
        Game.Instance.AllianceOptResp += new Game.OnAllianceOptResp(S2CSendInvite);
        GameSendMsg.AllianceGetSentInvitedList();
    }

    void Start()
    {

    }

    void OnDisable()
    {
        Game.Instance.GetPlayerInfo -= new Game.OnGetPlayerInfo(InitASendInvite);
        Game.Instance.AllianceOptResp -= new Game.OnAllianceOptResp(S2CSendInvite);
    }

    void S2CSendInvite(S2CAllianceOperate ays)
    {
        LittleLoading.Close();
        //invite
        if (ays.opt_type == (int)EConstants.OPT_TYPE_INVITE && ays.extend == "0")
        {
            SendInviteState(ays);
        }
    }

    void SendInviteState(S2CAllianceOperate ays)
    {
        foreach (AllianceManageInvitesList l in SendInvitesList)
        {
            // Matches on RoleId, which was taken from the player info when the row was set up.
            // Only the first matching row is changed.
            if (l.RoleId == ays.be_opt_role_id)
            {
                l.OkBtn.isEnabled = false;
                break;
            }
        }
    }

    void SentInviteState(S2CAllianceOperate ays)
    {
        foreach (PBPlayerInfo info in Game.AlliancesMgr.SentInvites)
        {
            if (info.role_id == ays.be_opt_role_id)
            {
                // The loop breaks right after Remove, so it never steps on through the changed
                // collection.
                Game.AlliancesMgr.SentInvites.Remove(info);
                InitASentInvite();
                break;
            }
        }
    }

    void InitASentInvite()
    {
        LittleLoading.Close();

        TipLab.gameObject.SetActive(false);
        // With no sent invites, the old rows are cleared and the tip shows.
        if (Game.AlliancesMgr.SentInvites.Count == 0)
        {
            ClearChild(SentInvitesParents);
            TipLab.gameObject.SetActive(true);
            // The tip text is formatted with the current search input.
            TipLab.text = string.Format( ExlDataMgr.GetText(3802), SendInvitesInput.value);
            return;
        }
        ClearChild(SentInvitesParents);
        foreach (PBPlayerInfo info in Game.AlliancesMgr.SentInvites)
        {
            //装备控件
            AllianceManageInvitesList alv = GetFreeSentList();


            // Passing this makes the row call FreshSentInvitesBtn after its button is clicked.
            alv.InitManageInvitesList(info, (int)ManageInviteListType.SearchSentInvite, this);

        }

        SentInvitesParents.GetComponent<UITable>().Reposition();
    }

    private AllianceManageInvitesList GetFreeSentList()
    {
        foreach (AllianceManageInvitesList l in totalSentList)
        {
            if (l != null && !l.gameObject.activeSelf)
            {
                l.gameObject.SetActive(true);

                return l;
            }
        }
        GameObject childitem = NGUITools.AddChild(SentInvitesParents, InvitesListPrefab);

        AllianceManageInvitesList stl = childitem.GetComponent<AllianceManageInvitesList>();

        totalSentList.Add(stl);

        return stl;
    }

    void InitASendInvite()
    {
        LittleLoading.Close();

        TipLab.gameObject.SetActive(false);
        // An empty result still falls through to clear the old rows.
        if (Game.AlliancesMgr.SendInvites.Count == 0)
        {
            TipLab.gameObject.SetActive(true);
            TipLab.text = string.Format(ExlDataMgr.GetText(3802), SendInvitesInput.value);

        }
        ClearChild(SendInvitesParents);
        // Cleared along with the hide, so it lists exactly the rows filled below.
        SendInvitesList.Clear();

        foreach (PBPlayerInfo info in Game.AlliancesMgr.SendInvites)
        {
            //装备控件
            AllianceManageInvitesList alv = GetFreeSendList();
            SendInvitesList.Add(alv);
            alv.InitManageInvitesList(info, (int)ManageInviteListType.SearchAPlayer, this);
            // A player who already has an alliance, shown by an id above zero or a non-empty tag,
            // gets a disabled OK button.
            if (info.alliance_id > 0 || (info.alliance_tag != string.Empty && info.alliance_tag != null))
            {
                alv.OkBtn.isEnabled = false;
            }
            // OK is also disabled when the player is already in SentInvites.
            SendInvitesBtnState(alv);
        }

        SendInvitesParents.GetComponent<UITable>().Reposition();
    }

    /// <summary>
    /// Follows the same reuse rule as GetFreeSentList, but for the search pool. New rows go under
    /// SendInvitesParents.
    /// </summary>
    private AllianceManageInvitesList GetFreeSendList()
    {
        foreach (AllianceManageInvitesList l in totalSendList)
        {
            if (l != null && !l.gameObject.activeSelf)
            {
                l.gameObject.SetActive(true);

                return l;
            }
        }
        GameObject childitem = NGUITools.AddChild(SendInvitesParents, InvitesListPrefab);

        AllianceManageInvitesList stl = childitem.GetComponent<AllianceManageInvitesList>();

        totalSendList.Add(stl);

        return stl;
    }

    void ClearChild(GameObject obj)
    {
        if (obj.transform.childCount > 0)
        {
            for (int i = 0; i < obj.transform.childCount; i++)
            {
                obj.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }

    void SendInvitesBtnState(AllianceManageInvitesList invitesList)
    {
        foreach (PBPlayerInfo info in Game.AlliancesMgr.SentInvites)
        {
            if (info.role_id == invitesList.RoleId)
            {
                invitesList.OkBtn.isEnabled = false;
                break;
            }
        }
    }

    void ClickSendInvitesBtn()
    {
        // The send tab gets index 0 and the sent tab index 1 in ChangeRaidoBtnState.
        Game.Instance.ChangeRaidoBtnState(0, SendInvitesBtn, SendInvitesBtnLab);
        Game.Instance.ChangeRaidoBtnState(1, SentInvitesBtn, SentInvitesBtnLab);
        state = (int)RaiodBtnState.BeforeClick;
        ClearChild(SendInvitesParents);
        // The input is emptied before the tip is formatted, so the tip shows with an empty search
        // term.
        SendInvitesInput.value = string.Empty;

        TipLab.gameObject.SetActive(true);
        TipLab.text = string.Format(ExlDataMgr.GetText(3802), SendInvitesInput.value);
    }

    void ClickSentInvitesBtn()
    {
    }

    public void FreshSentInvitesBtn()
    {
        if (state == (int)RaiodBtnState.AfterClick)
        {
            LittleLoading.Open(10f);
            GameSendMsg.AllianceGetSentInvitedList();
        }
    }

    void ClickCancelPlayerBtn()
    {
        // Empty input sends nothing. Input of 1 or 2 characters, such as "ab", pushes a message
        // and sends nothing. Input of 3 or more, such as "abc", opens the indicator and requests
        // matching players; the reply comes through GetPlayerInfo into InitASendInvite.
        if (SendInvitesInput.value != string.Empty)
        {
            if(SendInvitesInput.value.Length < 3)
            {
                Singleton<MessageTotalMgr>.Instance.PushMessage(-120003);
                return;
            }
            LittleLoading.Open(10f);
            GameSendMsg.GetPlayerListInfo(SendInvitesInput.value);
        }
    }

    public void OnClickChangeRecruitment()
    {
        LittleLoading.Open(10f);
        // Sends the same recruit status change as the applicants panel does.
        GameSendMsg.C2SAllianceOperate((int)EConstants.OPT_TYPE_RECRUIT_STATUS_CHANGE, 0L, string.Empty, string.Empty, null, string.Empty);
    }
}
