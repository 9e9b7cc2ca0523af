/*
 * Shows one alliance member as a row of the marketplace list. InitMarketplaceList stores the
 * member's ids and zone, fills the name, power and rank icon, and starts loading the avatar.
 * ClickMarketHelpBtn later uses the stored ids and zone to open the resource-help window for that
 * member.
 */
using System;
using net_pb;
using UnityEngine;

public class MarketplaceList : MonoBehaviour
{
	public long AroleId;

	public long AuserId;

	public UILabel Name;

	public UILabel PowerLabel;

	public UITexture RoleIcon;

	private string RoleIconStr;

	public UITexture AllianceRoleLevel;

	private int Zone;

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void InitMarketplaceList(PBAllianceMember member)
	{
		AroleId = member.role_id;
		AuserId = member.user_id;
		Zone = member.zone;
		// The tag comes from the local player's alliance info, not from the member record, giving
		// for example "(ABC)Name".
		Name.text = "(" + Game.AlliancesMgr.AllianceInfo.tag + ")" + member.role_name;
		PowerLabel.text = GameCoinUtil.ToQianFenHaoString(member.power);
		RoleIconStr = "Textures/HeadIcons/" + member.role_avatar;
		RoleIcon.mainTexture = GameAssetCache.LoadTexture(RoleIconStr, true, true, true, true, true, null, DownLoadAssetCallback);
		AllianceUI.SelectRankIcon(AllianceRoleLevel, member.rank);
	}

	private void DownLoadAssetCallback(string assetName)
	{
		if (string.IsNullOrEmpty(assetName))
		{
			return;
		}
		assetName = assetName.ToLower();
		// Names are compared in lower case, so a callback for any other asset leaves the icon
		// unchanged.
		if (RoleIconStr.ToLower() == assetName)
		{
			RoleIcon.mainTexture = GameAssetCache.LoadTexture(RoleIconStr, true, true, true, true, true, null, DownLoadAssetCallback);
			return;
		}
	}

	private void ClickMarketHelpBtn()
	{
		// Help is offered only to members on the current world server; any other member gets
		// message -127063 and no window opens.
		if (Zone != Game.CrossServerMgr.CurrentWorldServer)
		{
			Singleton<MessageTotalMgr>.Instance.PushMessage(-127063, false);
			return;
		}
		ComponentBase componentBase = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/DockArti/TrafficResouHelp");
		if (componentBase == null)
		{
			return;
		}
		((TrafficResouHelp)componentBase).InitMarket(AuserId, AroleId, true);
	}
}
