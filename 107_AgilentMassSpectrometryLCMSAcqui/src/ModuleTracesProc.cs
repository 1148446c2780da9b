/*
 * Registers acquisition devices with a fixed set of trace engines that share one signal buffer,
 * then polls those engines on two 2-second timers. The constructor builds the engines and the
 * signal buffer service. IInit registers devices and fills the control and process interface
 * arrays indexed by device number, then starts the monitor timer, which polls only the
 * monitor-type engines for as long as it runs. IStartRun needs IInit and SetDataFilePath to have
 * run first; it starts the run timer, which polls the other engines until every one reports its
 * run complete. It then saves all data, raises OnRunComplete and signals that raw data is no
 * longer being acquired. Both timer handlers run on thread-pool threads and read the shared
 * interface arrays and writer.
 */
using System;
using System.Collections.Generic;
using System.Timers;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;
using Agilent.MassSpectrometry.LCMSAcquisition.BralaLix;
using SelleDor.Properties;
using ExceptionHandler = Agilent.MassSpectrometry.LCMSAcquisition.BravaTro;

namespace Agilent.MassSpectrometry.LCMSAcquisition.SelleDor
{
    /// <summary>
    /// Public methods wrap their work in TraceMe entry and exit logging and rethrow errors after
    /// logging them. Timer handlers report errors through OutgoingEvent instead of throwing.
    /// </summary>
    public class ModuleTracesProc : IModuleTracesProc
    {

        #region Field Declarations

        /// <summary>
        /// Resource names in registration order; a name's position is the device index handed to
        /// the signal buffer and the engines. The count also sizes the control and process
        /// interface arrays.
        /// </summary>
        protected List<string> m_RCDeviceNameVsDeviceIdxCollection = new List<string>();
        protected string[] m_deviceNameString = null;
        protected InteractSignalBuffer m_InteractSignalBuffer;
        /// <summary>
        /// Filled once in the constructor in a fixed order; each timer handler picks its engines by
        /// GetTraceType rather than by position.
        /// </summary>
        protected List<TraceEnginBase> m_TraceEnginCollection = null;
        /// <summary>
        /// Indexed by device index and null until GetControlIFList or SetControlIFs runs.
        /// SaveAllData and the run-complete path read its Length as the device count, so it must be
        /// set before either.
        /// </summary>
        protected object[] m_ControlIFList = null;
        protected object[] m_ProcessIFList = null;
        protected bool m_OnlineTesting = false;
        protected bool m_TestMode = false;
        /// <summary>
        /// One instance is shared with the chrom, aux and UV spectrum engines, so their raw-data
        /// and error events reach subscribers through the same object this class fires on.
        /// </summary>
        protected OutgoingEvent m_OutgoingEvent = new OutgoingEvent();
        /// <summary>
        /// Set by IStartRun; before the first run the monitor timer passes null to the engines.
        /// </summary>
        protected Acquisition.ILCDataWriter m_Lcwriter = null;
        protected string m_DataFilePath = null;
        /// <summary>
        /// Makes eRawDataAcquiring fire once per run; the run-complete path clears it.
        /// </summary>
        protected bool m_HasFireRawDataAcquiring;

        public delegate void RunStopHandler(object tranceHandler, EventArgs msg);
        /// <summary>
        /// Raised from the run timer's thread-pool thread, not the caller's thread.
        /// </summary>
        public event RunStopHandler OnRunComplete;

        private System.Timers.Timer m_MonitorTraceTimer;
        private System.Timers.Timer m_TraceTimer;

        #endregion Field Declarations

        #region Implementation of IModuleTracesProc
     
