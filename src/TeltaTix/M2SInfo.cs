/*
 * A message waiting to go to the server, with its success and failure callbacks and the send
 * flags. The three-argument constructor sets showConnectForm to false, and neither constructor
 * sets isPost, so it starts false.
 */
using System;

namespace TeltaTix
{
    /// <summary>
    /// 一条等待发送的消息和它的回调
    /// </summary>
    public class M2SInfo
    {
        public IMsgBase msg;
        public Action<object> successAction;
        public Action<object> failureAction;
        /// <summary>
        /// 请求时显示ConnectForm,失败两次后弹出重连对话框并等待重发
        /// </summary>
        public bool showConnectForm;
        /// <summary>
        /// 上次发送的方式(POST或GET),重发时沿用
        /// </summary>
        public bool isPost;

        public M2SInfo(IMsgBase msg, Action<object> successAction, Action<object> failureAction)
            : this(msg, successAction, failureAction, false)
        {
        }

        public M2SInfo(IMsgBase msg, Action<object> successAction, Action<object> failureAction, bool showConnectForm)
        {
            this.msg = msg;
            this.successAction = successAction;
            this.failureAction = failureAction;
            this.showConnectForm = showConnectForm;
        }
    }
}
