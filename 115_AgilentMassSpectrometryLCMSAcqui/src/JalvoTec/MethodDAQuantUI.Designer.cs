namespace Agilent.MassSpectrometry.LCMSAcquisition.JalvoTec
{
    partial class MethodDAQuantUI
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
            this.btnViewMethod = new System.Windows.Forms.Button();
            this.btnBrowseMethod = new System.Windows.Forms.Button();
            this.txtMethodPath = new System.Windows.Forms.TextBox();
            this.gbQuantAutomation = new System.Windows.Forms.GroupBox();
            this.gbGenerateReport = new System.Windows.Forms.GroupBox();
            this.cboPublish = new System.Windows.Forms.ComboBox();
            this.chkPublish = new System.Windows.Forms.CheckBox();
            this.chkDefaultPrinter = new System.Windows.Forms.CheckBox();
            this.btnBrowseTemplate = new System.Windows.Forms.Button();
            this.txtTemplateFile = new System.Windows.Forms.TextBox();
            this.lblTemplateFile = new System.Windows.Forms.Label();
            this.chkGenerateReport = new System.Windows.Forms.CheckBox();
            this.gbQuantAnalysisMethod = new System.Windows.Forms.GroupBox();
            this.lblMethodMessage = new System.Windows.Forms.TextBox();
            this.lblChangeToMethod = new System.Windows.Forms.Label();
            this.rdbCopyOption = new System.Windows.Forms.RadioButton();
            this.rdbLinkOption = new System.Windows.Forms.RadioButton();
            this.chkQuantAutomation = new System.Windows.Forms.CheckBox();
            this.gbQuantAutomation.SuspendLayout();
            this.gbGenerateReport.SuspendLayout();
            this.gbQuantAnalysisMethod.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnViewMethod
            // 
            this.btnViewMethod.Location = new System.Drawing.Point(38, 123);
            this.btnViewMethod.Name = "btnViewMethod";
            this.btnViewMethod.Size = new System.Drawing.Size(95, 23);
            this.btnViewMethod.TabIndex = 5;
            this.btnViewMethod.Text = "View Method";
            this.btnViewMethod.UseVisualStyleBackColor = true;
            this.btnViewMethod.Click += new System.EventHandler(this.btnViewMethod_Click);
            // 
            // btnBrowseMethod
            // 
            this.btnBrowseMethod.Location = new System.Drawing.Point(514, 91);
            this.btnBrowseMethod.Name = "btnBrowseMethod";
            this.btnBrowseMethod.Size = new System.Drawing.Size(26, 20);
            this.btnBrowseMethod.TabIndex = 4;
            this.btnBrowseMethod.Text = "...";
            this.btnBrowseMethod.UseVisualStyleBackColor = true;
            this.btnBrowseMethod.Click += new System.EventHandler(this.btnBrowseMethod_Click);
            // 
            // txtMethodPath
            // 
            this.txtMethodPath.Location = new System.Drawing.Point(135, 91);
            this.txtMethodPath.Name = "txtMethodPath";
            this.txtMethodPath.ReadOnly = true;
            this.txtMethodPath.Size = new System.Drawing.Size(361, 20);
            this.txtMethodPath.TabIndex = 3;
            this.txtMethodPath.TabStop = false;
            this.txtMethodPath.TextChanged += new System.EventHandler(this.txtMethodPath_TextChanged);
            // 
            // gbQuantAutomation
            // 
            this.gbQuantAutomation.Controls.Add(this.gbGenerateReport);
            this.gbQuantAutomation.Controls.Add(this.gbQuantAnalysisMethod);
            this.gbQuantAutomation.Controls.Add(this.chkQuantAutomation);
            this.gbQuantAutomation.Location = new System.Drawing.Point(11, 8);
            this.gbQuantAutomation.Name = "gbQuantAutomation";
            this.gbQuantAutomation.Size = new System.Drawing.Size(589, 297);
            this.gbQuantAutomation.TabIndex = 1;
            this.gbQuantAutomation.TabStop = false;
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
            this.gbGenerateReport.Enabled = false;
            this.gbGenerateReport.Location = new System.Drawing.Point(25, 183);
            this.gbGenerateReport.Name = "gbGenerateReport";
            this.gbGenerateReport.Size = new System.Drawing.Size(546, 105);
            this.gbGenerateReport.TabIndex = 3;
            this.gbGenerateReport.TabStop = false;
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
            this.cboPublish.TabIndex = 11;
            this.cboPublish.SelectedIndexChanged += new System.EventHandler(this.cboPublish_SelectedIndexChanged);
            // 
            // chkPublish
            // 
            this.chkPublish.AutoSize = true;
            this.chkPublish.Location = new System.Drawing.Point(38, 82);
            this.chkPublish.Name = "chkPublish";
            this.chkPublish.Size = new System.Drawing.Size(60, 17);
            this.chkPublish.TabIndex = 10;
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
            this.chkDefaultPrinter.TabIndex = 9;
            this.chkDefaultPrinter.Text = "Print to default printer";
            this.chkDefaultPrinter.UseVisualStyleBackColor = true;
            this.chkDefaultPrinter.CheckedChanged += new System.EventHandler(this.chkDefaultPrinter_CheckedChanged);
            // 
            // btnBrowseTemplate
            // 
            this.btnBrowseTemplate.Location = new System.Drawing.Point(514, 23);
            this.btnBrowseTemplate.Name = "btnBrowseTemplate";
            this.btnBrowseTemplate.Size = new System.Drawing.Size(26, 20);
            this.btnBrowseTemplate.TabIndex = 8;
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
            this.txtTemplateFile.TabIndex = 7;
            this.txtTemplateFile.TabStop = false;
            this.txtTemplateFile.TextChanged += new System.EventHandler(this.txtTemplateFile_TextChanged);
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
            this.chkGenerateReport.TabIndex = 6;
            this.chkGenerateReport.Text = "Generate Report";
            this.chkGenerateReport.UseVisualStyleBackColor = true;
            this.chkGenerateReport.CheckedChanged += new System.EventHandler(this.chkGenerateReport_CheckedChanged);
            // 
            // gbQuantAnalysisMethod
            // 
            this.gbQuantAnalysisMethod.Controls.Add(this.lblMethodMessage);
            this.gbQuantAnalysisMethod.Controls.Add(this.btnViewMethod);
            this.gbQuantAnalysisMethod.Controls.Add(this.btnBrowseMethod);
            this.gbQuantAnalysisMethod.Controls.Add(this.txtMethodPath);
            this.gbQuantAnalysisMethod.Controls.Add(this.lblChangeToMethod);
            this.gbQuantAnalysisMethod.Controls.Add(this.rdbCopyOption);
            this.gbQuantAnalysisMethod.Controls.Add(this.rdbLinkOption);
            this.gbQuantAnalysisMethod.Enabled = false;
            this.gbQuantAnalysisMethod.Location = new System.Drawing.Point(25, 23);
            this.gbQuantAnalysisMethod.Name = "gbQuantAnalysisMethod";
            this.gbQuantAnalysisMethod.Size = new System.Drawing.Size(546, 154);
            this.gbQuantAnalysisMethod.TabIndex = 1;
            this.gbQuantAnalysisMethod.TabStop = false;
            this.gbQuantAnalysisMethod.Text = "Quantitative Analysis Method";
            // 
            // lblMethodMessage
            // 
            this.lblMethodMessage.Location = new System.Drawing.Point(39, 19);
            this.lblMethodMessage.Multiline = true;
            this.lblMethodMessage.Name = "lblMethodMessage";
            this.lblMethodMessage.ReadOnly = true;
            this.lblMethodMessage.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.lblMethodMessage.Size = new System.Drawing.Size(501, 36);
            this.lblMethodMessage.TabIndex = 6;
            this.lblMethodMessage.TabStop = false;
            this.lblMethodMessage.Text = "Select a method";
            // 
            // lblChangeToMethod
            // 
            this.lblChangeToMethod.AutoSize = true;
            this.lblChangeToMethod.Location = new System.Drawing.Point(35, 94);
            this.lblChangeToMethod.Name = "lblChangeToMethod";
            this.lblChangeToMethod.Size = new System.Drawing.Size(98, 13);
            this.lblChangeToMethod.TabIndex = 3;
            this.lblChangeToMethod.Text = "Change to Method:";
            // 
            // rdbCopyOption
            // 
            this.rdbCopyOption.AutoSize = true;
            this.rdbCopyOption.Location = new System.Drawing.Point(135, 61);
            this.rdbCopyOption.Name = "rdbCopyOption";
            this.rdbCopyOption.Size = new System.Drawing.Size(49, 17);
            this.rdbCopyOption.TabIndex = 2;
            this.rdbCopyOption.TabStop = true;
            this.rdbCopyOption.Text = "Copy";
            this.rdbCopyOption.UseVisualStyleBackColor = true;
            this.rdbCopyOption.CheckedChanged += new System.EventHandler(this.rdbCopyOption_CheckedChanged);
            // 
            // rdbLinkOption
            // 
            this.rdbLinkOption.AutoSize = true;
            this.rdbLinkOption.Checked = true;
            this.rdbLinkOption.Location = new System.Drawing.Point(57, 61);
            this.rdbLinkOption.Name = "rdbLinkOption";
            this.rdbLinkOption.Size = new System.Drawing.Size(45, 17);
            this.rdbLinkOption.TabIndex = 1;
            this.rdbLinkOption.TabStop = true;
            this.rdbLinkOption.Text = "Link";
            this.rdbLinkOption.UseVisualStyleBackColor = true;
            this.rdbLinkOption.CheckedChanged += new System.EventHandler(this.rdbLinkOption_CheckedChanged);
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
            // MethodDAQuantUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbQuantAutomation);
            this.Name = "MethodDAQuantUI";
            this.Size = new System.Drawing.Size(611, 315);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.MethodDAQuantUI_HelpRequested);
            this.gbQuantAutomation.ResumeLayout(false);
            this.gbQuantAutomation.PerformLayout();
            this.gbGenerateReport.ResumeLayout(false);
            this.gbGenerateReport.PerformLayout();
            this.gbQuantAnalysisMethod.ResumeLayout(false);
            this.gbQuantAnalysisMethod.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btnViewMethod;
        private System.Windows.Forms.Button btnBrowseMethod;
        private System.Windows.Forms.TextBox txtMethodPath;
        private System.Windows.Forms.GroupBox gbQuantAutomation;
        private System.Windows.Forms.GroupBox gbQuantAnalysisMethod;
        private System.Windows.Forms.Label lblChangeToMethod;
        private System.Windows.Forms.RadioButton rdbCopyOption;
        private System.Windows.Forms.RadioButton rdbLinkOption;
        private System.Windows.Forms.CheckBox chkQuantAutomation;
        private System.Windows.Forms.GroupBox gbGenerateReport;
        private System.Windows.Forms.ComboBox cboPublish;
        private System.Windows.Forms.CheckBox chkPublish;
        private System.Windows.Forms.CheckBox chkDefaultPrinter;
        private System.Windows.Forms.Button btnBrowseTemplate;
        private System.Windows.Forms.TextBox txtTemplateFile;
        private System.Windows.Forms.Label lblTemplateFile;
        private System.Windows.Forms.CheckBox chkGenerateReport;
        private System.Windows.Forms.TextBox lblMethodMessage;
    }
}
