/*
 * Holds one armour row with an id, maximum life and defence, filled from one split text line. Its
 * private setters leave ParseDataRow as the only writer.
 */
using GameFramework.DataTable;
using System.Collections.Generic;

namespace TeltaTix
{
    public class DRArmor : IDataRow
    {
        /// <summary>
        /// 获取防具编号。
        /// </summary>
        public int Id
        {
            get;
            private set;
        }

        /// <summary>
        /// 获取最大生命。
        /// </summary>
        public int MaxHP
        {
            get;
            private set;
        }

        /// <summary>
        /// 获取防御力。
        /// </summary>
        public int Defense
        {
            get;
            private set;
        }

        /// <summary>
        /// Id is read from column 1, MaxHP from column 3 and Defense from column 4, and columns 0
        /// and 2 are skipped. For example, the columns "", "7", "", "120", "15" give Id 7, MaxHP
        /// 120 and Defense 15.
        /// </summary>
        public void ParseDataRow(string dataRowText)
        {
            string[] columnTexts = DataTableExtension.SplitDataRow(dataRowText);

            int index = 0;
            index++;
            Id = int.Parse(columnTexts[index++]);
            index++;
            MaxHP = int.Parse(columnTexts[index++]);
            Defense = int.Parse(columnTexts[index++]);
        }

        private void AvoidJIT()
        {
            new Dictionary<int, DRArmor>();
        }
    }
}
