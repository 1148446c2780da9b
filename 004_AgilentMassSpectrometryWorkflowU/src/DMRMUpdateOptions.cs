/*
 * Shows a dialog where the user picks a folder and edits a Data2DMRMOptions object in a property
 * grid. On load, unless IsSubForm is set, the options and the last-used root folder come from an
 * XmlSetting store. Clicking OK records the typed or browsed path and classifies it by the files
 * inside it. FormClosing then runs with those flags already set and blocks an OK close when
 * neither check matched. For a form that is not a sub-form, a valid close also writes the parent
 * folder and the options back to the settings store.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.IO;
using System.Reflection;
using System.Diagnostics.CodeAnalysis;

using Agilent.MassSpectrometry.DataAnalysis;
using Agilent.MassSpectrometry;
using Agilent.MassSpectrometry.GUI;
using Agilent.MassSpectrometry.DataAnalysis.Forms;
using Agilent.MassSpectrometry.DataAnalysis.Persist;



namespace Agilent.MassSpectrometry.Workflow.Utility
{
    public class DMRMUpdateOptions : Form
    {

        #region constructors
        public DMRMUpdateOptions()
        {
            InitializeComponent();
            // This is the starting folder for the browse dialog until the Load handler reads a
            // saved RootPath, which happens only when the form is not a sub-form.
            _rootPath = MSEnvironment.CustomerHome + "data";
            propertyGrid_Options.SelectedObject = Options;
            this.Icon = Resource.app_ui;

        }
        #endregion

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.button_BrowseDataFilePath = new System.Windows.Forms.Button();
            this.textBox_DataFilePath = new System.Windows.Forms.TextBox();
            this.label_DataFile = new System.Windows.Forms.Label();
            this.button_OK = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.propertyGrid_Options = new System.Windows.Forms.PropertyGrid();
            this.button_Default = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // button_BrowseDataFilePath
            // 
            this.button_BrowseDataFilePath.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.button_BrowseDataFilePath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button_BrowseDataFilePath.Location = new System.Drawing.Point(398, 26);
            this.button_BrowseDataFilePath.Name = "button_BrowseDataFilePath";
            this.button_BrowseDataFilePath.Size = new System.Drawing.Size(30, 23);
            this.button_BrowseDataFilePath.TabIndex = 5;
            this.button_BrowseDataFilePath.Text = "...";
            this.button_BrowseDataFilePath.UseVisualStyleBackColor = true;
            this.button_BrowseDataFilePath.Click += new System.EventHandler(this.button_BrowseDataFilePath_Click);
            // 
            // textBox_DataFilePath
            // 
            this.textBox_DataFilePath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox_DataFilePath.Location = new System.Drawing.Point(12, 28);
            this.textBox_DataFilePath.Name = "textBox_DataFilePath";
            this.textBox_DataFilePath.Size = new System.Drawing.Size(380, 20);
            this.textBox_DataFilePath.TabIndex = 4;
            // 
            // label_DataFile
            // 
            this.label_DataFile.AutoSize = true;
            this.label_DataFile.Location = new System.Drawing.Point(12, 10);
            this.label_DataFile.Name = "label_DataFile";
            this.label_DataFile.Size = new System.Drawing.Size(270, 13);
            this.label_DataFile.TabIndex = 3;
            this.label_DataFile.Text = "Select &MassHunter QQQ data file or Quant report folder:";
            // 
            // button_OK
            // 
            this.button_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button_OK.Location = new System.Drawing.Point(272, 466);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size(75, 23);
            this.button_OK.TabIndex = 24;
            this.button_OK.Text = "OK";
            this.button_OK.UseVisualStyleBackColor = true;
            this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
            // 
            // button_Cancel
            // 
            this.button_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_Cancel.Location = new System.Drawing.Point(353, 466);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(75, 23);
            this.button_Cancel.TabIndex = 25;
            this.button_Cancel.Text = "Cancel";
            this.button_Cancel.UseVisualStyleBackColor = true;
            // 
            // propertyGrid_Options
            // 
            this.propertyGrid_Options.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.propertyGrid_Options.Location = new System.Drawing.Point(12, 54);
            this.propertyGrid_Options.Name = "propertyGrid_Options";
            this.propertyGrid_Options.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            this.propertyGrid_Options.Size = new System.Drawing.Size(416, 406);
            this.propertyGrid_Options.TabIndex = 26;
            this.propertyGrid_Options.ToolbarVisible = false;
            this.propertyGrid_Options.Layout += new System.Windows.Forms.LayoutEventHandler(this.propertyGrid_Options_Layout);
            // 
            // button_Default
            // 
            this.button_Default.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.button_Default.Location = new System.Drawing.Point(12, 466);
            this.button_Default.Name = "button_Default";
            this.button_Default.Size = new System.Drawing.Size(116, 23);
            this.button_Default.TabIndex = 27;
            this.button_Default.Text = "Restore Default";
            this.button_Default.UseVisualStyleBackColor = true;
            this.button_Default.Click += new System.EventHandler(this.button_Default_Click);
            // 
            // DMRMUpdateOptions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(442, 497);
            this.Controls.Add(this.button_Default);
            this.Controls.Add(this.propertyGrid_Options);
            this.Controls.Add(this.button_Cancel);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.button_BrowseDataFilePath);
            this.Controls.Add(this.textBox_DataFilePath);
            this.Controls.Add(this.label_DataFile);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(450, 380);
            this.Name = "DMRMUpdateOptions";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "MRM Update Options";
            this.Load += new System.EventHandler(this.DMRMUpdateOptions_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DMRMUpdateOptions_FormClosing);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.DMRMUpdateOptions_HelpRequested);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #region properties
        /// <summary>
        /// The getter creates a default options object on first use. The setter ignores null and
        /// rebinds the grid to a new Data2DMRMOptions built from the given value.
        /// </summary>
        public Data2DMRMOptions Options
        {
            get
            {
                if (_options == null)
                {
                    _options = new Data2DMRMOptions();
                }
                return _options;
            }
            set
            {
                if (value != null)
                {
                    _options = new Data2DMRMOptions(value);
                    propertyGrid_Options.SelectedObject = this._options;
                }
            }

        }

        public bool IsSubForm
        {
            get { return _bSubForm; }
            set
            {
                this._bSubForm = value;
            }
        }

        public bool IsDataFile
        {
            get { return _bDataFile; }
        }

        public bool IsQuantReport
        {
            get { return _bQuantReport; }
        }

        public string DataFileOrQuantReport
        {
            get
            {
                return _dataFileOrQuantReport;
            }
            set
            {
                this._dataFileOrQuantReport = value;
            }
        }
        /// <summary>
        /// Holds any preset path before the form is shown and the OK-clicked path afterwards. An
        /// empty string means no preset.
        /// </summary>
        string _dataFileOrQuantReport = string.Empty;

        #endregion

        #region setting section
        const string settingSection = "DMRMOptions";

        #endregion

        #region member variables
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button button_BrowseDataFilePath;
        private System.Windows.Forms.TextBox textBox_DataFilePath;
        private System.Windows.Forms.Label label_DataFile;
        private System.Windows.Forms.Button button_OK;
        private System.Windows.Forms.Button button_Cancel;
        private System.Windows.Forms.PropertyGrid propertyGrid_Options;
        private Button button_Default;
        private Data2DMRMOptions _options;
        private bool _bSubForm;
        private bool _bDataFile;
        private bool _bQuantReport;
        private string _rootPath;
        private XmlSetting _settings;
        
        #endregion

        #region private methods
        /// <summary>
        /// IsSubForm must be set before the form loads, because it decides whether settings are
        /// read here and whether the browse dialog opens at once.
        /// </summary>
        private void DMRMUpdateOptions_Load(object sender, EventArgs e)
        {
            if (!IsSubForm)
            {
                // The settings store is created only in this branch, and FormClosing uses it only
                // under the same IsSubForm condition.
                _settings = new XmlSetting();
                Options.Load(_settings);
                _rootPath = _settings.GetStringValue(settingSection, "RootPath", MSEnvironment.CustomerHome + "data");
                propertyGrid_Options.SelectedObject = Options;
            }
            if (DataFileOrQuantReport.Length > 0)
            {
                textBox_DataFilePath.Text = DataFileOrQuantReport;
            }
            else if (IsSubForm)
            {
                // In sub-form mode with no preset path, the folder picker opens as soon as the
                // dialog loads.
                this.button_BrowseDataFilePath_Click(this, new EventArgs());
            }

            // Makes the grid's description panel four text lines high. The bool result is not
            // checked.
            this.ResizeDescriptionArea(ref this.propertyGrid_Options, 4);
        }

        private void button_BrowseDataFilePath_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dlg = new FolderBrowserDialog();
            dlg.RootFolder = Environment.SpecialFolder.MyComputer;
            dlg.SelectedPath = _rootPath;
            dlg.ShowNewFolderButton = false;
            dlg.Description = Resource.Message_SelectData;
            DialogResult dlgRes = dlg.ShowDialog(this);
            if (dlgRes == DialogResult.OK)
            {
                this.textBox_DataFilePath.Text = dlg.SelectedPath;
            }
        }

        private void button_OK_Click(object sender, EventArgs e)
        {
            // These fields are set only on OK. They are what the FormClosing check and the public
            // IsDataFile, IsQuantReport and path properties report.
            _dataFileOrQuantReport = this.textBox_DataFilePath.Text;

            // A folder such as C:\data\run1.d counts as a data file when C:\data\run1.d\AcqData
            // exists. Both flags can be true at the same time.
            _bDataFile = Directory.Exists(textBox_DataFilePath.Text + "\\AcqData");
            _bQuantReport = File.Exists(textBox_DataFilePath.Text + @"\report.results.xml") || File.Exists(textBox_DataFilePath.Text + @"\updatedmrm.quantmethod.xml");

        }

        private void DMRMUpdateOptions_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.DialogResult == DialogResult.OK)
            {
                // A failed OK cancels the close, so the dialog stays open for another choice.
                if (!_bQuantReport && !_bDataFile)
                {
                    MessageBox.Show(this, @"Please select valid data file OR Quant report. ", "Error");
                    e.Cancel = true;
                    return;
                }

                if (!IsSubForm)
                {
                    // For C:\data\run1.d this stores C:\data, so the next browse starts in the
                    // parent folder.
                    _rootPath = Path.GetDirectoryName(_dataFileOrQuantReport);
                    _settings.SetValue(settingSection, "RootPath", _rootPath);
                    Options.Save(_settings);
                    _settings.Save();
                }

            }
        }
        private void button_Default_Click(object sender, EventArgs e)
        {
            // Assigning through the setter also rebinds the grid, so the grid shows the default
            // values at once.
            Options = new Data2DMRMOptions();
        }

        private void propertyGrid_Options_Layout(object sender, LayoutEventArgs e)
        {
            // Runs on every layout pass of the grid, so the splitter is repositioned whenever the
            // dialog is resized.
            PropertyGridManipulator.MoveSplitterToLongestDisplayName(propertyGrid_Options, 10);
        }

        private void DMRMUpdateOptions_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            string helpPath = MSEnvironment.AcqHome + @"Help\EN-US\acq.chm";
            System.Windows.Forms.Help.ShowHelp(this, helpPath, System.Windows.Forms.HelpNavigator.TopicId, "56736");
        }
        #endregion

        #region member functions
        /// <summary>
        /// Uses reflection to find the grid's child control whose type is named DocComment, sets
        /// its Lines property, and sets the base-class field userSized so the new height is kept.
        /// Any exception, including a lookup that finds no member, makes it return false and leaves
        /// the grid as it was.
        /// </summary>
        bool ResizeDescriptionArea(ref PropertyGrid grid, int nNumLines)
        {
            try
            {
                PropertyInfo piPropInfo = grid.GetType().GetProperty("Controls");
                Control.ControlCollection cc = (Control.ControlCollection)piPropInfo.GetValue(grid, null);
                foreach (Control c in cc)
                {
                    Type ctrlType = c.GetType();
                    string sCtrlName = ctrlType.Name;

                    //Locate the "description area" UI and adjust its height
                    if (sCtrlName == "DocComment")
                    {
                        //adjust the text lines to display
                        piPropInfo = ctrlType.GetProperty("Lines");
                        piPropInfo.SetValue(c, nNumLines, null);

                        //in addition to adjusting the number of visible lines, we have to 
                        //adjust the height of the control itself.
                        //the next line of code should have the effect of properly forcing
                        // a redraw of the description area with the new height.
                        FieldInfo fieldInfo = ctrlType.BaseType.GetField("userSized", BindingFlags.NonPublic | BindingFlags.Instance);
                        fieldInfo.SetValue(c, true);
                    }
                }

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion

    }
}
