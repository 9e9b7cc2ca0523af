/*
 * Drives the panel for joining or creating an alliance, in one of two list modes chosen by
 * AllianceMgr.IsOpenNewJoin(). The old mode fills a UITable under JoinListParents with pooled
 * AllianceJoinList rows built from Game.AlliancesMgr.AllianceList. The new mode adds each received
 * page to _listDatas and draws it through a UIWrapContent, asking for the next page as rows scroll
 * into view. Server replies arrive through Game events that are subscribed in OnEnable and removed
 * in OnDisable, which also resets the paging state. Invitations and sent applications are drawn in
 * a second pool of rows under InviteParents. Creating an alliance checks gold, an optional
 * confirmation, the name and tag, and then an UpdateForbid window before the create request is
 * sent.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;

using UnityEngine;

using net_pb;

public class AllianceJoinUI : ComponentBase
{
	/// <summary>
	/// Set in Awake, so it points at the most recently awakened panel.
	/// </summary>
	public static AllianceJoinUI Instance;
	/// <summary>
	/// Search text shorter than this shows a message and sends nothing.
	/// </summary>
	private static readonly int MinInputNum = 3;
	public GameObject JoinListParents;
	public GameObject InviteParents;
	public UIInput ChooseName;
	public UIInput AllianceTag;
	public UIInput InputAllianceName;		//取消按钮切换至搜索按钮
	public UITexture AIcon;
	public GameObject HongDianSpr;
	public UILabel CountLab;
	public UILabel TipLab;
	public UILabel NoAlliacneTiplab;
	public UILabel BrowseSymbolBtnLabel;
    public UILabel CreateAliianceBtnLabel;
    public UIRadioButton CreateBtn;
	public UILabel CreateBtnLab;
	public UIRadioButton JoinBtn;
	public UILabel JoinBtnLab;
	public GameObject InvitesBtn;
	public UILabel InvitesBtnLab;
	public UILabel CreateGoldLab;

	/// <summary>
	/// Rows shown in the old mode; they are rebuilt in ShowNormalListData, and AllianceApplySuccess
	/// searches them to disable a join button.
	/// </summary>
	public List<AllianceJoinList> AllicesList = new List<AllianceJoinList>();
	/// <summary>
	/// Pool of rows under JoinListParents; inactive rows are reused and none is destroyed here.
	/// </summary>
	private List<AllianceJoinList> totalJoinList = new List<AllianceJoinList>();		//总模版

	#region new UI
	
	//Left filter panel
	public GameObject ObjTopFillterParent;
	public GameObject ObjTopFillter;
	public UIRadioButton BtnPower;
	public UIRadioButton BtnActive;
	public UIRadioButton BtnLevel;
	public UIRadioButton BtnFillterFull;
	public UIRadioButton BtnFillterLanguage;
	public UIButton QuickJoinButton;
	
	public UIWrapContent AllianceJoinListWrap;
	#endregion

	/// <summary>
	/// Chooses how AllianceGetMyApply handles its reply: false only stores the list (used by search
	/// to mark applied alliances), true draws it in the invite panel.
	/// </summary>
	private bool ShowApply = true;
	private List<net_pb.PBAlliance> AllicesApplyList = new List<net_pb.PBAlliance>();
	/// <summary>
	/// Static list used to disable Join buttons for alliances already applied to; ClearDatas
	/// empties it.
	/// </summary>
	public static List<net_pb.PBAlliance> AllicesApplyLists = new List<net_pb.PBAlliance>();
	/// <summary>
	/// Separate pool for invite-panel rows, so those rows never mix with the join list.
	/// </summary>
	private List<AllianceJoinList> totalList = new List<AllianceJoinList>();		//二级弹窗模版
	private UIWrapContentHelper _wrapHelper;

	/// <summary>
	/// Current tab: 1 create, 2 join, 3 received invites, 4 sent applications;
	/// AllianceNoMySendCount reloads the open list for 3 and 4.
	/// </summary>
	private int state;
	private GameObject AllianceListPrefab;
	private bool AtJoinPage;
	private string sIconName = "AllianceSymbol0";
	/// <summary>
	/// Copied from role data slot 101 in Awake and again on every OnEnable; AllianceJoinOrCreatSucc
	/// compares it with 1.
	/// </summary>
	private int JoinState;
	/// <summary>
	/// Incremented once per row in ShowNormalListData and not reset in this class.
	/// </summary>
	private int index;
	/// <summary>
	/// Parsed with int.Parse from config entry 5, so a non-numeric value throws in Awake.
	/// </summary>
	private int GoldCost;

	//top filler defines	
	private List<net_pb.PBAlliance> _listDatas = new List<net_pb.PBAlliance>();
	/// <summary>
	/// Rows per page, from config entry 233; set only in the new mode and used as the divisor in
	/// UpdateItem.
	/// </summary>
	private int _showPageCount;
	/// <summary>
	/// Page numbers already requested; SendMessageForIndex ignores these, which prevents duplicate
	/// requests while scrolling.
	/// </summary>
	private List<int> _sendMsgIds = new List<int>();
	/// <summary>
	/// Starts at -1 and becomes 0 after ClearDatas; ShowNormalListDataNew fully rebuilds the wrap
	/// only when it is 0.
	/// </summary>
	private int _curPageNum = -1;
	/// <summary>
	/// Set by a name search so that UpdateItem stops requesting further pages.
	/// </summary>
	private bool _isSearchSendMsg;
	#region Loading
	void Awake()
	{
		Instance = this;
		JoinState = (int)Singleton<Game>.Instance.RoleData[101];
		if(null != CreateGoldLab)
		{
			CreateGoldLab.text = ExlField_GameConfig.GetArg3(5);
		}
		GoldCost = int.Parse (ExlField_GameConfig.GetArg3(5));
		// Shows the wrap list and filters, or the old table, to match the active mode.
		RefreshShowNewMenu();
	}
	#endregion
	void Start()
	{
		Singleton<Game>.Instance.AllianceApplySuccess += AllianceApplySuccess;
	}
    void OnEnable()
    {
		// Read again here because the panel can be reopened after the role's state has changed.
		JoinState = (int)Singleton<Game>.Instance.RoleData[101];
		Singleton<Game>.Instance.AllicesList += GetS2CAllicesList;
		Singleton<Game>.Instance.AllianceGetMyApplyResp += AllianceGetMyApply;
		Singleton<Game>.Instance.AllianceGetInvitedMyApplyResp += AllianceGetInvitedMyApply;
		Singleton<Game>.Instance.AllianceNoInPlayerOpt += AllianceNoInPlayerOpt;
		Singleton<Game>.Instance.AllianceMyInviteSendCount += AllianceNoMySendCount;
		Singleton<Game>.Instance.AllianceJoinOrCreate += AllianceJoinOrCreatSucc;    
	}

	void OnDisable()
	{
		// Resets paging, so the next open starts again from page 0.
		ClearDatas();
		Singleton<Game>.Instance.AllicesList -= GetS2CAllicesList;
		Singleton<Game>.Instance.AllianceGetMyApplyResp -= AllianceGetMyApply;
		Singleton<Game>.Instance.AllianceGetInvitedMyApplyResp -= AllianceGetInvitedMyApply;
		Singleton<Game>.Instance.AllianceNoInPlayerOpt -= AllianceNoInPlayerOpt; 
		Singleton<Game>.Instance.AllianceMyInviteSendCount -= AllianceNoMySendCount; 
		Singleton<Game>.Instance.AllianceJoinOrCreate -= AllianceJoinOrCreatSucc;  
	}

	void OnDestroy()
	{
		Singleton<Game>.Instance.AllianceApplySuccess -= AllianceApplySuccess;
	}

	/// <summary>
	/// On the join tab, delegates to ClickCancelBtn with the search box already emptied, which
	/// reloads the full list. Otherwise the new mode resets the filters to power sort, full filter
	/// on and language off, and requests page 0.
	/// </summary>
	public void Initial()
	{			
		ResetSearch();
		LittleLoading.Open(10);
		if (AtJoinPage)
		{
			ClickCancelBtn();
		}
		else
		{
			if (AllianceMgr.IsOpenNewJoin())
			{
				BtnPower.Set(true);
				BtnFillterFull.Set(true);
				BtnFillterLanguage.Set(false);
				ClearDatas();
				
				SendMessageForIndex(0);
			}
			else
			{
				GameSendMsg.C2SAllianceList();
			}
		}
	}

	/// <summary>
	/// Applies the given filter states and reloads from page 0.
	/// </summary>
	public void RefreshJoinList(bool selectFull, bool selectLangue)
	{
		BtnFillterFull.Set(selectFull);
		BtnFillterLanguage.Set(selectLangue);
		
		ClearDatas();
		SendMessageForIndex(0);
	}

	/// <summary>
	/// Also hides the old-mode rows.
	/// </summary>
	private void ResetSearch()
	{
		if (InputAllianceName.value != string.Empty)
		{
			InputAllianceName.value = string.Empty;
		}
		ClearTransform();
	}

	void AllianceJoinOrCreatSucc()
	{
		LittleLoading.Close();
		if (JoinState == 1)
		{
			WorldUIMain.Instance.OpenMainFuncUIPanelBase("Prefabs/Alliance/AllianceMainUI");
		}
		else
		{
			WorldUIMain.Instance.CloseAllUIPanel();
			BackPanel.Close();
		}
	}

	/// <summary>
	/// One button both searches and reloads. Empty input reloads the full list. Input such as "ab"
	/// (length 2 &lt; 3) shows a message. Otherwise the search goes ahead if either config regex
	/// matches. It first requests my applications with ShowApply false, so the reply only marks
	/// already-applied alliances, then sends the name search.
	/// </summary>
	private void  ClickCancelBtn()
	{
		if (InputAllianceName.value == string.Empty)			//搜索至请求列表
		{
			LittleLoading.Open(10);

			if (AllianceMgr.IsOpenNewJoin())
			{
				ClearDatas();
				SendMessageForIndex(0);
			}
			else
			{
				GameSendMsg.C2SAllianceList();
			}
		}
		else
		{
			if (InputAllianceName.value.Length < MinInputNum)
			{
				MessageCase messsageCase = new MessageCase();
				messsageCase.ShowSingleBtn(ExlDataMgr.GetText(1143), null);       //联盟名字必须大于3个字符
				return;
			}
			
			Regex reg = new  Regex(ExlField_GameConfig.GetArg1(7));
			Regex reg1 = new Regex(ExlField_GameConfig.GetArg1(8));
			bool bl = reg.IsMatch(InputAllianceName.value.ToString());
			bool bl2 = reg1.IsMatch(InputAllianceName.value.ToString());
			if (bl || bl2)
			{
				LittleLoading.Open(10);
				ClearDatas();
				_isSearchSendMsg = true;
				GameSendMsg.AllianceGetMyApplyList();
				GameSendMsg.C2SAllianceCancel(InputAllianceName.value);
				ShowApply = false;
			}
			else
			{
				Singleton<MessageTotalMgr>.Instance.PushMessage(-120000, false);
			}
		}
	}

	/// <summary>
	/// Shows the red dot only when the player has no alliance and the count is above 0; for example
	/// 150 displays "99+" and 42 displays "42". When the received-invites (3) or sent-applications
	/// (4) tab is open, it also reloads that list.
	/// </summary>
	void AllianceNoMySendCount()		//点击邀请按钮的回调函数
	{
		LittleLoading.Close();
		if (!Game.AlliancesMgr.AllianceState)
		{
			if (Game.AlliancesMgr.MySentInviteCount > 0)
			{
				HongDianSpr.gameObject.SetActive(true);
				if (state == 3)
				{
					LittleLoading.Open(10);
					GameSendMsg.AllianceGetInvitedMyApplyList();
				}
				else if (state == 4)
				{
					LittleLoading.Open(10);
					GameSendMsg.AllianceGetMyApplyList();
					ShowApply = true;
				}
				if (Game.AlliancesMgr.MySentInviteCount > 99) //临时解决
				{
					CountLab.text = "99+";
				}
				else
				{
					CountLab.text = Game.AlliancesMgr.MySentInviteCount.ToString();
				}
			}
			else
			{
				HongDianSpr.gameObject.SetActive(false);
			}
		}
		else
		{
			HongDianSpr.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// In the new mode only active children of the wrap are checked, so only rows currently on
	/// screen are updated; a match disables the button and changes its label. The old mode searches
	/// AllicesList.
	/// </summary>
	void AllianceApplySuccess(long allianceId)
	{
		LittleLoading.Close();
		if (AllianceMgr.IsOpenNewJoin())
		{
			for (int i = 0; i < AllianceJoinListWrap.transform.childCount; i++)
			{
				AllianceJoinList list = AllianceJoinListWrap.transform.GetChild(i).GetComponent<AllianceJoinList>();
				if(null != list && list.gameObject.activeSelf && list.Id == allianceId)
				{
					list.JoinBtn.isEnabled = false;
					AllianceBossHelper.SetLableText(list.JoinBtnLab, ExlDataMgr.GetText(2001408));
					Singleton<MessageTotalMgr>.Instance.PushMessage(45, false, list.AllianceName);
					break;
				}
			}
		}
		else
		{
			foreach (AllianceJoinList list in AllicesList)
			{
				if (list.Id == allianceId)
				{
					list.JoinBtn.isEnabled = false;
					Singleton<MessageTotalMgr>.Instance.PushMessage(45, false, list.AllianceName);
					break;
				}
			}
		}
	}

	/// <summary>
	/// Hides rows instead of destroying them so GetFreeAllianceJoinList can reuse them.
	/// </summary>
	private void ClearTransform()
	{
		if (JoinListParents.transform.childCount > 0)
		{
			for (int i = 0; i < JoinListParents.transform.childCount; i++)
			{
				JoinListParents.transform.GetChild(i).gameObject.SetActive(false);
			}
		}
	}

	void GetS2CAllicesList()
	{
		if (AllianceMgr.IsOpenNewJoin())
		{
			ShowNormalListDataNew();
		}
		else
		{
			ShowNormalListData();
		}
	}

	/// <summary>
	/// Switches to the join tab and hides every row. It shows the empty tip if the manager's list
	/// is empty, and otherwise disables the join button for any alliance found in
	/// AllicesApplyLists.
	/// </summary>
	void ShowNormalListData()
	{
		ClearTransform();
		LittleLoading.Close();
		AllicesList.Clear();
		ClickJoinBtn();
		NoAlliacneTiplab.gameObject.SetActive(false);
		if (Game.AlliancesMgr.AllianceList.Count <= 0)
		{
			NoAlliacneTiplab.gameObject.SetActive(true);
			return;
		}
		foreach (net_pb.PBAlliance allice in Game.AlliancesMgr.AllianceList)
		{
			AllianceJoinList currAllice = GetFreeAllianceJoinList ();
			currAllice.JoinBtn.isEnabled = true;
			foreach (net_pb.PBAlliance myApply in AllicesApplyLists)
			{
				if (allice.id == myApply.id)
				{
					currAllice.JoinBtn.isEnabled = false;
					break;
				}
			}
			AllicesList.Add(currAllice);
			currAllice.InitAllianceRecommend(allice, 0, index);
			index++;
		}
		// Deferred reposition, so the table and scroll view lay out the rows activated above.
		JoinListParents.GetComponent<UITable>().RepositionLate();
		JoinListParents.transform.parent.GetComponent<UIScrollView>().RepositionLate();
	}

	/// <summary>
	/// Returns the first inactive pooled row, reactivated; if none exists, it instantiates the
	/// prefab under JoinListParents and adds it to the pool. Null entries are skipped, which covers
	/// destroyed Unity objects.
	/// </summary>
	AllianceJoinList GetFreeAllianceJoinList()
	{
		if (AllianceListPrefab == null)
		{
            AllianceListPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Alliance/AllianceJoinList");
		}
		foreach (AllianceJoinList list in totalJoinList)
		{
			if (list != null && !list.gameObject.activeSelf)
			{
				list.gameObject.SetActive(true);
				return list;
			}
		}
		GameObject gameObject = NGUITools.AddChild(JoinListParents, AllianceListPrefab);
		AllianceJoinList addObjAllicesJoin = gameObject.GetComponent<AllianceJoinList>();
		totalJoinList.Add(addObjAllicesJoin);
		return addObjAllicesJoin;
	}

	/// <summary>
	/// Finds the entry whose id equals be_opt_role_id, removes it and redraws the invite panel;
	/// opt_type 1 draws rows as type 1 and any other value as type 2.
	/// </summary>
	void AllianceNoInPlayerOpt(net_pb.S2CAllianceOperate NoOpt)			//当我接受或者拒绝某个请求的时候
	{
		LittleLoading.Close();
		foreach (net_pb.PBAlliance alliance in AllicesApplyList)
		{
			if (alliance.id == NoOpt.be_opt_role_id)
			{
				AllicesApplyList.Remove(alliance);
				ClearInvitesList();
				if (NoOpt.opt_type == 1)
				{
					CreatAllianceInvitesApply(1);
				}
				else
				{
					CreatAllianceInvitesApply(2);
				}
				// Required right after Remove, because continuing a foreach over a modified List
				// throws.
				break;
			}
		}
	}

	/// <summary>
	/// With ShowApply false, both fields end up referring to the received list object, so clearing
	/// one (as ClearDatas does with AllicesApplyLists) also empties the other. The lists they held
	/// before are cleared first.
	/// </summary>
	void AllianceGetMyApply(List<net_pb.PBAlliance> AllianceMyApplyList)
	{
		if (!ShowApply)
		{
			if (AllicesApplyList.Count != 0)
			{
				AllicesApplyList.Clear();
			}
			if (AllicesApplyLists.Count != 0)
			{
				AllicesApplyLists.Clear();
			}
			AllicesApplyLists = AllianceMyApplyList;
			AllicesApplyList = AllianceMyApplyList;
		}
		else
		{
			LittleLoading.Close();
			TipLab.gameObject.SetActive(false);
			if (AllianceMyApplyList.Count == 0)
			{
				TipLab.gameObject.SetActive(true);
				TipLab.text = ExlDataMgr.GetText(46);
			}
			if (AllicesApplyList.Count != 0)
			{
				AllicesApplyList.Clear();
			}
			AllicesApplyList = AllianceMyApplyList;
			ClearInvitesList();
			CreatAllianceInvitesApply(1);
		}
	}

	/// <summary>
	/// Replaces the panel's list with received invitations and draws them as type 2 rows.
	/// </summary>
	void AllianceGetInvitedMyApply(List<net_pb.PBAlliance> AllianceInvitedMyApplyList)
	{
		LittleLoading.Close();
		TipLab.gameObject.SetActive(false);
		if (AllianceInvitedMyApplyList.Count == 0)
		{
			TipLab.gameObject.SetActive(true);
			TipLab.text = ExlDataMgr.GetText(47);
		}
		if (AllicesApplyList.Count != 0)
		{
			AllicesApplyList.Clear();
		}
		AllicesApplyList = AllianceInvitedMyApplyList;
		ClearInvitesList();
		CreatAllianceInvitesApply(2);
	}

	void CreatAllianceInvitesApply(int Type)
	{
		int i = 0;
		foreach (net_pb.PBAlliance apply in AllicesApplyList)
		{
			AllianceJoinList currAllice = GetFreeJoinList();
			currAllice.InitAllianceRecommend(apply, Type, 0);
			i++;
		}
		InviteParents.GetComponent<UITable>().Reposition();
	}

	/// <summary>
	/// Uses AllianceListPrefab, loading it here if the join list has not loaded it yet.
	/// </summary>
	AllianceJoinList GetFreeJoinList()
	{
		if (AllianceListPrefab == null)
		{
			AllianceListPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Alliance/AllianceJoinList");
		}
		// Pool lookup over totalList, the same way GetFreeAllianceJoinList uses totalJoinList.
		foreach (AllianceJoinList list in totalList)
		{
			if (list != null && !list.gameObject.activeSelf)
			{
				list.gameObject.SetActive(true);
				return list;
			}
		}
		GameObject gameObject = NGUITools.AddChild(InviteParents, AllianceListPrefab);
		AllianceJoinList addObjAllicesJoin = gameObject.GetComponent<AllianceJoinList>();
		totalList.Add(addObjAllicesJoin);
		return addObjAllicesJoin;
	}

	void ClearInvitesList()
	{
		if (InviteParents.transform.childCount > 0)
		{
			for (int i = 0; i < InviteParents.transform.childCount; i++)
			{
				InviteParents.transform.GetChild(i).gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Marks the join tab as current (state 2), which Initial checks through AtJoinPage.
	/// </summary>
	private void ClickJoinBtn()		
	{
		JoinBtn.Set(true);
		CreateBtn.Set(false);
		AtJoinPage = true;
		state = 2;
		Singleton<Game>.Instance.ChangeRadioButton(0, JoinBtn.gameObject, 120);
		Singleton<Game>.Instance.ChangeRadioButton(1, CreateBtn.gameObject, 120);
	}

	/// <summary>
	/// Allowed only if the building type from config entry 5 has reached the level from the same
	/// entry. Otherwise the panel stays on the join tab and pushes a message carrying that type and
	/// level.
	/// </summary>
	public void ClickCreateBtn()
	{
		int buildingType = int.Parse(ExlField_GameConfig.GetArg1(5));
		int buildingLevel = int.Parse(ExlField_GameConfig.GetArg2(5));
		if (Game.CityMgr.BuildLevel((BuildingType)buildingType) >= buildingLevel)
		{
			JoinBtn.GetComponent<UIRadioButton>().Set(false);
			CreateBtn.GetComponent<UIRadioButton>().Set(true);
			AtJoinPage = false;
			state = 1;
			Singleton<Game>.Instance.ChangeRadioButton(0, CreateBtn.gameObject, 120);
			Singleton<Game>.Instance.ChangeRadioButton(1, JoinBtn.gameObject, 120);
		}
		else
		{
			JoinBtn.GetComponent<UIRadioButton>().Set(true);
			CreateBtn.GetComponent<UIRadioButton>().Set(false);
			string buildName = ExlField_Building.GetBuildingName(1);      //军事基地
			Singleton<MessageTotalMgr>.Instance.PushMessage(-11008, false, buildingType, buildingLevel);
		}
	}

	private void ClickInvitesBtn()	
	{
		AtJoinPage = false;
		state = 3;
		Singleton<Game>.Instance.ChangeRaidoBtnState(1, JoinBtn.gameObject, JoinBtnLab);
		Singleton<Game>.Instance.ChangeRaidoBtnState(1, CreateBtn.gameObject, CreateBtnLab);
		LittleLoading.Open(10);
		GameSendMsg.AllianceGetInvitedMyApplyList();
	}

	/// <summary>
	/// ShowApply true makes the reply draw in the invite panel instead of only being stored.
	/// </summary>
	void SelectSentBtn()
	{
		state = 4;
		LittleLoading.Open(10);
		GameSendMsg.AllianceGetMyApplyList();
		ShowApply = true;

	}

	void SelectInvitesBtn()
	{
			state = 3;
			LittleLoading.Open(10);
			GameSendMsg.AllianceGetInvitedMyApplyList();
	}

	private void AcceptIcon(string iconName)
	{
		// The stored name is the icon sent by GetInputValue with the create request; it starts as
		// AllianceSymbol0.
		sIconName = iconName;
		string path = string.Format("Textures/AllianceIcon/{0}", sIconName);
		AIcon.mainTexture = GameAssetCache.LoadTexture(path, true, true, true, true, true);
		WorldUIMain.Instance.CloseWindowsBase(null);
	}

	/// <summary>
	/// Gold is checked first. If role data slot 209 is nonzero, a confirmation showing the cost
	/// comes before ClickCreateBtn2; otherwise ClickCreateBtn2 runs directly.
	/// </summary>
	private void ClickCreateAlliance()		    //点击创建按钮
	{
		//消耗钻石数
		if (GoldCost > Singleton<Game>.Instance.ClientRoleInfo.gold)
		{
			Singleton<MessageTotalMgr>.Instance.PushMessage(-10100, false);
			return;
		}
		if (Singleton<Game>.Instance.RoleData[209] != 0)
		{
			MessageCase message = new MessageCase();
			message.Show(string.Format(ExlDataMgr.GetText(222), GameCoinUtil.ToQianFenHaoString(GoldCost)), WorldUIMain.Instance.CenterCityUI, ClickCreateBtn2);
		}
		else
		{
			ClickCreateBtn2(null);
		}
	}

	/// <summary>
	/// An empty name or tag shows a message. Otherwise the UpdateForbid window checks both values
	/// and calls back GetInputValue.
	/// </summary>
	void ClickCreateBtn2(System.Object obj)		//并创建联盟
	{
		if (ChooseName.value == string.Empty || AllianceTag.value == string.Empty)
		{
			Singleton<MessageTotalMgr>.Instance.PushMessage(-127109, false);
			return;
		}
		LittleLoading.Open(3);
		ComponentBase window = WorldUIMain.Instance.OpenWindowsBase("Prefabs/UpdateForbid/UpdateForbid");
		if (window == null)
		{
			return;
		}
		((UpdateForbid)window).InitBool(ChooseName.value, AllianceTag.value, GetInputValue);
	}

	/// <summary>
	/// A BackBool of true shows a message and stops the create request.
	/// </summary>
	private void GetInputValue(UpdateForbid updateForbid)
	{
		updateForbid.CloseWindow();
		LittleLoading.Close();
		if (updateForbid.BackBool)
		{
			Singleton<MessageTotalMgr>.Instance.PushMessage(-127105, false);
			return;
		}
		GameSendMsg.C2SCreatAlliance(ChooseName.value, AllianceTag.value, sIconName);
	}

	private void ClickChooseSymbol()		//点击选择联盟图标
	{
		ComponentBase window = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Alliance/AllianceSelectIcon");
		((AllianceSelectIcon)window).InitAIcon(gameObject, 0);
	}
	#region new UI
	/// <summary>
	/// Returns the live list, so callers see later pages as they are appended.
	/// </summary>
	public System.Collections.Generic.List<net_pb.PBAlliance> ListDatas {
		get { return _listDatas; }
	}
	
	private void RefreshShowNewMenu()
	{
		if(AllianceMgr.IsOpenNewJoin())
		{
			_showPageCount = int.Parse(ExlField_GameConfig.GetArg2(233));
			
			AllianceBossHelper.SetActiveObject(JoinListParents.transform.parent, false);
			AllianceBossHelper.SetActiveObject(ObjTopFillter, true);
			AllianceBossHelper.SetActiveObject(QuickJoinButton, true);
		}
		else
		{
			AllianceBossHelper.SetActiveObject(JoinListParents.transform.parent, true);
			AllianceBossHelper.SetActiveObject(ObjTopFillter, false);
			AllianceBossHelper.SetActiveObject(QuickJoinButton, false);
		}
	}
	
	/// <summary>
	/// Each sort and filter handler restarts from page 0; SendMessageForIndex reads the radio
	/// states when it builds the request.
	/// </summary>
	public void OnClickBtnPower()
	{
		ClearDatas();
		SendMessageForIndex(0);
	}
	public void OnClickBtnActive()
	{
		ClearDatas();
		SendMessageForIndex(0);		
	}
	public void OnClickBtnLevel()
	{
		ClearDatas();
		SendMessageForIndex(0);
	}
	public void OnClickFilterFull()
	{
		ClearDatas();	
		SendMessageForIndex(0);
	}
	public void OnClickFilterLanguage()
	{
		ClearDatas();	
		SendMessageForIndex(0);
	}
	
	/// <summary>
	/// realIndex may be negative, and Abs maps it to a data index. Prefetch example with 20 rows
	/// per page: showing row 15 gives (15+5)/20 = 1, which requests page 1 before the list end is
	/// reached. Showing row 60 while only page 0 is requested gives 3, clamped to lastRow + 1 = 1,
	/// so pages are requested one at a time in order.
	/// </summary>
	private void UpdateItem(GameObject obj, int realIndex)
	{
		int absIndex = Mathf.Abs(realIndex);
		if(absIndex < _listDatas.Count)
		{
			AllianceJoinList joinList = obj.GetComponent<AllianceJoinList>();
			PBAlliance listData = _listDatas[absIndex];
			joinList.InitAllianceRecommend(listData, 0, absIndex);

			if (!_isSearchSendMsg)
			{
				int curPage = (absIndex + 5) / _showPageCount;
				int lastRow = _sendMsgIds.Count == 0 ? 0 : _sendMsgIds[_sendMsgIds.Count -1];
				if (curPage > lastRow)
				{
					curPage = lastRow + 1;
				}
				
				SendMessageForIndex(curPage);
			}

			//处理“已申请”按钮的状态
			if(AllicesApplyLists.Find( it => it.id == listData.id) != null )
			{
				joinList.JoinBtn.isEnabled = false;
				AllianceBossHelper.SetLableText(joinList.JoinBtnLab, ExlDataMgr.GetText(2001408));
			}
			else
			{
				joinList.JoinBtn.isEnabled = true;
			}	
		}
	}
	
	private void RefreshContent()
	{	
		// The helper is created only once, so the render handler is not subscribed twice.
		if(_wrapHelper == null)
		{
			_wrapHelper = UIWrapContentHelper.Create(AllianceJoinListWrap);
			_wrapHelper.OnRenderEvent += UpdateItem;
		}
		
		//动态化数据后需要active
		for (int i = 0; i < AllianceJoinListWrap.transform.childCount; i++)
		{
			AllianceJoinListWrap.transform.GetChild(i).gameObject.SetActive(true);	
		}
		
		_wrapHelper.ResetScroll();
		_wrapHelper.Refresh(_listDatas.Count, -1F, 1F, false, false);
		AllianceJoinListWrap.transform.parent.GetComponent<UIScrollView>().RepositionLate();			
	}
	
	/// <summary>
	/// Appends the received page. The first page, or the first reply before a helper exists,
	/// triggers a full rebuild with a scroll reset. Later pages only update the item count, so the
	/// scroll position is kept.
	/// </summary>
	void ShowNormalListDataNew()
	{
		LittleLoading.Close();
		_listDatas.AddRange(Game.AlliancesMgr.AllianceList);
		NoAlliacneTiplab.gameObject.SetActive(false);
		if (_listDatas.Count < 1)
		{
			AllianceBossHelper.SetActiveObject(AllianceJoinListWrap, false);
			NoAlliacneTiplab.gameObject.SetActive(true);

			return;
		}
		AllianceBossHelper.SetActiveObject(AllianceJoinListWrap, true);
		
		if (_curPageNum == 0 || _wrapHelper == null)
		{
			ClickJoinBtn();
			RefreshContent();
		}
		else
		{
			_wrapHelper.Refresh(_listDatas.Count, -1F, 1F, false, false);
		}
	}

	/// <summary>
	/// Negative or already-requested pages are ignored. Sort type is 1 when the activity button is
	/// active, 2 when the level button is active, and 0 otherwise.
	/// </summary>
	void SendMessageForIndex(int page)
	{
		if (_sendMsgIds.Contains(page) || page < 0)
			return;
		
		_curPageNum = page;
		_sendMsgIds.Add(page);
		
		//当只有一个选项是true时，才有排序效果
		int sortType = 0;
		if(BtnActive.GetIfActive())		sortType = 1;
		else if(BtnLevel.GetIfActive())	sortType = 2;
		
		GameSendMsg.C2SAllianceListNew(sortType, BtnFillterFull.GetIfActive(), BtnFillterLanguage.GetIfActive(), _curPageNum);
		LittleLoading.Open(3);	
	}
	/// <summary>
	/// Empties the manager's list together with the local pages, so ShowNormalListDataNew's
	/// AddRange starts from nothing.
	/// </summary>
	private void ClearDatas()
	{
		_curPageNum = 0;
		_isSearchSendMsg = false;
		Game.AlliancesMgr.ClearAllianceList();
		_sendMsgIds.Clear();
		_listDatas.Clear();
		AllicesApplyLists.Clear();
	}

	public void OnClickQuickJoinButton()
	{
		GameSendMsg.C2SAlliacneAutoJoinNew();
	}
	#endregion
}
