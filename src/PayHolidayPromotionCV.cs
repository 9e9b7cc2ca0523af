/*
 * Shows a discounted purchase popup for one commander (CV) and keeps it live while it is open.
 * CvGoldInit loads the commander's config row and resolves the store product and its time window.
 * It then fills the icon, name, stars and specialty labels, and runs SetInfoShow, SetBarText and
 * SetValueShowBar. Those three compute base and bonus attributes, write the value labels and turn
 * the values into slider fractions. Every frame, Update moves the six sliders toward those
 * fractions, then lays the bonus segments on top. It also ticks the purchase countdown (closing
 * the popup at zero), re-checks the product when a not-yet-started window opens, and swaps the
 * diagram and slider pages five seconds after a drag settles.
 */
using System;
using UnityEngine;

/// <summary>
/// cv购买折扣界面
/// </summary>
public class PayHolidayPromotionCV : ComponentBase
{
    public UILabel CvNameTex;
    public UITexture CvIconTexture;//CV图标
    public UISlider ForceSlider;//指挥滑动条
    public UISlider HpSlider;//HP滑动条   
    public UISlider ArmorSlider;//装甲滑动条   
    public UISlider SpeedSlider;//速度滑动条    
    public UISlider TruckSlider;//载重滑动条 
    public UISlider ExplorationSlider;//采集滑动条
    public UIGrid StarGrid;//星星列表  
    public GameObject StarGridItme99;//星星列表子元素
    int _UpCvID;
    /// <summary>
    /// Per-attribute maxima read from the commander's config row; SetValueShowBar divides by them
    /// to get slider fractions, and AllSliderInit zeroes them before each open.
    /// </summary>
    float MaxForce, MaxHp, MaxArmor, MaxSpeed, MaxTruck, MaxExploration;
    /// <summary>
    /// Base attribute values shown in the value labels and used as slider numerators.
    /// </summary>
    int NowForce, NowHp, NowArmor, NowSpeed, NowTruck, NowExploration;
    /// <summary>
    /// Bonus amounts from the quality row and specialty boosts, shown as "+n" labels and as the
    /// extra segment added to each slider once the base animation ends.
    /// </summary>
    int NowAddForce, NowAddHp, NowAddArmor, NowAddSpeed, NowAddTruck, NowAddExploration;
    /// <summary>
    /// Target fractions for the base part of each slider; Update moves the slider value toward
    /// these.
    /// </summary>
    float SliderForce, SliderHp, SliderArmor, SliderSpeed, SliderTruck, SliderExploration;
    /// <summary>
    /// Bonus fractions passed to each slider's AddValue after all six base animations have
    /// finished.
    /// </summary>
    float AddSliderForce, AddSliderHp, AddSliderArmor, AddSliderSpeed, AddSliderTruck, AddSliderExploration;
    int curCVTotalZhiHuiLi = 0;
    
    //--属性和属性增量的框内label--
    public UILabel ForceTex;
    public UILabel HpTex;
    public UILabel ArmorTex;
    public UILabel SpeedTex;
    public UILabel TruckTex;
    public UILabel ExplorationTex;
    public UILabel AddForceTex;
    public UILabel AddHpTex;
    public UILabel AddArmorTex;
    public UILabel AddSpeedTex;
    public UILabel AddTruckTex;
    public UILabel AddExplorationTex;
    //------文字------
    public UILabel AttributeOneTex;//一个特长属性
    public UITexture AttributeOneIcon;//一个特长属性Icon

    public UILabel AttributeTwoTex1;//两个特长属性1
    public UILabel AttributeTwoTex1Value;//两个特长属性1 value
    public UITexture AttributeTwoIcon1;//两个特长属性1 Icon
    public UILabel AttributeTwoTex2;//两个特长属性2
    public UILabel AttributeTwoTex2Value;//两个特长属性2 value
    public UITexture AttributeTwoIcon2;//两个特长属性2 Icon
    public UILabel AttributeTwoTex3;//两个特长属性3
    public UILabel AttributeTwoTex3Value;//两个特长属性3 value
    public UITexture AttributeTwoIcon3;//两个特长属性3 Icon

    public UIButton BuyBtn;//购买
    public UITexture BuyBtnBg;//按钮背景
    public UILabel BuyCvBtTex;//以半价购入指挥官
    public UILabel BuyCvBtBg1;//背景文字
    public UILabel BuyCvBtBg2;//背景文字
    public UILabel TimeCountLa;//倒计时
    public UILabel TimeBeginLa;//活动开始时间
    public UICenterOnChild uiCenterOnChild;
    public AttrDiagramMgr AttrDiagramMgr;
    public CommoObjMgr AttrDiagramMgrObj;
    public CommoObjMgr AttrSliderMgrObj;
    public UITexture AttrDiagramState;
    public UITexture AttrSliderState;
    /// <summary>
    /// Indicator textures loaded once in Awake and swapped between the two page markers to show
    /// which page is centered.
    /// </summary>
    Texture change_hui_ad;
    Texture change_lan_ad;
    /// <summary>
    /// One completion flag per animated slider: flag1 HP, flag2 armor, flag3 speed, flag4
    /// exploration, flag5 force, flag6 truck. SetInfoShow clears them, and Update overlays the
    /// bonuses only when all six are true.
    /// </summary>
    bool flag1, flag2, flag3, flag4, flag5, flag6;
    /// <summary>
    /// Server record for this commander from Game.CVMgr; when null, SetInfoShow falls back to
    /// computed level-1 values and quality 1.
    /// </summary>
    net_pb.S2CAirCraftCarrier _CurInfo;
    private ExlRow CvRow;
    /// <summary>
    /// Optional component on the same object; CvGoldInit turns it off when openType is 1 and on
    /// otherwise.
    /// </summary>
    PopupOverCall _popupOverCall;
    /// <summary>
    /// bolChange arms the page-swap timer and changeTimes holds the seconds left on it; Update
    /// counts it down and calls changeItem at zero.
    /// </summary>
    bool bolChange;
    float changeTimes;
    bool _initActivtying;
    int NormalLevel = 1; //cv等级默认为1
    int NormalCVId = 1;//cv ID
    /// <summary>
    /// True while the slider page is centered; changeItem reads it to center the other page.
    /// </summary>
    bool isSlider = false;

    // 获取充值信息表数据
    Product_Pay payItemInfo;
    /// <summary>
    /// Goods id read from the commander row, using the column chosen by client channel in
    /// SetGoodIdTex.
    /// </summary>
    string NeedGoldID;
    //付费弹框按钮显示的钱
    string BtGoldString;
    #region 生成的星星表

    GameObject _StarPrefab;
    /// <summary>
    /// Pool of up to six star sprites. They are kept across opens and shown or hidden again rather
    /// than recreated.
    /// </summary>
    UISprite[] _StarGridChilds = new UISprite[6];

    #endregion

    bool IsGoldlLack;

