/*
 * Turns each entry of an AimPlaceInfoList into a panel template chosen by its type code, adds a
 * numbered toggle for each panel created and, unless the group's autoPlay is "N", cycles through
 * the panels on a timer. InitItem appends every panel to goTemps, hidden and in creation order,
 * and names each toggle with that panel's goTemps index. It then shows the first panel. The
 * per-type builders fill in text, download images, load role models into a shared render-texture
 * view and wire click handlers for scrolling, voice and movie playback. A toggle click switches
 * panels and pushes the next automatic switch 15 seconds away; AutoPlay advances to the next panel
 * and keeps the toggles in step.
 */
namespace TeltaTix
{
    using GameFramework;
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;

    public class AimPlaceInfoPanel3 : MonoBehaviour
    {
        private AimPlaceInfoList currentAimGroupInfo;
        /// <summary>
        /// Panels in creation order; both the toggle names and AutoPlay's toggle index depend on
        /// this order.
        /// </summary>
        public List<GameObject> goTemps = new List<GameObject>();
        /// <summary>
        /// Countdown in seconds to the next automatic switch. The first switch comes 6 seconds
        /// after start, and a toggle click resets it to 15.
        /// </summary>
        private float keepAutoTime = 6f;
        /// <summary>
        /// Interval added back to the countdown after each automatic switch.
        /// </summary>
        private float splitAutoTime = 6f;
        /// <summary>
        /// Set only when pausing a movie also paused a voice that was playing, so resuming that
        /// movie also resumes the voice. This one flag is shared by all movie panels.
        /// </summary>
        private bool voicePausedWithMovie;
        [HideInInspector]
        public UIImageItemBase uIThingSignT;
        public Transform tfTempsParent;
        public Transform tgIconsParent;
        public GameObject tempToggle;
        public GameObject temp1010;
        public GameObject temp1011;
        public GameObject temp1012;
        public GameObject temp1013;
        public GameObject temp1014;
        public GameObject temp1015;
        public GameObject temp1016;
        public GameObject temp1017;

