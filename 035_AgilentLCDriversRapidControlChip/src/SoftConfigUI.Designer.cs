namespace Agilent.LCDrivers.RapidControl.ChipCube
{
    partial class SoftConfigUI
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
            global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(SoftConfigUI));
            global::Infragistics.Win.UltraWinEditors.SpinEditorButton spinEditorButton1 = new global::Infragistics.Win.UltraWinEditors.SpinEditorButton();
            global::Infragistics.Win.Appearance appearance1 = new global::Infragistics.Win.Appearance();
            global::Infragistics.Win.Appearance appearance2 = new global::Infragistics.Win.Appearance();
            global::Infragistics.Win.Appearance appearance3 = new global::Infragistics.Win.Appearance();
            global::Infragistics.Win.Appearance appearance4 = new global::Infragistics.Win.Appearance();
            this.ultraGroupBox1 = new global::Infragistics.Win.Misc.UltraGroupBox();
            this.ultraGroupBoxChipId = new global::Infragistics.Win.Misc.UltraGroupBox();
            this.ultraComboEditorChipIds = new global::Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.ultraGroupBoxOptions = new global::Infragistics.Win.Misc.UltraGroupBox();
            this.tallalorNumericEditorInjectionPathVolume = new Agilent.LCDrivers.RapidControl.UIControls.TallalorNumericEditor();
            this.ultraLabelInjectionPathVolumeUnit = new global::Infragistics.Win.Misc.UltraLabel();
            this.ultraLabelInjectionPathVolume = new global::Infragistics.Win.Misc.UltraLabel();
            this.ultraGroupBoxLinkedPumps = new global::Infragistics.Win.Misc.UltraGroupBox();
            this.ultraComboEditorAnalyticalChipCube = new global::Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.ultraLabelAnalyticalChipCube = new global::Infragistics.Win.Misc.UltraLabel();
            this.ultraComboEditorTrappingChipCube = new global::Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.ultraLabelTrappingChipCube = new global::Infragistics.Win.Misc.UltraLabel();
            this.helpProviderConfigUI = new global::System.Windows.Forms.HelpProvider();
            ((global::System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            ((global::System.ComponentModel.ISupportInitialize)(this.ultraGroupBoxChipId)).BeginInit();
            this.ultraGroupBoxChipId.SuspendLayout();
            ((global::System.ComponentModel.ISupportInitialize)(this.ultraComboEditorChipIds)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.ultraGroupBoxOptions)).BeginInit();
            this.ultraGroupBoxOptions.SuspendLayout();
            ((global::System.ComponentModel.ISupportInitialize)(this.tallalorNumericEditorInjectionPathVolume)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.ultraGroupBoxLinkedPumps)).BeginInit();
            this.ultraGroupBoxLinkedPumps.SuspendLayout();
            ((global::System.ComponentModel.ISupportInitialize)(this.ultraComboEditorAnalyticalChipCube)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.ultraComboEditorTrappingChipCube)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraGroupBox1
            // 
            this.ultraGroupBox1.Controls.Add(this.ultraGroupBoxChipId);
            this.ultraGroupBox1.Controls.Add(this.ultraGroupBoxOptions);
            this.ultraGroupBox1.Controls.Add(this.ultraGroupBoxLinkedPumps);
            resources.ApplyResources(this.ultraGroupBox1, "ultraGroupBox1");
            this.helpProviderConfigUI.SetHelpKeyword(this.ultraGroupBox1, resources.GetString("ultraGroupBox1.HelpKeyword"));
            this.helpProviderConfigUI.SetHelpNavigator(this.ultraGroupBox1, ((global::System.Windows.Forms.HelpNavigator)(resources.GetObject("ultraGroupBox1.HelpNavigator"))));
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            this.helpProviderConfigUI.SetShowHelp(this.ultraGroupBox1, ((bool)(resources.GetObject("ultraGroupBox1.ShowHelp"))));
            // 
            // ultraGroupBoxChipId
            // 
            resources.ApplyResources(this.ultraGroupBoxChipId, "ultraGroupBoxChipId");
            this.ultraGroupBoxChipId.Controls.Add(this.ultraComboEditorChipIds);
            this.helpProviderConfigUI.SetHelpKeyword(this.ultraGroupBoxChipId, resources.GetString("ultraGroupBoxChipId.HelpKeyword"));
            this.helpProviderConfigUI.SetHelpNavigator(this.ultraGroupBoxChipId, ((global::System.Windows.Forms.HelpNavigator)(resources.GetObject("ultraGroupBoxChipId.HelpNavigator"))));
            this.ultraGroupBoxChipId.Name = "ultraGroupBoxChipId";
            this.helpProviderConfigUI.SetShowHelp(this.ultraGroupBoxChipId, ((bool)(resources.GetObject("ultraGroupBoxChipId.ShowHelp"))));
            // 
            // ultraComboEditorChipIds
            // 
            resources.ApplyResources(this.ultraComboEditorChipIds, "ultraComboEditorChipIds");
            this.ultraComboEditorChipIds.DisplayStyle = global::Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.ultraComboEditorChipIds.DropDownStyle = global::Infragistics.Win.DropDownStyle.DropDownList;
            this.helpProviderConfigUI.SetHelpKeyword(this.ultraComboEditorChipIds, resources.GetString("ultraComboEditorChipIds.HelpKeyword"));
            this.helpProviderConfigUI.SetHelpNavigator(this.ultraComboEditorChipIds, ((global::System.Windows.Forms.HelpNavigator)(resources.GetObject("ultraComboEditorChipIds.HelpNavigator"))));
            this.ultraComboEditorChipIds.MaxDropDownItems = 99;
            this.ultraComboEditorChipIds.Name = "ultraComboEditorChipIds";
            this.helpProviderConfigUI.SetShowHelp(this.ultraComboEditorChipIds, ((bool)(resources.GetObject("ultraComboEditorChipIds.ShowHelp"))));
            this.ultraComboEditorChipIds.ShowOverflowIndicator = true;
            // 
            // ultraGroupBoxOptions
            // 
            resources.ApplyResources(this.ultraGroupBoxOptions, "ultraGroupBoxOptions");
            this.ultraGroupBoxOptions.Controls.Add(this.tallalorNumericEditorInjectionPathVolume);
            this.ultraGroupBoxOptions.Controls.Add(this.ultraLabelInjectionPathVolumeUnit);
            this.ultraGroupBoxOptions.Controls.Add(this.ultraLabelInjectionPathVolume);
            this.helpProviderConfigUI.SetHelpKeyword(this.ultraGroupBoxOptions, resources.GetString("ultraGroupBoxOptions.HelpKeyword"));
            this.helpProviderConfigUI.SetHelpNavigator(this.ultraGroupBoxOptions, ((global::System.Windows.Forms.HelpNavigator)(resources.GetObject("ultraGroupBoxOptions.HelpNavigator"))));
            this.ultraGroupBoxOptions.Name = "ultraGroupBoxOptions";
            this.helpProviderConfigUI.SetShowHelp(this.ultraGroupBoxOptions, ((bool)(resources.GetObject("ultraGroupBoxOptions.ShowHelp"))));
            // 
            // tallalorNumericEditorInjectionPathVolume
            // 
            this.tallalorNumericEditorInjectionPathVolume.ButtonsRight.Add(spinEditorButton1);
            this.helpProviderConfigUI.SetHelpKeyword(this.tallalorNumericEditorInjectionPathVolume, resources.GetString("tallalorNumericEditorInjectionPathVolume.HelpKeyword"));
            this.helpProviderConfigUI.SetHelpNavigator(this.tallalorNumericEditorInjectionPathVolume, ((global::System.Windows.Forms.HelpNavigator)(resources.GetObject("tallalorNumericEditorInjectionPathVolume.HelpNavigator"))));
            this.tallalorNumericEditorInjectionPathVolume.Increment = 0;
            resources.ApplyResources(this.tallalorNumericEditorInjectionPathVolume, "tallalorNumericEditorInjectionPathVolume");
            this.tallalorNumericEditorInjectionPathVolume.MaxValue = ((object)(10000));
            this.tallalorNumericEditorInjectionPathVolume.MinValue = ((object)(0));
            this.tallalorNumericEditorInjectionPathVolume.Name = "tallalorNumericEditorInjectionPathVolume";
            this.tallalorNumericEditorInjectionPathVolume.PromptChar = ' ';
            this.helpProviderConfigUI.SetShowHelp(this.tallalorNumericEditorInjectionPathVolume, ((bool)(resources.GetObject("tallalorNumericEditorInjectionPathVolume.ShowHelp"))));
            // 
            // ultraLabelInjectionPathVolumeUnit
            // 
            resources.ApplyResources(appearance1, "appearance1");
            this.ultraLabelInjectionPathVolumeUnit.Appearance = appearance1;
            this.helpProviderConfigUI.SetHelpKeyword(this.ultraLabelInjectionPathVolumeUnit, resources.GetString("ultraLabelInjectionPathVolumeUnit.HelpKeyword"));
            this.helpProviderConfigUI.SetHelpNavigator(this.ultraLabelInjectionPathVolumeUnit, ((global::System.Windows.Forms.HelpNavigator)(resources.GetObject("ultraLabelInjectionPathVolumeUnit.HelpNavigator"))));
            resources.ApplyResources(this.ultraLabelInjectionPathVolumeUnit, "ultraLabelInjectionPathVolumeUnit");
            this.ultraLabelInjectionPathVolumeUnit.Name = "ultraLabelInjectionPathVolumeUnit";
            this.helpProviderConfigUI.SetShowHelp(this.ultraLabelInjectionPathVolumeUnit, ((bool)(resources.GetObject("ultraLabelInjectionPathVolumeUnit.ShowHelp"))));
            // 
            // ultraLabelInjectionPathVolume
            // 
            resources.ApplyResources(appearance2, "appearance2");
            this.ultraLabelInjectionPathVolume.Appearance = appearance2;
            this.helpProviderConfigUI.SetHelpKeyword(this.ultraLabelInjectionPathVolume, resources.GetString("ultraLabelInjectionPathVolume.HelpKeyword"));
            this.helpProviderConfigUI.SetHelpNavigator(this.ultraLabelInjectionPathVolume, ((global::System.Windows.Forms.HelpNavigator)(resources.GetObject("ultraLabelInjectionPathVolume.HelpNavigator"))));
            resources.ApplyResources(this.ultraLabelInjectionPathVolume, "ultraLabelInjectionPathVolume");
            this.ultraLabelInjectionPathVolume.Name = "ultraLabelInjectionPathVolume";
            this.helpProviderConfigUI.SetShowHelp(this.ultraLabelInjectionPathVolume, ((bool)(resources.GetObject("ultraLabelInjectionPathVolume.ShowHelp"))));
            // 
            // ultraGroupBoxLinkedPumps
            // 
            resources.ApplyResources(this.ultraGroupBoxLinkedPumps, "ultraGroupBoxLinkedPumps");
            this.ultraGroupBoxLinkedPumps.Controls.Add(this.ultraComboEditorAnalyticalChipCube);
            this.ultraGroupBoxLinkedPumps.Controls.Add(this.ultraLabelAnalyticalChipCube);
            this.ultraGroupBoxLinkedPumps.Controls.Add(this.ultraComboEditorTrappingChipCube);
            this.ultraGroupBoxLinkedPumps.Controls.Add(this.ultraLabelTrappingChipCube);
            this.helpProviderConfigUI.SetHelpKeyword(this.ultraGroupBoxLinkedPumps, resources.GetString("ultraGroupBoxLinkedPumps.HelpKeyword"));
            this.helpProviderConfigUI.SetHelpNavigator(this.ultraGroupBoxLinkedPumps, ((global::System.Windows.Forms.HelpNavigator)(resources.GetObject("ultraGroupBoxLinkedPumps.HelpNavigator"))));
            this.ultraGroupBoxLinkedPumps.Name = "ultraGroupBoxLinkedPumps";
            this.helpProviderConfigUI.SetShowHelp(this.ultraGroupBoxLinkedPumps, ((bool)(resources.GetObject("ultraGroupBoxLinkedPumps.ShowHelp"))));
            // 
            // ultraComboEditorAnalyticalChipCube
            // 
            this.helpProviderConfigUI.SetHelpKeyword(this.ultraComboEditorAnalyticalChipCube, resources.GetString("ultraComboEditorAnalyticalChipCube.HelpKeyword"));
            this.helpProviderConfigUI.SetHelpNavigator(this.ultraComboEditorAnalyticalChipCube, ((global::System.Windows.Forms.HelpNavigator)(resources.GetObject("ultraComboEditorAnalyticalChipCube.HelpNavigator"))));
            resources.ApplyResources(this.ultraComboEditorAnalyticalChipCube, "ultraComboEditorAnalyticalChipCube");
            this.ultraComboEditorAnalyticalChipCube.MaxDropDownItems = 99;
            this.ultraComboEditorAnalyticalChipCube.Name = "ultraComboEditorAnalyticalChipCube";
            this.helpProviderConfigUI.SetShowHelp(this.ultraComboEditorAnalyticalChipCube, ((bool)(resources.GetObject("ultraComboEditorAnalyticalChipCube.ShowHelp"))));
            // 
            // ultraLabelAnalyticalChipCube
            // 
            resources.ApplyResources(appearance3, "appearance3");
            this.ultraLabelAnalyticalChipCube.Appearance = appearance3;
            this.helpProviderConfigUI.SetHelpKeyword(this.ultraLabelAnalyticalChipCube, resources.GetString("ultraLabelAnalyticalChipCube.HelpKeyword"));
            this.helpProviderConfigUI.SetHelpNavigator(this.ultraLabelAnalyticalChipCube, ((global::System.Windows.Forms.HelpNavigator)(resources.GetObject("ultraLabelAnalyticalChipCube.HelpNavigator"))));
            resources.ApplyResources(this.ultraLabelAnalyticalChipCube, "ultraLabelAnalyticalChipCube");
            this.ultraLabelAnalyticalChipCube.Name = "ultraLabelAnalyticalChipCube";
            this.helpProviderConfigUI.SetShowHelp(this.ultraLabelAnalyticalChipCube, ((bool)(resources.GetObject("ultraLabelAnalyticalChipCube.ShowHelp"))));
            // 
            // ultraComboEditorTrappingChipCube
            // 
            this.helpProviderConfigUI.SetHelpKeyword(this.ultraComboEditorTrappingChipCube, resources.GetString("ultraComboEditorTrappingChipCube.HelpKeyword"));
            this.helpProviderConfigUI.SetHelpNavigator(this.ultraComboEditorTrappingChipCube, ((global::System.Windows.Forms.HelpNavigator)(resources.GetObject("ultraComboEditorTrappingChipCube.HelpNavigator"))));
            resources.ApplyResources(this.ultraComboEditorTrappingChipCube, "ultraComboEditorTrappingChipCube");
            this.ultraComboEditorTrappingChipCube.MaxDropDownItems = 99;
            this.ultraComboEditorTrappingChipCube.Name = "ultraComboEditorTrappingChipCube";
            this.helpProviderConfigUI.SetShowHelp(this.ultraComboEditorTrappingChipCube, ((bool)(resources.GetObject("ultraComboEditorTrappingChipCube.ShowHelp"))));
            // 
            // ultraLabelTrappingChipCube
            // 
            resources.ApplyResources(appearance4, "appearance4");
            this.ultraLabelTrappingChipCube.Appearance = appearance4;
            this.helpProviderConfigUI.SetHelpKeyword(this.ultraLabelTrappingChipCube, resources.GetString("ultraLabelTrappingChipCube.HelpKeyword"));
            this.helpProviderConfigUI.SetHelpNavigator(this.ultraLabelTrappingChipCube, ((global::System.Windows.Forms.HelpNavigator)(resources.GetObject("ultraLabelTrappingChipCube.HelpNavigator"))));
            resources.ApplyResources(this.ultraLabelTrappingChipCube, "ultraLabelTrappingChipCube");
            this.ultraLabelTrappingChipCube.Name = "ultraLabelTrappingChipCube";
            this.helpProviderConfigUI.SetShowHelp(this.ultraLabelTrappingChipCube, ((bool)(resources.GetObject("ultraLabelTrappingChipCube.ShowHelp"))));
            // 
            // SoftConfigUI
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.ultraGroupBox1);
            this.helpProviderConfigUI.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.helpProviderConfigUI.SetHelpNavigator(this, ((global::System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.MinimumSize = new global::System.Drawing.Size(389, 130);
            this.Name = "SoftConfigUI";
            this.helpProviderConfigUI.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            ((global::System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            ((global::System.ComponentModel.ISupportInitialize)(this.ultraGroupBoxChipId)).EndInit();
            this.ultraGroupBoxChipId.ResumeLayout(false);
            this.ultraGroupBoxChipId.PerformLayout();
            ((global::System.ComponentModel.ISupportInitialize)(this.ultraComboEditorChipIds)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.ultraGroupBoxOptions)).EndInit();
            this.ultraGroupBoxOptions.ResumeLayout(false);
            this.ultraGroupBoxOptions.PerformLayout();
            ((global::System.ComponentModel.ISupportInitialize)(this.tallalorNumericEditorInjectionPathVolume)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.ultraGroupBoxLinkedPumps)).EndInit();
            this.ultraGroupBoxLinkedPumps.ResumeLayout(false);
            this.ultraGroupBoxLinkedPumps.PerformLayout();
            ((global::System.ComponentModel.ISupportInitialize)(this.ultraComboEditorAnalyticalChipCube)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.ultraComboEditorTrappingChipCube)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private global::Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
        private global::System.Windows.Forms.HelpProvider helpProviderConfigUI;
        private global::Infragistics.Win.UltraWinEditors.UltraComboEditor ultraComboEditorChipIds;
        private global::Infragistics.Win.Misc.UltraGroupBox ultraGroupBoxLinkedPumps;
        private global::Infragistics.Win.UltraWinEditors.UltraComboEditor ultraComboEditorTrappingChipCube;
        private global::Infragistics.Win.Misc.UltraLabel ultraLabelAnalyticalChipCube;
        private global::Infragistics.Win.UltraWinEditors.UltraComboEditor ultraComboEditorAnalyticalChipCube;
        private global::Infragistics.Win.Misc.UltraLabel ultraLabelTrappingChipCube;
        private global::Infragistics.Win.Misc.UltraGroupBox ultraGroupBoxChipId;
        private global::Infragistics.Win.Misc.UltraGroupBox ultraGroupBoxOptions;
        private global::Agilent.LCDrivers.RapidControl.UIControls.TallalorNumericEditor tallalorNumericEditorInjectionPathVolume;
        private global::Infragistics.Win.Misc.UltraLabel ultraLabelInjectionPathVolumeUnit;
        private global::Infragistics.Win.Misc.UltraLabel ultraLabelInjectionPathVolume;
    }
}
