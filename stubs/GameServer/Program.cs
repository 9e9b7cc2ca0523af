// Stands in for the game server (not rebuilt): starts StandInServer on 127.0.0.1.
// Usage: GameServer [port] [time]  (default 9000: passport server on port, game server on port + 1; time: the server's
// clock at its start, UTC as the config tables write it, e.g. "2030-12-02 20:30:00", this machine's by default)
using System;
using System.Globalization;
using System.Threading;

namespace GameServer
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			int port = args.Length > 0 ? int.Parse(args[0]) : 9000;
			if (args.Length > 1)
			{
				// Replies.Now() holds the seconds since 1970 in an int
				DateTime start;
				if (!DateTime.TryParseExact(args[1], "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out start)
					|| start < DateTime.UnixEpoch || start > DateTime.UnixEpoch.AddSeconds(int.MaxValue))
				{
					Console.Error.WriteLine("usage: GameServer [port] [\"yyyy-MM-dd HH:mm:ss\" (UTC, 1970-01-01 00:00:00 to 2038-01-19 03:14:07)]");
					Environment.Exit(2);
				}
				Replies.ClockOffset = start - DateTime.UtcNow;
			}
			StandInServer server = new StandInServer(Console.WriteLine);
			server.Start(port, port + 1);
			Console.WriteLine("game server stand-in: passport server 127.0.0.1:" + server.PassportPort + ", game server 127.0.0.1:" + server.GamePort);
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
