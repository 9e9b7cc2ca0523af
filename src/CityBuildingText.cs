/*
 * Drives the floating label above one city building: its name and level text, a status button made
 * of a background and an icon, and optional reward-box and exchange-shop entries. Init records the
 * building's type, ground id and lock flag and lays out the text by type code; InitBuildingState
 * later records whether the status button may show and picks its icon. Handlers subscribed on the
 * Game singleton in Awake, and removed in OnDestroy, rewrite parts of the label when alliance,
 * ship queue, energy, market or power-area data change. Clicks go through OnClickStateBtn and
 * ClickRewardBox, which branch on the stored building type to open panels or send requests.
 * Resource and ship pickups play a scale tween and act only when it finishes, while a flag blocks
 * repeated clicks.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class CityBuildingText : MonoBehaviour
{
	public UnityEngine.UI.Text NameText;

	public UnityEngine.UI.Text LvText;

	public GameObject UpgradeState;

	public UnityEngine.UI.Image BtnStateBg;

	public UnityEngine.UI.Image BtnStateIcon;

	/// <summary>
	/// Set only by InitBuildingState, unlike curBuildingId, which Init sets. InitPowerAreaUI checks
	/// this field, so power-area events change nothing until InitBuildingState has been called with
	/// 40.
	/// </summary>
	private int BuildingId;

	/// <summary>
	/// True only after Init receives type code 14. InitAlliance does nothing otherwise, so the
	/// alliance events rewrite text only on that building's label.
	/// </summary>
	private bool isAlliance;

	/// <summary>
	/// Building type from the last Init. The click handlers and the queue and ship events branch on
	/// it.
	/// </summary>
	private int curBuildingId;

	private GameObject StoreEffect;

	public GameObject RewardBoxParent;

	public GameObject ExchangeShopEnter;

	/// <summary>
	/// Written by SetAircraftFactoryBtn: 1, 4, 2 or 3 for the first of its four checks that passes,
	/// else 0. OnClickStateBtn sends a request directly on 1 and also opens the chip panel on 2.
	/// </summary>
	private int AirBtnState;

	private Vector3 RaffleActionPosition = Vector3.zero;

	private Vector3 RaffleActionV3 = new Vector3(0f, -2f, 0f);

	private string OnjMakingPatn = "X_particle/jianzao_tubiao";

	private Vector3 NoGiftRotation = Vector3.zero;

	private Vector3 HaveGiftPosition = Vector3.zero;

	/// <summary>
	/// True from a resource click until its tween ends in setResBtn2; read from outside through
	/// IsClickGet.
	/// </summary>
	private bool isClickGet = false;

	/// <summary>
	/// Server info passed to Init. SetEnergy checks its type, and the base panel opened in
	/// ClickRewardBox receives it.
	/// </summary>
	private net_pb.S2CBuildingInfo curBuildInfo;

	/// <summary>
	/// After SetGetShipStateBtn first sets this, no code here clears it, so only the first
	/// ship-type Init on this component sets the ship sprites.
	/// </summary>
	private bool IsSetShipIcon = false;

	/// <summary>
	/// Gift layout currently shown. InitLiveGiftPosition compares against it so the layout is
	/// rebuilt only when the state changes.
	/// </summary>
	private bool CanGetLiveGift = false;

	private ExchangeShopCro ExchangeShopCro;

	/// <summary>
	/// 1 while a delivered ship of this building's type waits to be taken, else 0. CheckCanMake
	/// uses it to decide the button's visibility.
	/// </summary>
	private int canGetShip = 0;

	/// <summary>
	/// 1, 2 or 3 for building types 31, 32 and 33. It is compared against queue types and the ship
	/// type derived from event payloads.
	/// </summary>
	private int curShipType = 0;

	/// <summary>
	/// Last isActive given to InitBuildingState. Every SetbuildingIcon call resets the button's
	/// visibility to this value.
	/// </summary>
	private bool ifshow = false;

	/// <summary>
	/// Cleared when a ship delivery arrives and set again by any queue time update.
	/// OnQueueTimeFinish re-checks the button only while this is true.
	/// </summary>
	private bool isQueue = true;

	/// <summary>
	/// Set by InitResState. CollectRes() ignores taps while it is false.
	/// </summary>
	private bool canGetRes = false;

	/// <summary>
	/// Found lazily on the first gift click by searching the parent object's children, then reused.
	/// </summary>
	private RewardUI LiveGiftRewardUI;

	/// <summary>
	/// Server instance id of this building. The resource collect request sends it.
	/// </summary>
	private int curGroundID = -1;

	/// <summary>
	/// -1 until Init runs. CheckCanMake leaves the button untouched while this is 0. Init's later
	/// changes to its local isLock for types 17, 34, 35 and 40–45 do not reach this field.
	/// </summary>
	private int curIsLock = -1;

	/// <summary>
	/// Blocks a new resource tween until setResBtn2 runs.
	/// </summary>
	private bool canClick = true;

	/// <summary>
	/// Blocks a new ship tween until setShipBt2 runs.
	/// </summary>
	private bool canClickShip = true;

	public int CanGetFlag => canGetShip;

	public bool IsClickGet => isClickGet;

	private void Awake()
	{
		// Game is a singleton that outlives this label, so each handler added here is removed in
		// OnDestroy. Removing with a new delegate instance still works, because C# delegates
		// compare by target and method.
		Singleton<Game>.Instance.AllianceJoinOrCreate += Refresh;
		Singleton<Game>.Instance.AllianceLeave += Refresh;
		Singleton<Game>.Instance.S2CDeliverShipEvent += DeliverShipState;
		Singleton<Game>.Instance.QueueTimeUpdate += QueueTimeUpdate;
		Singleton<Game>.Instance.QueueTimeFinish += OnQueueTimeFinish;
		Singleton<Game>.Instance.BarracksTroopAddUpdate += PlayMakedWarShipFunction;
		Singleton<Game>.Instance.UpdateArmTowerEvent += SetEnergy;
		Singleton<Game>.Instance.RoleDataUpdateTo += SetEnergy;
		Singleton<Game>.Instance.InitBlackItemsEve += RefreshBlackItems;
		Singleton<Game>.Instance.RefreshBlackMarketGoldGiftEve += RefreshBlackItems;
		// Created before any event can fire, because InitNoLiveGiftPosition reads it.
		ExchangeShopCro = new ExchangeShopCro();
		Singleton<Game>.Instance.UpdataPowerAreaBuildings += new Game.OnS2CUpdataPowerAreaBuildings(InitPowerAreaUI);
		Singleton<Game>.Instance.OnResourceUpdate += ResourceUpdate;
		Singleton<Game>.Instance.ItemUpdate += ItemUpdate;
		Singleton<Game>.Instance.GetAPowerAreaHero += GetAHero;
		Singleton<Game>.Instance.AppointAPowerAreaHero += new Game.OnS2CAppointAPowerAreaHero(InitPowerAreaUI);
		Singleton<Game>.Instance.ExperienceAHero += new Game.OnS2CExperienceAHero(InitPowerAreaUI);
		Singleton<Game>.Instance.RefreshGetAHero += new Game.OnS2CRefreshGetAHero(InitPowerAreaUI);
	}

	private void OnDestroy()
	{
		Singleton<Game>.Instance.AllianceJoinOrCreate -= Refresh;
		Singleton<Game>.Instance.AllianceLeave -= Refresh;
		Singleton<Game>.Instance.S2CDeliverShipEvent -= DeliverShipState;
		Singleton<Game>.Instance.QueueTimeUpdate -= QueueTimeUpdate;
		Singleton<Game>.Instance.QueueTimeFinish -= OnQueueTimeFinish;
		Singleton<Game>.Instance.BarracksTroopAddUpdate -= PlayMakedWarShipFunction;
		Singleton<Game>.Instance.UpdateArmTowerEvent -= SetEnergy;
		Singleton<Game>.Instance.RoleDataUpdateTo -= SetEnergy;
		Singleton<Game>.Instance.InitBlackItemsEve -= RefreshBlackItems;
		Singleton<Game>.Instance.RefreshBlackMarketGoldGiftEve -= RefreshBlackItems;
		Singleton<Game>.Instance.UpdataPowerAreaBuildings -= new Game.OnS2CUpdataPowerAreaBuildings(InitPowerAreaUI);
		Singleton<Game>.Instance.OnResourceUpdate -= ResourceUpdate;
		Singleton<Game>.Instance.ItemUpdate -= ItemUpdate;
		Singleton<Game>.Instance.GetAPowerAreaHero -= GetAHero;
		Singleton<Game>.Instance.AppointAPowerAreaHero -= new Game.OnS2CAppointAPowerAreaHero(InitPowerAreaUI);
		Singleton<Game>.Instance.ExperienceAHero -= new Game.OnS2CExperienceAHero(InitPowerAreaUI);
		Singleton<Game>.Instance.RefreshGetAHero -= new Game.OnS2CRefreshGetAHero(InitPowerAreaUI);
	}

	/// <summary>
	/// Sets both state-button sprites. The background is a fixed frame, and the icon takes its
	/// sprite's native size.
	/// </summary>
	public void SetRewardBoxTexture(string frontpath)
	{
		BtnStateBg.sprite = GameAssetCache.LoadSprite_UGUI("TY-tubiankuang_daisanjiao");
		BtnStateIcon.sprite = GameAssetCache.LoadSprite_UGUI(frontpath);
		BtnStateIcon.SetNativeSize();
	}

	/// <summary>
	/// The button's visibility is reset to ifshow on every call. A SetActive(true) made just before
	/// this call is replaced by the ifshow value.
	/// </summary>
	public void SetbuildingIcon(string path)
	{
		BtnStateBg.gameObject.SetActive(ifshow);
		BtnStateIcon.sprite = GameAssetCache.LoadSprite_UGUI(path);
		BtnStateIcon.SetNativeSize();
	}

	private void SetbuildingBg(string path)
	{
		BtnStateBg.sprite = GameAssetCache.LoadSprite_UGUI(path);
		BtnStateBg.SetNativeSize();
	}

	public void SetRewardBox(bool visable)
	{
		if (RewardBoxParent != null)
		{
			RewardBoxParent.SetActive(visable);
		}
	}

	/// <summary>
	/// Event adapters that ignore their argument and re-run InitPowerAreaUI.
	/// </summary>
	private void ResourceUpdate(int type)
	{
		InitPowerAreaUI();
	}

	private void ItemUpdate(int itemid)
	{
		InitPowerAreaUI();
	}

	private void GetAHero(net_pb.PBPeculiarMemberInfo info)
	{
		InitPowerAreaUI();
	}

	/// <summary>
	/// Applies only when BuildingId is 40. While the game is in audit service, the button is left
	/// as it is. Otherwise the checks run in a fixed priority, and the first that passes picks the
	/// icon. InitBuildingState case 40 uses the same chain.
	/// </summary>
	private void InitPowerAreaUI()
	{
		if (BuildingId == 40)
		{
			if (Singleton<Game>.Instance.IfInAuditService())
			{
				return;
			}
			if (!Game.PowerAreaMgr.GetIfOpen())
			{
				BtnStateBg.gameObject.SetActive(value: false);
				return;
			}
			if (Game.PowerAreaMgr.JudgeCanFindNew())
			{
				BtnStateBg.gameObject.SetActive(value: true);
				SetbuildingIcon("YNQ-faxianxinren");
				return;
			}
			if (Game.PowerAreaMgr.JudgeBuildingsCanLevelUP())
			{
				BtnStateBg.gameObject.SetActive(value: true);
				SetbuildingIcon("YNQ-shengji");
				return;
			}
			if (Game.PowerAreaMgr.JudgeCanExperenceHero())
			{
				BtnStateBg.gameObject.SetActive(value: true);
				SetbuildingIcon("YNQ-lilian");
				return;
			}
			if (Game.PowerAreaMgr.JudgeCanAppointHero())
			{
				BtnStateBg.gameObject.SetActive(value: true);
				SetbuildingIcon("YNQ-renming");
			}
			else
			{
				BtnStateBg.gameObject.SetActive(value: false);
			}
		}
	}

	private void QueueTimeUpdate(net_pb.PBQueueTimeInfo qInfo)
	{
		isQueue = true;
		LittleLoading.Close();
		// Queue types 7, 11 and 12 map to ship types 1, 2 and 3. A matching update clears the
		// pending pickup, and CheckCanMake(false) then hides the button unless curIsLock is 0.
		if (curBuildingId == 31 || curBuildingId == 32 || curBuildingId == 33)
		{
			if (qInfo.type == 7 && curShipType == 1)
			{
				canGetShip = 0;
				CheckCanMake(isActive: false);
			}
			else if (qInfo.type == 11 && curShipType == 2)
			{
				canGetShip = 0;
				CheckCanMake(isActive: false);
			}
			else if (qInfo.type == 12 && curShipType == 3)
			{
				canGetShip = 0;
				CheckCanMake(isActive: false);
			}
		}
	}

	/// <summary>
	/// Runs for ship buildings only. With isActive false, CheckCanMake shows the button only if a
	/// ship is still pending. For example, after a delivery sets isQueue to false, a later finish
	/// event for that queue skips the re-check.
	/// </summary>
	private void OnQueueTimeFinish(QueueTimeType type)
	{
		LittleLoading.Close();
		if (curBuildingId != 31 && curBuildingId != 32 && curBuildingId != 33)
		{
			return;
		}
		if (type == QueueTimeType.QUEUE_BBSHIP && curShipType == 1)
		{
			if (isQueue)
			{
				CheckCanMake(isActive: false);
			}
		}
		else if (type == QueueTimeType.QUEUE_CCSHIP && curShipType == 2)
		{
			if (isQueue)
			{
				CheckCanMake(isActive: false);
			}
		}
		else if (type == QueueTimeType.QUEUE_DDSHIP && curShipType == 3 && isQueue)
		{
			CheckCanMake(isActive: false);
		}
	}

	/// <summary>
	/// Shared handler for joining or leaving an alliance. It refreshes the alliance text and the
	/// energy text, and each does nothing unless this building is of its type.
	/// </summary>
	private void Refresh()
	{
		InitAlliance();
		SetEnergy();
	}

	/// <summary>
	/// The name parameter is the building type code that selects the layout. isLock 0 shows the
	/// grey, level-less style. isEmpty labels an unbuilt plot instead of a building.
	/// </summary>
	public void Init(net_pb.S2CBuildingInfo buildInfo, int name, int lv, int isLock, bool isEmpty = false)
	{
		curBuildInfo = buildInfo;
		curBuildingId = buildInfo.type;
		curGroundID = buildInfo.id;
		isAlliance = false;
		curIsLock = isLock;
		// The status button starts hidden. Within Init, only the ship cases can show it again,
		// through CheckCanMake.
		BtnStateBg.gameObject.SetActive(value: false);
		// For an empty plot, isLock 0 shows only a fixed gold level-line text. Any other value
		// hides both lines.
		if (isEmpty)
		{
			if (isLock == 0)
			{
				LvText.transform.parent.gameObject.SetActive(value: true);
				LvText.text = ExlDataMgr.GetText(4830, 1);
				LvText.color = new Color(1f, 0.84313726f, 0.29803923f);
				NameText.transform.parent.gameObject.SetActive(value: false);
			}
			else
			{
				LvText.transform.parent.gameObject.SetActive(value: false);
				NameText.text = string.Empty;
				NameText.transform.parent.gameObject.SetActive(value: false);
			}
			return;
		}
		NameText.transform.parent.gameObject.SetActive(value: false);
		LvText.transform.parent.gameObject.SetActive(value: true);
		// Codes not listed here, such as 5 or 8, leave the name hidden and the level line shown
		// with whatever text it already held.
		switch (name)
		{
		case 1:
			InitCommon(ExlDataMgr.GetText(4814, 1), lv, isLock);
			break;
		case 2:
			InitCommon(ExlDataMgr.GetText(4815, 1), lv, isLock);
			break;
		case 3:
			InitCommon(ExlDataMgr.GetText(4816, 1), lv, isLock);
			break;
		case 4:
			InitCommon(ExlDataMgr.GetText(4817, 1), lv, isLock);
			break;
		case 6:
			InitCommon(ExlDataMgr.GetText(4818, 1), lv, isLock);
			break;
		case 7:
			InitCommon(ExlDataMgr.GetText(4819, 1), lv, isLock);
			break;
		case 9:
			InitCommon(ExlDataMgr.GetText(4820, 1), lv, isLock);
			break;
		case 10:
			InitCommon(ExlDataMgr.GetText(4821, 1), lv, isLock);
			break;
		case 11:
			InitCommon(ExlDataMgr.GetText(4822, 1), lv, isLock);
			break;
		case 12:
			InitCommon(ExlDataMgr.GetText(4823, 1), lv, isLock);
			break;
		// curShipType must be set before CheckCanMake, which reads canGetShip as left by earlier
		// ship events.
		case 31:
			curShipType = 1;
			InitCommon(ExlDataMgr.GetText(4824, 1), lv, isLock);
			setGetShip();
			SetGetShipStateBtn(31);
			CheckCanMake(isActive: false);
			break;
		case 32:
			curShipType = 2;
			InitCommon(ExlDataMgr.GetText(4825, 1), lv, isLock);
			setGetShip();
			SetGetShipStateBtn(32);
			CheckCanMake(isActive: false);
			break;
		case 33:
			curShipType = 3;
			InitCommon(ExlDataMgr.GetText(4826, 1), lv, isLock);
			setGetShip();
			SetGetShipStateBtn(33);
			CheckCanMake(isActive: false);
			break;
		case 13:
			InitActivityTime(13, ExlDataMgr.GetAyu(ExlDataMgr.GetTranslation("{9611023}")), string.Empty);
			break;
		case 14:
			isAlliance = true;
			InitAlliance();
			break;
		case 15:
			InitGiftTime(15, 0f);
			break;
		case 16:
			InitName(ExlDataMgr.GetText(4831, 1));
			break;
		case 34:
			// For type 34, lock comes from role data rather than the isLock argument: it is 1 only
			// when entry 107 equals 1 and entry 110 is at least 1.
			if (Singleton<Game>.Instance.RoleData[107] == 1 && Singleton<Game>.Instance.RoleData[110] >= 1)
			{
				isLock = 1;
			}
			else
			{
				isLock = 0;
			}
			if (Singleton<Game>.Instance.IfInAuditService())
			{
				InitName(string.Empty);
			}
			else
			{
				InitName(ExlDataMgr.GetAyu(ExlField_Building.GetBuildingName(name)), isLock);
			}
			// Set only once. A position already set survives later Init calls.
			if (RaffleActionPosition == Vector3.zero)
			{
				RaffleActionPosition = new Vector3(9f, 15f, 15f);
			}
			break;
		case 35:
			if (Singleton<Game>.Instance.RoleData[124] == 0L)
			{
				isLock = 0;
			}
			else
			{
				isLock = 1;
			}
			InitName(ExlDataMgr.GetAyu(ExlField_Building.GetBuildingName(name)), isLock);
			SetEnergy();
			break;
		case 17:
			if (Singleton<Game>.Instance.RoleData[126] == 0L)
			{
				isLock = 0;
			}
			else
			{
				isLock = 1;
			}
			InitStoreBox();
			InitName(ExlDataMgr.GetAyu(ExlField_Building.GetBuildingName(name)), isLock);
			break;
		// Power-area types. When role data lacks key 216, no name is written and the name line
		// stays hidden from the step above. Otherwise lock is 0 while the area is closed. When
		// entry 216 is 0, lock depends on base level against config 171. For example, with the
		// config value "10" and base level 12, lock is 1 and the name turns gold. Any non-zero
		// entry also gives 1.
		case 40:
		case 41:
		case 42:
		case 43:
		case 44:
		case 45:
			InitPowerArea();
			if (Singleton<Game>.Instance.RoleData.ContainsKey(216))
			{
				if (!Game.PowerAreaMgr.GetIfOpen())
				{
					isLock = 0;
				}
				else if (Singleton<Game>.Instance.RoleData[216] == 0L)
				{
					// int.Parse throws if the config value is not an integer.
					int unlockLevel = int.Parse(ExlField_GameConfig.GetArg1(171));
					if (Game.CityMgr.BuildLevel(BuildingType.CVBase) >= unlockLevel)
					{
						isLock = 1;
					}
					else
					{
						isLock = 0;
					}
				}
				else
				{
					isLock = 1;
				}
				if (Singleton<Game>.Instance.IfInAuditService())
				{
					InitName(string.Empty);
				}
				else
				{
					InitName(ExlDataMgr.GetAyu(ExlField_Building.GetBuildingName(name)), isLock);
				}
			}
			break;
		}
	}

	/// <summary>
	/// islock 0 gives a grey name and no level line. Any other value gives a gold name and a level
	/// line of the label, a space and lv; for example, lv 5 gives the label followed by " 5". The
	/// name container stays hidden in both branches, so ShowOrHideName can reveal it later.
	/// </summary>
	public void InitCommon(string name, int lv, int islock)
	{
		if (islock == 0)
		{
			NameText.transform.parent.gameObject.SetActive(value: false);
			NameText.text = name;
			NameText.color = new Color(0.68235296f, 0.68235296f, 0.68235296f);
			LvText.transform.parent.gameObject.SetActive(value: false);
			return;
		}
		NameText.transform.parent.gameObject.SetActive(value: false);
		NameText.color = new Color(1f, 0.9372549f, 0.41960785f);
		NameText.text = name;
		LvText.transform.parent.gameObject.SetActive(value: true);
		LvText.text = ExlDataMgr.GetAyu(string.Format("{0}{1}{2}", ExlDataMgr.GetText(2000173), " ", lv));
	}

	/// <summary>
	/// Acts only for type 15. The shown time truncates to whole seconds, but the branch tests the
	/// float. For example, 0.7 displays as 0 yet still counts as no gift, because 0.7 &gt; 0.
	/// </summary>
	public void InitGiftTime(int nametype, float time)
	{
		if (nametype == 15)
		{
			LvText.transform.parent.gameObject.SetActive(value: false);
			NameText.transform.parent.gameObject.SetActive(value: true);
			NameText.text = ((int)time).ToSmartTimeFormatString();
			if (time > 0f)
			{
				InitLiveGiftPosition(ifGetGift: false);
			}
			else
			{
				InitLiveGiftPosition(ifGetGift: true);
			}
		}
	}

	public void InitLiveGiftPosition(bool ifGetGift)
	{
		// Rebuilds only on a change. Because CanGetLiveGift starts false, a first call with false
		// leaves the prefab's own layout in place.
		if (CanGetLiveGift != ifGetGift)
		{
			if (ifGetGift)
			{
				InitHaveLiveGiftPosition();
			}
			else
			{
				InitNoLiveGiftPosition();
			}
		}
	}

	public void InitNoLiveGiftPosition()
	{
		CanGetLiveGift = false;
		NameText.transform.parent.gameObject.SetActive(value: true);
		RewardBoxParent.SetActive(value: false);
		// The exchange-shop entry shows only when the module is open, function switch 23 is on,
		// and the shop controller reports an open type. Otherwise it is hidden.
		if (Game.FunctionMgr.IsOpenModule(FunctionSwitchType.ExchangeShop) && ExlField_FunctionSwitch.IsOpenFunctionbyId(23) && ExchangeShopCro.IfOpenAtlastType())
		{
			ExchangeShopEnter.SetActive(value: true);
		}
		else
		{
			ExchangeShopEnter.SetActive(value: false);
		}
	}

	public void InitHaveLiveGiftPosition()
	{
		CanGetLiveGift = true;
		NameText.transform.parent.gameObject.SetActive(value: false);
		RewardBoxParent.SetActive(value: true);
		ExchangeShopEnter.SetActive(value: false);
		SetRewardBoxTexture("DL-huoyuedu");
	}

	/// <summary>
	/// Opens the shop unless OnClickType reports that a UI object is selected.
	/// </summary>
	public void OnClickGoExchangeShopBtn()
	{
		if (OnClickType() != 2)
		{
			ComponentBase componentBase = WorldUIMain.Instance.OpenMainFuncUIPanelBase("Prefabs/MunitionStore/MunitionsShop");
		}
	}

	/// <summary>
	/// Leaves everything as it is when role data lacks key 126 or that entry is 0.
	/// </summary>
	public void InitStoreBox()
	{
		if (!Singleton<Game>.Instance.RoleData.ContainsKey(126))
		{
			return;
		}
		if (Singleton<Game>.Instance.RoleData[126] == 0L)
		{
			return;
		}
		int level = 0;
		if (Game.CityMgr.GetBuildingInfoById(1) != null)
		{
			level = Game.CityMgr.GetBuildingInfoById(1).level;
		}
		// Base level comes from building id 1, or 0 if that is missing. Below config 121 the box
		// hides. Otherwise a gold gift takes priority over a promotion, which needs GetCost to
		// return 0 and to set its out flag. The gift path changes the state icon through
		// SetbuildingIcon rather than the box sprites.
		if (level < int.Parse(ExlField_GameConfig.GetArg2(121)))
		{
			RewardBoxParent.SetActive(value: false);
		}
		else if (Game.StoreMgr.ifHaveBlackMarketGoldGift())
		{
			RewardBoxParent.SetActive(value: true);
			SetbuildingIcon("TY-tubiankuang_daisanjiaohuang");
		}
		else if (Game.StoreMgr.GetCost(out bool canShowPromotion) == 0 && canShowPromotion)
		{
			RewardBoxParent.SetActive(value: true);
			SetRewardBoxTexture("CZ-cuxiao");
		}
		else
		{
			RewardBoxParent.SetActive(value: false);
		}
	}

	public void InitPowerArea()
	{
		LvText.transform.parent.gameObject.SetActive(value: false);
	}

	/// <summary>
	/// Rewrites text only, and hides both lines. Priority: switch 45 open on this server, then the
	/// no-alliance text, then "(tag)name" from the current alliance.
	/// </summary>
	public void InitAlliance()
	{
		if (isAlliance)
		{
			LvText.transform.parent.gameObject.SetActive(value: false);
			NameText.transform.parent.gameObject.SetActive(value: false);
			if (ExlField_FunctionSwitch.IsOpenFunctionbyId(45) && ExlField_FunctionSwitch.IsIsCurrentServerbyId(45))
			{
				NameText.text = ExlDataMgr.GetText(2002069, 1);
			}
			else if (!Game.AlliancesMgr.AllianceState)
			{
				NameText.text = ExlDataMgr.GetText(4829, 1);
			}
			else
			{
				NameText.text = ExlDataMgr.GetAyu("(" + Game.AlliancesMgr.AllianceInfo.tag + ")" + Game.AlliancesMgr.AllianceInfo.name);
			}
		}
	}

	/// <summary>
	/// Acts only for type 13. Each line shows only if its text is non-empty; Init passes an empty
	/// time, so its level line stays hidden.
	/// </summary>
	public void InitActivityTime(int nametype, string activityName, string time)
	{
		if (nametype == 13)
		{
			NameText.text = activityName;
			NameText.transform.parent.gameObject.SetActive(NameText.text != string.Empty);
			NameText.color = new Color(0.34117648f, 0.9490196f, 0.6784314f);
			LvText.text = time;
			LvText.transform.parent.gameObject.SetActive(LvText.text != string.Empty);
			LvText.color = Color.white;
		}
	}

	private void setGetShip()
	{
	}

	private void SetGetShipStateBtn(int shiptype)
	{
		if (IsSetShipIcon)
		{
			return;
		}
		if (!IsSetShipIcon)
		{
			IsSetShipIcon = true;
		}
		// Uses the same sprites as the ship cases in InitBuildingState, but this method runs only
		// once per component.
		if (shiptype == 31)
		{
			SetbuildingBg("TY-tubiankuang_daisanjiaohuang");
			SetbuildingIcon("DL-zhanliejian_01");
		}
		else if (shiptype == 32)
		{
			SetbuildingBg("TY-tubiankuang_daisanjiaohuang");
			SetbuildingIcon("DL-xunyangjan_01");
		}
		else if (shiptype == 33)
		{
			SetbuildingBg("TY-tubiankuang_daisanjiaohuang");
			SetbuildingIcon("DL-quzhujian_01");
		}
	}

	/// <summary>
	/// Does nothing while curIsLock is 0. The outcomes by isActive and pending state: true with a
	/// ship pending leaves the button as it is; true with none hides it; false with one pending
	/// shows it; false with none hides it.
	/// </summary>
	private void CheckCanMake(bool isActive)
	{
		if (curIsLock == 0)
		{
			return;
		}
		if (isActive)
		{
			if (canGetShip != 1)
			{
				BtnStateBg.gameObject.SetActive(value: false);
			}
		}
		else if (canGetShip == 1)
		{
			BtnStateBg.gameObject.SetActive(value: true);
		}
		else
		{
			BtnStateBg.gameObject.SetActive(value: false);
		}
	}

	private void DeliverShipState(net_pb.S2CTroopInfo info)
	{
		isQueue = false;
		LittleLoading.Close();
		// The ship type comes from the ship id through the ship table, so only the building of
		// that type reacts. With a ship pending, CheckCanMake(true) leaves visibility unchanged,
		// and a later call with isActive false is what shows the button.
		if (ExlField_Ship.GetShipTypeInt(info.id) == curShipType)
		{
			canGetShip = 1;
			CheckCanMake(isActive: true);
		}
	}

	private void PlayMakedWarShipFunction(net_pb.S2CTroopInfo bInfo)
	{
		LittleLoading.Close();
		// A ship of this type joining the barracks clears the pending pickup, and
		// CheckCanMake(true) then hides the button.
		if (ExlField_Ship.GetShipTypeInt(bInfo.id) == curShipType)
		{
			canGetShip = 0;
			CheckCanMake(isActive: true);
		}
	}

	/// <summary>
	/// Shows the name line and hides the level line. islock 0 gives grey text; the default 1 or any
	/// other value gives gold.
	/// </summary>
	public void InitName(string name, int islock = 1)
	{
		NameText.transform.parent.gameObject.SetActive(value: true);
		NameText.text = name;
		LvText.transform.parent.gameObject.SetActive(value: false);
		if (islock == 0)
		{
			NameText.color = new Color(0.68235296f, 0.68235296f, 0.68235296f);
		}
		else
		{
			NameText.color = new Color(1f, 0.9372549f, 0.41960785f);
		}
	}

	private void SetEnergy()
	{
		// Only type 35 shows energy. The level line stays hidden unless role entry 124 exists and
		// is non-zero and total energy is above 0. In that case it shows the label and then
		// current/total energy, for example "3/10".
		if (curBuildInfo != null && curBuildInfo.type == 35)
		{
			LvText.transform.parent.gameObject.SetActive(value: false);
			int energy = Game.ArmTowerMgr.GetEnergy();
			int allEnergy = Game.ArmTowerMgr.GetAllEnergy();
			if (Singleton<Game>.Instance.RoleData.ContainsKey(124) && Singleton<Game>.Instance.RoleData[124] != 0 && allEnergy > 0)
			{
				LvText.transform.parent.gameObject.SetActive(value: true);
				LvText.text = ExlDataMgr.GetAyu(string.Format("{0}{1}{2}{3}{4}", ExlDataMgr.GetText(2000269), " ", energy, "/", allEnergy));
			}
		}
	}

	private void RefreshBlackItems()
	{
		// Black-market events matter only to the store building, type 17.
		if (curBuildingId == 17)
		{
			InitStoreBox();
		}
	}

	public void InitUpgrede(bool isActive)
	{
		if (UpgradeState != null)
		{
			UpgradeState.gameObject.SetActive(isActive);
		}
	}

	/// <summary>
	/// ifshow must be stored before any icon call here, because SetbuildingIcon reads it.
	/// </summary>
	public void InitBuildingState(bool isActive, int buildingId, int groundID)
	{
		ifshow = isActive;
		BuildingId = buildingId;
		if (buildingId == 3)
		{
			if (RewardBoxParent != null)
			{
				// The box sprite changes only when base level is strictly above config 121, while
				// InitStoreBox and ClickRewardBox accept a level equal to it. Box visibility
				// follows isActive either way. Without a RewardBoxParent, type 3 falls through to
				// the switch, which has no case for it.
				if (Game.CityMgr.MainCityInfo != null && Game.CityMgr.BuildLevel(BuildingType.CVBase) > int.Parse(ExlField_GameConfig.GetArg2(121)) && isActive)
				{
					SetRewardBoxTexture("DL-huoyuedu");
				}
				RewardBoxParent.SetActive(isActive);
				if (BtnStateBg != null)
				{
					BtnStateBg.gameObject.SetActive(value: false);
				}
				return;
			}
		}
		// Listed codes and codes not listed leave the button as it is.
		switch (buildingId)
		{
		case 1:
		case 18:
		case 19:
		case 20:
		case 21:
		case 23:
		case 24:
		case 25:
		case 26:
		case 27:
		case 28:
		case 29:
		case 30:
		case 34:
			break;
		case 6:
			SetbuildingBg("TY-tubiankuang_daisanjiao");
			SetbuildingIcon("DL-yanjiu_01");
			break;
		case 2:
			SetbuildingBg("TY-tubiankuang_daisanjiaohuang");
			// With no defence manager, the repair icon is shown.
			if (Game.DefenceMgr != null)
			{
				if (Game.DefenceMgr.IsBurning)
				{
					SetbuildingIcon("DL-ranshao");
				}
				else
				{
					SetbuildingIcon("DL-weixiu_01");
				}
			}
			else
			{
				SetbuildingIcon("DL-weixiu_01");
			}
			break;
		case 9:
			SetAircraftFactoryBtn(isActive);
			break;
		// Ship cases: SetbuildingIcon first sets visibility to isActive, then CheckCanMake adjusts
		// it. For example, with isActive false and a ship pending, the icon call hides the button
		// and CheckCanMake(false) shows it again.
		case 31:
			SetbuildingBg("TY-tubiankuang_daisanjiaohuang");
			SetbuildingIcon("DL-zhanliejian_01");
			CheckCanMake(isActive);
			break;
		case 32:
			SetbuildingBg("TY-tubiankuang_daisanjiaohuang");
			SetbuildingIcon("DL-xunyangjan_01");
			CheckCanMake(isActive);
			break;
		case 33:
			SetbuildingBg("TY-tubiankuang_daisanjiaohuang");
			SetbuildingIcon("DL-quzhujian_01");
			CheckCanMake(isActive);
			break;
		case 10:
			SetbuildingBg("TY-tubiankuang_daisanjiaohuang");
			SetbuildingIcon("ZY-uranium");
			break;
		case 11:
			SetbuildingBg("TY-tubiankuang_daisanjiaohuang");
			SetbuildingIcon("ZY-oil");
			break;
		case 12:
			SetbuildingBg("TY-tubiankuang_daisanjiaohuang");
			SetbuildingIcon("ZY-electric");
			break;
		case 40:
			if (Singleton<Game>.Instance.IfInAuditService())
			{
				break;
			}
			if (!Game.PowerAreaMgr.GetIfOpen())
			{
				BtnStateBg.gameObject.SetActive(value: false);
				break;
			}
			if (Game.PowerAreaMgr.JudgeCanFindNew())
			{
				BtnStateBg.gameObject.SetActive(value: true);
				SetbuildingIcon("YNQ-faxianxinren");
				break;
			}
			if (Game.PowerAreaMgr.JudgeBuildingsCanLevelUP())
			{
				BtnStateBg.gameObject.SetActive(value: true);
				SetbuildingIcon("YNQ-shengji");
				break;
			}
			if (Game.PowerAreaMgr.JudgeCanExperenceHero())
			{
				BtnStateBg.gameObject.SetActive(value: true);
				SetbuildingIcon("YNQ-lilian");
				break;
			}
			if (Game.PowerAreaMgr.JudgeCanAppointHero())
			{
				BtnStateBg.gameObject.SetActive(value: true);
				SetbuildingIcon("YNQ-renming");
				break;
			}
			BtnStateBg.gameObject.SetActive(value: false);
			break;
		case 36:
		case 46:
			SetbuildingIcon("DL-bangzhu");
			LvText.transform.parent.gameObject.SetActive(value: false);
			break;
		}
	}

	public void InitResState(bool isActive)
	{
		canGetRes = isActive;
		if (BtnStateBg != null)
		{
			BtnStateBg.gameObject.SetActive(isActive);
		}
	}

	public void SetBox(bool IfShow)
	{
	}

	/// <summary>
	/// The checks run in priority order: ready plane (opt non-zero), quality upgrade at factory
	/// level 6 or more, make, then upgrade. When isHaveAirToGet is false, only the state resets and
	/// the button's visibility is left alone.
	/// </summary>
	private void SetAircraftFactoryBtn(bool isHaveAirToGet)
	{
		if (Game.CityMgr.IfUnlock(BuildingType.AircraftFactory))
		{
			if (!isHaveAirToGet)
			{
				AirBtnState = 0;
			}
			else if (isHaveAirToGet)
			{
				if (Singleton<Game>.Instance.ClientRoleInfo.planeInfo.opt != 0)
				{
					SetbuildingBg("TY-tubiankuang_daisanjiaolv");
					SetbuildingIcon("DL-zhencha_01");
					if (BtnStateBg != null)
					{
						BtnStateBg.gameObject.SetActive(value: true);
					}
					AirBtnState = 1;
				}
				else if (Game.AirPlaneMgr.IfCanQualityAir(true) && Game.CityMgr.BuildLevel(BuildingType.AircraftFactory) >= 6)
				{
					SetbuildingBg("TY-tubiankuang_daisanjiao");
					SetbuildingIcon("DL-shengpinzhi_01");
					if (BtnStateBg != null)
					{
						BtnStateBg.gameObject.SetActive(value: true);
					}
					AirBtnState = 4;
				}
				else if (Game.AirPlaneMgr.IfCanMakeAir())
				{
					SetbuildingBg("TY-tubiankuang_daisanjiaohuang");
					SetbuildingIcon("DL-zhizao_01");
					if (BtnStateBg != null)
					{
						BtnStateBg.gameObject.SetActive(value: true);
					}
					AirBtnState = 2;
				}
				else if (Game.AirPlaneMgr.IfCanUpAir())
				{
					SetbuildingBg("TY-tubiankuang_daisanjiao");
					SetbuildingIcon("DL-shengji_01");
					if (BtnStateBg != null)
					{
						BtnStateBg.gameObject.SetActive(value: true);
					}
					AirBtnState = 3;
				}
				else
				{
					if (BtnStateBg != null)
					{
						BtnStateBg.gameObject.SetActive(value: false);
					}
					AirBtnState = 0;
				}
			}
		}
		else
		{
			if (BtnStateBg != null)
			{
				BtnStateBg.gameObject.SetActive(value: false);
			}
			AirBtnState = 0;
		}
	}

	/// <summary>
	/// Ignored when OnClickType reports a selected UI object. The action depends on curBuildingId.
	/// </summary>
	public void ClickRewardBox()
	{
		if (OnClickType() == 2)
		{
			return;
		}
		if (curBuildingId == 3)
		{
			// Each unlocked type-3 entry opens the panel when the player is in an alliance, or
			// shows the join tips when not. The loop stops if the panel fails to open.
			foreach (net_pb.S2CBuildingInfo item in Game.CityMgr.MainCityInfo.building_info)
			{
				if (item.type != 3 || item.unlock == 0)
				{
					continue;
				}
				if (Game.AlliancesMgr.AllianceState)
				{
					ComponentBase dockArtiPanel = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/DockArti/DockArtiUI");
					if (dockArtiPanel == null)
					{
						break;
					}
					((DockArtiUI)dockArtiPanel).Init(item);
				}
				else
				{
					AllianceMgr.OpenAllianceJoinTipsUI(false);
				}
			}
			return;
		}
		if (curBuildingId == 15)
		{
			if (LiveGiftRewardUI == null)
			{
				// Searches the parent object's children, so sibling labels share whichever
				// RewardUI is found first.
				LiveGiftRewardUI = gameObject.transform.parent.gameObject.GetComponentInChildren<RewardUI>();
			}
			if (LiveGiftRewardUI != null)
			{
				LiveGiftRewardUI.GetReward();
			}
			return;
		}
		if (curBuildingId == 34)
		{
			BackPanel.Close();
			// Entry 107 at 0 means the lottery must be unlocked first. The unlock request is sent
			// when base level reaches config 64; otherwise a message carrying that level is shown.
			if (Singleton<Game>.Instance.RoleData[107] == 0L)
			{
				int lotteryLevel = int.Parse(ExlField_GameConfig.GetArg2(64));
				if (Game.CityMgr.BuildLevel(BuildingType.CVBase) >= lotteryLevel)
				{
					GameSendMsg.C2SUnlockLottery();
				}
				else
				{
					Singleton<MessageTotalMgr>.Instance.PushMessage(-20012, false, curBuildingId, 1, lotteryLevel);
				}
			}
			else
			{
				ComponentBase lotteryPanel = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Lottery/LotteryUI");
				if (lotteryPanel != null)
				{
					LotteryUI lotteryUI = (LotteryUI)lotteryPanel;
					lotteryUI.InitLottery();
				}
			}
			return;
		}
		if (curBuildingId == 17)
		{
			int level = 0;
			if (Game.CityMgr.GetBuildingInfoById(1) != null)
			{
				level = Game.CityMgr.GetBuildingInfoById(1).level;
			}
			// Same level gate as InitStoreBox. Below it, the click does nothing.
			if (level < int.Parse(ExlField_GameConfig.GetArg2(121)))
			{
				return;
			}
			ComponentBase storePanel = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Store/StoreUI");
			StoreUI storeUI = (StoreUI)storePanel;
			storeUI.Init();
		}
		else if (curBuildingId == 1)
		{
			// Below config 180 nothing opens. Otherwise the base panel opens on its research tab
			// when CanReveice passes, and on the skin tab when it does not.
			int cvBaseLevel = Game.CityMgr.BuildLevel(BuildingType.CVBase);
			if (cvBaseLevel >= int.Parse(ExlField_GameConfig.GetArg1(180)))
			{
				ComponentBase basePanel = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Base/BaseUI");
				CVBaseUI cVBaseUI = (CVBaseUI)basePanel;
				cVBaseUI.InitStrongholdUI(curBuildInfo);
				if (Game.CVMgr.CanReveice())
				{
					cVBaseUI.OnClickResearchBtn();
				}
				else
				{
					cVBaseUI.OnClickSkinBtn();
				}
			}
		}
	}

	/// <summary>
	/// Returns 2 when the pointer ray hits the UI and the event system has a selected object, else
	/// 1. Callers treat 2 as a click the UI already took.
	/// </summary>
	public static int OnClickType()
	{
		int result = 1;
		Vector3 mousePosition = Input.mousePosition;
		if (UICamera.Raycast(mousePosition))
		{
			result = 1;
			if ((bool)EventSystem.current.currentSelectedGameObject)
			{
				result = 2;
			}
		}
		return result;
	}

	public void OnClickStateBtn()
	{
		// The task id resets even when the click is rejected below.
		if (SectionTaskBtn.Instance != null)
		{
			SectionTaskBtn.Instance.CurrTaskID = 0;
		}
		// Also rejected when the background manager's building check returns true.
		if (OnClickType() == 2 || CityMainBackgroupMgr.Instance.JudgeIfContainBudingID())
		{
			return;
		}
		if (curBuildingId == 2)
		{
			// Each locked dock entry pushes its own message and the loop continues. The Init call
			// sits between the start and open calls of the chosen mode.
			foreach (net_pb.S2CBuildingInfo item in Game.CityMgr.MainCityInfo.building_info)
			{
				if (item.type != 2)
				{
					continue;
				}
				if (item.unlock == 0)
				{
					Singleton<MessageTotalMgr>.Instance.PushMessage(-120012, false);
					continue;
				}
				ComponentBase dockPanel = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Dock/DockUI");
				if (dockPanel == null)
				{
					break;
				}
				DockUI dockUI = (DockUI)dockPanel;
				if (Game.DefenceMgr.IsBurning)
				{
					dockUI.StartOpenAlertAgainst();
					dockUI.Init(item);
					dockUI.OpenAlertAgainst();
				}
				else
				{
					dockUI.StartOpenRepair();
					dockUI.Init(item);
					dockUI.OpenRepair();
				}
			}
			return;
		}
		if (curBuildingId == 6)
		{
			foreach (net_pb.S2CBuildingInfo buildingInfo in Game.CityMgr.MainCityInfo.building_info)
			{
				if (buildingInfo.type != 6)
				{
					continue;
				}
				if (buildingInfo.unlock == 0)
				{
					Singleton<MessageTotalMgr>.Instance.PushMessage(-120013, false);
					continue;
				}
				ComponentBase academyPanel = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/LabImproved/LabImprovedUI");
				if (academyPanel == null)
				{
					break;
				}
				StrengthenAcademyUI strengthenAcademyUI = (StrengthenAcademyUI)academyPanel;
				strengthenAcademyUI.Init(buildingInfo);
			}
			return;
		}
		if (curBuildingId == 9)
		{
			// State 1 sends the plane request without opening the panel. Either path then opens
			// the weak guide for building 9.
			if (AirBtnState == 1)
			{
				GameSendMsg.C2SGetPlane();
			}
			else
			{
				foreach (net_pb.S2CBuildingInfo buildingInfo in Game.CityMgr.MainCityInfo.building_info)
				{
					if (buildingInfo.type != 9)
					{
						continue;
					}
					if (buildingInfo.unlock == 0)
					{
						Singleton<MessageTotalMgr>.Instance.PushMessage(-127005, false);
						continue;
					}
					ComponentBase factoryPanel = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Factory/FactoryUI");
					if (factoryPanel == null)
					{
						break;
					}
					((AirPlaneUI)factoryPanel).Init(buildingInfo);
					if (AirBtnState == 2)
					{
						factoryPanel.GetComponent<AirPlaneUI>().OpenChipPanel();
					}
				}
			}
			WorldUIMain.WeakGuideBuildingID = 9;
			WorldUIMain.Instance.OpenWeakGuide();
		}
		else if (curBuildingId == 31)
		{
			// Locked ship buildings show the message with level argument 3; unlocked ones start
			// the pickup tween.
			foreach (net_pb.S2CBuildingInfo buildingInfo in Game.CityMgr.MainCityInfo.building_info)
			{
				if (buildingInfo.type == 31)
				{
					if (buildingInfo.unlock == 0)
					{
						Singleton<MessageTotalMgr>.Instance.PushMessage(-20012, false, curBuildingId, 1, 3);
					}
					else
					{
						setShipBtn();
					}
				}
			}
		}
		else if (curBuildingId == 32)
		{
			foreach (net_pb.S2CBuildingInfo buildingInfo in Game.CityMgr.MainCityInfo.building_info)
			{
				if (buildingInfo.type == 32)
				{
					if (buildingInfo.unlock == 0)
					{
						Singleton<MessageTotalMgr>.Instance.PushMessage(-20012, false, curBuildingId, 1, 3);
					}
					else
					{
						setShipBtn();
					}
				}
			}
		}
		else if (curBuildingId == 33)
		{
			foreach (net_pb.S2CBuildingInfo buildingInfo in Game.CityMgr.MainCityInfo.building_info)
			{
				if (buildingInfo.type == 33)
				{
					if (buildingInfo.unlock == 0)
					{
						Singleton<MessageTotalMgr>.Instance.PushMessage(-20012, false, curBuildingId, 1, 3);
					}
					else
					{
						setShipBtn();
					}
				}
			}
		}
		else if (curBuildingId == 10 || curBuildingId == 11 || curBuildingId == 12)
		{
			// One tap collects from every building of this type whose label currently allows it,
			// not only this one.
			CollectRes(curBuildingId);
		}
		else if (curBuildingId == 40)
		{
			// Silent while in audit service, and also when key 216 is missing or zero. A closed
			// area shows a message instead.
			if (Singleton<Game>.Instance.IfInAuditService())
			{
				return;
			}
			if (!Game.PowerAreaMgr.GetIfOpen())
			{
				Singleton<MessageTotalMgr>.Instance.PushMessage(-13115, false);
				return;
			}
			int roleKey = 216;
			if (Singleton<Game>.Instance.RoleData.ContainsKey(roleKey) && Singleton<Game>.Instance.RoleData[roleKey] != 0L)
			{
				CityMainManager.Instance.ChangeInnerCity(true);
				WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/PowerArea/PowerAreaUI");
			}
		}
		else if (curBuildingId == 36)
		{
			// The help message counter is cleared after the help screen is shown.
			BackPanel.Close();
			Singleton<PluginMgr>.Instance.showFAQs();
			Singleton<Game>.Instance.HelpShiftMsgCount = 0;
		}
		else if (curBuildingId == 46)
		{
			BackPanel.Close();
			ComponentBase powerAreaInfoWindow = WorldUIMain.Instance.OpenWindowsBase("Prefabs/PowerArea/PowerAreaInfoUI");
			if (powerAreaInfoWindow != null)
			{
				PowerAreaInfoUI powerAreaInfoUI = (PowerAreaInfoUI)powerAreaInfoWindow;
				powerAreaInfoUI.InitPowerAreaInfoUI(false);
			}
		}
	}

	/// <summary>
	/// Every building of the given type is visited, including this one. Each label's own canGetRes
	/// decides whether it collects.
	/// </summary>
	private void CollectRes(int buildingType)
	{
		CityBuildingText cityBuildingText = null;
		foreach (CityBuildingMgr value in CityMainManager.Instance.BuildingDic.Values)
		{
			if (value.BuildingInfo.type != buildingType)
			{
				continue;
			}
			cityBuildingText = value.gameObject.GetComponentInChildren<CityBuildingText>();
			if (cityBuildingText != null)
			{
				cityBuildingText.CollectRes();
			}
		}
	}

	public void CollectRes()
	{
		if (canGetRes)
		{
			// The effect starts at this label's position and carries type and ground id; the
			// request itself goes out when the tween ends.
			GetResourceNumEffect.Instance.InitClickPos(base.gameObject.transform.position, 2, curBuildingId, curGroundID);
			setResBtn();
		}
	}

	private void PlayGetResSound()
	{
		// The sound name comes from the building table row, and nothing plays if the row or clip
		// is missing.
		ExlRow rowById = ExlDataMgr.Building.GetRowById(curBuildingId);
		if (rowById != null)
		{
			string musicName = rowById.GetRowField(ExlField_Building.music) as string;
			AudioClip audioClip = GameAssetCache.LoadAudioClip(musicName, ExlField_FunctionSound.GetSoundLanguage(musicName));
			if (audioClip != null)
			{
				BackSoundMgr.Instance.SoundRes.PlayOneShot(audioClip);
			}
		}
	}

	public void setResBtn()
	{
		if (!canClick)
		{
			return;
		}
		canClick = false;
		isClickGet = true;
		// The scale runs from 1 to 1.2 over 0.5 s, replacing the 0.4 s given to Begin. setResBtn2
		// runs at the end.
		TweenScale tweenScale = TweenScale.Begin(BtnStateBg.gameObject, 0.4f, Vector3.one);
		if (tweenScale != null)
		{
			tweenScale.enabled = true;
			tweenScale.from = new Vector3(1f, 1f, 1f);
			tweenScale.to = new Vector3(1.2f, 1.2f, 1.2f);
			tweenScale.duration = 0.5f;
			tweenScale.SetOnFinished(setResBtn2);
			tweenScale.ResetToBeginning();
			tweenScale.PlayForward();
		}
	}

	/// <summary>
	/// Sends the collect request with the ground id and resets the timer on the parent
	/// CityBuildingMgr, which must exist. It then restores the scale and hides the button.
	/// </summary>
	private void setResBtn2()
	{
		canClick = true;
		GameSendMsg.C2S_DELIVER_RESOURCE(curGroundID);
		base.transform.parent.GetComponent<CityBuildingMgr>().reSetInfoTime();
		isClickGet = false;
		BtnStateBg.transform.localScale = Vector3.one;
		BtnStateBg.gameObject.SetActive(value: false);
	}

	private void setShipBtn()
	{
		// Same tween pattern as setResBtn, guarded by its own flag. Unlike the resource path, the
		// sound plays at once rather than when the tween ends.
		GameDebug.Log("setShipBtn  click====" + canClickShip + ", build type===" + curBuildingId);
		if (!canClickShip)
		{
			return;
		}
		GameDebug.Log("====setShipBtn  click====");
		if (PowerBtnUI.Instance != null)
		{
			PowerBtnUI.Instance.PlayAddEffect();
		}
		canClickShip = false;
		TweenScale tweenScale = TweenScale.Begin(BtnStateBg.gameObject, 0.4f, Vector3.one);
		if (tweenScale != null)
		{
			tweenScale.enabled = true;
			tweenScale.from = new Vector3(1f, 1f, 1f);
			tweenScale.to = new Vector3(1.2f, 1.2f, 1.2f);
			tweenScale.duration = 0.5f;
			tweenScale.SetOnFinished(setShipBt2);
			tweenScale.ResetToBeginning();
			tweenScale.PlayForward();
		}
		AudioClip audioClip = GameAssetCache.LoadAudioClip(32);
		if (audioClip != null)
		{
			BackSoundMgr.Instance.SoundRes.PlayOneShot(audioClip);
		}
	}

	private void setShipBt2()
	{
		// Plays the barracks animation for this ship type, then restores the button's scale and
		// hides it.
		canClickShip = true;
		Game.BarrackMgr.PlayShipAnim(curShipType);
		BtnStateBg.transform.localScale = Vector3.one;
		BtnStateBg.gameObject.SetActive(value: false);
		GameDebug.Log("====setShipBtn  SetOnFinished curShipType==== " + curShipType);
	}

	public void GoldBuyCvInterface()
	{
		// Checks the name text object itself but hides its parent container.
		if (NameText.gameObject.activeSelf)
		{
			NameText.transform.parent.gameObject.SetActive(value: false);
		}
		if (LvText.transform.parent.gameObject.activeSelf)
		{
			LvText.transform.parent.gameObject.SetActive(value: false);
		}
		SetbuildingIcon("HM-fufeihangmu");
		SetbuildingBg("TY-tubiankuang_daisanjiaohuang");
		SetHotIcon();
	}

	public void SetHotIcon(bool visible = true)
	{
		Object original = GameAssetCache.LoadPrefab("Cartoon/BuildingState/BuildingState", false, true, true, null) as GameObject;
		// The default shows the button; false hides it.
		BtnStateBg.gameObject.SetActive(visible);
	}

	public void SetNewBuyIcon(bool isNewBuy)
	{
		if (isNewBuy)
		{
			SetbuildingIcon("TY-hot-03");
		}
		else
		{
			SetbuildingIcon("TY-hot-02");
		}
	}

	public void ShowOrHideName(bool visable)
	{
		// Acts only on a change, and never shows a name line whose text is empty.
		if (NameText.transform.parent.gameObject.activeSelf != visable && NameText.text != string.Empty)
		{
			NameText.transform.parent.gameObject.SetActive(visable);
		}
	}

	public void OnClickBurningStateBtn()
	{
	}

	public void SetObjMakingActive(bool show)
	{
	}
}
