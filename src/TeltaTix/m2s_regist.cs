/*
 * Parses the reply to the regist message into an m2c_regist result. When resultCode is "0" it
 * keeps the ausession value, builds one serverMap per entry of server.serverMap, and passes the
 * session to WebRequestToServerComponent before the callback runs. The callback always receives
 * the result, with an empty server list when the code is anything else.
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
    public class m2s_regist:IMsgBase
    {
        public m2s_regist()
        {
            this.msgName = "regist";
        }
        /// <summary>
        //添加键值
        /// </summary>
        public System.Collections.Generic.List<postValue> postValues { get; set; }

        public string name;
        public string pwd;
        public string uid { get; set; }
        public string rid { get; set; }
        public string message;

        public string gid { get; set; }

        public string session { get; set; }
        public string msgName { get; set; }

        /// <summary>
        /// 消息解析
        /// </summary>
        /// <param name="res"></param>
        public void MsgAnalysis(JsonData res, Action<object> action)
        {
            //检查玩家号
            m2c_regist regist = new m2c_regist();
            // The list is created before the result check, so callers never see it null, even when
            // registration fails.
            regist.smaps = new System.Collections.Generic.List<serverMap>();
            regist.resultCode = res["respVo"]["resultCode"].ToString();
            regist.resultDesc = res["respVo"]["resultDesc"].ToString();
            // The code is compared as text. A JSON number 0 passes too, because ToString prints it
            // as "0".
            if (regist.resultCode == "0")
            {
                //保存AuthKey
                regist.ausession = res["ausession"].ToString();
                //检查区列表
                for (int i = 0; i < res["server"]["serverMap"].Count; i++)
                {
                    serverMap map = new serverMap();
                    // Every server value, port and load included, is kept as the string ToString
                    // produces, with no numeric conversion.
                    map.load = res["server"]["serverMap"][i]["load"].ToString();
                    map.id = res["server"]["serverMap"][i]["id"].ToString();
                    map.ip = res["server"]["serverMap"][i]["ip"].ToString();
                    map.name = res["server"]["serverMap"][i]["name"].ToString();
                    map.port = res["server"]["serverMap"][i]["port"].ToString();
                    regist.smaps.Add(map);
                }
                // Only the third argument carries a value here. m2s_getroleinfo uses the fourth
                // position for the role id.
                GameEntry.WebRequestToServerComponent.SetUserIdAndSession(string.Empty, string.Empty, regist.ausession,string.Empty);
            }
            if (action != null)
            {
                action(regist);
            }
        }
    }
}
