/*
 * Parses the sendCode reply into an m2c_Ssion, putting data into resultDesc when success prints as
 * "True" and error otherwise, then invokes the callback with it. m2s_get_verifyCode fills the same
 * result type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameFramework;
using DG.Tweening;
using GameFramework.Event;
using LitJson;

namespace TeltaTix
{
    public class m2s_get_GetCode : IMsgBase
    {
        public m2s_get_GetCode()
        {
            this.msgName = "rong/sendCode";
        }
        public string uid { get; set; }
        public string rid { get; set; }
        public string gid { get; set; }
        public string session { get; set; }
        public string msgName { get; set; }

        /// <summary>
        //添加键值
        /// </summary>
        public System.Collections.Generic.List<postValue> postValues { get; set; }

        /// <summary>
        /// 消息解析
        /// </summary>
        /// <param name="res"></param>
        public void MsgAnalysis(JsonData res, Action<object> action)
        {
            Debug.Log("解析验证码消息.........." + res.ToJson());
            m2c_Ssion session = new m2c_Ssion();
            session.resultCode = res["success"].ToString();
            if (session.resultCode == "True")
            {
                // data is turned into text with ToString, so resultDesc gets a string either way.
                // Callers must check resultCode to know whether it is a message or an error.
                session.resultDesc = res["data"].ToString();
            }
            else
            {
                session.resultDesc = res["error"].ToString();
            }
            if (action != null)
            {
                action(session);
            }
        }
    }
}
