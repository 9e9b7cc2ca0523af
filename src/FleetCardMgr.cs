/*
 * Counts ships of one type, or of every type when the id is 0, by adding four sources read from
 * the game managers: barracks, battle formations, hospital and the dock's prepare pool.
 * GetAllCount stores the requested id in TypeId before calling the count helpers, which read it
 * and each write their own count field. The count properties therefore hold whatever the last
 * GetAllCount call left. GetMaxLock reuses GetAllCount to build sorted id lists for three ship
 * classes, while plane and carrier lists are gathered from the air and carrier managers and
 * ordered with private comparers.
 */
using System;
using System.Collections.Generic;
using net_pb;

public class FleetCardMgr
{
    /// <summary>
    /// Total from the most recent GetAllCount call, reset to 0 at the start of each call.
    /// </summary>
    public int IdAllCount;
    /// <summary>
    /// Id filter read by the count helpers; 0 selects every type.
    /// </summary>
    public int TypeId;
    int _barrackCount; //训练兵营士兵数
    int _shipsCount; //出战阵型船数
    int _woundCount;  //受伤兵船数
    int _prepareCount; //待机船数
    /// <summary>
    /// These lists stay null until GetMaxLock runs and then only grow, since an id is added once
    /// and never removed.
    /// </summary>
    private List<int> _battlesSort;
    private List<int> _cruiserSort;
    private List<int> _destroyerSort;
    private List<string> _cvSort;
    private int _zhanliejianMax;
    public FleetCardMgr()
    {
    }
    /// <summary>
    /// The constructor leaves the class lists unbuilt; this method fills them through GetMaxLock.
    /// </summary>
    public void fleetCardMgr()
    {
        GetMaxLock();
    }
    //战列
    public List<int> BattlesSort
    {
        get {return _battlesSort;}
    }
    //巡洋
    public List<int> CruiserSort
    {
        get { return _cruiserSort; }
    }
    //驱逐
    public List<int> DestroyerSort
    {
        get { return _destroyerSort; }
    }
    //航母
    public List<string> CvSort
    {
        get { return _cvSort; }
    }
    public int BarrackCount
    {
        get
        {
            return _barrackCount;
        }
    }
    public int ShipsCount
    {
        get { return _shipsCount; }
    }
    public int WoundCount
    {
        get { return _woundCount; }
    }
    public int PrepareCount
    {
        get { return _prepareCount; }
    }
    public int GetAllCount(int shipId)
    {
        IdAllCount = 0;
        TypeId = shipId;
        GetBarrackInfoCount();
        GetShipsCount();
        GetWoundCount();
        GetPrepareCount();
        // For example, with 3 in barracks, 2 and 1 in formations, 1 wounded and 0 prepared, asking
        // for that id returns 7.
        return IdAllCount = _woundCount + _shipsCount + _barrackCount + _prepareCount;
    }
    void GetBarrackInfoCount()
    {
        _barrackCount = 0;
        foreach (var item in Game.BarrackMgr.BarrackInfo)
        {
            // With TypeId 0 every entry is summed; for a specific id the first matching entry's
            // count is taken and the loop stops.
            if (TypeId == 0)
            {
                _barrackCount += item.count;
            }
            else if (TypeId == item.id)
            {
                _barrackCount = item.count;
                break;                        
            }
        }
    }
    void GetShipsCount()
    {
        _shipsCount = 0;
        foreach (var item1 in Game.DockMgr.WarShipFormation)
        {
            foreach (var item2 in item1.ship)
            {
                if (TypeId == 0)
                {
                    _shipsCount += item2.num;
                }
                else
                {
                    // Unlike the barrack and hospital helpers, a specific id is summed over every
                    // formation and entry, so 2 in one formation and 1 in another give 3.
                    if (item2.warShipId == TypeId)
                    {
                        _shipsCount += item2.num;                        
                    }
                }
            }
        }       
    }
    void GetWoundCount()
    {
        _woundCount = 0;
        foreach (var item in Game.HospitalMgr.WoundTroopInfo)
        {
            if (TypeId == 0)
            {
                _woundCount += item.count;
            }
            else if (TypeId == item.id)
            {
                _woundCount = item.count;
                break;
            }
        }
    }
    void GetPrepareCount()
    {
        _prepareCount = 0;
        // Filtering by id, including the 0 case, is left to DockMgr.
        _prepareCount = Game.DockMgr.GetAllPrepare(TypeId);  
    }
    /// <summary>
    /// 获取解锁最大等级的船
    /// </summary>
    public void GetMaxLock()
    {
        if (_battlesSort == null) _battlesSort = new List<int>();
         if (_cruiserSort == null) _cruiserSort = new List<int>();
         if (_destroyerSort == null) _destroyerSort = new List<int>();
         // Ids are grouped in steps of three: 1, 4, … 16 go to the battle list, 2, 5, … 17 to the
         // cruiser list and 3, 6, … 18 to the destroyer list.
         foreach (var item in Game.BarrackMgr.BarrackInfo)
         {
             if (item.id == 1 || item.id == 4 || item.id == 7  ||
                 item.id == 10  || item.id == 13  || item.id == 16) 
             {
                 // GetAllCount overwrites TypeId and all count fields, so after this loop they
                 // describe the last id checked. Ids with a total of 0 are left out.
                 if (!_battlesSort.Contains(item.id) && GetAllCount(item.id) != 0)
                 {
                     _battlesSort.Add(item.id);
                 }
             }
             if (item.id == 2 || item.id == 5 || item.id == 8 ||
                 item.id == 11 || item.id == 14 || item.id == 17 )
             {
                 if (!_cruiserSort.Contains(item.id) && GetAllCount(item.id) != 0)
                 {
                     _cruiserSort.Add(item.id);
                 }
             }
             if (item.id == 3 || item.id == 6 || item.id == 9 ||
                 item.id == 12 || item.id == 15 || item.id == 18)
             {
                 if (!_destroyerSort.Contains(item.id) && GetAllCount(item.id) != 0)
                 {
                     _destroyerSort.Add(item.id);
                 }
             }                                
         }
         // Ascending numeric order.
         _battlesSort.Sort();
         _cruiserSort.Sort();
         _destroyerSort.Sort();
    }

