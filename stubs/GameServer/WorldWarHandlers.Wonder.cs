// Stands in for the game server's wonder (not rebuilt), a piece of the world part (WorldWarHandlers): one wonder
// land (type 4) at the map's centre, open to its war while the stand-in runs, shown with its holding alliance and king
// (C2S_SHOW_WONDER, C2S_GET_KING_ID); a rally to it (QijiRally) fights the holder's garrison with the stand-in's Fight
// (each garrison losing its share of the ships sunk), and a win, or an empty wonder, makes the rally's alliance the
// holder and that alliance's leader the king (title 1,
// told by S2CTitleUpdate to the new and the old king); the holder's members garrison it (QijiReinforce: the room
// left, sent home by the king or their own role); the holders in turn (the occupy record), its fights kept for their
// replays (the war videos), each role's points from them (the hp its side took), the live view's open and close.
// The king grants the titles (officials, prisoners) and takes them away: refused with the client's code for anyone
// else, for a title in its cool-down (GameConfig 85's Arg1) and for the king's own; a title given or lost is set on
// the role (its role info, its city's land) and pushed to it. Wonder(request id, body, role) gives the replies;
// SetTitle answers C2S_SET_TITLE; Rallying calls FightWonder and Garrisons.
using System;
using System.Collections.Generic;
using net_pb;
using static GameServer.Replies;

namespace GameServer
{
	public partial class WorldWarHandlers
	{
		/// <summary>The wonder's land: the map's centre (World.QijiPositionUnit, unit 513, 1025, as a land point).</summary>
		public const int WONDER_X = 256, WONDER_Y = 1025;
		/// <summary>The land type of the wonder, its id (WorldResInfo, WorldMiralceUI) and its state while its war is open (3: held or fought for; 6 would be its peace).</summary>
		public const int TYPE_WONDER = 4, WONDER_ID = 1, WONDER_WAR = 3;
		/// <summary>The garrisons the wonder holds (GameConfig 56's capacity counts their ships).</summary>
		public const int WONDER_GARRISONS = 4;
		/// <summary>The GameConfig row whose Arg1 is a title's cool-down in seconds (MiracleNameUI reads it too).</summary>
		public const int CONFIG_TITLE_CD = 85;
		/// <summary>The client's refusal of a title in its cool-down (MiracleNameUI shows it); of a grant not by the king, or of the king's title: the code of a feature not open to the role.</summary>
		public const int TITLE_IN_CD = -16026, NOT_KING = -13115;
		/// <summary>The war's live view's state while it is fought for (S2CWonderWar.waring_state).</summary>
		public const int WAR_RUNNING = 1;

		public static readonly int[] WonderRequests =
		{
			C2S_ActionEnumEnum.C2S_SHOW_WONDER,
			C2S_ActionEnumEnum.C2S_GET_KING_ID,
			C2S_ActionEnumEnum.C2S_GET_WONDER_OCCUPY_RECORD,
			C2S_ActionEnumEnum.C2S_GET_WONDER_WAR_VIDEOS,
			C2S_ActionEnumEnum.C2S_WONDER_SEE_SCORE,
			C2S_ActionEnumEnum.C2S_OPEN_WONDER_WAR,
			C2S_ActionEnumEnum.C2S_CLOSE_WONDER_WAR,
			C2S_ActionEnumEnum.C2S_WONDER_MAX_REINFORCE,
			C2S_ActionEnumEnum.C2S_SEND_WONDER_REINFORCE_HOME,
		};

		/// <summary>What the server keeps of the wonder: its land, its holders in turn, its fights and each role's points from them.</summary>
		public partial class Shared
		{
			public readonly PBRss Wonder = new PBRss { point = new PBPoint { x = WONDER_X, y = WONDER_Y }, type = TYPE_WONDER, wonderId = WONDER_ID, state = WONDER_WAR };
			public readonly S2CWonderOccupyRecords WonderHolders = new S2CWonderOccupyRecords();
			public readonly S2CVideos WonderFights = new S2CVideos();
			public readonly Dictionary<long, int> WonderPoints = new Dictionary<long, int>();
		}