        /// <summary>
        /// Entries whose type code has no branch here, or whose required field is null, are skipped
        /// and get neither a panel nor a toggle.
        /// </summary>
        public void InitItem(AimPlaceInfoList capl)
        {
            this.currentAimGroupInfo = capl;
            if (this.currentAimGroupInfo.arContentList != null)
            {
                for (int i = 0; i < this.currentAimGroupInfo.arContentList.Count; i++)
                {
                    if ((this.currentAimGroupInfo.arContentList[i].type == "1010") && (this.currentAimGroupInfo.arContentList[i].remark3 != null))
                    {
                        this.InitTemp1010(this.currentAimGroupInfo.arContentList[i]);
                    }
                    else if ((this.currentAimGroupInfo.arContentList[i].type == "1011") && (this.currentAimGroupInfo.arContentList[i].remark3 != null))
                    {
                        this.InitTemp1011(this.currentAimGroupInfo.arContentList[i]);
                    }
                    else if ((this.currentAimGroupInfo.arContentList[i].type == "1012") && (this.currentAimGroupInfo.arContentList[i].remark2 != null))
                    {
                        this.InitTemp1012(this.currentAimGroupInfo.arContentList[i]);
                    }
                    else if ((this.currentAimGroupInfo.arContentList[i].type == "1014") && (this.currentAimGroupInfo.arContentList[i].remark2 != null))
                    {
                        // The playvoice argument is i == 0, so only the entry at list position 0
                        // starts its voice at once. If that entry is skipped, no builder receives
                        // true.
                        this.InitTemp1013(this.currentAimGroupInfo.arContentList[i], i == 0);
                    }
                    else if ((this.currentAimGroupInfo.arContentList[i].type == "1015") && (this.currentAimGroupInfo.arContentList[i].remark2 != null))
                    {
                        this.InitTemp1014(this.currentAimGroupInfo.arContentList[i], i == 0);
                    }
                    else if ((this.currentAimGroupInfo.arContentList[i].type == "1016") && (this.currentAimGroupInfo.arContentList[i].movie != null))
                    {
                        this.InitTemp1015(this.currentAimGroupInfo.arContentList[i]);
                    }
                    else if ((this.currentAimGroupInfo.arContentList[i].type == "1017") && (this.currentAimGroupInfo.arContentList[i].remark1 != null))
                    {
                        this.InitTemp1016(this.currentAimGroupInfo.arContentList[i], i == 0);
                    }
                    else if ((this.currentAimGroupInfo.arContentList[i].type == "1018") && (this.currentAimGroupInfo.arContentList[i].remark1 != null))
                    {
                        this.InitTemp1017(this.currentAimGroupInfo.arContentList[i]);
                    }
                    else
                    {
                        continue;
                    }
                    // Reached only after a builder has run. Each builder appends exactly one
                    // panel, so Count - 1 is that panel's index and becomes the toggle's name.
                    GameObject obj2 = UnityEngine.Object.Instantiate<GameObject>(this.tempToggle);
                    obj2.transform.SetParent(this.tgIconsParent);
                    obj2.transform.localPosition = Vector3.zero;
                    obj2.transform.localScale = Vector3.one;
                    obj2.name = (this.goTemps.Count - 1).ToString();
                    obj2.SetActive(true);
                }
            }
            // All panels are built hidden; the first one is made visible here.
            if (this.goTemps.Count != 0)
            {
                this.goTemps[0].SetActive(true);
            }
            // With a single panel the toggle row is hidden.
            if (this.goTemps.Count == 1)
            {
                this.tgIconsParent.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Three-image panel: child 1/0 gets the remark1 text and child 3's nested images load
        /// remark2 to remark4. Children 4 and 5 step the image scroll left and right.
        /// </summary>
        private void InitTemp1010(ArContentList arcontent)
        {
            GameObject obj2 = UnityEngine.Object.Instantiate<GameObject>(this.temp1010);
            obj2.transform.SetParent(this.tfTempsParent);
            obj2.transform.localPosition = Vector3.zero;
            obj2.transform.localScale = Vector3.one;
            obj2.transform.GetChild(2).GetComponent<Scrollbar>().value = 1f;
            obj2.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = arcontent.remark1;
            GameEntry.ImageDownLoadHelper.DownLoadImage(arcontent.remark2, obj2.transform.GetChild(3).GetChild(0).GetChild(0).GetChild(0).GetComponent<Image>());
            GameEntry.ImageDownLoadHelper.DownLoadImage(arcontent.remark3, obj2.transform.GetChild(3).GetChild(0).GetChild(1).GetChild(0).GetComponent<Image>());
            GameEntry.ImageDownLoadHelper.DownLoadImage(arcontent.remark4, obj2.transform.GetChild(3).GetChild(0).GetChild(2).GetChild(0).GetComponent<Image>());
            ListenerExtensions.AddClick(obj2.transform.GetChild(4).gameObject, this.OnClickImageLeft1010);
            ListenerExtensions.AddClick(obj2.transform.GetChild(5).gameObject, this.OnClickImageRight1010);
            obj2.SetActive(false);
            this.goTemps.Add(obj2);
        }

        /// <summary>
        /// Two-image panel whose buttons on children 4 and 5 flip the image scroll between its two
        /// ends.
        /// </summary>
        private void InitTemp1011(ArContentList arcontent)
        {
            GameObject obj2 = UnityEngine.Object.Instantiate<GameObject>(this.temp1011);
            obj2.transform.SetParent(this.tfTempsParent);
            obj2.transform.localPosition = Vector3.zero;
            obj2.transform.localScale = Vector3.one;
            obj2.transform.GetChild(2).GetComponent<Scrollbar>().value = 1f;
            obj2.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = arcontent.remark1;
            GameEntry.ImageDownLoadHelper.DownLoadImage(arcontent.remark2, obj2.transform.GetChild(3).GetChild(0).GetChild(0).GetChild(0).GetComponent<Image>());
            GameEntry.ImageDownLoadHelper.DownLoadImage(arcontent.remark3, obj2.transform.GetChild(3).GetChild(0).GetChild(1).GetChild(0).GetComponent<Image>());
            ListenerExtensions.AddClick(obj2.transform.GetChild(4).gameObject, this.OnClickImageUp1011);
            ListenerExtensions.AddClick(obj2.transform.GetChild(5).gameObject, this.OnClickImageDown1011);
            obj2.SetActive(false);
            this.goTemps.Add(obj2);
        }

        /// <summary>
        /// Single-image panel with the remark1 text and the remark2 image, and no click handlers.
        /// </summary>
        private void InitTemp1012(ArContentList arcontent)
        {
            GameObject obj2 = UnityEngine.Object.Instantiate<GameObject>(this.temp1012);
            obj2.transform.SetParent(this.tfTempsParent);
            obj2.transform.localPosition = Vector3.zero;
            obj2.transform.localScale = Vector3.one;
            obj2.transform.GetChild(2).GetComponent<Scrollbar>().value = 1f;
            obj2.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = arcontent.remark1;
            GameEntry.ImageDownLoadHelper.DownLoadImage(arcontent.remark2, obj2.transform.GetChild(3).GetComponent<Image>());
            obj2.SetActive(false);
            this.goTemps.Add(obj2);
        }

        /// <summary>
        /// Role panel: child 1 shows RenderCameraNo1's target texture and child 2 shows the
        /// downloaded image. The model named by arcontent.name is loaded from "role/" and placed by
        /// LoadRoleModel, and child 3's button toggles the entry's voice.
        /// </summary>
        private void InitTemp1013(ArContentList arcontent, bool playvoice)
        {
            GameObject go = UnityEngine.Object.Instantiate<GameObject>(this.temp1013);
            go.transform.SetParent(this.tfTempsParent);
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            RawImage component = go.transform.GetChild(1).GetComponent<RawImage>();
            component.texture = TeltaTix.GameEntry.entityRenderManager.RenderCameraNo1.targetTexture;
            if (playvoice)
            {
                TeltaTix.GameEntry.AudioSourcePlayVoiceManager.PlayVoice(arcontent.voice);
            }
            GameEntry.ImageDownLoadHelper.DownLoadImage(arcontent.image, go.transform.GetChild(2).GetComponent<Image>());
            // The loaded model goes under the shared goRawModelParent, not under this panel.
            ResourceUtility.LoadMediaPlayerItem("role/" + arcontent.name, this.LoadRoleModel, new object());
            Button component2 = go.transform.GetChild(3).GetComponent<Button>();
            component2.onClick.AddListener(delegate {
                this.OnClickPlay(arcontent.voice);
            });
            go.SetActive(false);
            this.goTemps.Add(go);
        }

        /// <summary>
        /// Same as InitTemp1013 but without the downloaded image, so the voice button is child 2.
        /// </summary>
        private void InitTemp1014(ArContentList arcontent, bool playvoice)
        {
            GameObject go = UnityEngine.Object.Instantiate<GameObject>(this.temp1014);
            go.transform.SetParent(this.tfTempsParent);
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            RawImage component = go.transform.GetChild(1).GetComponent<RawImage>();
            component.texture = TeltaTix.GameEntry.entityRenderManager.RenderCameraNo1.targetTexture;
            if (playvoice)
            {
                TeltaTix.GameEntry.AudioSourcePlayVoiceManager.PlayVoice(arcontent.voice);
            }
            ResourceUtility.LoadMediaPlayerItem("role/" + arcontent.name, this.LoadRoleModel, new object());
            Button component2 = go.transform.GetChild(2).GetComponent<Button>();
            component2.onClick.AddListener(delegate {
                this.OnClickPlay(arcontent.voice);
            });
            go.SetActive(false);
            this.goTemps.Add(go);
        }

        /// <summary>
        /// Movie panel: child 4's player gets the movie path, and child 3's button drives
        /// OnClickPlayMovice.
        /// </summary>
        private void InitTemp1015(ArContentList arcontent)
        {
            GameObject go = UnityEngine.Object.Instantiate<GameObject>(this.temp1015);
            go.transform.SetParent(this.tfTempsParent);
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            MediaPlayerCtrl component = go.transform.GetChild(4).GetComponent<MediaPlayerCtrl>();
            component.m_strFileName = arcontent.movie;
            // The voice starts only if it is not empty and this is the first panel created. Child
            // 3's image is then hidden, as it is during movie playback.
            if ((arcontent.voice != string.Empty) && (this.goTemps.Count == 0))
            {
                TeltaTix.GameEntry.AudioSourcePlayVoiceManager.PlayVoice(arcontent.voice);
                go.transform.GetChild(3).GetComponent<Image>().enabled = false;
            }
            // Captured by the click handler so each button controls the player of its own panel.
            MediaPlayerCtrl mediaPlayerCtrl = component;
            Button component2 = go.transform.GetChild(3).GetComponent<Button>();
            component2.onClick.AddListener(delegate {
                this.OnClickPlayMovice(mediaPlayerCtrl);
            });
            go.SetActive(false);
            this.goTemps.Add(go);
        }

        /// <summary>
        /// Voice-only panel whose child 1 button toggles the entry's voice.
        /// </summary>
        private void InitTemp1016(ArContentList arcontent, bool playvoice)
        {
            GameObject go = UnityEngine.Object.Instantiate<GameObject>(this.temp1016);
            go.transform.SetParent(this.tfTempsParent);
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            if (playvoice)
            {
                TeltaTix.GameEntry.AudioSourcePlayVoiceManager.PlayVoice(arcontent.voice);
            }
            Button component = go.transform.GetChild(1).GetComponent<Button>();
            component.onClick.AddListener(delegate {
                this.OnClickPlay(arcontent.voice);
            });
            go.SetActive(false);
            this.goTemps.Add(go);
        }

        /// <summary>
        /// Gallery panel: remark1 holds image URLs separated by ';'. Each URL is loaded into a
        /// clone of child 4 placed inside the content at child 1/0.
        /// </summary>
        private void InitTemp1017(ArContentList arcontent)
        {
            GameObject go = UnityEngine.Object.Instantiate<GameObject>(this.temp1017);
            go.transform.SetParent(this.tfTempsParent);
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            // An empty remark1 still splits into one empty element, so one image slot is made.
            string[] strArray = arcontent.remark1.Split(new char[] { ';' });
            for (int i = 0; i < strArray.Length; i++)
            {
                GameObject obj2 = UnityEngine.Object.Instantiate<GameObject>(go.transform.GetChild(4).gameObject);
                obj2.transform.SetParent(go.transform.GetChild(1).GetChild(0));
                obj2.transform.localPosition = Vector3.zero;
                obj2.transform.localScale = Vector3.one;
                GameEntry.ImageDownLoadHelper.DownLoadImage(strArray[i], obj2.transform.GetChild(0).GetComponent<Image>());
                obj2.SetActive(true);
            }
            // Content width is 370 per image plus 10 per gap, so three images give 1110 + 20 =
            // 1130, with height 380.
            go.transform.GetChild(1).GetChild(0).GetComponent<RectTransform>().sizeDelta = new Vector2((370 * strArray.Length) + ((strArray.Length - 1) * 10), 380f);
            ListenerExtensions.AddClick(go.transform.GetChild(2).gameObject, this.OnClickImageLeft1017);
            ListenerExtensions.AddClick(go.transform.GetChild(3).gameObject, this.OnClickImageRight1017);
            go.SetActive(false);
            this.goTemps.Add(go);
        }

        /// <summary>
        /// The clicked object is a child of the panel, so the scrollbar is found at the panel's
        /// child 3/1. Below the midpoint it jumps to 1, otherwise to 0, flipping between the two
        /// images.
        /// </summary>
        public void OnClickImageUp1011(GameObject go)
        {
            if (go.transform.parent.GetChild(3).GetChild(1).GetComponent<Scrollbar>().value < 0.5f)
            {
                go.transform.parent.GetChild(3).GetChild(1).GetComponent<Scrollbar>().value = 1f;
            }
            else
            {
                go.transform.parent.GetChild(3).GetChild(1).GetComponent<Scrollbar>().value = 0f;
            }
        }

        /// <summary>
        /// Mirror of OnClickImageUp1011: above the midpoint the scrollbar goes to 0, otherwise to
        /// 1.
        /// </summary>
        public void OnClickImageDown1011(GameObject go)
        {
            if (go.transform.parent.GetChild(3).GetChild(1).GetComponent<Scrollbar>().value > 0.5f)
            {
                go.transform.parent.GetChild(3).GetChild(1).GetComponent<Scrollbar>().value = 0f;
            }
            else
            {
                go.transform.parent.GetChild(3).GetChild(1).GetComponent<Scrollbar>().value = 1f;
            }
        }

        /// <summary>
        /// Steps down by half across three stops, 1 → 0.5 → 0; from 0, which is below 0.25, it
        /// wraps to 1.
        /// </summary>
        public void OnClickImageLeft1010(GameObject go)
        {
            if (go.transform.parent.GetChild(3).GetChild(1).GetComponent<Scrollbar>().value < 0.25f)
            {
                go.transform.parent.GetChild(3).GetChild(1).GetComponent<Scrollbar>().value = 1f;
            }
            else
            {
                go.transform.parent.GetChild(3).GetChild(1).GetComponent<Scrollbar>().value -= 0.5f;
            }
        }

        /// <summary>
        /// Steps up 0 → 0.5 → 1, and wraps to 0 once the value is above 0.75.
        /// </summary>
        public void OnClickImageRight1010(GameObject go)
        {
            if (go.transform.parent.GetChild(3).GetChild(1).GetComponent<Scrollbar>().value > 0.75f)
            {
                go.transform.parent.GetChild(3).GetChild(1).GetComponent<Scrollbar>().value = 0f;
            }
            else
            {
                go.transform.parent.GetChild(3).GetChild(1).GetComponent<Scrollbar>().value += 0.5f;
            }
        }

        /// <summary>
        /// Callback for LoadMediaPlayerItem: clones the loaded prefab under the shared model parent
        /// and sets the "statue" integer on its first child's Animator to 0.
        /// </summary>
        private void LoadRoleModel(GameObject target, object item)
        {
            GameObject model = UnityEngine.Object.Instantiate<GameObject>(target);
            model.transform.SetParent(GameEntityCompment.Instances.goRawModelParent.transform);
            model.transform.localPosition = Vector3.zero;
            Animator animator = model.transform.GetChild(0).GetComponent<Animator>();
            animator.SetInteger("statue", 0);
            model.transform.Rotate(new Vector3(0f, 0f, 0f));
            model.SetActive(true);
        }

        /// <summary>
        /// Toggles one voice: a paused voice resumes, a playing one pauses, and a stopped one
        /// starts playing from mp3Url.
        /// </summary>
        public void OnClickPlay(string mp3Url)
        {
            switch (TeltaTix.GameEntry.AudioSourcePlayVoiceManager.CheckPlay(mp3Url))
            {
                case TeltaTix.VoicePlayStatue.Pause:
                    TeltaTix.GameEntry.AudioSourcePlayVoiceManager.Play();
                    break;

                case TeltaTix.VoicePlayStatue.Playing:
                    TeltaTix.GameEntry.AudioSourcePlayVoiceManager.PauseVoice(true);
                    break;

                case TeltaTix.VoicePlayStatue.Stop:
                    TeltaTix.GameEntry.AudioSourcePlayVoiceManager.PlayVoice(mp3Url);
                    break;
            }
        }

        /// <summary>
        /// Button handler for a movie panel. The overlay image is the panel's child 3, shown while
        /// the movie is paused and hidden while it plays.
        /// </summary>
        public void OnClickPlayMovice(MediaPlayerCtrl mediaPlayerCtrl)
        {
            switch (mediaPlayerCtrl.GetCurrentState())
            {
                // Clicks while the movie is not ready, stopped or in error do nothing.
                case MediaPlayerCtrl.MEDIAPLAYER_STATE.NOT_READY:
                    break;

                case MediaPlayerCtrl.MEDIAPLAYER_STATE.READY:
                    mediaPlayerCtrl.Play();
                    mediaPlayerCtrl.transform.parent.transform.GetChild(3).GetComponent<Image>().enabled = false;
                    break;

                case MediaPlayerCtrl.MEDIAPLAYER_STATE.END:
                    mediaPlayerCtrl.Play();
                    mediaPlayerCtrl.transform.parent.transform.GetChild(3).GetComponent<Image>().enabled = false;
                    break;

                case MediaPlayerCtrl.MEDIAPLAYER_STATE.PLAYING:
                    mediaPlayerCtrl.Pause();
                    // Records whether the voice was playing before pausing it, so the PAUSED case
                    // resumes the voice only then.
                    this.voicePausedWithMovie = TeltaTix.GameEntry.AudioSourcePlayVoiceManager.Source.isPlaying;
                    TeltaTix.GameEntry.AudioSourcePlayVoiceManager.PauseVoice(true);
                    mediaPlayerCtrl.transform.parent.transform.GetChild(3).GetComponent<Image>().enabled = true;
                    break;

                case MediaPlayerCtrl.MEDIAPLAYER_STATE.PAUSED:
                    mediaPlayerCtrl.Play();
                    if (this.voicePausedWithMovie)
                    {
                        this.voicePausedWithMovie = false;
                        TeltaTix.GameEntry.AudioSourcePlayVoiceManager.Play();
                    }
                    mediaPlayerCtrl.transform.parent.transform.GetChild(3).GetComponent<Image>().enabled = false;
                    break;

                case MediaPlayerCtrl.MEDIAPLAYER_STATE.STOPPED:
                    break;

                case MediaPlayerCtrl.MEDIAPLAYER_STATE.ERROR:
                    break;
            }
        }

        /// <summary>
        /// Moves the gallery one image left. The step is 1 / (content children - 1), so with 4
        /// children each click subtracts 1/3; going below 0 wraps to 1.
        /// </summary>
        public void OnClickImageLeft1017(GameObject go)
        {
            int childCount = go.transform.parent.GetChild(1).GetChild(0).childCount;
            float valueDis = 1f / (childCount - 1);
            float num3 = go.transform.parent.GetChild(1).GetChild(1).GetComponent<Scrollbar>().value - valueDis;
            if (num3 < 0f)
            {
                go.transform.parent.GetChild(1).GetChild(1).GetComponent<Scrollbar>().value = 1f;
            }
            else
            {
                go.transform.parent.GetChild(1).GetChild(1).GetComponent<Scrollbar>().value = num3;
            }
        }

        /// <summary>
        /// Moves one image right by the same step, wrapping to 0 once past 1. With 4 children, 2/3
        /// + 1/3 = 1 stays in range and the next click wraps.
        /// </summary>
        public void OnClickImageRight1017(GameObject go)
        {
            int childCount = go.transform.parent.GetChild(1).GetChild(0).childCount;
            float valueDis = 1f / (childCount - 1);
            float num3 = go.transform.parent.GetChild(1).GetChild(1).GetComponent<Scrollbar>().value + valueDis;
            if (num3 > 1f)
            {
                go.transform.parent.GetChild(1).GetChild(1).GetComponent<Scrollbar>().value = 0f;
            }
            else
            {
                go.transform.parent.GetChild(1).GetChild(1).GetComponent<Scrollbar>().value = num3;
            }
        }

        /// <summary>
        /// Pushes the next automatic switch 15 seconds away, then shows only the child of
        /// tfTempsParent at the toggle's index. That index matches goTemps while the parent holds
        /// only the panels created here.
        /// </summary>
        public void OnClickToggle(Toggle tog)
        {
            this.keepAutoTime = 15f;
            // int.Parse throws on a non-numeric name; the names come from InitItem.
            int num = int.Parse(tog.name);
            for (int i = 0; i < this.tfTempsParent.childCount; i++)
            {
                this.tfTempsParent.GetChild(i).gameObject.SetActive(num == i);
            }
        }

        private void CloseAllPanel()
        {
        }

        private void Update()
        {
            this.AutoPlay();
        }

        public void AutoPlay()
        {
            // Any autoPlay value other than "N", including null or empty, keeps the cycle running.
            if (currentAimGroupInfo.autoPlay == "N")
            {
                return;
            }
            this.keepAutoTime -= Time.deltaTime;
            if (this.keepAutoTime <= 0f)
            {
                // Adding the interval, rather than assigning it, carries over the frame's
                // overshoot.
                this.keepAutoTime += this.splitAutoTime;
                if (this.goTemps.Count > 1)
                {
                    // Finds the visible panel, hides it and shows the next one, wrapping from last
                    // to first (with 3 panels, index 2 goes to 0). The toggle at the same index is
                    // switched on. If no panel is visible, nothing changes.
                    for (int i = 0; i < this.goTemps.Count; i++)
                    {
                        if (this.goTemps[i].activeInHierarchy)
                        {
                            this.goTemps[i].SetActive(false);
                            if ((i + 1) == this.goTemps.Count)
                            {
                                this.goTemps[0].SetActive(true);
                                this.tgIconsParent.GetChild(0).GetComponent<Toggle>().isOn = true;
                            }
                            else
                            {
                                this.goTemps[i + 1].SetActive(true);
                                this.tgIconsParent.GetChild(i + 1).GetComponent<Toggle>().isOn = true;
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each time the component is enabled, the parent of the panel container is made active.
        /// </summary>
        private void OnEnable()
        {
            this.tfTempsParent.parent.gameObject.SetActive(true);
        }
    }
}
