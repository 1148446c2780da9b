/*
 * Coordinates a set of device wrappers for acquisition runs. SetDeviceObject sorts the supplied
 * DeviceObj entries into a unified (LC multi-channel) list and a single-control list of LC
 * single-channel and SCIC devices. Most public operations then fan out over both lists, filtered
 * by 32-bit enable masks, one bit per list position. When a run is prepared, copies of the masks
 * are frozen and a worker thread starts. The worker brings devices online, waits under a timer for
 * initialization and injection readiness, downloads per-module methods, waits for a start request
 * and an equilibration period, then starts the run by run type, while a monitor thread raises an
 * event once it has started.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml;
using Agilent.MassSpectrometry.LCMSAcquisition.BralaLix;
using Agilent.MassSpectrometry.LCMSAcquisition.SelleDor;
using Agilent.MassSpectrometry.LCMSAcquisition.PelriBex;
using Agilent.MassSpectrometry.LCMSAcquisition.DalvoZo;
using Agilent.MassSpectrometry.LCMSAcquisition.BravaTro;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;
using Agilent.MassSpectrometry.LCMSAcquisition.SCICDeviceImageConfig;
using Agilent.MSAcquisition.SampleInfoRW;
using Agilent.RapidControl.Types;
using Agilent.RapidControl.ConfigInterfaces;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.KeyValueInterfaces;
using Agilent.RapidControl.ProcessInterfaces;
using System.Diagnostics;
using Agilent.MassSpectrometry.Acquisition;
using Agilent.MassSpectrometry.LCMSAcquisition.Worklist.Extensions;
using System.Timers;
using System.Threading;
using System.Globalization;
using Properties = global::LanvoLin.Properties;

namespace Agilent.MassSpectrometry.LCMSAcquisition.LanvoLin
{
    /// <summary>
    /// Instance fields belong to each object, but the run flags and the two timeouts are static, so
    /// every instance of this class shares one set of run flags and timeouts.
    /// </summary>
    public class TallalorVoyControl : ITallalorVoyControl
    {
        /// <summary>
        /// Gets the column mgr.
        /// </summary>
        internal IDeviceColumnManager ColumnManager
        {
            get
            {
                // The manager is created and initialized on first access and the same instance is
                // returned on every later access. OverrideSampleExtentions is its reader in this
                // class.
                if (m_columnManager != null)
                {
                    return m_columnManager;
                }
                m_columnManager = new DeviceColumnManager();
                m_columnManager.Initialize();
                return m_columnManager;
            }
        }
        #region Member variables
        /// <summary>
        /// Run type codes. DoRunParameter stores the parsed RunType value in m_CurrRunType, and
        /// DoAutoStartRun and ProcessRunType branch on it. Standard (0) and LC-only (3) both go
        /// through injection; a value outside 0 to 3 matches no branch in either method.
        /// </summary>
        protected const int ManualRun = 1;
        protected const int StandardRun = 0;
        protected const int ExternalRun = 2;
        protected const int LCOnlyRun = 3;
        /// <summary>
        /// Keys looked up in the run parameter list passed to DoRunParameter. Matching uses string
        /// equality, so the key text must match exactly, including case and the "(min)" suffix.
        /// </summary>
        protected const string ReadyTimeOutStr = "ReadyTimeOut";
        protected const string RunTypeStr = "RunType";
        protected const string EquilibTimeStr = "Equilib Time (min)";
        /// <summary>
        /// Trace levels passed to TraceMe: TraceSetGeneral for most progress and error prints,
        /// TraceSetDetail in the state text and sample extension helpers, and TraceSetVerbose only
        /// for the device status output.
        /// </summary>
        private const int TraceSetGeneral = 1;
        private const int TraceSetDetail = 3;
        private const int TraceSetVerbose = 9;

        /// <summary>
        /// Kept by SetDeviceObject; EnableDevice walks this list to turn a resource name into a bit
        /// index.
        /// </summary>
        protected List<DeviceObj> m_deviceObjList;
        /// <summary>
        /// Single-control wrappers in creation order. Each wrapper receives the list count at
        /// creation as its index, so its position here is also its bit in m_ControlIFEnableBits and
        /// m_RunControlIFEnableBits.
        /// </summary>
        protected List<SingleControlDevice> m_ControlDeviceList = new List<SingleControlDevice>();
        /// <summary>
        /// Unified wrappers in creation order; position i here corresponds to bit i of the two
        /// unified masks.
        /// </summary>
        protected List<UnifiedSingleControlDevice> m_UnifiedControlDeviceList = new List<UnifiedSingleControlDevice>();
        protected StateHandler m_StateHandler;
        protected LogHandler m_LogHandler;
        /// <summary>
        /// Bit i enables m_ControlDeviceList[i] for operations outside the run worker. All bits are
        /// set by default, so every device is enabled until EnableDevice or ProcessRunType narrows
        /// the set.
        /// </summary>
        protected uint m_ControlIFEnableBits = 0xffffffff;
        protected uint m_UnifiedControlIFEnableBits = 0xffffffff;
        /// <summary>
        /// Run copies of the two masks, taken in DoOperationPrepareRun. The ForRun checks read
        /// these copies, so mask changes made while a run is in progress do not change which
        /// devices the worker initializes, polls, resets or aborts.
        /// </summary>
        protected uint m_RunControlIFEnableBits = 0xffffffff;
        protected uint m_RunUnifiedControlIFEnableBits = 0xffffffff;
        /// <summary>
        /// Set by DoOperationSetInjectionInfo. It chooses the pretreatment injection path in
        /// DoAutoStartRun and decides whether RunThreadFunc downloads pretreatments.
        /// </summary>
        protected bool m_PerformPretreatment = false;
        protected IRCInjectionInfo m_InjectionInfo = null;
        protected IModuleTracesProc m_ModuleTracesProc = null;
        protected InComingEvent m_IncomingEvent = null;
        /// <summary>
        /// Cleared by RunTimer_Elapsed to end the current wait loop in RunThreadFunc; the worker
        /// sets it back to true before each wait.
        /// </summary>
        protected bool m_Wait = true;
        /// <summary>
        /// Timeouts in milliseconds; 600000 ms is 10 minutes. They are static, so a value set
        /// through DoRunParameter on any instance is seen by all instances.
        /// </summary>
        protected static int m_ReadyTimeOut = 600000;
        protected static int m_InjectionTimeOut = 600000;
        /// <summary>
        /// Static flags shared by the caller's thread, the run worker and the monitor thread. The
        /// worker and monitor read them in loops that sleep 100 ms between checks, so a change is
        /// noticed at the next check, not at once.
        /// </summary>
        protected static bool m_RequestStartRun = false;
        protected static bool m_AutoRunMode = true;
        protected static bool m_RunThreadRunning = false;
        protected static bool m_DeviceHasStartTheRun = false;
        protected static bool m_KillRunThread = false;
        protected object m_lockDeviceHasStartTheRunObject = new Object();
        protected List<String> m_RunPriorityList = new List<string>();
        /// <summary>
        /// Created with the ready timeout in effect when the instance is constructed. RunThreadFunc
        /// reloads the interval from m_ReadyTimeOut at the start of each run, and expiry is handled
        /// by RunTimer_Elapsed.
        /// </summary>
        private System.Timers.Timer m_RunTimer = new System.Timers.Timer(m_ReadyTimeOut);
        /// <summary>
        /// Set by DoSetDataFilePath. It is passed to the LC data writer's Open when a run starts,
        /// and to the trace processor and SCIC devices when set.
        /// </summary>
        protected string m_DataFilePath = null;
        protected OutGoingEvent m_ListenOutGointEvent = null;
        /// <summary>
        /// Used by IsDirectControlStrFromDriver to decide whether a direct control string goes to a
        /// device's DoDirectControl or to its script handler.
        /// </summary>
        protected DeviceImageConfigXMLParser m_DoDirectControlParser = new DeviceImageConfigXMLParser();
        /// <summary>
        /// Shared with every device wrapper created in SetDeviceObject. GetResourceProperties
        /// clears it, lets the enabled devices fill it, and then reads its XML.
        /// </summary>
        protected TallalorVoyPlateInfoXMLHelper m_resourceXMLHelper = new TallalorVoyPlateInfoXMLHelper();
        /// <summary>
        /// Collects actual items under each device's resource name in DoGetActualItems before being
        /// serialized to XML.
        /// </summary>
        protected TallalorVoyActualInfoXMLHelper m_actualXMLHelper = new TallalorVoyActualInfoXMLHelper();
        /// <summary>
        /// Set by RunTimer_Elapsed. After a wait loop in RunThreadFunc ends, true means the timer
        /// fired during that wait.
        /// </summary>
        protected bool m_TimeOut = false;
        /// <summary>
        /// Equilibration wait in milliseconds, derived from minutes in DoRunParameter. Zero means
        /// RunThreadFunc starts the run as soon as the start request arrives.
        /// </summary>
        protected int m_EquilibTime = 0;
        protected int m_CurrRunType = 0;
        /// <summary>
        /// Shared LC data writer. It is handed to the trace processor and opened on the data file
        /// path when the run starts, written by SCIC devices in SaveSCICData, and closed there.
        /// </summary>
        protected ILCDataWriter m_Lcwriter = null;
        /// <summary>
        /// Method set for the prepared run. RunThreadFunc downloads its module methods and
        /// pretreatments to devices matched by name.
        /// </summary>
        protected InstrumentMethod m_currentMethodForRun = null;
        /// <summary>
        /// Kept from DoRunParameter and forwarded with the injection info to enabled single-control
        /// devices in DoOperationSetInjectionInfo.
        /// </summary>
        protected SortedList<String, String> m_MSParam = null;
        protected SortedList<String, String> m_additionalSampleInfo = null;
        private IDeviceColumnManager m_columnManager;
        #endregion

        public TallalorVoyControl(LogHandler logHandler)
        {
            try
            {
                TraceMe.Entry(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl.TallalorVoyControl");
                // The run priority list is read first. If its file cannot be loaded, the exception
                // reaches the catch below and construction fails.
                LoadRunPriorityList();
                m_StateHandler = new StateHandler(logHandler);
                // The incoming event object is built from the state handler and the trace
                // processor's outgoing handler, so both must be created before it.
                m_ModuleTracesProc = new ModuleTracesProc();
                OutgoingEvent EventTracesProc = m_ModuleTracesProc.GetOutgointEventHandler();
                m_IncomingEvent = new InComingEvent(m_StateHandler, EventTracesProc);
                m_Lcwriter = new LCDataWriter();
                m_LogHandler = logHandler;

                if (m_StateHandler == null)
                {
                    throw (new Exception(global::LanvoLin.Properties.Resources.IDS_NULL_STATE_HANDLER));
                }
                if (m_LogHandler == null)
                {
                    throw (new Exception(global::LanvoLin.Properties.Resources.IDS_NULL_LOG_HANDLER));
                }
                if (m_ModuleTracesProc == null)
                {
                    throw (new Exception(global::LanvoLin.Properties.Resources.IDS_NULL_MODULE_TRACE));
                }
                if (m_IncomingEvent == null)
                {
                    throw (new Exception(global::LanvoLin.Properties.Resources.IDS_NULL_INCOMING_EVENT));
                }
                // Run state changes are routed to OnRunStateChange, and the state handler's save
                // request to SaveSCICData. Timer expiry goes to RunTimer_Elapsed, and the timer
                // stays off until RunThreadFunc enables it.
                m_ListenOutGointEvent = m_StateHandler.GetOutGoingEventObj();
                m_ListenOutGointEvent.FireRunStateChanged += OnRunStateChange;
                m_StateHandler.FireTimeToSaveSCICData += SaveSCICData;
                m_RunTimer.Elapsed += RunTimer_Elapsed;
                m_RunTimer.Enabled = false;
            }
            catch (Exception ex)
            {
                // The log handler passed in is used here because m_LogHandler is not yet assigned
                // if the failure came from an earlier step. The exception is then rethrown to the
                // caller.
                TraceMe.TraceException(TraceSetGeneral, "TallalorVoyControl.TallalorVoyControl", ex);
                logHandler.Trace("There is an exception catched in constructor of TallalorVoyControl.\n");
                logHandler.Trace(ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl.TallalorVoyControl");
            }
        }

        public List<String> GetTraceInfoStringCollection()
        {
            return m_ModuleTracesProc.GetTraceInfoStringCollection();
        }

        public OutGoingEvent GetOutGoingEventObj()
        {
            try
            {
                TraceMe.Entry(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::GetOutGoingEventObj");
                // Returns the same outgoing event object the constructor subscribed to, so
                // handlers the caller adds share it with OnRunStateChange.
                OutGoingEvent pOutEvent = m_StateHandler.GetOutGoingEventObj();
                return pOutEvent;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceSetGeneral, "TallalorVoyControl::GetOutGoingEventObj", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::GetOutGoingEventObj");
            }
        }

        public StateHandler GetStateHandler()
        {
            return m_StateHandler;
        }

        public void OnRunStateChange(CommonEnum.DeviceRunStates runState)
        {
            try
            {
                TraceMe.Entry(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::OnRunStateChange(CommonEnum.DeviceRunStates runState)");
                // Only the DeviceRunning state is acted on: it is logged and the trace processor
                // is told the run has started. Every other state only produces the entry and exit
                // traces.
                if (runState == CommonEnum.DeviceRunStates.DeviceRunning)
                {
                    String strPrint = String.Format("RunStart, inform SBS to reset the run start bar\n");
                    m_LogHandler.Trace(strPrint);
                    TraceMe.TracePrint(TraceSetGeneral, "TallalorVoyControl::OnRunStateChange", strPrint);
                    if (runState == CommonEnum.DeviceRunStates.DeviceRunning)
                    {
                        m_ModuleTracesProc.SetSBSRunHasStarted();
                    }
                }
            }
            catch (Exception ex)
            {
                m_LogHandler.Trace("There is an exception catched in OnRunStateChange.\n");
                m_LogHandler.Trace(ex.Message);
                TraceMe.TracePrint(TraceSetGeneral, "TallalorVoyControl::OnRunStateChange",
                                ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::OnRunStateChange(CommonEnum.DeviceRunStates runState)");
            }
        } // End-of-OnRunStateChange

        public Boolean EnableDevice(String resourceName)
        {
            try
            {
                TraceMe.Entry(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::EnableDevice(string resourceName)");

                // An empty name enables every device in both masks. resourceName must not be null,
                // because Equals is called on it.
                if (resourceName.Equals(""))
                {
                    SetUnifiedControlIFEnableBits(-1, true);
                    SetControlIFEnableBits(-1, true);
                }
                else
                {
                    // Separate counters give each entry's position among entries of its own kind.
                    // That position is the bit index, matching the list positions built by
                    // SetDeviceObject when both select the same entries. Example: entries [unified
                    // U, single S1, single S2] and name S2 give single index 1, so
                    // m_ControlIFEnableBits becomes 0x2 and m_UnifiedControlIFEnableBits stays 0.
                    int indexByATypeForUnified = -1;
                    int indexByATypeForSingle = -1;
                    int deviceObjListCount = m_deviceObjList.Count;
                    // A named call first clears both masks, so only the matched device is left
                    // enabled. If no entry matches, every device stays disabled and false is
                    // returned.
                    SetUnifiedControlIFEnableBits(-1, false);
                    SetControlIFEnableBits(-1, false);

                    for (int i = 0; i < deviceObjListCount; i++)
                    {
                        if (m_deviceObjList[i].UnifiedControlIF != null) //LC multi-channel plugin
                        {
                            indexByATypeForUnified += 1;
                            if (!m_deviceObjList[i].sResourceName.Equals(resourceName))
                            {
                                continue; //if not target resource continue for
                            }
                            SetUnifiedControlIFEnableBits(indexByATypeForUnified, true);
                            return true;
                        }
                        else if (m_deviceObjList[i].ConfigIF != null || m_deviceObjList[i].IChemDastaAccess != null) //LC single-channel plugin and SCIC
                        {
                            indexByATypeForSingle += 1;
                            if (m_deviceObjList[i].sResourceName.Equals(resourceName))
                            {
                                SetControlIFEnableBits(indexByATypeForSingle, true);
                                return true;
                            }
                        }
                    } //End-of-for
                } //End-of-if
                return false;
            }
            catch (Exception ex)
            {
                m_LogHandler.Trace("There is an exception catched in EnableDevice.\n");
                m_LogHandler.Trace(ex.Message);
                TraceMe.TracePrint(TraceSetGeneral, "TallalorVoyControl::EnableDevice",
                                ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::EnableDevice(string resourceName)");
            }
        }

        public void SetDeviceObject(List<DeviceObj> deviceObjList)
        {
            try
            {
                TraceMe.Entry(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::SetDeviceObject(List<DeviceObj> deviceObjList)");

                // The list reference is kept for EnableDevice. New wrappers are appended to the
                // existing lists, which this method does not clear, and each gets the current list
                // count as its index.
                m_deviceObjList = deviceObjList;
                int deviceListCounts = m_deviceObjList.Count;
                for (int i = 0; i < deviceListCounts; i++)
                {
                    Boolean hasPrePostSequenceFeature = false;
                    // The DeviceObj itself is tested for IRCConfigOptions. When it does not
                    // implement that interface, the pre/post sequence feature is passed as false.
                    IRCConfigOptions ircConfigOptions = m_deviceObjList[i] as IRCConfigOptions;
                    if (ircConfigOptions != null)
                    {
                        hasPrePostSequenceFeature = ircConfigOptions.WantPrePostSequencePhases;
                    }

                    // An entry with a unified control interface always goes to the unified list,
                    // whatever its other interfaces. The state handler is told one more unified
                    // device exists.
                    if (m_deviceObjList[i].UnifiedControlIF != null) //LC multi-channel plugin
                    {
                        UnifiedSingleControlDevice unifiedSingleControlDevice = new UnifiedSingleControlDevice(m_deviceObjList[i].sResourceName, m_StateHandler, m_LogHandler,
                            m_resourceXMLHelper, m_UnifiedControlDeviceList.Count, 
                            m_deviceObjList[i].UnifiedControlIF, m_deviceObjList[i].ProcessIF,
                            hasPrePostSequenceFeature);
                        m_UnifiedControlDeviceList.Add(unifiedSingleControlDevice);
                        m_StateHandler.AddUnifiedDevice();
                    } //End-of-if LC multi-channel plugin
                    else //Process LC single-channel plugin or SCIC
                    {
                        // An RC device is added only when it exposes a single control interface.
                        // An RC device without one, and an entry that is neither RC nor SCIC, is
                        // skipped and not counted.
                        Boolean isRCDevice = m_deviceObjList[i].IsRCDevice;
                        SingleControlDevice singleControlDevice = null;
                        if (isRCDevice)
                        {
                            if (m_deviceObjList[i].ControlIF != null) //LC single-channel plugin
                            {
                                singleControlDevice = new SingleControlDevice(m_deviceObjList[i].sResourceName, m_StateHandler, m_LogHandler,
                                    m_resourceXMLHelper, m_ControlDeviceList.Count,
                                    m_deviceObjList[i].ControlIF, m_deviceObjList[i].ProcessIF,
                                    hasPrePostSequenceFeature);
                                singleControlDevice.ISMSDevice = m_deviceObjList[i].ISMSDevice;
                            }
                        } //End-of-LC single-channel plugin
                        else if (m_deviceObjList[i].IChemDastaAccess != null) //SCIC
                        {
                            // SCIC wrappers share the trace processor's signal buffer and start as
                            // not acquiring in the state handler's raw data list. Their driver
                            // name is the type ID and the order number joined by an underscore.
                            singleControlDevice = new SCICControlDevice(m_deviceObjList[i].sResourceName, m_StateHandler, m_LogHandler, m_resourceXMLHelper,
                                m_ControlDeviceList.Count,
                                m_deviceObjList[i].IChemDastaAccess, m_deviceObjList[i].ProcessIF,
                                hasPrePostSequenceFeature);
                            SCICControlDevice scicControlDevice = singleControlDevice as SCICControlDevice;
                            scicControlDevice.SetSignalBufferService(m_ModuleTracesProc.GetSignalBufferObj());
                            m_StateHandler.SetupSCICRawDataStateList(m_deviceObjList[i].sResourceName, CommonEnum.RawDataStates.RawNotAcquiring);
                            singleControlDevice.ISMSDevice = m_deviceObjList[i].ISMSDevice;
                            scicControlDevice.DriverKnownName = m_deviceObjList[i].typeID.ToString() + "_" + m_deviceObjList[i].OrderNumber;
                        } //End-of-else process SCIC
                        else
                        {
                            continue;
                        }
                        // Reached for both RC and SCIC wrappers, so the state handler's device
                        // count grows in step with m_ControlDeviceList.
                        m_ControlDeviceList.Add(singleControlDevice);
                        m_StateHandler.AddDevice();
                    } //End-of-else process LC single-channel plugin or SCIC
                }

                // The state handler is initialized only after all devices have been counted into
                // it.
                m_StateHandler.Initialize();
            }
            catch (Exception ex)
            {
                m_LogHandler.Trace("There is an exception catched in SetDeviceObject.\n");
                m_LogHandler.Trace(ex.Message);
                TraceMe.TracePrint(TraceSetGeneral, "TallalorVoyControl::SetDeviceObject",
                                ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::SetDeviceObject(List<DeviceObj> deviceObjList)");
            }
        }
        
        public void Initialize()
        {
            try
            {
                TraceMe.Entry(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::Initialize");
                // Only the first unified device is initialized, and only when bit 0 of the live
                // unified mask is set. Single-control devices are initialized one by one according
                // to their own bits.
                int nDevice = m_UnifiedControlDeviceList.Count;
                if ((nDevice > 0) && (IsUnifiedDeviceEnabled(0)))
                {
                    m_UnifiedControlDeviceList[0].Initialize();
                }
                nDevice = m_ControlDeviceList.Count;
                for (int i = 0; i < nDevice; i++)
                {
                    if (IsDeviceEnabled(i))
                    {
                        m_ControlDeviceList[i].Initialize();
                    }
                }
            }
            catch (Exception ex)
            {
                m_LogHandler.Trace("There is an exception catched in Initialize.\n");
                m_LogHandler.Trace(ex.Message);
                TraceMe.TracePrint(TraceSetGeneral, "TallalorVoyControl::Initialize",
                                ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::Initialize");
            }
        }

        public Object DoGetSignalBufferObj()
        {
            try
            {
                TraceMe.Entry(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::DoGetSignalBufferObj");
                // Returns the trace processor's signal buffer, the same object given to each SCIC
                // wrapper in SetDeviceObject.
                Object objSignalBuffer = m_ModuleTracesProc.GetSignalBufferObj();
                return objSignalBuffer;
            }
            catch (Exception ex)
            {
                m_LogHandler.Trace("There is an exception catched in DoGetSignalBufferObj.\n");
                m_LogHandler.Trace(ex.Message);
                TraceMe.TracePrint(TraceSetGeneral, "TallalorVoyControl::DoGetSignalBufferObj",
                                ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::DoGetSignalBufferObj");
            }
        }

        public void Terminate()
        {
            try
            {
                TraceMe.Entry(TraceProcSets.LCMSAcquisition.LogicalInstrument, "Terminate");

                // The run is aborted first if the worker is active, if the run state is neither
                // not initialized nor aborted, or if raw data is still being acquired.
                // DoOperationPrepareRun rejects a new run on these same busy conditions.
                if ((m_RunThreadRunning) ||
                    (((m_StateHandler.CurrDeviceRunStates != CommonEnum.DeviceRunStates.RunNotInitialized)
                      && (m_StateHandler.CurrDeviceRunStates != CommonEnum.DeviceRunStates.Aborted))
                     || (m_StateHandler.CurrRawDataStates != CommonEnum.RawDataStates.RawNotAcquiring)))
                {
                    AbortRun();
                }
                // Trace processing stops before the devices are terminated. The first unified
                // device and each enabled single-control device are then terminated according to
                // the live masks.
                m_ModuleTracesProc.Terminate();
                int nDevice = m_UnifiedControlDeviceList.Count;

                if ((nDevice > 0) && (IsUnifiedDeviceEnabled(0)))
                {
                    m_UnifiedControlDeviceList[0].Terminate();
                }
                nDevice = m_ControlDeviceList.Count;

                for (int i = 0; i < nDevice; i++)
                {
                    if (IsDeviceEnabled(i))
                    {
                        m_ControlDeviceList[i].Terminate();
                    }
                }

                // Event wiring is removed only after the devices are terminated, so run state
                // changes raised during shutdown still reach OnRunStateChange.
                m_IncomingEvent.UnRegisterEvents();
                m_ListenOutGointEvent.FireRunStateChanged -= OnRunStateChange;
            }
            catch (Exception ex)
            {
                m_LogHandler.Trace("There is an exception catched in Terminate.\n");
                m_LogHandler.Trace(ex.Message);
                TraceMe.TracePrint(TraceSetGeneral, "Terminate", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceProcSets.LCMSAcquisition.LogicalInstrument, "Terminate");
            }
        }

        public void DoOperationInit(List<DeviceObj> deviceObjList)
        {
            try
            {
                TraceMe.Entry(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::DoOperationInit");

                #region Set DeviceObj list and add them into time table
                // Order matters here. SetDeviceObject fills the device lists and initializes the
                // state handler, the trace processor is then set up with the same entries, and
                // Initialize applies the enable masks to the lists just built.
                SetDeviceObject(deviceObjList);
                #endregion

                m_ModuleTracesProc.IInit(deviceObjList);

                Initialize();
            }
            catch (Exception ex)
            {
                m_LogHandler.Trace("There is an exception catched in DoOperationInit.\n");
                m_LogHandler.Trace(ex.Message);
                TraceMe.TracePrint(TraceSetGeneral, "TallalorVoyControl::DoOperationInit", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::DoOperationInit");
            }
        }

        public void DoOperationSetInjectionInfo(IRCInjectionInfo injectionInfo, Boolean performPretreatment)
        {
            TraceMe.Entry(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::DoOperationSetInjectionInfo");
            // Stored for DoAutoStartRun, which chooses between PerformInjection and
            // PerformPretreatInjection by m_PerformPretreatment when it starts the run.
            m_InjectionInfo = injectionInfo;
            m_PerformPretreatment = performPretreatment;

            // Only enabled single-control devices receive the info here, along with the MS
            // parameters and additional sample info last stored by DoRunParameter. Unified devices
            // get it only when an injection is performed.
            int nDevice = m_ControlDeviceList.Count;
            for (int i = 0; i < nDevice; i++)
            {
                if (IsDeviceEnabled(i))
                {
                    m_ControlDeviceList[i].SetInjectioInfo(injectionInfo, m_MSParam, m_additionalSampleInfo);
                }
            }

            TraceMe.Exit(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::DoOperationSetInjectionInfo");
        } //End-of-DoOperationSetInjectionInfo

        public void DoSetDataFilePath(string path)
        {
            try
            {
                TraceMe.Entry(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::DoSetDataFilePath");
                // An empty path raises a log error event and returns, leaving the previous path in
                // place. Any other value, null included, is stored and passed on.
                if (path == "")
                {
                    m_ListenOutGointEvent.OnFireLogErrorEvent("", ELogErrorCodes.LogDataFileNotSpecified, global::LanvoLin.Properties.Resources.IDS_EMPTY_DATA_FILE_PATH, 
                            global::LanvoLin.Properties.Resources.IDS_EMPTY_DATA_FILE_PATH);
                    return;
                }
                m_DataFilePath = path;
                // The path goes to the trace processor and then to each enabled SCIC device.
                m_ModuleTracesProc.SetDataFilePath(m_DataFilePath);
                SetSCICDeviceDataFilePath(path);
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceSetGeneral, "TallalorVoyControl::DoSetDataFilePath",
                                ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::DoSetDataFilePath");
            }
        }

        public void SetSCICDeviceDataFilePath(string path)
        {
            try
            {
                TraceMe.Entry(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::SetSCICDeviceDataFilePath");
                int nDevice = m_ControlDeviceList.Count;
                for (int i = 0; i < nDevice; i++)
                {
                    if (IsDeviceEnabled(i))
                    {
                        // Wrappers that are not SCIC devices are skipped, so only enabled SCIC
                        // devices receive the path.
                        SCICControlDevice scicControlDevice = m_ControlDeviceList[i] as SCICControlDevice;
                        if (scicControlDevice != null)
                        {
                            scicControlDevice.SetDataFilePath(path);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceSetGeneral, "TallalorVoyControl::SetSCICDeviceDataFilePath",
                                ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::SetSCICDeviceDataFilePath");
            }
        }

        public void SetRCNSCICParticipateInRunFlag()
        {
            string tracer = "TallalorVoyControl.SetRCNSCICParticipateInRunFlag";
            TraceMe.Entry(TraceProcSets.LCMSAcquisition.LogicalInstrument, tracer);

            try
            {
                // Both flags start false. RC participation becomes true if any unified device, or
                // any enabled non-SCIC single device, is enabled in the live masks; SCIC
                // participation if any enabled single device is SCIC. Example: one enabled SCIC
                // and all unified bits clear give SCIC true and RC false.
                m_StateHandler.SetSCICParticipateInRun(false);
                m_StateHandler.SetRCParticipateInRun(false);
                
                for (int i = 0; i < m_UnifiedControlDeviceList.Count; i++)
                {
                    if (IsUnifiedDeviceEnabled(i))
                    {
                        m_StateHandler.SetRCParticipateInRun(true);
                        break;
                    }
                }

                for (int i = 0; i < m_ControlDeviceList.Count; i++)
                {
                    if (IsDeviceEnabled(i))
                    {
                        SCICControlDevice scicControlDevice = m_ControlDeviceList[i] as SCICControlDevice;
                        if (scicControlDevice != null)
                        {
                            m_StateHandler.SetSCICParticipateInRun(true);
                        }
                        else
                        {
                            m_StateHandler.SetRCParticipateInRun(true);
                        }
                    }
                }
            }
            finally
            {
                TraceMe.Exit(TraceProcSets.LCMSAcquisition.LogicalInstrument, tracer);
            }
        }

        public void DoOperationPrepareRun(Object currentMethodForRun)
        {
            try
            {
                TraceMe.Entry(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::DoOperationPrepareRun");
                // Cleared so the monitor thread started below waits for this run's start rather
                // than reacting to a previous run.
                m_DeviceHasStartTheRun = false;
                // Only one prepared run is allowed at a time. An active worker, a busy run state
                // or active raw data acquisition is rejected with a TallalorVoyException that
                // carries a user message.
                if (m_RunThreadRunning)
                {
                    ITallalorVoyUserMessage agtvoyUserMessage = new TallalorVoyUserMessage(UserMessageType.Information, global::LanvoLin.Properties.Resources.IDS_RUN_IN_PROGRESS);
                    TallalorVoyException agtvoyException = new TallalorVoyException(agtvoyUserMessage);
                    throw agtvoyException;
                }

                if ((m_StateHandler.CurrDeviceRunStates != CommonEnum.DeviceRunStates.RunNotInitialized)
                    && (m_StateHandler.CurrDeviceRunStates != CommonEnum.DeviceRunStates.Aborted)
                    || (m_StateHandler.CurrRawDataStates != CommonEnum.RawDataStates.RawNotAcquiring))
                {
                    string error = string.Format("current Run State={0}, current raw data state = {1}", m_StateHandler.CurrDeviceRunStates,
                                    m_StateHandler.CurrRawDataStates);
                    TraceMe.TracePrint(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::DoOperationPrepareRun", error);
                    ITallalorVoyUserMessage agtvoyUserMessage = new TallalorVoyUserMessage(UserMessageType.Information, global::LanvoLin.Properties.Resources.IDS_RUN_NOT_COMPLETE);
                    TallalorVoyException agtvoyException = new TallalorVoyException(agtvoyUserMessage);
                    throw agtvoyException;
                }

                // The live masks are frozen into the run masks here. Later EnableDevice calls
                // change operations outside the worker, but not the ForRun checks the worker uses.
                m_RunUnifiedControlIFEnableBits = m_UnifiedControlIFEnableBits;
                m_RunControlIFEnableBits = m_ControlIFEnableBits;
                // A non-null object that is not an InstrumentMethod throws InvalidCastException
                // here, before any thread starts. A null value passes this cast and reaches the
                // worker.
                m_currentMethodForRun = (InstrumentMethod)currentMethodForRun;
                // The flag is set before Start. The monitor thread is started after the flag,
                // because its loop exits as soon as m_RunThreadRunning is false.
                m_RequestStartRun = false;
                m_RunThreadRunning = true;
                // The worker drives the run. The monitor polls for the start flag and raises the
                // device-has-started event when the flag appears.
                Thread t = new Thread(RunThreadFunc);
                t.Start();
                Thread tMonitor = new Thread(MonitorRunThreadFunc);
                tMonitor.Start();
                TraceMe.TracePrint(TraceSetGeneral, "TallalorVoyControl::DoOperationPrepareRun",
                                "m_RunThreadRunning has been set to true\n");
            }
            catch (Exception ex)
            {
                m_LogHandler.Trace("There is an exception catched in DoOperationPrepareRun.\n");
                m_LogHandler.Trace(ex.Message);
                TraceMe.TracePrint(TraceSetGeneral, "TallalorVoyControl::DoOperationPrepareRun",
                                ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::DoOperationPrepareRun");
            }
        }


        public void DoAutoStartRun()
        {
            try
            {
                TraceMe.Entry(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::DoAutoStartRun");
                // Trace processing starts with the shared writer, and the writer is opened on the
                // stored data file path before any device is started.
                m_ModuleTracesProc.IStartRun(m_Lcwriter);
                m_Lcwriter.Open(m_DataFilePath);
                // Standard and LC-only runs inject, manual runs start SCIC devices through
                // MSOnlyRun, and external runs start SCIC devices with the external flag. Any
                // other run type leaves only the traces and the writer started.
                if ((m_CurrRunType == StandardRun) || (m_CurrRunType == LCOnlyRun))
                {
                    if (m_PerformPretreatment)
                    {
                        PerformPretreatInjection(m_InjectionInfo);
                    }
                    else
                    {
                        PerformInjection(m_InjectionInfo);
                    }
                }
                else if (m_CurrRunType == ManualRun)
                {
                    MSOnlyRun();
                }
                else if (m_CurrRunType == ExternalRun)
                {
                    PerformExternalRun();
                }
            }
            catch (Exception ex)
            {
                m_LogHandler.Trace("There is an exception catched in DoAutoStartRun.\n");
                m_LogHandler.Trace(ex.Message);
                TraceMe.TracePrint(TraceSetGeneral, "TallalorVoyControl::DoAutoStartRun",
                                ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::DoAutoStartRun");
            }
        }

        public void DoOperationStartRun()
        {
            try
            {
                TraceMe.Entry(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::DoOperationStartRun");
                // Start is accepted only after DoOperationPrepareRun has started the worker. In
                // auto mode it only sets the request flag the worker polls; otherwise traces and
                // the writer start here and no device is started.
                if (!m_RunThreadRunning)
                {
                    throw new Exception(global::LanvoLin.Properties.Resources.IDS_NEED_PREPARE_RUN);
                }
                if(m_AutoRunMode)
                {
                    m_RequestStartRun = true;
                }
                else
                {
                    m_ModuleTracesProc.IStartRun(m_Lcwriter);
                    m_Lcwriter.Open(m_DataFilePath);
                }
            }
            catch (Exception ex)
            {
                m_LogHandler.Trace("There is an exception catched in DoOperationStartRun.\n");
                m_LogHandler.Trace(ex.Message);
                TraceMe.TracePrint(TraceSetGeneral, "TallalorVoyControl::DoOperationStartRun",
                                ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::DoOperationStartRun");
            }

        } //End-of-DoOperationStartRun

        public void DownloadMethod(Object method, Object getSystemReadyAfterDownload)
        {
            try
            {
                TraceMe.Entry(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::DownloadMethod");

                // Unified devices are downloaded first. A download failure is traced with the
                // method and rethrown as a new exception built from the user-facing resource text,
                // so the original exception type is not passed on. Failures of single-control
                // devices propagate unchanged to the outer catch.
                int nDevice = m_UnifiedControlDeviceList.Count;
                for (int i = 0; i < nDevice; i++)
                {
                    if (IsUnifiedDeviceEnabled(i))
                    {
                        try
                        {
                            m_UnifiedControlDeviceList[i].DownloadMethod(method, getSystemReadyAfterDownload);
                        }
                        catch (Exception e)
                        {
                            string error = string.Format(global::LanvoLin.Properties.Resources.IDS_DOWNLOADMETHOE_EXCEPTION, method, e.Message);
                            m_LogHandler.Trace(error);
                            TraceMe.TracePrint(TraceSetGeneral, "TallalorVoyControl::DownloadMethod",
                                        error);
                            string userError = string.Format(global::LanvoLin.Properties.Resources.IDS_DOWNLOADMETHOE_EXCEPTION_FOR_USER, e.Message);
                            throw new Exception(@userError);
                        }
                        try
                        {
                            m_LogHandler.Trace("About to call UpdateProcessIFMethod\n");
                            // After a successful download, the process interface is given the same
                            // method.
                            m_UnifiedControlDeviceList[i].UpdateProcessIFMethod(method);
                        }
                        catch (Exception ex)
                        {
                            m_LogHandler.Trace("Exception from UpdateProcessIFMethod.\n");
                            m_LogHandler.Trace(ex.Message);
                            // The method is logged only when it is a string; for any other object
                            // a null string is logged.
                            String methodStr = method as string;
                            m_LogHandler.Trace(methodStr);
                            TraceMe.TracePrint(TraceSetGeneral, "TallalorVoyControl::DownloadMethod",
                                        ex.Message);
                            throw;
                        }
                    }
                }

                nDevice = m_ControlDeviceList.Count;
                for (int i = 0; i < nDevice; i++)
                {
                    if (IsDeviceEnabled(i))
                    {
                        m_ControlDeviceList[i].DownloadMethod(method, getSystemReadyAfterDownload);
                        m_ControlDeviceList[i].UpdateProcessIFMethod(method);
                    }
                }
            }
            catch (Exception ex)
            {
                m_LogHandler.Trace("There is an exception catched in DownloadMethod.\n");
                m_LogHandler.Trace(ex.Message);
                TraceMe.TracePrint(TraceSetGeneral, "TallalorVoyControl::DownloadMethod",
                                ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::DownloadMethod");
            }
        }

        public void DownloadPretreatment(string pretreatment)
        {
            try
            {
                TraceMe.Entry(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::DownloadPretreatment");

                // Same fan-out as DownloadMethod: every enabled unified device, then every enabled
                // single-control device, by the live masks.
                int nDevice = m_UnifiedControlDeviceList.Count;
                for (int i = 0; i < nDevice; i++)
                {
                    if (IsUnifiedDeviceEnabled(i))
                    {
                        m_UnifiedControlDeviceList[i].DownloadPretreatment(pretreatment);
                    }
                }
                nDevice = m_ControlDeviceList.Count;
                for (int i = 0; i < nDevice; i++)
                {
                    if (IsDeviceEnabled(i))
                    {
                        m_ControlDeviceList[i].DownloadPretreatment(pretreatment);
                    }
                }
            }
            catch (Exception ex)
            {
                m_LogHandler.Trace("There is an exception catched in DownloadPretreatment.\n");
                m_LogHandler.Trace(ex.Message);
                TraceMe.TracePrint(TraceSetGeneral, "TallalorVoyControl::DownloadPretreatment",
                                ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::DownloadPretreatment");
            }
        }

        public void UploadMethod(ref object methodObj, object setPointTypeID)
        {
            try
            {
                TraceMe.Entry(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::UploadMethod");
                // methodObj is passed by reference through each enabled device in turn, so each
                // device receives whatever the one before it left there. The unified call does not
                // receive setPointTypeID.
                int nDevice = m_UnifiedControlDeviceList.Count;
                for (int i = 0; i < nDevice; i++)
                {
                    if (IsUnifiedDeviceEnabled(i))
                    {
                        m_UnifiedControlDeviceList[i].UploadMethod(ref methodObj);
                    }
                }
                nDevice = m_ControlDeviceList.Count;
                for (int i = 0; i < nDevice; i++)
                {
                    if (IsDeviceEnabled(i))
                    {
                        m_ControlDeviceList[i].UploadMethod(ref methodObj, setPointTypeID);
                    }
                }
            }
            catch (Exception ex)
            {
                m_LogHandler.Trace("There is an exception catched in UploadMethod.\n");
                m_LogHandler.Trace(ex.Message);
                TraceMe.TracePrint(TraceSetGeneral, "TallalorVoyControl::UploadMethod",
                                ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::UploadMethod");
            }
        } //End-of-UploadMethod

        public string UploadPretreatment()
        {
            try
            {
                TraceMe.Entry(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::UploadPretreatment");
                // Each enabled device overwrites the result, so the text of the last enabled
                // device is returned, with single-control devices after unified ones. With no
                // enabled device the result is an empty string.
                String pretreatment = "";

                int nDevice = m_UnifiedControlDeviceList.Count;
                for (int i = 0; i < nDevice; i++)
                {
                    if (IsUnifiedDeviceEnabled(i))
                    {
                        pretreatment = m_UnifiedControlDeviceList[i].UploadPretreatment();
                    }
                }
                nDevice = m_ControlDeviceList.Count;
                for (int i = 0; i < nDevice; i++)
                {
                    if (IsDeviceEnabled(i))
                    {
                        pretreatment = m_ControlDeviceList[i].UploadPretreatment();
                    }
                }
                return pretreatment;
            }
            catch (Exception ex)
            {
                m_LogHandler.Trace("There is an exception catched in UploadPretreatment.\n");
                m_LogHandler.Trace(ex.Message);
                TraceMe.TracePrint(TraceSetGeneral, "TallalorVoyControl::UploadPretreatment",
                                ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::UploadPretreatment");
            }
        }

        public void InitializeForRun()
        {
            try
            {
                TraceMe.Entry(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::InitializeForRun");
                // Uses the run masks frozen by DoOperationPrepareRun. As in Initialize, only the
                // first unified device is addressed.
                int nDevice = m_UnifiedControlDeviceList.Count;

                if ((nDevice > 0) && (IsUnifiedDeviceEnabledForRun(0)))
                {
                    m_UnifiedControlDeviceList[0].InitializeForRun();
                }
                nDevice = m_ControlDeviceList.Count;
                for (int i = 0; i < nDevice; i++)
                {
                    if (IsDeviceEnabledForRun(i))
                    {
                        m_ControlDeviceList[i].InitializeForRun();
                    }
                }
            }
            catch (Exception ex)
            {
                m_LogHandler.Trace("There is an exception catched in InitializeForRun.\n");
                m_LogHandler.Trace(ex.Message);
                TraceMe.TracePrint(TraceSetGeneral, "TallalorVoyControl::InitializeForRun",
                                ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::InitializeForRun");
            }
        }

        public void DoReset()
        {
            try
            {
                TraceMe.Entry(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::DoReset");
                // Only single-control devices enabled for the run are reset; unified devices are
                // not called.
                int nDevice = m_ControlDeviceList.Count;
                for (int i = 0; i < nDevice; i++)
                {
                    if (IsDeviceEnabledForRun(i))
                    {
                        m_ControlDeviceList[i].DoReset();
                    }
                }
            }
            catch (Exception ex)
            {
                m_LogHandler.Trace("There is an exception catched in DoReset.\n");
                m_LogHandler.Trace(ex.Message);
                TraceMe.TracePrint(TraceSetGeneral, "TallalorVoyControl::DoReset", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::DoReset");
            }
        }

        public Boolean IsInitializedForRun()
        {
            // True only when every device enabled for the run reports initialized; the first
            // device that does not makes it return false. With no such device it returns true.
            Boolean RetVal = true;
            try
            {
                TraceMe.Entry(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::IsInitializedForRun");
                int nDevice = m_UnifiedControlDeviceList.Count;
                if ((nDevice > 0) && (IsUnifiedDeviceEnabledForRun(0)))
                {
                    RetVal = m_UnifiedControlDeviceList[0].IsInitializedForRun();
                    if (!RetVal)
                    {
                        return false;
                    }
                }
                nDevice = m_ControlDeviceList.Count;

                for (int i = 0; i < nDevice; i++)
                {
                    if (IsDeviceEnabledForRun(i))
                    {
                        m_LogHandler.Trace("Waiting for IsInitializedForRun.\n");
                        TraceMe.TracePrint(TraceSetGeneral, "TallalorVoyControl::IsInitializedForRun",
                                        "Waiting for IsInitializedForRun.\n");
                        RetVal = m_ControlDeviceList[i].IsInitializedForRun();
                        if (!RetVal)
                        {
                            return false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_LogHandler.Trace("There is an exception catched in IsInitializedForRun.\n");
                m_LogHandler.Trace(ex.Message);
                TraceMe.TracePrint(TraceSetGeneral, "TallalorVoyControl::IsInitializedForRun",
                                ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::IsInitializedForRun");
            }
            return RetVal;
        }

        public bool IsReadyForInjection()
        {
            bool RetVal = true;
            try
            {
                TraceMe.Entry(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::IsReadyForInjection");
                // Device readiness is checked only while raw data is not being acquired. In any
                // other raw data state the checks are skipped and true is returned.
                if (m_StateHandler.CurrRawDataStates == CommonEnum.RawDataStates.RawNotAcquiring)
                {
                    int nDevice = m_UnifiedControlDeviceList.Count;

                    if (nDevice > 0)
                    {
                        if (IsUnifiedDeviceEnabledForRun(0))
                        {
                            RetVal = m_UnifiedControlDeviceList[0].IsReadyForInjection();
                        }
                        // RetVal stays true when the first unified device is not enabled for the
                        // run, so this test fails only after a query that returned false.
                        if (!RetVal)
                        {
                            return false;
                        }
                    }
                    nDevice = m_ControlDeviceList.Count;

                    for (int i = 0; i < nDevice; i++)
                    {
                        if (IsDeviceEnabledForRun(i))
                        {
                            RetVal = m_ControlDeviceList[i].IsReadyForInjection();
                            if (!RetVal)
                            {
                                return false;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_LogHandler.Trace("There is an exception catched in IsReadyForInjection.\n");
                m_LogHandler.Trace(ex.Message);
                TraceMe.TracePrint(TraceSetGeneral, "TallalorVoyControl::IsReadyForInjection",
                                ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::IsReadyForInjection");
            }
            return true;
        }

        public void AbortRun()
        {
            try
            {
                TraceMe.Entry(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::AbortRun");

                // The kill flag is set only while the worker runs. The worker sees it at its next
                // check and stops through StopRunThreadOnUserRequest, but the devices below are
                // aborted either way.
                if(m_RunThreadRunning)
                {
                    m_KillRunThread = true;                
                }

                int nDevice = m_UnifiedControlDeviceList.Count;
                if ((nDevice > 0) && (IsUnifiedDeviceEnabledForRun(0)))
                {
                    m_UnifiedControlDeviceList[0].AbortRun();
                }
                nDevice = m_ControlDeviceList.Count;
                for (int i = 0; i < nDevice; i++)
                {
                    if (IsDeviceEnabledForRun(i))
                    {
                        m_ControlDeviceList[i].AbortRun();
                    }
                }
                // Trace processing stops after the devices are aborted, and the state handler is
                // then asked to resend the current run state.
                m_ModuleTracesProc.IStopRun();
                m_StateHandler.ForceSendCurrentRunState();
            }
            catch (Exception ex)
            {
                m_LogHandler.Trace("There is an exception catched in AbortRun.\n");
                m_LogHandler.Trace(ex.Message);
                TraceMe.TracePrint(TraceSetGeneral, "TallalorVoyControl::AbortRun",
                                ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceSetGeneral, "TallalorVoyControl::AbortRun");
            }
        }

        public void MSOnlyRun()
        {
            try
            {
                TraceMe.Entry(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::MSOnlyRun");

                // Every enabled SCIC device is started without the external flag, by the live
                // mask; for manual runs, ProcessRunType narrows that mask to SCIC devices marked
                // as MS devices. With none found, a TallalorVoyException with a user message is
                // thrown.
                int nDevice = m_ControlDeviceList.Count;
                Boolean isFound = false;
                for (int i = 0; i < nDevice; i++)
                {
                    if (IsDeviceEnabled(i))
                    {
                        SCICControlDevice scicControlDevice = m_ControlDeviceList[i] as SCICControlDevice;
                        if (scicControlDevice != null)
                        {
                            scicControlDevice.StartRun(false);
                            isFound = true;
                        }
                    }
                }

                if (!isFound)
                {
                    ITallalorVoyUserMessage agtvoyUserMessage = new TallalorVoyUserMessage(UserMessageType.Information, global::LanvoLin.Properties.Resources.IDS_NO_MS_DEVICE);
                    TallalorVoyException agtvoyException = new TallalorVoyException(agtvoyUserMessage);
                    throw agtvoyException;
                }
            }
            catch (Exception ex)
            {
                m_LogHandler.Trace("There is an exception catched in MSOnlyRun.\n");
                m_LogHandler.Trace(ex.Message);
                TraceMe.TracePrint(TraceSetGeneral, "TallalorVoyControl::MSOnlyRun",
                                ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::MSOnlyRun");
            }
        }

        public void PerformInjection(IRCInjectionInfo injectionInfo)
        {
            try
            {
                TraceMe.Entry(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::PerformInjection");
                // Devices are tried in run priority list order, matched by exact resource name.
                // For each name the unified list is searched before the single-control list, and
                // the enable masks are not consulted.
                Boolean isFound = false;
                for (int i = 0; i < m_RunPriorityList.Count; i++)
                {
                    for (int j = 0; j < m_UnifiedControlDeviceList.Count; j++)
                    {
                        if (m_UnifiedControlDeviceList[j].GetResourceName().Equals(m_RunPriorityList[i]))
                        {
                            // For a unified device with an injector interface, the first injector
                            // description at the first inject location gives its ID. That ID
                            // becomes the type ID of the first injector in the injection info.
                            // Both arrays must be non-empty, or the indexing throws and the catch
                            // below logs and rethrows.
                            IRCProcessIFInjector injector = m_UnifiedControlDeviceList[j].ProcessIF as IRCProcessIFInjector;
                            if (injector != null)
                            {
                                IRCInjectorInfo injectorInfo = null;
                                injector.GetInjectorInfo(out injectorInfo);
                                int type = injectorInfo.InjectLocation[0].InjectorDescriptions[0].ID;
                                injectionInfo.Injectors[0].InjectorTypeID = type;
                                String strPrint = string.Format("Injector ID = {0} for the device: {1}", type, m_UnifiedControlDeviceList[j].GetResourceName());
                                TraceMe.TracePrint(TraceSetGeneral, "TallalorVoyControl::PerformInjection", strPrint);
                            }
                            else
                            {
                                TraceMe.TracePrint(TraceSetGeneral, "TallalorVoyControl::PerformInjection", "ProcessIFInjector is null");
                            }
                            m_UnifiedControlDeviceList[j].PerformInjection(injectionInfo);

                            isFound = true;
                            break;
                        }
                    }

                    if (!isFound)
                    {
                        for (int j = 0; j < m_ControlDeviceList.Count; j++)
                        {
                            // A single-control match is used only when the first injector has a
                            // vial. With an empty or null vial, the search goes on to the next
                            // priority name.
                            if (m_ControlDeviceList[j].GetResourceName().Equals(m_RunPriorityList[i]))
                            {
                                if (string.IsNullOrEmpty(injectionInfo.Injectors[0].Injection.InjectionVial))
                                {
                                    break;
                                }
                                m_ControlDeviceList[j].PerformInjection(injectionInfo);

                                isFound = true;
                                break;
                            }
                        }
                    }
                    if (isFound)
                    {
                        break;
                    }
                }

                // Fallback when no priority entry led to an injection: the first unified device,
                // or else the first single-control device, is started without injection. With no
                // devices at all, an error is logged instead of thrown. Example: priority list [A,
                // B], no unified devices, B matched with an empty vial, so
                // m_ControlDeviceList[0].StartRun(false) runs.
                if (!isFound)
                {
                    if (m_UnifiedControlDeviceList.Count > 0)
                    {
                        m_UnifiedControlDeviceList[0].StartRun();
                    }
                    else if (m_ControlDeviceList.Count > 0)
                    {
                        m_ControlDeviceList[0].StartRun(false);
                    }
                    else
                    {
                        m_StateHandler.ProcessLogError("LogicalInstrument", ELogErrorCodes.LogGenericError, global::LanvoLin.Properties.Resources.IDS_NO_DEVICE,
                                                global::LanvoLin.Properties.Resources.IDS_NO_DEVICE);
                    }
                }
            }
            catch (Exception ex)
            {
                m_LogHandler.Trace("There is an exception catched in PerformInjection.\n");
                m_LogHandler.Trace(ex.Message);
                TraceMe.TracePrint(TraceSetGeneral, "TallalorVoyControl::PerformInjection",
                                ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::PerformInjection");
            }
        }

        public void PerformExternalRun()
        {
            try
            {
                TraceMe.Entry(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::PerformExternalRun");
                
                // External runs use the run masks and start every SCIC device enabled for the run
                // with the external flag. If there is none, a TallalorVoyException with a user
                // message is thrown.
                int nDevice = m_ControlDeviceList.Count;
                Boolean isFound = false;
                for (int i = 0; i < nDevice; i++)
                {
                    if (IsDeviceEnabledForRun(i))
                    {
                        SCICControlDevice scicControlDevice = m_ControlDeviceList[i] as SCICControlDevice;
                        if (scicControlDevice != null)
                        {
                            scicControlDevice.StartRun(true);
                            isFound = true;
                        }
                    }
                }

                if (!isFound)
                {
                    TraceMe.TracePrint(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::PerformExternalRun", 
                                        global::LanvoLin.Properties.Resources.IDS_NO_EXTERNAL_DEVICE);
                    ITallalorVoyUserMessage agtvoyUserMessage = new TallalorVoyUserMessage(UserMessageType.Information, global::LanvoLin.Properties.Resources.IDS_NO_EXTERNAL_DEVICE);
                    TallalorVoyException agtvoyException = new TallalorVoyException(agtvoyUserMessage);
                    throw agtvoyException;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceSetGeneral, "TallalorVoyControl::PerformExternalRun",
                                ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::PerformExternalRun");
            }
        }

        public void PerformPretreatInjection(IRCInjectionInfo injectionInfo)
        {
            try
            {
                TraceMe.Entry(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::PerformPretreatInjection");
                // Same priority search, injector type lookup and fallback as PerformInjection, but
                // the matched device gets the pretreatment injection call.
                Boolean isFound = false;
                for (int i = 0; i < m_RunPriorityList.Count; i++)
                {
                    for (int j = 0; j < m_UnifiedControlDeviceList.Count; j++)
                    {
                        if (m_UnifiedControlDeviceList[j].GetResourceName().Equals(m_RunPriorityList[i]))
                        {
                            IRCProcessIFInjector injector = m_UnifiedControlDeviceList[j].ProcessIF as IRCProcessIFInjector;
                            if (injector != null)
                            {
                                IRCInjectorInfo injectorInfo = null;
                                injector.GetInjectorInfo(out injectorInfo);
                                int type = injectorInfo.InjectLocation[0].InjectorDescriptions[0].ID;
                                injectionInfo.Injectors[0].InjectorTypeID = type;
                                String strPrint = string.Format("Injector ID = {0} for the device: {1}", type, m_UnifiedControlDeviceList[j].GetResourceName());
                                TraceMe.TracePrint(TraceSetGeneral, "TallalorVoyControl::PerformPretreatInjection", strPrint);
                            }
                            else
                            {
                                TraceMe.TracePrint(TraceSetGeneral, "TallalorVoyControl::PerformPretreatInjection", "ProcessIFInjector is null");
                            }

                            m_UnifiedControlDeviceList[j].PerformPretreatInjection(injectionInfo);

                            isFound = true;
                            break;
                        }
                    }

                    if (!isFound)
                    {
                        for (int j = 0; j < m_ControlDeviceList.Count; j++)
                        {
                            if (m_ControlDeviceList[j].GetResourceName().Equals(m_RunPriorityList[i]))
                            {
                                if (string.IsNullOrEmpty(injectionInfo.Injectors[0].Injection.InjectionVial))
                                {
                                    break;
                                }
                                m_ControlDeviceList[j].PerformPretreatInjection(injectionInfo);

                                isFound = true;
                                break;
                            }
                        }
                    }

                    if (isFound)
                    {
                        break;
                    }
                }

                if (!isFound)
                {
                    if (m_UnifiedControlDeviceList.Count > 0)
                    {
                        m_UnifiedControlDeviceList[0].StartRun();
                    }
                    else if (m_ControlDeviceList.Count > 0)
                    {
                        m_ControlDeviceList[0].StartRun(false);
                    }
                    else
                    {
                        m_StateHandler.ProcessLogError("LogicalInstrument", ELogErrorCodes.LogGenericError, global::LanvoLin.Properties.Resources.IDS_NO_DEVICE,
                                                global::LanvoLin.Properties.Resources.IDS_NO_DEVICE);
                    }
                }
            }
            catch (Exception ex)
            {
                m_LogHandler.Trace("There is an exception catched in PerformPretreatInjection.\n");
                m_LogHandler.Trace(ex.Message);
                TraceMe.TracePrint(TraceSetGeneral, "TallalorVoyControl::PerformPretreatInjection",
                                ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::PerformPretreatInjection");
            }
        }

        public bool IsRunComplete()
        {
            try
            {
                TraceMe.Entry(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::IsRunComplete");
                // Complete means the run state is back to not initialized and raw data is not
                // being acquired. An aborted run state counts as not complete.
                if ((m_StateHandler.CurrRawDataStates == CommonEnum.RawDataStates.RawNotAcquiring) &&
                     (m_StateHandler.CurrDeviceRunStates == CommonEnum.DeviceRunStates.RunNotInitialized))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceSetGeneral, "TallalorVoyControl::IsRunComplete",
                                ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::IsRunComplete");
            }
        }

        public void SetControlIFEnableBits(int idxInArray, Boolean enable)
        {
            try
            {
                TraceMe.Entry(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::SetControlIFEnableBits");
                // A negative index sets all 32 bits or clears them all, according to the flag. A
                // non-negative index only ORs in one bit and ignores the flag, so a single device
                // cannot be disabled this way. Example: mask 0x0 and index 2 give 1 << 2 = 0x4, so
                // the mask becomes 0x4.
                if (idxInArray < 0)
                {
                    if (enable)
                    {
                        m_ControlIFEnableBits = 0xffffffff;
                    }
                    else
                    {
                        m_ControlIFEnableBits = 0;
                    }
                }
                else
                {
                    UInt32 val = 1;
                    // For a 32-bit value, C# uses only the low five bits of the shift count, so
                    // only indexes 0 to 31 have their own bit.
                    UInt32 tmp = val << idxInArray;
                    m_ControlIFEnableBits = m_ControlIFEnableBits | tmp;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceSetGeneral, "TallalorVoyControl::SetControlIFEnableBits",
                                ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::SetControlIFEnableBits");
            }
        }

        public bool IsDeviceEnabled(int idxInArray)
        {
            try
            {
                TraceMe.Entry(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::IsDeviceEnabled");
                // Tests bit idxInArray of the live mask. Example: with mask 0x5, index 2 gives 0x4
                // & 0x5 = 0x4, so enabled; index 1 gives 0x2 & 0x5 = 0, so disabled.
                UInt32 val = 1;
                UInt32 tmp = val << idxInArray;
                UInt32 compare = m_ControlIFEnableBits & tmp;
                if (compare != 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceSetGeneral, "TallalorVoyControl::IsDeviceEnabled",
                                ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::IsDeviceEnabled");
            }
        }

        public bool IsDeviceEnabledForRun(int idxInArray)
        {
            try
            {
                TraceMe.Entry(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::IsDeviceEnabledForRun");
                // Same bit test, against the run mask copied in DoOperationPrepareRun.
                UInt32 val = 1;
                UInt32 tmp = val << idxInArray;
                UInt32 compare = m_RunControlIFEnableBits & tmp;
                if (compare != 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceSetGeneral, "TallalorVoyControl::IsDeviceEnabledForRun",
                                ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::IsDeviceEnabledForRun");
            }
        }

        /// <summary>
        /// Sets the unified control interface enable bits.
        /// </summary>
        /// <param name="idxInArray">The idx in array.</param>
        /// <param name="enable">if set to <c>true</c> [enable].</param>
        public void SetUnifiedControlIFEnableBits(int idxInArray, Boolean enable)
        {
            try
            {
                TraceMe.Entry(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::SetUnifiedControlIFEnableBits");
                // The mask is traced before and after the change, which makes enable transitions
                // visible in the trace.
                TraceMe.TraceInfo(TraceProcSets.LCMSAcquisition.LogicalInstrument, string.Empty, "m_UnifiedControlIFEnableBits = {0}",
                                    m_UnifiedControlIFEnableBits);
                // Same rules as SetControlIFEnableBits, applied to the unified mask: a negative
                // index sets or clears all bits, and a non-negative index only ORs in one bit.
                if (idxInArray < 0)
                {
                    if (enable)
                    {
                        m_UnifiedControlIFEnableBits = 0xffffffff;
                    }
                    else
                    {
                        m_UnifiedControlIFEnableBits = 0;
                    }
                }
                else
                {
                    UInt32 val = 1;
                    UInt32 tmp = val << idxInArray;
                    m_UnifiedControlIFEnableBits = m_UnifiedControlIFEnableBits | tmp;
                }
                TraceMe.TraceInfo(TraceProcSets.LCMSAcquisition.LogicalInstrument, string.Empty, "m_UnifiedControlIFEnableBits = {0}", 
                    m_UnifiedControlIFEnableBits);
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceSetGeneral, "TallalorVoyControl::SetUnifiedControlIFEnableBits",
                                ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::SetUnifiedControlIFEnableBits");
            }
        }

        public bool IsUnifiedDeviceEnabled(int idxInArray)
        {
            String traceInfo = "TallalorVoyControl.IsUnifiedDeviceEnabled";

            TraceMe.Entry(TraceProcSets.LCMSAcquisition.LogicalInstrument, traceInfo);

            try
            {
                // Bit test against the live unified mask, with the same 32-bit range as the other
                // checks.
                UInt32 val = 1;
                UInt32 tmp = val << idxInArray;
                UInt32 compare = m_UnifiedControlIFEnableBits & tmp;
                if (compare != 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceSetGeneral, traceInfo, ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceProcSets.LCMSAcquisition.LogicalInstrument, traceInfo);
            }
        }

        public bool IsUnifiedDeviceEnabledForRun(int idxInArray)
        {
            try
            {
                TraceMe.Entry(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::IsUnifiedDeviceEnabledForRun");
                // Bit test against the unified run mask frozen when the run was prepared.
                UInt32 val = 1;
                UInt32 tmp = val << idxInArray;
                UInt32 compare = m_RunUnifiedControlIFEnableBits & tmp;
                if (compare != 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceSetGeneral, "TallalorVoyControl::IsUnifiedDeviceEnabledForRun",
                                ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::IsUnifiedDeviceEnabledForRun");
            }
        }

        public bool IsDirectControlStrFromDriver(String directControlStr)
        {
            try
            {
                TraceMe.Entry(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::IsDirectControlStrFromDriver");
                // The result is inverted: a string the device image parser recognizes is treated
                // as not from the driver and returns false, and any other string returns true.
                if (m_DoDirectControlParser.ContainDirectControlStr(directControlStr))
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceSetGeneral, "TallalorVoyControl::IsDirectControlStrFromDriver",
                                ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::IsDirectControlStrFromDriver");
            }
        }

        public void DoDirectControl(String directControlStr)
        {
            // The input XML is logged before the try block, so it is recorded even if routing
            // fails.
            m_LogHandler.Trace("DoDirectControl: input XML = \n");
            m_LogHandler.Trace(directControlStr);
            try
            {
                TraceMe.Entry(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::DoDirectControl");
                String strPrint = string.Format("input XML= {0}", directControlStr);
                TraceMe.TracePrint(TraceSetGeneral, "TallalorVoyControl::DoDirectControl", strPrint);
                // Routing for each enabled device: a driver string goes to DoDirectControl.
                // Otherwise unified devices and non-SCIC single devices get the script handler,
                // while SCIC devices still receive the string through DoDirectControl.
                int nDevice = m_UnifiedControlDeviceList.Count;
                for (int i = 0; i < nDevice; i++)
                {
                    if (IsUnifiedDeviceEnabled(i))
                    {
                        // This check does not depend on the device, so every device in one call
                        // gets the same answer.
                        if (IsDirectControlStrFromDriver(directControlStr))
                        {
                            m_UnifiedControlDeviceList[i].DoDirectControl(directControlStr);
                        }
                        else
                        {
                            m_UnifiedControlDeviceList[i].ProcessRCDoDirectControlForScript(directControlStr);
                        }
                    }
                }
                nDevice = m_ControlDeviceList.Count;
                for (int i = 0; i < nDevice; i++)
                {
                    if (IsDeviceEnabled(i))
                    {
                        if (IsDirectControlStrFromDriver(directControlStr))
                        {
                            m_ControlDeviceList[i].DoDirectControl(directControlStr);
                        }
                        else
                        {
                            SCICControlDevice scicControlDevice = m_ControlDeviceList[i] as SCICControlDevice;
                            if (scicControlDevice != null)
                            {
                                m_ControlDeviceList[i].DoDirectControl(directControlStr);
                            }
                            else
                            {
                                m_ControlDeviceList[i].ProcessRCDoDirectControlForScript(directControlStr);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_LogHandler.Trace("There is an exception catched in DoDirectControl.\n");
                m_LogHandler.Trace(ex.Message);
                TraceMe.TracePrint(TraceSetGeneral, "TallalorVoyControl::DoDirectControl",
                                ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::DoDirectControl");
            }
        } //End-of-DoDirectControl

        public String DoRequestResponse(String requestStr)
        {
            // Every enabled device writes into the same responseStr, so the response of the last
            // enabled device is returned, with single-control devices after unified ones. With
            // none enabled, null is returned and logged.
            String responseStr = null;
            try
            {
                TraceMe.Entry(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::DoRequestResponse");
                int nDevice = m_UnifiedControlDeviceList.Count;
                for (int i = 0; i < nDevice; i++)
                {
                    if (IsUnifiedDeviceEnabled(i))
                    {
                        m_UnifiedControlDeviceList[i].DoRequetResponse(requestStr, out responseStr);
                    }
                }
                nDevice = m_ControlDeviceList.Count;
                for (int i = 0; i < nDevice; i++)
                {
                    if (IsDeviceEnabled(i))
                    {
                        m_ControlDeviceList[i].DoRequetResponse(requestStr, out responseStr);
                    }
                }
                m_LogHandler.Trace("DoRequestResponse: input XML = \n");
                m_LogHandler.Trace(requestStr);
                m_LogHandler.Trace("output XML = \n");
                m_LogHandler.Trace(responseStr);
                return responseStr;
            }
            catch (Exception ex)
            {
                m_LogHandler.Trace("There is an exception catched in DoRequestResponse.\n");
                m_LogHandler.Trace(ex.Message);
                TraceMe.TracePrint(TraceSetGeneral, "TallalorVoyControl::DoRequestResponse",
                                ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::DoRequestResponse");
            }

        } //End-of-DoRequestResponse

        public String GetDeviceStatus()
        {
            // Same last-wins rule as DoRequestResponse: the status XML of the last enabled device
            // is returned, or null when no device is enabled.
            String statusStr = null;
            try
            {
                TraceMe.Entry(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::GetDeviceStatus");
                int nDevice = m_UnifiedControlDeviceList.Count;
                for (int i = 0; i < nDevice; i++)
                {
                    if (IsUnifiedDeviceEnabled(i))
                    {
                        statusStr = m_UnifiedControlDeviceList[i].GetDeviceStatus();
                    }
                }
                nDevice = m_ControlDeviceList.Count;
                for (int i = 0; i < nDevice; i++)
                {
                    if (IsDeviceEnabled(i))
                    {
                        statusStr = m_ControlDeviceList[i].GetDeviceStatus();
                    }
                }
                m_LogHandler.Trace("GetDeviceStatus: output XML = \n");
                m_LogHandler.Trace(statusStr);
                TraceMe.TracePrint(TraceSetVerbose, "TallalorVoyControl::GetDeviceStatus", statusStr);
                return statusStr;
            }
            catch (Exception ex)
            {
                m_LogHandler.Trace("There is an exception catched in GetDeviceStatus.\n");
                m_LogHandler.Trace(ex.Message);
                TraceMe.TracePrint(TraceSetGeneral, "TallalorVoyControl::GetDeviceStatus",
                                ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::GetDeviceStatus");
            }

        } //End-of-GetDeviceStatus
        public void DoPresequence()
        {
            try
            {
                TraceMe.Entry(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::DoPresequence");
                // The pre-sequence step runs on every enabled device by the live masks, unified
                // devices first.
                int nDevice = m_UnifiedControlDeviceList.Count;
                for (int i = 0; i < nDevice; i++)
                {
                    if (IsUnifiedDeviceEnabled(i))
                    {
                        m_UnifiedControlDeviceList[i].Presequence();
                    }
                }
                nDevice = m_ControlDeviceList.Count;
                for (int i = 0; i < nDevice; i++)
                {
                    if (IsDeviceEnabled(i))
                    {
                        m_ControlDeviceList[i].Presequence();
                    }
                }
            }
            catch (Exception ex)
            {
                m_LogHandler.Trace("There is an exception catched in DoPresequence.\n");
                m_LogHandler.Trace(ex.Message);
                TraceMe.TracePrint(TraceSetGeneral, "TallalorVoyControl::DoPresequence",
                                ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::DoPresequence");
            }
        } //End-of-DoPresequence

        public void DoRunParameter(SortedList<String, String> runParam, SortedList<String, String> MSParam, SortedList<String, String> additionalSampleInfo)
        {
            try
            {
                TraceMe.Entry(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl.DoRunParameter");

                // A null MSParam leaves the previously stored MS parameters in place. A non-null
                // one replaces them, and each pair is logged.
                if (MSParam != null)
                {
                    m_MSParam = MSParam;
                    for (int index = 0; index < MSParam.Count; index++)
                    {
                        string key = MSParam.Keys[index];
                        string value = MSParam[key];
                        m_LogHandler.Trace(string.Format("MSParameter: key:{0} value:{1}\n", (object) key, (object) value));
                    }
                }

                // runParam must not be null. Numbers are parsed with the current culture; an
                // unparsable value throws FormatException, which is traced and rethrown, and
                // parameters after it are not applied.
                int paramCount = runParam.Count;
                for (int i = 0; i < paramCount; i++)
                {
                    string key = runParam.Keys[i];
                    string value = runParam[key];

                    string printStr = string.Format("RunParameter: key:{0} value:{1}", key, value);
                    TraceMe.TraceInfo(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl.DoRunParameter", printStr);
                    m_LogHandler.Trace(printStr);

                    // The ready timeout is given in minutes, converted to milliseconds for both
                    // static timeouts and truncated to int. Example: "2.5" gives 2.5 * 60000 =
                    // 150000 ms. It takes effect when the next worker resets the timer interval.
                    if (key == ReadyTimeOutStr && !value.Equals(""))
                    {
                        m_InjectionTimeOut = (int)(Double.Parse(value) * 60000);
                        m_ReadyTimeOut = (int)(Double.Parse(value) * 60000);
                        string printStr1 = string.Format("injectionTimeout={0}, readyTimeout={1}", m_InjectionTimeOut, m_ReadyTimeOut);
                        TraceMe.TraceInfo(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl.DoRunParameter", printStr1);
                    }

                    // Stored as given; ProcessRunType and DoAutoStartRun act only on the codes 0
                    // to 3.
                    if (key == RunTypeStr && !value.Equals(""))
                    {
                        int runType = Int32.Parse(value);
                        m_CurrRunType = runType;
                    }

                    // Also minutes to milliseconds: "1.5" gives 90000 ms, which the worker waits
                    // out in 100 ms steps.
                    if (key == EquilibTimeStr && !value.Equals(""))
                    {
                        m_EquilibTime = (int)(Double.Parse(value) * 60000);
                        string printStr1 = string.Format("EquilibTime={0}", m_EquilibTime);
                        TraceMe.TraceInfo(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl.DoRunParameter", printStr1);
                    }
                }
                // Replaced on every call, even when the argument is null.
                m_additionalSampleInfo = additionalSampleInfo;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceSetGeneral, "TallalorVoyControl.DoRunParameter", ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl.DoRunParameter");
            }
        }

        public void ProcessRunType(Boolean isFromStartRun)
        {
            try
            {
                TraceMe.Entry(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::ProcessRunType");

                // Manual runs clear both masks, then enable by name each single-control SCIC
                // device flagged as an MS device, through EnableDevice.
                if (m_CurrRunType == ManualRun)
                {
                    SetUnifiedControlIFEnableBits(-1, false);
                    SetControlIFEnableBits(-1, false);
                    for (int i = 0; i < m_ControlDeviceList.Count; i++)
                    {
                        SCICControlDevice scicControlDevice = m_ControlDeviceList[i] as SCICControlDevice;
                        if ((scicControlDevice != null) && (m_ControlDeviceList[i].ISMSDevice == true))
                        {
                            String resourceName = scicControlDevice.GetResourceName();
                            EnableDevice(resourceName);
                        }
                    }
                }
                else if (m_CurrRunType == LCOnlyRun)
                {
                    //Enable only Unified devices by default;
                    if (m_UnifiedControlDeviceList.Count <= 0)
                    {
                        throw new Exception(global::LanvoLin.Properties.Resources.IDS_NO_LC_DEVICES);
                    }
                    // LC-only runs need at least one unified device, or the exception above is
                    // thrown. Then all unified devices are enabled and all single-control devices
                    // disabled.
                    SetUnifiedControlIFEnableBits(-1, true);
                    SetControlIFEnableBits(-1, false);
                }
                else if (m_CurrRunType == ExternalRun)
                {
                    // External runs change the masks only when called from start run: both masks
                    // are cleared and SCIC devices are enabled by name. Standard runs, and
                    // external runs not from start run, keep the current masks.
                    if (isFromStartRun)
                    {
                        SetUnifiedControlIFEnableBits(-1, false);
                        SetControlIFEnableBits(-1, false);
                        for (int i = 0; i < m_ControlDeviceList.Count; i++)
                        {
                            SCICControlDevice scicControlDevice = m_ControlDeviceList[i] as SCICControlDevice;

                            if (scicControlDevice != null)
                            {
                                String resourceName = scicControlDevice.GetResourceName();
                                EnableDevice(resourceName);
                            }
                        }
                    }
                }
                // The participation flags are recomputed from the masks as they stand after the
                // run type handling.
                SetRCNSCICParticipateInRunFlag();
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceSetGeneral, "TallalorVoyControl::ProcessRunType",
                                ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::ProcessRunType");
            }
        }

        public void IssueReady()
        {
            try
            {
                TraceMe.Entry(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::IssueReady");

                // Every SCIC device whose resource name is exactly "ADC_1" gets the ready
                // operation, enabled or not; other devices are not touched. RunThreadFunc calls
                // this right after initialization for the run succeeds.
                int nDevice = m_ControlDeviceList.Count;
                for (int i = 0; i < nDevice; i++)
                {
                    SCICControlDevice scicControlDevice = m_ControlDeviceList[i] as SCICControlDevice;

                    if (scicControlDevice != null)
                    {
                        String resourceName = scicControlDevice.GetResourceName();
                        if (resourceName.Equals("ADC_1"))
                        {
                            scicControlDevice.DoOperationReady(resourceName, true);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::IssueReady", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::IssueReady");
            }
        }

        public void DoPostsequence()
        {
            try
            {
                TraceMe.Entry(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::DoPostsequence");
                // The post-sequence step mirrors DoPresequence: live masks, unified devices first.
                int nDevice = m_UnifiedControlDeviceList.Count;
                for (int i = 0; i < nDevice; i++)
                {
                    if (IsUnifiedDeviceEnabled(i))
                    {
                        m_UnifiedControlDeviceList[i].Postsequence();
                    }
                }
                nDevice = m_ControlDeviceList.Count;
                for (int i = 0; i < nDevice; i++)
                {
                    if (IsDeviceEnabled(i))
                    {
                        m_ControlDeviceList[i].Postsequence();
                    }
                }
            }
            catch (Exception ex)
            {
                m_LogHandler.Trace("There is an exception catched in DoPostsequence.\n");
                m_LogHandler.Trace(ex.Message);
                TraceMe.TracePrint(TraceSetGeneral, "TallalorVoyControl::DoPostsequence",
                                ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::DoPostsequence");
            }
        }  //End-of-DoPostsequence

        public void MakeSureAllDeviceOnline()
        {
            // Acts only when the overall run state is Aborted. The state handler returns the
            // indexes of unified devices in that state; each index is used directly as a position
            // in m_UnifiedControlDeviceList, and that device is set online.
            if (m_StateHandler.CurrDeviceRunStates == CommonEnum.DeviceRunStates.Aborted)
            {
                List<int> deviceIndexList = new List<int>();
                m_StateHandler.GetIndexListForUnifiedDeviceInThisRunState(CommonEnum.DeviceRunStates.Aborted, ref deviceIndexList);
                for (int i = 0; i < deviceIndexList.Count; i++ )
                {
                    int deviceIndex = deviceIndexList[i];
                    m_UnifiedControlDeviceList[deviceIndex].SetDeviceActiveState(ERCDeviceActivityState.Online);
                }
                
            }
        }

        public IRCInjectionInfo GetCurrInjectionInfo()
        {
            return m_InjectionInfo;
        }

        public void MonitorRunThreadFunc()
        {
            try
            {
                TraceMe.Entry(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::MonitorRunThreadFunc");
                // Polls every 100 ms until the worker reports the start or stops running. The
                // event fires only when the start flag is set, so a run stopped by the user, a
                // timeout or an exception ends this thread without an event.
                while (!m_DeviceHasStartTheRun && m_RunThreadRunning)
                {
                    Thread.Sleep(100);
                }
                if (m_DeviceHasStartTheRun)
                {
                    m_ListenOutGointEvent.OnFireDeviceHasStartTheRun();
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::MonitorRunThreadFunc", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::MonitorRunThreadFunc");
            }
        }

        public void RunThreadFunc()
        {
            // The worker runs on its own thread. Its exceptions are caught and logged here and
            // never reach the caller of DoOperationPrepareRun.
            try
            {
                TraceMe.Entry(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::RunThreadFunc");
                String strPrint = String.Format("LI: Initialize for run will start soon.\n");
                m_LogHandler.Trace(strPrint);
                // Step one: aborted unified devices are set online and initialization for the run
                // starts. The worker then waits, under the timer, for IsInitializedForRun.
                MakeSureAllDeviceOnline();
                InitializeForRun();
                // The timer is disabled before its interval changes, so counting restarts from
                // this point with the current ready timeout.
                m_RunTimer.Enabled = false;
                m_RunTimer.Interval = m_ReadyTimeOut;
                String timerPrint = String.Format("timer change to {0}ms\n", m_ReadyTimeOut);
                TraceMe.TracePrint(TraceSetGeneral, "TallalorVoyControl::RunThreadFunc", timerPrint);
                m_RunTimer.Enabled = true;
                m_Wait = true;
                m_TimeOut = false;
                // Each pass sleeps 100 ms and then polls. The loop ends on initialization, on the
                // timer clearing m_Wait, or on a kill request.
                while (m_Wait && !m_KillRunThread)
                {
                    Thread.Sleep(100);
                    if (IsInitializedForRun())
                    {
                        m_RunTimer.Enabled = false;
                        IssueReady();
                        break;
                    }
                }

                // In this first wait, a kill request is handled before a timeout.
                if (m_KillRunThread)
                {
                    StopRunThreadOnUserRequest();
                    return;
                }

                // On timeout the error state is raised and logged and the worker returns; the
                // finally block clears the run flags and stops the timer.
                if (m_TimeOut)
                {
                    m_StateHandler.RecomputeErrorState(CommonEnum.DeviceErrorStates.DeviceError);
                    m_StateHandler.ProcessLogError("LogicalInstrument", ELogErrorCodes.LogGenericError, global::LanvoLin.Properties.Resources.IDS_READY_FOR_RUN_TIMEOUT,
                                            global::LanvoLin.Properties.Resources.IDS_READY_FOR_RUN_TIMEOUT);
                    TraceMe.TracePrint(TraceSetGeneral, "TallalorVoyControl::RunThreadFunc", global::LanvoLin.Properties.Resources.IDS_READY_FOR_RUN_TIMEOUT);
                    return;
                }

                // Step two: the prepared method's module methods are downloaded, and its
                // pretreatments when requested. An exception here ends the worker through the
                // catch below.
                downloadLCOnlyMethodsForCurrentRun();
                if (m_PerformPretreatment)
                {
                    downloadLCOnlyPretreatmentsForCurrentRun();
                }

                // The timer is re-enabled without a new interval, so the injection-readiness wait
                // gets the same ready timeout. Sample extensions are pushed to devices before
                // polling starts.
                m_Wait = true;
                m_TimeOut = false;
                m_RunTimer.Enabled = true;
                OverrideSampleExtentions();
                while (m_Wait && !m_KillRunThread)
                {
                    Thread.Sleep(100);
                    if (IsReadyForInjection())
                    {
                        m_RunTimer.Enabled = false;
                        break;
                    }
                }

                // In this second wait, a timeout is checked before a kill request.
                if (m_TimeOut)
                {
                    m_StateHandler.RecomputeErrorState(CommonEnum.DeviceErrorStates.DeviceError);
                    m_StateHandler.ProcessLogError("LogicalInstrument", ELogErrorCodes.LogGenericError, global::LanvoLin.Properties.Resources.IDS_READY_FOR_INJECTION_TIMEOUT,
                                            global::LanvoLin.Properties.Resources.IDS_READY_FOR_INJECTION_TIMEOUT);
                    TraceMe.TracePrint(TraceSetGeneral, "TallalorVoyControl::RunThreadFunc", "ReadyForInjection time out");
                    return;
                }

                if (m_KillRunThread)
                {
                    StopRunThreadOnUserRequest();
                    return;
                }

                // Step three: the worker waits with no time limit for DoOperationStartRun to set
                // the request flag. Apart from that, only a kill request ends this wait.
                while (!m_RequestStartRun)
                {
                    Thread.Sleep(100);
                    if (m_KillRunThread)
                    {
                        StopRunThreadOnUserRequest();
                        return;
                    }
                }

                // Step four, equilibration: the counter adds 100 per sleep, so the wait is
                // m_EquilibTime rounded up to a multiple of 100 ms; 90000 ms takes 900 sleeps. A
                // kill request is checked after each sleep.
                int waitedTime = 0;
                while (waitedTime < m_EquilibTime)
                {
                    Thread.Sleep(100);
                    waitedTime += 100;
                    if (m_KillRunThread)
                    {
                        StopRunThreadOnUserRequest();
                        return;
                    }
                }

                lock (this)
                {
                }

                // Last kill check before the devices are started.
                if (m_KillRunThread)
                {
                    StopRunThreadOnUserRequest();
                    return;
                }
                DoAutoStartRun();

                // m_DeviceHasStartTheRun is set before m_RunThreadRunning is cleared. The monitor
                // loop stops when either changes, so the reverse order could let it see the worker
                // stopped without the start flag and skip the event.
                m_KillRunThread = false;
                m_DeviceHasStartTheRun = true;
                m_RunThreadRunning = false;
                TraceMe.TracePrint(TraceSetGeneral, "TallalorVoyControl::RunThreadFunc", "m_RunThreadRunning has been set to false.\n");
            }
            catch (Exception ex)
            {
                // Flags are cleared and the message is logged through the state handler, so an
                // exception ends the run without leaving the worker marked as running.
                m_KillRunThread = false;
                m_RunThreadRunning = false;
                TraceMe.TracePrint(TraceSetGeneral, "TallalorVoyControl::RunThreadFunc", "m_RunThreadRunning has been set to false.\n");
                m_StateHandler.ProcessLogError("Device driver exception:", ELogErrorCodes.LogGenericError, ex.Message, ex.Message);
                TraceMe.TracePrint(TraceSetGeneral, "TallalorVoyControl::RunThreadFunc", ex.Message);
            }
            finally
            {
                // Runs on every exit path, early returns included, so the next
                // DoOperationPrepareRun is not rejected as a run in progress and the timer is off.
                m_KillRunThread = false;
                m_RunThreadRunning = false;
                TraceMe.TracePrint(TraceSetGeneral, "TallalorVoyControl::RunThreadFunc", "m_RunThreadRunning has been set to false.\n");
                m_RunTimer.Enabled = false;
                TraceMe.Exit(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::RunThreadFunc");
            }
        }

        private void StopRunThreadOnUserRequest()
        {
            // Clears the worker flags itself and raises a log event with the run-stopped-by-user
            // code. The finally block of RunThreadFunc clears the flags again afterwards.
            m_KillRunThread = false;
            m_RunThreadRunning = false;
            TraceMe.TracePrint(TraceSetGeneral, "TallalorVoyControl::RunThreadFunc", "m_RunThreadRunning has been set to false.\n");
            m_ListenOutGointEvent.OnFireLogErrorEvent(global::LanvoLin.Properties.Resources.IDS_LI, ELogErrorCodes.LogRunStoppedByUser,
                    global::LanvoLin.Properties.Resources.IDS_USER_STOP_RUN_BEFORE_RUN, global::LanvoLin.Properties.Resources.IDS_USER_STOP_RUN_BEFORE_RUN);
        }

        private void OverrideSampleExtentions()
        {
            string tracer = "TallalorVoyControl.OverrideSampleExtentions";
            TraceMe.Entry(TraceSetGeneral, tracer);
            try
            {
                // Called by RunThreadFunc before the injection-readiness wait; it pushes sample
                // extension values from the run's sample info to unified devices.
                IDeviceColumnManager columnManager = ColumnManager;
                // A null result from GetColumns is treated as empty, and only device columns are
                // kept. With none left, the method returns without reading the sample info.
                IDeviceColumn[] columns = (columnManager.GetColumns() ?? new IWorklistColumn[0]).OfType<IDeviceColumn>().ToArray();
                TraceMe.TraceInfo(TraceSetDetail, tracer, "Found '{0}' sample extensions (device specific columns) for all devices.",
                                  columns.Length.ToString(CultureInfo.InvariantCulture));
                if (columns.Length < 1)
                {
                    return;
                }

                // The sample info XML of the current run context is loaded into a SampleInfo
                // object for matching against the columns.
                string sampleInfoXml = RunContext.Current.SampleInfoXml;
                SampleInfo sampleInfo = new SampleInfo();
                sampleInfo.ReadInMemoryXml(sampleInfoXml);

                // Field rows with a type, a name and a non-empty value are paired with every
                // device column whose name matches ignoring case. The pairs are grouped by the
                // column's device ID, also ignoring case. Example: a row "temp" with value "30"
                // and a column "Temp" of device d1 form one pair in group d1.
                var deviceGroups = (from row in sampleInfo.Field.OfType<SampleInfo.FieldRow>()
                                    where !row.IsFieldTypeNull() && !row.IsNameNull() && !row.IsValueNull() && !string.IsNullOrEmpty(row.Value)
                                    from column in columns
                                    where string.Equals(row.Name, ((IWorklistColumn)column).Name, StringComparison.OrdinalIgnoreCase)
                                    select new { Column = column, SampleRow = row })
                                   .GroupBy(cr => cr.Column.DeviceId, StringComparer.OrdinalIgnoreCase)
                                   .ToArray();
                TraceMe.TraceInfo(TraceSetDetail, tracer, "Found '{0}' devices that support sample extensions.",
                                  deviceGroups.Length.ToString(CultureInfo.InvariantCulture));

                IRCKeyValue keyValue = null;
                string errorText = null;
                foreach (var deviceGroup in deviceGroups)
                {
                    string deviceId = deviceGroup.Key;
                    // The group's device ID must match a unified device's DeviceId, ignoring case;
                    // single-control devices are not considered. A group with no matching device
                    // is traced as an error and skipped.
                    UnifiedSingleControlDevice device = m_UnifiedControlDeviceList.FirstOrDefault(
                        d => string.Equals(d.DeviceId, deviceId, StringComparison.OrdinalIgnoreCase));
                    if (device == null)
                    {
                        TraceMe.TraceError(TraceSetDetail, tracer, "UnifiedSingleControlDevice - deviceID: '{0}' not found.", deviceId);
                        continue;
                    }

                    List<IRCKeyValue> keyValues = new List<IRCKeyValue>();
                    foreach (var item in deviceGroup)
                    {
                        // A value the column cannot convert, or a conversion that yields null,
                        // stops the whole override with InvalidOperationException. In
                        // RunThreadFunc that ends the worker through its catch.
                        if (!item.Column.TryCreateValue(item.SampleRow.Value, out keyValue, out errorText))
                        {
                            throw new InvalidOperationException("Failed to create IRCKeyValue for sample extension- " + ((IWorklistColumn)item.Column).Name);
                        }
                        if (keyValue == null)
                        {
                            throw new InvalidOperationException("Failed to create IRCKeyValue for sample extension- " + ((IWorklistColumn)item.Column).Name);
                        }
                        keyValues.Add(keyValue);
                    }
                    TraceMe.TraceInfo(TraceSetDetail, tracer, "Attempting to override '{0}' sample sample extensions for deviceID: {1}",
                                      keyValues.Count.ToString(CultureInfo.InvariantCulture), deviceId);
                    // All converted values for one device are passed in a single call.
                    device.SetSampleExtensionValues(keyValues.ToArray());
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceSetGeneral, tracer, ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceSetGeneral, tracer);
            }
        }

        public void GetResourceProperties(string identifier, string[] IDs, out string resourcePropertyXMLStr)
        {
            resourcePropertyXMLStr = string.Empty;
            try
            {
                TraceMe.Entry(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::GetResourceProperties");
                // The helper is shared with every device wrapper: it is cleared, each enabled
                // device fills it, and its XML is returned. identifier and IDs are passed
                // unchanged to every enabled device.
                m_resourceXMLHelper.ClearNameValueItem();
                int nDevice = m_UnifiedControlDeviceList.Count;
                for (int i = 0; i < nDevice; i++)
                {
                    if (IsUnifiedDeviceEnabled(i))
                    {
                        m_UnifiedControlDeviceList[i].GetResourceProperties(identifier, IDs);
                    }
                }
                nDevice = m_ControlDeviceList.Count;
                for (int i = 0; i < nDevice; i++)
                {
                    if (IsDeviceEnabled(i))
                    {
                        m_ControlDeviceList[i].GetResourceProperties(identifier, IDs);
                    }
                }
                m_resourceXMLHelper.GetNameValueXMLString(out resourcePropertyXMLStr);
                TraceMe.TracePrint(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::GetResourceProperties", resourcePropertyXMLStr);
            }
            catch (Exception ex)
            {
                m_LogHandler.Trace("There is an exception catched in GetResourceProperties.\n");
                m_LogHandler.Trace(ex.Message);
                TraceMe.TracePrint(TraceSetGeneral, "TallalorVoyControl::GetResourceProperties",
                                ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::GetResourceProperties");
            }
        }

        public void LoadRunPriorityList()
        {
            try
            {
                TraceMe.Entry(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::LoadRunPriorityList");
                // The file path is the acquisition home with
                // Configuration\system\LI\RunPriorityList.xml appended, with no separator inserted
                // between the two parts.
                PelriBex.PelriBex systemHelper = new PelriBex.PelriBex();
                string acqHome = systemHelper.GetAcqHome();
                string fileName = string.Format("{0}Configuration\\system\\LI\\RunPriorityList.xml", acqHome);
                XmlDocument doc = new XmlDocument();
                // A null XmlResolver stops the document from resolving external resources, such as
                // DTDs, while it loads.
                doc.XmlResolver = null;
                doc.Load(fileName);
                XmlNode firstNode = doc.FirstChild;
                XmlNode priorityListNode = null;
                // The search starts at the sibling after the document's first child, so the file
                // needs a leading node, such as the XML declaration, before the RunPriorityList
                // element. If none matches, the list stays empty.
                for (XmlNode node = firstNode.NextSibling; node != null; node = node.NextSibling)
                {
                    if (node.Name == "RunPriorityList")
                    {
                        priorityListNode = node;
                        break;
                    }
                }
                if (priorityListNode != null)
                {
                    // Each child node's inner text is added as one resource name, in document
                    // order. That order is the priority order used by PerformInjection and
                    // PerformPretreatInjection.
                    foreach (XmlNode childNode in priorityListNode.ChildNodes)
                    {
                        m_RunPriorityList.Add(childNode.InnerText);
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceSetGeneral, "TallalorVoyControl::LoadRunPriorityList", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::LoadRunPriorityList");
            }
        }

        public void DoGetActualItems(out string actualInfoXML)
        {
            try
            {
                TraceMe.Entry(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::DoGetActualItems");
                // Items from every enabled device are added under that device's resource name.
                // Each item must be an ITallalorVoyNameValueItem, or the cast throws.
                m_actualXMLHelper.ClearNameValueItem();
                ArrayList actualItems = null;
                int nDevice = m_UnifiedControlDeviceList.Count;
                for (int i = 0; i < nDevice; i++)
                {
                    if (IsUnifiedDeviceEnabled(i))
                    {
                        m_UnifiedControlDeviceList[i].GetActualItems(out actualItems);
                        if (actualItems != null)
                        {
                            for (int j = 0; j < actualItems.Count; j++)
                            {
                                m_actualXMLHelper.AddNameValueItem(m_UnifiedControlDeviceList[i].GetResourceName(), (ITallalorVoyNameValueItem)actualItems[j]);
                            }
                        }
                    }
                }
                nDevice = m_ControlDeviceList.Count;
                for (int i = 0; i < nDevice; i++)
                {
                    if (IsDeviceEnabled(i))
                    {
                        m_ControlDeviceList[i].GetActualItems(out actualItems);
                        if (actualItems != null)
                        {
                            for (int j = 0; j < actualItems.Count; j++)
                            {
                                m_actualXMLHelper.AddNameValueItem(m_ControlDeviceList[i].GetResourceName(), (ITallalorVoyNameValueItem)actualItems[j]);
                            }
                        }
                    }
                }
                m_actualXMLHelper.GetNameValueXMLString(out actualInfoXML);
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceSetGeneral, "TallalorVoyControl::DoGetActualItems", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::DoGetActualItems");
            }
        }

        public void DoGetActualValues(string[] actualItems, out string[] actualValues)
        {
            try
            {
                TraceMe.Entry(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::DoGetActualValues");
                // Every enabled device overwrites actualValues, so the values of the last enabled
                // device are returned, or null when no device is enabled.
                actualValues = null;
                int nDevice = m_UnifiedControlDeviceList.Count;
                for (int i = 0; i < nDevice; i++)
                {
                    if (IsUnifiedDeviceEnabled(i))
                    {
                        m_UnifiedControlDeviceList[i].GetActualValues(actualItems, out actualValues);
                    }
                }
                nDevice = m_ControlDeviceList.Count;
                for (int i = 0; i < nDevice; i++)
                {
                    if (IsDeviceEnabled(i))
                    {
                        m_ControlDeviceList[i].GetActualValues(actualItems, out actualValues);
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceSetGeneral, "TallalorVoyControl::DoGetActualValues", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::DoGetActualValues");
            }
        }

        public void DoGetDeviceResourceProperty(string resourceName, ref string[] ids, out object[] values)
        {
            try
            {
                TraceMe.Entry(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::DoGetDeviceResourceProperty");
                values = null;
                // Only the first enabled device is asked, unified devices first; isDone stops both
                // loops after it. The resource name is passed to that device, and values stay null
                // when no device is enabled.
                bool isDone = false;
                int nDevice = m_UnifiedControlDeviceList.Count;
                for (int i = 0; i < nDevice && !isDone; i++)
                {
                    if (IsUnifiedDeviceEnabled(i))
                    {
                        m_UnifiedControlDeviceList[i].GetDeviceResourceProperty(resourceName, ref ids, out values);
                        isDone = true;
                    }
                }
                nDevice = m_ControlDeviceList.Count;
                for (int i = 0; i < nDevice && !isDone; i++)
                {
                    if (IsDeviceEnabled(i))
                    {
                        m_ControlDeviceList[i].GetDeviceResourceProperty(resourceName, ref ids, out values);
                        isDone = true;
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceSetGeneral, "TallalorVoyControl::DoGetDeviceResourceProperty", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::DoGetDeviceResourceProperty");
            }
        }

        public void DoSetDeviceResourceProperty(string resourceName, string[] ids, object[] values)
        {
            try
            {
                TraceMe.Entry(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::DoSetDeviceResourceProperty");
                // Every enabled device receives the same resource name, ids and values.
                int nDevice = m_UnifiedControlDeviceList.Count;
                for (int i = 0; i < nDevice; i++)
                {
                    if (IsUnifiedDeviceEnabled(i))
                    {
                        m_UnifiedControlDeviceList[i].SetDeviceResourceProperty(resourceName, ids, values);
                    }
                }
                nDevice = m_ControlDeviceList.Count;
                for (int i = 0; i < nDevice; i++)
                {
                    if (IsDeviceEnabled(i))
                    {
                        m_ControlDeviceList[i].SetDeviceResourceProperty(resourceName, ids, values);
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceSetGeneral, "TallalorVoyControl::DoSetDeviceResourceProperty", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::DoSetDeviceResourceProperty");
            }
        }

        public void downloadLCOnlyMethodsForCurrentRun()
        {
            try
            {
                TraceMe.Entry(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::downloadLCOnlyMethodsForCurrentRun");
                // m_currentMethodForRun must be set by DoOperationPrepareRun. Each module method
                // goes to the device whose resource name equals the module name, unified devices
                // first. It is downloaded with the system-ready flag set and then given to the
                // process interface. Modules without a matching device are skipped, and the enable
                // masks are not consulted.
                for (int i = 0; i < m_currentMethodForRun.ModuleMethods.Count; i++)
                {
                    string moduleName = m_currentMethodForRun.ModuleMethods[i].ModuleName;
                    bool isFound = false;
                    for (int j = 0; j < m_UnifiedControlDeviceList.Count; j++)
                    {
                        if (m_UnifiedControlDeviceList[j].GetResourceName().Equals(moduleName))
                        {
                            try
                            {
                                m_UnifiedControlDeviceList[j].DownloadMethod(m_currentMethodForRun.ModuleMethods[i].Method, true);
                            }
                            catch (Exception e)
                            {
                                // As in DownloadMethod, a unified download failure is rethrown as
                                // a new exception built from the user-facing text.
                                string error = string.Format(global::LanvoLin.Properties.Resources.IDS_DOWNLOADMETHOE_EXCEPTION, m_currentMethodForRun.ModuleMethods[i].Method, e.Message);
                                TraceMe.TracePrint(TraceSetGeneral, "TallalorVoyControl::DownloadMethod", error);
                                string userError = string.Format(global::LanvoLin.Properties.Resources.IDS_DOWNLOADMETHOE_EXCEPTION_FOR_USER, e.Message);
                                throw new Exception(userError);
                            }
                            try
                            {
                                m_UnifiedControlDeviceList[j].UpdateProcessIFMethod(m_currentMethodForRun.ModuleMethods[i].Method);
                            }
                            catch (Exception ex)
                            {
                                TraceMe.TracePrint(TraceSetGeneral, "TallalorVoyControl::DownloadMethod", ex.Message);
                                throw;
                            }
                            isFound = true;
                            break;
                        }
                    }
                    if (!isFound)
                    {
                        for (int j = 0; j < m_ControlDeviceList.Count; j++)
                        {
                            if (m_ControlDeviceList[j].GetResourceName().Equals(moduleName))
                            {
                                m_ControlDeviceList[j].DownloadMethod(m_currentMethodForRun.ModuleMethods[i].Method, true);
                                m_ControlDeviceList[j].UpdateProcessIFMethod(m_currentMethodForRun.ModuleMethods[i].Method);
                                isFound = true;
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::downloadLCOnlyMethodsForCurrentRun", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::downloadLCOnlyMethodsForCurrentRun");
            }
        }

        public void downloadLCOnlyPretreatmentsForCurrentRun()
        {
            try
            {
                TraceMe.Entry(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::downloadLCOnlyPretreatmentsForCurrentRun");
                // Pretreatments are matched by module name in the same way. Unified devices
                // receive them through DownloadPretreatment, and single-control devices through
                // DownloadMethod and UpdateProcessIFMethod.
                for (int i = 0; i < m_currentMethodForRun.Pretreatment.Count; i++)
                {
                    string moduleName = m_currentMethodForRun.Pretreatment[i].ModuleName;
                    bool isFound = false;
                    for (int j = 0; j < m_UnifiedControlDeviceList.Count; j++)
                    {
                        if (m_UnifiedControlDeviceList[j].GetResourceName().Equals(moduleName))
                        {
                            try
                            {
                                m_UnifiedControlDeviceList[j].DownloadPretreatment(m_currentMethodForRun.Pretreatment[i].Method);
                            }
                            catch (Exception e)
                            {
                                string error = string.Format(global::LanvoLin.Properties.Resources.IDS_DOWNLOADMETHOE_EXCEPTION, m_currentMethodForRun.Pretreatment[i].Method, e.Message);
                                TraceMe.TracePrint(TraceSetGeneral, "TallalorVoyControl::DownloadMethod", error);
                                string userError = string.Format(global::LanvoLin.Properties.Resources.IDS_DOWNLOADMETHOE_EXCEPTION_FOR_USER, e.Message);
                                throw new Exception(userError);
                            }
                            isFound = true;
                            break;
                        }
                    }
                    if (!isFound)
                    {
                        for (int j = 0; j < m_ControlDeviceList.Count; j++)
                        {
                            if (m_ControlDeviceList[j].GetResourceName().Equals(moduleName))
                            {
                                m_ControlDeviceList[j].DownloadMethod(m_currentMethodForRun.Pretreatment[i].Method, true);
                                m_ControlDeviceList[j].UpdateProcessIFMethod(m_currentMethodForRun.Pretreatment[i].Method);
                                isFound = true;
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::downloadLCOnlyPretreatmentsForCurrentRun", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::downloadLCOnlyPretreatmentsForCurrentRun");
            }
        }

        public void SaveSCICData()
        {
            try
            {
                TraceMe.Entry(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::SaveSCICData");
                // Called through the state handler's save event. Each enabled SCIC device writes
                // through the shared writer, the writer is closed, and only then is the raw data
                // state reported as not acquiring.
                int nDevice = m_ControlDeviceList.Count;
                for (int i = 0; i < nDevice; i++)
                {
                    if (IsDeviceEnabled(i))
                    {
                        SCICControlDevice scicControlDevice = m_ControlDeviceList[i] as SCICControlDevice;
                        if (scicControlDevice != null)
                        {
                            scicControlDevice.SaveSCICData(m_Lcwriter);
                        }
                    }
                }
                m_Lcwriter.Close();
                m_StateHandler.FireRawDataNotAcquiring();
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::SaveSCICData", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceProcSets.LCMSAcquisition.LogicalInstrument, "TallalorVoyControl::SaveSCICData");
            }
        }

        private void RunTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Runs on a timer thread. Disabling the timer keeps it from firing again; clearing
            // m_Wait ends the current wait loop in RunThreadFunc, and m_TimeOut tells it why the
            // wait ended.
            m_RunTimer.Enabled = false;
            m_Wait = false;
            m_TimeOut = true;
        }

        internal ICombinedInstrumentStatus GetCombinedInstrumentStatus()
        {
            string tracer = "TallalorVoyControl.GetCombinedInstrumentStatus";
            TraceMe.Entry(TraceSetGeneral, tracer);
            try
            {
                // The four overall states come from the state handler. The ready, error and
                // connection texts are built from per-device infos, while the run state gets empty
                // text.
                DeviceReadyState readyState = new DeviceReadyState(m_StateHandler.CurrDeviceReadyStates, GetNotReadyText());
                DeviceErrorState errorState = new DeviceErrorState(m_StateHandler.CurrDeviceErrorStates, GetErrorText());
                DeviceRunState runState = new DeviceRunState(m_StateHandler.CurrDeviceRunStates, string.Empty);
                DeviceConnectionState connectionState = new DeviceConnectionState(m_StateHandler.CurrConnectionStates, GetConnectionText());
                ICombinedInstrumentStatus status = new TallalorVoyCombinedInstrumentStatus(readyState, errorState, runState, connectionState);
                return status;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceSetGeneral, tracer, ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceSetGeneral, tracer);
            }
        }

        private string GetNotReadyText()
        {
            string tracer = "TallalorVoyControl.GetNotReadyText";
            TraceMe.Entry(TraceSetDetail, tracer);
            try
            {
                // Not-ready lines are gathered from every unified device and from SCIC single
                // devices; non-SCIC single devices add nothing.
                string notReadyText = string.Empty;
                foreach (UnifiedSingleControlDevice unifiedDevice in m_UnifiedControlDeviceList)
                {
                    IRCBasicStates basicStates = unifiedDevice.GetBasicStates();
                    IRCBasicStateInfos basicStateInfos = unifiedDevice.GetBasicStateInfos();
                    notReadyText = GetDeviceNotReadyText(notReadyText, unifiedDevice.GetResourceName(), basicStates, basicStateInfos);
                }
                foreach (SingleControlDevice device in m_ControlDeviceList)
                {
                    SCICControlDevice scicControlDevice = device as SCICControlDevice;
                    if (scicControlDevice != null)
                    {
                        IRCBasicStates basicStates = scicControlDevice.GetBasicStates();
                        IRCBasicStateInfos basicStateInfos = scicControlDevice.GetBasicStateInfos();
                        notReadyText = GetDeviceNotReadyText(notReadyText, scicControlDevice.GetResourceName(), basicStates, basicStateInfos);
                    }
                }
                return notReadyText;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceSetDetail, tracer, ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceSetDetail, tracer);
            }
        }

        private static string GetDeviceNotReadyText(string notReadyReason, string resourceName, IRCBasicStates basicStates, IRCBasicStateInfos basicStateInfos)
        {
            string tracer = "TallalorVoyControl.GetDeviceNotReadyText";
            TraceMe.Entry(TraceProcSets.LCMSAcquisition.LogicalInstrument, tracer);
            try
            {
                // A device that is not NotReady returns the text unchanged, and a NotReady device
                // with no infos returns string.Empty. Otherwise each non-empty info adds a
                // "resource: info" line joined with Environment.NewLine. Example: empty reason,
                // resource P, infos ["a", "", "b"] give "P: a", then "P: a", a newline and "P: b".
                if (basicStates.ReadyState == EDeviceReadyStates.NotReady)
                {
                    if (basicStateInfos.NotReadyInfo == null || basicStateInfos.NotReadyInfo.Length <= 0)
                    {
                        TraceMe.TraceWarning(TraceProcSets.LCMSAcquisition.LogicalInstrument, tracer, "Basic state infos are empty.");
                        return string.Empty;
                    }
                    foreach (string info in basicStateInfos.NotReadyInfo)
                    {
                        if (!string.IsNullOrEmpty(info))
                        {
                            if (!string.IsNullOrEmpty(notReadyReason))
                            {
                                notReadyReason = string.Format("{0}{1}{2}: {3}", notReadyReason, Environment.NewLine, resourceName, info);
                            }
                            else
                            {
                                notReadyReason = string.Format("{0}: {1}", resourceName, info);
                            }
                        }
                    }
                }
                return notReadyReason;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceProcSets.LCMSAcquisition.LogicalInstrument, tracer, ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceProcSets.LCMSAcquisition.LogicalInstrument, tracer);
            }
        }

        private string GetErrorText()
        {
            string tracer = "TallalorVoyControl.GetErrorText";
            TraceMe.Entry(TraceSetDetail, tracer);
            try
            {
                // Same gathering as GetNotReadyText, for error infos.
                string errorText = string.Empty;
                foreach (UnifiedSingleControlDevice unifiedDevice in m_UnifiedControlDeviceList)
                {
                    IRCBasicStates basicStates = unifiedDevice.GetBasicStates();
                    IRCBasicStateInfos basicStateInfos = unifiedDevice.GetBasicStateInfos();
                    errorText = GetDeviceErrorText(errorText, unifiedDevice.GetResourceName(), basicStates, basicStateInfos);
                }
                foreach (SingleControlDevice device in m_ControlDeviceList)
                {
                    SCICControlDevice scicControlDevice = device as SCICControlDevice;
                    if (scicControlDevice != null)
                    {
                        IRCBasicStates basicStates = scicControlDevice.GetBasicStates();
                        IRCBasicStateInfos basicStateInfos = scicControlDevice.GetBasicStateInfos();
                        errorText = GetDeviceErrorText(errorText, scicControlDevice.GetResourceName(), basicStates, basicStateInfos);
                    }
                }
                return errorText;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceSetDetail, tracer, ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceSetDetail, tracer);
            }
        }

        private static string GetDeviceErrorText(string errorReason, string resourceName, IRCBasicStates basicStates, IRCBasicStateInfos basicStateInfos)
        {
            string tracer = "TallalorVoyControl.GetDeviceErrorText";
            TraceMe.Entry(TraceProcSets.LCMSAcquisition.LogicalInstrument, tracer);
            try
            {
                // Same rules as GetDeviceNotReadyText, driven by the Error state and ErrorInfo.
                if (basicStates.ErrorState == EDeviceErrorStates.Error)
                {
                    if (basicStateInfos.ErrorInfo == null || basicStateInfos.ErrorInfo.Length <= 0)
                    {
                        TraceMe.TraceWarning(TraceProcSets.LCMSAcquisition.LogicalInstrument, tracer, "Basic state infos are empty.");
                        return string.Empty;
                    }
                    foreach (string info in basicStateInfos.ErrorInfo)
                    {
                        if (!string.IsNullOrEmpty(info))
                        {
                            if (!string.IsNullOrEmpty(errorReason))
                            {
                                errorReason = string.Format("{0}{1}{2}: {3}", errorReason, Environment.NewLine, resourceName, info);
                            }
                            else
                            {
                                errorReason = string.Format("{0}: {1}", resourceName, info);
                            }
                        }
                    }
                }
                return errorReason;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceProcSets.LCMSAcquisition.LogicalInstrument, tracer, ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceProcSets.LCMSAcquisition.LogicalInstrument, tracer);
            }
        }

        private string GetConnectionText()
        {
            string tracer = "TallalorVoyControl.GetConnectionText";
            TraceMe.Entry(TraceSetDetail, tracer);
            try
            {
                // Same gathering as GetNotReadyText, for offline infos.
                string connectionText = string.Empty;
                foreach (UnifiedSingleControlDevice unifiedDevice in m_UnifiedControlDeviceList)
                {
                    IRCBasicStates basicStates = unifiedDevice.GetBasicStates();
                    IRCBasicStateInfos basicStateInfos = unifiedDevice.GetBasicStateInfos();
                    connectionText = GetDeviceConnectionText(connectionText, unifiedDevice.GetResourceName(), basicStates, basicStateInfos);
                }
                foreach (SingleControlDevice device in m_ControlDeviceList)
                {
                    SCICControlDevice scicControlDevice = device as SCICControlDevice;
                    if (scicControlDevice != null)
                    {
                        IRCBasicStates basicStates = scicControlDevice.GetBasicStates();
                        IRCBasicStateInfos basicStateInfos = scicControlDevice.GetBasicStateInfos();
                        connectionText = GetDeviceConnectionText(connectionText, scicControlDevice.GetResourceName(), basicStates, basicStateInfos);
                    }
                }
                return connectionText;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceSetDetail, tracer, ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceSetDetail, tracer);
            }
        }

        private static string GetDeviceConnectionText(string connectionReason, string resourceName, IRCBasicStates basicStates, IRCBasicStateInfos basicStateInfos)
        {
            string tracer = "TallalorVoyControl.GetDeviceConnectionText";
            TraceMe.Entry(TraceProcSets.LCMSAcquisition.LogicalInstrument, tracer);
            try
            {
                // Same rules as GetDeviceNotReadyText, driven by the Offline connection state and
                // OfflineInfo.
                if (basicStates.ConnectionState == EDeviceConnectionStates.Offline)
                {
                    if (basicStateInfos.OfflineInfo == null || basicStateInfos.OfflineInfo.Length <= 0)
                    {
                        TraceMe.TraceWarning(TraceProcSets.LCMSAcquisition.LogicalInstrument, tracer, "Basic state infos are empty.");
                        return string.Empty;
                    }
                    foreach (string info in basicStateInfos.OfflineInfo)
                    {
                        if (!string.IsNullOrEmpty(info))
                        {
                            if (!string.IsNullOrEmpty(connectionReason))
                            {
                                connectionReason = string.Format("{0}{1}{2}: {3}", connectionReason, Environment.NewLine, resourceName, info);
                            }
                            else
                            {
                                connectionReason = string.Format("{0}: {1}", resourceName, info);
                            }
                        }
                    }
                }
                return connectionReason;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceProcSets.LCMSAcquisition.LogicalInstrument, tracer, ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceProcSets.LCMSAcquisition.LogicalInstrument, tracer);
            }
        }
    }
}
