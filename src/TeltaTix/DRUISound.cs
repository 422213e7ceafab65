/*
 * Maps a UI sound Id to an asset name, a priority and a volume, read from one data-table row by
 * ParseDataRow.
 */
using GameFramework;
using GameFramework.DataTable;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Globalization;

//此文件为自动生成，如需修改请自行添加代码
namespace TeltaTix
{
    /// <summary>
    /// 界面音效表。
    /// </summary>
    public class DRUISound : IDataRow
    {
           
        public DRUISound()
        {
        }

        /// <summary>
        /// 获取界面音效编号。
        /// </summary>
        public int Id
        {
            get;
            protected set;
        }

        /// <summary>
        /// 获取声音资源名称。
        /// </summary>
        public string AssetName
        {
            get;
            private set;
        }

        /// <summary>
        /// 获取优先级。
        /// </summary>
        public int Priority
        {
            get;
            private set;
        }

        /// <summary>
        /// 获取音量大小。
        /// </summary>
        public float Volume
        {
            get;
            private set;
        }

        /// <summary>
        /// Reads Id at field 1, AssetName at 3, Priority at 4 and Volume at 5, skipping fields 0
        /// and 2, so a row needs 6 fields.
        /// </summary>
        public void ParseDataRow(string dataRowText)
        {
            string[] splitedText = dataRowText.SplitDataRow();
            int index = 0;
            index++;
            Id = int.Parse(splitedText[index++]);
            index++;
            AssetName = splitedText[index++];
            Priority = int.Parse(splitedText[index++]);
            // Volume is stored as parsed; no clamp to a range such as 0 to 1 is applied here.
            Volume = float.Parse(splitedText[index++], CultureInfo.InvariantCulture);
        }

        private void AvoidJIT()
        {
            new Dictionary<int, DRUISound>();
        }
    }
}
