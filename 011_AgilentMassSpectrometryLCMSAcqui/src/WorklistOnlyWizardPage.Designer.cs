using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtStudySystemWizardDefinitions;
using Excel = Microsoft.Office.Interop.Excel;

namespace Agilent.MassSpectrometry.LCMSAcquisition.SolveRia
{
    partial class WorklistOnlyWizardPage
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
            this.gbWorklistInfo = new System.Windows.Forms.GroupBox();
            this.chkCopyMethods = new System.Windows.Forms.CheckBox();
            this.cboWorklists = new System.Windows.Forms.ComboBox();
            this.chkTrueStudy = new System.Windows.Forms.CheckBox();
            this.lblWorklistFile = new System.Windows.Forms.Label();
            this.btnWorklistFilePathBrowse = new System.Windows.Forms.Button();
            this.lblWorklistFilePath = new System.Windows.Forms.Label();
            this.txtWorklistFilePath = new System.Windows.Forms.TextBox();
            this.gbStudyFile = new System.Windows.Forms.GroupBox();
            this.txtSeparator = new System.Windows.Forms.TextBox();
            this.lblSeparator = new System.Windows.Forms.Label();
            this.chkUseSeparator = new System.Windows.Forms.CheckBox();
            this.btnStudyFilePathBrowse = new System.Windows.Forms.Button();
            this.txtStudyFilePath = new System.Windows.Forms.TextBox();
            this.lblStudyFilePath = new System.Windows.Forms.Label();
            this.cboStudyNameItem2 = new System.Windows.Forms.ComboBox();
            this.cboStudyNameItem1 = new System.Windows.Forms.ComboBox();
            this.lblStudyName = new System.Windows.Forms.Label();
            this.cboSubmitter = new System.Windows.Forms.ComboBox();
            this.lblSubmitter = new System.Windows.Forms.Label();
            this.gbPlateAssignment = new System.Windows.Forms.GroupBox();
            this.ultraGridPlateAssignment = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.gbMapFile = new System.Windows.Forms.GroupBox();
            this.btnMapFilePathBrowse = new System.Windows.Forms.Button();
            this.txtMapFilePath = new System.Windows.Forms.TextBox();
            this.lblMapFilePath = new System.Windows.Forms.Label();
            this.cboMapFile = new System.Windows.Forms.ComboBox();
            this.lblMapFile = new System.Windows.Forms.Label();
            this.gbWorklistInfo.SuspendLayout();
            this.gbStudyFile.SuspendLayout();
            this.gbPlateAssignment.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGridPlateAssignment)).BeginInit();
            this.gbMapFile.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbWorklistInfo
            // 
            this.gbWorklistInfo.Controls.Add(this.chkCopyMethods);
            this.gbWorklistInfo.Controls.Add(this.cboWorklists);
            this.gbWorklistInfo.Controls.Add(this.chkTrueStudy);
            this.gbWorklistInfo.Controls.Add(this.lblWorklistFile);
            this.gbWorklistInfo.Controls.Add(this.btnWorklistFilePathBrowse);
            this.gbWorklistInfo.Controls.Add(this.lblWorklistFilePath);
            this.gbWorklistInfo.Controls.Add(this.txtWorklistFilePath);
            this.gbWorklistInfo.Location = new System.Drawing.Point(68, 6);
            this.gbWorklistInfo.Name = "gbWorklistInfo";
            this.gbWorklistInfo.Size = new System.Drawing.Size(459, 107);
            this.gbWorklistInfo.TabIndex = 0;
            this.gbWorklistInfo.TabStop = false;
            this.gbWorklistInfo.Text = "Worklist File";
            // 
            // chkCopyMethods
            // 
            this.chkCopyMethods.AutoSize = true;
            this.chkCopyMethods.Checked = true;
            this.chkCopyMethods.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkCopyMethods.Location = new System.Drawing.Point(273, 83);
            this.chkCopyMethods.Name = "chkCopyMethods";
            this.chkCopyMethods.Size = new System.Drawing.Size(132, 17);
            this.chkCopyMethods.TabIndex = 5;
            this.chkCopyMethods.Text = "Copy methods in study";
            this.chkCopyMethods.UseVisualStyleBackColor = true;
            // 
            // cboWorklists
            // 
            this.cboWorklists.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboWorklists.FormattingEnabled = true;
            this.cboWorklists.Location = new System.Drawing.Point(113, 18);
            this.cboWorklists.Name = "cboWorklists";
            this.cboWorklists.Size = new System.Drawing.Size(221, 21);
            this.cboWorklists.TabIndex = 1;
            this.cboWorklists.TextChanged += new System.EventHandler(this.cboWorklists_TextChanged);
            // 
            // chkTrueStudy
            // 
            this.chkTrueStudy.AutoSize = true;
            this.chkTrueStudy.Checked = true;
            this.chkTrueStudy.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkTrueStudy.Location = new System.Drawing.Point(113, 83);
            this.chkTrueStudy.Name = "chkTrueStudy";
            this.chkTrueStudy.Size = new System.Drawing.Size(154, 17);
            this.chkTrueStudy.TabIndex = 4;
            this.chkTrueStudy.Text = "Generate data files in study";
            this.chkTrueStudy.UseVisualStyleBackColor = true;
            // 
            // lblWorklistFile
            // 
            this.lblWorklistFile.AutoSize = true;
            this.lblWorklistFile.Location = new System.Drawing.Point(18, 21);
            this.lblWorklistFile.Name = "lblWorklistFile";
            this.lblWorklistFile.Size = new System.Drawing.Size(67, 13);
            this.lblWorklistFile.TabIndex = 18;
            this.lblWorklistFile.Text = "Worklist File:";
            // 
            // btnWorklistFilePathBrowse
            // 
            this.btnWorklistFilePathBrowse.Location = new System.Drawing.Point(421, 51);
            this.btnWorklistFilePathBrowse.Name = "btnWorklistFilePathBrowse";
            this.btnWorklistFilePathBrowse.Size = new System.Drawing.Size(26, 20);
            this.btnWorklistFilePathBrowse.TabIndex = 3;
            this.btnWorklistFilePathBrowse.Text = "...";
            this.btnWorklistFilePathBrowse.UseVisualStyleBackColor = true;
            this.btnWorklistFilePathBrowse.Click += new System.EventHandler(this.btnWorklistFilePathBrowse_Click);
            // 
            // lblWorklistFilePath
            // 
            this.lblWorklistFilePath.AutoSize = true;
            this.lblWorklistFilePath.Location = new System.Drawing.Point(18, 55);
            this.lblWorklistFilePath.Name = "lblWorklistFilePath";
            this.lblWorklistFilePath.Size = new System.Drawing.Size(92, 13);
            this.lblWorklistFilePath.TabIndex = 19;
            this.lblWorklistFilePath.Text = "Worklist File Path:";
            // 
            // txtWorklistFilePath
            // 
            this.txtWorklistFilePath.Enabled = false;
            this.txtWorklistFilePath.Location = new System.Drawing.Point(113, 51);
            this.txtWorklistFilePath.Name = "txtWorklistFilePath";
            this.txtWorklistFilePath.Size = new System.Drawing.Size(302, 20);
            this.txtWorklistFilePath.TabIndex = 2;
            this.txtWorklistFilePath.TextChanged += new System.EventHandler(this.txtWorklistFilePath_TextChanged);
            // 
            // gbStudyFile
            // 
            this.gbStudyFile.Controls.Add(this.txtSeparator);
            this.gbStudyFile.Controls.Add(this.lblSeparator);
            this.gbStudyFile.Controls.Add(this.chkUseSeparator);
            this.gbStudyFile.Controls.Add(this.btnStudyFilePathBrowse);
            this.gbStudyFile.Controls.Add(this.txtStudyFilePath);
            this.gbStudyFile.Controls.Add(this.lblStudyFilePath);
            this.gbStudyFile.Controls.Add(this.cboStudyNameItem2);
            this.gbStudyFile.Controls.Add(this.cboStudyNameItem1);
            this.gbStudyFile.Controls.Add(this.lblStudyName);
            this.gbStudyFile.Location = new System.Drawing.Point(68, 121);
            this.gbStudyFile.Name = "gbStudyFile";
            this.gbStudyFile.Size = new System.Drawing.Size(464, 109);
            this.gbStudyFile.TabIndex = 6;
            this.gbStudyFile.TabStop = false;
            this.gbStudyFile.Text = "Study File";
            // 
            // txtSeparator
            // 
            this.txtSeparator.Location = new System.Drawing.Point(381, 48);
            this.txtSeparator.MaxLength = 1;
            this.txtSeparator.Name = "txtSeparator";
            this.txtSeparator.Size = new System.Drawing.Size(34, 20);
            this.txtSeparator.TabIndex = 10;
            this.txtSeparator.Text = "__";
            // 
            // lblSeparator
            // 
            this.lblSeparator.AutoSize = true;
            this.lblSeparator.Location = new System.Drawing.Point(316, 51);
            this.lblSeparator.Name = "lblSeparator";
            this.lblSeparator.Size = new System.Drawing.Size(56, 13);
            this.lblSeparator.TabIndex = 12;
            this.lblSeparator.Text = "Separator:";
            // 
            // chkUseSeparator
            // 
            this.chkUseSeparator.AutoSize = true;
            this.chkUseSeparator.Checked = true;
            this.chkUseSeparator.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkUseSeparator.Location = new System.Drawing.Point(106, 50);
            this.chkUseSeparator.Name = "chkUseSeparator";
            this.chkUseSeparator.Size = new System.Drawing.Size(192, 17);
            this.chkUseSeparator.TabIndex = 9;
            this.chkUseSeparator.Text = "Use separator between name items";
            this.chkUseSeparator.UseVisualStyleBackColor = true;
            this.chkUseSeparator.CheckStateChanged += new System.EventHandler(this.chkUseSeparator_CheckStateChanged);
            // 
            // btnStudyFilePathBrowse
            // 
            this.btnStudyFilePathBrowse.Location = new System.Drawing.Point(421, 77);
            this.btnStudyFilePathBrowse.Name = "btnStudyFilePathBrowse";
            this.btnStudyFilePathBrowse.Size = new System.Drawing.Size(26, 23);
            this.btnStudyFilePathBrowse.TabIndex = 12;
            this.btnStudyFilePathBrowse.Text = "...";
            this.btnStudyFilePathBrowse.UseVisualStyleBackColor = true;
            this.btnStudyFilePathBrowse.Click += new System.EventHandler(this.btnStudyFilePathBrowse_Click);
            // 
            // txtStudyFilePath
            // 
            this.txtStudyFilePath.Enabled = false;
            this.txtStudyFilePath.Location = new System.Drawing.Point(106, 79);
            this.txtStudyFilePath.Name = "txtStudyFilePath";
            this.txtStudyFilePath.Size = new System.Drawing.Size(309, 20);
            this.txtStudyFilePath.TabIndex = 11;
            // 
            // lblStudyFilePath
            // 
            this.lblStudyFilePath.AutoSize = true;
            this.lblStudyFilePath.Location = new System.Drawing.Point(15, 84);
            this.lblStudyFilePath.Name = "lblStudyFilePath";
            this.lblStudyFilePath.Size = new System.Drawing.Size(81, 13);
            this.lblStudyFilePath.TabIndex = 11;
            this.lblStudyFilePath.Text = "Study File Path:";
            // 
            // cboStudyNameItem2
            // 
            this.cboStudyNameItem2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboStudyNameItem2.FormattingEnabled = true;
            this.cboStudyNameItem2.Items.AddRange(new object[] {
            "Blank"});
            this.cboStudyNameItem2.Location = new System.Drawing.Point(266, 21);
            this.cboStudyNameItem2.Name = "cboStudyNameItem2";
            this.cboStudyNameItem2.Size = new System.Drawing.Size(149, 21);
            this.cboStudyNameItem2.TabIndex = 8;
            this.cboStudyNameItem2.TextChanged += new System.EventHandler(this.cboStudyNameItem2_TextChanged);
            // 
            // cboStudyNameItem1
            // 
            this.cboStudyNameItem1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboStudyNameItem1.FormattingEnabled = true;
            this.cboStudyNameItem1.Items.AddRange(new object[] {
            "Date (MMDDYY)"});
            this.cboStudyNameItem1.Location = new System.Drawing.Point(106, 20);
            this.cboStudyNameItem1.Name = "cboStudyNameItem1";
            this.cboStudyNameItem1.Size = new System.Drawing.Size(149, 21);
            this.cboStudyNameItem1.TabIndex = 7;
            this.cboStudyNameItem1.TextChanged += new System.EventHandler(this.cboStudyNameItem1_TextChanged);
            // 
            // lblStudyName
            // 
            this.lblStudyName.AutoSize = true;
            this.lblStudyName.Location = new System.Drawing.Point(15, 23);
            this.lblStudyName.Name = "lblStudyName";
            this.lblStudyName.Size = new System.Drawing.Size(68, 13);
            this.lblStudyName.TabIndex = 11;
            this.lblStudyName.Text = "Study Name:";
            // 
            // cboSubmitter
            // 
            this.cboSubmitter.FormattingEnabled = true;
            this.cboSubmitter.Location = new System.Drawing.Point(171, 335);
            this.cboSubmitter.Name = "cboSubmitter";
            this.cboSubmitter.Size = new System.Drawing.Size(231, 21);
            this.cboSubmitter.TabIndex = 16;
            this.cboSubmitter.TextChanged += new System.EventHandler(this.cboSubmitter_TextChanged);
            // 
            // lblSubmitter
            // 
            this.lblSubmitter.AutoSize = true;
            this.lblSubmitter.Location = new System.Drawing.Point(81, 338);
            this.lblSubmitter.Name = "lblSubmitter";
            this.lblSubmitter.Size = new System.Drawing.Size(54, 13);
            this.lblSubmitter.TabIndex = 13;
            this.lblSubmitter.Text = "Submitter:";
            // 
            // gbPlateAssignment
            // 
            this.gbPlateAssignment.Controls.Add(this.ultraGridPlateAssignment);
            this.gbPlateAssignment.Location = new System.Drawing.Point(68, 239);
            this.gbPlateAssignment.Name = "gbPlateAssignment";
            this.gbPlateAssignment.Size = new System.Drawing.Size(464, 85);
            this.gbPlateAssignment.TabIndex = 15;
            this.gbPlateAssignment.TabStop = false;
            this.gbPlateAssignment.Text = "Plate Assignment";
            // 
            // ultraGridPlateAssignment
            // 
            this.ultraGridPlateAssignment.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this.ultraGridPlateAssignment.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraGridPlateAssignment.Location = new System.Drawing.Point(3, 16);
            this.ultraGridPlateAssignment.Name = "ultraGridPlateAssignment";
            this.ultraGridPlateAssignment.Size = new System.Drawing.Size(458, 66);
            this.ultraGridPlateAssignment.TabIndex = 1;
            this.ultraGridPlateAssignment.Text = "Plate Assignment";
            // 
            // gbMapFile
            // 
            this.gbMapFile.Controls.Add(this.btnMapFilePathBrowse);
            this.gbMapFile.Controls.Add(this.txtMapFilePath);
            this.gbMapFile.Controls.Add(this.lblMapFilePath);
            this.gbMapFile.Controls.Add(this.cboMapFile);
            this.gbMapFile.Controls.Add(this.lblMapFile);
            this.gbMapFile.Location = new System.Drawing.Point(68, 238);
            this.gbMapFile.Name = "gbMapFile";
            this.gbMapFile.Size = new System.Drawing.Size(464, 90);
            this.gbMapFile.TabIndex = 13;
            this.gbMapFile.TabStop = false;
            this.gbMapFile.Text = "Map File";
            this.gbMapFile.Visible = false;
            // 
            // btnMapFilePathBrowse
            // 
            this.btnMapFilePathBrowse.Location = new System.Drawing.Point(422, 48);
            this.btnMapFilePathBrowse.Name = "btnMapFilePathBrowse";
            this.btnMapFilePathBrowse.Size = new System.Drawing.Size(26, 23);
            this.btnMapFilePathBrowse.TabIndex = 14;
            this.btnMapFilePathBrowse.Text = "...";
            this.btnMapFilePathBrowse.UseVisualStyleBackColor = true;
            this.btnMapFilePathBrowse.Click += new System.EventHandler(this.btnMapFilePathBrowse_Click);
            // 
            // txtMapFilePath
            // 
            this.txtMapFilePath.Enabled = false;
            this.txtMapFilePath.Location = new System.Drawing.Point(107, 51);
            this.txtMapFilePath.Name = "txtMapFilePath";
            this.txtMapFilePath.Size = new System.Drawing.Size(309, 20);
            this.txtMapFilePath.TabIndex = 14;
            this.txtMapFilePath.TextChanged += new System.EventHandler(this.txtMapFilePath_TextChanged);
            // 
            // lblMapFilePath
            // 
            this.lblMapFilePath.AutoSize = true;
            this.lblMapFilePath.Location = new System.Drawing.Point(16, 54);
            this.lblMapFilePath.Name = "lblMapFilePath";
            this.lblMapFilePath.Size = new System.Drawing.Size(75, 13);
            this.lblMapFilePath.TabIndex = 6;
            this.lblMapFilePath.Text = "Map File Path:";
            // 
            // cboMapFile
            // 
            this.cboMapFile.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboMapFile.FormattingEnabled = true;
            this.cboMapFile.Location = new System.Drawing.Point(107, 20);
            this.cboMapFile.Name = "cboMapFile";
            this.cboMapFile.Size = new System.Drawing.Size(239, 21);
            this.cboMapFile.TabIndex = 13;
            // 
            // lblMapFile
            // 
            this.lblMapFile.AutoSize = true;
            this.lblMapFile.Location = new System.Drawing.Point(16, 26);
            this.lblMapFile.Name = "lblMapFile";
            this.lblMapFile.Size = new System.Drawing.Size(50, 13);
            this.lblMapFile.TabIndex = 7;
            this.lblMapFile.Text = "Map File:";
            // 
            // WorklistOnlyWizardPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbPlateAssignment);
            this.Controls.Add(this.gbMapFile);
            this.Controls.Add(this.cboSubmitter);
            this.Controls.Add(this.lblSubmitter);
            this.Controls.Add(this.gbStudyFile);
            this.Controls.Add(this.gbWorklistInfo);
            this.Name = "WorklistOnlyWizardPage";
            this.Size = new System.Drawing.Size(594, 368);
            this.Load += new System.EventHandler(this.WorklistOnlyWizardPage_Load);
            this.gbWorklistInfo.ResumeLayout(false);
            this.gbWorklistInfo.PerformLayout();
            this.gbStudyFile.ResumeLayout(false);
            this.gbStudyFile.PerformLayout();
            this.gbPlateAssignment.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGridPlateAssignment)).EndInit();
            this.gbMapFile.ResumeLayout(false);
            this.gbMapFile.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.GroupBox gbWorklistInfo;
        private System.Windows.Forms.CheckBox chkTrueStudy;
        private System.Windows.Forms.ComboBox cboWorklists;
        private System.Windows.Forms.Button btnWorklistFilePathBrowse;
        private System.Windows.Forms.TextBox txtWorklistFilePath;
        private System.Windows.Forms.Label lblWorklistFilePath;
        private System.Windows.Forms.Label lblWorklistFile;
        private System.Windows.Forms.GroupBox gbStudyFile;
        private System.Windows.Forms.TextBox txtSeparator;
        private System.Windows.Forms.Label lblSeparator;
        private System.Windows.Forms.CheckBox chkUseSeparator;
        private System.Windows.Forms.Button btnStudyFilePathBrowse;
        private System.Windows.Forms.TextBox txtStudyFilePath;
        private System.Windows.Forms.Label lblStudyFilePath;
        private System.Windows.Forms.ComboBox cboStudyNameItem2;
        private System.Windows.Forms.ComboBox cboStudyNameItem1;
        private System.Windows.Forms.Label lblStudyName;
        private System.Windows.Forms.ComboBox cboSubmitter;
        private System.Windows.Forms.Label lblSubmitter;
        private System.Windows.Forms.GroupBox gbPlateAssignment;
        private Infragistics.Win.UltraWinGrid.UltraGrid ultraGridPlateAssignment;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
        private System.Windows.Forms.CheckBox chkCopyMethods;
        private System.Windows.Forms.GroupBox gbMapFile;
        private System.Windows.Forms.Button btnMapFilePathBrowse;
        private System.Windows.Forms.TextBox txtMapFilePath;
        private System.Windows.Forms.Label lblMapFilePath;
        private System.Windows.Forms.ComboBox cboMapFile;
        private System.Windows.Forms.Label lblMapFile;

    }
}
