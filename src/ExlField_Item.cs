/*
 * Resolves the Item table's column handles once, in the static constructor, and then offers
 * lookups that fetch a row by item id and read one column from it. Most of them return a fixed
 * fallback such as 0, -1, false, "null" or an empty string when the id has no row. The name
 * readers share IsCountInNameType, which marks item types whose translated name is a format string
 * that takes a count. GetPirateSweep instead scans every row, and it records the level it was
 * asked for in CurrPirateLv, which GetCurrPirateLv returns later. TryToGetItemRes checks the
 * AirPlane table before the Item table.
 */
using System;
using UnityEngine;


public class ExlField_Item
{
    /// <summary>
    /// Column handles filled by the static constructor and later passed to ExlRow.GetRowField. If
    /// the Item table is not loaded they all keep the default value 0.
    /// </summary>
    public static readonly int ItemID;
    public static readonly int Rank;
    public static readonly int ItemType;
    public static readonly int ItemName;
    public static readonly int ItemDescription;
    public static readonly int ItemGroup;
    public static readonly int ItemColor;
    public static readonly int IFSell;
    public static readonly int ItemQuality;
    public static readonly int Cost;
    public static readonly int SellLimite;
    public static readonly int SellTime;
    public static readonly int IFAllianceSell;
    public static readonly int CostAlliance;
    public static readonly int Arg1;
    public static readonly int Arg2;
    public static readonly int Arg3;
    public static readonly int IFStar;
    public static readonly int IFUse;
    public static readonly int ItemBoxUse;
    public static readonly int Use_Lv;
    public static readonly int Res;
    public static readonly int ShowNum;
    public static readonly int Format;
    public static readonly int QuickUse;
    public static readonly int ShowLevel;

    /// <summary>
    /// Last level passed to GetPirateSweep; it stays 0 until that method has run once.
    /// </summary>
    private static int CurrPirateLv;

    #region 构造函数 -- ExlField_Item

    /// <summary>
    /// Runs before the first access to any static member, so the handles are set before any getter
    /// reads a row. Each string must match a column header of the Item table.
    /// </summary>
    static ExlField_Item()
    {
        ExlData xmlData = ExlDataMgr.Item;

        if (xmlData != null)
        {
            xmlData.GetFieldByName("ItemID", out ItemID);
            xmlData.GetFieldByName("Rank", out Rank);
            xmlData.GetFieldByName("ItemType", out ItemType);
            xmlData.GetFieldByName("ItemName", out ItemName);
            xmlData.GetFieldByName("ItemDescription", out ItemDescription);
            xmlData.GetFieldByName("ItemGroup", out ItemGroup);
            xmlData.GetFieldByName("ItemColor", out ItemColor);
            xmlData.GetFieldByName("IFSell", out IFSell);
            xmlData.GetFieldByName("ItemQuality", out ItemQuality);
            xmlData.GetFieldByName("Cost", out Cost);
            xmlData.GetFieldByName("SellLimite", out SellLimite);
            xmlData.GetFieldByName("SellTime", out SellTime);
            xmlData.GetFieldByName("IFAllianceSell", out IFAllianceSell);
            xmlData.GetFieldByName("CostAlliance", out CostAlliance);
            xmlData.GetFieldByName("Arg1", out Arg1);
            xmlData.GetFieldByName("Arg2", out Arg2);
            xmlData.GetFieldByName("Arg3", out Arg3);
            xmlData.GetFieldByName("IFStar", out IFStar);
            xmlData.GetFieldByName("IFUse", out IFUse);
            xmlData.GetFieldByName("ItemBoxUse", out ItemBoxUse);
            xmlData.GetFieldByName("Use_Lv", out Use_Lv);
            xmlData.GetFieldByName("Res", out Res);
            xmlData.GetFieldByName("ShowNum", out ShowNum);
            xmlData.GetFieldByName("Format", out Format);
            xmlData.GetFieldByName("QuickUse", out QuickUse);
            xmlData.GetFieldByName("ShowLevel", out ShowLevel);
        }
    }

    #endregion

    /// <summary>
    /// Matches item types 101 to 106, 108, 109 and 111; 107 and 110 are not in the set. For these
    /// types the translated name is used as a format string with the count placed inside it,
    /// instead of getting a " *count" suffix.
    /// </summary>
    private static bool IsCountInNameType(int type)
    {
        return type == 101 || type == 102 || type == 103 || type == 104 || type == 105
            || type == 106 || type == 108 || type == 109 || type == 111;
    }