        /// <summary>
        /// The signal buffer is created first because every engine takes it in its constructor; the
        /// monitor engines get no OutgoingEvent.
        /// </summary>
        public ModuleTracesProc()
        {
            try
            {
                TraceMe.TR_SET_MODULE("ModuleTrace");
                TraceMe.Entry(TraceMe.TR_FLOW, "IModuleTracesProc::IModuleTracesProc");

                this.m_InteractSignalBuffer = new InteractSignalBuffer();
                // Trace definition.
                m_TraceEnginCollection = new List<TraceEnginBase>();

                // Monitor Trace
                MonitorTraceAcquireEngin monitor = new MonitorTraceAcquireEngin(m_InteractSignalBuffer);
                m_TraceEnginCollection.Add(monitor);

                // Chrom Trace
                // Aux Trace
                ChromTraceAcquireEngin chrom = new ChromTraceAcquireEngin(m_InteractSignalBuffer);
                m_TraceEnginCollection.Add(chrom);
                chrom.OutgoingEvent = m_OutgoingEvent;

                AuxTraceAcquireEngin aux = new AuxTraceAcquireEngin(m_InteractSignalBuffer);
                m_TraceEnginCollection.Add(aux);
                aux.OutgoingEvent = m_OutgoingEvent;

                // UV Spectrum
                UVSpectrumAcquireEngin uv = new UVSpectrumAcquireEngin(m_InteractSignalBuffer);
                m_TraceEnginCollection.Add(uv);
                uv.OutgoingEvent = m_OutgoingEvent;

                // Monitor UV Spectrum
                MonitorUVSpectrumAcquireEngin monitorUV = new MonitorUVSpectrumAcquireEngin(m_InteractSignalBuffer);
                m_TraceEnginCollection.Add(monitorUV);

                // The service is created once here; IInit assumes it already exists when devices
                // are registered.
                this.CreateSignalBufferService();
            }
            catch (Exception exp)
            {
                TraceMe.TracePrint(TraceMe.TR_ERROR, "IModuleTracesProc::IModuleTracesProc", exp.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_FLOW, "IModuleTracesProc::IModuleTracesProc");
            }
        }
     
        public List<string> GetTraceInfoStringCollection()
        {
            return this.m_InteractSignalBuffer.GetTraceInfoStringCollection();
        }

		public bool  IInit(List<DeviceObj> deviceObject)
		{
            bool result = true;

            try
            {
                TraceMe.Entry(TraceMe.TR_FLOW, "IModuleTracesProc::IInit");

                // setup traces
                this.SetupAllTraces(deviceObject);

                // If SetControlIFs supplied an array earlier, this mapping is skipped and
                // m_ProcessIFList stays null for the engines.
                if (this.m_ControlIFList == null)
                {
                    this.GetControlIFList(deviceObject);
                }

                // Both timers fire 2000 ms after being enabled. Their handlers disable and
                // re-enable them, so ticks never overlap.
                m_MonitorTraceTimer = new System.Timers.Timer(2000);//the interval is the time(millisecond) between 2 events
                m_MonitorTraceTimer.Enabled = false;
                m_MonitorTraceTimer.Elapsed += new ElapsedEventHandler(MonitorTraceTimer_Elapsed);

                m_TraceTimer = new System.Timers.Timer(2000);//the interval is the time(millisecond) between 2 events
                m_TraceTimer.Enabled = false;
                m_TraceTimer.Elapsed += new ElapsedEventHandler(TraceTimer_Elapsed);

                // Monitor polling starts right after init; the run timer stays off until
                // IStartRun.
                this.m_MonitorTraceTimer.Enabled = true;
                return result;
            }
            catch (Exception exp)
            {
                TraceMe.TracePrint(TraceMe.TR_ERROR, "IModuleTracesProc::IInit", exp.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_FLOW, "IModuleTracesProc::IInit");
            }
		}

