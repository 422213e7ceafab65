/*
 * Runs the AR content screen. On open it restores the saved AR toggle, replaces the shared AR
 * prefab instance held in GameEntityCompment.Instances with a fresh one for the current market
 * map, and listens for Android image-check events to start that image's AR world. LoadVuf loads
 * the prefab by anchorImageGroupName, LoadVuforiaTagget instantiates it and caches three of its
 * children, and StarVuforia resets their anchor transforms and activates it. Closing through the
 * button destroys the instance, stops voice playback and the AR world, then closes the form.
 */
using UnityEngine;
using GameFramework.Event;
using UnityEngine.UI;

/// <summary>
/// 自定义UI Form。
/// </summary>
namespace TeltaTix
{
    /// <summary>
    /// AR内容播放界面
    /// </summary>
    public class ARContentPlayForm : UGuiForm
    {
        public GameObject btnClose;
        public Toggle toggleArButton;
        protected internal override void OnInit(object userData)
        {
            base.OnInit(userData);

            // The close button is wired once at init, not on every open.
            ListenerExtensions.AddClick(btnClose, OnClickCloseBtn);
        }

        protected internal override void OnOpen(object userData)
        {
            base.OnOpen(userData);

            // The toggle mirrors the stored preference before the prefab loads, so StarVuforia and
            // the toggle read the same value.
            toggleArButton.isOn = GetArButtonStatue();
            LoadVuf();
            // Subscribed on each open and removed in OnClose, so each open registers the handler
            // once.
            GameEntry.Event.Subscribe(AndroidImageCheckEventArgs.EventId, OnAndroidImageCheckEvent);
        }

        /// <summary>
        /// 识别到图片：开启该图片的AR世界
        /// </summary>
        void OnAndroidImageCheckEvent(object sender, GameEventArgs e)
        {
            AndroidImageCheckEventArgs ne = (AndroidImageCheckEventArgs)e;
            // Image hits are ignored while canCheckAndroidImage is false.
            if (GameEntry.AugmentedRealityComponent.canCheckAndroidImage)
            {
                GameEntry.AugmentedRealityComponent.StartAugmentedRealityWorldAndroid(ne._headName, ne._marketId, ne._signName);
            }
        }

        protected internal override void OnPause()
        {
            base.OnPause();
        }

        protected internal override void OnResume()
        {
            base.OnResume();
        }

        protected internal override void OnUpdate(float elapseSeconds, float realElapseSeconds)
        {
            base.OnUpdate(elapseSeconds, realElapseSeconds);
        }
        protected internal override void OnClose(object userData)
        {
            base.OnClose(userData);
            GameEntry.Event.Unsubscribe(AndroidImageCheckEventArgs.EventId, OnAndroidImageCheckEvent);
        }



        /// <summary>
        /// 关闭玩法页面
        /// </summary>
        public void OnClickCloseBtn()
        {
            if (GameEntityCompment.Instances.goVuforiaParent != null)
            {
                // Destroy takes effect at the end of the frame, so the instance is detached first
                // to leave its parent's hierarchy at once.
                GameEntityCompment.Instances.goVuforiaParent.transform.SetParent(null);
                
                Destroy(GameEntityCompment.Instances.goVuforiaParent);
            }

            GameEntry.AudioSourcePlayVoiceManager.StopVoice(true);

            GameEntry.AugmentedRealityComponent.StopAugmentedRealityWorld();

            Close();
        }
        /// <summary>
        /// 加载VUFORIA预设体
        /// </summary>
        public void LoadVuf()
        {
            if (GameEntityCompment.Instances.goVuforiaParent != null)
            {
                GameEntityCompment.Instances.goVuforiaParent.transform.SetParent(null);
                Destroy(GameEntityCompment.Instances.goVuforiaParent);
            }
            // The prefab named by the current market map's anchorImageGroupName is handed to
            // LoadVuforiaTagget once loaded.
            ResourceUtility.LoadUIItem(GameEntry.GameData.aCurrentMarketMap.anchorImageGroupName, LoadVuforiaTagget);

        }

        public void LoadVuforiaTagget(GameObject target)
        {
            GameEntityCompment.Instances.goVuforiaParent = Instantiate(target);
            // Children are picked by index: 4, 0 and 3 are cached as the local image target,
            // camera and cloud image target. The prefab's child order must match these indices.
            GameEntityCompment.Instances.goLocalImageTarger = GameEntityCompment.Instances.goVuforiaParent.transform.GetChild(4).gameObject;
            GameEntityCompment.Instances.goVuforiaCamera = GameEntityCompment.Instances.goVuforiaParent.transform.GetChild(0).gameObject;
            GameEntityCompment.Instances.goCloudImageTarget = GameEntityCompment.Instances.goVuforiaParent.transform.GetChild(3).gameObject;
            StarVuforia();
        }

        /// <summary>
        /// 开启VUFORIA
        /// </summary>
        private void StarVuforia()
        {
            //改变VUFORIA三个锚点位置

            GameEntityCompment.Instances.goVuforiaParent.transform.GetChild(0).transform.localPosition = Vector3.zero;
            GameEntityCompment.Instances.goVuforiaParent.transform.GetChild(0).transform.localRotation = Quaternion.identity;
            GameEntityCompment.Instances.goCloudImageTarget.transform.GetChild(0).transform.localPosition = new Vector3(0, 0.3f, 0);
            GameEntityCompment.Instances.goCloudImageTarget.transform.GetChild(0).transform.localRotation = Quaternion.identity;
            GameEntityCompment.Instances.goCloudImageTarget.transform.GetChild(0).transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
            // Each child of the local image target gets the same anchor offset, rotation and scale
            // as the cloud target's first child.
            for (int i = 0; i < GameEntityCompment.Instances.goLocalImageTarger.transform.childCount; i++)
            {
                GameEntityCompment.Instances.goLocalImageTarger.transform.GetChild(i).GetChild(0).transform.localPosition = new Vector3(0, 0.3f, 0);
                GameEntityCompment.Instances.goLocalImageTarger.transform.GetChild(i).GetChild(0).transform.localRotation = Quaternion.identity;
                GameEntityCompment.Instances.goLocalImageTarger.transform.GetChild(i).GetChild(0).transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
            }

            // Child 0 is active only when the saved AR toggle is on.
            GameEntityCompment.Instances.goVuforiaParent.transform.GetChild(0).gameObject.SetActive(GetArButtonStatue());

            GameEntityCompment.Instances.goVuforiaParent.SetActive(true);


        }

        public void OnToggleValueChange()
        {
            SetArButtonStatue(toggleArButton.isOn);
        }

        private bool GetArButtonStatue()
        {
            // The key defaults to 1, so the AR toggle starts on until the user turns it off.
            bool statue = PlayerPrefs.GetInt("arbuttonstatue", 1) == 1 ? true : false;
            return statue;
        }

        private void SetArButtonStatue(bool statue)
        {
            PlayerPrefs.SetInt("arbuttonstatue", statue ? 1 : 0);
            // Before any prefab is loaded, only the preference is saved; the loaded prefab reads
            // it later in StarVuforia.
            if (GameEntityCompment.Instances.goVuforiaParent != null)
            {
                GameEntityCompment.Instances.goVuforiaParent.transform.GetChild(0).gameObject.SetActive(statue);
            }
        }
    }
}
