/*
 * One row of the chat block list. Init shows a blocked player's power, name and head icon. The
 * unblock button asks for confirmation before sending the unblock request for the stored role id,
 * and clicking the row opens that player's attribute window.
 */
using net_pb;
using UnityEngine;

public class ChatBlockList : MonoBehaviour
{
	public UITexture HeadIcon;
	public UILabel Name;
	public UILabel PowerNum;
	private long roleId;
	private long userId;
	private string roleName;
	private string allianceTag;

	private void Start()
	{
	}

	public void Init(S2CFriendBlock friend)
	{
		this.roleId = friend.roleId;
		this.PowerNum.text = GameCoinUtil.ToQianFenHaoString(friend.power);
		// A non-empty tag is put in brackets before the name, so tag "XYZ" and name "Pilot" give
		// "[XYZ]Pilot"; roleName keeps this text for the unblock prompt.
		bool hasAllianceTag = friend.allianceTag != string.Empty;
		if (hasAllianceTag)
		{
			this.roleName = "[" + friend.allianceTag + "]" + friend.name;
			this.Name.text = this.roleName;
		}
		else
		{
			this.roleName = friend.name;
			this.Name.text = this.roleName;
		}
		// Loads the stock texture first, then passes the same path and avatarCustom to
		// HeadImageDownAndLoadMgr.SetImage.
		string strUrl = "Textures/HeadIcons/" + friend.avatar;
		this.HeadIcon.mainTexture = GameAssetCache.LoadTexture(strUrl, true, true, true, true, true, null, null);
		Game.HeadImageDownAndLoadMgr.SetImage(this.HeadIcon, "Textures/HeadIcons/" + friend.avatar, friend.avatarCustom, null);
	}

	public void OnClickUnBlock()
	{
		MessageCase messageCase = new MessageCase();
		messageCase.Show(string.Format(ExlDataMgr.GetText(1870), new object[]
		{
			this.roleName
		}), WorldUIMain.Instance.CenterCityUI, new MessageCase.OnOK(this.OnClickUnBlock2), null, null, null, string.Empty, 0);
	}

	/// <summary>
	/// Confirm callback: opens a 10-second loading overlay and sends the unblock for roleId.
	/// </summary>
	private void OnClickUnBlock2(object obj)
	{
		LittleLoading.Open(10f);
		GameSendMsg.C2SFriendUnblock(this.roleId);
	}

	public void OnClick()
	{
		ComponentBase componentBase = WorldUIMain.Instance.OpenWindowsBase("Prefabs/RoleAttrbutePrefab/RoleOtherAttrbute", 0);
		bool isWindowMissing = componentBase == null;
		if (!isWindowMissing)
		{
			RoleOtherAttrbute roleWindow = (RoleOtherAttrbute)componentBase;
			roleWindow.InitOtherAttrbute(this.roleId, this.userId, true);
		}
	}
}
