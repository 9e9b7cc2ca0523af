// Stands in for the game server (not rebuilt): starts StandInServer on 127.0.0.1.
// Usage: GameServer [port] [time]  (default 9000: passport server on port, game server on port + 1; time: the server's
// clock at its start, UTC as the config tables write it, e.g. "2030-12-02 20:30:00", this machine's by default)
using System;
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
				Replies.ClockOffset = DateTime.SpecifyKind(DateTime.Parse(args[1], System.Globalization.CultureInfo.InvariantCulture), DateTimeKind.Utc) - DateTime.UtcNow;
			}
			StandInServer server = new StandInServer(Console.WriteLine);
			server.Start(port, port + 1);
			Console.WriteLine("game server stand-in: passport server 127.0.0.1:" + server.PassportPort + ", game server 127.0.0.1:" + server.GamePort);
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
