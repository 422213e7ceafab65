// Stand-in for missing prefabs and art (placeholder objects that grow) and for Unity's Instantiate deep copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static class Placeholder
    {
        internal const int MaxDepth = 4;
        static readonly Dictionary<string, Type> behaviours = new Dictionary<string, Type>();
        static readonly Assembly engine = typeof(Object).Assembly;
        // Facts of the game's prefabs that no code states, given by the host: "OwnerType.field" -> "[path/]name[@index][:Component]"
        // (the object's name and place in the prefab, or, with ":Component", the item prefab asset the field refers to; "-": none);
        // "asset name" -> "Component,...": the components a prefab asset carries besides the one named after it; "...=text": a TextMesh's text.
        public static readonly Dictionary<string, string> Parts = new Dictionary<string, string>();

        public static GameObject Create(string assetPath) => Create(assetPath, false);
        internal static GameObject Asset(string assetPath) => Create(assetPath, true);
        // asset = true: a prefab asset outside the scene (no messages) that the game then instantiates.
        internal static GameObject Create(string assetPath, bool asset)
        {
            var name = Path.GetFileNameWithoutExtension(assetPath ?? "");
            var g = new GameObject(name, true, asset) { placeholder = true };
            var t = Behaviour(name);
            if (t != null) g.AddComponent(t);
            if (Parts.TryGetValue(name, out var more)) foreach (var c in more.Split(',')) g.AddComponent(Kind(c));
            foreach (var part in Parts.Where(p => p.Key.StartsWith(name + "/")).ToArray()) // "asset/child path" -> "Component,...": a child the prefab holds
                foreach (var c in part.Value.Split(',')) g.transform.Find(part.Key.Substring(name.Length + 1)).gameObject.AddComponent(Kind(c));
            if (g.GetComponents<UI.ToggleGroup>().FirstOrDefault() is UI.ToggleGroup group) // the asset's ToggleGroup holds its child toggles
                foreach (Transform child in g.transform) foreach (var toggle in child.GetComponents<UI.Toggle>()) toggle.group = group;
            return g;
        }

        internal static Transform Child(Transform parent, string name)
        {
            var g = new GameObject(name, true, true) { placeholder = true, fillDepth = parent.gameObject.fillDepth + 1 };
            g.transform.SetParentRaw(parent);
            if (!parent.gameObject.asset) { g.asset = false; GameObject.all.Add(g); }
            return g.transform;
        }

        static IEnumerable<Type> AllTypes() => AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic)
            .SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(x => x != null); } });

        internal static Type Behaviour(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            if (behaviours.TryGetValue(name, out var t)) return t;
            t = AllTypes().Where(x => x.Name == name && !x.IsAbstract && !x.IsGenericTypeDefinition && typeof(MonoBehaviour).IsAssignableFrom(x))
                .OrderBy(x => IsEngine(x) ? 1 : 0).FirstOrDefault();
            return behaviours[name] = t;
        }

        // A game behaviour, or else an engine component (MeshRenderer...), of that name.
        static Type Kind(string name) => Behaviour(name) ?? engine.GetType("UnityEngine." + name);

        static readonly string[] preferred = { "MeshRenderer", "BoxCollider", "Image", "Text", "AudioSource" };
        internal static Type Concrete(Type type)
        {
            if (!typeof(Component).IsAssignableFrom(type)) return null;
            if (!type.IsAbstract && !type.IsInterface) return type;
            var c = AllTypes().Where(x => !x.IsAbstract && !x.IsGenericTypeDefinition && type.IsAssignableFrom(x) && typeof(Component).IsAssignableFrom(x)).ToList();
            return c.FirstOrDefault(x => preferred.Contains(x.Name)) ?? c.OrderBy(x => x.Name).FirstOrDefault();
        }

        // Stand-in types (namespaced, in this assembly) are not "game" types: their fields are never filled.
        internal static bool IsEngine(Type t) => t.Assembly == engine && !string.IsNullOrEmpty(t.Namespace);
        internal static bool Serialized(FieldInfo f) =>
            !f.IsStatic && !f.IsLiteral && (f.Attributes & FieldAttributes.NotSerialized) == 0 && !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField), true));

        // Null serialized fields of Unity object types get a blank child object (or a blank asset) named after the field; lists and arrays an empty one.
        internal static void Fill(Component c)
        {
            var go = c.gameObject;
            if (go.fillDepth >= MaxDepth) return;
            for (var t = c.GetType(); t != null && !IsEngine(t); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!Serialized(f) || !(f.GetValue(c) is null || f.GetValue(c) is IList { Count: 0, IsFixedSize: false } && Parts.ContainsKey(t.Name + "." + f.Name))) continue;
                    // Unity's serializer never leaves a serialized list or array null.
                    if (!Cloner.Serializable(f.FieldType, 0)) continue;
                    bool array = f.FieldType.IsArray && f.FieldType.GetArrayRank() == 1;
                    if (array || f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>))
                    {
                        var element = array ? f.FieldType.GetElementType() : f.FieldType.GetGenericArguments()[0];
                        var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(element));
                        if (Parts.TryGetValue(t.Name + "." + f.Name, out var items)) // "name,name,...": the prefab's elements
                            foreach (var item in items.Split(',')) list.Add(Blank(element, item, go));
                        if (array) { var a = Array.CreateInstance(element, list.Count); list.CopyTo(a, 0); f.SetValue(c, a); }
                        else f.SetValue(c, list);
                        continue;
                    }
                    if (!typeof(Object).IsAssignableFrom(f.FieldType)) continue;
                    var v = Parts.TryGetValue(t.Name + "." + f.Name, out var spec) ? Part(spec, f, go) : Blank(f.FieldType, f.Name, go);
                    if (v != null) f.SetValue(c, v);
                }
        }

        static Object Part(string spec, FieldInfo f, GameObject owner)
        {
            if (spec == "-") return null; // "-": the field is empty in the prefab
            int eq = spec.IndexOf('=');
            if (eq >= 0) { var tm = (TextMesh)Part(spec.Substring(0, eq), f, owner); tm.text = spec.Substring(eq + 1); return tm; }
            string[] kind = spec.Split(':'), at = kind[0].Split('@');
            string name = at[0].Length > 0 ? at[0] : f.Name;
            if (kind.Length > 1)
            {
                var asset = new GameObject(name, true, true) { placeholder = true };
                foreach (var c in kind[1].Split(',')) asset.AddComponent(Kind(c));
                return f.FieldType == typeof(GameObject) ? asset : (Object)asset.GetComponent(f.FieldType);
            }
            int slash = name.LastIndexOf('/');
            if (slash > 0) { owner = owner.transform.Find(name.Substring(0, slash)).gameObject; name = name.Substring(slash + 1); }
            bool off = name.EndsWith("!"); // "name!": the object is inactive in the prefab
            var v = Blank(f.FieldType, name.TrimEnd('!'), owner);
            if (off && v is GameObject og) og.SetActive(false);
            if (at.Length > 1 && v != null)
            {
                int index = int.Parse(at[1]);
                while (owner.transform.childCount <= index) Child(owner.transform, owner.name + "_" + owner.transform.childCount);
                (v is GameObject g ? g.transform : ((Component)v).transform).SetSiblingIndex(index);
            }
            return v;
        }

        internal static Object Blank(Type type, string name, GameObject owner)
        {
            if (owner == null && (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))) return null;
            if (type == typeof(GameObject)) return Child(owner.transform, name).gameObject;
            if (typeof(Component).IsAssignableFrom(type))
            {
                var ct = Concrete(type);
                if (ct == null) return null;
                var child = Child(owner.transform, name);
                return type.IsAssignableFrom(child.GetType()) ? child : child.gameObject.AddComponent(ct);
            }
            if (type == typeof(Object) || type.IsAbstract) return null;
            if (type == typeof(Texture2D)) return new Texture2D(2, 2) { name = name };
            if (type == typeof(Sprite)) return Sprite.Create(new Texture2D(2, 2), new Rect(0, 0, 2, 2), new Vector2(0.5f, 0.5f));
            try { var o = (Object)Activator.CreateInstance(type, true); o.name = name; return o; }
            catch (Exception) { return null; }
        }
    }

    static class Cloner
    {

        internal static Object Clone(Object original, Transform parent)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            var srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null)
            {
                // An object that is neither a game object nor a component gets a shallow
                // MemberwiseClone with a new id, so its reference-type fields stay shared with the
                // original. Unity instead copies such an object through its serializer.
                var copy = original.Copy();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var order = new List<GameObject>();
            var pairs = new List<(Component, Component)>();
            var root = CloneGo(srcGo, map, order, pairs);
            root.name = srcGo.name + "(Clone)";
            foreach (var (s, d) in pairs) CopyFields(s, d, map);
            foreach (var g in order) { g.asset = false; GameObject.all.Add(g); }
            if (parent != null) root.transform.SetParentRaw(parent);
            foreach (var g in order)
                foreach (var c in g.components.ToArray())
                    if (!c.destroyed && g.Live) EngineLoop.Activate(c);
            return (Object)map[original];
        }

        static GameObject CloneGo(GameObject src, Dictionary<object, object> map, List<GameObject> order, List<(Component, Component)> pairs)
        {
            var g = new GameObject(src.name, src.transform is RectTransform, true)
            { self = src.self, tag = src.tag, layer = src.layer, placeholder = src.placeholder, fillDepth = src.fillDepth };
            map[src] = g; map[src.transform] = g.transform;
            order.Add(g);
            var st = src.transform;
            g.transform.localPosition = st.localPosition; g.transform.localRotation = st.localRotation; g.transform.localScale = st.localScale;
            if (st is RectTransform sr) ((RectTransform)g.transform).CopyRect(sr);
            foreach (var c in src.components.Skip(1))
            {
                if (c.destroyed) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.gameObject = g;
                g.components.Add(nc);
                map[c] = nc;
                pairs.Add((c, nc));
            }
            foreach (var ch in st.children.ToArray())
                if (!ch.gameObject.destroyed) CloneGo(ch.gameObject, map, order, pairs).transform.SetParentRaw(g.transform);
            return g;
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            for (var t = src.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
            {
                bool all = Placeholder.IsEngine(t);
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (t == typeof(Behaviour) && f.Name != nameof(Behaviour.en)) continue;
                    if (!all && (!Placeholder.Serialized(f) || !Serializable(f.FieldType, 0))) continue;
                    f.SetValue(dst, Value(f.GetValue(src), map, all, 0));
                }
            }
        }

        // What Unity's serializer keeps on a game component: plain values, Unity objects, [Serializable] types and
        // one-level arrays/lists of them; anything else comes out of Instantiate as the field initializer left it.
        internal static bool Serializable(Type t, int depth)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || Placeholder.IsEngine(t)) return true;
            if (depth == 0 && t.IsArray && t.GetArrayRank() == 1) return Serializable(t.GetElementType(), 1);
            if (depth == 0 && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0], 1);
            return !t.IsAbstract && !t.IsGenericType && !typeof(Delegate).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false);
        }

        static object Value(object v, Dictionary<object, object> map, bool deep, int depth)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
                case string _: return v;
                case Delegate _: return null;
                case Type _: return v;
            }
            var t = v.GetType();
            if (t.IsValueType || depth > 8) return v;
            if (map.TryGetValue(v, out var done)) return done;
            if (v is Array a)
            {
                var na = Array.CreateInstance(t.GetElementType(), a.Length);
                map[v] = na;
                for (int i = 0; i < a.Length; i++) na.SetValue(Value(a.GetValue(i), map, deep, depth + 1), i);
                return na;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (IList)Activator.CreateInstance(t);
                map[v] = nl;
                foreach (var e in (IList)v) { var x = Value(e, map, deep, depth + 1); if (x != null || !(e is Delegate)) nl.Add(x); }
                return nl;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Dictionary<,>))
            {
                var nd = (IDictionary)Activator.CreateInstance(t);
                map[v] = nd;
                foreach (DictionaryEntry e in (IDictionary)v) nd[Value(e.Key, map, deep, depth + 1)] = Value(e.Value, map, deep, depth + 1);
                return nd;
            }
            if (!(deep && Placeholder.IsEngine(t)) && !t.IsDefined(typeof(SerializableAttribute), false)) return v;
            if (t.Namespace != null && t.Namespace.StartsWith("System")) return v;
            var n = RuntimeHelpers.GetUninitializedObject(t);
            map[v] = n;
            for (var b = t; b != null && b != typeof(object); b = b.BaseType)
                foreach (var f in b.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(n, Value(f.GetValue(v), map, deep, depth + 1));
            return n;
        }
    }
}
