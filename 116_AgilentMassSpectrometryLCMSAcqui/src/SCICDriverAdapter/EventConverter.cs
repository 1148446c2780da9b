/*
 * Turns change, error and event notifications from a driver object into run, ready, error,
 * connection, raw-data, mass-ion and configuration events for the acquisition layer. The
 * constructor subscribes to whichever notification interfaces the object implements. OnChange then
 * routes each change by its location string to a Process method, and most of those normalise the
 * value with CvtToStateValue before raising events. These handlers share mutable fields: the
 * adapter run phase, the last device run code and the run-issued, run-started, load-setpoint and
 * ready flags. Callers set DeviceName and RunHasIssued and read the flags, and they call
 * UnRegisterEvent to detach.
 */
using System;
using System.Threading;
using System.Collections.Generic;
using Agilent.MassSpectrometry.LCMSAcquisition.BralaLix;
using CommonResource = Agilent.MassSpectrometry.LCMSAcquisition.BralaLix.CommonEnum;
using ResourceName = SCICDriverAdapter.Properties.Resources;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;

namespace Agilent.MassSpectrometry.LCMSAcquisition.SCICDriverAdapter
{
    /// <summary>
    /// Not being a pure function.
    /// It has states(in memeber variables, for example, the values for connect, configmode) 
    /// that are initialized by some other functions
    /// </summary>
    public class EventConverter
    {
        /// <summary>
        /// Carries the integer from the REFMASSESIONSFOUND location; FireMassIonStateChange unboxes
        /// it directly, so the driver value must be a boxed int.
        /// </summary>
        public class MassIonStateChangeEventArgs
            : System.EventArgs
        {
            private readonly int value;
            public MassIonStateChangeEventArgs(int value)
            {
                this.value = value;
            }

            public int Value
            {
                get
                {
                    return value;
                }
            }
        }
        /// <summary>
        /// Name is a fixed label chosen in OnChange ("FirmwareVersion", "SerialNumber" or
        /// "ModelNumber"); Value is the driver's string unchanged.
        /// </summary>
        public class ConfigChangeEventArgs
            : System.EventArgs
        {
            private readonly string value;
            private readonly string name;

            public ConfigChangeEventArgs(string name, string value)
            {
                this.name = name;
                this.value = value;
            }

            public string Name
            {
                get
                {
                    return name;
                }
            }

            public string Value
            {
                get
                {
                    return value;
                }
            }
        }

        /// <summary>
        /// Set by an as-cast in the constructor, so it is null when the driver object does not
        /// implement this interface.
        /// </summary>
        protected INSTIFACETYPELIBLib.IChemInstrumentComponent m_InstrumentComponent;
        /// <summary>
        /// Source of OnChange; null when the driver object lacks the interface, which the
        /// constructor and UnRegisterEvent both check before touching it.
        /// </summary>
        protected HpChemIfc.IChemNotifySink_Event m_IChemNotifySinkEvent;
        /// <summary>
        /// Source of OnError and OnEvent; null-guarded in the same way as the change sink.
        /// </summary>
        protected INSTIFACETYPELIBLib.IChemNotifyDevice_Event m_IChemNotifyDeviceEvent;
        /// <summary>
        /// True after a not-ready value of 0 arrives and false after any other value; callers may
        /// also overwrite it through InitForRunReady.
        /// </summary>
        protected bool m_InitForRunReady;
        /// <summary>
        /// Adapter-level run phase. It starts as eRIdle and is changed only through
        /// SetCurrSCICAdapterRunState, which reads the old value before replacing it.
        /// </summary>
        protected SCICAdapterRunStates m_CurrSCICAdpaterRunState;
        /// <summary>
        /// Last device run code recorded by ProcessRunState as an SCICRunStates int; it is 0 until
        /// the first run state arrives. Waiting may be recorded as Standby and Degraded as Error,
        /// so it is not always the code received.
        /// </summary>
        protected int m_CurrACQResourceState;
        /// <summary>
        /// Set by callers through RunHasIssued. It is cleared when Waiting arrives after a run or a
        /// stop, and when raw data reports NotReady.
        /// </summary>
        protected bool m_runHasIssued;
        /// <summary>
        /// Written by OnChange from the isloadsetpointsongoing location and polled by
        /// CheckLoadSetpointIsDone, so the two run on different call paths that share this flag.
        /// </summary>
        protected bool m_loadSetpointIsDone;
        /// <summary>
        /// True only on the transition into Running; every Waiting notification clears it.
        /// </summary>
        protected bool m_runStarted;
        /// <summary>
        /// Compared with "CTCPAL_1" and "ADC_1" to choose device-specific connection handling and
        /// message rewriting.
        /// </summary>
        protected string m_deviceName;

        /// <summary>
        /// Signature of DeviceNotification, which is raised only through FireDeviceNotification.
        /// </summary>
        public delegate void SCICDeviceNotificationEventHandle(string deviceID, eventTypes eventType);

        public delegate void ConnectionStateEventHandler(Agilent.RapidControl.Types.EDeviceConnectionStates eState);

        public delegate void RunStateEventHandler(Agilent.RapidControl.Types.EDeviceRunStates eState);

        public delegate void ReadyStateEventHandler(Agilent.RapidControl.Types.EDeviceReadyStates eState);

        public delegate void ErrorStateEventHandler(Agilent.RapidControl.Types.EDeviceErrorStates eState);

