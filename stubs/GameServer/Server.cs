// Stand-in for the game's servers: starts and stops every listener (account, gateway, rank, HTTP) on 127.0.0.1.
using System;
using System.Collections.Concurrent;
using System.IO;

namespace GameServer
{
    public class Server
    {
        public const int AccountPort = 20001, GatewayPort = 20002, RankPort = 20003;
        public const int HttpConfigPort = 8080, HttpAppPort = 8081, HttpSmsPort = 8086;

        public string DataDir;
        public Accounts Accounts = new Accounts();
        public AccountServer AccountServer;
        public Gateway Gateway;
        public RankServer Rank;
        public HttpServer Http;

        /// <summary>The version the server expects: the version reply's "version" and the login/register check.</summary>
        public string Version = "2.0";
        /// <summary>Notices of the version reply (empty = none).</summary>
        public string NoticeZh = "", NoticeEn = "";
        /// <summary>Last SMS code sent to each phone number.</summary>
        public ConcurrentDictionary<string, string> SmsCodes = new ConcurrentDictionary<string, string>();
        /// <summary>Receives every log line (default: the console).</summary>
        public Action<string> Logger = Console.WriteLine;

        public void Log(string line) { try { Logger?.Invoke(line); } catch { } }

        public static Server Start(string dataDir)
        {
            var s = new Server { DataDir = Path.GetFullPath(dataDir) };
            try
            {
                s.AccountServer = new AccountServer(s); s.AccountServer.Start(AccountPort);
                s.Log("GameServer stand-in: account 127.0.0.1:" + AccountPort);
                s.Gateway = new Gateway(s); s.Gateway.Start(GatewayPort);
                s.Log("GameServer stand-in: gateway 127.0.0.1:" + GatewayPort);
                s.Rank = new RankServer(s); s.Rank.Start(RankPort);
                s.Log("GameServer stand-in: rank 127.0.0.1:" + RankPort);
                s.Http = new HttpServer(s); s.Http.Start();
            }
            catch { s.Stop(); throw; }
            return s;
        }

        public void Stop()
        {
            try { AccountServer?.Stop(); } catch { }
            try { Gateway?.Stop(); } catch { }
            try { Rank?.Stop(); } catch { }
            try { Http?.Stop(); } catch { }
        }
    }
}
