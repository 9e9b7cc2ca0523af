/*
 * Detail window for one resource building, opened by calling Init with the building's server info.
 * Init stores the info, shows the description, name, icons, model and hourly rate, and builds the
 * title and the upgrade list. It then opens the upgrade tab after a short Invoke delay when the
 * level is below a configured threshold, and the resource tab otherwise. While enabled, the window
 * follows city data events to reload its own building, and queue and window events to drive a weak
 * guide; the Guide flags let each step show at most once per enable.
 */
using UnityEngine;
using net_pb;

public class ResourceBuildingMgr : ComponentBase {
	
	public UIRadioButton[]			Buttons;
	public GameObject[]				GameObjs;
	
	public UILabel					NameTitle;
	public UILabel					ProduLab;
	public UILabel					HaveLab;
	public UISlider					slider;

	public UISprite					ResIcon1;
	public UISprite					ResIcon2;
	public GameObject				TypeBg;
	
	public UILabel					BottomInfoLab;
	public GameObject				BottomBtn;

	// 主城引导
	public GameObject[]	GuideObj;
	public GameObject[] GuideEffect;
	
	private S2CBuildingInfo 		info;

	private CommonUITitle			uiTitle;

	/// <summary>
	/// InitAwake resets these on each enable. Guide3Over starts true and only SetGuide2 clears it,
	/// so step 2 must fire before step 3 can show.
	/// </summary>
	private	bool 					Guide1Over = false;
	private bool 					Guide2Over = false;
	private bool 					Guide3Over = true;

	void InitAwake()
	{
		Guide1Over = false;
		Guide2Over = false;
		Guide3Over = true;
		SetGuide (-1);
	}
	
	void OnEnable()
	{
		InitAwake ();

		Singleton<Game>.Instance.MainCityDataEvt += OnCityBuildingChange;
		Singleton<Game>.Instance.QueueTimeUpdate += SetGuide2;
		Singleton<Game>.Instance.QueueTimeFinish += SetGuide3;
		Singleton<Game>.Instance.ShowWindowEffect += JudgeGuide;
		Singleton<Game>.Instance.CancleEffect += CancleEffect;
	}
	
	void OnDisable()
	{
		Singleton<Game>.Instance.MainCityDataEvt -= OnCityBuildingChange;
		Singleton<Game>.Instance.QueueTimeUpdate -= SetGuide2;	
		Singleton<Game>.Instance.QueueTimeFinish -= SetGuide3;
		Singleton<Game>.Instance.ShowWindowEffect -= JudgeGuide;
		Singleton<Game>.Instance.CancleEffect -= CancleEffect;
	}

	void BuildUpdate(){}
	
	private void OnCityBuildingChange()
	{
		foreach(S2CBuildingInfo item in Game.CityMgr.MainCityInfo.building_info)
		{
			// Matching by id means only this window's building is refreshed; Init then reruns with
			// the new server data.
			if(item.id == info.id)
			{
				Init(item);
			}
		}
	}

	public void Init(S2CBuildingInfo info)
	{
		// A state of 1 hides guide marker 0 before anything else is set up.
		if (info.state == 1) {
			GuideObj[0].SetActive(false);
		}

		this.info = info;
		SetGuideEffect ();
		ShowInfoDesc();
		// The title is instantiated on the first Init and reused afterwards, as are the upgrade
		// list and the model.
		if (uiTitle == null) {
			GameObject obj = GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CommonUITitle",false,true) as GameObject;
			uiTitle = NGUITools.AddChild(this.gameObject,obj).GetComponent<CommonUITitle> ();
		}
		
		uiTitle.Init (info,null, null, 1, true);
		uiTitle.InitStrategyId(true,ExlField_StrategyId.GetUIToStrategyId("CityResourceBuildingUI"));
		
		UpgradeByRecour ();
		// Arg2 is parsed on every call. For example, with Arg2 at 5, level 3 opens the upgrade tab
		// after 0.1 s, while level 5 or more opens the resource tab directly.
		if (info.level < int.Parse (ExlField_GameConfig.GetArg2 ((int)ExlEnum_GameConfig.Strategy_RewardLevel))) {
			Invoke("ReUpgrade",0.1f);
		} else {
			ClickResource();
		}
	}

	// 底部资源建筑状态
	private void SetRecourItem()
	{
		if(info == null) return;
		
		ShowRecourNameByType(info.type);
		SetIncome();
	}
	
