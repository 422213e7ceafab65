/*
 * Names the "aimPlaceContent/all" endpoint and parses its reply into an m2c_GetaimPlaceContent. On
 * a "True" success flag, each "data" element becomes an AimPlaceContentList carrying AR placement
 * values, gyro placement values and remarks, plus a nested aimPlaceContentChildList. On failure
 * the "error" text goes into resultDesc. Most fields are indexed directly, so their keys must be
 * present. Only arKitAngle and the remarks pass through JsonValueHelper with a fallback value.
 * Numeric-looking values such as the positions stay strings here, and any parsing is left to
 * whoever reads the result.
 */
using System.Collections.Generic;

namespace TeltaTix {
    /*-----------------------通过地标ID获取目标点的子目标ID start--------------------------*/
    /// <summary>
    /// 通过地标ID获取目标点的子目标ID
    /// </summary>
    public class m2s_get_GetAimPlaceContent : IMsgBase {
        public m2s_get_GetAimPlaceContent() {
            // The constructor sets only the endpoint path; the other request properties are left
            // for the caller to fill.
            msgName = "aimPlaceContent/all";
        }
        public string uid { get; set; }
        public string rid { get; set; }
        public string gid { get; set; }
        public string session { get; set; }
        public string msgName { get; set; }
        public List<postValue> postValues { get; set; }

