/*
 * Requests the city list and maps the reply into m2c_getacity, whose citys list holds one acity
 * per element of the citymap array. The callback always receives the result object, and the list
 * is built only when respVo.resultCode is "0".
 */
using GameFramework;
using GameFramework.Resource;
using LitJson;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TeltaTix
{
    //获取城市列表
    public class m2s_getacity : IMsgBase
    {
        public m2s_getacity()
        {
            msgName = "getacity";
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
            Debug.Log("getacity");
            m2c_getacity m2c = new m2c_getacity();
            m2c.resultCode = res["respVo"]["resultCode"].ToString();
            m2c.resultDesc = res["respVo"]["resultDesc"].ToString();
            if (m2c.resultCode == "0")
            {
                //解析
                m2c.citys = new List<acity>();
                for (int i = 0; i < res["citymap"].Count; i++)
                {
                    acity citys = new acity();

                    // The JSON keys differ from the field names: code goes to citycode, name to
                    // cityname and id to cityid. Each value is copied as text.
                    citys.citycode = res["citymap"][i]["code"].ToString();
                    citys.cityname = res["citymap"][i]["name"].ToString();
                    citys.cityid = res["citymap"][i]["id"].ToString();

                    m2c.citys.Add(citys);
                }
            }
            // The callback gets the object even on failure, with citys left unassigned by this
            // method.
            if (action != null)
            {
                action(m2c);
            }
        }
    }
}
