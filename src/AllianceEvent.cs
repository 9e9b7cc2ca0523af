/*
 * Shows an alliance's event feed in a recycled scrolling list. InitC2SGetCommrnList stores the
 * alliance id and main UI and requests events, and later re-enables request them again. The reply
 * arrives through Game.Instance.OnGetAllianceEvent in GetAllianceEventSuccess. That method copies
 * the events into AllianceEventList, records their count in Game.AlliancesMgr.EventMsgCount, sorts
 * them newest first and tells the wrap-content helper how many rows exist. The helper then calls
 * UpdateItem for each visible row, which binds that row's AllianceEventMsgList to the event at the
 * same index. A separate badge label mirrors the manager's unread count.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using net_pb;

public class AllianceEvent : MonoBehaviour
{
    public GameObject EventMessageParent;
    public UILabel NoReadNumLabel;

    /// <summary>
    /// Loaded on first need by GetFreeEventList and then reused for every new row.
    /// </summary>
    private GameObject eventListPrefab;
    /// <summary>
    /// Rows handed out by CreatEventMessageOnce, re-timed by RefreshTime and emptied by
    /// ClearEventMessageParents. Rows bound through UpdateItem are not added here.
    /// </summary>
    private List<AllianceEventMsgList> allMessagelist = new List<AllianceEventMsgList>();

    /// <summary>
    /// Set in Awake, so it points at the most recently awakened instance.
    /// </summary>
    private static AllianceEvent _instance;
    /// <summary>
    /// Page counter: InitC2SGetCommrnList resets it to 1, and OnClickGetEventsList compares it with
    /// the number of full pages before incrementing it.
    /// </summary>
    private int index;
    private long AllianceId;
    /// <summary>
    /// Stays true until InitC2SGetCommrnList runs, so the first enable sends no request.
    /// </summary>
    private bool IsFirstTime = true;
    private AllianceMainUI allianceMainUI;
    public List<PBAllianceEvent> AllianceEventList 
    {
        get { return _allianceEventList; }
        set { _allianceEventList = value; }
    }
    private List<PBAllianceEvent> _allianceEventList = new List<PBAllianceEvent>();

    public static AllianceEvent Instance
    {
        get { return AllianceEvent._instance; }
    }
    void OnEnable()
    {
        // After the first init, every re-enable refetches. It asks for the currently held count,
        // or 0 when none is held.
        if (!IsFirstTime)
        {
            if (Game.AlliancesMgr.EventMsgCount > 0)
            {
                GameSendMsg.AllianceGetEvent(Game.AlliancesMgr.EventMsgCount);
            }
            else
            {
                GameSendMsg.AllianceGetEvent(0);
            }
        }
        // Recomputes the elapsed-time text of the tracked rows, because time has passed while the
        // panel was hidden.
        RefreshTime();
    }

    void Awake()
    {
        _instance = this;

        // wrapContent is only assigned here, so it always comes from EventMessageParent.
        if (wrapContent == null)
        {
            wrapContent = EventMessageParent.GetComponent<UIWrapContent>();
        }
        WrapContentHelper = UIWrapContentHelper.Create(wrapContent);
        WrapContentHelper.OnRenderEvent += UpdateItem;

        // Subscribed in Awake and removed only in OnDestroy, so replies and unread updates are
        // still handled while the panel is inactive.
        Game.Instance.OnGetAllianceEvent += GetAllianceEventSuccess;
        Game.Instance.AllianceEventNoreadUpdate += SetNoReadCount;
    }
    void OnDestroy()
    {
        Game.Instance.OnGetAllianceEvent -= GetAllianceEventSuccess;
        Game.Instance.AllianceEventNoreadUpdate -= SetNoReadCount;
    }
    void Start()
    {
        // Hidden first, so the badge stays hidden when SetNoReadCount returns early because the
        // event panel is open.
        NoReadNumLabel.gameObject.SetActive(false);
        SetNoReadCount();
    }
    void SetNoReadCount()
    {
        // While the event panel is flagged open, the badge is left as is. A negative count also
        // matches neither branch below and changes nothing.
        if (Game.AlliancesMgr.IsOpenEventPanel)
        {
            return;
        }
        if (Game.AlliancesMgr.EventMsgNoReadCount == 0)
        {
            NoReadNumLabel.gameObject.SetActive(false);
        }
        else if (Game.AlliancesMgr.EventMsgNoReadCount > 0)
        {
            NoReadNumLabel.gameObject.SetActive(true);
            NoReadNumLabel.text = Game.AlliancesMgr.EventMsgNoReadCount + string.Empty;
        }
    }

    /// <summary>
    /// 获取同盟公告信息
    /// </summary>
    public void InitC2SGetCommrnList(long allianceId, AllianceMainUI mainUI)
    {
        allianceMainUI = mainUI;
        IsFirstTime = false;
        index = 1;
        AllianceId = allianceId;
        // A held count of 45 sends 45. A count of zero or below sends 0.
        if (Game.AlliancesMgr.EventMsgCount > 0)
        {
            GameSendMsg.AllianceGetEvent(Game.AlliancesMgr.EventMsgCount);
        }
        else
        {
            GameSendMsg.AllianceGetEvent(0);
        }
    }
    UIWrapContentHelper WrapContentHelper;
    private UIWrapContent wrapContent;

    //对列表进行刷新
    private void UpdateItem(GameObject obj, int realIndex)
    {
        // The helper's realIndex may be negative, and its absolute value is used as the list index
        // (-3 becomes 3).
        int index = Mathf.Abs(realIndex);
        InitEventMessage2(obj, index);
    }

    /// <summary>
    /// 返回获取到的所有的同盟公告数据
    /// </summary>
    void GetAllianceEventSuccess(List<PBAllianceEvent> events)
    {
        // Closes the loading indicator that OnClickGetEventsList opened.
        LittleLoading.Close();

        // The reply replaces the held events rather than appending to them.
        if (AllianceEventList.Count != 0)
        {
            AllianceEventList.Clear();
        }

        foreach (PBAllianceEvent e in events)
        {
            AllianceEventList.Add(e);
        }

        // The next request sends this count.
        Game.AlliancesMgr.EventMsgCount = AllianceEventList.Count;

        InitEventMessage();
    }
    /// <summary>
    /// Rows are only deactivated, not destroyed, so GetFreeEventList can hand them out again from
    /// totalEventsList.
    /// </summary>
    void ClearEventMessageParents()
    {
        if (EventMessageParent.transform.childCount > 0)
        {
            for (int i = 0; i < EventMessageParent.transform.childCount; i++)
            {
                EventMessageParent.transform.GetChild(i).gameObject.SetActive(false);
            }
            allMessagelist.Clear();
        }
    }
    void InitEventMessage()
    {
        // Bubble sort into descending create_time, newest first; equal times are never swapped.
        // Each pass walks from the end toward i and lifts the largest remaining time to position
        // i. For times [5,9,7]: pass 0 gives [9,5,7], and pass 1 swaps 7 and 5 to give [9,7,5].
        PBAllianceEvent pBAllianceEvent = new PBAllianceEvent();
        for (int i = 0; i < AllianceEventList.Count; i++)
        {
            for (int j = AllianceEventList.Count - 1; j > i; j--)
            {
                    if (int.Parse(AllianceEventList[j].create_time.ToString()) > int.Parse(AllianceEventList[j - 1].create_time.ToString()))
                    {
                        pBAllianceEvent = AllianceEventList[j - 1];
                        AllianceEventList[j - 1] = AllianceEventList[j];
                        AllianceEventList[j] = pBAllianceEvent;
                    }
            }
        }
        // Resets the scroll and then redraws with the new count, so the rows show the sorted order
        // from the top.
        WrapContentHelper.ResetScroll();
        WrapContentHelper.Refresh(AllianceEventList.Count, 2.0f, 3.0f, false, false);
    }
    private void InitEventMessage2(GameObject go, int index)
    {
        // The row must carry AllianceEventMsgList, and index must be within AllianceEventList.
        AllianceEventMsgList item = go.GetComponent<AllianceEventMsgList>();
        item.Init(AllianceEventList[index]);
    }

    private void CreatEventMessageOnce(PBAllianceEvent pBAllianceEvent)
    {
        AllianceEventMsgList comp = GetFreeEventList();
        allMessagelist.Add(comp);
        comp.Init(pBAllianceEvent);
    }

    List<AllianceEventMsgList> totalEventsList = new List<AllianceEventMsgList>();

    private int i;

    /// <summary>
    /// Reuses the first inactive pooled row and reactivates it. Otherwise it instantiates the
    /// prefab under EventMessageParent and names it with the two-digit counter i; a counter of 7
    /// gives "EventMsg07".
    /// </summary>
    AllianceEventMsgList GetFreeEventList()
    {
        foreach (AllianceEventMsgList obj in totalEventsList)
        {
            if (obj != null && !obj.gameObject.activeSelf)
            {
                obj.gameObject.SetActive(true);
                return obj;
            }
        }

        if (eventListPrefab == null)
            eventListPrefab = GameAssetCache.LoadPrefab("Prefabs/Alliance/AllianceEventMsgList") as GameObject;

        GameObject child = NGUITools.AddChild(EventMessageParent, eventListPrefab);
        child.gameObject.name = "EventMsg" + string.Format("{0:d2}", i);
        i++;
        if(child == null)
        {
            Debug.LogError("event msglist is null");
        }
        AllianceEventMsgList en = child.GetComponent<AllianceEventMsgList>();
        totalEventsList.Add(en);
        return en;
    }
    /// <summary>
    /// 刷新时间
    /// </summary>
    void RefreshTime()
    {
        foreach (AllianceEventMsgList item in allMessagelist)
        {
            item.InitTime();
        }
    }
    void OnClickGetEventsList()
    {
        // fullPages is how many full pages the held count covers; e.g. 45 events with 20 per page gives
        // 2.
        int fullPages = Game.AlliancesMgr.EventMsgCount / Game.AlliancesMgr.CommentOnceCount;

        // For 45 events at 20 per page, fullPages is 2. The click with index 1 requests and sets
        // index to 2, the next click sets it to 3, and a third click does nothing.
        if (fullPages > 0 && fullPages >= index)
        {
            index++;
            if (Game.AlliancesMgr.EventMsgCount > 0)
            {
                GameSendMsg.AllianceGetEvent(Game.AlliancesMgr.EventMsgCount);
            }
            else
            {
                GameSendMsg.AllianceGetEvent(0);
            }

            // Closed again in GetAllianceEventSuccess when the reply arrives.
            LittleLoading.Open(10);
        }
    }

    public void PlayTweenFinish()
    {
    }
}
