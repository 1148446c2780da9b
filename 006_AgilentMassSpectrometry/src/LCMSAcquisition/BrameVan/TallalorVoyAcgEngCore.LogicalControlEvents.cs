/*
 * Takes events from an opcode parser and passes them on from this engine core, and writes sample
 * and error details to the logbook. iniLogicalContrl creates the parser once and subscribes every
 * handler. It also fills eStatusArray with starting values and initializes the BrameVanRunner
 * singleton. iniAllDevices sends INIT_OPCODE through that parser, so it does nothing until
 * iniLogicalContrl has run. Aggregate-state handlers write the latest value into eStatusArray,
 * each under its own lock, and then call c. Per-device handlers serialize a TallalorVoyEvents and
 * hand the string to d. The log-error handler uses run-abortion codes and the runner flags to
 * choose between aborting, recording a pre-run error, or reporting an unsuccessful run.
 */
using System;
using Agilent.MassSpectrometry.LCMSAcquisition.BralaLix;
using Agilent.MassSpectrometry.LCMSAcquisition.LanvoLin;
using System.IO;
using Agilent.MassSpectrometry.LCMSAcquisition.FensaVan;
using Agilent.MassSpectrometry.LCMSAcquisition.QuareTra;
using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;
using ITallalorVoySystemHelper = Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.IPelriBex;
using Agilent.MassSpectrometry.LCMSAcquisition.BravaTro;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;
using BrameVan.Properties;
using Agilent.MassSpectrometry.LCMSAcquisition.DravoVia;
using Agilent.MassSpectrometry.LCMSAcquisition.VelviVia;
using System.Globalization;
using Agilent.MSAcquisition.SampleInfoRW;
using Agilent.RapidControl.Types;

namespace Agilent.MassSpectrometry.LCMSAcquisition.BrameVan
{
    public partial class AgtVoyAcgEngCore : IHelperInterface
    {
        /// <summary>
        /// Reads the sample-info XML into a new TallalorSampleInfo and pulls six fields by label.
        /// It formats them with Resources.SampleInformation under the invariant culture and writes
        /// one normal-level logbook entry. The parameter is reused to hold the formatted text; the
        /// caller's string is unchanged because strings are passed by value. Any parse or logging
        /// exception is traced and rethrown to the caller.
        /// </summary>
        private static void DumpSampleInfoIntoLogBook(string sampleInfo)
        {
            const string LEGACY_TRACE_OBJECT = "TallalorVoyAcgEngCore.DumpSampleInfoIntoLogBook";
            TraceMe.Entry(9, LEGACY_TRACE_OBJECT);

            try
            {
                // A new instance is made on each call, so no cached sample data carries over
                // between calls.
                ITallalorSampleInfoXMLStringMgr SSI = new TallalorSampleInfo();

                // Cache Sample Info in SSI
                SSI.CacheSampleInfoFromXMLString(sampleInfo);

                //
                // Ignore Sample Type since it will always be blank 
                // for instrument control commands (i.e. front end only commands)
                //
                String column18SubstringToIgnore = null;
                // Each value starts as null and is then filled by the lookup that names it.
                String slotPos = null;
                String sampleName = null;
                String methodName = null;
                String overrideDAMethod = null;
                String dataFile = null;
                String comment = null;

                // These three take the leftover out values of every lookup and are overwritten
                // each time; only the second out value of each call reaches the log message.
                String sampleType = null;
                String ignoredField4 = null;
                String ignoredField5 = null;

                // The label string selects the field; the second out argument receives the value
                // that is later placed into the format string.
                SSI.GetSampleInfoField("Sample Name", out column18SubstringToIgnore, out sampleName,
                    out sampleType, out ignoredField4, out ignoredField5);

                SSI.GetSampleInfoField("Sample Position", out column18SubstringToIgnore, out slotPos,
                    out sampleType, out ignoredField4, out ignoredField5);

                SSI.GetSampleInfoField("Method", out column18SubstringToIgnore, out methodName,
                    out sampleType, out ignoredField4, out ignoredField5);

                SSI.GetSampleInfoField("Override DA Method", out column18SubstringToIgnore, out overrideDAMethod,
                    out sampleType, out ignoredField4, out ignoredField5);

                SSI.GetSampleInfoField("Data File", out column18SubstringToIgnore, out dataFile,
                    out sampleType, out ignoredField4, out ignoredField5);

                SSI.GetSampleInfoField("Comment", out column18SubstringToIgnore, out comment,
                    out sampleType, out ignoredField4, out ignoredField5);

                // dump Sample info to Logbook
                sampleInfo = String.Format(CultureInfo.InvariantCulture, Resources.SampleInformation
                    , sampleName
                    , slotPos
                    , methodName
                    , overrideDAMethod
                    , dataFile
                    , comment
                    , System.Environment.NewLine);

                // Only user, message and type are set here. Category, help ID and source keep the
                // LogEnumObj defaults, unlike LogMessage below, which sets all of them.
                LogEnumObj logEnumObj = new LogEnumObj();
                logEnumObj.eventUser = string.Empty;
                logEnumObj.Msg = sampleInfo;
                logEnumObj.logType = LogEnumObj.LogType.EVT_NORMAL;
                LogMessageToLogBook.LogMessage(logEnumObj);
            }
            catch (Exception ex)
            {
                // The exception is rethrown with plain throw, so the caller sees the original
                // stack trace after it is recorded here.
                TraceMe.TraceException(9, LEGACY_TRACE_OBJECT, ex);
                throw;
            }
            finally
            {
                // Exit is traced in finally, so an Entry/Exit pair appears whether the method
                // returns or throws.
                TraceMe.Exit(9, LEGACY_TRACE_OBJECT);
            }
        }

