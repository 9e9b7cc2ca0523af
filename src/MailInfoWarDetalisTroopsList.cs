/*
 * Writes one troop type's name, looked up by troopId, and its origin, wounded and killed counts,
 * each formatted through GameCoinUtil, into the row's four labels.
 */
using UnityEngine;
using net_pb;

public class MailInfoWarDetalisTroopsList : MonoBehaviour {
	public UILabel TroopsName;
	public UILabel OriginTotalLab;
	public UILabel InjuredLab;
	public UILabel KilledLab;


	void Start () {
	}

	public void InitDetalisTroopsList(S2CFightTroopsInfo troopInfo)
	{
		TroopsName.text = ExlField_Troop.GetTroopName (troopInfo.troopId);
		OriginTotalLab.text = GameCoinUtil.ToQianFenHaoString (troopInfo.origin);
		InjuredLab.text = GameCoinUtil.ToQianFenHaoString (troopInfo.wounded);
		KilledLab.text = GameCoinUtil.ToQianFenHaoString (troopInfo.killed);

	}
}
