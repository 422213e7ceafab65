/*
 * Describes one placed content box on a market's AR map, filled from a single data-table row.
 * ParseDataRow is the only code here that writes the properties. It splits the row, skips the
 * leading field and the field after Id, then reads every later field strictly by position into the
 * protected-set properties. Integer and float fields go through int.Parse and float.Parse, so one
 * malformed cell makes the whole row throw rather than take a default. Position, scale and angle
 * are kept twice, as the general values and as the Android values, along with a separate model
 * offset and a camera mode.
 */
using GameFramework;
using GameFramework.DataTable;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

//此文件为自动生成，如需修改请自行添加代码
namespace TeltaTix
{
    /// <summary>
    /// 实景地图表盒子
    /// </summary>
    public class DRMarketMapBox : IDataRow
    {
           
        public DRMarketMapBox()
        {
        }

        /// <summary>
        /// 获取位置Id
        /// </summary>
        public int Id
        {
            get;
            protected set;
        }

        /// <summary>
        /// 活动ID
        /// </summary>
        public int MarketId
        {
            get;
            protected set;
        }

        /// <summary>
        /// 盒子名称
        /// </summary>
        public string BoxName
        {
            get;
            protected set;
        }

        /// <summary>
        /// 展示类型
        /// </summary>
        public int TypeId
        {
            get;
            protected set;
        }

        /// <summary>
        /// AR内容ID
        /// </summary>
        public int ARContentGroupID
        {
            get;
            protected set;
        }

        /// <summary>
        /// 模型展示资源Prefab
        /// </summary>
        public string ModelShow
        {
            get;
            protected set;
        }

        /// <summary>
        /// 标题
        /// </summary>
        public string Title
        {
            get;
            protected set;
        }

        /// <summary>
        /// 类型名称
        /// </summary>
        public string TypeName
        {
            get;
            protected set;
        }

        /// <summary>
        /// 位置X
        /// </summary>
        public int PosX
        {
            get;
            protected set;
        }

        /// <summary>
        /// 位置Y
        /// </summary>
        public int PosY
        {
            get;
            protected set;
        }

        /// <summary>
        /// 位置Z
        /// </summary>
        public int PosZ
        {
            get;
            protected set;
        }

        /// <summary>
        /// 缩放值
        /// </summary>
        public float Scale
        {
            get;
            protected set;
        }

        /// <summary>
        /// 角度
        /// </summary>
        public int Angle
        {
            get;
            protected set;
        }

        /// <summary>
        /// 触发距离(米)
        /// </summary>
        public float ShowLenth
        {
            get;
            protected set;
        }

        /// <summary>
        /// 父图片名称
        /// </summary>
        public string ParentImageName
        {
            get;
            protected set;
        }

        /// <summary>
        /// 安卓位置X
        /// </summary>
        public float AndroidPosX
        {
            get;
            protected set;
        }

        /// <summary>
        /// 安卓位置Y
        /// </summary>
        public float AndroidPosY
        {
            get;
            protected set;
        }

        /// <summary>
        /// 安卓位置Z
        /// </summary>
        public float AndroidPosZ
        {
            get;
            protected set;
        }

        /// <summary>
        /// 安卓缩放值
        /// </summary>
        public float AndroidScale
        {
            get;
            protected set;
        }

        /// <summary>
        /// 安卓角度
        /// </summary>
        public int AndroidAngle
        {
            get;
            protected set;
        }

        /// <summary>
        /// 模型位置X
        /// </summary>
        public float ModelX
        {
            get;
            protected set;
        }

        /// <summary>
        /// 模型位置Y
        /// </summary>
        public float ModelY
        {
            get;
            protected set;
        }

        /// <summary>
        /// 模型位置Z
        /// </summary>
        public float ModelZ
        {
            get;
            protected set;
        }

        /// <summary>
        /// 相机模式
        /// </summary>
        public int InCamera
        {
            get;
            protected set;
        }

        /// <summary>
        /// Fills every property in a fixed field order: field 0 is skipped, Id is at 1, field 2 is
        /// skipped, MarketId is at 3, then BoxName through InCamera are at 4 to 25. A row therefore
        /// needs at least 26 fields. With fewer, the array access throws IndexOutOfRangeException,
        /// and any fields past 25 are ignored. Reordering or inserting a column in the table means
        /// reordering these lines to match.
        /// </summary>
        public void ParseDataRow(string dataRowText)
        {
            string[] splitedText = dataRowText.SplitDataRow();
            int index = 0;
            // Skips field 0, so Id comes from field 1.
            index++;
            Id = int.Parse(splitedText[index++]);
            // Skips field 2; MarketId is read from field 3.
            index++;
            MarketId = int.Parse(splitedText[index++]);
            BoxName = splitedText[index++];
            // Text fields are stored as given, empty ones included; numeric fields throw
            // FormatException on empty or non-numeric text.
            TypeId = int.Parse(splitedText[index++]);
            ARContentGroupID = int.Parse(splitedText[index++]);
            ModelShow = splitedText[index++];
            Title = splitedText[index++];
            TypeName = splitedText[index++];
            // PosX, PosY, PosZ and Angle are parsed as int, so a cell such as 1.5 throws here,
            // while the Android and model values below are floats and accept decimals.
            PosX = int.Parse(splitedText[index++]);
            PosY = int.Parse(splitedText[index++]);
            PosZ = int.Parse(splitedText[index++]);
            // Scale and ShowLenth use float.Parse with the invariant culture, so the table's
            // decimal point reads the same under every device culture.
            Scale = float.Parse(splitedText[index++], CultureInfo.InvariantCulture);
            Angle = int.Parse(splitedText[index++]);
            ShowLenth = float.Parse(splitedText[index++], CultureInfo.InvariantCulture);
            ParentImageName = splitedText[index++];
            AndroidPosX = float.Parse(splitedText[index++], CultureInfo.InvariantCulture);
            AndroidPosY = float.Parse(splitedText[index++], CultureInfo.InvariantCulture);
            AndroidPosZ = float.Parse(splitedText[index++], CultureInfo.InvariantCulture);
            AndroidScale = float.Parse(splitedText[index++], CultureInfo.InvariantCulture);
            AndroidAngle = int.Parse(splitedText[index++]);
            ModelX = float.Parse(splitedText[index++], CultureInfo.InvariantCulture);
            ModelY = float.Parse(splitedText[index++], CultureInfo.InvariantCulture);
            ModelZ = float.Parse(splitedText[index++], CultureInfo.InvariantCulture);
            // InCamera is the last field read, at index 25.
            InCamera = int.Parse(splitedText[index++]);
        }

        private void AvoidJIT()
        {
            new Dictionary<int, DRMarketMapBox>();
        }
    }
}
