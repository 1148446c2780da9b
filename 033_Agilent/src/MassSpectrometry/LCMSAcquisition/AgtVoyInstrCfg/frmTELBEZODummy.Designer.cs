using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;

namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyInstrCfg
{
    public class frmTELBEZODummy : System.Windows.Forms.Form
    {        
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        public AxprisaVel.AxctlConfig axctlConfig1;

        public frmTELBEZODummy()
        {
           
            InitializeComponent();
        }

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmTELBEZODummy));
            this.axctlConfig1 = new AxprisaVel.AxctlConfig();
            ((System.ComponentModel.ISupportInitialize)(this.axctlConfig1)).BeginInit();
            this.SuspendLayout();
            // 
            // axctlConfig1
            // 
            this.axctlConfig1.Enabled = true;
            this.axctlConfig1.Location = new System.Drawing.Point(12, 12);
            this.axctlConfig1.Margin = new System.Windows.Forms.Padding(2);
            this.axctlConfig1.Name = "axctlConfig1";
            this.axctlConfig1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axctlConfig1.OcxState")));
            this.axctlConfig1.Size = new System.Drawing.Size(417, 278);
            this.axctlConfig1.TabIndex = 0;
            // 
            // frmTELBEZODummy
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(482, 366);
            this.Controls.Add(this.axctlConfig1);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "formdummy";
            this.Text = "formdummy";
            ((System.ComponentModel.ISupportInitialize)(this.axctlConfig1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
