/// <summary>
/// Resolves the AllianceBossAction column indices and maps each boss animation state to one of five
/// numbered column groups: Idle to 1, Crit to 2, BeFall to 3, Dead to 4 and Escape to 5.
/// GetBossAnimation, GetBossEffect and GetAlterDispear share the same row lookup by boss id and the
/// same state mapping. They differ only in which column family they read: BossAction,
/// SpecialEffects or Gradient. A missing row, or an AnimationEnum value outside those five, gives
/// string.Empty. Keep the three switches in step if the mapping changes.
/// </summary>
public class ExlField_AllianceBossAction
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


	static ExlField_AllianceBossAction()
	{
		ExlData data = ExlDataMgr.AllianceBossAction;
		if(data != null)
		{
			data.GetFieldByName("BossID",out BossID);
			data.GetFieldByName("BossAction_1",out BossAction_1);
			data.GetFieldByName("SpecialEffects_1",out SpecialEffects_1);
			data.GetFieldByName("Gradient_1",out Gradient_1);
			data.GetFieldByName("BossAction_2",out BossAction_2);
			data.GetFieldByName("SpecialEffects_2",out SpecialEffects_2);
			data.GetFieldByName("Gradient_2",out Gradient_2);
			// MeshRendererRes sits between groups 2 and 3 in this list. Each index comes from its
			// column name, so the order of these calls does not change any value.
			data.GetFieldByName("MeshRendererRes",out MeshRendererRes);
			data.GetFieldByName("BossAction_3",out BossAction_3);
			data.GetFieldByName("SpecialEffects_3",out SpecialEffects_3);
			data.GetFieldByName("Gradient_3",out Gradient_3);
			data.GetFieldByName("BossAction_4",out BossAction_4);
			data.GetFieldByName("SpecialEffects_4",out SpecialEffects_4);
			data.GetFieldByName("Gradient_4",out Gradient_4);
			data.GetFieldByName("BossAction_5",out BossAction_5);
			data.GetFieldByName("SpecialEffects_5",out SpecialEffects_5);
			data.GetFieldByName("Gradient_5",out Gradient_5);
		}
	}


	/// <summary>
	/// Returns the animation cell as text. For example, a boss id with animation Dead reads
	/// BossAction_4.
	/// </summary>
	public static string GetBossAnimation(int bossid, AnimationEnum animation)
	{
		ExlRow row = ExlDataMgr.AllianceBossAction.GetRowById(bossid);
		if(row != null)
		{
			// Enum values with no case leave the switch and reach the string.Empty return below.
			switch(animation)
			{
			case AnimationEnum.Idle:
			{
				return row.GetRowField(BossAction_1).ToString();
			}
			case AnimationEnum.Crit:
			{
				return row.GetRowField(BossAction_2).ToString();
			}
			case AnimationEnum.BeFall:
			{
				return row.GetRowField(BossAction_3).ToString();
			}
			case AnimationEnum.Dead:
			{
				return row.GetRowField(BossAction_4).ToString();
			}
			case AnimationEnum.Escape:
			{
				return row.GetRowField(BossAction_5).ToString();
			}
			}
		}
		return string.Empty;
	}
	
	/// <summary>
	/// Uses the same state-to-group mapping as GetBossAnimation but reads the SpecialEffects
	/// columns. For example, Crit reads SpecialEffects_2.
	/// </summary>
	public static string GetBossEffect(int bossid, AnimationEnum animation)
	{
		ExlRow row = ExlDataMgr.AllianceBossAction.GetRowById(bossid);
		if(row != null)
		{
			switch(animation)
			{
			case AnimationEnum.Idle:
			{
				return row.GetRowField(SpecialEffects_1).ToString();
			}
			case AnimationEnum.Crit:
			{
				return row.GetRowField(SpecialEffects_2).ToString();
			}
			case AnimationEnum.BeFall:
			{
				return row.GetRowField(SpecialEffects_3).ToString();
			}
			case AnimationEnum.Dead:
			{
				return row.GetRowField(SpecialEffects_4).ToString();
			}
			case AnimationEnum.Escape:
			{
				return row.GetRowField(SpecialEffects_5).ToString();
			}
			}
		}
		return string.Empty;
	}
	
	/// <summary>
	/// Uses the same mapping over the Gradient columns. For example, Escape reads Gradient_5 and
	/// Idle reads Gradient_1.
	/// </summary>
	public static string GetAlterDispear(int bossid, AnimationEnum animation)
	{
		ExlRow row = ExlDataMgr.AllianceBossAction.GetRowById(bossid);
		if(row != null)
		{
			switch(animation)
			{
			case AnimationEnum.Idle:
			{
				return row.GetRowField(Gradient_1).ToString();
			}
			case AnimationEnum.Crit:
			{
				return row.GetRowField(Gradient_2).ToString();
			}
			case AnimationEnum.BeFall:
			{
				return row.GetRowField(Gradient_3).ToString();
			}
			case AnimationEnum.Dead:
			{
				return row.GetRowField(Gradient_4).ToString();
			}
			case AnimationEnum.Escape:
			{
				return row.GetRowField(Gradient_5).ToString();
			}
			}
		}
		return string.Empty;
	}
	

	/// <summary>
	/// Reads its row from ExlDataMgr.AllianceBossAction, the table the column index was resolved
	/// against. The cast throws if the cell value is not a boxed int.
	/// </summary>
	public static int GetChangeMaterialWhenCrit(int bossid)
	{
		ExlRow row = ExlDataMgr.AllianceBossAction.GetRowById(bossid);
		if(row != null)
		{
			return (int)row.GetRowField(MeshRendererRes);
		}
		return 0;
	}
}