		public List<KeyValuePair<int, object>> Wonder(int request, byte[] body, PBRoleInfo role)
		{
			List<KeyValuePair<int, object>> replies = new List<KeyValuePair<int, object>>();
			lock (_Lock)
			{
				PBRss wonder = _World.Wonder;
				switch (request)
				{
					case C2S_ActionEnumEnum.C2S_SHOW_WONDER:
						S2CWonderInfo info = new S2CWonderInfo { wonder = wonder, kingAllianceName = wonder.allianceName ?? string.Empty, kingAllianceTag = wonder.allianceTag ?? string.Empty };
						PBTitle king;
						if (_Titles.TryGetValue(TITLE_KING, out king))
						{
							info.king = king.roleName;
							info.kingAvatar = king.avatar;
						}
						replies.Add(Reply(S2C_ActionEnumEnum.S2CShowWonderInfo, info));
						break;
					case C2S_ActionEnumEnum.C2S_GET_KING_ID:
						replies.Add(Reply(S2C_ActionEnumEnum.S2CWorldKingID, new PBLong { value = _Titles.TryGetValue(TITLE_KING, out king) ? king.roleId : 0 }));
						break;
					case C2S_ActionEnumEnum.C2S_GET_WONDER_OCCUPY_RECORD:
						replies.Add(Reply(S2C_ActionEnumEnum.S2CMiracleOccpyRecord, _World.WonderHolders));
						break;
					case C2S_ActionEnumEnum.C2S_GET_WONDER_WAR_VIDEOS:
						replies.Add(Reply(S2C_ActionEnumEnum.S2CMiracleVideosList, _World.WonderFights));
						break;
					case C2S_ActionEnumEnum.C2S_WONDER_SEE_SCORE:
						// the role's points and the wonder's reward row
						int points;
						_World.WonderPoints.TryGetValue(role.role_id, out points);
						replies.Add(Reply(S2C_ActionEnumEnum.S2C_WONDER_SEE_SCORE, new PBIntKeyValue { key = PointsRow(points), value = points }));
						break;
					case C2S_ActionEnumEnum.C2S_OPEN_WONDER_WAR:
						// the live view: the war's state now, the last fight's attacker and winner
						S2CWonderWar war = new S2CWonderWar { waring_state = WAR_RUNNING, server_timer = NowMs(), timer = NowMs() };
						replies.Add(Reply(S2C_ActionEnumEnum.S2CMiracleWar, war));
						break;
					case C2S_ActionEnumEnum.C2S_CLOSE_WONDER_WAR:
						// the live view closed: nothing is pushed to it, so nothing to answer
						break;
					case C2S_ActionEnumEnum.C2S_WONDER_MAX_REINFORCE:
						// the room left in the holder's garrison, a grid for each garrison that may still come
						S2CPlayerMaxReinforces room = new S2CPlayerMaxReinforces { roldId = role.role_id };
						PBAlliance alliance = Alliance == null ? null : Alliance();
						for (int i = Garrison().Count; alliance != null && alliance.id == wonder.allianceId && i < WONDER_GARRISONS; i++)
						{
							room.grids.Add(new S2CGridWarShip { gridId = i + 1 });
						}
						replies.Add(Reply(S2C_ActionEnumEnum.S2CReinforceMax, room));
						break;
					case C2S_ActionEnumEnum.C2S_SEND_WONDER_REINFORCE_HOME:
						int marchId = Read<PBInt>(body).value;
						PBMarchInfo garrison = Garrison().Find(m => m.marchId == marchId);
						if (garrison != null && (garrison.roleId == role.role_id || IsKing(role)))
						{
							Home(garrison, garrison.target);
							replies.Add(Reply(S2C_ActionEnumEnum.S2CEmbassySendOneReinforces, new PBInt { value = marchId }));
						}
						break;
				}
			}
			return replies;
		}

		/// <summary>The wonder's reward row (BermudaAward, which MiracleReward shows by the id it is told): the first, 0 without the table.</summary>
		private static int PointsRow(int points)
		{
			return ExlDataMgr.BermudaAward == null || ExlDataMgr.BermudaAward.GetRowCount() == 0 ? 0 : (int)ExlDataMgr.BermudaAward.GetRowByIndex(0).GetRowField(0);
		}

