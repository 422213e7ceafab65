/*
 * The one- or two-button dialog opened with DialogParams (UIExtension.OpenDialog). It shows the title,
 * message and button texts, hides the cancel button in mode 1, and on either button closes itself
 * and calls that button's callback with the params' UserData.
 */
using GameFramework;
using UnityEngine;
using UnityEngine.UI;

namespace TeltaTix
{
    public class DialogForm : UGuiForm
    {
        public Text titleText;
        public Text messageText;
        public Button confirmButton;
        public Text confirmText;
        public Button cancelButton;
        public Text cancelText;

        /// <summary>
        /// Starts at 1 and is reset to 1 on close, so a reopened form without valid params shows
        /// one button.
        /// </summary>
        private int dialogMode = 1;
        private object userData;
        private GameFrameworkAction<object> onClickConfirm;
        private GameFrameworkAction<object> onClickCancel;

        /// <summary>
        /// Listeners are added here rather than in OnOpen; adding them on every open would stack
        /// duplicate handlers on the buttons.
        /// </summary>
        protected internal override void OnInit(object userData)
        {
            base.OnInit(userData);
            confirmButton.onClick.AddListener(OnConfirmButtonClick);
            cancelButton.onClick.AddListener(OnCancelButtonClick);
        }

        protected internal override void OnOpen(object userData)
        {
            base.OnOpen(userData);
            // A null userData passes this cast and is caught below; any other type throws
            // InvalidCastException here.
            DialogParams dialogParams = (DialogParams)userData;
            if (dialogParams == null)
            {
                Log.Warning("DialogParams is invalid.");
                return;
            }

            dialogMode = dialogParams.Mode;
            // Only title and button texts fall back to dictionary strings; an empty Message stays
            // empty.
            titleText.text = string.IsNullOrEmpty(dialogParams.Title) ? GameEntry.Localization.GetString("Dialog.Title") : dialogParams.Title;
            messageText.text = dialogParams.Message;
            confirmText.text = string.IsNullOrEmpty(dialogParams.ConfirmText) ? GameEntry.Localization.GetString("Dialog.ConfirmButton") : dialogParams.ConfirmText;
            cancelText.text = string.IsNullOrEmpty(dialogParams.CancelText) ? GameEntry.Localization.GetString("Dialog.CancelButton") : dialogParams.CancelText;
            // The cancel button shows only for mode 2; any other value, such as 3 or 0, leaves the
            // confirm button alone.
            cancelButton.gameObject.SetActive(dialogMode == 2);
            onClickConfirm = dialogParams.OnClickConfirm;
            onClickCancel = dialogParams.OnClickCancel;
            this.userData = dialogParams.UserData;
        }

        /// <summary>
        /// Clearing the callbacks and data keeps a reused form from firing the previous dialog's
        /// handlers.
        /// </summary>
        protected internal override void OnClose(object userData)
        {
            dialogMode = 1;
            onClickConfirm = null;
            onClickCancel = null;
            this.userData = null;
            base.OnClose(userData);
        }

        public void OnConfirmButtonClick()
        {
            // The callback and data are copied before Close because OnClose clears both fields;
            // reading them afterwards would give null.
            GameFrameworkAction<object> action = onClickConfirm;
            object data = userData;
            Close();
            if (action != null)
            {
                action(data);
            }
        }

        public void OnCancelButtonClick()
        {
            GameFrameworkAction<object> action = onClickCancel;
            object data = userData;
            Close();
            if (action != null)
            {
                action(data);
            }
        }
    }
}
