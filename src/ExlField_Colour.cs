/// <summary>
/// Holds handles for the ID, Number, Colour_R, Colour_G and Colour_B columns of the Colour table,
/// set once in the static constructor and left 0 when the table is null.
/// </summary>
public class ExlField_Colour
{
	static ExlField_Colour()
	{
        ExlData data = ExlDataMgr.Colour;
		if (data != null)
		{
			data.GetFieldByName("ID",out ID);
			data.GetFieldByName("Number",out Number);
			data.GetFieldByName("Colour_R",out Colour_R);
			data.GetFieldByName("Colour_G",out Colour_G);
            data.GetFieldByName("Colour_B", out Colour_B);
		}
	}

	public static readonly int ID;
	public static readonly int Number;
	public static readonly int Colour_R;
	public static readonly int Colour_G;
	public static readonly int Colour_B;
}  
