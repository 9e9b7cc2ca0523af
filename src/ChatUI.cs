using UnityEngine;
using System;
using net_pb;

/// <summary>
/// Chat bar: two kingdom lines and two alliance lines, each newest message flashing briefly. Also
/// shows the online-friend and unread-message counts, and buttons into the chat room, contacts or
/// alliance join prompt.
/// </summary>
public class ChatUI : MonoBehaviour
{
    public GameObject Chattips;
    public GameObject ListParent;
    public UICenterOnChild uiCenterOnChild;

    public GameObject  KingdomPanel; 
    public UILabel     KingdomMessage1;
    public UILabel     KingdomMessage2;
    public UISprite    KingdomFlag;

    public GameObject  AlliancePanel;
    public UILabel     AllianceMessage1;
    public UILabel     AllianceMessage2;
    public UISprite AllianceFlag;

 	public UILabel BtnLabel;
	public UILabel MessageNum;
 	public UILabel OnLineNum;
	
	public GameObject MessageAnimation;
	public GameObject Messageicon;
	public GameObject ContactAnimation;
	public GameObject ContactIcon;
 	
	private bool JoinAlliance = false;
	private Color ShanShuo = new Color(206f / 255f, 254f / 255f, 246f / 255f, 1f);
	private Color Colored = new Color(27f / 255f, 210f / 255f, 226f / 255f, 1f);
	private int curBtnState = 1;
	Vector3 Gridposition;
	private float ShanTime1 = 0.0f;
	private float ShanTime2 = 0.0f;
	private float ShanTime3 = 0.0f;
	private float ShanTime4 = 0.0f;
	private int online = 0;
	
	private float OldPositionX;
	private float PositionX;
		
	/// <summary>
	/// Set in Start, not Awake, so Instance stays null until the first frame after creation.
	/// SetPoaition checks for that.
	/// </summary>
	private static ChatUI _instance;
	
	public static ChatUI Instance
	{
		get{return _instance;}
	}

	Vector3 kingdomPosition = new Vector3(-15, 125, 0);
	Vector3 AlliancePosition = new Vector3(-542, 125, 0);

    /// <summary>
    /// Every handler added here must be removed in OnDestroy with the same method. A new delegate
    /// to the same target and method compares equal, so the removal matches.
    /// </summary>
    void Awake() 
	{
        
        // Game is a singleton that outlives this component, so a handler left subscribed would
        // keep running against a destroyed object.
        Singleton<Game>.Instance.ChatUpdate += new Game.OnS2CChatUpdate(ChatUpdate);
		Singleton<Game>.Instance.AllianceJoinOrCreate +=new Game.OnS2CAllianceJoinOrCreate(InitChatUI);
		Singleton<Game>.Instance.KingdomChatUpdate += new Game.OnS2CKingdomChatUpdate(KingdomChatUpdate);
		Singleton<Game>.Instance.OnlineUpdate += new Game.OnS2COnlineUpdate(Online);
		Singleton<Game>.Instance.FriendDelete += new Game.OnS2CFriendDelete(DeleteFriend);
		Singleton<Game>.Instance.FriendUpdate += new Game.OnS2CFriendUpdate(FriendUpdate);
		Singleton<Game>.Instance.ChangeMessageNum +=new Game.OnC2CChangeMessageNum(ShowMessageNum);
		Singleton<Game>.Instance.ChangeRoomMessageNum +=new Game.OnC2CChangeRoomMessageNum(ShowRoomMessageNum);
		Singleton<Game>.Instance.ChangeOnlineNum += new Game.OnC2CChangeOnlineNum(ShowOnline);
		Singleton<Game>.Instance.FriendBeiyaoqingUpdate +=new Game.OnS2CFriendBeiyaoqingUpdate(ShowAccept);

		Singleton<Game>.Instance.AllianceMessageClear +=new Game.OnAllianceMessageClear(AlliancemessageClear);
		Singleton<Game>.Instance.AllianceChatUpdate +=new Game.OnS2CAllianceChatUpdate(AllianceChatUpdate);
		Singleton<Game>.Instance.AllianceDisMiss += new Game.OnAllianceDisMiss(AllianceDisMiss);
		Singleton<Game>.Instance.AllianceLeave += new Game.OnAllianceLeave(AllianceDisMiss);

		Singleton<Game>.Instance.ChangeLanguageEvt += new Game.OnChangeLanguage(chatChangeLanguage);

    }

