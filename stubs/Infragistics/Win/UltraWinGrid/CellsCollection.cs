// Stand-in for the third-party UI suite's grid cells of a row: one a column of the band, by column key or position.
using System.Collections.Generic;
using System.Linq;

namespace Infragistics.Win.UltraWinGrid
{
    public class CellsCollection : IEnumerable<UltraGridCell>
    {
        public IEnumerator<UltraGridCell> GetEnumerator() { return row.Band.Columns.Select(Cell).GetEnumerator(); }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }

        readonly UltraGridRow row;
        readonly Dictionary<UltraGridColumn, UltraGridCell> cells = new Dictionary<UltraGridColumn, UltraGridCell>();

        internal CellsCollection(UltraGridRow row) { this.row = row; }

        public UltraGridCell this[string key] { get { return Cell(row.Band.Columns[key]); } }

        public UltraGridCell this[int index] { get { return Cell(row.Band.Columns[index]); } }

        UltraGridCell Cell(UltraGridColumn column)
        {
            UltraGridCell cell;
            if (!cells.TryGetValue(column, out cell))
                cells[column] = cell = new UltraGridCell(row, column);
            return cell;
        }
    }
}
