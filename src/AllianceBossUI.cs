/*
 * Main alliance boss window: a centred grid with one AllianceBossItem per boss, the mode list of
 * the centred boss, and the alliance's active points. Init requests boss infos, and the
 * AllianceBossInfos event then starts LoadAllItems to build the grid. Centring an item fills the
 * name, description and modes and records the boss id the rank button opens. The boss-info event
 * refreshes every model and the change event refreshes the points. These three events are
 * subscribed only while the window is enabled.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AllianceBossUI : ComponentBase
{
	public UILabel LabBossName ;
	public UILabel LabDesc ;
	public UILabel LabPoint ;
	public UIGrid GridParent ;
	public UIGrid GridModes ;
	public UILabel  LabActivePointHas ;
	
	public UIScrollView ScrollView ;
	private UICenterOnChild _gridParentCenter ;
	
	private GameObject _prefabModesItem ;
	private GameObject _prefabItem ;
	
	private int _currentSelectBossId ;
	private List<AllianceBossItem> _listItems = new List<AllianceBossItem>() ;
	private List<AllianceBossModesItem> _listModesItems = new List<AllianceBossModesItem>() ;
	void Awake ()
	{
		_prefabItem = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Alliance/AllianceBossItem") ;
		_prefabModesItem = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Alliance/AllianceBossModesItem") ;
		_gridParentCenter = GridParent.GetComponent<UICenterOnChild>() ;
		// Subscribed in Awake, so every recentre of the grid, including CenterOn in LoadAllItems,
		// updates the side panels.
		_gridParentCenter.onCenter += EventCenterItem ;
	}
	
	public void Init()
	{
		AllianceBossMgr.SendMsgBossInfos() ;
	}
	
	void OnEnable()
	{
		Game.Instance.AllianceBossChange += EventAllianceBossChange;
		Game.Instance.AllianceBossInfos += EventAllianceBossInfos ;
		Game.Instance.AllianceBossInfo += EventAllianceBossInfo ;
	}
	void OnDisable()
	{
		Game.Instance.AllianceBossChange -= EventAllianceBossChange;
		Game.Instance.AllianceBossInfos -= EventAllianceBossInfos ;
		Game.Instance.AllianceBossInfo -= EventAllianceBossInfo ;
	}
	
	
	void EventAllianceBossChange(int value)
	{
		RefreshActivePoint() ;
	}
	
	void EventAllianceBossInfos()
	{
		StartCoroutine(LoadAllItems()) ;
	}
	
	void EventAllianceBossInfo()
	{
		for (int i = 0; i < _listItems.Count; i++)
		{
			// Each item re-reads battle info; inactive items return early inside
			// RefreshMonsterInfo.
			_listItems[i].RefreshMonsterInfo() ;
		}
	}
	
	
	
	
	void EventCenterItem(GameObject obj)
	{
		if(obj == null) return ;
		
		AllianceBossItem bossItem = obj.GetComponent<AllianceBossItem>() ;
		if(bossItem == null) return ;
		
		// The name comes from the part row and the description from the boss row of the centred
		// item.
		string nameStr = ExlDataMgr.GetTranslation(bossItem.ExlRowDataPart.GetRowField(ExlField_AllianceBossPart.PartName).ToString()) ;
		AllianceBossHelper.SetLableText(LabBossName,nameStr) ;
		
		string descStr = ExlDataMgr.GetTranslation(bossItem.ExlRowDataBoss.GetRowField(ExlField_AllianceBoss.Info).ToString());
		AllianceBossHelper.SetLableText(LabDesc,descStr) ;
		
		
		int bossId = bossItem.ExlRowDataBoss.GetRowFieldInt(ExlField_AllianceBoss.BossID) ;
		
		List<ExlRow> subRows = ExlField_AllianceBossPart.GetPartsForBossId(bossId) ;
		AllianceBossHelper.SetListData<AllianceBossModesItem,ExlRow>(_listModesItems,subRows,EventGetModesItem,EventSetModesData) ;
		GridModes.Reposition() ;
		
		
		RefreshActivePoint() ;
		
		// Read by OnClickBtnRank; it stays 0 until an item has been centred.
		_currentSelectBossId = bossId;
		
		
	}
	
	
	void RefreshActivePoint()
	{
		
		
		// Text 2001226 is a format string filled with the alliance's formatted active points.
		string pointStr = string.Format(ExlDataMgr.GetText(2001226),GameCoinUtil.ToQianFenHaoString(Game.AlliancesBossMgr.GetAllianceActivePoint())) ;
			
		AllianceBossHelper.SetLableText(LabActivePointHas,pointStr);
		
	}
	
	
	
	
	IEnumerator LoadAllItems()
	{
		List<ExlRow> monsterRows = new List<ExlRow>();
		
		ExlRow[] bossRows = ExlDataMgr.AllianceBoss.RowList ;
		int currentMonsterId = -1 ;
		int currentPartId = -1 ;
		int currentBossId = -1 ;
		int currentIndex = 0 ;
		
		
		// A running battle with a non-zero boss id selects that boss; otherwise the boss of the
		// highest passed part is used, and if none resolves currentBossId stays -1 and the first
		// item is centred.
		if(Game.AlliancesBossMgr.BossBattleInfo != null && Game.AlliancesBossMgr.BossBattleInfo.bossId != 0)													// 当前进行中的部位
		{
			currentBossId = Game.AlliancesBossMgr.BossBattleInfo.bossId ;
			currentPartId = Game.AlliancesBossMgr.BossBattleInfo.partId ;

            currentMonsterId = Game.AlliancesBossMgr.BossBattleInfo.monsterId;
		}
		else
		{
			ExlRow partRow = ExlDataMgr.AllianceBossPart.GetRowById(Game.AlliancesBossMgr.GetPassMaxPartId()) ;
			if(partRow != null)
			{
				currentBossId = partRow.GetRowFieldInt(ExlField_AllianceBossPart.BossID);
			}
		}
		
		
		// Each boss adds the first monster of its first part; bosses lacking parts or monsters are
		// skipped, so for bosses A, B, C with B skipped and C current, currentIndex is 1.
		for (int i = 0; i < bossRows.Length; i++)
		{
			ExlRow monsterRow = null ;
			int tempBossId = bossRows[i].GetRowFieldInt(ExlField_AllianceBoss.BossID) ;
			
			List<ExlRow> subRows = ExlField_AllianceBossPart.GetPartsForBossId(tempBossId) ;
			if(subRows.Count == 0)continue ;
			
			int tempPartId = subRows[0].GetRowFieldInt(ExlField_AllianceBossPart.BossPartID) ;
			
			List<ExlRow> monsterRows1 = ExlField_AllianceBossMonster.GetDatasForPartId(tempPartId);
			if(monsterRows1.Count == 0)continue ;	
			
			if(currentBossId == tempBossId ) currentIndex = monsterRows.Count ;
			
			monsterRows.Add(monsterRows1[0]) ;
		}
		
		
		
		AllianceBossHelper.SetListData<AllianceBossItem,ExlRow>(_listItems,monsterRows,EventGetItem,EventSetData) ;
		
		_gridParentCenter.Recenter() ;
		GridParent.Reposition() ;
		ScrollView.ResetPosition() ;
		
		// CenterOn waits until frame end, after the Reposition and ResetPosition calls above.
		yield return new WaitForEndOfFrame() ;
		// Guards the case where no boss produced an item.
		if(currentIndex < _listItems.Count)
			_gridParentCenter.CenterOn(_listItems[currentIndex].transform) ;
	}
	
	
	
	private AllianceBossItem EventGetItem()
	{
		GameObject obj = NGUITools.AddChild(GridParent.gameObject,_prefabItem) ;
		AllianceBossItem item = obj.GetComponent<AllianceBossItem>() ;
		return item ;
	}
	private void EventSetData(AllianceBossItem item , ExlRow monsterRow)
	{
		item.SetData(monsterRow) ;
	}
	
	
	
	private AllianceBossModesItem EventGetModesItem()
	{
		GameObject obj = NGUITools.AddChild(GridModes.gameObject,_prefabModesItem) ;
		AllianceBossModesItem item = obj.GetComponent<AllianceBossModesItem>() ;
		return item ;
	}
	private void EventSetModesData(AllianceBossModesItem item , ExlRow row)
	{
		item.SetData(row) ;
	}
	
	
	public void OnClickBtnTipsDesc()
	{
		DesTipMgr.OnenTip(ExlDataMgr.GetText(7005),ExlDataMgr.GetText(2001387),gameObject,new Vector3(0,130,0),true,true) ;
	}
	
	public void OnClickBtnRank()
	{
		// The rank window opens on alliance scope 0 for the boss last centred.
		ComponentBase cmp = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Alliance/AllianceBossRankUI", 0);
		(cmp as AllianceBossRankUI).Initial(_currentSelectBossId,0) ;
	}
	
	
	
	
	
}
