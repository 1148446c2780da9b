// Stand-in for the third-party UI suite's grid selection.
namespace Infragistics.Win.UltraWinGrid
{
    public class Selected
    {
        internal Selected(UltraGrid grid) { Rows = new SelectedRowsCollection(grid); }

        public SelectedRowsCollection Rows { get; private set; }

        /// <summary>The grid selects rows only: no cell is selected on its own.</summary>
        public System.Collections.Generic.IReadOnlyList<UltraGridCell> Cells { get; } = new UltraGridCell[0];
    }
}
