/*
 * Reply shapes for the account calls (login, register, verification code, password reset) plus
 * server-list and player-property entries. Every field is a string, so numeric values such as
 * port, load or amounts arrive as text and must be parsed by whoever reads them. The
 * verification-code and reset replies add no fields beyond IMsgToClient.
 */
using System.Collections.Generic;

namespace TeltaTix
{
    /// <summary>
    /// 登录返回(auth/login)
    /// </summary>
    public class m2c_Login : IMsgToClient
    {
        public string id;
        public string username;
        public string nickname;
        public string icon;
        public string sex;
    }
    /// <summary>
    /// 注册返回
    /// </summary>
    public class m2c_Register : IMsgToClient
    {
        public string ausession;
    }
    /// <summary>
    /// 验证码返回,resultDesc为短信的sessionId
    /// </summary>
    public class m2c_Ssion : IMsgToClient
    {
    }
    /// <summary>
    /// 重置密码返回
    /// </summary>
    public class m2c_Forget : IMsgToClient
    {
    }
    /// <summary>
    /// 区服
    /// </summary>
    public class serverMap
    {
        public string load;
        public string id;
        public string ip;
        public string name;
        public string port;
    }
    /// <summary>
    /// 玩家属性(货币类型与数量)
    /// </summary>
    public class rolepromap
    {
        public string id;
        public string name;
        public string ptyid;
        public string ptyunit;
        /// <summary>
        /// ptyvalue is text, so adding two amounts as strings would concatenate them: "5" and "3"
        /// give "53", not 8.
        /// </summary>
        public string ptyvalue;
        public string rid;
        public string type;
        public string belong;
    }
}
