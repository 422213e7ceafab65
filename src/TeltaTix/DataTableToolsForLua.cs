/*
 * Gives scripts two generic read helpers over the loaded data tables: one copies every row of a
 * table into a list, the other fetches one row by id.
 */
using GameFramework.DataTable;
using System;
using System.Collections.Generic;

namespace TeltaTix
{
    //工具类，该工具类汇总了所有DataTable下的一些读取操作。供lua使用
    public static class DataTableToolsForLua 
    {
        /// <summary>
        /// 获取DataTable下的所有行
        /// </summary>
        public static List<IDataRow> GetMapBoxTables<T1>(T1 p1) where T1 : IDataRow
        {
            // p1 is never read; it only fixes T1.
            List<IDataRow> list = new List<IDataRow>();
            IDataTable<T1> dataTable = TeltaTix.GameEntry.DataTable.GetDataTable<T1>();
            foreach (T1 drMapTable in dataTable)
            {
                list.Add(drMapTable);
            }
            return list;
        }


        public static IDataRow GetMapBoxTableRow<T1,T2>(T1 p1, T2 p2) where T1 : IDataRow where T2 : IComparable
        {
            IDataTable<T1> dataTable = TeltaTix.GameEntry.DataTable.GetDataTable<T1>();
            // Convert.ToInt32 accepts numeric strings or numbers, and throws on other text or on
            // values outside the int range.
            return dataTable.GetDataRow(Convert.ToInt32(p2));
        }
    }
}
