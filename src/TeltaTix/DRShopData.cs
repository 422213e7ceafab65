/*
 * Holds one limited-time shop offer, filled by ParseDataRow from one data-table row. The start and
 * finish dates stay raw strings, so whether an offer is current depends on how later code parses
 * them.
 */
using GameFramework;
using GameFramework.DataTable;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

//此文件为自动生成，如需修改请自行添加代码
namespace TeltaTix
{
    /// <summary>
    /// 商城弹窗限时折扣配置
    /// </summary>
    public class DRShopData : IDataRow
    {
           
        public DRShopData()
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
        /// 道具Id
        /// </summary>
        public int PropsId
        {
            get;
            protected set;
        }

        /// <summary>
        /// 活动开始时间
        /// </summary>
        public string StartDate
        {
            get;
            protected set;
        }

        /// <summary>
        /// 活动到期时间
        /// </summary>
        public string FinishDate
        {
            get;
            protected set;
        }

        /// <summary>
        /// 原价
        /// </summary>
        public float Cost
        {
            get;
            protected set;
        }

        /// <summary>
        /// 原价币别
        /// </summary>
        public int CostUnit
        {
            get;
            protected set;
        }

        /// <summary>
        /// 道具物品数量
        /// </summary>
        public int PropsNum
        {
            get;
            protected set;
        }

        /// <summary>
        /// Reads by position, skipping fields 0 and 2: Id is at 1, PropsId at 3, the two dates at 4
        /// and 5, Cost at 6, CostUnit at 7 and PropsNum at 8, so a row needs 9 fields.
        /// </summary>
        public void ParseDataRow(string dataRowText)
        {
            string[] splitedText = dataRowText.SplitDataRow();
            int index = 0;
            index++;
            Id = int.Parse(splitedText[index++]);
            index++;
            PropsId = int.Parse(splitedText[index++]);
            StartDate = splitedText[index++];
            FinishDate = splitedText[index++];
            // Cost is a float, so decimal prices load, while CostUnit is an integer code whose
            // meaning is not defined here.
            Cost = float.Parse(splitedText[index++], CultureInfo.InvariantCulture);
            CostUnit = int.Parse(splitedText[index++]);
            PropsNum = int.Parse(splitedText[index++]);
        }

        private void AvoidJIT()
        {
            new Dictionary<int, DRShopData>();
        }
    }
}
