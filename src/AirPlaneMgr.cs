/*
 * Keeps the player's planes, plane chips and plane materials as three sorted lists, and rebuilds
 * per-category sublists from each list after it changes. Bag loads replace a list outright, while
 * the add, delete and update methods patch one entry, re-sort with that list's comparer and
 * rebuild its sublists. Plane changes also notify Game, ask the evolution manager to re-judge its
 * triggers, and may spawn the new-plane effect. Several queries merge bag planes with planes
 * placed on carriers from Game.CVMgr for listing, power ordering or upgrade checks. Level cap,
 * quality list and quality colours come from one config row, parsed on first use and cached.
 */
using System.Collections.Generic;
using UnityEngine;

using net_pb;

public class AirPlaneMgr
{
    /// <summary>
    /// Set to true by GetAPlane when the new-plane effect is spawned; while it is true, GetAPlane
    /// does nothing and AirItemAdd skips the effect. This class only ever sets it to true.
    /// </summary>
    public bool ISPlayAirEffect;
    //所有飞机
    private List<PBItem> _AirPlaneList = new List<PBItem>();
    /// <summary>
    /// Assigning replaces the backing list without rebuilding the type sublists, so call
    /// GetAirByType afterwards to keep them in step.
    /// </summary>
    public List<PBItem> AirPlaneList
    {
        get
        {
            return _AirPlaneList;
        }
        set
        {
            _AirPlaneList = value;
        }
    }

    /// <summary>
    /// Views recreated by GetAirByType in the main list's sorted order; they stay null until the
    /// first rebuild. allAirList holds every plane, including ones with no config row.
    /// </summary>
    public List<PBItem> allAirList;
    public List<PBItem> fightAirList;
    public List<PBItem> copterAirList;
    public List<PBItem> bombAirList;
    public List<PBItem> dirigeAirList;

    //所有材料
    private List<PBItem> _AirMaterialList = new List<PBItem>();
    /// <summary>
    /// Assigning replaces the backing list without rebuilding the material sublists, which only
    /// GetAirMaterialList refreshes.
    /// </summary>
    public List<PBItem> AirMaterialList
    {
        get
        {
            return _AirMaterialList;
        }
        set
        {
            _AirMaterialList = value;
        }
    }

    //所有飞机材料
    public List<PBItem> allAirMaterialList;
    /// <summary>
    /// Material sublists by MaterialType from the Material table, rebuilt by GetAirMaterialList;
    /// allAirMaterialList above also keeps materials that have no Material row.
    /// </summary>
    public List<PBItem> metalAirMaterialList;
    public List<PBItem> energyAirMaterialList;
    public List<PBItem> specialAirMaterialList;

    //所有飞机碎片
    private List<PBItem> _AirChipList = new List<PBItem>();
    /// <summary>
    /// Assigning replaces the backing list without rebuilding the chip views; GetAirChipByType
    /// reads this backing list directly.
    /// </summary>
    public List<PBItem> AirChipList
    {
        get
        {
            return _AirChipList;
        }
        set
        {
            _AirChipList = value;
        }
    }

    /// <summary>
    /// Unlike the plane and material views, AllAirChipList only holds chips that have an
    /// AirPlaneMake row, so a chip without one appears in no view.
    /// </summary>
    public List<PBItem> AllAirChipList;
    public List<PBItem> fightAirChipList;
    public List<PBItem> copterAirChipList;
    public List<PBItem> bombAirChipList;
    public List<PBItem> dirigeChipAirList;

    /// <summary>
    /// The list ends up cleared either way; an empty bag still reaches GetAirByType, so the views
    /// become empty lists instead of keeping stale contents.
    /// </summary>
    public void InitAirPlane(PBAllBags allBags)
    {
        if (_AirPlaneList.Count != 0)
        {
            _AirPlaneList.Clear();
        }

        if (allBags.items.Count != 0)
        {
            _AirPlaneList.AddRange(allBags.items);
            _AirPlaneList.Sort(SortTemp);
        }
        GetAirByType(_AirPlaneList);
    }

    /// <summary>
    /// Builds new wrapper items for each carrier slot holding a plane with plane_id above zero,
    /// with item_id set to -1 and num fixed at 1. A new list is built on every call and never null.
    /// </summary>
    public static List<PBItem> GetPlaneOnAC()
    {
        List<PBItem> airlist = new List<PBItem>();
        foreach (var airInfo in Game.CVMgr.CVInfoList)
        {
            if (airInfo.battlePlane != null)
            {
                foreach (var plaInfo in airInfo.battlePlane)
                {
                    if (plaInfo.info != null && plaInfo.info.plane_id > 0)
                    {
                        PBItem item = new PBItem();
                        item.item_id = -1;
                        item.num = 1;
                        item.plane = plaInfo.info;
                        airlist.Add(item);
                    }
                }
            }
        }
        return airlist;
    }

