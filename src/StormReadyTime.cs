/*
 * Lists battle time slots grouped by calendar day, with one radio toggle per day. Each enable
 * hides the list rows, shows a loading overlay and requests the slot list. The reply arrives
 * through GetBattleTopTimesEvent and goes to SetGroupByDate, which groups slots by date, sorts
 * them by time of day, builds the date toggles and copies the current day's slots into _curData.
 * The wrap-content helper then asks UpdateItem to fill each visible row from _curData. Clicking a
 * toggle changes _curPageIndex and refreshes the rows the same way.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;
using System;

public class StormReadyTime : ComponentBase
{
    /// <summary>
    /// Maps date-only keys to the slots starting that day; cleared and rebuilt on every reply.
    /// </summary>
    private Dictionary<DateTime, List<S2CBattleTopTime>> _groupData = new Dictionary<DateTime, List<S2CBattleTopTime>>();
    public UIGrid ToggleGrid;
    public GameObject ToggleItemTemp;
    public UILabel LblCurProgress;
	public UIWrapContent wrapContent;
	private UIWrapContentHelper _wrapContentHelper;
    private List<DateTime> _times;
    private List<S2CBattleTopTime> _curData;
    /// <summary>
    /// Index into _times of the day shown; it is kept across replies while it stays in range.
    /// </summary>
    int _curPageIndex = 0;
    bool _initToggle = false;
    private List<GameObject> _toggleItems = new List<GameObject>();

    void Awake()
    {
		_wrapContentHelper = UIWrapContentHelper.Create(wrapContent);
		_wrapContentHelper.OnRenderEvent += UpdateItem;
    }

    void Start()
    {
        Singleton<Game>.Instance.GetBattleTopTimesEvent += InitBattleInfo;
    }

    void OnEnable()
    {
        // Hides rows from the last visit so old slots are not shown before the new reply arrives.
        for (int i = 0; i < wrapContent.transform.childCount; i++)
        {
            wrapContent.transform.GetChild(i).gameObject.SetActive(false);
        }
        LittleLoading.Open(3f);
        GameSendMsg.C2SGetBattleTopTimes();
    }

    void OnDisable()
    {
        Debug.Log("OnDisable");
    }

    void OnDestroy()
    {
        Singleton<Game>.Instance.GetBattleTopTimesEvent -= InitBattleInfo;
    }

    void InitBattleInfo(S2CBattleTopTimes info)
    {
        // Grouping also sets _curData, which the refresh below reads.
        SetGroupByDate(info);
        UpdateInfoByChangePage();
    }

    void MakeData()
    {
        // Builds five sample slots with two alliances each and shows them through the same path as
        // a server reply.
        S2CBattleTopTimes res = new S2CBattleTopTimes();
        for (int i = 0; i < 5; i++)
        {
            var time = new S2CBattleTopTime();
            time.battleTimeId = 1;
            time.beginTime = Game.GetServerTimeMilliseconds().ToString();
            time.endTime = String.Empty;
            for (int j = 0; j < 2; j++)
            {
                var info = new S2CBattleTopAlliance();
                info.allianceId = 100115335524585701;
                info.allianceName = "测试" + i;
                info.allianceTag = "CS" + i;
                info.allianceIcon = "AllianceSymbol0";
                info.alliancePower = 99999;
                info.battlePoint = 99;
                info.win = (i + 1) * 2 + (j + 1) * 3;
                info.rank = 32;
                time.battleTopAlliances.Add(info);
            }
            res.battleTopTimes.Add(time);
        }
        SetGroupByDate(res);
        UpdateInfoByChangePage();        
    }

    void InitToggle()
    {
        // The toggles are rebuilt for each reply, so they always match the current dates.
        if (_initToggle)
        {
            // Toggles from the previous reply are destroyed before new ones are made.
            for (int i = 0; i < _toggleItems.Count; i++)
            {
                NGUITools.Destroy(_toggleItems[i]);
            }
            _toggleItems.Clear();
        }
        _initToggle = true;
        for (int i = 0; i < _times.Count; i++)
        {
            // Each toggle is cloned from ToggleItemTemp. Its second child must hold the date
            // label, written as day/month/two-digit year, and SendData carries the date's index
            // for OnToggleClick.
            var go = NGUITools.AddChild(ToggleGrid.gameObject, ToggleItemTemp);
            _toggleItems.Add(go);
            go.SetActive(true);
            var toggle = go.GetComponent<UIRadioButton>();
            toggle.transform.GetChild(1).GetComponent<UILabel>().text = _times[i].ToString("dd/MM/yy");
            toggle.SendData = i;
        }
        ToggleGrid.Reposition();
    }

    public void OnToggleClick(object orderId)
    {
        // The toggle's data is the boxed int set in InitToggle; the cast throws on anything else.
        int id = (int)orderId;
        _curPageIndex = id;
        SetCurData();
        UpdateInfoByChangePage();
    }

    void UpdateInfoByChangePage()
    {
		// Uses _curData, which SetCurData keeps in step with the current page.
		_wrapContentHelper.Refresh(_curData.Count);
		_wrapContentHelper.ResetScroll();
    }

    void SetCurData()
    {
        // Copies the selected day's slots, or makes an empty list when there are no dates, so a
        // reply with no slots gives zero rows.
        _curData = _times.Count > 0 ? new List<S2CBattleTopTime>(_groupData[_times[_curPageIndex]]) : new List<S2CBattleTopTime>();
    }

    public void ShowRank()
    {
        // Opens the full rank window, which requests its own data when enabled.
        ComponentBase c = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Storm/StormAllRankDetail");
    }

    public void ShowFightMgr()
    {

    }

    public void ShowReward()
    {
    }

    void UpdateItem(GameObject obj, int realIndex)
    {
        // Negative wrap indices map to their absolute value, so -2 renders _curData[2].
        var index = Mathf.Abs(realIndex);
        SetInfo(obj, index);
    }

    void SetInfo(GameObject obj, int index)
    {
        StormReadyTimeItem info = obj.GetComponent<StormReadyTimeItem>();
        S2CBattleTopTime data = _curData[index];
        info.Init(data);
    }

    void SetGroupByDate(S2CBattleTopTimes info)
    {
        _groupData.Clear();
        for (int i = 0; i < info.battleTopTimes.Count; i++)
        {
            S2CBattleTopTime time = info.battleTopTimes[i];
            // beginTime is parsed as a date-time string, and .Date drops the time of day, so slots
            // at 09:00 and 21:00 on the same day share one key.
            DateTime result = DateTime.Parse(time.beginTime);
            if (_groupData.ContainsKey(result.Date))
            {
                // The same slot object is never added to a day twice.
                if (!_groupData[result.Date].Contains(time))
                {
                    _groupData[result.Date].Add(time);
                }
            }
            else
            {
                _groupData.Add(result.Date, new List<S2CBattleTopTime>());
                _groupData[result.Date].Add(time);
            }
        }
        SortData();

        // Dates follow the dictionary's key order, and the previous page index is kept while it is in range.
        _times = new List<DateTime>(_groupData.Keys);
        if (_curPageIndex >= _times.Count)
        {
            _curPageIndex = 0;
        }
        // _curData and the toggles are rebuilt only after the page index has been checked against
        // the new date count.
        SetCurData();

        InitToggle();
    }

    /// <summary>
    /// Sorts each day's slots in place by time of day, comparing every pair and swapping when the
    /// earlier one starts later. 20:00, 08:00, 14:00 becomes 08:00, 20:00, 14:00 after the first
    /// pair, then 08:00, 14:00, 20:00. The date part is ignored, since every slot in a list shares
    /// one day.
    /// </summary>
    void SortData()
    {
        List<DateTime> res = new List<DateTime>(_groupData.Keys);
        for (int i = 0; i < res.Count; i++)
        {
            List<S2CBattleTopTime> data = _groupData[res[i]];
            for (int j = 0; j < data.Count - 1; j++)
            {
                for (int k = j + 1; k < data.Count; k++)
                {
                    DateTime n1 = DateTime.Parse(data[j].beginTime);
                    DateTime n2 = DateTime.Parse(data[k].beginTime);
                    if (n1.TimeOfDay > n2.TimeOfDay)
                    {
                        S2CBattleTopTime temp = _groupData[res[i]][j];
                        _groupData[res[i]][j] = _groupData[res[i]][k];
                        _groupData[res[i]][k] = temp;
                    }
                }
            }
        }

        // Logs each slot's parsed start time in sorted order.
        for (int i = 0; i < res.Count; i++)
        {
            List<S2CBattleTopTime> data = _groupData[res[i]];
            foreach (var item in data)
            {
                Debug.Log(DateTime.Parse(item.beginTime).ToString());
            }
        }
    }

    public void OnClickGoExchangeShopBtn()
    {
        // The exchange message is sent before the shop panel opens.
        GameSendMsg.C2SExchangeUIOpen();
        var cpBase = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/MunitionStore/MunitionsShop");
    }

    public void CloseWindows()
    {
        // Closes the window through WorldUIMain, as the other storm panels do.
        WorldUIMain.Instance.CloseWindowsBase();
    }
}
