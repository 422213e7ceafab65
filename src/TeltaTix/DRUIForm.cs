/*
 * One row of the UIForm data table: the form's prefab name, the UI group it opens in, whether
 * several instances may be open at once, and whether it pauses the forms it covers in its group.
 */
using GameFramework.DataTable;
using System.Collections.Generic;

namespace TeltaTix
{
    /// <summary>
    /// 界面配置表。
    /// </summary>
    public class DRUIForm : IDataRow
    {
        /// <summary>
        /// 获取界面编号。
        /// </summary>
        public int Id
        {
            get;
            protected set;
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
        /// 获取界面组名称。
        /// </summary>
        public string UIGroupName
        {
            get;
            private set;
        }

        /// <summary>
        /// 获取是否允许多个界面实例。
        /// </summary>
        public bool AllowMultiInstance
        {
            get;
            private set;
        }

        /// <summary>
        /// 获取是否暂停被其覆盖的界面。
        /// </summary>
        public bool PauseCoveredUIForm
        {
            get;
            private set;
        }

        public void ParseDataRow(string dataRowText)
        {
            string[] splitedText = dataRowText.SplitDataRow();
            int index = 0;
            index++;
            Id = int.Parse(splitedText[index++]);
            index++;
            AssetName = splitedText[index++];
            UIGroupName = splitedText[index++];
            AllowMultiInstance = bool.Parse(splitedText[index++]);
            PauseCoveredUIForm = bool.Parse(splitedText[index++]);
        }

        private void AvoidJIT()
        {
            new Dictionary<int, DRUIForm>();
        }
    }
}
