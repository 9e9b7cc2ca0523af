// Part of the game server stand-in (not rebuilt): the role's data (Game.RoleData, type -> value)
// that a new role starts with; the after-enter-game answer sends them all.
using System.Collections.Generic;
using net_pb;

namespace GameServer
{
	public static class RoleDatas
	{
		/// <summary>
		/// Every type that the client reads, with a new role's value.
		/// </summary>
		public static Dictionary<int, long> Start(PBRoleInfo role)
		{
			Dictionary<int, long> data = new Dictionary<int, long>();
			foreach (int type in new int[] { 0, 1, 2, 3, 4, 8, 9, 10, 11, 12, 28, 35, 36, 37, 38, 39, 101, 104, 107, 110, 114, 123, 124, 125, 126, 128, 208, 209, 216, 219, 229 })
			{
				data[type] = 0;
			}
			return data;
		}
	}
}
