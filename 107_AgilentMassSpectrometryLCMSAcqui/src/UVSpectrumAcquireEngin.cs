/*
 * Acquires UV spectrum traces from LC modules and saves them through an ILCDataWriter. AddSignals,
 * run per device, reads trace definitions from the config interface and registers each as a
 * TraceInfo at the device index. It also appends a SaveSpectrumTraceData holding the device's
 * signal layout. CollectTraces polls each module's control interface for spectra, scales and saves
 * them, and at end of data ends the device and marks the trace complete. Both methods rely on a
 * module's position in ControlIFs and ProcessIFs matching its device index. They also rely on
 * AddSignals being called in device order from 0, because its list entries are appended.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Agilent.MassSpectrometry.LCMSAcquisition.BralaLix;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;
using Agilent.MassSpectrometry.Acquisition;
// using Agilent.LC.SignalBuffer; (nothing of this outside namespace is used here, and it is not present)
// using Agilent.LCDrivers.RapidControl.Device.Interface; (nothing of this outside namespace is used here, and it is not present)

namespace Agilent.MassSpectrometry.LCMSAcquisition.SelleDor
{
    class UVSpectrumAcquireEngin : TraceEnginBase
    {
        /// <summary>
        /// Cast from m_ifcConfigIF in AddSignals; null when the device offers no UV spectrum trace
        /// configuration.
        /// </summary>
        private RapidControl.ConfigInterfaces.IRCConfigIFUVSpectrumTrace m_ConfigIFUVSpectrumTrace;
        /// <summary>
        /// Reused as the out target for every trace definition read in AddSignals.
        /// </summary>
        private RapidControl.DataInterfaces.IRCUVSpectrumTraceInfo m_RCTraceInfo;
        /// <summary>
        /// One entry per AddSignals call, in call order; a null entry marks a device without the
        /// config interface. CollectTraces reads it by module index.
        /// </summary>
        private List<SaveSpectrumTraceData> m_SaveSpectrumTraceDataList;
        /// <summary>
        /// Driver trace index of the last non-3D trace seen on a device named FLD; one value shared
        /// by all devices.
        /// </summary>
        private int m_FLDTraceID;

        #region Public Function
        public UVSpectrumAcquireEngin(InteractSignalBuffer InteractSignalBuffer) : base(InteractSignalBuffer)
        {
            try
            {
                TraceMe.Entry(5, "UVSpectrumAcquireEngin::UVSpectrumAcquireEngin");
                m_ConfigIFUVSpectrumTrace = null;
                m_RCTraceInfo = null;

                m_TraceType = (int)TraceType.UVSpectrumTrace;
                m_SaveSpectrumTraceDataList = new List<SaveSpectrumTraceData>();

            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, "UVSpectrumAcquireEngin::UVSpectrumAcquireEngin", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, "UVSpectrumAcquireEngin::UVSpectrumAcquireEngin");
            }
        }

        //add signals
        public override bool AddSignals(int deviceIdx, DeviceObj deviceObj)
        {
            try
            {
                TraceMe.Entry(5, "UVSpectrumAcquireEngin::AddSignals");
                m_ConfigIFUVSpectrumTrace = m_ifcConfigIF as RapidControl.ConfigInterfaces.IRCConfigIFUVSpectrumTrace;
                if (m_ConfigIFUVSpectrumTrace == null)
                {
                    // A null placeholder is still added, so later devices keep their index in
                    // m_SaveSpectrumTraceDataList.
                    m_SaveSpectrumTraceDataList.Add(null);
                    return false;
                }
                int Count = m_ConfigIFUVSpectrumTrace.GetTotalNumberOfUVSpectrumTraces();

                string Serial = null, Model = null;
                // Throws if the device database cannot be read. The catch below logs and rethrows,
                // and no list entry is added for this device.
                GetSerialNumberNModelNumber(deviceObj, out Serial, out Model);

                System.IO.StreamWriter strMToLogFile = null;
                m_InteractSignalBuffer.GetLogObj(out strMToLogFile);

                SaveSpectrumTraceData SaveSpectrumTraceData = new SaveSpectrumTraceData(deviceObj.sDeviceName,
                    Model, deviceObj.OrderNumber, Serial, deviceIdx, Count, strMToLogFile);

                // Driver trace numbers start at 1, so traceIdx + 1 is passed when reading each
                // definition.
                for (int traceIdx = 0; traceIdx < Count; traceIdx++)
                {
                    m_ConfigIFUVSpectrumTrace.GetUVSpectrumTraceInfo(traceIdx + 1, out m_RCTraceInfo);
                    // A definition the driver does not return is skipped, with no registered trace
                    // and no signal info.
                    if (m_RCTraceInfo != null)
                    {

                        // On an FLD device, traces whose name contains "3D" are left out, and
                        // every other trace overwrites m_FLDTraceID. Example: with names A, B-3D
                        // and C at indices 0, 1 and 2, only A and C are registered and
                        // m_FLDTraceID ends as 2.
                        if (deviceObj.sDeviceName.Equals("FLD"))
                        {
                            if (m_RCTraceInfo.TraceName.Contains("3D"))
                            {
                                continue;
                            }
                            else
                            {
                                m_FLDTraceID = traceIdx;
                            }
                        }

                        // The id uses the driver index, so a skipped trace leaves a gap in the ids
                        // but not in the module's list.
                        int uniqueTraceID = GetSignalID(deviceIdx, traceIdx);

                        TraceInfo traceInfo = new TraceInfo(uniqueTraceID, m_RCTraceInfo.DetectorName, m_RCTraceInfo.TraceName,
                            m_RCTraceInfo.YAxisTitle, m_RCTraceInfo.YAxisMult, true);
                        traceInfo.UniqueTraceID = uniqueTraceID;

                        // The base collection must already hold an entry at deviceIdx. Otherwise
                        // the indexer throws ArgumentOutOfRangeException, which is logged and
                        // rethrown.
                        m_ModuleTracesCollection[deviceIdx].AddTrace(traceInfo);

                        // Signal info is keyed by the driver index traceIdx, not by the trace's
                        // position in the module list.
                        SaveSpectrumTraceData.AddSignalInfo(traceIdx, m_RCTraceInfo.TraceName, "", m_RCTraceInfo.YAxisTitle);

                        string traceString = string.Format("Device: {0}: traceIdx= {1}, detector name= {2}, trace name= {3}", deviceObj.sDeviceName, traceIdx,
                            m_RCTraceInfo.DetectorName, m_RCTraceInfo.TraceName);
                        TraceMe.TracePrint(5, "UVSpectrumAcquireEngin::AddSignals", traceString);
                    }
                }
                m_SaveSpectrumTraceDataList.Add(SaveSpectrumTraceData);

                return true;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, "UVSpectrumAcquireEngin::AddSignals", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, "UVSpectrumAcquireEngin::AddSignals");
            }
        }

        public override bool CollectTraces(object[] ControlIFs, object[] ProcessIFs, ILCDataWriter lcwriter)
        {
            // Becomes true only when some trace had spectra and Acquire switched on. The caller
            // gets false when nothing was saved in this pass or an exception ended it.
            bool atLeastOneProcessed = false;

            try
            {

                TraceMe.Entry(5, "UVSpectrumAcquireEngin::CollectTraces");

                #region LC Module Traces
                // ControlIFs[i] is taken to be the device registered at index i in AddSignals.
                for (int iModuleIdx = 0; iModuleIdx < ControlIFs.Length; iModuleIdx++)
                {
                    // The same object is tried against each interface. Trace data comes from the
                    // first match among the classic UV spectrum, unified UV spectrum and test
                    // interfaces, in that order.
                    RapidControl.ControlInterfaces.IRCControlRun ControlIFRun = ControlIFs[iModuleIdx] as RapidControl.ControlInterfaces.IRCControlRun;
                    RapidControl.UnifiedControlInterfaces.IRCUnifiedControlRun UnifiedControlIFRun =
                        ControlIFs[iModuleIdx] as RapidControl.UnifiedControlInterfaces.IRCUnifiedControlRun;
                    RapidControl.UnifiedControlInterfaces.IRCUnifiedControlUVSpectrumTraces UnifiedControlIFSpec = ControlIFs[iModuleIdx] as RapidControl.UnifiedControlInterfaces.IRCUnifiedControlUVSpectrumTraces;
                    RapidControl.ControlInterfaces.IRCControlUVSpectrumTraces ControlIFSpec = ControlIFs[iModuleIdx] as RapidControl.ControlInterfaces.IRCControlUVSpectrumTraces;
                    IRCTestControlTrace ControlTestIFSpec = ControlIFs[iModuleIdx] as IRCTestControlTrace;
                    // Declared per module and overwritten by each read. When no read branch
                    // applies they stay null, and the module produces nothing.
                    RapidControl.DataInterfaces.IRCUVSpectra[] SpectrumSets = null;
                    RapidControl.DataInterfaces.IRCUVSpectrumTraceDataInfo DataInfo = null;

                    // A module supporting none of these interfaces is skipped. If only a run
                    // interface matches, no trace data is read.
                    if ((ControlIFSpec != null) || (ControlTestIFSpec != null) || (ControlIFRun != null) || (UnifiedControlIFRun != null) || (UnifiedControlIFSpec != null))
                    {
                        List<TraceInfo> traceInfos;
                        m_ModuleTracesCollection[iModuleIdx].GetTraceInfo(out traceInfos);

                        int totTraces = m_ModuleTracesCollection[iModuleIdx].GetTotTraces();
                        string traceStr = string.Format("Total UV Spectrum trace = {0}", totTraces);
                        TraceMe.TracePrint(5, "UVSpectrumAcquireEngin::CollectTraces", traceStr);

                        // Only registered traces are polled, so skipped FLD 3D traces are never
                        // read.
                        for (int iTraceIdx = 0; iTraceIdx < m_ModuleTracesCollection[iModuleIdx].GetTotTraces(); ++iTraceIdx)
                        {
                            // driver trace index this trace was registered under (skipped traces are not registered)
                            int drvIdx = traceInfos[iTraceIdx].UniqueTraceID - GetSignalID(iModuleIdx, 0);
                            if (ControlIFSpec != null)
                            {
                                ControlIFSpec.GetUVSpectrumRunTraceData(drvIdx + 1, out SpectrumSets, out DataInfo);
                            }
                            else if (UnifiedControlIFSpec != null)
                            {
                                // For FLD, the unified read ignores the current trace and requests
                                // m_FLDTraceID + 1 for every registered trace, passing the module
                                // index as the device index.
                                if (m_SaveSpectrumTraceDataList[iModuleIdx].DeviceName.Equals("FLD"))
                                {
                                    UnifiedControlIFSpec.GetUVSpectrumRunTraceData(iModuleIdx, m_FLDTraceID + 1, out SpectrumSets, out DataInfo);
                                }
                                else
                                {
                                    UnifiedControlIFSpec.GetUVSpectrumRunTraceData(iModuleIdx, drvIdx + 1, out SpectrumSets, out DataInfo);
                                }
                            }
                            else if (ControlTestIFSpec != null)
                            {
                                ControlTestIFSpec.GetUVSpectrumRunTraceData(drvIdx + 1, out SpectrumSets, out DataInfo);
                                // The test interface's call counter advances once per module per
                                // pass, after its last registered trace is read.
                                if (iTraceIdx == traceInfos.Count - 1)
                                {
                                    ControlTestIFSpec.IncreaseUVSpectrumCallIdx();
                                }

                            }

                            // With no data info the trace is neither saved nor marked complete,
                            // and it is polled again on the next call.
                            if (DataInfo != null)
                            {
                                if ((SpectrumSets != null) && (SpectrumSets.Length > 0))
                                {
                                    // ProcessIFs is indexed like ControlIFs. A missing process
                                    // interface throws; the outer catch logs it and returns false,
                                    // so the remaining modules are not read in this pass.
                                    RapidControl.ProcessInterfaces.IRCProcessIFUVSpectrumTrace ProcessIFSpec = ProcessIFs[iModuleIdx] as RapidControl.ProcessInterfaces.IRCProcessIFUVSpectrumTrace;

                                    if (ProcessIFSpec == null)
                                    {
                                        TraceMe.TracePrint(1, "AuxTraceAcquireEngin::SaveData", global::SelleDor.Properties.Resources.IDS_PROCESSIF_NULL_POINTER);
                                        throw new Exception(global::SelleDor.Properties.Resources.IDS_PROCESSIF_NULL_POINTER);
                                    }

                                    RapidControl.DataInterfaces.IRCUVSpectrumTraceRunInfo spectrumTraceRunInfo;
                                    ProcessIFSpec.GetUVSpectrumTraceRunInfo(drvIdx + 1, out spectrumTraceRunInfo);
                                    // Traces without run info, or with Acquire off, are skipped.
                                    // End of data is still handled for those traces so they are
                                    // marked complete.
                                    if (spectrumTraceRunInfo == null)
                                    {
                                        if (DataInfo.EndOfData)
                                        {
                                            m_SaveSpectrumTraceDataList[iModuleIdx].EndDevice(lcwriter);
                                            SetRunComplete(iModuleIdx, iTraceIdx, true);
                                        }
                                        continue;
                                    }

                                    if ((spectrumTraceRunInfo != null) && (spectrumTraceRunInfo.Acquire == false))
                                    {
                                        if (DataInfo.EndOfData)
                                        {
                                            m_SaveSpectrumTraceDataList[iModuleIdx].EndDevice(lcwriter);
                                            SetRunComplete(iModuleIdx, iTraceIdx, true);
                                        }
                                        continue;
                                    }

                                    atLeastOneProcessed = true;

                                    //apply the Y axis multiplier to every spectrum data point
                                    for (int setIdx = SpectrumSets.Length, k = 0; k < setIdx; k++)
                                    {
                                        // Scaling is done in place on the arrays returned by the
                                        // driver. Example: a multiplier of 0.001 turns a point of
                                        // 2500 into 2.5.
                                        for (int xInd = SpectrumSets[k].DataStream.Length, i = 0; i < xInd; ++i)
                                        {
                                            SpectrumSets[k].DataStream[i] *= traceInfos[iTraceIdx].YAxisMultiplier;
                                        }
                                    }
                                    
                                    // A save failure is logged and fired as an error event for
                                    // this device only. The loop goes on, and end of data below is
                                    // still handled.
                                    try
                                    {
                                        if (m_SaveSpectrumTraceDataList[iModuleIdx] != null)
                                        {
                                            m_SaveSpectrumTraceDataList[iModuleIdx].SaveToDataFile(lcwriter, drvIdx,
                                                SpectrumSets);
                                        }

                                    }
                                    catch (Exception ex)
                                    {
                                        TraceMe.TracePrint(1, "UVSpectrumAcquireEngin::CollectTraces", ex.Message);
                                        string deviceName = m_SaveSpectrumTraceDataList[iModuleIdx].DeviceName;

                                        string Msg = string.Format(global::SelleDor.Properties.Resources.IDS_FAIL_SAVE_DATA, deviceName, ex.Message);
                                        m_OutgoingEvent.OnFireLogErrorEvent(global::SelleDor.Properties.Resources.IDS_TRACE_TIMER_THREAD, Msg);
                                    }
                                }

                                // End of data is checked even when no spectra came, so an empty
                                // final read still finishes the trace. GetAllTraceRunComplete
                                // reads the flag set here.
                                if (DataInfo.EndOfData)
                                {
                                    m_SaveSpectrumTraceDataList[iModuleIdx].EndDevice(lcwriter);
                                    SetRunComplete(iModuleIdx, iTraceIdx, true);
                                }
                            }

                        }

                    }
                }
                #endregion LC Module Trace

                return atLeastOneProcessed;
            }
            catch (Exception ex)
            {
                // Any exception that escapes the loop is logged and sent as an error event instead
                // of being rethrown, and the method then returns false below.
                TraceMe.TracePrint(1, "UVSpectrumAcquireEngin::CollectTraces", ex.Message);
                m_OutgoingEvent.OnFireLogErrorEvent(global::SelleDor.Properties.Resources.IDS_TRACE_TIMER_THREAD, ex.Message);
            }
            finally
            {
                TraceMe.Exit(5, "UVSpectrumAcquireEngin::CollectTraces");
            }

            return false;
        }

        #endregion

    }
}
