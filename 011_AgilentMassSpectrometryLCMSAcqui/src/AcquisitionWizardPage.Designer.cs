namespace Agilent.MassSpectrometry.LCMSAcquisition.SolveRia
{
    partial class AcquisitionWizardPage
    {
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
            this.components = new System.ComponentModel.Container();
            this.gbSampleInformation = new System.Windows.Forms.GroupBox();
            this.gbDataFile = new System.Windows.Forms.GroupBox();
            this.txtSeparator = new System.Windows.Forms.TextBox();
            this.lblSeparator = new System.Windows.Forms.Label();
            this.chkSeparator = new System.Windows.Forms.CheckBox();
            this.cboDataFileItem3 = new System.Windows.Forms.ComboBox();
            this.cboDataFileItem2 = new System.Windows.Forms.ComboBox();
            this.cboDataFileItem1 = new System.Windows.Forms.ComboBox();
            this.lblDataFile = new System.Windows.Forms.Label();
            this.gbAcqMethod = new System.Windows.Forms.GroupBox();
            this.btnAcqMethodPathBrowse = new System.Windows.Forms.Button();
            this.txtAcqMethodPath = new System.Windows.Forms.TextBox();
            this.cboAcqMethod = new System.Windows.Forms.ComboBox();
            this.lblMethodPath = new System.Windows.Forms.Label();
            this.lblMethod = new System.Windows.Forms.Label();
            this.gbxAcquisionMethodParameters = new System.Windows.Forms.GroupBox();
            this.chkOvrAquisitionDTime = new System.Windows.Forms.CheckBox();
            this.nupAquisitionDwellTime = new System.Windows.Forms.NumericUpDown();
            this.cmenuOverrideDwellTime = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuItem_MaximumOverrideDwell = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItem_MinimumOverrideDwell = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItem_DefaultOverrideDwell = new System.Windows.Forms.ToolStripMenuItem();
            this.lblTimeMS = new System.Windows.Forms.Label();
            this.lblMaxTransitionsperCompound = new System.Windows.Forms.Label();
            this.nupMaxTransitionsperCompound = new System.Windows.Forms.NumericUpDown();
            this.cmenuMaxTransitionPerCompound = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuItem_MaximumMaxTransition = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItem_MinimumMaxTransition = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItem_DefaultMaxTransition = new System.Windows.Forms.ToolStripMenuItem();
            this.gbPlateAssignment = new System.Windows.Forms.GroupBox();
            this.ultraGridPlateAssignment = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.gbSampleInformation.SuspendLayout();
            this.gbDataFile.SuspendLayout();
            this.gbAcqMethod.SuspendLayout();
            this.gbxAcquisionMethodParameters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nupAquisitionDwellTime)).BeginInit();
            this.cmenuOverrideDwellTime.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nupMaxTransitionsperCompound)).BeginInit();
            this.cmenuMaxTransitionPerCompound.SuspendLayout();
            this.gbPlateAssignment.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGridPlateAssignment)).BeginInit();
            this.SuspendLayout();
            // 
            // gbSampleInformation
            // 
            this.gbSampleInformation.Controls.Add(this.gbDataFile);
            this.gbSampleInformation.Controls.Add(this.gbAcqMethod);
            this.gbSampleInformation.Controls.Add(this.gbxAcquisionMethodParameters);
            this.gbSampleInformation.Location = new System.Drawing.Point(37, 15);
            this.gbSampleInformation.Name = "gbSampleInformation";
            this.gbSampleInformation.Size = new System.Drawing.Size(520, 205);
            this.gbSampleInformation.TabIndex = 5;
            this.gbSampleInformation.TabStop = false;
            this.gbSampleInformation.Text = "Sample Information";
            // 
            // gbDataFile
            // 
            this.gbDataFile.Controls.Add(this.txtSeparator);
            this.gbDataFile.Controls.Add(this.lblSeparator);
            this.gbDataFile.Controls.Add(this.chkSeparator);
            this.gbDataFile.Controls.Add(this.cboDataFileItem3);
            this.gbDataFile.Controls.Add(this.cboDataFileItem2);
            this.gbDataFile.Controls.Add(this.cboDataFileItem1);
            this.gbDataFile.Controls.Add(this.lblDataFile);
            this.gbDataFile.Location = new System.Drawing.Point(10, 109);
            this.gbDataFile.Name = "gbDataFile";
            this.gbDataFile.Size = new System.Drawing.Size(499, 77);
            this.gbDataFile.TabIndex = 1;
            this.gbDataFile.TabStop = false;
            this.gbDataFile.Text = "Data File";
            // 
            // txtSeparator
            // 
            this.txtSeparator.Location = new System.Drawing.Point(399, 47);
            this.txtSeparator.MaxLength = 1;
            this.txtSeparator.Name = "txtSeparator";
            this.txtSeparator.Size = new System.Drawing.Size(33, 20);
            this.txtSeparator.TabIndex = 7;
            this.txtSeparator.Text = "_";
            // 
            // lblSeparator
            // 
            this.lblSeparator.AutoSize = true;
            this.lblSeparator.Location = new System.Drawing.Point(337, 50);
            this.lblSeparator.Name = "lblSeparator";
            this.lblSeparator.Size = new System.Drawing.Size(56, 13);
            this.lblSeparator.TabIndex = 6;
            this.lblSeparator.Text = "Separator:";
            // 
            // chkSeparator
            // 
            this.chkSeparator.AutoSize = true;
            this.chkSeparator.Checked = true;
            this.chkSeparator.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkSeparator.Location = new System.Drawing.Point(100, 49);
            this.chkSeparator.Name = "chkSeparator";
            this.chkSeparator.Size = new System.Drawing.Size(192, 17);
            this.chkSeparator.TabIndex = 5;
            this.chkSeparator.Text = "Use separator between name items";
            this.chkSeparator.UseVisualStyleBackColor = true;
            this.chkSeparator.CheckStateChanged += new System.EventHandler(this.chkSeparator_CheckStateChanged);
            // 
            // cboDataFileItem3
            // 
            this.cboDataFileItem3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboDataFileItem3.FormattingEnabled = true;
            this.cboDataFileItem3.Location = new System.Drawing.Point(366, 19);
            this.cboDataFileItem3.Name = "cboDataFileItem3";
            this.cboDataFileItem3.Size = new System.Drawing.Size(127, 21);
            this.cboDataFileItem3.TabIndex = 4;
            this.cboDataFileItem3.TextChanged += new System.EventHandler(this.cboDataFileItem3_TextChanged);
            // 
            // cboDataFileItem2
            // 
            this.cboDataFileItem2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboDataFileItem2.FormattingEnabled = true;
            this.cboDataFileItem2.Location = new System.Drawing.Point(239, 19);
            this.cboDataFileItem2.Name = "cboDataFileItem2";
            this.cboDataFileItem2.Size = new System.Drawing.Size(121, 21);
            this.cboDataFileItem2.TabIndex = 3;
            this.cboDataFileItem2.TextChanged += new System.EventHandler(this.cboDataFileItem2_TextChanged);
            // 
            // cboDataFileItem1
            // 
            this.cboDataFileItem1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboDataFileItem1.FormattingEnabled = true;
            this.cboDataFileItem1.Location = new System.Drawing.Point(99, 19);
            this.cboDataFileItem1.Name = "cboDataFileItem1";
            this.cboDataFileItem1.Size = new System.Drawing.Size(134, 21);
            this.cboDataFileItem1.TabIndex = 2;
            this.cboDataFileItem1.TextChanged += new System.EventHandler(this.cboDataFileItem1_TextChanged);
            // 
            // lblDataFile
            // 
            this.lblDataFile.AutoSize = true;
            this.lblDataFile.Location = new System.Drawing.Point(9, 22);
            this.lblDataFile.Name = "lblDataFile";
            this.lblDataFile.Size = new System.Drawing.Size(52, 13);
            this.lblDataFile.TabIndex = 2;
            this.lblDataFile.Text = "Data File:";
            // 
            // gbAcqMethod
            // 
            this.gbAcqMethod.Controls.Add(this.btnAcqMethodPathBrowse);
            this.gbAcqMethod.Controls.Add(this.txtAcqMethodPath);
            this.gbAcqMethod.Controls.Add(this.cboAcqMethod);
            this.gbAcqMethod.Controls.Add(this.lblMethodPath);
            this.gbAcqMethod.Controls.Add(this.lblMethod);
            this.gbAcqMethod.Location = new System.Drawing.Point(10, 21);
            this.gbAcqMethod.Name = "gbAcqMethod";
            this.gbAcqMethod.Size = new System.Drawing.Size(499, 77);
            this.gbAcqMethod.TabIndex = 0;
            this.gbAcqMethod.TabStop = false;
            this.gbAcqMethod.Text = "Acquisition Method";
            // 
            // btnAcqMethodPathBrowse
            // 
            this.btnAcqMethodPathBrowse.Location = new System.Drawing.Point(467, 45);
            this.btnAcqMethodPathBrowse.Name = "btnAcqMethodPathBrowse";
            this.btnAcqMethodPathBrowse.Size = new System.Drawing.Size(26, 23);
            this.btnAcqMethodPathBrowse.TabIndex = 8;
            this.btnAcqMethodPathBrowse.Text = "...";
            this.btnAcqMethodPathBrowse.UseVisualStyleBackColor = true;
            this.btnAcqMethodPathBrowse.Click += new System.EventHandler(this.btnAcqMethodPathBrowse_Click);
            // 
            // txtAcqMethodPath
            // 
            this.txtAcqMethodPath.Enabled = false;
            this.txtAcqMethodPath.Location = new System.Drawing.Point(100, 47);
            this.txtAcqMethodPath.Name = "txtAcqMethodPath";
            this.txtAcqMethodPath.Size = new System.Drawing.Size(361, 20);
            this.txtAcqMethodPath.TabIndex = 7;
            this.txtAcqMethodPath.TextChanged += new System.EventHandler(this.txtAcqMethodPath_TextChanged);
            // 
            // cboAcqMethod
            // 
            this.cboAcqMethod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboAcqMethod.FormattingEnabled = true;
            this.cboAcqMethod.Location = new System.Drawing.Point(100, 18);
            this.cboAcqMethod.Name = "cboAcqMethod";
            this.cboAcqMethod.Size = new System.Drawing.Size(309, 21);
            this.cboAcqMethod.TabIndex = 6;
            // 
            // lblMethodPath
            // 
            this.lblMethodPath.AutoSize = true;
            this.lblMethodPath.Location = new System.Drawing.Point(9, 50);
            this.lblMethodPath.Name = "lblMethodPath";
            this.lblMethodPath.Size = new System.Drawing.Size(71, 13);
            this.lblMethodPath.TabIndex = 5;
            this.lblMethodPath.Text = "Method Path:";
            // 
            // lblMethod
            // 
            this.lblMethod.AutoSize = true;
            this.lblMethod.Location = new System.Drawing.Point(9, 21);
            this.lblMethod.Name = "lblMethod";
            this.lblMethod.Size = new System.Drawing.Size(46, 13);
            this.lblMethod.TabIndex = 4;
            this.lblMethod.Text = "Method:";
            // 
            // gbxAcquisionMethodParameters
            // 
            this.gbxAcquisionMethodParameters.Controls.Add(this.chkOvrAquisitionDTime);
            this.gbxAcquisionMethodParameters.Controls.Add(this.nupAquisitionDwellTime);
            this.gbxAcquisionMethodParameters.Controls.Add(this.lblTimeMS);
            this.gbxAcquisionMethodParameters.Controls.Add(this.lblMaxTransitionsperCompound);
            this.gbxAcquisionMethodParameters.Controls.Add(this.nupMaxTransitionsperCompound);
            this.gbxAcquisionMethodParameters.Location = new System.Drawing.Point(11, 117);
            this.gbxAcquisionMethodParameters.Name = "gbxAcquisionMethodParameters";
            this.gbxAcquisionMethodParameters.Size = new System.Drawing.Size(496, 66);
            this.gbxAcquisionMethodParameters.TabIndex = 2;
            this.gbxAcquisionMethodParameters.TabStop = false;
            this.gbxAcquisionMethodParameters.Text = "Acquisition Method Parameters";
            this.gbxAcquisionMethodParameters.Visible = false;
            // 
            // chkOvrAquisitionDTime
            // 
            this.chkOvrAquisitionDTime.AutoSize = true;
            this.chkOvrAquisitionDTime.Checked = true;
            this.chkOvrAquisitionDTime.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkOvrAquisitionDTime.Location = new System.Drawing.Point(10, 17);
            this.chkOvrAquisitionDTime.Name = "chkOvrAquisitionDTime";
            this.chkOvrAquisitionDTime.Size = new System.Drawing.Size(175, 17);
            this.chkOvrAquisitionDTime.TabIndex = 8;
            this.chkOvrAquisitionDTime.Text = "Override Acquisition Dwell Time";
            this.chkOvrAquisitionDTime.UseVisualStyleBackColor = true;
            this.chkOvrAquisitionDTime.CheckStateChanged += new System.EventHandler(this.chkOvrAcquisitionDTime_CheckStateChanged);
            // 
            // nupAquisitionDwellTime
            // 
            this.nupAquisitionDwellTime.CausesValidation = false;
            this.nupAquisitionDwellTime.ContextMenuStrip = this.cmenuOverrideDwellTime;
            this.nupAquisitionDwellTime.Location = new System.Drawing.Point(216, 14);
            this.nupAquisitionDwellTime.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.nupAquisitionDwellTime.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nupAquisitionDwellTime.Name = "nupAquisitionDwellTime";
            this.nupAquisitionDwellTime.Size = new System.Drawing.Size(48, 20);
            this.nupAquisitionDwellTime.TabIndex = 9;
            this.nupAquisitionDwellTime.Value = new decimal(new int[] {
            50,
            0,
            0,
            0});
            // 
            // cmenuOverrideDwellTime
            // 
            this.cmenuOverrideDwellTime.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem_MaximumOverrideDwell,
            this.menuItem_MinimumOverrideDwell,
            this.menuItem_DefaultOverrideDwell});
            this.cmenuOverrideDwellTime.Name = "cmenuOverrideDwellTime";
            this.cmenuOverrideDwellTime.Size = new System.Drawing.Size(159, 70);
            // 
            // menuItem_MaximumOverrideDwell
            // 
            this.menuItem_MaximumOverrideDwell.Name = "menuItem_MaximumOverrideDwell";
            this.menuItem_MaximumOverrideDwell.Size = new System.Drawing.Size(158, 22);
            this.menuItem_MaximumOverrideDwell.Text = "Maximum Value";
            this.menuItem_MaximumOverrideDwell.Click += new System.EventHandler(this.menuItemMaximumOverrideDwell_Click);
            // 
            // menuItem_MinimumOverrideDwell
            // 
            this.menuItem_MinimumOverrideDwell.Name = "menuItem_MinimumOverrideDwell";
            this.menuItem_MinimumOverrideDwell.Size = new System.Drawing.Size(158, 22);
            this.menuItem_MinimumOverrideDwell.Text = "Minimum Value";
            this.menuItem_MinimumOverrideDwell.Click += new System.EventHandler(this.menuItemMinimumOverrideDwell_Click);
            // 
            // menuItem_DefaultOverrideDwell
            // 
            this.menuItem_DefaultOverrideDwell.Name = "menuItem_DefaultOverrideDwell";
            this.menuItem_DefaultOverrideDwell.Size = new System.Drawing.Size(158, 22);
            this.menuItem_DefaultOverrideDwell.Text = "Default Value";
            this.menuItem_DefaultOverrideDwell.Click += new System.EventHandler(this.menuItemDefaultOverrideDwell_Click);
            // 
            // lblTimeMS
            // 
            this.lblTimeMS.AutoSize = true;
            this.lblTimeMS.Location = new System.Drawing.Point(270, 16);
            this.lblTimeMS.Name = "lblTimeMS";
            this.lblTimeMS.Size = new System.Drawing.Size(20, 13);
            this.lblTimeMS.TabIndex = 10;
            this.lblTimeMS.Text = "ms";
            // 
            // lblMaxTransitionsperCompound
            // 
            this.lblMaxTransitionsperCompound.AutoSize = true;
            this.lblMaxTransitionsperCompound.Location = new System.Drawing.Point(8, 41);
            this.lblMaxTransitionsperCompound.Name = "lblMaxTransitionsperCompound";
            this.lblMaxTransitionsperCompound.Size = new System.Drawing.Size(200, 13);
            this.lblMaxTransitionsperCompound.TabIndex = 11;
            this.lblMaxTransitionsperCompound.Text = "Max. transitions per compound in method";
            // 
            // nupMaxTransitionsperCompound
            // 
            this.nupMaxTransitionsperCompound.CausesValidation = false;
            this.nupMaxTransitionsperCompound.ContextMenuStrip = this.cmenuMaxTransitionPerCompound;
            this.nupMaxTransitionsperCompound.Location = new System.Drawing.Point(216, 39);
            this.nupMaxTransitionsperCompound.Maximum = new decimal(new int[] {
            4,
            0,
            0,
            0});
            this.nupMaxTransitionsperCompound.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nupMaxTransitionsperCompound.Name = "nupMaxTransitionsperCompound";
            this.nupMaxTransitionsperCompound.Size = new System.Drawing.Size(48, 20);
            this.nupMaxTransitionsperCompound.TabIndex = 12;
            this.nupMaxTransitionsperCompound.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // cmenuMaxTransitionPerCompound
            // 
            this.cmenuMaxTransitionPerCompound.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem_MaximumMaxTransition,
            this.menuItem_MinimumMaxTransition,
            this.menuItem_DefaultMaxTransition});
            this.cmenuMaxTransitionPerCompound.Name = "cmenuMaxTransitionPerCompound";
            this.cmenuMaxTransitionPerCompound.Size = new System.Drawing.Size(159, 70);
            // 
            // menuItem_MaximumMaxTransition
            // 
            this.menuItem_MaximumMaxTransition.Name = "menuItem_MaximumMaxTransition";
            this.menuItem_MaximumMaxTransition.Size = new System.Drawing.Size(158, 22);
            this.menuItem_MaximumMaxTransition.Text = "Maximum Value";
            this.menuItem_MaximumMaxTransition.Click += new System.EventHandler(this.menuItemMaximumMaxTransition_Click);
            // 
            // menuItem_MinimumMaxTransition
            // 
            this.menuItem_MinimumMaxTransition.Name = "menuItem_MinimumMaxTransition";
            this.menuItem_MinimumMaxTransition.Size = new System.Drawing.Size(158, 22);
            this.menuItem_MinimumMaxTransition.Text = "Minimum Value";
            this.menuItem_MinimumMaxTransition.Click += new System.EventHandler(this.menuItemMinimumMaxTransition_Click);
            // 
            // menuItem_DefaultMaxTransition
            // 
            this.menuItem_DefaultMaxTransition.Name = "menuItem_DefaultMaxTransition";
            this.menuItem_DefaultMaxTransition.Size = new System.Drawing.Size(158, 22);
            this.menuItem_DefaultMaxTransition.Text = "Default Value";
            this.menuItem_DefaultMaxTransition.Click += new System.EventHandler(this.menuItemDefaultMaxTransition_Click);
            // 
            // gbPlateAssignment
            // 
            this.gbPlateAssignment.Controls.Add(this.ultraGridPlateAssignment);
            this.gbPlateAssignment.Location = new System.Drawing.Point(37, 226);
            this.gbPlateAssignment.Name = "gbPlateAssignment";
            this.gbPlateAssignment.Size = new System.Drawing.Size(520, 123);
            this.gbPlateAssignment.TabIndex = 6;
            this.gbPlateAssignment.TabStop = false;
            this.gbPlateAssignment.Text = "Plate Assignment";
            // 
            // ultraGridPlateAssignment
            // 
            this.ultraGridPlateAssignment.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this.ultraGridPlateAssignment.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraGridPlateAssignment.Location = new System.Drawing.Point(3, 16);
            this.ultraGridPlateAssignment.Name = "ultraGridPlateAssignment";
            this.ultraGridPlateAssignment.Size = new System.Drawing.Size(514, 104);
            this.ultraGridPlateAssignment.TabIndex = 1;
            this.ultraGridPlateAssignment.Text = "Plate Assignment";
            // 
            // AcquisitionWizardPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbPlateAssignment);
            this.Controls.Add(this.gbSampleInformation);
            this.Name = "AcquisitionWizardPage";
            this.Size = new System.Drawing.Size(594, 368);
            this.Load += new System.EventHandler(this.AcquisitionWizardPage_Load);
            this.gbSampleInformation.ResumeLayout(false);
            this.gbDataFile.ResumeLayout(false);
            this.gbDataFile.PerformLayout();
            this.gbAcqMethod.ResumeLayout(false);
            this.gbAcqMethod.PerformLayout();
            this.gbxAcquisionMethodParameters.ResumeLayout(false);
            this.gbxAcquisionMethodParameters.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nupAquisitionDwellTime)).EndInit();
            this.cmenuOverrideDwellTime.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.nupMaxTransitionsperCompound)).EndInit();
            this.cmenuMaxTransitionPerCompound.ResumeLayout(false);
            this.gbPlateAssignment.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGridPlateAssignment)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox gbSampleInformation;
        private System.Windows.Forms.GroupBox gbDataFile;
        private System.Windows.Forms.TextBox txtSeparator;
        private System.Windows.Forms.Label lblSeparator;
        private System.Windows.Forms.CheckBox chkSeparator;
        private System.Windows.Forms.ComboBox cboDataFileItem3;
        private System.Windows.Forms.ComboBox cboDataFileItem2;
        private System.Windows.Forms.ComboBox cboDataFileItem1;
        private System.Windows.Forms.Label lblDataFile;
        private System.Windows.Forms.GroupBox gbAcqMethod;
        private System.Windows.Forms.Button btnAcqMethodPathBrowse;
        private System.Windows.Forms.TextBox txtAcqMethodPath;
        private System.Windows.Forms.ComboBox cboAcqMethod;
        private System.Windows.Forms.Label lblMethodPath;
        private System.Windows.Forms.Label lblMethod;
        private System.Windows.Forms.GroupBox gbPlateAssignment;
        private Infragistics.Win.UltraWinGrid.UltraGrid ultraGridPlateAssignment;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
        private System.Windows.Forms.NumericUpDown nupAquisitionDwellTime;
        private System.Windows.Forms.CheckBox chkOvrAquisitionDTime;
        private System.Windows.Forms.Label lblMaxTransitionsperCompound;
        private System.Windows.Forms.Label lblTimeMS;
        private System.Windows.Forms.NumericUpDown nupMaxTransitionsperCompound;
        private System.Windows.Forms.GroupBox gbxAcquisionMethodParameters;
        private System.Windows.Forms.ContextMenuStrip cmenuOverrideDwellTime;
        private System.Windows.Forms.ContextMenuStrip cmenuMaxTransitionPerCompound;
        private System.Windows.Forms.ToolStripMenuItem menuItem_MaximumOverrideDwell;
        private System.Windows.Forms.ToolStripMenuItem menuItem_MinimumOverrideDwell;
        private System.Windows.Forms.ToolStripMenuItem menuItem_DefaultOverrideDwell;
        private System.Windows.Forms.ToolStripMenuItem menuItem_MaximumMaxTransition;
        private System.Windows.Forms.ToolStripMenuItem menuItem_MinimumMaxTransition;
        private System.Windows.Forms.ToolStripMenuItem menuItem_DefaultMaxTransition;
    }
}
