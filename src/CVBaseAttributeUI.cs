/*
 * Drives one attribute widget of a carrier panel in one of two modes. InitBasisAttribute shows a
 * base attribute total, its share of the table maximum on a slider, and the gain the next quality
 * would bring. InitSpecialAttribute shows one of three special boosts with its icon, quality
 * background and current value plus any increase. Both modes read the carrier's data row by infoId
 * along with the current and next quality rows; special mode also stores BoostID, which OnClick
 * uses for the tooltip.
 */
using UnityEngine;

public class CVBaseAttributeUI : CVAttributeDes
{
    /// <summary>
    /// 属性值label
    /// </summary>
    public UILabel AttriLabelValue;
    /// <summary>
    /// 属性值描述label
    /// </summary>
    public UILabel AttriLabel;
    /// <summary>
    /// 增加属性值label
    /// </summary>
    public UILabel AddAttriLabel;

    public UISlider AttriSlider;

    /// <summary>
    /// 属性图标
    /// </summary>
    public UITexture AttrIcon;
    /// <summary>
    /// 属性类型背景图
    /// </summary>
    public UITexture AttrBg;

    /// <summary>
    /// 道品品级背景
    /// </summary>
    public UISprite QBg;

    /// <summary>
    /// Name of the icon last requested, used to match late download callbacks.
    /// </summary>
    private string _CurrAttrIcon;

    /// <summary>
    /// Set by InitSpecialAttribute from the current quality row and read by OnClick.
    /// </summary>
    private int BoostID;

    /// <summary>
    /// 是否增加下阶属性
    /// </summary>
    public bool ISAddNextSpecial = true;


    public void Start()
    {
        base.Start();
    }

    /// <summary>
    /// The tooltip title and text come from the boost last set by InitSpecialAttribute, placed at a
    /// fixed offset from this widget.
    /// </summary>
    void OnClick()
    {
        string sTitle = ExlField_RoleBoosts.GetBoostsName(BoostID);
        string sCongtent = ExlField_RoleBoosts.GetBoostsTipsInfo(BoostID);


        DesTipMgr.OnenTip(sTitle, sCongtent, this.gameObject, new Vector3(80, -30, 0));
    }

    /// <summary>
    /// 设置基础属性值
    /// </summary>
    public void InitBasisAttribute(net_pb.S2CAirCraftCarrier info, ExlRow currQualityRow, ExlRow nextQualityRow)
    {
        if (info == null)
        {
            return;
        }
        // The data row is looked up by the carrier's infoId and passed on so the slider maximum
        // can be read from it.
        ExlRow cvDataRow = ExlDataMgr.CVData.GetRowById(info.infoId);
        // The attribute type comes from the inherited attributeType member, so the same class
        // serves each base attribute widget.
        SetCVBasisAttributeByType(attributeType, info, currQualityRow, cvDataRow, nextQualityRow);
    }
    /// <summary>
    /// 设置特殊属性值
    /// </summary>
    public void InitSpecialAttribute(int specialAttIndex, net_pb.S2CAirCraftCarrier info, ExlRow currQualityRow, ExlRow nextQualityRow)
    {
        if (info == null)
        {
            return;
        }
        ExlRow cvDataRow = ExlDataMgr.CVData.GetRowById(info.infoId);
        // Slot numbers 1 to 3 pick the matching Icon, IconQuality, Special, Num and SpecialBoostID
        // columns; any other number changes nothing. A non-null next quality row is required, and
        // CVBaseAttributeMgrUI calls here only after reading a boost id of at least 1 from that
        // row.
        if (specialAttIndex == 1)
        {
            string Icon = cvDataRow.GetRowField(ExlField_CVData.Icon_1).ToString();
            int IconQuality = (int)cvDataRow.GetRowField(ExlField_CVData.IconQuality_1);
            // Slot 1 reads the Special column, while slots 2 and 3 read Special_2 and Special_3.
            string special = ExlDataMgr.GetTranslation(cvDataRow.GetRowField(ExlField_CVData.Special).ToString());
            int attValue = (int)currQualityRow.GetRowField(ExlField_CVQualityNew.Num_1);
            int addAttValue = (int)nextQualityRow.GetRowField(ExlField_CVQualityNew.Num_1);

            BoostID = (int)currQualityRow.GetRowField(ExlField_CVQualityNew.SpecialBoostID_1);
            int valueType = ExlField_RoleBoosts.GetValueType(BoostID);

            SetCVSpecialAttribute(Icon, IconQuality, special, attValue, addAttValue, valueType);
        }
        else if (specialAttIndex == 2)
        {
            string Icon = cvDataRow.GetRowField(ExlField_CVData.Icon_2).ToString();
            int IconQuality = (int)cvDataRow.GetRowField(ExlField_CVData.IconQuality_2);
            string special = ExlDataMgr.GetTranslation(cvDataRow.GetRowField(ExlField_CVData.Special_2).ToString());
            int attValue = (int)currQualityRow.GetRowField(ExlField_CVQualityNew.Num_2);
            int addAttValue = (int)nextQualityRow.GetRowField(ExlField_CVQualityNew.Num_2);

            BoostID = (int)currQualityRow.GetRowField(ExlField_CVQualityNew.SpecialBoostID_2);
            int valueType = ExlField_RoleBoosts.GetValueType(BoostID);

            SetCVSpecialAttribute(Icon, IconQuality, special, attValue, addAttValue, valueType);
        }
        else if (specialAttIndex == 3)
        {
            string Icon = cvDataRow.GetRowField(ExlField_CVData.Icon_3).ToString();
            int IconQuality = (int)cvDataRow.GetRowField(ExlField_CVData.IconQuality_3);
            string special = ExlDataMgr.GetTranslation(cvDataRow.GetRowField(ExlField_CVData.Special_3).ToString());
            int attValue = (int)currQualityRow.GetRowField(ExlField_CVQualityNew.Num_3);
            int addAttValue = (int)nextQualityRow.GetRowField(ExlField_CVQualityNew.Num_3);


            BoostID = (int)currQualityRow.GetRowField(ExlField_CVQualityNew.SpecialBoostID_3);
            int valueType = ExlField_RoleBoosts.GetValueType(BoostID);

            SetCVSpecialAttribute(Icon, IconQuality, special, attValue, addAttValue, valueType);
        }
    }

