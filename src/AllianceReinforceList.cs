/*
 * Displays one alliance member in the reinforce list. InitReinforceList stores the member's role
 * and user ids and fills in the name, avatar texture, formatted power and rank icon.
 */
using UnityEngine;

public class AllianceReinforceList : MonoBehaviour
{
	public long AroleId;

	public long AuserId;

	public UITexture RankIcon;
	
	public UILabel Name;

	public UILabel PowerNum;

	public UILabel BtnLabel;

	public UITexture RoleIcon;

	// Use this for initialization
	private void Start () {
		
	}

	// Update is called once per frame
	private void Update () {
		
	}

	public void InitReinforceList(net_pb.PBAllianceMember member)
	{
		// 保存数据
		AroleId = member.role_id;
		AuserId = member.user_id;
		// 显示文字
		Name.text = member.role_name;

        string playerPicKey = "Textures/HeadIcons/" + member.role_avatar;
        RoleIcon.mainTexture = GameAssetCache.LoadTexture(playerPicKey, true, true, true, true, true);

		// 显示站斗力
		PowerNum.text = GameCoinUtil.ToQianFenHaoString (member.power);

		// The button label is optional in the prefab, so it is set only when assigned.
		if (BtnLabel != null) {
			BtnLabel.text = ExlDataMgr.GetText (120);
		}

		// 显示联盟列表图标
		AllianceUI.SelectRankIcon (RankIcon, member.rank);
	}

	private void ClickReinforceBtn()
	{

	}
}
