/*
 * Registers a device's monitor traces as signals and pulls their data from the device control
 * interfaces during a run. AddSignals reads the trace list from the configuration interface held
 * by the base class. For each trace it stores a TraceInfo in the per-device trace collection and
 * registers it with the signal buffer under a signal ID. CollectTraces later walks those stored
 * traces and asks the matching control interface for new data points by driver index. Non-empty
 * results go on through ProcessNSendData. StopSignalRun uses the same stored signal IDs to end
 * each signal in the buffer, so AddSignals must run before either of them.
 */
using System;
using System.Collections.Generic;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.ConfigInterfaces;
using Agilent.RapidControl.ControlInterfaces;
using Agilent.RapidControl.ProcessInterfaces;
using Agilent.RapidControl.UnifiedControlInterfaces;
using Agilent.MassSpectrometry.Acquisition;
using Agilent.MassSpectrometry.LCMSAcquisition.BralaLix;
using Agilent.LCDrivers.RapidControl.DataHelper;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;

namespace Agilent.MassSpectrometry.LCMSAcquisition.SelleDor
{
    /// <summary>
    /// Monitor-trace variant of TraceEnginBase; it keeps no run-complete state of its own.
    /// </summary>
    public class MonitorTraceAcquireEngin : TraceEnginBase
    {
        /// <summary>
        /// Set by AddSignals from the base class's configuration interface; stays null until then
        /// or if the cast fails.
        /// </summary>
        IRCConfigIFMonitorTrace m_ConfigIFMonitorTrace;
        /// <summary>
        /// Holds whichever trace info GetMonitorTraceInfo returned last; it is overwritten on every
        /// loop pass in AddSignals.
        /// </summary>
        IRCMonitorTraceInfo m_RCTraceInfo;

