namespace Agilent.MSAcquisition.AgtStudyManager
{
    partial class StudyLogViewer
    {
        System.ComponentModel.IContainer components = null;
        System.Windows.Forms.SplitContainer splitContainer1;
        System.Windows.Forms.TextBox txtLog;
        System.Windows.Forms.Button btnOK;
        System.Windows.Forms.ContextMenuStrip logViewerContextMenuStrip;
        System.Windows.Forms.ToolStripMenuItem wrapTextToolStripMenuItem;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StudyLogViewer));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.txtLog = new System.Windows.Forms.TextBox();
            this.logViewerContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.wrapTextToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.btnOK = new System.Windows.Forms.Button();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.logViewerContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            //
            // splitContainer1
            //
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer1.Name = "splitContainer1";
            //
            // splitContainer1.Panel1
            //
            this.splitContainer1.Panel1.Controls.Add(this.txtLog);
            resources.ApplyResources(this.splitContainer1.Panel1, "splitContainer1.Panel1");
            //
            // splitContainer1.Panel2
            //
            this.splitContainer1.Panel2.Controls.Add(this.btnOK);
            //
            // txtLog
            //
            this.txtLog.BackColor = System.Drawing.SystemColors.Window;
            this.txtLog.ContextMenuStrip = this.logViewerContextMenuStrip;
            resources.ApplyResources(this.txtLog, "txtLog");
            this.txtLog.Name = "txtLog";
            this.txtLog.ReadOnly = true;
            //
            // logViewerContextMenuStrip
            //
            this.logViewerContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.wrapTextToolStripMenuItem});
            this.logViewerContextMenuStrip.Name = "logViewerContextMenuStrip";
            resources.ApplyResources(this.logViewerContextMenuStrip, "logViewerContextMenuStrip");
            //
            // wrapTextToolStripMenuItem
            //
            this.wrapTextToolStripMenuItem.Checked = true;
            this.wrapTextToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.wrapTextToolStripMenuItem.Name = "wrapTextToolStripMenuItem";
            resources.ApplyResources(this.wrapTextToolStripMenuItem, "wrapTextToolStripMenuItem");
            this.wrapTextToolStripMenuItem.Click += new System.EventHandler(this.wrapTextToolStripMenuItem_Click);
            //
            // btnOK
            //
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            //
            // StudyLogViewer
            //
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnOK;
            this.Controls.Add(this.splitContainer1);
            this.MinimizeBox = false;
            this.Name = "StudyLogViewer";
            this.ShowInTaskbar = false;
            this.Resize += new System.EventHandler(this.StudyLogViewer_Resize);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.logViewerContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
