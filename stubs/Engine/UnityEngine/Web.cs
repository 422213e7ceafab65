// Stand-in for UnityEngine.WWW and WWWForm: real HTTP to loopback hosts (HttpClient) and file:// reads, completing
// asynchronously and polled through isDone (a coroutine's `yield return www` waits for it).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        readonly List<(string name, string value)> fields = new List<(string, string)>();
        public void AddField(string fieldName, string value) => fields.Add((fieldName, value ?? ""));
        public byte[] data => Encoding.UTF8.GetBytes(string.Join("&", fields.Select(f => Uri.EscapeDataString(f.name) + "=" + Uri.EscapeDataString(f.value))));
    }

    public class WWW : CustomYieldInstruction, IDisposable
    {
        // Host hook: which hosts may really be called (default: loopback only; others fail as unreachable).
        internal static Func<Uri, bool> AllowHost = u => u.IsLoopback;
        static readonly HttpClient Client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        readonly Task<(byte[] bytes, string error)> task;
        readonly int startFrame = Time.frameCount;
        Texture2D tex;

        public WWW(string url) : this(url, null) { }
        public WWW(string url, WWWForm form)
        {
            this.url = url;
            task = Task.Run(() => Fetch(url, form?.data));
        }

        static async Task<(byte[], string)> Fetch(string url, byte[] post)
        {
            try
            {
                if (!Uri.TryCreate(url, UriKind.Absolute, out var uri) || (uri.Scheme != "file" && uri.Scheme != "http" && uri.Scheme != "https"))
                    return (new byte[0], "<url> malformed");
                if (uri.IsFile)
                    return File.Exists(uri.LocalPath) ? (await File.ReadAllBytesAsync(uri.LocalPath), null) : (new byte[0], "Couldn't open file " + uri.LocalPath);
                if (!AllowHost(uri)) return (new byte[0], "Cannot resolve destination host");
                using var req = new HttpRequestMessage(post != null ? HttpMethod.Post : HttpMethod.Get, uri);
                if (post != null)
                {
                    req.Content = new ByteArrayContent(post);
                    req.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
                }
                using var resp = await Client.SendAsync(req);
                var body = await resp.Content.ReadAsByteArrayAsync();
                return (body, (int)resp.StatusCode >= 400 ? (int)resp.StatusCode + " " + resp.ReasonPhrase : null);
            }
            catch (Exception e) { return (new byte[0], e is TaskCanceledException ? "Request timeout" : e.Message); }
        }

        public string url { get; }
        // As in Unity, a request is never done in the frame it was made, however fast the reply (else a caller's code after it runs late).
        public bool isDone => task.IsCompleted && Time.frameCount > startFrame;
        public override bool keepWaiting => !isDone;
        public string error => isDone ? task.Result.error : null;
        public byte[] bytes => isDone ? task.Result.bytes : new byte[0];
        public string text => Encoding.UTF8.GetString(bytes);
        public Texture2D texture
        {
            get
            {
                if (tex != null) return tex;
                tex = new Texture2D(2, 2);
                tex.LoadImage(bytes);
                return tex;
            }
        }
        // No sound is played; a WAV header gives the clip its length, other formats stay of zero length.
        public AudioClip GetAudioClip()
        {
            var b = bytes;
            var clip = new AudioClip { name = Path.GetFileNameWithoutExtension(url ?? "") };
            if (b.Length > 44 && Encoding.ASCII.GetString(b, 0, 4) == "RIFF")
            {
                int ch = BitConverter.ToInt16(b, 22), rate = BitConverter.ToInt32(b, 24), bits = BitConverter.ToInt16(b, 34);
                if (ch > 0 && rate > 0 && bits > 0) clip.length = (float)(b.Length - 44) / (ch * bits / 8) / rate;
            }
            return clip;
        }
        public void Dispose() { }
    }
}
