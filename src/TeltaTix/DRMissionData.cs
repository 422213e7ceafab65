/*
 * Holds one mission definition, filled by ParseDataRow from one data-table row. Apart from the
 * skipped fields, each field maps in order to one property: name, description, two image paths,
 * completion type, requirement text, reward Id and count, two integer flags, the owning MarketId
 * and TotalProgress. MissionRequire stays a raw string, and splitting it into conditions is left
 * to the code that reads it.
 */
using GameFramework;
using GameFramework.DataTable;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

//此文件为自动生成，如需修改请自行添加代码
namespace TeltaTix
{
    /// <summary>
    /// 任务浏览
    /// </summary>
    public class DRMissionData : IDataRow
    {
           
        public DRMissionData()
        {
        }

        /// <summary>
        /// 获取位置Id
        /// </summary>
        public int Id
        {
            get;
            protected set;
        }

        /// <summary>
        /// 任务名称
        /// </summary>
        public string MissionName
        {
            get;
            protected set;
        }

        /// <summary>
        /// 任务描述
        /// </summary>
        public string MissionDescribe
        {
            get;
            protected set;
        }

        /// <summary>
        /// 任务图标
        /// </summary>
        public string IconPath
        {
            get;
            protected set;
        }

        /// <summary>
        /// 任务图片
        /// </summary>
        public string ImgPath
        {
            get;
            protected set;
        }

        /// <summary>
        /// 完成类型。
        /// </summary>
        public int MissionType
        {
            get;
            protected set;
        }

        /// <summary>
        /// 完成要求材料
        /// </summary>
        public string MissionRequire
        {
            get;
            protected set;
        }

        /// <summary>
        /// 奖励Id
        /// </summary>
        public int RewardId
        {
            get;
            protected set;
        }

        /// <summary>
        /// 奖励数量
        /// </summary>
        public int RewardNum
        {
            get;
            protected set;
        }

        /// <summary>
        /// 消息推送
        /// </summary>
        public int IsShow
        {
            get;
            protected set;
        }

        /// <summary>
        /// 是否循环
        /// </summary>
        public int RepeatComplete
        {
            get;
            protected set;
        }

        /// <summary>
        /// 获取所属活动ID
        /// </summary>
        public int MarketId
        {
            get;
            protected set;
        }

        /// <summary>
        ///  总进度(只需填写任务条件数量即可,上传数据的数量等于TotalProgress时即任务完成)
        /// </summary>
        public int TotalProgress
        {
            get;
            protected set;
        }

        /// <summary>
        /// Skips fields 0 and 2, reads Id at 1 and reads MissionName through TotalProgress at 3 to
        /// 14, so a row needs 15 fields. Unlike most tables here, MarketId sits near the end, at
        /// 13, rather than right after Id.
        /// </summary>
        public void ParseDataRow(string dataRowText)
        {
            string[] splitedText = dataRowText.SplitDataRow();
            int index = 0;
            index++;
            Id = int.Parse(splitedText[index++]);
            index++;
            MissionName = splitedText[index++];
            MissionDescribe = splitedText[index++];
            IconPath = splitedText[index++];
            ImgPath = splitedText[index++];
            MissionType = int.Parse(splitedText[index++]);
            MissionRequire = splitedText[index++];
            // RewardId and RewardNum are stored independently; nothing here ties the Id to another
            // table.
            RewardId = int.Parse(splitedText[index++]);
            RewardNum = int.Parse(splitedText[index++]);
            // IsShow and RepeatComplete are plain integers with no range check, so any number in
            // the table is kept as it is.
            IsShow = int.Parse(splitedText[index++]);
            RepeatComplete = int.Parse(splitedText[index++]);
            MarketId = int.Parse(splitedText[index++]);
            // TotalProgress has no bound check, so 0 or a negative value loads without error.
            TotalProgress = int.Parse(splitedText[index++]);
        }

        private void AvoidJIT()
        {
            new Dictionary<int, DRMissionData>();
        }
    }
}
