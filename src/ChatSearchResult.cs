/*
 * One row in a player search result list. InitChatsearchresult shows the player's head icon and
 * name and keeps the fields that ClickInvite sends. The invite button is disabled when the player
 * is already a friend or appears in either invite list.
 */
using UnityEngine;

public class ChatSearchResult : MonoBehaviour
{
    public UITexture photo;
    public UILabel dec;
    public UIImageButton Invite;
    public UILabel InviteLable;

    private long RoleId;
    private long UserId;
    private string RoleName;
    private string AllianJiancheng;
    private string Photostring;

    void Start()
    {
        
    }

    void Update()
    {
        
    }

    public void InitChatsearchresult(net_pb.PBPlayerInfo info)
    {
        RoleId = info.role_id;
        UserId = info.user_id;
        RoleName = info.role_name;
        AllianJiancheng = info.alliance_tag;
        Photostring = info.avatar;
        // The head icon texture path is built from the avatar string.
        string path = "Textures/HeadIcons/" + info.avatar;
        photo.mainTexture = GameAssetCache.LoadTexture(path, true, true, true, true, true, null, null);
        // A non-empty alliance tag is shown in brackets before the name.
        if (info.alliance_tag != string.Empty)
        {
            dec.text = "[" + info.alliance_tag + "]" + info.role_name;
        }
        else
        {
            dec.text = info.role_name;
        }
        // Any match in these three lists marks the row as invited.
        foreach (var data in Game.FriendMgr.FriendList)
        {
            if (data.role_id == RoleId)
            { 
                Invited();
            }
        }
        foreach (var data in Game.FriendMgr.BeiyaoqingList)
        {
            if (data.invite_id == RoleId)
            {
                Invited();
            }
        }
        foreach (var data in Game.FriendMgr.YaoqingList)
        {
            if (data.invite_id == RoleId)
            {
                Invited();
            }
        }
    }

    void Invited()
    {
        InviteLable.text = ExlDataMgr.GetText(StaticTextID.ST_YAOQING_ED);
        Invite.isEnabled = false;
    }

    /// <summary>
    /// The button is disabled right after sending, without waiting for a server reply, so each row
    /// sends one invite.
    /// </summary>
    void ClickInvite()
    {
        GameSendMsg.C2SFriendInvite(RoleId, UserId, RoleName, AllianJiancheng, Photostring);
        Invited();
    }
}
