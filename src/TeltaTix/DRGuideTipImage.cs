/*
 * Holds one guide tip image row that links a tip image name to a market id, filled from one split
 * text line.
 */
using GameFramework.DataTable;
using System.Collections.Generic;

namespace TeltaTix
{
    public class DRGuideTipImage : IDataRow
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
        /// 获取对应市场ID
        /// </summary>
        public int MarketId
        {
            get;
            protected set;
        }


        /// <summary>
        /// 获取提示图名字
        /// </summary>
        public string ImageName
        {
            get;
            protected set;
        }



        /// <summary>
        /// Columns 0 and 2 are skipped, Id is column 1, MarketId column 3 and ImageName column 4,
        /// so a line needs at least five columns.
        /// </summary>
        public void ParseDataRow(string dataRowText)
        {
            string[] columnTexts = DataTableExtension.SplitDataRow(dataRowText);

            int index = 0;
            index++;
            Id = int.Parse(columnTexts[index++]);
            index++;
            MarketId = int.Parse(columnTexts[index++]);
            // ImageName is stored as the raw cell text.
            ImageName = columnTexts[index++];
        }

        private void AvoidJIT()
        {
            new Dictionary<int, DRGuideTipImage>();
        }
    }
}
