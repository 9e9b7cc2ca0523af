/// <summary>
/// Resolves the BBShipyardUP table's columns to static indexes once, at type initialization, for
/// use with GetRowField. Most fields take the column of the same name, but several do not, so a
/// column cannot be found from a field's name alone. If ExlDataMgr.BBShipyardUP is null at that
/// moment, every index stays 0.
/// </summary>
public class ExlField_BBShipyardUP
{
	public static readonly int ID;
	public static readonly int BuildingId;
	public static readonly int Level;
	public static readonly int NeedBuilding_1;
	public static readonly int NeedBuilding_1_lv;
	public static readonly int NeedItem;
	public static readonly int NeedItemNum;
	public static readonly int NeedRes_1;
	public static readonly int NeedRes_1Num;
	public static readonly int NeedRes_2;
	public static readonly int NeedRes_2Num;
	public static readonly int NeedRes_3;
	public static readonly int NeedRes_3Num;
	public static readonly int Power;
	public static readonly int OriginalTime;
	public static readonly int Boosts_1;
	public static readonly int Boosts_1Num;
	public static readonly int Boosts_2;
	public static readonly int Boosts_2Num;
	public static readonly int Boosts_3;
	public static readonly int Boosts_3Num;
	public static readonly int UnlockSkill_1;
	public static readonly int UnlockSkill_2;
	public static readonly int UnlockSkill_3;
	public static readonly int Info_1;
	public static readonly int Info_2;
	public static readonly int Info_3;
	public static readonly int ServerID;


	static ExlField_BBShipyardUP()
	{
		ExlData Data = ExlDataMgr.BBShipyardUP; if (Data == null) return;
		Data.GetFieldByName("ID", out ID);
		// BuildingId is filled from the column BuildingID.
		Data.GetFieldByName("BuildingID", out BuildingId);
		Data.GetFieldByName("Level", out Level);
		// NeedBuilding_1 and NeedBuilding_1_lv read the columns NeedBuilding and NeedBuildingLv,
		// which have no _1 suffix.
		Data.GetFieldByName("NeedBuilding", out NeedBuilding_1);
		Data.GetFieldByName("NeedBuildingLv", out NeedBuilding_1_lv);
		Data.GetFieldByName("NeedItem", out NeedItem);
		Data.GetFieldByName("NeedItemNum", out NeedItemNum);
		Data.GetFieldByName("NeedRes_1", out NeedRes_1);
		// Resource amounts come from the columns NeedNum_1 to NeedNum_3, so each NeedRes_N column
		// pairs with NeedNum_N.
		Data.GetFieldByName("NeedNum_1", out NeedRes_1Num);
		Data.GetFieldByName("NeedRes_2", out NeedRes_2);
		Data.GetFieldByName("NeedNum_2", out NeedRes_2Num);
		Data.GetFieldByName("NeedRes_3", out NeedRes_3);
		Data.GetFieldByName("NeedNum_3", out NeedRes_3Num);
		Data.GetFieldByName("Power", out Power);
		Data.GetFieldByName("OriginalTime", out OriginalTime);			
		Data.GetFieldByName("Boosts_1", out Boosts_1);
		// Boost amounts likewise come from the columns Num_1 to Num_3.
		Data.GetFieldByName("Num_1", out Boosts_1Num);
		Data.GetFieldByName("Boosts_2", out Boosts_2);
		Data.GetFieldByName("Num_2", out Boosts_2Num);
		Data.GetFieldByName("Boosts_3", out Boosts_3);
		Data.GetFieldByName("Num_3", out Boosts_3Num);
		Data.GetFieldByName("UnlockSkill_1", out UnlockSkill_1);
		Data.GetFieldByName("UnlockSkill_2", out UnlockSkill_2);
		Data.GetFieldByName("UnlockSkill_3", out UnlockSkill_3);
		Data.GetFieldByName("Info_1", out Info_1);
		Data.GetFieldByName("Info_2", out Info_2);
		Data.GetFieldByName("Info_3", out Info_3);
		Data.GetFieldByName("ServerID", out ServerID);
	}
}
