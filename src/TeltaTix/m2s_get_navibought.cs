/*
 * Names the "navigationPackage/bought" endpoint and parses its reply into an m2c_get_navibought.
 * On success, each "data" element becomes a NaviboughtData with a name and an aimPlace. There is
 * no failure branch here, so on failure only resultCode is set.
 */
using System.Collections.Generic;

namespace TeltaTix
{
    /*-----------------------获取已购买导览点 start--------------------------*/
    /// <summary>
    /// 获取已购买导览点
    /// </summary>
    public class m2s_get_navibought : IMsgBase {
        public m2s_get_navibought() {
            // Only the endpoint path is set by the constructor.
            msgName = "navigationPackage/bought";
        }
        public string uid { get; set; }
        public string rid { get; set; }
        public string gid { get; set; }
        public string session { get; set; }
        public string msgName { get; set; }
        public List<postValue> postValues { get; set; }

        public void MsgAnalysis(LitJson.JsonData res, System.Action<object> action) {
            UnityEngine.Debug.Log("解析已购买点标消息.........." + res.ToJson());
            m2c_get_navibought mt = new m2c_get_navibought();
            // A JSON true becomes "True" through bool.ToString.
            mt.resultCode = res["success"].ToString();
            if (mt.resultCode == "True") {
                mt.data = new List<NaviboughtData>();
                for (int i = 0; i < res["data"].Count; i++) {
                    NaviboughtData data = new NaviboughtData();
                    // name is indexed directly and must be present, while aimPlace falls back to
                    // an empty string.
                    data.name = res["data"][i]["name"].ToString();
                    data.aimPlace = JsonValueHelper.CheckJsonValue(res["data"][i], "aimPlace");

                    mt.data.Add(data);
                }
            }

            // The callback runs even when the request failed; data is then left unset.
            if (action != null) {
                action(mt);
            }
        }
    }
    /*-----------------------获取已购买导览点 end--------------------------*/
}
