using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;

/// <summary>
/// The config tables. Each table property loads "Data/&lt;its name&gt;" through GameDataLoader_bw on
/// first use and keeps it until ClearData. Text and Translation come through the translation
/// loader and are (re)loaded by InitText and InitTranslation only.
/// </summary>
public class ExlDataMgr : Singleton<ExlDataMgr>
{
	private static Dictionary<string, ExlData> mTables = new Dictionary<string, ExlData>();

	private static ExlData mText;

	private static ExlData mTranslation;

	public bool InitedExlData;

	public static ExlData Text
	{
		get { return mText; }
	}

	public static ExlData Translation
	{
		get { return mTranslation; }
	}

	public void InitBase()
	{
		InitText();
		InitTranslation();
	}

	public void InitText()
	{
		mText = ToExlData(Singleton<GameDataLoader_bw>.Instance.LoadTrans("Data/Text"), "Text");
	}

	public void InitTranslation()
	{
		mTranslation = ToExlData(Singleton<GameDataLoader_bw>.Instance.LoadTrans("Data/Translation"), "Translation");
	}

	public void ClearTranslation()
	{
		mTranslation = null;
	}

	/// <summary>
	/// Drops every cached table (not Text and Translation), so the next read loads it again.
	/// </summary>
	public void ClearData()
	{
		mTables.Clear();
	}

	public static void ClearEgg()
	{
		mTables.Remove("Egg");
	}

	public static void ClearBoxGacha()
	{
		mTables.Remove("BoxGacha");
	}

	public static void ClearGold_New()
	{
		mTables.Remove("Gold_New");
	}

	/// <summary>
	/// The table "Data/name", loaded once; a table that is not there stays null until ClearData.
	/// </summary>
	public static ExlData GetDataByName(string name)
	{
		ExlData data;
		if (!mTables.TryGetValue(name, out data))
		{
			data = ToExlData(Singleton<GameDataLoader_bw>.Instance.Load("Data/" + name), name);
			mTables[name] = data;
		}
		return data;
	}

	private static ExlData Get([CallerMemberName] string name = null)
	{
		return GetDataByName(name);
	}

	private static ExlData ToExlData(object asset, string name)
	{
		ExlDataAsset exlDataAsset = asset as ExlDataAsset;
		if (exlDataAsset == null)
		{
			GameDebug.Log("ExlDataMgr: no table Data/" + name);
			return null;
		}
		return exlDataAsset.GetExlData();
	}

	/// <summary>
	/// The Text column of the Text row id, formatted with args when there are any; empty when the
	/// row is missing.
	/// </summary>
	public static string GetText(int id, params object[] args)
	{
		ExlRow row = mText != null ? mText.GetRowById(id) : null;
		if (row == null)
		{
			return string.Empty;
		}
		int index;
		mText.GetFieldByName("Text", out index);
		string rowText = row.GetRowField(index).ToString();
		return args == null || args.Length == 0 ? rowText : string.Format(rowText, args);
	}

	/// <summary>
	/// Replaces each "{id}" in str whose id is a Translation row by that row's Text; anything else,
	/// such as the "{0}" of a format string, stays. Formatted with args when there are any.
	/// </summary>
	public static string GetTranslation(string str, params object[] args)
	{
		if (mTranslation != null && !string.IsNullOrEmpty(str))
		{
			int index;
			mTranslation.GetFieldByName("Text", out index);
			str = Regex.Replace(str, @"\{(\d+)\}", delegate (Match m)
			{
				int id;
				ExlRow row = int.TryParse(m.Groups[1].Value, out id) ? mTranslation.GetRowById(id) : null;
				return row != null ? row.GetRowField(index).ToString() : m.Value;
			});
		}
		return args == null || args.Length == 0 ? str : string.Format(str, args);
	}

	/// <summary>
	/// 阿语: text with Arabic letters is shaped and turned for right-to-left display; other text is
	/// returned as it is.
	/// </summary>
	public static string GetAyu(string text)
	{
		return FString.ProcessArabicText(text, UILabel.Overflow.ShrinkContent, -1f);
	}

