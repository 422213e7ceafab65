/*
 * Holds four request types for order, payment and comment endpoints. Each reply carries a single
 * scalar in "data". Each MsgAnalysis checks the "success" flag as the string "True". On success it
 * stores data's text form in one field; otherwise it stores the "error" text in resultDesc. Either
 * way it passes the result to the callback. Two of the types, m2s_get_payOrder and
 * m2s_get_wxOrder, produce the same reply type.
 */
using System.Collections.Generic;

namespace TeltaTix {
    /*-----------------------下单 start--------------------------*/
    /// <summary>
    /// 下单
    /// </summary>
    public class m2s_get_payOrder : IMsgBase {
        public m2s_get_payOrder() {
            // Only the endpoint path is set; the order details go in through postValues, which the
            // caller assigns.
            msgName = "userOrder/save";
        }
        public string uid { get; set; }
        public string rid { get; set; }
        public string gid { get; set; }
        public string session { get; set; }
        public string msgName { get; set; }
        public List<postValue> postValues { get; set; }

        /// <summary>
        /// Gives each call a fresh result object.
        /// </summary>
        public void MsgAnalysis(LitJson.JsonData res, System.Action<object> action) {
            UnityEngine.Debug.Log("解析下单消息.........."+res.ToJson());
            m2c_get_payOrder mt = new m2c_get_payOrder();
            // A JSON true becomes "True" through bool.ToString.
            mt.resultCode = res["success"].ToString();
            if (mt.resultCode == "True") {
                // "data" is taken as a single value, and its text form is kept as the order id.
                mt.dataOrderId = res["data"].ToString();
            } else {
                mt.resultDesc = res["error"].ToString();
            }

            if (action != null) {
                action(mt);
            }
        }
    }


    /// <summary>
    /// 下单
    /// </summary>
    public class m2s_get_aliAppPay : IMsgBase {
        /// <summary>
        /// Request type for the "aliapi/appBuy" endpoint; as before, only the path is set.
        /// </summary>
        public m2s_get_aliAppPay() {
            msgName = "aliapi/appBuy";
        }
        public string uid { get; set; }
        public string rid { get; set; }
        public string gid { get; set; }
        public string session { get; set; }
        public string msgName { get; set; }
        public List<postValue> postValues { get; set; }

        public void MsgAnalysis(LitJson.JsonData res, System.Action<object> action) {
            UnityEngine.Debug.Log("解析下单消息.........." + res.ToJson());
            m2c_get_aliAppPay mt = new m2c_get_aliAppPay();
            mt.resultCode = res["success"].ToString();
            if (mt.resultCode == "True") {
                // Here the text form of "data" is kept whole in a field simply named data, with no
                // further parsing.
                mt.data = res["data"].ToString();
            } else {
                mt.resultDesc = res["error"].ToString();
            }

            if (action != null) {
                action(mt);
            }
        }
    }
    /*-----------------------下单 end--------------------------*/

    /// <summary>
    /// 评论
    /// </summary>
    public class m2s_get_commentSave : IMsgBase {
        public m2s_get_commentSave() {
            // Request type for the "userComment/save" endpoint.
            msgName = "userComment/save";
        }
        public string uid { get; set; }
        public string rid { get; set; }
        public string gid { get; set; }
        public string session { get; set; }
        public string msgName { get; set; }
        public List<postValue> postValues { get; set; }

        public void MsgAnalysis(LitJson.JsonData res, System.Action<object> action) {
            UnityEngine.Debug.Log("解析评论消息.........." + res.ToJson());
            m2c_get_commentSave mt = new m2c_get_commentSave();
            mt.resultCode = res["success"].ToString();
            if (mt.resultCode == "True") {
                // The text form of "data" is stored as dataId.
                mt.dataId = res["data"].ToString();
            } else {
                mt.resultDesc = res["error"].ToString();
            }

            if (action != null) {
                action(mt);
            }
        }
    }

    /// <summary>
    /// 下单
    /// </summary>
    public class m2s_get_wxOrder : IMsgBase {
        public m2s_get_wxOrder() {
            // Request type for the "wx/unifiedOrder" endpoint.
            msgName = "wx/unifiedOrder";
        }
        public string uid { get; set; }
        public string rid { get; set; }
        public string gid { get; set; }
        public string session { get; set; }
        public string msgName { get; set; }
        public List<postValue> postValues { get; set; }

        public void MsgAnalysis(LitJson.JsonData res, System.Action<object> action) {
            UnityEngine.Debug.Log("解析下单消息.........." + res.ToJson());
            // Produces the same m2c_get_payOrder reply type as m2s_get_payOrder, so callers can
            // read dataOrderId the same way for both.
            m2c_get_payOrder mt = new m2c_get_payOrder();
            mt.resultCode = res["success"].ToString();
            if (mt.resultCode == "True") {
                mt.dataOrderId = res["data"].ToString();
            } else {
                mt.resultDesc = res["error"].ToString();
            }

            // As in the other types, the callback receives the result on both paths.
            if (action != null) {
                action(mt);
            }
        }
    }
}
