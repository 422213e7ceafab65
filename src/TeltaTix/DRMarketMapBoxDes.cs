/*
 * Holds one exhibit entry of a map box, filled by ParseDataRow from one data-table row. Only Id
 * and Box are numeric; the name, text and logo fields are kept as raw strings, empty ones
 * included.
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
    /// 实景地图表盒子详情
    /// </summary>
    public class DRMarketMapBoxDes : IDataRow
    {

        public DRMarketMapBoxDes()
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
        /// 对应所属盒子
        /// </summary>
        public int Box
        {
            get;
            protected set;
        }

        /// <summary>
        /// 道具名
        /// </summary>
        public string ItemName
        {
            get;
            protected set;
        }

        /// <summary>
        /// 展品名称
        /// </summary>
        public string ItemMess
        {
            get;
            protected set;
        }

        /// <summary>
        /// 简介
        /// </summary>
        public string ItemDes
        {
            get;
            protected set;
        }

        /// <summary>
        /// logo
        /// </summary>
        public string Logo
        {
            get;
            protected set;
        }


        /// <summary>
        /// Reads fields by position, skipping fields 0 and 2: Id is at 1, Box at 3, then ItemName,
        /// ItemMess, ItemDes and Logo at 4 to 7. A row with fewer than 8 fields throws
        /// IndexOutOfRangeException, and extra fields are ignored.
        /// </summary>
        public void ParseDataRow(string dataRowText)
        {
            string[] splitedText = dataRowText.SplitDataRow();
            int index = 0;
            index++;
            Id = int.Parse(splitedText[index++]);
            index++;
            // Box is taken as a plain integer; nothing here checks that a box row with that Id
            // exists.
            Box = int.Parse(splitedText[index++]);
            ItemName = splitedText[index++];
            ItemMess = splitedText[index++];
            ItemDes = splitedText[index++];
            Logo = splitedText[index++];
        }

        private void AvoidJIT()
        {
            new Dictionary<int, DRMarketMapBoxDes>();
        }
    }
}
