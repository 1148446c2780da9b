/*
 * Runs the acquisition run lifecycle on the engine core: pre- and post-sequence operations, single
 * and worklist sample runs, stop, abort and shutdown, plus storing and returning the method
 * information object. Every public command except AbortMain takes m_commandLockObj, so these
 * commands run one at a time. Pre- and post-sequence call logicalCotrl.DoOperation directly on the
 * caller's thread. Run, stop, abort and shutdown instead wrap an OpCode in a RunnerItemObj, queue
 * it to the BrameVanRunner singleton's ThreadItemProc on the thread pool, and block on a
 * ManualResetEvent. They then rethrow any error left in threadException, or, for abort, in a local
 * captured by its handler. AbortMain keeps its own event, its own error slot and a re-entry flag,
 * so it does not depend on the command lock.
 */
using System;
using System.ComponentModel;
using System.Configuration;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Threading;
using Agilent.LCDrivers.RapidControl.DataHelper;
using Agilent.MassSpectrometry.LCMSAcquisition.BralaLix;
using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;
using Agilent.MassSpectrometry.LCMSAcquisition.BravaTro;
using Agilent.MassSpectrometry.LCMSAcquisition.FensaVan;
using Agilent.MassSpectrometry.LCMSAcquisition.LanvoLin;
using Agilent.MassSpectrometry.LCMSAcquisition.QuareTra;
using Agilent.MassSpectrometry.LCMSAcquisition.VelviVia;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
using AGTPICSYSSERVICESLib;
using HpChemIfc;
using Trace = Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe;
using AgtVoyException = Agilent.MassSpectrometry.LCMSAcquisition.BravaTro.TallalorVoyException;
using AgtVoyUserMessage = Agilent.MassSpectrometry.LCMSAcquisition.BravaTro.TallalorVoyUserMessage;
using IAgtVoyUserMessage = Agilent.MassSpectrometry.LCMSAcquisition.BravaTro.ITallalorVoyUserMessage;

namespace Agilent.MassSpectrometry.LCMSAcquisition.BrameVan {
    // Inside the namespace: Agilent.MassSpectrometry.Properties (another part) would hide it outside.
    using Properties = global::BrameVan.Properties;
    public partial class AgtVoyAcgEngCore : IHelperInterface {

        /// <summary>
        /// Get a list of devices that don't have a method loaded on them.
        /// </summary>
        /// <param name="psaDevList">Fully qualified name of device that does not have a method loaded on</param>
        [ComVisible(true)]
        public void GetDevicesWithNoMethod(string sPath, out string[] psaDevList, out int[] pslMethodType) {
            // Both outputs start null; the m_methodFileObj call below is what fills them.
            psaDevList = null;
            pslMethodType = null;
            try {
                lock (m_commandLockObj) {
                    Trace.Entry(TraceLevel.FUNC_INTERFACE, "AgtVoyAcgEngCore::GetDevicesWithNoMethod");
                    // The device list is copied with ToArray while the command lock is held, and
                    // the method-file check works on that copy.
                    DeviceObj[] deviceObjects = devList.ToArray();
                    // 'FM_DevInitStatus' is obsoleted, we don't have to fetch 'initStatusArray' out by reading 'DDIMODevInitStatus.
                    m_methodFileObj.GetDevicesWithNoMethod(sPath, deviceObjects, out psaDevList, out pslMethodType);
                }
            }
            catch (Exception e) {
                // Failures are traced and rethrown unchanged; the finally block still writes the
                // exit trace.
                string errMsg = e.Message;
                Trace.TracePrint(TraceLevel.VERBOSE_LOW, "AgtVoyAcgEngCore::GetDevicesWithNoMethod", errMsg);
                throw;
            }
            finally {
                Trace.Exit(TraceLevel.FUNC_INTERFACE, "AgtVoyAcgEngCore::GetDevicesWithNoMethod");
            }
        }

