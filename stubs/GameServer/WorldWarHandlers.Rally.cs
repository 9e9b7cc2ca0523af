// Stands in for the game server's rallies and reinforcements (not rebuilt), a piece of the world part
// (WorldWarHandlers) that keeps the marches: a rally (on a city, a pirate or the wonder) waits at its leader's
// city for the time chosen while the members' joins march there and wait with it, then sails as one and fights
// on arrival as the single march does, the joined ships on its side, and each goes home; a rally is cancelled
// (all home) by its leader. A reinforcement stays at the ally's city and joins its defence in a city fight until
// it is sent home; it loses its share of the ships its side lost there (as a rally's join does: to its role's
// dock's wounded), and one with none left goes home. A join's or a reinforcement's ships, the barracks' (refused
// beyond them), are out of the barracks while away; those left go back when it comes home. A fight's sides by role (Team): its leader's ships
// and those of each march beside it, all told and sunk, for the battle report.
// Answered here: a rally's troops, its marches and the room left in it, the rally a join waits
// in, the cancel; the embassy's list of the reinforcements in a city, sending one or all home; the alliance's
// war hall (the members' rallies, the others' rallies on the members' cities with the reinforcements there) and
// a member's defence before a reinforcement (its formation on alert and the carrier leading it). Rally(request id, body, role) gives the replies; MoveOn, FightCity,
// FightPirate and FightWonder call Rallying, Joined, Defence and Lost.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using net_pb;
using static GameServer.Replies;

namespace GameServer
{
	public partial class WorldWarHandlers
	{
		/// <summary>March states: waiting in a rally at its leader's city, staying as a reinforcement (WorldMarchStateEnum).</summary>
		public const int MARCH_RALLY = 7, MARCH_DEFEND = 8;
		/// <summary>How many joins a rally takes besides its leader (S2CCanRallies.canRallyNum).</summary>
		public const int RALLY_JOINS = 4;
		/// <summary>The troops (grids of a formation) a rally's joins and a city's reinforcements hold, as the war hall shows them (times 6).</summary>
		public const int RALLY_CAPACITY = 9, REINFORCE_CAPACITY = 9;
		/// <summary>A formation's grids (1..9) that a side's ships stand on.</summary>
		public const int GRIDS = 9;
		/// <summary>Cue: too few warships (the client's own, shown when the barracks hold none to fill a screen's grids).</summary>
		public const int TOO_FEW_SHIPS = -120023;

		/// <summary>What a side of a fight held besides its members: the marches beside its leader (their ships as they came) and its result.</summary>
		private class SideShares
		{
			public readonly List<PBMarchInfo> Helpers = new List<PBMarchInfo>();
			public S2CFightReward Result;
		}

		/// <summary>The role's carriers (the fleet part's): the one leading its formation on alert is shown to a member reinforcing its city.</summary>
		public Func<S2CRoleAirCraftCarrier> Carriers;

		/// <summary>The sides of the fights fought (Fight, AddShips), kept while their fight is.</summary>
		private static readonly ConditionalWeakTable<S2CFightTeam, SideShares> _Sides = new ConditionalWeakTable<S2CFightTeam, SideShares>();

		public static readonly int[] RallyRequests =
		{
			C2S_ActionEnumEnum.C2S_GET_RALLY_ORIGIN,
			C2S_ActionEnumEnum.C2S_GET_RALLY_TROOPS,
			C2S_ActionEnumEnum.C2S_RALLY_MARCHES,
			C2S_ActionEnumEnum.C2S_PLAYER_MAX_RALLY,
			C2S_ActionEnumEnum.C2S_MARCH_RALLY_CANCEL,
			C2S_ActionEnumEnum.C2S_PLAYER_REINFORCES,
			C2S_ActionEnumEnum.C2S_SEND_REINFORCE_HOME,
			C2S_ActionEnumEnum.C2S_SEND_ALL_REINFORCES_HOME,
			C2S_ActionEnumEnum.C2S_ALLIANCE_MARCHES,
			C2S_ActionEnumEnum.C2S_ALLIANCE_MEMBER_DEFEND,
		};

