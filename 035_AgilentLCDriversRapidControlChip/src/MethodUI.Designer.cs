namespace Agilent.LCDrivers.RapidControl.ChipCube
{
    partial class MethodUI
    {
        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MethodUI));
            Infragistics.Win.Appearance appearance30 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinEditors.SpinEditorButton ultraNumericEditorWashCycles_SpinButton = new Infragistics.Win.UltraWinEditors.SpinEditorButton();
            Infragistics.Win.UltraWinEditors.SpinEditorButton tallalorNumericEditorSolventBPercentage_SpinButton = new Infragistics.Win.UltraWinEditors.SpinEditorButton();
            Infragistics.Win.ValueListItem ultraOptionSetChannelB0 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem ultraOptionSetChannelB1 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance31 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem ultraOptionSetChannelA0 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem ultraOptionSetChannelA1 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance32 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance33 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance34 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance35 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinEditors.SpinEditorButton tallalorNumericEditorSampleFlushVolume_SpinButton = new Infragistics.Win.UltraWinEditors.SpinEditorButton();
            Infragistics.Win.Appearance appearance36 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance37 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance38 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance39 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance40 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance41 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance42 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance43 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance44 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance45 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance46 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance47 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance48 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance49 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance50 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance51 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup Advanced = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup Timetable = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ExternalContacts = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
            this.ultraExplorerBarContainerControl2 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.ultraGroupBoxGradientDelayReduction = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraCheckEditorUseGradientDelayReduction = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ultraGroupBoxCarryOverReduction = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraNumericEditorWashCycles = new Agilent.LCDrivers.RapidControl.UIControls.TallalorNumericEditor();
            this.ultraGroupBoxSolventB = new Infragistics.Win.Misc.UltraGroupBox();
            this.tallalorNumericEditorSolventBPercentage = new Agilent.LCDrivers.RapidControl.UIControls.TallalorNumericEditor();
            this.ultraOptionSetChannelB = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
            this.ultraLabelSolventBPercentageUnit = new Infragistics.Win.Misc.UltraLabel();
            this.ultraCheckEditorEnableCarryOverReduction = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ultraGroupBoxSolventA = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraOptionSetChannelA = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
            this.ultraLabelSolventAPercentage = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabelSolventAPercentageUnit = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabelCarryOverReductionTimeText = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabelNumberOfWashCycles = new Infragistics.Win.Misc.UltraLabel();
            this.ultraExplorerBarContainerControl1 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl();
            this.timeTableUserCtrl1 = new Agilent.LCDrivers.RapidControl.UIControls.TimeTableUserCtrl();
            this.ultraExplorerBarContainerControl3 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl();
            this.externalContacts1 = new Agilent.LCDrivers.RapidControl.UIControls.ExternalContacts();
            this.panelDevice = new System.Windows.Forms.Panel();
            this.ultraLabelDevice = new Infragistics.Win.Misc.UltraLabel();
            this.ultraPictureBoxDevice = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
            this.panelControls = new System.Windows.Forms.Panel();
            this.ultraGroupBoxGeneral = new Infragistics.Win.Misc.UltraGroupBox();
            this.ScrollPanel = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.ultraGroupBoxSampleFlushVolume = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraLabelSampleFlushVolumeUnit = new Infragistics.Win.Misc.UltraLabel();
            this.tallalorNumericEditorSampleFlushVolume = new Agilent.LCDrivers.RapidControl.UIControls.TallalorNumericEditor();
            this.ultraLabelInjectionpathVolume = new Infragistics.Win.Misc.UltraLabel();
            this.panelStopTimePostTime = new System.Windows.Forms.Panel();
            this.stopTimeUserCtrl = new Agilent.LCDrivers.RapidControl.UIControls.StopTimeUserCtrl();
            this.postTimeUserCtrl = new Agilent.LCDrivers.RapidControl.UIControls.PostTimeUserCtrl();
            this.ultraGroupBoxChipType = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraLabelChipId = new Infragistics.Win.Misc.UltraLabel();
            this.ultraGroupBoxChipValves = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraLabelInnerValvePosition = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabelOuterValvePosition = new Infragistics.Win.Misc.UltraLabel();
            this.ultraComboInnerValvePosition = new Infragistics.Win.UltraWinGrid.UltraCombo();
            this.ultraComboOuterValvePosition = new Infragistics.Win.UltraWinGrid.UltraCombo();
            this.ultraExplorerBar1 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar();
            this.helpProviderMethodUI = new System.Windows.Forms.HelpProvider();
            this.ultraLabelCarryOverReductionTimeValue = new Infragistics.Win.Misc.UltraLabel();
            this.ultraExplorerBarContainerControl2.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBoxGradientDelayReduction)).BeginInit();
            this.ultraGroupBoxGradientDelayReduction.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraCheckEditorUseGradientDelayReduction)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBoxCarryOverReduction)).BeginInit();
            this.ultraGroupBoxCarryOverReduction.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditorWashCycles)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBoxSolventB)).BeginInit();
            this.ultraGroupBoxSolventB.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tallalorNumericEditorSolventBPercentage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraOptionSetChannelB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraCheckEditorEnableCarryOverReduction)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBoxSolventA)).BeginInit();
            this.ultraGroupBoxSolventA.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraOptionSetChannelA)).BeginInit();
            this.ultraExplorerBarContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.timeTableUserCtrl1)).BeginInit();
            this.ultraExplorerBarContainerControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.externalContacts1)).BeginInit();
            this.panelDevice.SuspendLayout();
            this.panelControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBoxGeneral)).BeginInit();
            this.ultraGroupBoxGeneral.SuspendLayout();
            this.ScrollPanel.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBoxSampleFlushVolume)).BeginInit();
            this.ultraGroupBoxSampleFlushVolume.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tallalorNumericEditorSampleFlushVolume)).BeginInit();
            this.panelStopTimePostTime.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.stopTimeUserCtrl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.postTimeUserCtrl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBoxChipType)).BeginInit();
            this.ultraGroupBoxChipType.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBoxChipValves)).BeginInit();
            this.ultraGroupBoxChipValves.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraComboInnerValvePosition)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraComboOuterValvePosition)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraExplorerBar1)).BeginInit();
            this.ultraExplorerBar1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraExplorerBarContainerControl2
            // 
            this.ultraExplorerBarContainerControl2.Controls.Add(this.tableLayoutPanel2);
            this.helpProviderMethodUI.SetHelpKeyword(this.ultraExplorerBarContainerControl2, resources.GetString("ultraExplorerBarContainerControl2.HelpKeyword"));
            this.helpProviderMethodUI.SetHelpNavigator(this.ultraExplorerBarContainerControl2, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("ultraExplorerBarContainerControl2.HelpNavigator"))));
            resources.ApplyResources(this.ultraExplorerBarContainerControl2, "ultraExplorerBarContainerControl2");
            this.ultraExplorerBarContainerControl2.Name = "ultraExplorerBarContainerControl2";
            this.helpProviderMethodUI.SetShowHelp(this.ultraExplorerBarContainerControl2, ((bool)(resources.GetObject("ultraExplorerBarContainerControl2.ShowHelp"))));
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel2.Controls.Add(this.ultraGroupBoxGradientDelayReduction, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.ultraGroupBoxCarryOverReduction, 0, 1);
            this.helpProviderMethodUI.SetHelpKeyword(this.tableLayoutPanel2, resources.GetString("tableLayoutPanel2.HelpKeyword"));
            this.helpProviderMethodUI.SetHelpNavigator(this.tableLayoutPanel2, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("tableLayoutPanel2.HelpNavigator"))));
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.helpProviderMethodUI.SetShowHelp(this.tableLayoutPanel2, ((bool)(resources.GetObject("tableLayoutPanel2.ShowHelp"))));
            // 
            // ultraGroupBoxGradientDelayReduction
            // 
            resources.ApplyResources(this.ultraGroupBoxGradientDelayReduction, "ultraGroupBoxGradientDelayReduction");
            this.ultraGroupBoxGradientDelayReduction.Controls.Add(this.ultraCheckEditorUseGradientDelayReduction);
            this.helpProviderMethodUI.SetHelpKeyword(this.ultraGroupBoxGradientDelayReduction, resources.GetString("ultraGroupBoxGradientDelayReduction.HelpKeyword"));
            this.helpProviderMethodUI.SetHelpNavigator(this.ultraGroupBoxGradientDelayReduction, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("ultraGroupBoxGradientDelayReduction.HelpNavigator"))));
            this.ultraGroupBoxGradientDelayReduction.Name = "ultraGroupBoxGradientDelayReduction";
            this.helpProviderMethodUI.SetShowHelp(this.ultraGroupBoxGradientDelayReduction, ((bool)(resources.GetObject("ultraGroupBoxGradientDelayReduction.ShowHelp"))));
            // 
            // ultraCheckEditorUseGradientDelayReduction
            // 
            this.helpProviderMethodUI.SetHelpKeyword(this.ultraCheckEditorUseGradientDelayReduction, resources.GetString("ultraCheckEditorUseGradientDelayReduction.HelpKeyword"));
            this.helpProviderMethodUI.SetHelpNavigator(this.ultraCheckEditorUseGradientDelayReduction, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("ultraCheckEditorUseGradientDelayReduction.HelpNavigator"))));
            resources.ApplyResources(this.ultraCheckEditorUseGradientDelayReduction, "ultraCheckEditorUseGradientDelayReduction");
            this.ultraCheckEditorUseGradientDelayReduction.Name = "ultraCheckEditorUseGradientDelayReduction";
            this.helpProviderMethodUI.SetShowHelp(this.ultraCheckEditorUseGradientDelayReduction, ((bool)(resources.GetObject("ultraCheckEditorUseGradientDelayReduction.ShowHelp"))));
            // 
            // ultraGroupBoxCarryOverReduction
            // 
            resources.ApplyResources(this.ultraGroupBoxCarryOverReduction, "ultraGroupBoxCarryOverReduction");
            this.ultraGroupBoxCarryOverReduction.Controls.Add(this.ultraNumericEditorWashCycles);
            this.ultraGroupBoxCarryOverReduction.Controls.Add(this.ultraGroupBoxSolventB);
            this.ultraGroupBoxCarryOverReduction.Controls.Add(this.ultraCheckEditorEnableCarryOverReduction);
            this.ultraGroupBoxCarryOverReduction.Controls.Add(this.ultraGroupBoxSolventA);
            this.ultraGroupBoxCarryOverReduction.Controls.Add(this.ultraLabelCarryOverReductionTimeValue);
            this.ultraGroupBoxCarryOverReduction.Controls.Add(this.ultraLabelCarryOverReductionTimeText);
            this.ultraGroupBoxCarryOverReduction.Controls.Add(this.ultraLabelNumberOfWashCycles);
            appearance30.BackGradientStyle = Infragistics.Win.GradientStyle.None;
            this.ultraGroupBoxCarryOverReduction.HeaderAppearance = appearance30;
            this.helpProviderMethodUI.SetHelpKeyword(this.ultraGroupBoxCarryOverReduction, resources.GetString("ultraGroupBoxCarryOverReduction.HelpKeyword"));
            this.helpProviderMethodUI.SetHelpNavigator(this.ultraGroupBoxCarryOverReduction, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("ultraGroupBoxCarryOverReduction.HelpNavigator"))));
            this.ultraGroupBoxCarryOverReduction.Name = "ultraGroupBoxCarryOverReduction";
            this.helpProviderMethodUI.SetShowHelp(this.ultraGroupBoxCarryOverReduction, ((bool)(resources.GetObject("ultraGroupBoxCarryOverReduction.ShowHelp"))));
            // 
            // ultraNumericEditorWashCycles
            // 
            this.ultraNumericEditorWashCycles.ButtonsRight.Add(ultraNumericEditorWashCycles_SpinButton);
            this.helpProviderMethodUI.SetHelpKeyword(this.ultraNumericEditorWashCycles, resources.GetString("ultraNumericEditorWashCycles.HelpKeyword"));
            this.helpProviderMethodUI.SetHelpNavigator(this.ultraNumericEditorWashCycles, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("ultraNumericEditorWashCycles.HelpNavigator"))));
            this.ultraNumericEditorWashCycles.Increment = 0D;
            resources.ApplyResources(this.ultraNumericEditorWashCycles, "ultraNumericEditorWashCycles");
            this.ultraNumericEditorWashCycles.MaskInput = "nnnn";
            this.ultraNumericEditorWashCycles.Name = "ultraNumericEditorWashCycles";
            this.ultraNumericEditorWashCycles.PromptChar = ' ';
            this.helpProviderMethodUI.SetShowHelp(this.ultraNumericEditorWashCycles, ((bool)(resources.GetObject("ultraNumericEditorWashCycles.ShowHelp"))));
            // 
            // ultraGroupBoxSolventB
            // 
            resources.ApplyResources(this.ultraGroupBoxSolventB, "ultraGroupBoxSolventB");
            this.ultraGroupBoxSolventB.Controls.Add(this.tallalorNumericEditorSolventBPercentage);
            this.ultraGroupBoxSolventB.Controls.Add(this.ultraOptionSetChannelB);
            this.ultraGroupBoxSolventB.Controls.Add(this.ultraLabelSolventBPercentageUnit);
            this.helpProviderMethodUI.SetHelpKeyword(this.ultraGroupBoxSolventB, resources.GetString("ultraGroupBoxSolventB.HelpKeyword"));
            this.helpProviderMethodUI.SetHelpNavigator(this.ultraGroupBoxSolventB, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("ultraGroupBoxSolventB.HelpNavigator"))));
            this.ultraGroupBoxSolventB.Name = "ultraGroupBoxSolventB";
            this.helpProviderMethodUI.SetShowHelp(this.ultraGroupBoxSolventB, ((bool)(resources.GetObject("ultraGroupBoxSolventB.ShowHelp"))));
            // 
            // tallalorNumericEditorSolventBPercentage
            // 
            this.tallalorNumericEditorSolventBPercentage.ButtonsRight.Add(tallalorNumericEditorSolventBPercentage_SpinButton);
            this.helpProviderMethodUI.SetHelpKeyword(this.tallalorNumericEditorSolventBPercentage, resources.GetString("tallalorNumericEditorSolventBPercentage.HelpKeyword"));
            this.helpProviderMethodUI.SetHelpNavigator(this.tallalorNumericEditorSolventBPercentage, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("tallalorNumericEditorSolventBPercentage.HelpNavigator"))));
            this.tallalorNumericEditorSolventBPercentage.Increment = 0D;
            resources.ApplyResources(this.tallalorNumericEditorSolventBPercentage, "tallalorNumericEditorSolventBPercentage");
            this.tallalorNumericEditorSolventBPercentage.Name = "tallalorNumericEditorSolventBPercentage";
            this.tallalorNumericEditorSolventBPercentage.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Double;
            this.tallalorNumericEditorSolventBPercentage.PromptChar = ' ';
            this.helpProviderMethodUI.SetShowHelp(this.tallalorNumericEditorSolventBPercentage, ((bool)(resources.GetObject("tallalorNumericEditorSolventBPercentage.ShowHelp"))));
            // 
            // ultraOptionSetChannelB
            // 
            resources.ApplyResources(this.ultraOptionSetChannelB, "ultraOptionSetChannelB");
            this.ultraOptionSetChannelB.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.helpProviderMethodUI.SetHelpKeyword(this.ultraOptionSetChannelB, resources.GetString("ultraOptionSetChannelB.HelpKeyword"));
            this.helpProviderMethodUI.SetHelpNavigator(this.ultraOptionSetChannelB, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("ultraOptionSetChannelB.HelpNavigator"))));
            resources.ApplyResources(ultraOptionSetChannelB0, "valueListItem1");
            ultraOptionSetChannelB0.ForceApplyResources = "";
            resources.ApplyResources(ultraOptionSetChannelB1, "valueListItem2");
            ultraOptionSetChannelB1.ForceApplyResources = "";
            this.ultraOptionSetChannelB.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            ultraOptionSetChannelB0,
            ultraOptionSetChannelB1});
            this.ultraOptionSetChannelB.ItemSpacingVertical = 10;
            this.ultraOptionSetChannelB.Name = "ultraOptionSetChannelB";
            this.helpProviderMethodUI.SetShowHelp(this.ultraOptionSetChannelB, ((bool)(resources.GetObject("ultraOptionSetChannelB.ShowHelp"))));
            this.ultraOptionSetChannelB.TextIndentation = 10;
            // 
            // ultraLabelSolventBPercentageUnit
            // 
            resources.ApplyResources(this.ultraLabelSolventBPercentageUnit, "ultraLabelSolventBPercentageUnit");
            resources.ApplyResources(appearance31, "appearance1");
            appearance31.ForceApplyResources = "";
            this.ultraLabelSolventBPercentageUnit.Appearance = appearance31;
            this.helpProviderMethodUI.SetHelpKeyword(this.ultraLabelSolventBPercentageUnit, resources.GetString("ultraLabelSolventBPercentageUnit.HelpKeyword"));
            this.helpProviderMethodUI.SetHelpNavigator(this.ultraLabelSolventBPercentageUnit, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("ultraLabelSolventBPercentageUnit.HelpNavigator"))));
            this.ultraLabelSolventBPercentageUnit.Name = "ultraLabelSolventBPercentageUnit";
            this.helpProviderMethodUI.SetShowHelp(this.ultraLabelSolventBPercentageUnit, ((bool)(resources.GetObject("ultraLabelSolventBPercentageUnit.ShowHelp"))));
            // 
            // ultraCheckEditorEnableCarryOverReduction
            // 
            this.helpProviderMethodUI.SetHelpKeyword(this.ultraCheckEditorEnableCarryOverReduction, resources.GetString("ultraCheckEditorEnableCarryOverReduction.HelpKeyword"));
            this.helpProviderMethodUI.SetHelpNavigator(this.ultraCheckEditorEnableCarryOverReduction, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("ultraCheckEditorEnableCarryOverReduction.HelpNavigator"))));
            resources.ApplyResources(this.ultraCheckEditorEnableCarryOverReduction, "ultraCheckEditorEnableCarryOverReduction");
            this.ultraCheckEditorEnableCarryOverReduction.Name = "ultraCheckEditorEnableCarryOverReduction";
            this.helpProviderMethodUI.SetShowHelp(this.ultraCheckEditorEnableCarryOverReduction, ((bool)(resources.GetObject("ultraCheckEditorEnableCarryOverReduction.ShowHelp"))));
            // 
            // ultraGroupBoxSolventA
            // 
            resources.ApplyResources(this.ultraGroupBoxSolventA, "ultraGroupBoxSolventA");
            this.ultraGroupBoxSolventA.Controls.Add(this.ultraOptionSetChannelA);
            this.ultraGroupBoxSolventA.Controls.Add(this.ultraLabelSolventAPercentage);
            this.ultraGroupBoxSolventA.Controls.Add(this.ultraLabelSolventAPercentageUnit);
            this.helpProviderMethodUI.SetHelpKeyword(this.ultraGroupBoxSolventA, resources.GetString("ultraGroupBoxSolventA.HelpKeyword"));
            this.helpProviderMethodUI.SetHelpNavigator(this.ultraGroupBoxSolventA, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("ultraGroupBoxSolventA.HelpNavigator"))));
            this.ultraGroupBoxSolventA.Name = "ultraGroupBoxSolventA";
            this.helpProviderMethodUI.SetShowHelp(this.ultraGroupBoxSolventA, ((bool)(resources.GetObject("ultraGroupBoxSolventA.ShowHelp"))));
            // 
            // ultraOptionSetChannelA
            // 
            resources.ApplyResources(this.ultraOptionSetChannelA, "ultraOptionSetChannelA");
            this.ultraOptionSetChannelA.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.helpProviderMethodUI.SetHelpKeyword(this.ultraOptionSetChannelA, resources.GetString("ultraOptionSetChannelA.HelpKeyword"));
            this.helpProviderMethodUI.SetHelpNavigator(this.ultraOptionSetChannelA, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("ultraOptionSetChannelA.HelpNavigator"))));
            resources.ApplyResources(ultraOptionSetChannelA0, "valueListItem3");
            ultraOptionSetChannelA0.ForceApplyResources = "";
            resources.ApplyResources(ultraOptionSetChannelA1, "valueListItem4");
            ultraOptionSetChannelA1.ForceApplyResources = "";
            this.ultraOptionSetChannelA.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            ultraOptionSetChannelA0,
            ultraOptionSetChannelA1});
            this.ultraOptionSetChannelA.ItemSpacingVertical = 10;
            this.ultraOptionSetChannelA.Name = "ultraOptionSetChannelA";
            this.helpProviderMethodUI.SetShowHelp(this.ultraOptionSetChannelA, ((bool)(resources.GetObject("ultraOptionSetChannelA.ShowHelp"))));
            this.ultraOptionSetChannelA.TextIndentation = 10;
            // 
            // ultraLabelSolventAPercentage
            // 
            resources.ApplyResources(this.ultraLabelSolventAPercentage, "ultraLabelSolventAPercentage");
            resources.ApplyResources(appearance32, "appearance2");
            appearance32.ForceApplyResources = "";
            this.ultraLabelSolventAPercentage.Appearance = appearance32;
            this.helpProviderMethodUI.SetHelpKeyword(this.ultraLabelSolventAPercentage, resources.GetString("ultraLabelSolventAPercentage.HelpKeyword"));
            this.helpProviderMethodUI.SetHelpNavigator(this.ultraLabelSolventAPercentage, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("ultraLabelSolventAPercentage.HelpNavigator"))));
            this.ultraLabelSolventAPercentage.Name = "ultraLabelSolventAPercentage";
            this.helpProviderMethodUI.SetShowHelp(this.ultraLabelSolventAPercentage, ((bool)(resources.GetObject("ultraLabelSolventAPercentage.ShowHelp"))));
            // 
            // ultraLabelSolventAPercentageUnit
            // 
            resources.ApplyResources(this.ultraLabelSolventAPercentageUnit, "ultraLabelSolventAPercentageUnit");
            resources.ApplyResources(appearance33, "appearance3");
            appearance33.ForceApplyResources = "";
            this.ultraLabelSolventAPercentageUnit.Appearance = appearance33;
            this.helpProviderMethodUI.SetHelpKeyword(this.ultraLabelSolventAPercentageUnit, resources.GetString("ultraLabelSolventAPercentageUnit.HelpKeyword"));
            this.helpProviderMethodUI.SetHelpNavigator(this.ultraLabelSolventAPercentageUnit, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("ultraLabelSolventAPercentageUnit.HelpNavigator"))));
            this.ultraLabelSolventAPercentageUnit.Name = "ultraLabelSolventAPercentageUnit";
            this.helpProviderMethodUI.SetShowHelp(this.ultraLabelSolventAPercentageUnit, ((bool)(resources.GetObject("ultraLabelSolventAPercentageUnit.ShowHelp"))));
            // 
            // ultraLabelCarryOverReductionTimeText
            // 
            this.helpProviderMethodUI.SetHelpKeyword(this.ultraLabelCarryOverReductionTimeText, resources.GetString("ultraLabelCarryOverReductionTimeText.HelpKeyword"));
            this.helpProviderMethodUI.SetHelpNavigator(this.ultraLabelCarryOverReductionTimeText, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("ultraLabelCarryOverReductionTimeText.HelpNavigator"))));
            resources.ApplyResources(this.ultraLabelCarryOverReductionTimeText, "ultraLabelCarryOverReductionTimeText");
            this.ultraLabelCarryOverReductionTimeText.Name = "ultraLabelCarryOverReductionTimeText";
            this.helpProviderMethodUI.SetShowHelp(this.ultraLabelCarryOverReductionTimeText, ((bool)(resources.GetObject("ultraLabelCarryOverReductionTimeText.ShowHelp"))));
            // 
            // ultraLabelNumberOfWashCycles
            // 
            this.helpProviderMethodUI.SetHelpKeyword(this.ultraLabelNumberOfWashCycles, resources.GetString("ultraLabelNumberOfWashCycles.HelpKeyword"));
            this.helpProviderMethodUI.SetHelpNavigator(this.ultraLabelNumberOfWashCycles, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("ultraLabelNumberOfWashCycles.HelpNavigator"))));
            resources.ApplyResources(this.ultraLabelNumberOfWashCycles, "ultraLabelNumberOfWashCycles");
            this.ultraLabelNumberOfWashCycles.Name = "ultraLabelNumberOfWashCycles";
            this.helpProviderMethodUI.SetShowHelp(this.ultraLabelNumberOfWashCycles, ((bool)(resources.GetObject("ultraLabelNumberOfWashCycles.ShowHelp"))));
            // 
            // ultraExplorerBarContainerControl1
            // 
            this.ultraExplorerBarContainerControl1.Controls.Add(this.timeTableUserCtrl1);
            this.helpProviderMethodUI.SetHelpKeyword(this.ultraExplorerBarContainerControl1, resources.GetString("ultraExplorerBarContainerControl1.HelpKeyword"));
            this.helpProviderMethodUI.SetHelpNavigator(this.ultraExplorerBarContainerControl1, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("ultraExplorerBarContainerControl1.HelpNavigator"))));
            resources.ApplyResources(this.ultraExplorerBarContainerControl1, "ultraExplorerBarContainerControl1");
            this.ultraExplorerBarContainerControl1.Name = "ultraExplorerBarContainerControl1";
            this.helpProviderMethodUI.SetShowHelp(this.ultraExplorerBarContainerControl1, ((bool)(resources.GetObject("ultraExplorerBarContainerControl1.ShowHelp"))));
            // 
            // timeTableUserCtrl1
            // 
            this.timeTableUserCtrl1.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.timeTableUserCtrl1, "timeTableUserCtrl1");
            this.helpProviderMethodUI.SetHelpKeyword(this.timeTableUserCtrl1, resources.GetString("timeTableUserCtrl1.HelpKeyword"));
            this.helpProviderMethodUI.SetHelpNavigator(this.timeTableUserCtrl1, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("timeTableUserCtrl1.HelpNavigator"))));
            this.timeTableUserCtrl1.Name = "timeTableUserCtrl1";
            this.helpProviderMethodUI.SetShowHelp(this.timeTableUserCtrl1, ((bool)(resources.GetObject("timeTableUserCtrl1.ShowHelp"))));
            // 
            // ultraExplorerBarContainerControl3
            // 
            this.ultraExplorerBarContainerControl3.Controls.Add(this.externalContacts1);
            this.helpProviderMethodUI.SetHelpKeyword(this.ultraExplorerBarContainerControl3, resources.GetString("ultraExplorerBarContainerControl3.HelpKeyword"));
            this.helpProviderMethodUI.SetHelpNavigator(this.ultraExplorerBarContainerControl3, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("ultraExplorerBarContainerControl3.HelpNavigator"))));
            resources.ApplyResources(this.ultraExplorerBarContainerControl3, "ultraExplorerBarContainerControl3");
            this.ultraExplorerBarContainerControl3.Name = "ultraExplorerBarContainerControl3";
            this.helpProviderMethodUI.SetShowHelp(this.ultraExplorerBarContainerControl3, ((bool)(resources.GetObject("ultraExplorerBarContainerControl3.ShowHelp"))));
            // 
            // externalContacts1
            // 
            resources.ApplyResources(this.externalContacts1, "externalContacts1");
            this.externalContacts1.BackColor = System.Drawing.Color.Transparent;
            this.helpProviderMethodUI.SetHelpKeyword(this.externalContacts1, resources.GetString("externalContacts1.HelpKeyword"));
            this.helpProviderMethodUI.SetHelpNavigator(this.externalContacts1, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("externalContacts1.HelpNavigator"))));
            this.externalContacts1.Name = "externalContacts1";
            this.helpProviderMethodUI.SetShowHelp(this.externalContacts1, ((bool)(resources.GetObject("externalContacts1.ShowHelp"))));
            // 
            // panelDevice
            // 
            this.panelDevice.BackColor = System.Drawing.SystemColors.ControlDark;
            this.panelDevice.Controls.Add(this.ultraLabelDevice);
            this.panelDevice.Controls.Add(this.ultraPictureBoxDevice);
            resources.ApplyResources(this.panelDevice, "panelDevice");
            this.helpProviderMethodUI.SetHelpKeyword(this.panelDevice, resources.GetString("panelDevice.HelpKeyword"));
            this.helpProviderMethodUI.SetHelpNavigator(this.panelDevice, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("panelDevice.HelpNavigator"))));
            this.panelDevice.Name = "panelDevice";
            this.helpProviderMethodUI.SetShowHelp(this.panelDevice, ((bool)(resources.GetObject("panelDevice.ShowHelp"))));
            // 
            // ultraLabelDevice
            // 
            resources.ApplyResources(this.ultraLabelDevice, "ultraLabelDevice");
            appearance34.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(appearance34, "appearance5");
            appearance34.ForceApplyResources = "";
            this.ultraLabelDevice.Appearance = appearance34;
            this.helpProviderMethodUI.SetHelpKeyword(this.ultraLabelDevice, resources.GetString("ultraLabelDevice.HelpKeyword"));
            this.helpProviderMethodUI.SetHelpNavigator(this.ultraLabelDevice, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("ultraLabelDevice.HelpNavigator"))));
            this.ultraLabelDevice.Name = "ultraLabelDevice";
            this.helpProviderMethodUI.SetShowHelp(this.ultraLabelDevice, ((bool)(resources.GetObject("ultraLabelDevice.ShowHelp"))));
            this.ultraLabelDevice.UseAppStyling = false;
            // 
            // ultraPictureBoxDevice
            // 
            resources.ApplyResources(this.ultraPictureBoxDevice, "ultraPictureBoxDevice");
            this.ultraPictureBoxDevice.BackColor = System.Drawing.Color.Transparent;
            this.ultraPictureBoxDevice.BorderShadowColor = System.Drawing.Color.Empty;
            this.helpProviderMethodUI.SetHelpKeyword(this.ultraPictureBoxDevice, resources.GetString("ultraPictureBoxDevice.HelpKeyword"));
            this.helpProviderMethodUI.SetHelpNavigator(this.ultraPictureBoxDevice, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("ultraPictureBoxDevice.HelpNavigator"))));
            this.ultraPictureBoxDevice.Image = ((object)(resources.GetObject("ultraPictureBoxDevice.Image")));
            this.ultraPictureBoxDevice.ImageTransparentColor = System.Drawing.Color.White;
            this.ultraPictureBoxDevice.Name = "ultraPictureBoxDevice";
            this.helpProviderMethodUI.SetShowHelp(this.ultraPictureBoxDevice, ((bool)(resources.GetObject("ultraPictureBoxDevice.ShowHelp"))));
            this.ultraPictureBoxDevice.UseAppStyling = false;
            // 
            // panelControls
            // 
            resources.ApplyResources(this.panelControls, "panelControls");
            this.panelControls.Controls.Add(this.ultraGroupBoxGeneral);
            this.panelControls.Controls.Add(this.ultraExplorerBar1);
            this.helpProviderMethodUI.SetHelpKeyword(this.panelControls, resources.GetString("panelControls.HelpKeyword"));
            this.helpProviderMethodUI.SetHelpNavigator(this.panelControls, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("panelControls.HelpNavigator"))));
            this.panelControls.Name = "panelControls";
            this.helpProviderMethodUI.SetShowHelp(this.panelControls, ((bool)(resources.GetObject("panelControls.ShowHelp"))));
            // 
            // ultraGroupBoxGeneral
            // 
            this.ultraGroupBoxGeneral.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.RoundedSolid;
            this.ultraGroupBoxGeneral.Controls.Add(this.ScrollPanel);
            resources.ApplyResources(this.ultraGroupBoxGeneral, "ultraGroupBoxGeneral");
            this.helpProviderMethodUI.SetHelpKeyword(this.ultraGroupBoxGeneral, resources.GetString("ultraGroupBoxGeneral.HelpKeyword"));
            this.helpProviderMethodUI.SetHelpNavigator(this.ultraGroupBoxGeneral, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("ultraGroupBoxGeneral.HelpNavigator"))));
            this.ultraGroupBoxGeneral.Name = "ultraGroupBoxGeneral";
            this.helpProviderMethodUI.SetShowHelp(this.ultraGroupBoxGeneral, ((bool)(resources.GetObject("ultraGroupBoxGeneral.ShowHelp"))));
            // 
            // ScrollPanel
            // 
            resources.ApplyResources(this.ScrollPanel, "ScrollPanel");
            this.ScrollPanel.BackColor = System.Drawing.Color.Transparent;
            this.ScrollPanel.Controls.Add(this.tableLayoutPanel1);
            this.ScrollPanel.Name = "ScrollPanel";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.ultraGroupBoxSampleFlushVolume, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.panelStopTimePostTime, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.ultraGroupBoxChipType, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.ultraGroupBoxChipValves, 0, 1);
            this.helpProviderMethodUI.SetHelpKeyword(this.tableLayoutPanel1, resources.GetString("tableLayoutPanel1.HelpKeyword"));
            this.helpProviderMethodUI.SetHelpNavigator(this.tableLayoutPanel1, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("tableLayoutPanel1.HelpNavigator"))));
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.helpProviderMethodUI.SetShowHelp(this.tableLayoutPanel1, ((bool)(resources.GetObject("tableLayoutPanel1.ShowHelp"))));
            // 
            // ultraGroupBoxSampleFlushVolume
            // 
            resources.ApplyResources(this.ultraGroupBoxSampleFlushVolume, "ultraGroupBoxSampleFlushVolume");
            this.ultraGroupBoxSampleFlushVolume.Controls.Add(this.ultraLabelSampleFlushVolumeUnit);
            this.ultraGroupBoxSampleFlushVolume.Controls.Add(this.tallalorNumericEditorSampleFlushVolume);
            this.ultraGroupBoxSampleFlushVolume.Controls.Add(this.ultraLabelInjectionpathVolume);
            this.helpProviderMethodUI.SetHelpKeyword(this.ultraGroupBoxSampleFlushVolume, resources.GetString("ultraGroupBoxSampleFlushVolume.HelpKeyword"));
            this.helpProviderMethodUI.SetHelpNavigator(this.ultraGroupBoxSampleFlushVolume, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("ultraGroupBoxSampleFlushVolume.HelpNavigator"))));
            this.ultraGroupBoxSampleFlushVolume.Name = "ultraGroupBoxSampleFlushVolume";
            this.helpProviderMethodUI.SetShowHelp(this.ultraGroupBoxSampleFlushVolume, ((bool)(resources.GetObject("ultraGroupBoxSampleFlushVolume.ShowHelp"))));
            // 
            // ultraLabelSampleFlushVolumeUnit
            // 
            resources.ApplyResources(appearance35, "appearance6");
            appearance35.ForceApplyResources = "";
            this.ultraLabelSampleFlushVolumeUnit.Appearance = appearance35;
            this.helpProviderMethodUI.SetHelpKeyword(this.ultraLabelSampleFlushVolumeUnit, resources.GetString("ultraLabelSampleFlushVolumeUnit.HelpKeyword"));
            this.helpProviderMethodUI.SetHelpNavigator(this.ultraLabelSampleFlushVolumeUnit, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("ultraLabelSampleFlushVolumeUnit.HelpNavigator"))));
            resources.ApplyResources(this.ultraLabelSampleFlushVolumeUnit, "ultraLabelSampleFlushVolumeUnit");
            this.ultraLabelSampleFlushVolumeUnit.Name = "ultraLabelSampleFlushVolumeUnit";
            this.helpProviderMethodUI.SetShowHelp(this.ultraLabelSampleFlushVolumeUnit, ((bool)(resources.GetObject("ultraLabelSampleFlushVolumeUnit.ShowHelp"))));
            // 
            // tallalorNumericEditorSampleFlushVolume
            // 
            this.tallalorNumericEditorSampleFlushVolume.ButtonsRight.Add(tallalorNumericEditorSampleFlushVolume_SpinButton);
            this.helpProviderMethodUI.SetHelpKeyword(this.tallalorNumericEditorSampleFlushVolume, resources.GetString("tallalorNumericEditorSampleFlushVolume.HelpKeyword"));
            this.helpProviderMethodUI.SetHelpNavigator(this.tallalorNumericEditorSampleFlushVolume, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("tallalorNumericEditorSampleFlushVolume.HelpNavigator"))));
            this.tallalorNumericEditorSampleFlushVolume.Increment = 0D;
            resources.ApplyResources(this.tallalorNumericEditorSampleFlushVolume, "tallalorNumericEditorSampleFlushVolume");
            this.tallalorNumericEditorSampleFlushVolume.Name = "tallalorNumericEditorSampleFlushVolume";
            this.tallalorNumericEditorSampleFlushVolume.PromptChar = ' ';
            this.helpProviderMethodUI.SetShowHelp(this.tallalorNumericEditorSampleFlushVolume, ((bool)(resources.GetObject("tallalorNumericEditorSampleFlushVolume.ShowHelp"))));
            // 
            // ultraLabelInjectionpathVolume
            // 
            resources.ApplyResources(appearance36, "appearance7");
            appearance36.ForceApplyResources = "";
            this.ultraLabelInjectionpathVolume.Appearance = appearance36;
            this.helpProviderMethodUI.SetHelpKeyword(this.ultraLabelInjectionpathVolume, resources.GetString("ultraLabelInjectionpathVolume.HelpKeyword"));
            this.helpProviderMethodUI.SetHelpNavigator(this.ultraLabelInjectionpathVolume, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("ultraLabelInjectionpathVolume.HelpNavigator"))));
            resources.ApplyResources(this.ultraLabelInjectionpathVolume, "ultraLabelInjectionpathVolume");
            this.ultraLabelInjectionpathVolume.Name = "ultraLabelInjectionpathVolume";
            this.helpProviderMethodUI.SetShowHelp(this.ultraLabelInjectionpathVolume, ((bool)(resources.GetObject("ultraLabelInjectionpathVolume.ShowHelp"))));
            // 
            // panelStopTimePostTime
            // 
            resources.ApplyResources(this.panelStopTimePostTime, "panelStopTimePostTime");
            this.panelStopTimePostTime.Controls.Add(this.stopTimeUserCtrl);
            this.panelStopTimePostTime.Controls.Add(this.postTimeUserCtrl);
            this.helpProviderMethodUI.SetHelpKeyword(this.panelStopTimePostTime, resources.GetString("panelStopTimePostTime.HelpKeyword"));
            this.helpProviderMethodUI.SetHelpNavigator(this.panelStopTimePostTime, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("panelStopTimePostTime.HelpNavigator"))));
            this.panelStopTimePostTime.MinimumSize = new System.Drawing.Size(412, 105);
            this.panelStopTimePostTime.Name = "panelStopTimePostTime";
            this.helpProviderMethodUI.SetShowHelp(this.panelStopTimePostTime, ((bool)(resources.GetObject("panelStopTimePostTime.ShowHelp"))));
            // 
            // stopTimeUserCtrl
            // 
            resources.ApplyResources(this.stopTimeUserCtrl, "stopTimeUserCtrl");
            this.stopTimeUserCtrl.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.stopTimeUserCtrl.BackColor = System.Drawing.SystemColors.Control;
            this.helpProviderMethodUI.SetHelpKeyword(this.stopTimeUserCtrl, resources.GetString("stopTimeUserCtrl.HelpKeyword"));
            this.helpProviderMethodUI.SetHelpNavigator(this.stopTimeUserCtrl, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("stopTimeUserCtrl.HelpNavigator"))));
            this.stopTimeUserCtrl.MinimumSize = new System.Drawing.Size(204, 105);
            this.stopTimeUserCtrl.Name = "stopTimeUserCtrl";
            this.helpProviderMethodUI.SetShowHelp(this.stopTimeUserCtrl, ((bool)(resources.GetObject("stopTimeUserCtrl.ShowHelp"))));
            // 
            // postTimeUserCtrl
            // 
            resources.ApplyResources(this.postTimeUserCtrl, "postTimeUserCtrl");
            this.postTimeUserCtrl.BackColor = System.Drawing.SystemColors.Control;
            this.helpProviderMethodUI.SetHelpKeyword(this.postTimeUserCtrl, resources.GetString("postTimeUserCtrl.HelpKeyword"));
            this.helpProviderMethodUI.SetHelpNavigator(this.postTimeUserCtrl, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("postTimeUserCtrl.HelpNavigator"))));
            this.postTimeUserCtrl.MinimumSize = new System.Drawing.Size(204, 105);
            this.postTimeUserCtrl.Name = "postTimeUserCtrl";
            this.helpProviderMethodUI.SetShowHelp(this.postTimeUserCtrl, ((bool)(resources.GetObject("postTimeUserCtrl.ShowHelp"))));
            // 
            // ultraGroupBoxChipType
            // 
            resources.ApplyResources(this.ultraGroupBoxChipType, "ultraGroupBoxChipType");
            this.ultraGroupBoxChipType.Controls.Add(this.ultraLabelChipId);
            this.helpProviderMethodUI.SetHelpKeyword(this.ultraGroupBoxChipType, resources.GetString("ultraGroupBoxChipType.HelpKeyword"));
            this.helpProviderMethodUI.SetHelpNavigator(this.ultraGroupBoxChipType, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("ultraGroupBoxChipType.HelpNavigator"))));
            this.ultraGroupBoxChipType.Name = "ultraGroupBoxChipType";
            this.helpProviderMethodUI.SetShowHelp(this.ultraGroupBoxChipType, ((bool)(resources.GetObject("ultraGroupBoxChipType.ShowHelp"))));
            // 
            // ultraLabelChipId
            // 
            resources.ApplyResources(this.ultraLabelChipId, "ultraLabelChipId");
            resources.ApplyResources(appearance37, "appearance8");
            appearance37.ForceApplyResources = "";
            this.ultraLabelChipId.Appearance = appearance37;
            this.helpProviderMethodUI.SetHelpKeyword(this.ultraLabelChipId, resources.GetString("ultraLabelChipId.HelpKeyword"));
            this.helpProviderMethodUI.SetHelpNavigator(this.ultraLabelChipId, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("ultraLabelChipId.HelpNavigator"))));
            this.ultraLabelChipId.Name = "ultraLabelChipId";
            this.helpProviderMethodUI.SetShowHelp(this.ultraLabelChipId, ((bool)(resources.GetObject("ultraLabelChipId.ShowHelp"))));
            // 
            // ultraGroupBoxChipValves
            // 
            this.ultraGroupBoxChipValves.Controls.Add(this.ultraLabelInnerValvePosition);
            this.ultraGroupBoxChipValves.Controls.Add(this.ultraLabelOuterValvePosition);
            this.ultraGroupBoxChipValves.Controls.Add(this.ultraComboInnerValvePosition);
            this.ultraGroupBoxChipValves.Controls.Add(this.ultraComboOuterValvePosition);
            appearance38.BackGradientStyle = Infragistics.Win.GradientStyle.None;
            this.ultraGroupBoxChipValves.HeaderAppearance = appearance38;
            this.helpProviderMethodUI.SetHelpKeyword(this.ultraGroupBoxChipValves, resources.GetString("ultraGroupBoxChipValves.HelpKeyword"));
            this.helpProviderMethodUI.SetHelpNavigator(this.ultraGroupBoxChipValves, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("ultraGroupBoxChipValves.HelpNavigator"))));
            resources.ApplyResources(this.ultraGroupBoxChipValves, "ultraGroupBoxChipValves");
            this.ultraGroupBoxChipValves.Name = "ultraGroupBoxChipValves";
            this.helpProviderMethodUI.SetShowHelp(this.ultraGroupBoxChipValves, ((bool)(resources.GetObject("ultraGroupBoxChipValves.ShowHelp"))));
            // 
            // ultraLabelInnerValvePosition
            // 
            resources.ApplyResources(appearance39, "appearance9");
            appearance39.ForceApplyResources = "";
            this.ultraLabelInnerValvePosition.Appearance = appearance39;
            this.helpProviderMethodUI.SetHelpKeyword(this.ultraLabelInnerValvePosition, resources.GetString("ultraLabelInnerValvePosition.HelpKeyword"));
            this.helpProviderMethodUI.SetHelpNavigator(this.ultraLabelInnerValvePosition, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("ultraLabelInnerValvePosition.HelpNavigator"))));
            resources.ApplyResources(this.ultraLabelInnerValvePosition, "ultraLabelInnerValvePosition");
            this.ultraLabelInnerValvePosition.Name = "ultraLabelInnerValvePosition";
            this.helpProviderMethodUI.SetShowHelp(this.ultraLabelInnerValvePosition, ((bool)(resources.GetObject("ultraLabelInnerValvePosition.ShowHelp"))));
            // 
            // ultraLabelOuterValvePosition
            // 
            resources.ApplyResources(appearance40, "appearance10");
            appearance40.ForceApplyResources = "";
            this.ultraLabelOuterValvePosition.Appearance = appearance40;
            this.helpProviderMethodUI.SetHelpKeyword(this.ultraLabelOuterValvePosition, resources.GetString("ultraLabelOuterValvePosition.HelpKeyword"));
            this.helpProviderMethodUI.SetHelpNavigator(this.ultraLabelOuterValvePosition, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("ultraLabelOuterValvePosition.HelpNavigator"))));
            resources.ApplyResources(this.ultraLabelOuterValvePosition, "ultraLabelOuterValvePosition");
            this.ultraLabelOuterValvePosition.Name = "ultraLabelOuterValvePosition";
            this.helpProviderMethodUI.SetShowHelp(this.ultraLabelOuterValvePosition, ((bool)(resources.GetObject("ultraLabelOuterValvePosition.ShowHelp"))));
            // 
            // ultraComboInnerValvePosition
            // 
            this.ultraComboInnerValvePosition.AllowNull = Infragistics.Win.DefaultableBoolean.True;
            appearance41.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance41.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance41.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance41.BorderColor = System.Drawing.SystemColors.Window;
            this.ultraComboInnerValvePosition.DisplayLayout.GroupByBox.Appearance = appearance41;
            appearance42.ForeColor = System.Drawing.SystemColors.GrayText;
            this.ultraComboInnerValvePosition.DisplayLayout.GroupByBox.BandLabelAppearance = appearance42;
            this.ultraComboInnerValvePosition.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance43.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance43.BackColor2 = System.Drawing.SystemColors.Control;
            appearance43.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance43.ForeColor = System.Drawing.SystemColors.GrayText;
            this.ultraComboInnerValvePosition.DisplayLayout.GroupByBox.PromptAppearance = appearance43;
            appearance44.BackColor = System.Drawing.SystemColors.Window;
            appearance44.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ultraComboInnerValvePosition.DisplayLayout.Override.ActiveCellAppearance = appearance44;
            appearance45.BackColor = System.Drawing.SystemColors.Highlight;
            appearance45.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.ultraComboInnerValvePosition.DisplayLayout.Override.ActiveRowAppearance = appearance45;
            this.ultraComboInnerValvePosition.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.ultraComboInnerValvePosition.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance46.BackColor = System.Drawing.SystemColors.Window;
            this.ultraComboInnerValvePosition.DisplayLayout.Override.CardAreaAppearance = appearance46;
            appearance47.BorderColor = System.Drawing.Color.Silver;
            appearance47.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.ultraComboInnerValvePosition.DisplayLayout.Override.CellAppearance = appearance47;
            this.ultraComboInnerValvePosition.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.ultraComboInnerValvePosition.DisplayLayout.Override.CellPadding = 0;
            appearance48.BackColor = System.Drawing.SystemColors.Control;
            appearance48.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance48.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance48.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance48.BorderColor = System.Drawing.SystemColors.Window;
            this.ultraComboInnerValvePosition.DisplayLayout.Override.GroupByRowAppearance = appearance48;
            resources.ApplyResources(appearance49, "appearance19");
            appearance49.ForceApplyResources = "";
            this.ultraComboInnerValvePosition.DisplayLayout.Override.HeaderAppearance = appearance49;
            this.ultraComboInnerValvePosition.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.ultraComboInnerValvePosition.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance50.BackColor = System.Drawing.SystemColors.Window;
            appearance50.BorderColor = System.Drawing.Color.Silver;
            this.ultraComboInnerValvePosition.DisplayLayout.Override.RowAppearance = appearance50;
            this.ultraComboInnerValvePosition.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
            appearance51.BackColor = System.Drawing.SystemColors.ControlLight;
            this.ultraComboInnerValvePosition.DisplayLayout.Override.TemplateAddRowAppearance = appearance51;
            this.ultraComboInnerValvePosition.DisplayLayout.Scrollbars = Infragistics.Win.UltraWinGrid.Scrollbars.Both;
            this.ultraComboInnerValvePosition.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
            this.helpProviderMethodUI.SetHelpKeyword(this.ultraComboInnerValvePosition, resources.GetString("ultraComboInnerValvePosition.HelpKeyword"));
            this.helpProviderMethodUI.SetHelpNavigator(this.ultraComboInnerValvePosition, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("ultraComboInnerValvePosition.HelpNavigator"))));
            this.ultraComboInnerValvePosition.LimitToList = true;
            resources.ApplyResources(this.ultraComboInnerValvePosition, "ultraComboInnerValvePosition");
            this.ultraComboInnerValvePosition.MaxDropDownItems = 99;
            this.ultraComboInnerValvePosition.Name = "ultraComboInnerValvePosition";
            this.ultraComboInnerValvePosition.NullText = "this should not be visible";
            this.helpProviderMethodUI.SetShowHelp(this.ultraComboInnerValvePosition, ((bool)(resources.GetObject("ultraComboInnerValvePosition.ShowHelp"))));
            // 
            // ultraComboOuterValvePosition
            // 
            appearance1.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance1.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance1.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance1.BorderColor = System.Drawing.SystemColors.Window;
            this.ultraComboOuterValvePosition.DisplayLayout.GroupByBox.Appearance = appearance1;
            appearance2.ForeColor = System.Drawing.SystemColors.GrayText;
            this.ultraComboOuterValvePosition.DisplayLayout.GroupByBox.BandLabelAppearance = appearance2;
            this.ultraComboOuterValvePosition.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance3.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance3.BackColor2 = System.Drawing.SystemColors.Control;
            appearance3.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
            this.ultraComboOuterValvePosition.DisplayLayout.GroupByBox.PromptAppearance = appearance3;
            appearance4.BackColor = System.Drawing.SystemColors.Window;
            appearance4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ultraComboOuterValvePosition.DisplayLayout.Override.ActiveCellAppearance = appearance4;
            appearance5.BackColor = System.Drawing.SystemColors.Highlight;
            appearance5.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.ultraComboOuterValvePosition.DisplayLayout.Override.ActiveRowAppearance = appearance5;
            this.ultraComboOuterValvePosition.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.ultraComboOuterValvePosition.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance6.BackColor = System.Drawing.SystemColors.Window;
            this.ultraComboOuterValvePosition.DisplayLayout.Override.CardAreaAppearance = appearance6;
            appearance7.BorderColor = System.Drawing.Color.Silver;
            appearance7.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.ultraComboOuterValvePosition.DisplayLayout.Override.CellAppearance = appearance7;
            this.ultraComboOuterValvePosition.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.ultraComboOuterValvePosition.DisplayLayout.Override.CellPadding = 0;
            appearance8.BackColor = System.Drawing.SystemColors.Control;
            appearance8.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance8.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance8.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance8.BorderColor = System.Drawing.SystemColors.Window;
            this.ultraComboOuterValvePosition.DisplayLayout.Override.GroupByRowAppearance = appearance8;
            resources.ApplyResources(appearance9, "appearance30");
            appearance9.ForceApplyResources = "";
            this.ultraComboOuterValvePosition.DisplayLayout.Override.HeaderAppearance = appearance9;
            this.ultraComboOuterValvePosition.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.ultraComboOuterValvePosition.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance10.BackColor = System.Drawing.SystemColors.Window;
            appearance10.BorderColor = System.Drawing.Color.Silver;
            this.ultraComboOuterValvePosition.DisplayLayout.Override.RowAppearance = appearance10;
            this.ultraComboOuterValvePosition.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
            appearance11.BackColor = System.Drawing.SystemColors.ControlLight;
            this.ultraComboOuterValvePosition.DisplayLayout.Override.TemplateAddRowAppearance = appearance11;
            this.ultraComboOuterValvePosition.DisplayLayout.Scrollbars = Infragistics.Win.UltraWinGrid.Scrollbars.Both;
            this.ultraComboOuterValvePosition.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
            this.helpProviderMethodUI.SetHelpKeyword(this.ultraComboOuterValvePosition, resources.GetString("ultraComboOuterValvePosition.HelpKeyword"));
            this.helpProviderMethodUI.SetHelpNavigator(this.ultraComboOuterValvePosition, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("ultraComboOuterValvePosition.HelpNavigator"))));
            this.ultraComboOuterValvePosition.LimitToList = true;
            resources.ApplyResources(this.ultraComboOuterValvePosition, "ultraComboOuterValvePosition");
            this.ultraComboOuterValvePosition.MaxDropDownItems = 99;
            this.ultraComboOuterValvePosition.Name = "ultraComboOuterValvePosition";
            this.helpProviderMethodUI.SetShowHelp(this.ultraComboOuterValvePosition, ((bool)(resources.GetObject("ultraComboOuterValvePosition.ShowHelp"))));
            // 
            // ultraExplorerBar1
            // 
            resources.ApplyResources(this.ultraExplorerBar1, "ultraExplorerBar1");
            this.ultraExplorerBar1.AnimationEnabled = false;
            this.ultraExplorerBar1.AnimationSpeed = Infragistics.Win.UltraWinExplorerBar.AnimationSpeed.Medium;
            resources.ApplyResources(appearance12, "appearance34");
            resources.ApplyResources(appearance12.FontData, "appearance34.FontData");
            appearance12.ForceApplyResources = "FontData|";
            this.ultraExplorerBar1.Appearance = appearance12;
            this.ultraExplorerBar1.Controls.Add(this.ultraExplorerBarContainerControl1);
            this.ultraExplorerBar1.Controls.Add(this.ultraExplorerBarContainerControl2);
            this.ultraExplorerBar1.Controls.Add(this.ultraExplorerBarContainerControl3);
            Advanced.Container = this.ultraExplorerBarContainerControl2;
            Advanced.Key = "Advanced";
            resources.ApplyResources(Advanced, "ultraExplorerBarGroup1");
            Advanced.ForceApplyResources = "";
            Timetable.Container = this.ultraExplorerBarContainerControl1;
            Timetable.Key = "Timetable";
            resources.ApplyResources(Timetable, "ultraExplorerBarGroup2");
            Timetable.ForceApplyResources = "";
            ExternalContacts.Container = this.ultraExplorerBarContainerControl3;
            ExternalContacts.Key = "ExternalContacts";
            resources.ApplyResources(ExternalContacts, "ultraExplorerBarGroup3");
            ExternalContacts.ForceApplyResources = "";
            this.ultraExplorerBar1.Groups.AddRange(new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup[] {
            Advanced,
            Timetable,
            ExternalContacts});
            this.ultraExplorerBar1.GroupSettings.Style = Infragistics.Win.UltraWinExplorerBar.GroupStyle.Office2007;
            this.helpProviderMethodUI.SetHelpKeyword(this.ultraExplorerBar1, resources.GetString("ultraExplorerBar1.HelpKeyword"));
            this.helpProviderMethodUI.SetHelpNavigator(this.ultraExplorerBar1, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("ultraExplorerBar1.HelpNavigator"))));
            this.ultraExplorerBar1.Name = "ultraExplorerBar1";
            this.ultraExplorerBar1.ShowDefaultContextMenu = false;
            this.helpProviderMethodUI.SetShowHelp(this.ultraExplorerBar1, ((bool)(resources.GetObject("ultraExplorerBar1.ShowHelp"))));
            this.ultraExplorerBar1.Style = Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarStyle.ExplorerBar;
            // 
            // helpProviderMethodUI
            // 
            resources.ApplyResources(this.helpProviderMethodUI, "helpProviderMethodUI");
            // 
            // ultraLabelCarryOverReductionTimeValue
            // 
            resources.ApplyResources(this.ultraLabelCarryOverReductionTimeValue, "ultraLabelCarryOverReductionTimeValue");
            this.helpProviderMethodUI.SetHelpKeyword(this.ultraLabelCarryOverReductionTimeValue, resources.GetString("ultraLabelCarryOverReductionTimeValue.HelpKeyword"));
            this.helpProviderMethodUI.SetHelpNavigator(this.ultraLabelCarryOverReductionTimeValue, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("ultraLabelCarryOverReductionTimeValue.HelpNavigator"))));
            this.ultraLabelCarryOverReductionTimeValue.Name = "ultraLabelCarryOverReductionTimeValue";
            this.helpProviderMethodUI.SetShowHelp(this.ultraLabelCarryOverReductionTimeValue, ((bool)(resources.GetObject("ultraLabelCarryOverReductionTimeValue.ShowHelp"))));
            // 
            // MethodUI
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.panelControls);
            this.Controls.Add(this.panelDevice);
            this.Name = "MethodUI";
            this.helpProviderMethodUI.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.ultraExplorerBarContainerControl2.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBoxGradientDelayReduction)).EndInit();
            this.ultraGroupBoxGradientDelayReduction.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraCheckEditorUseGradientDelayReduction)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBoxCarryOverReduction)).EndInit();
            this.ultraGroupBoxCarryOverReduction.ResumeLayout(false);
            this.ultraGroupBoxCarryOverReduction.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditorWashCycles)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBoxSolventB)).EndInit();
            this.ultraGroupBoxSolventB.ResumeLayout(false);
            this.ultraGroupBoxSolventB.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tallalorNumericEditorSolventBPercentage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraOptionSetChannelB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraCheckEditorEnableCarryOverReduction)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBoxSolventA)).EndInit();
            this.ultraGroupBoxSolventA.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraOptionSetChannelA)).EndInit();
            this.ultraExplorerBarContainerControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.timeTableUserCtrl1)).EndInit();
            this.ultraExplorerBarContainerControl3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.externalContacts1)).EndInit();
            this.panelDevice.ResumeLayout(false);
            this.panelControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBoxGeneral)).EndInit();
            this.ultraGroupBoxGeneral.ResumeLayout(false);
            this.ScrollPanel.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBoxSampleFlushVolume)).EndInit();
            this.ultraGroupBoxSampleFlushVolume.ResumeLayout(false);
            this.ultraGroupBoxSampleFlushVolume.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tallalorNumericEditorSampleFlushVolume)).EndInit();
            this.panelStopTimePostTime.ResumeLayout(false);
            this.panelStopTimePostTime.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.stopTimeUserCtrl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.postTimeUserCtrl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBoxChipType)).EndInit();
            this.ultraGroupBoxChipType.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBoxChipValves)).EndInit();
            this.ultraGroupBoxChipValves.ResumeLayout(false);
            this.ultraGroupBoxChipValves.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraComboInnerValvePosition)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraComboOuterValvePosition)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraExplorerBar1)).EndInit();
            this.ultraExplorerBar1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panelDevice;
        private Infragistics.Win.Misc.UltraLabel ultraLabelDevice;
        private Infragistics.Win.UltraWinEditors.UltraPictureBox ultraPictureBoxDevice;
        private System.Windows.Forms.Panel panelControls;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBoxGeneral;
        private UIControls.StopTimeUserCtrl stopTimeUserCtrl;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBoxChipValves;
        private Infragistics.Win.Misc.UltraLabel ultraLabelOuterValvePosition;
        private Infragistics.Win.Misc.UltraLabel ultraLabelInnerValvePosition;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBoxSolventA;
        private Infragistics.Win.UltraWinEditors.UltraOptionSet ultraOptionSetChannelA;
        private UIControls.TallalorNumericEditor ultraNumericEditorWashCycles;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor ultraCheckEditorEnableCarryOverReduction;
        private UIControls.TimeTableUserCtrl timeTableUserCtrl1;
        private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar ultraExplorerBar1;
        private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl ultraExplorerBarContainerControl1;
        private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl ultraExplorerBarContainerControl2;
        private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl ultraExplorerBarContainerControl3;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private UIControls.PostTimeUserCtrl postTimeUserCtrl;
        private System.Windows.Forms.Panel panelStopTimePostTime;
        private Infragistics.Win.UltraWinGrid.UltraCombo ultraComboOuterValvePosition;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBoxCarryOverReduction;
        private UIControls.ExternalContacts externalContacts1;
        private System.Windows.Forms.HelpProvider helpProviderMethodUI;
        private Infragistics.Win.UltraWinGrid.UltraCombo ultraComboInnerValvePosition;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBoxChipType;
        private Infragistics.Win.Misc.UltraLabel ultraLabelChipId;
        private Infragistics.Win.Misc.UltraLabel ultraLabelNumberOfWashCycles;
        private Infragistics.Win.Misc.UltraLabel ultraLabelSolventAPercentageUnit;
        private Infragistics.Win.Misc.UltraLabel ultraLabelSolventAPercentage;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBoxSolventB;
        private Infragistics.Win.UltraWinEditors.UltraOptionSet ultraOptionSetChannelB;
        private Infragistics.Win.Misc.UltraLabel ultraLabelSolventBPercentageUnit;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBoxGradientDelayReduction;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor ultraCheckEditorUseGradientDelayReduction;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBoxSampleFlushVolume;
        private UIControls.TallalorNumericEditor tallalorNumericEditorSampleFlushVolume;
        private Infragistics.Win.Misc.UltraLabel ultraLabelInjectionpathVolume;
        private Infragistics.Win.Misc.UltraLabel ultraLabelSampleFlushVolumeUnit;
        private UIControls.TallalorNumericEditor tallalorNumericEditorSolventBPercentage;
        private System.Windows.Forms.Panel ScrollPanel;
        private Infragistics.Win.Misc.UltraLabel ultraLabelCarryOverReductionTimeText;
        private Infragistics.Win.Misc.UltraLabel ultraLabelCarryOverReductionTimeValue;
    }
}
