/*
 * Reads chromatogram traces from instrument drivers during a run and buffers them per device for
 * saving. AddSignals must be called once per device, in device index order, because it appends one
 * SaveChromTraceData and one list of driver trace indices per call, and the other methods index
 * both lists by device position. CollectTraces then takes the control and process interfaces in
 * that same device order. It fetches new points for each registered trace, marks traces whose data
 * has ended, and appends accepted points to that device's buffer. SaveData writes each device's
 * buffer through the data writer, and ClearData empties the buffers while keeping the device
 * slots.
 */
using System;
using System.Collections.Generic;
using System.IO;

using RTCSpecificationsLib;

using Agilent.RapidControl.ConfigInterfaces;
using Agilent.RapidControl.ControlInterfaces;
// using Agilent.RapidControl.Definitions; (nothing of this outside namespace is used here, and it is not present)
using Agilent.RapidControl.UnifiedControlInterfaces;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.ProcessInterfaces;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;

using Agilent.MassSpectrometry.LCMSAcquisition.BralaLix;
using Agilent.MassSpectrometry.LCMSAcquisition.BravaTro;
using Agilent.MassSpectrometry.Acquisition;
using Properties = global::SelleDor.Properties;

namespace Agilent.MassSpectrometry.LCMSAcquisition.SelleDor
{
    /// <summary>
    /// This class get the chrom traces from device(s) with RC interface,
    /// call the driver function to get data, and send the data to interaction object.
    /// </summary>
    class ChromTraceAcquireEngin : TraceEnginBase
    {
        // pointer refers to child interface
        private IRCConfigIFChromTrace m_ConfigIFChromTrace;
        /// <summary>
        /// Reused as the out target of each GetChromTraceInfo call, so after AddSignals it holds
        /// only the last trace's info; m_ConfigIFChromTrace likewise holds the interface of the
        /// last device added.
        /// </summary>
        private IRCChromTraceInfo m_RCTraceInfo;
        // internal data structure
        List<SaveChromTraceData> m_SaveChromTraceDataList;
        // driver trace index of each registered trace, per device
        List<List<int>> m_DriverTraceIdxList;
	    #region Implementation
        /// <summary>
        /// Starts with empty per-device lists that AddSignals fills, and sets the inherited trace
        /// kind to chromatogram.
        /// </summary>
        public ChromTraceAcquireEngin(InteractSignalBuffer InteractSignalBuffer)
            :
            base(InteractSignalBuffer)
        {
            try
            {
                TraceMe.Entry(Trace_Level.Level_5, "ChromTraceAcquireEngin::ChromTraceAcquireEngin");
                m_ConfigIFChromTrace = null;
                m_RCTraceInfo = null;
                m_TraceType = (int)TraceType.ChromTrace;
                m_SaveChromTraceDataList = new List<SaveChromTraceData>();
                m_DriverTraceIdxList = new List<List<int>>();
             }
            catch (Exception ex)
            {
                TraceMe.TracePrint(Trace_Level.Level_1, "ChromTraceAcquireEngin::ChromTraceAcquireEngin", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(Trace_Level.Level_5, "ChromTraceAcquireEngin::ChromTraceAcquireEngin");
            }
        }
        /// <summary>
        /// Empties the buffered points of every device that has a saver. Null entries belong to
        /// devices without a chromatogram config interface and are passed over. The lists
        /// themselves are kept, so device positions stay valid for later collection and saving.
        /// </summary>
        public override void ClearData()
        {
            try
            {
                TraceMe.Entry(Trace_Level.Level_5, "ChromTraceAcquireEngin::ClearData");
                for (int i = 0; i < m_SaveChromTraceDataList.Count; i++)
                {
                    if (m_SaveChromTraceDataList[i] != null)
                        m_SaveChromTraceDataList[i].ClearData();
                }
             }
            catch (Exception ex)
            {
                TraceMe.TracePrint(Trace_Level.Level_1, "ChromTraceAcquireEngin::ClearData", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(Trace_Level.Level_5, "ChromTraceAcquireEngin::ClearData");
            }
        }

        /// <summary>
        /// Registers the chromatogram traces of one device and returns whether it has a
        /// chromatogram config interface. It reads m_ifcConfigIF, which must already describe this
        /// device when the call is made.
        /// </summary>
        public override bool AddSignals(int deviceIdx, DeviceObj deviceObj)
        {
            try
            {
                TraceMe.Entry(Trace_Level.Level_5, "ChromTraceAcquireEngin::AddSignals");
                //convert to get chromtrace with RC interface
                m_ConfigIFChromTrace = m_ifcConfigIF as IRCConfigIFChromTrace;
                // A device without the interface still gets a null saver and an empty index list,
                // so entry deviceIdx of both lists keeps pointing at this device for CollectTraces
                // and SaveData.
                if (m_ConfigIFChromTrace == null)
                {
                    m_SaveChromTraceDataList.Add(null);
                    m_DriverTraceIdxList.Add(new List<int>());
                    return false;
                }
                
                // Driver trace numbers are 1-based, hence i + 1 below, while i itself is the
                // 0-based driver index stored everywhere else in this class.
                int totChromTrace = m_ConfigIFChromTrace.GetTotalNumberOfChromTraces();
                string devSerialNumber = null;
                string devModelNumber = null;
                GetSerialNumberNModelNumber(deviceObj, out devSerialNumber, out devModelNumber);
                StreamWriter streamWriter = null;
                m_InteractSignalBuffer.GetLogObj(out streamWriter);
                SaveChromTraceData saveChromTraceData = new SaveChromTraceData(deviceObj.sDeviceName, devModelNumber,
                    deviceObj.OrderNumber, devSerialNumber, deviceIdx, totChromTrace, streamWriter);

                // Example: with three driver traces where the second returns no info, driver
                // traces 0 and 2 are registered. The module collection then holds two traces and
                // this list becomes [0, 2], so registered trace 1 maps back to driver trace 2.
                List<int> driverTraceIdx = new List<int>();
                for (int i = 0; i < totChromTrace; ++i)
                {
                    m_ConfigIFChromTrace.GetChromTraceInfo(i + 1, out m_RCTraceInfo);
                    // Traces without info are left out of both the module collection and the
                    // saver.
                    if (m_RCTraceInfo != null)
                    {
                        int signalId = GetSignalID(deviceIdx, i);
                        TraceInfo traceInfo = new TraceInfo(signalId, m_RCTraceInfo.DetectorName, m_RCTraceInfo.TraceName, m_RCTraceInfo.YAxisTitle, m_RCTraceInfo.YAxisMult, true);
                        traceInfo.UniqueTraceID = signalId;
                        m_ModuleTracesCollection[deviceIdx].AddTrace(traceInfo);
                        driverTraceIdx.Add(i);
                        // The saver is keyed by the driver index i, not by the registered
                        // position, and CollectTraces passes drvIdx back to it.
                        saveChromTraceData.AddSignalInfo(i, m_RCTraceInfo.TraceName, "", m_RCTraceInfo.YAxisTitle);
                        string msg = string.Format("Device: {0}: traceIdx= {1}, detector name= {2}, trace name= {3}",
                            deviceObj.sDeviceName, i, m_RCTraceInfo.DetectorName, m_RCTraceInfo.TraceName);
                        TraceMe.TracePrint(Trace_Level.Level_5, "ChromTraceAcquireEngin::AddSignals", msg);
                   }
                }
                // Appended even when no trace had info, so the device keeps its slot.
                m_SaveChromTraceDataList.Add(saveChromTraceData);
                m_DriverTraceIdxList.Add(driverTraceIdx);
                return true;
             }
            catch (Exception ex)
            {
                // Errors are logged and rethrown; in that case neither list is extended for this
                // device.
                TraceMe.TracePrint(Trace_Level.Level_1, "ChromTraceAcquireEngin::AddSignals", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(Trace_Level.Level_5, "ChromTraceAcquireEngin::AddSignals");
            }
        }
        /// <summary>
        /// Fetches newly available chromatogram data for every registered trace of every device. It
        /// returns true if at least one trace delivered points that were accepted. ControlIFs and
        /// ProcessIFs use the same device positions as the lists filled by AddSignals. Any
        /// exception ends the pass early, is logged and raised as an error event, and false is
        /// returned instead of throwing. lcwriter is not used here.
        /// </summary>
        public override bool      CollectTraces(object[] ControlIFs, object[] ProcessIFs, ILCDataWriter lcwriter)
        {
            try
            {
                bool getData = false;
                TraceMe.Entry(Trace_Level.Level_5, "ChromTraceAcquireEngin::CollectTraces");
                
                for (int idx = 0; idx < ControlIFs.Length; ++idx)
                {
                    IRCControlRun ControlIFRun = ControlIFs[idx] as IRCControlRun;
                    IRCUnifiedControlRun UnifiedControlRun = ControlIFs[idx] as IRCUnifiedControlRun;
                    IRCUnifiedControlChromTraces ucontrolIfChrom = ControlIFs[idx] as IRCUnifiedControlChromTraces;
                    IRCControlChromTraces controlIfChrom = ControlIFs[idx] as IRCControlChromTraces;
                    IRCTestControlTrace testControlIf = ControlIFs[idx] as IRCTestControlTrace;

                    //convert to get chromtrace with RC interface
                    double[] xArray = null;
                    // Declared per device, so nothing fetched for one device carries into the
                    // next.
                    double[] yArray = null;
                    IRCChromTraceDataInfo traceDataInfo = null;
                    // A device with none of the five interfaces is skipped. A device with only a
                    // run interface passes this check but fetches nothing.
                    if (controlIfChrom == null && testControlIf == null && ControlIFRun == null && UnifiedControlRun == null && ucontrolIfChrom == null)
                    {
                        string strMsg = string.Format("for device index = {0}, ControlChromTraces = {1}, UnifiedControlChromTraces = {2}", idx, controlIfChrom, ucontrolIfChrom);
                        TraceMe.TracePrint(Trace_Level.Level_5, "AuxTraceAcquireEngin::CollectTraces", strMsg);
                        continue;
                    }
                    
                    
                    List<TraceInfo> traceInfo;
                    m_ModuleTracesCollection[idx].GetTraceInfo(out traceInfo);
                    // The trace count comes from what AddSignals registered, and traceInfo[i]
                    // belongs to the driver trace index recorded for it in m_DriverTraceIdxList.
                    for (int i = 0; i < m_ModuleTracesCollection[idx].GetTotTraces(); ++i)
                    {
                        int drvIdx = m_DriverTraceIdxList[idx][i];
                        // The plain chromatogram interface is tried first, then the unified one,
                        // which also needs the device index. The last branch is used only when
                        // testControlIf is set; a device that has only a run interface polls nothing.
                        if (controlIfChrom != null)
                            controlIfChrom.GetChromTraceData(drvIdx + 1, out xArray, out yArray, out traceDataInfo);
                        else if (ucontrolIfChrom != null)
                        {
                            // The unified call also passes the device position idx. Only this
                            // branch logs whether data arrived and whether EndOfData is set.
                            ucontrolIfChrom.GetChromTraceData(idx, drvIdx + 1, out xArray, out yArray, out traceDataInfo);
                            if (yArray != null)
                            {
                                string strMsg = string.Format("GetTraceData from Driver deviceIdx = {0} traceIdx = {1}: TraceDataInfo.EndOfData= {2}, SignalDataLength = {3}",
                                    idx, i, traceDataInfo != null && traceDataInfo.EndOfData, yArray.Length);
                                TraceMe.TracePrint(Trace_Level.Level_5, "ChromTraceAcquireEngin::CollectTraces", strMsg);
                            }
                            else
                            {
                                string strMsg = string.Format("GetTraceData from Driver no signal data devieIdx = {0}, traceIdx = {1}, TraceDataInfo.EndOfData= {2}",
                                    idx, i, traceDataInfo != null && traceDataInfo.EndOfData);
                                TraceMe.TracePrint(Trace_Level.Level_5, "ChromTraceAcquireEngin::CollectTraces", strMsg);
                            }
                        }
                        else if (testControlIf != null)
                        {
                            // this testControlIf different from the testControlIf in CollectUVSpectraTraces function.
                            testControlIf.GetChromTraceData(drvIdx + 1, out xArray, out yArray, out traceDataInfo);
                            // Runs once per pass for this device, after its last registered trace
                            // has been read.
                            if (i == traceInfo.Count - 1)
                            {
                                testControlIf.IncreaseChromCallIdx();
                            }
                        }

                        if (traceDataInfo != null)
                        {
                            // End of data marks registered trace i complete, even when this call
                            // returns no points.
                            if (traceDataInfo.EndOfData)
                            {
                                SetRunComplete(idx, i, true);
                            }
                            if (yArray != null && yArray.Length > 0)
                            {
                                // A device that delivered points must also supply a chromatogram
                                // process interface. Otherwise the exception aborts the whole pass
                                // through the outer catch.
                                IRCProcessIFChromTrace processIfChrom = ProcessIFs[idx] as IRCProcessIFChromTrace;
                                if (processIfChrom == null)
                                {
                                    TraceMe.TracePrint(Trace_Level.Level_1, "ChromTraceAcquireEngin::SaveData", global::SelleDor.Properties.Resources.IDS_PROCESSIF_NULL_POINTER);
                                    throw new Exception(global::SelleDor.Properties.Resources.IDS_PROCESSIF_NULL_POINTER);
                                }
                                IRCChromTraceRunInfo traceRunInfo;
                                processIfChrom.GetChromTraceRunInfo(drvIdx + 1, out traceRunInfo);
                                // Points for a trace whose run info is missing or whose Acquire
                                // flag is false are fetched but dropped, and getData is not set
                                // for them.
                                if (traceRunInfo == null || (traceRunInfo != null && !traceRunInfo.Acquire))
                                {
                                    continue;  //do not acquire this signal data
                                }
                                // update trace run info.
                                IRCTraceInfoEx traceRunInfoEx = traceRunInfo as IRCTraceInfoEx;
                                // Run info that also implements IRCTraceInfoEx refreshes the
                                // saver's signal description before the data is added.
                                if (traceRunInfoEx != null)
                                    m_SaveChromTraceDataList[idx].UpdateSignalInfo(drvIdx, traceRunInfoEx);
                                getData = true;
                                int signalID = traceInfo[i].UniqueTraceID;
                                // Points are stored under the driver index, together with the
                                // multiplier registered for the trace.
                                m_SaveChromTraceDataList[idx].AddYArrayToList(drvIdx, yArray, traceInfo[i].YAxisMultiplier);
                                double xStep = 0.0;
                                // With an x array the driver supplies the times: the start is the
                                // first x and the step is the spacing of the first two. For
                                // example, x = [0.5, 0.52, ...] gives start 0.5 and step 0.02, and
                                // a single point leaves the step at 0.
                                if (xArray != null) //AU Stream
                                {
                                    if (xArray.Length >= 2)
                                    {
                                        xStep = xArray[1] - xArray[0];
                                    }
                                    m_SaveChromTraceDataList[idx].AddXData(drvIdx, xArray[0], xStep);
                                }
                                else // raw data stream
                                {
                                    //add one point before the real data, because in HTML run plot, we need the start signal value.
                                    //The start signal value will be used as offset for display on the saved display file.
                                    //we don't know the sample rate when doing the design, so just get them from traceInfo
                                    try
                                    {
                                        if (traceRunInfo != null)
                                        {
                                            // Here x starts at 0.0 and the step is the sample
                                            // period; for example, SampleFreq 20 gives a step of
                                            // 0.05.
                                            xStep = 1.0 / traceRunInfo.SampleFreq;
                                            m_SaveChromTraceDataList[idx].AddXData(drvIdx, 0.0, xStep);
                                        }
                                        else
                                        {
                                            TraceMe.TracePrint(Trace_Level.Level_1, "ChromTraceAcquireEngin::SaveData",
                                                "GetChromTraceRunInfo does not return traceRunInfo.");
                                            throw new Exception(global::SelleDor.Properties.Resources.IDS_NO_TRACE_RUN_INFO);
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // Logged here and rethrown to the outer catch, which logs
                                        // it again and ends the pass.
                                        TraceMe.TracePrint(Trace_Level.Level_1, "ChromTraceAcquireEngin::SaveData", ex.Message);
                                        throw;
                                    }
                                }
                            }
                        }
                    }
                }
                return getData;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(Trace_Level.Level_1, "ChromTraceAcquireEngin::CollectTraces", ex.Message);
                // The failure reaches listeners as an event, not the caller.
                m_OutgoingEvent.OnFireLogErrorEvent(global::SelleDor.Properties.Resources.IDS_TRACE_TIMER_THREAD, ex.Message);
                return false;
            }
            finally
            {
                TraceMe.Exit(Trace_Level.Level_5, "ChromTraceAcquireEngin::CollectTraces");
            }
        }
        /// <summary>
        /// Writes the buffered traces of the first totDevice devices, in registration order,
        /// through lcwriter. Devices without a saver are skipped.
        /// </summary>
        public override void      SaveData(int totDevice, ILCDataWriter lcwriter)
        {
            try
            {
                TraceMe.Entry(Trace_Level.Level_5, "ChromTraceAcquireEngin::SaveData");

                for (int idx = 0; idx < totDevice; ++idx)
                {
                    if (m_SaveChromTraceDataList[idx] == null)
                        continue;
                    // A device that fails to save is reported, and the others are still saved.
                    try
                    {
                        m_SaveChromTraceDataList[idx].SaveToDataFile(lcwriter);
                    }
                    catch (Exception ex)
                    {
                        TraceMe.TracePrint(Trace_Level.Level_1, "ChromTraceAcquireEngin::SaveData", ex.Message);
                        string deviceMsg = string.Format(global::SelleDor.Properties.Resources.IDS_FAIL_SAVE_DATA, m_SaveChromTraceDataList[idx].DeviceName, ex.Message);
                        m_OutgoingEvent.OnFireLogErrorEvent(global::SelleDor.Properties.Resources.IDS_TRACE_TIMER_THREAD, deviceMsg);
                    }
                }
            }
            catch (Exception ex)
            {
                // Reached only for errors outside the per-device saves, such as totDevice
                // exceeding the number of registered devices. The message names the first device
                // when one exists and otherwise uses an empty name.
                TraceMe.TracePrint(Trace_Level.Level_1, "ChromTraceAcquireEngin::SaveData", ex.Message);
                string deviceName = string.Empty;
                if (totDevice > 0 && m_SaveChromTraceDataList.Count > 0 && m_SaveChromTraceDataList[0] != null)
                {
                    deviceName = m_SaveChromTraceDataList[0].DeviceName;
                }
                string strMsg = string.Format(global::SelleDor.Properties.Resources.IDS_FAIL_SAVE_DATA, deviceName, ex.Message); 
                m_OutgoingEvent.OnFireLogErrorEvent(global::SelleDor.Properties.Resources.IDS_TRACE_TIMER_THREAD, strMsg);
            }
            finally
            {
                TraceMe.Exit(Trace_Level.Level_5, "ChromTraceAcquireEngin::SaveData");
            }
        }

        #endregion Implementation
    }  //End of Class
}  //End of namespace
