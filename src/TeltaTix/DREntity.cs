/*
 * Holds one entity row that pairs an id with an asset name, and only ParseDataRow sets these
 * values through private setters.
 */
using GameFramework.DataTable;
using System.Collections.Generic;

namespace TeltaTix
{
    public class DREntity : IDataRow
    {
        /// <summary>
        /// 获取实体编号。
        /// </summary>
        public int Id
        {
            get;
            private set;
        }

        /// <summary>
        /// 获取资源名称。
        /// </summary>
        public string AssetName
        {
            get;
            private set;
        }


        /// <summary>
        /// Id comes from column 1 and AssetName from column 3. Columns 0 and 2 are skipped, and
        /// anything past column 3 is ignored.
        /// </summary>
        public void ParseDataRow(string dataRowText)
        {
            string[] columnTexts = DataTableExtension.SplitDataRow(dataRowText);

            int index = 0;
            index++;
            Id = int.Parse(columnTexts[index++]);
            index++;
            AssetName = columnTexts[index++];
        }

        private void AvoidJIT()
        {
            new Dictionary<int, DREntity>();
        }
    }
}
