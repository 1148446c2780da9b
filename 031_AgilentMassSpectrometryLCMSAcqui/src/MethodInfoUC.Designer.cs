namespace Agilent.MassSpectrometry.LCMSAcquisition.ObdeVex
{
    partial class MethodInfoUC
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
            this.txtPostrunScript = new System.Windows.Forms.TextBox();
            this.txtPrerunScript = new System.Windows.Forms.TextBox();
            this.lblPostrunScript = new System.Windows.Forms.Label();
            this.lblPrerunScript = new System.Windows.Forms.Label();
            this.txtMethodDescription = new System.Windows.Forms.TextBox();
            this.lblMethodDescription = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // txtPostrunScript
            // 
            this.txtPostrunScript.BackColor = System.Drawing.SystemColors.Control;
            this.txtPostrunScript.Location = new System.Drawing.Point(118, 83);
            this.txtPostrunScript.Multiline = true;
            this.txtPostrunScript.Name = "txtPostrunScript";
            this.txtPostrunScript.ReadOnly = true;
            this.txtPostrunScript.Size = new System.Drawing.Size(413, 21);
            this.txtPostrunScript.TabIndex = 11;
            // 
            // txtPrerunScript
            // 
            this.txtPrerunScript.BackColor = System.Drawing.SystemColors.Control;
            this.txtPrerunScript.Location = new System.Drawing.Point(118, 50);
            this.txtPrerunScript.Multiline = true;
            this.txtPrerunScript.Name = "txtPrerunScript";
            this.txtPrerunScript.ReadOnly = true;
            this.txtPrerunScript.Size = new System.Drawing.Size(413, 21);
            this.txtPrerunScript.TabIndex = 10;
            // 
            // lblPostrunScript
            // 
            this.lblPostrunScript.AutoSize = true;
            this.lblPostrunScript.Location = new System.Drawing.Point(8, 87);
            this.lblPostrunScript.Name = "lblPostrunScript";
            this.lblPostrunScript.Size = new System.Drawing.Size(79, 13);
            this.lblPostrunScript.TabIndex = 9;
            this.lblPostrunScript.Text = "Post-run Script:";
            // 
            // lblPrerunScript
            // 
            this.lblPrerunScript.AutoSize = true;
            this.lblPrerunScript.Location = new System.Drawing.Point(8, 53);
            this.lblPrerunScript.Name = "lblPrerunScript";
            this.lblPrerunScript.Size = new System.Drawing.Size(74, 13);
            this.lblPrerunScript.TabIndex = 8;
            this.lblPrerunScript.Text = "Pre-run Script:";
            // 
            // txtMethodDescription
            // 
            this.txtMethodDescription.BackColor = System.Drawing.SystemColors.Control;
            this.txtMethodDescription.Location = new System.Drawing.Point(118, 15);
            this.txtMethodDescription.Multiline = true;
            this.txtMethodDescription.Name = "txtMethodDescription";
            this.txtMethodDescription.ReadOnly = true;
            this.txtMethodDescription.Size = new System.Drawing.Size(413, 21);
            this.txtMethodDescription.TabIndex = 7;
            // 
            // lblMethodDescription
            // 
            this.lblMethodDescription.AutoSize = true;
            this.lblMethodDescription.Location = new System.Drawing.Point(8, 19);
            this.lblMethodDescription.Name = "lblMethodDescription";
            this.lblMethodDescription.Size = new System.Drawing.Size(102, 13);
            this.lblMethodDescription.TabIndex = 6;
            this.lblMethodDescription.Text = "Method Description:";
            // 
            // MethodInfoUC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txtPostrunScript);
            this.Controls.Add(this.txtPrerunScript);
            this.Controls.Add(this.lblPostrunScript);
            this.Controls.Add(this.lblPrerunScript);
            this.Controls.Add(this.txtMethodDescription);
            this.Controls.Add(this.lblMethodDescription);
            this.Name = "MethodInfoUC";
            this.Size = new System.Drawing.Size(540, 120);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox txtPostrunScript;
        private System.Windows.Forms.TextBox txtPrerunScript;
        private System.Windows.Forms.Label lblPostrunScript;
        private System.Windows.Forms.Label lblPrerunScript;
        private System.Windows.Forms.TextBox txtMethodDescription;
        private System.Windows.Forms.Label lblMethodDescription;
    }
}
