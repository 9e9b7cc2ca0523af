// Part of the game server stand-in (not rebuilt): what the handlers of every part share to read a
// request, build an answer, tell the server's time (its clock a setting), take gold from the role (counting the gold it spent) and items from its bag, change its resources, keep the role's data
// (Game.RoleData) and push a message to another role's connection.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using net_pb;

namespace GameServer
{
	public static class Replies
	{
		public static T Read<T>(byte[] body)
		{
			return ProtoBuf.Serializer.Deserialize<T>(new MemoryStream(body));
		}

		public static KeyValuePair<int, object> Reply(int id, object message)
		{
			return new KeyValuePair<int, object>(id, message);
		}

		/// <summary>
		/// A setting of the stand-in: how far the server's clock stands from this machine's, zero by default (the
		/// start's second argument or a test moves it). Every part reads the time from UtcNow, and the client is told it.
		/// </summary>
		public static TimeSpan ClockOffset;

		/// <summary>The server's time now: this machine's, moved by ClockOffset.</summary>
		public static DateTime UtcNow { get { return DateTime.UtcNow + ClockOffset; } }

		public static int Now()
		{
			return (int)new DateTimeOffset(UtcNow).ToUnixTimeSeconds();
		}

		/// <summary>The server's time now in milliseconds since 1970, as the client's clock and the tables' dates (ToTimeStamp) count.</summary>
		public static long NowMs()
		{
			return new DateTimeOffset(UtcNow).ToUnixTimeMilliseconds();
		}

		public static PBIntMap IntMap(Dictionary<int, int> values)
		{
			PBIntMap map = new PBIntMap();
			foreach (KeyValuePair<int, int> value in values)
			{
				map.entry.Add(new PBIntKeyValue { key = value.Key, value = value.Value });
			}
			return map;
		}

		/// <summary>
		/// Takes the gold and tells the client the role's new gold, or refuses with the not-enough-gold code.
		/// </summary>
		public static bool PayGold(PBRoleInfo role, int gold, List<KeyValuePair<int, object>> replies)
		{
			if (role == null || role.gold < gold)
			{
				replies.Add(Reply(S2C_ActionEnumEnum.S2CErrorCode, new S2CErrorCode { code = EventsShopHandlers.NO_GOLD }));
				return false;
			}
			role.gold -= gold;
			_GoldSpent.GetValue(role, r => new long[1])[0] += gold;
			replies.Add(Reply(S2C_ActionEnumEnum.S2CGoldUpdate, new PBLongKeyValue { key = role.role_id, value = role.gold }));
			return true;
		}

		private static readonly ConditionalWeakTable<PBRoleInfo, long[]> _GoldSpent = new ConditionalWeakTable<PBRoleInfo, long[]>();

		/// <summary>The gold the role has spent (PayGold), as the events part's spending ranking counts it.</summary>
		public static long GoldSpent(PBRoleInfo role)
		{
			long[] spent;
			return role != null && _GoldSpent.TryGetValue(role, out spent) ? spent[0] : 0;
		}
	
		/// <summary>
		/// Takes items (item id, count pairs; an id or count of 0 is none) from the bag through addItems (none
		/// joined: nothing is taken): all or none, too few of one gives back those taken and refuses with
		/// the refusal code (the part's not-enough-items code).
		/// </summary>
		public static bool TakeItems(Func<int, int, List<KeyValuePair<int, object>>> addItems, int[] items, int refusal, List<KeyValuePair<int, object>> replies)
		{
			List<KeyValuePair<int, object>> taken = new List<KeyValuePair<int, object>>();
			for (int i = 0; addItems != null && i + 1 < items.Length; i += 2)
			{
				List<KeyValuePair<int, object>> took = items[i] > 0 && items[i + 1] > 0 ? addItems(items[i], -items[i + 1]) : taken;
				if (took == null)
				{
					GiveItems(addItems, items, i, new List<KeyValuePair<int, object>>());
					replies.Add(Reply(S2C_ActionEnumEnum.S2CErrorCode, new S2CErrorCode { code = refusal }));
					return false;
				}
				if (took != taken)
				{
					taken.AddRange(took);
				}
			}
			replies.AddRange(taken);
			return true;
		}

		/// <summary>
		/// Takes the cost of an item's use as its window (ItemSingle, Worldteleport) shows it: one of the item
		/// from the bag through addItems, else its Item row's Cost in gold; refused with the not-enough-items
		/// code without the item and its row, with the not-enough-gold code without the gold.
		/// </summary>
		public static bool PayItemOrGold(Func<int, int, List<KeyValuePair<int, object>>> addItems, PBRoleInfo role, int itemId, List<KeyValuePair<int, object>> replies)
		{
			List<KeyValuePair<int, object>> taken = new List<KeyValuePair<int, object>>();
			ExlRow item = ExlDataMgr.Item.GetRowById(itemId);
			bool took = TakeItems(addItems, new int[] { itemId, 1 }, NO_ITEMS, taken);
			if (took || item == null)
			{
				replies.AddRange(taken);
				return took;
			}
			return PayGold(role, (int)item.GetRowField(ExlField_Item.Cost), replies);
		}

