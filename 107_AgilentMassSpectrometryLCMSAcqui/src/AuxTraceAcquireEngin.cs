/*
 * Collects auxiliary (aux) traces from instrument drivers during acquisition. AddSignals registers
 * each device's aux traces under signal IDs built by the base class and creates one
 * SaveAuxTraceData per device. CollectTraces polls every device's driver once per registered
 * trace, marks traces complete when the driver reports end of data, and appends the returned
 * signal and time values to that device's save object. SaveData writes each device's accumulated
 * data through the data writer, and ClearData resets it. The save list grows by one entry per
 * AddSignals call and is read by device index, so AddSignals must follow SetThisDevice for each
 * device, in device-index order.
 */
using System;
using System.Collections.Generic;

using Agilent.RapidControl.ConfigInterfaces;
using Agilent.RapidControl.ControlInterfaces;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.UnifiedControlInterfaces;

using Agilent.MassSpectrometry.LCMSAcquisition.DalvoZo;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;
using Agilent.MassSpectrometry.LCMSAcquisition.BralaLix;
using Agilent.MassSpectrometry.Acquisition;

namespace Agilent.MassSpectrometry.LCMSAcquisition.SelleDor
{
    /// <summary>
    /// This class collects all auxiliary traces from the device drivers
    /// </summary>
    class AuxTraceAcquireEngin : TraceEnginBase
    {
        /// <summary>
        /// Aux-trace view of the base class's current config interface, cast again on every
        /// AddSignals call; it is null when that device has no aux-trace configuration.
        /// </summary>
        private IRCConfigIFAuxTrace m_ConfigIFAuxTrace;
        /// <summary>
        /// Out-parameter field reused by AddSignals; after a call it holds the trace info of the
        /// last driver trace queried.
        /// </summary>
        private IRCAuxTraceInfo m_RCTraceInfo;
        /// <summary>
        /// One entry per AddSignals call, in call order, read by device index in CollectTraces,
        /// ClearData and SaveData; an entry is null for a device without an aux-trace config
        /// interface.
        /// </summary>
        private List<SaveAuxTraceData> m_SaveAuxTraceDataList;

        /// <summary>
        /// The signal buffer goes to the base class; the constructor also fixes the trace type that
        /// GetSignalID uses as the tens digit.
        /// </summary>
        public AuxTraceAcquireEngin(InteractSignalBuffer InteractSignalBuffer)
            : base(InteractSignalBuffer)
        {
            try
            {
                TallalorVoyTrace.TraceMe.Entry((int)TallalorVoyTrace.TraceFlags.CONSTRUCT, "AuxTraceAcquireEngin::AuxTraceAcquireEngin");

                m_ConfigIFAuxTrace = null;
                m_RCTraceInfo = null;
                // With trace type 1, GetSignalID gives deviceIdx*100 + 10 + traceIdx; for example,
                // device 2 and trace 3 give 213.
                m_TraceType = 1;
                m_SaveAuxTraceDataList = new List<SaveAuxTraceData>();
            }
            catch (Exception ex)
            {
                TallalorVoyTrace.TraceMe.TracePrint((int)TallalorVoyTrace.TraceFlags.ERROR, "AuxTraceAcquireEngin::AuxTraceAcquireEngin", ex.Message);
                // Rethrows after logging, so a failed construction still reaches the caller.
                throw;
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit((int)TallalorVoyTrace.TraceFlags.CONSTRUCT, "AuxTraceAcquireEngin::AuxTraceAcquireEngin");
            }
        }

