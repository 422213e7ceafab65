using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace TeltaTix
{
    public class AssetBundleDownLoadFiles : MonoBehaviour
    {
        private static AssetBundleDownLoadFiles _instance;
        public static string downLoadUrl = "http://203.0.113.142:8081/SampleClient/MarketBundle";
        /// <summary>
        /// Computed once when the class initialises, from the starting value of downLoadUrl, so
        /// later changes to downLoadUrl do not reach it.
        /// </summary>
        public static string BundleUrl = downLoadUrl + @"/assets/assetbundles_android/";

        public static AssetBundleDownLoadFiles Instance
        {
            get
            {
                return _instance;
            }

        }

        private void Awake()
        {
            // The last component to wake becomes Instance; until one wakes, Instance is null.
            _instance = this;
        }
        public void DownLoadAssets(string AssetsHost, string AssetName, string savePath, Action<WWW, string, string> ac)
        {
            StartCoroutine(DownLoadAssetsToLocal(AssetsHost, AssetName, savePath, ac));
        }

        /// <summary>
        /// 远程下载资源文件
        /// </summary>
        IEnumerator DownLoadAssetsToLocal(string AssetsHost, string AssetName, string saveLocalPath, Action<WWW, string, string> ac)
        {
            string url = AssetsHost + AssetName;
            WWW www = new WWW(url);
            yield return www;
            // The callback runs only on success; a failure is only logged, and the caller receives
            // no call.
            if (www != null && string.IsNullOrEmpty(www.error))
            {
                Debug.Log("成功了");
                ac(www, saveLocalPath, AssetName);
            }
            else
            {
                Debug.Log("失败了");
            }
            // Disposed right after the callback returns, so the callback must read the downloaded
            // data before returning.
            www.Dispose();
        }

        /// <summary>
        /// 保存本地文件
        /// </summary>
        /// <param name="path"></param>
        /// <param name="name"></param>
        /// <param name="info"></param>
        public static void SaveToLocalFile(string path, string name, Byte[] info, int length)
        {
            Stream sw = null;
            FileInfo t = new FileInfo(path + "/" + name);
            if (t.Exists)
            {
                // An existing file is deleted and recreated, so its old content is fully replaced.
                t.Delete();
            }
            sw = t.Create();

            // Writes the first length bytes of info; a length greater than info.Length makes Write
            // throw.
            sw.Write(info, 0, length);
            sw.Flush();
            sw.Close();
            sw.Dispose();
            Debug.Log(name + "成功保存到本地~" + path + name);
        }

        public static void CreateDirectory(string path)
        {
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
        }

        public static void DeleteFile(string path)
        {
            File.Delete(path);
        }


        /// <summary>
        /// 按行读取数据
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static List<string> ReadFile(string path)
        {
            List<string> contents = new List<string>();
            StreamReader readStream = new StreamReader(path, System.Text.Encoding.Default);
            string line;

            // ReadLine strips line terminators, and a final line without a terminator is still
            // returned.
            while ((line = readStream.ReadLine()) != null)
            {
                contents.Add(line.ToString());
            }
            readStream.Close();
            return contents;
        }
    }

}
