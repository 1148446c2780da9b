namespace Agilent.MassSpectrometry.LCMSAcquisition.CybeVo
{
    partial class TallalorVoyMethodMigratorControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.Timer tmrIncrementBar;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator;
        private System.Windows.Forms.ToolStripButton printToolStripButton;
        private System.Windows.Forms.ToolStripButton copyToolStripButton;
        private System.Windows.Forms.ToolStripButton saveToolStripButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton tsBtnMigrate;
        private System.Windows.Forms.ToolStripButton tsBtnCancelMigration;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox grpOuter;
        private System.Windows.Forms.ProgressBar status;
        private System.Windows.Forms.GroupBox grpMigrateStatus;
        private System.Windows.Forms.RichTextBox rtxtLog;
        private System.Windows.Forms.GroupBox grpMigrateSettings;
        private System.Windows.Forms.GroupBox grpOutput;
        private System.Windows.Forms.RadioButton rdbMigrateAt;
        private System.Windows.Forms.RadioButton rdbInPlaceMigration;
        private System.Windows.Forms.TextBox txtOutputPath;
        private System.Windows.Forms.Button btnBrowseOutputPath;
        private System.Windows.Forms.GroupBox grpSource;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnBrowseMethod;
        private System.Windows.Forms.TextBox txtMethodPath;
        private System.Windows.Forms.GroupBox grpBackup;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor ucbBackup;
        private System.Windows.Forms.TextBox txtBackupPath;
        private System.Windows.Forms.Button btnBrowseforBackup;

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TallalorVoyMethodMigratorControl));
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.tmrIncrementBar = new System.Windows.Forms.Timer(this.components);
            this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.printToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.copyToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.saveToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsBtnMigrate = new System.Windows.Forms.ToolStripButton();
            this.tsBtnCancelMigration = new System.Windows.Forms.ToolStripButton();
            this.grpOuter = new System.Windows.Forms.GroupBox();
            this.status = new System.Windows.Forms.ProgressBar();
            this.grpMigrateStatus = new System.Windows.Forms.GroupBox();
            this.rtxtLog = new System.Windows.Forms.RichTextBox();
            this.grpMigrateSettings = new System.Windows.Forms.GroupBox();
            this.grpOutput = new System.Windows.Forms.GroupBox();
            this.rdbMigrateAt = new System.Windows.Forms.RadioButton();
            this.rdbInPlaceMigration = new System.Windows.Forms.RadioButton();
            this.txtOutputPath = new System.Windows.Forms.TextBox();
            this.btnBrowseOutputPath = new System.Windows.Forms.Button();
            this.grpSource = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btnBrowseMethod = new System.Windows.Forms.Button();
            this.txtMethodPath = new System.Windows.Forms.TextBox();
            this.grpBackup = new System.Windows.Forms.GroupBox();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.ucbBackup = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.txtBackupPath = new System.Windows.Forms.TextBox();
            this.btnBrowseforBackup = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.grpOuter.SuspendLayout();
            this.grpMigrateStatus.SuspendLayout();
            this.grpMigrateSettings.SuspendLayout();
            this.grpOutput.SuspendLayout();
            this.grpSource.SuspendLayout();
            this.grpBackup.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tmrIncrementBar
            // 
            this.tmrIncrementBar.Tick += new System.EventHandler(this.tmrIncrementBar_Tick);
            // 
            // ultraGroupBox1
            // 
            this.ultraGroupBox1.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rounded4;
            this.ultraGroupBox1.Controls.Add(this.toolStrip1);
            this.ultraGroupBox1.Controls.Add(this.grpOuter);
            this.ultraGroupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraGroupBox1.Location = new System.Drawing.Point(0, 0);
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            this.ultraGroupBox1.Size = new System.Drawing.Size(527, 633);
            this.ultraGroupBox1.TabIndex = 31;
            this.ultraGroupBox1.ViewStyle = Infragistics.Win.Misc.GroupBoxViewStyle.Office2003;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSeparator,
            this.printToolStripButton,
            this.copyToolStripButton,
            this.saveToolStripButton,
            this.toolStripSeparator1,
            this.tsBtnMigrate,
            this.tsBtnCancelMigration});
            this.toolStrip1.Location = new System.Drawing.Point(1, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(525, 25);
            this.toolStrip1.TabIndex = 29;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripSeparator
            // 
            this.toolStripSeparator.Name = "toolStripSeparator";
            this.toolStripSeparator.Size = new System.Drawing.Size(6, 25);
            // 
            // printToolStripButton
            // 
            this.printToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.printToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("printToolStripButton.Image")));
            this.printToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.printToolStripButton.Name = "printToolStripButton";
            this.printToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.printToolStripButton.Text = "&Print";
            // 
            // copyToolStripButton
            // 
            this.copyToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.copyToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("copyToolStripButton.Image")));
            this.copyToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.copyToolStripButton.Name = "copyToolStripButton";
            this.copyToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.copyToolStripButton.Text = "&Copy";
            // 
            // saveToolStripButton
            // 
            this.saveToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.saveToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("saveToolStripButton.Image")));
            this.saveToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.saveToolStripButton.Name = "saveToolStripButton";
            this.saveToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.saveToolStripButton.Text = "&Save";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // tsBtnMigrate
            // 
            this.tsBtnMigrate.Image = global::Agilent.MassSpectrometry.LCMSAcquisition.CybeVo.Properties.Resources.MigrateImage;
            this.tsBtnMigrate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsBtnMigrate.Name = "tsBtnMigrate";
            this.tsBtnMigrate.Size = new System.Drawing.Size(102, 22);
            this.tsBtnMigrate.Text = "Migrate Method";
            this.tsBtnMigrate.Click += new System.EventHandler(this.tsBtnMigrate_Click);
            // 
            // tsBtnCancelMigration
            // 
            this.tsBtnCancelMigration.Enabled = false;
            this.tsBtnCancelMigration.Image = global::Agilent.MassSpectrometry.LCMSAcquisition.CybeVo.Properties.Resources.StopImage;
            this.tsBtnCancelMigration.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsBtnCancelMigration.Name = "tsBtnCancelMigration";
            this.tsBtnCancelMigration.Size = new System.Drawing.Size(59, 22);
            this.tsBtnCancelMigration.Text = "Cancel";
            this.tsBtnCancelMigration.Click += new System.EventHandler(this.tsBtnCancelMigration_Click);
            // 
            // grpOuter
            // 
            this.grpOuter.BackColor = System.Drawing.Color.Transparent;
            this.grpOuter.Controls.Add(this.status);
            this.grpOuter.Controls.Add(this.grpMigrateStatus);
            this.grpOuter.Controls.Add(this.grpMigrateSettings);
            this.grpOuter.Controls.Add(this.grpBackup);
            this.grpOuter.Location = new System.Drawing.Point(3, 21);
            this.grpOuter.Name = "grpOuter";
            this.grpOuter.Size = new System.Drawing.Size(523, 601);
            this.grpOuter.TabIndex = 17;
            this.grpOuter.TabStop = false;
            // 
            // status
            // 
            this.status.Location = new System.Drawing.Point(12, 577);
            this.status.Name = "status";
            this.status.Size = new System.Drawing.Size(499, 16);
            this.status.TabIndex = 30;
            // 
            // grpMigrateStatus
            // 
            this.grpMigrateStatus.BackColor = System.Drawing.Color.Transparent;
            this.grpMigrateStatus.Controls.Add(this.rtxtLog);
            this.grpMigrateStatus.Location = new System.Drawing.Point(12, 318);
            this.grpMigrateStatus.Name = "grpMigrateStatus";
            this.grpMigrateStatus.Size = new System.Drawing.Size(499, 249);
            this.grpMigrateStatus.TabIndex = 31;
            this.grpMigrateStatus.TabStop = false;
            this.grpMigrateStatus.Text = "Migration Log";
            // 
            // rtxtLog
            // 
            this.rtxtLog.BackColor = System.Drawing.SystemColors.Window;
            this.rtxtLog.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.rtxtLog.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.rtxtLog.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rtxtLog.Location = new System.Drawing.Point(6, 17);
            this.rtxtLog.Name = "rtxtLog";
            this.rtxtLog.ReadOnly = true;
            this.rtxtLog.Size = new System.Drawing.Size(487, 224);
            this.rtxtLog.TabIndex = 29;
            this.rtxtLog.Text = "";
            // 
            // grpMigrateSettings
            // 
            this.grpMigrateSettings.Controls.Add(this.grpOutput);
            this.grpMigrateSettings.Controls.Add(this.grpSource);
            this.grpMigrateSettings.Location = new System.Drawing.Point(12, 10);
            this.grpMigrateSettings.Name = "grpMigrateSettings";
            this.grpMigrateSettings.Size = new System.Drawing.Size(499, 205);
            this.grpMigrateSettings.TabIndex = 36;
            this.grpMigrateSettings.TabStop = false;
            this.grpMigrateSettings.Text = "Migration Settings";
            // 
            // grpOutput
            // 
            this.grpOutput.Controls.Add(this.rdbMigrateAt);
            this.grpOutput.Controls.Add(this.rdbInPlaceMigration);
            this.grpOutput.Controls.Add(this.txtOutputPath);
            this.grpOutput.Controls.Add(this.btnBrowseOutputPath);
            this.grpOutput.Location = new System.Drawing.Point(15, 101);
            this.grpOutput.Name = "grpOutput";
            this.grpOutput.Size = new System.Drawing.Size(467, 88);
            this.grpOutput.TabIndex = 35;
            this.grpOutput.TabStop = false;
            this.grpOutput.Text = "Output";
            // 
            // rdbMigrateAt
            // 
            this.rdbMigrateAt.AutoSize = true;
            this.rdbMigrateAt.Location = new System.Drawing.Point(14, 51);
            this.rdbMigrateAt.Name = "rdbMigrateAt";
            this.rdbMigrateAt.Size = new System.Drawing.Size(75, 17);
            this.rdbMigrateAt.TabIndex = 22;
            this.rdbMigrateAt.TabStop = true;
            this.rdbMigrateAt.Text = "Migrate to:";
            this.rdbMigrateAt.UseVisualStyleBackColor = true;
            // 
            // rdbInPlaceMigration
            // 
            this.rdbInPlaceMigration.AutoSize = true;
            this.rdbInPlaceMigration.Location = new System.Drawing.Point(14, 21);
            this.rdbInPlaceMigration.Name = "rdbInPlaceMigration";
            this.rdbInPlaceMigration.Size = new System.Drawing.Size(100, 17);
            this.rdbInPlaceMigration.TabIndex = 21;
            this.rdbInPlaceMigration.TabStop = true;
            this.rdbInPlaceMigration.Text = "Migrate in place";
            this.rdbInPlaceMigration.UseVisualStyleBackColor = true;
            this.rdbInPlaceMigration.CheckedChanged += new System.EventHandler(this.rdbInPlaceMigration_CheckedChanged);
            // 
            // txtOutputPath
            // 
            this.txtOutputPath.BackColor = System.Drawing.SystemColors.Window;
            this.txtOutputPath.Location = new System.Drawing.Point(94, 49);
            this.txtOutputPath.Name = "txtOutputPath";
            this.txtOutputPath.Size = new System.Drawing.Size(304, 20);
            this.txtOutputPath.TabIndex = 18;
            this.txtOutputPath.Leave += new System.EventHandler(this.txtOutputPath_Leave);
            // 
            // btnBrowseOutputPath
            // 
            this.btnBrowseOutputPath.Location = new System.Drawing.Point(416, 48);
            this.btnBrowseOutputPath.Name = "btnBrowseOutputPath";
            this.btnBrowseOutputPath.Size = new System.Drawing.Size(25, 23);
            this.btnBrowseOutputPath.TabIndex = 20;
            this.btnBrowseOutputPath.Text = "...";
            this.btnBrowseOutputPath.UseVisualStyleBackColor = true;
            this.btnBrowseOutputPath.Click += new System.EventHandler(this.btnBrowseOutputPath_Click);
            // 
            // grpSource
            // 
            this.grpSource.Controls.Add(this.label1);
            this.grpSource.Controls.Add(this.btnBrowseMethod);
            this.grpSource.Controls.Add(this.txtMethodPath);
            this.grpSource.Location = new System.Drawing.Point(15, 18);
            this.grpSource.Name = "grpSource";
            this.grpSource.Size = new System.Drawing.Size(467, 72);
            this.grpSource.TabIndex = 14;
            this.grpSource.TabStop = false;
            this.grpSource.Text = "Source";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(15, 32);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(70, 13);
            this.label1.TabIndex = 13;
            this.label1.Text = "Method path:";
            // 
            // btnBrowseMethod
            // 
            this.btnBrowseMethod.Location = new System.Drawing.Point(416, 27);
            this.btnBrowseMethod.Name = "btnBrowseMethod";
            this.btnBrowseMethod.Size = new System.Drawing.Size(25, 23);
            this.btnBrowseMethod.TabIndex = 12;
            this.btnBrowseMethod.Text = "...";
            this.btnBrowseMethod.UseVisualStyleBackColor = true;
            this.btnBrowseMethod.Click += new System.EventHandler(this.btnBrowseMethod_Click);
            // 
            // txtMethodPath
            // 
            this.txtMethodPath.BackColor = System.Drawing.SystemColors.Window;
            this.txtMethodPath.Location = new System.Drawing.Point(94, 28);
            this.txtMethodPath.Name = "txtMethodPath";
            this.txtMethodPath.Size = new System.Drawing.Size(304, 20);
            this.txtMethodPath.TabIndex = 11;
            this.txtMethodPath.Leave += new System.EventHandler(this.txtMethodPath_Leave);
            // 
            // grpBackup
            // 
            this.grpBackup.Controls.Add(this.ultraLabel1);
            this.grpBackup.Controls.Add(this.ucbBackup);
            this.grpBackup.Controls.Add(this.txtBackupPath);
            this.grpBackup.Controls.Add(this.btnBrowseforBackup);
            this.grpBackup.Location = new System.Drawing.Point(12, 223);
            this.grpBackup.Name = "grpBackup";
            this.grpBackup.Size = new System.Drawing.Size(499, 88);
            this.grpBackup.TabIndex = 35;
            this.grpBackup.TabStop = false;
            this.grpBackup.Text = "Backup Settings";
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.Location = new System.Drawing.Point(15, 53);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(82, 20);
            this.ultraLabel1.TabIndex = 5;
            this.ultraLabel1.Text = "Backup path :";
            // 
            // ucbBackup
            // 
            this.ucbBackup.Location = new System.Drawing.Point(15, 22);
            this.ucbBackup.Name = "ucbBackup";
            this.ucbBackup.Size = new System.Drawing.Size(257, 20);
            this.ucbBackup.TabIndex = 4;
            this.ucbBackup.Text = "Backup the original method before migration";
            this.ucbBackup.CheckedChanged += new System.EventHandler(this.cbBackup_CheckedChanged);
            // 
            // txtBackupPath
            // 
            this.txtBackupPath.Enabled = false;
            this.txtBackupPath.Location = new System.Drawing.Point(109, 53);
            this.txtBackupPath.Name = "txtBackupPath";
            this.txtBackupPath.Size = new System.Drawing.Size(304, 20);
            this.txtBackupPath.TabIndex = 2;
            this.txtBackupPath.Leave += new System.EventHandler(this.txtBackupPath_Leave);
            // 
            // btnBrowseforBackup
            // 
            this.btnBrowseforBackup.Enabled = false;
            this.btnBrowseforBackup.Location = new System.Drawing.Point(431, 51);
            this.btnBrowseforBackup.Name = "btnBrowseforBackup";
            this.btnBrowseforBackup.Size = new System.Drawing.Size(25, 23);
            this.btnBrowseforBackup.TabIndex = 3;
            this.btnBrowseforBackup.Text = "...";
            this.btnBrowseforBackup.UseVisualStyleBackColor = true;
            this.btnBrowseforBackup.Click += new System.EventHandler(this.btnBrowseforBackup_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.ultraGroupBox1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(527, 633);
            this.panel1.TabIndex = 32;
            // 
            // TallalorVoyMethodMigratorControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.panel1);
            this.Name = "TallalorVoyMethodMigratorControl";
            this.Size = new System.Drawing.Size(527, 633);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            this.ultraGroupBox1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.grpOuter.ResumeLayout(false);
            this.grpMigrateStatus.ResumeLayout(false);
            this.grpMigrateSettings.ResumeLayout(false);
            this.grpOutput.ResumeLayout(false);
            this.grpOutput.PerformLayout();
            this.grpSource.ResumeLayout(false);
            this.grpSource.PerformLayout();
            this.grpBackup.ResumeLayout(false);
            this.grpBackup.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