    void OnEnable()
    {
    }
	
	void Start () 
	{
        // Must run before InitChatUI. That method schedules SetPoaition, which reads Instance.
        _instance = this;
        
		InitChatUI();
		GetKingdomChat();
		InitBtns();
    }
    
	void SetPoaition()
	{
        if ( ChatUI.Instance!=null )
		{
			if ( Game.AlliancesMgr.AllianceState )
            {
                ChatUI.Instance.ChangeChatTable(1);
			}
			else
			{
                ChatUI.Instance.ChangeChatTable(0);
			}
		}
	}
        
	void OnDestroy()
	{
		Singleton<Game>.Instance.ChangeLanguageEvt -= new Game.OnChangeLanguage(chatChangeLanguage);

        Singleton<Game>.Instance.ChatUpdate -= new Game.OnS2CChatUpdate(ChatUpdate);
		Singleton<Game>.Instance.AllianceJoinOrCreate-=new Game.OnS2CAllianceJoinOrCreate(InitChatUI);
		Singleton<Game>.Instance.KingdomChatUpdate-= new Game.OnS2CKingdomChatUpdate(KingdomChatUpdate);
		Singleton<Game>.Instance.OnlineUpdate-= new Game.OnS2COnlineUpdate(Online);
		Singleton<Game>.Instance.FriendDelete-= new Game.OnS2CFriendDelete(DeleteFriend);
		Singleton<Game>.Instance.FriendUpdate-= new Game.OnS2CFriendUpdate(FriendUpdate);
		Singleton<Game>.Instance.ChangeMessageNum-=new Game.OnC2CChangeMessageNum(ShowMessageNum);
		Singleton<Game>.Instance.ChangeRoomMessageNum-=new Game.OnC2CChangeRoomMessageNum(ShowRoomMessageNum);
		Singleton<Game>.Instance.ChangeOnlineNum -= new Game.OnC2CChangeOnlineNum(ShowOnline);
		Singleton<Game>.Instance.FriendBeiyaoqingUpdate -=new Game.OnS2CFriendBeiyaoqingUpdate(ShowAccept);

		Singleton<Game>.Instance.AllianceMessageClear -=new Game.OnAllianceMessageClear(AlliancemessageClear);
		Singleton<Game>.Instance.AllianceChatUpdate-=new Game.OnS2CAllianceChatUpdate(AllianceChatUpdate);
		Singleton<Game>.Instance.AllianceDisMiss -= new Game.OnAllianceDisMiss(AllianceDisMiss);
		Singleton<Game>.Instance.AllianceLeave -= new Game.OnAllianceLeave(AllianceDisMiss);
	}

	void OnDisable()
	{
	}

