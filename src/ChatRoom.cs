/*
 * Runs the NGUI chat window with three tabs: Kingdom, Alliance and a list of chat rooms. OnEnable
 * subscribes to the Game.Instance chat events and OnDisable removes them, so handlers only run
 * while the window is shown. Choosing a tab goes through InitChatRoom, which copies the manager's
 * message list into TempChatList; Update then turns that list into rows a few per frame through
 * CreatOneItem. CreatOneItem reuses pooled Chating rows kept per channel. Repositions lays out
 * both tables and decides whether to scroll or show the new-message hint. Sending passes the text
 * through an UpdateForbid window before GameSendMsg.C2SChatSend.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using net_pb;

/// <summary>
/// 聊天室控制器
/// </summary>
public class ChatRoom : ComponentBase
{
    public GameObject AllianceChatPanel;
    public GameObject KingdomChatPanel;
    /// <summary>
    /// Awake reads a UITable from each list parent; Kingdom rows are created under ListParent1 and
    /// Alliance rows under ListParent2.
    /// </summary>
    public GameObject ListParent1;
    public GameObject ListParent2;
    public GameObject GagPanel;

    /// <summary>
    /// Parent of the chat room name entries; it needs a UITable, and when it is null the room list
    /// is neither built nor updated.
    /// </summary>
    public GameObject roomtable;
    /// <summary>
    /// Kingdom和Alliance的聊天记录
    /// </summary>
    public UIScrollView parentparent;
    /// <summary>
    /// Scroll view for the Kingdom list; SetIsGag also hides or shows its parent object.
    /// </summary>
    public UIScrollView ListParentParent1;
    public UIScrollView ListParentParent2;

    //输入框
    public UIInput input;
    //发送按钮
    public UIButton SendBtn;
    public UILabel SendBtnLabel;
    //字符长度显示
    public UILabel BytesCount;
    //字符长度限制
    private static readonly int maxBytes = 120;

    //按钮集合（3个按钮）
    //kingdom
    public UIRadioButton KingdomButton;
    //联盟
    public UIRadioButton AllianceButton;
    //聊天室
    public UIToggle ChatroomButton;

    //按钮标题
    public ChatTitle chattitle;
    //不同频道
    private Dictionary<long, GameObject> ChatRoomsList=new Dictionary<long, GameObject>();
    /// <summary>
    /// Maps the running row number Count (starting at 1) to its row; ChatUpdate walks keys 1..Count
    /// to refresh times, and the map is cleared whenever Count is reset so Dictionary.Add never
    /// meets a duplicate key.
    /// </summary>
    private Dictionary<int, Chating> ChatingList = new Dictionary<int, Chating>();
    private GameObject ChatRoomNamePrefab;
    //联盟聊天数
    public UILabel AllianceCountlabel;
    public GameObject AllianceCount;
    //小标题文字
    public UILabel[] LittleTitle;
    public GameObject BottomChat;

    #region Kingdom聊天相关

    //颜色
    Color Light = new Color(071f / 255, 139f / 255, 177f / 255, 255f / 255);
    /// <summary>
    /// The title colours give each channel as 0–255 values divided by 255 with full alpha; Dark
    /// marks an inactive tab title.
    /// </summary>
    Color Dark = new Color(070f / 255, 113f / 255, 125f / 255, 255f / 255);
    Color Blue = new Color(075f / 255, 182f / 255, 241f / 255, 255f / 255);
    private UITable table1;
    //每次的聊天对象
    private GameObject ChatingPrefab;
    /// <summary>
    /// How many rows Update creates in the first frame of a batch; S2CChat sets it to the channel's
    /// pool size, with a minimum of 10.
    /// </summary>
    private int AddFristNum = 10;
    /// <summary>
    /// 本地对话表框存储
    /// </summary>
    List<Chating> KindomChatingList = new List<Chating>();
    //向下滚动
    private bool Down;
    /// <summary>
    /// Channel selector compared against ResChat values and mirrored into Game.ChatMgr.type;
    /// ChatUpdate also compares it with the literals 1 and 2.
    /// </summary>
    public int _type;
    /// <summary>
    /// Rows created since the last reset; it is also the offset sent with alliance history
    /// requests, and GetRecord stops at 50.
    /// </summary>
    private int Count = 0;

    #endregion
    #region 联盟聊天相关

    private UITable table2;
    public GameObject HaveNewMessageObj;
    /// <summary>
    /// 本地对话表框存储
    /// </summary>
    List<Chating> AllianceChatingList = new List<Chating>();
    /// <summary>
    /// Set by InitChatRoom and only written to the debug log.
    /// </summary>
    private long id = -1;
    public UIWidget widget1;
    public UIWidget widget2;
    #endregion
    #region 共用方法
    /// <summary>
    /// Weighted input length: a char above code 255 counts 2 and any other char counts 1.
    /// </summary>
    private int length = 0;
    /// <summary>
    /// Snapshot of the manager's list, so changes to that list do not affect a batch Update is
    /// still draining.
    /// </summary>
    private List<PBChatMessage> TempChatList = new List<PBChatMessage>();
    /// <summary>
    /// While true, Update keeps creating rows from TempChatList; FrameNum is the number already
    /// taken.
    /// </summary>
    private bool AddByFrame = false;
    private int FrameNum = 0;
    /// <summary>
    /// True when a message from another player arrived while the list can scroll; it shows the
    /// new-message hint instead of jumping to the bottom.
    /// </summary>
    private bool HaveNewMsg = false;


    private bool isGag = false;

    /// <summary>
    /// Loads both prefabs and caches the tables before OnEnable and Update use them.
    /// </summary>
    void Awake()
    {
        ChatRoomNamePrefab =
            (GameObject)GameAssetCache.LoadPrefab("Prefabs/Chat/ChatRoomName", false, true, true, null);
        ChatingPrefab =
            (GameObject)GameAssetCache.LoadPrefab("Prefabs/Chat/Chating", false, true, true, null);
        table1 = ListParent1.GetComponent<UITable>();
        table2 = ListParent2.GetComponent<UITable>();
    }
	// Use this for initialization
	void Start ()
	{
		// Detaches both widgets' top and bottom anchors, so they keep their current placement
		// instead of following anchor targets.
		widget1.topAnchor.target=null;
		widget1.bottomAnchor.target=null;
		widget2.topAnchor.target=null;
		widget2.bottomAnchor.target=null;
	    ResetBottomChat();
	}

	/// <summary>
	/// 开启界面的时候、调用此方法，初始化界面数据
	/// </summary>
	void OnEnable()
	{
	    // Stops any unfinished batch and restarts row numbering; ChangeInput sets the send button
	    // from the current text.
	    AddByFrame = false;
	    Count = 0;
	    ChatingList.Clear();
	    ChangeInput();
	    Down = true;
		//监听聊天消息
		Game.Instance.ChatUpdate += ChatUpdate;
		Game.Instance.AllianceChatUpdate += AllianceChatUpdate;
		Game.Instance.ChatRoomUpdate += ChatRoomUpdate;
		Game.Instance.ChatRoomDeleteUpdate += ChatRoomDelete;

		ListParentParent1.onDragFinished += DragFinish;
		ListParentParent2.onDragFinished += DragFinish;

        // In chat room mode only the room list is rebuilt; Kingdom and Alliance messages are
        // loaded when a tab is clicked.
        if (_type == (int)ResChat.ChatRoom)
        {
            InitChatRoom2();
        }
        EventDelegate.Add(input.onChange, ChangeInput);
	    Game.ChatMgr.type = _type;
	}
	/// <summary>
	/// 因为该窗口基本上不会销毁、所以在关闭时
	/// 应该取消监听（因为注册监听是在窗口的OnEnable()方法里完成的）
	/// </summary>
	void OnDisable()
	{
		Game.Instance.ChatUpdate -= ChatUpdate;
        Game.Instance.AllianceChatUpdate -= AllianceChatUpdate;
        Game.Instance.ChatRoomUpdate -= ChatRoomUpdate;
		Game.Instance.ChatRoomDeleteUpdate -= ChatRoomDelete;

		// Resets the shared channel to 0 so the manager no longer treats this window's channel as
		// open.
		if (Game.ChatMgr != null)
            Game.ChatMgr.type = 0;

		ListParentParent1.onDragFinished -= DragFinish;
		ListParentParent2.onDragFinished -= DragFinish;
    }


    void Update()
    {
        // Runs every frame, so an over-long input is trimmed a step per frame until it fits.
        ResetinputLength();

        if (AddByFrame)//逐帧添加聊天记录
        {
            // First part of a batch: up to AddFristNum rows in one frame. With Down the list is
            // read from its end backwards, otherwise from its start. Rows created while FrameNum
            // is below 20 are hidden and revealed by SetTrue later. Example, 8 messages: indices
            // 7..0 are created, FrameNum reaches 8, the completion check below runs, and because 8
            // <= 10 a second Repositions is scheduled after 0.1 s.
            while (FrameNum < AddFristNum)
            {
                if (FrameNum < TempChatList.Count)
                {
                    int Location = TempChatList.Count - 1 - FrameNum;
                    if (!Down)
                    {
                        Location = FrameNum;
                    }
                    GameObject gb = CreatOneItem(TempChatList[Location]);
                    FrameNum++;
                    if ((FrameNum < 20) && (gb != null))//前二十个隐藏
                    {
                        gb.SetActive(false);
                    }
                    if (FrameNum == 20)
                    {
                        SetTrue();
                        Repositions();
                    }
                }
                // This also ends an empty batch at once, and it is where any list no longer than
                // AddFristNum finishes.
                if (FrameNum >= TempChatList.Count)
                {
                    SetTrue();
                    AddByFrame = false;
                    LittleLoading.Close();
                    Repositions();
                    if (TempChatList.Count <= 10)
                    {
                        //延迟0.1s再做位置的调整
                        Invoke("Repositions", 0.1f);
                    }
                    return;
                }
            }
            // Second part, reached only when the list is longer than AddFristNum: one row per
            // frame. Example, 15 messages with AddFristNum 10: the first frame creates indices
            // 14..5 and then index 4; later frames create 3..0; the frame after FrameNum hits 15
            // reveals rows and closes loading.
            if (FrameNum >= AddFristNum)//之后十个正常添加
            {
                if (FrameNum < TempChatList.Count)
                {
                    int Location = TempChatList.Count - 1 - FrameNum;
                    if (!Down)
                    {
                        Location = FrameNum;
                    }
                    GameObject gb = CreatOneItem(TempChatList[Location]);
                    if ((FrameNum < 20) && (gb != null))//前二十个隐藏
                    {
                        gb.SetActive(false);
                    }
                    if (FrameNum == 20)
                    {
                        SetTrue();
                        Repositions();
                    }
                }
                // Exact equality works because FrameNum rises by one per frame from AddFristNum,
                // which is below the list length here.
                if (FrameNum == TempChatList.Count)
                {
                    SetTrue();
                    AddByFrame = false;
                    LittleLoading.Close();
                    Repositions();
                    if (TempChatList.Count <= 10)
                    {
                        //延迟0.1s再做位置的调整
                        Invoke("Repositions", 0.1f);
                    }
                }
                else
                {
                    Repositions();
                }
                FrameNum++;
            }
        }

    }
    //重新设置input长度
    void ResetinputLength()
    {
        // Example: "ab中" gives 1+1+2 = 4. With 61 CJK chars the weight is 122, but the char count
        // is only 61, so one char is dropped and the next frame shows "120/120".
        length = 0;
        char[] chars = input.value.ToCharArray();
        for (int i = 0; i < chars.Length; ++i)
        {
            if (System.Convert.ToInt32(chars[i]) > 255)
            {
                length += 2;
            }
            else
            {
                length += 1;
            }
        }
        if (length > maxBytes)
        {
            // Cutting to maxBytes chars only helps when the char count itself is over the limit;
            // otherwise one char is removed per call.
            if (input.value.Length > maxBytes)
            {
                input.value = input.value.Substring(0, maxBytes);
            }
            else
            {
                input.value = input.value.Substring(0, input.value.Length - 1);
            }
        }
        else
        {
            BytesCount.text = length + "/" + maxBytes;
        }

        // The counter is shown only above 100 weighted units; when the input is over the limit the
        // text keeps its last value.
        if (length > 100)
        {
            BytesCount.gameObject.SetActive(true);
        }
        else
        {
            BytesCount.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 初始化相应的聊天室（选择下边对应的按钮）
    /// </summary>
    /// <param name="type"></param>
    public void InitChatRoom(int type, string ChatName, long _id = -1)
    {
        // Hides every pooled row of the chosen channel and starts a fresh batch; Count and
        // ChatingList are reset before S2CChat so row keys restart at 1.
        _type = type;
        Game.ChatMgr.type = type;
        id = _id;
        if (type == (int)ResChat.KingDom)
        {
            SetChatingFalseInKingdom();
        }
        else
        {
            // Opening the Alliance tab clears the unread alliance counter and its badge.
            SetChatingFalseInAlliance();
            Game.ChatMgr.AllianceChatCount = 0;
            AllianceCountlabel.text = Game.ChatMgr.AllianceChatCount.ToString();

            if (Game.ChatMgr.AllianceChatCount == 0)
            {
                AllianceCount.SetActive(false);
            }
        }
	    HaveNewMsg = false;
        if(HaveNewMessageObj!=null)
	        HaveNewMessageObj.SetActive(HaveNewMsg);
        Count = 0;
        ChatingList.Clear();
        //获取聊天记录
        S2CChat(_type);
    }
    /// <summary>
    /// 初始化整个新式样的聊天室
    /// </summary>
    public void InitChatRoom2()
    {
        // Rebuilds the room list from Game.ChatMgr.ChatRoomList. Children and ChatRoomsList are
        // cleared together so the map matches what is on screen; two rooms with the same id would
        // make Add throw.
        _type = (int)ResChat.ChatRoom;
        Game.ChatMgr.type = _type;
        ChatroomButton.startsActive = true;//有隐藏与显示的问题、所以
        if (roomtable != null)
        {
            NGUITools.ClearChildren(roomtable.transform, false);
            ChatRoomsList.Clear();
            foreach (S2CChatRoomInfo data in Game.ChatMgr.ChatRoomList)
            {
                GameObject gb = NGUITools.AddChild(roomtable, ChatRoomNamePrefab);
                ChatRoomsList.Add(data.id, gb);
                ChatRoomName chatRoomName = gb.GetComponent<ChatRoomName>();
                chatRoomName._name.text = data.name;
	            chatRoomName.InitRoom(gameObject, data.id, data.welcomeMessage);
                // The unread badge and its background are shown only for a nonzero count.
                if (Game.ChatMgr.Count[data.id] != 0)
                {
                    chatRoomName.Count.text = Game.ChatMgr.Count[data.id].ToString();
                }
                else
                {
                    chatRoomName.Count.gameObject.SetActive(false);
                    chatRoomName.CountBG.SetActive(false);
                }
            }
            roomtable.GetComponent<UITable>().RepositionLate();
        }
    }

    private void ChatUpdate(PBChatMessage info)
    {

        // Refreshes the time text on every row of the current session before any new row is added.
        for (int i = 1; i <= ChatingList.Count; i++)
        {
            if (ChatingList.ContainsKey(i))
            {
                ChatingList[i].InitTime();
            }
        }

        // The server echo of the player's own message clears the input.
        if (info.role_id == Game.Instance.ClientRoleInfo.role_id)
        {
            input.value = string.Empty;
        }

        // A row is added only when the message belongs to the open channel and that channel is 1
        // or 2; other messages still trigger the repositioning below.
        if (info.type == _type && _type == 1)
        {
            CreatOneItem(info);
        }
        else if (info.type == _type && _type == 2)
        {
            CreatOneItem(info);
        }


        // Down marks the list as following new messages; a message from someone else also raises
        // the new-message hint.
        Down = true;
        if (info.role_id != Game.Instance.ClientRoleInfo.role_id)
        {
            HaveNewMsg = true;
        }
        // Invoke calls by method name, so renaming Repositions breaks this delayed second pass.
        Repositions();
        //0.1s后再执行一次、以确保有效
        Invoke("Repositions", 0.1f);
    }
    /// <summary>
    /// 调整位置
    /// </summary>
    private void Repositions()
    {
        //重新调整下位置
        table1.Reposition();
        // Both tables are laid out now and again late, whichever channel is open.
        table2.Reposition();
        table1.RepositionLate();
        table2.RepositionLate();


        // Following new messages: content that does not need scrolling is pinned with drag amount
        // 0,0; when HaveNewMsg is set only the hint is shown; otherwise the view moves to the
        // newest message. Not following (alliance record reload) pins at 0,0.
        if (Down)
        {
            if (_type == (int)ResChat.KingDom)
            {
                if(!ListParentParent1.shouldMoveVertically)
                {
                    ListParentParent1.SetDragAmount(0, 0, false);
                }
                else if (HaveNewMsg)
                {
                    ShowHaveNewMsg();
                }
                else
                {
                    ShowNewMessage();
                }
            }
            else if (_type == (int) ResChat.Alliance)
            {
	            if (!ListParentParent2.shouldMoveVertically)
	            {
		            ListParentParent2.SetDragAmount(0, 0, false);
	            }
	            else if (HaveNewMsg)
	            {
		            ShowHaveNewMsg();
	            }
	            else
	            {
		            ShowNewMessage();
	            }


            }
        }
        else
        {
            //移动到顶部
            if (_type == (int)ResChat.KingDom)
            {
                ListParentParent1.SetDragAmount(0, 0, false);
            }
            if (_type == (int)ResChat.Alliance)
            {
                ListParentParent2.SetDragAmount(0, 0, false);
            }
        }
    }
    void ShowHaveNewMsg()
    {
        // Touches the hint only when its active state differs from HaveNewMsg.
        if (HaveNewMessageObj != null && HaveNewMessageObj.activeSelf != HaveNewMsg)
        {
            HaveNewMessageObj.SetActive(HaveNewMsg);
        }
    }
    /// <summary>
    /// 滚到到最新消息界面
    /// </summary>
    public void ShowNewMessage()
	{
		// Clears the hint and resets the open channel's scroll view so the newest rows are in
		// view.
		HaveNewMsg = false;
        if (HaveNewMessageObj != null)
		    HaveNewMessageObj.SetActive(HaveNewMsg);
        if (_type == (int)ResChat.KingDom)
        {
            ListParentParent1.ResetClipping();
            ListParentParent1.RepositionLate();
        }
        else if (_type == (int)ResChat.Alliance)
        {
            ListParentParent2.ResetClipping();
            ListParentParent2.RepositionLate();
        }
    }

    /// <summary>
    /// 收到联盟聊天的消息、
    /// </summary>
    /// <param name="info">Info.</param>
    private void AllianceChatUpdate(PBChatRecord info)
    {
        // Any alliance record message reloads the whole alliance list when that tab is open;
        // AllianceS2CChat reads oldest first and does not follow the bottom.
        if (_type == (int)ResChat.Alliance)
        {
            Count = 0;
            ChatingList.Clear();
            SetChatingFalseInAlliance();
            AllianceS2CChat();
        }
    }

    /// <summary>
    /// 将已添加的kingdom的聊天对象设为隐藏
    /// </summary>
    void SetChatingFalseInKingdom()
    {
        // Returns every row to the pool: GetFreeChatingInKingDom reuses only rows that are both
        // inactive and not Used.
        for (int i = 0; i < KindomChatingList.Count; i++)
        {
            KindomChatingList[i].Used = false;
            KindomChatingList[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 将已添加的alliance的聊天对象设为隐藏
    /// </summary>
    void SetChatingFalseInAlliance()
    {
        for (int i = 0; i < AllianceChatingList.Count; i++)
        {
            AllianceChatingList[i].Used = false;
            AllianceChatingList[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 将已添加的聊天对象设为显示
    /// </summary>
    void SetTrue()
    {
        // Chat room mode (neither channel) reveals nothing.
        if(_type == (int)ResChat.KingDom) 
        {
            SetTrueInKindom();
        }
        if(_type == (int)ResChat.Alliance)
        {
            SetTrueInAliance();
        }
    }

    void SetTrueInKindom()
    {
        // Reveals rows hidden during a batch; rows returned to the pool stay hidden because Used
        // is false.
        for (int i = 0; i < KindomChatingList.Count; i++)
        {
            if (!KindomChatingList[i].gameObject.activeSelf && KindomChatingList[i].Used)
            {
                KindomChatingList[i].gameObject.SetActive(true);
            }
        }
    }

    void SetTrueInAliance()
    {
        for (int i = 0; i < AllianceChatingList.Count; i++)
        {
            if (!AllianceChatingList[i].gameObject.activeSelf && AllianceChatingList[i].Used)
            {
                AllianceChatingList[i].gameObject.SetActive(true);
            }
        }
    }


    /// <summary>
    /// 添加一个聊天对象
    /// </summary>
    /// <param name="info">Info.</param>
    private GameObject CreatOneItem(PBChatMessage info)
    {
        // A null message or a channel without rows returns null without using a row or a Count
        // key; Update checks for null before hiding.
        if (info == null)
            return null;

        if (_type == (int)ResChat.KingDom)
        {
            Chating g1 = GetFreeChatingInKingDom();
            // Count is raised before the Add so keys run 1, 2, 3… for this session.
            Count++;
            ChatingList.Add(Count, g1);
            g1.InitChating(info, _type);
            g1.dragscrollview.scrollView = ListParentParent1;
            // The player's own messages and others' messages use different row placement calls.
            if (info.role_id == Game.Instance.ClientRoleInfo.role_id)
            {
                g1.ResetPosition();
            }
            else
            {
                g1.setPosition();
            }
            return g1.gameObject;
        }
        else if (_type == (int)ResChat.Alliance)
        {
            // The alliance filter runs before a row is taken, so filtered messages use neither a
            // pool row nor a Count key.
            if (!Chating.IfShowMessage(info))
            {
                return null;
            }
            Chating g2 = GetFreeChatingInAlliance();
            Count++;
            ChatingList.Add(Count, g2);
            g2.InitChating(info, _type);
            g2.dragscrollview.scrollView = ListParentParent2;
            if (info.role_id == Game.Instance.ClientRoleInfo.role_id)
            {
                g2.ResetPosition();
            }
            else
            {
                g2.setPosition();
            }
            return g2.gameObject;
        }
        return null;
    }
    /// <summary>
    /// 得到一个空闲的聊天对象
    /// </summary>
    /// <returns>The free chating.</returns>
    Chating GetFreeChatingInKingDom()
    {
        // Linear scan of the pool for the first inactive, unused row; it is marked Used and
        // activated before return.
        for (int i = 0; i < KindomChatingList.Count; i++)
        {
            if (!KindomChatingList[i].gameObject.activeSelf && !KindomChatingList[i].Used)
            {
                KindomChatingList[i].Used = true;
                KindomChatingList[i].gameObject.SetActive(true);
                return KindomChatingList[i];
            }
        }

        //实例化一个，加入列表里
        GameObject gb1 = NGUITools.AddChild(ListParent1, ChatingPrefab);
        // With no free row a new one is created under ListParent1 and kept in the pool; the pool
        // never shrinks.
        Chating g1 = gb1.GetComponent<Chating>();
        g1.Used = true;
        KindomChatingList.Add(g1);
        return g1;
    }
    /// <summary>
    /// 得到一个空闲的聊天对象
    /// </summary>
    /// <returns>The free chating.</returns>
    Chating GetFreeChatingInAlliance()
    {
        // Same reuse rule as the Kingdom pool, for rows under ListParent2.
        for (int i = 0; i < AllianceChatingList.Count; i++)
        {
            if (!AllianceChatingList[i].gameObject.activeSelf && !AllianceChatingList[i].Used)
            {
                AllianceChatingList[i].Used = true;
                AllianceChatingList[i].gameObject.SetActive(true);
                return AllianceChatingList[i];
            }
        }

        //实例化一个，加入列表里
        GameObject gb2 = NGUITools.AddChild(ListParent2, ChatingPrefab);
        Chating g2 = gb2.GetComponent<Chating>();
        g2.Used = true;
        AllianceChatingList.Add(g2);
        return g2;
    }

    /// <summary>
    /// 请求聊天数据（type在下面的按钮被点击时赋值）
    /// </summary>
    /// <param name="type">1世界聊天 2联盟聊天</param>
    void S2CChat(int type)
    {
        // Starts a batch for Update: loading indicator on, FrameNum back to 0.
        AddByFrame = true;
        LittleLoading.Open(3);
        FrameNum = 0;

        if (type == (int)ResChat.KingDom)
        {
            // Example: a pool of 35 rows means the first frame creates 35 rows, all recycled; a
            // pool of 4 is raised to 10.
            AddFristNum = KindomChatingList.Count;

            if (AddFristNum < 10)
            {
                AddFristNum = 10;
            }

            if (TempChatList.Count != 0)
            {
                TempChatList.Clear();
            }

            // Channels other than Kingdom and Alliance leave TempChatList unchanged.
            TempChatList.AddRange(Game.ChatMgr.KingdomChatList);

        }
        else if (type == (int)ResChat.Alliance)
        {
            AddFristNum = AllianceChatingList.Count;

            if (AddFristNum < 10)
            {
                AddFristNum = 10;
            }

            if (TempChatList.Count != 0)
            {
                TempChatList.Clear();
            }
            TempChatList.AddRange(Game.ChatMgr.AllianceChatList);
        }
        // Down makes Update read newest first and Repositions follow the bottom.
        Down = true;
    }

    /// <summary>
    /// 请求联盟聊天数据
    /// </summary>
    void AllianceS2CChat()
    {
        // Same batch setup as S2CChat for Alliance, except that Down is false.
        AddByFrame = true;
        LittleLoading.Open(3);
        FrameNum = 0;

        AddFristNum = AllianceChatingList.Count;
        if (AddFristNum < 10)
        {
            AddFristNum = 10;
        }

        if (TempChatList.Count != 0)
        {
            TempChatList.Clear();
        }
        TempChatList.AddRange(Game.ChatMgr.AllianceChatList);
        // Update reads the list oldest first, and Repositions then pins the view at drag amount
        // 0,0.
        Down = false;
    }

    /// <summary>
    /// 用来判断“更多新消息”的隐藏与显示
    /// </summary>
    void DragFinish()
    {
        //列表里的聊天到一定程度时、隐藏“更多新消息”的提示栏
        if (_type == (int)ResChat.KingDom)
        {
            // The SpringPanel is looked up each time until one is found, then cached in Sp1.
            if (Sp1 == null)
            {
                Sp1 = ListParentParent1.gameObject.GetComponent<SpringPanel>();
            }
            // Only while the panel is springing and the hint is visible: if the list sits above
            // the spring target, the hint is cleared.
            if (Sp1 != null && Sp1.enabled && HaveNewMessageObj != null && HaveNewMessageObj.activeSelf)
            {
                if (Sp1.transform.localPosition.y > Sp1.target.y)
                {
                    HaveNewMsg = false;
                    if(HaveNewMessageObj!=null)
                    HaveNewMessageObj.SetActive(HaveNewMsg);
                }
            }
        }
        else if (_type == (int)ResChat.Alliance)
        {
            // Same check for the Alliance list, cached in Sp2.
            if (Sp2 == null)
            {
                Sp2 = ListParentParent2.gameObject.GetComponent<SpringPanel>();
            }
            if (Sp2 != null && Sp2.enabled && HaveNewMessageObj != null && HaveNewMessageObj.activeSelf)
            {
                if (Sp2.transform.localPosition.y > Sp2.target.y)
                {
                    HaveNewMsg = false;
                    if (HaveNewMessageObj != null)
                        HaveNewMessageObj.SetActive(HaveNewMsg);
                }
            }
        }

    }
    #endregion

    /// <summary>
    /// Lazily found spring components of the two scroll views, used only by DragFinish.
    /// </summary>
    private SpringPanel Sp1 = null;
    private SpringPanel Sp2 = null;

    #region 按钮
    public void ClickKingdom()
    {
        KingdomButton.Set(true);
        AllianceButton.Set(false);
        AllianceChatPanel.SetActive(false);
        KingdomChatPanel.SetActive(true);

        // 255 / 255 is integer division giving 1, so this title is white.
        LittleTitle[0].color = new Color(255f / 255, 255 / 255, 255 / 255);
        LittleTitle[1].color = new Color(094f / 255, 131f / 255, 141f / 255);
        LittleTitle[2].color = Dark;

        // When the player is gagged the method returns before any messages load, and SetIsGag has
        // already hidden the list.
        SetIsGag();
        if(isGag)
            return;

        InitChatRoom((int)ResChat.KingDom, "Kingdom");
	    if (ChatUI.Instance != null)
	    {
			ChatUI.Instance.ChangeChatTable(0);
	    }
    }
    /// <summary>
    /// Hides the gag panel; unlike ClickKingdom it does not check for a gag.
    /// </summary>
    public void ClickAlliance()
    {

        KingdomButton.Set(false);
        AllianceButton.Set(true);
        GagPanel.SetActive(false);


        // Not in an alliance: radio buttons go back to Kingdom, panels stay as they were, and the
        // join prompt opens.
        if (!Game.AlliancesMgr.AllianceState)
        {
            //重置Receive按钮状态
            KingdomButton.Set(true);
            AllianceButton.Set(false);
            //弹出加入联盟界面
            if(!Game.AlliancesMgr.AllianceState)
            AllianceMgr.OpenAllianceJoinTipsUI(false);
        }
        else
        {
            KingdomButton.Set(false);
            AllianceButton.Set(true);

            AllianceChatPanel.SetActive(true);
            KingdomChatPanel.SetActive(false);

            LittleTitle[0].color = new Color(094f / 255, 131f / 255, 141f / 255);
            LittleTitle[1].color = new Color(255f / 255, 255 / 255, 255 / 255);
            LittleTitle[2].color = Dark;

            InitChatRoom((int)ResChat.Alliance, "Alliance");
            // Reports the Alliance channel as read to the server after the list is rebuilt.
            GameSendMsg.C2SReadChating((int)ResChat.Alliance, 0L);
	        if (ChatUI.Instance != null)
	        {
				ChatUI.Instance.ChangeChatTable(1);
	        }
        }
    }

    void ResetBottomChat()
    {
        // Turning the object off and on runs its components' OnDisable and OnEnable again.
        BottomChat.gameObject.SetActive(false);
        BottomChat.gameObject.SetActive(true);
    }

    /// <summary>
    /// Marks the room tab as active and rebuilds the room list.
    /// </summary>
    public void ClickChatRoom()
    {
        LittleTitle[0].color = Dark;
        LittleTitle[1].color = Dark;
        LittleTitle[2].color = Light;
        InitChatRoom2();
    }
    #endregion

    /// <summary>
    /// Adds one room entry, with the badge rule of InitChatRoom2; the id must not already be in
    /// ChatRoomsList, or Dictionary.Add throws.
    /// </summary>
    private void ChatRoomUpdate(S2CChatRoomInfo info)
    {
        if (roomtable != null)
        {

            GameObject gb = NGUITools.AddChild(roomtable, ChatRoomNamePrefab);
            ChatRoomsList.Add(info.id, gb);
            ChatRoomName chatRoomName = gb.GetComponent<ChatRoomName>();

            chatRoomName._name.text = info.name;
            chatRoomName.InitRoom(gameObject,info.id,info.welcomeMessage);
            if (Game.ChatMgr.Count[info.id] != 0)
            {
                chatRoomName.Count.text = Game.ChatMgr.Count[info.id].ToString();
            }
            else
            {
                chatRoomName.Count.gameObject.SetActive(false);
                chatRoomName.CountBG.SetActive(false);
            }
            roomtable.GetComponent<UITable>().RepositionLate();
        }
    }
    /// <summary>
    /// An id that is not listed is ignored.
    /// </summary>
    private void ChatRoomDelete(PBLong info)
    {
        if (ChatRoomsList.ContainsKey(info.value))
        {

            // The GameObject is destroyed and its entry is removed from ChatRoomsList, so the id
            // can be added again later.
            Destroy(ChatRoomsList[info.value]);
            ChatRoomsList.Remove(info.value);
            roomtable.GetComponent<UITable>().RepositionLate();
        }
    }
    #region //显示聊天室列表

    /// <summary>
    /// 创建一个聊天室的按钮方法
    /// </summary>
    void ClickCreatARoom()
    {
        // Opens the create window and passes this panel's object to it; when no window comes back
        // nothing else happens.
        ComponentBase componentBase = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Chat/ChatCreatRoom", 0);
        if (componentBase == null)
        {
            return;
        }
        ChatCreatRoom _componentBase =(ChatCreatRoom) componentBase;
        _componentBase.Init(gameObject);
    }

    void ClickJoinARoom()
    {
        // Same pattern for the join window; the cast throws if the opened component is not a
        // ChatJoinRoom.
        ComponentBase componentBase = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Chat/ChatJoinRoom", 0);
        if (componentBase == null)
        {
            return;
        }
        ChatJoinRoom _componentBase = (ChatJoinRoom)componentBase;
        _componentBase.Init(gameObject);
    }

    /// <summary>
    /// 滑到上方时提取历史消息记录
    /// </summary>
    private void GetRecord()
    {
        // Count is the number of rows already loaded; from 50 on no further history is requested.
        if (Count >= 50)//最多只有50个聊天消息
            return;

        GameDebug.Log("获取历史记录");

        // Only the Alliance channel requests history, starting at the current Count.
        if (_type == (int)ResChat.Alliance)
        {
            GameSendMsg.C2SChatAllianceRecord(Count);
        }
    }

    #endregion

    #region 发送消息相关

    /// <summary>
    /// 显示发送按钮
    /// </summary>
    void ChangeInput()
    {
        string str = input.value;
        // Line breaks are removed, so the input always stays a single line.
        str = str.Replace("\n", string.Empty);
        input.value = str;
        // The send button is enabled only for non-empty text; the weighted length is then
        // recomputed.
        if (input.value == string.Empty)
        {
            SendBtn.isEnabled = false;
            SendBtnLabel.color = Color.gray;
        }
        else
        {
            SendBtn.isEnabled = true;

            SendBtnLabel.color = Color.white;
        }
        ResetinputLength();//改变输入字符
    }

    /// <summary>
    /// Callback from the UpdateForbid window: its text replaces the input and is sent on the open
    /// channel; the input is cleared later, when ChatUpdate receives the player's own message.
    /// </summary>
    void GetInputValue(UpdateForbid updateForbid)
    {
        GameDebug.Log(_type + "  " + id);
        input.value = updateForbid.text;
        updateForbid.CloseWindow();
        LittleLoading.Close();
        GameSendMsg.C2SChatSend(_type, input.value, -1L, -1L);
    }

    /// <summary>
    /// 发送消息
    /// </summary>
    public void ClickSend()
    {
        
        // The expression selector is notified even when the input is empty.
        ExpressionSelectUI.ClickSend();
        if (input.value == string.Empty)
            return;

        GameDebug.Log(_type + "  " + id);
        // Sending is deferred: the text goes to the UpdateForbid window, which calls
        // GetInputValue.
        ComponentBase componentBase = WorldUIMain.Instance.OpenWindowsBase("Prefabs/UpdateForbid/UpdateForbid", 0);
        if (componentBase == null)
        {
            return;
        }
        UpdateForbid _componentBase = (UpdateForbid)componentBase;
        _componentBase.InitString(input.value, GetInputValue);
        
    }
    #endregion

    void SetIsGag()
    {
        // Gagged when next_talking_time is positive and later than server time in seconds.
        // Example: 1000 against 999500 ms, which is 999 s, is gagged.
        if (Game.Instance.ClientRoleInfo.next_talking_time > 0 && Game.Instance.ClientRoleInfo.next_talking_time > Game.GetServerTimeMilliseconds() / 1000)
        {
            isGag = true;
        }
        else
        {
            isGag = false;
        }
        if (isGag)
        {
            GagPanel.SetActive(true);
            // A gag hides only the Kingdom list's parent and disables input and the send button;
            // otherwise all three are restored.
            ListParentParent1.transform.parent.gameObject.SetActive(false);
            SendBtn.isEnabled = false;
            SendBtnLabel.color = Color.gray;
            input.enabled = false;
        }
        else
        {
            GagPanel.SetActive(false);
            ListParentParent1.transform.parent.gameObject.SetActive(true);
            SendBtn.isEnabled = true;
            SendBtnLabel.color =Color.white;
            input.enabled = true;
        }
    }

    public void ClickTips()
    {
        // Shows a tip with two texts from ExlDataMgr, anchored to this object and shifted 42 units
        // left.
        DesTipMgr.OnenTip(ExlDataMgr.GetText(2000492),ExlDataMgr.GetText(2000491),gameObject,new Vector3(-42,0,0), true, true);
    }
}