    /// <summary>
    /// True only when the id has a row and that row's type is in the count-in-name set; an unknown
    /// id gives false.
    /// </summary>
    public static bool GetItemTypeState(int itemId)
    {
        ExlRow row = ExlDataMgr.Item.GetRowById(itemId);
        if (row != null)
        {
            int type = (int)row.GetRowField(ItemType);
            if (IsCountInNameType(type))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Like most getters below, returns 0 when the id has no row, so a missing item cannot be told
    /// apart from a stored 0.
    /// </summary>
    public static int GetItemRank(int itemId)
    {
        ExlRow row = ExlDataMgr.Item.GetRowById(itemId);
        if (row != null)
        {
            return (int)row.GetRowField(Rank);
        }
        return 0;
    }

    public static int GetItemType(int itemId)
    {
        ExlRow row = ExlDataMgr.Item.GetRowById(itemId);
        if (row != null)
        {
            return (int)row.GetRowField(ItemType);
        }
        return 0;
    }

    public static int GetItemGroup(int itemId)
    {
        ExlRow row = ExlDataMgr.Item.GetRowById(itemId);
        if (row != null)
        {
            return (int)row.GetRowField(ItemGroup);
        }
        return 0;
    }

    public static int GetItemCost(int itemId)
    {
        ExlRow row = ExlDataMgr.Item.GetRowById(itemId);
        if (row != null)
        {
            return (int)row.GetRowField(Cost);
        }
        return 0;
    }

    public static int GetItemArg1(int itemId)
    {
        ExlRow row = ExlDataMgr.Item.GetRowById(itemId);
        if (row != null)
        {
            return (int)row.GetRowField(Arg1);
        }
        return 0;
    }

    public static int GetItemArg2(int itemId)
    {
        ExlRow row = ExlDataMgr.Item.GetRowById(itemId);
        if (row != null)
        {
            return (int)row.GetRowField(Arg2);
        }
        return 0;
    }

    public static int GetItemArg3(int itemId)
    {
        ExlRow row = ExlDataMgr.Item.GetRowById(itemId);
        if (row != null)
        {
            return (int)row.GetRowField(Arg3);
        }
        return 0;
    }

    /// <summary>
    /// Reads the ItemQuality column. GetDiTu reads the same column but returns -1 instead of 0 for
    /// an unknown id.
    /// </summary>
    public static int GetItemQua(int itemId)
    {
        ExlRow row = ExlDataMgr.Item.GetRowById(itemId);
        if (row != null)
        {
            return (int)row.GetRowField(ItemQuality);
        }
        return 0;
    }

    /// <summary>
    /// Builds a display name from the translated ItemName. For a count-in-name type, the count is
    /// formatted by GameCoinUtil.ToQianFenHaoString and placed in the name's {0} slot, even when it
    /// is 0. For other types a nonzero count is appended, so count 5 gives "name *5" and count 0
    /// gives the bare name. An unknown id yields the literal text "null".
    /// </summary>
    public static string GetItemName(int itemId, int count = 0)
    {
        ExlRow row = ExlDataMgr.Item.GetRowById(itemId);
        if (row != null)
        {
            string name = ExlDataMgr.GetTranslation(row.GetRowField(ItemName).ToString());
            int type = (int)row.GetRowField(ItemType);
            if (IsCountInNameType(type))
            {
                return string.Format(name, GameCoinUtil.ToQianFenHaoString(count));
            }
            if (count != 0)
            {
                return name + " *" + count;
            }
            return name;
        }
        return "null";
    }

    /// <summary>
    /// Applies the same name rule to two labels. Count-in-name types put the count inside the name
    /// and always show ×1 in the number label. Other types show the plain name and ×count. For an
    /// unknown id neither label is touched.
    /// </summary>
    public static void GetSaleItemName(UILabel itemname, UILabel itemNum, int itemId, int count)
    {
        ExlRow row = ExlDataMgr.Item.GetRowById(itemId);
        if (row != null)
        {
            string name = ExlDataMgr.GetTranslation(row.GetRowField(ItemName).ToString());
            int type = (int)row.GetRowField(ItemType);
            if (IsCountInNameType(type))
            {
                itemname.text = string.Format(name, GameCoinUtil.ToQianFenHaoString(count));
                itemNum.text = "×" + 1;
            }
            else
            {
                itemname.text = name;
                itemNum.text = "×" + count;
            }
        }
    }

    /// <summary>
    /// Returns the raw Res column as text, or "null" for an unknown id.
    /// </summary>
    public static string GetItemRes(int itemId)
    {
        ExlRow row = ExlDataMgr.Item.GetRowById(itemId);
        if (row != null)
        {
            return row.GetRowField(Res).ToString();
        }
        return "null";
    }

    /// <summary>
    /// An id found in the AirPlane table takes precedence, and its resource comes from
    /// ExlField_AirPlane.GetChipRes. The Item table is read only when that lookup finds no row.
    /// </summary>
    public static string TryToGetItemRes(int itemId)
    {
        ExlRow row = ExlDataMgr.AirPlane.GetRowById(itemId);
        if (row != null)
        {
            return ExlField_AirPlane.GetChipRes(itemId);
        }
        row = ExlDataMgr.Item.GetRowById(itemId);
        if (row != null)
        {
            return row.GetRowField(Res).ToString();
        }
        return "null";
    }

    /// <summary>
    /// Returns the stored ItemName value without translation, unlike GetItemName, which passes it
    /// through GetTranslation.
    /// </summary>
    public static string GetItemNameDes(int itemId)
    {
        ExlRow row = ExlDataMgr.Item.GetRowById(itemId);
        if (row != null)
        {
            return row.GetRowField(ItemName).ToString();
        }
        return "null";
    }

    public static string GetItemDes(int itemId)
    {
        ExlRow row = ExlDataMgr.Item.GetRowById(itemId);
        if (row != null)
        {
            return ExlDataMgr.GetTranslation(row.GetRowField(ItemDescription).ToString());
        }
        return "null";
    }

    public static int GetItemFormat(int itemId)
    {
        ExlRow row = ExlDataMgr.Item.GetRowById(itemId);
        if (row != null)
        {
            return (int)row.GetRowField(Format);
        }
        return 0;
    }

    /// <summary>
    /// "-1" and any value containing % are returned as stored. Every other value is translated
    /// first and then passed through ExlDataMgr.GetAyu. Unknown ids give an empty string rather
    /// than "null".
    /// </summary>
    public static string GetItemShowNum(int itemId)
    {
        ExlRow row = ExlDataMgr.Item.GetRowById(itemId);
        if (row != null)
        {
            string showNum = row.GetRowField(ShowNum).ToString();
            if (showNum == "-1" || showNum.Contains("%"))
            {
                return showNum;
            }
            return ExlDataMgr.GetAyu(ExlDataMgr.GetTranslation(showNum));
        }
        return string.Empty;
    }

    /// <summary>
    /// Reads the Arg1 column, the same column GetItemArg1 reads.
    /// </summary>
    public static int GetItemTime(int itemId)
    {
        ExlRow row = ExlDataMgr.Item.GetRowById(itemId);
        if (row != null)
        {
            return (int)row.GetRowField(Arg1);
        }
        return 0;
    }

    public static int GetDiTu(int itemId)
    {
        ExlRow row = ExlDataMgr.Item.GetRowById(itemId);
        if (row != null)
        {
            return (int)row.GetRowField(ItemQuality);
        }
        return -1;
    }

    /// <summary>
    /// Id 0 is rejected before any lookup. Both id 0 and a missing row give -1, whereas GetItemRank
    /// gives 0.
    /// </summary>
    public static int GetRankById(int itemId)
    {
        if (itemId == 0)
        {
            return -1;
        }
        ExlRow row = ExlDataMgr.Item.GetRowById(itemId);
        if (row != null)
        {
            return (int)row.GetRowField(Rank);
        }
        return -1;
    }

    /// <summary>
    /// True only when QuickUse holds exactly 1; id 0 and missing rows give false.
    /// </summary>
    public static bool GetQuickUseById(int itemId)
    {
        if (itemId == 0)
        {
            return false;
        }
        ExlRow row = ExlDataMgr.Item.GetRowById(itemId);
        if (row != null)
        {
            return (int)row.GetRowField(QuickUse) == 1;
        }
        return false;
    }

    /// <summary>
    /// True only when IFSell holds exactly 1; any other value or a missing row gives false.
    /// </summary>
    public static bool IfSellByItemID(int itemId)
    {
        ExlRow row = ExlDataMgr.Item.GetRowById(itemId);
        if (row != null)
        {
            return (int)row.GetRowField(IFSell) == 1;
        }
        return false;
    }

    public static int GetCurrPirateLv()
    {
        return CurrPirateLv;
    }

    /// <summary>
    /// Collects at most two type 67 items, excluding ids 301 and 302, whose Arg2..Arg3 level range
    /// contains pirateLv. Unfilled slots stay 0, and matches beyond the first two are ignored.
    /// </summary>
    public static int[] GetPirateSweep(int pirateLv)
    {
        // Stored before the scan, so GetCurrPirateLv reports this level afterwards whether or not
        // any item matched.
        CurrPirateLv = pirateLv;
        int[] result = new int[2];
        int count = 0;
        // Rows are taken in table order, so the first two matches fill result[0] and result[1].
        // Both level bounds are inclusive: with pirateLv 12, a type 67 row with Arg2 10 and Arg3
        // 20 matches.
        for (int i = 0; i < ExlDataMgr.Item.GetRowCount(); i++)
        {
            ExlRow row = ExlDataMgr.Item.GetRowByIndex(i);
            int type = (int)row.GetRowField(ItemType);
            int minLv = (int)row.GetRowField(Arg2);
            int maxLv = (int)row.GetRowField(Arg3);
            int id = (int)row.GetRowField(ItemID);
            if (row != null && count < result.Length && id != 301 && id != 302 && type == 67 && pirateLv >= minLv && pirateLv <= maxLv)
            {
                result[count] = id;
                count++;
            }
        }
        return result;
    }
}
