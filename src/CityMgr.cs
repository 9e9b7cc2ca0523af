/*
 * Keeps the latest main-city message and answers building queries by a linear scan of
 * building_info, matching each entry's type against the BuildingType cast to int. Only BuildLevel,
 * GetBuildAllIncom and GetBuildingInfoById tolerate a missing message or list. The other lookups
 * read building_info directly, so MainCityInfo must be set before they run. Clear drops the
 * message. GoToBuilding closes world panels and, for any land other than 1, moves the view to that
 * building.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.EventSystems;

using PB = net_pb;


//总揽城市界面的显示，建筑的开启状态，解锁状态，
public class CityMgr
{
	private  net_pb.S2CMainCityInfo mainCityInfo;

	public  net_pb.S2CMainCityInfo MainCityInfo
	{
		get
		{
			return mainCityInfo;
		}
		set
		{
			mainCityInfo = value;
		}
	}

    public void Clear() {
        mainCityInfo = null;
    }

    public int  BuildState(BuildingType type)
	{
		foreach(var building in MainCityInfo.building_info)
		{
			if(building.type == (int)type)
			{
                GameDebug.Log(type + " 建筑状态： " + building.state);
				return building.state;
			}
		
		}
        return 0;
	}

    public int BuildLevel(BuildingType type) {
        if (MainCityInfo == null || MainCityInfo.building_info == null || MainCityInfo.building_info.Count == 0)
        {
            return 0;
        }
        foreach (var building in MainCityInfo.building_info)
        {
            if (building.type == (int)type)
            {
                return building.level;
            }

        }
        return 0;
    }

    /// <summary>
    /// For every entry of this type, adds column 16 of the row for the entry's level, taken from
    /// the level table named by the Building row's Upgrade field. Two entries whose rows hold 50
    /// and 80 give 130. A missing Building row leaves the table name empty.
    /// </summary>
    public int GetBuildAllIncom(BuildingType type) {
        if (MainCityInfo == null || MainCityInfo.building_info == null || MainCityInfo.building_info.Count == 0)
        {
            return 0;
        }
        int money = 0;
        foreach (var building in MainCityInfo.building_info)
        {
            if (building.type == (int)type)
            {
                ExlRow row = ExlDataMgr.Building.GetRowById(building.type);
                string levelTable = string.Empty;
                if (row != null) {
                    levelTable = (string)row.GetRowField(ExlField_Building.Upgrade);
                }
                ExlData exlBuildLevel = ExlDataMgr.GetDataByName(levelTable);
                ExlRow buildLevelRow = ExlDataMgr.GetRowByBuildingLevel(exlBuildLevel, building.level);
                if (buildLevelRow != null)
                {
                    int addValue = (int)buildLevelRow.GetRowField(16);
                    money = money +addValue;
                }
            }
        }
        return money;
    }


    /// <summary>
    /// Decides on the first matching entry only, while ChechUnlockByType returns true if any entry
    /// of the type is unlocked.
    /// </summary>
    public bool IfUnlock(BuildingType type)
	{
		foreach(var building in MainCityInfo.building_info)
		{
			if(building.type == (int)type)
			{
				if(building.unlock == PB.BOOL.NO)
				{
					return false;
				}
				return true;
			}
		}
		return false;
	}


	public List<net_pb.S2CBuildingInfo> BuildingInfoWithType(BuildingType type)
	{
		var list = new List<net_pb.S2CBuildingInfo>();
		foreach(var building in MainCityInfo.building_info)
		{
			if(building.type == (int)type)
			{
				list.Add(building);
				
			}
		}	
		return list;
	}
    

    

	
	/// <summary>
	/// The id is compared with each entry's type, so this returns the first entry of that building
	/// type.
	/// </summary>
	public net_pb.S2CBuildingInfo GetBuildingInfoById(int id){
		
		if(MainCityInfo == null || MainCityInfo.building_info == null){
			return null;
		}
		
		for(int i=0,count= MainCityInfo.building_info.Count;i<count;i++){
			if(MainCityInfo.building_info[i].type == id){
				return MainCityInfo.building_info[i];
			}
		}
		return null;
	}


	//取得城市监察等级
	public int GetWatchTowerLevel()
	{
		foreach(var building in MainCityInfo.building_info)
		{
			if(building.type == (int)BuildingType.BUILDING_TYPE_WATCH_TOWER)
			{
				return building.level;
			}
		}
		// Returns -1 when no watch tower entry exists, unlike the 0 the other level lookups
		// return.
		return -1;
	}
	

	public bool ChechUnlockByType(BuildingType type)
	{
		foreach(var building in MainCityInfo.building_info)
		{
            if (building.type == (int)type && building.unlock == PB.BOOL.YES)
            {
				return true;
				
			}
		}
        return false;
	}
    

	//根据建筑类型取得建筑等级，如地狱之门、卡普日克、先知之楼
    public int GetBuildingLevelByType(BuildingType type)
    {
        foreach (var building in MainCityInfo.building_info)
        {
            if (building.type == (int)type)
            {
                return building.level;
            }
        }
        return 0;
    }

	/// <summary>
	/// Both branches close all world panels. Only land ids other than 1 also close the guide
	/// message box, move to the building and show the quest pointer.
	/// </summary>
	public void GoToBuilding(int landID){
        if (landID == 1)
        {//监察处，关闭所有界面
            WorldUIMain.Instance.CloseAllUIPanel();
        }
        else {
            //点击监察处外的，关闭监察处，
		    WorldUIMain.Instance.CloseAllUIPanel();

            if (UIGuideMgr.Instance != null)
            {
                UIGuideMgr.Instance.CloseMessageBox();
            }
            WorldUIMain.Instance.MoveToBuilding(landID);
            if (AjustQuest.Instance != null)
            {
                AjustQuest.Instance.ShowThisFinger();
            }
        }
	}
}