        public delegate void LogErrorEventHandler(Agilent.RapidControl.Types.ELogErrorCodes nErrorCode, string strErrorMessage, string strLocalizedMessage);

        public delegate void RawDataEventHandler(CommonResource.RawDataStates eState);

        public delegate void MassIonStateChangeHandler(object sender, MassIonStateChangeEventArgs args);

        public delegate void ConfigChangeHandler(object sender, ConfigChangeEventArgs args);

        public event SCICDeviceNotificationEventHandle DeviceNotification;

        /// <summary>
        /// Listens to the driver object: its value changes (run, not-ready, raw data, injector
        /// states), its errors and its events.
        /// </summary>
        public EventConverter(object SCICDeviceObj)
        {
            // The as-casts give null instead of throwing, so one driver object may supply any
            // subset of the three interfaces.
            m_InstrumentComponent = SCICDeviceObj as INSTIFACETYPELIBLib.IChemInstrumentComponent;
            m_IChemNotifySinkEvent = SCICDeviceObj as HpChemIfc.IChemNotifySink_Event;
            m_IChemNotifyDeviceEvent = SCICDeviceObj as INSTIFACETYPELIBLib.IChemNotifyDevice_Event;
            // Starting idle makes the first Waiting with a run issued map to pre-run in
            // ProcessRunState.
            m_CurrSCICAdpaterRunState = SCICAdapterRunStates.eRIdle;
            if (m_IChemNotifySinkEvent != null)
            {
                // The driver's event now holds a delegate to this instance, which stays referenced
                // and keeps receiving calls until UnRegisterEvent removes it.
                m_IChemNotifySinkEvent.OnChange += OnChange;
            }
            if (m_IChemNotifyDeviceEvent != null)
            {
                m_IChemNotifyDeviceEvent.OnError += OnError;
                m_IChemNotifyDeviceEvent.OnEvent += OnEvent;
            }
        }

        /// <summary>
        /// Stops listening to the driver object.
        /// </summary>
        public void UnRegisterEvent()
        {
            // Mirrors the constructor's subscriptions with the same null checks, removing exactly
            // the handlers that were added.
            if (m_IChemNotifySinkEvent != null)
            {
                m_IChemNotifySinkEvent.OnChange -= OnChange;
            }
            if (m_IChemNotifyDeviceEvent != null)
            {
                m_IChemNotifyDeviceEvent.OnError -= OnError;
                m_IChemNotifyDeviceEvent.OnEvent -= OnEvent;
            }
        }

        #region Public Properties

        /// <summary>
        /// Reflects the last not-ready notification; a caller can reset it to false before waiting
        /// for the device to report ready again.
        /// </summary>
        public bool InitForRunReady
        {
            get { return m_InitForRunReady; }
            set { m_InitForRunReady = value; }
        }

        /// <summary>
        /// CheckLoadSetpointIsDone returns and signals at once when this is already true, so a
        /// caller must clear it before starting that wait.
        /// </summary>
        public bool LoadSetpointIsDone
        {
            get { return m_loadSetpointIsDone; }
            set { m_loadSetpointIsDone = value; }
        }

        /// <summary>
        /// Decides whether Waiting, ReadyForInject and Preparing are reported as pre-run; it should
        /// be set true before the run is started on the device.
        /// </summary>
        public bool RunHasIssued
        {
            get { return m_runHasIssued; }
            set { m_runHasIssued = value; }
        }

        /// <summary>
        /// Read-only; only ProcessRunState changes it.
        /// </summary>
        public bool RunStarted
        {
            get { return m_runStarted; }
        }

        /// <summary>
        /// OnEvent calls Equals on this value without a null check, so it must be set before the
        /// driver raises any event notification.
        /// </summary>
        public string DeviceName
        {
            get { return m_deviceName; }
            set { m_deviceName = value; }
        }
        #endregion