        /// <summary>
        /// Registers the aux traces of the device whose config interface SetThisDevice stored last.
        /// Returns false when that interface has no aux-trace support and true otherwise; driver
        /// exceptions are logged and rethrown.
        /// </summary>
        public override bool AddSignals(
            int deviceIdx,
            DeviceObj deviceObj
            )
        {
            try
            {
                TallalorVoyTrace.TraceMe.Entry((int)TallalorVoyTrace.TraceFlags.PUBLIC, "AuxTraceAcquireEngin::AddSignals");

                m_ConfigIFAuxTrace = m_ifcConfigIF as IRCConfigIFAuxTrace;

                if (m_ConfigIFAuxTrace == null)
                {
                    // A null placeholder keeps the save list aligned with device indices;
                    // ClearData and SaveData skip it.
                    m_SaveAuxTraceDataList.Add(null);
                    // Returns without adding any trace to this device's ModuleTraces, so
                    // CollectTraces finds no traces to read for it.
                    return false;
                }

                // The loop below asks the driver for trace numbers 1 to totalAuxTraces
                // (detectorIdx + 1), so this count bounds both the 0-based and the 1-based index.
                int totalAuxTraces = m_ConfigIFAuxTrace.GetTotalNumberOfAuxTraces();
                string serialNumber = null;
                string modelNumber = null;
               

                // The serial and model numbers come back as empty strings when the device's
                // ConfigOption is not an IRCConfigOptions.
                GetSerialNumberNModelNumber(deviceObj, out serialNumber, out modelNumber);

                System.IO.StreamWriter theLogFile = null;
                // The log writer may be null; it is passed to SaveAuxTraceData as it is.
                m_InteractSignalBuffer.GetLogObj(out theLogFile);

                // The save object receives the full driver trace count, while the signal info
                // below is keyed by detectorIdx, the same key CollectTraces later uses for
                // AddYArrayToList and AddXData.
                SaveAuxTraceData saveAuxTraceData = new SaveAuxTraceData(deviceObj.sDeviceName, modelNumber, deviceObj.OrderNumber, serialNumber, deviceIdx, totalAuxTraces, theLogFile);



                //loop each aux trace          
                for (int detectorIdx = 0; detectorIdx < totalAuxTraces; detectorIdx++)
                {
                    // The driver index is 1-based, and the out value overwrites the field on every
                    // pass; a null result means this detectorIdx is not registered.
                    m_ConfigIFAuxTrace.GetAuxTraceInfo(detectorIdx + 1, out m_RCTraceInfo);

                    // A skipped trace is not registered; CollectTraces gets each registered
                    // trace's detectorIdx back from its signal ID.
                    if (m_RCTraceInfo != null)
                    {
                        // Example: device 1 and detectorIdx 4 give 100 + 10 + 4 = 114;
                        // CollectTraces subtracts GetSignalID(1, 0) = 110 to get 4 back.
                        int singalID = GetSignalID(deviceIdx, detectorIdx);
                        TraceInfo theTraceInfo = new TraceInfo(singalID, m_RCTraceInfo.DetectorName, m_RCTraceInfo.TraceName, m_RCTraceInfo.YAxisTitle, m_RCTraceInfo.YAxisMult, true);
                        // UniqueTraceID holds the signal ID so that CollectTraces can map the
                        // trace's position back to its driver index.
                        theTraceInfo.UniqueTraceID = singalID;
                        // A trace's position in ModuleTraces (traceIdx in CollectTraces) differs
                        // from its detectorIdx once an earlier trace has been skipped.
                        m_ModuleTracesCollection[deviceIdx].AddTrace(theTraceInfo);
                        saveAuxTraceData.AddSignalInfo(detectorIdx, m_RCTraceInfo.TraceName, "", m_RCTraceInfo.YAxisTitle);

                        string msg = string.Format("Device: {0}: traceIdx= {1}, detector name= {2}, trace name= {3}", 
                            deviceObj.sDeviceName, detectorIdx, m_RCTraceInfo.DetectorName, m_RCTraceInfo.TraceName);
                        TallalorVoyTrace.TraceMe.TracePrint((int)TallalorVoyTrace.TraceFlags.PUBLIC, "AuxTraceAcquireEngin::AddSignals", msg);
                    }

                }

                // The entry is added only after every trace is registered, so an exception above
                // leaves no save entry for this device.
                m_SaveAuxTraceDataList.Add(saveAuxTraceData);

                return true;
            }
            catch (Exception ex)
            {
                TallalorVoyTrace.TraceMe.TracePrint((int)TallalorVoyTrace.TraceFlags.ERROR, "AuxTraceAcquireEngin::AddSignals", ex.Message);
                throw;
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit((int)TallalorVoyTrace.TraceFlags.PUBLIC, "AuxTraceAcquireEngin::AddSignals");
            }

        }