        /// <summary>
        /// Execute the pre-sequence method
        /// </summary>
        /// <param></param>
        [ComVisible(true)]
        public void DoPresequence() {
            // The pre-sequence operation runs synchronously on the calling thread through
            // logicalCotrl, unlike the run commands below, which go through the thread pool.
            try {
                lock (m_commandLockObj) {
                    Trace.Entry(TraceLevel.VERBOSE_LOW, "AgtVoyAcgEngCore::DoPresequence");
                    if (logicalCotrl != null) {
                        // DoOperation takes four ref slots; none is read back here, so they only
                        // fill the signature.
                        object returnData = null;
                        object value1 = null;
                        object value2 = null;
                        object value3 = null;
                        try {
                            logicalCotrl.DoOperation(String.Empty, CommonEnum.OpCode.PRE_SEQUENCE, ref value3, ref value2, ref value1, ref returnData);
                        }
                        catch (Exception exp1) {
                            // The inner catch traces the error, and the outer catch traces it a
                            // second time before it reaches the caller.
                            string errMsg = exp1.Message;
                            Trace.TracePrint(TraceLevel.VERBOSE_LOW, "AgtVoyAcgEngCore::DoPresequence", errMsg);
                            throw;
                        }

                        // The remembered worklist method timestamp and path are cleared only after
                        // DoOperation returns; if it throws, they keep their old values.
                        m_prevWorklistMethodTimeStamp = DateTime.MinValue;
                        m_prevWorklistMethodPath = String.Empty;

                        // Reset intended method path because pre-sequence run may have loaded a new method.
                        BrameVanRunner runObj = BrameVanRunner.Instance;
                        runObj.ExpectedMethodPath = String.Empty;
                    }
                    else {
                        // With no logicalCotrl, nothing is executed; the IDS_NO_LI text is traced
                        // and passed to ThrowVoyagerMsgException with ERROR type.
                        using (EngCoreExceptionThrower engExceptionThrower = new EngCoreExceptionThrower()) {
                            string msg = Properties.Resources.IDS_NO_LI;
                            Trace.TracePrint(TraceLevel.VERBOSE_LOW, "AgtVoyAcgEngCore::DoPresequence", msg);
                            engExceptionThrower.ThrowVoyagerMsgException(msg, UserMessageType.ERROR);
                        }
                    }
                }
            }
            catch (Exception e) {
                string errMsg = e.Message;
                Trace.TracePrint(TraceLevel.VERBOSE_LOW, "AgtVoyAcgEngOperation::DoPresequence", errMsg);
                throw;
            }
            finally {
                Trace.Exit(TraceLevel.VERBOSE_LOW, "AgtVoyAcgEngCore::DoPresequence");
            }
        }

        /// <summary>
        /// Execute the post-sequence method
        /// </summary>
        [ComVisible(true)]
        public void DoPostsequence() {
            // Follows the same flow as DoPresequence with POST_SEQUENCE, except that no worklist
            // or runner state is reset afterwards.
            try {
                lock (m_commandLockObj) {
                    Trace.Entry(TraceLevel.VERBOSE_LOW, "AgtVoyAcgEngCore::DoPostsequence");
                    if (logicalCotrl != null) {
                        object returnData = null;
                        object value1 = null;
                        object value2 = null;
                        object value3 = null;
                        try {
                            logicalCotrl.DoOperation(String.Empty, CommonEnum.OpCode.POST_SEQUENCE, ref value3, ref value2, ref value1, ref returnData);
                        }
                        catch (Exception exp1) {
                            // Only the trace gets the IDS_POST_SEQUENCE_ERROR prefix; the rethrown
                            // exception keeps its original message.
                            string errMsg = Properties.Resources.IDS_POST_SEQUENCE_ERROR + exp1.Message;
                            Trace.TracePrint(TraceLevel.VERBOSE_LOW, "AgtVoyAcgEngCore::DoPostsequence", errMsg);
                            throw;
                        }
                    }
                    else {
                        // Without logicalCotrl the call fails with the same IDS_NO_LI message as
                        // DoPresequence.
                        using (EngCoreExceptionThrower engExceptionThrower = new EngCoreExceptionThrower()) {
                            string msg = Properties.Resources.IDS_NO_LI;
                            Trace.TracePrint(TraceLevel.VERBOSE_LOW, "AgtVoyAcgEngCore::DoPostsequence", msg);
                            engExceptionThrower.ThrowVoyagerMsgException(msg, UserMessageType.ERROR);
                        }
                    }
                }
            }
            catch (Exception e) {
                string errMsg = e.Message;
                Trace.TracePrint(TraceLevel.VERBOSE_LOW, "AgtVoyAcgEngOperation::DoPostsequence", errMsg);
                throw;
            }
            finally {
                Trace.Exit(TraceLevel.VERBOSE_LOW, "AgtVoyAcgEngCore::DoPostsequence");
            }
        }

