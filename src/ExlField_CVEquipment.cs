/*
 * Resolves the column indices of the equipment table in ExlDataMgr.CVEquipment into static
 * readonly fields on first use, then reads cells of a row fetched by item id through those
 * indices. Each single-cell getter returns a fixed default for an unknown id: -1, null, an empty
 * string or "0". The colour helpers turn r|g|b text or a quality number into a UnityEngine.Color,
 * and GetPlace maps a slot number to localized text. GetBoostAddHP and GetBoostAddOnHP sum the
 * values of those of the four attribute slots whose id is 103 or 203 respectively, and GetIfShow
 * combines a flag with server-id ranges.
 */
using System.Globalization;
using System;


public class ExlField_CVEquipment
{


    /// <summary>
    /// Each field holds a column index for ExlRow.GetRowField, not a cell value; all of them stay 0
    /// if the table was not loaded when the static constructor ran.
    /// </summary>
    public static readonly int ItemId;


    public static readonly int ItemName;


    public static readonly int ItemDescription;


    public static readonly int ItemColor;


    public static readonly int ItemQuality;


    public static readonly int EquipmentPosition;


    public static readonly int EquipmentLevel;


    public static readonly int EquipmentScore;


    public static readonly int IfLevelUp;


    /// <summary>
    /// Attribute_N and Value_N form four id/value pairs; the HP boost getters add Value_N whenever
    /// Attribute_N matches their id.
    /// </summary>
    public static readonly int Attribute_1;


    public static readonly int Value_1;


    public static readonly int Attribute_2;


    public static readonly int Value_2;


    public static readonly int Attribute_3;


    public static readonly int Value_3;


    public static readonly int Attribute_4;


    public static readonly int Value_4;


    public static readonly int Skill;


    public static readonly int SkillValue;


    public static readonly int GetWay;

    public static readonly int GuidePirate;

    public static readonly int GetWay_2;

    public static readonly int GetWay_3;

    public static readonly int EquipmentIcon;

    public static readonly int Rank;


    public static readonly int Strengthen;


    public static readonly int Strengthen_NEW;


    /// <summary>
    /// Colour_1 to Colour_4 hold r|g|b text that GetAtrColor reads for index 1 to 4.
    /// </summary>
    public static readonly int Colour_1;


    public static readonly int Colour_2;


    public static readonly int Colour_3;


    public static readonly int Colour_4;

    /// <summary>
    /// GetIfShow needs this cell to be 1 and the current server id to fall inside a range listed in
    /// IfShowServer.
    /// </summary>
    public static readonly int IfShow;

    public static readonly int IfShowServer;