		private static bool IsRally(int type)
		{
			return type == (int)WorldMarchEnum.CityRally || type == (int)WorldMarchEnum.QijiRally || type == (int)WorldMarchEnum.PVERally;
		}

		private static bool IsJoin(int type)
		{
			return type == (int)WorldMarchEnum.CityRallyJoin || type == (int)WorldMarchEnum.QijiRallyJoin || type == (int)WorldMarchEnum.PVERallyJoin;
		}

		private static bool IsDefend(int type)
		{
			return type == (int)WorldMarchEnum.Reinforce || type == (int)WorldMarchEnum.QijiReinforce;
		}

		public List<KeyValuePair<int, object>> Rally(int request, byte[] body, PBRoleInfo role)
		{
			List<KeyValuePair<int, object>> replies = new List<KeyValuePair<int, object>>();
			lock (_Lock)
			{
				switch (request)
				{
					case C2S_ActionEnumEnum.C2S_GET_RALLY_ORIGIN:
					case C2S_ActionEnumEnum.C2S_RALLY_MARCHES:
						// the rally's leader and the joins with it
						S2CAllianceMarches rally = new S2CAllianceMarches();
						PBMarchInfo leader = Leader(Read<PBInt>(body).value);
						if (leader != null)
						{
							rally.rally_marches.Add(leader);
							rally.rally_troops.Add(new PBIntKeyValue { key = leader.marchId, value = Troops(Joins(leader)) });
							if (request == C2S_ActionEnumEnum.C2S_RALLY_MARCHES)
							{
								rally.rally_marches.AddRange(Joins(leader));
							}
						}
						replies.Add(Reply(S2C_ActionEnumEnum.S2CHallOfWarAllianceMarches, rally));
						break;
					case C2S_ActionEnumEnum.C2S_GET_RALLY_TROOPS:
						// the rally's ships: its leader's and its joins', by ship
						PBMarchInfo troops = Leader(Read<PBInt>(body).value);
						if (troops != null)
						{
							PBMarchInfo all = ProtoBuf.Serializer.DeepClone(troops);
							Joins(troops).ForEach(j => j.troop.ForEach(t => AddTroop(all.troop, t)));
							replies.Add(Reply(S2C_ActionEnumEnum.S2CGetRallyTroops, all));
						}
						break;
					case C2S_ActionEnumEnum.C2S_PLAYER_MAX_RALLY:
						PBMarchInfo room = Leader(Read<PBInt>(body).value);
						if (room != null)
						{
							replies.Add(Reply(S2C_ActionEnumEnum.S2CMaxRallyCount, new S2CCanRallies { point = room.origin, rallyId = room.rallyId, rallyType = room.marchType, canRallyNum = Math.Max(0, RALLY_JOINS - Joins(room).Count) }));
						}
						break;
					case C2S_ActionEnumEnum.C2S_MARCH_RALLY_CANCEL:
						// the leader's rally still waiting: it and the joins waiting with it go home (those under way turn home on arrival)
						PBMarchInfo cancelled = Leader(Read<PBInt>(body).value);
						if (cancelled != null && cancelled.roleId == role.role_id && cancelled.state == MARCH_RALLY)
						{
							foreach (PBMarchInfo join in Joins(cancelled))
							{
								if (join.state == MARCH_RALLY)
								{
									Home(join, join.target);
								}
							}
							Start(cancelled, MARCH_BACK, 0);
							Changed(cancelled, role, replies);
						}
						break;
					case C2S_ActionEnumEnum.C2S_PLAYER_REINFORCES:
						S2CMarches reinforces = new S2CMarches();
						reinforces.marches.AddRange(Reinforces(Read<PBPoint>(body)));
						replies.Add(Reply(S2C_ActionEnumEnum.S2CEmbassyPlayerReinforces, reinforces));
						break;
					case C2S_ActionEnumEnum.C2S_SEND_REINFORCE_HOME:
						int sent = Read<PBInt>(body).value;
						PBMarchInfo one = role.point == null ? null : Reinforces(role.point).Find(m => m.marchId == sent);
						if (one != null)
						{
							Home(one, one.target);
							replies.Add(Reply(S2C_ActionEnumEnum.S2CEmbassySendOneReinforces, new PBInt { value = sent }));
						}
						break;
					case C2S_ActionEnumEnum.C2S_SEND_ALL_REINFORCES_HOME:
						if (role.point != null)
						{
							Reinforces(role.point).ForEach(m => Home(m, m.target));
						}
						replies.Add(Reply(S2C_ActionEnumEnum.S2CEmbassySendAllReinforces, new PBInt()));
						break;
					case C2S_ActionEnumEnum.C2S_ALLIANCE_MARCHES:
						replies.Add(Reply(S2C_ActionEnumEnum.S2CHallOfWarAllianceMarches, WarHall()));
						break;
					case C2S_ActionEnumEnum.C2S_ALLIANCE_MEMBER_DEFEND:
						// a member's city before a reinforcement: where it stands, its defence and the reinforcements there, by march
						long member = Read<PBLong>(body).value;
						WorldWarHandlers defended;
						if (_World.Cities.TryGetValue(member, out defended) && defended._Role.point != null)
						{
							S2CDefendWarshipFormation defence = new S2CDefendWarshipFormation { roleId = member, defendPoint = defended._Role.point, prepareCapacity = REINFORCE_CAPACITY, reinforceCapacity = REINFORCE_CAPACITY };
							// its formation on alert, whose grids a reinforcement fills, and the carrier leading it
							defence.defendWarShipFormation = defended.Formation(FleetHandlers.ALERT_FORMATION);
							defence.aircraftCarrier = defended.LeadCarrier(defence.defendWarShipFormation);
							Reinforces(defended._Role.point).ForEach(m => defence.prepare.Add(new PBIntKeyValue { key = m.marchId, value = Troops(new List<PBMarchInfo> { m }) }));
							replies.Add(Reply(S2C_ActionEnumEnum.S2CDefendWarshipInformation, defence));
						}
						break;
				}
			}
			return replies;
		}

