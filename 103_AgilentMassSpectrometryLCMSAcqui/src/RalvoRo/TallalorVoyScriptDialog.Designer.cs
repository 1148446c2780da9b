namespace Agilent.MassSpectrometry.LCMSAcquisition.RalvoRo
{
    internal partial class TallalorVoyScriptDialog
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
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txtScriptHelp = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtFileHelp = new System.Windows.Forms.TextBox();
            this.txtDisplayStrings = new System.Windows.Forms.TextBox();
            this.txtParameters = new System.Windows.Forms.TextBox();
            this.cmbScript = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.butBrowse = new System.Windows.Forms.Button();
            this.cmbProject = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.butCancel = new System.Windows.Forms.Button();
            this.butOK = new System.Windows.Forms.Button();
            this.butClear = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.txtScriptHelp);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.txtFileHelp);
            this.groupBox1.Controls.Add(this.txtDisplayStrings);
            this.groupBox1.Controls.Add(this.txtParameters);
            this.groupBox1.Controls.Add(this.cmbScript);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.butBrowse);
            this.groupBox1.Controls.Add(this.cmbProject);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(5, 4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(395, 361);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Script Information";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(12, 274);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(62, 13);
            this.label5.TabIndex = 26;
            this.label5.Text = "Script Help:";
            // 
            // txtScriptHelp
            // 
            this.txtScriptHelp.Location = new System.Drawing.Point(12, 289);
            this.txtScriptHelp.Multiline = true;
            this.txtScriptHelp.Name = "txtScriptHelp";
            this.txtScriptHelp.ReadOnly = true;
            this.txtScriptHelp.Size = new System.Drawing.Size(374, 55);
            this.txtScriptHelp.TabIndex = 25;
            this.txtScriptHelp.Text = "Script help topic will be displayed here";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 192);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(51, 13);
            this.label4.TabIndex = 24;
            this.label4.Text = "File Help:";
            // 
            // txtFileHelp
            // 
            this.txtFileHelp.Location = new System.Drawing.Point(12, 208);
            this.txtFileHelp.Multiline = true;
            this.txtFileHelp.Name = "txtFileHelp";
            this.txtFileHelp.ReadOnly = true;
            this.txtFileHelp.Size = new System.Drawing.Size(374, 55);
            this.txtFileHelp.TabIndex = 23;
            this.txtFileHelp.Text = "File help topic will be displayed here";
            // 
            // txtDisplayStrings
            // 
            this.txtDisplayStrings.Location = new System.Drawing.Point(12, 126);
            this.txtDisplayStrings.Multiline = true;
            this.txtDisplayStrings.Name = "txtDisplayStrings";
            this.txtDisplayStrings.ReadOnly = true;
            this.txtDisplayStrings.Size = new System.Drawing.Size(374, 55);
            this.txtDisplayStrings.TabIndex = 22;
            this.txtDisplayStrings.Text = "Display String";
            // 
            // txtParameters
            // 
            this.txtParameters.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.txtParameters.Location = new System.Drawing.Point(76, 94);
            this.txtParameters.Name = "txtParameters";
            this.txtParameters.Size = new System.Drawing.Size(310, 20);
            this.txtParameters.TabIndex = 21;
            this.txtParameters.TextChanged += new System.EventHandler(this.txtParameters_TextChanged);
            // 
            // cmbScript
            // 
            this.cmbScript.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbScript.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.cmbScript.FormattingEnabled = true;
            this.cmbScript.Location = new System.Drawing.Point(76, 60);
            this.cmbScript.Name = "cmbScript";
            this.cmbScript.Size = new System.Drawing.Size(310, 21);
            this.cmbScript.TabIndex = 20;
            this.cmbScript.SelectedIndexChanged += new System.EventHandler(this.cmbScript_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 98);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(63, 13);
            this.label3.TabIndex = 19;
            this.label3.Text = "Parameters:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 65);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(37, 13);
            this.label2.TabIndex = 18;
            this.label2.Text = "Script:";
            // 
            // butBrowse
            // 
            this.butBrowse.Location = new System.Drawing.Point(356, 25);
            this.butBrowse.Name = "butBrowse";
            this.butBrowse.Size = new System.Drawing.Size(30, 25);
            this.butBrowse.TabIndex = 17;
            this.butBrowse.Text = "...";
            this.butBrowse.UseVisualStyleBackColor = true;
            this.butBrowse.Click += new System.EventHandler(this.butBrowse_Click);
            // 
            // cmbProject
            // 
            this.cmbProject.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.cmbProject.FormattingEnabled = true;
            this.cmbProject.Location = new System.Drawing.Point(76, 26);
            this.cmbProject.Name = "cmbProject";
            this.cmbProject.Size = new System.Drawing.Size(271, 21);
            this.cmbProject.TabIndex = 16;
            this.cmbProject.SelectedIndexChanged += new System.EventHandler(this.cmbProject_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 31);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(43, 13);
            this.label1.TabIndex = 15;
            this.label1.Text = "Project:";
            // 
            // butCancel
            // 
            this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.butCancel.Location = new System.Drawing.Point(330, 378);
            this.butCancel.Name = "butCancel";
            this.butCancel.Size = new System.Drawing.Size(70, 25);
            this.butCancel.TabIndex = 32;
            this.butCancel.Text = "Cancel";
            this.butCancel.UseVisualStyleBackColor = true;
            // 
            // butOK
            // 
            this.butOK.Location = new System.Drawing.Point(251, 378);
            this.butOK.Name = "butOK";
            this.butOK.Size = new System.Drawing.Size(70, 25);
            this.butOK.TabIndex = 31;
            this.butOK.Text = "OK";
            this.butOK.UseVisualStyleBackColor = true;
            this.butOK.Click += new System.EventHandler(this.butOK_Click);
            // 
            // butClear
            // 
            this.butClear.Location = new System.Drawing.Point(5, 378);
            this.butClear.Name = "butClear";
            this.butClear.Size = new System.Drawing.Size(70, 25);
            this.butClear.TabIndex = 30;
            this.butClear.Text = "Clear";
            this.butClear.UseVisualStyleBackColor = true;
            this.butClear.Click += new System.EventHandler(this.butClear_Click);
            // 
            // TallalorVoyScriptDialog
            // 
            this.AcceptButton = this.butOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.butCancel;
            this.ClientSize = new System.Drawing.Size(408, 414);
            this.Controls.Add(this.butCancel);
            this.Controls.Add(this.butOK);
            this.Controls.Add(this.butClear);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TallalorVoyScriptDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Select Script";
            this.Load += new System.EventHandler(this.TallalorVoyScriptDialog_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TallalorVoyScriptDialog_FormClosing);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txtScriptHelp;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtFileHelp;
        private System.Windows.Forms.TextBox txtDisplayStrings;
        private System.Windows.Forms.TextBox txtParameters;
        private System.Windows.Forms.ComboBox cmbScript;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button butBrowse;
        private System.Windows.Forms.ComboBox cmbProject;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button butCancel;
        private System.Windows.Forms.Button butOK;
        private System.Windows.Forms.Button butClear;
    }
}
