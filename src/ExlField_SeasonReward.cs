/*
 * Gives access to the SeasonReward table. The static constructor resolves each column name to an
 * int handle once, and the methods read rows through those handles. GetRewardForType and
 * GetHonorLine walk every row by index and compare cell values parsed from their text. GetColor
 * turns a row's Colour cell into a Unity Color, working through the static tempColor field that
 * all calls share.
 */
using System.Globalization;
using System.Collections.Generic;
using UnityEngine;

public class ExlField_SeasonReward
{
	public static readonly int Rank;
	public static readonly int SeasonId;
	public static readonly int RewardType;
	public static readonly int RewardPoint;
	public static readonly int Reward;
	public static readonly int RewardNum;
	public static readonly int MedalItemID;
	public static readonly int OverTime;
	public static readonly int NamePlate;
	public static readonly int Crown;
	public static readonly int Wing;
	public static readonly int Colour;

    private static Color tempColor = new Color();

	static ExlField_SeasonReward()
	{
        // If the table is null, every handle stays 0.
        ExlData data = ExlDataMgr.SeasonReward;
        if (data != null)
        {
            data.GetFieldByName("Rank", out Rank);
            data.GetFieldByName("SeasonId", out SeasonId);
            data.GetFieldByName("RewardType", out RewardType);
            data.GetFieldByName("RewardPoint", out RewardPoint);
            data.GetFieldByName("Reward", out Reward);
            data.GetFieldByName("RewardNum", out RewardNum);
            data.GetFieldByName("MedalItemID", out MedalItemID); data.GetFieldByName("OverTime", out OverTime);
            data.GetFieldByName("NamePlate", out NamePlate);
            data.GetFieldByName("Crown", out Crown);
            data.GetFieldByName("Wing", out Wing);
            data.GetFieldByName("Colour", out Colour);
        }
	}

	/// <summary>
	/// Returns a new list of every row whose SeasonId and RewardType both match, in table order, or
	/// an empty list if none match. Both cells go through int.Parse on their text, so a non-numeric
	/// cell throws FormatException.
	/// </summary>
	public static List<ExlRow> GetRewardForType(int seasonId,int type)
	{
        List<ExlRow> lines = new List<ExlRow>();
		ExlRow line = null;
		for (int i = 0; i < ExlDataMgr.SeasonReward.GetRowCount(); i++)
		{
			line = ExlDataMgr.SeasonReward.GetRowByIndex(i);
			if(line == null) continue;

			int s_id = int.Parse(line.GetRowField(SeasonId).ToString());
			int t_id = int.Parse(line.GetRowField(RewardType).ToString());

			if(s_id == seasonId && t_id == type) 
			{
				lines.Add(line);
			}
			line = null;
		}
		return lines;
	}

	/// <summary>
	/// Returns the first row whose MedalItemID equals honor, or null when none does. The break
	/// means later rows with the same id are never reached.
	/// </summary>
	public static ExlRow GetHonorLine(int honor)
	{
		 ExlRow honorLine = null;
		ExlRow line = null;
		for (int i = 0; i < ExlDataMgr.SeasonReward.GetRowCount(); i++)
		{
			line = ExlDataMgr.SeasonReward.GetRowByIndex(i);
			if(line == null) continue;
			
			int honorLineId = int.Parse(line.GetRowField(MedalItemID).ToString());			
			if(honorLineId == honor)
			{
			    honorLine = line;
				break;
			}			
			line = null;
		}
		return honorLine;
	}

	/// <summary>
	/// Expects Colour as three '|'-separated numbers from 0 to 255. For example, "255|128|0" gives
	/// r=1, g≈0.502, b=0, and alpha is kept from defaultColor. Any other part count, or a null row,
	/// returns defaultColor unchanged. InvariantCulture makes '.' the decimal separator whatever
	/// the device locale.
	/// </summary>
	public static Color GetColor(ExlRow seasonRewardLine,Color defaultColor)
	{
		// Setting the shared field first keeps the previous call's colour out of this result.
		// Color is a struct, so the caller gets a copy.
		tempColor = defaultColor;
		if(seasonRewardLine == null) return tempColor;

		string s = seasonRewardLine.GetRowField(Colour).ToString();
		string[] _Color = s.Split(new char[] {'|'});
		if(_Color != null && _Color.Length == 3)
		{
			tempColor.r = float.Parse(_Color[0], CultureInfo.InvariantCulture) / 255;
			tempColor.g = float.Parse(_Color[1], CultureInfo.InvariantCulture) / 255;
			tempColor.b = float.Parse(_Color[2], CultureInfo.InvariantCulture) / 255;
		}

		return tempColor;
	}

}
