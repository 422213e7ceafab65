/*
 * Holds one schedule entry of a market event, filled by ParseDataRow from one data-table row.
 * Dates, times and the place coordinates are stored as the raw strings of the table. Their format
 * is therefore checked only by the code that reads them later, not at load time. Only Id,
 * MarketId, AimPlaceID and State are parsed as integers.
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
    /// 活动日程表
    /// </summary>
    public class DRMarketSchedule : IDataRow
    {
           
        public DRMarketSchedule()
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
        /// 所属活动Id
        /// </summary>
        public int MarketId
        {
            get;
            protected set;
        }

        /// <summary>
        /// 日程标题
        /// </summary>
        public string Name
        {
            get;
            protected set;
        }

        /// <summary>
        /// 地点Id
        /// </summary>
        public int AimPlaceID
        {
            get;
            protected set;
        }

        /// <summary>
        /// 地点名
        /// </summary>
        public string AimPlaceName
        {
            get;
            protected set;
        }

        /// <summary>
        /// 地点坐标
        /// </summary>
        public string AimPlace
        {
            get;
            protected set;
        }

        /// <summary>
        /// 开始日期
        /// </summary>
        public string StartDate
        {
            get;
            protected set;
        }

        /// <summary>
        /// 开始时间
        /// </summary>
        public string StartTime
        {
            get;
            protected set;
        }

        /// <summary>
        /// 结束日期
        /// </summary>
        public string EndDate
        {
            get;
            protected set;
        }

        /// <summary>
        /// 结束时间
        /// </summary>
        public string EndTime
        {
            get;
            protected set;
        }

        /// <summary>
        /// 开关
        /// </summary>
        public int State
        {
            get;
            protected set;
        }

        /// <summary>
        /// Reads by position, skipping fields 0 and 2: Id is at 1, MarketId at 3, Name at 4 and
        /// AimPlaceID at 5, and the remaining fields run up to State at 12. A row needs at least 13
        /// fields or the array access throws.
        /// </summary>
        public void ParseDataRow(string dataRowText)
        {
            string[] splitedText = dataRowText.SplitDataRow();
            int index = 0;
            index++;
            Id = int.Parse(splitedText[index++]);
            index++;
            MarketId = int.Parse(splitedText[index++]);
            Name = splitedText[index++];
            AimPlaceID = int.Parse(splitedText[index++]);
            AimPlaceName = splitedText[index++];
            // AimPlace is kept as one unsplit string; no coordinate parsing happens here.
            AimPlace = splitedText[index++];
            StartDate = splitedText[index++];
            StartTime = splitedText[index++];
            EndDate = splitedText[index++];
            EndTime = splitedText[index++];
            // State is read as any integer with no range check, so values other than an on or off
            // flag pass through unchanged.
            State = int.Parse(splitedText[index++]);
        }

        private void AvoidJIT()
        {
            new Dictionary<int, DRMarketSchedule>();
        }
    }
}
