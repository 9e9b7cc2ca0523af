/*
 * Fills one row of a resource building's info view: a name label, a number label and an icon. Init
 * picks the row kind from itemType: 0 income, 1 capacity, 2 overall income, 3 upkeep. The TagIndex
 * of the current tab decides whether the income, capacity or overall row previews the next level
 * instead. Values come from the building's upgrade table and from the role's boost totals in
 * Game.RoleBoostsBufferMgr.
 */
using System;
using UnityEngine;

public class ResourceBuildingUIItem : MonoBehaviour
{

    public UILabel NameLab;
    public UILabel NumLab;
    public UISprite Icon;

    /// <summary>
    /// Tab index compared against 1, 2 and 3 to choose which row shows a next-level preview.
    /// </summary>
    private int TagIndex;
	/// <summary>
	/// Building data kept from Init; its type selects table columns, boosts and sprites, and its
	/// level selects the upgrade row.
	/// </summary>
	net_pb.S2CBuildingInfo info;


    public void Init(net_pb.S2CBuildingInfo info, int itemType,int tagindex = 0)
    {
        this.TagIndex = tagindex;
		this.info = info;

        if (itemType == 0)
        {
			NameLab.text = ExlDataMgr.GetText(1098);
			SetIncome();
        }
        else if (itemType == 1)
        {
            // Only power plant, oil rig and nuclear reactor get a name here; other building types
            // leave NameLab unchanged.
            switch ((BuildingType)info.type)
            {
                case BuildingType.PowerPlant:
				NameLab.text = string.Format(ExlDataMgr.GetText(1099),ExlDataMgr.GetText(13));
                    break;
                case BuildingType.OilRig:
				NameLab.text = string.Format(ExlDataMgr.GetText(1099),ExlDataMgr.GetText(10));
                    break;
                case BuildingType.NuclearReactor:
				NameLab.text = string.Format(ExlDataMgr.GetText(1099),ExlDataMgr.GetText(14));
                    break;
            }

			SetCapacity();
        }
        else if (itemType == 2)
        {
			NameLab.text = ExlDataMgr.GetText(1100);
			SetOverallIncome();
        }
        else if (itemType == 3)
        {
            NameLab.text = ExlDataMgr.GetText(1101);
			SetUpkeep();
        }

        // Runs for every itemType, including values outside 0 to 3 that set no labels.
        SetIcon(itemType);

    }
	/// <summary>
	/// 设置基地维护费（暂调0）
	/// </summary>
	private void SetUpkeep()
	{
		NumLab.text = "-"+GameCoinUtil.ToQianFenHaoString (0);
		NumLab.color = Color.red;
	}
	private void SetIncome()
	{
		int level = info.level;
		// On tab 3 the income row shows the next level's value while the level is below the
		// configured cap, so a level 0 building previews level 1 instead of showing 0.
		if(this.TagIndex == 3 && level < Int32.Parse(ExlField_GameConfig.GetArg2 (11)))
		{
			level = info.level + 1;
		}
		// Level 0 shows "0" without any table lookup, and a missing upgrade row returns early and
		// leaves NumLab as it was.
		if (level == 0)
		{
			NumLab.text = "0";
			return;
		}

		ExlRow buildingRow = ExlDataMgr.Building.GetRowById(info.type);
		string strData = string.Empty;
		if (buildingRow != null)
		{
			strData = (string)buildingRow.GetRowField(ExlField_Building.Upgrade);
		}
		
		ExlData data = ExlDataMgr.GetDataByName(strData);
		ExlRow upgradeLine = ExlDataMgr.GetRowByBuildingLevel(data,level);
		if (upgradeLine == null)
		{
			return;
		}
		int income = 0;
		int buildBuffValue = 1;
		// Types without an output boost here, such as logging camp and mine, fall to default with
		// income 0, so they show 0.
		switch ((BuildingType)info.type)
		{
		case BuildingType.PowerPlant:
			income = (int)upgradeLine.GetRowField(ExlField_FarmUP.HourlyIncome);
			buildBuffValue = Game.RoleBoostsBufferMgr.CommonBufferBoosts((int)BoostsEnum.ECONOMICS_ENGRY_OUTPUT);
			break;
		case BuildingType.OilRig:
			income = (int)upgradeLine.GetRowField(ExlField_QuarryUP.HourlyIncome);
			buildBuffValue = Game.RoleBoostsBufferMgr.CommonBufferBoosts((int)BoostsEnum.ECONOMICS_OIL_OUTPUT);
			break;
		case BuildingType.NuclearReactor:
			income = (int)upgradeLine.GetRowField(ExlField_VillaUP.HourlyIncome);
			buildBuffValue = Game.RoleBoostsBufferMgr.CommonBufferBoosts((int)BoostsEnum.ECONOMICS_URANIUM_OUTPUT);
			break;
		default:
			break;
		}
		// The boost is in ten-thousandths, so with 5000 the result is income*1.5, and with 10000
		// it is income*2.
		NumLab.text = GameCoinUtil.ToQianFenHaoString((long)(income*((double)buildBuffValue/10000+1)));
	}
	private void SetCapacity()
	{
        int capacity = 0;
		switch ((BuildingType)info.type)
		{
		case BuildingType.PowerPlant:
            capacity = Game.RoleBoostsBufferMgr.CommonBufferBoosts((int)BoostsEnum.OTHER_ENGRY_CAPACITY);
            break;
		case BuildingType.OilRig:
            capacity = Game.RoleBoostsBufferMgr.CommonBufferBoosts((int)BoostsEnum.OTHER_OIL_CAPACITY);
            break;
		case BuildingType.NuclearReactor:
            capacity = Game.RoleBoostsBufferMgr.CommonBufferBoosts((int)BoostsEnum.OTHER_URANIUM_CAPACITY);
            break;
		}
		// On tab 1 the boosted capacity written here is then replaced by BuildingBuff's next-level
		// preview when that row exists.
		NumLab.text = GameCoinUtil.ToQianFenHaoString(capacity);
        if (this.TagIndex == 1)
        {
            BuildingBuff(capacity);
        }
    }

