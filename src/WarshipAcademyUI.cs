/*
 * Runs the warship academy screen, with three ship tabs and an upgrade tab chosen through State.
 * Each ship tab hides every panel and shows its own scroll view and picture. It fills its grid
 * once from the Unlock rows of type 1 whose group equals State, then re-initialises the science
 * queue bar. The list items built here call SetSlider with a ship row, which fills the stat
 * sliders and then the weapon slots. Awake loads the item prefab before Start opens the battleship
 * tab, and Init supplies the building info that the title and the upgrade list use.
 */
using System.Collections.Generic;
using UnityEngine;
using net_pb;

public class WarshipAcademyUI : ComponentBase
{
	#region behavious
	public UIScrollView BattleshipPanel;
	public UIScrollView CruiserPanel;
	public UIScrollView DestroyerPanel;
	public GameObject UpPanel;
	public GameObject BattleshipParent;
	public GameObject CruiserParent;
	public GameObject DestroyerParent;
	/// <summary>
	/// False from Awake, and set true 0.5 seconds after Start through Invoke by method name.
	/// </summary>
	public bool IfStartSetSlider = false;//呼吸设置Slider标志
	/// <summary>
	/// 建筑的右边三个状态切换
	/// </summary>	
	public GameObject BattleshipPic;
	public GameObject CruiserPic;
	public GameObject DestroyerPic;
	
	//==========下面是显示数值属性以及武器的===========
	public GameObject SliderSuo;
	public UISlider AttackSlider;
	public UISlider DefenseSlider;
	public UISlider HealthSlider;
	public UISlider SpeedSlider;
	public UISlider LoadSlider;
	
	public UILabel AttackNum;
	public UILabel DefenseNum;
	public UILabel HealthNum;
	public UILabel SpeedNum;
	public UILabel LoadNum;
	
	public GameObject AllWeapons;
	public GameObject[] Weapons;
	public GameObject CenterWarShip;
	public GameObject[] Buttons;
	public GameObject WarshipBottom;
	private bool UnlockState=false;
	//==========以下是SkillList显示的数据=============
	private GameObject WarshipSkillListPrefab;
    private List<WarshipSkillList> SkillList = new List<WarshipSkillList>();
	//==========以下是当前页的信息===================
	private int State;//1为战列、2为巡洋、3为驱逐
	private long AllTime;//用于计算科技研究时间
    private S2CBuildingInfo info;
    private PBQueueTimeInfo QueueTimeInfo;
	private ExlRow SliderLine = null;
    private QueueTimeBottomUI QueueTimeBottom;
    private GameObject titlePrefab;
    private CommonUITitle uiTitle;

    private BuildingUpItemList upList;
	#endregion

	#region 初始化
	void Start()
	{
	    // Start calls AddQueueTime, and ClickBattleShipBtn then calls it again. The bar is created
	    // on the first call and re-initialised on the second.
	    AddQueueTime();
		ClickBattleShipBtn();
		AllWeapons.SetActive(false);
		Invoke("StartInitSlider", 0.5f);
	}
	
	private void StartInitSlider()
	{
		IfStartSetSlider = true;
	}
	
	void Awake()
	{
		IfStartSetSlider = false;
		UnlockState = false;
		WarshipSkillListPrefab = GameAssetCache.LoadPrefab("Prefabs/LabWarship/WarshipSkillList") as GameObject;
	}
	
	void OnEnable()
    {
    
    }
    
    void OnDisable()
    {
    
    }
	#endregion

	void Update()
	{
	}

    private void AddQueueTime()
    {
        // The bar is created only once; later calls only re-initialise it for the science queue.
        if (QueueTimeBottom == null)
        {
            GameObject queueTimeBottomPrefab = GameAssetCache.LoadPrefab("Prefabs/QueueTimePrefab/QueueTimeBottomUI") as GameObject;
            GameObject objBottom = NGUITools.AddChild(gameObject, queueTimeBottomPrefab);
            QueueTimeBottom = objBottom.GetComponent<QueueTimeBottomUI>();

            QueueTimeBottom.InitQueueTimeBottomUI(QueueTimeType.QUEUE_SCIENCE,0);
        }
        else
        {
            QueueTimeBottom.InitQueueTimeBottomUI(QueueTimeType.QUEUE_SCIENCE, 0);
        }
    }

    /// <summary>
    /// 初始化标题
    /// </summary>
    /// <param name="info"></param>
    public void Init(S2CBuildingInfo info)
    {
        this.info = info;
        // The title prefab and the title object are created on the first call only. Later calls
        // reuse them with the new info.
        if (titlePrefab == null)
        {
            titlePrefab = GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CommonUITitle") as GameObject;
        }

        if (uiTitle == null)
        {
            uiTitle = NGUITools.AddChild(gameObject, titlePrefab).GetComponent<CommonUITitle>();
        }

        uiTitle.Init(info, null, null, -1, false);
        uiTitle.InitStrategyId(true, ExlField_StrategyId.GetUIToStrategyId("AcademyUI"));
    }

