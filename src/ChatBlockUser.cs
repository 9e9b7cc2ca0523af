/*
 * Confirmation window for unblocking a player: InitBlock stores the target and sets the prompt,
 * OnClickOK sends the unblock request behind a 10-second loading overlay, and the
 * FriendBlockDelete event closes the overlay and destroys this window once the reply names the
 * same role.
 */
using UnityEngine;
using net_pb;

public class ChatBlockUser : MonoBehaviour {

    long RoleID;
    int BlockType;
    public UILabel des;
    string rolename;

    void Start()
    {

    }

    void OnEnable()
    {
        Singleton<Game>.Instance.FriendBlockDelete += DeleteBlock;
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.FriendBlockDelete -= DeleteBlock;
    }

    void DeleteBlock(long info)
    {
        LittleLoading.Close();
        // A deletion for any other role only closes the overlay, and the window stays open.
        if (info == RoleID)
        {
            Destroy(this.gameObject);
        }
    }

    public void InitBlock(long id, string name, int type = 0)
    {
        RoleID = id;
        BlockType = type;
        rolename = name;
        if (type == 0)
        {
            des.text = string.Format(ExlDataMgr.GetText(1870), name);
        }
    }

    public void OnClickOK()
    {
        if (BlockType == 0)
        {
            LittleLoading.Open(10.0f);
            GameSendMsg.C2SFriendUnblock(RoleID);
        }
    }

    public void OnClickCancle()
    {
        WorldUIMain.Instance.CloseWindowsBase(null);
    }
}
