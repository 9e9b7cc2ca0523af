/*
 * Drives a fleet's carrier-selection panel: it builds a scrollable row with one entry per carrier
 * in Game.CVMgr.CVInfoList and, whenever the row settles on an entry, shows that carrier's stats,
 * boost bonuses, HP bar and carried planes. InitSelectAC runs AddAC to fill Children with entries
 * keyed by 1-based position, and can then center on a starting entry after a short delay. Each
 * finished centering calls InitAC, then InitThisAC, then InitAllLabel, which all work on the
 * shared thisAirCraftCarrier. Update polls HP once per second while isInAutoHealth is set, and
 * server update events refresh the panel through UpdateCV. ClickOKBtn picks between a message, a
 * chain of confirmation dialogs and a direct C2SForMationAircraftCarrier request.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using net_pb;

public class DockSelectAC : ComponentBase
{

    public GameObject LeftBtn;                		//向左的箭头
    public GameObject RightBtn;                    //向右的箭头
    public UIGrid ACParent;						//滑动栏子物体父级
    public SpringPanel ACSpringPanel;   		//控制滑动的脚本
    public UIScrollView AcScrollView;//滑动控制condition;
    public UILabel HealthNum;					//血量信息
    public UILabel DefenceNum;					//防御
    public UILabel SpeedNum;					//航速
    public UILabel GatherNum;					//侦查范围
    public UILabel CommondNum;					//指挥信息
    public UILabel LoadNum;						//载机数量
    public SliderValueAndAddValue HealthSlider;					//血量显示
    public SliderValueAndAddValue DefencethSlider;					//防御显示
    public SliderValueAndAddValue SpeedSlider;					//航速显示
    public SliderValueAndAddValue GatherSlider;					//侦查显示
    public SliderValueAndAddValue CommondSlider;					//指挥显示
    public SliderValueAndAddValue LoadSlider;					//载机显示
    public UISlider ExpSlider;					//经验
    public UILabel Exp;							//经验显示
    public UISprite BloodFront;					//血量前面绿色
    public GameObject AddHpBtn;					//加血按钮
    public UILabel Level;						//等级信息
    public UILabel ACName;						//名字信息
    public UITexture ACIcon;					//航母类型icon
    public GameObject ACNo;						//没有航母的上阵标志
    public UITexture ACBack;					//航母背景
    public UIButton OkBtn;						//确定按钮
    public UILabel BtnLabel;					//按钮信息
    public DockSelectACPlaneList[] PlaneList;   //显示载机的格子
    public UICenterOnChild CenterOnChild;
    public TweenAlpha AddHpTween;						//闪光
    public GameObject SliderEffect;						//血量
    private GameObject ACListPrafab;            //子物体的预制件
    /// <summary>
    /// Keys are 1-based positions assigned by AddAC in list order. ClickLeft, ClickRight, GetIndex
    /// and InitPosition all look entries up by these keys, so Count is also the highest key.
    /// </summary>
    private Dictionary<int, GameObject> Children = new Dictionary<int, GameObject>();               //储存子物体
    private DockFormationInfo DockForMationInfo;//舰队编组的信息
    private S2CWarShipFormation FprmationInfo;  //舰队的信息
    private int produceID = -1;
    /// <summary>
    /// Null until the first centering. InitAllLabel, SetBloodSlider, Update, UpdateCV and
    /// ClickOKBtn skip their work while it is null.
    /// </summary>
    private S2CAirCraftCarrier thisAirCraftCarrier;         //<当前面板显示的航母的信息
    private ExlRow curCVLine = null;
    /// <summary>
    /// The value -9999 means there is no starting carrier, and InitSelectAC then skips centering.
    /// </summary>
    private int AirID;							//传进来的航母序列号
    private float HealthValue;
    private float HealthValueTemp;
    private float HealthValue2;                 //航母记录用的值
    private float DefencethValue;
    private float SpeedValue;
    private float GatherValue;
    private float CommondValue;
    private float LoadValue;
    private float DefencethValueTemp;
    private float SpeedValueTemp;
    private float GatherValueTemp;
    private float CommondValueTemp;
    private float LoadValueTemp;
    private float DefencethValue2;
    private float SpeedValue2;					//航母的值
    private float GatherValue2;
    private float CommondValue2;
    private float LoadValue2;
    /// <summary>
    /// While this is true, Update counts CountDown down. Each time it reaches zero, Update re-reads
    /// the carrier, redraws the HP bar and restarts the countdown at 1.
    /// </summary>
    private bool isInAutoHealth;                 //是否在自动加血
    private float CountDown;                    //倒计时
    public TweenColor tweenColor;
    /// <summary>
    /// A value of 0 means no entry was chosen, and InitPosition then does nothing because no key 0
    /// exists.
    /// </summary>
    private int FristPosition;                  //滑动栏一开始在哪（如果-9999航母设置没改变到那个没有被编组的航母）
    float Speed = 0.04f;						//帧率
    string GreenBlood = "MT-hangmuxuetiao_lv";
    string YelloBlood = "MT-hangmuxuetiao";
    /// <summary>
    /// NGUI colour tags: base values are wrapped in BlueText ... [-], and boost suffixes start with
    /// GreenText.
    /// </summary>
    string BlueText = "[478BB1]";
    string GreenText = "[7EC45C]";
    private Color Red = new Color(244f / 255f, 89f / 255f, 89f / 255f, 1f);
    private Color Blue = new Color(75f / 255f, 182f / 255f, 241f / 255f, 1f);

    private void Awake()
    {
        // AddAC instantiates this prefab once for every carrier entry.
        ACListPrafab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Dock/DockSelectACList");//读取滑动栏子物体预制件
    }

    // Use this for initialization
    private void Start()
    {
        // Centering from dragging, from the arrow buttons or from InitPosition all ends up in
        // InitAC.
        CenterOnChild.onFinished += InitAC;//当滑动到一个位置后执行
        Game.Instance.S2CCVInfoUpdateEvent += UpdateCV;   //改变一条航母信息后执行
    }

    private void OnDestroy()
    {
        // This mirrors Start, so the shared Game.Instance event no longer calls into this
        // destroyed component.
        CenterOnChild.onFinished -= InitAC;
        Game.Instance.S2CCVInfoUpdateEvent -= UpdateCV;
    }

    //收到改变一条航母的信息后执行
    //通过那条航母的序列号查找到Ccvmgr中航母列表里对应的航母，改变当前航母的信息
    void UpdateCV(S2CAirCraftCarrier info)
    {
        // Events that arrive while the panel is hidden are dropped.
        if (!this.gameObject.activeInHierarchy)
            return;
        // The loading indicator is closed before the null check, so it closes even when no carrier
        // is shown.
        LittleLoading.Close();
        if (thisAirCraftCarrier == null)
            return;
        // The event's own info is not used; the matching entry is found by produceId in CVMgr's
        // list, and update=true forces InitThisAC past its same-carrier early return.
        foreach (var item in Game.CVMgr.CVInfoList)
        {
            if (item.produceId == thisAirCraftCarrier.produceId)
            {
                this.InitThisAC(item, true);
                return;
            }
        }
    }
    private void Update()
    {
        if (isInAutoHealth)
        {
            if (CountDown > 0)
            {
                CountDown -= RealTime.deltaTime;
            }
            else
            {
                // Restarting at 1 makes the poll run about once per second of RealTime.deltaTime.
                CountDown = 1;
                if (thisAirCraftCarrier != null)
                {
                    // Replacing thisAirCraftCarrier with the list entry picks up HP changes. If
                    // the carrier is no longer listed, the old object is kept and the bar is not
                    // redrawn.
                    foreach (var item in Game.CVMgr.CVInfoList)
                    {
                        if (item.produceId == thisAirCraftCarrier.produceId)
                        {
                            thisAirCraftCarrier = item;
                            SetBloodSlider();
                            break;
                        }
                    }
                }

            }
        }
    }
    void SetBloodSlider()
    {
        if (thisAirCraftCarrier == null)
        {
            return;
        }
        // ExpSlider serves as the HP bar: current HP over the maximum from GetCVHpByCvId, so 400
        // out of 1000 gives 0.4.
        ExpSlider.value = thisAirCraftCarrier.currentHp / (float)Game.CVMgr.GetCVHpByCvId(thisAirCraftCarrier);
        if (ExpSlider.value < 1)
        {
            // Integer division of missing HP by game-config 73's first argument. For example, max
            // 1000, current 400 and argument 10 give 60, which is formatted into text 2160 in
            // place of the HP numbers.
            int time = (Game.CVMgr.GetCVHpByCvId(thisAirCraftCarrier) - thisAirCraftCarrier.currentHp) / int.Parse(ExlField_GameConfig.GetArg1(73));
            Exp.text = string.Format(ExlDataMgr.GetText(2160), DateTimeExtend.ToSmartTimeFormatString(time));
            isInAutoHealth = true;
        }
        else
        {
            // At full HP the label returns to the have/all form, and SetSliderValue clears
            // isInAutoHealth, which stops the polling in Update.
            SetSliderValue(thisAirCraftCarrier.currentHp, Game.CVMgr.GetCVHpByCvId(thisAirCraftCarrier));
            isInAutoHealth = false;
        }
    }
    /////初始化舰队信息阵容用的信息编组后的信息传进来的舰队序列号
    public void InitSelectAC(DockFormationInfo ForMationInfo, S2CWarShipFormation Formationinfo, int airID)
    {
        DockForMationInfo = ForMationInfo;
        FprmationInfo = Formationinfo;
        AirID = airID;
        // AddAC must run before InitLeftRightBtns, which reads Children.Count; AddAC also sets
        // FristPosition.
        AddAC();
        InitLeftRightBtns();
        if (AirID != -9999)
        {
            // Centering is delayed by 0.05 s instead of running now, which leaves time after AddAC
            // has added the entries.
            Invoke("InitPosition", 0.05f);
        }



    }

    //给滑动栏逐渐添加子物体
    void AddAC()
    {
        GameObject temp = null;
        int index = 0;
        foreach (var item in Game.CVMgr.CVInfoList)
        {

            // The index is incremented first, so keys start at 1 and match DockSelectACList.Index.
            index++;
            temp = NGUITools.AddChild(ACParent.gameObject, ACListPrafab);//给滑动栏添加子物体，并且把子物体的预制件给子物体
            // An AirID match always overwrites FristPosition, so it wins over an earlier unformed
            // carrier. For example, the list [formed, unformed, produceId == AirID] sets 2 and
            // then 3.
            if (AirID == item.produceId)//如果被编者传进来的舰队刚好等于航母的序列号那么滑动栏的初始位置就是当前航母
            {
                FristPosition = index;
            }
            if (FristPosition == 0 && item.formationId == 0)//如果没有滑动栏的初始位置并且当前航母木有被编组，那么滑动栏的初始位置就是当前航母
            {
                FristPosition = index;
            }
            // Zero-padding to three digits keeps the names in numeric order when compared as
            // strings: 7 gives ACList007, 42 gives ACList042 and 123 gives ACList123.
            if (index < 10)
            {
                temp.name = "ACList00" + index;
            }
            if (index < 100 && index >= 10)
            {
                temp.name = "ACList0" + index;
            }
            if (index >= 100)
            {
                temp.name = "ACList" + index;
            }
            // Dictionary.Add throws on an existing key, so AddAC expects Children to be empty.
            Children.Add(index, temp);//储存当前航母下标和物体
            DockSelectACList script = temp.GetComponent<DockSelectACList>();
            script.InitACList(this, item, index);//初始化每个子物体
        }
        // Deactivating and reactivating runs the disable and enable callbacks of the scroll view
        // and its new children.
        AcScrollView.gameObject.SetActive(false);//....搞不懂为什么要这样做
        AcScrollView.gameObject.SetActive(true);

    }

    /////确定左右箭头是否该生效
    private void InitLeftRightBtns()
    {
        // With zero or one entry, both arrows are hidden.
        if (Children.Count > 1)
        {
            // Defaults to the first entry when nothing is centered.
            int currentIndex = 1;
            if (CenterOnChild.centeredObject != null)
            {
                currentIndex = CenterOnChild.centeredObject.GetComponent<DockSelectACList>().Index;
            }
            // For example, with 5 entries, index 1 shows only the right arrow, index 5 only the
            // left, and indexes 2 to 4 show both.
            if (currentIndex == 1)
            {
                LeftBtn.SetActive(false);
                RightBtn.SetActive(true);
            }
            else if (currentIndex == Children.Count)
            {
                LeftBtn.SetActive(true);
                RightBtn.SetActive(false);
            }
            else
            {
                LeftBtn.SetActive(true);
                RightBtn.SetActive(true);
            }
        }
        else
        {
            LeftBtn.SetActive(false);
            RightBtn.SetActive(false);
        }
    }

    /////滑动到当前航母后执行
    public void InitAC()
    {
        if (!this.gameObject.activeInHierarchy)
        {
            return;
        }
        // InitThisAC accepts a null carrier; it then clears the plane grid and draws no stats.
        InitThisAC(CenterOnChild.centeredObject.GetComponent<DockSelectACList>().ThisInfo);
    }

    /////初始化当前航母信息
    public void InitThisAC(S2CAirCraftCarrier AC, bool update = false)
    {
        // The arrows are refreshed before the early return, so they follow every centering,
        // including one onto the carrier already shown.
        InitLeftRightBtns();
        // Centering again on the same carrier skips the reload unless update is true, which is
        // what UpdateCV passes.
        if (thisAirCraftCarrier != null && AC != null && !update && thisAirCraftCarrier.produceId == AC.produceId)
        {
            return;
        }
        thisAirCraftCarrier = AC;
        InitAllLabel();
        // Every plane slot is cleared first, so slots the new carrier leaves empty do not keep the
        // previous carrier's planes.
        for (int i = 0; i < PlaneList.Length; i++)
        {
            PlaneList[i].InitPlaneList(null, true);  //初始化载机界面
        }
        if (AC != null)
        {
            foreach (var item in AC.battlePlane)  //船上载的载机
            {
                // gridId is 1-based: gridId 1 fills PlaneList[0].
                if (PlaneList[item.gridId - 1] != null)
                {
                    PlaneList[item.gridId - 1].InitPlaneList(item.info, true, AC);  //初始化载机界面
                }
            }
            ACBack.color = WatchTowerDetailTroop.GetCvColor(ExlField_CVData.GetQuality(AC.infoId));//航母背景的颜色
        }
    }

    /////初始化当前航母各种信息
    public void InitAllLabel()
    {
        if (thisAirCraftCarrier == null)
        {
            return;
        }
        int infoID = thisAirCraftCarrier.infoId;
        curCVLine = ExlDataMgr.CVData.GetRowById(infoID);
        // Without a CVData row, the labels and sliders keep the previous carrier's values.
        if (curCVLine == null)
            return;
        int level = thisAirCraftCarrier.level;
        produceID = thisAirCraftCarrier.produceId;

        // Base values are written before SetAddProfileValue, which appends green +val suffixes to
        // these same labels.
        HealthNum.text = BlueText + thisAirCraftCarrier.currentHp.ToQianFenHaoString() + "[-]";
        DefenceNum.text = BlueText + ExlField_CVData.GetDefRealValue(infoID, level).ToQianFenHaoString() + "[-]";
        SpeedNum.text = BlueText + ExlField_CVData.GetSpeedRealValue(infoID, level).ToQianFenHaoString() + " " + ExlDataMgr.GetText(4901) + "[-]";
        GatherNum.text = BlueText + ExlField_CVData.GetGatherRealValue(infoID, level).ToQianFenHaoString() + " " + ExlDataMgr.GetText(1736) + "[-]";
        CommondNum.text = BlueText + ExlField_CVData.GetCommandRealValue(infoID, level).ToQianFenHaoString() + " " + ExlDataMgr.GetText(4904) + "[-]";
        LoadNum.text = BlueText + ExlField_CVData.GetLoadRealValue(infoID, level).ToQianFenHaoString() + " " + ExlDataMgr.GetText(4900) + "[-]";
        // This also sets isInAutoHealth and, below full HP, CountDown to 0, so Update redraws the
        // bar through SetBloodSlider on the next frame.
        SetSliderValue(thisAirCraftCarrier.currentHp, Game.CVMgr.GetCVHpByCvId(thisAirCraftCarrier));

        // R from game-config 83 curves the HP ratio: currentHp^R / CV_HP_Z^R. For example, R 0.5,
        // HP 400 and CV_HP_Z 1600 give 20/40 = 0.5, while the other stats use plain ratios.
        float R = float.Parse(ExlField_GameConfig.GetArg1(83).ToString());
        ////设置血量显示，百分比显示
        HealthValue = Mathf.Pow(thisAirCraftCarrier.currentHp, R) / Mathf.Pow((int)curCVLine.GetRowField(ExlField_CVData.CV_HP_Z), R);
        HealthValueTemp = 0;
        DefencethValueTemp = 0;
        SpeedValueTemp = 0;
        GatherValueTemp = 0;
        CommondValueTemp = 0;
        LoadValueTemp = 0;
        ///初始化航母加点信息
        HealthValue2 = 0;
        // Bonus ratios are reset before SetAddProfileValue, so stats without a boost slot stay 0
        // instead of keeping the previous carrier's bonus.
        DefencethValue2 = 0;
        SpeedValue2 = 0;
        GatherValue2 = 0;
        CommondValue2 = 0;
        LoadValue2 = 0;
        SetAddProfileValue();
        // Each ratio is the level's real value over the row's _Z column; for example, defence 300
        // against CVDef_Z 600 gives 0.5.
        DefencethValue = (float)ExlField_CVData.GetDefRealValue(infoID, level) / (int)curCVLine.GetRowField(ExlField_CVData.CVDef_Z);
        SpeedValue = (float)ExlField_CVData.GetSpeedRealValue(infoID, level) / (int)curCVLine.GetRowField(ExlField_CVData.Speed_Z);
        GatherValue = (float)ExlField_CVData.GetGatherRealValue(infoID, level) / (int)curCVLine.GetRowField(ExlField_CVData.Gather_Z);
        CommondValue = (float)ExlField_CVData.GetCommandRealValue(infoID, level) / (int)curCVLine.GetRowField(ExlField_CVData.Command_Z);
        LoadValue = (float)ExlField_CVData.GetLoadRealValue(infoID, level) / (int)curCVLine.GetRowField(ExlField_CVData.Cargo_Z);

        ExpSlider.gameObject.SetActive(true);

        // Damaged carriers get the yellow bar sprite with the effect and tween on; every other
        // state gets green with both off.
        if (thisAirCraftCarrier.state == (int)AircraftCarrierState.damage)
        {
            BloodFront.spriteName = YelloBlood;
            SliderEffect.SetActive(true);
            AddHpTween.enabled = true;
        }
        else
        {
            BloodFront.spriteName = GreenBlood;
            SliderEffect.SetActive(false);
            AddHpTween.enabled = false;
        }
        int quality = ExlField_CVData.GetQuality(infoID);
        ACName.text = ExlField_CVData.GetName(infoID);
        ACName.color = Game.DockMgr.GetQualityColor(quality);

        ACIcon.gameObject.SetActive(true);
        ACNo.SetActive(false);
        Level.text = ExlDataMgr.GetText(2147) + level;

        Level.color = Game.DockMgr.GetQualityColor(quality);
        // If this carrier is already the formation's carrier, the button turns red with text 2161,
        // matching ClickOKBtn's removal branch; otherwise it turns blue with text 2162.
        if (FprmationInfo.airCraft == thisAirCraftCarrier.produceId)
        {
            OkBtn.normalSprite = "TY-ANhong_da_01";
            OkBtn.hoverSprite = "TY-ANhong_da_01";
            OkBtn.pressedSprite = "TY-ANhong_da_02";
            OkBtn.disabledSprite = "TY-ANhong_da_02";
            OkBtn.gameObject.GetComponentInChildren<UILabel>().color = Red;
            OkBtn.gameObject.GetComponentInChildren<UILabel>().text = ExlDataMgr.GetText(2161);
        }
        else
        {
            OkBtn.normalSprite = "TY-ANlan_da_01";
            OkBtn.hoverSprite = "TY-ANlan_da_01";
            OkBtn.pressedSprite = "TY-ANlan_da_02";
            OkBtn.disabledSprite = "TY-ANlan_da_02";
            OkBtn.gameObject.GetComponentInChildren<UILabel>().color = Blue;
            OkBtn.gameObject.GetComponentInChildren<UILabel>().text = ExlDataMgr.GetText(2162);
        }

        // SetState may still disable the button that was just restyled.
        SetState(thisAirCraftCarrier.state, thisAirCraftCarrier.formationId);

        // Each slider receives its base ratio, its bonus ratio and its label.
        HealthSlider.Init(HealthValue, HealthValue2, HealthNum);
        DefencethSlider.Init(DefencethValue, DefencethValue2, DefenceNum);
        SpeedSlider.Init(SpeedValue, SpeedValue2, SpeedNum);
        GatherSlider.Init(GatherValue, GatherValue2, GatherNum);
        CommondSlider.Init(CommondValue, CommondValue2, CommondNum);
        LoadSlider.Init(LoadValue, LoadValue2, LoadNum);
    }

    /////计算航母加了几点属性后的值
    private void SetAddProfileValue()
    {
        if (curCVLine != null)
        {
            int SpecialBoostId = (int)curCVLine.GetRowField(ExlField_CVData.SpecialBoostID_1);
            // A slot counts only when its id is not -1 and is below 200; the three blocks repeat
            // the same steps on the _1, _2 and _3 fields.
            if (SpecialBoostId != -1 && SpecialBoostId < 200)
            {
                int attID = 0;
                ExlRow _SpecialBoostRow = ExlDataMgr.RoleBoosts.GetRowById(SpecialBoostId);
                // If RoleBoosts has no such row, attID stays 0 and is passed on unchanged.
                if (_SpecialBoostRow != null)
                {
                    attID = (int)_SpecialBoostRow.GetRowField(ExlField_RoleBoosts.AttributeID);
                }
                // The bonus amount comes from the CVData row, not from the RoleBoosts row.
                int attVal = (int)curCVLine.GetRowField(ExlField_CVData.SpecialBoostVal_1);
                AddValueByAttId(attID, attVal);
            }
            SpecialBoostId = (int)curCVLine.GetRowField(ExlField_CVData.SpecialBoostID_2);
            if (SpecialBoostId != -1 && SpecialBoostId < 200)
            {
                int attID = 0;
                ExlRow _SpecialBoostRow = ExlDataMgr.RoleBoosts.GetRowById(SpecialBoostId);
                if (_SpecialBoostRow != null)
                {
                    attID = (int)_SpecialBoostRow.GetRowField(ExlField_RoleBoosts.AttributeID);
                }
                int attVal = (int)curCVLine.GetRowField(ExlField_CVData.SpecialBoostVal_2);

                AddValueByAttId(attID, attVal);
            }
            SpecialBoostId = (int)curCVLine.GetRowField(ExlField_CVData.SpecialBoostID_3);
            if (SpecialBoostId != -1 && SpecialBoostId < 200)
            {
                int attID = 0;
                ExlRow _SpecialBoostRow = ExlDataMgr.RoleBoosts.GetRowById(SpecialBoostId);
                if (_SpecialBoostRow != null)
                {
                    attID = (int)_SpecialBoostRow.GetRowField(ExlField_RoleBoosts.AttributeID);
                }
                int attVal = (int)curCVLine.GetRowField(ExlField_CVData.SpecialBoostVal_3);

                AddValueByAttId(attID, attVal);
            }
        }

    }

    /////计算航母加了几点属性后的值
    private void AddValueByAttId(int attributeId, int val)
    {
        // Each case stores val divided by the stat's _Z column as the bonus ratio; for example,
        // val 50 against Z 500 gives 0.1. An attributeId that matches no case changes nothing.
        switch (attributeId)
        {
            // The text suffix is appended only when the ratio is positive. If two slots share an
            // attribute, the later ratio replaces the earlier one while both suffixes stay in the
            // label.
            case (int)RoleProfileType.Aircraft_DEF://防御
                {
                    DefencethValue2 = (val * 1f) / ((int)curCVLine.GetRowField(ExlField_CVData.CVDef_Z) * 1f);
                    if (DefencethValue2 > 0)
                    {
                        DefenceNum.text += (GreenText + "+" + val);
                    }
                    break;
                }
            case (int)RoleProfileType.Aircraft_HP://血量
                {
                    HealthValue2 = (val * 1f) / ((int)curCVLine.GetRowField(ExlField_CVData.CV_HP_Z) * 1f);
                    if (HealthValue2 > 0)
                    {
                        HealthNum.text += (GreenText + "+" + val);
                    }
                    break;
                }
            case (int)RoleProfileType.Aircraft_Command://航速
                {
                    SpeedValue2 = (val * 1f) / ((int)curCVLine.GetRowField(ExlField_CVData.Speed_Z) * 1f);
                    if (SpeedValue2 > 0)
                    {
                        // The unit text is repeated after the bonus, matching the base text
                        // written in InitAllLabel.
                        SpeedNum.text = SpeedNum.text + GreenText + "+" + val + " " + ExlDataMgr.GetText(4901);
                    }
                    break;
                }
            case (int)RoleProfileType.Aircraft_CargoCapacity://载机
                {
                    LoadValue2 = (val * 1f) / ((int)curCVLine.GetRowField(ExlField_CVData.Cargo_Z) * 1f);
                    if (LoadValue2 > 0)
                    {
                        LoadNum.text = LoadNum.text + GreenText + "+" + val + " " + ExlDataMgr.GetText(4900);
                    }
                    break;
                }
            case (int)RoleProfileType.Aircraft_Range://指挥
                {
                    CommondValue2 = (val * 1f) / ((int)curCVLine.GetRowField(ExlField_CVData.Command_Z) * 1f);
                    if (CommondValue2 > 0)
                    {
                        CommondNum.text = CommondNum.text + GreenText + "+" + val + " " + ExlDataMgr.GetText(4904);
                    }
                    break;
                }
            case (int)RoleProfileType.Aircraft_Investigate://侦查
                {
                    GatherValue2 = (val * 1f) / ((int)curCVLine.GetRowField(ExlField_CVData.Gather_Z) * 1f);
                    if (GatherValue2 > 0)
                    {
                        GatherNum.text = GatherNum.text + GreenText + "+" + val + " " + ExlDataMgr.GetText(1736);
                    }
                    break;
                }
        }
    }

    /////血量条显示
    void SetSliderValue(int have, int all)
    {
        Exp.text = have.ToQianFenHaoString() + "/" + all.ToQianFenHaoString();
        // Float division: for example, 750/1000 gives 0.75, which shows the add-HP button and
        // starts the polling.
        ExpSlider.value = (float)have / all;
        if (ExpSlider.value < 1f)
        {
            isInAutoHealth = true;
            AddHpBtn.SetActive(true);
            // Setting CountDown to 0 makes Update poll on the very next frame instead of waiting a
            // second.
            CountDown = 0;
        }
        else
        {
            AddHpBtn.SetActive(false);
            isInAutoHealth = false;
        }
    }

    /////如果航母参战或在战中那么按钮就会消失
    public void SetState(int state, int formationid)
    {
        // States up to good, plus inFormation, damage and repairing, let SetBtn(true) decide from
        // the formation's state; any other state greys out the button.
        if (state <= (int)AircraftCarrierState.good ||
                state == (int)AircraftCarrierState.inFormation ||
                state == (int)AircraftCarrierState.damage ||
                state == (int)AircraftCarrierState.repairing)
        {
            SetBtn(true);
        }
        else
        {
            SetBtn(false);
        }
    }

    /////关闭界面
    public void CloseUIWindow()
    {
        WorldUIMain.Instance.CloseWindowsBase();
    }

    /////点击向左箭头事件
    public void ClickLeft()
    {
        var index = GetIndex();
        // Tries the neighbour first, then the entry two steps away. GetIndex's -100 matches no
        // key, so nothing moves when no entry is centered.
        if (Children.ContainsKey(index - 1))
        {
            CenterOnChild.CenterOn(Children[index - 1].transform);
        }
        else if (Children.ContainsKey(index - 2))
        {
            CenterOnChild.CenterOn(Children[index - 2].transform);
        }
    }

    /////点击向右箭头事件
    public void ClickRight()
    {
        var index = GetIndex();
        // Mirror of ClickLeft; at the last index neither +1 nor +2 exists, so nothing happens.
        if (Children.ContainsKey(index + 1))
        {
            CenterOnChild.CenterOn(Children[index + 1].transform);
        }
        else if (Children.ContainsKey(index + 2))
        {
            CenterOnChild.CenterOn(Children[index + 2].transform);
        }
    }
    /////初始化开始坐标
    void InitPosition()
    {
        if (Children.ContainsKey(FristPosition))
        {
            CenterOnChild.CenterOn(Children[FristPosition].transform);
        }
    }
    /////如果当前滑动的物体下表存在就返回下表，否则返回-100
    int GetIndex()
    {
        // Scans keys 0 through childCount inclusive and compares by GameObject reference. Key 0
        // never matches because keys start at 1.
        for (int i = 0; i <= ACParent.transform.childCount; i++)
        {
            if (Children.ContainsKey(i))
            {
                if (Children[i] == CenterOnChild.centeredObject)
                {
                    return i;
                }
            }
        }
        return -100;
    }


    //////确认按钮
    public void ClickOKBtn()
    {
        // Branches are checked in order and only the first match runs. For example, a damaged
        // carrier that is already this formation's carrier takes the removal branch, not a
        // damaged-carrier one.
        if (thisAirCraftCarrier == null)
            return;
        //不能上阵
        if (thisAirCraftCarrier.state != (int)AircraftCarrierState.inFormation &&
                thisAirCraftCarrier.state != (int)AircraftCarrierState.good &&
                thisAirCraftCarrier.state != (int)AircraftCarrierState.damage &&
                thisAirCraftCarrier.state != (int)AircraftCarrierState.repairing)
        {
            // A carrier in any state other than inFormation, good, damage or repairing only gets a
            // message.
            ShowCant();
        }
        else if (FprmationInfo.airCraft == thisAirCraftCarrier.produceId)//下阵
        {
            // Outside the alert formation, removal needs a confirmation that leads to
            // WillHaveNoAC; in the alert formation it only shows a message and closes the window.
            if (FprmationInfo.formationId != Game.DockMgr.AlertFormationID)
            {
                MessageCase temp = new MessageCase();
                temp.Show(ExlDataMgr.GetText(2163), WorldUIMain.Instance.CenterCityUI,

                    WillHaveNoAC, null, null, null);
            }
            else
            {
                //提示该航母刚刚下阵需要一段时间才能上阵 
                if (DockUI.IsFristPeaceTime)
                {
                    Singleton<MessageTotalMgr>.Instance.PushMessage(-127009, false);
                }
                else
                {
                    Singleton<MessageTotalMgr>.Instance.PushMessage(-120016, false);
                }
                CloseUIWindow();
                return;
            }
        }
        else if (thisAirCraftCarrier.formationId == Game.DockMgr.AlertFormationID && FprmationInfo.formationId != Game.DockMgr.AlertFormationID)
        {
            // A carrier held by the alert formation cannot go to another formation; only a message
            // is shown, and the window stays open.
            Singleton<MessageTotalMgr>.Instance.PushMessage(-120017, false);
        }
        else if (thisAirCraftCarrier.state != (int)AircraftCarrierState.good && thisAirCraftCarrier.state != (int)AircraftCarrierState.damage && FprmationInfo.formationId != thisAirCraftCarrier.formationId)//舰队之间的换航母
        {
            // A carrier in another formation whose state is neither good nor damage needs one
            // confirmation, then goes to ChangeCV.
            MessageCase temp = new MessageCase();
            temp.Show(ExlDataMgr.GetText(2164), WorldUIMain.Instance.CenterCityUI,
                ChangeCV, null, null, null);
        }
        else if (thisAirCraftCarrier.state == (int)AircraftCarrierState.damage && FprmationInfo.formationId != thisAirCraftCarrier.formationId && thisAirCraftCarrier.formationId == 0)//指挥室的替换
        {
            // A damaged, unassigned carrier needs one confirmation with text 2165, then goes to
            // ChangeCV.
            MessageCase temp = new MessageCase();
            temp.Show(ExlDataMgr.GetText(2165), WorldUIMain.Instance.CenterCityUI,
                ChangeCV, null, null, null);
        }
        else if (thisAirCraftCarrier.state == (int)AircraftCarrierState.damage && FprmationInfo.formationId != thisAirCraftCarrier.formationId)//舰队之间的换破损的航母
        {
            // For a damaged carrier from another formation, RepairAC opens a second confirmation
            // before ChangeCV, so up to three dialogs can chain.
            MessageCase temp = new MessageCase();
            temp.Show(ExlDataMgr.GetText(2164), WorldUIMain.Instance.CenterCityUI,
                RepairAC, null, null, null);
        }
        else
        {
            /////向服务器发送阵型编组的请求的方法
            GameSendMsg.C2SForMationAircraftCarrier(DockForMationInfo.FormationID, thisAirCraftCarrier.produceId);
            CloseUIWindow();
        }
    }

    /// <summary>
    /// Only chains the second confirmation; obj is not read.
    /// </summary>
    private void RepairAC(object obj)
    {
        MessageCase temp = new MessageCase();
        temp.Show(ExlDataMgr.GetText(2165), WorldUIMain.Instance.CenterCityUI,
           ChangeCV, null, null, null);
    }


    void ChangeCV(object obj)
    {
        // If any battle-plane slot is empty (null info or plane_id <= 0) and the player owns at
        // least one plane, it asks again and leaves the request to ChangeCV3; the loop returns at
        // the first such slot.
        foreach (var item in thisAirCraftCarrier.battlePlane)
        {
            if (item.info == null || item.info.plane_id <= 0)
            {
                if (Game.AirPlaneMgr.AirPlaneList.Count > 0)
                {
                    MessageCase temp = new MessageCase();
                    temp.Show(ExlDataMgr.GetText(2166), WorldUIMain.Instance.CenterCityUI,
                        ChangeCV3, null, null, null);
                    return;
                }
            }
        }
        // Reached when no slot is empty or no planes are owned, and sends the request at once.
        GameSendMsg.C2SForMationAircraftCarrier(DockForMationInfo.FormationID, thisAirCraftCarrier.produceId);
        CloseUIWindow();
    }

    void WillHaveNoAC(object obj)
    {
        //服务器没有一下阵的消息,在下阵之前发一个改变舰队航母的消息，ID为-1时，航母下阵
        GameSendMsg.C2SForMationAircraftCarrier(DockForMationInfo.FormationID, -1);
        CloseUIWindow();
    }

    void ChangeCV3(object obj)
    {
        // Sends without checking the plane slots again.
        GameSendMsg.C2SForMationAircraftCarrier(DockForMationInfo.FormationID, thisAirCraftCarrier.produceId);
        CloseUIWindow();
    }

    void ShowCant()
    {
        Singleton<MessageTotalMgr>.Instance.PushMessage(-120018, false);
    }
    //进入恢复航母生命的界面
    public void ClickAddExpBtn()
    {
        // The entry is looked up by produceId so the cure box gets current data; nothing opens if
        // the carrier is not listed.
        foreach (var item in Game.CVMgr.CVInfoList)
        {
            if (item.produceId == thisAirCraftCarrier.produceId)
            {
                ComponentBase compontent = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Base/CVCureBox");
                int needGold = int.Parse(ExlField_GameConfig.GetArg2(73));
                float time = Game.CVMgr.GetCureTimeById(item.produceId);
                int needGold2 = 0;
                if (time >= 60)
                {
                    // Rounds time up in steps of 60 and multiplies by needGold. For example, 130
                    // gives 130/60 + 1 = 3.17, truncated to 3, so 3 × needGold; 120 gives exactly
                    // 2; anything under 60 costs one needGold.
                    needGold2 = (int)(time / 60 + (time % 60 == 0 ? 0 : 1)) * needGold;
                }
                else
                {
                    needGold2 = needGold;
                }
                ExlRow exlRow = ExlDataMgr.CVData.GetRowById(item.infoId);
                CVCureBox cvBox = (CVCureBox)compontent;
                cvBox.Init(item.produceId, needGold2, exlRow);
                break;
            }
        }
    }

    private void SetBtn(bool temp)
    {
        if (temp)
        {
            // Even with an allowed carrier state, a formation that is Outing or Battling disables
            // the button.
            if (FprmationInfo.state == (int)WarShipFormationState.Outing || FprmationInfo.state == (int)WarShipFormationState.Battling)
            {
                OkBtn.isEnabled = false;
                BtnLabel.color = Color.gray;
            }
            else
            {
                OkBtn.isEnabled = true;
            }
        }
        else
        {
            OkBtn.isEnabled = false;
            BtnLabel.color = Color.gray;
        }
    }
}