        public void SetDataFilePath(string dataFilePath)
        {
            this.m_DataFilePath = dataFilePath;
        }
		/// <summary>
		/// Monitor engines stop their signal run and every engine's completion flag is cleared
		/// before the run timer starts. The run timer is enabled only after the data file path is
		/// checked, so an empty or null path throws without starting a run.
		/// </summary>
		public bool  IStartRun(Acquisition.ILCDataWriter LCDataWriter)
		{
            try
            {
                TraceMe.Entry(TraceMe.TR_FLOW, "IModuleTracesProc::IStartRun");
                this.m_Lcwriter = LCDataWriter;

                // Monitor engines have their signal run stopped along with having their flag
                // cleared.
                int traceCount = this.m_TraceEnginCollection.Count;
                for (int i = 0; i < traceCount; i++)
                {
                    this.m_TraceEnginCollection[i].SetAllTraceRunComplete(false);
                    MonitorTraceAcquireEngin MonitorTraceEngin = this.m_TraceEnginCollection[i] as MonitorTraceAcquireEngin;
                    if (MonitorTraceEngin != null)
                    {
                        MonitorTraceEngin.StopSignalRun();
                    }
                }

                // Before this check the completion flags are already cleared and the monitor
                // signal runs stopped, so a throw here leaves those changes in place.
                if (this.m_DataFilePath == null || this.m_DataFilePath.Equals(""))
                {
                    TraceMe.TracePrint(TraceMe.TR_ERROR, "IModuleTracesProc::IStartRun",Resources.IDS_EMPTY_DATA_FILE_PATH);
                    ExceptionHandler.ITallalorVoyUserMessage UserLogMessage = new ExceptionHandler.TallalorVoyUserMessage(ExceptionHandler.UserMessageType.Error, Resources.IDS_EMPTY_DATA_FILE_PATH);
                    ExceptionHandler.TallalorVoyException exp = new ExceptionHandler.TallalorVoyException(UserLogMessage);
                    throw exp;
                }
                // Needs IInit to have created the timer; calling this before IInit fails with a
                // null reference that is logged and rethrown.
                this.m_TraceTimer.Enabled = true;
                // Pending is sent first; the run timer later sends Acquiring once an engine's
                // CollectTraces returns true.
                this.m_OutgoingEvent.OnFireRawDataEvent(CommonEnum.RawDataStates.eRawDataPending);
                return true;
            }
            catch (Exception exp)
            {
                TraceMe.TracePrint(TraceMe.TR_ERROR, "IModuleTracesProc::IStartRun", exp.Message );
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_FLOW, "IModuleTracesProc::IStartRun");
            }
		}
     
        // Save all trace data.
        public void SaveAllData()
        {
            try
            {
                TraceMe.Entry(TraceMe.TR_FLOW, "IModuleTracesProc::SaveAllData");
                // Every engine saves, monitor ones included. The device count comes from
                // m_ControlIFList.Length, so this fails if that array was never set.
                int traceCount = m_TraceEnginCollection.Count;
                for (int i = 0; i < traceCount; i++)
                {
                    m_TraceEnginCollection[i].SaveData(m_ControlIFList.Length, m_Lcwriter);
                }
            }
            catch (Exception exp)
            {
                TraceMe.TracePrint(TraceMe.TR_ERROR, "IModuleTracesProc::SaveAllData", exp.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_FLOW, "IModuleTracesProc::SaveAllData");
            }
        }
		/// <summary>
		/// Only logs and returns true. A run ends when the run timer sees every non-monitor engine
		/// complete.
		/// </summary>
		public bool  IStopRun()
		{
            try
            {
                TraceMe.Entry(TraceMe.TR_FLOW, "IModuleTracesProc::IStopRun");
                return true;
            }
            catch (Exception exp)
            {
                TraceMe.TracePrint(TraceMe.TR_ERROR, "IModuleTracesProc::IStopRun", exp.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_FLOW, "IModuleTracesProc::IStopRun");
            }
		}

     
        public void SetSBSRunHasStarted()
        {
            // calling Stop instrument run works better than start
            try
            {
                TraceMe.Entry(TraceMe.TR_FLOW, "IModuleTracesProc::SetSBSRunHasStarted");
                // The call is StopInstrumentRun even though the method reports a started run; see
                // the note above.
                this.m_InteractSignalBuffer.StopInstrumentRun();
            }
            catch (Exception exp)
            {
                TraceMe.TracePrint(TraceMe.TR_ERROR, "IModuleTracesProc::SetSBSRunHasStarted", exp.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_FLOW, "IModuleTracesProc::SetSBSRunHasStarted");
            }
        }

        public OutgoingEvent GetOutgointEventHandler()
        {
            return this.m_OutgoingEvent;
        }
	
