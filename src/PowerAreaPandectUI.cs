/*
 * Drives a slide-up panel with three tabs: a summary of bonuses granted by heroes in all
 * power-area buildings, a filterable scrolling list of those heroes, and a paged hero ranking
 * fetched from the server. Each tab click raises the panel with a tween, switches the matching
 * content root and label colors, then fills its rows from pools that reuse inactive items before
 * instantiating a prefab. The hero list is rebuilt from Game.PowerAreaMgr.BuildingList, filtered
 * by per-building menu toggles and drawn through a wrap-content helper. Ranking pages arrive
 * through a server event that is subscribed only while the component is enabled.
 */
using UnityEngine;
using System.Collections.Generic;

public class PowerAreaPandectUI : MonoBehaviour 
{
	public GameObject Back;

	public UILabel title;                        //标题文本

	[HideInInspector]
	public Vector3 V3From =  new Vector3(0, -580, 0);
	Vector3 V3To = Vector3.zero;

	public TweenPosition TP;
	/// <summary>
	/// This flag guards ShowPanel, ClosePanel and DisablePanel, so each tween plays only on a real
	/// change of state.
	/// </summary>
	private bool PanelShow = false;

	public GameObject BufferObj;

	public GameObject GeniusObj;

	public GameObject RankObj;

	public GameObject ObjTitleNode;                 //武将SV上面Node
	
	public UIRadioButton[] RadioButton;             //上面选项
	
	public UILabel[] BtnLabel;

	public UIScrollView BufferSV;

	public UIScrollView GeniusSV;

	public UIScrollView RankSV;

	public UITable BufferTable;

	private GameObject BufferItemPrefab;

	private List<PowerAreaPandectBufferItem> BufferList = new List<PowerAreaPandectBufferItem>();

	public GameObject GeniusTable;

	private GameObject GeniusPrefab;

	private List<PowerAreaPandectGeniusItem> GeniusUIList = new List<PowerAreaPandectGeniusItem>();

	/// <summary>
	/// Maps a building id to its visible flag for the hero list; a building with no entry counts as
	/// shown.
	/// </summary>
	private Dictionary<int, bool> GeniusMenuShowIdMap = new Dictionary<int, bool>();

	public UIGrid GeniusGridMenu;

	private GameObject GeniusMenuPrefab;

	private List<PowerAreaPandectGeniusMenuItem> GeniusMenuList;

	public GameObject NewObj;

	/// <summary>
	/// This is the color for tab labels that are not selected; the chosen tab's label turns white.
	/// </summary>
	private Color DarkBlue = new Color(94.0f / 255.0f, 131.0f / 255.0f, 141.0f / 255.0f, 1.0f);
	private Color Yellow = new Color(254.0f/255.0f,193.0f/255.0f,8.0f/255.0f,255.0f/255.0f);
	private Color Gray = new Color(92.0f/255.0f,95.0f/255.0f,107.0f/255.0f,211.0f/255.0f);
	private Color DackGray = new Color(53.0f/255.0f,53.0f/255.0f,56.0f/255.0f,221.0f/255.0f);

	public UITable RankTable;

	private GameObject RankPrefab;

	private List<PowerAreaPandectRankItem> RankList = new List<PowerAreaPandectRankItem>();

	/// <summary>
	/// The one-based ranking page last requested. maxCount caps requests at 50 rows, so with
	/// OneTimeCount at 10, at most pages 1 to 5 are fetched.
	/// </summary>
	private int GeniusRankPage = 1;

	int maxCount = 50;
	
	
	/// <summary>
	/// Every handler added here is removed in OnDisable, so a disabled panel receives no refresh or
	/// ranking events.
	/// </summary>
	void OnEnable()
	{
		Game.Instance.FireAPowerAreaHero += FireAHero;

		Game.Instance.S2CGetGeniusRankEve += GetRank;

		Game.Instance.PowerAreaGeniusFuseEve += RefresFuseResult;

		Game.Instance.EventAppraiseHero += RefresAppraiseResult;

        Game.Instance.GetEventAPowerAreaHero += RefresGetEventAPowerAreaHero;

		SetIfHaveNewObj();
	}

