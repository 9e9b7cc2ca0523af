/// <summary>
/// 世界建筑: the buildings on the world map (cities, resources, wonders, bosses, pirates), each
/// row one type over a level range [WorldBuilding_Min, WorldBuilding_Max], with name, model,
/// effects, placement and click sound. Pirate rows have the type PirateBuildingType.
/// </summary>
public class ExlField_WorldBuilding
{
	public const int PirateBuildingType = 6;

	public static readonly int ID;
	public static readonly int WorldBuildingType;
	public static readonly int WorldBuilding_Min;
	public static readonly int WorldBuilding_Max;
	public static readonly int WorldBuildingName;
	public static readonly int Info;
	public static readonly int Tip;
	public static readonly int Rank;
	public static readonly int BossID;
	public static readonly int Res;
	public static readonly int ResIcon;
	public static readonly int MaterialRes;
	public static readonly int Scale;
	public static readonly int X;
	public static readonly int Y;
	public static readonly int PirateScale;
	public static readonly int PirateRotation;
	public static readonly int ShadowRes;
	public static readonly int ShadowScale;
	public static readonly int ShakeAsset;
	public static readonly int ShadowShakeAsset;
	public static readonly int EffectRes;
	public static readonly int EffectLayer;
	public static readonly int EffectScale;
	public static readonly int EffectX;
	public static readonly int EffectY;
	public static readonly int WaterPosition;
	public static readonly int WaterRotation;
	public static readonly int WaterScale;
	public static readonly int ClickSound;

	static ExlField_WorldBuilding()
	{
		ExlData data = ExlDataMgr.WorldBuilding;
		if (data != null)
		{
			data.GetFieldByName("ID", out ID);
			data.GetFieldByName("WorldBuildingType", out WorldBuildingType);
			data.GetFieldByName("WorldBuilding_Min", out WorldBuilding_Min);
			data.GetFieldByName("WorldBuilding_Max", out WorldBuilding_Max);
			data.GetFieldByName("WorldBuildingName", out WorldBuildingName);
			data.GetFieldByName("Info", out Info);
			data.GetFieldByName("Tip", out Tip);
			data.GetFieldByName("Rank", out Rank);
			data.GetFieldByName("BossID", out BossID);
			data.GetFieldByName("Res", out Res);
			data.GetFieldByName("ResIcon", out ResIcon);
			data.GetFieldByName("MaterialRes", out MaterialRes);
			data.GetFieldByName("Scale", out Scale);
			data.GetFieldByName("X", out X);
			data.GetFieldByName("Y", out Y);
			data.GetFieldByName("PirateScale", out PirateScale);
			data.GetFieldByName("PirateRotation", out PirateRotation);
			data.GetFieldByName("ShadowRes", out ShadowRes);
			data.GetFieldByName("ShadowScale", out ShadowScale);
			data.GetFieldByName("ShakeAsset", out ShakeAsset);
			data.GetFieldByName("ShadowShakeAsset", out ShadowShakeAsset);
			data.GetFieldByName("EffectRes", out EffectRes);
			data.GetFieldByName("EffectLayer", out EffectLayer);
			data.GetFieldByName("EffectScale", out EffectScale);
			data.GetFieldByName("EffectX", out EffectX);
			data.GetFieldByName("EffectY", out EffectY);
			data.GetFieldByName("WaterPosition", out WaterPosition);
			data.GetFieldByName("WaterRotation", out WaterRotation);
			data.GetFieldByName("WaterScale", out WaterScale);
			data.GetFieldByName("ClickSound", out ClickSound);
		}
	}

	/// <summary>
	/// The row of that type whose level range holds level, or null.
	/// </summary>
	private static ExlRow GetRowByTypeAndLevel(int type, int level)
	{
		for (int i = 0; i < ExlDataMgr.WorldBuilding.GetRowCount(); i++)
		{
			ExlRow row = ExlDataMgr.WorldBuilding.GetRowByIndex(i);
			if ((int)row.GetRowField(WorldBuildingType) == type && (int)row.GetRowField(WorldBuilding_Min) <= level && level <= (int)row.GetRowField(WorldBuilding_Max))
			{
				return row;
			}
		}
		return null;
	}