        /// <summary>
        /// Get acquisition method information from software.
        /// </summary>
        /// <param name="obj"></param>
        [ComVisible(true)]
        public void GetMethodScriptInfo(out object obj) {
            // Returns the reference last stored by SetMethodScriptInfo as it is; each run command
            // also hands this same field to the runner as TallalorMethodInfo.
            lock (m_commandLockObj) {
                obj = null;
                obj = m_methInfoObj;
            }
        }

        /// <summary>
        /// Set the Acquisition Method Information manually.
        /// The ACQ method information includes acq-time object, pump-object, autosampler-object, detector-object, devices-object;
        /// the devices-object include LiteDeviceObj(m_name; m_methodPath; m_tcPath)
        /// </summary>
        /// <param name="obj"></param>
        [ComVisible(true)]
        public void SetMethodScriptInfo(object obj) {
            // Taking the command lock keeps this assignment from landing while a run command is
            // copying m_methInfoObj into the runner.
            lock (m_commandLockObj) {
                // The cast throws InvalidCastException if the object does not implement
                // IDravoVia. A null value is accepted and stored.
                m_methInfoObj = (IDravoVia)obj;
            }
        }

        /// <summary>
        /// Resolves a DDIMO to its setpoint IMO through sysUtil and returns that IMO's "objtype"
        /// value as a decimal string.
        /// </summary>
        private string GetSCICSetPointTypeIDFromDDIMO(object DDIMO) {
            // The empty string is what comes back when sysUtil is null, because the lookup block
            // is skipped.
            string ret = string.Empty;

            try {
                Trace.Entry(TraceLevel.FUNC_INTERFACE, "AgtVoyAcgEngCore::GetSCICSetPointTypeIDFromDDIMO");
                object returnObj = DDIMO;

                if (sysUtil != null) {
                    object oDDIMOCT = null;

                    IChemDataAccess chemDAOCT = null;
                    object oResult = null;

                    // An argument that is not IChemDataAccess becomes null here and is passed to
                    // sysUtil as null.
                    IChemDataAccess chemDAObj = returnObj as IChemDataAccess;

                    // The lookup uses online access mode, and oDDIMOCT receives the setpoint IMO
                    // through the ref argument.
                    sysUtil.GetSetpointIMOfromDDIMO(string.Empty, chemDAObj, IMO_ACCESS_MODE_ENUM.IMO_ACCESS_TYPE_ONLINE, ref oDDIMOCT);

                    // If the returned object is not IChemDataAccess, chemDAOCT is null and the Get
                    // call throws; the catch below traces that and rethrows.
                    chemDAOCT = oDDIMOCT as IChemDataAccess;
                    var enumID = chemDAOCT.Get("objtype", "VARIANT", 0);

                    // The value goes through int and back to text: an objtype of 12 gives "12",
                    // and a null value gives "0" because Convert.ToInt32 maps null to 0.
                    ret = System.Convert.ToInt32(enumID).ToString();
                }
                return ret;
            }
            catch (Exception e) {
                string errMsg = e.Message;
                Trace.TracePrint(TraceLevel.VERBOSE_LOW, "AgtVoyAcgEngOperation::GetSCICSetPointTypeIDFromDDIMO", errMsg);
                throw;
            }
            finally {
                Trace.Exit(TraceLevel.FUNC_INTERFACE, "AgtVoyAcgEngCore::GetSCICSetPointTypeIDFromDDIMO");
            }
        }

