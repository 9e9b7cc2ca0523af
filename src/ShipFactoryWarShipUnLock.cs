using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using System.Net.Sockets;
using net_pb;

/// <summary>
/// The one live instance is published through Intance, which Awake assigns; a later Awake replaces
/// it.
/// </summary>
public class ShipFactoryWarShipUnLock : MonoBehaviour 
{
    /// <summary>
    /// Parent panel that owns the shared bottom queue widget and the queue-timer toggle; Init finds
    /// it among the parents when the inspector leaves it empty.
    /// </summary>
    [HideInInspector]
    public ShipFactoryUI ShipFactoryUIMain;

    /// <summary>
    /// Shown only while this exact ship is in production; SetMakingEffectActive also restarts the
    /// particle system on MakingEffectPari.
    /// </summary>
    public GameObject MakingEffect;
    public GameObject MakingEffectPari;
    public UILabel NeedOilLabel;
    public UILabel NeedElectricityLabel;
    public UILabel NeedUnrainumLabel;
    public UIButton UpgradeBtn;
    public UIButton CancelUpgradeBtn;
    public GameObject UpgradePanel;
    /// <summary>
    /// Scratch values in SetWeaponValue: the base stat as a fraction of its maximum, and the weapon
    /// bonus as a fraction of the same maximum.
    /// </summary>
    float sliderValueTemp1;
    float sliderValueTemp2;
    public UILabel AtkLabel;
    public UISlider AtkSlider;
    public UILabel AtkAddLabel;
    public UILabel DefLabel;
    public UISlider DefSlider;
    public UILabel DefAddLabel;
    public UILabel HealthLabel;
    public UISlider HealthSlider;
    public UILabel HealthAddLabel;
    public UILabel SpeedLabel;
    public UISlider SpeedSlider;
    public UILabel SpeedAddLabel;
    public UILabel LoadLabel;
    public UISlider LoadSlider;
    public UILabel LoadAddLabel;
    public GameObject UnlockBottomParent;
    public GameObject lockBottomParent;
    public UILabel BottomNeedTimeLabel;
    public UISlider MakeShipSlider;
    public GameObject SliderThumb;
    public UILabel NumInputLabel;
    public UILabel MakeNeedTimeLabel;
    public UILabel MakeNeedTimeBottomLab;
    public UIButton MakeBtn;
    public UILabel MakeBtnLabel;
    public UIButton MakeNowBtn;
    public UISprite MakeNowKuang;
    public UILabel MakeNowBtnLabel;
    public UILabel MakeNowNeedGoldLabel;

    public UITexture UpgradeCurHead;
    public UILabel UpgradeCurNameLab;
    public UITexture UpgradeNextHead;
    public UILabel UpgradeNextNameLab;
    public UILabel CanUpgradeNumLab;
    public GameObject QueueTimeParent;

    bool LevelsOK = true;
    bool ResOk = true;
    bool TimeOk = true;

    /// <summary>
    /// Ship row id; queue entries name the ship in production as a string, so it is compared
    /// through ToString.
    /// </summary>
    int curWarShipId = 0;
    int UnlockId = 0;
    int RealTimeNum = 0;
    /// <summary>
    /// Factory level captured in Init; UpdateLevelValue compares the live level with it to decide
    /// whether capacity must be recomputed. Stays -1 until Init runs.
    /// </summary>
    public int buildLevelNum = -1;
    /// <summary>
    /// Current ship row, and the next-rank row used for upgrade costs, stat previews and the
    /// upgrade heads. nextline is only assigned when a next id exists.
    /// </summary>
    ExlRow _line;
    ExlRow nextline;
    PBQueueTimeInfo ResearchQueueTimeinfo;
    int allUpdateShipNum = 0;
    /// <summary>
    /// sliderChangebol gates SliderChangeValue; it is set again by SliderFinish and
    /// ClickChangeLabel. inputbol is cleared while the slider drives the count and set when a drag
    /// ends.
    /// </summary>
    bool inputbol = true;
    bool sliderChangebol = true;
    /// <summary>
    /// Number of ships to build, kept between 1 and AllShipsNum by the add and delete buttons.
    /// </summary>
    long makeShipsNum = 0;
    /// <summary>
    /// Per-ship build costs read from _line. NeedTrainingSpeed is the per-ship build time in
    /// seconds after the training-speed boost.
    /// </summary>
    int NeedOil = 0;
    int NeedElectricity = 0;
    int NeedUranium = 0;
    float NeedTrainingSpeed = 0f;
    /// <summary>
    /// Total seconds for the chosen count, fed to Timeformat and SpendGold.
    /// </summary>
    long makeAllTime = 0;
    /// <summary>
    /// Build capacity per batch, computed by SetMakeNum from storage and capacity boosts; also the
    /// upper bound for one upgrade batch.
    /// </summary>
    long AllShipsNum = 0;
    /// <summary>
    /// Gold for missing build resources, and gold for missing upgrade resources; SpendGold adds one
    /// of them to the time cost.
    /// </summary>
    int needGoldNum = 0;
    int upgredeNeedGoldNum = 0;
    /// <summary>
    /// Per-ship upgrade costs, each the next-rank value minus the current one.
    /// </summary>
    long UpdateNeedOil = 0;
    long UpdateNeedElectricity = 0;
    long UpdateNeedUranium = 0;
    float UpdateNeedTrainingSpeed = 0f;
    //升级属性
    int curShipAtk = 0;
    int maxShipAtk = 0;
    float addShipAtk = 0;
    int curShipDef = 0;
    int maxShipDef = 0;
    float addShipDef = 0;
    int curShipHealth = 0;
    int maxShipHealth = 0;
    float addShipHealth = 0;
    int curShipSpeed = 0;
    int maxShipSpeed = 0;
    float addShipSpeed = 0;
    int curShipLoad = 0;
    int maxShipLoad = 0;
    float addShipLoad = 0;

    /// <summary>
    /// Whether the next rank is unlocked; CheckUpgrade needs it true before the upgrade button
    /// appears.
    /// </summary>
    bool isNextUnlock = false;
    //升级
    bool isUpdatePanel = false;//是不是升级界面
    /// <summary>
    /// 1, 2 or 3; maps to QUEUE_BBSHIP, QUEUE_CCSHIP or QUEUE_DDSHIP and to the battleship, cruiser
    /// or destroyer factory.
    /// </summary>
    int shiptype = 0;
    int shipRank = 0;//当前战船等阶
    List<long> resourceList;
    long inputtemp;
    /// <summary>
    /// True when stock covers the selected cost, set by ListPaiXu and SliderChangeValue.
    /// </summary>
    bool isResTrue = false;

    bool isGaiZhuang = false;
    /// <summary>
    /// currUpgradeNum is the chosen upgrade count; erveryTotalUpgradeNum is the batch limit
    /// (AllShipsNum); erveryCanMaxUpgradeNum is that limit capped by owned ships;
    /// canTotalUpgradeNum is ships owned in barracks plus those docked at home.
    /// </summary>
    long currUpgradeNum = 0;//当前可以升级
    long erveryTotalUpgradeNum = 0;
    long erveryCanMaxUpgradeNum = 0;
    long canTotalUpgradeNum = 0;
    void Awake()
    {
        _Intance = this;
    }
    /// <summary>
    /// Queue events stay subscribed for the object's whole life, so production progress is tracked
    /// even while the panel is disabled.
    /// </summary>
    void Start() 
    {
        Game.Instance.QueueTimeUpdate += QueueTimeUpdate;
        Game.Instance.QueueTimeFinish += OnQueueTimeFinish;
    }
    void OnDestroy()
    {
        Game.Instance.QueueTimeUpdate -= QueueTimeUpdate;
        Game.Instance.QueueTimeFinish -= OnQueueTimeFinish;
    }

    static ShipFactoryWarShipUnLock _Intance;
    public static ShipFactoryWarShipUnLock Intance
    {
        get { return _Intance; }
    }
    /// <summary>
    /// These handlers only run while the panel is enabled; OnDisable removes each one it adds here.
    /// </summary>
    void OnEnable()
    {
        MakeShipSlider.onDragFinished += SliderFinish;

        Game.Instance.OneFormation += CanUpgradeUpdate;
        Game.Instance.BarracksTroopUpdate += UpdateUpgrade;

        Game.Instance.OnResourceUpdate += OnResUpdate;
        Game.Instance.MainCityDataEvt += UpdateLevelValue;
        Game.Instance.ShowEffect += SetMakingEffect;
    }
    void OnDisable()
    {
        MakeShipSlider.onDragFinished -= SliderFinish;

        Game.Instance.OneFormation -= CanUpgradeUpdate;
        Game.Instance.BarracksTroopUpdate -= UpdateUpgrade;
        Game.Instance.OnResourceUpdate -= OnResUpdate;
        Game.Instance.MainCityDataEvt -= UpdateLevelValue;
        Game.Instance.ShowEffect -= SetMakingEffect;
    }

    /// <summary>
    /// The resource type is ignored; any change re-runs the slider math, which does nothing while
    /// sliderChangebol is false.
    /// </summary>
    void OnResUpdate(int type)
    {
        SliderChangeValue();
    }

