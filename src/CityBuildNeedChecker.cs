/*
 * Static checks that decide whether the player can build or upgrade, reading requirement columns
 * from a table row and comparing them with live game state. CheckNeeds gives a yes/no answer.
 * CheckBuildUpState and CheckBuildState turn similar checks into a button state code: 0 when a
 * prerequisite is missing, 1 when the build queue blocks, 2 when resources fall short, 4 when
 * items fall short (CheckBuildState only), and 3 when all pass. The smaller Check* helpers each
 * test one kind of need against a manager reached through Game. The Get*Gold helpers price a
 * shortfall or a queue time in gold.
 */
using System;
using System.Collections.Generic;
using net_pb;
using UnityEngine;


public class CityBuildNeedChecker
{
	/// <summary>
	/// Checks in a fixed order: the prerequisite building, then the item, then wood, stone and
	/// silver. It returns false at the first shortfall. A null row passes as true, unlike
	/// CityBuildingItemUIMgr.CheckNeeds, which fails it.
	/// </summary>
	public static bool CheckNeeds(ExlRow line)
	{
		if(line != null)
		{
			int needBuildingID = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.NeedBuilding);
			int needBuildingLv = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.NeedBuildingLv);
			
			if(!CheckNeedBuilding(needBuildingID, needBuildingLv))
			{
				return false;
			}

