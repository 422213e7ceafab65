// Stand-in for the game's HTTP server: an HttpListener on 127.0.0.1 that answers the client's msgNames
// (reply JSON {success, data, error}) from the files under data/, keeps users, SMS codes, orders and
// comments in memory, logs every request, and serves static files (bundles, files.txt, Vuforia data, images).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

namespace GameServer
{
    public class User { public string Id, Phone, Username, Nickname, PasswordHash; }
    public class CodeSession { public string SessionId, Phone, Code; public bool Verified; }
    public class Comment { public string Id; public Dictionary<string, string> Fields; }
    public class RequestRecord { public string MsgName; public Dictionary<string, string> Fields; }

    public class Order
    {
        // StatusFlag "0" unpaid, "1" paid. Nothing in the server sets "1": there is no payment callback.
        public string Id, UserId, PackageId, LandMarkId, MarketCode, Remark, TotalPrice, DealPrice, PayMode = "", StatusFlag = "0", CreateTime;
    }

    public partial class Server
    {
        public readonly object Sync = new object();
        public readonly List<User> Users = new List<User>();
        public readonly List<CodeSession> Codes = new List<CodeSession>();
        public readonly List<Order> Orders = new List<Order>();
        public readonly List<Comment> Comments = new List<Comment>();
        public readonly List<RequestRecord> Requests = new List<RequestRecord>();
        public Action<string> Log = s => Console.WriteLine("[GameServer] " + s);
        public string DataDir { get; private set; }
        public int Port { get; private set; }
        public string BaseUrl { get; private set; }

        HttpListener listener;
        static readonly JsonDocumentOptions DocOptions = new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true };
        static readonly JsonSerializerOptions OutOptions = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        public Server(string dataDir = null)
        {
            DataDir = dataDir ?? FindDataDir();
            LoadData();
        }

        public string Start(int port = 0)
        {
            for (int attempt = 0; ; attempt++)
            {
                int p = port != 0 ? port : FreePort();
                var l = new HttpListener();
                l.Prefixes.Add("http://127.0.0.1:" + p + "/");
                try { l.Start(); }
                catch (HttpListenerException) when (port == 0 && attempt < 5) { l.Close(); continue; }
                listener = l;
                Port = p;
                BaseUrl = "http://127.0.0.1:" + p + "/";
                break;
            }
            Task.Run(Loop);
            Log("listening on " + BaseUrl + " (data " + DataDir + ")");
            return BaseUrl;
        }

        public void Stop()
        {
            var l = listener;
            listener = null;
            if (l != null) { try { l.Close(); } catch (ObjectDisposedException) { } }
        }

        public string CodeFor(string phone)
        {
            lock (Sync) return Codes.LastOrDefault(c => c.Phone == phone)?.Code;
        }

        public List<RequestRecord> RequestsNamed(string msgName)
        {
            lock (Sync) return Requests.Where(r => r.MsgName == msgName).ToList();
        }

        static int FreePort()
        {
            var t = new TcpListener(IPAddress.Loopback, 0);
            t.Start();
            int p = ((IPEndPoint)t.LocalEndpoint).Port;
            t.Stop();
            return p;
        }

        static string FindDataDir()
        {
            string d = Path.Combine(AppContext.BaseDirectory, "GameServerData");
            if (Directory.Exists(d)) return d;
            for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
            {
                string c = Path.Combine(dir.FullName, "stubs", "GameServer", "data");
                if (Directory.Exists(c)) return c;
            }
            throw new DirectoryNotFoundException("GameServer data folder not found");
        }

