// The city's jobs through the game's own request senders (GameSendMsg, GMCommon, the GM panel's
// GmTypeBean) and reply handlers (GameProcessMsg), against the game server stand-in's city part
// (stubs/GameServer/CityUiHandlers): build, speed-up, free finish, upgrade and removal of a
// building, the one builder's queue, its finish with gold, a buff from an item, the city defence's
// repair, a burning wall put out, a GM command from the GmCmd table, a tutorial step, the weak
// guide's steps (WorldUIMain) on the city's screen objects.
using System;
using System.Threading;
using GameServer;
using net_pb;
using UnityEngine;
using Xunit;

public class CityTests : GameSession
{
	private const int LAND = 3;

	// what gold buys needs the role's gold: once StandInServer passes the role to the city's
	// answers (c.Role), the tests that pay run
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
	/// The queue's finish button (QueueTimeBuildList.ClickFinishBtnSure) buys the rest of the dock's
	/// 360 seconds: two 5-minute items' worth (ItemInstantCost: 2 × 50 gold) at the
	/// AccelerateDiscounts half price, plus a building queue's GameConfig 1001 charge of 20.
	/// </summary>
	[Fact]
	public void FinishButtonBuysTheRestOfAQueueWithGold()
	{
		long gold = Singleton<Game>.Instance.ClientRoleInfo.gold;
		Assert.True(GameSendMsg.SendC2SBuild(new C2SBuild { build_id = (int)BuildingType.Dock, land_id = LAND, opt_type = 0 }));
		Assert.True(Pump(() => BuildingQueue(LAND) != null));
		Assert.True(GameSendMsg.QueueTimeBuyOver(BuildingQueue(LAND).index, BuildingQueue(LAND).type));
		Assert.True(Pump(() => Land(LAND).level == 1 && BuildingQueue(LAND) == null));
		Assert.Equal(gold - 70, Singleton<Game>.Instance.ClientRoleInfo.gold);
	}

	/// <summary>
	/// With its gold spent on two shields (item 97, 500 gold each), the role cannot pay the dock's
	/// 70: the queue runs on.
	/// </summary>
	[Fact]
	public void FinishWithoutEnoughGoldLeavesTheQueueRunning()
	{
		Assert.True(GameSendMsg.C2SItemBuy(97) && GameSendMsg.C2SItemBuy(97));
		Assert.True(Pump(() => Game.ItemsMgr.ItemOwnCount(97) == 2));
		long gold = Singleton<Game>.Instance.ClientRoleInfo.gold;
		Assert.True(gold < 70);
		Assert.True(GameSendMsg.SendC2SBuild(new C2SBuild { build_id = (int)BuildingType.Dock, land_id = LAND, opt_type = 0 }));
		Assert.True(Pump(() => BuildingQueue(LAND) != null));

		Assert.True(GameSendMsg.QueueTimeBuyOver(BuildingQueue(LAND).index, BuildingQueue(LAND).type));
		// the defence info answered after it shows the refusal was taken
		Game.DefenceMgr.Cur_defence_value = -1;
		Assert.True(GameSendMsg.C2SCityDefence());
		Assert.True(Pump(() => Game.DefenceMgr.Cur_defence_value >= 0));
		Assert.NotNull(BuildingQueue(LAND));
		Assert.Equal(0, Land(LAND).level);
		Assert.Equal(gold, Singleton<Game>.Instance.ClientRoleInfo.gold);
	}

