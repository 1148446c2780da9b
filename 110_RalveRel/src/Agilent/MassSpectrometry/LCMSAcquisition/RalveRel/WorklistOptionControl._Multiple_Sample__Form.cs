/*
 * A report options panel lets the user pick between all worklist columns and only visible ones,
 * and saves that choice as the chosen radio button's Name. SetSettings remembers the button named
 * by a saved string. LoadLayout then checks that button, so SetSettings must run first for a saved
 * choice to show. After that, rdo_CheckedChanged follows the user's clicks, and GetSettings and
 * IsAllColumnsSelected read the result.
 */
using Agilent.MassSpectrometry.Reporting;
using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;
using System;
using System.Windows.Forms;

namespace Agilent.MassSpectrometry.LCMSAcquisition.RalveRel
{
    internal class WorklistOptionControl : UserControl, IReportOptionControlSetting, IReportOptionsControl
    {
        /// <summary>
        /// The button GetSettings reports and LoadLayout checks; it starts as the visible-columns
        /// button, so a missing or unknown saved name falls back to it.
        /// </summary>
        private RadioButton _checkedOption;

        public WorklistOptionControl()
        {
            InitializeComponent();
            _checkedOption = rdoVisibleColumns;
        }

        public void LoadLayout()
        {
            //If persisted setting is valid, then check the persisted option.
            //Else check "Only Visible Columns" option.
            _checkedOption.Checked = true;
        }

        public bool ValidateAndCreateOptions()
        {
            return true;
        }
        #region IReportOptionControl Members

        public string Title
        {
            get { return Properties.Resources.WorklistPane_ReportOptionsControl_Title; }
        }

        public void SetSettings(string persistedSetting)
        {
            if (!string.IsNullOrEmpty(persistedSetting))
            {
                // The string indexer matches a child control's Name, for example "rdoAllColumns";
                // an unknown name yields null and leaves _checkedOption as it was.
                RadioButton rd = this.Controls[persistedSetting] as RadioButton;
                if (rd != null)
                {
                    _checkedOption = rd;
                }
            }
        }

        public string GetSettings()
        {
            return _checkedOption.Name;
        }

        public string GetDefaultSettings()
        {
            return rdoVisibleColumns.Name;
        }

        private void rdo_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton rd = sender as RadioButton;
            // CheckedChanged fires both for the button being cleared and for the one being set, so
            // only the newly checked button is kept.
            if (rd != null && rd.Checked)
            {
                _checkedOption = rd;
            }
        }
        #endregion

        /// <summary>
        /// Gets or sets worklist data manager.
        /// </summary>
        public AGTPICWORKLISTLib.AgtPicWklDataManager WorklistDataMgr { get; set; }

        /// <summary>
        /// Compares against the remembered button, not the live Checked state.
        /// </summary>
        public bool IsAllColumnsSelected
        {
            get { return _checkedOption == rdoAllColumns; }
        }

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WorklistOptionControl));
            this.rdoAllColumns = new System.Windows.Forms.RadioButton();
            this.rdoVisibleColumns = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // rdoAllColumns
            // 
            resources.ApplyResources(this.rdoAllColumns, "rdoAllColumns");
            this.rdoAllColumns.Name = "rdoAllColumns";
            this.rdoAllColumns.UseVisualStyleBackColor = true;
            this.rdoAllColumns.CheckedChanged += new System.EventHandler(this.rdo_CheckedChanged);
            // 
            // rdoVisibleColumns
            // 
            resources.ApplyResources(this.rdoVisibleColumns, "rdoVisibleColumns");
            this.rdoVisibleColumns.Checked = true;
            this.rdoVisibleColumns.Name = "rdoVisibleColumns";
            this.rdoVisibleColumns.TabStop = true;
            this.rdoVisibleColumns.UseVisualStyleBackColor = true;
            this.rdoVisibleColumns.CheckedChanged += new System.EventHandler(this.rdo_CheckedChanged);
            // 
            // WorklistOptionControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.rdoVisibleColumns);
            this.Controls.Add(this.rdoAllColumns);
            this.Name = "WorklistOptionControl";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.RadioButton rdoAllColumns;
        private System.Windows.Forms.RadioButton rdoVisibleColumns;
    }
}
