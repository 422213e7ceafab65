/*
 * Declares the client-side reply shapes for tourist login, login, registration, session lookup and
 * user info, each marked with IMsgToClient. The login and registration replies share one shape, a
 * session string plus a list of serverMap entries. The two user-info replies are also identical,
 * field for field.
 */
using GameFramework.Resource;
using System.Collections.Generic;
using UnityEngine;

namespace TeltaTix
{
    /// <summary>
    /// 登陆游客
    /// </summary>
    public class m2c_logintourist:IMsgToClient
    {
        /// <summary>
        /// The tourist reply carries a name and a password, both as plain text.
        /// </summary>
        public string name;
        public string pwd;
    }
    /// <summary>
    /// 登陆
    /// </summary>
    public class m2c_login:IMsgToClient
    {
        /// <summary>
        /// Session    验证串
        /// </summary>
        public string ausession;
        /// <summary>
        /// m2c_regist carries smaps of the same type, so the two replies differ only by class.
        /// </summary>
        public List<serverMap> smaps;
    }
    /// <summary>
    /// 注册
    /// </summary>
    public class m2c_regist:IMsgToClient
    {
        public string ausession;
        public List<serverMap> smaps;
    }
    /// <summary>
    /// 返回获取session
    /// </summary>
    public class m2c_getsession:IMsgToClient
    {
        public string id;
        /// <summary>
        /// The session text arrives paired with an id, and both are plain strings.
        /// </summary>
        public string session;
    }
    /// <summary>
    /// 返回获取用户信息
    /// </summary>
    public class m2c_getroleinfo:IMsgToClient
    {
        public string uid;
        /// <summary>
        /// 最后登录时间
        /// </summary>
        public string lastLogin;
        /// <summary>
        /// 注册时间
        /// </summary>
        public string registtime;
        /// <summary>
        /// 昵称
        /// </summary>
        public string nickname;
        /// <summary>
        /// 用户id
        /// </summary>
        public string rid;
        /// <summary>
        /// 货币类型与数量
        /// </summary>
        public List<rolepromap> roleProMap;
    }
    /// <summary>
    /// 注册时返回获取用户信息
    /// </summary>
    public class m2c_registroleinfo : IMsgToClient
    {
        public string uid;
        /// <summary>
        /// 最后登录时间
        /// </summary>
        public string lastLogin;
        /// <summary>
        /// 注册时间
        /// </summary>
        public string registtime;
        /// <summary>
        /// 昵称
        /// </summary>
        public string nickname;
        /// <summary>
        /// 用户id
        /// </summary>
        public string rid;
        /// <summary>
        /// 货币类型与数量
        /// </summary>
        public List<rolepromap> roleProMap;
    }
}