	void OnDisable()
	{
		Game.Instance.FireAPowerAreaHero -= FireAHero;

		Game.Instance.S2CGetGeniusRankEve -= GetRank;

		Game.Instance.PowerAreaGeniusFuseEve -= RefresFuseResult;

		Game.Instance.EventAppraiseHero -= RefresAppraiseResult;

        Game.Instance.GetEventAPowerAreaHero -= RefresGetEventAPowerAreaHero;
	}

    void RefresGetEventAPowerAreaHero(net_pb.PBPeculiarMemberInfo info)
    {
        SetIfHaveNewObj();
    }

	public void SetIfHaveNewObj()
	{
		if(NewObj != null)
		{
			NewObj.SetActive(Game.PowerAreaMgr.HaveNewMemberFromItem());
		}
	}

	/// <summary>
	/// 初始化
	/// </summary>
	public void InitPowerAreaPandectUI()
	{
		// Puts the panel at its hidden offset without tweening, clears all tab buttons and label
		// highlights, and builds the building filter menu if it does not exist yet.
		SetIfHaveNewObj();

		TP.transform.localPosition = V3From;

		Back.SetActive(false);
		PanelShow = false;
		for(int i = 0;i < RadioButton.Length;i++)
		{
			RadioButton[i].Set(false);
		}

		SetTextColor(-1);

		InitialGeniusMenu();
	}

	public void ClickBuffer()
	{
		title.text = ExlDataMgr.GetText(2000525);

		// The row index restarts at zero for each rebuild and is passed to each row as it is
		// filled.
		BufferIndex = 0;

		ShowPanel();

		ObjTitleNode.SetActive(true);

		BufferObj.SetActive(true);
		
		HideGenius();

		RankObj.SetActive(false);

		SetTextColor(0);

		// Earlier rows are hidden rather than destroyed, so GetBufferItem can reuse them.
		for(int j = 0; j < BufferList.Count; j++)
		{
			if (BufferList[j].gameObject.activeSelf)
			{
				BufferList[j].gameObject.SetActive(false);
			}
		}

		for(int i = 0; i < Game.PowerAreaMgr.BuildingList.Count; i++)
		{
			net_pb.PBPeculiarBuildInfo buildinginfo = Game.PowerAreaMgr.BuildingList[i];

			// In JudgeOneGenius, each geniusIds entry is matched against the memberId values of
			// the same building's members.
			for(int j = 0;j < buildinginfo.geniusIds.Count;j ++)
			{
				JudgeOneGenius(buildinginfo, buildinginfo.geniusIds[j]);
			}
		}

		// The table is repositioned after filling so the new rows are laid out, and the scroll
		// view returns to its start.
		BufferTable.Reposition();

		BufferSV.ResetPosition();
	}

	private int BufferIndex = 0;

	/// <summary>
	/// Finds the building member whose memberId equals the given id, reads that member's genius
	/// table row and offers its three bonus slots. A zero id is skipped, and a missing table row
	/// ends the search.
	/// </summary>
	private void JudgeOneGenius(net_pb.PBPeculiarBuildInfo buildinginfo, int geniusId)
	{
		if(geniusId == 0)
		{
			return;
		}

		for(int i = 0; i < buildinginfo.members.Count;i++)
		{ 
			if(buildinginfo.members[i].memberId == geniusId)
			{
				int geuniusId = buildinginfo.members[i].geniusId;
				
				ExlRow exlRow = ExlDataMgr.Genius.GetRowById(geuniusId);
				
				if(exlRow == null)
				{
					return;
				}

				JudgeIfAddBufferItem((int)exlRow.GetRowField(ExlField_Genius.BonusID_1), (int)exlRow.GetRowField(ExlField_Genius.ValueID_1), (int)buildinginfo.members[i].talent, buildinginfo.members[i].level, (float)exlRow.GetRowField(ExlField_Genius.Arg_1), (int)exlRow.GetRowField(ExlField_Genius.ResQua_1));

				JudgeIfAddBufferItem((int)exlRow.GetRowField(ExlField_Genius.BonusID_2), (int)exlRow.GetRowField(ExlField_Genius.ValueID_2), (int)buildinginfo.members[i].talent, buildinginfo.members[i].level, (float)exlRow.GetRowField(ExlField_Genius.Arg_2), (int)exlRow.GetRowField(ExlField_Genius.ResQua_2));

				JudgeIfAddBufferItem((int)exlRow.GetRowField(ExlField_Genius.BonusID_3), (int)exlRow.GetRowField(ExlField_Genius.ValueID_3), (int)buildinginfo.members[i].talent, buildinginfo.members[i].level, (float)exlRow.GetRowField(ExlField_Genius.Arg_3), (int)exlRow.GetRowField(ExlField_Genius.ResQua_3));
			}
		}	
	}

