/*
 * Fills and drives one row of the alliance time-help list. InitTimeHelpList stores the request's
 * role, user, queue type and index for the help button, then fills the name and rank icon from the
 * matching alliance member. It also builds the description from the queue type and info string,
 * and shows progress as cur_help over help_max.
 */
using System;
using UnityEngine;
using net_pb;

public class AllianceTimeHelpList : MonoBehaviour {
	public UITexture RankLevel;
	public UILabel Name;
	public UILabel Desc;
	public UISlider HelpSlider;
	public UILabel HelpSliderNum;
	public UIButton HelpBtn;
	private long RoleId;
	private long UserId;
	private int QueueType;
	private int Index;

	void Start () {
	
	}
	
	/// <summary>
	/// 联盟成员信息
	/// </summary>
	void AllianceMemberInfo () {
		// If no member matches RoleId, the name and rank icon keep whatever a reused row showed
		// before.
		foreach (PBAllianceMember memberInfo in  Game.AlliancesMgr.AllianceInfo.members) {
			if (memberInfo.role_id == RoleId) {
				Name.text = "(" + Game.AlliancesMgr.AllianceInfo.tag + ")" + memberInfo.role_name;
				AllianceUI.SelectRankIcon( RankLevel, memberInfo.rank);
				break;
			}
		}
	}

	/// <summary>
	/// Inits the time help list.
	/// </summary>
	/// <param name="timeHelp">Time help.</param>
	public void InitTimeHelpList (PBAllianceHelpInfo timeHelp) {
		// The button is reset to active first because rows are reused, then hidden for the
		// client's own request.
		HelpBtn.gameObject.SetActive (true);
		if (timeHelp.role_id == Singleton<Game>.Instance.ClientRoleInfo.role_id) {
			HelpBtn.gameObject.SetActive(false);
		}
		RoleId = timeHelp.role_id;
		UserId = timeHelp.user_id;
		QueueType = timeHelp.queue_type;
		Index = timeHelp.queue_index;
		AllianceMemberInfo ();
		InitDesc (timeHelp.info);
		HelpSlider.value = timeHelp.cur_help / (float)timeHelp.help_max;
		HelpSliderNum.text = timeHelp.cur_help.ToString () + "/" + timeHelp.help_max.ToString ();
	}

	void InitDesc (string info) {
		if (QueueType == 1) {
			// For queue type 1, info is split on ';': field 1 is parsed as a building id, and
			// field 2 fills the first placeholder of text 41 with the building name in the second.
			string[] infoStr = info.Split (';');
			string building = ExlField_Building.GetBuildingName (int.Parse (infoStr [1]));
			Desc.text = string.Format (ExlDataMgr.GetText(41), infoStr [2], building);
		} else if (QueueType == 2) {
			// For queue type 2, info is split on '#' and field 0 is parsed as a skill type id; any
			// other queue type shows text 43.
			string[] infoStr = info.Split ('#');
			string skillType = ExlField_SkillType.GetSkillName (int.Parse (infoStr [0]));
			Desc.text = string.Format (ExlDataMgr.GetText(42), skillType);
		} else {
			Desc.text = ExlDataMgr.GetText(43);
		}
	}

	void ClickHelpBtn () {
		GameSendMsg.AllianceHelpTime (RoleId, QueueType, Index, UserId, 0);
	}
}