    /// <summary>
    /// 设置手动添加的属性
    /// </summary>
    private void SetCVSpecialAttribute(string icon, int iconQuality, string name, int attValue, int addAttValue, int valueType)
    {
        _CurrAttrIcon = icon;
        // The texture is requested with a completion callback, so an icon that is not yet
        // available can be applied when its download finishes.
        AttrIcon.mainTexture = GameAssetCache.LoadTexture(_CurrAttrIcon, true, true, true, true, true, null, new DownLoadEndCallback(DownLoadAssetCallback));
        if (AttrBg != null)
        {
            AttrBg.mainTexture = GameAssetCache.LoadTexture(Game.CVMgr.ShowQualityAttBgSpr(iconQuality), true, true, true, true, true, null, new DownLoadEndCallback(DownLoadAssetCallback));
        }
        if (QBg != null)
        {
            QBg.spriteName = GameAssetCache.GetQualityBgItem(iconQuality);
        }
        // In this mode AttriLabel shows the translated special name, whereas base mode writes the
        // numeric total into it.
        AttriLabel.text = name;
        if (AttriLabelValue != null)
        {
            // The increase is shown only when the next quality's value is larger; otherwise only
            // the current value appears.
            if (addAttValue - attValue > 0)
            {
                // ValueType 1 stores values in ten-thousandths and shows them as percentages. For
                // example, attValue 1500 and addAttValue 2000 show 15% with an increase of 5,
                // wrapped in an NGUI color tag.
                if (valueType == 1)
                {
                    AttriLabelValue.text = "+" + attValue / (float)10000 * 100 + "%" + FString.Format("%[9bff7cff] ↑{0}[-]", ((addAttValue - attValue) / (float)10000 * 100).ToString());

                }
                else
                {
                    // Other value types show raw numbers: 20 rising to 25 shows +20 with an
                    // increase of 5.
                    AttriLabelValue.text = "+" + attValue + FString.Format("[9bff7cff]↑{0}[-]", (addAttValue - attValue).ToString());

                }
            }
            else
            {
                if (valueType == 1)
                {
                    AttriLabelValue.text = "+" + attValue / (float)10000 * 100 + "%";
                }
                else
                {
                    AttriLabelValue.text = "+" + attValue;
                }
            }
        }
    }

