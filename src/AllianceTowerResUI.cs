/*
 * Drives an alliance tower resource storage panel: the player's own storage with its countdown and
 * resource amounts, plus a pooled, sorted list of allies' storages to help. Every enable
 * subscribes to game events and rebuilds state from the alliance and march managers in
 * InitAllResOpt. The event handlers then move canClickResOptState between 1, 2 and 3 and toggle
 * bolTimeUpdate, which gates the countdown in Update. The list, help counter and help-all button
 * are recomputed from Game.AlliancesMgr.AllianceResOptInfoList whenever a store or help event
 * arrives.
 */
using net_pb;
using System.Collections.Generic;
using UnityEngine;

public class AllianceTowerResUI : ComponentBase
{
	private UILabel ResOptCountLabel;

	public GameObject ResOptTable;

	public GameObject MyNormalObj;

	public GameObject MyResOptObj;

	public GameObject BgResOptTextureObj;

	public UILabel ResOptElectricLab;

	public UILabel ResOptOilLab;

	public UILabel ResOptUraniumLab;

	public UILabel MyHelpCountLab;

	public UILabel MyHelpRateLab;

	public UILabel ResReturnTimeLab;

	public UISlider ResReturnTimeSlider;

	public UIButton HelpAllBtn;

	private GameObject resOptListPrefab;

	/// <summary>
	/// Seconds left on the player's own storage, set in SetSelfResCount and counted down in Update.
	/// </summary>
	private float returnTime;

	/// <summary>
	/// Gates the countdown in Update and is cleared whenever the storage ends, is removed or its
	/// march returns.
	/// </summary>
	private bool bolTimeUpdate;

	/// <summary>
	/// Takes the values 1, 2 or 3; only 1 lets OnClickResSaveOptBtn open the storage window, any
	/// other value shows a message instead.
	/// </summary>
	private int canClickResOptState;

	private PBMarchInfo marchInfo = new PBMarchInfo();

	private PBMarchInfo resOptToMarchInfo = new PBMarchInfo();

	private PBMarchInfo resOptReturnMarchInfo = new PBMarchInfo();

	private bool isReturning;

	/// <summary>
	/// Pool of row components under ResOptTable, reused by GetFreeResOptList rather than destroyed.
	/// </summary>
	private List<AllianceTowerResOptList> totalList = new List<AllianceTowerResOptList>();

	/// <summary>
	/// Snapshot of Game.AlliancesMgr.SelfTowerResOptInfo, taken in InitAllResOpt and
	/// RefreshResOptInfo, feeding the countdown and resource labels.
	/// </summary>
	private PBTowerStore myResOptInfo;

	/// <summary>
	/// Per-help fraction from config, e.g. a config value of 500 gives 0.05.
	/// </summary>
	private float helpCountRate;

	/// <summary>
	/// Each subscription here is removed in OnDisable, and InitAllResOpt rebuilds every state field
	/// from the managers on each reopen.
	/// </summary>
	private void OnEnable()
	{
		Singleton<Game>.Instance.S2CPlayerMarchChangeEvt += Instance_S2CPlayerMarchChangeEvt;
		Singleton<Game>.Instance.AllianceTowerResHelpEvent += RefreshMyHelpCountNum;
		Singleton<Game>.Instance.AllianceTowerResOptRemoveEvent += RefreshMyResOptInfoRemove;
		Singleton<Game>.Instance.AllianceTowerResOptUpdateEvent += initResOptListEvent;
		Singleton<Game>.Instance.AllianceTowerResOptEvent += RefreshResOptInfo;
		InitAllResOpt();
	}

	private void OnDisable()
	{
		Singleton<Game>.Instance.S2CPlayerMarchChangeEvt -= Instance_S2CPlayerMarchChangeEvt;
		Singleton<Game>.Instance.AllianceTowerResHelpEvent -= RefreshMyHelpCountNum;
		Singleton<Game>.Instance.AllianceTowerResOptRemoveEvent -= RefreshMyResOptInfoRemove;
		Singleton<Game>.Instance.AllianceTowerResOptUpdateEvent -= initResOptListEvent;
		Singleton<Game>.Instance.AllianceTowerResOptEvent -= RefreshResOptInfo;
	}

	private void Awake()
	{
		// Awake runs before the first OnEnable, so the prefab is loaded before InitAllResOpt can
		// create rows.
		resOptListPrefab = GameAssetCache.LoadPrefab("Prefabs/Alliance/AllianceTowerResOptList") as GameObject;
	}

