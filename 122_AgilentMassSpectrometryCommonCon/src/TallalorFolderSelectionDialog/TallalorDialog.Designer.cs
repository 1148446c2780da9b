using System.ComponentModel;
using System.Windows.Forms;

namespace Agilent.MassSpectrometry.CommonControls.TallalorFolderSelectionDialog
{
    public partial class TallalorDialog : Form
    {
        // Methods

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(TallalorDialog));
            this.pnlMain = new Panel();
            this.statusStrip = new StatusStrip();
            this.pnlMain.SuspendLayout();
            base.SuspendLayout();
            resources.ApplyResources(this.pnlMain, "pnlMain");
            this.pnlMain.Controls.Add(this.statusStrip);
            this.pnlMain.Name = "pnlMain";
            resources.ApplyResources(this.statusStrip, "statusStrip");
            this.statusStrip.Name = "statusStrip";
            resources.ApplyResources(this, "$this");
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.pnlMain);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            base.Name = "TallalorDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.KeyDown += new KeyEventHandler(this.TallalorDlgForm_KeyDown);
            this.pnlMain.ResumeLayout(false);
            this.pnlMain.PerformLayout();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        // Fields
        private System.ComponentModel.IContainer components = null;
        private Panel pnlMain;
        private StatusStrip statusStrip;
    }
}