        #region Event handling 
        /// <summary>
        /// Each event is raised synchronously inside the driver's callback, and every raise is
        /// null-checked, so having no subscribers is allowed.
        /// </summary>
        public event ConnectionStateEventHandler SetDeviceConnectionState;
        public event RunStateEventHandler SetDeviceRunState;
        public event ReadyStateEventHandler SetDeviceReadyState;
        public event ErrorStateEventHandler SetDeviceErrorState;
        public event LogErrorEventHandler LogError;
        public event RawDataEventHandler SetRawDataState;
        public event MassIonStateChangeHandler MassIonStateChange;
        public event ConfigChangeHandler ConfigChanged;
        #endregion
        /// <summary>
        /// On chage event handler for SCIC
        /// </summary>
        public void OnChange(int dwCookie, string location, string format, object value)
        {
            // Dispatches on exact location strings: state locations accept both the lowercase
            // "actual.ndr[...]" form and the "REG[ACTUAL].OBJ[1].NDR[...]" form with ordinal
            // case-sensitive comparison. Mass-ion and configuration locations compare
            // case-insensitively. Locations that match no branch are ignored without error.
            try
            {
                TraceMe.Entry(TraceLevel.DATAACQUISITION_ADAPTERS_API, "EventConverter::OnChange");
                // string.Format writes a null value as an empty string, so the trace never throws
                // on null here.
                string onMsg = string.Format("State from SCIC for location={0} and value = {1}", location, value);
                TraceMe.TracePrint(TraceLevel.DATAACQUISITION_ADAPTERS_API, "EventConverter::OnChange", onMsg);

                // A null location throws here; the catch below traces the message and rethrows it
                // to the driver.
                if (location.Equals("actual.ndr[runstate]") || location.Equals("REG[ACTUAL].OBJ[1].NDR[RUNSTATE]"))
                {
                    ProcessRunState(value);
                }
                else if (location.Equals("actual.ndr[nrdystate]") || location.Equals("REG[ACTUAL].OBJ[1].NDR[NRDYSTATE]"))
                {
                    ProcessNotReadyState(value);
                }
                else if (location.Equals("actual.ndr[rawdatastate]") ||
                    location.Equals("actual.ndr[RawdataState]") ||
                    location.Equals("REG[ACTUAL].OBJ[1].NDR[RAWDATASTATE]"))
                {
                    ProcessRawDataState(value);
                }
                else if (location.Equals("actual.ndr[errorstate]") || location.Equals("REG[ACTUAL].OBJ[1].NDR[ERRORSTATE]"))
                {
                    ProcessErrorState(value);
                }
                else if (location.Equals("actual.ndr[injectorstatus]"))
                {
                    // Only the lowercase form is recognised for injector status; a REG-style
                    // location for it falls through and is ignored.
                    ProcessInjectorStatus(value);
                }
                else if (location.Equals("actual.ndr[RunTime]") || location.Equals("REG[ACTUAL].OBJ[1].NDR[RUNTIME]"))
                {
                    ;  // IGNORE runtime since it is not displayed.
                }
                else if (location.Equals("actual.ndr[isloadsetpointsongoing]"))
                {
                    // Requires a boxed double, so any other type throws InvalidCastException. A
                    // value of 0 means no load is ongoing, so the flag becomes true; for example,
                    // 1.0 sets it to false.
                    double isadcdone = (double)value;
                    if (isadcdone == 0)
                    {
                        m_loadSetpointIsDone = true;
                    }
                    else
                    {
                        m_loadSetpointIsDone = false;
                    }
                }
             
                else if (location.Equals("REG[ACTUAL].OBJ[1].NDR[REFMASSESIONSFOUND]", StringComparison.OrdinalIgnoreCase))
                {
                    // Case-insensitive match, so "reg[actual]..." in any letter case also triggers
                    // the mass-ion event.
                    FireMassIonStateChange(value);
                }
                else if (location.Equals("REG[CONFIGURATION].OBJ[1].NDR[FIRMWAREVERSION]", StringComparison.OrdinalIgnoreCase))
                {
                    // Both location spellings for firmware map to the same "FirmwareVersion"
                    // label, so subscribers see one name whichever form the driver uses.
                    FireConfigChange("FirmwareVersion", value);
                }
                else if (location.Equals("configuration.ndr[FIRMWAREVERSION]", StringComparison.OrdinalIgnoreCase))
                {
                    FireConfigChange("FirmwareVersion", value);
                }
                else if (location.Equals("REG[CONFIGURATION].OBJ[1].NDR[COMPONENTSN]", StringComparison.OrdinalIgnoreCase))
                {
                    // Serial number is likewise accepted in both spellings under "SerialNumber".
                    FireConfigChange("SerialNumber", value);
                }
                else if (location.Equals("configuration.ndr[ComponentSN]", StringComparison.OrdinalIgnoreCase))
                {
                    FireConfigChange("SerialNumber", value);
                }
                else if (location.Equals("REG[CONFIGURATION].OBJ[1].NDR[COMPONENTMODEL]", StringComparison.OrdinalIgnoreCase))
                {
                    // Model number is recognised only in the REG form.
                    FireConfigChange("ModelNumber", value);
                }
            }
            catch (System.Exception exc)
            {
                TraceMe.TracePrint(TraceLevel.ERROR, "EventConverter::OnChange", exc.Message);
                // A bare throw rethrows the original exception with its stack trace after it has
                // been traced.
                throw;
            }
            finally
            {
                // Exit is traced in finally, so every Entry trace gets a matching Exit even when a
                // handler throws.
                TraceMe.Exit(TraceLevel.DATAACQUISITION_ADAPTERS_API, "EventConverter::OnChange");
            }
        }
        private void FireMassIonStateChange(object value)
        {
            TraceMe.Entry(TraceLevel.DATAACQUISITION_ADAPTERS_API, "EventConverter::FireMassIonStateChange");
            try
            {
                // Unlike CvtToStateValue, this is a direct unbox: a boxed double or short throws
                // InvalidCastException, which is traced and rethrown.
                MassIonStateChangeEventArgs args = new MassIonStateChangeEventArgs((int)value);

                // Subscribers are invoked in subscription order; an exception from one of them
                // stops the rest and propagates through the catch.
                if (MassIonStateChange != null)
                    MassIonStateChange(this, args);
            }
            catch (System.Exception exc)
            {
                TraceMe.TracePrint(TraceLevel.ERROR, "EventConverter::FireMassIonStateChange", exc.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.DATAACQUISITION_ADAPTERS_API, "EventConverter::FireMassIonStateChange");
            }
        }
        private void FireConfigChange(string name, object value)
        {
            TraceMe.Entry(TraceLevel.DATAACQUISITION_ADAPTERS_API, "EventConverter::FireConfigChange");
            try
            {
                // A null value passes through as a null Value, while a non-string value throws
                // InvalidCastException.
                ConfigChangeEventArgs args = new ConfigChangeEventArgs(name, (string)value);

                if (ConfigChanged != null)
                    ConfigChanged(this, args);
            }
            catch (System.Exception exc)
            {
                TraceMe.TracePrint(TraceLevel.ERROR, "EventConverter::FireConfigChange", exc.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.DATAACQUISITION_ADAPTERS_API, "EventConverter::FireConfigChange");
            }
        }


