// Stand-in for Unity Game Framework's runtime components (UnityGameFramework.Runtime): registry, events, data tables,
// localization, settings, downloads, resources, procedures, and UGF's Unity extension methods.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using System.Xml;
using GameFramework;
using GameFramework.DataTable;
using GameFramework.Event;
using GameFramework.Fsm;
using GameFramework.Localization;
using GameFramework.Procedure;
using GameFramework.Resource;
using UnityEngine;
using Object = UnityEngine.Object;

namespace UnityGameFramework.Runtime
{
    /// <summary>
    /// Runtime components register themselves in GameEntry on Awake and are looked up there by
    /// exact type. Fired events wait in a queue until EventComponent's Update, and downloads, asset
    /// loads and newly loaded UI forms likewise finish in a later Update. The procedure state
    /// machine is created and then ticked from ProcedureComponent's Update.
    /// </summary>
    public enum ShutdownType { Quit = 2 }

    public static class GameEntry
    {
        private static readonly List<GameFrameworkComponent> components = new List<GameFrameworkComponent>();
        static GameEntry() { EngineLoop.OnReset += () => components.Clear(); }

        public static T GetComponent<T>() where T : GameFrameworkComponent => (T)GetComponent(typeof(T));
        public static GameFrameworkComponent GetComponent(Type type)
        {
            foreach (GameFrameworkComponent c in components) if (c != null && c.GetType() == type) return c;
            return null;
        }

        internal static void RegisterComponent(GameFrameworkComponent component)
        {
            components.RemoveAll(c => c == null);
            if (GetComponent(component.GetType()) != null) { Log.Error($"Game Framework component type '{component.GetType().FullName}' is already exist."); return; }
            components.Add(component);
        }

        public static void Shutdown(ShutdownType shutdownType)
        {
            Log.Info($"Shutdown Game Framework ({shutdownType})...");
            HashSet<GameObject> roots = new HashSet<GameObject>();
            foreach (GameFrameworkComponent c in components) if (c != null) roots.Add(c.transform.root.gameObject);
            components.Clear();
            foreach (GameObject root in roots) Object.Destroy(root);
            Application.Quit();
        }

        // Repo root: the folder holding Assets/ (asset names such as "Assets/GameMain/..." are relative to it).
        internal static string AssetPath(string assetName) => Path.Combine(Path.GetDirectoryName(Application.dataPath), assetName ?? "");
    }

    public abstract class GameFrameworkComponent : MonoBehaviour
    {
        protected virtual void Awake() { GameEntry.RegisterComponent(this); }
    }

    public sealed class BaseComponent : GameFrameworkComponent
    {
        /// <summary>
        /// Always false in this stub, since the property has no setter; in the real component it is
        /// set in the inspector.
        /// </summary>
        public bool EditorResourceMode { get; }
    }

    /// <summary>
    /// These components have no members here and only register with GameEntry; none of their real
    /// members exist in this stub.
    /// </summary>
    public sealed class DataNodeComponent : GameFrameworkComponent { }
    public sealed class DebuggerComponent : GameFrameworkComponent { }
    public sealed class EntityComponent : GameFrameworkComponent { }
    public sealed class FsmComponent : GameFrameworkComponent { }
    public sealed class NetworkComponent : GameFrameworkComponent { }
    public sealed class ObjectPoolComponent : GameFrameworkComponent { }
    public sealed class SceneComponent : GameFrameworkComponent { }
    public sealed class SoundComponent : GameFrameworkComponent { }
    public sealed class WebRequestComponent : GameFrameworkComponent { }

    public sealed class EventComponent : GameFrameworkComponent
    {
        private readonly Dictionary<int, List<EventHandler<GameEventArgs>>> handlers = new Dictionary<int, List<EventHandler<GameEventArgs>>>();
        private readonly Queue<(object sender, GameEventArgs e)> events = new Queue<(object, GameEventArgs)>();

        public bool Check(int id, EventHandler<GameEventArgs> handler) => handlers.TryGetValue(id, out var list) && list.Contains(handler);

        public void Subscribe(int id, EventHandler<GameEventArgs> handler)
        {
            if (handler == null) throw new GameFrameworkException("Event handler is invalid.");
            if (!handlers.TryGetValue(id, out var list)) handlers[id] = list = new List<EventHandler<GameEventArgs>>();
            else if (list.Contains(handler)) throw new GameFrameworkException($"Event '{id}' not allow duplicate handler.");
            list.Add(handler);
        }

