/*
 * Parses the register reply into m2c_Register, copying data into resultDesc when success is true
 * and error otherwise, then passes the result to the callback if one is given.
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
    public class m2s_post_Register : IMsgBase
    {
        public m2s_post_Register()
        {
            this.msgName = "userInfo/register";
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
            Debug.Log("解析注册消息.........." + res.ToJson());
            m2c_Register register = new m2c_Register();
            // The flag is kept as text: a JSON true prints as "True", which is what the check
            // below compares against. resultDesc holds the server's message on either outcome, so
            // callers tell the two apart only by resultCode.
            register.resultCode = res["success"].ToString();
            if (register.resultCode == "True")
            {
                register.resultDesc = res["data"].ToString();
            }
            else
            {
                register.resultDesc = res["error"].ToString();
            }
            if (action != null)
            {
                action(register);
            }
        }
    }
}
