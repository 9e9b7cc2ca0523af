/*
 * Builds and updates the accumulated login panel. Awake loads the two cell prefabs, creates one
 * milestone marker per stage row and one daily cell per reward row for the current server type,
 * and places each marker along the progress bar by its day count. Initial refreshes every cell,
 * the cumulative day label and the bar value. While enabled, the panel listens to two reward
 * events: a single-day claim refreshes only the matching cells, and a full update reruns Initial.
 * It also updates the next-reward countdown label once a second.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using net_pb;

public class AccumulativeLoginUI : ComponentBase
{
    public GameObject ObjTopParent;
    public UIProgressBar SliderProgress;
    public UISprite SprForeground;
    public UILabel LabCumulativeNum;
    public UILabel LabNextGetReward;
    public UIScrollView ScrollView;
    public UIGrid GirdParent;

    /// <summary>
    /// Both prefabs are loaded in Awake before InitialItems, which needs them to create the
    /// children.
    /// </summary>
    GameObject _prefabTopItem;
    GameObject _prefabItem;

    List<AccumulativeLoginTopItem> _listTopItems = new List<AccumulativeLoginTopItem>();
    List<AccumulativeLoginItem> _listItems = new List<AccumulativeLoginItem>();

    /// <summary>
    /// Horizontal distance on the progress bar per daily reward row; it is used to place the
    /// milestone markers.
    /// </summary>
    private float _avgTopWidth;
    private DateTime tempEndTime;

    public void Awake()
    {
        _prefabTopItem = (GameObject)GameAssetCache.LoadPrefab("Prefabs/AccumulativeLogin/AccumulativeLoginTopItem");
        _prefabItem = (GameObject)GameAssetCache.LoadPrefab("Prefabs/AccumulativeLogin/AccumulativeLoginItem");
        InitialItems();
    }

    void OnEnable()
    {
        // Events are only handled while the panel is enabled, so a hidden panel falls behind until
        // Initial is called again, as the entry button does after opening it.
        Singleton<Game>.Instance.ThirtyDayReward += EventThirtyDayReward;
        Singleton<Game>.Instance.ThirtyDayRewardInto += EventThirtyDayRewardInto;

        // The first call runs at once, then every second until OnDisable cancels it.
        InvokeRepeating("EventRefreshTime", 0, 1.0f);
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.ThirtyDayReward -= EventThirtyDayReward;
        Singleton<Game>.Instance.ThirtyDayRewardInto -= EventThirtyDayRewardInto;

        CancelInvoke("EventRefreshTime");
    }

    private void EventThirtyDayReward(S2CThirtyDayReward data)
    {
        RefreshItemData(data.dayNum);
    }

    private void EventThirtyDayRewardInto()
    {
        Initial();
    }

    private void EventRefreshTime()
    {
        if (Game.AccumulativeLoginMgr.HasNextReward())
        {
            string str = string.Format(ExlDataMgr.GetText(2001391), Game.AccumulativeLoginMgr.GetNextRewardTimeStr());
            AllianceBossHelper.SetLableText(LabNextGetReward, str);
        }
        else
        {
            // Without a next reward, the label shows a zero duration instead of keeping the last
            // countdown text.
            AllianceBossHelper.SetLableText(LabNextGetReward, DateTimeExtend.ToHourMinuteSecondString(0));
        }
    }

    /// <summary>
    /// 初始化数据
    /// </summary>
    public void Initial()
    {
        for (int i = 0; i < _listItems.Count; i++)
        {
            _listItems[i].Refresh();
        }
        for (int i = 0; i < _listTopItems.Count; i++)
        {
            _listTopItems[i].Refresh();
        }

        int countSum = Game.AccumulativeLoginMgr.GetSumDayCount();
        string str = string.Format(ExlDataMgr.GetText(2001389), countSum);
        AllianceBossHelper.SetLableText(LabCumulativeNum, str);

        int serverType = ExlField_SeverGroup.GetTypeByServerid(Singleton<Game>.Instance.CurrentServerId);
        List<ExlRow> listRows = ExlField_RewardConfig.GetAllRows(serverType);
        // The bar fills by claimed days out of configured rows; for example, 7 days of 30 rows
        // gives 7 / 30.0 ≈ 0.233, and the float multiply keeps this from becoming integer
        // division.
        SliderProgress.value = countSum / (listRows.Count * 1.0f);

        // Cells may change size or visibility after Refresh, so the scroll view is repositioned at
        // the end.
        ScrollView.RepositionLate();
    }

    /// <summary>
    /// 提示
    /// </summary>
    public void OnClickBtnTips()
    {
        string str = ExlDataMgr.GetText(2001393);
        DesTipMgr.OnenTip(ExlDataMgr.GetText(2000878), str, this.gameObject, new Vector3(0,130,0));
    }

    public void OnClickBtnClose()
    {
        WorldUIMain.Instance.CloseWindowsBase();
    }

    /// <summary>
    /// 刷新某一項的數據
    /// </summary>
    private void RefreshItemData(int id)
    {
        // dayNum from the claim message is matched against both the daily Days and the stage
        // NeedDay, so one event can refresh a daily cell and a marker that share the same count.
        AccumulativeLoginItem item = GetLoginItem(id);
        if (item != null)
        {
            item.Refresh();
        }
        AccumulativeLoginTopItem itemTop = GetLoginTopItem(id);
        if (itemTop != null)
        {
            itemTop.Refresh();
        }
    }

    private AccumulativeLoginItem GetLoginItem(int id)
    {
        // Only active cells match, and Find returns the first match or null.
        return _listItems.Find(item => item.days == id && item.gameObject.activeSelf);
    }
    private AccumulativeLoginTopItem  GetLoginTopItem(int id)
    {
        return _listTopItems.Find(item => item.NeedDay == id && item.gameObject.activeSelf);
    }

    private void InitialItems()
    {
        int serverType = ExlField_SeverGroup.GetTypeByServerid(Singleton<Game>.Instance.CurrentServerId);
        // Both lists are chosen by the server type of the current server, so different server
        // groups can show different rewards.
        List<ExlRow> listTopDatas = ExlField_StageReward.GetAllRows(serverType);
        List<ExlRow> listDatas = ExlField_RewardConfig.GetAllRows(serverType);
        GameDebug.Log(" AccumulativeLoginUI  InitialItems  serverType : " + serverType + ",listTopDatas:  " +listTopDatas.Count
                      + ",listDatas:  " + listDatas.Count);
        // This must be set before the marker data are applied, because EventSetDataTop reads it;
        // for example, a 600-wide foreground with 30 rows gives 20 per day, and a 7-day marker
        // lands at x = 140.
        _avgTopWidth = SprForeground.width / (listDatas.Count*1.0f);

        AllianceBossHelper.SetListData(_listTopItems, listTopDatas, EventGetItemTop, EventSetDataTop);
        AllianceBossHelper.SetListData(_listItems, listDatas, EventGetItem, EventSetData);
        
        GirdParent.Reposition();
        ScrollView.RepositionLate();
        
    }

    private AccumulativeLoginTopItem EventGetItemTop()
    {
        // Each marker becomes a child of ObjTopParent, so its localPosition is measured from that
        // container.
        GameObject obj = NGUITools.AddChild(ObjTopParent.gameObject, _prefabTopItem);
        AccumulativeLoginTopItem item = obj.GetComponent<AccumulativeLoginTopItem>();
        return item;
    }
    private void EventSetDataTop(AccumulativeLoginTopItem item, ExlRow row)
    {
        if (item != null && row != null)
        {
            item.SetData(row);
            int NeedDay = row.GetRowFieldInt(ExlField_StageReward.NeedDay);
            item.transform.localPosition = new Vector3(NeedDay*_avgTopWidth, 0, 0);
        }
        else
        {
            // When the item or the row is null, the whole marker container is hidden instead of a
            // single marker.
            ObjTopParent.SetActive(false);
        }
    }
    private AccumulativeLoginItem EventGetItem()
    {
        GameObject obj = NGUITools.AddChild(GirdParent.gameObject, _prefabItem);
        AccumulativeLoginItem item = obj.GetComponent<AccumulativeLoginItem>();
        return item;
    }
    private void EventSetData(AccumulativeLoginItem item, ExlRow row)
    {
        if (item != null && row != null)
        {
            item.SetData(row);
        }
        else
        {
            // The same null case here hides the entire grid of daily cells.
            GirdParent.transform.gameObject.SetActive(false);
        }
    }

    
}
