/*
 * Parses the updatePassword reply into an m2c_Forget result, filling resultDesc from data on
 * success or from error otherwise, and always hands that one object to the callback when it is not
 * null.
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
    public class m2s_post_UpdatePwd : IMsgBase
    {
        public m2s_post_UpdatePwd()
        {
            this.msgName = "userInfo/updatePassword";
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
            Debug.Log("解析重置密码消息.........." + res.ToJson());
            m2c_Forget forget = new m2c_Forget();
            // resultCode stays "True" or "False" as printed from the JSON boolean. Callers must
            // compare against those exact strings, since resultDesc holds text on both outcomes.
            forget.resultCode = res["success"].ToString();
            if (forget.resultCode == "True")
            {
                forget.resultDesc = res["data"].ToString();
            }
            else
            {
                forget.resultDesc = res["error"].ToString();
            }
            if (action != null)
            {
                action(forget);
            }
        }
    }
}
