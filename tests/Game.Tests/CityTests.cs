// The city's jobs through the game's own request senders (GameSendMsg, GMCommon, the GM panel's
// GmTypeBean) and reply handlers (GameProcessMsg), against the game server stand-in's city part
// (stubs/GameServer/CityUiHandlers): build, speed-up, free finish, upgrade and removal of a
// building, the one builder's queue, a buff from an item, the city defence's repair, a GM command
// from the GmCmd table, a tutorial step.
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
		// as LoadingUI does when the city scene loads
		Game.QueTimeMgr.InitQueueTimeList(Singleton<Game>.Instance.ays_EnterGame.timeQueue.queueTimeList);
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
	/// The free finish (speed_type 2) as the queue's free button sends it. GameSendMsg's sender
	/// first moves the city camera to the land (CityMgr.GoToBuilding), which needs the city scene's
	/// WorldUIMain; the scene is not written, so the request goes straight to the game's socket.
	/// </summary>
	private static void FreeFinish(PBQueueTimeInfo queue)
	{
		Assert.True(Game.ClientNetWork.SendNetMessage<C2SSpeedUpTimeQueue>(C2S_ActionEnumEnum.C2S_TIME_QUEUE_SPEED_UP,
			new C2SSpeedUpTimeQueue { speed_type = (int)QueueFinishType.FINISH_TIME_EVENT, queue_type = queue.type, queue_index = queue.index, item_num = 1 }));
	}

	/// <summary>
	/// The build button (BuildingRequirementUpUI.OnRightButtonClick) starts a timed build: the land
	/// holds the building under construction and a building queue runs; its 60 seconds are within
	/// the free time (VIPLimit FreeTime), so the free finish ends it.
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
		FreeFinish(queue);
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
	/// The demolish button (BuildingDeconstructUI.OnBuildingDeconstruct, opt_type 0) takes the
	/// building down over the time of its level: the land is being removed while the queue runs,
	/// and empty when it ends.
	/// </summary>
	[Fact]
	public void TimedDemolitionEmptiesTheLandWhenItsQueueEnds()
	{
		Assert.True(GameSendMsg.SendC2SBuild(new C2SBuild { build_id = (int)BuildingType.PowerPlant, land_id = LAND, opt_type = 1 }));
		Assert.True(Pump(() => Land(LAND).level == 1));
		Assert.True(GameSendMsg.SendC2SDestroy(new C2SDestroy { land_id = LAND, opt_type = 0 }));
		Assert.True(Pump(() => BuildingQueue(LAND) != null));
		Assert.Equal((int)EBuildingState.EREMOVEING, Land(LAND).state);

		FreeFinish(BuildingQueue(LAND));
		Assert.True(Pump(() => Land(LAND).is_empty && Land(LAND).type == 0));
		Assert.Null(BuildingQueue(LAND));
	}

	/// <summary>
	/// The dock's level 1 takes 360 seconds (DockUP OriginalTime), more than the free time of 300:
	/// the free finish is refused. A 5-minute speed-up item (item 2001, as QueueTimeSpeedUp sends
	/// it) takes 300 seconds off and leaves it running; then the free finish ends it.
	/// </summary>
	[Fact]
	public void FreeFinishNeedsTheTimeLeftWithinTheFreeTime()
	{
		Assert.True(GameSendMsg.SendC2SBuild(new C2SBuild { build_id = (int)BuildingType.Dock, land_id = LAND, opt_type = 0 }));
		Assert.True(Pump(() => BuildingQueue(LAND) != null));
		PBQueueTimeInfo queue = BuildingQueue(LAND);
		int endTime = queue.endTime;
		Assert.True(endTime - queue.beginTime > Game.VIPMgr.GetVIPLimit(VIPEnum.FREE_TIME));

		FreeFinish(queue);
		Assert.True(GameSendMsg.C2SQueueTimeSpeedUp(1, queue.type, queue.index, 2001, LAND.ToString(), 1));
		Assert.True(Pump(() => BuildingQueue(LAND).endTime == endTime - 300));
		Assert.Equal(0, Land(LAND).level);

		FreeFinish(BuildingQueue(LAND));
		Assert.True(Pump(() => Land(LAND).level == 1 && BuildingQueue(LAND) == null));
	}

	/// <summary>
	/// One builder: while a building queue runs, CityBuildNeedChecker reports the queue busy and
	/// the server refuses a second timed build; a gold build needs no builder.
	/// </summary>
	[Fact]
	public void OneBuilderTakesOneTimedJobAtATime()
	{
		Assert.True(CityBuildNeedChecker.CheckNeedQueueTime());
		Assert.True(GameSendMsg.SendC2SBuild(new C2SBuild { build_id = (int)BuildingType.PowerPlant, land_id = LAND, opt_type = 0 }));
		Assert.True(Pump(() => BuildingQueue(LAND) != null));
		Assert.False(CityBuildNeedChecker.CheckNeedQueueTime());

		Assert.True(GameSendMsg.SendC2SBuild(new C2SBuild { build_id = (int)BuildingType.OilRig, land_id = LAND + 1, opt_type = 0 }));
		Assert.True(GameSendMsg.SendC2SBuild(new C2SBuild { build_id = (int)BuildingType.OilRig, land_id = LAND + 2, opt_type = 1 }));
		Assert.True(Pump(() => Land(LAND + 2).level == 1));
		Assert.True(Land(LAND + 1).is_empty);
		Assert.Single(Game.QueTimeMgr.QueueTimeList.FindAll(q => q.type == (int)QueueTimeType.QUEUE_BUILDING));
	}

	/// <summary>
	/// Using a shield item (97: Arg2 the boost OTHER_UNABLEIN, Arg1 its seconds), bought first,
	/// gives the buff: the city is protected while it lasts.
	/// </summary>
	[Fact]
	public void ShieldItemProtectsTheCity()
	{
		Assert.True(GameSendMsg.C2SItemBuy(97));
		Assert.True(Pump(() => Game.ItemsMgr.ItemOwnCount(97) == 1));
		Assert.True(GameSendMsg.C2SItemUSe(97));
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
	/// The defence panel's repair (DefencePanel.AddDefenceValue) adds the GameConfig 184 amount to
	/// the wall, whose limit is the dock's (DockUP Defend); a second repair within the cooldown
	/// does nothing. The city's defence info reaches DefenceCityMgr.
	/// </summary>
	[Fact]
	public void WallRepairAddsOncePerCooldown()
	{
		Assert.True(GameSendMsg.SendC2SBuild(new C2SBuild { build_id = (int)BuildingType.Dock, land_id = LAND, opt_type = 1 }));
		Assert.True(Pump(() => Land(LAND).level == 1));
		Func<bool> defenceInfo = () =>
		{
			Game.DefenceMgr.Cur_defence_value = -1;
			return GameSendMsg.C2SCityDefence() && Pump(() => Game.DefenceMgr.Cur_defence_value >= 0);
		};
		Assert.True(defenceInfo());
		Assert.Equal(1000, Game.DefenceMgr.DefenceValue);
		Assert.Equal(0, Game.DefenceMgr.Cur_defence_value);

		for (int i = 0; i < 2; i++)
		{
			Assert.True(GameSendMsg.C2SAddDefenceValue(new C2SCityDefenceIncr { incrCount = 1 }));
			Assert.True(defenceInfo());
			Assert.Equal(200, Game.DefenceMgr.Cur_defence_value);
		}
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
	/// A guide the tutorial ends (FreshmanGuide's last step: FreshmanGuideMgr.AddGuide) is recorded
	/// at its last detail step (GuideDetail 102 of guide 1) and is done at the next enter game; a
	/// step report for the log (key -1, as the loading screens send) is no guide.
	/// </summary>
	[Fact]
	public void EndedGuideIsDoneAtTheNextEnterGame()
	{
		Assert.False(Game.FreshmanGuideMgr.ifHappendByID(1));
		Game.FreshmanGuideMgr.AddGuide(1);
		Assert.True(GameSendMsg.C2SAddNewGuide(-1, ExlField_GuideDetail.GetNewGuideID(4)));
		EnterGame("device-city-test");
		Assert.True(Game.FreshmanGuideMgr.ifHappendByID(1));
		Assert.Equal(new[] { 1 }, Game.FreshmanGuideMgr.GuidedList.ConvertAll(e => e.key));
	}
}
