/*
 * Maps a thruster Id to a speed value, read from one data-table row by ParseDataRow; both setters
 * are private, so only that method can change them.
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
    /// 推进器表。
    /// </summary>
    public class DRThruster : IDataRow
    {
           
        public DRThruster()
        {
        }

        /// <summary>
        /// 获取推进器编号。
        /// </summary>
        public int Id
        {
            get;
            private set;
        }

        /// <summary>
        /// 获取推进器速度。
        /// </summary>
        public float Speed
        {
            get;
            private set;
        }

        /// <summary>
        /// Takes Id from field 1 and Speed from field 3, skipping fields 0 and 2; a row needs at
        /// least 4 fields.
        /// </summary>
        public void ParseDataRow(string dataRowText)
        {
            string[] splitedText = dataRowText.SplitDataRow();
            int index = 0;
            index++;
            Id = int.Parse(splitedText[index++]);
            index++;
            Speed = float.Parse(splitedText[index++], CultureInfo.InvariantCulture);
        }

        private void AvoidJIT()
        {
            new Dictionary<int, DRThruster>();
        }
    }
}
