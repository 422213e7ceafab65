/*
 * Names the "arContent/all" endpoint and turns its JSON reply into an m2c_GetARContent.
 * MsgAnalysis reads the "success" flag as text. When it is "True", each element of "data" becomes
 * an ARContentData holding its own nested arContentChildList entries. Otherwise the "error" text
 * is copied into resultDesc. Fixed fields are indexed directly with no check, while optional
 * fields go through this class's CheckJsonValue, which gives an empty string for an absent or null
 * key. The callback, when one is given, receives the result on both paths.
 */
using System.Collections.Generic;

namespace TeltaTix {
    /*-----------------------通过AR内容组ID获取AR内容 start--------------------------*/
    /// <summary>
    /// 通过AR内容组ID获取AR内容
    /// </summary>
    public class m2s_get_GetARContent : IMsgBase {
        public m2s_get_GetARContent() {
            // msgName is the endpoint path. The constructor sets only this, so uid, rid, gid,
            // session and postValues stay unset until the caller assigns them.
            msgName = "arContent/all";
        }
        public string uid { get; set; }
        public string rid { get; set; }
        public string gid { get; set; }
        public string session { get; set; }
        public string msgName { get; set; }
        public List<postValue> postValues { get; set; }

        /// <summary>
        /// Builds a fresh result object on every call and hands it to action. Nothing is stored on
        /// this instance between calls.
        /// </summary>
        public void MsgAnalysis(LitJson.JsonData res, System.Action<object> action) {
            UnityEngine.Debug.Log("解析[通过AR内容组ID获取AR内容]消息.........." + res.ToJson());
            m2c_GetARContent mt = new m2c_GetARContent();
            // A JSON boolean prints through .NET's bool.ToString, so true becomes "True" with a
            // capital T. That is why the string is compared to "True" rather than "true".
            mt.resultCode = res["success"].ToString();
            if (mt.resultCode == "True") {
                mt.ARContentData = new List<ARContentData>();
                // An empty "data" array leaves ARContentData as an empty list rather than null.
                for (int i = 0; i < res["data"].Count; i++) {
                    ARContentData data = new ARContentData();
                    data.Id = res["data"][i]["id"].ToString();
                    data.updateTime = res["data"][i]["updateTime"].ToString();
                    data.createTime = res["data"][i]["createTime"].ToString();
                    data.groupId = res["data"][i]["groupId"].ToString();
                    data.Name = res["data"][i]["name"].ToString();
                    data.Type = res["data"][i]["type"].ToString();
                    // From here the fields are optional. For example, a missing "text" key or
                    // "text": null both give "", and "text":"abc" gives "abc".
                    data.Text = CheckJsonValue(res["data"][i], "text");
                    data.Image = CheckJsonValue(res["data"][i], "image");
                    data.URL = CheckJsonValue(res["data"][i], "url");
                    data.Voice = CheckJsonValue(res["data"][i], "voice");
                    data.Movie = CheckJsonValue(res["data"][i], "movie");
                    data.CFile = CheckJsonValue(res["data"][i], "cfile");
                    data.ResourceSize = CheckJsonValue(res["data"][i], "resourceSize");
                    data.Model = CheckJsonValue(res["data"][i], "model");
                    data.Remark1 = CheckJsonValue(res["data"][i], "remark1");
                    data.Remark2 = CheckJsonValue(res["data"][i], "remark2");
                    data.Remark3 = CheckJsonValue(res["data"][i], "remark3");
                    data.Remark4 = CheckJsonValue(res["data"][i], "remark4");
                    data.Remark5 = CheckJsonValue(res["data"][i], "remark5");
                    data.Remark6 = CheckJsonValue(res["data"][i], "remark6");
                    data.Remark7 = CheckJsonValue(res["data"][i], "remark7");
                    data.Remark8 = CheckJsonValue(res["data"][i], "remark8");
                    data.Remark9 = CheckJsonValue(res["data"][i], "remark9");
                    data.Remark10 = CheckJsonValue(res["data"][i], "remark10");
                    // The child list is created before the loop, so an item whose
                    // "arContentChildList" array is empty ends up with an empty list.
                    data.arContentChildList = new List<ArContentChildList>();
                    // Unlike the optional fields, the "arContentChildList" key is indexed
                    // directly. Every item in "data" is expected to carry it.
                    for(int j = 0; j < res["data"][i]["arContentChildList"].Count; j++) {
                        ArContentChildList arContentChildList = new ArContentChildList();
                        arContentChildList.id = res["data"][i]["arContentChildList"][j]["id"].ToString();
                        arContentChildList.updateTime = res["data"][i]["arContentChildList"][j]["updateTime"].ToString();
                        arContentChildList.createTime = res["data"][i]["arContentChildList"][j]["createTime"].ToString();
                        arContentChildList.arContentId = res["data"][i]["arContentChildList"][j]["arContentId"].ToString();
                        arContentChildList.Type = res["data"][i]["arContentChildList"][j]["type"].ToString();
                        // Child items use remark1 to remark15. The parent item above only reads
                        // remark1 to remark10.
                        arContentChildList.Remark1 = CheckJsonValue(res["data"][i]["arContentChildList"][j], "remark1");
                        arContentChildList.Remark2 = CheckJsonValue(res["data"][i]["arContentChildList"][j], "remark2");
                        arContentChildList.Remark3 = CheckJsonValue(res["data"][i]["arContentChildList"][j], "remark3");
                        arContentChildList.Remark4 = CheckJsonValue(res["data"][i]["arContentChildList"][j], "remark4");
                        arContentChildList.Remark5 = CheckJsonValue(res["data"][i]["arContentChildList"][j], "remark5");
                        arContentChildList.Remark6 = CheckJsonValue(res["data"][i]["arContentChildList"][j], "remark6");
                        arContentChildList.Remark7 = CheckJsonValue(res["data"][i]["arContentChildList"][j], "remark7");
                        arContentChildList.Remark8 = CheckJsonValue(res["data"][i]["arContentChildList"][j], "remark8");
                        arContentChildList.Remark9 = CheckJsonValue(res["data"][i]["arContentChildList"][j], "remark9");
                        arContentChildList.Remark10 = CheckJsonValue(res["data"][i]["arContentChildList"][j], "remark10");
                        arContentChildList.Remark11 = CheckJsonValue(res["data"][i]["arContentChildList"][j], "remark11");
                        arContentChildList.Remark12 = CheckJsonValue(res["data"][i]["arContentChildList"][j], "remark12");
                        arContentChildList.Remark13 = CheckJsonValue(res["data"][i]["arContentChildList"][j], "remark13");
                        arContentChildList.Remark14 = CheckJsonValue(res["data"][i]["arContentChildList"][j], "remark14");
                        arContentChildList.Remark15 = CheckJsonValue(res["data"][i]["arContentChildList"][j], "remark15");

                        data.arContentChildList.Add(arContentChildList);
                    }
                    mt.ARContentData.Add(data);
                }
            } else {
                // On failure ARContentData is never assigned, so the callback gets only resultCode
                // and resultDesc.
                mt.resultDesc = res["error"].ToString();
            }
            
            // A null action is allowed; the parsed result is then simply dropped.
            if (action != null) {
                action(mt);
            }
        }

        /// <summary>
        /// Reads a key from a JSON object through Inst_Object, so jd must be an object. There is no
        /// default parameter. An absent or null key yields string.Empty, and a present empty string
        /// is passed through unchanged. This differs from JsonValueHelper.CheckJsonValue, which
        /// swaps an empty result for its default.
        /// </summary>
        public string CheckJsonValue(LitJson.JsonData jd, string value) {
            string temp = string.Empty;
            if (jd.Inst_Object.ContainsKey(value) && jd.Inst_Object[value] != null) {
                temp = jd.Inst_Object[value].ToString();
            }
            return temp;
        }
    }
    /*-----------------------通过AR内容组ID获取AR内容 end--------------------------*/
}
