// Stand-in for the game's servers: the HTTP side (version/notice, real-name check, config and bundle downloads, SMS gateway).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using LitJson;

namespace GameServer
{
    public class HttpServer
    {
        readonly Server server;
        readonly List<HttpListener> listeners = new List<HttpListener>();
        static readonly string[] Platforms = { "Android", "Apple", "Window" };
        int smsId;

        public HttpServer(Server s) { server = s; }

        public void Start()
        {
            Listen(Server.HttpConfigPort, "config");
            Listen(Server.HttpAppPort, "app");
            Listen(Server.HttpSmsPort, "sms");
        }

        void Listen(int port, string what)
        {
            var l = new HttpListener();
            l.Prefixes.Add($"http://127.0.0.1:{port}/");
            l.Start();
            listeners.Add(l);
            new Thread(() => Loop(l)) { IsBackground = true, Name = "http-" + port }.Start();
            server.Log($"GameServer stand-in: http {what} http://127.0.0.1:{port}/");
        }

        public void Stop() { foreach (var l in listeners) try { l.Stop(); l.Close(); } catch { } }

        void Loop(HttpListener l)
        {
            while (l.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = l.GetContext(); } catch { return; }
                ThreadPool.QueueUserWorkItem(_ => Serve(ctx));
            }
        }

        void Serve(HttpListenerContext ctx)
        {
            var req = ctx.Request;
            int status = 200; byte[] body; string type = "application/json; charset=utf-8";
            try
            {
                byte[] input;
                using (var ms = new MemoryStream()) { req.InputStream.CopyTo(ms); input = ms.ToArray(); }
                string path = req.Url.AbsolutePath;
                int port = req.LocalEndPoint.Port;
                if (port == Server.HttpAppPort && path == "/appServer/version") body = Utf8(VersionJson());
                else if (port == Server.HttpAppPort && path == "/appServer/identity/authentication") body = Utf8(RealName(req.ContentType, input));
                else if (port == Server.HttpSmsPort && path == "/sms/v2/std/single_send") body = Utf8(Sms(input));
                else if (port == Server.HttpConfigPort && (body = ConfigFile(path)) != null) type = path.EndsWith(".xml") ? "text/xml; charset=utf-8" : "application/octet-stream";
                else { status = 404; body = Utf8("not found"); type = "text/plain"; }
                server.Log($"http: {req.HttpMethod} {req.Url.AbsolutePath} :{port} -> {status} ({body.Length} bytes)");
            }
            catch (Exception e)
            {
                status = 500; body = Utf8(e.Message); type = "text/plain";
                server.Log($"http: {req.HttpMethod} {req.Url.AbsolutePath} -> 500 {e}");
            }
            try
            {
                ctx.Response.StatusCode = status;
                ctx.Response.ContentType = type;
                ctx.Response.ContentLength64 = body.Length;
                ctx.Response.OutputStream.Write(body, 0, body.Length);
                ctx.Response.Close();
            }
            catch { }
        }

        static byte[] Utf8(string s) => Encoding.UTF8.GetBytes(s);

        // ---- 8081 /appServer/version: read by VersionCode.ToVersionCode
        string VersionJson() =>
            $"{{\"status\":1,\"message\":{Q("请求成功")},\"datas\":{{\"version\":{Q(server.Version)},\"noticeZhCN\":{Q(server.NoticeZh)},\"noticeEnUS\":{Q(server.NoticeEn)}}}}}";

        /// <summary>A JSON string literal; non-ASCII text stays as it is (UTF-8 on the wire).</summary>
        static string Q(string s)
        {
            var b = new StringBuilder("\"");
            foreach (char c in s ?? "")
                if (c == '"' || c == '\\') b.Append('\\').Append(c);
                else if (c < ' ') b.AppendFormat("\\u{0:x4}", (int)c);
                else b.Append(c);
            return b.Append('"').ToString();
        }