    /// <summary>
    /// Closes the loading overlay opened by the send buttons and rechecks the upgrade button. The
    /// rest runs only when the queue's type matches this ship type.
    /// </summary>
    void QueueTimeUpdate(PBQueueTimeInfo qInfo)
    {
        LittleLoading.Close();
        SetUpgradeBtnVis();

        if (shiptype == 1 && qInfo.type == (int)QueueTimeType.QUEUE_BBSHIP) //队列类型一致才刷新
        {
            // When the first argument is "2", the effect shows only if the second argument names
            // the current ship, so such entries must carry at least two arguments. The build
            // controls are then hidden behind the queue timer.
            if (qInfo.args.values[0] != null && qInfo.args.values[0] == "2")
            {
                if (qInfo.args.values[1] != null && qInfo.args.values[1] == curWarShipId.ToString())
                {
                    SetMakingEffect(true);
                }
                else
                {
                    SetMakingEffect(false);
                }
            }
            UnlockBottomParent.SetActive(false);
            lockBottomParent.SetActive(false);
            ShipFactoryUIMain.SetQueueTime(true);
            AddQueueTime();
        }
        else if (shiptype == 2 && qInfo.type == (int)QueueTimeType.QUEUE_CCSHIP) //队列类型一致才刷新
        {
            if (qInfo.args.values[0] != null && qInfo.args.values[0] == "2")
            {
                if (qInfo.args.values[1] != null && qInfo.args.values[1] == curWarShipId.ToString())
                {
                    SetMakingEffect(true);
                }
                else
                {
                    SetMakingEffect(false);
                }
            }
            UnlockBottomParent.SetActive(false);
            lockBottomParent.SetActive(false);
            ShipFactoryUIMain.SetQueueTime(true);
            AddQueueTime();
        }
        else if (shiptype == 3 && qInfo.type == (int)QueueTimeType.QUEUE_DDSHIP) //队列类型一致才刷新
        {
            if (qInfo.args.values[0] != null && qInfo.args.values[0] == "2")
            {
                if (qInfo.args.values[1] != null && qInfo.args.values[1] == curWarShipId.ToString())
                {
                    SetMakingEffect(true);
                }
                else
                {
                    SetMakingEffect(false);
                }
            }
            UnlockBottomParent.SetActive(false);
            lockBottomParent.SetActive(false);
            ShipFactoryUIMain.SetQueueTime(true);
            AddQueueTime();
        }
    }
    /// <summary>
    /// Recomputes capacity only when the matching factory's level differs from the one stored at
    /// Init; other ship types do nothing.
    /// </summary>
    void UpdateLevelValue()
    {
            switch (shiptype)
            {
                case 1:
                    if (buildLevelNum != Game.CityMgr.BuildLevel(BuildingType.BattleshipFactory))//造船厂等级改变
                    {
                        SetMakeNum();
                    }
                    break;
                case 2:
                    if (buildLevelNum != Game.CityMgr.BuildLevel(BuildingType.CruiserShipFactory))//造船厂等级改变
                    {
                        SetMakeNum();
                    }
                    break;
                case 3:
                    if (buildLevelNum != Game.CityMgr.BuildLevel(BuildingType.DestoryShipFactory))//造船厂等级改变
                    {
                        SetMakeNum();
                    }
                    break;
            }
    }

    /// <summary>
    /// Ignored until Init has set _line. On a matching queue finish the build controls return, the
    /// timer hides and costs and counts are rebuilt.
    /// </summary>
    void OnQueueTimeFinish(QueueTimeType type)
    {
        if (_line == null)
        {
            return;
        }
        SetUpgradeBtnVis();
        SetMakingEffect(false);
        if (shiptype == 1 && type == QueueTimeType.QUEUE_BBSHIP) //队列类型一致才刷新
        {
            UnlockBottomParent.SetActive(true);
            lockBottomParent.SetActive(false);
            ShipFactoryUIMain.SetQueueTime(false);
            AddQueueTime();
            initUnlockPanel();
        }
        else if (shiptype == 2 && type == QueueTimeType.QUEUE_CCSHIP) //队列类型一致才刷新
        {
            UnlockBottomParent.SetActive(true);
            lockBottomParent.SetActive(false);
            ShipFactoryUIMain.SetQueueTime(false);
            AddQueueTime();
            initUnlockPanel();
        }
        else if (shiptype == 3 && type == QueueTimeType.QUEUE_DDSHIP) //队列类型一致才刷新
        {
            UnlockBottomParent.SetActive(true);
            lockBottomParent.SetActive(false);
            ShipFactoryUIMain.SetQueueTime(false);
            AddQueueTime();
            initUnlockPanel();
        }
    }
    /// <summary>
    /// Creates the bottom queue widget once and stores it on the parent panel, so later calls reuse
    /// it; then points it at the queue for this ship type.
    /// </summary>
    void AddQueueTime()
    {
        if (ShipFactoryUIMain.QueueTimeBottom == null)
        {
            GameObject queueObj = GameAssetCache.LoadPrefab("Prefabs/QueueTimePrefab/QueueTimeBottomUI") as GameObject;
            var go = NGUITools.AddChild(QueueTimeParent, queueObj);
            ShipFactoryUIMain.QueueTimeBottom = go.GetComponent<QueueTimeBuildList>();
            ShipFactoryUIMain.QueueTimeBottom.SetPosition();
        }
        if (shiptype == 1)
        {
            ShipFactoryUIMain.QueueTimeBottom.InitQueueTimeBottomUI(QueueTimeType.QUEUE_BBSHIP);
        }
        else if (shiptype == 2)
        {
            ShipFactoryUIMain.QueueTimeBottom.InitQueueTimeBottomUI(QueueTimeType.QUEUE_CCSHIP);
        }
        else if (shiptype == 3)
        {
            ShipFactoryUIMain.QueueTimeBottom.InitQueueTimeBottomUI(QueueTimeType.QUEUE_DDSHIP);
        }
    }

    /*升级分离面板*/
    public ExlRow CurrShipLine
    {
        // The row Init loaded; null before the first Init.
        get { return _line; }
    }
    /// <summary>
    /// Set when the panel was opened from the fleet view; cancelling upgrade then returns there
    /// instead of going back to build mode.
    /// </summary>
    bool _SsFleetActive = false;
    /// <summary>
    /// Ids of 0 or below are ignored. Only this overload sets _SsFleetActive; the row overload
    /// keeps its old value.
    /// </summary>
    public void Init(int shipId, net_pb.S2CTroopInfo shipInfo, bool nextIsUnLock, bool isFleetActive = false)
    {
        if (shipId <= 0)
        {
            return;
        }
        _SsFleetActive = isFleetActive;
        ExlRow line = ExlDataMgr.Ship.GetRowById(shipId);
        Init(shipId, line, shipInfo, nextIsUnLock);
    }
    /// <summary>
    /// Order matters: shiptype must be read before the queue scan and AddQueueTime, _line and
    /// nextline before initUnlockPanel, and the base stat labels before SetWeaponValue, which
    /// appends to their text.
    /// </summary>
    public void Init(int shipId, ExlRow line, net_pb.S2CTroopInfo shipInfo, bool nextIsUnLock)
    {
        if (ShipFactoryUIMain == null)
        {
            ShipFactoryUIMain = NGUITools.FindInParents<ShipFactoryUI>(this.gameObject);
        }
        // Fields are parsed from their string form, so a non-numeric cell throws.
        shiptype = int.Parse(line.GetRowField(ExlField_Ship.ShipType).ToString());
        shipRank = int.Parse(line.GetRowField(ExlField_Ship.ShipRank).ToString());

        // Build controls show by default and hide if any queue entry of this ship's type exists.
        UnlockBottomParent.SetActive(true);
        bool isQueueTime = false;
        foreach (var info in Game.QueTimeMgr.QueueTimeList)
        {
            if (shiptype == 1 && info.type == (int)QueueTimeType.QUEUE_BBSHIP)
            {
                UnlockBottomParent.SetActive(false);
                lockBottomParent.SetActive(false);
                isQueueTime = true;
            }
            if (shiptype == 2 && info.type == (int)QueueTimeType.QUEUE_CCSHIP)
            {
                UnlockBottomParent.SetActive(false);
                lockBottomParent.SetActive(false);
                isQueueTime = true;
            }
            if (shiptype == 3 && info.type == (int)QueueTimeType.QUEUE_DDSHIP)
            {
                UnlockBottomParent.SetActive(false);
                lockBottomParent.SetActive(false);
                isQueueTime = true;
            }
        }
        ShipFactoryUIMain.SetQueueTime(isQueueTime);
        AddQueueTime();
        curWarShipId = shipId;
        _line = line;
        isNextUnlock = nextIsUnLock;
        allUpdateShipNum = shipInfo.count;
        curShipAtk = int.Parse(line.GetRowField(ExlField_Ship.Attack).ToString());
        maxShipAtk = int.Parse(line.GetRowField(ExlField_Ship.Attack_Max).ToString());
        AtkLabel.text = GameCoinUtil.ToQianFenHaoString(curShipAtk);

        curShipDef = int.Parse(line.GetRowField(ExlField_Ship.Defense).ToString());
        maxShipDef = int.Parse(line.GetRowField(ExlField_Ship.Defense_Max).ToString());
        DefLabel.text = GameCoinUtil.ToQianFenHaoString(curShipDef);

        curShipHealth = int.Parse(line.GetRowField(ExlField_Ship.Health).ToString());
        maxShipHealth = int.Parse(line.GetRowField(ExlField_Ship.Health_Max).ToString());
        HealthLabel.text = GameCoinUtil.ToQianFenHaoString(curShipHealth);

        curShipSpeed = int.Parse(line.GetRowField(ExlField_Ship.Speed).ToString());
        maxShipSpeed = int.Parse(line.GetRowField(ExlField_Ship.Speed_Max).ToString());
        SpeedLabel.text = GameCoinUtil.ToQianFenHaoString(curShipSpeed) + " " + ExlDataMgr.GetText(4901);

        curShipLoad = int.Parse(line.GetRowField(ExlField_Ship.Load).ToString());
        maxShipLoad = int.Parse(line.GetRowField(ExlField_Ship.Load_Max).ToString());
        LoadLabel.text = GameCoinUtil.ToQianFenHaoString(curShipLoad) + " " + ExlDataMgr.GetText(4900);
        //升级武器属性加成
        SetWeaponValue(line);

        //升级
        isUpdatePanel = false;

        // Text 4834 labels the button in build mode; 4835 in upgrade mode.
        MakeBtnLabel.text = ExlDataMgr.GetText(4834);
        CancelUpgradeBtn.gameObject.SetActive(false);


       
        // The next rank is found from the current rank and type; -1 or 0 means no next rank, and
        // nextline is not reassigned.
        int nextId = ExlField_Ship.GetShipNextLvId(shipRank, this.shiptype);
        if (nextId != -1 && nextId != 0)
        {
            nextline = ExlDataMgr.Ship.GetRowById(nextId);
        }
        initUnlockPanel();

        SetUpgradeBtnVis();

        // Stored so UpdateLevelValue can detect a factory level change.
        switch (shiptype)
        {
            case 1:
                buildLevelNum = Game.CityMgr.BuildLevel(BuildingType.BattleshipFactory);
                break;
            case 2:
                buildLevelNum = Game.CityMgr.BuildLevel(BuildingType.CruiserShipFactory);
                break;
            case 3:
                buildLevelNum = Game.CityMgr.BuildLevel(BuildingType.DestoryShipFactory);
                break;
        }
        // Hides the effect first; SetMakingEffectActive turns it back on after a delay only if
        // this ship is the one in production.
        MakingEffect.SetActive(false);
        SetMakingEffectActive();
    }

