/*
 * Fills a detail panel for one equipment table row: name, placement, up to four attribute rows, an
 * optional skill block with cooldown and cost, and a set of action buttons picked by a
 * ButtonMakeState. Init fills the panel for one id. InitHandBook calls Init, then builds a pooled
 * side list of every variant of the same kind and refills the panel through InItOnDropPan for the
 * chosen variant. The fields ItemId, isHave, isDress and buttonState are set first, then read by
 * SetButtonView, ButtonViewState and the click handlers. Update redraws the skill cooldown every
 * frame from ItemId.
 */
using UnityEngine;
using System.Collections.Generic;

public class DropDownPanel : ComponentBase
{
    /// <summary>
    /// 设备名称
    /// </summary>
    public UILabel ItemName;
    /// <summary>
    ///  位置名称
    /// </summary>
    public UILabel ItemPlaceName;
    /// <summary>
    /// 技能
    /// </summary>
    public GameObject Skill;
    /// <summary>
    ///  技能名
    /// </summary>
    public UILabel SkillName;
    /// <summary>
    /// 技能描述
    /// </summary>
    public UILabel SkillDis;
    /// <summary>
    /// 技能图片
    /// </summary>
    public UITexture SkillSpr;
    /// <summary>
    /// 技能背景
    /// </summary>
    public UITexture SkillQuality;
    /// <summary>
    ///  技能时间
    /// </summary>
    public UILabel SkillLab;
    /// <summary>
    ///  维修花费
    /// </summary>
    public UILabel SkillCost;
    /// <summary>
    /// 维修消耗精灵显示
    /// </summary>
    public UISprite SkillCostSpr;
    /// <summary>
    /// 技能CD
    /// </summary>
    public UISprite CDSpr;
    /// <summary>
    /// 技能时间
    /// </summary>
    public UILabel CDLab;

    /// <summary>
    /// Asset names of the last requested skill icon and skill background; DownLoadAssetCallback
    /// compares a finished download's name against these to decide which texture to reassign.
    /// </summary>
    private string skillIconStr;
    private string skillBgQuaStr;
    /// <summary>
    /// 技能 布局
    /// </summary>
    public UITable SkillGrid;

    /// <summary>
    /// 获取按钮
    /// </summary>
    public UIButton Btn_1;
    /// <summary>
    /// 装备按钮
    /// </summary>
    public UIButton Btn_2;
    /// <summary>
    /// 强化按钮
    /// </summary>
    public UIButton Btn_3;
    /// <summary>
    ///  突破按钮
    /// </summary>
    public UIButton Btn_4;
    /// <summary>
    /// 卸下按钮
    /// </summary>
    public UIButton Btn_5;

    /// <summary>
    /// 获取 按钮上的标签
    /// </summary>
    public UILabel Btn_1_Lab;

    /// <summary>
    /// 按钮布局
    /// </summary>
    public UITable BtnGrid;
    /// <summary>
    /// 新手教学箭头的锚点
    /// </summary>
    public UIGrid BtnGridNew;

    /// <summary>
    ///  列表范围组件
    /// </summary>
    public UIScrollView DropItemScoll;
    /// <summary>
    /// 列表父物体
    /// </summary>
    public GameObject Parent;
    /// <summary>
    /// 列表预制体
    /// </summary>
    private GameObject ItemPrefabs;
    /// <summary>
    /// 品质红点
    /// </summary>
    public GameObject QualityRedDot;
    /// <summary>
    /// 等级红点
    /// </summary>
    public GameObject LevelRedDot;

