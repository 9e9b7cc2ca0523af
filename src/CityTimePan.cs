/*
 * Lays out the detailed queue panels under the _Obj containers, using CommQueueTime rows for
 * running queues and CityFreeList rows for free speed-up entries. Each *Info method clears its
 * container and rebuilds it from scratch. QuestionInfo and RepairOrMakingInfo first call QuestFree
 * or MakingFree to lay down free rows. They then add timer rows and hide the free row whose place
 * a running queue takes, which depends on the free rows' child order. Row positions are fixed
 * local coordinates, and time and freeTime keep only the last row created.
 */
using System.Collections.Generic;
using UnityEngine;
using net_pb;

public class CityTimePan : MonoBehaviour
{
    
    /// <summary>
    /// CommQueueTime prefab, loaded on first use by whichever method needs it.
    /// </summary>
    private GameObject timePrefab;
    /// <summary>
    /// CityFreeList prefab, loaded on first use.
    /// </summary>
    private GameObject freetimePrefab;

    //0 building  1research  2Questmake  3Repair
    public GameObject[] _Obj;
    public GameObject _TableTex3;

    public UISprite _Line4;
    public UISprite[] _LightLine;
    /// <summary>
    /// Last timer row created; each AddChild overwrites it.
    /// </summary>
    private CommQueueTime time;
    /// <summary>
    /// Last free row that received FreeInit.
    /// </summary>
    private CityFreeTime freeTime;
    #region building
    
