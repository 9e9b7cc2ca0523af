/// <summary>
/// Resolves the AllianceBossMonster column indices and offers two row queries. One collects every
/// monster row that belongs to a boss part. The other reads a monster's MeshRendererRes by id.
/// ExlField_AllianceBossPart.GetPartMonsterSumHP relies on the part query to count monsters. Both
/// queries use ExlDataMgr.AllianceBossMonster directly, so that table must be loaded before they
/// are called.
/// </summary>
public class ExlField_AllianceBossMonster
{

	public static readonly int BossMonsterID;
	public static readonly int BossPartID;
	public static readonly int FormationID;
	public static readonly int BossWeak;
	public static readonly int BossPunishmentWeak;
	public static readonly int NUM_1;
	public static readonly int NUM_2;
	public static readonly int NUM_3;
	public static readonly int NUM_4;
	public static readonly int NUM_5;
	public static readonly int PreparationTime;
	public static readonly int StageDuration;
	public static readonly int PunishmentType;
	public static readonly int Rotation;
	public static readonly int Zoom;
	public static readonly int XY_1;
	public static readonly int XY_2;
	public static readonly int BossResources;
	public static readonly int MeshRendererRes;
	public static readonly int State;
	public static readonly int StateDescribe;
	public static readonly int Scale;
	public static readonly int ParentRotation;


	static ExlField_AllianceBossMonster()
	{
		ExlData data = ExlDataMgr.AllianceBossMonster;
		if(data != null)
		{
			data.GetFieldByName("BossMonsterID",out BossMonsterID);
			data.GetFieldByName("BossPartID",out BossPartID);
			data.GetFieldByName("FormationID",out FormationID);
			data.GetFieldByName("BossWeak",out BossWeak);
			data.GetFieldByName("BossPunishmentWeak",out BossPunishmentWeak);
			data.GetFieldByName("NUM_1",out NUM_1);
			data.GetFieldByName("NUM_2",out NUM_2);
			data.GetFieldByName("NUM_3",out NUM_3);
			data.GetFieldByName("NUM_4",out NUM_4);
			data.GetFieldByName("NUM_5",out NUM_5);
			data.GetFieldByName("PreparationTime",out PreparationTime);
			data.GetFieldByName("StageDuration",out StageDuration);
			data.GetFieldByName("PunishmentType",out PunishmentType);
			data.GetFieldByName("Rotation",out Rotation);
			data.GetFieldByName("Zoom",out Zoom);
			data.GetFieldByName("XY_1",out XY_1);
			data.GetFieldByName("XY_2",out XY_2);
			data.GetFieldByName("BossResources",out BossResources);
			data.GetFieldByName("MeshRendererRes",out MeshRendererRes);
			data.GetFieldByName("State",out State);
			data.GetFieldByName("StateDescribe",out StateDescribe);
			data.GetFieldByName("Scale",out Scale);
			data.GetFieldByName("ParentRotation",out ParentRotation);
		}
	}


	/// <summary>
	/// Scans every row in table order and keeps those whose BossPartID cell parses to partId. For
	/// example, rows with BossPartID 7, 7 and 8 and a partId of 7 give a list of the first two
	/// rows. The result is never null and is empty when nothing matches.
	/// </summary>
	public static System.Collections.Generic.List<ExlRow> GetDatasForPartId(int partId)
	{
		System.Collections.Generic.List<ExlRow> list = new System.Collections.Generic.List<ExlRow>();
		ExlRow[] rows = ExlDataMgr.AllianceBossMonster.RowList;
		if(rows != null)
		{
			int tempPartId = 0;
			for(int i=0; i<rows.Length; i++)
			{
				// Rows whose BossPartID cell is missing or not an integer make GetRowFieldInt
				// return false, so they are skipped.
				if(rows[i].GetRowFieldInt(BossPartID, out tempPartId))
				{
					if(tempPartId == partId)
					{
						list.Add(rows[i]);
					}
				}
			}
		}
		return list;
	}


	public static string GetMeshRendererRes(int id)
	{
		ExlRow row = ExlDataMgr.AllianceBossMonster.GetRowById(id);
		if(row != null)
		{
			// The cell comes back as text. Unlike the AllianceBossAction version of this column,
			// it is not cast to int.
			return row.GetRowField(MeshRendererRes).ToString();
		}
		return string.Empty;
	}
}
