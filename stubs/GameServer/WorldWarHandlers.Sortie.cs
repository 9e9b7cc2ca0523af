// Stands in for the game server's sortie order (not rebuilt), a piece of the world part (WorldWarHandlers) that keeps the
// dock's alert switches: the sortie order (item 196, which the dock's alert windows DockAlertLayOut and DockRedLightAlert
// offer) used turns the "all ships sortie" switch on for its Item row's Arg1 seconds for each one (a running order
// lengthened), told as the switch's own answer (InitGoAllOut); once its time is up the switch goes off, told as time passes.
// SortieOrderUsed(item, count) gives the replies of an item used, SortieOrderOver(replies) those of the world part's tick.
using System;
using System.Collections.Generic;
using net_pb;
using static GameServer.Replies;

namespace GameServer
{
	public partial class WorldWarHandlers
	{
		/// <summary>The sortie order (Item row; Arg1 the seconds the switch stays on).</summary>
		public const int SORTIE_ORDER = 196;

		/// <summary>When the sortie order used runs out (unix seconds), 0 without one; under its own lock, as the item comes from the bag's part.</summary>
		private int _SortieEnd;
		private readonly object _SortieLock = new object();

		/// <summary>The sortie order used: the "all ships sortie" switch on till its time is up (lengthened by each one used), told.</summary>
		private List<KeyValuePair<int, object>> SortieOrderUsed(int itemId, int count)
		{
			List<KeyValuePair<int, object>> replies = new List<KeyValuePair<int, object>>();
			if (itemId == SORTIE_ORDER)
			{
				lock (_SortieLock)
				{
					_SortieEnd = Math.Max(_SortieEnd, Now()) + (int)ExlDataMgr.Item.GetRowById(itemId).GetRowField(ExlField_Item.Arg1) * Math.Max(count, 1);
					_AllOut = 1;
					replies.Add(Reply(S2C_ActionEnumEnum.InitGoAllOut, new PBInt { value = _AllOut }));
				}
			}
			return replies;
		}

		/// <summary>The sortie order's time up: the "all ships sortie" switch off, told.</summary>
		private void SortieOrderOver(List<KeyValuePair<int, object>> replies)
		{
			lock (_SortieLock)
			{
				if (_SortieEnd > 0 && _SortieEnd <= Now())
				{
					_SortieEnd = 0;
					_AllOut = 0;
					replies.Add(Reply(S2C_ActionEnumEnum.InitGoAllOut, new PBInt { value = _AllOut }));
				}
			}
		}
	}
}