	/// <summary>
	/// Each ShanTime counter runs from 3 down to 0. It alternates the two colours every 0.5 s, six
	/// phases in all. Example: 2.7 s left gives Colored, 2.3 s gives ShanShuo. At zero or below the
	/// label goes back to white.
	/// </summary>
	void Update()
	{
//闪烁
		if (this.ShanTime1 > 0)
		{
			ShanTime1 -= Time.deltaTime;
			if (ShanTime1 > 2.5f)
			{
				KingdomMessage2.color = Colored;
			}
			else if (ShanTime1 > 2.0f)
			{
				KingdomMessage2.color = ShanShuo;
			}
			else if (ShanTime1 > 1.5f)
			{
				KingdomMessage2.color = Colored;
			}
			else if (ShanTime1 > 1.0f)
			{
				KingdomMessage2.color = ShanShuo;
			}
			else if (ShanTime1 > 0.5f)
			{
				KingdomMessage2.color = Colored;
			}
			else if (ShanTime1 > 0.0f)
			{
				KingdomMessage2.color = ShanShuo;
			}
		}
		else
		{
			KingdomMessage2.color = Color.white;
		}

		if (ShanTime3 > 0)
		{
			ShanTime3 -= Time.deltaTime;
			if (ShanTime3 > 2.5f)
			{
				KingdomMessage1.color = Colored;
			}
			else if (ShanTime3 > 2.0f)
			{
				KingdomMessage1.color = ShanShuo;
			}
			else if (ShanTime3 > 1.5f)
			{
				KingdomMessage1.color = Colored;
			}
			else if (ShanTime3 > 1.0f)
			{
				KingdomMessage1.color = ShanShuo;
			}
			else if (ShanTime3 > 0.5f)
			{
				KingdomMessage1.color = Colored;
			}
			else if (ShanTime3 > 0.0f)
			{
				KingdomMessage1.color = ShanShuo;
			}
		}
		else
		{
			KingdomMessage1.color = Color.white;
		}

		if (ShanTime2 > 0)
		{
			ShanTime2 -= Time.deltaTime;
			if (ShanTime2 > 2.5f)
			{
				AllianceMessage2.color = Colored;
			}
			else if (ShanTime2 > 2.0f)
			{
				AllianceMessage2.color = ShanShuo;
			}
			else if (ShanTime2 > 1.5f)
			{
				AllianceMessage2.color = Colored;
			}
			else if (ShanTime2 > 1.0f)
			{
				AllianceMessage2.color = ShanShuo;
			}
			else if (ShanTime2 > 0.5f)
			{
				AllianceMessage2.color = Colored;
			}
			else if (ShanTime2 > 0.0f)
			{
				AllianceMessage2.color = ShanShuo;
			}
		}
		else
		{
			AllianceMessage2.color = Color.white;
		}

		if (ShanTime4 > 0)
		{
			ShanTime4 -= Time.deltaTime;
			if (ShanTime4 > 2.5f)
			{
				AllianceMessage1.color = Colored;
			}
			else if (ShanTime4 > 2.0f)
			{
				AllianceMessage1.color = ShanShuo;
			}
			else if (ShanTime4 > 1.5f)
			{
				AllianceMessage1.color = Colored;
			}
			else if (ShanTime4 > 1.0f)
			{
				AllianceMessage1.color = ShanShuo;
			}
			else if (ShanTime4 > 0.5f)
			{
				AllianceMessage1.color = Colored;
			}
			else if (ShanTime4 > 0.0f)
			{
				AllianceMessage1.color = ShanShuo;
			}
		}
		else
		{
			AllianceMessage1.color = Color.white;
		}

		// Tracks the scroll list's horizontal offset between frames. The flag is only updated on
		// frames where it moved.
		OldPositionX = PositionX;
        PositionX = ListParent.transform.parent.localPosition.x;
		// A previous value of 0 counts as "no previous value", so the first frame never looks like
		// a move.
		if( OldPositionX == 0f )
			OldPositionX = PositionX;
		
		if( OldPositionX != PositionX )
		{
			// Left of -290 the list is showing the alliance panel (AlliancePosition -542).
			// Otherwise it shows the kingdom panel (kingdomPosition -15).
			if( PositionX < -290 )
	            SetChatFlag(2);
	        else
	            SetChatFlag(1);
		}

	}

	//初始化聊天界面
	void InitChatUI()
	{
		AllianceJoinOrCreatSucc();
		if (Game.AlliancesMgr.AllianceState == false)
		{

			JoinAlliance = false;
			AllianceMessage1.text = ExlDataMgr.GetText(1873);
			AllianceMessage2.text = string.Empty;
		}
		else
		{
			JoinAlliance = true;
			AllianceMessage1.text = string.Empty;

			// Each message pushes the newer line into the older one. After the loop the two labels
			// hold the last two messages in the list. Example: A, B, C leaves B above and C below.
			foreach (PBChatMessage allianceInfo in Game.ChatMgr.AllianceChatList)
			{
				AllianceMessage1.text = AllianceMessage2.text;
				SetAllianceMessage(allianceInfo);
			}
		}
        ShowOnline();
		ShowAccept();
		// Called by name after a 0.1 s delay, so renaming SetPoaition silently breaks this call.
		// The delay also lets Start finish and set Instance first.
		Invoke("SetPoaition",0.1f);

	}
	