    /// <summary>
    /// Shows the upgrade button only when CheckUpgrade passes with the current unlock flag.
    /// </summary>
    void SetUpgradeBtnVis()
    {
        if (CheckUpgrade(isNextUnlock))
        {
            UpgradeBtn.gameObject.SetActive(true);
        }
        else
        {
            UpgradeBtn.gameObject.SetActive(false);
        }
    }

    /*升级属性*/
    public void SetWeaponValue(ExlRow line)
    {
        if (line == null)
        {
            return;
        }
        string weaponIds = line.GetRowField(ExlField_Ship.ShipWeaponID).ToString();
        // An empty field gives one empty element, which int.Parse rejects.
        string[] strIds = weaponIds.Split(',');
        int idCount = strIds.Length;
        addShipAtk = 0;
        addShipDef = 0;
        addShipHealth = 0;
        addShipLoad = 0;
        addShipSpeed = 0;
        int weaponId1 = 0;
        int weaponId2 = 0;
        int weaponId3 = 0;

        // Only counts of 1, 2 or 3 are read; any other count leaves all three ids at 0.
        if (idCount == 1)
        {
            weaponId1 = int.Parse(strIds[0]);
        }
        if (idCount == 2)
        {
            weaponId1 = int.Parse(strIds[0]);
            weaponId2 = int.Parse(strIds[1]);
        }
        if (idCount == 3)
        {
            weaponId1 = int.Parse(strIds[0]);
            weaponId2 = int.Parse(strIds[1]);
            weaponId3 = int.Parse(strIds[2]);
        }
        //没有研究的武器为0
        if (!Game.WarshipAcademyMgr.ContainsWeaponById(weaponId1))
        {
            weaponId1 = 0;
        }
        if (!Game.WarshipAcademyMgr.ContainsWeaponById(weaponId2))
        {
            weaponId2 = 0;
        }
        if (!Game.WarshipAcademyMgr.ContainsWeaponById(weaponId3))
        {
            weaponId3 = 0;
        }

        // SetAddAttribute skips ids of 0, so unresearched or absent weapons add nothing.
        SetAddAttribute(weaponId1);
        SetAddAttribute(weaponId2);
        SetAddAttribute(weaponId3);

        // The add label is cleared because only the upgrade preview fills it.
        AtkAddLabel.text = string.Empty;
        if (addShipAtk >= 1)
        {
            // Text before any '+' is kept, so repeated calls replace the green bonus suffix
            // instead of stacking it; "[7eff60]" is an NGUI colour tag.
            AtkLabel.text = AtkLabel.text.Split('+')[0] + "[7eff60]" + "+" + addShipAtk;
        }
        sliderValueTemp1 = curShipAtk / ((float)maxShipAtk);
        sliderValueTemp2 = addShipAtk / (int)line.GetRowField(ExlField_Ship.Attack_Max);
        // Clip so base plus bonus fills at most the whole bar.
        if (sliderValueTemp1 + sliderValueTemp2 > 1)
        {
            sliderValueTemp2 = 1 - sliderValueTemp1;
        }
        AtkSlider.GetComponent<SliderValueAndAddValue>().Init(sliderValueTemp1, sliderValueTemp2, AtkLabel);

        DefAddLabel.text = string.Empty;
        if (addShipDef >= 1)
        {
            DefLabel.text = DefLabel.text.Split('+')[0] + "[7eff60]" + "+" + addShipDef;
        }
        sliderValueTemp1 = curShipDef / ((float)maxShipDef);
        sliderValueTemp2 = addShipDef / (int)line.GetRowField(ExlField_Ship.Defense_Max);
        if (sliderValueTemp1 + sliderValueTemp2 > 1)
        {
            sliderValueTemp2 = 1 - sliderValueTemp1;
        }
        DefSlider.GetComponent<SliderValueAndAddValue>().Init(sliderValueTemp1, sliderValueTemp2, DefLabel);

        HealthAddLabel.text = string.Empty;
        if (addShipHealth >= 1)
        {
            HealthLabel.text = HealthLabel.text.Split('+')[0] + "[7eff60]" + "+" + addShipHealth;
        }
        sliderValueTemp1 = curShipHealth / ((float)maxShipHealth);
        sliderValueTemp2 = addShipHealth / (int)line.GetRowField(ExlField_Ship.Health_Max);
        if (sliderValueTemp1 + sliderValueTemp2 > 1)
        {
            sliderValueTemp2 = 1 - sliderValueTemp1;
        }
        HealthSlider.GetComponent<SliderValueAndAddValue>().Init(sliderValueTemp1, sliderValueTemp2, HealthLabel);

        SpeedAddLabel.text = string.Empty;
        if (addShipSpeed >= 1)
        {
            SpeedLabel.text = SpeedLabel.text.Split('+')[0] + "[7eff60]" + "+" + addShipSpeed;
        }
        sliderValueTemp1 = curShipSpeed / ((float)maxShipSpeed);
        sliderValueTemp2 = addShipSpeed / (int)line.GetRowField(ExlField_Ship.Speed_Max);
        if (sliderValueTemp1 + sliderValueTemp2 > 1)
        {
            sliderValueTemp2 = 1 - sliderValueTemp1;
        }
        SpeedSlider.GetComponent<SliderValueAndAddValue>().Init(sliderValueTemp1, sliderValueTemp2, SpeedLabel);

        LoadAddLabel.text = string.Empty;
        if (addShipLoad >= 1)
        {
            LoadLabel.text = LoadLabel.text.Split('+')[0] + "[7eff60]" + "+" + addShipLoad;
        }
        sliderValueTemp1 = curShipLoad / ((float)maxShipLoad);
        sliderValueTemp2 = addShipLoad / (int)line.GetRowField(ExlField_Ship.Load_Max);
        if (sliderValueTemp1 + sliderValueTemp2 > 1)
        {
            sliderValueTemp2 = 1 - sliderValueTemp1;
        }
        LoadSlider.GetComponent<SliderValueAndAddValue>().Init(sliderValueTemp1, sliderValueTemp2, LoadLabel);
    }

    /// <summary>
    /// Hiding is immediate. Showing is not forced: after 0.1 s the queue list is rechecked, so the
    /// effect appears only if this ship is still in production.
    /// </summary>
    public void SetMakingEffect(bool isActive)
    {
        if (!isActive)
        {
            if (MakingEffect != null)
            {
                MakingEffect.SetActive(false);
            }
            return;
        }
        Invoke("SetMakingEffectActive", 0.1f);
    }

