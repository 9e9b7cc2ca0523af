/*
 * Runs the dock building window, which has four tabs: formation list, alert and reinforcements,
 * repair of wounded ships, and building upgrade. Each tab method calls HideAll, turns on its own
 * panels and sets State to 1, 2, 3 or 4, and the event handlers check State so they rebuild only
 * the visible view. Init stores the building info and calls InitStart, which chooses the first
 * tab. OnEnable subscribes the handlers to game events and OnDisable removes them. The repair
 * selection lives in Game.HospitalMgr.TroopToHeal; the static haveOil, haveEnergy and haveAranium
 * balances are what remains after paying for it, and they cap heal counts and price any shortfall
 * in gold.
 */
using net_pb;
using System;
using System.Collections.Generic;
using UnityEngine;

public class DockUI : ComponentBase
{
	//=======================================================================


	public UILabel CurrNumLab;
	public UIScrollView RepairPanel;
	public UIScrollView AlertPanel;

	public GameObject RepairObj;
	public GameObject AlertObj;

	public GameObject UpPanel;
	public GameObject FormationParent;
	public GameObject AlertParent;
	public GameObject RepairParent;
	public GameObject FormationPic;
	public GameObject RepairPic;
	/// <summary>
	/// Tab buttons by index: 0 formation, 1 alert (hidden by SetAlertBtn(false)), 2 repair, 3
	/// upgrade. Every tab method sets their radio states and ChangeRadioButton looks by these
	/// indices.
	/// </summary>
	public GameObject[] Buttons;


	public UIButton RepairBtn;
	public UIButton ImmediatelyRepairBtn;
	public UIButton QueueAllBtn;
	public UIButton SeleteAllBtn;

	public UILabel RepairBtnLabel;
	public UILabel ImmediatelyRepairBtnLabel;
	public UILabel QueueAllBtnLabel;
	public UILabel SeleteAllBtnLabel;

	/// <summary>
	/// Pooled repair rows keyed by ship id. AddAllRepairs hides rows instead of destroying them and
	/// reuses them on the next rebuild.
	/// </summary>
	private Dictionary<int, DockRepairList> RepairDic = new Dictionary<int, DockRepairList>();
	public UILabel TimeSpend;
	public UILabel GoldSpend;
	public UILabel KeepLabel;
	public UISprite GoldBg;
	public UISlider KeepSlider;
	public GameObject KeepSliderFront;
	public UILabel FormationTip;
	public UILabel PrepareTip;

	//Formation
	private List<DockFormationlist> Dockformationlist = new List<DockFormationlist>();
	public GameObject FormationAll;
	public GameObject FormationBottom;
	public GameObject PrepareBottom;
	public GameObject RepairBottom;

	//Alert
	public DockFormationlist AlertFormation;
	/// <summary>
	/// Reinforcement rows keyed by 1-based position in Game.DockMgr.TroopsListList, not by march
	/// id; ReinforcesSuccess hides them all and reactivates as many as there are marches.
	/// </summary>
	private Dictionary<int, DockAlertprepare> SuppoetArmys = new Dictionary<int, DockAlertprepare>();
	public GameObject GoOutTip;


	/// <summary>
	/// Building info passed to Init; AddALlFormation and AddSomeFormation return early while it is
	/// null, and InitStart compares its level with the config range.
	/// </summary>
	private S2CBuildingInfo info;
	private GameObject FormationList;
	public GameObject NonRepairs;
	public GameObject NonRepairsbottom;

	public UILabel ResOil;
	public UILabel ResEnergy;
	public UILabel ResAranium;

	/// <summary>
	/// Working balances shared by the static helpers: ResetResouse loads the local stone, wood and
	/// silver amounts, and CutDownRes subtracts each selected ship's discounted cost. A negative
	/// value means the selection costs more than is held, and CheckHealNum turns that deficit into
	/// gold.
	/// </summary>
	public static long haveOil;
	public static long haveEnergy;
	public static long haveAranium;



	/// <summary>
	/// Total ship count in TroopToHeal, recomputed by CheckHealNum; zero greys out both repair
	/// buttons.
	/// </summary>
	private int RepairCount;
	public UILabel Tips;
	public GameObject WoundEffect;

	private GameObject RepairListPrefab;

	/// <summary>
	/// Healing-queue bottom bar, created on the first AddQueueTime as a child of this object and
	/// closed when another tab opens or the healing queue finishes.
	/// </summary>
	private QueueTimeBuildList QueueTimeBottom;



	/// <summary>
	/// While true the alert tab, the formation bottom bar and the formation descriptions are
	/// hidden. FristPeaceTime sets it from the server reply. BuildUpdate clears it once the dock
	/// reaches the config 79 level. ResetBtns reads it to lay out the tabs.
	/// </summary>
	public static bool IsFristPeaceTime = true;
	//=======================================================================

	//Color
	private Color Yellow = new Color(1f, 0.8156863f, 0.3254902f, 1f);
	private Color Gray = new Color(0.5568628f, 0.5568628f, 0.5568628f, 1f);

	//Sprite
	private string GrayBg = "TY-huiseANdi";
	private string YellowBg = "TY-huangseANdi";
	private string GreenBg = "TY-lvseANdi";
	//Floors
	private int State;
	public UILabel DecUp;
	public UILabel DecDown;

	//All Num
	public UILabel PrePareAllLabel;
	public UILabel SupportAllLabel;
	//Btn pos
	Vector3 Position1 = new Vector3(-234, 0, 0);
	Vector3 Position2 = new Vector3(-79.6f, 0, 0);
	Vector3 Position3 = new Vector3(78.5f, 0, 0);
	Vector3 Position4 = new Vector3(236.5f, 0, 0);
	Vector3 Position3_1 = new Vector3(-150, 0, 0);
	Vector3 Position3_2 = new Vector3(0, 0, 0);
	Vector3 Position3_3 = new Vector3(158, 0, 0);

	private DockAlertprepare DockPrepare;
	private GameObject Alertchild;

	/// <summary>
	/// Set by StartOpenRepair or StartOpenAlertAgainst so that InitStart opens that tab instead of
	/// the default. OnEnable clears both, so a request made before the window is enabled is lost.
	/// </summary>
	private bool OpenRepairPanel = false;
	private bool OpenAlertAgainstPanel = false;

	public GameObject RepairFreeBtn;

	/// <summary>
	/// Format string for the repair countdown tip refreshed in Update; Awake prefixes the light
	/// blue tag unless the text contains Arabic.
	/// </summary>
	private string tempTips;

	/// <summary>
	/// With fewer formations than this every row is built directly; with this many or more only
	/// five rows are built and a UIWrapContent recycles them while scrolling.
	/// </summary>
	private const int WrapContentNum = 5;
	/// <summary>
	/// Mode of the queue-all button. False means the next press selects as many as the balances
	/// allow (MaxHeal). True means it selects every wounded ship. ClickRepair resets it to false.
	/// </summary>
	private bool AddAllToRepair = false;

	/// <summary>
	/// Compared with each formationId while rows are built; the matching row calls OpenDetail.
	/// </summary>
	private int OpenFormationDetail = 0; //要求打开的formatID

	/// <summary>
	/// SetRepairEffect shows each repair row's SpecialEffect only while this flag (from ShowEffect)
	/// and QueueTimeEffect (a healing queue is running) are both true.
	/// </summary>
	private bool ShowSpecialEffect = false;

	private bool QueueTimeEffect = false;

	/// <summary>
	/// Set when InitStart asks the server about first peace time; while set, ClickFormation skips
	/// its own guide check and leaves it to FristPeaceTime.
	/// </summary>
	private bool SendPeaceMessage = false;


	/// <summary>
	/// NGUI colour tags put in front of label text; the surrounding spaces become part of the shown
	/// text.
	/// </summary>
	private const string Red = " [FF5353] ";
	private const string Green =" [9BFF7C] ";
	private const string LightBlue = " [CEE9FF] ";

	/// <summary>
	/// Dock level range read from game config 140 in Awake. InitStart leaves the upgrade tab open
	/// when the level is inside this range. When both values are 0 it always opens the formation
	/// tab.
	/// </summary>
	private int StartGoToUpgradeLV;
	private int EndGoToUpgradeLV;
	private UIWrapContent wrapcontent;
	private int gold;
	public CommonUITitle uiTitle;
	private BuildingUpItemList upList;
	/// <summary>
	/// S2CBattleGetRepairCount stores the server value in buffer and reruns InitStart when it is
	/// positive and isUseBuffer is set.
	/// </summary>
	private bool isUseBuffer;
	private int buffer;

	private void Awake()
	{
		tempTips = ExlDataMgr.GetText(2000095);
		if (!FString.IsAnyArabic(tempTips))
		{
			tempTips = LightBlue + tempTips;
		}
	

		// Config 140 arg1 is expected as "start,end"; any other number of parts leaves both at 0,
		// and if only the first part parses, StartGoToUpgradeLV keeps it while EndGoToUpgradeLV
		// stays 0.
		string args1 =  ExlField_GameConfig.GetArg1(140);
		string[] arg1 = args1.Split(',');
		if(arg1.Length == 2)
		{
			try {
				StartGoToUpgradeLV = int.Parse(arg1[0]);
				EndGoToUpgradeLV = int.Parse(arg1[1]);
			} catch {}
		}
	}
	void Start()
	{
		// Asks the server for the reinforcements at the player's city point; the reply comes back
		// through the GetReinforcesArmy event that OnEnable has already subscribed.
		GameSendMsg.EmbassyPlayerReinforces(Game.Instance.ClientRoleInfo.point.x, Game.Instance.ClientRoleInfo.point.y);
	}

