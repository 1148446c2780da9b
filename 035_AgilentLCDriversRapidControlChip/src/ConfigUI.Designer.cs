using System;
using System.Windows.Forms;

namespace Agilent.LCDrivers.RapidControl.ChipCube
{
	public partial class ConfigUI
	{
		private System.ComponentModel.IContainer components;
		private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
		private Infragistics.Win.UltraWinEditors.UltraComboEditor ultraComboTypeID;
		private Infragistics.Win.Misc.UltraLabel ultraLabelTypeID;
		private Infragistics.Win.Misc.UltraLabel ultraLabelSerialNumber;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor ultraTextEditorSerialNumber;
		private Infragistics.Win.Misc.UltraLabel ultraLabelDeviceName;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor ultraTextEditorDeviceName;
		private Infragistics.Win.Misc.UltraGroupBox ultraGroupBoxOptions;
		private Infragistics.Win.Misc.UltraGroupBox ultraGroupBoxCommunication;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor ultraCheckEditorExternalContacts;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor ultraTextEditorFirmwareRevision;
		private Infragistics.Win.Misc.UltraLabel ultraLabelFirmwareRevision;
		private Infragistics.Win.Misc.UltraButton ultraButtonConnectionSettings;
		private System.Windows.Forms.HelpProvider helpProviderConfigUI;
		private Agilent.LCDrivers.RapidControl.UIControls.TallalorNumericEditor tallalorNumericEditorInjectionPathVolume;
		private Infragistics.Win.Misc.UltraLabel ultraLabelInjectionPathVolume;
		private Infragistics.Win.Misc.UltraLabel ultraLabelInjectionPathVolumeUnit;
		private Infragistics.Win.Misc.UltraButton ultraButtonExtendedSolventTypes;
		private Infragistics.Win.Misc.UltraGroupBox ultraGroupBoxLinkedPumps;
		private Infragistics.Win.UltraWinEditors.UltraComboEditor ultraComboEditorAnalyticalChipCube;
		private Infragistics.Win.Misc.UltraLabel ultraLabelAnalyticalChipCube;
		private Infragistics.Win.UltraWinEditors.UltraComboEditor ultraComboEditorTrappingChipCube;
		private Infragistics.Win.Misc.UltraLabel ultraLabelTrappingChipCube;

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Agilent.LCDrivers.RapidControl.ChipCube.ConfigUI));
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinEditors.SpinEditorButton spinEditorButton1 = new Infragistics.Win.UltraWinEditors.SpinEditorButton();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
			this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
			this.ultraGroupBoxLinkedPumps = new Infragistics.Win.Misc.UltraGroupBox();
			this.ultraComboEditorAnalyticalChipCube = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
			this.ultraLabelAnalyticalChipCube = new Infragistics.Win.Misc.UltraLabel();
			this.ultraComboEditorTrappingChipCube = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
			this.ultraLabelTrappingChipCube = new Infragistics.Win.Misc.UltraLabel();
			this.ultraButtonExtendedSolventTypes = new Infragistics.Win.Misc.UltraButton();
			this.ultraGroupBoxOptions = new Infragistics.Win.Misc.UltraGroupBox();
			this.ultraCheckEditorExternalContacts = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.tallalorNumericEditorInjectionPathVolume = new Agilent.LCDrivers.RapidControl.UIControls.TallalorNumericEditor();
			this.ultraLabelInjectionPathVolumeUnit = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabelInjectionPathVolume = new Infragistics.Win.Misc.UltraLabel();
			this.ultraGroupBoxCommunication = new Infragistics.Win.Misc.UltraGroupBox();
			this.ultraButtonConnectionSettings = new Infragistics.Win.Misc.UltraButton();
			this.ultraTextEditorFirmwareRevision = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.ultraLabelFirmwareRevision = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabelDeviceName = new Infragistics.Win.Misc.UltraLabel();
			this.ultraComboTypeID = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
			this.ultraTextEditorDeviceName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.ultraLabelTypeID = new Infragistics.Win.Misc.UltraLabel();
			this.ultraTextEditorSerialNumber = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.ultraLabelSerialNumber = new Infragistics.Win.Misc.UltraLabel();
			this.helpProviderConfigUI = new System.Windows.Forms.HelpProvider();
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
			this.ultraGroupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBoxLinkedPumps)).BeginInit();
			this.ultraGroupBoxLinkedPumps.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ultraComboEditorAnalyticalChipCube)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraComboEditorTrappingChipCube)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBoxOptions)).BeginInit();
			this.ultraGroupBoxOptions.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.tallalorNumericEditorInjectionPathVolume)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBoxCommunication)).BeginInit();
			this.ultraGroupBoxCommunication.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ultraTextEditorFirmwareRevision)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraComboTypeID)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraTextEditorDeviceName)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraTextEditorSerialNumber)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// ultraGroupBox1
			// 
			this.ultraGroupBox1.Controls.Add(this.ultraGroupBoxLinkedPumps);
			this.ultraGroupBox1.Controls.Add(this.ultraButtonExtendedSolventTypes);
			this.ultraGroupBox1.Controls.Add(this.ultraGroupBoxOptions);
			this.ultraGroupBox1.Controls.Add(this.ultraGroupBoxCommunication);
			resources.ApplyResources(this.ultraGroupBox1, "ultraGroupBox1");
			this.helpProviderConfigUI.SetHelpKeyword(this.ultraGroupBox1, resources.GetString("ultraGroupBox1.HelpKeyword"));
			this.helpProviderConfigUI.SetHelpNavigator(this.ultraGroupBox1, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("ultraGroupBox1.HelpNavigator"))));
			this.ultraGroupBox1.Name = "ultraGroupBox1";
			this.helpProviderConfigUI.SetShowHelp(this.ultraGroupBox1, ((bool)(resources.GetObject("ultraGroupBox1.ShowHelp"))));
			// 
			// ultraGroupBoxLinkedPumps
			// 
			resources.ApplyResources(this.ultraGroupBoxLinkedPumps, "ultraGroupBoxLinkedPumps");
			this.ultraGroupBoxLinkedPumps.Controls.Add(this.ultraComboEditorAnalyticalChipCube);
			this.ultraGroupBoxLinkedPumps.Controls.Add(this.ultraLabelAnalyticalChipCube);
			this.ultraGroupBoxLinkedPumps.Controls.Add(this.ultraComboEditorTrappingChipCube);
			this.ultraGroupBoxLinkedPumps.Controls.Add(this.ultraLabelTrappingChipCube);
			this.helpProviderConfigUI.SetHelpKeyword(this.ultraGroupBoxLinkedPumps, resources.GetString("ultraGroupBoxLinkedPumps.HelpKeyword"));
			this.helpProviderConfigUI.SetHelpNavigator(this.ultraGroupBoxLinkedPumps, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("ultraGroupBoxLinkedPumps.HelpNavigator"))));
			this.ultraGroupBoxLinkedPumps.Name = "ultraGroupBoxLinkedPumps";
			this.helpProviderConfigUI.SetShowHelp(this.ultraGroupBoxLinkedPumps, ((bool)(resources.GetObject("ultraGroupBoxLinkedPumps.ShowHelp"))));
			// 
			// ultraComboEditorAnalyticalChipCube
			// 
			resources.ApplyResources(this.ultraComboEditorAnalyticalChipCube, "ultraComboEditorAnalyticalChipCube");
			this.helpProviderConfigUI.SetHelpKeyword(this.ultraComboEditorAnalyticalChipCube, resources.GetString("ultraComboEditorAnalyticalChipCube.HelpKeyword"));
			this.helpProviderConfigUI.SetHelpNavigator(this.ultraComboEditorAnalyticalChipCube, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("ultraComboEditorAnalyticalChipCube.HelpNavigator"))));
			this.ultraComboEditorAnalyticalChipCube.MaxDropDownItems = 99;
			this.ultraComboEditorAnalyticalChipCube.Name = "ultraComboEditorAnalyticalChipCube";
			this.helpProviderConfigUI.SetShowHelp(this.ultraComboEditorAnalyticalChipCube, ((bool)(resources.GetObject("ultraComboEditorAnalyticalChipCube.ShowHelp"))));
			// 
			// ultraLabelAnalyticalChipCube
			// 
			resources.ApplyResources(this.ultraLabelAnalyticalChipCube, "ultraLabelAnalyticalChipCube");
			resources.ApplyResources(appearance1, "appearance9");
			this.ultraLabelAnalyticalChipCube.Appearance = appearance1;
			this.helpProviderConfigUI.SetHelpKeyword(this.ultraLabelAnalyticalChipCube, resources.GetString("ultraLabelAnalyticalChipCube.HelpKeyword"));
			this.helpProviderConfigUI.SetHelpNavigator(this.ultraLabelAnalyticalChipCube, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("ultraLabelAnalyticalChipCube.HelpNavigator"))));
			this.ultraLabelAnalyticalChipCube.Name = "ultraLabelAnalyticalChipCube";
			this.helpProviderConfigUI.SetShowHelp(this.ultraLabelAnalyticalChipCube, ((bool)(resources.GetObject("ultraLabelAnalyticalChipCube.ShowHelp"))));
			// 
			// ultraComboEditorTrappingChipCube
			// 
			resources.ApplyResources(this.ultraComboEditorTrappingChipCube, "ultraComboEditorTrappingChipCube");
			this.helpProviderConfigUI.SetHelpKeyword(this.ultraComboEditorTrappingChipCube, resources.GetString("ultraComboEditorTrappingChipCube.HelpKeyword"));
			this.helpProviderConfigUI.SetHelpNavigator(this.ultraComboEditorTrappingChipCube, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("ultraComboEditorTrappingChipCube.HelpNavigator"))));
			this.ultraComboEditorTrappingChipCube.MaxDropDownItems = 99;
			this.ultraComboEditorTrappingChipCube.Name = "ultraComboEditorTrappingChipCube";
			this.helpProviderConfigUI.SetShowHelp(this.ultraComboEditorTrappingChipCube, ((bool)(resources.GetObject("ultraComboEditorTrappingChipCube.ShowHelp"))));
			// 
			// ultraLabelTrappingChipCube
			// 
			resources.ApplyResources(this.ultraLabelTrappingChipCube, "ultraLabelTrappingChipCube");
			resources.ApplyResources(appearance2, "appearance10");
			this.ultraLabelTrappingChipCube.Appearance = appearance2;
			this.helpProviderConfigUI.SetHelpKeyword(this.ultraLabelTrappingChipCube, resources.GetString("ultraLabelTrappingChipCube.HelpKeyword"));
			this.helpProviderConfigUI.SetHelpNavigator(this.ultraLabelTrappingChipCube, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("ultraLabelTrappingChipCube.HelpNavigator"))));
			this.ultraLabelTrappingChipCube.Name = "ultraLabelTrappingChipCube";
			this.helpProviderConfigUI.SetShowHelp(this.ultraLabelTrappingChipCube, ((bool)(resources.GetObject("ultraLabelTrappingChipCube.ShowHelp"))));
			// 
			// ultraButtonExtendedSolventTypes
			// 
			resources.ApplyResources(this.ultraButtonExtendedSolventTypes, "ultraButtonExtendedSolventTypes");
			this.ultraButtonExtendedSolventTypes.ButtonStyle = Infragistics.Win.UIElementButtonStyle.ButtonSoft;
			this.helpProviderConfigUI.SetHelpKeyword(this.ultraButtonExtendedSolventTypes, resources.GetString("ultraButtonExtendedSolventTypes.HelpKeyword"));
			this.helpProviderConfigUI.SetHelpNavigator(this.ultraButtonExtendedSolventTypes, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("ultraButtonExtendedSolventTypes.HelpNavigator"))));
			this.ultraButtonExtendedSolventTypes.Name = "ultraButtonExtendedSolventTypes";
			this.helpProviderConfigUI.SetShowHelp(this.ultraButtonExtendedSolventTypes, ((bool)(resources.GetObject("ultraButtonExtendedSolventTypes.ShowHelp"))));
			this.ultraButtonExtendedSolventTypes.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
			this.ultraButtonExtendedSolventTypes.Click += new System.EventHandler(this.ultraButtonExtendedSolventTypes_Click);
			// 
			// ultraGroupBoxOptions
			// 
			resources.ApplyResources(this.ultraGroupBoxOptions, "ultraGroupBoxOptions");
			this.ultraGroupBoxOptions.Controls.Add(this.ultraCheckEditorExternalContacts);
			this.ultraGroupBoxOptions.Controls.Add(this.tallalorNumericEditorInjectionPathVolume);
			this.ultraGroupBoxOptions.Controls.Add(this.ultraLabelInjectionPathVolumeUnit);
			this.ultraGroupBoxOptions.Controls.Add(this.ultraLabelInjectionPathVolume);
			this.helpProviderConfigUI.SetHelpKeyword(this.ultraGroupBoxOptions, resources.GetString("ultraGroupBoxOptions.HelpKeyword"));
			this.helpProviderConfigUI.SetHelpNavigator(this.ultraGroupBoxOptions, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("ultraGroupBoxOptions.HelpNavigator"))));
			this.ultraGroupBoxOptions.Name = "ultraGroupBoxOptions";
			this.helpProviderConfigUI.SetShowHelp(this.ultraGroupBoxOptions, ((bool)(resources.GetObject("ultraGroupBoxOptions.ShowHelp"))));
			// 
			// ultraCheckEditorExternalContacts
			// 
			this.helpProviderConfigUI.SetHelpKeyword(this.ultraCheckEditorExternalContacts, resources.GetString("ultraCheckEditorExternalContacts.HelpKeyword"));
			this.helpProviderConfigUI.SetHelpNavigator(this.ultraCheckEditorExternalContacts, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("ultraCheckEditorExternalContacts.HelpNavigator"))));
			resources.ApplyResources(this.ultraCheckEditorExternalContacts, "ultraCheckEditorExternalContacts");
			this.ultraCheckEditorExternalContacts.Name = "ultraCheckEditorExternalContacts";
			this.helpProviderConfigUI.SetShowHelp(this.ultraCheckEditorExternalContacts, ((bool)(resources.GetObject("ultraCheckEditorExternalContacts.ShowHelp"))));
			// 
			// tallalorNumericEditorInjectionPathVolume
			// 
			resources.ApplyResources(this.tallalorNumericEditorInjectionPathVolume, "tallalorNumericEditorInjectionPathVolume");
			this.tallalorNumericEditorInjectionPathVolume.ButtonsRight.Add(spinEditorButton1);
			this.helpProviderConfigUI.SetHelpKeyword(this.tallalorNumericEditorInjectionPathVolume, resources.GetString("tallalorNumericEditorInjectionPathVolume.HelpKeyword"));
			this.helpProviderConfigUI.SetHelpNavigator(this.tallalorNumericEditorInjectionPathVolume, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("tallalorNumericEditorInjectionPathVolume.HelpNavigator"))));
			this.tallalorNumericEditorInjectionPathVolume.Increment = 0D;
			this.tallalorNumericEditorInjectionPathVolume.MaxValue = 10000;
			this.tallalorNumericEditorInjectionPathVolume.MinValue = 0;
			this.tallalorNumericEditorInjectionPathVolume.Name = "tallalorNumericEditorInjectionPathVolume";
			this.tallalorNumericEditorInjectionPathVolume.PromptChar = ' ';
			this.helpProviderConfigUI.SetShowHelp(this.tallalorNumericEditorInjectionPathVolume, ((bool)(resources.GetObject("tallalorNumericEditorInjectionPathVolume.ShowHelp"))));
			// 
			// ultraLabelInjectionPathVolumeUnit
			// 
			resources.ApplyResources(this.ultraLabelInjectionPathVolumeUnit, "ultraLabelInjectionPathVolumeUnit");
			resources.ApplyResources(appearance3, "appearance11");
			this.ultraLabelInjectionPathVolumeUnit.Appearance = appearance3;
			this.helpProviderConfigUI.SetHelpKeyword(this.ultraLabelInjectionPathVolumeUnit, resources.GetString("ultraLabelInjectionPathVolumeUnit.HelpKeyword"));
			this.helpProviderConfigUI.SetHelpNavigator(this.ultraLabelInjectionPathVolumeUnit, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("ultraLabelInjectionPathVolumeUnit.HelpNavigator"))));
			this.ultraLabelInjectionPathVolumeUnit.Name = "ultraLabelInjectionPathVolumeUnit";
			this.helpProviderConfigUI.SetShowHelp(this.ultraLabelInjectionPathVolumeUnit, ((bool)(resources.GetObject("ultraLabelInjectionPathVolumeUnit.ShowHelp"))));
			// 
			// ultraLabelInjectionPathVolume
			// 
			resources.ApplyResources(this.ultraLabelInjectionPathVolume, "ultraLabelInjectionPathVolume");
			resources.ApplyResources(appearance4, "appearance12");
			this.ultraLabelInjectionPathVolume.Appearance = appearance4;
			this.helpProviderConfigUI.SetHelpKeyword(this.ultraLabelInjectionPathVolume, resources.GetString("ultraLabelInjectionPathVolume.HelpKeyword"));
			this.helpProviderConfigUI.SetHelpNavigator(this.ultraLabelInjectionPathVolume, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("ultraLabelInjectionPathVolume.HelpNavigator"))));
			this.ultraLabelInjectionPathVolume.Name = "ultraLabelInjectionPathVolume";
			this.helpProviderConfigUI.SetShowHelp(this.ultraLabelInjectionPathVolume, ((bool)(resources.GetObject("ultraLabelInjectionPathVolume.ShowHelp"))));
			// 
			// ultraGroupBoxCommunication
			// 
			resources.ApplyResources(this.ultraGroupBoxCommunication, "ultraGroupBoxCommunication");
			this.ultraGroupBoxCommunication.Controls.Add(this.ultraButtonConnectionSettings);
			this.ultraGroupBoxCommunication.Controls.Add(this.ultraTextEditorFirmwareRevision);
			this.ultraGroupBoxCommunication.Controls.Add(this.ultraLabelFirmwareRevision);
			this.ultraGroupBoxCommunication.Controls.Add(this.ultraLabelDeviceName);
			this.ultraGroupBoxCommunication.Controls.Add(this.ultraComboTypeID);
			this.ultraGroupBoxCommunication.Controls.Add(this.ultraTextEditorDeviceName);
			this.ultraGroupBoxCommunication.Controls.Add(this.ultraLabelTypeID);
			this.ultraGroupBoxCommunication.Controls.Add(this.ultraTextEditorSerialNumber);
			this.ultraGroupBoxCommunication.Controls.Add(this.ultraLabelSerialNumber);
			this.helpProviderConfigUI.SetHelpKeyword(this.ultraGroupBoxCommunication, resources.GetString("ultraGroupBoxCommunication.HelpKeyword"));
			this.helpProviderConfigUI.SetHelpNavigator(this.ultraGroupBoxCommunication, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("ultraGroupBoxCommunication.HelpNavigator"))));
			this.ultraGroupBoxCommunication.Name = "ultraGroupBoxCommunication";
			this.helpProviderConfigUI.SetShowHelp(this.ultraGroupBoxCommunication, ((bool)(resources.GetObject("ultraGroupBoxCommunication.ShowHelp"))));
			// 
			// ultraButtonConnectionSettings
			// 
			resources.ApplyResources(this.ultraButtonConnectionSettings, "ultraButtonConnectionSettings");
			this.ultraButtonConnectionSettings.ButtonStyle = Infragistics.Win.UIElementButtonStyle.ButtonSoft;
			this.helpProviderConfigUI.SetHelpKeyword(this.ultraButtonConnectionSettings, resources.GetString("ultraButtonConnectionSettings.HelpKeyword"));
			this.helpProviderConfigUI.SetHelpNavigator(this.ultraButtonConnectionSettings, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("ultraButtonConnectionSettings.HelpNavigator"))));
			this.ultraButtonConnectionSettings.Name = "ultraButtonConnectionSettings";
			this.helpProviderConfigUI.SetShowHelp(this.ultraButtonConnectionSettings, ((bool)(resources.GetObject("ultraButtonConnectionSettings.ShowHelp"))));
			this.ultraButtonConnectionSettings.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
			// 
			// ultraTextEditorFirmwareRevision
			// 
			resources.ApplyResources(this.ultraTextEditorFirmwareRevision, "ultraTextEditorFirmwareRevision");
			this.helpProviderConfigUI.SetHelpKeyword(this.ultraTextEditorFirmwareRevision, resources.GetString("ultraTextEditorFirmwareRevision.HelpKeyword"));
			this.helpProviderConfigUI.SetHelpNavigator(this.ultraTextEditorFirmwareRevision, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("ultraTextEditorFirmwareRevision.HelpNavigator"))));
			this.ultraTextEditorFirmwareRevision.Name = "ultraTextEditorFirmwareRevision";
			this.ultraTextEditorFirmwareRevision.ReadOnly = true;
			this.helpProviderConfigUI.SetShowHelp(this.ultraTextEditorFirmwareRevision, ((bool)(resources.GetObject("ultraTextEditorFirmwareRevision.ShowHelp"))));
			// 
			// ultraLabelFirmwareRevision
			// 
			resources.ApplyResources(this.ultraLabelFirmwareRevision, "ultraLabelFirmwareRevision");
			resources.ApplyResources(appearance11, "appearance13");
			this.ultraLabelFirmwareRevision.Appearance = appearance11;
			this.helpProviderConfigUI.SetHelpKeyword(this.ultraLabelFirmwareRevision, resources.GetString("ultraLabelFirmwareRevision.HelpKeyword"));
			this.helpProviderConfigUI.SetHelpNavigator(this.ultraLabelFirmwareRevision, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("ultraLabelFirmwareRevision.HelpNavigator"))));
			this.ultraLabelFirmwareRevision.Name = "ultraLabelFirmwareRevision";
			this.helpProviderConfigUI.SetShowHelp(this.ultraLabelFirmwareRevision, ((bool)(resources.GetObject("ultraLabelFirmwareRevision.ShowHelp"))));
			// 
			// ultraLabelDeviceName
			// 
			resources.ApplyResources(this.ultraLabelDeviceName, "ultraLabelDeviceName");
			resources.ApplyResources(appearance12, "appearance14");
			this.ultraLabelDeviceName.Appearance = appearance12;
			this.helpProviderConfigUI.SetHelpKeyword(this.ultraLabelDeviceName, resources.GetString("ultraLabelDeviceName.HelpKeyword"));
			this.helpProviderConfigUI.SetHelpNavigator(this.ultraLabelDeviceName, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("ultraLabelDeviceName.HelpNavigator"))));
			this.ultraLabelDeviceName.Name = "ultraLabelDeviceName";
			this.helpProviderConfigUI.SetShowHelp(this.ultraLabelDeviceName, ((bool)(resources.GetObject("ultraLabelDeviceName.ShowHelp"))));
			// 
			// ultraComboTypeID
			// 
			resources.ApplyResources(this.ultraComboTypeID, "ultraComboTypeID");
			this.ultraComboTypeID.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
			this.helpProviderConfigUI.SetHelpKeyword(this.ultraComboTypeID, resources.GetString("ultraComboTypeID.HelpKeyword"));
			this.helpProviderConfigUI.SetHelpNavigator(this.ultraComboTypeID, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("ultraComboTypeID.HelpNavigator"))));
			this.ultraComboTypeID.MaxDropDownItems = 99;
			this.ultraComboTypeID.Name = "ultraComboTypeID";
			this.helpProviderConfigUI.SetShowHelp(this.ultraComboTypeID, ((bool)(resources.GetObject("ultraComboTypeID.ShowHelp"))));
			// 
			// ultraTextEditorDeviceName
			// 
			resources.ApplyResources(this.ultraTextEditorDeviceName, "ultraTextEditorDeviceName");
			this.helpProviderConfigUI.SetHelpKeyword(this.ultraTextEditorDeviceName, resources.GetString("ultraTextEditorDeviceName.HelpKeyword"));
			this.helpProviderConfigUI.SetHelpNavigator(this.ultraTextEditorDeviceName, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("ultraTextEditorDeviceName.HelpNavigator"))));
			this.ultraTextEditorDeviceName.Name = "ultraTextEditorDeviceName";
			this.helpProviderConfigUI.SetShowHelp(this.ultraTextEditorDeviceName, ((bool)(resources.GetObject("ultraTextEditorDeviceName.ShowHelp"))));
			// 
			// ultraLabelTypeID
			// 
			resources.ApplyResources(this.ultraLabelTypeID, "ultraLabelTypeID");
			resources.ApplyResources(appearance13, "appearance15");
			this.ultraLabelTypeID.Appearance = appearance13;
			this.helpProviderConfigUI.SetHelpKeyword(this.ultraLabelTypeID, resources.GetString("ultraLabelTypeID.HelpKeyword"));
			this.helpProviderConfigUI.SetHelpNavigator(this.ultraLabelTypeID, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("ultraLabelTypeID.HelpNavigator"))));
			this.ultraLabelTypeID.Name = "ultraLabelTypeID";
			this.helpProviderConfigUI.SetShowHelp(this.ultraLabelTypeID, ((bool)(resources.GetObject("ultraLabelTypeID.ShowHelp"))));
			// 
			// ultraTextEditorSerialNumber
			// 
			resources.ApplyResources(this.ultraTextEditorSerialNumber, "ultraTextEditorSerialNumber");
			this.helpProviderConfigUI.SetHelpKeyword(this.ultraTextEditorSerialNumber, resources.GetString("ultraTextEditorSerialNumber.HelpKeyword"));
			this.helpProviderConfigUI.SetHelpNavigator(this.ultraTextEditorSerialNumber, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("ultraTextEditorSerialNumber.HelpNavigator"))));
			this.ultraTextEditorSerialNumber.Name = "ultraTextEditorSerialNumber";
			this.helpProviderConfigUI.SetShowHelp(this.ultraTextEditorSerialNumber, ((bool)(resources.GetObject("ultraTextEditorSerialNumber.ShowHelp"))));
			// 
			// ultraLabelSerialNumber
			// 
			resources.ApplyResources(this.ultraLabelSerialNumber, "ultraLabelSerialNumber");
			resources.ApplyResources(appearance14, "appearance16");
			this.ultraLabelSerialNumber.Appearance = appearance14;
			this.helpProviderConfigUI.SetHelpKeyword(this.ultraLabelSerialNumber, resources.GetString("ultraLabelSerialNumber.HelpKeyword"));
			this.helpProviderConfigUI.SetHelpNavigator(this.ultraLabelSerialNumber, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("ultraLabelSerialNumber.HelpNavigator"))));
			this.ultraLabelSerialNumber.Name = "ultraLabelSerialNumber";
			this.helpProviderConfigUI.SetShowHelp(this.ultraLabelSerialNumber, ((bool)(resources.GetObject("ultraLabelSerialNumber.ShowHelp"))));
			// 
			// helpProviderConfigUI
			// 
			resources.ApplyResources(this.helpProviderConfigUI, "helpProviderConfigUI");
			// 
			// ConfigUI
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.ultraGroupBox1);
			this.MinimumSize = new System.Drawing.Size(321, 326);
			this.Name = "ConfigUI";
			this.helpProviderConfigUI.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
			this.ultraGroupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBoxLinkedPumps)).EndInit();
			this.ultraGroupBoxLinkedPumps.ResumeLayout(false);
			this.ultraGroupBoxLinkedPumps.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.ultraComboEditorAnalyticalChipCube)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraComboEditorTrappingChipCube)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBoxOptions)).EndInit();
			this.ultraGroupBoxOptions.ResumeLayout(false);
			this.ultraGroupBoxOptions.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.tallalorNumericEditorInjectionPathVolume)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBoxCommunication)).EndInit();
			this.ultraGroupBoxCommunication.ResumeLayout(false);
			this.ultraGroupBoxCommunication.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.ultraTextEditorFirmwareRevision)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraComboTypeID)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraTextEditorDeviceName)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraTextEditorSerialNumber)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}
	}
}
