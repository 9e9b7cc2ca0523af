// Part of the game server stand-in (not rebuilt): what the handlers of every part share to read a
// request, build an answer, tell the server's time and take gold from the role.
using System;
using System.Collections.Generic;
using System.IO;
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

		public static int Now()
		{
			return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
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
			replies.Add(Reply(S2C_ActionEnumEnum.S2CGoldUpdate, new PBLongKeyValue { key = role.role_id, value = role.gold }));
			return true;
		}
	}
}
