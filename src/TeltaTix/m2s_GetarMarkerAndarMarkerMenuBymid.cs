/*
 * Requests the AR map data and its menu for one map id (mid) and parses the reply into
 * m2c_getarmarkerandarmarkermenubymid. The constructor fixes msgName. On success, MsgAnalysis
 * builds one armarkermap per element of the armarkermap array, each with its own list of
 * armarkermenumap entries, and then passes the result to the callback.
 */
using GameFramework;
using GameFramework.Resource;
using LitJson;
using System;
using System.Collections.Generic;
using UnityEngine;
namespace TeltaTix
{
    /// <summary>
    /// 根据地图ID，获取ar地图信息和AR地图目录信息
    /// </summary>
    public class m2s_getarmarkerandarmarkermenubymid : IMsgBase
    {
        /// <summary>
        /// 地图id
        /// </summary>
        public string mid;
        public string uid
        {
            get; set;
        }
        public string rid
        {
            get; set;
        }
        public string session
        {
            get; set;
        }
        public string msgName
        {
            get; set;
        }

        public List<postValue> postValues
        {
            get; set;
        }


        public m2s_getarmarkerandarmarkermenubymid()
        {
            msgName = "getarmarkerandarmarkermenubymid";
        }
        public void MsgAnalysis(JsonData res, Action<object> action)
        {
            m2c_getarmarkerandarmarkermenubymid m2c = new m2c_getarmarkerandarmarkermenubymid();
            m2c.resultCode = res["respVo"]["resultCode"].ToString();
            m2c.resultDesc = res["respVo"]["resultDesc"].ToString();
            if (m2c.resultCode == "0")
            {
                //解析	 
                m2c.armarkermap = new List<armarkermap>();
                for (int i = 0; i < res["armarkermap"].Count; i++)
                {
                    armarkermap amap = new armarkermap();
                    amap.name = res["armarkermap"][i]["name"].ToString();
                    amap.description = res["armarkermap"][i]["description"].ToString();
                    amap.pid = res["armarkermap"][i]["pid"].ToString();
                    amap.id = res["armarkermap"][i]["id"].ToString();
                    amap.arpos = res["armarkermap"][i]["arpos"].ToString();
                    amap.isdir = res["armarkermap"][i]["isdir"].ToString();
                    // The menu list is created before the loop, so a marker whose inner object is
                    // empty ends up with an empty list rather than null.
                    amap.armarkermenumap = new List<armarkermenumap>();
                    // Menu entries sit two levels down, in an object named armarkermenumap inside
                    // the element's own armarkermenumap object. That inner object is walked as
                    // key/value pairs, the keys are ignored and each value becomes one entry; an
                    // inner object with keys "a" and "b" yields two entries.
                    foreach (KeyValuePair<string, JsonData> p in res["armarkermap"][i]["armarkermenumap"].Inst_Object["armarkermenumap"].Inst_Object)
                    {
                        armarkermenumap amenu = new armarkermenumap();
                        amenu.name = p.Value["name"].ToString();
                        amenu.description = p.Value["description"].ToString();
                        amenu.amid = p.Value["amid"].ToString();
                        amenu.id = p.Value["id"].ToString();
                        amenu.title = p.Value["title"].ToString();
                        amap.armarkermenumap.Add(amenu);
                    }
                    m2c.armarkermap.Add(amap);
                }
            }
            if (action != null)
            {
                action(m2c);
            }
            // The log line here comes after the callback, unlike the other messages, which log
            // before parsing.
            Debug.Log("m2s_getarmarkerandarmarkermenubymid");
        }

    }
}
