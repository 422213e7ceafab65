/*
 * Names the "landMark/navigationPackageAll" endpoint and parses its reply into an
 * m2c_get_navigationPackageAll. On success, each "data" element is a map entry with an id and a
 * mapName. Each entry holds a "navigationPackageList" array that becomes navigationPackageList
 * items. Of the package fields, only aimPlace, rank and remark have an empty-string fallback, and
 * the rest are indexed directly. On failure nothing but resultCode is filled in, because there is
 * no else branch.
 */
using System.Collections.Generic;

namespace TeltaTix {
    /*-----------------------获取某地标下所用导览包 start--------------------------*/
    /// <summary>
    /// 获取某地标下所用导览包
    /// </summary>
    public class m2s_get_navigationPackageAll : IMsgBase {
        public m2s_get_navigationPackageAll() {
            // The endpoint path is the only request property set here.
            msgName = "landMark/navigationPackageAll";
        }
        public string uid { get; set; }
        public string rid { get; set; }
        public string gid { get; set; }
        public string session { get; set; }
        public string msgName { get; set; }
        public List<postValue> postValues { get; set; }

        /// <summary>
        /// Builds a new result object on each call and passes it to action, if one is given.
        /// </summary>
        public void MsgAnalysis(LitJson.JsonData res, System.Action<object> action) {
            UnityEngine.Debug.Log("解析导游包消息.........." + res.ToJson());
            m2c_get_navigationPackageAll mt = new m2c_get_navigationPackageAll();
            // The JSON boolean turns into "True" or "False" through bool.ToString, hence the
            // capitalised comparison.
            mt.resultCode = res["success"].ToString();
            if (mt.resultCode == "True") {
                // Created before the loop, so an empty "data" array gives an empty list.
                mt.data = new List<NaviPackageData>();
                for (int i = 0; i < res["data"].Count; i++) {
                    NaviPackageData data = new NaviPackageData();
                    data.id = res["data"][i]["id"].ToString();
                    data.mapName = res["data"][i]["mapName"].ToString();
                    // An entry with an empty package array still gets an empty list.
                    data.navigationPackageList = new List<navigationPackageList>();
                    // The "navigationPackageList" key is indexed without a check and must be
                    // present on every entry.
                    for (int j = 0; j < res["data"][i]["navigationPackageList"].Count; j++) {
                        // The flags and the price are stored as strings exactly as received.
                        navigationPackageList package = new navigationPackageList();
                        package.aimPlace = JsonValueHelper.CheckJsonValue(res["data"][i]["navigationPackageList"][j], "aimPlace");
                        package.createTime = res["data"][i]["navigationPackageList"][j]["createTime"].ToString();
                        package.delFlag = res["data"][i]["navigationPackageList"][j]["delFlag"].ToString();
                        package.id = res["data"][i]["navigationPackageList"][j]["id"].ToString();
                        package.landMarkId = res["data"][i]["navigationPackageList"][j]["landMarkId"].ToString();
                        package.name = res["data"][i]["navigationPackageList"][j]["name"].ToString();
                        package.payFlag = res["data"][i]["navigationPackageList"][j]["payFlag"].ToString();
                        package.price = res["data"][i]["navigationPackageList"][j]["price"].ToString();
                        package.rank = JsonValueHelper.CheckJsonValue(res["data"][i]["navigationPackageList"][j], "rank");
                        package.remark = JsonValueHelper.CheckJsonValue(res["data"][i]["navigationPackageList"][j], "remark");
                        package.shelfFlag = res["data"][i]["navigationPackageList"][j]["shelfFlag"].ToString();
                        package.updateTime = res["data"][i]["navigationPackageList"][j]["updateTime"].ToString();

                        // Packages keep the order they have in the JSON.
                        data.navigationPackageList.Add(package);
                    }

                    mt.data.Add(data);
                }
            }

            // The callback runs on failure too. data is then unset, and resultDesc is not copied
            // from the reply.
            if (action != null) {
                action(mt);
            }
        }
    }
    /*-----------------------获取某地标下所用导览包 end--------------------------*/
}