		/// <summary>The garrisons staying at the wonder.</summary>
		private List<PBMarchInfo> Garrison()
		{
			return new List<PBMarchInfo>(_World.Marches.Values).FindAll(m => m.marchType == (int)WorldMarchEnum.QijiReinforce && m.state == MARCH_DEFEND);
		}

		/// <summary>A garrison stays at the wonder only while the role's alliance holds it, and as long as it has room.</summary>
		private bool Garrisons(PBMarchInfo march, PBRoleInfo role)
		{
			PBAlliance alliance = Alliance == null ? null : Alliance();
			return march.target.x == WONDER_X && march.target.y == WONDER_Y && alliance != null && alliance.id == _World.Wonder.allianceId && Garrison().Count < WONDER_GARRISONS;
		}

		private bool IsKing(PBRoleInfo role)
		{
			PBTitle king;
			return _Titles.TryGetValue(TITLE_KING, out king) && king.roleId == role.role_id;
		}

		/// <summary>
		/// A rally arriving at the wonder: held by another alliance, its garrison fights the rally (the fight kept for its replay,
		/// told to the leader, one of the war's videos, its points to each side's roles), each garrison losing its share of the
		/// ships sunk (Lost: to its role's dock's wounded; one with none left goes home); a win, or an empty
		/// wonder, makes the rally's alliance the holder (the garrison left sent home) and that alliance's leader the king, one
		/// more holder on the record.
		/// </summary>
		private void FightWonder(PBMarchInfo march, PBRoleInfo role, List<KeyValuePair<int, object>> replies)
		{
			PBRss wonder = _World.Wonder;
			PBAlliance alliance = Alliance == null ? null : Alliance();
			if (march.target.x != WONDER_X || march.target.y != WONDER_Y || alliance == null || alliance.id == wonder.allianceId)
			{
				return;
			}
			List<PBMarchInfo> garrison = Garrison();
			bool won = wonder.allianceId == 0 || garrison.Count == 0;
			if (!won)
			{
				S2CFightTeam holders = new S2CFightTeam { name = wonder.allianceName };
				AddShips(holders, garrison);
				S2CFightResult fight = Fight(Joined(march, Attacker(role, march.formationId)), holders);
				Hurt(march.formationId, fight.attaker, replies);
				// each garrison loses its share of the ships sunk, as a city's reinforcements do
				Lost(garrison, fight.defender);
				march.fightId = Keep(fight, replies);
				replies.Add(Reply(S2C_ActionEnumEnum.S2CFightScriptID, new PBArg3 { arg1 = march.fightId, arg2 = march.formationId, arg3 = fight.result.result ? 1 : 0 }));
				won = fight.result.result;
				_World.WonderFights.videos.Add(new PBAttackVideo { fightId = march.fightId, attacker = role.city_name, attackerId = role.role_id, attackerTag = alliance.tag, attackAllianceId = alliance.id, defender = wonder.allianceName, defenderTag = wonder.allianceTag, defendAllianceId = wonder.allianceId, isWin = won ? 1 : 0 });
				Points(fight.attaker, fight.defender);
				Points(fight.defender, fight.attaker);
			}
			if (!won)
			{
				return;
			}
			Garrison().ForEach(g => Home(g, g.target));
			wonder.allianceId = alliance.id;
			wonder.allianceName = alliance.name;
			wonder.allianceTag = alliance.tag;
			wonder.roleId = alliance.role_id;
			replies.Add(Reply(S2C_ActionEnumEnum.S2CWorldLandUpdate, wonder));
			Tell(role, S2C_ActionEnumEnum.S2CWorldLandUpdate, wonder);
			WorldWarHandlers leader;
			_World.Cities.TryGetValue(alliance.role_id, out leader);
			Crown(leader == null ? new PBRoleInfo { role_id = alliance.role_id, city_name = alliance.role_name } : leader._Role, replies);
			_World.WonderHolders.records.Add(new S2CWonderOccupyRecord { roleName = alliance.role_name, allianceTag = alliance.tag, occupyTime = Now() });
		}

		/// <summary>The points a side's roles earn in a fight at the wonder: the hp the other side lost.</summary>
		private void Points(S2CFightTeam side, S2CFightTeam other)
		{
			foreach (long roleId in side.roleId)
			{
				int points;
				_World.WonderPoints.TryGetValue(roleId, out points);
				_World.WonderPoints[roleId] = points + other.hp - other.currentHp;
			}
		}