    /// <summary>
    /// Orders planes by level descending, then config quality descending, then plane_id descending.
    /// E.g. levels 5 and 3 put the level-5 plane first; two level-5 planes of quality 4 and 2 put
    /// quality 4 first. Both items must carry a plane.
    /// </summary>
    public static int SortTemp(PBItem x, PBItem y)
    {
        ExlData exlData = ExlDataMgr.AirPlane;
        ExlRow exlRowX = exlData.GetRowById(x.plane.plane_id);
        ExlRow exlRowY = exlData.GetRowById(y.plane.plane_id);
        // A plane whose id has no AirPlane row compares equal to everything, so its place relative
        // to others is left to the sort.
        if (exlRowX == null || exlRowY == null) return 0;
        int x_level = x.plane.level;
        int y_level = y.plane.level;
        int x_quality = (int)exlRowX.GetRowField(ExlField_AirPlane.PlaneQuality);
        int y_quality = (int)exlRowY.GetRowField(ExlField_AirPlane.PlaneQuality);
        if (x_level > y_level)
        {
            return -1;
        }
        else if (x_level < y_level)
        {
            return 1;
        }
        else if (x_level == y_level)
        {
            if (x_quality > y_quality)
            {
                return -1;
            }
            else if (x_quality < y_quality)
            {
                return 1;
            }
            else if (x_quality == y_quality)
            {
                if (x.plane.plane_id > y.plane.plane_id)
                {
                    return -1;
                }
                else if (x.plane.plane_id < y.plane.plane_id)
                {
                    return 1;
                }
            }
        }
        return 0;
    }

    /// <summary>
    /// Same replace, sort and rebuild flow as InitAirPlane, but chips sort by descending item_id
    /// and the chip views are rebuilt from _AirChipList itself.
    /// </summary>
    public void InitAirChipBags(PBAllBags allBags = null)
    {
        if (_AirChipList.Count != 0)
        {
            _AirChipList.Clear();
        }

        if (allBags.items.Count != 0)
        {
            _AirChipList.AddRange(allBags.items);
            _AirChipList.Sort(SortChipTemp);
        }
        GetAirChipByType();
    }

    /// <summary>
    /// Compares item ids only, whatever the local names say: chip 3002 sorts before 3001.
    /// </summary>
    public int SortChipTemp(PBItem x, PBItem y)
    {
        int x_level = x.item_id;
        int y_level = y.item_id;
        if (x_level > y_level)
        {
            return -1;
        }
        else if (x_level < y_level)
        {
            return 1;
        }
        return 0;
    }

    /// <summary>
    /// Same replace, sort and rebuild flow as InitAirPlane, using the material comparer and
    /// material views.
    /// </summary>
    public void InitAirMaterialBags(PBAllBags allBags)
    {
        if (_AirMaterialList.Count != 0)
        {
            _AirMaterialList.Clear();
        }

        if (allBags.items.Count != 0)
        {
            _AirMaterialList.AddRange(allBags.items);
            _AirMaterialList.Sort(SortMaterialTemp);
        }
        GetAirMaterialList(_AirMaterialList);
    }

    /// <summary>
    /// Quality is read from the Item table, while GetAirMaterialList reads type from the Material
    /// table, so a material needs rows in both to be ordered and grouped.
    /// </summary>
    int SortMaterialTemp(PBItem x, PBItem y)
    {
        ExlData exlData = ExlDataMgr.Item;
        ExlRow exlRowX = exlData.GetRowById(x.item_id);
        ExlRow exlRowY = exlData.GetRowById(y.item_id);
        if (exlRowX == null || exlRowY == null) return 0;

        int x_quality = (int)exlRowX.GetRowField(ExlField_Item.ItemQuality);
        int y_quality = (int)exlRowY.GetRowField(ExlField_Item.ItemQuality);

        // Quality descending, but ties break by item_id ascending, the reverse of the plane
        // comparer; e.g. two quality-3 materials 105 and 102 order as 102, 105.
        if (x_quality > y_quality)
        {
            return -1;
        }
        else if (x_quality < y_quality)
        {
            return 1;
        }
        else if (x_quality == y_quality)
        {
            if (x.item_id > y.item_id)
            {
                return 1;
            }
            else if (x.item_id < y.item_id)
            {
                return -1;
            }
        }
        return 0;
    }

    //增加飞机信息
    public void AirItemAdd(PBItem Equip)
    {
        // Replaces the entry with the same item_id, or appends when none exists; preExist keeps
        // the replaced entry so its level and plane_id can be compared below.
        bool isExist = false;
        PBItem preExist = null;
        foreach (PBItem _item in _AirPlaneList)
        {
            if (_item.item_id == Equip.item_id)
            {
                preExist = _item;
                // Removing inside the foreach works only because the loop breaks right after; the
                // replacement's position is fixed by the sort that follows.
                _AirPlaneList.Remove(_item);
                _AirPlaneList.Add(Equip);
                isExist = true;
                break;
            }
        }
        if (!isExist)
        {
            _AirPlaneList.Add(Equip);
        }
        _AirPlaneList.Sort(SortTemp);
        GetAirByType(_AirPlaneList);
        Game.AirItemAddSuccess(Equip);
        // Triggers are re-judged for a new item, a level change or a plane_id change; a
        // replacement with the same level and plane_id skips it.
        if (preExist == null)
        {
            Game.EvolutionMgr.RejudgeTrigger(true);
        }
        else if (Equip.plane != null && preExist.plane != null && Equip.plane.level != preExist.plane.level)
        {
            Game.EvolutionMgr.RejudgeTrigger(true);
        }
        else if (Equip.plane != null && preExist.plane != null && Equip.plane.plane_id != preExist.plane.plane_id)
        {
            Game.EvolutionMgr.RejudgeTrigger(true);
        }

        // The effect only runs when none is playing and MunitionsShop.ISOpenMunitiionsShop is
        // true; otherwise the method ends here.
        if (Game.AirPlaneMgr.ISPlayAirEffect || !MunitionsShop.ISOpenMunitiionsShop)
        {
            return;
        }
        PBHavePlaneInfo info = new PBHavePlaneInfo();
        info.info = Equip.plane;
        // All panels are closed before GetAPlane adds the effect under the city UI.
        WorldUIMain.Instance.CloseAllUIPanel();
        GetAPlane(info);
    }