		/// <summary>
		/// A join or a reinforcement asks for ships of the barracks (its screen, RallyDefendInfo or WorldSupportArmyUI, counts
		/// them there): more than the barracks hold (the fleet part's) is refused with the client's code of too few warships.
		/// </summary>
		private bool Held(C2SMarch march, List<KeyValuePair<int, object>> replies)
		{
			if (!IsJoin(march.marchType) && !IsDefend(march.marchType) || Barracks == null)
			{
				return true;
			}
			List<S2CTroopInfo> held = Barracks().troops;
			if (Chosen(march).TrueForAll(a => held.Exists(t => t.id == a.key && t.count >= a.value)))
			{
				return true;
			}
			replies.Add(Reply(S2C_ActionEnumEnum.S2CErrorCode, new S2CErrorCode { code = TOO_FEW_SHIPS }));
			return false;
		}

		/// <summary>
		/// A march just sent (C2S_MARCH), its leader and alliance named for the war hall: a join or reinforcement carries the ships its screen chose (grid, ship, count),
		/// out of the barracks while away (ShipsAway, the barracks' updates told);
		/// a rally carries its formation's, the grids holding them (grid, ship) those its joins fill, and waits at the city for the time chosen, its leader's march id its rally id.
		/// </summary>
		private void Rallied(PBMarchInfo go, C2SMarch march, PBRoleInfo role, List<KeyValuePair<int, object>> replies)
		{
			if (!IsRally(go.marchType) && !IsJoin(go.marchType) && !IsDefend(go.marchType))
			{
				return;
			}
			go.heroName = role.city_name;
			go.avatar = role.avatar;
			PBAlliance alliance = Alliance == null ? null : Alliance();
			if (alliance != null)
			{
				go.originAllianceId = alliance.id;
				go.originAllianceTag = alliance.tag;
			}
			Chosen(march).ForEach(t => AddTroop(go.troop, t));
			if (IsJoin(go.marchType))
			{
				go.rallyId = march.rallyId;
			}
			if (!IsRally(go.marchType))
			{
				if (ShipsAway != null)
				{
					go.troop.ForEach(t => replies.AddRange(ShipsAway(t.key, -t.value)));
				}
				return;
			}
			S2CWarShipFormation formation = Formation(go.formationId);
			if (formation != null)
			{
				// its ships, and the grids holding them that a join fills (RallyDefendInfo's slots): grid, warship
				foreach (S2CGridWarShip grid in formation.ship.FindAll(g => g.warShipId > 0 && g.num > 0))
				{
					AddTroop(go.troop, new PBIntKeyValue { key = grid.warShipId, value = grid.num });
					go.ship.Add(new PBIntKeyValue { key = grid.gridId, value = grid.warShipId });
				}
			}
			PBRss target;
			if (_Lands.TryGetValue(Key(go.target.x, go.target.y), out target))
			{
				go.targetRoleName = target.roleName;
				go.targetAllianceId = target.allianceId;
				go.targetAllianceTag = target.allianceTag;
			}
			go.rallyId = go.marchId;
			go.command = GRIDS;
			go.rallyTroopCapacity = RALLY_CAPACITY;
			Start(go, MARCH_RALLY, march.rallyTime);
		}