   public List<PBPlaneInfo> GetAllPlaneCount()
    {
        var NewList = new List<PBPlaneInfo>();
       // Takes the plane held by each entry of the air plane manager.
       if (Game.AirPlaneMgr.AirPlaneList != null && Game.AirPlaneMgr.AirPlaneList.Count > 0)
       {
           for (int i = 0; i < Game.AirPlaneMgr.AirPlaneList.Count; i++)
           {
               PBPlaneInfo plane = Game.AirPlaneMgr.AirPlaneList[i].plane;
               NewList.Add(plane);
           }
       }

       if (Game.CVMgr.CVInfoList != null && Game.CVMgr.CVInfoList.Count > 0)
       {
           for (int i = 0; i < Game.CVMgr.CVInfoList.Count; i++)
           {
               if (Game.CVMgr.CVInfoList[i].battlePlane != null && Game.CVMgr.CVInfoList[i].battlePlane.Count > 0)
               {
                   for (int j = 0; j < Game.CVMgr.CVInfoList[i].battlePlane.Count; j++)
                   {
                       // Carrier battle slots are added only when they hold info with a nonzero
                       // plane_id.
                       if (Game.CVMgr.CVInfoList[i].battlePlane[j].info != null && Game.CVMgr.CVInfoList[i].battlePlane[j].info.plane_id != 0)
                       {
                           PBPlaneInfo plane = Game.CVMgr.CVInfoList[i].battlePlane[j].info;
                           NewList.Add(plane);

                       }
                   }                                       
               }
           }
       }
        return NewList;  
    }

