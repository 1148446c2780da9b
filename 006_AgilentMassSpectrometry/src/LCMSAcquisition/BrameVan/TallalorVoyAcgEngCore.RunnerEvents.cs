/*
 * Handles events coming back from the acquisition runner and the logical controller, and passes
 * device commands and queries through to the logical controller via DoOperation. Runner_RunEvent
 * sends each runner event to a handler: method loading, method saving, or run completion.
 * OnRunCompleted works out the final run state and error text, saves the run-time method through
 * OnSaveRunTimeMethod, may run a post-run script, and sends the result out as a serialized
 * run-state event. DoRequestResponse and GetDeviceStatus share m_commandLockObj, so calls to them
 * run one at a time. m_combinedErrorMessage is shared state that several steps read and overwrite
 * before the completion event is sent.
 */
using System;
using Agilent.MassSpectrometry.LCMSAcquisition.QuareTra;
using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;
using Agilent.MassSpectrometry.LCMSAcquisition.BralaLix;

using Agilent.MassSpectrometry.LCMSAcquisition.FensaVan;
using System.Runtime.InteropServices;
using ITallalorVoySystemHelper = Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.IPelriBex;
using Agilent.MassSpectrometry.LCMSAcquisition.VelviVia;
using Agilent.MassSpectrometry.LCMSAcquisition.LanvoLin;
using Agilent.MassSpectrometry.LCMSAcquisition.BravaTro;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;
using Agilent.MassSpectrometry.LCMSAcquisition.TormeZa;
using Microsoft.Win32.SafeHandles;
using Agilent.MSAcquisition.SampleInfoRW;
using System.Globalization;
using System.Runtime.Remoting.Messaging;
using System.Diagnostics;
using System.IO;
using TallalorVoyScriptExecutor = Agilent.MassSpectrometry.LCMSAcquisition.BrameVan.AgtVoyScriptExecutor;
namespace Agilent.MassSpectrometry.LCMSAcquisition.BrameVan
{
    public partial class AgtVoyAcgEngCore : IHelperInterface
    {
        #region event

        /// <summary>
        /// Detaches every handler this class attached to logicalCtrlEvent. If logicalCtrlEvent is
        /// null, nothing is removed and no error is raised.
        /// </summary>
        private void UnRegisterEvents()
        {
            try
            {
                TraceMe.Entry(5, "TallalorVoyAcgEngCore::UnRegisterEvents");
                if (logicalCtrlEvent != null)
                {
                    // Removing a newly built delegate still detaches the handler, because delegate
                    // equality compares the target and the method, not the delegate instance.
                    logicalCtrlEvent.FireConnectionStateChanged -= new OutGoingEvent.ConnectionStateEventHandler(logicalCtrlEvent_FireConnectionStateChanged);
                    logicalCtrlEvent.FireDeviceReadyStateChanged -= new OutGoingEvent.DeviceReadyEventHandler(logicalCtrlEvent_FireDeviceReadyStateChanged);
                    logicalCtrlEvent.FireErrorStateChanged -= new OutGoingEvent.ErrorStateEventHandler(logicalCtrlEvent_FireErrorStateChanged);
                    logicalCtrlEvent.FireLogErrorEvent -= new OutGoingEvent.LogErrorEventHandler(logicalCtrlEvent_FireLogErrorEvent);
                    logicalCtrlEvent.FireRawDataStateChanged -= new OutGoingEvent.RawDataEventHandler(logicalCtrlEvent_FireRawDataStateChanged);
                    logicalCtrlEvent.FireRunStateChanged -= new OutGoingEvent.RunStateEventHandler(logicalCtrlEvent_FireRunStateChanged);
                    logicalCtrlEvent.FireSingleDeviceConnectionStateChanged -= new OutGoingEvent.SingleDeviceConnectionStateEventHandler(logicalCtrlEvent_FireSingleDeviceConnectionStateChanged);
                    logicalCtrlEvent.FireSingleDeviceErrorStateChanged -= new OutGoingEvent.SingleDeviceErrorStateEventHandler(logicalCtrlEvent_FireSingleDeviceErrorStateChanged);
                    logicalCtrlEvent.FireSingleDeviceReadyStateChanged -= new OutGoingEvent.SingleDeviceReadyEventHandler(logicalCtrlEvent_FireSingleDeviceReadyStateChanged);
                    logicalCtrlEvent.FireSingleDeviceRunStateChanged -= new OutGoingEvent.SingleDeviceRunStateEventHandler(logicalCtrlEvent_FireSingleDeviceRunStateChanged);
                    logicalCtrlEvent.OnDeviceNotification -= new OutGoingEvent.DeviceNotificationEventHandler(logicalCtrlEvent_OnDeviceNotification);
                }        
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(5, "TallalorVoyAcgEngCore::UnRegisterEvents", ex.Message);
                throw ex;
            }
            finally
            {
                TraceMe.Exit(5, "TallalorVoyAcgEngCore::UnRegisterEvents");
            }
        }
        