    /// <summary>
    /// The subscription is paired with the removal in OnDisable, so a hidden popup ignores
    /// centering events and re-enabling never adds the handler twice.
    /// </summary>
    private void OnEnable()
    {
        uiCenterOnChild.onFinished += OnDragFinished;
    }

    private void OnDisable()
    {
        uiCenterOnChild.onFinished -= OnDragFinished;
    }

    /// <summary>
    /// Caches its PopupOverCall and both indicator textures; the null checks keep the textures from
    /// being loaded again.
    /// </summary>
    private void Awake()
    {
        _popupOverCall = gameObject.GetComponent<PopupOverCall>();
        if (change_hui_ad == null)
        {
            change_hui_ad = GameAssetCache.LoadTexture("Textures/Pay/TY-qiehuanxiaodian-hui");
        }
        if (change_lan_ad == null)
        {
            change_lan_ad = GameAssetCache.LoadTexture("Textures/Pay/TY-qiehuanxiaodian-lan");
        }
    }

    /// <summary>
    /// Runs when centering finishes. The centered object's CenterOnId, set by InitCenterOnIndex in
    /// SetInfoShow, tells which page is in front. Objects without a CommoObjMgr are ignored, and an
    /// id matching neither page leaves the markers unchanged but still restarts the timer.
    /// </summary>
    void OnDragFinished()
    {
        CommoObjMgr _cc = uiCenterOnChild.centeredObject.GetComponent<CommoObjMgr>();
        if (_cc == null)
        {
            return;
        }
        int i = _cc.CenterOnId;
        if (i == (int)CenterOnParam.AttrDiagramMgrObj)
        {
            AttrDiagramState.mainTexture = change_lan_ad;
            AttrSliderState.mainTexture = change_hui_ad;
            isSlider = false;
        }
        else if (i == (int)CenterOnParam.AttrSliderMgrObj)
        {
            AttrDiagramState.mainTexture = change_hui_ad;
            AttrSliderState.mainTexture = change_lan_ad;
            isSlider = true;
        }
        TweenPositionFinish();
    }

    /// <summary>
    /// Arms the auto-swap. Update subtracts RealTime.deltaTime, so the five seconds pass at real
    /// rather than game-scaled speed.
    /// </summary>
    void TweenPositionFinish()
    {
        changeTimes = 5;
        bolChange = true;
    }

    /// <summary>
    /// Centers whichever page is not currently in front, so the view alternates between the diagram
    /// and the sliders.
    /// </summary>
    void changeItem()
    {
        if (isSlider)
        {
            uiCenterOnChild.CenterOn(AttrDiagramMgrObj.transform);
        }
        else
        {
            uiCenterOnChild.CenterOn(AttrSliderMgrObj.transform);
        }
    }

    /// <summary>
    /// Clears the slider completion flags so a fresh animation runs to completion before bonuses
    /// are overlaid.
    /// </summary>
    public void SetInfoShow()
    {

        flag1 = false;
        flag2 = false;
        flag3 = false;
        flag4 = false;
        flag5 = false;
        flag6 = false;
        //------得到该指挥官预设数据------
        //Hp maxHp,服役状态下通过配表获得; 未服役通过计算获得
        if (CvRow != null)
        {
            // MaxHp and the other maxima are only set when a config row exists; otherwise they
            // keep the zero AllSliderInit gave them.
            MaxHp = int.Parse(CvRow.GetRowField(ExlField_CVData.CV_HP_Z).ToString());
        }

        if (_CurInfo == null)
        {
            // Owned commanders take HP from the server record; every other base value below comes
            // from the level-1 table regardless of ownership, since NormalLevel is 1.
            NowHp = ExlField_CVData.GetHpRealValue(NormalCVId, NormalLevel);
        }
        else
        {
            NowHp = Game.CVMgr.GetCVHpByCvId(_CurInfo);
        }
        //Armor maxArmor,服役状态下通过配表获得; 未服役通过计算获得
        NowArmor = ExlField_CVData.GetDefRealValue(NormalCVId, NormalLevel);
        //Speed maxSpeed,服役状态下通过配表获得; 未服役通过计算获得
        NowSpeed = ExlField_CVData.GetSpeedRealValue(NormalCVId, NormalLevel);
        //Force maxForce,服役状态下通过配表获得; 未服役通过计算获得
        NowForce = ExlField_CVData.GetCommandRealValue(NormalCVId, NormalLevel);
        //Truck maxTruck,服役状态下通过配表获得; 未服役通过计算获得
        NowTruck = ExlField_CVData.GetLoadRealValue(NormalCVId, NormalLevel);
        //Exploration maxExploration,服役状态下通过配表获得; 未服役通过计算获得
        NowExploration = ExlField_CVData.GetGatherRealValue(NormalCVId, NormalLevel);
        //addHp飘字大于0显示，否则不显示
        NowAddHp = 0;
        //addArmor飘字大于0显示，否则不显示
        NowAddArmor = 0;
        //addSpeed飘字大于0显示，否则不显示
        NowAddSpeed = 0;
        //addForce飘字大于0显示，否则不显示
        NowAddForce = 0;
        //addTruck飘字大于0显示，否则不显示
        NowAddTruck = 0;
        //addExploration飘字大于0显示，否则不显示
        NowAddExploration = 0;
        // With isUpGrade true, the quality row's values go into the NowAdd* fields, which were
        // just zeroed, so they become "+n" bonuses rather than raising the base values.
        if (_CurInfo == null)
        {
            SetQualityNewAttri(NormalCVId, 1, true);
        }
        else
        {
            SetQualityNewAttri(NormalCVId, _CurInfo.colorQuality, true);
        }
        //------设置初始hp，armor，speed,force，truck，exploration------
        if (CvRow != null)
        {
            MaxArmor = int.Parse(CvRow.GetRowField(ExlField_CVData.CVDef_Z).ToString());
        }

        if (CvRow != null)
        {
            MaxSpeed = int.Parse(CvRow.GetRowField(ExlField_CVData.Speed_Z).ToString());
        }
        if (CvRow != null)
        {
            MaxForce = int.Parse(CvRow.GetRowField(ExlField_CVData.Command_Z).ToString());
        }
        if (CvRow != null)
        {
            MaxTruck = int.Parse(CvRow.GetRowField(ExlField_CVData.Cargo_Z).ToString());
        }
        if (CvRow != null)
        {
            MaxExploration = int.Parse(CvRow.GetRowField(ExlField_CVData.Gather_Z).ToString());
        }
        // Setting both flags starts the slider animation in Update; it stops again once all six
        // completion flags are set.
        isChange = true;
        isCanChange = true;
        AttrDiagramMgr.Init((int)DiagramAttribute.totalcount, (int)AttributeValue.AttributeMaxTotal);
        AttrDiagramMgr.SetDiagram((int)UpCvViewType.FirstViewStyle, NormalCVId);
        // These ids are what OnDragFinished compares against to know which page was centered.
        AttrDiagramMgrObj.InitCenterOnIndex((int)CenterOnParam.AttrDiagramMgrObj);
        AttrSliderMgrObj.InitCenterOnIndex((int)CenterOnParam.AttrSliderMgrObj);
        uiCenterOnChild.transform.parent.GetComponent<UIPanel>().Refresh();
    }