    public List<S2CAirCraftCarrier> GetCVSort()
    {
        // This is the manager's own list, so sorting it in place also changes the order other code
        // sees there.
        List<S2CAirCraftCarrier> CVInfoList = Game.CVMgr.CVInfoList;
        CVInfoList.Sort(GetCvSort);
        return CVInfoList;
    }
    /// <summary>
    /// Reads only the hospital data and leaves the count fields alone. It returns 0 when no entry
    /// matches, and 0 is not treated as every type here.
    /// </summary>
    public int GetShipWound(int Type)
    {
        int woundCount = 0;
        foreach (var item in Game.HospitalMgr.WoundTroopInfo)
        {
            if (Type == item.id)
            {
                woundCount = item.count;
                break;
            }
        }
        return woundCount;        
    }
    /// <summary>
    /// 航母排序
    /// </summary>
    private int GetCvSort(S2CAirCraftCarrier x, S2CAirCraftCarrier y)
    {
        ExlRow r1 = ExlDataMgr.CVData.GetRowById(x.infoId);
        int quality =(int) r1.GetRowField(ExlField_CVData.CVQuality_New);
        ExlRow r2 = ExlDataMgr.CVData.GetRowById(y.infoId);
        int qualityY = (int)r2.GetRowField(ExlField_CVData.CVQuality_New);
        // Ascending by level, then by quality. For example, levels 5 and 3 return 1, so the
        // level-3 carrier comes first; equal level and quality give 0.
        if (x.level > y.level)
        {
            return 1;
        }
        else if (x.level < y.level)
        {
            return -1;
        }
        else if (x.level == y.level)
        {
            if (quality > qualityY)
            {
                return 1;
            }
            else if (quality < qualityY)
            {
                return -1;
            }
        }
        return 0;
    }
    /// <summary>
    /// 舰载机明细排序
    /// </summary>
    private int SortAllPlane(PBPlaneInfo X, PBPlaneInfo Y)
    {
        ExlData tempData = ExlDataMgr.AirPlane;
        ExlRow r1 = tempData.GetRowById(X.plane_id);
        ExlRow r2 = tempData.GetRowById(Y.plane_id);
        // When either plane has no table row, the pair counts as equal.
        if (r1 == null || r2 == null)
            return 0;
        int quality = (int)r1.GetRowField(ExlField_AirPlane.PlaneQuality);
        int qualityY = (int)r2.GetRowField(ExlField_AirPlane.PlaneQuality);
        int type = (int)r1.GetRowField(ExlField_AirPlane.AttackType);
        int typeY = (int)r2.GetRowField(ExlField_AirPlane.AttackType);
        // Descending by quality, then by descending plane_id, so quality 4 sorts ahead of quality
        // 2.
        if (quality > qualityY)
        {
            return -1;
        }
        else if (quality < qualityY)
        {
            return 1;
        }
        else if (quality == qualityY)
        {
            if (X.plane_id > Y.plane_id)
            {
                return -1;
            }
            else if (X.plane_id < Y.plane_id)
            {
                return 1;
            }
            else if (X == Y)
            {
                if (type > typeY)
                {
                    return -1;
                }
                else if (type < typeY)
                {
                    return 1;
                }
            }
        }
        return 0;
    }

    /// <summary>
    /// 获取所有飞机（已排序）
    /// </summary>
   public List<PBPlaneInfo> GetNewAllPlane()
    {
        List<PBPlaneInfo> SortList;
        // GetAllPlaneCount builds a fresh list, so this sort does not reorder either manager's
        // data.
        List<PBPlaneInfo> AllplaneInfo = GetAllPlaneCount();
        SortList = AllplaneInfo;
        SortList.Sort(SortAllPlane);
        return SortList;
    }

    /// <summary>
        /// 获取所有船的只数
        /// </summary>
    public int GetAllShipsCount()
    {
        var allCount = 0;
        // Id 0 totals every type, and this call also overwrites TypeId and the count fields.
        allCount = GetAllCount(0);
        return allCount;
    }
}