	private void Start()
	{
	}

	private void Update()
	{
		if (bolTimeUpdate)
		{
			// RealTime.deltaTime advances the countdown independently of the game's time scale.
			returnTime -= RealTime.deltaTime;
			if (returnTime <= 0f)
			{
				bolTimeUpdate = false;
				returnTime = 0f;
			}
			ResReturnTimeLab.text = DateTimeExtend.ToHourMinuteSecondString((int)returnTime);
			// Progress is elapsed over total duration: with beginTime 1000, endTime 1600 and 150
			// seconds left, the value is 1 - 150/600 = 0.75.
			ResReturnTimeSlider.value = 1f - returnTime * 1f / (myResOptInfo.endTime - myResOptInfo.beginTime) * 1f;
		}
	}

	private void Instance_S2CPlayerMarchChangeEvt(PBMarchInfo info)
	{
		// Type 23 matches the march loaded into resOptToMarchInfo; state 100 frees the button
		// unless a return is still under way.
		if (info.marchType == 23)
		{
			if (info.state == 100 && !isReturning)
			{
				canClickResOptState = 1;
			}
			else
			{
				canClickResOptState = 2;
			}
		}
		else if (info.marchType == 24)
		{
			// Type 24 matches resOptReturnMarchInfo; state 100 resets to idle, state 6 marks the
			// return as running, and other states leave everything unchanged.
			if (info.state == 100)
			{
				resOptReturnMarchInfo = info;
				canClickResOptState = 1;
				bolTimeUpdate = false;
				isReturning = false;
			}
			if (info.state == 6)
			{
				isReturning = true;
				canClickResOptState = 3;
				bolTimeUpdate = false;
			}
		}
	}

	private void RefreshResOptInfo(PBTowerStore info)
	{
		// Events for other marches are ignored, so only the player's own storage toggles the
		// panels.
		if (info.marchId != Game.AlliancesMgr.SelfTowerResOptInfo.marchId)
		{
			return;
		}
		if (info.state == 0)
		{
			MyNormalObj.SetActive(false);
			MyResOptObj.SetActive(true);
			myResOptInfo = Game.AlliancesMgr.SelfTowerResOptInfo;
			// Refreshes returnTime before the countdown is re-enabled, so Update never starts from
			// a stale value.
			SetSelfResCount();
			canClickResOptState = 2;
			bolTimeUpdate = true;
			return;
		}
		MyNormalObj.SetActive(true);
		MyResOptObj.SetActive(false);
		canClickResOptState = 3;
		bolTimeUpdate = false;
	}

	private void RefreshMyResOptInfoRemove(int marchId)
	{
		if (marchId == myResOptInfo.marchId)
		{
			bolTimeUpdate = false;
			canClickResOptState = 1;
		}
		// The button is re-evaluated even for other players' removals, since any store can change
		// whether help-all applies.
		InitHelpBtnState();
	}

	private void RefreshMyHelpCountNum(List<PBIntLongKeyValue> ids)
	{
		for (int i = 0; i < ids.Count; i++)
		{
			// Duplicate keys simply refresh the same label twice.
			if (ids[i].key == myResOptInfo.marchId)
			{
				RefreshHelpCountRate(Game.AlliancesMgr.MyCurHelpCount);
			}
		}
		InitHelpBtnState();
		initResOptList();
	}

	private void CVPCountUpdate()
	{
		int helpableCount = 0;
		for (int i = 0; i < Game.AlliancesMgr.AllianceResOptInfoList.Count; i++)
		{
			if (Game.AlliancesMgr.AllianceResOptInfoList[i].roleId != Singleton<Game>.Instance.ClientRoleInfo.role_id && Game.AlliancesMgr.AllianceResOptInfoList[i].endTime > Game.GetServerTimeMilliseconds() / 1000 && Game.AlliancesMgr.AllianceResOptInfoList[i].helpedRoles.Count < Game.AlliancesMgr.MaxResHelpCount + Game.AlliancesMgr.AllianceResOptInfoList[i].helpLimit4Boosts && !Game.AlliancesMgr.AllianceResOptInfoList[i].helpedRoles.Contains(Singleton<Game>.Instance.ClientRoleInfo.role_id) && Game.AlliancesMgr.AllianceResOptInfoList[i].state == 0)
			{
				helpableCount++;
			}
		}
		if (helpableCount > 0)
		{
			ResOptCountLabel.gameObject.SetActive(true);
			if (helpableCount > 99)
			{
				ResOptCountLabel.text = "99+";
			}
			else
			{
				ResOptCountLabel.text = helpableCount.ToString();
			}
		}
		else
		{
			ResOptCountLabel.gameObject.SetActive(false);
		}
	}

