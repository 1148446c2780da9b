/*
 * Adapts one instrument driver object, held by the base class as m_DeviceObj, to the acquisition
 * engine by forwarding each command through whichever RapidControl interface the driver
 * implements; if the driver lacks that interface, the call quietly does nothing. The constructor
 * subscribes to the driver's events. Those handlers convert driver run, ready, error and
 * connection states through the shared StateHandler, store them in this device's slot
 * (m_IdxInArray), and then recompute the combined state. Command methods trace, then rethrow
 * failures to their caller, whereas the state-event handlers catch failures and report them
 * through ProcessLogError. Terminate undoes the constructor's subscriptions and disposes the
 * driver, so it belongs at the end of a device's life.
 */
using System;

using System.Collections;
using System.Collections.Generic;

using Agilent.MassSpectrometry.LCMSAcquisition.Worklist.Extensions;
using Agilent.MassSpectrometry.LCMSAcquisition.BralaLix;
using Agilent.MassSpectrometry.LCMSAcquisition.DalvoZo;

using Agilent.RapidControl.ControlInterfaces;
using Agilent.RapidControl.ProcessInterfaces;
using Agilent.RapidControl.ResourceInterfaces;

using Agilent.MassSpectrometry.LCMSAcquisition.SelleDor;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;

namespace Agilent.MassSpectrometry.LCMSAcquisition.LanvoLin
{
    /// <summary>
    /// Most public members are virtual, so a derived device class can replace single steps. Every
    /// default step here is guarded by an as-cast, so a driver that supports only some interfaces
    /// can still be used.
    /// </summary>
    public class SingleControlDevice : SingleControlDeviceBase
    {
        /// <summary>
        /// The base constructor takes all arguments, including idx, which later becomes
        /// m_IdxInArray and selects this device's slot in the StateHandler arrays. The only extra
        /// work here is event wiring.
        /// </summary>
        public SingleControlDevice(string devName, StateHandler stateHandlerObj, LogHandler logHandler, IDalvoZo resourceXMLHelper, int idx, object deviceObj, object processIF, bool supportPrePostSequence)
            : base(devName, stateHandlerObj, logHandler, resourceXMLHelper, idx, deviceObj, processIF, supportPrePostSequence)
        {
            TraceMe.Entry(5, "SingleControlDevice::SingleControlDevice");
            try
            {
                //Register events only if driver object can implement this interface

                IRCControlRun obj = m_DeviceObj as IRCControlRun;
                if (obj != null)
                {
                    // Each subscription below is matched by an unsubscription in Terminate. The
                    // new delegate instances there still remove these ones, because delegates
                    // compare equal when both target and method match.
                    obj.SetDeviceRunState += new RunStateEventHandler(this.SetDeviceRunState);
                    obj.SetDeviceReadyState += new ReadyStateEventHandler(this.SetDeviceReadyState);
                    obj.SetDeviceErrorState += new ErrorStateEventHandler(this.SetErrorState);
                    obj.SetDeviceConnectionState += new ConnectionStateEventHandler(this.SetDeviceConnectionState);
                    obj.DeviceNotification += new DeviceNotificationEventHandler(this.ProcessDeviceNotification);
                    obj.LogError += new LogErrorEventHandler(this.LogError);
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, "SingleControlDevice::SingleControlDevice", ex.Message);
                // Rethrowing lets the exception escape the constructor, so a device whose event
                // wiring fails is never created.
                throw;
            }
            finally
            {
                TraceMe.Exit(5, "SingleControlDevice::SingleControlDevice");
            }
        }