    //删除飞机信息
    public void AirItemDelete(int AirId)
    {
        // Removes the first entry whose item_id matches; an unknown id does nothing, with no
        // notification or trigger re-judge.
        foreach (PBItem _item in _AirPlaneList)
        {
            if (_item.item_id == AirId)
            {
                // Removing inside the foreach works only because break follows these steps.
                _AirPlaneList.Remove(_item);
                _AirPlaneList.Sort(SortTemp);
                GetAirByType(_AirPlaneList);
                Game.AirItemDeleteSuccess(AirId);
                Game.EvolutionMgr.RejudgeTrigger(true);
                break;
            }
        }
    }

    //删除飞机信息
    public void AirDelete(int produceid)
    {
        // Matches on the plane's produce_id instead of item_id, skips entries with no plane, and
        // reports the removed plane's plane_id to Game.
        foreach (PBItem _item in _AirPlaneList)
        {
            if (_item.plane != null && _item.plane.produce_id == produceid)
            {
                _AirPlaneList.Remove(_item);
                _AirPlaneList.Sort(SortTemp);
                GetAirByType(_AirPlaneList);
                Game.AirDeleteSuccess(_item.plane.plane_id);
                Game.EvolutionMgr.RejudgeTrigger(true);
                break;
            }
        }
    }

    //飞机信息不增不减
    public void AirItemChanged(PBItem info)
    {
        // Same replace-or-append as AirItemAdd, but the effect is chosen by what changed instead
        // of the munitions shop flag: a new item, or a plane whose type id differs from the
        // replaced one, closes all panels and shows it.
        bool isExist = false;
        PBItem preExist = null;
        foreach (PBItem _item in _AirPlaneList)
        {
            if (_item.item_id == info.item_id)
            {
                preExist = _item;
                _AirPlaneList.Remove(_item);
                _AirPlaneList.Add(info);
                isExist = true;
                break;
            }
        }
        if (!isExist)
        {
            _AirPlaneList.Add(info);
        }
        _AirPlaneList.Sort(SortTemp);
        GetAirByType(_AirPlaneList);
        Game.AirItemAddSuccess(info);
        if (preExist == null)
        {
            PBHavePlaneInfo pinfo = new PBHavePlaneInfo();
            pinfo.info = info.plane;
            WorldUIMain.Instance.CloseAllUIPanel();
            GetAPlane(pinfo);
            Game.EvolutionMgr.RejudgeTrigger(true);
        }
        else if (info.plane != null && preExist.plane != null)
        {
            // A level change re-judges here and can also enter the type-change branch below, so
            // RejudgeTrigger may run twice in one call.
            if (info.plane.level != preExist.plane.level)
                Game.EvolutionMgr.RejudgeTrigger(true);
            if (ExlField_AirPlane.GetPlaneTypeID(info.plane.plane_id) != ExlField_AirPlane.GetPlaneTypeID(preExist.plane.plane_id))
            {
                PBHavePlaneInfo pinfo = new PBHavePlaneInfo();
                pinfo.info = info.plane;
                WorldUIMain.Instance.CloseAllUIPanel();
                GetAPlane(pinfo);
                Game.EvolutionMgr.RejudgeTrigger(true);
            }
            else if (info.plane.plane_id != preExist.plane.plane_id)
            {
                Game.EvolutionMgr.RejudgeTrigger(true);
            }
        }
    }

    /// <summary>
    /// The flag is read and set through Game.AirPlaneMgr, not this instance, and is set before the
    /// prefab loads, so one call spawns at most one AirEffect under CenterCityUI with the plane
    /// info.
    /// </summary>
    public void GetAPlane(PBHavePlaneInfo air)
    {
        if (Game.AirPlaneMgr.ISPlayAirEffect == false)
        {
            Game.AirPlaneMgr.ISPlayAirEffect = true;
            GameObject airtemp = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Factory/AirEffect");
            GameObject OpenChestUI = NGUITools.AddChild(WorldUIMain.Instance.CenterCityUI, airtemp);
            OpenChestUI.GetComponent<AirEffect>().InitAirEffect(air);
        }
    }
    /// <summary>
    /// Ignores non-positive ids and every bag type other than UPDATE_BAG_TYPE_AIR.
    /// </summary>
    public void UpdateAirChipItem(int bagType, int itemId, int num, int destroyTime)
    {
        if (itemId <= 0)
        {
            return;
        }
        if (BackBagMgr.UPDATE_BAG_TYPE_AIR == bagType)
        {
            UpdateChipItem(itemId, num, destroyTime);
        }
    }
    /// <summary>
    /// Upserts a chip count: a match gets num and destroy_time overwritten, num 0 removes it, and
    /// an unknown id is appended. An unknown id with num 0 is still appended with a count of 0.
    /// Every path re-sorts and rebuilds the chip views.
    /// </summary>
    public void UpdateChipItem(int itemId, int num, int destroyTime)
    {
        if (itemId <= 0)
        {
            return;
        }
        foreach (PBItem _item in _AirChipList)
        {
            if (_item.item_id == itemId)
            {
                if (num == 0)
                {
                    // Removal inside the foreach works only because the method returns before the
                    // loop moves on.
                    _AirChipList.Remove(_item);
                }
                else
                {
                    _item.num = num;
                    _item.destroy_time = destroyTime;
                }

                _AirChipList.Sort(SortChipTemp);
                GetAirChipByType();
                return;
            }
        }
        PBItem item = new PBItem();
        item.item_id = itemId;
        item.num = num;
        item.destroy_time = destroyTime;
        _AirChipList.Add(item);
        _AirChipList.Sort(SortChipTemp);
        GetAirChipByType();
    }

