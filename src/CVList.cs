/*
 * Drives one aircraft-carrier detail card in an NGUI screen: header, quality badge, HP bar,
 * firepower bar, three plane slots with star rows, and a toggle between the plane view and an
 * equipment column. Init takes a server S2CAirCraftCarrier and its CVData table row, fills the
 * header, then calls UpdateCV, which refreshes HP, state, command value and the plane slots and
 * schedules LaterCVInfo. UpdateFirePowerValue only sets a target ratio; Update then moves the
 * firepower slider toward it frame by frame and, while the carrier is recovering, rewrites the HP
 * text once per second. currentPlaneDic is shared by Start, SetPlaneGrid and the slot click
 * handlers. Move slides the card between the Left, Center and Right offsets with a TweenPosition.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;

public class CVList : MonoBehaviour
{
    /// <summary>
    /// Tween endpoints for Move, 640 units either side of the center position.
    /// </summary>
    Vector3 Left = new Vector3(-640, 0, 0);
    Vector3 Center = new Vector3(0, 0, 0);
    Vector3 Right = new Vector3(640, 0, 0);

    [HideInInspector]
    public int CVId;
    [HideInInspector]
    public int CVProduceId;
    [HideInInspector]
    public int CVBianduiId = -1;

    public UILabel CVNameLabel;
    public GameObject CVHeadObj;

    public UISprite CVPinZhiSpr;
    public UISprite CVPinZhiDi;
    public UISprite CVBianduiSpr;

    /// <summary>
    /// Copied from Init's index argument; stays -1 when the caller passes none.
    /// </summary>
    [HideInInspector]
    public int curIndex = -1;

    public UILabel CVStateLabel;

    public UILabel CurLvLabel;
    public UILabel CurHpValueLab;
    public UISlider CurHpSlider;
    public UISprite CurHpSliderBgSpr;
    public UILabel CurFirePowerLab;
    public UISlider CurFirePowerSlider;

    public UIButton CureAddHpBtn;

    private int curPinZhi = -1;

    private int curCVProduceId = -1;
    private int curCVState = -1;

    public GameObject CVPanel;
    public GameObject CVHPPanel;

    public GameObject PlaneInfoObj;
    public UITexture Plane1_Head;
    public UILabel Plane1_Lv;
    public GameObject Plane1_Null;
    public UISprite Plane1_Kuang;

    public UISprite Plane1_Bg;

    public GameObject Plane1StarLv;
    public GameObject Plane1RedPoint;

    public UITexture Plane2_Head;
    public UILabel Plane2_Lv;
    public GameObject Plane2_Null;
    public UISprite Plane2_Kuang;
    public UISprite Plane2_Bg;
    public GameObject Plane2StarLv;
    public GameObject Plane2RedPoint;

    public UITexture Plane3_Head;
    public UILabel Plane3_Lv;
    public GameObject Plane3_Null;
    public UISprite Plane3_Kuang;
    public UISprite Plane3_Bg;
    public GameObject Plane3StarLv;
    public GameObject Plane3RedPoint;
    
    public CVBasicInfoUI BasisInfoUI;

    public TweenPosition Tp;
    public UIScrollView ScrollViewPanel;
    /// <summary>
    /// Set only by Init, and kept as the carrier handed to CVBaseUI and read for the equipment
    /// red-dot check.
    /// </summary>
    private S2CAirCraftCarrier tempCV;
    private ExlRow templine;
    private int curCVLv;
    private long curCVExp;
    private string detailStr;
    private Texture bannerTexture;
    private int maxHp;
    private int curCVHealth;
    private int curCVTotalZhiHuiLi;
    /// <summary>
    /// Chosen from the carrier state in UpdateCV and cleared by Update once needTime is -1; while
    /// true, Update polls HP once per second.
    /// </summary>
    private bool isInAutoHealth;
    private int curRecoverHP;
    /// <summary>
    /// Throttle for the HP poll in Update. It starts at 0, so the first poll after recovery begins
    /// runs on the next frame; later polls are delayFormatTime (1 second, real time) apart.
    /// </summary>
    private float nextFormatTime;
    private float delayFormatTime=1f;
    /// <summary>
    /// Replaced by every UpdateCV and UpdateFirePowerValue call. Update reads currentHp and
    /// needTime from whichever object was stored last.
    /// </summary>
    private S2CAirCraftCarrier tempCVInfo;

    /// <summary>
    /// Keyed by plane grid id (1 to 3). Start seeds placeholders so the click handlers can index
    /// the keys before any server grid arrives; SetPlaneGrid overwrites entries.
    /// </summary>
    Dictionary<int, PBPlaneInfo> currentPlaneDic = new Dictionary<int, PBPlaneInfo>();
    PBPlaneInfo plane1_Info = new PBPlaneInfo();
    PBPlaneInfo plane2_Info = new PBPlaneInfo();
    PBPlaneInfo plane3_Info = new PBPlaneInfo();

    /// <summary>
    /// Remembered texture paths, so DownLoadAssetCallback can tell which slot a finished download
    /// belongs to.
    /// </summary>
    string _CurrCVHeadTexture = string.Empty;
    string _CurrPlane1Head = string.Empty;
    string _CurrPlane2Head = string.Empty;
    string _CurrPlane3Head = string.Empty;

    bool isFirst = true;

    /// <summary>
    /// If the card is disabled while the equipment view is open, re-enabling it restores that view
    /// and rebuilds the equipment column for the current carrier.
    /// </summary>
    void OnEnable()
    {
        isFirst = true;
        if(isOpenEquip)
        {
            PlaneGO.SetActive(false);
            Equipment.SetActive(true);
            PlaneOrEquipBtnLab.text = ExlDataMgr.GetText(2000675);
            Equipment.GetComponent<ACEquipmentColumnPanel>().InitColumn(CVProduceId);
        }
    }

    void OnDisable()
    {
        isFirst = false;
    }

    // Use this for initialization
    void Start()
    {
        // The ContainsKey guards matter because Dictionary.Add throws on a duplicate key, and
        // SetPlaneGrid may already have added grids 1 to 3 if Init ran before Start.
        if (!currentPlaneDic.ContainsKey(1))
        {
            currentPlaneDic.Add(1, plane1_Info);
        }
        if (!currentPlaneDic.ContainsKey(2))
        {
            currentPlaneDic.Add(2, plane2_Info);
        }
        if (!currentPlaneDic.ContainsKey(3))
        {
            currentPlaneDic.Add(3, plane3_Info);
        }
    }

    /// <summary>
    /// Order matters here. The star prefab must be loaded before UpdateCV, because UpdateCV reaches
    /// SetPlaneStar through SetPlaneGrid. UpdateCV must also run before UpdateFirePowerValue, since
    /// the latter is passed tempCVInfo, which UpdateCV sets to cv. openType 1 lets SortTable
    /// reposition the panels and routes ShowDes to CVBaseUI; openType 2 routes ShowDes to
    /// CVMainCityPanel.
    /// </summary>
    public void Init(S2CAirCraftCarrier cv, int index = -1, int openType = 1)
    {
        GameDebug.Log("----------------server max hp : " + cv.maxHp);
        curOpenType = openType;

        curIndex = index;
        tempCV = cv;
        ExlRow line = ExlDataMgr.CVData.GetRowById(cv.infoId);
        templine = line;

        // Loaded once and cached in the field. GetFreeStarSpr instantiates it whenever the star
        // pool has no inactive sprite.
        if (starSprPrefab == null)
        {
            starSprPrefab = GameAssetCache.LoadPrefab("Prefabs/Factory/AirPlaneStarspr") as GameObject;
        }

        

        CVId = cv.infoId;
        CVProduceId = cv.produceId;

        // Reset to white first, because SetLv recolors the backdrop only for qualities 2 to 6. Any
        // other quality keeps white instead of the previous carrier's color.
        CVPinZhiDi.color = Color.white;

        // When no table row exists, the name, model, description and stars are left as they were.
        // HP, state and plane slots are still refreshed through UpdateCV below.
        if (line != null)
        {
            CVNameLabel.text = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_CVData.CVName).ToString());

            setShipShowModel(line.GetRowField(ExlField_CVData.BodyRes).ToString());

            detailStr = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_CVData.CVDescription).ToString());
            BasisInfoUI.SetStarByQualityOld(int.Parse(line.GetRowField(ExlField_CVData.CVQuality_New).ToString()));
            BasisInfoUI.SetExpSlider(cv, line);
            SetLv(cv.colorQuality);

            CVNameLabel.color = Game.DockMgr.GetQualityColor(cv.colorQuality);
            CurLvLabel.color = Game.DockMgr.GetQualityColor(cv.colorQuality);   

        }

        UpdateCV(cv);

        // Plane slots are shown only once the aircraft factory is unlocked. With openType 1,
        // SortTable also moves the HP panel down (-490) to make room or up (-300) when the slots
        // are hidden.
        if (Game.CityMgr.ChechUnlockByType(BuildingType.AircraftFactory))
        {
            PlaneInfoObj.SetActive(true);
            if(curOpenType ==1)
                SortTable(true);
        }
        else
        {
            PlaneInfoObj.SetActive(false);
            if(curOpenType ==1)
               SortTable(false);
        }

        if (CVBaseUI.Instane != null)
        {
            CVBaseUI.Instane.SetInfoShow(tempCV, true,this);
        }
        // Starting the slider from 0 makes Update animate it up to the new ratio each time a
        // carrier is loaded.
        FireSlider.value = 0;
        UpdateFirePowerValue(tempCVInfo);

        // Every Init returns to the plane view with the equipment view closed. The red dot is
        // cleared here and then recomputed below.
        Equipment.SetActive(false);
        PlaneGO.SetActive(true);
        PlaneOrEquipBtnLab.text = ExlDataMgr.GetText(2000665);
        isOpenEquip = false;
        RedDot.SetActive(false);

        RedDot.SetActive(false);
        // The equipment red dot lights if any unlocked slot has a suitable item somewhere in the
        // inventory (hasSuitableItem) that this carrier has not yet been judged to have in that slot (isJudgedInSlot).
        // Slots run from 1 to the number of thresholds reached.
        int numByLevel = GetFieldNumByLevel(tempCV.level);
        for (int place = 1; place <= numByLevel; place++)
        {
            bool hasSuitableItem = Game.CVMgr.EquipRedDotJudgmentByPlaceInAllItem(place, tempCV.level);
            bool isJudgedInSlot = Game.CVMgr.EquipRedDotJudgmentByPlace(tempCV.produceId,place);
            if (hasSuitableItem==true&&isJudgedInSlot==false)
            {
               RedDot.SetActive(true);
            }
        }

        // Makes the NGUI panel rebuild its draw calls after the widget changes above.
        if (ScrollViewPanel != null)
        {
            ScrollViewPanel.panel.Refresh();
        }
        
    }

    private GameObject _shipShowModel = null;
    /// <summary>
    /// Set by Update when the firepower slider reaches its target, which ends that animation.
    /// </summary>
    private bool flag1 = false;
    private ShipShowModel show = null;
    /// <summary>
    /// 0 until Init stores the caller's openType.
    /// </summary>
    private int curOpenType = 0;
    /// <summary>
    /// Last aircraft-factory level threshold read by CheckPlaneFatoryBuildOpen.
    /// </summary>
    private int _level;
    /// <summary>
    /// Loads the ShipShowModel prefab once and instantiates a single copy under CVHeadObj, or under
    /// this object when CVHeadObj is unset. Later calls reuse that copy and only re-Init it with
    /// the new body resource.
    /// </summary>
    void setShipShowModel(string resId)
    {
        if(_shipShowModel == null)
        {
            _shipShowModel = GameAssetCache.LoadPrefab("Prefabs/Model/Ship/ShipShowModel") as GameObject;
        }

        if(show == null)
        {
            GameObject showObj = NGUITools.AddChild(CVHeadObj == null ? gameObject : CVHeadObj, _shipShowModel);
            show = showObj.GetComponent<ShipShowModel>();
        }

        if(show != null)
        {
            show.Init(resId);
        }
    }
    
    public GameObject Equipment;
    public GameObject PlaneGO;
    /// <summary>
    /// Tracks which of the two views is showing. OpenEquipmentInfo toggles it, Init resets it to
    /// false, and OnEnable reads it.
    /// </summary>
    private bool isOpenEquip = false;
    public UILabel PlaneOrEquipBtnLab;

    /// <summary>
    /// Counts how many thresholds in GameConfig row 190, Arg3 (a '|'-separated list of levels) the
    /// given level meets; each entry must parse as an integer. Order is not assumed, since every
    /// entry is compared on its own. Example: "5|10|20" at level 12 gives 2, so equipment slots 1
    /// and 2 are checked in Init.
    /// </summary>
    int GetFieldNumByLevel(int level)
    {
        string[] equiplimit = ExlField_GameConfig.GetArg3(190).Split('|');
        int number = 0;
        for (int index = 0; index < equiplimit.Length; index++)
        {
            if (level >= int.Parse(equiplimit[index]))
                number++;
        }
        return number;
    }
    /// <summary>
    /// Callback for asynchronous texture downloads. The finished asset name is compared
    /// case-insensitively with each slot's current head path, and every matching slot reloads the
    /// texture. The method passes itself again, so a later download of the same asset is also
    /// picked up. Null or empty names are ignored.
    /// </summary>
    private void DownLoadAssetCallback(string assetName)
    {
        if (string.IsNullOrEmpty(assetName))
        {
            return ;
        }

        assetName = assetName.ToLower();

        if (_CurrPlane1Head.ToLower() == assetName)
        {
            Plane1_Head.mainTexture = GameAssetCache.LoadTexture(_CurrPlane1Head, true, true, true, true, true, null, new DownLoadEndCallback(DownLoadAssetCallback));
        }

        if (_CurrPlane2Head.ToLower() == assetName)
        {
            Plane2_Head.mainTexture = GameAssetCache.LoadTexture(_CurrPlane2Head, true, true, true, true, true, null, new DownLoadEndCallback(DownLoadAssetCallback));
        }

        if (_CurrPlane3Head.ToLower() == assetName)
        {
            Plane3_Head.mainTexture = GameAssetCache.LoadTexture(_CurrPlane3Head, true, true, true, true, true, null, new DownLoadEndCallback(DownLoadAssetCallback));
        }
    }

    /// <summary>
    /// Refreshes everything that depends on live carrier data. The displayed maximum comes from
    /// CVMgr.GetCVHpByCvId, not from the server maxHp, which is only logged. HP is clamped to that
    /// maximum: currentHp 1200 with max 1000 shows 1000 / 1000 and a full slider.
    /// </summary>
    public void UpdateCV(S2CAirCraftCarrier newCV)
    {
        tempCVInfo = newCV;
        curCVProduceId = newCV.produceId;
        curCVLv = newCV.level;
        CurLvLabel.text = ExlDataMgr.GetText(2000173) + curCVLv;
        // Resets the bar to the normal sprite on every update; only a paused recovery switches it
        // to the alternate sprite below.
        CurHpSliderBgSpr.spriteName = "TY_jindutiao5";
        curCVHealth = newCV.currentHp;
        maxHp = Game.CVMgr.GetCVHpByCvId(newCV);
        if (curCVHealth > maxHp)
        {
            curCVHealth = maxHp;
        }
        GameDebug.Log("======================server max hp : " + newCV.maxHp);
        CurHpValueLab.text = string.Format("{0}{1}{2}{3}", ExlDataMgr.GetText(1317), GameCoinUtil.ToQianFenHaoString(curCVHealth), " / ",GameCoinUtil.ToQianFenHaoString(maxHp));
        CurHpSlider.value = curCVHealth*1.0f / (maxHp*1.0f);
        BasisInfoUI.SetExpSlider(newCV, ExlDataMgr.CVData.GetRowById(newCV.infoId));
        curCVState = newCV.state;

        // States not listed in either branch leave isInAutoHealth at its previous value.
        if(curCVState == (int)CVState.CS_NONE || curCVState == (int)CVState.CS_HEALTH 
            || curCVState == (int)CVState.CS_PAUSE_HEALTH)
        {
            isInAutoHealth = false;
        }
        else if(curCVState == (int)CVState.CS_RECOVERING || curCVState == (int)CVState.CS_PAUSE_RECOVER || curCVState == (int)CVState.CS_AUTO_REPAIR)
        {
            isInAutoHealth = true;
        }

        // The heal button is hidden first and shown only while HP is below max and the state is
        // not CS_HEALTH.
        CureAddHpBtn.gameObject.SetActive(false);
        if (curCVHealth < maxHp && curCVState != (int)CVState.CS_HEALTH)
        {
            CureAddHpBtn.gameObject.SetActive(true);
            if (curCVState == (int)CVState.CS_PAUSE_RECOVER)
            {
                CurHpSliderBgSpr.spriteName = "TY_jindutiao4";
            }
        }
        // The base command value is rebuilt from the table for this carrier id and level before
        // SetAddProfileValue adds boosts on top. Without this reset, boosts would pile up with
        // each UpdateCV call.
        int zhihuili = ExlField_CVData.GetCommandRealValue(newCV.infoId, newCV.level);
        curCVTotalZhiHuiLi = zhihuili;

        SetAddProfileValue();

        curCVExp = newCV.exp;
        CVBianduiId = newCV.formationId;

        if (CVStateLabel != null)
        {
            CVStateLabel.gameObject.SetActive(true);
            CVStateLabel.text = Game.CVMgr.GetStateLabelText(newCV);
            CVStateLabel.color = Game.CVMgr.GetStateLabelColor(newCV);
        }

        SetPlaneGrid(newCV.battlePlane);

        // Invoke finds the method by its string name, so renaming LaterCVInfo breaks this call
        // silently. Each UpdateCV call schedules one more call 0.3 seconds later.
        Invoke("LaterCVInfo", 0.3f);

    }

    /// <summary>
    /// Only sets the target ratio fireValue = curPower / allPower, and raises isChange so Update
    /// animates the slider toward it. The previous curPower is kept in lastPower. With zero current
    /// power, the tip is shown in place of the power view and the raw 0 is printed without the
    /// thousands formatting.
    /// </summary>
    public void UpdateFirePowerValue(S2CAirCraftCarrier newCV)
    {
        tempCVInfo = newCV;

        lastPower = curPower;

        allPower = Game.CVMgr.GetAllFirePower(tempCVInfo);

        curPower = Game.CVMgr.GetCurFirePower(tempCVInfo);

        fireValue = curPower / allPower;

        isChange = true;
        if (curPower == 0)
        {
            FirePowerLable.text = ExlDataMgr.GetText(5040) + ": " + curPower + "/" + GameCoinUtil.ToQianFenHaoString((long)allPower);
            if (AllFirePowerView.activeSelf)
            {
                AllFirePowerView.SetActive(false);
            }
            PowerTip.SetActive(true);
        }
        else
        {
            FirePowerLable.text = ExlDataMgr.GetText(5040) + ": " + GameCoinUtil.ToQianFenHaoString((long)curPower) + " / " + GameCoinUtil.ToQianFenHaoString((long)allPower);
            if (!AllFirePowerView.activeSelf)
            {
                AllFirePowerView.SetActive(true);
            }
            PowerTip.SetActive(false);
        }
    }

    /// <summary>
    /// Plane firepower is attack at that level, times start count, times the table's Fire field;
    /// Fire defaults to 1 when the AirPlane row is missing. Example: attack 100, count 3, Fire 2
    /// gives 600.
    /// </summary>
    public float GetAirPower(int id, int level)
    {
        float attack = ExlField_AirPlane.GetAirPlaneAttack(id, level);
        float count = ExlField_AirPlane.GetPlaneStartCount(id);

        ExlRow air = ExlDataMgr.AirPlane.GetRowById(id);
        float fire = 1;
        if (air != null)
        {
            fire = (float)air.GetRowField(ExlField_AirPlane.Fire);
        }

        float all = attack*count* fire;
        return all;
    }

    /// <summary>
    /// Runs 0.3 seconds after UpdateCV and hands this card's GameObject to CVBaseUI, if that screen
    /// exists.
    /// </summary>
    void LaterCVInfo()
    {
        if (CVBaseUI.Instane != null)
        {
            CVBaseUI.Instane.LaterInitCVInfo(gameObject);
        }

    }

    private float curPower = 0;
    private float allPower = 0;
    private float lastPower;
    public UISlider FireSlider;
    private float fireValue = 0;
    public UILabel FirePowerLable = null;
    public GameObject PowerTip = null;
    public GameObject AllFirePowerView = null;

    /// <summary>
    /// Raised by UpdateFirePowerValue and cleared by Update once the slider reaches fireValue.
    /// </summary>
    private bool isChange = true;

    /// <summary>
    /// Moves the firepower slider 0.05 per frame toward fireValue, so the speed depends on frame
    /// rate. Example: going from 0 to 0.23 shows 0.05, 0.10, 0.15 and 0.20, then 0.25 overshoots
    /// and is clamped to 0.23 on the fifth frame. When the value already equals the target, the
    /// else branch steps down and clamps back in one frame.
    /// </summary>
    void Update()
    {
        if (isChange)
        {
            if (FireSlider.value < fireValue)
            {
                FireSlider.value = FireSlider.value + 0.05f;
                if (FireSlider.value >= fireValue)
                {
                    FireSlider.value = fireValue;
                    flag1 = true;
                }
            }
            else
            {
                FireSlider.value = FireSlider.value - 0.05f;
                if (FireSlider.value <= fireValue)
                {
                    FireSlider.value = fireValue;
                    flag1 = true;
                }
            }
            if (flag1)
            {
                isChange = false;
                flag1 = false;
            }
        }

        
        // Polls at most once per second using real time, so it keeps running when Time.timeScale
        // is 0.
        if (isInAutoHealth)
        {
            if (Time.realtimeSinceStartup > nextFormatTime)
            {
                nextFormatTime = Time.realtimeSinceStartup + delayFormatTime;
                curRecoverHP = tempCVInfo.currentHp;
                if (curRecoverHP > maxHp)
                {
                    curRecoverHP = maxHp;
                }
                if (isInAutoHealth && tempCVInfo.needTime == -1)
                {
                    //这种情况下血量应该已经满血了，有时候为什么计算的min可能还没恢复，所以强制关闭以及刷新
                    CureAddHpBtn.gameObject.SetActive(false);
                    CurHpValueLab.text = string.Format("{0}{1}{2}{3}", ExlDataMgr.GetText(1317), GameCoinUtil.ToQianFenHaoString(curRecoverHP),
                        " / ", GameCoinUtil.ToQianFenHaoString(maxHp));
                    CurHpSliderBgSpr.spriteName = "TY_jindutiao5";
                    isInAutoHealth = false;
                }
                else
                {

                    // A paused recovery shows a time estimate in place of the HP numbers: missing
                    // HP is divided, as an integer, by GameConfig row 73, Arg1, and the result is
                    // passed to ToSmartTimeFormatString. Example: max 1000, current 400, Arg1 50
                    // gives 600 / 50 = 12.
                    if (curCVState == (int)CVState.CS_PAUSE_RECOVER)
                    {
                        int min = (maxHp - curRecoverHP) / int.Parse(ExlField_GameConfig.GetArg1(73));
                        if (maxHp - curRecoverHP <= 0)
                        {
                            min = 0;
                        }
                        CurHpValueLab.text = string.Format(ExlDataMgr.GetText(1317) + ExlDataMgr.GetText(5019), DateTimeExtend.ToSmartTimeFormatString(min));
                    }
                    else
                    {
                        CurHpValueLab.text = string.Format("{0}{1}{2}{3}", ExlDataMgr.GetText(1317), GameCoinUtil.ToQianFenHaoString(curRecoverHP),
                            " / ", GameCoinUtil.ToQianFenHaoString(maxHp));
                    }
                    CurHpSlider.value = curRecoverHP * 1.0f / (maxHp * 1.0f);
                }
            }
        }
        
    }

    /// <summary>
    /// Sets only the local y of the three panels and keeps x and z. CVPanel gets -335 in both
    /// branches. The HP panel gets -490 with plane slots shown and -300 without them; the plane
    /// info object gets -270 or -269.
    /// </summary>
    void SortTable(bool isActive)
    {
        if (isActive)
        {
            if (CVPanel != null)
            {
                Vector3 pos = new Vector3(CVPanel.transform.localPosition.x, -335f, CVPanel.transform.localPosition.z);
                CVPanel.transform.localPosition = pos;
            }
            if (CVHPPanel != null)
            {
                Vector3 pos = new Vector3(CVHPPanel.transform.localPosition.x, -490, CVHPPanel.transform.localPosition.z);
                CVHPPanel.transform.localPosition = pos;
            }

            if (PlaneInfoObj != null)
            {
                Vector3 pos = new Vector3(PlaneInfoObj.transform.localPosition.x, -270, PlaneInfoObj.transform.localPosition.z);
                PlaneInfoObj.transform.localPosition = pos;
            }
        }
        else
        {
            if (CVPanel != null)
            {
                Vector3 pos = new Vector3(CVPanel.transform.localPosition.x, -335f, CVPanel.transform.localPosition.z);
                CVPanel.transform.localPosition = pos;
            }
            if (CVHPPanel != null)
            {
                Vector3 pos = new Vector3(CVHPPanel.transform.localPosition.x, -300, CVHPPanel.transform.localPosition.z);
                CVHPPanel.transform.localPosition = pos;
            }

            if (PlaneInfoObj != null)
            {
                Vector3 pos = new Vector3(PlaneInfoObj.transform.localPosition.x, -269, PlaneInfoObj.transform.localPosition.z);
                PlaneInfoObj.transform.localPosition = pos;
            }
        }
    }

    /// <summary>
    /// Checks the three special-boost slots of the carrier's table row. An id of -1 means no boost,
    /// and ids of 200 or more are skipped, as the existing comment says. When the RoleBoosts row is
    /// missing, attribute id 0 is passed on. Only attributes that AddValueByAttId knows change
    /// anything.
    /// </summary>
    void SetAddProfileValue()
    {
        if (templine != null)
        {
            int roleBoostId1 = (int)templine.GetRowField(ExlField_CVData.SpecialBoostID_1);
            if (roleBoostId1 != -1 && roleBoostId1 < 200)//200是一个特殊的无限强化值,读表加成
            {
                ExlRow role1 = ExlDataMgr.RoleBoosts.GetRowById(roleBoostId1);
                int role1AttId = 0;
                if (role1 != null)
                {
                    role1AttId = (int)role1.GetRowField(ExlField_RoleBoosts.AttributeID);
                }
                int role1Value = (int)templine.GetRowField(ExlField_CVData.SpecialBoostVal_1);
                AddValueByAttId(role1AttId, role1Value);
            }
            int roleBoostId2 = (int)templine.GetRowField(ExlField_CVData.SpecialBoostID_2);
            if (roleBoostId2 != -1 && roleBoostId2 < 200)
            {
                ExlRow role1 = ExlDataMgr.RoleBoosts.GetRowById(roleBoostId2);
                int role1AttId = 0;
                if (role1 != null)
                {
                    role1AttId = (int)role1.GetRowField(ExlField_RoleBoosts.AttributeID);
                }
                int role1Value = (int)templine.GetRowField(ExlField_CVData.SpecialBoostVal_2);
                AddValueByAttId(role1AttId, role1Value);
            }
            int roleBoostId3 = (int)templine.GetRowField(ExlField_CVData.SpecialBoostID_3);
            if (roleBoostId3 != -1 && roleBoostId3 < 200)
            {
                ExlRow role1 = ExlDataMgr.RoleBoosts.GetRowById(roleBoostId3);
                int role1AttId = 0;
                if (role1 != null)
                {
                    role1AttId = (int)role1.GetRowField(ExlField_RoleBoosts.AttributeID);
                }
                int role1Value = (int)templine.GetRowField(ExlField_CVData.SpecialBoostVal_3);
                AddValueByAttId(role1AttId, role1Value);
            }
        }
    }

    /// <summary>
    /// States 1 and 4 slide the card into Center and end in MoveOver, which activates it. States 2
    /// and 3 slide it out to Right or Left and end in MoveOverOther, which deactivates it. States
    /// 101 and 102 do not move the card but still finish through MoveOver. Any other value keeps
    /// the tween's previous endpoints and callback. BackPanel is opened for the whole tween and
    /// closed by either finish method.
    /// </summary>
    public void Move(int state)
    {
        if (Tp == null)
            return;

        switch (state)
        {
            case 1:
                Tp.from = Left;
                Tp.to = Center;
                Tp.callWhenFinished = "MoveOver";
                break;
            case 2:
                Tp.from = Center;
                Tp.to = Right;
                Tp.callWhenFinished = "MoveOverOther";
                break;
            case 3:
                Tp.from = Center;
                Tp.to = Left;
                Tp.callWhenFinished = "MoveOverOther";
                break;
            case 4:
                Tp.from = Right;
                Tp.to = Center;
                Tp.callWhenFinished = "MoveOver";
                break;
            case 101:
                Tp.from = Center;
                Tp.to = Center;
                Tp.callWhenFinished = "MoveOver";
                break;
            case 102:
                Tp.from = Right;
                Tp.to = Right;
                Tp.callWhenFinished = "MoveOver";
                break;
        }
        BackPanel.Open();
        // callWhenFinished is a method name sent to eventReceiver, so MoveOver and MoveOverOther
        // must keep their names and stay on this object.
        Tp.eventReceiver = gameObject;
        Tp.ResetToBeginning();
        Tp.PlayForward();
    }

    void MoveOver()
    {
        BackPanel.Close();
        if (!this.gameObject.activeSelf)
        {
            this.gameObject.SetActive(true);
        }
    }

    void MoveOverOther()
    {
        BackPanel.Close();
        if (this.gameObject.activeSelf)
        {
            this.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Only TYPE_COMMAND is handled; it adds to the command total that the deploy window receives.
    /// Other attribute ids are ignored.
    /// </summary>
    void AddValueByAttId(int attributeId, int val)
    {
        switch (attributeId)
        {
            case (int)ProfessionalEnum.TYPE_COMMAND:

                curCVTotalZhiHuiLi += val;

                break;
        }
    }

    #region Plane

    /// <summary>
    /// Merges the server grid into currentPlaneDic, then redraws all three slots. A grid entry with
    /// null info becomes a placeholder with plane_id 0, which means empty. Grid ids other than 1 to
    /// 3 are stored but never drawn. Each slot is first reset to the empty look. If a slot's
    /// plane_id is non-zero but has no AirPlane table row, it keeps that reset look while still
    /// counting as filled.
    /// </summary>
    void SetPlaneGrid(List<PBIntPlaneInfo> planegrid)
    {
        foreach (PBIntPlaneInfo info in planegrid)
        {
            if (info.info == null)
            {
                PBPlaneInfo tempinfo = new PBPlaneInfo();
                tempinfo.plane_id = 0;
                // The indexer adds the key or overwrites it, so no ContainsKey check is needed on
                // this path.
                currentPlaneDic[info.gridId] = tempinfo;
            }
            else
            {
                if (currentPlaneDic.ContainsKey(info.gridId))
                {
                    currentPlaneDic[info.gridId] = info.info;
                }
                else
                {
                    currentPlaneDic.Add(info.gridId, info.info);
                }
            }
        }

        Plane1_Lv.gameObject.SetActive(false);
        Plane2_Lv.gameObject.SetActive(false);
        Plane3_Lv.gameObject.SetActive(false);

        Plane1_Head.mainTexture = GameAssetCache.LoadTexture("a0", true, true, true, true, true, null);
        Plane2_Head.mainTexture = GameAssetCache.LoadTexture("a0", true, true, true, true, true, null);
        Plane3_Head.mainTexture = GameAssetCache.LoadTexture("a0", true, true, true, true, true, null);
        Plane1_Bg.color = Color.white;
        Plane1_Null.SetActive(true);

        Plane2_Bg.color = Color.white;
        Plane2_Null.SetActive(true);

        Plane3_Bg.color = Color.white;
        Plane3_Null.SetActive(true);

        if (currentPlaneDic.ContainsKey(1))
        {
            if (currentPlaneDic[1].plane_id != 0)
            {
                // The slot's info is replaced with the server object, which OnClickDeplayPlaneBtn1
                // may later pass to the deploy window.
                plane1_Info = currentPlaneDic[1];
                ExlRow plane1 = ExlDataMgr.AirPlane.GetRowById(plane1_Info.plane_id);
                if (plane1 != null)
                {
                    int tempqua = (int)plane1.GetRowField(ExlField_AirPlane.PlaneQuality);
                    _CurrPlane1Head = ExlField_AirPlane.GetChipRes(plane1_Info.plane_id);
                    Plane1_Head.mainTexture = GameAssetCache.LoadTexture(_CurrPlane1Head, true, true, true, true, true, null, new DownLoadEndCallback(DownLoadAssetCallback));
                    Plane1_Lv.gameObject.SetActive(true);
                    Plane1_Lv.text = ExlDataMgr.GetText(2000173) + currentPlaneDic[1].level;

                   
                    Plane1_Lv.color = AirItemList.GetqualityLineIcon( tempqua);
                    Plane1_Bg.color = AirItemList.GetqualityLineIcon((int)plane1.GetRowField(ExlField_AirPlane.PlaneQuality));
                    Plane1_Null.SetActive(false);

                    int starCount = (int)plane1.GetRowField(ExlField_AirPlane.PlaneStart);
                    SetPlaneStar(1, starCount);

                    // A filled slot never shows the red point.
                    Plane1RedPoint.gameObject.SetActive(false);
                }
            }
            else
            {
                // Empty slot: a fresh placeholder replaces the old info, and the star row is
                // cleared.
                plane1_Info = new PBPlaneInfo();
                Plane1_Null.SetActive(true);
                Plane1_Lv.gameObject.SetActive(false);
                Plane1_Head.mainTexture = GameAssetCache.LoadTexture("null", true, true, true, true, true, null);
                Plane1_Bg.color = Color.white;
                if (Plane1StarLv.transform.childCount > 0)
                {
                    NGUITools.ClearChildren(Plane1StarLv.transform, false);
                }

                // The red point shows when the CVBase building level reaches GameConfig row 161,
                // Arg1, or otherwise when the player owns any plane at all.
                if (Game.CityMgr.BuildLevel(BuildingType.CVBase) >= int.Parse(ExlField_GameConfig.GetArg1(161)))
                {
                    Plane1RedPoint.gameObject.SetActive(true);
                }
                else if (HaveEmptAir())//有没有出战的飞机出现小红点
                {
                    Plane1RedPoint.gameObject.SetActive(true);
                }

                else
                {
                    Plane1RedPoint.gameObject.SetActive(false);
                }
            }
            
        }

        if (currentPlaneDic.ContainsKey(2))
        {
            if (currentPlaneDic[2].plane_id != 0)
            {
                // Same steps as slot 1, for grid 2.
                plane2_Info = currentPlaneDic[2];
                ExlRow plane2 = ExlDataMgr.AirPlane.GetRowById(plane2_Info.plane_id);
                if (plane2 != null)
                {
                    int tempqua = (int)plane2.GetRowField(ExlField_AirPlane.PlaneQuality);
                    _CurrPlane2Head = ExlField_AirPlane.GetChipRes(plane2_Info.plane_id);
                    Plane2_Head.mainTexture = GameAssetCache.LoadTexture(_CurrPlane2Head, true, true, true, true, true, null, new DownLoadEndCallback(DownLoadAssetCallback));
                    Plane2_Lv.gameObject.SetActive(true);

                    Plane2_Lv.text = ExlDataMgr.GetText(2000173) + currentPlaneDic[2].level;
                    Plane2_Lv.color = AirItemList.GetqualityLineIcon(tempqua);
                    Plane2_Bg.color = AirItemList.GetqualityLineIcon((int)plane2.GetRowField(ExlField_AirPlane.PlaneQuality));

                    Plane2_Null.SetActive(false);

                    int starCount = (int)plane2.GetRowField(ExlField_AirPlane.PlaneStart);
                    SetPlaneStar(2, starCount);

                    Plane2RedPoint.gameObject.SetActive(false);
                }

                
            }
            else
            {
                plane2_Info = new PBPlaneInfo();
                Plane2_Null.SetActive(true);
                Plane2_Lv.gameObject.SetActive(false);
                Plane2_Head.mainTexture = GameAssetCache.LoadTexture("null", true, true, true, true, true, null);
                Plane2_Bg.color = Color.white;
                if (Plane2StarLv.transform.childCount > 0)
                {
                    NGUITools.ClearChildren(Plane2StarLv.transform, false);
                }

                if (Game.CityMgr.BuildLevel(BuildingType.CVBase) >= int.Parse(ExlField_GameConfig.GetArg1(161)))
                {
                    Plane2RedPoint.gameObject.SetActive(true);
                }
                else if (HaveEmptAir())//有没有出战的飞机出现小红点
                {
                    Plane2RedPoint.gameObject.SetActive(true);
                }

                else
                {
                    Plane2RedPoint.gameObject.SetActive(false);
                }
            }
        }

        if (currentPlaneDic.ContainsKey(3))
        {
            if (currentPlaneDic[3].plane_id != 0)
            {
                // Same steps as slot 1, for grid 3.
                plane3_Info = currentPlaneDic[3];
                ExlRow plane3 = ExlDataMgr.AirPlane.GetRowById(plane3_Info.plane_id);
                if (plane3 != null)
                {
                    int tempqua = (int)plane3.GetRowField(ExlField_AirPlane.PlaneQuality);
                    _CurrPlane3Head = ExlField_AirPlane.GetChipRes(plane3_Info.plane_id);
                    Plane3_Head.mainTexture = GameAssetCache.LoadTexture(_CurrPlane3Head, true, true, true, true, true, null, new DownLoadEndCallback(DownLoadAssetCallback));
                    Plane3_Lv.gameObject.SetActive(true);

                    Plane3_Lv.text = ExlDataMgr.GetText(2000173) + currentPlaneDic[3].level;
                    Plane3_Lv.color = AirItemList.GetqualityLineIcon(tempqua);
                    Plane3_Bg.color = AirItemList.GetqualityLineIcon((int)plane3.GetRowField(ExlField_AirPlane.PlaneQuality));

                    Plane3_Null.SetActive(false);

                    int starCount = (int)plane3.GetRowField(ExlField_AirPlane.PlaneStart);
                    SetPlaneStar(3, starCount);

                    Plane3RedPoint.gameObject.SetActive(false);
                }
            }
            else
            {
                plane3_Info = new PBPlaneInfo();
                Plane3_Null.SetActive(true);
                Plane3_Lv.gameObject.SetActive(false);
                Plane3_Head.mainTexture = GameAssetCache.LoadTexture("null", true, true, true, true, true, null);
                Plane3_Bg.color = Color.white;
                if (Plane3StarLv.transform.childCount > 0)
                {
                    NGUITools.ClearChildren(Plane3StarLv.transform, false);
                }

                if (Game.CityMgr.BuildLevel(BuildingType.CVBase) >= int.Parse(ExlField_GameConfig.GetArg1(161)))
                {
                    Plane3RedPoint.gameObject.SetActive(true);
                }
                else if (HaveEmptAir())//有没有出战的飞机出现小红点
                {
                    Plane3RedPoint.gameObject.SetActive(true);
                }

                else
                {
                    Plane3RedPoint.gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// True whenever AirPlaneMgr's AirPlaneList has any entry; it does not check whether those
    /// planes are already deployed.
    /// </summary>
    bool HaveEmptAir()
    {
        if (Game.AirPlaneMgr.AirPlaneList.Count > 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Draws qua stars for the given slot, centered on the row at 32-unit spacing: x = -16 × (qua −
    /// 1) + 32 × i. Example: 3 stars sit at -32, 0 and 32; 1 star sits at 0. Old stars are
    /// deactivated first so the pool can reuse them.
    /// </summary>
    void SetPlaneStar(int grid, int qua)
    {
        if (grid == 1)
        {
            ClearChild(Plane1StarLv);
        }
        else if (grid == 2)
        {
            ClearChild(Plane2StarLv);
        }
        else if (grid == 3)
        {
            ClearChild(Plane3StarLv);
        }
        int level = 0; 
        for (int i = 0; i < qua; i++)
        {
            {
                GameObject tempSprObj = null;
                if (grid == 1)
                {
                    tempSprObj = GetFreeStarSpr(Plane1StarLv);
                }
                else if (grid == 2)
                {
                    tempSprObj = GetFreeStarSpr(Plane2StarLv);
                }
                else if (grid == 3)
                {
                    tempSprObj = GetFreeStarSpr(Plane3StarLv);
                }
                Vector3 v1 = new Vector3(-16 * (qua - 1) + level * 32, 0, 0);
                tempSprObj.transform.localPosition = v1;
                level++;
            }
        }
    }
    /// <summary>
    /// Deactivates the children rather than destroying them, so GetFreeStarSpr can hand them out
    /// again.
    /// </summary>
    void ClearChild(GameObject parent)
    {
        if (parent == null)
        {
            return;
        }

        for (int i = 0; i < parent.transform.childCount; i++)
        {
            parent.transform.GetChild(i).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// One star pool shared by all three slots. A star hidden in one slot may be reparented into
    /// another slot.
    /// </summary>
    private List<GameObject> totalSpr = new List<GameObject> { };
    GameObject GetFreeStarSpr(GameObject parent)
    {
        // The null check skips pool entries whose GameObjects have been destroyed; Unity makes
        // destroyed objects compare equal to null.
        for (int i = 0; i < totalSpr.Count; i++)
        {
            if (totalSpr[i] != null && !totalSpr[i].activeSelf)
            {
                totalSpr[i].SetActive(true);
                totalSpr[i].transform.parent = parent.transform;
                return totalSpr[i];
            }
        }
        // Grows the pool only when no inactive star is left.
        GameObject obj = NGUITools.AddChild(parent, starSprPrefab);
        totalSpr.Add(obj);
        return obj;
    }

    GameObject starSprPrefab;

    #endregion

    #region PlaneButton

    /// <summary>
    /// Blocked until the aircraft factory meets its level. An empty slot also needs
    /// CheckCanDeployPlane to pass. The window component is cast to CVPlaneDeployUI. Indexing
    /// currentPlaneDic[1] relies on key 1 having been put there by Start or SetPlaneGrid. When
    /// plane_id is 0, the placeholder plane1_Info is passed in its place.
    /// </summary>
    public void OnClickDeplayPlaneBtn1()
    {

        if (!CheckPlaneFatoryBuildOpen())
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-127007);//飞机工厂到达指定等级后开启
            return;
        }
        if (Plane1_Null.activeSelf)  //没有装配飞机且剩余数量为0时
        {
            if (!Game.AirPlaneMgr.CheckCanDeployPlane())
            {
                Singleton<MessageTotalMgr>.Instance.PushMessage(-120020);//CV空闲飞机格子为0
                return;
            }
        }
        ComponentBase cb = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Base/CVAirDeployPanel", -500);
        if (currentPlaneDic[1].plane_id != 0)
        {
            ((CVPlaneDeployUI)cb).Init(1, curCVProduceId, currentPlaneDic[1], curCVTotalZhiHuiLi);
        }
        else
        {
            ((CVPlaneDeployUI)cb).Init(1, curCVProduceId, plane1_Info, curCVTotalZhiHuiLi);
        }
    }

    /// <summary>
    /// Same flow as OnClickDeplayPlaneBtn1, for grid 2.
    /// </summary>
    public void OnClickDeplayPlaneBtn2()
    {
        if (!CheckPlaneFatoryBuildOpen())
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-127007);//飞机工厂到达指定等级后开启
            return;
        }
        if (Plane2_Null.activeSelf)  //没有装配飞机且剩余数量为0时
        {
            if (!Game.AirPlaneMgr.CheckCanDeployPlane())
            {
                Singleton<MessageTotalMgr>.Instance.PushMessage(-120020);//CV空闲飞机格子为0
                return;
            }
        }
        ComponentBase cb = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Base/CVAirDeployPanel", -500);
        if (currentPlaneDic[2].plane_id != 0)
        {
            ((CVPlaneDeployUI)cb).Init(2, curCVProduceId, currentPlaneDic[2], curCVTotalZhiHuiLi);
        }
        else
        {
            ((CVPlaneDeployUI)cb).Init(2, curCVProduceId, plane2_Info, curCVTotalZhiHuiLi);
        }
    }

    /// <summary>
    /// Same flow as OnClickDeplayPlaneBtn1, for grid 3.
    /// </summary>
    public void OnClickDeplayPlaneBtn3()
    {
        if (!CheckPlaneFatoryBuildOpen())
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-127007);//飞机工厂到达指定等级后开启
            return;
        }
        if (Plane3_Null.activeSelf)  //没有装配飞机且剩余数量为0时
        {
            if (!Game.AirPlaneMgr.CheckCanDeployPlane())
            {
                Singleton<MessageTotalMgr>.Instance.PushMessage(-120020);//CV空闲飞机格子为0
                return;
            }
        }
        ComponentBase cb = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Base/CVAirDeployPanel", -500);
        if (currentPlaneDic[3].plane_id != 0)
        {
            ((CVPlaneDeployUI)cb).Init(3, curCVProduceId, currentPlaneDic[3], curCVTotalZhiHuiLi);
        }
        else
        {
            ((CVPlaneDeployUI)cb).Init(3, curCVProduceId, plane3_Info, curCVTotalZhiHuiLi);
        }
    }

    /// <summary>
    /// Open when building 9 has unlock &gt; 0 and its level reaches GameConfig row 90, Arg2. That
    /// threshold is also stored in _level. Returns false when the config row is missing.
    /// </summary>
    bool CheckPlaneFatoryBuildOpen()
    {
        S2CBuildingInfo info = null; //飞机工厂建筑信息
        bool isopen = false;	//是否开启
        ExlRow Exl = ExlDataMgr.GameConfig.GetRowById( 90);
        if (Exl != null)
        {
            _level = int.Parse (Exl.GetRowField(ExlField_GameConfig.Arg2).ToString());//ARG2

            info = Game.CityMgr.GetBuildingInfoById(9);//从服务器取飞机工厂建筑信息

            if (info.level >= _level && info.unlock > 0)//建筑已解锁且等级达到指定等级
            {
                isopen = true;
            }
        }
        return isopen;
    }

    #endregion

    /// <summary>
    /// Formation ids 1 to 5 pick the matching badge sprite, and 0 or below hides the badge. An id
    /// above 5 leaves the badge visible with whatever sprite it had before.
    /// </summary>
    void setBianDui(int bianduiId)
    {


        if (CVBianduiSpr != null)
        {
            CVBianduiSpr.gameObject.SetActive(true);
        }

        if (bianduiId <= 0)
        {
            if (CVBianduiSpr != null)
            {
                CVBianduiSpr.gameObject.SetActive(false);
            }

        }
        else if (bianduiId == 1)
        {
            if (CVBianduiSpr != null)
            {
                CVBianduiSpr.spriteName = "TY-biandui_1";
            }

        }
        else if (bianduiId == 2)
        {
            if (CVBianduiSpr != null)
            {
                CVBianduiSpr.spriteName = "TY-biandui_2";
            }

        }
        else if (bianduiId == 3)
        {
            if (CVBianduiSpr != null)
            {
                CVBianduiSpr.spriteName = "TY-biandui_3";
            }

        }
        else if (bianduiId == 4)
        {
            if (CVBianduiSpr != null)
            {
                CVBianduiSpr.spriteName = "TY-biandui_4";
            }

        }
        else if (bianduiId == 5)
        {
            if (CVBianduiSpr != null)
            {
                CVBianduiSpr.spriteName = "TY-biandui_5";
            }

        }
    }

    /// <summary>
    /// Qualities 2 to 6 set the badge sprite and a backdrop tint at alpha 180/255. Qualities 5 and
    /// 6 share the S sprite and differ only in tint. Other values leave both unchanged.
    /// </summary>
    void SetLv(int lv)
    {
        if (lv == 2)
        {
            if (CVPinZhiSpr != null)
            {
                CVPinZhiSpr.spriteName = "TY-pinzhi_C";
            }
            CVPinZhiDi.color = new Color(33 / 255f, 150 / 255f, 41 / 255f, 180 / 255f);

        }
        else if (lv == 3)
        {
            if (CVPinZhiSpr != null)
            {
                CVPinZhiSpr.spriteName = "TY-pinzhi_B";
            }
            if (CVPinZhiDi != null)
                CVPinZhiDi.color = new Color(35 / 255f, 99 / 255f, 163 / 255f, 180 / 255f);
        }
        else if (lv == 4)
        {
            if (CVPinZhiSpr != null)
            {
                CVPinZhiSpr.spriteName = "TY-pinzhi_A";
            }
            if (CVPinZhiDi != null)
                CVPinZhiDi.color = new Color(185 / 255f, 55 / 255f, 188 / 255f, 180 / 255f);
        }
        else if (lv == 5)
        {
            if (CVPinZhiSpr != null)
            {
                CVPinZhiSpr.spriteName = "TY-pinzhi_S";
            }
            if (CVPinZhiDi != null)
                CVPinZhiDi.color = new Color(255 / 255f, 142 / 255f, 0 / 255f, 180 / 255f);
        }

        else if (lv == 6)
        {
            if (CVPinZhiSpr != null)
            {
                CVPinZhiSpr.spriteName = "TY-pinzhi_S";
            }
            if (CVPinZhiDi != null)
                CVPinZhiDi.color = new Color(255 / 255f, 47 / 255f, 47 / 255f, 180 / 255f);
        }    
    }

    /// <summary>
    /// Cost is GameConfig row 73, Arg2, charged once for each started block of 60 cure-time units,
    /// with a minimum of one block. Example: time 150 gives 150/60 + 1 = 3.5, truncated to 3, so
    /// the cost is 3 × gold. Time 120 gives exactly 2 × gold, and time 59 gives gold.
    /// </summary>
    public void OnClickAddHpBtn()
    {
        ComponentBase cb = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Base/CVCureBox", -500);
        int gold = int.Parse(ExlField_GameConfig.GetArg2(73));

        float time = Game.CVMgr.GetCureTimeById(curCVProduceId);
        int allGold = 0;
        if(time>=60)
        {
            allGold = (int)(time / 60 + (time % 60 == 0 ? 0 : 1)) * gold;
        }
        else
        {
            allGold = gold;
        }

        ((CVCureBox)cb).Init(curCVProduceId, allGold, templine);
    }

    /// <summary>
    /// When guide 5 is at its exit step, only the guide advances and no description opens.
    /// Otherwise the description opens on the screen chosen by curOpenType, and the guide is then
    /// advanced.
    /// </summary>
    public void ShowDes()
    {
        if(UIGuideMgr.Instance != null && UIGuideMgr.Instance.GuideId == 5 && UIGuideMgr.Instance.ISGuideforExit())
        {
            Game.C2CGuide();
            return;
        }
        if(curOpenType == 1)
        {
            if (CVBaseUI.Instane != null)
            {
                CVBaseUI.Instane.ShowDes();
            }
        }
        else if(curOpenType == 2)
        {
            if(CVMainCityPanel.Instance != null)
            {
                CVMainCityPanel.Instance.ShowDes();
            }
        }

        Game.C2CGuide();
    }

    #region  儅遺

    /// <summary>
    /// Two gates apply: the equipment function must be enabled, and the CVBase building must reach
    /// GameConfig row 190, Arg1. CheckBuildOpen stores that level in equipLevel, which the message
    /// then shows. Each successful call flips between the plane and equipment views. Opening the
    /// equipment view clears the red dot and rebuilds the column for this carrier.
    /// </summary>
    public void OpenEquipmentInfo()
    {
        if (!Game.FunctionMgr.JudgeCVEquipmentFunction())
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-13115);
            return;
        }
        if (!CheckBuildOpen(190))
        {

            Singleton<MessageTotalMgr>.Instance.PushMessage(-127091, false, equipLevel);
            return;
        }
        isOpenEquip = !isOpenEquip;

        if(isOpenEquip)
        {
            if(RedDot.activeSelf)
            {
                RedDot.SetActive(false);
            }
            PlaneGO.SetActive(false);
            Equipment.SetActive(true);
            PlaneOrEquipBtnLab.text = ExlDataMgr.GetText(2000675);
            Equipment.GetComponent<ACEquipmentColumnPanel>().InitColumn(CVProduceId);
        }
        else
        {
            PlaneGO.SetActive(true);
            Equipment.SetActive(false);
            PlaneOrEquipBtnLab.text = ExlDataMgr.GetText(2000665);
        }
    }
    public GameObject RedDot;
    int equipLevel = 0;
    /// <summary>
    /// Writes equipLevel as a side effect so the caller can show the required level in its message.
    /// Unlocked when the CVBase building level reaches that Arg1.
    /// </summary>
    bool CheckBuildOpen(int configId)
    {
        bool isunlock = false;
        ExlRow exl = ExlDataMgr.GameConfig.GetRowById(configId);

        equipLevel = int.Parse(exl.GetRowField(ExlField_GameConfig.Arg1).ToString());
        if (exl != null&&  Game.CityMgr.BuildLevel(BuildingType.CVBase) >= equipLevel)
        {
            isunlock = true;
        }
        return isunlock;
    }

    #endregion
}