        /// <summary>
        /// Returns the parser that iniLogicalContrl creates; before that call this is null.
        /// </summary>
        public IOpcodeParser GetLiContrl()
        {
            return this.logicalCotrl;
        }

     

        /// <summary>
        /// Creates the parser only while logicalCotrl is null, so a repeat call neither makes a
        /// second parser nor subscribes the handlers twice. The same guard means the runner is
        /// initialized and its RunEvent is subscribed once. Failures are traced at level 1 and
        /// rethrown.
        /// </summary>
        private void iniLogicalContrl()
        {
            try
            {
                TraceMe.Entry(5, @"TallalorVoyAcgEngCore::iniLogicalContrl");
                if (this.logicalCotrl == null)
                {
                    //ini lg con
                    this.logicalCotrl = new OpcodeParser();
                    // The outgoing-event object comes from this parser instance, so every
                    // subscription below is bound to events from this parser.
                    this.logicalCtrlEvent = this.logicalCotrl.GetOutGoingEventObj();
                    logicalEnum = new CommonEnum();
                    //ini event

                    logicalCtrlEvent.FireConnectionStateChanged += new OutGoingEvent.ConnectionStateEventHandler(logicalCtrlEvent_FireConnectionStateChanged);
                    // Connection, ready, error, raw-data and run handlers update eStatusArray and
                    // call c. The single-device, method, config, mass-ion, start-run and
                    // notification handlers work per device: most hand a serialized event to d,
                    // and the config handler updates the stored module configuration instead.
                    logicalCtrlEvent.FireDeviceReadyStateChanged += new OutGoingEvent.DeviceReadyEventHandler(logicalCtrlEvent_FireDeviceReadyStateChanged);
                    logicalCtrlEvent.FireErrorStateChanged += new OutGoingEvent.ErrorStateEventHandler(logicalCtrlEvent_FireErrorStateChanged);
                    logicalCtrlEvent.FireLogErrorEvent += new OutGoingEvent.LogErrorEventHandler(logicalCtrlEvent_FireLogErrorEvent);
                    logicalCtrlEvent.FireRawDataStateChanged += new OutGoingEvent.RawDataEventHandler(logicalCtrlEvent_FireRawDataStateChanged);
                    logicalCtrlEvent.FireRunStateChanged += new OutGoingEvent.RunStateEventHandler(logicalCtrlEvent_FireRunStateChanged);
                    logicalCtrlEvent.FireSingleDeviceConnectionStateChanged += new OutGoingEvent.SingleDeviceConnectionStateEventHandler(logicalCtrlEvent_FireSingleDeviceConnectionStateChanged);
                    logicalCtrlEvent.FireSingleDeviceErrorStateChanged += new OutGoingEvent.SingleDeviceErrorStateEventHandler(logicalCtrlEvent_FireSingleDeviceErrorStateChanged);
                    logicalCtrlEvent.FireSingleDeviceReadyStateChanged += new OutGoingEvent.SingleDeviceReadyEventHandler(logicalCtrlEvent_FireSingleDeviceReadyStateChanged);
                    logicalCtrlEvent.FireSingleDeviceRunStateChanged += new OutGoingEvent.SingleDeviceRunStateEventHandler(logicalCtrlEvent_FireSingleDeviceRunStateChanged);
                    this.logicalCtrlEvent.FireSingleDeviceMethodChanged += new OutGoingEvent.SingleDeviceMethodChangedEventHandler(this.logicalCtrlEvent_FireSingleDeviceMethodChanged);
                    this.logicalCtrlEvent.FireSingleDevicePretreatMethodChanged += new OutGoingEvent.SingleDevicePretreatMethodChangedEventHandler(this.logicalCtrlEvent_FireSingleDevicePretreatMethodChanged);
                    logicalCtrlEvent.FireSingleDeviceConfigChanged += new OutGoingEvent.SingleDeviceConfigChangedEventHandler(logicalCtrlEvent_FireSingleDeviceConfigChanged);
                    logicalCtrlEvent.FireMassIonStateChanged += new OutGoingEvent.FireMassIonStateChangeEventHandler(logicalCtrlEvent_FireMassIonStateChanged);
                    logicalCtrlEvent.SCICConfigChanged += new OutGoingEvent.SCICConfigChangeEventHandler(logicalCtrlEvent_SCICConfigChanged);
                    // call back for DeviceHasStartedRun event
                    logicalCtrlEvent.FireDeviceHasStartedRun += new OutGoingEvent.FireDeviceHasStartedRunHandler(logicalCtrlEvent_DeviceHasStartedRun);

                    // Device notifications carry free-form event data, which the handler places in
                    // the event message rather than the state.
                    logicalCtrlEvent.OnDeviceNotification +=new OutGoingEvent.DeviceNotificationEventHandler(logicalCtrlEvent_OnDeviceNotification);

                    //ini status.
                    for (int i = 0; i < 6; i++)
                    {
                        // Indices 0 through 5 start at -999. Index 5 is then overwritten with
                        // DEVICE_READY and index 6 is set to RAW_DATA_NONE, so eStatusArray must
                        // have at least seven slots, and only indices 0 through 4 hold -999 until
                        // a handler writes them.
                        eStatusArray[i] = -999;
                    }
                    eStatusArray[6] = (int)CommonEnum.RawDataStates.RAW_DATA_NONE;
                    // This must follow the loop, otherwise the loop would reset index 5 back to
                    // -999.
                    eStatusArray[5] = (int)CommonEnum.DeviceRunStates.DEVICE_READY;

                    // The runner is a shared singleton; it is initialized here, inside the null
                    // guard, so it is set up once per parser creation.
                    BrameVanRunner runner = BrameVanRunner.Instance;
                    runner.Initialize();
                    runner.RunEvent += new RunnerEventHandler(Runner_RunEvent);
                }
            }
            catch (Exception ex)
            {
                // Only the message text is traced before the exception is rethrown to the caller.
                TraceMe.TracePrint(1, @"TallalorVoyAcgEngCore::iniLogicalContrl", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, @"TallalorVoyAcgEngCore::iniLogicalContrl");
            }
        }