        /// <summary>
        /// Produces a new m2c_GetaimPlaceContent on each call and passes it to action, if one is
        /// given, on both the success and the failure paths.
        /// </summary>
        public void MsgAnalysis(LitJson.JsonData res, System.Action<object> action) {
            UnityEngine.Debug.Log("解析[通过地标ID获取获取目标点内容和内容子集]消息.........."+res.ToJson());
            m2c_GetaimPlaceContent mt = new m2c_GetaimPlaceContent();
            // The JSON boolean turns into "True" or "False" through bool.ToString, hence the
            // capitalised comparison.
            mt.resultCode = res["success"].ToString();
            if (mt.resultCode == "True") {
                // The list is created before the loop, so an empty "data" array yields an empty
                // list rather than null.
                mt.aimPlaceContentList = new List<AimPlaceContentList>();
                for (int i = 0; i < res["data"].Count; i++) {
                    AimPlaceContentList aimPlaceContentList = new AimPlaceContentList();
                    aimPlaceContentList.id = res["data"][i]["id"].ToString();
                    aimPlaceContentList.updateTime = res["data"][i]["updateTime"].ToString();
                    aimPlaceContentList.createTime = res["data"][i]["createTime"].ToString();
                    aimPlaceContentList.name = res["data"][i]["name"].ToString();

                    aimPlaceContentList.type = res["data"][i]["type"].ToString();
                    aimPlaceContentList.ownedLandMarkId = res["data"][i]["ownedLandMarkId"].ToString();
                    aimPlaceContentList.arContentGroupId = res["data"][i]["arContentGroupId"].ToString();
                    aimPlaceContentList.arKitPosX = res["data"][i]["arKitPosX"].ToString();
                    aimPlaceContentList.arKitPosY = res["data"][i]["arKitPosY"].ToString();
                    aimPlaceContentList.arKitPosZ = res["data"][i]["arKitPosZ"].ToString();
                    aimPlaceContentList.arKitScale = res["data"][i]["arKitScale"].ToString();
                    // arKitAngle is the only AR field with a fallback. An absent key, a null or an
                    // empty string all become "0", while "45" stays "45".
                    aimPlaceContentList.arKitAngle = JsonValueHelper.CheckJsonValue(res["data"][i], "arKitAngle", "0");
                    // The remaining AR fields and all the gyro fields have no fallback and are
                    // read as they arrive.
                    aimPlaceContentList.arKitShowLenth = res["data"][i]["arKitShowLenth"].ToString();
                    aimPlaceContentList.gyroPosX = res["data"][i]["gyroPosX"].ToString();
                    aimPlaceContentList.gyroPosY = res["data"][i]["gyroPosY"].ToString();
                    aimPlaceContentList.gyroPosZ = res["data"][i]["gyroPosZ"].ToString();
                    aimPlaceContentList.gyroPosScale = res["data"][i]["gyroPosScale"].ToString();
                    aimPlaceContentList.gyroPosAngle = res["data"][i]["gyroPosAngle"].ToString();
                    aimPlaceContentList.gyroPosShowLenth = res["data"][i]["gyroPosShowLenth"].ToString();
                    aimPlaceContentList.vuforiaImageInfoAreaMarking = res["data"][i]["vuforiaImageInfoAreaMarking"].ToString();
                    // The remarks fall back to an empty string. Because the default is itself
                    // empty, an empty value and a missing key look the same here.
                    aimPlaceContentList.remark1 = JsonValueHelper.CheckJsonValue(res["data"][i], "remark1", string.Empty);
                    aimPlaceContentList.remark2 = JsonValueHelper.CheckJsonValue(res["data"][i], "remark2", string.Empty);
                    aimPlaceContentList.remark3 = JsonValueHelper.CheckJsonValue(res["data"][i], "remark3", string.Empty);
                    aimPlaceContentList.remark4 = JsonValueHelper.CheckJsonValue(res["data"][i], "remark4", string.Empty);
                    aimPlaceContentList.remark5 = JsonValueHelper.CheckJsonValue(res["data"][i], "remark5", string.Empty);
                    aimPlaceContentList.remark6 = JsonValueHelper.CheckJsonValue(res["data"][i], "remark6", string.Empty);

                    // Created before the loop, so an item with an empty child array still gets an
                    // empty list.
                    aimPlaceContentList.aimPlaceContentChildList = new List<AimPlaceContentChildList>();

                    // The "aimPlaceContentChildList" key is indexed without a check, so every item
                    // in "data" is expected to include it.
                    for (int j = 0; j < res["data"][i]["aimPlaceContentChildList"].Count; j++) {
                        AimPlaceContentChildList aimPlaceContentChildList = new AimPlaceContentChildList();
                        // Each child is read with eight fixed keys and no fallbacks.
                        aimPlaceContentChildList.id = res["data"][i]["aimPlaceContentChildList"][j]["id"].ToString();
                        aimPlaceContentChildList.updateTime = res["data"][i]["aimPlaceContentChildList"][j]["updateTime"].ToString();
                        aimPlaceContentChildList.createTime = res["data"][i]["aimPlaceContentChildList"][j]["createTime"].ToString();
                        aimPlaceContentChildList.aimPlaceContentId = res["data"][i]["aimPlaceContentChildList"][j]["aimPlaceContentId"].ToString();
                        aimPlaceContentChildList.type = res["data"][i]["aimPlaceContentChildList"][j]["type"].ToString();
                        aimPlaceContentChildList.itemName = res["data"][i]["aimPlaceContentChildList"][j]["itemName"].ToString();
                        aimPlaceContentChildList.itemMess = res["data"][i]["aimPlaceContentChildList"][j]["itemMess"].ToString();
                        aimPlaceContentChildList.itemDes = res["data"][i]["aimPlaceContentChildList"][j]["itemDes"].ToString();

                        aimPlaceContentList.aimPlaceContentChildList.Add(aimPlaceContentChildList);
                    }

                    mt.aimPlaceContentList.Add(aimPlaceContentList);
                }
            } else {
                // On failure aimPlaceContentList is never assigned; only resultCode and resultDesc
                // are set.
                mt.resultDesc = res["error"].ToString();
            }

            // The callback runs after both branches, so callers must check resultCode themselves.
            if (action != null) {
                action(mt);
            }
        }
        
    }
    /*-----------------------通过地标ID获取目标点的子目标ID end--------------------------*/
}
