/// <summary>
/// Holds the column positions of CloneID and ItemGroup in ExlDataMgr.GeniusClone, looked up once by
/// name; both stay 0 if that table is null then.
/// </summary>
public class ExlField_GeniusClone
{
	public static readonly int CloneID;

	public static readonly int ItemGroup;

	static ExlField_GeniusClone()
	{
		ExlData geniusClone = ExlDataMgr.GeniusClone;
		if (geniusClone != null)
		{
			geniusClone.GetFieldByName("CloneID", out ExlField_GeniusClone.CloneID);
			geniusClone.GetFieldByName("ItemGroup", out ExlField_GeniusClone.ItemGroup);
		}
	}
}
