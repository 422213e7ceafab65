// Stand-in for UnityEngine.AssetBundle/AssetBundleManifest and the UnityEngine.SceneManagement namespace (no bundle files:
// a bundle file that exists opens, its assets are placeholders named after the asset).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class AssetBundleManifest : Object
    {
        /// <summary>
        /// This always returns an empty array, while Unity's manifest lists the bundle's
        /// dependencies.
        /// </summary>
        public string[] GetAllDependencies(string assetBundleName) => new string[0];
    }

    public class AssetBundle : Object
    {
        internal static readonly List<AssetBundle> loaded = new List<AssetBundle>();
        public static AssetBundle LoadFromFile(string path)
        {
            if (!File.Exists(path)) { Debug.LogError("Unable to open archive file: " + path); return null; }
            var name = Path.GetFileName(path);
            if (loaded.Any(x => x.name == name)) { Debug.LogError("The AssetBundle '" + path + "' can't be loaded because another AssetBundle with the same files is already loaded."); return null; }
            var b = new AssetBundle { name = name };
            loaded.Add(b);
            return b;
        }
        public Object LoadAsset(string name) => LoadAsset(name, typeof(Object));
        public Object LoadAsset(string name, Type type)
        {
            if (destroyed) return null;
            if (name == "AssetBundleManifest") return new AssetBundleManifest { name = name };
            // Any name yields a placeholder here, while Unity returns null for an asset the bundle
            // does not hold.
            return type == typeof(Object) || type == typeof(GameObject) ? Placeholder.Asset(name) : Placeholder.Blank(type, name, null);
        }
        public void Unload(bool unloadAllLoadedObjects) { loaded.Remove(this); destroyed = true; }
    }
}

namespace UnityEngine.SceneManagement { internal static class Imported { } }