	/// <summary>
	/// Previews the next level with the current bonus kept. The bonus is the boosted value minus
	/// the base value of the current level's row, and it is added to the base value of the next
	/// level's row. With base 1000, boosted 1300 and next base 1200, the bonus is 300 and the label
	/// shows 1500.
	/// </summary>
	private void BuildingBuff(int value)
    {

        //实际道具增加
        int buidInValue = value;
        int level = info.level;
        ExlRow buildingRow;
        buildingRow = ExlDataMgr.Building.GetRowById(info.type);

        string strData = string.Empty;
        if (buildingRow != null)
        {
            strData = (string)buildingRow.GetRowField(ExlField_Building.Upgrade);
        }
        ExlData data = ExlDataMgr.GetDataByName(strData);
        ExlRow upgradeLine = ExlDataMgr.GetRowByBuildingLevel(data, level);
        if (upgradeLine == null)
        {
            return;
        }

        int srcBuildInValue = GetBuildingTypeValue(upgradeLine);
        int bonus = buidInValue - srcBuildInValue;
        // The preview level is capped at the level read from game config entry 11; at or above it,
        // the cap row itself is used, so no higher level is read.
        if (level >= Int32.Parse(ExlField_GameConfig.GetArg2(11)))
        {
            level = Int32.Parse(ExlField_GameConfig.GetArg2(11));
        }
        else
        {
            level += 1;
        }
        ExlRow upgradeLineUp = data.GetRowById(level);
        // If the preview row is missing, the label keeps the total written by the caller.
        if (upgradeLineUp != null)
        {
            int srcBuildInValueUp = GetBuildingTypeValue(upgradeLineUp);
            NumLab.text = GameCoinUtil.ToQianFenHaoString(srcBuildInValueUp + bonus);
        }

    }

    /// <summary>
    /// Reads the hourly income column of the upgrade table that matches the building type; this
    /// covers five types, and any other returns 0.
    /// </summary>
    private int GetBuildingTypeValue(ExlRow upgradeLine)
    {
        int income = 0;
        switch ((BuildingType)info.type)
        {
            case BuildingType.PowerPlant:
                income = (int)upgradeLine.GetRowField(ExlField_FarmUP.HourlyIncome);
                break;
            case BuildingType.Loggingcamp:
                income = (int)upgradeLine.GetRowField(ExlField_LoggingCampUP.HourlyIncome);
                break;
            case BuildingType.OilRig:
                income = (int)upgradeLine.GetRowField(ExlField_QuarryUP.HourlyIncome);
                break;
            case BuildingType.Mine:
                income = (int)upgradeLine.GetRowField(ExlField_MineUP.HourlyIncome);
                break;
            case BuildingType.NuclearReactor:
                income = (int)upgradeLine.GetRowField(ExlField_VillaUP.HourlyIncome);
                break;
            default:
                break;
        }

        return income;
    }

    private void SetOverallIncome()
	{
        int capacity = 0;
        switch ((BuildingType)info.type)
        {
            case BuildingType.PowerPlant:
            capacity = Game.RoleBoostsBufferMgr.CommonBufferBoosts((int)BoostsEnum.OTHER_ENGRY_HOURLYINCOME);
            break;
            case BuildingType.OilRig:
            capacity = Game.RoleBoostsBufferMgr.CommonBufferBoosts((int)BoostsEnum.OTHER_OIL_HOURLYINCOME);
            break;
            case BuildingType.NuclearReactor:
            capacity = Game.RoleBoostsBufferMgr.CommonBufferBoosts((int)BoostsEnum.OTHER_URANIUM_HOURLYINCOME);
            break;
        }
        NumLab.text = GameCoinUtil.ToQianFenHaoString(capacity);
        // On tab 2 the overall income is likewise replaced by the next-level preview.
        if (this.TagIndex == 2)
        {
            BuildingBuff(capacity);
        }
    }

    private void SetIcon(int itemType)
    {
        // Capacity rows hide the icon; other rows pick a sprite by building type, and an unlisted
        // type keeps the sprite already set.
        if (itemType == 1)
        {
            Icon.transform.gameObject.SetActive(false);
            return;
        }

        switch ((BuildingType)info.type)
        {
                case BuildingType.PowerPlant:
                    Icon.spriteName = "TY-liangshi";
                    break;
                case BuildingType.Loggingcamp:
                    Icon.spriteName = "TY-mutou";
                    break;
                case BuildingType.OilRig:
                    Icon.spriteName = "TY-shitou";
                    break;
                case BuildingType.Mine:
                    Icon.spriteName = "TY-tiekuang";
                    break;
                case BuildingType.NuclearReactor:
                    Icon.spriteName = "TY-yinbi";
                    break;
        }
    }





}
