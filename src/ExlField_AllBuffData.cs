/// <summary>
/// Resolves the column indices of the AllBuffData table once, in the static constructor, from
/// ExlDataMgr.AllBuffData. If that table is null when the class is first used, every index stays 0.
/// </summary>
public class ExlField_AllBuffData
{

	public static readonly int Id;
	public static readonly int BoostsName;
	public static readonly int BoostID;
	public static readonly int ValueType;
	public static readonly int NumericalValue;
	public static readonly int Res;


	static ExlField_AllBuffData()
	{
		ExlData data = ExlDataMgr.AllBuffData;
		if(data != null)
		{
			data.GetFieldByName("Id",out Id);
			data.GetFieldByName("BoostsName",out BoostsName);
			data.GetFieldByName("BoostID",out BoostID);
			data.GetFieldByName("ValueType",out ValueType);
			data.GetFieldByName("NumericalValue",out NumericalValue);
			data.GetFieldByName("Res",out Res);
		}
	}
}