        /// <summary>
        /// Run  single sample 
        /// </summary>
        /// <param name="sSampInfo">
        /// sampleID=id,sampleType=MSPecTypeEnumval,dataFile=path,methodFile=path,sampleAmount=amt,comment=comment,scriptFile=path
        /// </param>
        /// <param name="sExecParams">
        /// pretreat=on|off;pretreatItems=[Activate|Needlewash|AutoMix|Buffer]
        /// presequence=on|off
        /// defaultMethod=path
        /// loadRunStop=on|off;loadRunWaitTime_sec=time;runTimeOut=time;runStopDelay_sec=time;
        /// daExec=on|off;dryRun=on|off;dumpMetaInfo=on|off;dataSetFormat=simple|tof|quad|single|ion|qtof|qqq
        /// comment=comment-text
        /// RTOffset=num
        /// </param>
        public void RunSingleSample(string sSampInfo, string sExecParams, string sDAExecInfo, string complianceUserName) {
            // Entry is traced before the lock is taken, so a call blocked behind another command
            // already shows up in the trace.
            Trace.Entry(TraceLevel.VERBOSE_LOW, "AgtVoyAcgEngCore.RunSingleSample");
            EngineRunContext runContext = null;
            try {
                lock (m_commandLockObj) {
                    // Per-run state is cleared at the start of each run: the combined error text
                    // and the LI run-command flag.
                    m_combinedErrorMessage = string.Empty;
                    DumpSampleInfoIntoLogBook(sSampInfo);
                    m_LIReceiveRunCommand = false;
                    Trace.TraceInfo(TraceLevel.FUNC_INTERFACE, "AgtVoyAcgEngCore.RunSingleSample", "Execution params: " + sExecParams);

                    // With no logicalCotrl, the method returns without running anything and
                    // without raising an error.
                    if (logicalCotrl != null) {
                        bool runSuccess = false;
                        // threadException is cleared before queuing, so a value left by an earlier
                        // command is not taken as this run's failure.
                        threadException = null;
                        BrameVanRunner runObj = BrameVanRunner.Instance;
                        runObj.ComplianceUserName = complianceUserName;
                        // Only one run is allowed at a time: IsRunning on the shared runner is
                        // checked before it is set, and the rejection is raised as a NORMAL user
                        // message rather than an ERROR.
                        if (runObj.IsRunning) {
                            string errMsg = Properties.Resources.IDS_RUN_IN_PROGRESS;
                            Trace.TraceError(TraceLevel.VERBOSE_LOW, "AgtVoyAcgEngCore.RunSingleSample", "Acquisition run is already in progress.");
                            IAgtVoyUserMessage userMsg = new AgtVoyUserMessage(UserMessageType.NORMAL, errMsg);
                            AgtVoyException exp = new AgtVoyException(userMsg);
                            throw exp;
                        }

                        // The run context built from the sample info is published as
                        // RunContext.Current before the method is prepared.
                        runContext = new EngineRunContext(sSampInfo);
                        RunContext.Current = runContext;

                        // Get Method
                        // Get Pretreatment
                        GetMethod(ref m_currentMethodForRun);
                        GetPretreatment(ref m_currentMethodForRun);

                        // GetMethod and then GetPretreatment fill m_currentMethodForRun, and the
                        // result goes to the runner; the worklist path skips both steps.
                        runObj.CurrentMethodForRun = m_currentMethodForRun;

                        // RUNSAMPLE_CMD  'This command should be call RunSingleSample()
                        RunnerItemObj runObj0 = new RunnerItemObj(CommonEnum.OpCode.RUN_SAMPLE, sSampInfo, sExecParams, sDAExecInfo, null);
                        // The runner is a shared singleton, so logical control, method info, the
                        // done event and the run mode are all set on it before the work item is
                        // queued, where ThreadItemProc can read them.
                        runObj.SetLogicalCtrl(logicalCotrl);
                        runObj.TallalorMethodInfo = m_methInfoObj;
                        runObj.IsRunning = true;
                        ManualResetEvent doneEvent = new ManualResetEvent(false);
                        runObj.doneEvent = doneEvent;
                        runObj.ERunMode = ENUM_RUN_MODE.SINGLESAMPLE_RUN;

                        runObj0.OnRunnerException += new RunnerExceptionEventHandler(runObj_OnRunnerException);
                        runSuccess = ThreadPool.QueueUserWorkItem(new WaitCallback(runObj.ThreadItemProc), runObj0);

                        // A false result from QueueUserWorkItem means the work never started, so
                        // IsRunning is set back to false to let a later run in.
                        if (!runSuccess) {
                            runObj.IsRunning = false;
                            string errMsg = Properties.Resources.IDS_USER_WORK_ITEM_FAIL;
                            Trace.TraceError(TraceLevel.VERBOSE_LOW, "AgtVoyAcgEngCore.RunSingleSample", "Internal error, failed to queue single sample run execution into thread pool.");
                            throw new Exception(errMsg);
                        }

                        // Waiting for completing backgroud working.
                        doneEvent.WaitOne(Timeout.Infinite, true);

                        // Check thread exception
                        if (threadException != null) {
                            // The wait on doneEvent has no timeout and holds m_commandLockObj, so
                            // other locked commands queue behind it. A worker error is then
                            // rethrown as a plain Exception whose message is
                            // IDS_SAMPLERUN_EXCEPTION followed by the worker's message.
                            string errMsg = Properties.Resources.IDS_SAMPLERUN_EXCEPTION + threadException.Message;
                            Trace.TraceError(TraceLevel.VERBOSE_LOW, "AgtVoyAcgEngCore.RunSingleSample", "Internal error, failed to do single sample run.");
                            throw new Exception(errMsg);
                        }

                        // After the run, CheckLIReceiveRunCommand is queued with autoEvent and
                        // this thread blocks until autoEvent is signaled; m_LIReceiveRunCommand is
                        // then cleared for the next command.
                        ThreadPool.QueueUserWorkItem(new WaitCallback(this.CheckLIReceiveRunCommand), autoEvent);

                        autoEvent.WaitOne();
                        m_LIReceiveRunCommand = false;
                    }
                }
            }
            catch (Exception e) {
                // TraceException logs the whole exception, which is then rethrown unchanged.
                Trace.TraceException(TraceLevel.VERBOSE_LOW, "AgtVoyAcgEngCore.RunSingleSample", e);
                throw;
            }
            finally {
                Trace.Exit(TraceLevel.VERBOSE_LOW, "AgtVoyAcgEngCore.RunSingleSample");
            }
        }