		/// <summary>
		/// A rally, a join or a reinforcement whose time ran out (MoveOn): a rally waiting sails with the joins waiting
		/// with it; a rally arriving fights there, its joins' ships on its side, and each goes home; a join arriving at
		/// a rally still waiting waits with it (else it turns home); a reinforcement arriving stays. False for any other march.
		/// </summary>
		private bool Rallying(PBMarchInfo march, PBRoleInfo role, List<KeyValuePair<int, object>> replies)
		{
			if (IsRally(march.marchType) && march.state == MARCH_RALLY)
			{
				float seconds = MarchSeconds(march.origin, march.target);
				foreach (PBMarchInfo join in Joins(march).FindAll(j => j.state == MARCH_RALLY))
				{
					// it moves with the rally, whose arrival moves it on
					join.origin = march.origin;
					join.target = march.target;
					WorldWarHandlers part = _World.Cities[join.roleId];
					part.Start(join, MARCH_GO, seconds);
					part._MarchEnds.Remove(join.marchId);
					part.Told(join);
				}
				Start(march, MARCH_GO, seconds);
				Changed(march, role, replies);
				return true;
			}
			if (IsRally(march.marchType) && march.state == MARCH_GO)
			{
				if (march.marchType == (int)WorldMarchEnum.CityRally)
				{
					FightCity(march, role, replies);
				}
				else if (march.marchType == (int)WorldMarchEnum.PVERally)
				{
					FightPirate(march, role, replies);
				}
				else
				{
					FightWonder(march, role, replies);
				}
				S2CFightResult fight;
				foreach (PBMarchInfo join in Sailing(march))
				{
					// each joined carrier loses its share, as the leader's does, and the join its share of the ships sunk
					WorldWarHandlers part = _World.Cities[join.roleId];
					if (_Fights.TryGetValue(march.fightId, out fight))
					{
						List<KeyValuePair<int, object>> hurt = new List<KeyValuePair<int, object>>();
						part.Hurt(join.formationId, fight.attaker, hurt);
						hurt.ForEach(h => Push(join.roleId, h.Key, h.Value));
						Sink(join, fight.attaker);
					}
					join.origin = part._Role.point;
					Home(join, march.target);
				}
				Start(march, MARCH_BACK, MarchSeconds(march.origin, march.target));
				Changed(march, role, replies);
				return true;
			}
			if (IsJoin(march.marchType) && march.state == MARCH_GO)
			{
				PBMarchInfo leader = Leader(march.rallyId);
				if (leader == null || leader.state != MARCH_RALLY || Joins(leader).FindAll(j => j.state == MARCH_RALLY).Count >= RALLY_JOINS)
				{
					return false;
				}
				Stay(march, MARCH_RALLY, role, replies);
				return true;
			}
			if (IsDefend(march.marchType) && march.state == MARCH_GO)
			{
				// a garrison stays only at its alliance's wonder
				if (march.marchType == (int)WorldMarchEnum.QijiReinforce && !Garrisons(march, role))
				{
					return false;
				}
				Stay(march, MARCH_DEFEND, role, replies);
				return true;
			}
			return false;
		}