        /// <summary>
        /// Runs when the driver raises its run-state event. The order is: log, convert the driver
        /// enum to CommonEnum, store it at this device's index, then recompute the combined run
        /// state from the new value. Example: a driver state that converts to Ready is stored in
        /// slot m_IdxInArray, the combined state is recomputed, and then the raw-data state is
        /// marked Created.
        /// </summary>
        private void SetDeviceRunState(Agilent.RapidControl.Types.EDeviceRunStates eState)
        {
            TraceMe.Entry(5, "SingleControlDevice::SetDeviceRunState");
            try
            {
                // The trace text ends with a newline and is written both to the log handler and to
                // TraceMe. The other state handlers write only to the log handler.
                string traceString = string.Format("Resource name {0} RunState: {1}\n", m_ResourceName, eState);
                m_LogHandlerObj.Trace(traceString);
                TraceMe.TracePrint(1, "SingleControlDevice::SetDeviceRunState", traceString);
                CommonEnum.DeviceRunStates runState = m_StateHandlerObj.ConvertRunState(eState);
                m_StateHandlerObj.SetDeviceRunState(m_IdxInArray, runState);
                m_StateHandlerObj.RecomputeRunState(runState);
                // Only a converted value of Ready changes the raw-data state; every other run
                // state leaves it untouched.
                if (runState == CommonEnum.DeviceRunStates.Ready)
                    m_StateHandlerObj.SetRCDeviceRawDataState(CommonEnum.RawDataStates.Created);
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, "SingleControlDevice::SetDeviceRunState", ex.Message);
                m_StateHandlerObj.ProcessLogError("", Agilent.RapidControl.Types.ELogErrorCodes.LogError_Normal, ex.Message, ex.Message);
            }
            finally
            {
                TraceMe.Exit(5, "SingleControlDevice::SetDeviceRunState");
            }
        }

