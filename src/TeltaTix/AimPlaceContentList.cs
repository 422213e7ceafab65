/*
 * Holds the main record of one area landmark: its name and type, its landmark group and AR content
 * group, and default placements for two positioning modes, ARKit and gyroscope, each with X/Y/Z,
 * scale, angle and display range. It also carries an area marker image reference, six spare text
 * slots and a one-to-many list of AimPlaceContentChildList rows. Every value is a string, so code
 * that places content must parse the numbers itself, and any field the source leaves out stays
 * null. mapInfoData holds these records in its aimPlaceContentList.
 */
using System.Collections.Generic;

namespace TeltaTix  // 区域地标信息（主表数据）
{
    public class AimPlaceContentList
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
        /// 地标名称
        /// </summary>
        public string name
        {
            get;set;
        }

        /// <summary>
        /// 地标类型
        /// </summary>
        public string type
        {
            get;set;
        }

        /// <summary>
        /// 所属地标图组
        /// </summary>
        public string ownedLandMarkId
        {
            get;set;
        }

        /// <summary>
        /// 所属AR内容组
        /// </summary>
        public string arContentGroupId
        {
            get;set;
        }

        /// <summary>
        /// ARKit定位默认位置X
        /// </summary>
        public string arKitPosX
        {
            // The three ARKit coordinates are separate strings; a position such as (1.5, 0, -2)
            // arrives as "1.5", "0" and "-2" and each part is parsed on its own.
            get;set;
        }

        /// <summary>
        /// ARKit定位默认位置Y
        /// </summary>
        public string arKitPosY
        {
            get;set;
        }

        /// <summary>
        /// ARKit定位默认位置Z
        /// </summary>
        public string arKitPosZ
        {
            get;set;
        }

        /// <summary>
        /// ARKit定位默认缩放
        /// </summary>
        public string arKitScale
        {
            get;set;
        }

        /// <summary>
        /// ARKit定位默认角度
        /// </summary>
        public string arKitAngle
        {
            get;set;
        }

        /// <summary>
        /// ARKit定位显示范围
        /// </summary>
        public string arKitShowLenth
        {
            // The display range is text like the other values; this class enforces no unit or
            // bound on it.
            get;set;
        }

        /// <summary>
        /// 陀螺仪定位默认位置X
        /// </summary>
        public string gyroPosX
        {
            // The gyroscope group mirrors the ARKit group field for field, so each positioning
            // mode carries its own default placement, and the two can differ.
            get;set;
        }

        /// <summary>
        /// 陀螺仪定位默认位置Y
        /// </summary>
        public string gyroPosY
        {
            get;set;
        }

        /// <summary>
        /// 陀螺仪定位默认位置Z
        /// </summary>
        public string gyroPosZ
        {
            get;set;
        }

        /// <summary>
        /// 陀螺仪定位默认缩放
        /// </summary>
        public string gyroPosScale
        {
            get;set;
        }

        /// <summary>
        /// 陀螺仪定位默认角度
        /// </summary>
        public string gyroPosAngle
        {
            get;set;
        }

        /// <summary>
        /// 陀螺仪定位显示范围
        /// </summary>
        public string gyroPosShowLenth
        {
            get;set;
        }

        /// <summary>
        /// 区域定位标记图
        /// </summary>
        public string vuforiaImageInfoAreaMarking
        {
            get;set;
        }

        /// <summary>
        /// 预留1
        /// </summary>
        public string remark1
        {
            // The six remark slots are spare text, and this class gives them no fixed meaning.
            get;set;
        }

        /// <summary>
        /// 预留2
        /// </summary>
        public string remark2
        {
            get;set;
        }

        /// <summary>
        /// 预留3
        /// </summary>
        public string remark3
        {
            get;set;
        }

        /// <summary>
        /// 预留4
        /// </summary>
        public string remark4
        {
            get;set;
        }

        /// <summary>
        /// 预留5
        /// </summary>
        public string remark5
        {
            get;set;
        }

        /// <summary>
        /// 预留6
        /// </summary>
        public string remark6
        {
            get;set;
        }

        // 1对N内容子表列表  // 地标子内容列表(子表数据)
        public List<AimPlaceContentChildList> aimPlaceContentChildList
        {
            // Starts as null, not as an empty list, because the property has no initializer.
            get;set;
        }
    }
}
