/*
 * Maps a scene Id to its scene asset name and background-music Id, read from one data-table row by
 * ParseDataRow.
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
    /// 场景表。
    /// </summary>
    public class DRScene : IDataRow
    {
           
        public DRScene()
        {
        }

        /// <summary>
        /// 获取场景编号。
        /// </summary>
        public int Id
        {
            get;
            protected set;
        }

        /// <summary>
        /// 获取场景资源名称。
        /// </summary>
        public string AssetName
        {
            get;
            private set;
        }

        /// <summary>
        /// 获取场景背景音乐编号。
        /// </summary>
        public int BackgroundMusicId
        {
            get;
            private set;
        }

        /// <summary>
        /// Reads Id at field 1, AssetName at 3 and BackgroundMusicId at 4, skipping fields 0 and 2;
        /// a row with fewer than 5 fields throws.
        /// </summary>
        public void ParseDataRow(string dataRowText)
        {
            string[] splitedText = dataRowText.SplitDataRow();
            int index = 0;
            index++;
            Id = int.Parse(splitedText[index++]);
            index++;
            AssetName = splitedText[index++];
            // BackgroundMusicId is only stored as an integer; nothing here checks it against the
            // music table.
            BackgroundMusicId = int.Parse(splitedText[index++]);
        }

        private void AvoidJIT()
        {
            new Dictionary<int, DRScene>();
        }
    }
}
