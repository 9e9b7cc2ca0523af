/*
 * Manages the alliance blacklist panel, with one tab for blocked players and one for blocked
 * alliances. Selecting a tab, or enabling the panel, sends a request and opens a loading overlay;
 * the matching server reply closes it and rebuilds that tab's rows, marking each row blocked or
 * not against the last blocked list received. Search buttons request players or alliances by name,
 * and results drawn from Game.AlliancesMgr lists get the same marking. Block replies disable a
 * row's button, while unblock replies drop the entry from the cached list and redraw. The static
 * ShowPlayerBlack flag picks which list a blocked-player reply draws.
 */
using System;
using System.Collections.Generic;

using net_pb;

using UnityEngine;

public class AllianceBlackManage : MonoBehaviour
{
    //角色输入框
    public UIInput PlayerInput;

    //工会输入框
    public UIInput AllianceInput;

    //角色父物体
    public GameObject BlackPlayerParents;
    //工会父物体
    public GameObject BlackAllianceParents;

    //角色按钮
    public GameObject BlackPlayerBtn;
    public UILabel BlackPlayerBtnLab;

    //工会按钮
    public GameObject BlackAllianceBtn;
    public UILabel BlackAllianceBtnLab;




    /// <summary>
    /// Last blocked-player list from the server, null until the first reply; rows are marked
    /// blocked by role_id against it, and unblock replies remove entries from it.
    /// </summary>
    List<PBPlayerInfo> BlocPlayerkList;
    /// <summary>
    /// Row components of the player tab as last drawn; block replies search it by RoleId.
    /// </summary>
    List<AllianceManageInvitesList> BlockList;

    /// <summary>
    /// Last blocked-alliance list; starts empty so alliance rows can be marked before any reply
    /// arrives.
    /// </summary>
    List<PBAlliance> S2CBlockAllianceList = new List<PBAlliance>();
    /// <summary>
    /// Row components of the alliance tab as last drawn; block replies search it by Id.
    /// </summary>
    List<AllianceJoinList> BlockAllianceList;

    /// <summary>
    /// Search text shorter than 3 characters shows a message instead of sending a request; empty
    /// text does nothing.
    /// </summary>
    static readonly int MinInputNum = 3;

    /// <summary>
    /// Static, so its value is shared by every instance and kept between openings of the panel;
    /// this class only ever sets it to true.
    /// </summary>
    public static bool ShowPlayerBlack = true;

    void Awake()
    {

        gameObject.GetComponentInChildren<CommonUITitleSmall>().Init(ExlDataMgr.GetText(24), 0, false);
    }



    void OnEnable()
    {
        // Handlers exist only while the panel is enabled; OnDisable removes the same five.
        Singleton<Game>.Instance.AllicesList += GetS2CAllicesList;  
        Singleton<Game>.Instance.GetPlayerInfo += InitABlackPlayer;

        Singleton<Game>.Instance.AllianceOptResp += S2CBlockPlayerSuccess;

        Singleton<Game>.Instance.AllianceBlockPlayerResp += S2CAllianceBlockPlayerList;
        Singleton<Game>.Instance.AllianceBlockListResp += S2CAllianceBlockList;

        // Enabling the panel always starts on the blocked-player tab and requests its list.
        ClickBlackPlayer();
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.AllicesList -= GetS2CAllicesList;       
        Singleton<Game>.Instance.GetPlayerInfo -= InitABlackPlayer;

        Singleton<Game>.Instance.AllianceOptResp -= S2CBlockPlayerSuccess;

        Singleton<Game>.Instance.AllianceBlockPlayerResp -= S2CAllianceBlockPlayerList;
        Singleton<Game>.Instance.AllianceBlockListResp -= S2CAllianceBlockList;
    }

    void Update()
    {

    }

    /// <summary>
    /// 点击查找角色
    /// </summary>
    void ClickFindPlayerBtn()
    {
        if (PlayerInput.value != String.Empty)
        {
            if (PlayerInput.value.Length < MinInputNum)
            {
                MessageCase tempTip = new MessageCase();
                tempTip.ShowSingleBtn(ExlDataMgr.GetText(1143), null);
                return;
            }

            // The overlay opened here is closed by the reply handlers, each of which calls
            // LittleLoading.Close first.
            LittleLoading.Open(10f);
            GameSendMsg.GetPlayerListInfo(PlayerInput.value);
        }
    }

