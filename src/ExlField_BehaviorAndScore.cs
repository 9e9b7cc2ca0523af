/*
 * Resolves the BehaviorAndScore table's fifteen column names to static indexes once, in the static
 * constructor, for use with GetRowField. Each field takes the column with exactly its own name, so
 * a renamed column needs its string changed here. If the table is null at initialization, all
 * indexes stay 0.
 */
using UnityEngine;

public class ExlField_BehaviorAndScore
{
	public static readonly int ID;
	public static readonly int MinimumLevel;
	public static readonly int MaximumRating;
	public static readonly int Referralguide;
	public static readonly int TaskType;
	public static readonly int Arg1;
	public static readonly int Arg2;
	public static readonly int Arg3;
	public static readonly int GetPoints;
	public static readonly int QuestIcon;
	public static readonly int BigPicture;
	public static readonly int ModuleTitle;
	public static readonly int SpecificDescription;
	public static readonly int ProbablyDescribe;
    public static readonly int atlas;

    static ExlField_BehaviorAndScore()
	{
		// The constructor runs only once, so a table loaded after this point is never looked up
		// again.
		ExlData Data = ExlDataMgr.BehaviorAndScore; if (Data == null) return;
		Data.GetFieldByName("ID", out ID);
		Data.GetFieldByName("MinimumLevel", out MinimumLevel);
		Data.GetFieldByName("MaximumRating", out MaximumRating);
		Data.GetFieldByName("Referralguide", out Referralguide);
		Data.GetFieldByName("TaskType", out TaskType);
		Data.GetFieldByName("Arg1", out Arg1);
		Data.GetFieldByName("Arg2", out Arg2);
		Data.GetFieldByName("Arg3", out Arg3);
		Data.GetFieldByName("GetPoints", out GetPoints);
		Data.GetFieldByName("QuestIcon", out QuestIcon);
		Data.GetFieldByName("BigPicture", out BigPicture);
		Data.GetFieldByName("ModuleTitle", out ModuleTitle);
		Data.GetFieldByName("SpecificDescription", out SpecificDescription);
		Data.GetFieldByName("ProbablyDescribe", out ProbablyDescribe);
        Data.GetFieldByName("atlas", out atlas);
    }
}
