/*
 * Ranking window with two tabs, players and alliances, each backed by its own table inside a
 * scroll view. InitUI opens a loading indicator, sends the rankings request and selects the player
 * tab. The server reply events are subscribed only while the window is enabled; each one rebuilds
 * the matching table from Stats rows and closes the indicator. clickType remembers the selected
 * tab so that OnEnable can reselect it.
 */
using UnityEngine;

/// <summary>
/// 排行榜界面
/// </summary>

public class RankingUI : ComponentBase {

	public UIRadioButton					WorldBtn;		//玩家排行按钮
	public UILabel							WorldBtnLabel;
	public UIRadioButton					AllianceBtn;	//联盟排行按钮
	public UILabel							AllianceBtnLabel;
	public GameObject						WorldRankPanel;	//玩家排行页面
	public GameObject						AllianceRankPanel;//联盟排行页面
	public GameObject						worldTalbe;
	public GameObject						allianceTable;


	/// <summary>
	/// Holds 0 before any tab is picked, 1 for players, 2 for alliances, and -1 after a disable.
	/// </summary>
	private int 							clickType;

	private GameObject 						itemPrefab;
	
	/// <summary>
	/// Both rebuilds share this counter, and each resets it to 0, so names in each table start at
	/// Item0.
	/// </summary>
	private int 							index = 0;

	void Awake()
	{
		itemPrefab = GameAssetCache.LoadPrefab("Prefabs/Ranking/RankingItem",false,true) as GameObject;

		gameObject.GetComponentInChildren<CommonUITitleSmall> ().Init (ExlDataMgr.GetText (3400));			
	}

	void OnEnable()
	{

		Singleton<Game>.Instance.OnS2CAllianceRankingEvt += InitAllianceRank;
		Singleton<Game>.Instance.OnS2CPlayerRankingEvt += Instance_OnS2CRankingEvt;

		// After a disable clickType is -1, so none of these branches runs on the next enable until
		// a tab is selected again.
		if(clickType==1){
			OnClickWorld();
		}else if(clickType==2){
			OnClickAlliance();
		}else if(clickType==0){
			// This branch is reached only before any tab has been selected and before the first
			// disable.
			WorldRankPanel.transform.position = new Vector3(0,-10,0);
		}
	}

	void OnDisable()
	{
		Singleton<Game>.Instance.OnS2CAllianceRankingEvt -= InitAllianceRank;
		Singleton<Game>.Instance.OnS2CPlayerRankingEvt -= Instance_OnS2CRankingEvt;
		clickType = -1;
	}

	void Start () {
	
	}

	public override void InitUI (params object[] paramsList)
	{
		Init ();
		OnClickWorld ();
	}

	public void Init()
	{
		LittleLoading.Open(10);

		GameSendMsg.C2SSendRankings();
	}

	private void OnClickWorld()
	{
		clickType = 1;
		WorldBtn.Set(true);
		AllianceBtn.Set(false);
		WorldRankPanel.SetActive(true);
		AllianceRankPanel.SetActive(false);
		Singleton<Game>.Instance.ChangeRadioButton(0,WorldBtn.gameObject,120);
		Singleton<Game>.Instance.ChangeRadioButton(1,AllianceBtn.gameObject,120);
		ResetWorldTable();
	}
	private void OnClickAlliance()
	{
		// Without an alliance, the radio buttons are forced back to the player tab and the join
		// tips open; clickType and the panels keep their previous state.
		if(!Game.AlliancesMgr.AllianceState)
		{
			WorldBtn.Set(true);
			AllianceBtn.Set(false);
			AllianceMgr.OpenAllianceJoinTipsUI(false);
		}else{
			clickType = 2;
			WorldBtn.Set(false);
			AllianceBtn.Set(true);
			AllianceRankPanel.SetActive(true);
			WorldRankPanel.SetActive(false);

			Singleton<Game>.Instance.ChangeRadioButton(1,WorldBtn.gameObject,120);
			Singleton<Game>.Instance.ChangeRadioButton(0,AllianceBtn.gameObject,120);

			ResetAllianceTable();
		}
	}







	void InitAllianceRank(){
		LittleLoading.Close ();
		
		index = 0;
		
		NGUITools.ClearChildren (allianceTable.transform, false);
		
		ExlRow row = null;

		for (int k = 0; k < ExlDataMgr.Stats.GetRowCount(); k++) {
			row = ExlDataMgr.Stats.GetRowByIndex(k);
			if(row !=null){

				if(int.Parse(row.GetRowField(ExlField_Stats.Alliance_Rank).ToString()).Equals(1)){


					
					if(Game.RankingMgr.allianceDict.ContainsKey(int.Parse(row.GetRowField(ExlField_Stats.StatsID).ToString()))){
						
						SetObjName(NGUITools.AddChild (allianceTable.gameObject, itemPrefab)).GetComponent<RankingDetailClick>().Init(int.Parse(row.GetRowField(ExlField_Stats.StatsID).ToString()),Game.RankingMgr.allianceDict[int.Parse(row.GetRowField(ExlField_Stats.StatsID).ToString())],2,-99);
					}else{
						
						SetObjName(NGUITools.AddChild (allianceTable.gameObject, itemPrefab)).GetComponent<RankingDetailClick>().Init(int.Parse(row.GetRowField(ExlField_Stats.StatsID).ToString()),null,2,-99);				
					}
				}}
		}


		ResetAllianceTable();

	}

	void Instance_OnS2CRankingEvt()
	{
		LittleLoading.Close ();
		
		index = 0;
		
		NGUITools.ClearChildren (worldTalbe.transform, false);
		
		ExlRow row = null;

		for (int k = 0; k < ExlDataMgr.Stats.GetRowCount(); k++) {
			row = ExlDataMgr.Stats.GetRowByIndex(k);
			if(row !=null){

				// Unlike the alliance list, a row gets an item only when userDict holds its
				// StatsID, so ranks without data produce nothing.
				if( int.Parse (row.GetRowField (ExlField_Stats.If_Rank).ToString ()).Equals (1) && Game.RankingMgr.userDict.ContainsKey (int.Parse (row.GetRowField (ExlField_Stats.StatsID).ToString ()))) {
					
					GameObject obj = NGUITools.AddChild (worldTalbe.gameObject, itemPrefab);
					
					obj.GetComponent<RankingDetailClick>().Init(int.Parse(row.GetRowField(ExlField_Stats.StatsID).ToString()),Game.RankingMgr.userDict[int.Parse(row.GetRowField(ExlField_Stats.StatsID).ToString())],1,-99);
					
					obj.name = "Item" + index;
					
					index ++;
				}
			}
		}
	
		
		ResetWorldTable();
	}


	public void ResetWorldTable(){
		worldTalbe.GetComponent<UITable> ().Reposition ();
		
		// The scroll view is taken from the table's parent transform, not from a serialized field.
		worldTalbe.transform.parent.GetComponent<UIScrollView>().ResetPosition();
	}
	public void ResetAllianceTable(){
		allianceTable.GetComponent<UITable> ().Reposition ();
		
		allianceTable.transform.parent.GetComponent<UIScrollView>().ResetPosition();
	}
	
	
	private GameObject SetObjName(GameObject obj){
		
		obj.name = "Item" + index;
		
		index ++;
		
		return obj;
	}
	
}