    /// <summary>
    /// Ignores non-positive ids and every bag type other than UPDATE_BAG_TYPE_MATERIAL.
    /// </summary>
    public void UpdateAirMaterialItem(int bagType, int itemId, int num, int destroyTime)
    {
        if (itemId <= 0)
        {
            return;
        }
        if (BackBagMgr.UPDATE_BAG_TYPE_MATERIAL == bagType)
        {
            UpdateMaterialItem(itemId, num, destroyTime);
        }
    }

    /// <summary>
    /// Same upsert rules as UpdateChipItem: overwrite on match, remove on num 0, append when
    /// unknown, then re-sort and rebuild the material views.
    /// </summary>
    public void UpdateMaterialItem(int itemId, int num, int destroyTime)
    {
        if (itemId <= 0)
        {
            return;
        }
        foreach (PBItem _item in _AirMaterialList)
        {
            if (_item.item_id == itemId)
            {
                if (num == 0)
                {
                    _AirMaterialList.Remove(_item);
                }
                else
                {
                    _item.num = num;
                    _item.destroy_time = destroyTime;
                }

                _AirMaterialList.Sort(SortMaterialTemp);
                GetAirMaterialList(_AirMaterialList);
                return;
            }
        }
        PBItem item = new PBItem();
        item.item_id = itemId;
        item.num = num;
        item.destroy_time = destroyTime;
        _AirMaterialList.Add(item);
        _AirMaterialList.Sort(SortMaterialTemp);
        GetAirMaterialList(_AirMaterialList);
    }

