/// <summary>
/// Resolves BossAction column positions by name and uses them to pick, for a boss id and an
/// AnimationEnum state, the animation name, effect name or gradient value from that boss's row,
/// plus a separate int read for MeshRendererRes. The three string readers share one mapping: Idle
/// reads column group 1, Crit group 2, BeFall group 3, Dead group 4 and Escape group 5. Each method
/// fetches the row by id on every call and falls back to an empty string or 0 when the row is
/// missing.
/// </summary>
public class ExlField_BossAction
{

	public static readonly int BossID;
	public static readonly int BossAction_1;

	public static readonly int SpecialEffects_1;

	public static readonly int Gradient_1;

	public static readonly int BossAction_2;

	public static readonly int SpecialEffects_2;

	public static readonly int Gradient_2;

	public static readonly int MeshRendererRes;

	public static readonly int BossAction_3;

	public static readonly int SpecialEffects_3;

	public static readonly int Gradient_3;

	public static readonly int BossAction_4;

	public static readonly int SpecialEffects_4;

	public static readonly int Gradient_4;

	public static readonly int BossAction_5;

	public static readonly int SpecialEffects_5;

	public static readonly int Gradient_5;

    /// <summary>
    /// MeshRendererRes is declared between groups 2 and 3, but each index is looked up by its own
    /// column name, so the order here does not change the result.
    /// </summary>
    static ExlField_BossAction()
    {
        ExlData ex = ExlDataMgr.BossAction;

        if (ex != null)
        {
            ex.GetFieldByName("BossID", out BossID);
            ex.GetFieldByName("BossAction_1", out BossAction_1);
            ex.GetFieldByName("SpecialEffects_1", out SpecialEffects_1);
            ex.GetFieldByName("Gradient_1", out Gradient_1);
            ex.GetFieldByName("BossAction_2", out BossAction_2);
            ex.GetFieldByName("SpecialEffects_2", out SpecialEffects_2);
            ex.GetFieldByName("Gradient_2", out Gradient_2);
            ex.GetFieldByName("MeshRendererRes", out MeshRendererRes);
            ex.GetFieldByName("BossAction_3", out BossAction_3);
            ex.GetFieldByName("SpecialEffects_3", out SpecialEffects_3);
            ex.GetFieldByName("Gradient_3", out Gradient_3);
            ex.GetFieldByName("BossAction_4", out BossAction_4);
            ex.GetFieldByName("SpecialEffects_4", out SpecialEffects_4);
            ex.GetFieldByName("Gradient_4", out Gradient_4);
            ex.GetFieldByName("BossAction_5", out BossAction_5);
            ex.GetFieldByName("SpecialEffects_5", out SpecialEffects_5);
            ex.GetFieldByName("Gradient_5", out Gradient_5);
        }
	}

	/// <summary>
	/// For example, AnimationEnum.Dead on an existing row returns the BossAction_4 text; any enum
	/// value outside the five cases breaks out of the switch and returns string.Empty, the same as
	/// a boss id with no row.
	/// </summary>
	public static string GetBossAnimation(int bossid,AnimationEnum animation)
	{

		ExlRow bossRow = ExlDataMgr.BossAction.GetRowById (bossid);

		if (bossRow != null) {
			switch(animation)
			{
			case AnimationEnum.Idle:
				return bossRow.GetRowField (ExlField_BossAction.BossAction_1).ToString ();
			case AnimationEnum.Crit:
				return bossRow.GetRowField (ExlField_BossAction.BossAction_2).ToString ();
			case AnimationEnum.BeFall:
				return bossRow.GetRowField (ExlField_BossAction.BossAction_3).ToString ();
			case AnimationEnum.Dead:
				return bossRow.GetRowField (ExlField_BossAction.BossAction_4).ToString ();
			case AnimationEnum.Escape:
				return bossRow.GetRowField (ExlField_BossAction.BossAction_5).ToString ();
			default:
				break;
			}
		}
		return string.Empty;
	}

	/// <summary>
	/// Same state-to-column mapping as GetBossAnimation, reading the SpecialEffects_n columns.
	/// </summary>
	public static string GetBossEffect(int bossid,AnimationEnum animation)
	{
		ExlRow bossRow = ExlDataMgr.BossAction.GetRowById (bossid);
		
		if (bossRow != null) {
			switch(animation)
			{
			case AnimationEnum.Idle:
				return bossRow.GetRowField (ExlField_BossAction.SpecialEffects_1).ToString ();
			case AnimationEnum.Crit:
				return bossRow.GetRowField (ExlField_BossAction.SpecialEffects_2).ToString ();
			case AnimationEnum.BeFall:
				return bossRow.GetRowField (ExlField_BossAction.SpecialEffects_3).ToString ();
			case AnimationEnum.Dead:
				return bossRow.GetRowField (ExlField_BossAction.SpecialEffects_4).ToString ();
			case AnimationEnum.Escape:
				return bossRow.GetRowField (ExlField_BossAction.SpecialEffects_5).ToString ();
			default:
				break;
			}
		}
		return string.Empty;
	}

	/// <summary>
	/// Same mapping again over the Gradient_n columns, returned as the cell's ToString text.
	/// </summary>
	public static string GetAlterDispear(int bossid,AnimationEnum animation)
	{
		ExlRow bossRow = ExlDataMgr.BossAction.GetRowById (bossid);
		if (bossRow != null) {
			switch(animation)
			{
			case AnimationEnum.Idle:
				return bossRow.GetRowField (ExlField_BossAction.Gradient_1).ToString ();
			case AnimationEnum.Crit:
				return bossRow.GetRowField (ExlField_BossAction.Gradient_2).ToString ();
			case AnimationEnum.BeFall:
				return bossRow.GetRowField (ExlField_BossAction.Gradient_3).ToString ();
			case AnimationEnum.Dead:
				return bossRow.GetRowField (ExlField_BossAction.Gradient_4).ToString ();
			case AnimationEnum.Escape:
				return bossRow.GetRowField (ExlField_BossAction.Gradient_5).ToString ();
			default:
				break;
			}
		}
		return string.Empty;
	}

	/// <summary>
	/// Unlike the other readers, this converts the MeshRendererRes cell with an int cast rather
	/// than through ToString; a boss id with no row gives 0.
	/// </summary>
	public static int GetChangeMaterialWhenCrit(int bossid)
	{
		ExlRow bossRow = ExlDataMgr.BossAction.GetRowById (bossid);
		if (bossRow != null) {
			return (int)bossRow.GetRowField(ExlField_BossAction.MeshRendererRes);
		}
		return 0;
	}
	
}
