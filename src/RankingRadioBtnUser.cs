/*
 * Rebuilds the player ranking list on the game's player ranking event while enabled. Each Stats
 * row whose If_Rank field parses to 1 gets a RankingItem. The item is initialized with the
 * userDict entry for its StatsID when one exists and with null otherwise. Items are named Item0,
 * Item1 and so on in row order, then the table and the optional scroll view are repositioned.
 */
using UnityEngine;

public class RankingRadioBtnUser : MonoBehaviour {

	public UITable table;

	private GameObject itemPrefab;
	public UIScrollView view;

	private int index = 1000;

	void Awake()
	{

		// The prefab is loaded once in Awake, so it is ready before OnEnable subscribes the
		// handler that instantiates it.
		itemPrefab = GameAssetCache.LoadPrefab("Prefabs/Ranking/RankingItem",false,true)as GameObject;
	}

	void OnEnable()
	{

		Singleton<Game>.Instance.OnS2CPlayerRankingEvt += Instance_OnS2CRankingEvt;

	}
	void Instance_OnS2CRankingEvt()
	{
		LittleLoading.Close ();
		
		index = 0;
		
		NGUITools.ClearChildren (table.transform, false);
		
		ExlRow row = null;

		for (int k = 0; k < ExlDataMgr.Stats.GetRowCount(); k++) {
			row = ExlDataMgr.Stats.GetRowByIndex(k);
			if(row !=null){

				// int.Parse throws if the field text is not an integer, which stops the rebuild
				// before ResetTable runs.
				if(int.Parse(row.GetRowField(ExlField_Stats.If_Rank).ToString()).Equals(1))
				{

					if(Game.RankingMgr.userDict.ContainsKey(int.Parse(row.GetRowField(ExlField_Stats.StatsID).ToString())))
					{

						GameObject obj = NGUITools.AddChild (table.gameObject, itemPrefab);

						obj.GetComponent<RankingDetailClick>().Init(int.Parse(row.GetRowField(ExlField_Stats.StatsID).ToString()),Game.RankingMgr.userDict[int.Parse(row.GetRowField(ExlField_Stats.StatsID).ToString())],1,-99);

						obj.name = "Item" + index;
						
						index ++;
					}else{

						GameObject obj = NGUITools.AddChild (table.gameObject, itemPrefab);

						obj.GetComponent<RankingDetailClick>().Init(int.Parse(row.GetRowField(ExlField_Stats.StatsID).ToString()),null,1,-99);
						
						obj.name = "Item" + index;
						
						index ++;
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
	void OnDisable()
	{
		Singleton<Game>.Instance.OnS2CPlayerRankingEvt -= Instance_OnS2CRankingEvt;
	}
}
