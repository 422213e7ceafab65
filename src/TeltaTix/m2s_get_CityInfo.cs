/*
 * Parses the cityInfo/all reply into an m2c_CityInfo. When success prints as "True", it turns each
 * element of the data array into a cityInfo, reading every field through
 * JsonValueHelper.CheckJsonValue with an empty-string fallback. Otherwise it stores the error
 * text. The callback is invoked from both branches with the same object.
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
    public class m2s_get_CityInfo : IMsgBase
    {
        public m2s_get_CityInfo()
        {
            this.msgName = "cityInfo/all";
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
            Debug.Log("解析验证码消息.........." + res.ToJson());
            m2c_CityInfo session = new m2c_CityInfo();
            session.resultCode = res["success"].ToString();
            if (session.resultCode == "True")
            {
                // infos is allocated only on success. On failure the list is left untouched and
                // resultDesc carries the error instead.
                session.infos = new List<cityInfo>();
                // Count is re-read on each pass. An empty data array gives an empty, non-null
                // infos list.
                for (int i = 0; i < res["data"].Count; i++)
                { 
                    cityInfo info = new cityInfo();
                    // Every field, numeric-looking ones like rank and hotFlag included, is kept as
                    // the string CheckJsonValue returns, unlike the int conversions done for
                    // landmarks.
                    info.id= JsonValueHelper.CheckJsonValue(res["data"][i] ,"id",string.Empty);
                    info.delFlag = JsonValueHelper.CheckJsonValue(res["data"][i] , "delFlag",string.Empty);
                    info.updateTime = JsonValueHelper.CheckJsonValue(res["data"][i] , "updateTime",string.Empty);
                    info.createTime = JsonValueHelper.CheckJsonValue(res["data"][i] , "createTime",string.Empty);
                    info.code = JsonValueHelper.CheckJsonValue(res["data"][i] , "code",string.Empty);
                    info.cityName = JsonValueHelper.CheckJsonValue(res["data"][i] , "cityName",string.Empty);
                    info.remark = JsonValueHelper.CheckJsonValue(res["data"][i] , "remark",string.Empty);
                    info.rank = JsonValueHelper.CheckJsonValue(res["data"][i] , "rank",string.Empty);
                    info.hotFlag = JsonValueHelper.CheckJsonValue(res["data"][i] , "hotFlag",string.Empty);
                    info.latestTime = JsonValueHelper.CheckJsonValue(res["data"][i] , "latestTime",string.Empty);
                    info.pinYin = JsonValueHelper.CheckJsonValue(res["data"][i] , "pinYin",string.Empty);
                    session.infos.Add(info);
                }
                
                if (action != null)
                {
                    action(session);
                }
            }
            else
            {
                // resultDesc is set only here; on success it is not assigned.
                session.resultDesc = res["error"].ToString();
                if (action != null)
                {
                    action(session);
                }
            }
        }
    }
}
