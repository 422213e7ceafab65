/*
 * Sends the text typed in pingjiaInput to the server as a comment, tagged with the user's id and
 * sign. The form closes while Escape is held.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace TeltaTix
{
    public class CommendForm : UGuiForm
    {
        public InputField pingjiaInput;      

        protected internal override void OnInit(object userData)
        {
            base.OnInit(userData);
        }
        protected internal override void OnOpen(object userData)
        {
            base.OnOpen(userData);
        }
        protected internal override void OnClose(object userData)
        {
            base.OnClose(userData);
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
            // Checked every frame, so holding Escape closes the form.
            OnClickEscape();
        }

        public void OnClickClose()
        {
            Close();
        }

        public void OnClickSubmitPingJia()
        {
            m2s_get_commentSave request = new m2s_get_commentSave();
            request.postValues = new List<postValue>();
            request.postValues.Add(new postValue("userId", GameEntry.GameData.userId));
            // typeFlag is always sent as the fixed string "2".
            request.postValues.Add(new postValue("typeFlag", "2"));
            request.postValues.Add(new postValue("commentText", pingjiaInput.text));
            request.postValues.Add(new postValue("remark", GameEntry.GameData.userSign));
            M2SInfo msgInfo = new M2SInfo(request, GetCommentSuccess, GetCommentFailure, true);
            // Both callbacks only log. The success dialog below opens right after sending, before
            // any reply arrives, and the input is cleared whatever the outcome.
            GameEntry.WebRequestToServerComponent.SendPostMsg(msgInfo);
            pingjiaInput.text = string.Empty;

            DialogParams dialogParams = new DialogParams();
            dialogParams.Mode = 1;
            dialogParams.Message = GameEntry.Localization.GetString("MainForm.PingJuaSuccess");
            UIExtension.OpenDialog(GameEntry.UI, dialogParams);
        }
        public void GetCommentSuccess(object obj)
        {
            Debug.Log("comment back");
        }
        public void GetCommentFailure(object obj)
        {
            Debug.Log("comment failure");
        }
        public void OnClickEscape()
        {
            // GetKey reports true on every frame while the key is held down.
            if (Input.GetKey(KeyCode.Escape))
            {
                Close();
            }
        }
    }
}
