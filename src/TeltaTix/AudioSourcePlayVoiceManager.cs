/*
 * Plays one voice clip at a time through an AudioSource, loading it by path with WWW inside a
 * coroutine. PlayVoice resets the state and builds the path. LoadMusic starts playback and sets a
 * countdown to the clip length. Update runs the countdown down while playback is not paused, then
 * fires SoundPlayerEndEventArgs with the clip name. StopVoice cancels the countdown and can fire
 * the same event early, and CheckPlay compares a name with the last one requested.
 */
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
        /// <summary>
        /// Remaining playback time. -1 means no countdown is running, and Update only decrements it
        /// while it is 0 or more.
        /// </summary>
        private float audioLenth = -1;
        private bool isPaused;
        public float audioTime;


        public void PlayVoice(string aname)
        {
            string savepath = string.Empty;
            // A "0" or empty name is ignored and leaves the current playback and state unchanged.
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
            // Stays -1 until the load finishes, so no end event can fire while the clip is still
            // loading.
            audioLenth = -1;
            isPaused = false;
            audioName = aname;
            StartCoroutine(LoadMusic(savepath));
        }

        private void Update()
        {
            if (audioLenth >=0 && !isPaused)
            {
                audioLenth -= Time.deltaTime;
                // Fires once: after this the value is negative, and Update stops decrementing it.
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
            if (!string.IsNullOrEmpty(www.error))
            {
                // On a load error the countdown stays at -1, so no end event is sent for this
                // name.
                Source.Stop();
                yield break;
            }
            AudioClip clip = www.GetAudioClip();
            Source.clip = clip;
            Source.Play();
            isPaused = false;
            audioLenth = clip.length;
            audioTime = clip.length;

        }

        /// <summary>
        /// 暂停语音
        /// </summary>
        public void PauseVoice(bool th=true)
        {
            isPaused = true;
            Source.Pause();
        }

        /// <summary>
        /// The countdown is always cancelled. The end event fires only when th is true, the source
        /// was playing and a name has been recorded.
        /// </summary>
        public void StopVoice(bool th = true)
        {
            audioLenth = -1;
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
            // A name other than the last one requested gives Stop. A matching name whose source is
            // not playing gives Pause, whether the clip is paused, finished or still loading.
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

        /// <summary>
        /// Resumes without resetting the countdown, so Update continues from the time remaining at
        /// the pause.
        /// </summary>
        public void Play()
        {
            isPaused = false;
            Source.Play();
        }
    }
}