    #region 点击事件
	//==============================================区域一
	public void ClickBattleShipBtn()
	{
		State = 1;
		HideAll();
		BattleshipPanel.gameObject.SetActive(true);
		BattleshipPic.SetActive(true);
		CenterWarShip.SetActive(true);
		Addchild(BattleshipPanel,BattleshipParent);
        AddQueueTime();
		// The clicked tab's button gets 0 and the other three get 1. Buttons needs at least four
		// entries, and index 3 is the upgrade tab.
		Game.Instance.ChangeRadioButton(0, Buttons[0]);
		Game.Instance.ChangeRadioButton(1, Buttons[1]);
		Game.Instance.ChangeRadioButton(1, Buttons[2]);
		Game.Instance.ChangeRadioButton(1, Buttons[3]);
	}
	public void ClickCruiserBtn()
	{
		State = 2;
		HideAll();
		CruiserPanel.gameObject.SetActive(true);
		CruiserPic.SetActive(true);
		CenterWarShip.SetActive(true);
		Addchild(CruiserPanel,CruiserParent);
        AddQueueTime();
		Game.Instance.ChangeRadioButton(1, Buttons[0]);
		Game.Instance.ChangeRadioButton(0, Buttons[1]);
		Game.Instance.ChangeRadioButton(1, Buttons[2]);
		Game.Instance.ChangeRadioButton(1, Buttons[3]);
	}
	public void ClickDestroyerBtn()
	{
		State = 3;
		HideAll();
		DestroyerPanel.gameObject.SetActive(true);
		DestroyerPic.SetActive(true);
		CenterWarShip.SetActive(true);
		Addchild(DestroyerPanel,DestroyerParent);
	    AddQueueTime();
		Game.Instance.ChangeRadioButton(1, Buttons[0]);
		Game.Instance.ChangeRadioButton(1, Buttons[1]);
		Game.Instance.ChangeRadioButton(0, Buttons[2]);
		Game.Instance.ChangeRadioButton(1, Buttons[3]);
	}
    //==============================================区域二
    public void ClickUpGradeBtn()
    {
        State = 4;
        HideAll();
        // The upgrade tab hides the ship view and weapons and closes the queue bar. Switching back
        // to a ship tab runs AddQueueTime again.
        CenterWarShip.SetActive(false);
        AllWeapons.SetActive(false);
        UpPanel.gameObject.SetActive(true);
        AddUpGride();
        QueueTimeBottom.Close();
        Game.Instance.ChangeRadioButton(1, Buttons[0]);
        Game.Instance.ChangeRadioButton(1, Buttons[1]);
        Game.Instance.ChangeRadioButton(1, Buttons[2]);
        Game.Instance.ChangeRadioButton(0, Buttons[3]);
    }

    private void AddUpGride()
    {
        if (upList == null)
        {
            GameObject objPrefab = GameAssetCache.LoadPrefab("Prefabs/CityUI/BuildingUpItemList") as GameObject;
            GameObject obj = NGUITools.AddChild(UpPanel, objPrefab);

            upList = obj.GetComponent<BuildingUpItemList>();
        }

        // The list is created once and re-initialised with the current info on every visit; info
        // comes from Init.
        upList.Init(info, BuildingCreateOrUpgradeState.EUpgrade);
    }

    #endregion

	private void HideAll()
	{
		BattleshipPanel.gameObject.SetActive(false);
		CruiserPanel.gameObject.SetActive(false);
		DestroyerPanel.gameObject.SetActive(false);
		UpPanel.gameObject.SetActive(false);
		
		BattleshipPic.SetActive(false);
		CruiserPic.SetActive(false);
		DestroyerPic.SetActive(false);
	}

	#region 当点击区域一的时候加载内容
	private void Addchild(UIScrollView scrowview,GameObject parent)
	{
		// A parent that already has children is left as it is. Each tab's list is therefore built
		// once, and later table changes need the children cleared first.
		if (parent.transform.childCount > 0)
		{
			return;
		}
		int TemNum = 1;
		for (int i = 0; i <= ExlDataMgr.Unlock.GetRowCount(); i++)
		{
			ExlRow line = ExlDataMgr.Unlock.GetRowByIndex(i);
			if (line != null && (int)line.GetRowField(ExlField_Unlock.UnlockType) == 1 && (int)line.GetRowField(ExlField_Unlock.UnlockGroup)== State)
			{
				GameObject go = NGUITools.AddChild(parent, WarshipSkillListPrefab);
				if (TemNum != 1)
				{
					// The first matching row keeps full scale, and every later item is drawn at
					// 0.8.
					go.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
				}
				UIDragScrollView SetDrag = go.GetComponent<UIDragScrollView>();
				SetDrag.scrollView = scrowview;//视点添加。。。
				WarshipSkillList iWarshipSkillList = go.GetComponent<WarshipSkillList>();
                // SkillList keeps the items of every tab that has been built.
                SkillList.Add(iWarshipSkillList);
				iWarshipSkillList.InitList(this, line);
				TemNum ++;
			}
		}
        //最后这里需要刷新页面
	    if (BattleshipPanel.gameObject.activeSelf)
	    {
	        BattleshipPanel.gameObject.SetActive(false);
	        BattleshipPanel.gameObject.SetActive(true);
	        BattleshipParent.GetComponent<UIGrid>().Reposition();
	        BattleshipPanel.RepositionLate();
	    }
	    if (CruiserPanel.gameObject.activeSelf)
	    {
	        CruiserPanel.gameObject.SetActive(false);
	        CruiserPanel.gameObject.SetActive(true);
	        CruiserParent.GetComponent<UIGrid>().Reposition();
	        CruiserPanel.RepositionLate();
	    }
	    if (DestroyerPanel.gameObject.activeSelf)
	    {
	        DestroyerPanel.gameObject.SetActive(false);
	        DestroyerPanel.gameObject.SetActive(true);
	        DestroyerParent.GetComponent<UIGrid>().Reposition();
	        DestroyerPanel.RepositionLate();
	    }
	}