	private void initResOptListEvent()
	{
		initResOptList();
		InitHelpBtnState();
	}

	private void InitAllResOpt()
	{
		// Config arg 4 of entry 97 is in ten-thousandths.
		helpCountRate = float.Parse(ExlField_GameConfig.GetArg4(97)) / 10000f;
		resOptToMarchInfo = Game.MyMarchListMgr.GetBattleMarchByMarchType(23);
		resOptReturnMarchInfo = Game.MyMarchListMgr.GetBattleMarchByMarchType(24);
		myResOptInfo = Game.AlliancesMgr.SelfTowerResOptInfo;
		// Defaults to the idle panel and state 1; neither branch below matches when the storage
		// has expired without a return march, so those defaults stand.
		canClickResOptState = 1;
		MyNormalObj.SetActive(true);
		MyResOptObj.SetActive(false);
		// An outbound type 23 march not yet at state 100, with no storage recorded, means the
		// march is still travelling.
		if (resOptToMarchInfo != null && resOptToMarchInfo.marchType == 23 && resOptToMarchInfo.state != 100 && Game.AlliancesMgr.SelfTowerResOptInfo.marchId == 0)
		{
			bolTimeUpdate = false;
			canClickResOptState = 2;
			MyNormalObj.SetActive(true);
			MyResOptObj.SetActive(false);
		}
		else if (Game.AlliancesMgr.SelfTowerResOptInfo != null && Game.AlliancesMgr.SelfTowerResOptInfo.marchId != 0 && Game.AlliancesMgr.SelfTowerResOptInfo.roleId != 0L)
		{
			if (resOptReturnMarchInfo != null && resOptReturnMarchInfo.marchType == 24 && resOptReturnMarchInfo.state == 6)
			{
				bolTimeUpdate = false;
				canClickResOptState = 3;
				isReturning = true;
				MyNormalObj.SetActive(true);
				MyResOptObj.SetActive(false);
			}
			else if (Game.GetServerTimeMilliseconds() / 1000 <= Game.AlliancesMgr.SelfTowerResOptInfo.endTime)
			{
				bolTimeUpdate = true;
				canClickResOptState = 2;
				isReturning = false;
				MyNormalObj.SetActive(false);
				MyResOptObj.SetActive(true);
			}
		}
		// SetSelfResCount runs here, so returnTime is valid before the first Update tick.
		initResOptList();
		SetSelfResCount();
		RefreshHelpCountRate(Game.AlliancesMgr.MyCurHelpCount);
		InitHelpBtnState();
	}

	private void initResOptList()
	{
		int rowIndex = 0;
		List<PBTowerStore> stores = initTowerResList();
		// Hiding every child returns all pooled rows to GetFreeResOptList before the rebuild.
		for (int i = 0; i < ResOptTable.transform.childCount; i++)
		{
			ResOptTable.transform.GetChild(i).gameObject.SetActive(false);
		}
		if (stores.Count <= 0)
		{
			BgResOptTextureObj.SetActive(true);
			return;
		}
		BgResOptTextureObj.SetActive(false);
		for (int j = 0; j < stores.Count; j++)
		{
			// The player's own store and stores whose state is not 0 get no row.
			if (Singleton<Game>.Instance.ClientRoleInfo.role_id != stores[j].roleId && stores[j].state == 0)
			{
				AllianceTowerResOptList freeResOptList = GetFreeResOptList();
				if (freeResOptList != null)
				{
					// Row names follow display order: list0, list1 and so on.
					freeResOptList.gameObject.name = "list" + rowIndex;
					freeResOptList.InitResOptList(stores[j]);
					rowIndex++;
				}
			}
		}
		ResOptTable.GetComponent<UITable>().Reposition();
	}