        #region interface of ITraceInterface
        /// <summary>
        /// Resets the accumulated aux data of every device and skips null entries; the trace
        /// registrations in m_ModuleTracesCollection are kept.
        /// </summary>
        public override void ClearData()
        {
            try
            {
                TallalorVoyTrace.TraceMe.Entry((int)TallalorVoyTrace.TraceFlags.PUBLIC, "AuxTraceAcquireEngin::ClearData");

                for (int deviceIdx = 0; deviceIdx < m_SaveAuxTraceDataList.Count; deviceIdx++)
                {
                    if (m_SaveAuxTraceDataList[deviceIdx] != null)
                    {
                        m_SaveAuxTraceDataList[deviceIdx].ClearData();
                    }

                }
                return;
            }
            catch (Exception ex)
            {
                TallalorVoyTrace.TraceMe.TracePrint((int)TallalorVoyTrace.TraceFlags.ERROR, "AuxTraceAcquireEngin::ClearData", ex.Message);
                throw;
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit((int)TallalorVoyTrace.TraceFlags.PUBLIC, "AuxTraceAcquireEngin::ClearData");
            }
        }

        /// <summary>
        /// Reads every device once per registered trace and returns true if any trace delivered a
        /// non-empty signal array. Errors are logged and raised as an event, and the method returns
        /// false instead of throwing, possibly after some devices' data have already been stored.
        /// </summary>
        public override bool CollectTraces(object[] ControlIFs, object[] ProcessIFs, ILCDataWriter lcwriter)
        {
            bool isHaveData = false;
            try
            {
                TallalorVoyTrace.TraceMe.Entry((int)TallalorVoyTrace.TraceFlags.PUBLIC, "AuxTraceAcquireEngin::CollectTraces");

                // ControlIFs runs in parallel with m_ModuleTracesCollection and
                // m_SaveAuxTraceDataList, so its length must not exceed the number of devices
                // registered through AddSignals.
                for (int deviceIdx = 0; deviceIdx < ControlIFs.Length; deviceIdx++)
                {
                    // Each driver object is checked for five interfaces; the read below uses the
                    // classic aux interface first, then the unified aux interface, then the
                    // test-control interface.
                    IRCControlRun ControlIFRun = ControlIFs[deviceIdx] as IRCControlRun;
                    IRCUnifiedControlRun UnifiedControlIFRun = ControlIFs[deviceIdx] as IRCUnifiedControlRun;
                    IRCUnifiedControlAuxTraces ControlIFUnifiedAuxTrace = ControlIFs[deviceIdx] as IRCUnifiedControlAuxTraces;
                    IRCControlAuxTraces ControlIFAuxTrace = ControlIFs[deviceIdx] as IRCControlAuxTraces;
                    IRCTestControlTrace ControlIFTrace = ControlIFs[deviceIdx] as IRCTestControlTrace;
                    //////////////
                    Double[] TimeData = null;
                    Double[] SignalData = null;
                    IRCAuxTraceDataInfo theTraceDataInfo = null;

                    // Only the aux and test interfaces are read below; a device with just a run
                    // interface reads no trace data.
                    if ((ControlIFAuxTrace == null) && (ControlIFTrace == null) && (ControlIFRun == null) && (UnifiedControlIFRun == null)
                        && (ControlIFUnifiedAuxTrace == null))
                    {
                        string msg = string.Format("for device index = {0}, ControlAuxTraces = {1}, UnifiedControlAuxTraces = {2}", deviceIdx, ControlIFAuxTrace, ControlIFUnifiedAuxTrace);
                        TallalorVoyTrace.TraceMe.TracePrint((int)TallalorVoyTrace.TraceFlags.PUBLIC, "AuxTraceAcquireEngin::CollectTraces", msg);
                        continue;
                    }

                    //get module info
                    List<TraceInfo> theModuleTraceInfo;
                    // This list has the same order as the traceIdx loop, so
                    // theModuleTraceInfo[traceIdx] is the trace being read.
                    m_ModuleTracesCollection[deviceIdx].GetTraceInfo(out theModuleTraceInfo);
                                  
                    //loop through all traces
                    for (int traceIdx = 0; traceIdx < m_ModuleTracesCollection[deviceIdx].GetTotTraces(); traceIdx++)
                    {
                        // driver trace index (detectorIdx) this trace was registered under
                        int drvIdx = theModuleTraceInfo[traceIdx].UniqueTraceID - GetSignalID(deviceIdx, 0);
                        // The order matters: a driver that implements several of these interfaces
                        // is read only through the first non-null one in this chain.
                        if (ControlIFAuxTrace != null)
                        {
                            ControlIFAuxTrace.GetAuxTraceData(drvIdx + 1, out TimeData, out SignalData, out theTraceDataInfo);
                        }
                        else if (ControlIFUnifiedAuxTrace != null)
                        {
                            // The unified call is also keyed by deviceIdx; the trace output below
                            // only logs what the driver returned.
                            ControlIFUnifiedAuxTrace.GetAuxTraceData(deviceIdx, drvIdx + 1, out TimeData, out SignalData, out theTraceDataInfo);

                            if (SignalData != null)
                            {
                                string msg = string.Format("GetTraceData from Driver deviceIdx = {0} traceIdx = {1}: TraceDataInfo.EndOfData= {2}, SignalDataLength = {3}",
                                    deviceIdx, traceIdx, (theTraceDataInfo != null) && theTraceDataInfo.EndOfData, SignalData.Length);
                                TallalorVoyTrace.TraceMe.TracePrint((int)TallalorVoyTrace.TraceFlags.PUBLIC, "AuxTraceAcquireEngin::CollectTraces", msg);
                            }
                            else
                            {
                                string msg = string.Format("GetTraceData from Driver: TraceDataInfo.EndOfData= {0}",
                                    (theTraceDataInfo != null) && theTraceDataInfo.EndOfData);
                                TallalorVoyTrace.TraceMe.TracePrint((int)TallalorVoyTrace.TraceFlags.PUBLIC, "AuxTraceAcquireEngin::CollectTraces", msg);
                            }
                        }
                        else if (ControlIFTrace != null)
                        {
                            // The test interface returns data for its current aux call index,
                            // which is advanced below.
                            ControlIFTrace.GetAuxTraceData(drvIdx + 1, out TimeData, out SignalData, out theTraceDataInfo);

                            //increase auxcall index in driver to read next aux data
                            if (traceIdx == (theModuleTraceInfo.Count - 1))
                            {
                                // Advanced only after the module's last trace, so all traces read
                                // in one CollectTraces pass use the same aux call index.
                                ControlIFTrace.IncreaseAuxCallIdx();
                            }

                        }

                        ///////////////////
                        if ((theTraceDataInfo != null) && theTraceDataInfo.EndOfData)
                        {
                            // Marks this trace as finished; the base class's
                            // GetAllTraceRunComplete returns true only when every registered trace
                            // of every device has been marked.
                            SetRunComplete(deviceIdx, traceIdx, true);
                        }

                        ////////////////////
                        //for a trace, if datasize in this round is greater than zero, append it to temp array
                        if ((theTraceDataInfo != null) && (SignalData != null) && (SignalData.Length > 0))
                        {
                            // Set only for a non-empty signal array that comes with a data-info
                            // object; an end-of-data report alone does not count as data.
                            isHaveData = true;

                            int newTraceID = theModuleTraceInfo[traceIdx].UniqueTraceID;
                            // Stored under the driver index together with the Y multiplier that
                            // AddSignals registered for this trace.
                            m_SaveAuxTraceDataList[deviceIdx].AddYArrayToList(drvIdx, SignalData, theModuleTraceInfo[traceIdx].YAxisMultiplier);
                            double xInterval = 0;
                            if (TimeData != null)
                            {
                                if (TimeData.Length >= 2)
                                {
                                    // The interval comes from the first two times; for example,
                                    // 12.0 and 12.5 give 0.5, and a single sample gives 0.
                                    xInterval = TimeData[1]-TimeData[0];
                                }
                                // Only the first time and the interval are passed on; the
                                // remaining TimeData values are not forwarded.
                                m_SaveAuxTraceDataList[deviceIdx].AddXData(drvIdx, TimeData[0], xInterval);
                            }
                        }
                    }//for loop
                }

                //////////
                return isHaveData;
            }
            catch (Exception ex)
            {
                TallalorVoyTrace.TraceMe.TracePrint((int)TallalorVoyTrace.TraceFlags.ERROR, "AuxTraceAcquireEngin::CollectTraces", ex.Message);
                m_OutgoingEvent.OnFireLogErrorEvent(global::SelleDor.Properties.Resources.IDS_TRACE_TIMER_THREAD, ex.Message);
                // Returning false after the event lets the caller keep polling instead of handling
                // an exception.
                return false;
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit((int)TallalorVoyTrace.TraceFlags.PUBLIC, "AuxTraceAcquireEngin::CollectTraces");
            }
        }

