/*
 * Names the "userOrder/page" endpoint and parses its reply into an m2c_get_userOrderPage. On
 * success, "data" is an object whose "pp" array is turned into UserOrderPP records inside a new
 * UserOrderData. Every order field is indexed directly with no fallbacks. There is no failure
 * branch, so on failure only resultCode is set.
 */
using System.Collections.Generic;

namespace TeltaTix {
    /*-----------------------订单 start--------------------------*/
    /// <summary>
    /// 获取订单
    /// </summary>
    public class m2s_get_userOrderPage : IMsgBase {
        public m2s_get_userOrderPage() {
            // Only the endpoint path is set; any paging values go in through postValues.
            msgName = "userOrder/page";
        }
        public string uid { get; set; }
        public string rid { get; set; }
        public string gid { get; set; }
        public string session { get; set; }
        public string msgName { get; set; }
        public List<postValue> postValues { get; set; }

        public void MsgAnalysis(LitJson.JsonData res, System.Action<object> action) {
            UnityEngine.Debug.Log("订单消息.........." + res.ToJson());
            m2c_get_userOrderPage mt = new m2c_get_userOrderPage();
            // A JSON true becomes "True" through bool.ToString.
            mt.resultCode = res["success"].ToString();
            if (mt.resultCode == "True") {
                UserOrderData userOrderData = new UserOrderData();
                // Only pp is filled on UserOrderData. The other keys inside "data" are not read.
                userOrderData.pp = new List<UserOrderPP>();
                // Unlike the list endpoints, "data" here is an object, and the array is found
                // under its "pp" key.
                for (int i=0;i< res["data"]["pp"].Count;i++) {
                    UserOrderPP pp = new UserOrderPP();
                    pp.createTime = res["data"]["pp"][i]["createTime"].ToString();
                    pp.dealPrice = res["data"]["pp"][i]["dealPrice"].ToString();
                    pp.delFlag = res["data"]["pp"][i]["delFlag"].ToString();
                    pp.id = res["data"]["pp"][i]["id"].ToString();
                    pp.lankMarkId = res["data"]["pp"][i]["lankMarkId"].ToString();
                    pp.marketCode = res["data"]["pp"][i]["marketCode"].ToString();
                    pp.packageId = res["data"]["pp"][i]["packageId"].ToString();
                    pp.payMode = res["data"]["pp"][i]["payMode"].ToString();
                    pp.showFlag = res["data"]["pp"][i]["showFlag"].ToString();
                    pp.statusFlag = res["data"]["pp"][i]["statusFlag"].ToString();
                    pp.totlePrice = res["data"]["pp"][i]["totlePrice"].ToString();
                    pp.updateTime = res["data"]["pp"][i]["updateTime"].ToString();
                    pp.userId = res["data"]["pp"][i]["userId"].ToString();
                    userOrderData.pp.Add(pp);
                }
                // data is assigned only on success.
                mt.data = userOrderData;
            }
            
            // The callback runs in both cases; on failure, data and resultDesc stay unset.
            if (action != null) {
                action(mt);
            }
        }
    }
    /*-----------------------订单 end--------------------------*/
}
