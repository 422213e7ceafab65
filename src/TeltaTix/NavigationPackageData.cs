/*
 * Holds the shop and order data for navigation packages. NaviPackageData groups a page's packages
 * under one id and name, and each navigationPackageList entry is one sellable route with a payment
 * flag, a price, a destination, a sort rank and a shelf status. NaviboughtData names a bought
 * route and its destination. UserOrderData wraps a list of UserOrderPP orders, each linking a
 * user, a map and a package with a status, a payment mode and two prices. All values are public
 * string fields, so prices, ranks and flags are parsed or compared as text by the code that reads
 * them.
 */
using System.Collections.Generic;
namespace TeltaTix
{
    //获取商城返回的数据结构
    public class NaviPackageData
    {
        /// <summary>
        /// id
        /// </summary>
        public string id;
        /// <summary>
        /// 页面数据名字
        /// </summary>
        public string mapName;

        /// <summary>
        /// 商品包列表
        /// </summary>
        public List<navigationPackageList> navigationPackageList;
    }

    //商品包列表结构
    public class navigationPackageList
    {
        /// <summary>
        /// id
        /// </summary>
        public string id;
        /// <summary>
        /// 删除标识符
        /// </summary>
        public string delFlag;
        /// <summary>
        /// 资源更新时间
        /// </summary>
        public string updateTime;
        /// <summary>
        /// 资源创建时间
        /// </summary>
        public string createTime;
        /// <summary>
        /// 所属产品ID
        /// </summary>
        public string landMarkId;
        /// <summary>
        /// 商品名称
        /// </summary>
        public string name;
        /// <summary>
        /// 商品描述
        /// </summary>
        public string remark;

        /// <summary>
        /// 付费标识符
        /// </summary>
        public string payFlag;
        /// <summary>
        /// 商品销售价格
        /// </summary>
        public string price;
        /// <summary>
        /// 目的地点
        /// </summary>
        public string aimPlace;
        /// <summary>
        /// 排序
        /// </summary>
        public string rank;
        /// <summary>
        /// 上架状态标识符
        /// </summary>
        public string shelfFlag;

        /// <summary>
        /// 地图名称
        /// </summary>
        public string landMarkName;


    }


    //获取购买路线返回的数据结构
    public class NaviboughtData
    {
        /// <summary>
        /// 页面数据名字
        /// </summary>
        public string name;
        /// <summary>
        /// 目的地点
        /// </summary>
        public string aimPlace;
    }

    /// <summary>
    /// 商城订单类
    /// </summary>
    public class UserOrderData
    {
        /// <summary>
        /// Holds one UserOrderPP per order and starts null. In each order, totlePrice and dealPrice
        /// are separate strings, so a price such as "9.90" must be parsed before any sum or
        /// comparison.
        /// </summary>
        public List<UserOrderPP> pp;
    }
    /// <summary>
    /// 二级商城订单类
    /// </summary>
    public class UserOrderPP
    {
        /// <summary>
        /// id
        /// </summary>
        public string id;
        /// <summary>
        /// 删除标识符
        /// </summary>
        public string delFlag;
        /// <summary>
        /// 资源更新时间
        /// </summary>
        public string updateTime;
        /// <summary>
        /// 资源创建时间
        /// </summary>
        public string createTime;
        /// <summary>
        /// 用户ID
        /// </summary>
        public string userId;
        /// <summary>
        /// 地图ID
        /// </summary>
        public string lankMarkId;
        /// <summary>
        /// 产品ID
        /// </summary>
        public string packageId;
        /// <summary>
        /// 订单状态标识符
        /// </summary>
        public string statusFlag;
        /// <summary>
        /// 支付方式
        /// </summary>
        public string payMode;
        /// <summary>
        /// 显示标识
        /// </summary>
        public string showFlag;
        /// <summary>
        /// 实际支付价格
        /// </summary>
        public string totlePrice;
        /// <summary>
        /// 活动价格
        /// </summary>
        public string dealPrice;

        /// <summary>
        /// 营销代码
        /// </summary>
        public string marketCode;
    }

}