	private void JudgeIfAddBufferItem(int boostid, int boostvalue, int talent, int level, float arg, int quality)
	{
		// The table boost is scaled by the slot's argument and truncated to an integer; a slot
		// that comes out as zero adds no row.
		int value = (int)(ExlField_GeniusValue.GetBoostValue(boostvalue, talent, level) * arg);

		if(value == 0)
		{
			return;
		}

		// Value type 0 is shown as a whole number through ToQianFenHaoString. Any other type is
		// read in hundredths of a percent, so 1250 becomes "12.5%".
		if(ExlField_RoleBoosts.GetValueType(boostid) == 0)
		{
			AddBufferItem(ExlField_RoleBoosts.GetBoostsName(boostid),GameCoinUtil.ToQianFenHaoString(value));
		}
		else
		{
			AddBufferItem(ExlField_RoleBoosts.GetBoostsName(boostid), (value/100.0f) + "%");
		}
	}

	private void AddBufferItem(string buffername, string value)
	{
		PowerAreaPandectBufferItem item = GetBufferItem();
		
		item.InitBuffer(buffername, value, BufferIndex);

		BufferIndex++;
	}

	/// <summary>
	/// Reuses the first inactive pooled row. Only when every row is in use is a new one created
	/// under BufferTable, from a prefab that is loaded once and cached.
	/// </summary>
	private PowerAreaPandectBufferItem GetBufferItem()
	{
		for(int i = 0;i < BufferList.Count;i++)
		{
			if (!BufferList[i].gameObject.activeSelf)
			{
				BufferList[i].gameObject.SetActive(true);						
				return BufferList[i];
			}
		}
		
		if (null == BufferItemPrefab)
		{	
			BufferItemPrefab = GameAssetCache.LoadPrefab("Prefabs/PowerArea/PowerAreaPandectBufferItem", false) as GameObject;
		}
		GameObject uiObj = NGUITools.AddChild(BufferTable.gameObject, BufferItemPrefab);					
		PowerAreaPandectBufferItem ui = uiObj.GetComponent<PowerAreaPandectBufferItem>();
		BufferList.Add(ui);
		
		return ui;
	}

	private void FireAHero()
	{
		RefreshGenius(true);
	}

	public void ClickGenius()
	{
		title.text = ExlDataMgr.GetText(2000526);

		ShowPanel();

		BufferObj.SetActive(false);

		GeniusObj.SetActive(true);

		RankObj.SetActive(false);

		ObjTitleNode.SetActive(false);

		SetTextColor(1);

		// Clears the building filter, so each opening of this tab starts with every building's
		// heroes listed.
		ResetShowMenuId();

		RefreshGenius(true);
	}

	/// <summary>
	/// Leaving the hero tab clears both new-member flags and updates the new marker.
	/// </summary>
	private void HideGenius()
	{
		GeniusObj.SetActive(false);

		Game.PowerAreaMgr.SetNewMemberFalse();

		Game.PowerAreaMgr.SetNewMemberFromItemFalse();

		SetIfHaveNewObj();
	}

