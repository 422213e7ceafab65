/*
 * Holds one market map row: its AR or VR type, the names of the floor plan sprite, anchor image
 * group and Vuforia data, a description, size, overlay rate, search panel flag and rotation angle.
 * ParseDataRow fills all thirteen values from one split text line by fixed position. It parses the
 * numbers and keeps the names as raw text.
 */
using GameFramework.DataTable;
using System.Collections.Generic;
using System.Globalization;

namespace TeltaTix
{
    public class DRMarketMap : IDataRow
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
        /// 获取类型(1为AR，2为VR)
        /// </summary>
        public int MapType
        {
            get;
            protected set;
        }

        //获取地图名字
        public string MapName
        {
            get;
            protected set;
        }

        //获取地图平面图
        public string MapSprite
        {
            get;
            protected set;
        }

        //获取对应的canvas中AnchorImageGroup下的名字
        public string AnchorImageGroupName
        {
            get;
            protected set;
        }

        //获取默认扫描模式是AR还是VR
        public int DefaultMode
        {
            // Stored as any integer; nothing here ties it to MapType's codes.
            get;
            protected set;
        }

        //获取对应的Vuforia资源名
        public string VuforiaDataName
        {
            get;
            protected set;
        }

        //获取建筑描述 
        public string MapInfo
        {
            get;
            protected set;
        }

        /// <summary>
        /// 获取地图宽度
        /// </summary>
        public int MapWidth
        {
            get;
            protected set;
        }

        /// <summary>
        /// 获取地图高度
        /// </summary>
        public int MapHeight
        {
            get;
            protected set;
        }

        /// <summary>
        /// 获取覆盖层比率
        /// </summary>
        public float MapRate
        {
            get;
            protected set;

        }

        /// <summary>
        /// 获取是否能在搜索框显示(=1显示)
        /// </summary>
        public int ShowInPanel
        {
            get;
            protected set;
        }

        /// <summary>
        /// 获取需转动的角度
        /// </summary>
        public float MapAngle
        {
            get;
            protected set;
        }

        /// <summary>
        /// Columns 0 and 2 are skipped, Id is column 1, MapType column 3, MapName to
        /// AnchorImageGroupName columns 4 to 6, DefaultMode 7, VuforiaDataName 8, MapInfo 9,
        /// MapWidth and MapHeight 10 and 11, MapRate 12, ShowInPanel 13 and MapAngle 14. A line
        /// therefore needs at least fifteen columns.
        /// </summary>
        public void ParseDataRow(string dataRowText)
        {
            string[] columnTexts = DataTableExtension.SplitDataRow(dataRowText);

            int index = 0;
            index++;
            Id = int.Parse(columnTexts[index++]);
            index++;
            MapType = int.Parse(columnTexts[index++]);
            MapName = columnTexts[index++];
            MapSprite = columnTexts[index++];
            AnchorImageGroupName = columnTexts[index++];
            DefaultMode = int.Parse(columnTexts[index++]);
            VuforiaDataName = columnTexts[index++];
            MapInfo = columnTexts[index++];
            // Width and height must be whole numbers, so a cell such as "1024.0" throws
            // FormatException.
            MapWidth = int.Parse(columnTexts[index++]);
            MapHeight = int.Parse(columnTexts[index++]);
            // float.Parse uses the invariant culture, so "0.5" reads the same under a culture with
            // a comma decimal separator, and MapAngle below does the same.
            MapRate = float.Parse(columnTexts[index++], CultureInfo.InvariantCulture);
            ShowInPanel = int.Parse(columnTexts[index++]);
            MapAngle = float.Parse(columnTexts[index++], CultureInfo.InvariantCulture);
        }

        private void AvoidJIT()
        {
            new Dictionary<int, DRMarketMap>();
        }

    }
}
