/*
 * Runs the main-city scene. Enabling the manager waits for city data and then creates one
 * CityBuildingMgr for each server building record. On later loads this happens all in one call; on
 * the first load Update builds one per two frames, and a fixed set of function plots from the
 * CitySpaceNew table follows. Gold, resource, item, queue-timer, mission and language events,
 * subscribed in Awake and OnEnable, are passed on to per-building upgrade, research and dock
 * markers. Walking people are spawned 0.8 s after Awake into a static dictionary, and a timed
 * chain of Invoke stages swaps them for a separate pool during an attack. Building clicks go
 * through the last building passed to SetOnClickBuilding.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using net_pb;

public class CityMainManager : MonoBehaviour 
{
    /// <summary>
    /// Static, so it outlives any one manager instance and is shared by all of them. It is keyed by
    /// WalkPeople row id. Awake clears it before the delayed PutPeople fills it again.
    /// </summary>
    static Dictionary<int, WalkingPeopleController> walkingPeopleList = new Dictionary<int, WalkingPeopleController>();
	public GameObject CityBackground;
	public GameObject InnerCityBackground;
	public GameObject OuterCityObj;
	public GameObject InnerCityObj;
	[HideInInspector]
	public RewardHelicopter rewardHelicopter;
	public delegate void OnCanGetGift();
	/// <summary>
	/// Raised only through the static CanGetGiftFunc, which reaches it through the singleton.
	/// </summary>
	public event OnCanGetGift OnCanGetGiftEvent;
	/// <summary>
	/// Each building and plot created here hands its JudgeJfInView child to this controller through
	/// AddViewItem.
	/// </summary>
	public JudgeIfInViewCtrl _JudgeIfInViewCtrl;
	public GameObject CityUIParent;
	/// <summary>
	/// Static, so any code can read which half of the city ChangeInnerCity last showed without
	/// holding a manager reference.
	/// </summary>
	public static bool isInnerCityShow = false;
    public GameObject tx_shangchuan;

    /// <summary>
    /// Its only use here is as the name suffix of the lab plot object in InitFuncBuilding.
    /// </summary>
    private const int walkingPeopleCount = 20;
    /// <summary>
    /// Keyed by S2CBuildingInfo.id for server buildings and by the CitySpaceNew ID for function
    /// plots. An id that is already present is never overwritten.
    /// </summary>
    private Dictionary<int, CityBuildingMgr> buildingDic = new Dictionary<int, CityBuildingMgr>();
    public Dictionary<int, CityBuildingMgr> BuildingDic
    {
        get { return buildingDic; }
    }
    /// <summary>
    /// Holds the same managers as buildingDic in the order they were added, so code that needs a
    /// stable order reads this list instead.
    /// </summary>
    private List<CityBuildingMgr> buildingList = new List<CityBuildingMgr>();
    public List<CityBuildingMgr> BuildingList
    {
        get { return buildingList; }
    }
    
	private bool canGetGift;
	public bool CanGetGift
	{
		get { return canGetGift;}
		set { canGetGift = value;}
	}
	private CityBuildingMgr _CurrBuildingMgr;
	private WalkingPeopleController _CurrWalkingMgr;
	/// <summary>
	/// Round-robin cursors used by GetCurrBuildingMgr and GetCurrWalkingPeople. They are recreated
	/// whenever their index reaches the collection count.
	/// </summary>
	private Dictionary<int, CityBuildingMgr>.Enumerator _currBuildingMgrEnum;
  	private Dictionary<int, WalkingPeopleController>.Enumerator _currWalkingMgrEnum;
	/// <summary>
	/// Starts far above any count, so the first cursor call always resets the index to 0 and
	/// creates a fresh enumerator.
	/// </summary>
	private int _CurrBuildingMgrIndex = 5000;
 	private int _CurrWalkingMgrIndex = 5000;
 	/// <summary>
 	/// Upper bound on buildings visited per UpdateCityBuildingVis call. It is lowered to the
 	/// dictionary count there.
 	/// </summary>
 	private int _EachFrameDisChild = 20;
 	private int _EachFrameMaxDisWalking = 4;
 	/// <summary>
 	/// Working copy of the per-frame walker budget. Update restores it from _EachFrameMaxDisWalking
 	/// every frame, undoing any clamp made to the list size.
 	/// </summary>
 	private int _EachFrameDisWalking = 4;
 	
 	private Transform _BackGroudTrans;
 	private bool walkingPeopleListVis = true;
 	private bool attackingPeopleListVis = false;
 	private List<WalkingPeopleController> _AttackPeopleList = new List<WalkingPeopleController>();

	private static CityMainManager _Instance;

	/// <summary>
	/// Building ids that InitCityBuildingedList looks up in the server building list.
	/// </summary>
	private int[] _InitBuildingIdLists = new int[]
	{
		1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 26, 27, 28, 29, 30, 31, 32
	};
	
	/// <summary>
	/// InitCityBuildingedList reads this array only for its null check.
	/// </summary>
	private int[] _InitBuildingTypeList = new int[]
	{
		1, 2, 3, 4, 6, 7, 9, 10, 11, 12, 31, 32, 33
	};
	/// <summary>
	/// Building last passed to SetOnClickBuilding. The click handlers act only when its id matches
	/// the id they receive.
	/// </summary>
	private CityBuildingMgr _CityBuildingMgr;
	#region
	/// <summary>
	/// One latch per queue kind. The first queue update hides the markers and sets the latch, and
	/// the matching queue finish shows the markers again and clears it.
	/// </summary>
	private bool _LevelUpOnQueueTime = false;
    private bool _ReseachOnQueueTime = false;
    private bool _RepairOnQueueTime = false;
    private bool _buildingTime = false;

	/// <summary>
	/// False until the first OnEnable, which delays InitCity by 0.5 s instead of calling it at
	/// once.
	/// </summary>
	private bool _FirstInited = false;
	/// <summary>
	/// True until initOneBuilding finishes the staged first build. It picks which of the two paths
	/// InitCity takes.
	/// </summary>
	private bool isLoadingFirst = true;
	private GameObject buildingMgrprefab;
	/// <summary>
	/// Set in Awake and cleared at the end of InitFuncBuilding, so the function plots are built at
	/// most once for each manager lifetime.
	/// </summary>
	private bool initFuncbuild = false;
	private List<CityBuildingMgr> _functionBuildList = new List<CityBuildingMgr>();
	public List<CityBuildingMgr> FunctionBuildList
	{
		get { return _functionBuildList; }
	}

	/// <summary>
	/// Index of the next server building that Update passes to initOneBuilding.
	/// </summary>
	private int initBuildingInfoIndex = 0;
	/// <summary>
	/// Frame counter that spaces the staged build so one building is built on every second frame.
	/// </summary>
	private int updateIndexNum = 0;
	/// <summary>
	/// Set by InitCity on the first load and cleared by initOneBuilding once every building is
	/// done. Update builds only while it is set.
	/// </summary>
	private bool isStartInitBuildingInfo = false;

	#endregion

	/// <summary>
	/// Sets the singleton before any handler can run. Each subscription here is removed in
	/// OnDestroy, so the two lists must stay paired.
	/// </summary>
	private void Awake()
	{
		_Instance = this;
		initFuncbuild = true;
		walkingPeopleList.Clear();
		// Called by method name, so renaming PutPeople breaks this call without a compile error.
		Invoke("PutPeople", 0.8f);

		Game.Instance.GoldUpdate += OnGoldUpdate;
		Game.Instance.OnResourceUpdate += OnResourceUpdate;
		Game.Instance.QueueTimeFinish += OnQueueTimeFinish;
		Game.Instance.QueueTimeUpdate += OnQueueTimeUpdate;
		Game.Instance.ItemUpdate += OnItemUpdate;
		Game.Instance.AcademySkillUpdate += OnResourceUpdated;
		Game.Instance.ItemUseSuccess += BuildingItemBuySuccess;
		Game.Instance.ChangeLanguageEvt += RefrushLanguage;
	}

	public static CityMainManager Instance
	{
		get { return _Instance; }
	}
	
	/// <summary>
	/// Reads _Instance without a null check, so it needs a live manager in the scene.
	/// </summary>
	public static void CanGetGiftFunc()
	{
		if(_Instance.OnCanGetGiftEvent!=null)
		{
			_Instance.OnCanGetGiftEvent(  );
		}
	}
	
	#region process function
	/// <summary>
	/// Resets the staged build counters so a re-enable starts again from the first building. It
	/// also subscribes InitCity to MainCityDataEvt, so new city data rebuilds the scene.
	/// </summary>
	void OnEnable()
	{
		initBuildingInfoIndex = 0;
		updateIndexNum = 0;
		// Removed again in OnDisable, so while the manager is disabled it ignores city data and
		// mission replies.
		Game.Instance.MainCityDataEvt += InitCity;
		Game.Instance.MainMissionRespEvt += RefreshQuest;
		
		if(!_FirstInited)
		{
			Invoke("InitCity",0.5f);
			_FirstInited = true;
		}
		else
		{
			InitCity();
		}
	}

	void OnDisable()
	{
		Game.Instance.MainCityDataEvt -= InitCity;
		Game.Instance.MainMissionRespEvt -= RefreshQuest;
	}
	
	/// <summary>
	/// During the first load this builds one building every second frame. updateIndexNum goes 1
	/// (skip), then 2 (build index 0, reset to 0), then 1, then 2 (build index 1). With N server
	/// buildings, index N runs the finishing branch.
	/// </summary>
	void Update()
	{
		// Resets the walker budget every frame, whether or not a build step runs.
		_EachFrameDisWalking = _EachFrameMaxDisWalking;

		if (isLoadingFirst && isStartInitBuildingInfo)
		{
			updateIndexNum ++;
			if (updateIndexNum > 1)
			{
				initOneBuilding(initBuildingInfoIndex++);
				updateIndexNum = 0;
			}
		}
    }
	
	void OnDestroy()
	{
		Game.Instance.GoldUpdate -= OnGoldUpdate;
		Game.Instance.OnResourceUpdate -= OnResourceUpdate;
		Game.Instance.QueueTimeFinish -= OnQueueTimeFinish;
		Game.Instance.QueueTimeUpdate -= OnQueueTimeUpdate;
		Game.Instance.ItemUpdate -= OnItemUpdate;
		Game.Instance.AcademySkillUpdate -= OnResourceUpdated;
		Game.Instance.ItemUseSuccess -= BuildingItemBuySuccess;
		Game.Instance.ChangeLanguageEvt -= RefrushLanguage;
	}

	/// <summary>
	/// Only item id 195 triggers an upgrade-marker refresh here. Other purchases are ignored.
	/// </summary>
	void BuildingItemBuySuccess(int itemId)
	{
		if (itemId == 195)
		{
			LevelUpProcess(true);
		}
	}

	/// <summary>
	/// Academy skill changes can change whether research is possible, so only the research marker
	/// is re-evaluated.
	/// </summary>
	void  OnResourceUpdated( int id )
	{
		CanReseachProcess(true);
	}
	
	void OnGoldUpdate()
	{
		LevelUpProcess(true);
		CanReseachProcess(true);
	}
	
	void OnResourceUpdate(int type)
	{
		LevelUpProcess(true);
		CanReseachProcess(true);
	}
	
	/// <summary>
	/// Zero or negative item ids cause no refresh.
	/// </summary>
	void OnItemUpdate(int itemId)
	{
		if(itemId>0)
		{
			LevelUpProcess(true);
			CanReseachProcess(true);
		}
	}
	
	/// <summary>
	/// A mission reply re-evaluates only the upgrade markers and leaves research and dock markers
	/// as they are.
	/// </summary>
	void  RefreshQuest( net_pb.S2CMissionInfo info  )
	{
		LevelUpProcess(true);
	}
	
	/// <summary>
	/// A finished queue shows the markers again for its kind and clears that kind's latch. The next
	/// queue update for the same kind can then hide them once more.
	/// </summary>
	void OnQueueTimeFinish(QueueTimeType type)
    {
		if(type == QueueTimeType.QUEUE_BUILDING)
        {
            LevelUpProcess(true);
            _LevelUpOnQueueTime = false;
        }
        else if(type == QueueTimeType.QUEUE_SCIENCE)
        {
            CanReseachProcess(true);
            _ReseachOnQueueTime = false;
        }
        else if(type == QueueTimeType.QUEUE_HEALING)
        {
            RepairProcess(true);
            _RepairOnQueueTime = false;
        }
    }
    
    /// <summary>
    /// Codes 1, 2 and 10 call the same methods as the building, science and healing cases of
    /// OnQueueTimeFinish. Thanks to the latch, only the first update while a queue runs hides the
    /// markers; later ticks return at once. Any other code is ignored.
    /// </summary>
    void OnQueueTimeUpdate(PBQueueTimeInfo ays)
    {
        if(ays == null)
            return;

		if(ays.type == 1)
        {
            if(!_LevelUpOnQueueTime)
            {
                LevelUpProcess(false);
                _LevelUpOnQueueTime = true;
            }
			return;
        }
		if(ays.type == 2)
        {
            if(!_ReseachOnQueueTime)
            {
                CanReseachProcess(false);
                _ReseachOnQueueTime = true;
            }
			return;
       }
       if(ays.type == 10)
       {
       		if(!_RepairOnQueueTime)
            {
                RepairProcess(false);
                _RepairOnQueueTime = true;
            }
			return;
       }
    }
    
    /// <summary>
    /// Acts on the first building of the given type in dictionary order and then stops. Other
    /// buildings of that type are left unchanged.
    /// </summary>
    public void SetBuildingResVis(EReFunctionType buildType, string resName, bool vis)
    {
        if(buildingDic == null || string.IsNullOrEmpty(resName))
            return;
        
        foreach (CityBuildingMgr building in buildingDic.Values)
        {
            if (building == null)
                continue;
            
            if (building.BuildingInfo.type == (int)buildType)
            {
                building.SetResDetailVis(resName, vis);
                break;
            }
        }
    }
    
	/// <summary>
	/// Shows a building's upgrade marker only when every one of these holds: ative is true,
	/// UpgradeState allows it, the land is not in the building queue, city info exists, and
	/// building id 1 is at least the level in config 121 arg 3. For example, with a config value of
	/// 5 and building 1 at level 4, every marker is turned off. Empty lots are skipped.
	/// </summary>
	public void LevelUpProcess(bool ative)
	{
        foreach (CityBuildingMgr building in BuildingDic.Values)
        {
			if(building == null || building.BuildingInfo.is_empty)
				continue;
			if(ative&&CityBuildingUIMgr.UpgradeState(building.BuildingInfo) )
            {
                // int.Parse throws if the config argument is not a whole number.
                // GetBuildingInfoById(1) is dereferenced without a check.
                if(CheckQueueTime(building.ID)&&Game.CityMgr.MainCityInfo != null&&Game.CityMgr.GetBuildingInfoById(1).level >= int.Parse(ExlField_GameConfig.GetArg3( 121 )))
				{
                   building.LevelUpProcess( true );
				}
                else
				{
                   building.LevelUpProcess( false ); 
				}
            }
            else
            {
                building.LevelUpProcess( false );
            }
		}
	}
	
	/// <summary>
	/// Returns false when any building-queue entry's first argument parses to this land id. For
	/// example, an entry with argument "12" blocks land 12. No entries, or no match, gives true.
	/// </summary>
	private bool CheckQueueTime(int landId)
    {
        List<PBQueueTimeInfo> vList = Game.QueTimeMgr.GetBuildingTimeInfo(QueueTimeType.QUEUE_BUILDING);
        
        foreach (PBQueueTimeInfo timeInfo in vList)
        {
            if(int.Parse(timeInfo.args.values[0]) == landId)
                return false;
        }
        
        return true;
    }
    
    /// <summary>
    /// Only buildings of type 6 are touched. The marker is shown when ative is true and AcademyMgr
    /// reports that research is possible; otherwise it is hidden.
    /// </summary>
    private void CanReseachProcess(bool ative)
    {
        int researchType = 6;
        foreach (CityBuildingMgr building in BuildingDic.Values)
        {
            if(building == null || building.BuildingInfo.is_empty || building.BuildingInfo.type != researchType )
                continue;
             
            if(ative && Game.AcademyMgr.GetIfCanResearch())
			{
                building.ReseachProcess( true );
			}
            else
            {
                building.ReseachProcess( false );
            }
        }
    }
	
	/// <summary>
	/// Only buildings of type 2 are touched. The service marker is shown when active is true and
	/// the lookup with -1 finds no healing queue entry.
	/// </summary>
	private void RepairProcess(bool active)
    {
        int dockType = 2;
        foreach (CityBuildingMgr building in BuildingDic.Values)
        {
            if(building == null || building.BuildingInfo.is_empty || building.BuildingInfo.type != dockType )
                continue;

            if(active && Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_HEALING, -1) == null)
            {
                building.DockServiceProcess( true );
            }
            else
            {
                building.DockServiceProcess( false );
            }
        }
    }
	
	#endregion


	/// <summary>
	/// Moves the round-robin cursor up to _EachFrameDisChild times. The clamp writes back into the
	/// field itself, so a cap lowered for a small dictionary stays lowered after more buildings are
	/// added.
	/// </summary>
	private void UpdateCityBuildingVis()
	{
		if (_EachFrameDisChild > buildingDic.Count)
			_EachFrameDisChild = buildingDic.Count;

		for (int i = 0; i < _EachFrameDisChild; ++i)
		{
			_CurrBuildingMgr = GetCurrBuildingMgr();
			if (_CurrBuildingMgr != null && _CurrBuildingMgr.ResMgr != null)
			{
			}
		}
	}

	/// <summary>
	/// Returns the first manager of that type in dictionary order, or null when there is none.
	/// </summary>
	public CityBuildingMgr GetBuildingInfoByType(BuildingType type)
	{
		foreach(var item in BuildingDic.Values)
		{
			if(item.BuildingInfo.type == (int)type)
				return item;
		}
		return null;
	}
    
	/// <summary>
	/// Looks the object up by name only on first use and caches the transform after that.
	/// </summary>
	private Transform BackGroudTrans
	{
		get
		{
			if (_BackGroudTrans == null)
			{
				_BackGroudTrans = GameObject.Find("CityBackground").transform;
			}
			return _BackGroudTrans;
		}
	}

	/// <summary>
	/// Returns one building per call and wraps around. With 3 entries, the first call finds the
	/// index (5000) at or above 3, resets to 0 and returns the first entry. The next two calls
	/// return the second and third, and the fourth call resets again. buildingDic must not change
	/// between resets, because a Dictionary enumerator throws on MoveNext after a change.
	/// </summary>
	private CityBuildingMgr GetCurrBuildingMgr()
	{
		if (buildingDic == null)
			return null;

		if (_CurrBuildingMgrIndex >= buildingDic.Count)
		{
			_CurrBuildingMgrIndex = 0;
			_currBuildingMgrEnum = buildingDic.GetEnumerator();
		}

		_currBuildingMgrEnum.MoveNext();
		_CurrBuildingMgrIndex++;
		return _currBuildingMgrEnum.Current.Value;
	}

	/// <summary>
	/// Tests for overlap, not containment, taking x and y as centres. It is true when the gap on
	/// each axis is no more than the sum of the half-sizes. For example, a at (0,0) size 4x4 and b
	/// at (3,0) size 2x2 gives delX 3 ≤ 2+1, so true.
	/// </summary>
	public bool RectAContainRectB(Rect a, Rect b)
	{
		float delX = Mathf.Abs(a.x - b.x);
		float delY = Mathf.Abs(a.y - b.y);
		if (delX <= a.width / 2f + b.width / 2f && delY <= a.height / 2f + b.height / 2f)
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Runs on the first enable (after 0.5 s), on later enables, and on every MainCityDataEvt. It
	/// leaves early without building anything when there is no city info or no object named
	/// CityBackground.
	/// </summary>
	private void InitCity()
	{
		LittleLoading.Close();
		
		MonitorSDK.MonitorSDKManager.PushEnterGameData();
		
		if (Game.CityMgr == null || Game.CityMgr.MainCityInfo == null)
			return;
		
		if (CityBackground == null)
		{
			CityBackground = GameObject.Find("CityBackground");
		}
		
		if (CityBackground == null)
			return;
		
		InitCityBuildingedList();
		
		#region 初始化建筑
		List<S2CBuildingInfo> buidingList = Game.CityMgr.MainCityInfo.building_info;
		
        // The prefab is loaded on every call, because initOneBuilding and InitFuncBuilding both
        // read this field.
        buildingMgrprefab = GameAssetCache.LoadPrefab("Prefabs/CityPrefab/CityBuilding", false, true, true, null) as GameObject;

		// After the first load, everything is rebuilt in this call. Ids already in buildingDic are
		// reinitialised in place, and new ids get a new child named with the prefab name plus the
		// id.
		if (!isLoadingFirst)
		{
			for (int i = 0; i < buidingList.Count; i++)
			{
				S2CBuildingInfo info = buidingList[i];
				if (info != null)
				{
					CityBuildingMgr building;
					if (buildingDic.TryGetValue(info.id, out building))
					{
						building.Init(info);
					}
					else
					{
						building = NGUITools.AddChild(CityBackground, buildingMgrprefab).GetComponent<CityBuildingMgr>();
						building.Init(info);
						building.gameObject.name = buildingMgrprefab.name + info.id;
						buildingDic.Add(info.id, building);
						buildingList.Add(building);
					}
				}

			}

			// 初始化可用空地
			if (initFuncbuild)
			{
				InitFuncBuilding();
			}

			Game.FreshmanGuideMgr.EnteredGameScene = true;

		}
		else{
			// On the first load the work is handed to Update, which calls initOneBuilding once per
			// two frames.
			isStartInitBuildingInfo = true;
			
			if (CloudTweenUI.Instance != null)
				CloudTweenUI.Instance.OpenClouds();

		}
		#endregion
	}



	/// <summary>
	/// An index below the building count builds or refreshes that one building. An index equal to
	/// the count runs the one-time finish. A higher index does nothing.
	/// </summary>
	private void initOneBuilding(int indexNum)
	{
		if (Game.CityMgr.MainCityInfo == null || Game.CityMgr.MainCityInfo.building_info == null)
			return;
							
		// Performance marker 19 is posted before the first building and marker 20 after the last
		// one.
		if (indexNum == 0 && GameFps.GetInstance() != null) 
		{
			GameFps.GetInstance().logPost(19);
		}
		if (indexNum < Game.CityMgr.MainCityInfo.building_info.Count)
		{
			S2CBuildingInfo info = Game.CityMgr.MainCityInfo.building_info[indexNum];
			if (info != null)
			{
				CityBuildingMgr building;
				if (buildingDic.TryGetValue(info.id, out building))
				{
					building.Init(info);
				}
				else
				{
					building = NGUITools.AddChild(CityBackground, buildingMgrprefab).GetComponent<CityBuildingMgr>();
					building.Init(info);
					building.gameObject.name = buildingMgrprefab.name + info.id;
					buildingDic.Add(info.id, building);
					buildingList.Add(building);
				}
				// Unlike the synchronous path in InitCity, the staged path registers each building
				// with the in-view controller.
				_JudgeIfInViewCtrl.AddViewItem(building.GetComponentInChild<JudgeJfInView>(building.gameObject));
				
			}
			
		}
		else if (indexNum == Game.CityMgr.MainCityInfo.building_info.Count)
		{
			// Clearing this first stops Update from calling here again with higher indices.
			isStartInitBuildingInfo = false;
			Singleton< TipMessageMgr >.Instance.OnTipsDestroy(false);
			// 初始化可用空地
			if (initFuncbuild)
			{
				InitFuncBuilding();
			}

			Game.FreshmanGuideMgr.EnteredGameScene = true;
			// From now on InitCity takes the synchronous path.
			isLoadingFirst = false;
		
			S2CBuildingInfo mainInfo = Game.CityMgr.GetBuildingInfoById(1);
			GameDebug.Log("Game.Instance.ClientRoleInfo.last_cv_level ==" + Game.Instance.ClientRoleInfo.last_cv_level + ",info.level=="+mainInfo.level);
			// When the stored last level is below building 1's current level and Game.BaseUped is
			// false, the level-up flow plays. If the popup controller is open with its one-time
			// flag set, that flag is consumed and the popup is played with argument 1. Otherwise
			// the reward panel opens for that building's type and level. In every other case the
			// popup controller simply plays.
			if(Game.Instance.ClientRoleInfo.last_cv_level < mainInfo.level && !Game.BaseUped)
			{
				if(Game.PopupControlMgr.IsOpen && Game.PopupControlMgr.IsOnceOpenCvBaseUp)
				{
					Game.PopupControlMgr.IsOnceOpenCvBaseUp = false;
					Game.PopupControlMgr.SetPopInfo(new object[]{(int)1});
					Game.PopupControlMgr. InitPlay(); 
				}
				else
				{
					Game.LevelUpRewardManger.OpenRewardPanel(mainInfo.type,mainInfo.level);  
				}
			}
			else
			{
				Game.PopupControlMgr. InitPlay(); 
			}

			if (GameFps.GetInstance() != null) 
			{
				GameFps.GetInstance().logPost(20);
			}

			if (CloudTweenUI.Instance != null)
				CloudTweenUI.Instance.OpenClouds();
		}

	}
	
    #region 初始化及检查可用空地并更新
    
    /// <summary>
	/// 初始化可用空地
	/// </summary>
	void InitFuncBuilding()
	{
		// The list is emptied first, so calling again leaves only the newly created plots in it.
		// Objects from an earlier call are not removed from the scene.
		if(_functionBuildList != null && _functionBuildList.Count>0)
		{
			_functionBuildList.Clear();
		}

       	CityBuildingMgr buildingMgrLabAvailable;
        // Each plot below follows one pattern. A table row is found by building type, a local
        // S2CBuildingInfo is filled with that row's ID, level 1, state 1, unlock 1 and is_empty
        // false, and a child is created and initialised with it. The child is placed at the row's
        // coordinates with a fixed (-90,-130,0) rotation and registered for in-view checks.
        ExlRow row = ExlField_CitySpaceNew.GetLineByBuildingType(13);
        S2CBuildingInfo availableInfo = new S2CBuildingInfo();
        availableInfo.id = (int)row.GetRowField(ExlField_CitySpaceNew.ID);
        availableInfo.is_empty = false;
        availableInfo.level = 1;
        availableInfo.state = 1;
        availableInfo.type = 13;
        availableInfo.unlock = 1;
        buildingMgrLabAvailable = NGUITools.AddChild(CityBackground, buildingMgrprefab).GetComponent<CityBuildingMgr>();
        buildingMgrLabAvailable.Init(availableInfo);
        buildingMgrLabAvailable.gameObject.name = buildingMgrprefab.name + walkingPeopleCount;
        
        float x = (float)row.GetRowField(ExlField_CitySpaceNew.CoordinateX);
        float y = (float)row.GetRowField(ExlField_CitySpaceNew.CoordinateY);
        float z = (float)row.GetRowField(ExlField_CitySpaceNew.CoordinateZ);
        buildingMgrLabAvailable.transform.localPosition = new Vector3(x,y,z);
        buildingMgrLabAvailable.transform.localEulerAngles = new Vector3(-90,-130,0);
        _functionBuildList.Add(buildingMgrLabAvailable);
        _JudgeIfInViewCtrl.AddViewItem(buildingMgrLabAvailable.GetComponentInChild<JudgeJfInView>(buildingMgrLabAvailable.gameObject));
        // Added to the shared collections only when the id is absent, so a server building with
        // the same id keeps its entry. The new plot still goes into _functionBuildList.
        if(!BuildingDic.ContainsKey( availableInfo.id ))
        {
            BuildingDic.Add(availableInfo.id, buildingMgrLabAvailable);
            BuildingList.Add(buildingMgrLabAvailable);
        }
        
		// Blacksmith plot, type 14. It is named with the suffix 21.
		CityBuildingMgr buildingMgrBlackSmithAvailable;
        row = ExlField_CitySpaceNew.GetLineByBuildingType(14);
        S2CBuildingInfo blackSmiAvailableInfo = new S2CBuildingInfo();
        blackSmiAvailableInfo.id = (int)row.GetRowField(ExlField_CitySpaceNew.ID);
        blackSmiAvailableInfo.is_empty = false;
        blackSmiAvailableInfo.level = 1;
        blackSmiAvailableInfo.state = 1;
        blackSmiAvailableInfo.type = 14;
        blackSmiAvailableInfo.unlock = 1;
        buildingMgrBlackSmithAvailable = NGUITools.AddChild(CityBackground, buildingMgrprefab).GetComponent<CityBuildingMgr>();
        buildingMgrBlackSmithAvailable.Init(blackSmiAvailableInfo);
        buildingMgrBlackSmithAvailable.gameObject.name = buildingMgrprefab.name + 21;
        if (!BuildingDic.ContainsKey(blackSmiAvailableInfo.id))
        {
			BuildingDic.Add(blackSmiAvailableInfo.id, buildingMgrBlackSmithAvailable);
			BuildingList.Add(buildingMgrBlackSmithAvailable);
        }
        
        x = (float)row.GetRowField(ExlField_CitySpaceNew.CoordinateX);
        y = (float)row.GetRowField(ExlField_CitySpaceNew.CoordinateY);
        z = (float)row.GetRowField(ExlField_CitySpaceNew.CoordinateZ);
        buildingMgrBlackSmithAvailable.transform.localPosition = new Vector3(x,y,z);
        buildingMgrBlackSmithAvailable.transform.localEulerAngles = new Vector3(-90,-130,0);
        _functionBuildList.Add(buildingMgrBlackSmithAvailable);
        _JudgeIfInViewCtrl.AddViewItem(buildingMgrBlackSmithAvailable.GetComponentInChild<JudgeJfInView>(buildingMgrBlackSmithAvailable.gameObject));

		// Farm plot, type 15. This one is put into _functionBuildList but not into BuildingDic or
		// BuildingList.
		CityBuildingMgr buildingMgrFarmAvailable;
        row = ExlField_CitySpaceNew.GetLineByBuildingType(15);
        S2CBuildingInfo FarmAvailableInfo = new S2CBuildingInfo();
        FarmAvailableInfo.id = (int)row.GetRowField(ExlField_CitySpaceNew.ID);
        FarmAvailableInfo.is_empty = false;
        FarmAvailableInfo.level = 1;
        FarmAvailableInfo.state = 1;
        FarmAvailableInfo.type = 15;
        FarmAvailableInfo.unlock = 1;
        buildingMgrFarmAvailable = NGUITools.AddChild(CityBackground, buildingMgrprefab).GetComponent<CityBuildingMgr>();
        buildingMgrFarmAvailable.Init(FarmAvailableInfo);
        buildingMgrFarmAvailable.gameObject.name = buildingMgrprefab.name + 22;

        x = (float)row.GetRowField(ExlField_CitySpaceNew.CoordinateX);
        y = (float)row.GetRowField(ExlField_CitySpaceNew.CoordinateY);
        z = (float)row.GetRowField(ExlField_CitySpaceNew.CoordinateZ);
        buildingMgrFarmAvailable.transform.localPosition = new Vector3(x,y,z);
        buildingMgrFarmAvailable.transform.localEulerAngles = new Vector3(-90,-130,0);
        _functionBuildList.Add(buildingMgrFarmAvailable);
        _JudgeIfInViewCtrl.AddViewItem(buildingMgrFarmAvailable.GetComponentInChild<JudgeJfInView>(buildingMgrFarmAvailable.gameObject));
        
        
        // Types 16, 34, 35, 17, 40 and 36 follow the same steps, except that dictionary
        // registration comes before Init.
        CityBuildingMgr buildingMgrAcademyAvailable;
        row = ExlField_CitySpaceNew.GetLineByBuildingType(16);
        S2CBuildingInfo AcademyAvailableInfo = new S2CBuildingInfo();
        AcademyAvailableInfo.id = (int)row.GetRowField(ExlField_CitySpaceNew.ID);
        AcademyAvailableInfo.is_empty = false;
        AcademyAvailableInfo.level = 1;
        AcademyAvailableInfo.state = 1;
        AcademyAvailableInfo.type = 16;
        AcademyAvailableInfo.unlock = 1;
        buildingMgrAcademyAvailable = NGUITools.AddChild(CityBackground, buildingMgrprefab).GetComponent<CityBuildingMgr>();
        if(!BuildingDic.ContainsKey( AcademyAvailableInfo.id ))
        {
            BuildingDic.Add(AcademyAvailableInfo.id, buildingMgrAcademyAvailable);
            BuildingList.Add(buildingMgrAcademyAvailable);
        }
        buildingMgrAcademyAvailable.Init(AcademyAvailableInfo);
        buildingMgrAcademyAvailable.gameObject.name = buildingMgrprefab.name + 23;
        
        x = (float)row.GetRowField(ExlField_CitySpaceNew.CoordinateX);
        y = (float)row.GetRowField(ExlField_CitySpaceNew.CoordinateY);
        z = (float)row.GetRowField(ExlField_CitySpaceNew.CoordinateZ);
        buildingMgrAcademyAvailable.transform.localPosition = new Vector3(x,y,z);
        buildingMgrAcademyAvailable.transform.localEulerAngles = new Vector3(-90,-130,0);
        _functionBuildList.Add(buildingMgrAcademyAvailable);
        _JudgeIfInViewCtrl.AddViewItem(buildingMgrAcademyAvailable.GetComponentInChild<JudgeJfInView>(buildingMgrAcademyAvailable.gameObject));
        
        
        CityBuildingMgr buildingMgrAvailable;
        row = ExlField_CitySpaceNew.GetLineByBuildingType(34);
        S2CBuildingInfo AvailableInfo = new S2CBuildingInfo();
        AvailableInfo.id = (int)row.GetRowField(ExlField_CitySpaceNew.ID);
        AvailableInfo.is_empty = false;
        AvailableInfo.level = 1;
        AvailableInfo.state = 1;
        AvailableInfo.type = 34;
        AvailableInfo.unlock = 1;
        buildingMgrAvailable = NGUITools.AddChild(CityBackground, buildingMgrprefab).GetComponent<CityBuildingMgr>();
        if(!BuildingDic.ContainsKey( AvailableInfo.id ))
        {
            BuildingDic.Add(AvailableInfo.id, buildingMgrAvailable);
            BuildingList.Add(buildingMgrAvailable);
        }
        buildingMgrAvailable.Init(AvailableInfo);
        buildingMgrAvailable.gameObject.name = buildingMgrprefab.name + 24;
        
        x = (float)row.GetRowField(ExlField_CitySpaceNew.CoordinateX);
        y = (float)row.GetRowField(ExlField_CitySpaceNew.CoordinateY);
        z = (float)row.GetRowField(ExlField_CitySpaceNew.CoordinateZ);
        buildingMgrAvailable.transform.localPosition = new Vector3(x,y,z);
        buildingMgrAvailable.transform.localEulerAngles = new Vector3(-90,-130,0);
        _functionBuildList.Add(buildingMgrAvailable);
        _JudgeIfInViewCtrl.AddViewItem(buildingMgrAvailable.GetComponentInChild<JudgeJfInView>(buildingMgrAvailable.gameObject));
        
        
        CityBuildingMgr buildingMgrBarrackAvailable;
        row = ExlField_CitySpaceNew.GetLineByBuildingType(35);
        S2CBuildingInfo BarrackAvailableInfo = new S2CBuildingInfo();
        BarrackAvailableInfo.id = (int)row.GetRowField(ExlField_CitySpaceNew.ID);
        BarrackAvailableInfo.is_empty = false;
        BarrackAvailableInfo.level = 1;
        BarrackAvailableInfo.state = 1;
        BarrackAvailableInfo.type = 35;
        BarrackAvailableInfo.unlock = 1;
        buildingMgrBarrackAvailable = NGUITools.AddChild(CityBackground, buildingMgrprefab).GetComponent<CityBuildingMgr>();
        if(!BuildingDic.ContainsKey( BarrackAvailableInfo.id ))
        {
            BuildingDic.Add(BarrackAvailableInfo.id, buildingMgrBarrackAvailable);
            BuildingList.Add(buildingMgrBarrackAvailable);
        }
        buildingMgrBarrackAvailable.Init(BarrackAvailableInfo);
        buildingMgrBarrackAvailable.gameObject.name = buildingMgrprefab.name + 25;
        
        x = (float)row.GetRowField(ExlField_CitySpaceNew.CoordinateX);
        y = (float)row.GetRowField(ExlField_CitySpaceNew.CoordinateY);
        z = (float)row.GetRowField(ExlField_CitySpaceNew.CoordinateZ);
        buildingMgrBarrackAvailable.transform.localPosition = new Vector3(x,y,z);
        buildingMgrBarrackAvailable.transform.localEulerAngles = new Vector3(-90,-130,0);
        _functionBuildList.Add(buildingMgrBarrackAvailable);
        _JudgeIfInViewCtrl.AddViewItem(buildingMgrBarrackAvailable.GetComponentInChild<JudgeJfInView>(buildingMgrBarrackAvailable.gameObject));
        

        CityBuildingMgr buildingMgrSchoolAvailable;
        row = ExlField_CitySpaceNew.GetLineByBuildingType(17);
        S2CBuildingInfo schoolAvailableInfo = new S2CBuildingInfo();
        schoolAvailableInfo.id = (int)row.GetRowField(ExlField_CitySpaceNew.ID);
        schoolAvailableInfo.is_empty = false;
        schoolAvailableInfo.level = 1;
        schoolAvailableInfo.state = 1;
        schoolAvailableInfo.type = 17;
        schoolAvailableInfo.unlock = 1;
        buildingMgrSchoolAvailable = NGUITools.AddChild(CityBackground, buildingMgrprefab).GetComponent<CityBuildingMgr>();
        if(!BuildingDic.ContainsKey( schoolAvailableInfo.id ))
        {
            BuildingDic.Add(schoolAvailableInfo.id, buildingMgrSchoolAvailable);
            BuildingList.Add(buildingMgrSchoolAvailable);
        }
        buildingMgrSchoolAvailable.Init(schoolAvailableInfo);
        buildingMgrSchoolAvailable.gameObject.name = buildingMgrprefab.name + 32;
        
        x = (float)row.GetRowField(ExlField_CitySpaceNew.CoordinateX);
        y = (float)row.GetRowField(ExlField_CitySpaceNew.CoordinateY);
        z = (float)row.GetRowField(ExlField_CitySpaceNew.CoordinateZ);
        buildingMgrSchoolAvailable.transform.localPosition = new Vector3(x,y,z);
        buildingMgrSchoolAvailable.transform.localEulerAngles = new Vector3(-90,-130,0);
        _functionBuildList.Add(buildingMgrSchoolAvailable);
		_JudgeIfInViewCtrl.AddViewItem(buildingMgrSchoolAvailable.GetComponentInChild<JudgeJfInView>(buildingMgrSchoolAvailable.gameObject));
        
        CityBuildingMgr buildingMgrBankAvailable;
        row = ExlField_CitySpaceNew.GetLineByBuildingType(40);
        S2CBuildingInfo BankAvailableInfo = new S2CBuildingInfo();
        BankAvailableInfo.id = (int)row.GetRowField(ExlField_CitySpaceNew.ID);
        BankAvailableInfo.is_empty = false;
        BankAvailableInfo.level = 1;
        BankAvailableInfo.state = 1;
        BankAvailableInfo.type = 40;
        BankAvailableInfo.unlock = 1;
        buildingMgrBankAvailable = NGUITools.AddChild(CityBackground, buildingMgrprefab).GetComponent<CityBuildingMgr>();
        if(!BuildingDic.ContainsKey( BankAvailableInfo.id ))
        {
            BuildingDic.Add(BankAvailableInfo.id, buildingMgrBankAvailable);
            BuildingList.Add(buildingMgrBankAvailable);
        }
        buildingMgrBankAvailable.Init(BankAvailableInfo);
        buildingMgrBankAvailable.gameObject.name = buildingMgrprefab.name + 33;
        
        x = (float)row.GetRowField(ExlField_CitySpaceNew.CoordinateX);
        y = (float)row.GetRowField(ExlField_CitySpaceNew.CoordinateY);
        z = (float)row.GetRowField(ExlField_CitySpaceNew.CoordinateZ);
        buildingMgrBankAvailable.transform.localPosition = new Vector3(x,y,z);
        buildingMgrBankAvailable.transform.localEulerAngles = new Vector3(-90,-130,0);
        _functionBuildList.Add(buildingMgrBankAvailable);
		_JudgeIfInViewCtrl.AddViewItem(buildingMgrBankAvailable.GetComponentInChild<JudgeJfInView>(buildingMgrBankAvailable.gameObject));
		
		// The first argument is a table building type. The second is used only as the name suffix;
		// for example InitPowerArea(46,46) names the object with the prefab name plus "46". These
		// plots go under InnerCityBackground instead of the outer city.
		InitPowerArea(41,34);
		InitPowerArea(42,35);
		InitPowerArea(43,36);
		InitPowerArea(44,37);
		InitPowerArea(45,38);
		InitPowerArea(46,46);
        
        CityBuildingMgr buildingMgrAvailable2;
        row = ExlField_CitySpaceNew.GetLineByBuildingType(36);
        S2CBuildingInfo AvailableInfo2 = new S2CBuildingInfo();
        AvailableInfo2.id = (int)row.GetRowField(ExlField_CitySpaceNew.ID);
        AvailableInfo2.is_empty = false;
        AvailableInfo2.level = 1;
        AvailableInfo2.state = 1;
        AvailableInfo2.type = 36;
        AvailableInfo2.unlock = 1;
        buildingMgrAvailable2 = NGUITools.AddChild(CityBackground, buildingMgrprefab).GetComponent<CityBuildingMgr>();
        if(!BuildingDic.ContainsKey( AvailableInfo2.id ))
        {
            BuildingDic.Add(AvailableInfo2.id, buildingMgrAvailable2);
            BuildingList.Add(buildingMgrAvailable2);
        }
        buildingMgrAvailable2.Init(AvailableInfo2);
        buildingMgrAvailable2.gameObject.name = buildingMgrprefab.name + 36;
        
        x = (float)row.GetRowField(ExlField_CitySpaceNew.CoordinateX);
        y = (float)row.GetRowField(ExlField_CitySpaceNew.CoordinateY);
        z = (float)row.GetRowField(ExlField_CitySpaceNew.CoordinateZ);
        buildingMgrAvailable2.transform.localPosition = new Vector3(x,y,z);
        buildingMgrAvailable2.transform.localEulerAngles = new Vector3(-90,-130,0);
        _functionBuildList.Add(buildingMgrAvailable2);
        _JudgeIfInViewCtrl.AddViewItem(buildingMgrAvailable2.GetComponentInChild<JudgeJfInView>(buildingMgrAvailable2.gameObject));
        
        // Clearing the flag here means later InitCity runs on this manager skip all plot creation.
        initFuncbuild = false;
	}
	
	/// <summary>
	/// Same steps as the outer plots in InitFuncBuilding, but parented to InnerCityBackground. The
	/// default landId of 0 would give a name suffix of "0".
	/// </summary>
	void InitPowerArea(int buildingType, int landId = 0)
	{
        CityBuildingMgr buildingMgrLabAvailable;
        ExlRow row = ExlField_CitySpaceNew.GetLineByBuildingType(buildingType);
        S2CBuildingInfo availableInfo = new S2CBuildingInfo();
        availableInfo.id = (int)row.GetRowField(ExlField_CitySpaceNew.ID);
        availableInfo.is_empty = false;
        availableInfo.level = 1;
        availableInfo.state = 1;
        availableInfo.type = buildingType;
        availableInfo.unlock = 1;
        buildingMgrLabAvailable = NGUITools.AddChild(InnerCityBackground, buildingMgrprefab).GetComponent<CityBuildingMgr>();
        if(!BuildingDic.ContainsKey( availableInfo.id ))
        {
            BuildingDic.Add(availableInfo.id, buildingMgrLabAvailable);
            BuildingList.Add(buildingMgrLabAvailable);
        }
        buildingMgrLabAvailable.Init(availableInfo);
        buildingMgrLabAvailable.gameObject.name = buildingMgrprefab.name + landId;
        
        float x = (float)row.GetRowField(ExlField_CitySpaceNew.CoordinateX);
        float y = (float)row.GetRowField(ExlField_CitySpaceNew.CoordinateY);
        float z = (float)row.GetRowField(ExlField_CitySpaceNew.CoordinateZ);
        buildingMgrLabAvailable.transform.localPosition = new Vector3(x,y,z);
        buildingMgrLabAvailable.transform.localEulerAngles = new Vector3(-90,-130,0);
        _functionBuildList.Add(buildingMgrLabAvailable);
        _JudgeIfInViewCtrl.AddViewItem(buildingMgrLabAvailable.GetComponentInChild<JudgeJfInView>(buildingMgrLabAvailable.gameObject));
	}

	/// <summary>
	/// Re-applies label text to plots of seven of the types built in InitFuncBuilding, whenever the
	/// language changes.
	/// </summary>
	void RefrushLanguage()
	{
		InitText(34);
		InitText(35);
		InitText(17);
		InitText(40);
		InitText(13);
		InitText(16);
		InitText(14);
	}

	/// <summary>
	/// Maps the building type to its table ID and refreshes the text only if a manager with that id
	/// exists and returns non-null info.
	/// </summary>
	void InitText(int buildingtype)
	{
		ExlRow row = ExlField_CitySpaceNew.GetLineByBuildingType(buildingtype);
		int id = (int)row.GetRowField(ExlField_CitySpaceNew.ID);
		if (buildingDic.ContainsKey(id))
		{
			S2CBuildingInfo info = buildingDic[id].GetBuilidngInfo();
			if (info != null)
			{
				buildingDic[id].RefreshText(info);
			}
		}
	}

	/// <summary>
	/// Reads MainCityInfo.building_info without a null check. InitCity verifies MainCityInfo before
	/// calling this.
	/// </summary>
	private void InitCityBuildingedList()
	{
		if(_InitBuildingTypeList==null)
		{
			return;
		}

		bool bHave = false;
		int buildingId = 0;
		for(int i=0;i<_InitBuildingIdLists.Length;++i)
		{
			buildingId = _InitBuildingIdLists[i];

			
			if(buildingId <=0)
				continue;
			bHave = false;
			foreach(S2CBuildingInfo item in Game.CityMgr.MainCityInfo.building_info)
			{
				if(item ==null)
					continue;
				if(item.id == buildingId)
				{
					bHave = true;
					break;
				}
			}
		}
	}

	#endregion

	/// <summary>
	/// Reuses the first pooled walker whose Active flag is false. When none is free, it loads the
	/// walker prefab, creates it under CityBackground and adds it to the pool, so the pool only
	/// grows until ClearAttackWalkPeopleList runs.
	/// </summary>
	private WalkingPeopleController GetFreeAttackPeople()
	{
		foreach (var item in _AttackPeopleList)
		{
			if (item != null && item.Active == false)
			{
				return item;
			}
		}

        GameObject prefab = GameAssetCache.LoadPrefab("Prefabs/Animation/WalkPeoplePrefab", false, true, true, null) as GameObject;
		WalkingPeopleController obj = NGUITools.AddChild(CityBackground, prefab).GetComponent<WalkingPeopleController>();
		if(obj!=null)
		{
			_AttackPeopleList.Add(obj);
		}
		return obj;
	}

	/// <summary>
	/// Switches the GameObject active state of every pooled walker; it does not set their Active
	/// flag. It only calls SetActive where the state actually differs.
	/// </summary>
	private void SetFreeAttackPeople(bool free)
	{
		foreach (var item in _AttackPeopleList)
		{
			if (item != null && item.gameObject.activeSelf != free)
			{
				item.gameObject.SetActive(free);
			}
		}
	}

	/// <summary>
	/// Empties the pool afterwards, so the next GetFreeAttackPeople creates fresh walkers.
	/// </summary>
	private void ClearAttackWalkPeopleList()
	{
		foreach (var item in _AttackPeopleList)
		{
			if (item != null)
			{
				item.DestroyAll();
				DestroyImmediate(item);
			}
		}
		_AttackPeopleList.Clear();
	}

	/// <summary>
	/// First stage of the attack sequence. Cancelling the three pending stages first means a
	/// repeated trigger restarts the chain instead of overlapping it. Walkers for the enter-door
	/// rows are spawned, the ambient walkers are hidden, and AttackedBegin is scheduled after the
	/// delay in config 33 arg 1.
	/// </summary>
	public void AttackedBeginInDoor()
	{
		CancelInvoke("AttackedBegin");
		CancelInvoke("AttackedWin");
		CancelInvoke("AttackedClear");
		attackingPeopleListVis = true;

		SetFreeAttackPeople(false);
		List<int> peopleList = GetPeopleDataByType(EWalkPeopleType.EENTER_DOOR);
		if (peopleList == null)
		{
			return;
		}
		foreach (var item in peopleList)
		{
			if (item > 0)
			{
				WalkingPeopleController newPeople = GetFreeAttackPeople();
				if (newPeople != null)
				{
					newPeople.Init(item);
					newPeople.Active = true;
				}
			}
		}
		SetWalkingPeople(false);

		// float.Parse throws if the config text is not numeric, and then no later stage is
		// scheduled.
		Invoke("AttackedBegin", float.Parse(ExlField_GameConfig.GetArg1(33)));
	}

	/// <summary>
	/// Returns the PeopleId of each WalkPeople row whose PeopleType equals the enum value, in table
	/// order. It returns null when the table is not loaded, and an empty list when no row matches.
	/// int.Parse throws on a non-numeric field.
	/// </summary>
	public static List<int> GetPeopleDataByType(EWalkPeopleType type)
	{
		ExlData exlData = ExlDataMgr.WalkPeople;
		if (exlData == null)
		{
			return null;
		}
		List<int> peopleList = new List<int>();
		for (int i = 0; i < exlData.GetRowCount(); i++)
		{
			ExlRow row = exlData.GetRowByIndex(i);
			if (row != null)
			{
				int temp = int.Parse(row.GetRowField(ExlField_WalkPeople.PeopleType).ToString());
				if ((int)type == temp)
				{
					peopleList.Add(int.Parse(row.GetRowField(ExlField_WalkPeople.PeopleId).ToString()));
				}
			}
		}
		return peopleList;
	}

	/// <summary>
	/// Applies the same PeopleType filter as GetPeopleDataByType. PutPeople calls it for the
	/// random-position rows.
	/// </summary>
	public static List<int> GetPeopleRandomPosDataByType(EWalkPeopleType type)
	{
		ExlData exlData = ExlDataMgr.WalkPeople;
		if (exlData == null)
		{
			return null;
		}
		List<int> peopleList = new List<int>();
		for (int i = 0; i < exlData.GetRowCount(); i++)
		{
			ExlRow row = exlData.GetRowByIndex(i);
			if (row != null)
			{
				int temp = int.Parse(row.GetRowField(ExlField_WalkPeople.PeopleType).ToString());
				if ((int)type == temp)
				{
					peopleList.Add(int.Parse(row.GetRowField(ExlField_WalkPeople.PeopleId).ToString()));
				}
			}
		}
		return peopleList;
	}

	/// <summary>
	/// Second stage. It hides the pooled walkers, brings them back as attack-type people, and
	/// schedules AttackedWin after config 33 arg 2 seconds.
	/// </summary>
	public void AttackedBegin()
	{
		SetFreeAttackPeople(false);
		List<int> peopleList = GetPeopleDataByType(EWalkPeopleType.EATTACK);
		if (peopleList == null)
		{
			return;
		}
		foreach (var item in peopleList)
		{
			if (item > 0)
			{
				WalkingPeopleController newPeople = GetFreeAttackPeople();
				if (newPeople != null)
				{
					newPeople.Active = true;
					newPeople.Init(item);
				}
			}
		}
		Invoke("AttackedWin", float.Parse(ExlField_GameConfig.GetArg2(33)));
	}

	
	/// <summary>
	/// -10 means no result has been reported yet. AttackedOver stores whatever result it receives.
	/// </summary>
	private int _AttackedOverResult = -10;
	public void AttackedOver(int result)
	{
		_AttackedOverResult = result;
	}

	/// <summary>
	/// Third stage. With no reported result it returns at once, so AttackedClear is not scheduled
	/// and the ambient walkers stay hidden.
	/// </summary>
	public void AttackedWin()
	{
		if (_AttackedOverResult == -10)
			return;
		SetFreeAttackPeople(false);
		List<int> peopleList = GetPeopleDataByType(EWalkPeopleType.EWIN);
		if (peopleList == null)
		{
			return;
		}
		foreach (var item in peopleList)
		{
			if (item > 0)
			{
				WalkingPeopleController newPeople = GetFreeAttackPeople();
				if (newPeople != null)
				{
					newPeople.Active = true;
					newPeople.Init(item);
				}
			}
		}
		// Only a result of 0 is consumed back to -10. Any other stored result remains, so a later
		// AttackedWin goes ahead without a new AttackedOver call.
		if (_AttackedOverResult == 0)
		{
			_AttackedOverResult = -10;
		}
		Invoke("AttackedClear", float.Parse(ExlField_GameConfig.GetArg3(33)));
	}

	/// <summary>
	/// Last stage. It shows the ambient walkers again, destroys the attack pool, and resets both
	/// visibility flags.
	/// </summary>
	public void AttackedClear()
	{
		SetWalkingPeople(true);
		ClearAttackWalkPeopleList();
		walkingPeopleListVis = true;
		attackingPeopleListVis = false;
	}

	private void SetCloud()
	{
	}

	/// <summary>
	/// Sets each ambient walker's Active flag, touching only those that differ, and records the
	/// state in walkingPeopleListVis.
	/// </summary>
	private void SetWalkingPeople(bool free)
	{
		foreach (var item in walkingPeopleList.Values)
		{
			if (item != null && item.Active != free)
			{
				item.Active = free;
			}
		}
		walkingPeopleListVis = free;
	}

    /// <summary>
    /// Runs once, 0.8 s after Awake. It fills walkingPeopleList from the move-type rows (Init) and
    /// then from the random-type rows (InitRandom). An id already in the dictionary reuses its
    /// controller, after re-parenting it under CityBackground and activating it. Any other id gets
    /// a new instance.
    /// </summary>
    private void PutPeople()
    {
        List<int> peopleList = GetPeopleDataByType(EWalkPeopleType.EMOVE);
        GameObject prefab = GameAssetCache.LoadPrefab("Prefabs/Animation/WalkPeoplePrefab", false, true, true, null) as GameObject;
        foreach (var item in peopleList)
        {
            ExlRow row = ExlDataMgr.WalkPeople.GetRowById(item);
            if (row != null)
            {
				// Move rows whose WalkID is 42 are skipped and get no controller.
				if((int)row.GetRowField(ExlField_WalkPeople.WalkID) == 42)
					continue;
            }
				
            WalkingPeopleController tempItem = null;
            if(walkingPeopleList.ContainsKey(item))
			{
				tempItem = walkingPeopleList[item];
            }
            
            // A key holding a null entry also leads here, and the new instance replaces that
            // entry.
            if (tempItem == null)
            {
				tempItem = NGUITools.AddChild(CityBackground, prefab).GetComponent<WalkingPeopleController>();
                if (!walkingPeopleList.ContainsKey(item))
                {
                   walkingPeopleList.Add(item, tempItem);
                }
                else
				{
                   walkingPeopleList[item] = tempItem;
				}
            }
            else
            {
                tempItem.transform.parent = CityBackground.transform;
                tempItem.Active = true;
            }

            tempItem.Init(item);
        }
        // If an id also appeared among the move rows, its controller is reused here and
        // reinitialised with InitRandom, which replaces the earlier Init.
        List<int> peopleListRandom = GetPeopleRandomPosDataByType(EWalkPeopleType.ERANDOM);
        foreach (var item in peopleListRandom)
        {

            WalkingPeopleController tempItem = null;
			if(walkingPeopleList.ContainsKey(item))
			{
				tempItem = walkingPeopleList[item];
            }
            
            if (tempItem == null)
            {
				tempItem = NGUITools.AddChild(CityBackground, prefab).GetComponent<WalkingPeopleController>();
                if (!walkingPeopleList.ContainsKey(item))
                {
                   walkingPeopleList.Add(item, tempItem);
                }
                else
				{
                   walkingPeopleList[item] = tempItem;
				}
            }
            else
            {
                tempItem.transform.parent = CityBackground.transform;
                tempItem.Active = true;
            }
            tempItem.InitRandom(item);
        }
    }

    /// <summary>
    /// Static, so it can run before any manager exists. It creates one inactive walker per
    /// move-type row under the given parent. These walkers are not added to walkingPeopleList, so
    /// PutPeople never reuses them.
    /// </summary>
    static public void BeforeInitPeople(GameObject parent)
    {
        List<int> peopleList = GetPeopleDataByType(EWalkPeopleType.EMOVE);
        GameObject prefab = GameAssetCache.LoadPrefab("Prefabs/Animation/WalkPeoplePrefab", false, true, true, null) as GameObject;
        foreach (var item in peopleList)
        {
			
            WalkingPeopleController tempItem = NGUITools.AddChild(parent, prefab).GetComponent<WalkingPeopleController>();
            tempItem.Init(item);
            tempItem.Active = false;
        }
    }

	/// <summary>
	/// Creates the single inactive walker for peopleList[index]. A null list or an index at or past
	/// the end does nothing, which lets callers step index up one at a time.
	/// </summary>
	static public void BeforeInitPeopleByIndex(List<int> peopleList, int index, GameObject parent)
	{
		if (peopleList == null)
			return;
	    if (peopleList.Count <= index)
	        return;
		GameObject prefab = GameAssetCache.LoadPrefab("Prefabs/Animation/WalkPeoplePrefab", false, true, true, null) as GameObject;
		int item = peopleList[index];
		
		WalkingPeopleController tempItem = NGUITools.AddChild(parent, prefab).GetComponent<WalkingPeopleController>();
		tempItem.Init(item);
		tempItem.Active = false;
	}

    /// <summary>  
	/// 游走人物处理
	/// </summary>
	private WalkingPeopleController GetCurrWalkingPeople()
	{
		// Same wrap-around scheme as GetCurrBuildingMgr, using its own index and enumerator over
		// walkingPeopleList.
		if (walkingPeopleList == null)
			return null;

		if (_CurrWalkingMgrIndex >= walkingPeopleList.Count)
		{
			_CurrWalkingMgrIndex = 0;
			_currWalkingMgrEnum = walkingPeopleList.GetEnumerator();
		}
		
		_currWalkingMgrEnum.MoveNext();
		_CurrWalkingMgrIndex ++;
		return _currWalkingMgrEnum.Current.Value;
	}

	private WalkingPeopleController GetCurrAttackPeople()
	{
		if (_AttackPeopleList == null)
			return null;

		if (_CurrWalkingMgrIndex >= _AttackPeopleList.Count)
		{
			_CurrWalkingMgrIndex = 0;
			_currWalkingMgrEnum = walkingPeopleList.GetEnumerator();
		}
		
		_currWalkingMgrEnum.MoveNext();
		_CurrWalkingMgrIndex ++;
		return _currWalkingMgrEnum.Current.Value;
	}

	/// <summary>
	/// Visits at most _EachFrameDisWalking walkers per call, lowered to the list size. Update
	/// restores the budget every frame.
	/// </summary>
	private void UpdateCityWalkingVis()
	{
		if (_EachFrameDisWalking > walkingPeopleList.Count)
			_EachFrameDisWalking = walkingPeopleList.Count;

		for (int i = 0; i < _EachFrameDisWalking; ++i)
		{
			_CurrWalkingMgr = GetCurrWalkingPeople();
			if (_CurrWalkingMgr != null)
			{
			}
		}
    }

	private void UpdateCityAttackingVis()
	{
		if (_EachFrameDisWalking > _AttackPeopleList.Count)
			_EachFrameDisWalking = _AttackPeopleList.Count;

		for (int i = 0; i < _EachFrameDisWalking; ++i)
		{
			_CurrWalkingMgr = GetCurrAttackPeople();
			if (_CurrWalkingMgr != null)
			{
			}
		}
	}

    /// <summary>
    /// Records the target for the two click handlers that follow. A later call replaces it.
    /// </summary>
    public void SetOnClickBuilding(CityBuildingMgr buildingMgr)
    {
		_CityBuildingMgr = buildingMgr;
    }
	
	/// <summary>
	/// Acts only when the stored building's id matches buildId; any other id is ignored.
	/// </summary>
	public void OnSpaceClickedProcess(int buildId)
	{
		if(_CityBuildingMgr ==null || _CityBuildingMgr.BuildingInfo.id != buildId)
		{
			return;
		}
		_CityBuildingMgr.OnSpaceClickedProcess();
	}
	
	/// <summary>
	/// A missing or mismatched building closes the back panel instead of forwarding the click.
	/// </summary>
	public void OnCommonBuildingProcess(int buildId)
	{
		if(_CityBuildingMgr ==null || _CityBuildingMgr.BuildingInfo.id != buildId)
		{
			BackPanel.Close();
			return;
		}
		
		_CityBuildingMgr.CommonBuildingClickedProcess();
	}

    /// <summary>
    /// true shows the inner city and hides the outer city; false does the opposite. The static
    /// isInnerCityShow flag is updated even when the objects are not assigned.
    /// </summary>
    public void ChangeInnerCity(bool isChange)
    {
		if (isChange)
		{
			isInnerCityShow = true;
			if (InnerCityObj != null && InnerCityObj.activeSelf == false)
			{
				InnerCityObj.SetActive(true);
			}
			if (OuterCityObj != null)
			{
				OuterCityObj.SetActive(false);
			}
        }
        else
		{
			isInnerCityShow = false;
			if (OuterCityObj != null && OuterCityObj.activeSelf == false)
			{
				OuterCityObj.SetActive(true);
			}
			if (InnerCityObj != null)
			{
				InnerCityObj.SetActive(false);
			}
        }
    }
}
