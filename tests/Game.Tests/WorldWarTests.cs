// The world map's jobs through the game's own request senders (GameSendMsg) and reply handlers
// (GameProcessMsg, the World of the main scene, MyMarchListMgr), against the game server
// stand-in's world part (stubs/GameServer/WorldWarHandlers): view an area, march to a resource
// point and recall it, teleport the city.
using System;
using System.Threading;
using GameServer;
using net_pb;
using UnityEngine;
using Xunit;

public class WorldWarTests : GameSession
{
	private readonly GameObject _WorldObj;

	public WorldWarTests()
	{
		// as the start does before the login (the version the auth request sends)
		EnterGame("device-world-test");
		// the world map object of the main scene, as the scene would hold it
		_WorldObj = new GameObject("World");
		_WorldObj.AddComponent<World>();
	}

	public override void Dispose()
	{
		UnityEngine.Object.DestroyImmediate(_WorldObj);
		base.Dispose();
	}

	private static PBPoint MyCity()
	{
		return Singleton<Game>.Instance.ClientRoleInfo.point;
	}

	private static WorldLandData Land(int landX, int landY)
	{
		WorldUnit unit = World.TransformLandToUnit(landX, landY);
		return World.Instance.GetWorldLandData(unit.x, unit.y, false);
	}

	/// <summary>
	/// Viewing an area (World.DisplayWorld, as moving the map does) loads the lands around the view:
	/// the own city and the resource points near it become the world map's lands.
	/// </summary>
	[Fact]
	public void ViewingAnAreaLoadsItsLands()
	{
		Assert.NotNull(MyCity());
		World.Instance.GotoMyPosition();
		Assert.True(Pump(() => Land(MyCity().x, MyCity().y) != null && Land(MyCity().x, MyCity().y).res != null));
		Assert.Equal(Singleton<Game>.Instance.ClientRoleInfo.role_id, Land(MyCity().x, MyCity().y).res.roleId);
		int[] r = WorldWarHandlers.RESOURCES[0];
		Assert.True(Pump(() => Land(r[0], r[1]) != null && Land(r[0], r[1]).res != null));
		Assert.Equal(WorldWarHandlers.TYPE_RESOURCE, Land(r[0], r[1]).res.type);
	}

	/// <summary>
	/// A march to a resource point (GameSendMsg.C2SMarch with the point's cell, as the land's
	/// occupy button sends it) becomes the role's march; recalling it turns it home.
	/// </summary>
	[Fact]
	public void MarchToAResourcePointThenRecall()
	{
		int[] r = WorldWarHandlers.RESOURCES[0];
		WorldUnit unit = World.TransformLandToUnit(r[0], r[1]);
		Assert.True(GameSendMsg.C2SMarch(WorldMarchEnum.OccupyRes, unit.x, unit.y, 0, 0));
		Assert.True(Pump(() => Game.MyMarchListMgr.MyBattleMarchInfoList.Count == 1));
		PBMarchInfo march = new System.Collections.Generic.List<PBMarchInfo>(Game.MyMarchListMgr.MyBattleMarchInfoList.Values)[0];
		Assert.Equal(r[0], march.target.x);
		Assert.Equal(r[1], march.target.y);
		Assert.Equal(WorldWarHandlers.MARCH_GO, march.state);

		Assert.True(GameSendMsg.C2SRecall(march.marchId, r[0], r[1], 0f, 0f));
		Assert.True(Pump(() => Game.MyMarchListMgr.MyBattleMarchInfoList[march.marchId].state == WorldWarHandlers.MARCH_BACK));
	}

	/// <summary>
	/// Teleporting to a free land moves the city there; a land that a building holds is refused.
	/// </summary>
	[Fact]
	public void TeleportMovesTheCityToAFreeLandOnly()
	{
		int[] r = WorldWarHandlers.RESOURCES[1];
		PBPoint before = MyCity();
		Assert.True(GameSendMsg.C2STeleport(r[0], r[1]));
		Assert.False(Pump(() => MyCity().x != before.x || MyCity().y != before.y));

		Assert.True(GameSendMsg.C2STeleport(before.x + 4, before.y + 6));
		Assert.True(Pump(() => MyCity().x == before.x + 4 && MyCity().y == before.y + 6));
	}

	/// <summary>
	/// Attacks a PVE stage as the fleet screen does (GameSendMsg.C2SPVEStageAttack) and gives the
	/// fight id the server tells through S2CFightScriptID, or null when no fight comes.
	/// </summary>
	private static PBArg3 AttackStage(int chapterId, int orderId)
	{
		PBArg3 fight = null;
		Game.OnS2CFightScriptID told = info => fight = info;
		Singleton<Game>.Instance.S2CFightScriptID += told;
		try
		{
			Assert.True(GameSendMsg.C2SPVEStageAttack(new C2SPVEStageAttack { roleId = Singleton<Game>.Instance.ClientRoleInfo.role_id, chapterId = chapterId, orderId = orderId }));
			Pump(() => fight != null);
			return fight;
		}
		finally
		{
			Singleton<Game>.Instance.S2CFightScriptID -= told;
		}
	}

	/// <summary>
	/// A PVE stage opens once the one before it is passed: attacking it first is refused; the first
	/// stage's fight is won and PveMgr holds the stage as passed.
	/// </summary>
	[Fact]
	public void PveStagesOpenInOrder()
	{
		Assert.Null(AttackStage(1, 2));
		PBArg3 fight = AttackStage(1, 1);
		Assert.NotNull(fight);
		Assert.Equal(1, fight.arg3);
		Assert.Equal(WorldWarHandlers.FIGHT_PVE, fight.arg6);
		PBPVEStageInfo stage = Game.PveMgr.PVEStageInfo.Find(s => s.chapterId == 1 && s.orderId == 1);
		Assert.Equal(1, stage.pass);

		Game.PveMgr.PVEStageInfo = new System.Collections.Generic.List<PBPVEStageInfo>();
		Assert.True(GameSendMsg.C2SPVEStageInfos(Singleton<Game>.Instance.ClientRoleInfo.role_id));
		Assert.True(Pump(() => Game.PveMgr.PVEStageInfo.Count == 1 && Game.PveMgr.PVEStageInfo[0].attackCount == 1));
	}

	/// <summary>
	/// Unlocking the power area (as the city's power area building does) gives PowerAreaMgr its
	/// buildings at level 1.
	/// </summary>
	[Fact]
	public void UnlockingThePowerAreaGivesItsBuildings()
	{
		Assert.True(GameSendMsg.C2SUnlockPowerArea());
		Assert.True(Pump(() => Game.PowerAreaMgr.BuildingList.Count == WorldWarHandlers.POWER_AREA_BUILDINGS.Length));
		Assert.Equal(1, Game.PowerAreaMgr.GetBuildingInfo((int)BuildingType.PowerArea_CommandCenter).buildLevel);
	}

	/// <summary>
	/// A battle report's replay (GameSendMsg.C2SFightScriptNew with the report's fight id, as the
	/// mail's replay button sends it) brings the kept fight back as the game's fight result.
	/// </summary>
	[Fact]
	public void ReplayingAFightBringsItsResultBack()
	{
		PBArg3 fight = AttackStage(1, 1);
		Assert.NotNull(fight);
		Game.S2CFightResult = null;
		Assert.True(GameSendMsg.C2SFightScriptNew(Singleton<Game>.Instance.LastLoginServerId, fight.arg1));
		Assert.True(Pump(() => Game.S2CFightResult != null));
		Assert.True(Game.S2CFightResult.result.result);
	}
}
