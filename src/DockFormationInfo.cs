/*
 * Drives the dock formation panel. It shows one fleet formation's aircraft carrier, ship grids,
 * planes and derived stats such as capacity, speed, load, survey, power and fire power. The player
 * can browse carriers in a centered scroll list, edit ship counts, deploy planes and equipment,
 * then save the formation or send it on a world march or a PVE stage attack. InitFormationInfo or
 * InitPVEFormationInfo fills the panel from a server formation; AddAC rebuilds the carrier cards
 * and recomputes the capacity All, which caps every grid edit. Edits collect in ShipList until
 * ClickAddOK sends them, and server events from Game.Instance reload the panel through
 * InitFormationInfo while it is active. Centering a card moves AC_temp, power and button states,
 * and IfSendArmy then routes to SendPVE, OnMarchGo (directly or through the parent send window) or
 * ChangeAC.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using net_pb;

public class DockFormationInfo : ComponentBase
{
	/// <summary>
	/// Static handle to the live panel. Awake sets it and OnDestroy clears it, so it is null while
	/// no panel exists.
	/// </summary>
	public static DockFormationInfo instatnce = null;

	public GameObject IsAlertObj;

	public DockFormationShip[] FormationShips;

	public UILabel Title;

	public UILabel AlertTitle;

	public UILabel FormationNum;

	public UILabel Power;

	/// <summary>
	/// Carrier march speed computed in AddAC and truncated to a whole number. GetSendTime scales it
	/// by game-config arg 17 to estimate travel time.
	/// </summary>
	private float ACSpeed;

	public UILabel SpeedNum;

	public UILabel LoadNum;

	public GameObject AllStateObj;

	public UILabel StateLabel;

	public GameObject DestroyerBtn;

	public UIButton AutoBtn;

	public UILabel AutoBtnLabel;

	public UIButton OkBtn;

	public UILabel OkBtnLabel;

	public UIButton RepairBtn;

	public GameObject RepairEffect;

	public GameObject ChangStateBtn;

	public UILabel ChangStateLabel;

	public UIScrollView SV;

	public UIGrid ACPartent;

	public GameObject SendArmyTime;

	public UILabel SemdArmyTimeLabel;

	/// <summary>
	/// Server formation currently shown. Its ship list is the saved state, and pending ShipList
	/// edits override it grid by grid.
	/// </summary>
	private S2CWarShipFormation FprmationInfo;

	/// <summary>
	/// Parent send window set through SendParent. When present, its target, march type and pirate
	/// id take precedence over this panel's own in the speed, travel-time and cooldown
	/// calculations, and IfSendArmy hands the march to it.
	/// </summary>
	private WorldArmSendFormationUI SendFormationUI ;

	/// <summary>
	/// Per-ten-thousand speed bonuses added to the multiplier in AddAC. Both are reset to zero
	/// before each speed calculation.
	/// </summary>
	private int PirateSpeed;

	private int VIPSpeedAddOn;

	/// <summary>
	/// Default local position of PvePosChange. InitFormationInfo restores it, while
	/// InitPVEFormationInfo moves the block to PvePos.
	/// </summary>
	private Vector3 pos = Vector3.zero;

	private Vector3 PvePos = new Vector3(-115f, 0f, 0f);

	/// <summary>
	/// Pending ship edits keyed by grid id. AddShipList replaces an entry, and
	/// ChangeShipInPrepareFormation sends every grid from 1 to 9 that has one. The counting code
	/// prefers these entries over the saved formation for the same grid. The dictionary is cleared
	/// whenever a formation is reloaded or a server auto add or cut is requested.
	/// </summary>
	private Dictionary<int, S2CTroopInfo> ShipList = new Dictionary<int, S2CTroopInfo>();

	private Color Blue = new Color(0.29411766f, 0.7137255f, 0.94509804f, 1f);

	private Color Yellow = new Color(1f, 0.8627451f, 0.23137255f, 1f);

	private Color Gray = new Color(0.5568628f, 0.5568628f, 0.5568628f, 1f);

	/// <summary>
	/// NGUI color tags placed before label text. Each colored piece is closed with [-].
	/// </summary>
	private string Green = "[9BFF7C]";

	private string Red = "[FF5353]";

	private string BlueText = "[7BCFFF]";

	private string White = "[CEE9FF]";

	/// <summary>
	/// Tip texts loaded in Awake. SetFormationNumColor copies one of them into FormationNumTip,
	/// depending on which extras it appends to the count label.
	/// </summary>
	private string NumTip1 = string.Empty;

	private string NumTip2 = string.Empty;

	private string NumTip3 = string.Empty;

	private string NumTip4 = string.Empty;

	private string NumTip5 = string.Empty;

	[HideInInspector]
	public DockSelectShipNum SelectShipNum;

	public int FormationID;

	public int Index;

	public GameObject ArrowBtns;

	public UIScrollView ArrowScrollview;

	public UIToggle SkipToggle;

	public GameObject PvePosChange;

	private Vector3 PositioUP = new Vector3(230f, 50f, 0f);

	private Vector3 PositioCenter = new Vector3(230f, 50f, 0f);

	/// <summary>
	/// Produce id of the formation's carrier, or -999 when there is none or its state is 0.
	/// UpdateCV and the boss cooldown lookups use it.
	/// </summary>
	private int ACProduceID;

	/// <summary>
	/// Formation state copied from the server formation. States 4 and 5 lock editing and hide the
	/// arrows, state 3 drives the repair countdown in Update, and state 0 makes the capacity zero.
	/// </summary>
	public int State;

	/// <summary>
	/// Set once the player presses the auto button. Until then SetAutoBtn2 may switch the button to
	/// cut mode on its own when every slot is full.
	/// </summary>
	private bool ClickAutoBtn;

	/// <summary>
	/// Total ship capacity of the formation: the per-grid capacity times six, computed in
	/// SetNumAll. Each of the six grids is capped at All / 6.
	/// </summary>
	private int All;

	/// <summary>
	/// Carrier assigned to the formation, taken from the last argument passed to AddAC. AC_temp, by
	/// contrast, follows the centered card.
	/// </summary>
	private S2CAirCraftCarrier ThisAC;

	[HideInInspector]
	public bool HaveReliefTroops;

	public bool SendArmy;

	/// <summary>
	/// Mode of the auto button: false means the next click auto-adds, true means it auto-cuts.
	/// </summary>
	private bool isCut;

	public bool IsMarching;

	public GameObject LeftBtn;

	public GameObject RightBtn;

	public UICenterOnChild CenterOnChild;

	/// <summary>
	/// Carrier cards keyed by list position. Key 0 is the no-carrier card and exists only while the
	/// formation has no carrier; keys 1..N follow Game.CVMgr.CVInfoList order.
	/// </summary>
	private Dictionary<int, GameObject> Children = new Dictionary<int, GameObject>();

	private Dictionary<int, S2CAirCraftCarrier> Children1 = new Dictionary<int, S2CAirCraftCarrier>();

	/// <summary>
	/// First and last card keys that InitLeftRightBtns uses to hide the arrows at the ends. The
	/// first key is 0 when the no-carrier card exists, otherwise 1.
	/// </summary>
	private int FristACIndex;

	private int LastACIndex;

	/// <summary>
	/// Card key of the carrier whose formationId matches FormationID, or 0. Comparing it with the
	/// centered card's Index decides whether the OK button confirms the formation or swaps its
	/// carrier.
	/// </summary>
	private int FormationACIndex;

	/// <summary>
	/// True when the counted ships reach All with at least one ship. It is passed to the parent's
	/// OnMarchGo and is required for a PVE rally.
	/// </summary>
	private bool FullShips;

	private GameObject Child;

	public GameObject RedPoint;

	private string FormationNumTip;

	/// <summary>
	/// Remaining boss cooldown in seconds. The SetTime coroutine counts it down, and OnMarchGo
	/// refuses to march while it is above zero.
	/// </summary>
	private float WorldBossCD;

	private float curPower;

	private float allPower;

	/// <summary>
	/// Ratio of current to maximum fire power. Update eases FireSlider toward it while isChange is
	/// set.
	/// </summary>
	private float fireValue;
	public UITexture Plane1_Head;

	public UILabel Plane1_Lv;

	public GameObject Plane1_Null;

	public UISprite Plane1_Kuang;

	public UISprite bg1;

	public GameObject PlaneStar1;

	public UITexture Plane2_Head;

	public UILabel Plane2_Lv;

	public GameObject Plane2_Null;

	public UISprite Plane2_Kuang;

	public UISprite bg2;

	public GameObject PlaneStar2;

	public UITexture Plane3_Head;

	public UILabel Plane3_Lv;

	public GameObject Plane3_Null;

	public UISprite Plane3_Kuang;

	public UISprite bg3;

	public GameObject PlaneStar3;

	public UILabel DockAcState;

	public UISlider FireSlider;

	private bool flag1;

	/// <summary>
	/// Produce id of the centered card's carrier, or -99861 when the centered card has no carrier.
	/// Plane deployment and OnPlanChanged target this carrier.
	/// </summary>
	private int curCVProduceId = -1;

	/// <summary>
	/// Carrier of the centered card; on load it is the formation's own carrier. Power, fire power,
	/// the equipment column and the break-shield check follow it.
	/// </summary>
	private S2CAirCraftCarrier AC_temp;

	public UILabel FirePowerLable;

	public UILabel SurveyLable;

	private bool isEnForcementAttack;

	/// <summary>
	/// True right after enabling. The next AddAC fully initializes every card and schedules
	/// InitPosition, then clears this flag.
	/// </summary>
	private bool RefreshACOredr = true;

	/// <summary>
	/// 1 when the confirmed march uses the carrier's equipment skill (set in ConfirmMakeSkill),
	/// otherwise 0. It is passed to C2SMarch or to the parent window.
	/// </summary>
	private int useCVEquipSkill;

	private string _CurrPlane1Head = string.Empty;

	private string _CurrPlane2Head = string.Empty;

	private string _CurrPlane3Head = string.Empty;

	/// <summary>
	/// Plane slots 1..3 of the carrier being edited. Start makes sure all three keys exist, and the
	/// slot lookups by key rely on that.
	/// </summary>
	private Dictionary<int, PBPlaneInfo> currentPlaneDic;

	private PBPlaneInfo plane1_Info;

	private PBPlaneInfo plane2_Info;

	private PBPlaneInfo plane3_Info;

	private GameObject starSprPrefab;

	/// <summary>
	/// Pool of star sprites reused by GetFreeStarSpr. An inactive entry is free.
	/// </summary>
	private List<GameObject> totalSpr = new List<GameObject>(20);

	private int sweepId;

	/// <summary>
	/// Set whenever fireValue changes, so that Update animates the slider. It is cleared once the
	/// slider reaches the target.
	/// </summary>
	private bool isChange = true;

	/// <summary>
	/// Per-second timer for the repair countdown in Update, driven by unscaled RealTime.
	/// </summary>
	private float CountDown;

	/// <summary>
	/// Seconds of repair left, shown in the send-time label. It is recomputed from HP when the
	/// formation's carrier is centered; otherwise it drops by one per SetRepairTime call.
	/// </summary>
	private int AddHPCountDown;

	public GameObject BtnSkillSet;

	private bool isPVE;

	/// <summary>
	/// Makes sure GameSendMsg.RejudgeIsAttackMe is sent at most once between enables.
	/// </summary>
	private bool sendmsg;

	[HideInInspector]
	public bool IsAttackingPirates;

	/// <summary>
	/// OnCenter sets this flag. Update re-enables the plan button after 1.2 seconds unless OnFinish
	/// clears the flag first.
	/// </summary>
	private bool ifOnCenter;

	private float onCenterTime;

	private int pirateID;

	private long roleId;

	private long userId;

	private int RallyTime;

    private int _level;
    public GameObject ChangeBtn;

	/// <summary>
	/// Target data stored by InitSendArmy or InitRallySendArmy and read by OnMarchGo and
	/// SetCDTimes.
	/// </summary>
	private PBRss myRss;

	private int needResourceId;

	private int needNum;

	private string needStr;

	/// <summary>
	/// Target tile coordinates. Both are -1 until a send is initialized.
	/// </summary>
	private int xIndex = -1;

	private int yIndex = -1;

	/// <summary>
	/// March kind chosen from the target. It defaults to AttackLand and keeps its last value when
	/// InitSendArmy returns early.
	/// </summary>
	private WorldMarchEnum type = WorldMarchEnum.AttackLand;

	private Dictionary<int,int> AllCanAddShipsInPVE = new Dictionary<int, int>();
	public UILabel ACName;

	public UISprite NemberSpr;

	public UILabel NemberLab;

	public UILabel ACstate;

	public UIButton btnSelectPlan;

	public GameObject DockChoosePlanList;

	public UISprite selectShipSp;

	public UISprite selectPlanSp;
    public GameObject[] EquipButtons;

    public GameObject FormationGO;

    public GameObject EquipmentGO;

    /// <summary>
    /// Level requirement read by CheckBuildOpen. It is shown in the refusal message of
    /// EquipmentBtnClick.
    /// </summary>
    private int equipLevel;

    /// <summary>
    /// Runs before Start. It loads the card prefab and tip texts and creates the plane dictionary
    /// that Start and the Init methods fill.
    /// </summary>
    private void Awake()
	{
		instatnce = this;
        if (starSprPrefab == null)
		{
			// The star prefab is loaded lazily; GetFreeStarSpr repeats the same check before
			// instantiating.
			starSprPrefab = GameAssetCache.LoadPrefab("Prefabs/Factory/AirPlaneStarspr") as GameObject;
		}
		Child = (GameAssetCache.LoadPrefab("Prefabs/Dock/DockChooseACList") as GameObject);
		NumTip1 = ExlDataMgr.GetText(2134);
		NumTip2 = ExlDataMgr.GetText(2135);
		NumTip3 = ExlDataMgr.GetText(2136);
		NumTip4 = ExlDataMgr.GetText(2137);
		NumTip5 = ExlDataMgr.GetText(2138);
		SendArmyTime.SetActive(false);
		currentPlaneDic = new Dictionary<int, PBPlaneInfo>();
		NemberSpr.gameObject.SetActive(false);
		// Only the skill-state event is subscribed here. The remaining events are subscribed in
		// Start, and all of them are removed in OnDestroy.
		Game.Instance.SetBtnUseSkillStateEvent += new Game.OnSetBtnUseSkillState(SetBtnSkillSetState);
	}

	private void Start()
	{
		// Empty plane entries fill slots 1..3, so later code can index currentPlaneDic[1], [2] and
		// [3] without a key check.
		plane1_Info = new PBPlaneInfo();
		plane2_Info = new PBPlaneInfo();
		plane3_Info = new PBPlaneInfo();
		if (!currentPlaneDic.ContainsKey(1))
		{
			currentPlaneDic.Add(1, plane1_Info);
		}
		if (!currentPlaneDic.ContainsKey(2))
		{
			currentPlaneDic.Add(2, plane2_Info);
		}
		if (!currentPlaneDic.ContainsKey(3))
		{
			currentPlaneDic.Add(3, plane3_Info);
		}
		SetNormalShow();
		// Subscribed once here. OnBtnSelectPlanClicked later removes and re-adds this handler as
		// the plan panel is toggled.
		CenterOnChild.onCenter = (UICenterOnChild.OnCenterCallback)Delegate.Combine(CenterOnChild.onCenter, new UICenterOnChild.OnCenterCallback(OnCenter));
		Game.Instance.OneFormation += new Game.OnS2COneFormation(UpdateOneFormation);
		Game.Instance.GetSupportArmy += new Game.OnS2CGetSupportArmy(GetsupportArmy);
		Game.Instance.OneFormationState += new Game.OnS2COneFormationState(FormationChangState);
		Game.Instance.S2CCVInfoUpdateEvent += new Game.OnS2CCVInfoUpdate(UpdateCV);
		Game.Instance.GetAlertFormation += new Game.OnS2CGetAlertFormation(UpdateFprmation);
		Game.Instance.GetPrepareFormation += new Game.OnS2CGetPrepareFormation(PrepareFormation);
		Game.Instance.RoleBoostsUpdateTo += new Game.OnRoleBoostsUpdateTo(PrepareFormation);
		Game.Instance.GetReinforcesArmy += new Game.OnS2CGetAllReinforcesArmy(GetsupportArmy);
		// Both handlers run when the centering spring settles. InitCurrentAC is combined first, so
		// it runs before OnFinish.
		CenterOnChild.onFinished = (SpringPanel.OnFinished)Delegate.Combine(CenterOnChild.onFinished, new SpringPanel.OnFinished(InitCurrentAC));
		CenterOnChild.onFinished = (SpringPanel.OnFinished)Delegate.Combine(CenterOnChild.onFinished, new SpringPanel.OnFinished(OnFinish));
		Game.Instance.IsFristPeaceTime += new Game.OnS2CIsFristPeaceTime(FristPeaceTime);
        Game.Instance.onUpdateCVEquipEvent += UpdateCVEquipment;
    }

	/// <summary>
	/// Acts only when the player has a single formation. RoleData[114] equal to 1 triggers a server
	/// query whose answer arrives through FristPeaceTime; any other value clears the flag at once.
	/// </summary>
	private void InitStart()
	{
		if (Game.DockMgr.WarShipFormation.Count == 1)
		{
			if (Game.Instance.RoleData[114] == 1)
			{
				GameSendMsg.C2SIsFristPeaceTime();
				DockUI.IsFristPeaceTime = true;
			}
			else
			{
				DockUI.IsFristPeaceTime = false;
			}
		}
	}

	/// <summary>
	/// Unsubscribes everything that Awake and Start added. The handlers still check
	/// activeInHierarchy, because the panel stays subscribed while it is hidden.
	/// </summary>
	private void OnDestroy()
	{
		Game.Instance.OneFormation -= new Game.OnS2COneFormation(UpdateOneFormation);
		Game.Instance.GetSupportArmy -= new Game.OnS2CGetSupportArmy(GetsupportArmy);
		Game.Instance.OneFormationState -= new Game.OnS2COneFormationState(FormationChangState);
		Game.Instance.S2CCVInfoUpdateEvent -= new Game.OnS2CCVInfoUpdate(UpdateCV);
		Game.Instance.GetAlertFormation -= new Game.OnS2CGetAlertFormation(UpdateFprmation);
		Game.Instance.GetPrepareFormation -= new Game.OnS2CGetPrepareFormation(PrepareFormation);
		Game.Instance.RoleBoostsUpdateTo -= new Game.OnRoleBoostsUpdateTo(PrepareFormation);
		Game.Instance.GetReinforcesArmy -= new Game.OnS2CGetAllReinforcesArmy(GetsupportArmy);
		CenterOnChild.onFinished = (SpringPanel.OnFinished)Delegate.Remove(CenterOnChild.onFinished, new SpringPanel.OnFinished(InitCurrentAC));
		CenterOnChild.onFinished = (SpringPanel.OnFinished)Delegate.Remove(CenterOnChild.onFinished, new SpringPanel.OnFinished(OnFinish));
		Game.Instance.IsFristPeaceTime -= new Game.OnS2CIsFristPeaceTime(FristPeaceTime);
        Game.Instance.onUpdateCVEquipEvent -= UpdateCVEquipment;
        Game.Instance.SetBtnUseSkillStateEvent -= new Game.OnSetBtnUseSkillState(SetBtnSkillSetState);
		instatnce = null;
	}

	private void OnEnable()
	{
		// Resets per-opening state because the panel object is reused: send mode, marching, cut
		// mode, cooldown and the parent link.
		IsAttackingPirates = false;
		WorldBossCD = 0f;
		State = 0;
		RefreshACOredr = true;
		ClickAutoBtn = false;
		HaveReliefTroops = false;
		SendArmy = false;
		isCut = false;
		IsMarching = false;
		OkBtn.gameObject.SetActive(true);
		AutoBtn.gameObject.SetActive(true);
		ArrowBtns.SetActive(true);
		ArrowScrollview.enabled = true;
		RedPoint.SetActive(false);
		// Because the parent link is cleared here, a caller must call SendParent after the object
		// has been enabled.
		SendParent(null);
		sendmsg = false;
		// The fire slider restarts at zero, and Update animates it once a fire value is set.
		FireSlider.value = 0f;
        FormationBtnClick();
        SetBtnSkillSetState();
        // The skip-animation toggle appears only for a PVE stage send.
        if (PveMissionUI.Instance != null && PveMissionUI.Instance.isPveSendArmy)
		{
			SkipToggle.gameObject.SetActive(true);
		}
		else
		{
			SkipToggle.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Returns to the ship view and drops the chosen equipment skills, so the next opening starts
	/// from the defaults.
	/// </summary>
	private void OnDisable()
	{
		ResetAirObj();
		Game.EquipmentMgr.DelAllEquipmentSkillInfo();
	}

	private void FristPeaceTime(int index)
	{
		if(!this.gameObject.activeInHierarchy)
		{
			return;
		}
		// Server reply to InitStart's query. It matters only for a sole formation being sent out.
		// A positive index while the dock is below the level in game-config 79 keeps the flag on
		// and hides the state button and the alert marker.
		if (Game.DockMgr.WarShipFormation.Count == 1 && SendArmy)
		{
			if (index > 0 && Game.CityMgr.BuildLevel(BuildingType.Dock) < int.Parse(ExlField_GameConfig.GetArg2(79).ToString()))
			{
				DockUI.IsFristPeaceTime = true;
				ChangStateBtn.SetActive(false);
				IsAlertObj.SetActive(false);
				AlertTitle.text = ExlDataMgr.GetText(2142);
			}
			else
			{
				DockUI.IsFristPeaceTime = false;
				ChangStateBtn.SetActive(true);
				IsAlertObj.SetActive(true);
			}
		}
	}

	/// <summary>
	/// When editing is not locked (states 4 and 5) and the centered card is not the formation's
	/// carrier, closing asks whether to apply the selection. Confirm goes to CloseUIWindow2 and
	/// cancel to CloseUIWindow3. The prompt text differs when the no-carrier card is centered. In
	/// every other case the window just closes.
	/// </summary>
	public void CloseUIWindow()
	{
		if (State != 4 && State != 5 && ChangeCV())
		{
			MessageCase messageCase = new MessageCase();
			if (CenterOnChild.centeredObject != null && CenterOnChild.centeredObject.GetComponent<DockChooseACList>().Index == 0)
			{
				messageCase.Show(ExlDataMgr.GetText(2112), WorldUIMain.Instance.CenterCityUI, CloseUIWindow2, CloseUIWindow3, null, null, ExlDataMgr.GetText(2161), 0);
			}
			else
			{
				messageCase.Show(ExlDataMgr.GetText(2111), WorldUIMain.Instance.CenterCityUI, CloseUIWindow2, CloseUIWindow3, null, null, ExlDataMgr.GetText(2129), 0);
			}
		}
		else
		{
			WorldUIMain.Instance.CloseWindowsBase(null);
		}
	}

	private void CloseUIWindow2(object obj)
	{
		if (OkBtn.isEnabled)
		{
			// The centered card still differs from the formation's carrier, so IfSendArmy reaches
			// ChangeAC and applies the selection.
			IfSendArmy();
		}
		else
		{
			Singleton<MessageTotalMgr>.Instance.PushMessage(-120018, false);
		}
	}

	private void CloseUIWindow3(object obj)
	{
		WorldUIMain.Instance.CloseWindowsBase(null);
	}

	private void UpdateCV(S2CAirCraftCarrier info)
	{
		if(!this.gameObject.activeInHierarchy)
		{
			return;
		}
		// Works from the carrier list, not from info. It finds the formation's carrier by
		// ACProduceID, rebuilds the cards through AddAC, and refreshes the fire power and survey
		// labels. If no carrier matches, those labels keep their old text.
		foreach (S2CAirCraftCarrier carrier in Game.CVMgr.CVInfoList)
		{
			if (carrier.produceId == ACProduceID)
			{
				AddAC(carrier);
				float allFirePower = Game.CVMgr.GetAllFirePower(ThisAC);
				float curFirePower = Game.CVMgr.GetCurFirePower(ThisAC);
				// A positive fire power is white; exactly zero is shown in red.
				if (curFirePower > 0f)
				{
					FirePowerLable.text = White + GameCoinUtil.CoinFormat((long)curFirePower);
				}
				if (curFirePower == 0f)
				{
					FirePowerLable.text = Red + GameCoinUtil.CoinFormat((long)curFirePower) + "[-]";
				}
				GetSurveVaule(carrier);
				break;
			}
		}
		// The fire slider, plane grid, cooldown and power then follow the centered carrier
		// (AC_temp and curCVProduceId).
		if (AC_temp != null)
		{
			GetFirePowerValue(AC_temp);
		}
		OnPlanChanged(info);
		SetCDTimes();
		SetPower(AC_temp);
	}

	/// <summary>
	/// Stores current divided by maximum fire power as the slider target. For example, 300 of 1200
	/// gives 0.25, and Update then steps the slider toward it.
	/// </summary>
	public void GetFirePowerValue(S2CAirCraftCarrier info)
	{
		allPower = Game.CVMgr.GetAllFirePower(info);
		curPower = Game.CVMgr.GetCurFirePower(info);
		fireValue = curPower / allPower;
		isChange = true;
	}

	/// <summary>
	/// Survey value shown with text 4904. It starts from the carrier's level value and adds the
	/// quality row's flat gather plus each special boost whose boost row has battle type 4 or 6,
	/// attribute 12 and a value type other than 1. The total is raised by equipment skill 120 and
	/// scaled by (10000 + equipment skill 12) / 10000. Example: 1000 base + 200 quality + 50 boost
	/// = 1250; with a flat add of 0 and a percent of 2000, 1250 × 12000 / 10000 = 1500. Without a
	/// quality row only the base value is shown.
	/// </summary>
	public void GetSurveVaule(S2CAirCraftCarrier curCVInfo)
	{
		if (curCVInfo == null)
		{
			SurveyLable.text = "0 " + ExlDataMgr.GetText(4904);
			return;
		}
		int gather = ExlField_CVData.GetGatherRealValue(curCVInfo.infoId, curCVInfo.level);
		ExlRow qualityRow = ExlField_CVQualityNew.GetQualityRow(curCVInfo.infoId, curCVInfo.colorQuality);
		if (qualityRow != null)
		{
			gather += (int)qualityRow.GetRowField(ExlField_CVQualityNew.Gather_Z);
			int boostId1 = (int)qualityRow.GetRowField(ExlField_CVQualityNew.SpecialBoostID_1);
			int valueType1 = 0;
			// Boost slots 1 and 2 are looked up only for a positive id. Slot 3 is looked up
			// directly and simply adds nothing when no row is found.
			if (boostId1 > 0)
			{
				ExlRow boostRow1 = ExlDataMgr.RoleBoosts.GetRowById(boostId1);
				int attributeId1 = 0;
				int battleType1 = 0;
				if (boostRow1 != null)
				{
					attributeId1 = (int)boostRow1.GetRowField(ExlField_RoleBoosts.AttributeID);
					battleType1 = (int)boostRow1.GetRowField(ExlField_RoleBoosts.BattleType);
					valueType1 = (int)boostRow1.GetRowField(ExlField_RoleBoosts.ValueType);
				}
				if (battleType1 == 4 || battleType1 == 6)
				{
					int boostValue1 = (int)qualityRow.GetRowField(ExlField_CVQualityNew.Num_1);
					if (valueType1 != 1 && attributeId1 == 12)
					{
						gather += boostValue1;
					}
				}
			}
			int boostId2 = (int)qualityRow.GetRowField(ExlField_CVQualityNew.SpecialBoostID_2);
			int valueType2 = 0;
			if (boostId2 > 0)
			{
				ExlRow boostRow2 = ExlDataMgr.RoleBoosts.GetRowById(boostId2);
				int attributeId2 = 0;
				int battleType2 = 0;
				if (boostRow2 != null)
				{
					attributeId2 = (int)boostRow2.GetRowField(ExlField_RoleBoosts.AttributeID);
					battleType2 = (int)boostRow2.GetRowField(ExlField_RoleBoosts.BattleType);
					valueType2 = (int)boostRow2.GetRowField(ExlField_RoleBoosts.ValueType);
				}
				if (battleType2 == 4 || battleType2 == 6)
				{
					int boostValue2 = (int)qualityRow.GetRowField(ExlField_CVQualityNew.Num_2);
					if (valueType2 != 1 && attributeId2 == 12)
					{
						gather += boostValue2;
					}
				}
			}
			int boostId3 = (int)qualityRow.GetRowField(ExlField_CVQualityNew.SpecialBoostID_3);
			int valueType3 = 0;
			ExlRow boostRow3 = ExlDataMgr.RoleBoosts.GetRowById(boostId3);
			int attributeId3 = 0;
			int battleType3 = 0;
			if (boostRow3 != null)
			{
				attributeId3 = (int)boostRow3.GetRowField(ExlField_RoleBoosts.AttributeID);
				battleType3 = (int)boostRow3.GetRowField(ExlField_RoleBoosts.BattleType);
				valueType3 = (int)boostRow3.GetRowField(ExlField_RoleBoosts.ValueType);
			}
			if (battleType3 == 4 || battleType3 == 6)
			{
				int boostValue3 = (int)qualityRow.GetRowField(ExlField_CVQualityNew.Num_3);
				if (valueType3 != 1 && attributeId3 == 12)
				{
					gather += boostValue3;
				}
			}
			// The integer cast truncates: 1333 × 10050 / 10000 = 1339.665 becomes 1339.
			gather = (int)((gather + Game.CVMgr.GetCVEquipSkillAdd(curCVInfo.produceId, 120)) * (float)(10000 + Game.CVMgr.GetCVEquipSkillAdd(curCVInfo.produceId, 12)) / 10000f);
		}
		ExlRow cvRow = ExlDataMgr.CVData.GetRowById(curCVInfo.infoId);
		int cvGather = (int)cvRow.GetRowField(ExlField_CVData.Gather_Z);
		SurveyLable.text = GameCoinUtil.ToQianFenHaoString(gather) + " " + ExlDataMgr.GetText(4904);
	}

	/// <summary>
	/// Sets up the state button and the alert marker. State 0 hides the button entirely.
	/// </summary>
	private void AlertFormationID()
	{
		ChangStateBtn.SetActive(true);
		IsAlertObj.SetActive(false);
		Title.transform.parent.gameObject.SetActive(true);
		SetFormationNumColor();
		if (State == 0)
		{
			ChangStateBtn.SetActive(false);
			return;
		}
		// For any formation other than the alert formation, or during first peace time, the button
		// is enabled, and it is hidden during first peace time. The alert formation itself shows
		// the alert marker, hides the normal title and disables the button.
		if (FormationID != Game.DockMgr.AlertFormationID || DockUI.IsFristPeaceTime)
		{
			ChangStateBtn.GetComponent<UIButton>().isEnabled = true;
			ChangStateLabel.text = ExlDataMgr.GetText(2139);
			if (DockUI.IsFristPeaceTime)
			{
				ChangStateBtn.SetActive(false);
			}
			else
			{
				ChangStateBtn.SetActive(true);
			}
		}
		else
		{
			IsAlertObj.SetActive(true);
			Title.transform.parent.gameObject.SetActive(false);
			ChangStateBtn.GetComponent<UIButton>().isEnabled = false;
			ChangStateLabel.text = ExlDataMgr.GetText(2140);
		}
	}

	/// <summary>
	/// Prepare and boost updates reload only the alert formation.
	/// </summary>
	private void PrepareFormation()
	{
		if (!this.gameObject.activeInHierarchy)
		{
			return;
		}
		if (FormationID == Game.DockMgr.AlertFormationID)
		{
			UpdateFprmation();
		}
	}

	/// <summary>
	/// Reloads the stored formation with the current flags, after CityOutSortMgr has refreshed its
	/// carrier data.
	/// </summary>
	private void UpdateFprmation()
	{
		if (!this.gameObject.activeInHierarchy)
		{
			return;
		}
		CityOutSortMgr.Instance.InitCV();
		InitFormationInfo(FprmationInfo, FormationID, SendArmy, IsMarching, Index, isEnForcementAttack, sweepId);
	}

	/// <summary>
	/// Closes the LittleLoading indicator that ClickAutoAdd opens. The panel is then reloaded only
	/// if the event's formation id matches the shown one.
	/// </summary>
	private void UpdateOneFormation(S2CWarShipFormation info)
	{
		if(!gameObject.activeSelf)
			return;
		LittleLoading.Close();
		CityOutSortMgr.Instance.InitCV();
		if(info.formationId == FormationID)
		{
			InitFormationInfo(info, FormationID, SendArmy, IsMarching, Index, isEnForcementAttack, sweepId);
		}
	}

	private void GetsupportArmy()
	{
		if (!this.gameObject.activeInHierarchy)
		{
			return;
		}
		InitFormationInfo(FprmationInfo, FormationID, SendArmy, IsMarching, Index, isEnForcementAttack, sweepId);
	}

	/// <summary>
	/// A state change is applied by looking the formation up in Game.DockMgr.WarShipFormation, so
	/// the panel shows the manager's copy rather than the event payload.
	/// </summary>
	private void FormationChangState(PBIntKeyValue info)
	{
		if (!this.gameObject.activeInHierarchy)
		{
			return;
		}
		foreach (S2CWarShipFormation formation in Game.DockMgr.WarShipFormation)
		{
			if (formation.formationId == FormationID)
			{
				InitFormationInfo(formation, FormationID, SendArmy, IsMarching, Index, isEnForcementAttack, sweepId);
			}
		}
	}

	/// <summary>
	/// States 4 and 5 hide the confirm, auto and arrow controls and freeze the arrow scroll view.
	/// Every other state shows them.
	/// </summary>
	public void SetBtnsFalse()
	{
		if (State == 4 || State == 5)
		{
			OkBtn.gameObject.SetActive(false);
			AutoBtn.gameObject.SetActive(false);
			ArrowBtns.SetActive(false);
			ArrowScrollview.enabled = false;
		}
		else
		{
			OkBtn.gameObject.SetActive(true);
			AutoBtn.gameObject.SetActive(true);
			ArrowBtns.SetActive(true);
			ArrowScrollview.enabled = true;
		}
	}

	public void setSpeedNum(float Speed)
	{
	}

	/// <summary>
	/// Chooses the march type from the target tile type. No tile means occupying land. Types 7–10
	/// attack or occupy a resource depending on attack. Types above 199 and below 300 map to one
	/// Bermuda type, and 300 maps to the other. Type 11 looks the pirate id up from the pirate at
	/// the tile; if there is none, the method returns before type, roleId and userId are set.
	/// </summary>
	public void InitSendArmy(PBRss rss, int x, int y, int pirateid = 0, bool attack = false)
	{
		xIndex = x;
		yIndex = y;
		myRss = rss;
		pirateID = pirateid;
		if (rss == null)
		{
			type = WorldMarchEnum.OccupyLand;
		}
		else if (rss.type == 5)
		{
			type = WorldMarchEnum.AttackCity;
		}
		else if (rss.type == 4)
		{
			type = WorldMarchEnum.QijiRally;
		}
		else if (rss.type == 101)
		{
			type = WorldMarchEnum.LittleWonder;
		}
        else if (rss.type == 102)
        {
			type = WorldMarchEnum.WorldBoss;
        }
        else if (rss.type == 105)
        {
			type = WorldMarchEnum.AllianceBoss;
        }
        else if (rss.type == 6)
        {
			type = WorldMarchEnum.AttackLand;
        }
        else if (rss.type == 11)
        {
			// Pirate records are keyed as "Pirate{x}_{y}" in world unit coordinates.
			WorldUnit worldUnit = World.TransformLandToUnit(rss.point.x, rss.point.y);
            PirateData aDictionary = Game.PirateMgr.GetADictionary("Pirate" + worldUnit.x + "_" + worldUnit.y);
            if (aDictionary == null)
            {
                return;
            }
            pirateID = ExlField_PirateData.GetPirateID(aDictionary.num, aDictionary.Level);
            type = WorldMarchEnum.PVEAttack;
        }
        else if (rss.type >= 7 && rss.type <= 10)
        {
            if (attack)
            {
                type = WorldMarchEnum.AttackRes;
            }
            else
            {
                type = WorldMarchEnum.OccupyRes;
            }
        }
        else if (rss.type > 199 && rss.type < 301)
        {
            if (rss.type == 300)
            {
                type = WorldMarchEnum.BattleBermudaRss;
            }
            else
            {
                type = WorldMarchEnum.BattleBermuda;
            }
        }
        else if (rss.type == 105)
        {
            type = WorldMarchEnum.AllianceBoss;
        }
        // roleId and userId identify the tile owner and are sent with most march types.
        if (rss != null)
        {
            roleId = rss.roleId;
            userId = rss.userId;
        }
	}

	/// <summary>
	/// Unlike InitSendArmy, the coordinates come from the tile's point converted to world units,
	/// and the caller supplies the march type and rally time. For PVERally the pirate id is
	/// refreshed from the pirate at the tile when one exists; otherwise the passed id stays.
	/// </summary>
	public void InitRallySendArmy(PBRss rss, int time, WorldMarchEnum type, int pirateid = 0)
	{
		myRss = rss;
		WorldUnit worldUnit = World.TransformLandToUnit(rss.point.x, rss.point.y);
		xIndex = worldUnit.x;
		yIndex = worldUnit.y;
		pirateID = pirateid;
		this.type = type;
		RallyTime = time;
		roleId = rss.roleId;
		userId = rss.userId;
		if (type == WorldMarchEnum.PVERally)
		{
			PirateData aDictionary = Game.PirateMgr.GetADictionary("Pirate" + xIndex + "_" + yIndex);
			if (aDictionary != null)
			{
				pirateID = ExlField_PirateData.GetPirateID(aDictionary.num, aDictionary.Level);
			}
		}
	}

	/// <summary>
	/// Sends C2SMarch with arguments that depend on the march type. Occupy-land and little-wonder
	/// marches go without owner ids. Boss marches pass the tile's wonderId in the pirate slot, PVE
	/// attacks pass sweepId, rallies pass RallyTime, and the remaining types pass useCVEquipSkill.
	/// A positive boss cooldown blocks the march and closes the window.
	/// </summary>
	public void OnMarchGo()
	{
		if (WorldBossCD > 0f)
		{
			Singleton<MessageTotalMgr>.Instance.PushMessage(-127047, false);
			WorldUIMain.Instance.CloseWindowsBase(null);
		}
		else
		{
			if (type == WorldMarchEnum.OccupyLand)
			{
				GameSendMsg.C2SMarch(type, xIndex, yIndex, -1L, -1L, FormationID, pirateID, null, 0, -1, null, 0, 0, 0);
			}
			else if (type == WorldMarchEnum.LittleWonder)
			{
				GameSendMsg.C2SMarch(type, xIndex, yIndex, -1L, -1L, FormationID, pirateID, null, 0, -1, null, 0, 0, 0);
			}
            else if (type == WorldMarchEnum.WorldBoss || type == WorldMarchEnum.AllianceBoss)
            {
                int worldBoss = 0;
                if (myRss != null)
                {
                    worldBoss = myRss.wonderId;
                }
                GameSendMsg.C2SMarch(type, xIndex, yIndex, -1L, -1L, FormationID, worldBoss, null, 0, -1, null, 0, 0, 0);
            }
            else if (type == WorldMarchEnum.PVEAttack)
			{
				// During guide step 11, the guide manager receives the target instead of a march
				// request.
				if(UIGuideMgr.Instance != null && UIGuideMgr.Instance.GuideId == 11 && UIGuideMgr.Instance.ISGuideforExit())
				{
					UIGuideMgr.Instance.PrePareToSendArmy(xIndex, yIndex);
				}
				else
				{
					GameSendMsg.C2SMarch(type, xIndex, yIndex, -1L, -1L, FormationID, pirateID, null, 0, -1, null, 0, 0, sweepId);
				}
			}
			else if (type == WorldMarchEnum.QijiRally || type == WorldMarchEnum.PVERally || type == WorldMarchEnum.CityRally)
			{
				// City and PVE rallies need alliance membership. A wonder rally does not, and it
				// targets World.QijiPositionUnit instead of the stored tile.
				if (Game.AlliancesMgr.AllianceState == false && type != WorldMarchEnum.QijiRally)
				{
					ErrorBox.InitErrorBox(ExlDataMgr.GetText(204), false, false, -500);
				}
				else if (type == WorldMarchEnum.QijiRally)
				{
					GameSendMsg.C2SMarch(type, World.QijiPositionUnit.x, World.QijiPositionUnit.y, roleId, userId, FormationID, pirateID, null, RallyTime, -1, null, 0, 0, 0);
				}
				else if (type == WorldMarchEnum.PVERally)
				{
					// A PVE rally also needs a full formation.
					if (FullShips == false)
					{
						Singleton<MessageTotalMgr>.Instance.PushMessage(-127033, false);
						return;
					}
					if (Game.AlliancesMgr.AllianceState == false)
					{
						Singleton<MessageTotalMgr>.Instance.PushMessage(-120031, false);
						return;
					}
					GameSendMsg.C2SMarch(type, xIndex, yIndex, roleId, userId, FormationID, pirateID, null, RallyTime, -1, null, 0, 0, 0);
				}
				else
				{
					GameSendMsg.C2SMarch(type, xIndex, yIndex, roleId, userId, FormationID, pirateID, null, RallyTime, -1, null, 0, 0, 0);
				}
			}
			else
			{
				GameSendMsg.C2SMarch(type, xIndex, yIndex, roleId, userId, FormationID, pirateID, null, 0, -1, null, 0, useCVEquipSkill, 0);
			}
			// Marches of these types close only the top window; all other marches close every
			// window.
			if (type == WorldMarchEnum.AttackRes || type == WorldMarchEnum.AttackCity || type == WorldMarchEnum.AttackLand || type == WorldMarchEnum.WorldBoss || type == WorldMarchEnum.LittleWonder|| type == WorldMarchEnum.QijiRally || type == WorldMarchEnum.AllianceBoss)
			{
				WorldUIMain.Instance.CloseWindowsBase(null);
			}
			else
			{
				WorldUIMain.Instance.CloseAllWindows();
			}
		}
	}

	/// <summary>
	/// Returns false only for resource occupation, taken from the parent window's type if there is
	/// a parent, or else from this panel's type. The empty-plane warning and the red point are
	/// skipped in that case.
	/// </summary>
	private bool ISAttack()
	{
		GameDebug.Log("type : " + type);
		if (SendFormationUI != null && SendFormationUI.type == WorldMarchEnum.OccupyRes)
		{
			return false;
		}
		if (type == WorldMarchEnum.OccupyRes)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// The skill-setting button appears only in send mode and only when the current carrier
	/// (Game.EquipmentMgr.CurProduceId) has equipment skills.
	/// </summary>
	private void SetBtnSkillSetState()
	{
		List<PBIntKeyValue> temp = Game.CVMgr.GetSkillIDbyCVProductID(Game.EquipmentMgr.CurProduceId);
		if (temp == null || temp.Count == 0)
		{
			BtnSkillSet.gameObject.SetActive(false);
		}
		else
		{
			if (SendArmy)
				BtnSkillSet.gameObject.SetActive(true);
			else
				BtnSkillSet.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Main entry for a world formation, and the order of its steps matters. FprmationInfo and
	/// State are stored before SetState and AlertFormationID read them. AddAC then sets ThisAC and
	/// recomputes All, and only after that are the ship slots rebuilt, because InitShip takes All.
	/// </summary>
	public void InitFormationInfo(S2CWarShipFormation info, int formationID, bool SendArmy = false, bool IsMarching = false, int index = -1, bool isenForcementAttack = false, int useMoppingUpItemId = 0)
	{
		this.SendArmy = SendArmy;
		this.IsMarching = IsMarching;
		this.isEnForcementAttack = isenForcementAttack;
		sweepId = useMoppingUpItemId;
		isPVE = false;
		// Non-PVE path: shows the state block, state button and arrows that InitPVEFormationInfo
		// hides.
		if (!isPVE)
		{
			if (AllStateObj != null)
				AllStateObj.SetActive(true);
			if (ChangStateBtn != null)
				ChangStateBtn.SetActive(true);
			if (LeftBtn != null)
				LeftBtn.SetActive(true);
			if (RightBtn != null)
				RightBtn.SetActive(true);
		}
		PvePosChange.transform.localPosition = pos;
		FormationID = formationID;
		Game.EquipmentMgr.CurProduceId = info.airCraft;
		SetBtnSkillSetState();
		// While this condition holds, the server is asked to re-check whether the player is under
		// attack. sendmsg blocks repeats until the next enable.
		if (Game.DockMgr.GetGoAllOut() && Game.DockMgr.SomeoneAttackMe && Game.DockMgr.IfAlertFormationAtHome() && !sendmsg)
		{
			sendmsg = true;
			GameSendMsg.RejudgeIsAttackMe();
		}
		// -1 keeps the stored Index. If the stored Index is still 0 or less, it is looked up from
		// the formation id.
		if (index != -1)
		{
			Index = index;
		}
		else if (Index <= 0)
		{
			Index = Game.DockMgr.GetIndexByFormationID(formationID);
		}
		if (!SendArmy)
		{
			Title.text = ExlDataMgr.GetText(2141);
		}
		else
		{
			Title.text = ExlDataMgr.GetText(2142);
		}
		if (DockUI.IsFristPeaceTime)
		{
			ChangStateBtn.SetActive(false);
		}
		else
		{
			AlertTitle.text = ExlDataMgr.GetText(2144);
			ChangStateBtn.SetActive(true);
		}
		FprmationInfo = info;
		State = info.state;
		SetState();
		AlertFormationID();
		// A formation without a carrier (airCraft <= 0) gets the no-carrier card.
		if (info.airCraft <= 0)
		{
			AddAC(null);
		}
		else
		{
			using (List<S2CAirCraftCarrier>.Enumerator carrierEnumerator = Game.CVMgr.CVInfoList.GetEnumerator())
			{
				while (carrierEnumerator.MoveNext())
				{
					S2CAirCraftCarrier carrier = carrierEnumerator.Current;
					if (carrier.produceId == info.airCraft)
					{
						AddAC(carrier);
						break;
					}
				}
			}
		}
		// Every slot is first emptied and then filled from the server grid with the same GridID.
		// Grids absent from info stay empty.
		if (FprmationInfo.ship != null)
		{
			int i = 0;
			while (i < FormationShips.Length)
			{
				FormationShips[i].InitFormationID(formationID);
				FormationShips[i].InitShip(null, All);
				i++;
			}
			int j = 0;
			while (j < FormationShips.Length)
			{
				foreach (S2CGridWarShip gridShip in info.ship)
				{
					if (FormationShips[j].GridID == gridShip.gridId)
					{
						FormationShips[j].InitShip(gridShip, All);
					}
				}
				j++;
			}
		}
		// Pending edits are discarded because the reloaded formation is the new baseline.
		ShipList.Clear();
		SetSendArmTime();
		InitStart();
		InitRedPoint();
		if (SendArmy)
		{
			SetCDTimes();
		}
		SetFormationNumColor();
		// Fire power, survey and power start from the formation's carrier. AC_temp changes later
		// as cards are centered.
		if (ThisAC != null)
		{
			AC_temp = ThisAC;
            GetFirePowerValue(ThisAC);
			if (curPower > 0f)
			{
				FirePowerLable.text = White + GameCoinUtil.CoinFormat((long)curPower);
			}
			if (curPower == 0f)
			{
				FirePowerLable.text = White + GameCoinUtil.CoinFormat((long)curPower) + "[-]";
			}
			GetSurveVaule(ThisAC);
		}
		else
		{
			FirePowerLable.text = Red + "0[-]";
		}
		SetPower(AC_temp);
		IsHaveEquipmentSkill();
	}


	/// <summary>
	/// PVE-stage entry. It hides the world controls, moves the layout to PvePos and restores the
	/// skip-animation toggle from RoleData[229]. SetPlaneGrid writes the carrier's planes into the
	/// slots, and power comes from SetPowerPVE instead of SetPower.
	/// </summary>
	public void InitPVEFormationInfo(S2CWarShipFormation info, int formationID, bool SendArmy = false, bool IsPVE = false)
	{
		this.SendArmy = SendArmy;
		isPVE = IsPVE;
		if (AllStateObj != null)
		AllStateObj.SetActive(false);
		if (ChangStateBtn != null)
		ChangStateBtn.SetActive(false);
		if (LeftBtn != null)
		  LeftBtn.SetActive(false);
		if (RightBtn != null)
		RightBtn.SetActive(false);
		PvePosChange.transform.localPosition = PvePos;
		FormationID = formationID;
		Game.EquipmentMgr.CurProduceId = info.airCraft;
		SetBtnSkillSetState();
		if (!SendArmy)
		{
			Title.text = ExlDataMgr.GetText(2142);
			AlertTitle.text = ExlDataMgr.GetText(2142);
		}
		else
		{
			Title.text = ExlDataMgr.GetText(2142);
			AlertTitle.text = ExlDataMgr.GetText(2142);
		}
		if (Game.Instance.RoleData.ContainsKey(229) && SkipToggle != null)
		{
			// A nonzero role value 229 checks the toggle.
			SkipToggle.Set(((int)Game.Instance.RoleData[229] == 0) ? false : true);
		}
		FprmationInfo = info;
		State = info.state;
		SetState();
		AlertFormationID();
		SendArmyTime.SetActive(false);
		plane1_Info = new PBPlaneInfo();
		plane2_Info = new PBPlaneInfo();
		plane3_Info = new PBPlaneInfo();
		if (!currentPlaneDic.ContainsKey(1))
		{
			currentPlaneDic.Add(1, plane1_Info);
		}
		if (!currentPlaneDic.ContainsKey(2))
		{
			currentPlaneDic.Add(2, plane2_Info);
		}
		if (!currentPlaneDic.ContainsKey(3))
		{
			currentPlaneDic.Add(3, plane3_Info);
		}
		if (info.airCraft <= 0)
		{
			AddAC(null);
		}
		else
		{
			foreach (S2CAirCraftCarrier carrier in Game.CVMgr.CVInfoList)
			{
				if (carrier.produceId == info.airCraft)
				{
					AddAC(carrier);
					SetPlaneGrid(carrier.battlePlane);
					SetAcNameAndQuality(carrier);
					break;
				}
			}
		}
		if (FprmationInfo.ship != null)
		{
			int i = 0;
			while (i < FormationShips.Length)
			{
				FormationShips[i].InitFormationID(formationID);
				FormationShips[i].InitShip(null, All);
				i++;
			}
			int j = 0;
			while (j < FormationShips.Length)
			{
				foreach (S2CGridWarShip gridShip in info.ship)
				{
					if (FormationShips[j].GridID == gridShip.gridId)
					{
						FormationShips[j].InitShip(gridShip, All);
					}
				}
				j++;
			}
		}
		if (ThisAC != null)
		{
			
			GetSurveVaule(ThisAC);
		}
		ShipList.Clear();
		InitRedPoint();
		SetFormationNumColor();
		SetPowerPVE();
		IsHaveEquipmentSkill();
	}


	/// <summary>
	/// Local auto fill for PVE. Each slot gets its current ship type at the default count, which
	/// AddShipList resolves to the available number capped at All / 6. Nothing is sent to the
	/// server.
	/// </summary>
	private void AutoAddInChapterPvE()
	{
		for (int i = 0; i < FormationShips.Length; i++)
		{
				AddShipList(FormationShips[i].GridID, FormationShips[i].ShipId, -999, true);
		}
		SetPowerPVE();
	}

	/// <summary>
	/// In an enforcement attack, both buttons work only if the centered carrier has an enabled
	/// break-shield skill. Otherwise they are enabled here, although SetBtn and SetAutoBtn2 may
	/// disable them later.
	/// </summary>
	public void IsHaveEquipmentSkill()
	{
		if (isEnForcementAttack)
		{			
			if (AC_temp != null && Game.CVMgr.IsHaveEnableBreakShieldSkillByID(AC_temp.produceId))
			{
				AutoBtn.isEnabled = true;
				OkBtn.isEnabled = true;
				OkBtnLabel.color = Color.white;
				AutoBtnLabel.color = Color.white;
			}
			else
			{
				AutoBtn.isEnabled = false;
				OkBtn.isEnabled = false;
				OkBtnLabel.color = Color.gray;
				AutoBtnLabel.color = Color.gray;
			}
		}
		else
		{
			AutoBtn.isEnabled = true;
			OkBtn.isEnabled = true;
			OkBtnLabel.color = Color.white;
			AutoBtnLabel.color = Color.white;
		}
	}

	private void SetSendArmTime()
	{
		if (SendArmy)
		{
			SendArmyTime.SetActive(true);
			int sendTime = GetSendTime();
			// During guide step 11 against a pirate, the shown travel time is capped at
			// game-config arg 92.
			if(UIGuideMgr.gettype() &&  UIGuideMgr.Instance != null && UIGuideMgr.Instance.GuideId == 11 && sendTime > int.Parse(ExlField_GameConfig.GetArg1(92)) && pirateID >0)
			{
				sendTime = int.Parse(ExlField_GameConfig.GetArg1(92));
			}
			SemdArmyTimeLabel.text = DateTimeExtend.ToSmartTimeFormatString(sendTime);
			// In state 3 the label shows the repair countdown instead of the travel time.
			if (State == 3 && SendArmy)
			{
				SetRepairTime();
			}
			else
			{
				SemdArmyTimeLabel.text = DateTimeExtend.ToSmartTimeFormatString(sendTime);
				SemdArmyTimeLabel.color = new Color(0.60784316f, 1f, 0.4862745f, 1f);
			}
		}
		else
		{
			SendArmyTime.SetActive(false);
		}
	}

	/// <summary>
	/// When the formation's carrier is centered, the countdown is recomputed as missing HP divided
	/// by game-config value 73. For example, 10000 max, 4000 current and a value of 20 give 300
	/// seconds. Otherwise the stored value drops by one per call, which Update makes once per
	/// second, and the label clears once it reaches zero.
	/// </summary>
	private void SetRepairTime()
	{
		if (!SendArmy)
		{
			return;
		}
		if (CenterOnChild.centeredObject == null)
		{
			return;
		}
		DockChooseACList centeredCard = CenterOnChild.centeredObject.GetComponent<DockChooseACList>();
		if (centeredCard.Index == FormationACIndex)
		{
			int maxHp = centeredCard.ThisAC.maxHp;
			int currentHp = centeredCard.ThisAC.currentHp;
			AddHPCountDown = (maxHp - currentHp) / int.Parse(ExlField_GameConfig.GetArg1(73));
			if (maxHp - currentHp <= 0)
			{
				AddHPCountDown = 0;
			}
			SemdArmyTimeLabel.text = string.Format(ExlDataMgr.GetText(5019), DateTimeExtend.ToSmartTimeFormatString(AddHPCountDown));
			SemdArmyTimeLabel.color = Color.white;
		}
		else
		{
			AddHPCountDown--;
			if (AddHPCountDown > 0)
			{
				SemdArmyTimeLabel.text = string.Format(ExlDataMgr.GetText(5019), DateTimeExtend.ToSmartTimeFormatString(AddHPCountDown));
			}
			else
			{
				SemdArmyTimeLabel.text = string.Empty;
			}
		}
	}

	/// <summary>
	/// Travel time in whole seconds from the player's home tile to the target, with ACSpeed scaled
	/// by game-config arg 17. The parent window's target is used when a parent is set.
	/// </summary>
	public int GetSendTime()
	{
		if (SendFormationUI != null)
		{
			WorldUnit worldUnit = World.TransformLandToUnit(Game.Instance.ClientRoleInfo.point.x, Game.Instance.ClientRoleInfo.point.y);
			return (int)WorldMarchMgr.GetMoveTotalTime(new Vector2(worldUnit.x, worldUnit.y), new Vector2(SendFormationUI.xIndex, SendFormationUI.yIndex), ACSpeed * float.Parse(ExlField_GameConfig.GetArg2(17)));
		}
		WorldUnit homeUnit = World.TransformLandToUnit(Game.Instance.ClientRoleInfo.point.x, Game.Instance.ClientRoleInfo.point.y);
		return (int)WorldMarchMgr.GetMoveTotalTime(new Vector2(homeUnit.x, homeUnit.y), new Vector2(xIndex, yIndex), ACSpeed * float.Parse(ExlField_GameConfig.GetArg2(17)));
	}

	public void SendParent(WorldArmSendFormationUI SendFormationUI )
	{
		this.SendFormationUI = SendFormationUI;
	}

	/// <summary>
	/// Records a pending count for a grid, replacing any earlier edit. With the default num of
	/// -999, the count becomes everything available for that ship type (GetAllNumByID) capped at
	/// All / 6; an All of 7560 caps each grid at 1260. ChangeNum also refreshes the matching slot,
	/// through its PVE variant in PVE. The capacity label is recomputed at the end.
	/// </summary>
	public void AddShipList(int gridid, int ShipId, int num = -999, bool ChangeNum = true)
	{
		if (num == -999)
		{
			num = GetAllNumByID(ShipId, gridid, false);
            if (num > All / 6)
			{
				num = All / 6;
			}
		}
		if (ShipList.ContainsKey(gridid))
		{
			ShipList.Remove(gridid);
		}
		S2CTroopInfo value = new S2CTroopInfo
		{
			id = ShipId,
			count = num
		};
		ShipList.Add(gridid, value);
		if (ChangeNum)
		{
			for (int i = 0; i < FormationShips.Length; i++)
			{
				if (FormationShips[i].GridID == gridid)
				{
					if (isPVE)
					{
						FormationShips[i].InitNumAndIconByPVE(ShipId, num, All);
					}
					else
					{
						FormationShips[i].InitNumAndIcon(ShipId, num, All);
					}
					break;
				}
			}
		}
		SetFormationNumColor();
	}

	private void SetAutoBtn2()
	{
		if (!ClickAutoBtn)
		{
			AutoBtnLabel.text = ExlDataMgr.GetText(2145);
			isCut = false;
		}
		// Outside a PVE stage send, states 0, 4 and 5 disable both buttons. Without a PveMissionUI
		// instance this check is skipped, and the buttons keep their current state.
		if (PveMissionUI.Instance != null && !PveMissionUI.Instance.isPveSendArmy)
		{
			if (State == 4 || State == 5 || State == 0)
			{
				AutoBtn.isEnabled = false;
				AutoBtnLabel.color = Gray;
				OkBtn.isEnabled = false;
				OkBtnLabel.color = Gray;
				return;
			}
			else
			{
				AutoBtn.isEnabled = true;
				AutoBtnLabel.color = Color.white;
				OkBtn.isEnabled = true;
				OkBtnLabel.color = Color.white;
			}
		}
		// During guide steps 10, 11, 13, 28 and 39, the button is held in add mode.
		if(UIGuideMgr.gettype() )
		{
			if(UIGuideMgr.Instance.GuideId == 10 || UIGuideMgr.Instance.GuideId == 11|| UIGuideMgr.Instance.GuideId == 13 || UIGuideMgr.Instance.GuideId == 28 || UIGuideMgr.Instance.GuideId == 39)
			{
				AutoBtnLabel.text = ExlDataMgr.GetText(2145);
				isCut = false;
				return;
			}
		}
		if (isCut)
		{
			AutoBtnLabel.text = ExlDataMgr.GetText(2146);
		}
		else
		{
			AutoBtnLabel.text = ExlDataMgr.GetText(2145);
			// Before the player has clicked, the button switches to cut mode once every slot
			// reports Full.
			if (!ClickAutoBtn)
			{
				for (int i = 0; i < FormationShips.Length; i++)
				{
					if (!FormationShips[i].Full)
					{
						return;
					}
				}
				isCut = true;
				AutoBtnLabel.text = ExlDataMgr.GetText(2146);
			}
		}
	}

	/// <summary>
	/// The auto button is usable only while the formation's own carrier is centered; with another
	/// card centered it is greyed out.
	/// </summary>
	private void SetAutoBtn()
	{
		if (CenterOnChild.centeredObject != null)
		{
			if (CenterOnChild.centeredObject.GetComponent<DockChooseACList>().Index != FormationACIndex)
			{
				AutoBtn.isEnabled = false;
				AutoBtnLabel.color = Gray;
			}
			else
			{
				SetAutoBtn2();
			}
		}
	}

	/// <summary>
	/// Syncs the carrier cards with Game.CVMgr.CVInfoList and records AC as ThisAC. A no-carrier
	/// card under key 0 is created when AC is null and destroyed when a carrier arrives. Cards 1..N
	/// are created on demand and reactivated, and extra cards are hidden. Afterwards it recomputes
	/// capacity and load, and speed when the carrier is in a non-zero state.
	/// </summary>
	private void AddAC(S2CAirCraftCarrier AC)
	{
		GameObject child = null;
		int index = 0;
		bool added = false;
		if (!Children.ContainsKey(0))
		{
			if (AC == null)
			{
				added = true;
				child = NGUITools.AddChild(ACPartent.gameObject, Child);
				// The click-to-center component is removed, so clicking a card does not center it.
				UICenterOnClick centerOnClick = child.GetComponent<UICenterOnClick>();
				if (centerOnClick != null)
				{
					UnityEngine.Object.Destroy(centerOnClick);
				}
				child.GetComponent<DockChooseACList>().InitDockChooseACList(null, 0);
				Children.Add(index, child);
				child.name = "ACList00" + index;
			}
		}
		else if (AC != null && Children.ContainsKey(0))
		{
			GameObject oldChild = Children[0].gameObject;
			Children.Remove(0);
			UnityEngine.Object.Destroy(oldChild);
		}
		if (AC == null)
		{
			FristACIndex = 0;
		}
		else
		{
			FristACIndex = 1;
		}
		LastACIndex = Game.CVMgr.CVInfoList.Count;
		using (List<S2CAirCraftCarrier>.Enumerator carrierEnumerator = Game.CVMgr.CVInfoList.GetEnumerator())
		{
			while (carrierEnumerator.MoveNext())
			{
				S2CAirCraftCarrier carrier = carrierEnumerator.Current;
				index++;
				// Remembers the card key of this formation's carrier for the confirm-or-swap
				// decision.
				if (carrier.formationId == FormationID)
				{
					FormationACIndex = index;
				}
				if (!Children.ContainsKey(index))
				{
					added = true;
					child = NGUITools.AddChild(ACPartent.gameObject, Child);
					UICenterOnClick centerOnClick = child.GetComponent<UICenterOnClick>();
					if (centerOnClick != null)
					{
						UnityEngine.Object.Destroy(centerOnClick);
					}
					// Names are zero-padded to three digits (ACList005, ACList042, ACList120), so
					// their string order matches list order.
					if (index < 10)
					{
						child.name = "ACList00" + index;
					}
					if (index < 100 && index >= 10)
					{
						child.name = "ACList0" + index;
					}
					if (index >= 100)
					{
						child.name = "ACList" + index;
					}
					Children.Add(index, child);
				}
				if (Children.ContainsKey(index))
				{
					if (!Children[index].gameObject.activeSelf)
					{
						Children[index].gameObject.SetActive(true);
					}
					// Card contents are refreshed only on the first call after enable.
					if (RefreshACOredr)
					{
						Children[index].GetComponent<DockChooseACList>().InitDockChooseACList(carrier, index);
					}
				}
			}
		}
		// When the carrier list shrinks, cards whose key exceeds the list length are hidden rather
		// than destroyed, and they are reused if the list grows again.
		if (Children.Count > Game.CVMgr.CVInfoList.Count)
		{
			for (int i = Game.CVMgr.CVInfoList.Count; i < Children.Count; i++)
			{
				if (Children.ContainsKey(i + 1))
				{
					Children[i + 1].gameObject.SetActive(false);
				}
			}
		}
		if (added)
		{
			ACPartent.Reposition();
		}
		SV.gameObject.SetActive(!DockChoosePlanList.activeSelf);
		InitLeftRightBtns();
		// On the first call after enable, InitPosition centers the formation's carrier 0.1 s
		// later.
		if (RefreshACOredr)
		{
			RefreshACOredr = false;
			Invoke("InitPosition", 0.1f);
		}
		else
		{
			// Later calls do not re-center. They only find the card holding this formation's
			// carrier and refresh the OK text.
			for (int j = 0; j <= Children.Count; j++)
			{
				if (Children.ContainsKey(j))
				{
					if (Children[j].GetComponent<DockChooseACList>().ThisAC != null)
					{
						if (Children[j].GetComponent<DockChooseACList>().ThisAC.formationId == FormationID)
						{
							FormationACIndex = j;
							SetOkBtnText();
						}
					}
				}
			}
		}
		ThisAC = AC;
		SetNumAll();
		SetLoadNum();
		// Speed is computed only for a carrier in a non-zero state, and only while the confirm
		// button is visible.
		if (AC != null && AC.state != 0)
		{
			ACProduceID = AC.produceId;
			ExlRow rowById = ExlDataMgr.CVData.GetRowById(AC.infoId);
			if (rowById != null)
			{
				PirateSpeed = 0;
				VIPSpeedAddOn = 0;
				if (OkBtn.gameObject.activeSelf)
				{
					if (type == WorldMarchEnum.WorldBoss)
					{
						VIPSpeedAddOn = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.ATTACK_PIREATE_SPEED);
					}
					// Against pirates (through the parent, the stored id or IsAttackingPirates),
					// the bonus is game-config 87 plus the pirate-speed boost, and the VIP add-on
					// is dropped.
					if ((SendFormationUI != null && SendFormationUI.pirateID > 0) || pirateID != 0 || IsAttackingPirates)
					{
						PirateSpeed = int.Parse(ExlField_GameConfig.GetArg1(87)) + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.ATTACK_PIREATE_SPEED);
						VIPSpeedAddOn = 0;
					}
					// Speed = flat sum × (10000 + percent sum) / 10000, then truncated. A flat 100
					// with a percent of 2500 gives 100 × 12500 / 10000 = 125.
					ACSpeed = (ExlField_CVData.GetSpeedRealValue(AC.infoId, AC.level) + Game.CVMgr.GetCVSkillAdd(AC.produceId, 114) + Game.CVMgr.GetCVEquipSkillAdd(AC.produceId, 114) + Game.CVMgr.GetCVSkillAdd(AC.produceId, 104) + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.AIRCRAFT_SPEED_ADD) + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.ALL_SPEED_ADD) + ExlField_CVQualityNew.GetQualityAttriValue(AC.infoId, AC.colorQuality, 4, 0)) * (float)(10000 + Game.CVMgr.GetCVSkillAdd(AC.produceId, 214) + Game.CVMgr.GetCVEquipSkillAdd(AC.produceId, 214) + Game.CVMgr.GetCVSkillAdd(AC.produceId, 204) + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.AIRCRAFT_SPEED_ECONOMICS) + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.ALL_SPEED_ECONOMICS) + GetSpeedAdditionByEquipment(AC.produceId) + GetSpeedAdditionByGenius() + ExlField_CVQualityNew.GetQualityAttriValue(AC.infoId, AC.colorQuality, 4, 1) + PirateSpeed + VIPSpeedAddOn) / 10000f;
					ACSpeed = (int)ACSpeed;
					SpeedNum.text = GameCoinUtil.ToQianFenHaoString((int)ACSpeed) + " " + ExlDataMgr.GetText(4901);
				}
				SetFormationNumColor();
			}
		}
		else
		{
			// No carrier, or a carrier in state 0, sets card index 0 and ACProduceID -999.
			FormationACIndex = 0;
			ACProduceID = -999;
			if (OkBtn.gameObject.activeSelf)
			{
				ACSpeed = 0f;
				SpeedNum.text = "0 " + ExlDataMgr.GetText(4901);
			}
		}
	}

	/// <summary>
	/// Per-ten-thousand speed bonus from equipment skills that match the march type, which is taken
	/// from the parent window when present. A pirate target adds skill 19 on top of that.
	/// </summary>
	public int GetSpeedAdditionByEquipment(int productID)
	{
		int speedBoostAdd = 0;
		WorldMarchEnum tempType;

		if (SendFormationUI == null)
		{
			tempType = type;
		}
		else
		{
			tempType = SendFormationUI.type;
		}
		switch (tempType)
		{
			case WorldMarchEnum.AttackCity:
				speedBoostAdd += Game.CVMgr.GetCVEquipSkillAdd(productID, 322);
				break;
			case WorldMarchEnum.WorldBoss:
				speedBoostAdd += Game.CVMgr.GetCVEquipSkillAdd(productID, 19);
				break;
			case WorldMarchEnum.QijiRally:
				speedBoostAdd += Game.CVMgr.GetCVEquipSkillAdd(productID, 325);
				break;
			case WorldMarchEnum.LittleWonder:
				speedBoostAdd += Game.CVMgr.GetCVEquipSkillAdd(productID, 325);
				break;
		}
		if ((SendFormationUI != null && SendFormationUI.pirateID > 0) || pirateID != 0)
		{
			speedBoostAdd += Game.CVMgr.GetCVEquipSkillAdd(productID, 19);
		}
		return speedBoostAdd;
	}

	/// <summary>
	/// Same selection for role boosts: city attack, world boss and the two wonder types each add
	/// one boost, and other types add nothing.
	/// </summary>
	public int GetSpeedAdditionByGenius()
	{
		int speedBoostAdd = 0;
		WorldMarchEnum tempType;

		if (SendFormationUI == null)
		{
			tempType = type;
		}
		else
		{
			tempType = SendFormationUI.type;
		}
		switch (tempType)
		{
			case WorldMarchEnum.AttackCity:
				speedBoostAdd += Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.Base_SPEED_ECONOMICS);
				break;
			case WorldMarchEnum.WorldBoss:
				speedBoostAdd += Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.ATTACK_PIREATE_SPEED);
				break;
			case WorldMarchEnum.QijiRally:
				speedBoostAdd += Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.Bermuda_SPEED_ECONOMICS);
				break;
			case WorldMarchEnum.LittleWonder:
				speedBoostAdd += Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.Bermuda_SPEED_ECONOMICS);
				break;
		}
		return speedBoostAdd;
	}

	/// <summary>
	/// Ships of one type available to a grid. It counts the type across the saved formation plus
	/// the barracks, subtracts what grids 4..9 other than gridid hold, and adds prepared ships.
	/// Example: saved grid 4 holds 300 and grid 5 holds 200 of the type, and the barracks hold 500;
	/// for grid 4 the result is 1000 − 200 = 800 before prepared ships. DonotContainself also
	/// subtracts the grid itself.
	/// </summary>
	public int GetAllNumByID(int shipid, int gridid, bool DonotContainself = false)
	{
		int total = 0;
		if (FprmationInfo != null&&FprmationInfo.ship!=null)
		{
			foreach (S2CGridWarShip gridShip in FprmationInfo.ship)
			{
				if (gridShip.warShipId == shipid)
				{
					total += gridShip.num;
				}
			}
		}
		foreach (S2CTroopInfo troop in Game.BarrackMgr.BarrackInfo)
		{
			if (troop.id == shipid)
			{
				total += troop.count;
			}
		}
		// A pending edit replaces the saved grid. Switching a grid to another ship type therefore
		// frees that grid's saved ships of this type for other grids.
		for (int i = 4; i <= 9; i++)
		{
			if (i != gridid || DonotContainself)
			{
				if (ShipList.ContainsKey(i))
				{
					if (ShipList[i].id == shipid)
					{
						total -= ShipList[i].count;
					}
				}
				else if (FprmationInfo != null && FprmationInfo.ship != null)
				{
					foreach (S2CGridWarShip gridShip in FprmationInfo.ship)
					{
						if (gridShip.warShipId == shipid)
						{
							if (gridShip.gridId == i)
							{
								total -= gridShip.num;
							}
						}
					}
				}
			}
		}
		// With go-all-out on, an attack in progress and the alert formation at home, a non-alert
		// formation does not count prepared ships, so the method returns before adding them.
		if (Game.DockMgr.GetGoAllOut() && FormationID != Game.DockMgr.AlertFormationID)
		{
			if (Game.DockMgr.SomeoneAttackMe && Game.DockMgr.IfAlertFormationAtHome())
			{
				return total;
			}
		}
		if (FprmationInfo != null && FprmationInfo.ship != null)
		{
			total += Game.DockMgr.GetAllPrepare(shipid);
		}
		return total;
	}

	/// <summary>
	/// Opens the carrier selection window, passing the formation's carrier id or -9999 when no
	/// formation is loaded.
	/// </summary>
	public void ClickCV()
	{
		ComponentBase componentBase = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Dock/DockSelectAC", 0);
		DockSelectAC dockSelectAC = (DockSelectAC)componentBase;
		int armyid = -9999;
		if (FprmationInfo != null)
		{
			armyid = FprmationInfo.airCraft;
		}
		dockSelectAC.InitSelectAC(this, FprmationInfo, armyid);
	}

	/// <summary>
	/// Flips isCut before acting. Cut zeroes every slot locally in PVE and otherwise asks the
	/// server to cut the formation. Add fills the slots locally in PVE; otherwise, if CanAdd finds
	/// a source, it asks the server to fill them. Server requests open a 3 second loading
	/// indicator, which UpdateOneFormation closes, and drop pending edits.
	/// </summary>
	public void ClickAutoAdd()
	{
		ClickAutoBtn = true;
		if (isCut)
		{
			isCut = !isCut;
			if (isPVE)
			{
				for (int i = 0; i < FormationShips.Length; i++)
				{
					AddShipList(FormationShips[i].GridID, FormationShips[i].ShipId, 0, true);
				}
				SetPowerPVE();
			}
			else
			{
				GameSendMsg.C2SAutoCutFormation(FormationID);
				LittleLoading.Open(3f);
				ShipList.Clear();
			}
		}
		else
		{
			isCut = !isCut;
			if (isPVE)
			{
				AutoAddInChapterPvE();
			}
			else
			{
				if (CanAdd())
				{
					GameSendMsg.C2SAutoAddFormation(FormationID);
					LittleLoading.Open(3f);
					ShipList.Clear();
				}
				// The label shows cut mode even when CanAdd refused, matching the already flipped
				// isCut.
				AutoBtnLabel.text = ExlDataMgr.GetText(2146);
			}
		}
        Game.C2CGuide();
        
    }

	/// <summary>
	/// Saves pending ship edits. PVE ignores the call and send mode saves at once. Otherwise, when
	/// relief troops exist and an edit puts a different positive ship type with a positive count on
	/// a grid that already holds ships, the player must confirm first.
	/// </summary>
	public void ClickAddOK()
	{
		if (isPVE)
			return;
		if (SendArmy)
		{
			ClickAddOK3();
			return;
		}
		if (FprmationInfo != null && FprmationInfo.ship != null)
		{
			foreach (S2CGridWarShip gridShip in FprmationInfo.ship)
			{
				if (ShipList.ContainsKey(gridShip.gridId) && ShipList[gridShip.gridId].id != gridShip.warShipId && ShipList[gridShip.gridId].id > 0 && gridShip.warShipId > 0 && ShipList[gridShip.gridId].count > 0 && HaveReliefTroops)
				{
					MessageCase messageCase = new MessageCase();
					messageCase.Show(ExlDataMgr.GetText(2148), WorldUIMain.Instance.CenterCityUI, ClickAddOK2, null, null, null, string.Empty, 0);
					return;
				}
			}
		}
		ClickAddOK3();
	}
	/// <summary>
	/// Tells whether an auto add can find ships for any grid still below All / 6. It sets a failure
	/// message itself, except during guide steps 10, 13 and 28.
	/// </summary>
	private bool CanAdd()
	{
		int count = 0;
		if (FprmationInfo != null && FprmationInfo.ship != null)
		{
			// With go-all-out on, an attack in progress and the alert formation at home, a
			// non-alert formation may draw only from the barracks. Having only prepared ships
			// gives its own message and false.
			if (Game.DockMgr.GetGoAllOut() && FormationID != Game.DockMgr.AlertFormationID && Game.DockMgr.SomeoneAttackMe && Game.DockMgr.IfAlertFormationAtHome())
			{
				foreach (S2CGridWarShip gridShip in FprmationInfo.ship)
				{
					if (gridShip.num < All / 6)
					{
						count = Game.BarrackMgr.GetShipNumById(gridShip.warShipId);
						if (count > 0)
						{
							return true;
						}
					}
				}
				foreach (S2CGridWarShip gridShip in FprmationInfo.ship)
				{
					if (gridShip.num < All / 6)
					{
						count = Game.DockMgr.GetAllPrepare(gridShip.warShipId);
						if (count > 0)
						{
							if (UIGuideMgr.gettype())
							{
								if(UIGuideMgr.Instance.GuideId != 10 && UIGuideMgr.Instance.GuideId != 13 && UIGuideMgr.Instance.GuideId != 28)
								{
									Singleton<MessageTotalMgr>.Instance.PushMessage(-127042, false);
								}
							}
							else
							{
								Singleton<MessageTotalMgr>.Instance.PushMessage(-127042, false);
							}
							return false;
						}
					}
				}
			}
			else
			{
				// Otherwise either prepared or barracks ships are enough.
				foreach (S2CGridWarShip gridShip in FprmationInfo.ship)
				{
					if (gridShip.num < All / 6)
					{
						count = Game.DockMgr.GetAllPrepare(gridShip.warShipId);
						if (count > 0)
						{
							return true;
						}
						count = Game.BarrackMgr.GetShipNumById(gridShip.warShipId);
						if (count > 0)
						{
							return true;
						}
					}
				}
			}
		}
		if (UIGuideMgr.gettype())
		{
			if(UIGuideMgr.Instance.GuideId != 10 && UIGuideMgr.Instance.GuideId != 13 && UIGuideMgr.Instance.GuideId != 28)
			{
				Singleton<MessageTotalMgr>.Instance.PushMessage(-120023, false);
			}
		}
		else
		{
			Singleton<MessageTotalMgr>.Instance.PushMessage(-120023, false);
		}
		return false;
	}

	private void ClickAddOK2(object obj)
	{
		ClickAddOK3();
	}

	/// <summary>
	/// Sends the edits, then closes SelectShipNum's panels if that helper is set.
	/// </summary>
	public void ClickAddOK3()
	{
		ChangeShipInPrepareFormation();
		if (SelectShipNum != null)
		{
			SelectShipNum.CloseAllTwoPanel();
		}
	}

	/// <summary>
	/// Confirm button handler. It routes PVE stage sends to SendPVE and checks the formation limit.
	/// With the own carrier centered, it sends the march in send mode or closes the window
	/// otherwise; with another card centered, it swaps carriers through ChangeAC.
	/// </summary>
	public void IfSendArmy()
	{
        if (PveMissionUI.Instance != null && PveMissionUI.Instance.isPveSendArmy)
        {
            SendPVE();
            return;
        }
		// Blocks when Game.DockMgr.CurrNum() reaches ExlField_Dormation.GetIncreaseNumber(), but
		// only while that number is below 5. The message names the next building and level.
		if (Game.DockMgr.CurrNum() >= ExlField_Dormation.GetIncreaseNumber() && ExlField_Dormation.GetIncreaseNumber() < 5)
		{
			Singleton< MessageTotalMgr>.Instance.PushMessage(-127503, false, new object[]
			{
				ExlField_Building.GetBuildingName(ExlField_Dormation.GetNextBuildName()),
				ExlField_Dormation.GetNextlv()
			});
			return;
		}
		if (CenterOnChild.centeredObject.GetComponent<DockChooseACList>().Index == FormationACIndex)
		{
			if (SendArmy)
			{
				useCVEquipSkill = 0;
				if (isEnForcementAttack)
				{
					// Enforcement attack: the break-shield skill's resource cost must be
					// affordable. The confirmation shows needStr and needNum, which
					// JudgeResourceSatisfied filled, and confirming goes to ConfirmMakeSkill.
					int breakShieldSkillByID = Game.CVMgr.GetBreakShieldSkillByID(ACProduceID);
					if (!JudgeResourceSatisfied(breakShieldSkillByID))
					{
						Singleton<MessageTotalMgr>.Instance.PushMessage(-11006, false);
						return;
					}
					MessageCase makeSkillBox = new MessageCase();
					makeSkillBox.Show(string.Format(ExlDataMgr.GetText(2000697), needStr, needNum), WorldUIMain.Instance.CenterCityUI, ConfirmMakeSkill, null, null, null, string.Empty, 0);
				}
				else
				{
					int cvBaseLevel = Game.CityMgr.BuildLevel(BuildingType.CVBase);
					// With the carrier base at or above game-config 125, an attack whose carrier
					// has an empty plane slot, while planes exist, shows a warning first.
					// Confirming it still sends through ConfirmToSendArmy.
					if (cvBaseLevel >= int.Parse(ExlField_GameConfig.GetArg1(125)) && HaveEmptAirInAC() && ISAttack() && HaveEmptAir())
					{
						MessageCase emptyAirBox = new MessageCase();
						emptyAirBox.Show(ExlDataMgr.GetText(2000243), WorldUIMain.Instance.CenterCityUI, ConfirmToSendArmy, null, null, null, string.Empty, 0);
						return;
					}
					// Alliance boss marches bypass the parent window and use this panel's own
					// OnMarchGo.
					if (SendFormationUI != null && type != WorldMarchEnum.AllianceBoss)
					{
						SendFormationUI.OnMarchGo(FullShips, useCVEquipSkill);
					}
					else
					{
						OnMarchGo();
						Game.C2CGuide();
					}
				}
				return;
			}
			// Outside send mode the own carrier is centered, so CloseUIWindow closes without
			// prompting.
			CloseUIWindow();
			return;
		}
		else
		{
			ChangeAC();
		}
	}
    /// <summary>
    /// Builds the PVE stage request from what the panel shows. It sends the slot ships as (grid,
    /// ship, count), the same ships again as ship/count pairs in troop, and the three plane slots.
    /// It also adds the equipment mounted on the current carrier and the slot positions of skills
    /// listed in PveUseSkillId. Two windows are then closed and the PVE loading screen starts. With
    /// another card centered, it swaps carriers instead.
    /// </summary>
    private void SendPVE()
    {
        if (FprmationInfo == null)
        {
            return;
        }
		if (CenterOnChild.centeredObject.GetComponent<DockChooseACList>().Index == FormationACIndex)
        {
            C2SPVEStageAttack pve = new C2SPVEStageAttack();
            pve.roleId = Game.Instance.ClientRoleInfo.role_id;
            pve.chapterId = PveMissionUI.Instance !=null?PveMissionUI.Instance.curChapterId:0;
            pve.orderId = PveMissionUI.Instance != null?PveMissionUI.Instance.curOrderId:0;

            // skipAnimation is filled only when role value 229 exists; otherwise the request keeps
            // its default.
            if (Game.Instance.RoleData.ContainsKey(229))
            {
                if (SkipToggle.GetComponent<UIToggle>().value)
                {
                    pve.skipAnimation = 1;
                }
                else
                {
                    pve.skipAnimation = 0;
                }
            }

            pve.formationId = FprmationInfo.formationId;
            pve.airCraftId = FprmationInfo.airCraft;
         
            for (int i = 0; i < FormationShips.Length; i++)
            {
                PBArg3 args = new PBArg3();
                args.arg1 = FormationShips[i].GridID;
                args.arg2 = FormationShips[i].ShipId;
                args.arg3 = FormationShips[i].ShipNum;
                pve.ships.Add(args);
            }
            if (pve.ships != null)
            {
                foreach (PBArg3 item in pve.ships)
                {
                    PBIntKeyValue temp = new PBIntKeyValue();
                    temp.key = item.arg2;
                    temp.value = item.arg3;
                    pve.troop.Add(temp);
                }
            }

            foreach (var planeItem in currentPlaneDic)
            {
                PBArg3 temp = new PBArg3();
                temp.arg1 = planeItem.Key;
                // Empty slots are sent with plane id and level 0.
                temp.arg2 = planeItem.Value != null ? planeItem.Value.plane_id : 0;
                temp.arg3 = planeItem.Value != null ? planeItem.Value.level : 0;
                pve.planes.Add(temp);
            }
            for (int i = 0; i < Game.CVMgr.RoleAircraftCVEquipList.Count; i++)
            {
                if (Game.CVMgr.RoleAircraftCVEquipList[i] != null)
                {
                    if (Game.CVMgr.RoleAircraftCVEquipList[i].produceId == Game.EquipmentMgr.CurProduceId)
                    {
                        PBIntKeyValue temp = new PBIntKeyValue();
                        temp.key = Game.CVMgr.RoleAircraftCVEquipList[i].pos;
                        temp.value = Game.CVMgr.RoleAircraftCVEquipList[i].itemId;
                        pve.cvEquips.Add(temp);

                    }
                }
            }

            // A skill is sent by its equipment slot position (key) whenever its id (value) appears
            // in PveUseSkillId.
            List<PBIntKeyValue> temp2 = Game.CVMgr.GetSkillIDbyCVProductID(Game.EquipmentMgr.CurProduceId);
            for (int i = 0; temp2 != null && i < temp2.Count; i++)
            {
                if (Game.EquipmentMgr.PveUseSkillId.Count > 0)
                {
                    for (int j = 0; j < Game.EquipmentMgr.PveUseSkillId.Count; j++)
                    {
                        if (temp2[i].value == Game.EquipmentMgr.PveUseSkillId[j])
                        {
                            Debug.Log("使用技能ID：temp[i].value = " + temp2[i].value + "装备槽位置：temp[i].key = " + temp2[i].key);
                            pve.useEquipSkillPos.Add(temp2[i].key);
                        }
                    }
                }
            }

            GameSendMsg.C2SPVEStageAttack(pve);
            WorldUIMain.Instance.CloseWindowsBase(null);
            WorldUIMain.Instance.CloseWindowsBase(null);
            if(PveMissionUI.Instance != null)
            {
                PveMissionUI.Instance.OnClickPveLoading(true);
            }
        }
        else
        {
            ChangeAC();
        }
    }

	/// <summary>
	/// Confirmed use of the break-shield skill. It sets useCVEquipSkill, then runs the same
	/// empty-plane check and send as IfSendArmy, except that an alliance boss march also goes
	/// through the parent window when one is set.
	/// </summary>
	private void ConfirmMakeSkill(object obj)
	{
		useCVEquipSkill = 1;
		int cvBaseLevel = Game.CityMgr.BuildLevel(BuildingType.CVBase);
		if (cvBaseLevel >= int.Parse(ExlField_GameConfig.GetArg1(125)) && HaveEmptAirInAC() && ISAttack() && HaveEmptAir())
		{
			MessageCase emptyAirBox = new MessageCase();
			emptyAirBox.Show(ExlDataMgr.GetText(2000243), WorldUIMain.Instance.CenterCityUI, ConfirmToSendArmy, null, null, null, string.Empty, 0);
			return;
		}
		if (SendFormationUI != null)
		{
			SendFormationUI.OnMarchGo(FullShips, useCVEquipSkill);
		}
		else
		{
			OnMarchGo();
			Game.C2CGuide();
		}
	}

	/// <summary>
	/// Looks up the skill's resource type and cost and stores them for the confirmation text. A
	/// type below 1 means no cost. Types 1 to 4 compare against gold, uranium, electric and oil and
	/// need strictly more than the cost, so a cost of 500 with exactly 500 fails. Any other type
	/// fails.
	/// </summary>
	private bool JudgeResourceSatisfied(int skillID)
	{
		needResourceId = ExlField_EquipmentSkill.GetResourceTypeById(skillID);
		needNum = ExlField_EquipmentSkill.GetResourceNumById(skillID);
		needStr = string.Empty;
		if (needResourceId < 1)
		{
			return true;
		}
		switch (needResourceId)
		{
		case 1:
			needStr = ExlDataMgr.GetText(1081);
			if (needNum < Game.Instance.ClientRoleInfo.gold)
			{
				return true;
			}
			break;
		case 2:
			needStr = ExlDataMgr.GetText(2313);
			if (needNum < Game.Instance.ClientRoleInfo.uranium)
			{
				return true;
			}
			break;
		case 3:
			needStr = ExlDataMgr.GetText(2317);
			if (needNum < Game.Instance.ClientRoleInfo.electric)
			{
				return true;
			}
			break;
		case 4:
			needStr = ExlDataMgr.GetText(2314);
			if (needNum < Game.Instance.ClientRoleInfo.oil)
			{
				return true;
			}
			break;
		default:
			return false;
		}
		return false;
	}

	/// <summary>
	/// True when the formation's carrier has a plane slot with no info or a non-positive
	/// produce_id. It returns false when there is no formation or the carrier is not in the list.
	/// </summary>
	private bool HaveEmptAirInAC()
	{
		if (FprmationInfo != null)
		{
			for (int i = 0; i < Game.CVMgr.CVInfoList.Count; i++)
			{
				if (FprmationInfo.airCraft == Game.CVMgr.CVInfoList[i].produceId)
				{
					for (int j = 0; j < Game.CVMgr.CVInfoList[i].battlePlane.Count; j++)
					{
						if (Game.CVMgr.CVInfoList[i].battlePlane[j].info == null || Game.CVMgr.CVInfoList[i].battlePlane[j].info.produce_id <= 0)
						{
							return true;
						}
					}
					break;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// True when Game.AirPlaneMgr.AirPlaneList holds at least one plane.
	/// </summary>
	private bool HaveEmptAir()
	{
		if (Game.AirPlaneMgr.AirPlaneList.Count > 0)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Sends after the empty-plane warning. Like ConfirmMakeSkill, it uses the parent window
	/// whenever one is set.
	/// </summary>
	private void ConfirmToSendArmy(object obj)
	{
		if (SendFormationUI != null)
		{
			SendFormationUI.OnMarchGo(FullShips, useCVEquipSkill);
		}
		else
		{
			OnMarchGo();
			Game.C2CGuide();
		}
	}

	/// <summary>
	/// Applies the centered card to the formation. The no-carrier card asks to remove the carrier,
	/// except for the alert formation, which gets a message instead. In PVE the carrier and the
	/// formation that owns it are reloaded locally. Otherwise cards in states 4 and 5 are refused,
	/// and other cases may ask for confirmation before C2SForMationAircraftCarrier is sent.
	/// </summary>
	private void ChangeAC()
	{
		DockChooseACList dcl = CenterOnChild.centeredObject.GetComponent<DockChooseACList>();
		if (dcl.Index == 0)
		{
			if (FprmationInfo.formationId != Game.DockMgr.AlertFormationID)
			{
				MessageCase noCarrierBox = new MessageCase();
				noCarrierBox.Show(ExlDataMgr.GetText(2163), WorldUIMain.Instance.CenterCityUI, WillHaveNoAC, null, null, null, string.Empty, 0);
			}
			else
			{
				if(DockUI.IsFristPeaceTime)
				{
					Singleton<MessageTotalMgr>.Instance.PushMessage(-127009, false);
				}
				else
				{
					Singleton<MessageTotalMgr>.Instance.PushMessage(-120016, false);
				}
				return;
			}
			return;
		}
		if (isPVE)
		{
			dcl = CenterOnChild.centeredObject.GetComponent<DockChooseACList>();
			S2CAirCraftCarrier newAC = dcl.ThisAC;
			S2CAirCraftCarrier cv = null;
			foreach (S2CAirCraftCarrier carrier in Game.CVMgr.CVInfoList)
			{
				if (carrier.produceId == newAC.produceId)
				{
					// Copies the card's carrier fields into the matching CVInfoList entry, then
					// shows the formation whose id the carrier holds.
					carrier.state = newAC.state;
					carrier.formationId = newAC.formationId;
					carrier.currentHp = newAC.currentHp;
					carrier.exp = newAC.exp;
					carrier.needTime = newAC.needTime;
					cv = carrier;
					break;
				}
			}
			foreach (S2CWarShipFormation formation in Game.DockMgr.WarShipFormation)
			{
				if (formation.formationId == newAC.formationId)
				{
					FormationID = formation.formationId;
					UpdateOneFormation(formation);
					break;
				}
			}
			UpdateCV(cv);
			AutoBtn.isEnabled = true;
			AutoBtnLabel.color = Color.white;
			OkBtn.isEnabled = true;
			OkBtnLabel.color = Color.white;
			SendArmy = true;
			OkBtnLabel.text = ExlDataMgr.GetText(2143);
			FormationACIndex = CenterOnChild.centeredObject.GetComponent<DockChooseACList>().Index;
			AC_temp = cv;
			SetPowerPVE();
			return;
		}
		if (dcl.ThisAC.state == 4 || dcl.ThisAC.state == 5)
		{
			Singleton<MessageTotalMgr>.Instance.PushMessage(-120018, false);
			return;
		}
		// A carrier belonging to the alert formation cannot be moved into a formation that has
		// none.
		if (dcl.ThisAC.formationId == Game.DockMgr.AlertFormationID && FprmationInfo.formationId != Game.DockMgr.AlertFormationID && ThisAC == null)
		{
			Singleton<MessageTotalMgr>.Instance.PushMessage(-120017, false);
			return;
		}
		// A carrier in another formation that is in neither state 0 nor state 3 needs one
		// confirmation.
		if (dcl.ThisAC.state != 0 && dcl.ThisAC.state != 3 && FprmationInfo.formationId != dcl.ThisAC.formationId && ThisAC == null)
		{
			MessageCase otherFormationBox = new MessageCase();
			otherFormationBox.Show(ExlDataMgr.GetText(2164), WorldUIMain.Instance.CenterCityUI, ChangeCV, null, null, null, string.Empty, 0);
			return;
		}
		// A state-3 carrier that is free (formationId 0) asks once. One still in another formation
		// asks twice, with RepairAC showing the second prompt.
		if (dcl.ThisAC.state == 3 && FprmationInfo.formationId != dcl.ThisAC.formationId && dcl.ThisAC.formationId == 0)
		{
			MessageCase damagedCarrierBox = new MessageCase();
			damagedCarrierBox.Show(ExlDataMgr.GetText(2165), WorldUIMain.Instance.CenterCityUI, ChangeCV, null, null, null, string.Empty, 0);
			return;
		}
		if (dcl.ThisAC.state == 3 && FprmationInfo.formationId != dcl.ThisAC.formationId && dcl.ThisAC.formationId != 0)
		{
			MessageCase otherFormationBox = new MessageCase();
			otherFormationBox.Show(ExlDataMgr.GetText(2164), WorldUIMain.Instance.CenterCityUI, RepairAC, null, null, null, string.Empty, 0);
			return;
		}
		// ResetAirObj returns to the ship view before the server request.
		ResetAirObj();
		GameSendMsg.C2SForMationAircraftCarrier(FormationID, CenterOnChild.centeredObject.GetComponent<DockChooseACList>().ThisAC.produceId);
	}

	private void RepairAC(object obj)
	{
		MessageCase damagedCarrierBox = new MessageCase();
		damagedCarrierBox.Show(ExlDataMgr.GetText(2165), WorldUIMain.Instance.CenterCityUI, ChangeCV, null, null, null, string.Empty, 0);
	}

	private void ChangeCV(object obj)
	{
		ResetAirObj();
		GameSendMsg.C2SForMationAircraftCarrier(FormationID, CenterOnChild.centeredObject.GetComponent<DockChooseACList>().ThisAC.produceId);
	}

	private void WillHaveNoAC(object obj)
	{
		ResetAirObj();
		// -1 asks the server to clear the formation's carrier.
		GameSendMsg.C2SForMationAircraftCarrier(FormationID, -1);
	}

	/// <summary>
	/// Sends every pending edit as a grid/ship/count entry for grids 1..9, in grid order. Grids
	/// without an edit are left out, and an empty list is still sent.
	/// </summary>
	public void ChangeShipInPrepareFormation()
	{
		List<C2SFormationWarshipArrange> arrangeList = new List<C2SFormationWarshipArrange>();
		for (int i = 1; i <= 9; i++)
		{
			if (ShipList.ContainsKey(i))
			{
				arrangeList.Add(new C2SFormationWarshipArrange
				{
					gridId = i,
					warshipId = ShipList[i].id,
					num = ShipList[i].count
				});
			}
		}
		GameSendMsg.C2SForMationWarShip(FormationID, arrangeList);
	}

	/// <summary>
	/// Before toggling the formation state, compares the alert formation with this one grid by
	/// grid. The first shared grid with different ship types, or missing data for either formation,
	/// shows a confirmation whose text depends on whether reinforcements exist. If all shared grids
	/// match, the change is sent at once.
	/// </summary>
	public void ClickState()
	{
		S2CWarShipFormation alertFormation = null;
		S2CWarShipFormation thisFormation = null;
		foreach (S2CWarShipFormation formation in Game.DockMgr.WarShipFormation)
		{
			if (formation.formationId == Game.DockMgr.AlertFormationID)
			{
				alertFormation = formation;
			}
			if (FprmationInfo != null && formation.formationId == FprmationInfo.formationId)
			{
				thisFormation = formation;
			}
		}
		if (alertFormation != null && thisFormation != null && alertFormation.ship != null && thisFormation.ship != null)
		{
			using (List<S2CGridWarShip>.Enumerator alertShipEnumerator = alertFormation.ship.GetEnumerator())
			{
				while (alertShipEnumerator.MoveNext())
				{
					S2CGridWarShip alertShip = alertShipEnumerator.Current;
					foreach (S2CGridWarShip ownShip in thisFormation.ship)
					{
						if (alertShip.gridId == ownShip.gridId)
						{
							if (alertShip.warShipId != ownShip.warShipId)
							{
								if (Game.DockMgr.GetAllReinforcesArmy(0) <= 0)
								{
									MessageCase gridMismatchBox = new MessageCase();
									gridMismatchBox.Show(ExlDataMgr.GetText(2150), WorldUIMain.Instance.CenterCityUI, ChangeState, null, null, null, string.Empty, 0);
								}
								else
								{
									MessageCase gridMismatchReinforcementsBox = new MessageCase();
									gridMismatchReinforcementsBox.Show(ExlDataMgr.GetText(2149), WorldUIMain.Instance.CenterCityUI, ChangeState, null, null, null, string.Empty, 0);
								}
								return;
							}
						}
					}
				}
			}
			GameSendMsg.C2SChangFormationState(FormationID);
			return;
		}
		if (Game.DockMgr.GetAllReinforcesArmy(0) <= 0)
		{
			MessageCase noReinforcementsBox = new MessageCase();
			noReinforcementsBox.Show(ExlDataMgr.GetText(2150), WorldUIMain.Instance.CenterCityUI, ChangeState, null, null, null, string.Empty, 0);
			return;
		}
		MessageCase reinforcementsBox = new MessageCase();
		reinforcementsBox.Show(ExlDataMgr.GetText(2149), WorldUIMain.Instance.CenterCityUI, ChangeState, null, null, null, string.Empty, 0);
	}

	private void ChangeState(object obj)
	{
		GameSendMsg.C2SChangFormationState(FormationID);
	}

	/// <summary>
	/// State text comes from Game.DockMgr, and capacity is recomputed because it depends on State.
	/// </summary>
	private void SetState()
	{
		Game.DockMgr.GetState(State, FormationID, StateLabel);
		SetNumAll();
	}

	/// <summary>
	/// All = (command value + quality flat + command boost + equipment skill 119) × (10000 +
	/// quality percent + expedition boost + equipment skill 54) / 10000 in integer math, times six.
	/// Example: 1200 × 10500 / 10000 = 1260 per grid, so All = 7560. State 0 or no carrier gives 0.
	/// </summary>
	private void SetNumAll()
	{
		if (State == 0 || ThisAC == null)
		{
			All = 0;
		}
		else
		{
			if (ThisAC == null)
			{
				return;
			}
			All = (ExlField_CVData.GetCommandRealValue(ThisAC.infoId, ThisAC.level) + ExlField_CVQualityNew.GetQualityAttriValue(ThisAC.infoId, ThisAC.colorQuality, 11, 0) + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.AIRCRAFT_COMMAND_ADD) + Game.CVMgr.GetCVEquipSkillAdd(ThisAC.produceId, 119)) * (10000 + ExlField_CVQualityNew.GetQualityAttriValue(ThisAC.infoId, ThisAC.colorQuality, 11, 1) + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.OTHER_EXPEDITION_UP_LIMIT_PER) + Game.CVMgr.GetCVEquipSkillAdd(ThisAC.produceId, 54)) / 10000;
			All = Mathf.FloorToInt(All) * 6;
		}
	}

	/// <summary>
	/// Rebuilds the "count/capacity" label and resets FullShips and HaveReliefTroops. A count below
	/// All is shown in red. Extras are appended by case. The alert formation gets prepared ships
	/// and six times the embassy bonus in green, outside states 4 and 5 and first peace time. It
	/// gets support armies in blue in state 5 and reinforcements in blue outside state 5. Other
	/// formations show only support armies in state 5. FormationNumTip follows the last extra
	/// appended.
	/// </summary>
	private void SetFormationNumColor()
	{
		FullShips = false;
		HaveReliefTroops = false;
		SetNumAll();
		SetAutoBtn();
		if (State == 0 || ThisAC == null)
		{
			FormationNum.text = "[CEE9FF]0/0";
		}
		else
		{
			// The count uses pending edits for grids 4..9, plus the saved ships of every grid that
			// has no edit.
			int shipCount = 0;
			for (int i = 4; i <= 9; i++)
			{
				if (ShipList.ContainsKey(i))
				{
					shipCount += ShipList[i].count;
				}
			}
			if (FprmationInfo != null && FprmationInfo.ship != null)
			{
				foreach (S2CGridWarShip gridShip in FprmationInfo.ship)
				{
					if (!ShipList.ContainsKey(gridShip.gridId))
					{
						shipCount += gridShip.num;
					}
				}
			}
			int rallyCapacity = Game.DockMgr.GetRallyCapacity(ThisAC, All);
			string countText = string.Empty;
			string capacityText = string.Empty;
			// Full needs shipCount >= All and at least one ship, so an empty formation with All 0
			// is not full.
			if (shipCount < All)
			{
				countText = Red + shipCount + "[-]";
				capacityText = "[CEE9FF]" + All.ToString() + "[-]";
			}
			else
			{
				if (shipCount >= All && shipCount > 0)
				{
					FullShips = true;
				}
				countText = "[CEE9FF]" + shipCount.ToString() + "[-]";
				capacityText = "[CEE9FF]" + All.ToString() + "[-]";
			}
			FormationNumTip = NumTip1;
			if (FormationID == Game.DockMgr.AlertFormationID)
			{
				if (State != 4 && State != 5)
				{
					if (!DockUI.IsFristPeaceTime)
					{
						countText = countText + Green + "+" + Game.DockMgr.GetAllPrepare(0) + "[-]";
						capacityText = capacityText + Green + "+" + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.OTHER_EMBASSY_DEFENSE_BONUS) * 6 + "[-]";
						FormationNumTip = NumTip2;
					}
				}
				else
				{
					if (Game.DockMgr.AllSupportArmy(FormationID) > 0 && State == 5)
					{
						countText = string.Concat(new object[]
						{
							countText,
							BlueText,
							"+",
							Game.DockMgr.AllSupportArmy(FormationID),
							"[-]"
						});
						capacityText = capacityText + BlueText + "+" + rallyCapacity + "[-]";
						FormationNumTip = NumTip5;
					}
				}
				if (Game.DockMgr.GetAllReinforcesArmy(0) > 0 && State != 5)
				{
					HaveReliefTroops = true;
					countText = string.Concat(new object[]
					{
						countText,
						BlueText,
						"+",
						Game.DockMgr.GetAllReinforcesArmy(0),
						"[-]"
					});
					capacityText = capacityText + BlueText + "+" + Game.DockMgr.GetReinforceALlNum(ThisAC) + "[-]";
					if (State != 4 && State != 5 && !DockUI.IsFristPeaceTime)
					{
						FormationNumTip = NumTip3;
					}
					else
					{
						FormationNumTip = NumTip4;
					}
				}
			}
			else
			{
				if (Game.DockMgr.AllSupportArmy(FormationID) > 0 && State == 5)
				{
					countText = string.Concat(new object[]
					{
						countText,
						BlueText,
						"+",
						Game.DockMgr.AllSupportArmy(FormationID),
						"[-]"
					});
					capacityText = capacityText + BlueText + "+" + rallyCapacity + "[-]";
					FormationNumTip = NumTip5;
				}
			}
			FormationNum.text = countText + "/" + capacityText;
			SetOkBtnText();
		}
	}

	/// <summary>
	/// Power of one carrier from Game.CVMgr, with thousands separators; the label keeps its color
	/// tag.
	/// </summary>
	private void SetPower(S2CAirCraftCarrier ac)
	{
		Power.text = "[FFD451]" + GameCoinUtil.ToQianFenHaoString(Game.CVMgr.GetACPower(ac));
	}

	/// <summary>
	/// PVE power adds up the carrier, the three plane slots, the carrier's equipment and the ships
	/// currently in the slots.
	/// </summary>
	public void SetPowerPVE()
	{
		int sum = 0;
		sum += Game.PveMgr.GetACPower(AC_temp);
		sum += Game.PveMgr.GetAirPower(currentPlaneDic);
		sum += Game.PveMgr.GetEquipPower(AC_temp);
		// A temporary formation built from the slot contents lets Game.PveMgr price unsaved edits.
		S2CWarShipFormation info = new S2CWarShipFormation();
		for (int i = 0; i < FormationShips.Length; i++)
		{
			S2CGridWarShip item = new S2CGridWarShip();
			item.gridId = FormationShips[i].GridID;
			item.warShipId = FormationShips[i].ShipId;
			item.num = FormationShips[i].ShipNum;
			info.ship.Add(item);
		}

		sum += Game.PveMgr.GetAllShipsPower(info);
		Power.text = "[FFD451]" + GameCoinUtil.ToQianFenHaoString(sum);
		
		// Current fire power comes from the plane slots and the maximum from the formation's
		// carrier; their ratio drives the slider.
		float curPower = Game.PveMgr.GetCurFirePower(currentPlaneDic);
		if (curPower > 0)
		{
			FirePowerLable.text = White + GameCoinUtil.CoinFormat((long)curPower);
		}
		if (curPower == 0)
		{
			FirePowerLable.text = Red + GameCoinUtil.CoinFormat((long)curPower) + "[-]";
		}
		float allPower = Game.CVMgr.GetAllFirePower(ThisAC);
		fireValue = curPower / allPower;
		isChange = true;
	}

	/// <summary>
	/// Runs when centering settles. It refreshes the arrows and the auto and OK buttons, records
	/// the centered carrier's produce id (-99861 for the no-carrier card), and enables plan
	/// selection only for a real carrier.
	/// </summary>
	public void InitCurrentAC()
	{
		if(!this.gameObject.activeInHierarchy)
		{
			return;
		}
		InitLeftRightBtns();
		SetAutoBtn();
		SetOkBtnText();
		DockChooseACList centeredCard = CenterOnChild.centeredObject.GetComponent<DockChooseACList>();

		curCVProduceId = centeredCard.ThisAC == null ? -99861 : centeredCard.ThisAC.produceId;
		SetBtnSelectPlanEnabled(curCVProduceId == -99861 ? false : true);
	}

	/// <summary>
	/// Picks the OK label. The no-carrier card gets text 2161 while the formation has a carrier.
	/// The own carrier gets text 2143 in send mode, or text 17 otherwise. Any other card gets text
	/// 2129. SetBtn then decides whether the button is enabled.
	/// </summary>
	private void SetOkBtnText()
	{
		if (CenterOnChild.centeredObject != null)
		{
			if (CenterOnChild.centeredObject.GetComponent<DockChooseACList>().Index == 0 && FormationACIndex != 0)
			{
				OkBtnLabel.text = ExlDataMgr.GetText(2161);
				SetBtn();
			}
			else
			{
				if (CenterOnChild.centeredObject.GetComponent<DockChooseACList>().Index == FormationACIndex)
				{
					if (SendArmy)
					{
						OkBtnLabel.text = ExlDataMgr.GetText(2143);
					}
					else
					{
						OkBtnLabel.text = ExlDataMgr.GetText(17);
					}
				}
				else
				{
					OkBtnLabel.text = ExlDataMgr.GetText(2129);
				}
			}
		}
		SetBtn();
	}

	/// <summary>
	/// True when the centered card is not the formation's carrier.
	/// </summary>
	public bool ChangeCV()
	{
		return CenterOnChild.centeredObject.GetComponent<DockChooseACList>().Index != FormationACIndex;
	}

	/// <summary>
	/// The arrows are hidden for PVE stage sends (which also freeze the carrier scroll), in states
	/// 4 and 5, and when there is at most one card. Otherwise the left arrow hides on the first
	/// card and the right arrow on the last. With nothing centered, the card key is taken as 1.
	/// </summary>
	private void InitLeftRightBtns()
	{
		if (PveMissionUI.Instance != null && PveMissionUI.Instance.isPveSendArmy)
		{
			LeftBtn.SetActive(false);
			RightBtn.SetActive(false);
            if (SV != null) SV.enabled = false;
            return;
		}
		if (State == 4 || State == 5)
		{
			LeftBtn.SetActive(false);
			RightBtn.SetActive(false);
		}
		else
		{
			if (Children.Count > 1)
			{
				int centerIndex = 1;
				if (CenterOnChild.centeredObject != null)
				{
					centerIndex = CenterOnChild.centeredObject.GetComponent<DockChooseACList>().Index;
				}
				if (centerIndex == FristACIndex)
				{
					LeftBtn.SetActive(false);
					RightBtn.SetActive(true);
				}
				else if (centerIndex == LastACIndex)
				{
					LeftBtn.SetActive(true);
					RightBtn.SetActive(false);
				}
				else
				{
					LeftBtn.SetActive(true);
					RightBtn.SetActive(true);
				}
			}
			else
			{
				LeftBtn.SetActive(false);
				RightBtn.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Centers the previous card, skipping one missing key; from card 2 with key 1 absent, it jumps
	/// to key 0. AC_temp, fire value, the equipment column, power, button states and the current
	/// produce id then follow the newly centered card.
	/// </summary>
	public void ClickLeft()
	{
		int index = GetIndex(0);
		if (Children.ContainsKey(index - 1))
		{
			CenterOnChild.CenterOn(Children[index - 1].transform);
		}
		else if (Children.ContainsKey(index - 2))
		{
			CenterOnChild.CenterOn(Children[index - 2].transform);
		}
		AC_temp = CenterOnChild.centeredObject.GetComponent<DockChooseACList>().ThisAC;
		if (AC_temp != null)
		{
			GetFirePowerValue(AC_temp);
		}
        if (EquipmentGO.activeSelf && AC_temp != null)
        {
            EquipmentGO.GetComponent<ACEquipmentColumnPanel>().InitColumn(AC_temp.produceId);
        }
		SetPower(AC_temp);
		IsHaveEquipmentSkill();
		Game.EquipmentMgr.CurProduceId = AC_temp != null ? AC_temp.produceId : -1;
		SetBtnSkillSetState();
	}

	/// <summary>
	/// Moves to the next active card, or to the one after it when the next is missing or hidden.
	/// Hidden cards belong to carriers that are no longer in the list.
	/// </summary>
	public void ClickRight()
	{
		int index = GetIndex(0);
		if (Children.ContainsKey(index + 1) && Children[index + 1].gameObject.activeSelf)
		{
			CenterOnChild.CenterOn(Children[index + 1].transform);
		}
		else if (Children.ContainsKey(index + 2) && Children[index + 2].gameObject.activeSelf)
		{
			CenterOnChild.CenterOn(Children[index + 2].transform);
		}
		AC_temp = CenterOnChild.centeredObject.GetComponent<DockChooseACList>().ThisAC;
		if (AC_temp != null)
		{
			GetFirePowerValue(AC_temp);
		}
        if (EquipmentGO.activeSelf && AC_temp != null)
        {
            EquipmentGO.GetComponent<ACEquipmentColumnPanel>().InitColumn(AC_temp.produceId);
            
        }
		SetPower(AC_temp);
		IsHaveEquipmentSkill();
		Game.EquipmentMgr.CurProduceId = AC_temp != null ? AC_temp.produceId : -1;
		SetBtnSkillSetState();
	}

	

	/// <summary>
	/// Invoked 0.1 s after the first AddAC. It centers the formation's carrier card unless that
	/// card is already centered, then syncs the displays that depend on AC_temp, as ClickLeft does.
	/// </summary>
	private void InitPosition()
	{
		if (Children.ContainsKey(FormationACIndex))
		{
			if (CenterOnChild.centeredObject == null || (CenterOnChild.centeredObject != null && CenterOnChild.centeredObject.GetComponent<DockChooseACList>().Index != FormationACIndex))
			{
				CenterOnChild.CenterOn(Children[FormationACIndex].transform);
				AC_temp = CenterOnChild.centeredObject.GetComponent<DockChooseACList>().ThisAC;                
				if (AC_temp != null)
				{
					GetFirePowerValue(AC_temp);
				}
                if (EquipmentGO.activeSelf && AC_temp != null)
                {
                    EquipmentGO.GetComponent<ACEquipmentColumnPanel>().InitColumn(AC_temp.produceId);
                    
                }
				SetPower(AC_temp);
				IsHaveEquipmentSkill();
				Game.EquipmentMgr.CurProduceId = AC_temp != null ? AC_temp.produceId : -1;
				SetBtnSkillSetState();
			}
		}
	}

	/// <summary>
	/// Key of the centered card, searched over keys 0..childCount. It returns -100 when nothing
	/// matches, which makes the neighbour lookups in ClickLeft and ClickRight fail.
	/// </summary>
	private int GetIndex(int btnType = 0)
	{
		for (int i = 0; i <= ACPartent.transform.childCount; i++)
		{
			if (Children.ContainsKey(i))
			{
				if (Children[i] == CenterOnChild.centeredObject)
				{
					return i;
				}
			}
		}
		return -100;
	}

	/// <summary>
	/// In send mode (other than an enforcement attack), the repair button is shown only for the
	/// formation's own carrier in state 3. The OK rules then depend on whether a card is centered.
	/// </summary>
	private void SetBtn()
	{
		if (SendArmy)
		{
			if (isEnForcementAttack)
			{
				return;
			}
			if (ThisAC != null && CenterOnChild.centeredObject != null && CenterOnChild.centeredObject.GetComponent<DockChooseACList>().Index == FormationACIndex)
			{
				SetRepairBtn(ThisAC.state);
			}
			else
			{
				RepairBtn.gameObject.SetActive(false);
			}
			// With nothing centered, OK needs a formation and a carrier in neither state 0 nor
			// state 3.
			if (CenterOnChild.centeredObject == null)
			{
				if (FprmationInfo == null || ThisAC == null || ThisAC.state == 0 || ThisAC.state == 3)
				{
					OkBtn.isEnabled = false;
					OkBtnLabel.color = Color.gray;
				}
				else
				{
					OkBtn.isEnabled = true;
					OkBtnLabel.color = Color.white;
				}
			}
			else if (PveMissionUI.Instance != null && !PveMissionUI.Instance.isPveSendArmy)
			{
				if (FprmationInfo == null || (FprmationInfo != null && FprmationInfo.state == 3 && CenterOnChild.centeredObject.GetComponent<DockChooseACList>().Index == FormationACIndex) || CenterOnChild.centeredObject.GetComponent<DockChooseACList>().ThisAC == null || CenterOnChild.centeredObject.GetComponent<DockChooseACList>().ThisAC.state == 3 || CenterOnChild.centeredObject.GetComponent<DockChooseACList>().ThisAC.state == 4 || CenterOnChild.centeredObject.GetComponent<DockChooseACList>().ThisAC.state == 5)
				{
					OkBtn.isEnabled = false;
					OkBtnLabel.color = Color.gray;
				}
				else
				{
					OkBtn.isEnabled = true;
					OkBtnLabel.color = Color.white;
				}
			}
		}
		else
		{
			// Outside send mode, OK changes only when the formation is in state 0. It then needs a
			// centered carrier that is not in state 4 or 5.
			RepairBtn.gameObject.SetActive(false);
			if (FprmationInfo.state == 0)
			{
				if (CenterOnChild.centeredObject != null)
				{
					if (CenterOnChild.centeredObject.GetComponent<DockChooseACList>().ThisAC != null && CenterOnChild.centeredObject.GetComponent<DockChooseACList>().ThisAC.state != 4 && CenterOnChild.centeredObject.GetComponent<DockChooseACList>().ThisAC.state != 5)
					{
						OkBtn.isEnabled = true;
						OkBtnLabel.color = Color.white;
					}
					else
					{
						OkBtn.isEnabled = false;
						OkBtnLabel.color = Color.gray;
					}
				}
			}
		}
	}

	private void SetRepairBtn(int state)
	{
		RepairBtn.gameObject.SetActive(state == 3);
	}

	/// <summary>
	/// Opens the cure box. The cost is the cure time in whole minutes, rounded up, times
	/// game-config arg 73: 125 s costs 3 times that value and 120 s costs 2 times. Anything under
	/// 60 s costs one minute.
	/// </summary>
	public void ClickRepairBtn()
	{
		if (ThisAC != null)
		{
			ExlRow rowById = ExlDataMgr.CVData.GetRowById(ThisAC.infoId);
			ComponentBase componentBase = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Base/CVCureBox", -600);
			int costPerMinute = int.Parse(ExlField_GameConfig.GetArg2(73));
			float cureTimeById = Game.CVMgr.GetCureTimeById(ThisAC.produceId);
			int cost = 0;
			if (cureTimeById >= 60f)
			{
				cost = (int)(cureTimeById / 60f + ((cureTimeById % 60f != 0f) ? 1 : 0)) * costPerMinute;
			}
			else
			{
				cost = costPerMinute;
			}
			((CVCureBox)componentBase).Init(ThisAC.produceId, cost, rowById);
		}
	}

	/// <summary>
	/// Load = (carrier level value + flat skill, equipment and boost bonuses + GetShipLoad) ×
	/// (10000 + percent bonuses) / 10000, truncated to a long. For example, 5000 flat with a
	/// percent of 2000 gives 6000. With no carrier it shows 0.
	/// </summary>
	private void SetLoadNum()
	{
		if (ThisAC == null)
		{
			LoadNum.text = "0 " + ExlDataMgr.GetText(4900);
			return;
		}
		ExlRow rowById = ExlDataMgr.CVData.GetRowById(ThisAC.infoId);
		if (rowById != null)
		{
			LoadNum.text = GameCoinUtil.ToQianFenHaoString((long)((ExlField_CVData.GetLoadRealValue(ThisAC.infoId, ThisAC.level) + Game.CVMgr.GetCVSkillAdd(ThisAC.produceId, 115) + Game.CVMgr.GetCVSkillAdd(ThisAC.produceId, 105) + Game.CVMgr.GetCVEquipSkillAdd(ThisAC.produceId, 115) + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.AIRCRAFT_LOAD_ADD) + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.ALL_LOAD_ADD) + GetShipLoad()) * ((10000L + Game.CVMgr.GetCVSkillAdd(ThisAC.produceId, 215) + Game.CVMgr.GetCVSkillAdd(ThisAC.produceId, 205) + Game.CVMgr.GetCVEquipSkillAdd(ThisAC.produceId, 215) + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.AIRCRAFT_LOAD_ECONOMICS) + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.ALL_LOAD_ECONOMICS)) / 10000d))) + " " + ExlDataMgr.GetText(4900);
			SetFormationNumColor();
		}
	}

	/// <summary>
	/// Sum of count × per-ship load over the saved grids; pending edits are not included. Each term
	/// is also logged.
	/// </summary>
	private int GetShipLoad()
	{
		int load = 0;
		if (FprmationInfo != null)
		{
			foreach (S2CGridWarShip gridShip in FprmationInfo.ship)
			{
				load += gridShip.num * ExlField_Ship.GetShipLoad(gridShip.warShipId);
				GameDebug.Log(string.Concat(new object[]
				{
					gridShip.num,
					"*",
					ExlField_Ship.GetShipLoad(gridShip.warShipId),
					"=",
					gridShip.num * ExlField_Ship.GetShipLoad(gridShip.warShipId)
				}));
			}
		}
		return load;
	}

	/// <summary>
	/// Shows the tip chosen by SetFormationNumTip's last run; nothing is shown in state 0.
	/// </summary>
	public void ClickFormationNumTip()
	{
		if (State == 0)
		{
			return;
		}
		DesTipMgr.OnenTip(ExlDataMgr.GetText(2151), FormationNumTip, gameObject, new Vector3(-50f, 186f, 0f), true, false);
	}

	public void SendtoGuide()
	{
		Game.C2CGuide();
	}

	public void RelaseFormationNumTip()
	{
		DesTipMgr.CloseTip();
	}

	/// <summary>
	/// The plan button and both tab sprites are tinted grey while disabled.
	/// </summary>
	private void SetBtnSelectPlanEnabled(bool ifEnabled)
	{
		btnSelectPlan.isEnabled = ifEnabled;

		selectShipSp.color = ifEnabled ? Color.white : Color.gray;
		selectPlanSp.color = ifEnabled ? Color.white : Color.gray;
	}

	/// <summary>
	/// Default layout: ship view showing and plan list closed.
	/// </summary>
	private void SetNormalShow()
	{
		selectShipSp.gameObject.SetActive(false);
		selectPlanSp.gameObject.SetActive(true);
		SV.gameObject.SetActive(true);
		SetSelectPlanPanelShow(false);
	}

	/// <summary>
	/// When the plan view is open (selectPlanSp hidden), flips both sprites back, shows the carrier
	/// scroll again and closes the plan list. Otherwise it does nothing.
	/// </summary>
	private void ResetAirObj()
	{
		if(!selectPlanSp.gameObject.activeSelf)
		{
			selectShipSp.gameObject.SetActive(!selectShipSp.gameObject.activeSelf);
			selectPlanSp.gameObject.SetActive(!selectPlanSp.gameObject.activeSelf);
			SV.gameObject.SetActive(!selectShipSp.gameObject.activeSelf);			
			SetSelectPlanPanelShow(!selectPlanSp.gameObject.activeSelf);
		}
	}

	/// <summary>
	/// Toggles between the ship view and the plan view. RepairEffect follows the ship-view sprite.
	/// </summary>
	public void OnBtnSelectPlanClicked()
	{
		selectShipSp.gameObject.SetActive(!selectShipSp.gameObject.activeSelf);
		selectPlanSp.gameObject.SetActive(!selectPlanSp.gameObject.activeSelf);
		SV.gameObject.SetActive(!selectShipSp.gameObject.activeSelf);		
		SetSelectPlanPanelShow(!selectPlanSp.gameObject.activeSelf);
        RepairEffect.SetActive(selectPlanSp.gameObject.activeSelf);
        // OnCenter is unsubscribed while the carrier scroll is hidden and subscribed again when
        // the scroll returns.
        if (!SV.gameObject.activeSelf)
		{
			CenterOnChild.onCenter -= new UICenterOnChild.OnCenterCallback(OnCenter);
		}
		else
		{
			CenterOnChild.onCenter += new UICenterOnChild.OnCenterCallback(OnCenter);
		}
		InitRedPoint();
		Game.C2CGuide();
	}

	/// <summary>
	/// Opening the plan list loads the centered carrier's planes into the slots. In PVE this
	/// happens only while all three slots are empty, so plane choices already made in PVE are kept.
	/// The centered card must hold a carrier here.
	/// </summary>
	private void SetSelectPlanPanelShow(bool ifShow)
	{
		ArrowBtns.SetActive(!ifShow);
		DockChoosePlanList.SetActive(ifShow);
		if (ifShow)
		{
			S2CAirCraftCarrier AC = CenterOnChild.centeredObject.GetComponent<DockChooseACList>().ThisAC;
			if(!isPVE||(currentPlaneDic[1].plane_id ==0 && currentPlaneDic[2].plane_id == 0 && currentPlaneDic[3].plane_id == 0))
			   SetPlaneGrid(AC.battlePlane);
			SetAcNameAndQuality(AC);
		}
	}

	/// <summary>
	/// Stops Update's 1.2 s timer when centering settles, leaving the enabled state that
	/// InitCurrentAC set.
	/// </summary>
	private void OnFinish()
	{
		if (!this.gameObject.activeInHierarchy)
		{
			return;
		}
		ifOnCenter = false;
	}

	/// <summary>
	/// Disables plan selection while the scroll recenters and starts the timer in Update.
	/// </summary>
	private void OnCenter(GameObject go)
	{
		if (!this.gameObject.activeInHierarchy)
		{
			return;
		}
		ifOnCenter = true;
		SetBtnSelectPlanEnabled(false);
	}

	/// <summary>
	/// Eases FireSlider toward fireValue by 0.05 per frame and snaps at the end; going from 0 to
	/// 0.62 takes 13 frames, the last one snapping to 0.62.
	/// </summary>
	private void Update()
	{
		if (isChange)
		{
			if (FireSlider.value < fireValue)
			{
				FireSlider.value += 0.05f;
				if (FireSlider.value >= fireValue)
				{
					FireSlider.value = fireValue;
					flag1 = true;
				}
			}
			else
			{
				FireSlider.value -= 0.05f;
				if (FireSlider.value <= fireValue)
				{
					FireSlider.value = fireValue;
					flag1 = true;
				}
			}
			if (flag1)
			{
				isChange = false;
				flag1 = false;
			}
		}
		// Re-enables plan selection 1.2 s after OnCenter if OnFinish has not cleared the flag.
		if (ifOnCenter)
		{
			onCenterTime += Time.deltaTime;
			if (onCenterTime > 1.2f)
			{
				SetBtnSelectPlanEnabled(true);
				onCenterTime = 0f;
				ifOnCenter = false;
			}
		}
		else
		{
			onCenterTime = 0f;
		}
		// In state 3, refreshes the repair countdown once per second of unscaled time.
		if (State == 3)
		{
			if (CountDown <= 0f)
			{
				CountDown = 1f;
				SetRepairTime();
			}
			CountDown -= RealTime.deltaTime;
		}
	}

	/// <summary>
	/// Starts the boss cooldown display. With a parent window, the world boss cooldown is read for
	/// a tile of type 102. Without one, this panel's own target is used, and an alliance boss on a
	/// tile of type 105 reads from the alliance boss manager. A running countdown is replaced, and
	/// with no cooldown the label is cleared.
	/// </summary>
	private void SetCDTimes()
	{
		if (SendFormationUI != null)
		{
			if (SendFormationUI.type == WorldMarchEnum.WorldBoss && SendFormationUI.GetmyRss() != null && SendFormationUI.GetmyRss().type == 102)
			{
				WorldBossCD = Game.WorldBossMgr.GetWorldBossCDTime(ACProduceID, SendFormationUI.GetmyRss().wonderId);
				if (WorldBossCD > 0f)
				{
					if (DockAcState != null)
					{
						base.StopAllCoroutines();
						base.StartCoroutine(SetTime(WorldBossCD));
					}
					return;
				}
			}
			if (DockAcState != null)
			{
				DockAcState.text = string.Empty;
			}
			return;
		}
		if (type == WorldMarchEnum.WorldBoss)
		{
			if (myRss != null && myRss.type == 102)
			{
				WorldBossCD = Game.WorldBossMgr.GetWorldBossCDTime(ACProduceID, myRss.wonderId);
				if (WorldBossCD > 0f && DockAcState != null)
				{
					base.StopAllCoroutines();
					base.StartCoroutine(SetTime(WorldBossCD));
					return;
				}
			}
			if (DockAcState != null)
			{
				DockAcState.text = string.Empty;
			}
			return;
		}
		if (type == WorldMarchEnum.AllianceBoss)
		{
			if (myRss != null && myRss.type == 105)
			{
				WorldBossCD = Game.AlliancesBossMgr.GetWorldBossCDTime(ACProduceID);
				if (WorldBossCD > 0f)
				{
					if (DockAcState != null)
					{
						base.StopAllCoroutines();
						base.StartCoroutine(SetTime(WorldBossCD));
					}
					return;
				}
			}
		}
		if (DockAcState != null)
		{
			DockAcState.text = string.Empty;
		}
	}


	/// <summary>
	/// Counts WorldBossCD down by unscaled frame time and shows it every frame. Once it drops below
	/// zero, the label clears and OnMarchGo accepts marches again.
	/// </summary>
	private IEnumerator SetTime(float lefttime)
	{
		while (WorldBossCD >= 0f)
		{
			if (DockAcState != null)
			{
				DockAcState.text = ExlDataMgr.GetText(2000376) + DateTimeExtend.ToSmartTimeFormatString((int)WorldBossCD);
			}
			WorldBossCD -= RealTime.deltaTime;
			yield return 0;
		}
		if (DockAcState != null)
		{
			DockAcState.text = string.Empty;
		}
		yield break;
	}
    /// <summary>
    /// Building 9 must be unlocked and at least at the level in game-config 90 arg 2; that level is
    /// stored in _level.
    /// </summary>
    private bool CheckPlaneFatoryBuildOpen()
    {
        S2CBuildingInfo temp = null;
        bool state = false;
        ExlRow config = ExlDataMgr.GameConfig.GetRowById(90);
        if (config != null)
        {
            _level = int.Parse(config.GetRowField(ExlField_GameConfig.Arg2).ToString());
            temp = Game.CityMgr.GetBuildingInfoById(9);
            if (temp.level >= _level && temp.unlock > 0)
            {
                state = true;
            }
        }
        return state;
    }

    #region 飞机部署
    /// <summary>
    /// Opens the plane deployment panel for slot 1. It refuses in states 4 and 5, when the plane
    /// factory check fails, or when the slot is empty and no plane can be deployed. PVE passes the
    /// whole slot dictionary and this panel; otherwise it passes the slot's plane info.
    /// </summary>
    public void OnClickDeplayPlaneBtn1()
	{
        if (State == 4 || State == 5)
        {
            PushCannotDeplayMessage();
            return;
        }

		if(!CheckPlaneFatoryBuildOpen())
		{
			Singleton<MessageTotalMgr>.Instance.PushMessage(-127007, false);
			return;
		}
		
		if (Plane1_Null.activeSelf &&!Game.AirPlaneMgr.CheckCanDeployPlane())
		{
			Singleton<MessageTotalMgr>.Instance.PushMessage(-120020);
			
		}
		else
		{
			if(isPVE)
			{
				ComponentBase componentBase = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Base/CVAirDeployPanel", 0);
				if (currentPlaneDic[1].plane_id != 0)
				{
					((CVPlaneDeployUI)componentBase).Init(1, curCVProduceId, currentPlaneDic, this);
				}
				else
				{
					((CVPlaneDeployUI)componentBase).Init(1, curCVProduceId, currentPlaneDic, this);
				}
			}
			else
			{
				ComponentBase componentBase = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Base/CVAirDeployPanel", 0);
				if (currentPlaneDic[1].plane_id != 0)
				{
					((CVPlaneDeployUI)componentBase).Init(1, curCVProduceId, currentPlaneDic[1],0);
				}
				else
				{
					((CVPlaneDeployUI)componentBase).Init(1, curCVProduceId, plane1_Info, 0);
				}
			}
			
		}
	}

	/// <summary>
	/// Same checks and panel as OnClickDeplayPlaneBtn1, for slot 2.
	/// </summary>
	public void OnClickDeplayPlaneBtn2()
	{
        if (State == 4 || State == 5)
        {
            PushCannotDeplayMessage();
            return;
        }
		if (!CheckPlaneFatoryBuildOpen())
		{
			Singleton<MessageTotalMgr>.Instance.PushMessage(-127007, false);
			return;
		}
		
		if (Plane2_Null.activeSelf &&!Game.AirPlaneMgr.CheckCanDeployPlane())
		{
			Singleton<MessageTotalMgr>.Instance.PushMessage(-120020);
		}
		else
		{
			if(isPVE)
			{
				ComponentBase componentBase = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Base/CVAirDeployPanel", 0);
				if (currentPlaneDic[2].plane_id != 0)
				{
					((CVPlaneDeployUI)componentBase).Init(2, curCVProduceId, currentPlaneDic, this);
				}
				else
				{
					((CVPlaneDeployUI)componentBase).Init(2, curCVProduceId, currentPlaneDic, this);
				}
			}
			else
			{
				ComponentBase componentBase = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Base/CVAirDeployPanel", 0);
				if (currentPlaneDic[2].plane_id != 0)
				{
					((CVPlaneDeployUI)componentBase).Init(2, curCVProduceId, currentPlaneDic[2],0);
				}
				else
				{
					((CVPlaneDeployUI)componentBase).Init(2, curCVProduceId, plane2_Info,0);
				}
			}
			
		}
	}

	/// <summary>
	/// Same checks and panel as OnClickDeplayPlaneBtn1, for slot 3.
	/// </summary>
	public void OnClickDeplayPlaneBtn3()
	{
        if (State == 4 || State == 5)
        {
            PushCannotDeplayMessage();
            return;
        }
		if (!CheckPlaneFatoryBuildOpen())
		{
			Singleton<MessageTotalMgr>.Instance.PushMessage(-127007, false);
			return;
		}
		
		if (Plane3_Null.activeSelf &&!Game.AirPlaneMgr.CheckCanDeployPlane())
		{
			Singleton<MessageTotalMgr>.Instance.PushMessage(-120020);
		}
		else
		{
			if(isPVE)
			{
				ComponentBase componentBase = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Base/CVAirDeployPanel", 0);
				if (currentPlaneDic[3].plane_id != 0)
				{
					((CVPlaneDeployUI)componentBase).Init(3, curCVProduceId, currentPlaneDic, this);
				}
				else
				{
					((CVPlaneDeployUI)componentBase).Init(3, curCVProduceId, currentPlaneDic, this);
				}
			}
			else
			{
				ComponentBase componentBase = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Base/CVAirDeployPanel", 0);
				if (currentPlaneDic[3].plane_id != 0)
				{
					((CVPlaneDeployUI)componentBase).Init(3, curCVProduceId, currentPlaneDic[3],0);
				}
				else
				{
					((CVPlaneDeployUI)componentBase).Init(3, curCVProduceId, plane3_Info,0);
				}
			}			
		}
	}

	/// <summary>
	/// Reloads the plane grid and name from the list entry of the centered carrier
	/// (curCVProduceId), not from info, then updates the red point.
	/// </summary>
	private void OnPlanChanged(S2CAirCraftCarrier info)
	{
		foreach (S2CAirCraftCarrier AC in Game.CVMgr.CVInfoList)
		{
			if (curCVProduceId == AC.produceId)
			{
				SetPlaneGrid(AC.battlePlane);
				SetAcNameAndQuality(AC);
			}
		}
		InitRedPoint();
	}

	private void PushCannotDeplayMessage()
	{
		Singleton<MessageTotalMgr>.Instance.PushMessage(-16025);
	}

	/// <summary>
	/// Shows the level and name in the quality color, plus the state text and formation number. PVE
	/// stage sends hide the state and number. A null carrier leaves the labels unchanged.
	/// </summary>
	private void SetAcNameAndQuality(S2CAirCraftCarrier AC)
	{
		if (AC != null)
		{
			ExlRow rowById = ExlDataMgr.CVData.GetRowById(AC.infoId);
			ACName.text = ExlDataMgr.GetText(2147) + AC.level + " " + ExlDataMgr.GetTranslation(rowById.GetRowField(ExlField_CVData.CVName).ToString());
			ACName.color = Game.DockMgr.GetQualityColor(AC.colorQuality);
			Game.DockMgr.GetState(AC.state, 0, ACstate);
			NemberSpr.gameObject.SetActive(true);
			NemberLab.text = AC.formationId.ToString();
			int colorQuality = AC.colorQuality;
			if (PveMissionUI.Instance != null && PveMissionUI.Instance.isPveSendArmy)
			{
				ACstate.gameObject.SetActive(false);
				NemberSpr.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Writes each grid's plane into currentPlaneDic, resets all three slot visuals to empty, then
	/// fills each slot 1..3 whose plane id is non-zero and found in the plane table with its level,
	/// quality color and stars.
	/// </summary>
	public void SetPlaneGrid(List<PBIntPlaneInfo> planegrid)
	{
		foreach(PBIntPlaneInfo item in planegrid)
		{
			if(item.info != null)
			{
				if (currentPlaneDic.ContainsKey(item.gridId))
				{
					currentPlaneDic[item.gridId] = item.info;
				}
				else
				{
					currentPlaneDic.Add(item.gridId, item.info);
				}
			}
			else
			{
				// A grid without plane info becomes an empty entry (plane_id 0), which the slot
				// code below shows as empty.
				var _tempInfo = new PBPlaneInfo() { plane_id = 0 };
				currentPlaneDic[item.gridId] = _tempInfo;
			}		
		}

		Plane1_Lv.gameObject.SetActive(false);
		Plane2_Lv.gameObject.SetActive(false);
		Plane3_Lv.gameObject.SetActive(false);

		Plane1_Head.mainTexture = GameAssetCache.LoadTexture("a0");
        Plane2_Head.mainTexture = GameAssetCache.LoadTexture("a0");
        Plane3_Head.mainTexture = GameAssetCache.LoadTexture("a0");

		bg1.color = Color.white;
		Plane1_Null.SetActive(true);

		bg2.color = Color.white;
		Plane2_Null.SetActive(true);

		bg3.color = Color.white;
		Plane3_Null.SetActive(true);

		ClearChild(PlaneStar1);
		ClearChild(PlaneStar2);
		ClearChild(PlaneStar3);

		if(currentPlaneDic.ContainsKey(1))
		{
			if(currentPlaneDic[1].plane_id != 0)
			{
				plane1_Info = currentPlaneDic[1];
				ExlRow rowById = ExlDataMgr.AirPlane.GetRowById(plane1_Info.plane_id);
				if(rowById != null)
				{
					int pc1 = (int)rowById.GetRowField(ExlField_AirPlane.PlaneQuality);
					_CurrPlane1Head = ExlField_AirPlane.GetChipRes(plane1_Info.plane_id);
					Plane1_Head.gameObject.SetActive(true);
					// If the texture finishes downloading later, DownLoadAssetCallback assigns it
					// again.
					Plane1_Head.mainTexture = GameAssetCache.LoadTexture(_CurrPlane1Head, true, true, true, true, true, null, DownLoadAssetCallback);
					Plane1_Lv.gameObject.SetActive(true);
					Plane1_Lv.text = ExlDataMgr.GetText(2000173) + currentPlaneDic[1].level;
					Plane1_Lv.color = AirItemList.GetqualityLineIcon(pc1);
					bg1.color = AirItemList.GetqualityLineIcon((int)rowById.GetRowField(ExlField_AirPlane.PlaneQuality));
					Plane1_Null.SetActive(false);
					int rowField1 = (int)rowById.GetRowField(ExlField_AirPlane.PlaneStart);
					SetPlaneStar(1, rowField1);
				}
			}
			else
			{
				plane1_Info = new PBPlaneInfo();
				Plane1_Null.SetActive(true);
				Plane1_Lv.gameObject.SetActive(false);
                Plane1_Head.gameObject.SetActive(false);
				bg1.color = Color.white;
			}
		}

		if (currentPlaneDic.ContainsKey(2))
		{
			if(currentPlaneDic[2].plane_id != 0)
			{
				plane2_Info = currentPlaneDic[2];
				ExlRow rowById = ExlDataMgr.AirPlane.GetRowById(plane2_Info.plane_id);
				if (rowById != null)
				{
					int pc2 = (int)rowById.GetRowField(ExlField_AirPlane.PlaneQuality);
					_CurrPlane2Head = ExlField_AirPlane.GetChipRes(plane2_Info.plane_id);
					Plane2_Head.gameObject.SetActive(true);
					Plane2_Head.mainTexture = GameAssetCache.LoadTexture(_CurrPlane2Head, true, true, true, true, true, null, DownLoadAssetCallback);
					Plane2_Lv.gameObject.SetActive(true);
					Plane2_Lv.text = ExlDataMgr.GetText(2000173) + currentPlaneDic[2].level;
					Plane2_Lv.color = AirItemList.GetqualityLineIcon(pc2);
					bg2.color = AirItemList.GetqualityLineIcon((int)rowById.GetRowField(ExlField_AirPlane.PlaneQuality));
					Plane2_Null.SetActive(false);
					int rowField2 = (int)rowById.GetRowField(ExlField_AirPlane.PlaneStart);
					SetPlaneStar(2, rowField2);
				}
			}
			else
			{
				plane2_Info = new PBPlaneInfo();
				Plane2_Null.SetActive(true);
				Plane2_Lv.gameObject.SetActive(false);
                Plane2_Head.gameObject.SetActive(false);
				bg2.color = Color.white;
			}				
		}

		if (currentPlaneDic.ContainsKey(3))
		{
			if (currentPlaneDic[3].plane_id != 0)
			{
				plane3_Info = currentPlaneDic[3];
				ExlRow rowById = ExlDataMgr.AirPlane.GetRowById(plane3_Info.plane_id);
				if (rowById != null)
				{
					int pc3 = (int)rowById.GetRowField(ExlField_AirPlane.PlaneQuality);
					_CurrPlane3Head = ExlField_AirPlane.GetChipRes(plane3_Info.plane_id);
					Plane3_Head.gameObject.SetActive(true);
					Plane3_Head.mainTexture = GameAssetCache.LoadTexture(_CurrPlane3Head, true, true, true, true, true, null, DownLoadAssetCallback);
					Plane3_Lv.gameObject.SetActive(true);
					Plane3_Lv.text = ExlDataMgr.GetText(2000173) + currentPlaneDic[3].level;
					Plane3_Lv.color = AirItemList.GetqualityLineIcon(pc3);
					bg3.color = AirItemList.GetqualityLineIcon((int)rowById.GetRowField(ExlField_AirPlane.PlaneQuality));
					Plane3_Null.SetActive(false);
					int rowField3 = (int)rowById.GetRowField(ExlField_AirPlane.PlaneStart);
					SetPlaneStar(3, rowField3);
				}
			}
			else
			{
				plane3_Info = new PBPlaneInfo();
				Plane3_Null.SetActive(true);
				Plane3_Lv.gameObject.SetActive(false);
                Plane3_Head.gameObject.SetActive(false);
				bg3.color = Color.white;
			}
		}
	}

	//如果第一次下载失败，重新下载可能成功，所以需要重新给mainTexture赋值
	private void DownLoadAssetCallback(string assetName)
	{
		if (string.IsNullOrEmpty(assetName))
		{
			return;
		}
		// The comparison is case-insensitive. Several slots can share a head name, and each
		// matching slot is reloaded.
		assetName = assetName.ToLower();
		
		if (_CurrPlane1Head.ToLower() == assetName)
		{
			Plane1_Head.mainTexture = GameAssetCache.LoadTexture(_CurrPlane1Head, true, true, true, true, true, null, DownLoadAssetCallback);
		}
		if (_CurrPlane2Head.ToLower() == assetName)
		{
			Plane2_Head.mainTexture = GameAssetCache.LoadTexture(_CurrPlane2Head, true, true, true, true, true, null, DownLoadAssetCallback);

		}
		if (_CurrPlane3Head.ToLower() == assetName)
		{
			Plane3_Head.mainTexture = GameAssetCache.LoadTexture(_CurrPlane3Head, true, true, true, true, true, null, DownLoadAssetCallback);

		}
	}

	/// <summary>
	/// Places qua stars for one slot, centered on 0 and 32 units apart.
	/// </summary>
	private void SetPlaneStar(int grid, int qua)
	{
		if(grid == 1)
		{
			ClearChild(PlaneStar1);
		}
		else if(grid == 2)
		{
			ClearChild(PlaneStar2);
		}
		else if(grid == 3)
		{
			ClearChild(PlaneStar3);
		}
		int i = 0;
		for (int j = 0; j < qua; j++)
		{
			GameObject freeSpr = null;
			if (grid == 1)
				freeSpr = GetFreeStarSpr(PlaneStar1);
			else if (grid == 2)
				freeSpr = GetFreeStarSpr(PlaneStar2);
			else if (grid == 3)
				freeSpr = GetFreeStarSpr(PlaneStar3);
			// The first star sits at −16 × (qua − 1); qua 3 gives −32, 0 and 32.
			Vector3 pos = new Vector3(-16.0f * (qua - 1) + i * 32.0f, 0, 0);
			freeSpr.transform.localPosition = pos;
			i++;
		}
	}

	/// <summary>
	/// Deactivating the children returns them to the star pool.
	/// </summary>
	private void ClearChild(GameObject parent)
	{
		if (parent == null)
			return;

		for (int i = 0; i < parent.transform.childCount; i++)
			parent.transform.GetChild(i).gameObject.SetActive(false);
	}

	/// <summary>
	/// Reuses the first inactive pooled star and moves it under parent; otherwise it instantiates a
	/// new star under parent and adds it to the pool.
	/// </summary>
	private GameObject GetFreeStarSpr(GameObject parent)
	{
		for (int i = 0; i < totalSpr.Count; i++)
		{
			if (totalSpr[i] != null)
			{
				if (totalSpr[i].activeSelf == false)
				{
					totalSpr[i].SetActive(true);
					totalSpr[i].transform.parent = parent.transform;
					return totalSpr[i];
				}
			}
		}

		if (starSprPrefab == null)
		{
			starSprPrefab = GameAssetCache.LoadPrefab("Prefabs/Factory/AirPlaneStarspr") as GameObject;
		}
		GameObject obj = NGUITools.AddChild(parent, starSprPrefab);
		totalSpr.Add(obj);
		return obj;
	}
	#endregion

	/// <summary>
	/// Shows the red point on the plan tab when the formation's carrier has an empty slot, the
	/// march is not resource occupation and the ship view is showing. Below the carrier-base level
	/// in game-config 161, some plane must also exist.
	/// </summary>
	public void InitRedPoint()
	{
		if (Game.CityMgr.BuildLevel(BuildingType.CVBase) >= int.Parse(ExlField_GameConfig.GetArg1(161)))
		{
			if (HaveEmptAirInAC() && ISAttack() && selectPlanSp.gameObject.activeSelf)
			{
				RedPoint.SetActive(true);
			}
			else
			{
				RedPoint.SetActive(false);
			}
		}
		else
		{
			if (HaveEmptAirInAC() && ISAttack() && HaveEmptAir() && selectPlanSp.gameObject.activeSelf)
			{
				RedPoint.SetActive(true);
			}
			else
			{
				RedPoint.SetActive(false);
			}
		}
	}

	#region 舰队装备系统

	/// <summary>
	/// OnEnable calls this, so every opening starts on the formation tab.
	/// </summary>
	public void FormationBtnClick()
	{
		FormationGO.SetActive(true);
		EquipmentGO.SetActive(false);
        EquipButtons[0].GetComponent<UIRadioButton>().Set(true);
        EquipButtons[1].GetComponent<UIRadioButton>().Set(false);
	}

	/// <summary>
	/// Opens the equipment tab only if the feature is unlocked and the carrier base reaches
	/// game-config 190 arg 1. A refusal re-selects the formation radio button. The column shows the
	/// centered carrier.
	/// </summary>
	public void EquipmentBtnClick()
	{
		if (!Game.FunctionMgr.JudgeCVEquipmentFunction())
		{
            EquipButtons[0].GetComponent<UIRadioButton>().Set(true);
            EquipButtons[1].GetComponent<UIRadioButton>().Set(false);
            Singleton<MessageTotalMgr>.Instance.PushMessage(-13115);
			return;
		}
		if (!CheckBuildOpen(190))
		{
            EquipButtons[0].GetComponent<UIRadioButton>().Set(true);
            EquipButtons[1].GetComponent<UIRadioButton>().Set(false);
            Singleton<MessageTotalMgr>.Instance.PushMessage(-127091, false, new object[] { this.equipLevel });

            return;
		}
		FormationGO.SetActive(false);
		EquipmentGO.SetActive(true);
		AC_temp = CenterOnChild.centeredObject.GetComponent<DockChooseACList>().ThisAC;
		if (AC_temp != null)
		{
			EquipmentGO.GetComponent<ACEquipmentColumnPanel>().InitColumn(AC_temp.produceId);
		}
    }

    /// <summary>
    /// After an equipment change, recomputes everything equipment affects. That covers power, cards
    /// and speed through AddAC(ThisAC), travel time, survey, button state and capacity. It then
    /// rebuilds each slot with the new All, and is skipped while the object is inactive.
    /// </summary>
    public void UpdateCVEquipment()
    {

        if (!this.gameObject.activeSelf)
        {
            return;
        }

        SetPower(AC_temp);
        AddAC(ThisAC);
        SetSendArmTime();
        GetSurveVaule(ThisAC);
        IsHaveEquipmentSkill();
        SetNumAll();
        if (FprmationInfo.ship != null)
        {
            for (int i = 0; i < FormationShips.Length; i++)
            {
                foreach (S2CGridWarShip gridShip in FprmationInfo.ship)
                {
                    if (FormationShips[i].GridID == gridShip.gridId)
                    {
                        FormationShips[i].InitShip(gridShip, All);
                    }
                }
            }
        }
    }

	

	/// <summary>
	/// True when the carrier base level reaches Arg1 of the given game-config row. That level is
	/// stored for the refusal message.
	/// </summary>
	private bool CheckBuildOpen(int configId)
	{
		bool state = false;

		ExlRow config = ExlDataMgr.GameConfig.GetRowById(configId);
		equipLevel = int.Parse(config.GetRowField(ExlField_GameConfig.Arg1).ToString());
        if (config != null)
		{
			if (Game.CityMgr.BuildLevel(BuildingType.CVBase) >= equipLevel)
			{
				state = true;
			}
		}
		return state;
	}

	#endregion

	/// <summary>
	/// Opens the equipment skill panel in PVE or normal mode.
	/// </summary>
	public void OnClickSkillSet()
    {
        EquipmentSkillSetPanel skillPanel = (EquipmentSkillSetPanel)WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Equipment/EquipmentSkillSet", -300, 0);
        if (skillPanel != null)
        {
            if (isPVE)
            {
                skillPanel.InitPve();
            }
            else
            {
                skillPanel.InitNormal();
            }
        }
    }

}
