/*
 * Holds one row that pairs a progress image name with a required angle, filled from one split text
 * line.
 */
using GameFramework.DataTable;
using System.Collections.Generic;

namespace TeltaTix
{
    public class DRLocImageAngle : IDataRow
    {

        /// <summary>
        /// 获取ID
        /// </summary>
        public int Id
        {
            get;
            protected set;
        }

        /// <summary>
        /// 获取防具所需进度图名称
        /// </summary>
        public string AImageName
        {
            get;
            protected set;
        }

        /// <summary>
        /// 获取所需角度
        /// </summary>
        public int Angle
        {
            get;
            protected set;
        }




        /// <summary>
        /// Columns 0 and 2 are skipped, Id is column 1, AImageName column 3 and Angle column 4.
        /// </summary>
        public void ParseDataRow(string dataRowText)
        {
            string[] columnTexts = DataTableExtension.SplitDataRow(dataRowText);

            int index = 0;
            index++;
            Id = int.Parse(columnTexts[index++]);
            index++;
            AImageName = columnTexts[index++];
            // Angle is parsed as int, so a cell such as "12.5" throws FormatException instead of
            // being rounded.
            Angle = int.Parse(columnTexts[index++]);


        }

        private void AvoidJIT()
        {
            new Dictionary<int, DRLocImageAngle>();
        }
    }
}