        /// <summary>
        /// Both interface fields start null, and the base class's trace type is set to
        /// MonitorTrace.
        /// </summary>
        public MonitorTraceAcquireEngin(InteractSignalBuffer InteractSignalBuffer)
            : base(InteractSignalBuffer)
        {
            try
            {
                TraceMe.Entry((int)TraceLevels.FuncArgs, "MonitorTraceAcquireEngin::MonitorTraceAcquireEngin");

                m_ConfigIFMonitorTrace = null;
                m_RCTraceInfo = null;

                m_TraceType = (int)TraceType.MonitorTrace;

            }
            catch (Exception Error)
            {
                TraceMe.TracePrint((int)TraceLevels.Error, "MonitorTraceAcquireEngin::MonitorTraceAcquireEngin", Error.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit((int)TraceLevels.FuncArgs, "MonitorTraceAcquireEngin::MonitorTraceAcquireEngin");
            }
        }

        /// <summary>
        /// Returns false when the configuration interface is not a monitor-trace one, and true
        /// otherwise, even when zero traces are found. Driver exceptions are traced and rethrown.
        /// </summary>
        public override bool AddSignals(int deviceIdx, DeviceObj deviceObj)
        {
            try
            {
                TraceMe.Entry((int)TraceLevels.FuncArgs, "MonitorTraceAcquireEngin::AddSignals");

                m_ConfigIFMonitorTrace = m_ifcConfigIF as IRCConfigIFMonitorTrace;
                if (m_ConfigIFMonitorTrace == null)
                    return false;

                // The driver count bounds the loop, but indices passed to the driver are 1-based
                // (i + 1), so 3 traces are fetched as 1, 2 and 3.
                int countTraces = m_ConfigIFMonitorTrace.GetTotalNumberOfMonitorTraces();
                for (int i = 0; i < countTraces; i++)
                {
                    m_ConfigIFMonitorTrace.GetMonitorTraceInfo(i + 1, out m_RCTraceInfo);

                    // A null trace info skips that index. The collection can then hold fewer
                    // traces than countTraces; signal IDs keep the original index i, and
                    // CollectTraces gets i back from them.
                    if (m_RCTraceInfo != null)
                    {
                        int signalId = GetSignalID(deviceIdx, i);
                        TraceInfo traceInfo = new TraceInfo(
                                    signalId,
                                    m_RCTraceInfo.DetectorName,             /* trace name */
                                    m_RCTraceInfo.TraceName,                /* signal qualifier */
                                    m_RCTraceInfo.YAxisTitle,               /* yaxis lebel*/
                                    m_RCTraceInfo.YAxisMult,
                                    true                                    /* key signal */
                                );
                        // The unique trace ID equals the signal ID; StopSignalRun and
                        // CollectTraces both read it back from the stored trace.
                        traceInfo.UniqueTraceID = signalId;
                        m_ModuleTracesCollection[deviceIdx].AddTrace(traceInfo);

                        // The same TraceInfo is kept in both places, the module collection and the
                        // signal buffer, under the same device index and signal ID.
                        m_InteractSignalBuffer.AddSignal(deviceIdx, signalId, traceInfo);
                    }
                }
                return true;
            }
            catch (Exception Error)
            {
                TraceMe.TracePrint((int)TraceLevels.Error, "MonitorTraceAcquireEngin::AddSignals", Error.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit((int)TraceLevels.FuncArgs, "MonitorTraceAcquireEngin::AddSignals");
            }
        }
        /// <summary>
        /// A no-op: monitor traces keep no per-run completion flag.
        /// </summary>
        public override void SetAllTraceRunComplete(bool isRunComplete) { }
        /// <summary>
        /// Always reports complete, so monitor traces never hold up a check for whether every trace
        /// has finished.
        /// </summary>
        public override bool GetAllTraceRunComplete() { return true; }

        /// <summary>
        /// Stops every signal registered by AddSignals, across all devices in the trace collection.
        /// </summary>
        public void StopSignalRun()
        {

            try
            {
                TraceMe.Entry((int)TraceLevels.FuncArgs, "MonitorTraceAcquireEngin::StopSignalRun");
                // The signal ID is the one AddSignals registered. The cast to short assumes the
                // ID fits in 16 bits.
                for (int i = 0; i < m_ModuleTracesCollection.Count; i++)
                {
                    List<TraceInfo> traces;
                    // The position i in the collection is used as the device index for the buffer,
                    // matching the deviceIdx that AddSignals stored under.
                    m_ModuleTracesCollection[i].GetTraceInfo(out traces);
                    for (int j = 0; j < traces.Count; j++)
                    {
                        int signalId = traces[j].UniqueTraceID;
                        m_InteractSignalBuffer.StopSignalRun(i, (short)signalId);
                    }
                }
            }
            catch (Exception Error)
            {
                TraceMe.TracePrint((int)TraceLevels.Error, "MonitorTraceAcquireEngin::StopSignalRun", Error.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit((int)TraceLevels.FuncArgs, "MonitorTraceAcquireEngin::StopSignalRun");
            }
        }

        /// <summary>
        /// Returns true if at least one trace on any device produced non-empty data in this pass.
        /// Unlike AddSignals, it does not rethrow: errors are traced, sent to the log-error event
        /// and turned into false.
        /// </summary>
        public override bool CollectTraces(object[] ControlIFs, object[] ProcessIFs, ILCDataWriter lcwriter)
        {
            bool isDataCollected = false;
            double[] traceArray = null;
            double[] timeArray = null;
            IRCMonitorTraceDataInfo info = null;

            try
            {
                TraceMe.Entry((int)TraceLevels.FuncArgs, "MonitorTraceAcquireEngin::CollectTraces");
                
                // ControlIFs[i] is read together with m_ModuleTracesCollection[i], so the control
                // array must be in the same device order as the collection and no longer than it.
                for (int i = 0; i < ControlIFs.Length; i++)
                {
                    IRCUnifiedControlMonitorTrace ifcUnifiedControlMonitorTrace = ControlIFs[i] as IRCUnifiedControlMonitorTrace;
                    IRCControlMonitorTrace ifcControlMonitorTrace = ControlIFs[i] as IRCControlMonitorTrace;
                    IRCTestControlTrace ifcTestControlTrace = ControlIFs[i] as IRCTestControlTrace;
                    // Interfaces that match none of the three monitor-trace types are skipped, and
                    // their device's traces are left untouched.
                    if (ifcControlMonitorTrace != null || ifcTestControlTrace != null || ifcUnifiedControlMonitorTrace != null)
                    {
                        List<TraceInfo> curTraceInfo;
                        m_ModuleTracesCollection[i].GetTraceInfo(out curTraceInfo);
                        for (int j = 0; j < curTraceInfo.Count; j++)
                        {
                            // driver trace index this trace was registered under (skipped traces are not registered)
                            int drvIdx = curTraceInfo[j].UniqueTraceID - GetSignalID(i, 0);
                            // If one object implements more than one interface, the plain monitor
                            // interface wins, then the unified one, then the test one; only the
                            // unified call also takes the device index.
                            if (ifcControlMonitorTrace != null)
                                ifcControlMonitorTrace.GetMonitorTraceData(drvIdx + 1, out info, out traceArray, out timeArray);
                            else if (ifcUnifiedControlMonitorTrace != null)
                            {
                                ifcUnifiedControlMonitorTrace.GetMonitorTraceData(i, drvIdx + 1, out info, out traceArray, out timeArray);
                            }
                            else
                            {
                                // Random mode, will loop through all the traces calling in GetData.
                                ifcTestControlTrace.GetMonitorTraceData(drvIdx + 1, out info, out traceArray, out timeArray);
                                // The test interface's call index is advanced once per device per
                                // pass, after the last trace, so every trace of one pass reads the
                                // same call index.
                                if (j == (curTraceInfo.Count - 1))
                                    ifcTestControlTrace.IncreaseMonitorCallIdx();

                            }
                            // A null info means no start index is known, and the trace's data is
                            // dropped for this pass even if arrays came back.
                            int startIndex = -1;
                            if (info != null)
                            {
                                startIndex = info.StartIndex;

                                // Both arrays must be non-null and non-empty; for example, a call
                                // that returns values but an empty time array sends nothing and
                                // leaves isDataCollected as it was.
                                if (traceArray != null && timeArray != null && traceArray.Length > 0 && timeArray.Length > 0)
                                {
                                    isDataCollected = true;

                                    int signalIdx = curTraceInfo[j].UniqueTraceID;
                                    // The trace's own Y-axis multiplier, stored at registration,
                                    // goes with the data.
                                    ProcessNSendData(i, signalIdx, startIndex, -1, traceArray, timeArray,
                                        curTraceInfo[j].YAxisMultiplier);
                                }
                            }
                        }
                    }
                }

                return isDataCollected;
            }
            catch (Exception Error)
            {
                TraceMe.TracePrint((int)TraceLevels.Error, "MonitorTraceAcquireEngin::CollectTraces", Error.Message);
                m_OutgoingEvent.OnFireLogErrorEvent(global::SelleDor.Properties.Resources.IDS_TRACE_TIMER_THREAD, Error.Message);

                return false;
            }
            finally
            {
                TraceMe.Exit((int)TraceLevels.FuncArgs, "MonitorTraceAcquireEngin::CollectTraces");
            }
        }
    }
}