    /// <summary>
    /// A null list throws on Count. With exactly one entry, one free row and one timer are added at
    /// fixed positions. With any other count, zero included, one timer is added per entry, and the
    /// table and the parent scroll view are repositioned.
    /// </summary>
    public void BuildingInfo(List<PBQueueTimeInfo> BuildInfo)
    {

        if (_Obj[0].gameObject.transform.childCount > 0)
        {
            NGUITools.ClearChildren(_Obj[0].transform, true);
        }
       
        if (BuildInfo.Count==1)
        {
            if (freetimePrefab == null)
            {
                freetimePrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/QueueTimePrefab/CityFreeList");
            }
            if (timePrefab == null)
            {
                timePrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/QueueTimePrefab/CommQueueTime");
            }
            // The free row added here is not given a FreeInit type.
            GameObject obj = NGUITools.AddChild(
               _Obj[0],
             freetimePrefab
            );
            obj.transform.localPosition = new Vector3(298.5f, -138, 0);


            time = NGUITools.AddChild(
            _Obj[0],
           timePrefab
            ).GetComponent<CommQueueTime>();
            time.transform.localPosition = new Vector3(342, -21.4f, 0);
            time.QueueTimeInfo(BuildInfo[0]);
        }
        else
        {
            int count = 0;
            if (timePrefab == null)
            {
                timePrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/QueueTimePrefab/CommQueueTime");
            }
            foreach (PBQueueTimeInfo info in BuildInfo)
            {
                time = NGUITools.AddChild(
                     _Obj[0],
                   timePrefab
                ).GetComponent<CommQueueTime>();
                // Names follow entry order: Building00, Building01 and so on.
                time.gameObject.name = "Building" + string.Format("{0:d2}", count);
                time.QueueTimeInfo(info);
                count++;
            }

            _Obj[0].GetComponent<UITable>().Reposition();
            _Obj[0].transform.parent.GetComponent<UIScrollView>().RepositionLate();
        }
        
    }
    #endregion
    #region 研究
    /// <summary>
    /// Adds a single timer at a fixed position; the name carries the queue type in two digits, so
    /// type 5 gives BQueueTime05.
    /// </summary>
    public void ResearchInfo(PBQueueTimeInfo info)
    {
        if (_Obj[1].gameObject.transform.childCount > 0)
        {
            NGUITools.ClearChildren(_Obj[1].transform, true);
        }
        if (timePrefab == null)
        {
            timePrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/QueueTimePrefab/CommQueueTime");
        }


        time = NGUITools.AddChild(
            _Obj[1],
          timePrefab
        ).GetComponent<CommQueueTime>();
        time.gameObject.name = "BQueueTime" + string.Format("{0:d2}", info.type);
        time.transform.localPosition = new Vector3(341, -28.5f, 0);
        time.QueueTimeInfo(info);
    }
    #endregion
    #region 任务
    /// <summary>
    /// QuestFree lays down the free rows first. As a result, child 0 is the OPEN_WAR row and child
    /// 1 the OPEN_ECONOMIC row when the timers below hide them.
    /// </summary>
    public void QuestionInfo(List<PBQueueTimeInfo> TempInfo)
    {
        if (_Obj[2].gameObject.transform.childCount > 0)
        {
            NGUITools.ClearChildren(_Obj[2].transform, true);
        }
       
        QuestFree();//剩余的免费加速
        if (timePrefab == null)
        {
            timePrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/QueueTimePrefab/CommQueueTime");
        }


        if (! _LightLine[0].gameObject.activeSelf)
        {
            _LightLine[0].gameObject.SetActive(false);
        }
        foreach (PBQueueTimeInfo info in TempInfo)
        {
            time = NGUITools.AddChild(
                _Obj[2],
              timePrefab
            ).GetComponent<CommQueueTime>();
            time.gameObject.name = "CQueueTime" + string.Format("{0:d2}", info.type);
            time.QueueTimeInfo(info);
            // A daily task timer takes the first row's place and hides child 0, and an alliance
            // timer takes the second and hides child 1. A VIP timer is only positioned and hides
            // nothing.
            if (info.type == (int)queue_type.QUEUE_TYPE_DAILYTASK)
            {
                time.transform.localPosition = new Vector3(342, - 22.5f, 0);
                _Obj[2].gameObject.transform.GetChild(0).gameObject.SetActive(false);
            }
            if (info.type == (int)queue_type.QUEUE_TYPE_ALLIANCE)
            {
                time.transform.localPosition = new Vector3(342, -82.2f, 0);
                _Obj[2].gameObject.transform.GetChild(1).gameObject.SetActive(false);
            }
            if (info.type == (int)queue_type.QUEUE_TYPE_VIP)
            {
                time.transform.localPosition = new Vector3(342, -142.5f, 0);
            }
        }
        
    }
    #endregion
    #region 制造中
    /// <summary>
    /// MakingFree lays down the free rows, then each entry's timer is placed on a fixed row and
    /// hides the free child whose index matches its type.
    /// </summary>
    public void RepairOrMakingInfo(List<PBQueueTimeInfo> TempInfo)
    {
        if (_Obj[3].gameObject.transform.childCount > 0)
        {
            NGUITools.ClearChildren(_Obj[3].transform, true);
        }


        MakingFree();//剩余的免费加速
        // Number of free rows MakingFree just added (1, 4 or 5), read before any timer is added.
        int freeCount = _Obj[3].gameObject.transform.childCount;
        if (timePrefab == null)
        {
            timePrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/QueueTimePrefab/CommQueueTime");
        }
        foreach (PBQueueTimeInfo info in TempInfo)
        {
            time = NGUITools.AddChild(
                        _Obj[3],
                      timePrefab
                    ).GetComponent<CommQueueTime>();
            time.gameObject.name = "DQueueTime" + string.Format("{0:d2}", info.type);
            
            time.QueueTimeInfo(info);
            // PHEW, ARMY and PLANE_EQUIP hide free children 0, 1 and 2, which in the four- or
            // five-row layout are the rows initialised with 31, 32 and 33.
            if (info.type == (int)queue_type.QUEUE_TYPE_PHEW)
            {
                time.transform.localPosition = new Vector3(342, 35.1f, 0);
                _Obj[3].gameObject.transform.GetChild(0).gameObject.SetActive(false);
            }
            if (info.type == (int)queue_type.QUEUE_TYPE_ARMY)
            {
                time.transform.localPosition = new Vector3(342, 92.4f, 0);
                _Obj[3].gameObject.transform.GetChild(1).gameObject.SetActive(false);
            }
            if (info.type == (int)queue_type.QUEUE_TYPE_PLANE_EQUIP)
            {
                time.transform.localPosition = new Vector3(342, 150.2f, 0);
                _Obj[3].gameObject.transform.GetChild(2).gameObject.SetActive(false);
            }
            // The food-plane free row is child 3 when MakingFree made four or more rows and child
            // 0 when it made one, so freeCount picks which child to hide.
            if (info.type == (int)queue_type.QUEUE_TYPE_FOODPLANE)
            {
                time.transform.localPosition = new Vector3(342, 209.5f, 0);
                if (freeCount > 3)
                {
                    _Obj[3].gameObject.transform.GetChild(3).gameObject.SetActive(false);
                }
                else
                {
                    _Obj[3].gameObject.transform.GetChild(0).gameObject.SetActive(false);
                }
            }
            // The heal timer is only positioned; no free row is hidden for it.
            if (info.type == (int)queue_type.QUEUE_TYPE_HEAL)
            {
                time.transform.localPosition = new Vector3(342, 266.5f, 0);
            }
          
        }
    }
    #endregion

