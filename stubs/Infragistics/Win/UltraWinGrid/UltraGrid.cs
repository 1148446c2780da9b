// Stand-in for the third-party UI suite's data grid: a WinForms control bound to a list (DataSource + DataBind) that
// keeps one row a list item in step with the list (a list of plain values: one column "Value"), shows the band's visible
// columns with a header (unless the band hides them) and row selectors (unless turned off), acts on a click as the cell's
// click action says (selects the row or the cell, toggles a check box or edits the cell in a text box or a drop-down of its
// value list), raises the selection, activation and double-click events and deletes the selected rows (also on Delete); it hands the header
// and cell elements it draws to a creation filter (check boxes), merges cells by the columns' evaluators and shows a row's
// tool tip text over the row.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
    public class UltraGrid : ScrollableControl, ISupportInitialize
    {
        IList list;

        /// <summary>The list the grid is bound to.</summary>
        internal IList BoundList { get { return list; } }
        UltraGridRow activeRow;
        /// <summary>The rows of the bound list's items as the last binding made them, those filtered out too.</summary>
        List<UltraGridRow> made = new List<UltraGridRow>();

        public UltraGrid()
        {
            DisplayLayout = new UltraGridLayout { Grid = this };
            // A grid has its first band before it is bound (its columns come with the binding).
            DisplayLayout.Bands.Add(new UltraGridBand("Band 0", -1) { Grid = this });
            Rows = new RowsCollection(this);
            Selected = new Selected(this);
            DisplayLayout.UIElement = new UltraGridUIElement(this);
            ActiveRowScrollRegion = new RowScrollRegion(this);
            AutoScroll = true;
            DoubleBuffered = true;
            BackColor = SystemColors.Window;
        }

        public event AfterSelectChangeEventHandler AfterSelectChange;
        /// <summary>Raised before the selected rows are deleted; cancelling keeps them.</summary>
        public event BeforeRowsDeletedEventHandler BeforeRowsDeleted;
        public event DoubleClickRowEventHandler DoubleClickRow;
        public event EventHandler AfterRowActivate;
        /// <summary>Raised when a drop-down cell's list closes.</summary>
        public event CellEventHandler AfterCellListCloseUp;

        /// <summary>Raised when a cell has been made the active cell.</summary>
        public event EventHandler AfterCellActivate;
        /// <summary>Raised after a cell's value has been changed.</summary>
        public event CellEventHandler AfterCellUpdate;
        /// <summary>Raised when the button of an edit-button cell is clicked.</summary>
        public event CellEventHandler ClickCellButton;

        /// <summary>Raised for each row made for a list item.</summary>
        public event InitializeRowEventHandler InitializeRow;
        /// <summary>Raised before a cell takes a new value; cancelling keeps the old one.</summary>
        public event BeforeCellUpdateEventHandler BeforeCellUpdate;
        /// <summary>Raised when a cell's field refuses a value, then (unless the handler says not to) Error.</summary>
        public event CellDataErrorEventHandler CellDataError;
        public event ErrorEventHandler Error;
        /// <summary>Raised before a row's pending edit is committed; cancelling keeps it pending.</summary>
        public event CancelableRowEventHandler BeforeRowUpdate;
        /// <summary>Raised after the selected rows were deleted.</summary>
        public event EventHandler AfterRowsDeleted;
        /// <summary>Raised before the grid scrolls sideways.</summary>
        public event BeforeColRegionScrollEventHandler BeforeColRegionScroll;
        /// <summary>Raised when the user has moved or sized a column (the grid offers neither: never raised).</summary>
        public event AfterColPosChangedEventHandler AfterColPosChanged;
        /// <summary>Raised when the EnterEditMode action is performed; cancelling refuses it.</summary>
        public event CancelEventHandler BeforeEnterEditMode;
        /// <summary>Raised when a row was added through the grid's add row (the grid has none: never raised).</summary>
        public event RowEventHandler AfterRowInsert;
        /// <summary>Raised before a cell's drop-down list opens.</summary>
        public event CancelableCellEventHandler BeforeCellListDropDown;
        /// <summary>Raised when an item of a cell's list is chosen.</summary>
        public event CellEventHandler CellListSelect;
        /// <summary>Raised when the ExitEditMode action ends editing.</summary>
        public event EventHandler AfterExitEditMode;
        /// <summary>Raised before cells are selected or unselected; cancelling keeps the selection.</summary>
        public event BeforeSelectChangeEventHandler BeforeSelectChange;
        /// <summary>Raised when the user has changed a column filter (the grid offers no filter UI: never raised).</summary>
        public event AfterRowFilterChangedEventHandler AfterRowFilterChanged;

        public ColScrollRegion ActiveColScrollRegion { get { return new ColScrollRegion(this); } }

        internal void ScrollTo(int x)
        {
            var before = new BeforeColRegionScrollEventArgs(new ColScrollRegion(x));
            BeforeColRegionScroll?.Invoke(this, before);
            if (!before.Cancel)
                AutoScrollPosition = new Point(x, -AutoScrollPosition.Y);
        }

        internal bool OnBeforeCellUpdate(UltraGridCell cell, object value)
        {
            var before = new BeforeCellUpdateEventArgs(cell, value);
            BeforeCellUpdate?.Invoke(this, before);
            return !before.Cancel;
        }

        internal void OnCellDataError(UltraGridCell cell, Exception error)
        {
            var data = new CellDataErrorEventArgs(cell);
            CellDataError?.Invoke(this, data);
            if (!data.RaiseErrorEvent)
                return;
            var report = new ErrorEventArgs(error.Message, new DataErrorInfo(cell));
            Error?.Invoke(this, report);
            if (!report.Cancel)
                MessageBox.Show(this, error.Message);
        }

        internal bool OnBeforeRowUpdate(UltraGridRow row)
        {
            var before = new CancelableRowEventArgs(row);
            BeforeRowUpdate?.Invoke(this, before);
            return !before.Cancel;
        }

        void OnInitializeRow(UltraGridRow row)
        {
            InitializeRow?.Invoke(this, new InitializeRowEventArgs(row));
        }

        public DefaultableBoolean UseFlatMode { get; set; }
        public DefaultableBoolean UseOsThemes { get; set; }

        internal void OnAfterCellUpdate(UltraGridCell cell)
        {
            if (AfterCellUpdate != null)
                AfterCellUpdate(this, new CellEventArgs(cell));
        }

        /// <summary>Makes a cell the active cell (as a click on it does) and raises AfterCellActivate.</summary>
        public void ActivateCell(UltraGridCell cell)
        {
            ActiveCell = cell;
            if (AfterCellActivate != null)
                AfterCellActivate(this, EventArgs.Empty);
        }

        /// <summary>Clicks the button of a cell, as the user does.</summary>
        public void PerformCellButtonClick(UltraGridCell cell)
        {
            if (ClickCellButton != null)
                ClickCellButton(this, new CellEventArgs(cell));
        }

        /// <summary>Performs a keyboard action: NextRow and PrevRow move the active row, AboveCell and BelowCell the active cell;
        /// EnterEditMode asks BeforeEnterEditMode (cells are edited through their Value) and ExitEditMode ends it;
        /// CopySelectionToClipboard copies the selected (or active) rows' shown cells as tab-separated text.</summary>
        public bool PerformAction(UltraGridAction action)
        {
            if (action == UltraGridAction.EnterEditMode)
            {
                if (editor != null)
                    return true;
                var before = new CancelEventArgs();
                BeforeEnterEditMode?.Invoke(this, before);
                EditMode = !before.Cancel;
                if (EditMode && ActiveCell != null && ActiveCell.CanEnterEditMode)
                    OpenEditor(ActiveCell);
                return !before.Cancel;
            }
            if (action == UltraGridAction.ExitEditMode)
            {
                if (editor != null)
                    CloseEditor(true);
                else
                {
                    EditMode = false;
                    AfterExitEditMode?.Invoke(this, EventArgs.Empty);
                }
                return true;
            }
            if (action == UltraGridAction.Copy || action == UltraGridAction.Cut)
            {
                // the selected cells (else the active one) as tab-separated lines; Cut empties them
                var cells = Selected.Cells.Count > 0 ? Selected.Cells.ToList() : ActiveCell == null ? new List<UltraGridCell>() : new List<UltraGridCell> { ActiveCell };
                if (cells.Count == 0)
                    return false;
                Clipboard.SetText(string.Join("\r\n", cells.GroupBy(c => c.Row.Index).OrderBy(g => g.Key).Select(g => string.Join("\t", g.Select(c => c.Text)))));
                if (action == UltraGridAction.Cut)
                    foreach (var cell in cells)
                        cell.Value = string.Empty;
                return true;
            }
            if (action == UltraGridAction.Paste)
            {
                // the clipboard's lines and tabs into the cells from the active (else first selected) cell rightwards and down
                var start = ActiveCell ?? Selected.Cells.FirstOrDefault();
                if (start == null || !Clipboard.ContainsText())
                    return false;
                var columns = VisibleColumns().ToList();
                string[] lines = Clipboard.GetText().Replace("\r\n", "\n").TrimEnd('\n').Split('\n');
                for (int r = 0; r < lines.Length && start.Row.Index + r < Rows.Count; r++)
                {
                    string[] values = lines[r].Split('\t');
                    for (int c = 0; c < values.Length && columns.IndexOf(start.Column) + c < columns.Count; c++)
                        Rows[start.Row.Index + r].Cells[columns[columns.IndexOf(start.Column) + c].Key].Value = values[c];
                }
                return true;
            }
            if (action == UltraGridAction.CopySelectionToClipboard)
            {
                var rows = Selected.Rows.Count > 0 ? Selected.Rows.ToList() : ActiveRow == null ? new List<UltraGridRow>() : new List<UltraGridRow> { ActiveRow };
                var text = string.Join("\r\n", rows.Select(r => string.Join("\t", r.Cells.Where(c => !c.Column.Hidden).Select(c => c.Text))));
                if (text.Length > 0)
                    Clipboard.SetText(text);
                return text.Length > 0;
            }
            if (action == UltraGridAction.AboveCell || action == UltraGridAction.BelowCell)
            {
                if (ActiveCell == null)
                    return false;
                int at = ActiveCell.Row.Index + (action == UltraGridAction.BelowCell ? 1 : -1);
                if (at < 0 || at >= Rows.Count)
                    return false;
                ActivateCell(Rows[at].Cells[ActiveCell.Column.Key]);
                return true;
            }
            int index = ActiveRow == null ? -1 : ActiveRow.Index;
            index += action == UltraGridAction.NextRow ? 1 : -1;
            if (index < 0 || index >= Rows.Count)
                return false;
            ActiveRow = Rows[index];
            return true;
        }

        public UltraGridLayout DisplayLayout { get; private set; }
        public RowsCollection Rows { get; private set; }
        public Selected Selected { get; private set; }
        public RowScrollRegion ActiveRowScrollRegion { get; private set; }
        public UltraGridCell ActiveCell { get; set; }
        object dataSource;

        /// <summary>The bound list; setting it binds the grid to it (as DataBind does).</summary>
        public object DataSource
        {
            get { return dataSource; }
            set { dataSource = value; if (value != null) DataBind(); }
        }

        /// <summary>Raised when a binding has set up the layout.</summary>
        public event InitializeLayoutEventHandler InitializeLayout;

        public bool SyncWithCurrencyManager { get; set; }

        string dataMember = "";

        /// <summary>The list of DataSource to bind to (a table of a data set); setting it binds again.</summary>
        public string DataMember
        {
            get { return dataMember; }
            set { dataMember = value ?? ""; if (dataSource != null) DataBind(); }
        }
        public UpdateMode UpdateMode { get; set; }

        /// <summary>Handed each header and cell element the grid builds when it draws (check boxes are added this way).</summary>
        public IUIElementCreationFilter CreationFilter { get; set; }

        /// <summary>The header and cell elements of the last drawing.</summary>
        readonly List<UIElement> elements = new List<UIElement>();

        /// <summary>The header or cell element of the last drawing at a point of the control; null if none.</summary>
        internal UIElement ElementAt(Point location)
        {
            var point = new Point(location.X - AutoScrollPosition.X, location.Y - AutoScrollPosition.Y);
            return elements.Select(e => e.ElementFromPoint(point)).FirstOrDefault(e => e != null);
        }

        public UltraGridRow GetRow(ChildRow child)
        {
            return Rows.Count == 0 ? null : Rows[child == ChildRow.First ? 0 : Rows.Count - 1];
        }

        public UltraGridRow ActiveRow
        {
            get { return activeRow; }
            set
            {
                activeRow = value;
                if (value != null && AfterRowActivate != null)
                    AfterRowActivate(this, EventArgs.Empty);
                UpdateView();
            }
        }

        /// <summary>Binds to DataSource: the band gets a column for each field it lacks, and one row a list item, sorted
        /// by the columns with a sort indicator.</summary>
        public void DataBind()
        {
            var bindingList = list as IBindingList;
            if (bindingList != null)
                bindingList.ListChanged -= OnListChanged;
            IList bound = null;
            try
            {
                bound = (IList)ListBindingHelper.GetList(DataSource, DataMember);
            }
            catch (ArgumentException)
            {
            }
            if (bound == null)
            {
                // The member is not there yet (a binding source whose own source is set later, or set while it is
                // initialized, which resets its list only at EndInit): bound when its list is reset.
                var source = DataSource as BindingSource;
                if (source != null)
                {
                    source.ListChanged -= OnDataSourceChanged;
                    source.ListChanged += OnDataSourceChanged;
                }
                return;
            }
            list = bound;
            if (DisplayLayout.Bands.Count == 0)
                DisplayLayout.Bands.Add(new UltraGridBand("Band 0", -1));
            Rows.Band.Grid = this;
            Type itemType = ListBindingHelper.GetListItemType(list);
            var properties = itemType == typeof(string) || itemType.IsPrimitive
                ? new PropertyDescriptorCollection(new PropertyDescriptor[] { new ListItemValueDescriptor(itemType) }) : ListBindingHelper.GetListItemProperties(list);
            foreach (PropertyDescriptor property in properties)
            {
                if (!Rows.Band.Columns.Contains(property.Name))
                    Rows.Band.Columns.Add(new UltraGridColumn(property.Name));
                Rows.Band.Columns[property.Name].Property = property;
                Rows.Band.Columns[property.Name].DataType = property.PropertyType;
            }
            // an item keeps its row (its appearance and tool tip), also through a filter that left it out
            var old = made.Union(Rows.Items).ToList();
            made = list.Cast<object>().Select(o => { var r = old.FirstOrDefault(m => m.ListObject == o); old.Remove(r); return r ?? new UltraGridRow(this, o); }).ToList();
            Rows.Items.Clear();
            var rows = made.Where(Rows.Band.ColumnFilters.Passes).ToList();
            Rows.Items.AddRange(rows);
            Sort();
            rows.ForEach(OnInitializeRow);
            Selected.Rows.Keep(Rows.Items);
            bindingList = list as IBindingList;
            if (bindingList != null)
                bindingList.ListChanged += OnListChanged;
            if (InitializeLayout != null)
                InitializeLayout(this, new InitializeLayoutEventArgs(DisplayLayout));
            UpdateView();
        }

        /// <summary>Orders the rows by the columns with a sort indicator (the band's first such column first).</summary>
        internal void Sort()
        {
            var rows = Rows.Items.ToList();
            foreach (UltraGridColumn column in Rows.Band.Columns.Where(c => c.SortIndicator != SortIndicator.None && c.Property != null).Reverse())
            {
                // a column's SortComparer, when set, is given the two cells (as the suite's grid does)
                Func<UltraGridRow, object> key = r => column.SortComparer == null ? r.Cells[column.Key].Value : r.Cells[column.Key];
                IComparer<object> comparer = column.SortComparer == null ? Comparer<object>.Default : Comparer<object>.Create(column.SortComparer.Compare);
                rows = (column.SortIndicator == SortIndicator.Ascending ? rows.OrderBy(key, comparer) : rows.OrderByDescending(key, comparer)).ToList();
            }
            if (rows.SequenceEqual(Rows.Items))
                return;
            Rows.Items.Clear();
            Rows.Items.AddRange(rows);
        }

        /// <summary>Tells BeforeRowsDeleted of rows about to be deleted; false when a handler cancels.</summary>
        internal bool RaiseBeforeRowsDeleted(UltraGridRow[] rows, bool displayPrompt)
        {
            var before = new BeforeRowsDeletedEventArgs(rows, displayPrompt);
            BeforeRowsDeleted?.Invoke(this, before);
            return !before.Cancel;
        }

        void OnDataSourceChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType != ListChangedType.Reset)
                return;
            ((BindingSource)sender).ListChanged -= OnDataSourceChanged;
            DataBind();
        }

        /// <summary>Removes the selected rows' items from the bound list (asking first unless BeforeRowsDeleted turns the prompt off).</summary>
        public void DeleteSelectedRows(bool displayPrompt)
        {
            var before = new BeforeRowsDeletedEventArgs(Selected.Rows.ToArray(), displayPrompt);
            BeforeRowsDeleted?.Invoke(this, before);
            if (before.Cancel || before.DisplayPromptMsg && MessageBox.Show(this, string.Format("You have selected {0} row(s) for deletion.\nChoose Yes to delete the row(s) or No to exit.", before.Rows.Length), "Delete Rows", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) != DialogResult.Yes)
                return;
            foreach (UltraGridRow row in Selected.Rows.ToArray())
                list.Remove(row.ListObject);
            Selected.Rows.Clear();
            AfterRowsDeleted?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Prints the header text of the document, then the shown columns' headers and the rows, a page after another.</summary>
        public void Print(UltraGridLayout layout, Infragistics.Win.Printing.UltraPrintDocument document)
        {
            int next = 0;
            System.Drawing.Printing.PrintPageEventHandler page = (sender, e) =>
            {
                Graphics g = e.Graphics;
                int height = Font.Height + 6, y = e.MarginBounds.Top;
                TextRenderer.DrawText(g, document.Header.TextCenter, Font, new Rectangle(e.MarginBounds.Left, y, e.MarginBounds.Width, height), Color.Black, TextFormatFlags.HorizontalCenter);
                y += height;
                Action<Func<UltraGridColumn, string>> line = text =>
                {
                    int x = e.MarginBounds.Left;
                    foreach (UltraGridColumn column in VisibleColumns())
                    {
                        TextRenderer.DrawText(g, text(column), Font, new Rectangle(x, y, column.Width, height), Color.Black, TextFormatFlags.EndEllipsis);
                        x += column.Width;
                    }
                    y += height;
                };
                line(c => c.Header.Caption ?? c.Key);
                for (; next < Rows.Count && y + height <= e.MarginBounds.Bottom; next++)
                    line(c => Convert.ToString(Rows[next].Cells[c.Key].Value));
                e.HasMorePages = next < Rows.Count;
            };
            document.PrintPage += page;
            try
            {
                document.Print();
            }
            finally
            {
                document.PrintPage -= page;
            }
        }

        public void BeginInit() { }

        public void EndInit() { }

        /// <summary>Keeps the rows in step with the list: rows of items gone are dropped, new items get a row at their
        /// place in the list (the others keep their possibly moved order), then the rows are sorted (not when an item's values
        /// changed: its row stays where it is shown).</summary>
        void OnListChanged(object sender, ListChangedEventArgs e)
        {
            var items = list.Cast<object>().ToList();
            Rows.Items.RemoveAll(r => !items.Any(o => Same(o, r.ListObject)));
            for (int i = 0; i < items.Count; i++)
                if (!Rows.Items.Any(r => Same(r.ListObject, items[i])))
                {
                    var row = new UltraGridRow(this, items[i]);
                    if (!Rows.Band.ColumnFilters.Passes(row))
                        continue;
                    Rows.Items.Insert(Math.Min(i, Rows.Items.Count), row);
                    OnInitializeRow(row);
                }
            if (e.ListChangedType != ListChangedType.ItemChanged)
                Sort();
            Selected.Rows.Keep(Rows.Items);
            if (activeRow != null && !Rows.Items.Contains(activeRow))
                activeRow = null;
            UpdateView();
        }

        static bool Same(object a, object b)
        {
            var viewA = a as System.Data.DataRowView;
            var viewB = b as System.Data.DataRowView;
            return viewA != null && viewB != null ? viewA.Row == viewB.Row : Equals(a, b);
        }

        internal bool OnBeforeSelectChange()
        {
            var before = new BeforeSelectChangeEventArgs();
            BeforeSelectChange?.Invoke(this, before);
            return !before.Cancel;
        }

        internal void OnSelectionChanged()
        {
            if (AfterSelectChange != null)
                AfterSelectChange(this, new AfterSelectChangeEventArgs());
            UpdateView();
        }

        internal int RowHeight { get { return Font.Height + 6; } }

        /// <summary>The height of the column headers over the rows (none when the band hides them).</summary>
        int HeaderHeight { get { return Rows.Band == null || Rows.Band.ColHeadersVisible ? RowHeight : 0; } }

        internal UltraGridColumn[] VisibleColumns()
        {
            return Rows.Band == null ? new UltraGridColumn[0] : Rows.Band.Columns.Where(c => !c.Hidden).OrderBy(c => c.Header.VisiblePosition).ToArray();
        }

        internal void ScrollToRow(int index)
        {
            if (IsHandleCreated && index >= 0)
                AutoScrollPosition = new Point(0, HeaderHeight + index * RowHeight);
        }

        /// <summary>Sizes the scroll area and repaints, on the control's thread.</summary>
        internal void UpdateView()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(UpdateView));
                return;
            }
            AutoScrollMinSize = new Size(RowSelectorWidth + VisibleColumns().Sum(c => c.Width), HeaderHeight + Rows.Count * RowHeight);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            g.TranslateTransform(AutoScrollPosition.X, AutoScrollPosition.Y);
            UltraGridOverride band = Rows.Band == null ? new UltraGridOverride() : Rows.Band.Override, layout = DisplayLayout.Override;
            int x = RowSelectorWidth;
            for (int i = HeaderHeight > 0 ? 0 : 1; x > 0 && i <= Rows.Count; i++)
            {
                var selector = new Rectangle(0, HeaderHeight + (i - 1) * RowHeight, x, RowHeight);
                g.FillRectangle(i > 0 && Rows[i - 1].Selected ? SystemBrushes.Highlight : SystemBrushes.Control, selector);
                g.DrawRectangle(SystemPens.ControlDark, selector);
            }
            foreach (UltraGridColumn column in VisibleColumns())
            {
                var header = new Rectangle(x, 0, column.Width, HeaderHeight);
                if (HeaderHeight > 0)
                {
                    g.FillRectangle(SystemBrushes.Control, header);
                    g.DrawRectangle(SystemPens.ControlDark, header);
                    TextRenderer.DrawText(g, column.Header.Caption ?? column.Key, Font, header, SystemColors.ControlText, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
                }
                for (int i = 0; i < Rows.Count; i++)
                {
                    UltraGridRow row = Rows[i];
                    UltraGridCell cell = row.Cells[column.Key];
                    bool selected = row.Selected || Selected.Cells.Contains(cell);
                    Color back = selected ? First(SystemColors.Highlight, band.SelectedRowAppearance.BackColor, layout.SelectedRowAppearance.BackColor)
                        : First(SystemColors.Window, cell.Appearance.BackColor, row.Appearance.BackColor, band.RowAppearance.BackColor, layout.RowAppearance.BackColor);
                    Color fore = selected ? First(SystemColors.HighlightText, band.SelectedRowAppearance.ForeColor, layout.SelectedRowAppearance.ForeColor)
                        : First(SystemColors.WindowText, cell.Appearance.ForeColor, row.Appearance.ForeColor, band.RowAppearance.ForeColor, layout.RowAppearance.ForeColor);
                    var bounds = new Rectangle(x, HeaderHeight + i * RowHeight, column.Width, RowHeight);
                    using (var brush = new SolidBrush(back))
                        g.FillRectangle(brush, bounds);
                    using (var pen = new Pen(selected ? First(SystemColors.Highlight, band.SelectedRowAppearance.BorderColor, layout.SelectedRowAppearance.BorderColor) : SystemColors.ControlLight))
                        g.DrawRectangle(pen, bounds);
                    Image image = cell.Hidden ? null : cell.Value as Image;
                    if (image != null) // an image cell draws its image (centred across when the column's cell appearance says so)
                        g.DrawImage(image, x + (column.CellAppearance.ImageHAlign == HAlign.Center ? (column.Width - image.Width) / 2 : 0), bounds.Y + (RowHeight - image.Height) / 2, image.Width, image.Height);
                    else
                        TextRenderer.DrawText(g, cell.Hidden ? "" : cell.Text, Font, bounds, fore, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
                }
                x += column.Width;
            }
            CreateElements();
            foreach (MergedCellUIElement merged in elements.OfType<MergedCellUIElement>())
            {
                g.FillRectangle(SystemBrushes.Window, merged.Rect);
                g.DrawRectangle(SystemPens.ControlLight, merged.Rect);
                TextRenderer.DrawText(g, merged.Cell.Text, Font, merged.Rect, SystemColors.WindowText, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            }
            foreach (UIElement element in elements)
                foreach (CheckBoxUIElement box in element.ChildElements.OfType<CheckBoxUIElement>())
                    box.Draw(g);
        }

        /// <summary>Builds an element for each shown header and cell (one merged element over the rows whose cells the
        /// column's evaluator merges) and hands each to the creation filter.</summary>
        void CreateElements()
        {
            elements.Clear();
            int x = RowSelectorWidth;
            foreach (UltraGridColumn column in VisibleColumns())
            {
                var header = new HeaderUIElement(null, column.Header, Rows) { Rect = new Rectangle(x, 0, column.Width, HeaderHeight) };
                column.Header.UIElement = header;
                Create(header);
                header.ChildElements.Add(new UIElement(header) { Rect = header.Rect }); // its caption's text
                for (int first = 0, last; first < Rows.Count; first = last + 1)
                {
                    for (last = first; last + 1 < Rows.Count && column.MergedCellEvaluator != null
                        && column.MergedCellEvaluator.ShouldCellsBeMerged(Rows[last], Rows[last + 1], column); last++) { }
                    UltraGridCell cell = Rows[first].Cells[column.Key];
                    UIElement element = last > first ? (UIElement)new MergedCellUIElement(DisplayLayout.UIElement, cell) : new CellUIElement(DisplayLayout.UIElement, cell);
                    element.Rect = new Rectangle(x, HeaderHeight + first * RowHeight, column.Width, (last - first + 1) * RowHeight);
                    Create(element);
                }
                x += column.Width;
            }
        }

        void Create(UIElement element)
        {
            elements.Add(element);
            if (CreationFilter != null && !CreationFilter.BeforeCreateChildElements(element))
                CreationFilter.AfterCreateChildElements(element);
        }

        static Color First(Color fallback, params Color[] colors)
        {
            return colors.Where(c => !c.IsEmpty).DefaultIfEmpty(fallback).First();
        }

        UltraGridRow RowAt(Point location)
        {
            int index = (location.Y - AutoScrollPosition.Y + RowHeight - HeaderHeight) / RowHeight - 1;
            return index >= 0 && index < Rows.Count ? Rows[index] : null;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            var point = new Point(e.X - AutoScrollPosition.X, e.Y - AutoScrollPosition.Y);
            CheckBoxUIElement clicked = elements.SelectMany(el => el.ChildElements.OfType<CheckBoxUIElement>()).FirstOrDefault(b => b.Rect.Contains(point));
            if (clicked != null && e.Button == MouseButtons.Left)
            {
                clicked.Click();
                Invalidate();
                return;
            }
            UltraGridRow row = RowAt(e.Location);
            if (row == null || e.Button != MouseButtons.Left)
                return;
            UltraGridCell cell = CellAt(e.Location);
            CellClickAction action = cell == null ? CellClickAction.RowSelect : ClickAction(cell);
            if (action == CellClickAction.CellSelect)
            {
                ActiveRow = row;
                ActivateCell(cell);
                if (DisplayLayout.Override.SelectTypeCell != SelectType.None && OnBeforeSelectChange())
                {
                    Selected.Rows.Clear();
                    if ((ModifierKeys & Keys.Control) == 0 || DisplayLayout.Override.SelectTypeCell == SelectType.Single)
                        Selected.Cells.Clear();
                    if (!Selected.Cells.Contains(cell))
                        Selected.Cells.Add(cell);
                }
                Invalidate();
                return;
            }
            if (action == CellClickAction.Edit || action == CellClickAction.EditAndSelectText)
            {
                ActiveRow = row;
                ActivateCell(cell);
                if (!cell.CanEnterEditMode)
                    return;
                bool check;
                if (cell.Column.Style == ColumnStyle.CheckBox || cell.Style == ColumnStyle.CheckBox || cell.Column.DataType == typeof(bool))
                    cell.Value = !(bool.TryParse(cell.Text, out check) && check);
                else
                    PerformAction(UltraGridAction.EnterEditMode);
                Invalidate();
                return;
            }
            if (DisplayLayout.Override.SelectTypeRow != SelectType.None)
            {
                Selected.Cells.Clear();
                if ((ModifierKeys & Keys.Control) == 0)
                    Selected.Rows.Select(row);
                else
                    row.Selected = !row.Selected;
            }
            ActiveRow = row;
        }

        /// <summary>Delete (unless a KeyDown handler took it) deletes the selected rows where the band's, else the layout's, override and the list allow it.</summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            DefaultableBoolean allow = Rows.Band == null || Rows.Band.Override.AllowDelete == DefaultableBoolean.Default ? DisplayLayout.Override.AllowDelete : Rows.Band.Override.AllowDelete;
            if (e.KeyCode == Keys.Delete && !e.Handled && allow != DefaultableBoolean.False && Selected.Rows.Count > 0 && ((list as IBindingList)?.AllowRemove ?? !list.IsFixedSize))
                DeleteSelectedRows(true);
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            UltraGridCell cell = CellAt(e.Location);
            if (cell != null)
                DoubleClickCell?.Invoke(this, new DoubleClickCellEventArgs(cell));
            UltraGridRow row = RowAt(e.Location);
            if (row != null && DoubleClickRow != null)
                DoubleClickRow(this, new DoubleClickRowEventArgs(row));
        }

        /// <summary>The width of the row selectors drawn before the first column (shown unless the band, else the layout, turns them off).</summary>
        internal int RowSelectorWidth
        {
            get
            {
                DefaultableBoolean band = Rows.Band == null ? DefaultableBoolean.Default : Rows.Band.Override.RowSelectors;
                return (band == DefaultableBoolean.Default ? DisplayLayout.Override.RowSelectors : band) == DefaultableBoolean.False ? 0 : 16;
            }
        }

        /// <summary>The cell at a point of the control; null on a header, a row selector or no row.</summary>
        UltraGridCell CellAt(Point location)
        {
            UltraGridRow row = RowAt(location);
            int x = location.X - AutoScrollPosition.X - RowSelectorWidth;
            if (row == null || x < 0)
                return null;
            foreach (UltraGridColumn column in VisibleColumns())
            {
                if (x < column.Width)
                    return row.Cells[column.Key];
                x -= column.Width;
            }
            return null;
        }

        /// <summary>Where a cell is shown, in the control's coordinates.</summary>
        Rectangle CellBounds(UltraGridCell cell)
        {
            int x = RowSelectorWidth + VisibleColumns().TakeWhile(c => c != cell.Column).Sum(c => c.Width);
            return new Rectangle(x + AutoScrollPosition.X, HeaderHeight + cell.Row.Index * RowHeight + AutoScrollPosition.Y, cell.Column.Width, RowHeight);
        }

        /// <summary>What a click on a cell does: its column's action, else its band's, else the layout's, else the grid's own
        /// (edit a cell that can be updated, else select the row).</summary>
        CellClickAction ClickAction(UltraGridCell cell)
        {
            if (cell.Column.CellClickAction != CellClickAction.Default)
                return cell.Column.CellClickAction;
            if (Rows.Band != null && Rows.Band.Override.CellClickAction != CellClickAction.Default)
                return Rows.Band.Override.CellClickAction;
            if (DisplayLayout.Override.CellClickAction != CellClickAction.Default)
                return DisplayLayout.Override.CellClickAction;
            return CanUpdate(cell) ? CellClickAction.Edit : CellClickAction.RowSelect;
        }

        /// <summary>Whether a cell can be updated: its row, column and own activation allow editing, its field is not
        /// read-only and the band's (else the layout's) AllowUpdate is not False.</summary>
        internal bool CanUpdate(UltraGridCell cell)
        {
            DefaultableBoolean allow = Rows.Band == null || Rows.Band.Override.AllowUpdate == DefaultableBoolean.Default ? DisplayLayout.Override.AllowUpdate : Rows.Band.Override.AllowUpdate;
            return allow != DefaultableBoolean.False && cell.Row.Activation == Activation.AllowEdit && cell.CanEnterEditMode && !cell.Column.IsReadOnly;
        }

        /// <summary>The values of a value list with their display texts (a drop-down grid's rows: its value and display
        /// members, else its first column).</summary>
        internal static List<KeyValuePair<object, string>> ListItems(IValueList values)
        {
            var items = new List<KeyValuePair<object, string>>();
            var valueList = values as ValueList;
            var dropDown = values as UltraDropDown;
            if (valueList != null)
                items.AddRange(valueList.ValueListItems.Select(i => new KeyValuePair<object, string>(i.DataValue, i.ToString())));
            else if (dropDown != null)
            {
                Func<UltraGridRow, string, object> member = (r, key) => string.IsNullOrEmpty(key) || !r.Band.Columns.Contains(key) ? r.Cells[0].Value : r.Cells[key].Value;
                items.AddRange(dropDown.Rows.Select(r => new KeyValuePair<object, string>(member(r, dropDown.ValueMember), Convert.ToString(member(r, dropDown.DisplayMember ?? dropDown.ValueMember)))));
            }
            return items;
        }

        Control editor;
        UltraGridCell editedCell;
        string editedValue;

        /// <summary>Opens the editor over a cell: a drop-down of its (else its column's) value list, else a text box.</summary>
        void OpenEditor(UltraGridCell cell)
        {
            editedCell = cell;
            editedValue = Convert.ToString(cell.Value);
            bool dropDown = false;
            IValueList list = cell.ValueList ?? cell.Column.ValueList;
            if (list != null)
            {
                var before = new CancelableCellEventArgs(cell);
                BeforeCellListDropDown?.Invoke(this, before);
                var box = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Value", Bounds = CellBounds(cell) };
                // A drop-down grid offers the rows it shows (not its hidden ones).
                var all = ListItems(list);
                var offered = Enumerable.Range(0, all.Count).Where(i => !(list is UltraDropDown) || !((UltraDropDown)list).Rows[i].Hidden).ToList();
                foreach (int i in offered)
                    box.Items.Add(all[i]);
                box.SelectedIndex = box.Items.Cast<KeyValuePair<object, string>>().ToList().FindIndex(i => Convert.ToString(i.Key) == Convert.ToString(cell.Value));
                box.SelectionChangeCommitted += (s, e) =>
                {
                    list.SelectedItemIndex = offered[box.SelectedIndex];
                    CellListSelect?.Invoke(this, new CellEventArgs(cell));
                    var grid = list as UltraDropDown;
                    if (grid == null)
                    {
                        CloseEditor(true);
                        return;
                    }
                    // A drop-down grid, once its list has closed, tells of the row picked (the cell still in edit), then the pick is committed.
                    MethodInvoker closeUp = () => { grid.CloseUp(grid.SelectedRow, this); if (editor == box) CloseEditor(true); };
                    if (IsHandleCreated)
                        BeginInvoke(closeUp);
                    else
                        closeUp();
                };
                editor = box;
                dropDown = !before.Cancel;
            }
            else
                editor = new TextBox { Text = cell.Text, Bounds = CellBounds(cell) };
            // Enter and Escape are the editor's own keys (they don't reach the form's accept or cancel button).
            editor.PreviewKeyDown += (s, e) => e.IsInputKey |= e.KeyCode == Keys.Enter || e.KeyCode == Keys.Escape;
            editor.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Escape)
                    CloseEditor(e.KeyCode == Keys.Enter);
            };
            editor.Leave += (s, e) => CloseEditor(true);
            Controls.Add(editor);
            if (dropDown && IsHandleCreated)
                ((ComboBox)editor).DroppedDown = true;
            editor.Focus();
            (editor as TextBox)?.SelectAll();
        }

        /// <summary>A Value set by code while the cell's text box is open is shown in it, and what it holds then is committed.</summary>
        internal void ShowInEditor(UltraGridCell cell)
        {
            TextBox box = TextEditor(cell);
            if (box == null)
                return;
            box.Text = cell.Text;
            editedValue = Convert.ToString(cell.Value);
        }

        /// <summary>The text box a cell is edited in; null if it is not being edited in one.</summary>
        internal TextBox TextEditor(UltraGridCell cell) { return cell == editedCell ? editor as TextBox : null; }

        /// <summary>Closes the editor; committing sets the cell's Value to the text typed or the value picked, if changed (a Value
        /// set by code while a drop-down was open stands).</summary>
        void CloseEditor(bool commit)
        {
            Control closing = editor;
            if (closing == null)
                return;
            editor = null;
            UltraGridCell cell = editedCell;
            var box = closing as ComboBox;
            object value = box == null ? closing.Text : box.SelectedIndex < 0 ? null : ((KeyValuePair<object, string>)box.SelectedItem).Key;
            EditMode = false;
            Controls.Remove(closing);
            if (IsHandleCreated)
                BeginInvoke(new MethodInvoker(closing.Dispose));
            else
                closing.Dispose();
            if (commit && (box == null || box.SelectedIndex >= 0) && Convert.ToString(value) != Convert.ToString(cell.Value) && Convert.ToString(cell.Value) == editedValue)
                cell.Value = value;
            AfterExitEditMode?.Invoke(this, EventArgs.Empty);
            Invalidate();
        }

        /// <summary>Whether the active cell is being edited (EnterEditMode performed, ExitEditMode not yet).</summary>
        internal bool EditMode { get; set; }

        /// <summary>The element a cell was drawn as last; null if it was not drawn.</summary>
        internal UIElement CellElement(UltraGridCell cell)
        {
            return elements.OfType<CellUIElement>().FirstOrDefault(e => e.Cell == cell);
        }

        /// <summary>Raised when a cell's value is changed through the grid (its Value set).</summary>
        public event CellEventHandler CellChange;

        internal void OnCellChange(UltraGridCell cell) { CellChange?.Invoke(this, new CellEventArgs(cell)); }

        /// <summary>Raised when a cell is double-clicked.</summary>
        public event DoubleClickCellEventHandler DoubleClickCell;

        /// <summary>Raised after the user changed the sort of a band (the grid sorts by code only: never raised).</summary>
        public event BandEventHandler AfterSortChange;
        /// <summary>Raised before the user moves a column (the grid offers no moving: never raised).</summary>
        public event BeforeColPosChangedEventHandler BeforeColPosChanged;
        /// <summary>Raised before the active cell changes; cancelling keeps it.</summary>
        public event CancelEventHandler BeforeCellDeactivate;
        /// <summary>Raised when the mouse enters a drawn element.</summary>
        public event UIElementEventHandler MouseEnterElement;

        UIElement hovered;
        ToolTip rowTip;

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            UIElement element = ElementAt(e.Location);
            if (element != null && element != hovered)
                MouseEnterElement?.Invoke(this, new UIElementEventArgs(element));
            hovered = element;
            // the row under the mouse shows its tool tip text (also while the window is not the active one)
            string tip = RowAt(e.Location)?.ToolTipText ?? "";
            if (rowTip == null && tip.Length > 0)
            {
                rowTip = new ToolTip { ShowAlways = true };
                Disposed += (s, a) => rowTip.Dispose();
            }
            if (rowTip != null && rowTip.GetToolTip(this) != tip)
                rowTip.SetToolTip(this, tip);
        }
    }
}
