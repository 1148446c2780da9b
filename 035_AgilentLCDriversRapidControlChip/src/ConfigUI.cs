using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;
using Agilent.DriverBase.DriverBaseBO;
using Agilent.LCDrivers.ChipCube.BusinessObjects;
using Agilent.LCDrivers.RapidControl.ChipCube.Resources;
using Agilent.LCDrivers.RapidControl.UIControls;
using Agilent.LCDrivers.RapidControl.RCDriverBase;
using Agilent.LCDrivers.LCBaseBO;

namespace Agilent.LCDrivers.RapidControl.ChipCube
{
    /// <summary>
    /// Main driver configuration UI with all child configuration UI's.
    /// </summary>
    public partial class ConfigUI : LCConfigUIBase
    {
        #region private fields
        /// <summary>
        /// Uses to bind to the configuration data.
        /// </summary>
        private readonly BindingSource m_bindingSourceConfig;

        /// <summary>
        /// Service providing the chip type definitions.
        /// </summary>
        private IChipTypeDefinitionsService m_chipTypeDefinitionsService;
        #endregion private fields

        #region constructor
        /// <summary>
        /// Initialize the user interface. Mostly calls the designer generated code.
        /// </summary>
        public ConfigUI()
            : this("G4240A")
        {
        }

        /// <summary>
        /// Initialize the user interface. Mostly calls the designer generated code.
        /// </summary>
        /// <param name="moduleID">Module identifier.</param>
        public ConfigUI(string moduleID)
            : base(moduleID)
        {
            //Required for Windows.Forms Class Composition Designer support
            InitializeComponent();

            // To avoid system exception in VS while opening drop drop in "Configure page",
            // we check the process name.
            if (System.Diagnostics.Process.GetCurrentProcess().ProcessName.CompareTo("devenv") == 0)
            {
                // Inside the Visual Studio designer process the constructor stops here, so
                // ConfigBO is never read and no bindings are created; the control then shows only
                // the designer layout.
                return;
            }
            
            // The module type G4240A is not offered for this device series.
            List<String> moduleTypeIdsToBeRemoved = new List<string>();
            // G4240A is removed from the type list only for the G4226 series; every other series
            // keeps the full list, and the list passed on is empty.
            if (ConfigBO.Config.DeviceCapability.DeviceSeries == DeviceSeriesEnum.G4226)
            {
                moduleTypeIdsToBeRemoved.Add("G4240A");
            }
            // This must run before CreateBindingSource, because the shared identity and connection
            // controls are wired up by the base class here.
            Initialize(false, helpProviderConfigUI, "RC1200ChipCubeEnu.chm", "LC_ChipCube_Config.htm", this.ultraTextEditorDeviceName, this.ultraLabelTypeID, this.ultraComboTypeID,
                this.ultraLabelSerialNumber, this.ultraTextEditorSerialNumber, this.ultraLabelFirmwareRevision, this.ultraTextEditorFirmwareRevision, this.ultraButtonConnectionSettings, moduleTypeIdsToBeRemoved);

            // The binding source is created without data; OnCreateOptionBindings assigns
            // ConfigBO.Config as the DataSource later, so the bindings below stay empty until
            // then.
            this.m_bindingSourceConfig = this.CreateBindingSource(typeof(ChipCubeConfig));
            this.tallalorNumericEditorInjectionPathVolume.DataBindings.Add("Value", this.m_bindingSourceConfig, "InjectionPathVolume", true, DataSourceUpdateMode.OnPropertyChanged);
            // Mask and unit are bound with DataSourceUpdateMode.Never because they are read from
            // the configuration and never written back.
            this.tallalorNumericEditorInjectionPathVolume.DataBindings.Add("MaskInput", this.m_bindingSourceConfig, "InjectionPathVolume_InputMask", true, DataSourceUpdateMode.Never);
            this.ultraLabelInjectionPathVolumeUnit.DataBindings.Add("Text", this.m_bindingSourceConfig, "InjectionPathVolume_Unit", true, DataSourceUpdateMode.Never);

            // Both pump combos use the same binding setup; only the configuration property that
            // holds the linked pump differs.
            this.CreateLinkedPumpComboBindings(this.ultraComboEditorAnalyticalChipCube, "SelectedAnalyticalPump");
            this.CreateLinkedPumpComboBindings(this.ultraComboEditorTrappingChipCube, "SelectedTrappingPump");
        }

        private void CreateLinkedPumpComboBindings(UltraComboEditor ultraComboEditor, string propertyName)
        {
            // A child binding source on the pump property lets the combo bind to
            // ModuleIdentifierForDataBinding of the selected pump object.
            BindingSource bindingSourceLinkedPumpSettings = this.CreateBindingSource(this.m_bindingSourceConfig, propertyName);
            Binding binding = new Binding("Text", bindingSourceLinkedPumpSettings, "ModuleIdentifierForDataBinding", true, DataSourceUpdateMode.OnPropertyChanged);
            // Parse and Format convert between the empty string stored in the configuration and
            // the "Not Linked" text shown in the combo, so an unlinked pump has one form in each
            // place.
            binding.Parse += new ConvertEventHandler(BindingParse);
            binding.Format += new ConvertEventHandler(BindingFormat);
            ultraComboEditor.DataBindings.Add(binding);
            // DropDown, not DropDownList, so the Text binding can hold a value that is not among
            // the items.
            ultraComboEditor.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
        }