	/// <summary>
	/// Stays -1 for types outside the three handled cases, which makes SetResModel return early;
	/// once set, it keeps the last handled type's value.
	/// </summary>
	private int	resId = -1;
	private void ShowRecourNameByType(int type)
	{
		switch (type) {
		case (int)BuildingType.PowerPlant:
			NameTitle.text = ExlDataMgr.GetText(4821);
			ResIcon1.spriteName = "ICON-DJ-you";
			ResIcon2.spriteName = "ICON-DJ-you";
			resId = (int)BuildingModelID.PowerPlant;
			break;	
		case (int)BuildingType.OilRig:
			NameTitle.text = ExlDataMgr.GetText(4822);
			ResIcon1.spriteName = "ICON-DJ-shiyou";
			ResIcon2.spriteName = "ICON-DJ-shiyou"; 
			resId = (int)BuildingModelID.OilRig;
			break;
		case (int)BuildingType.NuclearReactor:
			NameTitle.text = ExlDataMgr.GetText(4823);
			ResIcon1.spriteName = "ICON-DJ-dianli";
			ResIcon2.spriteName = "ICON-DJ-dianli";
			resId = (int)BuildingModelID.NuclearReactor;
			break;
		}
		SetResModel ();
	}

	private ResourceMgr	_shipResMgr;
	private void SetResModel()
	{
		if (resId < 0) {
			return;
		}
		// AddRes creates the model under TypeBg only once; later calls only reparent it and apply
		// SetRes with the current resId.
		if (_shipResMgr == null) {
			_shipResMgr = ResourceAddMgr.AddRes(TypeBg.gameObject, resId, 0, (int)EResType.E_RES_BUILD);
		}

		if (_shipResMgr != null) {
			_shipResMgr.transform.parent = TypeBg.transform;
			_shipResMgr.SetRes(resId, 0, (int)EResType.E_RES_BUILD, EResourceState.E_Normal);
		}
		// Resetting the local transform places the model at TypeBg's origin with no rotation and
		// unit scale.
		_shipResMgr.transform.localPosition = Vector3.zero;
		_shipResMgr.transform.localEulerAngles = Vector3.zero;
		_shipResMgr.transform.localScale = Vector3.one;
	}