		/// <summary>The carrier leading a formation of the role's (the fleet part's), else its first; null without one.</summary>
		private S2CAirCraftCarrierMini LeadCarrier(S2CWarShipFormation formation)
		{
			List<S2CAirCraftCarrier> carriers = Carriers == null ? new List<S2CAirCraftCarrier>() : Carriers().airCraftCarrier;
			S2CAirCraftCarrier lead = carriers.Find(c => formation != null && c.produceId == formation.airCraft) ?? (carriers.Count > 0 ? carriers[0] : null);
			return lead == null ? null : new S2CAirCraftCarrierMini { infoId = lead.infoId, level = lead.level, currentHp = lead.currentHp, maxHp = lead.maxHp, colorQuality = lead.colorQuality };
		}

		/// <summary>A march that stays where it arrived, until something sends it on (no time of its own).</summary>
		private void Stay(PBMarchInfo march, int state, PBRoleInfo role, List<KeyValuePair<int, object>> replies)
		{
			march.state = state;
			march.curTime = 0;
			march.targetTime = 0;
			_MarchEnds.Remove(march.marchId);
			Changed(march, role, replies);
		}

		/// <summary>A march of any role goes home from where it stands (its own part moves it on and tells its role).</summary>
		private void Home(PBMarchInfo march, PBPoint from)
		{
			WorldWarHandlers part = _World.Cities[march.roleId];
			march.target = from;
			part.Start(march, MARCH_BACK, MarchSeconds(march.origin, from));
			part.Told(march);
		}

		/// <summary>A change of this part's march, pushed to its role and told to the others.</summary>
		private void Told(PBMarchInfo march)
		{
			List<KeyValuePair<int, object>> told = new List<KeyValuePair<int, object>>();
			Changed(march, _Role, told);
			told.ForEach(t => Push(march.roleId, t.Key, t.Value));
		}

		/// <summary>The leading march of a rally (any role's), by rally id; null when it is gone.</summary>
		private PBMarchInfo Leader(int rallyId)
		{
			foreach (PBMarchInfo march in _World.Marches.Values)
			{
				if (rallyId > 0 && march.rallyId == rallyId && IsRally(march.marchType))
				{
					return march;
				}
			}
			return null;
		}

		/// <summary>The joins of a rally, under way, waiting with it or sailing with it (not those going home).</summary>
		private List<PBMarchInfo> Joins(PBMarchInfo leader)
		{
			return new List<PBMarchInfo>(_World.Marches.Values).FindAll(m => IsJoin(m.marchType) && m.rallyId == leader.rallyId && m.state != MARCH_BACK && m.state != MARCH_HOME);
		}

		/// <summary>The joins sailing with a rally: those it moved on with it (Rallying; no time of their own), not those still under way to it.</summary>
		private List<PBMarchInfo> Sailing(PBMarchInfo leader)
		{
			return Joins(leader).FindAll(j => j.state == MARCH_GO && !_World.Cities[j.roleId]._MarchEnds.ContainsKey(j.marchId));
		}

		/// <summary>The reinforcements staying at a city's point (any role's).</summary>
		private List<PBMarchInfo> Reinforces(PBPoint city)
		{
			return new List<PBMarchInfo>(_World.Marches.Values).FindAll(m => m.marchType == (int)WorldMarchEnum.Reinforce && m.state == MARCH_DEFEND && m.target.x == city.x && m.target.y == city.y);
		}

		/// <summary>The ships of marches, all told.</summary>
		private static int Troops(List<PBMarchInfo> marches)
		{
			int ships = 0;
			marches.ForEach(m => m.troop.ForEach(t => ships += t.value));
			return ships;
		}

