/*
 * Displays the introduction text passed as the open argument. The form closes itself when paused
 * or when its close button is clicked, and it clears the text as it closes.
 */
using GameFramework.Resource;
using UnityEngine;
using UnityEngine.UI;

namespace TeltaTix
{
    public class TipsForm : UGuiForm
    {
        public Text IntroduceText;
        protected internal override void OnInit(object userData)
        {
            base.OnInit(userData);
        }

        protected internal override void OnOpen(object userData)
        {
            base.OnOpen(userData);
            // Uses userData.ToString(), so opening the form with null userData throws.
            IntroduceText.text = userData.ToString();
        }
        /// <summary>
        /// Closes instead of calling base.OnPause, so this form never stays paused behind another
        /// one.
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
            // The text is cleared on close, after the base close has run.
            IntroduceText.text = string.Empty;
        }

        /// <summary>
        /// 关闭界面
        /// </summary>
        public void CloseButtonClick()
        {
            Close();
        }
    }
}
