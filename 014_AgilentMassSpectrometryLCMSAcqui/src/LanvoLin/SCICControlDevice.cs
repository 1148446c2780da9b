/*
 * Adapts a device run through the SCIC driver adapter to the SingleControlDevice contract used by
 * acquisition. The constructor wraps the raw device object in an RCControlRunBase and subscribes
 * to events from its EventConverter. From then on, lifecycle, method, run and query calls are
 * forwarded to the wrapper's IRCControlRun interface, and most of them do nothing when that
 * interface is absent. Driver state events flow back: each is converted and recorded by the shared
 * StateHandler and cached in the m_Curr* fields, which GetBasicStates and GetBasicStateInfos later
 * map to RapidControl state objects. DriverKnownName and SetSignalBufferService must be set before
 * Initialize, because their values are read when the driver is called.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Globalization;
using System.Xml;

using Agilent.MassSpectrometry.LCMSAcquisition.BralaLix;
using Agilent.MassSpectrometry.LCMSAcquisition.DalvoZo;
using Agilent.MassSpectrometry.LCMSAcquisition.PelriBex;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;
using Agilent.MassSpectrometry.LCMSAcquisition.Worklist.Extensions;

using Agilent.MassSpectrometry.LCMSAcquisition.SCICDriverAdapter;
using RCControlRun = Agilent.MassSpectrometry.LCMSAcquisition.SCICDriverAdapter.RCControlRunBase;

using Agilent.MassSpectrometry.Acquisition;
using Agilent.RapidControl.Types;
using Agilent.RapidControl.DataInterfaces;

using DeviceConnectionStates = Agilent.MassSpectrometry.LCMSAcquisition.BralaLix.CommonEnum.DeviceConnectionStates;
using DeviceRunStates = Agilent.MassSpectrometry.LCMSAcquisition.BralaLix.CommonEnum.DeviceRunStates;
using DeviceReadyStates = Agilent.MassSpectrometry.LCMSAcquisition.BralaLix.CommonEnum.DeviceReadyStates;
using DeviceErrorStates = Agilent.MassSpectrometry.LCMSAcquisition.BralaLix.CommonEnum.DeviceErrorStates;

namespace Agilent.MassSpectrometry.LCMSAcquisition.LanvoLin
{
    /// <summary>
    /// SCICControlDevice represent a generic signal control device that driven by Scic common driver
    /// </summary>
    public class SCICControlDevice : SingleControlDevice
    {
        /// <summary>
        /// Trace level for exception messages and a few key milestones; method entry and exit use
        /// the detail level below.
        /// </summary>
        private const int TraceLevelMain = 1;
        private const int TraceLevelDetail = 5;

        /// <summary>
        /// Opaque object passed to the driver during Initialize. It stays null unless
        /// SetSignalBufferService is called before Initialize.
        /// </summary>
        protected object m_SignalBufferService = null;
        /// <summary>
        /// Identifies this device to the driver in most forwarded calls. It is null until
        /// DriverKnownName is set, and in that case the driver calls receive null.
        /// </summary>
        protected string m_driverKnownName;
        /// <summary>
        /// Event source obtained from the wrapper in the constructor. Its events feed the private
        /// state handlers in the event-handler region, and Terminate uses it to detach them again.
        /// </summary>
        protected EventConverter m_SCICEventHandler = null;    // SCIC event handler object

        /// <summary>
        /// Set this before Initialize and the run calls, because every driver call that takes a
        /// known name reads the field at call time.
        /// </summary>
        public string DriverKnownName
        {
            set { m_driverKnownName = value; }
            get { return m_driverKnownName; }
        }
        
        /// <summary>
        /// SCICControlDevice constructor
        /// </summary>
        /// <param name="devName"></param>
        /// <param name="stateHandlerObj"></param>
        /// <param name="logHandler"></param>
        /// <param name="resourceXMLHelper"></param>
        public SCICControlDevice( string devName,
                                StateHandler stateHandlerObj,
                                LogHandler logHandler,
                                IDalvoZo resourceXMLHelper,
                                int idx,
                                object deviceObj,
                                object processIF,
                                bool supportPrePostSequence)
            : base(devName, stateHandlerObj, logHandler, resourceXMLHelper, idx, deviceObj, processIF, supportPrePostSequence)
        {
            // Any failure in wrapping, image loading or event wiring is traced and rethrown, so
            // the object is never left half-constructed.
            try
            {
                TraceMe.Entry(TraceLevelDetail, "SCICControlDevice::SCICControlDevice");
                
                // The raw device object is wrapped rather than stored directly. Every later call
                // reaches the driver through this wrapper's IRCControlRun interface.
                m_DeviceObj = new RCControlRun(deviceObj);
                IRCControlRun ifObj = m_DeviceObj as IRCControlRun;

                //Load the device image stream
                ifObj.LoadDeviceImageConigXML(devName);

                // The handler is only fetched when the wrapper exposes IRCControlRun. Otherwise
                // m_SCICEventHandler stays null and no driver events reach this device.
                if (ifObj != null)
                {
                    m_SCICEventHandler = ifObj.GetSCICAdapterEventHandler();
                }

                // Each state event is routed to a handler that converts the driver value and
                // reports it to the shared StateHandler. LogError and RawDataState are forwarded
                // with the resource name attached.
                if (m_SCICEventHandler != null)
                {
                    m_SCICEventHandler.SetDeviceConnectionState += new EventConverter.ConnectionStateEventHandler(SetDeviceConnectionState);
                    m_SCICEventHandler.SetDeviceRunState += new EventConverter.RunStateEventHandler(SetDeviceRunState);
                    m_SCICEventHandler.SetDeviceReadyState += new EventConverter.ReadyStateEventHandler(SetDeviceReadyState);
                    m_SCICEventHandler.SetDeviceErrorState += new EventConverter.ErrorStateEventHandler(SetErrorState);
                    m_SCICEventHandler.LogError += new EventConverter.LogErrorEventHandler(LogError);
                    m_SCICEventHandler.SetRawDataState += new EventConverter.RawDataEventHandler(SetRawDataState);

                    // Device notifications, mass-ion state changes and configuration changes are
                    // relayed to the StateHandler by the public and protected handlers near the
                    // end of the class.
                    m_SCICEventHandler.DeviceNotification += new EventConverter.SCICDeviceNotificationEventHandle(ProcessDeviceNotification);

                    m_SCICEventHandler.MassIonStateChange +=  new EventConverter.MassIonStateChangeHandler(ProcessMassIonStateChanged);
                    m_SCICEventHandler.ConfigChanged += new EventConverter.ConfigChangeHandler(m_SCICEventHandler_ConfigChange);
                }
            }
            catch (Exception ex)
            {
                // Only the message is traced here. The exception itself is rethrown unchanged, so
                // the creator sees the original failure.
                TraceMe.TracePrint(TraceLevelMain, "SCICControlDevice::SCICControlDevice", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevelDetail, "SCICControlDevice::SCICControlDevice");
            }
        }

        /// <summary>
        /// Initialize the SCIC device
        /// </summary>
        override public void Initialize()
        {
            try
            {
                TraceMe.Entry(TraceLevelDetail, "SCICControlDevice::Initialize");

                // This pattern repeats in most forwarding methods: the wrapper is cast with 'as',
                // and if it does not implement IRCControlRun the call quietly does nothing.
                IRCControlRun ifObj = m_DeviceObj as IRCControlRun;
                if (ifObj != null)
                {
                    // Both the known name and the signal buffer service are read at this moment,
                    // so later changes to either do not reach the driver unless Initialize runs
                    // again.
                    ifObj.InitializeDevice(m_driverKnownName, m_SignalBufferService);
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceLevelMain, "SCICControlDevice::Initialize", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevelDetail, "SCICControlDevice::Initialize");
            }
        }

        /// <summary>
        /// Terminate the SCIC device
        /// </summary>
        override public void Terminate()
        {
            try
            {
                TraceMe.Entry(TraceLevelDetail, "SCICControlDevice::Terminate");

                IRCControlRun ifObj = m_DeviceObj as IRCControlRun;
                if (ifObj != null)
                {
                    // The driver is terminated before the handlers are detached, so any state
                    // events the driver raises while shutting down are still recorded.
                    ifObj.Terminate(m_driverKnownName);
                    if (m_SCICEventHandler != null)
                    {
                        // Removal with a freshly built delegate works because delegate equality
                        // compares the target instance and the method, not the delegate object.
                        m_SCICEventHandler.SetDeviceConnectionState -= new EventConverter.ConnectionStateEventHandler(SetDeviceConnectionState);
                        m_SCICEventHandler.SetDeviceRunState -= new EventConverter.RunStateEventHandler(SetDeviceRunState);
                        m_SCICEventHandler.SetDeviceReadyState -= new EventConverter.ReadyStateEventHandler(SetDeviceReadyState);
                        m_SCICEventHandler.SetDeviceErrorState -= new EventConverter.ErrorStateEventHandler(SetErrorState);
                        m_SCICEventHandler.LogError -= new EventConverter.LogErrorEventHandler(LogError);
                        m_SCICEventHandler.SetRawDataState -= new EventConverter.RawDataEventHandler(SetRawDataState);

                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceLevelMain, "SCICControlDevice::Terminate", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevelDetail, "SCICControlDevice::Terminate");
            }
        }

        /// <summary>
        /// Download the setting contain in the "method" to SCIC device
        /// </summary>
        /// <param name="method">An method contain all the setting parameter for SCIC Device</param>
        /// <param name="setPointTypeID">SCIC setting use this as parameter</param>
        override public void DownloadMethod(object method, object setPointTypeID)
        {
            try
            {
                TraceMe.Entry(TraceLevelDetail, "SCICControlDevice::DownloadMethod");

                IRCControlRun ifObj = m_DeviceObj as IRCControlRun;
                if (ifObj != null)
                {
                    // The method object and set-point type are passed through untouched. Their
                    // interpretation belongs to the driver.
                    ifObj.DownloadSettings(m_driverKnownName, method, setPointTypeID);
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceLevelMain, "SCICControlDevice::DownloadMethod", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevelDetail, "SCICControlDevice::DownloadMethod");
            }
        }

        /// <summary>
        /// Upload the setting to Acqm
        /// </summary>
        /// <param name="method">[output]an method contain all the setting parameter for SCIC Device</param>
        /// <param name="setPointTypeID">SCIC setting use this as parameter</param>
        override public void UploadMethod(ref object method, object setPointTypeID)
        {
            try
            {
                TraceMe.Entry(TraceLevelDetail, "SCICControlDevice::UploadMethod");

                IRCControlRun ifObj = m_DeviceObj as IRCControlRun;
                if (ifObj != null)
                {
                    // The driver fills 'method' through the ref parameter. If the interface is
                    // missing, the caller's object is returned as it was passed in.
                    ifObj.UploadSettings(m_driverKnownName, ref method, setPointTypeID);
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceLevelMain, "SCICControlDevice::UploadMethod", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevelDetail, "SCICControlDevice::UploadMethod");
            }
        }

        /// <summary>
        /// No pretreatment text exists for this device type, so an empty string is always returned.
        /// </summary>
        override public string UploadPretreatment()
        {
            return "";
        }

        /// <summary>
        /// Intentionally a no-op override. Process-interface method updates have no effect on this
        /// device.
        /// </summary>
        override public void UpdateProcessIFMethod(object method)
        {
            return;
        }

        /// <summary>
        /// InitializeForRun
        /// </summary>
        override public void InitializeForRun()
        {
            try
            {
                TraceMe.Entry(TraceLevelDetail, "SCICControlDevice::InitializeForRun");

                IRCControlRun ifObj = m_DeviceObj as IRCControlRun;
                if (ifObj != null)
                {
                    // The same message goes to both the log handler and the trace, so the moment
                    // before preparing the run can be found in either output.
                    m_LogHandlerObj.Trace("SCIC: About to issue PrepareRun.\n");
                    TraceMe.TracePrint(TraceLevelMain, "SCICControlDevice::InitializeForRun", 
                        "SCIC: About to issue PrepareRun.\n");                
                    ifObj.InitializeDeviceForRun(m_driverKnownName);
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceLevelMain, "SCICControlDevice::InitializeForRun", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevelDetail, "SCICControlDevice::InitializeForRun");
            }
        }
        /// <summary>
        /// Is InitializeForRun is completed and the device is ready for inject right now
        /// </summary>
        /// <returns></returns>
        override public bool IsReadyForInjection()
        {
            // Always reports ready, so readiness for injection never holds up a run because of
            // this device.
            return true;
        }
        override public bool IsInitializedForRun()
        {
            try
            {
                TraceMe.Entry(TraceLevelDetail, "SCICControlDevice::IsInitializedForRun");

                IRCControlRun ifObj = m_DeviceObj as IRCControlRun;
                if (ifObj != null)
                {
                    // The driver's own answer is the starting point; the resource-name check below
                    // can only turn a false into true, never the other way.
                    bool initialzedFinsihed = ifObj.IsInitializedForRun();
                    
                    //For supporting multi ADC instruments
                    //ADC_1 can be initialized with ADC_2, LEADERROBOT, etc.

                    if (m_ResourceName.Equals("ADC_1") )
                    {
                        // For example, if the driver reports false for resource "ADC_1", the
                        // method still returns true, while "ADC_2" with false returns false. The
                        // comparison is ordinal and case-sensitive.
                        initialzedFinsihed = true;
                    }
                    if (initialzedFinsihed)
                    {
                        m_LogHandlerObj.Trace("SCIC:Pass the checking for IsInitializedForRun\n");
                        TraceMe.TracePrint(TraceLevelMain, "SCICControlDevice::IsInitializedForRun",
                        "SCIC:Pass the checking for IsInitializedForRun\n"); 
                    }
                    return initialzedFinsihed;
                }
                // With no IRCControlRun interface the device reports itself as initialized, so it
                // does not block run start.
                return true;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceLevelMain, "SCICControlDevice::IsInitializedForRun", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevelDetail, "SCICControlDevice::IsInitializedForRun");
            }

        }

        /// <summary>
        /// Start run on device
        /// </summary>
        /// <param name="isExternalRun">specify if run is started externally or not</param>
        override public void StartRun(bool isExternalRun)
        {
            try
            {
                TraceMe.Entry(TraceLevelDetail, "SCICControlDevice::StartRun");

                IRCControlRun ifObj = m_DeviceObj as IRCControlRun;
                if (ifObj != null)
                {
                    m_LogHandlerObj.Trace("About to issue Start Run.\n");
                    // isExternalRun is passed through as given; this class does not interpret it.
                    ifObj.StartRun(m_driverKnownName, isExternalRun);
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceLevelMain, "SCICControlDevice::StartRun", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevelDetail, "SCICControlDevice::StartRun");
            }
        }

        /// <summary>
        /// Abort run the SCIC device
        /// </summary>
        override public void AbortRun()
        {
            try
            {
                TraceMe.Entry(TraceLevelDetail, "SCICControlDevice::AbortRun");

                IRCControlRun ifObj = m_DeviceObj as IRCControlRun;
                if (ifObj != null)
                {
                    ifObj.AbortRun(m_driverKnownName);
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceLevelMain, "SCICControlDevice::AbortRun", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevelDetail, "SCICControlDevice::AbortRun");
            }
        }

        /// <summary>
        /// Set Data file full path name(including file name)
        /// </summary>
        /// <param name="dataFilePath"></param>
        public void SetDataFilePath(string dataFilePath)
        {
            try
            {
                TraceMe.Entry(TraceLevelDetail, "SCICControlDevice::SetDataFilePath");

                IRCControlRun ifObj = m_DeviceObj as IRCControlRun;
                if (ifObj != null)
                {
                    // Expects a full path that includes the file name. It is forwarded to the
                    // driver under the known name.
                    ifObj.SetDataFilePath(m_driverKnownName, dataFilePath);
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceLevelMain, "SCICControlDevice::SetDataFilePath", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevelDetail, "SCICControlDevice::SetDataFilePath");
            }
        }

        /// <summary>
        /// SetSignalBufferService
        /// </summary>
        /// <param name="signalBufferService"></param>
        public void SetSignalBufferService(object signalBufferService)
        {
            // Stores the reference only. It takes effect on the next Initialize call.
            m_SignalBufferService = signalBufferService;
        }

        #region Event handler for SCIC confirm Driver delegate

        /// <summary>
        /// handler for SetDeviceConnectionState
        /// </summary>
        /// <param name="eState"></param>
        private void SetDeviceConnectionState(EDeviceConnectionStates eState)
        {
            try
            {
                TraceMe.Entry(TraceLevelDetail, "SCICControlDevice::SetDeviceConnectionState");
                // In these event handlers, exceptions are caught and logged but not rethrown, so a
                // failure while processing a state change never propagates back into the
                // EventConverter that raised it.
                m_LogHandlerObj.Trace(string.Format("SCIC Resource name {0} ConnectionState: {1}\n", m_ResourceName, eState));

                TraceMe.TracePrint(TraceLevelDetail, "SCICControlDevice::SetDeviceConnectionState",
                    string.Format("SCIC Resource name {0} ConnectionState: {1}\n", m_ResourceName, eState));


                // Converts the driver enum to the internal enum through the StateHandler. The
                // converted value is recorded under this device's array index, passed to
                // RecomputeConnectionState, and then cached.
                DeviceConnectionStates state = m_StateHandlerObj.ConvertConnectionState(eState);

                //Report state handler
                m_StateHandlerObj.SetDeviceConnectionState(m_IdxInArray, state);

                m_StateHandlerObj.RecomputeConnectionState(state);

                // The cached value is what GetBasicStates and GetBasicStateInfos read. It is
                // updated last, so it changes only after the StateHandler calls above succeed.
                m_CurrConnectionStates = state;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceLevelMain, "SCICControlDevice::SetDeviceConnectionState", ex.Message);
                // Failures are reported through the StateHandler with an empty resource name and
                // code 0, and the exception message is used as both the plain and the localized
                // text.
                m_StateHandlerObj.ProcessLogError("", 0, ex.Message, ex.Message);
            }
            finally
            {
                TraceMe.Exit(TraceLevelDetail, "SCICControlDevice::SetDeviceConnectionState");
            }
        }

        /// <summary>
        /// handler for SetDeviceRunState
        /// </summary>
        /// <param name="eState"></param>
        private void SetDeviceRunState(EDeviceRunStates eState)
        {
            try
            {
                TraceMe.Entry(TraceLevelDetail, "SCICControlDevice::SetDeviceRunState");
                m_LogHandlerObj.Trace(string.Format("SCIC Resource name {0} RunState: {1}\n", m_ResourceName, eState));

                TraceMe.TracePrint(TraceLevelDetail, "SCICControlDevice::SetDeviceRunState",
                    string.Format("SCIC Resource name {0} RunState: {1}\n", m_ResourceName, eState));

                // Follows the same convert, record, recompute and cache sequence as the connection
                // handler, this time for run state.
                DeviceRunStates state = m_StateHandlerObj.ConvertRunState(eState);
                
                //Report state handler
                m_StateHandlerObj.SetDeviceRunState(m_IdxInArray, state);

                m_StateHandlerObj.RecomputeRunState(state);

                m_CurrDeviceRunStates = state;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceLevelMain, "SCICControlDevice::SetDeviceRunState", ex.Message);
                m_StateHandlerObj.ProcessLogError("", 0, ex.Message, ex.Message);
            }
            finally
            {
                TraceMe.Exit(TraceLevelDetail, "SCICControlDevice::SetDeviceRunState");
            }
        }

        /// <summary>
        /// handler for SetDeviceReadyState
        /// </summary>
        /// <param name="eState"></param>
        private void SetDeviceReadyState(EDeviceReadyStates eState)
        {
            try
            {
                TraceMe.Entry(TraceLevelDetail, "SCICControlDevice::SetDeviceReadyState");
                m_LogHandlerObj.Trace(string.Format("SCIC Resource name {0} ReadyState: {1}\n", m_ResourceName, eState));

                TraceMe.TracePrint(TraceLevelDetail, "SCICControlDevice::SetDeviceReadyState",
                    string.Format("SCIC Resource name {0} ReadyState: {1}\n", m_ResourceName, eState));
                
                // Same sequence for ready state. The cached value decides whether
                // GetBasicStateInfos attaches not-ready text.
                DeviceReadyStates state = m_StateHandlerObj.ConvertReadyState(eState);

                //Report state handler
                m_StateHandlerObj.SetDeviceReadyState(m_IdxInArray, state);

                m_StateHandlerObj.RecomputeReadyState(state);

                m_CurrDeviceReadyStates = state;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceLevelMain, "SCICControlDevice::SetDeviceReadyState", ex.Message);
                m_StateHandlerObj.ProcessLogError("", 0, ex.Message, ex.Message);
            }
            finally
            {
                TraceMe.Exit(TraceLevelDetail, "SCICControlDevice::SetDeviceReadyState");
            }
        }

        /// <summary>
        /// handler for SetDeviceErrorState
        /// </summary>
        /// <param name="eState"></param>
        private void SetErrorState(EDeviceErrorStates eState)
        {
            try
            {
                TraceMe.Entry(TraceLevelDetail, "SCICControlDevice::SetErrorState");
                m_LogHandlerObj.Trace(string.Format("SCIC Resource name {0} ErrorState: {1}\n", m_ResourceName, eState));

                TraceMe.TracePrint(TraceLevelDetail, "SCICControlDevice::SetErrorState",
                    string.Format("SCIC Resource name {0} ErrorState: {1}\n", m_ResourceName, eState));
                
                // Same sequence for error state. Only NonRecoverableError in the cached value
                // makes GetBasicStateInfos fill the error info.
                DeviceErrorStates state = m_StateHandlerObj.ConvertErrorState(eState);
                
                //Report state handler
                m_StateHandlerObj.SetDeviceErrorState(m_IdxInArray, state);
                m_StateHandlerObj.RecomputeErrorState(state);

                m_CurrDeviceErrorStates = state;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceLevelMain, "SCICControlDevice::SetErrorState", ex.Message);
                m_StateHandlerObj.ProcessLogError("", 0, ex.Message, ex.Message);
            }
            finally
            {
                TraceMe.Exit(TraceLevelDetail, "SCICControlDevice::SetErrorState");
            }
        }

        /// <summary>
        /// Unlike the other state handlers, raw-data state is not converted or cached here. It is
        /// reported to the StateHandler keyed by resource name instead of array index.
        /// </summary>
        private void SetRawDataState(Agilent.MassSpectrometry.LCMSAcquisition.BralaLix.CommonEnum.RawDataStates eState)
        {
            try
            {
                TraceMe.Entry(TraceLevelDetail, "SCICControlDevice::SetRawDataState");
                m_LogHandlerObj.Trace(string.Format("SCIC Resource name {0} RawDataState: {1}\n", m_ResourceName, eState));

                TraceMe.TracePrint(TraceLevelDetail, "SCICControlDevice::SetRawDataState",
                    string.Format("SCIC Resource name {0} RawDataState: {1}\n", m_ResourceName, eState));

                //Report to State handle
                m_StateHandlerObj.SetSCICDeviceRawDataState(m_ResourceName, eState);

            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceLevelMain, "SCICControlDevice::SetRawDataState", ex.Message);
                m_StateHandlerObj.ProcessLogError("", 0, ex.Message, ex.Message);
            }
            finally
            {
                TraceMe.Exit(TraceLevelDetail, "SCICControlDevice::SetRawDataState");
            }
        }
	    
        /// <summary>
        /// LogError
        /// </summary>
        /// <param name="nErrorCode"></param>
        /// <param name="strErrorMessage"></param>
        /// <param name="strLocalizedMessage"></param>
        private void LogError(ELogErrorCodes nErrorCode, string strErrorMessage, string strLocalizedMessage)
        {
            // Driver errors are tagged with this device's resource name before they reach the
            // StateHandler.
            m_StateHandlerObj.ProcessLogError(m_ResourceName, nErrorCode, strErrorMessage, strLocalizedMessage);
        }
        #endregion

        #region helper method

        /// <summary>
        /// Get SCIC device status from SCIC device driver
        /// </summary>
        /// <returns></returns>
        override public string GetDeviceStatus()
        {
            // Stays null when the interface is missing, so callers must accept a null status.
            string status = null;
            try
            {
                TraceMe.Entry(TraceLevelDetail, "SCICControlDevice::GetDeviceStatus");

                IRCControlRun ifObj = m_DeviceObj as IRCControlRun;
                if (ifObj != null)
                {
                    // The driver is queried by resource name here, not by driver known name as in
                    // the run-control calls.
                    ifObj.GetDeviceStatus(m_ResourceName, out status);
                }

                return status;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceLevelMain, "SCICControlDevice::GetDeviceStatus", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevelDetail, "SCICControlDevice::GetDeviceStatus");
            }
        }

        override public void DoDirectControl(string directControlStr)
        {
            try
            {
                TraceMe.Entry(TraceLevelDetail, "SCICControlDevice::DoDirectControl");

                IRCControlRun ifObj = m_DeviceObj as IRCControlRun;
                if (ifObj != null)
                {
                    // The control string is forwarded unparsed under the driver known name.
                    ifObj.DoDirectControl(m_driverKnownName, directControlStr);
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceLevelMain, "SCICControlDevice::DoDirectControl", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevelDetail, "SCICControlDevice::DoDirectControl");
            }
        }

        override public void SetInjectioInfo(IRCInjectionInfo injectionInfo, SortedList<string, string> msParam, SortedList<string, string> additionalSampleInfo)
        {
            // This method uses the shared activity string and TraceException, so the full
            // exception is traced rather than only its message.
            const string traceActivity = "SCICControlDevice.SetInjectioInfo";

            TraceMe.Entry(TraceLevelDetail, traceActivity);
            try
            {
                if (injectionInfo == null)
                {
                    // Unlike the other forwarding methods, missing inputs here are errors instead
                    // of silent no-ops.
                    throw new ArgumentNullException("injectionInfo");
                }
                // An empty additionalSampleInfo list is rejected the same way as a null one, and
                // both raise ArgumentNullException. msParam is not checked and is forwarded as
                // given.
                if ((additionalSampleInfo == null) || (additionalSampleInfo.Count<=0))
                {
                    throw new ArgumentNullException("additionalSampleInfo");
                }
                // We need to set the injection parameter name/value into the device
                IRCControlRun ifObj = m_DeviceObj as IRCControlRun;
                // A missing control interface raises InvalidOperationException. The message comes
                // from a resource string formatted with the driver known name in invariant
                // culture.
                if (ifObj == null)
                {
                    TraceMe.TraceError(TraceLevelDetail, traceActivity, "ControlIf object is null for " + m_driverKnownName);
                    throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, global::LanvoLin.Properties.Resources.Null_ControlIf_Object, m_driverKnownName));
                }
                // All three arguments go to the driver in one call, which sets the injection
                // name/value parameters on the device.
                ifObj.SetInjectionInfo(injectionInfo, msParam, additionalSampleInfo);
            }
            catch (Exception ex)
            {                
                TraceMe.TraceException(TraceLevelMain, traceActivity, ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevelDetail, traceActivity);
            }
        }
        override public void PerformInjection(IRCInjectionInfo  injectionInfo)
        {
            try
            {
                TraceMe.Entry(TraceLevelDetail, "SCICControlDevice::PerformInjection");

                IRCControlRun ifObj = m_DeviceObj as IRCControlRun;
                if (ifObj != null)
                {
                    // The injectionInfo argument is not forwarded. The driver call takes no
                    // parameters and relies on what SetInjectioInfo supplied earlier.
                    ifObj.PerformInjection();
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceLevelMain, "SCICControlDevice::PerformInjection", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevelDetail, "SCICControlDevice::PerformInjection");
            }
        }


        /// <summary>
        /// Builds an XML reply whose root element is named after the request. For request
        /// "RunState" with a shared run state of value 3, the result is
        /// &lt;RunState&gt;&lt;State&gt;3&lt;/State&gt;&lt;/RunState&gt;.
        /// </summary>
        private void BuildRunStateResponseStr(string requestStr, out string  responseStr)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement(requestStr);
            doc.AppendChild(root);

            // The value comes from the StateHandler's CurrDeviceRunStates and is cast to int, not
            // from this device's cached m_CurrDeviceRunStates.
            string text = string.Format("{0}", (int)m_StateHandlerObj.CurrDeviceRunStates);
            XmlElement node = doc.CreateElement("State");
            node.InnerText = text;
            root.AppendChild(node);
            // InnerXml serializes the document without an XML declaration, so the reply is just
            // the element tree.
            responseStr = doc.InnerXml;
        }

        override public void DoRequetResponse(string requestStr, out string responseStr)
        {
            string tmpResponseStr = null;
            try
            {
                TraceMe.Entry(TraceLevelDetail, "SCICControlDevice::DoRequetResponse");

                // requestStr must not be null, because Equals is called on it. The match is
                // ordinal and case-sensitive, so only exactly "RunState" is answered locally.
                if (requestStr.Equals("RunState"))
                {
                    BuildRunStateResponseStr(requestStr, out responseStr);
                }
                else
                {
                    IRCControlRun ifObj = m_DeviceObj as IRCControlRun;
                    if (ifObj != null)
                    {
                        // Every other request is forwarded to the driver unchanged.
                        ifObj.DoRequestResponse(requestStr, out tmpResponseStr);
                    }
                    // When the interface is missing, the reply is null.
                    responseStr = tmpResponseStr;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceLevelMain, "SCICControlDevice::DoRequetResponse", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevelDetail, "SCICControlDevice::DoRequetResponse");
            }
        }

        override public void DoReset()
        {
            try
            {
                TraceMe.Entry(TraceLevelDetail, "SCICControlDevice::DoReset");

                IRCControlRun ifObj = m_DeviceObj as IRCControlRun;
                if (ifObj != null)
                {
                    // The reset is forwarded without a known name, unlike the run-control calls.
                    ifObj.DoReset();
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceLevelMain, "SCICControlDevice::DoReset", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevelDetail, "SCICControlDevice::DoReset");
            }
        }

        override public void SetDeviceActiveState(ERCDeviceActivityState state)
        {
            try
            {
                TraceMe.Entry(TraceLevelDetail, "SCICControlDevic::SetDeviceActiveState");

                IRCControlRun ifObj = m_DeviceObj as IRCControlRun;
                if (ifObj != null)
                {
                    TraceMe.TracePrint(TraceLevelDetail, "SCICControlDevic::SetDeviceActiveState",
                        "About to call SetDeviceActivityState");
                    // The activity state enum is passed straight to the driver without conversion.
                    ifObj.SetDeviceActiveState(state);
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceLevelDetail, "SCICControlDevice::SetDeviceActiveState", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevelDetail, "SCICControlDevic::SetDeviceActiveState");
            }
        }
        
        /// <summary>
        /// No-op override. Firmware command strings are ignored by this device type.
        /// </summary>
        override public void DoDirectDeviceCommunication(string firmwareCmdStr)
        {

        }
        /// <summary>
        /// No-op override. Nothing is looked up or returned.
        /// </summary>
        override public void GetResourceProperties(string identifier, string[] IDs)
        {

        }
        override public void GetActualItems(out ArrayList actualItems)
        {
            // Preset to null before the try so the out parameter is assigned even when the
            // interface is missing. Callers then receive null.
            actualItems = null;
            try
            {
                TraceMe.Entry(TraceLevelDetail, "SCICControlDevic::GetActualItems");

                IRCControlRun ifObj = m_DeviceObj as IRCControlRun;
                if (ifObj != null)
                {
                    ifObj.GetActualItems(out actualItems);
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceLevelDetail, "SCICControlDevice::GetActualItems", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevelDetail, "SCICControlDevic::GetActualItems");
            }
        }
        override public void GetActualValues(string[] actualItems, out string[] actualValues)
        {
            // Same preset as GetActualItems. actualValues stays null if there is no interface.
            actualValues = null;
            try
            {
                TraceMe.Entry(TraceLevelDetail, "SCICControlDevic::GetActualValues");

                IRCControlRun ifObj = m_DeviceObj as IRCControlRun;
                if (ifObj != null)
                {
                    ifObj.GetActualValues(actualItems, out actualValues);
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceLevelDetail, "SCICControlDevice::GetActualValues", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevelDetail, "SCICControlDevic::GetActualValues");
            }
        }
        override public void GetDeviceResourceProperty(string resourceName, ref string[] ids, out object[] values)
        {
            try
            {
                // values is assigned first so it is null if there is no interface. The
                // resourceName argument is not forwarded; only ids (which the driver may update)
                // and values are passed.
                values = null;
                TraceMe.Entry(TraceLevelDetail, "SCICControlDevic::GetDeviceResourceProperty");

                IRCControlRun ifObj = m_DeviceObj as IRCControlRun;
                if (ifObj != null)
                {
                    ifObj.GetDeviceResourceProperty(ref ids, out values);
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceLevelMain, "SCICControlDevic::GetDeviceResourceProperty", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevelDetail, "SCICControlDevic::GetDeviceResourceProperty");
            }
        }
        public void DoOperationReady(string resourceName, bool isReady)
        {
            try
            {
                TraceMe.Entry(TraceLevelDetail, "SCICControlDevic::DoOperationReady");

                IRCControlRun ifObj = m_DeviceObj as IRCControlRun;
                if (ifObj != null)
                {
                    // Unlike most calls, the resourceName argument given by the caller is
                    // forwarded, not this device's own name.
                    ifObj.DoOperationReady(resourceName, isReady);
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceLevelMain, "SCICControlDevic::DoOperationReady", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevelDetail, "SCICControlDevic::DoOperationReady");
            }
        }

        public void SaveSCICData(ILCDataWriter LcDataWriter)
        {
            try
            {
                TraceMe.Entry(TraceLevelDetail, "SCICControlDevic::SaveSCICData");

                // Only the resource named exactly "ADC_1" writes data. For every other resource,
                // including "ADC_2", this method returns without touching the writer.
                if (m_ResourceName.Equals("ADC_1"))
                {
                    IRCControlRun ifObj = m_DeviceObj as IRCControlRun;
                    if (ifObj != null)
                    {
                        ifObj.SaveDataToFile(LcDataWriter);
                    }
                }

            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceLevelMain, "SCICControlDevic::SaveSCICData", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevelDetail, "SCICControlDevic::SaveSCICData");
            }
        }

        public void ProcessDeviceNotification (string deviceID, eventTypes eventType)
        {
            try
            {
                TraceMe.Entry(TraceLevelDetail, "SCICControlDevic::ProcessDeviceNotification");

                // Stays empty, so ProcessMethodChanged always receives an empty method file name
                // from here.
                string methodFileName = string.Empty;
                //Currently 'Method changed' is the only DeviceNotification sent by SCIC driver.
                if (eventType == eventTypes.eMethodUpdated)
                {
                    // Every event type other than eMethodUpdated is ignored. The deviceID from the
                    // driver is passed on unchanged.
                    m_StateHandlerObj.ProcessMethodChanged(deviceID, methodFileName);
                }
            }
            catch (Exception ex)
            {
                // Unlike the private state handlers, exceptions here are rethrown to whoever
                // raised the notification.
                TraceMe.TracePrint(TraceLevelDetail, "SCICControlDevic::ProcessDeviceNotification", ex.Message);
                throw;
            }
            finally 
            { 
                TraceMe.Exit(TraceLevelDetail, "SCICControlDevic::ProcessDeviceNotification"); 
            }
        }
        /// <summary>
        /// ProcessMassIonStateChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        public void ProcessMassIonStateChanged(object sender, EventConverter.MassIonStateChangeEventArgs args)
        {
            // Relays the new value tagged with this device's resource name. args is dereferenced
            // without a check, so it must not be null.
            m_StateHandlerObj.OnFireMassIonStateChanged(m_ResourceName, args.Value);
        }

        protected void m_SCICEventHandler_ConfigChange(object sender, EventConverter.ConfigChangeEventArgs args)
        {
            // Passes the changed configuration name and value through, tagged with the resource
            // name.
            m_StateHandlerObj.FireSCICConfigChange(m_ResourceName, args.Name, args.Value);
        }
        #endregion

        #region IDevice Members (Convert SCICDriverAbstract event to IDevice event)

        /// <summary>
        /// Rebuilds a RapidControl state snapshot from the four cached m_Curr* values. Each switch
        /// maps an internal enum member to the one with the same name, and any unlisted value falls
        /// to the default case.
        /// </summary>
        public IRCBasicStates GetBasicStates()
        {
            const string CTraceActivity = "SCICControlDevice.GetBasicStates";
            TraceMe.Entry(TraceLevelMain, CTraceActivity);
            try
            {
                // Connection state - set default state first
                EDeviceConnectionStates state = EDeviceConnectionStates.Unknown;
                // Reads the cached value set by SetDeviceConnectionState. Before any event
                // arrives, it holds whatever the base class initialized.
                DeviceConnectionStates iConnState = m_CurrConnectionStates;
                
                switch (iConnState)
                {
                    case DeviceConnectionStates.Connected:
                            state = EDeviceConnectionStates.Connected;
                        break;
                    case DeviceConnectionStates.Connecting:
                            state = EDeviceConnectionStates.Connecting;
                        break;
                    case DeviceConnectionStates.Disconnected:
                            state = EDeviceConnectionStates.Disconnected;
                        break;

                    case DeviceConnectionStates.Unknown:
                    default:
                        state = EDeviceConnectionStates.Unknown;
                        break;
                }

                // Error state
                EDeviceErrorStates eErrorState = EDeviceErrorStates.NoError;
                DeviceErrorStates iErrorState = m_CurrDeviceErrorStates;
                // Unlisted error values collapse to NoError.
                switch (iErrorState)
                {
                    case DeviceErrorStates.NonRecoverableError:
                        eErrorState = EDeviceErrorStates.NonRecoverableError;
                        break;

                    case DeviceErrorStates.RecoverableError:
                        eErrorState = EDeviceErrorStates.RecoverableError;
                        break;

                    case DeviceErrorStates.NoError:
                    default:
                        eErrorState = EDeviceErrorStates.NoError;
                        break;
                }

                // Ready state
                EDeviceReadyStates eReadyState = EDeviceReadyStates.NotReady;
                DeviceReadyStates iReadyState = m_CurrDeviceReadyStates;

                // The default branch overrides the NotReady initializer, so an unlisted ready
                // value is reported as Ready, not NotReady.
                switch (iReadyState)
                {
                    case DeviceReadyStates.NotReady:
                        eReadyState = EDeviceReadyStates.NotReady;
                        break;

                    case DeviceReadyStates.Standby:
                        eReadyState = EDeviceReadyStates.Standby;
                        break;

                    case DeviceReadyStates.Ready:
                    default:
                        eReadyState = EDeviceReadyStates.Ready;
                        break;
                }

                // Run state
                EDeviceRunStates eRunState = EDeviceRunStates.None;
                DeviceRunStates iRunState = m_CurrDeviceRunStates;
                // Unlisted run values collapse to None.
                switch (iRunState)
                { 
                    case DeviceRunStates.Starting:
                        eRunState = EDeviceRunStates.Starting;
                        break;
                    
                    case DeviceRunStates.Preparing:
                        eRunState = EDeviceRunStates.Preparing;
                        break;
                    
                    case DeviceRunStates.PreRun:
                        eRunState = EDeviceRunStates.PreRun;
                        break;
                    
                    case DeviceRunStates.Running:
                        eRunState = EDeviceRunStates.Running;
                        break;

                    case DeviceRunStates.PostRun:
                        eRunState = EDeviceRunStates.PostRun;
                        break;

                    case DeviceRunStates.Aborting:
                        eRunState = EDeviceRunStates.Aborting;
                        break;

                    case DeviceRunStates.ReadingData:
                        eRunState = EDeviceRunStates.ReadingData;
                        break;

                    case DeviceRunStates.None:
                    default:
                        eRunState = EDeviceRunStates.None;
                        break;
                }

                // Argument order is connection, error, ready, run.
                return new RCBasicStates(state, eErrorState, eReadyState, eRunState);                
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceLevelMain, CTraceActivity, ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevelMain, CTraceActivity);
            }

        }

        public IRCBasicStateInfos GetBasicStateInfos()
        {
            const string CTraceActivity = "SCICControlDevice.GetBasicStateInfos";
            TraceMe.Entry(TraceLevelMain, CTraceActivity);
            try
            {
                // For now, always send the text
                RCControlRunBase baseDevObj = m_DeviceObj as RCControlRunBase;
                // The wrapper's not-ready text is used for whichever single state category is
                // considered the cause, as decided below.
                string notSupText = baseDevObj.GetNotReadyText();

                // Set up the empty array
                string[] connStateInfos = new string[1];
                string[] errorStateInfos = new string[1];
                string[] readyStateInfos = new string[1];
                // Each array holds exactly one entry and starts empty. At most one of the three is
                // filled, because the checks below form an else-if chain.
                connStateInfos[0] = string.Empty;
                errorStateInfos[0] = string.Empty;
                readyStateInfos[0] = string.Empty;

                // Set up the connection state info.
                // only set state info if there is a state
                if (m_CurrConnectionStates == DeviceConnectionStates.Disconnected)
                {
                    // Priority is disconnected, then non-recoverable error, then not ready. For
                    // example, a disconnected device that is also NotReady gets text only in the
                    // connection info; a connected device with a RecoverableError that is Ready
                    // gets no text at all.
                    connStateInfos[0] = notSupText;
                }
                else if (m_CurrDeviceErrorStates == DeviceErrorStates.NonRecoverableError)
                {
                    // Error state
                    errorStateInfos[0] = notSupText;
                }
                else if (m_CurrDeviceReadyStates == DeviceReadyStates.NotReady)
                {
                    // Ready state
                    readyStateInfos[0] = notSupText;
                }

                // The constructor takes error, ready, connection order, which differs from the
                // order in which the arrays are declared.
                IRCBasicStateInfos stateInfos = new RCBasicStateInfos(errorStateInfos, readyStateInfos, connStateInfos);
                
                return stateInfos;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceLevelMain, CTraceActivity, ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevelMain, CTraceActivity);
            }
        }
        #endregion
    }
}