    /// <summary>
    /// Routes a value to one attribute by id: 2 armor, 4 speed, 5 truck, 11 force, 12 exploration.
    /// isAddValue picks the bonus field over the base field, and any other id, including HP, is
    /// ignored. Example: (11, 50, true) adds 50 to NowAddForce.
    /// </summary>
    private void AddQualityValueByAttId(int attributeId, int val, bool isAddValue)
    {
        switch (attributeId)
        {
            case 2:
                {
                    //armor
                    if (!isAddValue)
                    {
                        NowArmor += val;
                    }
                    else
                    {
                        NowAddArmor += val;
                    }
                    break;
                }
            case 4:
                {
                    //speed
                    if (!isAddValue)
                    {
                        NowSpeed += val;
                    }
                    else
                    {
                        NowAddSpeed += val;
                    }
                    break;
                }
            case 5:
                {
                    //truck
                    if (!isAddValue)
                    {
                        NowTruck += val;
                    }
                    else
                    {
                        NowAddTruck += val;
                    }
                    break;
                }
            case 11:
                {
                    //observ<force>
                    if (!isAddValue)
                    {
                        NowForce += val;
                    }
                    else
                    {
                        NowAddForce += val;
                    }
                    break;
                }
            case 12:
                {
                    //exploration
                    if (!isAddValue)
                    {
                        NowExploration += val;
                    }
                    else
                    {
                        NowAddExploration += val;
                    }
                    break;
                }
        }
    }
    /// <summary>
    /// Adds one quality row's armor, speed, command, cargo and gather columns to the bonus fields
    /// when isUpGrade is true, or to the base fields otherwise. A missing row leaves every value
    /// unchanged. HP has no column here.
    /// </summary>
    private void SetQualityNewAttri(int infoId, int colorQuality, bool isUpGrade = true)
    {
        ExlRow row = ExlField_CVQualityNew.GetQualityRow(infoId, colorQuality);
        if (row == null)
        {
            return;
        }

        //不定属性 装甲 2
        if (isUpGrade)
        {
            NowAddArmor += int.Parse(row.GetRowField(ExlField_CVQualityNew.CVDef_Z).ToString());
        }
        else
        {
            NowArmor += int.Parse(row.GetRowField(ExlField_CVQualityNew.CVDef_Z).ToString());
        }


        //不定属性 速度 4
        if (isUpGrade)
        {
            NowAddSpeed += int.Parse(row.GetRowField(ExlField_CVQualityNew.Speed_Z).ToString());
        }
        else
        {
            NowSpeed += int.Parse(row.GetRowField(ExlField_CVQualityNew.Speed_Z).ToString());
        }



        //不定属性 指挥 11
        if (isUpGrade)
        {
            NowAddForce += int.Parse(row.GetRowField(ExlField_CVQualityNew.Command_Z).ToString());
        }
        else
        {
            NowForce += int.Parse(row.GetRowField(ExlField_CVQualityNew.Command_Z).ToString());
        }



        //不定属性 载重 5
        if (isUpGrade)
        {
            NowAddTruck += int.Parse(row.GetRowField(ExlField_CVQualityNew.Cargo_Z).ToString());
        }
        else
        {
            NowTruck += int.Parse(row.GetRowField(ExlField_CVQualityNew.Cargo_Z).ToString());
        }



        //不定属性 探索 12
        if (isUpGrade)
        {
            NowAddExploration += int.Parse(row.GetRowField(ExlField_CVQualityNew.Gather_Z).ToString());
        }
        else
        {
            NowExploration += int.Parse(row.GetRowField(ExlField_CVQualityNew.Gather_Z).ToString());
        }

        //技能ID
        int specialBoostID_1 = int.Parse(row.GetRowField(ExlField_CVQualityNew.SpecialBoostID_1).ToString());
        //技能数值
        float special_1 = 0;
        // A boost slot counts only when its id is positive. If the RoleBoosts row is missing, type
        // and attribute stay 0 and the type test decides whether anything is added.
        if (specialBoostID_1 > 0)
        {
            ExlRow specialrow = ExlDataMgr.RoleBoosts.GetRowById(specialBoostID_1);
            int specialBoostAttId = 0;
            int specialBoostType = 0;
            if (specialrow != null)
            {
                specialBoostAttId = int.Parse(specialrow.GetRowField(ExlField_RoleBoosts.AttributeID).ToString());
                specialBoostType = int.Parse(specialrow.GetRowField(ExlField_RoleBoosts.BattleType).ToString());
            }
            // Only the normal-special and gather-and-exploration boost types change attributes.
            // Slot 1's value is truncated to int and always goes to the bonus side, whatever
            // isUpGrade is.
            if (specialBoostType == (int)SpecialBoostType.spb_special_normal || specialBoostType == (int)SpecialBoostType.spb_gather_and_exploration)
            {
                special_1 = float.Parse(row.GetRowField(ExlField_CVQualityNew.Num_1).ToString());
                AddQualityValueByAttId(specialBoostAttId, (int)special_1, true);
            }

        }
        //等级二技能
        int specialBoostID_2 = int.Parse(row.GetRowField(ExlField_CVQualityNew.SpecialBoostID_2).ToString());
        //技能数值
        float special_2 = 0;
        if (specialBoostID_2 > 0)
        {
            ExlRow specialrow = ExlDataMgr.RoleBoosts.GetRowById(specialBoostID_2);
            int specialBoostAttId = 0;
            int specialBoostType = 0;
            if (specialrow != null)
            {
                specialBoostAttId = int.Parse(specialrow.GetRowField(ExlField_RoleBoosts.AttributeID).ToString());
                specialBoostType = int.Parse(specialrow.GetRowField(ExlField_RoleBoosts.BattleType).ToString());
            }
            if (specialBoostType == (int)SpecialBoostType.spb_special_normal || specialBoostType == (int)SpecialBoostType.spb_gather_and_exploration)
            {
                special_2 = float.Parse(row.GetRowField(ExlField_CVQualityNew.Num_2).ToString());
            }

        }
        //等级三技能
        int specialBoostID_3 = int.Parse(row.GetRowField(ExlField_CVQualityNew.SpecialBoostID_3).ToString());
        //技能数值
        float special_3 = 0;
        if (specialBoostID_3 > 0)
        {
            ExlRow specialrow = ExlDataMgr.RoleBoosts.GetRowById(specialBoostID_3);
            int specialBoostAttId = 0;
            int specialBoostType = 0;
            if (specialrow != null)
            {
                specialBoostAttId = int.Parse(specialrow.GetRowField(ExlField_RoleBoosts.AttributeID).ToString());
                specialBoostType = int.Parse(specialrow.GetRowField(ExlField_RoleBoosts.BattleType).ToString());
            }
            if (specialBoostType == (int)SpecialBoostType.spb_special_normal || specialBoostType == (int)SpecialBoostType.spb_gather_and_exploration)
            {
                special_3 = float.Parse(row.GetRowField(ExlField_CVQualityNew.Num_3).ToString());
            }
        }
    }

