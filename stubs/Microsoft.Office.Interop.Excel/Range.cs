// Stand-in for a cell range of the spreadsheet program: the sheet's cells, one cell (by one-based row and column) with
// its text, and the last cell that holds a value.
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Office.Interop.Excel
{
    public class Range
    {
        readonly List<List<string>> rows;

        internal Range(List<List<string>> rows, int row, int column)
        {
            this.rows = rows;
            Row = row;
            Column = column;
        }

        public int Row { get; private set; }

        public int Column { get; private set; }

        /// <summary>The cell's shown text (empty outside the used cells).</summary>
        public object Text
        {
            get { return Row > 0 && Row <= rows.Count && Column > 0 && Column <= rows[Row - 1].Count ? rows[Row - 1][Column - 1] : string.Empty; }
        }

        public object this[object RowIndex, object ColumnIndex]
        {
            get { return new Range(rows, (int)RowIndex, (int)ColumnIndex); }
        }

        public Range SpecialCells(XlCellType Type, object Value)
        {
            return new Range(rows, rows.Count, rows.Count == 0 ? 0 : rows.Max(r => r.Count));
        }
    }
}