        public void Unsubscribe(int id, EventHandler<GameEventArgs> handler)
        {
            if (handler == null) throw new GameFrameworkException("Event handler is invalid.");
            if (!handlers.TryGetValue(id, out var list) || !list.Remove(handler)) throw new GameFrameworkException($"Event '{id}' not exists specified handler.");
        }

        // Queued: delivered in this component's next Update.
        public void Fire(object sender, GameEventArgs e)
        {
            if (e == null) throw new GameFrameworkException("Event is invalid.");
            lock (events) events.Enqueue((sender, e));
        }

        private void Handle(object sender, GameEventArgs e)
        {
            if (handlers.TryGetValue(e.Id, out var list))
                foreach (EventHandler<GameEventArgs> h in list.ToArray())
                    if (list.Contains(h)) h(sender, e);
            e.Clear();
        }

        // Forms opened before an event was fired are loaded first, so a form that subscribes in OnOpen gets it.
        private void Update()
        {
            while (true)
            {
                (object sender, GameEventArgs e) item;
                lock (events) { if (events.Count == 0) return; }
                GameEntry.GetComponent<UIComponent>()?.LoadPending();
                lock (events) { if (events.Count == 0) return; item = events.Dequeue(); }
                Handle(item.sender, item.e);
            }
        }
    }

    public sealed class DataTableComponent : GameFrameworkComponent
    {
        private readonly Dictionary<Type, object> tables = new Dictionary<Type, object>();

        public bool HasDataTable<T>() where T : IDataRow => tables.ContainsKey(typeof(T));
        public IDataTable<T> GetDataTable<T>() where T : IDataRow => tables.TryGetValue(typeof(T), out object t) ? (IDataTable<T>)t : null;

        // Reads the tab-separated text file synchronously; '#' lines and blank lines are skipped, every other line is one row.
        public void LoadDataTable<T>(string dataTableName, string dataTableAssetName) where T : IDataRow, new()
        {
            if (HasDataTable<T>()) throw new GameFrameworkException($"Already exist data table '{typeof(T).FullName}'.");
            string path = GameEntry.AssetPath(dataTableAssetName);
            if (!File.Exists(path)) throw new GameFrameworkException($"Load data table '{dataTableName}' failure: asset '{dataTableAssetName}' does not exist.");
            DataTable<T> table = new DataTable<T>();
            foreach (string raw in File.ReadAllText(path).Split('\n'))
            {
                string line = raw.TrimEnd('\r');
                if (string.IsNullOrWhiteSpace(line) || line.StartsWith("#")) continue;
                T row = new T();
                try { row.ParseDataRow(line); }
                catch (Exception ex) { throw new GameFrameworkException($"Can not parse data table '{dataTableName}' row '{line}': {ex.Message}", ex); }
                table.AddDataRow(row);
            }
            tables.Add(typeof(T), table);
        }
    }

    public sealed class LocalizationComponent : GameFrameworkComponent
    {
        private readonly Dictionary<string, string> strings = new Dictionary<string, string>();
        /// <summary>
        /// Fixed to English in this stub; the real component lets the language be set.
        /// </summary>
        public Language Language { get; } = Language.English;

        public void LoadDictionary(string dictionaryName, string dictionaryAssetName)
        {
            string path = GameEntry.AssetPath(dictionaryAssetName);
            if (!File.Exists(path)) throw new GameFrameworkException($"Load dictionary '{dictionaryName}' failure: asset '{dictionaryAssetName}' does not exist.");
            if (!ParseDictionary(File.ReadAllText(path))) throw new GameFrameworkException($"Can not parse dictionary '{dictionaryName}'.");
        }

