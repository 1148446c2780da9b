using System;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
using Agilent.MassSpectrometry.LCMSAcquisition.FensaVan;
using Agilent.RapidControl.DriverStorageInterfaces;
using AgtVoyAcgEngLib;
using AgtVoyEngLauncherLib;

namespace Agilent.MassSpectrometry.LCMSAcquisition.SamplePositionValidator
{
    /// <summary>The rest of the validator: reading the instrument configuration and letting go of what it holds.</summary>
    public partial class SamplePosValidator
    {
        /// <summary>
        /// Reads the instrument configuration (the module types of its RC modules, the sampler), gets the acquisition
        /// engine through the launcher and listens to its configuration changes. Online, validations also pass the
        /// engine's device status on to an RC sampler.
        /// </summary>
        public void Initialize(bool online)
        {
            const string tme = "SamplePosValidator.Initialize";
            TraceMe.Entry(TraceKeys.TraceGeneralLevelKey, tme);
            try
            {
                if (_isDisposed)
                    throw new ObjectDisposedException(ObjectName);
                _isOnline = online;
                _instConfigRW = new FensaVanRW(ConfigHelper.GetDefaultInstrConfigXml());
                _moduleTypes.Clear();
                foreach (IVoyModule module in _instConfigRW.GetConfiguredModule() ?? new IVoyModule[0])
                {
                    if (module == null || !_instConfigRW.IsRCConfigDevice(module.DevID))
                        continue;
                    IVoyRCModuleType moduleType;
                    _instConfigRW.GetRCConfigModuleType(module.DevID, out moduleType);
                    _moduleTypes[module.DevID] = moduleType;
                }
                if (_acqEng == null)
                {
                    object engine = null;
                    new AgtVoyEngLauncherClass().GetEngine("AcqEng", ref engine);
                    _acqEng = engine as AgtVoyAcqEng;
                    if (_acqEng != null)
                        _acqEng.NotifyMsgChanges += m_acqEng_NotifyMsgChanges;
                }
                FillDeviceData();
                _isInitialized = true;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceKeys.TraceGeneralLevelKey, tme, ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceKeys.TraceGeneralLevelKey, tme);
            }
        }

        /// <summary>Stops listening to the engine and the sampler's driver and lets them go.</summary>
        protected virtual void Dispose(bool disposing)
        {
            if (_isDisposed)
                return;
            if (disposing)
            {
                if (_acqEng != null)
                    _acqEng.NotifyMsgChanges -= m_acqEng_NotifyMsgChanges;
                var events = _samplerProcessIF as IRCDriverDataEventsIF;
                if (events != null)
                {
                    events.RequestDriverData -= processIFEvents_RequestDriverData;
                    events.StoreDriverData -= processIFEvents_StoreDriverData;
                    events.UnlockDriverData -= processIFEvents_UnlockDriverData;
                }
                var disposable = _samplerProcessIF as IDisposable;
                if (disposable != null)
                    disposable.Dispose();
            }
            _acqEng = null;
            _samplerProcessIF = null;
            _ifcCDA = null;
            _isDisposed = true;
        }
    }
}
