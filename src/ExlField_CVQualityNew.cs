/*
 * Resolves the CVQualityNew table's column indices once. It then answers questions about a card at
 * a given quality by scanning for the first row whose CVImageID and CVQualityNew match.
 * GetQualityAddPower, GetQualityAttriValue, GetCVQualityHpByCvId and GetFirePower all start from
 * that row and return 0 when it is missing. Attribute and HP values combine fixed columns on the
 * row with three special-boost slots, each a RoleBoosts id paired with an amount. The RoleBoosts
 * data decides which attribute and value type each slot feeds. GetNextQualityRow runs the same
 * scan for the following quality.
 */
using System;

/// <summary>
/// 舰船品质属性
/// </summary>
public class ExlField_CVQualityNew
{
    /// <summary>
    /// The attributes asked of GetQualityAttriValue: extra speed and extra command.
    /// </summary>
    public enum cvqualitytype
    {
        /// <summary>
        /// The values are ROLE_ATTRIBUTE ids, so a member can be cast straight to the attriId
        /// argument of GetQualityAttriValue.
        /// </summary>
        ExtraAddition2 = ROLE_ATTRIBUTE.RUN_SPEED,
        ExtraAddition3 = ROLE_ATTRIBUTE.COMMAIND,
    }

    /// <summary>
    /// The value types asked of GetQualityAttriValue: a flat value, or a ratio ("plus").
    /// </summary>
    public enum cvqualitybuffertype
    {
        /// <summary>
        /// skill and commander both equal 0, and the two plus members both equal VALUE_TYPE_RATIO,
        /// so members with equal values can't be told apart once converted. GetQualityAttriValue
        /// treats any value other than VALUE_TYPE_RATIO as a flat request.
        /// </summary>
        skill = 0,
        skillplus = ROLE_ATTRIBUTE.VALUE_TYPE_RATIO,
        commander = 0,
        commanderplus = ROLE_ATTRIBUTE.VALUE_TYPE_RATIO,
    }