    /// <summary>
    /// Pending state read by DelaySetMakingEffectValue; if several delayed calls overlap, each
    /// applies the latest value.
    /// </summary>
    bool _isMakingEffect = false;
    /// <summary>
    /// A zero delay applies the state at once; any other delay schedules it with Invoke.
    /// </summary>
    void SetMakingEffectValue(bool isActive, float delayTime=0f)
    {
        _isMakingEffect = isActive;
        if (delayTime == 0f)
        {
            DelaySetMakingEffectValue();
        }
        else
        {
            Invoke("DelaySetMakingEffectValue", delayTime);
        }
    }
    void DelaySetMakingEffectValue()
    {
        if (MakingEffect != null)
        {
            MakingEffect.SetActive(_isMakingEffect);
        }
    }
    /// <summary>
    /// Looks only at the first queue entry of this ship's type. If that entry has "2" as its first
    /// argument, the effect turns on after 0.3 s for this ship, with the particles restarted, and
    /// turns off for any other ship. Other entries, and a type with no entry, leave the effect as
    /// it is.
    /// </summary>
    public void SetMakingEffectActive()
    {
        foreach (var info in Game.QueTimeMgr.QueueTimeList)
        {
            if (shiptype == 1 && info.type == (int)QueueTimeType.QUEUE_BBSHIP)
            {
                if (info.args.values[0] != null && info.args.values[0] == "2")
                {
                    if (info.args.values[1] != null && info.args.values[1] == curWarShipId.ToString())
                    {
                        SetMakingEffectValue(true, 0.3f);
                        if (MakingEffectPari != null)
                        {
                            MakingEffectPari.SetActive(true);
                            ParticleSystem p = MakingEffectPari.GetComponent<ParticleSystem>();
                            if (p != null)
                            {
                                p.Play(true);
                            }
                        }
                    }
                    else
                    {
                        SetMakingEffectValue(false);
                    }
                }
                // Stop after the first entry of the matching type.
                break;
            }
            if (shiptype == 2 && info.type == (int)QueueTimeType.QUEUE_CCSHIP)
            {
                if (info.args.values[0] != null && info.args.values[0] == "2")
                {
                    if (info.args.values[1] != null && info.args.values[1] == curWarShipId.ToString())
                    {
                        SetMakingEffectValue(true, 0.3f);
                        if (MakingEffectPari != null)
                        {
                            MakingEffectPari.SetActive(true);
                            ParticleSystem p = MakingEffectPari.GetComponent<ParticleSystem>();
                            if (p != null)
                            {
                                p.Play(true);
                            }
                        }
                    }
                    else
                    {
                        SetMakingEffectValue(false);
                    }
                }
                break;
            }
            if (shiptype == 3 && info.type == (int)QueueTimeType.QUEUE_DDSHIP)
            {
                if (info.args.values[0] != null && info.args.values[0] == "2")
                {
                    if (info.args.values[1] != null && info.args.values[1] == curWarShipId.ToString())
                    {
                        SetMakingEffectValue(true, 0.3f);
                        if (MakingEffectPari != null)
                        {
                            MakingEffectPari.SetActive(true);
                            ParticleSystem p = MakingEffectPari.GetComponent<ParticleSystem>();
                            if (p != null)
                            {
                                p.Play(true);
                            }
                        }
                    }
                    else
                    {
                        SetMakingEffectValue(false);
                    }
                   
                }
                break;
            }
        }
    }

    /// <summary>
    /// A weapon row carries five attribute id/value pairs; each pair is routed to a stat by
    /// SetAddAtrributeValue. Missing rows and ids of 0 or below add nothing.
    /// </summary>
    void SetAddAttribute(int weaponId)
    {
        if (weaponId <= 0)
        {
            return;
        }
        ExlRow weaponLine = ExlDataMgr.ShipWeapon.GetRowById(weaponId);
        if (weaponLine == null)
            return;
        // Each value is parsed as a float even when its id is skipped, so every value cell must be
        // numeric.
        SetAddAtrributeValue(weaponLine.GetRowField(ExlField_ShipWeapon.AttributeId_1).ToString(), float.Parse(weaponLine.GetRowField(ExlField_ShipWeapon.AttributeNum_1).ToString()));
        SetAddAtrributeValue(weaponLine.GetRowField(ExlField_ShipWeapon.AttributeId_2).ToString(), float.Parse(weaponLine.GetRowField(ExlField_ShipWeapon.AttributeNum_2).ToString()));
        SetAddAtrributeValue(weaponLine.GetRowField(ExlField_ShipWeapon.AttributeId_3).ToString(), float.Parse(weaponLine.GetRowField(ExlField_ShipWeapon.AttributeNum_3).ToString()));
        SetAddAtrributeValue(weaponLine.GetRowField(ExlField_ShipWeapon.AttributeId_4).ToString(), float.Parse(weaponLine.GetRowField(ExlField_ShipWeapon.AttributeNum_4).ToString()));
        SetAddAtrributeValue(weaponLine.GetRowField(ExlField_ShipWeapon.AttributeId_5).ToString(), float.Parse(weaponLine.GetRowField(ExlField_ShipWeapon.AttributeNum_5).ToString()));
    }

    /// <summary>
    /// Ids "1" to "5" add to attack, defense, health, speed and load; empty, "-1", "0" and any
    /// other id are ignored. Example: a weapon with pairs ("1", 50) and ("3", 200) adds 50 attack
    /// and 200 health.
    /// </summary>
    void SetAddAtrributeValue(string attType, float addValue)
    {
        if (string.IsNullOrEmpty(attType) || attType == "-1" || attType == "0")
        {
            return;
        }
        if (attType == "1")
        {
            addShipAtk += addValue;
        }
        else if (attType == "2")
        {
            addShipDef += addValue;
        }
        else if (attType == "3")
        {
            addShipHealth += addValue;
        }
        else if (attType == "4")
        {
            addShipSpeed += addValue;
        }
        else if (attType == "5")
        {
            addShipLoad += addValue;
        }
    }

