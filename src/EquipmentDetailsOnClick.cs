/*
 * Fills an equipment detail popup from the CVEquipment table row for one item id. It shows the
 * name, colour and place, up to four attribute rows, and an optional skill block with icon,
 * quality frame, description and cooldown. InitAllEquip puts the panel under the given parent and
 * loads the row into `line`. It then runs the basic, attribute and skill steps in that order, and
 * finally repositions both UITables so the layout fits the rows now visible. Attribute rows are
 * pooled GameObjects in Atr: HideAll turns them all off, and GetFreeGO takes the first inactive
 * one for each attribute. Download callbacks put the skill icon and the quality frame back once
 * their assets arrive.
 */
using UnityEngine;

public class EquipmentDetailsOnClick : ComponentBase {

    public UILabel ItemName;//装备名字
    public UILabel ItemPlaceName;//类型（位置）
    public GameObject Skill;//技能
    public UILabel SkillName;//技能名称
    public UILabel SkillDis;//技能信息
    public UITexture SkillSpr ;//技能图标
    public UITexture SkillQuality;
    public UILabel SkillLab;//CD
    private string skillIconStr = null;
    /// <summary>
    /// Each slot needs child 0 to be the name label and child 1 the value label. Their UILabels are
    /// cached in AtrLab_Left and AtrLab_Right on first use.
    /// </summary>
    public GameObject[] Atr = new GameObject[4];//属性
    public UITable DropDownTabel;
    public UITable skillTable;

    private int curEquipInfo = 0;

    private string QualityPath = string.Empty;

    /// <summary>
    /// Indexed in step with Atr.
    /// </summary>
    UILabel[] AtrLab_Left = new UILabel[4];
    UILabel[] AtrLab_Right = new UILabel[4];

    private int atr_1;
    private int atr_2;
    private int atr_3;
    private int atr_4;

    private int atr_value_1;
    private int atr_value_2;
    private int atr_value_3;
    private int atr_value_4;

    private ExlRow line;
    private int skill;

    /// <summary>
    /// A negative id returns before anything changes. An id of 0 goes on to the table lookup.
    /// </summary>
    public void InitAllEquip(int itemId, GameObject parentObj, Vector3 localPos)
    {
        if (itemId < 0)
        {
            return;
        }

        transform.parent = parentObj.transform;
        // Only the Y of localPos is used, and only when localPos is non-zero. A zero vector keeps
        // the current position.
        if (localPos != Vector3.zero)
        {
            transform.localPosition = new Vector3(transform.localPosition.x, localPos.y, transform.localPosition.z);
        }
        curEquipInfo = itemId;

        line = ExlDataMgr.CVEquipment.GetRowById(itemId);
        // With no row found, the panel is already reparented but its contents stay as they were.
        if (line == null)
        {
            return;
        }
        InitEquipmentInfo(curEquipInfo);
        InitAttributeInfo(itemId);
        InitSkillInfo(itemId);

        // Repositioning happens after every SetActive, so hidden attribute rows and a hidden skill
        // block take no space.
        skillTable.Reposition();
        DropDownTabel.Reposition();
    }

    /// <summary>
    /// 基本信息设置
    /// </summary>
    private void InitEquipmentInfo(int ItemId)
    {
        ItemName.color = ExlField_CVEquipment.GetItemColor(ItemId);
        ItemName.text = ExlDataMgr.GetTranslation(ExlField_CVEquipment.GetNameById(ItemId));
        ItemPlaceName.text = ExlField_CVEquipment.GetPlace(ItemId);
    }

    /// <summary>
    /// 属性的显示
    /// </summary>
    /// <param name="id"></param>
    private void InitAttributeInfo(int id)
    {
        if (line == null)
        {
            return;
        }
        // A column value of 0 or less means that attribute is empty.
        atr_1 = (int)line.GetRowField(ExlField_CVEquipment.Attribute_1);
        atr_2 = (int)line.GetRowField(ExlField_CVEquipment.Attribute_2);
        atr_3 = (int)line.GetRowField(ExlField_CVEquipment.Attribute_3);
        atr_4 = (int)line.GetRowField(ExlField_CVEquipment.Attribute_4);

        atr_value_1 = (int)line.GetRowField(ExlField_CVEquipment.Value_1);
        atr_value_2 = (int)line.GetRowField(ExlField_CVEquipment.Value_2);
        atr_value_3 = (int)line.GetRowField(ExlField_CVEquipment.Value_3);
        atr_value_4 = (int)line.GetRowField(ExlField_CVEquipment.Value_4);

        // HideAll runs first so rows from a previously shown item do not stay visible. It also
        // hides the skill block, which InitSkillInfo turns back on if needed.
        HideAll();
        // Each positive attribute takes the next free row, so gaps close up. For example,
        // attributes 1 and 3 fill rows one and two. The index argument keeps the column number for
        // the colour lookup.
        if (atr_1 > 0)
        {
            GetFreeGO(atr_1, atr_value_1, 1);
        }
        if (atr_2 > 0)
        {
            GetFreeGO(atr_2, atr_value_2, 2);
        }
        if (atr_3 > 0)
        {
            GetFreeGO(atr_3, atr_value_3, 3);
        }
        if (atr_4 > 0)
        {
            GetFreeGO(atr_4, atr_value_4, 4);
        }
    }

