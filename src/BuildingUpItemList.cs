/*
 * Drives the upgrade panel for one city building. Init takes an S2CBuildingInfo and finds the
 * upgrade-table rows for the current level and the next level on this server. It fills
 * TopRequireGrid with requirement rows (busy queue, prerequisite building, item, wood, stone,
 * silver) and benefit rows (boost deltas, info text, tax rate, power). For building type 1 it also
 * fills PlaneRewardGrid with reward icons, and it passes gold totals and resource shortfalls to
 * CommonBuildingUpUIMgr. Row objects are pooled: CleanChild hides every grid child, and the
 * GetFree* methods reactivate a hidden one or create a new one. Game events for queue time,
 * resources, items and main-city data all rebuild the panel through the same path.
 * OnClickDetailInfoBtn opens a separate window listing every level row of the building's table.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using net_pb;
/// <summary>
/// One instance is reachable through the static CB. Each refresh handler reuses the last
/// buildinginfo, so Init must have run once before any of the subscribed events fire.
/// </summary>
public class BuildingUpItemList:MonoBehaviour
{
	/// <summary>
	/// Parent for both requirement rows (GetFreeItem) and benefit title rows (GetFreeRewardObj), so
	/// the two kinds share one UITable.
	/// </summary>
	public GameObject TopRequireGrid;
	/// <summary>
	/// Parent for the AirChipItemList icons that only type-1 buildings show.
	/// </summary>
	public GameObject PlaneRewardGrid;
	public GameObject UpItem1Title;
	public GameObject UpItem2Title;
	public GameObject UpItemFlagTitle;
	public GameObject planeItemFlagTitle;
	/// <summary>
	/// MaxPanel and UnMaxPanel are swapped by Init depending on whether the building has reached
	/// the configured level cap.
	/// </summary>
	public GameObject MaxPanel;
	public GameObject UnMaxPanel;
	public CommonBuildingUpUIMgr BuildingUI;
	/// <summary>
	/// Hidden while the queue-time bar is shown for this building, and shown again when that bar
	/// closes.
	/// </summary>
	public GameObject UpgradeBtnBottom;
	private GameObject Require;
	private GameObject buildingrewarditem;
	/// <summary>
	/// BuildUpdate sets this back to true and the public property exposes it; nothing else in this
	/// class reads it.
	/// </summary>
	private bool canClickUpgradeBtn = true;
	/// <summary>
	/// Running counter appended to row names by SetName and handed to SetBgTitle and InitReward. It
	/// starts at 1 and goes up by one per named row; Init does not reset it.
	/// </summary>
	private int index = 1;
	/// <summary>
	/// Pool of requirement rows; entries are hidden by CleanChild and reused by GetFreeItem.
	/// </summary>
	private List<CityBUildingRequireItemMgr> totalItem = new List<CityBUildingRequireItemMgr> ();
	private List<BuildingRewardItem> totalReward = new List<BuildingRewardItem> ();
	private List<AirChipItemList> totalPlaneReward = new List<AirChipItemList>();

	public bool CanClickUpgradeBtn {
		get {
			return canClickUpgradeBtn;
		}
		set {
			canClickUpgradeBtn = value;
		}
	}

	/// <summary>
	/// Rows for level+1 and the current level, taken from the building's upgrade table with the
	/// server filter applied. Init sets both to null before searching, so either can stay null when
	/// no matching row exists.
	/// </summary>
	private ExlRow nextLine;
	private ExlRow curLine;
	[HideInInspector]
	public S2CBuildingInfo
		buildinginfo;
	/// <summary>
	/// Upgrade-table name taken from the building row; OnEnable passes it to CheckBuildUpState.
	/// </summary>
	private string upgradeDataName;
	/// <summary>
	/// Icon paths for the three info slots, read from the Res_1..Res_3 columns of the building row.
	/// </summary>
	private string InfoRes1;
	private string InfoRes2;
	private string InfoRes3;
	/// <summary>
	/// Fixed icon path used for both the tax-rate row and the power row.
	/// </summary>
	private string powerPlus;
	/// <summary>
	/// Per-slot mode: 1 shows a boost delta, 0 shows translated info text, and any other value
	/// shows nothing for that slot.
	/// </summary>
	private int InfoIf1;
	private int InfoIf2;
	private int InfoIf3;
	/// <summary>
	/// Boost values at the current level. They are subtracted from the next level's values to get
	/// the "+" amounts, and they are only refreshed when curLine is found.
	/// </summary>
	private int curInfo1Num;
	private int curInfo2Num;
	private int curInfo3Num;
	/// <summary>
	/// True only between OnEnable and OnDisable; it stops QueueTimeUpdate from scheduling the guide
	/// while the panel is hidden.
	/// </summary>
	private bool CanSendForGuide;
	/// <summary>
	/// Power at the current level; the power row shows the next level's Power minus this value.
	/// </summary>
	private int curPower;
	
	private int curLevel;
	private int NextLevel;
	private int curRate;
	private int needItemId1;
	private int needItemId2;
	private int needItemId3;
	private int needItemNum1;
	private int needItemNum2;
	private int needItemNum3;
	/// <summary>
	/// Static handle to the most recently awoken instance.
	/// </summary>
	public static BuildingUpItemList CB;

	/// <summary>
	/// Subscribes to five game events. OnDestroy removes the same handlers; removing a newly
	/// created delegate works because C# delegates compare equal when target and method match.
	/// </summary>
	void Awake ()
	{
		CB = this;
		Singleton<Game>.Instance.QueueTimeUpdate += new Game.OnS2CQueueTimeUpdate (QueueTimeUpdate);
		Singleton<Game>.Instance.QueueTimeFinshInMgr += new Game.OnQueueTimeFinshInMgr (QueueTimeFinish);
		Singleton<Game>.Instance.OnResourceUpdate += new Game.ResourceUpdate (ResourceUpdate);
		Singleton<Game>.Instance.ItemUpdate += new Game.OnS2CItemUpdate (ItemUpdate);
		Singleton<Game>.Instance.MainCityDataEvt += BuildUpdate;
	}

	void OnDestroy ()
	{
		Singleton<Game>.Instance.QueueTimeUpdate -= new Game.OnS2CQueueTimeUpdate (QueueTimeUpdate);
		Singleton<Game>.Instance.QueueTimeFinshInMgr -= new Game.OnQueueTimeFinshInMgr (QueueTimeFinish);
		Singleton<Game>.Instance.OnResourceUpdate -= new Game.ResourceUpdate (ResourceUpdate);
		Singleton<Game>.Instance.ItemUpdate -= new Game.OnS2CItemUpdate (ItemUpdate);
		Singleton<Game>.Instance.MainCityDataEvt -= BuildUpdate;
	}

	/// <summary>
	/// Re-enables guide sending and refreshes the upgrade button's state from nextLine. nextLine is
	/// null until some Init has found a next-level row, so the check skips the refresh before that.
	/// </summary>
	void OnEnable(){
		CanSendForGuide = true;
		RefreshGold ();
		if (nextLine != null) {
			int alpha = CityBuildNeedChecker.CheckBuildUpState (nextLine, upgradeDataName);
			BuildingUI.SetActiveState (alpha);
		}
	}

	/// <summary>
	/// Removes the BuildingUpgrade resource-gift entries that Init registered, so they do not stay
	/// registered while the panel is hidden.
	/// </summary>
	void OnDisable(){
		CanSendForGuide = false;
		Game.UpgradeGiftMgr.ClearResDic(UpgradeGiftMgr.UpGiftOpenEnum.BuildingUpgrade);
	}

	/// <summary>
	/// Main-city data changed: re-allows upgrade clicks, then rebuilds the whole panel from the
	/// stored info.
	/// </summary>
	void BuildUpdate ()
	{
		canClickUpgradeBtn = true;
		// Every refresh handler writes state 3 into the stored info before calling UpBuildingInit.
		buildinginfo.state = 3;
		UpBuildingInit (buildinginfo, BuildingCreateOrUpgradeState.EUpgrade);
	}
	/// <summary>
	/// The id argument is ignored; the panel is rebuilt the same way as for the other events.
	/// </summary>
	void UnlockOk(int id){
		buildinginfo.state = 3;	
		UpBuildingInit (buildinginfo, BuildingCreateOrUpgradeState.EUpgrade);
	}

	/// <summary>
	/// Any item change rebuilds everything, because the item requirement row and the gold totals
	/// depend on what the player holds.
	/// </summary>
	void ItemUpdate (int id)
	{
		buildinginfo.state = 3;
		UpBuildingInit (buildinginfo, BuildingCreateOrUpgradeState.EUpgrade);


	}

	/// <summary>
	/// The resource type is ignored; wood, stone and silver rows and the shortfalls are all
	/// recomputed.
	/// </summary>
	void ResourceUpdate (int type)
	{
		buildinginfo.state = 3;
		UpBuildingInit (buildinginfo, BuildingCreateOrUpgradeState.EUpgrade);

	}

	void QueueTimeFinish (QueueTimeType type, int index, PBQueueTimeInfo info)
	{
		List<PBQueueTimeInfo> queInfo = Game.QueTimeMgr.GetBuildingTimeInfo (QueueTimeType.QUEUE_BUILDING);
		if (info != null) {
			_queueTimeInfo = info;
		}
		if (_queueTimeInfo.type == (int)type && _queueTimeInfo.index == index) {
			UpgradeBtnBottom.SetActive (true);
			if (QueueTimeBottom != null) {
				QueueTimeBottom.Close ();
			}
			buildinginfo.state = 3;
			UpBuildingInit (buildinginfo, BuildingCreateOrUpgradeState.EUpgrade);
		} else {
			buildinginfo.state = 3;
			UpBuildingInit (buildinginfo, BuildingCreateOrUpgradeState.EUpgrade);
		}
	}

	/// <summary>
	/// A queue entry of type 1 whose first argument parses to this building's id belongs to this
	/// building. That case hides the upgrade button and shows the bar. Init then runs AddQueueTime
	/// again as part of the rebuild.
	/// </summary>
	void QueueTimeUpdate (PBQueueTimeInfo ays)
	{
		// args.values[0] goes through int.Parse, so a non-numeric first argument throws
		// FormatException before the rebuild.
		if (ays.type == 1 && int.Parse (ays.args.values [0]) == curLandId) {
			UpgradeBtnBottom.SetActive (false);
			AddQueueTime ();
		}
		buildinginfo.state = 3;
		UpBuildingInit (buildinginfo, BuildingCreateOrUpgradeState.EUpgrade);
		// The guide request is delayed 0.5 s with Invoke, which finds the method by its name
		// string; renaming SendGuide would silently stop the call.
		if (CanSendForGuide) {
			Invoke("SendGuide",0.5f);
        }
	}

	void SendGuide(){
        Game.C2CGuide();
	}

	/// <summary>
	/// Finds the first queue entry of type 1 whose first argument equals curLandId and stores it in
	/// _queueTimeInfo. It first closes any open bar and shows the upgrade button, so a building
	/// with no active queue returns to the normal state. A match then creates the bar if needed,
	/// loads the entry into it, shows it and hides the button.
	/// </summary>
	void AddQueueTime ()
	{
		PBQueueTimeInfo info = null;
		for (int i = 0; i < Game.QueTimeMgr.QueueTimeList.Count; i++) {
			if (Game.QueTimeMgr.QueueTimeList [i].type == 1 && int.Parse (Game.QueTimeMgr.QueueTimeList [i].args.values [0]) == curLandId) {
				info = Game.QueTimeMgr.QueueTimeList [i];
				_queueTimeInfo = Game.QueTimeMgr.QueueTimeList [i];
				break;
			} 
		}

		if (QueueTimeBottom != null) {
			QueueTimeBottom.Close ();
		}
		UpgradeBtnBottom.SetActive (true);
		if (info == null) {
			return;
		}

		if (info.type == 1 && int.Parse (info.args.values [0]) == curLandId) {
			// The bar is created from the prefab only once; later calls reuse the same instance
			// and only reload its info.
			if (QueueTimeBottom == null) {
				GameObject itemPrefab = GameAssetCache.LoadPrefab ("Prefabs/QueueTimePrefab/QueueTimeBottomUI", false, true, true) as GameObject;	
				GameObject obj = NGUITools.AddChild (this.gameObject, itemPrefab);

				QueueTimeBottom = obj.GetComponent<QueueTimeBuildList> ();
			}
			QueueTimeBottom.QueueTimeInfo (info);
			QueueTimeBottom.gameObject.SetActive (true);
			UpgradeBtnBottom.SetActive (false);
		} else {
			UpgradeBtnBottom.SetActive (true);
		}
	}

	void Start ()
	{

	}

	/// <summary>
	/// Names a row "UpItem" + type + two-digit index, so index 7 with type 2 gives "UpItem207". An
	/// index above 99 gives three digits, as in "UpItem1123". Types other than 1–3 leave the name
	/// unchanged but still advance index.
	/// </summary>
	void SetName (GameObject go, int type)
	{
		if (type == 1) {
			go.name = "UpItem1" + string.Format ("{0:d2}", index);
		} else if (type == 2) {
			go.name = "UpItem2" + string.Format ("{0:d2}", index);
		} else if (type == 3) {
			go.name = "UpItem3" + string.Format ("{0:d2}", index);
		}
		index++;

	}

	/// <summary>
	/// Requirement-row prefab, loaded on the first miss in GetFreeItem and kept afterwards.
	/// </summary>
	private GameObject item;

	/// <summary>
	/// Returns the first hidden row in totalItem after activating it; otherwise it instantiates the
	/// prefab under TopRequireGrid and adds the new row to the pool. Null entries (destroyed
	/// objects) are skipped. The loop variable shadows the item field only inside the foreach;
	/// after the loop, item means the cached prefab again.
	/// </summary>
	CityBUildingRequireItemMgr GetFreeItem ()
	{
		foreach (CityBUildingRequireItemMgr item in totalItem) {
			if (item != null && !item.gameObject.activeSelf) {
				item.gameObject.SetActive (true);
				return item;
			}
		}
		if (item == null)
			item = GameAssetCache.LoadPrefab ("Prefabs/CityUI/BuildingRequirementItem", false, true, true) as GameObject;

		GameObject itemObj = NGUITools.AddChild (TopRequireGrid, item);
		if (itemObj == null)
			Debug.LogError ("Load itemList is null...");
		CityBUildingRequireItemMgr itemMgr = itemObj.GetComponent<CityBUildingRequireItemMgr> ();	
		totalItem.Add (itemMgr);
		return itemMgr;

	}

	/// <summary>
	/// Same pooling as GetFreeItem, but for benefit title rows, with its own pool and prefab cache
	/// and the same parent grid.
	/// </summary>
	BuildingRewardItem GetFreeRewardObj ()
	{
		foreach (BuildingRewardItem item in totalReward) {
			if (item != null && !item.gameObject.activeSelf) {
				item.gameObject.SetActive (true);
				return item;
			}
		}
		if (buildingrewarditem == null)
			buildingrewarditem = GameAssetCache.LoadPrefab ("Prefabs/CityUI/BuildingRewardItem", false, true, true) as GameObject;
			
		GameObject itemObj = NGUITools.AddChild (TopRequireGrid, buildingrewarditem);
		BuildingRewardItem obj = itemObj.GetComponent<BuildingRewardItem> ();
		totalReward.Add (obj);
		return obj;
	}

	/// <summary>
	/// Instantiates a fresh copy under TopRequireGrid without pooling and names it through SetName,
	/// which advances index.
	/// </summary>
	GameObject SetRewardItem (GameObject item, int type)
	{
		GameObject itemObj = NGUITools.AddChild (TopRequireGrid, item);
		SetName (itemObj, type);
		return itemObj;
	}

	/// <summary>
	/// Public entry point used by the event handlers; it forwards directly to Init.
	/// </summary>
	public void UpBuildingInit (S2CBuildingInfo info, BuildingCreateOrUpgradeState state)
	{
		
		Init (info, state);
	}

	/// <summary>
	/// Hides every child of both grids, including pooled ones; hidden is exactly the state the
	/// GetFree* methods look for. It re-shows the section titles that rows may have covered.
	/// </summary>
	void CleanChild ()
	{
		for (int i = 0; i < TopRequireGrid.transform.childCount; i++) {
			TopRequireGrid.transform.GetChild (i).gameObject.SetActive (false);
		}
		UpItem1Title.SetActive (true);
		UpItem2Title.SetActive (true);
		UpItemFlagTitle.SetActive (true);

		for (int i = 0; i < PlaneRewardGrid.transform.childCount; i++) {
			PlaneRewardGrid.transform.GetChild (i).gameObject.SetActive (false);
		}
		planeItemFlagTitle.SetActive (true);
	}


	private ExlData curData;
	/// <summary>
	/// Rebuilds the whole panel. Order: clear the grids, sync the queue bar, handle the level cap,
	/// add a busy-queue row, look up the current and next level rows, add requirement rows and gold
	/// totals, add benefit rows, add type-1 plane rewards, restart the object so OnDisable/OnEnable
	/// run, register resource gifts, and finally set the guide arrow and a delayed re-layout.
	/// </summary>
	public void Init (S2CBuildingInfo info, BuildingCreateOrUpgradeState state)
	{
		// A null info returns before anything is cleared, so the previous content stays on screen.
		if (info == null) {
			return;
		}
		CleanChild ();
		// curLandId must be set before AddQueueTime, because that method matches queue entries
		// against it.
		curLandId = info.id;
		AddQueueTime ();
		buildinginfo = info;
		// GameConfig entry 11, argument 2, parsed as an int, acts as the level cap. At or above it
		// the max panel is shown and no requirement rows are built.
		if (buildinginfo.level >= int.Parse (ExlField_GameConfig.GetArg2 (11))) {
			BuildingUI.InitByBuildingMaxLev (info);
			MaxPanel.SetActive (true);
			UnMaxPanel.SetActive (false);
			return;
		}
		MaxPanel.SetActive (false);
		UnMaxPanel.SetActive (true);	

	
		ExlRow mLine = ExlDataMgr.Building.GetRowById (info.type);
		// One building queue: a busy row appears only when CheckBuildQueueTime is false and the
		// entry's fourth argument is not 2. More than one queue: a busy row always appears. An
		// empty list adds no row.
		buildQueueTimeInfo = Game.QueTimeMgr.GetBuildingTimeInfo (QueueTimeType.QUEUE_BUILDING);
		if (buildQueueTimeInfo != null) {
			if (buildQueueTimeInfo.Count == 1) {
				if (!CheckBuildQueueTime () && int.Parse (buildQueueTimeInfo [0].args.values [3]) != 2) {
					CityBUildingRequireItemMgr itemMgr = GetFreeItem ();
					SetName (itemMgr.gameObject, 1);
					itemMgr.InitQueueTimeRequire (null, 1);
					itemMgr.SetBgTitle (index);
				}
			} else if (buildQueueTimeInfo.Count > 1) 
			{
				CityBUildingRequireItemMgr itemMgr = GetFreeItem ();
				SetName (itemMgr.gameObject, 1);
				itemMgr.InitQueueTimeRequire (null, 1);
				itemMgr.SetBgTitle (index);
			}
		}

		// A missing building row stops here. Any busy-queue row stays in the grid, and no gifts,
		// totals or re-layout are applied.
		if (mLine == null) {
			return;
		}

		// The building row names its own upgrade table; both the row search below and OnEnable's
		// state check use that name.
		upgradeDataName = (string)mLine.GetRowField (ExlField_Building.Upgrade);
		ExlField_BuildingUpgradeCommon.Init (upgradeDataName);
		InfoRes1 = mLine.GetRowField (ExlField_Building.Res_1).ToString ();
		InfoRes2 = mLine.GetRowField (ExlField_Building.Res_2).ToString ();
		InfoRes3 = mLine.GetRowField (ExlField_Building.Res_3).ToString ();
		powerPlus = "Textures/Item/Get/TY-zaochuanshuliang";
		InfoIf1 = (int)mLine.GetRowField (ExlField_Building.InfoIf_1);
		InfoIf2 = (int)mLine.GetRowField (ExlField_Building.InfoIf_2);
		InfoIf3 = (int)mLine.GetRowField (ExlField_Building.InfoIf_3);
		ExlData data = ExlDataMgr.GetDataByName (upgradeDataName);
		
		int totalGold = 0;
		ExlField_BuildingUpgradeCommon.Init (upgradeDataName);
		nextLine = null;
		curLine = null;
		// Scans every row and keeps the first rows whose Level is level+1 (next) and level
		// (current) and whose ServerID matches this server. It stops once both are found. Example:
		// level 5 takes the first matching Level 5 row as curLine and the first matching Level 6
		// row as nextLine.
		for (int i = 0; i < data.GetRowCount(); i++) {
			ExlRow row = data.GetRowByIndex (i);
			if (row != null) {
				int thisLevel = (int)row.GetRowField (ExlField_BuildingUpgradeCommon.Level);
				if (thisLevel == info.level + 1 || thisLevel == info.level) {
					string value = row.GetRowField (ExlField_BuildingUpgradeCommon.ServerID).ToString ();
					if (ExlDataMgr.IsCurrentServer (value)) {
						if (thisLevel == info.level + 1) {
							nextLine = row;
						}
						
						if (thisLevel == info.level) {
							curLine = row;	
						}

						if (nextLine != null && curLine != null) {
							break;
						}

					}
				}
				
			}
		}

		// Each gift amount starts as the full resource cost and is reduced by the value returned
		// when the matching requirement row is set up. A zero cost leaves the gift amount at 0.
		long giftNum_1 = 0;
		long giftNum_2 = 0;
		long giftNum_3 = 0;
		// Cleared before recomputing; the new values are registered near the end of Init, after
		// the object restart.
		Game.UpgradeGiftMgr.ClearResDic(UpgradeGiftMgr.UpGiftOpenEnum.BuildingUpgrade);
		if (nextLine != null) {
			// -1 in NeedBuilding means no prerequisite building, so no row is added.
			int nb = (int)nextLine.GetRowField (ExlField_BuildingUpgradeCommon.NeedBuilding);
			if (nb != -1) {
				int nbLv = (int)nextLine.GetRowField (ExlField_BuildingUpgradeCommon.NeedBuildingLv);
				CityBUildingRequireItemMgr itemMgr = GetFreeItem ();
				SetName (itemMgr.gameObject, 1);
				itemMgr.InitBuildingRequire (nb, nbLv);
				itemMgr.SetBgTitle (index);
			}
			
			int itemId = (int)nextLine.GetRowField (ExlField_BuildingUpgradeCommon.NeedItem);
			// The item row is always set up with ResourceType.RallyBook, whatever item id the
			// table gives.
			ResourceType itemType = ResourceType.RallyBook;
			if (itemId != -1) {
				int itemNum = (int)nextLine.GetRowField (ExlField_BuildingUpgradeCommon.NeedItemNum);
				CityBUildingRequireItemMgr itemMgr = GetFreeItem ();
				SetName (itemMgr.gameObject, 1);
				itemMgr.InitItemRequire (itemId, itemNum, itemType, 0, true);
				itemMgr.SetBgTitle (index);
				// totalGold collects the gold equivalent of the item and each resource cost.
				totalGold += CityBuildNeedChecker.GetNeedItemGold (itemId, itemNum);
			}
			int Num1 = (int)nextLine.GetRowField (ExlField_BuildingUpgradeCommon.NeedNum_1);
			giftNum_1 = Num1;
			// A zero resource cost adds no row and no gold.
			if (Num1 != 0) {
				CityBUildingRequireItemMgr itemMgr = GetFreeItem ();
				SetName (itemMgr.gameObject, 1);
				long gNum = itemMgr.InitResoureceRequire (ResourceType.EWood, Num1, 0);
				itemMgr.SetBgTitle (index);
				totalGold += CityBuildNeedChecker.GetNeedResGold (ResourceType.EWood, Num1);
				giftNum_1 -= gNum;
			}
			
			int Num2 = (int)nextLine.GetRowField (ExlField_BuildingUpgradeCommon.NeedNum_2);
			giftNum_2 = Num2;
			if (Num2 != 0) {
				CityBUildingRequireItemMgr itemMgr = GetFreeItem ();
				SetName (itemMgr.gameObject, 1);
				long gNum = itemMgr.InitResoureceRequire (ResourceType.EStone, Num2, 0);
				itemMgr.SetBgTitle (index);
				totalGold += CityBuildNeedChecker.GetNeedResGold (ResourceType.EStone, Num2);;
				giftNum_2 -= gNum;
			}
			
			int Num3 = (int)nextLine.GetRowField (ExlField_BuildingUpgradeCommon.NeedNum_3);
			giftNum_3 = Num3;
			if (Num3 != 0) {
				CityBUildingRequireItemMgr itemMgr = GetFreeItem ();
				SetName (itemMgr.gameObject, 1);
				long gNum = itemMgr.InitResoureceRequire (ResourceType.ESilver, Num3, 0);
				itemMgr.SetBgTitle (index);
				totalGold += CityBuildNeedChecker.GetNeedResGold (ResourceType.ESilver, Num3);;
				giftNum_3 -= gNum;
			}

			// NeedtotalGold adds the queue-time gold to the item and resource gold. The value
			// passed as totalGold instead adds the discount looked up for that queue gold.
			// Example: 300 resource gold, 500 queue gold and a discount of 400 give NeedtotalGold
			// 800 and totalGold 700.
			int queueTimeTotalGold = CityBuildNeedChecker.GetNeedQueueTimeGold (info);
			int Discount = ExlField_AccelerateDiscounts.GetDisCount (queueTimeTotalGold);
			int NeedtotalGold = totalGold + queueTimeTotalGold;
			totalGold += Discount;
			if (BuildingUI != null) {
				BuildingUI.Init (info, state, CityBuildNeedChecker.CheckBuildUpState (nextLine, null), totalGold, NeedtotalGold);
				// Shortfall per resource is cost minus stock; wood and stone also subtract the
				// Skillful_Craftsman boost. Example: cost 1000, 700 wood held and a boost of 100
				// gives 200; a surplus gives a negative number.
				BuildingUI.SetNeedBuyRes ((int)(Num1 - Game.LocalResMgr.GetLocalWood () - Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue ((int)BoostsEnum.Skillful_Craftsman)), (int)(Num2 - Game.LocalResMgr.GetLocalStone () - Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue ((int)BoostsEnum.Skillful_Craftsman)), (int)(Num3 - Game.LocalResMgr.GetLocalSilver ()));
			}
			int Boosts1 = (int)nextLine.GetRowField (ExlField_BuildingUpgradeCommon.Boosts_1);
			int Boosts2 = (int)nextLine.GetRowField (ExlField_BuildingUpgradeCommon.Boosts_2);
			int Boosts3 = (int)nextLine.GetRowField (ExlField_BuildingUpgradeCommon.Boosts_3);
			int BoostsNum1 = (int)nextLine.GetRowField (ExlField_BuildingUpgradeCommon.BoostsNum_1);
			int BoostsNum2 = (int)nextLine.GetRowField (ExlField_BuildingUpgradeCommon.BoostsNum_2);
			int BoostsNum3 = (int)nextLine.GetRowField (ExlField_BuildingUpgradeCommon.BoostsNum_3);
			// Without a current-level row, the cur* boost values and curPower keep whatever an
			// earlier Init stored.
			if (curLine != null) {
				curInfo1Num = (int)curLine.GetRowField (ExlField_BuildingUpgradeCommon.BoostsNum_1);
				curInfo2Num = (int)curLine.GetRowField (ExlField_BuildingUpgradeCommon.BoostsNum_2);
				curInfo3Num = (int)curLine.GetRowField (ExlField_BuildingUpgradeCommon.BoostsNum_3);
				curPower = (int)curLine.GetRowField (ExlField_BuildingUpgradeCommon.Power);
				curLevel = (int)curLine.GetRowField (ExlField_BuildingUpgradeCommon.Level);
				curRate = (int)ExlDataMgr.AidTax.GetRowById (curLevel).GetRowField (ExlField_AidTax.TaxRate);
			}
			
			int UnlockSkill_1 = (int)nextLine.GetRowField (ExlField_BuildingUpgradeCommon.UnlockSkill_1);
			int UnlockSkill_2 = (int)nextLine.GetRowField (ExlField_BuildingUpgradeCommon.UnlockSkill_2);
			int UnlockSkill_3 = (int)nextLine.GetRowField (ExlField_BuildingUpgradeCommon.UnlockSkill_3);
			
			// ValueType 0 shows the delta as a separated integer. Any other type treats it as
			// ten-thousandths: 250 becomes 250/10000*100 = 2.5, shown as "2.5%". Slot 1 adds a row
			// only for a positive delta; slots 2 and 3 below add one even for zero or negative
			// deltas.
			if (InfoIf1 == 1) {
				ExlRow boostRow = ExlDataMgr.RoleBoosts.GetRowById (Boosts1);
				if (boostRow != null) {
					int type = (int)boostRow.GetRowField (ExlField_RoleBoosts.ValueType);
					string title = ExlDataMgr.GetTranslation ((string)boostRow.GetRowField (ExlField_RoleBoosts.BoostsName));
					int changeValue = BoostsNum1 - curInfo1Num;
					
					
					string str = string.Empty;
					if (type == 0) { 
						str = GameCoinUtil.ToQianFenHaoString (changeValue);
					} else {
						str = (changeValue * 1.0f / 10000.0f) * 100 + "%";
					}
					
					if (changeValue > 0) {
						SetRewardTitle (title, "+" + str, InfoRes1, 2);
					}
				}
				
				
			} else if (InfoIf1 == 0) {
				// Text mode: the title comes from the building row and the value from the
				// next-level row, both translated. Values "-1" and "0" add no row.
				string infoTitle1 = ExlDataMgr.GetTranslation (mLine.GetRowField (ExlField_Building.InfoTitle_1).ToString ());
				string Info1 = ExlDataMgr.GetTranslation (nextLine.GetRowField (ExlField_BuildingUpgradeCommon.Info_1).ToString ());
				if (Info1 != "-1" && Info1 != "0") {
					SetRewardTitle (infoTitle1, Info1, InfoRes1, 2);
				}
			}
			
			if (InfoIf2 == 1) {
				ExlRow boostRow = ExlDataMgr.RoleBoosts.GetRowById (Boosts2);
				if (boostRow != null) {
					int type = (int)boostRow.GetRowField (ExlField_RoleBoosts.ValueType);
					string title = ExlDataMgr.GetTranslation ((string)boostRow.GetRowField (ExlField_RoleBoosts.BoostsName));
					int changeValue = BoostsNum2 - curInfo2Num;
					
					string str = string.Empty;
					if (type == 0) { 
						str = GameCoinUtil.ToQianFenHaoString (changeValue);
					} else {
						
						str = (changeValue * 1.0f / 10000.0f) * 100 + "%";
					} 
					
					SetRewardTitle (title, "+" + str, InfoRes2, 2);
				}
				
			} else if (InfoIf2 == 0) {
				string infoTitle2 = ExlDataMgr.GetTranslation (mLine.GetRowField (ExlField_Building.InfoTitle_2).ToString ());
				string Info2 = ExlDataMgr.GetTranslation (nextLine.GetRowField (ExlField_BuildingUpgradeCommon.Info_2).ToString ());
				if (Info2 != "-1" && Info2 != "0") {
					SetRewardTitle (infoTitle2, Info2, InfoRes2, 2);
				}
			}

			// This checks info.id, not info.type. The row shows the next level's AidTax TaxRate
			// divided by 100, so 1500 is shown as "15%".
			if (info.id == 3) {
				float rateNum = 0f;
				if (nextLine != null) {
					NextLevel = (int)nextLine.GetRowField (ExlField_BuildingUpgradeCommon.Level);
					rateNum = float.Parse( ExlDataMgr.AidTax.GetRowById (NextLevel) .GetRowField( ExlField_AidTax.TaxRate).ToString());
				}
				SetRewardTitle (ExlDataMgr.GetText (2002043), (rateNum / 100f) + "%", powerPlus, 2);
				
				
			}
			
			if (InfoIf3 == 1) {
				ExlRow boostRow = ExlDataMgr.RoleBoosts.GetRowById (Boosts3);
				if (boostRow != null) {
					int type = (int)boostRow.GetRowField (ExlField_RoleBoosts.ValueType);
					string title = ExlDataMgr.GetTranslation ((string)boostRow.GetRowField (ExlField_RoleBoosts.BoostsName));
					int changeValue = BoostsNum3 - curInfo3Num;
					string str = string.Empty;
					if (type == 0) { 
						str = GameCoinUtil.ToQianFenHaoString (changeValue);
					} else {
						
						str = (changeValue * 1.0f / 10000.0f) * 100 + "%";
					}
					
					SetRewardTitle (title, "+" + str, InfoRes3, 2);
				}
				
				
				
				
			} else if (InfoIf3 == 0 && mLine != null) {
				string infoTitle3 = ExlDataMgr.GetTranslation (mLine.GetRowField (ExlField_Building.InfoTitle_3).ToString ());
				string Info3 = ExlDataMgr.GetTranslation (nextLine.GetRowField (ExlField_BuildingUpgradeCommon.Info_3).ToString ());
				if (Info3 != "-1" && Info3 != "0") {
					SetRewardTitle (infoTitle3, Info3, InfoRes3, 2);
				}
			}	
			
			int curPowerNum = 0;
			
			if (nextLine != null) {
				curPowerNum = (int)nextLine.GetRowField (ExlField_BuildingUpgradeCommon.Power);
			}
			
			// Power gain is the next level's Power minus curPower; 1200 and 900 give "+300".
			int changePower = curPowerNum - curPower;
			SetRewardTitle (ExlDataMgr.GetText (4840), "+" + GameCoinUtil.ToQianFenHaoString (changePower), powerPlus, 2);
			
		}
		
		// Only type 1 gets plane rewards: the LevelupReward row for the current level gives up to
		// two show ids, with -1 meaning none. Each id becomes a pooled AirChipItemList with count
		// 1. The local totalItem hides the field of the same name here.
		if (buildinginfo.type == 1) {
			List<PBItem> totalItem = new List<PBItem> ();
			ExlRow row = ExlDataMgr.LevelupReward.GetRowById (info.level);
			int showId = (int)row.GetRowField (ExlField_LevelupReward.Show_1);
			if (showId != -1) {
				PBItem pr = new PBItem ();
				pr.item_id = showId;
				pr.num = 1;
				totalItem.Add (pr);
			}

			int showId_2 = (int)row.GetRowField (ExlField_LevelupReward.Show_2);
			if (showId_2 != -1) {
				PBItem pr = new PBItem ();
				pr.item_id = showId_2;
				pr.num = 1;
				totalItem.Add (pr);
			}

			foreach (PBItem add in totalItem) {
				AirChipItemList item = GetFreePlaneRewardObj ();
				ExlRow plane = ExlDataMgr.AirPlaneMake.GetRowById (add.item_id);
				item.Init (add, plane, add.item_id);
				SetName (item.gameObject, 3);
			}
			PlaneRewardGrid.GetComponent<UITable> ().RepositionLate ();
		}
			
			
			// Turning the object off and on runs OnDisable (clear gifts, stop guide sends) and
			// then OnEnable (allow guide sends, refresh the button state with upgradeDataName)
			// when the object was active. The gifts are registered after this toggle, so
			// OnDisable's clear does not wipe them.
			base.gameObject.SetActive (false);
			base.gameObject.SetActive (true);
			Game.UpgradeGiftMgr.SetResGift (ResourceType.EWood, giftNum_1,UpgradeGiftMgr.UpGiftOpenEnum.BuildingUpgrade);
			Game.UpgradeGiftMgr.SetResGift (ResourceType.EStone, giftNum_2,UpgradeGiftMgr.UpGiftOpenEnum.BuildingUpgrade);
			Game.UpgradeGiftMgr.SetResGift (ResourceType.ESilver, giftNum_3,UpgradeGiftMgr.UpGiftOpenEnum.BuildingUpgrade);
			// While the guide is exiting, or for building type 7, the arrow and the delayed
			// re-layout are skipped.
			if (UIGuideMgr.Instance.ISGuideforExit () || info.type == 7) {
				return;
			}
			// The arrow shows only when CheckBuildUpState returns 3 and that building type's level
			// is 5 or below.
			Upguide.SetActive (CityBuildNeedChecker.CheckBuildUpState (nextLine, null) == 3 && !(Game.CityMgr.BuildLevel ((BuildingType)info.type) > 5));
			// Re-layout runs 0.1 s later through Invoke, so it acts on rows added during this
			// frame; resetPosition must keep its name for this call to work.
			Invoke("resetPosition" , 0.1f);
		}
		/// <summary>
		/// Repositions the requirement table and the scroll view. SetRewardTitle also calls it
		/// right away after each benefit row.
		/// </summary>
		void resetPosition(){
			TopRequireGrid.GetComponent<UITable> ().Reposition ();
			UnMaxPanel.GetComponent<UIScrollView>().RepositionLate();
		}
		
		/// <summary>
		/// Same pooling pattern for plane reward icons, parented under PlaneRewardGrid, with the
		/// prefab cached in AirChipObj.
		/// </summary>
		AirChipItemList GetFreePlaneRewardObj ()
		{
			foreach (AirChipItemList item in totalPlaneReward) {
				if (item != null && !item.gameObject.activeSelf) {
					item.gameObject.SetActive (true);
					return item;
				}
			}
			if (AirChipObj == null)
				AirChipObj = GameAssetCache.LoadPrefab ("Prefabs/Factory/AirChipItemList", false, true, true) as GameObject;
			GameObject itemObj = NGUITools.AddChild (PlaneRewardGrid, AirChipObj);
			AirChipItemList obj = itemObj.GetComponent<AirChipItemList> ();
			totalPlaneReward.Add (obj);
			return obj;
		}

		private GameObject AirChipObj;
		private int objIndex = 0; 
		[HideInInspector]
		public bool QueueTimeState = false;
		/// <summary>
		/// Id of the building shown, compared with the first argument of queue entries.
		/// </summary>
		private int curLandId;
		/// <summary>
		/// Queue bar created lazily by AddQueueTime and reused afterwards.
		/// </summary>
		private QueueTimeBuildList QueueTimeBottom;

		List<PBQueueTimeInfo> buildQueueTimeInfo;

		/// <summary>
		/// Last queue entry matched to this building; QueueTimeFinish compares the finished queue's
		/// type and index against it.
		/// </summary>
		private PBQueueTimeInfo _queueTimeInfo;

		public GameObject Upguide;

		/// <summary>
		/// True while QueTimeMgr.ItemTime is later than server time in seconds. Example: ItemTime
		/// 1000 against 999,500 ms gives 999, which is true. A true result suppresses the
		/// single-queue busy row in Init.
		/// </summary>
		private bool CheckBuildQueueTime ()
		{
			if (Game.QueTimeMgr.ItemTime > Game.GetServerTimeMilliseconds () / 1000) {
				return true;
			}
			
			return false;
		}

		private void SetObjPanel (ResourceType type, int ResourceNum)
		{
			GameObject obj = null;
			obj.GetComponent<BuildingRecourcesItem> ().InitResoureceRequire (type, ResourceNum);
			
			switch (objIndex) {
			case 0:
				obj.transform.localPosition = new Vector3 (-200, 0, 0);
				break;
			case 1:
				obj.transform.localPosition = new Vector3 (0, 0, 0);
				break;
			case 2:
				obj.transform.localPosition = new Vector3 (200, 0, 0);
				break;
			}
			objIndex++;
			
		}

		private void RefreshGold ()
		{

		}

		/// <summary>
		/// The value added is the full column value at level 0, or for type 1. Other types use the
		/// next row minus the row whose id equals level; 500 against 300 gives "+200". Type 1
		/// prefixes text 1124 plus ":", and type 2 prefixes text 1313.
		/// </summary>
		private void SetItemPowerOrHeroXp (int type, int vIndex, int level, ExlRow line, ExlData data)
		{
			if (line == null) {
				return;
			}
			int addNum = 0;
			if (level == 0) {
				addNum = (int)line.GetRowField (vIndex);
			} else {
				ExlRow curRow = data.GetRowById (level);
				if (type == 1) {
					addNum = (int)line.GetRowField (vIndex);
				} else {
					int curNum = (int)curRow.GetRowField (vIndex);
					int toalNum = (int)line.GetRowField (vIndex);
					addNum = toalNum - curNum;
					
				}
			}
			string addStr = "+" + GameCoinUtil.ToQianFenHaoString (addNum);
			if (type == 1) {
				addStr = ExlDataMgr.GetText (1124) + ":" + addStr;
			} else if (type == 2) {
				addStr = ExlDataMgr.GetText (1313) + addStr;
			}
			GetFreeItem ().InitReward (type, addStr);
		}

		/// <summary>
		/// Takes a pooled benefit row, names it with the given type, and passes the already
		/// advanced index; it re-lays out the grid for every row added.
		/// </summary>
		private void SetRewardTitle (string title, string str, string respath, int type)
		{
			BuildingRewardItem item = GetFreeRewardObj ();
			SetName (item.gameObject, type); 
			item.InitReward (title, str, respath, index);
			resetPosition ();
		}

		/// <summary>
		/// Uses the text in column tIndex as a format string and puts the separated value from
		/// column vIndex into it.
		/// </summary>
		private void SetItemReward (int type, int tIndex, int vIndex, ExlRow line)
		{
			string str = line.GetRowField (tIndex).ToString ();
			int addNum = (int)line.GetRowField (vIndex);
			string endStr = string.Format (str, GameCoinUtil.ToQianFenHaoString (addNum));
			GetFreeItem ().InitReward (type, endStr);
		}

		/// <summary>
		/// Same delta rule as SetItemPowerOrHeroXp. With isPercent the delta is divided by 100
		/// using integer division before formatting, so 250 shows as 2.
		/// </summary>
		private void SetItemRewardPer (int type, int tIndex, int vIndex, int level, ExlRow line, ExlData data, bool isPercent = true)
		{
			if (line == null) {
				return;
			}
			string str = line.GetRowField (tIndex).ToString ();
			int addNum = 0;
			if (level == 0) {
				addNum = (int)line.GetRowField (vIndex);
			} else {
				ExlRow curRow = data.GetRowById (level);
				int curNum = (int)curRow.GetRowField (vIndex);
				int toalNum = (int)line.GetRowField (vIndex);
				addNum = toalNum - curNum;
			}

			string endStr = string.Empty;
			if (isPercent) {
				endStr = string.Format (str, GameCoinUtil.ToQianFenHaoString (addNum / 100));
			} else {
				endStr = string.Format (str, GameCoinUtil.ToQianFenHaoString (addNum));
			}
			GetFreeItem ().InitReward (type, endStr);
		}

		[HideInInspector]
		public GameObject
			DetailWindow;

		/// <summary>
		/// Opens the info window and picks the header layout from the building's three info titles,
		/// where "0" means the title is absent. Type 4 always uses three columns; type 3 with all
		/// three titles passes the extra flag. It then lists every row of the building's level
		/// table that matches this server, highlighting the row for the current level.
		/// </summary>
		public void OnClickDetailInfoBtn ()
		{
			if (buildinginfo == null) {
				return;
			}

			ComponentBase uiwnd = WorldUIMain.Instance.OpenUIWindowBase ("Prefabs/InformationUI/InfoUI", 0, 0);
			if (uiwnd == null) {
				return;
			}
			DetailWindow = uiwnd.gameObject;
			InformationUI infoUI = (InformationUI)uiwnd;
			infoUI.ClearChild ();
			int totalNum = 0;
			string desTitle1 = ExlField_Building.GetInfoTitle1 (buildinginfo.type);
			string desTitle2 = ExlField_Building.GetInfoTitle2 (buildinginfo.type);
			string desTitle3 = ExlField_Building.GetInfoTitle3 (buildinginfo.type);

			// When the first title is "0" and the type is not 4, none of these branches runs, so
			// no header is set.
			if (buildinginfo.type == 4) {
				infoUI.SetTitle (3, ExlDataMgr.GetText (1328), desTitle1, desTitle2, string.Empty, true);
			} else if (desTitle1 != "0" && desTitle2 == "0" && desTitle3 == "0") {
				infoUI.SetTitle (2, ExlDataMgr.GetText (1328), desTitle1, string.Empty, string.Empty);
			} else if (desTitle1 != "0" && desTitle2 != "0" && desTitle3 == "0") {
				infoUI.SetTitle (3, ExlDataMgr.GetText (1328), desTitle1, desTitle2);
			} else if (desTitle1 != "0" && desTitle2 != "0" && desTitle3 != "0") {
				if (buildinginfo.type == 3) {
					infoUI.SetTitle (4, ExlDataMgr.GetText (1328), desTitle1, desTitle2, desTitle3, true);
				} else {
					infoUI.SetTitle (4, ExlDataMgr.GetText (1328), desTitle1, desTitle2, desTitle3);
				}
			}

			// Each case reads its own table, turns "0" and "-1" cells into empty text, and passes
			// true for the row whose level equals the building's. Types without a case list no
			// rows.
			switch (buildinginfo.type) {
			case 1:		
				infoUI.SetDesBottom (ExlDataMgr.GetText (5022));
				ExlRow fCenterRow = null;
				int tLevel_4 = 0;
				string infoFCenter1 = string.Empty;
				string infoFCenter2 = string.Empty;
				string infoFCenter3 = string.Empty;
				for (int i = 0; i < ExlDataMgr.BaseUP.GetRowCount(); i++) {
					fCenterRow = ExlDataMgr.BaseUP.GetRowByIndex (i);
					string fCenterServer = fCenterRow.GetRowField (ExlField_BaseUP.ServerID).ToString ();
					if (ExlDataMgr.IsCurrentServer (fCenterServer)) {
						tLevel_4 = (int)fCenterRow.GetRowField (ExlField_BaseUP.Level);
						infoFCenter1 = fCenterRow.GetRowField (ExlField_BaseUP.Info_1).ToString ();
						infoFCenter2 = ExlDataMgr.GetTranslation (fCenterRow.GetRowField (ExlField_BaseUP.Info_2).ToString ());
						infoFCenter3 = ExlDataMgr.GetTranslation (fCenterRow.GetRowField (ExlField_BaseUP.Info_3).ToString ());
						if (infoFCenter1 == "0" || infoFCenter1 == "-1") {
							infoFCenter1 = string.Empty;
						}
						if (infoFCenter2 == "0" || infoFCenter2 == "-1") {
							infoFCenter2 = string.Empty;
						}
						if (infoFCenter3 == "0" || infoFCenter3 == "-1") {
							infoFCenter3 = string.Empty;
						}

						if (tLevel_4 == buildinginfo.level) {
							infoUI.SetInfoValueLabelThreeCenter (tLevel_4.ToString (), infoFCenter1, infoFCenter2, true, false, tLevel_4);
						} else {
							infoUI.SetInfoValueLabelThreeCenter (tLevel_4.ToString (), infoFCenter1, infoFCenter2, false, false, tLevel_4);
						}
					}

				}
				break;
			case 2:
				infoUI.SetDesBottom (ExlDataMgr.GetText (5022));
				ExlRow fOneRow = null;
				int tLevel_1 = 0;
				string info_1One = string.Empty;
				string info_1Two = string.Empty;
				string info_1Three = string.Empty;
				for (int i = 0; i < ExlDataMgr.DockUP.GetRowCount(); i++) {
					fOneRow = ExlDataMgr.DockUP.GetRowByIndex (i);
					string fOneServer = fOneRow.GetRowField (ExlField_DockUP.ServerID).ToString ();
					if (ExlDataMgr.IsCurrentServer (fOneServer)) {
						tLevel_1 = (int)fOneRow.GetRowField (ExlField_DockUP.Level);
						info_1One = fOneRow.GetRowField (ExlField_DockUP.Info_1).ToString ();
						// Info_2 is parsed as a float and multiplied by 100, so 0.05 is shown as
						// "5%".
						info_1Two = ((float.Parse (fOneRow.GetRowField (ExlField_DockUP.Info_2).ToString ()))*100f).ToString()  + "%";
						info_1Three = ExlDataMgr.GetTranslation (fOneRow.GetRowField (ExlField_DockUP.Info_3).ToString ());
						if (info_1One == "0" || info_1One == "-1") {
							info_1One = string.Empty;
						}
						if (info_1Two == "0" || info_1Two == "-1") {
							info_1Two = string.Empty;
						}
						if (info_1Three == "0" || info_1Three == "-1") {
							info_1Three = string.Empty;
						}
						
						if (tLevel_1 == buildinginfo.level) {
							infoUI.SetInfoValueLabelFourCenter (tLevel_1.ToString (), info_1One, info_1Two, info_1Three, true, false, tLevel_1);
						} else {
							infoUI.SetInfoValueLabelFourCenter (tLevel_1.ToString (), info_1One, info_1Two, info_1Three, false, false,tLevel_1);
						}
					}
				}
				break;
			// This case sets no bottom text. It adds a fifth column: the AidTax TaxRate for each
			// row's level, shown as read without scaling.
			case 3:
				ExlRow oneRow = null;
				int tLevel = 0;
				string infoOne = string.Empty;
				string infoTwo = string.Empty;
				string infoThree = string.Empty;
				int rateDB;
				string info_4 = string.Empty;

				for (int i = 0; i < ExlDataMgr.DockArtiUP.GetRowCount(); i++) {
					oneRow = ExlDataMgr.DockArtiUP.GetRowByIndex (i);
					string oneServer = oneRow.GetRowField (ExlField_DockArtiUP.ServerID).ToString ();
					if (ExlDataMgr.IsCurrentServer (oneServer)) {
						tLevel = (int)oneRow.GetRowField (ExlField_DockArtiUP.Level);
						infoOne = oneRow.GetRowField (ExlField_DockArtiUP.Info_1).ToString ();
						infoTwo = ExlDataMgr.GetTranslation(oneRow.GetRowField (ExlField_DockArtiUP.Info_2).ToString ());
						infoThree = ExlDataMgr.GetTranslation (oneRow.GetRowField (ExlField_DockArtiUP.Info_3).ToString ());
						rateDB = (int)oneRow.GetRowField (ExlField_DockArtiUP.Level);
						info_4 = ExlDataMgr.AidTax.GetRowById (rateDB).GetRowField (ExlField_AidTax.TaxRate).ToString ();
						if (infoOne == "0" || infoOne == "-1") {
							infoOne = string.Empty;
						}
						if (infoTwo == "0" || infoTwo == "-1") {
							infoTwo = string.Empty;
						}
						if (infoThree == "0" || infoThree == "-1") {
							infoThree = string.Empty;
						}
						
						if (tLevel == buildinginfo.level) {
							infoUI.SetInfoValueLabelFourCenter (tLevel.ToString (), infoOne, infoTwo, infoThree, info_4, true, false, tLevel);
						} else {
							infoUI.SetInfoValueLabelFourCenter (tLevel.ToString (), infoOne, infoTwo, infoThree, info_4, false, false,tLevel);
						}
					}
				}

				break;
			case 4:		
				infoUI.SetDesBottom (ExlDataMgr.GetText (5024));
				
				ExlRow threeRow = null;
				int tLevel_3 = 0;
				string infoThree1 = string.Empty;
				string infoThree2 = string.Empty;
				for (int i = 0; i < ExlDataMgr.RadarUP.GetRowCount(); i++) {
					threeRow = ExlDataMgr.RadarUP.GetRowByIndex (i);
					string threeServer = threeRow.GetRowField (ExlField_RadarUP.ServerID).ToString ();
					if (ExlDataMgr.IsCurrentServer (threeServer)) {
						tLevel_3 = (int)threeRow.GetRowField (ExlField_RadarUP.Level);
						infoThree1 = ExlDataMgr.GetTranslation(threeRow.GetRowField (ExlField_RadarUP.Info_1).ToString ());
						infoThree2 = ExlDataMgr.GetTranslation(threeRow.GetRowField (ExlField_RadarUP.Info_2).ToString ());
						if (infoThree1 == "0" || infoThree1 == "-1") {
							infoThree1 = string.Empty;
						}
						if (infoThree2 == "0" || infoThree2 == "-1") {
							infoThree2 = string.Empty;
						}
						
						if (tLevel_3 == buildinginfo.level) {
							infoUI.SetInfoValueLabelRadarThreeCenter (tLevel_3.ToString (), infoThree1, infoThree2, true, false, tLevel_3);
						} else {
							infoUI.SetInfoValueLabelRadarThreeCenter (tLevel_3.ToString (), infoThree1, infoThree2, false, false, tLevel_3);
						}
					}
				}
				break;			
			case 6:		
				infoUI.SetDesBottom (ExlDataMgr.GetText (2025));
				
				ExlRow sixRow = null;
				int tLevel_6 = 0;
				string infoSix1 = string.Empty;
				for (int i = 0; i < ExlDataMgr.LabImprovedUP.GetRowCount(); i++) {
					sixRow = ExlDataMgr.LabImprovedUP.GetRowByIndex (i);
					string sixServer = sixRow.GetRowField (ExlField_LabImprovedUP.ServerID).ToString ();
					if (ExlDataMgr.IsCurrentServer (sixServer)) {
						tLevel_6 = (int)sixRow.GetRowField (ExlField_LabImprovedUP.Level);
						infoSix1 = sixRow.GetRowField (ExlField_LabImprovedUP.Info_1).ToString ();
						if (infoSix1 == "0" || infoSix1 == "-1") {
							infoSix1 = string.Empty;
						}
						
						if (tLevel_6 == buildinginfo.level) {
							infoUI.SetInfoValueLabelTwoCenter (tLevel_6.ToString (), infoSix1, true, false, tLevel_6);
						} else {
							infoUI.SetInfoValueLabelTwoCenter (tLevel_6.ToString (), infoSix1, false, false,tLevel_6);
						}
					}
				}
				break;
			// Unlike the other cases, the storehouse text is not blanked when it is "0" or "-1".
			case 7:
				infoUI.SetDesBottom (ExlDataMgr.GetText (2026));
				
				ExlRow sevenRow = null;
				int tLevel_7 = 0;
				string infoSeven1 = string.Empty;
				for (int i = 0; i < ExlDataMgr.StoreHouseUP.GetRowCount(); i++) {
					sevenRow = ExlDataMgr.StoreHouseUP.GetRowByIndex (i);
					string sevenServer = sevenRow.GetRowField (ExlField_StorehouseUP.ServerID).ToString ();
					if (ExlDataMgr.IsCurrentServer (sevenServer)) {
						tLevel_7 = (int)sevenRow.GetRowField (ExlField_StorehouseUP.Level);
						infoSeven1 = ExlDataMgr.GetTranslation(sevenRow.GetRowField (ExlField_StorehouseUP.Info_1).ToString ());

						if (tLevel_7 == buildinginfo.level) {
							infoUI.SetInfoValueLabelTwoCenter (tLevel_7.ToString (), infoSeven1, true, false, tLevel_7);
						} else {
							infoUI.SetInfoValueLabelTwoCenter (tLevel_7.ToString (), infoSeven1, false, false,tLevel_7);
						}
					}
				}
				break;
			case 9:		
				infoUI.SetDesBottom (ExlDataMgr.GetText (5027));
				ExlRow cFactoryRow = null;
				int tLevel_9 = 0;
				string infoFCFactory1 = string.Empty;
				string infoFCFactory2 = string.Empty;
				string infoFCFactory3 = string.Empty;
				for (int i = 0; i < ExlDataMgr.FactoryUP.GetRowCount(); i++) {
					cFactoryRow = ExlDataMgr.FactoryUP.GetRowByIndex (i);
					string cFactoryServer = cFactoryRow.GetRowField (ExlField_FactoryUP.ServerID).ToString ();
					if (ExlDataMgr.IsCurrentServer (cFactoryServer)) {
						tLevel_9 = (int)cFactoryRow.GetRowField (ExlField_FactoryUP.Level);
						infoFCFactory1 = cFactoryRow.GetRowField (ExlField_FactoryUP.Info_1).ToString ();
						infoFCFactory2 = ExlDataMgr.GetTranslation(cFactoryRow.GetRowField (ExlField_FactoryUP.Info_2).ToString ());
						infoFCFactory3 = ExlDataMgr.GetTranslation(cFactoryRow.GetRowField (ExlField_FactoryUP.Info_3).ToString ());
						if (infoFCFactory1 == "0" || infoFCFactory1 == "-1") {
							infoFCFactory1 = string.Empty;
						}
						if (infoFCFactory2 == "0" || infoFCFactory2 == "-1") {
							infoFCFactory2 = string.Empty;
						}
						if (infoFCFactory3 == "0" || infoFCFactory3 == "-1") {
							infoFCFactory3 = string.Empty;
						}
						
						if (tLevel_9 == buildinginfo.level) {
							infoUI.SetInfoValueLabelThreeCenter (tLevel_9.ToString (), infoFCFactory1, infoFCFactory2, true, false, tLevel_9);
						} else {
							infoUI.SetInfoValueLabelThreeCenter (tLevel_9.ToString (), infoFCFactory1, infoFCFactory2, false, false, tLevel_9);
						}
					}
				}
				break;	
			case 10:		
				infoUI.SetDesBottom (ExlDataMgr.GetText (5028));
				ExlRow rBuildingRow = null;
				int tLevel_10 = 0;
				string infoBuilding1 = string.Empty;
				string infoBuilding2 = string.Empty;
				string infoBuilding3 = string.Empty;
				// Reactor, oil rig and power plant tables are read through the shared
				// ExlField_BuildingUpgradeCommon column set.
				for (int i = 0; i < ExlDataMgr.NuclearReactorUP.GetRowCount(); i++) {
					rBuildingRow = ExlDataMgr.NuclearReactorUP.GetRowByIndex (i);
					string rBuildingServer = rBuildingRow.GetRowField (ExlField_BuildingUpgradeCommon.ServerID).ToString ();
					if (ExlDataMgr.IsCurrentServer (rBuildingServer)) {
						tLevel_10 = (int)rBuildingRow.GetRowField (ExlField_BuildingUpgradeCommon.Level);
						infoBuilding1 = rBuildingRow.GetRowField (ExlField_BuildingUpgradeCommon.Info_1).ToString ();
						infoBuilding2 = rBuildingRow.GetRowField (ExlField_BuildingUpgradeCommon.Info_2).ToString ();
						infoBuilding3 = rBuildingRow.GetRowField (ExlField_BuildingUpgradeCommon.Info_3).ToString ();
						if (infoBuilding1 == "0" || infoBuilding1 == "-1") {
							infoBuilding1 = string.Empty;
						}
						if (infoBuilding2 == "0" || infoBuilding2 == "-1") {
							infoBuilding2 = string.Empty;
						}
						if (infoBuilding3 == "0" || infoBuilding3 == "-1") {
							infoBuilding3 = string.Empty;
						}
						
						if (tLevel_10 == buildinginfo.level) {
							infoUI.SetInfoValueLabelThreeCenter (tLevel_10.ToString (), infoBuilding1, infoBuilding2, true, false, tLevel_10);
						} else {
							infoUI.SetInfoValueLabelThreeCenter (tLevel_10.ToString (), infoBuilding1, infoBuilding2, false, false,tLevel_10);
						}
					}
				}
				break;
			case 11:
				infoUI.SetDesBottom (ExlDataMgr.GetText (5029));
				ExlRow oilBuildingRow = null;
				int tLevel_11 = 0;
				string infoOilBuilding1 = string.Empty;
				string infoOilBuilding2 = string.Empty;
				string infoOilBuilding3 = string.Empty;
				for (int i = 0; i < ExlDataMgr.OilRigUP.GetRowCount(); i++) {
					oilBuildingRow = ExlDataMgr.OilRigUP.GetRowByIndex (i);
					string oilBuildingServer = oilBuildingRow.GetRowField (ExlField_BuildingUpgradeCommon.ServerID).ToString ();
					if (ExlDataMgr.IsCurrentServer (oilBuildingServer)) {
						tLevel_11 = (int)oilBuildingRow.GetRowField (ExlField_BuildingUpgradeCommon.Level);
						infoOilBuilding1 = oilBuildingRow.GetRowField (ExlField_BuildingUpgradeCommon.Info_1).ToString ();
						infoOilBuilding2 = oilBuildingRow.GetRowField (ExlField_BuildingUpgradeCommon.Info_2).ToString ();
						infoOilBuilding3 = ExlDataMgr.GetTranslation(oilBuildingRow.GetRowField (ExlField_BuildingUpgradeCommon.Info_3).ToString ());
						if (infoOilBuilding1 == "0" || infoOilBuilding1 == "-1") {
							infoOilBuilding1 = string.Empty;
						}
						if (infoOilBuilding2 == "0" || infoOilBuilding2 == "-1") {
							infoOilBuilding2 = string.Empty;
						}
						if (infoOilBuilding3 == "0" || infoOilBuilding3 == "-1") {
							infoOilBuilding3 = string.Empty;
						}
						
						if (tLevel_11 == buildinginfo.level) {
							infoUI.SetInfoValueLabelFourCenter (tLevel_11.ToString (), infoOilBuilding1, infoOilBuilding2, infoOilBuilding3, true, false, tLevel_11);
						} else {
							infoUI.SetInfoValueLabelFourCenter (tLevel_11.ToString (), infoOilBuilding1, infoOilBuilding2, infoOilBuilding3, false, false,tLevel_11);
						}
					}
				}
				break;		
			case 12:
				infoUI.SetDesBottom (ExlDataMgr.GetText (5030));
				ExlRow powerBuildingRow = null;
				int tLevel_12 = 0;
				string infoPBuilding1 = string.Empty;
				string infoPBuilding2 = string.Empty;
				string infoPBuilding3 = string.Empty;
				for (int i = 0; i < ExlDataMgr.PowerPlantUP.GetRowCount(); i++) {
					powerBuildingRow = ExlDataMgr.PowerPlantUP.GetRowByIndex (i);
					string powerBuildingServer = powerBuildingRow.GetRowField (ExlField_BuildingUpgradeCommon.ServerID).ToString ();
					if (ExlDataMgr.IsCurrentServer (powerBuildingServer)) {
						tLevel_12 = (int)powerBuildingRow.GetRowField (ExlField_BuildingUpgradeCommon.Level);
						infoPBuilding1 = powerBuildingRow.GetRowField (ExlField_BuildingUpgradeCommon.Info_1).ToString ();
						infoPBuilding2 = powerBuildingRow.GetRowField (ExlField_BuildingUpgradeCommon.Info_2).ToString ();
						infoPBuilding3 = ExlDataMgr.GetTranslation(powerBuildingRow.GetRowField (ExlField_BuildingUpgradeCommon.Info_3).ToString ());
						if (infoPBuilding1 == "0" || infoPBuilding1 == "-1") {
							infoPBuilding1 = string.Empty;
						}
						if (infoPBuilding2 == "0" || infoPBuilding2 == "-1") {
							infoPBuilding2 = string.Empty;
						}
						if (infoPBuilding3 == "0" || infoPBuilding3 == "-1") {
							infoPBuilding3 = string.Empty;
						}
						
						if (tLevel_12 == buildinginfo.level) {
							infoUI.SetInfoValueLabelFourCenter (tLevel_12.ToString (), infoPBuilding1, infoPBuilding2, infoPBuilding3, true, false, tLevel_12);
						} else {
							infoUI.SetInfoValueLabelFourCenter (tLevel_12.ToString (), infoPBuilding1, infoPBuilding2, infoPBuilding3, false, false,tLevel_12);
						}
					}
				}
				
				
				break;
			case 31:
				infoUI.SetDesBottom (ExlDataMgr.GetText (5031));
				ExlRow bbShipyardRow = null;
				int tLevel_31 = 0;
				string infoBBShipyard1 = string.Empty;
				string infoBBShipyard2 = string.Empty;
				string infoBBShipyard3 = string.Empty;
				for (int i = 0; i < ExlDataMgr.BBShipyardUP.GetRowCount(); i++) {
					bbShipyardRow = ExlDataMgr.BBShipyardUP.GetRowByIndex (i);
					string BBShipyardServer = bbShipyardRow.GetRowField (ExlField_BBShipyardUP.ServerID).ToString ();
					if (ExlDataMgr.IsCurrentServer (BBShipyardServer)) {
						tLevel_31 = (int)bbShipyardRow.GetRowField (ExlField_BBShipyardUP.Level);
						infoBBShipyard1 = bbShipyardRow.GetRowField (ExlField_BBShipyardUP.Info_1).ToString ();
						infoBBShipyard2 = bbShipyardRow.GetRowField (ExlField_BBShipyardUP.Info_2).ToString ();
						infoBBShipyard3 = ExlDataMgr.GetTranslation(bbShipyardRow.GetRowField (ExlField_BBShipyardUP.Info_3).ToString ());
						if (infoBBShipyard1 == "0" || infoBBShipyard1 == "-1") {
							infoBBShipyard1 = string.Empty;
						}
						if (infoBBShipyard2 == "0" || infoBBShipyard2 == "-1") {
							infoBBShipyard2 = string.Empty;
						}
						if (infoBBShipyard3 == "0" || infoBBShipyard3 == "-1") {
							infoBBShipyard3 = string.Empty;
						}
						
						if (tLevel_31 == buildinginfo.level) {
							infoUI.SetInfoValueLabelFourCenter (tLevel_31.ToString (), infoBBShipyard1, infoBBShipyard2, infoBBShipyard3, true, false, tLevel_31);
						} else {
							infoUI.SetInfoValueLabelFourCenter (tLevel_31.ToString (), infoBBShipyard1, infoBBShipyard2, infoBBShipyard3, false, false,tLevel_31);
						}
					}
				}
				break;
			case 32:
				infoUI.SetDesBottom (ExlDataMgr.GetText (5032));
				ExlRow CCShipyardRow = null;
				int tLevel_32 = 0;
				string infoCCShipyard1 = string.Empty;
				string infoCCShipyard2 = string.Empty;
				string infoCCShipyard3 = string.Empty;
				for (int i = 0; i < ExlDataMgr.CCShipyardUP.GetRowCount(); i++) {
					CCShipyardRow = ExlDataMgr.CCShipyardUP.GetRowByIndex (i);
					string CCShipyardServer = CCShipyardRow.GetRowField (ExlField_CCShipyardUP.ServerID).ToString ();
					if (ExlDataMgr.IsCurrentServer (CCShipyardServer)) {
						tLevel_32 = (int)CCShipyardRow.GetRowField (ExlField_CCShipyardUP.Level);
						infoCCShipyard1 = CCShipyardRow.GetRowField (ExlField_CCShipyardUP.Info_1).ToString ();
						infoCCShipyard2 = CCShipyardRow.GetRowField (ExlField_CCShipyardUP.Info_2).ToString ();
						infoCCShipyard3 = ExlDataMgr.GetTranslation(CCShipyardRow.GetRowField (ExlField_CCShipyardUP.Info_3).ToString ());
						if (infoCCShipyard1 == "0" || infoCCShipyard1 == "-1") {
							infoCCShipyard1 = string.Empty;
						}
						if (infoCCShipyard2 == "0" || infoCCShipyard2 == "-1") {
							infoCCShipyard2 = string.Empty;
						}
						if (infoCCShipyard3 == "0" || infoCCShipyard3 == "-1") {
							infoCCShipyard3 = string.Empty;
						}
						
						if (tLevel_32 == buildinginfo.level) {
							infoUI.SetInfoValueLabelFourCenter (tLevel_32.ToString (), infoCCShipyard1, infoCCShipyard2, infoCCShipyard3, true, false, tLevel_32);
						} else {
							infoUI.SetInfoValueLabelFourCenter (tLevel_32.ToString (), infoCCShipyard1, infoCCShipyard2, infoCCShipyard3, false, false, tLevel_32);
						}
					}
				}
				break;
			case 33:
				infoUI.SetDesBottom (ExlDataMgr.GetText (5033));
				ExlRow DDShipyardRow = null;
				int tLevel_33 = 0;
				string infoDDShipyard1 = string.Empty;
				string infoDDShipyard2 = string.Empty;
				string infoDDShipyard3 = string.Empty;
				for (int i = 0; i < ExlDataMgr.DDShipyardUP.GetRowCount(); i++) {
					DDShipyardRow = ExlDataMgr.DDShipyardUP.GetRowByIndex (i);
					string DDShipyardServer = DDShipyardRow.GetRowField (ExlField_DDShipyardUP.ServerID).ToString ();
					if (ExlDataMgr.IsCurrentServer (DDShipyardServer)) {
						tLevel_33 = (int)DDShipyardRow.GetRowField (ExlField_DDShipyardUP.Level);
						infoDDShipyard1 = DDShipyardRow.GetRowField (ExlField_DDShipyardUP.Info_1).ToString ();
						infoDDShipyard2 = DDShipyardRow.GetRowField (ExlField_DDShipyardUP.Info_2).ToString ();
						infoDDShipyard3 = ExlDataMgr.GetTranslation (DDShipyardRow.GetRowField (ExlField_DDShipyardUP.Info_3).ToString ());
						if (infoDDShipyard1 == "0" || infoDDShipyard1 == "-1") {
							infoDDShipyard1 = string.Empty;
						}
						if (infoDDShipyard2 == "0" || infoDDShipyard2 == "-1") {
							infoDDShipyard2 = string.Empty;
						}
						if (infoDDShipyard3 == "0" || infoDDShipyard3 == "-1") {
							infoDDShipyard3 = string.Empty;
						}
						
						if (tLevel_33 == buildinginfo.level) {
							infoUI.SetInfoValueLabelFourCenter (tLevel_33.ToString (), infoDDShipyard1, infoDDShipyard2, infoDDShipyard3, true, false, tLevel_33);
						} else {
							infoUI.SetInfoValueLabelFourCenter (tLevel_33.ToString (), infoDDShipyard1, infoDDShipyard2, infoDDShipyard3, false, false, tLevel_33);
						}
					}
				}
				break;
			}
			infoUI.Repositionlater ();
		}

		/// <summary>
		/// Sends the same guide request as SendGuide, but immediately and without the
		/// CanSendForGuide check.
		/// </summary>
		public void ClickToGuide ()
		{
        Game.C2CGuide();
        }
    }
