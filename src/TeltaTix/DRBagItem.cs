/*
 * Holds one bag item row: names, text, image paths, a type, flags, synthesis requirements, the
 * market it belongs to and a synthesis date window. ParseDataRow fills all sixteen values from one
 * split text line by fixed position. Flags are plain integers and dates stay as unparsed strings,
 * so any meaning is left to the code that reads them.
 */
using GameFramework.DataTable;
using System.Collections.Generic;

namespace TeltaTix
{
    public class DRBagItem : IDataRow
    {
        /// <summary>
        /// 获取道具编号
        /// </summary>
        public int Id
        {
            get;
            protected set;
        }

        /// <summary>
        /// 获取道具名称。
        /// </summary>
        public string PropsName
        {
            get;
            protected set;
        }

        /// <summary>
        /// 获取道具介绍。
        /// </summary>
        public string PropsDescribe
        {
            get;
            protected set;
        }

        /// <summary>
        /// 获取道具使用说明。
        /// </summary>
        public string PropsIntro
        {
            get;
            protected set;
        }

        /// <summary>
        /// 获取显示图片路径。
        /// </summary>
        public string IconPath
        {
            get;
            protected set;
        }

        /// <summary>
        /// 获取图片全路径。
        /// </summary>
        public string ImgPath
        {
            get;
            protected set;
        }

        /// <summary>
        /// 获取类型（1、功能道具；2、植物；3、卡片）
        /// </summary>
        public int PropsType
        {
            get;
            protected set;
        }

        /// <summary>
        /// 获取是否为唯一
        /// </summary>
        public int IsUnique
        {
            // Stored as any integer; nothing limits it to 0 or 1.
            get;
            protected set;
        }

        /// <summary>
        /// 获取是否为消耗
        /// </summary>
        public int IsConsume
        {
            get;
            protected set;
        }

        /// <summary>
        /// 获取使用后是否为删除(=1为删除，=0为状态更改)
        /// </summary>
        public int IsCharge
        {
            get;
            protected set;
        }

        /// <summary>
        /// 获取合成所需道具
        /// </summary>
        public int SynthesisProps
        {
            get;
            protected set;
        }

        /// <summary>
        /// 获取合成所需道具数量
        /// </summary>
        public int SynthesisNum
        {
            get;
            protected set;
        }

        /// <summary>
        /// 获取对应market表编号
        /// </summary>
        public int MarketId
        {
            get;
            protected set;
        }

        /// <summary>
        /// 获取合成活动开始时间
        /// </summary>
        public string StartDate
        {
            get;
            protected set;
        }

        /// <summary>
        /// 获取合成活动结束时间
        /// </summary>
        public string FinishDate
        {
            get;
            protected set;
        }

        /// <summary>
        /// 获取合成是否在日期内(1=是，0=否)
        /// </summary>
        public int InDate
        {
            get;
            protected set;
        }

        /// <summary>
        /// Columns 0 and 2 are skipped, Id is column 1, PropsName to ImgPath are columns 3 to 7,
        /// PropsType to MarketId are columns 8 to 14, StartDate and FinishDate are 15 and 16, and
        /// InDate is 17. A line needs at least 18 columns, and any blank integer cell throws
        /// FormatException.
        /// </summary>
        public void ParseDataRow(string dataRowText)
        {
            string[] columnTexts = DataTableExtension.SplitDataRow(dataRowText);

            int index = 0;
            // Column 0 is not read.
            index++;
            Id = int.Parse(columnTexts[index++]);
            // Column 2 is not read, so PropsName starts at column 3.
            index++;
            PropsName= columnTexts[index++];
            PropsDescribe = columnTexts[index++];
            PropsIntro = columnTexts[index++];
            IconPath = columnTexts[index++];
            ImgPath = columnTexts[index++];
            PropsType = int.Parse(columnTexts[index++]);
            IsUnique = int.Parse(columnTexts[index++]);
            IsConsume = int.Parse(columnTexts[index++]);
            IsCharge = int.Parse(columnTexts[index++]);
            SynthesisProps = int.Parse(columnTexts[index++]);
            SynthesisNum = int.Parse(columnTexts[index++]);
            MarketId = int.Parse(columnTexts[index++]);
            // Dates are copied as text; nothing here parses them or compares them with the current
            // time.
            StartDate = columnTexts[index++];
            FinishDate = columnTexts[index++];
            // InDate is taken from the table as written and is not worked out from StartDate and
            // FinishDate.
            InDate = int.Parse(columnTexts[index++]);

        }

        /// <summary>
        /// Builds and discards a Dictionary&lt;int, DRBagItem&gt;, which references that closed
        /// generic type in compiled code.
        /// </summary>
        private void AvoidJIT()
        {
            new Dictionary<int, DRBagItem>();
        }
    }
}