        /// <summary>
        /// Run  worklist sample 
        /// </summary>
        /// sSampInfo: Current sample information including some run parameters.
        /// sExecParams: Configuration information which affects sample run execution.
        /// sNextSampInfo: Next sample information.
        public void RunWorklistSample(string sSampInfo, string sExecParams, string sNextSampInfo, string complianceUserName) {
            // Follows the same flow as RunSingleSample in WORKLIST_RUN mode. No method or
            // pretreatment is fetched here, and the fourth item argument carries sNextSampInfo
            // instead of DA execution info.
            Trace.Entry(TraceLevel.VERBOSE_LOW, "AgtVoyAcgEngCore.RunWorklistSample");
            EngineRunContext runContext = null;
            try {
                lock (m_commandLockObj) {
                    m_combinedErrorMessage = string.Empty;
                    DumpSampleInfoIntoLogBook(sSampInfo);
                    m_LIReceiveRunCommand = false;

                    if (logicalCotrl != null) {
                        bool runSuccess = false;
                        threadException = null;
                        BrameVanRunner runObj = BrameVanRunner.Instance;
                        runObj.ComplianceUserName = complianceUserName;
                        // This is the same single-run guard as in RunSingleSample, with the same
                        // NORMAL-type rejection.
                        if (runObj.IsRunning) {
                            Trace.TraceError(TraceLevel.VERBOSE_LOW, "AgtVoyAcgEngCore.RunWorklistSample", "Run is already in progress.");
                            IAgtVoyUserMessage userMsg = new AgtVoyUserMessage
                            (
                                UserMessageType.NORMAL,
                                Properties.Resources.IDS_RUN_IN_PROGRESS
                            );
                            AgtVoyException exp = new AgtVoyException(userMsg);
                            throw exp;
                        }

                        runContext = new EngineRunContext(sSampInfo);
                        RunContext.Current = runContext;

                        RunnerItemObj runObj0 = new RunnerItemObj(CommonEnum.OpCode.RUN_SAMPLE, sSampInfo, sExecParams, sNextSampInfo, null);
                        runObj.SetLogicalCtrl(logicalCotrl);
                        runObj.TallalorMethodInfo = m_methInfoObj;
                        runObj.IsRunning = true;
                        ManualResetEvent doneEvent = new ManualResetEvent(false);
                        runObj.doneEvent = doneEvent;
                        runObj0.OnRunnerException += new RunnerExceptionEventHandler(runObj_OnRunnerException);
                        runObj.ERunMode = ENUM_RUN_MODE.WORKLIST_RUN;
                        // The run mode is set after the exception handler is attached, but still
                        // before the item is queued.
                        runSuccess = ThreadPool.QueueUserWorkItem(new WaitCallback(runObj.ThreadItemProc), runObj0);

                        // On a queue failure the trace gets a fixed English text, while the thrown
                        // InvalidOperationException carries IDS_USER_WORK_ITEM_FAIL.
                        if (!runSuccess) {
                            runObj.IsRunning = false;
                            string errMsg = "RunWorklistSample has problem. QueueUserWorkItem returns false. ";
                            Trace.TraceError(TraceLevel.VERBOSE_LOW, "AgtVoyAcgEngCore.RunWorklistSample", errMsg);
                            throw new System.InvalidOperationException(Properties.Resources.IDS_USER_WORK_ITEM_FAIL);
                        }

                        // This is an unbounded wait under the command lock, as in RunSingleSample.
                        doneEvent.WaitOne(Timeout.Infinite, true);
                        if (threadException != null) {
                            // The thrown message is IDS_RUN_EXCEPTION followed by the worker's
                            // message.
                            string errMsg = Properties.Resources.IDS_RUN_EXCEPTION + threadException.Message;
                            Trace.TraceError(TraceLevel.VERBOSE_LOW, "AgtVoyAcgEngCore.RunWorklistSample", "Worklist sample execution failed.");
                            throw new Exception(errMsg);
                        }

                        ThreadPool.QueueUserWorkItem(new WaitCallback(this.CheckLIReceiveRunCommand), autoEvent);

                        autoEvent.WaitOne();
                        // The worklist path pauses a further 500 ms after autoEvent before
                        // clearing m_LIReceiveRunCommand and releasing the command lock.
                        Thread.Sleep(500);
                        m_LIReceiveRunCommand = false;
                    }
                }
            }
            catch (Exception e) {
                Trace.TraceException(TraceLevel.VERBOSE_LOW, "AgtVoyAcgEngCore.RunWorklistSample", e);
                throw;
            }
            finally {
                Trace.Exit(TraceLevel.VERBOSE_LOW, "AgtVoyAcgEngCore.RunWorklistSample");
            }
        }

