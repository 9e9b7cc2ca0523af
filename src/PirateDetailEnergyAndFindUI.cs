/*
 * Drives four pirate panels built on NGUI. PirateDetailUI fills a carrier name, a health label,
 * plane slots, ship slots and, for PVE rows, boost entries, all from one table row. PirateEnergyUI
 * shows the player's attack energy against a configured maximum and counts down recovery in a
 * coroutine. PirateFindBtn decides whether the search button is visible and blinks a guide finger
 * from Update. PirateFindEditUI lets the player pick a pirate type and level, or a resource type
 * and level, on two centring scroll lists, and sends the choice to the server in Close.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// 海盗详细面板
/// </summary>
public class PirateDetailUI : ComponentBase
{
	public UILabel ACName;
	public UISlider ACBlood;
	public UILabel BloodLabel;
	/// <summary>
	/// InitPirateDetailUI indexes slots 0 to 2 directly, so at least three slots must be assigned;
	/// InitPvePirateDetailUI walks every assigned slot.
	/// </summary>
	public DockSelectACPlaneList[] Planes;
	/// <summary>
	/// Each ship's GridID is 1-based: GridID 1 reads Cell[0] in InitPirateDetailUI.
	/// </summary>
	public DockFormationShip[]     Ships;

	public UITable bootsGrid;

	/// <summary>
	/// These four lists hold numeric strings that are read with int.Parse per slot, and each PVE
	/// init replaces them whole rather than appending.
	/// </summary>
	private List<string> planeId = new List<string>();
	private List<string> planeLv = new List<string>();
	private List<string> shipId = new List<string>();
	private List<string> shipNum = new List<string>();
	/// <summary>
	/// Template prefab loaded in InitPvePirateDetailUI before GetItemBoots clones it into
	/// bootsGrid.
	/// </summary>
	private GameObject bootsItem;
	/// <summary>
	/// Boost entries spawned under bootsGrid, with index i matching pair i of the row's boost
	/// lists.
	/// </summary>
	private List<PvePirateDetailBoots> bootsList = new List<PvePirateDetailBoots>();

	/// <summary>
	/// 显示海盗界面详情
	/// </summary>
	public void InitPirateDetailUI(ExlRow line)
	{
		// The same CV_Command value is passed to SetACDetail and also becomes the count shown on
		// every occupied ship slot.
		int command = (int)line.GetRowField(ExlField_PirateData.CV_Command);
		SetACDetail((int)line.GetRowField(ExlField_PirateData.CV_LV), (int)line.GetRowField (ExlField_PirateData.CV_ID), command);
		BloodLabel.text = GameCoinUtil.ToQianFenHaoString((int)line.GetRowField(ExlField_PirateData.CV_HP));

		// Plane slot i reads Cell[i] for its id and the matching LevelN field for its level.
		Planes[0].InitPlaneInPirate((int)line.GetRowField(ExlField_PirateData.Cell[0]), (int)line.GetRowField(ExlField_PirateData.Level1));
		Planes[1].InitPlaneInPirate((int)line.GetRowField(ExlField_PirateData.Cell[1]), (int)line.GetRowField(ExlField_PirateData.Level2));
		Planes[2].InitPlaneInPirate((int)line.GetRowField(ExlField_PirateData.Cell[2]), (int)line.GetRowField(ExlField_PirateData.Level3));

		for (int i = 0; i < Ships.Length; i++)
		{
			// GridID is 1-based, so it is shifted down by one to index Cell; a cell value of -1
			// marks an empty slot, which gets count 0.
			Ships[i].ShipId = (int)line.GetRowField(ExlField_PirateData.Cell[Ships[i].GridID - 1]);
			if (Ships[i].ShipId == -1)
			{
				Ships[i].ShipNum = 0;
			} 
			else
			{
				Ships[i].ShipNum = command;
			}
			Ships[i].InitWarShipDetail(true);
		}
	}

	/// <summary>
	/// 显示PVE海盗界面详情
	/// </summary>
	public void InitPvePirateDetailUI(ExlRow line)
	{
		// A null row returns at once and leaves whatever the panel showed before.
		if(line == null)
		{
			return;
		}

		// Old boost objects are destroyed and the list is emptied so the boosts are rebuilt for
		// this row only.
		if(bootsList !=null && bootsList.Count > 0)
		{
			bootsList.Clear();
		}
		if(bootsGrid != null){
			NGUITools.ClearChildren(bootsGrid.transform,false);
		}
		bootsList.Clear();

		SetACDetail((int)line.GetRowField(ExlField_PVESubsection.CV_LV), (int)line.GetRowField (ExlField_PVESubsection.CVID));
		BloodLabel.text = GameCoinUtil.ToQianFenHaoString((int)line.GetRowField(ExlField_PVESubsection.CV_HP));

		int orderId = (int)line.GetRowField(ExlField_PVESubsection.OrderId);
		// Plane ids and levels come as parallel string lists keyed by the row's OrderId, so entry
		// i of one pairs with entry i of the other.
		planeId = ExlField_PVESubsection.GetSubsectionInfoList(orderId,ExlField_PVESubsection.Plane);
		planeLv = ExlField_PVESubsection.GetSubsectionInfoList(orderId,ExlField_PVESubsection.PlaneLv);

		for (int i = 0; i < Planes.Length; i++)
		{
			// A single-entry list is read as "no planes" and each slot is cleared with (0,0).
			// Otherwise slot i reads entry i, and an id of -1 also clears it. For example, ids
			// "-1,7,9" with levels "0,3,4" leave slot 0 empty and show plane 7 at level 3.
			if(planeId.Count == 1){
				Planes[i].InitPlaneInPirate(0,0);
			}else{
				if(int.Parse(planeId[i]) != -1){
					Planes[i].InitPlaneInPirate(int.Parse(planeId[i]), int.Parse(planeLv[i]));
				}else{
					Planes[i].InitPlaneInPirate(0,0);
				}
			}

		}

		shipId = ExlField_PVESubsection.GetSubsectionInfoList(orderId,ExlField_PVESubsection.ShipIDs);
		shipNum = ExlField_PVESubsection.GetSubsectionInfoList(orderId,ExlField_PVESubsection.ShipNums);

		for (int k = 0; k < Ships.Length; k++)
		{
			// The same single-entry rule applies to ships; in that case every slot gets count 0.
			if(shipId.Count == 1){
				Ships[k].ShipNum = 0;
				Ships[k].InitWarShipDetail(true);
			}else{
				Ships[k].ShipId = int.Parse(shipId[k]);

				if (Ships[k].ShipId == -1)
				{
					Ships[k].ShipNum = 0;
				} 
				else
				{
					// The count comes from the ShipNums list at the same index as the id.
					Ships[k].ShipNum = int.Parse(shipNum[k]);
				}
				Ships[k].InitWarShipDetail(true);
			}
		}

		// The template must be loaded before GetItemBoots, which clones it for each boost.
		bootsItem = (GameObject)GameAssetCache.LoadPrefab("Prefabs/PVE/PvePirateDetailBoots", false, true, true);
		GetItemBoots(line);
	}

	/// <summary>
	/// 显示海盗强化项
	/// </summary>
	private void GetItemBoots(ExlRow line)
	{
		if(line !=null){
			// BoostsID and BoostsNum are '|'-separated parallel lists; pair i gives one boost id
			// and its amount.
			string bootsIds = line.GetRowField(ExlField_PVESubsection.BoostsID).ToString();
			string bootsNums = line.GetRowField(ExlField_PVESubsection.BoostsNum).ToString();

			string[] arrIds = bootsIds.Split(new char[]{'|'});
    		string[] arrNums = bootsNums.Split(new char[]{'|'});

			for(int i = 0 ; i < arrIds.Length ; i++){
				// Ids without a matching amount are skipped. For example, "3|5|9" with "1|2"
				// yields two entries, (3,1) and (5,2).
				if (i >= arrNums.Length) {
					continue;
				}else{
					if(i < bootsList.Count){
						bootsList[i].gameObject.SetActive(true);
						bootsList[i].Init(int.Parse(arrIds[i]),int.Parse(arrNums[i]));
					}else{
						if(bootsGrid !=null){
							// New entries are only created while bootsGrid is assigned; each is
							// cloned from bootsItem and added to bootsList in order.
							GameObject bootsObj = NGUITools.AddChild(bootsGrid.gameObject,bootsItem);
							PvePirateDetailBoots boots = bootsObj.GetComponent<PvePirateDetailBoots>();
							bootsList.Add(boots);

							boots.Init(int.Parse(arrIds[i]),int.Parse(arrNums[i]));
						}
					}
				}
			}

			// Lays out the spawned entries in the table after they are all added.
			bootsGrid.Reposition();

		}
	}

	/// <summary>
	/// 设置AC模型 详情
	/// </summary>
	private void SetACDetail(int level,int ACID,int Commond)
	{
		// The name label is the carrier's translated name, a space, a fixed text entry and the
		// level appended as a number. Its colour comes from the carrier's quality through DockMgr.
		var row = ExlDataMgr.CVData.GetRowById(ACID);
		ACName.text = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_CVData.CVName).ToString()) + " "+ ExlDataMgr.GetText(2000051)+level;
		ACName.color = Game.DockMgr.GetQualityColor((int)row.GetRowField(ExlField_CVData.CVQuality_New));

		int CVQuality_New = (int)row.GetRowField(ExlField_CVData.CVQuality_New);

		//切换至海盗前，先设置其血量	
		ACBlood.value = 1f;

	}
	/// <summary>
	/// Overload used by the PVE path, which has no command value.
	/// </summary>
	private void SetACDetail(int level,int ACID)
	{
		var row = ExlDataMgr.CVData.GetRowById(ACID);
		ACName.text = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_CVData.CVName).ToString()) + " "+ ExlDataMgr.GetText(2000051)+level;
		ACName.color = Game.DockMgr.GetQualityColor((int)row.GetRowField(ExlField_CVData.CVQuality_New));

		int CVQuality_New = (int)row.GetRowField(ExlField_CVData.CVQuality_New);

		//切换至海盗前，先设置其血量	
		ACBlood.value = 1f;
	}

	/// <summary>
	/// 关闭海盗详细界面
	/// </summary>
	public void Close()
	{
		// Closes the window through WorldUIMain.
		WorldUIMain.Instance.CloseWindowsBase();
	}
}

/// <summary>
/// 海盗出击力
/// </summary>
public class PirateEnergyUI : ComponentBase
{
	/// <summary>
	/// Shows the item with id ItemID and refreshes its count when that item changes.
	/// </summary>
	public ItemInfo ItemList;
	public UILabel title;
	public UILabel EnergyTips;
	public UILabel EnergyNumLabel;
	public UILabel EnergyNum;
	public UILabel EnergyTime;
	public UISlider EnergySlider;

	/// <summary>
	/// Set in Awake, so it is ready before OnEnable runs InitPirateEnergyUI.
	/// </summary>
	private int ItemID;
	/// <summary>
	/// NGUI inline colour tags; SetTime closes the first colour run with "[-]".
	/// </summary>
	private string Blue = "[5E838D]";
	private string LightBlue = "[CEE9FF]";

	void Awake()
	{
		ItemID = 207;
	}

	/// <summary>
	/// Refreshes first and then subscribes. OnDisable removes both handlers, so reopening the panel
	/// does not stack duplicate handlers.
	/// </summary>
	void OnEnable()
	{
		InitPirateEnergyUI();
		Game.Instance.ItemUpdate += ItemS2CUpdate;
		Game.Instance.UpdateAttackPirateEvent += SetEnergy;

	}

	void OnDisable()
	{
		Game.Instance.ItemUpdate -= ItemS2CUpdate;
		Game.Instance.UpdateAttackPirateEvent -= SetEnergy;
	}

	/// <summary>
	/// Item updates for any other id are ignored.
	/// </summary>
	private void ItemS2CUpdate(int itemId)
	{
		if(ItemID == itemId)
		{
			ItemList.InitSingleNum();
		}
	}

	/// <summary>
	/// 点击关闭按钮
	/// </summary>
	public void Close()
	{
		WorldUIMain.Instance.CloseWindowsBase();
	}

	/// <summary>
	/// 初始化界面
	/// </summary>
	private void InitPirateEnergyUI()
	{
		ItemList.InitSingleItem(ItemID);
		title.text = ExlDataMgr.GetText(2000351);
		EnergyTips.text = ExlDataMgr.GetText(2000352);
		EnergyNumLabel.text = ExlDataMgr.GetText(2000353);
		SetEnergy();

	}

	/// <summary>
	/// 设置出击力
	/// </summary>
	private void SetEnergy()
	{
		// The maximum is parsed from game config entry 153, argument 1; int.Parse throws if that
		// text is not a number.
		int current = Game.PirateMgr.AttackEnergy;
		int max = int.Parse(ExlField_GameConfig.GetArg1(153));

		EnergyNum.text = current + "/" + max;
		// For example, 7 energy of 10 gives a slider of 0.7 and starts the countdown; at 10 of 10
		// the slider is 1 and the timer text is cleared.
		EnergySlider.value = current / (float)max;
		if (EnergySlider.value < 1f)
		{
			// SetEnergy also runs on every UpdateAttackPirateEvent, so any earlier countdown is
			// stopped before a fresh one starts.
			StopAllCoroutines();
			StartCoroutine(SetTime());
		}else{
			EnergyTime.text = string.Empty;
		}
	}

	/// <summary>
	/// 设置倒计时
	/// </summary>
	/// <returns>The time.</returns>
	private IEnumerator SetTime()
	{
		// Takes a snapshot of the manager's remaining seconds and then counts down locally with
		// unscaled frame time.
		float time = Game.PirateMgr.EnergyRecoverCountDown;

		string temp = ExlDataMgr.GetText(2000354);
		while (time >= 0f)
		{
			// Ends early once a later SetEnergy has filled the slider.
			if (EnergySlider.value >= 1f)
			{
				EnergyTime.text = string.Empty;
				yield break;
			}
			// Renders the fixed prefix in Blue and the formatted remaining time in LightBlue.
			EnergyTime.text = Blue + temp + "[-]" + LightBlue + DateTimeExtend.ToSmartTimeFormatString((int)time);
			time -= RealTime.deltaTime;
			// Waits one frame per tick; the loop ends once time drops below zero and leaves the
			// last text in place.
			yield return 0;
		}

	}
}

/// <summary>
/// 海盗查看按钮
/// </summary>
public class PirateFindBtn : MonoBehaviour
{
	public  GameObject Finger;
	public  GameObject Effect;
	//是否解锁搜寻功能
	private bool Unlocked;

	/// <summary>
	/// Seconds left in the current blink phase of the finger.
	/// </summary>
	private float CountDown;//倒计时 控制显示时间
	/// <summary>
	/// Length of one full blink cycle. The visible phase lasts ShowTime and the hidden phase lasts
	/// AllTime minus ShowTime, so AllTime 5 and ShowTime 2 give 2 s shown and 3 s hidden.
	/// </summary>
	private float AllTime;
	private float ShowTime;
	private int ShowLv;//功能显示条件军团等级

	//是否开始倒计时
	private bool StartCountDown;
	/// <summary>
	/// Current blink phase, flipped each time CountDown drops below zero.
	/// </summary>
	private bool IfShowFinger;

	private PirateFindBtn Instance; 

	void Awake()
	{
		Instance = this;
		// Both values are parsed from game config entry 100, arguments 2 and 3; float.Parse throws
		// on text that is not a number.
		AllTime = float.Parse(ExlField_GameConfig.GetArg2(100));
		ShowTime = float.Parse(ExlField_GameConfig.GetArg3(100));
	}
	void OnEnable()
	{
		// Evaluates once on enable and again on each main-city data event.
		SetFingerAndGuideEffect();
		Game.Instance.MainCityDataEvt += SetFingerAndGuideEffect;;
	}

	void OnDisable()
	{
		Game.Instance.MainCityDataEvt -= SetFingerAndGuideEffect;
	}

	private void SetFingerAndGuideEffect()
	{
		// The finger is hidden first, so every early return leaves it hidden.
		Finger.SetActive(false);
		if(UIGuideMgr.Instance != null && UIGuideMgr.Instance.ISGuideforExit())
		{
			return;
		}
		if(Game.PirateMgr.GetIfHaveTargetPirate())
		{
			return;
		}
		// If SectionTaskBtn has no instance, the finger stays hidden and StartCountDown keeps its
		// previous value.
		if(SectionTaskBtn.Instance != null)
		{
			int Tasktype = SectionTaskBtn.Instance.GetTaskTypeByID();
			//海盗引导
			if(Tasktype == 4026)
			{
				StartCountDown = true;
				Finger.SetActive(true);
				WorldUIMain.Instance.SetGoHomWeakGuide(false);
				// The first timed phase after a start lasts ShowTime.
				CountDown = ShowTime;
			}
			else
			{
				StartCountDown = false;
				return;
			}
		}
	}
	void Update()
	{
		//搜寻海盗引导手指控制
		if(StartCountDown)
		{
			// Uses unscaled real time, so the blink keeps running when the game time scale
			// changes.
			CountDown -= RealTime.deltaTime;
			
			if (CountDown < 0) 
			{
				IfShowFinger = !IfShowFinger;
				
				if (IfShowFinger)
				{
					CountDown = ShowTime;
				}
				else
				{
					CountDown = AllTime - ShowTime;
				}
				// The phase timer keeps cycling even while the guide blocks showing the finger;
				// only the visibility update is skipped.
				if(UIGuideMgr.Instance != null && !UIGuideMgr.Instance.ISGuideforExit()) 
				{
					Finger.SetActive(IfShowFinger);
				}   
			}
		}
	}
	
	/// <summary>
	/// Stops the blink cycle and hides the finger; ClickFindPirate calls it once the find window
	/// has opened.
	/// </summary>
	public void HideFingerAndEffect()
	{
		StartCountDown = false;
		Finger.SetActive(false);
	}
	
	/// <summary>
	/// 判断是否开启海盗搜寻功能
	/// </summary>
	public void JudgeIfShowBtn()
	{
		//主线任务完成海盗搜寻
		if(Game.QuestMgr.IfUnlockFindPirateBtn())
		{
			// Unlocked is only ever set to true here, so once either condition passes it stays
			// true for this component's lifetime.
			Unlocked = true;
		}
		
		//军团等级攻击搜寻
		if(Game.CityMgr.BuildLevel(BuildingType.CVBase) >= int.Parse(ExlField_GameConfig.GetArg4(109).ToString())) 
		{
			// Also unlocks when the CVBase building level reaches the threshold in game config
			// entry 109, argument 4.
			Unlocked = true;
		}
		
		//设置该按钮是否显示
		if(Game.CrossServerMgr.IsCrossServer)
		{
			//跨服
			SetPirateBtnFalse();
		}else if(Game.LeagueMatchMgr.GetJoinState()){
			//军团战
			SetPirateBtnFalse();
		}
		else
		{
			//正常状态
			gameObject.SetActive(Unlocked);
		}
	}
	
	//设置海盗按钮隐藏
	public void SetPirateBtnFalse()
	{
		// Hides the button even when it is unlocked; JudgeIfShowBtn uses this during cross-server
		// or league-match state.
		gameObject.SetActive(false);
	}
	
	/// <summary>
	/// 点击搜寻海盗界面
	/// </summary>
	public void ClickFindPirate()
	{
		// 跨服状态不可以搜寻
		if(Game.CrossServerMgr.IsCrossServer)
		{
			Game.CrossServerMgr.PushMessage();
			return;
		}
		if(Game.LeagueMatchMgr.GetJoinState()){
			Game.LeagueMatchMgr.ErrorTip(1);
			return;
		}
		
		// The returned component is cast to PirateFindUI, so the prefab's window component must be
		// that type; the finger is hidden only when a window actually opens.
		ComponentBase comoboBase = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Pirate/PirateFindUI",0);
		if(comoboBase != null)
		{
			PirateFindUI findUI =(PirateFindUI) comoboBase;
			findUI.InitPirateFindUI();
			HideFingerAndEffect();
		}	
	}	
}

/// <summary>
/// 海盗搜索编辑UI
/// </summary>
public class PirateFindEditUI : ComponentBase 
{
	/// <summary>
	/// Its sprite name is built from the formation id.
	/// </summary>
	public UISprite Nember;
	public UILabel  Title;
	
	/// <summary>
	/// LeftTable centres on a pirate type, RightTable centres on a level row, and Right wraps and
	/// sorts the level rows.
	/// </summary>
	public UICenterOnChild LeftTable;
	public UICenterOnChild RightTable;
	public UIWrapContent Right;
	/// <summary>
	/// Entry i stands for PirateType i + 1.
	/// </summary>
	public GameObject[] Lefts;	
	
	private GameObject FindPirateLvPrefab;
	/// <summary>
	/// Level row that RightTable should centre on after a rebuild.
	/// </summary>
	private GameObject RightCenterObj;
	private int PirateType = 1;
	private int PirateLV = 5;
	/// <summary>
	/// Level rows currently under RightTable, rebuilt by each InitPirateFindEditUI2 or
	/// InitResFindEditUI2 call.
	/// </summary>
	private List<PirateFindLv> LvList = new List<PirateFindLv>();
	private int FormationID;
	
	/// <summary>
	/// Entry i stands for resource type i + 7, so the default _resType of 7 is the first entry.
	/// </summary>
	public GameObject[] ResItems;
	public UICenterOnChild LeftTableRes;
	private int _resType = 7;
	private int _resLV = 1;
	/// <summary>
	/// Last and current y of RightTable's parent, compared each frame to detect scrolling.
	/// </summary>
	private float LastY;
	private float CurrentY;
	
	private Color Blue = new Color(94f/255f,131f/255f,141f/255f,255f/255f);
	/// <summary>
	/// A value of -1 means no pending first selection. The Init methods set these values, and
	/// SetLeftCenter, SetLeftCenterRes, InitType and InitTypeRes consume them.
	/// </summary>
	private int FristPirateType = -1;
	private int FristPirateLV = -1;
	private int _fristResType = -1;
	private int _fristResLV = -1;
	
	private List<GameObject> _openResItems = new List<GameObject>();
	void Awake()
	{	
		FindPirateLvPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Pirate/PirateFindLv", false, true, true);
		for(int i =0 ;i < Lefts.Length ;i++)
		{
			// Labels each left entry with the type name found from the pirate id for type index i.
			Lefts[i].GetComponentInChildren<UILabel>().text = ExlField_PirateData.GetPirateTypeName(ExlField_PirateData.GetPirateID(i,10));
		}

		if(Game.AndroidBackBtnMgr != null) {
			// Registers Cancle for the Android back button; OnDisable pops it again.
			Game.AndroidBackBtnMgr.PushUI(this, Cancle);
		}

		InitResInfos();
	}

	void Update()
	{
		InitLevelInUpdate();
	}
	
	void OnEnable()
	{
		// In resource mode, LeftTableRes drives both the resource type and the level pick through
		// InitResLevel.
		LeftTable.onFinished += InitType;
		RightTable.onFinished += InitLevel;
		
		LeftTableRes.onFinished += InitTypeRes;
		LeftTableRes.onFinished += InitResLevel;
		
		ShowInfos();
	}

	void OnDisable()
	{
		LeftTable.onFinished -= InitType;
		RightTable.onFinished -= InitLevel;
		
		LeftTableRes.onFinished -= InitTypeRes;
		LeftTableRes.onFinished -= InitResLevel;

		if(Game.AndroidBackBtnMgr != null)
			Game.AndroidBackBtnMgr.PopUI();
	}
	
	/// <summary>
	/// Reads the centred type by matching object names and then rebuilds the level list. While
	/// FristPirateType is still pending (before SetLeftCenter runs), nothing is rebuilt. Once the
	/// type is consumed, a pending first level is used a single time and is then cleared.
	/// </summary>
	private void InitType()
	{
		if(LeftTable.centeredObject != null)
		{
			for(int i = 0;i < Lefts.Length;i++)
			{
				if(Lefts[i].name == LeftTable.centeredObject.name)
				{
					PirateType = i + 1;
				}
			}	
		}
		
		if(FristPirateLV > 0 && FristPirateType < 0)
		{
			InitPirateFindEditUI2(FristPirateLV);
			FristPirateLV = -1;
		}
		else if(FristPirateType < 0)
		{
			InitPirateFindEditUI2();
		}
	}
	
	/// <summary>
	/// Same flow as InitType for resources, with type offset 7 and the _frist fields.
	/// </summary>
	private void InitTypeRes()
	{
		if(LeftTableRes.centeredObject != null)
		{
			for(int i = 0;i < ResItems.Length;i++)
			{
				if(ResItems[i].name == LeftTableRes.centeredObject.name)
				{
					_resType = i + 7;
				}
			}	
		}
		
		if(_fristResLV > 0 && _fristResType < 0)
		{
			InitResFindEditUI2(_fristResLV);
			_fristResLV = -1;
		}
		else if(_fristResType < 0)
		{
			InitResFindEditUI2();
		}
		
	}
	
	/// <summary>
	/// 更新滚动列表 当前位置替换number
	/// </summary>
	private void InitLevelInUpdate()
	{
		// Acts only when the scroll parent moved. The row whose y plus the parent offset lies
		// within ±25 (half the 50-unit row spacing) becomes the chosen level. For example, a row
		// at -100 with parent y 110 gives 10 and is picked.
		LastY = CurrentY;
		CurrentY = RightTable.transform.parent.localPosition.y;
		
		if(LastY != CurrentY)
		{
			for(int i=0;i<LvList.Count;i++)
			{
				float z = LvList[i].transform.localPosition.y + CurrentY;
				if(z > -25f && z < 25f)
				{
					if(Game.PirateMgr.IsPirate)
						PirateLV = LvList[i].Level;
					else
						_resLV = LvList[i].Level;
				}
			}	
		}
	}
	
	/// <summary>
	/// Prefers the centred object's Level and falls back to the ±25 position test when nothing is
	/// centred.
	/// </summary>
	private void InitLevel()
	{
		if(RightTable.centeredObject != null)
		{
			PirateLV =  RightTable.centeredObject.GetComponent<PirateFindLv>().Level;
		}else{
			for(int i=0;i<LvList.Count;i++)
			{
				float Z = LvList[i].transform.localPosition.y - CurrentY;
				if(Z > -25f && Z< 25f)
				{
					PirateLV = LvList[i].Level;
				}
			}	
		}
	}

	private void InitResLevel()
	{
		if(RightTable.centeredObject != null)
		{
			_resLV =  RightTable.centeredObject.GetComponent<PirateFindLv>().Level;
		}else{
			for(int i=0;i<LvList.Count;i++)
			{
				float Z = LvList[i].transform.localPosition.y - CurrentY;
				if(Z > -25f && Z< 25f)
				{
					_resLV = LvList[i].Level;
				}
			}	
		}
	}
	
	//设置编队过渡信息
	public void InitPirateFindEditUI(int formationid,int pirateType,int Piratelv)
	{
		// Both the sprite name and the title text id are offset by the formation id.
		Nember.spriteName ="TY-biandui_"+formationid;
		Title.text = ExlDataMgr.GetText(2000225 + formationid);
		FormationID = formationid;
		PirateType = pirateType;
		PirateLV = Piratelv;
		
		// Remembers the incoming choice so the first centring callbacks can restore it rather than
		// reset to the minimum level.
		FristPirateType = pirateType;
		FristPirateLV = Piratelv;
		
		InitPirateFindEditUI2();
		
		// Centring on the type is deferred 0.05 s and called by method name, so renaming
		// SetLeftCenter breaks it silently.
		Invoke("SetLeftCenter",0.05f);
	}
	
	public void InitResFindEditUI(int formationid,int resType,int resLv)
	{
		Nember.spriteName ="TY-biandui_"+formationid;
		Title.text = ExlDataMgr.GetText(2000225 + formationid);
		FormationID = formationid;
		_resType = resType;
		_resLV = resLv;
		
		_fristResType = resType;
		_fristResLV = resLv;
		
		InitResFindEditUI2();
		
		Invoke("SetLeftCenterRes",0.05f);
	}
	
	private void SetLeftCenter()
	{
		if(FristPirateType != -1)
		{
			// Type 1 maps to Lefts[0]. Clearing the pending type afterwards lets later InitType
			// calls rebuild the level list.
			LeftTable.CenterOn(Lefts[FristPirateType - 1].transform);
			FristPirateType = -1;
		}
	}

	private void SetLeftCenterRes()
	{
		if(_fristResType != -1)
		{
			// Resource type 7 maps to ResItems[0].
			LeftTableRes.CenterOn(ResItems[_fristResType - 7].transform);
			_fristResType = -1;
		}
	}
	
	private void SetRightCenter()
	{
		if(FristPirateLV != -1 && RightCenterObj != null)
		{
			RightTable.CenterOn(RightCenterObj.transform);
			FristPirateLV = -1;
		}
	}
	
	private void SetRightCenterRes()
	{
		if(_fristResType != -1 && RightCenterObj != null)
		{
			RightTable.CenterOn(RightCenterObj.transform);
			_fristResType = -1;
		}
	}
	
	//设置海盗查找信息等级顺序排列
	private void InitPirateFindEditUI2(int Piratelv = 0)
	{
		GameObject go = null;
		// The level range is the overlap of the global random-pirate range and the wanted range
		// for PirateType. For example, 1..30 and 5..20 give 5..20; when Min ends above Max, no
		// rows are built.
		int Min = ExlField_PirateRnd.GetMinLevel();
		int Max = ExlField_PirateRnd.GetMaxLevel();
		int MinWanted = ExlField_WantedPirate.GetPirateMiniLv(PirateType);
		int MaxWanted = ExlField_WantedPirate.GetPirateMaxLv(PirateType);
		if(Min < MinWanted)
			Min = MinWanted;
		if(Max > MaxWanted){
			Max = MaxWanted;
		}
		NGUITools.ClearChildren(RightTable.transform,false);
		LvList.Clear();
		
		int count=0;
		for(int i=Min;i<=Max;i++)
		{
			go = NGUITools.AddChild(RightTable.gameObject,FindPirateLvPrefab);
			go.name = "RightobjLV" + i;
			// Rows are stacked 50 units apart downward, which matches the ±25 selection window.
			go.transform.localPosition = new Vector3(0,-count*50,0);
			count ++;
			
			// The default centre is the lowest level; a row equal to Piratelv overrides it, and
			// the default 0 only matches if the range includes 0.
			if(i == Min)
				RightCenterObj = go;
			
			PirateFindLv lvScript = go.GetComponent<PirateFindLv>();
			lvScript.InitPirateFindLv(i);
			LvList.Add(lvScript);
			
			if(i == Piratelv)
				RightCenterObj = go;
		}
		// Lets the wrap content re-sort and re-position the freshly added rows.
		Right.SortBasedOnScrollMovement();
		Right.WrapContent();
		
		if(RightCenterObj != null)
		{
			RightTable.CenterOn(RightCenterObj.transform);
		}
	}
	
	private void InitResFindEditUI2(int resLv = 0)
	{
		GameObject go = null;
		// Only the first two entries of the returned array are used, as minimum and maximum level.
		int[] lvArry = ExlField_GameConfig.GetResLevel();
		int Min = lvArry[0];
		int Max= lvArry[1];
		
		NGUITools.ClearChildren(RightTable.transform,false);
		LvList.Clear();
		
		int count=0;
		for(int i=Min;i<=Max;i++)
		{
			go = NGUITools.AddChild(RightTable.gameObject,FindPirateLvPrefab);
			go.name = "RightobjLV" + i;
			go.transform.localPosition = new Vector3(0,-count*50,0);
			count ++;
			
			if(i == Min)
				RightCenterObj = go;
			
			PirateFindLv lvScript = go.GetComponent<PirateFindLv>();
			lvScript.InitPirateFindLv(i);
			LvList.Add(lvScript);
			
			if(i == resLv) 
				RightCenterObj = go;
		}
		Right.SortBasedOnScrollMovement();
		Right.WrapContent();
		
		if(RightCenterObj != null)
		{
			RightTable.CenterOn(RightCenterObj.transform);
		}
	}
	
	/// <summary>
	/// 确定修改配置
	/// </summary>
	public void Close()
	{
		// Commits the selection. Pirate mode shows a loading indicator and sends a pirate id built
		// from the zero-based type index and level; resource mode sends the type and level. The
		// window is destroyed in both cases.
		if(Game.PirateMgr.IsPirate)
		{
			LittleLoading.Open(3);
			GameSendMsg.C2SPirateWantedUpdate(FormationID,ExlField_PirateData.GetPirateID(PirateType-1,PirateLV));
		}
		else
		{
			GameSendMsg.C2SSeekResUpdate(FormationID, _resType, _resLV);	
		}
		
		GameObject.Destroy(gameObject);
	}
	
	/// <summary>
	/// 取消修改配置
	/// </summary>
	public void Cancle()
	{
		// Destroys the window without sending anything, so the selection is discarded.
		GameObject.Destroy(gameObject);
	}
	
	private void InitResInfos()
	{
		int CVLevel = Game.CityMgr.BuildLevel (BuildingType.CVBase);
		int count = ExlField_GameConfig.GetWantedResCount(CVLevel);
		
		for(int i = 0; i < ResItems.Length; i ++)
		{
			// Names each resource entry after the world building of type i + 7.
			ResItems[i].GetComponentInChildren<UILabel>().text = ExlField_WorldBuilding.GetBuildingNameByType(i + 7);
		}

	}
	
	private void ShowInfos()
	{
		// Only one left table is active, chosen by the pirate manager's IsPirate mode.
		if(Game.PirateMgr.IsPirate)
		{
			LeftTable.gameObject.SetActive(true);
			LeftTableRes.gameObject.SetActive(false);
		}
		else
		{
			LeftTable.gameObject.SetActive(false);
			LeftTableRes.gameObject.SetActive(true);
		}
	}
}