        /// <summary>
        /// Fills m_ControlIFList and m_ProcessIFList, indexed by device index. Devices that are not
        /// RC devices leave their slots null.
        /// </summary>
        public bool GetControlIFList(List<DeviceObj> deviceObj)
        {
            try
            {
                TraceMe.Entry(TraceMe.TR_FLOW, "IModuleTracesProc::GetControlIFList");
                // Sized from the registered names, not from deviceObj.Count, because the slot for
                // a device is its registration index.
                this.m_ControlIFList = new object[this.m_RCDeviceNameVsDeviceIdxCollection.Count];
                this.m_ProcessIFList = new object[this.m_RCDeviceNameVsDeviceIdxCollection.Count];

                for (int deviceObjIdx = 0; deviceObjIdx < deviceObj.Count; deviceObjIdx++)
                {
                    int deviceIdx = this.GetDeviceIdxFromName(deviceObj[deviceObjIdx].sResourceName);

                    // The index comes from the registered list, so it is either -1 or in range;
                    // the upper bound check never rejects here.
                    if (deviceIdx >= 0 && deviceIdx < m_ControlIFList.Length)
                    {
                        if (deviceObj[deviceObjIdx].IsRCDevice)
                        {
                            if (deviceObj[deviceObjIdx].UnifiedControlIF != null)
                            {
                                // A unified control interface takes precedence over the config
                                // interface.
                                m_ControlIFList[deviceIdx] = deviceObj[deviceObjIdx].UnifiedControlIF;
                            }
                            else if (deviceObj[deviceObjIdx].ConfigIF != null)
                            {
                                m_ControlIFList[deviceIdx] = deviceObj[deviceObjIdx].ConfigIF;
                            }
                            else return false;

                            if (deviceObj[deviceObjIdx].ProcessIF != null)
                            {
                                m_ProcessIFList[deviceIdx] = deviceObj[deviceObjIdx].ProcessIF;
                            }
                        }
                    }
                    else if (deviceIdx < 0)
                    {
                        // An unregistered device with no control or config interface is skipped.
                        // If it has either one, it throws. For example, with ["A","B"] registered,
                        // a device with resource "C" and a ConfigIF throws with its device name.
                        if (deviceObj[deviceObjIdx].UnifiedControlIF != null || deviceObj[deviceObjIdx].ConfigIF != null)
                        {
                            string error = String.Format(Resources.IDS_DEVICE_INDEX_NOT_FOUND, deviceObj[deviceObjIdx].sDeviceName);
                            throw new Exception(error);
                        }
                    }
                }

                return true;
            }
            catch (Exception exp)
            {
                TraceMe.TracePrint(TraceMe.TR_ERROR, "IModuleTracesProc::GetControlIFList", exp.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_FLOW, "IModuleTracesProc::GetControlIFList");
            }

        }

        /// <summary>
        /// Linear scan with no early exit, so the last match wins: with ["A","B","A"], "A" gives 2.
        /// A null or unknown name gives -1.
        /// </summary>
        public int GetDeviceIdxFromName(string resourceName)
        {
            int index = -1;
            try
            {
                TraceMe.Entry(TraceMe.TR_FLOW, "IModuleTracesProc::GetDeviceIdxFromName");
                if (resourceName != null)
                {
                    for (int i = 0; i < this.m_RCDeviceNameVsDeviceIdxCollection.Count; i++)
                    {
                        if (resourceName.Equals(this.m_RCDeviceNameVsDeviceIdxCollection[i]))
                        {
                            index = i;
                        }
                    }
                }
                return index;
            }
            catch (Exception exp)
            {
                TraceMe.TracePrint(TraceMe.TR_ERROR, "IModuleTracesProc::GetDeviceIdxFromName", exp.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_FLOW, "IModuleTracesProc::GetDeviceIdxFromName");
            }
        }

        /// <summary>
        /// Replaces the array as given; its Length becomes the device count passed to SaveData.
        /// </summary>
        public void SetControlIFs(object[] ControlIFs)
        {
            this.m_ControlIFList = ControlIFs;
        }

        public void SetOnlineTesting()
        {
            this.m_OnlineTesting = true;
        }

