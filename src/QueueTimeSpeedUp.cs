/*
 * Shows how much time a queue has left and a scrolling list of items that can shorten it, and
 * sends item, free and one-key speed-up requests to the server. InitQueueSpeedUp stores the queue
 * type, index and lookup argument, and loads the queue info that the send methods and the one-key
 * check read later. It then fills ItemInfoList from owned and buyable item rows, sorts the list
 * and sets AddByFrame, so Update builds the visible rows over several frames. Rows live in the
 * itemList pool: they are hidden instead of destroyed and reused before any new prefab is created.
 * Game events subscribed while the window is enabled refresh item counts, refresh the queue view,
 * or close the window when the tracked queue ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using net_pb;
using UnityEngine;

public class QueueTimeSpeedUp : ComponentBase
{
    public GameObject ItemParents;
    /// <summary>
    /// Static, so the value is shared by every instance; when true, ClickUseSpeedItem skips the
    /// per-item quantity logic and takes the gold confirmation path.
    /// </summary>
    public static bool UseGold = false;

    //队列当前时间和总体时间UI,还有取消事件按钮
    public GameObject QueueTimeListParents;

    //队列免费加速按钮;            
    public UIButton QueueTimeFreeBtn;

    //队列免费按钮Parent;            
    public GameObject FreeObj;

    public GameObject OneKeySpeedUpObj;

    /// <summary>
    /// One pending list row: the item's table row, the ItemState value passed to the row (HAVE for
    /// owned items, PURCHASE_RESOURCE for buyable ones), and Ext (1 for owned, 0 for buyable).
    /// </summary>
    public class ItemInfoItem
    {
        public ExlRow line;
        public int ItemState;
        public int Ext;
    }
    //加速选择开关；
    public UIToggle Toggle;
    public UILabel Suo;
    public UILabel FreeTimeLab;
    public GameObject QueueListObj;

    public UITexture FreeIcon;
    public UITexture OneKeyIocn;

    /// <summary>
    /// QType and QIndex identify the queue in every speed-up request sent from this window.
    /// </summary>
    private int QType;
    private int QIndex;
    /// <summary>
    /// Turns on the per-frame refresh of the free button and time label in Update; only
    /// SpeedBtnState sets it, and only for study queues.
    /// </summary>
    private bool bol;

    /// <summary>
    /// Extra lookup key for GetQueueTimeInfo: values above zero are passed as they are, and
    /// anything else becomes -1.
    /// </summary>
    private int _ags = -1;

    /// <summary>
    /// Assigned only when CreatItemInfoObj instantiates a new row, from the parent of ItemParents.
    /// </summary>
    private UIScrollView sView;

    /// <summary>
    /// AddByFrame and FrameNum drive the staged row creation in Update; FrameNum is the index of
    /// the next ItemInfoList entry to build.
    /// </summary>
    private bool AddByFrame;
    private int FrameNum;
    /// <summary>
    /// Arms the auto-close in Update only after a positive remaining time has been seen, so opening
    /// on an already expired queue does not close at once.
    /// </summary>
    private bool CanAutoClose;

    /// <summary>
    /// Item chosen in the last row click, kept so the confirmation and quantity callbacks know
    /// which item to send.
    /// </summary>
    private int ThisItemId;
    private PBQueueTimeInfo info;


    /// <summary>
    /// Every row component ever created by this window; ItemListClear hides them and
    /// GetfreeItemInfo reactivates them.
    /// </summary>
    private List<ItemInfo> itemList = new List<ItemInfo>();
    private Color Purple = new Color(188f / 255f, 114f / 255f, 255f / 255f);
    /// <summary>
    /// Rows built in the first Update pass after init; after that one row is added per frame.
    /// </summary>
    private int AddFristNum = 6;

    private List<ItemInfoItem> ItemInfoList = new List<ItemInfoItem>();

    private bool Closed = false;


    /// <summary>
    /// Both icons show the same texture; DownLoadAssetCallback assigns it again once the asset has
    /// been fetched.
    /// </summary>
    private void Awake()
    {
        if (FreeIcon != null)
        {
            FreeIcon.mainTexture = GameAssetCache.LoadTexture("Textures/Item/FreeSpeedUp", true, true, true, true, true, null, DownLoadAssetCallback);
        }

        if (OneKeyIocn != null)
        {
            OneKeyIocn.mainTexture = GameAssetCache.LoadTexture("Textures/Item/FreeSpeedUp", true, true, true, true, true, null, DownLoadAssetCallback);
        }
    }

    /// <summary>
    /// Compares the finished asset name without regard to case, and reloads both icons only for the
    /// free speed-up texture; other names and empty names are ignored.
    /// </summary>
    void DownLoadAssetCallback(string assetName)
    {
        if (string.IsNullOrEmpty(assetName))
        {
            return;
        }

        assetName = assetName.ToLower();

        if ((("Textures/Item/FreeSpeedUp").ToLower()) == assetName)
        {
            FreeIcon.mainTexture = GameAssetCache.LoadTexture("Textures/Item/FreeSpeedUp", true, true, true, true, true, null, DownLoadAssetCallback);
            OneKeyIocn.mainTexture = GameAssetCache.LoadTexture("Textures/Item/FreeSpeedUp", true, true, true, true, true, null, DownLoadAssetCallback);
        }
    }

    /// <summary>
    /// Resets the staged build and shows the free area, then subscribes to the three game events;
    /// OnDisable removes them, so a hidden window gets no callbacks and re-enabling does not
    /// subscribe twice.
    /// </summary>
    private void OnEnable()
    {
        AddByFrame = false;
        Closed = false;
        FreeObj.SetActive(true);
        Game.Instance.QueueTimeUpdate += QueueListUpdate;
        Game.Instance.ItemUpdate += ItemS2CUpdate;
        Game.Instance.QueueTimeFinish += QueueTimeFinish;
    }

    /// <summary>
    /// Hides the rows rather than destroying them, so the next build reuses them through
    /// GetfreeItemInfo.
    /// </summary>
    void ItemListClear()
    {
        foreach (var item in itemList)
        {
            if (item != null && item.gameObject != null)
            {
                item.gameObject.SetActive(false);
            }
        }
    }

    private void OnDisable()
    {
        Game.Instance.QueueTimeUpdate -= QueueListUpdate;
        Game.Instance.ItemUpdate -= ItemS2CUpdate;
        Game.Instance.QueueTimeFinish -= QueueTimeFinish;
    }

    /// <summary>
    /// Two jobs each frame: while bol is set, refresh the free-speed-up label and button from the
    /// queue list; while AddByFrame is set, build more item rows.
    /// </summary>
    private void Update()
    {
        if (bol)
        {
            if (QueueListObj != null && QueueListObj.activeSelf)
            {
                // Remaining seconds as reported by the QueueTimeList component; the same value
                // feeds the label and the auto-close latch.
                int CurqTime = QueueListObj.GetComponent<QueueTimeList>().QueueTimeSpare();

                FreeTimeLab.text = string.Format(ExlDataMgr.GetText(1150), new object[] { DateTimeExtend.ToSmartTimeFormatString(CurqTime) });

                if (CurqTime > 0 && CanAutoClose == false)
                {
                    CanAutoClose = true;
                }

                // Example: readings of 5, 3, then 0 arm the latch at 5 and close the window at 0;
                // if the first reading is already 0, the latch is never armed and nothing closes.
                if (CurqTime <= 0 && CanAutoClose)
                {
                    CanAutoClose = false;
                    //防止采矿等使用加速后直接关闭界面问题
                    if (info != null)
                    {
                        if (info.type == 1)
                        {
                            CloseUiWindow();
                        }
                    }
                }

                // A button state of 0 from the queue list greys the lock label and disables the
                // free button; any other value enables them.
                if (QueueListObj.GetComponent<QueueTimeList>().QueueBtnState() == 0)
                {
                    Suo.color = Color.gray;
                    QueueTimeFreeBtn.isEnabled = false;
                }
                else
                {
                    Suo.color = Color.white;
                    QueueTimeFreeBtn.isEnabled = true;
                }

            }
            else
            {
                // With the queue list hidden, the free button is turned off and the check stops
                // until SpeedBtnState sets bol again.
                Suo.color = Color.gray;
                QueueTimeFreeBtn.isEnabled = false;
                bol = false;
            }
        }


        // Example with 10 entries: the first frame builds rows 0 to 5 in the loop and then row 6
        // in the block below it; each later frame builds one more row until FrameNum reaches 10.
        // With 4 entries the loop builds rows 0 to 3 and stops on the equality check.
        if (AddByFrame)
        {
            while (FrameNum < AddFristNum)
            {
                if (FrameNum < ItemInfoList.Count)
                {
                    CreatMyItemList(ItemInfoList[FrameNum]);
                }

                FrameNum++;

                if (FrameNum == ItemInfoList.Count)
                {
                    AddByFrame = false;
                    // The table is repositioned and the scroll view reset after each added row, so
                    // the visible list follows the growing content.
                    ItemParents.GetComponent<UITable>().Reposition();
                    sView.ResetPosition();
                    return;
                }
            }

            if (FrameNum >= AddFristNum)
            {
                if (FrameNum < ItemInfoList.Count)
                {
                    CreatMyItemList(ItemInfoList[FrameNum]);
                }

                FrameNum++;
                if (FrameNum == ItemInfoList.Count)
                {
                    AddByFrame = false;
                    ItemParents.GetComponent<UITable>().Reposition();
                    sView.ResetPosition();
                }
                else
                {
                    ItemParents.GetComponent<UITable>().Reposition();
                    sView.ResetPosition();
                }
            }
        }
    }

    /// <summary>
    /// Refreshes the first row showing the changed item, reusing its stored style and ext, so the
    /// owned count on screen updates; a UnityException from the row is logged and the loop goes on.
    /// </summary>
    private void ItemS2CUpdate(int itemId)
    {
        foreach (var item in itemList)
        {
            try
            {
                if (item != null)
                {
                    if (item.ItemId == itemId)
                    {
                        item.InitItemList(itemId, item.ItemStyle, item.ItemExt);
                        break;
                    }
                }
            }
            catch (UnityException e)
            {
                GameDebug.Log("Error:" + e.Message);
            }

        }
    }

    //使用道具开关
    private void ClickUseSpeedItem(int itemId)
    {
        // Called by a list row through the callback set in CreatItemInfoObj.
        ThisItemId = itemId;

        if (UseGold == true)
        {
            // When this role field is nonzero, a confirmation showing the gold cost appears first
            // and sends only if accepted; otherwise the request goes out at once.
            if (Game.Instance.RoleData[(int)COMPACT_FIELD.ROLE_FIELD_PROTECT_TIME] != 0)
            {
                string confirmText = string.Format(ExlDataMgr.GetText(222), GameCoinUtil.ToQianFenHaoString(ItemCommon.GoldCost));

                MessageCase Case = new MessageCase();
                Case.Show(confirmText, WorldUIMain.Instance.CenterCityUI, ClickUseSpeedItem2, null, null, null, string.Empty);
            }
            else
            {
                ClickUseSpeedItem2(null);
            }
        }
        else
        {
            // For quick-use items, works out how many items cover the remaining time. Example:
            // 7200 s left and an item worth 3600 s gives 2; owning 5 opens the quantity dialog at
            // 2 with a maximum of 3; owning 2 gives a maximum of 2; a result of 0 is raised to 1,
            // and a single use skips the dialog.
            if (ExlField_Item.GetQuickUseById(itemId) == true)
            {
                int LeaveTime = QueueListObj.GetComponent<QueueTimeList>().GetQueueTimeLeft();
                int arg1 = 0;
                ExlRow line = ExlDataMgr.Item.GetRowById(ThisItemId);
                if (line != null)
                {
                    arg1 = int.Parse(line.GetRowField(ExlField_Item.Arg1).ToString()); //时间内容
                }

                int UseItemNumMax = (int)Mathf.Floor(LeaveTime / arg1);
                int MaxTotal = Game.ItemsMgr.ItemOwnCount(ThisItemId);

                if (UseItemNumMax < 1)
                {
                    UseItemNumMax = 1;
                }

                if (UseItemNumMax > MaxTotal)
                {
                    UseItemNumMax = MaxTotal;
                }

                if (UseItemNumMax > 1)
                {
                    ComponentBase obj = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Items/ItemUseMoreUI");
                    if (obj == null)
                    {
                        return;
                    }
                    ItemUseMoreUI ThisUI = (ItemUseMoreUI)obj;

                    // The upper bound is the needed count plus one when more are owned, otherwise
                    // the owned count.
                    if (UseItemNumMax < MaxTotal)
                    {
                        ThisUI.Init(UseItemNumMax, UseItemNumMax + 1, ThisItemId, ClickUseSpeedItemMore);
                    }
                    else
                    {
                        ThisUI.Init(UseItemNumMax, MaxTotal, ThisItemId, ClickUseSpeedItemMore);
                    }
                    return;
                }
            }

            // Non-quick-use items, and quick-use cases that need only one item, send a single use.
            ClickUseSpeedItem2(null);
        }
    }

    /// <summary>
    /// Callback from the quantity dialog: obj1 holds the chosen count. Queues of type 1 also send
    /// their first argument value, and others send "0".
    /// </summary>
    void ClickUseSpeedItemMore(object obj1, object obj2)
    {
        if (info != null && info.args != null && info.type == 1)
        {
            GameSendMsg.C2SQueueTimeSpeedUp(1, QType, QIndex, ThisItemId, info.args.values[0], (int)obj1);
        }
        else
        {
            GameSendMsg.C2SQueueTimeSpeedUp(1, QType, QIndex, ThisItemId, "0", (int)obj1);
        }
    }

    /// <summary>
    /// Same request as ClickUseSpeedItemMore with a count of 1; obj is ignored and is there only to
    /// match the confirmation callback signature.
    /// </summary>
    private void ClickUseSpeedItem2(object obj)
    {
        if (info != null && info.args != null && info.type == 1)
        {
            GameSendMsg.C2SQueueTimeSpeedUp(1, QType, QIndex, ThisItemId, info.args.values[0], 1);
        }
        else
        {
            GameSendMsg.C2SQueueTimeSpeedUp(1, QType, QIndex, ThisItemId, "0", 1);
        }
    }

    //队列完成事件响应函数
    void QueueTimeFinish(QueueTimeType type)
    {
        // Closes only when the finished queue type matches the tracked info; with no info loaded
        // nothing happens.
        if (info != null)
        {
            if (info.type == (int)type)
            {
                CloseUiWindow();
            }
        }
    }

    //队列列表更新事件响应函数
    void QueueListUpdate(PBQueueTimeInfo qInfo)
    {
        // The event's own info is not used; the tracked queue is looked up again by QType and
        // _ags. If it still exists the list and one-key area are refreshed; otherwise the last
        // panel is closed.
        if (QueueListObj != null)
        {
            if (QueueListObj.activeSelf)
            {
                PBQueueTimeInfo qinfo = Game.QueTimeMgr.GetQueueTimeInfo((QueueTimeType)QType, _ags);
                SetOneKeySpeedUpObj();
                if (qinfo != null)
                {
                    QueueListObj.GetComponent<QueueTimeList>().QueueTimeInfo((QueueTimeType)QType, false, false, 591, 585, _ags);
                }
                else
                {
                    QueueListObj.SetActive(false);
                    WorldUIMain.Instance.CloseLastUIPanel(WorldUIMain.ClosePanelEnum.CLOSE_EFFECT);
                }
            }
            else
            {
                WorldUIMain.Instance.CloseLastUIPanel(WorldUIMain.ClosePanelEnum.CLOSE_EFFECT);
            }
        }
        else
        {
            WorldUIMain.Instance.CloseLastUIPanel(WorldUIMain.ClosePanelEnum.CLOSE_EFFECT);
        }
    }

    /// <summary>
    /// Loads info and shows the queue list only when the queue exists; if it does not, QueueListObj
    /// is left as it was.
    /// </summary>
    private void QueueTimeList()
    {
        if (_ags > 0)
        {
            info = Game.QueTimeMgr.GetQueueTimeInfo((QueueTimeType)QType, _ags);
        }
        else
        {
            info = Game.QueTimeMgr.GetQueueTimeInfo((QueueTimeType)QType, -1);
        }

        if (info != null)
        {
            QueueListObj.SetActive(true);
            if (_ags > 0)
            {
                info = Game.QueTimeMgr.GetQueueTimeInfo((QueueTimeType)QType, _ags);
                QueueListObj.GetComponent<QueueTimeList>().QueueTimeInfo((QueueTimeType)QType, false, false, 591, 585, _ags);
            }
            else
            {
                info = Game.QueTimeMgr.GetQueueTimeInfo((QueueTimeType)QType, -1);
                QueueListObj.GetComponent<QueueTimeList>().QueueTimeInfo((QueueTimeType)QType, false, false, 591, 585, -1);
            }
        }
    }


    //控制按钮显示
    private void SpeedBtnState()
    {
        // Hiding FreeObj also changes the row offset in CreatItemInfoObj (73.6 instead of 223.6),
        // so this runs before any rows are built.
        if (QType == (int)QueueTimeType.QUEUE_STUDY)
        {
            bol = true;
        }
        else
        {
            Suo.color = Color.gray;
            QueueTimeFreeBtn.isEnabled = false;
            FreeObj.SetActive(false);
        }
    }

    //免费加速个按钮触发事件
    public void ClickSpeedFreeBtn()
    {
        // Request kind 2 is the free speed-up: no item id and a count of 1.
        if (info != null && info.args != null && info.type == 1)
        {
            GameSendMsg.C2SQueueTimeSpeedUp(2, QType, QIndex, 0, info.args.values[0], 1);
        }
        else
        {
            GameSendMsg.C2SQueueTimeSpeedUp(2, QType, QIndex, 0, "0", 1);
        }
    }

    //延迟排版
    void ItemDestroyTabel()
    {
        // ItemTabel is invoked by name after 0.1 s so that the table is laid out after the renames
        // have taken effect.
        Invoke("ItemTabel", 0.1f);
    }

    void ItemTabel()
    {
        ItemParents.GetComponent<UITable>().Reposition();
        ItemParents.transform.parent.GetComponent<UIScrollView>().RepositionLate();
        if (sView != null)
        {
            sView.ResetPosition();
        }
    }

    //初始化加速界面物品
    public void InitQueueSpeedUp(int QueueType, int Queueindex, int ags = -1)
    {
        // Order matters: the type, index and argument must be set before QueueTimeList loads info,
        // which SetOneKeySpeedUpObj and the send methods then read.
        Closed = false;
        _ags = ags;
        QType = QueueType;
        QIndex = Queueindex;
        QueueTimeList();
        SpeedBtnState();
        ItemListClear();

        SetOneKeySpeedUpObj();

        if (ItemInfoList.Count != 0)
            ItemInfoList.Clear();

        // Owned entries: items of ItemType 23 with IFSell 0 and a positive count, marked as HAVE
        // with ext 1.
        foreach (var item in Game.ItemsMgr.ItemAllList)
        {
            ExlRow line = ExlDataMgr.Item.GetRowById(item.item_id);
            if ((int)line.GetRowField(ExlField_Item.ItemType) == 23 && (int)line.GetRowField(ExlField_Item.IFSell) == 0)
            {
                if (item.num > 0)
                {
                    ItemInfoItem Info = new ItemInfoItem();
                    Info.line = line;
                    Info.ItemState = (int)ItemState.HAVE;
                    Info.Ext = 1;
                    ItemInfoList.Add(Info);
                }
            }
        }

        // Buyable entries: every table row of ItemType 23 with IFSell 1 is added whether or not it
        // is owned; null rows are skipped.
        for (int i = 0; i <= ExlDataMgr.Item.GetRowCount(); i++)
        {
            ExlRow line = ExlDataMgr.Item.GetRowByIndex(i);
            if (line != null)
            {
                if ((int)line.GetRowField(ExlField_Item.ItemType) == 23 && (int)line.GetRowField(ExlField_Item.IFSell) == 1)
                {
                    ItemInfoItem Info = new ItemInfoItem();
                    Info.line = line;
                    Info.ItemState = (int)ItemState.PURCHASE_RESOURCE;
                    Info.Ext = 0;
                    ItemInfoList.Add(Info);
                }
            }

        }

        // While this guide step is running, SortForGuide moves item 87 to the front; otherwise
        // items are sorted by ascending id.
        if (UIGuideMgr.Instance != null && UIGuideMgr.Instance.GuideId == 23 && UIGuideMgr.Instance.ISGuideforExit())
        {
            ItemInfoList.Sort(SortForGuide);
        }
        else
        {
            ItemInfoList.Sort(SortById);
        }

        // Row objects are not built here; Update builds them starting from index 0.
        AddByFrame = true;
        FrameNum = 0;
    }

    public void InitGenusSpeedUp(int starttime, int speedtime)
    {
        // Hides both the free speed-up area and the one-key area.
        FreeObj.SetActive(false);

        OneKeySpeedUpObj.SetActive(false);
    }

    //一键加速功能
    public void ClickOneKeySpeedUp()
    {
        // With the toggle on, the one-key request goes out at once; otherwise a confirmation
        // window opens with the remaining seconds and the send method as its callback.
        if (Toggle.value == true)
        {
            SendOneKeySpeedUpMessage();
        }
        else
        {
            ComponentBase obj = WorldUIMain.Instance.OpenWindowsBase("Prefabs/QueueTimePrefab/QueueTimeOneKeySpeedUpUI");
            QueueTimeOneKeySpeedUpUI ThisUI = (QueueTimeOneKeySpeedUpUI)obj;
            ThisUI.InitQueueTimeOneKeySpeedUpUI(GetLastTime(), SendOneKeySpeedUpMessage);
        }
    }


    //获取加速事件剩余时间
    double GetLastTime()
    {
        // Returns the remaining seconds, reloading info first so later calls see current data.
        // Example: endTime 1000 and server time 900 give 100; for type 1, a VIP free time of 30
        // and a config value of 10 give 80. Negative results are clamped to 0.
        if (info == null)
        {
            return 0;
        }

        if (_ags > 0)
        {
            info = Game.QueTimeMgr.GetQueueTimeInfo((QueueTimeType)QType, _ags);
        }
        else
        {
            info = Game.QueTimeMgr.GetQueueTimeInfo((QueueTimeType)QType, -1);
        }

        if (info == null)
        {
            return 0;
        }

        // Server milliseconds are divided down to whole seconds before the subtraction.
        double time = info.endTime - Game.GetServerTimeMilliseconds() / 1000;
        if (info.type == 1)
        {
            time -= Game.VIPMgr.GetVIPLimit(VIPEnum.FREE_TIME);

            // If the config value fails to parse, the error is logged and that adjustment is
            // skipped.
            try
            {
                time += int.Parse(ExlField_GameConfig.GetArg1(231));
            }
            catch
            {
                GameDebug.Log("GameConfig 配置不对");
            }

        }

        if (time < 0)
        {
            time = 0;
        }

        return time;
    }

    /// <summary>
    /// 设置一键加速界面
    /// </summary>
    void SetOneKeySpeedUpObj()
    {
        // A negative queue index hides the one-key area. The table is repositioned on every path
        // because the area's visibility moves the rows.
        if (QIndex < 0)
        {
            OneKeySpeedUpObj.SetActive(false);
            ItemParents.GetComponent<UITable>().Reposition();
            return;
        }

        double time = GetLastTime();

        PBItem item = null;
        // Shown when any owned item of ItemType 23 is worth less than the time left. Example: 500
        // s left with a 300 s item shows it; only 600 s items hide it.
        for (int i = 0; i < Game.ItemsMgr.ItemAllList.Count; i++)
        {
            item = Game.ItemsMgr.ItemAllList[i];
            ExlRow line = ExlDataMgr.Item.GetRowById(item.item_id);
            if ((int)line.GetRowField(ExlField_Item.ItemType) == 23 && item.num > 0)
            {
                if (time > (int)line.GetRowField(ExlField_Item.Arg1))
                {
                    OneKeySpeedUpObj.SetActive(true);
                    ItemParents.GetComponent<UITable>().Reposition();
                    return;
                }
            }
        }

        OneKeySpeedUpObj.SetActive(false);
        ItemParents.GetComponent<UITable>().Reposition();
    }

    public void SendOneKeySpeedUpMessage()
    {
        // QueueTimeOneKey takes the index before the type, which is the reverse of the other send
        // calls.
        GameSendMsg.QueueTimeOneKey(QIndex, QType);
    }

    /// <summary>
    /// Ascending by item id; equal ids compare as 0.
    /// </summary>
    int SortById(ItemInfoItem a, ItemInfoItem b)

    {
        int itemId_a = (int)a.line.GetRowField(ExlField_Item.ItemID);
        int itemId_b = (int)b.line.GetRowField(ExlField_Item.ItemID);
        if (itemId_a > itemId_b)

        {
            return 1;
        }
        else if (itemId_a < itemId_b)

        {

            return -1;
        }
        return 0;
    }

    /// <summary>
    /// Item 87 sorts before everything else, and the rest are in ascending id order.
    /// </summary>
    int SortForGuide(ItemInfoItem a, ItemInfoItem b)
    {
        int itemId_a = (int)a.line.GetRowField(ExlField_Item.ItemID);
        int itemId_b = (int)b.line.GetRowField(ExlField_Item.ItemID);

        if (itemId_a == 87)
        {
            return -1;
        }

        if (itemId_b == 87)
        {
            return 1;
        }

        if (itemId_a > itemId_b)

        {
            return 1;
        }
        else if (itemId_a < itemId_b)

        {

            return -1;
        }
        return 0;
    }

    void CreatMyItemList(ItemInfoItem iteminfo)
    {
        CreatItemInfoObj(iteminfo.line, iteminfo.ItemState, iteminfo.Ext);
    }

    //初始化ItemInfoObj
    void CreatItemInfoObj(ExlRow line, int ItemState, int ext = 0)
    {
        // Reuses a hidden pooled row or instantiates the prefab. Example: FrameNum 2 with the free
        // area shown puts the row at y = -2*150 - 223.6 = -523.6; with it hidden, at -373.6.
        // Update calls this before incrementing FrameNum, so the position follows the list index.
        GameObject prefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Items/ItemList", false, true, true, null);
        int itemId = (int)line.GetRowField(ExlField_Item.ItemID);
        ItemInfo Info = GetfreeItemInfo();

        if (Info == null)
        {
            GameObject obj = NGUITools.AddChild(ItemParents, prefab);
            // The id is padded to three digits, e.g. 7 becomes ItemList007.
            obj.name = "ItemList" + string.Format("{0:d3}", itemId);

            if (FreeObj != null && FreeObj.activeSelf)
            {
                obj.transform.localPosition = new Vector3(0, -FrameNum * 150 - 223.6f, 0);
            }
            else
            {
                obj.transform.localPosition = new Vector3(0, -FrameNum * 150 - 73.6f, 0);
            }

            UIDragScrollView dragScrollView = obj.GetComponent<UIDragScrollView>();
            sView = ItemParents.transform.parent.gameObject.GetComponent<UIScrollView>();
            dragScrollView.scrollView = sView;

            Info = obj.GetComponent<ItemInfo>();
            itemList.Add(Info);
        }
        else
        {
            Info.gameObject.name = "ItemList" + string.Format("{0:d3}", itemId);
            if (FreeObj != null && FreeObj.activeSelf)
            {
                Info.gameObject.transform.localPosition = new Vector3(0, -FrameNum * 150 - 223.6f, 0);
            }
            else
            {
                Info.gameObject.transform.localPosition = new Vector3(0, -FrameNum * 150 - 73.6f, 0);
            }

        }

        // Clicks on the row call ClickUseSpeedItem on this object by name.
        Info.ItemUIObj = gameObject;
        Info.FunctionSendMessage = gameObject;
        Info.FunctionName = "ClickUseSpeedItem";

        Info.InitItemList(itemId, ItemState, ext);
    }

    //回收ItemList资源
    ItemInfo GetfreeItemInfo()
    {
        // Returns the first inactive row after reactivating it, or null when every row is in use,
        // which makes the caller instantiate a new one.
        for (int i = 0; i < itemList.Count; i++)
        {
            if (itemList[i] != null && itemList[i].gameObject != null)
            {
                if (!itemList[i].gameObject.activeSelf)
                {
                    itemList[i].gameObject.SetActive(true);
                    return itemList[i];
                }
            }
        }

        return null;
    }

    public void CloseUiWindow()
    {
        Closed = true;
        WorldUIMain.Instance.CloseUIWindow();
    }

    public void ItemGuidInterface(int itemId)
    {
        // Every row showing this item is renamed ItemList001, the name an item with id 1 would
        // get; the layout is repositioned at once and again after the delayed ItemTabel.
        foreach (var itemInfo in itemList)
        {
            if (itemInfo.ItemId == itemId)
            {
                itemInfo.gameObject.name = "ItemList001";
                ItemParents.GetComponent<UITable>().Reposition();
                ItemParents.transform.parent.GetComponent<UIScrollView>().RepositionLate();
            }
        }
        ItemDestroyTabel();
    }

}
