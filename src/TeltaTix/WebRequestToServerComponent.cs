/*
 * Sends game messages to the server as coroutines. Request fills in the user id, session and role
 * id a message lacks, builds the URL from WebUrl and msgName, and sends GET with a query string or
 * POST with a form. It waits up to TimeOut seconds, then passes the JSON reply to the message's
 * MsgAnalysis. A message with showConnectForm opens ConnectForm while it runs; success closes the
 * form and failure hands the message to it. The form may open only after the request has ended, so
 * m_ConnectFormOpening, closeConnectFormFailure and m_FailureWhileOpening keep the outcome until
 * Update sees connectForm set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using LitJson;
using UnityEngine;
using UnityGameFramework.Runtime;

namespace TeltaTix
{
    /// <summary>
    /// 与游戏服务器通信:服务器地址+msgName,GET带查询串,POST带表单,返回的Json交给消息的MsgAnalysis
    /// </summary>
    public class WebRequestToServerComponent : GameFrameworkComponent
    {
        /// <summary>
        /// 服务器地址
        /// </summary>
        public string WebUrl = AppConst.WebUrl;
        /// <summary>
        /// 超时秒数
        /// </summary>
        public float TimeOut = 10f;
        /// <summary>
        /// 打开中的网络连接界面(由ConnectForm.OnOpen设置)
        /// </summary>
        public ConnectForm connectForm { get; set; }
        /// <summary>
        /// 请求已成功但连接界面还没打开,打开后马上关闭
        /// </summary>
        public bool closeConnectFormFailure;

        private string m_UserId = string.Empty;
        private string m_GameId = string.Empty;
        private string m_Session = string.Empty;
        private string m_RoleId = string.Empty;
        /// <summary>
        /// True from the call that opens ConnectForm until connectForm is set; it stops a second
        /// form from being opened meanwhile.
        /// </summary>
        private bool m_ConnectFormOpening = false;
        /// <summary>
        /// Failed messages that came back before ConnectForm was open; Update replays them through
        /// OnConnectFailure once it is.
        /// </summary>
        private List<M2SInfo> m_FailureWhileOpening = new List<M2SInfo>();

        public string GetGameLoginUrl()
        {
            return WebUrl.EndsWith("/") ? WebUrl : WebUrl + "/";
        }

        /// <summary>
        /// 保存用户信息,空串表示保持原值
        /// </summary>
        public void SetUserIdAndSession(string userId, string gameId, string session, string roleId)
        {
            // gameId is not stored on messages; Request adds it to every request as gid.
            if (!string.IsNullOrEmpty(userId)) m_UserId = userId;
            if (!string.IsNullOrEmpty(gameId)) m_GameId = gameId;
            if (!string.IsNullOrEmpty(session)) m_Session = session;
            if (!string.IsNullOrEmpty(roleId)) m_RoleId = roleId;
        }

        public void SendGetMsg(M2SInfo info)
        {
            info.isPost = false;
            Send(info);
        }

        public void SendPostMsg(M2SInfo info)
        {
            info.isPost = true;
            Send(info);
        }

        /// <summary>
        /// 重发(按上次的方式)
        /// </summary>
        public void SendJsonMsg(M2SInfo info)
        {
            Send(info);
        }

        private void Send(M2SInfo info)
        {
            if (info.showConnectForm)
            {
                // The form opens before the coroutine starts. OpenConnectForm returns early if a
                // form is open or opening, so parallel requests share one form.
                OpenConnectForm();
            }
            StartCoroutine(Request(info));
        }

        private IEnumerator Request(M2SInfo info)
        {
            IMsgBase msg = info.msg;
            // Only empty fields are filled, so values the message already has win. The filled
            // values stay on msg, so a resend keeps them even after SetUserIdAndSession changes
            // the stored ones.
            if (string.IsNullOrEmpty(msg.uid)) msg.uid = m_UserId;
            if (string.IsNullOrEmpty(msg.session)) msg.session = m_Session;
            if (string.IsNullOrEmpty(msg.rid)) msg.rid = m_RoleId;
            List<postValue> values = new List<postValue>();
            // The message's own postValues come first, then uid, gid, session and rid; AddValue
            // drops empty ones, so nothing is sent for a session not yet known.
            if (msg.postValues != null) values.AddRange(msg.postValues);
            AddValue(values, "uid", msg.uid);
            AddValue(values, "gid", m_GameId);
            AddValue(values, "session", msg.session);
            AddValue(values, "rid", msg.rid);

            string url = GetGameLoginUrl() + msg.msgName;
            WWW www;
            if (info.isPost)
            {
                WWWForm form = new WWWForm();
                for (int i = 0; i < values.Count; i++)
                {
                    form.AddField(values[i].name, values[i].value ?? string.Empty);
                }
                www = new WWW(url, form);
            }
            else
            {
                StringBuilder query = new StringBuilder();
                for (int i = 0; i < values.Count; i++)
                {
                    // Both name and value are escaped: uid=7 and session "a b" give
                    // "?uid=7&session=a%20b".
                    query.Append(i == 0 ? "?" : "&").Append(Uri.EscapeDataString(values[i].name)).Append('=').Append(Uri.EscapeDataString(values[i].value ?? string.Empty));
                }
                url += query.ToString();
                www = new WWW(url);
            }
            Debug.Log((info.isPost ? "POST " : "GET ") + url);
            DateTime startTime = DateTime.Now;
            // The timeout is measured on the wall clock and checked once per frame; a request
            // still running then is not awaited further and is disposed below.
            while (!www.isDone && (DateTime.Now - startTime).TotalSeconds < TimeOut)
            {
                yield return null;
            }
            // An unfinished request becomes the "time out" error. The text is read only when there
            // is no error, and before Dispose.
            string error = www.isDone ? www.error : "time out";
            string text = string.IsNullOrEmpty(error) ? www.text : null;
            www.Dispose();

            // Set once MsgAnalysis reaches its callback. If MsgAnalysis returns without calling it
            // and without throwing, neither success nor failure handling runs and a connect form
            // stays open.
            bool called = false;
            if (string.IsNullOrEmpty(error))
            {
                try
                {
                    JsonData res = JsonMapper.ToObject(text);
                    msg.MsgAnalysis(res, delegate (object obj)
                    {
                        called = true;
                        OnConnectSuccess(info);
                        if (info.successAction != null)
                        {
                            info.successAction(obj);
                        }
                    });
                }
                catch (Exception e)
                {
                    if (called)
                    {
                        // An exception thrown after success handling began, for example inside
                        // successAction, is rethrown so that failureAction never runs for a
                        // message that already succeeded.
                        throw;
                    }
                    // A reply that is not valid JSON, or that MsgAnalysis rejects before its
                    // callback, takes the failure path with this text.
                    error = "bad reply of " + msg.msgName + ": " + e.Message;
                }
            }
            if (!string.IsNullOrEmpty(error))
            {
                Debug.LogWarning(url + " failed: " + error);
                if (info.failureAction != null)
                {
                    // failureAction runs before the connect form reacts to the failure.
                    info.failureAction(error);
                }
                OnConnectFailure(info);
            }
        }

        private static void AddValue(List<postValue> values, string name, string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                values.Add(new postValue(name, value));
            }
        }

        private void OpenConnectForm()
        {
            if (connectForm != null || m_ConnectFormOpening)
            {
                return;
            }
            m_ConnectFormOpening = true;
            closeConnectFormFailure = false;
            // If OnOpen runs inside this call, connectForm is already set and the flag is cleared
            // at once; otherwise Update clears it when the form reports in.
            UIExtension.OpenUIForm(GameEntry.UI, UIFormId.ConnectForm, null);
            if (connectForm != null)
            {
                m_ConnectFormOpening = false;
            }
        }

        private void OnConnectSuccess(M2SInfo info)
        {
            if (!info.showConnectForm)
            {
                return;
            }
            if (connectForm != null)
            {
                connectForm.CloseConnectForm(true);
                // Dropping the reference lets the next request that shows the form open a fresh
                // one.
                connectForm = null;
            }
            else if (m_ConnectFormOpening)
            {
                // Success came while the form was still opening; the flag tells the form, and
                // Update, to close it as soon as it opens.
                closeConnectFormFailure = true;
            }
        }

        private void OnConnectFailure(M2SInfo info)
        {
            if (!info.showConnectForm)
            {
                return;
            }
            // A failure reopens the form if none is open. If it is still opening, the message
            // waits in m_FailureWhileOpening for Update.
            OpenConnectForm();
            if (connectForm == null)
            {
                m_FailureWhileOpening.Add(info);
                return;
            }
            //第二次失败时弹出对话框,消息等待重发;否则关闭连接界面
            if (!connectForm.CloseConnectForm(false, info))
            {
                // When CloseConnectForm(false, info) returns false, the form is closed here and
                // forgotten.
                connectForm.Close(true);
                connectForm = null;
            }
        }

        private void Update()
        {
            if (connectForm == null)
            {
                return;
            }
            // connectForm being set means the opening has finished.
            m_ConnectFormOpening = false;
            if (closeConnectFormFailure)
            {
                //ConnectForm打开时已自己关闭
                closeConnectFormFailure = false;
                // Failures queued during the opening are dropped; their failureAction has already
                // run.
                m_FailureWhileOpening.Clear();
                connectForm = null;
                return;
            }
            if (m_FailureWhileOpening.Count > 0)
            {
                // A copy is taken because a replayed failure can close the form, and the next one
                // then calls OpenConnectForm again and may queue itself anew.
                List<M2SInfo> failures = new List<M2SInfo>(m_FailureWhileOpening);
                m_FailureWhileOpening.Clear();
                for (int i = 0; i < failures.Count; i++)
                {
                    OnConnectFailure(failures[i]);
                }
            }
        }
    }
}
