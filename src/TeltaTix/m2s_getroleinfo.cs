/*
 * Parses the getroleinfo reply into an m2c_getroleinfo. When resultCode is "0" it reads uid, id,
 * lastLogin and nickname from the first roleinfomap entry, copies each rolepromap property record,
 * and hands the role id to WebRequestToServerComponent. The callback is invoked whether or not the
 * code is "0".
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
    public class m2s_getroleinfo : IMsgBase
    {
        public m2s_getroleinfo()
        {
            this.msgName = "getroleinfo";
        }
        //区ID
        public string serverid;

        /// <summary>
        //添加键值
        /// </summary>
        public System.Collections.Generic.List<postValue> postValues { get; set; }
        public string uid { get; set; }
        public string rid { get; set; }

        public string session { get; set; }
        public string msgName { get; set; }

        /// <summary>
        /// 消息解析
        /// </summary>
        /// <param name="res"></param>
        public void MsgAnalysis(JsonData res, Action<object> action)
        {
            m2c_getroleinfo getroleifo = new m2c_getroleinfo();
            // Both codes are read before the check, so every reply, failing or not, must carry
            // respVo.
            getroleifo.resultCode = res["respVo"]["resultCode"].ToString();
            getroleifo.resultDesc = res["respVo"]["resultDesc"].ToString();
            if (getroleifo.resultCode == "0")
            {
                // Only element 0 of roleinfomap is read, and any further roles in the array are
                // ignored. The rid field takes that entry's id key, not a key named rid.
                getroleifo.uid = res["roleinfomap"][0]["uid"].ToString();
                getroleifo.rid = res["roleinfomap"][0]["id"].ToString();
                getroleifo.lastLogin = res["roleinfomap"][0]["lastLogin"].ToString();
                getroleifo.nickname = res["roleinfomap"][0]["nickname"].ToString();
                // roleProMap is allocated only on success, so callers must not rely on it when
                // resultCode is not "0".
                getroleifo.roleProMap = new System.Collections.Generic.List<rolepromap>();
                for (int i = 0; i < res["roleinfomap"][0]["rolepropertymap"]["rolepromap"].Count; i++)
                {
                    rolepromap map = new rolepromap();
                    // Each property record is fetched once into data, and its eight fields are
                    // kept as strings, ptyvalue included.
                    JsonData data = res["roleinfomap"][0]["rolepropertymap"]["rolepromap"][i];
                    map.id = data["id"].ToString();
                    map.name = data["name"].ToString();
                    map.ptyid = data["ptyid"].ToString();
                    map.ptyunit = data["ptyunit"].ToString();
                    map.ptyvalue = data["ptyvalue"].ToString();
                    map.rid = data["rid"].ToString();
                    map.type = data["type"].ToString();
                    map.belong = data["belong"].ToString();
                    getroleifo.roleProMap.Add(map);
                }
                // The role id goes in the fourth argument, while m2s_regist uses the third for its
                // session.
                GameEntry.WebRequestToServerComponent.SetUserIdAndSession(string.Empty, string.Empty, string.Empty, getroleifo.rid);
            }
            Debug.Log("解析服务器时间消息");
            if (action != null)
            {
                action(getroleifo);
            }
        }
    }
}
