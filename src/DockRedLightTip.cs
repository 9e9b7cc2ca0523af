/*
 * Shows a pooled list of watch-tower reports in one of two modes: red lists type 1 reports with
 * intent 1 or 3, and green lists those with intent 2 or 4. ShowGreen remembers the last mode
 * drawn, so the watch-tower events redraw the same one. In either mode, a report with intent 1 and
 * target 1 closes all panels at once.
 */
using UnityEngine;
using System.Collections.Generic;

public class DockRedLightTip : ComponentBase
{
    public UIScrollView SV;
    public UITable Table;
    GameObject Child;
    static GameObject ThisObj;

    Dictionary<int, WatchTowerItem> WatchTowerItemList = new Dictionary<int, WatchTowerItem>();
    /// <summary>
    /// True after InitGreenLightTip and false after InitDockRedLightTip; it chooses which of the
    /// two the event handlers rerun.
    /// </summary>
    bool ShowGreen;

    void Awake()
    {
        Child = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Radar/WatchTowerItem");
        ThisObj = this.gameObject;
    }


    void OnEnable()
    {
        Game.Instance.OnUpdateWatchTowerInfoListEvt += OnWatchTowerUpdate;
        Game.Instance.OnWatchTowerInfoRmEvt += RemoveWatchTowerItem; 
    }
    void OnDisable()
    {
        Game.Instance.OnUpdateWatchTowerInfoListEvt -= OnWatchTowerUpdate;
        Game.Instance.OnWatchTowerInfoRmEvt -= RemoveWatchTowerItem;
    }

    void OnWatchTowerUpdate(net_pb.S2CWatchInfo watch)
    {
        if (ShowGreen) InitGreenLightTip(); else InitDockRedLightTip();
    }

    void RemoveWatchTowerItem(net_pb.S2CWatchInfo watch)
    {
        if (ShowGreen) InitGreenLightTip(); else InitDockRedLightTip();

    }
    /// <summary>
    /// Always redraws in red mode and clears ShowGreen, whichever mode was showing.
    /// </summary>
    void OnUpdateCityEffectByWatchTowerState(net_pb.S2CWatchInfo w = null)
    {
        InitDockRedLightTip();
    }

    
    /// <summary>
    /// 根据雷达数据初始化显示面板（红灯）
    /// </summary>
    public void InitDockRedLightTip()
    {
        ShowGreen = false;
        bool HasList = false;
        int intent = -1;

        int i = 0;

        // Hide all pooled rows; the positions used in this pass are shown again by AddList.
        foreach (KeyValuePair<int, WatchTowerItem> obj in WatchTowerItemList)
        {
            WatchTowerItemList[obj.Key].gameObject.SetActive(false);
        }

        foreach (net_pb.S2CWatchInfo watch in Game.MyMarchListMgr.WatchTowerInfoList)
        {
            if (watch.type == 1)
            {
                intent = watch.hint.target.intent;

                if (intent == 1 || intent == 3)
                {
                    i++;
                    AddList(watch, i);
                    HasList = true;
                }

                // Checked after AddList, so a report with intent 1 and target 1 is still added,
                // but the whole UI closes and the list is never repositioned.
                if (intent == 1 && watch.hint.target.target == 1)
                {
                    CloseUIWindow();
                    return;
                }
            }
        }

        // When no report matches, all panels close instead of showing an empty list.
        if (HasList == false)
        {
            CloseUIWindow();
            return;
        }
        ReSetPosition();
        Invoke("ReSetPosition", 0.3f);
    }

    public void InitGreenLightTip()
    {
        ShowGreen = true;
        bool HasList = false;
        int intent = -1;

        int i = 0;

        foreach (KeyValuePair<int, WatchTowerItem> obj in WatchTowerItemList)
        {
            WatchTowerItemList[obj.Key].gameObject.SetActive(false);
        }

        foreach (net_pb.S2CWatchInfo watch in Game.MyMarchListMgr.WatchTowerInfoList)
        {
            if (watch.type == 1)
            {
                intent = watch.hint.target.intent;

                //Use intent
                if (intent == 2 || intent == 4)
                {
                    i++;
                    AddList(watch, i);
                    HasList = true;
                }
                // Same close rule as the red list; here the matching report is never added,
                // because intent 1 is not listed in green mode.
                if (intent == 1 && watch.hint.target.target == 1)
                {
                    CloseUIWindow();
                    return;
                }
            }
        }

        if (HasList == false)
        {
            CloseUIWindow();
            return;
        }
        ReSetPosition();
        // Invoke finds the delayed second reposition by its method name, so the name string must
        // match ReSetPosition.
        Invoke("ReSetPosition", 0.3f);
    }

    void ReSetPosition()
    {
        Table.RepositionLate();
        SV.ResetPosition();
    }
    void AddList(net_pb.S2CWatchInfo watch, int index)
    {

        // Rows are keyed by 1-based display position and reused; a hidden row at this position is
        // shown again with the new report.
        if (WatchTowerItemList.ContainsKey(index))
        {
            WatchTowerItemList[index].gameObject.SetActive(true);
            WatchTowerItemList[index].Init(null, watch);
            return;
        }

        GameObject towerObj = NGUITools.AddChild(Table.gameObject, Child);
        WatchTowerItem tower = towerObj.GetComponent<WatchTowerItem>();
        tower.Init(null, watch);
        WatchTowerItemList.Add(index, tower);
    }



    /// <summary>
    /// 关闭窗口
    /// </summary>
    public void CloseUIWindow()
    {
        WorldUIMain.Instance.CloseAllUIPanel();
    }
    /// <summary>
    /// 关闭窗口（被动操作）
    /// </summary>
    public static void CloseRedLight()
    {
        WorldUIMain.Instance.CloseWindowsBase();
    }
}
