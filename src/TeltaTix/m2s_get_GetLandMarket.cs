/*
 * Requests one landmark by its ID under the "landMark/getLandMark" message name and turns the JSON
 * reply into an m2c_GetLandMarket result. MsgAnalysis reads the success flag. On success it copies
 * the landmark's fields from the data object into a new ChildData; otherwise it stores the error
 * text. It then hands the result to the callback.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

namespace TeltaTix
{
    public class m2s_get_GetLandMarket : IMsgBase
    {
        public m2s_get_GetLandMarket()
        {
            msgName = "landMark/getLandMark";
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
            Debug.Log("解析[通过地标ID获取地标信息]消息.........."+res.ToJson());
            m2c_GetLandMarket logic = new m2c_GetLandMarket();
            // LitJson renders a JSON boolean as "True" or "False", so the success check below
            // compares against the capitalized string.
            logic.resultCode = res["success"].ToString();

            if (logic.resultCode == "True")
            {
                logic.childData = new ChildData();
                // Each field is read straight through the indexer with no fallback for a missing
                // key, unlike the child-list parser, which uses CheckJsonValue.
                logic.childData.id = res["data"]["id"].ToString();
                logic.childData.updateTime = res["data"]["updateTime"].ToString();
                logic.childData.createTime = res["data"]["createTime"].ToString();
                logic.childData.mapName = res["data"]["mapName"].ToString();
                logic.childData.ownedCityId = res["data"]["ownedCityId"].ToString();
                logic.childData.mapSprite = res["data"]["mapSprite"].ToString();
                logic.childData.logeSprite = res["data"]["logeSprite"].ToString();
                logic.childData.openDescribe = res["data"]["openDescribe"].ToString();
                logic.childData.markDescribe = res["data"]["markDescribe"].ToString();
                // This value is stored on the result object itself, not on childData.
                logic.anchorImageGroupName = res["data"]["anchorImageGroupName"].ToString();
                logic.childData.defaultMode = res["data"]["defaultMode"].ToString();
                logic.childData.vuforiaImageGroupId = res["data"]["vuforiaImageGroupId"].ToString();
                logic.childData.mapInfo = res["data"]["mapInfo"].ToString();
                logic.childData.longitude = res["data"]["longitude"].ToString();
                logic.childData.latitude = res["data"]["latitude"].ToString();
                logic.childData.frontLevelId = res["data"]["frontLevelId"].ToString();
            }
            else
            {
                logic.resultDesc = res["error"].ToString();
            }

            // The callback receives the result on both success and failure; a null callback simply
            // discards it.
            if (action != null)
                action(logic);
        }
    }
}
