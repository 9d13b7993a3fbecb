// Stand-in for the game server: starts it on 127.0.0.1 and serves until the process is stopped.
// Usage: Server [--port N] [--assets DIR] [--min-version V] [--record FILE]
using System;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var port = 8080;
            var assets = "assets";
            var minVersion = "0";
            string record = null;
            for (var i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--port": port = int.Parse(args[i + 1]); break;
                    case "--assets": assets = args[i + 1]; break;
                    case "--min-version": minVersion = args[i + 1]; break;
                    case "--record": record = args[i + 1]; break;
                }
            }
            var server = new Server(port, assets, minVersion, record);
            server.Start();
            Console.WriteLine("Game server stand-in on " + server.BaseUrl);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