    /// <summary>
    /// True when any queue entry has the given type, whatever its arguments.
    /// </summary>
    public static bool JudgeHaveQueueTimeList(int queueType)
    {
        foreach (var info in Game.QueTimeMgr.QueueTimeList)
        {
            if (info.type == queueType)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// The static check decides whether the ship can rank up at all; the unlock flag must also be
    /// set. The parameter hides the field of the same name.
    /// </summary>
    bool CheckUpgrade(bool isNextUnlock)
    {
        #region 步骤控制
        if (!CheckUpgrade(shiptype, curWarShipId, shipRank))
        {
            return false;
        }
        if (!isNextUnlock)
        {
            return false;
        }
        #endregion
        return true;
    }
    /// <summary>
    /// For callers that only have a type and an id: the rank comes from the ship row, the full
    /// check runs, and the barrack count for the next-rank id must not be negative.
    /// </summary>
    public static bool CheckUpgrade(int warShipType, int shipId)
    {
        if (warShipType <= 0 || shipId <= 0)
        {
            return false;
        }
        ExlRow line=ExlDataMgr.Ship.GetRowById(shipId);
        if (line == null)
        {
            return false;
        }
        int _rank=int.Parse(line.GetRowField(ExlField_Ship.ShipRank).ToString());
        if (!CheckUpgrade(warShipType, shipId, _rank))
        {
            return false;
        }
        int nextId = ExlField_Ship.GetShipNextLvId(_rank, warShipType);
        {
            if (Game.BarrackMgr.GetShipNumById(nextId) < 0)
            {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// Fails when this type's queue is busy, when the barrack lookup is negative, when barracks
    /// plus ships docked at home total 0 or less, or at rank 5 or above. Example: 0 in barracks and
    /// 3 at home makes 3, which passes at rank 4.
    /// </summary>
    public static bool CheckUpgrade(int warShipType,int shipId,int warShipRank)
    {
        if (shipId <= 0)
        {
            return false;
        }
        // Types other than 2 and 3 check the battleship queue.
        QueueTimeType queType = QueueTimeType.QUEUE_BBSHIP;
        if (warShipType == 2)
        {
            queType = QueueTimeType.QUEUE_CCSHIP;
        }
        else if (warShipType == 3)
        {
            queType = QueueTimeType.QUEUE_DDSHIP;
        }
        if (JudgeHaveQueueTimeList((int)queType))
        {
            return false;
        }
        int shipCount = Game.BarrackMgr.GetShipNumById(shipId);
        if (shipCount < 0)
        {
            return false;
        }
        shipCount += Game.DockMgr.GetPrepareAndFormationAtHomeByID(shipId);
        if (shipCount <= 0)
        {
            return false;
        }

        if (warShipRank >= 5)
        {
            return false;
        }
        return true;
    }
    /*Unlock界面面板*/
    void initUnlockPanel()
    {
        // Loads per-ship build costs from _line and adds their gold value to needGoldNum; in build
        // mode SpendGold later recomputes needGoldNum from current shortfalls.
        NeedOil = int.Parse(_line.GetRowField(ExlField_Ship.NeedOil).ToString());
        needGoldNum += CityBuildNeedChecker.GetNeedResGold(ResourceType.EStone, NeedOil);
        NeedElectricity = int.Parse(_line.GetRowField(ExlField_Ship.NeedEnergy).ToString());
        needGoldNum += CityBuildNeedChecker.GetNeedResGold(ResourceType.EWood, NeedElectricity);
        NeedUranium = int.Parse(_line.GetRowField(ExlField_Ship.NeedUranium).ToString());
        needGoldNum += CityBuildNeedChecker.GetNeedResGold(ResourceType.ESilver, NeedUranium);
        NeedTime = int.Parse(_line.GetRowField(ExlField_Ship.MakeShipSpeed).ToString());
        // The boost divides the base time. Example: 600 s with a boost of 2500 gives
        // 600*10000/12500 = 480 s.
        NeedTrainingSpeed = NeedTime * 10000f / (10000 + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.ECONOMICS_TRAINING_SPEED));
        // Upgrade gold is rebuilt from 0 on each call.
        upgredeNeedGoldNum = 0;

        // Upgrade costs are the difference between rows. Example: oil 100 now and 250 at the next
        // rank gives 150 per ship.
        if (nextline != null)
        {
            UpdateNeedOil = int.Parse(nextline.GetRowField(ExlField_Ship.NeedOil).ToString()) - NeedOil;
            upgredeNeedGoldNum += CityBuildNeedChecker.GetNeedResGold(ResourceType.EStone, UpdateNeedOil);
            UpdateNeedElectricity = int.Parse(nextline.GetRowField(ExlField_Ship.NeedEnergy).ToString()) - NeedElectricity;
            upgredeNeedGoldNum += CityBuildNeedChecker.GetNeedResGold(ResourceType.EWood, UpdateNeedElectricity);
            UpdateNeedUranium = int.Parse(nextline.GetRowField(ExlField_Ship.NeedUranium).ToString()) - NeedUranium;
            UpdateNeedTrainingSpeed = (int.Parse(nextline.GetRowField(ExlField_Ship.MakeShipSpeed).ToString()) - NeedTime) * 10000f / (10000 + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.ECONOMICS_TRAINING_SPEED));
        }
        upgredeNeedGoldNum += CityBuildNeedChecker.GetNeedResGold(ResourceType.ESilver, UpdateNeedUranium);

        // Capacity and resource state first, then the slider-driven count, then labels, time and
        // gold, all of which depend on the earlier steps.
        ListPaiXu();
        SliderChangeValue();
        ClickChangeLabel();

        // Labels read "stock/total needed" for the chosen count.
        if (!isUpdatePanel)//造船
        {
            NeedOilLabel.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalStone()) + "/" + GameCoinUtil.CoinFormat(NeedOil * makeShipsNum);
            NeedElectricityLabel.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalWood()) + "/" + GameCoinUtil.CoinFormat(NeedElectricity * makeShipsNum);
            NeedUnrainumLabel.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalSilver()) + "/" + GameCoinUtil.CoinFormat(NeedUranium * makeShipsNum);

            // Shortfalls go in electricity, oil, uranium order; a positive value is the amount
            // still missing.
            SetNeedBuyRes((NeedElectricity * makeShipsNum) - Game.LocalResMgr.GetLocalWood(), (NeedOil * makeShipsNum) - Game.LocalResMgr.GetLocalStone(), (NeedUranium * makeShipsNum) - Game.LocalResMgr.GetLocalSilver());
        }
        else//战船升级面板
        {
            NeedOilLabel.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalStone()) + "/" + GameCoinUtil.CoinFormat(UpdateNeedOil * currUpgradeNum);
            NeedElectricityLabel.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalWood()) + "/" + GameCoinUtil.CoinFormat(UpdateNeedElectricity * currUpgradeNum);
            NeedUnrainumLabel.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalSilver()) + "/" + GameCoinUtil.CoinFormat(UpdateNeedUranium * currUpgradeNum);

            SetNeedBuyRes((UpdateNeedElectricity * currUpgradeNum) - Game.LocalResMgr.GetLocalWood(), (UpdateNeedOil * currUpgradeNum) - Game.LocalResMgr.GetLocalStone(), (UpdateNeedUranium * currUpgradeNum) - Game.LocalResMgr.GetLocalSilver());
        }
        // Green when stock covers one ship's build cost, red otherwise.
        if (NeedOil <= Game.LocalResMgr.GetLocalStone())
        {
            NeedOilLabel.color = new Color(155 / 255.0f, 1, 124 / 255.0f, 1);
        }
        else
        {
            NeedOilLabel.color = new Color(1, 83 / 255.0f, 83 / 255.0f, 1);
        }
        if (NeedElectricity <= Game.LocalResMgr.GetLocalWood())
        {
            NeedElectricityLabel.color = new Color(155 / 255.0f, 1, 124 / 255.0f, 1);
            
        }
        else
        {
            NeedElectricityLabel.color = new Color(1, 83 / 255.0f, 83 / 255.0f, 1);
        }
        if (NeedUranium <= Game.LocalResMgr.GetLocalSilver())
        {
            NeedUnrainumLabel.color = new Color(155 / 255.0f, 1, 124 / 255.0f, 1);
        }
        else
        {
            NeedUnrainumLabel.color = new Color(1, 83 / 255.0f, 83 / 255.0f, 1);
        }
    }



    /// <summary>
    /// Any positive shortfall opens the purchase window instead, with OnClickMakeBtnBuyRes as its
    /// follow-up. Otherwise a 10 s loading overlay opens (QueueTimeUpdate closes it) and the build
    /// or upgrade request is sent with the gold coin type.
    /// </summary>
    public void OnClickMakeBtn()
    {
        if (needEle > 0 || needOil > 0 || needU > 0)
        {
            OpenNeenBuyResBtn();
            return;
        }
        LittleLoading.Open(10f);
        isGaiZhuang = true;
        Game.C2CGuide();
        if (!isUpdatePanel)
        {
            // Build mode also adds a local queue entry with the total time when the level-based
            // self-control applies, and plays the ship animation.
            GameSendMsg.C2STroopBuild(curWarShipId, (int)makeShipsNum, (int)BBCoinType.ECT_Gold);
            if (Game.ClientControlMgr.IsSelfControlByLv())
            {
                Game.ClientControlMgr.AddMakeShipsQueue((int)makeAllTime, curWarShipId, (int)makeShipsNum);
            }
            Game.BarrackMgr.PlayShipAnim(shiptype);
        }
        else
        {
            GameSendMsg.C2SUpdateTroop(curWarShipId, (int)currUpgradeNum, (int)BBCoinType.ECT_Gold);
        }
        WorldUIMain.Instance.OpenSecondWeakGuide();

    }
    /// <summary>
    /// Callback from the purchase window: it sends the same request as OnClickMakeBtn but with the
    /// money coin type and without the shortfall check.
    /// </summary>
    public void OnClickMakeBtnBuyRes()
    {
        LittleLoading.Open(10f);
        isGaiZhuang = true;
        Game.C2CGuide();
        if (!isUpdatePanel)
        {
            GameSendMsg.C2STroopBuild(curWarShipId, (int)makeShipsNum, (int)BBCoinType.ECT_Money);
            if (Game.ClientControlMgr.IsSelfControlByLv())
            {
                Game.ClientControlMgr.AddMakeShipsQueue((int)makeAllTime, curWarShipId, (int)makeShipsNum);
            }
            Game.BarrackMgr.PlayShipAnim(shiptype);
        }
        else
        {
            GameSendMsg.C2SUpdateTroop(curWarShipId, (int)currUpgradeNum, (int)BBCoinType.ECT_Money);
        }
        WorldUIMain.Instance.OpenSecondWeakGuide();
    }
    /// <summary>
    /// Instant completion costs GoldCost; with too little gold a message is shown and nothing is
    /// sent. When the role's confirm flag is set, a dialog asks first and its confirm calls
    /// OnClickMakeNowBtn2.
    /// </summary>
    public void OnClickMakeNowBtn()
    {
        if (GoldCost > Game.Instance.ClientRoleInfo.gold)
        {
            MessageTotalMgr.Instance.PushMessage(-10100);
            return;
        }
        if (Game.Instance.RoleData[Role_Type.ACCELERATE_NEED_CONFIRM] != 0)
        {
            MessageCase mc = new MessageCase();
            mc.Show(string.Format(ExlDataMgr.GetText(222), GameCoinUtil.ToQianFenHaoString(GoldCost)), WorldUIMain.Instance.CenterCityUI, OnClickMakeNowBtn2);
        }
        else
        {
            OnClickMakeNowBtn2(null);
        }
    }
    /// <summary>
    /// Sends with the instant coin type and closes the bottom-layer window; in build mode the
    /// animation plays before the request.
    /// </summary>
    public void OnClickMakeNowBtn2(object obj)
    {
        LittleLoading.Open(10f);
        if (!isUpdatePanel)
        {
            Game.BarrackMgr.PlayShipAnim(shiptype);
            GameSendMsg.C2STroopBuild(curWarShipId, (int)makeShipsNum, (int)BBCoinType.ECT_BB);
            WorldUIMain.Instance.CloseUIWindow(WordUILayer.BOTTOM_LAYER);
        }
        else
        {
            GameSendMsg.C2SUpdateTroop(curWarShipId, (int)currUpgradeNum, (int)BBCoinType.ECT_BB);
            WorldUIMain.Instance.CloseUIWindow(WordUILayer.BOTTOM_LAYER);
        }

    }
    /// <summary>
    /// Entry for the UI button, which respects the unlock flag.
    /// </summary>
    public void OnClickUpgrade()
    {
        OnClickUpgradeBtn(false);
    }
    /*升级*/
    public void OnClickUpgradeBtn(bool OnClickUpgradeBtn = false)
    {
        // Passing true skips the unlock check. isUpdatePanel is set before SetUpgradePanel so
        // every refresh after it uses upgrade costs; SetUpgradePanel reads nextline, so a
        // next-rank row must exist.
        if (!isNextUnlock && !OnClickUpgradeBtn)
        {
            return;
        }
        isUpdatePanel = true;
        MakeBtnLabel.text = ExlDataMgr.GetText(4835);
        UpgradePanel.SetActive(true);
        UpgradeBtn.gameObject.SetActive(false);
        CancelUpgradeBtn.gameObject.SetActive(true);
        SetUpgradePanel();
        UpdateAttrSlider();
        SetMakeButtonVis(currUpgradeNum, erveryTotalUpgradeNum, isResTrue);
    }
    /// <summary>
    /// Troop changes refresh the upgrade view only while it is open.
    /// </summary>
    void UpdateUpgrade(S2CTroopInfo bInfo)
    {
        if (!isUpdatePanel)
        {
            return;
        }
        MakeBtnLabel.text = ExlDataMgr.GetText(4835);
        SetUpgradePanel();
        UpdateAttrSlider();
    }

    /*更新升级界面*/
    void SetUpgradePanel()
    {
        // Shows the current and next-rank portraits and names, then recounts ships that can be
        // upgraded.
        string picName = _line.GetRowField(ExlField_Ship.Res).ToString();
        UpgradeCurHead.mainTexture = GameAssetCache.LoadTexture(picName);
        UpgradeCurNameLab.text = ExlDataMgr.GetTranslation(_line.GetRowField(ExlField_Ship.ShipName).ToString());

        string nextPicName = nextline.GetRowField(ExlField_Ship.Res).ToString();
        UpgradeNextHead.mainTexture = GameAssetCache.LoadTexture(nextPicName);
        UpgradeNextNameLab.text = ExlDataMgr.GetTranslation(nextline.GetRowField(ExlField_Ship.ShipName).ToString());

        CanUpgradeUpdate();
    }
    /*取消升级*/
    public void OnClickCancelUpgrade()
    {
        // From the fleet view, cancel closes this window, shows the fleet card again and raises
        // the cancel event, leaving this panel's mode untouched.
        if (_SsFleetActive)
        {
            WorldUIMain.Instance.CloseWindowsBase();
            FleetCardMain.Intance.gameObject.SetActive(true);
            Game.OnCancelUpgradeEvt();
            return;
        }
        // Back to build mode: the upgrade preview is cleared from each bar with AddValue(0), then
        // capacity, counts, labels, time and gold are rebuilt.
        isUpdatePanel = false;
        MakeBtnLabel.text = ExlDataMgr.GetText(4834);
        SetUpgradeBtnVis();
        CancelUpgradeBtn.gameObject.SetActive(false);
        UpgradePanel.SetActive(false);
        AtkSlider.AddValue(0);
        DefSlider.AddValue(0);
        HealthSlider.AddValue(0);
        SpeedSlider.AddValue(0);
        LoadSlider.AddValue(0);
        ListPaiXu();
        SetMakeNum();
        SliderChangeValue();
        ClickChangeLabel();
    }

    /// <summary>
    /// Ships owned are the barrack count for this id (the last matching entry wins) plus those
    /// docked at home. The formation argument is ignored, so this also serves as the formation
    /// event handler.
    /// </summary>
    void CanUpgradeUpdate(net_pb.S2CWarShipFormation info = null)
    {
        int barrackCount = 0;
        foreach (net_pb.S2CTroopInfo bInfo in Game.BarrackMgr.BarrackInfo)
        {
            if (bInfo.id == curWarShipId)
            {
                barrackCount = bInfo.count;
            }
        }
        canTotalUpgradeNum = barrackCount + Game.DockMgr.GetPrepareAndFormationAtHomeByID(curWarShipId);
        CanUpgradeNumLab.text = canTotalUpgradeNum.ToString();//升级次数设置
        SetUpgradeNum();
    }
    /// <summary>
    /// The batch limit is AllShipsNum, capped by ships owned and then by resources. Example: limit
    /// 50, owned 30, stock for 12 gives currUpgradeNum 12 and a slider value of 12/50 = 0.24.
    /// </summary>
    void SetUpgradeNum()
    {
        erveryTotalUpgradeNum = AllShipsNum;
        erveryCanMaxUpgradeNum = erveryTotalUpgradeNum;
        if (canTotalUpgradeNum < erveryTotalUpgradeNum)
        {
            erveryCanMaxUpgradeNum = canTotalUpgradeNum;
        }
        currUpgradeNum = GetCurrCanMaxUpgradeNumByRes(erveryCanMaxUpgradeNum);
        MakeShipSlider.value = currUpgradeNum / (float)erveryTotalUpgradeNum;
    }
    /// <summary>
    /// Each resource allows stock divided by the per-ship upgrade cost; a cost of 0 or below
    /// divides by 1 instead, so the stock amount itself becomes the limit. The result is the
    /// smallest of the three limits and the given count. Example: 1000 stone at 150 each allows 6.
    /// </summary>
    long GetCurrCanMaxUpgradeNumByRes(long currNum)
    {
        long ok1Num = 0;
        if (UpdateNeedOil > 0)
        {
            ok1Num = (long)Mathf.Floor(Game.LocalResMgr.GetLocalStone() / UpdateNeedOil);
        }
        else
        {
            ok1Num = (long)Mathf.Floor(Game.LocalResMgr.GetLocalStone() / 1);
        }
        long ok2Num = 0;
        if (UpdateNeedElectricity > 0)
        {
            ok2Num = (long)Mathf.Floor(Game.LocalResMgr.GetLocalWood() / UpdateNeedElectricity);
        }
        else
        {
            ok2Num = (long)Mathf.Floor(Game.LocalResMgr.GetLocalWood() / 1);
        }
        long ok3Num = 0;
        if (UpdateNeedUranium > 0)
        {
            ok3Num = (long)Mathf.Floor(Game.LocalResMgr.GetLocalSilver() / UpdateNeedUranium);
        }
        else
        {
            ok3Num = (long)Mathf.Floor(Game.LocalResMgr.GetLocalSilver() / 1);
        }
        if (currNum > ok1Num)
        {
            currNum = ok1Num;
        }
        if (currNum > ok2Num)
        {
            currNum = ok2Num;
        }
        if (currNum > ok3Num)
        {
            currNum = ok3Num;
        }
        return currNum;
    }
    /// <summary>
    /// Same limit for building, except that the uranium limit only applies when the row needs
    /// uranium.
    /// </summary>
    long GetCurrCanMakeMaxNumByRes(long currNum)
    {
        long ok1Num = 0;
        if (NeedOil > 0)
        {
            ok1Num = (long)Mathf.Floor(Game.LocalResMgr.GetLocalStone() / NeedOil);
        }
        else
        {
            ok1Num = (long)Mathf.Floor(Game.LocalResMgr.GetLocalStone() / 1);
        }
        long ok2Num = 0;
        if (NeedElectricity > 0)
        {
            ok2Num = (long)Mathf.Floor(Game.LocalResMgr.GetLocalWood() / NeedElectricity);
        }
        else
        {
            ok2Num = (long)Mathf.Floor(Game.LocalResMgr.GetLocalWood() / 1);
        }
        long ok3Num = 0;
        if (NeedUranium > 0)
        {
            ok3Num = (long)Mathf.Floor(Game.LocalResMgr.GetLocalSilver() / NeedUranium);
        }
        else
        {
            ok3Num = (long)Mathf.Floor(Game.LocalResMgr.GetLocalSilver() / 1);
        }
        if (currNum > ok1Num)
        {
            currNum = ok1Num;
        }
        if (currNum > ok2Num)
        {
            currNum = ok2Num;
        }
        if (currNum > ok3Num && NeedUranium > 0)
        {
            currNum = ok3Num;
        }
        return currNum;
    }

    /*升级滑动条属性*/
    void UpdateAttrSlider()
    {
        // Previews the next rank's gain as a label and as an added bar part scaled by the stat's
        // maximum. Example: attack 400 rising to 500 with a maximum of 1000 shows "+100" and adds
        // 0.1 to the bar.
        if (nextline != null)
        {
            int nextAtk = int.Parse(nextline.GetRowField(ExlField_Ship.Attack).ToString());
            AtkAddLabel.text = "+" + (nextAtk - curShipAtk).ToString();
            AtkSlider.AddValue((nextAtk - curShipAtk) * 1.0f / maxShipAtk * 1.0f);

            int nextDef = int.Parse(nextline.GetRowField(ExlField_Ship.Defense).ToString());
            DefAddLabel.text = "+" + (nextDef - curShipDef).ToString();
            DefSlider.AddValue((nextDef - curShipDef) * 1.0f / maxShipDef * 1.0f);

            int nextHealth = int.Parse(nextline.GetRowField(ExlField_Ship.Health).ToString());
            HealthAddLabel.text = "+" + (nextHealth - curShipHealth).ToString();
            HealthSlider.AddValue((nextHealth - curShipHealth) * 1.0f / maxShipHealth * 1.0f);

            int nextSpeed = int.Parse(nextline.GetRowField(ExlField_Ship.Speed).ToString());
            SpeedAddLabel.text = "+" + (nextSpeed - curShipSpeed).ToString();
            SpeedSlider.AddValue((nextSpeed - curShipSpeed) * 1.0f / maxShipSpeed * 1.0f);

            int nextLoad = int.Parse(nextline.GetRowField(ExlField_Ship.Load).ToString());
            LoadAddLabel.text = "+" + (nextLoad - curShipLoad).ToString();
            LoadSlider.AddValue((nextLoad - curShipLoad) * 1.0f / maxShipLoad * 1.0f);
        }

        // Refreshes counts and labels for the current mode before recolouring the resource labels.
        ListPaiXu();
        ClickChangeLabel();
        long inputNum = 0;
        if (!isUpdatePanel)//造船
        {
            NeedOilLabel.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalStone()) + "/" + GameCoinUtil.CoinFormat(NeedOil * makeShipsNum);
            NeedElectricityLabel.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalWood()) + "/" + GameCoinUtil.CoinFormat(NeedElectricity * makeShipsNum);
            NeedUnrainumLabel.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalSilver()) + "/" + GameCoinUtil.CoinFormat(NeedUranium * makeShipsNum);
            inputNum = makeShipsNum;

            SetNeedBuyRes((NeedElectricity * makeShipsNum) - Game.LocalResMgr.GetLocalWood(), (NeedOil * makeShipsNum) - Game.LocalResMgr.GetLocalStone(), (NeedUranium * makeShipsNum) - Game.LocalResMgr.GetLocalSilver());
        }
        else//升级
        {
            NeedOilLabel.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalStone()) + "/" + GameCoinUtil.CoinFormat(UpdateNeedOil * currUpgradeNum);
            NeedElectricityLabel.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalWood()) + "/" + GameCoinUtil.CoinFormat(UpdateNeedElectricity * currUpgradeNum);
            NeedUnrainumLabel.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalSilver()) + "/" + GameCoinUtil.CoinFormat(UpdateNeedUranium * currUpgradeNum);
            inputNum = currUpgradeNum;

            SetNeedBuyRes((UpdateNeedElectricity * currUpgradeNum) - Game.LocalResMgr.GetLocalWood(), (UpdateNeedOil * currUpgradeNum) - Game.LocalResMgr.GetLocalStone(), (UpdateNeedUranium * currUpgradeNum) - Game.LocalResMgr.GetLocalSilver());
        }
        if (UpdateNeedOil * inputNum <= Game.LocalResMgr.GetLocalStone())
        {
            NeedOilLabel.color = new Color(155 / 255.0f, 1, 124 / 255.0f, 1);
        }
        else
        {
            NeedOilLabel.color = new Color(1, 83 / 255.0f, 83 / 255.0f, 1);
        }
        if (UpdateNeedElectricity * inputNum <= Game.LocalResMgr.GetLocalWood())
        {
            NeedElectricityLabel.color = new Color(155 / 255.0f, 1, 124 / 255.0f, 1);
        }
        else
        {
            NeedElectricityLabel.color = new Color(1, 83 / 255.0f, 83 / 255.0f, 1);
        }
        if (UpdateNeedUranium * inputNum <= Game.LocalResMgr.GetLocalSilver())
        {
            NeedUnrainumLabel.color = new Color(155 / 255.0f, 1, 124 / 255.0f, 1);
        }
        else
        {
            NeedUnrainumLabel.color = new Color(1, 83 / 255.0f, 83 / 255.0f, 1);
        }
    }

    /// <summary>
    /// Called when a slider drag ends; it lets slider changes recompute the count again.
    /// </summary>
    void SliderFinish()
    {
        inputbol = true;
        sliderChangebol = true;
    }
    /// <summary>
    /// Steps up by one, bounded by AllShipsNum in build mode or by the batch limit in upgrade mode.
    /// </summary>
    public void OnClickNumAddBtn()
    {
        if (!isUpdatePanel)
        {
            if (makeShipsNum < AllShipsNum)
            {
                makeShipsNum++;
                ClickChangeLabel();
            }
        }
        else
        {
            if (currUpgradeNum < erveryTotalUpgradeNum)
            {
                currUpgradeNum++;
                ClickChangeLabel();
            }
        }
    }
    /// <summary>
    /// Steps down by one, never below 1.
    /// </summary>
    public void OnClickNumDelete()
    {
        if (!isUpdatePanel)
        {
            if (makeShipsNum > 1)
            {
                makeShipsNum--;
                ClickChangeLabel();
            }
        }
        else
        {
            if (currUpgradeNum > 1)
            {
                currUpgradeNum--;
                ClickChangeLabel();
            }
        }
    }
    /// <summary>
    /// Pushes the chosen count into the number label and slider position, then refreshes resource
    /// labels, shortfalls, time and gold. The last Timeformat and SpendGold run after makeAllTime
    /// is recomputed, so the labels end with the mode-specific rate: NeedTrainingSpeed for
    /// building, UpdateNeedTrainingSpeed for upgrading.
    /// </summary>
    void ClickChangeLabel()
    {
        long inputNum = 0;
        long UpgradeShipsNum = 0;
        if (!isUpdatePanel)
        {
            NumInputLabel.text = makeShipsNum.ToString();
            MakeShipSlider.value = makeShipsNum / (float)AllShipsNum;
            makeAllTime = (long)(makeShipsNum * NeedTrainingSpeed);
            inputNum = makeShipsNum;
            UpgradeShipsNum = AllShipsNum;
        }
        else
        {
            NumInputLabel.text = currUpgradeNum.ToString();
            MakeShipSlider.value = currUpgradeNum / (float)erveryTotalUpgradeNum;
            makeAllTime = (long)(currUpgradeNum * NeedTrainingSpeed);
            inputNum = currUpgradeNum;
            UpgradeShipsNum = erveryTotalUpgradeNum;
        }

        // Re-arms SliderChangeValue for the next slider event.
        sliderChangebol = true;
        Timeformat(makeAllTime);
        SpendGold(makeAllTime);
        if (!isUpdatePanel)//造船
        {
            NeedOilLabel.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalStone()) + "/" + GameCoinUtil.CoinFormat(NeedOil * makeShipsNum);
            NeedElectricityLabel.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalWood()) + "/" + GameCoinUtil.CoinFormat(NeedElectricity * makeShipsNum);
            NeedUnrainumLabel.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalSilver()) + "/" + GameCoinUtil.CoinFormat(NeedUranium * makeShipsNum);
            makeAllTime = (long)(makeShipsNum * NeedTrainingSpeed);

            SetNeedBuyRes(
                (NeedElectricity * makeShipsNum) - Game.LocalResMgr.GetLocalWood(),
                (NeedOil * makeShipsNum) - Game.LocalResMgr.GetLocalStone(),
                (NeedUranium * makeShipsNum) - Game.LocalResMgr.GetLocalSilver()
                );
        }
        else//升级
        {
            NeedOilLabel.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalStone()) + "/" + GameCoinUtil.CoinFormat(UpdateNeedOil * currUpgradeNum);
            NeedElectricityLabel.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalWood()) + "/" + GameCoinUtil.CoinFormat(UpdateNeedElectricity * currUpgradeNum);
            NeedUnrainumLabel.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalSilver()) + "/" + GameCoinUtil.CoinFormat(UpdateNeedUranium * currUpgradeNum);
            makeAllTime = (long)(currUpgradeNum * UpdateNeedTrainingSpeed);

            SetNeedBuyRes(
                (UpdateNeedElectricity * currUpgradeNum) - Game.LocalResMgr.GetLocalWood(),
                (UpdateNeedOil * currUpgradeNum) - Game.LocalResMgr.GetLocalStone(),
                (UpdateNeedUranium * currUpgradeNum) - Game.LocalResMgr.GetLocalSilver()
                );
        }
        SetMakeButtonVis(inputNum, UpgradeShipsNum, isResTrue);
        if (!isUpdatePanel)
        {
            NumInputLabel.text = makeShipsNum.ToString();
        }
        else
        {
            NumInputLabel.text = currUpgradeNum.ToString();
        }
        Timeformat(makeAllTime);
        SpendGold(makeAllTime);
    }
    void SetMakeButtonVis(long makeNum, long allNum, bool resTrue)
    {
        SetMakeBtnOK();
        return;
    }
    /// <summary>
    /// Enables both buttons and shows their labels in white.
    /// </summary>
    void SetMakeBtnOK()
    {
        MakeBtn.isEnabled = true;
        MakeNowBtn.isEnabled = true;
        MakeBtnLabel.color = Color.white;
        MakeNowBtnLabel.color = Color.white;
    }
    void SetMakeBtnNo()
    {
        MakeBtn.isEnabled = false;
        MakeNowBtn.isEnabled = true;
        MakeBtnLabel.color = new Color(142 / 255.0f, 142 / 255.0f, 142 / 255.0f, 1);//灰色
        MakeNowBtnLabel.color = Color.white;
    }

    /// <summary>
    /// Turns the slider position into a count by rounding value times the limit. Example: 0.37 of
    /// 20 gives 7.4, rounded to 7. In upgrade mode the count is capped at the number of owned ships
    /// and the slider snaps back to match. The count is then priced in resources, time and gold.
    /// </summary>
    public void SliderChangeValue()
    {
        if (!sliderChangebol)
        {
            return;
        }
        inputbol = false;
        long inputNum = 1;
        long UpgradeShipsNum = 0;
        if (!isUpdatePanel)
        {
            makeShipsNum = Mathf.RoundToInt(MakeShipSlider.value * AllShipsNum);
            inputNum = makeShipsNum;
            UpgradeShipsNum = AllShipsNum;
        }
        else
        {
            currUpgradeNum = Mathf.RoundToInt(MakeShipSlider.value * erveryTotalUpgradeNum);
            if (currUpgradeNum > erveryCanMaxUpgradeNum)
            {
                currUpgradeNum = erveryCanMaxUpgradeNum;
            }
            MakeShipSlider.value = currUpgradeNum / (float)erveryTotalUpgradeNum;
            inputNum = currUpgradeNum;
            UpgradeShipsNum = erveryTotalUpgradeNum;
        }
        // At least one ship is always priced, even when the slider sits at 0.
        if (inputNum < 1)
        {
            inputNum = 1;
        }
        NumInputLabel.text = inputNum.ToString();
        long ok1Num = 0;
        long ok2Num = 0;
        long ok3Num = 0;
        if (!isUpdatePanel)
        {
            ok1Num = NeedOil * inputNum;
            ok2Num = NeedElectricity * inputNum;
            ok3Num = NeedUranium * inputNum;
            NeedOilLabel.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalStone()) + "/" + GameCoinUtil.CoinFormat(ok1Num);
            NeedElectricityLabel.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalWood()) + "/" + GameCoinUtil.CoinFormat(ok2Num);
            NeedUnrainumLabel.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalSilver()) + "/" + GameCoinUtil.CoinFormat(ok3Num);

            makeAllTime = (long)(inputNum * NeedTrainingSpeed);
        }
        else
        {
            ok1Num = UpdateNeedOil * inputNum;
            ok2Num = UpdateNeedElectricity * inputNum;
            ok3Num = UpdateNeedUranium * inputNum;
            NeedOilLabel.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalStone()) + "/" + GameCoinUtil.CoinFormat(ok1Num);
            NeedElectricityLabel.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalWood()) + "/" + GameCoinUtil.CoinFormat(ok2Num);
            NeedUnrainumLabel.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalSilver()) + "/ " + GameCoinUtil.CoinFormat(ok3Num);

            makeAllTime = (long)(inputNum * UpdateNeedTrainingSpeed);
        }

        SetNeedBuyRes(
                (ok2Num) - Game.LocalResMgr.GetLocalWood(),
                (ok1Num) - Game.LocalResMgr.GetLocalStone(),
                (ok3Num) - Game.LocalResMgr.GetLocalSilver()
                );

        if (ok1Num <= Game.LocalResMgr.GetLocalStone())
        {
            NeedOilLabel.color = new Color(155 / 255.0f, 1, 124 / 255.0f, 1);
        }
        else
        {
            NeedOilLabel.color = new Color(1, 83 / 255.0f, 83 / 255.0f, 1);
        }
        if (ok2Num <= Game.LocalResMgr.GetLocalWood())
        {
            NeedElectricityLabel.color = new Color(155 / 255.0f, 1, 124 / 255.0f, 1);
        }
        else
        {
            NeedElectricityLabel.color = new Color(1, 83 / 255.0f, 83 / 255.0f, 1);
        }
        if (ok3Num <= Game.LocalResMgr.GetLocalSilver())
        {
            NeedUnrainumLabel.color = new Color(155 / 255.0f, 1, 124 / 255.0f, 1);
        }
        else
        {
            NeedUnrainumLabel.color = new Color(1, 83 / 255.0f, 83 / 255.0f, 1);
        }
        // isResTrue is true only when all three totals are covered.
        if (ok1Num <= Game.LocalResMgr.GetLocalStone() && ok2Num <= Game.LocalResMgr.GetLocalWood() && ok3Num <= Game.LocalResMgr.GetLocalSilver())
        {
            isResTrue = true;
        }
        else
        {
            isResTrue = false;
        }

        Timeformat(makeAllTime);
        SpendGold(makeAllTime);

        // The clamped count, 1 at minimum, is written back so the buttons and labels agree with
        // what was priced.
        if (!isUpdatePanel)
        {
            makeShipsNum = inputNum;
        }
        else
        {
            currUpgradeNum = inputNum;
        }

        SetMakeButtonVis(makeShipsNum, AllShipsNum, isResTrue);


    }
    /// <summary>
    /// Shortfalls from the last refresh; positive means that much is missing, 0 or negative means
    /// stock is enough.
    /// </summary>
    private long needEle = 0; 
    private long needOil = 0;
    private long needU = 0;
    /// <summary>
    /// Parameter order is electricity, oil, uranium; callers pass wood, stone and silver
    /// differences in that order.
    /// </summary>
    void SetNeedBuyRes(long ele = 0, long oil = 0, long u = 0)
    {
        needEle = ele;
        needOil = oil;
        needU = u;
    }

    /// <summary>
    /// Opens the shared resource window with the shortfalls (cast to int) and OnClickMakeBtnBuyRes
    /// as the action to run once the resources are bought.
    /// </summary>
    void OpenNeenBuyResBtn()
    {
        ComponentBase page = WorldUIMain.Instance.OpenWindowsBase("Prefabs/CommonPrefab/CommonGetResUI");
        if (page != null)
        {
            CommonGetResUI commonGetResUI = (CommonGetResUI)page;
            commonGetResUI.InitCommonGetResUI((int)needEle, (int)needOil, (int)needU, OnClickMakeBtnBuyRes, ExlDataMgr.GetText(2000510));
        }
    }
    /// <summary>
    /// Gold for instant completion, set by SpendGold and checked by OnClickMakeNowBtn. NeedTime is
    /// the per-ship base time from the row.
    /// </summary>
    int GoldCost = 0;
    int NeedTime = 0;
    /// <summary>
    /// Picks the format from the size of the total. One day or more shows days with the translated
    /// day unit plus hh:mm:ss, one hour or more shows hh:mm:ss, anything shorter shows mm:ss.
    /// Example: 90061 s shows 1 day 01:01:01.
    /// </summary>
    public void Timeformat(long _Time)
    {
        if ((int)_Time / (24 * 3600) > 0)
        {
            MakeNeedTimeLabel.text = string.Format("{0:d}" + ExlDataMgr.GetTranslation("{1211132}") + " {1:d2}:{2:d2}:{3:d2}", (int)_Time / (24 * 3600), (int)(_Time % (24 * 3600)) / 3600, (int)(_Time % 3600) / 60, (int)(_Time % 60));
            MakeNeedTimeBottomLab.text = string.Format("{0:d} " + ExlDataMgr.GetTranslation("{1211132}") + " {1:d2}:{2:d2}:{3:d2}", (int)_Time / (24 * 3600), (int)(_Time % (24 * 3600)) / 3600, (int)(_Time % 3600) / 60, (int)(_Time % 60));
        }
        else if ((int)_Time / 3600 > 0)
        {
            MakeNeedTimeLabel.text = string.Format("{0:d2}:{1:d2}:{2:d2}", (int)_Time / 3600, (int)(_Time % 3600) / 60, (int)(_Time % 60));
            MakeNeedTimeBottomLab.text = string.Format("{0:d2}:{1:d2}:{2:d2}", (int)_Time / 3600, (int)(_Time % 3600) / 60, (int)(_Time % 60));
        }
        else
        {
            MakeNeedTimeLabel.text = string.Format("{0:d2}:{1:d2}", (int)_Time % 3600 / 60, (int)(_Time % 60));
            MakeNeedTimeBottomLab.text = string.Format("{0:d2}:{1:d2}", (int)_Time % 3600 / 60, (int)(_Time % 60));
        }
    }
    /// <summary>
    /// Time is priced through the instant-cost table and its discount table. The discounted price
    /// plus resource gold becomes GoldCost, and the undiscounted sum goes to CommonCostGold
    /// alongside it. Build mode recomputes resource gold from current shortfalls; upgrade mode uses
    /// upgredeNeedGoldNum from initUnlockPanel.
    /// </summary>
    public void SpendGold(long AllTimeNum)
    {
        int goldByTime = ExlField_ItemInstantCost.GetCostGoldByTime((int)AllTimeNum);
        int Discount = ExlField_AccelerateDiscounts.GetDisCount(goldByTime);
        int goldByTimeAndData = 0;
        if (isUpdatePanel)
        {
            GoldCost = Discount + upgredeNeedGoldNum;
            goldByTimeAndData = goldByTime + upgredeNeedGoldNum;
        }
        else
        {
            needGoldNum = ExlField_ItemInstantCost.GetCostGold(CostTypes.STONE, NeedOil * makeShipsNum - Game.LocalResMgr.GetLocalStone())
                + ExlField_ItemInstantCost.GetCostGold(CostTypes.WOOD, NeedElectricity * makeShipsNum - Game.LocalResMgr.GetLocalWood())
                + ExlField_ItemInstantCost.GetCostGold(CostTypes.SILVER, NeedUranium * makeShipsNum - Game.LocalResMgr.GetLocalSilver());
            GoldCost = Discount + needGoldNum;
            goldByTimeAndData = goldByTime + needGoldNum;
        }

        MakeNowNeedGoldLabel.text = GameCoinUtil.ToQianFenHaoString(GoldCost);
        CommonCostGold.AddCostGold(MakeNowNeedGoldLabel, goldByTimeAndData, GoldCost,Vector3.zero);

    }
    /// <summary>
    /// Build capacity before it is copied into AllShipsNum.
    /// </summary>
    long troopMax = 0;
   /// <summary>
   /// Capacity is the storage boost for this ship type plus the training-capacity boost. The build
   /// count starts at the most the stock can pay for within that capacity. Example: 100 + 20 = 120
   /// with stock for 45 gives 45 and a slider value of 0.375.
   /// </summary>
   void SetMakeNum()
    {
        if (shiptype == 1)
        {
            troopMax = Game.RoleBoostsBufferMgr.CommonBufferBoosts((int)(PropertyChecker.BattleShipStore));
        }
        else if (shiptype == 2)
        {
            troopMax = Game.RoleBoostsBufferMgr.CommonBufferBoosts((int)(PropertyChecker.CruiserShipStore));
        }
        else if (shiptype == 3)
        {
            troopMax = Game.RoleBoostsBufferMgr.CommonBufferBoosts((int)(PropertyChecker.DestoryShipStore));
        }
        troopMax += Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.ECONOMICS_TRAIN_CAPACITY);
        AllShipsNum  = troopMax ;
        makeShipsNum = GetCurrCanMakeMaxNumByRes(AllShipsNum);
        if (AllShipsNum < makeShipsNum)
        {
            makeShipsNum = AllShipsNum;
        }
        MakeShipSlider.value = makeShipsNum / (float)AllShipsNum;

    }
    /// <summary>
    /// Build mode first resets capacity and the count from stock. isResTrue then checks whether
    /// stock covers one ship's cost for the current mode, not the whole chosen count.
    /// </summary>
    void ListPaiXu()
    {
        if (!isUpdatePanel)
        {
            SetMakeNum();
        }
        if (!isUpdatePanel)//造船
        {
            if (Game.LocalResMgr.GetLocalStone() >= NeedOil && Game.LocalResMgr.GetLocalWood() >= NeedElectricity && Game.LocalResMgr.GetLocalSilver() >= NeedUranium)
            {
                isResTrue = true;
            }
            else
            {
                isResTrue = false;
            }
        }
        else//升级
        {
            if (Game.LocalResMgr.GetLocalStone() >= UpdateNeedOil && Game.LocalResMgr.GetLocalWood() >= UpdateNeedElectricity && Game.LocalResMgr.GetLocalSilver() >= UpdateNeedUranium)
            {
                isResTrue = true;
            }
            else
            {
                isResTrue = false;
            }
        }


        return;
    }

}
