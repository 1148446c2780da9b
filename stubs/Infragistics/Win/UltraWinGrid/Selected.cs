// Stand-in for the third-party UI suite's grid selection.
namespace Infragistics.Win.UltraWinGrid
{
    public class Selected
    {
        internal Selected(UltraGrid grid) { Rows = new SelectedRowsCollection(grid); }

        public SelectedRowsCollection Rows { get; private set; }

        /// <summary>The cells selected on their own (by code, or a click on a cell whose click action is CellSelect).</summary>
        public System.Collections.Generic.List<UltraGridCell> Cells { get; } = new System.Collections.Generic.List<UltraGridCell>();
    }
}
