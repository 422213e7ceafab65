/*
 * Shows a pop-up whose title and body are localized from two keys passed as userData, with the
 * scroll position reset on each open. Clicking the background or pausing the form closes it, and
 * closing clears the body text.
 */
using GameFramework.Sound;
using UnityEngine;
using UnityEngine.UI;

namespace TeltaTix
{
    public class MessageShowForm1 : UGuiForm
    {
        public Text TitleText;
        public Text IntroduceText;
        public GameObject goBgClose;
        public Scrollbar txtScrollBar;
        protected internal override void OnInit(object userData)
        {
            base.OnInit(userData);
            goBgClose.AddClick(CloseButtonClick);
        }
        protected internal override void OnOpen(object userData)
        {
            base.OnOpen(userData);
            // userData must be a string array of at least two localization keys, title first and
            // then body; any other object makes this cast throw.
            string[] temp = (string[])userData;
            TitleText.text = GameEntry.Localization.GetString(temp[0]);
            IntroduceText.text = GameEntry.Localization.GetString(temp[1]);
            txtScrollBar.value = 1;
        }
        /// <summary>
        /// When another form pauses this one, the pop-up closes instead of waiting underneath.
        /// </summary>
        protected internal override void OnPause()
        {
            Close();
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
            IntroduceText.text = string.Empty;
        }
        public void CloseButtonClick()
        {
            Close();
        }
    }
}