        /// <summary>
        /// Read location: actual.ndr[isloadsetpointsongoing]
        /// </summary>
        public void CheckLoadSetpointIsDone(System.Object stateInfo)
        {
            // stateInfo must be an AutoResetEvent. It is set only when the flag turns true, so a
            // waiter gets no signal on timeout and must rely on its own timeout.
            try
            {
                TraceMe.Entry(TraceLevel.DATAACQUISITION_ADAPTERS_API, "EventConverter::CheckLoadSetpointIsDone");

                // The load setpoint expires in 60 seconds
                int count = 0;
                // Polls the flag every 100 ms; only OnChange, a caller using LoadSetpointIsDone or
                // the timeout ends the loop.
                while (!m_loadSetpointIsDone)
                {
                    System.Threading.Thread.Sleep(100);
                    count = count + 100;
                    // count adds up the sleep time only, not the real elapsed time. If ADC_TIMEOUT
                    // were 60000, the check first succeeds when count reaches 60100, after 601
                    // sleeps.
                    if (count > RCControlRunBase.ADC_TIMEOUT)
                    {
                        TraceMe.TraceInfo(TraceLevel.DATAACQUISITION_ADAPTERS_API, "EventConverter::CheckLoadSetpointIsDone",
                            "No response from ADC in {0} seconds", (RCControlRunBase.ADC_TIMEOUT / 1000));
                        // Integer division truncates the seconds shown, e.g. a timeout of 2500 ms
                        // is reported as 2.
                        string errorMessage = String.Format(ResourceName.IDS_ADC_TIMEOUT, (RCControlRunBase.ADC_TIMEOUT / 1000));
                        if (LogError != null)
                            LogError((Agilent.RapidControl.Types.ELogErrorCodes)(int)(HRESULTS.AGILENT_S_TIMEOUT), errorMessage, errorMessage);
                        return;
                    }
                    TraceMe.TracePrint(TraceLevel.ERROR, "EventConverter::CheckLoadSetpointIsDone", "I am still here");
                }
                ((AutoResetEvent)stateInfo).Set();
            }
            catch (System.Exception exc)
            {
                TraceMe.TracePrint(TraceLevel.ERROR, "EventConverter::CheckLoadSetpointIsDone", exc.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.DATAACQUISITION_ADAPTERS_API, "EventConverter::CheckLoadSetpointIsDone");
            }
        }

        /// <summary>
        /// Raises only the pre-run event and touches no state; SetCurrSCICAdapterRunState calls it
        /// for eRPrerun.
        /// </summary>
        public void SetPreRunState()
        {
            if (SetDeviceRunState != null)
                SetDeviceRunState(Agilent.RapidControl.Types.EDeviceRunStates.ePreRunning);
        }

        /// <summary>
        /// Acts only on the exact text "READY;" while the adapter is in eRRunStopped, then reports
        /// the device offline and raw data not acquiring. Any other text or phase does nothing.
        /// </summary>
        public void ProcessInjectorStatus(object value)
        {
            try
            {
                TraceMe.Entry(TraceLevel.DATAACQUISITION_ADAPTERS_API, "EventConverter::ProcessInjectorStatus");
                // A non-string value throws InvalidCastException; a null value makes the Equals
                // call below throw. Both are traced and rethrown.
                string injector = (string)value;
                if (injector.Equals("READY;") && (m_CurrSCICAdpaterRunState == SCICAdapterRunStates.eRRunStopped))
                {
                    if (SetDeviceRunState != null)
                        SetDeviceRunState(Agilent.RapidControl.Types.EDeviceRunStates.eOffline);
                    
                    if (SetRawDataState != null)
                        SetRawDataState(CommonResource.RawDataStates.eRawDataNotAcquiring);
                }
            }
            catch (System.Exception exc)
            {
                TraceMe.TracePrint(TraceLevel.ERROR, "EventConverter::ProcessInjectorStatus", exc.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.DATAACQUISITION_ADAPTERS_API, "EventConverter::ProcessInjectorStatus");
            }
        }

        /// <summary>
        /// Formats the last recorded device run code as a decimal string; it is "0" before any run
        /// state has arrived.
        /// </summary>
        public string GetCurrRunStateValueStr()
        {
            int s = m_CurrACQResourceState;
            return string.Format("{0}", s);
        }

