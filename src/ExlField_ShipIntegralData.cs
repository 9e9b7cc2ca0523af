/// <summary>
/// Resolves the ID and Arg1–Arg3 column handles of the ShipIntegralData table once; if the table is
/// null, they stay 0.
/// </summary>
public class ExlField_ShipIntegralData
{
	public static readonly int ID;
	public static readonly int Arg1;	//军衔
	public static readonly int Arg2;	//上限
	public static readonly int Arg3;	//领取


	static ExlField_ShipIntegralData()
	{
		var data = ExlDataMgr.ShipIntegralData;
		if( data != null )
		{
			data.GetFieldByName("ID", out ID);
			data.GetFieldByName("Arg1", out Arg1);
			data.GetFieldByName("Arg2", out Arg2);
			data.GetFieldByName("Arg3", out Arg3);
		}
	}


}
