/*
 * A short message over the current form (UIFormId.MessageForm). It shows its user data when that is
 * text, and the message of every ShowMessageEventArgs fired while it is open; it closes itself a few
 * seconds after the last message.
 */
using GameFramework.Event;
using UnityEngine.UI;

namespace TeltaTix
{
    public class MessageForm : UGuiForm
    {
        public Text messageText;

        private const float ShowSeconds = 2f;
        private float leftSeconds;

        protected internal override void OnOpen(object userData)
        {
            base.OnOpen(userData);
            GameEntry.Event.Subscribe(ShowMessageEventArgs.EventId, OnShowMessage);
            string message = userData as string;
            messageText.text = message ?? string.Empty;
            leftSeconds = ShowSeconds;
        }

        private void OnShowMessage(object sender, GameEventArgs e)
        {
            ShowMessageEventArgs ne = (ShowMessageEventArgs)e;
            messageText.text = ne.Message;
            leftSeconds = ShowSeconds;
        }

        protected internal override void OnUpdate(float elapseSeconds, float realElapseSeconds)
        {
            base.OnUpdate(elapseSeconds, realElapseSeconds);
            leftSeconds -= realElapseSeconds;
            if (leftSeconds <= 0f)
            {
                Close();
            }
        }

        protected internal override void OnClose(object userData)
        {
            GameEntry.Event.Unsubscribe(ShowMessageEventArgs.EventId, OnShowMessage);
            messageText.text = string.Empty;
            base.OnClose(userData);
        }
    }
}