		/// <summary>Gives back the items of the pairs before end that TakeItems took (a cost refused after them).</summary>
		public static void GiveItems(Func<int, int, List<KeyValuePair<int, object>>> addItems, int[] items, int end, List<KeyValuePair<int, object>> replies)
		{
			for (int i = 0; addItems != null && i + 1 < end; i += 2)
			{
				if (items[i] > 0 && items[i + 1] > 0)
				{
					replies.AddRange(addItems(items[i], items[i + 1]));
				}
			}
		}

		/// <summary>The role's resources by index, as the build screens name them: electricity (wood), oil (stone), uranium (silver).</summary>
		public const int ELECTRIC = 0, OIL = 1, URANIUM = 2;
		/// <summary>The message that tells the client a resource's new amount (GameProcessMsg) and its S2CResourceChange type (WorldTop shows no change of type 0).</summary>
		private static readonly int[] RESOURCE_UPDATES = { S2C_ActionEnumEnum.S2CWoodUpdate, S2C_ActionEnumEnum.S2CStoneUpdate, S2C_ActionEnumEnum.S2CSilverUpdate };
		private static readonly int[] RESOURCE_TYPES = { (int)ResourceS2CType.WOOD, (int)ResourceS2CType.STONE, (int)ResourceS2CType.SILVER };
		/// <summary>The error code of a refusal for want of the resource (as PaySalePromotionUI shows them).</summary>
		public static readonly int[] NO_RESOURCE = { -10102, -10103, -10101 };
		/// <summary>The client's code for too few items (Cue row).</summary>
		public const int NO_ITEMS = -10106;

		public static long Resource(PBRoleInfo role, int resource)
		{
			return resource == ELECTRIC ? role.electric : resource == OIL ? role.oil : role.uranium;
		}

		/// <summary>Adds to (or with a negative amount takes from) a resource of the role and tells the client.</summary>
		public static void ChangeResource(PBRoleInfo role, int resource, long amount, List<KeyValuePair<int, object>> replies)
		{
			long value = Resource(role, resource) + amount;
			long extra;
			if (resource == ELECTRIC)
			{
				role.electric = value;
				extra = role.electricExtra;
			}
			else if (resource == OIL)
			{
				role.oil = value;
				extra = role.oilExtra;
			}
			else
			{
				role.uranium = value;
				extra = role.uraniumExtra;
			}
			replies.Add(Reply(RESOURCE_UPDATES[resource], new S2CResourceChange { type = RESOURCE_TYPES[resource], value = (int)value, extra = extra }));
		}

		/// <summary>
		/// Takes resources (resource index, amount pairs, checked and taken in their order; an amount of 0 or
		/// less is none) from the role and tells the client: all or none, the first the role lacks refuses
		/// with its code (NO_RESOURCE).
		/// </summary>
		public static bool TakeResources(PBRoleInfo role, long[] costs, List<KeyValuePair<int, object>> replies)
		{
			for (int i = 0; i + 1 < costs.Length; i += 2)
			{
				if (costs[i + 1] > 0 && (role == null || Resource(role, (int)costs[i]) < costs[i + 1]))
				{
					replies.Add(Reply(S2C_ActionEnumEnum.S2CErrorCode, new S2CErrorCode { code = NO_RESOURCE[costs[i]] }));
					return false;
				}
			}
			for (int i = 0; i + 1 < costs.Length; i += 2)
			{
				if (costs[i + 1] > 0)
				{
					ChangeResource(role, (int)costs[i], -costs[i + 1], replies);
				}
			}
			return true;
		}

		private static readonly ConditionalWeakTable<PBRoleInfo, Dictionary<int, long>> _RoleDatas = new ConditionalWeakTable<PBRoleInfo, Dictionary<int, long>>();

		/// <summary>
		/// The role's data (type -> value), as the after-enter-game answer sends it; a new role's from
		/// RoleDatas.Start.
		/// </summary>
		public static Dictionary<int, long> RoleData(PBRoleInfo role)
		{
			return _RoleDatas.GetValue(role, r => RoleDatas.Start(r));
		}

		/// <summary>
		/// The slot of a timed job that a permit doubles (a builder, a research queue): 1 unless taken, else 2
		/// while the permit's end time (the role data permitData) is to come and 2 is not taken, else 0.
		/// </summary>
		public static int FreeSlot(Func<string, bool> taken, PBRoleInfo role, int permitData)
		{
			if (!taken("1"))
			{
				return 1;
			}
			long permit = 0;
			if (role != null)
			{
				Dictionary<int, long> data = RoleData(role);
				lock (data)
				{
					data.TryGetValue(permitData, out permit);
				}
			}
			return permit > Now() && !taken("2") ? 2 : 0;
		}

		/// <summary>
		/// Sets one of the role's data and tells the client (S2CRoleDataUpdate).
		/// </summary>
		public static void SetRoleData(PBRoleInfo role, int type, long value, List<KeyValuePair<int, object>> replies)
		{
			Dictionary<int, long> data = RoleData(role);
			lock (data)
			{
				data[type] = value;
			}
			replies.Add(Reply(S2C_ActionEnumEnum.S2CRoleDataUpdate, new PBRoleData { type = type, data = value }));
		}

		/// <summary>
		/// Sends a message to the connections of a role (by role id) that are in the game now; false
		/// when none is. Set by the running StandInServer.
		/// </summary>
		public static Func<long, int, object, bool> Push = (roleId, id, message) => false;
	}
}
