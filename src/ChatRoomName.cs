using UnityEngine;

/// <summary>
/// One room entry in the room list, with an unread badge that shows "99+" above 99.
/// </summary>
public class ChatRoomName : MonoBehaviour
{
    public UILabel _name;
    public UILabel Count;
    public GameObject CountBG;

    private GameObject chatroom;
    private long id;

    private string WelcomMessage;

    void Start()
    {
        
    }

    void Update()
    {
        
    }

    void OnEnable()
    {
        Singleton<Game>.Instance.ChatUpdate += ChatUpdate;
    }
    void OnDisable()
    {
        Singleton<Game>.Instance.ChatUpdate -= ChatUpdate;
    }

    /// <summary>
    /// Reads Game.ChatMgr.Count[id] with the indexer, so a room message for this id throws unless
    /// the count has an entry. The table repositions after every message because the badge may have
    /// changed size.
    /// </summary>
    void ChatUpdate(net_pb.PBChatMessage info)
    {
        if (info.type == (int)net_pb.ChatType.CHAT_TYPE_ROOM)
        {
            if (info.chatRoomId == id)
            {
                if (Game.ChatMgr.Count[id] != 0)
                {
                    // The object name changes with unread state, "AChatRoom" while messages are
                    // unread.
                    gameObject.name = "AChatRoom";
                    Count.gameObject.SetActive(true);
                    if (Game.ChatMgr.Count[id] > 99)
                    {
                        Count.text = "99+";
                    }
                    else
                    {
                        Count.text = Game.ChatMgr.Count[id].ToString();
                    }
                    CountBG.SetActive(true);
                }
                else
                {
                    gameObject.name = "ChatRoom";
                }
            }
        }
        transform.parent.gameObject.GetComponent<UITable>().RepositionLate();
    }

    public void InitRoom(GameObject cr, long _id, string message)
    {
        chatroom = cr;
        WelcomMessage = message;
        id = _id;
        if (Game.ChatMgr.Count[id] != 0)
        {
            gameObject.name = "AChatRoom";
            Count.gameObject.SetActive(true);
            if (Game.ChatMgr.Count[id] > 99)
            {
                Count.text = "99+";
            }
            else
            {
                Count.text = Game.ChatMgr.Count[id].ToString();
            }
            CountBG.SetActive(true);
        }
        else
        {
            gameObject.name = "ChatRoom";
        }
    }

    /// <summary>
    /// Takes this room's unread messages off the total before zeroing the room count, so the total
    /// stays equal to the sum of all rooms.
    /// </summary>
    void ClickJoinARoom()
    {
        Game.ChatMgr.type = (int)net_pb.ChatType.CHAT_TYPE_ROOM;
        Game.ChatMgr.ID = id;
        if (Game.ChatMgr.Count.ContainsKey(id))
        {
            Game.ChatMgr.ChatRoomChatCount -= Game.ChatMgr.Count[id];
            Game.ChatMgr.Count[id] = 0;
            Count.text = "0";
            Count.gameObject.SetActive(false);
            CountBG.SetActive(false);
        }
        Game.C2CChangeRoomMessageNum(Game.ChatMgr.ChatRoomChatCount);
        GameSendMsg.C2SReadChating((int)net_pb.ChatType.CHAT_TYPE_ROOM, id);
        ComponentBase componentbase = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Chat/ChatRoomChat", 0);
        if (componentbase == null)
            return;
        ChatRoomChat chat = (ChatRoomChat)componentbase;
        // Opens the chat with type 3 (room). Online is passed as 2, which rooms do not read.
        chat.InitChatRoom(chatroom, 3, _name.text, id, WelcomMessage,2,_name.text);
    }
}
