namespace Agilent.LCDrivers.RapidControl.ChipCube.Actions
{
    partial class ChipDetailsUI
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChipDetailsUI));
            this.helpProviderChipDetailsUI = new System.Windows.Forms.HelpProvider();
            this.ultraButtonHelp = new Infragistics.Win.Misc.UltraButton();
            this.ultraButtonClose = new Infragistics.Win.Misc.UltraButton();
            this.groupBoxContainerPanel = new Infragistics.Win.Misc.UltraGroupBox();
            this.buttonUltraGroupBox = new Infragistics.Win.Misc.UltraGroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxContainerPanel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonUltraGroupBox)).BeginInit();
            this.buttonUltraGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // helpProviderChipDetailsUI
            // 
            resources.ApplyResources(this.helpProviderChipDetailsUI, "helpProviderChipDetailsUI");
            // 
            // ultraButtonHelp
            // 
            resources.ApplyResources(this.ultraButtonHelp, "ultraButtonHelp");
            this.helpProviderChipDetailsUI.SetHelpKeyword(this.ultraButtonHelp, resources.GetString("ultraButtonHelp.HelpKeyword"));
            this.helpProviderChipDetailsUI.SetHelpNavigator(this.ultraButtonHelp, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("ultraButtonHelp.HelpNavigator"))));
            this.ultraButtonHelp.Name = "ultraButtonHelp";
            this.helpProviderChipDetailsUI.SetShowHelp(this.ultraButtonHelp, ((bool)(resources.GetObject("ultraButtonHelp.ShowHelp"))));
            // 
            // ultraButtonClose
            // 
            resources.ApplyResources(this.ultraButtonClose, "ultraButtonClose");
            this.helpProviderChipDetailsUI.SetHelpKeyword(this.ultraButtonClose, resources.GetString("ultraButtonClose.HelpKeyword"));
            this.helpProviderChipDetailsUI.SetHelpNavigator(this.ultraButtonClose, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("ultraButtonClose.HelpNavigator"))));
            this.ultraButtonClose.Name = "ultraButtonClose";
            this.helpProviderChipDetailsUI.SetShowHelp(this.ultraButtonClose, ((bool)(resources.GetObject("ultraButtonClose.ShowHelp"))));
            this.ultraButtonClose.Click += new System.EventHandler(this.ultraButtonClose_Click);
            // 
            // groupBoxContainerPanel
            // 
            this.groupBoxContainerPanel.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.None;
            resources.ApplyResources(this.groupBoxContainerPanel, "groupBoxContainerPanel");
            this.groupBoxContainerPanel.Name = "groupBoxContainerPanel";
            // 
            // buttonUltraGroupBox
            // 
            this.buttonUltraGroupBox.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.None;
            this.buttonUltraGroupBox.Controls.Add(this.ultraButtonClose);
            this.buttonUltraGroupBox.Controls.Add(this.ultraButtonHelp);
            resources.ApplyResources(this.buttonUltraGroupBox, "buttonUltraGroupBox");
            this.buttonUltraGroupBox.Name = "buttonUltraGroupBox";
            // 
            // ChipDetailsUI
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBoxContainerPanel);
            this.Controls.Add(this.buttonUltraGroupBox);
            this.helpProviderChipDetailsUI.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.helpProviderChipDetailsUI.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.MinimumSize = new System.Drawing.Size(240, 290);
            this.Name = "ChipDetailsUI";
            this.helpProviderChipDetailsUI.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxContainerPanel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonUltraGroupBox)).EndInit();
            this.buttonUltraGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Member variable declarations for all UI controls.
        /// </summary>
        private System.Windows.Forms.HelpProvider helpProviderChipDetailsUI;
        private Infragistics.Win.Misc.UltraButton ultraButtonHelp;
        private Infragistics.Win.Misc.UltraButton ultraButtonClose;
        private Infragistics.Win.Misc.UltraGroupBox groupBoxContainerPanel;
        private Infragistics.Win.Misc.UltraGroupBox buttonUltraGroupBox;
    }
}
