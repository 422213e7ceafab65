/*
 * Requests the child landmarks of a top-level landmark under the "landMark/child" message name and
 * flattens the JSON reply into one list of AMarkerInfo inside an m2c_GetMarketChild result.
 * MsgAnalysis walks the data array and appends each top-level entry, then every entry of that
 * entry's landMarkChildList. The list therefore reads parent, its children, next parent, and so
 * on. Top-level fields go through JsonValueHelper.CheckJsonValue with fallback values, while most
 * child fields use the plain indexer. The filled result, or the error text, is passed to the
 * callback.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

namespace TeltaTix
{
	public class m2s_get_GetMarketChild : IMsgBase
	{
        public m2s_get_GetMarketChild()
        {
            msgName = "landMark/child";
        }
        public string uid { get; set; }
        public string rid { get; set; }
        public string gid { get; set; }
        public string session { get; set; }
        public string msgName { get; set; }

        public List<postValue> postValues
        {
            get;
            set;
        }

        public void MsgAnalysis(JsonData res, Action<object> action)
        {
            Debug.Log("解析[获取顶级地标所有子地标信息]消息.........."+res.ToJson());
            m2c_GetMarketChild logic = new m2c_GetMarketChild();
            // A JSON boolean true comes back from LitJson's ToString as "True", which is the
            // string the check below matches.
            logic.resultCode = res["success"].ToString();

            if (logic.resultCode == "True")
            {
                // A single flat list holds both levels. Within this method, position is the only
                // thing tying a child to the parent appended just before it.
                logic.childData = new List<AMarkerInfo>();
                for (int i = 0; i < res["data"].Count; i++)
                {
                    AMarkerInfo aMarkerInfo = new AMarkerInfo();

                    // id is read with the plain indexer and int.Parse, so each top-level entry
                    // needs a numeric id even though its other fields have fallbacks.
                    aMarkerInfo.id = int.Parse(res["data"][i]["id"].ToString());
                    aMarkerInfo.updateTime = JsonValueHelper.CheckJsonValue(res["data"][i], "updateTime", string.Empty);
                    aMarkerInfo.createTime = JsonValueHelper.CheckJsonValue(res["data"][i], "createTime", string.Empty);
                    aMarkerInfo.mapName = JsonValueHelper.CheckJsonValue(res["data"][i], "mapName", string.Empty);
                    aMarkerInfo.ownedCityId = JsonValueHelper.CheckJsonValue(res["data"][i], "ownedCityId", string.Empty);
                    aMarkerInfo.openDescribe = JsonValueHelper.CheckJsonValue(res["data"][i], "openDescribe", string.Empty);
                    aMarkerInfo.markDescribe = JsonValueHelper.CheckJsonValue(res["data"][i], "markDescribe", string.Empty);
                    aMarkerInfo.defaultMode = JsonValueHelper.CheckJsonValue(res["data"][i], "defaultMode", string.Empty);
                    aMarkerInfo.vuforiaImageGroupId = JsonValueHelper.CheckJsonValue(res["data"][i], "vuforiaImageGroupId", string.Empty);
                    aMarkerInfo.anchorImageGroupName = JsonValueHelper.CheckJsonValue(res["data"][i], "anchorImageGroupName", string.Empty);
                    // typeId, longitude and latitude use "0" as their fallback rather than an
                    // empty string.
                    aMarkerInfo.typeId = JsonValueHelper.CheckJsonValue(res["data"][i], "typeId", "0");
                    aMarkerInfo.vuforiaDataName = JsonValueHelper.CheckJsonValue(res["data"][i], "vuforiaDataName", string.Empty);
                    aMarkerInfo.mapName = JsonValueHelper.CheckJsonValue(res["data"][i], "mapName", string.Empty);
                    aMarkerInfo.logeSprite = JsonValueHelper.CheckJsonValue(res["data"][i], "logeSprite", string.Empty);
                    aMarkerInfo.showInPanel = JsonValueHelper.CheckJsonValue(res["data"][i], "showInPanel", string.Empty);
                    aMarkerInfo.longitude = JsonValueHelper.CheckJsonValue(res["data"][i], "longitude", "0");
                    aMarkerInfo.latitude = JsonValueHelper.CheckJsonValue(res["data"][i], "latitude", "0");
                    // The "0" fallback keeps int.Parse fed with a numeric string, so the dimension
                    // comes out as 0 when the fallback is used.
                    aMarkerInfo.mapHeight = int.Parse(JsonValueHelper.CheckJsonValue(res["data"][i], "mapHeight", "0"));
                    aMarkerInfo.mapWidth = int.Parse(JsonValueHelper.CheckJsonValue(res["data"][i], "mapWidth", "0"));
                    aMarkerInfo.mapInfo = JsonValueHelper.CheckJsonValue(res["data"][i], "mapInfo", string.Empty);
                    aMarkerInfo.mapRate = JsonValueHelper.CheckJsonValue(res["data"][i], "mapRate", string.Empty);
                    aMarkerInfo.mapSprite = JsonValueHelper.CheckJsonValue(res["data"][i], "mapSprite", string.Empty);

                    aMarkerInfo.frontLevelId = JsonValueHelper.CheckJsonValue(res["data"][i], "frontLevelId", string.Empty);
                    // remark1 carries the map angle. An empty value gives 0; otherwise it is
                    // parsed as an integer. For example, "90" becomes MapAngle 90, and a missing
                    // key with the empty fallback becomes 0.
                    string date = JsonValueHelper.CheckJsonValue(res["data"][i], "remark1", string.Empty);
                    aMarkerInfo.MapAngle = date == string.Empty ? 0 : int.Parse(date);
                    aMarkerInfo.remark2= JsonValueHelper.CheckJsonValue(res["data"][i], "remark2", string.Empty);
                    aMarkerInfo.remark3=JsonValueHelper.CheckJsonValue(res["data"][i], "remark3", string.Empty);
                    logic.childData.Add(aMarkerInfo);

                    // landMarkChildList is read without a fallback, so every top-level entry is
                    // expected to carry that key; an empty array adds no children.
                    for (int e = 0; e < res["data"][i]["landMarkChildList"].Count; e++)
                    {
                        // A fresh object is made for each child so the entry already added to the
                        // list is not overwritten through a shared reference.
                        aMarkerInfo = new AMarkerInfo();
                        // Children read most fields with the plain indexer and apply int.Parse to
                        // id, mapHeight and mapWidth. They are therefore held to a stricter shape
                        // than top-level entries.
                        aMarkerInfo.id = int.Parse(res["data"][i]["landMarkChildList"][e]["id"].ToString());
                        aMarkerInfo.updateTime = res["data"][i]["landMarkChildList"][e]["updateTime"].ToString();
                        aMarkerInfo.createTime = res["data"][i]["landMarkChildList"][e]["createTime"].ToString();
                        aMarkerInfo.mapName = res["data"][i]["landMarkChildList"][e]["mapName"].ToString();
                        aMarkerInfo.ownedCityId = res["data"][i]["landMarkChildList"][e]["ownedCityId"].ToString();
                        aMarkerInfo.openDescribe = res["data"][i]["landMarkChildList"][e]["openDescribe"].ToString();
                        aMarkerInfo.markDescribe = res["data"][i]["landMarkChildList"][e]["markDescribe"].ToString();
                        aMarkerInfo.defaultMode = res["data"][i]["landMarkChildList"][e]["defaultMode"].ToString();
                        aMarkerInfo.vuforiaImageGroupId = res["data"][i]["landMarkChildList"][e]["vuforiaImageGroupId"].ToString();
                        aMarkerInfo.typeId = JsonValueHelper.CheckJsonValue(res["data"][i]["landMarkChildList"][e], "typeId", "0");
                        aMarkerInfo.anchorImageGroupName = res["data"][i]["landMarkChildList"][e]["anchorImageGroupName"].ToString();
                        aMarkerInfo.vuforiaDataName = res["data"][i]["landMarkChildList"][e]["vuforiaDataName"].ToString();
                        aMarkerInfo.mapName = res["data"][i]["landMarkChildList"][e]["mapName"].ToString();
                        aMarkerInfo.logeSprite = res["data"][i]["landMarkChildList"][e]["logeSprite"].ToString();
                        aMarkerInfo.showInPanel = res["data"][i]["landMarkChildList"][e]["showInPanel"].ToString();
                        aMarkerInfo.longitude = res["data"][i]["landMarkChildList"][e]["longitude"].ToString();
                        aMarkerInfo.latitude = res["data"][i]["landMarkChildList"][e]["latitude"].ToString();
                        aMarkerInfo.mapHeight = int.Parse(res["data"][i]["landMarkChildList"][e]["mapHeight"].ToString());
                        aMarkerInfo.mapWidth = int.Parse(res["data"][i]["landMarkChildList"][e]["mapWidth"].ToString());
                        aMarkerInfo.mapInfo = res["data"][i]["landMarkChildList"][e]["mapInfo"].ToString();
                        aMarkerInfo.mapRate = res["data"][i]["landMarkChildList"][e]["mapRate"].ToString();
                        aMarkerInfo.mapSprite = res["data"][i]["landMarkChildList"][e]["mapSprite"].ToString();
                        // areaMapInfo and keyword are filled only for child entries; this method
                        // never sets them on top-level entries.
                        aMarkerInfo.areaMapInfo = JsonValueHelper.CheckJsonValue(res["data"][i]["landMarkChildList"][e], "areaMapInfo", string.Empty);
                        aMarkerInfo.keyword = JsonValueHelper.CheckJsonValue(res["data"][i]["landMarkChildList"][e], "keyword", string.Empty);
                        aMarkerInfo.frontLevelId = JsonValueHelper.CheckJsonValue(res["data"][i]["landMarkChildList"][e], "frontLevelId", string.Empty);
                        // This is the same remark1-to-MapAngle rule as for the parent, reusing the
                        // date variable.
                        date = JsonValueHelper.CheckJsonValue(res["data"][i]["landMarkChildList"][e], "remark1", string.Empty);
                        aMarkerInfo.MapAngle = date == string.Empty ? 0 : int.Parse(date);
                        aMarkerInfo.remark2 = JsonValueHelper.CheckJsonValue(res["data"][i]["landMarkChildList"][e], "remark2", string.Empty);
                        aMarkerInfo.remark3 = JsonValueHelper.CheckJsonValue(res["data"][i]["landMarkChildList"][e], "remark3", string.Empty);

                        logic.childData.Add(aMarkerInfo);
                    }
                }
            }
            else
            {
                // On failure this method does not create the list and only fills in the error
                // text.
                logic.resultDesc = res["error"].ToString();
            }

            // The callback fires for both outcomes; a null callback means the result is dropped.
            if (action != null)
                action(logic);

        }
    }
}
