// Stand-in for the game's servers: console entry, `mono GameServer.exe [dataDir] [seconds]`.
using System;
using System.IO;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string dir = args.Length > 0 ? args[0] : DefaultDataDir();
            if (dir == null || !Directory.Exists(dir)) { Console.Error.WriteLine("GameServer: data folder not found: " + (dir ?? "(none)")); return 1; }
            var server = Server.Start(dir);
            Console.WriteLine("GameServer stand-in: data " + server.DataDir);
            if (args.Length > 1 && int.TryParse(args[1], out int seconds)) Thread.Sleep(TimeSpan.FromSeconds(seconds));
            else
            {
                var done = new ManualResetEvent(false);
                Console.CancelKeyPress += (s, e) => { e.Cancel = true; done.Set(); };
                done.WaitOne();
            }
            server.Stop();
            return 0;
        }

        /// <summary>../../data relative to the exe (searched upward), else ./data.</summary>
        static string DefaultDataDir()
        {
            for (var d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); d != null; d = d.Parent)
            {
                var p = Path.Combine(d.FullName, "data");
                if (File.Exists(Path.Combine(p, "Config.xml"))) return p;
            }
            return Path.Combine(Directory.GetCurrentDirectory(), "data");
        }
    }
}