        /// <summary>
        /// totDevice must not exceed the list length, or the loop throws.
        /// </summary>
        public override void SaveData(int totDevice, ILCDataWriter lcwriter)
        {
            try
            {
                TallalorVoyTrace.TraceMe.Entry((int)TallalorVoyTrace.TraceFlags.PUBLIC, "AuxTraceAcquireEngin::SaveData");

                for (int deviceIdx = 0; deviceIdx < totDevice; deviceIdx++)
                {
                    // A device without auxiliary traces holds no entry (null), as in the chromatogram engine.
                    if (m_SaveAuxTraceDataList[deviceIdx] == null)
                    {
                        continue;
                    }
                    // The inner try keeps one device's write failure from stopping the others and
                    // reports that device by name.
                    try
                    {
                        m_SaveAuxTraceDataList[deviceIdx].SaveToDataFile(lcwriter);
                    }
                    catch (Exception ex)
                    {
                        TallalorVoyTrace.TraceMe.TracePrint((int)TallalorVoyTrace.TraceFlags.ERROR, "AuxTraceAcquireEngin::SaveData", ex.Message);
                        string deviceMsg = string.Format(global::SelleDor.Properties.Resources.IDS_FAIL_SAVE_DATA, m_SaveAuxTraceDataList[deviceIdx].DeviceName, ex.Message);
                        m_OutgoingEvent.OnFireLogErrorEvent(global::SelleDor.Properties.Resources.IDS_TRACE_TIMER_THREAD, deviceMsg);
                    }
                }
                return;
            }
            catch (Exception ex)
            {
                TallalorVoyTrace.TraceMe.TracePrint((int)TallalorVoyTrace.TraceFlags.ERROR, "AuxTraceAcquireEngin::SaveData", ex.Message);

                string deviceName = string.Empty;
                // When totDevice is 0 the error message uses an empty device name.
                if (totDevice > 0)
                {
                    deviceName = m_SaveAuxTraceDataList[0].DeviceName;
                }
                string msg = string.Format(global::SelleDor.Properties.Resources.IDS_FAIL_SAVE_DATA, deviceName, ex.Message);
                m_OutgoingEvent.OnFireLogErrorEvent(global::SelleDor.Properties.Resources.IDS_TRACE_TIMER_THREAD, msg);
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit((int)TallalorVoyTrace.TraceFlags.PUBLIC, "AuxTraceAcquireEngin::SaveData");
            }
        }

        #endregion

    }
}