	/// <summary>
	/// The first row of that type, or null.
	/// </summary>
	public static ExlRow GetTargetResRowByType(int type)
	{
		for (int i = 0; i < ExlDataMgr.WorldBuilding.GetRowCount(); i++)
		{
			ExlRow row = ExlDataMgr.WorldBuilding.GetRowByIndex(i);
			if ((int)row.GetRowField(WorldBuildingType) == type)
			{
				return row;
			}
		}
		return null;
	}

	public static string GetBuildingNameById(int id)
	{
		ExlRow row = ExlDataMgr.WorldBuilding.GetRowById(id);
		return row != null ? ExlDataMgr.GetTranslation(row.GetRowField(WorldBuildingName).ToString()) : string.Empty;
	}

	public static string GetBuildingNameByType(int type)
	{
		ExlRow row = GetTargetResRowByType(type);
		return row != null ? ExlDataMgr.GetTranslation(row.GetRowField(WorldBuildingName).ToString()) : string.Empty;
	}

	/// <summary>
	/// The Text id of the building's information; 0 for an unknown id.
	/// </summary>
	public static int GetBuildingInfoTextIdById(int id)
	{
		ExlRow row = ExlDataMgr.WorldBuilding.GetRowById(id);
		return row != null ? (int)row.GetRowField(Info) : 0;
	}

	public static string GetBuildingResByTypeAndLevel(int type, int level)
	{
		ExlRow row = GetRowByTypeAndLevel(type, level);
		return row != null ? row.GetRowField(Res).ToString() : string.Empty;
	}

	/// <summary>
	/// The click sound of the building; "0", no sound, when there is no row.
	/// </summary>
	public static string GetClickSound(int type, int level)
	{
		ExlRow row = GetRowByTypeAndLevel(type, level);
		return row != null ? row.GetRowField(ClickSound).ToString() : "0";
	}

	public static int GetWorldBuildRank(int type, int level)
	{
		ExlRow row = GetRowByTypeAndLevel(type, level);
		return row != null ? (int)row.GetRowField(Rank) : 0;
	}

	/// <summary>
	/// The id of the first row of the boss; 0 when there is none.
	/// </summary>
	public static int GetIDByBossID(int bossId)
	{
		for (int i = 0; i < ExlDataMgr.WorldBuilding.GetRowCount(); i++)
		{
			ExlRow row = ExlDataMgr.WorldBuilding.GetRowByIndex(i);
			if ((int)row.GetRowField(BossID) == bossId)
			{
				return (int)row.GetRowField(ID);
			}
		}
		return 0;
	}

	/// <summary>
	/// The pirate of kind index (0-based, in table order) among the pirate rows whose level range
	/// holds level; null when there are fewer.
	/// </summary>
	public static ExlRow GetPirateLine(int level, int index)
	{
		for (int i = 0; i < ExlDataMgr.WorldBuilding.GetRowCount(); i++)
		{
			ExlRow row = ExlDataMgr.WorldBuilding.GetRowByIndex(i);
			if ((int)row.GetRowField(WorldBuildingType) == PirateBuildingType && (int)row.GetRowField(WorldBuilding_Min) <= level && level <= (int)row.GetRowField(WorldBuilding_Max) && index-- == 0)
			{
				return row;
			}
		}
		return null;
	}

	public static string GetPirateRes(int level, int index)
	{
		ExlRow row = GetPirateLine(level, index);
		return row != null ? row.GetRowField(Res).ToString() : string.Empty;
	}

	public static string GetPirateMaterialRes(int level, int index)
	{
		ExlRow row = GetPirateLine(level, index);
		return row != null ? row.GetRowField(MaterialRes).ToString() : string.Empty;
	}
}
