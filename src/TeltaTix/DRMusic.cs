/*
 * Maps a music Id to a sound asset name, read from one data-table row by ParseDataRow.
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
    /// 音乐表。
    /// </summary>
    public class DRMusic : IDataRow
    {
        public DRMusic()
        {
        }

        /// <summary>
        /// 获取音乐编号。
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
        /// Skips fields 0 and 2, taking Id from field 1 and AssetName from field 3, so a row needs
        /// at least 4 fields; a non-numeric Id throws FormatException.
        /// </summary>
        public void ParseDataRow(string dataRowText)
        {
            string[] splitedText = dataRowText.SplitDataRow();
            int index = 0;
            index++;
            Id = int.Parse(splitedText[index++]);
            index++;
            AssetName = splitedText[index++];
        }

        private void AvoidJIT()
        {
            new Dictionary<int, DRMusic>();
        }
    }
}