        /// <summary>
        /// Normalises a boxed driver value to int by exact runtime type: double truncates toward
        /// zero (3.9 gives 3), bool gives 0 or 1, int and short pass through, and ulong keeps its
        /// low 32 bits in an unchecked context. Any other type, such as float, long or string,
        /// returns -1. A null value throws on GetType and is rethrown.
        /// </summary>
        public int CvtToStateValue(object value)
        {
            int result = -1;
            TraceMe.Entry(9, "EventConverter::CvtToStateValue");
            try
            {
                Type type = value.GetType();

                if (type == typeof(double))
                {
                    double reValue = (double)value;
                    result = (int)reValue;
                }
                else if (type == typeof(Int32))
                {
                    int iReValue = (int)value;
                    result = iReValue;
                }
                else if (type == typeof(Boolean))
                {
                    Boolean bReValue = (Boolean)value;
                    if (bReValue == false)
                    {
                        result = 0;
                    }
                    else
                    {
                        result = 1;
                    }
                }
                else if (type == typeof(UInt64))
                {
                    ulong uiReValue = (ulong)value;
                    result = (int)uiReValue;
                }
                else if (type == typeof(short))
                {
                    short sReValue = (short)value;
                    result = sReValue;
                }
                return result;
            }
            catch (System.Exception exc)
            {
                TraceMe.TracePrint(TraceLevel.DATAACQUISITION_ADAPTERS_API, "EventConverter::CvtToStateValue", exc.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(9, "EventConverter::CvtToStateValue");
            }
        }

        /// <summary>
        /// Maps a device run code to run and connection events and records the code in
        /// m_CurrACQResourceState. Codes with no case, including the -1 from an unsupported value
        /// type, change nothing.
        /// </summary>
        public void ProcessRunState(object value)
        {
            string strTraceSource = "EventConverter.ProcessRunState";

            TraceMe.Entry(TraceLevel.DATAACQUISITION_ADAPTERS_API, strTraceSource);
            try
            {
                int stateInt = CvtToStateValue(value);
                string traceMsg = string.Format("Receive Run State from SCIC devie: {0}\n", stateInt);
                TraceMe.TraceInfo(TraceLevel.DATAACQUISITION_ADAPTERS_API, strTraceSource, traceMsg);
                switch (stateInt)
                {
                    // Waiting has four branches. Idle with a run issued means the run is about to
                    // start, so pre-run is reported. RunStopped or Run means the run has ended, so
                    // the device goes offline and the run flag is cleared. No run issued means
                    // plain standby. A run issued in any other phase, such as eRPrerun, stays
                    // pre-run.
                    case (int)SCICRunStates.Waiting:
                        traceMsg = string.Format("State: WAITING, m_runHasIssued = {0}, m_CurrSCICAdapterRunState = {1}, stateInt = {2}\n",
                            m_runHasIssued, m_CurrSCICAdpaterRunState, stateInt);
                        TraceMe.TraceInfo(TraceLevel.DATAACQUISITION_ADAPTERS_API, strTraceSource, traceMsg);
                        if ((m_CurrSCICAdpaterRunState == SCICAdapterRunStates.eRIdle) && m_runHasIssued)
                        {
                            if (SetDeviceRunState != null)
                                SetDeviceRunState(Agilent.RapidControl.Types.EDeviceRunStates.ePreRunning);
                            m_CurrACQResourceState = (int)SCICRunStates.Waiting;
                        }
                        else if (m_CurrSCICAdpaterRunState == SCICAdapterRunStates.eRRunStopped
                            || m_CurrSCICAdpaterRunState == SCICAdapterRunStates.eRRun)
                        {
                            if (SetDeviceRunState != null)
                                SetDeviceRunState(Agilent.RapidControl.Types.EDeviceRunStates.eOffline);
                            m_CurrACQResourceState = (int)SCICRunStates.Standby;
                            m_runHasIssued = false;
                        }
                        else if (m_runHasIssued == false)
                        {
                            // For "CTCPAL_1" the connection is also reported online here, because
                            // this branch is where that device settles in standby.
                            if (SetDeviceRunState != null)
                                SetDeviceRunState(Agilent.RapidControl.Types.EDeviceRunStates.eOffline);
                            //setting the connection if for the TELBEZO device only
                            if (!string.IsNullOrEmpty(m_deviceName) && m_deviceName.Equals("CTCPAL_1"))
                            {
                                TraceMe.TraceInfo(TraceLevel.DATAACQUISITION_ADAPTERS_API, strTraceSource, "Setting connection state for '{0}' as online", m_deviceName);
                                if (SetDeviceConnectionState != null)
                                    SetDeviceConnectionState(Agilent.RapidControl.Types.EDeviceConnectionStates.eOnline);
                            }
                            m_CurrACQResourceState = (int)SCICRunStates.Standby;
                        }
                        else
                        {
                            if (SetDeviceRunState != null)
                                SetDeviceRunState(Agilent.RapidControl.Types.EDeviceRunStates.ePreRunning);
                            m_CurrACQResourceState = (int)SCICRunStates.Waiting;
                        }
                        // Cleared on every Waiting so that the next entry into Running sets it
                        // again.
                        m_runStarted = false;
                        break;
                    case (int)SCICRunStates.ReadyForInject:
                        traceMsg = string.Format("State: WAITING, m_runHasIssued = {0}, m_CurrSCICAdapterRunState = {1}, stateInt = {2}\n",
                            m_runHasIssued, m_CurrSCICAdpaterRunState, stateInt);
                        TraceMe.TraceInfo(TraceLevel.DATAACQUISITION_ADAPTERS_API, strTraceSource, traceMsg);
                        // Without an issued run, ReadyForInject raises nothing and leaves the
                        // recorded code unchanged.
                        if (m_runHasIssued)
                        {
                            if (SetDeviceRunState != null)
                                SetDeviceRunState(Agilent.RapidControl.Types.EDeviceRunStates.ePreRunning);
                            m_CurrACQResourceState = (int)SCICRunStates.Waiting;
                        }
                        break;
                    case (int)SCICRunStates.Preparing:
                        traceMsg = string.Format("State: PREPARING, m_runHasIssued = {0}, m_CurrSCICAdapterRunState = {1}, stateInt = {2}\n",
                            m_runHasIssued, m_CurrSCICAdpaterRunState, stateInt);
                        TraceMe.TraceInfo(TraceLevel.DATAACQUISITION_ADAPTERS_API, strTraceSource, traceMsg);
                        // Preparing behaves like ReadyForInject: pre-run is reported only while a
                        // run is issued.
                        if (m_runHasIssued)
                        {
                            if (SetDeviceRunState != null)
                                SetDeviceRunState(Agilent.RapidControl.Types.EDeviceRunStates.ePreRunning);
                            m_CurrACQResourceState = (int)SCICRunStates.Waiting;
                        }
                        break;
                    // Standby always reports offline; only "ADC_1" additionally reports its
                    // connection online.
                    case (int)SCICRunStates.Standby:
                        if (SetDeviceRunState != null)
                            SetDeviceRunState(Agilent.RapidControl.Types.EDeviceRunStates.eOffline);
                        if (!string.IsNullOrEmpty(m_deviceName) && m_deviceName.Equals("ADC_1"))
                        {
                            TraceMe.TraceInfo(TraceLevel.DATAACQUISITION_ADAPTERS_API, strTraceSource, "Setting connection state for '{0}' as online", m_deviceName);
                            if (SetDeviceConnectionState != null)
                                SetDeviceConnectionState(Agilent.RapidControl.Types.EDeviceConnectionStates.eOnline);
                        }
                        m_CurrACQResourceState = (int)SCICRunStates.Standby;
                        break;
                    case (int)SCICRunStates.Prepared:
                        // Prepared is the one device code reported as eReady.
                        if (SetDeviceRunState != null)
                            SetDeviceRunState(Agilent.RapidControl.Types.EDeviceRunStates.eReady);
                        m_CurrACQResourceState = (int)SCICRunStates.Prepared;
                        break;
                    case (int)SCICRunStates.Injecting:
                        if (SetDeviceRunState != null)
                            SetDeviceRunState(Agilent.RapidControl.Types.EDeviceRunStates.eInjecting);
                        m_CurrACQResourceState = (int)SCICRunStates.Injecting;
                        break;
                    case (int)SCICRunStates.Running:
                        if (SetDeviceRunState != null)
                            SetDeviceRunState(Agilent.RapidControl.Types.EDeviceRunStates.eRunning);
                        // eRRun matches neither special case in SetCurrSCICAdapterRunState, so
                        // this call only records the phase and raises no extra event.
                        SetCurrSCICAdapterRunState(SCICAdapterRunStates.eRRun);
                        // Compares against the previously recorded code, so only a transition sets
                        // the flag. For example, Prepared then Running sets it true, and a
                        // repeated Running leaves it as it is.
                        if (stateInt != m_CurrACQResourceState)
                        {
                            m_runStarted = true;
                        }
                        m_CurrACQResourceState = (int)SCICRunStates.Running;
                        break;
                    case (int)SCICRunStates.Local:
                        if (SetDeviceRunState != null)
                            SetDeviceRunState(Agilent.RapidControl.Types.EDeviceRunStates.eIdle);
                        m_CurrACQResourceState = (int)SCICRunStates.Local;
                        break;
                    // Degraded and Error share one branch and are both recorded as Error, so
                    // GetCurrRunStateValueStr cannot tell them apart.
                    case (int)SCICRunStates.Degraded:
                    case (int)SCICRunStates.Error:
                        if (SetDeviceConnectionState != null)
                            SetDeviceConnectionState(Agilent.RapidControl.Types.EDeviceConnectionStates.eError);
                        if (SetDeviceRunState != null)
                            SetDeviceRunState(Agilent.RapidControl.Types.EDeviceRunStates.eUnknown);
                        m_CurrACQResourceState = (int)SCICRunStates.Error;
                        break;
                    // Only a connection event is raised for Offline; run-state subscribers hear
                    // nothing from this case.
                    case (int)SCICRunStates.Offline:
                        if (SetDeviceConnectionState != null)
                            SetDeviceConnectionState((Agilent.RapidControl.Types.EDeviceConnectionStates.eOnline));
                        m_CurrACQResourceState = (int)SCICRunStates.Offline;
                        break;
                    default:
                        break;
                }
            }
            catch (System.Exception exc)
            {
                TraceMe.TraceException(TraceLevel.DATAACQUISITION_ADAPTERS_API, strTraceSource, exc);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.DATAACQUISITION_ADAPTERS_API, strTraceSource);
            }
        }

