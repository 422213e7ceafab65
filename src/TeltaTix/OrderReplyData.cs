/*
 * Reply messages the client receives: each class holds one field of reply data, namely navigation
 * packages, bought navigation items, an order id, an Alipay pay string, a saved comment's id, or a
 * page of user orders.
 */
using System.Collections.Generic;

namespace TeltaTix
{
    /// <summary>
    /// 地标下的导览包
    /// </summary>
    public class m2c_get_navigationPackageAll : IMsgToClient
    {
        public List<NaviPackageData> data;
    }
    public class m2c_get_navibought : IMsgToClient
    {
        public List<NaviboughtData> data;
    }
    /// <summary>
    /// 下单返回订单号
    /// </summary>
    public class m2c_get_payOrder : IMsgToClient
    {
        public string dataOrderId;
    }
    /// <summary>
    /// 支付宝支付串
    /// </summary>
    public class m2c_get_aliAppPay : IMsgToClient
    {
        public string data;
    }
    public class m2c_get_commentSave : IMsgToClient
    {
        public string dataId;
    }
    public class m2c_get_userOrderPage : IMsgToClient
    {
        public UserOrderData data;
    }
}