	void AllianceChatUpdate(PBChatRecord messages)
	{
		foreach (PBChatMessage allianceInfo in Game.ChatMgr.AllianceChatList)
		{
			AllianceMessage1.text = AllianceMessage2.text;
			SetAllianceMessage(allianceInfo);
		}
	}
	
	void KingdomChatUpdate(PBChatRecord info)
	{
		GetKingdomChat();
	}
	
	void GetKingdomChat()
	{
		// Same two-line shift as the alliance list: only the last two kingdom messages remain
		// visible.
		foreach (PBChatMessage info in Game.ChatMgr.KingdomChatList)
		{
			KingdomMessage1.text = KingdomMessage2.text;
			// Messages from players without an alliance tag leave out the "(tag)" part.
			if (info.aliance_tag == string.Empty)
			{
				KingdomMessage2.text = "[FFD6AE][" + ExlDataMgr.GetText(1844) + "][9BFF7C]" + info.role_name + ":" + "[-] [CEE9FF]" + GetContent(info);
			}
			else
			{
				KingdomMessage2.text = "[FFD6AE][" + ExlDataMgr.GetText(1844) + "](" + info.aliance_tag + ")[-][9BFF7C]" + info.role_name + ":" + "[-] [CEE9FF]" + GetContent(info);
			}
		}

		// Only the newest line is run through the emotion transform here.
		Game.ExpressionMgr.TransformWithEmotion(KingdomMessage2,false);
	}

	void chatChangeLanguage()
	{
		GetKingdomChat();
		foreach (PBChatMessage allianceInfo in Game.ChatMgr.AllianceChatList)
		{
			AllianceMessage1.text = AllianceMessage2.text;
			SetAllianceMessage(allianceInfo);
		}
	}
	
	void ChatUpdate(PBChatMessage info)
	{
		// type 1 is kingdom, 2 is alliance, 4 is a contact or chat-room message counted in the
		// unread badge.
		if (info.type == 1)
		{
			// The old newest line moves up, so its remaining flash time moves with it before the
			// new line restarts at 3 s.
			ShanTime3 = ShanTime1;
			ShanTime1 = 3f;
			KingdomMessage1.text = KingdomMessage2.text;
			if (info.aliance_tag == string.Empty)
			{
				KingdomMessage2.text = "[FFD6AE][" + ExlDataMgr.GetText(1844) + "][9BFF7C]" + info.role_name + ": " + "[CEE9FF]" + GetContent(info);
			}
			else
			{
				KingdomMessage2.text = "[FFD6AE][" + ExlDataMgr.GetText(1844) + "](" + info.aliance_tag + ") " + "[9BFF7C]" + info.role_name + ": " + "[CEE9FF]" + GetContent(info);
			}
			
			Game.ExpressionMgr.TransformWithEmotion(KingdomMessage2, false);
		}
		else if (info.type == 2)
		{
			// Messages filtered out here change neither the lines nor the flash.
			if (Chating.IfShowMessage(info) == false)
			{
				return;
			}
			ShanTime4 = ShanTime2;
			ShanTime2 = 3f;
			AllianceMessage1.text = AllianceMessage2.text;
			SetAllianceMessage(info);
		}
		else if(info.type == 4)
		{
			MessageNum.text =(Game.ChatMgr.ContactChatCount+Game.FriendMgr.BeiyaoqingList.Count+Game.ChatMgr.ChatRoomChatCount).ToString();
			ShowMessageAnimation();
		}
	}