        /// <summary>
        /// Treats 0 as no not-ready condition, giving eReady and setting InitForRunReady. Any other
        /// value, including true (1) and the -1 from an unsupported type, gives eNotReady and
        /// clears it.
        /// </summary>
        public void ProcessNotReadyState(object value)
        {
            try
            {
                TraceMe.Entry(TraceLevel.DATAACQUISITION_ADAPTERS_API, "EventConverter::ProcessNotReadyState");
                Console.WriteLine("I am in ProcessNotReadyState1\n");
                int stateInt = CvtToStateValue(value);
                Console.WriteLine("I am in ProcessNotReadyState2\n");
                if (stateInt == 0)
                {
                    Console.WriteLine("I am in ProcessNotReadyState3\n");
                    if (SetDeviceReadyState != null)
                        SetDeviceReadyState(Agilent.RapidControl.Types.EDeviceReadyStates.eReady) ;
                    m_InitForRunReady = true;
                }
                else
                {
                    Console.WriteLine("I am in ProcessNotReadyState4\n");
                    if (SetDeviceReadyState != null)
                        SetDeviceReadyState(Agilent.RapidControl.Types.EDeviceReadyStates.eNotReady);
                    m_InitForRunReady = false;
                }
            }
            catch (System.Exception exc)
            {
                TraceMe.TracePrint(TraceLevel.ERROR, "EventConverter::ProcessNotReadyState", exc.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.DATAACQUISITION_ADAPTERS_API, "EventConverter::ProcessNotReadyState");
            }
        }

