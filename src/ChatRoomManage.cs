/*
 * Member management panel for one chat room. After InitChatRoomManage stores the room, a member
 * list request is sent. ChatGetMember receives the reply through Game.ChatRoomGetMember while
 * enabled and rebuilds everything into owner, admin, user and banned groups with counts. The local
 * player's job from that list decides which action buttons show and is passed to every member
 * item. Click handlers switch titles, toggle group headers and open the edit-welcome or
 * ChatRoomDelete panels.
 */
using UnityEngine;

public class ChatRoomManage:ComponentBase
{
    public UIScrollView ScrollView;
    public GameObject Table1;
    public GameObject Table2;
    public GameObject Owner;
    public GameObject Admins;
    public GameObject Users;
    public GameObject Banned;

    public GameObject ButtonEdit;
    public GameObject ButtonDelete;
    public GameObject ButtoExit;

    public GameObject chattitle;
    public UILabel title;
    public UILabel OwnerCount;
    public UILabel AdminsCount;
    public UILabel UsersCount;
    public UILabel BannedCount;
    public UITable ButtonTable;
    public UISprite image1;
    public UISprite image2;
    public UISprite image3;
    public UISprite image4;

    private GameObject chatroom;

    private int OwersAmount;
    private int AdminsAmount;
    private int UsersAmount;
    private int BannedAmount;

    /// <summary>
    /// Count1..Count4 keep the previous reply's group sizes, so a group is expanded only when its
    /// size changes.
    /// </summary>
    private int Count1;
    private int Count2;
    private int Count3;
    private int Count4;
    private GameObject MemberPrefab;
    private long id;
    /// <summary>
    /// Local player's job from the latest member list; keeps its previous value if the player is
    /// not in the list.
    /// </summary>
    private int jobs;
    string chatroomnames;
    /// <summary>
    /// Lets the first ClickManage call leave the title unchanged.
    /// </summary>
    private bool fristIn;
    

    void Awake()
    {
        MemberPrefab = GameAssetCache.LoadPrefab("Prefabs/Chat/ChatMember", false, true, true, null) as GameObject;
        OwersAmount = 0;
        AdminsAmount = 0;
        UsersAmount = 0;
        BannedAmount = 0;
        fristIn = true;
    }

    void Start()
    {
        title.text = ExlDataMgr.GetText(StaticTextID.ST_CHATROOM_CHENGYUAN);
    }

    void OnEnable()
    {
        Singleton<Game>.Instance.ChatRoomGetMember += ChatGetMember;
    }

    void Update()
    {
       
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.ChatRoomGetMember -= ChatGetMember;
    }

    public void InitChatRoomManage(GameObject obj,long _id,string chatroomname)
    {
        chatroomnames = chatroomname;
        chatroom = obj;
        id = _id;
        if (chattitle != null)
        {
            chattitle.GetComponent<ChatTitle>().InitTitle(chatroom);
        }
    }

    /// <summary>
    /// Rebuilds from scratch on each reply: children are cleared, counts are reset to 0, and all
    /// three action buttons are hidden before the new list is read.
    /// </summary>
    void ChatGetMember(net_pb.S2CChatRoomMember info)
    {

        NGUITools.ClearChildren(Owner.transform, false);
        NGUITools.ClearChildren(Admins.transform, false);
        NGUITools.ClearChildren(Users.transform, false);
        NGUITools.ClearChildren(Banned.transform, false);
        OwersAmount = 0;
        AdminsAmount = 0;
        UsersAmount = 0;
        BannedAmount = 0;
        OwnerCount.text = "(" + OwersAmount + ")";
        AdminsCount.text = "(" + AdminsAmount + ")";
        UsersCount.text = "(" + UsersAmount + ")";
        BannedCount.text = "(" + BannedAmount + ")";
        this.ButtonEdit.SetActive(false);
        this.ButtonDelete.SetActive(false);
        this.ButtoExit.SetActive(false);
        foreach (var data in info.member)
        {
            if (data.role_id == Singleton<Game>.Instance.ClientRoleInfo.role_id)
            {
                jobs = data.job;
                // Job 1 shows edit and delete; any other job shows exit.
                if (jobs == 1)
                {
                    this.ButtonEdit.SetActive(true);
                    this.ButtonDelete.SetActive(true);
                }
                else
                {
                    this.ButtoExit.SetActive(true);
                }
                ButtonTable.Reposition();
            }
        }
        foreach (var data in info.member)
        {
            // Members whose job is none of the three handled values are not listed.
            switch (data.job)
            { 
                case (int)net_pb.ChatRoomPower.Owner:
                    GameObject go = NGUITools.AddChild(Owner, MemberPrefab);
                    OwersAmount++;
                    OwnerCount.text = "(" + OwersAmount + ")";
                    // Rows are stacked 70 units apart: the first at y -30, the second at -100.
                    go.transform.localPosition = new Vector3(300, -70 * OwersAmount + 40, 0);
                    ChatMember cb = go.GetComponent<ChatMember>();
                    cb.InitChatMember(jobs, data);
                    break;
                case (int)net_pb.ChatRoomPower.Admin:
                    GameObject go1 = NGUITools.AddChild(Admins, MemberPrefab);
                    AdminsAmount++;
                    AdminsCount.text = "(" + AdminsAmount + ")";
                    go1.transform.localPosition = new Vector3(300, -70 * AdminsAmount + 40, 0);
                    ChatMember cb1 = go1.GetComponent<ChatMember>();
                    cb1.InitChatMember(jobs, data);
                    break;
                case (int)net_pb.ChatRoomPower.User:
                    GameObject go2 = NGUITools.AddChild(Users, MemberPrefab);
                    UsersAmount++;
                    UsersCount.text = "(" + UsersAmount + ")";
                    go2.transform.localPosition = new Vector3(300, -70 * UsersAmount + 40, 0);
                    ChatMember cb2 = go2.GetComponent<ChatMember>();
                    cb2.InitChatMember(jobs, data);
                    break;
            }
        }
        // A group whose count is unchanged since the last reply keeps its current header state.
        if (Count1 != OwersAmount)
        {
            Count1 = OwersAmount;
            ShowAll(image1);
        }
        if (Count2 != AdminsAmount)
        {
            Count2 = AdminsAmount;
            ShowAll(image2);
        }
        if (Count3 != UsersAmount)
        {
            Count3 = UsersAmount;
            ShowAll(image3);
        }

        foreach (var data in info.block)
        {
            GameObject go = NGUITools.AddChild(Banned, MemberPrefab);
            BannedAmount++;
            BannedCount.text = "(" + BannedAmount + ")";
            go.transform.localPosition = new Vector3(300, -70 * BannedAmount + 40, 0);
            ChatMember cb = go.GetComponent<ChatMember>();
            cb.InitChatMemberBlock(id,data);
            // The unblock button appears only when the limit table returns 1 for the local job and
            // 3.
            if (ExlField_ChatroomLimit.GetChatRoomLimit(jobs, 3) == 1)
            {
                cb.ButtonUnBlock.SetActive(true);
            }
        }
        if (Count4 != BannedAmount)
        {
            Count4 = BannedAmount;
            ShowAll(image4);
        }

        // RepositionLate defers layout until after the new children are placed.
        Table1.GetComponent<UITable>().RepositionLate();
        Table2.GetComponent<UITable>().RepositionLate();
        ScrollView.RepositionLate();
    }

