// Stand-in for the third-party UI suite's column filters of a grid band, one a column key.
using System.Collections.Generic;
using System.Linq;

namespace Infragistics.Win.UltraWinGrid
{
    public class ColumnFiltersCollection
    {
        readonly UltraGridBand band;
        readonly Dictionary<string, ColumnFilter> filters = new Dictionary<string, ColumnFilter>();

        internal ColumnFiltersCollection(UltraGridBand band) { this.band = band; }

        public ColumnFilter this[string key]
        {
            get
            {
                ColumnFilter filter;
                if (!filters.TryGetValue(key, out filter))
                    filters.Add(key, filter = new ColumnFilter(band, key));
                return filter;
            }
        }

        /// <summary>Whether a row's cells pass every column's conditions.</summary>
        internal bool Passes(UltraGridRow row)
        {
            return filters.Values.All(f => !band.Columns.Contains(f.Key) || f.FilterConditions.Passes(row.Cells[f.Key].Value));
        }
    }
}