	/// <summary>
	/// A lost defence sets the wall on fire (the GM command line's "burn", as ChatWindow sends
	/// "!burn"), for GameConfig 184's 1800 seconds. The defence panel's put-out button
	/// (DefencePanel.DestroyBurning) pays its 100 gold and the fire is out, also for the server.
	/// </summary>
	[Fact]
	public void PutOutButtonEndsTheWallsFireForGold()
	{
		long gold = Singleton<Game>.Instance.ClientRoleInfo.gold;
		Assert.True(GMCommon.Execute("burn"));
		Assert.True(Pump(() => Game.DefenceMgr.IsBurning));
		Assert.Equal(1800, Game.DefenceMgr.BurningTime);

		GameObject screen = StandInScene.CreateRoot("DefencePanel", 1, typeof(DefencePanel));
		screen.SetActive(true);
		try
		{
			screen.GetComponent<DefencePanel>().DestroyBurning();
			Assert.True(Pump(() => !Game.DefenceMgr.IsBurning));
			Assert.Equal(gold - 100, Singleton<Game>.Instance.ClientRoleInfo.gold);
			Game.DefenceMgr.IsBurning = true;
			Assert.True(GameSendMsg.C2SCityDefence());
			Assert.True(Pump(() => !Game.DefenceMgr.IsBurning));
		}
		finally
		{
			screen.SetActive(false);
		}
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
	/// The city's main screen (WorldUIMain, which runs the weak guide) and quest bar (AjustQuest,
	/// whose recommended quest names the guide's steps), with the quests as LoginMain lists them,
	/// the given buttons of the screens, and the guide's finger prefab (WeakGuide), the scene and
	/// prefabs' objects as blank placeholders. Taken down after the test.
	/// </summary>
	private static void WithWeakGuideScene(Action<Func<GameObject, WeakGuide>> test, params string[] buttons)
	{
		Game.QuestMgr.Clear();
		Game.QuestMgr.InitEmpireQuestList();
		GameObject finger = StandInScene.CreateRoot("WeakGuide", 1, typeof(WeakGuide));
		finger.SetActive(true);
		GameAssetCache.CachePrefabs["Prefabs/FreshmanGuide/WeakGuide"] = finger;
		GameObject main = StandInScene.CreateRoot("WorldUIMain", 1, typeof(WorldUIMain));
		GameObject quest = StandInScene.CreateRoot("AjustQuest", 1, typeof(AjustQuest));
		main.SetActive(true);
		quest.SetActive(true);
		GameObject[] objects = Array.ConvertAll(buttons, name => new GameObject(name));
		Array.ForEach(objects, button => button.AddComponent<BoxCollider>());
		try
		{
			// the finger shown on a button once the guide's delay (Invoke) has run
			test(button =>
			{
				for (int i = 0; i < 30; i++)
				{
					StandInPlayer.Frame();
				}
				WeakGuide shown = button.GetComponentInChildren<WeakGuide>();
				return shown != null && shown.gameObject.activeSelf ? shown : null;
			});
		}
		finally
		{
			GameAssetCache.CachePrefabs.Remove("Prefabs/FreshmanGuide/WeakGuide");
			Array.ForEach(new[] { main, quest, finger }, UnityEngine.Object.DestroyImmediate);
			Array.ForEach(objects, UnityEngine.Object.DestroyImmediate);
		}
	}

	/// <summary>
	/// The recommended quest (1004, the first by Sort) guides to the aircraft factory (Referralguide
	/// 9) by the weak-guide steps 11|12|13. A click on the factory (CityBuildingText) shows the first
	/// step's finger on its button, sized by the step's Xscale and Yscale; pressing that button
	/// (AirPlaneUI.ClickUpgrade) ends the step and, with no building queue, moves the finger to the
	/// second step's button, turned over on "5MakeBtn".
	/// </summary>
	[Fact]
	public void WeakGuideStepsFollowTheRecommendedQuest()
	{
		WithWeakGuideScene(fingerOn =>
		{
			Assert.Equal(1004, AjustQuest.Instance.RecommonedID);
			WorldUIMain.WeakGuideBuildingID = (int)BuildingType.AircraftFactory;
			WorldUIMain.Instance.OpenWeakGuide();
			WeakGuide first = fingerOn(GameObject.Find("4UpBtn"));
			Assert.NotNull(first);
			Assert.Equal(150, first.Toushi.width);
			Assert.Equal(80, first.Toushi.height);
			Assert.False(first.WeakGuideEffect.activeSelf);

			WorldUIMain.Instance.HideForUpAirFactury();
			WorldUIMain.Instance.OpenSecondWeakGuide();
			Assert.Null(fingerOn(GameObject.Find("4UpBtn")));
			WeakGuide second = fingerOn(GameObject.Find("5MakeBtn"));
			Assert.Same(first, second);
			Assert.Equal(-1f, second.transform.localScale.y);
		}, "4UpBtn", "5MakeBtn");
	}

	/// <summary>
	/// A click on a building other than the quest's shows no finger. While the carrier base or the
	/// radar is being built (a building queue from the server), the guide goes straight to the
	/// third step, the queue's.
	/// </summary>
	[Fact]
	public void WeakGuideSkipsToTheQueueStepWhileTheRadarIsBuilt()
	{
		WithWeakGuideScene(fingerOn =>
		{
			WorldUIMain.WeakGuideBuildingID = (int)BuildingType.PowerPlant;
			WorldUIMain.Instance.OpenWeakGuide();
			Assert.Null(fingerOn(GameObject.Find("QueueSpeedUpBtn")));
			Assert.Null(fingerOn(GameObject.Find("4UpBtn")));

			Assert.True(GameSendMsg.SendC2SBuild(new C2SBuild { build_id = (int)BuildingType.Radar, land_id = LAND, opt_type = 0 }));
			Assert.True(Pump(() => BuildingQueue(LAND) != null));
			WorldUIMain.WeakGuideBuildingID = (int)BuildingType.AircraftFactory;
			WorldUIMain.Instance.OpenWeakGuide();
			Assert.Null(fingerOn(GameObject.Find("4UpBtn")));
			Assert.NotNull(fingerOn(GameObject.Find("QueueSpeedUpBtn")));
		}, "4UpBtn", "QueueSpeedUpBtn");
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
