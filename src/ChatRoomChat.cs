/*
 * Runs one open chat conversation, either a room or a one-to-one friend chat, selected by _type
 * and id in InitChatRoom. InitChatRoom clears the list and rebuilds it from the Game.ChatMgr or
 * Game.FriendMgr caches through S2CChat. While enabled, Game events append live messages, join
 * notices and online changes, or rebuild the whole list when a history record arrives. Each
 * message is a Chating prefab added under ListParent and tracked in ChatingList under a running
 * Count, and every change ends in Repositions, which lays out the table and scrolls. Update keeps
 * the input within a 500-unit weighted length, and ClickSend sends the input text.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ChatRoomChat : ComponentBase
{
    public GameObject chattitle;
    public GameObject ListParent;
    public UIScrollView ListParentParent;
    public UILabel Title;
    public UIInput input;
    public UILabel BytesCount;
    public UIImageButton SendButton;
    /// <summary>
    /// Conversation kind, compared against net_pb.ChatType values and against the literals 3 and 4;
    /// set by InitChatRoom.
    /// </summary>
    public int _type;
    /// <summary>
    /// Room id for room chats, or the other player's role id for friend chats; used to filter
    /// incoming messages and as the key into the manager caches.
    /// </summary>
    public long id;
    public UISprite zaixian;
    public GameObject RoomIcon;

    private UITable table;
    /// <summary>
    /// Live message items keyed 1..Count in insertion order. ChatUpdate walks keys 1 through
    /// ChatingList.Count, so the keys must stay contiguous from 1. This holds because every
    /// insertion uses the freshly incremented Count and every clear also resets Count to 0. Welcome
    /// and join-notice items are never stored here.
    /// </summary>
    private Dictionary<int, Chating> ChatingList = new Dictionary<int, Chating>();
    private GameObject ChatingPrefab;
    private GameObject chatroom;

    /// <summary>
    /// Scroll target for Repositions: true drags the view to its end (newest messages), false
    /// resets the scroll view.
    /// </summary>
    private bool Down;
    private int Count;

    private string WelcomeMessage;
    /// <summary>
    /// Weighted length of the input from the last Update, where characters above code 255 count 2.
    /// </summary>
    private int length;

    private string chatroomname;

    private static readonly int maxBytes = 500;

    /// <summary>
    /// Loads the item prefab once and caches the UITable on ListParent, which Repositions relies
    /// on.
    /// </summary>
    void Awake()
    {
        Count = 0;
        ChatingList.Clear();
        ChatingPrefab = GameAssetCache.LoadPrefab("Prefabs/Chat/Chating", false, true, true, null) as GameObject;
        table = ListParent.GetComponent<UITable>();
        Down = true;
    }

    void Start()
    {
    }

    void OnEnable()
    {
        // Each subscription here is paired with a removal in OnDisable, so a hidden panel ignores
        // Game events.
        Singleton<Game>.Instance.ChatUpdate += ChatUpdate;
        Singleton<Game>.Instance.ChatRoomMessageUpdate += RoomMessageUpdate;
        Singleton<Game>.Instance.FriendMessageUpdate += FriendMessageUpdate;
        Singleton<Game>.Instance.ChatRoomJoinNotice += JoinNotice;
        Singleton<Game>.Instance.OnlineUpdate += Online;
        EventDelegate.Add(input.onChange, ChangeInput);
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.ChatRoomMessageUpdate -= RoomMessageUpdate;
        Singleton<Game>.Instance.ChatRoomJoinNotice -= JoinNotice;
        Singleton<Game>.Instance.FriendMessageUpdate -= FriendMessageUpdate;
        Singleton<Game>.Instance.ChatUpdate -= ChatUpdate;
        Singleton<Game>.Instance.OnlineUpdate -= Online;
        
    }

    /// <summary>
    /// Recounts the input every frame. Characters with codes 0–255 count 1 and all others count 2,
    /// so "ab" plus one CJK character gives 4/500.
    /// </summary>
    void Update()
    {
        length = 0;
        char[] chartoarray = input.value.ToCharArray();
        for (int i = 0; i < chartoarray.Length; i++)
        {
            if (Convert.ToInt32(chartoarray[i]) > 255)
            {
                length += 2;
            }
            else
            {
                length++;
            }
        }
        // Over the limit, only the last character is removed per frame, so a long paste is trimmed
        // one character each frame while "0/500" is shown.
        if (length > maxBytes)
        {
            input.value = input.value.Substring(0,input.value.Length-1);
            BytesCount.text = "0/" + maxBytes;
        }
        else
        {
            BytesCount.text = length + "/" + maxBytes; 
        }
       // The counter is only visible once the weighted length passes 150.
       if (length > 150)
       {
           BytesCount.gameObject.SetActive(true);
       }
       else
       { 
           BytesCount.gameObject.SetActive(false);
       }
       
    }

    /// <summary>
    /// Stores the context and sets the status icon; online 0 shows the offline sprite and any other
    /// value the online sprite. It then publishes type to Game.ChatMgr.type, clears old items and
    /// rebuilds from cache via S2CChat.
    /// </summary>
    public void InitChatRoom(GameObject obk,int type,string ChatName,long _id,string Welcomes = "",int online = 0,string namelable="")
    {
        chatroom = obk;
        WelcomeMessage = Welcomes;
        chatroomname = namelable;
        if (chattitle != null)
        {
            chattitle.GetComponent<ChatTitle>().InitTitle(chatroom);
        }
        _type = type;
        if (type == (int)net_pb.ChatType.CHAT_TYPE_FRIEND)
        {
            zaixian.gameObject.SetActive(true);
            RoomIcon.SetActive(false);
            if (online == 0)
            {
                zaixian.spriteName = "LT-haoyouweizaixian";
            }
            else
            {
                zaixian.spriteName = "LT-haoyouzaixian";
            }
        }
        else
        {
            zaixian.gameObject.SetActive(false);
            RoomIcon.SetActive(true);
        }
        Game.ChatMgr.type = type;
        id = _id;
        Title.text = ChatName;
        NGUITools.ClearChildren(ListParent.transform, false);
        Count = 0;
        ChatingList.Clear();
        S2CChat(_type);
    }

    /// <summary>
    /// Reacts only when the changed player is the one this chat is open with and is found in
    /// FriendList. The new state is read from that friend entry, not from the event.
    /// </summary>
    void Online(long OnlineId)
    {
        foreach (var info in Game.FriendMgr.FriendList)
        {
            if(id == OnlineId && info.role_id == OnlineId)
            {
                if (info.online == true)
                {
                    zaixian.spriteName = "LT-haoyouzaixian";
                }
                else
                {
                    zaixian.spriteName = "LT-haoyouweizaixian";
                }
            }
        }
    }

    /// <summary>
    /// Runs for every chat message, even one for another conversation, so the timestamps are
    /// refreshed either way; the input box is cleared only for the local player's own messages.
    /// </summary>
    void ChatUpdate(net_pb.PBChatMessage info)
    {
        for (int i = 1; i <= ChatingList.Count;i++ )
        {
            if (ChatingList.ContainsKey(i))
            {
                ChatingList[i].InitTime();
            }
        }
        if (info.role_id == Singleton<Game>.Instance.ClientRoleInfo.role_id)
        {
            input.value = string.Empty;
        }
        if (info.type == _type)
        {
            // A message belongs here if it was posted in this room, sent by this friend, or sent
            // to this friend. Example: with id 42, a friend message from role 42 or to role 42
            // both match.
            if(info.chatRoomId == id || info.role_id == id || id == info.chatToRole)
            {
                GameObject go = NGUITools.AddChild(ListParent,ChatingPrefab);
                Count++;
                Chating cb = go.GetComponent<Chating>();
                ChatingList.Add(Count, cb);
                cb.InitChating(info, 0);
                cb.dragscrollview.scrollView = ListParentParent;
                // Only the player's own messages get Chating.ResetPosition.
                if (info.role_id == Singleton<Game>.Instance.ClientRoleInfo.role_id)
                {
                    cb.ResetPosition();
                }
                // Down true scrolls to the newest message. Repositions runs now and again 0.1 s
                // later through Invoke, which finds the method by its name string.
                Down = true;
                Repositions();
                Invoke("Repositions", .1f);
            }
        }
    }

    /// <summary>
    /// The record payload is not read; the room list is rebuilt from Game.ChatMgr.ChatList[id]
    /// through RoomMessage.
    /// </summary>
    void RoomMessageUpdate(net_pb.S2CChatRoomRecord info)
    {
        if (_type == (int)net_pb.ChatType.CHAT_TYPE_ROOM)
        {
            Count = 0;
            ChatingList.Clear();
            NGUITools.ClearChildren(ListParent.transform,false);
            RoomMessage();
        }
    }

    /// <summary>
    /// The payload is not read; FriendMessage rebuilds the list from Game.ChatMgr.ChatList[id].
    /// </summary>
    void FriendMessageUpdate(net_pb.S2CFriendRecord info)
    {
        if (_type == (int)net_pb.ChatType.CHAT_TYPE_FRIEND)
        {
            Count = 0;
            ChatingList.Clear();
            NGUITools.ClearChildren(ListParent.transform, false);
            FriendMessage();
        }
    }

    /// <summary>
    /// Appends a system line when a member joins the open room. Example: tag "AB" and name "X" give
    /// "[AB]X " followed by the localized join text. The item is not added to ChatingList and Count
    /// is unchanged, so time refreshes skip it.
    /// </summary>
    void JoinNotice(net_pb.PBChatMember info)
    {
        if (_type == (int)net_pb.ChatType.CHAT_TYPE_ROOM)
        {
            if (info.chatRoomId == id)
            {
                GameObject go = NGUITools.AddChild(ListParent, ChatingPrefab);
                Chating cb = go.GetComponent<Chating>();
                string mess;
                if (info.aliance_tag == String.Empty)
                {
                    mess = info.role_name + " " + 
                        ExlDataMgr.GetText(StaticTextID.STALLIANCE_ENTER_CHAT);
                }
                else
                {
                    mess = "[" + info.aliance_tag + "]" + info.role_name + " " + 
                        ExlDataMgr.GetText(StaticTextID.STALLIANCE_ENTER_CHAT);
                }
                cb.InitChating2(ExlDataMgr.GetText(StaticTextID.ST_CHATMESSAGEDE_SCRIPTS_5), info.join_time, mess);
                cb.dragscrollview.scrollView = ListParentParent;
                // Setting FristIn[id] to 0 stops Welcome from adding its greeting later for this
                // room.
                Game.ChatMgr.FristIn[id] = 0;
            }
        }
        // The scroll to the newest line runs even when the notice was for another room or chat
        // type.
        Down = true;
        Repositions();
        Invoke("Repositions", .1f);
    }

    /// <summary>
    /// Rooms are rebuilt from the matching ChatRoomList entry's message list, followed by the
    /// one-time welcome. Friends are rebuilt from FriendChatList[id] when that key exists. Any
    /// other type adds nothing but still repositions.
    /// </summary>
    void S2CChat(int type)
    {
        if (type == (int)net_pb.ChatType.CHAT_TYPE_ROOM)
        {
            foreach (var info in Game.ChatMgr.ChatRoomList)
            {
                if (info.id == id)
                {
                    foreach (var data in info.message)
                    {
                        GameObject go = NGUITools.AddChild(ListParent, ChatingPrefab);
                        Count++;
                        Chating cb = go.GetComponent<Chating>();
                        ChatingList.Add(Count, cb);
                        cb.InitChating(data,0);
                        cb.dragscrollview.scrollView = ListParentParent;
                        if (data.role_id == Singleton<Game>.Instance.ClientRoleInfo.role_id)
                        {
                            cb.ResetPosition();
                        }
                    }
                }
            }
            Welcome();
        }
        else if (type == (int)net_pb.ChatType.CHAT_TYPE_FRIEND)
        {
            if (Game.FriendMgr.FriendChatList.ContainsKey(id))
            {
                foreach (var data in Game.FriendMgr.FriendChatList[id])
                {
                    GameObject go = NGUITools.AddChild(ListParent, ChatingPrefab);
                    Count++;
                    Chating cb = go.GetComponent<Chating>();
                    ChatingList.Add(Count, cb);
                    cb.InitChating(data,0);
                    cb.dragscrollview.scrollView = ListParentParent;
                    if (data.role_id == Singleton<Game>.Instance.ClientRoleInfo.role_id)
                    {
                        cb.ResetPosition();
                    }
                }
            }
        }
        Down = true;
        Repositions();
        Invoke("Repositions", .1f);
    }

    /// <summary>
    /// Shows WelcomeMessage once per room: a FristIn[id] value of 1 adds a greeting item and flips
    /// the value to 0. id must already be a key in Game.ChatMgr.FristIn, or the dictionary indexer
    /// throws.
    /// </summary>
    void Welcome()
    {
        if (Game.ChatMgr.FristIn[id] == 1)
        {
            // Built by setting the item's labels directly rather than through InitChating, and not
            // tracked in ChatingList.
            GameObject go = NGUITools.AddChild(ListParent, ChatingPrefab);
            Chating cb = go.GetComponent<Chating>();
            cb.Person.text = ExlDataMgr.GetText(StaticTextID.ST_CHATMESSAGEDE_SCRIPTS_5);
            cb.Message.text = WelcomeMessage;
            cb.Person.transform.localPosition = new Vector3(-200, 37, 0);
            cb.times.text = string.Format(ExlDataMgr.GetText(StaticTextID.ST_CHAT_DE_TIME), 0);
            cb.dragscrollview.scrollView = ListParentParent; 
            Game.ChatMgr.FristIn[id] = 0;
        }
        Down = true;
        Repositions();
        Invoke("Repositions", .1f);
    }

    void RoomMessage()
    {
        if (Game.ChatMgr.ChatList.ContainsKey(id))
        {
            foreach(var data in Game.ChatMgr.ChatList[id])
            {
                GameObject go = NGUITools.AddChild(ListParent, ChatingPrefab);
                Count++;
                Chating cb = go.GetComponent<Chating>();
                ChatingList.Add(Count, cb);
                cb.InitChating(data,0);
                cb.dragscrollview.scrollView = ListParentParent;
                if (data.role_id == Singleton<Game>.Instance.ClientRoleInfo.role_id)
                {
                    cb.ResetPosition();
                }
            }
        }
        // With Down false, the view resets after a history reload instead of jumping to the newest
        // line.
        Down = false;
        Repositions();
        Invoke("Repositions", .1f);
    }

    void FriendMessage()
    {
        if (Game.ChatMgr.ChatList.ContainsKey(id))
        {
            foreach (var data in Game.ChatMgr.ChatList[id])
            {
                GameObject go = NGUITools.AddChild(ListParent, ChatingPrefab);
                Count++;
                Chating cb = go.GetComponent<Chating>();
                ChatingList.Add(Count, cb);
                cb.InitChating(data,0);
                cb.dragscrollview.scrollView = ListParentParent;
                if(data.role_id == Singleton<Game>.Instance.ClientRoleInfo.role_id)
                {
                    cb.ResetPosition();
                }
            }
        }
        Down = false;
        Repositions();
        Invoke("Repositions", .1f);
    }

    /// <summary>
    /// Puts the table back at (0,-200,0) before each layout pass, so every pass starts from the
    /// same origin. It then drags the scroll view to the end of its vertical range (amount 1) or
    /// resets it.
    /// </summary>
    void Repositions()
    {
        table.gameObject.transform.localPosition = new Vector3(0, -200, 0);
        table.Reposition();	
        if (Down)
        {
            ListParentParent.SetDragAmount(0, 1, false);
        }
        else
        {
            ListParentParent.ResetPosition();
        }
    }

    /// <summary>
    /// Type 4 opens the contact delete panel. Type 3 opens room management and then requests the
    /// member list; the reply arrives through Game.ChatRoomGetMember, which ChatRoomManage handles
    /// in ChatGetMember. If the panel does not open, nothing is sent.
    /// </summary>
    public void ClickChatRoomManage()
    {
        if (_type == 4)
        {
            ComponentBase componentbase = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Chat/ChatDeleteContact", 0);
            if (componentbase == null)
                return;
            ChatDeleteContact deletecontact = (ChatDeleteContact)componentbase;
            deletecontact.InitDelete(chatroom,id);
        }
        else if (_type == 3)
        {
            ComponentBase componentbase = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Chat/ChatRoomManage", 0);
            if (componentbase == null)
                return;
            ChatRoomManage member = (ChatRoomManage)componentbase;
            member.InitChatRoomManage(chatroom, id,chatroomname);
            GameSendMsg.C2SChatRoomMember(id);
        }
    }

    /// <summary>
    /// Requests history only if this room or friend is still in the manager lists. The id is sent
    /// together with Count, the number of tracked items.
    /// </summary>
    void GetRecord()
    {
        GameDebug.Log("获取历史记录");
        if (_type == 3)
        {
            foreach (var data in Game.ChatMgr.ChatRoomList)
            {
                if (data.id == id)
                {
                    GameSendMsg.C2SChatRoomRecord(id, Count);
                    break;
                }
            }
        }
        else if (_type == 4)
        {
            foreach (var data in Game.FriendMgr.FriendList)
            {
                if (data.role_id == id)
                {
                    GameSendMsg.C2SChatRoomRecord(id, Count);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Strips newlines on every change, so the sent text stays on one line.
    /// </summary>
    void ChangeInput()
    {
        string inputText = input.value;
        inputText = inputText.Replace("\n",String.Empty);
        input.value = inputText;
    }

    /// <summary>
    /// Sending requires change_name_count above 0; otherwise the rename window opens with Init(1)
    /// and this object as its StrongholdUI. Type 3 sends id as the room and -1 as the target role;
    /// type 4 does the reverse. The input is cleared in ChatUpdate when the player's own message
    /// comes back, not here.
    /// </summary>
    void ClickSend()
    {
        GameDebug.Log("_type:" + _type + "   id:" + id);
        if (input.value == String.Empty)
        {
            return;
        }
        if (Singleton<Game>.Instance.ClientRoleInfo.change_name_count > 0)
        {
            if (_type == 3)
            {
                GameSendMsg.C2SChatSend(_type, input.value, id, -1);
            }
            else if (_type == 4)
            {
                GameSendMsg.C2SChatSend(_type, input.value, -1, id);
            }
        }
        else
        {
            ComponentBase componentbase = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Base/StrongholdChangeName", 0, 0);
            if (componentbase == null)
                return;
            StrongholdChangeName changename = (StrongholdChangeName)componentbase;
            changename.Init(1);
            changename.StrongholdUI = gameObject;
        }

    }
}
