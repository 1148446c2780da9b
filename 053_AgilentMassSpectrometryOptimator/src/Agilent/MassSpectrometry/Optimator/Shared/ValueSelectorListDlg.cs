/*
 * Shows a dictionary of string values and check states as a two-column grid, with a checkbox
 * column and a value column, and returns the edited states. Each constructor copies the incoming
 * map into a new dictionary sorted by key, and InitializeGridList builds one row per entry from
 * that copy. Rows for fixed values are disabled so they cannot be toggled. Clicking a row or
 * pressing Space toggles the active row. OK writes every row's state back into the copy and adds
 * any comma-separated values typed in the text box as Checked, and GetSelectionMade returns that
 * copy.
 */
namespace Agilent.MassSpectrometry.Optimator.Shared
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;
    using Infragistics.Win.UltraWinGrid;

    public class ValueSelectorListDlg : Form
    {
        /// <summary>
        /// Keys that both name the two grid columns when they are added and look up their cells
        /// afterwards.
        /// </summary>
        private const string GRIDLIST_ROWSELECTOR_KEY = "RowSelector";
        private const string GRIDLIST_VALUE_KEY = "Value";
        private IContainer components;
        private Button btnOK;
        private TextBox txtValues;
        private UltraGrid ultraGridValueList;
        private Button btnCancel;
        /// <summary>
        /// Values whose rows are disabled in the grid; only the three-argument constructor fills
        /// it.
        /// </summary>
        private List<string> m_fixedValues = new List<string>();
        private CheckBoxOnHeader m_checkBoxOnHeaderSearchColGrid = new CheckBoxOnHeader();
        /// <summary>
        /// A new, key-sorted copy of the caller's map, so edits made on OK never touch the
        /// dictionary passed in; null if the caller passed null.
        /// </summary>
        private Dictionary<string, CheckState> m_mapKeyValues;

        public ValueSelectorListDlg(Dictionary<string, CheckState> mapKeyValues, bool bAllowEnterValues)
        {
            this.InitializeComponent();

            // Hiding the text box shrinks the form by the box height plus the gap above it: 20 +
            // (199 - 195) = 24 pixels with the designer layout.
            if (!bAllowEnterValues)
            {
                txtValues.Visible = false;
                this.Height -= (txtValues.Height + (txtValues.Top - ultraGridValueList.Bottom));
            }

            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            m_mapKeyValues = mapKeyValues;
            m_mapKeyValues = SortDictionary(m_mapKeyValues);
            // With a null map the grid is never built and OK is disabled, so the dialog can only
            // be cancelled.
            if (mapKeyValues == null)
            {
                btnOK.Enabled = false;
                return;
            }

            InitializeGridList();
        }

        public ValueSelectorListDlg(Dictionary<string, CheckState> mapKeyValues, bool bAllowEnterValues, List<string> fixedValues)
        {
            this.InitializeComponent();
            if (!bAllowEnterValues)
            {
                txtValues.Visible = false;
                this.Height -= (txtValues.Height + (txtValues.Top - ultraGridValueList.Bottom));
            }

            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            m_mapKeyValues = mapKeyValues;
            m_mapKeyValues = SortDictionary(m_mapKeyValues);

            if (mapKeyValues == null)
            {
                btnOK.Enabled = false;
                return;
            }

            // Fixed values must be stored before InitializeGridList, which reads them while adding
            // rows.
            if (fixedValues != null)
            {
                m_fixedValues.AddRange(fixedValues);
            }

            InitializeGridList();
        }

        /// <summary>
        /// Walks the rows from last to first and disables each row whose value text is in the given
        /// list; an empty list disables nothing.
        /// </summary>
        private void DisableGridListRows(List<string> defaultValues)
        {
            for (int iRow = ultraGridValueList.Rows.Count - 1; iRow >= 0; iRow--)
            {
                if (defaultValues.Contains(ultraGridValueList.Rows[iRow].Cells[GRIDLIST_VALUE_KEY].Text))
                {
                    ultraGridValueList.Rows[iRow].Activation = Activation.Disabled;
                }
            }
        }

        /// <summary>
        /// Copies the entries into a list, sorts it by key with string.CompareTo, and adds them to
        /// a new dictionary in that order. For example, {"b", "a"} is re-added as "a" then "b". A
        /// null input returns null.
        /// </summary>
        private static Dictionary<string, CheckState> SortDictionary(Dictionary<string, CheckState> dictInput)
        {
            if (dictInput == null)
            {
                return null;
            }

            Dictionary<string, CheckState> dictForReturn = new Dictionary<string, CheckState>();
            List<KeyValuePair<string, CheckState>> sortList = new List<KeyValuePair<string, CheckState>>(dictInput);
            sortList.Sort(delegate(KeyValuePair<string, CheckState> first, KeyValuePair<string, CheckState> second)
            {
                return first.Key.CompareTo(second.Key);
            }
            );

            for (int iPair = 0; iPair < sortList.Count; iPair++)
            {
                dictForReturn.Add(sortList[iPair].Key, sortList[iPair].Value);
            }

            return dictForReturn;
        }

        private void InitializeGridList()
        {
            // The header-checkbox object is set as the grid's creation filter before any columns
            // exist, and is later given the checkbox column's header.
            ultraGridValueList.CreationFilter = m_checkBoxOnHeaderSearchColGrid;

            UltraGridColumn newColumn;

            ultraGridValueList.DisplayLayout.MaxRowScrollRegions = 1;
            ultraGridValueList.DisplayLayout.MaxColScrollRegions = 1;
            // Binding an empty DataTable gives the layout a band 0, to which the two columns below
            // are added.
            ultraGridValueList.DataSource = new DataTable();

            newColumn = null;
            newColumn = ultraGridValueList.DisplayLayout.Bands[0].Columns.Add(GRIDLIST_ROWSELECTOR_KEY, String.Empty);
            newColumn.DataType = typeof(CheckState);
            newColumn.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.CheckBox;
            CheckBox checkBox = new CheckBox();
            // The checkbox column is pinned to a default CheckBox's height plus 2 pixels, so
            // auto-fit only widens the value column.
            newColumn.MinWidth = checkBox.Height + 2;
            newColumn.MaxWidth = checkBox.Height + 2;

            newColumn = ultraGridValueList.DisplayLayout.Bands[0].Columns.Add(GRIDLIST_VALUE_KEY, String.Empty);
            newColumn.DataType = Type.GetType("System.String");

            foreach (KeyValuePair<string, CheckState> kvp in m_mapKeyValues)
            {
                UltraGridRow newRow = ultraGridValueList.DisplayLayout.Bands[0].AddNew();
                newRow.Cells[GRIDLIST_VALUE_KEY].Value = kvp.Key;
                newRow.Cells[GRIDLIST_ROWSELECTOR_KEY].SetValue(kvp.Value, false);

                // Disabled rows are skipped by the Space and click handlers because both check
                // Activation before toggling.
                if (m_fixedValues.Contains(kvp.Key))
                {
                    newRow.Activation = Activation.Disabled;
                }
            }

            // Brings the first row to the top of the single row scroll region; an empty map adds
            // no rows, so this is skipped.
            if (ultraGridValueList.Rows.Count > 0)
            {
                ultraGridValueList.DisplayLayout.RowScrollRegions[0].FirstRow = ultraGridValueList.Rows[0];
            }

            // These overrides replace several designer settings: row selectors off, borders
            // removed, clicks select a single whole row, and columns cannot be sized or moved.
            ultraGridValueList.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            ultraGridValueList.DisplayLayout.Bands[0].Columns[1].Width = ultraGridValueList.Width;
            ultraGridValueList.DisplayLayout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;

            //
            // display layout header checkbox wiring
            //
            m_checkBoxOnHeaderSearchColGrid.RemoveAllCheckBoxesInHeader();
            m_checkBoxOnHeaderSearchColGrid.AddCheckBoxToHeader(ultraGridValueList.DisplayLayout.Bands[0].Columns[GRIDLIST_ROWSELECTOR_KEY].Header, CheckState.Unchecked);

            ultraGridValueList.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.None;
            ultraGridValueList.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.None;
            ultraGridValueList.DisplayLayout.Override.AllowColSizing = AllowColSizing.None;
            ultraGridValueList.DisplayLayout.Override.ColumnAutoSizeMode = ColumnAutoSizeMode.None;
            ultraGridValueList.DisplayLayout.Override.AllowColMoving = AllowColMoving.NotAllowed;
            ultraGridValueList.DisplayLayout.Override.AllowColSwapping = AllowColSwapping.NotAllowed;
            ultraGridValueList.DisplayLayout.Override.CellClickAction = CellClickAction.RowSelect;
            ultraGridValueList.DisplayLayout.Override.SelectTypeRow = SelectType.Single;
        }

        /// <summary>
        /// Returns the sorted copy. It holds the user's choices only after OK has run; after Cancel
        /// it still has the initial states, and it is null if the map was null.
        /// </summary>
        public Dictionary<string, CheckState> GetSelectionMade()
        {
            return m_mapKeyValues;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // Update commits any pending cell edit on the row before its check state is read.
                // The value cell's text is the key string, so each row overwrites its own entry.
                for (int iRow = ultraGridValueList.Rows.Count - 1; iRow >= 0; iRow--)
                {
                    ultraGridValueList.Rows[iRow].Update();

                    m_mapKeyValues[ultraGridValueList.Rows[iRow].Cells[GRIDLIST_VALUE_KEY].Text] = (CheckState)ultraGridValueList.Rows[iRow].Cells[GRIDLIST_ROWSELECTOR_KEY].Value;
                }

                if (txtValues.Visible)
                {
                    // Typed values are split on commas with empty pieces dropped, then trimmed.
                    // Only keys not already present are added, each as Checked. Example: " x, y,x"
                    // gives "x" and "y"; the second "x" is skipped, and an existing grid value
                    // keeps its grid state.
                    string[] valueArray = txtValues.Text.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                    for (int iString = valueArray.Length - 1; iString >= 0; iString--)
                    {
                        if (!String.IsNullOrEmpty(valueArray[iString]) && !m_mapKeyValues.ContainsKey(valueArray[iString].Trim()))
                        {
                            m_mapKeyValues.Add(valueArray[iString].Trim(), CheckState.Checked);
                        }
                    }
                }

                DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception)
            {
            }
        }

        private void txtValues_TextChanged(object sender, EventArgs e)
        {
        }

        private void ultraGridValueList_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Space toggles only an enabled active row. Checked becomes Unchecked, and
                // Unchecked or Indeterminate becomes Checked.
                if ((e.KeyCode == Keys.Space) && (ultraGridValueList.ActiveRow != null) && (ultraGridValueList.ActiveRow.Activation != Activation.Disabled))
                {
                    CheckState newState = (CheckState)ultraGridValueList.ActiveRow.Cells[GRIDLIST_ROWSELECTOR_KEY].Value;

                    if (newState == CheckState.Checked)
                    {
                        newState = CheckState.Unchecked;
                    }
                    else
                    {
                        newState = CheckState.Checked;
                    }

                    ultraGridValueList.ActiveRow.Cells[GRIDLIST_ROWSELECTOR_KEY].SetValue(newState, false);

                    // force the cell to paint
                    ultraGridValueList.ActiveRow.Cells[GRIDLIST_ROWSELECTOR_KEY].Column.Width += 1;
                    ultraGridValueList.ActiveRow.Cells[GRIDLIST_ROWSELECTOR_KEY].Column.Width -= 1;

                    // The key press is suppressed only when a toggle happened, so the grid's own
                    // Space handling does not act on it as well.
                    e.SuppressKeyPress = true;
                }
            }
            catch (Exception)
            {
            }
        }

        private void ultraGridValueList_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                // Hit-tests the click point. Header clicks are ignored, and a cell or row context
                // only confirms that the click landed on a row; the toggle is applied to the
                // active row.
                Infragistics.Win.UIElement uiElement = ultraGridValueList.DisplayLayout.UIElement.ElementFromPoint(new Point(e.X, e.Y));

                UltraGridCell clickedCell = uiElement.GetContext(typeof(UltraGridCell)) as UltraGridCell;
                UltraGridRow clickedRow = uiElement.GetContext(typeof(UltraGridRow)) as UltraGridRow;
                Infragistics.Win.UltraWinGrid.ColumnHeader clickedHeader = uiElement.GetContext(typeof(Infragistics.Win.UltraWinGrid.ColumnHeader)) as Infragistics.Win.UltraWinGrid.ColumnHeader;

                if ((ultraGridValueList.ActiveRow != null) && (ultraGridValueList.ActiveRow.Activation != Activation.Disabled) && (clickedHeader == null))
                {
                    if ((clickedCell != null) || (clickedRow != null))
                    {
                        CheckState newState = (CheckState)ultraGridValueList.ActiveRow.Cells[GRIDLIST_ROWSELECTOR_KEY].Value;

                        if (newState == CheckState.Checked)
                        {
                            newState = CheckState.Unchecked;
                        }
                        else
                        {
                            newState = CheckState.Checked;
                        }

                        ultraGridValueList.ActiveRow.Cells[GRIDLIST_ROWSELECTOR_KEY].SetValue(newState, false);

                        // force the cell to paint
                        ultraGridValueList.ActiveRow.Cells[GRIDLIST_ROWSELECTOR_KEY].Column.Width += 1;
                        ultraGridValueList.ActiveRow.Cells[GRIDLIST_ROWSELECTOR_KEY].Column.Width -= 1;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Escape and Return are handled before any control sees them, so Return runs the OK logic
        /// whatever has focus, including the text box. All other keys return false and are not
        /// consumed here.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                btnCancel_Click(null, null);
                return true;
            }
            else if (keyData == Keys.Return)
            {
                btnOK_Click(null, null);
                return true;
            }

            return false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. The constructor and InitializeGridList then replace several of these
        /// settings, including the sizable border, dotted borders, cell-select clicks and extended
        /// row selection.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            this.btnOK = new System.Windows.Forms.Button();
            this.txtValues = new System.Windows.Forms.TextBox();
            this.ultraGridValueList = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGridValueList)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(143, 222);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(78, 25);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // txtValues
            // 
            this.txtValues.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtValues.Location = new System.Drawing.Point(1, 199);
            this.txtValues.Name = "txtValues";
            this.txtValues.Size = new System.Drawing.Size(299, 20);
            this.txtValues.TabIndex = 1;
            this.txtValues.TextChanged += new System.EventHandler(this.txtValues_TextChanged);
            // 
            // ultraGridValueList
            // 
            this.ultraGridValueList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            appearance1.BackColor = System.Drawing.SystemColors.Window;
            this.ultraGridValueList.DisplayLayout.Appearance = appearance1;
            this.ultraGridValueList.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            this.ultraGridValueList.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.ultraGridValueList.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.WithinGroup;
            this.ultraGridValueList.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.ultraGridValueList.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.ultraGridValueList.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.CellSelect;
            this.ultraGridValueList.DisplayLayout.Override.ColumnSizingArea = Infragistics.Win.UltraWinGrid.ColumnSizingArea.EntireColumn;
            this.ultraGridValueList.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortSingle;
            this.ultraGridValueList.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.Office2003;
            this.ultraGridValueList.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Extended;
            this.ultraGridValueList.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.Extended;
            this.ultraGridValueList.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Extended;
            this.ultraGridValueList.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.ultraGridValueList.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.ultraGridValueList.Location = new System.Drawing.Point(1, 4);
            this.ultraGridValueList.Name = "ultraGridValueList";
            this.ultraGridValueList.Size = new System.Drawing.Size(299, 191);
            this.ultraGridValueList.TabIndex = 0;
            this.ultraGridValueList.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ultraGridValueList_MouseClick);
            this.ultraGridValueList.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ultraGridValueList_KeyDown);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(222, 222);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(78, 25);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // ValueSelectorListDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(301, 248);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.ultraGridValueList);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.txtValues);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ValueSelectorListDlg";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            ((System.ComponentModel.ISupportInitialize)(this.ultraGridValueList)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
