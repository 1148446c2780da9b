namespace Agilent.MassSpectrometry.LCMSAcquisition.TelmeNix.RdlReports
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Windows.Forms;
    using System.Xml;

    using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;
    using Agilent.MassSpectrometry.LCMSAcquisition.FensaVan;
    using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;

    using Agilent.MassSpectrometry.LCMSAcquisition.MethodReportPlugin;
    using Agilent.MassSpectrometry.Reporting;

    /// <summary>
    /// Supports to obtain report options from user and persist the options.
    /// </summary>
    [SuppressMessage("StyleCopPlus.StyleCopPlusRules", "SP2101:MethodMustNotContainMoreLinesThan", Justification = "Contract validation can't be moved to another delegate")]
    internal partial class MethodOptionsControl : Agilent.MassSpectrometry.LCMSAcquisition.MethodReportPlugin.MethodOptionsBase, IReportOptionControlSetting, IReportOptionsControl
    {
        /// <summary>
        /// An instance of the devices for display.
        /// </summary>
        private IList<DeviceInfo> _deviceInfos;

        #region ctor

        /// <summary>
        /// Initializes a new instance of the MethodOptionsControl class.
        /// </summary>
        public MethodOptionsControl()
        {
            TraceMe.TR_SET_MODULE(ModuleName_e.MethodPane);
            TraceMe.Entry((int)Level_e.TrLevelFunc, "MethodOptionsControl.MethodOptionsControl.ctor");

            try
            {
                this.InitializeComponent();
            }
            catch (Exception e)
            {
                TraceMe.TracePrint((int)Level_e.TrLevelFunc, "MethodOptionsControl.MethodOptionsControl.ctor", "Exception: " + e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit((int)Level_e.TrLevelFunc, "MethodOptionsControl.MethodOptionsControl.ctor");
            }
        }

        #endregion ctor

        #region IReportOptionControlSetting

        /// <summary>
        /// Gets or sets the rcDriverManager.
        /// </summary>
        /// <value>RCDriverManager.</value>
        public RCDeviceManager RCDeviceMgr { get; set; }

        /// <summary>
        /// Gets or sets the SCICDeviceManager value.
        /// </summary>
        public SCICDeviceManager SCICDeviceMgr { get; set; }

        /// <summary>
        /// Gets or sets the MethodInfo.
        /// </summary>
        /// <value>IDravoVia.</value>
        public IDravoVia MethodInfo { get; set; }

        /// <summary>
        /// Returns devices which user has selected in device list.
        /// </summary>
        /// <returns>Device info.</returns>
        public DeviceInfo[] GetSelectedDeviceInfos()
        {
            TraceMe.Entry((int)Level_e.TrLevelFunc, "MethodOptionsControl.GetSelectedDeviceInfos");

            try
            {
                // Items and check states are matched by position, so this relies on the list
                // holding only DeviceInfo items; OfType skips others, which would shift the
                // indexes.
                return this.chkListDevices.Items.OfType<DeviceInfo>()
                           .Where((info, index) => this.chkListDevices.GetItemChecked(index))
                           .ToArray();
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint((int)Level_e.TrLevelFunc, "MethodOptionsControl.GetSelectedDeviceInfos", "Exception: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit((int)Level_e.TrLevelFunc, "MethodOptionsControl.GetSelectedDeviceInfos");
            }
        }

        /// <summary>
        /// This method sets the default size for the rdl report options control
        /// </summary>
        /// <param name="proposedSize">The default size proposed by the system</param>
        /// <returns>new size object</returns>
        public override Size GetPreferredSize(Size proposedSize)
        {
            // Base is called only for its Size; height and width are then fixed at 81 by 192
            // whatever size is proposed.
            Size size = base.GetPreferredSize(proposedSize);
            size.Height = 81;
            size.Width = 192;
            return size;
        }

        #endregion IReportOptionControlSetting

        #region IReportOptionsControl

        /// <summary>
        /// Load persisted layout.
        /// </summary>
        public void LoadLayout()
        {
            TraceMe.Entry((int)Level_e.TrLevelFunc, "MethodOptionsControl.LoadLayout");

            try
            {
                // Passes no persisted setting, so every configured module is loaded checked by
                // default.
                this.LoadDevices(null);

                // Checks every item again, including any that were already in the list before this
                // load.
                for (int index = 0; index < this.chkListDevices.Items.Count; index++)
                {
                    this.chkListDevices.SetItemChecked(index, true);
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException((int)Level_e.TrLevelFunc, "MethodOptionsControl.LoadLayout", ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit((int)Level_e.TrLevelFunc, "MethodOptionsControl.LoadLayout");
            }
        }

        /// <summary>
        /// Gets Innovate title of Rdl report.
        /// </summary>
        public string Title
        {
            get { return Resource1.MethodOptionsControl_Title; }
        }

        /// <summary>
        /// Verifies that at least one device is selected.
        /// </summary>
        /// <returns>True for valid user input else false.</returns>
        public bool ValidateAndCreateOptions()
        {
            TraceMe.Entry((int)Level_e.TrLevelFunc, "MethodOptionsControl.ValidateAndCreateOptions");

            try
            {
                string[] selectedDeviceIDs = this.GetSelectedDeviceIDs();
                // False when nothing is ticked, which stops the report when no module is selected.
                return selectedDeviceIDs.Length > 0;
            }
            catch (Exception e)
            {
                TraceMe.TracePrint((int)Level_e.TrLevelFunc, "MethodOptionsControl.ValidateAndCreateOptions", "Exception: [" + e.GetType().Name + "] - " + e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit((int)Level_e.TrLevelFunc, "MethodOptionsControl.ValidateAndCreateOptions");
            }
        }

        /// <summary>
        /// Returns its report options with default values set.
        /// </summary>
        /// <returns>Serialized string.</returns>
        public string GetDefaultSettings()
        {
            TraceMe.Entry((int)Level_e.TrLevelFunc, "MethodOptionsControl.GetDefaultSettings");

            try
            {
                // No options are persisted, so the default is an empty string; SetSettings ignores
                // any input and LoadLayout always starts from defaults.
                return String.Empty;
            }
            catch (Exception e)
            {
                TraceMe.TracePrint((int)Level_e.TrLevelFunc, "MethodOptionsControl.GetDefaultSettings", "#Exception: " + e.Message);
                throw new ReportException(Resource1.MethodOptionsControl_FailedToGetDefaultSerializedSettings, e);
            }
            finally
            {
                TraceMe.Exit((int)Level_e.TrLevelFunc, "MethodOptionsControl.GetDefaultSettings");
            }
        }

        /// <summary>
        /// Returns its report options.
        /// </summary>
        /// <returns>Serialized string.</returns>
        public string GetSettings()
        {
            TraceMe.Entry((int)Level_e.TrLevelFunc, "MethodOptionsControl.GetSettings");

            try
            {
                // Returns null, not String.Empty, so callers must treat null as "no settings".
                return null;
            }
            catch (Exception e)
            {
                TraceMe.TracePrint((int)Level_e.TrLevelFunc, "MethodOptionsControl.GetSettings", e.Message);
                throw new ReportException(Resource1.MethodOptionsControl_FailedToGetSerializedSettings, e);
            }
            finally
            {
                TraceMe.Exit((int)Level_e.TrLevelFunc, "MethodOptionsControl.GetSettings");
            }
        }

        /// <summary>
        /// Set Options to Report Control user selected in last report.
        /// </summary>
        /// <param name="persistedSetting"></param>
        public void SetSettings(string persistedSetting)
        {
            TraceMe.Entry((int)Level_e.TrLevelFunc, "MethodOptionsControl.SetSettings");

            try
            {
            }
            finally
            {
                TraceMe.Exit((int)Level_e.TrLevelFunc, "MethodOptionsControl.SetSettings");
            }
        }
        #endregion IReportOptionsControl

        #region Helper Methods

        #region Serialize_Deserialize

        /// <summary>
        /// Serialize data in DataSet to Serializes.
        /// </summary>
        /// <param name="data">Data to be serialized.</param>
        /// <returns>String containing serialized Xml.</returns>
        private string GetSerializedXml(DataSet data)
        {
            // 100 is only the starting capacity; the builder grows as the XML needs.
            StringBuilder builder = new StringBuilder(100);
            using (StringWriter writer = new StringWriter(builder))
            {
                // WriteSchema embeds the schema so the output can be read back with its column
                // types.
                data.WriteXml(writer, XmlWriteMode.WriteSchema);
                return builder.ToString();
            }
        }

        #endregion Serialize_Deserialize

        /// <summary>
        /// Checks which devices are selected by comparing against all devices.
        /// </summary>
        /// <returns></returns>
        private string[] GetSelectedDeviceIDs()
        {
            // Store the checked deviceIDs
            string[] deviceIDs = this.GetSelectedDeviceInfos().Select(d => d.DeviceID).ToArray();

            return deviceIDs;
        }

        /// <summary>
        /// Loads Devices onto Listbox, where user can select devices for report.
        /// </summary>
        /// <param name="persistedSetting"></param>
        private void LoadDevices(string persistedSetting)
        {
            TraceMe.Entry((int)Level_e.TrLevelLogic, "MethodOptionsControl.LoadDevices");

            try
            {
                // Xml text in case this control is loaded for the first time or invalid settings
                // Default case
                if (string.IsNullOrEmpty(persistedSetting))
                {
                    this.InitializeUI(null);
                    return;
                }

                // Since setting is not empty, try deserializing.
                using (StringReader reader = new StringReader(persistedSetting))
                {
                    using (DeviceIdDS dataSet = new DeviceIdDS())
                    {
                        try
                        {
                            // InferSchema takes the structure from the XML itself, so any
                            // well-formed text loads without an XmlException.
                            dataSet.ReadXml(reader, XmlReadMode.InferSchema);
                            this.InitializeUI(dataSet);
                        }
                        catch (XmlException ex)
                        {
                            TraceMe.TracePrint((int)Level_e.TrLevelWarning, "MethodOptionsControl.LoadDevices", ex.Message);
                            TraceMe.TracePrint((int)Level_e.TrLevelWarning, "MethodOptionsControl.LoadDevices", "#WARNING: Invalid XML string supplied for deserialization. Taking default values for MethodOptionsControl.");

                            // Default
                            this.InitializeUI(null);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                TraceMe.TracePrint((int)Level_e.TrLevelFunc, "MethodOptionsControl.LoadDevices", e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit((int)Level_e.TrLevelLogic, "MethodOptionsControl.LoadDevices");
            }
        }

        /// <summary>
        /// Fills the devices in the UI.
        /// </summary>
        /// <param name="deSerializedIds">Persisted device ids.</param>
        private void InitializeUI(DeviceIdDS deSerializedIds)
        {
            TraceMe.Entry((int)Level_e.TrLevelLogic, "MethodOptionsControl.Initialize");
            try
            {
                TelmeNix.ConfigHelper configHelper = new TelmeNix.ConfigHelper();
                // The instrument config must be loaded before GetConfiguredModule can return
                // modules.
                configHelper.InitializeInstrumentConfig();
                IVoyModule[] modules = configHelper.ConfigInstance.GetConfiguredModule();

                string toolTip;

                // Items are appended, never cleared, so calling this twice lists each module
                // twice.
                foreach (IVoyModule module in modules)    // Get list of all instrument whose identity has to be presented to User.
                {
                    IVoyModuleType moduleType;

                    // If ConfigHelper didnt return VoyModule or VoyModuleType, then we continue to next device.
                    if (module == null)
                    {
                        continue;
                    }

                    moduleType = configHelper.GetModuleType(module.DevID);
                    if (moduleType == null)
                    {
                        TraceMe.TracePrint((int)Level_e.TrLevelWarning, "MethodOptionsControl.Initialize", "#WARNING: IVoyModuleType instance cannot be obtained from ConfigHelper. Ignoring device '" + module.DevID + "'");

                        // A module with no type is skipped and never appears in the report
                        // choices.
                        continue;
                    }

                    // we are using displayname to add to the listbox
                    toolTip = module.DevID;

                    if (moduleType != null)
                    {
                        // Uses DisplayName first, then Description, then the device id when both
                        // are empty.
                        toolTip = String.IsNullOrEmpty(moduleType.DisplayName) ? moduleType.Description : moduleType.DisplayName; // Initializing to Display name only.

                        if (string.IsNullOrEmpty(toolTip))
                        {
                            toolTip = module.DevID;
                            TraceMe.TracePrint((int)Level_e.TrLevelWarning, "MethodOptionsControl.Initialize", "#WARNING: IVoyModuleType instance obtained from ConfigHelper has null or empty displayname. Defaulting device name to '" + toolTip + "'");
                        }
                    }

                    // After the null check above, module is never null here, so the ordinal always
                    // comes from module.OrdinalNumber.
                    DeviceInfo newDevice = new DeviceInfo(module.DevID, moduleType, module != null ? module.OrdinalNumber : (int)Device_Number_e.FirstModuleInstance, module);

                    // By default, each device should be checked.
                    bool isInit = deSerializedIds == null;
                    string devID = module.DevID;
                    // Ids are compared case-sensitively; a device missing from the saved ids
                    // starts unchecked.
                    bool isChecked = !isInit && deSerializedIds.Device.FirstOrDefault(r => string.Equals(r.ID, devID, StringComparison.Ordinal)) != null;

                    // Every device is checked with no saved ids; otherwise only those whose id was
                    // saved are checked.
                    this.chkListDevices.Items.Add(newDevice, isInit ? true : isChecked);
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint((int)Level_e.TrLevelFunc, "MethodOptionsControl.Initialize", "Exception: " + ex.Message);
                TraceMe.TracePrint((int)Level_e.TrLevelFunc, "MethodOptionsControl.Initialize", "#ERROR: Failed to initialize MethodOptionsControl UI.");

                // Let ReportOptionDlg handle this exception for user.
                throw;
            }
            finally
            {
                TraceMe.Exit((int)Level_e.TrLevelLogic, "MethodOptionsControl.Initialize");
            }
        }

        /// <summary>
        /// Handles the Click event of the btnCheckAll control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnCheckAll_Click(object sender, EventArgs e)
        {
            for (int index = 0; index < this.chkListDevices.Items.Count; index++)
            {
                this.chkListDevices.SetItemChecked(index, true);
            }
        }

        /// <summary>
        /// Handles the Click event of the btnUncheckAll control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnUncheckAll_Click(object sender, EventArgs e)
        {
            for (int index = 0; index < this.chkListDevices.Items.Count; index++)
            {
                this.chkListDevices.SetItemChecked(index, false);
            }
        }

        #endregion Helper Methods

        #region Overrides of MethodOptionsBase

        /// <summary>
        /// Returns the set of devices participating in report data generation and presentation.
        /// </summary>
        /// <returns></returns>
        public override IList<DeviceInfo> GetDevicesForReport()
        {
            // The current selection is cached in _deviceInfos on each call, so it reflects the
            // check states at that moment.
            this._deviceInfos = this.GetSelectedDeviceInfos();
            return this._deviceInfos;
        }

        #endregion Overrides of MethodOptionsBase
    }
}