    /// <summary>
    /// 当前设备的ID
    /// </summary>
    [HideInInspector]
    public int ItemId;
    /// <summary>
    /// 属性1
    /// </summary>
    private int atr_1;
    /// <summary>
    /// 属性2
    /// </summary>
    private int atr_2;
    /// <summary>
    /// 属性3
    /// </summary>
    private int atr_3;
    /// <summary>
    /// 属性4
    /// </summary>
    private int atr_4;
    /// <summary>
    ///  属性ID1
    /// </summary>
    private int atr_value_1;
    /// <summary>
    /// 属性ID2
    /// </summary>
    private int atr_value_2;
    /// <summary>
    /// 属性ID3
    /// </summary>
    private int atr_value_3;
    /// <summary>
    /// 属性ID4
    /// </summary>
    private int atr_value_4;
    /// <summary>
    ///  这条数据的行
    /// </summary>
    private ExlRow line;
    /// <summary>
    /// 品质等级
    /// </summary>
    private int quality;
    /// <summary>
    /// 设备等级
    /// </summary>
    private int level;
    /// <summary>
    /// 技能id
    /// </summary>
    private int skill;
    /// <summary>
    /// 技能id对应的value
    /// </summary>
    private int skill_value;
    /// <summary>
    /// 技能消耗类型
    /// </summary>
    private int needResourceId;
    /// <summary>
    /// 技能消耗数量
    /// </summary>
    private int needNum;
    /// <summary>
    /// 弹出面板的table
    /// </summary>
    public UITable DropDownTabel;
    /// <summary>
    /// 技能的table
    /// </summary>
    private UITable skillTable;
    /// <summary>
    /// 是否已获得
    /// </summary>
    private bool isHave;
    /// <summary>
    /// 是否已装备
    /// </summary>
    private bool isDress;
    /// <summary>
    /// 战机装备改装备在哪个位置
    /// </summary>
    private int DressPlace;
    /// <summary>
    /// 是否有可升级品质的装备
    /// </summary>
    private bool isUpgradeQuality = false;
    /// <summary>
    /// 是否有可升级等级的装备
    /// </summary>
    private bool isUpgradeLevel = false;
    /// <summary>
    /// Four attribute row objects; GetFreeGO expects each to have a UILabel on child 0 for the name
    /// and on child 1 for the value.
    /// </summary>
    public GameObject[] Atr = new GameObject[4];

    /// <summary>
    ///  设备榜上列表上，需要存储列表对象
    /// </summary>
    private List<EquipmentItemTwo> EquipmentList1 = new List<EquipmentItemTwo>();
    /// <summary>
    ///  设备榜箭头按钮锚点用
    /// </summary>
    [HideInInspector]
    public int curACproductID;
    /// <summary>
    /// Decides which buttons SetButtonView shows; Init and InItOnDropPan overwrite it on every
    /// call.
    /// </summary>
    public ButtonMakeState buttonState = ButtonMakeState.Equip;     //按钮状态机

    /// <summary>
    /// Label caches indexed like Atr, filled lazily the first time GetFreeGO uses each slot.
    /// </summary>
    private UILabel[] AtrLab_Left = new UILabel[4];
    private UILabel[] AtrLab_Right = new UILabel[4];