    private void DownLoadAssetCallback(string assetName)
    {
        // Names compare case-insensitively, and a callback for any name other than the current
        // icon is ignored, so a finished download of an earlier icon cannot overwrite a newer one.
        // Only the icon is reloaded here, not the background texture.
        if (!string.IsNullOrEmpty(_CurrAttrIcon) && _CurrAttrIcon.ToLower() == assetName.ToLower())
        {
            AttrIcon.mainTexture = GameAssetCache.LoadTexture(_CurrAttrIcon, true, true, true, true, true, null, new DownLoadEndCallback(DownLoadAssetCallback));
        }
    }



    private void SetCVBasisAttributeByType(ATTRIBUTETYPE attributeType, net_pb.S2CAirCraftCarrier info, ExlRow currQualityRow, ExlRow cvDataRow, ExlRow nextQualityRow)
    {
        // The shown total adds the level-based base value, the matching special boosts of the
        // current quality row and that row's quality column; for health, the quality column is
        // left out of both label and slider. For speed, base 1000, special 200 and quality 300
        // give 1500, followed by the text with id 4901.
        int attributeBasisValue = GetBasisAttrValueByAttrType(info, attributeType);
        int attribtuteQualityValue = GetQualityAttrByAttrType(currQualityRow, attributeType);
        //静态数据额度值
        int attributeQualityMaxValue = GetMaxBasisAttrValueByAttrType(cvDataRow, attributeType);
        //特殊属性
        int attIdByType = GetAttiIdByType(attributeType);
        int attributeSpecialValue = GetSpecQualityAttrByAttId(currQualityRow, attIdByType);

        if (attributeType == ATTRIBUTETYPE.attribute_health)
        {
            AttriLabel.text = GameCoinUtil.ToQianFenHaoString(attributeBasisValue + attributeSpecialValue);
        }
        else if (attributeType == ATTRIBUTETYPE.attribute_speed)
        {
            AttriLabel.text = GameCoinUtil.ToQianFenHaoString(attributeBasisValue + attributeSpecialValue + attribtuteQualityValue) + " " + ExlDataMgr.GetText(4901);
        }
        else if (attributeType == ATTRIBUTETYPE.attribute_load)
        {
            AttriLabel.text = GameCoinUtil.ToQianFenHaoString(attributeBasisValue + attributeSpecialValue + attribtuteQualityValue) + " " + ExlDataMgr.GetText(4900);
        }
        else if (attributeType == ATTRIBUTETYPE.attribute_gather)
        {
            AttriLabel.text = GameCoinUtil.ToQianFenHaoString(attributeBasisValue + attributeSpecialValue + attribtuteQualityValue) + " " + ExlDataMgr.GetText(4904);
        }
        else
        {
            AttriLabel.text = GameCoinUtil.ToQianFenHaoString(attributeBasisValue + attributeSpecialValue + attribtuteQualityValue);
        }
        if (attributeType == ATTRIBUTETYPE.attribute_health)
        {
            // The slider shows the total as a fraction of the maximum from the carrier's data row:
            // 1500 of 5000 is 0.3.
            AttriSlider.value = (attributeBasisValue + attributeSpecialValue) * 1f / attributeQualityMaxValue * 1f;
        }
        else
        {
            AttriSlider.value = (attributeBasisValue + attributeSpecialValue + attribtuteQualityValue) * 1f / attributeQualityMaxValue * 1f;
        }
        // Without a next quality row, or when the next row gains nothing, the increase label is
        // hidden and the slider's added part is set to 0.
        if (nextQualityRow == null)
        {
            if (AddAttriLabel != null && AddAttriLabel.gameObject.activeSelf)
            {
                AddAttriLabel.gameObject.SetActive(false);
            }
            AttriSlider.AddValue(0);
            return;
        }
        // The gain compares quality column plus special boosts between the next and current rows;
        // the base value is not part of it.
        int nextAttributeQuailty = GetQualityAttrByAttrType(nextQualityRow, attributeType);
        int nextQualitySpecialAttriValue = GetSpecQualityAttrByAttId(nextQualityRow, attIdByType);
        if (nextAttributeQuailty + nextQualitySpecialAttriValue - (attribtuteQualityValue + attributeSpecialValue) <= 0)
        {
            if (AddAttriLabel != null && AddAttriLabel.gameObject.activeSelf)
            {
                AddAttriLabel.gameObject.SetActive(false);
            }
            AttriSlider.AddValue(0);
            return;
        }

        if (AddAttriLabel != null && !AddAttriLabel.gameObject.activeSelf)
        {
            AddAttriLabel.gameObject.SetActive(true);
        }
        if (AddAttriLabel != null)
        {
            AddAttriLabel.text = "+" + GameCoinUtil.ToQianFenHaoString(nextAttributeQuailty + nextQualitySpecialAttriValue - (attribtuteQualityValue + attributeSpecialValue));
        }

        // The added slider part is the gain over the maximum times 0.1: a gain of 50 on a maximum
        // of 1000 gives 0.005.
        AttriSlider.AddValue((nextAttributeQuailty + nextQualitySpecialAttriValue - (attribtuteQualityValue + attributeSpecialValue)) * 1f / attributeQualityMaxValue * 0.1f);
    }

