/*
 * Parses a page of landmarks into m2c_GetMarket the same way as m2s_get_GetMarketByCity, but every
 * AMarkerInfo field is read with the plain LitJson indexer and only twelve fields are copied.
 * Areas, map size, angle and the remark fields are not read. The paging counters and the error
 * path match that class, and the callback gets the result on both outcomes.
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
    public class m2s_get_GetMarketByLongitude : IMsgBase
    {
        public m2s_get_GetMarketByLongitude()
        {
            this.msgName = "landMark/pageByCity";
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
            Debug.Log("解析[通过经度 获取顶级地标信息]消息.........." + res.ToJson());
            
            m2c_GetMarket market = new m2c_GetMarket();
            market.resultCode = res["success"].ToString();
            if (market.resultCode == "True")
            {
                market.data = new Data();
                market.data.pp = new List<AMarkerInfo>();
                for (int i = 0; i < res["data"]["pp"].Count; i++)
                {
                    AMarkerInfo info = new AMarkerInfo();
                    // Without CheckJsonValue, each of these keys must be present in every pp
                    // element. Only id is converted, with int.Parse, so text like "7" becomes 7
                    // and non-integer text throws before the callback.
                    info.id = int.Parse(res["data"]["pp"][i]["id"].ToString());
                    info.updateTime = res["data"]["pp"][i]["updateTime"].ToString();
                    info.createTime = res["data"]["pp"][i]["createTime"].ToString();
                    info.mapName = res["data"]["pp"][i]["mapName"].ToString();
                    info.ownedCityId = res["data"]["pp"][i]["ownedCityId"].ToString();
                    info.openDescribe = res["data"]["pp"][i]["openDescribe"].ToString();
                    info.markDescribe = res["data"]["pp"][i]["markDescribe"].ToString();
                    info.defaultMode = res["data"]["pp"][i]["defaultMode"].ToString();
                    info.vuforiaImageGroupId = res["data"]["pp"][i]["vuforiaImageGroupId"].ToString();
                    // longitude and latitude stay strings exactly as ToString prints them, with no
                    // "0" fallback as in m2s_get_GetMarketByCity.
                    info.longitude = res["data"]["pp"][i]["longitude"].ToString();
                    info.latitude = res["data"]["pp"][i]["latitude"].ToString();
                    info.frontLevelId = res["data"]["pp"][i]["frontLevelId"].ToString();
                   
                    market.data.pp.Add(info);
                }
                // Page fields are parsed only on success and must all be integer text. market.data
                // and market.page stay unset on failure.
                market.page = new Page();
                market.page.currentPage = int.Parse(res["data"]["page"]["currentPage"].ToString());
                market.page.totalNumber = int.Parse(res["data"]["page"]["totalNumber"].ToString());
                market.page.totalPage = int.Parse(res["data"]["page"]["totalPage"].ToString());
                market.page.pageNumber = int.Parse(res["data"]["page"]["pageNumber"].ToString());
                market.page.dbIndex = int.Parse(res["data"]["page"]["dbIndex"].ToString());
                market.page.dbNumber = int.Parse(res["data"]["page"]["dbNumber"].ToString());
            }
            else
            {
                // On failure only resultDesc is filled, from error.
                market.resultDesc = res["error"].ToString();
            }
            if (action != null)
            {
                action(market);
            }
        }
    }
}