	/// <summary>
	/// Rebuilds HaveGeniusList from every member of each building that is not filtered out, sorts
	/// it and hands it to the wrap content. RePosition chooses whether the scroll returns to its
	/// start.
	/// </summary>
	private void RefreshGenius(bool RePosition)
	{
		for(int j = 0; j < GeniusUIList.Count; j++)
		{
			if (GeniusUIList[j].gameObject.activeSelf)
			{
				GeniusUIList[j].gameObject.SetActive(false);
			}
		}

		if(HaveGeniusList.Count != 0)
		{
			HaveGeniusList.Clear();
		}

		for(int i = 0; i < Game.PowerAreaMgr.BuildingList.Count; i++)
		{
			net_pb.PBPeculiarBuildInfo buildinginfo = Game.PowerAreaMgr.BuildingList[i];

			// Only an explicit false entry hides a building.
			if (GeniusMenuShowIdMap.ContainsKey(buildinginfo.buildId) && !GeniusMenuShowIdMap[buildinginfo.buildId])
			{
				continue;
			}

			for(int j = 0; j < buildinginfo.members.Count; j++)
			{
				GeniusClass gc = new GeniusClass();

				gc.Info = buildinginfo.members[j];

				gc.Appoint = Game.PowerAreaMgr.IfAppointByGeniusId(buildinginfo, buildinginfo.members[j].memberId);

				// Experience is true only for the building's upgrade member, and only while that
				// member's level is below the building level, such as level 4 in a level 5
				// building.
				gc.Experience = buildinginfo.upgradeId == gc.Info.memberId && gc.Info.level < buildinginfo.buildLevel; 

				HaveGeniusList.Add(gc);
			}
		}

		HaveGeniusList.Sort(SortGenius);
	
		// AllHeroInfoList is refilled in the sorted order, so its positions match the indices
		// given to rows and later passed to ClickGeniusByIndex.
		if(AllHeroInfoList.Count != 0)
		{
			AllHeroInfoList.Clear();
		}

		AddAllGeinus(RePosition);
	}

	/// <summary>
	/// Pairs a member record with the appoint and experience flags that RefreshGenius works out for
	/// it.
	/// </summary>
	public class GeniusClass
	{
		public net_pb.PBPeculiarMemberInfo Info;

		public bool Appoint;

		public bool Experience;
	}

	private void AddAllGeinus(bool RePosition)
	{
		int setGeniusCount = HaveGeniusList.Count;

		for (int i = 0; i < HaveGeniusList.Count; i++)
		{
			AllHeroInfoList.Add(HaveGeniusList[i].Info);
		}

		// The helper is created and subscribed once; later calls only refresh it, so UpdateItem is
		// never attached twice.
		if(wrapHelper == null) 
		{
			wrapHelper = UIWrapContentHelper.Create(Wrapcontent);
			wrapHelper.OnRenderEvent += UpdateItem;
		}

		// The children are reactivated before the refresh, so every wrap slot can be rendered
		// again.
		for (int i = 0; i < Wrapcontent.transform.childCount; ++i)
		{
			Wrapcontent.transform.GetChild(i).gameObject.SetActive(true);
		}

		if(RePosition)
		{
			wrapHelper.ResetScroll();
		}

		wrapHelper.Refresh(AllHeroInfoList.Count, -1, 1, false, false);

		SetIfHaveNewObj();
	}

	void UpdateItem(GameObject obj, int realIndex)
	{
		// The absolute value maps negative indices from the wrap content onto list positions, so
		// -3 becomes 3. Indices past the end leave the slot as it is.
		int Index = Mathf.Abs(realIndex);

		if (Index < HaveGeniusList.Count)
		{
			PowerAreaPandectGeniusItem item = obj.GetComponent<PowerAreaPandectGeniusItem>();

			net_pb.PBPeculiarMemberInfo info = HaveGeniusList[Index].Info; 
			
			item.InitPowerAreaPandectGeniusItem(this, HaveGeniusList[Index].Info, HaveGeniusList[Index].Appoint, HaveGeniusList[Index].Experience, Index);
			
			GeniusUIList.Add(item);
		}	
	}

