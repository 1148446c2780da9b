// Stand-in for the third-party UI suite's data source columns.
using System.Collections.Generic;

namespace Infragistics.Win.UltraWinDataSource
{
    public class UltraDataColumnsCollection : List<UltraDataColumn>
    {
        public void AddRange(object[] columns)
        {
            foreach (UltraDataColumn column in columns)
                Add(column);
        }
    }
}