	// get产出量
	private void SetIncome(){
		int level = info.level;
		// The branch assigns the same value again, so level always equals info.level here.
		if (level <= int.Parse(ExlField_GameConfig.GetArg2((int)ExlEnum_GameConfig.Strategy_RewardLevel))) {
			level = info.level;
		}
		
		// Level 0 shows "0/h" and leaves HaveLab unchanged.
		if(level == 0)
		{
			ProduLab.text = "0/h";
		}
		else
		{
			// The building row's Upgrade field names the per-level data sheet, whose row for the
			// current level supplies Info_1 and Info_2.
			ExlRow mianRow = ExlDataMgr.Building.GetRowById(info.type);
			string ss = string.Empty;
			if(mianRow != null)
			{
				ss = (string)mianRow.GetRowField(ExlField_Building.Upgrade);
			}
			ExlData Backdata = ExlDataMgr.GetDataByName(ss);
			ExlRow otherRow = ExlDataMgr.GetRowByBuildingLevel(Backdata , level);   //根据类型和等级获取
			// Returning here leaves the previous label texts in place.
			if (otherRow == null) {
				return;
			}
			
			int income = 0;
			int Bufferid = 0;
			int rank = 0;
			long have = 0;
			float percent = 1;
			switch ((BuildingType)info.type) {
			case BuildingType.PowerPlant:
				income = (int)otherRow.GetRowField((int)ExlField_BuildingUpgradeCommon.Info_1);
				Bufferid = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)ExlEnum_GameBoostID.Mill_Produce);
				rank = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)ExlEnum_GameBoostID.Alliance_Mill_Produce);
				have = Game.LocalResMgr.GetLocalWood();
				percent = GetPercent(BuildingType.PowerPlant , income);
				break;
			case BuildingType.OilRig:
				income = (int)otherRow.GetRowField((int)ExlField_BuildingUpgradeCommon.Info_1);
				Bufferid = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)ExlEnum_GameBoostID.Mine_Produce);
				rank = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)ExlEnum_GameBoostID.Alliance_Mine_Produce);
				have = Game.LocalResMgr.GetLocalStone();
				percent = GetPercent(BuildingType.OilRig , income);
				break;
			case BuildingType.NuclearReactor:
				income = (int)otherRow.GetRowField((int)ExlField_BuildingUpgradeCommon.Info_1);
				Bufferid = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)ExlEnum_GameBoostID.Depot_Produce);
				rank = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)ExlEnum_GameBoostID.Alliance_Depot_Produce);
				have = Game.LocalResMgr.GetLocalSilver();
				percent = GetPercent(BuildingType.NuclearReactor , income);
				break;
			}

			// The shown rate is rank scaled by percent and truncated to long; for example, rank
			// 1000 and percent 0.25 give 250/h.
			long all = (long)((long)rank * percent);
			ProduLab.text = GameCoinUtil.ToQianFenHaoString(all) + "/h";
			// HaveLab shows the level row's Info_2 field as text.
			HaveLab.text = otherRow.GetRowField (ExlField_BuildingUpgradeCommon.Info_2).ToString ();
		}
	}
	
	private float GetPercent(BuildingType buildtype,int income)
	{
		// Returns this building's share of the summed income of all buildings of its type, for
		// example 200 of 800 gives 0.25. A sum of 0 returns 1 so no division by zero happens.
		int AllCow = Game.CityMgr.GetBuildAllIncom (buildtype);

		if (AllCow != 0) {
			return (float)income / (float)AllCow;
		} else {
			return 1f;
		}
	}

	private void ShowInfoDesc(){
		if (info.type == (int)BuildingType.NuclearReactor) {
			BottomInfoLab.text = ExlDataMgr.GetText(1220);
		}else if (info.type == (int)BuildingType.PowerPlant) {
			BottomInfoLab.text = ExlDataMgr.GetText(1223);		
		}else if(info.type == (int)BuildingType.OilRig){
			BottomInfoLab.text = ExlDataMgr.GetText(1222);
		}
		SetRecourItem ();
	}

	/// <summary>
	/// Only the first ClickResource call refreshes the description, because it sets this to 1
	/// afterwards and nothing sets it back.
	/// </summary>
	int statestore;
	private void ClickResource()
	{
		Buttons[0].Set(true);
		Buttons[1].Set(false);
		if(statestore==0)
		{
			ShowInfoDesc();
		}
		Singleton<Game>.Instance.ChangeRadioButton(0,Buttons[0].gameObject,120);
		Singleton<Game>.Instance.ChangeRadioButton(1,Buttons[1].gameObject,120);
		statestore = 1;
		BottomBtn.SetActive(true);
		GameObjs[0].SetActive(true);
		GameObjs[1].SetActive(false);
		
		// Switching to the resource tab hides every guide marker.
		SetGuide (-1);
	}

	int stateup;
	private void ReUpgrade()
	{
		Buttons[0].Set(false);
		Buttons[1].Set(true);
		Singleton<Game>.Instance.ChangeRadioButton(1,Buttons[0].gameObject,120);
		Singleton<Game>.Instance.ChangeRadioButton(0,Buttons[1].gameObject,120);
		BottomBtn.SetActive(false);
		GameObjs[0].SetActive(false);
		GameObjs[1].SetActive(true);
		// SetGuide1 runs only from here, so the upgrade guide is checked after the tab switch.
		SetGuide1 ();
	}
	
	BuildingUpItemList upgrade;
	private void UpgradeByRecour()
	{
		// The upgrade list is created once under GameObjs[1], the upgrade tab, and reinitialized
		// with the current info on every Init.
		if (upgrade == null) {
			GameObject obj =NGUITools.AddChild(GameObjs[1],GameAssetCache.LoadPrefab("Prefabs/CityUI/BuildingUpItemList",false,true) as GameObject);
			upgrade = obj.GetComponent<BuildingUpItemList>();
		}
		
		upgrade.Init(info,BuildingCreateOrUpgradeState.EUpgrade);
	}
	
	public void RemoveBtn()
	{
		MessageCase messageCase = new MessageCase();
		messageCase.Show(ExlDataMgr.GetText(219),
		                 WorldUIMain.Instance.CenterCityUI,new MessageCase.OnOK(OnBuildingDestroy2), null);
	}
	
	private void OnBuildingDestroy2(object obj)
	{
		// The building's id is sent as land_id, and all UI panels close right after sending,
		// without waiting for a reply.
		GameSendMsg.SendC2SDestroy(new C2SDestroy()
		{
			land_id = info.id,opt_type = (int)E_DestroyOptType.E_DestroyOpt_Remove
		});

		WorldUIMain.Instance.CloseAllUIPanel ();
	}

	// 主城指导
	// 存储建筑引导
	private bool IfWeakGuide(){
		// Every false path also hides all guide markers, so callers need not clear them.
		if (info == null) {
			SetGuide (-1);
			return false;
		}
		
		if (UIGuideMgr.Instance != null && UIGuideMgr.Instance.ISGuideforExit ()) {
			SetGuide (-1);
			return false;
		}

		int level = info.level;
		int minCityLevel = int.Parse (ExlField_GameConfig.GetArg1((int)ExlEnum_GameConfig.Guide_WeakGuideTips_1));
		int maxCityLevel = int.Parse (ExlField_GameConfig.GetArg2((int)ExlEnum_GameConfig.Guide_WeakGuideTips_1)); 
		
		// The range is half-open: with Arg1 at 2 and Arg2 at 6, levels 2 through 5 qualify.
		if (level >= minCityLevel && level < maxCityLevel) {
			return true;
		} else {
			SetGuide (-1);
			return false;
		}
	}

	// 建筑升级
	private void SetGuide1(){
		if (GuideObj [0] != null) {
			GuideObj [0].SetActive (false);		
		}

		if (IfWeakGuide ()) {
			// Guide1Over is set even when the upgrade button is hidden or disabled, so this check
			// runs once per enable.
			if (Guide1Over) {
				return;
			}
			CommonBuildingUpUIMgr commonBuildingUpUiMgr = this.gameObject.GetComponentInChildren<CommonBuildingUpUIMgr> ();

			if (commonBuildingUpUiMgr != null) {
				if (commonBuildingUpUiMgr.rightBtnObj.gameObject.activeSelf && commonBuildingUpUiMgr.rightBtnObj.isEnabled) {
					SetGuide (0);
				}
			}
			Guide1Over = true;
		}
	}
	
	private void JudgeGuide(bool temp){
		SetGuide (-1);
	}

	// 选择建策略
	private void SetGuide2(PBQueueTimeInfo info = null){
		if (IfWeakGuide ()) {
			if (Guide2Over) {
				return;
			}
			// The parameter shadows the field, so this.info supplies the id. A queue entry of type
			// 1 whose first argument parses to that id shows step 1 and allows step 3.
			for (int i=0; i<Game.QueTimeMgr.QueueTimeList.Count; i++) {
				if (Game.QueTimeMgr.QueueTimeList [i].type == 1) {
					if (int.Parse (Game.QueTimeMgr.QueueTimeList [i].args.values [0]) == this.info.id) {
						SetGuide (1);
						Guide3Over = false;
					}
				}
			}
			
			Guide2Over = true;
		}
	}

	// 选择开始战斗
	private void SetGuide3(QueueTimeType type){
		
		// Step 3 is skipped while another window is open or stacked; Guide3Over stays false, so it
		// can still show on a later building queue finish.
		if (WorldUIMain.Instance.winObj != null) {
			return;
		}
		
		if (WorldUIMain.Instance.uiWindowsStack.Count != 0) {
			return;
		}
		
		if (IfWeakGuide ()) {
			if (type != QueueTimeType.QUEUE_BUILDING) {
				return;
			}
			if (Guide3Over) {
				return;
			}
			SetGuide(2);
			Guide3Over = true;
		}
	}
	
	//引导完消失
	private void CancleEffect(){
		GameDebug.Log ("取消显示特效");
		SetGuide (-1);
	}

	private void SetGuide(int GuideIndex = -1){
		// Null entries are skipped, and -1 or any out-of-range index turns every marker off.
		for (int i=0; i<GuideObj.Length; i++) {
			if (GuideObj [i] == null) {
				continue;
			}

			if (i == GuideIndex) {
				GuideObj [i].SetActive (true);
			} else {
				GuideObj [i].SetActive (false);
			}
		}
	}

	// 主城建筑下面的飘动特效  等级为1的时候出现特效
	private void SetGuideEffect(){
		if (info == null) {
			return;		
		}

		bool state = false;

		// Level 0 or 1 shows the effects; higher levels hide them.
		if (info.level <= 1) {
			state = true;		
		}

		for (int i=0; i<GuideEffect.Length; i++) {
			if(GuideEffect[i]!=null)
				GuideEffect[i].SetActive(state);
		}
	}
}