	private List<PBTowerStore> initTowerResList()
	{
		List<PBTowerStore> sortedStores = new List<PBTowerStore>();
		List<PBTowerStore> helpableStores = new List<PBTowerStore>();
		List<PBTowerStore> doneStores = new List<PBTowerStore>();
		// A store is full when helpers reach config arg 3 of entry 97 plus its own
		// helpLimit4Boosts, e.g. 5 + 2 = 7.
		int baseHelpCap = int.Parse(ExlField_GameConfig.GetArg3(97));
		for (int i = 0; i < Game.AlliancesMgr.AllianceResOptInfoList.Count; i++)
		{
			if (Game.AlliancesMgr.AllianceResOptInfoList[i].helpedRoles.Count >= baseHelpCap + Game.AlliancesMgr.AllianceResOptInfoList[i].helpLimit4Boosts)
			{
				doneStores.Add(Game.AlliancesMgr.AllianceResOptInfoList[i]);
			}
			else if (Game.AlliancesMgr.AllianceResOptInfoList[i].helpedRoles.Contains(Singleton<Game>.Instance.ClientRoleInfo.role_id))
			{
				doneStores.Add(Game.AlliancesMgr.AllianceResOptInfoList[i]);
			}
			else if (!Game.AlliancesMgr.AllianceResOptInfoList[i].helpedRoles.Contains(Singleton<Game>.Instance.ClientRoleInfo.role_id) && Game.AlliancesMgr.AllianceResOptInfoList[i].state == 0)
			{
				helpableStores.Add(Game.AlliancesMgr.AllianceResOptInfoList[i]);
			}
		}
		// Helpable stores come first, then done ones; each group is ordered by ResOptInfoSort, and
		// List.Sort is unstable, so ties may reorder between rebuilds.
		helpableStores.Sort((PBTowerStore a, PBTowerStore b) => ResOptInfoSort(a, b));
		doneStores.Sort((PBTowerStore a, PBTowerStore b) => ResOptInfoSort(a, b));
		sortedStores.AddRange(helpableStores);
		sortedStores.AddRange(doneStores);
		return sortedStores;
	}

	private int ResOptInfoSort(PBTowerStore a, PBTowerStore b)
	{
		// Orders by helper count, descending: 4 helpers sort before 2, equal counts compare as 0.
		int count = a.helpedRoles.Count;
		int count2 = b.helpedRoles.Count;
		if (count > count2)
		{
			return -1;
		}
		if (count < count2)
		{
			return 1;
		}
		return 0;
	}

	private AllianceTowerResOptList GetFreeResOptList()
	{
		if (totalList == null)
		{
			return null;
		}
		for (int i = 0; i < totalList.Count; i++)
		{
			// The bool cast uses Unity's destroyed-object check, so destroyed rows are skipped and
			// never reused.
			if ((bool)totalList[i] && !totalList[i].gameObject.activeSelf)
			{
				totalList[i].gameObject.SetActive(true);
				return totalList[i];
			}
		}
		// When no inactive row exists, a new one is created under ResOptTable and added to the
		// pool.
		GameObject gameObject = NGUITools.AddChild(ResOptTable, resOptListPrefab);
		AllianceTowerResOptList newRow = gameObject.GetComponent<AllianceTowerResOptList>();
		totalList.Add(newRow);
		return newRow;
	}

	private void SetSelfResCount()
	{
		if (myResOptInfo == null)
		{
			return;
		}
		returnTime = myResOptInfo.endTime - Game.GetServerTimeMilliseconds() / 1000;
		// Resource types 3, 4 and 2 each have one label; labels whose type is missing keep their
		// previous text.
		for (int i = 0; i < myResOptInfo.res.Count; i++)
		{
			if (myResOptInfo.res[i].type == 3)
			{
				ResOptElectricLab.text = GameCoinUtil.CoinFormat(myResOptInfo.res[i].arg1);
			}
			else if (myResOptInfo.res[i].type == 4)
			{
				ResOptOilLab.text = GameCoinUtil.CoinFormat(myResOptInfo.res[i].arg1);
			}
			else if (myResOptInfo.res[i].type == 2)
			{
				ResOptUraniumLab.text = GameCoinUtil.CoinFormat(myResOptInfo.res[i].arg1);
			}
		}
	}

	private void InitHelpBtnState()
	{
		if (Game.AlliancesMgr.AllianceResOptInfoList == null || Game.AlliancesMgr.AllianceResOptInfoList.Count == 0)
		{
			HelpAllBtn.isEnabled = false;
		}
		else if (CheckHelpAllBtnState())
		{
			HelpAllBtn.isEnabled = true;
		}
		else
		{
			HelpAllBtn.isEnabled = false;
		}
	}