    /// <summary>
    /// Runs once, on first access to any static member, so ExlDataMgr.CVEquipment must be loaded
    /// before then; otherwise every index stays 0 for good.
    /// </summary>
    static ExlField_CVEquipment()
    {
        ExlData exlData = ExlDataMgr.CVEquipment;

        if (exlData != null)
        {
            exlData.GetFieldByName("ItemId", out ItemId);
            exlData.GetFieldByName("ItemName", out ItemName);
            exlData.GetFieldByName("ItemDescription", out ItemDescription);
            exlData.GetFieldByName("ItemColor", out ItemColor);
            exlData.GetFieldByName("ItemQuality", out ItemQuality);

            exlData.GetFieldByName("EquipmentPosition", out EquipmentPosition);
            exlData.GetFieldByName("EquipmentLevel", out EquipmentLevel);
            exlData.GetFieldByName("EquipmentScore", out EquipmentScore);
            exlData.GetFieldByName("IfLevelUp", out IfLevelUp);
            exlData.GetFieldByName("Attribute_1", out Attribute_1);
            exlData.GetFieldByName("Value_1", out Value_1);
            exlData.GetFieldByName("Attribute_2", out Attribute_2);
            exlData.GetFieldByName("Value_2", out Value_2);
            exlData.GetFieldByName("Attribute_3", out Attribute_3);
            exlData.GetFieldByName("Value_3", out Value_3);
            exlData.GetFieldByName("Attribute_4", out Attribute_4);
            exlData.GetFieldByName("Value_4", out Value_4);
            exlData.GetFieldByName("Skill", out Skill);
            exlData.GetFieldByName("SkillValue", out SkillValue);
            exlData.GetFieldByName("GetWay", out GetWay);
            exlData.GetFieldByName("GuidePirate", out GuidePirate);
            exlData.GetFieldByName("GetWay_2", out GetWay_2);
            exlData.GetFieldByName("EquipmentIcon", out EquipmentIcon);
            exlData.GetFieldByName("Rank", out Rank);

            exlData.GetFieldByName("GetWay_3", out GetWay_3);
            exlData.GetFieldByName("Strengthen", out Strengthen);
            exlData.GetFieldByName("Strengthen_NEW", out Strengthen_NEW);
            exlData.GetFieldByName("Colour_1", out Colour_1);
            exlData.GetFieldByName("Colour_2", out Colour_2);
            exlData.GetFieldByName("Colour_3", out Colour_3);
            exlData.GetFieldByName("Colour_4", out Colour_4);
            exlData.GetFieldByName("IfShow", out IfShow);
            exlData.GetFieldByName("IfShowServer", out IfShowServer);
        }
    }

    /// <summary>
    /// Same test as ExlField_CVData.JudgeIfDecompose. IfShowServer holds inclusive start,end pairs
    /// joined by '|'; for example, "100,199|300,300" shows the item on servers 100 to 199 and on
    /// server 300. Segments without exactly two parts are skipped, and a non-numeric bound makes
    /// int.Parse throw.
    /// </summary>
    public static bool GetIfShow(int CVEquipmentID)
    {
        ExlRow row = ExlDataMgr.CVEquipment.GetRowById(CVEquipmentID);
        if (row != null && (int)row.GetRowField(ExlField_CVEquipment.IfShow) == 1)
        {
            var id = Singleton<Game>.Instance.CurrentServerId;
            var serverStr = row.GetRowField(ExlField_CVEquipment.IfShowServer).ToString();
            string[] strs = serverStr.Split('|');
            for (int i = 0; i < strs.Length; i++)
            {
                string[] idstr = strs[i].Split(',');
                if (idstr.Length == 2)
                {
                    int startID = int.Parse(idstr[0]);
                    int endID = int.Parse(idstr[1]);
                    if (id >= startID && id <= endID)
                    {
                        return true;
                    }

                }
            }
        }
        return false;

    }

    /// <summary>
    /// Returns -1 for an unknown id. GetQualityById, GetPlaceById, GetIfLevelUpById,
    /// GetSkillidById, GetPowerById, GetRankById and GetStrengthenById use the same -1 fallback.
    /// </summary>
    public static int GetLevelById(int itemId)
    {
        ExlRow row = ExlDataMgr.CVEquipment.GetRowById(itemId);

        if (row != null)
        {
            return (int)row.GetRowField(EquipmentLevel);
        }

        return -1;
    }

    /// <summary>
    /// Returns the raw name cell without translation, or null for an unknown id, unlike GetDecById,
    /// which translates and falls back to an empty string.
    /// </summary>
    public static string GetNameById(int itemId)
    {
        ExlRow row = ExlDataMgr.CVEquipment.GetRowById(itemId);

        if (row != null)
        {
            return row.GetRowField(ItemName).ToString();
        }
        return null;
    }

    public static int GetQualityById(int itemId)
    {
        ExlRow row = ExlDataMgr.CVEquipment.GetRowById(itemId);

        if (row != null)
        {
            return (int)row.GetRowField(ItemQuality);
        }
        return -1;
    }

