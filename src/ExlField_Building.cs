/*
 * Looks up each building-table column by name once and keeps its index in a readonly int, which
 * the static getters use to read one cell from the row that ExlDataMgr.Building.GetRowById returns
 * for an id. Each getter has its own fallback for an id with no row: the text "null", 0, -1, the
 * text "0", string.Empty, Vector3.zero or false, so callers must tell these apart from real
 * values. Name and info-title cells are translation keys passed through ExlDataMgr.GetTranslation.
 * Effect ids are parsed from text, while the other numeric cells are cast directly.
 */
using System.Globalization;
using UnityEngine;

public class ExlField_Building
{
    public static readonly int BuildingID;
    public static readonly int BuildingName;
    public static readonly int Upgrade;
    public static readonly int UnlockLv;
    public static readonly int BuildingNum;
    public static readonly int Deconstruct;
    public static readonly int InfoTitle_1;
    public static readonly int InfoTitle_2;
    public static readonly int InfoTitle_3;
    public static readonly int Res_1;
    public static readonly int Res_2;
    public static readonly int Res_3;
    public static readonly int InfoIf_1;
    public static readonly int InfoIf_2;
    public static readonly int InfoIf_3;
    public static readonly int Description;
    public static readonly int Tip;
    public static readonly int Place;
    public static readonly int Prefabs;
    public static readonly int BuildingTip;
    public static readonly int BuildingIcon;
    public static readonly int UnlockEffectId;
    public static readonly int UpdateEffectId;
    public static readonly int ClickMusic;
    public static readonly int LevelMusic;
    public static readonly int ClickEffectId;
    public static readonly int music;
    public static readonly int UnLockDes;
    public static readonly int IfShow;
    public static readonly int UpgradeScale;
    public static readonly int UpgradePos;
    public static readonly int IsInitShowIcon;

    static ExlField_Building()
    {
        // The static constructor runs only once, on first use of the class, so the table must
        // already be loaded then; if ExlDataMgr.Building is null at that moment, every index keeps
        // the default 0 for the rest of the run.
        ExlData expData = ExlDataMgr.Building;
        if (expData != null)
        {
            expData.GetFieldByName("BuildingID", out BuildingID);
            expData.GetFieldByName("BuildingName", out BuildingName);
            expData.GetFieldByName("Upgrade", out Upgrade);
            expData.GetFieldByName("UnlockLv", out UnlockLv);
            expData.GetFieldByName("BuildingNum", out BuildingNum);
            expData.GetFieldByName("Deconstruct", out Deconstruct);
            expData.GetFieldByName("InfoTitle_1", out InfoTitle_1);
            expData.GetFieldByName("InfoTitle_2", out InfoTitle_2);
            expData.GetFieldByName("InfoTitle_3", out InfoTitle_3);
            expData.GetFieldByName("Res_1", out Res_1);
            expData.GetFieldByName("Res_2", out Res_2);
            expData.GetFieldByName("Res_3", out Res_3);
            expData.GetFieldByName("InfoIf_1", out InfoIf_1);
            expData.GetFieldByName("InfoIf_2", out InfoIf_2);
            expData.GetFieldByName("InfoIf_3", out InfoIf_3);
            expData.GetFieldByName("Description", out Description);
            expData.GetFieldByName("Tip", out Tip);
            expData.GetFieldByName("Place", out Place);
            expData.GetFieldByName("Prefabs", out Prefabs);
            expData.GetFieldByName("BuildingTip", out BuildingTip);
            expData.GetFieldByName("BuildingIcon", out BuildingIcon);
            // From here on, some columns are named differently from their fields: UnlockEffect,
            // UpdateEffect, ClickEffect and Music. Renaming a field does not change which column
            // it reads.
            expData.GetFieldByName("UnlockEffect", out UnlockEffectId);
            expData.GetFieldByName("UpdateEffect", out UpdateEffectId);
            expData.GetFieldByName("ClickMusic", out ClickMusic);
            expData.GetFieldByName("LevelMusic", out LevelMusic);
            expData.GetFieldByName("ClickEffect", out ClickEffectId);
            expData.GetFieldByName("Music", out music);
            expData.GetFieldByName("UnLockDes", out UnLockDes);
            expData.GetFieldByName("IfShow", out IfShow);
            expData.GetFieldByName("UpgradeScale", out UpgradeScale);
            expData.GetFieldByName("UpgradePos", out UpgradePos);
            expData.GetFieldByName("IsInitShowIcon", out IsInitShowIcon);
        }
    }

    public static string GetBuildingIcon(int index)
    {
        // Returns the icon cell as text. When the id has no row it returns the four-letter string
        // "null", not a null reference, so a null check by the caller will not catch it.
        ExlRow row = ExlDataMgr.Building.GetRowById(index);
        if (row != null)
        {
            return row.GetRowField(BuildingIcon).ToString();
        }
        return "null";
    }

    public static int GetBuildingDeconstruct(int index)
    {
        ExlRow row = ExlDataMgr.Building.GetRowById(index);
        if (row != null)
        {
            // The cell is cast straight to int rather than parsed, unlike the effect-id getters,
            // so it must already hold an integer; 0 stands for a missing row.
            return (int)row.GetRowField(Deconstruct);
        }
        return 0;
    }

    public static string GetBuildingName(int index)
    {
        ExlRow row = ExlDataMgr.Building.GetRowById(index);
        if (row != null)
        {
            // The cell holds a translation key, and the caller gets whatever
            // ExlDataMgr.GetTranslation returns for that key.
            return ExlDataMgr.GetTranslation(row.GetRowField(BuildingName).ToString());
        }
        return "null";
    }