    /// <summary>
    /// These are column indices into CVQualityNew rows, set by the static constructor; each
    /// SpecialBoostID_n pairs with Num_n.
    /// </summary>
    public static readonly int ID;
    public static readonly int CVImageID;
    public static readonly int CVQualityNew;
    public static readonly int SpecialBoostID_1;
    public static readonly int Num_1;
    public static readonly int SpecialBoostID_2;
    public static readonly int Num_2;
    public static readonly int SpecialBoostID_3;
    public static readonly int Num_3;
    public static readonly int CV_HP_Z;
    public static readonly int CVDef_Z;
    public static readonly int Command_Z;
    public static readonly int Speed_Z;
    public static readonly int Cargo_Z;
    public static readonly int Gather_Z;
    public static readonly int ADDPower;
    public static readonly int NeedItemID_1;
    public static readonly int NeedItemNUM_1;
    public static readonly int NeedItemID_2;
    public static readonly int NeedItemNUM_2;
    public static readonly int NeedItemID_3;
    public static readonly int NeedItemNUM_3;
    public static readonly int NeedU;
    public static readonly int ItemBoxID;
    public static readonly int Fire_Quality;
    public static readonly int MustDrop;
    public static readonly int MayDrop;
    public static readonly int DropProbability;
    static ExlField_CVQualityNew()
    {
        // If the table is not loaded, every index keeps its default of 0.
        ExlData RoleAttributeQualityAdd = ExlDataMgr.CVQualityNew;
        if (RoleAttributeQualityAdd != null)
        {
            RoleAttributeQualityAdd.GetFieldByName("ID", out ID);
            RoleAttributeQualityAdd.GetFieldByName("CVImageID", out CVImageID);
            RoleAttributeQualityAdd.GetFieldByName("CVQualityNew", out CVQualityNew);
            RoleAttributeQualityAdd.GetFieldByName("SpecialBoostID_1", out SpecialBoostID_1);
            RoleAttributeQualityAdd.GetFieldByName("Num_1", out Num_1);
            RoleAttributeQualityAdd.GetFieldByName("SpecialBoostID_2", out SpecialBoostID_2);
            RoleAttributeQualityAdd.GetFieldByName("Num_2", out Num_2);
            RoleAttributeQualityAdd.GetFieldByName("SpecialBoostID_3", out SpecialBoostID_3);
            RoleAttributeQualityAdd.GetFieldByName("Num_3", out Num_3);
            RoleAttributeQualityAdd.GetFieldByName("CV_HP_Z", out CV_HP_Z);
            RoleAttributeQualityAdd.GetFieldByName("CVDef_Z", out CVDef_Z);
            RoleAttributeQualityAdd.GetFieldByName("Command_Z", out Command_Z);
            RoleAttributeQualityAdd.GetFieldByName("Speed_Z", out Speed_Z);
            RoleAttributeQualityAdd.GetFieldByName("Cargo_Z", out Cargo_Z);
            RoleAttributeQualityAdd.GetFieldByName("Gather_Z", out Gather_Z);
            RoleAttributeQualityAdd.GetFieldByName("ADDPower", out ADDPower);
            RoleAttributeQualityAdd.GetFieldByName("NeedItemID_1", out NeedItemID_1);
            RoleAttributeQualityAdd.GetFieldByName("NeedItemNUM_1", out NeedItemNUM_1);
            RoleAttributeQualityAdd.GetFieldByName("NeedItemID_2", out NeedItemID_2);
            RoleAttributeQualityAdd.GetFieldByName("NeedItemNUM_2", out NeedItemNUM_2);
            RoleAttributeQualityAdd.GetFieldByName("NeedItemID_3", out NeedItemID_3);
            RoleAttributeQualityAdd.GetFieldByName("NeedItemNUM_3", out NeedItemNUM_3);
            RoleAttributeQualityAdd.GetFieldByName("NeedU", out NeedU);
            RoleAttributeQualityAdd.GetFieldByName("ItemBoxID", out ItemBoxID);
            RoleAttributeQualityAdd.GetFieldByName("Fire_Quality", out Fire_Quality);
            RoleAttributeQualityAdd.GetFieldByName("MustDrop", out MustDrop);
            RoleAttributeQualityAdd.GetFieldByName("MayDrop", out MayDrop);
            RoleAttributeQualityAdd.GetFieldByName("DropProbability", out DropProbability);
        }
    }
    /// <summary>
    /// 设置卡牌品质的行信息
    /// </summary>
    /// <param name="cvBaseId"></param>
    /// <param name="cvQualityId"></param>
    /// <returns></returns>
    public static ExlRow GetQualityRow(int cvBaseId, int cvQualityId)
    {
        ExlRow RoleQualityRow = null;
        // Returns the first match, so a duplicate pair of card id and quality resolves to the
        // earlier row. Rows are read without a null check. No match returns null.
        for (int i = 0; i < ExlDataMgr.CVQualityNew.GetRowCount(); ++i)
        {
            RoleQualityRow = ExlDataMgr.CVQualityNew.GetRowByIndex(i);
            if ((int)RoleQualityRow.GetRowField(CVImageID) == cvBaseId && (int)RoleQualityRow.GetRowField(CVQualityNew) == cvQualityId)
            {
                return RoleQualityRow;
            }
        }
        return null;
    }

    /// <summary>
    /// 获取改造型卡品质转换的战斗力
    /// </summary>
    /// <param name="cvBaseId"></param>
    /// <param name="cvQualityId"></param>
    /// <returns></returns>
    public static int GetQualityAddPower(int cvBaseId, int cvQualityId)
    {
        ExlRow RoleQualityRow = GetQualityRow(cvBaseId, cvQualityId);
        if (RoleQualityRow != null)
        {
            // A missing row gives 0; otherwise the ADDPower cell is unboxed as an int.
            return (int)RoleQualityRow.GetRowField(ADDPower);
        }
        return 0;
    }

