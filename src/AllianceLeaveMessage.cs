/*
 * Shows the alliance's comments as rows in an NGUI table inside a scroll view, and reuses pooled
 * row objects instead of destroying them. Enabling the panel subscribes to the comment-list
 * response and refreshes the relative times on rows already shown; disabling undoes both. A
 * received list replaces the stored comments. The rebuild then hides every row, sorts the comments
 * newest first and fills rows from the pool, creating new rows from a cached prefab only when no
 * inactive row is left. PostCommentUpdate puts one comment at the front and rebuilds the same way,
 * and the alliance id set in C2SGetCommrnList is handed to the input panel.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;

public class AllianceLeaveMessage : ComponentBase
{
	/// <summary>
	/// Holds the comments in display order. InitS2CCommentList clears and refills this same list,
	/// while the setter swaps in a different list instance.
	/// </summary>
	private List<PBAllianceComment> _AllianceComment= new List<PBAllianceComment>();
    public GameObject LeaveMessageParents;
	
    public List<PBAllianceComment> AllianceComment
	{
		get 
		{
			return _AllianceComment;
		}
		set
		{
			_AllianceComment = value;
		}
	}

    /// <summary>
    /// Paging counter. C2SGetCommrnList resets it to 1 and GetAllianceCommentList raises it while
    /// more pages remain.
    /// </summary>
    private int index;
    private long AllianceId;
    private bool IsFirstTime = true;

	// Use this for initialization
	private void Awake ()
    {	
		gameObject.GetComponentInChildren<CommonUITitleSmall>().Init(ExlDataMgr.GetText(117),0,false);
	}
	void OnEnable()
	{
        // Marks the comment panel as the open alliance panel only while enabled; OnDisable sets
        // the marker back to ENone.
        Game.AlliancesMgr.CurrAllianceOpenPanel = EAllianceOpenPanelType.ECommentPanel;
        // Keep this subscription paired with the removal in OnDisable, so that a hidden panel does
        // not rebuild its rows when a response arrives.
        Game.Instance.AllianceCommentResp += InitS2CCommentList;
        // Rows still active from an earlier showing carry stale relative times, so their labels
        // are recomputed here.
        RefreshTime();
	}
	void OnDisable()
	{
        Game.Instance.AllianceCommentResp -= InitS2CCommentList;
        Game.AlliancesMgr.CurrAllianceOpenPanel = EAllianceOpenPanelType.ENone;
	}

    /// <summary>
    /// Resets paging to the first page and stores the alliance id for ClickInputLeaveMessage. It
    /// also shows the loading indicator for up to 10 seconds, which InitS2CCommentList or
    /// PostCommentUpdate closes.
    /// </summary>
    public void C2SGetCommrnList(long allianceId)
    {
        IsFirstTime = false;
        index = 1;
        AllianceId = allianceId;
        LittleLoading.Open(10f);
    }

    private void PostCommentUpdate(PBAllianceComment comment)
    {
        LittleLoading.Close();
        AllianceComment.Insert(0,comment);
        // Keeps the counter used to suffix newly created row names in step with the pool size.
        i = totalMsgList.Count;
        // Deactivates every row so GetFreeMsgList can reuse them. Without this, old rows would
        // stay visible and each rebuild would instantiate a fresh set.
        ClearMessageParents();
        InitLeaveMessage();
    }



    void LeaveMessageTabel()
    {
        LeaveMessageParents.GetComponent<UITable>().RepositionLate();
        LeaveMessageParents.transform.parent.gameObject.GetComponent<UIScrollView>().RepositionLate();
    }    
	// Update is called once per frame
	void Update ()
    {
    }

    void GetAllianceCommentList()
    {
        // Page count is total comments divided by comments per request, using integer division.
        // Example: with 45 and 20, count is 2; index goes 1→2, then 2→3, then stops because 2 >= 3
        // fails. Any total below one page gives 0, so index never advances.
        int count = Game.AlliancesMgr.AllianceInfo.total_comment_count / Game.AlliancesMgr.CommentOnceCount;
        if (count > 0 && count >= index)
        {
            index++;
            LittleLoading.Open(10f);
        }
        GameDebug.Log("%%%%%%%%%%%%%%%%%GetAllianceCommentList%%%%%%%%%%%%%%%%%"+index);
    }

    void ClearMessageParents()
    {
        // Rows are only deactivated, never destroyed, so totalMsgList keeps them for reuse. The
        // list of shown rows is cleared only when at least one child exists.
        if (LeaveMessageParents.transform.childCount > 0)
        {
            for (int i = 0; i < LeaveMessageParents.transform.childCount; i++)
            {
                LeaveMessageParents.transform.GetChild(i).gameObject.SetActive(false);
            }
            messagelist.Clear();
        }
    }

    void InitS2CCommentList(List<PBAllianceComment> Comment)
    {
        LittleLoading.Close();
        // Copies the response into the existing list element by element, so the comments of the
        // previous response are dropped.
        if (AllianceComment.Count != 0)
        {
            AllianceComment.Clear();
        }
        foreach (PBAllianceComment comment in Comment)
        {
            AllianceComment.Add(comment);    
        }
        ClearMessageParents();
        InitLeaveMessage();
    }
    /// <summary>
    /// messagelist holds the rows currently showing comments; totalMsgList holds every row ever
    /// created, active or not, and serves as the pool.
    /// </summary>
    private List<AllianceLeaveMessageList> messagelist = new List<AllianceLeaveMessageList>();
    private List<AllianceLeaveMessageList> totalMsgList = new List<AllianceLeaveMessageList>();
    private void CreatLeaveMessageOnce(PBAllianceComment aComm)
    {
        AllianceLeaveMessageList msg = GetFreeMsgList();
        // The row is recorded as shown before it is filled, so RefreshTime will later update its
        // time label.
        messagelist.Add(msg);
        msg.InitLeaveMessageList(aComm);
    }

    GameObject leaveMessListPrefab;
    /// <summary>
    /// Suffix for names of newly created rows. The loop in GetFreeMsgList declares its own local i,
    /// which hides this field inside that loop.
    /// </summary>
    int i = 0;

    AllianceLeaveMessageList GetFreeMsgList()
    {
        // Returns the first inactive pooled row after reactivating it and skips null entries. A
        // new row is created only if none is free.
        for(int i = 0 ; i < totalMsgList.Count;++i)
        {
            AllianceLeaveMessageList msgList = totalMsgList[i];
            if (msgList != null)
            {
                if (!msgList.gameObject.activeSelf)
                {
                    msgList.gameObject.SetActive(true);

                    return msgList;
                }
            }
        }
       
        if (leaveMessListPrefab == null)
        {
            // The prefab is loaded once, on first need, and cached for later rows.
            leaveMessListPrefab = GameAssetCache.LoadPrefab("Prefabs/Alliance/AllianceLeaveMessageList", false, true) as GameObject;
        }


        GameObject msgListObjs = NGUITools.AddChild(LeaveMessageParents, leaveMessListPrefab);

        // The counter is padded to at least two digits, so 3 gives a suffix of "03" and 123 gives
        // "123"; PostCommentUpdate sets it to the pool size.
        msgListObjs.gameObject.name =leaveMessListPrefab.name + string.Format("{0:d2}", i);
        ++i;
        if (msgListObjs == null)
        {
            Debug.LogError("msglist is null");
        }
        AllianceLeaveMessageList msgList1 = msgListObjs.GetComponent<AllianceLeaveMessageList>();
        totalMsgList.Add(msgList1);
        return msgList1;
    }
    void RefreshTime()
    {
        foreach (var msg in messagelist)
        {
            msg.InitTime();
        }
    }
    
    void InitLeaveMessage()
    {
        // Bubble sort on create_time, descending, done in place on AllianceComment. Example:
        // [5,9,7] becomes [9,5,7] on pass i=0, then [9,7,5] on pass i=1. Equal times are never
        // swapped, so they keep their order.
        PBAllianceComment ac = new PBAllianceComment();
        for (int i = 0; i < AllianceComment.Count; i++)
        {
            for (int j = AllianceComment.Count - 1; j > i; j--)
            {
                if (AllianceComment[j].create_time > AllianceComment[j - 1].create_time)
                {
                    ac = AllianceComment[j - 1];
                    AllianceComment[j - 1] = AllianceComment[j];
                    AllianceComment[j] = ac;
                }
            }
        }
		for(int i=0;i<AllianceComment.Count;i++)
		{
            CreatLeaveMessageOnce(AllianceComment[i]);
		}
        // Layout is deferred so the table and scroll view account for the rows just activated.
        LeaveMessageParents.GetComponent<UITable>().RepositionLate();
        LeaveMessageParents.transform.parent.gameObject.GetComponent<UIScrollView>().RepositionLate();
    }

    void ClickInputLeaveMessage()
    {
        // Opens the input panel and passes it this alliance id and this GameObject. Returns
        // without doing anything if the panel could not be opened.
        ComponentBase leaveMessageInput = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Alliance/AllianceLeaveMessageInput", 0);
        if (leaveMessageInput == null)
        {
            return;
        }
        ((AllianceLeaveMessageInput)leaveMessageInput).InitInfo(AllianceId,gameObject);
    }
	
}
