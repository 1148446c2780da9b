// Stand-in for the third-party UI suite's grid selection.
namespace Infragistics.Win.UltraWinGrid
{
    public class Selected
    {
        internal Selected(UltraGrid grid) { Rows = new SelectedRowsCollection(grid); }

        public SelectedRowsCollection Rows { get; private set; }
    }
}
