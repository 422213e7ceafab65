/*
 * Holds one row of the AR content table, filled by ParseDataRow from a single text line that
 * DataTableExtension.SplitDataRow cuts into columns. Every value is read by fixed position, so the
 * column order of the source table must match the order of the assignments below. Numeric columns
 * are parsed as int or float, and all other columns are kept as raw strings.
 */
using GameFramework.DataTable;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace TeltaTix
{
    public class DRARContent : IDataRow
    {
        /// <summary>
        /// 获取表格行ID
        /// </summary>
        public int Id
        {
            get;
            // Setters are protected, so outside code can only read these values, while
            // ParseDataRow or a subclass writes them.
            protected set;
        }

        /// <summary>
        /// 获取唯一标识集合
        /// </summary>
        public int GroupID
        {
            get;
            protected set;
        }


        /// <summary>
        /// 获取名字
        /// </summary>
        public string Name
        {
            get;
            protected set;
        }


        /// <summary>
        /// 获取类型
        /// </summary>
        public int Type
        {
            get;
            protected set;
        }

        /// <summary>
        /// 获取原文内容
        /// </summary>
        public string Text
        {
            get;
            protected set;
        }

        /// <summary>
        /// 获取图像
        /// </summary>
        public string Image
        {
            get;
            protected set;
        }

        /// <summary>
        /// 获取URL
        /// </summary>
        public string URL
        {
            get;
            protected set;
        }

        /// <summary>
        /// 获取声音
        /// </summary>
        public string Voice
        {
            get;
            protected set;
        }

        /// <summary>
        /// 获取视频
        /// </summary>
        public string Movie
        {
            get;
            protected set;
        }

        /// <summary>
        /// 获取3D模型
        /// </summary>
        public string Model
        {
            get;
            protected set;
        }

        /// <summary>
        /// 获取C#文件
        /// </summary>
        public string CFile
        {
            get;
            protected set;
        }

        /// <summary>
        /// 获取资源大小
        /// </summary>
        public float ResourceSize
        {
            get;
            protected set;
        }

        /// <summary>
        /// 获取备注1
        /// </summary>
        public string Remark1
        {
            get;
            protected set;
        }

        /// <summary>
        /// 获取备注2
        /// </summary>
        public string Remark2
        {
            get;
            protected set;
        }

        /// <summary>
        /// 获取备注3
        /// </summary>
        public string Remark3
        {
            get;
            protected set;
        }

        /// <summary>
        /// 获取备注4
        /// </summary>
        public string Remark4
        {
            get;
            protected set;
        }

        /// <summary>
        /// 获取备注5
        /// </summary>
        public string Remark5
        {
            get;
            protected set;
        }

        /// <summary>
        /// 获取备注6
        /// </summary>
        public string Remark6
        {
            get;
            protected set;
        }

        /// <summary>
        /// 获取备注7
        /// </summary>
        public string Remark7
        {
            get;
            protected set;
        }

        /// <summary>
        /// 获取备注8
        /// </summary>
        public string Remark8
        {
            get;
            protected set;
        }

        /// <summary>
        /// Reads columns by position: columns 0 and 2 are skipped, Id is column 1, GroupID column
        /// 3, Name 4 and Type 5, Text through CFile take 6 to 12, ResourceSize 13, and Remark1 to
        /// Remark8 take 14 to 21. A line therefore needs at least 22 columns or an
        /// IndexOutOfRangeException is thrown, and extra columns are ignored.
        /// </summary>
        public void ParseDataRow(string dataRowText)
        {
            string[] columnTexts = DataTableExtension.SplitDataRow(dataRowText);

            int index = 0;
            // Moves past column 0 without reading it, so Id comes from column 1.
            index++;
            // int.Parse throws FormatException on empty or non-numeric text, which stops parsing
            // of the whole row.
            Id = int.Parse(columnTexts[index++]);
            // Skips column 2, so the fields after Id start at column 3.
            index++;
            GroupID = int.Parse(columnTexts[index++]);
            Name = columnTexts[index++];
            Type = int.Parse(columnTexts[index++]);
            Text = columnTexts[index++];
            Image = columnTexts[index++];
            URL = columnTexts[index++];
            Voice = columnTexts[index++];
            Movie = columnTexts[index++];
            Model = columnTexts[index++];
            CFile = columnTexts[index++];
            // float.Parse uses the invariant culture, so a value written as "1.5" reads the same
            // whatever decimal separator the device culture uses.
            ResourceSize = float.Parse(columnTexts[index++], CultureInfo.InvariantCulture);
            Remark1 = columnTexts[index++];
            Remark2 = columnTexts[index++];
            Remark3 = columnTexts[index++];
            Remark4 = columnTexts[index++];
            Remark5 = columnTexts[index++];
            Remark6 = columnTexts[index++];
            Remark7 = columnTexts[index++];
            Remark8 = columnTexts[index++];


        }
        /// <summary>
        /// Builds and discards a Dictionary&lt;int, DRARContent&gt;, so that closed generic type is
        /// referenced in compiled code.
        /// </summary>
        private void AvoidJIT()
        {
            new Dictionary<int, DRARContent>();
        }
    }
}
