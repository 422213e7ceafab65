/*
 * Splits one line of a data-table text file into its tab-separated columns; the rows read the
 * columns by position.
 */
namespace TeltaTix
{
    public static class DataTableExtension
    {
        private static readonly string[] ColumnSplit = new string[] { "\t" };

        public static string[] SplitDataRow(this string dataRowText)
        {
            return dataRowText.Split(ColumnSplit, System.StringSplitOptions.None);
        }
    }
}
