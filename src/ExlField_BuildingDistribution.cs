/*
 * Answers placement queries on the building distribution table by building type. The static
 * constructor resolves each column index once by name. Each query then walks the rows by index
 * from 0 to GetRowCount, compares the BuildingType cell with the requested type, and either
 * collects the matches or stops at the first hit. The comparison calls Equals on the cell object
 * with an int argument, so it is type-sensitive: a cell holding the text "3" would not equal 3.
 * Every call is a full linear scan.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;

public class ExlField_BuildingDistribution
{
	public static readonly int Building;
	public static readonly int BuildingType;
	public static readonly int BuildingName;
	public static readonly int BuildingDes;
	public static readonly int X_MIN;
	public static readonly int X_MAX;
	public static readonly int Y_MIN;
	public static readonly int Y_MAX;
	public static readonly int BuildingIcon;
	public static readonly int X;
	public static readonly int Y;

	static ExlField_BuildingDistribution ()
	{
		ExlData expData = ExlDataMgr.BuildingDistribution;
		if (expData != null)
		{
			expData.GetFieldByName("Building", out Building);
			expData.GetFieldByName("BuildingType", out BuildingType);
			expData.GetFieldByName("BuildingName", out BuildingName);
			expData.GetFieldByName("BuildingDes", out BuildingDes);
			expData.GetFieldByName("X_MIN", out X_MIN);
			expData.GetFieldByName("X_MAX", out X_MAX);
			expData.GetFieldByName("Y_MIN", out Y_MIN);
			expData.GetFieldByName("Y_MAX", out Y_MAX);
			expData.GetFieldByName("BuildingIcon", out BuildingIcon);
			expData.GetFieldByName("X", out X);
			expData.GetFieldByName("Y", out Y);
		}
	}

    /// <summary>
    /// Collects the translated names of all rows of the given type in table order, keeping only the
    /// first occurrence of each name; a type with no rows gives an empty list.
    /// </summary>
    public static List<string> GetNameArrayByType(int landType)
    {
        List<string> list = new List<string>();
        ExlRow row = null;
        for (int i = 0; i < ExlDataMgr.BuildingDistribution.GetRowCount(); i++)
        {
            row = ExlDataMgr.BuildingDistribution.GetRowByIndex(i);
            if (row == null)
            {
                continue;
            }
            if (row.GetRowField(BuildingType).Equals(landType))
            {
                string name = ExlDataMgr.GetTranslation(row.GetRowField(BuildingName).ToString());
                if (!list.Contains(name))
                {
                    list.Add(name);
                }
            }
            row = null;
        }
        return list;
    }

    /// <summary>
    /// Returns the first row, in table order, of the given type whose rectangle contains the point,
    /// or null if none does.
    /// </summary>
    public static ExlRow GetBuildingRow(int type,PBPoint point)
    {
        ExlRow ret = null;
        for (int i = 0; i < ExlDataMgr.BuildingDistribution.GetRowCount(); i++)
        {
            ret = ExlDataMgr.BuildingDistribution.GetRowByIndex(i);
            if (ret == null)
            {
                continue;
            }

            if(ret.GetRowField(BuildingType).Equals(type))
            {
                // The bounds are read as text and parsed, so every row of the requested type must
                // hold integers in all four cells, or int.Parse throws.
                int minX = int.Parse(ret.GetRowField(X_MIN).ToString());
                int maxX = int.Parse(ret.GetRowField(X_MAX).ToString());
                int minY = int.Parse(ret.GetRowField(Y_MIN).ToString());
                int maxY = int.Parse(ret.GetRowField(Y_MAX).ToString());
                // All four bounds are inclusive: with X_MIN 10 and X_MAX 20, a point with x 20
                // matches and one with x 21 does not.
                if(minX <= point.x && maxX >= point.x && minY <= point.y && maxY >= point.y)
                {
                    break;
                }
            }
            // Clearing ret on every miss is what makes the method return null when nothing
            // matches; only the break leaves a row in it.
            ret = null;
        }

        return ret;
    }

    /// <summary>
    /// Same scan without the point test: returns the first row in table order with the given type,
    /// or null.
    /// </summary>
    public static ExlRow GetFirstBuildingForType(int type)
    {
        ExlRow ret = null;
        for (int i = 0; i < ExlDataMgr.BuildingDistribution.GetRowCount(); i++)
        {
            ret = ExlDataMgr.BuildingDistribution.GetRowByIndex(i);
            if (ret == null)
            {
                continue;
            }

            if (ret.GetRowField(BuildingType).Equals(type))
            {
                break;
            }
            ret = null;
        }

        return ret;
    }

    /// <summary>
    /// Returns all rows of the type in table order, in a new list that is empty when none match.
    /// </summary>
    public static List<ExlRow> GetTypeRowArray(int type)
    {
        List<ExlRow> rows = new List<ExlRow>();
        ExlRow row = null;
        for(int i=0;i<ExlDataMgr.BuildingDistribution.GetRowCount();i++)
        {
            row = ExlDataMgr.BuildingDistribution.GetRowByIndex(i);
            if(row.GetRowField(BuildingType).Equals(type))
            {
                rows.Add(row);
            }
            row = null;
        }

        return rows;
    }

    public static string GetNameById(int buildingId)
    {
        ExlRow row = ExlDataMgr.BuildingDistribution.GetRowById(buildingId);
        if (row == null)
        {
            return string.Empty;
        }
        // Returns the raw BuildingName cell, untranslated unlike GetNameArrayByType, or
        // string.Empty for an unknown id.
        return row.GetRowField(BuildingName).ToString();
    }
}
