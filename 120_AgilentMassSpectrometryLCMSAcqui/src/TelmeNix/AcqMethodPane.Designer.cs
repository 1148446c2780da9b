namespace Agilent.MassSpectrometry.LCMSAcquisition.TelmeNix
{
    partial class AcqMethodPane
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    CleanUp();
                }
                catch
                {
                }

                try
                {
                    ShutEng();
                }
                catch
                {
                }
            }
            else
            {
                try
                {
                    ShutEng();
                }
                catch
                {
                }
            }

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AcqMethodPane));
            this.panel1 = new System.Windows.Forms.Panel();
            this.methodTabControl = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.methodPaneToolStrip = new Agilent.MassSpectrometry.LCMSAcquisition.TallalorMassHunterAcquisition.CustomToolStrip();
            this.newMethodTSButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.openMethodTSButton = new System.Windows.Forms.ToolStripButton();
            this.saveMethodTSButton = new System.Windows.Forms.ToolStripButton();
            this.saveAsMethodTSButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbGenerateReport = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.mruMethodsTSComboBox = new Agilent.MassSpectrometry.LCMSAcquisition.TallalorMassHunterAcquisition.CustomComboBox();
            this.tsLogbookSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.tsbLogbookViewer = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.applyMethodTSButton = new System.Windows.Forms.ToolStripButton();
            this.tsbResetSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.tsbReset = new System.Windows.Forms.ToolStripButton();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.methodTabControl)).BeginInit();
            this.methodTabControl.SuspendLayout();
            this.methodPaneToolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.methodTabControl);
            this.panel1.Controls.Add(this.methodPaneToolStrip);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // methodTabControl
            // 
            appearance1.BackColor = System.Drawing.SystemColors.Control;
            appearance1.BackColor2 = System.Drawing.SystemColors.Control;
            this.methodTabControl.ActiveTabAppearance = appearance1;
            appearance2.BackColor = System.Drawing.SystemColors.Control;
            appearance2.BackColor2 = System.Drawing.SystemColors.Control;
            this.methodTabControl.Appearance = appearance2;
            appearance3.BackColor = System.Drawing.SystemColors.Control;
            this.methodTabControl.ClientAreaAppearance = appearance3;
            this.methodTabControl.Controls.Add(this.ultraTabSharedControlsPage1);
            resources.ApplyResources(this.methodTabControl, "methodTabControl");
            appearance4.BackColor = System.Drawing.SystemColors.Control;
            this.methodTabControl.HotTrackAppearance = appearance4;
            this.methodTabControl.Name = "methodTabControl";
            appearance5.BackColor = System.Drawing.SystemColors.Control;
            this.methodTabControl.ScrollButtonAppearance = appearance5;
            appearance6.BackColor = System.Drawing.SystemColors.Control;
            this.methodTabControl.ScrollTrackAppearance = appearance6;
            appearance7.BackColor = System.Drawing.SystemColors.Control;
            this.methodTabControl.SelectedTabAppearance = appearance7;
            this.methodTabControl.SharedControlsPage = this.ultraTabSharedControlsPage1;
            appearance8.BackColor = System.Drawing.SystemColors.Control;
            this.methodTabControl.TabHeaderAreaAppearance = appearance8;
            appearance9.BackColor = System.Drawing.SystemColors.Control;
            this.methodTabControl.TabListButtonAppearance = appearance9;
            this.methodTabControl.ViewStyle = Infragistics.Win.UltraWinTabControl.ViewStyle.Office2007;
            this.methodTabControl.ActiveTabChanged += new Infragistics.Win.UltraWinTabControl.ActiveTabChangedEventHandler(this.methodTabControl_ActiveTabChanged);
            // 
            // ultraTabSharedControlsPage1
            // 
            resources.ApplyResources(this.ultraTabSharedControlsPage1, "ultraTabSharedControlsPage1");
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            // 
            // methodPaneToolStrip
            // 
            this.methodPaneToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newMethodTSButton,
            this.toolStripSeparator1,
            this.openMethodTSButton,
            this.saveMethodTSButton,
            this.saveAsMethodTSButton,
            this.toolStripSeparator2,
            this.tsbGenerateReport,
            this.toolStripSeparator3,
            this.mruMethodsTSComboBox,
            this.tsLogbookSeparator,
            this.tsbLogbookViewer,
            this.toolStripSeparator4,
            this.applyMethodTSButton,
            this.tsbResetSeparator,
            this.tsbReset});
            resources.ApplyResources(this.methodPaneToolStrip, "methodPaneToolStrip");
            this.methodPaneToolStrip.Name = "methodPaneToolStrip";
            // 
            // newMethodTSButton
            // 
            this.newMethodTSButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.newMethodTSButton, "newMethodTSButton");
            this.newMethodTSButton.Name = "newMethodTSButton";
            this.newMethodTSButton.Tag = "MethodPane.NewMethod";
            this.newMethodTSButton.EnabledChanged += new System.EventHandler(this.Tool_EnabledChanged);
            this.newMethodTSButton.Click += new System.EventHandler(this.newMethodTSButton_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // openMethodTSButton
            // 
            this.openMethodTSButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.openMethodTSButton, "openMethodTSButton");
            this.openMethodTSButton.Name = "openMethodTSButton";
            this.openMethodTSButton.Tag = "MethodPane.LoadMethod";
            this.openMethodTSButton.EnabledChanged += new System.EventHandler(this.Tool_EnabledChanged);
            this.openMethodTSButton.Click += new System.EventHandler(this.openMethodTSButton_Click);
            // 
            // saveMethodTSButton
            // 
            this.saveMethodTSButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.saveMethodTSButton, "saveMethodTSButton");
            this.saveMethodTSButton.Name = "saveMethodTSButton";
            this.saveMethodTSButton.Tag = "MethodPane.SaveMethod";
            this.saveMethodTSButton.EnabledChanged += new System.EventHandler(this.Tool_EnabledChanged);
            this.saveMethodTSButton.Click += new System.EventHandler(this.saveMethodTSButton_Click);
            // 
            // saveAsMethodTSButton
            // 
            this.saveAsMethodTSButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.saveAsMethodTSButton, "saveAsMethodTSButton");
            this.saveAsMethodTSButton.Name = "saveAsMethodTSButton";
            this.saveAsMethodTSButton.Tag = "MethodPane.SaveAsMethod";
            this.saveAsMethodTSButton.EnabledChanged += new System.EventHandler(this.Tool_EnabledChanged);
            this.saveAsMethodTSButton.Click += new System.EventHandler(this.saveAsMethodTSButton_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // tsbGenerateReport
            // 
            this.tsbGenerateReport.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbGenerateReport.Image = Resource1.Report;
            resources.ApplyResources(this.tsbGenerateReport, "tsbGenerateReport");
            this.tsbGenerateReport.Name = "tsbGenerateReport";
            this.tsbGenerateReport.Tag = "MethodPane.GenerateReport";
            this.tsbGenerateReport.EnabledChanged += new System.EventHandler(this.Tool_EnabledChanged);
            this.tsbGenerateReport.Click += new System.EventHandler(this.tsbGenerateReport_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // mruMethodsTSComboBox
            // 
            this.mruMethodsTSComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.mruMethodsTSComboBox, "mruMethodsTSComboBox");
            this.mruMethodsTSComboBox.Name = "mruMethodsTSComboBox";
            this.mruMethodsTSComboBox.Tag = "";
            this.mruMethodsTSComboBox.SelectedIndexChanged += new System.EventHandler(this.mruMethodsTSComboBox_SelectedIndexChanged);
            // 
            // tsLogbookSeparator
            // 
            this.tsLogbookSeparator.Name = "tsLogbookSeparator";
            resources.ApplyResources(this.tsLogbookSeparator, "tsLogbookSeparator");
            // 
            // tsbLogbookViewer
            // 
            this.tsbLogbookViewer.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsbLogbookViewer, "tsbLogbookViewer");
            this.tsbLogbookViewer.Name = "tsbLogbookViewer";
            this.tsbLogbookViewer.Click += new System.EventHandler(this.tsbLogbookViewer_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            // 
            // applyMethodTSButton
            // 
            resources.ApplyResources(this.applyMethodTSButton, "applyMethodTSButton");
            this.applyMethodTSButton.Name = "applyMethodTSButton";
            this.applyMethodTSButton.Tag = "MethodPane.ApplyMethod";
            this.applyMethodTSButton.EnabledChanged += new System.EventHandler(this.Tool_EnabledChanged);
            this.applyMethodTSButton.Click += new System.EventHandler(this.applyMethodTSButton_Click);
            // 
            // tsbResetSeparator
            // 
            this.tsbResetSeparator.Name = "tsbResetSeparator";
            resources.ApplyResources(this.tsbResetSeparator, "tsbResetSeparator");
            // 
            // tsbReset
            // 
            this.tsbReset.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsbReset, "tsbReset");
            this.tsbReset.Name = "tsbReset";
            this.tsbReset.Tag = "MethodPane.ResetMethod";
            this.tsbReset.EnabledChanged += new System.EventHandler(this.Tool_EnabledChanged);
            this.tsbReset.Click += new System.EventHandler(this.tsbReset_Click);
            // 
            // AcqMethodPane
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Name = "AcqMethodPane";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.methodTabControl)).EndInit();
            this.methodTabControl.ResumeLayout(false);
            this.methodPaneToolStrip.ResumeLayout(false);
            this.methodPaneToolStrip.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ToolStrip methodPaneToolStrip;
        private System.Windows.Forms.ToolStripButton newMethodTSButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton openMethodTSButton;
        private System.Windows.Forms.ToolStripButton saveMethodTSButton;
        private System.Windows.Forms.ToolStripButton saveAsMethodTSButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton applyMethodTSButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private Agilent.MassSpectrometry.LCMSAcquisition.TallalorMassHunterAcquisition.CustomComboBox mruMethodsTSComboBox;
        private Infragistics.Win.UltraWinTabControl.UltraTabControl methodTabControl;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private System.Windows.Forms.ToolStripButton tsbGenerateReport;
        private System.Windows.Forms.ToolStripSeparator tsLogbookSeparator;
        private System.Windows.Forms.ToolStripButton tsbLogbookViewer;
        private System.Windows.Forms.ToolStripButton tsbReset;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripSeparator tsbResetSeparator;
    }
}
