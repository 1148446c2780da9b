/*
 * Provides a modal dialog for adding columns to the sample grid, either by picking existing hidden
 * or custom columns or by typing a new column name and value. After construction, Init must hand
 * over a SampleInfoManager before the form loads, because AddCol_Load fills the list box from that
 * manager's custom column list and hidden columns. Each new list selection runs
 * ChangeUIOnColumnSelection, which resets the editors and stores the matching custom column in
 * m_CustomColumn; the text, leave and selection handlers then validate against it and set or clear
 * icons through the injected error provider. OK or a double-click fills parallel string arrays and
 * sets DialogResult, and the Get methods return those arrays.
 */
namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySamplePane
{
using Agilent.MassSpectrometry.LCMSAcquisition.PelriBex;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
using Agilent.MassSpectrometry.LCMSAcquisition.BravaTro;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using IAgtVoyErrorProvider = Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.ITallalorVoyErrorProvider;
using AgtVoySystemHelper = Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.PelriBex;
using AgtVoyDisplayErrorMessage = Agilent.MassSpectrometry.LCMSAcquisition.BravaTro.SyvaTiaDisplayErrorMessage;

    /// <summary>
    /// AddColumns Provides a popup window to add columns
    /// </summary>
    public class AddColumns : Form
    {
        /// <summary>
        /// Upper bound for txtColumnName text, checked only in txtColumnName_TextChanged: a
        /// 64-character name passes, while a 65-character name gets the invalid-value icon.
        /// </summary>
        private const int MAXUSERDEFINEDCOLUMNNAMELEN = 64;

        /// <summary>
        /// Static, so every instance shares one map from control to help topic ID; each constructor
        /// that finds the help XML node replaces the whole map. HelpRequestedEventHandler looks up
        /// the sender control in it.
        /// </summary>
        private static Dictionary<Control, string> helpIDMappings = new Dictionary<Control, string>();
        /// <summary>
        /// Result arrays read through the Get methods; they stay null until btnOk_Click or
        /// lbColumnType_DoubleClick fills them. Within one fill, index i of each array describes
        /// the same column.
        /// </summary>
        private string[] columnName;
        private string[] columnValue;
        private string[] columnType;
        private string[] columnDataType;
        private string[] columnFieldType;

        /// <summary>
        /// Set only in the new-column path of btnOk_Click, from lblColInfo text split on commas, so
        /// it names the list entry the typed column was based on.
        /// </summary>
        private string[] customColumnType;

        /// <summary>
        /// IAgtVoyErrorProvider instance to inform validation errors to the User.
        /// </summary>
        private IAgtVoyErrorProvider m_agtVoyErrorProvider;

        /// <summary>
        /// SampleInfoManager instance to manage sample info values related to the current method.
        /// </summary>
        private SampleInfoManager m_sampleInfoManager;

        /// <summary>
        /// Used by the constructor to assign help IDs and by HelpRequestedEventHandler to locate
        /// the help file.
        /// </summary>
        private AgtVoySystemHelper m_SystemHelper;
        /// <summary>
        /// Loaded in AddCol_Load from the sample info manager; ChangeUIOnColumnSelection,
        /// GetDisplayName, btnOk_Click and lbColumnType_DoubleClick all look names up in it.
        /// </summary>
        private AgtVoyCustomColumnList m_customColList;
        /// <summary>
        /// The custom column matching the current list selection, or null for the user-defined
        /// entry, for non-custom items and right after load. Every value validation handler
        /// branches on whether it is set.
        /// </summary>
        private AgtVoyCustomColumn m_CustomColumn;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox gbColumnType;
        private System.Windows.Forms.GroupBox gbColumnInfo;
        private System.Windows.Forms.Label lblColumnValue;
        private System.Windows.Forms.TextBox txtColumnName;
        private System.Windows.Forms.Label lblColumnName;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.ListBox lbColumnType;
        private System.Windows.Forms.Label lblColInfo;
        private System.Windows.Forms.GroupBox gbdataType;
        private System.Windows.Forms.RadioButton rbString;
        private System.Windows.Forms.RadioButton rbNumeric;
        /// <summary>
        /// cbColumnValue and txtColumnValue are alternative value editors;
        /// ChangeUIOnColumnSelection shows the combo for file or folder browser custom columns and
        /// the text box otherwise, and btnOk_Click reads whichever one txtColumnValue.Visible
        /// points to.
        /// </summary>
        private System.Windows.Forms.ComboBox cbColumnValue;
        private System.Windows.Forms.TextBox txtColumnValue;
        private System.Windows.Forms.Label lblDisplayName;


        /// <summary>
        /// creating a string for all ColumnFieldType
        /// </summary>
        /// <returns></returns>
        public string[] GetColumnFieldTypes()
        {
            // Returns the field itself, so the caller gets the same array instance that the dialog
            // filled.
            return columnFieldType;
        }

        /// <summary>
        /// creating a string for all ColumnNames
        /// </summary>
        /// <returns></returns>
        public string[] GetColumnNames()
        {
            return columnName;
        }
        /// <summary>
        /// creating a string for all ColumnValues
        /// </summary>
        /// <returns></returns>
        public string[] GetColumnValues()
        {
            return columnValue;
        }
        /// <summary>
        /// // creating a string for all ColumnTypes
        /// </summary>
        /// <returns></returns>
        public string[] GetColumnTypes()
        {
            // In the existing-column paths of btnOk_Click and lbColumnType_DoubleClick this array
            // is not reassigned, so it holds null or whatever an earlier fill left.
            return columnType;
        }
        /// <summary>
        /// // creating a string for all ColumnDataTypes
        /// </summary>
        /// <returns></returns>
        public string[] GetColumnDataTypes()
        {
            // Filled only by the new-column path of btnOk_Click, as a one-element array holding
            // "8" or "5" depending on the radio buttons.
            return columnDataType;
        }
        /// <summary>
        /// // creating a string for all CustomColumnTypes
        /// </summary>
        /// <returns></returns>
        public string[] GetCustomColumnTypes()
        {
            // Filled only by the new-column path of btnOk_Click; null otherwise.
            return customColumnType;
        }
           
        /// <summary>
        /// Constructor
        /// </summary>
        public AddColumns(IAgtVoyErrorProvider errorProvider)
        {
            // Construction failures are traced and rethrown to the caller, and the exit trace runs
            // on both paths through the finally block.
            try
            {
                TraceMe.Entry((uint)TraceKeywords.AgtVoySamplePane, "AddColumns::AddColumns");
                // Must run first, since the following lines touch rbString and pass the fully
                // built form to AssignHelpIds.
                InitializeComponent();

                m_agtVoyErrorProvider = errorProvider;                

                // String is the default data type; checking one radio button clears the other
                // because both sit in gbdataType.
                this.rbString.Checked=true;               

                // Delegate handed to AssignHelpIds together with the form, so help requests end up
                // in HelpRequestedEventHandler.
                HelpEventHandler helpRequestedEventHandler = new HelpEventHandler(HelpRequestedEventHandler);
                this.m_SystemHelper = new AgtVoySystemHelper();
                // The SamplePane resource is parsed as XML text, and the dialog node is selected
                // from it with the IDS_STR_DIALOG_NODE XPath.
                XmlElement helpXMLPath = GetXMLElement(Properties.Resources.SamplePane, Properties.Resources.IDS_STR_DIALOG_NODE);

                // When the node is missing, helpIDMappings keeps whatever an earlier instance
                // stored, and help requests find no topic for this form's controls.
                if (helpXMLPath != null)
                {
                    helpIDMappings = this.m_SystemHelper.AssignHelpIds(this, helpXMLPath, helpRequestedEventHandler);
                }                
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint((uint)TraceKeywords.AgtVoySamplePane, "AddColumns::AddColumns", "Excepction:- " + ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit((uint)TraceKeywords.AgtVoySamplePane, "AddColumns::AddColumns");
            }
        }


        /// <summary>
        /// Initialization API to be called after the object is created
        /// </summary>
        /// <param name="sampleInfoManager"></param>
        public void Init(SampleInfoManager sampleInfoManager)
        {
            // Must be called before the form is shown, because AddCol_Load reads the custom column
            // list and hidden columns from this manager.
            TraceMe.Entry((uint)TraceKeywords.AgtVoySamplePane, "AddColumns::Init");
            this.m_sampleInfoManager = sampleInfoManager;           
            TraceMe.Exit((uint)TraceKeywords.AgtVoySamplePane, "AddColumns::Init");
        }
       
        /// <summary>
        /// AddCol_Load (On loading the AddColumns source Form
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AddCol_Load(object sender, EventArgs e)
        {
            try
            {
                TraceMe.Entry((uint)TraceKeywords.AgtVoySamplePane, "AddColumns.AddCol_Load");
                // The list ends up holding the resource entry added by InitializeComponent first,
                // then every custom column name, then the hidden columns.
                m_customColList = m_sampleInfoManager.GetCustomColumnList();

                if (m_customColList != null)
                {
                    for (int i = 0; i < m_customColList.CustomColumnCount; i++)
                    {
                        // A null name with an index fetches the custom column by position, from 0
                        // up to CustomColumnCount - 1.
                        AgtVoyCustomColumn customColumn = m_customColList.GetCustomColumn(null, i);
                        this.lbColumnType.Items.Add(customColumn.Name);
                    }
                }

                // Hidden columns are columns the grid currently does not show, and they become
                // candidates to add back.
                string[] hiddenColNames = m_sampleInfoManager.GetHiddenColumns();
                foreach (string strCol in hiddenColNames)
                {
                    // Skip if the column name is Method OR OverWriteDataFile, as these two ColumnInfo are updated & tracked seperately
                    if (string.Equals(strCol, "Method", StringComparison.OrdinalIgnoreCase)
                        || string.Equals(strCol, "OverWriteDataFile", StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }

                    // Known columns go in as ColumnInfo objects so the OK and double-click paths
                    // can read Key, Value and FieldType from them; unknown names go in as plain
                    // strings and those paths then query the manager by name.
                    ColumnInfo colInfo = m_sampleInfoManager.GetColumn(strCol);
                    if (colInfo != null)
                    {
                        this.lbColumnType.Items.Add(colInfo);
                    }                    
                    else // User Defined Column 
                    {
                        this.lbColumnType.Items.Add(strCol);
                    }
                }

                // Nothing is selected when the list is empty, and btnOk_Click would then reach its
                // last branch with zero selected items.
                if (this.lbColumnType.Items.Count > 0)
                {
                    // Setting SelectedIndex may raise SelectedIndexChanged, but the following
                    // lines set lblColInfo, lblDisplayName and m_CustomColumn directly, so the
                    // starting state does not depend on that handler. Because lblColInfo now
                    // matches the first item, reselecting it later returns early in
                    // lbColumnType_SelectedIndexChanged.
                    this.lbColumnType.SelectedIndex = 0;
                    this.lblColInfo.Text = this.lbColumnType.SelectedItem.ToString();
                    this.lblDisplayName.Text = GetDisplayName(this.lblColInfo.Text);
                    m_CustomColumn = null;
                }
            }
            catch (Exception exc)
            {
                // Load errors are shown but not rethrown, so the dialog still opens with whatever
                // part of the list was filled.
                TraceMe.TraceException((uint)TraceKeywords.AgtVoySamplePane, "AddColumns.AddCol_Load", exc);
                AgtVoyDisplayErrorMessage.Show(exc);
            }
            finally
            {
                TraceMe.Exit((uint)TraceKeywords.AgtVoySamplePane, "AddColumns.AddCol_Load");
            }

        }        

        /// <summary>
        /// btnOK_Click (On Clicking Ok the selected Value is Added as Particular Column)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                TraceMe.Entry((uint)TraceKeywords.AgtVoySamplePane, "AddColumns.btnOk_Click");

                // Validation runs before anything is stored; on failure a message is shown and the
                // dialog stays open with nothing assigned.
                if (ValidateUI() == false)
                {
                    AgtVoyMessageBox.ShowMessage(this,
                                                AgtVoySamplePane.Properties.Resources.IDS_STR_VALUEMISSING,
                                                MessageBoxIcon.Error);
                    return;
                }

                // Three cases: a typed name creates a new column; an empty name while lblColInfo
                // is set means the user-defined or custom entry was left incomplete; an empty name
                // with an empty lblColInfo means an existing hidden column was picked, since
                // ChangeUIOnColumnSelection clears lblColInfo for those.
                if (!string.IsNullOrEmpty(this.txtColumnName.Text.Trim()))
                {

                    // Split on commas, so a name like "A,B" yields {"A","B"} and the result arrays
                    // can hold more than one element.
                    this.customColumnType = this.lblColInfo.Text.Split(',');
                    this.columnName = this.txtColumnName.Text.Split(',');

                    // The visible editor decides which text becomes the value, matching the layout
                    // ChangeUIOnColumnSelection chose for the selection.
                    if (this.txtColumnValue.Visible == true)
                    {
                        this.columnValue = this.txtColumnValue.Text.Split(',');

                        // Relies on the icon left by the TextChanged, Leave or selection handlers;
                        // when one is present the method returns without a message and the dialog
                        // stays open.
                        string strErrorMsg = m_agtVoyErrorProvider.GetError(NotificationType.Acquisition, this.txtColumnValue);

                        //Wrong data added into Data Grid
                        if (!string.IsNullOrEmpty(strErrorMsg))
                        {
                            return;
                        }
                    }
                    else
                    {
                        this.columnValue = this.cbColumnValue.Text.Split(',');
                        string strErrorMsg = m_agtVoyErrorProvider.GetError(NotificationType.Acquisition, this.cbColumnValue);
                        //Wrong data added into Data Grid
                        if (!string.IsNullOrEmpty(strErrorMsg))
                        {
                            return;
                        }
                    }

                    // Each data type is stored as a one-element array: "8" when rbString is
                    // checked, "5" otherwise. For custom columns gbdataType is disabled, but the
                    // radio state is still read here.
                    if (rbString.Checked)
                    {
                        this.columnDataType = "8".Split(',');
                    }
                    else
                    {
                        this.columnDataType = "5".Split(',');
                    }

                    // The lookup key is ColumnInfo.Key for known columns and the item text for
                    // plain string entries.
                    ColumnInfo ci = this.lbColumnType.SelectedItem as ColumnInfo;
                    string columnItemKey = ci != null ? ci.Key : this.lbColumnType.SelectedItem.ToString();
                    // A non-null match marks the new column as CUSTOM in both type arrays; when
                    // the lookup returns null, as for a plain string entry it doesn't know, both
                    // become USER.
                    AgtVoyCustomColumn customColumn = m_customColList.GetCustomColumn(columnItemKey, 0);

                    if (customColumn != null)
                    {
                        this.columnType = "CUSTOM".Split(',');
                        this.columnFieldType = "CUSTOM".Split(',');
                    }
                    else
                    {
                        this.columnType = "USER".Split(',');
                        this.columnFieldType = "USER".Split(',');
                    }

                    // Closing here ends the modal dialog with OK so the caller can read the filled
                    // arrays.
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }
                else if (!string.IsNullOrEmpty(this.lblColInfo.Text))
                {
                    //Column name is empty
                    m_agtVoyErrorProvider.SetErrorIcon(NotificationType.Acquisition,
                                                        this.txtColumnName,
                                                        AgtVoySamplePane.Properties.Resources.IDS_STR_COLUMN_NAME_MISSING);

                    AgtVoyMessageBox.ShowMessage(this,
                                                AgtVoySamplePane.Properties.Resources.IDS_STR_VALUEMISSING,
                                                MessageBoxIcon.Error);
                    return;

                }
                else
                {                    
                    // All three arrays are sized to the number of selected items, so with two
                    // items selected each array has length 2.
                    this.columnName = new string[this.lbColumnType.SelectedItems.Count];
                    this.columnValue = new string[this.lbColumnType.SelectedItems.Count];
                    this.columnFieldType = new string[this.lbColumnType.SelectedItems.Count];

                    for (int i = 0; i < this.lbColumnType.SelectedItems.Count; i++)
                    {
                        ColumnInfo colInfo = this.lbColumnType.SelectedItems[i] as ColumnInfo;
                        // ColumnInfo entries carry their own key, value and field type, while
                        // plain string entries take their value and field type from the manager's
                        // sample info by name.
                        if (colInfo != null)
                        {
                            this.columnName[i] = colInfo.Key;
                            this.columnValue[i] = colInfo.Value;
                            this.columnFieldType[i] = colInfo.FieldType;
                        }
                        else
                        {
                            this.columnName[i] = this.lbColumnType.SelectedItems[i].ToString();
                            this.columnValue[i] = m_sampleInfoManager.GetColumnValue(InfoType.SampleInfo, this.columnName[i]);
                            this.columnFieldType[i] = this.m_sampleInfoManager.GetColumnFieldType(this.columnName[i]);
                        }

                        if (m_sampleInfoManager != null)
                        {
                            // Marks each added column as shown, so it stops being reported as
                            // hidden.
                            m_sampleInfoManager.AddUpdateShowHideStatus(this.columnName[i], true);
                        }
                    }
                    // Only DialogResult is set on this path; for a form shown with ShowDialog,
                    // setting it is enough to end the dialog.
                    this.DialogResult = DialogResult.OK;
                }
            }
            catch (Exception exc)
            {
                // Any failure is traced and shown, and the dialog stays open.
                TraceMe.TraceException((uint)TraceKeywords.AgtVoySamplePane, "AddColumns.btnOk_Click", exc);
                AgtVoyDisplayErrorMessage.Show(exc);
            }
            finally
            {
                TraceMe.Exit((uint)TraceKeywords.AgtVoySamplePane, "AddColumns.btnOk_Click");
            }
        }

        /// <summary>
        /// btnCancel_Click (On Clicking Cancel the AddColumns Form gets closed)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            TraceMe.Entry((uint)TraceKeywords.AgtVoySamplePane, "AddColumns::btnCancel_Click");
            // The designer also gives btnCancel a Cancel DialogResult; setting it here and closing
            // keeps the result the same when the handler runs.
            this.DialogResult = DialogResult.Cancel;
            TraceMe.Exit((uint)TraceKeywords.AgtVoySamplePane, "AddColumns::btnCancel_Click");
            Close();
        }

        /// <summary>
        /// Handles the SelectedIndexChanged event of the lbColumnType control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data. This event is added by visual designer, 
        /// hence DO NOT change the signature</param>
        private void lbColumnType_SelectedIndexChanged(object sender, EventArgs e)
        {
            TraceMe.Entry((uint)TraceKeywords.AgtVoySamplePane, "AddColumns.lbColumnType_SelectedIndexChanged");

            try
            {
                // SelectedItem is null when the selection is cleared, and there is nothing to
                // reconfigure.
                if (this.lbColumnType.SelectedItem == null)
                {
                    return;
                }

                // Reselecting the item already shown in lblColInfo (ignoring case) returns early,
                // so the typed name and value are not wiped.
                if (string.Equals(this.lbColumnType.SelectedItem.ToString(), this.lblColInfo.Text, StringComparison.OrdinalIgnoreCase))
                {
                    return;
                }

                // Exceptions rethrown by ChangeUIOnColumnSelection are only traced here, leaving
                // the dialog in whatever partly reset state they interrupted.
                ChangeUIOnColumnSelection();
            }
            catch (Exception exc)
            {
                TraceMe.TraceException((uint)TraceKeywords.AgtVoySamplePane, "AddColumns.lbColumnType_SelectedIndexChanged", exc);
            }
            finally
            {
                TraceMe.Exit((uint)TraceKeywords.AgtVoySamplePane, "AddColumns.lbColumnType_SelectedIndexChanged");
            }
        }



        /// <summary>
        /// to Add a column based on double click in list
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lbColumnType_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                TraceMe.Entry((uint)TraceKeywords.AgtVoySamplePane | (uint)TraceCategories.Method, "AddColumns::lbColumnType_DoubleClick");

                // A double-click with nothing selected does nothing.
                if (this.lbColumnType.SelectedIndices.Count > 0)
                {
                    string selectedItem = this.lbColumnType.SelectedItem.ToString();

                    // The user-defined entry needs a name and value typed in, so a double-click on
                    // it is ignored and OK must be used.
                    if (!string.IsNullOrEmpty(selectedItem) && selectedItem.Equals("User Defined Column"))
                    {
                        return;
                    }

                    // Custom columns also need a value first, so the quick-add below runs only
                    // when the lookup finds no custom column with this name.
                    AgtVoyCustomColumn customColumn = m_customColList.GetCustomColumn(selectedItem, -1);

                    if (customColumn == null)
                    {
                        // Same fill as the existing-column branch of btnOk_Click: one element per
                        // selected item, with columnType and columnDataType left untouched.
                        this.columnName = new string[this.lbColumnType.SelectedItems.Count];
                        this.columnValue = new string[this.lbColumnType.SelectedItems.Count];
                        this.columnFieldType = new string[this.lbColumnType.SelectedItems.Count];

                        for (int i = 0; i < this.lbColumnType.SelectedItems.Count; i++)
                        {
                            ColumnInfo colInfo = this.lbColumnType.SelectedItems[i] as ColumnInfo;
                            if (colInfo != null)
                            {
                                this.columnName[i] = colInfo.Key;
                                this.columnValue[i] = colInfo.Value;
                                this.columnFieldType[i] = colInfo.FieldType;
                            }
                            else
                            {
                                this.columnName[i] = this.lbColumnType.SelectedItems[i].ToString();
                                this.columnValue[i] = m_sampleInfoManager.GetColumnValue(InfoType.SampleInfo, this.columnName[i]);
                                this.columnFieldType[i] = this.m_sampleInfoManager.GetColumnFieldType(this.columnName[i]);
                            }

                            if (m_sampleInfoManager != null)
                            {
                                m_sampleInfoManager.AddUpdateShowHideStatus(this.columnName[i], true);
                            }
                        }

                        // Unlike the matching OK branch, this path also calls Close explicitly
                        // after setting the result.
                        this.DialogResult = DialogResult.OK;
                        this.Close();
                    }
                }
            }
            catch (Exception exc)
            {
                TraceMe.TraceException((uint)TraceKeywords.AgtVoySamplePane, "AddColumns.lbColumnType_DoubleClick", exc);
                AgtVoyDisplayErrorMessage.Show(exc);
            }
            finally
            {
                TraceMe.Exit((uint)TraceKeywords.AgtVoySamplePane, "AddColumns.lbColumnType_DoubleClick");
            }
        }

        /// <summary>
        /// Handles the TextChanged event of the cbColumnValue control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void cbColumnValue_TextChanged(object sender, EventArgs e)
        {
            TraceMe.Entry((uint)TraceKeywords.AgtVoySamplePane | (uint)TraceCategories.Function, "AddColumns::cbColumnValue_TextChanged");

            try
            {
                bool validated = true;
                // With no custom column selected, cbColumnValue text is not checked and any icon
                // on it is cleared.
                if (m_CustomColumn != null)
                {
                    // A custom column with a ValidationProgId validates the raw text itself;
                    // otherwise the text is checked as a file or folder path, except for the
                    // IDS_STR_OTHER_METHOD entry, which opens a browse dialog and is left valid.
                    if (!string.IsNullOrEmpty(m_CustomColumn.ValidationProgId))
                    {
                        string validationString = this.cbColumnValue.Text;
                        validated = m_CustomColumn.Validate(validationString);
                    }
                    else if (!this.cbColumnValue.Text.Equals(AgtVoySamplePane.Properties.Resources.IDS_STR_OTHER_METHOD))
                    {
                        validated = ValidateFileFolderPath(); ;
                    }
                }

                // Clear any error icon
                if (validated == true)
                {
                    // The icon set or cleared here is what btnOk_Click later reads back through
                    // GetError.
                    m_agtVoyErrorProvider.ClearIcons(this.cbColumnValue);
                }
                else
                {
                    this.m_agtVoyErrorProvider.SetErrorIcon(NotificationType.Acquisition,
                                                this.cbColumnValue,
                                                AgtVoySamplePane.Properties.Resources.IDS_STR_INVALIDVALUE);
                }
            }
            catch (Exception exc)
            {
                // Exceptions are only traced, so typing never produces an error dialog.
                TraceMe.TracePrint((uint)TraceKeywords.AgtVoySamplePane | (uint)TraceCategories.Function, "AddColumns::cbColumnValue_TextChanged", "Excepction:- " + exc.ToString());
            }
            finally
            {
                TraceMe.Exit((uint)TraceKeywords.AgtVoySamplePane | (uint)TraceCategories.Function, "AddColumns::cbColumnValue_TextChanged");
            }
        }

        /// <summary>
        /// Handles the TextChanged event of the txtColumnValue control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void txtColumnValue_TextChanged(object sender, EventArgs e)
        {
            try
            {
                TraceMe.Entry((uint)TraceKeywords.AgtVoySamplePane | (uint)TraceCategories.Function, "AddColumns::txtColumnValue_TextChanged");                
                bool validated = true;

                // A custom column validates the trimmed text; for a user-defined column only the
                // numeric option is checked, and string values always pass.
                if (m_CustomColumn != null)
                {
                    string validationString = this.txtColumnValue.Text.Trim();
                    validated = m_CustomColumn.Validate(validationString);
                }
                else
                {
                    // rbNumeric.Enabled is false for custom columns, because
                    // ChangeUIOnColumnSelection disables gbdataType for them, so the numeric test
                    // applies only to user-defined columns.
                    if (this.rbNumeric.Checked && this.rbNumeric.Enabled)
                    {
                        //Remove the leading and trailing spaces as it is causing errors during MSD Sampling
                        if (AgtVoyUtilities.CheckForNumericOnly(this.txtColumnValue.Text.Trim()))
                        {
                            validated = true;
                        }
                        else
                        {
                            validated = false;
                        }
                    }
                    else
                    {
                        validated = true;
                    }
                }

                // Clear any error icon
                if (validated == true)
                {
                    // The icon on txtColumnValue is what btnOk_Click reads back through GetError
                    // before accepting the value.
                    m_agtVoyErrorProvider.ClearIcons(this.txtColumnValue);
                }
                else
                {
                    m_agtVoyErrorProvider.SetErrorIcon(NotificationType.Acquisition,
                                                this.txtColumnValue,
                                                AgtVoySamplePane.Properties.Resources.IDS_STR_INVALIDVALUE);
                }
            }
            catch (Exception exc)
            {
                TraceMe.TracePrint((uint)TraceKeywords.AgtVoySamplePane, "AddColumns::txtColumnValue_TextChanged", "Excepction:- " + exc.ToString());
            }
            finally
            {
                TraceMe.Exit((uint)TraceKeywords.AgtVoySamplePane | (uint)TraceCategories.Function, "AddColumns::txtColumnValue_TextChanged");
            }
        }

        /// <summary>
        /// Handles the TextChanged event of the txtColumnName control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void txtColumnName_TextChanged(object sender, EventArgs e)
        {
            TraceMe.Entry((uint)TraceKeywords.AgtVoySamplePane | (uint)TraceCategories.Function, "AddColumns::txtColumnName_TextChanged");

            try
            {                
                bool validated = true;
                string columnNameText = this.txtColumnName.Text;

                // An empty name is valid here; btnOk_Click handles the empty case itself. Only the
                // length limit is checked, so a 65-character name gets the icon.
                if (!string.IsNullOrEmpty(columnNameText))
                {
                    if (columnNameText.Length > MAXUSERDEFINEDCOLUMNNAMELEN)
                    {
                        validated = false;
                    }
                }

                // Clear any error icon
                if (validated == true)
                {
                    // The icon here only marks the name box; btnOk_Click queries the error
                    // provider for the value editors, not for txtColumnName.
                    m_agtVoyErrorProvider.ClearIcons(this.txtColumnName);
                }
                else
                {
                    m_agtVoyErrorProvider.SetErrorIcon(NotificationType.Acquisition,
                                                        this.txtColumnName,
                                                        AgtVoySamplePane.Properties.Resources.IDS_STR_INVALIDVALUE);
                }
            }
            catch (Exception exc)
            {
                TraceMe.TracePrint((uint)TraceKeywords.AgtVoySamplePane | (uint)TraceCategories.Function, "AddColumns::txtColumnName_TextChanged", "Excepction:- " + exc.ToString());
            }
            finally
            {
                TraceMe.Exit((uint)TraceKeywords.AgtVoySamplePane | (uint)TraceCategories.Function, "AddColumns::txtColumnName_TextChanged");
            }
        }

        /// <summary>
        /// Handles the DropDown event of the cbColumnValue control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void cbColumnValue_DropDown(object sender, EventArgs e)
        {
            TraceMe.Entry((uint)TraceKeywords.AgtVoySamplePane | (uint)TraceCategories.Function, "AddColumns::cbColumnValue_DropDown");

            try
            {
                // Clear any error icon
                this.m_agtVoyErrorProvider.ClearIcons(this.cbColumnValue);
            }
            catch (Exception exc)
            {
                TraceMe.TracePrint((uint)TraceKeywords.AgtVoySamplePane | (uint)TraceCategories.Function, "AddColumns::cbColumnValue_DropDown", "Exception:- " + exc.ToString());
                // Unlike the other value handlers, this one rethrows after tracing.
                throw;
            }
            finally
            {
                TraceMe.Exit((uint)TraceKeywords.AgtVoySamplePane | (uint)TraceCategories.Function, "AddColumns::cbColumnValue_DropDown");
            }

        }

        /// <summary>
        /// Handles the Leave event of the cbColumnValue control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void cbColumnValue_Leave(object sender, EventArgs e)
        {
            try
            {
                TraceMe.Entry((uint)TraceKeywords.AgtVoySamplePane | (uint)TraceCategories.Event, "AddColumns::cbColumnValue_Leave");

                bool isValidated = false;

                // For cases, Like File or Folder, need custom code to change it into absolute path, 
                // where in possible the App will do it
                if (!string.IsNullOrEmpty(m_CustomColumn.ValidationProgId))
                {
                    string validationString = string.Empty;
                    validationString = this.cbColumnValue.Text;
                    isValidated = m_CustomColumn.Validate(validationString);
                    this.cbColumnValue.Text = validationString;
                }
                else
                {
                    // Without a ValidationProgId the text is checked as a path, with relative
                    // paths resolved against BaseFolder.
                    isValidated = ValidateFileFolderPath();
                }

                // Clear any error icon
                if (isValidated == true)
                {
                    m_agtVoyErrorProvider.ClearIcons(this.cbColumnValue);
                }
                else
                {
                    m_agtVoyErrorProvider.SetErrorIcon(NotificationType.Acquisition,
                                                this.cbColumnValue,
                                                AgtVoySamplePane.Properties.Resources.IDS_STR_INVALIDVALUE);
                }
            }
            catch (Exception exc)
            {
                // Any exception while validating is traced and not rethrown, leaving the icon as
                // it was.
                TraceMe.TracePrint((uint)TraceKeywords.AgtVoySamplePane | (uint)TraceCategories.Event, "AddColumns::cbColumnValue_Leave", "Excepction:- " + exc.ToString());
            }
            finally
            {
                TraceMe.Exit((uint)TraceKeywords.AgtVoySamplePane | (uint)TraceCategories.Event, "AddColumns::cbColumnValue_Leave");
            }
        }

        /// <summary>
        /// Handles the SelectedIndexChanged event of the cbColumnValue control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void cbColumnValue_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                TraceMe.Entry((uint)TraceKeywords.AgtVoySamplePane, "AddColumns::cbColumnValue_Click");

                // The IDS_STR_OTHER_METHOD entry acts as a browse command for file or folder
                // browser custom columns; any other choice is validated like a typed value.
                if (this.cbColumnValue.Text.Equals(AgtVoySamplePane.Properties.Resources.IDS_STR_OTHER_METHOD))
                {
                    if ((m_CustomColumn != null) && m_CustomColumn.Subtype == CustomColumnSubtype.CustomColumnFileFolderBrowser)
                    {
                        //Take action based on FILE or FOLDER
                        if (m_CustomColumn.FileOrFolder.Equals("File"))
                        {
                            // Open a file selection dialog
                            // Pack filter data into a filter string
                            string filterStr = String.Empty;
                            // GetFilterTypes supplies the OpenFileDialog filter pairs, which are
                            // joined with "|" into one filter string.
                            string[] filterArray = null;

                            filterArray = m_CustomColumn.GetFilterTypes();

                            int i;
                            // Adds a separator after every element but the last: {"Text
                            // (*.txt)|*.txt", "All (*.*)|*.*"} becomes "Text (*.txt)|*.txt|All
                            // (*.*)|*.*"; an empty array gives an empty filter.
                            for ( i = 0; i < filterArray.GetLength(0); i++ )
                            {
                                filterStr += filterArray[i];
                                if ( i != filterArray.GetLength(0) - 1 )
                                    filterStr += "|";
                            }
                            OpenFileDialog folderDlg = new OpenFileDialog();
                            folderDlg.Filter = filterStr;
                            // The dialog opens in the column's base folder, and RestoreDirectory
                            // puts the process current directory back after it closes.
                            folderDlg.InitialDirectory = m_CustomColumn.BaseFolder;
                            folderDlg.RestoreDirectory = true;
                            if (System.Windows.Forms.DialogResult.OK == folderDlg.ShowDialog())
                            {
                                // New File path is from File Sel dlg
                                if ( cbColumnValue.Items.Contains( folderDlg.FileName ) == false)
                                {
                                    cbColumnValue.Items.Insert(0, folderDlg.FileName);
                                    cbColumnValue.SelectedIndex = 0;
                                }
                                else
                                {
                                    cbColumnValue.SelectedIndex = cbColumnValue.Items.IndexOf( folderDlg.FileName );
                                }
                            }
                            else
                            {
                                // Clear
                                cbColumnValue.Text = String.Empty;
                            }
                        }
                        else
                        {
                            // Folder selection starts at BaseFolder, and the chosen path is
                            // written to the text only, not added to the items.
                            FolderBrowserDialog folderDlg = new FolderBrowserDialog();
                            folderDlg.SelectedPath = m_CustomColumn.BaseFolder;
                            if (folderDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                            {
                                cbColumnValue.Text = folderDlg.SelectedPath;
                            }
                        }
                    }
                }
                else
                {
                    // Same validation as cbColumnValue_Leave, applied to a value picked from the
                    // list.
                    bool isValidated = false;

                    // For cases, Like File or Folder, need custom code to change it into absolute path, 
                    // where in possible the App will do it
                    if (!string.IsNullOrEmpty(m_CustomColumn.ValidationProgId))
                    {
                        string validationString = string.Empty;
                        validationString = this.cbColumnValue.Text;
                        isValidated = m_CustomColumn.Validate(validationString);
                        this.cbColumnValue.Text = validationString;
                    }
                    else
                    {
                        isValidated = ValidateFileFolderPath();
                    }

                    // Clear any error icon
                    if (isValidated == true)
                    {
                        m_agtVoyErrorProvider.ClearIcons(this.cbColumnValue);
                    }
                    else
                    {
                        m_agtVoyErrorProvider.SetErrorIcon(NotificationType.Acquisition,
                                                    this.cbColumnValue,
                                                    AgtVoySamplePane.Properties.Resources.IDS_STR_INVALIDVALUE);
                    }
                }
            }
            catch (Exception exc)
            {
                // Exceptions, including those from the file dialogs, are only traced.
                TraceMe.TracePrint((uint)TraceKeywords.AgtVoySamplePane, "AddColumns::cbColumnValue_Click", "Excepction:- " + exc.ToString());
            }
            finally
            {
                TraceMe.Exit((uint)TraceKeywords.AgtVoySamplePane, "AddColumns::cbColumnValue_Click");
            }
        }


        /// <summary>
        /// Returns true for empty combo text, otherwise the custom column's Validate result on an
        /// absolute path; with no custom column, non-empty text is invalid.
        /// </summary>
        private bool ValidateFileFolderPath()
        {
            try
            {
                TraceMe.Entry((uint)TraceKeywords.AgtVoySamplePane | (uint)TraceCategories.Method, "AddColumns::ValidateFileFolderPath");
                bool isValidated = false;
                
                // An empty value is accepted, so a file or folder column may be added without a
                // path.
                if (string.IsNullOrEmpty(cbColumnValue.Text))
                {
                    // Empty text is allowed
                    isValidated = true;
                }
                else if (m_CustomColumn != null)
                {
                    string validationString = string.Empty;

                    // We will need to pack it to absolute path, if we received only relative path.
                    if (!Path.IsPathRooted(cbColumnValue.Text))
                    {
                        validationString = Path.Combine(m_CustomColumn.BaseFolder, cbColumnValue.Text);
                    }
                    else
                        validationString = cbColumnValue.Text;

                    isValidated = m_CustomColumn.Validate(validationString);
                }
                else
                    isValidated = false;

                return isValidated;
            }
            catch (Exception exc)
            {
                TraceMe.TracePrint((uint)TraceKeywords.AgtVoySamplePane | (uint)TraceCategories.Method, "AddColumns::ValidateFileFolderPath", "Excepction:- " + exc.ToString());
                // Any exception while building or validating the path counts as invalid instead of
                // propagating.
                return false;
            }                
            finally
            {
                TraceMe.Exit((uint)TraceKeywords.AgtVoySamplePane | (uint)TraceCategories.Method, "AddColumns::ValidateFileFolderPath");
            }
        }

        /// <summary>
        /// Resets the editors for the newly selected list item, then enables and arranges them for
        /// the user-defined entry or a custom column, and records the matching custom column in
        /// m_CustomColumn.
        /// </summary>
        private void ChangeUIOnColumnSelection()
        {
            try
            {
                TraceMe.Entry((uint)TraceKeywords.AgtVoySamplePane | (uint)TraceCategories.Method, "AddColumns::ChangeUIOnColumnSelection");

                // Starts from a blank, disabled state; if the item matches neither case below, the
                // controls stay this way and lblColInfo stays empty, which routes btnOk_Click to
                // its existing-column branch.
                this.lblColInfo.Text = string.Empty;
                this.lblDisplayName.Text = string.Empty;

                EnableDisableControls(false);
                this.txtColumnValue.Text = string.Empty;
                this.txtColumnName.Text = string.Empty;

                this.cbColumnValue.Text = string.Empty;

                // Icons are cleared after the text resets, because setting Text raises the
                // TextChanged handlers, which can set icons using the previous m_CustomColumn.
                m_agtVoyErrorProvider.ClearIcons(this.cbColumnValue);
                m_agtVoyErrorProvider.ClearIcons(this.txtColumnValue);
                m_agtVoyErrorProvider.ClearIcons(this.txtColumnName);

                string selectedItem = this.lbColumnType.SelectedItem.ToString();
                // The user-defined entry enables name, value and data type, uses the free text
                // box, and has no custom column to validate against.
                if (string.Equals(selectedItem, "User Defined Column", StringComparison.CurrentCultureIgnoreCase))
                {
                    this.lblColInfo.Text = selectedItem;
                    this.lblDisplayName.Text = GetDisplayName(this.lblColInfo.Text);
                    EnableDisableControls(true);
                    this.cbColumnValue.Visible = false;
                    this.txtColumnValue.Visible = true;
                    m_CustomColumn = null;
                }
                else
                {
                    AgtVoyCustomColumn customColumn = m_customColList.GetCustomColumn(selectedItem, -1);

                    // The lookup result must also match the selected text ignoring case before it
                    // counts as a custom column.
                    if ((customColumn != null) && selectedItem.Equals(customColumn.Name, StringComparison.CurrentCultureIgnoreCase))
                    {
                        this.lblColInfo.Text = selectedItem;
                        this.lblDisplayName.Text = GetDisplayName(this.lblColInfo.Text);
                        EnableDisableControls(true);

                        // Custom columns turn the data type group back off after
                        // EnableDisableControls(true) enabled it, which also disables the numeric
                        // check in the value handlers.
                        this.gbdataType.Enabled = false;

                        if (customColumn.Subtype == CustomColumnSubtype.CustomColumnFileFolderBrowser)
                        {
                            this.cbColumnValue.Visible = true;
                            this.txtColumnValue.Visible = false;

                            // Clears every combo entry, including the one InitializeComponent
                            // added from resources, before listing the base folder.
                            this.cbColumnValue.Items.Clear();
                            this.cbColumnValue.Text = string.Empty;

                            string[] names = null;
                            string fileOrFolder = customColumn.FileOrFolder;
                            // With FileOrFolder null the combo stays empty; the exact value "File"
                            // lists files, and any other value lists folders, both filtered by the
                            // allowed extensions.
                            if (fileOrFolder != null)
                            {
                                if (fileOrFolder.Equals("File"))
                                {
                                    names = AgtVoyUtilities.ListFilesInPath(customColumn.BaseFolder,
                                        customColumn.GetAllowedExtensions());
                                }
                                else
                                {
                                    names = AgtVoyUtilities.ListFoldersInPath(customColumn.BaseFolder,
                                        customColumn.GetAllowedExtensions());
                                }

                                foreach (string name in names)
                                {
                                    this.cbColumnValue.Items.Add(name);
                                }
                            }

                        }
                        else
                        {
                            // Custom columns without the browser subtype use the free text box,
                            // validated by the custom column itself.
                            this.cbColumnValue.Visible = false;
                            this.txtColumnValue.Visible = true;
                        }

                        m_CustomColumn = customColumn;
                    }
                    else
                    {
                        // A hidden column or other non-custom entry leaves the editors disabled,
                        // so it can only be added as it is.
                        m_CustomColumn = null;
                    }
                }

            }
            catch (Exception exc)
            {
                TraceMe.TracePrint((uint)TraceKeywords.AgtVoySamplePane | (uint)TraceCategories.Method, "AddColumns::ChangeUIOnColumnSelection", "Exception:- " + exc.ToString());
                // Rethrown so the caller sees the failure; lbColumnType_SelectedIndexChanged
                // traces it.
                throw;
            }
            finally
            {
                TraceMe.Exit((uint)TraceKeywords.AgtVoySamplePane | (uint)TraceCategories.Method, "AddColumns::ChangeUIOnColumnSelection");
            }
        }

        /// <summary>
        /// Switches the value editors, the name box and both group boxes on or off together;
        /// callers then adjust the data type group and editor visibility themselves.
        /// </summary>
        private void EnableDisableControls(bool enabled)
        {
            try
            {
                TraceMe.Entry((uint)TraceKeywords.AgtVoySamplePane | (uint)TraceCategories.Method, "AddColumns::EnableDisableControls");

                this.cbColumnValue.Enabled = enabled;
                this.txtColumnValue.Enabled = enabled;
                this.txtColumnName.Enabled = enabled;
                this.gbColumnInfo.Enabled = enabled;

                this.gbColumnInfo.Enabled = enabled;
                this.gbdataType.Enabled = enabled;
            }
            catch (Exception exc)
            {
                TraceMe.TracePrint((uint)TraceKeywords.AgtVoySamplePane | (uint)TraceCategories.Method, "AddColumns::EnableDisableControls", "Exception:- " + exc.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit((uint)TraceKeywords.AgtVoySamplePane | (uint)TraceCategories.Method, "AddColumns::EnableDisableControls");
            }
        }

        /// <summary>
        /// Returns the custom column's DisplayName, the IDS_STR_USER_DEFINED_COLUMN resource text
        /// when the name matches it ignoring case, and an empty string otherwise, as for a hidden
        /// ColumnInfo entry.
        /// </summary>
        private string GetDisplayName(string columnName)
        {
            try
            {
                TraceMe.Entry((uint)TraceKeywords.AgtVoySamplePane | (uint)TraceCategories.Method, "AddColumns::GetDisplayName");

                string displayName = string.Empty;

                AgtVoyCustomColumn customColumn = m_customColList.GetCustomColumn(columnName, -1);
                if (customColumn != null)
                {
                    displayName = customColumn.DisplayName;
                }
                else if (string.Equals(columnName, AgtVoySamplePane.Properties.Resources.IDS_STR_USER_DEFINED_COLUMN, StringComparison.OrdinalIgnoreCase))
                {
                    displayName = AgtVoySamplePane.Properties.Resources.IDS_STR_USER_DEFINED_COLUMN;
                }

                return displayName;
            }
            catch (Exception exc)
            {
                TraceMe.TracePrint((uint)TraceKeywords.AgtVoySamplePane | (uint)TraceCategories.Method, "AddColumns::GetDisplayName", "Exception:- " + exc.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit((uint)TraceKeywords.AgtVoySamplePane | (uint)TraceCategories.Method, "AddColumns::GetDisplayName");
            }
        }

        /// <summary>
        /// Validates whichever value editor is visible and enabled, updates both editors' icons,
        /// and returns the result that btnOk_Click uses to reject OK.
        /// </summary>
        private bool ValidateUI()
        {
            try
            {
                TraceMe.Entry((uint)TraceKeywords.AgtVoySamplePane | (uint)TraceCategories.Method, "AddColumns::ValidateUI");
                bool validated = true;

                // The text box check mirrors txtColumnValue_TextChanged: custom column Validate on
                // trimmed text, or the numeric test for user-defined columns while rbNumeric is
                // checked and enabled.
                if ((this.txtColumnValue.Visible == true) && (this.txtColumnValue.Enabled == true))
                {
                    if (m_CustomColumn != null)
                    {
                        string validationString = this.txtColumnValue.Text.Trim();
                        validated = m_CustomColumn.Validate(validationString);
                    }
                    else
                    {
                        if ((this.rbNumeric.Checked) && (this.rbNumeric.Enabled))
                        {
                            //Remove the leading and trailing spaces as it is causing errors during MSD Sampling
                            if (!AgtVoyUtilities.CheckForNumericOnly(this.txtColumnValue.Text.Trim()))
                            {
                                validated = false;
                            }
                        }
                    }
                }

                // Clear any error icon
                if (validated == true)
                {
                    m_agtVoyErrorProvider.ClearIcons(this.txtColumnValue);
                }
                else
                {
                    m_agtVoyErrorProvider.SetErrorIcon(NotificationType.Acquisition,
                                                this.txtColumnValue,
                                                AgtVoySamplePane.Properties.Resources.IDS_STR_INVALIDVALUE);
                }

                // The combo check mirrors cbColumnValue_TextChanged; when it runs Validate or
                // ValidateFileFolderPath its result replaces validated, otherwise the text box
                // result carries over.
                if ((this.cbColumnValue.Visible == true) && (this.cbColumnValue.Enabled == true))
                {
                    if (m_CustomColumn != null)
                    {
                        if (!string.IsNullOrEmpty(m_CustomColumn.ValidationProgId))
                        {
                            string validationString = this.cbColumnValue.Text;
                            validated = m_CustomColumn.Validate(validationString);
                        }
                        else if (!this.cbColumnValue.Text.Equals(AgtVoySamplePane.Properties.Resources.IDS_STR_OTHER_METHOD))
                        {
                            validated = ValidateFileFolderPath(); ;
                        }
                    }
                }

                // Clear any error icon
                if (validated == true)
                {
                    m_agtVoyErrorProvider.ClearIcons(this.cbColumnValue);
                }
                else
                {
                    m_agtVoyErrorProvider.SetErrorIcon(NotificationType.Acquisition,
                                                this.cbColumnValue,
                                                AgtVoySamplePane.Properties.Resources.IDS_STR_INVALIDVALUE);
                }

                // False makes btnOk_Click show IDS_STR_VALUEMISSING and keep the dialog open.
                return validated;
            }
            catch (Exception exc)
            {
                TraceMe.TracePrint((uint)TraceKeywords.AgtVoySamplePane | (uint)TraceCategories.Method, "AddColumns::ValidateUI", "Exception:- " + exc.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit((uint)TraceKeywords.AgtVoySamplePane | (uint)TraceCategories.Method, "AddColumns::ValidateUI");
            }
        }

        /// <summary>
        /// Method  to handle Help context.
        /// </summary>
        /// <param name="sender">Context to object.</param>
        /// <param name="e">HelpEventArgs instance.</param>
        private void HelpRequestedEventHandler(object sender, HelpEventArgs e)
        {
            TraceMe.Entry((uint)TraceKeywords.AgtVoySamplePane | (uint)TraceCategories.Method, "AddColumns::HelpRequestedEventHandler");

            try
            {
                string helpTopicID = string.Empty;

                Control controlObj = sender as Control;

                // Controls without a mapping, or a mapping to an empty ID, fall through to the
                // help-unavailable message.
                bool found = helpIDMappings.TryGetValue(controlObj, out  helpTopicID);

                // Help opens only when a topic ID exists and the help file from the system helper
                // is present on disk.
                if (found && !string.IsNullOrEmpty(helpTopicID) && File.Exists(this.m_SystemHelper.GetAcqHelpFile()))
                {
                    Help.ShowHelp(controlObj, this.m_SystemHelper.GetAcqHelpFile(), HelpNavigator.TopicId, helpTopicID);
                }
                else
                {
                    AgtVoyMessageBox.ShowMessage(this,
                                                AgtVoySamplePane.Properties.Resources.IDS_STR_HELP_UNAVAILABLE,
                                                MessageBoxIcon.Information);
                }

                // Marking the event handled keeps it from being passed on to the parent controls.
                e.Handled = true;
            }
            catch (Exception exc)
            {
                TraceMe.TracePrint((uint)TraceKeywords.AgtVoySamplePane | (uint)TraceCategories.Method, "AddColumns::HelpRequestedEventHandler", "Exception:- " + exc.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit((uint)TraceKeywords.AgtVoySamplePane | (uint)TraceCategories.Method, "AddColumns::HelpRequestedEventHandler");
            }
        }

        /// <summary>
        /// Method to retrieve the given xml element in the defined help xml file.
        /// </summary>
        /// <param name="HelpXMLPath">Get the defined help xml file.</param>
        /// <param name="xPath">Get the selected xml element.</param>
        /// <returns type="System.XML">XMLElement instance.</returns>
        private static XmlElement GetXMLElement(string HelpXMLPath, string xPath)
        {
            // Parses XML text and returns the first node matching the XPath as an element, or null
            // when nothing matches or the match is not an element.
            TraceMe.Entry((uint)TraceKeywords.AgtVoySamplePane | (uint)TraceCategories.Method, "AddColumns::GetXMLElement");

            XmlDocument dom;
            XmlElement root = null;

            try
            {
                dom = new XmlDocument();
                // With no resolver, external entities and DTDs are not fetched while parsing.
                dom.XmlResolver = null;
                // LoadXml parses the string itself, so the parameter must hold XML content, not a
                // file path.
                dom.LoadXml(HelpXMLPath);

                if (dom != null)
                {
                    // The as cast yields null for a missing node or a non-element match, which the
                    // constructor treats as having no help mappings.
                    root = dom.SelectSingleNode(xPath) as XmlElement;
                }
            }
            catch (Exception exc)
            {
                TraceMe.TracePrint((uint)TraceKeywords.AgtVoySamplePane | (uint)TraceCategories.Method, "AddColumns::GetXMLElement", "Exception:- " + exc.ToString());
                // Parse errors are rethrown, so a malformed help resource makes the constructor
                // fail.
                throw;
            }
            finally
            {
                TraceMe.Exit((uint)TraceKeywords.AgtVoySamplePane | (uint)TraceCategories.Method, "AddColumns::GetXMLElement");
            }

            return root;
        }
        #region Windows Form Designer generated code

        ///<summary>
        ///Clean up any resources being used.
        ///</summary>
        protected override void Dispose(bool disposing)
        {
            // components holds designer-created components; the controls themselves are disposed
            // by the base Form.
            if (disposing && components != null)
            {

                components.Dispose();
            }
            base.Dispose(disposing);
        }

        ///<summary>
        ///Required method for Designer support - do not modify
        ///the contents of this method with the code editor.
        ///</summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(AddColumns));
            this.gbColumnType = new System.Windows.Forms.GroupBox();
            this.lbColumnType = new System.Windows.Forms.ListBox();
            this.gbColumnInfo = new System.Windows.Forms.GroupBox();
            this.lblDisplayName = new System.Windows.Forms.Label();
            this.txtColumnValue = new System.Windows.Forms.TextBox();
            this.cbColumnValue = new System.Windows.Forms.ComboBox();
            this.lblColInfo = new System.Windows.Forms.Label();
            this.lblColumnValue = new System.Windows.Forms.Label();
            this.txtColumnName = new System.Windows.Forms.TextBox();
            this.lblColumnName = new System.Windows.Forms.Label();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.gbdataType = new System.Windows.Forms.GroupBox();
            this.rbString = new System.Windows.Forms.RadioButton();
            this.rbNumeric = new System.Windows.Forms.RadioButton();
            this.gbColumnType.SuspendLayout();
            this.gbColumnInfo.SuspendLayout();
            this.gbdataType.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbColumnType
            // 
            this.gbColumnType.Controls.Add(this.lbColumnType);
            this.gbColumnType.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.gbColumnType, "gbColumnType");
            this.gbColumnType.Name = "gbColumnType";
            this.gbColumnType.TabStop = false;
            // 
            // lbColumnType
            // 
            this.lbColumnType.FormattingEnabled = true;
            this.lbColumnType.Items.AddRange(new object[] {
            resources.GetString("lbColumnType.Items")});
            resources.ApplyResources(this.lbColumnType, "lbColumnType");
            this.lbColumnType.Name = "lbColumnType";
            this.lbColumnType.SelectedIndexChanged += new System.EventHandler(this.lbColumnType_SelectedIndexChanged);
            this.lbColumnType.DoubleClick += new System.EventHandler(this.lbColumnType_DoubleClick);
            // 
            // gbColumnInfo
            // 
            this.gbColumnInfo.Controls.Add(this.lblDisplayName);
            this.gbColumnInfo.Controls.Add(this.txtColumnValue);
            this.gbColumnInfo.Controls.Add(this.cbColumnValue);
            this.gbColumnInfo.Controls.Add(this.lblColInfo);
            this.gbColumnInfo.Controls.Add(this.lblColumnValue);
            this.gbColumnInfo.Controls.Add(this.txtColumnName);
            this.gbColumnInfo.Controls.Add(this.lblColumnName);
            this.gbColumnInfo.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.gbColumnInfo, "gbColumnInfo");
            this.gbColumnInfo.Name = "gbColumnInfo";
            this.gbColumnInfo.TabStop = false;
            // 
            // lblDisplayName
            // 
            resources.ApplyResources(this.lblDisplayName, "lblDisplayName");
            this.lblDisplayName.Name = "lblDisplayName";
            // 
            // txtColumnValue
            // 
            resources.ApplyResources(this.txtColumnValue, "txtColumnValue");
            this.txtColumnValue.Name = "txtColumnValue";
            this.txtColumnValue.TextChanged += new System.EventHandler(this.txtColumnValue_TextChanged);
            // 
            // cbColumnValue
            // 
            this.cbColumnValue.FormattingEnabled = true;
            this.cbColumnValue.Items.AddRange(new object[] {
            resources.GetString("cbColumnValue.Items")});
            resources.ApplyResources(this.cbColumnValue, "cbColumnValue");
            this.cbColumnValue.Name = "cbColumnValue";
            this.cbColumnValue.SelectedIndexChanged += new System.EventHandler(this.cbColumnValue_SelectedIndexChanged);
            this.cbColumnValue.Leave += new System.EventHandler(this.cbColumnValue_Leave);
            this.cbColumnValue.DropDown += new System.EventHandler(this.cbColumnValue_DropDown);
            this.cbColumnValue.TextChanged += new System.EventHandler(this.cbColumnValue_TextChanged);
            // 
            // lblColInfo
            // 
            resources.ApplyResources(this.lblColInfo, "lblColInfo");
            this.lblColInfo.Name = "lblColInfo";
            // 
            // lblColumnValue
            // 
            resources.ApplyResources(this.lblColumnValue, "lblColumnValue");
            this.lblColumnValue.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblColumnValue.Name = "lblColumnValue";
            // 
            // txtColumnName
            // 
            resources.ApplyResources(this.txtColumnName, "txtColumnName");
            this.txtColumnName.Name = "txtColumnName";
            this.txtColumnName.TextChanged += new System.EventHandler(this.txtColumnName_TextChanged);
            // 
            // lblColumnName
            // 
            resources.ApplyResources(this.lblColumnName, "lblColumnName");
            this.lblColumnName.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblColumnName.Name = "lblColumnName";
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // gbdataType
            // 
            this.gbdataType.Controls.Add(this.rbString);
            this.gbdataType.Controls.Add(this.rbNumeric);
            this.gbdataType.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.gbdataType, "gbdataType");
            this.gbdataType.Name = "gbdataType";
            this.gbdataType.TabStop = false;
            // 
            // rbString
            // 
            resources.ApplyResources(this.rbString, "rbString");
            this.rbString.Name = "rbString";
            this.rbString.TabStop = true;
            this.rbString.UseVisualStyleBackColor = true;
            // 
            // rbNumeric
            // 
            resources.ApplyResources(this.rbNumeric, "rbNumeric");
            this.rbNumeric.Name = "rbNumeric";
            this.rbNumeric.TabStop = true;
            this.rbNumeric.UseVisualStyleBackColor = true;
            // 
            // AddColumns
            // 
            this.AcceptButton = this.btnOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.gbdataType);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.gbColumnInfo);
            this.Controls.Add(this.gbColumnType);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddColumns";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.AddCol_Load);
            this.gbColumnType.ResumeLayout(false);
            this.gbColumnInfo.ResumeLayout(false);
            this.gbColumnInfo.PerformLayout();
            this.gbdataType.ResumeLayout(false);
            this.gbdataType.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