	/// <summary>
	/// Orders by talent from high to low, then level from high to low, then genius id from low to
	/// high. For example, two talent-5 heroes at levels 8 and 10 put the level 10 hero first.
	/// </summary>
	private int SortGenius(GeniusClass a, GeniusClass b)
	{
		if (a.Info.talent < b.Info.talent)
		{
			return 1;
		}
		else if (a.Info.talent > b.Info.talent)
		{
			return -1;
		}

		if (a.Info.level < b.Info.level)
		{
			return 1;
		}
		else if (a.Info.level > b.Info.level)
		{
			return -1;
		}

		if(a.Info.geniusId < b.Info.geniusId)
		{
			return -1;
		}
		else if(a.Info.geniusId > b.Info.geniusId)
		{
			return 1;
		}
		
		return 0;
	}

	private UIWrapContent wrapcontent;

	public UIWrapContent Wrapcontent;
	
	private UIWrapContentHelper wrapHelper; 

	private List<net_pb.PBPeculiarMemberInfo> AllHeroInfoList = new List<net_pb.PBPeculiarMemberInfo>();

	private List<GeniusClass> HaveGeniusList = new List<GeniusClass>();

	private PowerAreaPandectGeniusItem GetGeniusitem()
	{
		for(int i = 0;i < GeniusUIList.Count;i++)
		{
			if (!GeniusUIList[i].gameObject.activeSelf)
			{
				GeniusUIList[i].gameObject.SetActive(true);						
				return GeniusUIList[i];
			}
		}
		
		if (null == GeniusPrefab)
		{	
			GeniusPrefab = GameAssetCache.LoadPrefab("Prefabs/PowerArea/PowerAreaPandectGeniusItem", false) as GameObject;
		}
		GameObject uiObj = NGUITools.AddChild(GeniusTable.gameObject, GeniusPrefab);					
		PowerAreaPandectGeniusItem ui = uiObj.GetComponent<PowerAreaPandectGeniusItem>();
		GeniusUIList.Add(ui);
		
		return ui;
	}

	/// <summary>
	/// Opens the detail window on the full sorted list at the clicked position, so the window can
	/// step through the other heroes.
	/// </summary>
	public void ClickGeniusByIndex(int index)
	{
		ComponentBase obj = WorldUIMain.Instance.OpenWindowsBase("Prefabs/PowerArea/PowerAreaHeroDetailUI", 0);

		PowerAreaHeroDetailUI ui = (PowerAreaHeroDetailUI)obj;

		ui.InitAllBuildingHaveGenius(index, AllHeroInfoList);

		SetIfHaveNewObj();
	}

	/// <summary>
	/// 菜单
	/// </summary>
	public void InitialGeniusMenu() 
	{
		// The menu is built only once; later calls keep the existing items and their filter state.
		if(GeniusMenuList != null)
			return;

		GeniusMenuList = new List<PowerAreaPandectGeniusMenuItem> ();
		if (null == GeniusMenuPrefab)
		{	
			GeniusMenuPrefab = GameAssetCache.LoadPrefab("Prefabs/PowerArea/PowerAreaPandectGeniusMenuItem", false) as GameObject;
			if(null == GeniusMenuPrefab)
				return;
		}

		for(int i = 0; i < Game.PowerAreaMgr.BuildingList.Count; i++)
		{
			net_pb.PBPeculiarBuildInfo buildinginfo = Game.PowerAreaMgr.BuildingList[i];
			GameObject uiObj = NGUITools.AddChild(GeniusGridMenu.gameObject, GeniusMenuPrefab);
			PowerAreaPandectGeniusMenuItem item = uiObj.GetComponent<PowerAreaPandectGeniusMenuItem>();
			// Each building gets one toggle and a visible entry in GeniusMenuShowIdMap, added
			// without refreshing the list.
			item.SetValue(true);
			item.Initial(buildinginfo,this);

			AdditionMenuId(buildinginfo.buildId,true,false);

			GeniusMenuList.Add(item);
		}
		GeniusGridMenu.Reposition ();
	}

