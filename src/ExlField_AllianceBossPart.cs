/// <summary>
/// Resolves the AllianceBossPart column indices and provides per-part lookups for the translated
/// name, HP and attack times. It also links parts to bosses and to monsters. GetPartMonsterSumHP
/// combines this table with ExlField_AllianceBossMonster.GetDatasForPartId. GetPartsForBossId does
/// the reverse of a part lookup, collecting every part row that has a given BossID.
/// </summary>
public class ExlField_AllianceBossPart
{

	public static readonly int BossPartID;
	public static readonly int BossID;
	public static readonly int PartGrade;
	public static readonly int PartName;
	public static readonly int GradeText;
	public static readonly int PartTime;
	public static readonly int JoinArea;
	public static readonly int JoinDmgRatio;
	public static readonly int PartMonsterHP;
	public static readonly int GradeInfo;
	public static readonly int PartWeak;
	public static readonly int PrePartID;
	public static readonly int ActiveValue;
	public static readonly int AttackTimes;


	static ExlField_AllianceBossPart()
	{
		ExlData data = ExlDataMgr.AllianceBossPart;
		if(data != null)
		{
			data.GetFieldByName("BossPartID",out BossPartID);
			data.GetFieldByName("BossID",out BossID);
			data.GetFieldByName("PartGrade",out PartGrade);
			data.GetFieldByName("PartName",out PartName);
			data.GetFieldByName("GradeText",out GradeText);
			data.GetFieldByName("PartTime",out PartTime);
			data.GetFieldByName("JoinArea",out JoinArea);
			data.GetFieldByName("JoinDmgRatio",out JoinDmgRatio);
			data.GetFieldByName("PartMonsterHP",out PartMonsterHP);
			data.GetFieldByName("GradeInfo",out GradeInfo);
			data.GetFieldByName("PartWeak",out PartWeak);
			data.GetFieldByName("PrePartID",out PrePartID);
			data.GetFieldByName("ActiveValue",out ActiveValue);
			data.GetFieldByName("AttackTimes",out AttackTimes);
		}
	}


	public static string GetPartName(int id)
	{
		// Expects the id to exist. The row result is used directly, with no null check before
		// GetRowField.
		return ExlDataMgr.GetTranslation(ExlDataMgr.AllianceBossPart.GetRowById(id).GetRowField(PartName).ToString());
	}


	public static int GetPartMonsterHP(int id)
	{
		// GetRowFieldInt is an extension method with its own null check. A null row therefore
		// makes this return -1, as does a cell that does not parse.
		return ExlDataMgr.AllianceBossPart.GetRowById(id).GetRowFieldInt(PartMonsterHP);
	}


	public static int GetPartAttackTimes(int id)
	{
		var row = ExlDataMgr.AllianceBossPart.GetRowById(id);
		if(row != null)
		{
			// Returns 0 when the row is missing but -1 when the row exists and its AttackTimes
			// cell does not parse.
			return row.GetRowFieldInt(AttackTimes);
		}
		return 0;
	}


	/// <summary>
	/// Total HP is the part's per-monster HP times the number of monster rows with this BossPartID.
	/// For example, an HP of 5000 with 3 monsters gives 15000. A null row gives -1 times the count.
	/// The product uses default unchecked int arithmetic, so it wraps on overflow.
	/// </summary>
	public static int GetPartMonsterSumHP(int partId)
	{
		ExlRow row = ExlDataMgr.AllianceBossPart.GetRowById(partId);
		var hp = row.GetRowFieldInt(PartMonsterHP);
		var list = ExlField_AllianceBossMonster.GetDatasForPartId(partId);
		return hp*list.Count;
	}


	/// <summary>
	/// Uses the same linear scan as GetDatasForPartId but matches the BossID column. Rows with an
	/// unparseable BossID are skipped, and an empty list means the boss has no matching parts.
	/// </summary>
	public static System.Collections.Generic.List<ExlRow> GetPartsForBossId(int bossId)
	{
		System.Collections.Generic.List<ExlRow> list = new System.Collections.Generic.List<ExlRow>();
		ExlRow[] rows = ExlDataMgr.AllianceBossPart.RowList;
		if(rows != null)
		{
			int tempBossId = 0;
			for(int i=0; i<rows.Length; i++)
			{
				if(rows[i].GetRowFieldInt(BossID, out tempBossId))
				{
					if(tempBossId == bossId)
					{
						list.Add(rows[i]);
					}
				}
			}
		}
		return list;
	}
}
