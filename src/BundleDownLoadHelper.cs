/*
 * Keeps the files under Application.persistentDataPath in step with a manifest named files.txt
 * served from serverURL, in which each line reads relative path|MD5|byte length. On Awake it
 * fetches the server manifest, rebuilds the local manifest from disk, and deletes local files
 * whose lines do not appear verbatim on the server. DownLoadAllFiles queues every server name
 * whose line differs from the local manifest, then downloads the queue one file at a time: each
 * success saves the file, rewrites files.txt and requests the next. LoadOneRes fetches a single
 * asset and passes it to the queue logic unless a server entry carries the local copy's MD5.
 * serverFilesList, localFileList and downLoadList are shared by all of these callbacks.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using System;
/// <summary>
/// 
/// 文件更新助手,文件更新流程：
/// 
/// 1、预处理：
///    收集服务器下载路径上（要注意热更新的文件设置正确的格式）的文件列表
///    保存文件(保存文件列表的名称+MD5值+文件大小)到服务器到文件存放的下载路径上
/// 
/// 2、主文件处理：
///    第一次把所有的下载的文件放到StreamingAssets目录下：
///    保存文件(保存文件列表的名称+MD5值+文件大小)到到StreamingAssets目录下
///    
/// 3、检查并下载(通过检查本地生成)
///     遍历本地文件列表文件（只读）和服务器端的文件列表：
///     1、如果服务器端的文件列表里面没有此资源名字的话，（删减资源类型）直接删除本地对应的文件，生成的时候服务器文件里没有（但存在的更新文件的情况）,
///     2、如果服务器端的文件列表里面有此资源名字，且MD5值存在差异，重新下载此资源
/// 
/// 4、文件打包信息，文件生成列表
/// 
/// </summary>
public class BundleDownLoadHelper : MonoBehaviour
{
    public static BundleDownLoadHelper _instance;
    //相关路径处理
    [SerializeField]
    private string DownLoadPath;
    //目标服务器文件所在目录（windows下，Debug要写成IP形式，release环境用正常的服务器的域名形式）
    public string serverURL = "http://203.0.113.10:8081/StreamingAssets/";

    public static BundleDownLoadHelper Instance
    {
        get
        {
            // Looks the component up once and caches it; if none exists in the scene the getter
            // returns null and searches again on the next call.
            if (_instance == null)
                _instance = FindObjectOfType(typeof(BundleDownLoadHelper)) as BundleDownLoadHelper;
            return _instance;
        }
    }
    private void Awake()
    {
        // Starts the manifest fetch and local cleanup as soon as the component wakes; the work
        // runs in a coroutine, so Awake returns before it finishes.
        Init();
    }
    //是否需要下载
    private bool IsNeedDownLoad = true;
    //下载状态标记(空的，服务器有，本地没有，本地有，服务器没有，本地和服务器不一致)
    private string returnSomething = "空的";
    //获取下载的目录
    public string GetDownLoadPath
    {
        get
        {
            // Every read overwrites DownLoadPath with persistentDataPath plus a trailing slash, so
            // a value given to the setter lasts only until the next read.
            return DownLoadPath = Application.persistentDataPath + "/";
        }
        set { this.DownLoadPath = value; }
    }
    //文件列表的位置列表
    private List<string> downLoadList = new List<string>();
    //文件列表
    public static List<string> serverFilesList = new List<string>();
    //本地文件列表的位置
    public static List<string> localFileList = new List<string>();
    //总共有多少个文件需要更新
    private int allFilesCount;
    /// <summary>
    /// Recursive fills this list and the next one with forward-slash paths, and UpdateFiles clears
    /// both before each scan.
    /// </summary>
    private List<string> paths = new List<string>();
    private List<string> files = new List<string>();
    public void Init()
    {
        StartCoroutine(enumerator());
    }
    public IEnumerator enumerator()
    {
        WWW www = new WWW(serverURL + "files.txt");
        Debug.Log("serverURL=" + serverURL + "files.txt");
        yield return www;
        // On a failed request no cleanup runs; the request is only released.
        if (string.IsNullOrEmpty(www.error))
        {
            Debug.Log("www.txt=" + www.text);
            DeleFile(www);
            Debug.Log("初始化完成");
        }
        www.Dispose();
    }
    private void Update()
    {
    }
    /// <summary>
    /// 单个资源加载资源//Resource/Scene/ArNeverLand.unity3d
    /// </summary>
    public void LoadOneRes(string assetName)
    {
        // The server copy is requested under .bytes where the local copy is .dat, e.g.
        // "Scene/Ar.dat" is fetched as "Scene/Ar.bytes"; checkOne converts the name back before
        // touching disk.
        assetName = ChangeNameExt(assetName, ".dat", ".bytes");
        LoadMainFiles(serverURL, assetName, GetDownLoadPath, checkOne);
    }
    /// <summary>
    /// 检查单一资源资源更新
    /// </summary>
    /// <param name="www"></param>
    /// <param name="pathHost"></param>
    /// <param name="assetName"></param>
    void checkOne(WWW www, string pathHost, string assetName)
    {
        returnSomething = "空的";
        IsNeedDownLoad = true;
        Debug.Log("assetName=" + assetName);
        assetName = ChangeNameExt(assetName, ".bytes", ".dat");

        if (File.Exists(pathHost + "/" + assetName))
        {
            //本地有      
            for (int i = 0; i < serverFilesList.Count; i++)
            {
                // Matches the MD5 field of any server entry, not only the entry with this name.
                // serverFilesList must already be filled, normally by DeleFile at startup;
                // otherwise every existing file is handed on again.
                if (serverFilesList[i].Split(new char[] { '|' })[1] == Util.md5file(GetDownLoadPath + "/" + assetName))
                {
                    Debug.Log("md5=" + Util.md5file(GetDownLoadPath + "/" + assetName));
                    IsNeedDownLoad = false;
                    Debug.Log("无需下载=" + returnSomething);
                }
            }
        }
        else
        {
            returnSomething = serverURL + "/" + assetName;
            Debug.Log("需要下载=" + returnSomething);
            // With an empty queue this writes www's bytes to disk and rebuilds files.txt; if a
            // queue from DownLoadAllFiles is still pending, it instead requests the queue's head
            // and this asset's bytes are not written.
            DownLoadOneBundle(www, pathHost, assetName);
            // Cleared so the check below does not hand the same file on a second time.
            IsNeedDownLoad = false;
        }
        if (IsNeedDownLoad)
        {
            returnSomething = serverURL + "/" + assetName;
            Debug.Log("需要下载=" + returnSomething);
            DownLoadOneBundle(www, pathHost, assetName);
            IsNeedDownLoad = false;
        }
    }
    /// <summary>
    /// 检查和更新所有的资源
    /// </summary>
    public void DownLoadAllFiles()
    {
        Debug.Log("开始下载");

        LoadMainFileList();
    }
    //第一步，读去文件列表，和就列表做对比，收集文件求交集，把服务器有本地没有的文件列表给下载下来
    public void LoadMainFileList()
    {
        Debug.Log("serverURL=" + serverURL);
        // ChickLocalMainFiles only continues when a local files.txt already exists in the download
        // folder; without one nothing is queued.
        LoadMainFiles(serverURL, "files.txt", GetDownLoadPath, ChickLocalMainFiles);
    }
    /// <summary>
    /// 下载文件
    /// </summary>
    /// <param name="assetHost">文件host</param>
    /// <param name="assetName">文件名称</param>
    /// <param name="savePath">文件保存路径</param>
    /// <param name="action">下载回调</param>
    public void LoadMainFiles(string assetHost, string assetName, string savePath, System.Action<WWW, string, string> action)
    {
        StartCoroutine(LoadMainFile(assetHost, assetName, savePath, action));
    }
    private IEnumerator LoadMainFile(string assetHost, string assetName, string savePath, System.Action<WWW, string, string> action)
    {
        // assetHost is joined directly to the name, so it must end with a slash, as serverURL
        // does.
        var url = assetHost + assetName;
        Debug.Log("url=" + url);
        WWW www = new WWW(url);
        yield return www;
        // On success the callback runs before Dispose below, so callbacks must use www
        // synchronously; on failure the callback is skipped, which stops a download chain with the
        // remaining names still queued.
        if (www != null && string.IsNullOrEmpty(www.error))
        {
            Debug.Log("成功了=" + www.text);
            action(www, savePath, assetName);
        }
        else
        {
            Debug.Log("失败：" + www.error);
        }
        www.Dispose();
    }
    /// <summary>
    /// 检查本地主文件文件
    /// </summary>
    /// <param name="www"></param>
    /// <param name="path"></param>
    /// <param name="name"></param>
    private void ChickLocalMainFiles(WWW www, string path, string name)
    {
        Debug.Log("path+name=" + path + name);
        if (File.Exists(path + name))
        {
            Debug.Log("主文件存在");
            ChickMainFileContent(www, path, name);
        }
        else
        {
        }
    }
    /// <summary>
    /// 检查成功后的主文件内容
    /// </summary>
    private void ChickMainFileContent(WWW www, string path, string name)
    {
        // Both lists are static and shared with checkOne and DeleFile, so they are reset to the
        // current manifests here.
        serverFilesList.Clear();
        localFileList.Clear();
        // "files.txt" has no .bytes extension, so it passes through unchanged.
        name = ChangeNameExt(name, ".bytes", ".dat");
        //读取StreamingAssets文件夹下面的files.txt本地文件
        localFileList = ReadFile(path + name);
        Debug.Log("localFileList.count=" + localFileList.Count);
        //读取服务器端的文件files.txt文件文件
        string[] serverList = www.text.Trim().Split('\n');
        for (int i = 0; i < serverList.Length; i++)
        {
            if (serverList[i].Trim() != null)
            {
                serverFilesList.Add(serverList[i].Trim());
            }
        }
        Debug.Log("serverFilesList.count=" + serverFilesList.Count);
        for (int i = 0; i < serverFilesList.Count; i++)
        {

            // The test compares whole lines, so a name whose MD5 or length changed is queued just
            // like a new name; only the name field before the first '|' goes into the queue.
            if (!localFileList.Contains(serverFilesList[i]) && serverFilesList[i].Split(new char[] { '|' })[0] != GetDownLoadPath.Substring(GetDownLoadPath.LastIndexOf("/") + 1) &&
                Path.GetFileNameWithoutExtension(serverFilesList[i].Split(new char[] { '|' })[0]) != GetDownLoadPath.Substring(GetDownLoadPath.LastIndexOf("/") + 1))
            {
                //如果本地files.txt文件没有包括服务器端某个资源，就把资源名字添加到下载的文件列表里面去
                downLoadList.Add(serverFilesList[i].Split(new char[] { '|' })[0]);
            }
            else
            {
                Debug.Log(serverFilesList[i] + "不需要下载");
            }
        }
        // Recorded once so DownLoadSuccess can report progress as this total minus what remains.
        allFilesCount = downLoadList.Count;
        Debug.Log("总共有[" + allFilesCount + "]文件需要下载");
        //第二步主文件下完，解析主文件得到相关的文件目录，循环下载文件列表文件
        DownLoadOneBundle(www, path, name);
    }
    /// <summary>
    /// 读取加载文件的进度
    /// </summary>
    private void LoadState()
    {

    }
    /// <summary>
    /// 下载资源bundle
    /// </summary>
    /// <param name="www"></param>
    /// <param name="path"></param>
    /// <param name="name"></param>
    void DownLoadOneBundle(WWW www, string path, string name)
    {
        // An empty queue ends the chain; www is whatever response reached this call, so after the
        // last queued file its bytes are saved once more under the same name.
        if (downLoadList.Count == 0)
        {
            Directory.CreateDirectory(path);
            SaveFileToLocal(path, name, www.bytes, www.bytes.Length, CallBack);
            UpdateFiles(path);
            return;
        }
        //一次下载列表中的第一个文件(带子目录),下载成功后递归下载下一个
        string newAssetName = downLoadList[0];
        Debug.Log("downLoadList.count=" + downLoadList.Count);
        Debug.Log("NewassetName[]=" + newAssetName);
        LoadMainFiles(serverURL, newAssetName, GetDownLoadPath, DownLoadSuccess);
    }
    /// <summary>
    /// 下载无需更新的文件
    /// </summary>
    void DownLoadSuccess(WWW www, string path, string name)
    {
        //这里是开始递归加载循环下载已经
        downLoadList.Remove(name);
        Debug.Log("downListCount=" + downLoadList.Count);
        // name is the queued string itself, so the Remove above drops exactly the head entry.
        // Rebuilding files.txt after every file keeps it in step with what has been saved so far,
        // within UpdateFiles' filters.
        SaveFileToLocal(path, name, www.bytes, www.bytes.Length, CallBack);
        UpdateFiles(path);
        // Example: with 5 queued, after the first success 4 remain and the log shows (1/5).
        Debug.Log(String.Format("正在加载资源({0}/{1})", allFilesCount - downLoadList.Count, allFilesCount));
        DownLoadOneBundle(www, path, name);
    }

    private void DownLoadMainFilesAndAllFiles(WWW www, string path, string name)
    {
        // Queues every name in the given manifest regardless of what is on disk, then starts the
        // same one-at-a-time chain.
        string[] localList = www.text.Trim().Split('\n');
        for (int i = 0; i < localList.Length; i++)
        {
            localList[i] = localList[i].Trim();
        }
        for (int i = 0; i < localList.Length; i++)
        {
            if (localList[i].Trim() != null)
            {
                downLoadList.Add(localList[i].Split(new char[] { '|' })[0]);
            }
        }
        allFilesCount = downLoadList.Count;
        Debug.Log("总共有[" + allFilesCount + "]文件需要下载");
        DownLoadOneBundle(www, path, name);
    }
    public string ChangeNameExt(string value, string oldExt, string newExt)
    {
        // The second test catches a double extension. Example: "Scene/Ar.dat" splits into 2 parts
        // and becomes "Scene/Ar.bytes", while "a.bytes.manifest" splits into 3 and becomes
        // "a.dat.manifest". The split expects the only dots to be those of the extensions.
        if (Path.GetExtension(value) == oldExt || Path.GetExtension(Path.GetFileNameWithoutExtension(value)) == oldExt)
        {
            string[] word = value.Split('.');
            if (word.Length == 2)
            {
                value = word[0] + newExt;
            }
            else
            {
                value = word[0] + newExt + "." + word[2];
            }
        }
        return value;
    }
    public List<string> ReadFile(string path)
    {
        //files文件本地和服务器路径一样
        List<string> data = new List<string>();
        // Any read error is logged and the lines read so far are returned, so a missing file
        // yields an empty list.
        try
        {
            Debug.Log("path=" + path);
            StreamReader sr = new StreamReader(path, System.Text.Encoding.Default);
            string line;
            while ((line = sr.ReadLine()) != null)
            {
                if (line.EndsWith(".meta"))
                {
                    continue;
                }
                data.Add(line.ToString());
            }
            sr.Close();
        }
        catch (System.Exception e)
        {
            Debug.Log("erro=" + e.ToString());
        }
        return data;
    }

    public void UpdateFiles(string resPath)
    {
        string destPath = resPath + "files.txt";

        // Deleted first because the FileStream below uses FileMode.CreateNew, which throws if the
        // file exists.
        if (File.Exists(destPath))
            File.Delete(destPath);

        paths.Clear(); files.Clear();
        Recursive(resPath);

        Debug.Log("files.Count=" + files.Count);

        FileStream fs = new FileStream(destPath, FileMode.CreateNew);
        StreamWriter sw = new StreamWriter(fs);
        for (int i = 0; i < files.Count; i++)
        {
            string file = files[i];
            if (file.EndsWith(".meta") || file.Contains(".download"))
            {
                continue;
            }
            // Only non-empty files whose path contains Vuforia or AVProVideoSamples are listed, so
            // files not listed here are never deleted by DeleFile.
            if (file.Contains("Vuforia") || file.Contains("AVProVideoSamples"))
            {
                string md5 = Util.md5file(file);
                // Gives the path relative to resPath, e.g. resPath + "Vuforia/a.dat" becomes
                // "Vuforia/a.dat". resPath must use forward slashes to match what Recursive
                // produced.
                string value = file.Replace(resPath, string.Empty);
                long length = Util.GetFileLength(file);
                //这里要加审查机制，排除空的bundle
                if (length != 0)
                {
                    sw.WriteLine(value + "|" + md5 + "|" + length);
                }
            }
        }
        sw.Close(); fs.Close();
    }
    void Recursive(string path)
    {
        string[] names = Directory.GetFiles(path);
        string[] dirs = Directory.GetDirectories(path);
        foreach (string filename in names)
        {
            string ext = Path.GetExtension(filename);
            if (ext.Equals(".meta")) continue;
            files.Add(filename.Replace('\\', '/'));
        }
        foreach (string dir in dirs)
        {
            paths.Add(dir.Replace('\\', '/'));
            // Depth-first: a folder's own files are collected before those of its subfolders.
            Recursive(dir);
        }
    }

    /// <summary>
    /// 清理冗余的文件
    /// </summary>
    /// <param name="www"></param>
    private void DeleFile(WWW www)
    {
        serverFilesList.Clear();
        string[] serverList = www.text.Trim().Split('\n');
        for (int i = 0; i < serverList.Length; i++)
        {
            if (serverList[i].Trim() != null && serverList[i].Trim().Split(new char[] { '|' })[0] != GetDownLoadPath.Substring(GetDownLoadPath.LastIndexOf("/") + 1) &&
                Path.GetFileNameWithoutExtension(serverList[i].Trim().Split(new char[] { '|' })[0]) != GetDownLoadPath.Substring(GetDownLoadPath.LastIndexOf("/") + 1))
            {
                // The list built here is what checkOne later compares MD5s against.
                serverFilesList.Add(serverList[i].Trim());
            }
        }
        Debug.Log("serverFilesList.count=" + serverFilesList.Count);
        //重新生成files.txt文件
        UpdateFiles(GetDownLoadPath);
        //读取本地files.txt文件
        localFileList = ReadFile(GetDownLoadPath + "files.txt");
        //从本地文件中像清除files.txt的差集
        for (int i = 0; i < serverFilesList.Count; i++)
        {
            // Removing local lines that appear verbatim on the server leaves files the server no
            // longer lists, or lists with a different MD5 or length. Example: a local
            // "Vuforia/a.dat|x|10" against a server "Vuforia/a.dat|y|12" stays and is deleted
            // below.
            if (localFileList.Contains(serverFilesList[i]))
            {
                localFileList.Remove(serverFilesList[i]);
            }
        }
        Debug.Log("localFileList.count=" + localFileList.Count);
        //如果本地文件集合的count==0 说明本地没有多余的文件，不需要更新
        if (localFileList.Count == 0)
        {
            Debug.Log("不需要更新");
            return;
        }
        else
        {
            //否则本地就有多余的文件，需要删掉服务器按没有的资源,从剩下的里面删除差集（不在files里面，也不再服务器files.txt里面的资源，和本地files.txt的差集）
            for (int i = 0; i < localFileList.Count; i++)
            {
                Debug.Log("localFileList=" + localFileList[i]);
                string name = localFileList[i].Split('|')[0];
                // Names are relative to the download folder; any name that resolves outside it,
                // such as one containing "..", is skipped rather than deleted.
                if (!IsInsideFolder(GetDownLoadPath, name))
                {
                    Debug.Log("路径超出下载目录=" + name);
                    continue;
                }
                File.Delete(GetDownLoadPath + "/" + name);
                Debug.Log("删除了=" + GetDownLoadPath + "/" + name);
            }
            //删除后在重新生成最新的files.txt文件
            UpdateFiles(GetDownLoadPath);
        }
    }

    /// <summary>
    /// 保存文件到本地
    /// </summary>
    /// <param name="path"></param>
    /// <param name="bytes"></param>
    /// <param name="length"></param>
    void SaveFileToLocal(string path, string name, byte[] bytes, int length, Action<string> backCall)
    {
        Debug.Log("saveFileToLocal.name=" + name);
        if (name != GetDownLoadPath.Substring(GetDownLoadPath.LastIndexOf("/") + 1) &&
            Path.GetFileNameWithoutExtension(name) != GetDownLoadPath.Substring(GetDownLoadPath.LastIndexOf("/") + 1))
        {
            Stream sb = null;
            // Names ending in .bytes are stored as .dat, matching the local lookup in checkOne.
            name = ChangeNameExt(name, ".bytes", ".dat");
            if (!IsInsideFolder(path, name))
            {
                Debug.Log("路径超出下载目录=" + name);
                return;
            }
            FileInfo fileInfo = new FileInfo(path + "/" + name);
            // Creates any subfolders in the name before the file is written.
            fileInfo.Directory.Create();
            if (fileInfo.Exists)
            {
                fileInfo.Delete();
            }
            sb = fileInfo.Create();
            sb.Write(bytes, 0, length);
            // The callback only runs when the stream length equals the requested length, which for
            // a freshly created file means every byte was written.
            if (sb.Length == length)
            {
                backCall(name);
            }
            sb.Flush(); sb.Close(); sb.Dispose();
            Debug.Log(name + "成功保存到本地" + path + "/" + name);
        }
        else
        {
            Debug.Log("不需要下载的文件");
        }
    }
    /// <summary>
    /// 判断文件是否位于指定目录之内
    /// </summary>
    private static bool IsInsideFolder(string folder, string name)
    {
        // The appended separator stops a sibling such as "/data2" from passing as inside "/data".
        // Example: folder "/data/" and name "../x" resolve to "/x", which does not start with
        // "/data/", so the result is false.
        string root = Path.GetFullPath(folder).TrimEnd('/', '\\') + Path.DirectorySeparatorChar;
        string full = Path.GetFullPath(Path.Combine(folder, name));
        return full.StartsWith(root, StringComparison.Ordinal);
    }
    /// <summary>
    /// 没有下载的东西的回调
    /// </summary>
    /// <param name="name"></param>
    private void CallBack(string name)
    {
        Debug.Log(name + "=下载完成");
    }
}
