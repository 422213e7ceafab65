/*
 * Holds one point on a market map: the market it belongs to, a name, integer x, y and z
 * coordinates, and a type code. ParseDataRow fills it from one split text line by fixed position.
 */
using GameFramework.DataTable;
using System;
using System.Collections.Generic;

namespace TeltaTix
{
    public class DRMarketAimPlace : IDataRow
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
        /// 获取和market表的编号
        /// </summary>
        public int MarketId
        {
            get;
            protected set;
        }

        /// <summary>
        /// 获取点位名
        /// </summary>
        public string PlaceName
        {
            get;
            protected set;
        }

        /// <summary>
        /// 获取x坐标
        /// </summary>
        public int PosX
        {
            get;
            protected set;
        }

        /// <summary>
        /// 获取y坐标
        /// </summary>
        public int PosY
        {
            get;
            protected set;
        }

        /// <summary>
        /// 获取z坐标
        /// </summary>
        public int PosZ
        {
            get;
            protected set;
        }


        /// <summary>
        /// 获取类型(=0障碍物，=1目的地)
        /// </summary>
        public int Type
        {
            // Any integer is stored, and values other than the two listed are kept without any
            // check.
            get;
            protected set;
        }


        /// <summary>
        /// Columns 0 and 2 are skipped, Id is column 1, MarketId column 3, PlaceName column 4, PosX
        /// to PosZ are columns 5 to 7 and Type is column 8, so a line needs at least nine columns.
        /// </summary>
        public void ParseDataRow(string dataRowText)
        {
            string[] columnTexts = DataTableExtension.SplitDataRow(dataRowText);

            int index = 0;
            index++;
            Id = int.Parse(columnTexts[index++]);
            index++;
            MarketId = int.Parse(columnTexts[index++]);
            PlaceName = columnTexts[index++];
            // Coordinates must be whole numbers; a cell such as "3.5" throws FormatException.
            PosX = int.Parse(columnTexts[index++]);
            PosY = int.Parse(columnTexts[index++]);
            PosZ = int.Parse(columnTexts[index++]);
            Type = int.Parse(columnTexts[index++]);




        }

        private void AvoidJIT()
        {
            new Dictionary<int, DRMarketAimPlace>();
        }
    }
}