        public bool CreateSignalBufferService()
        {
            // Entry is logged outside the try, so Exit in the finally still pairs with it.
            TraceMe.Entry(TraceMe.TR_FLOW, "IModuleTracesProc::CreateSignalBufferService");
            bool result = true;

            try
            {
                result = m_InteractSignalBuffer.CreateSignalBufferService();
                return result;
            }
            catch (Exception exp)
            {
                TraceMe.TracePrint(TraceMe.TR_ERROR, "IModuleTracesProc::CreateSignalBufferService", exp.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_FLOW, "IModuleTracesProc::CreateSignalBufferService");
            }
        }

        //get sbs obj
        public object GetSignalBufferObj()
        {
            object sbsObj = null;
            SIGNALBUFFERSERVICELib.SignalBuffer pSignalBuffer = null;
            try
            {
                TraceMe.Entry(TraceMe.TR_FLOW, "IModuleTracesProc::GetSignalBufferObj");
                // The ref argument starts as null and is filled by the signal buffer wrapper; if
                // it stays null, this returns null.
                GetSignalBufferService(ref pSignalBuffer);
                sbsObj = pSignalBuffer;//as object
            }
            catch (Exception exp)
            {
                TraceMe.TracePrint(TraceMe.TR_ERROR, "IModuleTracesProc::GetSignalBufferObj", exp.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_FLOW, "IModuleTracesProc::GetSignalBufferObj");
            }

            return sbsObj;
        }

        public void GetSignalBufferService(ref SIGNALBUFFERSERVICELib.SignalBuffer pSignalBuffer)
        {
            try
            {
                TraceMe.Entry(TraceMe.TR_FLOW, "IModuleTracesProc::GetSignalBufferService");
                this.m_InteractSignalBuffer.GetSignalBufferService(ref pSignalBuffer);
            }
            catch (Exception exp)
            {
                TraceMe.TracePrint(TraceMe.TR_ERROR, "IModuleTracesProc::GetSignalBufferService", exp.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_FLOW, "IModuleTracesProc::GetSignalBufferService");
            }
        }

        /// <summary>
        /// Registers one device: appends its resource name, gives it the next index and offers it
        /// to every engine in turn.
        /// </summary>
        public bool SetupTraces(int idx, List<DeviceObj> deviceObject)
        {
            try
            {
                TraceMe.Entry(TraceMe.TR_FLOW, "IModuleTracesProc::SetupTraces");

                // Device identify
                string deviceName = deviceObject[idx].sDeviceName;
                // tell device name vs device index obj.
                this.m_RCDeviceNameVsDeviceIdxCollection.Add(deviceObject[idx].sResourceName);
                //device index is for internal use .
                int deviceIndex = this.m_RCDeviceNameVsDeviceIdxCollection.Count - 1;
                // deviceIndex is the new list position, so the third device registered gets index
                // 2.
                this.m_InteractSignalBuffer.AddDevice(deviceName, deviceIndex);
                int traceEnginCollectionCount = this.m_TraceEnginCollection.Count;

                for (int i = 0; i < traceEnginCollectionCount; i++)
                {
                    // The cast yields null when ConfigIF is not an IRCConfigIFBase; each engine's
                    // SetThisDevice decides whether null is acceptable.
                    RapidControl.ConfigInterfaces.IRCConfigIFBase ConfigIF = deviceObject[idx].ConfigIF as RapidControl.ConfigInterfaces.IRCConfigIFBase;
                    // Each engine that accepts the device gets its signals. The first refusal
                    // returns false, but the name is already registered and earlier engines
                    // already hold signals.
                    if (m_TraceEnginCollection[i].SetThisDevice(ConfigIF))
                    {
                        m_TraceEnginCollection[i].AddSignals(deviceIndex, deviceObject[idx]);
                    }
                    else return false;
                }
                return true;
            }
            catch (Exception exp)
            {
                TraceMe.TracePrint(TraceMe.TR_ERROR, "IModuleTracesProc::SetupTraces", exp.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_FLOW, "IModuleTracesProc::SetupTraces");
            }
        }