        // GF's XML: <Dictionaries><Dictionary Language="English"><String Key="k" Value="v"/>...; other languages are skipped.
        public bool ParseDictionary(string text)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(text);
                XmlNode root = doc.SelectSingleNode("Dictionaries");
                if (root == null) return false;
                foreach (XmlNode dict in root.ChildNodes)
                {
                    if (dict.Name != "Dictionary" || dict.Attributes?["Language"] == null) continue;
                    if (!Enum.TryParse(dict.Attributes["Language"].Value, out Language l) || l != Language) continue;
                    foreach (XmlNode s in dict.ChildNodes)
                    {
                        if (s.Name != "String") continue;
                        string key = s.Attributes["Key"].Value, value = s.Attributes["Value"].Value;
                        if (strings.ContainsKey(key)) { Log.Warning($"Can not add raw string with key '{key}' which may be invalid or duplicate."); return false; }
                        strings.Add(key, value);
                    }
                }
                return true;
            }
            catch (Exception ex) { Log.Warning("Can not parse dictionary: " + ex.Message); return false; }
        }

        public string GetRawString(string key) => key != null && strings.TryGetValue(key, out string v) ? v : null;

        public string GetString(string key, params object[] args)
        {
            string value = GetRawString(key);
            if (value == null) return "<NoKey>" + key;
            if (args == null || args.Length == 0) return value;
            try { return string.Format(value, args); }
            catch (FormatException ex) { return $"<Error>{key},{value},{string.Join(",", args)},{ex.Message}"; }
        }
    }

    // Settings live in PlayerPrefs, as GF's default setting helper keeps them.
    public sealed class SettingComponent : GameFrameworkComponent
    {
        public int GetInt(string settingName) => PlayerPrefs.GetInt(settingName, 0);
    }

    /// <summary>
    /// Unlike the real event, this one carries no serial id, download path or downloaded length,
    /// and the failure event below carries no uri or error message.
    /// </summary>
    public sealed class DownloadSuccessEventArgs : GameEventArgs
    {
        public static readonly int EventId = typeof(DownloadSuccessEventArgs).GetHashCode();
        public override int Id => EventId;
        public string DownloadUri { get; internal set; }
        public object UserData { get; internal set; }
    }

    public sealed class DownloadFailureEventArgs : GameEventArgs
    {
        public static readonly int EventId = typeof(DownloadFailureEventArgs).GetHashCode();
        public override int Id => EventId;
        public object UserData { get; internal set; }
    }

    // Real downloads over loopback HTTP (or file://), written to downloadPath; results are fired as events from Update.
    public sealed class DownloadComponent : GameFrameworkComponent
    {
        private static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        private readonly List<(string path, string uri, object userData, Task<byte[]> task)> tasks = new List<(string, string, object, Task<byte[]>)>();

        /// <summary>
        /// Returns nothing here, whereas the real AddDownload returns a serial id for the new task.
        /// </summary>
        public void AddDownload(string downloadPath, string downloadUri, object userData)
        {
            if (string.IsNullOrEmpty(downloadPath)) throw new GameFrameworkException("Download path is invalid.");
            if (string.IsNullOrEmpty(downloadUri)) throw new GameFrameworkException("Download uri is invalid.");
            tasks.Add((downloadPath, downloadUri, userData, Fetch(downloadUri)));
        }

        private static async Task<byte[]> Fetch(string uri)
        {
            Uri u = new Uri(uri);
            if (u.IsFile) return await File.ReadAllBytesAsync(u.LocalPath);
            if (!u.IsLoopback) throw new HttpRequestException("Network is unreachable: " + u.Host);
            return await http.GetByteArrayAsync(u);
        }

        private void Update()
        {
            EventComponent events = GameEntry.GetComponent<EventComponent>();
            foreach (var t in tasks.ToArray())
            {
                if (!t.task.IsCompleted) continue;
                tasks.Remove(t);
                string error = null;
                if (t.task.IsCompletedSuccessfully)
                {
                    try
                    {
                        string dir = Path.GetDirectoryName(Path.GetFullPath(t.path));
                        if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
                        File.WriteAllBytes(t.path, t.task.Result);
                    }
                    catch (Exception ex) { error = ex.Message; }
                }
                else error = t.task.Exception?.GetBaseException().Message ?? "Download canceled.";
                GameEventArgs e = error == null
                    ? new DownloadSuccessEventArgs { DownloadUri = t.uri, UserData = t.userData }
                    : new DownloadFailureEventArgs { UserData = t.userData };
                if (error != null) Log.Warning($"Download '{t.uri}' failure: {error}");
                events?.Fire(this, e);
            }
        }
    }

    // Loads assets from the repo's Assets/ folder and calls back on the next frame: text assets from their file, prefabs as
    // placeholders, art blank.
    public sealed class ResourceComponent : GameFrameworkComponent
    {
        private readonly List<Action> pending = new List<Action>();
        private readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

        public void LoadAsset(string assetName, LoadAssetCallbacks loadAssetCallbacks, object userData = null)
        {
            if (string.IsNullOrEmpty(assetName)) throw new GameFrameworkException("Asset name is invalid.");
            if (loadAssetCallbacks == null) throw new GameFrameworkException("Load asset callbacks is invalid.");
            pending.Add(() =>
            {
                object asset = LoadAssetNow(assetName, out LoadResourceStatus status, out string error);
                // The duration passed is always zero, while the real resource manager reports how
                // long the load took.
                if (asset != null) loadAssetCallbacks.LoadAssetSuccessCallback(assetName, asset, 0f, userData);
                else if (loadAssetCallbacks.LoadAssetFailureCallback != null) loadAssetCallbacks.LoadAssetFailureCallback(assetName, status, error, userData);
                else Log.Warning($"Load asset '{assetName}' failure: {error}");
            });
        }

        private void Update()
        {
            Action[] now = pending.ToArray();
            pending.Clear();
            foreach (Action a in now) a();
        }

        private object LoadAssetNow(string assetName, out LoadResourceStatus status, out string error)
        {
            status = LoadResourceStatus.Success; error = null;
            string path = GameEntry.AssetPath(assetName);
            switch (Path.GetExtension(assetName).ToLowerInvariant())
            {
                case ".prefab":
                    if (!prefabs.TryGetValue(assetName, out GameObject prefab) || prefab == null) prefabs[assetName] = prefab = Placeholder.Asset(assetName);
                    return prefab;
                case ".png": case ".jpg": case ".jpeg": case ".tga": case ".psd": case ".bmp": case ".gif":
                    // An image missing on disk still loads, as a new 2 by 2 texture named after
                    // the asset, where the real manager would report that the asset does not
                    // exist.
                    Texture2D tex = new Texture2D(2, 2);
                    if (File.Exists(path)) tex.LoadImage(File.ReadAllBytes(path));
                    tex.name = Path.GetFileNameWithoutExtension(assetName);
                    return tex;
            }
            if (!File.Exists(path)) { status = LoadResourceStatus.NotExist; error = $"Asset '{assetName}' is not exist."; return null; }
            return new TextAsset(File.ReadAllBytes(path), Path.GetFileNameWithoutExtension(assetName));
        }
    }

    public sealed class ProcedureComponent : GameFrameworkComponent, IProcedureManager
    {
        public string EntranceProcedureTypeName;
        private Fsm<IProcedureManager> fsm;
        private bool pendingStart;

        // The entrance is entered on the first Update after Start, once every component's Start has run.
        private void Start() { pendingStart = true; }

        private void Update()
        {
            if (pendingStart)
            {
                pendingStart = false;
                if (string.IsNullOrEmpty(EntranceProcedureTypeName)) { Log.Error("Entrance procedure is invalid."); return; }
                Type type = FindType(EntranceProcedureTypeName);
                if (type == null || !typeof(ProcedureBase).IsAssignableFrom(type)) { Log.Error($"Can not find procedure type '{EntranceProcedureTypeName}'."); return; }
                fsm = new Fsm<IProcedureManager>();
                fsm.Start(type);
                return;
            }
            fsm?.Update(Time.deltaTime, Time.unscaledDeltaTime);
        }

        private void OnDestroy() { fsm?.Shutdown(); }

        /// <summary>
        /// If no assembly has a type with the full name, any type whose short name matches is
        /// taken; the real helper looks types up by full name only.
        /// </summary>
        internal static Type FindType(string name)
        {
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type t = asm.GetType(name);
                if (t != null) return t;
            }
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = asm.GetTypes(); } catch (System.Reflection.ReflectionTypeLoadException ex) { types = ex.Types; }
                foreach (Type t in types) if (t != null && t.Name == name) return t;
            }
            return null;
        }
    }
}

public static class UnityExtension
{
    public static T GetOrAddComponent<T>(this GameObject gameObject) where T : Component
    {
        T c = gameObject.GetComponent<T>();
        return c != null ? c : gameObject.AddComponent<T>();
    }

    public static void SetLayerRecursively(this GameObject gameObject, int layer)
    {
        gameObject.layer = layer;
        Transform t = gameObject.transform;
        for (int i = 0; i < t.childCount; i++) t.GetChild(i).gameObject.SetLayerRecursively(layer);
    }

    // Turns the transform in the horizontal plane towards the point (x, 0, y).
    public static void LookAt2D(this Transform transform, Vector2 lookAtPoint2D)
    {
        Vector3 dir = new Vector3(lookAtPoint2D.x, 0f, lookAtPoint2D.y) - transform.position;
        dir.y = 0f;
        if (dir.magnitude > 0f) transform.rotation = Quaternion.LookRotation(dir.normalized, Vector3.up);
    }

    public static void AddLocalPositionY(this Transform transform, float deltaValue)
    {
        Vector3 p = transform.localPosition;
        p.y += deltaValue;
        transform.localPosition = p;
    }
}
