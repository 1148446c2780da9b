/*
 * Receives opcode-driven requests and hands each one to a single control object, which the
 * constructor builds together with the log handler it shares. DoOperation is the main entry point.
 * It runs calls one at a time under a lock and refuses to run once the devices are marked not
 * alive. It then asks the control object to enable the named resource and switches on the opcode.
 * Each case unpacks the loosely typed ref parameters, calls the matching control method and writes
 * any result back into those parameters. The remaining public methods forward straight to the
 * control object without taking that lock.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Activation;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Agilent.RapidControl.DataInterfaces;
using Agilent.MassSpectrometry.LCMSAcquisition.BralaLix;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;
using Agilent.MassSpectrometry.LCMSAcquisition.DalvoZo;
using Agilent.MassSpectrometry.LCMSAcquisition.PelriBex;
using SyvaTiaControl = Agilent.MassSpectrometry.LCMSAcquisition.LanvoLin.TallalorVoyControl;

namespace Agilent.MassSpectrometry.LCMSAcquisition.LanvoLin
{
    public class OpcodeParser : IOpcodeParser
    {
        /// <summary>
        /// The one control object that every opcode and getter is routed to; created in the
        /// constructor and shared by all calls on this instance.
        /// </summary>
        protected SyvaTiaControl m_SyvaTiaControl = null;
        protected LogHandler m_LogHandler = null;
        /// <summary>
        /// Holds whatever param1 carried on the last LI_DOWNLOAD_METHOD call;
        /// GetSetPointIMOForTesting hands it back.
        /// </summary>
        protected object m_SetpointIMO = null;
        /// <summary>
        /// Monitor target that serialises DoOperation calls on this instance; the getters do not
        /// use it.
        /// </summary>
        protected object m_lockDoOperationObject = new object();
        /// <summary>
        /// Set true only after both helpers are built in the constructor and cleared by
        /// LI_TERMINATE; DoOperation throws while it is false.
        /// </summary>
        protected bool m_devicesAreAlive = false;

        /// <summary>
        /// Named mutex created without initial ownership; because it has a name, any process
        /// opening the same name shares the same kernel object.
        /// </summary>
        private static Mutex m_tx = new Mutex(false, "RunsMutex");
        /// <summary>
        /// Static value copied into each DoOperation call and written to the log as its debug
        /// number.
        /// </summary>
        private static int debugNum = 0;
        /// <summary>
        /// The log handler must be created before the control object because it is passed to the
        /// control object's constructor. Any exception is traced and rethrown, so no instance is
        /// returned.
        /// </summary>
        public OpcodeParser()
        {
            try
            {
                TraceMe.TR_SET_MODULE("LI");
                TraceMe.Entry(TraceMe.TR_INITIALIZATION, "OpcodeParser::OpcodeParser");
                m_LogHandler = new LogHandler();
                m_SyvaTiaControl = new SyvaTiaControl(m_LogHandler);
                m_devicesAreAlive = true;
            }
            catch (System.Exception ex)
            {
                m_LogHandler.Trace("There is an exception catched in OpcodeParser.\n");
                m_LogHandler.Trace(ex.Message);
                TraceMe.TracePrint(TraceMe.TR_ERROR, "OpcodeParser::OpcodeParser", ex.Message);
                throw;
            }
            finally
            {
                // Runs in finally so the exit trace pairs with the entry trace even when
                // construction throws.
                TraceMe.Exit(TraceMe.TR_INITIALIZATION, "OpcodeParser::OpcodeParser");
            }
        }

        /// <summary>
        /// Returns the control object's outgoing event object; no lock is taken, so this can run
        /// concurrently with DoOperation.
        /// </summary>
        public OutGoingEvent GetOutGoingEventObj()
        {
            TraceMe.Entry(TraceMe.TR_INITIALIZATION, "OpcodeParser::OpcodeParser");
            OutGoingEvent outGoingEvent = m_SyvaTiaControl.GetOutGoingEventObj();

            return outGoingEvent;
        }
        /// <summary>
        /// Forwards to the control object for the current injection info, outside the DoOperation
        /// lock.
        /// </summary>
        public IRCInjectionInfo GetInjectionInfo()
        {
            return m_SyvaTiaControl.GetCurrInjectionInfo();
        }

        /// <summary>
        /// Forwards the control object's collected trace strings, outside the DoOperation lock.
        /// </summary>
        public List<string> GetTraceInfoStringCollection()
        {
            return m_SyvaTiaControl.GetTraceInfoStringCollection();
        }

        /// <summary>
        /// This is a hacking helper method for testing proporse.  It should be temporary only.
        /// </summary>
        /// <param name="obj">The real setpoint IMO.</param>
        public void GetSetPointIMOForTesting(ref object obj)
        {
            obj = m_SetpointIMO;
        }

        /// <summary>
        /// Returns the control object's state handler, outside the DoOperation lock.
        /// </summary>
        public StateHandler GetStateHandler()
        {
            return m_SyvaTiaControl.GetStateHandler();
        }

        /// <summary>
        /// Dispatches one opcode for the named resource. Inputs arrive in the ref parameters, and
        /// several opcodes write their results back into them. Returns 0 on success; failures are
        /// never reported through the return value but rethrown as exceptions after tracing.
        /// </summary>
        public int DoOperation(string resourceName, CommonEnum.OpCode opcode, ref object param1, ref object param2, ref object param3, ref object param4)
        {
            // Snapshot of the static debug number taken before the lock, so every log line for
            // this call shows the same value.
            int debugCounter = debugNum;

            int retVal = 0;

            try
            {
                TraceMe.Entry(TraceMe.TR_INITIALIZATION, "OpcodeParser::DoOperation");
                // The lock object is copied to a local so that the exact object entered is the one
                // released in the finally block.
                object loc = m_lockDoOperationObject;
                Monitor.Enter(loc);
                try
                {
                    TraceMe.TracePrint(TraceMe.TR_INITIALIZATION, "OpcodeParser::DoOperation", "Enter critical section.");
                    // Checked inside the lock, so a concurrent LI_TERMINATE cannot slip in between
                    // this check and the dispatch.
                    if (!m_devicesAreAlive)
                        throw new Exception(global::LanvoLin.Properties.Resources.IDS_DEVICES_ARE_NOT_ALIVE);
                    String s = String.Format("Enter critical section: DebugNumber = {0}\n", debugCounter);
                    m_LogHandler.Trace(s);

                    String s1 = String.Format("This Thready ID={0}\n", Thread.CurrentThread.ManagedThreadId);
                    m_LogHandler.Trace(s1);

                    // Called for every opcode before dispatch; only the two WPT resource-property
                    // cases look at the result, and they throw when it is false.
                    bool isDeviceEnabled = m_SyvaTiaControl.EnableDevice(resourceName);

                    String src = String.Format("LI::DoOperation: OpCode = {0}, resourceName = {1}\n", opcode, resourceName);
                    m_LogHandler.Trace(src);
                    TraceMe.TracePrint(TraceMe.TR_ERROR, "OpcodeParser::DoOperation", src);

                    switch (opcode)
                    {
                        case CommonEnum.OpCode.LI_INITIALIZATION:
                            // If param1 is not a List<DeviceObj>, the cast yields null and
                            // initialisation is skipped without error.
                            List<DeviceObj> deviceList = param1 as List<DeviceObj>;
                            if (deviceList != null)
                                m_SyvaTiaControl.DoOperationInit(deviceList);
                            break;
                        case CommonEnum.OpCode.LI_GET_SIGNAL_BUFFER:
                            param1 = m_SyvaTiaControl.DoGetSignalBufferObj();
                            break;
                        case CommonEnum.OpCode.LI_PREPARERUN:
                            // The run type is processed with false before preparing a run and with
                            // true before starting one.
                            m_SyvaTiaControl.ProcessRunType(false);
                            m_SyvaTiaControl.DoOperationPrepareRun(param1);
                            break;
                        case CommonEnum.OpCode.LI_STARTRUN:
                            m_SyvaTiaControl.ProcessRunType(true);
                            m_SyvaTiaControl.DoOperationStartRun();
                            break;
                        case CommonEnum.OpCode.LI_STARTRUN_WITH_INJECTION_INFO:
                            // Expects an IRCInjectionInfo in param1 and a boxed bool in param2. A
                            // null info or an empty Injectors array throws while this trace string
                            // is built, before the control object is called.
                            IRCInjectionInfo injectionInfo = param1 as IRCInjectionInfo;
                            bool performPretreatment = (bool)param2;
                            int len = injectionInfo.Injectors.Length;
                            src = String.Format("LI::DoOperation:InjectorInfo = length {0}, position {1}, volumn {2} performPretreatment {3}\n", len, injectionInfo.Injectors[0].Injection.InjectionVial, injectionInfo.Injectors[0].Injection.InjectionVolume, performPretreatment);
                            TraceMe.TracePrint(TraceMe.TR_ERROR, "OpcodeParser::DoOperation", src);

                            // A volume of -1 marks "not specified". For example, volume 5 sets
                            // VolumeSpecified true and -1 sets it false. The same rule is applied
                            // to NextInjection when one is present.
                            for (int i = 0, j = injectionInfo.Injectors.Length; i < j; i++)
                            {
                                if (injectionInfo.Injectors[i].Injection.InjectionVolume == -1)
                                {
                                    injectionInfo.Injectors[i].Injection.VolumeSpecified = false;
                                }
                                else
                                {
                                    injectionInfo.Injectors[i].Injection.VolumeSpecified = true;
                                }

                                if (injectionInfo.Injectors[i].NextInjection != null)
                                {
                                    if (injectionInfo.Injectors[i].NextInjection.InjectionVolume == -1)
                                    {
                                        injectionInfo.Injectors[i].NextInjection.VolumeSpecified = false;
                                    }
                                    else
                                    {
                                        injectionInfo.Injectors[i].NextInjection.VolumeSpecified = true;
                                    }
                                }

                            }
                            // The logged text is the string built before the loop, so it describes
                            // only the first injector.
                            m_LogHandler.Trace(src);
                            m_SyvaTiaControl.DoOperationSetInjectionInfo(injectionInfo, performPretreatment);
                            break;
                        case CommonEnum.OpCode.LI_DOWNLOAD_METHOD:
                            string s4 = String.Format("About to call DownloadMethod: DebugNumber = {0}\n", debugCounter);
                            m_LogHandler.Trace(s4);

                            // Stored before the download call, so the object is kept even if
                            // DownloadMethod throws.
                            m_SetpointIMO = param1;
                            m_SyvaTiaControl.DownloadMethod(param1, param2);
                            break;
                        case CommonEnum.OpCode.LI_UPLOAD_METHOD:
                            // param1 is passed by ref so the uploaded method is returned to the
                            // caller through it.
                            m_SyvaTiaControl.UploadMethod(ref param1, param2);
                            break;
                        case CommonEnum.OpCode.LI_DOWNLOAD_PRETREATMENT:
                            // A non-string param1 becomes null and is passed on as null.
                            string strPretreatment = param1 as string;
                            m_SyvaTiaControl.DownloadPretreatment(strPretreatment);
                            break;
                        case CommonEnum.OpCode.LI_UPLOAD_PRETREATMENT:
                            strPretreatment = m_SyvaTiaControl.UploadPretreatment();
                            param1 = strPretreatment;
                            break;
                        case CommonEnum.OpCode.LI_SET_DATA_FILE_PATH:
                            // A direct cast, unlike the other cases: a non-string param1 throws
                            // InvalidCastException here, while null passes through.
                            String s3 = (String)param1;

                            m_SyvaTiaControl.DoSetDataFilePath(s3);
                            src = String.Format("LI::DoOperation: DataPath = {0}\n", s3);
                            m_LogHandler.Trace(src);
                            TraceMe.TracePrint(TraceMe.TR_ERROR, "OpcodeParser::DoOperation", src);
                            break;
                        // STOP and LI_ABORT share the same abort path.
                        case CommonEnum.OpCode.STOP:
                        case CommonEnum.OpCode.LI_ABORT:
                            m_SyvaTiaControl.AbortRun();
                            break;
                        case CommonEnum.OpCode.LI_DIRECT_CONTROL:
                            string strDirectControl = param1 as string;
                            m_SyvaTiaControl.DoDirectControl(strDirectControl);
                            break;
                        // The request string is read from param1 and the response is returned in
                        // param2.
                        case CommonEnum.OpCode.LI_REQUEST_RESPONSE:
                            string reqStr = param1 as string;
                            string respStr = null;
                            respStr = m_SyvaTiaControl.DoRequestResponse(reqStr);
                            param2 = respStr;
                            break;
                        case CommonEnum.OpCode.LI_GET_INSTRUMENT_STATUS:
                            string strStatus = null;
                            strStatus = m_SyvaTiaControl.GetDeviceStatus();
                            param1 = strStatus;
                            break;
                        case CommonEnum.OpCode.LI_PRESEQUENCE:
                            m_SyvaTiaControl.DoPresequence();
                            break;
                        case CommonEnum.OpCode.LI_POSTSEQUENCE:
                            m_SyvaTiaControl.DoPostsequence();
                            break;
                        // After Terminate the flag is cleared, so every later DoOperation call
                        // throws at the alive check.
                        case CommonEnum.OpCode.LI_TERMINATE:
                            m_SyvaTiaControl.Terminate();
                            m_devicesAreAlive = false;
                            break;
                        case CommonEnum.OpCode.LI_DO_RUN_PARAMETER:
                            SortedList<string, string> paramNameValueCol = param1 as SortedList<string, string>;
                            // Both param1 and param3 must be non-empty SortedList<string, string>;
                            // null, a wrong type or an empty list all raise ArgumentNullException.
                            // param2 is cast with no check.
                            if (null == paramNameValueCol || paramNameValueCol.Count <= 0) throw new ArgumentNullException("runParam");
                            SortedList<string, string> systemInfo = param2 as SortedList<string, string>;
                            SortedList<string, string> additionalSampleInfo = param3 as SortedList<string, string>;
                            if (null == additionalSampleInfo || additionalSampleInfo.Count <= 0) throw new ArgumentNullException("additionalSampleInfo");
                            m_SyvaTiaControl.DoRunParameter(paramNameValueCol, systemInfo, additionalSampleInfo);
                            break;
                        case CommonEnum.OpCode.LI_GET_RESOURCE_PROPERTIES:
                            string source = param1 as string;
                            string[] resPropertyNameArray = param2 as string[];
                            string resPropertyNameValueXmlString;
                            // The source comes from param1 and the property names from param2; the
                            // XML result is returned in param3.
                            m_SyvaTiaControl.GetResourceProperties(source, resPropertyNameArray, out resPropertyNameValueXmlString);
                            param3 = resPropertyNameValueXmlString;
                            break;
                        case CommonEnum.OpCode.LI_GET_DEVICE_ACTUALITEMS:
                            string actualItems = String.Empty;
                            // The item list produced by the control object is returned in param1.
                            m_SyvaTiaControl.DoGetActualItems(out actualItems);
                            param1 = actualItems;
                            break;
                        case CommonEnum.OpCode.LI_GET_DEVICE_ACTUALVALUES:
                            string[] actualValues = null;
                            string[] actualItemNames = param1 as string[];
                            // Item names come from param1 and the matching values are returned in
                            // param2.
                            m_SyvaTiaControl.DoGetActualValues(actualItemNames, out actualValues);
                            param2 = actualValues;
                            break;
                        case CommonEnum.OpCode.LI_WPT_GET_DEVICE_RESOURCE_PROPERTY:
                            // Refuses the request when EnableDevice reported the resource as
                            // unavailable, and names the resource in the message.
                            if (isDeviceEnabled == false)
                            {
                                throw new Exception(String.Format(global::LanvoLin.Properties.Resources.IDS_DEVICE_ID_UNAVAILABLE, resourceName));
                            }
                            string itemStr = param1 as string;
                            string[] names = param2 as string[];
                            object[] retArray;
                            // The names array is passed by ref and may be replaced, so it is
                            // written back to param2; the values go out in param3.
                            m_SyvaTiaControl.DoGetDeviceResourceProperty(itemStr,ref names,out retArray);
                            param2 = names;
                            param3 = retArray;
                            break;
                        case CommonEnum.OpCode.LI_WPT_SET_DEVICE_RESOURCE_PROPERTY:
                            // Same availability check as the get case. Here param1 is the item,
                            // param2 the names and param3 the values, and nothing is returned.
                            if (isDeviceEnabled == false)
                            {
                                throw new Exception(String.Format(global::LanvoLin.Properties.Resources.IDS_DEVICE_ID_UNAVAILABLE, resourceName));
                            }
                            string ItemStr = param1 as string;
                            string[] nams = param2 as string[];
                            object[] keyVals = param3 as object[];
                            m_SyvaTiaControl.DoSetDeviceResourceProperty(ItemStr, nams, keyVals);
                            break;
                        case CommonEnum.OpCode.LI_GET_COMBINEDINSTRUMENT_STATUS:
                            // The combined status is returned in param1.
                            param1 = m_SyvaTiaControl.GetCombinedInstrumentStatus();
                            break;
                        default:
                            // Any opcode without a case is traced and rejected with an exception,
                            // so the enable-bit reset below is skipped.
                            String strErrMsg = String.Format(global::LanvoLin.Properties.Resources.IDS_INVALID_OPCODE, opcode);
                            TraceMe.TracePrint(TraceMe.TR_ERROR, "OpcodeParser::DoOperation", strErrMsg);
                            throw new Exception(strErrMsg);

                    }

                    // Only reached when the case did not throw; an exception in any case skips
                    // both enable-bit calls.
                    m_SyvaTiaControl.SetControlIFEnableBits(-1, true);
                    m_SyvaTiaControl.SetUnifiedControlIFEnableBits(-1, true);
                    m_LogHandler.Trace("About to leave critical section\n");
                }
                finally
                {
                    // Releases the lock on every path out of the inner block, including
                    // exceptions.
                    Monitor.Exit(loc);
                }
                TraceMe.TracePrint(TraceMe.TR_INITIALIZATION, "OpcodeParser::DoOperation", "Leave critical section.");
                retVal = 0;
            }
            catch (System.Exception ex)
            {
                // Logs and rethrows with a bare throw, which keeps the original stack trace for
                // the caller.
                TraceMe.TracePrint(TraceMe.TR_ERROR, "OpcodeParser::DoOperation", ex.Message);
                m_LogHandler.Trace(ex.Message);
                throw;
            }
            finally
            {
                // The exit trace runs whether the call succeeded or threw.
                TraceMe.Exit(TraceMe.TR_INITIALIZATION, "OpcodeParser::DoOperation");
            }

            return retVal;
        }
    }
}