        /// <summary>
        /// Assigns device indices in two passes over the list: first every device with a
        /// UnifiedControlIF, then every device with a ControlIF.
        /// </summary>
        public bool SetupAllTraces(List<DeviceObj> deviceObject)
        {
            try
            {
                TraceMe.Entry(TraceMe.TR_FLOW, "IModuleTracesProc::SetupAllTraces");
                int count = deviceObject.Count;

                // Because of the two passes, indices do not follow list order. For [Y(ControlIF),
                // X(UnifiedControlIF)], X gets 0 and Y gets 1. A device with both interfaces is
                // registered twice, and name lookup then returns its later index.
                for (int k = 0; k < 2; k++)
                {
                    for (int i = 0; i < count; i++)
                    {
                        if (k == 0)
                        {
                            if (deviceObject[i].UnifiedControlIF != null)
                            {
                                SetupTraces(i, deviceObject);
                            }
                        }
                        else
                        {
                            if (deviceObject[i].ControlIF != null)
                            {
                                SetupTraces(i, deviceObject);
                            }
                        }
                    }
                }
                return true;
            }
            catch (Exception exp)
            {
                TraceMe.TracePrint(TraceMe.TR_ERROR, "IModuleTracesProc::SetupAllTraces", exp.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_FLOW, "IModuleTracesProc::SetupAllTraces");
            }
        }
      
        #endregion Implementation of IModuleTracesProc

        #region Private

        /// <summary>
        /// Polls only the MonitorTrace and MonitorUVSpectrumTrace engines, using the same interface
        /// arrays and writer as the run timer.
        /// </summary>
        private void MonitorTraceTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                TraceMe.Entry(TraceMe.TR_FLOW, "IModuleTracesProc::MonitorTraceTimer_Elapsed");
                // Disabled during the tick and re-enabled in finally, so the next tick comes 2 s
                // after this one ends.
                this.m_MonitorTraceTimer.Enabled = false;
                int traceCount = m_TraceEnginCollection.Count;

