// Stands in for the game server's GM commands (not rebuilt) beyond the city's own (setbuilding and burn, in
// CityUiHandlers): the commands of the GmCmd table that give the role what the other parts hold: additem (the
// events part's bag), addship (the fleet part's warships), addcv (the fleet part's carriers). The GM panel
// (GMItemBean.GetGmCmdStr) writes a parameter of 2 as "all": in the place of the id it means every row of the
// command's table; in the place of a count, the 2 it stands for. Answer(request) gives the replies that the parts
// give; StandInServer joins the parts and sends them.
using System;
using System.Collections.Generic;
using net_pb;

namespace GameServer
{
	public class GmCommands
	{
		/// <summary>Items into the bag (EventsShopHandlers.AddItems): the replies for item id, count.</summary>
		public Func<int, int, List<KeyValuePair<int, object>>> ItemsGiven;
		/// <summary>Warships (FleetHandlers.AddShips): the replies for ship id, count.</summary>
		public Func<int, int, List<KeyValuePair<int, object>>> ShipsGiven;
		/// <summary>A carrier (FleetHandlers.AddCarrier): the replies for its CVData id.</summary>
		public Func<int, List<KeyValuePair<int, object>>> CarrierGiven;

		public List<KeyValuePair<int, object>> Answer(C2SGM request)
		{
			List<KeyValuePair<int, object>> replies = new List<KeyValuePair<int, object>>();
			List<string> args = request.command_args;
			switch (request.command)
			{
				case "additem":
					foreach (int id in Ids(args, ExlDataMgr.Item))
					{
						replies.AddRange(ItemsGiven(id, Count(args)));
					}
					break;
				case "addship":
					foreach (int id in Ids(args, ExlDataMgr.Ship))
					{
						replies.AddRange(ShipsGiven(id, Count(args)));
					}
					break;
				case "addcv":
					foreach (int id in Ids(args, ExlDataMgr.CVData))
					{
						replies.AddRange(CarrierGiven(id));
					}
					break;
			}
			return replies;
		}

		/// <summary>The id asked for (a row of the table, when the table is there), or with "all" each row's id of the table.</summary>
		private static List<int> Ids(List<string> args, ExlData table)
		{
			List<int> ids = new List<int>();
			int id;
			if (args.Count > 0 && args[0] == "all")
			{
				for (int i = 0; table != null && i < table.GetRowCount(); i++)
				{
					ids.Add((int)table.GetRowByIndex(i).GetRowField(0));
				}
			}
			else if (args.Count > 0 && int.TryParse(args[0], out id) && id > 0 && (table == null || table.GetRowById(id) != null))
			{
				ids.Add(id);
			}
			return ids;
		}

		/// <summary>The count asked for ("all" for 2, as the panel writes it), at least 1.</summary>
		private static int Count(List<string> args)
		{
			int count;
			if (args.Count > 1 && args[1] == "all")
			{
				return 2;
			}
			return args.Count > 1 && int.TryParse(args[1], out count) && count > 0 ? count : 1;
		}
	}
}
