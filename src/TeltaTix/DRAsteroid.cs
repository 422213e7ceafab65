/*
 * Asteroid row of the framework demo; the survival mode only looks its table up, so the row keeps its Id.
 */
using GameFramework.DataTable;
using System.Collections.Generic;

namespace TeltaTix
{
    public class DRAsteroid : IDataRow
    {
        public int Id
        {
            get;
            protected set;
        }

        public void ParseDataRow(string dataRowText)
        {
            string[] splitedText = dataRowText.SplitDataRow();
            int index = 0;
            index++;
            Id = int.Parse(splitedText[index++]);
        }

        private void AvoidJIT()
        {
            new Dictionary<int, DRAsteroid>();
        }
    }
}