    /// <summary>
    /// 获取改造型卡属性值
    /// </summary>
    /// <param name="cvBaseId"></param>
    /// <param name="cvQualityId"></param>
    /// <param name="attriId"></param>
    /// <param name="valyeType"></param>
    /// <returns></returns>
    public static int GetQualityAttriValue(int cvBaseId, int cvQualityId, int attriId, int valyeType)
    {
        ExlRow RoleQualityRow = GetQualityRow(cvBaseId, cvQualityId);
        if (RoleQualityRow == null)
        {
            return 0;
        }

        int value = 0;
        // Fixed *_Z columns are added only for non-ratio requests, so a ratio request gets only
        // boost-slot amounts. RUN_SPEED and MARCH_SPEED both read Speed_Z. An attribute with no
        // case here gets no fixed part; HP is read separately by GetCVQualityHpByCvId.
        if (valyeType != (int)ROLE_ATTRIBUTE.VALUE_TYPE_RATIO)
        {
            switch (attriId)
            {
                case (int)ROLE_ATTRIBUTE.CV_DEF:
                value += (int)RoleQualityRow.GetRowField(CVDef_Z);
                break;
                case (int)ROLE_ATTRIBUTE.LOAD:
                    value += (int)RoleQualityRow.GetRowField(Cargo_Z);
                    break;
                case (int)ROLE_ATTRIBUTE.COMMAIND:
                    value += (int)RoleQualityRow.GetRowField(Command_Z);
                    break;
                case (int)ROLE_ATTRIBUTE.RUN_SPEED:
                    value += (int)RoleQualityRow.GetRowField(Speed_Z);
                    break;
                case (int)ROLE_ATTRIBUTE.MARCH_SPEED:
                    value += (int)RoleQualityRow.GetRowField(Speed_Z);
                    break;
            }
        }

        int attrId = 0;
        int type = 0;
        // A slot adds its Num only when the RoleBoosts row for its id has both the requested
        // attribute and the requested value type. For example, a flat COMMAIND request with
        // Command_Z 20 and slot 1 boosting command flat by 5 returns 25. A slot id with no
        // RoleBoosts row is skipped.
        int specialBoostId = (int)RoleQualityRow.GetRowField(SpecialBoostID_1);//特殊属性ID（一）

        ExlRow line = ExlDataMgr.RoleBoosts.GetRowById(specialBoostId);
        if (line != null)
        {
            attrId = (int)line.GetRowField(ExlField_RoleBoosts.AttributeID);
            type = (int)line.GetRowField(ExlField_RoleBoosts.ValueType);

            if (attrId == attriId && type == valyeType)
            {
                value += (int)RoleQualityRow.GetRowField(Num_1);
            }
        }

        specialBoostId = (int)RoleQualityRow.GetRowField(SpecialBoostID_2);//特殊属性ID（二）
        line = ExlDataMgr.RoleBoosts.GetRowById(specialBoostId);
        if (line != null)
        {
            attrId = (int)line.GetRowField(ExlField_RoleBoosts.AttributeID);
            type = (int)line.GetRowField(ExlField_RoleBoosts.ValueType);

            if (attrId == attriId && type == valyeType)
            {
                value += (int)RoleQualityRow.GetRowField(Num_2);
            }
        }
        // The slots are checked independently, so two slots boosting the same attribute and type
        // are both added.
        specialBoostId = (int)RoleQualityRow.GetRowField(SpecialBoostID_3);//特殊属性ID（三）
        line = ExlDataMgr.RoleBoosts.GetRowById(specialBoostId);
        if (line != null)
        {
            attrId = (int)line.GetRowField(ExlField_RoleBoosts.AttributeID);
            type = (int)line.GetRowField(ExlField_RoleBoosts.ValueType);

            if (attrId == attriId && type == valyeType)
            {
                value += (int)RoleQualityRow.GetRowField(Num_3);
            }
        }
        return value;
    }
    /// <summary>
    /// 设置下一个卡牌品质的行信息
    /// </summary>
    /// <param name="cvBaseId"></param>
    /// <param name="cvQualityId"></param>
    /// <returns></returns>
    public static ExlRow GetNextQualityRow(int cvBaseId, int cvQualityId)
    {
        ExlRow RoleQualityRow = null;
        // The quality is raised by one before the same first-match scan as GetQualityRow, so
        // quality 3 finds the row for quality 4. When no higher quality row exists, it returns
        // null.
        cvQualityId++;
        for (int i = 0; i < ExlDataMgr.CVQualityNew.GetRowCount(); ++i)
        {
            RoleQualityRow = ExlDataMgr.CVQualityNew.GetRowByIndex(i);
            if ((int)RoleQualityRow.GetRowField(CVImageID) == cvBaseId && (int)RoleQualityRow.GetRowField(CVQualityNew) == cvQualityId)
            {
                return RoleQualityRow;
            }
        }
        return null;
    }


