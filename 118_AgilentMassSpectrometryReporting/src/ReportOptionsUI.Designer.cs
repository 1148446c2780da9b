namespace Agilent.MassSpectrometry.Reporting
{
    partial class ReportOptionsUI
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportOptionsUI));
            this.splitPanel = new System.Windows.Forms.SplitContainer();
            this.gbReportOptionControlHost = new System.Windows.Forms.GroupBox();
            this.pnlReportOptionControlHost = new System.Windows.Forms.Panel();
            this.gbReportTemplate = new System.Windows.Forms.GroupBox();
            this.btnBrowseTemplate = new System.Windows.Forms.Button();
            this.cmbReportTemplate = new System.Windows.Forms.ComboBox();
            this.lblRepotTemplate = new System.Windows.Forms.Label();
            this.gbReportDest = new System.Windows.Forms.GroupBox();
            this.btnPrinterSettings = new System.Windows.Forms.Button();
            this.btnBrowsePdf = new System.Windows.Forms.Button();
            this.btnBrowseExcel = new System.Windows.Forms.Button();
            this.txtPdfFile = new System.Windows.Forms.TextBox();
            this.txtExcelFile = new System.Windows.Forms.TextBox();
            this.cmbPrinterSetting = new System.Windows.Forms.ComboBox();
            this.rdoPdfFile = new System.Windows.Forms.RadioButton();
            this.rdoExcelFile = new System.Windows.Forms.RadioButton();
            this.rdoPrinter = new System.Windows.Forms.RadioButton();
            this.rdoScreen = new System.Windows.Forms.RadioButton();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.toolTipTemplate = new System.Windows.Forms.ToolTip(this.components);
            this.splitPanel.Panel1.SuspendLayout();
            this.splitPanel.Panel2.SuspendLayout();
            this.splitPanel.SuspendLayout();
            this.gbReportOptionControlHost.SuspendLayout();
            this.gbReportTemplate.SuspendLayout();
            this.gbReportDest.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitPanel
            // 
            resources.ApplyResources(this.splitPanel, "splitPanel");
            this.splitPanel.Name = "splitPanel";
            // 
            // splitPanel.Panel1
            // 
            this.splitPanel.Panel1.Controls.Add(this.gbReportOptionControlHost);
            // 
            // splitPanel.Panel2
            // 
            resources.ApplyResources(this.splitPanel.Panel2, "splitPanel.Panel2");
            this.splitPanel.Panel2.BackColor = System.Drawing.SystemColors.Control;
            this.splitPanel.Panel2.Controls.Add(this.gbReportTemplate);
            this.splitPanel.Panel2.Controls.Add(this.gbReportDest);
            this.splitPanel.SizeChanged += new System.EventHandler(this.splitPanel_SizeChanged);
            // 
            // gbReportOptionControlHost
            // 
            this.gbReportOptionControlHost.Controls.Add(this.pnlReportOptionControlHost);
            resources.ApplyResources(this.gbReportOptionControlHost, "gbReportOptionControlHost");
            this.gbReportOptionControlHost.Name = "gbReportOptionControlHost";
            this.gbReportOptionControlHost.TabStop = false;
            // 
            // pnlReportOptionControlHost
            // 
            resources.ApplyResources(this.pnlReportOptionControlHost, "pnlReportOptionControlHost");
            this.pnlReportOptionControlHost.Name = "pnlReportOptionControlHost";
            // 
            // gbReportTemplate
            // 
            this.gbReportTemplate.Controls.Add(this.btnBrowseTemplate);
            this.gbReportTemplate.Controls.Add(this.cmbReportTemplate);
            this.gbReportTemplate.Controls.Add(this.lblRepotTemplate);
            resources.ApplyResources(this.gbReportTemplate, "gbReportTemplate");
            this.gbReportTemplate.Name = "gbReportTemplate";
            this.gbReportTemplate.TabStop = false;
            // 
            // btnBrowseTemplate
            // 
            resources.ApplyResources(this.btnBrowseTemplate, "btnBrowseTemplate");
            this.btnBrowseTemplate.Name = "btnBrowseTemplate";
            this.btnBrowseTemplate.UseVisualStyleBackColor = true;
            this.btnBrowseTemplate.Click += new System.EventHandler(this.btnBrowseTemplate_Click);
            // 
            // cmbReportTemplate
            // 
            this.cmbReportTemplate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbReportTemplate.FormattingEnabled = true;
            resources.ApplyResources(this.cmbReportTemplate, "cmbReportTemplate");
            this.cmbReportTemplate.Name = "cmbReportTemplate";
            // 
            // lblRepotTemplate
            // 
            resources.ApplyResources(this.lblRepotTemplate, "lblRepotTemplate");
            this.lblRepotTemplate.Name = "lblRepotTemplate";
            // 
            // gbReportDest
            // 
            this.gbReportDest.BackColor = System.Drawing.SystemColors.Control;
            this.gbReportDest.Controls.Add(this.btnPrinterSettings);
            this.gbReportDest.Controls.Add(this.btnBrowsePdf);
            this.gbReportDest.Controls.Add(this.btnBrowseExcel);
            this.gbReportDest.Controls.Add(this.txtPdfFile);
            this.gbReportDest.Controls.Add(this.txtExcelFile);
            this.gbReportDest.Controls.Add(this.cmbPrinterSetting);
            this.gbReportDest.Controls.Add(this.rdoPdfFile);
            this.gbReportDest.Controls.Add(this.rdoExcelFile);
            this.gbReportDest.Controls.Add(this.rdoPrinter);
            this.gbReportDest.Controls.Add(this.rdoScreen);
            resources.ApplyResources(this.gbReportDest, "gbReportDest");
            this.gbReportDest.Name = "gbReportDest";
            this.gbReportDest.TabStop = false;
            // 
            // btnPrinterSettings
            // 
            resources.ApplyResources(this.btnPrinterSettings, "btnPrinterSettings");
            this.btnPrinterSettings.Name = "btnPrinterSettings";
            this.toolTipTemplate.SetToolTip(this.btnPrinterSettings, resources.GetString("btnPrinterSettings.ToolTip"));
            this.btnPrinterSettings.UseVisualStyleBackColor = true;
            this.btnPrinterSettings.Click += new System.EventHandler(this.btnPrinterSettings_Click);
            // 
            // btnBrowsePdf
            // 
            resources.ApplyResources(this.btnBrowsePdf, "btnBrowsePdf");
            this.btnBrowsePdf.Name = "btnBrowsePdf";
            this.btnBrowsePdf.UseVisualStyleBackColor = true;
            this.btnBrowsePdf.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // btnBrowseExcel
            // 
            resources.ApplyResources(this.btnBrowseExcel, "btnBrowseExcel");
            this.btnBrowseExcel.Name = "btnBrowseExcel";
            this.toolTipTemplate.SetToolTip(this.btnBrowseExcel, resources.GetString("btnBrowseExcel.ToolTip"));
            this.btnBrowseExcel.UseVisualStyleBackColor = true;
            this.btnBrowseExcel.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // txtPdfFile
            // 
            this.txtPdfFile.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.txtPdfFile, "txtPdfFile");
            this.txtPdfFile.Name = "txtPdfFile";
            this.txtPdfFile.ReadOnly = true;
            this.toolTipTemplate.SetToolTip(this.txtPdfFile, resources.GetString("txtPdfFile.ToolTip"));
            this.txtPdfFile.TextChanged += new System.EventHandler(this.txtFile_TextChanged);
            // 
            // txtExcelFile
            // 
            this.txtExcelFile.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.txtExcelFile, "txtExcelFile");
            this.txtExcelFile.Name = "txtExcelFile";
            this.txtExcelFile.ReadOnly = true;
            this.toolTipTemplate.SetToolTip(this.txtExcelFile, resources.GetString("txtExcelFile.ToolTip"));
            this.txtExcelFile.TextChanged += new System.EventHandler(this.txtFile_TextChanged);
            // 
            // cmbPrinterSetting
            // 
            this.cmbPrinterSetting.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPrinterSetting.FormattingEnabled = true;
            resources.ApplyResources(this.cmbPrinterSetting, "cmbPrinterSetting");
            this.cmbPrinterSetting.Name = "cmbPrinterSetting";
            this.toolTipTemplate.SetToolTip(this.cmbPrinterSetting, resources.GetString("cmbPrinterSetting.ToolTip"));
            this.cmbPrinterSetting.SelectedIndexChanged += new System.EventHandler(this.cmbPrinterSetting_SelectedIndexChanged);
            // 
            // rdoPdfFile
            // 
            resources.ApplyResources(this.rdoPdfFile, "rdoPdfFile");
            this.rdoPdfFile.Name = "rdoPdfFile";
            this.rdoPdfFile.UseVisualStyleBackColor = true;
            this.rdoPdfFile.CheckedChanged += new System.EventHandler(this.rdo_CheckedChanged);
            // 
            // rdoExcelFile
            // 
            resources.ApplyResources(this.rdoExcelFile, "rdoExcelFile");
            this.rdoExcelFile.Name = "rdoExcelFile";
            this.rdoExcelFile.UseVisualStyleBackColor = true;
            this.rdoExcelFile.CheckedChanged += new System.EventHandler(this.rdo_CheckedChanged);
            // 
            // rdoPrinter
            // 
            resources.ApplyResources(this.rdoPrinter, "rdoPrinter");
            this.rdoPrinter.Name = "rdoPrinter";
            this.rdoPrinter.UseVisualStyleBackColor = true;
            this.rdoPrinter.CheckedChanged += new System.EventHandler(this.rdo_CheckedChanged);
            // 
            // rdoScreen
            // 
            resources.ApplyResources(this.rdoScreen, "rdoScreen");
            this.rdoScreen.Name = "rdoScreen";
            this.rdoScreen.UseVisualStyleBackColor = true;
            this.rdoScreen.CheckedChanged += new System.EventHandler(this.rdo_CheckedChanged);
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
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // toolTipTemplate
            // 
            this.toolTipTemplate.IsBalloon = true;
            this.toolTipTemplate.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.toolTipTemplate.ToolTipTitle = "Help";
            // 
            // ReportOptionsUI
            // 
            this.AcceptButton = this.btnOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.splitPanel);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.HelpButton = true;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ReportOptionsUI";
            this.Load += new System.EventHandler(this.ReportOptions_Load);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ReportOptionsUI_KeyPress);
            this.splitPanel.Panel1.ResumeLayout(false);
            this.splitPanel.Panel2.ResumeLayout(false);
            this.splitPanel.ResumeLayout(false);
            this.gbReportOptionControlHost.ResumeLayout(false);
            this.gbReportTemplate.ResumeLayout(false);
            this.gbReportTemplate.PerformLayout();
            this.gbReportDest.ResumeLayout(false);
            this.gbReportDest.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox gbReportDest;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.GroupBox gbReportTemplate;
        private System.Windows.Forms.Label lblRepotTemplate;
        private System.Windows.Forms.ComboBox cmbReportTemplate;
        private System.Windows.Forms.RadioButton rdoScreen;
        private System.Windows.Forms.RadioButton rdoPrinter;
        private System.Windows.Forms.RadioButton rdoPdfFile;
        private System.Windows.Forms.RadioButton rdoExcelFile;
        private System.Windows.Forms.ComboBox cmbPrinterSetting;
        private System.Windows.Forms.TextBox txtExcelFile;
        private System.Windows.Forms.Button btnBrowsePdf;
        private System.Windows.Forms.Button btnBrowseExcel;
        private System.Windows.Forms.TextBox txtPdfFile;
        private System.Windows.Forms.SplitContainer splitPanel;
        private System.Windows.Forms.GroupBox gbReportOptionControlHost;
        private System.Windows.Forms.Panel pnlReportOptionControlHost;
        private System.Windows.Forms.Button btnBrowseTemplate;
        private System.Windows.Forms.ToolTip toolTipTemplate;
        private System.Windows.Forms.Button btnPrinterSettings;
    }
}
