// Stand-in for the Unity engine (not Unity): WWW, WWWForm and UnityWebRequest doing real HTTP (System.Net, background thread), loopback hosts only.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace UnityEngine
{
    static class Http
    {
        internal sealed class Job
        {
            public volatile bool done; public volatile bool aborted;
            public int code; public string status; public byte[] body; public string error; public bool networkError;
            public long got, total = -1, sent, toSend;
            public readonly Dictionary<string, string> headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        }
        internal static bool IsLoopback(Uri u) => u.IsLoopback || u.Host == "localhost" || (IPAddress.TryParse(u.Host.Trim('[', ']'), out var ip) && IPAddress.IsLoopback(ip));

        /// <summary>Starts the request on a background thread. Only loopback hosts are contacted (any other host fails as a network error).</summary>
        internal static Job Start(string url, string method, byte[] body, IDictionary<string, string> headers, int timeoutSeconds)
        {
            var job = new Job { toSend = body?.Length ?? 0 };
            var hdrs = headers == null ? new Dictionary<string, string>() : new Dictionary<string, string>(headers);
            var th = new Thread(() => Run(job, url, method, body, hdrs, timeoutSeconds)) { IsBackground = true, Name = "WWW " + url };
            th.Start();
            return job;
        }
        static void Run(Job job, string url, string method, byte[] body, Dictionary<string, string> headers, int timeoutSeconds)
        {
            HttpWebResponse resp = null;
            try
            {
                var uri = new Uri(url);
                if (!IsLoopback(uri)) throw new WebException("Cannot resolve destination host (the stand-in only contacts 127.0.0.1/localhost): " + uri.Host);
                var req = (HttpWebRequest)WebRequest.Create(uri);
                req.Method = method; req.Proxy = null; req.AllowAutoRedirect = true; req.KeepAlive = false;
                if (timeoutSeconds > 0) { req.Timeout = timeoutSeconds * 1000; req.ReadWriteTimeout = timeoutSeconds * 1000; }
                foreach (var h in headers)
                {
                    switch (h.Key.ToLowerInvariant())
                    {
                        case "content-type": req.ContentType = h.Value; break;
                        case "user-agent": req.UserAgent = h.Value; break;
                        case "accept": req.Accept = h.Value; break;
                        case "content-length": case "host": case "connection": break;
                        default: req.Headers[h.Key] = h.Value; break;
                    }
                }
                if (body != null && method != "GET" && method != "HEAD")
                {
                    req.ContentLength = body.Length;
                    using (var s = req.GetRequestStream()) s.Write(body, 0, body.Length);
                    job.sent = body.Length;
                }
                try { resp = (HttpWebResponse)req.GetResponse(); }
                catch (WebException we) when (we.Response is HttpWebResponse r) { resp = r; }
                job.code = (int)resp.StatusCode; job.status = resp.StatusDescription;
                foreach (string k in resp.Headers.AllKeys) job.headers[k] = resp.Headers[k];
                job.total = resp.ContentLength;
                var ms = new MemoryStream();
                using (var s = resp.GetResponseStream())
                {
                    var buf = new byte[16384]; int n;
                    while (s != null && (n = s.Read(buf, 0, buf.Length)) > 0) { if (job.aborted) throw new WebException("Request aborted"); ms.Write(buf, 0, n); job.got += n; }
                }
                job.body = ms.ToArray();
                if (job.code >= 400) job.error = job.code + " " + job.status;
            }
            catch (Exception e) { job.error = e.Message; job.networkError = true; job.body = job.body ?? new byte[0]; }
            finally { resp?.Close(); job.done = true; }
        }
        internal static string Decode(byte[] b)
        {
            if (b == null) return "";
            int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
            return Encoding.UTF8.GetString(b, skip, b.Length - skip);
        }
    }

    public sealed class WWWForm
    {
        readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();
        readonly List<Tuple<string, byte[], string, string>> m_Files = new List<Tuple<string, byte[], string, string>>();
        readonly string m_Boundary = "----StandInBoundary" + Guid.NewGuid().ToString("N").Substring(0, 16);
        public void AddField(string fieldName, string value) => m_Fields.Add(new KeyValuePair<string, string>(fieldName, value ?? ""));
        public void AddBinaryData(string fieldName, byte[] contents) => AddBinaryData(fieldName, contents, null, null);
        public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType)
            => m_Files.Add(Tuple.Create(fieldName, contents ?? new byte[0], fileName ?? fieldName + ".dat", mimeType ?? "application/octet-stream"));
        public Dictionary<string, string> headers => new Dictionary<string, string>
        {
            ["Content-Type"] = m_Files.Count > 0 ? "multipart/form-data; boundary=\"" + m_Boundary + "\"" : "application/x-www-form-urlencoded"
        };
        public byte[] data
        {
            get
            {
                if (m_Files.Count == 0)
                {
                    var sb = new StringBuilder();
                    foreach (var f in m_Fields) { if (sb.Length > 0) sb.Append('&'); sb.Append(WebUtility.UrlEncode(f.Key)).Append('=').Append(WebUtility.UrlEncode(f.Value)); }
                    return Encoding.UTF8.GetBytes(sb.ToString());
                }
                var ms = new MemoryStream();
                void W(string s) { var b = Encoding.UTF8.GetBytes(s); ms.Write(b, 0, b.Length); }
                foreach (var f in m_Fields)
                    W("--" + m_Boundary + "\r\nContent-Type: text/plain; charset=\"utf-8\"\r\nContent-disposition: form-data; name=\"" + f.Key + "\"\r\n\r\n" + f.Value + "\r\n");
                foreach (var f in m_Files)
                {
                    W("--" + m_Boundary + "\r\nContent-Type: " + f.Item4 + "\r\nContent-disposition: form-data; name=\"" + f.Item1 + "\"; filename=\"" + f.Item3 + "\"\r\n\r\n");
                    ms.Write(f.Item2, 0, f.Item2.Length); W("\r\n");
                }
                W("--" + m_Boundary + "--\r\n");
                return ms.ToArray();
            }
        }
    }

    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly Http.Job m_Job;
        public string url { get; }
        public WWW(string url) : this(url, null, null) { }
        public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            m_Job = Http.Start(url, postData != null ? "POST" : "GET", postData, headers, 0);
        }
        public bool isDone => m_Job.done;
        public override bool keepWaiting => !m_Job.done;
        public string error => m_Job.done ? m_Job.error : null;
        public byte[] bytes => m_Job.done ? m_Job.body ?? new byte[0] : new byte[0];
        public string text => m_Job.done ? Http.Decode(m_Job.body) : "";
        public float progress => m_Job.done ? 1f : m_Job.total > 0 ? Math.Min(0.99f, (float)m_Job.got / m_Job.total) : 0f;
        public void Dispose() { if (!m_Job.done) m_Job.aborted = true; }
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler : IDisposable
    {
        internal byte[] m_Data;
        public bool isDone { get; internal set; }
        public string text => m_Data == null ? "" : Http.Decode(m_Data);
        public virtual void Dispose() { }
    }
    public sealed class DownloadHandlerBuffer : DownloadHandler { }
    public class UploadHandler : IDisposable
    {
        internal byte[] m_Data;
        public string contentType { get; set; }
        public float progress { get; internal set; }
        public virtual void Dispose() { }
    }
    public sealed class UploadHandlerRaw : UploadHandler { public UploadHandlerRaw(byte[] data) { m_Data = data; } }

    public class UnityWebRequestAsyncOperation : AsyncOperation { public UnityWebRequest webRequest { get; internal set; } }

    public class UnityWebRequest : IDisposable
    {
        public const string kHttpVerbGET = "GET";
        readonly Dictionary<string, string> m_Headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        Http.Job m_Job; UnityWebRequestAsyncOperation m_Op;
        public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }
        public string url { get; set; }
        public string method { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public UploadHandler uploadHandler { get; set; }
        public int timeout { get; set; }
        public bool disposeDownloadHandlerOnDispose { get; set; } = true;
        public bool disposeUploadHandlerOnDispose { get; set; } = true;
        public void SetRequestHeader(string name, string value) => m_Headers[name] = value;

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            if (m_Job != null) throw new InvalidOperationException("UnityWebRequest has already been sent; cannot begin sending the request again");
            var h = new Dictionary<string, string>(m_Headers);
            if (uploadHandler != null && !h.ContainsKey("Content-Type")) h["Content-Type"] = uploadHandler.contentType ?? "application/octet-stream";
            m_Op = new UnityWebRequestAsyncOperation { webRequest = this };
            m_Job = Http.Start(url, method ?? kHttpVerbGET, uploadHandler?.m_Data, h, timeout);
            var op = m_Op; var job = m_Job;
            // This extra background thread polls every 2 ms, then fills the download handler and
            // finishes the operation from that thread, whereas Unity completes a request from its
            // main loop.
            new Thread(() =>
            {
                while (!job.done) Thread.Sleep(2);
                if (downloadHandler != null) { downloadHandler.m_Data = job.body; downloadHandler.isDone = true; }
                if (uploadHandler != null) uploadHandler.progress = 1f;
                op.Finish();
            }) { IsBackground = true }.Start();
            return m_Op;
        }
        public bool isDone => m_Op != null && m_Op.isDone;
        public long responseCode => isDone && !m_Job.networkError ? m_Job.code : 0;
        public void Dispose()
        {
            if (m_Job != null && !m_Job.done) m_Job.aborted = true;
            if (disposeDownloadHandlerOnDispose) downloadHandler?.Dispose();
            if (disposeUploadHandlerOnDispose) uploadHandler?.Dispose();
        }
    }
}
