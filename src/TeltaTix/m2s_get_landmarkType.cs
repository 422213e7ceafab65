/*
 * Names the "landmarkType/all" endpoint and parses its reply into an m2c_get_landmarkType. Each
 * "data" element becomes a LandmarkTypeData with a numeric Id, a typeName and an icon. Every field
 * in an element goes through JsonValueHelper, so none of them needs to be present. Failure copies
 * the "error" text into resultDesc.
 */
using System.Collections.Generic;

namespace TeltaTix {
    /*-----------------------获取地标类型 start--------------------------*/
    /// <summary>
    /// 获取地标类型
    /// </summary>
    public class m2s_get_landmarkType : IMsgBase {
        public m2s_get_landmarkType() {
            // Only the endpoint path is set; the other request properties come from the caller.
            msgName = "landmarkType/all";
        }
        public string uid { get; set; }
        public string rid { get; set; }
        public string gid { get; set; }
        public string session { get; set; }
        public string msgName { get; set; }
        public List<postValue> postValues { get; set; }

        public void MsgAnalysis(LitJson.JsonData res, System.Action<object> action) {
            UnityEngine.Debug.Log("解析验证码消息.........."+res.ToJson());
            m2c_get_landmarkType mt = new m2c_get_landmarkType();
            // The JSON boolean turns into "True" or "False" through bool.ToString.
            mt.resultCode = res["success"].ToString();
            if(mt.resultCode == "True") {
                mt.landmarkTypeDatas = new List<LandmarkTypeData>();
                for (int i = 0; i < res["data"].Count; i++) {
                    LandmarkTypeData landmarkTypeData = new LandmarkTypeData();
                    // A missing, null or empty id falls back to "0" and parses to 0, so {"id":"7"}
                    // gives 7. A value that is not a whole number makes int.Parse throw
                    // FormatException.
                    landmarkTypeData.Id = int.Parse(JsonValueHelper.CheckJsonValue(res["data"][i], "id", "0"));
                    // typeName and icon fall back to an empty string.
                    landmarkTypeData.typeName = JsonValueHelper.CheckJsonValue(res["data"][i], "typeName");
                    landmarkTypeData.icon = JsonValueHelper.CheckJsonValue(res["data"][i], "icon");
                    
                    mt.landmarkTypeDatas.Add(landmarkTypeData);
                }
            } else {
                mt.resultDesc = res["error"].ToString();
            }
            
            // action gets the result after either branch.
            if (action != null) {
                action(mt);
            }
        }
    }
    /*-----------------------获取地标类型 end--------------------------*/
}
