/*
 * Lets the player pick up to three battle time slots from the ExclusiveTime table, and shows the
 * server clock in UTC. Awake adds one toggle row per table row and names each toggle after the
 * row's OrderId. OnEnable asks the server for the saved choice. The reply comes through
 * GetBattleSelectTimeEvent, subscribed in Start, and SetSelectTime marks the saved slots and locks
 * further edits. OnClickToggle enforces the lock and the three-slot cap. OnClickBtnOk sends the
 * selected ids after a confirmation dialog.
 */
using System;
using System.Collections.Generic;
using net_pb;
using UnityEngine;

/// <summary>
/// 决战挑选时间
/// </summary>
public class StormSelectTime : ComponentBase
{
    public UIGrid Grid;
    public GameObject ItemTemp;
    public UILabel LblTime;
    public UILabel LblBtnOk; 

    private List<StormSelectTimeItem> _items = new List<StormSelectTimeItem>();
    private List<int> _selectedIds = new List<int>();
    /// <summary>
    /// Realtime second after which Update next rebuilds the clock text. Starting at 0 makes the
    /// first Update refresh it.
    /// </summary>
    private float nextServerTime = 0;
    private bool _isInitServerData;

    /// <summary>
    /// Starts true, so toggles and the confirm button stay locked until a server reply with no
    /// saved slots clears it.
    /// </summary>
    private bool _haveDoSelect = true;

	/// <summary>
	/// Seconds between clock refreshes.
	/// </summary>
	private float delayServerTime = 1;

    private void Awake()
    {
        for (int i = 0; i < ExlDataMgr.ExclusiveTime.RowList.Length; i++)
        {
            ExlRow row = ExlDataMgr.ExclusiveTime.RowList[i];
            StormSelectTimeItem item = new StormSelectTimeItem(NGUITools.AddChild(Grid.gameObject, ItemTemp));
            // The toggle name carries the OrderId as text. GetSelectIds and SetSelectTime parse it
            // back with int.Parse, so it must stay a decimal integer.
            item.InitInfo((int)row.GetRowField(ExlField_ExclusiveTime.OrderId));
            _items.Add(item);
        }
        Grid.Reposition();
    }

    private void Start()
    {
        Game.Instance.GetBattleSelectTimeEvent += new Game.OnGetBattleSelectTime(SetSelectTime);
    }

    private void Update()
    {
			// Uses Time.realtimeSinceStartup, so the once-per-interval throttle ignores
			// Time.timeScale.
			if (Time.realtimeSinceStartup > nextServerTime) {
				nextServerTime = Time.realtimeSinceStartup + delayServerTime;
				if (LblTime != null) {
					LblTime.text = GetUtcTime (Game.GetServerTimeMilliseconds (),"yyyy/MM/dd") + " " +  GetUtcTime(Game.GetServerTimeMilliseconds(),"HH:mm:ss");
				}
			}
    }

	/// <summary>
	/// Treats the value as milliseconds since the Unix epoch. The DateTime kind is Utc, so
	/// ToUniversalTime leaves it unshifted.
	/// </summary>
	private string GetUtcTime(long milliSeconds,string format)
	{
		long ticks=milliSeconds;
		System.DateTime time = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
		time = time.AddMilliseconds(ticks);
		return time.ToUniversalTime().ToString(format);
	}

    private void OnDestroy()
    {
        Game.Instance.GetBattleSelectTimeEvent -= new Game.OnGetBattleSelectTime(SetSelectTime);
    }

    private void OnEnable()
    {
        GameSendMsg.C2SGetBattleTopGetTime();
        LittleLoading.Open(3);
    }

    public void OnClickToggle(UIToggle toggle)
    {
        // After slots are saved, the user can't change them, and any toggle is forced back to its saved state.
        // While SetSelectTime restores server picks, _isInitServerData lets those Set(true) calls
        // through.
        if (_haveDoSelect && !_isInitServerData)
        {
            toggle.Set(_selectedIds.Contains(int.Parse(toggle.name)));
            return;
        }
        List<int> selectIds = GetSelectIds();
        // GetSelectIds reads the current toggle values. When more than three are on, the toggle
        // that raised this call is switched back off.
        if (selectIds.Count > 3)
        {
            toggle.Set(false);
        }
    }

    public void CloseWindows()
    {
        WorldUIMain.Instance.CloseWindowsBase(null);
    }

    public void OnClickBtnOk()
    {
        // Once the server holds a selection, the button does nothing.
        if (_haveDoSelect)
        {
            return;
        }
        MessageCase msg = new MessageCase();
        msg.Show(ExlDataMgr.GetText(1466), WorldUIMain.Instance.CenterCityUI, delegate(object o)
        {
            // The ids are read when the dialog is confirmed, not when it opens.
            List<int> selectIds = GetSelectIds();
            GameSendMsg.C2SSetBattleSelectTime(selectIds);
            LittleLoading.Open(3);
        }, null);
    }

    public List<int> GetSelectIds()
    {
        List<int> list = new List<int>();
        for (int i = 0; i < _items.Count; i++)
        {
            StormSelectTimeItem item = _items[i];
            if (item.Toggle.value)
            {
                int id = int.Parse(item.Toggle.name);
                list.Add(id);
            }
        }
        return list;
    }

    /// <summary>
    /// Handles the server reply. Times that parse to zero or below count as empty, so "0","3","5"
    /// gives saved ids 3 and 5. int.Parse throws on a time that isn't numeric.
    /// </summary>
    private void SetSelectTime(PBBattleSelectTime info)
    {
        this._selectedIds.Clear();
        for (int i = 0; i < info.times.Count; i++)
        {
            int a = int.Parse(info.times[i].time);
            if (a > 0)
            {
                this._selectedIds.Add(a);
            }
        }
        _haveDoSelect = _selectedIds.Count > 0;
        if (_haveDoSelect)
        {
            LblBtnOk.text = ExlDataMgr.GetText(2001128);
        }
        else
        {
            LblBtnOk.text = ExlDataMgr.GetText(63);
        }
        if (this._selectedIds.Count > 0)
        {
            // While this flag is up, OnClickToggle skips its revert branch, so the Set(true) calls
            // below are kept rather than forced back.
            _isInitServerData = true;
            for (int i = 0; i < _selectedIds.Count; i++)
            {
                int id = _selectedIds[i];
                // A saved id that matches no row is skipped.
                StormSelectTimeItem item = _items.Find(x => int.Parse(x.Toggle.name) == id);
                if (item != null)
                {
                    item.Toggle.Set(true);
                }
            }
            _isInitServerData = false;
        }
    }

    /// <summary>
    /// One slot row. The label and toggle are taken by position: the first and second children of
    /// the row's second child. The template must keep that layout.
    /// </summary>
    public class StormSelectTimeItem
    {
        public GameObject Go;
        public UILabel LblTime;
        public UIToggle Toggle;
        public bool IsSelect;

        public StormSelectTimeItem(GameObject go)
        {
            Go = go;
            LblTime = go.transform.GetChild(1).GetChild(0).GetComponent<UILabel>();
            Toggle = go.transform.GetChild(1).GetChild(1).GetComponent<UIToggle>();
        }

        public void InitInfo(int orderId)
        {
            Go.SetActive(true);
            string t1 = ExlField_ExclusiveTime.GetStartTime(orderId);
            string t2 = ExlField_ExclusiveTime.GetEndTime(orderId);
            // Shows the row's start and end times joined by a tilde, prefixed with Utc.
            LblTime.text = 
             "Utc " + t1 + "~" + t2;
            Toggle.name = orderId.ToString();
        }
    }
}