    /// <summary>
    ///  初始化装备
    /// </summary>
    /// <param name="id"></param>
    /// <param name="IsHave"></param>
    /// <param name="IsDress"></param>
    public void Init(int id, bool IsHave, bool IsDress, bool isUpgradeLevel, bool isUpgradeQuality, ButtonMakeState buttonMakeState = ButtonMakeState.Obtain)
    {
        // 折叠条已展开时候，执行下面代码清理对应设备的 ButtonRadio
        CloseAllItemRadioButton();

        // These fields and the button view are set before the row lookup, so the buttons change
        // even when the id has no row and the method returns early below.
        ItemId = id;
        isHave = IsHave;
        isDress = IsDress;
        this.isUpgradeLevel = isUpgradeLevel;
        this.isUpgradeQuality = isUpgradeQuality;
        buttonState = buttonMakeState;
        SetButtonView();

        // When the id has no row the method stops here, and the previous name, attributes and
        // skill stay on screen.
        line = ExlDataMgr.CVEquipment.GetRowById(ItemId);
        if (line == null){
            return;
        }
        level = ExlField_CVEquipment.GetLevelById(ItemId);

        ItemName.color = ExlField_CVEquipment.GetItemColor(ItemId);
        ItemName.text = ExlDataMgr.GetTranslation(ExlField_CVEquipment.GetNameById(ItemId));
        ItemPlaceName.text = ExlField_CVEquipment.GetPlace(ItemId);      
        atr_1 = (int)line.GetRowField(ExlField_CVEquipment.Attribute_1);
        atr_2 = (int)line.GetRowField(ExlField_CVEquipment.Attribute_2);
        atr_3 = (int)line.GetRowField(ExlField_CVEquipment.Attribute_3);
        atr_4 = (int)line.GetRowField(ExlField_CVEquipment.Attribute_4);
        atr_value_1 = (int)line.GetRowField(ExlField_CVEquipment.Value_1);
        atr_value_2 = (int)line.GetRowField(ExlField_CVEquipment.Value_2);
        atr_value_3 = (int)line.GetRowField(ExlField_CVEquipment.Value_3);
        atr_value_4 = (int)line.GetRowField(ExlField_CVEquipment.Value_4);

        // All attribute slots are hidden first because GetFreeGO fills the first inactive slot;
        // with atr_1 = 0 and atr_2 > 0, attribute 2 lands in Atr[0] but still takes its colour
        // from index 2.
        HideAll();

        //根据需要的装备属性初始化 显示
        if (atr_1 > 0)
            GetFreeGO(atr_1, atr_value_1, 1);
        if (atr_2 > 0)
            GetFreeGO(atr_2, atr_value_2, 2);
        if (atr_3 > 0)
            GetFreeGO(atr_3, atr_value_3, 3);
        if (atr_4 > 0)
            GetFreeGO(atr_4, atr_value_4, 4);

        // A skill id of 0 or less hides the whole skill block.
        skill = ((int)line.GetRowField(ExlField_CVEquipment.Skill));
        if (skill > 0)
        {
            Skill.SetActive(true);
            // Resource type and amount are stored here for InitButtonState, which draws the cost
            // icon and number.
            needResourceId = ExlField_EquipmentSkill.GetResourceTypeById(skill);
            needNum = ExlField_EquipmentSkill.GetResourceNumById(skill);
            SkillName.text = ExlDataMgr.GetTranslation(ExlField_EquipmentSkill.GetNameById(skill));
            skillIconStr = ExlField_EquipmentSkill.GetIconById(skill);
            // DownLoadAssetCallback is passed so the texture can be assigned again once this asset
            // name reports as downloaded.
            SkillSpr.mainTexture = GameAssetCache.LoadTexture(skillIconStr, true, true,true,true,true,null, DownLoadAssetCallback);
            SkillDis.text = ExlField_EquipmentSkill.GetDescribeById(skill);
            skillBgQuaStr = Game.CVMgr.ShowQualityItemBackgroundSpr(ExlField_EquipmentSkill.GetQualityById(skill));
            SkillQuality.mainTexture = GameAssetCache.LoadTexture(skillBgQuaStr, true, true, true, true, true, null, DownLoadAssetCallback);
            SkillLab.text = ExlField_EquipmentSkill.GetSkillCDById(skill);
            // Draws the cooldown right away instead of waiting for the next Update.
            SkillCDView(ItemId);
            InitButtonState();
            SkillGrid.Reposition();
        }
        else Skill.SetActive(false);
        // Must run after SetButtonView, because it overrides that visibility according to isDress,
        // isHave and the upgrade flags.
        ButtonViewState();
        // skillTable is normally found in Awake; this lookup covers a call that arrives before
        // Awake has run.
        if (skillTable == null) skillTable = SkillLab.GetComponentInParent<UITable>();
        skillTable.Reposition();

        // Child sizes changed above, so the outer table is laid out again last.
        ReSetPosition();
    }


    /// <summary>
    ///  初始化弹出框（图鉴）
    /// </summary>
    /// <param name="id">当前装备的ID</param>
    /// <param name="haveid">这一批装备中有没有已获得的，如果没有则为0</param>
    /// <param name="IsDress"></param>
    public void InitHandBook(int id, int haveid, bool IsDress, bool isUpgradeLevel, bool isUpgradeQuality, ButtonMakeState buttonMakeState = ButtonMakeState.Obtain)
    {
        // Init runs first with Obtain buttons, treating haveid > 0 as owned; the variant picked
        // below then refills the right side.
        Init(id, haveid > 0, IsDress, isUpgradeLevel, isUpgradeQuality, ButtonMakeState.Obtain);
        // 装备种类id
        int equipmentKindId = id / 10;

        List<int> equipmentList = new List<int>();
        // 查这种装备是否拥有
        for (int temp = 9; temp >= 1; temp--)
        {
            // Candidate ids share the kind prefix with last digits 9 down to 1, e.g. id 1203 gives
            // kind 120 and checks 1209, 1208 … 1201; only ids with a table row are kept, in that
            // descending order.
            int haveInListEquipTypeId = equipmentKindId * 10 + temp;
            ExlRow line1 = ExlDataMgr.CVEquipment.GetRowById(haveInListEquipTypeId);
            if (line1 != null)
            {
                equipmentList.Add(haveInListEquipTypeId);
            }
        }


        // Pooled list items are only deactivated, so GetItemUI below reuses them before creating
        // new ones.
        HideAll_();
        // 折叠条已展开时候，执行下面代码用
        bool inClickThreeEquip = false;

        EquipmentItemTwo firstItem = null;

        for (int i = 0; i < equipmentList.Count; i++)
        {
            EquipmentItemTwo item = GetItemUI();
            if (i == 0)
            {
                firstItem = item;
            }
            // Ownership is checked per variant against both owned lists, not taken from haveid.
            bool currDropItemIsHave = JudgeIfHave(equipmentList[i]);
            item.InitDropItem(equipmentList[i], currDropItemIsHave, this, i);

            // 这里把点击左侧列表的选中状态代码复制到这里
            if (!inClickThreeEquip && currDropItemIsHave)
            {
                // The first owned variant in list order (the highest last digit) is shown and
                // selected; every other item is deselected.
                inClickThreeEquip = true;
                InItOnDropPan(equipmentList[i], true, ButtonMakeState.Obtain);
                item.SetRadioButton(true);
            }
            else
            {
                item.SetRadioButton(false);
            }
        }
        // If no variant is owned, the first listed variant is shown as not owned; equipmentList[0]
        // and firstItem need at least one variant row to exist.
        if (!inClickThreeEquip)
        {
            // 代表你点击的第一个格子中什么都没有
            inClickThreeEquip = true;
            InItOnDropPan(equipmentList[0], false, ButtonMakeState.Obtain);
            firstItem.SetRadioButton(true);
        }

        // The grid is laid out first so the scroll view's later pass sees the final item
        // positions.
        Parent.GetComponent<UIGrid>().Reposition();
        DropItemScoll.RepositionLate();
    }

