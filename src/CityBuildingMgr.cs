/*
 * Drives one plot of the city scene. Init takes a server S2CBuildingInfo and stores its id, type,
 * level, state and unlock flag. It then creates the floating label (or, for the five power-area
 * inner types, a PowerAreaBuiildingItem), the queue-timer list and the 3D model picked by type and
 * emptiness, and finally refreshes each per-type badge and effect. Awake subscribes the handlers
 * to game-wide events for queues, aircraft items, ship factories, resources and role data;
 * OnDestroy removes them, together with the dock and arti-dock handlers that Init adds. Update
 * polls resource buttons, fires the deferred unlock effect and rotates research entries. Clicks
 * come in through OnClickBuilding, which picks the building flow or the empty-plot flow from the
 * route the model factory set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using net_pb;
using LitJson;

/// <summary>
/// One instance per building slot. ID is the server record's id and also the key into the
/// CitySpaceNew table. Type is the building type, and most methods branch on it.
/// </summary>
public class CityBuildingMgr : ComponentBase
{
    /// <summary>
    /// Picks the branch in OnClickBuilding. CommonBuild goes to OnBuildingClicked and SpaceBuild to
    /// OnSpaceClicked. Each model factory method sets it, and SetEmptyLand is the one factory that
    /// chooses SpaceBuild.
    /// </summary>
    public enum BuildClickType
    {
        CommonBuild = 0,
        SpaceBuild = 1,
    }

    /// <summary>
    /// Last server record for this plot. Init replaces it, and updateResStateButton replaces it
    /// when the ids match. Many handlers read it directly.
    /// </summary>
    private S2CBuildingInfo info;
    public int ID;
    public int Type;

    /// <summary>
    /// Starts at -1, so the first Init is never taken as a level-up, because that test requires
    /// _level &gt; -1.
    /// </summary>
    private int _level = -1;

    private int _state = -1;

    /// <summary>
    /// Space category from the CitySpaceNew row. OnSpaceClickedProcess passes it to the building
    /// list when an empty plot is clicked.
    /// </summary>
    private int spaceType;

    /// <summary>
    /// Resource manager that SetAnimationClip attaches to the current model. Init sets it to null
    /// whenever the model is rebuilt, so a new manager is created on the new model.
    /// </summary>
    private ResourceMgr _resMgr;

    /// <summary>
    /// Click effect of empty plots. It is reused across space clicks, but after a building click
    /// (isLastBuilding) it is destroyed and created again.
    /// </summary>
    private ResourceMgr _clickEffectResMgr;

    /// <summary>
    /// Unlock-hint effect that CanUpgradeEffect places on the label. When the hint stops applying
    /// it is hidden, not destroyed, and later calls swap its resources in place.
    /// </summary>
    private ResourceMgr _UpgradeEffectResMgr;

    /// <summary>
    /// GetIfUnlock treats only 1 as unlocked. A value of 0 clears the upgrade arrow and sends
    /// clicks down the unlock-request path.
    /// </summary>
    private int _unlock;

    /// <summary>
    /// Click gate. It is cleared while a click is being handled and set again when handling ends,
    /// so clicks arriving in between are ignored.
    /// </summary>
    private bool _canOnClicking = true;

    /// <summary>
    /// OnClickEffectCallback clears this on entry and sets it again just before
    /// CommonBuildingClicked, which clears it once the click handling is done.
    /// </summary>
    bool _InvokeBegin = false;

    /// <summary>
    /// Emptiness of the model that is currently built. Init compares it with the incoming record to
    /// decide whether the model must be rebuilt.
    /// </summary>
    bool _is_empty;

    /// <summary>
    /// Ensures the dock subscribes to the wound event only once, however many times Init runs.
    /// </summary>
    bool _IsAddS2CWoundEvt = false;

    private string _LevelMusicName;

    /// <summary>
    /// Set by Init when an already initialised plot gains a level. SetAnimationClip reads it to
    /// choose between the upgrade effect and the unlock-land effect.
    /// </summary>
    private bool _IsLevelUped = false;

    //需要的建筑
    private int needBuildingId = -1;
    //需要的文职
    private int needBuildingLv = -1;
    //需要的任务id
    private int NeedQuest = -1;

    #region 预制体
    /// <summary>
    /// CitySpaceNew row for this plot. It supplies label and timer placement, scale, collider size
    /// and center, and the world coordinates. Init reloads it on every call.
    /// </summary>
    private ExlRow citySpaceline = null;

    //建筑文本预设体
    private GameObject citybuildingTextPre = null;
    //建筑文本
    private GameObject cityTextobj = null;
    //建筑文本对象
    private CityBuildingText cityTextObjMesh = null;
    //建筑动画
    private BuildingPlayAnimation buildingPlayAni = null;

    //局内建筑文本预设体
    private GameObject innerCitybuildingTextPre = null;
    //局内建筑文本
    private GameObject innerCityTextobj = null;
    //局内建筑文本对象
    private PowerAreaBuiildingItem innerCityItem = null;

    //建筑时间
    private GameObject citybuildingTimePre = null;
    /// <summary>
    /// Timer list object under the plot. SetBuildingTime creates it once and keeps it hidden until
    /// a matching queue entry arrives.
    /// </summary>
    private GameObject cityBuildingTimeObj = null;
    /// <summary>
    /// Component on the timer object. Its TotalInfoList holds the queue entries the list shows, and
    /// the finish handlers remove entries from it.
    /// </summary>
    private ComBuildingTimeList cityBuildingTimeList;
    /// <summary>
    /// Most recent queue entry passed to OnQueueTimeUpdate.
    /// </summary>
    private PBQueueTimeInfo tempTimeInfo;
    //动画
    private AnimationRes _AnimationRes;

    #endregion

    /// <summary>
    /// Current 3D model. Init destroys and recreates it when emptiness or type change.
    /// </summary>
    private GameObject _BuildGo;
    /// <summary>
    /// Collider of the model. It is fetched again after each rebuild and resized from the
    /// CitySpaceNew row.
    /// </summary>
    private BoxCollider _BuildGoBox;
    /// <summary>
    /// Type the current model was built for. Unlike Type, it changes only when the model is
    /// rebuilt, which is what the rebuild test compares against.
    /// </summary>
    private int _Type;
    /// <summary>
    /// Added once to the label by Init.
    /// </summary>
    private JudgeJfInView _JudgeViewText;
    /// <summary>
    /// In-view registration of the model. Before the model is destroyed it is removed from
    /// CityMainManager's in-view controller and set to null.
    /// </summary>
    private JudgeJfInView _JudgeViewBuildRes;
    /// <summary>
    /// True from PlayUnlockEffect until UnDisplay. While it is set, ShowCanFreeLotteryEffect holds
    /// back the reward box and only records its wanted state in tempShowRewardBox.
    /// </summary>
    private bool IsPlayUnlockEffect;
    /// <summary>
    /// Beacon particle of the arm tower, created under the label by PlayArmTowerEffect on first
    /// use.
    /// </summary>
    private GameObject ArmTowerEffect;
    private bool isUpdateDockState = true;

    /// <summary>
    /// Subscribes the handlers for the component's lifetime. OnDestroy removes each one added here.
    /// </summary>
    public void Awake()
    {
        Singleton<Game>.Instance.QueueTimeFinish += OnQueueTimeFinish;

        Singleton<Game>.Instance.QueueTimeUpdate += OnQueueTimeUpdate;

        Singleton<Game>.Instance.GetPlane += GetPlane;
        Singleton<Game>.Instance.AirItemAdd += AirItemAdd;
        Singleton<Game>.Instance.AirItemDelete += AirItemDelete;
        // The same handler serves both the item-delete event and the delete-success event.
        Singleton<Game>.Instance.AirDeleteSuccessEve += AirItemDelete;
        Singleton<Game>.Instance.ItemUpdate += ItemS2CUpdate;
        Singleton<Game>.Instance.AirOnACChanged += AirOnACChanged;

        Singleton<Game>.Instance.ShipFactoryEvt += shipUpdate;

        Singleton<Game>.Instance.QueueTimeFinshInMgr += BulidQueueUpdate;
        Singleton<Game>.Instance.ResUpdateEvt += updateResStateButton;

        Singleton<Game>.Instance.RoleDataUpdateTo += UpdateRoleData;
        Singleton<Game>.Instance.MainCityDataEvt += UpdateRoleDataAndInitGift;
        Singleton<Game>.Instance.CVAddDeleteEvent += CVNumChange;
        Singleton<Game>.Instance.OnShipSkinReddotEvt += CVBaseState;

        Singleton<Game>.Instance.OnUpdateDockStateEvent += DockBurningState;
    }
    

    /// <summary>
    /// Also removes the dock wound handler and the arti-dock handlers that Init adds only for those
    /// types. In C#, removing a delegate that was never added leaves the event unchanged, so this
    /// is valid for every building type.
    /// </summary>
    void OnDestroy()
    {
        Singleton<Game>.Instance.QueueTimeFinish -= OnQueueTimeFinish;

        Singleton<Game>.Instance.QueueTimeUpdate -= OnQueueTimeUpdate;



        Singleton<Game>.Instance.S2CWoundEvt -= OnDockServiceProcess;

        Singleton<Game>.Instance.ActiveDailyScoreEve -= OnDockArtiState;

        Singleton<Game>.Instance.ActiveDailyBoxEve -= OnDockArtiState;

        Singleton<Game>.Instance.GetPlane -= GetPlane;
        Singleton<Game>.Instance.AirItemAdd -= AirItemAdd;
        Singleton<Game>.Instance.AirItemDelete -= AirItemDelete;
        Singleton<Game>.Instance.AirDeleteSuccessEve -= AirItemDelete;
        Singleton<Game>.Instance.ItemUpdate -= ItemS2CUpdate;
        Singleton<Game>.Instance.AirOnACChanged -= AirOnACChanged;
        Singleton<Game>.Instance.QueueTimeFinshInMgr -= BulidQueueUpdate;
        Singleton<Game>.Instance.ShipFactoryEvt -= shipUpdate;
        Singleton<Game>.Instance.RoleDataUpdateTo -= UpdateRoleData;
        Singleton<Game>.Instance.MainCityDataEvt -= UpdateRoleDataAndInitGift;

        Singleton<Game>.Instance.ResUpdateEvt -= updateResStateButton;
        Singleton<Game>.Instance.CVAddDeleteEvent -= CVNumChange;
        Singleton<Game>.Instance.OnShipSkinReddotEvt -= CVBaseState;
        Singleton<Game>.Instance.OnUpdateDockStateEvent -= DockBurningState;
    }

    void Start()
    {
        // Runs the role-data transition check once after Awake. It returns at once unless Init has
        // already set info.
        UpdateRoleData();
    }

    public bool GetIfUnlock()
    {
        // Only an unlock value of exactly 1 counts as unlocked.
        if (_unlock == 1)
            return true;
        else
            return false;
    }

    public S2CBuildingInfo BuildingInfo
    {
        get
        {
            return info;
        }
    }

    public ResourceMgr ResMgr
    {
        get
        {
            return _resMgr;
        }
    }

    /// <summary>
    /// Handles a finished queue of any kind. A finished forging queue refreshes the aircraft badge,
    /// and entries of the finished type are removed from the shown list. A finished science queue
    /// reloads the lab's research rotation, and the crane animation and making marker are stopped.
    /// </summary>
    void OnQueueTimeFinish(QueueTimeType type)
    {
        if (cityBuildingTimeList == null || cityBuildingTimeList.TotalInfoList == null || cityBuildingTimeList.TotalInfoList.Count == 0)
            return;

        if (type == QueueTimeType.QUEUE_FORGING)
            GetPlane();

        for (int i = 0; i < cityBuildingTimeList.TotalInfoList.Count; i++)
        {
            // Building-queue entries are skipped here. BulidQueueUpdate removes them by their
            // queue index.
            if (cityBuildingTimeList.TotalInfoList[i].type != (int)QueueTimeType.QUEUE_BUILDING)
            {
                if (cityBuildingTimeList.TotalInfoList[i].type == (int)type)
                    cityBuildingTimeList.TotalInfoList.Remove(cityBuildingTimeList.TotalInfoList[i]);
            }
        }

        if (type == QueueTimeType.QUEUE_SCIENCE && Type == (int)BuildingType.ImprovedLab)
            InitResearChQueuetime();

        // Runs for every finished type, so any finished queue stops the making animation on this
        // plot.
        BuildingPlayAnimation(false);
    }
    /// <summary>
    /// Removes the building-queue entry whose index equals indId from the timer list. The entry's
    /// fourth argument chooses which free speed-up flag on QueueTimeUI is cleared: 1 clears
    /// freeBtone, 2 clears freeBttwo, and any other value clears neither.
    /// </summary>
    void BulidQueueUpdate(QueueTimeType type, int indId, PBQueueTimeInfo info)
    {
        if (cityBuildingTimeList == null || cityBuildingTimeList.TotalInfoList == null || cityBuildingTimeList.TotalInfoList.Count == 0)
            return;
        for (int i = 0; i < cityBuildingTimeList.TotalInfoList.Count; i++)
        {
            if (cityBuildingTimeList.TotalInfoList[i].type == (int)QueueTimeType.QUEUE_BUILDING)
            {
                if (cityBuildingTimeList.TotalInfoList[i].type == (int)type)
                {
                    if (cityBuildingTimeList.TotalInfoList[i].type == (int)QueueTimeType.QUEUE_BUILDING && cityBuildingTimeList.TotalInfoList[i].index == indId)
                    {
                        // int.Parse throws FormatException if args.values[3] is not an integer
                        // string.
                        if (int.Parse(cityBuildingTimeList.TotalInfoList[i].args.values[3]) == 1)
                        {
                            if (QueueTimeUI.Instance != null)
                                QueueTimeUI.Instance.freeBtone = false;
                            
                        }
                        else if(int.Parse(cityBuildingTimeList.TotalInfoList[i].args.values[3]) == 2)
                        {
                            if (QueueTimeUI.Instance != null)
                                QueueTimeUI.Instance.freeBttwo = false;
                        }
                        cityBuildingTimeList.TotalInfoList.Remove(cityBuildingTimeList.TotalInfoList[i]);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Stores the entry and routes it to the timer list. A forging entry also refreshes the
    /// aircraft-factory badge before that.
    /// </summary>
    void OnQueueTimeUpdate(PBQueueTimeInfo ays)
    {
        tempTimeInfo = ays;
        if (ays.type == (int)QueueTimeType.QUEUE_FORGING)
            GetPlane();
            
        ShowBuildingTimeList(tempTimeInfo);
    }

    public S2CBuildingInfo GetBuilidngInfo()
    {
        return info;
    }

    /// <summary>
    /// Applies a server record to the plot. While IfShow is false, the live-gift building is hidden
    /// and only its fields are stored. Otherwise the order matters: the change tests compare the
    /// stored fields before they are overwritten, the label and timer are built before the model,
    /// and the model is rebuilt only when emptiness or type differ from what was built. The badge
    /// refreshes at the end read the fields set here.
    /// </summary>
    public void Init(S2CBuildingInfo buildingInfo)
    {
        if (buildingInfo.type == (int)BuildingType.LiveGiftReward)
        {
            if (!IfShow())
            {
                // The record is still stored, so that UpdateRoleDataAndInitGift can run Init again
                // with it and show the building once the threshold is reached.
                gameObject.SetActive(false);
                info = buildingInfo;

                ID = buildingInfo.id;
                Type = buildingInfo.type;
                _state = buildingInfo.state;
                _level = buildingInfo.level;

                _unlock = buildingInfo.unlock;

                // CityMainManager's tx_shangchuan object is switched on and off together with the
                // live-gift building's visibility.
                if (CityMainManager.Instance != null)
                {
                    if (CityMainManager.Instance.tx_shangchuan != null)
                    {
                        CityMainManager.Instance.tx_shangchuan.SetActive(false);
                    }
                }
                return;
            }
            else
            {
                gameObject.SetActive(true);
                if (CityMainManager.Instance != null)
                {
                    if (CityMainManager.Instance.tx_shangchuan != null)
                    {
                        CityMainManager.Instance.tx_shangchuan.SetActive(true);
                    }
                }
            }
        }
        info = buildingInfo;

        ID = buildingInfo.id;

        //新开功能建筑开启判定
        ExlRow row = ExlDataMgr.CitySpaceNew.GetRowById(ID);
        // Without a CitySpaceNew row, the prerequisites keep their -1 values. CanUpgradeEffect
        // treats -1 in either building field as "no prerequisite" and shows no unlock hint.
        if (row != null)
        {
            needBuildingId = (int)row.GetRowField(ExlField_CitySpaceNew.NeedBuildingId);
            needBuildingLv = (int)row.GetRowField(ExlField_CitySpaceNew.NeedBuildingLv);

            NeedQuest = (int)row.GetRowField(ExlField_CitySpaceNew.NeedQuest);
        }

        bool hasChanged = false;

        // Runs before any stored field is updated. Example: stored level 3 and incoming level 4
        // set hasChanged, and so does an unlock going from 0 to 1 at the same level.
        if (Type != buildingInfo.type || _level != buildingInfo.level || _state != buildingInfo.state ||
            _unlock != buildingInfo.unlock)
        {
            hasChanged = true;
        }

        _IsLevelUped = false;
        // A level-up needs a level that was set before (above -1) and lower than a non-zero new
        // level, plus a non-zero type. Example: stored 3, incoming 4 sets it; the first Init, with
        // _level still at -1, never sets it.
        if (_level > -1 && _level < buildingInfo.level && buildingInfo.level != 0 && buildingInfo.type != 0)
        {
            _IsLevelUped = true;
        }

        Type = buildingInfo.type;
        _state = buildingInfo.state;

        // The first detected change after creation only clears isFirstPowerEffect. Later changes
        // play the power-button add effect when the level rises, except while guide 1 runs.
        if (hasChanged)
        {
            if (isFirstPowerEffect)
            {
                isFirstPowerEffect = false;
            }
            else
            {
                //升级电力
                if (_level < info.level && PowerBtnUI.Instance != null)
                {
                    if (UIGuideMgr.Instance != null && UIGuideMgr.Instance.GuideId != 1)
                    {
                        PowerBtnUI.Instance.PlayAddEffect();
                    }
                }
            }
        }

        // Level and unlock are stored only after the power-effect check, which needs the old
        // level.
        _level = buildingInfo.level;
        _unlock = buildingInfo.unlock;

        citySpaceline = ExlDataMgr.CitySpaceNew.GetRowById(buildingInfo.id);
        if (citySpaceline != null)
        {
            string[] buildingTextPos = citySpaceline.GetRowField(ExlField_CitySpaceNew.BuildingTextPos).ToString().Split(',');

            string[] buildingTextScale = citySpaceline.GetRowField(ExlField_CitySpaceNew.BuildingTextScale).ToString().Split(',');

            // The lottery tower sets up its animations without starting them, while other types
            // start them. Both pass whether the plot is unlocked.
            if (Type == (int)BuildingType.LotteryTower)
            {
                AnimationResCtrl.InitAnimNoInitPlay(
                    citySpaceline.GetRowField(ExlField_CitySpaceNew.AnimIds).ToString(),
                    buildingInfo.unlock == 1);
            }else
            {
                AnimationResCtrl.InitAnim(
                    citySpaceline.GetRowField(ExlField_CitySpaceNew.AnimIds).ToString(),
                    buildingInfo.unlock == 1);
            }

            //局内物体处理
            if (buildingInfo.type == (int)BuildingType.PowerArea_Academy || buildingInfo.type == (int)BuildingType.PowerArea_MilitaryIndustry
    || buildingInfo.type == (int)BuildingType.PowerArea_SkillAcademy || buildingInfo.type == (int)BuildingType.PowerArea_TechAcademy
    || buildingInfo.type == (int)BuildingType.PowerArea_CommandCenter)
            {
                // The prefab, the instance and the component are each looked up or created once,
                // then reused by later Init calls.
                if (innerCitybuildingTextPre == null)
                {
                    innerCitybuildingTextPre = (GameObject)GameAssetCache.LoadPrefab("Prefabs/PowerArea/PowerAreaBuiildingItem", false, true);
                }
                if (innerCityTextobj == null)
                {
                    innerCityTextobj = NGUITools.AddChild(gameObject, innerCitybuildingTextPre);
                }

                if(innerCityItem==null)
                {
                    innerCityItem = innerCityTextobj.GetComponent<PowerAreaBuiildingItem>();
                }

                if(innerCityItem!=null)
                {
                    // While the power-area manager has no building list yet, the item is filled
                    // from the AbilityAreaBuiding table row for this type. Otherwise it gets the
                    // manager's live info for the type.
                    if (Game.PowerAreaMgr.BuildingList == null || Game.PowerAreaMgr.BuildingList.Count == 0)
                    {
                        ExlRow Row = ExlField_AbilityAreaBuiding.GetLineByBuildingId(buildingInfo.type);
                        if (Row != null)
                        {
                            innerCityItem.InitBuildingItem(Row);
                        }
                    }
                    else {

                        innerCityItem.InitPowerAreaBuiildingItem(Game.PowerAreaMgr.GetBuildingInfo(buildingInfo.type));
                    }
                }

                if (innerCityTextobj != null)
                {
                    // Same fixed tilt (30, -40, -60) as the normal label and the timer list.
                    innerCityTextobj.gameObject.transform.localEulerAngles = new Vector3(30, -40, -60);
                }
            }
            else
            {
                if (citybuildingTextPre == null)
                {
                    // Label prefab, instance and CityBuildingText component are each created once
                    // and kept across Init calls.
                    citybuildingTextPre = (GameObject)GameAssetCache.LoadPrefab("Prefabs/CityPrefab/CityBuildingText", false, true);
                }
                if (cityTextobj == null)
                {
                    cityTextobj = NGUITools.AddChild(gameObject, citybuildingTextPre);
                }
                if (cityTextObjMesh == null)
                {
                    cityTextObjMesh = cityTextobj.GetComponent<CityBuildingText>();
                }

                // BuildingTextScale and BuildingTextPos are comma-separated x,y,z strings. Scale
                // and position are each applied only when exactly three parts are present.
                if (cityTextobj != null)
                {
                    var scaleX = float.Parse(buildingTextScale[0]);
                    var scaleY = float.Parse(buildingTextScale[1]);
                    var scaleZ = float.Parse(buildingTextScale[2]);

                    if (buildingTextScale.Length == 3)
                    {
                        cityTextobj.transform.localScale = new Vector3(scaleX, scaleY, scaleZ);
                    }

                    if (buildingTextPos.Length == 3)
                    {
                        float textPositionX = float.Parse(buildingTextPos[0]);
                        float textPositionY = float.Parse(buildingTextPos[1]);
                        float textPositionZ = float.Parse(buildingTextPos[2]);
                        // Empty plots shift the label by 3 on local z. Example: position 0,5,10
                        // becomes 0,5,7.
                        if (buildingInfo.is_empty)
                            textPositionZ -= 3;
                        cityTextobj.gameObject.transform.localEulerAngles = new Vector3(30, -40, -60);

                        cityTextobj.transform.localPosition = new Vector3(textPositionX, textPositionY, textPositionZ);

                        // Empty plots of out-city spaces pass true as the last Init argument. All
                        // other plots pass false and also get their initial state icon from the
                        // Building table.
                        if ((int)citySpaceline.GetRowField(ExlField_CitySpaceNew.SpaceType) == (int)SpaceType.OutCity
                            && buildingInfo.is_empty)
                        {
                            if (cityTextObjMesh != null)
                                cityTextObjMesh.Init(buildingInfo, buildingInfo.type, buildingInfo.level,
                                    buildingInfo.unlock, true);
                        }
                        else
                        {
                            if (cityTextObjMesh != null)
                            {
                                cityTextObjMesh.Init(buildingInfo, buildingInfo.type, buildingInfo.level,
                                    buildingInfo.unlock, false);
                                bool iniconState = ExlField_Building.GetBuildingInitIconState(info.type);
                                cityTextObjMesh.InitBuildingState(iniconState, info.type, info.id);
                            }
                        }
                    }
                }

                if (_JudgeViewText == null)
                {
                    _JudgeViewText = cityTextobj.AddComponent<JudgeJfInView>();
                }
                int spaceType = (int)citySpaceline.GetRowField(ExlField_CitySpaceNew.SpaceType);
                // Plots with space type -1 and the listed special types get no timer list. For the
                // others, every current queue entry is replayed, so a timer that was already
                // running when the plot was created shows up at once.
                if (spaceType != -1
                    && Type != (int)BuildingType.RaffleAction
                    && Type != (int)BuildingType.LiveGiftReward
                    && Type != (int)BuildingType.LaborUnion
                    && Type != (int)BuildingType.shipyard
                    && Type != (int)BuildingType.LotteryTower
                    && Type != (int)BuildingType.ArmTower
                    && Type != (int)BuildingType.Mine)
                {
                    SetBuildingTime();

                    foreach (var key in Game.QueTimeMgr.QueueTimeList)
                    {
                        ShowBuildingTimeList(key);
                    }
                }

                this.spaceType = (int)citySpaceline.GetRowField(ExlField_CitySpaceNew.SpaceType);

                // citySpaceline was already checked as non-null at the top of this block.
                if (citySpaceline == null)
                    return;

                //位置
                var posX = (float)citySpaceline.GetRowField(ExlField_CitySpaceNew.CoordinateX);
                var posY = (float)citySpaceline.GetRowField(ExlField_CitySpaceNew.CoordinateY);
                var posZ = (float)citySpaceline.GetRowField(ExlField_CitySpaceNew.CoordinateZ);

                // World placement comes from the CitySpaceNew coordinates with a fixed rotation of
                // (-90, -130, 0).
                gameObject.transform.localPosition = new Vector3(posX, posY, posZ);
                gameObject.transform.localEulerAngles = new Vector3(-90, -130, 0);
            }
            // Rebuilds the model on the first Init, or when emptiness or type changed. hasChanged
            // is forced true, so SetAnimationClip below attaches resources to the new model.
            if (_BuildGo == null || buildingInfo.is_empty != _is_empty || _Type != buildingInfo.type)
            {
                if (_JudgeViewBuildRes != null)
                {
                    CityMainManager.Instance._JudgeIfInViewCtrl.RemoveJudegeIfInView(_JudgeViewBuildRes);
                    _JudgeViewBuildRes = null;
                }
                Destroy(_BuildGo);
                // Set to null so that SetAnimationClip creates a resource manager on the new model
                // and the collider is fetched from it.
                _resMgr = null;
                _BuildGoBox = null;
                hasChanged = true;
                // Empty plots get the space prefab and the SpaceBuild route. Raffle and live-gift
                // have their own prefabs. Nuclear reactor, oil rig and power plant use
                // CreateOutCityBuilding, and all other types use the common prefab.
                if (buildingInfo.is_empty)
                {
                    _BuildGo = SetEmptyLand();
                }
                else
                {
                    if (Type == (int)BuildingType.RaffleAction)
                        _BuildGo = CreateActivityBuild();
                    else if (Type == (int)BuildingType.LiveGiftReward)
                        _BuildGo = CreateLiveGiftBuild();
                    else if (Type == (int)BuildingType.NuclearReactor || Type == (int)BuildingType.OilRig || Type == (int)BuildingType.PowerPlant)
                        _BuildGo = CreateOutCityBuilding();
                    else
                        _BuildGo = CreateCommonBuilding();
                }
                // _BuildGoBox is reset when _BuildGo is destroyed, so after a rebuild it is taken
                // from the new model.
                if (_BuildGoBox == null)
                {
                    _BuildGoBox = _BuildGo.GetComponent<BoxCollider>();
                }
                if (_BuildGoBox != null)
                {
                    // Collider size and center are comma-separated x,y,z strings. Each is applied
                    // only when it has at least three parts.
                    string[] sizs = citySpaceline.GetRowField(ExlField_CitySpaceNew.BoxColliderSize).ToString().Split(',');
                    string[] centers = citySpaceline.GetRowField(ExlField_CitySpaceNew.BoxColliderCenter).ToString().Split(',');
                    if (sizs.Length >= 3)
                        _BuildGoBox.size = new Vector3(float.Parse(sizs[0]), float.Parse(sizs[1]), float.Parse(sizs[2]));
                    if (centers.Length >= 3)
                        _BuildGoBox.center = new Vector3(float.Parse(centers[0]), float.Parse(centers[1]), float.Parse(centers[2]));
                }
                // Records what the model was built from, for the rebuild test on the next Init.
                _is_empty = buildingInfo.is_empty;
                _Type = buildingInfo.type;
            }
            // Building-table level music for the current type; null when the type has no row.
            _LevelMusicName = GetAudioClipName(Type);

            // Resources and level effects are reapplied only when something changed or the model
            // was rebuilt.
            if (hasChanged)
            {
                SetAnimationClip(_BuildGo, Type,_level,_state,_unlock);
            }
            // OnDestroy removes this subscription.
            if(!_IsAddS2CWoundEvt && info.type== (int)BuildingType.Dock)
            {
                Singleton<Game>.Instance.S2CWoundEvt += OnDockServiceProcess;
                _IsAddS2CWoundEvt = true;
            }

            if(info.type== (int)BuildingType.ArtiDock)
            {
                Singleton<Game>.Instance.ActiveDailyScoreEve += OnDockArtiState;

                Singleton<Game>.Instance.ActiveDailyBoxEve += OnDockArtiState;
            }
            // Logs plots that ended up without a normal label, such as the power-area inner types.
            if (cityTextObjMesh == null)
            {
                GameDebug.Log("null: " + buildingInfo.id + " " + buildingInfo.level);
            }

            // The upgrade arrow is cleared first. It is set again only once the main base
            // (building id 1) reaches the GameConfig 121 Arg3 level, and then only if no building
            // queue targets this plot and the upgrade state allows it.
            LevelUpProcess(false);
            if (Game.CityMgr.MainCityInfo != null && Game.CityMgr.GetBuildingInfoById(1).level >= int.Parse(ExlField_GameConfig.GetArg3(121)))
            {
                LevelUpProcess(CheckQueueTime() && CityBuildingUIMgr.UpgradeState(info));
            }
            // Most of the refreshes below return at once for building types they do not handle, so
            // calling all of them lets each plot update just its own badge.
            CVBaseState();
            DockServiceProcess(true);
            DockArtiState();
            ReseachProcess(JugdeReseach());
            GetPlane();
            CanUpgradeEffect();
            GetBBShip();
            GetCCShip();
            GetDDShip();
            initResValueTime();
            ShowCanFreeLotteryEffect();
            ShowArmTowerEffect();
        }
    }
    /// <summary>
    /// 设置单资源的显示和隐藏（未降级到单资源之前使用）
    /// </summary>
    public void SetResDetailVis(string resName,bool vis)
    {
        // Does nothing until SetAnimationClip has created the resource manager, or when no item
        // has that name. Active is written only when it differs from vis.
        if (ResMgr == null)
            return;
        ResourceItem resItem = ResMgr.GetResItemByResName(resName);
        if (resItem == null)
            return;

        if (vis != resItem.Active)
        {
            resItem.Active = vis;
        }
    }
    /// <summary>
    /// 刷新建筑名字 和等级 外加是否联盟按钮的显示
    /// </summary>
    public void RefreshText(S2CBuildingInfo buildingInfo)
    {
        // Uses the same out-city empty rule as Init, but touches neither state icons nor the
        // model. It reads citySpaceline, so it has to follow an Init that found a CitySpaceNew
        // row.
        if ((int)citySpaceline.GetRowField(ExlField_CitySpaceNew.SpaceType) == (int)SpaceType.OutCity
                        && buildingInfo.is_empty)
        {
            if (cityTextObjMesh != null)
                cityTextObjMesh.Init(buildingInfo, buildingInfo.type, buildingInfo.level,
                    buildingInfo.unlock, true);
        }
        else
        {
            if (cityTextObjMesh != null)
                cityTextObjMesh.Init(buildingInfo, buildingInfo.type, buildingInfo.level,
                    buildingInfo.unlock, false);
        }
    }
    /// <summary>
    /// Finds the AnimationRes on this object the first time, adds one if there is none, and caches
    /// the result.
    /// </summary>
    private AnimationRes AnimationResCtrl
    {
        get
        {
            if (_AnimationRes == null)
            {
                _AnimationRes = gameObject.GetComponent<AnimationRes>();
            }

            if (_AnimationRes == null)
            {
                _AnimationRes = gameObject.AddComponent<AnimationRes>();
            }
            return _AnimationRes;
        }
    }
    /// <summary>
    /// Each factory loads its prefab, places an instance under this object with NGUITools.AddChild,
    /// and sets the click route for the new model.
    /// </summary>
    GameObject CreateLiveGiftBuild()
    {
        var resAsset = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Model/CityGiftBuildPrefab", false, true);
        GameObject buildGo = NGUITools.AddChild(gameObject, resAsset);
        _curBuildClickType = BuildClickType.CommonBuild;
        return buildGo;                
    }
    GameObject CreateActivityBuild()
    {
        var resAsset = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Model/CityActivityPrefab", false, true);
        GameObject buildGo = NGUITools.AddChild(gameObject, resAsset);
        _curBuildClickType = BuildClickType.CommonBuild;
        return buildGo;
    }
    /// <summary>
    /// The only factory that routes clicks to the empty-plot flow.
    /// </summary>
    GameObject SetEmptyLand()
    {
        var resAsset = (GameObject)GameAssetCache.LoadPrefab("Prefabs/CityPrefab/CityOutCityPrefab", false, true);
        GameObject buildGo = NGUITools.AddChild(gameObject, resAsset);
        _curBuildClickType = BuildClickType.SpaceBuild;
        return buildGo;
    }

    GameObject CreateCommonBuilding()
    {
        var resAsset = (GameObject)GameAssetCache.LoadPrefab("Prefabs/CityPrefab/CityBuildingPrefab", false, true);
        GameObject buildGo = NGUITools.AddChild(gameObject, resAsset);
        _curBuildClickType = BuildClickType.CommonBuild;
        return buildGo;
    }
    GameObject CreateArmTowerBuilding()
    {
        var resAsset = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Model/CityArmTowerBuilding", false, true);
        GameObject buildGo = NGUITools.AddChild(gameObject, resAsset);
        _curBuildClickType = BuildClickType.CommonBuild;

        return buildGo;
    }
    GameObject CreateStroeBuilding()
    {
        var resAsset = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Model/CityStroeBuildPrefab", false, true);
        GameObject buildGo = NGUITools.AddChild(gameObject, resAsset);
        _curBuildClickType = BuildClickType.CommonBuild;

        return buildGo;
    }
    /// <summary>
    /// Loads the same prefab as SetEmptyLand but keeps the CommonBuild route, so resource buildings
    /// open their own panel instead of the building list.
    /// </summary>
    GameObject CreateOutCityBuilding()
    {
        var resAsset = (GameObject)GameAssetCache.LoadPrefab("Prefabs/CityPrefab/CityOutCityPrefab", false, true);
        GameObject buildGo = NGUITools.AddChild(gameObject, resAsset);
        _curBuildClickType = BuildClickType.CommonBuild;
        return buildGo;
    }

    /// <summary>
    /// Attaches the level-specific resources to the model and plays the level-up effect. A level
    /// below 1 is raised by one before the lookup, so level 0 loads the level-1 row. The manager is
    /// created once per model; after that, its resources are swapped only when the table row's ID
    /// differs from the loaded ResId.
    /// </summary>
    private void SetAnimationClip(GameObject go, int buildingType,int level,int state,int unlock)
    {
        if (level < 1)
        {
            level++;
        }
        if (_resMgr == null)
            _resMgr = ResourceAddMgr.AddRes(go, (EReFunctionType)buildingType, level, 0);

        if (_resMgr != null)
        {
            ExlRow row = ResourceAddMgr.GetResRow(go, (EReFunctionType)buildingType, level, 0);
            if (row == null)
                return;
            int resId = int.Parse(row.GetRowField(ExlField_Resources.ID).ToString());
            if (resId != _resMgr.ResId)
                _resMgr.SetRes(row, 0, 1, EResourceState.E_Normal);
        }

        //播放升级完成特效
        if (_IsLevelUped && Type != (int)BuildingType.CVBase && level > 1)
        {
            PlayUpdateEffect();
        }
        else if (_IsLevelUped && Type != (int)BuildingType.CVBase)
        {
            PlayUnlockLandSceneEffect();
        }
    }

    /// <summary>
    /// On first use this creates the upgrade particle under the label with a fixed offset and
    /// rotation, and adjusts its first child per building type. It then restarts every particle
    /// system. Three seconds later UnUpdateEffDisplay destroys it, so the next upgrade creates it
    /// again.
    /// </summary>
    private void PlayUpdateEffect()
    {
        ParticleSystem[] particles = null;
        if (UpdateEffect == null)
        {
            var resAsset = (GameObject)GameAssetCache.LoadPrefab("X_particle/prefabs/tx_jianzhu_shengji", true, true);
            UpdateEffect = NGUITools.AddChild(cityTextobj, resAsset);
            particles = UpdateEffect.GetComponentsInChildren<ParticleSystem>();

            UpdateEffect.gameObject.transform.localPosition = new Vector3(0, -150, -100);
            UpdateEffect.gameObject.transform.localEulerAngles = new Vector3(42, 0, 180);

            // The first child stays hidden and its particles stopped while ParticleScaler gets the
            // Building-table scale; they are played again after. Its position comes from the same
            // table.
            Transform zhaoMing = UpdateEffect.transform.GetChild(0);
            if (zhaoMing != null)
            {
                zhaoMing.gameObject.SetActive(false);

                float efScale = ExlField_Building.GetEffectScale(Type);
                Vector3 efPos = ExlField_Building.GetEffectPos(Type);

                zhaoMing.localPosition = efPos;
                var mps = zhaoMing.GetComponentsInChildren<ParticleSystem>();
                for (int i = 0; i < mps.Length; i++)
                {
                    mps[i].Stop();
                }
                var scaler = zhaoMing.GetComponent<ParticleScaler>();
                if (scaler == null)
                {
                    scaler = zhaoMing.gameObject.AddComponent<ParticleScaler>();
                }
                scaler.ParticleScale = efScale;
                for (int i = 0; i < mps.Length; i++)
                {
                    mps[i].Play();
                }
                zhaoMing.gameObject.SetActive(true);
            }
        }
        else
        {
            particles = UpdateEffect.GetComponentsInChildren<ParticleSystem>();
        }


        if (UpdateEffect != null)
        {
            // The label parent is reactivated if it is hidden, because particles under an inactive
            // parent do not play.
            if (!UpdateEffect.transform.parent.gameObject.activeSelf)
            {
                UpdateEffect.transform.parent.gameObject.SetActive(true);
            }
            if (particles != null)
            {
                for (int i = 0; i < particles.Length; i++)
                {
                    particles[i].Stop();
                    particles[i].Play();
                }
            }
        }

        // Invoke finds the method by name, so renaming UnUpdateEffDisplay breaks this call without
        // a compile error.
        Invoke("UnUpdateEffDisplay", 3.0f);
    }

    private void UnUpdateEffDisplay()
    {
        if (UpdateEffect != null)
            Destroy(UpdateEffect.gameObject);
    }

    /// <summary>
    /// True when no building-queue entry targets this plot. Each entry's first argument is parsed
    /// as the plot id. Example: an entry with values[0] of "12" makes plot 12 return false.
    /// </summary>
    private bool CheckQueueTime()
    {
        List<PBQueueTimeInfo> buildingInfoList = Game.QueTimeMgr.GetBuildingTimeInfo(QueueTimeType.QUEUE_BUILDING);
        foreach (PBQueueTimeInfo info in buildingInfoList)
        {
            if (int.Parse(info.args.values[0]) == ID)
                return false;
        }
        return true;
    }

    /// <summary>
    /// Creates the timer list under the plot once. Its scale and position come from the label's
    /// BuildingTextScale and BuildingTextPos, so it sits where the label sits, with the same tilt.
    /// It starts hidden, and ShowBuildingTimeList or ShowNestQueue shows it.
    /// </summary>
    public void SetBuildingTime()
    {
        if (citybuildingTimePre == null)
        {
            citybuildingTimePre = (GameObject)GameAssetCache.LoadPrefab("Prefabs/QueueTimePrefab/ComBuildingTimeList", false, true);
        }
        if (cityBuildingTimeObj == null)
        {
            cityBuildingTimeObj = NGUITools.AddChild(gameObject, citybuildingTimePre);
        }

        float x = 0, y = -17;
        string[] buildingTimePos = citySpaceline.GetRowField(ExlField_CitySpaceNew.BuildingTimePos).ToString().Split(','); ;
        if (buildingTimePos.Length == 2)
        {
            x = float.Parse(buildingTimePos[0]);
            y = float.Parse(buildingTimePos[1]);
        }

        if (cityBuildingTimeObj != null)
        {
            string[] buildingTextPos = citySpaceline.GetRowField(ExlField_CitySpaceNew.BuildingTextPos).ToString().Split(','); ;

            string[] buildingTextScale = citySpaceline.GetRowField(ExlField_CitySpaceNew.BuildingTextScale).ToString().Split(','); ;
            var scaleX = float.Parse(buildingTextScale[0]);

            var scaleY = float.Parse(buildingTextScale[1]);

            var scaleZ = float.Parse(buildingTextScale[2]);

            if (buildingTextScale.Length == 3)
            {
                cityBuildingTimeObj.transform.localScale = new Vector3(scaleX, scaleY, scaleZ);
            }

            if (buildingTextPos.Length == 3)
            {
                float textPositionX = float.Parse(buildingTextPos[0]);

                float textPositionY = float.Parse(buildingTextPos[1]);

                float textPositionZ = float.Parse(buildingTextPos[2]);

                cityBuildingTimeObj.gameObject.transform.localEulerAngles = new Vector3(30, -40, -60);

                cityBuildingTimeObj.transform.localPosition = new Vector3(textPositionX, textPositionY, textPositionZ);

            }

            if (cityBuildingTimeObj.gameObject.activeSelf)
            {
                cityBuildingTimeObj.gameObject.SetActive(false);
            }

            // The component is fetched only once. ShowBuildingTimeList and the finish handlers do
            // nothing while it is null.
            if (cityBuildingTimeList == null)
            {
                cityBuildingTimeList = cityBuildingTimeObj.GetComponent<ComBuildingTimeList>();
            }
        }

    }

    void CVNumChange(int infoId)
    {
        CVBaseState();
    }

    /// <summary>
    /// For the CV base: a claimable reward shows the badge with the reward texture; otherwise a new
    /// skin shows it with the skin texture; otherwise it is hidden. The reward check comes first.
    /// </summary>
    void CVBaseState()
    {
        if (info != null && info.type != (int)BuildingType.CVBase)
            return;
        if (Game.CVMgr.CanReveice())
        {
            if (cityTextObjMesh != null)
            {
                cityTextObjMesh.InitBuildingState(true, info.type, info.id);
                cityTextObjMesh.SetRewardBoxTexture("Textures/BuildingState/DL-hangmu");
            }
        }
        else if (Game.CVMgr.haveNewSkin())
        {
            if (cityTextObjMesh != null)
            {
                cityTextObjMesh.InitBuildingState(true, info.type, info.id);
                cityTextObjMesh.SetRewardBoxTexture("Textures/BuildingState/DL-huanzhuang");
            }
        }
        else
        {
            if (cityTextObjMesh != null)
            {
                cityTextObjMesh.InitBuildingState(false, info.type, info.id);
            }
        }
    }

    void OnDockServiceProcess()
    {
        DockServiceProcess(true);
    }

    /// <summary>
    /// Dock repair badge. The badge and DefenceMgr.IsRepair are set when more ships are wounded
    /// than the guide limit, or when guide event 33 has happened and any ship is wounded, provided
    /// active is true and no healing queue runs. Example: limit 10 with 12 wounded and no healing
    /// queue sets both. Once healing starts, both are cleared.
    /// </summary>
    public void DockServiceProcess(bool active)
    {
        
        if (info != null && info.type != (int)BuildingType.Dock)
            return;
        // A locked dock changes neither the badge nor IsRepair.
        if (info.unlock == 0)
            return;
        

        int woundMaxNum = ExlField_Guide.GetWoundNum();

        if (Game.HospitalMgr.WoundNum > woundMaxNum || (Game.FreshmanGuideMgr.ifHappendByID(33) && Game.HospitalMgr.WoundNum > 0)) 
        {
            if (active && Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_HEALING) == null)
            {
                if (Game.DefenceMgr != null)
                {
                    Game.DefenceMgr.IsRepair = true;
                }
                if (cityTextObjMesh != null)
                {
                    cityTextObjMesh.InitBuildingState(true, info.type, info.id);
                }
            }
            else 
            {
                if (Game.DefenceMgr != null)
                {
                    Game.DefenceMgr.IsRepair = false;
                }
                if (cityTextObjMesh != null)
                {
                    cityTextObjMesh.InitBuildingState(false, info.type, info.id);
                }
            } 
        }
        else
        {
            if (Game.DefenceMgr != null)
            {
                Game.DefenceMgr.IsRepair = false;
            }
            if (cityTextObjMesh != null)
            {
                cityTextObjMesh.InitBuildingState(false, info.type, info.id);
            }
        }
    }

    /// <summary>
    /// Shows the dock badge while the defence is burning or under repair, and hides it otherwise.
    /// It first checks that the label exists, that the dock is unlocked city-wide and that this
    /// plot is the dock. Id 0 is passed instead of the plot id.
    /// </summary>
    public void DockBurningState()
    {
        if (cityTextObjMesh == null)
        {
            return;
        }
        if (!Game.CityMgr.IfUnlock(BuildingType.Dock))
        {
            return;
        }
        if (info != null && info.type != (int)BuildingType.Dock)
        {
            return;
        }
        if (Game.DefenceMgr.IsBurning)
        {
            cityTextObjMesh.InitBuildingState(true, (int)BuildingType.Dock, 0);
        }
        else if (Game.DefenceMgr.IsRepair)
        {
            cityTextObjMesh.InitBuildingState(true, (int)BuildingType.Dock, 0);
        }
        else
        {
            cityTextObjMesh.InitBuildingState(false, (int)BuildingType.Dock, 0);
        }
    }
    /// <summary>
    /// Collect badge for the oil rig. Nothing happens until the main base reaches the GameConfig
    /// 121 Arg2 level. After that the badge shows once the seconds since summary_time reach
    /// curLimiteTime_O. Example: limit 600, summary_time 1000 and server time 1700 give 700, so it
    /// shows.
    /// </summary>
    void OilResBuildState()
    {
        if (info == null || info.type != (int)BuildingType.OilRig ||
            cityTextObjMesh == null)
            return;
        int mainCityLevel = 0;
        if (Game.CityMgr.GetBuildingInfoById(1) != null)
            mainCityLevel = Game.CityMgr.GetBuildingInfoById(1).level;
        if(mainCityLevel< int.Parse(ExlField_GameConfig.GetArg2(121)))
        {
            return;
        }
        int timeSecond = (int)(Game.GetServerTimeMilliseconds() / 1000);
        if (timeSecond - info.summary_time >= curLimiteTime_O)
        {
            cityTextObjMesh.InitBuildingState(true, info.type, info.id);
        }
        else
        {
            cityTextObjMesh.InitBuildingState(false, info.type, info.id);
        }
    }
    /// <summary>
    /// Same rule as OilResBuildState for the nuclear reactor, using curLimiteTime_N.
    /// </summary>
    void UraniumResBuildState()
    {
        if (info == null || info.type != (int)BuildingType.NuclearReactor ||
           cityTextObjMesh == null)
            return;
        int mainCityLevel = 0;
        if (Game.CityMgr.GetBuildingInfoById(1) != null)
            mainCityLevel = Game.CityMgr.GetBuildingInfoById(1).level;
        if (mainCityLevel < int.Parse(ExlField_GameConfig.GetArg2(121)))
        {
            return;
        }
        int timeSecond = (int)(Game.GetServerTimeMilliseconds() / 1000);
        if (timeSecond - info.summary_time >= curLimiteTime_N)
        {
            cityTextObjMesh.InitBuildingState(true, info.type, info.id);
        }
        else
        {
            cityTextObjMesh.InitBuildingState(false, info.type, info.id);
        }
    }
    /// <summary>
    /// Same rule as OilResBuildState for the power plant, using curLimiteTime_P.
    /// </summary>
    void ElectricResBuildState()
    {
        if (info == null || info.type != (int)BuildingType.PowerPlant ||
          cityTextObjMesh == null)
            return;

        int mainCityLevel = 0;
        if (Game.CityMgr.GetBuildingInfoById(1) != null)
            mainCityLevel = Game.CityMgr.GetBuildingInfoById(1).level;
        if (mainCityLevel < int.Parse(ExlField_GameConfig.GetArg2(121)))
        {
            return;
        }
        int timeSecond = (int)(Game.GetServerTimeMilliseconds() / 1000);

        if (timeSecond - info.summary_time >= curLimiteTime_P)
        {
            if (cityTextObjMesh != null)
            {
                cityTextObjMesh.InitBuildingState(true, info.type, info.id);
            }
        }
        else
        {
            cityTextObjMesh.InitBuildingState(false, info.type, info.id);
        }
    }

    /// <summary>
    /// Seconds a resource building takes to fill, set by initResValueTime. Until then they stay at
    /// -1, and with -1 any elapsed time of zero or more passes the threshold tests.
    /// </summary>
    private float curLimiteTime_N = -1;
    private float curLimiteTime_O = -1;
    private float curLimiteTime_P = -1;
    /// <summary>
    /// Update polls the resource buttons at most every 0.1 seconds of real time. nextTime holds the
    /// earliest time of the next poll.
    /// </summary>
    private float delayTime = 0.1f;
    private float nextTime;

    void OnDockArtiState()
    {
        DockArtiState();
    }

    /// <summary>
    /// Arti-dock badge, shown when the daily activity reward can be claimed. Locked plots are left
    /// unchanged.
    /// </summary>
    public void DockArtiState()
    {
        if (info!=null && info.type != (int)BuildingType.ArtiDock)
            return;
        if (info.unlock == 0)
            return;

        if (cityTextObjMesh != null)
        {
            cityTextObjMesh.InitBuildingState(Game.ActiveDailyMgr.IfCanGetReward(), info.type, info.id);
        }
    }

    /// <summary>
    /// Unlock hint for a locked plot whose prerequisite building is unlocked and at the required
    /// level; both prerequisite fields must differ from -1. The battleship factory waits for guide
    /// event 1. When the hint no longer applies but is visible, it is hidden and the deferred
    /// unlock effect starts. Otherwise, level-1 unlocked docks and battleship and cruiser factories
    /// play the unlock effect until quests 1006, 1005 and 1008 respectively are finished.
    /// </summary>
    void CanUpgradeEffect()
    {
        if (needBuildingId != -1 && info.unlock == 0 &&
            Game.CityMgr.IfUnlock((BuildingType)needBuildingId) && Game.CityMgr.BuildLevel((BuildingType)needBuildingId) >= needBuildingLv
            && needBuildingLv != -1)
        {
            if (Type == (int)BuildingType.BattleshipFactory && !Game.FreshmanGuideMgr.ifHappendByID(1))
            {
                if (_UpgradeEffectResMgr != null)
                    _UpgradeEffectResMgr.gameObject.SetActive(false);
                return;
            }

            int effectId = ExlField_Building.GetBuildingUnlockEffectId(Type);
            // The effect is created on the label the first time, and its resources are swapped in
            // place after that.
            if (_UpgradeEffectResMgr == null)
                _UpgradeEffectResMgr = ResourceAddMgr.AddRes(cityTextobj, effectId, 0, 1);
            else
            {
                _UpgradeEffectResMgr.SetRes(effectId, 0, 1, EResourceState.E_Normal);
                _UpgradeEffectResMgr.gameObject.SetActive(true);
            }

            // Placed at the CitySpaceNew can-unlock offset without the type-1 lowering.
            UnlockSpr(_UpgradeEffectResMgr.gameObject);
        }
        else if (_UpgradeEffectResMgr != null && _UpgradeEffectResMgr.gameObject.activeSelf)
        {
            _UpgradeEffectResMgr.gameObject.SetActive(false);
            PlayUnlockEffect(false);
        }
        else if (Type == (int)BuildingType.Dock && info.level == 1 && info.unlock == 1)
        {
            if (!Game.QuestMgr.IfFinishQuestById(1006))
            {
                PlayUnlockEffect(false);
            }
        }
        else if (Type == (int)BuildingType.BattleshipFactory && info.level == 1 && info.unlock == 1)
        {
            if (!Game.QuestMgr.IfFinishQuestById(1005))
            {
                PlayUnlockEffect(false);
            }
        }
        else if (Type == (int)BuildingType.CruiserShipFactory && info.level == 1 && info.unlock == 1)
        {
            if (!Game.QuestMgr.IfFinishQuestById(1008))
            {
                PlayUnlockEffect(false);
            }
        }
    }

    /// <summary>
    /// Public entry point that re-runs CanUpgradeEffect, so outside code can refresh the battleship
    /// factory hint.
    /// </summary>
    public void UpgradeEffectForBattleshipFactory()
    {
        CanUpgradeEffect();
    }

    /// <summary>
    /// Options that PlayUnlockEffect records for PlayUnlockEffect2, which runs a few frames later
    /// from Update.
    /// </summary>
    bool IsLottery = false;
    bool isArmTower = false;
    bool isPowerArea = false;

    bool StartPlayUnlockEffect = false;

    /// <summary>
    /// Defers the unlock effect: it sets a countdown of 4 together with the options. Update lowers
    /// Frame once per call and, when it reaches zero, runs PlayUnlockEffect2 and the unlock-land
    /// effect, so the effect plays on the fourth following Update.
    /// </summary>
    private void PlayUnlockEffect(bool IsLottery = false, bool isArmTower = false, bool isPowerArea = false)
    {
        Frame = 4;
        this.IsLottery = IsLottery;
        this.isArmTower = isArmTower;
        this.isPowerArea = isPowerArea;
        StartPlayUnlockEffect = true;
        IsPlayUnlockEffect = true;
    }
    /// <summary>
    /// Clears the start flag first, so Update does not fire it again. It creates the unlock
    /// particle under the label if needed, moves it for the lottery, arm tower or power area case,
    /// and then places it with the lowered can-unlock offset. UnDisplay runs after 1.5 seconds, and
    /// the building description is shown.
    /// </summary>
    private void PlayUnlockEffect2()
    {
        StartPlayUnlockEffect = false;
        if (UnlockEffect == null)
        {
            var resAsset = (GameObject)GameAssetCache.LoadPrefab("X_particle/prefabs/ui_jiesuojianzhu", false, true);
            UnlockEffect = NGUITools.AddChild(cityTextobj, resAsset);
        }

        if (UnlockEffect != null && !UnlockEffect.transform.parent.gameObject.activeSelf)
        {
            UnlockEffect.transform.parent.gameObject.SetActive(true);
        }
        if (IsLottery)
        {
            UnlockEffect.transform.localPosition = new Vector3(10, 0, 0);
        }
        if (isArmTower)
        {
            UnlockEffect.transform.localPosition = new Vector3(2, -15, 0);
        }
        if (isPowerArea)
        {
            UnlockEffect.transform.localPosition = new Vector3(2, -15, 0);
        }
        // Type 1 lowers the offset by 35 units; see UnlockSpr.
        UnlockSpr(UnlockEffect, 1);
        Invoke("UnDisplay", 1.5f);
        ShowBuildDes();
    }

    /// <summary>
    /// Ends the unlock effect. It destroys the unlock and upgrade particles, clears
    /// IsPlayUnlockEffect and applies the reward-box state that ShowCanFreeLotteryEffect saved
    /// while the effect was playing.
    /// </summary>
    private void UnDisplay()
    {
        if (UnlockEffect != null)
            Destroy(UnlockEffect);
        UnUpdateEffDisplay();
        IsPlayUnlockEffect = false;

        if (cityTextObjMesh != null)
        {
            cityTextObjMesh.SetRewardBox(tempShowRewardBox);
        }
    }
    /// <summary>
    /// When the Building row's IfShow is 1, calls AjustQuest.GotoBuild with the CitySpaceNew id for
    /// this type. It then opens a DesUI under the centre city UI with the translated building name
    /// and unlock text.
    /// </summary>
    void ShowBuildDes()
    {
        ExlRow line = ExlDataMgr.Building.GetRowById(Type);

        int CityPosType = ExlField_CitySpaceNew.GetIDBybuildID(Type);

        if (line != null)
        {
            string buildingstr = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_Building.BuildingName).ToString());
            string unLockStr = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_Building.UnLockDes).ToString());
            int IfCanshowInfo = (int)line.GetRowField(ExlField_Building.IfShow);
            if (IfCanshowInfo == 1)
            {

                if (AjustQuest.Instance != null)
                    AjustQuest.Instance.GotoBuild(CityPosType);
                
                GameObject desuiasst = (GameObject)GameAssetCache.LoadPrefab("Prefabs/CityPrefab/DesUI", false, true);
                GameObject desui = NGUITools.AddChild(WorldUIMain.Instance.CenterCityUI, desuiasst);
                desui.GetComponent<DesUI>().InitDes(buildingstr, unLockStr);
            }
        }
    }

    /// <summary>
    /// Reward box of the lottery tower. With no role-data key 107, or in audit service, the lottery
    /// effect stops. When 107 is 0 it also stops. When 107 is 1 and key 110 is at least 1 the box
    /// shows, and otherwise it is hidden. While the unlock effect plays, a box that should show is
    /// held back and only recorded for UnDisplay.
    /// </summary>
    void ShowCanFreeLotteryEffect()
    {
        if (info.type == (int)BuildingType.LotteryTower && Singleton<Game>.Instance != null)
        {
            if (!Singleton<Game>.Instance.RoleData.ContainsKey(107) || Singleton<Game>.Instance.IfInAuditService())
            {
                AnimationResCtrl.StopEffectLottery();
                return;
            }

            if (Singleton<Game>.Instance.RoleData[107] == 0)
            {
                AnimationResCtrl.StopEffectLottery();
            }
            else if (Singleton<Game>.Instance.RoleData[107] == 1 && Singleton<Game>.Instance.RoleData[110] >= 1)
            {
                if (cityTextobj != null)
                {
                    if (cityTextObjMesh == null)
                    {
                        cityTextObjMesh = cityTextobj.GetComponent<CityBuildingText>();
                    }
                    if (cityTextObjMesh != null && !IsPlayUnlockEffect)
                    {
                        cityTextObjMesh.SetRewardBox(true);
                    }

                    tempShowRewardBox = true;
                } 
            }else
            {
                if (cityTextobj != null)
                {
                    if (cityTextObjMesh == null)
                    {
                        cityTextObjMesh = cityTextobj.GetComponent<CityBuildingText>();
                    }
                    if (cityTextObjMesh != null)
                    {
                        cityTextObjMesh.SetRewardBox(false);
                    }
                    tempShowRewardBox = false;
                }           
            }
        }
    }

    /// <summary>
    /// The arm tower beacon plays when role-data key 124 is non-zero, the tower has energy and the
    /// player is in an alliance; otherwise it is hidden.
    /// </summary>
    void ShowArmTowerEffect()
    {
        if (info == null)
        {
            return;
        }

        if (info.type == (int)BuildingType.ArmTower)
        {
            if (Singleton<Game>.Instance.RoleData.ContainsKey(124) && Singleton<Game>.Instance.RoleData[124] != 0 && Game.ArmTowerMgr.GetEnergy() > 0 && Game.AlliancesMgr.AllianceState)
            {
                PlayArmTowerEffect(true);
            }
            else
            {
                PlayArmTowerEffect(false);
            }
        }
    }

    /// <summary>
    /// Creates the beacon under the label once, with a fixed offset, a scale of 50 and a tilt, then
    /// switches it on or off. The label parent is reactivated first, so that an active beacon can
    /// be seen.
    /// </summary>
    private void PlayArmTowerEffect(bool ISPlay)
    {
        if (ArmTowerEffect == null)
        {
            var resAsset = (GameObject)GameAssetCache.LoadPrefab("X_particle/prefabs/tx_dengta", true, true);
            ArmTowerEffect = NGUITools.AddChild(cityTextobj, resAsset);

            ArmTowerEffect.gameObject.transform.localPosition = new Vector3(8.1f, -39.2f, -51.6f);
            ArmTowerEffect.gameObject.transform.localScale = new Vector3(50f, 50f, 50f);
            ArmTowerEffect.gameObject.transform.localEulerAngles = new Vector3(-50, 0, 0);
        }

        if (ArmTowerEffect != null)
        {
            if (!ArmTowerEffect.transform.parent.gameObject.activeSelf)
            {
                ArmTowerEffect.transform.parent.gameObject.SetActive(true);
            }

            ArmTowerEffect.gameObject.SetActive(ISPlay);
        }
    }

    /// <summary>
    /// Item, plane and delete events all lead to GetPlane, which returns for plots other than the
    /// aircraft factory.
    /// </summary>
    void AirItemAdd(net_pb.PBItem Equip)
    {
        GetPlane();
    }

    void AirOnACChanged(PBPlaneInfo info)
    {
        GetPlane();
    }

    void AirItemDelete(int EquipId)
    {
        GetPlane();
    }

    void ItemS2CUpdate(int itemId)
    {
        GetPlane();
    }

    /// <summary>
    /// Aircraft-factory badge. When planeInfo.opt is 0, the badge shows only while no forging queue
    /// exists; any other opt value shows it.
    /// </summary>
    void GetPlane()
    {
        if (info == null)
            return;
        if (info.type != (int)BuildingType.AircraftFactory)
            return;

        if (Singleton<Game>.Instance.ClientRoleInfo.planeInfo.opt == 0)
        {
            if (Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_FORGING, -1) == null)
            {
                if (cityTextObjMesh != null)
                {
                    cityTextObjMesh.InitBuildingState(true, info.type, info.id);
                }
            }
            else
            {
                if (cityTextObjMesh != null)
                {
                    cityTextObjMesh.InitBuildingState(false, info.type, info.id);
                }
            }
        }
        else
        {
            if (cityTextObjMesh != null)
            {
                cityTextObjMesh.InitBuildingState(true, info.type, info.id);
            }
        }   
    }


    //刷新角色数据 这是创建的 需要在数据刷新后在显示
    void UpdateRoleDataAndInitGift()
    {
        // Runs Init again for the live-gift building, so a record that IfShow hid earlier can be
        // shown once main-city data arrives. It then runs the role-data transition checks.
        if (info == null)
        {
            return;
        }
        if (info.type == (int)BuildingType.LiveGiftReward)
        {
            Init(info);
        }
        UpdateRoleData();
    }

    /// <summary>
    /// Watches feature buildings move from locked to unlocked in role data: lottery tower on key
    /// 107, arm tower on 124, mine on 126 and power area on 216. While a key is 0, the Locked flag
    /// is set, and once the CV base reaches the feature's GameConfig level the can-unlock marker
    /// appears. When the key turns non-zero with the flag set, the marker is removed and the unlock
    /// effect plays once. The flags start false, so a feature that is already unlocked at the first
    /// call plays nothing.
    /// </summary>
    void UpdateRoleData()
    {
        if (info == null)
        {
            return;
        }

        if (info.type == (int)BuildingType.LotteryTower)
        {
            // Returning here skips the rest of the method, which is harmless because this plot is
            // the lottery tower and the later branches check other types.
            if (Singleton<Game>.Instance.IfInAuditService())
            {
                return;
            }

            if (!Singleton<Game>.Instance.RoleData.ContainsKey(107))
            {
                return;
            }
            if (Singleton<Game>.Instance.RoleData[107] == 0)
            {
                LotteryLocked = true;
                if (Game.CityMgr.BuildLevel(BuildingType.CVBase) >= int.Parse(ExlField_GameConfig.GetArg2(64)))
                {
                    ShowCanUnlockEffectForLottery();
                }
            }
            else
            {
                if (LotteryLocked)
                {
                    LotteryLocked = false;
                    ShowUnlockEffectForLottery();
                }
            }

            ShowCanFreeLotteryEffect();
        }


        // Called for every type; it returns unless this plot is the arm tower.
        ShowArmTowerEffect();
        if (info.type == (int)BuildingType.ArmTower)
        {
            if (!Singleton<Game>.Instance.RoleData.ContainsKey(124))
            {
                return;
            }

            if (Singleton<Game>.Instance.RoleData[124] == 0)
            {
                ArmTowerLocked = true;
                if (Game.CityMgr.BuildLevel(BuildingType.CVBase) >= int.Parse(ExlField_GameConfig.GetArg3(134)))
                {
                    ShowCanUnlockEffectForArmTower();
                }
            }
            else
            {
                if (ArmTowerLocked)
                {
                    ArmTowerLocked = false;
                    ShowUnlockEffectForArmTower();
                }
            }
        }

        // The mine uses the arm tower's marker and effect methods, so its marker is kept in
        // CanUnlockEffectForArmTower.
        if (info.type == (int)BuildingType.Mine)
        {
            if (!Singleton<Game>.Instance.RoleData.ContainsKey(126))
            {
                return;
            }

            if (Singleton<Game>.Instance.RoleData[126] == 0)
            {
                stroeLocked = true;
                if (Game.CityMgr.BuildLevel(BuildingType.CVBase) >= int.Parse(ExlField_GameConfig.GetArg3(141)))
                {
                    ShowCanUnlockEffectForArmTower();
                }
            }
            else
            {
                if (stroeLocked)
                {
                    stroeLocked = false;
                    ShowUnlockEffectForArmTower();
                }
            }
        }

        // The power area also needs its feature open and the game out of audit service before the
        // key is examined.
        if (info.type == (int)BuildingType.PowerArea)
        {
            if (!Singleton<Game>.Instance.RoleData.ContainsKey(216))
            {
                return;
            }

            if(!Game.PowerAreaMgr.GetIfOpen())
                return;

            if (Singleton<Game>.Instance.IfInAuditService())
            {
                return;
            }

            if (Singleton<Game>.Instance.RoleData[216] == 0)
            {
                PowerAreaLocked = true;
                if (Game.CityMgr.BuildLevel(BuildingType.CVBase) >= int.Parse(ExlField_GameConfig.GetArg1(171)))
                {
                    ShowCanUnlockEffectForPwerArea();
                }
            }
            else
            {
                if (PowerAreaLocked)
                {
                    PowerAreaLocked = false;
                    ShowUnlockEffectForPowerArea();
                }
            }
        }
    }
    /// <summary>
    /// Record that a feature was seen locked, so the unlock effect plays only on the change from
    /// locked to unlocked.
    /// </summary>
    private bool LotteryLocked = false;
    private bool ArmTowerLocked = false;
    private bool stroeLocked = false;
    private bool PowerAreaLocked = false;

    /// <summary>
    /// The marker is created under the label only once; while it exists, later calls leave it as
    /// is.
    /// </summary>
    void ShowCanUnlockEffectForLottery()
    {
        var wsAsset = (GameObject)GameAssetCache.LoadPrefab("WSParticleEffect/t_jiesuo", false, true);
        if (CanUnlockEffectForLottery == null)
        {
            CanUnlockEffectForLottery = NGUITools.AddChild(cityTextobj, wsAsset);
            UnlockSpr(CanUnlockEffectForLottery);
        }
    }
    /// <summary>
    /// Removes the marker at once, unloads unused assets, and starts the unlock effect with the
    /// lottery offset.
    /// </summary>
    void ShowUnlockEffectForLottery()
    {
        //播放解锁特效
        if (CanUnlockEffectForLottery != null)
        {
            DestroyImmediate(CanUnlockEffectForLottery);
            Resources.UnloadUnusedAssets();
        }
        PlayUnlockEffect(true);
    }

    void ShowCanUnlockEffectForArmTower()
    {
        var wsAsset = (GameObject)GameAssetCache.LoadPrefab("WSParticleEffect/t_jiesuo", false, true);
        if (CanUnlockEffectForArmTower == null)
        {
            CanUnlockEffectForArmTower = NGUITools.AddChild(cityTextobj, wsAsset);
            UnlockSpr(CanUnlockEffectForArmTower);
        }

    }
    /// <summary>
    /// Places obj at this plot's CitySpaceNew can-unlock x,y. Type 0 with exactly two parts uses
    /// the values as they are; every other case lowers y by 35. Example: "20,40" gives (20,40,0)
    /// for type 0 and (20,5,0) for type 1. An empty value or "-1" leaves the object where it is.
    /// </summary>
    void UnlockSpr(GameObject obj,int type=0)
    {
        string strPos = ExlField_CitySpaceNew.GetCanUnlockPosByID(ID);
        if (string.IsNullOrEmpty(strPos) || strPos == "-1") return;
        string[] arrPos = strPos.Split(',');
        int px = int.Parse(arrPos[0]);
        int py = int.Parse(arrPos[1]);
        if (arrPos.Length == 2 && type==0)
        {
            obj.transform.localPosition = new Vector3(px, py, 0);
        }
        else
        {
            obj.transform.localPosition = new Vector3(px, py-35, 0);
        }
    }
    /// <summary>
    /// Removes the arm tower or mine marker at once and starts the unlock effect with the arm tower
    /// offset.
    /// </summary>
    void ShowUnlockEffectForArmTower()
    {
        //播放解锁特效
        if (CanUnlockEffectForArmTower != null)
        {
            DestroyImmediate(CanUnlockEffectForArmTower);
            Resources.UnloadUnusedAssets();
        }
        PlayUnlockEffect(false, true);

    }

    void ShowCanUnlockEffectForPwerArea()
    {
        var wsAsset = (GameObject)GameAssetCache.LoadPrefab("WSParticleEffect/t_jiesuo", false, true);
        if (CanUnlockEffectForPowerArea == null)
        {
            CanUnlockEffectForPowerArea = NGUITools.AddChild(cityTextobj, wsAsset);
            UnlockSpr(CanUnlockEffectForPowerArea);
        }

    }

    /// <summary>
    /// Removes the power-area marker at once and starts the unlock effect with the power-area
    /// offset.
    /// </summary>
    void ShowUnlockEffectForPowerArea()
    {
        //播放解锁特效
        if (CanUnlockEffectForPowerArea != null)
        {
            DestroyImmediate(CanUnlockEffectForPowerArea);
            Resources.UnloadUnusedAssets();
        }
        PlayUnlockEffect(false, false,true);

    }
    /// <summary>
    /// Can-unlock markers, created by the ShowCanUnlock methods and destroyed by the matching
    /// ShowUnlock methods.
    /// </summary>
    private GameObject CanUnlockEffectForLottery = null;
    private GameObject CanUnlockEffectForArmTower = null;
    private GameObject CanUnlockEffectForPowerArea = null;

    /// <summary>
    /// The ship-factory event refreshes all three factory kinds. Each method returns unless this
    /// plot is its type.
    /// </summary>
    void shipUpdate()
    {
        GetCCShip();
        GetBBShip();
        GetDDShip();
    }
    /// <summary>
    /// Cruiser factory. It creates its crane animation once and stops it. For unlocked plots it
    /// shows the badge when no cruiser queue runs and the label's CanGetFlag is not 1. Finally it
    /// replays every queue entry, so a build that is running restarts the animation and the timer.
    /// </summary>
    void GetCCShip()
    {
        if (info!=null && info.type != (int)BuildingType.CruiserShipFactory)
            return;
        if(buildingPlayAni == null)
        {
            var resAsset = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Animation/3DMarchAnimation/mx_diaoche3", false, true);
            GameObject buildGo = NGUITools.AddChild(gameObject, resAsset);
            buildingPlayAni = buildGo.GetComponent<BuildingPlayAnimation>();
        }

        BuildingPlayAnimation(false);

        if (!GetIfUnlock())
            return;

        if (Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_CCSHIP, -1) == null && cityTextObjMesh != null && cityTextObjMesh.CanGetFlag != 1)
        {
            cityTextObjMesh.InitBuildingState(true, info.type, info.id);
        }else
        {
            cityTextObjMesh.InitBuildingState(false, info.type, info.id);
        }
        SetMakingEffectActive();
    }
    /// <summary>
    /// Same flow as GetCCShip for the battleship factory, with its own crane prefab set at the
    /// local origin.
    /// </summary>
    void GetBBShip()
    {

        if (info != null && info.type != (int)BuildingType.BattleshipFactory)
            return;

        if(buildingPlayAni == null)
        {
            var resAsset = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Animation/3DMarchAnimation/mx_diaoche1", false, true);
            GameObject buildGo = NGUITools.AddChild(gameObject, resAsset);
            buildingPlayAni = buildGo.GetComponent<BuildingPlayAnimation>();
            buildingPlayAni.transform.localPosition = Vector3.zero;
        }

        BuildingPlayAnimation(false);

        if (!GetIfUnlock())
            return;

        if (Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_BBSHIP, -1) == null && cityTextObjMesh != null && cityTextObjMesh.CanGetFlag != 1)
        {
            cityTextObjMesh.InitBuildingState(true, info.type, info.id);
        }else
        {
            cityTextObjMesh.InitBuildingState(false, info.type, info.id);
        }
        SetMakingEffectActive();
    }
    /// <summary>
    /// Same flow as GetCCShip for DestoryShipFactory and the QUEUE_DDSHIP queue.
    /// </summary>
    void GetDDShip()
    {
        if (info != null && info.type != (int)BuildingType.DestoryShipFactory)
            return;
        if(buildingPlayAni == null)
        {
            var resAsset = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Animation/3DMarchAnimation/mx_diaoche2", false, true);
            GameObject buildGo = NGUITools.AddChild(gameObject, resAsset);
            buildingPlayAni = buildGo.GetComponent<BuildingPlayAnimation>();
        }

        BuildingPlayAnimation(false);

        if (!GetIfUnlock())
            return;

        if (Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_DDSHIP, -1) == null && cityTextObjMesh != null && cityTextObjMesh.CanGetFlag != 1)
        {
            cityTextObjMesh.InitBuildingState(true, info.type, info.id);
        }
        else
        {
            cityTextObjMesh.InitBuildingState(false, info.type, info.id);
        }
        SetMakingEffectActive();
    }

    /// <summary>
    /// Sends every current queue entry through OnQueueTimeUpdate. As a side effect, tempTimeInfo
    /// ends up holding the last entry.
    /// </summary>
    public void SetMakingEffectActive()
    {
        foreach (var item in Game.QueTimeMgr.QueueTimeList)
            OnQueueTimeUpdate(item);
    }

    /// <summary>
    /// Plays or stops the crane clip "Take 001" together with the label's making marker. Each part
    /// is skipped while its object is missing.
    /// </summary>
    void BuildingPlayAnimation(bool value)
    {
        if (value)
        {
            if (buildingPlayAni != null)
                buildingPlayAni.PlayAnimation("Take 001");
            if (cityTextObjMesh != null)
                cityTextObjMesh.SetObjMakingActive(true);
        }
        else
        {
            if (buildingPlayAni != null)
                buildingPlayAni.StopAnimation();
            if (cityTextObjMesh != null)
                cityTextObjMesh.SetObjMakingActive(false);
        }
    }

    void Update()
    {

        // Throttled poll. Resource buildings with a positive summary_time refresh their collect
        // button only while the label's state background is hidden.
        if (Time.realtimeSinceStartup > nextTime)
        {
            nextTime = Time.realtimeSinceStartup + delayTime;
            switch (info.type)
            {
                case (int)BuildingType.NuclearReactor:
                    if (cityTextObjMesh != null && !cityTextObjMesh.BtnStateBg.gameObject.activeSelf && info.summary_time > 0)
                        GetNstateButton();
                    break;
                case (int)BuildingType.OilRig:
                    if (cityTextObjMesh != null && !cityTextObjMesh.BtnStateBg.gameObject.activeSelf && info.summary_time > 0)
                        GetOstateButton();
                    break;
                case (int)BuildingType.PowerPlant:
                    if (cityTextObjMesh != null && !cityTextObjMesh.BtnStateBg.gameObject.activeSelf && info.summary_time > 0)
                        GetPstateButton();
                    break;
                default:
                    break;
            }
        }

        // Countdown started by PlayUnlockEffect. PlayUnlockEffect2 clears StartPlayUnlockEffect,
        // so the effect fires once per request.
        if (StartPlayUnlockEffect)
        {
            Frame--;
            if (Frame <= 0)
            {
                PlayUnlockEffect2();
                PlayUnlockLandSceneEffect();
            }
        }
        // With research entries present, the next entry is shown every 3 seconds of real time. The
        // countdown dropping below zero triggers it, and ShowNestQueue resets the countdown.
        if (AllResearchCount > 0)
        {
            if (ResearchCountDowm < 0)
            {
                ResearchCountDowm = 3.0f;
                ShowNestQueue();
            }
            ResearchCountDowm -= RealTime.deltaTime;
        }
    }

    /// <summary>
    /// Works out how long each resource building takes to fill. GameConfig row 99 gives the base
    /// limit (Arg1) and the caps (Arg4 nuclear, Arg3 oil, Arg2 power). If the per-second output
    /// times the base limit exceeds the cap, the base limit is used; otherwise the time is the cap
    /// divided by the per-second output.
    /// </summary>
    void initResValueTime()
    {
        if (info.type == 0)
            return;
        if(info.type == (int)BuildingType.RaffleAction
            || info.type == (int)BuildingType.LaborUnion
            || info.type == (int)BuildingType.LiveGiftReward
            || info.type == (int)BuildingType.shipyard
            || info.type == (int)BuildingType.Storehouse
            || info.type == (int)BuildingType.LotteryTower
            || info.type == (int)BuildingType.PowerArea
            || info.type == (int)BuildingType.ArmTower
            || info.type == (int)BuildingType.Mine)
        {
            // Special and non-producing types keep their earlier limits.
            return;
        }

        ExlRow gameConfigIdRow = ExlDataMgr.GameConfig.GetRowById(99);
        if (gameConfigIdRow != null)
        {
            limiteTime = float.Parse(gameConfigIdRow.GetRowField(ExlField_GameConfig.Arg1).ToString());
            N_limite = float.Parse(gameConfigIdRow.GetRowField(ExlField_GameConfig.Arg4).ToString());
            O_limite = float.Parse(gameConfigIdRow.GetRowField(ExlField_GameConfig.Arg3).ToString());
            P_limite = float.Parse(gameConfigIdRow.GetRowField(ExlField_GameConfig.Arg2).ToString());
        }

        // The Building row, the upgrade table and the level row are looked up on first use and
        // kept in fields.
        if (buildingLine == null)
        {
            buildingLine = ExlDataMgr.Building.GetRowById(info.type);
        }

        string upgradeDataName = string.Empty;
        if (buildingLine != null)
        {
            upgradeDataName = (string)(buildingLine.GetRowField(ExlField_Building.Upgrade));
        }

        if (upgradeData == null)
        {
            // A Building row whose Upgrade name is empty or "0" has no upgrade table, so nothing
            // is computed and the earlier limits stay.
            if (string.IsNullOrEmpty(upgradeDataName) || upgradeDataName == "0")
            {
                return;
            }
            upgradeData = ExlDataMgr.GetDataByName(upgradeDataName);
        }
        if (upgradeLine == null)
        {
            upgradeLine = ExlDataMgr.GetRowByBuildingLevel(upgradeData, info.level);
        }

        if (upgradeLine == null)
        {
            return;
        }


        // For types not listed in the switch, these defaults give an output of 0. Then 0 times the
        // base limit never exceeds a positive cap, and the float division gives positive infinity.
        int bufferIndex = 0;
        int bufferBoostId = 1;

        switch ((BuildingType)info.type)
        {
            case BuildingType.PowerPlant:
                bufferIndex = (int)upgradeLine.GetRowField(16);
                bufferBoostId = Game.RoleBoostsBufferMgr.CommonBufferBoosts((int)GBTBoostType.PowerPlantSpeed);
                break;
            case BuildingType.OilRig:
                bufferIndex = (int)upgradeLine.GetRowField(16);
                bufferBoostId = Game.RoleBoostsBufferMgr.CommonBufferBoosts((int)GBTBoostType.OilRigSpeed);
                break;
            case BuildingType.NuclearReactor:
                bufferIndex = (int)upgradeLine.GetRowField(16);
                bufferBoostId = Game.RoleBoostsBufferMgr.CommonBufferBoosts((int)GBTBoostType.NuclearReactorSpeed);
                break;
        }

        // Column 16 of the level row is the hourly output. It is raised by the boost, given in
        // ten-thousandths, cut to a whole number and divided by 3600. Example: 3600 with boost
        // 5000 gives 5400, which is 1.5 per second. With a base of 300 and a cap of 900, 450 does
        // not exceed 900, so the limit becomes 900 / 1.5 = 600 seconds.
        float oilSpeed = (long)(bufferIndex * ((double)bufferBoostId / 10000 + 1)) / (float)3600;
        float nuclearSpeed = (long)(bufferIndex * ((double)bufferBoostId / 10000 + 1)) / (float)3600;
        float electricySpeed = (long)(bufferIndex * ((double)bufferBoostId / 10000 + 1)) / (float)3600;

        if (electricySpeed * limiteTime > P_limite)
        {
            curLimiteTime_P = limiteTime;
        }
        else
        {
            curLimiteTime_P = P_limite / electricySpeed;
        }


        if (oilSpeed * limiteTime > O_limite)
        {
            curLimiteTime_O = limiteTime;
        }
        else
        {
            curLimiteTime_O = O_limite / oilSpeed;
        }


        if (nuclearSpeed * limiteTime > N_limite)
        {
            curLimiteTime_N = limiteTime;
        }
        else
        {
            curLimiteTime_N = N_limite / nuclearSpeed;
        }
    }

    public void updateResStateButton(S2CBuildingInfo info)
    {
        // Accepts the update only when none is stored yet or the plot id matches. Updates for other
        // buildings still trigger the recalculation below.
        if (this.info == null)
        {
            this.info = info;
        }
        else if (info.id == this.info.id)
        {
            this.info = info;
        }
        // Runs for every incoming record, so limits are recomputed even when the update was for
        // another plot.
        initResValueTime();
        // The collect badge is refreshed unless the label reports IsClickGet. The summary_time
        // check in each case uses the incoming record, not the stored one.
        if (cityTextObjMesh != null && !cityTextObjMesh.IsClickGet)
        {
            switch (this.info.type)
            {
                case (int)BuildingType.NuclearReactor:
                    if (cityTextObjMesh != null && !cityTextObjMesh.BtnStateBg.gameObject.activeSelf && info.summary_time > 0)
                        UraniumResBuildState();
                    break;
                case (int)BuildingType.OilRig:
                    if (cityTextObjMesh != null && !cityTextObjMesh.BtnStateBg.gameObject.activeSelf && info.summary_time > 0)
                        OilResBuildState();
                    break;
                case (int)BuildingType.PowerPlant:
                    if (cityTextObjMesh != null && !cityTextObjMesh.BtnStateBg.gameObject.activeSelf && info.summary_time > 0)
                        ElectricResBuildState();
                    break;
                default:
                    break;
            }
        }
    }

    public void reSetInfoTime()
    {
        // Starts the collection period again from the current server second.
        info.summary_time = (int)(Game.GetServerTimeMilliseconds() / 1000);
    }

    /// <summary>
    /// Same threshold test as UraniumResBuildState, but it drives the label's collect button. When
    /// the button becomes ready, it also resets GetResourceNumEffect.LastLandId to 0.
    /// </summary>
    void GetNstateButton()
    {
        if (info == null || info.type != (int)BuildingType.NuclearReactor ||
          cityTextObjMesh == null)
            return;
        int mainCityLevel = 0;
        if (Game.CityMgr.GetBuildingInfoById(1) != null)
            mainCityLevel = Game.CityMgr.GetBuildingInfoById(1).level;
        if (mainCityLevel < int.Parse(ExlField_GameConfig.GetArg2(121)))
        {
            return;
        }
        int timeSecond = (int)(Game.GetServerTimeMilliseconds() / 1000);
        if (timeSecond - info.summary_time >= curLimiteTime_N && info.summary_time > 0)
        {
            if (GetResourceNumEffect.Instance != null)
                GetResourceNumEffect.Instance.LastLandId = 0;
            cityTextObjMesh.InitResState(true);
        }
        else
        {
            cityTextObjMesh.InitResState(false);
        }
    }

    /// <summary>
    /// Oil-rig version of GetNstateButton, using curLimiteTime_O.
    /// </summary>
    void GetOstateButton()
    {
        if (info == null || info.type != (int)BuildingType.OilRig ||
         cityTextObjMesh == null)
            return;
        int mainCityLevel = 0;
        if (Game.CityMgr.GetBuildingInfoById(1) != null)
            mainCityLevel = Game.CityMgr.GetBuildingInfoById(1).level;
        if (mainCityLevel < int.Parse(ExlField_GameConfig.GetArg2(121)))
        {
            return;
        }
        int timeSecond = (int)(Game.GetServerTimeMilliseconds() / 1000);
        if (timeSecond - info.summary_time >= curLimiteTime_O && info.summary_time > 0)
        {
            if (GetResourceNumEffect.Instance != null)
                GetResourceNumEffect.Instance.LastLandId = 0;
            cityTextObjMesh.InitResState(true);
        }
        else
        {
            cityTextObjMesh.InitResState(false);
        }
    }

    /// <summary>
    /// Power-plant version of GetNstateButton, using curLimiteTime_P.
    /// </summary>
    void GetPstateButton()
    {
        if (info == null || info.type != (int)BuildingType.PowerPlant ||
         cityTextObjMesh == null)
            return;
        int mainCityLevel = 0;
        if (Game.CityMgr.GetBuildingInfoById(1) != null)
            mainCityLevel = Game.CityMgr.GetBuildingInfoById(1).level;
        if (mainCityLevel < int.Parse(ExlField_GameConfig.GetArg2(121)))
        {
            return;
        }
        int timeSecond = (int)(Game.GetServerTimeMilliseconds() / 1000);
        if (timeSecond - info.summary_time >= curLimiteTime_P && info.summary_time > 0)
        {
            if (GetResourceNumEffect.Instance != null)
                GetResourceNumEffect.Instance.LastLandId = 0;
            if (cityTextObjMesh != null)
            {
                cityTextObjMesh.InitResState(true);
            }
        }
        else
        {
            cityTextObjMesh.InitResState(false);
        }
    }

    /// <summary>
    /// Sets the upgrade arrow. Below the main-base threshold (GameConfig 121 Arg3), the arrow shows
    /// only on the plot that AjustQuest currently targets, and the method re-checks queue and
    /// upgrade state itself. At or above the threshold, or when MainCityInfo is null, the arrow
    /// follows levelUp. In both branches a locked or empty plot has its arrow cleared.
    /// </summary>
    public void LevelUpProcess(bool levelUp)
    {
        if (Game.CityMgr.MainCityInfo != null && Game.CityMgr.GetBuildingInfoById(1).level < int.Parse(ExlField_GameConfig.GetArg3(121)))
        {
            if (_unlock == 0 || _is_empty)
            {
                if (cityTextObjMesh != null)
                {
                    cityTextObjMesh.InitUpgrede(false);
                }
                return;
            }

            if (AjustQuest.Instance != null)
            {
                if (AjustQuest.Instance.TargetMgr == null ||
                    AjustQuest.Instance.TargetMgr.ID == -1 || AjustQuest.Instance.TargetMgr.ID != ID)
                {
                    //主基地目标暂未建立
                    if (cityTextObjMesh != null)
                    {
                        cityTextObjMesh.InitUpgrede(false);
                    }
                    return;
                }
            }

            if (!levelUp)
            {
                if (cityTextObjMesh != null)
                {
                    cityTextObjMesh.InitUpgrede(false);
                }
            }
            else
            {
                if (cityTextObjMesh != null)
                {
                    cityTextObjMesh.InitUpgrede(CheckQueueTime() && CityBuildingUIMgr.UpgradeState(info));
                }
            }
        }
        else
        {
            if (_unlock == 0 || _is_empty)
            {
                if (cityTextObjMesh != null)
                {
                    cityTextObjMesh.InitUpgrede(false);
                }
                return;
            }
            if (cityTextObjMesh != null)
            {
                cityTextObjMesh.InitUpgrede(levelUp);
            }

        }
    }

    /// <summary>
    /// True only when no science queue is running and the academy manager reports something that
    /// can be researched.
    /// </summary>
    bool JugdeReseach()
    {
        if (Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_SCIENCE, -1) != null)
        {
            return false;
        }
        return Game.AcademyMgr.GetIfCanResearch();
    }

    /// <summary>
    /// Lab badge. For a locked lab, and when there is nothing to research, type 0 is passed instead
    /// of the lab's type.
    /// </summary>
    public void ReseachProcess(bool researchProcess)
    {
        if (info.type != (int)BuildingType.ImprovedLab)
            return;

        if (info.unlock == 0)
        {
            if (cityTextObjMesh != null)
            {
                cityTextObjMesh.InitBuildingState(false, 0, info.id);
            }
            return;
        }

        if (researchProcess && Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_SCIENCE, -1) == null)
        {
            if (cityTextObjMesh != null)
            {
                cityTextObjMesh.InitBuildingState(true, info.type, info.id);
            }
        }
        else
        {
            if (cityTextObjMesh != null)
            {
                cityTextObjMesh.InitBuildingState(false, 0, info.id);
            }
        }
    }

    /// <summary>
    /// Sends one queue entry to this plot's timer list. Building entries match on the plot id in
    /// values[0], and science entries go to the lab's rotation. Forging, cruiser, battleship,
    /// destroyer and healing entries match on building type. The three ship kinds also start or
    /// stop the crane animation. Nothing happens until SetBuildingTime has found the list
    /// component.
    /// </summary>
    public void ShowBuildingTimeList(PBQueueTimeInfo info)
    {
        if (cityBuildingTimeList != null)
        {
            if (info.type == (int)QueueTimeType.QUEUE_BUILDING)
            {
                if (int.Parse(info.args.values[0]) == ID)
                {
                    // Example: begin 100 and end 100 give 0, so a visible list is hidden. A hidden
                    // list in the same case fails the activeSelf test and takes the else branch
                    // instead.
                    if (info.endTime - info.beginTime <= 0 && cityBuildingTimeList.gameObject.activeSelf)
                    {
                        cityBuildingTimeList.gameObject.SetActive(false);
                    }
                    else
                    {
                        cityBuildingTimeList.gameObject.SetActive(true);
                        cityBuildingTimeList.InitTimeInfo(info);
                    }
                }
            }
            else if (info.type == (int)QueueTimeType.QUEUE_SCIENCE && Type == (int)BuildingType.ImprovedLab)
            {
                InitResearChQueuetime();
            }

            // This chain is separate from the one above, so building and science entries are also
            // tested here, but none of these type cases matches them.
            if (info.type == (int)QueueTimeType.QUEUE_FORGING)
            {
                if (Type == (int)BuildingType.AircraftFactory)
                {
                    if (info.endTime - info.beginTime <= 0 && cityBuildingTimeList.gameObject.activeSelf)
                    {
                        cityBuildingTimeList.gameObject.SetActive(false);
                    }
                    else
                    {
                        cityBuildingTimeList.gameObject.SetActive(true);
                        cityBuildingTimeList.InitTimeInfo(info);
                    }
                }
            }
            else if (info.type == (int)QueueTimeType.QUEUE_CCSHIP)
            {
                if (Type == (int)BuildingType.CruiserShipFactory)
                {
                    if (info.endTime - info.beginTime <= 0 && cityBuildingTimeList.gameObject.activeSelf)
                    {
                        BuildingPlayAnimation(false);
                        cityBuildingTimeList.gameObject.SetActive(false);
                    }
                    else
                    {
                        cityBuildingTimeList.gameObject.SetActive(true);
                        cityBuildingTimeList.InitTimeInfo(info);
                        BuildingPlayAnimation(true);
                    }
                }
            }
			else if (info.type == (int)QueueTimeType.QUEUE_BBSHIP)
            {
                if (Type == (int)BuildingType.BattleshipFactory)
                {
                    if (info.endTime - info.beginTime <= 0 && cityBuildingTimeList.gameObject.activeSelf)
                    {
                        BuildingPlayAnimation(false);
                        cityBuildingTimeList.gameObject.SetActive(false);
                    }
                    else
                    {
                        cityBuildingTimeList.gameObject.SetActive(true);
                        cityBuildingTimeList.InitTimeInfo(info);
                        BuildingPlayAnimation(true);
                    }
                }
            }
            else if (info.type == (int)QueueTimeType.QUEUE_DDSHIP)
            {
                if (Type == (int)BuildingType.DestoryShipFactory)
                {
                    if (info.endTime - info.beginTime <= 0 && cityBuildingTimeList.gameObject.activeSelf)
                    {
                        BuildingPlayAnimation(false);
                        cityBuildingTimeList.gameObject.SetActive(false);
                    }
                    else
                    {
                        cityBuildingTimeList.gameObject.SetActive(true);
                        cityBuildingTimeList.InitTimeInfo(info);
                        BuildingPlayAnimation(true);
                    }
                }
            }
            else if (info.type == (int)QueueTimeType.QUEUE_HEALING)
            {
                if (Type == (int)BuildingType.Dock)
                {
                    if (info.endTime - info.beginTime <= 0 && cityBuildingTimeList.gameObject.activeSelf)
                    {
                        cityBuildingTimeList.gameObject.SetActive(false);
                    }
                    else
                    {
                        if (!cityBuildingTimeList.gameObject.activeSelf)
                            cityBuildingTimeList.gameObject.SetActive(true);
                        cityBuildingTimeList.InitTimeInfo(info);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Reloads the science entries and starts the rotation again at index 0. With no entries, the
    /// timer list is hidden.
    /// </summary>
    void InitResearChQueuetime()
    {
        ResearchQueueList = Game.QueTimeMgr.GetBuildingTimeInfo(QueueTimeType.QUEUE_SCIENCE);
        AllResearchCount = ResearchQueueList.Count;
        ResearchIndex = 0;

        if (AllResearchCount > 0)
        {
            ShowNestQueue();
        }
        else
        {
            cityBuildingTimeList.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Shows the entry at ResearchIndex, going back to 0 past the end, then moves the index on.
    /// Example: with three entries, successive calls show 0, 1, 2, 0, one every 3 seconds through
    /// Update.
    /// </summary>
    void ShowNestQueue()
    {
        if (Type != (int)BuildingType.ImprovedLab)
            return;
        ResearchCountDowm = 3.0f;
        if (ResearchQueueList != null && AllResearchCount > 0)
        {
            if (ResearchIndex >= AllResearchCount)
                ResearchIndex = 0;
            if (!cityBuildingTimeList.gameObject.activeSelf)
                cityBuildingTimeList.gameObject.SetActive(true);

            cityBuildingTimeList.InitTimeInfo(ResearchQueueList[ResearchIndex]);
            ResearchIndex++;
        }
    }

    bool IfShow()
    {
        // True once the CV base reaches the GameConfig 121 Arg1 level. Init and OnBuildingClicked
        // use it to hide and block the live-gift building.
        int Level = Game.CityMgr.BuildLevel(BuildingType.CVBase);
        if (Level < int.Parse(ExlField_GameConfig.GetArg1(121)))
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Makes Init skip the power-button effect for the first detected change after creation.
    /// </summary>
    private bool isFirstPowerEffect = true;
    /// <summary>
    /// Reward-box state worked out while the unlock effect was playing; UnDisplay applies it.
    /// </summary>
    private bool tempShowRewardBox = false;
    /// <summary>
    /// Research rotation state: the number of entries, the next index to show and the entries
    /// loaded by InitResearChQueuetime.
    /// </summary>
    private int AllResearchCount = 0;
    private int ResearchIndex = 0;
    List<PBQueueTimeInfo> ResearchQueueList = new List<PBQueueTimeInfo>();

    private float ResearchCountDowm = 3.0f;
    /// <summary>
    /// Set by the model factory methods and read by OnClickBuilding.
    /// </summary>
    private BuildClickType _curBuildClickType = BuildClickType.CommonBuild;

    private GameObject UpdateEffect = null;

    private GameObject UnlockEffect = null;

    /// <summary>
    /// Entry point for building clicks. The click is ignored for the shipyard while
    /// UIGuideMgr.ISGuideforExit is true, for the live-gift building before IfShow passes, and
    /// while an earlier click is still being handled.
    /// </summary>
    void OnBuildingClicked()
    {

        if (info.type == (int)BuildingType.shipyard)
        {
            if (UIGuideMgr.Instance != null && UIGuideMgr.Instance.ISGuideforExit())
                return;
        }

        if (info.type == (int)BuildingType.LiveGiftReward)
        {
            if (!IfShow())
            {
                return;
            }
        }

        if (!_canOnClicking)
        {
            return;
        }

        OnClickEffect();
    }

    /// <summary>
    /// Opens BackPanel and closes the click gate, then runs the callback right away.
    /// </summary>
    void OnClickEffect()
    {
        BackPanel.Open();
        _canOnClicking = false;
        _InvokeBegin = true;
        OnClickEffectCallback();
    }

    void ClickEffectShow()
    {
        if (_clickEffectResMgr != null)
            _clickEffectResMgr.gameObject.SetActive(false);
    }

    /// <summary>
    /// For a locked plot, C2SUnlockLand is sent when the prerequisite building is unlocked at its
    /// level, or when no quest is needed (NeedQuest of 0 or less) or the quest is done. Otherwise a
    /// message names the missing building or quest. For unlocked plots, guide step 210 moves on to
    /// 211 and the per-type click handling runs.
    /// </summary>
    void OnClickEffectCallback()
    {
        _InvokeBegin = false;

        if (info.unlock == 0)
        {

            BackPanel.Close();
            if (Game.CityMgr.BuildLevel((BuildingType)needBuildingId) >= needBuildingLv && Game.CityMgr.IfUnlock((BuildingType)needBuildingId)
                || (NeedQuest <= 0 || Game.QuestMgr.IfFinishQuestById(NeedQuest)))
            {
                GameSendMsg.C2SUnlockLand(info.id);
                Game.C2CGuide();
            }
            else
            {
                if (Game.CityMgr.BuildLevel((BuildingType)needBuildingId) < needBuildingLv || !Game.CityMgr.IfUnlock((BuildingType)needBuildingId))
                {
                    Singleton<MessageTotalMgr>.Instance.PushMessage(-20012, false, Type, needBuildingId, needBuildingLv);
                }
                else
                {
                    Singleton<MessageTotalMgr>.Instance.PushMessage(-11021, false, NeedQuest);
                }
            }
            _canOnClicking = true;
        }
        else
        {
            if (UIGuideMgr.Instance != null && UIGuideMgr.Instance.ISGuideforExit() && UIGuideMgr.Instance.GuideId == 210)
            {
                UIGuideMgr.Instance.judgeType(211,0);
            }
            if (!_canOnClicking && !_InvokeBegin)
            {
                _InvokeBegin = true;
                CommonBuildingClicked();
            }
            else
            {
                BackPanel.Close();
            }
        }
    }

    /// <summary>
    /// Runs the click handling and then opens the click gate again.
    /// </summary>
    void CommonBuildingClicked()
    {
        CommonBuildingClickedProcess();
        _canOnClicking = true;
        _InvokeBegin = false;
    }

    /// <summary>
    /// Handles a building click by type. Special buildings either send unlock requests or open
    /// their own panels. Other types open the prefab named in the Building table and pass info to
    /// that panel's init method. isLastBuilding is set so the next empty-plot click creates its
    /// click effect again. Afterwards, the click sound plays for unlocked plots unless an unlock
    /// attempt was refused, and the weak guide opens for this type.
    /// </summary>
    public void CommonBuildingClickedProcess()
    {
        isLastBuilding = true;
        bool soundState = true;
        if (info.type == (int)BuildingType.RaffleAction)
        {
            gameObject.GetComponentInChildren<ActivityEnter>().EnterEvent();
            BackPanel.Close();
        }
        else
        if (info.type == (int)BuildingType.LaborUnion)
        {
            // When function switch 45 is open on this server, LaborUnion opens the PVE panel from
            // CV base level 3 and shows message -127048 below it. Otherwise it opens the alliance
            // join or alliance main UI.
            if (ExlField_FunctionSwitch.IsOpenFunctionbyId(45) && ExlField_FunctionSwitch.IsIsCurrentServerbyId(45))
            {
                int LevelBuild = int.Parse(ExlField_GameConfig.GetArg2(64));
                if (Game.CityMgr.BuildLevel(BuildingType.CVBase) >= 3)
                {
                    var pveUI = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/PVE/PveUI");
                    if (pveUI != null)
                    {
                        PveUI pveUi = (PveUI)pveUI;
                    }
                }
                else
                {
                    Singleton<MessageTotalMgr>.Instance.PushMessage(-127048, false, 3);
                    BackPanel.Close();
                }
            }
            else
            {
                if (!Game.AlliancesMgr.AllianceState)
                {
                    WorldUIMain.Instance.OpenMainFuncUIPanelBase("Prefabs/Alliance/AllianceJoinUI");
                    // The join tip is added only while the role's alliance-times value is 0.
                    if (!Game.AlliancesMgr.AllianceState && Singleton<Game>.Instance.RoleData[(int)RoleDataType.eAllianceTimes] == 0)
                    {

                        GameObject alliancetip = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Alliance/AllianceJoinTipUI", false, true);
                        GameObject panel = NGUITools.AddChild(WorldUIMain.Instance.CenterCityUI, alliancetip);
                        panel.GetComponent<AllianceJoinTipUI>().InitAllianceTipUI(true);
                    }
                }
                else
                {
                    WorldUIMain.Instance.OpenMainFuncUIPanelBase("Prefabs/Alliance/AllianceMainUI");
                }
            }
        }
        else if (info.type == (int)BuildingType.Guild)
        {
            BackPanel.Close();
            Singleton<PluginMgr>.Instance.showFAQs();
            Singleton<Game>.Instance.HelpShiftMsgCount = 0;//设置未读为0
        }
        else if (info.type == (int)BuildingType.LiveGiftReward)
        {
            gameObject.GetComponentInChildren<RewardUI>().GetReward();
            BackPanel.Close();
        }
        else if (info.type == (int)BuildingType.shipyard)
        {
            WorldUIMain.Instance.OpenUIWindowBase("Prefabs/FleetCard/FleetCardUI",0,0);
        }
        else if (info.type == (int)BuildingType.LotteryTower)
        {
            BackPanel.Close();
            if (Singleton<Game>.Instance.IfInAuditService())
            {
                return;
            }
            //监狱未解锁，先解锁
            if (Singleton<Game>.Instance.RoleData[107] == 0)
            {
                // Sends the unlock request once the CV base reaches the GameConfig 64 Arg2 level
                // and re-initialises the label name with state 1. Below that level it shows the
                // level message and mutes the click sound.
                int LevelBuild = int.Parse(ExlField_GameConfig.GetArg2(64));
                if (Game.CityMgr.BuildLevel(BuildingType.CVBase) >= LevelBuild)
                {
                    GameSendMsg.C2SUnlockLottery();
                    if (cityTextObjMesh != null)
                    {
                        cityTextObjMesh.InitName(cityTextObjMesh.NameText.text, 1);
                    }
                }
                else
                {
                    soundState = false;
                    Singleton<MessageTotalMgr>.Instance.PushMessage(-20012, false, Type, 1, LevelBuild);
                }
            }
            else
            {
                var JackpotUI = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Lottery/LotteryUI");
                if (JackpotUI != null)
                {
                    LotteryUI jUi = (LotteryUI)JackpotUI;
                    jUi.InitLottery();
                }
            }
        }
        else if (info.type == (int)BuildingType.ArmTower)
        {
            BackPanel.Close();
            if (!Singleton<Game>.Instance.RoleData.ContainsKey(124))
            {
                return;
            }
            //监狱未解锁，先解锁
            if (Singleton<Game>.Instance.RoleData[124] == 0)
            {
                // Same unlock flow as the lottery tower, with the GameConfig 134 Arg3 level; once
                // unlocked, the panel needs an alliance.
                int LevelBuild = int.Parse(ExlField_GameConfig.GetArg3(134));
                if (Game.CityMgr.BuildLevel(BuildingType.CVBase) >= LevelBuild)
                {
                    GameSendMsg.C2SUnlockArmTower();
                    if (cityTextObjMesh != null)
                    {
                        cityTextObjMesh.InitName(cityTextObjMesh.NameText.text, 1);
                    }
                }
                else
                {
                    soundState = false;
                    Singleton<MessageTotalMgr>.Instance.PushMessage(-20012, false, Type, 1, LevelBuild);
                }
            }
            else
            {
                if (Game.AlliancesMgr.AllianceState)
                {
                    var armTowerUI = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/ArmTower/ArmTowerUI");
                    if (armTowerUI != null)
                    {
                        ArmTowerUI armUi = (ArmTowerUI)armTowerUI;
                        armUi.InitArmTowerUI();
                    }
                }
                else
                {
                    AllianceMgr.OpenAllianceJoinTipsUI(false);
                }
            }
        }
        else if (info.type == (int)BuildingType.Mine)
        {
            BackPanel.Close();
            //监狱未解锁，先解锁
            if (Singleton<Game>.Instance.RoleData[126] == 0)
            {
                // Same unlock flow, with the GameConfig 141 Arg3 level; once unlocked, it opens
                // the store panel.
                int LevelBuild = int.Parse(ExlField_GameConfig.GetArg3(141));
                if (Game.CityMgr.BuildLevel(BuildingType.CVBase) >= LevelBuild)
                {
                    GameSendMsg.C2SUnlockStroeBuild();
                    if (cityTextObjMesh != null)
                    {
                        cityTextObjMesh.InitName(cityTextObjMesh.NameText.text, 1);
                    }
                }
                else
                {
                    soundState = false;
                    Singleton<MessageTotalMgr>.Instance.PushMessage(-20012, false, Type, 1, LevelBuild);
                }
            }
            else
            {
                var storeUI = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Store/StoreUI");
                StoreUI stoUi = (StoreUI)storeUI;
                stoUi.Init();
            }
        }
        else if (info.type == (int)BuildingType.PowerArea)
        {
            BackPanel.Close();

            if (Singleton<Game>.Instance.IfInAuditService())
            {
                return;
            }

            // The same role-data key that UpdateRoleData reads for the power area.
            int PowerAreaSetting = 216;

            if (!Singleton<Game>.Instance.RoleData.ContainsKey(PowerAreaSetting))
            {
                return;
            }

            if (!Game.PowerAreaMgr.GetIfOpen())
            {
                Singleton<MessageTotalMgr>.Instance.PushMessage(-13115, false);
                return;
            }

            if (Singleton<Game>.Instance.RoleData[PowerAreaSetting] == 0)
            {
                int LevelBuild = int.Parse(ExlField_GameConfig.GetArg1(171));
                if (Game.CityMgr.BuildLevel(BuildingType.CVBase) >= LevelBuild)
                {
                    GameSendMsg.C2SUnlockPowerArea();
                    if (cityTextObjMesh != null)
                    {
                        cityTextObjMesh.InitName(cityTextObjMesh.NameText.text, 1);
                    }
                }
                else
                {
                    soundState = false;
                    Singleton<MessageTotalMgr>.Instance.PushMessage(-20012, false, Type, 1, LevelBuild);
                }
            }
            else
            {
                // An unlocked power area switches the city to its inner view before opening the
                // panel.
                CityMainManager.Instance.ChangeInnerCity(true);
                WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/PowerArea/PowerAreaUI");
            }
        }
        else if (info.type == (int)BuildingType.PowerArea_Academy || info.type == (int)BuildingType.PowerArea_MilitaryIndustry
    || info.type == (int)BuildingType.PowerArea_SkillAcademy || info.type == (int)BuildingType.PowerArea_TechAcademy
    || info.type == (int)BuildingType.PowerArea_CommandCenter)
        {
            BackPanel.Close();

            // The power-area inner types hand the click on to their PowerAreaBuiildingItem.
            if (innerCityItem != null)
                innerCityItem.OnClick();
        }
        else if (info.type == 46)
        {
            // Building type 46 opens the power-area info panel directly.
            var clickUI = WorldUIMain.Instance.OpenWindowsBase("Prefabs/PowerArea/PowerAreaInfoUI");
            if (clickUI != null)
            {
                PowerAreaInfoUI infoUI = (PowerAreaInfoUI)clickUI;
                infoUI.InitPowerAreaInfoUI(false);
            }
        }
        else
        {
            // A level-1 building still under upgrade construction opens the requirement window,
            // passing state ENormal, instead of its own panel.
            if (info.level == 1 && info.state == (int)BuildingCreateOrUpgradeState.EUpgradeConstrucing)
            {
                BackPanel.Close();

                BuildingInfo bInfo = new BuildingInfo();
                bInfo.BuildingName = ExlField_Building.GetBuildingName(info.type);
                bInfo.BuildingType = info.type;
                var requirementUI = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/CityUI/BuildingRequirementUI ", 0, 0);
                if (requirementUI == null)
                    return;
                ((BuildRequirementUI)requirementUI).Init(info, BuildingCreateOrUpgradeState.ENormal, bInfo);
                return;
            }

            string prefabName = ExlField_Building.GetBuildingPrefabsStr(info.type);

            if (!string.IsNullOrEmpty(prefabName))
            {
                int setlevel = int.Parse(ExlField_GameConfig.GetArg1(79));
                int level = Game.CityMgr.BuildLevel(BuildingType.CVBase);
                // When the CV base level is at or below GameConfig 79 Arg1, the arti dock needs an
                // alliance first.
                if (info.type == (int)BuildingType.ArtiDock && level <= setlevel && !Game.AlliancesMgr.AllianceState)
                {
                    AllianceMgr.OpenAllianceJoinTipsUI(false);
                    BackPanel.Close();
                    return;
                }

                var clickUI = WorldUIMain.Instance.OpenCommonUIPanelBase(prefabName);
                if (clickUI == null)
                    return;
                // Types listed without an init call open their panel without passing info. The
                // others cast the panel to its concrete class and pass the record.
                switch ((BuildingType)info.type)
                {
                    case BuildingType.RaffleAction:
                        break;
                    case BuildingType.ArmTower:
                        break;
                    case BuildingType.Mine:
                        break;
                    case BuildingType.Loggingcamp:
                        break;
                    case BuildingType.Farm:
                        break;
                    case BuildingType.PowerArea:
                        break;
                    case BuildingType.NuclearReactor:
                    case BuildingType.OilRig:
                    case BuildingType.PowerPlant:
                    case BuildingType.Villa:
                    case BuildingType.Quarry:
                        ((ResourceBuildingMgr)clickUI).Init(info);
                        break;
                    case BuildingType.Radar:
                        ((WatchTowerMain)clickUI).Init(info);
                        break;
                    case BuildingType.shipyard:
                        ((DockyardUI)clickUI).Init(info);
                        break;
                    case BuildingType.WarshipLab:
                        ((WarshipAcademyUI)clickUI).Init(info);
                        break;
                    case BuildingType.ImprovedLab:
                        ((StrengthenAcademyUI)clickUI).Init(info);
                        break;
                    case BuildingType.Dock:
                        ((DockUI)clickUI).Init(info);
                        break;
                    case BuildingType.ArtiDock:
                        ((DockArtiUI)clickUI).Init(info);
                        break;
                    case BuildingType.Storehouse:
                        ((StoreHouseUI)clickUI).InitStoreHouse(info);
                        break;
                    case BuildingType.AircraftFactory:
                        ((AirPlaneUI)clickUI).Init(info);
                        break;
                    case BuildingType.Marketplace:
                        ((MarketplaceUI)clickUI).InitMarketplace(info);
                        break;
                    case BuildingType.PowerArea_MilitaryAcademy:
                        ((HallOfWarUI)clickUI).InitHallWarUI(info);
                        break;
                    case BuildingType.CVBase:
                        ((CVBaseUI)clickUI).InitStrongholdUI(info);
                        break;
                    case BuildingType.BattleshipFactory:
                        ((ShipFactoryUI)clickUI).Init(info);
                        break;
                    case BuildingType.CruiserShipFactory:
                        ((ShipFactoryUI)clickUI).Init(info);
                        break;
                    case BuildingType.DestoryShipFactory:
                        ((ShipFactoryUI)clickUI).Init(info);
                        break;
                    default:
                        break;
                }
            }
        }

        // LaborUnion and shipyard play their click sound 0.05 seconds later through DelayAudio.
        // Other types play the Building table's ClickMusic at once.
        if (_unlock == 1 && soundState == true)
        {
            if (info.type == (int)BuildingType.LaborUnion || info.type == (int)BuildingType.shipyard)
            {
                Invoke("DelayAudio", 0.05f);
            }else
            {
                string audioClipName = ExlDataMgr.Building.GetField(info.type, ExlField_Building.ClickMusic).ToString();
                AudioClip Soundclip = GameAssetCache.LoadAudioClip(audioClipName, ExlField_FunctionSound.GetSoundLanguage(audioClipName));
                if (Soundclip != null)
                {
                    BackSoundMgr.Instance.SoundRes.PlayOneShot(Soundclip);
                }
            }
        }
        // Tells the weak guide which building type was clicked before it opens.
        WorldUIMain.WeakGuideBuildingID = info.type;
        WorldUIMain.Instance.OpenWeakGuide();
    }

    void DelayAudio()
    {
        if (info == null)
            return;
        string audioClipName = ExlDataMgr.Building.GetField(info.type, ExlField_Building.ClickMusic).ToString();
        AudioClip Soundclip = GameAssetCache.LoadAudioClip(audioClipName, ExlField_FunctionSound.GetSoundLanguage(audioClipName));
        if (Soundclip != null)
        {
            BackSoundMgr.Instance.SoundRes.PlayOneShot(Soundclip);
        }
    }

    /// <summary>
    /// Entry point for empty-plot clicks. It is blocked while the guide forbids clicks or a click
    /// is already being handled. It plays the plot's click effect, creating it again if a building
    /// click came in between, and then continues in the same call.
    /// </summary>
    private void OnSpaceClicked()
    {
        if (UIGuideMgr.Instance != null && UIGuideMgr.Instance.ISGuideforExit() && !UIGuideMgr.Instance.IfCanOnclick())
        {
            return;
        }

        if (info != null && _canOnClicking)
        {
            _canOnClicking = false;
            BackPanel.Open();

            int Effectid = ExlField_CitySpaceNew.GetClickEffectId(ID);
            //*******删除中间块*******
            if (isLastBuilding)
            {
                if (_clickEffectResMgr != null)
                {
                    Destroy(_clickEffectResMgr.gameObject);
                    _clickEffectResMgr = null;
                }
                isLastBuilding = false;
            }
            if (_clickEffectResMgr == null)
            {
                _clickEffectResMgr = ResourceAddMgr.AddRes(gameObject, Effectid, 0, 1);
            }
            else
            {
                _clickEffectResMgr.SetRes(Effectid, 0, 1, EResourceState.E_Normal);
                _clickEffectResMgr.gameObject.SetActive(true);
            }
            OnSpaceClickedEffectCallback();
        }
    }

    /// <summary>
    /// For a locked plot, the unlock request (with a 5-second loading overlay) needs the building
    /// unlocked, at its level, and the quest done or not required. A missing building shows -120035
    /// and may move the guide on; otherwise the quest message shows. Unlocked plots open the
    /// building list. On every path the weak guide reopens with id 0.
    /// </summary>
    void OnSpaceClickedEffectCallback()
    {
        //第一次创建是为了方便建筑销毁
        if (_clickEffectResMgr != null)
            _clickEffectResMgr.gameObject.SetActive(false);

        if (info.unlock == 0)
        {
            BackPanel.Close();
            if (Game.CityMgr.BuildLevel((BuildingType)needBuildingId) >= needBuildingLv && Game.CityMgr.IfUnlock((BuildingType)needBuildingId)
                && (NeedQuest <= 0 || Game.QuestMgr.IfFinishQuestById(NeedQuest)))
            {
                GameSendMsg.C2SUnlockLand(info.id);
                LittleLoading.Open(5.0f);
                Game.C2CGuide();
            }
            //解锁建筑需求
            else if (needBuildingId >= 0 && (Game.CityMgr.BuildLevel((BuildingType)needBuildingId) < needBuildingLv ||
                !Game.CityMgr.IfUnlock((BuildingType)needBuildingId)))
            {
                Singleton<MessageTotalMgr>.Instance.PushMessage(-120035, false, needBuildingId, needBuildingLv);
                if (UIGuideMgr.gettype() && UIGuideMgr.Instance != null)
                {
                    Game.C2CGuide();
                }
            }
            else
            {
                Singleton<MessageTotalMgr>.Instance.PushMessage(-11021, false, NeedQuest);
            }
            _canOnClicking = true;

        }
        else
        {
            if (!_canOnClicking)
            {
                OnSpaceClickedProcess();
            }
        }
        WorldUIMain.WeakGuideBuildingID = 0;
        WorldUIMain.Instance.OpenWeakGuide();
    }

    void OnSpaceClickedProcessCallback()
    {
    }



    public void OnSpaceClickedProcess()
    {
        // Opens the click gate again and opens the building list for this space type and plot id.
        BackPanel.Close();
        _canOnClicking = true;
        isLastSpace = true;
        var spaceUI = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/CityUI/BuildingListUI", 0, 0);
        if (spaceUI == null)
            return;
        ((CityBuildingListUIMgr)spaceUI).Initial(spaceType, info.id);
    }

    /// <summary>
    /// 得到建筑等级所在的音效文字名
    /// </summary>
    /// <returns></returns>
    public string GetAudioClipName(int buildType)
    {
        // Returns the Building table's LevelMusic value for the type, or null when the type has no
        // row.
        ExlRow textureRow = ExlDataMgr.Building.GetRowById(buildType);
        if (textureRow == null)
        {
            return null;
        }
        return textureRow.GetRowField(ExlField_Building.LevelMusic).ToString();
    }

    /// <summary>
    /// 找音乐
    /// </summary>
    /// <returns></returns>
    public AudioClip GetAudioClip(string clipName)
    {
        // Returns null for a null or empty name, and otherwise loads the clip through the asset
        // cache.
        if (string.IsNullOrEmpty(clipName))
        {
            return null;
        }
        return GameAssetCache.LoadAudioClip(clipName);
    }



    //显示隐藏名字
    public void ShowOrHideName(bool visable)
    {
        // Does nothing for plots without a normal label, such as the power-area inner types.
        if (cityTextObjMesh != null)
        {
            cityTextObjMesh.ShowOrHideName(visable);
        }
    }
    /// <summary>
    /// 建筑物被点击
    /// </summary>
    public void OnClickBuilding()
    {
        // The route depends on the model last built: the empty-land model uses SpaceBuild and
        // every other model uses CommonBuild. The section task selection is cleared after either
        // route.
        GameDebug.Log(" OnClickBuilding  " + info.id + ",, infp type :" + info.type);
        if (_curBuildClickType == BuildClickType.CommonBuild)
        {
            OnBuildingClicked();
        } 
        else if (_curBuildClickType == BuildClickType.SpaceBuild)
        {
            OnSpaceClicked();
        }

        if (SectionTaskBtn.Instance != null)
        {
            SectionTaskBtn.Instance.CurrTaskID = 0;
        }
    }

    /// <summary>
    /// Creates the unlock-land particle under the label if needed, restarts it and plans its
    /// destruction after 3 seconds. A second call within that time restarts the same particle and
    /// plans another destroy call.
    /// </summary>
    private void PlayUnlockLandSceneEffect()
    {
        if (UnlockLandSceneEffect == null)
        {
            var effect = (GameObject)GameAssetCache.LoadPrefab("X_particle/prefabs/tx_jiesuo_jianzhu", true, true);
            GameObject effGo = NGUITools.AddChild(cityTextobj, effect);



            UnlockLandSceneEffect = effGo.GetComponentInChildren<ParticleSystem>();
            UnlockLandSceneEffect.gameObject.transform.localPosition = new Vector3(0, -150, -100);
            UnlockLandSceneEffect.gameObject.transform.localEulerAngles = new Vector3(42, 0, 180);
        }
        if (UnlockLandSceneEffect != null)
        {
            if (!UnlockLandSceneEffect.transform.parent.gameObject.activeSelf)
            {
                UnlockLandSceneEffect.transform.parent.gameObject.SetActive(true);
            }
            UnlockLandSceneEffect.Stop();
            UnlockLandSceneEffect.Play();
        }

        Invoke("UnPlayUnlockLandSceneEffect", 3f);
    }

    void UnPlayUnlockLandSceneEffect()
    {
        // Also sets the field to null, so the next PlayUnlockLandSceneEffect creates a new
        // particle.
        if (UnlockLandSceneEffect != null)
        {
            UnlockLandSceneEffect.Stop();
            Destroy(UnlockLandSceneEffect.gameObject);
        }

        UnlockLandSceneEffect = null;
    }
    bool isLastSpace = false;
    //删除中间的格子
    bool isLastBuilding = false;
    private ParticleSystem UnlockLandSceneEffect;

    bool isCC = false;
    bool isBB = false;
    bool isDD = false;

    float stoneAdd;
    float woodAdd;
    float silverAdd;

    bool isInitResValue = false;
    /// <summary>
    /// Defaults used when GameConfig row 99 is missing: a 300-second base limit and caps of 1.
    /// </summary>
    float limiteTime = 300;
    float N_limite = 1;
    float O_limite = 1;
    float P_limite = 1;

    /// <summary>
    /// Cached by initResValueTime: the Building row, the upgrade table named by that row, and the
    /// row for the plot's level at the time of the lookup.
    /// </summary>
    ExlRow buildingLine;
    ExlData upgradeData;
    ExlRow upgradeLine;

    /// <summary>
    /// Countdown for the deferred unlock effect. PlayUnlockEffect resets it to 4, and Update lowers
    /// it while StartPlayUnlockEffect is set.
    /// </summary>
    int Frame = 4;
}
