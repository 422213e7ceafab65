/*
 * Aircraft row of the framework demo: the death effect and death sound ids of one aircraft type.
 */
using GameFramework.DataTable;
using System.Collections.Generic;

namespace TeltaTix
{
    public class DRAircraft : IDataRow
    {
        public int Id
        {
            get;
            protected set;
        }

        public int DeadEffectId
        {
            get;
            private set;
        }

        public int DeadSoundId
        {
            get;
            private set;
        }

        public void ParseDataRow(string dataRowText)
        {
            string[] splitedText = dataRowText.SplitDataRow();
            int index = 0;
            // Columns are read by position: column 0 is skipped, 1 is Id, 2 is skipped, 3 is the
            // effect id and 4 the sound id; a row split into ["", "7", "Jet", "12", "30"] gives Id
            // 7, DeadEffectId 12, DeadSoundId 30.
            index++;
            // int.Parse throws on a non-numeric cell, and a row with fewer than five columns
            // throws IndexOutOfRangeException.
            Id = int.Parse(splitedText[index++]);
            index++;
            DeadEffectId = int.Parse(splitedText[index++]);
            DeadSoundId = int.Parse(splitedText[index++]);
        }

        private void AvoidJIT()
        {
            new Dictionary<int, DRAircraft>();
        }
    }
}
