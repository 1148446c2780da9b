namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyEngLauncherUI
{
    partial class LauncherUI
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
            this.notifyEngLauncher = new System.Windows.Forms.NotifyIcon(this.components);
            this.mnuEngLauncher = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuStartEngines = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuShutdownEngines = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuExit = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEngLauncher.SuspendLayout();
            this.SuspendLayout();
            // 
            // notifyEngLauncher
            // 
            this.notifyEngLauncher.ContextMenuStrip = this.mnuEngLauncher;
            this.notifyEngLauncher.Text = "Voyager Engine Launcher";
            this.notifyEngLauncher.Visible = true;
            // 
            // mnuEngLauncher
            // 
            this.mnuEngLauncher.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuStartEngines,
            this.mnuShutdownEngines,
            this.mnuExit});
            this.mnuEngLauncher.Name = "mnuEngLauncher";
            this.mnuEngLauncher.Size = new System.Drawing.Size(174, 70);
            // 
            // mnuStartEngines
            // 
            this.mnuStartEngines.Name = "mnuStartEngines";
            this.mnuStartEngines.Size = new System.Drawing.Size(173, 22);
            this.mnuStartEngines.Text = "&Start Engines";
            this.mnuStartEngines.Click += new System.EventHandler(this.mnuStartEngines_Click);
            // 
            // mnuShutdownEngines
            // 
            this.mnuShutdownEngines.Name = "mnuShutdownEngines";
            this.mnuShutdownEngines.Size = new System.Drawing.Size(173, 22);
            this.mnuShutdownEngines.Text = "Shut&down Engines";
            this.mnuShutdownEngines.Click += new System.EventHandler(this.mnuShutdownEngines_Click);
            // 
            // mnuExit
            // 
            this.mnuExit.Name = "mnuExit";
            this.mnuExit.Size = new System.Drawing.Size(173, 22);
            this.mnuExit.Text = "E&xit";
            this.mnuExit.Click += new System.EventHandler(this.mnuExit_Click);
            // 
            // LauncherUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(197, 21);
            this.Name = "LauncherUI";
            this.ShowInTaskbar = false;
            this.Text = "Engine Launcher";
            this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
            this.Load += new System.EventHandler(this.LauncherUI_Load);
            this.mnuEngLauncher.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.NotifyIcon notifyEngLauncher;
        private System.Windows.Forms.ContextMenuStrip mnuEngLauncher;
        private System.Windows.Forms.ToolStripMenuItem mnuStartEngines;
        private System.Windows.Forms.ToolStripMenuItem mnuShutdownEngines;
        private System.Windows.Forms.ToolStripMenuItem mnuExit;
    }
}
