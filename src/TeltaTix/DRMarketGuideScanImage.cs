/*
 * Holds one scan image row for the market guide: a scan type, the image name and a guide text,
 * filled from one split text line by fixed position.
 */
using GameFramework.DataTable;
using System;
using System.Collections.Generic;

namespace TeltaTix
{
    public class DRMarketGuideScanImage : IDataRow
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
        /// 获取扫描图类型
        /// </summary>
        public int Type
        {
            get;
            protected set;
        }

        /// <summary>
        /// 获取图片名
        /// </summary>
        public string ImageName
        {
            get;
            protected set;
        }

        /// <summary>
        /// 获取引导语
        /// </summary>
        public string GuideIngo
        {
            get;
            protected set;
        }


        /// <summary>
        /// Columns 0 and 2 are skipped, Id is column 1, Type column 3, ImageName column 4 and
        /// GuideIngo column 5, so a line needs at least six columns.
        /// </summary>
        public void ParseDataRow(string dataRowText)
        {
            string[] columnTexts = DataTableExtension.SplitDataRow(dataRowText);

            int index = 0;
            index++;
            Id = int.Parse(columnTexts[index++]);
            index++;
            Type = int.Parse(columnTexts[index++]);
            ImageName = columnTexts[index++];
            // The guide text is kept exactly as split, with no trimming or parsing.
            GuideIngo = columnTexts[index++];
        }

        private void AvoidJIT()
        {
            new Dictionary<int, DRMarketGuideScanImage>();
        }
    }
}