    /// <summary>
    /// Returns the EquipmentIcon cell as text, or null for an unknown id.
    /// </summary>
    public static string GetIconById(int itemId)
    {
        ExlRow row = ExlDataMgr.CVEquipment.GetRowById(itemId);

        if (row != null)
        {
            return row.GetRowField(EquipmentIcon).ToString();
        }

        return null;
    }

    public static int GetPlaceById(int itemId)
    {
        ExlRow row = ExlDataMgr.CVEquipment.GetRowById(itemId);

        if (row != null)
        {
            return (int)row.GetRowField(EquipmentPosition);
        }

        return -1;
    }

    /// <summary>
    /// Types 1 to 6 each get a fixed opaque colour, with channels written as 0–255 over 255; for
    /// example, type 2 is about (0.61, 1, 0.49). Any other type returns the default Color, whose
    /// channels, alpha included, are all 0.
    /// </summary>
    public static UnityEngine.Color GetQualityEquipBgColor(int type)
    {
        UnityEngine.Color color = new UnityEngine.Color();

        switch (type)
        {
            case 1: //普通
                color = new UnityEngine.Color(255f / 255f, 255f / 255f, 255f / 255f);
                break;

            case 2: //精良
                color = new UnityEngine.Color(155f / 255f, 255f / 255f, 124f / 255f);
                break;

            case 3://稀有
                color = new UnityEngine.Color(123f / 255f, 207f / 255f, 255f / 255f);
                break;

            case 4://史诗
                color = new UnityEngine.Color(255f / 255f, 122f / 255f, 228f / 255f);
                break;

            case 5://传说
                color = new UnityEngine.Color(255f / 255f, 231f / 255f, 69f / 255f);
                break;

            case 6://神话
                color = new UnityEngine.Color(255f / 255f, 84f / 255f, 84f / 255f);
                break;

        }
        return color;

    }

    /// <summary>
    /// Splits the ItemColor cell on '|' and scales each 0–255 part to 0–1; for example, "255|128|0"
    /// becomes (1, 0.502, 0, 1). Text without exactly three parts, or an unknown id, leaves the
    /// all-zero default, and a non-numeric part makes float.Parse throw.
    /// </summary>
    public static UnityEngine.Color GetItemColor(int id)
    {
        ExlRow row = ExlDataMgr.CVEquipment.GetRowById(id);

        UnityEngine.Color color = new UnityEngine.Color();
        if (row != null)
        {
            string[] strs = row.GetRowField(ItemColor).ToString().Split('|');
            if (strs.Length == 3)
            {
                // InvariantCulture keeps '.' as the decimal separator whatever the device locale.
                color = new UnityEngine.Color(float.Parse(strs[0], CultureInfo.InvariantCulture) / 255.0f, float.Parse(strs[1], CultureInfo.InvariantCulture) / 255.0f, float.Parse(strs[2], CultureInfo.InvariantCulture) / 255.0f, 1.0f);
            }
        }

        return color;


    }

    /// <summary>
    /// Maps the slot from GetPlaceById to a localized label through ExlDataMgr.GetText. Any other
    /// slot, including the -1 returned for an unknown id, uses text id 0.
    /// </summary>
    public static string GetPlace(int id)
    {

        switch (GetPlaceById(id))
        {
            case 1://闪光	武器
               return ExlDataMgr.GetText(2000657);
               
            case 2://钻孔	装甲
                return ExlDataMgr.GetText(2000661);
                
            case 3://隐晶核	引擎
                return ExlDataMgr.GetText(2000659);
               
            case 4:	//铸造模块
                return ExlDataMgr.GetText(2000660);
                
            case 5://全息民调模块	机特 
                return ExlDataMgr.GetText(2000658);

            case 6://无线淘汰核	一键卸载
                return ExlDataMgr.GetText(2000662);
              
                
            
            default:
                return ExlDataMgr.GetText(0);
                
        }

    }

