/*
 * Wraps one logical device that is reached through a device object shared with other wrappers,
 * keyed by the device number m_IdxInArray. The constructor subscribes to the device object's run,
 * ready, error, connection, log-error and notification events. Each handler acts only when the
 * event's device number equals m_IdxInArray, and then forwards converted states and notices to the
 * shared state handler. The public methods cast m_DeviceObj to the interface they need and pass
 * m_IdxInArray where the call takes one; errors there are traced and rethrown, while the state
 * handlers report errors through the state handler and swallow them. Direct device communication
 * is set up on the first DoDirectDeviceCommunication call, and Terminate undoes that before
 * disposing the device object.
 */
using System;
using System.Collections;
using System.Data;
using Agilent.RapidControl.Types;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.KeyValueInterfaces;
using Agilent.RapidControl.KeyValueIdentificationInterfaces;
using Agilent.RapidControl.ProcessInterfaces;
using Agilent.RapidControl.ResourceInterfaces;
using Agilent.RapidControl.UnifiedControlInterfaces;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;
using Agilent.MassSpectrometry.LCMSAcquisition.DalvoZo;
using Agilent.MassSpectrometry.LCMSAcquisition.BralaLix;

namespace Agilent.MassSpectrometry.LCMSAcquisition.LanvoLin
{
    /// <summary>
    /// This is the wrapper class for a single instrument through RapidControl on a
    /// logical device.
    /// </summary>
    public class UnifiedSingleControlDevice : SingleControlDeviceBase
    {
        #region member variables

        /// <summary>
        /// Logging hanlder
        /// </summary>
        LogHandler m_LogHandler;

        /// <summary>
        /// Serializes overlapping run-state events on this instance, so storing the converted
        /// state, the per-device update, the recompute and the raw-data flag happen as one step.
        /// Each wrapper has its own lock object and only SetDeviceRunState takes it, so it orders
        /// nothing across wrappers and nothing against the ready, error or connection handlers.
        /// </summary>
        object m_lockObjForRunState = new object();

        /// <summary>
        /// Stays null until the first DoDirectDeviceCommunication call casts m_DeviceObj and
        /// attaches the callback. Terminate tests it for null to decide whether there are device
        /// events to unsubscribe and a callback to detach.
        /// </summary>
        IRCUnifiedDirectDeviceCommunication m_unifiedDirectDeviceCommunication;

        #endregion

        #region constructor/destructor

        /// <summary>
        /// Constructor 
        /// </summary>
        /// <param name="devName"> resource name </param>    
        /// <param name="stateHandlerObj"> state handling object </param> 
        /// <param name="resourceXMLHelper"> XML helper object for resource name/value (Xml) </param>  
        /// <param name="idx"> index for the device </param>   
        /// <param name="deviceObj">control object from UnifiedControlIF</param>   
        /// <param name="processIF">process object</param>
        public UnifiedSingleControlDevice(
            string devName,
            StateHandler stateHandlerObj,
            LogHandler logHandler,
            IDalvoZo resourceXMLHelper,
            int idx,
            object deviceObj,
            object processIF,
            bool supportPrePostSequence)
            : base(devName, stateHandlerObj, logHandler, resourceXMLHelper, idx, deviceObj ,processIF, supportPrePostSequence)
        {
            // Construction fails as a whole if any subscription throws: the catch traces the
            // message and rethrows, so a half-wired wrapper is never handed back to the caller.
            try
            {
                TraceMe.Entry(TraceMe.TraceHigh6, "UnifiedSingleControlDevice::UnifiedSingleControlDevice");

                // m_DeviceObj is held by the base class and must implement IRCUnifiedControlRun.
                // Otherwise the as-cast gives null and the first += below throws a
                // NullReferenceException, which fails construction.
                IRCUnifiedControlRun controlRun = m_DeviceObj as IRCUnifiedControlRun;
                // Each event carries a device number, and every handler below ignores numbers
                // other than m_IdxInArray. That is what lets several wrappers subscribe to one
                // device object without acting on each other's events.
                controlRun.SetDeviceRunState += new UnifiedRunStateEventHandler(SetDeviceRunState);
                controlRun.SetDeviceReadyState += new UnifiedReadyStateEventHandler(SetDeviceReadyState);
                controlRun.SetDeviceErrorState += new UnifiedErrorStateEventHandler(SetErrorState);
                controlRun.SetDeviceConnectionState += new UnifiedConnectionStateEventHandler(SetDeviceConnectionState);             
                controlRun.LogError += new UnifiedLogErrorEventHandler(LogError);
                controlRun.DeviceNotification += new UnifiedDeviceNotificationEventHandler(ProcessDeviceNotification);
                
                // m_LogHandler is what the download, run and sequence methods trace through. The
                // event handlers trace through the base class's m_LogHandlerObj instead.
                m_LogHandler = logHandler;
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(TraceMe.TraceLevel.Error, "UnifiedSingleControlDevice::UnifiedSingleControlDevice",
                    e.Message);
                // A bare throw keeps the original stack trace for whoever is creating the wrapper.
                throw;   // rethrow
            }
            finally
            {
                TraceMe.Exit(TraceMe.TraceHigh6, "UnifiedSingleControlDevice::UnifiedSingleControlDevice");
            }
        }
        #endregion

