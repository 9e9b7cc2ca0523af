/*
 * Runs a ship training and upgrade panel. InitSoldierOK fills the stats, per-unit costs and
 * per-unit times from a ship row and the next-level row, then ListPaiXu finds the largest
 * affordable count and sets both the slider and the input field to it. Every later change of the
 * count, from typing or dragging, recomputes total time, gold, the resource "stock/needed" labels
 * and upkeep. The update button switches to upgrade mode, which uses the cost difference between
 * the next row and the current row and caps the count at the owned ship count. Train and
 * InstantTrain send the build or upgrade request with the count, then close the window.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class SoldierOK : MonoBehaviour
{
    public GameObject HeadIconPanel;
    public GameObject UnLockPanel_1;
    public GameObject UnLockPanel_2;
    public GameObject LockPanel;
    public GameObject QDetail;
    public GameObject UpdateBtn;

    public UITexture HeadIcon;
    public UILabel WarShipName;
    public UILabel Strong;
    public UILabel Weak;
    public UILabel Upkeeps;
    public UILabel UpkeepsNum;
    public UISprite TypeIcon;
    public UILabel Type;
    public ShipFactoryWarShipLock shipFactoryWarShipLock;

    public UISlider AttackSliderBg;
    public UISlider AttackSliderFg;
    public UILabel AttackSliderValue;

    public UISlider DefSliderBg;
    public UISlider DefSliderFg;
    public UILabel DefValue;

    public UISlider HealthSliderBg;
    public UISlider HealthSliderFg;
    public UILabel HealthValue;

    public UISlider SpeedSliderBg;
    public UISlider SpeedSliderFg;
    public UILabel SpeedValue;

    public UISlider FuzhongSliderBg;
    public UISlider FuzhongSliderFg;
    public UILabel FuzhongSliderValue;

    public UILabel OilNum;
    public UILabel ElectricityNum;
    public UILabel UnrainumNum;
    public UILabel TimeLab;
    public UILabel GoldNum;

    public UISlider slider;
    public GameObject Thumb;
    public UIImageButton Instant_Train;
    public UIImageButton _Train;

    public UIInput input;


    public GameObject UpdateHeadPanel;
    public UITexture CurrentLvHead;
    public GameObject CurrentQDetailBtn;
    public UITexture NextLvHead;
    public GameObject NextQDetailBtn;
    public GameObject CurrentQDatailBtn;
    public GameObject NextQDatailBtn;

    /// <summary>
    /// Ship id taken from the current row; it is sent with every build or upgrade request.
    /// </summary>
    [HideInInspector]
    public int WarShipTropId;
    /// <summary>
    /// Next-level unlock state from the last init; UpdateBtnOnClick does nothing while it is false.
    /// </summary>
    private bool isNextUnlock = false;
    /// <summary>
    /// False after each init and true after the update button is clicked. It picks the build costs
    /// or the upgrade costs in every count handler.
    /// </summary>
    private bool isUpdatePanel = false;
    /// <summary>
    /// Per-unit costs of building one ship of the current row; NeedTrainingSpeed is seconds per
    /// unit after the training speed boost.
    /// </summary>
    private int NeedOil;
    private int NeedElectricity;
    private int NeedUranium;
    private float NeedTrainingSpeed;
    private int needSkillId;

    /// <summary>
    /// Per-unit upgrade costs: the next row's value minus the current row's value. AllUpdateShipNum
    /// is the owned count from the troop info.
    /// </summary>
    private int UpdateNeedOil;
    private int UpdateNeedElectricity;
    private int UpdateNeedUranium;
    private float UpdateNeedTrainingSpeed;
    private long AllUpdateShipNum;

    private string trooptypesName;
    private int Upkeep;
    private int gold;
    bool inputbol = true;//false为拖动的方式与输入的方式切换
    /// <summary>
    /// Cleared while ChangeInput writes slider.value, so SliderChangeValue ignores that change.
    /// </summary>
    bool sliderChangebol = true;
    /// <summary>
    /// Last count parsed from the input field.
    /// </summary>
    long temp = 0;

    /// <summary>
    /// Next-level maxima; UpdateAttrSlider uses them as denominators for the next-level bars.
    /// </summary>
    float nextMaxAtk;
    float nextMaxDef;
    float nextMaxHealth;
    float nextMaxSpeed;
    float nextMaxLoad;

    List<long> resourceList;
    /// <summary>
    /// AllBarracksNum is the largest affordable count and the slider's full scale. BuildBarracksNum
    /// is the chosen count, and AllTime is its total time in seconds.
    /// </summary>
    long AllBarracksNum ;
    long BuildBarracksNum ;
    long AllTime ;

    /// <summary>
    /// Current and next ship rows kept for the upgrade view and the detail buttons.
    /// </summary>
    ExlRow _line;
    ExlRow _nextline;

    /// <summary>
    /// Training cap from the capacity boost; in upgrade mode it is also limited to the owned count.
    /// </summary>
    long troopMax;

    void Awake()
    {
        Upkeeps.text = ExlDataMgr.GetText(1302);
    }
	void OnEnable()
	{
        // Only the slider handler is removed in OnDisable; the input handler is added again on
        // each enable.
        EventDelegate.Add(input.onChange, ChangeInput);
        slider.onDragFinished += SliderFinish;
    }
	void OnDisable()
	{
        slider.onDragFinished -= SliderFinish;
    }
    void Start()
    {
        // The main and current-level detail buttons both show the current row, and the next-level
        // button shows the next row.
        UIEventListener.Get(QDetail).onClick = QDetailOnClick(1);
        UIEventListener.Get(CurrentQDetailBtn).onClick = QDetailOnClick(1);
        UIEventListener.Get(NextQDetailBtn).onClick = QDetailOnClick(2);
        UIEventListener.Get(UpdateBtn).onClick = UpdateBtnOnClick;
    }
    //初始化各种信息
	public void InitSoldierOK(ExlRow line ,ExlRow nextline, net_pb.S2CTroopInfo info ,int _Upkeep,bool isUnlock = false,bool nextIsUnLock = false){//nextisUnlock下一级解锁状态
        // Each init returns the panel to build mode, even if it was in upgrade mode before.
        isUpdatePanel = false;
        WarShipTropId = (int)line.GetRowField(ExlField_Ship.ShipId);
        isNextUnlock = nextIsUnLock;
        string headnname = line.GetRowField(ExlField_Ship.Res).ToString();
        HeadIcon.mainTexture = GameAssetCache.LoadTexture("Textures/City/AcademyIcons/" + headnname);      
        WarShipName.text = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_Ship.ShipName).ToString());
        trooptypesName = line.GetRowField(ExlField_Ship.ShipType).ToString();
        Type.text = trooptypesName;
        needSkillId = (int)(line.GetRowField(ExlField_Ship.NeedSkill));
        // The next-level maxima are only read when a next row is given; otherwise values from an
        // earlier init stay.
        if (nextIsUnLock)
        {
            
			UpdateBtn.gameObject.GetComponent<UIButton>().isEnabled = true;
            if(nextline != null)
            {
                nextMaxAtk = (int)nextline.GetRowField(ExlField_Ship.Attack_Max);
                nextMaxDef = (int)nextline.GetRowField(ExlField_Ship.Defense_Max);
                nextMaxHealth = (int)nextline.GetRowField(ExlField_Ship.Health_Max);
                nextMaxSpeed = (int)nextline.GetRowField(ExlField_Ship.Speed_Max);
                nextMaxLoad = (int)nextline.GetRowField(ExlField_Ship.Load_Max);
            }
		}
		else
		{	
			UpdateBtn.gameObject.GetComponent<UIButton>().isEnabled = false;
		}
		
        // Locked ships only show the lock panel; costs and cap are left untouched on that
        // path.
        if (isUnlock)
        {		
		    // _nextline is only replaced when a next row is given, so an earlier row can remain in
		    // it.
		    if(nextline!=null){
		    	_nextline = nextline;		    
		    }
		    _line = line;
		    AllUpdateShipNum = info.count;
		    Upkeep = _Upkeep;
            UnLockPanel_1.SetActive(true);
            UnLockPanel_2.SetActive(true);
            LockPanel.SetActive(false);
            UpdateBtn.SetActive(true);            

            // The maxima are held as float so the ratios below use float division. Example: attack
            // 30 with maximum 120 fills the bar to 0.25.
            float Attack_max = (int)line.GetRowField(ExlField_Ship.Attack_Max);
            float Defense_max = (int)line.GetRowField(ExlField_Ship.Defense_Max);
            float Health_max = (int)line.GetRowField(ExlField_Ship.Health_Max);
            float Speed_max = (int)line.GetRowField(ExlField_Ship.Speed_Max);
            float Fuzhong_max = (int)line.GetRowField(ExlField_Ship.Load_Max);
            // Hides the next-level bars, which are only shown in upgrade mode.
            SliderBGChangeAlpha(false);
            int attval = (int)line.GetRowField(ExlField_Ship.Attack);
            float fg_attackvalue = attval / Attack_max;
            AttackSliderFg.value = fg_attackvalue;
            AttackSliderBg.value = 0;
            AttackSliderValue.text = attval.ToString();

            int defval = (int)line.GetRowField(ExlField_Ship.Defense);
            float fg_defval = defval / Defense_max;
            DefSliderFg.value = fg_defval;
            DefSliderBg.value = 0;
            DefValue.text = defval.ToString();

            int healthval = (int)line.GetRowField(ExlField_Ship.Health);
            float fg_healthval = healthval / Health_max;
            HealthSliderFg.value = fg_healthval;
            HealthSliderBg.value = 0;
            HealthValue.text = healthval.ToString();

            int speedval = (int)line.GetRowField(ExlField_Ship.Speed);
            float fg_speedval = speedval / Speed_max;
            SpeedSliderFg.value = fg_speedval;
            SpeedSliderBg.value = 0;
            SpeedValue.text = speedval + "mph";

            int loadval = (int)line.GetRowField(ExlField_Ship.Load);
            float fg_loadval = loadval / Fuzhong_max;
            FuzhongSliderFg.value = fg_loadval;
            FuzhongSliderBg.value = 0;
            FuzhongSliderValue.text = GameCoinUtil.ToQianFenHaoString(loadval);

            NeedOil = (int)line.GetRowField(ExlField_Ship.NeedOil);
            NeedElectricity = (int)line.GetRowField(ExlField_Ship.NeedEnergy);
            NeedUranium = (int)line.GetRowField(ExlField_Ship.NeedUranium);
			int makeshipspeed = (int)line.GetRowField(ExlField_Ship.MakeShipSpeed);
            // The boost is counted in parts of 10000. Example: base 60 with a boost of 2000 gives
            // 60*10000/12000 = 50 seconds per ship.
            NeedTrainingSpeed = (float)makeshipspeed * 10000 / (10000 + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.ECONOMICS_TRAINING_SPEED));
            if(nextline!=null){
            	UpdateNeedOil = (int)nextline.GetRowField(ExlField_Ship.NeedOil)-NeedOil;
            	UpdateNeedElectricity = (int)nextline.GetRowField(ExlField_Ship.NeedEnergy)-NeedElectricity;
            	UpdateNeedUranium = (int)nextline.GetRowField(ExlField_Ship.NeedUranium)-NeedUranium;
				// The per-unit time for upgrading is the time difference scaled by the same boost.
				// Example: 90 minus 60 with a boost of 2000 gives 30*10000/12000 = 25.
				UpdateNeedTrainingSpeed = ((int)nextline.GetRowField(ExlField_Ship.MakeShipSpeed)-makeshipspeed)*10000f/(10000+Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.ECONOMICS_TRAINING_SPEED));
            }
            // Has to run after the per-unit costs are set, because it divides stock by them and
            // sets BuildBarracksNum, which the labels below multiply by.
            ListPaiXu();
            // Each label shows the current stock from LocalResMgr over the per-unit cost times the
            // chosen count.
            OilNum.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalStone()) + "/" + GameCoinUtil.CoinFormat(NeedOil * BuildBarracksNum);
            ElectricityNum.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalWood()) + "/" + GameCoinUtil.CoinFormat(NeedElectricity * BuildBarracksNum);
            UnrainumNum.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalSilver()) + "/" + GameCoinUtil.CoinFormat(NeedUranium * BuildBarracksNum);
            // A zero count shows plain "0"; any other count shows the upkeep total with a leading
            // minus.
            if (BuildBarracksNum == 0)
            {
                UpkeepsNum.text = (Upkeep * BuildBarracksNum).ToString();
            }
            else
            {
                UpkeepsNum.text = "-" + GameCoinUtil.ToQianFenHaoString(Upkeep * BuildBarracksNum);
            }
        }
        else
        {
            // Locked path: only the lock panel shows, and the update button is hidden and
            // disabled.
            UpdateBtn.SetActive(false);
            UnLockPanel_1.SetActive(false);
            UnLockPanel_2.SetActive(false);
            LockPanel.SetActive(true);
            UpdateBtn.GetComponent<UIButton>().isEnabled = false;
            _line = line;
        }
    }

    //编辑方式开启
	void SliderFinish(){
		inputbol = true;
		sliderChangebol = true;
	}
    
    /// <summary>
    /// Handles typing in the input field. It does nothing while SliderChangeValue is writing
    /// input.value, which it shows by clearing inputbol.
    /// </summary>
    public void ChangeInput(){
		if(!inputbol)return;
    	// Cleared first so the slider.value write below does not start SliderChangeValue.
    	sliderChangebol = false;
    	// A lone "-" is removed.
    	if(input.value == "-"){
    		input.value = input.value.Substring(0,input.value.Length-1);
    	}
		// Removes one leading "-" or "0" per change, so "-5" and "05" both become "5".
		if(input.value.Length  >= 1 ){
			if( (input.value.Substring(0,1) == "-")|| (input.value.Substring(0,1) == "0")){
				input.value = input.value.Substring(1,input.value.Length-1);
			}		
		}
    	// Empty text or "0" clears the field and gives a count of 0.
    	if(input.value != string.Empty && input.value != "0"){
			temp = long.Parse(input.value);
    	}else{
    		input.value = string.Empty;
			temp = 0;	
    	}		
    	// Clamps to the affordable limit and writes it back. Example: limit 40 and typed 75 shows
    	// 40.
    	if(temp>AllBarracksNum){
    		temp = AllBarracksNum;
    		input.value = temp.ToString();
    	}
    	slider.value = temp/(float)AllBarracksNum;
    	sliderChangebol = true;
        BuildBarracksNum = temp;
        // The per-unit time comes from the upgrade or the build values, depending on the mode.
        AllTime = (long)(BuildBarracksNum * (isUpdatePanel ? UpdateNeedTrainingSpeed : NeedTrainingSpeed));
        Timeformat(AllTime);
        SpendGold(AllTime);
        if (!isUpdatePanel)
        {
            OilNum.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalStone()) + "/" + GameCoinUtil.CoinFormat(NeedOil * BuildBarracksNum);
            ElectricityNum.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalWood()) + "/" + GameCoinUtil.CoinFormat(NeedElectricity * BuildBarracksNum);
            UnrainumNum.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalSilver()) + "/" + GameCoinUtil.CoinFormat(NeedUranium * BuildBarracksNum);
        }
        else
        {
            OilNum.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalStone()) + "/" + GameCoinUtil.CoinFormat(UpdateNeedOil * BuildBarracksNum);
            ElectricityNum.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalWood()) + "/" + GameCoinUtil.CoinFormat(UpdateNeedElectricity * BuildBarracksNum);
            UnrainumNum.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalSilver()) + "/" + GameCoinUtil.CoinFormat(UpdateNeedUranium * BuildBarracksNum);
        }
        // Both train buttons are disabled at a count of zero.
        if (BuildBarracksNum == 0)
        {
            UpkeepsNum.text = (Upkeep * BuildBarracksNum).ToString();
            _Train.isEnabled = false;
            Instant_Train.isEnabled = false;
        }
        else
        {
            UpkeepsNum.text = "-" + GameCoinUtil.ToQianFenHaoString(Upkeep * BuildBarracksNum);
            _Train.isEnabled = true;
            Instant_Train.isEnabled = true;
        }
    }
    /// <summary>
    /// Handles slider changes and is ignored while ChangeInput is setting slider.value.
    /// </summary>
    public void SliderChangeValue(){
    	if (!sliderChangebol)return;
    	// Cleared so the input.value write below does not run ChangeInput again.
    	inputbol = false;
    	// Example: slider 0.5 with limit 25 gives 12.5, which Mathf.RoundToInt rounds to the even
    	// value 12.
    	BuildBarracksNum = Mathf.RoundToInt(slider.value * AllBarracksNum);
    	// A slider at the far left still selects 1 when anything is affordable; only a limit of 0
    	// gives a count of 0.
    	if (BuildBarracksNum <= 0)
    	{
    		if(AllBarracksNum>0){
    			BuildBarracksNum = 1;		
    			_Train.isEnabled = true;
                Instant_Train.isEnabled = true;
    		}else{
    			BuildBarracksNum = 0;	
    			Instant_Train.isEnabled = false;
    			_Train.isEnabled = false;
    		}    		
    	}
    	else
    	{
    		_Train.isEnabled = true;
            Instant_Train.isEnabled = true;
        }

    	input.value = BuildBarracksNum.ToString();
    	inputbol = true; 
        if (!isUpdatePanel)
        {
            OilNum.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalStone()) + "/" + GameCoinUtil.CoinFormat(NeedOil * BuildBarracksNum);
            ElectricityNum.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalWood()) + "/" + GameCoinUtil.CoinFormat(NeedElectricity * BuildBarracksNum);
            UnrainumNum.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalSilver()) + "/" + GameCoinUtil.CoinFormat(NeedUranium * BuildBarracksNum);
			AllTime = (long)(BuildBarracksNum * NeedTrainingSpeed);
        }
        else
        {
            OilNum.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalStone()) + "/" + GameCoinUtil.CoinFormat(UpdateNeedOil * BuildBarracksNum);
            ElectricityNum.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalWood()) + "/" + GameCoinUtil.CoinFormat(UpdateNeedElectricity * BuildBarracksNum);
            UnrainumNum.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalSilver()) + "/" + GameCoinUtil.CoinFormat(UpdateNeedUranium * BuildBarracksNum);
            AllTime = (long)(BuildBarracksNum * UpdateNeedTrainingSpeed);
        }
        Timeformat(AllTime);
        SpendGold(AllTime);
        if (BuildBarracksNum == 0)
        {
            UpkeepsNum.text = (Upkeep * BuildBarracksNum).ToString();
        }
        else
        {
            UpkeepsNum.text = "-" + GameCoinUtil.ToQianFenHaoString(Upkeep * BuildBarracksNum);
        }

    }
    //时间格式
    public void Timeformat(long _Time)
    {
        if ((int)_Time / 86400 > 0)
        {
            TimeLab.text = string.Format("{0:d}d {1:d2}:{2:d2}:{3:d2}", (int)_Time / 86400, (int)_Time % 86400 / 3600, (int)_Time % 3600 / 60, (int)_Time % 60);
        }
        else if ((int)_Time / 3600 > 0)
        {
            TimeLab.text = string.Format("{0:d2}:{1:d2}:{2:d2}", (int)_Time / 3600, (int)_Time % 3600 / 60, (int)_Time % 60);
        }
        else
        {
            TimeLab.text = string.Format("{0:d2}:{1:d2}", (int)_Time % 3600 / 60, (int)_Time % 60);
        }
    }
    //计算花费 时间为S							
	public void SpendGold(long AllTimeNum)
	{
		int costGold=ExlField_ItemInstantCost.GetCostGoldByTime((int)AllTimeNum);
		int  discout = ExlField_AccelerateDiscounts.GetDisCount(costGold);
		CommonCostGold.AddCostGold(GoldNum, costGold, discout, Vector3.zero);	
	}
	//显示最大值的排序
	void ListPaiXu(){
        if (!isUpdatePanel) {            
            troopMax = Game.RoleBoostsBufferMgr.CommonBufferBoosts((int)BoostsEnum.ECONOMICS_TRAIN_CAPACITY);
        }
        else
        {
            // Upgrade mode can't go above the number of ships owned.
            troopMax = (long)Mathf.Min(AllUpdateShipNum, Game.RoleBoostsBufferMgr.CommonBufferBoosts((int)BoostsEnum.ECONOMICS_TRAIN_CAPACITY));			
        }
        long count1 =  troopMax,count2 = troopMax,count3 = troopMax,count4 = troopMax;
        if (!isUpdatePanel)
        {
            if (NeedOil > 0)
		    {
                count1 = Game.LocalResMgr.GetLocalStone() / NeedOil;
		    }
		
		    if (NeedElectricity > 0)
		    {
                count2 = Game.LocalResMgr.GetLocalWood() / NeedElectricity;
		    }
		
		    if (NeedUranium > 0)
		    {
                count3 = Game.LocalResMgr.GetLocalSilver() / NeedUranium;
            }
        }
        else
        {
            if (UpdateNeedOil > 0)
            {
                count1 = Game.LocalResMgr.GetLocalStone() / UpdateNeedOil;
            }

            if (UpdateNeedElectricity > 0)
            {
                count2 = Game.LocalResMgr.GetLocalWood() / UpdateNeedElectricity;
            }

            if (UpdateNeedUranium > 0)
            {
                count3 = Game.LocalResMgr.GetLocalSilver()/UpdateNeedUranium;
            }
        }

        resourceList = new List<long>();
		resourceList.Add(count1);
		resourceList.Add(count2);
		resourceList.Add(count3);
		resourceList.Sort();
		for (int i = 0; i < resourceList.Count; i++)
		{
			if (resourceList[i] < count4)
			{
				count4 = resourceList[i];
			}
		}
        AllBarracksNum = count4;
		// With nothing affordable, the slider and thumb colliders are turned off so the slider
		// can't be dragged.
		if(AllBarracksNum == 0){
			slider.value = 0;
			slider.gameObject.GetComponent<BoxCollider>().enabled = false;
			Thumb.GetComponent<BoxCollider>().enabled = false;
			Instant_Train.isEnabled = false;
			_Train.isEnabled = false;
		}else{
			slider.gameObject.GetComponent<BoxCollider>().enabled = true;
			Thumb.GetComponent<BoxCollider>().enabled = true;
			// With anything affordable, the slider starts full, matching the count set below.
			slider.value = 1;
			Instant_Train.isEnabled = true;
			_Train.isEnabled = true;
		}
		// The count starts at the limit, and time and gold are shown for it.
		input.value = count4.ToString();
		BuildBarracksNum = count4;
		AllTime = (long)(BuildBarracksNum*(isUpdatePanel ? UpdateNeedTrainingSpeed : NeedTrainingSpeed));
		Timeformat(AllTime);
		SpendGold(AllTime);
	}
	/// <summary>
	/// Requires _nextline, which is set when InitSoldierOK gets a next row. The next-level value
	/// fills each background bar as a fraction of the next-level maximum and replaces the number
	/// shown.
	/// </summary>
	void UpdateAttrSlider(){//更新滑动条
        SliderBGChangeAlpha(true);
        int _attval = (int)_line.GetRowField(ExlField_Ship.Attack);
        int attval = (int)_nextline.GetRowField(ExlField_Ship.Attack);
        float fg_attackvalue = attval / nextMaxAtk;
        // Green when the next level is higher, red when it is equal or lower.
        if ((int)_nextline.GetRowField(ExlField_Ship.Attack) > (int)_line.GetRowField(ExlField_Ship.Attack))
        {
            AttackSliderBg.GetComponentInChildren<UISprite>().color = Color.green;
        }
        else
        {
            AttackSliderBg.GetComponentInChildren<UISprite>().color = Color.red;
        }
        AttackSliderBg.value = fg_attackvalue;
        AttackSliderValue.text = attval.ToString();
        int _defval = (int)_line.GetRowField(ExlField_Ship.Defense);
        int defval = (int)_nextline.GetRowField(ExlField_Ship.Defense);
        float fg_defval = defval / nextMaxDef;
        if ((int)_nextline.GetRowField(ExlField_Ship.Defense) > (int)_line.GetRowField(ExlField_Ship.Defense))
        {
            DefSliderBg.GetComponentInChildren<UISprite>().color = Color.green;
        }
        else
        {
            DefSliderBg.GetComponentInChildren<UISprite>().color = Color.red;
        }
        DefSliderBg.value = fg_defval;
        DefValue.text = defval.ToString();

        int _healthval = (int)_line.GetRowField(ExlField_Ship.Health);
        int healthval = (int)_nextline.GetRowField(ExlField_Ship.Health);
        float fg_healthval = healthval / nextMaxHealth;
        if ((int)_nextline.GetRowField(ExlField_Ship.Health) > (int)_line.GetRowField(ExlField_Ship.Health))
        {
            HealthSliderBg.GetComponentInChildren<UISprite>().color = Color.green;
        }
        else
        {
            HealthSliderBg.GetComponentInChildren<UISprite>().color = Color.red;
        }
        HealthSliderBg.value = fg_healthval;
        HealthValue.text = healthval.ToString();

        int _speedval = (int)_line.GetRowField(ExlField_Ship.Speed);
        int speedval = (int)_nextline.GetRowField(ExlField_Ship.Speed);
        float fg_speedval = speedval / nextMaxSpeed;
        if ((int)_nextline.GetRowField(ExlField_Ship.Speed) > (int)_line.GetRowField(ExlField_Ship.Speed))
        {
            SpeedSliderBg.GetComponentInChildren<UISprite>().color = Color.green;
        }
        else
        {
            SpeedSliderBg.GetComponentInChildren<UISprite>().color = Color.red;
        }
        SpeedSliderBg.value = fg_speedval;
        SpeedValue.text = speedval + "mph";

        int _loadval = (int)_line.GetRowField(ExlField_Ship.Load);
        int loadval = (int)_nextline.GetRowField(ExlField_Ship.Load);
        float fg_loadval = loadval / nextMaxLoad;
        if ((int)_nextline.GetRowField(ExlField_Ship.Load) > (int)_line.GetRowField(ExlField_Ship.Load))
        {
            FuzhongSliderBg.GetComponentInChildren<UISprite>().color = Color.green;
        }
        else
        {
            FuzhongSliderBg.GetComponentInChildren<UISprite>().color = Color.red;
        }
        FuzhongSliderBg.value = fg_loadval;
        FuzhongSliderValue.text = GameCoinUtil.ToQianFenHaoString(loadval);

        // Runs after isUpdatePanel is set, so it uses the upgrade costs and the owned-count cap;
        // the labels after it use the upgrade costs too.
        ListPaiXu();
        OilNum.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalStone()) + "/" + GameCoinUtil.CoinFormat(UpdateNeedOil * BuildBarracksNum);
        ElectricityNum.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalWood()) + "/" + GameCoinUtil.CoinFormat(UpdateNeedElectricity * BuildBarracksNum);
        UnrainumNum.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalSilver()) + "/" + GameCoinUtil.CoinFormat(UpdateNeedUranium * BuildBarracksNum);
    }
	/// <summary>
	/// Shows or hides the five next-level background bars by activating or deactivating their
	/// GameObjects.
	/// </summary>
	void SliderBGChangeAlpha(bool isactive){
	if (!isactive)
	{
			AttackSliderBg.gameObject.SetActive(isactive);
			DefSliderBg.gameObject.SetActive(isactive);
			HealthSliderBg.gameObject.SetActive(isactive);
			SpeedSliderBg.gameObject.SetActive(isactive);
			FuzhongSliderBg.gameObject.SetActive(isactive);
		}
		else
		{
			AttackSliderBg.gameObject.SetActive(isactive);
			DefSliderBg.gameObject.SetActive(isactive);
			HealthSliderBg.gameObject.SetActive(isactive);
			SpeedSliderBg.gameObject.SetActive(isactive);
			FuzhongSliderBg.gameObject.SetActive(isactive);
		}
	}
    //关闭训练营面板
    void closeSoldier()
    {
        WorldUIMain.Instance.CloseUIWindow(WinID.ShipFactoryUIVo);
    }
    //训练
    void Train()
    {
        // The last argument is 0 here and 1 in InstantTrain. The count is sent as an int, and the
        // window closes after sending.
        if (!isUpdatePanel)
        {
            GameSendMsg.C2STroopBuild(WarShipTropId, (int)BuildBarracksNum, 0);
            WorldUIMain.Instance.CloseUIWindow(WinID.ShipFactoryUIVo);
        }
        else
        {
            GameSendMsg.C2SUpdateTroop(WarShipTropId, (int)BuildBarracksNum, 0);
            WorldUIMain.Instance.CloseUIWindow(WinID.ShipFactoryUIVo);
        }
    }
    //召唤
    void InstantTrain()
    {
        if (!isUpdatePanel)
        {
            GameSendMsg.C2STroopBuild(WarShipTropId, (int)BuildBarracksNum, 1);
            WorldUIMain.Instance.CloseUIWindow(WinID.ShipFactoryUIVo);
        }
        else
        {
            GameSendMsg.C2SUpdateTroop(WarShipTropId, (int)BuildBarracksNum, 1);
            WorldUIMain.Instance.CloseUIWindow(WinID.ShipFactoryUIVo);
        }
    }
    //跳转科研所
    void ClickGoToAcademy(GameObject btn)
    {
        // With exactly one ImprovedLab nothing happens; otherwise the window closes and a
        // one-button message shows over the city UI.
        if (Game.CityMgr.BuildingInfoWithType(BuildingType.ImprovedLab).Count == 1)
        {
            
        }
        else
        {
            WorldUIMain.Instance.CloseUIWindow(WinID.ShipFactoryUIVo);
            MessageCase mcase = new MessageCase();
            mcase.ShowSingleBtn(ExlDataMgr.GetText(1052), WorldUIMain.Instance.CenterCityUI, null, null);
        }
    }
    //跳转到属性介绍
	UIEventListener.VoidDelegate QDetailOnClick(int btnType)
	{
        // The returned handler reads _line or _nextline when clicked, not when it is created. A
        // null row does nothing.
        return (GameObject QDetailOnClick) =>
        {
            switch (btnType)
            {
                case 1:
                    if(_line!=null){
                    	CommonMoreInfoUI.OpenCommonMoreInfoUI(ExlDataMgr.GetTranslation(_line.GetRowField(ExlField_Ship.ShipDetail).ToString()), "Information");                    	
                    }
                    break;
                case 2:
                    if(_nextline!=null){
                    	CommonMoreInfoUI.OpenCommonMoreInfoUI(ExlDataMgr.GetTranslation(_nextline.GetRowField(ExlField_Ship.ShipDetail).ToString()), "Information");
                    }
                    break;
            }
        };
	}
    //跳转到升级界面
	void UpdateBtnOnClick(GameObject btn)
    {
        // isUpdatePanel is set before UpdateAttrSlider because the recalculation inside it checks
        // that flag.
        if(!isNextUnlock)
        {
            return;
        }
        else
        {
            isUpdatePanel = true;
            HeadIconPanel.gameObject.SetActive(false);
            UpdateHeadPanel.gameObject.SetActive(true);
            UnLockPanel_1.gameObject.SetActive(true);
            UnLockPanel_2.gameObject.SetActive(true);
            UpdateAttrSlider();
        }
        
    }
}
