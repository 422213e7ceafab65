/*
 * Holds one row of a child table under AR content: a link to a parent DRARContent row, a type and
 * fifteen free text columns. ParseDataRow fills it from one text line split by
 * DataTableExtension.SplitDataRow, and it reads every column by fixed position. The parent row can
 * be fetched by passing ARContentID to DataTableToolsForLua.GetMapBoxTableRow with DRARContent as
 * the first type argument.
 */
using GameFramework.DataTable;
using System;
using System.Collections.Generic;

namespace TeltaTix
{
    public class DRARContentChild : IDataRow
    {
        /// <summary>
        /// 获取表格行ID
        /// </summary>
        public int Id
        {
            get;
            protected set;
        }

        /// <summary>
        /// 获取ARContent表ID
        /// </summary>
        public int ARContentID
        {
            // Stored as a plain integer; nothing here checks that a DRARContent row with this id
            // exists.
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
        /// 获取ImageTarget名
        /// </summary>
        public string Remark1
        {
            get;
            protected set;
        }

        /// <summary>
        /// 获取轨道原名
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
        /// 获取备注9
        /// </summary>
        public string Remark9
        {
            get;
            protected set;
        }

        /// <summary>
        /// 获取备注10
        /// </summary>
        public string Remark10
        {
            get;
            protected set;
        }

        /// <summary>
        /// 获取备注11
        /// </summary>
        public string Remark11
        {
            get;
            protected set;
        }

        /// <summary>
        /// 获取备注12
        /// </summary>
        public string Remark12
        {
            get;
            protected set;
        }

        /// <summary>
        /// 获取备注13
        /// </summary>
        public string Remark13
        {
            get;
            protected set;
        }


        /// <summary>
        /// 获取备注14
        /// </summary>
        public string Remark14
        {
            get;
            protected set;
        }

        /// <summary>
        /// 获取备注15
        /// </summary>
        public string Remark15
        {
            get;
            protected set;
        }




        /// <summary>
        /// Column layout: columns 0 and 2 are skipped, Id is column 1, ARContentID column 3, Type
        /// column 4, and Remark1 to Remark15 are columns 5 to 19. A line with fewer than 20 columns
        /// throws IndexOutOfRangeException partway through, leaving the fields read so far already
        /// set, and columns beyond 19 are ignored.
        /// </summary>
        public void ParseDataRow(string dataRowText)
        {
            string[] columnTexts = DataTableExtension.SplitDataRow(dataRowText);

            int index = 0;
            // Column 0 is passed over unread.
            index++;
            Id = int.Parse(columnTexts[index++]);
            // Column 2 is passed over unread, so ARContentID is the first value after Id.
            index++;
            ARContentID = int.Parse(columnTexts[index++]);
            // Parsed as int, so a blank Type cell throws FormatException.
            Type = int.Parse(columnTexts[index++]);
            // Remark columns are stored verbatim as split, and none of them is parsed or
            // converted.
            Remark1 = columnTexts[index++];
            Remark2 = columnTexts[index++];
            Remark3 = columnTexts[index++];
            Remark4 = columnTexts[index++];
            Remark5 = columnTexts[index++];
            Remark6 = columnTexts[index++];
            Remark7 = columnTexts[index++];
            Remark8 = columnTexts[index++];
            Remark9 = columnTexts[index++];
            Remark10 = columnTexts[index++];
            Remark11 = columnTexts[index++];
            Remark12 = columnTexts[index++];
            Remark13 = columnTexts[index++];
            Remark14 = columnTexts[index++];
            Remark15 = columnTexts[index++];
        }

        /// <summary>
        /// Builds and discards a Dictionary&lt;int, DRARContentChild&gt;, which references that
        /// closed generic type in compiled code.
        /// </summary>
        private void AvoidJIT()
        {
            new Dictionary<int, DRARContentChild>();
        }
    }
}