    /// <summary>
    /// 根据类型ID和品质，获取血量信息
    /// </summary>
    /// <param name="cvDataId"></param>
    /// <param name="cvQualityId"></param>
    /// <param name="hpValue"></param>
    /// <param name="hpRatio"></param>
    public static void GetCVQualityHpByCvId(int cvDataId, int cvQualityId, out int hpValue, out int hpRatio)
    {
        // Finds the row by card id and quality and delegates to the row overload; a missing row
        // leaves both outputs at 0.
        GetCVQualityHpByCvId(GetQualityRow(cvDataId, cvQualityId), out hpValue, out hpRatio);
    }
    /// <summary>
    /// 根据品质血量行，获取血量信息
    /// </summary>
    /// <param name="cvColorQualityRow"></param>
    /// <param name="hpValue"></param>
    /// <param name="hpRatio"></param>
    public static void GetCVQualityHpByCvId(ExlRow cvColorQualityRow, out int hpValue, out int hpRatio)
    {
        // Both outputs are zeroed first so every return path assigns them, as out parameters
        // require.
        hpValue = 0;
        hpRatio = 0;
        if (cvColorQualityRow == null)
        {
            return;
        }

        // CV_HP_Z always goes into the flat total. For example, CV_HP_Z 500, slot 1 flat 100 and
        // slot 2 ratio 5 give hpValue 600 and hpRatio 5.
        hpValue += (int)cvColorQualityRow.GetRowField(CV_HP_Z);


        int type = 0;
        int boostId = (int)cvColorQualityRow.GetRowField(SpecialBoostID_1);
        // Slot ids of 0 or below are skipped. A type of 0 adds to hpValue, 1 adds to hpRatio, and
        // any other type adds nothing.
        if (boostId > 0)
        {
            type = ExlField_RoleBoosts.GetCVHpValueType(boostId);
            if (type == 0)
            {
                hpValue += (int)cvColorQualityRow.GetRowField(Num_1);
            }
            if (type == 1)
            {
                hpRatio += (int)cvColorQualityRow.GetRowField(Num_1);
            }
        }

        boostId = (int)cvColorQualityRow.GetRowField(SpecialBoostID_2);
        if (boostId > 0)
        {
            type = ExlField_RoleBoosts.GetCVHpValueType(boostId);
            if (type == 0)
            {
                hpValue += (int)cvColorQualityRow.GetRowField(Num_2);
            }
            if (type == 1)
            {
                hpRatio += (int)cvColorQualityRow.GetRowField(Num_2);
            }
        }

        boostId = (int)cvColorQualityRow.GetRowField(SpecialBoostID_3);
        if (boostId > 0)
        {
            type = ExlField_RoleBoosts.GetCVHpValueType(boostId);
            if (type == 0)
            {
                hpValue += (int)cvColorQualityRow.GetRowField(Num_3);
            }
            if (type == 1)
            {
                hpRatio += (int)cvColorQualityRow.GetRowField(Num_3);
            }
        }
    }
    /// <summary>
    ///  获取火力
    /// </summary>
    /// <param name="id"></param>
    /// <param name="quality"></param>
    /// <returns></returns>
    public static float GetFirePower(int id, int quality)
    {
        // Uses the same null-guarded unboxing as the level table's GetFirePower, but on the
        // quality row found by id and quality.
        ExlRow line = GetQualityRow(id, quality);
        if (line == null)
        {
            return 0;
        }
        if (line.GetRowField(Fire_Quality) != null)
        {
            return (int)line.GetRowField(Fire_Quality);
        }
        return 0;
    }
}
