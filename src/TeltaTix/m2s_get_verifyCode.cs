/*
 * Parses the verifyCode reply into the same m2c_Ssion type that m2s_get_GetCode uses, but success
 * carries no data here. resultDesc is emptied on success and filled from error only on failure,
 * and the callback gets the result either way.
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
    public class m2s_get_verifyCode : IMsgBase
    {
        public m2s_get_verifyCode()
        {
            this.msgName = "rong/verifyCode";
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
                // data is never read on success. An error reply whose error text is empty would
                // look the same by resultDesc alone, so resultCode is the reliable test.
                session.resultDesc = string.Empty;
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