        // ---- 8081 /appServer/identity/authentication: HttpRealName's multipart form, answered as HttpMsgBack reads it
        string RealName(string contentType, byte[] input)
        {
            var form = Forms.Parse(contentType, input);
            int status; string message;
            string F(string k) => form.TryGetValue(k, out var v) ? Encoding.UTF8.GetString(v) : null;
            string token = Rsa.Decrypt(server.DataDir, F("token")), uid = Rsa.Decrypt(server.DataDir, F("uid"));
            string name = Rsa.Decrypt(server.DataDir, F("realName")), idNo = Rsa.Decrypt(server.DataDir, F("realID"));
            uint role = 0;
            // The name and the ID number come as "<uid>#<text>".
            if (name != null && name.IndexOf('#') >= 0) name = name.Substring(name.IndexOf('#') + 1);
            if (idNo != null && idNo.IndexOf('#') >= 0) idNo = idNo.Substring(idNo.IndexOf('#') + 1);
            if (token == null || uid == null || name == null || idNo == null || !uint.TryParse(token, out role) || uid != token + "#" + token)
            { status = -1; message = "参数错误"; }
            else if (server.Accounts.AccountOfRole(role) == null) { status = -3; message = "用户不存在"; }
            else if (server.Accounts.VerifiedOf(role) == 1 || server.Accounts.VerifiedOf(role) == 2) { status = -2; message = "已认证"; }
            else if (new[] { "imageZ", "imageF", "imageHand" }.Any(k => !form.TryGetValue(k, out var img) || img.Length == 0))
            { status = -1; message = "缺少照片"; }
            else if (name.Trim() == "" || !Accounts.IsIdNumber(idNo.Trim()))
            {
                status = 0; message = "认证失败";
                server.Accounts.SetVerified(role, 4);
            }
            else
            {
                status = 1; message = "请求成功";
                server.Accounts.SetIdentity(role, name.Trim(), idNo.Trim());
                server.Accounts.SetVerified(role, 1);
            }
            server.Log($"http: real-name role {role} name '{name}' id '{idNo}' -> {status}");
            return $"{{\"status\":{status},\"message\":{Q(message)},\"datas\":{(status == 1 ? 1 : 0)}}}";
        }

        // ---- 8086 SMS gateway: logs the phone and the code, keeps the last code per phone
        string Sms(byte[] input)
        {
            var j = JsonMapper.ToObject(Encoding.UTF8.GetString(input));
            string mobile = Get(j, "mobile"), content = Get(j, "content");
            var m = Regex.Match(content, "%a3%ba(\\d+)%a3%ac");
            if (!m.Success) m = Regex.Match(content, "(\\d{4,8})");
            string code = m.Success ? m.Groups[1].Value : "";
            if (mobile != "") server.SmsCodes[mobile] = code;
            server.Log($"sms: phone {mobile} code {code}");
            return $"{{\"result\":0,\"msgid\":{Interlocked.Increment(ref smsId)},\"custid\":{Q(Get(j, "custid"))}}}";
        }

        static string Get(JsonData j, string k) => j.IsObject && j.ContainsKey(k) && j[k] != null ? j[k].ToString() : "";

        // ---- 8080 Config.xml and the bundles (zip archives: one entry per asset)
        byte[] ConfigFile(string path)
        {
            if (path == "/Config/Config.xml") return ReadData("Config.xml");
            var parts = path.Trim('/').Split('/');
            if (parts.Length != 2 || !Platforms.Contains(parts[0])) return null;
            switch (parts[1])
            {
                case "xml_config": return XmlConfigBundle();
                case "flag": return ReadData("flag");
                case "tex_cn": return SpriteBundle("tex_cn.txt");
                case "tex_en": return SpriteBundle("tex_en.txt");
                default: return null;
            }
        }

        byte[] ReadData(string name)
        {
            var p = Path.Combine(server.DataDir, name);
            return File.Exists(p) ? File.ReadAllBytes(p) : null;
        }

        /// <summary>Every file of data/xml_config/ as an entry under its file name.</summary>
        byte[] XmlConfigBundle()
        {
            var dir = Path.Combine(server.DataDir, "xml_config");
            if (!Directory.Exists(dir)) return null;
            return Zip(Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal).Select(f => (Path.GetFileName(f), File.ReadAllBytes(f))));
        }

        /// <summary>One empty "&lt;name&gt;.png" entry per sprite name listed in the text file.</summary>
        byte[] SpriteBundle(string list)
        {
            var p = Path.Combine(server.DataDir, list);
            if (!File.Exists(p)) return null;
            var names = File.ReadAllLines(p, Encoding.UTF8).Select(l => l.Trim()).Where(l => l != "").Distinct();
            return Zip(names.Select(n => (n + ".png", new byte[0])));
        }

        public static byte[] Zip(IEnumerable<(string name, byte[] data)> entries)
        {
            using (var ms = new MemoryStream())
            {
                using (var z = new ZipArchive(ms, ZipArchiveMode.Create, true, Encoding.UTF8))
                    foreach (var (name, data) in entries)
                        using (var s = z.CreateEntry(name).Open()) s.Write(data, 0, data.Length);
                return ms.ToArray();
            }
        }
    }
}
