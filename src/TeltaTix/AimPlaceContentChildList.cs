/*
 * Holds one child row of a landmark's content: a custom item with a name, a value and a
 * description, tied to its parent landmark record through aimPlaceContentId, with every value kept
 * as text. AimPlaceContentList keeps these rows in its aimPlaceContentChildList.
 */
namespace TeltaTix
{

    //区域地标信息(子表详细数据)
    public class AimPlaceContentChildList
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
        /// 地标信息表id
        /// </summary>
        public string aimPlaceContentId
        {
            // Links this row to its parent AimPlaceContentList by matching that record's id; the
            // link is a value only, and nothing here checks it.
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
        /// 自定义数据名称
        /// </summary>
        public string itemName
        {
            get;set;
        }

        /// <summary>
        /// 自定义数据数值
        /// </summary>
        public string itemMess
        {
            // Stays a string even when the item is numeric, so readers parse it themselves; an
            // unset value stays null.
            get;set;
        }

        /// <summary>
        /// 自定义数据描述（备注）
        /// </summary>
        public string itemDes
        {
            get;set;
        }

    }
}