	/// <summary>
	/// Loads the three row prefabs once, then refreshes the two boost totals shown in the alert
	/// view; BuildUpdate repeats the label part when city data changes.
	/// </summary>
	void InitAwake()
	{
		if (Alertchild == null)
		{
			Alertchild = GameAssetCache.LoadPrefab("Prefabs/Dock/DockAlertprepare") as GameObject;
		}
		if (FormationList == null)
		{
			FormationList = GameAssetCache.LoadPrefab("Prefabs/Dock/DockFormationlist") as GameObject;
		}
		if (RepairListPrefab == null)
		{
			RepairListPrefab = GameAssetCache.LoadPrefab("Prefabs/Dock/DockRepairList") as GameObject;
		}

		PrePareAllLabel.text = GameCoinUtil.ToQianFenHaoString(Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.OTHER_EMBASSY_DEFENSE_BONUS));
		SupportAllLabel.text = GameCoinUtil.ToQianFenHaoString(Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.OTHER_REINFORCEMENT_CAPACITY));
	}
	void InitStart()
	{
		// When role flag kBattleMsgSwitch is 1 the server decides first peace time, so the alert
		// tab stays hidden until the reply reaches FristPeaceTime. Otherwise FristPeaceTime(0)
		// runs at once, and index 0 always shows the alert tab.
		if (Game.Instance.RoleData != null && Game.Instance.RoleData.ContainsKey((int)net_pb.EnumRoleData.kBattleMsgSwitch)
		    && Game.Instance.RoleData[(int)net_pb.EnumRoleData.kBattleMsgSwitch] == 1)
		{
			GameSendMsg.C2SIsFristPeaceTime();
			SendPeaceMessage = true;

			IsFristPeaceTime = true;
			SetAlertBtn (false);
		}
		else
		{
			IsFristPeaceTime = false;
			FristPeaceTime(0);
		}

		// The upgrade tab opens first and stays shown when no branch below switches away. E.g.
		// with config 140 = "5,10", a dock at level 7 keeps the upgrade tab, while a dock at level
		// 12 switches to formations.
		ClickUPgrade();
		if (OpenRepairPanel)
		{
			ClickRepair();
		}
		else if (OpenAlertAgainstPanel)
		{
			ClickAlertAgainst();
		}
		else if(EndGoToUpgradeLV == 0 && StartGoToUpgradeLV == 0)
		{
			ClickFormation();
		}
		else if(info.level < StartGoToUpgradeLV || info.level > EndGoToUpgradeLV)
		{
			ClickFormation();
		}

		UpdateIncreaseNumber();
	}


	/// <summary>
	/// Shows or hides tab 1 and lays out the other tabs. Shown gives four positions across the bar;
	/// hidden gives three, and Buttons[1] keeps its old position while hidden.
	/// </summary>
	void SetAlertBtn(bool temp)
	{
		Buttons[1].SetActive(temp);//按钮2
		if (temp)
		{
			Buttons[0].transform.localPosition = Position1;
			Buttons[1].transform.localPosition = Position2;
			Buttons[2].transform.localPosition = Position3;
			Buttons[3].transform.localPosition = Position4;
		}
		else
		{
			Buttons[0].transform.localPosition = Position3_1;
			Buttons[2].transform.localPosition = Position3_2;
			Buttons[3].transform.localPosition = Position3_3;
		}
	}



	/// <summary>
	/// True if the buff list holds id 58 with an end_time still ahead of server time; the
	/// millisecond clock is divided by 1000 so it compares in seconds.
	/// </summary>
	bool IsCityInProtect()
	{
		foreach(var item in Game.BufferMgr.BuffList)
		{
			if(item.id == 58)
			{
				var secTime = Game.GetServerTimeMilliseconds() / 1000L;
				if(secTime < item.end_time)
					return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Takes effect only when called after OnEnable and before Init.
	/// </summary>
	public void StartOpenRepair()
	{
		OpenRepairPanel = true;
	}

	public void StartOpenAlertAgainst()
	{
		OpenAlertAgainstPanel = true;
	}




	/// <summary>
	/// Only moves the radio states to the repair tab; unlike ClickRepair it builds nothing.
	/// </summary>
	public void OpenRepair()
	{
		
		Buttons[0].GetComponent<UIRadioButton>().Set(false);
		Buttons[1].GetComponent<UIRadioButton>().Set(false);
		Buttons[2].GetComponent<UIRadioButton>().Set(true);
		Buttons[3].GetComponent<UIRadioButton>().Set(false);
	}

	public void OpenAlertAgainst()
	{
		Buttons[0].GetComponent<UIRadioButton>().Set(false);
		Buttons[1].GetComponent<UIRadioButton>().Set(true);
		Buttons[2].GetComponent<UIRadioButton>().Set(false);
		Buttons[3].GetComponent<UIRadioButton>().Set(false);
	}




	void OnEnable()
	{
		// InitAwake runs before any handler is subscribed so the prefabs exist before a handler
		// tries to build rows. Each += below has a matching -= in OnDisable, and any new handler
		// needs both.
		InitAwake();
		OpenRepairPanel = false;
		OpenAlertAgainstPanel = false;

		
		Game.Instance.S2CWoundEvt += AddAllRepairs;
		Game.HospitalMgr.OnTroopHealChangeEvt += CheckHealNum;
		Game.Instance.RoleBoostsUpdateTo += SliderUpdate;
		Game.Instance.QueueTimeUpdate += QueueTimeUpdate;
		Game.Instance.QueueTimeFinish += OnQueueTimeFinish;
		Game.Instance.GetReinforcesArmy += GetAllReinforcesArmy;
		Game.Instance.GetPrepareFormation += InitDockPrepare;
		Game.Instance.IsFristPeaceTime += FristPeaceTime;

		Game.Instance.OneFormation += UpdateOneFormation;
		Game.Instance.OneFormationState += FormationChangState;

		Game.Instance.S2CPlayerMarchChangeEvt += Instance_S2CPlayerMarchChangeEvt;

		Game.Instance.MainCityDataEvt += BuildUpdate;
		Game.Instance.ShowEffect += ShowEffect;
		Game.Instance.ResetDockBtns += ResetBtns;

		// wrapcontent exists only after AddWrapcontant, which subscribes InitGetItem when it
		// creates it, so this re-adds the handler after a disable and enable cycle.
		if (wrapcontent != null)
		{
			wrapcontent.onInitializeItem += InitGetItem;
		} 

	}

	void OnDisable()
	{
		Game.Instance.S2CWoundEvt -= AddAllRepairs;
		Game.HospitalMgr.OnTroopHealChangeEvt -= CheckHealNum;
		Game.Instance.RoleBoostsUpdateTo -= SliderUpdate;
		Game.Instance.QueueTimeUpdate -= QueueTimeUpdate;
		Game.Instance.QueueTimeFinish -= OnQueueTimeFinish;
		Game.Instance.GetReinforcesArmy -= GetAllReinforcesArmy;
		Game.Instance.GetPrepareFormation -= InitDockPrepare;
		Game.Instance.IsFristPeaceTime -= FristPeaceTime;
		
		Game.Instance.OneFormation -= UpdateOneFormation;
		Game.Instance.OneFormationState -= FormationChangState;

		Game.Instance.S2CPlayerMarchChangeEvt -= Instance_S2CPlayerMarchChangeEvt;
		Game.Instance.MainCityDataEvt -= BuildUpdate;

		Game.Instance.ShowEffect -= ShowEffect;
		Game.Instance.ResetDockBtns -= ResetBtns;
		if (wrapcontent != null)
		{
			wrapcontent.onInitializeItem -= InitGetItem;
		} 
	}

	/// <summary>
	/// Only while the repair tab shows, rewrites the countdown tip every frame from the hospital
	/// countdown, truncated to whole seconds.
	/// </summary>
	void Update()
	{
		if (State == 3 && Tips != null)
		{
			Tips.text = string.Format(tempTips, DateTimeExtend.ToSmartTimeFormatString((int)(Game.HospitalMgr.GetCountDown())));
		}
	}

	void BuildUpdate()
	{
		PrePareAllLabel.text = GameCoinUtil.ToQianFenHaoString(Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.OTHER_EMBASSY_DEFENSE_BONUS));
		SupportAllLabel.text = GameCoinUtil.ToQianFenHaoString(Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.OTHER_REINFORCEMENT_CAPACITY));
		
		// Once the dock level reaches config 79 arg2, first peace time ends, the alert tab is
		// shown and the guide check runs.
		if (Game.CityMgr.BuildLevel(BuildingType.Dock) >= int.Parse(ExlField_GameConfig.GetArg2(79).ToString()))
		{
			IsFristPeaceTime = false;
			SetAlertBtn (true);
			Game.FreshmanGuideMgr.judge(GuideTouchTypeEnum.Special, 0);
		}
	}

	/// <summary>
	/// When a march in the reinforcement list changes to the unloaded state, asks the dock manager
	/// to send that march home and stops at the first match.
	/// </summary>
	void Instance_S2CPlayerMarchChangeEvt(net_pb.PBMarchInfo info)
	{
		foreach(var item in Game.DockMgr.TroopsListList)
		{
			if(item.marchId == info.marchId && info.state == (int)KingdomMarchState.MarchStateUnloaded)
			{
				Game.DockMgr.SendOneHome(info.marchId);
				return;
			}
		}
	}

	void GetAllReinforcesArmy()
	{
		ReinforcesSuccess(Game.DockMgr.TroopsListList);
	}


	/// <summary>
	/// Closes the loading indicator even when another tab is visible, then rebuilds rows only in
	/// State 2. Rows are built from Game.DockMgr.TroopsListList.
	/// </summary>
	void ReinforcesSuccess(List<net_pb.PBMarchInfo> MarchInfo)
	{
		LittleLoading.Close();

		if (State != 2)
			return;
		// Rows are matched by position: the first march reuses row 1, and a new row is made only
		// when the list is longer than at any earlier rebuild. E.g. 3 marches after an earlier 5
		// leave rows 4 and 5 hidden.
		int millitaryNumber = 1;
		GameObject child = null;
		DockAlertprepare alli = null;

		//把都设置为不可见
		foreach (var item in SuppoetArmys)
		{
			SuppoetArmys[item.Key].gameObject.SetActive(false);
		}
		foreach (var item in Game.DockMgr.TroopsListList)
		{

			if (SuppoetArmys.ContainsKey(millitaryNumber))
			{
				SuppoetArmys[millitaryNumber].gameObject.SetActive(true);

				alli = SuppoetArmys[millitaryNumber];
			}
			else
			{
				child = NGUITools.AddChild(AlertParent, Alertchild);
				child.name = "TroopList" + string.Format("{0:d3}", millitaryNumber);
				alli = child.GetComponent<DockAlertprepare>();
				SuppoetArmys.Add(millitaryNumber, alli);
			}
			alli.InitDockSupport(AlertPanel, item);
			millitaryNumber++;
		}
		AlertParent.GetComponent<UITable>().RepositionLate();
		AlertPanel.RepositionLate();
	}


	/// <summary>
	/// A healing queue update switches the row effect on. If the repair tab is open, it replaces
	/// the repair bar with the queue timer and rebuilds the rows in queued mode.
	/// </summary>
	void QueueTimeUpdate(net_pb.PBQueueTimeInfo qInfo)
	{
		if (qInfo.type == (int)QueueTimeType.QUEUE_HEALING)
		{
			QueueTimeEffect = true;
			SetRepairEffect();
		}
		if (qInfo.type == (int)QueueTimeType.QUEUE_HEALING && State == 3)
		{
			RepairBottom.SetActive(false);
			AddQueueTime();
			AddAllRepairs();
		}
	}

	/// <summary>
	/// Reverses QueueTimeUpdate when the healing queue ends: the effect goes off, and on the repair
	/// tab the repair bar returns and the rows are rebuilt from the wound list.
	/// </summary>
	void OnQueueTimeFinish(QueueTimeType type)
	{
		if (type == QueueTimeType.QUEUE_HEALING)
		{
			QueueTimeEffect = false;
			SetRepairEffect();
		}

		if (type == QueueTimeType.QUEUE_HEALING && State == 3)
		{
			RepairBottom.SetActive(true);
			AddAllRepairs();
			if (QueueTimeBottom != null)
			{
				QueueTimeBottom.Close();
			}
		}

		// Separately, a building queue that finishes during guide 13 advances that guide.
		if (type == QueueTimeType.QUEUE_BUILDING && UIGuideMgr.Instance != null && UIGuideMgr.Instance.ISGuideforExit() && UIGuideMgr.Instance.GuideId == 13)
		{
			UIGuideMgr.Instance.judgeType(13, 77);
		}
	}

	void ResetBtns()
	{
		SetAlertBtn(!IsFristPeaceTime);
	}

	void ShowEffect(bool ifshow)
	{
		ShowSpecialEffect = ifshow;
		SetRepairEffect();
	}


	void SetRepairEffect()
	{
		foreach (var item in RepairDic)
		{
			RepairDic[item.Key].SpecialEffect.SetActive(ShowSpecialEffect && QueueTimeEffect);
		}
	}

	/// <summary>
	/// Creates the bar once as a child of this window; later calls re-initialise the same instance
	/// for the healing queue.
	/// </summary>
	void AddQueueTime()
	{
		if (QueueTimeBottom == null)
		{
			GameObject go = GameAssetCache.LoadPrefab("Prefabs/QueueTimePrefab/QueueTimeBottomUI") as GameObject;
			GameObject addQueue = NGUITools.AddChild(gameObject, go);
			QueueTimeBottom = addQueue.GetComponent<QueueTimeBuildList>();
			QueueTimeBottom.InitQueueTimeBottomUI(QueueTimeType.QUEUE_HEALING);
		}
		else
		{
			QueueTimeBottom.InitQueueTimeBottomUI(QueueTimeType.QUEUE_HEALING);
		}
	}


	/// <summary>
	/// Handler for the hospital's heal-change event. It sums the selected counts and each ship's
	/// costs from the Ship table, using melee fields on a cross server, battle fields during a
	/// league match and heal fields otherwise.
	/// </summary>
	void CheckHealNum()
	{
		RepairCount = 0;
		var haveRes1 = 0;
		var haveRes2 = 0;
		var haveRes3 = 0;
		float TotalTime = 0;
		foreach (var item in Game.HospitalMgr.TroopToHeal)
		{
			RepairCount += item.count;
			var a = ExlDataMgr.Ship;
			var res = a.GetRowById(item.id);
			if (res != null)
			{
				if (Game.CrossServerMgr.IsCrossServer)
				{
					haveRes1 += (int)res.GetRowField(ExlField_Ship.MeleeOil) * item.count;
					haveRes2 += (int)res.GetRowField(ExlField_Ship.MeleeEnergy) * item.count;
					haveRes3 += (int)res.GetRowField(ExlField_Ship.MeleeUranium) * item.count;

					TotalTime += ((int)res.GetRowField(ExlField_Ship.MeleeTime) * item.count);
				}else if(Game.LeagueMatchMgr.GetJoinState())
				{
					haveRes1 += (int)res.GetRowField(ExlField_Ship.BattleOil) * item.count;
					haveRes2 += (int)res.GetRowField(ExlField_Ship.BattleEnergy) * item.count;
					haveRes3 += (int)res.GetRowField(ExlField_Ship.BattleUranium) * item.count;
					TotalTime += ((int)res.GetRowField(ExlField_Ship.BattleTime) * item.count);
				}
				else
				{
					haveRes1 += (int)res.GetRowField(ExlField_Ship.HealOil) * item.count;
					haveRes2 += (int)res.GetRowField(ExlField_Ship.HealEnergy) * item.count;
					haveRes3 += (int)res.GetRowField(ExlField_Ship.HealUranium) * item.count;
					TotalTime += ((int)res.GetRowField(ExlField_Ship.HealTime) * item.count);
				}
			}
		}
		// With a selection, the normal repair button shows unless any working balance is negative.
		// In that case only the instant button remains, and it costs gold.
		if (RepairCount > 0)
		{
			RepairBtn.gameObject.SetActive(true);
			ImmediatelyRepairBtn.gameObject.SetActive(false);

			RepairBtn.isEnabled = true;
			ImmediatelyRepairBtn.isEnabled = true;

			GoldSpend.color = Yellow;
			GoldBg.spriteName = YellowBg;
			RepairBtnLabel.color = Color.white;
			ImmediatelyRepairBtnLabel.color = Color.white;

			if(haveOil < 0 || haveEnergy < 0 || haveAranium < 0)
			{
				RepairBtn.gameObject.SetActive(false);
				ImmediatelyRepairBtn.gameObject.SetActive(true);
				RepairBtn.isEnabled = false;
				RepairBtnLabel.color = Color.gray;
			}
		}
		else
		{
			RepairBtn.gameObject.SetActive(true);
			ImmediatelyRepairBtn.gameObject.SetActive(false);
			RepairBtn.isEnabled = false;
			ImmediatelyRepairBtn.isEnabled = false;
			RepairBtnLabel.color = Gray;
			ImmediatelyRepairBtnLabel.color = Gray;
			GoldSpend.color = Gray;
			GoldBg.spriteName = GrayBg;
		}
		// Time shown is the plain sum of per-ship time times count, with no boost applied.
		TimeSpend.text = DateTimeExtend.ToSmartTimeFormatString((int)TotalTime);
		
		// Gold prices only the shortfall: each negative balance is negated and priced through the
		// instant-cost table. E.g. haveOil = -500 adds the gold for 500 STONE. OnInstanceRepairBtn
		// later shows this value.
		gold = 0;
		if(haveOil < 0)
		{
			gold += ExlField_ItemInstantCost.GetCostGold(CostTypes.STONE, (int)(-haveOil));
		}
		if(haveEnergy < 0)
		{
			gold += ExlField_ItemInstantCost.GetCostGold(CostTypes.WOOD, (int)(-haveEnergy));
		}
		if(haveAranium < 0)
		{
			gold += ExlField_ItemInstantCost.GetCostGold(CostTypes.SILVER, (int)(-haveAranium));
		}
		GoldSpend.text = GameCoinUtil.ToQianFenHaoString(gold);



		SetRes();


	}

	/// <summary>
	/// Compares the wounded count with the BT_MAX_DEFENCE_NUM boost. Above it, the count shows in
	/// red with the tip and wound effect. Exactly at it, red with the effect but no tip. Below it,
	/// light blue with neither.
	/// </summary>
	void SliderUpdate()
	{
		int MaxNum = 0;
		if (Game.RoleBoostsBufferMgr != null) 
		{
		    MaxNum = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BufferTypes.BT_MAX_DEFENCE_NUM);
		}

		int CurrentNum = 0;
		if (Game.HospitalMgr != null)
		{
		    CurrentNum = Game.HospitalMgr.WoundNum;
		}

		if (CurrentNum > MaxNum)
		{
			KeepLabel.text = Red + GameCoinUtil.ToQianFenHaoString(CurrentNum) + LightBlue + "/" + GameCoinUtil.ToQianFenHaoString(MaxNum);
			Tips.gameObject.SetActive(true);
			WoundEffect.SetActive(true);
		}else if(CurrentNum == MaxNum)
		{
			KeepLabel.text = Red + GameCoinUtil.ToQianFenHaoString(CurrentNum) + LightBlue + "/" + GameCoinUtil.ToQianFenHaoString(MaxNum);
			Tips.gameObject.SetActive(false);
			WoundEffect.SetActive(true);
		}
		else
		{
			KeepLabel.text = LightBlue + GameCoinUtil.ToQianFenHaoString(CurrentNum) + "/" + GameCoinUtil.ToQianFenHaoString(MaxNum);
			Tips.gameObject.SetActive(false);
			WoundEffect.SetActive(false);
		}

		// MaxNum 0 would divide by zero, so the slider is shown full. Otherwise, e.g. 300 wounded
		// of 1200 gives 0.25, and the fill sprite is hidden at 0 wounded.
		if (MaxNum == 0)
		{
			KeepSlider.value = 1;
		}
		else
		{
			if (CurrentNum == 0)
			{
				KeepSliderFront.SetActive(false);
			}
			else
			{
				KeepSliderFront.SetActive(true);
			}
			KeepSlider.value = CurrentNum / (float)MaxNum;
		}

		

	}


	/// <summary>
	/// Entry point once the window is enabled: stores info, creates the shared title once, and
	/// picks the first tab through InitStart.
	/// </summary>
	public void Init(S2CBuildingInfo info)
	{
		GameDebug.Log("初始化码头");
		this.info = info;
		if (uiTitle == null) {
			var go = GameAssetCache.LoadPrefab ("Prefabs/CommonPrefab/CommonUITitle") as GameObject;
			uiTitle = NGUITools.AddChild (this.gameObject, go).GetComponent<CommonUITitle>();
		}
		uiTitle.Init (info);

		InitStart();
	}

	public void ClickFormation()
	{
		Buttons[0].GetComponent<UIRadioButton>().Set(true);
		Buttons[1].GetComponent<UIRadioButton>().Set(false);
		Buttons[2].GetComponent<UIRadioButton>().Set(false);
		Buttons[3].GetComponent<UIRadioButton>().Set(false);
		
		HideAll();
		FormationParent.SetActive(true);
		FormationAll.SetActive(true);
		FormationPic.SetActive(true);
		FormationBottom.SetActive(true);
		

		FormationParent.transform.parent.localPosition = Vector3.zero;

		AddALlFormation();

		if (QueueTimeBottom != null)
		{
			QueueTimeBottom.Close();
		}

		// First argument 0 marks the active tab and 1 the others, the same pattern the other tab
		// methods follow.
		Game.Instance.ChangeRadioButton(0, Buttons[0], 120);
		Game.Instance.ChangeRadioButton(1, Buttons[1], 123);
		Game.Instance.ChangeRadioButton(1, Buttons[2], 122);
		Game.Instance.ChangeRadioButton(1, Buttons[3], 121);

		// First peace time overrides the bottom bar enabled just above.
		if (IsFristPeaceTime)
		{
			FormationBottom.SetActive(false);
		}
		else
		{
			FormationBottom.SetActive(true);
			if (!SendPeaceMessage)
			{
				Game.FreshmanGuideMgr.judge(GuideTouchTypeEnum.Special, 0);
			}
		}

		// The boost value is divided by 100 in integer arithmetic before the percent sign is
		// added, e.g. 1550 shows 15%.
		DecUp.text = ExlDataMgr.GetText(2130) + " " + (Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BufferTypes.BT_DORMATION_ATTACT) / 100 + "%");
		DecDown.text = ExlDataMgr.GetText(2131);

		State = 1;

		SetFormationTip();
	}


	/// <summary>
	/// The first formation in state 3 sets tip 2132; if none is in state 3, tip 2133 shows.
	/// </summary>
	void SetFormationTip()
	{
		foreach (var items in Game.DockMgr.WarShipFormation)
		{
			if (items.state == 3)
			{
				FormationTip.text = ExlDataMgr.GetText(2132);
				return;
			}
			
		}
		FormationTip.text = ExlDataMgr.GetText(2133);


	}

	public void ClickAlertAgainst()
	{
		HideAll();
		PrepareBottom.SetActive(true);
		AlertObj.SetActive(true);
		if (QueueTimeBottom != null)
		{
			QueueTimeBottom.Close();
		}


		Game.Instance.ChangeRadioButton(1, Buttons[0], 124);
		Game.Instance.ChangeRadioButton(0, Buttons[1], 120);
		Game.Instance.ChangeRadioButton(1, Buttons[2], 122);
		Game.Instance.ChangeRadioButton(1, Buttons[3], 121);

		//判断有没有预备队 没有就添加一个
		if (AlertParent.transform.childCount == 2)
		{
			GameObject go1 = NGUITools.AddChild(AlertParent, Alertchild);
			go1.name = "PrepareList";
			DockPrepare = go1.GetComponent<DockAlertprepare>();
			DockPrepare.InitDockAlertprepare(AlertPanel);
		}

		
		// Only the formation whose id equals AlertFormationID fills AlertFormation; if none
		// matches, it keeps its earlier contents.
		for (int i = 0; i < Game.DockMgr.WarShipFormation.Count; i++)
		{
			if (Game.DockMgr.WarShipFormation[i].formationId == Game.DockMgr.AlertFormationID)
			{
				AlertFormation.InitFormationList(Game.DockMgr.WarShipFormation[i], true, false, i, false);
			}


		}

		// State is set before ReinforcesSuccess because that method returns early unless State is
		// 2.
		State = 2;
		ReinforcesSuccess(Game.DockMgr.TroopsListList);
		ShowGoOut();

		AlertParent.GetComponent<UITable>().Reposition();
		AlertPanel.ResetPosition();
		AlertPanel.RepositionLate();

		// While a guide runs, the other radio buttons are turned off again.
		if (UIGuideMgr.gettype())
		{
			Buttons[0].GetComponent<UIRadioButton>().Set(false);
			Buttons[2].GetComponent<UIRadioButton>().Set(false);
			Buttons[3].GetComponent<UIRadioButton>().Set(false);

		}
	}

	public void ClickRepair()
	{
		AddAllToRepair = false;
		SetRepariBtnLabel();

		//判断主基地等级，开启免费治疗功能
		int baseLevel = Game.CityMgr.BuildLevel(BuildingType.CVBase);
		int openLevel = 0;
		// If config 143 is missing or not a number, openLevel stays 0 and the free button always
		// shows.
		try {
			openLevel = int.Parse(ExlField_GameConfig.GetArg1(143)); 
		} catch {

		}
		RepairFreeBtn.SetActive(baseLevel >= openLevel);



		Buttons[0].GetComponent<UIRadioButton>().Set(false);

		TimeSpend.text = DateTimeExtend.ToSmartTimeFormatString(0);
		GoldSpend.text = GameCoinUtil.ToQianFenHaoString(0);
		
		HideAll();
		RepairObj.SetActive(true);
		RepairParent.SetActive(true);
		RepairPic.SetActive(true);
		RepairBottom.SetActive(true);
		AddAllRepairs();
		AddQueueTime();
		Game.Instance.ChangeRadioButton(1, Buttons[0], 124);
		Game.Instance.ChangeRadioButton(1, Buttons[1], 123);
		Game.Instance.ChangeRadioButton(0, Buttons[2], 120);
		Game.Instance.ChangeRadioButton(1, Buttons[3], 121);

		State = 3;
		long stone = Game.LocalResMgr.GetLocalStone();
		long wood = Game.LocalResMgr.GetLocalWood();
		long silver = Game.LocalResMgr.GetLocalSilver();
		
		// These labels first show the local amounts against zero cost; SetRes replaces them only
		// when no healing queue is running.
		ResOil.text = Green + GameCoinUtil.CoinFormat(stone) + "/" + GameCoinUtil.CoinFormat(0);
		ResEnergy.text = Green + GameCoinUtil.CoinFormat(wood) + "/" + GameCoinUtil.CoinFormat(0);
		ResAranium.text = Green + GameCoinUtil.CoinFormat(silver) + "/" + GameCoinUtil.CoinFormat(0);
		
		// A running healing queue hides the repair bar, switches the row effect on and returns
		// before SetRes and the guide call.
		if (Game.QueTimeMgr.QueueTimeList != null && Game.QueTimeMgr.QueueTimeList.Count > 0)
		{
			foreach (var items in Game.QueTimeMgr.QueueTimeList)
			{
				if (items.type == (int) QueueTimeType.QUEUE_HEALING)
				{
					RepairBottom.SetActive(false);
					QueueTimeEffect = true;
					SetRepairEffect();
					return;
				}
			}
		}

		RepairBottom.SetActive(true);
		QueueTimeEffect = false;
		SetRepairEffect();
		SetRes();

		Game.C2CGuide();

	}

	/// <summary>
	/// The label tells what the next queue-all press will do, following AddAllToRepair.
	/// </summary>
	void SetRepariBtnLabel()
	{
		if (AddAllToRepair)
		{
			QueueAllBtnLabel.text = ExlDataMgr.GetText(2108);
		}
		else
		{
			QueueAllBtnLabel.text = ExlDataMgr.GetText(2000111);
		}

	}



	/// <summary>
	/// Same as ClickUPgrade, except it also turns off Buttons[0]'s radio and leaves
	/// WorldUIMain.JudgeContainBuildingID unchanged.
	/// </summary>
	public void ClickUp()
	{
		HideAll();
		UpPanel.SetActive(true);
		if (upList == null) {
			var go = GameAssetCache.LoadPrefab ("Prefabs/CityUI/BuildingUpItemList") as GameObject;
			var child = NGUITools.AddChild (UpPanel, go);

			upList = child.GetComponent<BuildingUpItemList> ();
		}
		// The upgrade list is created once under UpPanel and re-initialised with info on each
		// visit.
		upList.Init (info, BuildingCreateOrUpgradeState.EUpgrade);
		if (QueueTimeBottom != null)
		{
			QueueTimeBottom.Close();
		}

		Game.Instance.ChangeRadioButton(1, Buttons[0],124);
		Game.Instance.ChangeRadioButton(1, Buttons[1],123);
		Game.Instance.ChangeRadioButton(1, Buttons[2], 122);
		Game.Instance.ChangeRadioButton(0, Buttons[3], 120);

		Buttons[0].GetComponent<UIRadioButton>().Set(false);
		Buttons[3].GetComponent<UIRadioButton>().Set(true);
		State = 4;

		Game.C2CGuide();

		WorldUIMain.Instance.HideWeakGuide();

		WorldUIMain.Instance.OpenWeakGuide();
	}




	public void ClickUPgrade()
	{
		HideAll();
		UpPanel.SetActive(true);
		if (upList == null) {
			var go = GameAssetCache.LoadPrefab ("Prefabs/CityUI/BuildingUpItemList") as GameObject;
			var child = NGUITools.AddChild (UpPanel, go);

			upList = child.GetComponent<BuildingUpItemList> ();
		}
		upList.Init (info, BuildingCreateOrUpgradeState.EUpgrade);
		if (QueueTimeBottom != null)
		{
			QueueTimeBottom.Close();
		}

		Game.Instance.ChangeRadioButton(1, Buttons[0],124);
		Game.Instance.ChangeRadioButton(1, Buttons[1],123);
		Game.Instance.ChangeRadioButton(1, Buttons[2], 122);
		Game.Instance.ChangeRadioButton(0, Buttons[3], 120);
		
		Buttons[3].GetComponent<UIRadioButton>().Set(true);
		State = 4;

		Game.C2CGuide();

		WorldUIMain.Instance.HideWeakGuide();

		WorldUIMain.JudgeContainBuildingID = false;

		WorldUIMain.Instance.OpenWeakGuide();
	}

	/// <summary>
	/// Re-initialises the prepare row only if ClickAlertAgainst has already created it.
	/// </summary>
	private void InitDockPrepare()
	{
		if (DockPrepare != null)
		{
			DockPrepare.InitDockAlertprepare(AlertPanel);
		}
		ShowGoOut();
	}

	void UpdateOneFormation(net_pb.S2CWarShipFormation info)
	{
		ShowGoOut();
		UpdateIncreaseNumber();
	}
	void FormationChangState(net_pb.PBIntKeyValue info)
	{
		LittleLoading.Close();
		ShowGoOut();
	}

	
	/// <summary>
	/// Receives the server reply, or 0 from InitStart. A positive index keeps first peace time only
	/// while the dock is below the config 79 level. E.g. index 1 at a lower level hides the alert
	/// tab and descriptions, and index 0 always shows them.
	/// </summary>
	void FristPeaceTime(int index)
	{
		if (index > 0 && Game.CityMgr.BuildLevel(BuildingType.Dock) < int.Parse(ExlField_GameConfig.GetArg2(79).ToString()))
		{
			IsFristPeaceTime = true;
			SetAlertBtn (false);
		}
		else
		{
			IsFristPeaceTime = false; 
			SetAlertBtn (true);
		}
		
		if (IsFristPeaceTime)
		{
			DecUp.gameObject.SetActive(false);
			DecDown.gameObject.SetActive(false);
			FormationTip.gameObject.SetActive(false);
		}
		else
		{
			DecUp.gameObject.SetActive(true);
			DecDown.gameObject.SetActive(true);
			FormationTip.gameObject.SetActive(true);
			Game.FreshmanGuideMgr.judge(GuideTouchTypeEnum.Special, 0);
		}

		
	}



	/// <summary>
	/// QueueTimeBottom is not touched here; each tab method closes it or, on the repair tab,
	/// re-initialises it.
	/// </summary>
	private void HideAll()
	{

		FormationAll.SetActive(false);

		RepairObj.SetActive(false);
		UpPanel.gameObject.SetActive(false);
		FormationParent.SetActive(false);
		RepairParent.SetActive(false);
		FormationPic.SetActive(false);
		RepairPic.SetActive(false);
		RepairBottom.SetActive(false);
		FormationBottom.SetActive(false);
		PrepareBottom.SetActive(false);
		AlertObj.SetActive(false);

	}



	void AddALlFormation()
	{
		
		if (info == null)
			return;
		
		int allNumber = ExlField_DockUP.GetAllNumber(info.level);
		
		// Every pooled row is hidden first; GetFreeDockFormationlist then hands them out again in
		// pool order.
		for (int i = 0; i < Dockformationlist.Count; i++)
		{
			if (Dockformationlist[i].gameObject.activeSelf)
			{
				Dockformationlist[i].gameObject.SetActive(false);
			}
		}

		// Below five formations each one gets a fixed row and the wrap content is disabled.
		// Otherwise rows 0-4 are filled and AddWrapcontant runs one second later to recycle them.
		if (Game.DockMgr.WarShipFormation.Count < WrapContentNum)
		{
			if(wrapcontent != null)
			    wrapcontent.enabled = false;

			for (int i = 0; i < Game.DockMgr.WarShipFormation.Count; i++)
			{
				DockFormationlist DFL = GetFreeDockFormationlist();
				DFL.InitFormationList(Game.DockMgr.WarShipFormation[i], true, false, i, false);
				if (Game.DockMgr.WarShipFormation[i].formationId == this.OpenFormationDetail)
				{
					DFL.OpenDetail();
				}
				// Rows are 240 units apart, so row 3 sits at y = -720; itemSize in AddWrapcontant
				// uses the same spacing.
				DFL.gameObject.transform.localPosition = new Vector3(-640, -240 * i, 0);
				DFL.SendArmy = false;
				DFL.addTween();
			}
		}
		else
		{
			for (int i = 0; i < WrapContentNum; i++)
			{
				DockFormationlist DFL = GetFreeDockFormationlist();
				DFL.InitFormationList(Game.DockMgr.WarShipFormation[i], true, false, i, false);
				if (Game.DockMgr.WarShipFormation[i].formationId == this.OpenFormationDetail)
				{
					DFL.OpenDetail();
				}
				DFL.gameObject.transform.localPosition = new Vector3(-640, -240 * i, 0);
				DFL.SendArmy = false;
				DFL.addTween();
			}
			Invoke("AddWrapcontant",1);

		}
		
	}
	
	/// <summary>
	/// Returns the first inactive pooled row, after activating it, or adds a new row under
	/// FormationParent to the pool.
	/// </summary>
	private DockFormationlist GetFreeDockFormationlist()
	{
		for (int i = 0; i < Dockformationlist.Count; i++)
		{
			if (!Dockformationlist[i].gameObject.activeSelf)
			{
				Dockformationlist[i].gameObject.SetActive(true);
				
				return Dockformationlist[i];
			}
		}
		
		GameObject go = NGUITools.AddChild(FormationParent, FormationList);
		DockFormationlist buildinfo = go.GetComponent<DockFormationlist>();
		Dockformationlist.Add(buildinfo);
		return buildinfo;
	}
	/// <summary>
	/// UIWrapContent indices here run downward from maxIndex 0 to minIndex -(count-1), e.g. 8
	/// formations give -7..0; InitGetItem negates realindex to get the list index back.
	/// </summary>
	private void AddWrapcontant()
	{
		if (wrapcontent == null)
		{
			wrapcontent = FormationParent.AddComponent<UIWrapContent>();
			wrapcontent.cullContent = false;
			wrapcontent.itemSize = 240;
			wrapcontent.maxIndex = 0;
			wrapcontent.minIndex = -(Game.DockMgr.WarShipFormation.Count - 1);
			wrapcontent.onInitializeItem += InitGetItem;
		}
		else
		{
			wrapcontent.minIndex = -(Game.DockMgr.WarShipFormation.Count - 1);
			wrapcontent.enabled = true;
		}
	}
	
	
	
	
	/// <summary>
	/// Indices outside the formation list leave the recycled row unchanged. The fourth argument is
	/// formationId - 1, not the list index passed elsewhere.
	/// </summary>
	private void InitGetItem(GameObject go, int wapindex, int realindex)
	{
		
		int index = -realindex;
		if (index < 0 || index >= Game.DockMgr.WarShipFormation.Count)
		{	
			return;
		}
		
		DockFormationlist DFL = go.GetComponent<DockFormationlist>();
		DFL.InitFormationList(Game.DockMgr.WarShipFormation[index], true, false, Game.DockMgr.WarShipFormation[index].formationId - 1, false);
	}
	
	/// <summary>
	/// Creates rows only for formations past the current pool size, spaced 180 apart, then resets
	/// SendArmy and starts the tween on every pooled row.
	/// </summary>
	private void AddSomeFormation()
	{
		
		if (info == null)
			return;
		
		
		for (int i = 0; i < Game.DockMgr.WarShipFormation.Count; i++)
		{
			if (i < Dockformationlist.Count)
				continue;
			GameObject go = null;
			
			go = NGUITools.AddChild(FormationParent, FormationList);
			DockFormationlist DFL = go.GetComponent<DockFormationlist>();
			Dockformationlist.Add(DFL);
			DFL.InitFormationList(Game.DockMgr.WarShipFormation[i], true, false, i, false);
			if (Game.DockMgr.WarShipFormation[i].formationId == this.OpenFormationDetail)
			{
				DFL.OpenDetail();
			}
			go.transform.localPosition = new Vector3(-640, -180 * i, 0);
			
		}
		
		foreach (var items in Dockformationlist)
		{
			items.SendArmy = false;
			items.addTween();
		}
		
	}
	/// <summary>
	/// Rebuilds the repair list from hospital data. indd becomes true when a healing queue is
	/// running, and rows then get the queued flag.
	/// </summary>
	private void AddAllRepairs()
	{
		bool indd = false;
		TimeSpend.text = DateTimeExtend.ToSmartTimeFormatString(0);
		SliderUpdate();
		ResetResouse();
		// Clearing here drops any manual selection; a running healing queue then refills
		// TroopToHeal from its args.
		Game.HospitalMgr.TroopToHeal.Clear();
		if (Game.QueTimeMgr.QueueTimeList.Count > 0)
		{
			foreach (var items in Game.QueTimeMgr.QueueTimeList)
			{
				if (items.type == (int)QueueTimeType.QUEUE_HEALING)
				{
					AddToTroopToHeal(items.args);
					indd = true;
					break;
				}
			}
		}
		// All pooled rows are hidden first; only ids in the wound list, plus ids being healed when
		// queued, are shown again.
		foreach (var items in RepairDic)
		{
			RepairDic[items.Key].gameObject.SetActive(false);
		}
		if (Game.HospitalMgr.GetAllWound() > 0)
		{
			NonRepairs.SetActive(false);
			NonRepairsbottom.SetActive(false);

			TimeSpend.gameObject.SetActive(true);
			if (indd)
			{
				foreach (var item in Game.HospitalMgr.WoundTroopInfo)
				{
					if (RepairDic.ContainsKey(item.id))
					{
						RepairDic[item.id].gameObject.SetActive(true);
						RepairDic[item.id].Init(item, RepairPanel, this, indd);
					}
					else
					{
						GameObject go = NGUITools.AddChild(RepairParent, RepairListPrefab);
						// Names count down as ids rise, e.g. id 101 gives RepairList899.
						go.name = "RepairList" + (1000 - item.id);
						UIDragScrollView UIDS = go.GetComponent<UIDragScrollView>();
						UIDS.scrollView = RepairPanel;
						DockRepairList USDecList = go.GetComponent<DockRepairList>();
						USDecList.Photo.gameObject.GetComponent<UIDragScrollView>().scrollView = RepairPanel;
						USDecList.Init(item, RepairPanel, this, indd);
						RepairDic.Add(item.id, USDecList);
					}
					
				}
				// Ships in the running queue that are not in the wound list still get a row,
				// initialised with a zero-count troop. An id whose row is already shown from the
				// wound list keeps that row.
				for (int i = 0; i < Game.HospitalMgr.TroopToHeal.Count; i++)
				{
					if (Game.HospitalMgr.TroopToHeal[i].count > 0)
					{
						net_pb.S2CTroopInfo temp = new net_pb.S2CTroopInfo();
						temp.id = Game.HospitalMgr.TroopToHeal[i].id;
						temp.count = 0;
						if (RepairDic.ContainsKey(Game.HospitalMgr.TroopToHeal[i].id)) 
						{
							if (!RepairDic[Game.HospitalMgr.TroopToHeal[i].id].gameObject.activeSelf) {
								RepairDic[temp.id].gameObject.SetActive(true);
								RepairDic[temp.id].Init (temp, RepairPanel, this, indd);
							}
						}
						if (!RepairDic.ContainsKey(Game.HospitalMgr.TroopToHeal[i].id)) {
							GameObject go = NGUITools.AddChild (RepairParent, RepairListPrefab);
							go.name = "RepairList" + (1000 - temp.id);
							UIDragScrollView UIDS = go.GetComponent<UIDragScrollView> ();
							UIDS.scrollView = RepairPanel;
							DockRepairList USDecList = go.GetComponent<DockRepairList> ();
							USDecList.Photo.gameObject.GetComponent<UIDragScrollView> ().scrollView = RepairPanel;
							USDecList.Init (temp, RepairPanel, this, indd);
							RepairDic.Add (temp.id, USDecList);
						}
						
					}
				}
			}
			else
			{
				foreach (var item in Game.HospitalMgr.WoundTroopInfo)
				{
					if (RepairDic.ContainsKey(item.id))
					{
						RepairDic[item.id].gameObject.SetActive(true);
						RepairDic[item.id].Init(item, RepairPanel, this, indd);
					}
					else
					{
						GameObject go = NGUITools.AddChild(RepairParent, RepairListPrefab);
						go.name = "RepairList" + (1000 - item.id);
						UIDragScrollView UIDS = go.GetComponent<UIDragScrollView>();
						UIDS.scrollView = RepairPanel;
						DockRepairList USDecList = go.GetComponent<DockRepairList>();
						USDecList.Photo.gameObject.GetComponent<UIDragScrollView>().scrollView = RepairPanel;
						USDecList.Init(item, RepairPanel, this, indd);
						RepairDic.Add(item.id, USDecList);
					}
				}
			}
			

			// After a rebuild nothing is selected, so both repair buttons start grey until
			// CheckHealNum sees a selection.
			QueueAllBtn.isEnabled = true;
			QueueAllBtnLabel.color = Color.white;
			SeleteAllBtn.isEnabled = true;
			SeleteAllBtnLabel.color = Color.white;
			
			RepairBtn.gameObject.SetActive(true);
			ImmediatelyRepairBtn.gameObject.SetActive(false);
			RepairBtn.isEnabled = false;
			ImmediatelyRepairBtn.isEnabled = false;
			RepairBtnLabel.color = Gray;
			ImmediatelyRepairBtnLabel.color = Gray;
			GoldSpend.color = Gray;
			GoldBg.spriteName = GrayBg;
		}
		else
		{
			NonRepairs.SetActive(true);
			NonRepairsbottom.SetActive(true);

			TimeSpend.gameObject.SetActive(false);

			QueueAllBtn.isEnabled = false;
			QueueAllBtnLabel.color = Gray;
			SeleteAllBtn.isEnabled = false;
			SeleteAllBtnLabel.color = Gray;
			RepairBtn.gameObject.SetActive(true);
			ImmediatelyRepairBtn.gameObject.SetActive(false);
			RepairBtn.isEnabled = false;
			ImmediatelyRepairBtn.isEnabled = false;
			RepairBtnLabel.color = Gray;
			ImmediatelyRepairBtnLabel.color = Gray;
			GoldSpend.color = Gray;
			GoldBg.spriteName = GrayBg;
		}


		RepairParent.GetComponent<UITable>().Reposition();
		
		RepairPanel.ResetPosition();
		RepairPanel.RepositionLate();

	}
	/// <summary>
	/// Parses the first string of the queue args as "id:count" pairs separated by ';', e.g.
	/// "101:20;102:5" gives two entries. Parsing stops at the first piece without a colon, such as
	/// the empty piece after a trailing ';'. A non-numeric id or count throws from int.Parse.
	/// </summary>
	private void AddToTroopToHeal(net_pb.PBStrings strs)
	{
		if (Game.HospitalMgr.TroopToHeal.Count > 0)
		{
			Game.HospitalMgr.TroopToHeal.Clear();
		}
		string[] x = strs.values[0].Split(';');
		
		for (int i = 0; i < x.Length; i++)
		{
			string[] y = x[i].Split(':');
			if (y.Length < 2)
				break;
			
			net_pb.C2SCureTroop temp1 = new net_pb.C2SCureTroop();
			temp1.id = int.Parse(y[0]);
			int waitHealNumber = 0;
			waitHealNumber = int.Parse(y[1]);

			temp1.count = waitHealNumber;
			
			Game.HospitalMgr.TroopToHeal.Add(temp1);
		}
	}

	/// <summary>
	/// Collapses each visible row that is open, using the row's own toggle and tween.
	/// </summary>
	public void closeAllRepairs()
	{
		foreach (var items in RepairDic)
		{
			if (RepairDic[items.Key].gameObject.activeSelf && RepairDic[items.Key].Opend)
			{
				RepairDic[items.Key].OnClickOpenSprite();
				RepairDic[items.Key].Playtween();
			}
			
		}
	}

	/// <summary>
	/// Reloads the working balances from local resources: oil from stone, energy from wood and
	/// aranium from silver; CheckHealNum prices deficits with the same pairing.
	/// </summary>
	public static void ResetResouse()
	{
		haveOil = Game.LocalResMgr.GetLocalStone();
		haveEnergy = Game.LocalResMgr.GetLocalWood();
		haveAranium = Game.LocalResMgr.GetLocalSilver();
	}

	//一键治疗按钮
	public void OnRepairBtn()
	{
		// Sends with first argument 0; OnInstanceRepairBtn2 sends 1 after the gold confirmation.
		// The selection is cleared whether or not anything was sent.
		if (Game.HospitalMgr.TroopToHeal != null && Game.HospitalMgr.TroopToHeal.Count > 0)
		{
			GameSendMsg.C2SHeal(0, Game.HospitalMgr.TroopToHeal);
		}
		Game.HospitalMgr.TroopToHeal.Clear();
		Game.HospitalMgr.MonitorTroopHealChange();

		AudioClip clip = GameAssetCache.LoadAudioClip (33);
		if (clip != null)
			BackSoundMgr.Instance.SoundRes.PlayOneShot (clip);
	}


	public void OnInstanceRepairBtn()
	{
		// Shows a confirmation with the gold from the last CheckHealNum; the heal is sent only
		// from the OnInstanceRepairBtn2 callback.
		MessageCase mc = new MessageCase();
		mc.Show(string.Format(ExlDataMgr.GetText(222), GameCoinUtil.ToQianFenHaoString(gold)), WorldUIMain.Instance.CenterCityUI, OnInstanceRepairBtn2);
		return;
	}

	public void OnInstanceRepairBtn2(object obj)
	{
		if (Game.HospitalMgr.TroopToHeal != null && Game.HospitalMgr.TroopToHeal.Count > 0)
		{
			GameSendMsg.C2SHeal(1, Game.HospitalMgr.TroopToHeal);
		}
		Game.HospitalMgr.TroopToHeal.Clear();
		Game.HospitalMgr.MonitorTroopHealChange();
	}
	//一键箭移按钮
	public void OnAllAddToQueueBtn()
	{
		// The first press fills each wounded type with as many as the balances allow. It deducts
		// after each ship, so earlier types reduce what later ones get. The next press selects
		// every wounded ship at its full count, whatever it costs.
		if (AddAllToRepair)
		{
			ClickSelectAll();
		}
		else
		{
			ResetResouse();
			// With no wounded ships this returns before the toggle, so the mode stays the same;
			// the ClickSelectAll path returns only from ClickSelectAll and still flips.
			if (Game.HospitalMgr.WoundNum == 0)
				return;

			Game.HospitalMgr.TroopToHeal.Clear();

			foreach (var items in Game.HospitalMgr.WoundTroopInfo)
			{
				net_pb.C2SCureTroop temp = new net_pb.C2SCureTroop();
				temp.id = items.id;
				temp.count = MaxHeal(items.id, items.count);
				CutDownRes(temp.id, temp.count);
				Game.HospitalMgr.TroopToHeal.Add(temp);
			}
			Game.HospitalMgr.MonitorTroopHealChange();

			closeAllRepairs();
			
			// The guide step runs half a second later through SendGuide.
			Invoke("SendGuide",0.5f);
		}
		AddAllToRepair = !AddAllToRepair;
		SetRepariBtnLabel();
	}

	public void ClickSelectAll()
	{
		ResetResouse();
		if (Game.HospitalMgr.WoundNum == 0)
			return;

		Game.HospitalMgr.TroopToHeal.Clear();

		foreach (var items in Game.HospitalMgr.WoundTroopInfo)
		{
			net_pb.C2SCureTroop temp = new net_pb.C2SCureTroop();
			temp.id = items.id;
			temp.count = items.count;
			CutDownRes(temp.id, temp.count);
			Game.HospitalMgr.TroopToHeal.Add(temp);
		}
		Game.HospitalMgr.MonitorTroopHealChange(); 

		closeAllRepairs();
	}

	void SendGuide()
	{
		Game.C2CGuide();
	}

	/// <summary>
	/// Largest count of this ship payable from the working balances, capped at WoundNumber. For
	/// each resource with a positive cost it computes (balance + selected × cost) / cost, and
	/// returns 0 if that sum is not positive. E.g. haveOil 1000, oil cost 30, no other costs, 50
	/// wounded gives 33.
	/// </summary>
	public static int MaxHeal(int id, int WoundNumber, bool ExceptThisRes = true)
	{
		var a = ExlDataMgr.Ship;
		var res = a.GetRowById(id);
		if (res == null)
		{
			return 0;
		}
		int haveRes1 = 0;
		int haveRes2 = 0;
		int haveRes3 = 0;
		if (Game.CrossServerMgr.IsCrossServer)
		{
			haveRes1 = (int)res.GetRowField(ExlField_Ship.MeleeOil);
			haveRes2 = (int)res.GetRowField(ExlField_Ship.MeleeEnergy);
			haveRes3 = (int)res.GetRowField(ExlField_Ship.MeleeUranium);
		}else if(Game.LeagueMatchMgr.GetJoinState())
		{
			haveRes1 = (int)res.GetRowField(ExlField_Ship.BattleOil);
			haveRes2 = (int)res.GetRowField(ExlField_Ship.BattleEnergy);
			haveRes3 = (int)res.GetRowField(ExlField_Ship.BattleUranium);
		}
		else
		{
			haveRes1 = (int)res.GetRowField(ExlField_Ship.HealOil);
			haveRes2 = (int)res.GetRowField(ExlField_Ship.HealEnergy);
			haveRes3 = (int)res.GetRowField(ExlField_Ship.HealUranium);
		}


		long max1 = WoundNumber;
		long max2 = WoundNumber;
		long max3 = WoundNumber;
		
		long neednumber = WoundNumber;
		
		int haveArmys = 0;
		
		// ExceptThisRes false adds back this id's current selection, so choosing it again does not
		// charge its own cost twice.
		if (!ExceptThisRes)
		{
			haveArmys = GetToHealNumByID(id);
		}
		
		if (haveRes1 > 0)
		{
			if (haveOil + haveArmys * haveRes1 > 0)
			{
				max1 = (haveOil + haveArmys * haveRes1) / haveRes1;
			}
			else
			{
				return 0;
			}
		}
		
		if (haveRes2 > 0)
		{
			if (haveEnergy + haveArmys * haveRes2 > 0)
			{
				max2 = (haveEnergy + haveArmys * haveRes2) / haveRes2;
			}
			else
			{
				return 0;
			}
		}
		
		if (haveRes3 > 0)
		{
			if (haveAranium + haveArmys * haveRes3 > 0)
			{
				max3 = (haveAranium + haveArmys * haveRes3) / haveRes3;
			}
			else
			{
				return 0;
			}
		}

		List<long> maxlist = new List<long>();

		maxlist.Add(max1);
		maxlist.Add(max2);
		maxlist.Add(max3);
		maxlist.Sort();
		for (int i = 0; i < maxlist.Count; i++)
		{
			if (maxlist[i] < neednumber)
			{
				neednumber = maxlist[i];
			}
		}

		return (int)neednumber;
	}


	//取这个的数量
	public static int GetToHealNumByID(int id)
	{
		foreach (var items in Game.HospitalMgr.TroopToHeal)
		{
			if (items.id == id)
			{
				return items.count;
			}
		}
		return 0;
	}

	/// <summary>
	/// Subtracts count × unit cost, reduced by the BT_AUTO_REPAIR boost out of 10000. E.g. 40 ships
	/// at 50 oil with a 2000 boost remove 40×50×8000/10000 = 1600. Uses melee fields on a cross
	/// server and heal fields otherwise.
	/// </summary>
	public static void CutDownRes(int id, long AllRepairNum)
	{
		var a = ExlDataMgr.Ship;
		var res = a.GetRowById(id);
		if (res == null)
		{
			return;
		}
		int haveRes1 = 0;
		int haveRes2 = 0;
		int haveRes3 = 0;
		if (Game.CrossServerMgr.IsCrossServer)
		{
			haveRes1 = (int)res.GetRowField(ExlField_Ship.MeleeOil);
			haveRes2 = (int)res.GetRowField(ExlField_Ship.MeleeEnergy);
			haveRes3 = (int)res.GetRowField(ExlField_Ship.MeleeUranium);
		}
		else
		{
			haveRes1 = (int)res.GetRowField(ExlField_Ship.HealOil);
			haveRes2 = (int)res.GetRowField(ExlField_Ship.HealEnergy);
			haveRes3 = (int)res.GetRowField(ExlField_Ship.HealUranium);
		}


		var fix = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BufferTypes.BT_AUTO_REPAIR);

		haveOil = haveOil - AllRepairNum * haveRes1 * (10000 - fix) / 10000;
		haveEnergy = haveEnergy - AllRepairNum * haveRes2 * (10000 - fix) / 10000;
		haveAranium = haveAranium - AllRepairNum * haveRes3 * (10000 - fix) / 10000;

	}

	/// <summary>
	/// Shows each resource as held/needed, red when the need is above the local amount. A non-zero
	/// ChooseID replaces that ship's TroopToHeal count with its visible row's RepairNum.
	/// </summary>
	public void SetRes(int ChooseID = 0)
	{

		long haveRes1 = GetUsedRes(1, ChooseID);
		long haveRes2 = GetUsedRes(2, ChooseID);
		long haveRes3 = GetUsedRes(3, ChooseID);

		var boost = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BufferTypes.BT_AUTO_REPAIR);

		// Same 10000-based discount as CutDownRes, truncated once after the multiplication.
		haveRes1 = haveRes1 * (10000 - boost) / 10000;
		haveRes2 = haveRes2 * (10000 - boost) / 10000;
		haveRes3 = haveRes3 * (10000 - boost) / 10000;



		// While any healing queue runs, needs are shown as zero.
		if (Game.QueTimeMgr.QueueTimeList.Count > 0)
		{
			foreach (var items in Game.QueTimeMgr.QueueTimeList)
			{
				if (items.type == (int)QueueTimeType.QUEUE_HEALING)
				{
					haveRes1 = 0;
					haveRes2 = 0;
					haveRes3 = 0;
				}
			}
		}

		var curr1 = Game.LocalResMgr.GetLocalStone();
		var curr2 = Game.LocalResMgr.GetLocalWood();
		var curr3 = Game.LocalResMgr.GetLocalSilver();
		if (haveRes1 > curr1)
		{
			ResOil.text = Red + GameCoinUtil.CoinFormat(curr1) + "/" + GameCoinUtil.CoinFormat(haveRes1);
		}
		else
		{
			ResOil.text = Green + GameCoinUtil.CoinFormat(curr1) + "/" + GameCoinUtil.CoinFormat(haveRes1);
		}

		if (haveRes2 > curr2)
		{
			ResEnergy.text = Red + GameCoinUtil.CoinFormat(curr2) + "/" + GameCoinUtil.CoinFormat(haveRes2);
		}
		else
		{
			ResEnergy.text = Green + GameCoinUtil.CoinFormat(curr2) + "/" + GameCoinUtil.CoinFormat(haveRes2);
		}

		if (haveRes3 > curr3)
		{
			ResAranium.text = Red + GameCoinUtil.CoinFormat(curr3) + "/" + GameCoinUtil.CoinFormat(haveRes3);
		}
		else
		{
			ResAranium.text = Green + GameCoinUtil.CoinFormat(curr3) + "/" + GameCoinUtil.CoinFormat(haveRes3);
		}
	}

	/// <summary>
	/// Sums count × unit cost over selected ships other than ChooseID, then adds ChooseID's row
	/// RepairNum if that row is visible.
	/// </summary>
	private long GetUsedRes(int index, int ChooseID = 0)
	{
		long haveRes = 0;
		for (int i = 0; i < Game.HospitalMgr.TroopToHeal.Count; i++)
		{
			if (Game.HospitalMgr.TroopToHeal[i].count != 0 && Game.HospitalMgr.TroopToHeal[i].id != ChooseID)
			{
				haveRes += Game.HospitalMgr.TroopToHeal[i].count * GetOneNeedRes(Game.HospitalMgr.TroopToHeal[i].id, index);
			}
		}

		if (RepairDic.ContainsKey(ChooseID) && RepairDic[ChooseID].gameObject.activeSelf)
		{
			haveRes += RepairDic[ChooseID].RepairNum * GetOneNeedRes(ChooseID, index);
		}

		return haveRes;
	}

	/// <summary>
	/// Per-ship cost for index 1 (oil), 2 (energy) or any other value (uranium). Uses melee fields
	/// on a cross server and heal fields otherwise; 0 when the id is not in the Ship table.
	/// </summary>
	public static int GetOneNeedRes(int id, int index)
	{
		int ResMas = 0;
		var a = ExlDataMgr.Ship;
		var res = a.GetRowById(id);
		if (res == null)
		{
			return 0;
		}
		if (Game.CrossServerMgr.IsCrossServer)
		{
			if (index == 1)
			{
				ResMas = (int)res.GetRowField(ExlField_Ship.MeleeOil);
			}
			else if (index == 2)
			{
				ResMas = (int)res.GetRowField(ExlField_Ship.MeleeEnergy);
			}
			else
			{
				ResMas = (int)res.GetRowField(ExlField_Ship.MeleeUranium);
			}
		}
		else
		{
			if (index == 1)
			{
				ResMas = (int)res.GetRowField(ExlField_Ship.HealOil);
			}
			else if (index == 2)
			{
				ResMas = (int)res.GetRowField(ExlField_Ship.HealEnergy);
			}
			else
			{
				ResMas = (int)res.GetRowField(ExlField_Ship.HealUranium);
			}
		}
		return ResMas;
	}

	//斥候按钮
	public void ClickAlertBtn()
	{
		// A null return means the window did not open, and the method stops there.
		ComponentBase repair = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Dock/DockAlertLayOut");
		
		if (repair == null)
		{
			return;
		}
		
		DockAlertLayOut DALO = (DockAlertLayOut)repair;
	}

	/// <summary>
	/// Reads the state of the alert formation, which stays 0 if no formation matches. Home or
	/// marching hides the formation row and shows the go-out tip; any other state shows the row.
	/// </summary>
	public void ShowGoOut()
	{
		int state= 0;
		if (Game.DockMgr != null)
		{
			foreach (var item in Game.DockMgr.WarShipFormation)
			{
				if (item.formationId == Game.DockMgr.AlertFormationID)
				{
					state = item.state;
				}
			}
		}
		

		if (state == (int)formationState.FormationStateHome || state == (int)formationState.FormationStateMarching)
		{
			AlertFormation.gameObject.SetActive(false);
			GoOutTip.SetActive(true);
		}
		else
		{
			AlertFormation.gameObject.SetActive(true);
			GoOutTip.SetActive(false);
		}
		AlertParent.GetComponent<UITable>().RepositionLate();
		AlertPanel.RepositionLate();
	}

	public void GotoRepairForFree()
	{
		// On a cross server it only pushes the cross-server message. Without an alliance, or
		// without a tower point, it pushes a message. Otherwise it moves to the alliance tower on
		// the world map.
		if(Game.CrossServerMgr.IsCrossServer)
		{
			Game.CrossServerMgr.PushMessage();
		}
		else if(!Game.AlliancesMgr.AllianceState)
		{
			Singleton<MessageTotalMgr>.Instance.PushMessage(-15024);
		}
		else if(Game.AlliancesMgr.AllianceInfo != null && Game.AlliancesMgr.AllianceInfo.towerPoint != null)
		{
			WorldUIMain.Instance.CloseAllUIPanel();
			var list = new System.Collections.Generic.List<int>();
			list.Add(1);
			list.Add(0);
			WorldUIMain.Instance.OnSceneChange(list, true);
			// The tower's land point is converted to world units before moving there; the blink
			// and the free-button flag apply only if that land object is loaded.
			var unit = World.TransformLandToUnit(Game.AlliancesMgr.AllianceInfo.towerPoint.x, Game.AlliancesMgr.AllianceInfo.towerPoint.y);
			WorldUIMain.Instance.GotoPositionByUnit(unit.x, unit.y);
			var worldLand = World.Instance.GetWorldLandData(unit.x, unit.y);
			if(worldLand != null && worldLand.worldLandObj != null)
			{
				worldLand.worldLandObj.SetBlinkEffect(unit.x, unit.y);
				WorldLandObj.ShowFreeBtnForCvp = true;
			}
		}
		else
		{
			Singleton<MessageTotalMgr>.Instance.PushMessage(-19319);
		}
	}

	public void OnClickHelpBtn()
	{
		DesTipMgr.OnenTip(string.Empty, ExlDataMgr.GetText(2000401), KeepLabel.gameObject, new Vector3(-20, -60, 0));
	}

	//有关支援军增益的数据
	void S2CBattleGetRepairCount(net_pb.PBInt pbdata)
	{
		buffer = pbdata.value;
		if (buffer > 0 && isUseBuffer)
		{
			InitStart();
		}
	}

	/// <summary>
	/// Runs from InitStart and after each single-formation update so the count label follows
	/// formation changes.
	/// </summary>
	private void UpdateIncreaseNumber()
	{
		CurrNumLab.text = string.Format(ExlDataMgr.GetText(2002001), Game.DockMgr.CurrNum(), ExlField_Dormation.GetAllIncreaseNumber());
	}
}