	/// <summary>
	/// Adds or overwrites the building's visible flag; only isRefreshView triggers a rebuild of the
	/// hero list.
	/// </summary>
	public void AdditionMenuId(int id, bool value,bool isRefreshView)
	{
		if (!GeniusMenuShowIdMap.ContainsKey(id))
		{
			GeniusMenuShowIdMap.Add(id,value);
		}
		else
		{
			GeniusMenuShowIdMap [id] = value;
		}

		if (isRefreshView)
		{
			RefreshGenius(true);
		}
	}
	
	/// <summary>
	/// Marks every building visible while setting every menu toggle off, which is the unfiltered
	/// state.
	/// </summary>
	public void ResetShowMenuId()
	{
		if( GeniusMenuList == null)
			return;
		
		for(int i = 0; i < GeniusMenuList.Count; i++)
		{
			GeniusMenuShowIdMap[GeniusMenuList[i].Info.buildId] = true;
			GeniusMenuList[i].SetValue(false);
		}
	}
	
	public void SetShowMenuId(int id, bool value)
	{
		if( GeniusMenuList == null)
			return;

		// When the building is already visible and value is true, the filter is reset to show all
		// buildings. In every other case, only the building with this id stays visible and only
		// its toggle is set, whatever value is.
		if (GeniusMenuShowIdMap[id] == value && value == true)
		{
			ResetShowMenuId();
		}
		else
		{
			bool tmp = true;
			for(int i = 0; i < GeniusMenuList.Count; i++)
			{
				if (GeniusMenuList[i].Info.buildId == id)
				{
					tmp = true;
				}
				else
				{
					tmp = false;
				}
				GeniusMenuShowIdMap[GeniusMenuList[i].Info.buildId] = tmp;
				GeniusMenuList[i].SetValue(tmp);
			}
		}

		RefreshGenius(true);
	}

	public void ClickRankObj()
	{
		title.text = ExlDataMgr.GetText(2000527);


		ShowPanel();
		
		BufferObj.SetActive(false);
		
		HideGenius();
		
		RankObj.SetActive(true);
		
		ObjTitleNode.SetActive(true);
		
		SetTextColor(2);

		for(int i = 0; i < RankList.Count;i++)
		{
			if(RankList[i].gameObject.activeSelf)
			{
				RankList[i].gameObject.SetActive(false);
			}
		}

		// The ranking restarts at page 1. Later pages come from GetNextPage, and GetRank adds the
		// rows as replies arrive.
		GeniusRankPage = 1;

		GameSendMsg.C2SGetPowerAreaGeniusRank(GeniusRankPage, OneTimeCount);

		// GetRank closes this loading overlay when the reply arrives.
		LittleLoading.Open(3f);

		RankTable.Reposition();
		
		RankSV.ResetPosition();
	}

	private const int OneTimeCount = 10;

	public void GetNextPage()
	{
		GeniusRankPage++;

		// The page counter is increased before the check, so once it reaches 6 no further request
		// is sent.
		if(GeniusRankPage * OneTimeCount > maxCount)
		{
			return;
		}

		GameSendMsg.C2SGetPowerAreaGeniusRank(GeniusRankPage, OneTimeCount);
		
		LittleLoading.Open(3f);
	}

	private void GetRank(net_pb.S2CPeculiarGeniusRanking info)
	{
		LittleLoading.Close();

		// Sorting applies only within one reply; its rows are appended after those of earlier
		// pages.
		info.ranking.Sort(sortRank);

		for(int i = 0; i < info.ranking.Count; i++)
		{
			PowerAreaPandectRankItem item = GetRankItem();

			// The name joins the prefix, page times 100 and the row index as text, so page 2, row
			// 3 gives "PowerAreaPandectRankItem2003".
			item.name = "PowerAreaPandectRankItem" + info.page * 100 + string.Empty + i;
	
			// The rank number continues across pages: with pageCount 10, row 0 of page 2 is shown
			// as rank 11.
			item.InitPowerAreaPandectRankItem(info.ranking[i], info.pageCount * (info.page - 1) + i + 1);
		}

		RankTable.Reposition();

		// Only the first page resets the scroll view, so later pages keep the current scroll
		// position.
		if(info.page == 1)
		{
			RankSV.ResetPosition();
		}
	}

