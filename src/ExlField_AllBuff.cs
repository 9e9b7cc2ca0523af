/// <summary>
/// Holds column indices for the AllBuff table. They are resolved by column name once, in the static
/// constructor, when the class is first used. Callers pass these indices to ExlRow.GetRowField or
/// to the ExlDataExtension readers. If ExlDataMgr.AllBuff is null at that moment, every index keeps
/// the int default of 0. Because the fields are static readonly, they cannot be resolved again
/// later in the run.
/// </summary>
public class ExlField_AllBuff
{

	public static readonly int OrderId;
	public static readonly int BuffID;
	public static readonly int Name;
	public static readonly int _Name;
	public static readonly int Show;
	public static readonly int _Show;
	public static readonly int Info;
	public static readonly int _Info;
	public static readonly int Timetype;
	public static readonly int StartTimefixed;
	public static readonly int EndTimefixed;
	public static readonly int Res;
	public static readonly int TheServer;
	public static readonly int AutomaticUse;


	static ExlField_AllBuff()
	{
		ExlData data = ExlDataMgr.AllBuff;
		if(data != null)
		{
			// Name and _Name, Show and _Show, and Info and _Info are looked up as separate column
			// names, and each pair gets two independent indices.
			data.GetFieldByName("OrderId",out OrderId);
			data.GetFieldByName("BuffID",out BuffID);
			data.GetFieldByName("Name",out Name);
			data.GetFieldByName("_Name",out _Name);
			data.GetFieldByName("Show",out Show);
			data.GetFieldByName("_Show",out _Show);
			data.GetFieldByName("Info",out Info);
			data.GetFieldByName("_Info",out _Info);
			data.GetFieldByName("Timetype",out Timetype);
			data.GetFieldByName("StartTimefixed",out StartTimefixed);
			data.GetFieldByName("EndTimefixed",out EndTimefixed);
			data.GetFieldByName("Res",out Res);
			data.GetFieldByName("TheServer",out TheServer);
			data.GetFieldByName("AutomaticUse",out AutomaticUse);
		}
	}
}
