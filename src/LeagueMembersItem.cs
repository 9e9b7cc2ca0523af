/*
 * Displays one confirmed league member: the name prefixed with the local player's alliance tag,
 * power formatted by GameCoinUtil, and a head icon. SetContent fills the row and stores the
 * member; while enabled, the row listens for confirmed-avatar broadcasts and reloads its icon when
 * one carries this member's role id.
 */
using UnityEngine;
using net_pb;

/// <summary>
/// 联赛成员
/// </summary>
public class LeagueMembersItem : MonoBehaviour
{
    public UITexture TexIcon;
    /// <summary>
    /// 角色名称
    /// </summary>
    public UILabel LabName;
    /// <summary>
    /// 角色战力
    /// </summary>
    public UILabel LabFight;

    private string strIcon;

    private S2CBattleConfirmMember data;

	void OnEnable()
	{
		Singleton<Game>.Instance.S2CBattleConfirmedAvatarsEvent += BattleConfirmedAvatarsHandle;
	}

	void OnDisable()
	{
		Singleton<Game>.Instance.S2CBattleConfirmedAvatarsEvent -=BattleConfirmedAvatarsHandle;
	}

	void BattleConfirmedAvatarsHandle(S2CRoleAvatars pbdata)
	{
		// Stops at the first avatar whose role id matches the stored member.
		for (int i = 0; i < pbdata.showAvatars.Count; i++)
		{
			// data is assigned in SetContent; events that arrive before it is set are ignored.
			if (data != null && pbdata.showAvatars[i].roleId == data.memberId)
			{
				Game.HeadImageDownAndLoadMgr.SetImage(TexIcon, "Textures/HeadIcons/" + pbdata.showAvatars[i].avatar, pbdata.showAvatars[i].avatarCustom, null);

				break;
			}
		}
	}
    /// <summary>
    /// 设置联赛成员
    /// </summary>
    public void SetContent(BattleConfirmMember data)
    {
        // Only the member message is kept, for the role-id match in BattleConfirmedAvatarsHandle.
        this.data = data.member;
        string allianceName = string.Empty;
        if (Game.AlliancesMgr.AllianceInfo != null)
        {
            // The tag comes from the local player's alliance, not from the member data, and is
            // empty when there is none.
            allianceName = Game.AlliancesMgr.AllianceInfo.tag;
        }
        LabName.text = string.Format("({0}){1}", allianceName, data.member.memberName);
        LabFight.text = GameCoinUtil.ToQianFenHaoString(data.member.memberPower);
        strIcon = "Textures/HeadIcons/" + data.avatar;
        // DownLoadAssetCallback reloads this texture once the asset finishes downloading; SetImage
        // below is also called with the custom avatar.
        TexIcon.mainTexture = GameAssetCache.LoadTexture(strIcon, true, true, true, true, true, null, DownLoadAssetCallback);

		Game.HeadImageDownAndLoadMgr.SetImage(TexIcon, "Textures/HeadIcons/" + data.avatar, data.customAvatar, null);
    }
    private void DownLoadAssetCallback(string assetName)
    {
        // Names are compared case-insensitively, and callbacks for other assets are ignored.
        if (!string.IsNullOrEmpty(strIcon) && strIcon.ToLower() == assetName.ToLower())
        {
            TexIcon.mainTexture = GameAssetCache.LoadTexture(strIcon, true, true, true, true, true, null, DownLoadAssetCallback);
        }
    }
}
