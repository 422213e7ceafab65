// Stand-in for UnityEngine.Object, GameObject, Component, Behaviour and MonoBehaviour: the object model and its messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        internal int id = ++nextId;
        internal bool destroyed;
        string objName = "";

        public string name { get => GetName(); set => SetName(value); }
        internal virtual string GetName() => objName;
        internal virtual void SetName(string value) => objName = value ?? "";
        public override string ToString() => name + " (" + GetType().Name + ")";
        public override bool Equals(object other) => other is Object o ? this == o : other == null && !this;
        public override int GetHashCode() => id;

        static bool Dead(Object o) => o is null || o.destroyed;
        public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Dead(o);

        public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Cloner.Clone(original, parent);

        public static void Destroy(Object obj)
        {
            if (Dead(obj)) return;
            if (obj is Transform) { Debug.LogError("Destroying the transform component is not permitted."); return; }
            if (!EngineLoop.pendingDestroys.Contains(obj)) EngineLoop.pendingDestroys.Add(obj);
        }
        internal virtual void DestroyNow() => destroyed = true;
        internal virtual Object Copy() { var o = (Object)MemberwiseClone(); o.id = ++nextId; return o; }

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
        public static Object[] FindObjectsOfType(Type type)
        {
            var list = new List<Object>();
            foreach (var go in GameObject.all.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) list.Add(go);
                foreach (var c in go.components)
                    if (!c.destroyed && type.IsInstanceOfType(c)) list.Add(c);
            }
            return list.ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool self = true, asset, placeholder;
        internal int fillDepth;
        Transform tr;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        public GameObject(string name, params Type[] types) : this(name, false)
        {
            foreach (var t in types) AddComponent(t);
        }
        internal GameObject(string name, bool rect, bool asset = false)
        {
            this.name = name;
            this.asset = asset;
            tr = rect ? new RectTransform() : new Transform();
            tr.gameObject = this;
            components.Add(tr);
            if (!asset) all.Add(this);
        }

        public Transform transform => tr;
        public GameObject gameObject => this;
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool activeSelf => self;
        public bool activeInHierarchy => self && (tr.parent == null || tr.parent.gameObject.activeInHierarchy);
        internal bool Live => !destroyed && !asset && activeInHierarchy;

        public void SetActive(bool value)
        {
            if (self == value) return;
            var before = EngineLoop.ActiveStates(this);
            self = value;
            EngineLoop.ApplyActivation(before);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        /// <summary>
        /// An abstract type or a non-Component type makes Unity log an error and add nothing. This
        /// stub instead adds a concrete subclass chosen by Placeholder.Concrete. It returns null
        /// only when no such subclass exists or the type is not a Component at all.
        /// </summary>
        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform)) return tr;
            if (type == typeof(RectTransform)) return ToRect();
            if (type.IsAbstract || !typeof(Component).IsAssignableFrom(type))
            {
                type = Placeholder.Concrete(type);
                if (type == null) return null;
            }
            foreach (var req in type.GetCustomAttributes<RequireComponent>(true))
                foreach (var r in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                    if (r != null && GetComponent(r) == null) AddComponent(r);
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            Placeholder.Fill(c);
            if (Live) EngineLoop.Activate(c);
            return c;
        }

        internal RectTransform ToRect()
        {
            if (tr is RectTransform rt) return rt;
            rt = new RectTransform { gameObject = this };
            rt.CopyFrom(tr);
            components[0] = rt;
            tr.destroyed = true;
            tr = rt;
            return rt;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type)
        {
            foreach (var c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            // Where no live component matches, Unity returns null. Here a placeholder object may
            // instead add and return a new component of that type (see Grow), so a lookup can
            // change the object's component list.
            return Grow(type);
        }
        // A placeholder grows what is asked of it, but no second game component: in Unity an object carries only its own.
        internal Component Grow(Type type)
        {
            if (!placeholder || destroyed || !Placeholder.IsEngine(type) && components.Any(c => c is MonoBehaviour && !Placeholder.IsEngine(c.GetType()))) return null;
            if (type == typeof(RectTransform)) return ToRect();
            if (!typeof(Component).IsAssignableFrom(type)) return null;
            return AddComponent(type);
        }
        public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();
        public Component[] GetComponents(Type type) => components.Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray();

        IEnumerable<GameObject> Descendants(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) yield break;
            yield return this;
            foreach (var ch in tr.children.ToArray())
                foreach (var g in ch.gameObject.Descendants(includeInactive)) yield return g;
        }
        /// <summary>
        /// As with GetComponent, a miss on a placeholder object grows the component on this object
        /// instead of giving null as Unity does.
        /// </summary>
        public T GetComponentInChildren<T>() =>
            (T)(object)(GetComponentsInChildren(typeof(T)).FirstOrDefault() ?? Grow(typeof(T)));
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) => Descendants(includeInactive).SelectMany(g => g.GetComponents<T>()).ToArray();
        Component[] GetComponentsInChildren(Type type) => Descendants(false).SelectMany(g => g.GetComponents(type)).ToArray();
        public T GetComponentInParent<T>()
        {
            for (var t = tr; t != null; t = t.parent)
                if (t.gameObject.activeInHierarchy) foreach (var c in t.gameObject.GetComponents<T>()) return c;
            return default;
        }

        public void SendMessage(string methodName, object value)
        {
            bool any = false;
            foreach (var c in components.ToArray())
                if (c is MonoBehaviour mb && !c.destroyed) any |= Messages.Send(mb, methodName, value);
            if (!any)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public static GameObject Find(string name)
        {
            if (name.Contains('/'))
            {
                var parts = name.TrimStart('/');
                int i = parts.IndexOf('/');
                string head = parts.Substring(0, i), rest = parts.Substring(i + 1);
                foreach (var r in all.ToArray())
                    if (!r.destroyed && r.tr.parent == null && r.name == head)
                    {
                        var t = r.tr.FindExisting(rest);
                        if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                    }
                return null;
            }
            return all.FirstOrDefault(g => !g.destroyed && g.name == name && g.activeInHierarchy);
        }

        internal override void DestroyNow()
        {
            if (destroyed) return;
            var wasLive = Live;
            foreach (var ch in tr.children.ToArray()) ch.gameObject.DestroyNow();
            foreach (var c in components.ToArray().Reverse()) EngineLoop.Teardown(c, wasLive);
            tr.SetParentRaw(null);
            destroyed = true;
            all.Remove(this);
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject { get => go; internal set => go = value; }
        public Transform transform => go?.transform;
        internal override string GetName() => go != null ? go.name : base.GetName();
        internal override void SetName(string value) { if (go != null) go.name = value; else base.SetName(value); }

        public T GetComponent<T>() => go.GetComponent<T>();
        public T[] GetComponents<T>() => go.GetComponents<T>();
        public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive) => go.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => go.GetComponentInParent<T>();

        internal override void DestroyNow()
        {
            if (destroyed) return;
            if (this is Transform) { go.DestroyNow(); return; }
            EngineLoop.Teardown(this, go.Live);
            go.components.Remove(this);
        }
        internal virtual void OnActiveChanged(bool nowActive) { }
    }

    public class Behaviour : Component
    {
        internal bool en = true;
        public bool enabled
        {
            get => en;
            set
            {
                if (en == value) return;
                en = value;
                if (go != null && go.Live && awoken) { if (value) EngineLoop.Enable(this); else EngineLoop.Disable(this); }
            }
        }
        internal bool awoken, started, startQueued;
        public bool isActiveAndEnabled => en && go != null && go.activeInHierarchy && !destroyed;
    }

    public class MonoBehaviour : Behaviour
    {
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();
        public static void print(object message) => Debug.Log(message);

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) return null;
            if (go == null || !go.Live)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(this, routine);
            coroutines.Add(co);
            EngineLoop.coroutines.Add(co);
            co.Advance();
            return co;
        }
        public void StopAllCoroutines() { foreach (var c in coroutines.ToArray()) c.Stop(); }
    }

    // Reflection-based message dispatch (Awake, Start, Update, SendMessage...), as the engine finds methods by name.
    static class Messages
    {
        static readonly Dictionary<(Type, string, int), MethodInfo> cache = new Dictionary<(Type, string, int), MethodInfo>();
        internal static MethodInfo Find(Type type, string name, int argc)
        {
            var key = (type, name, argc);
            if (cache.TryGetValue(key, out var m)) return m;
            for (var t = type; t != null && t != typeof(MonoBehaviour) && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == argc && !x.IsGenericMethodDefinition);
            return cache[key] = m;
        }
        internal static object Call(Component c, string name)
        {
            if (!(c is MonoBehaviour)) return null;
            var m = Find(c.GetType(), name, 0);
            if (m == null) return null;
            return Invoke(c, m, null);
        }
        internal static object Invoke(Component c, MethodInfo m, object[] args)
        {
            try { return m.Invoke(c, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
        }
        internal static bool Send(MonoBehaviour mb, string name, object value)
        {
            var m = Find(mb.GetType(), name, 1);
            if (m != null && (value == null ? !m.GetParameters()[0].ParameterType.IsValueType : m.GetParameters()[0].ParameterType.IsInstanceOfType(value)))
            { Invoke(mb, m, new[] { value }); return true; }
            m = Find(mb.GetType(), name, 0);
            if (m != null) { Invoke(mb, m, null); return true; }
            return false;
        }
    }
}
