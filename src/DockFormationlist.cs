/*
 * Shows one formation slot in a dock list: its number, lock or alert marker, state label, the
 * assigned carrier's name, level, power and HP bar, and the speed, load and ship-count lines.
 * InitFormationList is the main entry point. It stores the formation and Index, then runs
 * SetNumAndColor, SetState, SetAircraftCarrier and AlertFormationID. Start subscribes handlers to
 * Singleton<Game> events, and OnDestroy unsubscribes the same set. Every handler except
 * EventAllianceBossInfo, and SetCDTimes, returns early while the object is inactive in the
 * hierarchy, then redraws part of the slot. Update polls carrier HP once per second while it is
 * below full, and taps open a DockFormationInfo window.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// One row of the formation list, placed in the scene; its public UI references are assigned
/// outside this code.
/// </summary>
public class DockFormationlist : MonoBehaviour
{
	public GameObject FormationBtnObj;

	public GameObject AlertGameobject;

	public UISprite NO;

	public UILabel BianduinumLab;

	public UnityEngine.GameObject Suo;

	public UnityEngine.GameObject CV;

	/// <summary>
	/// Formation shown by this row, set only by InitFormationList; null means an empty slot, which
	/// shows NoAC instead of carrier details.
	/// </summary>
	private net_pb.S2CWarShipFormation Formation;

	/// <summary>
	/// Set by InitSentFormation; when present, its march type and pirateID change the speed
	/// bonuses, the equipment speed skill and the cooldown display.
	/// </summary>
	private WorldArmSendFormationUI SendFormationUI;

	public UILabel StateLabel;

	public UILabel ACName;

	public UILabel ACLV;

	public UILabel ACPower;

	public UISprite ACClass;

	public UnityEngine.GameObject CVHeadObj;

	public UnityEngine.GameObject NoAC;

	public UISlider BoodSider;

	public UISprite BloodColor;

	public UILabel SpeedNum;

	public UILabel LoadNum;

	public UILabel FormationNum;

	public UILabel DockAcState;

	public UILabel FirePower;

	public bool isAlertFormationInAlertPanel;

	public CVBasicInfoUI BasicInfoUI;

	public UnityEngine.GameObject ClickBox;

	/// <summary>
	/// NGUI bracket colour prefixes; SetNumAndColor and SetAircraftCarrier close them with "[-]".
	/// </summary>
	private System.String Green = "[A0FF83]";

	private System.String Red = "[FF5D5D]";

	private System.String Blue = "[84F8ff]";

	private System.String White = "[CEE9FF]";

	/// <summary>
	/// Sprite names swapped onto BloodColor: the yellow one when the state is 3, the green one
	/// otherwise.
	/// </summary>
	private System.String BloodYello = "TY_jindutiao4";

	private System.String BloodGreen = "TY_jindutiao6";

	/// <summary>
	/// Formation number: taken from Formation.formationId, or index + 1 for an empty slot. It is
	/// compared with AlertFormationID and matched against event keys.
	/// </summary>
	private int Num;

	/// <summary>
	/// One-based list position (index + 1). A call with index -1 keeps the earlier value. It sets
	/// the tween delay and the object names.
	/// </summary>
	private int Index;

	/// <summary>
	/// Tip texts loaded in Awake; SetNumAndColor copies one of them into FormationNumTip.
	/// </summary>
	private System.String NumTip1 = System.String.Empty;

	private System.String NumTip2 = System.String.Empty;

	private System.String NumTip3 = System.String.Empty;

	private System.String NumTip4 = System.String.Empty;

	private System.String NumTip5 = System.String.Empty;

	public bool SendArmy = false;

	private TweenPosition TP;

	/// <summary>
	/// count is the number of ships in the formation and All is its capacity; SetNumAndColor
	/// recomputes both on every call.
	/// </summary>
	private int count = 0;

	private int All = 0;

	/// <summary>
	/// Carrier whose produceId equals Formation.airCraft, found in SetAircraftCarrier; Update
	/// replaces it with the latest entry from CVInfoList.
	/// </summary>
	private net_pb.S2CAirCraftCarrier ThisAC;

	private int ACProduceID;

	/// <summary>
	/// True while the HP ratio is below 1; this makes Update keep polling the carrier.
	/// </summary>
	private	bool isInAutoHealth = false;

	/// <summary>
	/// Seconds left before the next HP poll in Update.
	/// </summary>
	private float CountDown = 0f;

	/// <summary>
	/// Starts at -1 so the first SetState call always records a state.
	/// </summary>
	private int LastState = -1;

	private System.String FormationNumTip = string.Empty;

	/// <summary>
	/// Remaining boss cooldown in seconds; the SetTime coroutine counts it down, and OnEnable
	/// resets it to 0.
	/// </summary>
	private float WorldBossCD = 0f;

	private bool isEnForcementAttack = false;

	/// <summary>
	/// Gate for OpenDetail, worked out at the end of InitFormationList.
	/// </summary>
	private bool isEnableOpendetail = false;

	/// <summary>
	/// Sweep item id, passed unchanged through to DockFormationInfo.
	/// </summary>
	private int sweepId = 0;

	/// <summary>
	/// Tints for the NO sprite, used on non-alert rows and on the alert row respectively.
	/// </summary>
	private UnityEngine.Color AlertColor = new UnityEngine.Color(1f, 1f, 1f, 1f);

	private UnityEngine.Color NOAlertColor = new UnityEngine.Color(1f, 1f, 1f, 1f);

	/// <summary>
	/// Created lazily by setShipShowModel under CVHeadObj and reused for every later model change.
	/// </summary>
	private CreateModelHelper _modelHelper;

	private string _CurrACIcon = string.Empty;

	/// <summary>
	/// Loads the five tip texts once. NO stays hidden until InitFormationList or AlertFormationID
	/// shows it.
	/// </summary>
	private void Awake()
	{
		SendArmy = false;
		LastState = -1;
		NumTip1 = ExlDataMgr.GetText (2134);
		NumTip2 = ExlDataMgr.GetText (2135);
		NumTip3 = ExlDataMgr.GetText (2136);
		NumTip4 = ExlDataMgr.GetText (2137);
		NumTip5 = ExlDataMgr.GetText (2138);

		NO.gameObject.SetActive (false);
	}

	/// <summary>
	/// Raises the child animation depth, then hooks the Game events this row redraws on.
	/// </summary>
	void Start ()
	{
		UIAnimationCtrl UIACtrl = this.gameObject.GetComponentInChildren<UIAnimationCtrl>();
		if (UIACtrl != null) {
			UIACtrl.SetDepth (100);
		}

		Singleton<Game>.Instance.OneFormation += UpdateOneFormation;
		Singleton<Game>.Instance.OneFormationState += FormationChangState;
		// Support-army and reinforcement events share one handler, because both only change the
		// ship-count line.
		Singleton<Game>.Instance.GetSupportArmy += GetsupportArmy;
		Singleton<Game>.Instance.GetReinforcesArmy += GetsupportArmy;
		Singleton<Game>.Instance.S2CCVInfoUpdateEvent += UpdateCV;
		Singleton<Game>.Instance.GetAlertFormation += UpdateFprmation;
		Singleton<Game>.Instance.GetPrepareFormation += PrepareFormation;
		Singleton<Game>.Instance.IsFristPeaceTime += FristPeaceTime;
		Singleton<Game>.Instance.onUpdateCVEquipEvent += UpdateCVEquipment;
        Singleton<Game>.Instance.S2CUpdateWorldBossCDEve += EventS2CUpdateWorldBossCDEve;
        Singleton<Game>.Instance.AllianceBossInfo += EventAllianceBossInfo;
    }

	/// <summary>
	/// Removes exactly the handlers added in Start, so that destroyed rows stop receiving Game
	/// events.
	/// </summary>
	private void OnDestroy()
	{
		Singleton<Game>.Instance.OneFormation -= UpdateOneFormation;
		Singleton<Game>.Instance.OneFormationState -= FormationChangState;
		Singleton<Game>.Instance.GetSupportArmy -= GetsupportArmy;
		Singleton<Game>.Instance.GetReinforcesArmy -= GetsupportArmy;
		Singleton<Game>.Instance.S2CCVInfoUpdateEvent -= UpdateCV;
		Singleton<Game>.Instance.GetAlertFormation -= UpdateFprmation;
		Singleton<Game>.Instance.GetPrepareFormation -= PrepareFormation;
		Singleton<Game>.Instance.IsFristPeaceTime -= FristPeaceTime;
		Singleton<Game>.Instance.onUpdateCVEquipEvent -= UpdateCVEquipment;
        Singleton<Game>.Instance.S2CUpdateWorldBossCDEve -= EventS2CUpdateWorldBossCDEve;
        Singleton<Game>.Instance.AllianceBossInfo -= EventAllianceBossInfo;
    }

	/// <summary>
	/// Slides the row in to x = 0 over 0.3 s. The first call creates the tween with a 0.4 + Index ×
	/// 0.1 s delay (Index 3 gives 0.7 s). Later calls jump back to x = -600 with an Index × 0.1 s
	/// delay (0.3 s). In send-army mode nothing moves; only the state is recorded.
	/// </summary>
	public void addTween()
	{
		if (!SendArmy)
		{
			if (TP == null)
			{
				TP = this.gameObject.AddComponent<TweenPosition>();
				TP.from = this.gameObject.transform.localPosition;
				TP.delay = 0.4f + Index * 0.1f;
			}
			else
			{
				TP.transform.localPosition = new UnityEngine.Vector3(-600, this.gameObject.transform.localPosition.y, 0);
				TP.delay = Index * 0.1f;
			}
			TP.to = new UnityEngine.Vector3(0, this.gameObject.transform.localPosition.y, 0);
			TP.duration = 0.3f;
			// Read again after the reset above, so that repeat calls start from x = -600.
			TP.from = this.gameObject.transform.localPosition;
			TP.to = new UnityEngine.Vector3(0, this.gameObject.transform.localPosition.y, 0);
			
			TP.eventReceiver = this.gameObject;
			TP.ResetToBeginning();
			TP.PlayForward();
		}
		else
		{
			SetState();
		}
	}

	/// <summary>
	/// Records Formation.state into LastState. On the alert formation, states 1 and 2 are both
	/// stored as 2. A null formation is stored as 0, and an unchanged state is skipped.
	/// </summary>
	private void SetState()
	{
		if (Formation != null && Formation.state != LastState)
		{
			if (Formation.formationId == Game.DockMgr.AlertFormationID)
			{
				if (Formation.state == 1 || Formation.state == 2)
				{
					LastState = 2;
				}else{
					LastState = Formation.state;
				}
			}
			else
			{
				LastState = Formation.state;
			}
		}else if(Formation == null && LastState != 0)
		{
			LastState = 0;
		}
	}

    /// <summary>
    /// Rebuilds the row each time it is shown, from the DockMgr formation list entry whose id
    /// equals Num. If no entry matches, the old display stays. The cooldown label is cleared here.
    /// </summary>
    void OnEnable()
    {
        WorldBossCD = 0f;
        foreach (net_pb.S2CWarShipFormation info in Game.DockMgr.WarShipFormation)
        {
            if (info.formationId == Num)
            {
                InitFormationList(info, true, SendArmy, -1, isEnForcementAttack, sweepId);
                break;
            }
        }
        if (DockAcState != null)
        {
            DockAcState.text = string.Empty;
        }
    }

	/// <summary>
	/// While the carrier is below full HP, re-reads it from CVInfoList once per second and
	/// refreshes the bar.
	/// </summary>
	void Update ()
	{
		if (isInAutoHealth)
		{
			if (CountDown > 0)
			{
				// RealTime is NGUI's real-time clock, so the delta here is not scaled.
				CountDown -= RealTime.deltaTime;
			}
			else
			{
				// The interval restarts at 1 s. SetBloodSlider clears isInAutoHealth once the
				// ratio reaches 1, which stops the polling.
				CountDown = 1;
				if (ThisAC != null)
				{
					foreach (net_pb.S2CAirCraftCarrier itemCV in Game.CVMgr.CVInfoList)
					{
						if (itemCV.produceId == ThisAC.produceId)
						{
							ThisAC = itemCV;
							SetBloodSlider();
							break;
						}
					}
				}
			}
		}
	}

	public int GetFormationId()
	{
		return Num;
	}

	/// <summary>
	/// HP bar value is current HP over maximum HP; for example 450 / 600 gives 0.75, below 1, so
	/// polling continues.
	/// </summary>
	private void SetBloodSlider()
	{
		if (ThisAC == null)
			return;
		BoodSider.value = (ThisAC.currentHp / (float)Game.CVMgr.GetCVHpByCvId(ThisAC));
		if(BoodSider.value < 1)
			isInAutoHealth = true;
		else
			isInAutoHealth = false;
	}

	/// <summary>
	/// Refreshes only the ship-count line. With no formation it hides that line.
	/// </summary>
	private void GetsupportArmy()
	{
		if (!this.gameObject.activeInHierarchy)
			return;
		if (Formation == null)
		{
			FormationNum.transform.parent.gameObject.SetActive(false);
		}
		else
		{
			SetNumAndColor(Formation.state);
		}
	}
	
	private void UpdateFprmation()
	{
		if (!this.gameObject.activeInHierarchy)
			return;

		AlertFormationID ();
	}

	/// <summary>
	/// Redraws the count first, then the markers. During a PVE send both the alert marker and NO
	/// are hidden. The alert marker shows only on the alert formation, and not during first peace
	/// time.
	/// </summary>
	private void AlertFormationID()
	{
		if (Formation != null)
		{
			SetNumAndColor(Formation.state);
		}
		if (PveMissionUI.Instance != null && PveMissionUI.Instance.isPveSendArmy == true)
		{
			AlertGameobject.SetActive(false);
			NO.gameObject.SetActive(false);
			return;
		}

		if (Num != Game.DockMgr.AlertFormationID || DockUI.IsFristPeaceTime)
		{
			AlertGameobject.SetActive(false);
			NO.gameObject.SetActive(true);
			BianduinumLab.text = Num.ToString();
			NO.color = AlertColor;
		}
		else
		{
			AlertGameobject.SetActive(true);
			NO.gameObject.SetActive(true);
			BianduinumLab.text = Num.ToString();
			NO.color = NOAlertColor;
		}
	}

	/// <summary>
	/// Alert row: full re-init, because its count includes prepared troops. Other rows: only the
	/// state label, LastState and count are refreshed.
	/// </summary>
	private void PrepareFormation()
	{
		if (!this.gameObject.activeInHierarchy)
			return;
		if (Formation == null)
		{
				return;
		}
		if (Num == Game.DockMgr.AlertFormationID)
		{
			InitFormationList (Formation, true, SendArmy, -1, isEnForcementAttack, sweepId);
		}
		else
		{
			Game.DockMgr.GetState(Formation.state, Num, StateLabel);
			SetState();
			SetNumAndColor (Formation.state);
		}
	}

	/// <summary>
	/// The carrier argument is ignored; SetAircraftCarrier matches again from CVInfoList.
	/// </summary>
	private void UpdateCV(net_pb.S2CAirCraftCarrier info)
	{
		if (!this.gameObject.activeInHierarchy)
			return;

		SetAircraftCarrier();
	}

	private void UpdateOneFormation(net_pb.S2CWarShipFormation info)
	{
		if (!this.gameObject.activeInHierarchy)
			return;

		// Closes the loading indicator even when the update concerns another formation; only the
		// matching row is re-initialised.
		LittleLoading.Close();
		if (info.formationId == Num)
		{
			InitFormationList(info ,true ,SendArmy ,-1, isEnForcementAttack, sweepId);
		}
	}

	/// <summary>
	/// Writes the static DockUI.IsFristPeaceTime, which every row reads. It is true only when temp
	/// &gt; 0 and the dock level is below the configured value; for example, temp 1, level 4,
	/// configured 5 gives true.
	/// </summary>
	private void FristPeaceTime(int temp)
	{
		if (!this.gameObject.activeInHierarchy)
			return;

		// Concatenating with "" turns the config value into a string for int.Parse; a non-numeric
		// value throws.
		if (temp > 0 && Game.CityMgr.BuildLevel(BuildingType.Dock) < int.Parse(ExlField_GameConfig.GetArg2(79) + ""))
		{
			DockUI.IsFristPeaceTime = true;
		}else
		{
			DockUI.IsFristPeaceTime = false;
		}
		AlertFormationID ();
		if (Formation != null)
		{
			Game.DockMgr.GetState(Formation.state, Num, StateLabel);
		}
	}

	/// <summary>
	/// info.key is a formation id and info.value its new state; only the matching row updates its
	/// label, bar sprite and count.
	/// </summary>
	private void FormationChangState(net_pb.PBIntKeyValue info)
	{
		if (!this.gameObject.activeInHierarchy)
			return;

		LittleLoading.Close();
		if (info.key == Num)
		{
			Game.DockMgr.GetState(info.value, Num, StateLabel);
			if (info.value == 3)
			{
				BloodColor.spriteName = BloodYello;
			}
			else
			{
				BloodColor.spriteName = BloodGreen;
			}
			SetState();
			SetNumAndColor(info.value);
		}
	}

    private void EventS2CUpdateWorldBossCDEve(net_pb.PBWorldBossCD info)
    {
    }

    /// <summary>
    /// Alliance-boss data changed, so the cooldown label is re-evaluated.
    /// </summary>
    private void EventAllianceBossInfo()
    {
        SetCDTimes();
    }

    /// <summary>
    /// Called when the list is used to pick a formation for a world march; the cooldown shows
    /// immediately.
    /// </summary>
    public void InitSentFormation(WorldArmSendFormationUI SendFormationUI)
	{
		this.SendFormationUI = SendFormationUI;
        SetCDTimes();
	}

	/// <summary>
	/// unLock false shows the lock via SetUnLock. index -1 keeps the current Index (and Num for an
	/// empty slot). useMoppingUpItemId is stored as sweepId for the detail window. Handlers call
	/// this again with the stored values to redraw the row.
	/// </summary>
	public void InitFormationList(net_pb.S2CWarShipFormation Formation, bool unLock = false, bool sendArmy = false, int index = -1,  bool isenForcementAttack = false , int useMoppingUpItemId = 0)
	{
		StateLabel.gameObject.SetActive(true);
		SendArmy = sendArmy;
        this.Formation = Formation;
		isEnForcementAttack = isenForcementAttack;
		sweepId = useMoppingUpItemId;
        // Index becomes one-based; for example, index 2 gives Index 3 and the name "Formation3".
        if (index != -1)
		{
			Index = index + 1;
		}
		if (Formation != null)
		{
			Suo.SetActive(false);
			ShowAndHide(true);
			Num = Formation.formationId;
			// DockMgr writes the state text for this formation into StateLabel.
			Game.DockMgr.GetState(Formation.state, Num, StateLabel);
            if (Formation.state == 3)
			{
				BloodColor.spriteName = BloodYello;
			}else{
				BloodColor.spriteName = BloodGreen;
			}
			SetNumAndColor (Formation.state);
			SetState();

			SetAircraftCarrier ();
		}else{
			ShowAndHide(false);
			if (index != -1)
			{
				Num = index + 1;
			}
			// Empty slots are labelled as state 0.
			Game.DockMgr.GetState(0, Num, StateLabel);
			BloodColor.spriteName = BloodGreen;
			SetState();
			NoAC.SetActive(true);
			ACClass.spriteName = string.Empty;
		}

		if (FormationBtnObj != null)
		{
			FormationBtnObj.name = "FormationListBtn" + Index;
		}

		NO.gameObject.SetActive(true);
		BianduinumLab.text = Num.ToString();

		// The row in the alert panel gets a fixed name; list rows are named by position.
		if (isAlertFormationInAlertPanel)
		{
			this.gameObject.name = "AlertPormation";
		}
		else
		{
			this.gameObject.name = "Formation" + Index;
		}
		if (!unLock)
		{
			SetUnLock();
		}
		else
		{
			StateLabel.gameObject.SetActive(true);
			Suo.SetActive(false);
		}
		// PVE sending hides the number and state, overriding the unlock branch above.
		if (PveMissionUI.Instance != null && PveMissionUI.Instance.isPveSendArmy == true) {
			NO.gameObject.SetActive(false);
			StateLabel.gameObject.SetActive(false);
		}
		AlertFormationID();

		// In enforcement-attack mode, details open only if the carrier has an enabled break-shield
		// skill. ThisAC was set by SetAircraftCarrier earlier in this call.
		if(isenForcementAttack)
		{
			if(IsHaveEquipmentSkill())
			{
				isEnableOpendetail = true;
			}
			else 
			{
				isEnableOpendetail = false;
			}
		}
		else
		{
			isEnableOpendetail = true;
		}
	}

	/// <summary>
	/// False when no carrier is assigned; otherwise asks CVMgr about the carrier's break-shield
	/// skill.
	/// </summary>
	public bool IsHaveEquipmentSkill()
	{
		if(ThisAC == null)
			return false;
		if(Game.CVMgr.IsHaveEnableBreakShieldSkillByID(ThisAC.produceId))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// The state label follows ifshow only while the lock is shown; otherwise it stays visible,
	/// except during a PVE send.
	/// </summary>
	private void ShowAndHide(bool ifshow)
	{
		if(Suo.activeSelf)
		{
			StateLabel.gameObject.SetActive(ifshow);
		}
		else
		{
			StateLabel.gameObject.SetActive(true);
		}
		if (PveMissionUI.Instance != null && PveMissionUI.Instance.isPveSendArmy == true) {
			StateLabel.gameObject.SetActive(false);
		}
		ACName.gameObject.SetActive(ifshow);
		ACPower.gameObject.SetActive(ifshow);
		NoAC.SetActive(!ifshow);
		BoodSider.gameObject.SetActive(ifshow);
		SpeedNum.transform.parent.gameObject.SetActive(ifshow);
		LoadNum.transform.parent.gameObject.SetActive(ifshow);
		FormationNum.transform.parent.gameObject.SetActive(ifshow);
	}

	/// <summary>
	/// Shows the lock and the dock level that unlocks this slot. It searches the DockUP rows of the
	/// current server for a Boosts column equal to 55 whose Num column equals Num. Per row, only
	/// the first Boosts column equal to 55 is compared. If nothing matches, the level shown is 0.
	/// </summary>
	private void SetUnLock()
	{
		Suo.SetActive(true);
		StateLabel.gameObject.SetActive(false);
		ExlRow UnlockRow = null;
		int NeedLevel = 0;
		for (int i = 0; i < ExlDataMgr.DockUP.GetRowCount(); i++)
		{
			UnlockRow = ExlDataMgr.DockUP.GetRowByIndex(i);
            if (UnlockRow != null)
            {
				string ServerId = UnlockRow.GetRowField(ExlField_DockUP.ServerID).ToString();
				if (ExlDataMgr.IsCurrentServer(ServerId))
				{
					if ((int)UnlockRow.GetRowField(ExlField_DockUP.Boosts_1) == 55)
					{
						if ((int)UnlockRow.GetRowField(ExlField_DockUP.Num_1) == Num)
						{
							NeedLevel = (int)UnlockRow.GetRowField(ExlField_DockUP.Level);
							break;
						}
					}
					else if ((int)UnlockRow.GetRowField(ExlField_DockUP.Boosts_2) == 55)
					{
						if ((int)UnlockRow.GetRowField(ExlField_DockUP.Num_2) == Num)
						{
							NeedLevel = (int)UnlockRow.GetRowField(ExlField_DockUP.Level);
							break;
						}
					}
					else if ((int)UnlockRow.GetRowField(ExlField_DockUP.Boosts_3) == 55)
					{
						if ((int)UnlockRow.GetRowField(ExlField_DockUP.Num_3) == Num)
						{
							NeedLevel = (int)UnlockRow.GetRowField(ExlField_DockUP.Level);
							break;
						}
					}
				}
			}
		}
		Suo.GetComponentInChildren<UILabel>().text = string.Format(ExlDataMgr.GetText(2152), NeedLevel);
		NoAC.SetActive(false);
	}
	
	/// <summary>
	/// Finds the carrier assigned to Formation and fills in name, level, quality, power, model, HP,
	/// speed, load and count. It returns after the first carrier whose data row exists; if none
	/// qualifies, the code after the loop hides the carrier details.
	/// </summary>
	private void SetAircraftCarrier()
	{
		CV.SetActive(true);
		foreach (net_pb.S2CAirCraftCarrier info in Game.CVMgr.CVInfoList)
		{
			if (Formation != null && Formation.airCraft == info.produceId)
			{
				ACProduceID = info.produceId;
				ThisAC = info;
				float AllPower = Game.CVMgr.GetAllFirePower(ThisAC);
				float curPower = Game.CVMgr.GetCurFirePower(ThisAC);
				if (FirePower != null)
				{
					// Positive power is shown in white and zero in red; a negative value leaves
					// the previous text.
					if (curPower > 0)
					{
						FirePower.text = White + GameCoinUtil.CoinFormat((long)curPower);
					}
					if (curPower == 0)
					{
						FirePower.text = Red + GameCoinUtil.CoinFormat((long)curPower) + "[-]";
					}
				}

                ExlRow row = ExlDataMgr.CVData.GetRowById(info.infoId);
                if (row != null)
                {
                    NoAC.SetActive(false);
                    ACName.text = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_CVData.CVName).ToString());
                    ACLV.text = ExlDataMgr.GetText(2147) + info.level;
                    ACClass.spriteName = Game.DockMgr.GetqualityIcon((int)row.GetRowField(ExlField_CVData.CVQuality_New));
                    ACName.color = Game.DockMgr.GetQualityColor(info.colorQuality);
                    if (BasicInfoUI != null)
                    {
                        BasicInfoUI.SetStarByQualityOld((int)row.GetRowField(ExlField_CVData.CVQuality_New));
                    }
                    ACPower.text = ExlDataMgr.GetText(1821) + GameCoinUtil.ToQianFenHaoString(Game.CVMgr.GetACPower(ThisAC));
                    ACPower.color = ACName.color;

                    _CurrACIcon = row.GetRowField(ExlField_CVData.BodyRes).ToString();
                    int nationId = (int)row.GetRowField(ExlField_CVData.CVCountry);
                    setShipShowModel(_CurrACIcon);
                    // Same HP ratio rule as SetBloodSlider; below 1 starts the Update polling.
                    BoodSider.value = (info.currentHp / (float)Game.CVMgr.GetCVHpByCvId(info));
                    if(BoodSider.value < 1)
                        isInAutoHealth = true;
                    else
                        isInAutoHealth = false;
                    SpeedNum.transform.parent.gameObject.SetActive(true);
                    LoadNum.transform.parent.gameObject.SetActive(true);

                    // Mode bonuses, in basis points: the world-boss VIP bonus, and for pirate
                    // targets also a configured pirate bonus.
                    int pirateSpeed = 0;
                    int attackWorldBossSpeed = 0;
                    if (SendFormationUI != null && SendFormationUI.type == WorldMarchEnum.WorldBoss)
                    {
                        attackWorldBossSpeed = Game.VIPMgr.GetVIPLimit(VIPEnum.AttackPirateAndBoss);
                    }
                    if (SendFormationUI != null && SendFormationUI.pirateID > 0)
                    {
                        pirateSpeed = int.Parse(ExlField_GameConfig.GetArg1(87));
                        attackWorldBossSpeed = Game.VIPMgr.GetVIPLimit(VIPEnum.AttackPirateAndBoss);
                    }

                    // Speed = (base + flat bonuses) × (10000 + percent bonuses in basis points) /
                    // 10000. For example, base 100 with flat 20 and 2500 bp gives 120 × 12500 /
                    // 10000 = 150.
                    SpeedNum.text = GameCoinUtil.ToQianFenHaoString(
                        (
                        ExlField_CVData.GetSpeedRealValue(info.infoId, info.level)
                        + Game.CVMgr.GetCVSkillAdd(info.produceId, 114)
                        + Game.CVMgr.GetCVEquipSkillAdd(info.produceId, 114)
                        + Game.CVMgr.GetCVSkillAdd(info.produceId, 104)
                        + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.AIRCRAFT_SPEED_ADD)
                        + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.ALL_SPEED_ADD)
                        + ExlField_CVQualityNew.GetQualityAttriValue(info.infoId, info.colorQuality, (int)ExlField_CVQualityNew.cvqualitytype.ExtraAddition2, (int)ExlField_CVQualityNew.cvqualitybuffertype.skill)
                        ) * (10000
                        + Game.CVMgr.GetCVSkillAdd(info.produceId, 214)
                        + Game.CVMgr.GetCVEquipSkillAdd(info.produceId, 214)
                        + Game.CVMgr.GetCVSkillAdd(info.produceId, 204)
                        + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.AIRCRAFT_SPEED_ECONOMICS)
                        + ExlField_CVQualityNew.GetQualityAttriValue(info.infoId, info.colorQuality, (int)ExlField_CVQualityNew.cvqualitytype.ExtraAddition2, (int)ExlField_CVQualityNew.cvqualitybuffertype.skillplus)
                        + GetSpeedAdditionByEquipment(info.produceId)
                        + pirateSpeed
                        + attackWorldBossSpeed
                        + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.ALL_SPEED_ECONOMICS))
                        / 10000)
                        + " " + ExlDataMgr.GetText(4901);

                    // Load uses the same flat-times-basis-points rule plus the ships' own load.
                    // Dividing by 10000d keeps the fraction, and the cast to long truncates it;
                    // for example, 1000 × 11500 / 10000 = 1150.
                    LoadNum.text = GameCoinUtil.ToQianFenHaoString((long)(
                        (
                        ExlField_CVData.GetLoadRealValue(info.infoId, info.level)
                        + ExlField_CVData.GetAddBuffer(info.infoId, 115)
                        + Game.CVMgr.GetCVSkillAdd(info.produceId, 115)
                        + Game.CVMgr.GetCVEquipSkillAdd(ThisAC.produceId, 115)
                        + ExlField_CVData.GetAddBuffer(info.infoId, 105)
                        + Game.CVMgr.GetCVSkillAdd(info.produceId, 105)
                        + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.AIRCRAFT_LOAD_ADD)
                        + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.ALL_LOAD_ADD)
                        + GetShipLoad()
                        ) * ((10000
                        + ExlField_CVData.GetAddBuffer(info.infoId, 215)
                        + Game.CVMgr.GetCVSkillAdd(info.produceId, 215)
                        + Game.CVMgr.GetCVEquipSkillAdd(info.produceId, 215)
                        + ExlField_CVData.GetAddBuffer(info.infoId, 205)
                        + Game.CVMgr.GetCVSkillAdd(info.produceId, 205)
                        + (long)Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.AIRCRAFT_LOAD_ECONOMICS)
                        + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.ALL_LOAD_ECONOMICS))
                        / 10000d)))
                        + " " + ExlDataMgr.GetText(4900);

                    if (Formation != null)
                    {
                        SetNumAndColor(Formation.state);
                    }

                    return;
                }
			}
		}
		// Reached when no carrier matched; clears the carrier fields and shows NoAC only if the
		// slot is not locked.
		ACProduceID = 0;
		BoodSider.gameObject.SetActive(false);
		if(Suo.activeSelf)
		{
			NoAC.SetActive(false);
		}
		else
		{
			NoAC.SetActive(true);
		}
		ACClass.spriteName = string.Empty;
		SpeedNum.transform.parent.gameObject.SetActive(false);
		LoadNum.transform.parent.gameObject.SetActive(false);
        SpeedNum.text = "0 " + ExlDataMgr.GetText(4901);
        LoadNum.text = "0 " + ExlDataMgr.GetText(4900);
        ACName.text = string.Empty;
		ACPower.text = string.Empty;
		FormationNum.transform.parent.gameObject.SetActive(false);
	}

	/// <summary>
	/// Equipment speed bonus, in basis points, chosen by march type. Pirate targets add skill 19 on
	/// top, so a world-boss march against a pirate counts it twice. Without a send UI the bonus is
	/// 0.
	/// </summary>
	public int GetSpeedAdditionByEquipment(int productID)
	{
		int speedPlus = 0;
		if (SendFormationUI == null)
		{
			return speedPlus;
		}
		
		switch(SendFormationUI.type)
		{
		case WorldMarchEnum.AttackCity:
			speedPlus += Game.CVMgr.GetCVEquipSkillAdd(productID, 322);
			break;
		case WorldMarchEnum.WorldBoss:
			speedPlus += Game.CVMgr.GetCVEquipSkillAdd(productID, 19);
			break;
		case WorldMarchEnum.QijiRally:
			speedPlus += Game.CVMgr.GetCVEquipSkillAdd(productID, 325);
			break;
		case WorldMarchEnum.LittleWonder:
			speedPlus += Game.CVMgr.GetCVEquipSkillAdd(productID, 325);
			break;
		}
		if (SendFormationUI != null && SendFormationUI.pirateID > 0)
		{
			speedPlus += Game.CVMgr.GetCVEquipSkillAdd(productID, 19);
		}
		return speedPlus;
	}

	/// <summary>
	/// The helper prefab is instantiated once; later calls only swap the model resource.
	/// </summary>
	private void setShipShowModel(string strResId)
	{
		if (_modelHelper == null)
		{
			UnityEngine.GameObject go = GameAssetCache.LoadPrefab("Prefabs/ResourceMgr/CreateModelHelper", false, true, true, null) as UnityEngine.GameObject;
			UnityEngine.GameObject childObj =  NGUITools.AddChild (CVHeadObj, go);
			_modelHelper = childObj.GetComponent<CreateModelHelper>();
		}
		_modelHelper.CreateOrRefresh(strResId);
	}

	/// <summary>
	/// Sums count × per-ship load; for example, 10 ships of load 5 plus 4 of load 20 gives 130.
	/// </summary>
	private int GetShipLoad()
	{
		int Load = 0;
		if (Formation != null)
		{
			foreach (net_pb.S2CGridWarShip itemShip in Formation.ship)
			{
				Load += itemShip.num * ExlField_Ship.GetShipLoad(itemShip.warShipId);
			}
		}
		return Load;
	}
	
	/// <summary>
	/// Writes "ships/capacity" with colour-coded extras. The line is hidden without a formation, an
	/// assigned carrier, or a resolved ThisAC. Capacity = (command base + flat adds) × (10000 + bp
	/// adds) / 10000 × 6; for example, 120 × 15000 / 10000 = 180, times 6 gives 1080.
	/// </summary>
	private void SetNumAndColor(int state)
	{
		if (Formation == null || Formation.airCraft <= 0 || ThisAC == null)
		{
			FormationNum.transform.parent.gameObject.SetActive(false);
			return;
		}
		
		FormationNum.transform.parent.gameObject.SetActive(true);
		count = 0;
		if (Formation != null && Formation.ship != null)
		{
			foreach (net_pb.S2CGridWarShip itemShip in Formation.ship)
			{
				count += itemShip.num;
			}
		}

		All = (ExlField_CVData.GetCommandRealValue (ThisAC.infoId, ThisAC.level) 
		       + ExlField_CVQualityNew.GetQualityAttriValue(ThisAC.infoId, ThisAC.colorQuality, (int)ExlField_CVQualityNew.cvqualitytype.ExtraAddition3, (int)ExlField_CVQualityNew.cvqualitybuffertype.commander)
		       + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.AIRCRAFT_COMMAND_ADD)
		       + Game.CVMgr.GetCVEquipSkillAdd(ThisAC.produceId, 119)
		       ) 
		       * (10000 + ExlField_CVQualityNew.GetQualityAttriValue(ThisAC.infoId, ThisAC.colorQuality, (int)ExlField_CVQualityNew.cvqualitytype.ExtraAddition3, (int)ExlField_CVQualityNew.cvqualitybuffertype.commanderplus) + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.OTHER_EXPEDITION_UP_LIMIT_PER)
		           + Game.CVMgr.GetCVEquipSkillAdd(ThisAC.produceId, 54))
		           / 10000;
		
		All = Mathf.FloorToInt(All) * 6;
		
		// Reinforcement capacity, shown after a support army only on state 5.
		int AlertReinforceNum = Game.DockMgr.GetRallyCapacity (ThisAC, All);
		
		System.String CountStr = string.Empty;
		System.String AllStr = string.Empty;
		// A count below capacity is coloured red.
		if (count < All)
		{
			CountStr = Red + count + "[-]";
			AllStr = All.ToString();
		}else{
			CountStr = count.ToString();
			AllStr = All.ToString();
		}
		
		// Default tip; each extra appended below switches it to the matching tip.
		FormationNumTip = NumTip1;
		if (Num == Game.DockMgr.AlertFormationID)
		{
			// On the alert row, outside states 4 and 5 and outside first peace time, prepared
			// troops and six times the embassy defence bonus are added in green.
			if (state != 4 && state != 5)
			{
				if (!DockUI.IsFristPeaceTime)
				{
					CountStr += Green + "+" + Game.DockMgr.GetAllPrepare(0) + "[-]";
					AllStr += Green + "+" + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.OTHER_EMBASSY_DEFENSE_BONUS) * 6 + "[-]";
					FormationNumTip = NumTip2;
				}
			}
			else
			{
				// In states 4 and 5 the support army is appended only for state 5.
				if (Game.DockMgr.AllSupportArmy(Num) > 0)
				{
					if (state == 5)
					{
						CountStr += Blue + "+" + Game.DockMgr.AllSupportArmy(Num) + "[-]";
						AllStr += Blue + "+" + AlertReinforceNum + "[-]";
						FormationNumTip = NumTip5;
					}
				}
			}
			
			// Reinforcements are appended whenever any exist and the state is not 5.
			if (Game.DockMgr.GetAllReinforcesArmy(0) > 0)
			{
				if (state != 5)
				{
					CountStr += Blue + "+" + Game.DockMgr.GetAllReinforcesArmy(0) + "[-]";
					AllStr += Blue + "+" + Game.DockMgr.GetReinforceALlNum(ThisAC) + "[-]";
					if (state != 4 && state != 5 && !DockUI.IsFristPeaceTime)
					{
						FormationNumTip = NumTip3;
					}else{
						FormationNumTip = NumTip4;
					}
				}
			}
		}
		else
		{
			if (Game.DockMgr.AllSupportArmy(Num) > 0)
			{
				if (state == 5)
				{
					CountStr += Blue + "+" + Game.DockMgr.AllSupportArmy(Num) + "[-]";
					AllStr += Blue + "+" + AlertReinforceNum + "[-]";
					FormationNumTip = NumTip5;
				}
			}
		}
		
		// For example, 900 ships plus 50 prepared against 1080 plus 60 reads "900+50/1080+60" once
		// the colour tags are removed.
		FormationNum.text = CountStr + "/" + AllStr;
	}

    /// <summary>
    /// For a world-boss or alliance-boss send whose marker is a return march, shows this carrier's
    /// cooldown. A positive cooldown starts the countdown only while the label is empty, so a
    /// countdown already writing to it is not started twice. Every other case clears the label.
    /// </summary>
    private void SetCDTimes()
    {
        if (!this.gameObject.activeInHierarchy)  
            return;

        if (SendFormationUI != null)
        {
            if (SendFormationUI.type == WorldMarchEnum.WorldBoss)
            {
                net_pb.PBRss rss = SendFormationUI.GetmyRss();
                if (rss != null)
                {
                    if (rss.type == (int)MarchType.WORLD_BOSS_RET_MARCH)
                    {
                        WorldBossCD = Game.WorldBossMgr.GetWorldBossCDTime(ACProduceID, rss.wonderId);
                        if (WorldBossCD > 0)
                        {
                            if (DockAcState != null && DockAcState.text == string.Empty)
                            {
                                StartCoroutine(SetTime(WorldBossCD));
                            }
                            return;
                        }
                    }
                }
            }else if (SendFormationUI.type == WorldMarchEnum.AllianceBoss)
            {
                net_pb.PBRss rss = SendFormationUI.GetmyRss();
                if (rss != null)
                {
                    if (rss.type == (int)MarchType.GUILD_BOSS_RET_MARCH)
                    {
                        WorldBossCD = Game.AlliancesBossMgr.GetWorldBossCDTime(ACProduceID);
                        if (WorldBossCD > 0)
                        {
                            if (DockAcState != null && DockAcState.text == string.Empty)
                            {
                                StartCoroutine(SetTime(WorldBossCD));
                            }
                            return;
                        }
                    }
                }
            }
        }


        if (DockAcState != null)
        {
            DockAcState.text = string.Empty;
        }
    }

    /// <summary>
    /// Ticks the shared WorldBossCD field each frame until it drops below 0, then clears the label.
    /// Resetting the field elsewhere changes this countdown as well.
    /// </summary>
    private IEnumerator SetTime(float lefttime)
    {
        while (WorldBossCD >= 0)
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
    }

    /// <summary>
    /// Shows the tip that the last SetNumAndColor call selected.
    /// </summary>
    public void ClickFormationNumTip()
    {
        DesTipMgr.OnenTip(ExlDataMgr.GetText(2151), FormationNumTip, this.gameObject, new UnityEngine.Vector3(-5, 0, 0), true, false);
    }

    public void RelaseFormationNumTip()
    {
        DesTipMgr.CloseTip();
    }
	
	/// <summary>
	/// Blocked in enforcement-attack mode when the carrier lacks the break-shield skill.
	/// </summary>
	public void OpenDetail()
	{
		if(!isEnableOpendetail)
			return;
		
		OnClickFormation();
	}

	/// <summary>
	/// In send-army mode, states 0–3 or any PVE send select this formation and open the details;
	/// other states push a message. An empty slot reacts only when it is locked.
	/// </summary>
	private void OnClickFormation()
	{
		if (Formation != null)
		{
			if ( SendArmy)
			{
				if (Formation.state == 0 ||Formation.state == 1 || Formation.state == 2 || Formation.state == 3 || (PveMissionUI.Instance != null && PveMissionUI.Instance.isPveSendArmy == true))
				{
					if (SendFormationUI != null)
					{
						SendFormationUI.SetFormationID(Num);
					}

                    OpenFormationInfo(Formation, true);
				}else{
					Singleton<MessageTotalMgr>.Instance.PushMessage (-120015);
				}
			}else{
				OpenFormationInfo(Formation);
			}
		}else{
			if (Suo.activeSelf)
			{
				MessageCase messageCase = new MessageCase();
				Singleton<MessageTotalMgr>.Instance.PushMessage(-127008);
			}
		}
	}

	/// <summary>
	/// Opens the detail window. When sending to a world boss with no attempts left, a message is
	/// shown instead. PVE sends use the PVE initialiser.
	/// </summary>
	private void OpenFormationInfo(net_pb.S2CWarShipFormation info, bool SendArmy = false)
	{
		if (SendArmy)
		{
            if (SendFormationUI != null && Game.WorldBossMgr.GetWorldBossLeftCount() == 0 && SendFormationUI.type == WorldMarchEnum.WorldBoss)
            {
                Singleton<MessageTotalMgr>.Instance.PushMessage(-127167);
                return;
            }
			ComponentBase ComB = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Dock/DockFormationInfo");
			DockFormationInfo DFI = (DockFormationInfo) ComB;
			DFI.SendParent(SendFormationUI);
			if (PveMissionUI.Instance != null && PveMissionUI.Instance.isPveSendArmy == true) {
				DFI.InitPVEFormationInfo (info, Num, SendArmy, true);
			} else {

                DFI.InitFormationInfo (info, Num, SendArmy, false, Index, isEnForcementAttack, sweepId);
			}
		}else{
			ComponentBase ComB = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Dock/DockFormationInfo");
			DockFormationInfo DFI = (DockFormationInfo) ComB;
			if (PveMissionUI.Instance != null && PveMissionUI.Instance.isPveSendArmy == true)
			{
				DFI.InitPVEFormationInfo(info, Num, SendArmy, true);
			}else{
				DFI.InitFormationInfo(info, Num, SendArmy, false, Index, isEnForcementAttack, sweepId);			
			}
    	}
	}

    /// <summary>
    /// Refreshes power at once, then re-runs the full init with the stored flags so that the stats
    /// reflect the new equipment.
    /// </summary>
    public void UpdateCVEquipment()
    {
        if (!this.gameObject.activeInHierarchy)
            return;

        ACPower.text = ExlDataMgr.GetText(1821) + GameCoinUtil.ToQianFenHaoString(Game.CVMgr.GetACPower(ThisAC));
        InitFormationList(Formation, true, SendArmy, -1, isEnForcementAttack, sweepId);
    }
}
