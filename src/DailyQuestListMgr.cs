/*
 * Shows one of three mission lists from Game.QuestMgr as rows under an NGUI table, picking the
 * list by a stored type code (2, 3 or 4). InitByType is the entry point: InitWithType picks the
 * list, and Init(list) hides every pooled row, then refills rows in three passes by state
 * (Finished, then Doing, then Common). Rows are pooled in DailyQuestList and reused rather than
 * destroyed. While enabled, the component rebuilds the current type whenever one of three Game
 * mission events fires. Each frame it counts down to QuestMgr.RefreshTime on two labels.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;

public class DailyQuestListMgr : MonoBehaviour
{
    public GameObject grid;
    public UILabel timeLabel1;
    public UILabel timeLabel2;

    public GameObject TopObj;
    public GameObject centerObj;

    List<S2CDailyMissionInfo> mList;
    int mType;

    /// <summary>
    /// Counter used to name rows; Init resets it to 100, so rows are named Item100, Item101 and so
    /// on, in the order they are filled.
    /// </summary>
    int index = 100;

    /// <summary>
    /// Becomes true only after the first InitByType; until then OnEnable does not rebuild and Init
    /// does not reposition.
    /// </summary>
    bool hasInit = false;

    GameObject prefab;

    /// <summary>
    /// Pool of row components; it grows as needed and never shrinks.
    /// </summary>
    List<QuestItemMgr> DailyQuestList = new List<QuestItemMgr>();

	private void Awake()
	{
	}
	
	// Use this for initialization
	void Start () {
   


    }

    /// <summary>
    /// After filling, this forces an immediate table layout and a deferred scroll view layout; it
    /// needs a UIScrollView on the grid's parent.
    /// </summary>
    public void InitByType(int type)
    {
        mType = type;
        InitWithType(mType);
        grid.GetComponent<UITable>().Reposition();
        grid.transform.parent.GetComponent<UIScrollView>().RepositionLate();
        hasInit = true;
    }

    public void InitWithType(int type)
    {
        mType = type;
        // Any type other than 2, 3 or 4 keeps the list chosen by the previous call.
        if (type == 2)
        {
            mList = Game.QuestMgr.dailyMissionList;
        }
        if (type == 4)
        {
            mList = Game.QuestMgr.AllianceMissionList;
        }
        if (type == 3)
        {
            mList = Game.QuestMgr.VIPMissionList;
        }

        Init(mList);
    }

    void Init(S2CDailyMission mission)
    {
        Init(mission.info);
    }

    void SetItemName(GameObject go)
    {
        // Example: with index at 100, the first row filled becomes Item100 and index moves to 101.
        go.name = "Item" + index;
        ++index;
    }

  

    void SetItem(S2CDailyMissionInfo info)
    {
        QuestItemMgr questItemMgr = GetQuestItemMgr();
        questItemMgr.Init(info);
        SetItemName(questItemMgr.gameObject);
    }

    /// <summary>
    /// Each call scans the whole list and shows only quests whose int state equals this state, so a
    /// quest in none of the three states gets no row.
    /// </summary>
    void SetItemByType(DailyQuestState type, List<S2CDailyMissionInfo> list)
    {
        foreach (var quest in list)
        {
            if (quest.state == ((int)type))
            {
                SetItem(quest);
            }
        }

        grid.GetComponent<UITable>().RepositionLate();
    }

    /// <summary>
    /// Only active rows are reset and hidden; ResetTween runs first so a reused row starts from its
    /// reset tween state.
    /// </summary>
    void SetAllQuestItemMgrFalse()
    {
        for (int i = 0; i < DailyQuestList.Count; i++)
        {
            if (DailyQuestList[i] != null && DailyQuestList[i].gameObject != null && DailyQuestList[i].gameObject.activeSelf)
            {
                DailyQuestList[i].ResetTween();
                DailyQuestList[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Returns the first hidden pooled row, now active, or else instantiates the prefab under the
    /// grid and adds it to the pool.
    /// </summary>
    QuestItemMgr GetQuestItemMgr()
    {
        for (int i = 0; i < DailyQuestList.Count; i++)
        {
            if (DailyQuestList[i] != null && !DailyQuestList[i].gameObject.activeSelf)
            {
                DailyQuestList[i].gameObject.SetActive(true);
                return DailyQuestList[i];
            }
        }
        QuestItemMgr questMgr = NGUITools.AddChild(grid, prefab).GetComponent<QuestItemMgr>();
        DailyQuestList.Add(questMgr);
        return questMgr;
    }

    void Init(List<S2CDailyMissionInfo> list)
    {
        if (prefab == null)
        {
            // Loaded once on the first Init and cached for later rebuilds.
            prefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Quest/DailyQuestItem");
        }
        index = 100;

        // Hiding everything first lets the three passes reuse rows from the front of the pool.
        SetAllQuestItemMgrFalse();

        SetItemByType(DailyQuestState.Finished, list);

        SetItemByType(DailyQuestState.Doing, list);

        SetItemByType(DailyQuestState.Common, list);

       

        // Decided from the raw list count, not from how many rows the state passes showed.
        if (list.Count > 0)
        {
           
            centerObj.SetActive(false);
            TopObj.SetActive(true);
        }
        else
        {
            
            centerObj.SetActive(true);
            TopObj.SetActive(false);
           
        }
        // Skipped before the first InitByType finishes, because InitByType lays out the grid
        // itself afterward; ResetPosition returns the scroll view to its start.
        if (hasInit)
        {
            grid.GetComponent<UITable>().Reposition();
            grid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
        }
    }

    /// <summary>
    /// Forwards the queue timer state to every row whose QuestId matches the mission id, then lays
    /// out the grid again.
    /// </summary>
    void CheckQueueTimer(S2CDailyMissionInfo info)
    {
        foreach (var item in DailyQuestList)
        {
            if (item != null && item.gameObject != null && item.QuestId == info.id)
            {
                item.QueueTimeState(info);
            }
        }

        grid.GetComponent<UITable>().Reposition();
        grid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
    }

    void OnEnable()
    {
        // Each subscription here is removed in OnDisable; all three mission events simply rebuild
        // the current type.
        Game.Instance.QueueTimeUpdate += HandleQueueTimeUpdate;
        Game.Instance.DailyMissionEvt += Inited;
        Game.Instance.RefreshMissionEvt += HandleRefreshMissionEvt;

        Game.Instance.DailyMissionRespEvt += HandleDailyMissionRespEvt;
        // Rebuilds on re-enable, since events that fired while disabled were not received.
        if (hasInit)
        {
            InitWithType(mType);
        }
    }

    void HandleDailyMissionRespEvt(S2CDailyMissionInfo info)
    {
        InitWithType(mType);
    }

    void HandleRefreshMissionEvt(S2CRefreshMission info)
    {
        InitWithType(mType);
    }

    void Inited(S2CDailyMission  mission)
    {
        InitWithType(mType);
    }

    void HandleQueueTimeUpdate(PBQueueTimeInfo qInfo)
    {
    }

    void OnDisable()
    {
        Game.Instance.QueueTimeUpdate -= HandleQueueTimeUpdate;
        Game.Instance.DailyMissionEvt -= Inited;
        Game.Instance.RefreshMissionEvt -= HandleRefreshMissionEvt;

        Game.Instance.DailyMissionRespEvt -= HandleDailyMissionRespEvt;

    }

    // Update is called once per frame
    void Update()
    {
        // RefreshTime is in seconds and server time in milliseconds. Example: RefreshTime 3700 and
        // server time 3,600,000 ms give 100 seconds left. At zero or below, the labels keep their
        // last text.
        int time = Game.QuestMgr.RefreshTime - (int)(Game.GetServerTimeMilliseconds()/1000);
        if (time > 0)
        {
            if (timeLabel1.gameObject.activeSelf)
            {
                timeLabel1.text = time.ToHourMinuteSecondString();
            }
            if (timeLabel2.gameObject.activeSelf)
            {
                timeLabel2.text = time.ToHourMinuteSecondString();
            }
        }
    }

    public void OnChangeBtnClick()
    {
        ComponentBase cb = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Items/ItemSingle");
        if (cb == null)
        {
            return;
        }
        ItemSingle single = (ItemSingle)cb;
        int itemId = 0;
        // Any type other than 2 or 4 falls through to the last item id.
        if (mType == 2)
        {
            itemId = 15;
        }
        else if (mType == 4)
        {
            itemId = 16;
        }
        else
        {
            itemId = 17;
        }
 
        single.InitItemSingle(itemId, UserItem, null, "Use Item", 0, "Target");
    }

    void UserItem(object msg)
    {
        // Sends the refresh request for the current type, with a first argument of 1.
        GameSendMsg.C2SDailyMissionRefresh(1, mType);

    }

    void OnMoreInfo()
    {
        ComponentBase cb = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Quest/QuestInformation");
        if (cb == null) return;
        QuestInformation info = (QuestInformation)cb;
        // Each type gets its own three texts; any other type leaves the window uninitialized.
        if (mType == 2)
        {
            info.Init(ExlDataMgr.GetText(2323), ExlDataMgr.GetText(2326), ExlDataMgr.GetText(2329));
        }
        if (mType == 4)
        {
            info.Init(ExlDataMgr.GetText(2324), ExlDataMgr.GetText(2327), ExlDataMgr.GetText(2330));
        }
        if (mType == 3)
        {
            info.Init(ExlDataMgr.GetText(2325), ExlDataMgr.GetText(2328), ExlDataMgr.GetText(2331));
        }
    }
}