        /// <summary>
        /// Wraps raw device notification data in a NOTIFICATION event, serializes it, and passes it
        /// to d keyed by resourceName. Unlike most handlers here, exceptions are traced and not
        /// rethrown, so a failure stays inside this handler.
        /// </summary>
        private void logicalCtrlEvent_OnDeviceNotification(string resourceName, string eventData)
        {
            const string METHOD = "TallalorVoyAcgEngCore.logicalCtrlEvent_OnDeviceNotification";
            TraceMe.Entry(1, METHOD);
            try
            {
                TallalorVoyEvents tallalorVoyEvents = new TallalorVoyEvents();
                tallalorVoyEvents.EventSourceID = resourceName;
                tallalorVoyEvents.EventType = (int)TallalorVoyEventTypes.AGTVOY_EVENT_NOTIFICATION;
                // EventState is always CONNECTED on this path; the notification payload travels
                // only in EventMsg.
                tallalorVoyEvents.EventState = (int)CommonEnum.DeviceConnectionStates.CONNECTED;
                tallalorVoyEvents.EventMsg = eventData;
                string strEvent = tallalorVoyEvents.Serialize();
                // If d is not set, the event is serialized and then dropped.
                if (this.d != null)
                {
                    this.d(resourceName, strEvent);
                }
            }
            catch (Exception exception)
            {
                // The exception is not rethrown, so processing ends here after tracing.
                TraceMe.TraceException(1, METHOD, exception);
            }
            finally
            {
                TraceMe.Exit(1, METHOD);
            }
        }

