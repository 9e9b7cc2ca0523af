/*
 * Reads growth lines from ExlDataMgr.GeniusGrow, where each row has ten numbered stages; a stage's
 * LevelStage cell is an inclusive "min,max" level range, and its AddPT and Emotion cells apply to
 * levels in that range. GetExpersition picks a random translated emotion line for a level,
 * GetPointByLevel totals AddPT values over levels 1 to a maximum, and the two row finders return
 * the first row with a given Line or QuaTier.
 */
using System;

public class ExlField_GeniusGrow
{
	public static readonly int ID;

	public static readonly int Line;

	public static readonly int QuaTier;

	public static readonly int Weight;

	public static readonly int MaxNum;

	public static readonly int[] LevelStage;

	public static readonly int[] AddPT;

	public static readonly int[] Emotion;

	static ExlField_GeniusGrow()
	{
		// The stage arrays are sized to MaxNum before the table check, so they exist, holding
		// zeros, even when the table is null; the loop below fills columns LevelStage_1 to
		// LevelStage_10 and likewise for AddPT and Emotion.
		ExlField_GeniusGrow.MaxNum = 10;
		ExlField_GeniusGrow.LevelStage = new int[ExlField_GeniusGrow.MaxNum];
		ExlField_GeniusGrow.AddPT = new int[ExlField_GeniusGrow.MaxNum];
		ExlField_GeniusGrow.Emotion = new int[ExlField_GeniusGrow.MaxNum];
		ExlData geniusGrow = ExlDataMgr.GeniusGrow;
		if (geniusGrow != null)
		{
			geniusGrow.GetFieldByName("ID", out ExlField_GeniusGrow.ID);
			geniusGrow.GetFieldByName("Line", out ExlField_GeniusGrow.Line);
			geniusGrow.GetFieldByName("QuaTier", out ExlField_GeniusGrow.QuaTier);
			geniusGrow.GetFieldByName("Weight", out ExlField_GeniusGrow.Weight);
			for (int i = 0; i < ExlField_GeniusGrow.MaxNum; i++)
			{
				geniusGrow.GetFieldByName("LevelStage_" + (i + 1), out ExlField_GeniusGrow.LevelStage[i]);
				geniusGrow.GetFieldByName("AddPT_" + (i + 1), out ExlField_GeniusGrow.AddPT[i]);
				geniusGrow.GetFieldByName("Emotion_" + (i + 1), out ExlField_GeniusGrow.Emotion[i]);
			}
		}
	}

	public static string GetExpersition(int geniuiLineId, int level)
	{
		for (int i = 0; i < ExlDataMgr.GeniusGrow.GetRowCount(); i++)
		{
			ExlRow rowByIndex = ExlDataMgr.GeniusGrow.GetRowByIndex(i);
			if (rowByIndex != null)
			{
				if ((int)rowByIndex.GetRowField(ExlField_GeniusGrow.Line) == geniuiLineId)
				{
					for (int j = 0; j < ExlField_GeniusGrow.MaxNum; j++)
					{
						string stageText = rowByIndex.GetRowField(ExlField_GeniusGrow.LevelStage[j]).ToString();
						string[] levelRange = stageText.Split(new char[]
						{
							','
						});
						// Stage cells that do not split into exactly two parts are skipped; the
						// first stage whose range covers level wins, and if none does the scan
						// moves on to later rows with the same Line.
						if (levelRange.Length == 2 && int.Parse(levelRange[0]) <= level && int.Parse(levelRange[1]) >= level)
						{
							string emotionText = rowByIndex.GetRowField(ExlField_GeniusGrow.Emotion[j]).ToString();
							string[] emotionKeys = emotionText.Split(new char[]
							{
								','
							});
							// UnityEngine.Random.value can return exactly 1.0, which would index
							// one past the end, so that case is clamped: with three keys, 1.0
							// gives 3, reset to 2, while 0.5 gives 1.
							int emotionIndex = (int)(UnityEngine.Random.value * emotionKeys.Length);
							if (emotionIndex == emotionKeys.Length && emotionIndex > 0)
							{
								emotionIndex = emotionKeys.Length - 1;
							}
							// The chosen key is wrapped in braces before translation, so for "a,b"
							// the lookup is "{a}" or "{b}".
							return ExlDataMgr.GetTranslation("{" + emotionKeys[emotionIndex] + "}");
						}
					}
				}
			}
		}
		return string.Empty;
	}

	public static ExlRow GetRowByLine(int lineid)
	{
		ExlRow result = null;
		for (int i = 0; i < ExlDataMgr.GeniusGrow.GetRowCount(); i++)
		{
			result = ExlDataMgr.GeniusGrow.GetRowByIndex(i);
			if (result != null && (int)result.GetRowField(ExlField_GeniusGrow.Line) == lineid)
			{
				return result;
			}
		}
		return null;
	}

	public static ExlRow GetRowByQuaTier(int QuaTierId)
	{
		ExlRow result = null;
		for (int i = 0; i < ExlDataMgr.GeniusGrow.GetRowCount(); i++)
		{
			result = ExlDataMgr.GeniusGrow.GetRowByIndex(i);
			if (result != null && (int)result.GetRowField(ExlField_GeniusGrow.QuaTier) == QuaTierId)
			{
				return result;
			}
		}
		return null;
	}

	public static double GetPointByLevel(ExlRow line, int Maxlevel)
	{
		if (line == null)
		{
			return 0.0;
		}
		// Starts at 1.0 and, for each level from 1 to Maxlevel, adds the AddPT of every stage
		// covering it, so overlapping stages all count; with stage "1,5" and AddPT 2, Maxlevel 3
		// gives 1 + 3 × 2 = 7, and Maxlevel 0 or less gives 1.0.
		double point = 1.0;
		for (int i = 1; i <= Maxlevel; i++)
		{
			for (int j = 0; j < ExlField_GeniusGrow.MaxNum; j++)
			{
				string stageText = line.GetRowField(ExlField_GeniusGrow.LevelStage[j]).ToString();
				string[] levelRange = stageText.Split(new char[]
				{
					','
				});
				if (levelRange.Length == 2 && int.Parse(levelRange[0]) <= i && int.Parse(levelRange[1]) >= i)
				{
					// The AddPT cell must box a float for this unboxing cast to succeed.
					float addPoint = (float)line.GetRowField(ExlField_GeniusGrow.AddPT[j]);
					point += (double)addPoint;
				}
			}
		}
		return point;
	}
}