    void SetAllianceMessage(PBChatMessage info)
    {
		// Filtered messages leave AllianceMessage2 unchanged. A caller that has already shifted
		// line 2 into line 1 then shows the same text twice.
		if (Chating.IfShowMessage(info) == false)
		{
			return;
		}
		
		if (info.aliance_tag == string.Empty)
		{
			// In audit service mode the system sender is shown as a fixed label instead of the raw
			// "[SYSTEM]" role name.
			if (Singleton<Game>.Instance.IfInAuditService() && info.role_name == "[SYSTEM]")
			{
				AllianceMessage2.text = "[FFD6AE][" + ExlDataMgr.GetText(1013) + "][9BFF7C]系统: " +
				                        "[CEE9FF]" + GetContent(info);
			}
			else
			{
				AllianceMessage2.text = "[FFD6AE][" + ExlDataMgr.GetText(1013) + "][9BFF7C]" + info.role_name + ": " +
				                        "[CEE9FF]" + GetContent(info);
			}
                
		}
		else
		{
			if (Singleton<Game>.Instance.IfInAuditService() && info.role_name == "[SYSTEM]")
			{
				AllianceMessage2.text = "[FFD6AE][" + ExlDataMgr.GetText(1013) + "](" + info.aliance_tag + ") " +
				                        "[9BFF7C]系统: " + "[CEE9FF]" + GetContent(info);
			}
			else
			{
				AllianceMessage2.text = "[FFD6AE][" + ExlDataMgr.GetText(1013) + "](" + info.aliance_tag + ") " +
				                        "[9BFF7C]" + info.role_name + ": " + "[CEE9FF]" + GetContent(info);
			}
		}
	
		Game.ExpressionMgr.TransformWithEmotion(AllianceMessage2, false);
        
	}

	string GetContent(PBChatMessage msm)
	{
		// display_type 0 is plain text. Any other type is formatted by Chating.getContent.
		if (msm.display_type == 0)
		{
			return msm.content;
		}

		return Chating.getContent(msm);

	}

	//人物上线

	void Online(long id)
	{
    	// Applies the online change only to the friend whose id matches. An id not in FriendList
    	// leaves the count unchanged.
    	foreach (S2CFriendInfo info in Game.FriendMgr.FriendList)
		{
			if (info.role_id == id)
			{
				if (info.online == true)
					online++;
				else
					online--;
				
				if (online >= 1)
				{
					// The count shown is one less than the online entries counted. With 3 online,
					// "2" is shown and the contact animation runs. With 1 online, "0" is shown
					// with the static icon.
					OnLineNum.text = (online - 1).ToString();
					if (online - 1 > 0)
					{
						ContactAnimation.SetActive(true);
						ContactIcon.SetActive(false);
						
					}
					else
					{
						ContactAnimation.SetActive(false);
						ContactIcon.SetActive(true);
					}
					
				}
				else
				{
					OnLineNum.text = "0";
				}
			}
		}
	}

	void ShowOnline()
	{
		GameDebug.Log("Game.FriendMgr : " + Game.FriendMgr);
		// The friend manager or its list may not exist yet during start-up. The count then keeps
		// its previous value.
		if (Game.FriendMgr == null || Game.FriendMgr.FriendList == null)
		{
			return;
		}
		// Recounted from scratch here. Online and FriendUpdate only adjust this total by one.
		online = 0;
		foreach (S2CFriendInfo info in Game.FriendMgr.FriendList)
		{
			if (info.online == true)
				online++;
		}
		if (online >= 1)
		{
			OnLineNum.text = (online - 1).ToString();
			
			if (online - 1 > 0)
			{
				ContactAnimation.SetActive(true);
				ContactIcon.SetActive(false);
				
			}
			else
			{
				ContactAnimation.SetActive(false);
				ContactIcon.SetActive(true);
			}
			
		}
		else
		{
			OnLineNum.text = "0";
		}
		
	}

	void ShowAccept()
	{
		// The unread badge is contact chats + pending friend requests + chat-room messages.
		MessageNum.text =(Game.ChatMgr.ContactChatCount+Game.FriendMgr.BeiyaoqingList.Count+Game.ChatMgr.ChatRoomChatCount).ToString();
		ShowMessageAnimation();
	}


	void ShowMessageNum(int num)
	{
		// num replaces the contact-chat count in the badge sum.
		MessageNum.text =(num+Game.FriendMgr.BeiyaoqingList.Count+Game.ChatMgr.ChatRoomChatCount).ToString();
		ShowMessageAnimation();
	}
	void ShowRoomMessageNum(int num)
	{
		// num replaces the chat-room count in the badge sum.
		MessageNum.text =(num+Game.FriendMgr.BeiyaoqingList.Count+Game.ChatMgr.ContactChatCount).ToString();
		ShowMessageAnimation();
	}