			// 检查物品
			int needItemID = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.NeedItem);
			int needItemCount = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.NeedItemNum);
			if(!CheckNeedItem(needItemID, needItemCount))
			{
				return false;
			}

	
			// NeedNum_1 is checked as wood, NeedNum_2 as stone and NeedNum_3 as silver, whatever
			// the local variable names say.
			int needBullet = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.NeedNum_1);
			if(!CheckNeedResource(ResourceType.EWood,needBullet))
			{
				return false;
			}
			
			int neeFood = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.NeedNum_2);
			if(!CheckNeedResource(ResourceType.EStone,neeFood))
			{
				return false;
			}

			int neeMetal = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.NeedNum_3);
			if(!CheckNeedResource(ResourceType.ESilver,neeMetal))
			{
				return false;
			}
			
		}
		
		return true;

	}

	// return 根据资源和时间限制，建筑按钮状态
	public static int CheckBuildUpState(ExlRow line, string upgradeDataName, bool containRes = true)
	{
		// Building and item prerequisites block outright and return 0 at once. Queue time and
		// resources are both evaluated before the code is chosen.
		if(line == null)
			return 0;

		// 检查前置建筑
		int needBuildingID = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.NeedBuilding);
		int needBuildingLv = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.NeedBuildingLv);
		
		if(!CheckNeedBuilding(needBuildingID, needBuildingLv))
		{
			return 0;
		}
		
		// 检查物品
		int needItemID = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.NeedItem);
		int needItemCount = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.NeedItemNum);
		if(!CheckNeedItem(needItemID, needItemCount))
		{
			return 0;
		}

		bool checkTime = CheckNeedQueueTime();
		bool checkRes = true;

		// With containRes false the resource checks are skipped, so the result can only be 1 or 3.
		if(containRes)
		{
			int need = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.NeedNum_1);
			// The Skillful_Craftsman boost total is subtracted from the wood and stone costs but
			// not from silver. Example: a wood cost of 500 with a boost total of 100 is checked as
			// 400.
			need -= Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.Skillful_Craftsman);
			if(!CheckNeedResource(ResourceType.EWood, need))
			{
				checkRes = false;
			}

			int need1 = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.NeedNum_2);
			need1 -= Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.Skillful_Craftsman);
			if(!CheckNeedResource(ResourceType.EStone, need1))
			{
				checkRes = false;
			}

			int need2 = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.NeedNum_3);
			if(!CheckNeedResource(ResourceType.ESilver, need2))
			{
				checkRes = false;
			}
	
		}
	
		// Time is tested first, so a blocked queue reports 1 even when resources are also short.
		if(!checkTime)
		{
			return 1;		// 时间限制不能满足

		}
		else if(!checkRes)
		{
			return 2;		// 资源限制
		}
		else 
		{
			return 3;		// 可以点击
		}
	}

	// return 根据资源和时间限制，建筑按钮状态
	public static int CheckBuildState(ExlRow line, string upgradeDataName)
	{
		// Reads ExlField_UpgradeCommon columns rather than the BuildingUpgradeCommon ones. Both
		// prerequisite buildings must be met, or 0 is returned. line is read without a null check,
		// so it must not be null.
		int needBuilding1 = (int)line.GetRowField(ExlField_UpgradeCommon.NeedBuilding_1);
		int needBuilding1Lv = (int)line.GetRowField(ExlField_UpgradeCommon.NeedBuilding_1_lv);
		
		if(!CheckNeedBuilding(needBuilding1, needBuilding1Lv))
		{
			return 0;
		}
		
		int needBuilding2 = (int)line.GetRowField(ExlField_UpgradeCommon.NeedBuilding_2);
		int needBuilding2Lv = (int)line.GetRowField(ExlField_UpgradeCommon.NeedBuilding_2_lv);
		
		if(!CheckNeedBuilding(needBuilding2, needBuilding2Lv))
		{
			return 0;
		}
		
		bool checkTime = CheckNeedQueueTime();
		bool checkRes = true;
		bool checkItem = true;

		int need = (int)line.GetRowField(ExlField_UpgradeCommon.NeedStone);
		if(!CheckNeedResource(ResourceType.EStone, need))
		{
			checkRes = false;
		}
		
		int need1 = (int)line.GetRowField(ExlField_UpgradeCommon.NeedWood);
		if(!CheckNeedResource(ResourceType.EWood, need1))
		{
			checkRes = false;
		}
		
		// The three item id/count column indexes are looked up by name in the table named
		// upgradeDataName. An item counts as short when GetNeedItemGold reports a positive cost
		// and its id is not -1. With a null name, the item check is skipped and passes.
		if(upgradeDataName != null)
		{
			ExlData ugraderData = ExlDataMgr.GetDataByName(upgradeDataName);
			int itemIdFieldName = 0;
			int itemCountFieldName = 0;
			
			int itemIdFieldName1 = 0;
			int itemCountFieldName1 = 0;
			
			int itemIdFieldName2 = 0;
			int itemCountFieldName2 = 0;
			
			ugraderData.GetFieldByName("NeedItemID_1",out itemIdFieldName);
			ugraderData.GetFieldByName("NeedItemNum_1",out itemCountFieldName);
			
			ugraderData.GetFieldByName("NeedItemID_2",out itemIdFieldName1);
			ugraderData.GetFieldByName("NeedItemNum_2",out itemCountFieldName1);
			
			ugraderData.GetFieldByName("NeedItemID_3",out itemIdFieldName2);
			ugraderData.GetFieldByName("NeedItemNum_3",out itemCountFieldName2);
			
			int needItemID = (int)line.GetRowField(itemIdFieldName);
			int needItemCount = (int)line.GetRowField(itemCountFieldName);
			
			int needItemID1 = (int)line.GetRowField(itemIdFieldName1);
			int needItemCount1 = (int)line.GetRowField(itemCountFieldName1);
			
			int needItemID2 = (int)line.GetRowField(itemIdFieldName2);
			int needItemCount2 = (int)line.GetRowField(itemCountFieldName2);		
			
			if(CityBuildNeedChecker.GetNeedItemGold(needItemID,needItemCount) > 0 && needItemID != -1)
			{
				checkItem = false;
			}
			if(CityBuildNeedChecker.GetNeedItemGold(needItemID1,needItemCount1) > 0 && needItemID1 != -1)
			{
				checkItem = false;
			}
			if(CityBuildNeedChecker.GetNeedItemGold(needItemID2,needItemCount2) > 0 && needItemID2 != -1)
			{
				checkItem = false;
			}
			
		}

		
		// Unlike CheckBuildUpState, a resource shortfall outranks the queue. It returns 2 whenever
		// resources are short, 1 only when resources suffice but the queue blocks, and 4 only when
		// both of those pass.
		if(checkRes && !checkTime)
		{
			return 1;		// 时间限制不能满足
			
		}
		else if(!checkRes)
		{
			return 2;		// 资源限制
		}
		else if(!checkItem)
		{
			return 4;//物品限制
		}
		else 
		{
			return 3;		// 可以点击
		}
	}

	/// <summary>
	/// 获取clear队列需要的宝玉数
	/// </summary>
	/// <returns>The need queue time gold.</returns>
	/// <param name="info">Info.</param>
	/// <param name="buildCommonLine">Build common line.</param>
	public static int GetNeedQueueTimeGold(S2CBuildingInfo info, ExlRow buildCommonLine = null)
	{
		// Finds the building's upgrade table through its Upgrade column and takes the row for the
		// next level. A given buildCommonLine overrides that row as the source of OriginalTime.
		// With neither row, the time stays 0.
		ExlRow line = ExlDataMgr.Building.GetRowById(info.type);
		ExlRow nextline = null;
		if(line != null)
		{
			string upgradeDataName = (string)line.GetRowField(ExlField_Building.Upgrade);
			ExlData ugraderData = ExlDataMgr.GetDataByName(upgradeDataName);
			
			nextline = ExlDataMgr.GetRowByBuildingLevel(ugraderData, info.level + 1);
		}
		int needtime = 0;
		if(buildCommonLine != null)
		{
			needtime = (int)buildCommonLine.GetRowField(ExlField_BuildingUpgradeCommon.OriginalTime);
		}
		else if (nextline != null)
		{
			needtime = (int)nextline.GetRowField(ExlField_BuildingUpgradeCommon.OriginalTime);
		}

		int ValueBuffer = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.ECONOMICS_BUILDING_SPEED); 
		// The speed boost is in ten-thousandths of the base time. Example: a boost of 2500 divides
		// a time of 1000 by 1.25, giving 800. The cast truncates any fraction.
		int needTimeBuff = (int)(needtime / (1.0f + ((float)ValueBuffer / 10000)));
			
		int needGoldCount = 0;

		// Times within the VIP free allowance cost 1. Longer times are priced only on the part
		// beyond the allowance, and then 1 is added. Example: an allowance of 300 and a time of
		// 800 price 500, plus 1.
		if(needTimeBuff <=  Game.VIPMgr.GetVIPLimit(VIPEnum.FREE_TIME)) 
		{
			needGoldCount = 1;

		}
		else
		{
			needGoldCount = ExlField_ItemInstantCost.GetCostGoldByTime(needTimeBuff - Game.VIPMgr.GetVIPLimit(VIPEnum.FREE_TIME));
			needGoldCount++;
		}

		return needGoldCount;
	}

	/// <summary>
	/// 获取资源宝石数
	/// </summary>
	/// <returns>The need item gold.</returns>
	/// <param name="itemId">Item identifier.</param>
	/// <param name="count">Count.</param>
	public static int GetNeedItemGold(int itemId , int count)
	{
		// Returns 0 when the owned count covers count. Otherwise it returns the shortfall times
		// the item's unit cost. Example: 3 owned, 5 needed and a unit cost of 20 give 40.
		int targetCount = Game.ItemsMgr.ItemOwnCount(itemId);

		if(targetCount >= count)
		{
			return 0;
		}

		int changeCount = count - targetCount;

		// 使用item的id去取价格
		int needGold = ExlField_Item.GetItemCost(itemId) * changeCount;


		return needGold;
	}

	public static int GetNeedResGold(ResourceType type, long count)
	{
		// Reads ClientRoleInfo fields rather than LocalResMgr: silver maps to uranium, wood to
		// electric and stone to oil. The shortfall is narrowed to int before pricing. The result
		// is 0 when stock suffices or the type is none of the three.
		long localres = 0;
		switch(type)
		{
		case ResourceType.ESilver:
			localres = Singleton<Game>.Instance.ClientRoleInfo.uranium;
			if(localres < count)
			{
				int needAbsValue = (int)(count - localres);
				int needGold = ExlField_ItemInstantCost.GetCostGold(CostTypes.SILVER, needAbsValue);
				return needGold;
			}				
			break;
		case ResourceType.EWood:
			localres = Singleton<Game>.Instance.ClientRoleInfo.electric;
			if(localres < count)
			{
				int needAbsValue = (int)(count - localres);
				int needGold = ExlField_ItemInstantCost.GetCostGold(CostTypes.WOOD, needAbsValue);
				return needGold;
			}

			break;
		case ResourceType.EStone:
			localres = Singleton<Game>.Instance.ClientRoleInfo.oil;
			if(localres < count)
			{
				int needAbsValue = (int)(count - localres);
				int needGold = ExlField_ItemInstantCost.GetCostGold(CostTypes.STONE, needAbsValue);
				return needGold;
			}
			break;
		default:
			localres = 0;
			break;
		}

		return 0;
		
	}
	
	/// <summary>
	/// 检查队列时间是否满足需求
	/// </summary>
	/// <returns><c>true</c> if this instance check queue time..</returns>
	public static bool CheckNeedQueueTime()
	{
		// No entries means the queue is free and returns true; more than one returns false. With
		// exactly one entry, the fourth args value decides: 2 gives true, and 1 gives true only
		// while ItemTime is later than the server time. Any other value falls through to true.
		// int.Parse throws if that value is not numeric.
		List<PBQueueTimeInfo> timeInfo = Game.QueTimeMgr.GetBuildingTimeInfo(QueueTimeType.QUEUE_BUILDING);

		if(timeInfo.Count == 1)
		{
			if(int.Parse(timeInfo[0].args.values[3]) == 2)
			{
				return true;
			}
			else
			if(int.Parse(timeInfo[0].args.values[3]) == 1)
			{
				// Server time is in milliseconds, so dividing by 1000 puts it on the same scale as
				// ItemTime.
				if(Game.QueTimeMgr.ItemTime > Game.GetServerTimeMilliseconds() / 1000)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
		}
		else 
		if(timeInfo.Count > 1)
		{
			return false;
		}

		return true;			
	}

	/// <summary>
	/// 检查前置建筑
	/// </summary>
	/// <returns><c>true</c> if this instance check need building the specified id.</returns>
	/// <param name="buildingID">Building identifier.</param>
	/// <param name="buildingLV">Building level.</param>
	public static bool CheckNeedBuilding(int buildingID,int buildingLV)
	{
		// Any one city building of that type at or above the level satisfies the need. If none
		// does, the result is false.
		if(buildingID == -1)
		{
			return true;	//表示不需要前置建筑
		}
		else
		{
			foreach(S2CBuildingInfo controlinfo in Game.CityMgr.MainCityInfo.building_info)
			{
				if(controlinfo.type == buildingID && controlinfo.level >= buildingLV)
				{
					return true;
				}
			}
			
		}
		return false;
	}

	/// <summary>
	/// 检查资源限制
	/// </summary>
	/// <returns><c>true</c> if this instance check need resource the specified type count.</returns>
	/// <param name="type">Type.</param>
	/// <param name="count">Count.</param>
	public static bool CheckNeedResource(ResourceType type, long count)
	{
		
		// An unrecognised type counts as 0 stock, so it passes only for counts of 0 or less.
		long localres = 0;
		switch(type)
		{
		case ResourceType.ESilver:
			localres = Game.LocalResMgr.GetLocalSilver();
			break;
		case ResourceType.EWood:
			localres = Game.LocalResMgr.GetLocalWood();
			break;
		case ResourceType.EStone:
			localres = Game.LocalResMgr.GetLocalStone();
			break;
		default:
			localres = 0;
			break;
		}
		
		if(localres < count)
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// 检查解锁项
	/// </summary>
	/// <returns><c>true</c> if this instance check need unlock the specified id.</returns>
	/// <param name="needId">Identifier.</param>
	public static bool CheckNeedUnlock(int needId)
	{
		//Unlock资源表
		ExlRow unlockItem = ExlDataMgr.Unlock.GetRowById(needId);
		
		// An id with no row in the Unlock table returns false. SorWID is parsed with int.Parse in
		// both branches, which throws if it is not numeric.
		if(unlockItem != null)
		{
			// An unlock type of "1" is met when the troop is in the barracks. For other types it
			// is met when the ship weapon is unlocked.
			if(unlockItem.GetRowField(ExlField_Unlock.UnlockType).ToString() == "1")
			{
				//兵命令类
				int ids = int.Parse(unlockItem.GetRowField(ExlField_Unlock.SorWID).ToString());
				foreach(net_pb.S2CTroopInfo troopInfo in Game.BarrackMgr.BarrackInfo)
				{	
					if(troopInfo.id == ids)
					{
						return true;
					}
				} 
				
			}
			else
			{
				//锁舰武器
				int ids = int.Parse(unlockItem.GetRowField(ExlField_Unlock.SorWID).ToString());
				foreach(int shipWeaponList in Game.WarshipAcademyMgr.UnlockShipWeaponList)
				{
					if(shipWeaponList == ids)
					{
						return true;
					}
				}
			}
		}
		return false;
	}

	/// <summary>
	/// 检查学校功能限制
	/// </summary>
	/// <returns><c>true</c> if this instance check need skill the specified id.</returns>
	/// <param name="needId">Identifier.</param>
	/// <param name="needLv">Level.</param>
	public static bool CheckNeedSkill(int needId, int needLv)
	{
		// The id must exist in the SkillType table. An academy skill entry with that key must also
		// be at or above needLv.
		ExlRow skillType = ExlDataMgr.SkillType.GetRowById(needId);
		if(skillType != null)
		{
			foreach(net_pb.PBIntKeyValue academySkill in Game.AcademyMgr.AcademySkillList)
			{
				if(academySkill.key == needId && academySkill.value >= needLv)
				{
					return true;
				}
			}
		}
		return false;
	}
	
	/// <summary>
	/// 检查物品需求
	/// </summary>
	/// <returns><c>true</c> if this instance check need item the specified id count.</returns>
	/// <param name="needId">Identifier.</param>
	/// <param name="count">Count.</param>
	/// <param name="bagType">Bag type.</param>
	public static bool CheckNeedItem(int needId, int count, int bagType = 0)
	{
		// bagType 0 reads the general item bag and 8 the barrack bag. Any other value leaves the
		// count at 0, so only counts of 0 or less pass.
		int itemCount = 0;
		if(bagType == 0)
		{
			itemCount = Game.ItemsMgr.ItemOwnCount(needId);
		}
		else if(bagType == 8)
		{
			itemCount = Game.BarrackMgr.ItemOwnCount(needId);
		}


		if(itemCount >= count)
		{
			return true;
		}
		
		return false;
	}
}