        /// <summary>
        /// Starting maps to pending and Ready maps to acquiring. NotReady marks the end of
        /// acquisition, reports not acquiring and resets the adapter phase; other codes are
        /// ignored.
        /// </summary>
        public void ProcessRawDataState(object value)
        {
            try
            {
                TraceMe.Entry(TraceLevel.DATAACQUISITION_ADAPTERS_API, "EventConverter::ProcessRawDataState");
                int stateInt = CvtToStateValue(value);
                switch (stateInt)
                {
                    case (int)SCICDataReadyStates.Starting:
                        if (SetRawDataState != null)
                            SetRawDataState(CommonResource.RawDataStates.eRawDataPending);
                        break;
                    case (int)SCICDataReadyStates.NotReady:
                        if (SetRawDataState != null)
                            SetRawDataState(CommonResource.RawDataStates.eRawDataNotAcquiring);
                        // The phase goes to eRRunStopped and then to eRIdle because
                        // SetCurrSCICAdapterRunState reports offline only on an Idle that follows
                        // RunStopped. Swapping these two calls would skip that offline event.
                        SetCurrSCICAdapterRunState(SCICAdapterRunStates.eRRunStopped);
                        SetCurrSCICAdapterRunState(SCICAdapterRunStates.eRIdle);
                        // Clears the run flag so a later Waiting takes the no-run-issued branch in
                        // ProcessRunState.
                        m_runHasIssued = false;
                        break;
                    case (int)SCICDataReadyStates.Ready:
                        if (SetRawDataState != null)
                            SetRawDataState(CommonResource.RawDataStates.eRawDataAcquiring);
                        break;
                    default:
                        break;
                }
            }
            catch (System.Exception exc)
            {
                TraceMe.TracePrint(TraceLevel.ERROR, "EventConverter::ProcessRawDataState", exc.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.DATAACQUISITION_ADAPTERS_API, "EventConverter::ProcessRawDataState");
            }
        }

        /// <summary>
        /// 0 gives eOK; any other value, including -1 from an unsupported type, gives eError.
        /// </summary>
        public void ProcessErrorState(object value)
        {
            try
            {
                TraceMe.Entry(TraceLevel.DATAACQUISITION_ADAPTERS_API, "EventConverter::ProcessErrorState");
                int stateInt = CvtToStateValue(value);

                if (stateInt == 0)
                {
                    if (SetDeviceErrorState != null)
                        SetDeviceErrorState(Agilent.RapidControl.Types.EDeviceErrorStates.eOK);
                }
                else
                {
                    if (SetDeviceErrorState != null)
                        SetDeviceErrorState(Agilent.RapidControl.Types.EDeviceErrorStates.eError);
                }
            }
            catch (System.Exception exc)
            {
                TraceMe.TracePrint(TraceLevel.ERROR, "EventConverter::ProcessErrorState", exc.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.DATAACQUISITION_ADAPTERS_API, "EventConverter::ProcessErrorState");
            }
        }

        /// <summary>
        /// Joins every description from the driver's event collection without separators and logs
        /// the result once as eError. A collection with no events still logs an empty message. If
        /// the object is not an IChemEvents2, the as-cast gives null and the call below throws,
        /// which is traced and rethrown.
        /// </summary>
        public void OnError(object errorObj)
        {
            try
            {
                TraceMe.Entry(TraceLevel.DATAACQUISITION_ADAPTERS_API, "EventConverter::OnError");

                CHEMEVENTLib.IChemEvents2 events = errorObj as CHEMEVENTLib.IChemEvents2;
                int iNumEvents = events.GetNumEvents();
                string strErr = "";
                string iPrintMsg = string.Format("Current SCICAdapterRunState = {0}",
                    m_CurrSCICAdpaterRunState);
                TraceMe.TracePrint(TraceLevel.DATAACQUISITION_ADAPTERS_API,
                    "EventConverter::OnError", iPrintMsg);
                // The collection is read with 1-based indices: three events are read at 1, 2 and
                // 3.
                for (int i = 0; i < iNumEvents; i++)
                {
                    strErr = strErr + events.GetDescription(i + 1);
                }
                if (LogError != null)
                    LogError(Agilent.RapidControl.Types.ELogErrorCodes.eError, strErr, strErr);
            }
            catch (System.Exception exc)
            {
                TraceMe.TracePrint(TraceLevel.ERROR, "EventConverter::OnError", exc.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.DATAACQUISITION_ADAPTERS_API, "EventConverter::OnError");
            }
        }

