// The city's jobs through the game's own request senders (GameSendMsg, GMCommon, the GM panel's
// GmTypeBean) and reply handlers (GameProcessMsg), against the game server stand-in's city part
// (stubs/GameServer/CityUiHandlers): build, speed-up, upgrade and removal of a building, a buff
// from an item, a GM command from the GmCmd table, a tutorial step.
using System;
using System.Threading;
using GameServer;
using net_pb;
using Xunit;

public class CityTests : GameSession
{
	private const int LAND = 3;

	public CityTests()
	{
		EnterGame("device-city-test");
		Game.CityMgr.MainCityInfo = Singleton<Game>.Instance.ays_EnterGame.city_info;
	}

	private static S2CBuildingInfo Land(int id)
	{
		return Game.CityMgr.MainCityInfo.building_info.Find(b => b.id == id);
	}

	private static PBQueueTimeInfo BuildingQueue(int land)
	{
		return Game.QueTimeMgr.QueueTimeList.Find(q => q.type == (int)QueueTimeType.QUEUE_BUILDING && q.args.values[0] == land.ToString());
	}

	/// <summary>
	/// The build button (BuildingRequirementUpUI.OnRightButtonClick) starts a timed build: the land
	/// holds the building under construction and a building queue runs; the free speed-up (speed
	/// type 0, the free time of CityFreeTime) ends it.
	/// </summary>
	[Fact]
	public void TimedBuildRunsAQueueThatFreeSpeedUpFinishes()
	{
		Assert.True(GameSendMsg.SendC2SBuild(new C2SBuild { build_id = (int)BuildingType.PowerPlant, land_id = LAND, opt_type = 0 }));
		Assert.True(Pump(() => BuildingQueue(LAND) != null));
		Assert.Equal((int)BuildingType.PowerPlant, Land(LAND).type);
		Assert.Equal((int)EBuildingState.EBUILDING, Land(LAND).state);

		PBQueueTimeInfo queue = BuildingQueue(LAND);
		Assert.Equal("1", queue.args.values[2]);
		Assert.True(GameSendMsg.C2SQueueTimeSpeedUp(0, queue.type, queue.index, 0, LAND.ToString()));
		Assert.True(Pump(() => Land(LAND).level == 1 && Land(LAND).state == (int)EBuildingState.ENORMAL));
		Assert.True(Pump(() => BuildingQueue(LAND) == null));
	}

	/// <summary>
	/// The gold button (opt_type 1) upgrades at once; the remove button takes the building away.
	/// </summary>
	[Fact]
	public void GoldUpgradeIsInstantAndRemoveEmptiesTheLand()
	{
		Assert.True(GameSendMsg.SendC2SBuild(new C2SBuild { build_id = (int)BuildingType.OilRig, land_id = LAND, opt_type = 1 }));
		Assert.True(Pump(() => Land(LAND).level == 1));
		Assert.True(GameSendMsg.SendC2SUpgrade(new C2SUpgrade { land_id = LAND, opt_type = 1 }));
		Assert.True(Pump(() => Land(LAND).level == 2));
		Assert.Null(BuildingQueue(LAND));

		Assert.True(GameSendMsg.SendC2SDestroy(new C2SDestroy { land_id = LAND, opt_type = (int)E_DestroyOptType.E_DestroyOpt_Remove }));
		Assert.True(Pump(() => Land(LAND).type == 0));
	}

	/// <summary>
	/// A speed-up item takes its time off the queue and leaves it running.
	/// </summary>
	[Fact]
	public void ItemSpeedUpShortensTheQueue()
	{
		Assert.True(GameSendMsg.SendC2SBuild(new C2SBuild { build_id = (int)BuildingType.PowerPlant, land_id = LAND, opt_type = 0 }));
		Assert.True(Pump(() => BuildingQueue(LAND) != null));
		PBQueueTimeInfo queue = BuildingQueue(LAND);
		int endTime = queue.endTime;
		Assert.True(GameSendMsg.C2SQueueTimeSpeedUp(1, queue.type, queue.index, 1001, LAND.ToString(), 0));
		Assert.True(Pump(() => BuildingQueue(LAND) == null || BuildingQueue(LAND).endTime < endTime));
	}

	/// <summary>
	/// Using the shield item gives the OTHER_UNABLEIN buff: the city is protected while it lasts.
	/// </summary>
	[Fact]
	public void ShieldItemProtectsTheCity()
	{
		Assert.True(GameSendMsg.C2SItemUSe(201));
		Assert.True(Pump(() => Game.BufferMgr.IsMyCityInProtect()));
		Assert.True(BufferMgr.GetBufferByID((int)BoostsEnum.OTHER_UNABLEIN, BufferEnums.ITEM_USE).end_time > Game.GetServerTimeSeconds() / 1000L);
		Assert.Null(BufferMgr.GetBufferByID((int)BoostsEnum.OTHER_UNABLEIN, BufferEnums.VIP));
	}

	/// <summary>
	/// A buff update with end_time 0 takes the buff away, and its value with it.
	/// </summary>
	[Fact]
	public void BuffUpdateWithoutEndTimeRemovesTheBuff()
	{
		Game.BufferMgr.UpdateBuffer(new PBBoostsLimitCount { id = (int)BoostsEnum.ECONOMICS_OIL_OUTPUT, end_time = int.MaxValue, count = 2500 });
		Assert.Equal(2500, BufferMgr.GetSumValueByID((int)BoostsEnum.ECONOMICS_OIL_OUTPUT));
		Game.BufferMgr.UpdateBuffer(new PBBoostsLimitCount { id = (int)BoostsEnum.ECONOMICS_OIL_OUTPUT, end_time = 0 });
		Assert.Equal(0, BufferMgr.GetSumValueByID((int)BoostsEnum.ECONOMICS_OIL_OUTPUT));
		Assert.False(Game.BufferMgr.IsContainsBuff(BoostsEnum.ECONOMICS_OIL_OUTPUT));
	}

	/// <summary>
	/// The GM panel's Building command from the GmCmd table: main id the building type, common
	/// parameter the level.
	/// </summary>
	[Fact]
	public void GmPanelSetsTheBuildingLevel()
	{
		Assert.True(GameSendMsg.SendC2SBuild(new C2SBuild { build_id = (int)BuildingType.PowerPlant, land_id = LAND, opt_type = 1 }));
		Assert.True(Pump(() => Land(LAND).level == 1));

		GmTypeBean building = ExlField_GmCmd.GetAllTypeBean()[GMCmdEnum.Building];
		building.AddItem(new GMMainParamBean(0, (int)BuildingType.PowerPlant, "PowerPlant"));
		building.commonParams[0].param = 5;
		building.GetAll();
		Assert.True(Pump(() => Land(LAND).level == 5));
	}

	/// <summary>
	/// A tutorial step the client reports is among the steps done at the next enter game.
	/// </summary>
	[Fact]
	public void GuideStepIsKeptForTheNextEnterGame()
	{
		Assert.True(GameSendMsg.C2SAddNewGuide(3, 302));
		EnterGame("device-city-test");
		Game.CityMgr.MainCityInfo = Singleton<Game>.Instance.ays_EnterGame.city_info;
		Assert.Contains(Singleton<Game>.Instance.ays_EnterGame.new_guide.entry, e => e.key == 3 && e.value == 302);
	}
}
