/*
 * Resolves the role boost table's column indices once, then answers per-id lookups through
 * ExlDataMgr.RoleBoosts.GetRowById. Each lookup returns a fixed fallback value when the id has no
 * row. Names and tips pass through ExlDataMgr.GetTranslation, while GetBoostsInfoByBosstId returns
 * the raw text. GetProfileIdList scans the whole table to build a WarProfileInfo entry for each
 * row flagged for display.
 */
using System.Collections.Generic;

/// <summary>
/// //角色属性加成表(FL_Role_Boosts)
/// </summary>
public class ExlField_RoleBoosts
{
    /// <summary>
    /// 1 :ID
    /// </summary>
    public static readonly int ID;
    /// <summary>
    /// 2 :提示名字
    /// </summary>
    public static readonly int BoostsName;
    /// <summary>
    /// 3 :属性备注
    /// </summary>
    public static readonly int BoostsInfo;
    /// <summary>
    /// 4 :如果显示
    /// </summary>
    public static readonly int If_Show;
    /// <summary>
    /// 5 :添加类型
    /// </summary>
    public static readonly int BoostType;
    /// <summary>
    /// 6 :添加类型名字
    /// </summary>
    public static readonly int BoostTypeName;
    /// <summary>
    /// 7 :属性类型
    /// </summary>
    public static readonly int ValueType;
    /// <summary>
    /// 8 :武将ID
    /// </summary>
    public static readonly int CountType;
    /// <summary>
    /// 9 :涉及玩法类型
    /// </summary>
    public static readonly int BattleType;
    /// <summary>
    /// 10 :属性ID
    /// </summary>
    public static readonly int AttributeID;
    /// <summary>
    /// 11 :是否在界面显示
    /// </summary>
    public static readonly int DetailsShow;
    /// <summary>
    /// 12 :排序
    /// </summary>
    public static readonly int Rank;

    /// <summary>
    /// Indices are filled by column name. A null table leaves them all at 0.
    /// </summary>
    static ExlField_RoleBoosts()
    {
        ExlData exlData = ExlDataMgr.RoleBoosts;
        if (null != exlData)
        {
            exlData.GetFieldByName("ID", out ID);
            exlData.GetFieldByName("BoostsName", out BoostsName);
            exlData.GetFieldByName("BoostsInfo", out BoostsInfo);
            exlData.GetFieldByName("If_Show", out If_Show);
            exlData.GetFieldByName("BoostType", out BoostType);
            exlData.GetFieldByName("BoostTypeName", out BoostTypeName);
            exlData.GetFieldByName("ValueType", out ValueType);
            exlData.GetFieldByName("CountType", out CountType);
            exlData.GetFieldByName("BattleType", out BattleType);
            exlData.GetFieldByName("AttributeID", out AttributeID);
            // The column header contains a space, "Details show", while the field is named
            // DetailsShow. The lookup depends on that exact spelling.
            exlData.GetFieldByName("Details show", out DetailsShow);
            exlData.GetFieldByName("Rank", out Rank);
        }
    }

    public static string GetBoostsName(int id)
    {
        ExlRow line = ExlDataMgr.RoleBoosts.GetRowById(id);
        if (line != null)
        {
            return ExlDataMgr.GetTranslation(line.GetRowField(ExlField_RoleBoosts.BoostsName).ToString());
        }
        // A missing id yields the literal four-letter text "null", not a null reference.
        return "null";
    }
    /// <summary>
    /// Returns the translated BoostsInfo text. A missing id gives an empty string.
    /// </summary>
    public static string GetBoostsTipsInfo(int id)
    {
        ExlRow line = ExlDataMgr.RoleBoosts.GetRowById(id);
        if (line != null)
        {
            return ExlDataMgr.GetTranslation(line.GetRowField(ExlField_RoleBoosts.BoostsInfo).ToString());
        }
        return string.Empty;
    }

    /// <summary>
    /// Returns the ValueType cell as int, or -1 for an unknown id.
    /// </summary>
    public static int GetValueType(int id)
    {
        ExlRow line = ExlDataMgr.RoleBoosts.GetRowById(id);
        if (line != null)
        {
            return (int)line.GetRowField(ExlField_RoleBoosts.ValueType);
        }
        return -1;
    }

    /// <summary>
    /// Returns ValueType only when BattleType is Pvp or Formation and AttributeID equals
    /// EnumBoostsAttribute.Hp. Any other row, or an unknown id, gives -1.
    /// </summary>
    public static int GetCVHpValueType(int id)
    {
        ExlRow line = ExlDataMgr.RoleBoosts.GetRowById(id);
        if (line == null)
        {
            return -1;
        }
        int battleType = (int)line.GetRowField(ExlField_RoleBoosts.BattleType);
        if (line != null)
        {
            if ((battleType == (int)EnumBoostsBattleType.Pvp || battleType == (int)EnumBoostsBattleType.Formation)
                && (int)line.GetRowField(ExlField_RoleBoosts.AttributeID) == (int)EnumBoostsAttribute.Hp)
            {
                return (int)line.GetRowField(ExlField_RoleBoosts.ValueType);
            }
        }
        return -1;
    }

    /// <summary>
    /// Adds one WarProfileInfo per row whose DetailsShow is exactly 1, in table order, with
    /// ProfildId set to the row's ID. Null rows are skipped, and no match gives an empty list.
    /// </summary>
    public static List<WarProfileInfo> GetProfileIdList()
    {
        List<WarProfileInfo> infoList = new List<WarProfileInfo>();
        for (int i = 0; i < ExlDataMgr.RoleBoosts.GetRowCount(); ++i)
        {
            ExlRow line = ExlDataMgr.RoleBoosts.GetRowByIndex(i);
            if (null == line)
            {
                continue;
            }

            int detailsShow = (int)line.GetRowField(ExlField_RoleBoosts.DetailsShow);
            if (1 == detailsShow)
            {
                int id = (int)line.GetRowField(ExlField_RoleBoosts.ID);
                WarProfileInfo info = new WarProfileInfo();
                info.ProfildId = id;
                infoList.Add(info);
            }
        }
        return infoList;
    }

    /// <summary>
    /// Returns AttributeID as int, or -1 when the id has no row.
    /// </summary>
    public static int GetAttributeIdByboostId(int id)
    {
        ExlRow line = ExlDataMgr.RoleBoosts.GetRowById(id);
        if (line != null)
        {
            return (int)line.GetRowField(ExlField_RoleBoosts.AttributeID);
        }
        return -1;
    }

    /// <summary>
    /// Reads the same BoostsInfo column as GetBoostsTipsInfo, but without translation.
    /// </summary>
    public static string GetBoostsInfoByBosstId(int id)
    {
        ExlRow line = ExlDataMgr.RoleBoosts.GetRowById(id);
        if (line != null)
        {
            return line.GetRowField(ExlField_RoleBoosts.BoostsInfo).ToString();
        }
        return string.Empty;
    }

    /// <summary>
    /// Returns the Rank cell as int, or -1 for an unknown id.
    /// </summary>
    public static int GetRankById(int id)
    {
        ExlRow line = ExlDataMgr.RoleBoosts.GetRowById(id);
        if (line != null)
        {
            return (int)line.GetRowField(ExlField_RoleBoosts.Rank);
        }
        return -1;
    }
}
