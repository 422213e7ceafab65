/*
 * Shows a pop-up whose body is the userData object's string form, displayed as given with no
 * localization. The background button and pausing both close it, and closing clears the text. A
 * second button only raises a show-message event with a fixed text.
 */
using UnityEngine;
using UnityEngine.UI;
namespace TeltaTix
{
    public class MessageShowForm2 : UGuiForm
    {
        public Text IntroduceText;
        public GameObject goBgClose;
        public GameObject goSaveQRCode;
        protected internal override void OnInit(object userData)
        {
            base.OnInit(userData);
                      
            goBgClose.AddClick(CloseButtonClick);
            goSaveQRCode.AddClick(SaveQrCodeButtonClick);
        }
        protected internal override void OnOpen(object userData)
        {
            base.OnOpen(userData);
            // Any object works here because ToString is used, but a null userData throws.
            IntroduceText.text = userData.ToString();
        }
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

        public void SaveQrCodeButtonClick()
        {
            // The message goes out through the global event system, so whichever handler listens
            // for ShowMessageEventArgs displays it, not this form.
            GameEntry.Event.Fire(ShowMessageEventArgs.EventId, new ShowMessageEventArgs("已保存到相册！"));
        }
    }
}