        /// <summary>
        /// Stop current run. we don't know wich device we need to issue Device::Stop-command on.
        /// </summary>
        public void StopRun() {
            // StopRun neither checks IsRunning nor sets ComplianceUserName; it queues a STOP_RUN
            // item whenever logicalCotrl exists and does nothing otherwise.
            try {
                lock (m_commandLockObj) {
                    Trace.Entry(TraceLevel.FUNC_INTERFACE, "AgtVoyAcgEngCore::StopRun");
                    if (logicalCotrl != null) {
                        bool optSuccess = false;
                        threadException = null;
                        BrameVanRunner runObj = BrameVanRunner.Instance;
                        // STOP_RUN carries empty strings and no extra argument.
                        RunnerItemObj runObj0 = new RunnerItemObj(CommonEnum.OpCode.STOP_RUN, "", "", "", null);
                        runObj.SetLogicalCtrl(logicalCotrl);
                        ManualResetEvent doneEvent = new ManualResetEvent(false);
                        // The done event is stored on the shared runner, replacing one left by an
                        // earlier command; because the command lock is held, no other locked
                        // command is still waiting on the old event.
                        runObj.doneEvent = doneEvent;

                        runObj0.OnRunnerException += new RunnerExceptionEventHandler(runObj_OnRunnerException);
                        optSuccess = ThreadPool.QueueUserWorkItem(new WaitCallback(runObj.ThreadItemProc), runObj0);

                        if (!optSuccess) {
                            string errMsg = Properties.Resources.IDS_STOP_RUN_FAIL;
                            IAgtVoyUserMessage userMsg = new AgtVoyUserMessage
                            (
                                UserMessageType.NORMAL,
                                errMsg
                            );
                            AgtVoyException exp = new AgtVoyException(userMsg);
                            throw exp;
                        }

                        // A queue failure and a worker error both report IDS_STOP_RUN_FAIL, and
                        // only the worker error appends the original message.
                        doneEvent.WaitOne(Timeout.Infinite, true);
                        if (threadException != null) {
                            string errMsg = Properties.Resources.IDS_STOP_RUN_FAIL + threadException.Message;
                            throw new Exception(errMsg);
                        }
                    }

                }
            }
            catch (Exception e) {
                Trace.TracePrint(TraceLevel.FUNC_INTERFACE, "AgtVoyAcgEngCore::StopRun", e.Message);
                throw;
            }
            finally {
                Trace.Exit(TraceLevel.FUNC_INTERFACE, "AgtVoyAcgEngCore::StopRun");
            }
        }