    /// <summary>
    /// Hides every "+n" label, so SetBarText re-shows only the bonuses that are positive for the
    /// commander now shown and none linger from a previous one.
    /// </summary>
    private void SetAddTextActive()
    {
        if (AddForceTex.gameObject.activeSelf)
        {
            AddForceTex.gameObject.SetActive(false);
        }
        if (AddHpTex.gameObject.activeSelf)
        {
            AddHpTex.gameObject.SetActive(false);
        }
        if (AddArmorTex.gameObject.activeSelf)
        {
            AddArmorTex.gameObject.SetActive(false);
        }
        if (AddSpeedTex.gameObject.activeSelf)
        {
            AddSpeedTex.gameObject.SetActive(false);
        }
        if (AddTruckTex.gameObject.activeSelf)
        {
            AddTruckTex.gameObject.SetActive(false);
        }
        if (AddExplorationTex.gameObject.activeSelf)
        {
            AddExplorationTex.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Empties every slider and zeroes all maxima and fractions, so each open animates up from
    /// nothing. This must run before SetInfoShow, which fills the maxima back in.
    /// </summary>
    private void AllSliderInit()
    {
        ForceSlider.value = 0;
        HpSlider.value = 0;
        ArmorSlider.value = 0;
        SpeedSlider.value = 0;
        TruckSlider.value = 0;
        ExplorationSlider.value = 0;
        MaxForce = 0;
        MaxHp = 0;
        MaxArmor = 0;
        MaxSpeed = 0;
        MaxTruck = 0;
        MaxExploration = 0;
        SliderForce = 0;
        SliderHp = 0;
        SliderArmor = 0;
        SliderSpeed = 0;
        SliderTruck = 0;
        SliderExploration = 0;
        AddSliderForce = 0;
        AddSliderHp = 0;
        AddSliderArmor = 0;
        AddSliderSpeed = 0;
        AddSliderTruck = 0;
        AddSliderExploration = 0;
    }

    /// <summary>
    /// 指挥金购买指挥官界面
    /// </summary>
    public void CvGoldInit(int CvId = 0, int openType = 0)
    {
        // openType 1 disables the PopupOverCall component; any other value re-enables it, so state
        // left by an earlier open is overwritten.
        if (openType == 1)
        {
            if (_popupOverCall != null)
            {
                _popupOverCall.enabled = false;
            }
        }
        else
        {
            if (_popupOverCall != null)
            {
                _popupOverCall.enabled = true;
            }
        }

        // Config row, server record and NormalCVId are all set before SetGoodIdTex, because
        // isPayRewardShowCd reads CvRow.
        SetAddTextActive();
        NormalCVId = CvId;
        NormalLevel = 1;
        //cv等级默认为1
        NormalCVId = CvId;
        _CurInfo = Game.CVMgr.GetCVInfo(CvId);
        //获取配表CV
        CvRow = ExlDataMgr.CVData.GetRowById(NormalCVId);
        //判断来源是否来自活动
        SetGoodIdTex(NormalCVId);
        // If the config row is missing, icon, name, stars and specialties are skipped, but
        // attributes and prices are still computed.
        AllSliderInit();
        if (CvRow != null)
        {
            //指  挥  官 Icon
            if (CvIconTexture != null)
            {
                CvIconTexture.mainTexture = GameAssetCache.LoadTexture(CvRow.GetRowField(ExlField_CVData.BodyRes_2).ToString());
            }
            //指挥官名字
            CvNameTex.text = ExlDataMgr.GetTranslation(CvRow.GetRowField(ExlField_CVData.CVName).ToString());
            //基础星星数量
            SetStarByQualityOld(int.Parse(CvRow.GetRowField(ExlField_CVData.CVQuality_New).ToString()));
            //属性标签处理
            //判断是一个属性的形式
            AttributeTwoTex1.gameObject.SetActive(true);
            AttributeOneTex.gameObject.SetActive(false);

            SetSpecialProile(CvRow, CvId, 1, 3);
            //三个属性刷新icon
            AttributeTwoIcon1.mainTexture = GameAssetCache.LoadTexture(CvRow.GetRowField(ExlField_CVData.Special_Icon_1).ToString());
            AttributeTwoIcon2.mainTexture = GameAssetCache.LoadTexture(CvRow.GetRowField(ExlField_CVData.Special_Icon_2).ToString());
            AttributeTwoIcon3.mainTexture = GameAssetCache.LoadTexture(CvRow.GetRowField(ExlField_CVData.Special_Icon_3).ToString());
            // MakePixelPerfect resizes each icon widget to its newly assigned texture.
            AttributeTwoIcon1.MakePixelPerfect();
            AttributeTwoIcon2.MakePixelPerfect();
            AttributeTwoIcon3.MakePixelPerfect();
        }
        // Order matters: SetInfoShow fills the values and maxima, SetBarText writes labels from
        // them, and SetValueShowBar turns them into the fractions Update animates toward.
        SetInfoShow();
        //设置HP、Armor、Speed、Force处的value
        SetBarText();
        SetValueShowBar();
    }

    /// <summary>
    /// Fills the specialty labels from the three boost slots of the quality row, skipping slots
    /// whose id is not positive or whose value is not above zero. With attCount 1, the first
    /// qualifying slot writes name and value into AttributeOneTex and stops.
    /// </summary>
    private void SetSpecialProile(ExlRow cvRow, int infoId, int colorQuality, int attCount = 1)
    {
        ExlRow row = ExlField_CVQualityNew.GetQualityRow(infoId, colorQuality);
        if (row == null)
        {
            return;
        }
        // attTemp counts remaining places for the multi-slot layout. With attCount 3 and slots 1
        // and 2 both positive, slot 1 goes to row 1 (attTemp 2), slot 2 goes to row 2 (attTemp 1),
        // and slot 3 goes to row 3.
        int attTemp = attCount;

        //技能一
        int specialBoostID_1 = int.Parse(row.GetRowField(ExlField_CVQualityNew.SpecialBoostID_1).ToString());
        //技能数值
        float special_1 = 0;
        if (specialBoostID_1 > 0)
        {
            ExlRow specialrow = ExlDataMgr.RoleBoosts.GetRowById(specialBoostID_1);
            int specialBoostAttId = 0;//special_1Attribute
            int specialBoostType = 0;//special_1Type
            // If the RoleBoosts row is missing the value type stays 0, and returnValue then gives
            // empty text unless 0 matches one of its two types.
            int specialBoostValueType = 0;//special_1ValueType
            if (specialrow != null)
            {
                specialBoostAttId = int.Parse(specialrow.GetRowField(ExlField_RoleBoosts.AttributeID).ToString());
                specialBoostType = int.Parse(specialrow.GetRowField(ExlField_RoleBoosts.BattleType).ToString());
                specialBoostValueType = int.Parse(specialrow.GetRowField(ExlField_RoleBoosts.ValueType).ToString());
            }
            special_1 = float.Parse(row.GetRowField(ExlField_CVQualityNew.Num_1).ToString());
            if (special_1 > 0)
            {
                if (attCount == 1)
                {
                    AttributeOneTex.text = ExlDataMgr.GetTranslation(cvRow.GetRowField(ExlField_CVData.CVSpecial).ToString()) + returnValue(specialBoostValueType, (int)special_1);
                    return;
                }
                else
                {
                    AttributeTwoTex1.text = ExlDataMgr.GetTranslation(cvRow.GetRowField(ExlField_CVData.CVSpecial).ToString());
                    AttributeTwoTex1Value.text = returnValue(specialBoostValueType, (int)special_1);
                }
                attTemp--;
            }

        }
        //等级二技能
        int specialBoostID_2 = int.Parse(row.GetRowField(ExlField_CVQualityNew.SpecialBoostID_2).ToString());
        //技能数值
        float special_2 = 0;
        if (specialBoostID_2 > 0)
        {

            ExlRow specialrow = ExlDataMgr.RoleBoosts.GetRowById(specialBoostID_2);
            int specialBoostAttId = 0;//special_1Attribute
            int specialBoostType = 0;//special_1Type
            int specialBoostValueType = 0;//special_1ValueType
            if (specialrow != null)
            {
                specialBoostAttId = int.Parse(specialrow.GetRowField(ExlField_RoleBoosts.AttributeID).ToString());
                specialBoostType = int.Parse(specialrow.GetRowField(ExlField_RoleBoosts.BattleType).ToString());
                specialBoostValueType = int.Parse(specialrow.GetRowField(ExlField_RoleBoosts.ValueType).ToString());
            }
            special_2 = float.Parse(row.GetRowField(ExlField_CVQualityNew.Num_2).ToString());
            if (special_2 > 0)
            {
                if (attCount == 1)
                {
                    AttributeOneTex.text = ExlDataMgr.GetTranslation(cvRow.GetRowField(ExlField_CVData.CVSpecial).ToString()) + returnValue(specialBoostValueType, (int)special_2);
                    return;
                }
                else
                {
                    // With attTemp above 1, slot 2 goes to the second row. This is also the case
                    // when slot 1 was skipped, because attTemp is still 3.
                    if (attTemp <= 1)
                    {
                        AttributeTwoTex1.text = ExlDataMgr.GetTranslation(cvRow.GetRowField(ExlField_CVData.CVSpecial).ToString());
                        AttributeTwoTex1Value.text = returnValue(specialBoostValueType, (int)special_2);
                    }
                    else
                    {
                        AttributeTwoTex2.text = ExlDataMgr.GetTranslation(cvRow.GetRowField(ExlField_CVData.CVSpecial_2).ToString());
                        AttributeTwoTex2Value.text = returnValue(specialBoostValueType, (int)special_2);
                    }
                    attTemp--;
                }
            }

        }
        // With attCount 3, attTemp is at least 1 here, so slot 3 is always examined.
        if (attTemp < 1)
        {
            return;
        }
        //等级三技能
        int specialBoostID_3 = int.Parse(row.GetRowField(ExlField_CVQualityNew.SpecialBoostID_3).ToString());
        //技能数值
        float special_3 = 0;
        if (specialBoostID_3 > 0)
        {
            ExlRow specialrow = ExlDataMgr.RoleBoosts.GetRowById(specialBoostID_3);
            int specialBoostAttId = 0;//special_1Attribute
            int specialBoostType = 0;//special_1Type
            int specialBoostValueType = 0;//special_1ValueType
            if (specialrow != null)
            {
                specialBoostAttId = int.Parse(specialrow.GetRowField(ExlField_RoleBoosts.AttributeID).ToString());
                specialBoostType = int.Parse(specialrow.GetRowField(ExlField_RoleBoosts.BattleType).ToString());
                specialBoostValueType = int.Parse(specialrow.GetRowField(ExlField_RoleBoosts.ValueType).ToString());
            }
            special_3 = float.Parse(row.GetRowField(ExlField_CVQualityNew.Num_3).ToString());
            if (special_3 > 0)
            {
                if (attCount == 1)
                {
                    AttributeOneTex.text = ExlDataMgr.GetTranslation(cvRow.GetRowField(ExlField_CVData.CVSpecial).ToString()) + returnValue(specialBoostValueType, (int)special_3);
                    return;
                }
                else
                {
                    AttributeTwoTex3.text = ExlDataMgr.GetTranslation(cvRow.GetRowField(ExlField_CVData.CVSpecial_3).ToString());
                    AttributeTwoTex3Value.text = returnValue(specialBoostValueType, (int)special_3);
                }
            }
        }
    }

    /// <summary>
    /// Formats a boost value inside an NGUI colour tag. Fixed values print as "+val", and
    /// percentages are stored in ten-thousandths, so 250 becomes 250/10000*100 = 2.5 and prints
    /// "+2.5%". Any other type gives an empty string.
    /// </summary>
    private string returnValue(int valueyType, int val)
    {
        if (valueyType == (int)SpecialBoostValueType.sbv_fixvalue)
        {
            return "[1AFF4B] +" + val + "[-]";
        }
        else if (valueyType == (int)SpecialBoostValueType.sbv_percent)
        {
            return "[1AFF4B] +" + ((val / 10000.0f) * 100f) + "%[-]";
        }
        return string.Empty;
    }

    //设置指挥官星星数量
    public void SetStarByQualityOld(int qualityOld)
    {
        // i only feeds the object names, giving star0, star1 and so on in creation order.
        int i = 0;
        if (StarGrid == null) //防止没有这个对象不报错
        {
            return;
        }
        //设置所有星星不显示
        SetStarsActive(false);
        StarGridItme99.gameObject.SetActive(true);
        for (int x1 = 0; x1 < qualityOld; x1++)
        {
            UISprite s = GetFreeStar();
            s.gameObject.name = "star" + i;
            i++;
        }
        StarGrid.Reposition();
    }
    /// <summary>
    /// Returns the first pooled sprite that exists but is hidden, after activating it. At the first
    /// empty slot it instantiates the star prefab under the grid, loading the prefab only on first
    /// need, and stores the new sprite in that slot. Returns null if instantiation gives nothing.
    /// </summary>
    UISprite GetFreeStar()
    {
        int index = 0;
        for (int i = 0; i < _StarGridChilds.Length; i++)
        {
            index = i;
            if (_StarGridChilds[i] == null)
            {
                break;
            }
            if (!_StarGridChilds[i].gameObject.activeSelf)
            {
                _StarGridChilds[i].gameObject.SetActive(true);
                return _StarGridChilds[i];
            }
        }
        if (_StarPrefab == null)
        {
            _StarPrefab = GameAssetCache.LoadPrefab("Prefabs/Base/CVBaseStarsPrefab", false, true, true, null) as GameObject;
        }
        GameObject g = NGUITools.AddChild(StarGrid.gameObject, _StarPrefab);
        if (g == null)
        {
            return null;
        }
        UISprite s = g.GetComponent<UISprite>();
        // index can only reach Length - 1 from the loop, so the new sprite is stored in the slot
        // where the scan stopped.
        if (index > _StarGridChilds.Length - 1)
        {
            return null;
        }
        else
        {
            _StarGridChilds[index] = s;
            return _StarGridChilds[index];
        }
    }
    //用于设置父类所有星星的active
    void SetStarsActive(bool active)
    {
        // Only toggles stars whose state differs and skips empty slots.
        for (int i = 0; i < _StarGridChilds.Length; i++)
        {
            if (_StarGridChilds[i] != null)
            {
                if (_StarGridChilds[i].gameObject.activeSelf != active)
                {
                    _StarGridChilds[i].gameObject.SetActive(active);
                }
            }
        }
    }
    //获取指挥官商品ID及活动时间
    void SetGoodIdTex(int inputid)
    {
        // Cleared first so the countdown only runs again if a current time window is found below.
        isResTime = false;
        ExlRow cvData = ExlDataMgr.CVData.GetRowById(inputid);
        //输出GooID
        if (cvData != null)
        {
            // Channel 1 reads the iOS goods column and channel 2 the default one. Any other
            // channel looks up a column named from channel and platform, which GetFieldByName
            // writes into field.
            int field = ExlField_CVData.Goods_ID;
            if (GamePlayerConfig.ClientChannel == 1) //ios平台
            {
                field = ExlField_CVData.Goods_ID_IOS;
            }
            else if (GamePlayerConfig.ClientChannel == 2) //android平台
            {
                field = ExlField_CVData.Goods_ID;
            }
            else
            {
                ExlDataMgr.CVData.GetFieldByName("ClientChannel_" + GamePlayerConfig.ClientChannel + "_" + GamePlayerConfig.Platform, out field);
            }
            NeedGoldID = cvData.GetRowField(field).ToString();
            GameDebug.Log("cvGoldBuy . SetGoodIdTex : NeedGoldID : " + NeedGoldID + "    fieldId : " + field);
        }
        payItemInfo = Game.PayMsg.getProductItem(NeedGoldID);

        if (payItemInfo != null)
        {
            //payItemInfo 判断时间活动是否在时间范围内
            net_pb.S2CPayReward reward = Game.PayMsg.GetPayRewardByGoodsIdSingle(payItemInfo.GetProductID());
            if (reward != null)
            {
                // Before the sale starts, shows the start-end text, hides the countdown, disables
                // and darkens the buy button, and sets beginCdTimd to the seconds until
                // startingTime. Update re-runs this method when that reaches zero.
                if (isPayRewardShowCd(reward)) //未开始
                {
                    TimeBeginLa.gameObject.SetActive(true);
                    TimeBeginLa.text = reward.startingTime + "-" + reward.rewardTs;
                    TimeCountLa.gameObject.SetActive(false);
                    //buy 点击不可用
                    BuyBtn.isEnabled = false;
                    BuyBtnBg.color = Color.black;
                    BuyCvBtTex.color = Color.gray;
                    isBegin = false;
                    // Server time is in milliseconds, so dividing by 1000 puts it in the same
                    // seconds as endDateSeconds.
                    beginCdTimd = long.Parse(PayAcvitityList.endDateSeconds(reward.startingTime)) - Game.GetServerTimeMilliseconds() / 1000; //减去服务器上的时间
                }
                else
                {
                    //buy 点击可用
                    BuyBtn.isEnabled = true;
                    BuyBtnBg.color = Color.white;
                    BuyCvBtTex.color = new Color(1, 0.7529412f, 0.003921569f);
                    long begin = 0;
                    long end = 0;
                    begin = long.Parse(PayAcvitityList.endDateSeconds(reward.startingTime));
                    end = long.Parse(PayAcvitityList.endDateSeconds(reward.rewardTs));
                    int nowT = (int)(Game.GetServerTimeMilliseconds() / 1000);
                    // The countdown runs only inside the half-open window [begin, end). Example:
                    // begin 1000, end 4600, now 1600 gives ResTime 3000 seconds.
                    if (nowT >= begin && nowT < end)
                    {
                        isResTime = true;
                        ResTime = end - nowT;
                    }
                    isBegin = true;
                    TimeCountLa.gameObject.SetActive(true);
                    TimeBeginLa.gameObject.SetActive(false);
                }
                //支付
                SetGoldBtInfo(payItemInfo.GetFormat_Price(), true);
            }
        }
        else
        {
            // 否则就去配表
            string channel = GamePlayerConfig.ClientChannel.ToString();
            string pa = GamePlayerConfig.Platform.ToString();
            int count = ExlDataMgr.PayReward.GetRowCount();
            // Without a store product, every PayReward row matching goods id, channel and a
            // DealType equal to the platform string sets the window and the "$" price. When
            // several rows match, the last one's values remain.
            for (int i = 0; i < count; i++)
            {
                ExlRow payLine = ExlDataMgr.PayReward.GetRowByIndex(i);
                if (payLine != null && NeedGoldID == payLine.GetRowField(ExlField_Pay.Goods_ID).ToString() && channel == payLine.GetRowField(ExlField_Pay.ClientChannel).ToString() && pa == payLine.GetRowField(ExlField_Pay.DealType).ToString())
                {
                    net_pb.S2CPayReward reward = Game.PayMsg.GetPayRewardByGoodsId(payLine.GetRowField(ExlField_PayReward.Goods_ID).ToString());
                    int nowT = (int)(Game.GetServerTimeMilliseconds() / 1000);
                    long begin = 0;
                    long end = 0;
                    begin = long.Parse(PayAcvitityList.endDateSeconds(reward.startingTime));
                    end = long.Parse(PayAcvitityList.endDateSeconds(reward.rewardTs));
                    if (nowT >= begin && nowT < end)
                    {
                        isResTime = true;
                        ResTime = end - nowT;
                    }

                    GameDebug.Log("cvGoldBuy . SetGoodIdTex payLine.GetRowField(ExlField_Pay.Pay).ToString() : " + payLine.GetRowField(ExlField_Pay.Pay).ToString() + "    sPlatform : " + pa + "    sChannel : " + channel);
                    SetGoldBtInfo("$" + payLine.GetRowField(ExlField_Pay.Pay).ToString(), true);
                }

            }
        }
    }



    //设置Hp、Armor、Speed、Force处的value
    void SetBarText()
    {
        // Values are formatted with GameCoinUtil.ToQianFenHaoString. Speed, truck and exploration
        // get a suffix from the text table by id.
        HpTex.text = GameCoinUtil.ToQianFenHaoString(NowHp);
        ArmorTex.text = GameCoinUtil.ToQianFenHaoString(NowArmor);
        SpeedTex.text = GameCoinUtil.ToQianFenHaoString(NowSpeed) + " " + ExlDataMgr.GetText(4901);
        ForceTex.text = GameCoinUtil.ToQianFenHaoString(NowForce);
        TruckTex.text = GameCoinUtil.ToQianFenHaoString(NowTruck) + " " + ExlDataMgr.GetText(4900);
        ExplorationTex.text = GameCoinUtil.ToQianFenHaoString(NowExploration) + " " + ExlDataMgr.GetText(4904);

        // Bonus labels are shown and filled only for positive bonuses; zero ones stay hidden from
        // SetAddTextActive.
        if (NowAddArmor > 0)
        {
            if (!AddArmorTex.gameObject.activeSelf)
            {
                AddArmorTex.gameObject.SetActive(true);
            }

            AddArmorTex.text = "+" + GameCoinUtil.ToQianFenHaoString(NowAddArmor);
        }
        if (NowAddHp > 0)
        {
            if (!AddHpTex.gameObject.activeSelf)
            {
                AddHpTex.gameObject.SetActive(true);
            }
            AddHpTex.text = "+" + GameCoinUtil.ToQianFenHaoString(NowAddHp);
        }
        if (NowAddSpeed > 0)
        {
            if (!AddSpeedTex.gameObject.activeSelf)
            {
                AddSpeedTex.gameObject.SetActive(true);
            }
            AddSpeedTex.text = "+" + GameCoinUtil.ToQianFenHaoString(NowAddSpeed);
        }

        if (NowAddTruck > 0)
        {
            if (!AddTruckTex.gameObject.activeSelf)
            {
                AddTruckTex.gameObject.SetActive(true);
            }
            AddTruckTex.text = "+" + GameCoinUtil.ToQianFenHaoString(NowAddTruck);
        }

        if (NowAddForce > 0)
        {
            if (!AddForceTex.gameObject.activeSelf)
            {
                AddForceTex.gameObject.SetActive(true);
            }
            AddForceTex.text = "+" + GameCoinUtil.ToQianFenHaoString(NowAddForce);
        }
        if (NowAddExploration > 0)
        {
            if (!AddExplorationTex.gameObject.activeSelf)
            {
                AddExplorationTex.gameObject.SetActive(true);
            }
            AddExplorationTex.text = "+" + GameCoinUtil.ToQianFenHaoString(NowAddExploration);
        }
    }
    /// <summary>
    /// HP uses a curve: the fraction is NowHp^e / MaxHp^e, with exponent e from config. For
    /// example, e 0.5, NowHp 2500 and MaxHp 10000 give sqrt(0.25) = 0.5. The other bars are linear:
    /// armor 300 of 1000 gives 0.3, and a bonus of 100 gives 0.1 more.
    /// </summary>
    void SetValueShowBar()
    {
        float value = float.Parse(ExlField_GameConfig.GetArg1((int)GlobalConfigID.RollTheSayID));
        SliderHp = (Mathf.Pow(NowHp, value) * 1f / (Mathf.Pow(MaxHp, value) * 1F));
        SliderArmor = (NowArmor * 1f) / (MaxArmor * 1f);
        SliderSpeed = (NowSpeed * 1f) / (MaxSpeed * 1F);
        SliderForce = (NowForce * 1f) / (MaxForce * 1F);
        SliderTruck = (NowTruck * 1f) / (MaxTruck * 1F);
        SliderExploration = (NowExploration * 1f) / (MaxExploration * 1F);
        AddSliderArmor = (NowAddArmor * 1f) / (MaxArmor * 1f);
        AddSliderHp = (NowAddHp * 1f) / (MaxHp * 1F);
        AddSliderSpeed = (NowAddSpeed * 1f) / (MaxSpeed * 1F);
        AddSliderTruck = (NowAddTruck * 1f) / (MaxTruck * 1F);
        AddSliderForce = (NowAddForce * 1f) / (MaxForce * 1F);
        AddSliderExploration = (NowAddExploration * 1f) / (MaxExploration * 1F);
    }


    /// <summary>
    /// 关闭指挥官界面界面
    /// </summary>
    public void CloseThisWorld()
    {
        WorldUIMain.Instance.CloseAllWindows();
        if (null != Game.PopupControlMgr)  //指挥官弹框
        {
            Game.PopupControlMgr.NowOpen = false;
            Game.PopupControlMgr.OverCallNext((int)PopupEnum.popupCollectCV);
        }

    }

    /// <summary>
    /// Reports whether the sale should still show as not started: true when the current time is
    /// before Show_time, if set, or before the reward's startingTime; otherwise false. With no
    /// Show_time and startingTime 5000, now 4000 gives true and now 5000 gives false. Returns false
    /// without a config row.
    /// </summary>
    bool isPayRewardShowCd(net_pb.S2CPayReward payReward)
    {
        if (CvRow == null)
        {
            return false;
        }

        int nowT = (int)(Game.GetServerTimeMilliseconds() / 1000);
        string sCdT = CvRow.GetRowField(ExlField_CVData.Show_time).ToString();
        long cdT = 0;
        long endT = 0;
        // An empty or "0" Show_time leaves cdT at 0, so only startingTime decides.
        if (!string.IsNullOrEmpty(sCdT) && sCdT != "0")
        {
            cdT = long.Parse(PayAcvitityList.endDateSeconds(sCdT));
        }

        endT = long.Parse(PayAcvitityList.endDateSeconds(payReward.startingTime));
        if (nowT < cdT) //未开始
        {
            return true;
        }
        else if (nowT > endT)
        {
            return false;
        }
        else if (nowT >= cdT && nowT < endT)
        {
            return true;
        }
        return false;
    }


    /// <summary>
    /// isChange is cleared once all six bars settle; isCanChange must also be true for the
    /// animation to run. Both are set in SetInfoShow.
    /// </summary>
    bool isChange = false;
    bool isCanChange = false;
    /// <summary>
    /// The purchase countdown ticks once per real second: nextCuredTime is the next tick moment,
    /// delayCuredTime the interval, ResTime the seconds left, and isResTime whether a window is
    /// active.
    /// </summary>
    float nextCuredTime = 0f;//下一秒出现
    float delayCuredTime = 1f;
    string timeRes = "00:00:00";//需要支付的倒计时
    float ResTime = 0f;
    bool isResTime = false;

    /// <summary>
    /// isBegin is false while the sale has not started; beginCdTimd is then the seconds until
    /// SetGoodIdTex is run again.
    /// </summary>
    bool isBegin = false;
    float beginCdTimd = 0f;
    void Update()
    {
        //时间控制
        if (isResTime && Time.realtimeSinceStartup > nextCuredTime)
        {
            // Ticks are tied to realtimeSinceStartup, so the countdown loses one second per real
            // second even if game time is scaled.
            nextCuredTime = Time.realtimeSinceStartup + delayCuredTime;
            ResTime--;
            if (ResTime <= 0)
            {
                isResTime = false;
                timeRes = "00:00:00";
                // At zero the popup closes itself through CloseThisWorld.
                this.CloseThisWorld();
            }
            else
            {
                timeRes = DateTimeExtend.ToDayHourMinuteSecondString((int)ResTime);
            }
            if (TimeCountLa != null)
            {
                TimeCountLa.text = timeRes;
            }
        }

        if (isChange && isCanChange)
        {
            // Each bar moves 0.1 per frame and snaps to its target when it crosses it, setting its
            // flag. A target of 0.35 from 0 takes four frames: 0.1, 0.2, 0.3, then 0.4 snapped
            // back to 0.35. A bar already at its target takes the else branch and snaps at once.
            if (HpSlider.value < SliderHp)//Hp滑动条值小于配表预设值，处于加载进度的状态
            {
                HpSlider.value += 0.1f;
                if (HpSlider.value >= SliderHp)//当Hp滑动条值大于配表中value，则显示配表value。
                {
                    HpSlider.value = SliderHp;
                    flag1 = true;
                }
            }
            else//Hp滑动条值大于配表预设值，处于减少进度的状态
            {
                HpSlider.value -= 0.1f;
                if (HpSlider.value <= SliderHp)//当Hp滑动条值小于配表中value，则显示配表value。
                {
                    HpSlider.value = SliderHp;
                    flag1 = true;
                }

            }
            if (ArmorSlider.value < SliderArmor)
            {
                ArmorSlider.value += 0.1f;
                if (ArmorSlider.value >= SliderArmor)
                {
                    ArmorSlider.value = SliderArmor;
                    flag2 = true;
                }
            }
            else
            {
                ArmorSlider.value -= 0.1f;
                if (ArmorSlider.value <= SliderArmor)
                {
                    ArmorSlider.value = SliderArmor;
                    flag2 = true;
                }

            }
            if (SpeedSlider.value < SliderSpeed)
            {
                SpeedSlider.value += 0.1f;
                if (SpeedSlider.value >= SliderSpeed)
                {
                    SpeedSlider.value = SliderSpeed;
                    flag3 = true;
                }
            }
            else
            {
                SpeedSlider.value -= 0.1f;
                if (SpeedSlider.value <= SliderSpeed)
                {
                    SpeedSlider.value = SliderSpeed;
                    flag3 = true;
                }

            }
            if (ExplorationSlider.value < SliderExploration)
            {
                ExplorationSlider.value += 0.1f;
                if (ExplorationSlider.value >= SliderExploration)
                {
                    ExplorationSlider.value = SliderExploration;
                    flag4 = true;
                }
            }
            else
            {
                ExplorationSlider.value -= 0.1f;
                if (ExplorationSlider.value <= SliderExploration)
                {
                    ExplorationSlider.value = SliderExploration;
                    flag4 = true;
                }

            }
            if (ForceSlider.value < SliderForce)
            {
                ForceSlider.value += 0.1f;
                if (ForceSlider.value >= SliderForce)
                {
                    ForceSlider.value = SliderForce;
                    flag5 = true;
                }
            }
            else
            {
                ForceSlider.value -= 0.1f;
                if (ForceSlider.value <= SliderForce)
                {
                    ForceSlider.value = SliderForce;
                    flag5 = true;
                }

            }
            if (TruckSlider.value < SliderTruck)
            {
                TruckSlider.value += 0.1f;
                if (TruckSlider.value >= SliderTruck)
                {
                    TruckSlider.value = SliderTruck;
                    flag6 = true;
                }
            }
            else
            {
                TruckSlider.value -= 0.1f;
                if (TruckSlider.value <= SliderTruck)
                {
                    TruckSlider.value = SliderTruck;
                    flag6 = true;
                }

            }

            // The bonus segments are laid on only after every bar has finished. Clearing isChange
            // makes this overlay happen once per SetInfoShow.
            if (flag1 && flag2 && flag3 && flag4 && flag5 && flag6)
            {
                isChange = false;
                ArmorSlider.SetAddValueOffset(-16);
                ArmorSlider.AddValue(AddSliderArmor);
                HpSlider.SetAddValueOffset(-16);
                HpSlider.AddValue(AddSliderHp);
                SpeedSlider.SetAddValueOffset(-16);
                SpeedSlider.AddValue(AddSliderSpeed);
                TruckSlider.SetAddValueOffset(-16);
                TruckSlider.AddValue(AddSliderTruck);
                ForceSlider.SetAddValueOffset(-16);
                ForceSlider.AddValue(AddSliderForce);
                ExplorationSlider.SetAddValueOffset(-16);
                ExplorationSlider.AddValue(AddSliderExploration);

            }


        }

        // When the wait to the start time runs out, SetGoodIdTex is run again; if the window has
        // opened it sets isBegin and enables the buy button.
        if (!isBegin)
        {
            beginCdTimd -= RealTime.deltaTime;
            if (beginCdTimd <= 0)
            {
                this.SetGoodIdTex(NormalCVId);
            }
        }

        // After five real seconds without a new drag, the other page is centered.
        if (bolChange)
        {
            changeTimes -= RealTime.deltaTime;
            if (changeTimes <= 0)
            {
                changeItem();
                bolChange = false;
            }
        }


    }

    /// <summary>
    /// The store purchase starts only while the countdown has time left, passing the product id if
    /// a product was found and the raw goods id otherwise. The popup closes either way.
    /// </summary>
    public void ClickBuyBt()
    {
        if (ResTime > 0)
        {
            if (null != payItemInfo)
            {
                SdkforWin.ThroughArgs(payItemInfo.GetProductID());
            }
            else
            {
                SdkforWin.ThroughArgs(NeedGoldID);
            }

        }


        DelObj();
    }

    /// <summary>
    /// Closes the base window, then moves the popup controller's queue past the collect-commander
    /// popup, like CloseThisWorld.
    /// </summary>
    public void DelObj()
    {
        WorldUIMain.Instance.CloseWindowsBase(null);
        if (Game.PopupControlMgr != null)  //指挥官弹框
        {
            Game.PopupControlMgr.NowOpen = false;
            Game.PopupControlMgr.OverCallNext((int)PopupEnum.popupCollectCV);
        }

    }

    /// <summary>
    /// Only writes the price text when isGoodid is true; both calls in SetGoodIdTex pass true.
    /// </summary>
    void SetGoldBtInfo(string btGoldString, bool isGoodid = false)
    {
        if (isGoodid)
        {
            BuyCvBtTex.text = btGoldString;
        }
    }
}
