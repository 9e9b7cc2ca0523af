using UnityEngine;

/// <summary>
/// 城内行人路线: the spots of each walk type, their position, the spots linked to each
/// (comma-separated row ids), turn angles, extra speed and stand time.
/// </summary>
public class ExlField_Walk
{
	public static readonly int ID;
	public static readonly int WalkID;
	public static readonly int SpotID;
	public static readonly int LinkID;
	public static readonly int CoordinateX;
	public static readonly int CoordinateY;
	public static readonly int Rotate;
	public static readonly int SpeedAdd;
	public static readonly int isStand;

	static ExlField_Walk()
	{
		ExlData data = ExlDataMgr.Walk;
		if (data != null)
		{
			data.GetFieldByName("ID", out ID);
			data.GetFieldByName("WalkID", out WalkID);
			data.GetFieldByName("SpotID", out SpotID);
			data.GetFieldByName("LinkID", out LinkID);
			data.GetFieldByName("CoordinateX", out CoordinateX);
			data.GetFieldByName("CoordinateY", out CoordinateY);
			data.GetFieldByName("Rotate", out Rotate);
			data.GetFieldByName("SpeedAdd", out SpeedAdd);
			data.GetFieldByName("isStand", out isStand);
		}
	}

	/// <summary>
	/// The position of the first row with that spot id; Vector3.zero when there is none.
	/// </summary>
	public static Vector3 GetSpotPoint(int spotId)
	{
		for (int i = 0; i < ExlDataMgr.Walk.GetRowCount(); i++)
		{
			ExlRow row = ExlDataMgr.Walk.GetRowByIndex(i);
			if ((int)row.GetRowField(SpotID) == spotId)
			{
				return new Vector3((float)row.GetRowField(CoordinateX), (float)row.GetRowField(CoordinateY), 0f);
			}
		}
		return Vector3.zero;
	}
}
