/*
 * Holds four account requests: fetching a verification code, registration, login and password
 * reset. Each constructor fixes msgName, the caller fills the public fields and IMsgBase
 * properties, and MsgAnalysis turns the reply into a matching m2c object handed to the callback.
 * The verification-code and password-reset parsers read resultCode and resultDesc at the top level
 * of the reply, not under respVo as the other messages do. A successful registration also calls
 * the request component's SetUserIdAndSession before its callback runs.
 */
using GameFramework;
using GameFramework.Resource;
using LitJson;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TeltaTix
{
    //获取验证码
    public class m2s_Getmessagesessin : IMsgBase
    {
        /// <summary>
        /// 用户PK
        /// OPTIONAL
        /// string
        /// 6~20
        /// </summary>
        public string name;
        /// <summary>
        /// 验证码书记类型
        /// </summary>
        public int messagetype;
        public string serverurl;
        public m2s_Getmessagesessin()
        {
            msgName = "addmessagesession";
        }
        #region IMsgBase Members
        public string uid
        {
            get;
            set;
        }
        public string rid
        {
            get;
            set;
        }
        public string session
        {
            get;
            set;
        }
        public string msgName
        {
            get;
            set;
        }
        public List<postValue> postValues
        {
            get;
            set;
        }
        #endregion

        //解析Json
        public void MsgAnalysis(JsonData res, Action<object> action)
        {
            // Logs the whole reply as JSON, then reads the result code and description from the
            // top level of the reply.
            Debug.Log("解析获取的消息:" + res.ToJson());
            m2c_Ssion m2c = new m2c_Ssion();
            m2c.resultCode = res["resultCode"].ToString();
            m2c.resultDesc = res["resultDesc"].ToString();
            Debug.Log("m2c.resultCode=" + m2c.resultCode);
            // Both branches only log; the result object goes to the callback whatever the code, so
            // the callback judges success from resultCode.
            if (m2c.resultCode == "0")
            {
                Debug.Log("成功获取验证码");
            }
            else
            {

                Debug.Log("获取验证码失败");
            }
            if (action != null)
            {
                action(m2c);
            }
        }
    }

    /// <summary>
    /// 注册
    /// </summary>
    public class m2s_Register : IMsgBase
    {
        /// <summary>
        /// 帐号
        /// </summary>
        public string name;
        /// <summary>
        /// 密码
        /// </summary>
        public string pwd;
        /// <summary>
        /// 昵称
        /// </summary>
        public string nickname;
        /// <summary>
        /// 验证码
        /// </summary>
        public string message;
        /// <summary>
        /// gid is an int field here, while m2s_Login declares gid as a string property.
        /// </summary>
        public int gid;

        public string serverurl;

        public m2s_Register()
        {
            msgName = "regist";
        }
        #region IMsgBase Members
        public string uid
        {
            get;
            set;
        }
        public string rid
        {
            get;
            set;
        }
        public string session
        {
            get;
            set;
        }
        public string msgName
        {
            get;
            set;
        }
        public List<postValue> postValues
        {
            get;
            set;
        }
        #endregion

        //解析Json
        public void MsgAnalysis(JsonData res, Action<object> action)
        {
            Debug.Log("解析获取的消息");
            m2c_Register m2c = new m2c_Register();
            m2c.resultCode = res["respVo"]["resultCode"].ToString();
            m2c.resultDesc = res["respVo"]["resultDesc"].ToString();
            // On success the first, second and fourth arguments are empty strings and the third is
            // the reply's ausession. The call comes before the callback, so it has already taken
            // effect when the callback runs.
            if (m2c.resultCode == "0")
            {
                m2c.ausession = res["ausession"].ToString();
                GameEntry.WebRequestToServerComponent.SetUserIdAndSession(string.Empty,string.Empty,m2c.ausession, string.Empty);
            }
            if (action != null)
            {
                action(m2c);
            }
        }

    }

    /// <summary>
    /// 登陆
    /// </summary>
    public class m2s_Login : IMsgBase
    {
        /// <summary>
        /// 帐号
        /// </summary>
        public string name;
        /// <summary>
        /// 密码
        /// </summary>
        public string pwd;

        public m2s_Login()
        {
            msgName = "login";
        }
        #region IMsgBase Members
        public string uid
        {
            get;
            set;
        }
        public string rid
        {
            get;
            set;
        }
        /// <summary>
        /// gid is an extra string property beside the uid, rid and session values.
        /// </summary>
        public string gid
        {
            get;
            set;
        }
        public string session
        {
            get;
            set;
        }
        public string msgName
        {
            get;
            set;
        }
        public List<postValue> postValues
        {
            get;
            set;
        }
        #endregion

        //解析Json
        public void MsgAnalysis(JsonData res, Action<object> action)
        {
            Debug.Log("解析登录消息..........");

            // The reply JSON is not read here; the callback receives a newly created m2c_Login.
            m2c_Login m2c = new m2c_Login();
            if (action != null)
            {
                action(m2c);
            }
        }
    }
    //忘记密码
    public class m2s_Forget : IMsgBase
    {
        /// <summary>
        /// 帐号
        /// </summary>
        public string name;
        /// <summary>
        /// 密码
        /// </summary>
        public string pwd;
        /// <summary>
        /// 验证码
        /// </summary>
        public string message;

        public string serverurl;
        public m2s_Forget()
        {
            msgName = "forgetuserpwd";
        }
        #region IMsgBase Members
        public string uid
        {
            get;
            set;
        }
        public string rid
        {
            get;
            set;
        }
        public string session
        {
            get;
            set;
        }
        public string msgName
        {
            get;
            set;
        }
        public List<postValue> postValues
        {
            get;
            set;
        }
        #endregion

        //解析Json
        public void MsgAnalysis(JsonData res, Action<object> action)
        {
            // Logs the full reply, then copies the top-level resultCode and resultDesc into the
            // result.
            Debug.Log("解析获取的消息:" + res.ToJson());
            m2c_Forget m2c = new m2c_Forget();
            m2c.resultCode = res["resultCode"].ToString();
            m2c.resultDesc = res["resultDesc"].ToString();
            Debug.Log("m2c.resultCode=" + m2c.resultCode);
            // No branch on the code: the callback always receives the result and must compare
            // resultCode with "0" itself.
            if (action != null)
            {
                action(m2c);
            }
        }
    }
}
