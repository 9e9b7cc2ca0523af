/// <summary>
/// 世界地块: each land type's name, model, placement, water and click sound.
/// </summary>
public class ExlField_WorldLand
{
	/// <summary>
	/// Each field holds the index of the WorldLand column of the same name, and rows are read with
	/// ExlRow.GetRowField at that index.
	/// </summary>
	public static readonly int ID;
	public static readonly int LandName;
	public static readonly int LandType;
	public static readonly int LandScale;
	public static readonly int Res;
	public static readonly int Rotation;
	public static readonly int X;
	public static readonly int Y;
	public static readonly int WaterPosition;
	public static readonly int WaterRotation;
	public static readonly int WaterScale;
	public static readonly int ClickSound;

	static ExlField_WorldLand()
	{
		ExlData data = ExlDataMgr.WorldLand;
		// With no WorldLand table loaded, every index keeps its default of 0, so lookups would all
		// read the first column.
		if (data != null)
		{
			data.GetFieldByName("ID", out ID);
			data.GetFieldByName("LandName", out LandName);
			data.GetFieldByName("LandType", out LandType);
			data.GetFieldByName("LandScale", out LandScale);
			data.GetFieldByName("Res", out Res);
			data.GetFieldByName("Rotation", out Rotation);
			data.GetFieldByName("X", out X);
			data.GetFieldByName("Y", out Y);
			data.GetFieldByName("WaterPosition", out WaterPosition);
			data.GetFieldByName("WaterRotation", out WaterRotation);
			data.GetFieldByName("WaterScale", out WaterScale);
			data.GetFieldByName("ClickSound", out ClickSound);
		}
	}

	/// <summary>
	/// The click sound of land id; "0", no sound, for an unknown id.
	/// </summary>
	public static string GetClickSound(int id)
	{
		// An id with no row gives null here, which leads to the "0" result.
		ExlRow row = ExlDataMgr.WorldLand.GetRowById(id);
		// ToString turns whatever the cell holds into text, so a boxed int 12 becomes "12".
		return row != null ? row.GetRowField(ClickSound).ToString() : "0";
	}
}
