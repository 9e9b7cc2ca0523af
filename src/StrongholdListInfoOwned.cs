/*
 * Fills one row of the owned list in StrongholdListInfo with a barrack troop entry, a hospital
 * troop entry or a building entry. Troop rows show the troop name and count, and barrack rows also
 * show the hourly upkeep with a leading minus sign. Building rows show the level and the hourly
 * income that the building type's upgrade table gives at that level.
 */
using UnityEngine;
using net_pb;

public class StrongholdListInfoOwned : MonoBehaviour
{
    public UILabel BuildName;

    public UILabel BuildHourlyIncome;
    public UILabel BuildLevel;

    void Start()
    {
    }
    
    public void InitMyTroopCount(net_pb.S2CTroopInfo myTroopsInfo)
    {
        this.BuildName.text = ExlField_Troop.GetTroopName(myTroopsInfo.id)+" : " + GameCoinUtil.ToQianFenHaoString(myTroopsInfo.count);
        // Upkeep is the per-unit upkeep times the count, so 3 per unit with 1000 troops shows "-"
        // followed by 3000 formatted and text 147.
        this.BuildLevel.text = "-"+GameCoinUtil.ToQianFenHaoString(ExlField_Troop.GetUpkeep(myTroopsInfo.id) * myTroopsInfo.count) + ExlDataMgr.GetText(147); 
        this.BuildHourlyIncome.text = string.Empty;
    }

    public void InitHospitalTroopCount(net_pb.S2CTroopInfo hospitTroopsInfo)
    {
        this.BuildName.text = ExlField_Troop.GetTroopName(hospitTroopsInfo.id) + " : " + GameCoinUtil.ToQianFenHaoString(hospitTroopsInfo.count);
        // Hospital rows leave both value labels empty.
        this.BuildLevel.text = string.Empty;
        this.BuildHourlyIncome.text = string.Empty;
    }

    public void InitInfoOwned(net_pb.S2CBuildingInfo cityinfo)
    {
        // The level is set for every building. A type code other than the five handled below keeps
        // whatever name and income text the row already had.
        this.BuildLevel.text = ExlDataMgr.GetText(159) + cityinfo.level;

        // 农田
        if (cityinfo.type == 39)
        {
            this.BuildName.text = ExlDataMgr.GetText(1117);
            this.BuildHourlyIncome.text = GameCoinUtil.ToQianFenHaoString(ExlField_FarmUP.GetFoodHourlyIncome(cityinfo.level)) + ExlDataMgr.GetText(147);
        }
        // 石场
        else if (cityinfo.type == 37)
        {
            this.BuildName.text = ExlDataMgr.GetText(1118);
            this.BuildHourlyIncome.text = GameCoinUtil.ToQianFenHaoString(ExlField_QuarryUP.GetStoneHourlyIncome(cityinfo.level)) + ExlDataMgr.GetText(147);
        }
        // 锯木厂、伐木场
        else if (cityinfo.type == 38)
        {
            this.BuildName.text = ExlDataMgr.GetText(1119);
            this.BuildHourlyIncome.text = GameCoinUtil.ToQianFenHaoString(ExlField_LoggingCampUP.GetWoodHourlyIncome(cityinfo.level)) + ExlDataMgr.GetText(147);
        }
        // 银矿、钱庄
        else if (cityinfo.type == 24)
        {
            this.BuildName.text = ExlDataMgr.GetText(1120);
            this.BuildHourlyIncome.text = GameCoinUtil.ToQianFenHaoString(ExlField_VillaUP.GetSilverHourlyIncome(cityinfo.level)) + ExlDataMgr.GetText(147);
        }
        // 矿场
        else if (cityinfo.type == 36)
        {
            this.BuildName.text = ExlDataMgr.GetText(1121);
            this.BuildHourlyIncome.text = GameCoinUtil.ToQianFenHaoString(ExlField_MineUP.GetOreHourlyIncome(cityinfo.level)) + ExlDataMgr.GetText(147);
        }
    }
}
