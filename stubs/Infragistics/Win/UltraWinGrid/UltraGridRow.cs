// Stand-in for the third-party UI suite's grid row: one item of the bound list (ListObject), its cells and appearance,
// whether it is selected or the active row; deleting it removes its item.
namespace Infragistics.Win.UltraWinGrid
{
    public class UltraGridRow : Infragistics.Shared.ISelectableItem
    {
        readonly UltraGrid grid;

        internal UltraGridRow(UltraGrid grid, object listObject)
        {
            this.grid = grid;
            ListObject = listObject;
            Cells = new CellsCollection(this);
            Appearance.Changed = grid.UpdateView;
        }

        public object ListObject { get; private set; }
        public CellsCollection Cells { get; private set; }
        public Appearance Appearance { get; set; } = new Appearance();
        public UltraGridBand Band { get { return grid.Rows.Band; } }
        public int Index { get { return grid.Rows.IndexOf(this); } }
        public Activation Activation { get; set; }
        public string ToolTipText { get; set; }

        /// <summary>Whether the row is left out of the rows shown (a drop-down's list).</summary>
        public bool Hidden { get; set; }

        /// <summary>A row can be selected unless it is disabled.</summary>
        public bool IsSelectable { get { return Activation != Activation.Disabled; } }

        /// <summary>The row's item's place in the bound list (-1: no longer in it).</summary>
        /// <summary>The row's place among the shown rows.</summary>
        public int VisibleIndex { get { return grid.Rows.IndexOf(this); } }

        public int ListIndex { get { return grid.BoundList == null ? -1 : grid.BoundList.IndexOf(ListObject); } }

        /// <summary>Removes the row and its item from the bound list, unless a BeforeRowsDeleted handler cancels.</summary>
        public bool Delete(bool displayPrompt)
        {
            if (!grid.RaiseBeforeRowsDeleted(new[] { this }, displayPrompt))
                return false;
            if (grid.BoundList != null && grid.BoundList.Contains(ListObject))
                grid.BoundList.Remove(ListObject);
            grid.Selected.Rows.Remove(this);
            if (grid.ActiveRow == this)
                grid.ActiveRow = null;
            grid.Rows.Items.Remove(this);
            return true;
        }

        /// <summary>Removes the row and its item (the user is asked first in the real grid).</summary>
        public bool Delete() { return Delete(true); }

        /// <summary>Commits a pending edit of the row's item to the bound list.</summary>
        public bool Update()
        {
            if (!grid.OnBeforeRowUpdate(this))
                return false;
            var edited = ListObject as System.ComponentModel.IEditableObject;
            if (edited != null)
                edited.EndEdit();
            return true;
        }

        internal UltraGrid Grid { get { return grid; } }

        public void Activate()
        {
            grid.ActiveRow = this;
        }

        /// <summary>The rows this row is one of.</summary>
        public RowsCollection ParentCollection { get { return grid.Rows; } }

        /// <summary>The grid binds flat lists: a row has no child rows.</summary>
        public UltraGridRow GetChild(ChildRow child) { return null; }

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

        /// <summary>The grid binds flat lists: no row has child rows or a parent row.</summary>
        public bool HasChild() { return false; }
        public ChildBandsCollection ChildBands { get; } = new ChildBandsCollection();
        public UltraGridRow ParentRow { get { return null; } }

        /// <summary>Whether the row shows its child rows.</summary>
        public bool IsExpanded { get; set; }
        public void ExpandAll() { IsExpanded = true; }
        public void CollapseAll() { IsExpanded = false; }
    }
}
