namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyInstrCfg
{
    partial class frmInstrConfig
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmInstrConfig));
            this.groupBoxMain = new System.Windows.Forms.GroupBox();
            this.grpLC = new System.Windows.Forms.GroupBox();
            this.checkBoxLC_CE = new System.Windows.Forms.CheckBox();
            this.radioButtonCE = new System.Windows.Forms.RadioButton();
            this.radioButtonLC = new System.Windows.Forms.RadioButton();
            this.textBoxIPCE = new System.Windows.Forms.TextBox();
            this.textBoxIPLC = new System.Windows.Forms.TextBox();
            this.btnDeviceConfig = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.textBoxCOMPortTELBEZO = new System.Windows.Forms.TextBox();
            this.checkBoxADC = new System.Windows.Forms.CheckBox();
            this.checkBoxTELBEZO = new System.Windows.Forms.CheckBox();
            this.textBoxIPADC = new System.Windows.Forms.TextBox();
            this.groupBoxMassSpec = new System.Windows.Forms.GroupBox();
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.checkBoxMassSpec = new System.Windows.Forms.CheckBox();
            this.textBoxIPTOF = new System.Windows.Forms.TextBox();
            this.textBoxIPQTOF = new System.Windows.Forms.TextBox();
            this.textBoxIPQqQ = new System.Windows.Forms.TextBox();
            this.radioButtonTOF = new System.Windows.Forms.RadioButton();
            this.radioButtonQTOF = new System.Windows.Forms.RadioButton();
            this.radioButtonQqQ = new System.Windows.Forms.RadioButton();
            this.textBoxInstName = new System.Windows.Forms.TextBox();
            this.lblInstName = new System.Windows.Forms.Label();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.helpProvider = new System.Windows.Forms.HelpProvider();
            this.groupBoxMain.SuspendLayout();
            this.grpLC.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBoxMassSpec.SuspendLayout();
            this.contextMenuStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBoxMain
            // 
            resources.ApplyResources(this.groupBoxMain, "groupBoxMain");
            this.groupBoxMain.Controls.Add(this.grpLC);
            this.groupBoxMain.Controls.Add(this.groupBox1);
            this.groupBoxMain.Controls.Add(this.groupBoxMassSpec);
            this.groupBoxMain.Controls.Add(this.textBoxInstName);
            this.groupBoxMain.Controls.Add(this.lblInstName);
            this.groupBoxMain.Name = "groupBoxMain";
            this.groupBoxMain.TabStop = false;
            // 
            // grpLC
            // 
            this.grpLC.Controls.Add(this.checkBoxLC_CE);
            this.grpLC.Controls.Add(this.radioButtonCE);
            this.grpLC.Controls.Add(this.radioButtonLC);
            this.grpLC.Controls.Add(this.textBoxIPCE);
            this.grpLC.Controls.Add(this.textBoxIPLC);
            this.grpLC.Controls.Add(this.btnDeviceConfig);
            resources.ApplyResources(this.grpLC, "grpLC");
            this.grpLC.Name = "grpLC";
            this.grpLC.TabStop = false;
            // 
            // checkBoxLC_CE
            // 
            resources.ApplyResources(this.checkBoxLC_CE, "checkBoxLC_CE");
            this.checkBoxLC_CE.Checked = true;
            this.checkBoxLC_CE.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxLC_CE.ForeColor = System.Drawing.SystemColors.ControlText;
            this.checkBoxLC_CE.Name = "checkBoxLC_CE";
            this.helpProvider.SetShowHelp(this.checkBoxLC_CE, ((bool)(resources.GetObject("checkBoxLC_CE.ShowHelp"))));
            this.checkBoxLC_CE.UseVisualStyleBackColor = true;
            this.checkBoxLC_CE.CheckedChanged += new System.EventHandler(this.checkBoxLC_CE_CheckedChanged);
            // 
            // radioButtonCE
            // 
            resources.ApplyResources(this.radioButtonCE, "radioButtonCE");
            this.radioButtonCE.Name = "radioButtonCE";
            this.helpProvider.SetShowHelp(this.radioButtonCE, ((bool)(resources.GetObject("radioButtonCE.ShowHelp"))));
            this.radioButtonCE.TabStop = true;
            this.radioButtonCE.UseVisualStyleBackColor = true;
            this.radioButtonCE.CheckedChanged += new System.EventHandler(this.radioButtonCE_CheckedChanged);
            // 
            // radioButtonLC
            // 
            resources.ApplyResources(this.radioButtonLC, "radioButtonLC");
            this.radioButtonLC.Name = "radioButtonLC";
            this.helpProvider.SetShowHelp(this.radioButtonLC, ((bool)(resources.GetObject("radioButtonLC.ShowHelp"))));
            this.radioButtonLC.TabStop = true;
            this.radioButtonLC.UseVisualStyleBackColor = true;
            this.radioButtonLC.CheckedChanged += new System.EventHandler(this.radioButtonLC_CheckedChanged);
            // 
            // textBoxIPCE
            // 
            resources.ApplyResources(this.textBoxIPCE, "textBoxIPCE");
            this.textBoxIPCE.Name = "textBoxIPCE";
            this.helpProvider.SetShowHelp(this.textBoxIPCE, ((bool)(resources.GetObject("textBoxIPCE.ShowHelp"))));
            this.textBoxIPCE.Leave += new System.EventHandler(this.textBoxIPCE_Leave);
            this.textBoxIPCE.Enter += new System.EventHandler(this.textBoxIPCE_Enter);
            // 
            // textBoxIPLC
            // 
            resources.ApplyResources(this.textBoxIPLC, "textBoxIPLC");
            this.textBoxIPLC.Name = "textBoxIPLC";
            this.helpProvider.SetShowHelp(this.textBoxIPLC, ((bool)(resources.GetObject("textBoxIPLC.ShowHelp"))));
            this.textBoxIPLC.Leave += new System.EventHandler(this.textBoxIPLC_Leave);
            this.textBoxIPLC.Enter += new System.EventHandler(this.textBoxIPLC_Enter);
            // 
            // btnDeviceConfig
            // 
            resources.ApplyResources(this.btnDeviceConfig, "btnDeviceConfig");
            this.btnDeviceConfig.Name = "btnDeviceConfig";
            this.helpProvider.SetShowHelp(this.btnDeviceConfig, ((bool)(resources.GetObject("btnDeviceConfig.ShowHelp"))));
            this.toolTip.SetToolTip(this.btnDeviceConfig, resources.GetString("btnDeviceConfig.ToolTip"));
            this.btnDeviceConfig.UseVisualStyleBackColor = true;
            this.btnDeviceConfig.Click += new System.EventHandler(this.btnDeviceConfig_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.textBoxCOMPortTELBEZO);
            this.groupBox1.Controls.Add(this.checkBoxADC);
            this.groupBox1.Controls.Add(this.checkBoxTELBEZO);
            this.groupBox1.Controls.Add(this.textBoxIPADC);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // textBoxCOMPortTELBEZO
            // 
            resources.ApplyResources(this.textBoxCOMPortTELBEZO, "textBoxCOMPortTELBEZO");
            this.textBoxCOMPortTELBEZO.Name = "textBoxCOMPortTELBEZO";
            this.textBoxCOMPortTELBEZO.Leave += new System.EventHandler(this.textBoxCOMPortTELBEZO_Leave);
            // 
            // checkBoxADC
            // 
            resources.ApplyResources(this.checkBoxADC, "checkBoxADC");
            this.checkBoxADC.Name = "checkBoxADC";
            this.checkBoxADC.UseVisualStyleBackColor = true;
            this.checkBoxADC.CheckedChanged += new System.EventHandler(this.checkBoxADC_CheckedChanged);
            // 
            // checkBoxTELBEZO
            // 
            resources.ApplyResources(this.checkBoxTELBEZO, "checkBoxTELBEZO");
            this.checkBoxTELBEZO.Name = "checkBoxTELBEZO";
            this.checkBoxTELBEZO.UseVisualStyleBackColor = true;
            this.checkBoxTELBEZO.CheckedChanged += new System.EventHandler(this.checkBoxTELBEZO_CheckedChanged);
            // 
            // textBoxIPADC
            // 
            resources.ApplyResources(this.textBoxIPADC, "textBoxIPADC");
            this.textBoxIPADC.Name = "textBoxIPADC";
            this.textBoxIPADC.Leave += new System.EventHandler(this.textBoxIPADC_Leave);
            // 
            // groupBoxMassSpec
            // 
            this.groupBoxMassSpec.ContextMenuStrip = this.contextMenuStrip;
            this.groupBoxMassSpec.Controls.Add(this.checkBoxMassSpec);
            this.groupBoxMassSpec.Controls.Add(this.textBoxIPTOF);
            this.groupBoxMassSpec.Controls.Add(this.textBoxIPQTOF);
            this.groupBoxMassSpec.Controls.Add(this.textBoxIPQqQ);
            this.groupBoxMassSpec.Controls.Add(this.radioButtonTOF);
            this.groupBoxMassSpec.Controls.Add(this.radioButtonQTOF);
            this.groupBoxMassSpec.Controls.Add(this.radioButtonQqQ);
            resources.ApplyResources(this.groupBoxMassSpec, "groupBoxMassSpec");
            this.groupBoxMassSpec.Name = "groupBoxMassSpec";
            this.groupBoxMassSpec.TabStop = false;
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1});
            this.contextMenuStrip.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStrip, "contextMenuStrip");
            this.contextMenuStrip.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.contextMenuStrip1_ItemClicked);
            this.contextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            // 
            // checkBoxMassSpec
            // 
            resources.ApplyResources(this.checkBoxMassSpec, "checkBoxMassSpec");
            this.checkBoxMassSpec.Checked = true;
            this.checkBoxMassSpec.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxMassSpec.ForeColor = System.Drawing.SystemColors.ControlText;
            this.checkBoxMassSpec.Name = "checkBoxMassSpec";
            this.checkBoxMassSpec.UseVisualStyleBackColor = true;
            this.checkBoxMassSpec.CheckedChanged += new System.EventHandler(this.chkBoxMassSpec_CheckedChanged);
            // 
            // textBoxIPTOF
            // 
            resources.ApplyResources(this.textBoxIPTOF, "textBoxIPTOF");
            this.textBoxIPTOF.Name = "textBoxIPTOF";
            this.helpProvider.SetShowHelp(this.textBoxIPTOF, ((bool)(resources.GetObject("textBoxIPTOF.ShowHelp"))));
            this.textBoxIPTOF.Leave += new System.EventHandler(this.textBoxIPTOF_Leave);
            // 
            // textBoxIPQTOF
            // 
            resources.ApplyResources(this.textBoxIPQTOF, "textBoxIPQTOF");
            this.textBoxIPQTOF.Name = "textBoxIPQTOF";
            this.textBoxIPQTOF.Leave += new System.EventHandler(this.textBoxIPQTOF_Leave);
            // 
            // textBoxIPQqQ
            // 
            resources.ApplyResources(this.textBoxIPQqQ, "textBoxIPQqQ");
            this.textBoxIPQqQ.Name = "textBoxIPQqQ";
            this.textBoxIPQqQ.Leave += new System.EventHandler(this.textBoxIPQqQ_Leave);
            // 
            // radioButtonTOF
            // 
            resources.ApplyResources(this.radioButtonTOF, "radioButtonTOF");
            this.radioButtonTOF.Name = "radioButtonTOF";
            this.radioButtonTOF.TabStop = true;
            this.radioButtonTOF.UseVisualStyleBackColor = true;
            this.radioButtonTOF.CheckedChanged += new System.EventHandler(this.radioButtonTOF_CheckedChanged);
            // 
            // radioButtonQTOF
            // 
            resources.ApplyResources(this.radioButtonQTOF, "radioButtonQTOF");
            this.radioButtonQTOF.Name = "radioButtonQTOF";
            this.radioButtonQTOF.TabStop = true;
            this.radioButtonQTOF.UseVisualStyleBackColor = true;
            this.radioButtonQTOF.CheckedChanged += new System.EventHandler(this.radioButtonQTOF_CheckedChanged);
            // 
            // radioButtonQqQ
            // 
            resources.ApplyResources(this.radioButtonQqQ, "radioButtonQqQ");
            this.radioButtonQqQ.Name = "radioButtonQqQ";
            this.radioButtonQqQ.TabStop = true;
            this.radioButtonQqQ.UseVisualStyleBackColor = true;
            this.radioButtonQqQ.CheckedChanged += new System.EventHandler(this.radioButtonQqQ_CheckedChanged);
            // 
            // textBoxInstName
            // 
            resources.ApplyResources(this.textBoxInstName, "textBoxInstName");
            this.textBoxInstName.Name = "textBoxInstName";
            // 
            // lblInstName
            // 
            resources.ApplyResources(this.lblInstName, "lblInstName");
            this.lblInstName.Name = "lblInstName";
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.toolTip.SetToolTip(this.buttonOK, resources.GetString("buttonOK.ToolTip"));
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.toolTip.SetToolTip(this.buttonCancel, resources.GetString("buttonCancel.ToolTip"));
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // progressBar1
            // 
            this.progressBar1.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.progressBar1, "progressBar1");
            this.progressBar1.Name = "progressBar1";
            // 
            // errorProvider
            // 
            this.errorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.errorProvider.ContainerControl = this;
            // 
            // frmInstrConfig
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.groupBoxMain);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "frmInstrConfig";
            this.helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.Load += new System.EventHandler(this.form1_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.groupBoxMain.ResumeLayout(false);
            this.groupBoxMain.PerformLayout();
            this.grpLC.ResumeLayout(false);
            this.grpLC.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBoxMassSpec.ResumeLayout(false);
            this.groupBoxMassSpec.PerformLayout();
            this.contextMenuStrip.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBoxMain;
        private System.Windows.Forms.TextBox textBoxCOMPortTELBEZO;
        private System.Windows.Forms.CheckBox checkBoxTELBEZO;
        private System.Windows.Forms.TextBox textBoxIPADC;
        private System.Windows.Forms.CheckBox checkBoxADC;
        private System.Windows.Forms.GroupBox groupBoxMassSpec;
        private System.Windows.Forms.TextBox textBoxIPTOF;
        private System.Windows.Forms.TextBox textBoxIPQTOF;
        private System.Windows.Forms.TextBox textBoxIPQqQ;
        private System.Windows.Forms.RadioButton radioButtonTOF;
        private System.Windows.Forms.RadioButton radioButtonQTOF;
        private System.Windows.Forms.RadioButton radioButtonQqQ;
        private System.Windows.Forms.TextBox textBoxInstName;
        private System.Windows.Forms.Label lblInstName;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.ErrorProvider errorProvider;
        private System.Windows.Forms.HelpProvider helpProvider;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.CheckBox checkBoxMassSpec;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox grpLC;
        private System.Windows.Forms.TextBox textBoxIPLC;
        private System.Windows.Forms.Button btnDeviceConfig;
        private System.Windows.Forms.TextBox textBoxIPCE;
        private System.Windows.Forms.RadioButton radioButtonCE;
        private System.Windows.Forms.RadioButton radioButtonLC;
        private System.Windows.Forms.CheckBox checkBoxLC_CE;
    }
}