    /// <summary>
    /// Reads the quality row's _Z column for the type; types outside the six listed give 0.
    /// </summary>
    private int GetQualityAttrByAttrType(ExlRow qualityRow, ATTRIBUTETYPE attributeType)
    {
        int currAttrIndex = 0;
        switch (attributeType)
        {
            case ATTRIBUTETYPE.attribute_health:
                currAttrIndex = (int)qualityRow.GetRowField(ExlField_CVQualityNew.CV_HP_Z);
                break;
            case ATTRIBUTETYPE.attribute_def:
                currAttrIndex = (int)qualityRow.GetRowField(ExlField_CVQualityNew.CVDef_Z);
                break;
            case ATTRIBUTETYPE.attribute_speed:
                currAttrIndex = (int)qualityRow.GetRowField(ExlField_CVQualityNew.Speed_Z);
                break;
            case ATTRIBUTETYPE.attribute_zhihuili:
                currAttrIndex = (int)qualityRow.GetRowField(ExlField_CVQualityNew.Command_Z);
                break;
            case ATTRIBUTETYPE.attribute_load:
                currAttrIndex = (int)qualityRow.GetRowField(ExlField_CVQualityNew.Cargo_Z);
                break;
            case ATTRIBUTETYPE.attribute_gather:
                currAttrIndex = (int)qualityRow.GetRowField(ExlField_CVQualityNew.Gather_Z);
                break;
        }
        return currAttrIndex;
    }

    /// <summary>
    /// Health comes from CVMgr for the whole message, while the other types are computed from the
    /// carrier's infoId and level.
    /// </summary>
    private int GetBasisAttrValueByAttrType(net_pb.S2CAirCraftCarrier info, ATTRIBUTETYPE attributeType)
    {
        int currAttrIndex = 0;
        switch (attributeType)
        {
            case ATTRIBUTETYPE.attribute_health:
                currAttrIndex = Game.CVMgr.GetCVBaseHpByCvId(info);
                break;
            case ATTRIBUTETYPE.attribute_def:
                currAttrIndex = ExlField_CVData.GetDefRealValue(info.infoId, info.level);
                break;
            case ATTRIBUTETYPE.attribute_speed:
                currAttrIndex = ExlField_CVData.GetSpeedRealValue(info.infoId, info.level);
                break;
            case ATTRIBUTETYPE.attribute_zhihuili:
                currAttrIndex = ExlField_CVData.GetCommandRealValue(info.infoId, info.level);
                break;
            case ATTRIBUTETYPE.attribute_load:
                currAttrIndex = ExlField_CVData.GetLoadRealValue(info.infoId, info.level);
                break;
            case ATTRIBUTETYPE.attribute_gather:
                currAttrIndex = ExlField_CVData.GetGatherRealValue(info.infoId, info.level);
                break;
        }
        return currAttrIndex;
    }

    /// <summary>
    /// Reads the slider denominator from the carrier data row's _Z column for the type; other types
    /// give 0.
    /// </summary>
    private int GetMaxBasisAttrValueByAttrType(ExlRow cvDataRow, ATTRIBUTETYPE attributeType)
    {
        int currAttrIndex = 0;
        switch (attributeType)
        {
            case ATTRIBUTETYPE.attribute_health:
                currAttrIndex = (int)cvDataRow.GetRowField(ExlField_CVData.CV_HP_Z);
                break;
            case ATTRIBUTETYPE.attribute_def:
                currAttrIndex = (int)cvDataRow.GetRowField(ExlField_CVData.CVDef_Z);
                break;
            case ATTRIBUTETYPE.attribute_speed:
                currAttrIndex = (int)cvDataRow.GetRowField(ExlField_CVData.Speed_Z);
                break;
            case ATTRIBUTETYPE.attribute_zhihuili:
                currAttrIndex = (int)cvDataRow.GetRowField(ExlField_CVData.Command_Z);
                break;
            case ATTRIBUTETYPE.attribute_load:
                currAttrIndex = (int)cvDataRow.GetRowField(ExlField_CVData.Cargo_Z);
                break;
            case ATTRIBUTETYPE.attribute_gather:
                currAttrIndex = (int)cvDataRow.GetRowField(ExlField_CVData.Gather_Z);
                break;
        }
        return currAttrIndex;
    }


