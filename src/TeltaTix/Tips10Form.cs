/*
 * Shows a guide tip with a downloaded image, a title and button text, all taken from the
 * TipsGuideNextParams passed when the form opens. It listens for the new-guide-image event only
 * while open and closes itself when one arrives. Its go button can publish the next guide point
 * before it closes.
 */
using GameFramework.Event;
using GameFramework.UI;
using UnityEngine;
using UnityEngine.UI;

namespace TeltaTix
{
    public class Tips10Form : UGuiForm
    {
        public Image imgNextImage;
        public Text txtNextMessage;
        public Text txtNextTipBtnText;
        public TipsGuideNextParams tnparams;
        protected internal override void OnInit(object userData)
        {
            base.OnInit(userData);
        }

        protected internal override void OnOpen(object userData)
        {
            base.OnOpen(userData);
            GameEntry.Event.Subscribe(GuideNewImageEventArgs.EventId, OnGuideNewImageEvent);
            // userData must be a TipsGuideNextParams; any other type makes the cast throw.
            tnparams = (TipsGuideNextParams)userData;
            InitForm();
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
            // Pairs with the subscription in OnOpen, so a closed form no longer reacts to the
            // event.
            GameEntry.Event.Unsubscribe(GuideNewImageEventArgs.EventId, OnGuideNewImageEvent);
        }

        private void OnGuideNewImageEvent(object sender, GameEventArgs e)
        {
            Close();
        }

        public void InitForm()
        {
            GameEntry.ImageDownLoadHelper.DownLoadImage(tnparams.imagename, imgNextImage);
            txtNextMessage.text = tnparams.title;
            txtNextTipBtnText.text = tnparams.btnText;
        }

        public void OnClickBtnGo() {
            // A point is sent only when both coordinates differ from "0"; int.Parse throws on text
            // that is not an integer.
            if (tnparams.posx != "0" && tnparams.posy != "0")
            {
                StarPoint sp = new StarPoint();
                sp.x = int.Parse(tnparams.posx);
                sp.y = int.Parse(tnparams.posy);

                // The point is stored in GameData before the event fires, so handlers can read it
                // from either place.
                GameEntry.GameData.starPoint = sp;
                GameEntry.Event.Fire(GuideNextPointEventArgs.EventId, new GuideNextPointEventArgs(GameEntry.GameData.starPoint));
            }

           
            // Runs whether or not a point was sent.
            GameEntry.AugmentedRealityComponent.SetCurrentSignNull(true);
            Close();
        }

        /// <summary>
        /// 关闭界面
        /// </summary>
        public void CloseButtonClick()
        {
            Close();
        }
    }
    /// <summary>
    /// Data passed to Tips10Form on open; the coordinates are kept as strings and parsed only when
    /// used.
    /// </summary>
    public class TipsGuideNextParams
    {
        public string title;
        public string imagename;
        public string btnText;
        public string posx;
        public string posy;
        public string posz;
    }
}
