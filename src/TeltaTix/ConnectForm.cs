/*
 * Counts failed server requests and, once two have failed, shows a dialog that offers to quit or
 * to resend the requests queued since then. WebRequestToServerComponent receives this form in
 * OnOpen and reports each outcome through CloseConnectForm, whose return value says whether the
 * dialog is showing. A success resets the count and closes the form.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GameFramework.Resource;

namespace TeltaTix
{
    public class ConnectForm : UGuiForm
    {

        public GameObject UIConnectDialog;
        public GameObject RestartBtn;
        public GameObject ReConnectAndWait;

        /// <summary>
        /// Static, so the count survives closing and reopening the form, and OnOpen can show the
        /// dialog at once.
        /// </summary>
        private static int failureNum = 0;//网络请求错误次数
        private int showDialogFailureTimes = 2;//当网络请求错误两次时弹出界面

        /// <summary>
        /// Per instance and filled only once the threshold is reached; it is emptied when the
        /// requests are resent.
        /// </summary>
        private List<M2SInfo> needSendMsg = new List<M2SInfo>();


        private void Awake()
        {
            RestartBtn.AddClick(OnRestartButtonClick);
            ReConnectAndWait.AddClick(OnReConnectAndWaitButtonClick);
        }

        protected internal override void OnOpen(object userData)
        {
            base.OnOpen(userData);
            GameEntry.WebRequestToServerComponent.connectForm = this;
            if (failureNum >= showDialogFailureTimes)
            {
                UIConnectDialog.SetActive(true);
            }
            else
            {
                UIConnectDialog.SetActive(false);
            }

            // When the component reports closeConnectFormFailure, the form is handled as a success
            // and closes straight away.
            if (GameEntry.WebRequestToServerComponent.closeConnectFormFailure)
            {
                CloseConnectForm(true, null);
            }

        }
        /// <summary>
        /// With no earlier failures, a first failure sets the count to 1 and returns false with the
        /// dialog hidden. A second failure sets it to 2, queues msgInfo if one is given, shows the
        /// dialog and returns true.
        /// </summary>
        public bool CloseConnectForm(bool msgSuccess, M2SInfo msgInfo = null)
        {
            bool needShowDialog = false;
            if (msgSuccess)
            {
                failureNum = 0;
                UIConnectDialog.SetActive(false);
            }
            else
            {
                failureNum++;
            }

            if (failureNum >= showDialogFailureTimes)
            {
                if (msgInfo != null)
                {
                    needSendMsg.Add(msgInfo);
                }

                UIConnectDialog.SetActive(true);
                needShowDialog = true;
            }
            else
            {
                UIConnectDialog.SetActive(false);
            }

            if (msgSuccess)
            {
                Close(true);
            }
            return needShowDialog;
        }
        protected internal override void OnClose(object userData)
        {
            base.OnClose(userData);
        }
        private void OnRestartButtonClick()
        {
            // Shuts down the game framework with ShutdownType.Quit.
            UnityGameFramework.Runtime.GameEntry.Shutdown(UnityGameFramework.Runtime.ShutdownType.Quit);
        }
        private void OnReConnectAndWaitButtonClick()
        {
            failureNum = 0;
            // Queued requests are resent with SendJsonMsg in queue order, after the count has been
            // reset.
            for (int i = 0; i < needSendMsg.Count; i++)
            {
                GameEntry.WebRequestToServerComponent.SendJsonMsg(needSendMsg[i]);
            }
            needSendMsg.Clear();
            UIConnectDialog.SetActive(false);
        }
    }
}