	void DeleteFriend(long id)
	{
    	ShowOnline();
		MessageNum.text = (Game.ChatMgr.ContactChatCount+Game.FriendMgr.BeiyaoqingList.Count+Game.ChatMgr.ChatRoomChatCount).ToString();
		ShowMessageAnimation();
	}



	void ShowMessageAnimation()
	{
		// Reads back the number just written. Callers must write a plain integer into MessageNum
		// right before calling.
		int messageCount = int.Parse(MessageNum.text);
		if(messageCount >= 1)
		{
			Messageicon.SetActive(false);
			MessageAnimation.SetActive(true);
		}
		else
		{
			Messageicon.SetActive(true);
			MessageAnimation.SetActive(false);
		}
		// Values of 100 and up are shown as "99+", after the icon choice has been made from the
		// real number.
		if(messageCount>=100)
		{
			MessageNum.text = "99+";
		}
	}

	void FriendUpdate(S2CFriendInfo info)
	{
		// Only an update to online raises the count. Going offline is not subtracted here.
		if (info.online == true)
			online++;
		if (online >= 1)
		{
			OnLineNum.text = (online - 1).ToString();
			if (online - 1 > 0)
			{
				ContactAnimation.SetActive(true);
				ContactIcon.SetActive(false);
				
			}
			else
			{
				ContactAnimation.SetActive(false);
				ContactIcon.SetActive(true);
			}
			
		}
		else
		{
			OnLineNum.text ="0";
		}
    
	}

	//根据是否已经加入联盟情况初始化聊天：

	void InitBtns()
	{
		AllianceFlag.gameObject.SetActive(false);
		KingdomFlag.gameObject.SetActive(true);

		// curBtnState 1 means the alliance panel is active, 0 the kingdom panel. The label names
		// that panel.
		if (Game.AlliancesMgr.AllianceState)
		{
			curBtnState = 1;
			BtnLabel.text = ExlDataMgr.GetText(1845);
		}
		else
		{
            curBtnState = 0;
            BtnLabel.text = ExlDataMgr.GetText(1844);
            
		}
		
	}

	void AllianceJoinOrCreatSucc()
	{
		InitBtns();
	}

	void AllianceDisMiss()
	{
		InitBtns();
		SetPoaition();
	}

	public void ClickAllianceOrWorldBtn()
	{
		// While a teleport view is open, the click only closes it and does nothing else.
		if (Worldteleport.Instance != null)
		{
			GameObject.Destroy(Worldteleport.Instance.gameObject);
			return;
		}
		if (curBtnState == 1)
		{
			curBtnState = 0;
            KingdomPanel.SetActive(true);
            AlliancePanel.SetActive(false);
			BtnLabel.text = ExlDataMgr.GetText(1844);
        }
        else if (curBtnState == 0)
        {
			curBtnState = 1;
             KingdomPanel.SetActive(false);
            AlliancePanel.SetActive(true);
			BtnLabel.text = ExlDataMgr.GetText(1845);
        }
	}

	void ClickWorld()
	{
		WorldUIMain.Instance.CloseAllUIPanel();
		if (Worldteleport.Instance != null)
		{
			GameObject.Destroy(Worldteleport.Instance.gameObject);
			return;
		}
		ComponentBase chatRoomBase = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Chat/ChatRoom",0);
		
        if (chatRoomBase == null)
        {
            return;
        }
        ChatRoom chatRoom = (ChatRoom) chatRoomBase;
        chatRoom.ClickKingdom();

	}