    void ClickClose()
    {
        // Destroying the object also runs OnDisable, which removes the member event handler.
        Destroy(gameObject);
    }

    public void ClickMembers()
    {
        title.text = ExlDataMgr.GetText(StaticTextID.ST_CHATROOM_CHENGYUAN);
        Table1.GetComponent<UITable>().RepositionLate();
        ScrollView.RepositionLate();
    }

    /// <summary>
    /// Sets the management title only from the second call onward.
    /// </summary>
    public void ClickManage()
    {
        if (fristIn)
        {
            fristIn = false;
        }
        else
        { 
            title.text = ExlDataMgr.GetText(StaticTextID.ST_CHONGQI_CHATROOM);
        }
        Table2.GetComponent<UITable>().RepositionLate();
        ScrollView.RepositionLate();
    }

    /// <summary>
    /// Toggles group 1's header sprite between the two names that ShowAll also checks.
    /// </summary>
    void ClickImage1()
    {
        if (image1.spriteName == "AN-fenzu01")
        {
            image1.spriteName = "AN-fenzu02";
        }
        else
        {
            image1.spriteName = "AN-fenzu01";
        }
    }

    void ClickImage2()
    {
        if (image2.spriteName == "AN-fenzu01")
        {
            image2.spriteName = "AN-fenzu02";
        }
        else
        {
            image2.spriteName = "AN-fenzu01";
        }
    }

    void ClickImage3()
    {
        if (image3.spriteName == "AN-fenzu01")
        {
            image3.spriteName = "AN-fenzu02";
        }
        else
        {
            image3.spriteName = "AN-fenzu01";
        }
    }

    void ClickImage4()
    {
        if (image4.spriteName == "AN-fenzu01")
        {
            image4.spriteName = "AN-fenzu02";
        }
        else
        {
            image4.spriteName = "AN-fenzu01";
        }
    }

    /// <summary>
    /// Acts only when the sprite is "AN-fenzu01": it switches the sprite to "AN-fenzu02" and plays
    /// the attached UIPlayTween forward. Any other sprite leaves the group alone.
    /// </summary>
    void ShowAll(UISprite image)
    {
        if (image.spriteName == "AN-fenzu01")
        {
            image.spriteName = "AN-fenzu02";
            UIPlayTween uiplay = image.gameObject.GetComponent<UIPlayTween>();
            uiplay.Play(true);
        }
    }

    void ReadPower()
    {
        for (int i = 0; i <= ExlDataMgr.ChatroomLimit.GetRowCount(); i++)
        {
            ExlRow row = ExlDataMgr.ChatroomLimit.GetRowByIndex(i);
            if (row != null)
            {
                if ((int)row.GetRowField(ExlField_ChatroomLimit.Owner) == 1)
                { 

                }
            }
        }
    }

    void ClickManage1()
    {
        ComponentBase componentbase = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Chat/ChatEditWelcome", 0);
        if (componentbase == null)
            return;
        ChatEditWelcome welcome = (ChatEditWelcome)componentbase;
        welcome.InitEditWelcome(chatroom, id);
    }

    void ClickManage2()
    {
        // Opens the confirmation in type 1, the reset-room mode of ChatRoomDelete.
        ComponentBase componentbase = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Chat/ChatRoomDelete", 0);
        if (componentbase == null)
            return;
        ChatRoomDelete delete = (ChatRoomDelete)componentbase;
        delete.Init(chatroom, 1, id,chatroomnames);
    }

    void ClickManage3()
    {
        // Opens the confirmation in type 2, the quit-room mode of ChatRoomDelete.
        ComponentBase componentbase = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Chat/ChatRoomDelete", 0);
        if (componentbase == null)
            return;
        ChatRoomDelete delete = (ChatRoomDelete)componentbase;
        delete.Init(chatroom, 2, id, chatroomnames);
    }
}
