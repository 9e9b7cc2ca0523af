/*
 * Drives the player profile panel, which shows name, avatar, alliance, power, kills, title, VIP
 * state and country flag, plus three tabs: statistics, boosts and base resources. Each tab hides
 * every row under its parent and then refills rows from a pool, so returning to a tab reuses the
 * same objects. Ranking rows are appended after the statistics rows when the server's ranking
 * reply arrives, and OnEnable sends that request. Avatar uploads take several round trips: the
 * upload-auth request, its event, the native camera or album, an upload-success message, and
 * finally the photo-change event that closes the loading indicator. Update runs the one-second VIP
 * and photo-cooldown countdowns.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoleAttrbute : ComponentBase
{
    /// <summary>
    /// Prefab opened by OnClickMoreBtn; an empty string makes that button do nothing.
    /// </summary>
    public string UIPrefabPath = "Prefabs/More/MorePanel";


    public GameObject RolePhotoPanel;
    public UILabel   RolePhotoCDLabel;
    public GameObject RolePhotoNoBtns;
    public UIButton RolePhotoNoBtns_camera;
    public UIButton RolePhotoNoBtns_pick;
    public GameObject RolePhotoAlreadBtns;
    public UIButton RolePhotoAlreadBtns_camera;
    public UIButton RolePhotoAlreadBtns_pick;

    public GameObject AllButtons;
    public UIRadioButton[] Buttons;
    public GameObject AttributePanel;
    public GameObject BoostAttributePanel;
    public GameObject BaseAttributePanel;
    public UILabel roleName;
    public UITexture RoleImg;
    public UILabel allianceName;
    public UILabel powerLab;
    public UILabel killsLab;
    public UITexture TitleIcon;

    public UILabel VipUnActiveLab;//VIP未激活
    public UILabel VipTimeLabel;//vip时间
    public UILabel VipLvLab;
    public UIButton goAllianceBtn;
    public UILabel goAllianceBtnLab;

    public GameObject StatsParents;
    public GameObject BootsParents;
    public GameObject BaseStatsParents;
    public GameObject StateTitle;
    public GameObject RankTitle;
    public GameObject EditIconObj;
    public UITexture FlagTexture;

    public GameObject PowerAreaBtn;
    /// <summary>
    /// Cached on first use by GetFreeBaseAttributeList, so the prefab is loaded at most once per
    /// panel instance.
    /// </summary>
    private GameObject rolerecourcePre = null;

    /// <summary>
    /// Shared by the statistics and boost pools: both instantiate the same row prefab, only under
    /// different parents.
    /// </summary>
    private GameObject attListPrefab = null;
    private string titleName = string.Empty;
    private string titleInfo = string.Empty;
    private int titleId;
    //倒计时相关
    private double countDownVip        = 0;
    /// <summary>
    /// Set only while VIP is active; Update decrements countDownVip once per delayTime seconds of
    /// real time.
    /// </summary>
    private bool isVipCountDown        = false;
    private bool isPhotoCountDown = false;
    private float delayTime            = 1.0f;
    private float nextTime             = 0f;
    private float nextPhotoTime        = 0f;

    /// <summary>
    /// The list is never cleared. A row counts as free when its GameObject is inactive, and every
    /// Init method deactivates all children of its parent first.
    /// </summary>
    private List<RoleAttrbuteList> totalAttlist = new List<RoleAttrbuteList>();//被加载出来并且添加到列表中的属性list
    private List<RoleAttrbuteList> totalBootAttlist = new List<RoleAttrbuteList>();//被加载出来并且添加到列表中的Boost属性list
    private List<RoleRecourceList> totalBsseAttlist = new List<RoleRecourceList>();//被加载出来并且添加到列表中的Base属性list
    /// <summary>
    /// Path of the avatar texture, compared case-insensitively in DownLoadAssetCallback to decide
    /// whether a finished download belongs to the avatar.
    /// </summary>
    private string _CurrRoleImg = string.Empty;
    private string _CurrFlagTexture;
    /// <summary>
    /// Checked by the ranking handler to drop one reply; nothing in this class sets it to true.
    /// </summary>
    private bool isFirst = false;
  
    public CommonUITitleSmall UITip;
    /// <summary>
    /// True from OnEnable until the first ClickStatistics call, so that call skips building ranking
    /// rows, which the ranking reply builds later.
    /// </summary>
    private bool FristInit = true;

    //当前玩家头像更新后的显示
    private string sprName;
    private string recourName;
    private string recDesc;
    private ExlData exldata;
    /// <summary>
    /// Seconds left before a new custom photo can be chosen; it is a float but is decremented by
    /// whole seconds in Update.
    /// </summary>
    private float cooldownTimePhoto = 0;

    private int clickState = 0; //1打开相机   2相册授权
	
	#region 系统


	private void Awake()
	{
		// Subscribed in Awake and removed in OnDestroy, unlike the other events, so ranking
		// replies are still handled while the panel is disabled.
		Singleton<Game>.Instance.OnS2CUserRankingEvt += new Game.OnS2CUserRankingDel(this.Instance_OnS2CUserRankingEvt);
        UITip.GetComponent<CommonUITitleSmall>().Init(ExlDataMgr.GetText(1058), ExlField_StrategyId.GetUIToStrategyId("RoleAttrbute"), true);

        // In audit-service mode the edit icon and the power area button are both hidden.
        if (Singleton<Game>.Instance.IfInAuditService())
        {
            EditIconObj.SetActive(false);
        }
        else
        {
            EditIconObj.SetActive(true);
        }

        PowerAreaBtn.SetActive(!Singleton<Game>.Instance.IfInAuditService());
        


	}

	private void OnDestroy()
	{
		Singleton<Game>.Instance.OnS2CUserRankingEvt -= new Game.OnS2CUserRankingDel(this.Instance_OnS2CUserRankingEvt);
	}

	private void OnEnable()
	{       
        // These four subscriptions are paired with the removals in OnDisable, so the handlers run
        // only while the panel is enabled.
        Singleton<Game>.Instance.StrongholdChangeName += ChangeNameSuccess;
        Singleton<Game>.Instance.OnChangeCountryFlagEvent += refreshFlag;
        Singleton<Game>.Instance.OnS2CChangePhotoEvent    += refreshPhoto;
        Singleton<Game>.Instance.OnS2CGetUploadAuthEvent += getPhotoAuth;

        // Must be reset before ClickStatistics below, so the first statistics build does not call
        // the ranking handler before the server has answered.
        FristInit           = true;
        InitRoleInfo();
        // The loading indicator is closed by Instance_OnS2CUserRankingEvt when the ranking reply
        // arrives.
        LittleLoading.Open();
        GameSendMsg.C2SSendUserRanking(Singleton<Game>.Instance.ClientRoleInfo.role_id);        
        ClickStatistics();
        // Turning the button group off and on again restarts its components after the radio
        // buttons are set.
        AllButtons.SetActive(false);
        AllButtons.SetActive(true);
	}

	private void OnDisable()
	{
        Singleton<Game>.Instance.StrongholdChangeName -= ChangeNameSuccess;
        Singleton<Game>.Instance.OnChangeCountryFlagEvent -= refreshFlag;
        Singleton<Game>.Instance.OnS2CChangePhotoEvent    -= refreshPhoto;
        Singleton<Game>.Instance.OnS2CGetUploadAuthEvent -= getPhotoAuth;
	}

    void Start()
    {

    }
    /// <summary>
    /// Raised through StrongholdChangeName after a rename; an empty name leaves the label
    /// unchanged.
    /// </summary>
    private void ChangeNameSuccess(string newName)
    {
        if (newName != string.Empty)
        {
            roleName.text = newName;
        }
    }

   
    /// <summary>
    /// Both countdowns use realtimeSinceStartup, so they keep ticking at one step per second even
    /// when Time.timeScale changes.
    /// </summary>
    void Update ()
    {
       if (isVipCountDown && Time.realtimeSinceStartup > nextTime)
        {
            nextTime = Time.realtimeSinceStartup + delayTime;
            // Once the VIP counter reaches 0 it stays at 0 and keeps redrawing "0", because
            // isVipCountDown is never cleared here.
            if (countDownVip > 0)
            {
                countDownVip--;
                VipTimeLabel.text = DateTimeExtend.ToSmartTimeFormatString((int)countDownVip);
            }
            else if(countDownVip <= 0)
            {
                countDownVip = 0;
                VipTimeLabel.text = DateTimeExtend.ToSmartTimeFormatString((int)countDownVip);
            }
        }
       if (isPhotoCountDown && Time.realtimeSinceStartup > nextPhotoTime)
       {
           nextPhotoTime = Time.realtimeSinceStartup + delayTime;
           // Example: 3 seconds left shows 3, 2, 1, and on the next tick the countdown stops and
           // all four photo buttons are enabled again.
           if (cooldownTimePhoto > 0)
           {
               cooldownTimePhoto--;
               RolePhotoCDLabel.text = DateTimeExtend.ToSmartTimeFormatString((int)cooldownTimePhoto);
           }
           else if (cooldownTimePhoto <= 0)
           {
               // Clearing the flag stops further ticks until OnClickHeadDown starts a new
               // cooldown.
               isPhotoCountDown      = false;
               cooldownTimePhoto     = 0;
               RolePhotoCDLabel.text = DateTimeExtend.ToSmartTimeFormatString((int)cooldownTimePhoto); 

               RolePhotoNoBtns_camera.isEnabled     = true;
               RolePhotoNoBtns_pick.isEnabled       = true;
               RolePhotoAlreadBtns_camera.isEnabled = true;
               RolePhotoAlreadBtns_pick.isEnabled   = true;
           }
       }
       

	}
	#endregion

	#region 回调函数
	/// <summary>
	/// Adds one row per Stats table entry whose If_Rank is 1, after the RoleStats rows that
	/// InitRoleStats has already activated under the same parent.
	/// </summary>
	private void Instance_OnS2CUserRankingEvt()
	{
		// Closes the loading indicator opened in OnEnable.
		LittleLoading.Close();
        
		// The first ranking reply after the panel opens must build the rows: ClickStatistics in
		// OnEnable leaves FristInit false and does not rebuild ranks, so isFirst starts false and
		// this check never swallows the reply to the request sent in OnEnable.
		if (this.isFirst)
        {
			this.isFirst = false;
            return;
		}
        
		// displayIndex counts only the rows with If_Rank equal to 1, so each ranked row gets a dense
		// display index 0, 1, 2 regardless of gaps in the table.
		int displayIndex = 0;
		for (int i = 0; i < ExlDataMgr.Stats.GetRowCount(); i++)
		{
            ExlRow rowByIndex = ExlDataMgr.Stats.GetRowByIndex(i);
			if (rowByIndex != null)
            {
				// The field is cast straight to int, so If_Rank must hold an integer value for
				// each non-null row.
				int ifRank = (int)rowByIndex.GetRowField(ExlField_Stats.If_Rank);
				if (ifRank == 1)
                {
					RoleAttrbuteList freeAttributeList = this.GetFreeAttributeList();
                    // IDs are zero-padded to two digits, so ID 7 gives the object name "Stats207".
                    freeAttributeList.gameObject.name = "Stats2" + string.Format("{0:d2}", (int)rowByIndex.GetRowField(ExlField_Stats.ID));
					// The StatsID field is turned into text and parsed as the ranking key; a row
					// with no ranking entry is shown with rank 0 and the flag set to false.
					if (Game.RankingMgr.userRanking.ContainsKey(int.Parse(rowByIndex.GetRowField(ExlField_Stats.StatsID).ToString())))
                    {
						freeAttributeList.InitUserRanking(rowByIndex, displayIndex, Game.RankingMgr.userRanking[int.Parse(rowByIndex.GetRowField(ExlField_Stats.StatsID).ToString())], true);
                    }
                    else
                    {
						freeAttributeList.InitUserRanking(rowByIndex, displayIndex, 0, false);
					}
					displayIndex++;
				}
			}
		}
        {
			// Lays out the rows again and scrolls the statistics view back to the top after rows
			// are added.
			this.StatsParents.gameObject.GetComponent<UITable>().Reposition();
		
			
			this.AttributePanel.GetComponent<UIScrollView>().ResetPosition();
		}
	}
	#endregion

	#region 按钮函数
	/// <summary>
	/// Does nothing when the player has no alliance, meaning an alliance id of 0.
	/// </summary>
	public void ClickAllianceBtn()
	{		
		// An alliance id of 0 means the player is in no alliance.
		if (Game.AlliancesMgr.AllianceInfo.id == 0L)
		{
		}
        else
        {
            //装载选择联盟的面板
            ComponentBase window = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Alliance/AllianceInformation", 0);
            AllianceInformation allianceInformation = (AllianceInformation)window;
            allianceInformation.InitAllianceInfo(Game.AlliancesMgr.AllianceInfo, 0);
        }
	}
    /// <summary>
    /// Three checks in order: the feature must be open, the CVBase building must reach the
    /// configured level, and the role's GroundLineVisible value must be 1. Each failure shows its
    /// own message.
    /// </summary>
    public void ClickPowerAreaBtn()
    {
        if(!Game.PowerAreaMgr.GetIfOpen())
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage((int)FunctionModule.FuncType.NoPhaseFunction);
            return;
        }

        // int.Parse throws if the configured argument is not numeric.
        int needLevl = int.Parse(ExlField_GameConfig.GetArg1((int)GameConfig_Type.CvBaseLevel));
        if (Game.CityMgr.BuildLevel(BuildingType.CVBase) >= needLevl)
        {
            // A missing GroundLineVisible entry counts the same as any value other than 1.
            if (Singleton<Game>.Instance.RoleData.ContainsKey(RoleAttributeType.GroundLineVisible) && Singleton<Game>.Instance.RoleData[RoleAttributeType.GroundLineVisible] == 1)
            {
                // Switches to the inner city before opening the power area UI and activating the
                // 2D city scene object.
                CityMainManager.Instance.ChangeInnerCity(true);
                WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/PowerArea/PowerAreaUI");
                WorldInit.Instance.My2DCitySceneMainObj.SetActive(true);
            }
            else
            {
                Singleton<MessageTotalMgr>.Instance.PushMessage((int)FunctionModule.FuncType.ModuleNoOpen);

            }
        }
        else
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(((int)FunctionModule.FuncType.BaseBuidLevelLow), false, 1, needLevl);
        }
    }
    private void ClickMyHeroBtn()
    {
        {    
            WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Hero/HeroUI");
        }
    }
   
	/// <summary>
	/// Shows the statistics tab. On the first call after OnEnable it builds only the RoleStats
	/// rows; on later calls it also rebuilds the ranking rows from the last ranking data.
	/// </summary>
	private void ClickStatistics()
	{
        Buttons[0].Set(true);
        Buttons[1].Set(false);
        Buttons[2].Set(false);

        InitRoleStats();
        // FristInit is true only straight after OnEnable, so ranking rows are added only when the
        // user comes back to this tab.
        if (FristInit)
        {
            FristInit = false;                         
        }
        else
        {
            Instance_OnS2CUserRankingEvt();
        }

        // The first argument is 0 for the selected button and 1 for the others, matching the Set
        // calls above.
        Singleton<Game>.Instance.ChangeRadioButton(0, Buttons[0].gameObject, 149);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[1].gameObject, 128);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[2].gameObject, 126);


		// Only one of the three tab panels is active at a time.
		this.AttributePanel.gameObject.SetActive(true);
		this.BoostAttributePanel.gameObject.SetActive(false);
		this.BaseAttributePanel.gameObject.SetActive(false);
		
		this.StatsParents.gameObject.GetComponent<UITable>().Reposition();
		
		
		this.AttributePanel.GetComponent<UIScrollView>().RepositionLate();
	}

	/// <summary>
	/// Hides every existing row first so the pool hands rows out again from the start. It then
	/// shows RoleStats rows that have a StatsID other than -1 and If_Show_1 equal to 1, numbered
	/// densely from 0.
	/// </summary>
	private void InitRoleStats()
	{
		for (int i = 0; i < this.StatsParents.transform.childCount; i++)
		{
			this.StatsParents.transform.GetChild(i).gameObject.SetActive(false);
		}
		this.SetTitleActive(true);
		int displayIndex = 0;
		// The loop runs up to and including GetRowCount, and the null check skips any index with
		// no row.
		for (int i = 0; i <= ExlDataMgr.RoleStats.GetRowCount(); i++)
		{
            ExlRow rowByIndex = ExlDataMgr.RoleStats.GetRowByIndex(i);
			if (rowByIndex != null)
            {
				int num2;
				num2 = (int)rowByIndex.GetRowField(ExlField_RoleStats.StatsID);
				if (num2 != -1)
                {
					num2 = (int)rowByIndex.GetRowField(ExlField_RoleStats.If_Show_1);
					if (num2 == 1)
                    {
						RoleAttrbuteList freeAttributeList = this.GetFreeAttributeList();
						freeAttributeList.gameObject.name = "Stats1" + string.Format("{0:d2}", (int)rowByIndex.GetRowField(ExlField_RoleStats.ID));
						// The last argument is 1 for statistics rows and 2 for boost rows.
						freeAttributeList.InitRoleAttrbuteList(rowByIndex, displayIndex, 1);
						displayIndex++;
					}
				}
			}
		}
		
		this.StatsParents.GetComponent<UITable>().Reposition();
		
	}

	/// <summary>
	/// Shows or hides both the state and rank column headers together.
	/// </summary>
	private void SetTitleActive(bool isavtive)
	{
		this.StateTitle.SetActive(isavtive);
		this.RankTitle.SetActive(isavtive);
	}

	/// <summary>
	/// Shows the boosts tab; the boost rows are rebuilt on every click.
	/// </summary>
	private void ClickBoostsBtn()
	{
		
		this.Buttons[0].Set(false);
		this.Buttons[1].Set(true);
		this.Buttons[2].Set(false);

		this.InitRoleAttrbuteBoosts();
		
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[0].gameObject, 128);
        Singleton<Game>.Instance.ChangeRadioButton(0, Buttons[1].gameObject, 149);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[2].gameObject, 126);

		this.AttributePanel.gameObject.SetActive(false);
		this.BoostAttributePanel.gameObject.SetActive(true);
		this.BaseAttributePanel.gameObject.SetActive(false);
		
		this.BootsParents.gameObject.GetComponent<UITable>().Reposition();
		
		this.BoostAttributePanel.GetComponent<UIScrollView>().ResetPosition();
	}
    /// <summary>
    /// Adds a boost row for each RoleBoosts row whose If_Show is not -1. Rows come from their own
    /// pool under BootsParents.
    /// </summary>
    private void InitRoleAttrbuteBoosts()
    {
        for (int i = 0; i < this.BootsParents.transform.childCount; i++)
        {
            this.BootsParents.transform.GetChild(i).gameObject.SetActive(false);
        }
        // shownCount is counted but unused for placement; the row index passed below is If_Show itself,
        // so If_Show doubles as the display order.
        int shownCount = 1;
        for (int i = 0; i <= ExlDataMgr.RoleBoosts.GetRowCount(); i++)
        {
            ExlRow rowByIndex = ExlDataMgr.RoleBoosts.GetRowByIndex(i);
            if (rowByIndex != null)
            {
                int if_Show = (int)rowByIndex.GetRowField(ExlField_RoleBoosts.If_Show);
                if (if_Show != -1)
                {
                    int boostType = (int)rowByIndex.GetRowField(ExlField_RoleBoosts.BoostType);
                    RoleAttrbuteList freeBoostAttributeList = this.GetFreeBoostAttributeList();
                    // Example: BoostType 3 with If_Show 5 gives the name "Boosts305".
                    freeBoostAttributeList.gameObject.name = "Boosts" + boostType.ToString() + string.Format("{0:d2}", if_Show);
                    freeBoostAttributeList.InitRoleAttrbuteList(rowByIndex, if_Show, 2);
                    shownCount++;
                }
            }
        }        
        
        this.BootsParents.gameObject.GetComponent<UITable>().Reposition();
        
    }

	/// <summary>
	/// Shows the base resource tab, rebuilding its three rows on each click.
	/// </summary>
	private void ClickBase()
	{
        
		this.Buttons[0].Set(false);
		this.Buttons[1].Set(false);
		this.Buttons[2].Set(true);
		
		this.InitRoleBaseInfo();

        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[0].gameObject, 128);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[1].gameObject, 126);
        Singleton<Game>.Instance.ChangeRadioButton(0, Buttons[2].gameObject, 149);

		this.AttributePanel.gameObject.SetActive(false);
		this.BoostAttributePanel.gameObject.SetActive(false);
		this.BaseAttributePanel.gameObject.SetActive(true);

        // Invoke finds the method by name, so renaming ResetTable would stop the relayout without
        // any compile error.
        Invoke("ResetTable", 0.2f);

	}

    /// <summary>
    /// Lays out the base table, moves its scroll view back to the start and resets the clipping,
    /// 0.2 seconds after ClickBase.
    /// </summary>
    private void ResetTable()
    {
        BaseStatsParents.gameObject.GetComponent<UITable>().Reposition();
        BaseAttributePanel.GetComponent<UIScrollView>().ResetPosition();
        BaseAttributePanel.GetComponent<UIScrollView>().ResetClipping();
    }

    
    /// <summary>
    /// Builds exactly three resource rows, one for each index 0, 1 and 2 handled by GetRecourceNum.
    /// </summary>
    private void InitRoleBaseInfo()
    {
        for (int i = 0; i < this.BaseStatsParents.transform.childCount; i++)
        {
            this.BaseStatsParents.transform.GetChild(i).gameObject.SetActive(false);
        }
        int rowNumber = 1;
        string recourceNum = null;
        for (int i = 0; i <= 2; i++)
        {
            // GetRecourceNum also sets sprName, recourName, recDesc and exldata as a side effect,
            // and InitRecource reads them on the next lines, so it must be called first.
            recourceNum = GetRecourceNum(i);
            RoleRecourceList freeBaseAttributeList = this.GetFreeBaseAttributeList();
            freeBaseAttributeList.gameObject.name = "Stats" + string.Format("{0:d2}", rowNumber);
            // The panel passes itself to each row as the last argument.
            freeBaseAttributeList.InitRecource(recourceNum, this.sprName, this.recourName, this.exldata, this.recDesc, i, this);
            rowNumber++;
        }
        this.BaseStatsParents.gameObject.GetComponent<UITable>().Reposition();
    }

	/// <summary>
	/// Returns the first inactive pooled row after activating it. Only when every pooled row is in
	/// use does it create a new one under StatsParents and add it to the pool.
	/// </summary>
	private RoleAttrbuteList GetFreeAttributeList()
	{
		using (List<RoleAttrbuteList>.Enumerator poolEnumerator = this.totalAttlist.GetEnumerator())
		{
			while (poolEnumerator.MoveNext())
			{
				RoleAttrbuteList pooledItem = poolEnumerator.Current;
				if (pooledItem != null && !pooledItem.gameObject.activeSelf)
				{
					pooledItem.gameObject.SetActive(true);
					return pooledItem;
				}
			}
		}
        // The prefab is loaded once and kept in attListPrefab for later rows in both pools.
        if (attListPrefab == null)
        {
            attListPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/RoleAttrbutePrefab/RoleAttrbuteList");
        }
        GameObject gameObject = NGUITools.AddChild(this.StatsParents, attListPrefab);
		if (gameObject == null)
        {
			Debug.LogError("atttibute list is null");
		}
		// If AddChild returned null, the error above is logged and this line then throws.
		RoleAttrbuteList newItem = gameObject.GetComponent<RoleAttrbuteList>();
		this.totalAttlist.Add(newItem);
		return newItem;
	}

	/// <summary>
	/// Same pooling as GetFreeAttributeList, but it uses totalBootAttlist and the BootsParents
	/// parent.
	/// </summary>
	private RoleAttrbuteList GetFreeBoostAttributeList()
	{
		using (List<RoleAttrbuteList>.Enumerator poolEnumerator = this.totalBootAttlist.GetEnumerator())
		{
			while (poolEnumerator.MoveNext())
			{
				RoleAttrbuteList pooledItem = poolEnumerator.Current;
				if (pooledItem != null && !pooledItem.gameObject.activeSelf)
				{
					pooledItem.gameObject.SetActive(true);
					return pooledItem;
				}
			}
		}
        if (attListPrefab == null)
        {
            attListPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/RoleAttrbutePrefab/RoleAttrbuteList");
        }


        GameObject gameObject = NGUITools.AddChild(this.BootsParents, attListPrefab);
		if (gameObject == null)
        {
			Debug.LogError("atttibute list is null");
		}
		RoleAttrbuteList newItem = gameObject.GetComponent<RoleAttrbuteList>();
		this.totalBootAttlist.Add(newItem);
		return newItem;
	}
    /// <summary>
    /// Same pooling as the attribute lists, but for the base resource rows, using the RecourceList
    /// prefab under BaseStatsParents.
    /// </summary>
    private RoleRecourceList GetFreeBaseAttributeList()
    {
        using (List<RoleRecourceList>.Enumerator poolEnumerator = this.totalBsseAttlist.GetEnumerator())
        {
            while (poolEnumerator.MoveNext())
            {
                RoleRecourceList pooledItem = poolEnumerator.Current;
                if (pooledItem != null && !pooledItem.gameObject.activeSelf)
                {
                    pooledItem.gameObject.SetActive(true);
                    return pooledItem;
                }
            }
        }
        if (rolerecourcePre == null)
        {
            rolerecourcePre = (GameObject)GameAssetCache.LoadPrefab("Prefabs/RoleAttrbutePrefab/RecourceList");
        }

        GameObject gameObject = NGUITools.AddChild(this.BaseStatsParents, rolerecourcePre);
        if (gameObject == null)
        {
            Debug.LogError("baseAtttibute list is null");
        }
        RoleRecourceList newItem = gameObject.GetComponent<RoleRecourceList>();
        this.totalBsseAttlist.Add(newItem);
        return newItem;
    }

    /// <summary>
    /// Lays out the base table again when the parent exists, then asks the scroll view to
    /// reposition late.
    /// </summary>
    public void BaseGridRepositon()
    {
        if (BaseStatsParents != null)
        {
            BaseStatsParents.GetComponent<UITable>().Reposition();
        }
        BaseAttributePanel.GetComponent<UIScrollView>().RepositionLate();
    }

    /// <summary>
    /// Returns the formatted amount for a resource index: 0 is wood with the electric sprite, 1 is
    /// stone with the oil sprite, and 2 is silver with the uranium sprite. It also stores that
    /// resource's sprite, name, description and upgrade table in fields. Any other index returns
    /// null and leaves the fields unchanged.
    /// </summary>
    private string GetRecourceNum(int i)
    {
        string sprName = null;
        switch (i)
        {
            case 1:
                sprName = GameCoinUtil.ToQianFenHaoString(Game.LocalResMgr.GetLocalStone());
                this.sprName     = "TY-oil";
                this.recourName  = ExlDataMgr.GetText(2000039);
                this.recDesc     = ExlDataMgr.GetText(STRING_ENUM.strOilRigRequest);
                this.exldata     = ExlDataMgr.OilRigUP;
                break;
            case 0:
                sprName = GameCoinUtil.ToQianFenHaoString(Game.LocalResMgr.GetLocalWood());
                this.sprName     = "TY-electric";
                this.recourName  = ExlDataMgr.GetText(2000040);
                this.recDesc     = ExlDataMgr.GetText(STRING_ENUM.strPowerPlantRequest);
                this.exldata     = ExlDataMgr.PowerPlantUP;
                break;
            case 2:
                sprName = GameCoinUtil.ToQianFenHaoString(Game.LocalResMgr.GetLocalSilver());
                this.sprName     = "TY-uranium";
                this.recourName  = ExlDataMgr.GetText(STRING_ENUM.strUraniumMineRequest);
                this.recDesc     = ExlDataMgr.GetText(STRING_ENUM.strUraniumMineRequest);
                this.exldata     = ExlDataMgr.NuclearReactorUP;           
                break;
        }
        return sprName;
    }
    /// <summary>
    /// Opens the rename window and gives it this panel's GameObject; if the window cannot open,
    /// nothing else happens.
    /// </summary>
    public void EditNaBtn()
    {
        ComponentBase window = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Base/StrongholdChangeName");
        if (window == null)
        {
            return;
        }
        StrongholdChangeName sc = (StrongholdChangeName)window;
        sc.StrongholdUI = this.gameObject;
    }

    /// <summary>
    /// Copies the displayed name, which InitRoleInfo fills from city_name.
    /// </summary>
    public void OnClickCopyNameBtn()
    {
        CommonClipboard.CopyToClipboard(roleName.text);
    }
    /// <summary>
    /// If a Worldteleport instance exists, this button destroys it and unloads unused assets
    /// instead of opening the More panel.
    /// </summary>
    public void OnClickMoreBtn()
    {
        if (Worldteleport.Instance != null)
        {
            Destroy(Worldteleport.Instance.gameObject);
            Resources.UnloadUnusedAssets();
            return;
        }
        else
        {
            if (UIPrefabPath != string.Empty)
            {
                ComponentBase mainFuncPanel = WorldUIMain.Instance.OpenMainFuncUIPanelBase(UIPrefabPath);

                mainFuncPanel.InitUI();
            }
        }
    }
	#endregion

    #region 添加的

    /// <summary>
    /// Fills the header from ClientRoleInfo and the managers, starts the VIP countdown when VIP is
    /// active, and loads the avatar and flag textures.
    /// </summary>
    private void InitRoleInfo()
    {
        roleName.text = Singleton<Game>.Instance.ClientRoleInfo.city_name;

        // The path is kept so DownLoadAssetCallback can reload the avatar when its download
        // finishes.
        _CurrRoleImg = "Textures/HeadIcons/" + Singleton<Game>.Instance.ClientRoleInfo.avatar;
        RoleImg.mainTexture = GameAssetCache.LoadTexture(_CurrRoleImg, true, true, true, true, true, null, new DownLoadEndCallback(this.DownLoadAssetCallback));
        refreshPhoto();

        // Without an alliance, the alliance button is disabled and greyed out and the name is
        // cleared. With an alliance, IsAllianceToAttr also disables the button.
        if (!Game.AlliancesMgr.AllianceState)
        {
            goAllianceBtn.isEnabled = false;
            goAllianceBtnLab.color = Color.grey;
            allianceName.text = string.Empty;
        }
        else
        {
            if (Singleton<Game>.Instance.IsAllianceToAttr)
            {
                goAllianceBtn.isEnabled = false;
                goAllianceBtnLab.color = Color.grey;
            }
            else
            {
                goAllianceBtn.isEnabled = true;
                goAllianceBtnLab.color = Color.white;
            }
            allianceName.text = Game.AlliancesMgr.AllianceInfo.name;
        }
        powerLab.text         = GameCoinUtil.ToQianFenHaoString(Singleton<Game>.Instance.GetTotalPower());
        // Indexes RoleData directly, so a missing Kills entry throws, unlike the ContainsKey check
        // used in ClickPowerAreaBtn.
        killsLab.text         = GameCoinUtil.ToQianFenHaoString(Singleton<Game>.Instance.RoleData[RoleAttributeType.Kills]);
        bool isVipActivity    = Game.VIPMgr.GetifActive();
        // Title 0 means no title: the icon is hidden and titleName and titleInfo keep their
        // previous values.
        titleId = Singleton<Game>.Instance.ClientRoleInfo.title ;
        if (titleId == 0)
        {
            TitleIcon.gameObject.SetActive(false);
        }
        else
        {
            TitleIcon.gameObject.SetActive(true);
            string iconName = ExlField_Title.GetRes(titleId);
            TitleIcon.mainTexture = GameAssetCache.LoadTexture(iconName, true, true, true, true, true, null, null);           
            titleName = ExlField_Title.GetTitleName(titleId);
            titleInfo = ExlField_Title.GetTitleInfo(titleId);

        }
        
        SetVipLv(Singleton<Game>.Instance.ClientRoleInfo.vip_level); 
        if (isVipActivity)
        {
            VipTimeLabel.gameObject.SetActive(true);
            VipUnActiveLab.gameObject.SetActive(false);
            // CountDown is taken as seconds, and Update decrements it by one each second.
            countDownVip = Game.VIPMgr.CountDown;
            VipTimeLabel.text = DateTimeExtend.ToSmartTimeFormatString((int)countDownVip);
            isVipCountDown = true;
        }
        else
        {
            isVipCountDown = false;
            VipTimeLabel.gameObject.SetActive(false);
            VipUnActiveLab.gameObject.SetActive(true);
            VipUnActiveLab.text = ExlDataMgr.GetText(STRING_ENUM.StrVIPNotOpened);
        }

        // Calls the same handler as the flag-change event, so opening the panel and changing the
        // flag use one path.
        refreshFlag(Singleton<Game>.Instance.ClientRoleInfo.countryFlag); 
    }
    /// <summary>
    /// An empty code or "0" uses the "0" flag entry; otherwise the flag resource is looked up from
    /// the role's countryFlag.
    /// </summary>
    private void refreshFlag(string newCountryCode)
    {
        if (string.IsNullOrEmpty(newCountryCode) || newCountryCode.Equals("0"))
        {
            _CurrFlagTexture = ExlField_Flag.GetRes("0");
        }
        else
        {
            _CurrFlagTexture = ExlField_Flag.GetRes(Singleton<Game>.Instance.ClientRoleInfo.countryFlag);
        }
        FlagTexture.mainTexture = GameAssetCache.LoadTexture(_CurrFlagTexture, true, true, true, true, true, null, new DownLoadEndCallback(this.DownLoadAssetCallback));
    }
  

    /// <summary>
    /// Reloads the flag or avatar texture when the downloaded asset name matches its current path,
    /// ignoring letter case; one name can match both.
    /// </summary>
    private void DownLoadAssetCallback(string assetName)
    {
        if (string.IsNullOrEmpty(assetName))
        {
            return;
        }
        assetName = assetName.ToLower();
        if (_CurrFlagTexture.ToLower() == assetName)
        {
            FlagTexture.mainTexture = GameAssetCache.LoadTexture(_CurrFlagTexture, true, true, true, true, true, null, new DownLoadEndCallback(this.DownLoadAssetCallback));
        }
        if (_CurrRoleImg.ToLower() == assetName)
        {
            RoleImg.mainTexture = GameAssetCache.LoadTexture(_CurrRoleImg, true, true, true, true, true, null, new DownLoadEndCallback(this.DownLoadAssetCallback));
        }
  
    }
    /// <summary>
    /// Handler for the photo-change event and also called from InitRoleInfo. It closes the loading
    /// indicator and the photo panel, then sets the avatar from the default path and the custom
    /// avatar.
    /// </summary>
    private void refreshPhoto()
    {
        LittleLoading.Close();

        GameDebug.Log("===roleattrbute refreshPhoto===="+Singleton<Game>.Instance.ClientRoleInfo.avatarCustom);
        OnClickClose();
        // refreshOther runs as the completion callback and passes the new avatar on through
        // Game.S2CHeadChange.
        Game.HeadImageDownAndLoadMgr.SetImage(RoleImg, "Textures/HeadIcons/" + Singleton<Game>.Instance.ClientRoleInfo.avatar,
                                                        Singleton<Game>.Instance.ClientRoleInfo.avatarCustom, refreshOther);
    }
    private void refreshOther()
    {
        //聊天切换头像
        Game.S2CHeadChange(Singleton<Game>.Instance.ClientRoleInfo.avatar);
    }

   
     //Vip等级
     private void SetVipLv(int lv)
     {
         // Levels below 10 get a space: level 5 shows "VIP 5", level 12 shows "VIP12".
         if (lv < 10)
             VipLvLab.text = "VIP " + lv;
         else
             VipLvLab.text = "VIP" + lv;
     }
     /// <summary>
     /// Opens the power info window and initialises it; does nothing if the window does not open.
     /// </summary>
     public void PowerInfoBtn()
     {
        ComponentBase window = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Factory/PowerInfo");
         if (window == null)
         {
             return;
         }
         PowerInfo ga = (PowerInfo)window;
         ga.Init();
     }

     // 滑动头像称号按钮
     public void  OnClickDown()
     {
         // Shown on press and closed by OnClickUp on release; the tip sits 75 units below the
         // title icon.
         DesTipMgr.OnenTip(titleName, titleInfo, TitleIcon.gameObject, new Vector3(0, -75, 0));
     }
     public void OnClickUp()
     {
         DesTipMgr.CloseTip();
     }

    //点击国旗
     public void OnClickFlag()
     {
        // Opens the flag picker; the chosen flag comes back through the flag-change event to
        // refreshFlag.
        ComponentBase window = WorldUIMain.Instance.OpenWindowsBase("Prefabs/RoleAttrbutePrefab/RoleAttrbutFlagPanel", 0);
         RoleAttrbutFlagPanel FlagPanel = (RoleAttrbutFlagPanel)window;
         FlagPanel.InitFlag();

     }
    //打开头像选择界面
     public void  OnClickHeadDown()
     {
         RolePhotoPanel.SetActive(true);
         // The server time in milliseconds is divided by 1000, so the cooldown is in seconds.
         // Example: a cooldown end of 1000 and a server time of 940000 ms leave 60 seconds.
         cooldownTimePhoto         = Singleton<Game>.Instance.ClientRoleInfo.avatarCustomCD - Game.GetServerTimeMilliseconds()/1000;
         //如果玩家从没选择自定义头像，则撒子都不显示，
         if (string.IsNullOrEmpty(Singleton<Game>.Instance.ClientRoleInfo.avatarCustom))
         {
             RolePhotoNoBtns.SetActive(true);
             RolePhotoAlreadBtns.SetActive(false);
         }
         else
         {
             RolePhotoNoBtns.SetActive(false);
             RolePhotoAlreadBtns.SetActive(true);
         }
         RolePhotoCDLabel.text = string.Empty;
         // A positive cooldown disables all four photo buttons and starts the countdown in Update,
         // which enables them again at 0.
         if (cooldownTimePhoto > 0)
         {
             isPhotoCountDown                          = true;
             RolePhotoNoBtns_camera.isEnabled     = false;
             RolePhotoNoBtns_pick.isEnabled       = false;
             RolePhotoAlreadBtns_camera.isEnabled = false;
             RolePhotoAlreadBtns_pick.isEnabled   = false;
         }
         else
         {
             isPhotoCountDown                     = false;
             RolePhotoNoBtns_camera.isEnabled     = true;
             RolePhotoNoBtns_pick.isEnabled       = true;
             RolePhotoAlreadBtns_camera.isEnabled = true;
             RolePhotoAlreadBtns_pick.isEnabled   = true;
         }

     }
     /// <summary>
     /// Also called from refreshPhoto, so the photo panel closes after every photo change.
     /// </summary>
     public void OnClickClose()
     {
         RolePhotoPanel.SetActive(false);
     }

     //选择系统默认头像
     public void OnClickNormalPhoto()
     {
         MessageCase messagecase = new MessageCase();
         messagecase.Show(ExlDataMgr.GetText(2000442), base.gameObject,
             OnClickNormalPhoto2, null, null, null, string.Empty, 0);
     }
     /// <summary>
     /// Runs only when the confirmation dialog is accepted; the loading indicator stays up for 20
     /// until the photo-change reply closes it through refreshPhoto.
     /// </summary>
     private void OnClickNormalPhoto2(object obj)
     {
         LittleLoading.Open(20);
         GameSendMsg.C2SNormalPhoto();
     }

     /// <summary>
     /// Reply to C2SUploadPhotoAuth. It always closes the loading indicator, ignores an empty auth,
     /// and then uses clickState to choose the camera (1) or the album (2); state 3 from
     /// OnClickUploadTest opens neither.
     /// </summary>
     private void getPhotoAuth(string auth)
     {
         GameDebug.Log("======Roleattrbute getPhotoAuth success  =====");
         LittleLoading.Close();

         if (string.IsNullOrEmpty(auth))
         {
             return;
         }

         // clickState is not reset here, so it keeps the value from the most recent request.
         if (clickState == 1)
         {
             OnClickOpenCamera2();
         }
         else if (clickState == 2)
         {
             OnClickOpenPick2();
         }
     }


     //选择打开相机
     public void OnClickOpenCamera()
     {
         GameDebug.Log("======Roleattrbute GetPhotoAuth  1111 SdkforWin.uploadPhotoUrl======" + SdkforWin.uploadPhotoUrl);

         // With no upload URL, a message is shown and no auth request is sent.
         if (string.IsNullOrEmpty(SdkforWin.uploadPhotoUrl))
         {
             Singleton<MessageTotalMgr>.Instance.PushMessage((int)FunctionModule.FuncType.PlatPhotoOver, false);
             return;
         }
         // Remembered so getPhotoAuth knows to open the camera when the auth reply arrives.
         clickState = 1;
         LittleLoading.Open(20);
         GameSendMsg.C2SUploadPhotoAuth("png");
     }
     /// <summary>
     /// Does nothing if there is no RolePhotoControl instance; otherwise UploadSuccess runs after
     /// the upload.
     /// </summary>
     private void OnClickOpenCamera2()
     {
         if (RolePhotoControl.Instance != null)
         {
             RolePhotoControl.Instance.AndoirdOpenCamera(UploadSuccess);
         }
     }

     //选择打开相册
     public void OnClickOpenPick()
     {
         // Same flow as OnClickOpenCamera, but clickState 2 makes getPhotoAuth open the album.
         GameDebug.Log("======Roleattrbute GetPhotoAuth  2222 SdkforWin.uploadPhotoUrl======" + SdkforWin.uploadPhotoUrl);
         if (string.IsNullOrEmpty(SdkforWin.uploadPhotoUrl))
         {
             Singleton<MessageTotalMgr>.Instance.PushMessage((int)FunctionModule.FuncType.PlatPhotoOver, false);
             return;
         }
         clickState = 2;
         LittleLoading.Open(20);
         GameSendMsg.C2SUploadPhotoAuth("png");
     }
     /// <summary>
     /// Opens the album through RolePhotoControl when an instance exists, with UploadSuccess as the
     /// callback.
     /// </summary>
     private void OnClickOpenPick2()
     {
         if (RolePhotoControl.Instance != null)
         {
             RolePhotoControl.Instance.AndoirdOpenPick(UploadSuccess);
         }
     }

     /// <summary>
     /// Requests upload auth without the URL check; clickState 3 means the reply opens neither
     /// camera nor album.
     /// </summary>
     public void OnClickUploadTest()
     {
         GameDebug.Log("======Roleattrbute GetPhotoAuth  33333======");
         clickState = 3;
         LittleLoading.Open(20);
         GameSendMsg.C2SUploadPhotoAuth("png");
     }

     /// <summary>
     /// After the upload, it tells the server the upload finished; the photo-change reply then
     /// closes this loading indicator through refreshPhoto.
     /// </summary>
     private void UploadSuccess(string auth)
     {
         GameDebug.Log("======Roleattrbute upload success=====");
         Singleton<MessageTotalMgr>.Instance.PushMessage((int)FunctionModule.FuncType.UploadSuccess, false);
         LittleLoading.Open(10);
         GameSendMsg.C2SUploadPhotoSuccess(auth);
     }

     public void OnClickSet()
     {

     }
    #endregion
    
}