        /// <summary>
        /// Abort run, a Device::Abort command will be called for all devices in the system.
        /// </summary>
        public void Abort(bool sysAbort, string complianceUserName) {
            // Abort takes the command lock, so it waits behind any running command; code that
            // calls AbortMain directly skips this lock.
            try {
                lock(m_commandLockObj){
                    Trace.Entry(TraceLevel.FUNC_INTERFACE, "AgtVoyAcgEngCore::Abort");
                    BrameVanRunner runObj = BrameVanRunner.Instance;
                    // The compliance user name is set on the shared runner before the abort item
                    // is queued.
                    runObj.ComplianceUserName = complianceUserName;
                    AbortMain(sysAbort);
                }
            }
            catch (Exception e) {
                Trace.TracePrint(TraceLevel.FUNC_INTERFACE, "AgtVoyAcgEngCore::Abort", e.Message);
                throw;
            }
            finally {
                Trace.Exit(TraceLevel.FUNC_INTERFACE, "AgtVoyAcgEngCore::Abort");
            }
        }

        #region private methods
        // Used by RapidControl.
        public void AbortMain(bool sysAbort) {
            try {
                // AbortMain relies on lock(this) and the m_abortInProgress flag rather than on the
                // command lock.
                Trace.Entry(TraceLevel.FUNC_INTERFACE, "AgtVoyAcgEngCore::AbortMain");
                lock (this) {
                    // This function is called in multiple instances because Designer threads calling.
                    // We need to make sure entering this function once only.
                    if (m_abortInProgress) {
                        // A second caller arriving while an abort is in progress returns at once,
                        // without error and without waiting for the first abort to finish.
                        Trace.TracePrint(TraceLevel.FUNC_INTERFACE, "AgtVoyAcgEngCore::AbortMain", "Abort is in progress, will not issue abort again.");
                        return;
                    }
                    else
                        m_abortInProgress = true;
                }

                // With no logicalCotrl, nothing is queued and the flag is simply cleared at the
                // end.
                if (logicalCotrl != null) {
                    bool optSuccess = false;
                    // Not under the command lock, the abort keeps its done event and error on its
                    // own item, leaving those of a command that waits meanwhile untouched.
                    Exception abortException = null;
                    BrameVanRunner runObj = BrameVanRunner.Instance;
                    // The sysAbort value travels as the item's last argument.
                    RunnerItemObj runObj0 = new RunnerItemObj(CommonEnum.OpCode.ABORT, "", "", "", sysAbort);
                    runObj.SetLogicalCtrl(logicalCotrl);
                    ManualResetEvent doneEvent = new ManualResetEvent(false);
                    runObj0.itemDoneEvent = doneEvent;
                    // The handler stores the reported object in a local captured by this method;
                    // an object that is not an Exception leaves it null, and the status is
                    // ignored.
                    runObj0.OnRunnerException += delegate(object obj, int status) { abortException = obj as Exception; };
                    optSuccess = ThreadPool.QueueUserWorkItem(new WaitCallback(runObj.ThreadItemProc), runObj0);     // We use separte working thread for Abort().


                    if (!optSuccess) {
                        // The flag is cleared on every way out: a queue failure here, an abort
                        // error, normal completion and the catch, so one failed abort does not
                        // block later ones.
                        m_abortInProgress = false;
                        string errMsg = Properties.Resources.IDS_ABORT_RUN_FAIL;
                        Trace.TracePrint(TraceLevel.FUNC_INTERFACE, "AgtVoyAcgEngCore::AbortMain", errMsg);
                        IAgtVoyUserMessage userMsg = new AgtVoyUserMessage
                        (
                            UserMessageType.NORMAL,
                            errMsg
                        );
                        AgtVoyException exp = new AgtVoyException(userMsg);
                        throw exp;
                    }

                    // The wait has no timeout and uses the item's own event, not the runner's
                    // doneEvent.
                    doneEvent.WaitOne(Timeout.Infinite, true);

                    if (abortException != null) {
                        m_abortInProgress = false;
                        // The thrown message is IDS_ABORT_RUN_FAIL followed by the handler's
                        // exception message.
                        string errMsg = Properties.Resources.IDS_ABORT_RUN_FAIL + abortException.Message;
                        Trace.TracePrint(TraceLevel.FUNC_INTERFACE, "AgtVoyAcgEngCore::AbortMain", errMsg);
                        throw new Exception(errMsg);
                    }
                }

                m_abortInProgress = false;
            }
            catch (Exception e) {
                m_abortInProgress = false;
                Trace.TracePrint(TraceLevel.FUNC_INTERFACE, "AgtVoyAcgEngCore::AbortMain", e.Message);

                throw;
            }
            finally {
                Trace.Exit(TraceLevel.FUNC_INTERFACE, "AgtVoyAcgEngCore::AbortMain");
            }
        }