    /// <summary>
    /// Maps the panel attribute type to the role attribute id that boost rows name in AttributeID;
    /// other types give -1.
    /// </summary>
    private int GetAttiIdByType(ATTRIBUTETYPE attributeType)
    {
        int currAttrIndex = -1;
        switch (attributeType)
        {
            case ATTRIBUTETYPE.attribute_health:
                currAttrIndex = (int)eRoleAttr.ERA_CV_MAXHP;
                break;
            case ATTRIBUTETYPE.attribute_def:
                currAttrIndex = (int)eRoleAttr.ERA_CV_DEF;
                break;
            case ATTRIBUTETYPE.attribute_speed:
                currAttrIndex = (int)eRoleAttr.ERA_CV_SPEED;
                break;
            case ATTRIBUTETYPE.attribute_zhihuili:
                currAttrIndex = (int)eRoleAttr.ERA_CommandValue;
                break;
            case ATTRIBUTETYPE.attribute_load:
                currAttrIndex = (int)eRoleAttr.ERA_CV_LOADING;
                break;
            case ATTRIBUTETYPE.attribute_gather:
                currAttrIndex = (int)eRoleAttr.ERA_GatherValue;
                break;
        }
        return currAttrIndex;
    }


    /// <summary>
    /// Sums the Num column of each of the three boost slots whose boost qualifies. If slots 1 and 3
    /// qualify with Num_1 100 and Num_3 50, the result is 150; if none qualify, it is 0.
    /// </summary>
    private int GetSpecQualityAttrByAttId(ExlRow qualityRow, int attributeId)
    {
        int boostIndex1 = (int)qualityRow.GetRowField(ExlField_CVQualityNew.SpecialBoostID_1);
        int boostIndex2 = (int)qualityRow.GetRowField(ExlField_CVQualityNew.SpecialBoostID_2);
        int boostIndex3 = (int)qualityRow.GetRowField(ExlField_CVQualityNew.SpecialBoostID_3);
        int specialAttiValue = 0;
        if (JudgeBasisAttriIsAttType(boostIndex1, attributeId))
        {
            specialAttiValue += (int)qualityRow.GetRowField(ExlField_CVQualityNew.Num_1);
        }
        if (JudgeBasisAttriIsAttType(boostIndex2, attributeId))
        {
            specialAttiValue += (int)qualityRow.GetRowField(ExlField_CVQualityNew.Num_2);
        }
        if (JudgeBasisAttriIsAttType(boostIndex3, attributeId))
        {
            specialAttiValue += (int)qualityRow.GetRowField(ExlField_CVQualityNew.Num_3);
        }
        return specialAttiValue;
    }

    /// <summary>
    /// A boost counts toward a base attribute only when its id is at least 1, its AttributeID
    /// equals the given id, its BattleType is 4 or 6, and both ValueType and CountType are 0. So
    /// ValueType 1 boosts, which SetCVSpecialAttribute shows as percentages, are never added into
    /// the base total.
    /// </summary>
    private bool JudgeBasisAttriIsAttType(int specialAttriId, int attriType)
    {
        if (specialAttriId < 1)
        {
            return false;
        }
        ExlRow specialAttRow = ExlDataMgr.RoleBoosts.GetRowById(specialAttriId);
        if (attriType != (int)specialAttRow.GetRowField(ExlField_RoleBoosts.AttributeID))
        {
            return false;
        }
        int battleType = (int)specialAttRow.GetRowField(ExlField_RoleBoosts.BattleType);
        if (battleType != 4 && battleType != 6)
        {
            return false;
        }
        int valueType = (int)specialAttRow.GetRowField(ExlField_RoleBoosts.ValueType);
        int countType = (int)specialAttRow.GetRowField(ExlField_RoleBoosts.CountType);
        if (valueType != 0 || countType != 0)
        {
            return false;
        }
        return true;
    }






}
