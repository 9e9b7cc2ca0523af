// Stands in for the game server's world map part (not rebuilt): the lands of the map (the role's
// city, a few resource points), the role's marches. Answer(request id, body, role) gives the
// replies (reply id, message) of one request, from the request, the role and this state:
// loading an area, a land's info, teleporting the city, a march and its recall; the PVE stages
// and their fights, the power area's buildings, the replay of a kept fight.
// StandInServer sends them to the client.
using System;
using System.Collections.Generic;
using System.IO;
using net_pb;

namespace GameServer
{
	public class WorldWarHandlers
	{
		/// <summary>Where a role's city stands before it teleports (land point).</summary>
		public const int CITY_X = 256, CITY_Y = 1000;
		/// <summary>Land types of the map's buildings: a player city, a resource point.</summary>
		public const int TYPE_CITY = 5, TYPE_RESOURCE = 7;
		/// <summary>Resource points on the map: land x, land y, level.</summary>
		public static readonly int[][] RESOURCES = { new int[] { 258, 1002, 1 }, new int[] { 250, 996, 2 } };
		/// <summary>March states: moving to the target, going home.</summary>
		public const int MARCH_GO = 1, MARCH_BACK = 6;
		/// <summary>Seconds a march takes per land step.</summary>
		public const int SECONDS_PER_STEP = 10;
		/// <summary>The power area's buildings (their ids are the building types 49..53), given at level 1 when it unlocks.</summary>
		public static readonly int[] POWER_AREA_BUILDINGS = { 49, 50, 51, 52, 53 };
		/// <summary>PBArg3.arg6 of a PVE stage's fight, the value PveMissionUI listens for.</summary>
		public const int FIGHT_PVE = 33;

		public static readonly int[] Requests =
		{
			C2S_ActionEnumEnum.C2S_LOAD_WORLD_RSSES,
			C2S_ActionEnumEnum.C2S_SHOW_WORLD_RSS_INFO,
			C2S_ActionEnumEnum.C2S_TELEPORT,
			C2S_ActionEnumEnum.C2S_MARCH,
			C2S_ActionEnumEnum.C2S_MARCH_RECALL,
			C2S_ActionEnumEnum.C2S_PVE_STAGE_INFOS,
			C2S_ActionEnumEnum.C2S_PVE_STAGE_ATTACK,
			C2S_ActionEnumEnum.C2S_PECULIAR_UNLOCK,
			C2S_ActionEnumEnum.C2S_FIGHT_SCRIPT_NEW,
		};

		private readonly object _Lock = new object();
		private readonly Dictionary<long, PBRss> _Lands = new Dictionary<long, PBRss>();
		private readonly Dictionary<int, PBMarchInfo> _Marches = new Dictionary<int, PBMarchInfo>();
		private int _NextMarchId = 0;
		private readonly List<PBPVEStageInfo> _Stages = new List<PBPVEStageInfo>();
		/// <summary>The fights fought here, by fight id (from 1), kept for their replays.</summary>
		private readonly Dictionary<int, S2CFightResult> _Fights = new Dictionary<int, S2CFightResult>();
		private readonly S2CPeculiarInfo _PowerArea = new S2CPeculiarInfo();

		public WorldWarHandlers()
		{
			foreach (int[] r in RESOURCES)
			{
				PBRss res = new PBRss { point = new PBPoint { x = r[0], y = r[1] }, type = TYPE_RESOURCE, level = r[2] };
				_Lands[Key(res.point.x, res.point.y)] = res;
			}
		}

		/// <summary>Puts the role's city on the map (where it stands, else at CITY_X, CITY_Y) and gives the role its point.</summary>
		public void PlaceCity(PBRoleInfo role)
		{
			lock (_Lock)
			{
				if (role.point == null)
				{
					role.point = new PBPoint { x = CITY_X, y = CITY_Y };
				}
				_Lands[Key(role.point.x, role.point.y)] = City(role);
			}
		}