		/// <summary>The ships a join's or a reinforcement's screen chose (its grids' ship and count), by ship.</summary>
		private static List<PBIntKeyValue> Chosen(C2SMarch march)
		{
			List<PBIntKeyValue> chosen = new List<PBIntKeyValue>();
			march.ship.FindAll(s => s.arg3 > 0).ForEach(s => AddTroop(chosen, new PBIntKeyValue { key = s.arg2, value = s.arg3 }));
			return chosen;
		}

		/// <summary>Adds ships (ship id, count) to a march's troops, to the stack of that ship if there is one.</summary>
		private static void AddTroop(List<PBIntKeyValue> troops, PBIntKeyValue ships)
		{
			PBIntKeyValue stack = troops.Find(t => t.key == ships.key);
			if (stack == null)
			{
				troops.Add(new PBIntKeyValue { key = ships.key, value = ships.value });
			}
			else
			{
				stack.value += ships.value;
			}
		}

		/// <summary>Ships added to a side of a fight: to its stack of that ship, else on a free grid (a side holds GRIDS grids); their role fights on that side.</summary>
		private static void AddShips(S2CFightTeam side, List<PBMarchInfo> marches)
		{
			foreach (PBMarchInfo march in marches)
			{
				if (!side.roleId.Contains(march.roleId))
				{
					side.roleId.Add(march.roleId);
				}
				_Sides.GetOrCreateValue(side).Helpers.Add(ProtoBuf.Serializer.DeepClone(march));
				foreach (PBIntKeyValue ships in march.troop)
				{
					S2CFightMember stack = side.member.Find(m => m.troopId == ships.key);
					int grid = 1;
					while (grid <= GRIDS && side.member.Exists(m => m.pos == FIRST_SHIP_POS + grid))
					{
						grid++;
					}
					if (stack != null)
					{
						stack.num += ships.value;
					}
					else if (grid <= GRIDS && ships.value > 0)
					{
						side.member.Add(new S2CFightMember { pos = FIRST_SHIP_POS + grid, troopId = ships.key, num = ships.value, level = 1 });
					}
				}
			}
		}

		/// <summary>A rally's side of a fight: its leader's formation and the ships of the joins sailing with it (the side given for any other march).</summary>
		private S2CFightTeam Joined(PBMarchInfo march, S2CFightTeam side)
		{
			if (IsRally(march.marchType))
			{
				AddShips(side, Sailing(march));
			}
			return side;
		}

		/// <summary>A city's side of a fight: its formation on alert and the reinforcements staying there.</summary>
		private S2CFightTeam Defence(PBPoint city, S2CFightTeam side)
		{
			AddShips(side, Reinforces(city));
			return side;
		}

		/// <summary>
		/// The marches that fought on a defending side beside its own ships (a city's reinforcements, the wonder's garrisons) lose their share of
		/// the side's ships sunk (Sink). Each is told to its role; one with no ship left goes home.
		/// </summary>
		private void Lost(List<PBMarchInfo> helpers, S2CFightTeam side)
		{
			foreach (PBMarchInfo march in helpers)
			{
				Sink(march, side);
				if (march.troop.Count == 0)
				{
					Home(march, march.target);
				}
				else
				{
					_World.Cities[march.roleId].Told(march);
				}
			}
		}

		/// <summary>
		/// A march that fought beside its side's leader (a rally's join, a reinforcement) loses its share of the side's ships
		/// sunk (Share): its troops drop, and its role's fleet adds them to the dock's wounded (ShipsLost, pushed to the role; they are out of the barracks while away).
		/// </summary>
		private void Sink(PBMarchInfo march, S2CFightTeam side)
		{
			List<PBIntKeyValue> sunk = Share(side, march.troop);
			sunk.ForEach(s => march.troop.Find(t => t.key == s.key).value -= s.value);
			march.troop.RemoveAll(t => t.value <= 0);
			WorldWarHandlers part = _World.Cities[march.roleId];
			if (part.ShipsLost != null && sunk.Count > 0)
			{
				part.ShipsLost(0, sunk).ForEach(h => Push(march.roleId, h.Key, h.Value));
			}
		}

