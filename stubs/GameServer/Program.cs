// Stand-in for the game's server, run alone: dotnet run --project stubs/GameServer -- [--port N] [--data DIR]
using System;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = 8080;
            string data = null;
            for (int i = 0; i + 1 < args.Length; i++)
            {
                if (args[i] == "--port") port = int.Parse(args[++i]);
                else if (args[i] == "--data") data = args[++i];
            }
            var server = new Server(data);
            server.Start(port);
            Console.WriteLine("Game server stand-in at " + server.BaseUrl + " (Ctrl+C stops it)");
            var done = new ManualResetEventSlim();
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; done.Set(); };
            done.Wait();
            server.Stop();
            return 0;
        }
    }
}
