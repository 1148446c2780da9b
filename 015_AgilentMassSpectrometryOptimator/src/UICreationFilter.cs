using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using ColumnHeader = Infragistics.Win.UltraWinGrid.ColumnHeader;

namespace Agilent.MassSpectrometry.Optimator.Shared
{
    /// <summary>
    /// Use UltraGridUIElementCreationFilter AfterCreateChildElements event to add checkbox in the header of the specified column or merged cells checkbox in cell.
    /// </summary>
    public class UICreationFilter : IUIElementCreationFilter
    {
        /// <summary>
        /// Stores check box header list.
        /// </summary>
        private Dictionary<ColumnHeader, CheckState> m_checkBoxUIElementList = null;
        /// <summary>
        /// The UI element event handler to perform check box click.
        /// </summary>
        private UIElementEventHandler m_elementEventHandler = null;
        /// <summary>
        /// Indicating whether to ingnore the AfterCreateChildElements event or not.
        /// </summary>
        private bool m_bIgnoreEventAfterCreateChildElements = false;

        /// <summary>
        /// Backing delegate for MergedCellsCheckBoxClicked; the public event's accessors lock on
        /// this instance while combining or removing handlers.
        /// </summary>
        private event EventHandler<CellCheckBoxEventArgs> m_mergedCellsCheckBoxClicked;

        public event EventHandler<CellCheckBoxEventArgs> MergedCellsCheckBoxClicked
        {

            add
            {

                lock (this)
                {

                    m_mergedCellsCheckBoxClicked += value;

                }

            }

            remove
            {

                lock (this)
                {

                    m_mergedCellsCheckBoxClicked -= value;

                }

            }

        }

        /// <summary>
        /// The method that is called when the header check box state changes(Clicked).
        /// </summary>
        private event EventHandler<HeaderCheckBoxEventArgs> m_headerCheckBoxClicked;

        /// <summary>
        /// Raised from CheckBoxUIElementClick when a header check box is clicked; the constructor
        /// subscribes HeaderCheckBoxClickedEvent first, so the filter's own row update runs before
        /// any handler added later.
        /// </summary>
        public event EventHandler<HeaderCheckBoxEventArgs> HeaderCheckBoxClicked
        {

            add
            {

                lock (this)
                {

                    m_headerCheckBoxClicked += value;

                }

            }

            remove
            {

                lock (this)
                {

                    m_headerCheckBoxClicked -= value;

                }

            }

        }

        #region For Merged cells to Bool column

        /// <summary>
        /// For Merged cells to Bool column
        /// </summary>
        private List<UltraGridColumn> m_gridColumnList = new List<UltraGridColumn>();

        /// <summary>
        /// The dictionary contains each merged cell and its present checkbox state.
        /// </summary>
        public Dictionary<UltraGridCell, CheckState> m_mapForMergeCellCheckBox = new Dictionary<UltraGridCell, CheckState>();

        /// <summary>
        /// The dictionary contains each merged cell's corresponding CheckBoxUIElement.
        /// </summary>
        public Dictionary<UltraGridCell, CheckBoxUIElement> m_mapForCheckBoxUIElement = new Dictionary<UltraGridCell, CheckBoxUIElement>();
        #endregion

        #region CheckBoxOnHeader()
        /// <summary>
        /// Constructor of CheakBoxHeader.
        /// </summary>
        public UICreationFilter()
        {
            try
            {
                m_elementEventHandler = new UIElementEventHandler(CheckBoxUIElementClick);
                m_checkBoxUIElementList = new Dictionary<ColumnHeader, CheckState>();
                // Self-subscription: header clicks write the new state into every row of that
                // column before outside handlers see the event.
                this.HeaderCheckBoxClicked += new EventHandler<HeaderCheckBoxEventArgs>(HeaderCheckBoxClickedEvent);
            }
            catch (System.Exception)
            {
                throw;
            }
        }
        #endregion

        #region AddColumnForMergingCheckboxCells()
        /// <summary>
        /// Add checkbox in the merged cell of the specified column.
        /// </summary>
        /// <param name="gridColumn">The given UltraGridColumn.</param>
        public void AddColumnForMergingCheckboxCells(UltraGridColumn gridColumn)
        {
            try
            {
                // A column is kept once even if it is added many times, so a repeat call does
                // nothing.
                if (!m_gridColumnList.Contains(gridColumn))
                {
                    m_gridColumnList.Add(gridColumn);
                }
            }
            catch (System.Exception)
            {
                throw;
            }
        }
        #endregion