    /// <summary>
    ///  判断对应装备ID中，角色和机师有没有拥有
    /// </summary>
    /// <param name="itemId"></param>
    /// <returns></returns>
    bool JudgeIfHave(int itemId)
    {
        // Ownership means any non-null entry with this itemId in either the item list or the
        // aircraft list; the first match returns true.
        for (int index = 0; index < Game.CVMgr.RoleItemCVEquipList.Count; ++index)
        {
            if (Game.CVMgr.RoleItemCVEquipList[index] != null && Game.CVMgr.RoleItemCVEquipList[index].itemId == itemId)
            {
                return true;
            }
        }
        for (int index = 0; index < Game.CVMgr.RoleAircraftCVEquipList.Count; ++index)
        {
            if (Game.CVMgr.RoleAircraftCVEquipList[index] != null && Game.CVMgr.RoleAircraftCVEquipList[index].itemId == itemId)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    ///  隐藏所有列表中按钮状态
    /// </summary>
    public void CloseAllItemRadioButton()
    {
        // Deselects every pooled item, including inactive ones.
        for (int index = 0; index < EquipmentList1.Count; ++index)
        {
            EquipmentList1[index].SetRadioButton(false);
        }
    }

    /// <summary>
    ///  初始化时隐藏所有列表物体
    /// </summary>
    void HideAll_()
    {
        // Items are deactivated, not destroyed, so the pool keeps its size.
        if (EquipmentList1.Count > 0)
        {
            for (int index = 0; index < EquipmentList1.Count; ++index)
            {
                if (EquipmentList1[index].gameObject.activeSelf)
                {
                    EquipmentList1[index].gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// 排序方法，品质从低到高
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <returns></returns>
    public int SortEquipList(int x, int y)
    {
        // Orders ids by rank, highest first: ranks 5 and 3 give -1, so x sorts before y; equal
        // ranks give 0.
        int qualityX = ExlField_CVEquipment.GetRankById(x);
        int qualityY = ExlField_CVEquipment.GetRankById(y);


        if (qualityX > qualityY)
        {
            return -1;
        }
        else if (qualityX < qualityY)
        {
            return 1;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    ///  给list中添加预制体 列表物体使用
    /// </summary>
    /// <returns></returns>
    public EquipmentItemTwo GetItemUI()
    {
        // Returns the first inactive pooled item after reactivating it; a new one is created only
        // when all are in use.
        for (int index = 0; index < EquipmentList1.Count; index++)
        {
            if (EquipmentList1[index] != null && !EquipmentList1[index].gameObject.activeSelf)
            {
                EquipmentList1[index].gameObject.SetActive(true);
                return EquipmentList1[index];
            }
        }

        // New items are parented under Parent from the prefab loaded in Awake and added to the
        // pool for later reuse.
        GameObject equipOneSprite = NGUITools.AddChild(Parent, ItemPrefabs);
        EquipmentItemTwo itemUI = equipOneSprite.GetComponent<EquipmentItemTwo>();
        EquipmentList1.Add(itemUI);
        return itemUI;
    }

    /// <summary>
    /// 初始化左侧列表点击之后的右侧弹出框
    /// </summary>
    /// <param name="id"></param>
    /// <param name="IsHave"></param>
    public void InItOnDropPan(int id, bool IsHave, ButtonMakeState buttonMakeState = ButtonMakeState.Obtain)
    {
        // Refills the panel like Init but keeps isDress and the upgrade flags, and does not clear
        // the list's radio buttons.
        ItemId = id;
        isHave = IsHave;
        buttonState = buttonMakeState;
        SetButtonView();
        
        line = ExlDataMgr.CVEquipment.GetRowById(ItemId);
        if (line == null)
        {
            return;
        }
        level = ExlField_CVEquipment.GetLevelById(ItemId);

        ItemName.color = ExlField_CVEquipment.GetItemColor(ItemId);
        ItemName.text = ExlDataMgr.GetTranslation(ExlField_CVEquipment.GetNameById(ItemId));
        ItemPlaceName.text = ExlField_CVEquipment.GetPlace(ItemId);

        atr_1 = ((int)line.GetRowField(ExlField_CVEquipment.Attribute_1));
        atr_2 = ((int)line.GetRowField(ExlField_CVEquipment.Attribute_2));
        atr_3 = ((int)line.GetRowField(ExlField_CVEquipment.Attribute_3));
        atr_4 = ((int)line.GetRowField(ExlField_CVEquipment.Attribute_4));

        atr_value_1 = ((int)line.GetRowField(ExlField_CVEquipment.Value_1));
        atr_value_2 = ((int)line.GetRowField(ExlField_CVEquipment.Value_2));
        atr_value_3 = ((int)line.GetRowField(ExlField_CVEquipment.Value_3));
        atr_value_4 = ((int)line.GetRowField(ExlField_CVEquipment.Value_4));

        // Same slot-filling order as in Init: all slots are hidden, then each attribute above 0
        // takes the next free slot.
        HideAll();

        //根据需要的装备属性初始化 显示
        if (atr_1 > 0)
            GetFreeGO(atr_1, atr_value_1, 1);
        if (atr_2 > 0)
            GetFreeGO(atr_2, atr_value_2, 2);
        if (atr_3 > 0)
            GetFreeGO(atr_3, atr_value_3, 3);
        if (atr_4 > 0)
            GetFreeGO(atr_4, atr_value_4, 4);

        skill = ((int)line.GetRowField(ExlField_CVEquipment.Skill));
        if (skill > 0)
        {
            Skill.SetActive(true);
            SkillName.text = ExlDataMgr.GetTranslation(ExlField_EquipmentSkill.GetNameById(skill));
            skillIconStr = ExlField_EquipmentSkill.GetIconById(skill);
            SkillSpr.mainTexture = GameAssetCache.LoadTexture(skillIconStr, true, true, true, true, true, null, DownLoadAssetCallback);
            SkillDis.text = ExlField_EquipmentSkill.GetDescribeById(skill);
            skillBgQuaStr = Game.CVMgr.ShowQualityItemBackgroundSpr(ExlField_EquipmentSkill.GetQualityById(skill));
            SkillQuality.mainTexture = GameAssetCache.LoadTexture(skillBgQuaStr, true, true, true, true, true, null, DownLoadAssetCallback);
            SkillLab.text = ExlField_EquipmentSkill.GetSkillCDById(skill);

            SkillCDView(ItemId);
            // The cost amount is refreshed before InitButtonState draws it.
            needNum = ExlField_EquipmentSkill.GetResourceNumById(skill);
            InitButtonState();
            SkillGrid.Reposition();
        }
        else
        {
            Skill.SetActive(false);
        }
        ButtonViewState();
        if (skillTable == null)
            skillTable = SkillLab.GetComponentInParent<UITable>();
        skillTable.Reposition();

        ReSetPosition();
    }
    

    /// <summary>
    /// 更新控件排列位置
    /// </summary>
    private void ReSetPosition()
    {
        // The immediate pass and the late pass are both requested, so sizes that settle after this
        // frame are also laid out.
        DropDownTabel.Reposition();
        DropDownTabel.RepositionLate();
    }


    /// <summary>
    /// ItemPrefabs must be loaded here before GetItemUI can create list items.
    /// </summary>
    void Awake()
    {
        skillTable = SkillLab.GetComponentInParent<UITable>();
        ItemPrefabs = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Equipment/EquipmentItemTwo",false);
    }

    /// <summary>
    /// 根据按钮状态机切换按钮显示
    /// </summary>
    void SetButtonView()
    {
        // Upgrade shows Btn_3 and Btn_4, Obtain shows only Btn_1, and Equip hides all five so
        // ButtonViewState can show Btn_2 or Btn_5; any other state leaves visibility as it was.
        switch (buttonState)
        {
            case ButtonMakeState.Upgrade:
                Btn_1.gameObject.SetActive(false);
                Btn_2.gameObject.SetActive(false);
                Btn_3.gameObject.SetActive(true);
                Btn_4.gameObject.SetActive(true);
                Btn_5.gameObject.SetActive(false);
                break;
            case ButtonMakeState.Obtain:
                Btn_1.gameObject.SetActive(true);
                Btn_2.gameObject.SetActive(false);
                Btn_3.gameObject.SetActive(false);
                Btn_4.gameObject.SetActive(false);
                Btn_5.gameObject.SetActive(false);
                break;

            case ButtonMakeState.Equip:
                Btn_1.gameObject.SetActive(false);
                Btn_2.gameObject.SetActive(false);
                Btn_3.gameObject.SetActive(false);
                Btn_4.gameObject.SetActive(false);
                Btn_5.gameObject.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// Polled every frame so the cooldown fill and time text keep counting; SkillCDView returns at
    /// once when ItemId is 0.
    /// </summary>
    void Update()
    {
        SkillCDView(ItemId);
    }

    void ButtonViewState()
    {
        // In Equip state a dressed item shows Btn_5 and hides Btn_2, otherwise the reverse, the
        // same swap SetDressState performs.
        if (buttonState == ButtonMakeState.Equip)
        {
            if (isDress)
            {
                if (!Btn_5.gameObject.activeSelf)
                {
                    Btn_5.gameObject.SetActive(true);
                }
                Btn_2.gameObject.SetActive(false);
            }
            else
            {
                if (!Btn_2.gameObject.activeSelf)
                {
                    Btn_2.gameObject.SetActive(true);
                }
                Btn_5.gameObject.SetActive(false);
            }
        }
        // Btn_1 is only changed while visible: owned items disable it and set one text entry,
        // unowned items enable it with another.
        if (Btn_1.gameObject.activeSelf)
        {
            if (isHave)
            {
                Btn_1.isEnabled = false;
                Btn_1_Lab.text = ExlDataMgr.GetText(2000507);
            }
            else
            {
                Btn_1.isEnabled = true;
                Btn_1_Lab.text = ExlDataMgr.GetText(2000669);
            }
        }

        // In Upgrade state the quality dot follows isUpgradeQuality, and Btn_3 shows only when
        // GetIfLevelUpById returns 1; the level dot is updated only in that case.
        if (buttonState == ButtonMakeState.Upgrade)
        {
            if (isUpgradeQuality)
            {
                QualityRedDot.SetActive(true);
            }
            else
            {
                QualityRedDot.SetActive(false);
            }

            if (ExlField_CVEquipment.GetIfLevelUpById(ItemId) == 1)
            {
                Btn_3.gameObject.SetActive(true);
                if (isUpgradeLevel)
                {
                    LevelRedDot.SetActive(true);
                }
                else
                {
                    LevelRedDot.SetActive(false);
                }
            }
            else
            {
                Btn_3.gameObject.SetActive(false);
            }

            // Both layouts are optional and null-checked before the button row is laid out again.
            if (BtnGrid != null) BtnGrid.Reposition();
            if(BtnGridNew != null) BtnGridNew.Reposition();
        }
    }

    /// <summary>
    ///  技能CD显示
    /// </summary>
    /// <param name="equipmentInfoId"></param>
    void SkillCDView(int equipmentInfoId)
    {
        // Skipped when the cooldown widgets are unassigned or no item is loaded.
        if (CDSpr == null || CDLab == null || equipmentInfoId == 0)
        {
            return;
        }
        int skillCategoryID = ExlField_CVEquipment.GetSkillCategoryIdById(equipmentInfoId);
        // The remaining value comes from the current product id and the item's skill category, not
        // from the skill id, and is formatted below as whole seconds.
        float skillCanUse = Game.CVMgr.GetEquipSkillCanUse(Game.CVMgr.CurCVEquipmentProductID, skillCategoryID);

        // Any positive remaining value shows the overlay; 0 or less hides both widgets.
        if (skillCanUse > 0)
        {
            CDSpr.gameObject.SetActive(true);
            CDLab.gameObject.SetActive(true);

            int equipSkillTableID = ExlField_CVEquipment.GetSkillidById(equipmentInfoId);
            float skillCDNum = ExlField_EquipmentSkill.GetSkillCDNumById(equipSkillTableID);
            if (skillCDNum > 0)
            {
                // Fill is remaining over total, e.g. 30 remaining of 120 gives 0.25; a total of 0
                // or less leaves the fill and text as they were.
                CDSpr.fillAmount = skillCanUse / skillCDNum;
                CDLab.text = DateTimeExtend.ToDayHourMinuteSecondString((int)skillCanUse);
            }
        }
        else
        {
            CDSpr.gameObject.SetActive(false);
            CDLab.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 下载图标回掉
    /// </summary>
    /// <param name="assetName"></param>
    private void DownLoadAssetCallback(string assetName)
    {
        // Names are compared case-insensitively and the icon is checked first, so if both names
        // match only the icon reloads.
        if (!string.IsNullOrEmpty(skillIconStr) && skillIconStr.ToLower() == assetName.ToLower())
        {
           SkillSpr.mainTexture = GameAssetCache.LoadTexture(skillIconStr, true, true, true, true, true, null, DownLoadAssetCallback);
        }
        else if (!string.IsNullOrEmpty(skillBgQuaStr) && skillBgQuaStr.ToLower() == assetName.ToLower())
        {
            SkillQuality.mainTexture = GameAssetCache.LoadTexture(skillBgQuaStr, true, true, true, true, true, null, DownLoadAssetCallback);
        }
    }

    /// <summary>
    /// 暂时用来隐藏所有Atr
    /// </summary>
    void HideAll()
    {
        // Also hides the skill block; Init and InItOnDropPan show it again when the row has a
        // skill.
        for (int i = 0; i < Atr.Length; i++)
            if (Atr[i].activeSelf == true)
                Atr[i].SetActive(false);
        Skill.SetActive(false);
    }
    /// <summary>
    /// 拿到一个属性atr
    /// </summary>
    /// <param name="atr"></param>
    /// <param name="value"></param>
    void GetFreeGO(int atr, int value, int index)
    {
        // Takes the first inactive slot; if all four are active the attribute is not shown. index
        // is the 1-based attribute number used only for the name colour.
        for (int i = 0; i < Atr.Length; i++)
        {
            if (Atr[i] != null && Atr[i].activeSelf == false)
            {
                Atr[i].SetActive(true);
                // The attribute id is looked up in RoleBoosts to get its display name.
                ExlRow row = ExlDataMgr.RoleBoosts.GetRowById(atr);
                if (AtrLab_Left[i] == null)
                    AtrLab_Left[i] = Atr[i].transform.GetChild(0).GetComponent<UILabel>();
                if (AtrLab_Right[i] == null)
                    AtrLab_Right[i] = Atr[i].transform.GetChild(1).GetComponent<UILabel>();
                AtrLab_Left[i].text = ExlDataMgr.GetTranslation(
                    row.GetRowField(ExlField_RoleBoosts.BoostsName).ToString());
                AtrLab_Left[i].color = ExlField_CVEquipment.GetAtrColor(ItemId, index);
                int valueAttribute = ExlField_RoleBoosts.GetValueType(atr);
                // Value type 1 is shown as a percentage of 10000, e.g. 1250 becomes 12.5%; other
                // types show the raw integer.
                if (valueAttribute == 1)
                {
                    AtrLab_Right[i].text = value / 10000f * 100 + "%";
                }
                else
                {
                    AtrLab_Right[i].text = value.ToString();
                }
                break;
            }
        }
    }
   
    /// <summary>
    ///  当我们点击未装配界面的按钮时弹出的获得按钮
    /// </summary>
    public void ClickObtainDown() 
    {
        // Does nothing for owned items or when no item id is loaded.
        if (isHave)
        {
            return;
        }
        if (ItemId > 0)
        {
            AirTipsUI.AddCVEquipmentTips(ItemId, 40, 0);
        }
    }

    #region 
    /// <summary>
    /// 我们点击弹出的升级按钮时，弹出升级界面
    /// </summary>
    /// <returns></returns>
    public void UpgradeLevelClick()
    {
        // The level-up window opens only when IfCanUpdateLv allows it; otherwise a message is
        // pushed and nothing opens.
        bool ifCanUpdateLvl = ExlField_EquipmentLevelUp.IfCanUpdateLv(ItemId);
        if (!ifCanUpdateLvl)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-127096, false);
            return;
        }
        ComponentBase target = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Equipment/EquipmentUpgradePrefab");
        if (target == null) return;
        // The opened window's component is cast directly, so the prefab must carry an
        // EquipmentUpgradePanel.
        EquipmentUpgradePanel panel = (EquipmentUpgradePanel)target;
        panel.InitUI(ItemId);
    }
    /// <summary>
    /// 我们点击弹出的品质升级按钮时，弹出品质升级界面
    /// </summary>
    public void UpgradeQualityClick()
    {
        // A next id of 0 or less means there is no next quality, so a message is pushed instead.
        int NextId = ExlField_EquipmentQualityUp.GetNextIDbyid(ItemId);
        if (NextId <=0)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-127097, false);
            return;
        }
        ComponentBase target = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Equipment/EquipmentImproveQualityPrefab");
        if (target == null) return;
        EquipUpgradeQualityPanel panel = (EquipUpgradeQualityPanel)target;
        panel.InitUI(ItemId);
    }
    /// <summary>
    /// 点击装备 安装按钮
    /// </summary>
    /// <returns></returns>
    public void EquipmentClick()
    {
        // The loading overlay opens before the request; no request is sent when no product is
        // selected.
        LittleLoading.Open(10f);
        // When ItemId is 0, DressPlace keeps its value from the previous call.
        if (ItemId != 0) DressPlace = ExlField_CVEquipment.GetPlaceById(ItemId);
        if (Game.CVMgr.CurCVEquipmentProductID > 0) GameSendMsg.C2SCVEquipInstall(ItemId,
            Game.CVMgr.CurCVEquipmentProductID, DressPlace);
    }
    /// <summary>
    /// 点击装备 卸载按钮
    /// </summary>
    /// <returns></returns>
    public void DischargeClick()
    {
        // Same order as EquipmentClick, but uninstall sends only the product id and the place.
        LittleLoading.Open(10f);
        if (ItemId != 0) DressPlace = ExlField_CVEquipment.GetPlaceById(ItemId);
        if (Game.CVMgr.CurCVEquipmentProductID > 0) GameSendMsg.C2SCVEquipUninstall(Game.CVMgr.CurCVEquipmentProductID, DressPlace);
    }
    /// <summary>
    /// 当装备状态改变时
    /// </summary>
    /// <param name="state"></param>
    /// <returns></returns>
    public void SetDressState(bool state)
    {
        // Swaps Btn_2 and Btn_5 like ButtonViewState but leaves isDress unchanged, so a later Init
        // or ButtonViewState call uses the stored flag.
        if(state)
        {
            if (!Btn_5.gameObject.activeSelf) Btn_5.gameObject.SetActive(true);
            Btn_2.gameObject.SetActive(false);
        }
        else{
            if (!Btn_2.gameObject.activeSelf) Btn_2.gameObject.SetActive(true);
            Btn_5.gameObject.SetActive(false);
        }
    }
    #endregion
    /// <summary>
    /// 点击查看详细
    /// </summary>
    /// <returns></returns>
    public void TipBtnClick()
    {
        ComponentBase target = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Equipment/CVAttributeShowPanel");
        if (target == null) return;
        // The opened window's component is cast directly, so the prefab must carry a
        // CVAttributeShowPanel.
        CVAttributeShowPanel panel = (CVAttributeShowPanel)target;
        panel.ShowDetail(ItemId);
    }


    /// <summary>
    /// 根据音哪一种 需求的类型，显示icon，显示需求的数量
    /// </summary>
    private void InitButtonState()
    {
        // Resource types 1 to 4 each select a sprite name; any other value leaves the previous
        // sprite in place.
        switch (needResourceId)
        {
            case 1:
                SkillCostSpr.spriteName = "ICON-DJ-jinbi";
                break;
            case 2:
                SkillCostSpr.spriteName = "ICON-DJ-you";
                break;
            case 3:
                SkillCostSpr.spriteName = "ICON-DJ-dianli";
                break;
            case 4:
                SkillCostSpr.spriteName = "ICON-DJ-shiyou";
                break;
        }
        // The amount is formatted through GameCoinUtil.ToQianFenHaoString before display.
        SkillCost.text = GameCoinUtil.ToQianFenHaoString(needNum);
    }
}