    public static int GetBuildingTip(int index)
    {
        ExlRow row = ExlDataMgr.Building.GetRowById(index);
        if (row != null)
        {
            // Reads the Tip column as an int; -1 marks a missing row, the same fallback
            // GetBuildingDescription uses.
            return (int)row.GetRowField(Tip);
        }
        return -1;
    }

    public static int GetBuildingDescription(int index)
    {
        ExlRow row = ExlDataMgr.Building.GetRowById(index);
        if (row != null)
        {
            return (int)row.GetRowField(Description);
        }
        return -1;
    }

    public static string GetBuildingPrefabsStr(int buildId)
    {
        ExlRow row = ExlDataMgr.Building.GetRowById(buildId);
        if (row != null)
        {
            // Unlike the name and icon getters, this falls back to string.Empty rather than the
            // text "null".
            return row.GetRowField(Prefabs).ToString();
        }
        return string.Empty;
    }

    public static int GetBuildingUnlockEffectId(int buildId)
    {
        ExlRow row = ExlDataMgr.Building.GetRowById(buildId);
        if (row != null)
        {
            // ToString plus int.Parse accepts a cell stored as a number or as text, but int.Parse
            // throws if the text is not a whole number: "12" gives 12, while an empty cell throws.
            string str = row.GetRowField(UnlockEffectId).ToString();
            return int.Parse(str);
        }

        return -1;
    }

    public static int GetBuildingUpdateEffectId(int buildId)
    {
        ExlRow row = ExlDataMgr.Building.GetRowById(buildId);
        if (row != null)
        {
            string str = row.GetRowField(UpdateEffectId).ToString();
            return int.Parse(str);
        }

        return -1;
    }

    public static string GetInfoTitle1(int buildId)
    {
        ExlRow row = ExlDataMgr.Building.GetRowById(buildId);
        if (row != null)
        {
            // All three info-title getters follow one pattern: translate the key in their column,
            // or return the text "0" when the id has no row.
            return ExlDataMgr.GetTranslation(row.GetRowField(InfoTitle_1).ToString());
        }

        return "0";
    }

    public static string GetInfoTitle2(int buildId)
    {
        ExlRow row = ExlDataMgr.Building.GetRowById(buildId);
        if (row != null)
        {
            return ExlDataMgr.GetTranslation(row.GetRowField(InfoTitle_2).ToString());
        }

        return "0";
    }

    public static string GetInfoTitle3(int buildId)
    {
        ExlRow row = ExlDataMgr.Building.GetRowById(buildId);
        if (row != null)
        {
            return ExlDataMgr.GetTranslation(row.GetRowField(InfoTitle_3).ToString());
        }

        return "0";
    }

    public static int GetClickEffectId(int buildId)
    {
        ExlRow row = ExlDataMgr.Building.GetRowById(buildId);
        if (row != null)
        {
            // Parsed the same way as the unlock effect id, but a missing row yields 0 instead of
            // -1.
            string str = row.GetRowField(ClickEffectId).ToString();
            return int.Parse(str);
        }

        return 0;
    }
    
    public static float GetEffectScale(int type)
    {
        ExlRow row = ExlDataMgr.Building.GetRowById(type);
        if (row != null)
        {
            // Cast to float, so the cell must hold a float value; 0 is returned for a missing row.
            return (float)row.GetRowField(UpgradeScale);
        }

        return 0;
    }

    public static Vector3 GetEffectPos(int type)
    {
        // Starting from string.Empty means a missing row falls into the no-offset branch below and
        // returns Vector3.zero.
        string effectPos = string.Empty;
        ExlRow row = ExlDataMgr.Building.GetRowById(type);
        if (row != null)
        {
            effectPos = (string)row.GetRowField(UpgradePos);
        }
        // A blank cell and the literal "0" both mean no offset.
        if (effectPos.Equals(string.Empty) || effectPos.Equals("0"))
        {
            return Vector3.zero;
        }
        Vector3 vect = Vector3.zero;
        // Parts are parsed with the invariant culture, so "." is the decimal point whatever the
        // device locale.
        string[] param = effectPos.Split(',');
        if (param.Length > 2)
        {
            // With three or more parts, the first three become x, y and z: "1.5,2,0" gives (1.5,
            // 2, 0), and any extra parts are ignored.
            vect = new Vector3(float.Parse(param[0], CultureInfo.InvariantCulture), float.Parse(param[1], CultureInfo.InvariantCulture), float.Parse(param[2], CultureInfo.InvariantCulture));
        }
        else if (param.Length > 1)
        {
            // With two parts, the two-argument Vector3 constructor leaves z at 0: "1,2" gives (1,
            // 2, 0).
            vect = new Vector3(float.Parse(param[0], CultureInfo.InvariantCulture), float.Parse(param[1], CultureInfo.InvariantCulture));
        }
        else if (param.Length > 0)
        {
            // A single part is copied to all three axes, so "2" gives (2, 2, 2).
            vect = new Vector3(float.Parse(param[0], CultureInfo.InvariantCulture), float.Parse(param[0], CultureInfo.InvariantCulture), float.Parse(param[0], CultureInfo.InvariantCulture));
        }
        return vect;
    }

	//显示个性化icon
    public static bool GetBuildingInitIconState(int type)
    {
        ExlRow row = ExlDataMgr.Building.GetRowById(type);
        if (row != null)
        {
            // Only a cell value of exactly 1 gives true; 0, 2 or any other number gives false, as
            // does a missing row.
            return (int)row.GetRowField(IsInitShowIcon) == 1;
        }


        return false;

    }
}
