/*
 * Voice clip marker played through the shared AudioSourcePlayVoiceManager. goNotPlay being active
 * marks the clip as playing. InitParam stores the URL and, if auto is set, starts playback at
 * once. Clicks toggle between playing and pausing. Update fills the length label once, then hides
 * goNotPlay when the manager reports the clip stopped or paused. It also runs the same pop-in
 * scale effect as the picture player and faces the camera on Android.
 */
using UnityEngine;
namespace TeltaTix
{
    public class RoomMediaVoicePlayer : MonoBehaviour
    {
        //arcontent信息.
        public string strVoiceUrl;
        public bool autoPlay;

        public GameObject goNotPlay;

        /// <summary>
        /// Set when the user pauses with a click; while it is set, PlayVoice does nothing. This
        /// class never resets it.
        /// </summary>
        public bool isPlayerStopVoice;

        public TextMesh textVoiceLenth;

        public float animatorSpeed = 1;
        public int animatorStep = 0;

        /// <summary>
        /// 初始化.
        /// </summary>
        /// <param name="vurl"></param>
        /// <param name="auto"></param>
        public void InitParam(string vurl, bool auto)
        {
            strVoiceUrl = vurl;
            autoPlay = auto;

            //自动开始播放.
            if (autoPlay)
            {
                //播放语音.
                GameEntry.AudioSourcePlayVoiceManager.PlayVoice(strVoiceUrl);

                //显示暂停.
                goNotPlay.SetActive(true);
            }
        }

        void Update()
        {
            //是否显示长度.
            if (textVoiceLenth.text == "00:00")
            {
                // The length label is filled once, while it still reads "00:00" and the manager
                // reports a non-zero length. Until then the playback check below does not run.
                float lenth = GameEntry.AudioSourcePlayVoiceManager.GetVoiceLenth();
                if (lenth != 0)
                {
                    if (lenth < 1)
                    {
                        // A length below one second is raised to 1 so the label cannot stay at
                        // "00:00". For example 0.4 shows "00:01", and 75.4 gives 1 minute and 15
                        // seconds, shown as "01:15".
                        lenth = 1;
                    }
                    int min = (int)lenth / 60;
                    int sec = (int)lenth % 60;

                    textVoiceLenth.text = min.ToString("00") + ":" + sec.ToString("00");
                }
            }
            //检查是否播放完毕.
            else if (goNotPlay.activeInHierarchy)
            {
                VoicePlayStatue playStatue = GameEntry.AudioSourcePlayVoiceManager.CheckPlay(strVoiceUrl);
                // Both a stopped and a paused clip hide the playing marker.
                if (playStatue == VoicePlayStatue.Stop || playStatue == VoicePlayStatue.Pause)
                {
                    goNotPlay.SetActive(false);
                }
            }

            //开始.
            if (animatorStep == 0)
            {
                if (this.transform.localScale.x < 2.8f)
                {
                    this.transform.localScale = Vector3.one * (this.transform.localScale.x + Time.deltaTime * 3 * animatorSpeed);
                    animatorSpeed += Time.deltaTime * 3;

                    //如果超出，那么就停留在预定大小并进入下一步.
                    if (this.transform.localScale.x > 2.8f)
                    {
                        this.transform.localScale = Vector3.one * 2.8f;
                        animatorStep = 1;
                    }
                }
            }
            //增大后变小.
            else if (animatorStep == 1)
            {
                this.transform.localScale = Vector3.one * (this.transform.localScale.x - Time.deltaTime * 3 * animatorSpeed);
                if (this.transform.localScale.x < 2)
                {
                    this.transform.localScale = Vector3.one * 2;
                    animatorStep = 2;
                }
            }

            //是否为Android.
            if (GameConfig.plantform == PlantForm.android)
            {
                this.transform.LookAt(GameEntityCompment.Instances.GetCurrentCamera().transform);
                this.transform.Rotate(new Vector3(0, 180, 0));
            }
        }

        public void OnEnable()
        {
            //显示暂停事件.
            if (GameEntry.AudioSourcePlayVoiceManager.CheckPlay(strVoiceUrl) == VoicePlayStatue.Playing)
            {
                goNotPlay.SetActive(true);
            }
            else
            {
                goNotPlay.SetActive(false);
            }

            //重置.
            animatorStep = 0;
            animatorSpeed = 1;
        }

        public void OnDisable()
        {
            if (gameObject.activeInHierarchy)
            {
                gameObject.SetActive(false);
            }
            this.transform.localScale = Vector3.zero;
        }

        private void OnMouseDown()
        {
            // If the clip is not marked as playing it is started; otherwise it is paused.
            if (!goNotPlay.activeInHierarchy)
            {
                //播放语音.
                GameEntry.AudioSourcePlayVoiceManager.PlayVoice(strVoiceUrl);
            }
            else
            {
                //暂停语音.
                GameEntry.AudioSourcePlayVoiceManager.PauseVoice(true);
                isPlayerStopVoice = true;
            }

            // activeInHierarchy is read before SetActive, so the marker flips to the opposite
            // state.
            goNotPlay.SetActive(!goNotPlay.activeInHierarchy);
        }

        /// <summary>
        /// 打开物体立即播放，由在检测碰撞的地方调用.
        /// </summary>
        public void PlayVoice()
        {
            // Playback only starts here if the user has never paused this clip by clicking.
            if (!isPlayerStopVoice)
            {
                //播放语音.
                GameEntry.AudioSourcePlayVoiceManager.PlayVoice(strVoiceUrl);

                //显示暂停.
                goNotPlay.SetActive(true);
            }
        }
    }
}
