namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtStudySubmitter
{
    partial class StudyCreatorSelector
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StudyCreatorSelector));
            this.btnOK = new System.Windows.Forms.Button();
            this.lblStudyCreatorSelection = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lstStudyCreators = new System.Windows.Forms.ListBox();
            this.txtHelp = new System.Windows.Forms.RichTextBox();
            this.gbStudyCreatorHelp = new System.Windows.Forms.GroupBox();
            this.gbStudyCreatorHelp.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOK.Location = new System.Drawing.Point(72, 271);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(82, 31);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = false;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // lblStudyCreatorSelection
            // 
            this.lblStudyCreatorSelection.AutoSize = true;
            this.lblStudyCreatorSelection.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStudyCreatorSelection.Location = new System.Drawing.Point(12, 23);
            this.lblStudyCreatorSelection.Name = "lblStudyCreatorSelection";
            this.lblStudyCreatorSelection.Size = new System.Drawing.Size(275, 17);
            this.lblStudyCreatorSelection.TabIndex = 3;
            this.lblStudyCreatorSelection.Text = "What type of study do you want to submit?";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.Location = new System.Drawing.Point(176, 271);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(82, 31);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lstStudyCreators
            // 
            this.lstStudyCreators.FormattingEnabled = true;
            this.lstStudyCreators.Location = new System.Drawing.Point(15, 52);
            this.lstStudyCreators.Name = "lstStudyCreators";
            this.lstStudyCreators.Size = new System.Drawing.Size(313, 95);
            this.lstStudyCreators.TabIndex = 6;
            this.lstStudyCreators.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lstStudyCreators_MouseDoubleClick);
            this.lstStudyCreators.SelectedIndexChanged += new System.EventHandler(this.lstStudyCreators_SelectedIndexChanged);
            // 
            // txtHelp
            // 
            this.txtHelp.Location = new System.Drawing.Point(6, 17);
            this.txtHelp.Name = "txtHelp";
            this.txtHelp.ReadOnly = true;
            this.txtHelp.Size = new System.Drawing.Size(304, 89);
            this.txtHelp.TabIndex = 7;
            this.txtHelp.Text = "";
            // 
            // gbStudyCreatorHelp
            // 
            this.gbStudyCreatorHelp.Controls.Add(this.txtHelp);
            this.gbStudyCreatorHelp.Location = new System.Drawing.Point(12, 153);
            this.gbStudyCreatorHelp.Name = "gbStudyCreatorHelp";
            this.gbStudyCreatorHelp.Size = new System.Drawing.Size(316, 112);
            this.gbStudyCreatorHelp.TabIndex = 8;
            this.gbStudyCreatorHelp.TabStop = false;
            this.gbStudyCreatorHelp.Text = "Help";
            // 
            // StudyCreatorSelector
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(345, 314);
            this.ControlBox = false;
            this.Controls.Add(this.gbStudyCreatorHelp);
            this.Controls.Add(this.lstStudyCreators);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lblStudyCreatorSelection);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StudyCreatorSelector";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Select Study Creator";
            this.Load += new System.EventHandler(this.StudyCreatorSelector_Load);
            this.gbStudyCreatorHelp.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Label lblStudyCreatorSelection;
        private System.Windows.Forms.Button btnCancel;
        public System.Windows.Forms.ListBox lstStudyCreators;
        private System.Windows.Forms.RichTextBox txtHelp;
        private System.Windows.Forms.GroupBox gbStudyCreatorHelp;
    }
}
