/*
 * Hosts one CustomSpectrumPlot docked to fill the whole user control, with its ActiveX state
 * loaded from this control's embedded resources, and passes ControlIndex straight through to that
 * plot.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySpectrumPane
{
    internal class CustomSpectrumPlotUserControl : UserControl
    {
        public CustomSpectrumPlotUserControl()
        {
            // Must run before ControlIndex is used, since it creates the inner plot that the
            // property reads and writes.
            InitializeComponent();
        }

        public int ControlIndex
        {
            get
            {
                // No copy of the index is kept here; the inner plot's value is the only one.
                return mCustomSpectrumPlot.ControlIndex;
            }
            set
            {
                mCustomSpectrumPlot.ControlIndex = value;
            }
        }

        #region Designer Generated Code

        // UserControl overrides dispose to clean up the component list.
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        // NOTE: The following procedure is required by the Windows Form Designer
        // It can be modified using the Windows Form Designer.  
        // Do not modify it using the code editor.
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new
                System.ComponentModel.ComponentResourceManager(
                    typeof(CustomSpectrumPlotUserControl));
            this.mCustomSpectrumPlot = new CustomSpectrumPlot();
            ((System.ComponentModel.ISupportInitialize)
                (this.mCustomSpectrumPlot)).BeginInit();
            this.SuspendLayout();
            // 
            // mCustomSpectrumPlot
            // 
            this.mCustomSpectrumPlot.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mCustomSpectrumPlot.Enabled = true;
            this.mCustomSpectrumPlot.Location = new System.Drawing.Point(0, 0);
            this.mCustomSpectrumPlot.Name = "axSRP";
            this.mCustomSpectrumPlot.OcxState =
                ((System.Windows.Forms.AxHost.State)(resources.GetObject("axSRP.OcxState")));
            this.mCustomSpectrumPlot.Size = new System.Drawing.Size(528, 341);
            this.mCustomSpectrumPlot.TabIndex = 0;
            // 
            // CustomSpectrumPlotUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mCustomSpectrumPlot);
            this.Name = "CustomSpectrumPlot";
            this.Size = new System.Drawing.Size(528, 341);
            ((System.ComponentModel.ISupportInitialize)
                (this.mCustomSpectrumPlot)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion Designer Generated Code

        private System.ComponentModel.IContainer components;
        internal CustomSpectrumPlot mCustomSpectrumPlot;
    }
}