    public static int GetIfLevelUpById(int itemId)
    {
        ExlRow row = ExlDataMgr.CVEquipment.GetRowById(itemId);

        if (row != null)
        {
            return (int)row.GetRowField(IfLevelUp);
        }

        return -1;
    }

    public static int GetSkillidById(int itemId)
    {
        ExlRow row = ExlDataMgr.CVEquipment.GetRowById(itemId);

        if (row != null)
        {
            return (int)row.GetRowField(Skill);
        }

        return -1;
    }

    /// <summary>
    /// Follows the item's Skill cell into ExlField_EquipmentSkill.GetSkillCategoryById; this method
    /// itself returns -1 only when the item row is missing.
    /// </summary>
    public static int GetSkillCategoryIdById(int itemId)
    {
        ExlRow row = ExlDataMgr.CVEquipment.GetRowById(itemId);

        if (row != null)
        {
            int skillid = (int)row.GetRowField(ExlField_CVEquipment.Skill);
            return ExlField_EquipmentSkill.GetSkillCategoryById(skillid);
        }

        return -1;
    }

    public static int GetPowerById(int itemId)
    {
        ExlRow row = ExlDataMgr.CVEquipment.GetRowById(itemId);

        if (row != null)
        {
            return (int)row.GetRowField(EquipmentScore);
        }

        return -1;
    }

    /// <summary>
    /// Translates the description key through ExlDataMgr.GetTranslation; an unknown id gives an
    /// empty string.
    /// </summary>
    public static string GetDecById(int itemId)
    {
        ExlRow row = ExlDataMgr.CVEquipment.GetRowById(itemId);

        if (row != null)
        {
            return ExlDataMgr.GetTranslation(row.GetRowField(ItemDescription).ToString());
        }

        return string.Empty;
    }

    public static int GetRankById(int itemId)
    {
        ExlRow row = ExlDataMgr.CVEquipment.GetRowById(itemId);

        if (row != null)
        {
            return (int)row.GetRowField(ExlField_CVEquipment.Rank);
        }

        return -1;
    }

    public static int GetStrengthenById(int itemId)
    {
        ExlRow row = ExlDataMgr.CVEquipment.GetRowById(itemId);
        if (row != null)
        {
            return  (int)row.GetRowField(ExlField_CVEquipment.Strengthen);
             
        }

        return -1;
    }

    /// <summary>
    /// Returns the Strengthen_NEW cell as text, with "0" for an unknown id, while GetStrengthenById
    /// returns the Strengthen cell as an int.
    /// </summary>
    public static string GetNewStrengthenById(int itemId)
    {
        ExlRow row = ExlDataMgr.CVEquipment.GetRowById(itemId);

       
        if (row != null)
        {
            return row.GetRowField(ExlField_CVEquipment.Strengthen_NEW).ToString();
        }

        return "0";
    }

    /// <summary>
    /// Picks Colour_1 to Colour_4 by index and parses the text like GetItemColor. An index outside
    /// 1 to 4 leaves strs null, so the result is the all-zero default colour.
    /// </summary>
    public static UnityEngine.Color GetAtrColor(int id, int index)
    {
        string[] strs = null;
        ExlRow row = ExlDataMgr.CVEquipment.GetRowById(id);
        UnityEngine.Color color = new UnityEngine.Color();
        if (row != null)
        {
            switch(index)
            {
                case 1:
                    strs = row.GetRowField(ExlField_CVEquipment.Colour_1).ToString().Split('|');
                    break;
                case 2:
                    strs = row.GetRowField(ExlField_CVEquipment.Colour_2).ToString().Split('|');
                    break;
                case 3:
                    strs = row.GetRowField(ExlField_CVEquipment.Colour_3).ToString().Split('|');
                    break;

                case 4:
                    strs = row.GetRowField(ExlField_CVEquipment.Colour_4).ToString().Split('|');
                    break;
                    


            }
            if (strs != null && strs.Length == 3)
            {
                color = new UnityEngine.Color(float.Parse(strs[0], CultureInfo.InvariantCulture)/ 255.0f, float.Parse(strs[1], CultureInfo.InvariantCulture) / 255.0f, float.Parse(strs[2], CultureInfo.InvariantCulture) / 255.0f, 1.0f);
            }
        }

        return color;
    }

