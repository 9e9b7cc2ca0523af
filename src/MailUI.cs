/*
 * Shows one mail group, keyed by group id plus arg id, as a list of pooled MailList rows and runs
 * its edit mode: select all, delete, mark all read and claim all. Init stores the key, then either
 * asks the server to open the group or builds rows at once from Game.MailMgr's cached group.
 * Server replies arrive as Game events and patch or rebuild MInfoList. RefreshTable then re-lays
 * the UITable, usually after a short Invoke delay. Four id lists hold selection state:
 * tempAllSelectId for ticked rows, tempAllOpenId and tempAllGetId for the one-key read and claim
 * targets, and tempDeleteId for deletable mails. While nothing is ticked, the read and claim lists
 * default to the non-read mails in view, which isDefaultSelectAll marks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MailUI : ComponentBase
{
    /// <summary>
    /// Set in Awake, so it refers to the most recently woken MailUI.
    /// </summary>
    private static MailUI _instance;

    public static MailUI Instance
    {
        get { return _instance; }
    }

    public UILabel MailGroupTypeLab;//类型名
    public GameObject MailListParents;//邮件ParentsObj
    public GameObject OperateOpenObj;//点击后弹出的Obj
    public GameObject OperateCloseObj;//点击了弹出后关闭的ObjK
    public GameObject LoadMoreLabel;//加载更多
    public UISprite LoadMoreNotSpr;//全部为已读
    public GameObject BottomBtnPanel;//底部按钮区域

    private List<MailList> MInfoList = new List<MailList>();//邮件列表
    private List<MailList> totalMailList = new List<MailList>();//所有的邮件item

    private List<long> tempDeleteId = new List<long>();        //存储可删除的邮件ID
    private List<long> tempAllOpenId = new List<long>();       //一键标记已读
    private List<long> tempAllGetId = new List<long>();        //一键领取
    private List<long> tempAllSelectId = new List<long>();     //全选时候的ids;


    int curMailType = 0;        //当前的邮件类型
    int curGroupId = 0;         //当前组ID
    long curArgId = 0;          //当前的邮件arg

    /// <summary>
    /// Group total from MailMgr, refreshed after loads and deletes and compared with
    /// MInfoList.Count to decide whether the load-more label shows.
    /// </summary>
    int curMax = 0;
    private GameObject mailListPerfabs;
    /// <summary>
    /// When true, RefreshTable only repositions the rows and keeps the scroll offset; when false it
    /// also resets the scroll view.
    /// </summary>
    private bool isLoadMoreDrag = false;                //下拉加载不拖拽Table
     
    private bool isClick = false;                       //点击了编辑
    private bool isSeleteAll = false;                   //是否全选
    private bool isFristSelect = false;                 //是否是第一次全选
    /// <summary>
    /// True while tempAllOpenId and tempAllGetId hold the default set filled by
    /// selectAllToOpenOrGet; the next manual tick clears that set.
    /// </summary>
    private bool isDefaultSelectAll = false;        //是否是默认全选

    void Awake()
    {
        _instance = this;

        // These three handlers stay subscribed from Awake to OnDestroy. The ones added in OnEnable
        // only receive replies while the panel is enabled.
        Singleton<Game>.Instance.MailNewEvent += MailNewInfo;              //邮件问询
        Singleton<Game>.Instance.MailDeleteOnce += S2CMailDeleteOnceSuccess;//删除
        Singleton<Game>.Instance.OnSortTableEvent += SortTable;            //排序Table

        // Loaded once; GetFreeMailList instantiates it only when no inactive pooled row is left.
        mailListPerfabs = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Mail/MailList");
    }

    void OnDestroy()
    {
        Singleton<Game>.Instance.MailNewEvent -= MailNewInfo;             
        Singleton<Game>.Instance.MailDeleteOnce -= S2CMailDeleteOnceSuccess;
        Singleton<Game>.Instance.OnSortTableEvent -= SortTable;           
    }


    void OnEnable()
    {
        Singleton<Game>.Instance.MailInGroupCountEvent += GroupCountUpdate;
        Singleton<Game>.Instance.MailList += S2CMailList;
        Singleton<Game>.Instance.MailOpen += MailOpenSuccess;
        Singleton<Game>.Instance.MailSelectOpen += MailSelectOpenSuccess;
        Singleton<Game>.Instance.MailListLoadMore += S2CMailLoadMore;
        Singleton<Game>.Instance.S2CGetRewardAllEvent += getRewardAll;
        // On every enable, pooled rows are unticked and the read and claim lists are cleared.
        // tempAllSelectId and tempDeleteId keep their contents.
        ResetAllToggle();
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.MailInGroupCountEvent -= GroupCountUpdate;
        Singleton<Game>.Instance.MailList -= S2CMailList;
        Singleton<Game>.Instance.MailListLoadMore -= S2CMailLoadMore;
        Singleton<Game>.Instance.MailOpen -= MailOpenSuccess;
        Singleton<Game>.Instance.MailSelectOpen -= MailSelectOpenSuccess;
        Singleton<Game>.Instance.S2CGetRewardAllEvent -= getRewardAll;
    }

    /// <summary>
    /// 重置一键操作的相关数据
    /// </summary>
    void ResetAllToggle()
    {
        foreach (MailList item in totalMailList)
        {
            item.SetGouXuan(false);
        }
        tempAllGetId.Clear();
        tempAllOpenId.Clear();
    }


    public override void InitUI(params object[] paramsList)
    {
        InitMailUI();
        isLoadMoreDrag = true;
        // Invoke looks the method up by its string name, so renaming RefreshTable would silently
        // stop the delayed refresh.
        Invoke("RefreshTable", 0.15f);
    }



    /// <summary>
    /// 排序
    /// </summary>
    void SortTable(int groupId, long argId)
    {
        AllianceSummaryStatsSort sortUtility = new AllianceSummaryStatsSort();
        MInfoList.Sort(sortUtility.MailListCompare);
        // Renaming starts at Count + 1 in sorted order; with 3 rows they become Mail04, Mail05 and
        // Mail06.
        int mailNumber = MInfoList.Count + 1;
        foreach (MailList item in MInfoList)
        {
            item.gameObject.name = "Mail" + String.Format("{0:d2}", mailNumber);
            ++mailNumber;
        }
        isLoadMoreDrag = true;
        Invoke("RefreshTable", 0.1f);
    }

    /// <summary>
    /// 邮件有推送
    /// </summary>
    void MailNewInfo(net_pb.S2CMaillInfo newInfo)
    {
        // Pushes for other groups are ignored; a push for the shown group rebuilds the whole view
        // from the cache.
        if (newInfo.group == curGroupId) 
        {
            InitMailUI();
            isLoadMoreDrag = true;
            Invoke("RefreshTable", 0.15f);
        }
    }

    /// <summary>
    /// 点某条邮件
    /// </summary>
    void MailOpenSuccess(net_pb.S2CMaillInfo ays)
    {
        LittleLoading.Close();
        // Config 501 gives an expiry in hours; an unparseable value leaves 0. totalTime is now in
        // seconds minus those hours: with now 1,000,000 s and 72 hours, the cutoff is 1,000,000 −
        // 259,200 = 740,800.
        int overTime = 0;
        int.TryParse(ExlField_GameConfig.GetArg1(501), out overTime);
        long currTime = Game.GetServerTimeMilliseconds();
        int totalTime = (int)(currTime / 1000) - overTime * 60 * 60;

        foreach (MailList item in MInfoList)
        {
            if (ays.id == item.MailId)
            {
                // An unread mail with a reward that is older than the cutoff is switched to
                // overtime before the row is redrawn.
                if (ays.state == 0 && ays.have_reward && ays.time < totalTime) 
                {
                    ays.state = (int)net_pb.Mail.State.STATE_OVERTIME;
                }
                item.MailInitStart(ays.state, ays.have_reward);
                //可进行删除操作
                if (item.MailState != 0 && item.IsGouXuan)
                {
                    // An opened mail that is already ticked becomes deletable, and tempDeleteId
                    // never gets the same id twice.
                    if (!tempDeleteId.Contains(item.MailId)) 
                    {
                        tempDeleteId.Add(item.MailId);
                    }
                }
            }
        }
        // The manager is updated after the row, and the table is refreshed at once rather than
        // through Invoke.
        Game.MailMgr.ClickOpenMail(ays);
        isLoadMoreDrag = true;
        RefreshTable();
    }

    void MailSelectOpenSuccess(int groupId, long argId)
    {
        LittleLoading.Close();
        InitMailUI();
        isLoadMoreDrag = false;
        RefreshTable();
    }

    /// <summary>
    /// 全部领取
    /// </summary>
    void getRewardAll(List<net_pb.PBReward> rewardList)
    {
        LittleLoading.Close();
        // A null reward list only closes the loading indicator.
        if (rewardList != null) {
            Singleton<GetResAndGoosMgr>.Instance.ItemUpDate(rewardList);
        }
 
    }
    	


    #region 初始化列表

    /// <summary>
    /// 邮件入口
    /// </summary>
    public void Init(int mailType, int groupId, long argId)
    {
        if (groupId != 26 && BattleRecordMgr._isPveEnter)
        {
            BattleRecordMgr._isPveEnter = false;
        }
        curMailType = mailType;
        curGroupId = groupId;
        curArgId = argId;

        // Clears the read and claim targets so ids from the previous group are not sent for this
        // one. tempAllSelectId is not cleared here.
        if (tempAllOpenId != null && tempAllOpenId.Count > 0)
        {
            tempAllOpenId.Clear();
        }
        if (tempAllGetId != null && tempAllGetId.Count > 0) {
            tempAllGetId.Clear();
        }
        //更改Name
        MailGroupTypeLab.text = ExlField_Mail.GetMailGroupName(groupId);

        sendmessage();
    }

    void sendmessage() 
    {
        // A result of 0 sends MailGroupOpen behind a loading indicator of 10 seconds. Any other
        // result builds the rows straight from the cache and resets the scroll.
        if (Game.MailMgr.GetGroupIsOpenedByType(curGroupId, curArgId) == 0)
        {
            LittleLoading.Open(10);
            GameSendMsg.MailGroupOpen(curGroupId, curArgId);
        }
        else {
            InitMailUI();
            isLoadMoreDrag = false;
            Invoke("RefreshTable", 0.15f);
        }
    }

    /// <summary>
    /// 邮件删除成功
    /// </summary>
    public void S2CMailDeleteOnceSuccess(net_pb.PBLongs ays)
    {
        LittleLoading.Close();
        foreach (long item in ays.ids)
        {
            DeleteMailInfo(item);
        }
        // Requests more rows from offset MInfoList.Count when more than ten rows remain or fewer
        // than the group total are loaded. For example, 8 rows left with a total of 15 asks from
        // offset 8.
        curMax = Game.MailMgr.GetGroupCountByType(curGroupId, curArgId);
        if (MInfoList.Count > 10 || MInfoList.Count < curMax)
        {
            LittleLoading.Open(10);
            GameSendMsg.C2SLoadMoreGroup(curGroupId, curArgId,MInfoList.Count);
        }
        isLoadMoreDrag = false;
        Invoke("RefreshTable", 0.1f);
    }

    /// <summary>
    /// 邮件数量改变
    /// </summary>
    void GroupCountUpdate()
    {
        int groupCount = Game.MailMgr.GetGroupCountByType(curGroupId, curArgId);

        // An emptied group is removed from the group list and this panel is closed.
        if (groupCount <= 0)
        {
            MailGroupUI.Instance.DeleteMailInfo(curGroupId, curArgId);
            WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.CLOSE_EFFECT);
        }

    }

    /// <summary>
    /// 邮包删除邮件
    /// </summary>
    void DeleteMailInfo(long mId)
    {
        for (int i = 0; i < MInfoList.Count; i++)
        {
            // Removing inside the index loop is fine because the loop breaks at once. The
            // deactivated row goes back to the pool for GetFreeMailList.
            if (MInfoList[i].MailId == mId)
            {
                MInfoList[i].SetGouXuan(false);
                MInfoList[i].gameObject.SetActive(false);
                MInfoList.Remove(MInfoList[i]);
                break;
            }
        }
        if (tempAllOpenId.Contains(mId))
        {
            tempAllOpenId.Remove(mId);
        }
        if (tempAllGetId.Contains(mId))
        {
            tempAllGetId.Remove(mId);
        }
        if (tempAllSelectId.Contains(mId))
        {
            tempAllSelectId.Remove(mId);
        }
    }

    /// <summary>
    /// 清除
    /// </summary>
    void ClearTransformParents()
    {
        // Rows are only deactivated, not destroyed, so they stay in totalMailList for reuse.
        if (MailListParents.transform.childCount > 0)
        {
            for (int i = 0; i < MailListParents.transform.childCount; i++)
            {
                MailListParents.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
        LoadMoreLabel.gameObject.SetActive(false);

        if (MInfoList.Count > 0)
        {
            MInfoList.Clear();
        }
    }

    /// <summary>
    /// 加载更多
    /// </summary>
    void ClickLoadMore()
    {
        //发送请求 - 加载更多
        if (MInfoList.Count > 10 || MInfoList.Count < Game.MailMgr.GetGroupCountByType(curGroupId, curArgId))
        {
            // Uses the same condition as the delete handler; the offset sent is the number of rows
            // already shown.
            LittleLoading.Open(10);
            GameSendMsg.C2SLoadMoreGroup(curGroupId, curArgId, MInfoList.Count);
        }
    }

    /// <summary>
    /// 加载成功
    /// </summary>
    void S2CMailLoadMore(net_pb.S2CGroupMail ays)
    {
        LittleLoading.Close();
        // Rows loaded here are first numbered from Count + 1. They are renamed after the sort, and
        // mailNumber keeps counting upward, so names stay in sorted order.
        int mailNumber = MInfoList.Count+1;
        foreach (net_pb.S2CMaillInfo item in ays.mails)
        {
            // New rows first receive numbers Count + 1 onward. With 10 rows and 5 new ones, they
            // get 11–15; after the sort all 15 are renamed Mail16 to Mail30.
            MailList mailPerfabNew = GetFreeMailList();
            mailPerfabNew.InitMailList(item, this, mailNumber);
            MInfoList.Add(mailPerfabNew);
            mailNumber++;
        }
        AllianceSummaryStatsSort sortUtility = new AllianceSummaryStatsSort();
        MInfoList.Sort(sortUtility.MailListCompare);
        foreach (MailList item in MInfoList)
        {
            item.gameObject.name = "Mail" + String.Format("{0:d2}", mailNumber);
            ++mailNumber;
        }
		curMax = Game.MailMgr.GetGroupCountByType(curGroupId, curArgId);
        // The load-more label shows while fewer rows than the group total are loaded. Its sprite
        // shows when the server reports more unread mails than the loaded rows hold.
        if (MInfoList.Count < curMax)
        {
            LoadMoreLabel.gameObject.SetActive(true);
            if (CheckLoadMoreNotCount())
            {
                LoadMoreNotSpr.gameObject.SetActive(true);
            }
            else {
                LoadMoreNotSpr.gameObject.SetActive(false);
            }
        }
        else {
            LoadMoreLabel.gameObject.SetActive(false);
        }
        // If a load leaves no rows, the group entry is removed and the panel closes.
        if (MInfoList.Count == 0) {
            MailGroupUI.Instance.DeleteMailInfo(curGroupId, curArgId);
            WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.CLOSE_EFFECT);
        }
        isLoadMoreDrag = true;
        Invoke("RefreshTable", 0.1f);
    }


    /// <summary>
    /// 查询是否存在某个ID
    /// </summary>
    bool CheckListIdIsHave(long id) {
        for (int i = 0; i < MInfoList.Count; i++)
        {
            if (MInfoList[i].MailId == id) {
               return  true;
            }
        }
        return false;
    }

    /// <summary>
    /// 刷新邮件Table
    /// </summary>
    void RefreshTable()
    {
        if (MailListParents != null)
        {
            // Forces the UITable to lay out now. The scroll view is looked up on the parent of
            // MailListParents, and the reset is skipped if none is found.
            MailListParents.GetComponent<UITable>().repositionNow = true;
            MailListParents.GetComponent<UITable>().Reposition();
            if (isLoadMoreDrag) { return; }
            else {
                UIScrollView scrollView = MailListParents.transform.parent.gameObject.GetComponent<UIScrollView>();
                if (scrollView != null) { scrollView.ResetPosition(); }  
            }
        }
    }

    /// <summary>
    /// 检测加置更多是否所有都是已读
    /// </summary>
    bool CheckLoadMoreNotCount() {
        int noReadNum = 0;
        foreach (MailList item in MInfoList)
        {
            if (item.MailState == 0) {
                noReadNum++;
            }
        }
        int serverUnreadCount = Game.MailMgr.GetGroupNotCountByType(curGroupId,curArgId);
        // For example, the server reports 5 unread and the loaded rows hold 3 in state 0, so this
        // returns true: unread mail remains among the rows not yet loaded.
        if (serverUnreadCount > noReadNum) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 接收邮件列表成功
    /// </summary>
    void S2CMailList()
    {
        LittleLoading.Close();
        InitMailUI();
        isLoadMoreDrag = false;
        Invoke("RefreshTable", 0.15f);
    }

    #region  数据结构初始化
    /// <summary>
    /// 初始化UI
    /// </summary>
    void InitMailUI()
    {
        // Must run first so the pool's rows are free and MInfoList is empty before rows are added
        // again.
        ClearTransformParents();

        //根据邮件type组和id来使用邮件
        List<net_pb.S2CMaillInfo> tempMailInfoList = new List<net_pb.S2CMaillInfo>();
        // Serves both as the two-digit name suffix and as the index passed to InitMailList.
        int mailId = 1;

        // With no cached key or an empty cached list, tempMailInfoList stays empty and no rows are
        // built.
        if (Game.MailMgr.CheckGroupListContainKey(curGroupId, curArgId))
        {
            MailGroupKey mailKey = Game.MailMgr.GetGroupKey(curGroupId, curArgId);
            if (Game.MailMgr.MailGroupList[mailKey].GroupMail.mails.Count > 0)
            {
                tempMailInfoList = Game.MailMgr.MailGroupList[mailKey].GroupMail.mails;
            }
        }


        //只生成10封邮件
        foreach (net_pb.S2CMaillInfo item in tempMailInfoList)
        {
            // Only the first ten cached mails get rows; the rest come through load-more requests.
            if (mailId <= 10)
            {
                MailList mailPerfabNew = GetFreeMailList();
                mailPerfabNew.gameObject.name = "Mail" + String.Format("{0:d2}", mailId);
                mailPerfabNew.InitMailList(item, this, mailId);
                MInfoList.Add(mailPerfabNew);
                mailId++;
            }
        }
        curMax = Game.MailMgr.GetGroupCountByType(curGroupId, curArgId);
        // The label is shown only when the group holds more than ten mails and not all of them are
        // loaded.
        if (MInfoList.Count < curMax && curMax > 10)
        {
            LoadMoreLabel.gameObject.SetActive(true);
            if (CheckLoadMoreNotCount())
            {
                LoadMoreNotSpr.gameObject.SetActive(true);
            }
            else {
                LoadMoreNotSpr.gameObject.SetActive(false);
            }
        }
        else {
            LoadMoreLabel.gameObject.SetActive(false);
        }

        // With isClick false, OnClickOperateBtn takes its first branch: it calls
        // OnClickMailUIOperate(true) on every row and fills the default read and claim sets when
        // both are empty.
        isClick = false;
        //全部关闭 - 虽然在添加邮件列表的时候也会写一个，为了保险再次添加
        OnClickOperateBtn();

        //判定
        for (int i = 0; i < MInfoList.Count; i++)
        {
            MailList item = MInfoList[i];
            long id = item.MailId;
            // Ticks are restored from tempAllSelectId, so a selection survives a rebuild of the
            // rows.
            if (tempAllSelectId.Contains(id))
            {
                item.GouXuanToggle.Set(true);
            }
            else
            {
                item.GouXuanToggle.Set(false);
            }
        }

        //领取
        List<long> getRewardCopy = new List<long>(tempAllGetId);
        for (int i = 0; i < getRewardCopy.Count; i++)
        {
            long id = getRewardCopy[i];
            MailList info = MInfoList.Find(x => x.MailId == id);
            if (info != null)
            {
                if (!info.HaveReward || info.MailState != 0)
                {
                    if (tempAllGetId.Contains(id))
                    {
                        tempAllGetId.Remove(id);
                    }
                }
            }

        }

        //打开
        List<long> openReadCopy = new List<long>(tempAllOpenId);
        // Again a copy; an id drops out once its loaded mail has state 1, and ids not among the
        // loaded rows are kept.
        for (int i = 0; i < openReadCopy.Count; i++)
        {
            long id = openReadCopy[i];
            MailList info = MInfoList.Find(x => x.MailId == id);
            if (info != null)
            {
                if (info.MailState == 1)
                {
                    if (tempAllOpenId.Contains(id))
                    {
                        tempAllOpenId.Remove(id);
                    }
                }
            }

        }

    }

    /// <summary>
    /// Reuses the first inactive pooled row. Otherwise it instantiates a new child under
    /// MailListParents and adds it to the pool, which never shrinks.
    /// </summary>
    MailList GetFreeMailList()
    {
        foreach (MailList item in totalMailList)
        {
            if (item != null && !item.gameObject.activeSelf)
            {
                item.gameObject.SetActive(true);
                return item;
            }
        }
        GameObject mailA = NGUITools.AddChild(MailListParents, mailListPerfabs);
        MailList AMailList = mailA.GetComponent<MailList>();

        totalMailList.Add(AMailList);
        return AMailList;
    }

    #endregion



    #endregion

    #region 全选，删除功能

    /// <summary>
    /// 点击编辑按钮
    /// </summary>
    void OnClickOperateBtn()
    {
        // The first branch puts every row into its operate mode. The second clears the read and
        // claim targets, calls OnClickMailUIOperate(false) on every row and slides the bottom
        // panel.
        isSeleteAll = false;
        if (!isClick)
        {
            isFristSelect = true;
            //计算全选和一键的，默认他们是全部的集合
            foreach (MailList item in MInfoList)
            {
                if (item != null)
                {
                    item.OnClickMailUIOperate(true);
                }
            }
            if ((tempAllOpenId.Count <= 0) && (tempAllGetId.Count <= 0))
            {
                selectAllToOpenOrGet();
            }
            
        }
        else
        {
            isClick = false;
            if (tempAllOpenId.Count > 0)
            {
                tempAllOpenId.Clear();
            }
            if (tempAllGetId.Count > 0)
            {
                tempAllGetId.Clear();
            }
            foreach (MailList item in MInfoList)
            {
                if (item != null)
                {
                    item.OnClickMailUIOperate(false);

                }
            }
            // Begin's zero target is overridden, so the bottom panel plays once from y 0 to y −70
            // over 0.2 s.
            TweenPosition tweenPos = TweenPosition.Begin(BottomBtnPanel, 0.2f, Vector3.zero);
            tweenPos.from = new Vector3(0, 0, 0);
            tweenPos.to = new Vector3(0, -70, 0);
            tweenPos.style = UITweener.Style.Once;
        }
    }

    /// <summary>
    ///  在Item点击时关闭操作
    /// </summary>
    public void CloseOptBtn()
    {
        if (isClick)
        {
            OnClickOperateBtn();
        }
    }

    /// <summary>
    /// 点击全选按钮
    /// </summary>
    public void OnClickSeleteAllBtn()
    {
        // The first click ticks every loaded row and adds it through SetDeleteMailIdAddList. If
        // the default set was active, that first add clears it, so the targets then come from the
        // ticks. The next click unticks every row and removes each id.
        if (!isSeleteAll)
        {
            isSeleteAll = true;
            foreach (MailList item in MInfoList)
            {
                if (item != null)
                {
                    item.SetGouXuan(true);
                    SetDeleteMailIdAddList(item.MailId, item.MailState, item.HaveReward,false);
                }
            }
        }
        else
        {
            isSeleteAll = false;
            foreach (MailList item in MInfoList)
            {
                if (item != null)
                {
                    item.SetGouXuan(false);
                    SetDeleteMailIdRemoveList(item.MailId);

                }
            }
        }
    }

    /// <summary>
    /// 删除
    /// </summary>
    public void OnClickDeleteMailBtn()
    {
        // Only ticked mails that are read or overtime are deleted, and they are unticked first. If
        // none qualify while something is ticked, message −11215 is shown instead.
        List<long> todoList = CheckListHaveRead();
        if (todoList.Count > 0)
        {
            for (int i = 0; i < todoList.Count; i++)
            {
                long id = todoList[i];
                if (tempAllSelectId.Contains(id))
                {
                    tempAllSelectId.Remove(id);
                }

                MailList info = MInfoList.Find(x => x.MailId == id);
                if (info != null)
                {
                    info.GouXuanToggle.Set(false);
                }
            }
            ClickDelete2(todoList);
        }
        else
        {
            if (tempAllSelectId.Count > 0)
            {
                Singleton<MessageTotalMgr>.Instance.PushMessage(-11215);
            }

        }
    }

    void ClickDelete2(List<long> ids)
    {
        // The group UI is told about the delete before the request is sent. The reply comes back
        // through S2CMailDeleteOnceSuccess.
        if (MailGroupUI.Instance != null)
        {
            MailGroupUI.Instance.DeleteClickAfter(curGroupId, curArgId);
        }
        LittleLoading.Open(10);
        GameSendMsg.MailDeleteOnce(curMailType, ids);

    }

    List<long> CheckListHaveRead() {
        List<long> ids = new List<long>();
        int overTime = 0;
        int.TryParse(ExlField_GameConfig.GetArg1(501), out overTime);
        // The cutoff is in milliseconds: now minus the config 501 hours. With 72 hours it lies
        // 259,200,000 ms earlier, and a STATE_NONE mail whose CurTime is before it is marked
        // overtime locally.
        long currTime = Game.GetServerTimeMilliseconds() - overTime * 60*60*1000L;
        //判断是否过时
        for (int i = 0; i < tempAllSelectId.Count; i++)
        {
            long id = tempAllSelectId[i];
            for (int j = 0; j < MInfoList.Count; j++)
            {
                MailList info = MInfoList[j];
                if (id == info.MailId) {
                    if (currTime > info.CurTime && info.MailState == (int)net_pb.Mail.State.STATE_NONE)
                    {
                        info.MailState = (int)net_pb.Mail.State.STATE_OVERTIME;
                    }
                    if (info.MailState == (int)net_pb.Mail.State.STATE_READ || info.MailState == (int)net_pb.Mail.State.STATE_OVERTIME)
                    {
                        ids.Add(info.MailId);
                        break;
                    }
                }
            }
        }
        return ids;
    }

    /// <summary>
    /// 增加删除
    /// </summary>
    public void SetDeleteMailIdAddList(long mailId, int state, bool haveReward,bool isList = true)
    {
        // The first manual tick after the default fill discards that fill, so the read and claim
        // targets then hold only ticked mails.
        if (isDefaultSelectAll) {
            isDefaultSelectAll = false;
            isFristSelect = false;
            if (tempAllGetId != null && tempAllGetId.Count > 0)
            {
                tempAllGetId.Clear();
            }
            if (tempAllOpenId != null && tempAllOpenId.Count > 0)
            {
                tempAllOpenId.Clear();
            }
        }

        if (!tempAllSelectId.Contains(mailId))
        {
            tempAllSelectId.Add(mailId);
        }

        // Any mail that is not unread becomes deletable; each list keeps a single copy of an id.
        if (state != (int)net_pb. Mail.State.STATE_NONE)
        {
            if (!tempDeleteId.Contains(mailId))
            {
                tempDeleteId.Add(mailId);
            }
        }
        if (state == (int)net_pb. Mail.State.STATE_OVERTIME) 
        {
            if (!tempDeleteId.Contains(mailId))
            {
                tempDeleteId.Add(mailId);
            }
        }

        if (state == (int)net_pb.Mail.State.STATE_NONE)
        {
            if (!tempAllOpenId.Contains(mailId))
            {
                tempAllOpenId.Add(mailId);
            }
        }

        // Every unread mail becomes a read target. A mail with a reward that is not STATE_READ
        // becomes a claim target, so overtime mails with rewards are included.
        if (haveReward && state != (int)net_pb.Mail.State.STATE_READ)
        {
            if (!tempAllGetId.Contains(mailId))
            {
                tempAllGetId.Add(mailId);
            }
        }
    }

    /// <summary>
    /// 移除删除
    /// </summary>
    public void SetDeleteMailIdRemoveList(long mailId)
    {
        if (tempAllGetId.Contains(mailId))
        {
            tempAllGetId.Remove(mailId);
        }
        if (tempAllOpenId.Contains(mailId))
        {
            tempAllOpenId.Remove(mailId);
        }

        if (tempAllSelectId.Contains(mailId))
        {
            tempAllSelectId.Remove(mailId);
        }

        // Unticking the last mail that fed either list falls back to the default set of all
        // non-read loaded mails.
        if (tempAllOpenId.Count <= 0 && tempAllGetId.Count <= 0)
        {
            selectAllToOpenOrGet();
        }

    }

    //把Open和Get换成所有的id
    /// <summary>
    /// 计算最初selectALl时的一键领取与一健打开数量为全部Id
    /// </summary>
    void selectAllToOpenOrGet()
    {
        // Each list is filled only when it is currently empty, so a non-empty list is left as it
        // is.
        isDefaultSelectAll = true;
        //计算全选和一键的，默认他们是全部的集合
        if (tempAllOpenId.Count <= 0)
        {
            foreach (MailList item in MInfoList)
            {
                if (item != null)
                {
                    //选未读的与过期的
                    if (item.MailState != (int)net_pb.Mail.State.STATE_READ)
                    {
                        // Overtime mails count as not read here, so they are included as read
                        // targets.
                        if (!tempAllOpenId.Contains(item.MailId))
                        {
                            tempAllOpenId.Add(item.MailId);
                        }
                    }
                }
            }
        }
        if (tempAllGetId.Count <= 0)
        {
            foreach (MailList item in MInfoList)
            {
                if (item != null)
                {
                    //选未读的与过期的，且拥有附件的
                    if (item.MailState != (int)net_pb.Mail.State.STATE_READ && item.HaveReward)
                    {
                        // Overtime mails are included too, provided they carry a reward.
                        if (!tempAllGetId.Contains(item.MailId))
                        {
                            tempAllGetId.Add(item.MailId);
                        }
                    }
                }
            }
        }
    }


    /// <summary>
    /// 点击一键已读按钮
    /// </summary>
    public void OnClickOpenAllBtn()
    {
        // An empty list shows message −127038. Otherwise all ids are sent, without opening the
        // loading indicator.
        if (tempAllOpenId == null || tempAllOpenId.Count <= 0)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-127038);
        }
        else
        {
            GameSendMsg.MailAllOpen(curMailType, tempAllOpenId);
        }
    }
    /// <summary>
    /// 一键领取邮件
    /// </summary>
    public void OnClickGetAllReward()
    {
        if (tempAllGetId == null || tempAllGetId.Count <= 0)
        {
            // An empty list shows message −127037 and sends nothing.
            Singleton<MessageTotalMgr>.Instance.PushMessage(-127037);
        }
        else
        {
            GameSendMsg.MailAllGetReward(curMailType, tempAllGetId);
        }
    }

    public void OnClickBtnGetAllAndOpenAll()
    {
         
		// Ticks are ignored: both targets are rebuilt from every non-read loaded row. Message
		// −127157 appears only when both come out empty. Otherwise the read request goes first and
		// the claim request second, each behind a 1.5 s loading indicator.
		tempAllGetId.Clear();
        tempAllOpenId.Clear();
        selectAllToOpenOrGet();
        if (tempAllGetId == null || tempAllGetId.Count <= 0)
        {
            if (tempAllOpenId == null || tempAllOpenId.Count <= 0)
            {
                Singleton<MessageTotalMgr>.Instance.PushMessage(-127157);
                return;
            }
            
        }

         if (tempAllOpenId == null || tempAllOpenId.Count <= 0)
         {
         }
         else
         {
             LittleLoading.Open(1.5f);
             GameSendMsg.MailAllOpen(curMailType, tempAllOpenId);
         }

         if (tempAllGetId == null || tempAllGetId.Count <= 0)
         {
         }
         else
         {
             LittleLoading.Open(1.5f);
             GameSendMsg.MailAllGetReward(curMailType, tempAllGetId);
         }
    }
    #endregion
}