	/// <summary>
	/// serverIds is one or more inclusive ranges "start,end" (or single ids) separated by "|", as
	/// the tables' ServerID columns hold them; true when the current server is in one.
	/// </summary>
	public static bool IsCurrentServer(string serverIds)
	{
		int serverId = Singleton<Game>.Instance.CurrentServerId;
		string[] ranges = serverIds.Split('|');
		for (int i = 0; i < ranges.Length; i++)
		{
			string[] ends = ranges[i].Split(',');
			int start, end;
			if (int.TryParse(ends[0], out start) && int.TryParse(ends[ends.Length - 1], out end) && serverId >= start && serverId <= end)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// The server the player comes from: the first four digits of the role id less 1000, or 0 for
	/// an id below 1000.
	/// </summary>
	public static int GetFromServer()
	{
		long roleId = Singleton<Game>.Instance.ClientRoleInfo.role_id;
		if (roleId <= 999L)
		{
			return 0;
		}
		return int.Parse(roleId.ToString().Substring(0, 4)) - 1000;
	}

	/// <summary>
	/// The first row of an upgrade table whose Level is level and, where the table has a ServerID
	/// column, that covers the current server; null if none.
	/// </summary>
	public static ExlRow GetRowByBuildingLevel(ExlData data, int level)
	{
		int levelIndex, serverIndex;
		if (data == null || !data.GetFieldByName("Level", out levelIndex))
		{
			return null;
		}
		bool hasServer = data.GetFieldByName("ServerID", out serverIndex);
		for (int i = 0; i < data.GetRowCount(); i++)
		{
			ExlRow row = data.GetRowByIndex(i);
			if ((int)row.GetRowField(levelIndex) == level && (!hasServer || IsCurrentServer(row.GetRowField(serverIndex).ToString())))
			{
				return row;
			}
		}
		return null;
	}

	// The tables, each read as "Data/<property name>".
	public static ExlData AbilityArea => Get();
	public static ExlData AbilityAreaBuiding => Get();
	public static ExlData AcademyUP => Get();
	public static ExlData AccelerateDiscounts => Get();
	public static ExlData ActivityTab => Get();
	public static ExlData ActivityTime => Get();
	public static ExlData ActivityTime_New => Get();
	public static ExlData AidTax => Get();
	public static ExlData AirPlane => Get();
	public static ExlData AirPlaneMake => Get();
	public static ExlData AirPlaneType => Get();
	public static ExlData AllBuff => Get();
	public static ExlData AllBuffData => Get();
	public static ExlData AllianceBoss => Get();
	public static ExlData AllianceBossAction => Get();
	public static ExlData AllianceBossFormation => Get();
	public static ExlData AllianceBossHitReward => Get();
	public static ExlData AllianceBossMonster => Get();
	public static ExlData AllianceBossPart => Get();
	public static ExlData AllianceBossRank => Get();
	public static ExlData AllianceBuff => Get();
	public static ExlData AllianceColor => Get();
	public static ExlData AllianceGift => Get();
	public static ExlData AllianceGiftLv => Get();
	public static ExlData AllianceInfo => Get();
	public static ExlData AllianceLimit => Get();
	public static ExlData AllianceRecharge => Get();
	public static ExlData AllianceWeekCard => Get();
	public static ExlData AnimRes => Get();
	public static ExlData AttackType => Get();
	public static ExlData BBShipyardUP => Get();
	public static ExlData BOSSReward => Get();
	public static ExlData BarracksUP => Get();
	public static ExlData BaseUP => Get();
	public static ExlData BattleBuilding => Get();
	public static ExlData BattleConfig => Get();
	public static ExlData BattleCycle => Get();
	public static ExlData BattleNewbie => Get();
	public static ExlData BattleReward => Get();
	public static ExlData BattleSignUp => Get();
	public static ExlData BattleTime => Get();
	public static ExlData BehaviorAndScore => Get();
	public static ExlData Bermuda => Get();
	public static ExlData BermudaAward => Get();
	public static ExlData BlackGoods => Get();
	public static ExlData BossAction => Get();
	public static ExlData BossHP => Get();
	public static ExlData BossHurtData => Get();
	public static ExlData BossRank => Get();
	public static ExlData BottomBtn => Get();
	public static ExlData BoxGacha => Get();
	public static ExlData Buff => Get();
	public static ExlData BuffData => Get();
	public static ExlData Buffers => Get();
	public static ExlData Building => Get();
	public static ExlData BuildingDistribution => Get();
	public static ExlData Bullets => Get();
	public static ExlData BuyKey => Get();
	public static ExlData CCShipyardUP => Get();
	public static ExlData CVData => Get();
	public static ExlData CVEquipment => Get();
	public static ExlData CVLevel => Get();
	public static ExlData CVQualityNew => Get();
	public static ExlData CVRefit => Get();
	public static ExlData CVReplace => Get();
	public static ExlData CVScore => Get();
	public static ExlData CVSkill => Get();
	public static ExlData CVSkillType => Get();
	public static ExlData CVSkillValue => Get();
	public static ExlData CVTabulation => Get();
	public static ExlData Chatroom => Get();
	public static ExlData ChatroomLimit => Get();
	public static ExlData Chest => Get();
	public static ExlData CitySpace => Get();
	public static ExlData CitySpaceNew => Get();
	public static ExlData CitySpaceType => Get();
	public static ExlData Colour => Get();
	public static ExlData CostRank => Get();
	public static ExlData Cue => Get();
	public static ExlData CvIntegralExplain => Get();
	public static ExlData DDShipyardUP => Get();
	public static ExlData DailyRecharge => Get();
	public static ExlData Direction => Get();
	public static ExlData DockArtiUP => Get();
	public static ExlData DockUP => Get();
	public static ExlData Dormation => Get();
	public static ExlData Effect => Get();
	public static ExlData Egg => Get();
	public static ExlData EggActivity => Get();
	public static ExlData EggConfig => Get();
	public static ExlData EggItem => Get();
	public static ExlData EggLevel => Get();
	public static ExlData EmbassyUP => Get();
	public static ExlData EmpireQuest => Get();
	public static ExlData EpicGroup => Get();
	public static ExlData EpicQuest => Get();
	public static ExlData Equipment => Get();
	public static ExlData EquipmentLevelUp => Get();
	public static ExlData EquipmentMake => Get();
	public static ExlData EquipmentPromote => Get();
	public static ExlData EquipmentQualityUp => Get();
	public static ExlData EquipmentSkill => Get();
	public static ExlData Event => Get();
	public static ExlData EventData => Get();
	public static ExlData EventGroup => Get();
	public static ExlData EventGroup_New => Get();
	public static ExlData EventInfo => Get();
	public static ExlData EverydayPush => Get();
	public static ExlData ExchangeConfig => Get();
	public static ExlData ExclusiveAward => Get();
	public static ExlData ExclusiveTime => Get();
	public static ExlData Expression => Get();
	public static ExlData FactoryUP => Get();
	public static ExlData FarmUP => Get();
	public static ExlData FirstFecharge => Get();
	public static ExlData Flag => Get();
	public static ExlData Forbid => Get();
	public static ExlData FunctionSound => Get();
	public static ExlData FunctionSwitch => Get();
	public static ExlData GameConfig => Get();
	public static ExlData Gem => Get();
	public static ExlData Genius => Get();
	public static ExlData GeniusClone => Get();
	public static ExlData GeniusDisplay => Get();
	public static ExlData GeniusGrow => Get();
	public static ExlData GeniusIntegration => Get();
	public static ExlData GeniusLevel => Get();
	public static ExlData GeniusRatio => Get();
	public static ExlData GeniusValue => Get();
	public static ExlData GiftPush => Get();
	public static ExlData GoddessChest => Get();
	public static ExlData Gold => Get();
	public static ExlData Gold_New => Get();
	public static ExlData GolddessBless => Get();
	public static ExlData GoosIdData => Get();
	public static ExlData GrowthFund => Get();
	public static ExlData Guide => Get();
	public static ExlData GuideDetail => Get();
	public static ExlData GymnosUP => Get();
	public static ExlData HallofWarUP => Get();
	public static ExlData Hero => Get();
	public static ExlData HeroImage => Get();
	public static ExlData HospitalUP => Get();
	public static ExlData IntegralData => Get();
	public static ExlData Item => Get();
	public static ExlData ItemBox => Get();
	public static ExlData ItemGroup => Get();
	public static ExlData ItemInstantCost => Get();
	public static ExlData KnockoutAward => Get();
	public static ExlData LabImprovedUP => Get();
	public static ExlData LabWarshipUP => Get();
	public static ExlData Language => Get();
	public static ExlData LevelLimit => Get();
	public static ExlData LevelupReward => Get();
	public static ExlData LoadingInfo => Get();
	public static ExlData LoggingCampUP => Get();
	public static ExlData LoginReward => Get();
	public static ExlData Mail => Get();
	public static ExlData MarchAnimation => Get();
	public static ExlData MarchIcon => Get();
	public static ExlData MarketPlaceUP => Get();
	public static ExlData Material => Get();
	public static ExlData MeleeGroupRank => Get();
	public static ExlData MeleeRank => Get();
	public static ExlData MeleeWorldNum => Get();
	public static ExlData MeleeWorldOpen => Get();
	public static ExlData MeleeWorldUnlock => Get();
	public static ExlData MinMiracleIntegralData => Get();
	public static ExlData MinWonder => Get();
	public static ExlData MinWonderPointReward => Get();
	public static ExlData MineUP => Get();
	public static ExlData More => Get();
	public static ExlData NuclearReactorUP => Get();
	public static ExlData OilRigUP => Get();
	public static ExlData OpenActivity => Get();
	public static ExlData PVEChapter => Get();
	public static ExlData PVEFleet => Get();
	public static ExlData PVESubsection => Get();
	public static ExlData Pay => Get();
	public static ExlData PayRebate => Get();
	public static ExlData PayRebateData => Get();
	public static ExlData PayReward => Get();
	public static ExlData PayTabType => Get();
	public static ExlData PirateData => Get();
	public static ExlData PirateRnd => Get();
	public static ExlData PlaneEvolution => Get();
	public static ExlData PlaneInfo => Get();
	public static ExlData PlaneLevel => Get();
	public static ExlData PlaneScore => Get();
	public static ExlData Players => Get();
	public static ExlData PointsCorrespondingReward => Get();
	public static ExlData PowerPlantUP => Get();
	public static ExlData PowerRankEvent => Get();
	public static ExlData PowerRankEventDetail => Get();
	public static ExlData PowerUp => Get();
	public static ExlData PromoteGift => Get();
	public static ExlData PromoteGiftContent => Get();
	public static ExlData PromotePay => Get();
	public static ExlData PromotePayNew => Get();
	public static ExlData PtData => Get();
	public static ExlData PushType => Get();
	public static ExlData QuarryUP => Get();
	public static ExlData QuestArg => Get();
	public static ExlData QuestType => Get();
	public static ExlData RaceCourse => Get();
	public static ExlData RadarUP => Get();
	public static ExlData RankItem => Get();
	public static ExlData RankReward => Get();
	public static ExlData RankReward_NewTwo => Get();
	public static ExlData Recruit => Get();
	public static ExlData RecruitNew => Get();
	public static ExlData Replenish => Get();
	public static ExlData RescouseInfo => Get();
	public static ExlData ResourcesData => Get();
	public static ExlData ResourcesDetail => Get();
	public static ExlData RewardConfig => Get();
	public static ExlData RoleBoosts => Get();
	public static ExlData RoleStats => Get();
	public static ExlData SaleGold => Get();
	public static ExlData SalePromotion => Get();
	public static ExlData SaleRandom => Get();
	public static ExlData SeaAnimal => Get();
	public static ExlData SeasonPoint => Get();
	public static ExlData SeasonReward => Get();
	public static ExlData SeasonTime => Get();
	public static ExlData SeverGroup => Get();
	public static ExlData Ship => Get();
	public static ExlData ShipIntegralData => Get();
	public static ExlData ShipIntegralExplain => Get();
	public static ExlData ShipSkin => Get();
	public static ExlData ShipWeapon => Get();
	public static ExlData ShopGroup => Get();
	public static ExlData Skill => Get();
	public static ExlData SkillCVP => Get();
	public static ExlData SkillEffect => Get();
	public static ExlData SkillType => Get();
	public static ExlData SkillTypeCVP => Get();
	public static ExlData Slots => Get();
	public static ExlData SlotsCount => Get();
	public static ExlData StageReward => Get();
	public static ExlData StartAnimation => Get();
	public static ExlData Stats => Get();
	public static ExlData StoreHouseUP => Get();
	public static ExlData Strategy => Get();
	public static ExlData StrategyID => Get();
	public static ExlData Sub => Get();
	public static ExlData Title => Get();
	public static ExlData TopMessage => Get();
	public static ExlData TotalCost => Get();
	public static ExlData TotalRecharge => Get();
	public static ExlData Troop => Get();
	public static ExlData Unlock => Get();
	public static ExlData VIPLimit => Get();
	public static ExlData VIPPt => Get();
	public static ExlData VIPRes => Get();
	public static ExlData VillaUP => Get();
	public static ExlData VipShow => Get();
	public static ExlData Walk => Get();
	public static ExlData WalkPeople => Get();
	public static ExlData WallUp => Get();
	public static ExlData WantedByDefault => Get();
	public static ExlData WantedPirate => Get();
	public static ExlData WatchTowerUP => Get();
	public static ExlData WeakGuide => Get();
	public static ExlData WorkContent => Get();
	public static ExlData WorldBoss => Get();
	public static ExlData WorldBuilding => Get();
	public static ExlData WorldLand => Get();
}
