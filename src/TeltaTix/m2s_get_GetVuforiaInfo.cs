/*
 * Names the "vuforiaImageInfo/all" endpoint and parses its reply into an m2c_GetVuforiaImageInfo.
 * On success, each "data" element becomes one VuforiaImageInfoList with no nesting. On failure the
 * "error" text is copied instead. Identity fields are indexed directly. Position, angle and
 * remarks go through JsonValueHelper, so they fall back to "0" or "" when missing, null or empty.
 */
using System.Collections.Generic;

namespace TeltaTix {
    /*-----------------------地标ID获取识别图信息 start--------------------------*/
    /// <summary>
    /// 地标ID获取识别图信息
    /// </summary>
    public class m2s_get_GetVuforiaInfo : IMsgBase {
        public m2s_get_GetVuforiaInfo() {
            // Only the endpoint path is set here; the other request properties are left to the
            // caller.
            msgName = "vuforiaImageInfo/all";
        }
        public string uid { get; set; }
        public string rid { get; set; }
        public string gid { get; set; }
        public string session { get; set; }
        public string msgName { get; set; }
        public List<postValue> postValues { get; set; }

        public void MsgAnalysis(LitJson.JsonData res, System.Action<object> action) {
            UnityEngine.Debug.Log("解析[通过地标ID获取识别图信息]消息.........." + res.ToJson());
            m2c_GetVuforiaImageInfo mt = new m2c_GetVuforiaImageInfo();
            // The JSON boolean turns into "True" or "False" through bool.ToString.
            mt.resultCode = res["success"].ToString();
            if(mt.resultCode == "True") {
                mt.vuforiaImageInfoLists = new List<VuforiaImageInfoList>();
                for (int i = 0; i < res["data"].Count; i++) {
                    VuforiaImageInfoList data = new VuforiaImageInfoList();
                    data.id = res["data"][i]["id"].ToString();
                    data.updateTime = res["data"][i]["updateTime"].ToString();
                    data.createTime = res["data"][i]["createTime"].ToString();
                    data.vuforiaImageGroupId = res["data"][i]["vuforiaImageGroupId"].ToString();
                    data.name = res["data"][i]["name"].ToString();
                    data.vuforiaImageTypeId = res["data"][i]["vuforiaImageTypeId"].ToString();
                    data.areaMarking = res["data"][i]["areaMarking"].ToString();
                    data.landMarkId = res["data"][i]["landMarkId"].ToString();
                    // A missing, null or empty posX becomes "0". For example, {"posX":""} gives
                    // "0", and {"posX":"1.5"} keeps "1.5". The same rule applies to posY, posZ and
                    // angle.
                    data.posX = JsonValueHelper.CheckJsonValue(res["data"][i], "posX", "0");
                    data.posY = JsonValueHelper.CheckJsonValue(res["data"][i], "posY", "0");
                    data.posZ = JsonValueHelper.CheckJsonValue(res["data"][i], "posZ", "0");
                    data.angle = JsonValueHelper.CheckJsonValue(res["data"][i], "angle", "0");
                    // vuforiaImage has no fallback, so every element must include the key.
                    data.vuforiaImage = res["data"][i]["vuforiaImage"].ToString();
                    // The remarks default to an empty string, so a missing key and an empty value
                    // look the same.
                    data.remark1 = JsonValueHelper.CheckJsonValue(res["data"][i], "remark1", "");
                    data.remark2 = JsonValueHelper.CheckJsonValue(res["data"][i], "remark2", "");
                    data.remark3 = JsonValueHelper.CheckJsonValue(res["data"][i], "remark3", "");

                    mt.vuforiaImageInfoLists.Add(data);
                }
            } else {
                // On failure vuforiaImageInfoLists is never assigned.
                mt.resultDesc = res["error"].ToString();
            }

            // The callback receives the result on both paths, whenever one is supplied.
            if (action != null) {
                action(mt);
            }
        }
    }
    /*-----------------------地标ID获取识别图信息 end--------------------------*/
}