    /// <summary>
    /// Recreates the five plane views in the given list's order. Every item goes into allAirList,
    /// but only items with an AirPlane row whose PlaneType equals one of the four AirType values
    /// also join a typed list. Each item must carry a plane.
    /// </summary>
    public void GetAirByType(List<PBItem> item)
    {
        allAirList = new List<PBItem>();
        fightAirList = new List<PBItem>();
        copterAirList = new List<PBItem>();
        bombAirList = new List<PBItem>();
        dirigeAirList = new List<PBItem>();
        foreach (PBItem _item in item)
        {
            allAirList.Add(_item);
            ExlRow exlrow = ExlDataMgr.AirPlane.GetRowById(_item.plane.plane_id);

            if (exlrow == null)
                continue;
            int value = (int)exlrow.GetRowField(ExlField_AirPlane.PlaneType);
            switch (value)
            {
                case (int)AirType.AirPlaneFighting:
                    fightAirList.Add(_item);
                    break;
                case (int)AirType.AirPlaneCopter:
                    copterAirList.Add(_item);
                    break;
                case (int)AirType.AirPlaneBomb:
                    bombAirList.Add(_item);
                    break;
                case (int)AirType.AirPlanedirige:
                    dirigeAirList.Add(_item);
                    break;
                default:
                    break;
            }
        }
    }
    /// <summary>
    /// Material type is read from the Material table's MaterialType and matched against the
    /// FactoryTabPanel section values; items with no row or another type only reach
    /// allAirMaterialList.
    /// </summary>
    void GetAirMaterialList(List<PBItem> Item)
    {
        allAirMaterialList = new List<PBItem>();
        metalAirMaterialList = new List<PBItem>();
        energyAirMaterialList = new List<PBItem>();
        specialAirMaterialList = new List<PBItem>();
        foreach (PBItem _item in Item)
        {
            allAirMaterialList.Add(_item);
            ExlRow exlrow = ExlDataMgr.Material.GetRowById(_item.item_id);
            if (exlrow == null)
                continue;
            int value = (int)exlrow.GetRowField(ExlField_Material.MaterialType);
            switch (value)
            {
                case (int)FactoryTabPanel.SectionMetal:
                    metalAirMaterialList.Add(_item);
                    break;
                case (int)FactoryTabPanel.SectionEnergy:
                    energyAirMaterialList.Add(_item);
                    break;
                case (int)FactoryTabPanel.SectionSpecial:
                    specialAirMaterialList.Add(_item);
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Reads _AirChipList rather than a parameter; chip type comes from the AirPlaneMake table's
    /// ChipType and uses the same AirType values as planes.
    /// </summary>
    public void GetAirChipByType()
    {
        AllAirChipList = new List<PBItem>();
        fightAirChipList = new List<PBItem>();
        copterAirChipList = new List<PBItem>();
        bombAirChipList = new List<PBItem>();
        dirigeChipAirList = new List<PBItem>();
        foreach (PBItem _item in _AirChipList)
        {

            ExlRow exlrow = ExlDataMgr.AirPlaneMake.GetRowById(_item.item_id);
            if (exlrow != null)
            {
                AllAirChipList.Add(_item);
                int TYPEID = (int)exlrow.GetRowField(ExlField_AirPlaneMake.ChipType);
                switch (TYPEID)
                {
                    case (int)AirType.AirPlaneFighting:
                        fightAirChipList.Add(_item);
                        break;
                    case (int)AirType.AirPlaneCopter:
                        copterAirChipList.Add(_item);
                        break;
                    case (int)AirType.AirPlaneBomb:
                        bombAirChipList.Add(_item);
                        break;
                    case (int)AirType.AirPlanedirige:
                        dirigeChipAirList.Add(_item);
                        break;
                    default:
                        break;
                }
            }
        }
    }

    //根据飞机ID得到碎片ID
    public int GetChipIDByAirID(int itemID)
    {
        // Scans AirPlaneMake ids from AirChipData_Row.BEGIN to END inclusive and returns the first
        // row whose MakePlaneID equals itemID. Returns 0 when none matches, so chip ids outside
        // that range are never returned.
        int id_begin = (int)AirChipData_Row.BEGIN;
        int id_end = (int)AirChipData_Row.END;
        for (int i = id_begin; i <= id_end; i++)
        {
            ExlRow exlRows = ExlDataMgr.AirPlaneMake.GetRowById(i);
            if (exlRows != null)
            {
                int value = (int)exlRows.GetRowField(ExlField_AirPlaneMake.MakePlaneID);
                if (value == itemID)
                {
                    return i;
                }
            }
        }
        return 0;
    }

    //显示类型层级
    public List<PBItem> ShowAirByType(int TagIndex, int AirTypeIndex = (int)AirIndex.all)
    {
        // TagIndex 0 picks plane views, 1 chip views and 2 material views; AirTypeIndex is read as
        // AirIndex, AirChipIndex or plain 0 to 3 respectively. Any unmatched pair returns null,
        // and a view not built yet is also null.
        switch (TagIndex)
        {
            case 0: //处理机
                switch (AirTypeIndex)
                {
                    case (int)AirIndex.all:
                        return allAirList;
                    case (int)AirIndex.fighting:
                        return fightAirList;
                    case (int)AirIndex.copter:
                        return copterAirList;
                    case (int)AirIndex.bomb:
                        return bombAirList;
                    case (int)AirIndex.dirige:
                        return dirigeAirList;
                }
                break;
            case 1: //加工处
                switch (AirTypeIndex)
                {
                    case (int)AirChipIndex.all:
                        return AllAirChipList;
                    case (int)AirChipIndex.fighting:
                        return fightAirChipList;
                    case (int)AirChipIndex.copter:
                        return copterAirChipList;
                    case (int)AirChipIndex.bomb:
                        return bombAirChipList;
                    case (int)AirChipIndex.dirige:
                        return dirigeChipAirList;
                }
                break;
            case 2://仓库
                switch (AirTypeIndex)
                {
                    case 0:
                        return allAirMaterialList;
                    case 1:
                        return metalAirMaterialList;
                    case 2:
                        return energyAirMaterialList;
                    case 3:
                        return specialAirMaterialList;
                }
                break;
        }
        return null;
    }
    /// <summary>
    /// Returns the count of the first material with that id, or 0 when it is not held.
    /// </summary>
    public int GetAirMaterialNum(int ItemID)
    {
        foreach (PBItem item in _AirMaterialList)
        {
            if (item.item_id == ItemID)
            {
                return item.num;
            }
        }
        return 0;
    }


    /// <summary>
    /// Red and unknown qualities return null here, while the background mapping below also covers
    /// red.
    /// </summary>
    public string ShowQualForegroundSpr(int qualityId)
    {
        string TempStr = null;
        switch (qualityId)
        {
            case (int)AirQua.white:
                TempStr = "FJ-baisejiao_01";
                break;
            case (int)AirQua.green:
                TempStr = "FJ-lvsejiao_01";
                break;
            case (int)AirQua.blue:
                TempStr = "FJ-lansejiao_01";
                break;
            case (int)AirQua.purple:
                TempStr = "FJ-zisejiao_01";
                break;
            case (int)AirQua.gold:
                TempStr = "FJ-jinsejiao_01";
                break;
        }
        return TempStr;
    }

    /// <summary>
    /// Returns a texture path for each quality colour, or null for an unknown id.
    /// </summary>
    public string ShowQualBackgroundSpr(int qualityId)
    {
        string TempStr = null;
        switch (qualityId)
        {
            case (int)AirQua.white:
                TempStr = "Textures/NewCommonIcons/TY_pinzhidi_bai";
                break;
            case (int)AirQua.green:
                TempStr = "Textures/NewCommonIcons/TY_pinzhidi_lv";
                break;
            case (int)AirQua.blue:
                TempStr = "Textures/NewCommonIcons/TY_pinzhidi_lan";
                break;
            case (int)AirQua.purple:
                TempStr = "Textures/NewCommonIcons/TY_pinzhidi_zi";
                break;
            case (int)AirQua.gold:
                TempStr = "Textures/NewCommonIcons/TY_pinzhidi_huang";
                break;
            case (int)AirQua.red:
                TempStr = "Textures/NewCommonIcons/TY_pinzhidi_hong";
                break;
        }
        return TempStr;
    }

    /// <summary>
    /// True when any chip passes AirChipMakeUI.CanMakeAir and the player holds no plane with the
    /// same type id as the chip's target; an empty chip list gives false.
    /// </summary>
    public bool IfCanMakeAir()
    {
        foreach (PBItem _item in _AirChipList)
        {

            if (AirChipMakeUI.CanMakeAir(_item)
                && IsExistPlane(_item) == false)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Checks bag planes first, then carrier planes from GetPlaneOnAC, returning true at the first
    /// upgradable one.
    /// </summary>
    public bool IfCanUpAir()
    {
        foreach (PBItem _item in _AirPlaneList)
        {
            if (AirUpgrade.CanUpgraade(_item, true))
            {
                return true;
            }
        }
        
        if (GetPlaneOnAC() != null && GetPlaneOnAC().Count > 0)
        {
            for (int i = 0; i < GetPlaneOnAC().Count;i++)
            {
                if (AirUpgrade.CanUpgraade(GetPlaneOnAC()[i],true))
                    return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Same bag-then-carrier scan as IfCanUpAir, but with AirQuality.CanQualityUp; ContainLv is
    /// passed through unchanged.
    /// </summary>
    public bool IfCanQualityAir(bool ContainLv = false)
    {
        foreach (PBItem _item in _AirPlaneList)
        {

            if (AirQuality.CanQualityUp(_item,true,ContainLv))
            {
                return true;
            }
        }

        if (GetPlaneOnAC() != null && GetPlaneOnAC().Count > 0)
        {
            for (int i = 0; i < GetPlaneOnAC().Count; i++)
            {
                if (AirQuality.CanQualityUp(GetPlaneOnAC()[i],true,ContainLv))
                    return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Check if the plane is owned
    /// </summary>
    /// <returns></returns>
    public bool IsExistPlane(PBItem chip)
    {
        //chip player owned
        ExlRow exlAirChipUpRow = ExlDataMgr.AirPlaneMake.GetRowById(chip.item_id);
        // A chip with no AirPlaneMake row, or whose target plane has no AirPlane row, counts as
        // not owned.
        if (exlAirChipUpRow == null)
        {
            return false;
        }
        //get chip's planeId
        int PlaneId = (int)exlAirChipUpRow.GetRowField(ExlField_AirPlaneMake.MakePlaneID);
        // air planeInfo
        ExlRow planeInfo = ExlDataMgr.AirPlane.GetRowById(PlaneId);
        // Ownership matches on PlaneTypeID, so holding any bag plane with the same type id returns
        // true, not only the exact PlaneId. Carrier planes are not checked.
        if (planeInfo == null)
        {
            return false;
        }
        //get planeTpyeId
        int PlaneTpyeId = (int)planeInfo.GetRowField(ExlField_AirPlane.PlaneTypeID);
        //iter all player owned planes
        for (int i = 0; i < _AirPlaneList.Count; i++)
        {
            //get owned plane's info
            planeInfo = ExlDataMgr.AirPlane.GetRowById(_AirPlaneList[i].plane.plane_id);
            if (planeInfo == null) continue;
            //if owned plane typeId is the same as target
            if ((int)planeInfo.GetRowField(ExlField_AirPlane.PlaneTypeID) == PlaneTpyeId)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Scans the whole bag list and keeps the last match's level, so among duplicate plane_ids the
    /// later entry in sorted order wins; 0 when not held.
    /// </summary>
    public int GetPlaneLvByID(int planeId)
    {
        int lv = 0;
        foreach (var airInfo in _AirPlaneList)
        {
            if (airInfo.plane.plane_id == planeId)
            {
                lv =  airInfo.plane.level;
            }
        }
        return lv;
    }

    /// <summary>
    /// One buffer shared by BasePlaneSort, GetAllPlanes and CheckCanDeployPlane; each call clears
    /// and refills it, so a list returned earlier changes under its holder.
    /// </summary>
    private List<PBItem> BaseAirList = new List<PBItem>();
    /// <summary>
    /// Merges bag planes with carrier planes. Carrier planes are wrapped with item_id set to
    /// produce_id and added once per produce_id, but are not checked against bag planes.
    /// SortAirList then puts unplaced planes first.
    /// </summary>
    public List<PBItem> BasePlaneSort()
    {
        if (BaseAirList.Count > 0)
        {
            BaseAirList.Clear();
        }
        // Must be emptied first because CheckCanAdd dedups against its contents.
        if (tempCVAirList.Count > 0)
        {
            tempCVAirList.Clear();
        }
        BaseAirList.AddRange(_AirPlaneList);
        foreach (var airInfo in Game.CVMgr.CVInfoList)
        {
            if (airInfo.battlePlane != null)
            {
                foreach (var plaInfo in airInfo.battlePlane)
                {
                    if (plaInfo.info != null && plaInfo.info.plane_id > 0 && CheckCanAdd(plaInfo.info.produce_id))
                    {
                        PBItem item = new PBItem();
                        item.item_id = plaInfo.info.produce_id;
                        item.plane = plaInfo.info;

                        tempCVAirList.Add(item);
                    }
                }
            }
        }
        BaseAirList.AddRange(tempCVAirList);
        SortAirList();
        return BaseAirList;
    }

    /// <summary>
    /// Same merge as BasePlaneSort, but ordered only by attack power descending, with no formation
    /// split.
    /// </summary>
    public List<PBItem> GetAllPlanes()
    {
        if (BaseAirList.Count > 0)
        {
            BaseAirList.Clear();
        }
        if (tempCVAirList.Count > 0)
        {
            tempCVAirList.Clear();
        }
        BaseAirList.AddRange(_AirPlaneList);
        foreach (var airInfo in Game.CVMgr.CVInfoList)
        {
            if (airInfo.battlePlane != null)
            {
                foreach (var plaInfo in airInfo.battlePlane)
                {
                    if (plaInfo.info != null && plaInfo.info.plane_id > 0 && CheckCanAdd(plaInfo.info.produce_id))
                    {
                        PBItem item = new PBItem();
                        item.item_id = plaInfo.info.produce_id;
                        item.plane = plaInfo.info;

                        tempCVAirList.Add(item);
                    }
                }
            }
        }
        BaseAirList.AddRange(tempCVAirList);

        BaseAirList.Sort(SortByPower);
        return BaseAirList;
    }

    /// <summary>
    /// Higher power first: attack 120 sorts before 80, and equal powers compare as 0.
    /// </summary>
    private int SortByPower(PBItem a,PBItem b)
    {
        int APower = Getpower(a);
        int BPower = Getpower(b);
        if (APower>BPower)
        {
            return -1;
        }
        else if (APower<BPower)
        {
            return 1;
        }
        return 0;
    }

    /// <summary>
    /// Power comes from GetAirPlaneAttack, using the row's PlaneID field and the plane's level;
    /// items with no plane score 0. The plane_id must have an AirPlane row, since the row is read
    /// directly.
    /// </summary>
    private int Getpower(PBItem item)
    {
        if (item.plane != null)
        {
            ExlRow exlrow = ExlDataMgr.AirPlane.GetRowById(item.plane.plane_id);
            return ExlField_AirPlane.GetAirPlaneAttack((int)exlrow.GetRowField(ExlField_AirPlane.PlaneID),item.plane.level);
        }
        return 0;
    }

    /// <summary>
    /// False once a carrier plane with this produce_id has been collected, so a produce_id seen on
    /// two carriers is only added the first time.
    /// </summary>
    private bool CheckCanAdd(int produceid)
    {
        if (tempCVAirList.Count == 0)
        {
            return true;
        }
        for (int i = 0; i < tempCVAirList.Count;i++)
        {
            if (produceid == tempCVAirList[i].plane.produce_id)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Scratch lists for SortAirList: planes in a carrier formation and planes in none.
    /// </summary>
    private List<PBItem> planeForamationList = new List<PBItem>();
    private List<PBItem> planeNoForamationList = new List<PBItem>();

    /// <summary>
    /// Splits BaseAirList by whether a plane's carrier formation id is non-zero, sorts each half,
    /// then refills BaseAirList with unplaced planes first and placed planes after. A carrier whose
    /// formationId is 0 leaves its planes in the unplaced half.
    /// </summary>
    private void SortAirList()
    {
        if (planeForamationList.Count > 0)
        {
            planeForamationList.Clear();
        }
        if (planeNoForamationList.Count > 0)
        {
            planeNoForamationList.Clear();
        }
        
        //分开排序
        for (int i = 0; i < BaseAirList.Count;i++)
        {
            if (GetPlaneInCVForId(BaseAirList[i].plane.produce_id) == 0)
            {
                planeNoForamationList.Add(BaseAirList[i]);
            }
            else
            {
                planeForamationList.Add(BaseAirList[i]);
            }
        }

        if (BaseAirList.Count > 0)
        {
            BaseAirList.Clear();
        }

        planeForamationList.Sort(SortPlane);
        planeNoForamationList.Sort(SortPlaneNoFormation);

        BaseAirList.AddRange(planeNoForamationList);
        BaseAirList.AddRange(planeForamationList);
    }

    //查询CV上飞机的阵形
    private int GetPlaneInCVForId(int produceId)
    {
        // Returns the formationId of the carrier holding a plane with that produce_id and plane_id
        // above zero, or 0; if several match, the last one scanned wins.
        int planeFormation = 0;
        foreach (var airInfo in Game.CVMgr.CVInfoList)
        {
            if (airInfo.battlePlane != null)
            {
                foreach (var plaInfo in airInfo.battlePlane)
                {
                    if (plaInfo.info != null && plaInfo.info.plane_id > 0 && plaInfo.info.produce_id == produceId)
                    {
                        planeFormation = airInfo.formationId;
                    }
                }
            }
        }
        return planeFormation;
    }


    //查询CV上飞机的位置
    private int GetPlaneInCVGridId(int produceId)
    {
        // Same scan for the slot's gridId, without the plane_id check; returns 0 when nothing
        // matches.
        int planeGridId = 0;
        foreach (var airInfo in Game.CVMgr.CVInfoList)
        {
            if (airInfo.battlePlane != null)
            {
                foreach (var plaInfo in airInfo.battlePlane)
                {
                    if (plaInfo.info != null && plaInfo.info.produce_id == produceId)
                    {
                        planeGridId = plaInfo.gridId;
                    }
                }
            }
        }
        return planeGridId;
    }

    /// <summary>
    /// Ascending formation id, then ascending grid id: (formation 1, grid 3) precedes (formation 1,
    /// grid 5), and both precede formation 2.
    /// </summary>
    private int SortPlane(PBItem x , PBItem y)
    {
        int xvalue = GetPlaneInCVForId(x.plane.produce_id);
        int yvalue = GetPlaneInCVForId(y.plane.produce_id);
        if (xvalue> yvalue)
        {
            return 1;
        }
        else if (xvalue < yvalue)
        {
            return -1;
        }
        else if (xvalue == yvalue){
            int xGrid = GetPlaneInCVGridId(x.plane.produce_id);
            int yGrid = GetPlaneInCVGridId(y.plane.produce_id);
            if (xGrid > yGrid)
            {
                return 1;
            }
            else if (xGrid < yGrid)
            {
                return -1;
            }
        }
        return 0;
    }

    /// <summary>
    /// Same order as SortTemp: level, quality and plane_id, all descending, and equal when either
    /// row is missing.
    /// </summary>
    private int SortPlaneNoFormation(PBItem x, PBItem y)
    {
        ExlData exlData = ExlDataMgr.AirPlane;
        ExlRow exlRowX = exlData.GetRowById(x.plane.plane_id);
        ExlRow exlRowY = exlData.GetRowById(y.plane.plane_id);
        if (exlRowX == null || exlRowY == null) return 0;
        int x_level = x.plane.level;
        int y_level = y.plane.level;
        int x_quality = (int)exlRowX.GetRowField(ExlField_AirPlane.PlaneQuality);
        int y_quality = (int)exlRowY.GetRowField(ExlField_AirPlane.PlaneQuality);
        if (x_level > y_level)
        {
            return -1;
        }
        else if (x_level < y_level)
        {
            return 1;
        }
        else if (x_level == y_level)
        {
            if (x_quality > y_quality)
            {
                return -1;
            }
            else if (x_quality < y_quality)
            {
                return 1;
            }
            else if (x_quality == y_quality)
            {
                if (x.plane.plane_id > y.plane.plane_id)
                {
                    return -1;
                }
                else if (x.plane.plane_id < y.plane.plane_id)
                {
                    return 1;
                }
            }
        }
        return 0;
    }

    /// <summary>
    /// 判断是否有可出战的飞机
    /// </summary>
    /// <returns></returns>
    public bool CheckCanDeployPlane()
    {
        // Rebuilds BaseAirList as a side effect and returns true when at least one plane is in the
        // bag or on a carrier.
        BasePlaneSort();
        if (BaseAirList.Count <= 0)
        {
            return false;;
        }
        return true;
    }

    /// <summary>
    /// Carrier planes collected during the last merge; CheckCanAdd reads it to skip repeated
    /// produce ids.
    /// </summary>
    private List<PBItem> tempCVAirList = new List<PBItem>();

    /// <summary>
    /// -1 means not loaded yet; the first call parses Arg1 of the EVOLUTIONSET config row and later
    /// calls reuse it. A non-integer value makes int.Parse throw.
    /// </summary>
    private int _maxLevelPlane = -1;
    public int GetMaxLevelPlane()
    {
        if(_maxLevelPlane == -1)
        {
            _maxLevelPlane = int.Parse(ExlField_GameConfig.GetArg1((int)GameConfigID.EVOLUTIONSET));
        }
        return _maxLevelPlane;
    }
    /// <summary>
    /// Filled on first use from Arg2 as comma-separated integers with empty entries dropped, e.g.
    /// "1,2,,3" gives [1, 2, 3].
    /// </summary>
    private List<int> _listQuals;
    /// <summary>
    /// Built on first use from Arg3: groups split by '|', each an r,g,b triple on a 0 to 255 scale
    /// keyed by its 1-based position. E.g. "255,0,0|0,255,0" maps 1 to red and 2 to green.
    /// </summary>
    private Dictionary<int, Color> _mapQualsColor;
    public List<int> GetAllQuals()
    {
        if(_listQuals == null)
        {
            _listQuals = new List<int>();
            string quals = ExlField_GameConfig.GetArg2((int)GameConfigID.EVOLUTIONSET);
            string[] qualquals = quals.Split(new char[] { ',' },System.StringSplitOptions.RemoveEmptyEntries);
            if (qualquals != null && qualquals.Length != 0)
            {
                for(int i = 0; i < qualquals.Length; ++i)
                {
                    _listQuals.Add(int.Parse(qualquals[i]));
                }
            }
        }
        return _listQuals;
    }
    public Color GetQualColor(int qual)
    {
        if(_mapQualsColor == null)
        {
            _mapQualsColor = new Dictionary<int, Color>();
           string colors = ExlField_GameConfig.GetArg3((int)GameConfigID.EVOLUTIONSET);
           string[] colorcolors = colors.Split(new char[] { '|' },System.StringSplitOptions.RemoveEmptyEntries);
           if (colorcolors != null && colorcolors.Length != 0)
           {
               for (int i = 0; i < colorcolors.Length; ++i)
               {
                   // A group without exactly three parts is skipped but still uses up its key
                   // number.
                   string[] rgb = colorcolors[i].Split(new char[] { ',' },System.StringSplitOptions.RemoveEmptyEntries);
                   if(rgb != null && rgb.Length == 3)
                   {
                       float r = int.Parse(rgb[0]) / 255f;
                       float g = int.Parse(rgb[1]) / 255f;
                       float b = int.Parse(rgb[2]) / 255f;
                       _mapQualsColor.Add(i + 1, new Color(r, g, b));
                   }
               }
           }
        }
        // Qualities with no parsed colour fall back to white.
        if (_mapQualsColor.ContainsKey(qual))
            return _mapQualsColor[qual];
        return Color.white;
    }
}