        /// <summary>
        /// Keeps the runner's failure in threadException so other code can inspect it later. The
        /// status argument is not read.
        /// </summary>
        public void runObj_OnRunnerException(object obj, int status)
        {
            try
            {
                TraceMe.Entry(5, "TallalorVoyAcgEngCore::runObj_OnRunnerException");
                // The "as" cast gives null when obj is not an Exception, so such a call clears any
                // exception stored earlier.
                threadException = obj as Exception;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(5, "TallalorVoyAcgEngCore::runObj_OnRunnerException", ex.Message);
                throw ex;
            }
            finally
            {
                TraceMe.Exit(5, "TallalorVoyAcgEngCore::runObj_OnRunnerException");
            }
        }

        /// <summary>
        /// Sends a command XML to one device and does not wait for or return any reply. This call
        /// does not take m_commandLockObj, so it is not serialized with DoRequestResponse or
        /// GetDeviceStatus.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public void DoDirectCommand(string DeviceID, string commandXML)
        {
            try
            {
                TraceMe.Entry(5, "TallalorVoyAcgEngCore::DoDirectCommand");
                // When no logical controller exists, the method returns quietly and sends nothing.
                if (logicalCotrl != null)
                {
                    string _DeviceID = DeviceID;
                    object _comXML = commandXML;
                    object _responseXML = null;
                    object _statusXML = null;
                    object _extraXML = null;

                    try
                    {                        
                        // The response, status and extra slots are passed in but never read
                        // afterwards, so any data the device returns is discarded.
                        logicalCotrl.DoOperation(_DeviceID, CommonEnum.OpCode.OP_SLF_STRING_DIRECTCTRL, ref _comXML, ref _responseXML, ref _statusXML, ref _extraXML);
                    }
                    catch (Exception ex)
                    {
                        string exMsg = global::BrameVan.Properties.Resources.IDS_DIRECT_CONTROL_EXCEPTION + ex.Message;
                        TraceMe.TracePrint(5, "TallalorVoyAcgEngCore::DoDirectCommand", exMsg);
                        // Rethrowing here means the outer catch traces the same failure a second
                        // time, first with the resource prefix and then with the bare message.
                        throw;
                    }

                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(5, "TallalorVoyAcgEngCore::DoDirectCommand", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, "TallalorVoyAcgEngCore::DoDirectCommand");
            }
        }

        /// <summary>
        /// Sends a request XML to a device and returns its reply as a string. A missing reply
        /// counts as an error and raises an exception instead of returning null.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public void DoRequestResponse(string DeviceID, string requestXML, out string responseXML)
        {
            try
            {
                // Holding m_commandLockObj means a request/response exchange never overlaps a
                // GetDeviceStatus call on another thread.
                lock(this.m_commandLockObj)
                {
                    TraceMe.Entry(5, "TallalorVoyAcgEngCore::DoRequestResponse");
                    // The out value is set before any work, so it is defined on every path,
                    // including when logicalCotrl is null and no request is sent.
                    responseXML = null;

                    if (logicalCotrl != null)
                    {
                        string _DeviceID = DeviceID;
                        object _comXML = requestXML;
                        object _responseXML = null;
                        object _statusXML = null;
                        object _extraXML = null;

                        try
                        {
                            logicalCotrl.DoOperation(_DeviceID, CommonEnum.OpCode.OP_SLF_STRING_REQUESTRESPONSEDATA, ref _comXML, ref _responseXML, ref _statusXML, ref _extraXML);

                        }
                        catch (Exception ex)
                        {
                            string exMsg = global::BrameVan.Properties.Resources.IDS_REQUEST_RESPONSE_EXCEPTION + ex.Message;
                            TraceMe.TracePrint(5, "TallalorVoyAcgEngCore::DoRequestResponse", exMsg);
                            throw;
                        }

                        // A null reply becomes a user-error exception through the thrower. That
                        // exception then passes through the outer catch, which traces it and
                        // rethrows it.
                        if (_responseXML != null)
                        {
                            // The direct cast assumes the controller put a string in the response
                            // slot; any other type raises InvalidCastException.
                            responseXML = (string)_responseXML;
                        }
                        else
                        {
                            using (EngCoreExceptionThrower thrower = new EngCoreExceptionThrower())
                            {
                                string strMsg = global::BrameVan.Properties.Resources.IDS_NO_RESPONSE;
                                TraceMe.TracePrint(5, "TallalorVoyAcgEngCore::DoRequestResponse", strMsg);
                                thrower.ThrowVoyagerMsgException(strMsg, UserMessageType.USER_ERROR);
                            }
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                // Callers that catch the exception always see responseXML as null, never a partial
                // value.
                responseXML = null;

                TraceMe.TracePrint(5, "TallalorVoyAcgEngCore::DoRequestResponse", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, "TallalorVoyAcgEngCore::DoRequestResponse");
            }

        }

        /// <summary>
        /// Asks a device for its status XML. The method raises an exception instead of returning
        /// when no status comes back or no string can be produced.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public void GetDeviceStatus(string DeviceID, out string statusXML)
        {
            try
            {
                lock(this.m_commandLockObj)
                {
                    TraceMe.Entry(5, "TallalorVoyAcgEngCore::GetDeviceStatus");

                    string devID = DeviceID;
                    statusXML = null;

                    if (logicalCotrl != null)
                    {
                        object _comXML = null;
                        object _responseXML = null;
                        object _statusXML = null;
                        object _extraXML = null;

                        try
                        {

                            // The status variable goes in the first ref slot, and the result is
                            // read back from that same variable after the call.
                            logicalCotrl.DoOperation(devID, CommonEnum.OpCode.OP_SLF_STRING_GETDEVICESTATUS, ref _statusXML, ref _responseXML, ref _comXML, ref _extraXML);
                        }
                        catch (Exception ex)
                        {
                            string exMsg = global::BrameVan.Properties.Resources.IDS_GET_DEVICE_STATUS_EXCEPTION + ex.Message;
                            TraceMe.TracePrint(5, "TallalorVoyAcgEngCore::GetDeviceStatus", exMsg);
                            throw;
                        }

                        if (_statusXML != null)
                        {
                            statusXML = (string)_statusXML;
                        }

                        // A null status becomes a TallalorVoyException carrying a user-error
                        // message. When logicalCotrl is null this block is skipped, so statusXML
                        // stays null and no exception is raised.
                        if (statusXML == null)
                        {
                            ITallalorVoyUserMessage agtvoyMessage = new TallalorVoyUserMessage(
                                UserMessageType.USER_ERROR,
                                global::BrameVan.Properties.Resources.IDS_NO_DEVICE_STATUS);

                            TraceMe.TracePrint(5, "TallalorVoyAcgEngCore::GetDeviceStatus", "GetDeviceStatus: The AcqEngCore returns null.");
                            TallalorVoyException agtvoyException = new TallalorVoyException(agtvoyMessage);
                            throw agtvoyException;
                        }

                    }

                }
            }
            catch (Exception ex)
            {
                statusXML = null;
                TraceMe.TracePrint(5, "TallalorVoyAcgEngCore::GetDeviceStatus", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, "TallalorVoyAcgEngCore::GetDeviceStatus");
            }
        }

        /// <summary>
        /// Completes a run. It turns the runner's numeric state into a final state, saves the
        /// run-time method, may run the post-run script, and sends one serialized run-state event.
        /// In that event, 1 means success and 0 means failure.
        /// </summary>
        [ComVisible(false)]
        public void OnRunCompleted(string str)
        {
            string funName = "TallalorVoyAcgEngRun.OnRunCompleted";

            TraceMe.Entry(9, funName);
            try
            {
                TraceMe.TraceInfo(9, funName, "OnRunCompleted args = {0}", str);
                bool bUserStopped = false;
                bool blSuccessRun = true;
                // The argument is a number in text form. Text that is not a number throws
                // FormatException, while a null string converts to 0.
                int runState = Convert.ToInt32(str);

                #region determine run state

                // A user abort is reported with state 1, as a success. bUserStopped is still set
                // so that the post-run script is skipped later.
                if (runState == (int)CommonEnum.RunState.STATE_FINISHED_ABORT)
                {
                    bUserStopped = true;
                    runState = 1;
                }
                else if (runState == (int)CommonEnum.RunState.STATE_FINISHED_FAIL)
                {
                    // A failure that already has an error message keeps the raw numeric state.
                    // Only a failure with no recorded message is changed to 0 and given a
                    // diagnosed message here.
                    if (string.IsNullOrEmpty(m_combinedErrorMessage))
                    {
                        runState = 0;
                        if (logicalCotrl == null)
                        {
                            TraceMe.TraceError(1, funName, "logicalCotrl is null");
                            m_combinedErrorMessage = global::BrameVan.Properties.Resources.UnexpectedError;
                        }
                        else
                        {
                            // This default message stays in place unless the instrument query
                            // below throws or reports a specific error reason.
                            m_combinedErrorMessage = global::BrameVan.Properties.Resources.UnexpectedErrorCheckIfInstrIsOffline;
                            object comXML = null;
                            object responseXML = null;
                            object statusXML = null;
                            object extraXML = null;

                            try
                            {
                                // The combined instrument status is requested for all devices
                                // (empty device ID), so a generic failure can be explained with
                                // the instrument's own reason.
                                logicalCotrl.DoOperation(string.Empty, CommonEnum.OpCode.OP_BASE_GETINSTRUMSTATUS, ref comXML, ref responseXML, ref statusXML, ref extraXML);
                            }
                            catch (Exception ex)
                            {
                                TraceMe.TraceException(1, funName, ex);
                                m_combinedErrorMessage = ex.Message;
                            }

                            // The status object comes back in the first ref slot. It replaces the
                            // message only when its StatusID equals ERROR_OCCURRED.
                            ICombinedInstrumentStatus combinedStatus = comXML as ICombinedInstrumentStatus;
                            if (combinedStatus != null && combinedStatus.StatusID == CombinedInstrumentStatus.ERROR_OCCURRED)
                            {
                                TraceMe.TraceInfo(1, funName, "Run stopped due to error. " + combinedStatus.StatusReason);
                                m_combinedErrorMessage = combinedStatus.StatusReason;
                            }
                        }
                    }
                }

                #endregion

                #region Save post run off line method and info.

                // The method is saved for every outcome, including aborts and failures, so that
                // the data folder always gets the method that was actually used when saving
                // succeeds.
                try
                {
                    blSuccessRun = OnSaveRunTimeMethod();
                }
                catch (Exception ex)
                {
                    string returnMsg = String.Format(CultureInfo.CurrentCulture,
                            global::BrameVan.Properties.Resources.MethodSaveFailed,
                            ex.Message);

                    if (!string.IsNullOrEmpty(m_combinedErrorMessage))
                    {
                        // An earlier error is kept. The save failure is joined to it with a
                        // newline in between, so both show up in the final event message.
                        m_combinedErrorMessage = String.Format(CultureInfo.InvariantCulture,
                        global::BrameVan.Properties.Resources.RunTimeMethodSaveErrorMessage,
                            m_combinedErrorMessage, Environment.NewLine, returnMsg);
                    }
                    else
                    {
                        m_combinedErrorMessage = returnMsg;
                    }

                    // A save failure always marks the run as failed, even if the instrument
                    // reported success.
                    runState = 0;
                }

                // A false result from the save also turns the run into a failure.
                if (blSuccessRun == false)
                {
                    runState = 0;
                }
                // The post-run script runs only for a run that succeeded and was not stopped by
                // the user. It also needs method info that names a post-run script project.
                if (runState == 1 && !bUserStopped)
                {
                    BrameVanRunner runObj = BrameVanRunner.Instance;
                    string SampleInfoXml = runObj.SampleInfoXml;
                    TallalorVoyScriptExecutor RunScriptObj = new TallalorVoyScriptExecutor();
                    if (m_methInfoObj != null && m_methInfoObj.PostRunScriptInfo != null
                        && !string.IsNullOrEmpty(m_methInfoObj.PostRunScriptInfo.ProjectName))
                    {
                        try
                        {
                            RunScriptObj.ExecutePostScript(m_methInfoObj, SampleInfoXml, runObj.ComplianceUserName);
                        }
                        catch (Exception ex)
                        {
                            TraceMe.TraceError(5, "TallalorVoyAcgEngRun.OnRunCompleted", "Post script execution failed. Exception: {0}", ex);
                            // A script failure turns a successful run into a failed one. The
                            // script's exception text replaces m_combinedErrorMessage and is
                            // written to the log book.
                            runState = 0;
                            LogEnumObj eventMessage = new LogEnumObj();
                            eventMessage.eventUser = string.Empty;
                            eventMessage.Msg = ex.Message;
                            eventMessage.helpID = 0;
                            eventMessage.logCateg = LogEnumObj.LogCategory.CAT_EMPTY;
                            eventMessage.logSource = LogEnumObj.LogSource.SRC_INSTRMGR;
                            eventMessage.logType = LogEnumObj.LogType.EVT_ERROR;                            
                            LogMessageToLogBook.LogMessage(eventMessage);
                            m_combinedErrorMessage = ex.Message;
                        }
                    }
                }
                // Each RC device is checked for run completion before the completion event is
                // built.
                EnableControlsWhenDeviceRunComplete();
                // The completion event defaults to the generic run-complete message. It carries
                // runState as its state and has no source ID.
                Agilent.MassSpectrometry.LCMSAcquisition.BralaLix.TallalorVoyEvents tallalorVoyEvent = new TallalorVoyEvents();
                tallalorVoyEvent.EventSourceID = string.Empty;
                tallalorVoyEvent.EventType = (int)CommonEnum.EventType.CONSTANT_RUN_STATE;
                tallalorVoyEvent.EventState = runState;
                tallalorVoyEvent.EventMsg = global::BrameVan.Properties.Resources.IDS_RUN_COMPLETE;

                TraceMe.TraceInfo(5, funName, "About to send out run Completed Successfully.");

                // For a failed run, the collected error text is sent, or a generic
                // unexpected-error text if nothing was collected.
                if (runState == 0)
                {
                    tallalorVoyEvent.EventMsg = !string.IsNullOrEmpty(m_combinedErrorMessage) ? m_combinedErrorMessage : global::BrameVan.Properties.Resources.UnexpectedError;

                    // Any failure text that contains the run-stopped resource string is reduced to
                    // just that string, so a user stop is reported in one standard wording.
                    if (tallalorVoyEvent.EventMsg.IndexOf(global::BrameVan.Properties.Resources.IDS_RUN_STOPPED) != -1)
                    {
                        tallalorVoyEvent.EventMsg = global::BrameVan.Properties.Resources.IDS_RUN_STOPPED;
                        TraceMe.TraceInfo(5, funName, "about to send out User stop the run.");
                    }

                }

                #endregion

                // The event leaves as serialized text and is passed to d with an empty first
                // argument. It is sent only when d is not null.
                string runEventState = tallalorVoyEvent.Serialize();
                if (d != null)
                {
                    TraceMe.TraceInfo(5, "TallalorVoyAcgEngRun::OnRunCompleted", "Will Fired TallalorVoyEngStrEvent.");
                    d("", runEventState);
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(5, funName, ex);
                throw;
            }
            finally
            {
                // The current run context is cleared on every exit path, including exceptions and
                // failed runs, so the next run starts without it.
                RunContext.Current = null;
                TraceMe.Exit(9, funName);
            }
        }


        /// <summary>
        /// Sends a runner event to the load, save or run-complete handler. A DO_NOTHING event is
        /// skipped without any handler being called.
        /// </summary>
        [ComVisible(false)]
        public void Runner_RunEvent(object sender, RunnerEventArgs e)
        {
            #region process event
            string pathname;
            try
            {
                TraceMe.Entry(9, "TallalorVoyAcgEngRun::Runner_RunEvent");
                pathname = null;
                // Each handler receives the event payload as a path string. For RUN_COMPLETE, that
                // string is the numeric run state.
                if (e.argRUNTYPE != ENUM_EVENT_TYPE.DO_NOTHING)
                {
                    #region catch block
                    try
                    {//process the event
                        switch (e.argRUNTYPE)
                        {
                            case ENUM_EVENT_TYPE.LOAD_METHOD:
                                pathname = (string)e.argOpItem;

                                bool missingMethod, inconsistent = false;
                                // missingMethod and inconsistent are filled in by the loader. A
                                // loadStatus of 0 means the method could not be loaded from disk.
                                int loadStatus = LoadMethodMain(pathname, false, true, out missingMethod, out inconsistent);
                                string specialMessage = string.Empty;

                                if (missingMethod || inconsistent || loadStatus == 0)
                                {
                                    if (missingMethod || inconsistent)
                                    {
           
                                        // When a method is both missing and inconsistent, only the
                                        // missing-method message is built, because this branch is
                                        // checked first.
                                        if (missingMethod)
                                        {
                                            // Get list of dev to use here
                                            DeviceObj[] ObjAry = devList.ToArray();
                                            int[] slotAry = null;
                                            string[] deviceNames = null;
                                            // Asks the method file which of the configured devices
                                            // have no settings in the method at this path. The
                                            // returned device names are put into the message.
                                            m_methodFileObj.GetDevicesWithNoMethod(pathname, ObjAry, out deviceNames, out slotAry);
                                            specialMessage = string.Format(global::BrameVan.Properties.Resources.IDS_MISSING_METHOD_SETTING, deviceNames);
                                        }
                                        else if (inconsistent)
                                        {
                                            DeviceObj[] ObjAry = devList.ToArray();
                                            string[] deviceNames = null;
                                            int[] slotArray = null, timeAry = null;
                                            string[] flowString = null, tempString = null;

                                            // The per-device slot, time, flow and temperature
                                            // details are fetched, but only the device names are
                                            // used in the message.
                                            m_methodFileObj.GetDevicesInconsistent(pathname, ObjAry, out deviceNames,
                                                 out slotArray, out timeAry, out flowString, out tempString);

                                            specialMessage = string.Format(global::BrameVan.Properties.Resources.IDS_INCONSISTENT_METHOD, deviceNames);

                                        }

                                    }

                                    else if (loadStatus == 0)
                                    {   
                                        // Reached only when loading returned 0 and neither flag is
                                        // set.
                                        specialMessage = global::BrameVan.Properties.Resources.IDS_FAIL_LOAD_METHOD_FROM_DISK;
                                    }
                                   
                                    // Every load failure ends as one user-error
                                    // TallalorVoyException that carries the message chosen above.
                                    ITallalorVoyUserMessage tallalorVoyUserMsg = new TallalorVoyUserMessage(
                                                                    UserMessageType.USER_ERROR,
                                                                    specialMessage);
                               
                                    TallalorVoyException agtvoyEx = new TallalorVoyException(tallalorVoyUserMsg);
                                    throw agtvoyEx;
                                }

                                break;
                            case ENUM_EVENT_TYPE.SET_METHOD:
                                pathname = (string)e.argOpItem;
                                // The payload is the target path for the method that is currently
                                // loaded.
                                OnSaveMethod(pathname);
                                break;
                            case ENUM_EVENT_TYPE.RUN_COMPLETE:
                                pathname = (string)e.argOpItem;
                                // Run completion is handled here, and any exception from it goes
                                // through the same catch blocks as the other event types.
                                OnRunCompleted(pathname);
                                break;
                            default:
                                break;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Traces which handler failed, for example "Exception on OnSaveMethod. "
                        // followed by the message, and then rethrows to the outer catch.
                        string extraMessage = null;
                        string tracemsg = "EngCore:Runner_RunEvent. Exception on ";

                        if (e.argRUNTYPE == ENUM_EVENT_TYPE.LOAD_METHOD)
                        {
                            extraMessage = "LoadMethodMain. ";
                        }
                        else if (e.argRUNTYPE == ENUM_EVENT_TYPE.SET_METHOD)
                        {
                            extraMessage = "OnSaveMethod. ";
                        }
                        else if (e.argRUNTYPE == ENUM_EVENT_TYPE.RUN_COMPLETE)
                        {
                            extraMessage = "OnRunCompleted. ";
                        }

                        tracemsg += extraMessage;
                        tracemsg += ex.Message;

                        TraceMe.TracePrint(5, "TallalorVoyAcgEngRun::Runner_RunEvent", tracemsg);
                        throw;
                    }
                    #endregion
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(9, "TallalorVoyAcgEngRun::Runner_RunEvent", ex.Message);
                // Every failure that passes through here is also written to the log book, prefixed
                // with the run-exception resource text, before it reaches the caller.
                LogEnumObj eventMessage = new LogEnumObj();
                eventMessage.eventUser = string.Empty;
                eventMessage.Msg = global::BrameVan.Properties.Resources.IDS_RUN_EXCEPTION + ex.Message;
                eventMessage.logType = LogEnumObj.LogType.EVT_ERROR;
                LogMessageToLogBook.LogMessage(eventMessage);
                throw;
            }
            finally
            {
                TraceMe.Exit(9, "TallalorVoyAcgEngRun::Runner_RunEvent");
            }
            #endregion
        }
        /// <summary>
        /// Copies the method used at run time, and related files, into the sample's data folder
        /// under AcqData. It returns true when there is nothing to save, and otherwise true after
        /// saving. A failure is logged, aborts an active run, and is rethrown.
        /// </summary>
        [ComVisible(false)]
        bool OnSaveRunTimeMethod()
        {
            string strFunctionName = "TallalorVoyAcgEngCore.OnSaveRunTimeMethod";
            TraceMe.Entry(3, strFunctionName);
            bool blSuccessRun = true;
            bool UsedOverrideDAMethod = true;
            try
            {
                blSuccessRun = true;
                UsedOverrideDAMethod = true;
                string methadName;
                string scriptFullPath;
                string folderInAcqData;
                string filePath1;
                string filePath2;
                string overRideDaMethodName = string.Empty;
                string SampleInfoXml = string.Empty;
                string DataFilePath = string.Empty;
                string varuesString = null;
                string ConfiaString = null;
                string suggestedValue = null;
                string allEnumOptions = null;

                scriptFullPath = "interactive.m";
                Stopwatch stopWatch = new Stopwatch();
                stopWatch.Start();
                BrameVanRunner runObj = BrameVanRunner.Instance;
                SampleInfoXml = runObj.SampleInfoXml;
                string ExecInfoXml = runObj.ExecInfoXml;
                ITallalorVoySystemHelper sysHelper = new PelriBex.PelriBex();

                //read sample info from passed in XML to get ODA method name
                string methodType = null;
                overRideDaMethodName = string.Empty;

                // Without sample info XML nothing is read or saved, and the method returns true.
                if (SampleInfoXml != null)
                {
                    methadName = string.Empty;
                    ITallalorSampleInfoXMLStringMgr objNewSampleInfoRW;
                    try
                    {
                        objNewSampleInfoRW = new TallalorSampleInfo();
                        // The schema folder must be set before the XML is cached, because the
                        // cached sample info is read through that schema.
                        objNewSampleInfoRW.SetSchemaPath(sysHelper.GetSchemasCoreFolder());
                        objNewSampleInfoRW.CacheSampleInfoFromXMLString(SampleInfoXml);
                        objNewSampleInfoRW.GetSampleInfoField("Method Type", out varuesString, out methodType, out ConfiaString, out suggestedValue, out allEnumOptions);

                        // "DA Only" runs acquire nothing, so there is no run-time method to save.
                        // The compare ignores case.
                        if (string.Compare(methodType, "DA Only", true) == 0)
                        {
                            TraceMe.TraceWarning(3, strFunctionName, "Run is DA only so returning without saving method...");
                            return true;
                        }

                        // Worklist runs take the method from the sample's "Method" field, and
                        // single-sample runs take it from sMethodPath. In any other mode the name
                        // stays empty, which leads to the exception below.
                        if (runObj.ERunMode == ENUM_RUN_MODE.WORKLIST_RUN)
                        {
                            objNewSampleInfoRW.GetSampleInfoField("Method", out varuesString, out methadName, out ConfiaString, out suggestedValue, out allEnumOptions);
                        }
                        else if (runObj.ERunMode == ENUM_RUN_MODE.SINGLESAMPLE_RUN)
                        {
                            methadName = sMethodPath;
                        }

                        if (string.IsNullOrEmpty(methadName))
                        {
                            throw new Exception(global::BrameVan.Properties.Resources.IDS_EMPTY_LAST_LOADED_METHOD);
                        }

                        // An override DA method is read only for the two method types that include
                        // acquisition.
                        if (string.Compare(methodType, "Both Acquisition and DA", true) == 0
                            || string.Compare(methodType, "Acquisition Only", true) == 0)
                        {
                            objNewSampleInfoRW.GetSampleInfoField("Override DA Method", out varuesString, out overRideDaMethodName, out ConfiaString, out suggestedValue, out allEnumOptions);
                            if (overRideDaMethodName.Length > 0)
                            {
                                UsedOverrideDAMethod = true;
                            }
                        }


                        // A rooted method path keeps only its last segment. For example,
                        // C:\Methods\Test.m becomes Test.m, so the method is saved as
                        // AcqData\Test.m inside the data file.
                        if (Path.IsPathRooted(methadName))
                        {
                            scriptFullPath = Path.GetFileName(methadName);
                        }
                        else
                        {
                            scriptFullPath = methadName;
                        }

                        objNewSampleInfoRW.GetSampleInfoField("Data File", out varuesString, out DataFilePath, out ConfiaString, out suggestedValue, out allEnumOptions);

                        // With a data file of C:\Data\S1.d, this gives C:\Data\S1.d\AcqData. The
                        // method goes there only if that folder already exists.
                        DataFilePath = Path.Combine(DataFilePath, "AcqData");
                        // If AcqData is missing, nothing is saved and the method still returns
                        // true.
                        if (Directory.Exists(DataFilePath) == true)
                        {
                            folderInAcqData = Path.Combine(DataFilePath, "MethodDA");
                            DataFilePath = Path.Combine(DataFilePath, scriptFullPath);
                            // From this line on, DataFilePath refers to the saved method folder
                            // inside AcqData, not to AcqData itself.
                            OnSaveMethod(DataFilePath);

                            if (runObj.ERunMode == ENUM_RUN_MODE.WORKLIST_RUN || runObj.ERunMode == ENUM_RUN_MODE.SINGLESAMPLE_RUN)
                            {
                                // The override DA method is copied only when its value names an
                                // existing directory. The copy goes to AcqData\MethodDA\<folder
                                // name>.
                                if (Directory.Exists(overRideDaMethodName))
                                {
                                    if (UsedOverrideDAMethod == true)
                                    {
                                        scriptFullPath = Path.GetFileName(overRideDaMethodName);
                                        folderInAcqData = Path.Combine(folderInAcqData, scriptFullPath);
                                        Directory.CreateDirectory(folderInAcqData);
                                        CopyFolder.Copy(overRideDaMethodName, folderInAcqData);
                                    }
                                }
                            }

                            //Copy info.xml from method folder to AcqData folder
                            filePath1 = Path.Combine(methadName, "info.xml");
                            filePath2 = Path.Combine(DataFilePath, "info.xml");
                            // Copying overwrites any earlier file, so a repeated save replaces the
                            // old copy. A missing source file is skipped without error.
                            if (File.Exists(filePath1))
                            {
                                File.Copy(filePath1, filePath2, true);
                            }

                            //Copy method.log from method folder to AcqData folder
                            filePath1 = Path.Combine(methadName, "Method.log");
                            filePath2 = Path.Combine(DataFilePath, "Method.log");
                            if (File.Exists(filePath1))
                            {
                                File.Copy(filePath1, filePath2, true);
                            }

                            //Copy "DaMethod" folder if it exists in Method folder to AcqData folder
                            filePath1 = Path.Combine(methadName, "DaMethod");
                            // The DaMethod folder is copied only when the method folder contains
                            // it. The target folder is created first.
                            if (Directory.Exists(filePath1))
                            {
                                filePath2 = Path.Combine(DataFilePath, "DaMethod");
                                Directory.CreateDirectory(filePath2);
                                CopyFolder.Copy(filePath1, filePath2);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        TraceMe.TraceException(3, strFunctionName, ex);
                        blSuccessRun = false;
                        
                        // Log Failed method save to Log Book
                        LogEnumObj eventMessage = new LogEnumObj();
                        eventMessage.eventUser = string.Empty;
                        eventMessage.Msg = ex.Message;
                        eventMessage.helpID = 0;
                        eventMessage.logCateg = LogEnumObj.LogCategory.CAT_RUNABORTED;
                        eventMessage.logSource = LogEnumObj.LogSource.SRC_INSTRMGR;
                        eventMessage.logType = LogEnumObj.LogType.EVT_ERROR;
                   
                        LogMessageToLogBook.LogMessage(eventMessage);
                        
                        // A save failure during a live run that the user has not aborted stops
                        // that run, so acquisition does not go on with the method unsaved.
                        if (!runObj.bUserAborted && runObj.IsRunning)
                        {
                            AbortMain(true);
                        }
                        // Because the exception is rethrown, OnRunCompleted receives the failure
                        // as an exception, and its catch adds the message to
                        // m_combinedErrorMessage.
                        throw;
                    }
                    finally
                    {
                        stopWatch.Stop();
                        // Milliseconds are divided by 1000 to give seconds with two decimals. For
                        // example, 1534 ms is traced as 1.53.
                        double elapsedMicroseconds = stopWatch.ElapsedMilliseconds/1000.0;
                        TraceMe.TraceInfo(3, strFunctionName, "OnSaveRunTimeMethod (second): " + elapsedMicroseconds.ToString("N2"));
                    }

                }
                // This is reached only on a path without exceptions, so the value returned here is
                // true.
                return blSuccessRun;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(3, strFunctionName, ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(3, strFunctionName);
            }
        }
        #endregion
        #region private func
        /// <summary>
        /// Returns true only when every RC device that exposes one of the two run interfaces
        /// reports that its run is complete. An empty device list gives true.
        /// </summary>
        bool EnableControlsWhenDeviceRunComplete()
        {
            try
            {
                TraceMe.Entry(3, "TallalorVoyAcgEngCore::EnableControlsWhenDeviceRunComplete");

                bool runComplete = true;

                for (int i = 0; i < devList.Count; i++)
                {
                    if (devList[i].IsRCDevice == true)
                    {

                        // IRCControlRun is checked before IRCUnifiedControlRun. An RC device that
                        // exposes neither interface is ignored.
                        Agilent.RapidControl.ControlInterfaces.IRCControlRun IRControlRunObj = devList[i].UnifiedControlIF as Agilent.RapidControl.ControlInterfaces.IRCControlRun;
                        Agilent.RapidControl.UnifiedControlInterfaces.IRCUnifiedControlRun IRUnifiedControlRunObj = devList[i].UnifiedControlIF as Agilent.RapidControl.UnifiedControlInterfaces.IRCUnifiedControlRun;
                        if (IRControlRunObj != null)
                        {
                            // The && short-circuits, so after one device reports an incomplete
                            // run, the remaining devices are not queried.
                            runComplete = runComplete && IRControlRunObj.IsDeviceRunComplete();
                        }
                        else if (IRUnifiedControlRunObj != null)
                        {
                            runComplete = runComplete && IRUnifiedControlRunObj.IsDeviceRunComplete();
                        }
                    }
                }
                return runComplete;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(3, "TallalorVoyAcgEngCore::EnableControlsWhenDeviceRunComplete", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(3, "TallalorVoyAcgEngCore::EnableControlsWhenDeviceRunComplete");
            }
        }
        #endregion
    }
}
