/*
 * Parses a page of landmarks for a city into m2c_GetMarket. On success, each element of data.pp
 * becomes an AMarkerInfo, with its optional fields read through JsonValueHelper.CheckJsonValue
 * with a fallback and some converted to int. Each entry of its areaInfoList becomes an
 * AreaInfoList record, and then data.page supplies the paging counters. On failure only resultDesc
 * is set from error, and the callback receives the result in both cases after all parsing has
 * finished.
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
    public class m2s_get_GetMarketByCity : IMsgBase
    {
        public m2s_get_GetMarketByCity()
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
            Debug.Log("解析[ 通过城市ID/城市Name 获取顶级地标信息]消息.........." + res.ToJson());

            // market.data and market.page are created only on success, so callers must check
            // resultCode before reading them.
            m2c_GetMarket market = new m2c_GetMarket();
            market.resultCode = res["success"].ToString();
            if (market.resultCode == "True")
            {
                market.data = new Data();
                market.data.pp = new List<AMarkerInfo>();
                // An empty pp array yields an empty, non-null pp list, but the page block below is
                // still read.
                for (int i = 0; i < res["data"]["pp"].Count; i++)
                {
                    AMarkerInfo info = new AMarkerInfo();
                    // id, updateTime and createTime use the plain indexer rather than
                    // CheckJsonValue, so they are treated as required. id must also print as a
                    // whole number, since int.Parse throws FormatException on text such as "12a".
                    info.id = int.Parse(res["data"]["pp"][i]["id"].ToString());
                    info.updateTime = res["data"]["pp"][i]["updateTime"].ToString();
                    info.createTime = res["data"]["pp"][i]["createTime"].ToString();
                    info.mapName = JsonValueHelper.CheckJsonValue( res["data"]["pp"][i] , "mapName" , string.Empty);
                    info.ownedCityId = JsonValueHelper.CheckJsonValue( res["data"]["pp"][i] , "ownedCityId" , string.Empty);
                    info.openDescribe = JsonValueHelper.CheckJsonValue( res["data"]["pp"][i] , "openDescribe",string.Empty);
                    info.markDescribe = JsonValueHelper.CheckJsonValue(res["data"]["pp"][i], "markDescribe" , string.Empty);
                    info.defaultMode=JsonValueHelper.CheckJsonValue( res["data"]["pp"][i] , "defaultMode" , string.Empty);
                    info.vuforiaImageGroupId = JsonValueHelper.CheckJsonValue(res["data"]["pp"][i], "vuforiaImageGroupId" , string.Empty);
                    info.anchorImageGroupName = JsonValueHelper.CheckJsonValue(res["data"]["pp"][i], "anchorImageGroupName" , string.Empty);
                    info.vuforiaDataName= JsonValueHelper.CheckJsonValue(res["data"]["pp"][i], "vuforiaDataName" , string.Empty);
                    // typeId, longitude and latitude fall back to "0" instead of an empty string,
                    // so they hold numeric text whenever the fallback is used.
                    info.typeId= JsonValueHelper.CheckJsonValue(res["data"]["pp"][i], "typeId" , "0");
                    info.mapName= JsonValueHelper.CheckJsonValue(res["data"]["pp"][i], "mapName" , string.Empty);
                    info.logeSprite= JsonValueHelper.CheckJsonValue(res["data"]["pp"][i], "logeSprite" , string.Empty);
                    info.showInPanel= JsonValueHelper.CheckJsonValue(res["data"]["pp"][i], "showInPanel" , string.Empty);
                    info.longitude = JsonValueHelper.CheckJsonValue(res["data"]["pp"][i],"longitude","0");
                    info.latitude = JsonValueHelper.CheckJsonValue(res["data"]["pp"][i], "latitude", "0");
                    // If CheckJsonValue returns its "0" fallback, int.Parse gives 0. A value such
                    // as "480" gives 480, and non-integer text throws before the callback is
                    // reached.
                    info.mapHeight=int.Parse( JsonValueHelper.CheckJsonValue(res["data"]["pp"][i], "mapHeight" , "0"));
                    info.mapWidth = int.Parse(JsonValueHelper.CheckJsonValue(res["data"]["pp"][i], "mapWidth" , "0"));
                    info.mapInfo = JsonValueHelper.CheckJsonValue(res["data"]["pp"][i], "mapInfo" , string.Empty);
                    info.mapRate = JsonValueHelper.CheckJsonValue(res["data"]["pp"][i], "mapRate" , string.Empty);
                    info.mapSprite = JsonValueHelper.CheckJsonValue(res["data"]["pp"][i], "mapSprite" , string.Empty);
                    info.frontLevelId = JsonValueHelper.CheckJsonValue(res["data"]["pp"][i], "frontLevelId" , string.Empty);
                    //改蜂窝的角度
                    string remark1 = JsonValueHelper.CheckJsonValue(res["data"]["pp"][i], "remark1" , string.Empty);
                    // remark1 becomes MapAngle: an empty string gives 0 and "60" gives 60. Any
                    // other non-integer text, such as "60.5", makes int.Parse throw and stops the
                    // whole parse.
                    info.MapAngle = (remark1 == string.Empty)? 0 : int.Parse(remark1);
                    info.remark2 = JsonValueHelper.CheckJsonValue(res["data"]["pp"][i], "remark2" , string.Empty);
                    info.remark3 = JsonValueHelper.CheckJsonValue(res["data"]["pp"][i], "remark3" , string.Empty);
                    // The area list is allocated for every landmark, so it is empty rather than
                    // null when the reply's areaInfoList is JSON null.
                    info.arteInfoList = new List<AreaInfoList>();
                    // The null test catches an areaInfoList given as JSON null, which LitJson
                    // keeps as a null entry. The key itself is still read with the plain indexer.
                    if (res["data"]["pp"][i]["areaInfoList"] != null)
                    {
                        for (int j = 0; j < res["data"]["pp"][i]["areaInfoList"].Count; j++)
                        {
                            AreaInfoList art = new AreaInfoList();
                            // Each area field is read with an empty-string fallback and kept as
                            // text, including flags such as allowEdit and publicArea and the
                            // rankLevel value.
                            art.id = JsonValueHelper.CheckJsonValue( res["data"]["pp"][i]["areaInfoList"][j] , "id" , string.Empty);
                            art.delFlag = JsonValueHelper.CheckJsonValue( res["data"]["pp"][i]["areaInfoList"][j] , "delFlag" , string.Empty);
                            art.updateTime = JsonValueHelper.CheckJsonValue( res["data"]["pp"][i]["areaInfoList"][j] , "updateTime" , string.Empty);
                            art.createTime = JsonValueHelper.CheckJsonValue( res["data"]["pp"][i]["areaInfoList"][j] , "createTime" , string.Empty);
                            art.cityId = JsonValueHelper.CheckJsonValue( res["data"]["pp"][i]["areaInfoList"][j] , "cityId" , string.Empty);
                            art.landmarkId = JsonValueHelper.CheckJsonValue( res["data"]["pp"][i]["areaInfoList"][j] , "landmarkId" , string.Empty);
                            art.areaName = JsonValueHelper.CheckJsonValue( res["data"]["pp"][i]["areaInfoList"][j] , "areaName" , string.Empty);
                            art.rankLevel = JsonValueHelper.CheckJsonValue( res["data"]["pp"][i]["areaInfoList"][j] , "rankLevel" , string.Empty);
                            art.allowEdit = JsonValueHelper.CheckJsonValue( res["data"]["pp"][i]["areaInfoList"][j] , "allowEdit" , string.Empty);
                            art.allowNavigate = JsonValueHelper.CheckJsonValue( res["data"]["pp"][i]["areaInfoList"][j] , "allowNavigate" , string.Empty);
                            art.publicArea = JsonValueHelper.CheckJsonValue( res["data"]["pp"][i]["areaInfoList"][j] , "publicArea" , string.Empty);
                            art.remark = JsonValueHelper.CheckJsonValue( res["data"]["pp"][i]["areaInfoList"][j] , "remark" , string.Empty);
                            art.icon = JsonValueHelper.CheckJsonValue( res["data"]["pp"][i]["areaInfoList"][j] , "icon" , string.Empty);
                            art.keyword = JsonValueHelper.CheckJsonValue( res["data"]["pp"][i]["areaInfoList"][j] , "keyword" , string.Empty);
                            art.video = JsonValueHelper.CheckJsonValue( res["data"]["pp"][i]["areaInfoList"][j] , "video" , string.Empty);
                            art.textIntroduction = JsonValueHelper.CheckJsonValue( res["data"]["pp"][i]["areaInfoList"][j] , "textIntroduction" , string.Empty);
                            art.url = JsonValueHelper.CheckJsonValue( res["data"]["pp"][i]["areaInfoList"][j] , "url" , string.Empty);
                            // showDistance alone falls back to "0", so it holds numeric text
                            // whenever the fallback is used.
                            art.showDistance = JsonValueHelper.CheckJsonValue( res["data"]["pp"][i]["areaInfoList"][j] , "showDistance" , "0");
                            art.templateId = JsonValueHelper.CheckJsonValue( res["data"]["pp"][i]["areaInfoList"][j] , "templateId" , string.Empty);
                            art.frontLevelId = JsonValueHelper.CheckJsonValue( res["data"]["pp"][i]["areaInfoList"][j] , "frontLevelId" , string.Empty);
                            art.blockId = JsonValueHelper.CheckJsonValue( res["data"]["pp"][i]["areaInfoList"][j] , "blockId" , string.Empty);
                            art.areaType = JsonValueHelper.CheckJsonValue( res["data"]["pp"][i]["areaInfoList"][j] , "areaType" , string.Empty);
                            // Areas are appended in the reply's order, inside the landmark that
                            // owns them.
                            info.arteInfoList.Add(art);
                        }
                    }
                    market.data.pp.Add(info);
                }
                // The page counters are parsed only after all landmarks. Each must be integer
                // text, or int.Parse throws and the callback is never reached, even though pp is
                // already filled.
                market.page = new Page();
                // For example, currentPage "2", totalPage "5" and pageNumber "10" parse to 2, 5
                // and 10. The object keeps them as given and computes nothing from them.
                market.page.currentPage = int.Parse(res["data"]["page"]["currentPage"].ToString());
                market.page.totalNumber = int.Parse(res["data"]["page"]["totalNumber"].ToString());
                market.page.totalPage = int.Parse(res["data"]["page"]["totalPage"].ToString());
                market.page.pageNumber = int.Parse(res["data"]["page"]["pageNumber"].ToString());
                market.page.dbIndex = int.Parse(res["data"]["page"]["dbIndex"].ToString());
                market.page.dbNumber = int.Parse(res["data"]["page"]["dbNumber"].ToString());
            }
            else
            {
                // resultDesc is set only on failure; success leaves it untouched.
                market.resultDesc = res["error"].ToString();
            }
            if (action != null)
            {
                action(market);
            }
        }
    }
}