		public List<KeyValuePair<int, object>> Answer(int request, byte[] body, PBRoleInfo role)
		{
			List<KeyValuePair<int, object>> replies = new List<KeyValuePair<int, object>>();
			lock (_Lock)
			{
				switch (request)
				{
					case C2S_ActionEnumEnum.C2S_LOAD_WORLD_RSSES:
						C2SLoadWorldRss area = Read<C2SLoadWorldRss>(body);
						S2CRsses lands = new S2CRsses();
						foreach (PBRss land in _Lands.Values)
						{
							if (Math.Abs(land.point.x - area.point.x) <= area.x_offset && Math.Abs(land.point.y - area.point.y) <= area.y_offset)
							{
								lands.rsses.Add(land);
							}
						}
						lands.marches.AddRange(_Marches.Values);
						replies.Add(Reply(S2C_ActionEnumEnum.S2CWorldLandReses, lands));
						break;
					case C2S_ActionEnumEnum.C2S_SHOW_WORLD_RSS_INFO:
						PBPoint at = Read<PBPoint>(body);
						PBRss info;
						if (_Lands.TryGetValue(Key(at.x, at.y), out info))
						{
							replies.Add(Reply(S2C_ActionEnumEnum.S2CWorldLandCityInfo, info));
						}
						break;
					case C2S_ActionEnumEnum.C2S_TELEPORT:
						C2STeleport teleport = Read<C2STeleport>(body);
						if (teleport.target != null && !_Lands.ContainsKey(Key(teleport.target.x, teleport.target.y)))
						{
							if (role.point != null)
							{
								_Lands.Remove(Key(role.point.x, role.point.y));
							}
							role.point = new PBPoint { x = teleport.target.x, y = teleport.target.y };
							PBRss city = City(role);
							_Lands[Key(city.point.x, city.point.y)] = city;
							replies.Add(Reply(S2C_ActionEnumEnum.S2CTeleport, new S2CTeleport { rss = city }));
						}
						break;
					case C2S_ActionEnumEnum.C2S_MARCH:
						C2SMarch march = Read<C2SMarch>(body);
						if (march.target != null && role.point != null)
						{
							PBMarchInfo go = new PBMarchInfo
							{
								marchId = ++_NextMarchId,
								marchType = march.marchType,
								origin = new PBPoint { x = role.point.x, y = role.point.y },
								target = march.target,
								roleId = role.role_id,
								targetRoleId = march.targetRoleId,
								formationId = march.formationId,
								state = MARCH_GO,
								targetTime = Steps(role.point, march.target) * SECONDS_PER_STEP,
							};
							_Marches[go.marchId] = go;
							replies.Add(Reply(S2C_ActionEnumEnum.S2CPlayerMarchChange, go));
						}
						break;
					case C2S_ActionEnumEnum.C2S_MARCH_RECALL:
						C2SMarchRecall recall = Read<C2SMarchRecall>(body);
						PBMarchInfo back;
						if (_Marches.TryGetValue(recall.marchId, out back) && back.state == MARCH_GO)
						{
							back.state = MARCH_BACK;
							back.curTime = 0;
							replies.Add(Reply(S2C_ActionEnumEnum.S2CPlayerMarchChange, back));
						}
						break;
					case C2S_ActionEnumEnum.C2S_PVE_STAGE_INFOS:
						S2CPVEStageInfos stages = new S2CPVEStageInfos { roleId = role.role_id };
						stages.infos.AddRange(_Stages);
						replies.Add(Reply(S2C_ActionEnumEnum.S2CPVEStageInfos, stages));
						break;
					case C2S_ActionEnumEnum.C2S_PVE_STAGE_ATTACK:
						AttackStage(Read<C2SPVEStageAttack>(body), replies);
						break;
					case C2S_ActionEnumEnum.C2S_PECULIAR_UNLOCK:
						if (_PowerArea.buildInfos.Count == 0)
						{
							foreach (int id in POWER_AREA_BUILDINGS)
							{
								_PowerArea.buildInfos.Add(new PBPeculiarBuildInfo { buildId = id, buildLevel = 1 });
							}
						}
						_PowerArea.roleId = role.role_id;
						replies.Add(Reply(S2C_ActionEnumEnum.S2CPowerAreaBuildings, _PowerArea));
						break;
					case C2S_ActionEnumEnum.C2S_FIGHT_SCRIPT_NEW:
						S2CFightResult fight;
						if (_Fights.TryGetValue(Read<C2SFightScript>(body).fightScriptId, out fight))
						{
							replies.Add(Reply(S2C_ActionEnumEnum.S2CFightScript, fight));
						}
						break;
				}
			}
			return replies;
		}

		/// <summary>
		/// A stage opens once the one before it in its chapter is passed (order 1 is always open); the
		/// stand-in's fleets win every fight. The fight is kept for its replay and its id told in S2CFightScriptID.
		/// </summary>
		private void AttackStage(C2SPVEStageAttack attack, List<KeyValuePair<int, object>> replies)
		{
			if (attack.orderId > 1 && !_Stages.Exists(s => s.chapterId == attack.chapterId && s.orderId == attack.orderId - 1 && s.pass == 1))
			{
				return;
			}
			PBPVEStageInfo stage = _Stages.Find(s => s.chapterId == attack.chapterId && s.orderId == attack.orderId);
			if (stage == null)
			{
				stage = new PBPVEStageInfo { chapterId = attack.chapterId, orderId = attack.orderId };
				_Stages.Add(stage);
			}
			stage.pass = 1;
			stage.attackCount++;
			int fightId = _Fights.Count + 1;
			_Fights[fightId] = new S2CFightResult { result = new S2CFightResultShow { result = true } };
			replies.Add(Reply(S2C_ActionEnumEnum.S2CPVEStageAttack, new S2CPVEStageAttack { info = stage }));
			replies.Add(Reply(S2C_ActionEnumEnum.S2CFightScriptID, new PBArg3 { arg1 = fightId, arg3 = 1, arg6 = FIGHT_PVE }));
		}

		private static PBRss City(PBRoleInfo role)
		{
			return new PBRss { point = new PBPoint { x = role.point.x, y = role.point.y }, type = TYPE_CITY, roleId = role.role_id, roleName = role.city_name, level = role.level };
		}

		private static int Steps(PBPoint from, PBPoint to)
		{
			return Math.Max(Math.Abs(from.x - to.x), Math.Abs(from.y - to.y));
		}

		private static long Key(int x, int y)
		{
			return ((long)x << 32) | (uint)y;
		}

		private static KeyValuePair<int, object> Reply(int id, object message)
		{
			return new KeyValuePair<int, object>(id, message);
		}

		private static T Read<T>(byte[] body)
		{
			return ProtoBuf.Serializer.Deserialize<T>(new MemoryStream(body));
		}
	}
}
