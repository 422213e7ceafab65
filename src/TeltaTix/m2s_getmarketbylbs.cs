/*
 * Builds the request that asks for map markets near a latitude and longitude, and turns the
 * server's JSON reply into an m2c_getmarketbylbs. The constructor fixes msgName, and the caller
 * fills lat, lng and the IMsgBase properties. MsgAnalysis later receives the parsed reply and
 * passes the result object to a callback.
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
    /// 根据用户经纬度，返回地图市场集合
    /// </summary>
    public class m2s_getmarketbylbs : IMsgBase
    {
        /// <summary>
        /// 纬度
        /// </summary>
        public string lat;
        /// <summary>
        /// 经度
        /// </summary>
        public string lng;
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


        public m2s_getmarketbylbs()
        {
            msgName = "getmarketbylbs";
        }
        /// <summary>
        /// Reads respVo.resultCode and resultDesc first and builds mMaps only when the code is "0".
        /// The callback runs in both cases, so it checks resultCode before using mMaps. LitJson's
        /// ToString turns a numeric 0 into "0", so the test passes whether the server sends a
        /// number or a string.
        /// </summary>
        public void MsgAnalysis(JsonData res, Action<object> action)
        {
            Debug.Log("m2s_getmarketbylbs");
            m2c_getmarketbylbs m2c = new m2c_getmarketbylbs();
            m2c.resultCode = res["respVo"]["resultCode"].ToString();
            m2c.resultDesc = res["respVo"]["resultDesc"].ToString();
            if (m2c.resultCode == "0")
            {
                //解析	 
                m2c.mMaps = new List<marketMap>();
                // Every element of the marketMap array must carry all fourteen keys read below.
                // Each value is copied as text through ToString, so a radius sent as 500 becomes
                // "500".
                for (int i = 0; i < res["marketMap"].Count; i++)
                {
                    marketMap mmap = new marketMap();
                    mmap.parent = res["marketMap"][i]["parent"].ToString();
                    mmap.lbsx = res["marketMap"][i]["lbsx"].ToString();
                    mmap.endtime = res["marketMap"][i]["endtime"].ToString();
                    mmap.banner = res["marketMap"][i]["banner"].ToString();
                    mmap.starttime = res["marketMap"][i]["starttime"].ToString();
                    mmap.type = res["marketMap"][i]["type"].ToString();
                    mmap.lbsy = res["marketMap"][i]["lbsy"].ToString();
                    //企业编码
                    mmap.divcode = res["marketMap"][i]["divcode"].ToString();
                    mmap.name = res["marketMap"][i]["name"].ToString();
                    mmap.nickname = res["marketMap"][i]["nickname"].ToString();
                    mmap.logo = res["marketMap"][i]["logo"].ToString();
                    mmap.id = res["marketMap"][i]["id"].ToString();
                    mmap.state = res["marketMap"][i]["state"].ToString();
                    mmap.radius = res["marketMap"][i]["radius"].ToString();
                    m2c.mMaps.Add(mmap);
                }
            }
            // With a null callback the parsed result is simply dropped.
            if (action != null)
            {
                action(m2c);

            }
        }
    }
}
