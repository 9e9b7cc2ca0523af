/*
 * Fills a grid with the buildings that can be placed on one land slot. Initial counts existing
 * city buildings by type, and reads the comma-separated buildable ids for the slot's space type.
 * It works out how many of each can still be built, and CreateUI then shows a pooled row for each
 * id with some left. childrenList is kept aligned by position with BuildingNumberList, holding
 * null for hidden entries. This lets BuildingItemSelected map a clicked row back to its info and
 * open the requirement window for that land.
 */
using System;
using System.Collections.Generic;
using net_pb;
using UnityEngine;

public class CityBuildingListUIMgr : ComponentBase
{
	public GameObject grid;
	
	public List<BuildingInfo> BuildingNumberList = new List<BuildingInfo>();
	
	public int LandID;
	public int SpaceType;

	private GameObject prefab;

	private Dictionary<int, int> CurrentBuildingNumberDict = new Dictionary<int, int>();

	private List<GameObject> childrenList = new List<GameObject>();

	List<CityBuildingItemUIMgr> totalMgr = new List<CityBuildingItemUIMgr>();

	private int index = 0;
	
	private void Start () 
	{		
	}
	
	private void OnEnable()
	{
		// 每次进到页面的时候，都要初始化0
		index = 0;
	}

	private void CalculateCurrentBuildingNumber()
	{
		CurrentBuildingNumberDict.Clear();

		S2CMainCityInfo mainCityInfo = Game.CityMgr.MainCityInfo;
		if (null != mainCityInfo)
		{
			for (int i = 0; i < mainCityInfo.building_info.Count; i++)
			{
				S2CBuildingInfo info = mainCityInfo.building_info[i];
				
				int value = 0;
				// The remove-and-add pair stores the incremented count. Example: two buildings of
				// type 5 give an entry of 5 mapped to 2.
				if (CurrentBuildingNumberDict.TryGetValue(info.type, out value))
				{
					CurrentBuildingNumberDict.Remove(info.type);
				}
				CurrentBuildingNumberDict.Add(info.type, value + 1);
			}
		}
	}

	public void Initial(int type, int landID)
	{
		SpaceType = type;
		LandID = landID;

		CalculateCurrentBuildingNumber();

		BuildingNumberList.Clear();
		// 从All比较出当前支持的建筑可建数量
		//城市类型表
		ExlData Citydata = ExlDataMgr.CitySpaceType;
		ExlRow Cityrow = Citydata.GetRowById(SpaceType);
		// When the space type has no row, an empty string is split. Empty entries are dropped, so
		// that yields no ids.
		object supportBuildingList = string.Empty;
		if(Cityrow != null)
		{
			//空地可建造类型
			supportBuildingList = Cityrow.GetRowField(ExlField_CitySpaceType.CanBuildingID);
		}

		string[] supportBuildingArray = ((string)supportBuildingList).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
		
		ExlData data = ExlDataMgr.Building;
		
		for (int i = 0; i < supportBuildingArray.Length; i++)
		{
			int buildingType = int.Parse(supportBuildingArray[i]);
			//建筑表
			ExlRow line = data.GetRowById(buildingType);
			
			BuildingInfo info = new BuildingInfo();
			info.BuildingType = buildingType;
			// line is used without a null check, so every id in the list must exist in the
			// Building table. A tip id of -1 means no tip text.
			int TipsTextId = (int)line.GetRowField(ExlField_Building.BuildingTip);
			if(TipsTextId != -1)
			{
				info.DetailString =  ExlDataMgr.GetText(TipsTextId);
			}
			else
			{
				info.DetailString = String.Empty;
			}
			//建筑名字
			info.BuildingName = ExlDataMgr.GetTranslation((string)line.GetRowField(ExlField_Building.BuildingName));
			int buildingLimit = (int)line.GetRowField(ExlField_Building.BuildingNum);
			
			int builtCount = 0;
			CurrentBuildingNumberDict.TryGetValue(buildingType, out builtCount);
			
			// Example: a limit of 3 with 1 built leaves 2. At 0 or below, the entry stays in the
			// list but gets no row.
			int numLeft = buildingLimit - builtCount;
			info.BuildingNumLeft = numLeft;
			
			BuildingNumberList.Add(info);
		}
		
		CreateUI();
	}

