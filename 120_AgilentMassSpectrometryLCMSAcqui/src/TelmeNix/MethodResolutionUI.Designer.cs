namespace Agilent.MassSpectrometry.LCMSAcquisition.TelmeNix
{
    partial class MethodResolutionUI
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
            this.panel4 = new System.Windows.Forms.Panel();
            this.btnAcceptChanges = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.methodResTabControl = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.methodResTabControl)).BeginInit();
            this.methodResTabControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.btnAcceptChanges);
            this.panel4.Controls.Add(this.btnCancel);
            this.panel4.Controls.Add(this.btnHelp);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel4.Location = new System.Drawing.Point(0, 580);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(958, 54);
            this.panel4.TabIndex = 3;
            // 
            // btnAcceptChanges
            // 
            this.btnAcceptChanges.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnAcceptChanges.Location = new System.Drawing.Point(647, 12);
            this.btnAcceptChanges.Name = "btnAcceptChanges";
            this.btnAcceptChanges.Size = new System.Drawing.Size(97, 30);
            this.btnAcceptChanges.TabIndex = 12;
            this.btnAcceptChanges.Text = "Accept Changes";
            this.btnAcceptChanges.UseVisualStyleBackColor = true;
            this.btnAcceptChanges.Click += new System.EventHandler(this.btnAcceptChanges_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnCancel.Location = new System.Drawing.Point(750, 12);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(92, 30);
            this.btnCancel.TabIndex = 10;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnHelp
            // 
            this.btnHelp.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnHelp.Location = new System.Drawing.Point(848, 12);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(92, 30);
            this.btnHelp.TabIndex = 11;
            this.btnHelp.Text = "Help";
            this.btnHelp.UseVisualStyleBackColor = true;
            // 
            // ultraTabSharedControlsPage1
            // 
            this.ultraTabSharedControlsPage1.AutoScroll = true;
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(1, 20);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(956, 613);
            // 
            // methodResTabControl
            // 
            this.methodResTabControl.Controls.Add(this.ultraTabSharedControlsPage1);
            this.methodResTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.methodResTabControl.Location = new System.Drawing.Point(0, 0);
            this.methodResTabControl.Name = "methodResTabControl";
            this.methodResTabControl.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.methodResTabControl.Size = new System.Drawing.Size(958, 634);
            this.methodResTabControl.TabIndex = 0;
            this.methodResTabControl.ViewStyle = Infragistics.Win.UltraWinTabControl.ViewStyle.OneNote;
            // 
            // MethodResolutionUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(958, 634);
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.methodResTabControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MethodResolutionUI";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.panel4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.methodResTabControl)).EndInit();
            this.methodResTabControl.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Button btnAcceptChanges;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnHelp;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private Infragistics.Win.UltraWinTabControl.UltraTabControl methodResTabControl;

    }
}
