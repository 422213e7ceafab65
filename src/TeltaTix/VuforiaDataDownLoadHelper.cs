/*
 * Makes sure a Vuforia target's pair of files, one .dat and one .xml, is in the local download
 * folder, queueing missing files through the framework's download component and firing
 * VuforiaDataLoadEventArgs once the work is settled. DownLoadVuforiaData drives the flow:
 * GetFolder finds the target's folder in the server file list, IsNeedDownLoad refills
 * haveDownLoadList from the local files.txt, and missing files are queued with DownLoadData. The
 * success and failure handlers, subscribed in Start, count finished downloads in downLoadNum and
 * fire the completion event when that count equals the size of haveDownLoadList. Each call resets
 * both fields, so they describe only the most recent call.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityGameFramework.Runtime;
using GameFramework.Event;
using System.IO;

namespace TeltaTix
{
    public class VuforiaDataDownLoadHelper : MonoBehaviour
    {

        #region 单例
        /// <summary>
        /// Set in Awake to the instance that awoke last; null before any Awake has run.
        /// </summary>
        private static VuforiaDataDownLoadHelper instances = null;
        public static VuforiaDataDownLoadHelper Instances
        {
            get { return instances; }
        }
        #endregion

        /// <summary>
        /// Passed as user data with each queued download so the handlers can ignore downloads
        /// queued by other code.
        /// </summary>
        string vuforiaDownloadSign = "Vuforia";
        private void Awake()
        {
            instances = this;
        }

        int downLoadNum;
        bool IsDownLoad;

        public string serverURL ="http://203.0.113.10:8080/StreamingAssets/";

        void Start()
        {
            GameEntry.Event.Subscribe(UnityGameFramework.Runtime.DownloadSuccessEventArgs.EventId, OnDownloadSuccess);
            GameEntry.Event.Subscribe(UnityGameFramework.Runtime.DownloadFailureEventArgs.EventId, OnDownloadFailure);
        }

        List<string> haveDownLoadList = new List<string>();


        public void DownLoadVuforiaData(string filename)
        {
            downLoadNum = 0;

            // Folder prefix such as "T/" from the first matching server entry, or empty when the
            // name is not listed, so the local lookup compares against "T/name".
            string folder = GetFolder(filename);

            bool IsNeedDown = IsNeedDownLoad(BundleDownLoadHelper.Instance.GetDownLoadPath, folder + filename);

            if (IsNeedDown)
            {
                // Only one file of the pair is local: it counts as already finished and only its
                // partner is queued, e.g. local "T/a.dat" queues "T/a.xml", leaving two entries so
                // one more finished download completes the set.
                if (haveDownLoadList.Count == 1)
                {
                    downLoadNum = 1;

                    // The extension is read from the second path segment, so entries are expected
                    // in folder/name.ext form.
                    string FileType = System.IO.Path.GetExtension(haveDownLoadList[0].Split('/')[1]);
                   
                    if (FileType == ".dat")
                    {
                        Debug.Log("需要下载=" + filename + ".xml");
                        Instances.DownLoadData(BundleDownLoadHelper.Instance.serverURL, haveDownLoadList[0].Split('.')[0] + ".xml");
                        haveDownLoadList.Add(haveDownLoadList[0].Split('.')[0] + ".xml");
                    }
                    else if (FileType == ".xml")
                    {
                        Debug.Log("需要下载=" + filename + ".dat");
                        Instances.DownLoadData(BundleDownLoadHelper.Instance.serverURL, haveDownLoadList[0].Split('.')[0] + ".dat");
                        haveDownLoadList.Add(haveDownLoadList[0].Split('.')[0] + ".dat");
                    }

                }
                else if (BundleDownLoadHelper.serverFilesList.Count == 0)
                {
                    // With no server list nothing can be queued, so completion is fired at once
                    // below.
                    IsNeedDown = false;
                }
                else
                {
                    for (int i = 0; i < BundleDownLoadHelper.serverFilesList.Count; i++)
                    {
                        // Server entries are "path|..." lines; every entry whose file name without
                        // extension matches is queued, not only the first.
                        if (System.IO.Path.GetFileNameWithoutExtension(BundleDownLoadHelper.serverFilesList[i].Split('|')[0].Split('/')[1]) == filename)
                        {
                            Instances.DownLoadData(BundleDownLoadHelper.Instance.serverURL, BundleDownLoadHelper.serverFilesList[i].Split('|')[0]);
                            haveDownLoadList.Add(BundleDownLoadHelper.serverFilesList[i].Split('|')[0]);
                        }
                    }
                    // No server entry matched, so nothing was queued and no download event would
                    // ever arrive to finish the wait.
                    if (haveDownLoadList.Count == 0)
                    {
                        IsNeedDown = false;
                    }


                }
            }

            if (!IsNeedDown)
            {
                 // Fires without waiting, both when the pair is already local and when nothing
                 // could be queued.
                 GameEntry.Event.Fire(VuforiaDataLoadEventArgs.EventId, new VuforiaDataLoadEventArgs());
               
            }
        }

        /// <summary>
        /// 是否需要下载
        /// </summary>
        private bool IsNeedDownLoad(string localPath, string filename)
        {
            Debug.Log("IsNeedDownLoad=" + localPath + filename);
            bool neddownload = true;

            // files.txt lists local files in the same "path|..." form as the server list.
            List<string> localFileList = BundleDownLoadHelper.Instance.ReadFile(localPath + "files.txt");

            Debug.Log("localFileList.Count=" + localFileList.Count);
            Debug.Log("filename=" + filename);
            haveDownLoadList.Clear();
            for (int j = 0; j < localFileList.Count; j++)
            {
                // Only the text before the first dot is compared, so "T/a.dat" and "T/a.xml" both
                // match "T/a".
                if (localFileList[j].Split('|')[0].Split('.')[0] == filename)
                {
                    haveDownLoadList.Add(localFileList[j].Split('|')[0]);
                }
            }
            // Two matches are taken as the complete .dat and .xml pair; any other count, zero
            // included, means a download is needed.
            if (haveDownLoadList.Count == 2)
            {

                neddownload = false;
                Debug.Log("不需要下载=" + neddownload);

            }
            else
            {
                neddownload = true;
                Debug.Log("需要下载=" + neddownload);
            }
            return neddownload;
        }

        private string GetFolder(string fileName)
        {
            string folder = string.Empty;
            for (int i = 0; i < BundleDownLoadHelper.serverFilesList.Count; i++)
            {
                // The first server entry whose file name matches wins; its text before the first
                // slash becomes the folder.
                if (fileName == Path.GetFileNameWithoutExtension(BundleDownLoadHelper.serverFilesList[i].Split('|')[0].Split('/')[1]))
                {
                    folder = BundleDownLoadHelper.serverFilesList[i].Split('/')[0] + "/";
                    break;
                }
            }
            Debug.Log("folder=" + folder);
            return folder;
        }

        /// <summary>
        /// 下载数据
        /// </summary>
        /// <param name="url">服务器地址</param>
        /// <param name="filename">文件名</param>
        public void DownLoadData(string url, string filename)
        {
            // The local path and url are joined directly to filename, so the file keeps the same
            // relative path in both places and each must end with a separator.
            GameEntry.Download.AddDownload(BundleDownLoadHelper.Instance.GetDownLoadPath + filename, url + filename, vuforiaDownloadSign);
        }

        /// <summary>
        /// 下载成功
        /// </summary>
        private void OnDownloadSuccess(object sender, GameEventArgs e)
        {
            // Only downloads whose user data is the string vuforiaDownloadSign are counted.
            if (((UnityGameFramework.Runtime.DownloadSuccessEventArgs)e).UserData != null && ((((UnityGameFramework.Runtime.DownloadSuccessEventArgs)e).UserData).GetType()).ToString() == "System.String"&& ((((UnityGameFramework.Runtime.DownloadSuccessEventArgs)e).UserData).ToString())==vuforiaDownloadSign)                                                                                              
        {

                Debug.Log("VuforiaData下载成功");
                BundleDownLoadHelper.Instance.UpdateFiles(BundleDownLoadHelper.Instance.GetDownLoadPath);
               
                string downmodelname = ((UnityGameFramework.Runtime.DownloadSuccessEventArgs)e).DownloadUri;
                Debug.Log("downmodelname=" + downmodelname);

                downLoadNum += 1;
                // Completion fires once finished downloads, plus the one counted up front when
                // only a partner was fetched, equal the list size.
                if (haveDownLoadList.Count == downLoadNum)
                {
                    GameEntry.Event.Fire(VuforiaDataLoadEventArgs.EventId, new VuforiaDataLoadEventArgs());

                }
            }
        }

        /// <summary>
        /// 下载失败
        /// </summary>
        private void OnDownloadFailure(object sender, GameEventArgs e)
        {
            if ((((UnityGameFramework.Runtime.DownloadFailureEventArgs)e).UserData as string) == vuforiaDownloadSign)
            {
                Debug.Log("VuforiaData下载失败");
                // Failures count too, so the completion event still fires when a file could not be
                // fetched.
                downLoadNum += 1;
                if (haveDownLoadList.Count == downLoadNum)
                {
                    GameEntry.Event.Fire(VuforiaDataLoadEventArgs.EventId, new VuforiaDataLoadEventArgs());
                }
            }
        }


    }
}
