namespace Agilent.MassSpectrometry.Workflow.Utility
{
    partial class DMRMCalibrationCurveBrowser
    {
        /// Required designer variable.
        private System.ComponentModel.IContainer components = null;

        /// Clean up any resources being used.
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        private void InitializeComponent()
        {
            this.splitContainer_Main = new System.Windows.Forms.SplitContainer();
            this.calibrationCurveControl = new CalibrationCurveControl();
            this.button_Save = new System.Windows.Forms.Button();
            this.button_Close = new System.Windows.Forms.Button();
            this.splitContainer_Main.Panel1.SuspendLayout();
            this.splitContainer_Main.Panel2.SuspendLayout();
            this.splitContainer_Main.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer_Main
            // 
            this.splitContainer_Main.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer_Main.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer_Main.Location = new System.Drawing.Point(10, 10);
            this.splitContainer_Main.Name = "splitContainer_Main";
            this.splitContainer_Main.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer_Main.Panel1
            // 
            this.splitContainer_Main.Panel1.Controls.Add(this.calibrationCurveControl);
            // 
            // splitContainer_Main.Panel2
            // 
            this.splitContainer_Main.Panel2.Controls.Add(this.button_Save);
            this.splitContainer_Main.Panel2.Controls.Add(this.button_Close);
            this.splitContainer_Main.Size = new System.Drawing.Size(613, 420);
            this.splitContainer_Main.SplitterDistance = 379;
            this.splitContainer_Main.TabIndex = 1;
            // 
            // calibrationCurveControl
            // 
            this.calibrationCurveControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.calibrationCurveControl.Location = new System.Drawing.Point(0, 0);
            this.calibrationCurveControl.Name = "calibrationCurveControl";
            this.calibrationCurveControl.Size = new System.Drawing.Size(613, 379);
            this.calibrationCurveControl.TabIndex = 0;
            // 
            // button_Save
            // 
            this.button_Save.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.button_Save.Location = new System.Drawing.Point(395, 11);
            this.button_Save.Name = "button_Save";
            this.button_Save.Size = new System.Drawing.Size(134, 23);
            this.button_Save.TabIndex = 1;
            this.button_Save.Text = "Save Calibration Curve";
            this.button_Save.UseVisualStyleBackColor = true;
            this.button_Save.Click += new System.EventHandler(this.button_Save_Click);
            // 
            // button_Close
            // 
            this.button_Close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_Close.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_Close.Location = new System.Drawing.Point(535, 11);
            this.button_Close.Name = "button_Close";
            this.button_Close.Size = new System.Drawing.Size(75, 23);
            this.button_Close.TabIndex = 0;
            this.button_Close.Text = "Close";
            this.button_Close.UseVisualStyleBackColor = true;
            // 
            // DMRMCalibrationCurveBrowser
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(638, 441);
            this.Controls.Add(this.splitContainer_Main);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(600, 475);
            this.Name = "DMRMCalibrationCurveBrowser";
            this.Text = "Dynamic MRM Calibration Curve Browser";
            this.Load += new System.EventHandler(this.DMRMCalibrationCurveBrowser_Load);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.DMRMCalibrationCurveBrowser_HelpRequested);
            this.splitContainer_Main.Panel1.ResumeLayout(false);
            this.splitContainer_Main.Panel2.ResumeLayout(false);
            this.splitContainer_Main.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainer_Main;
        private System.Windows.Forms.Button button_Close;
        private System.Windows.Forms.Button button_Save;
        private CalibrationCurveControl calibrationCurveControl;
    }
}
