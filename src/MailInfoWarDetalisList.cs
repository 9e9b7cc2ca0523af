/*
 * Fills one player's summary row (name plus origin, wounded and killed totals) and stacks one
 * MailInfoWarDetalisTroopsList row per troop type beneath it, sorted by troop id. The created rows
 * and the header objects are hooked to the parent's UIScrollView, so dragging them scrolls the
 * list.
 */
using UnityEngine;
using net_pb;
using System.Collections.Generic;

public class MailInfoWarDetalisList : MonoBehaviour {
	public GameObject RoleNameObj;
	public GameObject TitleObj;
	public GameObject AllTroopsObj;
	public UILabel RoleName;
	public UILabel OriginTotalNum;
	public UILabel InjuredNum;
	public UILabel KilledNum;
	
	void Start () {	
	}
	
	public void InitDetalisList(S2CFightTroops troopInfo,GameObject DetalisParents)
	{
		GameObject childrenObj = (GameObject)GameAssetCache.LoadPrefab ("Prefabs/Mail/MailInfoWarDetalisTroopsList");
		
		RoleName.text = troopInfo.role_name;
		OriginTotalNum.text = GameCoinUtil.ToQianFenHaoString (troopInfo.originTotal);
		InjuredNum.text = GameCoinUtil.ToQianFenHaoString (troopInfo.woundedTotal);
		KilledNum.text = GameCoinUtil.ToQianFenHaoString (troopInfo.killedTotal);

		GameDebug.Log(RoleName.text + "==" + OriginTotalNum.text+ "===" + InjuredNum.text+ "===" + KilledNum.text);

		int i = 0;
		// Sorting a copy leaves the order of troopInfo.info itself unchanged.
		List<S2CFightTroopsInfo> temp = new List<S2CFightTroopsInfo>();
		temp.AddRange(troopInfo.info);
		temp.Sort (SortByID);
		foreach (S2CFightTroopsInfo mailInfo in temp) {
			GameObject obj = NGUITools.AddChild(gameObject,childrenObj);
			obj.name = "cTroops" + string.Format("{0:d2}", i);
			// Rows step down 42 units from -28: i = 0 gives -28 and i = 2 gives -112.
			obj.transform.localPosition = new Vector3(0f, -28f - 42f * i, 0f);

			UIDragScrollView dsv = obj.GetComponent<UIDragScrollView>();
			dsv.scrollView = DetalisParents.GetComponent<UIScrollView>();
			RoleNameObj.GetComponent<UIDragScrollView>().scrollView = DetalisParents.GetComponent<UIScrollView>();
			TitleObj.GetComponent<UIDragScrollView>().scrollView = DetalisParents.GetComponent<UIScrollView>();
			AllTroopsObj.GetComponent<UIDragScrollView>().scrollView = DetalisParents.GetComponent<UIScrollView>();

			MailInfoWarDetalisTroopsList childrenCode = obj.GetComponent<MailInfoWarDetalisTroopsList>();
			childrenCode.InitDetalisTroopsList(mailInfo);
		
			i ++;
		}

		// After the loop, i equals the row count, so the totals object sits one slot below the
		// last row; with three rows it lands at -154.
		AllTroopsObj.transform.localPosition = new Vector3(0f, -28f - 42f * i, 0f);
	}

	/// <summary>
	/// Comparison for List.Sort that orders by ascending troopId; equal ids return 0.
	/// </summary>
	public static int SortByID(S2CFightTroopsInfo a,S2CFightTroopsInfo b)
	{
		if(a.troopId > b.troopId)
		{
			return 1; 
		}
		else if(a.troopId < b.troopId)
		{
			return -1;
		}
		return 0;
	}
}
