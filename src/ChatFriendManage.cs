/*
 * Popup that acts on one role: Init caches the role's details, ClickAddContact sends a friend
 * invite built from them and closes UI window 0, and ClickBlock closes that window before opening
 * the block-user window.
 */
using UnityEngine;

public class ChatFriendManage : ComponentBase {

    long RoleID;
    long userID;
    string Role_name;
    string Alliance_tag;
    string avatar;
    int power;
	void Start () {

    }
	
	void Update () {
	
	}

    public void Init(long id, long userid, string rolename, string photo, int powers, string allancetag)
    {
        RoleID = id;
        userID = userid;
        Role_name = rolename;
        Alliance_tag = allancetag;
        avatar = photo;
        power = powers;
    }

    void ClickAddContact()
    {
        GameSendMsg.C2SFriendInvite(RoleID, userID, Role_name, Alliance_tag, avatar);
        WorldUIMain.Instance.CloseUIWindow(0);
    }

    void ClickBlock()
    { 
        WorldUIMain.Instance.CloseUIWindow(0);
        // The current window closes first and the block window opens after; nothing opens if
        // OpenUIWindowBase returns null.
        ComponentBase comp = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Chat/ChatBlockUser", 0, 0);
        if (comp == null)
            return;
        ChatBlockUser BlockUser = comp.GetComponent<ChatBlockUser>();
    }

    public void CloseBtn()
    {
        Destroy(this.gameObject);
    }
}
