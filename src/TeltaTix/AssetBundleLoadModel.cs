/*
 * Loads model prefabs either through Resources or from asset bundles stored under the persistent
 * data folder, and keeps each loaded prefab in a dictionary keyed by bundle name. Start must run
 * first, because it publishes the singleton and sets the folder that LModel puts in front of every
 * file it opens. LoadModelByName turns a model name into a bundle name. LModel then loads the
 * manifest bundle once, opens the bundle's dependencies and their own dependencies, loads the
 * prefab and caches it, and unloads the bundles without destroying loaded objects.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TeltaTix
{
	/// <summary>
	/// 带有AssetBundle的模型读取
	/// </summary>
	public class AssetBundleLoadModel : MonoBehaviour
	{
		/// <summary>
		/// Set only in Start, so Instance returns null until this component has started.
		/// </summary>
		private static AssetBundleLoadModel _instance;
        private AssetBundle manifestBundle;
        private string LoadBundlePath = string.Empty;
        public bool loadAssetBundle = true;
        /// <summary>
        /// Maps a full bundle name to its loaded prefab; a hit returns before any file is opened,
        /// and failed loads are not added, so they are tried again on the next call.
        /// </summary>
        private Dictionary<string, GameObject> ModelName = new Dictionary<string, GameObject>();

		public static AssetBundleLoadModel Instance
		{
			get { return _instance; }
		}
        private void Start()
        {
           
            _instance = this;
            LoadBundlePath = Application.persistentDataPath + "/assetbundles_android/";
        }
        public GameObject LoadModelByName(string modelName)//sets@resources@prefabs@model@
        {
            if (loadAssetBundle)
            {
                return LModel(string.Format("sets@resources@prefabs@model@{0}.unity3d", modelName.ToLower()));
            }
            else
            {
                return Resources.Load("Prefabs/Model/" + modelName) as GameObject;
            }
        }       
        public GameObject LModel(string bundleName)//加载bundle
        {
            // Holds the paths opened during this call only, so one call does not open the same
            // file twice; the list is thrown away on return.
            List<string> loadBundleRecord = new List<string>();
            GameObject go = null;
            if (ModelName.ContainsKey(bundleName))
            {
                return ModelName[bundleName];
            }
            if (manifestBundle == null)
            {
                manifestBundle = AssetBundle.LoadFromFile(LoadBundlePath + "assetbundles_android");
                loadBundleRecord.Add(LoadBundlePath + "assetbundles_android");
            }
            if (manifestBundle != null)
            {
                Debug.Log("加载本地bundle");
                AssetBundleManifest _manifest = (AssetBundleManifest)manifestBundle.LoadAsset("AssetBundleManifest");
                Debug.Log("缓存本地资源信息：" + bundleName);
                string[] dependences = _manifest.GetAllDependencies(bundleName);
                AssetBundle[] dependenceBundle = new AssetBundle[dependences.Length];
                List<AssetBundle> dependenceBundleL2 = new List<AssetBundle>();
                for (int i = 0; i < dependences.Length; i++)
                {
                    // A dependency already opened in this call leaves its slot null, and the null
                    // check below skips it.
                    if (!loadBundleRecord.Contains(LoadBundlePath + dependences[i]))
                    {
                        dependenceBundle[i] = AssetBundle.LoadFromFile(LoadBundlePath + dependences[i]);

                        loadBundleRecord.Add(LoadBundlePath + dependences[i]);
                    }
                    if (dependenceBundle[i] == null)
                    {
                        continue;
                    }
                    string[] dependencesL2 = _manifest.GetAllDependencies(dependenceBundle[i].name);
                    for (int j = 0; j < dependencesL2.Length; j++)
                    {
                        if (!loadBundleRecord.Contains(LoadBundlePath + dependencesL2[j]))
                        {
                            // Second-level dependencies go in their own list so they can be
                            // unloaded together with the first-level ones once the prefab is
                            // loaded.
                            dependenceBundleL2.Add(AssetBundle.LoadFromFile(LoadBundlePath + dependencesL2[j]));
                            loadBundleRecord.Add(LoadBundlePath + dependencesL2[j]);
                        }
                    }
                }
                AssetBundle bundle = null;   
                try
                {
                    bundle = AssetBundle.LoadFromFile(LoadBundlePath + bundleName);
                }
                catch (System.Exception e)
                {
                    Debug.LogError(e.Message);
                    return null;
                }
                string assetName = bundleName.Substring(bundleName.LastIndexOf('@') + 1, bundleName.Length - bundleName.LastIndexOf('@') - 1);
                assetName = assetName.Substring(assetName.LastIndexOf('/') + 1);
                try
                {                                    
                    GameObject ob = bundle.LoadAsset(assetName.Split('.') [0]) as GameObject;
                    ModelName.Add(bundleName, ob);
                    go = ob;
                    // Unload(false) frees the bundle files but keeps objects already loaded from
                    // them, so the cached prefab stays usable.
                    UnloadBundles(dependenceBundle);
                    UnloadBundles(dependenceBundleL2);
                    bundle.Unload(false);
                }
                catch
                {
                    // A missing bundle file leaves bundle null, so LoadAsset throws and ends up
                    // here; go stays null and nothing is cached.
                    Debug.LogError("本地资源预加载缓存出错，bundle名称为" + assetName);
                    UnloadBundles(dependenceBundle);
                    UnloadBundles(dependenceBundleL2);
                    if (bundle != null)
                    {
                        bundle.Unload(false);
                    }
                }
            }
            return go;
        }

        /// <summary>
        /// Unloads each non-null bundle and catches failures one bundle at a time, so one failure
        /// does not stop the rest.
        /// </summary>
        private static void UnloadBundles(IEnumerable<AssetBundle> bundles)
        {
            foreach (AssetBundle one in bundles)
            {
                if (one == null)
                {
                    continue;
                }
                try
                {
                    one.Unload(false);
                }
                catch (System.Exception)
                {
                    Debug.Log(one.name + " unload failure");
                }
            }
        }
   }
}