        /// <summary>
        /// Collects descriptions and types from the driver's event collection. The log code
        /// defaults to AGILENT_E_DEVICE and drops to AGILENT_S_DEVICE when any entry is a warning;
        /// for "CTCPAL_1" it is always the S code, and three known messages are replaced by a
        /// localized resource text.
        /// </summary>
        public void OnEvent(object eventObj)
        {
            try
            {
                TraceMe.Entry(TraceLevel.DATAACQUISITION_ADAPTERS_API, "EventConverter::OnEvent");

                CHEMEVENTLib.IChemEvents2 events = eventObj as CHEMEVENTLib.IChemEvents2;
                int iNumEvents = events.GetNumEvents();
                string strErr = "";
                List<SCIC_OnErrorEventTypes> strErrorTypes = new List<SCIC_OnErrorEventTypes>();
                for (int i = 0; i < iNumEvents; i++)
                {
                    // Descriptions are joined with no separator, so the exact matches further down
                    // succeed only when the joined text equals one known message. For example, one
                    // "Macro has been changed" matches, but that text followed by a second event's
                    // text does not.
                    strErr = strErr + events.GetDescription(i + 1);
                    // Each entry's numeric type is cast to SCIC_OnErrorEventTypes; values outside
                    // that enum are kept but never match eWarning.
                    strErrorTypes.Add((SCIC_OnErrorEventTypes)(events.GetType(i + 1)));

                }
                
                // Starts as the raw text, so only the recognised "CTCPAL_1" messages change it.
                string strErrLocalized = strErr;
                var errorType = (Agilent.RapidControl.Types.ELogErrorCodes)(int)HRESULTS.AGILENT_E_DEVICE;

                if (strErrorTypes.Contains(SCIC_OnErrorEventTypes.eWarning))
                {
                    errorType = (Agilent.RapidControl.Types.ELogErrorCodes)(int)HRESULTS.AGILENT_S_DEVICE;
                }

                //TELBEZO workflow status message display
                if (m_deviceName.Equals("CTCPAL_1"))
                {
                    string traceMsg = string.Format("TELBEZO info event: {0}", strErr);
                    TraceMe.TraceInfo(TraceLevel.DATAACQUISITION_ADAPTERS_API, "EventConverter::OnEvent",
                        traceMsg);
                    if (strErr.Equals("Macro has been changed") || strErr.Equals("Controller is not started") ||
                        strErr.Equals("Atom in Macro is not recognized"))
                    {
                        strErrLocalized = ResourceName.IDS_TELBEZO_INJECTION_CYCLE;
                    }
                    // For this device the code is set to the S value even when no warning entry is
                    // present.
                    errorType = (Agilent.RapidControl.Types.ELogErrorCodes)(int)HRESULTS.AGILENT_S_DEVICE;
                }
                // The same text is passed as both the message and the localized message.
                if (LogError != null)
                    LogError(errorType, strErrLocalized, strErrLocalized);
            }
            catch (System.Exception exc)
            {
                TraceMe.TracePrint(TraceLevel.ERROR, "EventConverter::OnEvent", exc.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.DATAACQUISITION_ADAPTERS_API, "EventConverter::OnEvent");
            }
        }

        /// <summary>
        /// Records the adapter run phase and raises side events on certain transitions: eRPrerun
        /// reports pre-run, and Idle reached from RunStopped reports offline. For example, Run to
        /// Idle raises nothing. The new phase is stored on every call, including repeated ones.
        /// </summary>
        public void SetCurrSCICAdapterRunState(SCICAdapterRunStates newState)
        {
            try
            {
                TraceMe.Entry(TraceLevel.DATAACQUISITION_ADAPTERS_API,
                    "EventConverter::SetCurrSCICAdapterRunState");

                string traceMsg = string.Format("The new coming SCIC run state = {0}", newState);
                TraceMe.TracePrint(TraceLevel.DATAACQUISITION_ADAPTERS_API,
                    "EventConverter::SetCurrSCICAdapterRunState", traceMsg);

                // Perform pre run action.
                if (newState == SCICAdapterRunStates.eRPrerun)
                {
                    SetPreRunState();
                }
                else if ((newState == SCICAdapterRunStates.eRIdle) && 
                        (m_CurrSCICAdpaterRunState == SCICAdapterRunStates.eRRunStopped))
                {
                    // Sending out offline only when the ACQ is changed to idle 
                    // based on the system requirement
                    if (SetDeviceRunState != null)
                        SetDeviceRunState(Agilent.RapidControl.Types.EDeviceRunStates.eOffline);
                }
                // Assigned after the checks because the Idle test must see the previous phase;
                // assigning earlier would stop the offline event from ever firing.
                m_CurrSCICAdpaterRunState = newState;
            }
            catch (Exception exc)
            {
                TraceMe.TracePrint(TraceLevel.ERROR,
                    "EventConverter::SetCurrSCICAdapterRunState", exc.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.DATAACQUISITION_ADAPTERS_API,
                    "EventConverter::SetCurrSCICAdapterRunState");
            }
        }


        /// <summary>
        /// Forwards the notification to DeviceNotification subscribers, if any, without tracing or
        /// changing any state.
        /// </summary>
        public void FireDeviceNotification(string deviceID, eventTypes eventType)
        {
            if (DeviceNotification != null)
            {
                this.DeviceNotification(deviceID, eventType);
            }

        }
    }
}