		/// <summary>
		/// The share of a side's ships sunk (its fight's result's, by ship) that ships of it (ship id, count) bear: of each
		/// ship, as many of the sunk as these are of the side's.
		/// </summary>
		private static List<PBIntKeyValue> Share(S2CFightTeam side, List<PBIntKeyValue> troop)
		{
			List<PBIntKeyValue> share = new List<PBIntKeyValue>();
			SideShares shares;
			if (!_Sides.TryGetValue(side, out shares) || shares.Result == null)
			{
				return share;
			}
			foreach (PBIntKeyValue ships in troop)
			{
				long all = 0, sunk = 0;
				side.member.FindAll(m => m.troopId == ships.key).ForEach(m => all += m.num);
				shares.Result.lost.FindAll(l => l.key == ships.key).ForEach(l => sunk += l.value);
				int lost = all == 0 ? 0 : (int)(sunk * ships.value / all);
				if (lost > 0)
				{
					share.Add(new PBIntKeyValue { key = ships.key, value = lost });
				}
			}
			return share;
		}

		/// <summary>
		/// A side of a fight by role, as the battle report shows it: the leader's ships (the side's, less those of the
		/// marches beside it) all told and sunk, and each march beside it (a rally's join, a reinforcement) as a helper with
		/// its ships and its share of the sunk (Share), named as its march is.
		/// </summary>
		public static S2CTeam Team(S2CFightTeam side)
		{
			S2CTeam team = new S2CTeam { leader = new S2CFightFighter() };
			side.member.ForEach(m => AddTroop(team.leader.total, new PBIntKeyValue { key = m.troopId, value = m.num }));
			SideShares shares;
			if (!_Sides.TryGetValue(side, out shares))
			{
				return team;
			}
			if (shares.Result != null)
			{
				shares.Result.lost.ForEach(l => AddTroop(team.leader.lost, l));
			}
			foreach (PBMarchInfo march in shares.Helpers)
			{
				S2CFightHelper helper = new S2CFightHelper { roleId = march.roleId, name = march.heroName ?? string.Empty, avatar = march.avatar ?? string.Empty, allanceTag = march.originAllianceTag ?? string.Empty };
				march.troop.ForEach(t => AddTroop(helper.total, t));
				Share(side, march.troop).ForEach(l => AddTroop(helper.lost, l));
				helper.total.ForEach(t => AddTroop(team.leader.total, new PBIntKeyValue { key = t.key, value = -t.value }));
				helper.lost.ForEach(l => AddTroop(team.leader.lost, new PBIntKeyValue { key = l.key, value = -l.value }));
				team.helper.Add(helper);
			}
			team.leader.total.RemoveAll(t => t.value <= 0);
			team.leader.lost.RemoveAll(l => l.value <= 0);
			return team;
		}

		/// <summary>
		/// The alliance's war hall: its members' rallies (rally_marches; rally_troops the ships joined, by rally) and the
		/// rallies of others on its members' cities (defend_marches; defend_troops the ships reinforcing there, by rally).
		/// </summary>
		private S2CAllianceMarches WarHall()
		{
			S2CAllianceMarches hall = new S2CAllianceMarches();
			PBAlliance alliance = Alliance == null ? null : Alliance();
			if (alliance == null)
			{
				return hall;
			}
			foreach (PBMarchInfo march in _World.Marches.Values)
			{
				if (!IsRally(march.marchType) || (march.state != MARCH_RALLY && march.state != MARCH_GO))
				{
					continue;
				}
				if (alliance.members.Exists(m => m.role_id == march.roleId))
				{
					hall.rally_marches.Add(march);
					hall.rally_troops.Add(new PBIntKeyValue { key = march.marchId, value = Troops(Joins(march)) });
				}
				else if (alliance.members.Exists(m => m.role_id == march.targetRoleId))
				{
					hall.defend_marches.Add(march);
					hall.defend_troops.Add(new PBIntKeyValue { key = march.marchId, value = Troops(Reinforces(march.target)) });
				}
			}
			return hall;
		}
	}
}
