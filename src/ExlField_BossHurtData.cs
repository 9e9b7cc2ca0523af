/// <summary>
/// Resolves the column positions of the BossHurtData table by name, once, into static indices used
/// to read that table's row fields. If the table is null, all of them keep the default 0.
/// </summary>
public class ExlField_BossHurtData
{

	public static readonly int BossID;

	public static readonly int BossType;

	public static readonly int ShipType;

	public static readonly int ShipType_Arg;
	public static readonly int ShipRank;

	public static readonly int ShipRank_Arg;

	public static readonly int ShipsNum_Arg1;

	public static readonly int ShipsNum_Arg2;

	public static readonly int CVStar;

	public static readonly int coefficient_2;

	public static readonly int shipsNum_1;

	public static readonly int shipsNum_2;

	public static readonly int CarrierStar;

	public static readonly int coefficient_3;

	public static readonly int coefficient_4;

	public static readonly int CoefficientParameters_1;

    /// <summary>
    /// The lookup order differs from the declaration order, with ShipRank and ShipRank_Arg bound
    /// after CVStar. That does not matter, because each field is bound by its quoted column-name
    /// string. The strings, including the lowercase ones such as coefficient_2 and shipsNum_1, are
    /// passed exactly as written, so a renamed header in the table must be matched by changing the
    /// string here.
    /// </summary>
    static ExlField_BossHurtData()
    {
        ExlData ex = ExlDataMgr.BossHurtData;

        if (ex != null)
        {
            ex.GetFieldByName("BossID", out BossID);
            ex.GetFieldByName("BossType", out BossType);
            ex.GetFieldByName("ShipType", out ShipType);
            ex.GetFieldByName("ShipType_Arg", out ShipType_Arg);
            ex.GetFieldByName("ShipsNum_Arg1", out ShipsNum_Arg1);
            ex.GetFieldByName("ShipsNum_Arg2", out ShipsNum_Arg2);
            ex.GetFieldByName("CVStar", out CVStar);
            ex.GetFieldByName("ShipRank", out ShipRank);
            ex.GetFieldByName("ShipRank_Arg", out ShipRank_Arg);
            ex.GetFieldByName("coefficient_2", out coefficient_2);
            ex.GetFieldByName("shipsNum_1", out shipsNum_1);
            ex.GetFieldByName("shipsNum_2", out shipsNum_2);
            ex.GetFieldByName("CarrierStar", out CarrierStar);
            ex.GetFieldByName("coefficient_3", out coefficient_3);
            ex.GetFieldByName("coefficient_4", out coefficient_4);
            ex.GetFieldByName("CoefficientParameters_1", out CoefficientParameters_1);
        }
    }
}