	private bool CheckHelpAllBtnState()
	{
		for (int i = 0; i < Game.AlliancesMgr.AllianceResOptInfoList.Count; i++)
		{
			// Help-all is enabled when any state-0 store is below MaxResHelpCount plus its boosts
			// and the player has not yet helped it.
			if (!Game.AlliancesMgr.AllianceResOptInfoList[i].helpedRoles.Contains(Singleton<Game>.Instance.ClientRoleInfo.role_id) && Game.AlliancesMgr.AllianceResOptInfoList[i].helpedRoles.Count < Game.AlliancesMgr.MaxResHelpCount + Game.AlliancesMgr.AllianceResOptInfoList[i].helpLimit4Boosts && Game.AlliancesMgr.AllianceResOptInfoList[i].state == 0)
			{
				return true;
			}
		}
		return false;
	}

	private void RefreshHelpCountRate(int helpCount)
	{
		// With a rate of 0.05, ratePercent is 5 and 3 helps show "15%". The (int) cast truncates
		// fractional percentages.
		float ratePercent = helpCountRate * 100f;
		MyHelpRateLab.text = helpCount * (int)ratePercent + "%";
		// Starts from config plus the player's storage-limit boost, then prefers MaxResHelpCount
		// plus the boost on the player's own store when that store is listed.
		int helpCap = int.Parse(ExlField_GameConfig.GetArg3(97)) + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.CVP_HELP_STORAGE_LIMIT);
		for (int i = 0; i < Game.AlliancesMgr.AllianceResOptInfoList.Count; i++)
		{
			if (Game.AlliancesMgr.AllianceResOptInfoList[i].roleId == Singleton<Game>.Instance.ClientRoleInfo.role_id)
			{
				helpCap = Game.AlliancesMgr.MaxResHelpCount + Game.AlliancesMgr.AllianceResOptInfoList[i].helpLimit4Boosts;
			}
		}
		// The NGUI colour tag colours the whole text once the cap is reached ("5/5"), otherwise
		// only the cap ("3/[tag]5").
		if (helpCount >= helpCap)
		{
			MyHelpCountLab.text = "[96FF7C]" + helpCount + "/" + helpCap;
		}
		else
		{
			MyHelpCountLab.text = helpCount + "/[96FF7C]" + helpCap;
		}
	}

	public void OnClickResSaveOptBtn()
	{
		if (canClickResOptState == 1)
		{
			WorldUnit towerUnit = World.TransformLandToUnit(Game.AlliancesMgr.AllianceInfo.towerPoint.x, Game.AlliancesMgr.AllianceInfo.towerPoint.y);
			WorldUnit cityUnit = World.TransformLandToUnit(Singleton<Game>.Instance.ClientRoleInfo.point.x, Singleton<Game>.Instance.ClientRoleInfo.point.y);
			// Distance is measured in world units between the player's city and the alliance
			// tower, both converted from land coordinates.
			int distance = World.GetDistance(cityUnit.x, cityUnit.y, towerUnit.x, towerUnit.y);
			if (distance > int.Parse(ExlField_GameConfig.GetArg2(98)))
			{
				// The message carries the configured distance limit as its argument.
				Singleton<MessageTotalMgr>.Instance.PushMessage(-16120, false, int.Parse(ExlField_GameConfig.GetArg2(98)));
				return;
			}
			ComponentBase componentBase = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Alliance/AllianceTowerResOpt");
			((AllianceTowerResOpt)componentBase).InitMarket();
		}
		else
		{
			Singleton<MessageTotalMgr>.Instance.PushMessage(-127020, false);
		}
	}

	public void OnClickResDancelSaveBtn()
	{
		// Asks for confirmation first; only the callback sends the request.
		new MessageCase().Show(ExlDataMgr.GetText(1579), WorldUIMain.Instance.CenterCityUI, OnClickResDancelSaveBtn2);
	}

	private void OnClickResDancelSaveBtn2(object obj)
	{
		// Panel state is not changed here; it changes only when march or store events arrive.
		GameSendMsg.C2SMarchGoHome(Game.AlliancesMgr.SelfTowerResOptInfo.marchId);
	}

	public void HelpAllResOptList()
	{
		// No local state changes here; the list and counters update only through the subscribed
		// events.
		GameSendMsg.AllianceTowerResHelpAll();
	}
}