    #region 免费加速
    /// <summary>
    /// With type 1, _Obj[1] gets one free row initialised with QUEUE_TYPE_OPEN_WAR_SOLDIER. Any
    /// other value fills _Obj[0] with two free rows at fixed positions and without FreeInit.
    /// </summary>
    public void BuildingFree(int type =0)
    {

        GameObject obj = _Obj[0];
        if (type == 1)
        {
            obj = _Obj[1];
        }

        if (obj.gameObject.transform.childCount > 0)
        {
            NGUITools.ClearChildren(obj.transform, true);
        }
      
        if (type == 1)//放建筑
        {
            if (freetimePrefab == null)
            {
                freetimePrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/QueueTimePrefab/CityFreeList");
            }
            GameObject freeTimeObj = NGUITools.AddChild(
                obj,
                freetimePrefab
               );
            freeTime = freeTimeObj.GetComponent<CityFreeTime>();
            freeTime.FreeInit((int)queue_type.QUEUE_TYPE_OPEN_WAR_SOLDIER);
            freeTimeObj.transform.localPosition = new Vector3(298.5f, -89.5f, 0);
        }
        else
        {

            int count = 0;
            for (int i = 0; i <= 1; i++)
            {
                if (freetimePrefab == null)
                {
                    freetimePrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/QueueTimePrefab/CityFreeList");
                }
                GameObject freeTimeObj = NGUITools.AddChild(
                    obj,
                    freetimePrefab
                   );
                if (count == 0)
                {
                    freeTimeObj.transform.localPosition = new Vector3(298.5f, -78.5f, 0);
                }
                if (count == 1)
                {
                    freeTimeObj.transform.localPosition = new Vector3(298, -136.5f, 0);
                }

                count++;
            }
        }

    }
    //任务
    public void QuestFree(int type = 0)
    {
        GameObject obj = _Obj[2];
        if (obj.gameObject.transform.childCount > 0)
        {
            NGUITools.ClearChildren(obj.transform, true);
        }
        int count = 0;
        // The loop bound is inclusive: 1 gives two free rows, and 2 (VIP active) gives three.
        int youxiaoandjiasu = 1;
        if (QueueTimeUI.Instance!=null)
        {
            if (QueueTimeUI.Instance.isVipActive)
            {
                youxiaoandjiasu = 2;
            }
        }
       
        if (!_LightLine[0].gameObject.activeSelf)
        {
            _LightLine[0].gameObject.SetActive(false);
        }
        for (int i = 0; i <= youxiaoandjiasu; i++)
        {
            if (freetimePrefab == null)
            {
                freetimePrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/QueueTimePrefab/CityFreeList");
            }
            GameObject freeTimeObj = NGUITools.AddChild(
                obj,
                freetimePrefab
               );
            // The background height is set to 140 for every row and raised to 200 only when the
            // third row, initialised as VIP, is added.
            _TableTex3.GetComponent<UIWidget>().SetDimensions(488, 140);
            if (count == 0)
            {
                freeTimeObj.transform.localPosition = new Vector3(298.5f, -80.5f, 0);
                freeTime = freeTimeObj.GetComponent<CityFreeTime>();
                freeTime.FreeInit((int)queue_type.QUEUE_TYPE_OPEN_WAR);
            }
            if (count == 1)
            {
                freeTimeObj.transform.localPosition = new Vector3(298, -134.5f, 0);
                freeTime = freeTimeObj.GetComponent<CityFreeTime>();
                freeTime.FreeInit((int)queue_type.QUEUE_TYPE_OPEN_ECONOMIC);
            }
            if (count == 2)
            {
                freeTimeObj.transform.localPosition = new Vector3(298, -194.5f, 0);
                freeTime = freeTimeObj.GetComponent<CityFreeTime>();
                freeTime.FreeInit((int)queue_type.QUEUE_TYPE_VIP);
                _TableTex3.GetComponent<UIWidget>().SetDimensions(488, 200);
            }

            count++;
        }


    }
    //总制造中
    public void MakingFree()
    {
        // count1 is the highest row index. It is 0 by default, 3 if any qualifying building
        // exists, and 4 whenever wounded troops exist, whatever the buildings are.
        GameObject obj = _Obj[3];
        if (obj.gameObject.transform.childCount > 0)
        {
            NGUITools.ClearChildren(obj.transform, true);
        }
        _Line4.gameObject.SetActive(false);
        int count1 = 0;
        foreach (S2CBuildingInfo info in Game.CityMgr.MainCityInfo.building_info)
        {
            // && binds tighter than ||, so this reads as "guild hall above level 1" OR "an airport,
            // air military or air tank building above level 0".
            if (info.type == (int)BuildingType.BUILDING_GUILDHALL && info.level > 1 || info.type == (int)BuildingType.BUILDING_AIRPORT && info.level > 0 || info.type == (int)BuildingType.BUILDING_AIRMILITARY && info.level > 0 || info.type == (int)BuildingType.BUILDING_AIRTANK && info.level > 0)
            {
                count1 = 3;
            }
        }
        if (Game.HospitalMgr.WoundTroopInfo.Count > 0)
        {
            count1 = 4;
        }
        // With count1 0, a single row is initialised as FOODPLANE. Otherwise rows 0 to 2 get 31,
        // 32 and 33, row 3 gets FOODPLANE, and row 4 (only when count1 is 4) gets HEAL.
        // RepairOrMakingInfo relies on this child order.
        int count = 0;
        for (int i = 0; i <= count1; i++)
        {

            if (freetimePrefab == null)
            {
                freetimePrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/QueueTimePrefab/CityFreeList");
            }
            GameObject freeTimeObj = NGUITools.AddChild(
                obj,
                freetimePrefab
               );
            if (count == 0)
            {
                freeTimeObj.transform.localPosition = new Vector3(298.5f, -22.5f, 0);
                if (count1 == 0)
                {
                    freeTime = freeTimeObj.GetComponent<CityFreeTime>();
                    freeTime.FreeInit((int)queue_type.QUEUE_TYPE_FOODPLANE);
                }
                else
                {
                    freeTime = freeTimeObj.GetComponent<CityFreeTime>();
                    freeTime.FreeInit(31);
                }
                
            }
            if (count == 1)
            {
                freeTimeObj.transform.localPosition = new Vector3(298, 35.3f, 0);
                freeTime = freeTimeObj.GetComponent<CityFreeTime>();
                freeTime.FreeInit(32);
            }
            if (count == 2)
            {
                freeTimeObj.transform.localPosition = new Vector3(298, 93.5f, 0);
                freeTime = freeTimeObj.GetComponent<CityFreeTime>();
                freeTime.FreeInit(33);
            }
            if (count == 3)
            {
                freeTimeObj.transform.localPosition = new Vector3(298, 151.5f, 0);
                freeTime = freeTimeObj.GetComponent<CityFreeTime>();
                freeTime.FreeInit((int)queue_type.QUEUE_TYPE_FOODPLANE);
            }
            if (count == 4)
            {
                freeTimeObj.transform.localPosition = new Vector3(298, 208.1f, 0);
                freeTime = freeTimeObj.GetComponent<CityFreeTime>();
                freeTime.FreeInit((int)queue_type.QUEUE_TYPE_HEAL);
            }

            count++;
        }


    }
    #endregion
}
