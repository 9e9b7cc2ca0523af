/*
 * Contact options panel: InitDelete stores the friend id and sets up the title, ClickDelete asks
 * for confirmation, and the confirmed callback sends the delete request and closes all UI panels.
 */
using UnityEngine;
using net_pb;

public class ChatDeleteContact : ComponentBase {

    GameObject chatroom;
    long id;
    public GameObject chattitle;

	void Start () {
	
	}
	
	void Update () {
	
	}

    public void InitDelete(GameObject obj, long _id)
    {
        id = _id;
        chatroom = obj;
        if (chattitle != null)
        {
            chattitle.GetComponent<ChatTitle>().InitTitle(chatroom);
        }
    }

    void ClickDelete()
    {
        MessageCase msg = new MessageCase();  
        // A confirmation appears only if id is still in FriendMgr.FriendList, with that friend's
        // name formatted into text 1870.
        foreach (S2CFriendInfo info in Game.FriendMgr.FriendList)
        { 
            if (info.role_id == id)
            {
                msg.Show(string.Format(ExlDataMgr.GetText(1870), info.name), gameObject, ClickDelete, null);
            }
        }
    }

    void ClickDelete(object obj)
    {
        GameSendMsg.C2SFriendDelete(id);
        WorldUIMain.Instance.CloseAllUIPanel();
    }

    void ClickBlock()
    {
        // Returns early when the block window cannot be opened.
        ComponentBase comp = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Chat/ChatBlockUser", 0, 0);
        if (comp == null)
            return;
        ChatBlockUser BlockUser = comp.GetComponent<ChatBlockUser>();
        foreach (var info in Game.FriendMgr.FriendList)
        {
            if (info.role_id == id)
            { 
            
            }
        }

    }
}
