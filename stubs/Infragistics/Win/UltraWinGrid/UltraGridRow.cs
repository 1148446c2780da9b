// Stand-in for the third-party UI suite's grid row: one item of the bound list (ListObject), its cells and appearance,
// whether it is selected or the active row.
namespace Infragistics.Win.UltraWinGrid
{
    public class UltraGridRow
    {
        readonly UltraGrid grid;

        internal UltraGridRow(UltraGrid grid, object listObject)
        {
            this.grid = grid;
            ListObject = listObject;
            Cells = new CellsCollection(this);
        }

        public object ListObject { get; private set; }
        public CellsCollection Cells { get; private set; }
        public Appearance Appearance { get; set; } = new Appearance();
        public UltraGridBand Band { get { return grid.Rows.Band; } }
        public int Index { get { return grid.Rows.IndexOf(this); } }

        public bool Selected
        {
            get { return grid.Selected.Rows.Contains(this); }
            set
            {
                if (value)
                    grid.Selected.Rows.Add(this);
                else
                    grid.Selected.Rows.Remove(this);
            }
        }

        public bool Activated
        {
            get { return grid.ActiveRow == this; }
            set { grid.ActiveRow = value ? this : null; }
        }
    }
}
