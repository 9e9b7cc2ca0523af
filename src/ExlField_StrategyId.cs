/*
 * Holds the column indices of the strategy-id table, plus string constants that name UI screens.
 * GetUIToStrategyId scans the rows and returns the StrategyID of the first row in which any of six
 * OpenUI columns equals the given screen name, or 0 if none does. GetStrategyName returns a row's
 * untranslated name, or null on a miss. The indices are set once by the static constructor and
 * stay 0 if ExlDataMgr.StrategyID is null.
 */
using System;
using UnityEngine;

/// <summary>
/// 战术id表
/// </summary>
public class ExlField_StrategyId : MonoBehaviour
{

    /// <summary>
    /// These field names carry a Strategy prefix, but the table columns they read are named
    /// OpenUI_1 to OpenUI_6.
    /// </summary>
    public static readonly int StrategyID;

    public static readonly int StrategyName;

    public static readonly int StrategyOpenUI_1;

    public static readonly int StrategyOpenUI_2;

    public static readonly int StrategyOpenUI_3;

    public static readonly int StrategyOpenUI_4;

    public static readonly int StrategyOpenUI_5;

    public static readonly int StrategyOpenUI_6;



    /// <summary>
    /// These are compile-time constants holding screen names. GetUIToStrategyId matches a name only
    /// when an OpenUI cell holds exactly the same text, case included.
    /// </summary>
    public const string RoleAttrbute = "RoleAttrbute";

    public const string QuestMainUI = "QuestMainUI";

    public const string VIPUI = "VIPUI";

    public const string HospitalUI = "HospitalUI";

    public const string AcademyUI = "AcademyUI";

    public const string HeroEquipment = "HeroEquipment";

    public const string HeroUI = "HeroUI";

    public const string CityResourceBuildingUI = "CityResourceBuildingUI";

    public const string ItemUI = "ItemUI";

    public const string PayUI = "PayUI";

    public const string AllianceMainUI = "AllianceMainUI";

    public const string ActivityUI = "ActivityUI";

    public const string BufferUI = "BufferUI";

    public const string WishingUI = "WishingUI";
    public const string WatchtowerUI = "WatchtowerUI";
    public const string WorldWonderUI = "WorldWonderUI";
    public const string MarketPlaceUI = "MarketPlaceUI";

    public const string WallsUI = "WallsUI";

    public const string ForgeUI = "ForgeUI";

    public const string GymnosUI = "GymnosUI";

    public const string HallOfWarUI = "HallOfWarUI";

    public const string ShipyardUI = "ShipyardUI";

    public const string EmbassyUI = "EmbassyUI";

    static ExlField_StrategyId()
    {
        ExlData strategyIdData = ExlDataMgr.StrategyID;
        if (strategyIdData != null)
        {
            strategyIdData.GetFieldByName("StrategyID", out  StrategyID);
            strategyIdData.GetFieldByName("StrategyName", out  StrategyName);
            strategyIdData.GetFieldByName("OpenUI_1", out  StrategyOpenUI_1);
            strategyIdData.GetFieldByName("OpenUI_2", out  StrategyOpenUI_2);
            strategyIdData.GetFieldByName("OpenUI_3", out  StrategyOpenUI_3);
            strategyIdData.GetFieldByName("OpenUI_4", out  StrategyOpenUI_4);
            strategyIdData.GetFieldByName("OpenUI_5", out  StrategyOpenUI_5);
            strategyIdData.GetFieldByName("OpenUI_6", out  StrategyOpenUI_6);
        }
    }

    /// <summary>
    /// A miss returns a null reference here, not the "null" string that ExlField_Strategy returns.
    /// </summary>
    public static string GetStrategyName(int id)
    {
        ExlRow row = ExlDataMgr.StrategyID.GetRowById(id);
        if (row != null)
        {
            return row.GetRowField(ExlField_StrategyId.StrategyName).ToString();
        }
        return null;
    }

    public static int GetUIToStrategyId(string uiName)
    {
        // Rows are scanned in order and columns 1 to 6 are checked in turn. For example, if the
        // first matching row has "HeroUI" in OpenUI_3, passing HeroUI returns that row's
        // StrategyID.
        for (int i = 0; i < ExlDataMgr.StrategyID.GetRowCount(); i++)
        {
            ExlRow row = ExlDataMgr.StrategyID.GetRowByIndex(i);
            if (row != null)
            {
                // Equals is called on the boxed cell, so it is true only when the cell is a string
                // equal to uiName. A non-string cell never matches.
                if (row.GetRowField(ExlField_StrategyId.StrategyOpenUI_1).Equals(uiName) ||
                    row.GetRowField(ExlField_StrategyId.StrategyOpenUI_2).Equals(uiName) ||
                    row.GetRowField(ExlField_StrategyId.StrategyOpenUI_3).Equals(uiName) ||
                    row.GetRowField(ExlField_StrategyId.StrategyOpenUI_4).Equals(uiName) ||
                    row.GetRowField(ExlField_StrategyId.StrategyOpenUI_5).Equals(uiName) ||
                    row.GetRowField(ExlField_StrategyId.StrategyOpenUI_6).Equals(uiName))
                    return int.Parse(row.GetRowField(ExlField_StrategyId.StrategyID).ToString());
            }
        }
        return 0;
    }

}