        async Task Loop()
        {
            var l = listener;
            while (l != null && l.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = await l.GetContextAsync(); }
                catch (Exception) { return; }
                _ = Task.Run(() => Handle(ctx));
            }
        }

        void Handle(HttpListenerContext ctx)
        {
            try
            {
                string path = Uri.UnescapeDataString(ctx.Request.Url.AbsolutePath).TrimStart('/');
                var fields = ReadFields(ctx.Request);
                int status = 200;
                byte[] body;
                string type = "application/json; charset=utf-8";
                lock (Sync)
                {
                    Requests.Add(new RequestRecord { MsgName = path, Fields = fields });
                    Log(ctx.Request.HttpMethod + " /" + path + (fields.Count > 0 ? " " + string.Join("&", fields.Select(kv => kv.Key + "=" + (kv.Key == "password" ? "***" : kv.Value))) : ""));
                    JsonNode reply = Dispatch(path, fields, ref status);
                    if (reply != null)
                        body = Encoding.UTF8.GetBytes(reply.ToJsonString(OutOptions).Replace("{base}", BaseUrl));
                    else
                        body = StaticFile(path, ref status, ref type);
                }
                ctx.Response.StatusCode = status;
                ctx.Response.ContentType = type;
                ctx.Response.ContentLength64 = body.Length;
                ctx.Response.OutputStream.Write(body, 0, body.Length);
                ctx.Response.Close();
            }
            catch (Exception e)
            {
                Log("request failed: " + e.Message);
                try { ctx.Response.StatusCode = 500; ctx.Response.Close(); } catch (Exception) { }
            }
        }

        static Dictionary<string, string> ReadFields(HttpListenerRequest req)
        {
            var f = new Dictionary<string, string>();
            ParseForm(req.Url.Query.TrimStart('?'), f);
            if (!req.HasEntityBody) return f;
            string text;
            using (var r = new StreamReader(req.InputStream, Encoding.UTF8)) text = r.ReadToEnd();
            string ct = req.ContentType ?? "";
            if (ct.Contains("json") || text.TrimStart().StartsWith("{"))
            {
                if (JsonNode.Parse(text) is JsonObject o)
                    foreach (var kv in o) f[kv.Key] = kv.Value is JsonValue v && v.TryGetValue(out string s) ? s : kv.Value?.ToJsonString() ?? "";
            }
            else if (ct.Contains("multipart/form-data"))
            {
                string boundary = "--" + ct.Substring(ct.IndexOf("boundary=") + 9).Trim('"');
                foreach (string part in text.Split(boundary))
                {
                    int n = part.IndexOf("name=\""), sep = part.IndexOf("\r\n\r\n");
                    if (n < 0 || sep < 0) continue;
                    string name = part.Substring(n + 6, part.IndexOf('"', n + 6) - n - 6);
                    string val = part.Substring(sep + 4);
                    f[name] = val.EndsWith("\r\n") ? val.Substring(0, val.Length - 2) : val;
                }
            }
            else ParseForm(text, f);
            return f;
        }

        static void ParseForm(string s, Dictionary<string, string> f)
        {
            foreach (string pair in s.Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                int i = pair.IndexOf('=');
                string k = i < 0 ? pair : pair.Substring(0, i), v = i < 0 ? "" : pair.Substring(i + 1);
                f[Uri.UnescapeDataString(k.Replace('+', ' '))] = Uri.UnescapeDataString(v.Replace('+', ' '));
            }
        }

        // ---- static files ----

        byte[] StaticFile(string path, ref int status, ref string type)
        {
            string filesDir = Path.GetFullPath(Path.Combine(DataDir, "files")) + Path.DirectorySeparatorChar;
            string rel = path.StartsWith("files/") ? path.Substring(6) : path;
            string full = Path.GetFullPath(Path.Combine(filesDir, rel));
            string ext = Path.GetExtension(rel).ToLowerInvariant();
            type = "application/octet-stream";
            if (full.StartsWith(filesDir) && File.Exists(full))
            {
                if (ext == ".txt" || ext == ".xml") type = "text/plain; charset=utf-8";
                return File.ReadAllBytes(full);
            }
            string dir = Path.GetDirectoryName(full);
            if (full.StartsWith(filesDir) && Path.GetFileName(full) == "files.txt" && Directory.Exists(dir))
            {
                type = "text/plain; charset=utf-8";
                return Encoding.UTF8.GetBytes(FileList(dir));
            }
            if (ext == ".png" || ext == ".jpg" || ext == ".jpeg")
            {
                type = "image/png";
                return Png((uint)rel.Aggregate(17, (h, ch) => h * 31 + ch));
            }
            status = 404;
            type = "application/json; charset=utf-8";
            return Encoding.UTF8.GetBytes(Fail("Not found: " + path).ToJsonString());
        }

        // One "relative/path|md5|size" line per file; the folder's own manifest bundle (named after the folder) first.
        static string FileList(string dir)
        {
            string self = Path.GetFileName(dir);
            var lines = Directory.GetFiles(dir, "*", SearchOption.AllDirectories)
                .Select(p => Path.GetRelativePath(dir, p).Replace('\\', '/'))
                .Where(r => r != "files.txt")
                .OrderBy(r => r.StartsWith(self) ? 0 : 1).ThenBy(r => r, StringComparer.Ordinal)
                .Select(r =>
                {
                    byte[] b = File.ReadAllBytes(Path.Combine(dir, r));
                    return r + "|" + Convert.ToHexStringLower(MD5.HashData(b)) + "|" + b.Length;
                });
            return string.Join("\n", lines);
        }

        // A 4x4 PNG of one colour, made here so that no image is checked in.
        static byte[] Png(uint seed)
        {
            var raw = new MemoryStream();
            for (int y = 0; y < 4; y++)
            {
                raw.WriteByte(0);
                for (int x = 0; x < 4; x++) { raw.WriteByte((byte)seed); raw.WriteByte((byte)(seed >> 8)); raw.WriteByte((byte)(seed >> 16)); raw.WriteByte(255); }
            }
            var z = new MemoryStream();
            using (var zs = new ZLibStream(z, CompressionLevel.Optimal, true)) raw.WriteTo(zs);
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            Chunk(png, "IHDR", new byte[] { 0, 0, 0, 4, 0, 0, 0, 4, 8, 6, 0, 0, 0 });
            Chunk(png, "IDAT", z.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void Chunk(Stream s, string name, byte[] data)
        {
            byte[] td = Encoding.ASCII.GetBytes(name).Concat(data).ToArray();
            WriteBE(s, (uint)data.Length);
            s.Write(td);
            uint c = 0xFFFFFFFF;
            foreach (byte b in td) { c ^= b; for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1; }
            WriteBE(s, ~c);
        }

        static void WriteBE(Stream s, uint v) { s.Write(new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v }); }

        // ---- replies ----

        static JsonObject Ok(JsonNode data) => new JsonObject { ["success"] = true, ["data"] = data, ["error"] = "" };
        static JsonObject Fail(string error) => new JsonObject { ["success"] = false, ["data"] = "", ["error"] = error };

        static JsonNode ReadJson(string path) => JsonNode.Parse(File.ReadAllText(path), null, DocOptions);

        static string Hash(string password) => Convert.ToHexStringLower(SHA256.HashData(Encoding.UTF8.GetBytes(password ?? "")));
    }
}
