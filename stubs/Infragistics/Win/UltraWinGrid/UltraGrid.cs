// Stand-in for the third-party UI suite's data grid: a WinForms control bound to a list (DataSource + DataBind) that
// keeps one row a list item in step with the list, shows the band's visible columns with a header, selects rows with
// the mouse (Ctrl adds), raises the selection, activation and double-click events and deletes the selected rows; it hands
// the header and cell elements it draws to a creation filter (check boxes) and merges cells by the columns' evaluators.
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
        /// <summary>Raised before a cell's drop-down list opens (the grid opens none: never raised).</summary>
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
                var before = new CancelEventArgs();
                BeforeEnterEditMode?.Invoke(this, before);
                EditMode = !before.Cancel;
                return !before.Cancel;
            }
            if (action == UltraGridAction.ExitEditMode)
            {
                EditMode = false;
                AfterExitEditMode?.Invoke(this, EventArgs.Empty);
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
                // The member is not there yet (a binding source whose own source is set later): bound when it is.
                var source = DataSource as BindingSource;
                if (source != null)
                {
                    source.DataSourceChanged -= OnDataSourceChanged;
                    source.DataSourceChanged += OnDataSourceChanged;
                }
                return;
            }
            list = bound;
            if (DisplayLayout.Bands.Count == 0)
                DisplayLayout.Bands.Add(new UltraGridBand("Band 0", -1));
            Rows.Band.Grid = this;
            foreach (PropertyDescriptor property in ListBindingHelper.GetListItemProperties(list))
            {
                if (!Rows.Band.Columns.Contains(property.Name))
                    Rows.Band.Columns.Add(new UltraGridColumn(property.Name));
                Rows.Band.Columns[property.Name].Property = property;
                Rows.Band.Columns[property.Name].DataType = property.PropertyType;
            }
            Rows.Items.Clear();
            var rows = list.Cast<object>().Select(o => new UltraGridRow(this, o)).Where(Rows.Band.ColumnFilters.Passes).ToList();
            foreach (UltraGridColumn column in Rows.Band.Columns.Where(c => c.SortIndicator != SortIndicator.None && c.Property != null).Reverse())
                rows = (column.SortIndicator == SortIndicator.Ascending ? rows.OrderBy(r => r.Cells[column.Key].Value) : rows.OrderByDescending(r => r.Cells[column.Key].Value)).ToList();
            Rows.Items.AddRange(rows);
            rows.ForEach(OnInitializeRow);
            Selected.Rows.Keep(Rows.Items);
            bindingList = list as IBindingList;
            if (bindingList != null)
                bindingList.ListChanged += OnListChanged;
            if (InitializeLayout != null)
                InitializeLayout(this, new InitializeLayoutEventArgs(DisplayLayout));
            UpdateView();
        }

        /// <summary>Tells BeforeRowsDeleted of rows about to be deleted; false when a handler cancels.</summary>
        internal bool RaiseBeforeRowsDeleted(UltraGridRow[] rows, bool displayPrompt)
        {
            var before = new BeforeRowsDeletedEventArgs(rows, displayPrompt);
            BeforeRowsDeleted?.Invoke(this, before);
            return !before.Cancel;
        }

        void OnDataSourceChanged(object sender, EventArgs e)
        {
            ((BindingSource)sender).DataSourceChanged -= OnDataSourceChanged;
            DataBind();
        }

        /// <summary>Removes the selected rows' items from the bound list.</summary>
        public void DeleteSelectedRows(bool displayPrompt)
        {
            var before = new BeforeRowsDeletedEventArgs(Selected.Rows.ToArray(), displayPrompt);
            BeforeRowsDeleted?.Invoke(this, before);
            if (before.Cancel)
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
        /// place in the list; the others keep their (possibly moved) order.</summary>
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

        UltraGridColumn[] VisibleColumns()
        {
            return Rows.Band == null ? new UltraGridColumn[0] : Rows.Band.Columns.Where(c => !c.Hidden).OrderBy(c => c.Header.VisiblePosition).ToArray();
        }

        internal void ScrollToRow(int index)
        {
            if (IsHandleCreated && index >= 0)
                AutoScrollPosition = new Point(0, (index + 1) * RowHeight);
        }

        /// <summary>Sizes the scroll area and repaints, on the control's thread.</summary>
        internal void UpdateView()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(UpdateView));
                return;
            }
            AutoScrollMinSize = new Size(VisibleColumns().Sum(c => c.Width), (Rows.Count + 1) * RowHeight);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            g.TranslateTransform(AutoScrollPosition.X, AutoScrollPosition.Y);
            UltraGridOverride band = Rows.Band == null ? new UltraGridOverride() : Rows.Band.Override, layout = DisplayLayout.Override;
            int x = 0;
            foreach (UltraGridColumn column in VisibleColumns())
            {
                var header = new Rectangle(x, 0, column.Width, RowHeight);
                g.FillRectangle(SystemBrushes.Control, header);
                g.DrawRectangle(SystemPens.ControlDark, header);
                TextRenderer.DrawText(g, column.Header.Caption ?? column.Key, Font, header, SystemColors.ControlText, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
                for (int i = 0; i < Rows.Count; i++)
                {
                    UltraGridRow row = Rows[i];
                    UltraGridCell cell = row.Cells[column.Key];
                    bool selected = row.Selected;
                    Color back = selected ? First(SystemColors.Highlight, band.SelectedRowAppearance.BackColor, layout.SelectedRowAppearance.BackColor)
                        : First(SystemColors.Window, cell.Appearance.BackColor, row.Appearance.BackColor, band.RowAppearance.BackColor, layout.RowAppearance.BackColor);
                    Color fore = selected ? First(SystemColors.HighlightText, band.SelectedRowAppearance.ForeColor, layout.SelectedRowAppearance.ForeColor)
                        : First(SystemColors.WindowText, cell.Appearance.ForeColor, row.Appearance.ForeColor, band.RowAppearance.ForeColor, layout.RowAppearance.ForeColor);
                    var bounds = new Rectangle(x, (i + 1) * RowHeight, column.Width, RowHeight);
                    using (var brush = new SolidBrush(back))
                        g.FillRectangle(brush, bounds);
                    using (var pen = new Pen(selected ? First(SystemColors.Highlight, band.SelectedRowAppearance.BorderColor, layout.SelectedRowAppearance.BorderColor) : SystemColors.ControlLight))
                        g.DrawRectangle(pen, bounds);
                    TextRenderer.DrawText(g, cell.Hidden ? "" : Convert.ToString(cell.Value), Font, bounds, fore, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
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
            int x = 0;
            foreach (UltraGridColumn column in VisibleColumns())
            {
                var header = new HeaderUIElement(null, column.Header, Rows) { Rect = new Rectangle(x, 0, column.Width, RowHeight) };
                column.Header.UIElement = header;
                Create(header);
                for (int first = 0, last; first < Rows.Count; first = last + 1)
                {
                    for (last = first; last + 1 < Rows.Count && column.MergedCellEvaluator != null
                        && column.MergedCellEvaluator.ShouldCellsBeMerged(Rows[last], Rows[last + 1], column); last++) { }
                    UltraGridCell cell = Rows[first].Cells[column.Key];
                    UIElement element = last > first ? (UIElement)new MergedCellUIElement(null, cell) : new CellUIElement(null, cell);
                    element.Rect = new Rectangle(x, (first + 1) * RowHeight, column.Width, (last - first + 1) * RowHeight);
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
            int index = (location.Y - AutoScrollPosition.Y) / RowHeight - 1;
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
            if (DisplayLayout.Override.SelectTypeRow != SelectType.None)
            {
                if ((ModifierKeys & Keys.Control) == 0)
                    Selected.Rows.Clear();
                row.Selected = (ModifierKeys & Keys.Control) == 0 || !row.Selected;
            }
            ActiveRow = row;
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            UltraGridRow row = RowAt(e.Location);
            if (row != null && DoubleClickRow != null)
                DoubleClickRow(this, new DoubleClickRowEventArgs(row));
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

        /// <summary>Raised when a cell is double-clicked (the grid takes no double-click: never raised).</summary>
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

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            UIElement element = ElementAt(e.Location);
            if (element != null && element != hovered)
                MouseEnterElement?.Invoke(this, new UIElementEventArgs(element));
            hovered = element;
        }
    }
}
