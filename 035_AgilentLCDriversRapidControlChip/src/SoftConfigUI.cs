/*
 * A WinForms panel for configuring a chip-cube module. It binds an injection path volume editor, a
 * chip type combo and two linked-pump combos to a ChipCubeConfig through a root binding source and
 * child binding sources. The constructor applies styling and help, then creates the config-level
 * bindings. OnCreateBindings later fills the combo lists, attaches the chip binding, gives the
 * root source its data and asks for the device state. The chip combo is enabled only once a
 * device-state response reports a state other than Disconnected. The pump bindings convert an
 * empty module identifier to a not-linked display entry and back.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.IO;
using System.Collections.Generic;
using Infragistics.Win;
using Infragistics.Win.AppStyling;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Shared;
using System.Windows.Forms;
using System.Linq;
using Agilent.LCDrivers.ChipCube.BusinessObjects;
using Agilent.LCDrivers.LCBaseBO;
using Agilent.DriverBase.DriverBaseBO;
using Agilent.LCDrivers.RapidControl.RCDriverBase;
using Agilent.LabDeviceToolkit.IO.AgilentLC;

namespace Agilent.LCDrivers.RapidControl.ChipCube
{
    public partial class SoftConfigUI : SoftConfigUIBase
    {
        /// <summary>
        /// Root binding source typed to ChipCubeConfig; the volume editor, the unit label and the
        /// nested chip-type and pump sources all hang off it, and it holds real data only after
        /// OnCreateBindings assigns its DataSource.
        /// </summary>
        private readonly BindingSource m_bindingSourceConfig;

        public SoftConfigUI() : this("G4240A")
        {
        }

        public SoftConfigUI(string moduleID)
            : base(moduleID)
        {
            //skip initialization in visual studio designer
            if (Process.GetCurrentProcess().ProcessName.CompareTo("devenv") == 0)
            {
                // Returning here inside the designer process leaves the controls, the help setup
                // and m_bindingSourceConfig uninitialized.
                return;
            }
            try
            {
                // The style library is looked up beside the executing assembly; any failure to
                // load it is swallowed, so the panel still opens with default styling.
                string exeFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                string islFile = Path.Combine(exeFolder, "AgilentLC.isl");

                StyleManager.Load(islFile);
            }
            catch
            {
            }
            InitializeComponent();
            Initialize(helpProviderConfigUI, "RC1200ChipCubeEnu.chm",
                "LC_ChipCube_Config_Options.htm");
            
            // Must exist before the bindings below, since each of them references it.
            m_bindingSourceConfig = CreateBindingSource(typeof(ChipCubeConfig));

            //injection parameter data binding
            tallalorNumericEditorInjectionPathVolume.DataBindings.Add("Value", m_bindingSourceConfig,
                "InjectionPathVolume", true, DataSourceUpdateMode.OnPropertyChanged);
            // MaskInput and the unit text only flow from the source to the control (Never), so
            // Value is the one binding that writes edits back, on every property change.
            tallalorNumericEditorInjectionPathVolume.DataBindings.Add("MaskInput", m_bindingSourceConfig,
                "InjectionPathVolume_InputMask", true, DataSourceUpdateMode.Never);
            ultraLabelInjectionPathVolumeUnit.DataBindings.Add("Text", m_bindingSourceConfig,
                "InjectionPathVolume_Unit", true, DataSourceUpdateMode.Never);            

            CreateLinkedPumpComboBindings(this.ultraComboEditorAnalyticalChipCube, "SelectedAnalyticalPump");
            CreateLinkedPumpComboBindings(this.ultraComboEditorTrappingChipCube, "SelectedTrappingPump");
        }

        /// <summary>
        /// Builds a child binding source for the config property named by typeName, such as
        /// SelectedPump properties, and binds the combo's Text to that object's ModuleIdentifier;
        /// DropDownList limits input to the listed items.
        /// </summary>
        private void CreateLinkedPumpComboBindings(UltraComboEditor ultraComboEditor,  string typeName)
        {
            BindingSource bindingSourceAnalyticalChipCube = CreateBindingSource(m_bindingSourceConfig, typeName);

            Binding binding =
                new Binding(
                    "Text",
                    bindingSourceAnalyticalChipCube,
                    "ModuleIdentifier",
                    true, DataSourceUpdateMode.OnPropertyChanged);

            // Parse runs when the combo value goes to the source, Format when the source value
            // goes to the combo.
            binding.Parse += new ConvertEventHandler(PumpBindingParse);
            binding.Format += new ConvertEventHandler(PumpBindingFormat);


            ultraComboEditor.DataBindings.Add(binding);
            ultraComboEditor.DropDownStyle = DropDownStyle.DropDownList;
        }

        protected ChipCubeConfigBO ConfigBO
        {
            // The cast throws if the base object is not a ChipCubeConfigBO.
            get { return (ChipCubeConfigBO)base.ConfigBO; }
        }

        protected override IBOService BOService
        {
            get { return Services.Service; }
        }

        protected override void OnAddServices(ServiceProvider provider)
        {
            base.OnAddServices(provider);
            var storageService = (IDriverStorageService)provider.GetService(typeof(IDriverStorageService));
            // The new service is built on the storage service the base call registers, so
            // base.OnAddServices must run first.
            provider.Add(typeof(IChipTypeDefinitionsService), new ChipTypeDefinitionsService(storageService));
        }

        protected override void OnCreateBindings()
        {
            base.OnCreateBindings();

            BindingSource chipIdBindingSource = CreateBindingSource(m_bindingSourceConfig, "ChipType");

            //clear present bindings
            this.ultraComboEditorChipIds.DataBindings.Clear();

            // The combo shows each entry's DisplayText and hands its Value to the ChipId binding.
            ultraComboEditorChipIds.DataSource = ConfigBO.Config.ChipTypeDefinitions.GetChipTypesEnumList();
            ultraComboEditorChipIds.DisplayMember = "DisplayText";
            ultraComboEditorChipIds.ValueMember = "Value";

            Binding chipIdEditBinding =
                new Binding("Value", chipIdBindingSource, "ChipId",
                                            true, DataSourceUpdateMode.OnPropertyChanged);
            chipIdEditBinding.Parse += new ConvertEventHandler(ChipIdBindingParse);
            chipIdEditBinding.Format += new ConvertEventHandler(ChipIdBindingFormat);

            this.ultraComboEditorChipIds.DataBindings.Add(chipIdEditBinding);
            this.ultraComboEditorChipIds.Enabled = false; //UI should be disabled until we know that the device is online

            // The pump lists are filled before the root source gets its data, so the items exist
            // when the bindings first push the current identifiers.
            UpdateLinkedPumpCombo(ultraComboEditorAnalyticalChipCube, ConfigBO.Config.AvailableAnalyticalPumps);
            UpdateLinkedPumpCombo(ultraComboEditorTrappingChipCube, ConfigBO.Config.AvailableTrappingPumps); 

            // Assigning DataSource last makes every binding created above read from the current
            // config at once.
            m_bindingSourceConfig.DataSource = this.ConfigBO.Config;

            // The reply is handled in OnReceivedResponse.
            CheckForOnlineState();
        }

        private void CheckForOnlineState()
        {
            var requestGetDeviceState =
                new CommonRequest_GetDeviceState(ConfigBO.Config);
            DoRequestResponse(requestGetDeviceState);
        }

        protected override void OnReceivedResponse(IResponse response)
        {
            base.OnReceivedResponse(response);

            if (response is CommonResponse_ReturnDeviceState)
            {
                var deviceStateResponse = response as CommonResponse_ReturnDeviceState;

                // Any state but Disconnected enables chip selection; nothing here disables it
                // again.
                if (deviceStateResponse.DeviceState.ConnectionState !=
                    DeviceConnectionStates.Disconnected)
                    ultraComboEditorChipIds.Enabled = true;
            }
        }

        static void UpdateLinkedPumpCombo(UltraComboEditor comboBox,
                                          IEnumerable<LCDeviceType> availablePumps)
        {
            // The not-linked text is always the first item, followed by each available pump's
            // module identifier; with no pumps the list holds only that entry.
            var comboBoxItems =
                new List<string> { Resources.DriverResources.String_NotLinked };

            foreach (ILCDeviceType pump in availablePumps)
            {
                comboBoxItems.Add(pump.ModuleIdentifier);
            }
            comboBox.DataSource = comboBoxItems;
        }

        private static void ChipIdBindingFormat(object sender, ConvertEventArgs e)
        {
            //do nothing 
        }

        private static void ChipIdBindingParse(object sender, ConvertEventArgs e)
        {
            var bs = ((Binding)sender).DataSource as BindingSource;
            // When the current item is not a ConfigChipTypeDefinition, the parsed value is passed
            // on unchanged.
            if (bs.Current is ConfigChipTypeDefinition)
            {
                var configChipType = bs.Current as ConfigChipTypeDefinition;
                //it is important to set the new chip by using the config chip type definitions
                //so that the write to the PD is done from this class
                (configChipType.Root as ChipCubeConfig).SetNewChip((string)e.Value);
            }
        }

        private static void PumpBindingFormat(object sender, ConvertEventArgs e)
        {
            // A null or empty ModuleIdentifier is shown as the not-linked entry.
            if (string.IsNullOrEmpty((string)e.Value))
            {
                e.Value = Resources.DriverResources.String_NotLinked;
            }
        }

        private static void PumpBindingParse(object sender, ConvertEventArgs e)
        {
            // Choosing the not-linked entry stores an empty identifier, the reverse of
            // PumpBindingFormat, so the two values round-trip.
            if ((string)e.Value == Resources.DriverResources.String_NotLinked)
            {
                e.Value = string.Empty;
            }
        }
    }
}
