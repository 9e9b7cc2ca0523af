// The events and shop jobs through the game's own request senders (GameSendMsg, as LotteryUI and
// QuestItemMgr send them) and reply handlers (GameProcessMsg), against the game server stand-in's
// events and shop part (stubs/GameServer/EventsShopHandlers): the lucky wheel, and the daily
// missions from offered to reward taken.
using System;
using System.Threading;
using GameServer;
using net_pb;
using UnityEngine;
using Xunit;

public class EventsShopTests : GameSession
{
	public EventsShopTests()
	{
		EnterGame("device-events-shop-test");
	}

	/// <summary>
	/// The lottery screen asks for the wheel: its slots land in LotteryMgr.LotteryList, its chests in
	/// BoxList, and a wheel slot built from a chest entry opens the chest panel (IsBox).
	/// </summary>
	[Fact]
	public void LotteryWheelReachesTheLotteryManager()
	{
		bool told = false;
		Singleton<Game>.Instance.LotteryInfoResp += () => told = true;
		Assert.True(GameSendMsg.C2SGetLotteryInfo());
		Assert.True(Pump(() => told && Game.LotteryMgr.BoxList.Count > 0));
		Assert.Equal(EventsShopHandlers.WHEEL_SLOTS, Game.LotteryMgr.LotteryList.Count);

		LotteryItem chest = new GameObject("slot").AddComponent<LotteryItem>();
		chest.Init(0, Game.LotteryMgr.LotteryList[EventsShopHandlers.WHEEL_CHEST_EVERY - 1]);
		Assert.True(chest.IsBox);
		chest.Init(0, Game.LotteryMgr.LotteryList[0]);
		Assert.False(chest.IsBox);
	}

	/// <summary>
	/// Daily missions: the refresh fills QuestMgr's lists by kind; starting one puts it under way;
	/// asking for its reward before it has finished changes nothing; once finished, the reward
	/// takes it off the list.
	/// </summary>
	[Fact]
	public void DailyMissionGoesFromOfferedToRewardTaken()
	{
		Assert.True(GameSendMsg.C2SDailyMissionRefresh(0, 0));
		Assert.True(Pump(() => Game.QuestMgr.dailyMissionList.Count == 2));
		Assert.Single(Game.QuestMgr.VIPMissionList);
		Assert.Single(Game.QuestMgr.AllianceMissionList);

		S2CDailyMissionInfo mission = Game.QuestMgr.dailyMissionList[0];
		Assert.Equal((int)QuestState.QUEST_STATE_INIT, mission.state);
		Assert.True(GameSendMsg.C2SDoDailyMission(mission.id, mission.type));
		Assert.True(Pump(() => Game.QuestMgr.dailyMissionList[0].state == (int)QuestState.QUEST_STATE_GIVED));

		// not finished yet: the server keeps it under way (the refresh after it shows the server's list)
		bool refreshed = false;
		Singleton<Game>.Instance.DailyMissionEvt += info => refreshed = true;
		Assert.True(GameSendMsg.C2SDeliverMission(mission.type, mission.id));
		Assert.True(GameSendMsg.C2SDailyMissionRefresh(0, 0));
		Assert.True(Pump(() => refreshed));
		Assert.Contains(Game.QuestMgr.dailyMissionList, m => m.id == mission.id && m.state == (int)QuestState.QUEST_STATE_GIVED);

		Thread.Sleep(EventsShopHandlers.MISSION_SECONDS * 1000);
		Assert.True(GameSendMsg.C2SDeliverMission(mission.type, mission.id));
		Assert.True(Pump(() => Game.QuestMgr.dailyMissionList.Count == 1));
		Assert.DoesNotContain(Game.QuestMgr.dailyMissionList, m => m.id == mission.id);
	}
}
