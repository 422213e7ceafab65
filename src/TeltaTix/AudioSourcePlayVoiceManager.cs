using GameFramework;
using GameFramework.Event;
using UnityGameFramework.Runtime;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace TeltaTix
{
    public class AudioSourcePlayVoiceManager : GameFrameworkComponent
    {
        public AudioSource Source;
        private string audioName=string.Empty;
        private float audioLenth;
        public float audioTime;


        public void PlayVoice(string aname)
        {
            string savepath = string.Empty;
            if (aname == "0" || aname == string.Empty)
            {
                return;
            }
            if (aname.Contains("Voice") || aname.Contains("http"))
            {
                savepath = aname;
            }
            else
            {
                savepath = "jar:file://" + Application.dataPath + "!/assets/" + aname;
            }
            audioTime = 0;
            audioName = aname;
            StartCoroutine(LoadMusic(savepath));
        }

        private void Update()
        {
            if (audioLenth >=0)
            {
                audioLenth -= Time.deltaTime;
                if (audioLenth< 0)
                {
                    //这里发送音频播放完毕
                    GameEntry.Event.Fire(SoundPlayerEndEventArgs.EventId, new SoundPlayerEndEventArgs(audioName));
                }
            }
        }

        private IEnumerator LoadMusic(string savepath)
        {
            WWW www = new WWW(savepath);
            yield return www;
            AudioClip clip = www.GetAudioClip();
            Source.clip = clip;
            Source.Play();
            audioLenth = clip.length;
            audioTime = clip.length;

        }

        /// <summary>
        /// 暂停语音
        /// </summary>
        public void PauseVoice(bool th=true)
        {
            Source.Pause();
        }

        public void StopVoice(bool th = true)
        {
            if (Source.isPlaying)
            {
                Source.Stop();
                if (th)
                {
                    if (audioName != string.Empty)
                    {
                        GameEntry.Event.Fire(SoundPlayerEndEventArgs.EventId, new SoundPlayerEndEventArgs(audioName));
                    }
                }
            }
        }
        public float GetVoiceLenth()
        {
            return audioTime;
        }

        public VoicePlayStatue CheckPlay(string aname)
        {
            VoicePlayStatue statue=VoicePlayStatue.Playing;
            if (audioName == aname)
            {
                if (Source.isPlaying)
                {
                    statue= VoicePlayStatue.Playing;
                }
                else
                {
                    statue= VoicePlayStatue.Pause;
                }
            }
            else
            {
                statue= VoicePlayStatue.Stop;
            }
            return statue;
        }

        public void Play()
        {
            Source.Play();
        }
    }
}