	void ClickAlliance()
	{
		WorldUIMain.Instance.CloseAllUIPanel();
		if (Worldteleport.Instance != null)
		{
			GameObject.Destroy(Worldteleport.Instance.gameObject);
			return;
		}
		// JoinAlliance reflects the state at the last InitChatUI. The live AllianceState is still
		// checked before acting.
		if (JoinAlliance == true)
		{
			ComponentBase chatRoomBase = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Chat/ChatRoom",0);
			
			if (chatRoomBase == null)
			{
				return;
			}
			ChatRoom chatRoom = (ChatRoom) chatRoomBase;
			
			if (Game.AlliancesMgr.AllianceState)
			{
				chatRoom.ClickAlliance();
			}
		}
		else
		{
			
			if (Game.AlliancesMgr.AllianceState == false)
			{
				AllianceMgr.OpenAllianceJoinTipsUI(false);
			}
		}
	}

    public void ClickChatroom()
    {
        WorldUIMain.Instance.CloseAllUIPanel();
        ComponentBase chatRoomBase = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Chat/ChatRoom",0);
        
		if (chatRoomBase == null)
        {
            return;
        }
        ChatRoom chatRoom = (ChatRoom) chatRoomBase;
		chatRoom.ClickChatRoom();
    }

	private CommonUITitleSmall uiTitle;
	public void ChangeChatTable(int index)
	{
		if (index == 0)
		{
            uiCenterOnChild.CenterOn (KingdomPanel.transform);
		}
		else if (index == 1)
		{
            uiCenterOnChild.CenterOn (AlliancePanel.transform);
		}
	}
	
	void AlliancemessageClear() 
	{
		InitChatUI();
	}
	
	public void ClickContact()
	{
		WorldUIMain.Instance.CloseAllUIPanel();
		// The player's own entry in the friend list gets its current total power before sorting,
		// so its position in the list is current.
		foreach (S2CFriendInfo a in Game.FriendMgr.FriendList)
		{
			if (a.role_id == Singleton<Game>.Instance.ClientRoleInfo.role_id)
			{
				a.power = (int) Singleton<Game>.Instance.GetTotalPower();
			}
		}
		Game.FriendMgr.FriendList.Sort(ScoutByPower);
		ComponentBase chatManageUI = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Chat/ChatManage", 0);
		if(chatManageUI == null)
		{
			return;
		}
		ChatManage chatManage = (ChatManage)chatManageUI;
		chatManage.InitChatManage(null);
		// The title is created once and reused on later opens.
		if (uiTitle == null)
        {
			GameObject obj = (GameObject)GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CommonUITitleSmall", false, true);
            uiTitle = NGUITools.AddChild(chatManage.gameObject, obj).GetComponent<CommonUITitleSmall>();
        }
        uiTitle.Init(ExlDataMgr.GetText(1834), 0, false);
		
	}

	public void setchatips(bool temp)
	{
	}


	/// <summary>
	/// Sorts by power, highest first. On equal power the player's own entry is placed ahead of the
	/// other. List.Sort is not stable, so other ties may change order.
	/// </summary>
	public static int ScoutByPower(S2CFriendInfo a, S2CFriendInfo b)
	{
		if (a.power < b.power)
		{
			return 1;
		}
		else if (a.power == b.power)
		{
			if (b.role_id == Singleton<Game>.Instance.ClientRoleInfo.role_id)
			{
				return 1;
			}
			else
				return 0;
		}
		else
		{
			return -1;
		}
	}
    
    public void SetChatFlag(int type)
    {
        if( type == 1 ) // 世界聊天模式
        {
            KingdomFlag.gameObject.SetActive(true);
            AllianceFlag.gameObject.SetActive(false);
        }
        else if( type == 2 ) // 联盟聊天模式
        {
            KingdomFlag.gameObject.SetActive(false);
            AllianceFlag.gameObject.SetActive(true);
        }
    }
	
	/// <summary>
	/// Snaps the list to the kingdom (1) or alliance (2) position and sets the matching flag. Other
	/// values only pass through to SetChatFlag, which ignores them.
	/// </summary>
	public void SetChatPositionUI(int index)
	{
        if( index == 1 )
        {
            ListParent.transform.parent.localPosition = kingdomPosition;
        }
        else if( index == 2 )
        {
            ListParent.transform.parent.localPosition = AlliancePosition;
        }
		SetChatFlag(index);
	}
	
}
