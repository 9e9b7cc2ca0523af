/*
 * Fills a scrolling table with the rows a building's next level needs and gives: an optional
 * description, a build-queue row, required buildings, items, stone and wood, a type-specific
 * reward, hero XP and power. Init reads the building's row, then its upgrade table's row for level
 * plus one, and keeps that row and the three item id/count pairs in fields. RefreshGold, run from
 * OnEnable, re-sums the gold cost from those fields and writes it to the owning
 * CityBuildingUIMgr's gold label, so it does nothing until Init has found a next-level row. Each
 * new table row gets a sequential name from SetName.
 */
using UnityEngine;
using net_pb;

public class CityBuildingRequirementUIMgr : MonoBehaviour
{
	public GameObject grid;
	public CityBuildingUIMgr BuildingUI;
	public GameObject Des;
	public GameObject Require;
	public GameObject Reward;
	public UIScrollView ScrollView;
	/// <summary>
	/// Upgrade-table row for the next level; it stays null until Init finds one, and OnEnable and
	/// RefreshGold skip their gold and state work while it is null.
	/// </summary>
	private ExlRow line;

	/// <summary>
	/// Counter behind SetName; starting at 100 keeps names at three digits for the first 900 rows,
	/// e.g. Item100, Item101.
	/// </summary>
	private int index = 100;
	private S2CBuildingInfo buildinginfo;
	private string upgradeDataName;
	/// <summary>
	/// Item id/count pairs for up to three required items, read in Init and reused by RefreshGold;
	/// an id of -1 means that slot is empty.
	/// </summary>
	private int needItemId1;
	private int needItemNum1;
	private int needItemId2;
	private int needItemNum2;
	private int needItemId3;
	private int needItemNum3;
	/// <summary>
	/// Requirement-row prefab loaded in Init; SetItem clones it, so it must be loaded before any
	/// SetItem call.
	/// </summary>
	private GameObject item;
	
	public void OnEnable()
	{
		RefreshGold();
		
		if (line != null)
		{
			int state = 0;
			BuildingUI.SetActiveState(state);
		}
		
		// Asks the table and scroll view to lay out again, so rows added since the last enable get
		// positioned.
		grid.GetComponent<UITable>().RepositionLate();
		ScrollView.RepositionLate();
	}
	
	private void Start()
	{
	}
	
	private void SetName(GameObject go)
	{
		go.name = "Item" + index;
		index++;
	}
	
	/// <summary>
	/// Clones the prefab under the grid and names it from the counter, so names follow the order of
	/// calls.
	/// </summary>
	private GameObject SetItem()
	{
		GameObject go = NGUITools.AddChild(grid, item);
		SetName(go);
		return go;
	}
	
	public void Init(S2CBuildingInfo info, BuildingCreateOrUpgradeState state)
	{
		buildinginfo = info;
		ExlRow row = ExlDataMgr.Building.GetRowById(buildinginfo.type);
		int des = -1;
		if (row != null)
		{
			// Tip holds a text id; -1, or a missing building row, leaves the description
			// collapsed.
			des = (int)row.GetRowField(ExlField_Building.Tip);
		}
		if (des != -1)
		{
			Des.GetComponentInChildren<UILabel>().text = ExlDataMgr.GetText(des);
			SetName(Des);
		}
		else
		{
			// Collapses the description instead of removing it: the sprite turns transparent, its
			// anchors are detached so it stops following other widgets, its height drops to 1 and
			// its label is hidden.
			Des.GetComponentInChildren<UISprite>().color = new Color(0, 0, 0, 0);
			Des.GetComponentInChildren<UISprite>().topAnchor.target = null;
			Des.GetComponentInChildren<UISprite>().bottomAnchor.target = null;
			Des.GetComponentInChildren<UISprite>().leftAnchor.target = null;
			Des.GetComponentInChildren<UISprite>().rightAnchor.target = null;
			Des.GetComponentInChildren<UISprite>().ResetAnchors();
			Des.GetComponentInChildren<UISprite>().UpdateAnchors();
			Des.GetComponentInChildren<UISprite>().height = 1;
			Des.GetComponentInChildren<UILabel>().gameObject.SetActive(false);
		}

		SetName(Require);
		item = (GameObject)GameAssetCache.LoadPrefab("Prefabs/CityUI/BuildingRequirementItem");
		
		PBQueueTimeInfo info2 = Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_BUILDING);
		if (info2 != null)
		{
			SetItem().GetComponent<CityBUildingRequireItemMgr>().InitQueueTimeRequire(info2, 1);
		}
		