    void ClickFindAllianceBtn()
    {
        if (AllianceInput.value != String.Empty)
        {
            if (AllianceInput.value.Length < MinInputNum)
            {
                MessageCase tempTip = new MessageCase();
                tempTip.ShowSingleBtn(ExlDataMgr.GetText(1143), null);
                return;
            }
            LittleLoading.Open(10f);
            GameSendMsg.C2SAllianceCancel(AllianceInput.value);
        }
    }


    void ClickBlackPlayer()
    {
        // The selected tab's button gets state 0 and the other gets 1.
        Singleton<Game>.Instance.ChangeRaidoBtnState(0, BlackPlayerBtn, BlackPlayerBtnLab);
        Singleton<Game>.Instance.ChangeRaidoBtnState(1, BlackAllianceBtn, BlackAllianceBtnLab);
        LittleLoading.Open(10f);
        GameSendMsg.AllianceBlockedPlayerList();
        ShowPlayerBlack = true;
    }

    void ClickBlackAlliance()
    {
        Singleton<Game>.Instance.ChangeRaidoBtnState(1, BlackPlayerBtn, BlackPlayerBtnLab);
        Singleton<Game>.Instance.ChangeRaidoBtnState(0, BlackAllianceBtn, BlackAllianceBtnLab);
        LittleLoading.Open(10f);
        GameSendMsg.AllianceBlockedList();
    }


    /// <summary>
    /// 工会
    /// </summary>
    /// <param name="ays"></param>
    void UnBlockAllianceState(S2CAllianceOperate ays)
    {
        // Removes the matching entry and redraws through S2CAllianceBlockList; the break right
        // after the removal leaves the foreach before its enumerator moves on over the changed
        // list.
        foreach (PBAlliance pb in S2CBlockAllianceList)
        {
            if (pb.id == ays.be_opt_role_id)
            {
                S2CBlockAllianceList.Remove(pb);
                S2CAllianceBlockList(S2CBlockAllianceList);
                break;
            }
        }
    }


    /// <summary>
    /// Disables the join button on the matching alliance row; the cached list is not changed.
    /// </summary>
    void BlockAllianceState(S2CAllianceOperate ays)
    {
        foreach (AllianceJoinList pb in BlockAllianceList)
        {
            if (pb.Id == ays.be_opt_role_id)
            {
                pb.JoinBtn.isEnabled = false;
                break;
            }
        }
    }


    /// <summary>
    /// Disables the accept button on the matching player row; the cached list is not changed.
    /// </summary>
    void BlockPlayerState(S2CAllianceOperate ays)
    {
        foreach (AllianceManageInvitesList pb in BlockList)
        {
            if (pb.RoleId == ays.be_opt_role_id)
            {
                pb.OkBtn.isEnabled = false;
                break;
            }
        }
    }

    /// <summary>
    /// Removes the matching entry and redraws through S2CAllianceBlockPlayerList, with the same
    /// early break as UnBlockAllianceState.
    /// </summary>
    void UnBlockPlayerState(S2CAllianceOperate ays)
    {
        foreach (PBPlayerInfo pb in BlocPlayerkList)
        {
            if (pb.role_id == ays.be_opt_role_id)
            {
                BlocPlayerkList.Remove(pb);
                S2CAllianceBlockPlayerList(BlocPlayerkList);
                break;
            }
        }
    }

    void S2CBlockPlayerSuccess(S2CAllianceOperate ays)
    {
        LittleLoading.Close();
        // Only operation type 11 is handled. extend "0" routes to the player handlers and any
        // other value to the alliance ones; extend1 "0" goes to the Block methods, which disable a
        // row's button, and any other value to the UnBlock methods, which drop the entry and
        // redraw.
        if (ays.opt_type == 11)
        {

            if (ays.extend == "0")
            {
                if (ays.extend1 == "0")
                {
                    BlockPlayerState(ays);
                }
                else
                {
                    UnBlockPlayerState(ays);
                }
            }
            else
            {
                if (ays.extend1 == "0")
                {
                    BlockAllianceState(ays);

                }
                else
                {
                    UnBlockAllianceState(ays);
                }

            }

        }
    }

    void ClearTransform(GameObject obj)
    {
        if (obj.transform.childCount > 0)
        {
            NGUITools.ClearChildren(obj.transform, false);
        }
    }


    //角色

