/// <summary>
/// Keeps the column indexes of the AttackType table in static fields, which are filled once when
/// the type initializes and stay 0 if the table is null.
/// </summary>
public class ExlField_AttackType
{
	public static readonly int AttackId;
	public static readonly int AttackType;
	public static readonly int Enemy_Eff;
	public static readonly int Friend_Eff;
	public static readonly int Enemy_Show;
	public static readonly int Friend_Show;
	public static readonly int Info;

	static ExlField_AttackType()
	{
		ExlData Data = ExlDataMgr.AttackType; if (Data == null) return;
		// The column is written AttackID, while the field is AttackId.
		Data.GetFieldByName( "AttackID", out AttackId );
		Data.GetFieldByName( "AttackType", out AttackType );
		Data.GetFieldByName( "Enemy_Eff", out Enemy_Eff );
		Data.GetFieldByName( "Friend_Eff", out Friend_Eff );
		Data.GetFieldByName( "Enemy_Show", out Enemy_Show );
		Data.GetFieldByName( "Friend_Show", out Friend_Show );
		Data.GetFieldByName( "Info", out Info );

	}
}