                for (int j = 0; j < traceCount; j++)
                {
                    if (this.m_TraceEnginCollection[j].GetTraceType() == (int)TraceType.MonitorTrace ||
                        this.m_TraceEnginCollection[j].GetTraceType() == (int)TraceType.MonitorUVSpectrumTrace)
                    {
                        m_TraceEnginCollection[j].CollectTraces(m_ControlIFList, m_ProcessIFList, m_Lcwriter);
                    }
                }
            }
            catch (Exception exp)
            {
                TraceMe.TracePrint(TraceMe.TR_ERROR, "IModuleTracesProc::MonitorTraceTimer_Elapsed", exp.Message);
                // Errors go out as a log-error event rather than being rethrown, since there is no
                // caller on the timer thread. Polling continues on the next tick.
                m_OutgoingEvent.OnFireLogErrorEvent(Resources.IDS_TRACE_TIMER_THREAD, exp.Message);
            }
            finally
            {
                this.m_MonitorTraceTimer.Enabled = true;
                TraceMe.Exit(TraceMe.TR_FLOW, "IModuleTracesProc::MonitorTraceTimer_Elapsed");
            }
        }

        private void TraceTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Disabled first so a slow tick cannot overlap the next one. The finally block decides
            // whether to re-arm it.
            this.m_TraceTimer.Enabled = false;
            // Starts true and is ANDed with each non-monitor engine's flag. If an exception stops
            // the loop, the finally block acts on the value gathered so far.
            bool allTraceRunComplete = true;
            try
            {
                TraceMe.Entry(TraceMe.TR_FLOW, "IModuleTracesProc::TraceTimer_Elapsed");
                int traceCount = m_TraceEnginCollection.Count;

                for (int j = 0; j < traceCount; j++)
                {
                    // Run engines are all types other than the two monitor types: the chrom, aux
                    // and UV spectrum engines.
                    if (this.m_TraceEnginCollection[j].GetTraceType() != (int)TraceType.MonitorTrace &&
                        this.m_TraceEnginCollection[j].GetTraceType() != (int)TraceType.MonitorUVSpectrumTrace)
                    {
                        bool IsAutoZeroComplete = m_TraceEnginCollection[j].CollectTraces(m_ControlIFList, m_ProcessIFList, m_Lcwriter);

                        // The first true from CollectTraces in a run sends eRawDataAcquiring. The
                        // flag prevents repeats on later engines and ticks.
                        if (!m_HasFireRawDataAcquiring)
                        {
                            if (IsAutoZeroComplete)
                            {
                                m_OutgoingEvent.OnFireRawDataEvent(CommonEnum.RawDataStates.eRawDataAcquiring);
                                m_HasFireRawDataAcquiring = true;
                            }
                        }
                        bool IsTraceRunComplete = m_TraceEnginCollection[j].GetAllTraceRunComplete();

                        if (!IsTraceRunComplete)
                        {
                            int TraceType = m_TraceEnginCollection[j].GetTraceType();
                            string TraceName = String.Format("Not RunComplete from TraceType {0}", TraceType);
                            TraceMe.TracePrint(TraceMe.TR_FLOW, "IModuleTracesProc::TraceTimer_Elapsed", TraceName);
                        }
                        // For example, with chrom complete, aux not and UV complete, the result is
                        // false, so the timer is re-armed and all three are polled again 2 s
                        // later.
                        allTraceRunComplete &= m_TraceEnginCollection[j].GetAllTraceRunComplete();
                    }
                }
            }
            catch (Exception exp)
            {
                TraceMe.TracePrint(TraceMe.TR_ERROR, "IModuleTracesProc::TraceTimer_Elapsed", exp.Message);
                m_OutgoingEvent.OnFireLogErrorEvent(Resources.IDS_TRACE_TIMER_THREAD, exp.Message);
            }
            finally
            {
                // On completion every engine saves, monitor ones included, then OnRunComplete is
                // raised and the timer is left off until the next IStartRun.
                if (allTraceRunComplete)
                {
                    TraceMe.TracePrint(TraceMe.TR_FLOW, "IModuleTracesProc::TraceTimer_Elapsed", "Run complete1");
                    for (int i = 0; i < this.m_TraceEnginCollection.Count; i++)
                    {
                        this.m_TraceEnginCollection[i].SaveData(this.m_ControlIFList.Length, this.m_Lcwriter);
                    }
                    EventArgs RunCompleteEvent = new EventArgs();
                    if (this.OnRunComplete != null)
                    {
                        this.OnRunComplete(this, RunCompleteEvent);
                    }
                    this.m_TraceTimer.Enabled = false;
                    try
                    {
                        // Kept in its own try so a failure here is logged without escaping the
                        // finally; the acquiring flag is cleared for the next run.
                        m_OutgoingEvent.OnFireRawDataEvent(CommonEnum.RawDataStates.eRawDataNotAcquiring);
                        m_HasFireRawDataAcquiring = false;
                    }
                    catch (Exception exp)
                    {
                        TraceMe.TracePrint(TraceMe.TR_ERROR, "IModuleTracesProc::TraceTimer_Elapsed", exp.Message);
                        m_OutgoingEvent.OnFireLogErrorEvent(Resources.IDS_TRACE_TIMER_THREAD, exp.Message);
                    }
                }
                else
                {
                    // Not yet complete, so another tick is scheduled.
                    this.m_TraceTimer.Enabled = true;
                }
                TraceMe.Exit(TraceMe.TR_FLOW, "IModuleTracesProc::TraceTimer_Elapsed");

            }
        }

        public void EnableLog()
        {
            try
            {
                TraceMe.Entry(TraceMe.TR_FLOW, "IModuleTracesProc::EnableLog");
                // The null guard lets this be called even if the constructor failed before
                // creating the buffer.
                if (this.m_InteractSignalBuffer != null)
                {
                    this.m_InteractSignalBuffer.EnableLog();
                }
            }
            catch (Exception exp)
            {
                TraceMe.TracePrint(TraceMe.TR_ERROR, "IModuleTracesProc::EnableLog", exp.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_FLOW, "IModuleTracesProc::EnableLog");
            }
        }

        public void Terminate()
        {
            try
            {
                TraceMe.Entry(TraceMe.TR_FLOW, "ModuleTracesProc::Terminate");
                // Only the monitor timer is stopped here; the run timer is left in its current
                // state.
                this.m_MonitorTraceTimer.Enabled = false;
            }
            catch (Exception exp)
            {
                TraceMe.TracePrint(TraceMe.TR_ERROR, "ModuleTracesProc::Terminate", exp.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_FLOW, "ModuleTracesProc::Terminate");
            }
        }


        #endregion Private

    }
}
