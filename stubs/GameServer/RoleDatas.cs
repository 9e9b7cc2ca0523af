// Part of the game server stand-in (not rebuilt): the role's data (Game.RoleData, type -> value)
// that a new role starts with; the after-enter-game answer sends them all. A settings switch
// (ReconfirmControlPanel, BattleVolumeControl) sets its type and the client is told the new value.
// The role's powers (building, technology, warship, carrier, plane) follow its city and fleet from
// the tables' Power columns, and the client is told each one that changes.
using System.Collections.Generic;
using net_pb;
using static GameServer.Replies;

namespace GameServer
{
	public static class RoleDatas
	{
		public static readonly int[] Requests = { C2S_ActionEnumEnum.C2S_PUSH_CONTROL_SWITCH };

		/// <summary>The role's powers (as PowerUI shows them and the rankings rank them): building, technology, warship, carrier, plane.</summary>
		public const int BUILDING_POWER = 35, TECHNOLOGY_POWER = 36, SHIP_POWER = 37, CARRIER_POWER = 38, PLANE_POWER = 39;

		/// <summary>
		/// A switch (its type and state: 0 off, 2 on) of a type that the role has.
		/// </summary>
		public static List<KeyValuePair<int, object>> Answer(int id, byte[] body, PBRoleInfo role)
		{
			List<KeyValuePair<int, object>> replies = new List<KeyValuePair<int, object>>();
			C2SPushControlSwitch change = Read<C2SPushControlSwitch>(body);
			Dictionary<int, long> data = RoleData(role);
			bool known;
			lock (data)
			{
				known = data.ContainsKey(change.id);
			}
			if (known)
			{
				SetRoleData(role, change.id, change.state, replies);
			}
			return replies;
		}

		/// <summary>
		/// Every type that the client reads (the named keys as their enums give them), with a new
		/// role's value: counters, powers, end times and guide flags 0; the switches as a new role
		/// has them.
		/// </summary>
		public static Dictionary<int, long> Start(PBRoleInfo role)
		{
			Dictionary<int, long> data = new Dictionary<int, long>();
			// 0-4, 8-12, 28: battle counts (ATSType, the guide's checks); 32: the activity entry hidden
			// (ActivityEnter shows it from 5000); 35-39: powers (until CityPower and FleetPowers
			// count them); 101, 104, 301: guide flags; 107: lottery
			// locked; 114, 305: not in the first peace time; 123, 128: free speed-up end times; 124: arm
			// tower locked; 125: the account's first-time flag shown; 216: power area locked; 302, 303:
			// the alliance tips not shown yet; 304: tower energy; 308: time-limited items; 401-403:
			// ground line hidden, kills, no login teleport; 310-312: the alliance join button's flag and the
			// wish list hidden (RoleInfoType); 313: EPlayerGameData.GotCV. Other names of the same keys: 124
			// FunctionSwitchType.AllianceHall; 209 MaxEnum.MAX_STONE_HADBUY, COMPACT_FIELD.ROLE_FIELD_PROTECT_TIME and
			// Role_Type.ACCELERATE_NEED_CONFIRM
			foreach (int type in new int[] { 0, 1, 2, 3, 4, 8, 9, 10, 11, 12, 28, 32, 35, 36, 37, 38, 39, 101, 104, 107, 114, 123, 124, 125, 128, 216,
				(int)RoleDataType.DATA_GUIDE_2, (int)RoleDataType.DATA_SHOW_ALLIANCE_TIPS, (int)RoleDataType.eAllianceTimes,
				(int)RoleDataType.pve_tower_cur_energy, (int)EnumRoleData.kBattleMsgSwitch, (int)PBRoleDataType.TIMELIMIT_ITEM,
				RoleAttributeType.GroundLineVisible, RoleAttributeType.Kills, RoleAttributeType.LoginFlyStatus,
				(int)NetMessage.RoleInfoType.ALLIANCE_NO, (int)NetMessage.RoleInfoType.WISHLIST_SIGN_SHOW, (int)NetMessage.RoleInfoType.WISHLIST_OPEN_CASTLE_NUM, (int)EPlayerGameData.GotCV })
			{
				data[type] = 0;
			}
			// one free lottery draw
			data[110] = 1;
			// the store building open (ItemUI, CityBuildingText, the pay activity's store button)
			data[126] = 1;
			data[RoleDataIndex.StroeonState] = 1;
			// the battle tips switch on (BattleVolumeControl: 0 off, 2 on)
			data[208] = 2;
			// the gold confirm switch off (ReconfirmControlPanel: 0 off, 2 on): gold buttons send at once
			data[209] = 0;
			// capsule toys spend gold without asking (CapsuleToysPanel asks while 0)
			data[219] = 1;
			// battles skipped: a PvE reward is given at once (PveMgr holds it for the battle scene while 0)
			data[229] = 1;
			// the first login day (VIPUI counts the streak from 1)
			data[RoleDataIndex.SERIES_LOGIN_DAY] = 1;
			return data;
		}

