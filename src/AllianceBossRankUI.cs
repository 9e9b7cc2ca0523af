/*
 * Shows kill-time rankings for alliance bosses, filtered by scope (0 alliance, 1 global), boss id
 * and degree. Initial builds one sub-item tab per part of the boss, selects the scope button and
 * selects the first tab. Selecting a tab clears cached data and requests page 1. Responses arrive
 * through the AllianceBossKillTimeRank event and are ignored unless they match the current filter.
 * Page 1 fills the own-rank row and resets the list, later pages only extend it. Pages are
 * requested lazily as the wrap content renders rows, each at most once until ClearDatas.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb ;

public class AllianceBossRankUI : ComponentBase
{
	public UIRadioButton BtnRankLocal ;
	public UIRadioButton BtnRankGlobal ;
	
	public UIScrollView SubTitleView ;
	public UIGrid GridSub ;
	private GameObject _prefabSubItem ;
	private List<AllianceBossRankSubItem> _listSubItems = new List<AllianceBossRankSubItem>() ;
	
	public WorldBossDamageItem MyRankItem ;
	
	public UIScrollView ScrollView ;
	public UIWrapContent WrapContent ;
	private UIWrapContentHelper _wrapHelper ;
	
	private S2CAllianceBossKillTimeRank _rankTimes ;
	private List<PBRanker> _listDatas ;
	
	/// <summary>
	/// Pages requested since the last ClearDatas; SendMessageForIndex checks it to avoid duplicate
	/// requests.
	/// </summary>
	private List<int> _sendMsgIds = new List<int>() ;
	private int _pageNum ;
	
	private int _serverType ;	 //0，联盟内排行榜1，全服排行榜 
	private int _bossId ;
	private int _degree ;
	
	void Awake()
	{
		_prefabSubItem = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Alliance/AllianceBossRankSubItem") ;
		// Rows per page, used as the divisor in UpdateItem when choosing the next page to request.
		_pageNum = AllianceBossMgr.GetRankPageNum() ;
	}
	
	void OnEnable()
	{
		Game.Instance.AllianceBossKillTimeRank += EventAllianceBossKillTimeRank;
	}
	void OnDisable()
	{
		Game.Instance.AllianceBossKillTimeRank -= EventAllianceBossKillTimeRank;
	}
	
	void EventAllianceBossKillTimeRank(S2CAllianceBossKillTimeRank data)
	{
		
	    // A response for another scope, boss or degree is dropped, but the loading indicator is
	    // still closed below.
	    if(IsSelectType(data.opt,data.bossId,data.degree))
		{
			_rankTimes = Game.AlliancesBossMgr.RankTimes;
			if( _rankTimes.RankPage == 1 ) 
			{
				PBRanker tempData = Game.AlliancesBossMgr.RankTimes.selfData;
				if( tempData == null )
				{
					// With no own entry, a placeholder with value 0 and rank one past the maximum
					// is shown, e.g. maximum 100 gives rank 101.
					tempData = new PBRanker();
					tempData.value = 0;
					tempData.SetRankIndex(AllianceBossMgr.GetRankMaxNum() + 1);
				}
				else
				{
					tempData.SetRankIndex(Game.AlliancesBossMgr.RankTimes.selfRank);
				}
				
				// Own row title is "(tag)name(#server)" built from the player's alliance.
				string myTitle = "("+Game.AlliancesMgr.AllianceInfo.tag +")" + Game.AlliancesMgr.AllianceInfo.name +"(#" +IdTools.GetRoleServerId(Game.AlliancesMgr.AllianceInfo.id) + ")";
				tempData.role_name = myTitle;
				
				MyRankItem.InitAllianceBossTimeItem(tempData.role_name,DateTimeExtend.ToHourMinuteSecondString((int)tempData.value),tempData.RankIndex,AllianceBossMgr.GetRankMaxNum(),true) ;
				
				SetRankListData(Game.AlliancesBossMgr.RankTimes.ranking) ;
				RefreshContent() ;
			}
			else
			{
				SetRankListData(Game.AlliancesBossMgr.RankTimes.ranking) ;
				// Later pages only raise the item count, without resetting the scroll, so the view
				// stays where the user is.
				_wrapHelper.Refresh(_listDatas.Count,-1,1,false,false) ;
			}
		}
		LittleLoading.Close() ;
	}
	
	
	
	public void Initial(int bossId,int serverType)
	{
		List<ExlRow> subRows = ExlField_AllianceBossPart.GetPartsForBossId(bossId) ;
		if(subRows == null || subRows.Count == 0)return ;
		
		AllianceBossHelper.SetListData<AllianceBossRankSubItem,ExlRow>(_listSubItems,subRows,EventGetSubItem,EventSetSubData) ;
		GridSub.Reposition() ;
        SubTitleView.ResetPosition();
		
		if(serverType == 0)BtnRankLocal.Set(true) ;
		else BtnRankGlobal.Set(true) ;
		
		int degree = subRows[0].GetRowFieldInt(ExlField_AllianceBossPart.PartGrade) ;
		SetCurrentInfo(serverType,bossId,degree) ;
		// Selecting the first tab calls ClickSubRowItem, which keeps the scope and boss set just
		// above, sets the degree again and requests page 1.
		_listSubItems[0].SetValue(true) ;
	}
	
	void SendMessageForIndex(int page)
	{
		// Pages below 1 or already requested are skipped; the page is recorded before sending, and
		// the loading indicator opened for 3 seconds is closed by the response handler.
		if(_sendMsgIds.Contains(page) || page < 1)
		    return ;
		_sendMsgIds.Add(page) ;
		AllianceBossMgr.SendMsgC2SAllianceBossKillTimeRank(_bossId,_degree,page,_serverType) ;
		LittleLoading.Open(3f) ;
	}
	
	void ClearDatas()
	{
		_sendMsgIds.Clear() ;
		Game.AlliancesBossMgr.ClearTimeRank() ;
	}
	
	private AllianceBossRankSubItem EventGetSubItem()
	{
		GameObject obj = NGUITools.AddChild(GridSub.gameObject,_prefabSubItem) ;
		AllianceBossRankSubItem item = obj.GetComponent<AllianceBossRankSubItem>() ;
		return item ;
	}
	private void EventSetSubData(AllianceBossRankSubItem item , ExlRow row)
	{
		item.SetData(row,this) ;
	}
	
	public void ClickSubRowItem(ExlRow row)
	{
		ClearDatas() ;
		SetCurrentInfo(_serverType,_bossId,row.GetRowFieldInt(ExlField_AllianceBossPart.PartGrade)) ;
		SendMessageForIndex(1) ;
	}
	
	private bool IsSelectType(int serverType,int bossId,int degree)
	{
		return _serverType == serverType && _bossId == bossId && _degree == degree ;
	}
	
	void SetCurrentInfo(int serverType,int bossId,int degree)
	{
		_serverType = serverType ;
		_bossId = bossId ;
		_degree = degree ;
	}
	
	
	private void SetRankListData(List<PBRanker> list)
	{
		_listDatas = list ;
	}
	
	
	private void RefreshContent()
	{
		// An empty list hides the wrap content instead of showing blank rows.
		if(_listDatas == null || _listDatas.Count == 0)
		{
			WrapContent.gameObject.SetActive(false) ;
			return ;
		}
		
		WrapContent.gameObject.SetActive(true) ;
		
		// The helper is created and subscribed only once, so UpdateItem isn't registered twice
		// across refreshes.
		if(_wrapHelper == null)
		{
			_wrapHelper = UIWrapContentHelper.Create(WrapContent) ;
			_wrapHelper.OnRenderEvent += UpdateItem;
		}
		
		for (int i = 0; i < WrapContent.transform.childCount; i++)
		{
			WrapContent.transform.GetChild(i).gameObject.SetActive(true) ;
		}
		_wrapHelper.ResetScroll();
		
		_wrapHelper.Refresh(_listDatas.Count,-1,1,false,false) ;
		
		ScrollView.ResetPosition() ;

	
	}
	
	
	public void OnClickClose()
	{
		WorldUIMain.Instance.CloseWindowsBase(null);
	}
	
	
	private void UpdateItem(GameObject obj,int realIndex)
	{
		// realIndex can be negative for this wrap content, so its absolute value indexes the list.
		int index = Mathf.Abs(realIndex) ;
		if(index < _listDatas.Count)
		{
			WorldBossDamageItem item = obj.GetComponent<WorldBossDamageItem>() ;
			
			PBRanker data = _listDatas[index] ;
			string name = "("+data.aliance_tag+")"+data.aliance_name +"(#"+IdTools.GetRoleServerId(data.allianceId)+")" ;
			string time = DateTimeExtend.ToHourMinuteSecondString((int)data.value) ;
            bool bSelect = data.allianceId == Game.AlliancesMgr.AllianceInfo.id;
			// Displayed rank is index plus one, and the player's own alliance is highlighted.
			item.InitAllianceBossTimeItem(name,time,index+1,99999,bSelect) ;
			
			// Requests the page containing the row five ahead; with _pageNum 20, index 14 gives
			// 19/20+1 = 1 (already sent) while index 15 gives 20/20+1 = 2, so page 2 is fetched
			// five rows before the end of page 1.
			SendMessageForIndex((index + 5) / _pageNum + 1);
		}
	}

	

	
	
	public void OnClickBtnRankLocal()
	{
		ClearDatas() ;
		// Changing scope keeps the selected boss and degree and reloads from page 1.
		SetCurrentInfo(0,_bossId,_degree) ;
		SendMessageForIndex(1) ;
	}
	
	public void OnClickBtnRankGlobal()
	{
		ClearDatas() ;
		SetCurrentInfo(1,_bossId,_degree) ;
		SendMessageForIndex(1) ;
	}
	
	
	
}
