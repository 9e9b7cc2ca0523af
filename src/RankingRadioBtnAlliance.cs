/*
 * Rebuilds an alliance ranking list whenever the game raises its alliance ranking event while this
 * object is enabled. The handler clears the table and adds one RankingItem for each Stats row
 * whose Alliance_Rank field parses to 1. Each item is filled from RankingMgr.allianceDict when the
 * dict holds the row's StatsID, and with null otherwise. The table is then repositioned and the
 * scroll view reset.
 */
using UnityEngine;

public class RankingRadioBtnAlliance : MonoBehaviour {

	public UITable table;

	private GameObject itemPrefab;
	public UIScrollView view;

	/// <summary>
	/// Each rebuild sets this to 0, so item names restart at Item0; SetObjName increments it once
	/// per child.
	/// </summary>
	private int index = 1000;
	void OnEnable()
	{
		// The prefab is loaded on every enable, before the handler is subscribed.
		itemPrefab = GameAssetCache.LoadPrefab("Prefabs/Ranking/RankingItem",false,true)as GameObject;

		Singleton<Game>.Instance.OnS2CAllianceRankingEvt += InitAllianceRank;
	}
	void OnDisable()
	{
		Singleton<Game>.Instance.OnS2CAllianceRankingEvt -= InitAllianceRank;
	}

	void InitAllianceRank(){
		LittleLoading.Close ();
		
		index = 0;
		
		NGUITools.ClearChildren (table.transform, false);
		
		ExlRow row = null;

		for (int k = 0; k < ExlDataMgr.Stats.GetRowCount(); k++) {
			row = ExlDataMgr.Stats.GetRowByIndex(k);
			if(row !=null){

				if(int.Parse(row.GetRowField(ExlField_Stats.Alliance_Rank).ToString()).Equals(1)){


					
					if(Game.RankingMgr.allianceDict.ContainsKey(int.Parse(row.GetRowField(ExlField_Stats.StatsID).ToString()))){
						
						SetObjName(NGUITools.AddChild (table.gameObject, itemPrefab)).GetComponent<RankingDetailClick>().Init(int.Parse(row.GetRowField(ExlField_Stats.StatsID).ToString()),Game.RankingMgr.allianceDict[int.Parse(row.GetRowField(ExlField_Stats.StatsID).ToString())],2,-99);
					}else{
						
						SetObjName(NGUITools.AddChild (table.gameObject, itemPrefab)).GetComponent<RankingDetailClick>().Init(int.Parse(row.GetRowField(ExlField_Stats.StatsID).ToString()),null,2,-99);
					}
				}}
		}



		
		ResetTable();
	}


	public void ResetTable(){
		table.Reposition ();
		
		if (view != null) {
			view.ResetPosition ();
		}
	}

	private GameObject SetObjName(GameObject obj){
		
		obj.name = "Item" + index;
		
		index ++;
		
		return obj;
	}
}