        #region AddCheckBoxOnHeader()
        /// <summary>
        /// Add checkbox in header and specify the initial state for the checkbox.
        /// </summary>
        /// <param name="header">the specified ColumnHeader.</param>
        /// <param name="checkState">the initial state.</param>
        public void AddCheckBoxToHeader(ColumnHeader header, CheckState checkState)
        {
            try
            {
                // A header already registered keeps its first state; use SetCheckState to change
                // it later.
                if (!m_checkBoxUIElementList.ContainsKey(header))
                {
                    m_checkBoxUIElementList.Add(header, checkState);
                }
            }
            catch (System.Exception e)
            {
                System.Console.WriteLine("Exception in CheckBoxOnHeader::AddCheckboxToHeader(): " + e.Message);
                throw;
            }
        }
        #endregion

        #region RemoveAllCheckBoxesInHeader
        /// <summary>
        /// Removes all the checkboxes belongs to the header.
        /// </summary>
        public void RemoveAllCheckBoxesInHeader()
        {
            if (m_checkBoxUIElementList != null)
            {
                m_checkBoxUIElementList.Clear();
            }
        }
        #endregion

        #region RemoveAllMergedCellCheckBoxes
        /// <summary>
        /// Removes all the merged cell checkboxes.
        /// </summary>
        public void RemoveAllMergedCellCheckBoxes()
        {
            if (m_gridColumnList != null)
            {
                // Clears only the column list; the per-cell state maps keep their entries, so a
                // column added again gets back its old cell states.
                m_gridColumnList.Clear();
            }
        }
        #endregion

