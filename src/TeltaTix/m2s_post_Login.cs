/*
 * Parses the auth/login reply into m2c_Login. The success flag decides whether the user's id,
 * username, nickname, icon and sex are read from data or the error text goes to resultDesc, and
 * the callback receives the result in both cases.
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
    public class m2s_post_Login : IMsgBase
    {
        public m2s_post_Login()
        {
            this.msgName = "auth/login";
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
            Debug.Log("解析登录消息.........." + res.ToJson());
            m2c_Login login = new m2c_Login();
            // LitJson prints a JSON boolean through .NET bool formatting, so true becomes "True".
            // A string "true" in the reply would not match and would take the error branch.
            login.resultCode = res["success"].ToString();
            if (login.resultCode == "True")
            {
                // All five fields are read with the plain indexer, so each must be present under
                // data. resultDesc is left unset on success.
                login.id = res["data"]["id"].ToString();
                login.username = res["data"]["username"].ToString();
                login.nickname = res["data"]["nickname"].ToString();
                login.icon = res["data"]["icon"].ToString();
                login.sex = res["data"]["sex"].ToString();
                if (action != null)
                {
                    action(login);
                }
            }
            else
            {
                login.resultDesc = res["error"].ToString();
                if (action != null)
                {
                    action(login);
                }
            }
        }
    }
}
