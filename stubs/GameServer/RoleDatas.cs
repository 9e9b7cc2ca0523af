// Part of the game server stand-in (not rebuilt): the role's data (Game.RoleData, type -> value)
// that a new role starts with; the after-enter-game answer sends them all. A settings switch
// (ReconfirmControlPanel, BattleVolumeControl) sets its type and the client is told the new value.
using System.Collections.Generic;
using net_pb;
using static GameServer.Replies;

namespace GameServer
{
	public static class RoleDatas
	{
		public static readonly int[] Requests = { C2S_ActionEnumEnum.C2S_PUSH_CONTROL_SWITCH };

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
			// (ActivityEnter shows it from 5000); 35-39: powers; 101, 104, 301: guide flags; 107: lottery
			// locked; 114, 305: not in the first peace time; 123, 128: free speed-up end times; 124: arm
			// tower locked; 125: the account's first-time flag shown; 216: power area locked; 302, 303:
			// the alliance tips not shown yet; 304: tower energy; 308: time-limited items; 401-403:
			// ground line hidden, kills, no login teleport. Other names of the same keys: 0 is
			// Role_Type.ACCELERATE_NEED_CONFIRM, EPlayerGameData.GotCV, eRoleAttr.LIFE and
			// RoleInfoType.ALLIANCE_NO; 1 and 2 the wish list's; 2 FunctionSwitchType.AllianceHall; 209
			// MaxEnum.MAX_STONE_HADBUY and COMPACT_FIELD.ROLE_FIELD_PROTECT_TIME
			foreach (int type in new int[] { 0, 1, 2, 3, 4, 8, 9, 10, 11, 12, 28, 32, 35, 36, 37, 38, 39, 101, 104, 107, 114, 123, 124, 125, 128, 216,
				(int)RoleDataType.DATA_GUIDE_2, (int)RoleDataType.DATA_SHOW_ALLIANCE_TIPS, (int)RoleDataType.eAllianceTimes,
				(int)RoleDataType.pve_tower_cur_energy, (int)EnumRoleData.kBattleMsgSwitch, (int)PBRoleDataType.TIMELIMIT_ITEM,
				RoleAttributeType.GroundLineVisible, RoleAttributeType.Kills, RoleAttributeType.LoginFlyStatus })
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
	}
}