		/// <summary>Building power: the Power of each building's level row (the upgrade table that Building names), as the build screens show it.</summary>
		public static void CityPower(PBRoleInfo role, IEnumerable<S2CBuildingInfo> lands, List<KeyValuePair<int, object>> replies)
		{
			long power = 0;
			foreach (S2CBuildingInfo land in lands)
			{
				power += land.is_empty || land.level < 1 ? 0 : CityUiHandlers.LevelValue(land.type, land.level, "Power", 0);
			}
			Power(role, BUILDING_POWER, power, replies);
		}

		/// <summary>
		/// The fleet's powers: technology, the Power of each research level's Skill row; warships, the
		/// Ship row's Power of each one; carriers, as CVMgr.GetACPower counts them (level and quality,
		/// colour quality, the equipment on them); planes, as PveMgr.GetAirPower does.
		/// </summary>
		public static void FleetPowers(PBRoleInfo role, PBIntMap research, S2CTroop troops, S2CRoleAirCraftCarrier carriers, S2CRoleAircraftCVEquips equips, PBAllBags planes, List<KeyValuePair<int, object>> replies)
		{
			long technology = 0, ships = 0, carrier = 0, air = 0;
			foreach (PBIntKeyValue skill in research.entry)
			{
				ExlRow row = ExlField_Skill.GetSkillRowByTypeAndLevel(skill.key, skill.value);
				technology += row == null ? 0 : (int)row.GetRowField(ExlField_Skill.Power);
			}
			foreach (S2CTroopInfo troop in troops.troops)
			{
				ships += (long)ExlField_Ship.GetShipPower(troop.id) * troop.count;
			}
			foreach (S2CAirCraftCarrier cv in carriers.airCraftCarrier)
			{
				carrier += ExlField_CVLevel.GetACPower(cv.level, ExlField_CVData.GetQuality(cv.infoId)) + ExlField_CVQualityNew.GetQualityAddPower(cv.infoId, cv.colorQuality);
				// the planes on its runways, which the hangar's bag leaves out
				foreach (PBIntPlaneInfo grid in cv.battlePlane)
				{
					air += grid.info == null ? 0 : ExlField_AirPlane.GetPowerByIDandLv(grid.info.plane_id, grid.info.level);
				}
			}
			foreach (PBRoleAircraftCVEquip equip in equips.cvEquips)
			{
				carrier += ExlField_CVEquipment.GetPowerById(equip.itemId);
			}
			foreach (PBItem plane in planes.items)
			{
				air += ExlField_AirPlane.GetPowerByIDandLv(plane.plane.plane_id, plane.plane.level);
			}
			Power(role, TECHNOLOGY_POWER, technology, replies);
			Power(role, SHIP_POWER, ships, replies);
			Power(role, CARRIER_POWER, carrier, replies);
			Power(role, PLANE_POWER, air, replies);
		}

		/// <summary>Sets one of the role's powers, telling the client when it changed.</summary>
		private static void Power(PBRoleInfo role, int type, long value, List<KeyValuePair<int, object>> replies)
		{
			if (role == null)
			{
				return;
			}
			Dictionary<int, long> data = RoleData(role);
			long was;
			lock (data)
			{
				data.TryGetValue(type, out was);
			}
			if (was != value)
			{
				SetRoleData(role, type, value, replies);
			}
		}
	}
}