        /// <summary>
        /// Handles the device object's run-state event. It first sleeps nDeviceNum milliseconds,
        /// for example 0 ms for device 0 and 3 ms for device 3, and it does so before the
        /// device-number check, so every subscribed wrapper sleeps. Then, under the lock and for
        /// its own device only, it stores the converted state, hands it to the state handler and
        /// asks for a recompute. When the new state is ready, it also marks raw data as available.
        /// </summary>
        private void SetDeviceRunState(int nDeviceNum, EDeviceRunStates eState)
        {
            string functionName = "UnifiedSingleControlDevice.SetDeviceRunState";
            TraceMe.Entry(TraceMe.TraceHigh2, functionName);

            try
            {              				
                // wait depending on the device number to provide thread switching
                System.Threading.Thread.Sleep(nDeviceNum);

                // The lock encloses the device-number check and every state write below, so a
                // second run-state event for this wrapper waits until the first has finished
                // updating the state handler.
                lock (m_lockObjForRunState)
                {
                    // Events for other device numbers pass through here without effect once the
                    // sleep and lock are done.
                    if (nDeviceNum == m_IdxInArray)
                    {
                        string status = String.Format(
                                "Unified Device {0} name {1} RunState: {2}",
                                nDeviceNum, m_ResourceName,
                                eState);

                        m_LogHandlerObj.Trace(status);
                        TraceMe.TraceInfo(TraceMe.TraceHigh2,
                            functionName, status);
                        // The interface's enum is converted once. Only the converted CommonEnum
                        // value is cached, forwarded and used for the ready test below.
                        CommonEnum.DeviceRunStates state =
                                m_StateHandlerObj.ConvertRunState(eState);
                        // The base-class cache is written before the state handler hears of the
                        // change, so anything reading m_CurrDeviceRunStates during those calls
                        // already sees the new value.
                        m_CurrDeviceRunStates = state;
                        m_StateHandlerObj.SetUnifiedDeviceRunState(
                            nDeviceNum, state);

                        // Runs after SetUnifiedDeviceRunState, so a recompute that reads stored
                        // per-device states already includes this device's update.
                        m_StateHandlerObj.RecomputeRunState(state);

                        // Only the ready run state sets the raw-data flag. No other run state
                        // changes it in this method.
                        if (state == CommonEnum.DeviceRunStates.deviceStateReady)
                        {
                            m_StateHandlerObj.SetRCDeviceRawDataState(CommonEnum.RawDataStates.rawDataAvailable);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception is traced and then turned into an esUnknownError log entry with an
                // empty resource name. It is not rethrown, so the event source never sees it.
                TraceMe.TraceException(TraceMe.TraceLevel.Error, functionName, e);

                // log error
                m_StateHandlerObj.ProcessLogError(
                        "",
                        ELogErrorCodes.esUnknownError,
                        e.Message, e.Message);
            }
            finally
            {
                TraceMe.Exit(TraceMe.TraceHigh2, functionName);
            }
        }

        /// <summary>
        /// Handles the device object's ready-state event in the same way as the run-state handler,
        /// but with no sleep and no lock. For its own device only, it caches the converted ready
        /// state, stores it per device in the state handler, then triggers a recompute of the
        /// combined ready state. Exceptions become esUnknownError log entries and are swallowed.
        /// </summary>
        private void SetDeviceReadyState(int nDeviceNum, EDeviceReadyStates eState)
        {
            try
            {
                TraceMe.Entry(TraceMe.TraceHigh6, 
                    "UnifiedSingleControlDevice::SetDeviceReadyState");

                // Wrappers whose index differs return without logging, converting or touching the
                // state handler.
                if (nDeviceNum == m_IdxInArray)
                {
                    string status = String.Format(
                            "Unified Device {0} name {1} ReadyState: {2}\n",
                            nDeviceNum, m_ResourceName,
                            eState);

                    m_LogHandlerObj.Trace(status);
                    TraceMe.TracePrint(TraceMe.TraceHigh6, 
                        "UnifiedSingleControlDevice::SetDeviceReadyState",
                        status);
                    CommonEnum.DeviceReadyStates state =
                            m_StateHandlerObj.ConvertReadyState(eState);
                    // The cache is updated before the state handler, matching the order used for
                    // run, error and connection states.
                    m_CurrDeviceReadyStates = state;
                    m_StateHandlerObj.SetUnifiedDeviceReadyState(nDeviceNum, state);
                    // The recompute receives the converted state, and it is called after the
                    // per-device value has been stored.
                    m_StateHandlerObj.RecomputeReadyState(state);
                }
            }
            catch (Exception e)
            {
                // Errors are traced at the error level and reported with an empty resource name,
                // because they come from this wrapper rather than from the device.
                TraceMe.TracePrint(TraceMe.TraceLevel.Error,
                    "UnifiedSingleControlDevice::SetDeviceReadyState",
                    e.Message);

                // log error
                m_StateHandlerObj.ProcessLogError(
                        "",
                        ELogErrorCodes.esUnknownError,
                        e.Message, e.Message);                
            }
            finally
            {
                TraceMe.Exit(TraceMe.TraceHigh6,
                    "UnifiedSingleControlDevice::SetDeviceReadyState");
            }
        }

        /// <summary>
        /// Handles the device object's error-state event, which is wired in the constructor as
        /// SetDeviceErrorState. For its own device only, it caches the converted error state,
        /// stores it per device and recomputes the combined error state. Exceptions are logged as
        /// esUnknownError and not rethrown.
        /// </summary>
        private void SetErrorState(int nDeviceNum, EDeviceErrorStates eState)
        {
            try
            {
                TraceMe.Entry(TraceMe.TraceHigh6,
                    "UnifiedSingleControlDevice::SetErrorState");

                if (nDeviceNum == m_IdxInArray)
                {
                    string status = String.Format(
                            "Unified Device {0} name {1} ErrorState: {2}\n",
                            nDeviceNum, m_ResourceName,
                            eState);

                    m_LogHandlerObj.Trace(status);
                    TraceMe.TracePrint(TraceMe.TraceHigh6,
                        "UnifiedSingleControlDevice::SetErrorState",
                        status);
                    // ConvertErrorState maps the interface enum onto CommonEnum.DeviceErrorStates,
                    // and only that converted value is kept.
                    CommonEnum.DeviceErrorStates state =
                            m_StateHandlerObj.ConvertErrorState(eState);
                    m_CurrDeviceErrorStates = state;
                    m_StateHandlerObj.SetUnifiedDeviceErrorState(nDeviceNum, state);
                    // The recompute follows the per-device store, as in the other state handlers.
                    m_StateHandlerObj.RecomputeErrorState(state);
                }
           }
            catch (Exception e)
            {
                TraceMe.TracePrint(TraceMe.TraceLevel.Error,
                    "UnifiedSingleControlDevice::SetErrorState",
                    e.Message);
                // log error
                m_StateHandlerObj.ProcessLogError(
                        "",
                        ELogErrorCodes.esUnknownError,
                        e.Message, e.Message);                
            }
            finally
            {
                TraceMe.Exit(TraceMe.TraceHigh6,
                    "UnifiedSingleControlDevice::SetErrorState");
            }
        }

        /// <summary>
        /// Handles the device object's connection-state event. For its own device only, it caches
        /// the converted connection state, stores it per device and recomputes the combined
        /// connection state. Exceptions are logged as esUnknownError and swallowed, as in the other
        /// state handlers.
        /// </summary>
        private void SetDeviceConnectionState(int nDeviceNum, EDeviceConnectionStates eState)
        {
            try
            {
                TraceMe.Entry(TraceMe.TraceHigh6,
                    "UnifiedSingleControlDevice::SetDeviceConnectionState");

                if (nDeviceNum == m_IdxInArray)
                {
                    string status = String.Format(
                            "Unified Device {0} name {1} ConnectionState: {2}\n",
                            nDeviceNum, m_ResourceName,
                            eState);

                    m_LogHandlerObj.Trace(status);
                    TraceMe.TracePrint(TraceMe.TraceHigh6,
                        "UnifiedSingleControlDevice::SetDeviceConnectionState",
                        status);
                    CommonEnum.DeviceConnectionStates state =
                            m_StateHandlerObj.ConvertConnectionState(eState);
                    // m_CurrConnectionStates is the base-class cache of this device's last
                    // connection state, written before the state handler is told.
                    m_CurrConnectionStates = state;
                    m_StateHandlerObj.SetUnifiedDeviceConnectionState(nDeviceNum, state);
                    m_StateHandlerObj.RecomputeConnectionState(state);
                }
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(TraceMe.TraceLevel.Error,
                    "UnifiedSingleControlDevice::SetDeviceConnectionState",
                    e.Message);                
                // log error
                m_StateHandlerObj.ProcessLogError(
                        "",
                        ELogErrorCodes.esUnknownError,
                        e.Message, e.Message);
            }
            finally
            {
                TraceMe.Exit(TraceMe.TraceHigh6,
                    "UnifiedSingleControlDevice::SetDeviceConnectionState");
            }
        }

        /// <summary>
        /// Forwards the device object's log-error event for its own device. It keeps the device's
        /// error code and both messages and adds m_ResourceName, so the entry is attributed to this
        /// resource. By contrast, the catch below reports its own failures with an empty name and
        /// esUnknownError.
        /// </summary>
        private void LogError(int nDeviceNum, ELogErrorCodes nErrorCode, string strErrorMessage, string strLocalizedMessage)
        {
            try
            {
                TraceMe.Entry(TraceMe.TraceHigh6, 
                    "UnifiedSingleControlDevice::LogError");

                // A log error raised for another device number is left to that device's wrapper.
                if (nDeviceNum == m_IdxInArray)
                {
                    m_StateHandlerObj.ProcessLogError(
                            m_ResourceName,
                            nErrorCode, strErrorMessage, strLocalizedMessage);
                }
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(TraceMe.TraceLevel.Error,
                    "UnifiedSingleControlDevice::LogError",
                    e.Message);
                // log error
                m_StateHandlerObj.ProcessLogError(
                        "",
                        ELogErrorCodes.esUnknownError,
                        e.Message, e.Message);
            }
            finally
            {
                TraceMe.Exit(TraceMe.TraceHigh6,
                    "UnifiedSingleControlDevice::LogError");
            }
        }

        /// <summary>
        /// Initialize
        /// </summary>
        public void Initialize()
        {
            // Restarts the device session. TerminateDevice is called before InitializeDevice, so
            // each call starts from a terminated device whatever state it was in. Neither call
            // takes m_IdxInArray, so both act on the device object as a whole. Nothing happens
            // when the device object lacks IRCUnifiedControlRun, and errors are traced and
            // rethrown.
            try
            {
                TraceMe.Entry(TraceMe.TraceHigh6,
                    "UnifiedSingleControlDevice::Initialize");

                IRCUnifiedControlRun controlRun = m_DeviceObj as IRCUnifiedControlRun;
                if (controlRun != null)
                {
                    controlRun.TerminateDevice();
                    controlRun.InitializeDevice();
                }
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(TraceMe.TraceLevel.Error,
                    "UnifiedSingleControlDevice::Initialize",
                    e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TraceHigh6,
                    "UnifiedSingleControlDevice::Initialize");
            }
        }

        /// <summary>
        /// Terminate communication with the control IF
        /// </summary>
        public void Terminate()
        {
            // Tears down in a fixed order: stop the device, detach five event handlers,
            // unsubscribe the three direct-communication device events if they were set up, then
            // dispose the device object if it is disposable. Everything is skipped when
            // m_DeviceObj does not implement IRCUnifiedControlRun. An exception at any step is
            // traced and rethrown, and the later steps are then left undone.
            string functionName = "UnifiedSingleControlDevice.Terminate";
            TraceMe.Entry(TraceMe.TraceHigh2, functionName);

            try
            {
                IRCUnifiedControlRun controlRun = m_DeviceObj as IRCUnifiedControlRun;
                if (controlRun != null)
                {
                    controlRun.TerminateDevice();

                    IRCUnifiedControlRun controlRun1 = m_DeviceObj as IRCUnifiedControlRun;
                    if (controlRun1 != null)
                    {
                        // Removing with a newly created delegate works because delegate equality
                        // compares target and method, so this matches the handler that the
                        // constructor added for this instance.
                        controlRun1.SetDeviceRunState -= new UnifiedRunStateEventHandler(SetDeviceRunState);
                        controlRun1.SetDeviceReadyState -= new UnifiedReadyStateEventHandler(SetDeviceReadyState);
                        controlRun1.SetDeviceErrorState -= new UnifiedErrorStateEventHandler(SetErrorState);
                        controlRun1.SetDeviceConnectionState -= new UnifiedConnectionStateEventHandler(SetDeviceConnectionState);
                        controlRun1.LogError -= new UnifiedLogErrorEventHandler(LogError);
                    }

                    // Unsubscribe to Missing Vial Event. This is because for an Intuvo build only one instance of 
                    // RapidControl object is created to serve all pipelines and agilent_sample_info_rw instances. 
                    // RapidControl layer will try to publish this event to every subscriber instance of agilent_sample_info_rw, 
                    // but instances of this driver for pipelines 2-6 will be alive even after the Control IF has been disposed 
                    // resulting in RetryException exception being thrown since pipelines 2-6 will not be able serve peek calls.
                    if (m_unifiedDirectDeviceCommunication != null)
                    {
                        // The callback is detached before the unsubscribe commands are sent, so
                        // any event raised after this point no longer reaches this wrapper.
                        m_unifiedDirectDeviceCommunication.Callback -= UnifiedDirectDeviceCommunication_Callback;
                        string response = string.Empty;
                        // Each reply is only traced. An unsuccessful unsubscribe reply does not
                        // stop the teardown; only an exception from Execute does.
                        response = m_unifiedDirectDeviceCommunication.Execute(m_IdxInArray, @"<UnsubscribeDeviceEvent>4019</UnsubscribeDeviceEvent>");
                        TraceMe.TraceInfo(TraceMe.TraceHigh2, functionName, "Unsubscribed to missing vial (4019). Command reply is: " + response);
                        response = m_unifiedDirectDeviceCommunication.Execute(m_IdxInArray, @"<UnsubscribeDeviceEvent>4034</UnsubscribeDeviceEvent>");
                        TraceMe.TraceInfo(TraceMe.TraceHigh2, functionName, "Unsubscribed to missing vial (4034). Command reply is: " + response);
                        response = m_unifiedDirectDeviceCommunication.Execute(m_IdxInArray, @"<UnsubscribeDeviceEvent>4016</UnsubscribeDeviceEvent>");
                        TraceMe.TraceInfo(TraceMe.TraceHigh2, functionName, "Unsubscribed to Firmware command completed successfully (4016). Command reply is: " + response);
                    }

                    // Dispose comes last because every earlier step still calls into the device
                    // object.
                    IDisposable disposable = m_DeviceObj as IDisposable;
                    if (disposable != null)
                    {
                        disposable.Dispose();
                    }
                }
            }
            catch (Exception e)
            {
                TraceMe.TraceException(TraceMe.TraceHigh2, functionName, e);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TraceHigh2, functionName);
            }
        }

        /// <summary>
        /// Download to the device 
        /// </summary>
        /// <param name="method"> method in Xml string </param>
        public void DownloadMethod(object method, object getSystemReadyAfterDownload)
        {
            // Sends a method string to the device for m_IdxInArray. method is cast with as, so a
            // non-string argument becomes null, and that null is both traced and downloaded. When
            // getSystemReadyAfterDownload is not null it must be a boxed bool, or the unboxing
            // throws InvalidCastException, which is traced and rethrown. When it is null,
            // DownloadInfo keeps whatever defaults its constructor sets. Nothing is sent if the
            // device object lacks IRCUnifiedControlRun.
            try
            {
                TraceMe.Entry(TraceMe.TraceHigh6,
                    "UnifiedSingleControlDevice::DownloadMethod");

                String methodStr = method as String;
                String debugInfo = String.Format("DownloadMethod = {0}\n", methodStr);
                m_LogHandler.Trace(debugInfo);

                IRCDownloadInfo downloadInfo = new DownloadInfo();

                if (getSystemReadyAfterDownload != null)
                {
                    // DownloadOnly is the inverse of the argument: true gives DownloadOnly false,
                    // and false gives DownloadOnly true.
                    bool bGetSystemReadyAfterDownload = (bool)getSystemReadyAfterDownload;
                    downloadInfo.DownloadOnly = !bGetSystemReadyAfterDownload;
                    downloadInfo.InjectionLocation = string.Empty; //not supported currently.                    
                }

                IRCUnifiedControlRun controlRun =
                        m_DeviceObj as IRCUnifiedControlRun;

                if (controlRun != null)
                {
                    m_LogHandler.Trace("About to call RC DownloadMethod.\n");
                    // Unlike the run calls, the download is addressed with m_IdxInArray, so only
                    // this device's settings are replaced.
                    controlRun.DownloadSettings(m_IdxInArray, methodStr, downloadInfo);
                    m_LogHandler.Trace("Finish calling RC DownloadMethod.\n");
                }
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(TraceMe.TraceLevel.Error,
                    "UnifiedSingleControlDevice::DownloadMethod",
                    e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TraceHigh6,
                    "UnifiedSingleControlDevice::DownloadMethod");
            }
        }

        /// <summary>
        /// Download Pre-treatment to the device
        /// </summary>
        /// <param name="pretreatment"> device settings in Xml string </param>
        public void DownloadPretreatment(string pretreatment)
        {
            // Only a device object that implements IRCUnifiedControlAutosampler receives
            // pretreatment settings. For any other, the call does nothing and raises no error.
            try
            {
                TraceMe.Entry(TraceMe.TraceHigh6,
                    "UnifiedSingleControlDevice::DownloadPretreatment");

                IRCUnifiedControlAutosampler auto =
                        m_DeviceObj as IRCUnifiedControlAutosampler;

                if (auto != null)
                {
                    auto.DownloadPretreatSettings(m_IdxInArray,pretreatment);                    
                }
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(TraceMe.TraceLevel.Error,
                    "UnifiedSingleControlDevice::DownloadPretreatment",
                    e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TraceHigh6,
                    "UnifiedSingleControlDevice::DownloadPretreatment");
            }
        }

        /// <summary>
        /// Upload from the device 
        /// </summary>
        /// <param name="methodObj"> method Xml string </param>
        public void UploadMethod(ref object methodObj)
        {
            // On success methodObj always receives a string: the text UploadSettings produced, or
            // an empty string when the device object cannot upload methods. If UploadSettings
            // throws, the assignment is skipped, so methodObj keeps the value the caller passed
            // in.
            try
            {
                TraceMe.Entry(TraceMe.TraceHigh6,
                    "UnifiedSingleControlDevice::UploadMethod");

                String methodStr = "";

                IRCUnifiedControlMethodUpload methodUpload =
                        m_DeviceObj as IRCUnifiedControlMethodUpload;

                if (methodUpload != null)
                {
                    methodUpload.UploadSettings(m_IdxInArray, out methodStr);
                }

                methodObj = methodStr;
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(TraceMe.TraceLevel.Error,
                    "UnifiedSingleControlDevice::UploadMethod",
                    e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TraceHigh6,
                    "UnifiedSingleControlDevice::UploadMethod");
            }
        }

        /// <summary>
        /// Upload Pre-treatment from the device 
        /// </summary>
        /// <returns></returns>
        public string UploadPretreatment()
        {
            // Returns the uploaded pretreatment text, or an empty string when the device object
            // lacks IRCUnifiedControlPretreatUpload. Both returns sit inside the try, so the
            // finally still writes the trace exit.
            try
            {
                TraceMe.Entry(TraceMe.TraceHigh6,
                    "UnifiedSingleControlDevice::UploadPretreatment");

                String preStr;

                IRCUnifiedControlPretreatUpload preUpload =
                        m_DeviceObj as IRCUnifiedControlPretreatUpload;

                if (preUpload != null)
                {
                    preUpload.UploadPretreatSettings(m_IdxInArray, out preStr);
                    return preStr;
                }
                else
                {
                    return "";
                }
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(TraceMe.TraceLevel.Error,
                    "UnifiedSingleControlDevice::UploadPretreatment",
                    e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TraceHigh6,
                    "UnifiedSingleControlDevice::UploadPretreatment");
            }
        }

        /// <summary>
        /// InitializeForRun
        /// </summary>
        public void InitializeForRun()
        {
            // Prepares the device for a run with the baseline-check, preview and shutdown flags
            // all false. The flags object is built before the capability check, so when the device
            // object lacks IRCUnifiedControlRun it is discarded and the method does nothing.
            // Exceptions are written to m_LogHandler and the trace before being rethrown.
            try
            {
                TraceMe.Entry(TraceMe.TraceHigh6,
                    "UnifiedSingleControlDevice::InitializeForRun");

                IRCInitializeDeviceFlagsDataObject preRunFlags =
                    new IRCInitializeDeviceFlagsDataObject();

                preRunFlags.BaselineCheck = false;
                preRunFlags.Preview = false;
                preRunFlags.Shutdown = false;

                IRCUnifiedControlRun controlRun =
                        m_DeviceObj as IRCUnifiedControlRun;

                if (controlRun != null)
                {                    
                    String debugInfo =
                            String.Format("LI: Initialize for run.\n");
                    m_LogHandlerObj.Trace(debugInfo);
                    controlRun.InitializeDeviceForRun(preRunFlags);
                }
            }
            catch (Exception e)
            {
                m_LogHandler.Trace("There is an exception catched in InitializeForRun.\n");
                m_LogHandler.Trace(e.Message);

                TraceMe.TracePrint(TraceMe.TraceLevel.Error,
                    "UnifiedSingleControlDevice::InitializeForRun",
                    e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TraceHigh6,
                    "UnifiedSingleControlDevice::InitializeForRun");
            }
        }

        /// <summary>
        /// IsInitializedForRun
        /// </summary>
        /// <returns>True if Initialized for run</returns>
        public bool IsInitializedForRun()
        {
            // Starts at true, so a device object without IRCUnifiedControlRun is reported as
            // initialized for run. Otherwise the result is whatever IsDeviceInitializedForRun
            // returns.
            try
            {
                TraceMe.Entry(TraceMe.TraceHigh6,
                    "UnifiedSingleControlDevice::IsInitializedForRun");

                bool bInitialized = true;
                IRCUnifiedControlRun controlRun =
                        m_DeviceObj as IRCUnifiedControlRun;

                if (controlRun != null)
                {                    
                    String debugInfo =
                            String.Format("LI: Is initialized for run.\n");
                    m_LogHandlerObj.Trace(debugInfo);
                    bInitialized = controlRun.IsDeviceInitializedForRun();
                }

                return bInitialized;
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(TraceMe.TraceLevel.Error,
                    "UnifiedSingleControlDevice::IsInitializedForRun",
                    e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TraceHigh6,
                    "UnifiedSingleControlDevice::IsInitializedForRun");
            }
        }

        /// <summary>
        /// IsReadyForInjection
        /// </summary>
        /// <returns>True if ready for injection</returns>
        public bool IsReadyForInjection()
        {
            try
            {
                TraceMe.Entry(TraceMe.TraceHigh6, "UnifiedSingleControlDevice::IsReadyForInjection");

                // Starts at dfiNotNeeded and returns false only when the device answers dfiNo. An
                // answer of dfiNotNeeded or any other value other than dfiNo, and a device object
                // without IRCUnifiedControlRun, all count as ready.
                EDeviceReadyForInjection readyForInjection = EDeviceReadyForInjection.dfiNotNeeded;
                IRCUnifiedControlRun controlRun = m_DeviceObj as IRCUnifiedControlRun;

                if (controlRun != null)
                {
                    String debugInfo = String.Format("LI: Is device ready for injection.\n");
                    m_LogHandlerObj.Trace(debugInfo);
                    readyForInjection = controlRun.IsDeviceReadyForInjection();
                    if (readyForInjection == EDeviceReadyForInjection.dfiNo)
                    {
                        return false;
                    }
                }

                return true;
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(TraceMe.TraceLevel.Error,
                    "UnifiedSingleControlDevice::IsReadyForInjection",
                    e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TraceHigh6,
                    "UnifiedSingleControlDevice::IsReadyForInjection");
            }
        }

        /// <summary>
        /// Do injection.
        /// </summary>
        public void PerformInjection(IRCInjectionInfo injectionInfo)
        {
            // Makes two independent casts on the same object: SystemIsReadyForRun goes out first
            // when run control is available, then the injection goes out when autosampler control
            // is available. Either part runs without the other, and injectionInfo is passed
            // through unchanged.
            try
            {
                TraceMe.Entry(TraceMe.TraceHigh6,
                    "UnifiedSingleControlDevice::PerformInjection");
                IRCUnifiedControlAutosampler auto =
                        m_DeviceObj as IRCUnifiedControlAutosampler;

                IRCUnifiedControlRun controlRun =
                        m_DeviceObj as IRCUnifiedControlRun;

                if (controlRun != null)
                {
                    // This call is made before the injection and does not depend on the
                    // autosampler cast, so a device that cannot inject still receives it.
                    controlRun.SystemIsReadyForRun();
                }

                if (auto != null)
                {
                    String debugInfo =
                            String.Format("LI: Injection start.\n");
                    m_LogHandlerObj.Trace(debugInfo);
                    auto.PerformInjection(injectionInfo);
                }
            }
            catch (Exception e)
            {
                m_LogHandler.Trace("There is an exception catched in PerformInjection.\n");
                m_LogHandler.Trace(e.Message);

                TraceMe.TracePrint(TraceMe.TraceLevel.Error,
                    "UnifiedSingleControlDevice::PerformInjection",
                    e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TraceHigh6,
                    "UnifiedSingleControlDevice::PerformInjection");
            }
        }

        /// <summary>
        /// Do pretreatment injection.
        /// </summary>
        public void PerformPretreatInjection(IRCInjectionInfo injectionInfo)
        {
            // Sends a pretreatment injection through the autosampler interface. Unlike
            // PerformInjection, no SystemIsReadyForRun call comes first, and a device object
            // without the autosampler interface is skipped silently.
            try
            {
                TraceMe.Entry(TraceMe.TraceHigh6,
                    "UnifiedSingleControlDevice::PerformPretreatInjection");
                IRCUnifiedControlAutosampler auto =
                        m_DeviceObj as IRCUnifiedControlAutosampler;

                if (auto != null)
                {
                    auto.PerformPretreatInjection(injectionInfo);
                }
            }
            catch (Exception e)
            {
                m_LogHandler.Trace("There is an exception catched in PerformPretreatInjection.\n");
                m_LogHandler.Trace(e.Message);

                TraceMe.TracePrint(TraceMe.TraceLevel.Error,
                    "UnifiedSingleControlDevice::PerformPretreatInjection",
                    e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TraceHigh6,
                    "UnifiedSingleControlDevice::PerformPretreatInjection");
            }
        }

        /// <summary>
        /// AbortRun
        /// </summary>
        public void AbortRun()
        {
            // Aborts the run on the whole device object, with no device number passed. A missing
            // IRCUnifiedControlRun makes this a no-op rather than an error.
            try
            {
                TraceMe.Entry(TraceMe.TraceHigh6,
                    "UnifiedSingleControlDevice::AbortRun");

                IRCUnifiedControlRun controlRun = m_DeviceObj as IRCUnifiedControlRun;
                if (controlRun != null)
                {
                    String debugInfo =
                            String.Format("LI: abort run.\n");
                    m_LogHandlerObj.Trace(debugInfo);
                    controlRun.AbortRun();
                }
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(TraceMe.TraceLevel.Error,
                    "UnifiedSingleControlDevice::AbortRun",
                    e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TraceHigh6,
                    "UnifiedSingleControlDevice::AbortRun");
            }
        }

        /// <summary>
        /// StartRun
        /// </summary>
        public void StartRun()
        {
            // Starts the run on the device object with no device number and no trace before the
            // call. Exceptions are written to m_LogHandler as well as the trace, then rethrown.
            try
            {
                TraceMe.Entry(TraceMe.TraceHigh6,
                    "UnifiedSingleControlDevice::StartRun");

                IRCUnifiedControlRun controlRun =
                        m_DeviceObj as IRCUnifiedControlRun;

                if (controlRun != null)
                {
                    controlRun.StartRun();
                }
            }
            catch (Exception e)
            {
                m_LogHandler.Trace("There is an exception catched in StartRun.\n");
                m_LogHandler.Trace(e.Message);

                TraceMe.TracePrint(TraceMe.TraceLevel.Error,
                    "UnifiedSingleControlDevice::StartRun",
                    e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TraceHigh6,
                    "UnifiedSingleControlDevice::StartRun");
            }
        }

        /// <summary>
        /// DoDirectControl
        /// </summary>
        /// <param name="directControlStr">A string contains one or more commands</param>
        public void DoDirectControl(string directControlStr)
        {
            // Passes the command string through unparsed, addressed to m_IdxInArray. When the
            // device object lacks IRCUnifiedControlDeviceControl, the call is ignored without an
            // error.
            try
            {
                TraceMe.Entry(TraceMe.TraceHigh6,
                    "UnifiedSingleControlDevice::DoDirectControl");
                IRCUnifiedControlDeviceControl devCtrl = m_DeviceObj as IRCUnifiedControlDeviceControl;
                if (devCtrl != null)
                    devCtrl.DoDirectControl(m_IdxInArray, directControlStr);
            }
            catch (Exception e)
            {
                m_LogHandler.Trace("There is an exception catched in DoDirectControl.\n");
                m_LogHandler.Trace(e.Message);

                TraceMe.TracePrint(TraceMe.TraceLevel.Error,
                    "UnifiedSingleControlDevice::DoDirectControl",
                    e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TraceHigh6,
                    "UnifiedSingleControlDevice::DoDirectControl");
            }
        }

        /// <summary>
        /// DoRequetResponse
        /// </summary>
        /// <param name="requestStr"> structured contents "<RuntimeParameterBlock><Type>string</Type><Name>ApplicationCommand</Name><Value>10</Value></RuntimeParameterBlock>" </param>
        /// <param name="responseStr"> new value structured contents '<Value>a-value</Value>' or '' or a data block list </param>
        public void DoRequetResponse(string requestStr, out string responseStr) 
        {
            // responseStr is null when the device object lacks IRCUnifiedControlDeviceControl,
            // because response starts as null. When an exception is thrown, the out parameter is
            // never assigned, since the method leaves through the rethrow.
            try
            {
                TraceMe.Entry(TraceMe.TraceHigh6, 
                    "UnifiedSingleControlDevice::DoRequetResponse");

                string response = null;

                IRCUnifiedControlDeviceControl devCtrl =
                        m_DeviceObj as IRCUnifiedControlDeviceControl;

                if (devCtrl != null)
                {
                    devCtrl.DoRequestResponse(m_IdxInArray, requestStr, out response);
                }

                responseStr = response;
            }
            catch (Exception e)
            {
                m_LogHandlerObj.Trace("There is an exception from DoRequestResponse.\n");
                m_LogHandlerObj.Trace(e.Message);

                TraceMe.TracePrint(TraceMe.TraceLevel.Error,
                    "UnifiedSingleControlDevice::DoRequetResponse",
                    e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TraceHigh6, 
                    "UnifiedSingleControlDevice::DoRequetResponse");
            }
        }

        /// <summary>
        /// get device status (current state)
        /// </summary>
        /// <returns></returns>
        public string GetDeviceStatus()
        {
            // Returns null, not an empty string, when the device object cannot report status.
            // Otherwise it returns the text GetDeviceStatus wrote for m_IdxInArray.
            string statusInfoStr = null;

            try
            {
                TraceMe.Entry(TraceMe.TraceHigh6, 
                    "UnifiedSingleControlDevice::GetDeviceStatus");

                IRCUnifiedControlDeviceStatus deviceStatus =
                        m_DeviceObj as IRCUnifiedControlDeviceStatus;

                if (deviceStatus != null)
                {
                    deviceStatus.GetDeviceStatus(m_IdxInArray, out statusInfoStr);
                }

                return statusInfoStr;
            }
            catch (Exception e)
            {
                m_LogHandlerObj.Trace("exception from UnifiedControlIF.GetDeviceStatus.\n");
                m_LogHandlerObj.Trace(e.Message);

                TraceMe.TracePrint(TraceMe.TraceLevel.Error,
                    "UnifiedSingleControlDevice::GetDeviceStatus",
                    e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TraceHigh6,
                    "UnifiedSingleControlDevice::GetDeviceStatus");
            }
        }
        public void Presequence()
        {
            // Runs the pre-sequence phase in two polled stages. First it initializes and waits
            // until IsDeviceInitializedForPreSequencePhase is true, then it performs the phase and
            // waits until IsPreSequencePhaseComplete. Each wait counts polls, not time, and gives
            // up after 0xFFFFFF (16,777,215) false answers. The early return for devices without
            // pre/post sequence support sits before the try, so it writes no trace entry or exit.
            if (m_SupportPrePostSequence == false)
            {
                return;
            }
            try
            {
                TraceMe.Entry(TraceMe.TraceHigh6,
                    "UnifiedSingleControlDevice::Presequence");
                // The cast result is used without a check. With m_SupportPrePostSequence on, the
                // device object is expected to implement IRCUnifiedControlPreSequencePhase;
                // otherwise the next line throws a NullReferenceException that the catch rethrows.
                IRCUnifiedControlPreSequencePhase preSequencePhase =
                        m_DeviceObj as IRCUnifiedControlPreSequencePhase;

                preSequencePhase.InitializeDeviceForPreSequencePhase();                
                uint loopCount = 0;
                // Polls back to back with no delay. The loop ends only on a true answer or on the
                // count limit, and none of these phase calls takes m_IdxInArray.
                while (preSequencePhase.IsDeviceInitializedForPreSequencePhase() == false)
                {
                    loopCount++;
                    // The count is checked after the increment, so the timeout fires on the
                    // 16,777,216th false answer, when loopCount becomes 0x1000000.
                    if (loopCount > 0xFFFFFF)
                    {
                        // log error and go on
                        m_StateHandlerObj.ProcessLogError(
                            m_ResourceName,
                            unchecked((ELogErrorCodes)0x8A001001),
                            global::LanvoLin.Properties.Resources.IDS_PRE_SEQUENCE_TIMEOUT,
                            global::LanvoLin.Properties.Resources.IDS_PRE_SEQUENCE_TIMEOUT);

                        TraceMe.TracePrint(TraceMe.TraceLevel.Error,
                            "UnifiedSingleControlDevice::Presequence",
                            global::LanvoLin.Properties.Resources.IDS_PRE_SEQUENCE_TIMEOUT);
                        // A timeout while initializing returns at once, so PerformPreSequencePhase
                        // is never called for this sequence. The error is only logged and the
                        // caller continues normally.
                        return;
                    }                    
                }

                // Reached only after the device has reported it is initialized for the phase.
                preSequencePhase.PerformPreSequencePhase();
                // The counter restarts, so the completion wait gets its own full poll budget.
                loopCount = 0;
                while (preSequencePhase.IsPreSequencePhaseComplete() == false)
                {
                    loopCount++;
                    if (loopCount > 0xFFFFFF)
                    {
                        // log error and go on
                        m_StateHandlerObj.ProcessLogError(
                            m_ResourceName,
                            unchecked((ELogErrorCodes)0x8A001001),
                            global::LanvoLin.Properties.Resources.IDS_PRE_SEQUENCE_TIMEOUT,
                            global::LanvoLin.Properties.Resources.IDS_PRE_SEQUENCE_TIMEOUT);

                        TraceMe.TracePrint(TraceMe.TraceLevel.Error,
                            "UnifiedSingleControlDevice::Presequence",
                            global::LanvoLin.Properties.Resources.IDS_PRE_SEQUENCE_TIMEOUT);
                        // Here the timeout only breaks out of the wait. The phase has already been
                        // started, and the method returns normally after logging.
                        break;
                    }                    
                }
            }
            catch (Exception e)
            {
                m_LogHandler.Trace("There is an exception catched in Presequence.\n");
                m_LogHandler.Trace(e.Message);

                TraceMe.TracePrint(TraceMe.TraceLevel.Error,
                    "UnifiedSingleControlDevice::Presequence",
                    e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TraceHigh6,
                    "UnifiedSingleControlDevice::Presequence");
            }
        }

        public override void SetDeviceActiveState(ERCDeviceActivityState state)
        {
            try
            {
                // Overrides the base class to pass the activity state to the device for
                // m_IdxInArray. When the device object lacks IRCUnifiedControlDeviceActivityState
                // nothing is sent. Errors are traced at TraceHigh6 rather than at the error level,
                // then rethrown.
                TraceMe.Entry(TraceMe.TraceHigh6, 
                    "UnifiedSingleControlDevice::SetDeviceActiveState");
                IRCUnifiedControlDeviceActivityState activeState = m_DeviceObj as IRCUnifiedControlDeviceActivityState;
                if (activeState != null)
                {
                    TraceMe.TracePrint(TraceMe.TraceHigh6, 
                            "UnifiedSingleControlDevice::SetDeviceActiveState",
                            "About to call SetDeviceActivityState");
                    activeState.SetDeviceActivityState(m_IdxInArray, state);
                }
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(TraceMe.TraceHigh6,
                        "UnifiedSingleControlDevice::SetDeviceActiveState",
                        e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TraceHigh6,
                    "UnifiedSingleControlDevice::SetDeviceActiveState");
            }
        }

        public void Postsequence()
        {
            // Mirrors Presequence for the post-sequence phase. It uses the same two polled stages
            // and the same 0xFFFFFF poll limit. A timeout while initializing returns without
            // performing the phase, and a timeout while waiting for completion only breaks out;
            // only the timeout resource string differs.
            if (m_SupportPrePostSequence == false)
            {
                return;
            }
            try
            {
                TraceMe.Entry(TraceMe.TraceHigh6, 
                    "UnifiedSingleControlDevice::Postsequence");
                // As in Presequence, the cast is not checked, so support for pre/post sequence
                // implies the device object implements IRCUnifiedControlPostSequencePhase.
                IRCUnifiedControlPostSequencePhase postSequencePhase = 
                        m_DeviceObj as IRCUnifiedControlPostSequencePhase;
                                                
                postSequencePhase.InitializeDeviceForPostSequencePhase();
                uint loopCount = 0;
                while (postSequencePhase.IsDeviceInitializedForPostSequencePhase()==false)
                {
                    loopCount++;
                    if (loopCount > 0xFFFFFF)
                    {
                        // log error and go on
                        m_StateHandlerObj.ProcessLogError(
                            m_ResourceName,
                            unchecked((ELogErrorCodes)0x8A001001),
                            global::LanvoLin.Properties.Resources.IDS_POST_SEQUENCE_TIMEOUT,
                            global::LanvoLin.Properties.Resources.IDS_POST_SEQUENCE_TIMEOUT);

                        TraceMe.TracePrint(TraceMe.TraceLevel.Error,
                            "UnifiedSingleControlDevice::Postsequence",
                            global::LanvoLin.Properties.Resources.IDS_POST_SEQUENCE_TIMEOUT);
                        // Returning here skips PerformPostSequencePhase entirely; the logged error
                        // is the only sign of it.
                        return;
                    }                    
                }                
                postSequencePhase.PerformPostSequencePhase();
                loopCount = 0;
                while (postSequencePhase.IsPostSequencePhaseComplete() == false)
                {
                    loopCount++;
                    if (loopCount > 0xFFFFFF)
                    {
                        // log error and go on
                        m_StateHandlerObj.ProcessLogError(
                            m_ResourceName,
                            unchecked((ELogErrorCodes)0x8A001001),
                            global::LanvoLin.Properties.Resources.IDS_POST_SEQUENCE_TIMEOUT,
                            global::LanvoLin.Properties.Resources.IDS_POST_SEQUENCE_TIMEOUT);

                        TraceMe.TracePrint(TraceMe.TraceLevel.Error,
                            "UnifiedSingleControlDevice::Postsequence",
                            global::LanvoLin.Properties.Resources.IDS_POST_SEQUENCE_TIMEOUT);
                        // The phase has already been performed, so leaving the wait early still
                        // ends the method normally.
                        break;
                    }                    
                }
            }
            catch (Exception e)
            {
                m_LogHandler.Trace("There is an exception catched in Postsequence.\n");
                m_LogHandler.Trace(e.Message);

                TraceMe.TracePrint(TraceMe.TraceLevel.Error,
                    "UnifiedSingleControlDevice::Postsequence",
                    e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TraceHigh6,
                    "UnifiedSingleControlDevice::Postsequence");
            }
        }

        public virtual void GetResourceProperties(string identifier, string[] IDs)
        {
            try
            {
                // Declared virtual, so a subclass may replace it. It gets the resource interface
                // named by identifier for this device, reads the requested IDs in one batch, and
                // hands both key values and per-ID results to the base class's
                // ProcessResourceKeyValue. A device object that is not a resources provider leaves
                // nothing processed.
                TraceMe.Entry(TraceMe.TraceHigh6,
                    "UnifiedSingleControlDevice::GetResourceProperties");
                IRCUnifiedControlResourcesProvider rp = m_DeviceObj as IRCUnifiedControlResourcesProvider;
                if (rp != null)
                {
                    IRCResources resources;
                    rp.GetResourceInterface(m_IdxInArray, identifier, out resources);
                    IRCKeyValue[] keyValues;
                    IRCResourceResult[] resourceResults;
                    resources.GetResourceProperties(IDs, out keyValues, out resourceResults);
                    ProcessResourceKeyValue(keyValues, resourceResults);
                }
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(TraceMe.TraceLevel.Error,
                    "UnifiedSingleControlDevice::GetResourceProperties",
                    e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TraceHigh6,
                    "UnifiedSingleControlDevice::GetResourceProperties");
            }
        }

        /// <summary>
        /// Send direct communication
        /// </summary>
        /// <param name="firmwareCmdStr"></param>
        public override void DoDirectDeviceCommunication(string firmwareCmdStr)
        {
            // Sends one firmware command string through the direct-communication interface for
            // m_IdxInArray. On the first call it caches the interface, attaches the callback and
            // subscribes three device events before sending the command; later calls reuse the
            // cached interface. The reply is only traced and never returned to the caller.
            string functionName = "UnifiedSingleControlDevice.DoDirectDeviceCommunication";
            TraceMe.Entry(TraceMe.TraceHigh2, functionName);
            try
            {
                string response = string.Empty;

                // The null field marks the first call. Once it is set, the subscription block does
                // not run again, so this method attaches the callback at most once.
                if (m_unifiedDirectDeviceCommunication == null)
                {                    
                    // If m_DeviceObj lacks IRCUnifiedDirectDeviceCommunication, the cast stores
                    // null and the next line throws. The field is then still null, so a later call
                    // tries the setup again.
                    m_unifiedDirectDeviceCommunication = m_DeviceObj as IRCUnifiedDirectDeviceCommunication;                    
                    m_unifiedDirectDeviceCommunication.Callback += UnifiedDirectDeviceCommunication_Callback;
                    // The subscribe commands go out after the callback is attached, so an event
                    // the device raises in response already has a handler.
                    response = m_unifiedDirectDeviceCommunication.Execute(m_IdxInArray, @"<SubscribeDeviceEvent>4019</SubscribeDeviceEvent>");
                    TraceMe.TraceInfo(TraceMe.TraceHigh2, functionName, "Subscribed to missing vial (4019). Command reply is: " + response);
                    response = m_unifiedDirectDeviceCommunication.Execute(m_IdxInArray, @"<SubscribeDeviceEvent>4034</SubscribeDeviceEvent>");
                    TraceMe.TraceInfo(TraceMe.TraceHigh2, functionName, "Subscribed to missing vial (4034). Command reply is: " + response);
                    response = m_unifiedDirectDeviceCommunication.Execute(m_IdxInArray, @"<SubscribeDeviceEvent>4016</SubscribeDeviceEvent>");
                    TraceMe.TraceInfo(TraceMe.TraceHigh2, functionName, "Subscribed to Firmware command completed successfully (4016). Command reply is: " + response);
                }
                // The caller's command is sent on every call, including the first, after the
                // subscriptions.
                response = m_unifiedDirectDeviceCommunication.Execute(m_IdxInArray, firmwareCmdStr);
                TraceMe.TraceInfo(TraceMe.TraceHigh2, functionName, "Executed firmware command '" + firmwareCmdStr + "'.Command reply is: " + response);
            }
            catch (Exception exp)
            {
                TraceMe.TraceException(TraceMe.TraceHigh2, functionName, exp);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TraceHigh2, functionName);
            }
        }

        /// <summary>
        /// Runs on whatever thread raises the direct-communication callback. Exceptions are traced
        /// and swallowed here, unlike the public methods, so a failing notification consumer never
        /// propagates back into the device layer. Only events whose device number matches
        /// m_IdxInArray are forwarded under this device's resource name.
        /// </summary>
        private void UnifiedDirectDeviceCommunication_Callback(int deviceNum, string eventData)
        {
            string functionName = "UnifiedDirectDeviceCommunication_Callback";
            // This method traces at TraceErrStart, not at the TraceHigh levels the rest of the
            // class uses.
            int level = TraceMe.TraceErrStart;
            TraceMe.Entry(level, functionName);
            try
            {
                TraceMe.TraceInfo(level, functionName, "Device number: " + deviceNum.ToString() + "Device Name: " + m_ResourceName + "Event Data: " + eventData);
                if (deviceNum == m_IdxInArray)
                {
                    m_StateHandlerObj.OnDeviceNotification(m_ResourceName, eventData);
                }
            }
            catch (Exception exp)
            {
                TraceMe.TraceException(level, functionName, exp.ToString());
            }
            finally
            {
                TraceMe.Exit(level, functionName);
            }
        }

        public override void GetActualItems(out ArrayList actualItems)
        {
            // Lists the items of the 'status' resource for this device as name/value items. For
            // each described ID, it reads the current value so the value's type can go into the
            // trace line. Name and DisplayName are both the ID, and ValueType holds the unit when
            // the description has one, else an empty string. actualItems stays null when the
            // device object is not a resources provider or no descriptions come back, and is an
            // empty list for an empty description array.
            actualItems = null;

            try
            {
                TraceMe.Entry(TraceMe.TraceHigh6, "UnifiedSingleControlDevice::GetActualItems");

                string resourceIdentifier = "status";
                IRCUnifiedControlResourcesProvider rp = m_DeviceObj as IRCUnifiedControlResourcesProvider;
                if (rp != null)
                {
                    IRCResources resources;
                    rp.GetResourceInterface(m_IdxInArray, resourceIdentifier, out resources);
                    // The as-cast is used without a check, so the 'status' resource must implement
                    // IRCResourceDescriptions for this method to succeed.
                    IRCResourceDescriptions resourceDescriptions = resources as IRCResourceDescriptions;
                    IRCKeyIdentification[] actualIDs = resourceDescriptions.GetResourceDescriptions(resourceIdentifier);

                    if (actualIDs != null)
                    {
                        actualItems = new ArrayList();

                        for (int i = 0; i < actualIDs.Length; i++)
                        {
                            IRCKeyValue keyValue;
                            resources.GetResourceProperty(actualIDs[i].ID, out keyValue);
                            string keyValueType = string.Empty;
                            string strValue = string.Empty;
                            evaluateValueType(keyValue, out keyValueType, out strValue);

                            ITallalorVoyNameValueItem tallalorVoyNameValueItem = new TallalorVoyActualInfoItem();
                            tallalorVoyNameValueItem.Name = actualIDs[i].ID;
                            tallalorVoyNameValueItem.DisplayName = actualIDs[i].ID;
                            // Only descriptions that implement IRCKeyIdentificationUnit carry a
                            // unit, so an empty ValueType means the ID has no unit attached.
                            if (actualIDs[i] is IRCKeyIdentificationUnit)
                            {
                                tallalorVoyNameValueItem.ValueType = ((IRCKeyIdentificationUnit)actualIDs[i]).Unit;
                            }
                            else
                            {
                                tallalorVoyNameValueItem.ValueType = string.Empty;
                            }

                            actualItems.Add(tallalorVoyNameValueItem);

                            string debugInfo = String.Format(
                                                "ActualData: deviceID: {0}, ID:{1}, DisplayName:{2}, DataType: {3}, Unit: {4}",
                                                 m_ResourceName, 
                                                 tallalorVoyNameValueItem.Name, 
                                                 tallalorVoyNameValueItem.DisplayName,
                                                 keyValueType,
                                                 tallalorVoyNameValueItem.ValueType);
                            TraceMe.TracePrint(TraceMe.TraceHigh6,
                                "UnifiedSingleControlDevice::GetActualItems",
                                    debugInfo);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(TraceMe.TraceLevel.Error,
                    "UnifiedSingleControlDevice::GetActualItems", e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TraceHigh6, "UnifiedSingleControlDevice::GetActualItems");
            }

        }

        public void evaluateValueType(IRCKeyValue keyValue, out string dataType, out string valueStr)
        {
            // Maps a key value to a type name and its text, testing string, int, double and bool
            // in that order. Any other type, or a null keyValue, leaves both outputs empty, since
            // is-tests on null are false. For example, an int 42 gives ("int", "42") and a bool
            // gives "True" or "False". Numbers go through string.Format and follow the current
            // culture, so a double 1.5 can come out as "1,5".
            dataType = string.Empty;
            valueStr = string.Empty;

            try
            {
                TraceMe.Entry(TraceMe.TraceHigh6, "UnifiedSingleControlDevice::evaluateValueType");

                if (keyValue is IRCKeyValueString)
                {
                    IRCKeyValueString tempString = null;
                    tempString = keyValue as IRCKeyValueString;
                    valueStr = tempString.Value;
                    dataType = "string";
                }
                else if (keyValue is IRCKeyValueInt)
                {
                    IRCKeyValueInt tempInt = null;
                    tempInt = keyValue as IRCKeyValueInt;
                    valueStr = string.Format("{0}", tempInt.Value);
                    dataType = "int";
                }
                else if (keyValue is IRCKeyValueDouble)
                {
                    IRCKeyValueDouble tempDouble = null;
                    tempDouble = keyValue as IRCKeyValueDouble;
                    valueStr = string.Format("{0}", tempDouble.Value);
                    dataType = "double";
                }
                else if (keyValue is IRCKeyValueBool)
                {
                    IRCKeyValueBool tempbool = null;
                    tempbool = keyValue as IRCKeyValueBool;
                    valueStr = string.Format("{0}", tempbool.Value);
                    dataType = "bool";
                }
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(TraceMe.TraceHigh6,
                "UnifiedSingleControlDevice::evaluateValueType",
                   e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TraceHigh6, 
                    "UnifiedSingleControlDevice::evaluateValueType");
            }
        }

        public override void GetActualValues(string[] actualItems, out string[] actualValues)
        {
            // Reads the requested 'status' items for this device in one batch. actualValues gets
            // one slot per returned key value: a slot whose result is rrSuccess holds the text
            // from evaluateValueType, and any other slot stays null. For example, items {A, B}
            // where only B fails give {text of A, null}. actualValues stays null when actualItems
            // is null or the device object is not a resources provider.
            actualValues = null;

            try
            {
                TraceMe.Entry(TraceMe.TraceHigh6, "UnifiedSingleControlDevice::GetActualValues");

                string resourceIdentifier = "status";
                IRCUnifiedControlResourcesProvider rp = m_DeviceObj as IRCUnifiedControlResourcesProvider;
                if (rp != null)
                {
                    IRCResources resources;
                    rp.GetResourceInterface(m_IdxInArray, resourceIdentifier, out resources);
                    if (actualItems != null)
                    {
                        IRCKeyValue[] keyValues;
                        IRCResourceResult[] resourceResults;
                        resources.GetResourceProperties(actualItems, out keyValues, out resourceResults);
                        actualValues = new string[keyValues.Length];

                        for (int i = 0; i < keyValues.Length; i++)
                        {
                            if (resourceResults[i].ResourceResult == EResourceResult.rrSuccess)
                            {
                                string keyvalueType = string.Empty;
                                // An array element is a variable, so it can be passed as an out
                                // argument and filled directly. The type name in keyvalueType is
                                // not used here.
                                evaluateValueType(keyValues[i], out keyvalueType, out actualValues[i]);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(TraceMe.TraceLevel.Error,
                    "UnifiedSingleControlDevice::GetActualValues",
                    e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TraceHigh6, 
                    "UnifiedSingleControlDevice::GetActualValues");
            }
        }

        public override void GetDeviceResourceProperty(string resourceName, ref string[] ids, out object[] values)
        {
            // Works in two modes. With ids given, it reads those IDs in one batch. With ids null
            // or empty, it discovers every ID of the resource, replaces ids through the ref
            // parameter, and reads each ID on its own. In both modes a failed read leaves that
            // slot null with only a warning, and values come from the base class's
            // GetPropertyValue. An unknown resource throws the formatted unavailable message; a
            // non-provider device object leaves values null with a warning.
            values = null;

            try
            {
                TraceMe.Entry(TraceMe.TraceHigh6,
                    "UnifiedSingleControlDevice::GetDeviceResourceProperty");

                IRCUnifiedControlResourcesProvider rp = m_DeviceObj as IRCUnifiedControlResourcesProvider;
                if (rp != null)
                {
                    IRCResources resources;
                    rp.GetResourceInterface(m_IdxInArray, resourceName, out resources);
                    if (resources == null)
                    {
                        throw new Exception(string.Format(global::LanvoLin.Properties.Resources.IDS_RESOURCE_NAME_UNAVAILABLE, resourceName));
                    }

                    if (ids != null && ids.Length > 0)
                    {
                        // Get all of the standard property values in one call
                        IRCKeyValue[] keyValues;
                        IRCResourceResult[] resourceResults;
                        resources.GetResourceProperties(ids, out keyValues, out resourceResults);

                        // The loop indexes ids and resourceResults with the same j as keyValues,
                        // which assumes the batch returns one entry per requested ID in request
                        // order.
                        values = new object[keyValues.Length];
                        // now convert each key value into its property value
                        for (int j = 0; j < keyValues.Length; j++)
                        {
                            if (resourceResults[j].ResourceResult == EResourceResult.rrSuccess)
                            {
                                values[j] = SingleControlDeviceBase.GetPropertyValue(keyValues[j]);
                            }
                            else
                            {
                                TraceMe.TracePrint(TraceMe.TraceLevel.Warn, 
                                    "UnifiedSingleControlDevice::GetDeviceResourceProperty",
                                    "can't get value for ID=" + ids[j] + ", result=" + resourceResults[j].ResourceResult);
                            }
                        }
                    }
                    else
                    {
                        IRCResourceDescriptions resourceDescriptions = resources as IRCResourceDescriptions;
                        if (resourceDescriptions != null)
                        {
                            // The descriptions are looked up with resourceName, the same string
                            // used to fetch the resource interface.
                            IRCKeyIdentification[] actualIDs = resourceDescriptions.GetResourceDescriptions(resourceName);
                            // ids is replaced, not filled. The caller's variable ends up pointing
                            // at this new array, which is how the caller learns the discovered IDs
                            // that match each entry in values.
                            ids = new string[actualIDs.Length];
                            values = new object[actualIDs.Length];

                            for (int i = 0; i < actualIDs.Length; i++)
                            {
                                ids[i] = actualIDs[i].ID;
                                IRCKeyValue keyValue;

                                IRCResourceResult resourceResult = resources.GetResourceProperty(actualIDs[i].ID, out keyValue);
                                if (resourceResult.ResourceResult == EResourceResult.rrSuccess)
                                {
                                    values[i] = SingleControlDeviceBase.GetPropertyValue(keyValue);
                                }
                                else
                                {
                                    TraceMe.TracePrint(TraceMe.TraceLevel.Warn, 
                                        "UnifiedSingleControlDevice::GetDeviceResourceProperty",
                                         "can't get value for ID=" + actualIDs[i].ID + ", result=" + resourceResult.ResourceResult);
                                }
                            }
                        }
                        else
                        {
                            TraceMe.TracePrint(TraceMe.TraceLevel.Warn, 
                                "UnifiedSingleControlDevice::GetDeviceResourceProperty",
                                "can't get IRCResourceDescriptions for resource " + resourceName);
                        }
                    }
                }
                else
                {
                    TraceMe.TracePrint(TraceMe.TraceLevel.Warn, 
                        "UnifiedSingleControlDevice::GetDeviceResourceProperty",
                        "can't get UnifiedControlIF for device");
                }
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(TraceMe.TraceLevel.Error,
                    "UnifiedSingleControlDevice::GetDeviceResourceProperty",
                    e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TraceHigh6,
                    "UnifiedSingleControlDevice::GetDeviceResourceProperty");
            }
        }

        public override void SetDeviceResourceProperty(string resourceName, string[] ids, object[] values)
        {
            // Writes values by read-modify-write. Each ID's current key value is fetched, updated
            // in place by SetPropertyValue from the matching values entry, then written back. An
            // ID that cannot be read or written is skipped with a warning while the others
            // continue. If values is null or a different length from ids, the method throws the
            // dimension-mismatch message before any ID is touched; null or empty ids do nothing.
            try
            {
                TraceMe.Entry(TraceMe.TraceHigh6,
                    "UnifiedSingleControlDevice::SetDeviceResourceProperty");

                IRCUnifiedControlResourcesProvider rp = m_DeviceObj as IRCUnifiedControlResourcesProvider;
                if (rp != null)
                {
                    IRCResources resources;
                    rp.GetResourceInterface(m_IdxInArray, resourceName, out resources);
                    if (resources == null)
                    {
                        throw new Exception(string.Format(global::LanvoLin.Properties.Resources.IDS_RESOURCE_NAME_UNAVAILABLE,
                            resourceName));
                    }

                    if (ids != null && ids.Length > 0)
                    {
                        if (values != null && values.Length == ids.Length)
                        {
                            for (int j = 0; j < ids.Length; ++j)
                            {
                                IRCKeyValue keyValue;
                                // Reading first supplies a key value of the right concrete type
                                // for SetPropertyValue to fill, rather than building one from the
                                // raw object.
                                IRCResourceResult resourceResult = resources.GetResourceProperty(ids[j], out keyValue);
                                if (resourceResult.ResourceResult == EResourceResult.rrSuccess)
                                {
                                    SingleControlDeviceBase.SetPropertyValue(keyValue, values[j]);
                                    // The write-back uses the key value just modified, so the ID
                                    // it carries is the one that was read.
                                    IRCResourceResult setResult = resources.SetResourceProperty(keyValue);
                                    if (setResult.ResourceResult != EResourceResult.rrSuccess)
                                    {
                                        TraceMe.TracePrint(TraceMe.TraceLevel.Warn, 
                                            "UnifiedSingleControlDevice::SetDeviceResourceProperty",
                                            "can't set value for ID=" + ids[j] + ", result=" + setResult.ResourceResult);
                                    }
                                }
                                else
                                {
                                    TraceMe.TracePrint(TraceMe.TraceLevel.Warn, 
                                        "UnifiedSingleControlDevice::SetDeviceResourceProperty",
                                        "can't get value for ID=" + ids[j] + ", result=" + resourceResult.ResourceResult);
                                }
                            }
                        }
                        else
                        {
                            throw new Exception(global::LanvoLin.Properties.Resources.IDS_DIMENSION_MISMATCH);
                        }
                    }
                }
                else
                {
                    TraceMe.TracePrint(TraceMe.TraceLevel.Warn,
                        "UnifiedSingleControlDevice::SetDeviceResourceProperty",
                        "can't get UnifiedControlIF for device");
                }
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(TraceMe.TraceLevel.Error,
                    "UnifiedSingleControlDevice::SetDeviceResourceProperty",
                    e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TraceHigh6,
                    "UnifiedSingleControlDevice::SetDeviceResourceProperty");
            }
        }

        public void ProcessDeviceNotification(
                int nDeviceNum,
                EDeviceNotification notificationType,
                string newXmlString)
        {
            // Handles the device object's notification event, for this device only. A config
            // change runs three steps in order: download the new XML to the device as config, tell
            // the state handler, then pass the XML to the process interface. Method and
            // pretreatment changes go only to the state handler, and other notification types are
            // ignored. Unlike the state handlers, this method rethrows exceptions to the event
            // source.
            try
            {
                TraceMe.Entry(TraceMe.TraceHigh8,
                    "UnifiedSingleControlDevice::ProcessDeviceNotification");

                string debugInfo = string.Format("Receive device notification for device idx: {0}, type: {1}, xmlstring: {2}",
                                        nDeviceNum, notificationType.ToString(), newXmlString);
                TraceMe.TracePrint(TraceMe.TraceHigh8,
                    "UnifiedSingleControlDevice::ProcessDeviceNotification",
                    debugInfo);

                if (nDeviceNum == m_IdxInArray)
                {
                    switch (notificationType)
                    {
                        case EDeviceNotification.dnConfigChanged:
                        {
                            // Neither this cast nor the process-interface cast below is checked,
                            // so both interfaces must be present whenever a config change arrives.
                            IRCUnifiedControlIFBase deviceProxy =
                                m_DeviceObj as IRCUnifiedControlIFBase;

                            TraceMe.TracePrint(TraceMe.TraceHigh8,
                                "UnifiedSingleControlDevice::ProcessDeviceNotification",
                                "about to call DownloadConfigSettings");

                            // The device receives the new config before the state handler and
                            // process interface are told. If this download throws, neither of them
                            // hears about the change.
                            deviceProxy.DownloadConfigSettings(m_IdxInArray, newXmlString);

                            TraceMe.TracePrint(TraceMe.TraceHigh8,
                                "UnifiedSingleControlDevice::ProcessDeviceNotification",
                                "Done with calling DownloadConfigSettings");

                            m_StateHandlerObj.ProcessConfigChanged(
                                m_ResourceName, newXmlString);

                            // m_ProcessIF comes from the base class and receives the same XML
                            // string that was downloaded to the device.
                            IRCProcessIFMethod procIF = m_ProcessIF as IRCProcessIFMethod;
                            procIF.SetConfigSettings(newXmlString);
                       }
                        break;
                        case EDeviceNotification.dnMethodChanged:
                            {
                                m_StateHandlerObj.ProcessMethodChanged(
                                    m_ResourceName, newXmlString);
                            }
                            break;
                        case EDeviceNotification.dnPretreatmentChanged:
                            {
                                m_StateHandlerObj.ProcessPretreatmentChanged(
                                    m_ResourceName, newXmlString);
                            }
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(TraceMe.TraceLevel.Error,
                    "UnifiedSingleControlDevice::ProcessDeviceNotification",
                    e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TraceHigh8,
                    "UnifiedSingleControlDevice::ProcessDeviceNotification");
            }
        }

        public  IRCBasicStates GetBasicStates()
        {
            // Returns the device object's basic states for m_IdxInArray as given. There is no
            // fallback when IRCUnifiedControlBasicStates is missing: the call then throws, and the
            // exception is traced at TraceHigh0 and rethrown.
            string functionName = "UnifiedSingleControlDevice.GetBasicStates";
            TraceMe.Entry(TraceMe.TraceHigh0, functionName);

            try
            {           
                IRCUnifiedControlBasicStates basicStates = m_DeviceObj as IRCUnifiedControlBasicStates;
                var basicStateInfo =  basicStates.GetBasicStates(m_IdxInArray);
                return basicStateInfo;
            }
            catch (Exception e)
            {
                TraceMe.TraceException(TraceMe.TraceHigh0, functionName, e);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TraceHigh0, functionName);
            }
        }

        public IRCBasicStateInfos GetBasicStateInfos()
        {
            // Same as GetBasicStates but returns the state infos. A device object without
            // IRCUnifiedControlBasicStates likewise fails with a traced, rethrown exception.
            string functionName = "UnifiedSingleControlDevice.GetBasicStateInfos";
            TraceMe.Entry(TraceMe.TraceHigh0, functionName);
            try
            {
                IRCUnifiedControlBasicStates basicStates = m_DeviceObj as IRCUnifiedControlBasicStates;
                var basicStateInfo = basicStates.GetBasicStateInfos(m_IdxInArray);                
                return basicStateInfo;
            }
            catch (Exception e)
            {
                TraceMe.TraceException(TraceMe.TraceHigh0, functionName, e);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TraceHigh0, functionName);
            }
        }

        public override void SetSampleExtensionValues(IRCKeyValue[] overrideValues)
        {
            // Uses the base class's ControlIFOrImo and DeviceNumber rather than m_DeviceObj and
            // m_IdxInArray. When the sample-extension interface is missing, it traces an error and
            // throws NotSupportedException naming DeviceId; the catch traces it again and
            // rethrows. Otherwise overrideValues are passed through unchanged.
            string functionName = "UnifiedSingleControlDevice.SetSampleExtensionValues";
            TraceMe.Entry(TraceMe.TraceHigh0, functionName);
            try
            {
                IRCUnifiedControlIFSampleExtension sampleExtension = ControlIFOrImo as IRCUnifiedControlIFSampleExtension;
                if (sampleExtension == null)
                {
                    TraceMe.TraceError(TraceMe.TraceHigh0, functionName, "DeviceID: '{0}' does not support sample extensions.", DeviceId);
                    string message = String.Format("DeviceID: '{0}' does not support sample extensions.", DeviceId);
                    throw new NotSupportedException(message);
                }
                sampleExtension.SetSampleExtensionValues(DeviceNumber, overrideValues);
            }
            catch (Exception exp)
            {
                TraceMe.TraceException(TraceMe.TraceHigh0, functionName, exp);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TraceHigh0, functionName);
            }
        }

    }
}
