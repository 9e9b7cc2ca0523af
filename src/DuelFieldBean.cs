/*
 * Holds the client-side state of one alliance duel: the blue and red alliance beans, the field's
 * buildings grouped by type, and millisecond open times for each building class. Server messages
 * arrive through SetAllianceInfo, SetWarInfo and the two UpdateBulidingPoint overloads, which
 * create or update BattleAllianceBean and BuildingBean objects. Init loads config values and
 * builds the building dictionary. It is started lazily, either when the player's own alliance data
 * arrives or when the first server building update comes in. Most queries find the player's side
 * by comparing alliance ids with blue first, then red. OnUpdate forwards ticks to both alliances
 * and every building, and Release releases the buildings.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class DuelFieldBean
{
    /// <summary>
    /// These are static, so every Init call overwrites both counts for all DuelFieldBean instances;
    /// each is read from a BattleConfig row and stored as is, without any startTime offset.
    /// </summary>
    private static int configTransferCount = 0;
    private static int oneTransPowerCount = 0;

    private int battleTimeId;
    /// <summary>
    /// Millisecond timestamps from the constructor; every open time below is derived from startTime
    /// in Init.
    /// </summary>
    private long startTime;
    private long endTime;
    /// <summary>
    /// These hold absolute open times in milliseconds and stay 0 until Init runs;
    /// GetBuildingOpenTime and GetOpenBattleTime return them exactly as stored.
    /// </summary>
    private long battleOpenTime;
    private long bermudaOpenTime;
    private long LeagueSmallMiracleOpenTime;
    private long LeagueFortressOpenTime;
    private long LeagueAttDefTowerOpenTime;
    private long LeagueServingStationOpenTime;
    private long LeagueTransferPointOpenTime;
    private string StartTimeStr;


    /// <summary>
    /// Which field is filled depends on battleGroup: 2 fills blueBean and 3 fills redBean. Either
    /// may stay null until a message for that group arrives, so every reader here checks for null
    /// first.
    /// </summary>
    private BattleAllianceBean blueBean;
    private BattleAllianceBean redBean;
    /// <summary>
    /// Once a positive battlePoint sets this to true, nothing in this class resets it, and GetEnd
    /// then reports the duel as ended whatever the clock says.
    /// </summary>
    private bool isEnd = false;
    /// <summary>
    /// Keyed by building type and null until Init runs; the PBRss update,
    /// UpdateFreedTeleportBuilding, GetTargetOpenTime and GetBuildColor index it directly, so they
    /// expect Init to have run first.
    /// </summary>
    private Dictionary<int, List<BuildingBean>> buildingBeanDic;

    /// <summary>
    /// Scratch grid points that AddTeleportBuildCount overwrites on every call; they carry no state
    /// from one call to the next.
    /// </summary>
    private WorldUnit unit = new WorldUnit();
    private WorldUnit land = new WorldUnit();
    private WorldUnit Leftland = new WorldUnit();
    private WorldUnit Rightland = new WorldUnit();
    private WorldUnit Upland = new WorldUnit();

    /// <summary>
    /// Side colors per LeagueColorType, filled once by the static constructor with the same five
    /// keys in each dictionary; gray is the fallback for anything that belongs to neither side.
    /// </summary>
    private static Dictionary<LeagueColorType, Color> redColorDic = new Dictionary<LeagueColorType, Color>();
    private static Dictionary<LeagueColorType, Color> blueColorDic = new Dictionary<LeagueColorType, Color>();
    private static Dictionary<LeagueColorType, Color> grayColorDic = new Dictionary<LeagueColorType, Color>();

    /// <summary>
    /// Runs once, before the class is first used, so the color tables already exist when any
    /// instance method reads them.
    /// </summary>
    static DuelFieldBean()
    {
        redColorDic.Add(LeagueColorType.Common, new Color(0.85882354f, 0.36078432f, 0.36078432f));
        blueColorDic.Add(LeagueColorType.Common, new Color(0.36078432f, 0.36078432f, 0.85882354f));
        grayColorDic.Add(LeagueColorType.Common, new Color(0.0f, 0.7411765f, 0.627451f));

        redColorDic.Add(LeagueColorType.CityDefend, new Color(1.0f, 0.0f, 0.0f));
        blueColorDic.Add(LeagueColorType.CityDefend, new Color(0.22352941f, 0.16078432f, 0.9411765f, 1.0f));
        grayColorDic.Add(LeagueColorType.CityDefend, new Color(0.972549f, 0.87058824f, 0.9019608f, 1.0f));

        redColorDic.Add(LeagueColorType.BuildName, new Color(1.0f, 0.0f, 0.0f));
        blueColorDic.Add(LeagueColorType.BuildName, new Color(0.0f, 0.58431375f, 1.0f, 1.0f));
        grayColorDic.Add(LeagueColorType.BuildName, Color.white);


        redColorDic.Add(LeagueColorType.March, new Color(1.0f, 0.16078432f, 0.16078432f, 1.0f));
        blueColorDic.Add(LeagueColorType.March, new Color(0.31764707f, 0.6901961f, 1.0f, 1.0f));
        grayColorDic.Add(LeagueColorType.March, new Color(0.78431374f, 0.78431374f, 0.78431374f, 1.0f));

        redColorDic.Add(LeagueColorType.LittleDitu, new Color(1.0f, 0.16078432f, 0.16078432f, 1.0f));
        blueColorDic.Add(LeagueColorType.LittleDitu, new Color(0.31764707f, 0.6901961f, 1.0f, 1.0f));
        grayColorDic.Add(LeagueColorType.LittleDitu, new Color(0.78431374f, 0.78431374f, 0.78431374f, 1.0f));
    }

    /// <summary>
    /// startTime and endTime are in milliseconds: GetEnd compares them with GetServerTimeMilliseconds,
    /// and the open times add config seconds times 1000 to startTime.
    /// </summary>
    public DuelFieldBean(int battleTimeId, long startTime, long endTime, string startTimeStr)
    {
        this.battleTimeId = battleTimeId;
        this.startTime = startTime;
        this.endTime = endTime;
        this.StartTimeStr = startTimeStr;
    }
    /// <summary>
	/// Init
	/// </summary>
	public void Init()
    {
        // Config values are in seconds, and each open time becomes seconds * 1000 + startTime: for
        // example, 300 with startTime 1,000,000 gives 1,300,000. int.Parse throws if a config
        // field is not an integer.
        battleOpenTime = int.Parse(ExlDataMgr.BattleConfig.GetRowById(4).GetRowField(ExlField_BattleConfig.Arg1).ToString());
        battleOpenTime = battleOpenTime * 1000 + startTime;

        bermudaOpenTime = int.Parse(ExlDataMgr.BattleBuilding.GetRowById(200).GetRowField(ExlField_BattleBuilding.InteractiveTime).ToString());
        bermudaOpenTime = bermudaOpenTime * 1000 + startTime;

        LeagueSmallMiracleOpenTime = int.Parse(ExlDataMgr.BattleBuilding.GetRowById(202).GetRowField(ExlField_BattleBuilding.InteractiveTime).ToString());
        LeagueSmallMiracleOpenTime = LeagueSmallMiracleOpenTime * 1000 + startTime;

        LeagueFortressOpenTime = int.Parse(ExlDataMgr.BattleBuilding.GetRowById(203).GetRowField(ExlField_BattleBuilding.InteractiveTime).ToString());
        LeagueFortressOpenTime = LeagueFortressOpenTime * 1000 + startTime;

        LeagueAttDefTowerOpenTime = int.Parse(ExlDataMgr.BattleBuilding.GetRowById(204).GetRowField(ExlField_BattleBuilding.InteractiveTime).ToString());
        LeagueAttDefTowerOpenTime = LeagueAttDefTowerOpenTime * 1000 + startTime;

        LeagueServingStationOpenTime = int.Parse(ExlDataMgr.BattleBuilding.GetRowById(205).GetRowField(ExlField_BattleBuilding.InteractiveTime).ToString());
        LeagueServingStationOpenTime = LeagueServingStationOpenTime * 1000 + startTime;

        LeagueTransferPointOpenTime = int.Parse(ExlDataMgr.BattleBuilding.GetRowById(206).GetRowField(ExlField_BattleBuilding.InteractiveTime).ToString());
        LeagueTransferPointOpenTime = LeagueTransferPointOpenTime * 1000 + startTime;

        configTransferCount = int.Parse(ExlDataMgr.BattleConfig.GetRowById(5).GetRowField(ExlField_BattleConfig.Arg1).ToString());

        oneTransPowerCount = int.Parse(ExlDataMgr.BattleConfig.GetRowById(10).GetRowField(ExlField_BattleConfig.Arg1).ToString());
        // Runs last, after all times are set, and rebuilds the building dictionary from scratch.
        InitBuildingBeanList();
    }
    /// <summary>
    /// Get building open time by type
    /// </summary>
    /// <param name="leagueLandType"></param>
    /// <returns></returns>
    public long GetBuildingOpenTime(LeagueLandType leagueLandType)
    {
        // Any type not listed here returns 0; the battle's own open time is read through
        // GetOpenBattleTime instead.
        switch (leagueLandType)
        {
            case LeagueLandType.LeagueBermuda:
                return bermudaOpenTime;
            case LeagueLandType.LeagueSmallMiracle:
                return LeagueSmallMiracleOpenTime;
            case LeagueLandType.LeagueFortress:
                return LeagueFortressOpenTime;
            case LeagueLandType.LeagueAttDefTower:
                return LeagueAttDefTowerOpenTime;
            case LeagueLandType.LeagueServingStation:
                return LeagueServingStationOpenTime;
            case LeagueLandType.LeagueTransferPoint:
                return LeagueTransferPointOpenTime;
        }
        return 0;
    }

    /// <summary>
    /// Initialize building configuration list
    /// </summary>
    private void InitBuildingBeanList()
    {
        // Clears and refills the dictionary with one BuildingBean per BuildingDistribution row,
        // grouped by the row's BuildingType. Beans created before this call are dropped, so any
        // server updates applied earlier have to be applied again.
        int count = ExlDataMgr.BuildingDistribution.GetRowCount();
        if (buildingBeanDic == null)
        {
            buildingBeanDic = new Dictionary<int, List<BuildingBean>>();
        }
        buildingBeanDic.Clear();
        ExlRow tempRow = null;
        int type = 0;
        for (int i = 0; i < count; i++)
        {
            tempRow = ExlDataMgr.BuildingDistribution.GetRowByIndex(i);
            type = int.Parse(tempRow.GetRowField(ExlField_BuildingDistribution.BuildingType).ToString());
            BuildingBean tempBean = new BuildingBean(tempRow, this);
            if (!buildingBeanDic.ContainsKey(type))
            {
                buildingBeanDic.Add(type, new List<BuildingBean>());
            }
            if (buildingBeanDic[type] == null)
            {
                buildingBeanDic[type] = new List<BuildingBean>();
            }
            buildingBeanDic[type].Add(tempBean);

            tempRow = null;
        }
    }

    /// <summary>
    /// Set duel information
    /// </summary>
    /// <param name="tempPB"></param>
    public void SetAllianceInfo(net_pb.S2CBattleAlliance tempPB)
    {
        // A positive battlePoint from either side marks the duel as ended, even when the other
        // side has no points.
        if (tempPB.battlePoint > 0)
        {
            isEnd = true;
        }
        // A battleGroup other than 2 or 3 updates neither side, but it can still set isEnd above
        // and trigger Init below.
        if (tempPB.battleGroup == 2)
        {
            if (blueBean == null)
            {
                // The first message for a side creates its bean; later messages update it in
                // place, so references returned by GetBlueBABean and GetRedBABean keep pointing at
                // current data.
                blueBean = new BattleAllianceBean(tempPB, tempPB.battleGroup);
            }
            else
            {
                blueBean.SetAlliance(tempPB, tempPB.battleGroup);
            }
        }
        else if (tempPB.battleGroup == 3)
        {
            if (redBean == null)
            {
                redBean = new BattleAllianceBean(tempPB, tempPB.battleGroup);
            }
            else
            {
                redBean.SetAlliance(tempPB, tempPB.battleGroup);
            }
        }
        // Init runs for the player's own alliance only while the building list does not exist yet,
        // so later updates keep the buildings already set.
        if (Game.AlliancesMgr.AllianceState && Game.AlliancesMgr.AllianceInfo != null && tempPB.allianceId == Game.AlliancesMgr.AllianceInfo.id && buildingBeanDic == null)
        {
            Init();
        }
    }
  /// <summary>
	/// Set war information
	/// </summary>
	/// <param name="ays"></param>
	public void SetWarInfo(net_pb.S2CBattleBermudaWarInfos ays)
    {
        // Updates both sides first, then resets every known building and reapplies only the
        // buildings in this message, so a building left out of the message stays in its default
        // state.
        net_pb.S2CBattleBermudaAllianceInfo tempPB = null;
        for (int i = 0; i < ays.allianceInfos.Count; i++)
        {
            tempPB = ays.allianceInfos[i];
            if (tempPB.battleGroup == 3)
            {
                if (redBean == null)
                {
                    redBean = new BattleAllianceBean(tempPB);
                }
                else
                {
                    redBean.SetBattleAlliance(tempPB);
                }
            }
            if (tempPB.battleGroup == 2)
            {
                if (blueBean == null)
                {
                    blueBean = new BattleAllianceBean(tempPB);
                }
                else
                {
                    blueBean.SetBattleAlliance(tempPB);
                }
            }
            tempPB = null;
        }
        // The reset has to come before the loop below; doing it afterwards would wipe the states
        // that loop just applied.
        if (buildingBeanDic != null)
        {
            foreach (int key in buildingBeanDic.Keys)
            {
                for (int i = 0; i < buildingBeanDic[key].Count; i++)
                {
                    buildingBeanDic[key][i].SetDefault();
                }
            }
        }
        net_pb.S2CBermudaBuilding sbb = null;
        // If the dictionary is still null, the first UpdateBulidingPoint call runs Init, which
        // builds the dictionary before that building is applied.
        for (int i = 0; i < ays.buildings.Count; i++)
        {
            sbb = ays.buildings[i];
            UpdateBulidingPoint(sbb);
            sbb = null;
        }
    }

    /// <summary>
    /// Blue is checked before red; an id that matches neither side gets the gray March color.
    /// </summary>
    public Color GetMarchColorForAllianceId(long originAllianceId)
    {
        if (blueBean != null && (blueBean.GetAllianceId() == originAllianceId))
        {
            if (blueColorDic.ContainsKey(LeagueColorType.March))
                return blueColorDic[LeagueColorType.March];
        }
        else
        {
            if (redBean != null && (redBean.GetAllianceId() == originAllianceId))
            {
                if (redColorDic.ContainsKey(LeagueColorType.March))
                    return redColorDic[LeagueColorType.March];
            }
        }
        return grayColorDic[LeagueColorType.March];
    }

    /// <summary>
    /// Update building from server data
    /// </summary>
    /// <param name="buildingPB"></param>
    public void UpdateBulidingPoint(net_pb.S2CBermudaBuilding buildingPB)
    {
        // A building id with no config row is ignored, and the method returns before Init can be
        // triggered.
        ExlRow tempRow = ExlDataMgr.BuildingDistribution.GetRowById(buildingPB.buildingId);
        if (tempRow == null)
        {
            return;
        }
        // The type comes from the config row, not from the message, so the bean goes into the same
        // list that InitBuildingBeanList used for it.
        int type = int.Parse(tempRow.GetRowField(ExlField_BuildingDistribution.BuildingType).ToString());
        // If Init has not run yet, it runs here so that the dictionary exists.
        if (buildingBeanDic == null)
        {
            Init();
        }
        // Finds the bean by building id within its type list, creating and appending one if the id
        // is new, then applies the server point and building data to it.
        if (buildingBeanDic.ContainsKey(type))
        {
            BuildingBean tempBean = null;
            for (int i = 0; i < buildingBeanDic[type].Count; i++)
            {
                if (buildingBeanDic[type][i].GetBuildId() == buildingPB.buildingId)
                {
                    tempBean = buildingBeanDic[type][i];
                    break;
                }
            }
            if (tempBean == null)
            {
                tempBean = new BuildingBean(tempRow, this);
                buildingBeanDic[type].Add(tempBean);
            }
            
            // The point is set before the building data in both branches.
            tempBean.SetLandPoint(buildingPB.point);
            
            tempBean.SetBermudaBuilding(buildingPB);
        }
        else
        {
            if (!buildingBeanDic.ContainsKey(type))
            {
                buildingBeanDic.Add(type, new List<BuildingBean>());
            }
            if (buildingBeanDic[type] == null)
            {
                buildingBeanDic[type] = new List<BuildingBean>();
            }

            BuildingBean tempBean = new BuildingBean(tempRow, this);
            tempBean.SetLandPoint(buildingPB.point);
            
            tempBean.SetBermudaBuilding(buildingPB);
            buildingBeanDic[type].Add(tempBean);
        }
    }
    /// <summary>
    /// Get self personal status
    /// </summary>
    public bool GetSelfFightState(int battleTimeId)
    {
        // Only the bean of the player's own alliance is consulted, blue first; this returns false
        // when the player has no alliance or that alliance is on neither side.
        if (Game.AlliancesMgr.AllianceState && Game.AlliancesMgr.AllianceInfo != null)
        {
            if (blueBean != null && blueBean.GetAllianceId() == Game.AlliancesMgr.AllianceInfo.id)
            {
                return blueBean.GetFightState(Game.Instance.ClientRoleInfo.role_id);
            }
            else if (redBean != null && redBean.GetAllianceId() == Game.AlliancesMgr.AllianceInfo.id)
            {
                return redBean.GetFightState(Game.Instance.ClientRoleInfo.role_id);
            }
        }
        return false;
    }

    /// <summary>
    /// roleId is looked up only in the bean of the player's own alliance, never in the opposing
    /// side's bean.
    /// </summary>
    public bool GetFightState(long roleId)
    {
        if (Game.AlliancesMgr.AllianceState && Game.AlliancesMgr.AllianceInfo != null)
        {
            if (blueBean != null && blueBean.GetAllianceId() == Game.AlliancesMgr.AllianceInfo.id)
            {
                return blueBean.GetFightState(roleId);
            }
            else if (redBean != null && redBean.GetAllianceId() == Game.AlliancesMgr.AllianceInfo.id)
            {
                return redBean.GetFightState(roleId);
            }
        }
        return false;
    }

    /// <summary>
    /// Update building from map data
    /// </summary>
    /// <param name="rss"></param>
    public void UpdateBulidingPoint(net_pb.PBRss rss)
    {
        // Only map objects whose type lies between 199 and 301 inclusive are handled; every other
        // object returns at once.
        if (rss.type < 199 || rss.type > 301)
        {
            return;
        }
        // Unlike the server overload, this one keys by rss.type, matches beans by rss.wonderId and
        // leaves an existing bean unchanged; only a newly created bean gets the map point.
        if (buildingBeanDic.ContainsKey(rss.type) && buildingBeanDic[rss.type] != null)
        {
            BuildingBean tempBean = null;
            for (int i = 0; i < buildingBeanDic[rss.type].Count; i++)
            {
                if (buildingBeanDic[rss.type][i].GetBuildId() == rss.wonderId)
                {
                    tempBean = buildingBeanDic[rss.type][i];
                    break;
                }
            }
            if (tempBean == null)
            {
                ExlRow tempRow = ExlDataMgr.BuildingDistribution.GetRowById(rss.wonderId);
                tempBean = new BuildingBean(tempRow, this);
                tempBean.SetLandPoint(rss.point);
                buildingBeanDic[rss.type].Add(tempBean);
            }
        }
        else
        {
            if (!buildingBeanDic.ContainsKey(rss.type))
            {
                buildingBeanDic.Add(rss.type, new List<BuildingBean>());
            }
            if (buildingBeanDic[rss.type] == null)
            {
                buildingBeanDic[rss.type] = new List<BuildingBean>();
            }

            ExlRow tempRow = ExlDataMgr.BuildingDistribution.GetRowById(rss.wonderId);
            BuildingBean tempBean = new BuildingBean(tempRow, this);
            tempBean.SetLandPoint(rss.point);
            buildingBeanDic[rss.type].Add(tempBean);
        }
    }

    /// <summary>
    /// Builds four grid points from rss.point: the point itself, two neighbours one row up (y - 1)
    /// chosen by row parity, and one point two rows up (y - 2). For example, (10, 5) has odd y,
    /// giving Leftland (10, 4), Rightland (11, 4) and Upland (10, 3); (10, 6) gives Leftland (9,
    /// 5), Rightland (10, 5) and Upland (10, 4).
    /// </summary>
    public void AddTeleportBuildCount(net_pb.PBRss rss, int transferDis)
    {
        unit.x = rss.point.x;
        unit.y = rss.point.y;
        land.x = unit.x;
        land.y = unit.y;

        Leftland.x = unit.x;
        Leftland.y = unit.y;

        Rightland.x = unit.x;
        Rightland.y = unit.y;

        Upland.x = unit.x;
        Upland.y = unit.y;

        Leftland.y = Leftland.y - 1;
        Rightland.y = Rightland.y - 1;
        Upland.y = Upland.y - 2;

        if (land.y % 2 == 0)
        {
            Leftland.x = Leftland.x - 1;
        }
        else
        {
            Rightland.x = Rightland.x + 1;
        }
        // Only the building found for Upland is marked, and only when land, Leftland and Rightland
        // each also lie inside some transfer building within transferDis, which need not be the
        // same building.
        bool isAll = true;
        BuildingBean tempBean = GetTransferContain(land, transferDis);
        if (tempBean == null)
        {
            isAll = false;
        }
        tempBean = GetTransferContain(Leftland, transferDis);
        if (tempBean == null)
        {
            isAll = false;
        }
        tempBean = GetTransferContain(Rightland, transferDis);
        if (tempBean == null)
        {
            isAll = false;
        }
        tempBean = GetTransferContain(Upland, transferDis);
        if (tempBean != null && isAll)
        {
            tempBean.SetTransferState(true);
        }
    }

    /// <summary>
    /// Marks every known building whose id is in ays.ids as transferable; a null or empty id list
    /// changes nothing, and no building is set back to false here.
    /// </summary>
    public void UpdateFreedTeleportBuilding(net_pb.PBInts ays)
    {
        if (ays.ids != null && ays.ids.Count > 0)
        {
            foreach (int key in buildingBeanDic.Keys)
            {
                for (int i = 0; i < buildingBeanDic[key].Count; i++)
                {
                    if (ays.ids.Contains(buildingBeanDic[key][i].GetBuildId()))
                    {
                        buildingBeanDic[key][i].SetTransferState(true);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Release all buildings
    /// </summary>
    public void Release()
    {
        // Releases every building but leaves the dictionary and its entries in place, along with
        // both alliance beans.
        if (buildingBeanDic != null && buildingBeanDic.Count > 0)
        {
            foreach (int key in buildingBeanDic.Keys)
            {
                if (buildingBeanDic[key] != null)
                {
                    for (int i = 0; i < buildingBeanDic[key].Count; i++)
                    {
                        buildingBeanDic[key][i].Release();
                    }
                }
            }
        }
    }
    /// <summary>
    /// Blue is checked before red; returns null when neither side exists or neither id matches.
    /// </summary>
    public BattleAllianceBean Find(long allianceId)
    {
        if (blueBean != null && blueBean.GetAllianceId() == allianceId)
        {
            return blueBean;
        }
        else if (redBean != null && redBean.GetAllianceId() == allianceId)
        {
            return redBean;
        }
        return null;
    }
    /// <summary>
    /// Get start time
    /// </summary>
    /// <returns></returns>
    public long GetStartTime()
    {
        return startTime;
    }
    /// <summary>
    /// 获取结束时间
    /// </summary>
    /// <returns></returns>
    public long GetEndTime()
    {
        return endTime;
    }
    public BuildingBean GetTransferContain(WorldUnit tempLandPoint, int transferDis)
    {
        if (buildingBeanDic == null)
        {
            return null;
        }
        // Only buildings stored under type key 206 are searched; the first one whose ContainPoint
        // accepts the point within transferDis is returned.
        int tempType = 206;
        if (buildingBeanDic.ContainsKey(tempType) && buildingBeanDic[tempType] != null)
        {
            for (int i = 0; i < buildingBeanDic[tempType].Count; i++)
            {
                if (buildingBeanDic[tempType][i].ContainPoint(tempLandPoint, transferDis))
                {
                    return buildingBeanDic[tempType][i];
                }
            }
        }
        return null;
    }
    /// <summary>
    /// 是否可以传送
    /// </summary>
    /// <returns></returns>
    public bool CanTransfer()
    {
        // Returns false without an alliance, when the alliance is on neither side, or when its
        // current transfer count is 0 or less.
        if (!Game.AlliancesMgr.AllianceState || Game.AlliancesMgr.AllianceInfo == null)
        {
            return false;
        }
        BattleAllianceBean tempBean = Find(Game.AlliancesMgr.AllianceInfo.id);
        if (tempBean != null)
        {
            int currentCount = tempBean.GetCurrentTransferCount();
            return currentCount > 0;
        }
        return false;
    }
    /// <summary>
    /// Get duel time id
    /// </summary>
    /// <returns></returns>
    public int GetBattleTimeId()
    {
        return battleTimeId;
    }
    /// <summary>
	/// Get blue alliance for duel panel
	/// </summary>
	/// <returns></returns>
	public net_pb.S2CBattleAlliance GetDuelPanelBluePB()
    {
        // Returns null while that side has no data; DuelFieldInfo checks for this before it
        // compares points.
        if (blueBean != null)
        {
            return blueBean.GetPB();
        }
        return null;
    }
    /// <summary>
    /// Get red alliance for duel
    /// </summary>
    /// <returns></returns>
    public net_pb.S2CBattleAlliance GetDuelPanelRedPB()
    {
        if (redBean != null)
        {
            return redBean.GetPB();
        }
        return null;
    }

    /// <summary>
    /// An absolute millisecond time equal to the BattleConfig value * 1000 + startTime, or 0 before
    /// Init.
    /// </summary>
    public long GetOpenBattleTime()
    {
        return battleOpenTime;
    }
    public BattleAllianceBean GetRedBABean()
    {
        return redBean;
    }
    public BattleAllianceBean GetBlueBABean()
    {
        return blueBean;
    }

    /// <summary>
    /// Returns the live dictionary itself, so changes made by callers affect this bean; it is null
    /// before Init.
    /// </summary>
    public Dictionary<int, List<BuildingBean>> GetBuildBeanDic()
    {
        return buildingBeanDic;
    }
    /// <summary>
    /// On Update
    /// </summary>
    public void OnUpdate()
    {
        // Ticks blue, then red, then every building grouped by type; no building is ticked until
        // Init has created the dictionary.
        if (blueBean != null)
        {
            blueBean.OnUpdate();
        }
        if (redBean != null)
        {
            redBean.OnUpdate();
        }
        if (buildingBeanDic != null)
        {
            foreach (int key in buildingBeanDic.Keys)
            {
                for (int i = 0; i < buildingBeanDic[key].Count; i++)
                {
                    buildingBeanDic[key][i].OnUpdate();
                }
            }
        }
    }

    /// <summary>
    /// Get target time by building type
    /// </summary>
    /// <param name="landType"></param>
    /// <returns></returns>
    public long GetTargetOpenTime(int landType)
    {
        // Uses the first bean of that type when one exists; otherwise it applies Init's formula,
        // startTime + seconds * 1000, with landType used as the BattleBuilding row id.
        if (buildingBeanDic.ContainsKey(landType) && buildingBeanDic[landType] != null && buildingBeanDic[landType].Count > 0)
        {
            return buildingBeanDic[landType][0].GetTartgetOpenTime();
        }
        else
        {
            int openTime = int.Parse(ExlDataMgr.BattleBuilding.GetRowById(landType)
            .GetRowField(ExlField_BattleBuilding.InteractiveTime).ToString());
            return startTime + openTime * 1000;
        }
    }

    public Color GetBuildColor(net_pb.PBRss rss, LeagueColorType type)
    {
        // A null map object gets white; for a known type the bean is looked up by wonderId, and if
        // no bean is found the other overload falls back to gray.
        if (rss == null)
        {
            return Color.white;
        }
        if (buildingBeanDic.ContainsKey(rss.type) && buildingBeanDic[rss.type] != null)
        {
            BuildingBean bbBean = buildingBeanDic[rss.type].Find(p => p.GetBuildId() == rss.wonderId);
            return GetBuildColor(bbBean, type);
        }
        if (grayColorDic.ContainsKey(type))
        {
            return grayColorDic[type];
        }
        return Color.white;
    }

    /// <summary>
    /// The owner is compared with blue, then red. A missing bean, or an owner matching neither
    /// side, gets the gray color for that type, and white only if gray has no entry for it.
    /// </summary>
    public Color GetBuildColor(BuildingBean bbBean, LeagueColorType type)
    {
        if (bbBean != null)
        {
            if (blueBean != null && bbBean.GetAllianceId() == blueBean.GetAllianceId())
            {
                if (blueColorDic.ContainsKey(type))
                {
                    return blueColorDic[type];
                }
            }
            else if (redBean != null && bbBean.GetAllianceId() == redBean.GetAllianceId())
            {
                if (redColorDic.ContainsKey(type))
                {
                    return redColorDic[type];
                }
            }
        }
        if (grayColorDic.ContainsKey(type))
        {
            return grayColorDic[type];
        }
        return Color.white;
    }

    public void GetBermudaWarMembers(List<long> inWarMembers, List<net_pb.S2CBermudaWarAllianceMember> memberReminds)
    {
        // Passes both lists only to the bean of the player's own alliance; nothing happens when
        // the player is on neither side.
        if (Game.AlliancesMgr.AllianceState && Game.AlliancesMgr.AllianceInfo != null)
		{
			if (blueBean != null && Game.AlliancesMgr.AllianceInfo.id == blueBean.GetAllianceId())
			{
                blueBean.SetMemberList(inWarMembers, memberReminds);
			}
			else if (redBean != null && Game.AlliancesMgr.AllianceInfo.id == redBean.GetAllianceId())
			{
				redBean.SetMemberList(inWarMembers, memberReminds);
			}
		}

    }

    /// <summary>
    /// Returns null when allianceId matches neither side.
    /// </summary>
    public Dictionary<long, BattleRoleBean> GetMemberStateDic(long allianceId)
    {
        if (blueBean != null && allianceId == blueBean.GetAllianceId())
        {
            return blueBean.GetMemberStateDic();
        }
        else if (redBean != null && allianceId == redBean.GetAllianceId())
        {
            return redBean.GetMemberStateDic();
        }
        return null;
    }

    public void SetMembers(int battleTimeId, List<long> members)
    {
        // The member list goes only to the player's own side, matched blue first.
        if (Game.AlliancesMgr.AllianceState && Game.AlliancesMgr.AllianceInfo != null)
        {
            if (blueBean != null && Game.AlliancesMgr.AllianceInfo.id == blueBean.GetAllianceId())
            {
                blueBean.SetMemberList(members);
            }
            else if (redBean != null && Game.AlliancesMgr.AllianceInfo.id == redBean.GetAllianceId())
            {
                redBean.SetMemberList(members);
            }
        }
    }
    public int GetSelfAllianceZone()
    {
        // A result of 0 means the player has no alliance or the alliance is on neither side.
        if (Game.AlliancesMgr.AllianceState && Game.AlliancesMgr.AllianceInfo != null)
        {
            if (blueBean != null && Game.AlliancesMgr.AllianceInfo.id == blueBean.GetAllianceId())
            {
                return blueBean.GetZone();
            }
            else if (redBean != null && Game.AlliancesMgr.AllianceInfo.id == redBean.GetAllianceId())
            {
                return redBean.GetZone();
            }
        }
        return 0;
    }

    /// <summary>
    /// With isEqual true, returns the side whose id equals id. With false, returns the first side,
    /// blue before red, whose id is nonzero and differs from id. For example, with blue 11, red 22
    /// and id 11, isEqual false skips blue and returns red.
    /// </summary>
    public BattleAllianceBean GetBattleAllianceBean(long id, bool isEqual = true)
    {
        if (blueBean != null)
        {
            if (isEqual)
            {
                if (id == blueBean.GetAllianceId())
                {
                    return blueBean;
                }
            }
            else
            {
                if (blueBean.GetAllianceId() != 0 && blueBean.GetAllianceId() != id)
                {
                    return blueBean;
                }
            }
        }
        if (redBean != null)
        {
            if (isEqual)
            {
                if (id == redBean.GetAllianceId())
                {
                    return redBean;
                }
            }
            else
            {
                if (redBean.GetAllianceId() != 0 && redBean.GetAllianceId() != id)
                {
                    return redBean;
                }
            }
        }
        return null;
    }
    public string GetStartTimeStr()
    {
        return StartTimeStr;
    }
    /// <summary>
    /// True once a positive battlePoint has been seen or endTime is earlier than server time. Both
    /// values are compared in the unit GetServerTimeMilliseconds returns.
    /// </summary>
    public bool GetEnd()
    {
        return isEnd || endTime < Game.GetServerTimeMilliseconds();
    }
}
