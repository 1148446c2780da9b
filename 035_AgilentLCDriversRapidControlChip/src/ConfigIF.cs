#region Using Directives

using Agilent.DriverBase.DriverBaseBO;
using Agilent.LCDrivers.ChipCube.BusinessObjects;
using Agilent.LCDrivers.ChipCube.ModuleAccess;
using Agilent.LCDrivers.LCBaseBO;
using Agilent.LCDrivers.RapidControl.RCDriverBase;
using Agilent.RapidControl.ConfigInterfaces;
using Agilent.RapidControl.DataInterfaces;
using System;

#endregion

namespace Agilent.LCDrivers.RapidControl.ChipCube
{
    /// <summary>
    /// Configuration interface for the chip module. Every trace query forwards to
    /// ConfigIFTraceImpl, and the module type string picks the variant.
    /// </summary>
    public class ConfigIF : LCConfigIFBase<ChipCubeConfigBO>, IRCConfigIFChromTrace, IRCConfigIFAuxTrace,
                            IRCConfigIFMonitorTrace,
                            IRCConfigIFExpectedTrace, IRCConfigIFUVSpectrumTrace, IRCConfigIFSpectraMonitorTrace
    {
        #region Constructors

        /// <summary>
        /// G4240A is the default module type; the compact LC subclasses pass their own.
        /// </summary>
        public ConfigIF()
            : this("G4240A")
        {}

        public ConfigIF(string moduleType)
            : base(moduleType)
        {}

        #endregion

        #region Base overrides

        protected override IBOService BOService
        {
            get { return Services.Service; }
        }

        protected override void OnAddServices(ServiceProvider provider)
        {
            // The base services are added first; the storage service is then read from the same
            // provider and passed to the chip type definitions service.
            base.OnAddServices(provider);

            var storageService = (IDriverStorageService)provider.GetService(typeof(IDriverStorageService));

            provider.Add(typeof(IChipTypeDefinitionsService), new ChipTypeDefinitionsService(storageService));
        }

        protected override void GetConfigOptions(IRCConfigOptions options)
        {
            // Fixed storage name, shared by every subclass, including the compact LC variants.
            options.UniqueStorageName = "AgilentChipCubeDriver";
            options.HideExpectedTraceGraph = false;
            options.EnablePDA = false;
            options.EnableSEC = false;
            options.SampleIdentification = false;
        }
        
        protected override int[] GetKeySlots()
        {
            // Only 1200-series devices get a licence slot, numbered 1200. Every other series gets
            // null, not an empty array.
            if (ConfigBO.Config.DeviceCapability.DeviceSeries == DeviceSeriesEnum.Series1200)
            {
                var keySlots = new int[1];
                keySlots[0] = 1200;
                return keySlots;
            }

            return null;
        }
        
        #region Autoconfig

        protected override IAutoConfigResolver GetAutoConfigResolver()
        {
            return new ChipCubeAutoConfigResolver(ServiceProvider);
        }

        #region Auto config resolver

        /// <summary>
        /// Copies the options and configuration query results found during auto-configuration into
        /// ChipCubeConfig.
        /// </summary>
        private class ChipCubeAutoConfigResolver : AutoConfigResolver<ChipCubeConfig>
        {
            #region Constructors/Destructor

            public ChipCubeAutoConfigResolver(IServiceProvider serviceProvider)
                : base(serviceProvider, Services.Service)
            {}

            #endregion

            #region Overriden methods

            protected override void SetAutoConfigSettings(AutoConfigResultType autoConfigResult, ChipCubeConfig config)
            {
                // The base settings are applied first, so the option and query handling below
                // writes over them.
                base.SetAutoConfigSettings(autoConfigResult, config);

                // Set the options
                if (autoConfigResult.MainModuleConfigResult.Options != null)
                {
                    // Only "CONTACTS" is recognized; other options are ignored. A duplicate sets
                    // the flag again, and the flag is never cleared here, so a missing option
                    // leaves the earlier value.
                    foreach (string option in autoConfigResult.MainModuleConfigResult.Options)
                    {
                        switch (option)
                        {
                            case "CONTACTS":
                                config.IsExternalContactsBoardInstalled = true;
                                break;
                        }
                    }
                }

                // Handle the configuration query results individually per module. They are stored
                // into the configuration to be used by the corresponding command classes

                if (autoConfigResult.MainModuleConfigResult.QueryResults != null)
                {
                    // Process the configuration query results
                    ChipCubeModuleAccess.ProcessConfigQueryResults(autoConfigResult.MainModuleConfigResult.QueryResults,
                                                                   config);
                }
            }

            #endregion
        }
        #endregion
        #endregion
        #endregion

        /// <summary>
        /// The trace members below add no logic; they forward index and result to
        /// ConfigIFTraceImpl.
        /// </summary>
        void IRCConfigIFChromTrace.GetChromTraceInfo(int traceNumber, out IRCChromTraceInfo traceConfig)
        {
            ConfigIFTraceImpl.GetChromTraceInfo(traceNumber, out traceConfig);
        }

        /// <summary>
        /// returns the number of total channels
        /// </summary>
        int IRCConfigIFChromTrace.GetTotalNumberOfChromTraces()
            => ConfigIFTraceImpl.GetTotalNumberOfChromTraces();

        /// <summary>
        /// returns the configuration info of a aux trace
        /// </summary>
        /// <param name="traceNumber">Index of the aux trace (start from 0)</param>
        /// <param name="traceConfig">Configuration of the aux trace</param>
        void IRCConfigIFAuxTrace.GetAuxTraceInfo(int traceNumber, out IRCAuxTraceInfo traceConfig)
        {
           ConfigIFTraceImpl.GetAuxTraceInfo(traceNumber, out traceConfig);
        }

        /// <summary>
        /// gets the number of aux traces
        /// </summary>
        int IRCConfigIFAuxTrace.GetTotalNumberOfAuxTraces() => ConfigIFTraceImpl.GetTotalNumberOfAuxTraces();

        /// <summary>
        /// returns the number of UV Spectrum traces
        /// </summary>
        public int GetTotalNumberOfUVSpectrumTraces()
            => ConfigIFTraceImpl.GetTotalNumberOfUVSpectrumTraces();
       

        /// <summary>
        /// returns the configuration info of a UV Spectrum trace
        /// </summary>
        /// <param name="traceNumber">Index of the UV Spectrum trace (start from 0)</param>
        /// <param name="traceConfig">Configuration of the UV Spectrum trace</param>
        public void GetUVSpectrumTraceInfo(int traceNumber, out IRCUVSpectrumTraceInfo traceConfig)
        {
            ConfigIFTraceImpl.GetUVSpectrumTraceInfo(traceNumber, out traceConfig);
        }

        /// <summary>
        /// returns the configuration info of a monitor trace
        /// </summary>
        /// <param name="traceNumber">Index of the monitor trace (start from 0)</param>
        /// <param name="traceConfig">Configuration of the monitor trace</param>
        void IRCConfigIFMonitorTrace.GetMonitorTraceInfo(int traceNumber, out IRCMonitorTraceInfo traceConfig)
        {
            ConfigIFTraceImpl.GetMonitorTraceInfo(traceNumber, out traceConfig);
        }

        /// <summary>
        /// gets the number of monitor traces
        /// </summary>
        int IRCConfigIFMonitorTrace.GetTotalNumberOfMonitorTraces() 
            => ConfigIFTraceImpl.GetTotalNumberOfMonitorTraces();
        
        /// <summary>
        /// gets the number of spectra monitor traces
        /// </summary>
        public int GetTotalNumberOfSpectraMonitorTraces()
            => ConfigIFTraceImpl.GetTotalNumberOfSpectraMonitorTraces();

        /// <summary>
        /// Forwards unchanged, like the other trace queries.
        /// </summary>
        public void GetSpectraMonitorTraceInfo(int traceNumber, out IRCTraceInfoBase traceConfig)
        {
            ConfigIFTraceImpl.GetSpectraMonitorTraceInfo(traceNumber,out traceConfig);
        }

        /// <summary>
        /// returns the configuration info of an expected trace
        /// </summary>
        /// <param name="traceNumber">Index of the expected trace (start from 0)</param>
        /// <param name="traceConfig">Configuration of the expected trace</param>
        void IRCConfigIFExpectedTrace.GetExpectedTraceInfo(int traceNumber, out IRCExpectedTraceInfo traceConfig)
        {
            ConfigIFTraceImpl.GetExpectedTraceInfo(traceNumber, out traceConfig);
        }

        /// <summary>
        /// gets the number of expected traces
        /// </summary>
        int IRCConfigIFExpectedTrace.GetTotalNumberOfExpectedTraces()
            => ConfigIFTraceImpl.GetTotalNumberOfExpectedTraces();
    }
}
