/// <summary>
/// Maps the BattleBuilding table's columns to static indexes and finds a row by building type.
/// GetRowByType scans rows from index 0 and returns the first whose BuildingType cell equals the
/// given type. There is no cache, so each call walks the table again.
/// </summary>
public class ExlField_BattleBuilding
{
	public static readonly int BuildingType;
	public static readonly int FirstAlliancePoint;
	public static readonly int FirstPersonalPoint;
	public static readonly int PerMinAlliancePoint;
	public static readonly int PerMinPersonalPoint;
	public static readonly int LimitAllyPoint;
	public static readonly int LimitPersonalPoint;
	public static readonly int InteractiveTime;
	public static readonly int FirstDefend;
	public static readonly int FirstTime;
	public static readonly int SecondDefend;
	public static readonly int FailScore;
	public static readonly int SuccessScore;
	public static readonly int SpaceTime;
	public static readonly int AddDefend;
	public static readonly int BuildingIcon;
	public static readonly int First;
	public static readonly int Width;
	public static readonly int Height;

	static ExlField_BattleBuilding()
	{
		ExlData Data = ExlDataMgr.BattleBuilding; if (Data == null) return;
		Data.GetFieldByName("BuildingType", out BuildingType);
		Data.GetFieldByName("FirstAlliancePoint", out FirstAlliancePoint);
		Data.GetFieldByName("FirstPersonalPoint", out FirstPersonalPoint);
		Data.GetFieldByName("PerMinAlliancePoint", out PerMinAlliancePoint);
		Data.GetFieldByName("PerMinPersonalPoint", out PerMinPersonalPoint);
		Data.GetFieldByName("LimitAllyPoint", out LimitAllyPoint);
		Data.GetFieldByName("LimitPersonalPoint", out LimitPersonalPoint);
		Data.GetFieldByName("InteractiveTime", out InteractiveTime);
		Data.GetFieldByName("FirstDefend", out FirstDefend);
		Data.GetFieldByName("FirstTime", out FirstTime);
		Data.GetFieldByName("SecondDefend", out SecondDefend);
		Data.GetFieldByName("FailScore", out FailScore);
		Data.GetFieldByName("SuccessScore", out SuccessScore);
		Data.GetFieldByName("SpaceTime", out SpaceTime);
		Data.GetFieldByName("AddDefend", out AddDefend);
		Data.GetFieldByName("BuildingIcon", out BuildingIcon);
		Data.GetFieldByName("First", out First);
		Data.GetFieldByName("Width", out Width);
		Data.GetFieldByName("Height", out Height);
	}
	public static ExlRow GetRowByType(int type)
	{
		ExlRow row = null;
		for (int i=0;i<ExlDataMgr.BattleBuilding.GetRowCount();i++)
		{
			row = ExlDataMgr.BattleBuilding.GetRowByIndex(i);
			// Null rows are skipped, and row is already null at that point, so skipping one cannot
			// leave a stale result.
			if (row == null)
			{
				continue;
			}
			// Equals compares the cell's value with the int type; on a match the loop breaks while
			// row still holds that row.
			if (row.GetRowField(BuildingType).Equals(type))
			{
				break;
			}
			// Clearing row after each miss makes the method return null, not the last row it
			// examined, when the loop ends without a match.
			row = null;
		}
		return row;
	}
}