        /// <summary>
        /// Follows the same convert, store-by-index, recompute sequence as SetDeviceRunState, but
        /// for ready states and without a raw-data side effect.
        /// </summary>
        private void SetDeviceReadyState(Agilent.RapidControl.Types.EDeviceReadyStates eState)
        {
            TraceMe.Entry(5, "SingleControlDevice::SetDeviceReadyState");
            try
            {
                string traceString = string.Format("Resource name {0} ReadyState: {1}\n", m_ResourceName, eState);
                m_LogHandlerObj.Trace(traceString);
                CommonEnum.DeviceReadyStates readyState = m_StateHandlerObj.ConvertReadyState(eState);
                m_StateHandlerObj.SetDeviceReadyState(m_IdxInArray, readyState);
                // The combined ready state is recomputed only after this device's slot has been
                // written, so the recomputation sees the new value.
                m_StateHandlerObj.RecomputeReadyState(readyState);
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, "SingleControlDevice::SetDeviceReadyState", ex.Message);
                m_StateHandlerObj.ProcessLogError("", Agilent.RapidControl.Types.ELogErrorCodes.LogError_Normal, ex.Message, ex.Message);
            }
            finally
            {
                TraceMe.Exit(5, "SingleControlDevice::SetDeviceReadyState");
            }
        }

        /// <summary>
        /// Handles the driver's error-state event. It converts the state, stores it at this
        /// device's index, recomputes the combined error state, and catches any failure the same
        /// way the other state handlers do.
        /// </summary>
        private void SetErrorState(Agilent.RapidControl.Types.EDeviceErrorStates eState)
        {
            TraceMe.Entry(5, "SingleControlDevice::SetErrorState");
            try
            {
                string traceString = string.Format("Resource name {0} ErrorState: {1}\n", m_ResourceName, eState);
                m_LogHandlerObj.Trace(traceString);
                CommonEnum.DeviceErrorStates errorState = m_StateHandlerObj.ConvertErrorState(eState);
                m_StateHandlerObj.SetDeviceErrorState(m_IdxInArray, errorState);
                m_StateHandlerObj.RecomputeErrorState(errorState);
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, "SingleControlDevice::SetErrorState", ex.Message);
                m_StateHandlerObj.ProcessLogError("", Agilent.RapidControl.Types.ELogErrorCodes.LogError_Normal, ex.Message, ex.Message);
            }
            finally
            {
                TraceMe.Exit(5, "SingleControlDevice::SetErrorState");
            }
        }
        /// <summary>
        /// Handles connection-state changes from the driver with the same convert, store and
        /// recompute sequence, keyed by m_IdxInArray.
        /// </summary>
        private void SetDeviceConnectionState(Agilent.RapidControl.Types.EDeviceConnectionStates eState)
        {
            TraceMe.Entry(5, "SingleControlDevice::SetDeviceConnectionState");
            try
            {
                string traceString = string.Format("Resource name {0} ConnectionState: {1}\n", m_ResourceName, eState);
                m_LogHandlerObj.Trace(traceString);
                CommonEnum.DeviceConnectionStates connectionState = m_StateHandlerObj.ConvertConnectionState(eState);
                m_StateHandlerObj.SetDeviceConnectionState(m_IdxInArray, connectionState);
                m_StateHandlerObj.RecomputeConnectionState(connectionState);
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, "SingleControlDevice::SetDeviceConnectionState", ex.Message);
                m_StateHandlerObj.ProcessLogError("", Agilent.RapidControl.Types.ELogErrorCodes.LogError_Normal, ex.Message, ex.Message);
            }
            finally
            {
                TraceMe.Exit(5, "SingleControlDevice::SetDeviceConnectionState");
            }

        }

        /// <summary>
        /// Forwards a driver-reported error to the StateHandler tagged with this device's resource
        /// name. The catch blocks in the state handlers pass an empty name instead.
        /// </summary>
        private void LogError(Agilent.RapidControl.Types.ELogErrorCodes nErrorCode, string strErrorMessage, string strLocalizedMessage)
        {
            m_StateHandlerObj.ProcessLogError(m_ResourceName, nErrorCode, strErrorMessage, strLocalizedMessage);
        }

        /// <summary>
        /// Always terminates the driver before initializing it, so calling this method again
        /// restarts the device rather than stacking a second initialization. Event subscriptions
        /// are left in place.
        /// </summary>
        public virtual void Initialize()
        {
            TraceMe.Entry(5, "SingleControlDevice::Initialize");
            try
            {
                IRCControlRun obj = m_DeviceObj as IRCControlRun;
                if (obj != null)
                {
                    // If TerminateDevice throws, InitializeDevice is skipped and the exception is
                    // rethrown to the caller.
                    obj.TerminateDevice();
                    obj.InitializeDevice();
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, "SingleControlDevice::Initialize", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, "SingleControlDevice::Initialize");
            }
        }

        /// <summary>
        /// Shuts the driver down, removes every handler the constructor added, and then disposes
        /// the driver. All three steps happen only when the driver implements IRCControlRun.
        /// Nothing here clears m_DeviceObj.
        /// </summary>
        public virtual void Terminate()
        {
            TraceMe.Entry(5, "SingleControlDevice::Teminate");
            try
            {
                IRCControlRun controlRun = m_DeviceObj as IRCControlRun;
                if (controlRun != null)
                {
                    // The driver is terminated before the handlers are removed, so state events it
                    // raises while shutting down still reach the StateHandler.
                    controlRun.TerminateDevice();
                    IRCControlRun runEvents = m_DeviceObj as IRCControlRun;
                    if (runEvents != null)
                    {
                        runEvents.SetDeviceRunState -= new RunStateEventHandler(this.SetDeviceRunState);
                        runEvents.SetDeviceReadyState -= new ReadyStateEventHandler(this.SetDeviceReadyState);
                        runEvents.SetDeviceErrorState -= new ErrorStateEventHandler(this.SetErrorState);
                        runEvents.SetDeviceConnectionState -= new ConnectionStateEventHandler(this.SetDeviceConnectionState);
                        runEvents.DeviceNotification -= new DeviceNotificationEventHandler(this.ProcessDeviceNotification);
                        runEvents.LogError -= new LogErrorEventHandler(this.LogError);
                    }
                    // Disposal sits inside the IRCControlRun branch, so a driver that implements
                    // IDisposable but not IRCControlRun is not disposed by this method.
                    IDisposable disposable = m_DeviceObj as IDisposable;
                    if (disposable != null)
                        disposable.Dispose();
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, "SingleControlDevice::Teminate", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, "SingleControlDevice::Teminate");
            }
        }

        /// <summary>
        /// Builds a DownloadInfo and passes it with the method text to the driver. The method
        /// object is read with an as-cast, so a non-string argument reaches the driver as null.
        /// </summary>
        public virtual void DownloadMethod(object method, object getSystemReadyAfterDownload)
        {
            TraceMe.Entry(5, "SingleControlDevice::DownloadMethod");
            try
            {
                string methodStr = method as string;
                Agilent.RapidControl.DataInterfaces.IRCDownloadInfo downloadInfoObj = new DownloadInfo();

                // getSystemReadyAfterDownload is a boxed bool; if it is null, DownloadInfo keeps
                // its defaults. Example: true sets DownloadOnly to false, and false sets
                // DownloadOnly to true. A boxed value that is not a bool throws
                // InvalidCastException, which is rethrown to the caller.
                if (getSystemReadyAfterDownload != null)
                {
                    bool isGetSystemReadyAfterDownload = (bool)getSystemReadyAfterDownload;
                    downloadInfoObj.DownloadOnly = !isGetSystemReadyAfterDownload;
                    // InjectionLocation is cleared only in this branch, so a null flag also leaves
                    // the location at its default.
                    downloadInfoObj.InjectionLocation = String.Empty;
                }

                IRCControlRun obj = m_DeviceObj as IRCControlRun;
                if (obj != null)
                {
                    obj.DownloadSettings(methodStr, downloadInfoObj);
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, "SingleControlDevice::DownloadMethod", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, "SingleControlDevice::DownloadMethod");
            }
        }

        /// <summary>
        /// Pretreatment settings only go to drivers that implement IRCControlAutosampler; for any
        /// other driver this call does nothing.
        /// </summary>
        public virtual void DownloadPretreatment(string pretreatment)
        {
            TraceMe.Entry(5, "SingleControlDevice::DownloadPretreatment");
            try
            {
                IRCControlAutosampler myDev = m_DeviceObj as IRCControlAutosampler;
                if (myDev != null)
                {
                    myDev.DownloadPretreatSettings(pretreatment);
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, "SingleControlDevice::DownloadPretreatment", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, "SingleControlDevice::DownloadPretreatment");
            }
        }

        /// <summary>
        /// Returns the driver's method text through the ref parameter. The result is always
        /// assigned, so the caller's object is overwritten even when the driver cannot upload.
        /// </summary>
        public virtual void UploadMethod( ref object methodObj, object dummy)
        {
            TraceMe.Entry(5, "SingleControlDevice::UploadMethod");
            try
            {
                string method = "";
                IRCControlMethodUpload obj = m_DeviceObj as IRCControlMethodUpload;
                if (obj != null)
                {
                    obj.UploadSettings(out method);
                }

                // When the driver lacks IRCControlMethodUpload, methodObj receives the empty
                // string that method was initialized with.
                methodObj = method;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, "SingleControlDevice::UploadMethod", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, "SingleControlDevice::UploadMethod");
            }
        }

        /// <summary>
        /// Returns the driver's pretreatment XML, or an empty string when the driver does not
        /// implement IRCControlPretreatUpload.
        /// </summary>
        public virtual string UploadPretreatment()
        {
            TraceMe.Entry(5, "SingleControlDevice::UploadPretreatment");
            try
            {
                string pretreatmentXmlString;
                
                IRCControlPretreatUpload obj = m_DeviceObj as IRCControlPretreatUpload;
                if (obj != null)
                {
                    obj.UploadPretreatSettings(out pretreatmentXmlString);
                    return pretreatmentXmlString;
                }
                return "";
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, "SingleControlDevice::UploadPretreatment", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, "SingleControlDevice::UploadPretreatment");
            }
        }

        /// <summary>
        /// Prepares the driver for the next run with baseline check, preview and shutdown all
        /// turned off. Drivers without IRCControlRun are skipped.
        /// </summary>
        public virtual void InitializeForRun()
        {
            TraceMe.Entry(5, "SingleControlDevice::InitializeForRun");
            try
            {
                IRCInitializeDeviceFlagsDataObject initDeviceFlags = new IRCInitializeDeviceFlagsDataObject();
                initDeviceFlags.BaselineCheck = false;
                initDeviceFlags.Preview = false;
                initDeviceFlags.Shutdown = false;
                IRCControlRun run = m_DeviceObj as IRCControlRun;
                if (run != null) {
                    run.InitializeDeviceForRun(initDeviceFlags);
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, "SingleControlDevice::InitializeForRun", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, "SingleControlDevice::InitializeForRun");
            }
        }

        /// <summary>
        /// Defaults to true, so a driver without IRCControlRun never holds up a check that every
        /// device is initialized for run.
        /// </summary>
        public virtual bool IsInitializedForRun()
        {
            TraceMe.Entry(5, "SingleControlDevice::IsInitializedForRun");
            try
            {
                bool ret = true;
                
                IRCControlRun obj = m_DeviceObj as IRCControlRun;
                if (obj != null)
                {
                    ret = obj.IsDeviceInitializedForRun();
                }

                return ret;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, "SingleControlDevice::IsInitializedForRun", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, "SingleControlDevice::IsInitializedForRun");
            }
        }

        /// <summary>
        /// Only the driver answer EInjectionImpossible gives false. Any other answer gives true, as
        /// does a driver without IRCControlRun. Example: a driver returning EInjectionNotPossible,
        /// which is also the initial value of ret, still produces true here.
        /// </summary>
        public virtual bool IsReadyForInjection()
        {
            TraceMe.Entry(5, "SingleControlDevice::IsReadyForInjection");
            try
            {
                Agilent.RapidControl.Types.EDeviceReadyForInjection ret = Agilent.RapidControl.Types.EDeviceReadyForInjection.EDeviceReadyForInjection_EInjectionNotPossible;
                IRCControlRun obj = m_DeviceObj as IRCControlRun;
                if (obj != null)
                {
                    ret = obj.IsDeviceReadyForInjection();
                    if (ret == Agilent.RapidControl.Types.EDeviceReadyForInjection.EDeviceReadyForInjection_EInjectionImpossible)
                        return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, "SingleControlDevice::IsReadyForInjection", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, "SingleControlDevice::IsReadyForInjection");
            }
        }

        /// <summary>
        /// The driver is first told the system is ready for a run and only then asked to inject.
        /// One driver object can implement both interfaces, and each call is made only if its own
        /// interface is present.
        /// </summary>
        public virtual void PerformInjection(Agilent.RapidControl.DataInterfaces.IRCInjectionInfo injectionInfo)
        {
            TraceMe.Entry(5, "SingleControlDevice::PerformInjection");
            try
            {
                IRCControlAutosampler asObj = m_DeviceObj as IRCControlAutosampler;
                IRCControlRun rObj = m_DeviceObj as IRCControlRun;

                if (rObj != null)
                {
                    // If SystemIsReadyForRun throws, the injection below is skipped and the
                    // exception is rethrown.
                    rObj.SystemIsReadyForRun();
                }

                if (asObj != null)
                {
                    asObj.PerformInjection(injectionInfo);
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, "SingleControlDevice::PerformInjection", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, "SingleControlDevice::PerformInjection");
            }
        }

        /// <summary>
        /// Pretreatment injection is forwarded only to autosampler drivers, with the same injection
        /// info type as PerformInjection. No ready-for-run call comes first.
        /// </summary>
        public virtual void PerformPretreatInjection(Agilent.RapidControl.DataInterfaces.IRCInjectionInfo injectionInfo)
        {
            TraceMe.Entry(5, "SingleControlDevice::PerformPretreatInjection");
            try
            {
                IRCControlAutosampler obj = m_DeviceObj as IRCControlAutosampler;
                if (obj != null)
                {
                    obj.PerformPretreatInjection(injectionInfo);
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, "SingleControlDevice::PerformPretreatInjection", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, "SingleControlDevice::PerformPretreatInjection");
            }
        }

        /// <summary>
        /// Forwards the abort to the driver when it implements IRCControlRun. Driver exceptions are
        /// traced and rethrown.
        /// </summary>
        public virtual void AbortRun()
        {
            TraceMe.Entry(5, "SingleControlDevice::AbortRun");
            try
            {
                IRCControlRun obj = m_DeviceObj as IRCControlRun;
                if (obj != null)
                {
                    obj.AbortRun();
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, "SingleControlDevice::AbortRun", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, "SingleControlDevice::AbortRun");
            }
        }

        /// <summary>
        /// Starts the run on the driver through IRCControlRun. Drivers without that interface are
        /// skipped.
        /// </summary>
        public virtual void StartRun(bool isExternalRun)
        {
            TraceMe.Entry(5, "SingleControlDevice::StartRun");
            try
            {
                IRCControlRun obj = m_DeviceObj as IRCControlRun;
                if (obj != null)
                {
                    obj.StartRun();
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, "SingleControlDevice::StartRun", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, "SingleControlDevice::StartRun");
            }
        }

        /// <summary>
        /// Sends a direct-control string to drivers that implement IRCControlDeviceControl; any
        /// other driver ignores it.
        /// </summary>
        public virtual void DoDirectControl(string directControlStr)
        {
            TraceMe.Entry(5, "SingleControlDevice::DoDirectControl");
            try
            {
                IRCControlDeviceControl obj = m_DeviceObj as IRCControlDeviceControl;
                if (obj != null)
                {
                    obj.DoDirectControl(directControlStr);
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, "SingleControlDevice::DoDirectControl", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, "SingleControlDevice::DoDirectControl");
            }
        }

        /// <summary>
        /// The out parameter must be assigned on every normal return. resStr starts as null, so the
        /// caller receives null when the driver lacks IRCControlDeviceControl.
        /// </summary>
        public virtual void DoRequetResponse(string requestStr, out string responseStr)
        {
            string resStr = null;
            TraceMe.Entry(5, "SingleControlDevice::DoRequetResponse");
            try
            {
                IRCControlDeviceControl obj = m_DeviceObj as IRCControlDeviceControl;
                if (obj != null)
                {
                    obj.DoRequestResponse(requestStr, out resStr);
                }
                responseStr = resStr;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, "SingleControlDevice::DoRequetResponse", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, "SingleControlDevice::DoRequetResponse");
            }
        }

        /// <summary>
        /// Returns whatever status string the driver writes, or null when the driver does not
        /// implement IRCControlDeviceStatus.
        /// </summary>
        public virtual String GetDeviceStatus()
        {
            string status = null;
            TraceMe.Entry(5, "SingleControlDevice::GetDeviceStatus");
            try
            {
                IRCControlDeviceStatus obj = m_DeviceObj as IRCControlDeviceStatus;
                if (obj != null)
                {
                    obj.GetDeviceStatus(out status);
                }

                return status;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, "SingleControlDevice::GetDeviceStatus", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, "SingleControlDevice::GetDeviceStatus");
            }
        }

        /// <summary>
        /// Empty here; a derived class can override it to act before a sequence.
        /// </summary>
        public virtual void Presequence()
        {
        }

        /// <summary>
        /// Empty here; a derived class can override it to act after a sequence.
        /// </summary>
        public virtual void Postsequence()
        {
        }

        /// <summary>
        /// Takes the injection info plus MS parameters and extra sample information as sorted
        /// key-value lists. The default implementation does nothing with them.
        /// </summary>
        public virtual void SetInjectioInfo(Agilent.RapidControl.DataInterfaces.IRCInjectionInfo injectionInfo, SortedList<string, string> msParam, SortedList<string, string> additionalSampleInfo)
        {
        }

        /// <summary>
        /// Passes the activity state to drivers that implement IRCControlDeviceActivityState,
        /// writing a trace line just before the call.
        /// </summary>
        public override void SetDeviceActiveState(Agilent.RapidControl.Types.ERCDeviceActivityState state)
        {
            TraceMe.Entry(5, "SingleControlDevice::SetDeviceActiveState");
            try
            {
                IRCControlDeviceActivityState obj = m_DeviceObj as IRCControlDeviceActivityState;
                if (obj != null)
                {
                    TraceMe.TracePrint(5, "SingleControlDevice::SetDeviceActiveState", "About to call SetDeviceActivityState");
                    obj.SetDeviceActivityState(state);
                }

            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(5, "SingleControlDevice::SetDeviceActiveState", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, "SingleControlDevice::SetDeviceActiveState");
            }

        }

        /// <summary>
        /// Sends a raw command string to drivers that implement IRCDirectDeviceCommunication, and
        /// does nothing for any other driver.
        /// </summary>
        public override void DoDirectDeviceCommunication(string firmwareCmdStr)
        {
            TraceMe.Entry(5, "SingleControlDevice::DoDirectDeviceCommunication");
            try
            {
                Agilent.RapidControl.CommnicationInterfaces.IRCDirectDeviceCommunication obj = m_DeviceObj as Agilent.RapidControl.CommnicationInterfaces.IRCDirectDeviceCommunication;
                if (obj != null)
                {
                    obj.Execute(firmwareCmdStr);
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, "SingleControlDevice::DoDirectDeviceCommunication", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, "SingleControlDevice::DoDirectDeviceCommunication");
            }
        }

        /// <summary>
        /// Fetches a resource interface from the driver using this device's index and the
        /// identifier, then queries it for the requested IDs. The key-value and result arrays it
        /// returns are handed to ProcessResourceKeyValue, so that method must accept both arrays as
        /// the driver returns them.
        /// </summary>
        public virtual void GetResourceProperties(string identifier, string[] IDs)
        {
            TraceMe.Entry(5, "SingleControlDevice::GetResourceProperties");
            try
            {
                Agilent.RapidControl.UnifiedControlInterfaces.IRCUnifiedControlResourcesProvider obj = m_DeviceObj as Agilent.RapidControl.UnifiedControlInterfaces.IRCUnifiedControlResourcesProvider;
                if (obj != null)
                {
                    Agilent.RapidControl.ResourceInterfaces.IRCResources resourceObj;
                    obj.GetResourceInterface(m_IdxInArray, identifier, out resourceObj);
                    Agilent.RapidControl.KeyValueInterfaces.IRCKeyValue[] kvArr;
                    Agilent.RapidControl.ResourceInterfaces.IRCResourceResult[] resArr;
                    resourceObj.GetResourceProperties(IDs, out kvArr, out resArr);
                    ProcessResourceKeyValue(kvArr, resArr);
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, "SingleControlDevice::GetResourceProperties", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, "SingleControlDevice::GetResourceProperties");
            }
        }

        /// <summary>
        /// Always yields null; this class supplies no actual items.
        /// </summary>
        public override void GetActualItems(out ArrayList actualItems)
        {
            actualItems = null;
        }

        /// <summary>
        /// Subscribed to the driver's notification event in the constructor, and also public.
        /// Unlike the state handlers, it rethrows exceptions, so a failure here reaches whoever
        /// raised the notification.
        /// </summary>
        public void ProcessDeviceNotification(Agilent.RapidControl.Types.EDeviceNotification notificationType, string newXmlString)
        {
            TraceMe.Entry(5, "SingleControlDevice::ProcessDeviceNotification");
            try
            {
                switch (notificationType)
                {
                    // On a configuration change, the new XML is first sent back down to the
                    // driver, then reported to the StateHandler under this resource name, and
                    // finally passed to the process interface as its config settings.
                    case Agilent.RapidControl.Types.EDeviceNotification.EDeviceNotification_ConfigSettingsChanged:
                        {
                            IRCControlIFBase ctrlObj = m_DeviceObj as IRCControlIFBase;
                            ctrlObj.DownloadConfigSettings(newXmlString);
                            m_StateHandlerObj.ProcessConfigChanged(m_ResourceName, newXmlString);
                            IRCProcessIFMethod processObj = m_ProcessIF as IRCProcessIFMethod;
                            processObj.SetConfigSettings(newXmlString);
                            break;
                        }
                    // A change of active method is only reported to the StateHandler with the new
                    // XML; nothing is sent to the driver.
                    case Agilent.RapidControl.Types.EDeviceNotification.EDeviceNotification_ActiveMethodChanged:
                        {
                            m_StateHandlerObj.ProcessMethodChanged(m_ResourceName, newXmlString);
                            break;
                        }
                    // A change of active pretreatment is reported to the StateHandler the same way
                    // as a method change.
                    case Agilent.RapidControl.Types.EDeviceNotification.EDeviceNotification_ActivePretreatmentChanged:
                        {
                            m_StateHandlerObj.ProcessPretreatmentChanged(m_ResourceName, newXmlString);
                            break;
                        }
                    // Any other notification type is ignored.
                    default:
                        {
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, "SingleControlDevice::ProcessDeviceNotification", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, "SingleControlDevice::ProcessDeviceNotification");
            }
        }
    }
}
