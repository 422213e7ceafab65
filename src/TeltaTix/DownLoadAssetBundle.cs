/*
 * Compares the server's files.txt bundle list with the local copy and downloads the chosen bundles
 * one after another, reporting progress through game events. DownLoadMainFileList fetches the
 * list. CheckMainFile diffs it line by line when a local list exists and otherwise takes the whole
 * list; both paths fill downLoadList and saveTextInfo. DownLoadOneBundle and DownLoadBundleSuccess
 * then take turns, one request per pending entry, until the list is empty, when the new list text
 * is written to disk and a finished event fires. CheckFileListDownLoadStatue runs the same
 * selection without downloading and only reports whether anything is pending.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
namespace TeltaTix
{
	/// <summary>
    /// 下载AssetBundle
	/// </summary>
	public class DownLoadAssetBundle : MonoBehaviour
	{
        private string mainFilePath;
        private string mainFileName;
        private WWW mainFilewww;
        private int allFileNum;
        /// <summary>
        /// Relative bundle paths still to fetch; the first entry is the one being downloaded. Both
        /// the download path and the status-check path add to this list.
        /// </summary>
        private List<string> downLoadList = new List<string>();
        /// <summary>
        /// Text of the new local files.txt, built from kept and selected lines; it is written only
        /// after every download has finished.
        /// </summary>
        private string saveTextInfo = string.Empty;
        /// <summary>
        /// Market names; a list line after the first two is selected only if it contains one of
        /// them.
        /// </summary>
        List<string> bundleMarketName = new List<string>();

        public void DownLoadMainFileList(List<string> _marketId)//bundleMarket (塔楼  近景)
		{
            bundleMarketName = _marketId;
			AssetBundleDownLoadFiles.Instance.DownLoadAssets (AssetBundleDownLoadFiles.BundleUrl,
                "files.txt",
				Application.persistentDataPath + "/assetbundles_android/",
				CheckMainFile);
		}

		/// <summary>
		/// 检测主文件列表
		/// </summary>
        public void CheckMainFile(WWW www,string path,string name)
		{
			mainFilePath = path;
			mainFilewww = www;
			mainFileName = name;
			if (File.Exists (path + name)) 
			{
				CheckFileList (www, path, name);
			}
			else 
			{
                DownLoadAllBundleAndSave(www, path, name);
				
			}
		}

		#region 检测主文件列表

        public void CheckFileList(WWW www, string path, string name)
		{
			List<string> localList = AssetBundleDownLoadFiles.ReadFile (path + name);
			string[] bundleList = www.text.Trim().Split('\n');
			List<string> webList = new List<string> ();
			for (int i = 0; i < bundleList.Length; i++) 
			{
                if (bundleList[i].Trim() != null)
                {
                    webList.Add(bundleList[i].Trim());
                }
			}
			saveTextInfo = string.Empty;
			for (int i = 0; i < webList.Count; i++) 
			{
				// Lines are compared whole, so an entry whose text after the path changed on the
				// server counts as new: model/a.unity3d|abc does not match a local
				// model/a.unity3d|xyz.
				if (localList.Contains (webList [i])) 
				{
					localList.Remove (webList [i]);
					if (saveTextInfo != string.Empty) 
					{
						saveTextInfo += '\n';
					}
					saveTextInfo += webList[i];
				}
				else 
				{
					bool needDown = false;
					// The first two list lines are selected whatever the market.
					if (i < 2) 
					{
						needDown = true;
					}
					else 
					{
                        for (int j = 0; j < bundleMarketName.Count; j++)
                        {
                            if (bundleList[i].Contains(bundleMarketName[j]))
                            {
								needDown = true;
							}
						}
					}
					if (needDown)
					{
						// Only the part before | is the relative path, and it is used both for the
						// request and for the saved file.
						downLoadList.Add(bundleList[i].Trim().Split('|')[0]);
						if (saveTextInfo != string.Empty) 
						{
							saveTextInfo += '\n';
						}
						saveTextInfo += webList[i];
					}
				}
			
			}
			allFileNum = downLoadList.Count;
			ShowDownLoadStatue (0, allFileNum);
			DownLoadOneBundle ();

		}



        public void DownLoadAllBundleAndSave(WWW www, string path, string name)
		{
            string[] bundleList = www.text.Trim().Split(new char[1] { '\n' });
            for (int j = 0; j < bundleList.Length; j++)
            {
                bundleList[j] = bundleList[j].Trim();
            }
			for (int i = 0; i < bundleList.Length; i++)
			{
				if(bundleList[i].Trim() != null)
				{
                    bool needDown = false;
                    if (i < 2)
                    {
                        needDown = true;
                    }
                    else
                    {
                        for (int j = 0; j < bundleMarketName.Count; j++)
                        {
							if (bundleList[i].Contains(bundleMarketName[j]))
							{
								needDown = true;
							}
						}
					}
					if(needDown)
					{
                        downLoadList.Add(bundleList[i].Split('|')[0]);
						if (saveTextInfo != string.Empty)
						{
							saveTextInfo += "\n";
						}
						saveTextInfo += bundleList[i];
					}
				}

			}

			allFileNum = downLoadList.Count;
			ShowDownLoadStatue(0, allFileNum);
			DownLoadOneBundle();
		}
		#endregion

		/// <summary>
		/// 更新单个Bundle
		/// </summary>
		public void DownLoadOneBundle()
		{
			// Drops entries whose resolved path would leave the bundle folder, such as ../x,
			// before any request is made.
			while (downLoadList.Count > 0 && !IsInsideBundleFolder(downLoadList[0]))
			{
				Debug.LogWarning("Skip bundle outside bundle folder: " + downLoadList[0]);
				downLoadList.RemoveAt(0);
			}
			// An empty list ends the run, including one that was empty from the start: the list
			// file is written and the finished event fires.
			if (downLoadList.Count == 0) 
			{
				AssetBundleDownLoadFiles.CreateDirectory(mainFilePath);
                byte[] data = Encoding.Default.GetBytes(saveTextInfo);
                AssetBundleDownLoadFiles.SaveToLocalFile(mainFilePath, mainFileName, data, data.Length);
                BundleDownFinished();
				return;
			}
			// Splits the entry into folder and file: model/tower.unity3d gives path model/ and
			// fileName tower.unity3d, so the request goes to BundleUrl plus model/ and the file is
			// saved in the matching local subfolder.
			int lastIndex = downLoadList [0].LastIndexOf('/');
			string path = string.Empty;
			string fileName = string.Empty;
			if (lastIndex == -1) {
				fileName = downLoadList [0];
			} else {
				path = downLoadList [0].Substring (0, lastIndex) + "/";
				fileName = downLoadList [0].Substring (lastIndex + 1, downLoadList [0].Length - lastIndex - 1);
			}
			AssetBundleDownLoadFiles.Instance.DownLoadAssets (AssetBundleDownLoadFiles.BundleUrl + path,
				fileName,
				Application.persistentDataPath + "/assetbundles_android/" + path,
				DownLoadBundleSuccess);

		}

		/// <summary>
		/// 单个Bundle下载成功
		/// </summary>
		public void DownLoadBundleSuccess(WWW www,string path,string name)
		{
			// Rebuilds the list entry by stripping the local bundle folder from path plus name,
			// for example back to model/tower.unity3d, so the matching pending entry is removed.
			downLoadList.Remove((path + name).Replace(Application.persistentDataPath +"/assetbundles_android/",string.Empty));
			AssetBundleDownLoadFiles.CreateDirectory(path);
            AssetBundleDownLoadFiles.SaveToLocalFile(path, name, www.bytes, www.bytes.Length);
			// The finished count is total minus remaining: with 5 in total and 3 left, progress is
			// 2 of 5.
			ShowDownLoadStatue (allFileNum-downLoadList.Count,allFileNum);
			// Starts the next download, so the bundles are fetched one after another.
			DownLoadOneBundle();
		}
        /// <summary>
        /// 下载相关的包
        /// </summary>
        public void CheckFileListDownLoadStatue(List<string> _marketId)//bundleMarket (塔楼  近景)
		{
            bundleMarketName = _marketId;
            TeltaTix.AssetBundleDownLoadFiles.Instance.DownLoadAssets(AssetBundleDownLoadFiles.BundleUrl,
                "files.txt",
                Application.persistentDataPath + "/assetbundles_android/",
                CheckMainFileDownLoadStatue);
        }

        /// <summary>
        /// 检测主文件列表
        /// </summary>
        public void CheckMainFileDownLoadStatue(WWW www, string path, string name)
        {
			bool hasDownLoad = false;
            if (File.Exists(path + name))
            {
                hasDownLoad = CheckFileListDownLoadStatue(www, path, name);
            }
            else
            {
                // With no local list, every selected bundle is missing, so a download is reported
                // as needed.
                hasDownLoad = true;
            }
            // A true flag means the market's bundles must be downloaded.
            GameEntry.Event.Fire(MarketAssetBundleStatueEventArgs.EventId, new MarketAssetBundleStatueEventArgs(bundleMarketName, hasDownLoad));//如果是true 则需要重新下载
            Debug.Log("是否需要下载：" + hasDownLoad);
        }

        #region 检测主文件列表

        public bool CheckFileListDownLoadStatue(WWW www, string path, string name)
        {
            List<string> localList = TeltaTix.AssetBundleDownLoadFiles.ReadFile(path + name);
            string[] bundleList = www.text.Trim().Split('\n');
            List<string> webList = new List<string>();
            for (int i = 0; i < bundleList.Length; i++)
            {
                if (bundleList[i].Trim() != null)
                {
                    webList.Add(bundleList[i].Trim());
                }
            }
            for (int i = 0; i < webList.Count; i++)
            {
                if (!localList.Contains(webList[i]))
                {
                    bool needDown = false;
                    if (i < 2)
                    {
                        needDown = true;
                    }
                    else
                    {
                        for (int j = 0; j < bundleMarketName.Count; j++)
                        {
                            if (bundleList[i].Contains(bundleMarketName[j]))
                            {
                                needDown = true;
                            }
                        }
                    }
                    if (needDown)
                    {
                        // Entries are added to the shared downLoadList, which a later
                        // DownLoadOneBundle run would also process.
                        downLoadList.Add(bundleList[i].Trim().Split('|')[0]);
                    }
                }

            }
            return downLoadList.Count > 0;
        }
        #endregion
        private static bool IsInsideBundleFolder(string relativePath)
        {
            try
            {
                // Both paths go through GetFullPath, so .. segments are resolved before the prefix
                // check; any exception counts as outside the folder.
                string baseDir = Path.GetFullPath(Application.persistentDataPath + "/assetbundles_android/");
                string fullPath = Path.GetFullPath(baseDir + relativePath);
                return fullPath.StartsWith(baseDir, System.StringComparison.Ordinal);
            }
            catch (System.Exception)
            {
                return false;
            }
        }

        private void ShowDownLoadStatue(int finishNum,int allNum)
		{
			// Sends the progress event with the done flag set to false; BundleDownFinished sends
			// the same event with true and 1 of 1.
			GameEntry.Event.Fire(MarketAssetBundleDownLoadEventArgs.EventId, new MarketAssetBundleDownLoadEventArgs(bundleMarketName, false, finishNum, allNum));
		}

		private void BundleDownFinished()
		{
			GameEntry.Event.Fire(MarketAssetBundleDownLoadEventArgs.EventId, new MarketAssetBundleDownLoadEventArgs(bundleMarketName, true, 1, 1));
		}



	}
}
