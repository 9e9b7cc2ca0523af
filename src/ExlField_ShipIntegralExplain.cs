/// <summary>
/// Resolves the ID and Arg1–Arg3 column handles of the ShipIntegralExplain table once; if the table
/// is null, they stay 0.
/// </summary>
public class ExlField_ShipIntegralExplain
{
	public static readonly int ID;
	public static readonly int Arg1;
	public static readonly int Arg2;
	public static readonly int Arg3;


	static ExlField_ShipIntegralExplain()
	{
		var data = ExlDataMgr.ShipIntegralExplain;
		if( data != null )
		{
			data.GetFieldByName("ID",out ID);
			data.GetFieldByName("Arg1",out Arg1);
			data.GetFieldByName("Arg2",out Arg2);
			data.GetFieldByName("Arg3",out Arg3);
		}
	}



}
