using Agilent.MassSpectrometry.LCMSAcquisition.AgtMassHunterAcquisition;
using CustomToolStrip = Agilent.MassSpectrometry.LCMSAcquisition.TallalorMassHunterAcquisition.CustomToolStrip;
using System.Resources;
using Agilent.MassSpectrometry.LCMSAcquisition.RalveRel.Properties;
namespace Agilent.MassSpectrometry.LCMSAcquisition.RalveRel
{
    partial class WorklistPaneControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WorklistPaneControl));
            this.toolStrip1 = new CustomToolStrip();
            this.tsbNewWorklist = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbOpenWorklist = new System.Windows.Forms.ToolStripButton();
            this.tsbSaveWorklist = new System.Windows.Forms.ToolStripButton();
            this.tsbSaveAsWorklist = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbRunWorklist = new System.Windows.Forms.ToolStripButton();
            this.tsbStopWorklist = new System.Windows.Forms.ToolStripButton();
            this.tsbPauseWorklist = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbGenerateReport = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsMRUWorklistsCombo = new Agilent.MassSpectrometry.LCMSAcquisition.AgtMassHunterAcquisition.CustomComboBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbNewWorklist,
            this.toolStripSeparator1,
            this.tsbOpenWorklist,
            this.tsbSaveWorklist,
            this.tsbSaveAsWorklist,
            this.toolStripSeparator2,
            this.tsbRunWorklist,
            this.tsbStopWorklist,
            this.tsbPauseWorklist,
            this.toolStripSeparator4,
            this.tsbGenerateReport,
            this.toolStripSeparator3,
            this.tsMRUWorklistsCombo});
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Name = "toolStrip1";
            // 
            // tsbNewWorklist
            // 
            this.tsbNewWorklist.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsbNewWorklist, "tsbNewWorklist");
            this.tsbNewWorklist.Name = "tsbNewWorklist";
            this.tsbNewWorklist.Tag = "WorklistPane.NewWorklist";
            this.tsbNewWorklist.EnabledChanged += new System.EventHandler(this.Tool_EnableChanged);
            this.tsbNewWorklist.Click += new System.EventHandler(this.ToolStripButton_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // tsbOpenWorklist
            // 
            this.tsbOpenWorklist.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsbOpenWorklist, "tsbOpenWorklist");
            this.tsbOpenWorklist.Name = "tsbOpenWorklist";
            this.tsbOpenWorklist.Tag = "WorklistPane.OpenWorklist";
            this.tsbOpenWorklist.EnabledChanged += new System.EventHandler(this.Tool_EnableChanged);
            this.tsbOpenWorklist.Click += new System.EventHandler(this.ToolStripButton_Click);
            // 
            // tsbSaveWorklist
            // 
            this.tsbSaveWorklist.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsbSaveWorklist, "tsbSaveWorklist");
            this.tsbSaveWorklist.Name = "tsbSaveWorklist";
            this.tsbSaveWorklist.Tag = "WorklistPane.SaveWorklist";
            this.tsbSaveWorklist.EnabledChanged += new System.EventHandler(this.Tool_EnableChanged);
            this.tsbSaveWorklist.Click += new System.EventHandler(this.ToolStripButton_Click);
            // 
            // tsbSaveAsWorklist
            // 
            this.tsbSaveAsWorklist.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsbSaveAsWorklist, "tsbSaveAsWorklist");
            this.tsbSaveAsWorklist.Name = "tsbSaveAsWorklist";
            this.tsbSaveAsWorklist.Tag = "WorklistPane.SaveAsWorklist";
            this.tsbSaveAsWorklist.EnabledChanged += new System.EventHandler(this.Tool_EnableChanged);
            this.tsbSaveAsWorklist.Click += new System.EventHandler(this.ToolStripButton_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // tsbRunWorklist
            // 
            this.tsbRunWorklist.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsbRunWorklist, "tsbRunWorklist");
            this.tsbRunWorklist.Name = "tsbRunWorklist";
            this.tsbRunWorklist.Tag = "WorklistPane.RunWorklist";
            this.tsbRunWorklist.EnabledChanged += new System.EventHandler(this.Tool_EnableChanged);
            this.tsbRunWorklist.Click += new System.EventHandler(this.ToolStripButton_Click);
            // 
            // tsbStopWorklist
            // 
            this.tsbStopWorklist.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsbStopWorklist, "tsbStopWorklist");
            this.tsbStopWorklist.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.tsbStopWorklist.Name = "tsbStopWorklist";
            this.tsbStopWorklist.Tag = "Console.Stop";
            this.tsbStopWorklist.EnabledChanged += new System.EventHandler(this.Tool_EnableChanged);
            this.tsbStopWorklist.Click += new System.EventHandler(this.ToolStripButton_Click);
            // 
            // tsbPauseWorklist
            // 
            this.tsbPauseWorklist.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsbPauseWorklist, "tsbPauseWorklist");
            this.tsbPauseWorklist.Name = "tsbPauseWorklist";
            this.tsbPauseWorklist.Tag = "WorklistPane.PauseWorklist";
            this.tsbPauseWorklist.EnabledChanged += new System.EventHandler(this.Tool_EnableChanged);
            this.tsbPauseWorklist.Click += new System.EventHandler(this.ToolStripButton_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            // 
            // tsbGenerateReport
            // 
            this.tsbGenerateReport.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbGenerateReport.Image = global::Agilent.MassSpectrometry.LCMSAcquisition.RalveRel.Properties.Resources.Report;
            resources.ApplyResources(this.tsbGenerateReport, "tsbGenerateReport");
            this.tsbGenerateReport.Name = "tsbGenerateReport";
            this.tsbGenerateReport.Tag = "WorklistPane.GenerateReport";
            this.tsbGenerateReport.EnabledChanged += new System.EventHandler(this.Tool_EnableChanged);
            this.tsbGenerateReport.Click += new System.EventHandler(this.ToolStripButton_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // tsMRUWorklistsCombo
            // 
            this.tsMRUWorklistsCombo.DisplayText = null;
            this.tsMRUWorklistsCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.tsMRUWorklistsCombo, "tsMRUWorklistsCombo");
            this.tsMRUWorklistsCombo.MRUList = null;
            this.tsMRUWorklistsCombo.Name = "tsMRUWorklistsCombo";
            this.tsMRUWorklistsCombo.ShowOnlyFileName = false;
            this.tsMRUWorklistsCombo.SelectedIndexChanged += new System.EventHandler(this.tsMRUWorklistsCombo_SelectedIndexChanged);
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            this.panel1.Tag = "StopAsWorklist";
            // 
            // WorklistPaneControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.toolStrip1);
            this.Name = "WorklistPaneControl";
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ToolStripButton tsbNewWorklist;
        private System.Windows.Forms.ToolStripButton tsbOpenWorklist;
        private System.Windows.Forms.ToolStripButton tsbSaveWorklist;
        private System.Windows.Forms.ToolStripButton tsbSaveAsWorklist;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton tsbPauseWorklist;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private CustomComboBox tsMRUWorklistsCombo;
        private System.Windows.Forms.ToolStripButton tsbRunWorklist;
        private System.Windows.Forms.ToolStripButton tsbStopWorklist;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton tsbGenerateReport;
    }
}