        /// <summary>
        /// Shut down the acquisition framework.
        /// </summary>
        public void ShutDown() {
            // Queues SHUTDOWN like the other commands and waits a bounded time. It then
            // unregisters events and releases the SCIC IMOs it holds.
            try {
                lock (m_commandLockObj) {
                    Trace.Entry(TraceLevel.FUNC_INTERFACE, "AgtVoyAcgEngCore::ShutDown");
                    if (logicalCotrl != null) {
                        bool optSuccess = false;
                        // threadException is cleared so that only an error from this shutdown is
                        // reported.
                        threadException = null;
                        BrameVanRunner runObj = BrameVanRunner.Instance;
                        RunnerItemObj runObj0 = new RunnerItemObj(CommonEnum.OpCode.SHUTDOWN, "", "", "", null);
                        runObj.SetLogicalCtrl(logicalCotrl);
                        runObj0.OnRunnerException += new RunnerExceptionEventHandler(runObj_OnRunnerException);
                        ManualResetEvent doneEvent = new ManualResetEvent(false);
                        runObj.doneEvent = doneEvent;

                        optSuccess = ThreadPool.QueueUserWorkItem(new WaitCallback(runObj.ThreadItemProc), runObj0);

                        if (!optSuccess) {
                            string errMsg = Properties.Resources.IDS_SHUTDOWN_FAIL;
                            Trace.TracePrint(TraceLevel.FUNC_INTERFACE, "AgtVoyAcgEngCore::ShutDown", errMsg);
                            IAgtVoyUserMessage userMsg = new AgtVoyUserMessage
                            (
                                UserMessageType.NORMAL,
                                errMsg
                            );
                            AgtVoyException exp = new AgtVoyException(userMsg);
                            throw exp;
                        }

                        // Here, shutdown has 121-second timeout.
                        doneEvent.WaitOne(new TimeSpan(0, 2, 1), true);

                        // The result of the bounded wait is not read: if it times out, ShutDown
                        // still checks threadException and goes on to the cleanup below.
                        if (threadException != null) {
                            string errMsg = Properties.Resources.IDS_SHUTDOWN_FAIL + threadException.Message;
                            Trace.TracePrint(TraceLevel.FUNC_INTERFACE, "AgtVoyAcgEngCore::ShutDown", errMsg);
                            throw new Exception(errMsg);
                        }

                        // Events are unregistered only after a shutdown that reported no error; an
                        // error throws before this point and leaves the IMO list untouched.
                        UnRegisterEvents();

                        // Each pass removes the head entry, whether it is skipped or released, so
                        // the loop ends when the list is empty.
                        while (m_SCICDDIMOList.Count > 0) {

                            // When instrument is off-line, the YZ MS IMOs ID are equal to MSTOF_1 or MSQTOF_1.
                            // Calling ReleaseIMO() on them will block AgtPic.exe, then you can't shutdown it.
                            // Ignore MS YZ IMOs to release.
                            if (m_SCICDDIMOList[0].sResourceName.Equals("MSTOF_1") || m_SCICDDIMOList[0].sResourceName.Equals("MSQTOF_1")) {
                                m_SCICDDIMOList.RemoveAt(0);
                                continue;
                            }

                            // sysUtil.ReleaseIMO runs first, then the COM wrapper is fully
                            // released if the object is a COM object, and finally the field is set
                            // to null.
                            sysUtil.ReleaseIMO(m_SCICDDIMOList[0].chemDataAccess);
                            if (System.Runtime.InteropServices.Marshal.IsComObject(m_SCICDDIMOList[0].chemDataAccess))
                                System.Runtime.InteropServices.Marshal.FinalReleaseComObject(m_SCICDDIMOList[0].chemDataAccess);
                            m_SCICDDIMOList[0].chemDataAccess = null;
                            // If ReleaseIMO throws, the head entry stays in the list and the
                            // exception leaves ShutDown, so the remaining entries are not
                            // released.
                            m_SCICDDIMOList.RemoveAt(0);
                        }

                        m_SCICDDIMOList.Clear();
                    }

                }
            }
            catch (Exception e) {
                Trace.TracePrint(TraceLevel.FUNC_INTERFACE, "AgtVoyAcgEngCore::ShutDown", e.Message);
                throw;
            }
            finally {
                Trace.Exit(TraceLevel.FUNC_INTERFACE, "AgtVoyAcgEngCore::ShutDown");
            }
        }

        #endregion
    }
}