        #region SetCheckState()
        /// <summary>
        /// Programattically force the changing the check state for specified checkbox in the header.
        /// By circumstance, the clicking event won't fire when perform programattically.
        /// Before changing the check state, the checkbox in the spcified header must be added by AddCheckBoxOnHeader().
        /// </summary>
        /// <param name="header">Specified header to set the new check state.</param>
        /// <param name="checkState">the new check state</param>
        /// <returns>Indication of if the operation is succeed or not.</returns>
        public bool SetCheckState(ColumnHeader header, CheckState checkState)
        {
            try
            {
                if (m_checkBoxUIElementList.ContainsKey(header))
                {
                    m_checkBoxUIElementList[header] = checkState;

                    // Needs the header's UI element to already hold a CheckBoxUIElement; if the
                    // grid has not drawn it yet, the cast result is null and the catch returns
                    // false after the stored state has already been updated.
                    CheckBoxUIElement checkBoxUI = (CheckBoxUIElement)header.GetUIElement().GetDescendant(typeof(CheckBoxUIElement));
                    checkBoxUI.CheckState = checkState;
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (System.Exception e)
            {
                System.Console.WriteLine("Exception in CheckBoxOnHeader::SetCheckState(): " + e.Message);
                return false;
            }
        }
        #endregion

        #region HeaderCheckBoxClickedEvent
        /// <summary>
        /// The HeaderCheckBoxClickedEvent for performing the AddHeaderCheckBoxClickedEvent
        /// </summary>
        /// <param name="sender">The sender of the event</param>
        /// <param name="e">the event arguments</param>
        private void HeaderCheckBoxClickedEvent(object sender, HeaderCheckBoxEventArgs e)
        {
            try
            {
                if (m_checkBoxUIElementList.ContainsKey(e.Header))
                {
                    // Keeps the stored state in line with the click so the state survives the next
                    // redraw of the header.
                    m_checkBoxUIElementList[e.Header] = e.CurrentCheckState;

                    foreach (UltraGridRow row in e.Rows)
                    {
                        // Any state but Checked, Indeterminate included, writes false into each
                        // cell.
                        row.Cells[e.Header.Column.Index].Value = e.CurrentCheckState == CheckState.Checked ? true : false;
                    }
                }
            }
            catch(System.Exception ex)
            {
                System.Console.WriteLine("Exception in CheckBoxOnHeader::HeaderCheckBoxClickedEvent(): " + ex.Message);
            }
                
        }
        #endregion

        #region IUIElementCreationFilter Members
        /// <summary>
        /// The BeforeCreateChildElements event for IUIElementCreationFilter
        /// </summary>
        /// <param name="parent">The parent UI element</param>
        /// <returns>Returns value indicating the this event was or was not canceled. </returns>
        public bool BeforeCreateChildElements(UIElement parent)
        {
            return false;
        }

        /// <summary>
        /// The AfterCreateChildElements event for IUIElementCreationFilter
        /// </summary>
        /// <param name="parent">The parent UI element</param>
        public void AfterCreateChildElements(UIElement parent)
        {
            try
            {
                // While this flag is set, no check boxes are added or refreshed on redraw.
                if (m_bIgnoreEventAfterCreateChildElements)
                {
                    return;
                }

                HeaderUIElement header = parent as HeaderUIElement;

                if (header != null)
                {
                    HeaderBase headerBase = header.Header;
                    // Perform checkbox operation.
                    // Only checkbox in the specified column header will be created in the header.
                    if (m_checkBoxUIElementList.ContainsKey(headerBase.Column.Header))
                    {
                        CheckBoxUIElement checkBoxUI = (CheckBoxUIElement)parent.GetDescendant(typeof(CheckBoxUIElement));
                        // Reuses a check box that already exists under this header so a redraw
                        // does not stack a second box.
                        if (checkBoxUI == null)
                        {
                            checkBoxUI = new CheckBoxUIElement(parent);
                        }

                        HeaderUIElement parentHeader = checkBoxUI.GetAncestor(typeof(HeaderUIElement)) as HeaderUIElement;
                        RowsCollection rows = parentHeader.GetContext(typeof(RowsCollection)) as RowsCollection;

                        bool check = true;
                        bool uncheck = true;
                        CheckState result = CheckState.Unchecked;
                        // Header state comes from the cell text in each row: all "True" gives
                        // Checked, none gives Unchecked, a mix gives Indeterminate. The loop stops
                        // as soon as both kinds have been seen.
                        for (int index = rows.Count - 1; index >= 0; index--)
                        {
                            // Only the exact text "True" counts as ticked; any other text, an
                            // empty cell included, counts as unticked.
                            if (rows[index].Cells[headerBase.Column.Key].Text == "True")
                            {
                                uncheck = false;
                            }
                            else
                            {
                                check = false;
                            }
                            if (!check && !uncheck)
                            {
                                break;
                            }
                        }

                        if (!check && !uncheck)
                        {
                            result = CheckState.Indeterminate;
                        }
                        // With zero rows both flags stay true, so the Unchecked test below runs
                        // last and decides the result: an empty grid shows Unchecked.
                        if (check)
                        {
                            result = CheckState.Checked;
                        }
                        if (uncheck)
                        {
                            result = CheckState.Unchecked;
                        }

                        // The state computed from the rows replaces the value kept in
                        // m_checkBoxUIElementList, so the header always follows the data on each
                        // redraw.
                        checkBoxUI.CheckState = result;

                        // The handler is detached first so each redraw leaves exactly one attached.
                        checkBoxUI.ElementClick -= new UIElementEventHandler(CheckBoxUIElementClick);
                        checkBoxUI.ElementClick += new UIElementEventHandler(CheckBoxUIElementClick);
                        parent.ChildElements.Add(checkBoxUI);

                        int headerWidth = headerBase.Column.Width;
                        int rightSideOfHeader = 0;
                        // The first visible column also takes in the row selector width. Example:
                        // width 100, box 13, selector 20 gives (100-13)/2+20 = 63 from the left
                        // edge.
                        if (headerBase.Column.Band.RowSelectorWidthResolved > 0 && headerBase.Column.Header.VisiblePosition == 0)
                        {
                            rightSideOfHeader = (headerWidth - checkBoxUI.CheckSize.Width) / 2 + headerBase.Column.Band.RowSelectorWidthResolved;
                        }
                        else
                        {
                            // Example: width 100, box 13 gives 100/2-13+6 = 43 from the left edge.
                            rightSideOfHeader = headerWidth / 2 - checkBoxUI.CheckSize.Width +6;
                        }
                        // Set checkbox position.
                        checkBoxUI.Rect = new Rectangle(parent.Rect.X + rightSideOfHeader,
                            parent.Rect.Y + (parent.Rect.Height - checkBoxUI.CheckSize.Height) / 2, checkBoxUI.CheckSize.Width, checkBoxUI.CheckSize.Height);
                    }
                    // Header elements never go on to the cell handling below.
                    return;
                }

                MergedCellUIElement mergedCell = parent as MergedCellUIElement;
                CellUIElement cellUIElement = parent as CellUIElement;

                // Merged and plain cells are handled the same way, using the cell each one wraps.
                if (mergedCell != null || cellUIElement != null)
                {
                    UltraGridCell cell = null;
                    if (mergedCell != null)
                    {
                        cell = mergedCell.Cell;
                    }
                    else
                    {
                        cell = cellUIElement.Cell;
                    }

                    if (!m_gridColumnList.Contains(cell.Column))
                    {
                        return;
                    }

                    CheckBoxUIElement checkBoxUI = (CheckBoxUIElement)parent.GetDescendant(typeof(CheckBoxUIElement));
                    if (checkBoxUI == null)
                    {
                        checkBoxUI = new CheckBoxUIElement(parent);
                    }

                    // A cell seen for the first time starts Unchecked; after that its state only
                    // changes through a click.
                    if (!m_mapForMergeCellCheckBox.ContainsKey(cell))
                    {
                        m_mapForMergeCellCheckBox.Add(cell, CheckState.Unchecked);
                    }

                    if (!m_mapForCheckBoxUIElement.ContainsKey(cell))
                    {
                        m_mapForCheckBoxUIElement.Add(cell, checkBoxUI);
                    }
                    else
                    {
                        // Always points to the newest UI element for the cell, because each redraw
                        // may build a new one.
                        m_mapForCheckBoxUIElement.Remove(cell);
                        m_mapForCheckBoxUIElement.Add(cell, checkBoxUI);
                    }
                    
                    // Here the handler is the single stored delegate; it is detached first so a
                    // redraw of the cell leaves exactly one attached.
                    checkBoxUI.ElementClick -= m_elementEventHandler;
                    checkBoxUI.ElementClick += m_elementEventHandler;

                    if (!parent.ChildElements.Contains(checkBoxUI))
                    {
                        parent.ChildElements.Add(checkBoxUI);
                    }

                    // The state is set from the map, not from the cell value, so a redraw shows
                    // the last clicked state.
                    checkBoxUI.CheckState = m_mapForMergeCellCheckBox[cell];

                    int cellWidth = cell.Column.Width;
                    // Fixed inset of 2 px from the left and 3 px from the top of the cell.
                    checkBoxUI.Rect = new Rectangle(parent.Rect.X + 2,
                        parent.Rect.Y + 3, checkBoxUI.CheckSize.Width, checkBoxUI.CheckSize.Height);
                }
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// CheckBoxUIElementClick event.
        /// </summary>
        /// <param name="sender">The sender of the event</param>
        /// <param name="e">Event arguments</param>
        private void CheckBoxUIElementClick(object sender, UIElementEventArgs e)
        {
            try
            {
                CheckBoxUIElement checkBoxUIElement = (CheckBoxUIElement)e.Element;
                HeaderUIElement header = checkBoxUIElement.GetAncestor(typeof(HeaderUIElement)) as HeaderUIElement;
                // A box inside a merged cell whose parent is not a CellUIElement is found through
                // its MergedCellUIElement ancestor instead.
                CellUIElement cellUIElement = checkBoxUIElement.GetAncestor(typeof(CellUIElement)) as CellUIElement;
                MergedCellUIElement mergedCellUIElement = checkBoxUIElement.GetAncestor(typeof(MergedCellUIElement)) as MergedCellUIElement;
                
                if (header != null)
                {

                    // Get current check state
                    ColumnHeader columnHeader = (ColumnHeader)header.GetContext(typeof(ColumnHeader));
                    // Keeps the clicked state in the header's Tag as well as passing it in the
                    // event args.
                    columnHeader.Tag = checkBoxUIElement.CheckState;

                    // Get the coresponding rows.
                    RowsCollection rows = header.GetContext(typeof(RowsCollection)) as RowsCollection;
                    if (m_headerCheckBoxClicked != null)
                    {
                        // Fire the header check box clicked event.
                        m_headerCheckBoxClicked(this, new HeaderCheckBoxEventArgs(columnHeader, checkBoxUIElement.CheckState, rows));
                    }
                }

                if (cellUIElement != null || mergedCellUIElement != null)
                {
                    UltraGridCell cell = cellUIElement != null ? (UltraGridCell)cellUIElement.GetContext(typeof(UltraGridCell)) : mergedCellUIElement.Cell;
                    // The new state is stored so later redraws in AfterCreateChildElements bring
                    // it back.
                    m_mapForMergeCellCheckBox[cell] = checkBoxUIElement.CheckState;
                    m_mapForCheckBoxUIElement[cell] = checkBoxUIElement;
                    if (m_mergedCellsCheckBoxClicked != null)
                    {
                        m_mergedCellsCheckBoxClicked(this, new CellCheckBoxEventArgs(cell, checkBoxUIElement.CheckState));
                    }
                }
            }
            catch (System.Exception exp)
            {
                System.Console.WriteLine("Exception in CheckBoxOnHeader::CheckBoxUIElementClick(): " + exp.Message);
                
            }
        }
        #endregion
    }

    #region HeaderCheckBoxClickedEventArgs
    /// <summary>
    /// The HeaderCheckBoxClickedEventArgs class for the HeaderCheckBoxClickedEvent.
    /// </summary>
    public class HeaderCheckBoxEventArgs : EventArgs
    {
        /// <summary>
        /// The ColumnHeader.
        /// </summary>
        private ColumnHeader m_columnHeader;
        /// <summary>
        /// The check state of the header.
        /// </summary>
        private CheckState m_checkState;
        /// <summary>
        /// The current rows for the corresponding ColumnHeader.
        /// </summary>
        private RowsCollection m_rowsCollection;

        /// <summary>
        /// Constructor for HeaderCheckBoxClickedEventArgs.
        /// </summary>
        /// <param name="columnHeader">The ColumnHeader that the checkbox is in.</param>
        /// <param name="checkState">The check state.</param>
        /// <param name="rows">The RowsCollection.</param>
        public HeaderCheckBoxEventArgs(ColumnHeader columnHeader, CheckState checkState, RowsCollection rows)
        {
            // Only keeps references; the rows collection is the live grid collection for that
            // header.
            m_columnHeader = columnHeader;
            m_checkState = checkState;
            m_rowsCollection = rows;
        }

        /// <summary>
        /// Gets the updated RowCollection.
        /// </summary>
        public RowsCollection Rows
        {
            get
            {
                return m_rowsCollection;
            }
        }

        /// <summary>
        /// Gets the header that the checkbox is in.
        /// </summary>
        public ColumnHeader Header
        {
            get
            {
                return m_columnHeader;
            }
        }

        /// <summary>
        /// Gets or sets the current check state of the checkbox.
        /// </summary>
        public CheckState CurrentCheckState
        {
            get
            {
                return m_checkState;
            }
            set
            {
                // Settable, so a handler that runs earlier can change the state that later
                // handlers read.
                m_checkState = value;
            }
        }
    }
    #endregion

    #region MergedCellCheckBoxClickedEventArgs
    /// <summary>
    /// The MergedCellCheckBoxClickedEventArgs class for the MergedCellCheckBoxClickedEvent.
    /// </summary>
    public class CellCheckBoxEventArgs : EventArgs
    {

        /// <summary>
        /// The UltraGridCell using the checkbox.
        /// </summary>
        private UltraGridCell m_cell;
        /// <summary>
        /// The checkstate in the checkbox.
        /// </summary>
        private CheckState m_checkBoxState;

        /// <summary>
        /// Constructor for MergedCellCheckBoxClickedEventArgs.
        /// </summary>
        /// <param name="cell">The cell that contains the checkbox.</param>
        /// <param name="checkState">Current checkbox state</param>
        public CellCheckBoxEventArgs(UltraGridCell cell, CheckState checkState)
        {
            m_cell = cell;
            m_checkBoxState = checkState;
        }

        /// <summary>
        /// Gets the UltraGridCell using the checkbox.
        /// </summary>
        public UltraGridCell Cell
        {
            get
            {
                return m_cell;
            }
        }

        /// <summary>
        /// Gets the current checkbox state.
        /// </summary>
        public CheckState CurrentCheckState
        {
            get
            {
                return m_checkBoxState;
            }
        }
    }
    #endregion
}
