/*
 * Creates ResourceMgr instances by instantiating the ResourceMgr prefab as an NGUI child and
 * configuring it, and looks up rows in the Resources data table. Rows are matched by function type
 * and by a level range read from the Level field, which holds either a single value or "min,max".
 * The first matching row in table order wins. Every lookup scans all rows on each call and parses
 * fields with int.Parse.
 */
using UnityEngine;

public class ResourceAddMgr
{
    /// <summary>
    /// Returns the unconfigured ResourceMgr component of a new child of parent, or null when no
    /// child was created.
    /// </summary>
    public static ResourceMgr AddRes(GameObject parent)
    {
        GameObject resMgr = GameAssetCache.LoadPrefab("Prefabs/ResourceMgr/ResourceMgr", false, true, true, null) as GameObject;
        GameObject go = NGUITools.AddChild(parent, resMgr);
        if (go != null)
        {
            return go.GetComponent<ResourceMgr>();
        }
        return null;
    }

    public static ResourceMgr AddRes(GameObject parent, int resId, int defaultDepth = 0, int show = 1)
    {
        // SetRes runs only when the prefab yielded a ResourceMgr, and the state passed is always
        // E_Normal.
        ResourceMgr resMgr = AddRes(parent);
        if (resMgr != null)
        {
            resMgr.SetRes(resId, defaultDepth, show, EResourceState.E_Normal);
        }
        return resMgr;
    }

    /// <summary>
    /// Returns the first row whose Function equals functionType and whose level range contains
    /// level, or null if there is none.
    /// </summary>
    public static ExlRow GetResRow(GameObject parent, EReFunctionType functionType, int level, int defaultDepth)
    {
        int count = ExlDataMgr.ResourcesData.GetRowCount();
        int reFType = (int)functionType;
        ExlRow findExlRow = null;
        for (int i = 0; i < count; i++)
        {
            ExlRow exlRow = ExlDataMgr.ResourcesData.GetRowByIndex(i);
            int functionTemp = int.Parse(exlRow.GetRowField(ExlField_Resources.Function).ToString());
            // A Level of "5" gives minLevel = maxLevel = 5, and "3,8" gives 3 to 8 inclusive, so
            // level 8 matches. Entries past the second are ignored, and a non-numeric entry makes
            // int.Parse throw.
            string[] levelArr = exlRow.GetRowField(ExlField_Resources.Level).ToString().Split(',');
            int minLevel = 0;
            int maxLevel = 0;
            if (levelArr.Length > 0 && levelArr.Length < 2)
            {
                minLevel = maxLevel = int.Parse(levelArr[0]);
            }
            else if (levelArr.Length >= 2)
            {
                minLevel = int.Parse(levelArr[0]);
                maxLevel = int.Parse(levelArr[1]);
            }
            if (exlRow != null && reFType == functionTemp && level >= minLevel && level <= maxLevel)
            {
                findExlRow = exlRow;
                break;
            }
        }
        return findExlRow;
    }

    /// <summary>
    /// Runs the same search as GetResRow, then creates a ResourceMgr and configures it from the
    /// found row with show set to 1. With no match, nothing is instantiated and null is returned.
    /// </summary>
    public static ResourceMgr AddRes(GameObject parent, EReFunctionType functionType,int level,int defaultDepth)
    {
        int count = ExlDataMgr.ResourcesData.GetRowCount();
        int reFType = (int)functionType;
        ExlRow findExlRow = null;
        for (int i = 0; i < count; i++)
        {
            ExlRow exlRow = ExlDataMgr.ResourcesData.GetRowByIndex(i);
            int functionTemp = int.Parse(exlRow.GetRowField(ExlField_Resources.Function).ToString());
            string[] levelArr = exlRow.GetRowField(ExlField_Resources.Level).ToString().Split(',');
            int minLevel = 0;
            int maxLevel = 0;
            if (levelArr.Length > 0 && levelArr.Length < 2)
            {
                minLevel = maxLevel = int.Parse(levelArr[0]);
            }
            else if (levelArr.Length >= 2)
            {
                minLevel = int.Parse(levelArr[0]);
                maxLevel = int.Parse(levelArr[1]);
            }
            if (exlRow != null && reFType == functionTemp && level >= minLevel && level <= maxLevel)
            {
                findExlRow = exlRow;
                break;
            }
        }

        if (findExlRow != null)
        {
            ResourceMgr resMgr = AddRes(parent);
            if (resMgr != null)
            {
                resMgr.SetRes(findExlRow, defaultDepth, 1, EResourceState.E_Normal);
            }
            return resMgr;
        }        
        return null;
    }

    /// <summary>
    /// Also requires ResStateType to equal type. Returns the matching row's ID, or 0 when no row
    /// matches.
    /// </summary>
    public static int GetResId(EReFunctionType functionType, int level, EResStateType type)
    {
        int count = ExlDataMgr.ResourcesData.GetRowCount();
        int resId = 0;
        int reFType = (int)functionType;
        int resTypeTemp = (int)type;
        for (int i = 0; i < count; i++)
        {
            ExlRow exlRow = ExlDataMgr.ResourcesData.GetRowByIndex(i);
            int resCharaType = int.Parse(exlRow.GetRowField(ExlField_Resources.Function).ToString());
            int resType = int.Parse(exlRow.GetRowField(ExlField_Resources.ResStateType).ToString());
            string[] levelArr = exlRow.GetRowField(ExlField_Resources.Level).ToString().Split(',');
            int minLevel = 0;
            int maxLevel = 0;
            // Same level parsing as GetResRow: one value is an exact level, and two give an
            // inclusive range.
            if (levelArr.Length > 0 && levelArr.Length < 2)
            {
                minLevel = maxLevel = int.Parse(levelArr[0]);
            }
            else if (levelArr.Length >= 2)
            {
                minLevel = int.Parse(levelArr[0]);
                maxLevel = int.Parse(levelArr[1]);
            }
            if (reFType == resCharaType && level >= minLevel && level <= maxLevel && resTypeTemp == resType)
            {
                resId = int.Parse(exlRow.GetRowField(ExlField_Resources.ID).ToString());   
                break;
            }
        }
        return resId;
    }    
}
