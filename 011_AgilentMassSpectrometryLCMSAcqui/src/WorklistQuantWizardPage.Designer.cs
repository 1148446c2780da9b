namespace Agilent.MassSpectrometry.LCMSAcquisition.SolveRia
{
    partial class WorklistQuantWizardPage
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
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.cboPublish = new System.Windows.Forms.ComboBox();
            this.chkPublish = new System.Windows.Forms.CheckBox();
            this.chkDefaultPrinter = new System.Windows.Forms.CheckBox();
            this.gbGenerateReport = new System.Windows.Forms.GroupBox();
            this.btnBrowseTemplate = new System.Windows.Forms.Button();
            this.txtTemplateFile = new System.Windows.Forms.TextBox();
            this.lblTemplateFile = new System.Windows.Forms.Label();
            this.chkGenerateReport = new System.Windows.Forms.CheckBox();
            this.gbQuantAutomation = new System.Windows.Forms.GroupBox();
            this.gbQuantAnalysisMethod = new System.Windows.Forms.GroupBox();
            this.btnBrowseMethod = new System.Windows.Forms.Button();
            this.txtMethodPath = new System.Windows.Forms.TextBox();
            this.lblImportFilePath = new System.Windows.Forms.Label();
            this.cboMethodFile = new System.Windows.Forms.ComboBox();
            this.lblImportFile = new System.Windows.Forms.Label();
            this.chkQuantAutomation = new System.Windows.Forms.CheckBox();
            this.gbGenerateReport.SuspendLayout();
            this.gbQuantAutomation.SuspendLayout();
            this.gbQuantAnalysisMethod.SuspendLayout();
            this.SuspendLayout();
            // 
            // cboPublish
            // 
            this.cboPublish.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboPublish.FormattingEnabled = true;
            this.cboPublish.Items.AddRange(new object[] {
            "CSV",
            "TXT",
            "PDF"});
            this.cboPublish.Location = new System.Drawing.Point(135, 80);
            this.cboPublish.Name = "cboPublish";
            this.cboPublish.Size = new System.Drawing.Size(121, 21);
            this.cboPublish.TabIndex = 9;
            // 
            // chkPublish
            // 
            this.chkPublish.AutoSize = true;
            this.chkPublish.Location = new System.Drawing.Point(38, 82);
            this.chkPublish.Name = "chkPublish";
            this.chkPublish.Size = new System.Drawing.Size(60, 17);
            this.chkPublish.TabIndex = 8;
            this.chkPublish.Text = "Publish";
            this.chkPublish.UseVisualStyleBackColor = true;
            this.chkPublish.CheckedChanged += new System.EventHandler(this.chkPublish_CheckedChanged);
            // 
            // chkDefaultPrinter
            // 
            this.chkDefaultPrinter.AutoSize = true;
            this.chkDefaultPrinter.Location = new System.Drawing.Point(39, 57);
            this.chkDefaultPrinter.Name = "chkDefaultPrinter";
            this.chkDefaultPrinter.Size = new System.Drawing.Size(126, 17);
            this.chkDefaultPrinter.TabIndex = 7;
            this.chkDefaultPrinter.Text = "Print to default printer";
            this.chkDefaultPrinter.UseVisualStyleBackColor = true;
            // 
            // gbGenerateReport
            // 
            this.gbGenerateReport.Controls.Add(this.cboPublish);
            this.gbGenerateReport.Controls.Add(this.chkPublish);
            this.gbGenerateReport.Controls.Add(this.chkDefaultPrinter);
            this.gbGenerateReport.Controls.Add(this.btnBrowseTemplate);
            this.gbGenerateReport.Controls.Add(this.txtTemplateFile);
            this.gbGenerateReport.Controls.Add(this.lblTemplateFile);
            this.gbGenerateReport.Controls.Add(this.chkGenerateReport);
            this.gbGenerateReport.Location = new System.Drawing.Point(24, 149);
            this.gbGenerateReport.Name = "gbGenerateReport";
            this.gbGenerateReport.Size = new System.Drawing.Size(546, 105);
            this.gbGenerateReport.TabIndex = 4;
            this.gbGenerateReport.TabStop = false;
            // 
            // btnBrowseTemplate
            // 
            this.btnBrowseTemplate.Location = new System.Drawing.Point(504, 21);
            this.btnBrowseTemplate.Name = "btnBrowseTemplate";
            this.btnBrowseTemplate.Size = new System.Drawing.Size(26, 23);
            this.btnBrowseTemplate.TabIndex = 6;
            this.btnBrowseTemplate.Text = "...";
            this.btnBrowseTemplate.UseVisualStyleBackColor = true;
            this.btnBrowseTemplate.Click += new System.EventHandler(this.btnBrowseTemplate_Click);
            // 
            // txtTemplateFile
            // 
            this.txtTemplateFile.Location = new System.Drawing.Point(135, 23);
            this.txtTemplateFile.Name = "txtTemplateFile";
            this.txtTemplateFile.ReadOnly = true;
            this.txtTemplateFile.Size = new System.Drawing.Size(361, 20);
            this.txtTemplateFile.TabIndex = 17;
            this.txtTemplateFile.TabStop = false;
            // 
            // lblTemplateFile
            // 
            this.lblTemplateFile.AutoSize = true;
            this.lblTemplateFile.Location = new System.Drawing.Point(35, 30);
            this.lblTemplateFile.Name = "lblTemplateFile";
            this.lblTemplateFile.Size = new System.Drawing.Size(73, 13);
            this.lblTemplateFile.TabIndex = 1;
            this.lblTemplateFile.Text = "Template File:";
            // 
            // chkGenerateReport
            // 
            this.chkGenerateReport.AutoSize = true;
            this.chkGenerateReport.Location = new System.Drawing.Point(14, 0);
            this.chkGenerateReport.Name = "chkGenerateReport";
            this.chkGenerateReport.Size = new System.Drawing.Size(105, 17);
            this.chkGenerateReport.TabIndex = 5;
            this.chkGenerateReport.Text = "Generate Report";
            this.chkGenerateReport.UseVisualStyleBackColor = true;
            this.chkGenerateReport.CheckedChanged += new System.EventHandler(this.chkGenerateReport_CheckedChanged);
            // 
            // gbQuantAutomation
            // 
            this.gbQuantAutomation.Controls.Add(this.gbQuantAnalysisMethod);
            this.gbQuantAutomation.Controls.Add(this.gbGenerateReport);
            this.gbQuantAutomation.Controls.Add(this.chkQuantAutomation);
            this.gbQuantAutomation.Location = new System.Drawing.Point(4, 16);
            this.gbQuantAutomation.Name = "gbQuantAutomation";
            this.gbQuantAutomation.Size = new System.Drawing.Size(589, 297);
            this.gbQuantAutomation.TabIndex = 2;
            this.gbQuantAutomation.TabStop = false;
            // 
            // gbQuantAnalysisMethod
            // 
            this.gbQuantAnalysisMethod.Controls.Add(this.btnBrowseMethod);
            this.gbQuantAnalysisMethod.Controls.Add(this.txtMethodPath);
            this.gbQuantAnalysisMethod.Controls.Add(this.lblImportFilePath);
            this.gbQuantAnalysisMethod.Controls.Add(this.cboMethodFile);
            this.gbQuantAnalysisMethod.Controls.Add(this.lblImportFile);
            this.gbQuantAnalysisMethod.Location = new System.Drawing.Point(24, 33);
            this.gbQuantAnalysisMethod.Name = "gbQuantAnalysisMethod";
            this.gbQuantAnalysisMethod.Size = new System.Drawing.Size(546, 92);
            this.gbQuantAnalysisMethod.TabIndex = 1;
            this.gbQuantAnalysisMethod.TabStop = false;
            this.gbQuantAnalysisMethod.Text = "Quantitative Analysis Method";
            // 
            // btnBrowseMethod
            // 
            this.btnBrowseMethod.Location = new System.Drawing.Point(407, 53);
            this.btnBrowseMethod.Name = "btnBrowseMethod";
            this.btnBrowseMethod.Size = new System.Drawing.Size(26, 23);
            this.btnBrowseMethod.TabIndex = 2;
            this.btnBrowseMethod.Text = "...";
            this.btnBrowseMethod.UseVisualStyleBackColor = true;
            this.btnBrowseMethod.Click += new System.EventHandler(this.btnMethodPathBrowse_Click);
            // 
            // txtMethodPath
            // 
            this.txtMethodPath.Enabled = false;
            this.txtMethodPath.Location = new System.Drawing.Point(91, 55);
            this.txtMethodPath.Name = "txtMethodPath";
            this.txtMethodPath.Size = new System.Drawing.Size(309, 20);
            this.txtMethodPath.TabIndex = 1;
            this.txtMethodPath.TabStop = false;
            this.txtMethodPath.TextChanged += new System.EventHandler(this.txtMethodPath_TextChanged);
            // 
            // lblImportFilePath
            // 
            this.lblImportFilePath.AutoSize = true;
            this.lblImportFilePath.Location = new System.Drawing.Point(15, 58);
            this.lblImportFilePath.Name = "lblImportFilePath";
            this.lblImportFilePath.Size = new System.Drawing.Size(71, 13);
            this.lblImportFilePath.TabIndex = 3;
            this.lblImportFilePath.Text = "Method Path:";
            // 
            // cboMethodFile
            // 
            this.cboMethodFile.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboMethodFile.FormattingEnabled = true;
            this.cboMethodFile.Location = new System.Drawing.Point(91, 23);
            this.cboMethodFile.Name = "cboMethodFile";
            this.cboMethodFile.Size = new System.Drawing.Size(239, 21);
            this.cboMethodFile.TabIndex = 3;
            // 
            // lblImportFile
            // 
            this.lblImportFile.AutoSize = true;
            this.lblImportFile.Location = new System.Drawing.Point(15, 29);
            this.lblImportFile.Name = "lblImportFile";
            this.lblImportFile.Size = new System.Drawing.Size(46, 13);
            this.lblImportFile.TabIndex = 3;
            this.lblImportFile.Text = "Method:";
            // 
            // chkQuantAutomation
            // 
            this.chkQuantAutomation.AutoSize = true;
            this.chkQuantAutomation.Location = new System.Drawing.Point(15, 0);
            this.chkQuantAutomation.Name = "chkQuantAutomation";
            this.chkQuantAutomation.Size = new System.Drawing.Size(111, 17);
            this.chkQuantAutomation.TabIndex = 0;
            this.chkQuantAutomation.Text = "Quant Automation";
            this.chkQuantAutomation.UseVisualStyleBackColor = true;
            this.chkQuantAutomation.CheckedChanged += new System.EventHandler(this.chkQuantAutomation_CheckedChanged);
            // 
            // WorklistQuantWizardPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbQuantAutomation);
            this.Name = "WorklistQuantWizardPage";
            this.Size = new System.Drawing.Size(598, 368);
            this.Load += new System.EventHandler(this.WorklistQuantWizardPage_Load);
            this.gbGenerateReport.ResumeLayout(false);
            this.gbGenerateReport.PerformLayout();
            this.gbQuantAutomation.ResumeLayout(false);
            this.gbQuantAutomation.PerformLayout();
            this.gbQuantAnalysisMethod.ResumeLayout(false);
            this.gbQuantAnalysisMethod.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ComboBox cboPublish;
        private System.Windows.Forms.CheckBox chkPublish;
        private System.Windows.Forms.CheckBox chkDefaultPrinter;
        private System.Windows.Forms.GroupBox gbGenerateReport;
        private System.Windows.Forms.Button btnBrowseTemplate;
        private System.Windows.Forms.TextBox txtTemplateFile;
        private System.Windows.Forms.Label lblTemplateFile;
        private System.Windows.Forms.CheckBox chkGenerateReport;
        private System.Windows.Forms.GroupBox gbQuantAutomation;
        private System.Windows.Forms.CheckBox chkQuantAutomation;
        private System.Windows.Forms.GroupBox gbQuantAnalysisMethod;
        private System.Windows.Forms.Button btnBrowseMethod;
        private System.Windows.Forms.TextBox txtMethodPath;
        private System.Windows.Forms.Label lblImportFilePath;
        private System.Windows.Forms.ComboBox cboMethodFile;
        private System.Windows.Forms.Label lblImportFile;
    }
}
