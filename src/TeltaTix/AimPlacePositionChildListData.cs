/*
 * Holds one position entry for an area landmark: a name, a type, X/Y/Z coordinates kept as
 * strings, a front-end layer id, the id of the owning map, and a list of AimPlacePositionChildList
 * rows. Coordinates such as "0.5" must be parsed before use, and any field the source leaves out
 * stays null.
 */
using System.Collections.Generic;

namespace TeltaTix  // 区域地标位置信息(子表详细数据)
{
    public class AimPlacePositionChildListData
    {

    /// <summary>
    /// id
    /// </summary>
    public string id
        {
            get;set;
        }

        /// <summary>
        /// 删除标识符
        /// </summary>
        public string delFlag
        {
            get;set;
        }

        /// <summary>
        /// 资源更新时间
        /// </summary>
        public string updateTime
        {
            get;set;
        }

        /// <summary>
        /// 资源创建时间
        /// </summary>
        public string createTime
        {
            get;set;
        }

        /// <summary>
        /// 名称
        /// </summary>
        public string name
        {
            get;set;
        }

        /// <summary>
        /// 类型
        /// </summary>
        public string type
        {
            get;set;
        }

        /// <summary>
        /// 坐标位置（X）
        /// </summary>
        public string posX
        {
            // posX, posY and posZ together form one point, and each part is parsed separately.
            get;set;
        }

        /// <summary>
        /// 坐标位置（Y）
        /// </summary>
        public string posY
        {
            get;set;
        }

        /// <summary>
        /// 坐标位置（Z）
        /// </summary>
        public string posZ
        {
            get;set;
        }

        /// <summary>
        /// 预留1
        /// </summary>
        public string remark1
        {
            get;set;
        }

        /// <summary>
        /// 前端摆放层级
        /// </summary>
        public string frontLevelId
        {
            get;set;
        }

        /// <summary>
        /// 所属的AR地图数据ID
        /// </summary>
        public string ownedLandMarkId
        {
            get;set;
        }
        // 1对N内容子表列表  // 区域地标位置子内容列表(子表数据)
        public List<AimPlacePositionChildList> aimPlacePositionChildList
        {
            // The list elements are AimPlacePositionChildList, a different class from this one
            // despite the shared name stem; the list starts null.
            get;set;
        }


    }
}