	void RefresFuseResult(net_pb.S2CPeculiarMemberFuse info)
	{
		// Passing false keeps the current scroll position while the list is rebuilt.
		RefreshGenius(false);
	}

	void RefresAppraiseResult(net_pb.PBPeculiarMemberInfo info)
	{
		// Only an active row showing the same building and member is updated, and it keeps its
		// appoint, experience and index values.
		PowerAreaPandectGeniusItem found = GeniusUIList.Find(item =>{
			return item.gameObject.activeSelf && item.Info.BulidId == info.BulidId && item.Info.memberId == info.memberId;
		});

		if(found != null)
		{
			found.InitPowerAreaPandectGeniusItem(this, info, found.Appoint, found.Experience, found.Index);
		}
	}

	private int sortRank(net_pb.PBPeculiarGeniusRanker a, net_pb.PBPeculiarGeniusRanker b)
	{
		if (a.talent < b.talent)
		{
			return 1;
		}
		else if (a.talent > b.talent)
		{
			return -1;
		}
		
		if (a.level < b.level)
		{
			return 1;
		}
		else if (a.level > b.level)
		{
			return -1;
		}
		
		return 0;
	}

	private PowerAreaPandectRankItem GetRankItem()
	{
		for(int i = 0;i < RankList.Count;i++)
		{
			if (!RankList[i].gameObject.activeSelf)
			{
				RankList[i].gameObject.SetActive(true);						
				return RankList[i];
			}
		}
		
		if (null == RankPrefab)
		{	
			RankPrefab = GameAssetCache.LoadPrefab("Prefabs/PowerArea/PowerAreaPandectRankItem", false) as GameObject;
		}

		GameObject uiObj = NGUITools.AddChild(RankTable.gameObject, RankPrefab);					
		PowerAreaPandectRankItem ui = uiObj.GetComponent<PowerAreaPandectRankItem>();

		RankList.Add(ui);
		
		return ui;
	}

	void SetTextColor(int index)
	{
		// An index outside the label range, such as -1, leaves the label colors unchanged.
		if (index < 0 || index >= BtnLabel.Length)
		{
			for(int i = 0;i < BtnLabel.Length;i++)
			{
			}
		}
		else
		{
			for(int i = 0;i < BtnLabel.Length;i++)
			{
				if (index == i)
				{
					BtnLabel[i].color = Color.white;
				}
				else
				{
					BtnLabel[i].color = DarkBlue;
				}
			}
		}
	}

	void ShowPanel()
	{
		if (PanelShow)
			return;
		
		PanelShow = true;
		// Slides the panel from its hidden offset to zero; the back object appears 0.5 seconds
		// later through Invoke.
		TP.from = V3From;
		TP.to = V3To;
		
		TP.ResetToBeginning();		
		TP.PlayForward();
		
		Invoke("ShowBack", 0.5f);
	}

	void ShowBack()
	{
		Back.SetActive(true);
	}

	public void ClosePanel()
	{
		if(!PanelShow)
			return;

		PanelShow = false;		
		// Reverses the tween back to the hidden offset, hides the back object at once, clears tab
		// buttons and label highlights, and clears the new-member flags.
		TP.from = V3To;
		TP.to = V3From;
		
		TP.ResetToBeginning();
		TP.PlayForward();
		
		Back.SetActive(false);

		for(int i = 0;i < RadioButton.Length;i++)
		{
			RadioButton[i].Set(false);
		}

		SetTextColor(-1);

		Game.PowerAreaMgr.SetNewMemberFalse();

		Game.PowerAreaMgr.SetNewMemberFromItemFalse();

		SetIfHaveNewObj();
	}	

	public void DisablePanel()
	{
		if(!PanelShow)
			return;
		
		PanelShow = false;		
		// Unlike ClosePanel, this resets the tween but does not play it, and it leaves the
		// new-member flags unchanged.
		TP.from = V3From;
		TP.to = V3To;
		
		TP.ResetToBeginning();

		Back.SetActive(false);

		for(int i = 0;i < RadioButton.Length;i++)
		{
			RadioButton [i].Set (false);
		}
		
		SetTextColor (-1);
	}
}
