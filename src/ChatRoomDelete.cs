/*
 * Confirmation panel for resetting (type 1) or quitting (type 2) a chat room, opened by
 * ChatRoomManage with the room's id and name. Init fills the localized prompt and button text, and
 * ClickDelete sends the matching request and then closes panels.
 */
using UnityEngine;

public class ChatRoomDelete : ComponentBase
{
    public GameObject chattitle;
    public UILabel DesLabel;
    public UILabel ButtonLebal;

    private GameObject chatroom;
    private long id;
    private string RoomName;

    private int type;

    void Start()
    {
        
    }

    void Update()
    {
        
    }

    /// <summary>
    /// Types other than 1 and 2 leave both labels unchanged.
    /// </summary>
    public void Init(GameObject obj,int _type,long _id,string name)
    {
        chatroom = obj;
        type = _type;
        id = _id;
        RoomName = name;
        if (type == 1)
        {
            DesLabel.text = string.Format(ExlDataMgr.GetText(StaticTextID.ST_CHAT_DE_ResetRoom), RoomName);
            ButtonLebal.text = ExlDataMgr.GetText(StaticTextID.ST_CHAT_DE_Reset);
        }
        if (type == 2)
        {
            DesLabel.text = string.Format(ExlDataMgr.GetText(StaticTextID.ST_CHAT_DE_QuitRoom), RoomName);
            ButtonLebal.text = ExlDataMgr.GetText(StaticTextID.ST_CHAT_DE_Quit);
        }
        if (chattitle != null)
        {
            chattitle.GetComponent<ChatTitle>().InitTitle(chatroom);
        }
    }

    void ClickDelete()
    {
        if (type == 1)
        {
            GameSendMsg.C2SChatRoomOperate(id, 1, -1);
            // Closes the topmost panel repeatedly until the chat room object is active again,
            // removing this panel and any others above the chat.
            while (!chatroom.activeSelf)
            {
                WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.CLOSE_EFFECT);
            }
        }
        if (type == 2)
        {
            GameSendMsg.C2SChatRoomQuit(id);
            while (!chatroom.activeSelf)
            {
                WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.CLOSE_EFFECT);
            }
        }
    }
}