		upgradeDataName = (string)row.GetRowField(ExlField_Building.Upgrade);
		ExlData data = ExlDataMgr.GetDataByName(upgradeDataName);
		// Row for level plus one; when it is null, only the description and queue rows are shown.
		line = ExlDataMgr.GetRowByBuildingLevel(data, buildinginfo.level + 1);
		int needGold = 0;
		
		if (line != null)
		{
			int needbuilding1 = (int)line.GetRowField(ExlField_UpgradeCommon.NeedBuilding_1);
			if (needbuilding1 != -1)
			{
				int needbuildinglevel1 = (int)line.GetRowField(ExlField_UpgradeCommon.NeedBuilding_1_lv);
				SetItem().GetComponent<CityBUildingRequireItemMgr>().InitBuildingRequire(needbuilding1, needbuildinglevel1);
			}
			int needbuilding2 = (int)line.GetRowField(ExlField_UpgradeCommon.NeedBuilding_2);
			if (needbuilding2 != -1)
			{
				int needbuildinglevel2 = (int)line.GetRowField(ExlField_UpgradeCommon.NeedBuilding_2_lv);
				SetItem().GetComponent<CityBUildingRequireItemMgr>().InitBuildingRequire(needbuilding2, needbuildinglevel2);
			}
			
			int needItemIndex1 = 0;
			int needItemNumIndex1 = 0;
			int needItemIndex2 = 0;
			int needItemNumIndex2 = 0;
			int needItemIndex3 = 0;
			int needItemNumIndex3 = 0;
			// The item columns are found by header name in the upgrade table, then read from the
			// next-level row at those column indices.
			data.GetFieldByName("NeedItemID_1", out needItemIndex1);
			data.GetFieldByName("NeedItemNum_1", out needItemNumIndex1);
			data.GetFieldByName("NeedItemID_2", out needItemIndex2);
			data.GetFieldByName("NeedItemNum_2", out needItemNumIndex2);
			data.GetFieldByName("NeedItemID_3", out needItemIndex3);
			data.GetFieldByName("NeedItemNum_3", out needItemNumIndex3);
			
			needItemId1 = (int)line.GetRowField(needItemIndex1);
			needItemNum1 = (int)line.GetRowField(needItemNumIndex1);
			needItemId2 = (int)line.GetRowField(needItemIndex2);
			needItemNum2 = (int)line.GetRowField(needItemNumIndex2);
			needItemId3 = (int)line.GetRowField(needItemIndex3);
			needItemNum3 = (int)line.GetRowField(needItemNumIndex3);
			ResourceType EImportTip_Normal = ResourceType.RallyBook;
			// Each present requirement adds a row and adds its gold price to needGold; stone and
			// wood count only when non-zero.
			if (needItemId1 != -1)
			{
				SetItem().GetComponent<CityBUildingRequireItemMgr>().InitItemRequire(needItemId1, needItemNum1, EImportTip_Normal);
				needGold += CityBuildNeedChecker.GetNeedItemGold(needItemId1, needItemNum1);
			}
			if (needItemId2 != -1)
			{
				SetItem().GetComponent<CityBUildingRequireItemMgr>().InitItemRequire(needItemId2, needItemNum2, EImportTip_Normal);
				needGold += CityBuildNeedChecker.GetNeedItemGold(needItemId2, needItemNum2);
			}
			if (needItemId3 != -1)
			{
				SetItem().GetComponent<CityBUildingRequireItemMgr>().InitItemRequire(needItemId3, needItemNum3, EImportTip_Normal);
				needGold += CityBuildNeedChecker.GetNeedItemGold(needItemId3, needItemNum3);
			}
			int needStone = (int)line.GetRowField(ExlField_UpgradeCommon.NeedStone);
			if (needStone != 0)
			{
				SetItem().GetComponent<CityBUildingRequireItemMgr>().InitResoureceRequire(ResourceType.EStone, needStone);
				needGold += CityBuildNeedChecker.GetNeedResGold(ResourceType.EStone, needStone);
			}
			int needWood = (int)line.GetRowField(ExlField_UpgradeCommon.NeedWood);
			if (needWood != 0)
			{
				SetItem().GetComponent<CityBUildingRequireItemMgr>().InitResoureceRequire(ResourceType.EWood, needWood);
				needGold += CityBuildNeedChecker.GetNeedResGold(ResourceType.EWood, needWood);
			}
			
			// The discounted queue-time cost goes into needGold while originalGold keeps the
			// undiscounted one; e.g. items 50 and queue 200 discounted to 150 give originalGold
			// 250 and needGold 200.
			int queueTimeReduce = CityBuildNeedChecker.GetNeedQueueTimeGold(buildinginfo);
			int queueTimeReduceDisCount = ExlField_AccelerateDiscounts.GetDisCount(queueTimeReduce);
			int originalGold = needGold + queueTimeReduce;
			needGold += queueTimeReduceDisCount;
			SetName(Reward);
			// The building type picks which reward columns are shown; type 7 and unlisted types
			// add no reward row here.
			if(info.type==6)
			{
				SetItemRewardPer(0, ExlField_AcademyUP.ResearchSpeedText, ExlField_AcademyUP.ResearchSpeed, info.level, line, data);
			}
			else if(info.type==29)
			{
				SetItemRewardPer(0, ExlField_BarracksUP.TrainingSpeedText, ExlField_BarracksUP.TrainingSpeed, info.level, line, data);
			}
			else if(info.type==39||info.type==38||info.type==36||info.type==37)
			{
				SetItemReward(0, ExlField_FarmUP.HourlyIncomeText, ExlField_FarmUP.HourlyIncome, line);
			}
			else if(info.type==41)
			{
				SetItemRewardPer(0, ExlField_HallOfWarUP.RallyCapacityText, ExlField_HallOfWarUP.RallyCapacity, info.level, line, data, false);
			}
			else if(info.type==5)
			{
				SetItemRewardPer(0, ExlField_HospitalUP.HospitalCapacityText, ExlField_HospitalUP.HospitalCapacity, info.level, line, data, false);
			}
			else if(info.type==30)
			{
				SetItemRewardPer(0, ExlField_MarketplaceUP.ResourcesHelpCapacityText, ExlField_MarketplaceUP.ResourcesHelpCapacity, info.level, line, data, false);
			}
			else if(info.type==7)
			{
			}
			else if(info.type==23)
			{
				SetItemRewardPer(0, ExlField_BaseUP.MarchCapacityText, ExlField_BaseUP.MarchCapacity, info.level, line, data, false);
			}
			else if(info.type==24)
			{
				SetItemRewardPer(0, ExlField_VillaUP.TrainCapacityText, ExlField_VillaUP.TrainCapacity, info.level, line, data, false);
			}
			else if(info.type==2)
			{
				SetItemRewardPer(0, ExlField_WallUp.MaxTrapCountText, ExlField_WallUp.MaxTrapCount, info.level, line, data, false);
			}
			else if(info.type==4)
			{
				// This type shows its text column as is, skipped when it is empty or "0".
				string watTips = line.GetRowField(ExlField_WatchTower.InfoText).ToString();
				if(!string.IsNullOrEmpty(watTips) && watTips!="0")
				{
					SetItem().GetComponent<CityBUildingRequireItemMgr>().InitReward(0, watTips);
				}
			}
			// Hero XP and power rows are added for every type once a next-level row exists.
			SetItemPowerOrHeroXp(1, ExlField_UpgradeCommon.HeroXp, info.level, line, data);

			
			SetItemPowerOrHeroXp(2, ExlField_UpgradeCommon.Power, info.level, line, data);
		}
		Game.C2CGuide();
	}
	
	/// <summary>
	/// Recomputes the gold from the stored fields and the current queue state each time the panel
	/// is enabled; the label gets the discounted total and CommonCostGold gets both the discounted
	/// and the original totals.
	/// </summary>
	private void RefreshGold()
	{
		if (line != null)
		{
			int needGold = 0;
			if (needItemId1 != -1)
			{
				needGold += CityBuildNeedChecker.GetNeedItemGold(needItemId1, needItemNum1);
			}
			if (needItemId2 != -1)
			{
				needGold += CityBuildNeedChecker.GetNeedItemGold(needItemId2, needItemNum2);
			}
			if (needItemId3 != -1)
			{
				needGold += CityBuildNeedChecker.GetNeedItemGold(needItemId3, needItemNum3);
			}
			int needStone = (int)line.GetRowField(ExlField_UpgradeCommon.NeedStone);
			if (needStone != 0)
			{
				needGold += CityBuildNeedChecker.GetNeedResGold(ResourceType.EStone, needStone);
			}
			int needWood = (int)line.GetRowField(ExlField_UpgradeCommon.NeedWood);
			if (needWood != 0)
			{
				needGold += CityBuildNeedChecker.GetNeedResGold(ResourceType.EWood, needWood);
			}
			int needOre = (int)line.GetRowField(ExlField_UpgradeCommon.NeedOre);
			int queueTimeReduce = CityBuildNeedChecker.GetNeedQueueTimeGold(buildinginfo);
			int queueTimeReduceDisCount = ExlField_AccelerateDiscounts.GetDisCount(queueTimeReduce);
			int originalGold = needGold + queueTimeReduce;
			needGold += queueTimeReduceDisCount;
			
			BuildingUI.GoldLab.text = GameCoinUtil.ToQianFenHaoString(needGold);
			CommonCostGold.AddCostGold(BuildingUI.GoldLab, needGold, originalGold, Vector3.zero);
		}
	}
	
	//type is 0,reward into Scorll
	//1 heroXp 2 power
	private void SetItemPowerOrHeroXp(int type, int vIndex, int level, ExlRow line, ExlData data)
	{
		// Level 0 shows the next-level value as is. Otherwise hero XP (type 1) still shows the
		// next-level value, while power shows the gain over the row whose id is the current level,
		// e.g. 1500 - 1200 gives "+300".
		int value = 0;
		if(level==0)
		{
			value= (int)line.GetRowField(vIndex);
		}
		else
		{
			ExlRow lastLine = data.GetRowById(level);		
			if(type==1)
			{
				value= (int)line.GetRowField(vIndex);
			}
			else
			{
				int beforeValue = (int)lastLine.GetRowField(vIndex);
				int nowValue = (int)line.GetRowField(vIndex);
				value = nowValue - beforeValue;
			}
		}
		string rewardText = "+" + GameCoinUtil.ToQianFenHaoString(value);
		if (type == 1)
        {
            // Hero XP text is joined with a colon; the power text is prefixed with no separator.
            rewardText = ExlDataMgr.GetText(1124) + ":" + rewardText;
        }
		else if(type== 2)
        {
            rewardText = ExlDataMgr.GetText(1313) + rewardText;
        }
		SetItem().GetComponent<CityBUildingRequireItemMgr>().InitReward(type, rewardText);
	}
	
	private void SetItemReward(int type, int tIndex, int vIndex, ExlRow line)
	{
		// The tIndex column holds a format string whose {0} receives the formatted value from the
		// vIndex column.
		string tips = line.GetRowField(tIndex).ToString();
		int value = (int)line.GetRowField(vIndex);
		string finalTips = string.Format(tips, GameCoinUtil.ToQianFenHaoString(value));
		SetItem().GetComponent<CityBUildingRequireItemMgr>().InitReward(type, finalTips);
	}
	
	private void SetItemRewardPer(int type, int tIndex, int vIndex, int level, ExlRow line, ExlData data, bool isPercent=true)//percent default show 
	{
		string tips = line.GetRowField(tIndex).ToString();
		int value = 0;
		// Level 0 shows the next-level value; otherwise the gain over the current-level row, or 0
		// if that row is missing.
		if(level==0)
		{
			value= (int)line.GetRowField(vIndex);
		}
		else
		{
			ExlRow lastLine = data.GetRowById(level);
			if(lastLine!=null)
			{
				int beforeValue = (int)lastLine.GetRowField(vIndex);
				int nowValue = (int)line.GetRowField(vIndex);
				value = nowValue - beforeValue;
			}
		}
		
		string finalTips=string.Empty;
		if(isPercent)
		{
			// Percent values are divided by 100 with integer division, so a gain of 250 shows as
			// 2.
			finalTips =string.Format(tips, GameCoinUtil.ToQianFenHaoString(value/100));
		}
		else
		{
			finalTips =string.Format(tips, GameCoinUtil.ToQianFenHaoString(value));
		}
		
		SetItem().GetComponent<CityBUildingRequireItemMgr>().InitReward(type, finalTips);
	}
}
