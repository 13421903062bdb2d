// Start of the game server stand-in: GameServer PORT [--version N] [--interval SECONDS] [--retailers FILE].
using System;
using System.IO;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 5080;
            int version = 34, interval = 120;
            string retailers = Path.Combine(AppContext.BaseDirectory, "retailers.json");
            for (int i = 1; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--version": version = int.Parse(args[i + 1]); break;
                    case "--interval": interval = int.Parse(args[i + 1]); break;
                    case "--retailers": retailers = args[i + 1]; break;
                }
            }
            var server = new Server(port, retailers, interval) { ServerVersion = version };
            server.Start();
            Console.WriteLine($"Game server stand-in on http://127.0.0.1:{port}/ (version {version}, a draw every {interval} s)");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