    /// <summary>
    /// Adds the value of every attribute slot whose id is 103, through GetHpAdd. Example:
    /// Attribute_1=103 with Value_1=50 and Attribute_3=103 with Value_3=20, other slots holding
    /// other ids, gives 70; an unknown item gives 0.
    /// </summary>
    public static int GetBoostAddHP(int equipId)
    {
        int boostHp = 0;
        ExlRow row = ExlDataMgr.CVEquipment.GetRowById(equipId);

        if (row != null)
        {


            int attri_1 = (int)row.GetRowField(ExlField_CVEquipment.Attribute_1);
            int value_1 = (int)row.GetRowField(ExlField_CVEquipment.Value_1);
            int attri_2 = (int)row.GetRowField(ExlField_CVEquipment.Attribute_2);
            int value_2 = (int)row.GetRowField(ExlField_CVEquipment.Value_2);
            int attri_3 = (int)row.GetRowField(ExlField_CVEquipment.Attribute_3);
            int value_3 = (int)row.GetRowField(ExlField_CVEquipment.Value_3);
            int attri_4 = (int)row.GetRowField(ExlField_CVEquipment.Attribute_4);
            int value_4 = (int)row.GetRowField(ExlField_CVEquipment.Value_4);

            boostHp += GetHpAdd(attri_1, value_1);
            boostHp += GetHpAdd(attri_2, value_2);
            boostHp += GetHpAdd(attri_3, value_3);
            boostHp += GetHpAdd(attri_4, value_4);
        }

        return boostHp;



    }

    /// <summary>
    /// Same four-slot sum as GetBoostAddHP, but matching attribute id 203 through GetHPAddOn.
    /// </summary>
    public static int GetBoostAddOnHP(int equipId)
    {
        int boostHp = 0;
        ExlRow row = ExlDataMgr.CVEquipment.GetRowById(equipId);

        if (row != null)
        {


            int attri_1 = (int)row.GetRowField(ExlField_CVEquipment.Attribute_1);
            int value_1 = (int)row.GetRowField(ExlField_CVEquipment.Value_1);
            int attri_2 = (int)row.GetRowField(ExlField_CVEquipment.Attribute_2);
            int value_2 = (int)row.GetRowField(ExlField_CVEquipment.Value_2);
            int attri_3 = (int)row.GetRowField(ExlField_CVEquipment.Attribute_3);
            int value_3 = (int)row.GetRowField(ExlField_CVEquipment.Value_3);
            int attri_4 = (int)row.GetRowField(ExlField_CVEquipment.Attribute_4);
            int value_4 = (int)row.GetRowField(ExlField_CVEquipment.Value_4);

            boostHp += GetHPAddOn(attri_1, value_1);
            boostHp += GetHPAddOn(attri_2, value_2);
            boostHp += GetHPAddOn(attri_3, value_3);
            boostHp += GetHPAddOn(attri_4, value_4);
        }

        return boostHp;


    }

    /// <summary>
    /// Passes boostValue through only for attribute id 203, so a non-matching slot adds 0 to the
    /// sum.
    /// </summary>
    private static int GetHPAddOn(int id, int boostValue)
    {
        if (id == 203)
        {
            return boostValue;
        }

        return 0;
    }

    /// <summary>
    /// Passes boostValue through only for attribute id 103, so a non-matching slot adds 0 to the
    /// sum.
    /// </summary>
    private static int GetHpAdd(int id, int boostValue)
    {
        if (id == 103)
        {
            return boostValue;
        }

        return 0;
    }
}
