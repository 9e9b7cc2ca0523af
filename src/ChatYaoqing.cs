using UnityEngine;
using net_pb;

/// <summary>
/// One friend-request row. id is the invite used by accept, reject and revoke. UserId is the
/// requesting player's role.
/// </summary>
public class ChatYaoqing : MonoBehaviour
{
	public GameObject Accept;
	public GameObject Refuse;
	public GameObject Revoke;
    
    public UITexture photo;
    public UILabel des;
    private long id;
    private string Avatar;

    /// <summary>
    /// Stays false unless ShowButtons is called, so the photo opens a profile only on rows that
    /// show accept and reject.
    /// </summary>
    private bool CanClick;
    private long UserId;    // 玩家角色ID
    void Awake()
    {
        CanClick = false;
    }

    void Start()
    {
    }

	void Update () {

	}

    public void Init(S2CFriendApply friend)
    {
        UserId = friend.user_id;
        Avatar = friend.avatar;
        string filename="Textures/HeadIcons/" + friend.avatar;
        photo.mainTexture = GameAssetCache.LoadTexture(filename);
        // Accept, reject and revoke all send this invite id, not the user id.
        id = friend.invite_id;
        // Players with an alliance tag are shown as "[tag]name".
        if (friend.alliance_Tag != string.Empty)
        {
            des.text = "[" + friend.alliance_Tag + "]" + friend.name;
        }
        else
        {
            des.text = friend.name;
        }
    }

    public void ShowButtons()
    {
        Accept.SetActive(true);
        Refuse.SetActive(true);
        CanClick = true;
    }
    
    /// <summary>
    /// Revoke leaves CanClick unchanged, so the photo on these rows does nothing.
    /// </summary>
    public void ShowButtons2()
    {
        Revoke.SetActive(true);
    }

    void ClickAccept()
    {
        GameSendMsg.C2SFriendAccept(id);
    }

    void ClickRefuse()
    {
        GameSendMsg.C2SFriendReject(id);
    }
    
    void ClickRevoke()
    {
        GameSendMsg.C2SFriendRevoke(id);
    }

    public void ClickPhoto()
    {
        if (!CanClick)
        {
            return;
        }
        ComponentBase RoleOtherAttrbuteUIBase = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/RoleAttrbutePrefab/RoleOtherAttrbute", 0,0);
        if (RoleOtherAttrbuteUIBase == null)
            return;
        RoleOtherAttrbute RoleOtherAttrbuteUI = RoleOtherAttrbuteUIBase.GetComponent<RoleOtherAttrbute>();     
        // Passes both the invite id and the role id to the profile window.
        RoleOtherAttrbuteUI.InitOtherAttrbute(id,UserId,true);  
    }

}
