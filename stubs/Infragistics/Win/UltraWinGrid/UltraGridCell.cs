// Stand-in for the third-party UI suite's grid cell: the value of a column in a bound row, and how it is drawn.
using System.Linq;

namespace Infragistics.Win.UltraWinGrid
{
    public class UltraGridCell
    {
        internal UltraGridCell(UltraGridRow row, UltraGridColumn column)
        {
            Row = row;
            Column = column;
        }

        public UltraGridRow Row { get; private set; }
        public UltraGridColumn Column { get; private set; }
        public Appearance Appearance { get; set; } = new Appearance();
        public Appearance SelectedAppearance { get; set; } = new Appearance();

        /// <summary>A hidden cell is drawn empty.</summary>
        public bool Hidden { get; set; }

        object unbound;

        /// <summary>The row's value of the column's field; a column bound to none (added by code) keeps the cell's own value,
        /// its DefaultCellValue (as the column's DataType) until one is set.</summary>
        public object Value
        {
            get { return Column.Property == null ? unbound ?? (Column.DataType == null || Column.DefaultCellValue == null ? Column.DefaultCellValue : System.Convert.ChangeType(Column.DefaultCellValue, Column.DataType)) : Column.Property.GetValue(Row.ListObject); }
            set
            {
                if (!Row.Grid.OnBeforeCellUpdate(this, value))
                    return;
                try
                {
                    if (Column.Property == null)
                        unbound = value;
                    else
                        Column.Property.SetValue(Row.ListObject, value);
                }
                catch (System.Exception error) when (error is System.FormatException || error is System.ArgumentException || error is System.InvalidCastException)
                {
                    Row.Grid.OnCellDataError(this, error);
                    return;
                }
                var edited = Row.ListObject as System.ComponentModel.IEditableObject;
                if (edited != null)
                    edited.EndEdit();
                DataChanged = true;
                Row.Grid.ShowInEditor(this);
                Row.Grid.OnCellChange(this);
                Row.Grid.OnAfterCellUpdate(this);
            }
        }

        /// <summary>Whether the cell's value has been changed since the row was bound.</summary>
        public bool DataChanged { get; private set; }

        /// <summary>The cell's own list of values (a drop-down grid or value list); null: none.</summary>
        public IValueList ValueList { get; set; }

        /// <summary>How the cell is edited.</summary>
        public ColumnStyle Style { get; set; }

        public object Tag { get; set; }

        /// <summary>Whether the cell can be edited.</summary>
        public Activation Activation { get; set; }

        /// <summary>The cell is as wide as its column.</summary>
        public int Width { get { return Column.Width; } }

        /// <summary>The value as the cell shows it: with a value list (the cell's, else its column's), the display text of its item.</summary>
        public string Text
        {
            get
            {
                IValueList list = ValueList ?? Column.ValueList;
                string value = System.Convert.ToString(Value);
                return list == null ? value : UltraGrid.ListItems(list).Where(i => System.Convert.ToString(i.Key) == value).Select(i => i.Value).DefaultIfEmpty(value).First();
            }
        }

        /// <summary>The band of the cell's column.</summary>
        public UltraGridBand Band { get { return Column.Band ?? Row.Band; } }

        /// <summary>Sets the value and redraws it; the grid's update events are raised only when asked (the flag).</summary>
        public void SetValue(object value, bool fireInitializeRow)
        {
            if (Column.Property == null)
                unbound = value;
            else
                Column.Property.SetValue(Row.ListObject, value);
            var edited = Row.ListObject as System.ComponentModel.IEditableObject;
            if (edited != null)
                edited.EndEdit();
            Row.Grid.Invalidate();
        }

        /// <summary>The active cell is in edit mode once EnterEditMode was performed (its editor open), until it is left.</summary>
        public bool IsInEditMode { get { return Row.Grid.ActiveCell == this && Row.Grid.EditMode; } }

        public bool CanEnterEditMode { get { return Activation == Activation.AllowEdit && Column.CellActivation == Activation.AllowEdit; } }

        public bool Selected
        {
            get { return Row.Grid.Selected.Cells.Contains(this); }
            set
            {
                if (value == Selected || !Row.Grid.OnBeforeSelectChange())
                    return;
                if (!value) Row.Grid.Selected.Cells.Remove(this); else Row.Grid.Selected.Cells.Add(this);
            }
        }

        public bool Activated
        {
            get { return Row.Grid.ActiveCell == this; }
            set { if (value) Row.Grid.ActivateCell(this); else if (Row.Grid.ActiveCell == this) Row.Grid.ActiveCell = null; }
        }

        /// <summary>The cells of the column merged with this one: the adjacent rows the column's evaluator joins.</summary>
        public UltraGridCell[] GetMergedCells()
        {
            var rows = Row.ParentCollection;
            int index = rows.IndexOf(Row), first = index, last = index;
            System.Func<UltraGridRow, UltraGridRow, bool> same = (a, b) => Column.MergedCellEvaluator != null
                && Column.MergedCellEvaluator.ShouldCellsBeMerged(a, b, Column);
            while (first > 0 && same(rows[first - 1], Row)) first--;
            while (last < rows.Count - 1 && same(rows[last + 1], Row)) last++;
            var merged = new UltraGridCell[last - first + 1];
            for (int i = first; i <= last; i++)
                merged[i - first] = rows[i].Cells[Column.Key];
            return merged;
        }

        /// <summary>The element the cell was drawn as last (a new one over no area when not drawn yet).</summary>
        public UIElement GetUIElement() { return Row.Grid.CellElement(this) ?? new CellUIElement(null, this); }

        int selStart, selLength;

        /// <summary>The edited text's selection: the text box's while the cell is edited in one.</summary>
        public int SelStart
        {
            get { return Row.Grid.TextEditor(this)?.SelectionStart ?? selStart; }
            set { selStart = value; var box = Row.Grid.TextEditor(this); if (box != null) box.SelectionStart = value; }
        }
        public int SelLength
        {
            get { return Row.Grid.TextEditor(this)?.SelectionLength ?? selLength; }
            set { selLength = value; var box = Row.Grid.TextEditor(this); if (box != null) box.SelectionLength = value; }
        }
        public string SelText { get { return Text.Substring(System.Math.Min(SelStart, Text.Length), System.Math.Max(0, System.Math.Min(SelLength, Text.Length - SelStart))); } }

        /// <summary>The editor the cell is edited with.</summary>
        public EmbeddableEditorBase EditorResolved { get { return Column.Format != null && Column.Format.Length > 0 ? new EditorWithMask(this) : new EmbeddableEditorBase(this); } }
    }
}