	bool IsCanBuild(BuildingInfo info)
	{
		// Checks the level-1 upgrade row with CityBuildNeedChecker.CheckNeeds. A type with no
		// Building row cannot be built.
		ExlRow line = ExlDataMgr.Building.GetRowById(info.BuildingType);
		
		if(line == null)
			return false;
		
		string upgradeDataName = (string)line.GetRowField(ExlField_Building.Upgrade);
		ExlData ugraderData = ExlDataMgr.GetDataByName(upgradeDataName);
		ExlRow nextline = ExlDataMgr.GetRowByBuildingLevel(ugraderData, 1);
		return CityBuildNeedChecker.CheckNeeds(nextline);
	}

	int SortList(BuildingInfo info1, BuildingInfo info2)
	{
		// Orders entries by descending building type.
		if(info1.BuildingType > info2.BuildingType)
		{
			return -1;
		}
		else
		if(info1.BuildingType < info2.BuildingType)
		{
			return 1;
		}
		
		return 0;
	}
	

	private void CreateUI()
	{
		if(childrenList != null)
		{	
			childrenList.Clear();
		}

		// Every grid child is hidden first, so GetFreeMgr treats them all as free rows to reuse.
		for(int i = 0;i < grid.transform.childCount;i++)
		{
			grid.transform.GetChild(i).gameObject.SetActive(false);
		}
		
		for (int i = 0; i < BuildingNumberList.Count; i++)
		{	
			BuildingInfo info = BuildingNumberList[i];
			if(info.BuildingNumLeft > 0)
			{				
				CityBuildingItemUIMgr GetFreeMgrUI = GetFreeMgr();
				GetFreeMgrUI.gameObject.name = prefab.name + index;

				GetFreeMgrUI.Init(info);

				// The row's button sends BuildingItemSelected to this object, passing the row's
				// GameObject as sender.
				GetFreeMgrUI.gameObject.GetComponent<UIButtonMessage>().target = gameObject;
				GetFreeMgrUI.gameObject.GetComponent<UIButtonMessage>().functionName = "BuildingItemSelected";


				childrenList.Add(GetFreeMgrUI.gameObject);

				index++;
			}
			else
			{
				// The null placeholder keeps childrenList aligned by position with
				// BuildingNumberList.
				childrenList.Add(null);
			}
			
		}
	}

	private CityBuildingItemUIMgr GetFreeMgr()
	{
		if(prefab == null)
		{
			prefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/CityUI/BuildingItem");
		}
		// (从列表中寻找未被激活的gameoject)
		for (int i = 0; i < totalMgr.Count; i++)
		{
			// An inactive pooled row is taken first. A new row is added to the grid only when none
			// is free.
			if (null != totalMgr[i] && !totalMgr[i].gameObject.activeSelf)
			{				
				totalMgr[i].gameObject.SetActive(true);
				return totalMgr[i];
			}
		}
		// 如果找不到，添加一个新的CityBuildingItemUIMgr
		GameObject go = NGUITools.AddChild(grid, prefab);
		CityBuildingItemUIMgr buildingItemUIMgr = go.GetComponent<CityBuildingItemUIMgr>();
		totalMgr.Add(buildingItemUIMgr);
		return buildingItemUIMgr;
	}

	private void BuildingItemSelected(GameObject sender)
	{
		for (int i = 0; i < childrenList.Count ; i++)
		{
			if(childrenList[i] == sender)
			{
				// The matching position in BuildingNumberList holds this row's info, thanks to the
				// null placeholders.
				BuildingInfo info = BuildingNumberList[i];
				
				// Describes an empty level-0 slot on this land carrying the chosen type, which the
				// requirement window is initialised with.
				S2CBuildingInfo buildInfo = new S2CBuildingInfo();
				buildInfo.id = LandID;
				buildInfo.level = 0;
				buildInfo.type = info.BuildingType;
				buildInfo.is_empty = true;
				buildInfo.state = 1;
				ComponentBase BuildRequirementui = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/CityUI/BuildingRequirementUI ");
				if(BuildRequirementui == null)
				{
					return ;
				}
				((BuildRequirementUI)BuildRequirementui).Init(buildInfo, BuildingCreateOrUpgradeState.ENormal, info);
				break;
			}
		}
	}

	public void CloseWindow()
	{
		WorldUIMain.Instance.CloseUIWindow();
	}
}
