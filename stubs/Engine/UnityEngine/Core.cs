// Stand-in for UnityEngine's application services: Debug, Application, Screen, PlayerPrefs, JsonUtility, Resources,
// TextAsset, AndroidJavaClass and the inspector attributes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    /// <summary>
    /// The min and max values are dropped, while Unity's RangeAttribute keeps both as fields for
    /// the inspector.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0, m_Type1, m_Type2;
        public RequireComponent(Type t) { m_Type0 = t; }
    }

    public class UnityException : Exception { public UnityException() { } public UnityException(string message) : base(message) { } }

    public enum LogType { Error, Warning = 2, Log, Exception }

    public static class Debug
    {
        // Host hooks: every message goes to Listener (if set) and, unless Quiet, to the console; exceptions are kept.
        internal static Action<LogType, string> Listener;
        internal static bool Quiet;
        internal static readonly List<Exception> Exceptions = new List<Exception>();
        static void Write(LogType type, object message)
        {
            var s = message?.ToString() ?? "Null";
            Listener?.Invoke(type, s);
            if (!Quiet) Console.WriteLine(type == LogType.Log ? s : "[" + type + "] " + s);
        }
        public static void Log(object message) => Write(LogType.Log, message);
        public static void LogWarning(object message) => Write(LogType.Warning, message);
        public static void LogError(object message) => Write(LogType.Error, message);
        public static void LogException(Exception e) { Exceptions.Add(e); Write(LogType.Exception, e); }
    }

    public enum RuntimePlatform { IPhonePlayer = 8, Android = 11 }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        static string data, persistent;
        public static string dataPath { get => data ??= FindDataPath(); internal set => data = value; }
        public static string persistentDataPath
        {
            get
            {
                if (persistent == null)
                {
                    // The folder sits under the system temp path and is shared by every run,
                    // unlike Unity's per-application folder on each platform.
                    persistent = Path.Combine(Path.GetTempPath(), "TeltaTix", "persistent");
                    Directory.CreateDirectory(persistent);
                }
                return persistent;
            }
            internal set { persistent = value; if (value != null) Directory.CreateDirectory(value); PlayerPrefs.Reload(); }
        }
        public static string streamingAssetsPath => Path.Combine(dataPath, "StreamingAssets");
        public static RuntimePlatform platform { get; internal set; } = RuntimePlatform.Android;
        public static bool isMobilePlatform => platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer;
        public static NetworkReachability internetReachability { get; internal set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        // Host hooks: Quit sends OnApplicationQuit and raises QuitRequested; OpenURL records the address.
        internal static bool QuitRequested;
        internal static readonly List<string> OpenedUrls = new List<string>();
        /// <summary>
        /// The first call sends OnApplicationQuit and sets a flag, and the loop then keeps running.
        /// In a built Unity player the application exits.
        /// </summary>
        public static void Quit() { if (QuitRequested) return; QuitRequested = true; EngineLoop.SendToAll("OnApplicationQuit"); }
        /// <summary>
        /// The address is recorded and logged, where Unity opens it in the browser or in the app
        /// that handles it.
        /// </summary>
        public static void OpenURL(string url) { OpenedUrls.Add(url); Debug.Log("OpenURL " + url); }
        internal static void Reset() { QuitRequested = false; OpenedUrls.Clear(); internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork; }

        static string FindDataPath()
        {
            for (var d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
                if (Directory.Exists(Path.Combine(d.FullName, "Assets", "GameMain"))) return Path.Combine(d.FullName, "Assets");
            return Path.Combine(Directory.GetCurrentDirectory(), "Assets");
        }
    }

    public static class SleepTimeout { public const int NeverSleep = -1; }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed here, while Unity reports the real screen size.
        /// </summary>
        public static int width { get; } = 1080;
        public static int height { get; } = 1920;
        public static int sleepTimeout { get; set; } = -2;
    }

    // PlayerPrefs: a JSON file under persistentDataPath, written on every Set/Delete and on Save.
    public static class PlayerPrefs
    {
        static Dictionary<string, object> prefs;
        internal static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
        static Dictionary<string, object> Prefs
        {
            get
            {
                if (prefs != null) return prefs;
                prefs = new Dictionary<string, object>();
                if (File.Exists(FilePath))
                    foreach (var kv in JsonNode.Parse(File.ReadAllText(FilePath)).AsObject())
                    {
                        var v = kv.Value.AsValue();
                        prefs[kv.Key] = v.TryGetValue(out string s) ? s : v.GetValue<int>();
                    }
                return prefs;
            }
        }
        internal static void Reload() => prefs = null;
        public static void Save() => File.WriteAllText(FilePath, JsonSerializer.Serialize(Prefs));
        /// <summary>
        /// Every set writes the file at once, while Unity keeps changes in memory until Save or
        /// quit.
        /// </summary>
        static void Set(string key, object v) { Prefs[key] = v; Save(); }
        public static void SetString(string key, string value) => Set(key, value ?? "");
        public static void SetInt(string key, int value) => Set(key, value);
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) => Prefs.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => Prefs.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static bool HasKey(string key) => Prefs.ContainsKey(key);
        public static void DeleteKey(string key) { if (Prefs.Remove(key)) Save(); }
    }

    // JsonUtility: public fields (and [SerializeField] ones) of [Serializable] types, as Unity's serializer maps them.
    public static class JsonUtility
    {
        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));
        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json)) return null;
            var obj = Activator.CreateInstance(type, true);
            Fill(JsonNode.Parse(json), obj);
            return obj;
        }
        static IEnumerable<FieldInfo> Fields(Type t) => t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            .Where(f => (f.Attributes & FieldAttributes.NotSerialized) == 0 && (f.IsPublic || f.IsDefined(typeof(SerializeField))));

        static void Fill(JsonNode node, object obj)
        {
            if (!(node is JsonObject o)) return;
            foreach (var f in Fields(obj.GetType()))
                if (o.TryGetPropertyValue(f.Name, out var v)) f.SetValue(obj, Read(v, f.FieldType));
        }
        static object Read(JsonNode v, Type t)
        {
            if (v == null) return t.IsValueType ? Activator.CreateInstance(t) : t == typeof(string) ? "" : null;
            if (t == typeof(string)) return v is JsonValue sv && sv.TryGetValue(out string s) ? s : v.ToJsonString();
            if (t == typeof(bool)) return v.GetValue<bool>();
            if (t.IsEnum) return Enum.ToObject(t, v.GetValue<long>());
            if (t.IsPrimitive || t == typeof(decimal))
            {
                var je = v.GetValue<JsonElement>();
                return Convert.ChangeType(je.ValueKind == JsonValueKind.String ? je.GetString() : je.GetRawText(), t, CultureInfo.InvariantCulture);
            }
            if (t.IsArray)
            {
                var items = v.AsArray().Select(x => Read(x, t.GetElementType())).ToArray();
                var a = Array.CreateInstance(t.GetElementType(), items.Length);
                for (int i = 0; i < items.Length; i++) a.SetValue(items[i], i);
                return a;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var l = (System.Collections.IList)Activator.CreateInstance(t);
                foreach (var x in v.AsArray()) l.Add(Read(x, t.GetGenericArguments()[0]));
                return l;
            }
            if (typeof(Object).IsAssignableFrom(t)) return null;
            var o = Activator.CreateInstance(t, true);
            Fill(v, o);
            return o;
        }
    }

    public class TextAsset : Object
    {
        readonly byte[] data;
        internal TextAsset(byte[] bytes, string name = "") { data = bytes; this.name = name; }
        public string text => System.Text.Encoding.UTF8.GetString(data);
        public override string ToString() => text;
    }

    // Resources: nothing is packed, so a prefab loads as a placeholder asset (the game instantiates it).
    public static class Resources
    {
        /// <summary>
        /// This always asks for a GameObject, while Unity's non-generic Load returns the first
        /// asset at the path of any type.
        /// </summary>
        public static Object Load(string path) => Load<GameObject>(path);
        /// <summary>
        /// Every path gives a placeholder here, while Unity returns null when no asset sits at that
        /// path under a Resources folder.
        /// </summary>
        public static T Load<T>(string path) where T : Object =>
            typeof(T) == typeof(GameObject) ? (T)(Object)Placeholder.Asset(path) : (T)Placeholder.Blank(typeof(T), System.IO.Path.GetFileName(path), null);
        /// <summary>
        /// The operation is done at once and frees nothing, while Unity unloads unreferenced assets
        /// over time.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();
    }

    // AndroidJavaClass: the host registers a handler per Java class name, called with (method name, args) -> result.
    public class AndroidJavaClass
    {
        internal static readonly Dictionary<string, Func<string, object[], object>> Handlers = new Dictionary<string, Func<string, object[], object>>();
        internal static void Register(string className, Func<string, object[], object> handler) => Handlers[className] = handler;
        readonly string className;
        public AndroidJavaClass(string className) { this.className = className; }
        /// <summary>
        /// A class name with no registered handler returns null without complaint, where Unity's
        /// AndroidJavaClass calls the Java method through JNI.
        /// </summary>
        object Do(string method, object[] args) => Handlers.TryGetValue(className, out var h) ? h(method, args) : null;
        public void CallStatic(string method, params object[] args) => Do(method, args);
    }
}
