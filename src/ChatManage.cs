/*
 * Friend list panel built from Game.FriendMgr.FriendList. Each friend gets a ChatContact row under
 * ContactsParent, tracked in FriendList, and the header shows the online and total counts plus the
 * player's rank by power among friends. InitChatManage builds the list from scratch, and RankAgin
 * reconciles existing rows with the current list on each re-enable. While the panel is enabled,
 * handlers for online changes, deletions, additions, renames and power changes patch rows in
 * place. online, AllFriend and rankNum are shared counters that each handler adjusts step by step
 * from its own event.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;
using System.Collections.Generic;
using net_pb;

public class ChatManage : ComponentBase {

    public GameObject ContactsParent;
    public GameObject Message;
    public UITable table;
    public UILabel MessageLable;
    public UISprite image;
    public UILabel Onlinelable;
    public UILabel Rank;
    public UIScrollView scrollview;
    GameObject ChatContactPrefab;
    List<GameObject> FriendList = new List<GameObject>();
    GameObject chatroom;
    int online = 0;
    int AllFriend = 0;
    /// <summary>
    /// One plus the number of friends whose power exceeds the player's total power; e.g. friends at
    /// 500, 1200 and 900 against 1000 give rank 2.
    /// </summary>
    int rankNum = 0;
    int MessageCount;
    /// <summary>
    /// Set in Start; RankAgin does nothing until then, so the first OnEnable, which Unity runs
    /// before Start, skips the rebuild.
    /// </summary>
    bool StartInit;

    void Awake()
    {
        ChatContactPrefab = GameAssetCache.LoadPrefab("Prefabs/Chat/ChatContact", false, true) as GameObject;
        Game.FriendMgr.changAnllianceName();
    }

	void Start () {
        StartInit = true;
	}
	
    void OnEnable()
    {
        Singleton<Game>.Instance.OnlineUpdate += Online;
        Singleton<Game>.Instance.FriendDelete += DeleteFriend;
        Singleton<Game>.Instance.FriendUpdate += FriendUpdate;
        Singleton<Game>.Instance.FriendChangeNameNotice += ChangeName;
        Singleton<Game>.Instance.FriendChangePowerNotice += ChangePower;
        Singleton<Game>.Instance.FriendBeiyaoqingUpdate += ShowMessage;
        // Refreshes the invite badge and, on a re-enable, reconciles the rows with friend changes
        // whose events arrived while the handlers were unsubscribed.
        ShowMessage();
        RankAgin();
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.OnlineUpdate -= Online;
        Singleton<Game>.Instance.FriendDelete -= DeleteFriend;
        Singleton<Game>.Instance.FriendUpdate -= FriendUpdate;
        Singleton<Game>.Instance.FriendChangeNameNotice -= ChangeName;
        Singleton<Game>.Instance.FriendChangePowerNotice -= ChangePower;
        Singleton<Game>.Instance.FriendBeiyaoqingUpdate -= ShowMessage;
    }

	void Update () {
        
	}

    /// <summary>
    /// cr is optional: null keeps the chatroom stored earlier, which every row receives. Each row
    /// gets its friend's index in FriendMgr.FriendList as Paixu, so the order of that list decides
    /// both the rank shown and the object name.
    /// </summary>
    public void InitChatManage(GameObject cr = null)
    {
        FriendList.Clear();
        online = 0;
        AllFriend = 0;
        if (cr != null)
        {
           chatroom = cr;
        }
        if (ContactsParent != null)
        {
            rankNum = 1;
            foreach (S2CFriendInfo info in Game.FriendMgr.FriendList)
            {
                if (info.power > Singleton<Game>.Instance.GetTotalPower())
                {
                    rankNum++;
                }
                GameObject ListItem = NGUITools.AddChild(ContactsParent, ChatContactPrefab);
                UIDragScrollView ddsV = ListItem.GetComponent<UIDragScrollView>();
                ddsV.scrollView = scrollview;
                FriendList.Add(ListItem);
                if (info.online)
                {
                    online++;
                }
                AllFriend++;
                ChatContact friendinfo = ListItem.GetComponent<ChatContact>();
                friendinfo.Init(chatroom, info, Game.FriendMgr.FriendList.IndexOf(info));
            }
            // Both figures are shown minus one; e.g. 4 online out of 6 entries shows "(3/5)".
            Onlinelable.text = "(" + (online - 1) + "/" + (AllFriend - 1) + ")";
            Rank.text = rankNum.ToString();
        }
        ContactsParent.GetComponent<UIGrid>().Reposition();
    }

    void RankAgin()
    {
        if (StartInit)
        {
            online = 0;
            rankNum = 1;
            AllFriend = Game.FriendMgr.FriendList.Count;
            // Maps role id to existing row so rows can be reused; two rows with the same id would
            // make Add throw.
            Dictionary<long, GameObject> GameList = new Dictionary<long, GameObject>();
            GameList.Clear();
            foreach (GameObject item in FriendList)
            {
                ChatContact info = item.GetComponent<ChatContact>();
                GameList.Add(info.id, item);
            }

            // Set of role ids now in the friend list, keeping the first entry of any duplicated
            // id; rows whose id is missing from it are removed below.
            Dictionary<long, S2CFriendInfo> FriendInfolist = new Dictionary<long, S2CFriendInfo>();
            FriendInfolist.Clear();
            foreach (S2CFriendInfo info in Game.FriendMgr.FriendList)
            {
                if (FriendInfolist.ContainsKey(info.role_id))
                {
                    continue;
                }
                else
                {
                    FriendInfolist.Add(info.role_id, info);
                }
                
            }

            // Counters are recounted from scratch while existing rows are re-initialised in place
            // and new friends get new rows.
            foreach (S2CFriendInfo info in Game.FriendMgr.FriendList)
            {
                if (info.power > Singleton<Game>.Instance.GetTotalPower())
                {
                    rankNum++;
                }

                if (info.online)
                {
                    online++;
                }

                if (GameList.ContainsKey(info.role_id))
                {
                    GameList[info.role_id].GetComponent<ChatContact>().Init(chatroom, info, Game.FriendMgr.FriendList.IndexOf(info));
                }
                else
                {
                    GameObject ListItem = NGUITools.AddChild(ContactsParent, ChatContactPrefab);
                    UIDragScrollView ddsV = ListItem.GetComponent<UIDragScrollView>();
                    ddsV.scrollView = scrollview;
                    FriendList.Add(ListItem);
                    ChatContact friendinfo = ListItem.GetComponent<ChatContact>();
                    friendinfo.Init(chatroom, info, Game.FriendMgr.FriendList.IndexOf(info));
                }
            }
            Onlinelable.text = "(" + (online - 1) + "/" + (AllFriend - 1) + ")";
            Rank.text = rankNum.ToString();
            ContactsParent.GetComponent<UIGrid>().Reposition();

            // Each pass removes at most one row whose friend is gone, breaking out because
            // removing from FriendList inside its own foreach would invalidate the enumerator;
            // running Count passes is enough to clear every stale row.
            for (int i = FriendList.Count - 1; i >= 0; i--)
            {
                foreach (GameObject item in FriendList)
                {
                    ChatContact info = item.GetComponent<ChatContact>();
                    if (FriendInfolist.ContainsKey(info.id))
                    {
                        continue;
                    }
                    else
                    {
                        Destroy(item);
                        FriendList.Remove(item);
                        break;
                    }

                }
            }
            ContactsParent.GetComponent<UIGrid>().repositionNow = true;
            table.RepositionLate();
        }
    }

    /// <summary>
    /// Reads the new online flag from FriendMgr.FriendList, so the manager must be updated before
    /// the event fires; each match moves online by one and restyles the row.
    /// </summary>
    void Online(long id)
    {
        foreach (S2CFriendInfo info in Game.FriendMgr.FriendList)
        {
            foreach (GameObject item in FriendList)
            {
                ChatContact contactinfo = item.GetComponent<ChatContact>();
                if (contactinfo.id == id && info.role_id == id)
                {
                    if (info.online)
                    {
                        online++;
                    }
                    else
                    {
                        online--;
                    }
                    Onlinelable.text = "(" + (online - 1) + "/" + (AllFriend - 1) + ")";
                    contactinfo.ShowOnline(info, Game.FriendMgr.FriendList.IndexOf(info));
                }
            }
        }
    }

    void DeleteFriend(long id)
    {
        AllFriend--;
        foreach (GameObject item in FriendList)
        {
            ChatContact contactinfo = item.GetComponent<ChatContact>();
            if (contactinfo.id == id)
            {
                // Whether online drops is decided by the sprite the row currently shows, not by
                // the friend data.
                if (item.GetComponent<ChatContact>().OnLine.spriteName == "LT-haoyouzaixian")
                {
                    online--;
                    Onlinelable.text = "(" + (online - 1) + "/" + (AllFriend - 1) + ")";
                }
                // Breaks right after Remove, so the foreach never continues over the changed list.
                Destroy(item);
                FriendList.Remove(item);
                break;
            }
        }

        // Rank is recounted against the remaining friends rather than decremented.
        rankNum = 1;
        foreach (S2CFriendInfo info in Game.FriendMgr.FriendList)
        {
            if (info.power > Singleton<Game>.Instance.GetTotalPower())
            {
                rankNum++;
            }

            foreach (GameObject item in FriendList)
            {
                ChatContact contactinfo = item.GetComponent<ChatContact>();
                contactinfo.PaiMing(Game.FriendMgr.FriendList.IndexOf(info));
            }
        }
        
        Rank.text = rankNum.ToString();
        ContactsParent.GetComponent<UIGrid>().repositionNow = true;
        table.RepositionLate();
    }

    void FriendUpdate(S2CFriendInfo info)
    { 
        GameObject ListItem = NGUITools.AddChild(ContactsParent, ChatContactPrefab);
        UIDragScrollView ddsV = ListItem.GetComponent<UIDragScrollView>();
        ddsV.scrollView = scrollview;
        FriendList.Add(ListItem);
        
        // Rank only rises here, one step for each stronger friend added.
        if (info.power > Singleton<Game>.Instance.GetTotalPower())
        {
            rankNum++;
            Rank.text = rankNum.ToString();
        }

        if (info.online)
        {
            online++;
        }
        AllFriend++;
        Onlinelable.text = "(" + (online - 1) + "/" + (AllFriend - 1) + ")";
        ChatContact friendinfo = ListItem.GetComponent<ChatContact>();
        friendinfo.Init(chatroom, info, Game.FriendMgr.FriendList.IndexOf(info));

        // Adding a friend can shift other friends' indices in FriendMgr.FriendList, so every row
        // is restyled with its current index, which renames it and updates its rank display.
        foreach (S2CFriendInfo contactinfo in Game.FriendMgr.FriendList)
        {
            foreach (GameObject item in FriendList)
            {
                ChatContact contact = item.GetComponent<ChatContact>();
                if (contactinfo.role_id == contact.id)
                {
                    contact.ShowOnline(contactinfo, Game.FriendMgr.FriendList.IndexOf(contactinfo));
                }
            }
        }
        ContactsParent.GetComponent<UIGrid>().Reposition();
        table.RepositionLate();
    }

    /// <summary>
    /// Writes info.value as the entire label text of the matching row; rows for other ids are
    /// untouched.
    /// </summary>
    void ChangeName(PBLongStringKeyValue info)
    {
        foreach (GameObject item in FriendList)
        {
            ChatContact contactinfo = item.GetComponent<ChatContact>();
            if (contactinfo.id == info.key)
            {
                contactinfo._name.text = info.value;
            }
        }
    }

    /// <summary>
    /// Instead of patching one row, reruns ShowOnline for every row from FriendMgr.FriendList,
    /// which rewrites power, colours, object name and rank, so the manager must already hold the
    /// new power.
    /// </summary>
    void ChangePower(PBLongIntKeyValue info)
    {
        foreach (GameObject item in FriendList)
        {
            ChatContact contactinfo = item.GetComponent<ChatContact>();

            foreach (net_pb.S2CFriendInfo friend in Game.FriendMgr.FriendList)
            {
                if (friend.role_id == contactinfo.id)
                {
                    contactinfo.ShowOnline(friend, Game.FriendMgr.FriendList.IndexOf(friend));
                }
            }
        }
        ContactsParent.GetComponent<UIGrid>().Reposition();
    }

    /// <summary>
    /// The badge count is the number of entries in FriendMgr.BeiyaoqingList; zero hides the badge.
    /// </summary>
    void ShowMessage()
    {
        MessageCount = Game.FriendMgr.BeiyaoqingList.Count;
        MessageLable.text = MessageCount.ToString();
        if (MessageCount <= 0)
            Message.SetActive(false);
        else
            Message.SetActive(true);
    }

    /// <summary>
    /// Toggles the sprite between AN-fenzu01 and AN-fenzu02 and repositions the grid either way.
    /// </summary>
    void ClickImage()
    {
        if (image.spriteName == "AN-fenzu01")
        {
            image.spriteName = "AN-fenzu02";
            ContactsParent.GetComponent<UIGrid>().Reposition();
        }
        else
        {
            image.spriteName = "AN-fenzu01";
            ContactsParent.GetComponent<UIGrid>().Reposition();
        }
    }

    void ClickInvite()
    {
        ComponentBase comp = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Chat/ChatInvites", 0);
        if (comp == null)
            return;
        ChatInvites campaign = (ChatInvites)comp;
        // The invites panel receives chatroom only when one has been stored.
        if (chatroom != null)
        {
            campaign.Init(chatroom);
        }
    }

    void ClickPendingInvites()
    { 
    
    }

    void ClickManageBlock()
    {
        // 屏蔽
        ComponentBase comp = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Chat/ChatBlockManage", 0);
        if (comp == null)
            return;
        ChatBlockManage campaign = (ChatBlockManage)comp;
        // Init must be called after opening so the block list is built from FriendMgr.BlockList.
        campaign.Init();
    }

    /// <summary>
    /// Repositions the grid and the table and resets clipping; when the content is too short to
    /// scroll vertically, the scroll view is repositioned as well.
    /// </summary>
    public void ResetTable()
    {
        ContactsParent.GetComponent<UIGrid>().Reposition();
        table.RepositionLate();
        scrollview.ResetClipping();
        if (!scrollview.shouldMoveVertically)
            scrollview.RepositionLate();
    }
}