        #endregion

        #region protected methods

        /// <summary>
        /// Overrides the CreateOptionBindings.
        /// </summary>
        protected override void OnCreateOptionBindings()
        {
            base.OnCreateOptionBindings();
            // The DataSource is assigned before the combos are filled, so the bound Text values
            // are already there when the item lists arrive.
            this.m_bindingSourceConfig.DataSource = this.ConfigBO.Config;
            UpdateLinkedPumpCombo(this.ultraComboEditorAnalyticalChipCube, this.ConfigBO.Config.AvailableAnalyticalPumps);
            UpdateLinkedPumpCombo(this.ultraComboEditorTrappingChipCube, this.ConfigBO.Config.AvailableTrappingPumps);

            // add Ext Contact ChipCube
            if (this.ConfigBO.Config.DeviceCapability.SupportedChipCubeCapabilities.IsExternalContactsBoardSupported)
            {
                //Checkbox can directly bind to property because not read-only
                this.ultraCheckEditorExternalContacts.DataBindings.Clear();
                // Clearing first keeps repeated calls from adding a second Checked binding, which
                // would throw.
                this.ultraCheckEditorExternalContacts.DataBindings.Add("Checked", this.ConfigBO.Config, "IsExternalContactsBoardInstalled", true, DataSourceUpdateMode.OnPropertyChanged);
                this.ultraCheckEditorExternalContacts.Visible = true;                
            }
            else
            {
                //The external contacts board is not supported here,
                //so the checkbox is reset, unbound and hidden.
                this.ultraCheckEditorExternalContacts.Checked = false;
                // The checkbox is unchecked before the binding is removed.
                this.ultraCheckEditorExternalContacts.DataBindings.Clear();
                this.ultraCheckEditorExternalContacts.Visible = false;
            }
        }

        private static void UpdateLinkedPumpCombo(UltraComboEditor comboBox, IEnumerable<LCDeviceType> availablePumps)
        {
            // "Not Linked" is always the first item, so the combo can be cleared back to no pump
            // even when no pumps are available.
            List<string> comboItems = new List<string>();
            comboItems.Add(DriverResources.String_NotLinked);

            foreach (LCDeviceType pump in availablePumps)
            {
                comboItems.Add(pump.ModuleIdentifierForDataBinding);
            }

            // A new list replaces the DataSource on every call, so items from earlier calls do not
            // pile up.
            comboBox.DataSource = comboItems;
        }

        /// <summary>
        /// Custom DataBinding-Formatter method.
        /// Replaces empty string for the linked pump config with "Not Linked" string.
        /// </summary>
        /// <param name="sender">data binding object.</param>
        /// <param name="e">data binding args.</param>
        private static void BindingFormat(object sender, ConvertEventArgs e)
        {
            // Both null and empty values show as "Not Linked".
            if (string.IsNullOrEmpty((string)e.Value))
            {
                e.Value = DriverResources.String_NotLinked;
            }
        }

        /// <summary>
        /// Custom DataBinding-Parser method.
        /// Replaces "Not Linked" string with empty string for the linked pump config.
        /// </summary>
        /// <param name="sender">data binding object.</param>
        /// <param name="e">data binding args.</param>
        private static void BindingParse(object sender, ConvertEventArgs e)
        {
            // Any other text passes through unchanged as the module identifier.
            if ((string)e.Value == DriverResources.String_NotLinked)
            {
                e.Value = string.Empty;
            }
        }

        /// <summary>
        /// Adds additional interfaces for this driver.
        /// </summary>
        /// <param name="provider">The service provider instance.</param> 
        protected override void OnAddServices(ServiceProvider provider)
        {
            base.OnAddServices(provider);
            var dataService = (IDriverStorageService)provider.GetService(typeof(IDriverStorageService));
            // The chip type service is built on the storage service from the same provider, so the
            // base services must be added first.
            this.m_chipTypeDefinitionsService = new ChipTypeDefinitionsService(dataService);
            provider.Add(typeof(IChipTypeDefinitionsService), this.m_chipTypeDefinitionsService);
        }

        /// <summary>
        /// Gets the configuration BusinessObject cast into the correct type.
        /// </summary>
        /// <value>The config BO.</value>
        protected ChipCubeConfigBO ConfigBO
        {
            get { return (ChipCubeConfigBO)base.ConfigBO; }
        }

        /// <summary>
        /// Property overridden from UserControlConfigBase
        /// </summary>
        protected override IBOService BOService
        {
            get
            {
                return Services.Service;
            }
        }

        /// <summary>
        /// Updates the state of the read only.
        /// </summary>
        protected override void OnUpdateReadOnlyState()
        {
            base.OnUpdateReadOnlyState();

            // Read-only disables the whole panel, including the chip type list button.
            if (this.ReadOnly)
            {
                // Disable the layout according to read only state.
                this.Enabled = false;
                return;
            }

            this.Enabled = true;
        }

        #endregion

        #region event handler for ChildUIControls
        private void ultraButtonExtendedSolventTypes_Click(object sender, EventArgs e)
        {
            ChipTypeList chipTypeList = new ChipTypeList(this.ConfigBO.Config);
            // The dialog is not disposed after it closes.
            chipTypeList.ShowDialog();
        }
        #endregion

        #region Dispose
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">True: dispose
        /// False: no effect</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
