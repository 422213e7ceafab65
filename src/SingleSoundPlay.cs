/*
 * Start chooses the clip location and starts a coroutine that waits for the request, then plays
 * the clip and sets the inherited success flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// 本系统单个语音组件
/// </summary>
public class SingleSoundPlay : MedialLoadBase
{
    public string m_strFileName;          //相对于本地path
    private string strFileName;           //最终播放的文件
    public AudioSource audioSource;
    // Use this for initialization
    void Start () {
        // Names starting with http, https included, are used as given; others are joined to the
        // streaming assets folder.
        if (m_strFileName.StartsWith("http"))
        {
            Debug.Log("------------------------下载");
            strFileName = m_strFileName;
        }
        else
        {
            Debug.Log("------------------------播放");
            strFileName = Application.streamingAssetsPath + "/"+m_strFileName;
            if (!strFileName.Contains("://"))
                strFileName = "file://" + strFileName;
        }
        
        StartCoroutine(DownloadVoice());
    }
    IEnumerator DownloadVoice()
    {
        using (WWW w = new WWW(strFileName))
        {
            // Waits until the request completes before reading the clip.
            yield return w;
            if (!string.IsNullOrEmpty(w.error))
            {
                Debug.LogError(w.error);
                yield break;
            }
            audioSource.clip = w.GetAudioClip();
            audioSource.Play();
            mediaResourcDownLoadSuccess = true;
            this.gameObject.SetActive(false);
        }
    }
}