	//===========================下面是刷新中间模块=================================
	/// <summary>
	/// 设置某Skill的数值，给WarshipSkillList调用，第二个参数是现实灰化还是正常颜色
	/// </summary>
	/// <param name="line"></param>
	public void SetSlider(ExlRow line,bool unlockstate)
	{
		if (line == null)
		{
			return;
		}
		//防止重复设置
		if(SliderLine == line && UnlockState == unlockstate)
		{
			return;
		}
		// The state is stored only after the repeat check above, which compares the row by
		// reference.
		UnlockState = unlockstate;//更新状态
		// The lock overlay shows when the ship is locked.
		SliderSuo.SetActive(!unlockstate);
		SliderLine = line;
		// Each slider is the value divided by its max, as float division. For example, Attack 300
		// with Attack_Max 1200 gives 0.25.
		AttackSlider.value = (int)line.GetRowField(ExlField_Ship.Attack)/(float)(int)line.GetRowField(ExlField_Ship.Attack_Max);
		DefenseSlider.value = (int)line.GetRowField(ExlField_Ship.Defense)/(float)(int)line.GetRowField(ExlField_Ship.Defense_Max);
		HealthSlider.value = (int)line.GetRowField(ExlField_Ship.Health)/(float)(int)line.GetRowField(ExlField_Ship.Health_Max);
		SpeedSlider.value = (int)line.GetRowField(ExlField_Ship.Speed)/(float)(int)line.GetRowField(ExlField_Ship.Speed_Max);
		LoadSlider.value = (int)line.GetRowField(ExlField_Ship.Load)/(float)(int)line.GetRowField(ExlField_Ship.Load_Max);
		AttackNum.text = ((int)line.GetRowField(ExlField_Ship.Attack)).ToString();
		DefenseNum.text = ((int)line.GetRowField(ExlField_Ship.Defense)).ToString();
		HealthNum.text = ((int)line.GetRowField(ExlField_Ship.Health)).ToString();
		SpeedNum.text = ((int)line.GetRowField(ExlField_Ship.Speed)).ToString();
		LoadNum.text = ((int)line.GetRowField(ExlField_Ship.Load)).ToString();
		//设置数值
		SetWeapon(line);
	}
	
	/// <summary>
	/// 设置武器装备
	/// </summary>
	/// <param name="line"></param>
	public void SetWeapon(ExlRow line)
	{
		string id = line.GetRowField(ExlField_Ship.ShipWeaponID).ToString();
		string[] idlist = id.Split(',');
		if (idlist.Length == 1 && int.Parse(idlist[0]) == -1)//舰船不带装备
		{
			AllWeapons.SetActive(false);
			return;
		}
		// All five slots are hidden first, so Weapons needs five entries. Two IDs fill slots 0 and
		// 1, and three IDs fill slots 2 to 4: "11,12,13" puts 11 in slot 2 and 13 in slot 4. Any
		// other count leaves the weapon area shown with no slots.
		AllWeapons.SetActive(true);
		for(int i = 0; i < 5; i++)
		{
			Weapons[i].SetActive(false);
		}
		if (idlist.Length == 2)
		{
		    for (int i = 0; i < 2; i++)
		    {
		        SetWeaponDetail(Weapons[i],int.Parse(idlist[i]));
		    }
		}
		else if (idlist.Length == 3)
		{
		    for (int i = 2; i < 5; i++)
		    {
		        SetWeaponDetail(Weapons[i],int.Parse(idlist[i-2]));
		    }
		}
	}
	
	/// <summary>
	/// Activates the slot, then looks up the Unlock rows of type 2 whose SorWID equals id and takes
	/// the slot's WarshipWeapon component for each one.
	/// </summary>
	private void SetWeaponDetail(GameObject obj,int id)
	{
		obj.SetActive(true);
		for (int i = 0; i <= ExlDataMgr.Unlock.GetRowCount(); i++)
		{
			ExlRow line = ExlDataMgr.Unlock.GetRowByIndex(i);
			if (line != null && (int)line.GetRowField(ExlField_Unlock.UnlockType) == 2 && 
			((int)line.GetRowField(ExlField_Unlock.SorWID) == id))
			{
				WarshipWeapon warweapon = obj.GetComponent<WarshipWeapon>();
			}
		}
	}
	#endregion
}