    /// <summary>
    /// 技能显示
    /// </summary>
    /// <param name="ItemId"></param>
    private void InitSkillInfo(int ItemId)
    {
        if (line == null)
        {
            return;
        }
        // A skill id of 0 or less leaves the skill block hidden.
        skill = (int)line.GetRowField(ExlField_CVEquipment.Skill);
        if (skill > 0)
        {
            Skill.SetActive(true);
            SkillName.text = ExlDataMgr.GetTranslation(ExlField_EquipmentSkill.GetNameById(skill));
            skillIconStr = ExlField_EquipmentSkill.GetIconById(skill);
            SkillSpr.mainTexture = GameAssetCache.LoadTexture(skillIconStr, true, true, true, true, true, null, DownLoadAssetCallback);
            SkillDis.text = ExlField_EquipmentSkill.GetDescribeById(skill);
            SetItemlQuality(ExlField_EquipmentSkill.GetQualityById(skill));
            SkillLab.text = ExlField_EquipmentSkill.GetSkillCDById(skill);
        }
        else
        {
            Skill.SetActive(false);
        }
    }

    //道具底板品质颜色
    void SetItemlQuality(int itemquality)
    {
        // Quality -1 hides the frame, and 1 to 6 show it with a path. The load after the switch
        // runs in every case, using QualityPath as it stands.
        switch (itemquality)
        {
            case -1:
                SkillQuality.gameObject.SetActive(false);
                break;
            case 1:
                SkillQuality.gameObject.SetActive(true);
                QualityPath = "Textures/NewCommonIcons/TY_pinzhidi_bai";
                break;
            case 2:
                SkillQuality.gameObject.SetActive(true);
                QualityPath = "Textures/NewCommonIcons/TY_pinzhidi_lv";
                break;
            case 3:
                SkillQuality.gameObject.SetActive(true);
                QualityPath = "Textures/NewCommonIcons/TY_pinzhidi_lan";
                break;
            case 4:
                SkillQuality.gameObject.SetActive(true);
                QualityPath = "Textures/NewCommonIcons/TY_pinzhidi_zi";
                break;
            case 5:
                SkillQuality.gameObject.SetActive(true);
                QualityPath = "Textures/NewCommonIcons/TY_pinzhidi_huang";
                break;
            case 6:
                SkillQuality.gameObject.SetActive(true);
                QualityPath = "Textures/NewCommonIcons/TY_pinzhidi_hong";
                break;
            default:
                GameDebug.Log("出现了不同颜色的背景");
                break;
        }
        SkillQuality.mainTexture = GameAssetCache.LoadTexture(QualityPath, true, true, true, true, true, null, QualityDownLoadAssetCallback);
    }

    /// <summary>
    /// Walks Atr for the first non-null, inactive slot, turns it on, fills it and stops. If every
    /// slot is active or null, the attribute is not shown.
    /// </summary>
    private void GetFreeGO(int atr, int value, int index)
    {
        for (int i = 0; i < Atr.Length; i++)
        {
            if (Atr[i] != null)
            {
                if (!Atr[i].activeSelf)
                {
                    Atr[i].SetActive(true);
                    // The attribute id is looked up in RoleBoosts to get its display name.
                    ExlRow row = ExlDataMgr.RoleBoosts.GetRowById(atr);
                    if (AtrLab_Left[i] == null)
                    {
                        AtrLab_Left[i] = Atr[i].transform.GetChild(0).GetComponent<UILabel>();
                    }
                    if (AtrLab_Right[i] == null)
                    {
                        AtrLab_Right[i] = Atr[i].transform.GetChild(1).GetComponent<UILabel>();
                    }

                    AtrLab_Left[i].text = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_RoleBoosts.BoostsName).ToString());
                    AtrLab_Left[i].color = ExlField_CVEquipment.GetAtrColor(curEquipInfo,index);
                    // Value type 1 is shown as a percentage of 10000. For example, 2500 gives 2500
                    // / 10000 × 100 = 25, shown as "25%", and 1234 gives "12.34%". Any other type
                    // shows the raw number.
                    int type = ExlField_RoleBoosts.GetValueType(atr);
                    if (type == 1)
                    {
                        AtrLab_Right[i].text = value / 10000.0f * 100 + "%";
                    }
                    else
                    {
                        AtrLab_Right[i].text = value.ToString();
                    }

                    break;
                }
            }
        }
    }

    /// <summary>
    /// Unlike GetFreeGO, this loop reads every Atr entry without a null check, so all four must be
    /// assigned.
    /// </summary>
    private void HideAll()
    {
        for (int i = 0; i < Atr.Length; i++)
        {
            if (Atr[i].activeSelf)
            {
                Atr[i].SetActive(false);
            }
        }
        Skill.SetActive(false);
    }

    /// <summary>
    /// Puts the skill icon back when the downloaded asset's name matches it, compared without
    /// regard to case.
    /// </summary>
    void DownLoadAssetCallback(string assetName)
    {
        if (!string.IsNullOrEmpty(skillIconStr) && skillIconStr.ToLower() == assetName.ToLower())
        {
            SkillSpr.mainTexture = GameAssetCache.LoadTexture(skillIconStr, true, true, true, true, true, null, DownLoadAssetCallback);
        }
    }

    /// <summary>
    /// Kept apart from the icon callback because the quality frame has its own path and widget.
    /// </summary>
    void QualityDownLoadAssetCallback(string assetName)
    {
        if (!string.IsNullOrEmpty(QualityPath) && QualityPath.ToLower() == assetName.ToLower())
        {
            SkillQuality.mainTexture = GameAssetCache.LoadTexture(QualityPath, true, true, true, true, true, null, QualityDownLoadAssetCallback);
        }
    }

    public void OnClickCloseBtn()
    {
        WorldUIMain.Instance.CloseWindowsBase(null);
    }
}