		/// <summary>The king's title (title 1) goes to the role given, taken from the king before.</summary>
		private void Crown(PBRoleInfo king, List<KeyValuePair<int, object>> replies)
		{
			PBTitle old;
			if (_Titles.TryGetValue(TITLE_KING, out old))
			{
				Titled(old.roleId, 0, replies);
			}
			_Titles[TITLE_KING] = Holder(TITLE_KING, king.role_id, king.city_name, 0);
			Titled(king.role_id, TITLE_KING, replies);
		}

		/// <summary>A title's holder as the title lists show it: its name, avatar and alliance tag, and when the title may move again.</summary>
		private PBTitle Holder(int title, long roleId, string name, long cd)
		{
			PBTitle holder = new PBTitle { title = title, roleId = roleId, roleName = name, cd = cd };
			WorldWarHandlers part;
			if (_World.Cities.TryGetValue(roleId, out part))
			{
				holder.roleName = part._Role.city_name;
				holder.avatar = part._Role.avatar;
				holder.avatarCustom = part._Role.avatarCustom;
				PBAlliance alliance = part.Alliance == null ? null : part.Alliance();
				if (alliance != null)
				{
					holder.allianceTag = alliance.tag;
					holder.allianceName = alliance.name;
				}
			}
			return holder;
		}

		/// <summary>
		/// A role's title is set (0: taken away): on its role info (its attributes show it) and its city's land (told to
		/// all), and pushed to it (S2CTitleUpdate), to this role among the replies.
		/// </summary>
		private void Titled(long roleId, int title, List<KeyValuePair<int, object>> replies)
		{
			WorldWarHandlers part;
			if (!_World.Cities.TryGetValue(roleId, out part))
			{
				return;
			}
			part._Role.title = title;
			PBRss city;
			if (part._Role.point != null && _Lands.TryGetValue(Key(part._Role.point.x, part._Role.point.y), out city) && city.roleId == roleId)
			{
				city.title = title;
				Tell(part._Role, S2C_ActionEnumEnum.S2CWorldLandUpdate, city);
			}
			if (roleId == _Role.role_id)
			{
				replies.Add(Reply(S2C_ActionEnumEnum.S2CTitleUpdate, new PBInt { value = title }));
			}
			else
			{
				Push(roleId, S2C_ActionEnumEnum.S2CTitleUpdate, new PBInt { value = title });
			}
		}

		/// <summary>
		/// The king gives a title to a role (title 0 takes the role's title away): a role holds one title at most, a title
		/// moves only once its cool-down (GameConfig 85's Arg1) is over, and the king's title is not given. A grant not by
		/// the king, or of the king's title, is refused with NOT_KING, one in the cool-down with TITLE_IN_CD.
		/// </summary>
		private void SetTitle(C2SSetTitle ask, PBRoleInfo role, List<KeyValuePair<int, object>> replies)
		{
			long now = Now();
			PBTitle held;
			if (!IsKing(role) || ask.title == TITLE_KING || ask.roleId == role.role_id)
			{
				replies.Add(Reply(S2C_ActionEnumEnum.S2CErrorCode, new S2CErrorCode { code = NOT_KING }));
				return;
			}
			if (_Titles.TryGetValue(ask.title, out held) && held.cd > now)
			{
				replies.Add(Reply(S2C_ActionEnumEnum.S2CErrorCode, new S2CErrorCode { code = TITLE_IN_CD }));
				return;
			}
			foreach (PBTitle old in new List<PBTitle>(_Titles.Values))
			{
				if (old.roleId == ask.roleId || (old.title == ask.title && ask.title != 0))
				{
					_Titles.Remove(old.title);
					Titled(old.roleId, 0, replies);
				}
			}
			if (ask.title != 0)
			{
				_Titles[ask.title] = Holder(ask.title, ask.roleId, ask.roleNname, now + int.Parse(ExlField_GameConfig.GetArg1(CONFIG_TITLE_CD)));
				Titled(ask.roleId, ask.title, replies);
			}
			replies.Add(Reply(S2C_ActionEnumEnum.S2CSetTitle, new PBInt { value = ask.title }));
		}
	}
}