        /// <summary>
        /// Sends INIT_OPCODE through the parser with an empty resource name and devList as the
        /// device object. When logicalCotrl is null nothing is sent and no error is raised, so
        /// iniLogicalContrl must run first. A failure from DoOperation is traced by the inner catch
        /// with the init-error prefix, traced again by the outer catch, and then rethrown.
        /// </summary>
        private void iniAllDevices()
        {
 
            try
            {
                TraceMe.Entry(3, @"TallalorVoyAcgEngCore::iniAllDevices");
                if (this.logicalCotrl != null)
                {
                    //build cmd
                    Object retN = null;
                    Object retStr = null;
                    string resName;
                    Object ds = null;
                    Object devObj;
                    resName = "";
                    ds = null;
                    retN = null;
                    retStr = null;
                    // devObj is a local copy of the devList reference; DoOperation receives it by
                    // ref, so any reassignment there changes devObj but not the devList field.
                    devObj = devList;
                    try
                    {

                        //build cmd
                        logicalCotrl.DoOperation(resName, CommonEnum.OpCode.INIT_OPCODE, ref devObj, ref retN, ref retStr, ref ds);

                    }
                    catch (Exception ex)
                    {
                        string Msg;
                        // The resource prefix is used only in the trace text; the exception that
                        // propagates is the original one.
                        Msg = Resources.IDS_INIT_ERROR + ex.Message;
                        TraceMe.TracePrint(5, @"TallalorVoyAcgEngCore::iniAllDevices", Msg);
                        throw;
                      
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(3, @"TallalorVoyAcgEngCore::iniAllDevices", ex.Message);
                throw ex;
            }
            finally
            {
                TraceMe.Exit(3, @"TallalorVoyAcgEngCore::iniAllDevices");
            }
        }

        /// <summary>
        /// Stores the aggregate connection state in its eStatusArray slot and then calls c with the
        /// event type and value, both under a lock used only by this handler. The other aggregate
        /// handlers use their own locks, so events of different kinds are not serialized against
        /// each other, and c runs while the lock is held.
        /// </summary>
        private void logicalCtrlEvent_FireConnectionStateChanged(CommonEnum.DeviceConnectionStates connectionState)
        {
            const string LEGACY_TRACE_OBJECT = @"TallalorVoyAcgEngCore.logicalCtrlEvent_FireConnectionStateChanged";
            TraceMe.Entry(5, LEGACY_TRACE_OBJECT);
            try
            {
                lock (m_connectionStateChangedLockObj)
                {
                    // The slot is written before c is called, so the array already holds the new
                    // value when c runs.
                    eStatusArray[(int)CommonEnum.eventTypes.DEVICE_CONN_STATUS] = (int)connectionState;
                    if (this.c != null)
                        this.c((int)CommonEnum.eventTypes.DEVICE_CONN_STATUS, (int)connectionState);
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(5, LEGACY_TRACE_OBJECT, ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, LEGACY_TRACE_OBJECT);
            }
        }

        /// <summary>
        /// Same pattern as the connection handler, for the ready state and its own lock and slot.
        /// </summary>
        private void logicalCtrlEvent_FireDeviceReadyStateChanged(CommonEnum.DeviceReadyStates readyState)
        {
            const string LEGACY_TRACE_OBJECT = @"TallalorVoyAcgEngCore.logicalCtrlEvent_FireDeviceReadyStateChanged";
            TraceMe.Entry(5, LEGACY_TRACE_OBJECT);
            try
            {
                lock (m_deviceReadyStateChangedLockObj)
                {
                    eStatusArray[(int)CommonEnum.eventTypes.DEVICE_READY_STATUS] = (int)readyState;
                    if (this.c != null)
                        this.c((int)CommonEnum.eventTypes.DEVICE_READY_STATUS, (int)readyState);
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(5, LEGACY_TRACE_OBJECT, ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, LEGACY_TRACE_OBJECT);
            }
        }

        /// <summary>
        /// Same pattern again, for the error state with its own lock and slot.
        /// </summary>
        private void logicalCtrlEvent_FireErrorStateChanged(CommonEnum.DeviceErrorStates errorState)
        {
            const string LEGACY_TRACE_OBJECT = @"TallalorVoyAcgEngCore.logicalCtrlEvent_FireErrorStateChanged";
            TraceMe.Entry(5, LEGACY_TRACE_OBJECT);

            try
            {
                lock (m_errorStateChangedLockObj)
                {
                    eStatusArray[(int)CommonEnum.eventTypes.DEVICE_ERROR_STATUS] = (int)errorState;
                    if (this.c != null)
                        this.c((int)CommonEnum.eventTypes.DEVICE_ERROR_STATUS, (int)errorState);
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(5, LEGACY_TRACE_OBJECT, ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, LEGACY_TRACE_OBJECT);
            }
        }

        /// <summary>
        /// Every error is written to the logbook through LogMessage. Only the three run-abortion
        /// codes go further. If the user has not aborted, a run already started on the instrument
        /// is aborted with AbortMain(true); a run that was only requested gets the error stored on
        /// the runner instead. If the user has aborted, an ABORTED code from the IDS_LI source
        /// sends a RUNINFO event carrying IDS_RUN_NOT_SUCCESSFUL and clears IsRunning.
        /// </summary>
        private void logicalCtrlEvent_FireLogErrorEvent(
            string devName,
            ELogErrorCodes errorCode,
            string errorMessage,
            string ENerrorMessage)
        {
            const string LEGACY_TRACE_OBJECT = @"TallalorVoyAcgEngCore.logicalCtrlEvent_FireLogErrorEvent";
            TraceMe.Entry(7, LEGACY_TRACE_OBJECT);

            try
            {
                // LogMessage returns the logged text with the device prefix, for example "Pump:
                // Leak", and that text is what gets stored and reused below.
                String errorMsgForUI = LogMessage(devName, errorCode, errorMessage);

                // All other codes, including USER_ABORT and RUN_ABORTED, end after the logbook
                // entry.
                if (errorCode == ELogErrorCodes.LOG_ME_PER_CATEGORY_RUN_ABORTION_FAILED ||
                    errorCode == ELogErrorCodes.LOG_ME_PER_CATEGORY_RUN_ABORTION_ABORTED ||
                    errorCode == ELogErrorCodes.LOG_ME_PER_CATEGORY_RUN_ABORTION_FAILED_OR_ABORTED)
                {
                    // Overwritten with the latest qualifying message before the user-abort check,
                    // so it is updated on both branches.
                    m_combinedErrorMessage = errorMsgForUI;
                    BrameVanRunner runner = BrameVanRunner.Instance;
                    // The user-abort flag on the shared runner decides whether this error triggers
                    // an abort or only a report.
                    if (runner.bUserAborted == false)
                    {
                        if (runner.RunStartedOnInstrument == true)
                        {
                            // An abort is requested only when the run has actually started on the
                            // instrument.
                            AbortMain(true);
                        }
                        else 
                        {
                            // If the run was neither started nor requested, nothing more happens
                            // beyond logging and storing the message.
                            if (runner.RunHasBeenRequested == true)
                            {
                                // Because no run has started, the error is kept on the runner as a
                                // flag and a message instead of triggering an abort.
                                runner.ErrorOccurredBeforeStartingRun = true;
                                runner.ErrorMessageBeforeStartingRun = errorMsgForUI;
                            }
                        }
                    }
                    else
                    {
                        // This must be triggered only by LogicalInstrumentController when
                        // commands has not been sent to the devices.  So, fire the run start error event here.
                        if (devName.Equals(Resources.IDS_LI) &&
                            errorCode == ELogErrorCodes.LOG_ME_PER_CATEGORY_RUN_ABORTION_ABORTED)
                        {
                            // Reached only after a user abort, when the source is IDS_LI and the
                            // code is ABORTED. devName must be non-null on this path because
                            // Equals is called on it. The event has an empty source ID and a
                            // CONNECTED state, and its message is the unsuccessful-run resource.
                            TallalorVoyEvents tallalorVoyEvents = new TallalorVoyEvents();
                            tallalorVoyEvents.EventSourceID = string.Empty;
                            tallalorVoyEvents.EventType = (int)TallalorVoyEventTypes.AGTVOY_EVENT_RUNINFO;
                            tallalorVoyEvents.EventState = (int)CommonEnum.DeviceConnectionStates.CONNECTED;
                            tallalorVoyEvents.EventMsg = Resources.IDS_RUN_NOT_SUCCESSFUL;
                            string strEvent = tallalorVoyEvents.Serialize();
                            if (this.d != null)
                                this.d(string.Empty, strEvent);

                            // IsRunning is cleared even when d is not set, so the runner state
                            // does not depend on whether the event was delivered.
                            runner.IsRunning = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(7, LEGACY_TRACE_OBJECT, ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(7, LEGACY_TRACE_OBJECT);
            }
        }

        /// <summary>
        /// Builds one logbook entry and returns its message text. A non-empty devName is prefixed,
        /// so devName "Pump" and message "Leak" give "Pump: Leak". USER_ABORT is logged as a
        /// warning and every other code as an error. The category is RUNABORTED only for
        /// RUN_ABORTED and empty otherwise. The source is always SRC_INSTRMGR and the help ID is
        /// always 0.
        /// </summary>
        private static string LogMessage(string devName, ELogErrorCodes errorCode, string errorMessage)
        {
            const string LEGACY_TRACE_OBJECT = "TallalorVoyAcgEngCore.LogMessage";
            TraceMe.Entry(9, LEGACY_TRACE_OBJECT);
            try
            {
                LogEnumObj logEnumObj = new LogEnumObj();
                logEnumObj.eventUser = string.Empty;

                // A null or empty device name leaves the message exactly as passed in.
                if (string.IsNullOrEmpty(devName))
                {
                    logEnumObj.Msg = errorMessage;
                }
                else
                {
                    logEnumObj.Msg = devName + @": " + errorMessage;
                }

                // USER_ABORT is the only code logged at warning level.
                if (errorCode == ELogErrorCodes.LOG_ME_PER_CATEGORY_RUN_ABORTION_USER_ABORT)
                {
                    logEnumObj.logType = LogEnumObj.LogType.EVT_WARNING;
                }
                else
                {
                    logEnumObj.logType = LogEnumObj.LogType.EVT_ERROR;
                }

                logEnumObj.logCateg = LogEnumObj.LogCategory.CAT_EMPTY;
                // RUN_ABORTED is a separate code from the three RUN_ABORTION codes the caller
                // checks, so it affects only the category here.
                if (ELogErrorCodes.LOG_ME_PER_CATEGORY_RUN_ABORTED == errorCode)
                {
                    logEnumObj.logCateg = LogEnumObj.LogCategory.CAT_RUNABORTED;
                }

                logEnumObj.helpID = 0;
                logEnumObj.logSource = LogEnumObj.LogSource.SRC_INSTRMGR;
                LogMessageToLogBook.LogMessage(logEnumObj);

                // Returning the composed text lets the caller reuse the exact logged string.
                return logEnumObj.Msg;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(9, LEGACY_TRACE_OBJECT, ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(9, LEGACY_TRACE_OBJECT);
            }
        }

        /// <summary>
        /// Follows the same store-then-call-c pattern as the other aggregate handlers. It then also
        /// passes the whole status array to NotifyStatusChange, still inside the lock.
        /// </summary>
        private void logicalCtrlEvent_FireRawDataStateChanged(CommonEnum.RawDataStates rawState)
        {
            const string LEGACY_TRACE_OBJECT = @"TallalorVoyAcgEngCore.logicalCtrlEvent_FireRawDataStateChanged";
            TraceMe.Entry(5, LEGACY_TRACE_OBJECT);

            try
            {
                lock (m_rawDataStateChangedLockObj)
                {
                    // Save the last state
                    eStatusArray[(int)CommonEnum.eventTypes.DEVICE_RAWDATA_STATUS] = (int)rawState;
                    if (this.c != null)
                        this.c((int)CommonEnum.eventTypes.DEVICE_RAWDATA_STATUS, (int)rawState);

                    // This runs after the slot update and after c, so NotifyStatusChange receives
                    // an array that already contains the new raw-data state.
                    NotifyStatusChange(eStatusArray, eventTypes.DEVICE_RAWDATA_STATUS, (int)rawState);
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(3, LEGACY_TRACE_OBJECT, ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, LEGACY_TRACE_OBJECT);
            }
        }

        /// <summary>
        /// Same as the raw-data handler, for the run state: store, call c, then NotifyStatusChange,
        /// all under the run-state lock.
        /// </summary>
        private void logicalCtrlEvent_FireRunStateChanged(CommonEnum.DeviceRunStates runState)
        {
            const string LEGACY_TRACE_OBJECT = @"TallalorVoyAcgEngCore.logicalCtrlEvent_FireRunStateChanged";
            TraceMe.Entry(5, LEGACY_TRACE_OBJECT);

            try
            {
                lock (m_runStateChangedLockObj)
                {
                    // Fire and save the last state
                    eStatusArray[(int)CommonEnum.eventTypes.DEVICE_RUN_STATUS] = (int)runState;
                    if (this.c != null)
                        this.c((int)CommonEnum.eventTypes.DEVICE_RUN_STATUS, (int)runState);

                    NotifyStatusChange(eStatusArray, eventTypes.DEVICE_RUN_STATUS, (int)runState);
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(5, LEGACY_TRACE_OBJECT, ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, LEGACY_TRACE_OBJECT);
            }
        }

        /// <summary>
        /// Builds a STATUS event with the device name as source and the connection state as
        /// EventState, with no message, and passes it to d keyed by the device name. Exceptions are
        /// traced and rethrown.
        /// </summary>
        private void logicalCtrlEvent_FireSingleDeviceConnectionStateChanged(String deviceName, CommonEnum.DeviceConnectionStates connectionState)
        {
            try
            {
                TraceMe.Entry(5, @"TallalorVoyAcgEngCore::logicalCtrlEvent_FireSingleDeviceConnectionStateChanged");
                TallalorVoyEvents tallalorVoyEvents = new TallalorVoyEvents();
                tallalorVoyEvents.EventSourceID = deviceName;
                tallalorVoyEvents.EventType = (int)TallalorVoyEventTypes.AGTVOY_EVENT_STATUS;
                tallalorVoyEvents.EventState = (int)connectionState;
                string strEvent = tallalorVoyEvents.Serialize();
                if (this.d != null)
                    this.d(deviceName, strEvent);
            }
            catch (Exception ex)
            {
                string strMsg = "FireSingleDevice Connection State Changed has exception:" + ex.Message;
                TraceMe.TracePrint(5, @"TallalorVoyAcgEngCore::logicalCtrlEvent_FireSingleDeviceConnectionStateChanged", strMsg);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, @"TallalorVoyAcgEngCore::logicalCtrlEvent_FireSingleDeviceConnectionStateChanged");
            }
        }

        /// <summary>
        /// Same shape as the connection handler, using the ERROR event type with the device error
        /// state.
        /// </summary>
        private void logicalCtrlEvent_FireSingleDeviceErrorStateChanged(String deviceName, CommonEnum.DeviceErrorStates errorState)
        {
            try
            {
                TraceMe.Entry(5, @"TallalorVoyAcgEngCore::logicalCtrlEvent_FireSingleDeviceErrorStateChanged");
                TallalorVoyEvents tallalorVoyEvents = new TallalorVoyEvents();
                tallalorVoyEvents.EventSourceID = deviceName;
                tallalorVoyEvents.EventType = (int)TallalorVoyEventTypes.AGTVOY_EVENT_ERROR;
                tallalorVoyEvents.EventState = (int)errorState;
                string strEvent = tallalorVoyEvents.Serialize();
                if (this.d != null)
                    this.d(deviceName, strEvent);
            }
            catch (Exception ex)
            {
                string strMsg = "Fire SingleDevice ErrorState Changed event has exception:" + ex.Message;
                TraceMe.TracePrint(3, @"TallalorVoyAcgEngCore::logicalCtrlEvent_FireSingleDeviceErrorStateChanged", strMsg);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, @"TallalorVoyAcgEngCore::logicalCtrlEvent_FireSingleDeviceErrorStateChanged");
            }
        }

        /// <summary>
        /// Same shape again, using the READY event type with the device ready state.
        /// </summary>
        private void logicalCtrlEvent_FireSingleDeviceReadyStateChanged(String deviceName, CommonEnum.DeviceReadyStates readyState)
        {
            try
            {
                TraceMe.Entry(5, @"TallalorVoyAcgEngCore::logicalCtrlEvent_FireSingleDeviceReadyStateChanged");
                TallalorVoyEvents tallalorVoyEvents = new TallalorVoyEvents();
                tallalorVoyEvents.EventSourceID = deviceName;
                tallalorVoyEvents.EventType = (int)TallalorVoyEventTypes.AGTVOY_EVENT_READY;
                tallalorVoyEvents.EventState = (int)readyState;
                string strEvent = tallalorVoyEvents.Serialize();
                if (this.d != null)
                    this.d(deviceName, strEvent);
            }
            catch (Exception ex)
            {
                string strMsg = "Fire SingleDevice ReadyState Changed has exception:" + ex.Message;
                TraceMe.TracePrint(3, @"TallalorVoyAcgEngCore::logicalCtrlEvent_FireSingleDeviceReadyStateChanged", strMsg);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, @"TallalorVoyAcgEngCore::logicalCtrlEvent_FireSingleDeviceReadyStateChanged");
            }
        }

        /// <summary>
        /// Same shape again, using the RUN event type with the device run state.
        /// </summary>
        private void logicalCtrlEvent_FireSingleDeviceRunStateChanged(String deviceName, CommonEnum.DeviceRunStates runState)
        {
            try
            {
                TraceMe.Entry(5, @"TallalorVoyAcgEngCore::logicalCtrlEvent_FireSingleDeviceRunStateChanged");
                TallalorVoyEvents tallalorVoyEvents = new TallalorVoyEvents();
                tallalorVoyEvents.EventSourceID = deviceName;
                tallalorVoyEvents.EventType = (int)TallalorVoyEventTypes.AGTVOY_EVENT_RUN;
                tallalorVoyEvents.EventState = (int)runState;
                string strEvent = tallalorVoyEvents.Serialize();
                if (this.d != null)
                    this.d(deviceName, strEvent);
            }
            catch (Exception ex)
            {
                string strMsg = "Fire SingleDevice RunState Changed has exception:" + ex.Message;
                TraceMe.TracePrint(3, @"TallalorVoyAcgEngCore::logicalCtrlEvent_FireSingleDeviceRunStateChanged", strMsg);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, @"TallalorVoyAcgEngCore::logicalCtrlEvent_FireSingleDeviceRunStateChanged");
            }
        }

        /// <summary>
        /// The integer state is passed through unchanged as EventState under the mass-ion
        /// notification type.
        /// </summary>
        private void logicalCtrlEvent_FireMassIonStateChanged(String deviceID, int state)
        {
            try
            {
                TraceMe.Entry(5, @"TallalorVoyAcgEngCore::logicalCtrlEvent_FireMassIonStateChanged");
                TallalorVoyEvents tallalorVoyEvents = new TallalorVoyEvents();
                tallalorVoyEvents.EventSourceID = deviceID;
                tallalorVoyEvents.EventType = (int)TallalorVoyEventTypes.AGTVOY_MASSION_NOTIFICATION;
                tallalorVoyEvents.EventState = state;
                string strEvent = tallalorVoyEvents.Serialize();
                if (this.d != null)
                    this.d(deviceID, strEvent);
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(5, @"TallalorVoyAcgEngCore::logicalCtrlEvent_FireMassIonStateChanged", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, @"TallalorVoyAcgEngCore::logicalCtrlEvent_FireMassIonStateChanged");
            }
        }

        /// <summary>
        /// Finds the module for the resource and updates one of three properties, chosen by an
        /// exact, case-sensitive name match. The instrument configuration is saved to the default
        /// XML only when one of those names matched. An unknown name changes and saves nothing, and
        /// an unknown resource is only traced. Each matching change causes one full save, so three
        /// config events give three saves.
        /// </summary>
        private void logicalCtrlEvent_SCICConfigChanged(string resourceName, string name, string value)
        {
            try
            {
                TraceMe.Entry(5, @"TallalorVoyAcgEngCore::logicalCtrlEvent_SCICConfigChanged");
                IVoyModule module = GetModuleByID(resourceName);
                if (module != null)
                {
                    bool valueChanged = true;
                    // name must be non-null because Equals is called on it; any name other than
                    // these three leaves valueChanged false.
                    if (name.Equals("FirmwareVersion"))
                    {
                        module.FirmwareVersion = value;
                    }
                    else if (name.Equals("SerialNumber"))
                    {
                        module.SerialNumber = value;
                    }
                    else if (name.Equals("ModelNumber"))
                    {
                        module.ModelNumber = value;
                    }
                    else
                        valueChanged = false;

                    if (valueChanged)
                    {
                        // The module is stored in the configuration before saving, so the saved
                        // file includes the new value.
                        m_InstrConfig.SetConfiguredModule(module);
                        m_InstrConfig.SaveInstrConfig(ConfigHelper.GetDefaultInstrConfigXml());
                    }
                }
                else
                {
                    // A missing module does not raise an exception; the event is dropped after
                    // this trace.
                    String strMsg = String.Format("Can't find module with device ID={0}", resourceName);
                    TraceMe.TracePrint(5, "logicalCtrlEvent_SCICConfigChanged", strMsg);
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(5, @"TallalorVoyAcgEngCore::logicalCtrlEvent_SCICConfigChanged", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, @"TallalorVoyAcgEngCore::logicalCtrlEvent_SCICConfigChanged");
            }
        }


        /// <summary>
        /// Sends a METHOD event only when d is set; otherwise nothing is built or traced. The new
        /// method name goes in EventMsg and the device in EventSourceID. d is called with the fixed
        /// key "Method" instead of the resource name, and the state is always CONNECTED.
        /// </summary>
        void logicalCtrlEvent_FireSingleDeviceMethodChanged(String resourceName, string newMethod)
        {
            try
            {
                TraceMe.Entry(5, @"TallalorVoyAcgEngCore::logicalCtrlEvent_FireSingleDeviceMethodChanged");
                if (this.d != null)
                {
                    TallalorVoyEvents tallalorVoyEvents = new TallalorVoyEvents();
                    tallalorVoyEvents.EventMsg = newMethod;
                    tallalorVoyEvents.EventSourceID = resourceName;
                    tallalorVoyEvents.EventType = (int)TallalorVoyEventTypes.AGTVOY_EVENT_METHOD;
                    tallalorVoyEvents.EventState = (int)CommonEnum.DeviceConnectionStates.CONNECTED;
                    string strEvent = tallalorVoyEvents.Serialize();
                    this.d("Method", strEvent);

                    // The trace line is written only after the event has been passed to d, so it
                    // marks a delivered method change.
                    string strMsg = string.Format("New Method for device: {0} is {1}", resourceName, newMethod);
                    TraceMe.TracePrint(5, @"TallalorVoyAcgEngCore::logicalCtrlEvent_FireSingleDeviceMethodChanged", strMsg);
                }
            }
            catch (Exception ex)
            {   
                TraceMe.TracePrint(5, @"TallalorVoyAcgEngCore::logicalCtrlEvent_FireSingleDeviceMethodChanged", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, @"TallalorVoyAcgEngCore::logicalCtrlEvent_FireSingleDeviceMethodChanged");
            }
        }
    }
}