    void S2CAllianceBlockPlayerList(List<PBPlayerInfo> BlockPlayerList)
    {
        LittleLoading.Close();
        // The new list is replaced at once by the reply's list, so later unblock removals change
        // the very list object the reply passed in.
        BlocPlayerkList = new List<PBPlayerInfo>();
        BlocPlayerkList = BlockPlayerList;
        if (ShowPlayerBlack)
        {
            // Since the cache was just set to this same list, every drawn row is marked blocked.
            CreatAllianceBlackPlayer(BlockPlayerList, 4);
        }
        else
        {
            CreatAllianceBlackPlayer(Game.AlliancesMgr.SendInvites, 3);
        }
    }

    void InitABlackPlayer()
    {
        LittleLoading.Close();
        CreatAllianceBlackPlayer(Game.AlliancesMgr.SendInvites, 3);
    }

    void CreatAllianceBlackPlayer(List<net_pb.PBPlayerInfo> AllianceBlockPlayerList, int Type)
    {
        // Old rows are destroyed and BlockList restarted, so it holds only the rows now shown.
        ClearTransform(BlackPlayerParents);
        BlockList = new List<AllianceManageInvitesList>();
        GameObject AllianceManageInvitesList = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Alliance/AllianceManageInvitesList", false, true, true, null);
        // Each row's drag is pointed at the scroll view on the container's parent, so dragging a
        // row scrolls the list.
        UIScrollView parentsScorll = BlackPlayerParents.transform.parent.gameObject.GetComponent<UIScrollView>();
        int index = 0;

        foreach (PBPlayerInfo pb in AllianceBlockPlayerList)
        {

            GameObject go = NGUITools.AddChild(BlackPlayerParents, AllianceManageInvitesList);

            UIDragScrollView scorll = go.GetComponent<UIDragScrollView>();
            scorll.scrollView = parentsScorll;

            AllianceManageInvitesList ams = go.GetComponent<AllianceManageInvitesList>();

            BlockList.Add(ams);

            bool isBlocked = false;
            foreach (PBPlayerInfo pbBlack in BlocPlayerkList)
            {
                if (pbBlack.role_id == pb.role_id)
                {
                    isBlocked = true;
                }
            }

            // Mode 4 for players found in BlocPlayerkList and 3 otherwise, so a search result that
            // is already blocked is drawn like a blocked entry.
            if (isBlocked)
            {
                ams.InitManageInvitesList(pb, 4, null);
            }
            else
            {
                ams.InitManageInvitesList(pb, 3, null);
            }

            index++;
        }
        BlackPlayerParents.GetComponent<UITable>().RepositionLate();
        parentsScorll.RepositionLate();
    }

    //工会

    void S2CAllianceBlockList(List<PBAlliance> AllianceBlockList)
    {
        LittleLoading.Close();
        S2CBlockAllianceList = new List<PBAlliance>();
        // As with players, the reply list becomes the cache, so a blocked-list reply draws every
        // alliance row as blocked.
        S2CBlockAllianceList = AllianceBlockList;
        CreatAllicesList(AllianceBlockList, 4);
    }

    void GetS2CAllicesList()
    {
        LittleLoading.Close();
        CreatAllicesList(Game.AlliancesMgr.AllianceList, 3);
    }

    void CreatAllicesList(List<PBAlliance> AllianceList, int Type)
    {
        ClearTransform(BlackAllianceParents);
        BlockAllianceList = new List<AllianceJoinList>();
        int index = 0;
        GameObject AllianceJoinList = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Alliance/AllianceJoinList", false, true, true, null);
        UIScrollView parentsScorll = BlackAllianceParents.transform.parent.gameObject.GetComponent<UIScrollView>();

        foreach (PBAlliance pb in AllianceList)
        {
            GameObject go = NGUITools.AddChild(BlackAllianceParents, AllianceJoinList);
            UIDragScrollView scorll = go.GetComponent<UIDragScrollView>();
            scorll.scrollView = parentsScorll;

            AllianceJoinList ams = go.GetComponent<AllianceJoinList>();

            BlockAllianceList.Add(ams);

            bool isBlocked = false;
            foreach (PBAlliance pbAl in S2CBlockAllianceList)
            {
                if (pbAl.role_id == pb.role_id)
                {
                    isBlocked = true;
                }
            }

            // Mode 4 for alliances whose role_id appears in the cached blocked list, 3 otherwise.
            if (isBlocked)
            {
                ams.InitAllianceRecommend(pb, 4, 0);
            }
            else
            {
                ams.InitAllianceRecommend(pb, 3, 0);
            }

            index++;
        }
        BlackAllianceParents.GetComponent<UITable>().RepositionLate();
        parentsScorll.RepositionLate();
    }

}
