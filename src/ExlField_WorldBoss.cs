/// <summary>
/// 世界boss: each boss's name, model, material, placement and time window.
/// </summary>
public class ExlField_WorldBoss
{
	/// <summary>
	/// ID is the row key used by GetRowById. BossID names the boss, and several rows can share one
	/// BossID.
	/// </summary>
	public static readonly int ID;
	public static readonly int BossID;
	public static readonly int BossName;
	public static readonly int BossResources;
	public static readonly int MeshRendererRes;
	public static readonly int BossWeak;
	public static readonly int XY_1;
	public static readonly int XY_2;
	public static readonly int Zoom;
	public static readonly int Rotation;
	public static readonly int ParentRotation;
	/// <summary>
	/// StartTime, EndTime, ShowTime and AddTime are column indexes only; callers read the time
	/// values from a row themselves.
	/// </summary>
	public static readonly int StartTime;
	public static readonly int EndTime;
	public static readonly int ShowTime;
	public static readonly int AddTime;

	/// <summary>
	/// Runs once, on the first use of any member; if the WorldBoss table is not loaded, every index
	/// stays 0.
	/// </summary>
	static ExlField_WorldBoss()
	{
		ExlData data = ExlDataMgr.WorldBoss;
		if (data != null)
		{
			data.GetFieldByName("ID", out ID);
			data.GetFieldByName("BossID", out BossID);
			data.GetFieldByName("BossName", out BossName);
			data.GetFieldByName("BossResources", out BossResources);
			data.GetFieldByName("MeshRendererRes", out MeshRendererRes);
			data.GetFieldByName("BossWeak", out BossWeak);
			data.GetFieldByName("XY_1", out XY_1);
			data.GetFieldByName("XY_2", out XY_2);
			data.GetFieldByName("Zoom", out Zoom);
			data.GetFieldByName("Rotation", out Rotation);
			data.GetFieldByName("ParentRotation", out ParentRotation);
			data.GetFieldByName("StartTime", out StartTime);
			data.GetFieldByName("EndTime", out EndTime);
			data.GetFieldByName("ShowTime", out ShowTime);
			data.GetFieldByName("AddTime", out AddTime);
		}
	}

	/// <summary>
	/// The boss of row id; 0 for an unknown id.
	/// </summary>
	public static int GetBossIDById(int id)
	{
		// This looks up by the row ID column, not by BossID.
		ExlRow row = ExlDataMgr.WorldBoss.GetRowById(id);
		return row != null ? (int)row.GetRowField(BossID) : 0;
	}

	/// <summary>
	/// The name of the first row of that boss; empty when there is none.
	/// </summary>
	public static string GetWorldBossName(int bossId)
	{
		// This is keyed by BossID, not by row ID, so it scans the rows and translates the name
		// from the first row of that boss.
		for (int i = 0; i < ExlDataMgr.WorldBoss.GetRowCount(); i++)
		{
			ExlRow row = ExlDataMgr.WorldBoss.GetRowByIndex(i);
			if ((int)row.GetRowField(BossID) == bossId)
			{
				return ExlDataMgr.GetTranslation(row.GetRowField(BossName).ToString());
			}
		}
		return string.Empty;
	}

	/// <summary>
	/// This is keyed by row ID, unlike GetWorldBossName, and returns the MeshRendererRes text
	/// untranslated, or an empty string for an unknown id.
	/// </summary>
	public static string GetWorldBossMaterial(int id)
	{
		ExlRow row = ExlDataMgr.WorldBoss.GetRowById(id);
		return row != null ? row.GetRowField(MeshRendererRes).ToString() : string.Empty;
	}
}
