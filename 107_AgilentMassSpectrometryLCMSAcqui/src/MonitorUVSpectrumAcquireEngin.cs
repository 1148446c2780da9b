/*
 * Reads monitor UV spectra from instrument drivers and forwards them to the interaction signal
 * buffer. AddSignals runs per device: for each spectra monitor trace the driver describes, it
 * registers a trace in the device's module collection and adds a spectrum device, stream and
 * wavelength axis to the buffer. CollectTraces then walks the control interfaces by device
 * position and fetches each registered trace's latest spectra. It scales the newest spectrum by
 * the trace's Y multiplier and passes it to the buffer. This engine keeps no buffered data of its
 * own.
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
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;

using Agilent.MassSpectrometry.LCMSAcquisition.BralaLix;
using Agilent.MassSpectrometry.LCMSAcquisition.BravaTro;
using Agilent.MassSpectrometry.Acquisition;
using Properties = global::SelleDor.Properties;

namespace Agilent.MassSpectrometry.LCMSAcquisition.SelleDor
{
    /// This class get the monitor uv specra traces from device(s) with RC interface,
    /// call the driver function to get data, and send the data to interaction object.
    public class MonitorUVSpectrumAcquireEngin : TraceEnginBase
    {
        // pointer refers to child interface
        private IRCConfigIFSpectraMonitorTrace m_ConfigIFSpectraMonitorTrace;
        /// <summary>
        /// Reused as the out target for each trace's info during AddSignals.
        /// </summary>
        private IRCTraceInfoBase m_RCTraceInfo;
 	    #region Implementation
        /// <summary>
        /// Sets the inherited trace kind to monitor UV spectrum; unlike the chromatogram engine, no
        /// per-device lists are kept.
        /// </summary>
        public MonitorUVSpectrumAcquireEngin(InteractSignalBuffer InteractSignalBuffer)
            :
            base(InteractSignalBuffer)
        {
            try
            {
                TraceMe.Entry(Trace_Level.Level_5, "MonitorUVSpectrumAcquireEngin::MonitorUVSpectrumAcquireEngin");
                m_ConfigIFSpectraMonitorTrace = null;
                m_RCTraceInfo = null;
                m_TraceType = (int)TraceType.MonitorUVSpectrumTrace;
             }
            catch (Exception ex)
            {
                TraceMe.TracePrint(Trace_Level.Level_1, "MonitorUVSpectrumAcquireEngin::MonitorUVSpectrumAcquireEngin", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(Trace_Level.Level_5, "MonitorUVSpectrumAcquireEngin::MonitorUVSpectrumAcquireEngin");
            }
        }

        /// <summary>
        /// Returns false without registering anything when the device lacks a spectra monitor
        /// config interface. Otherwise it returns true, even if no trace had info. Trace numbers
        /// passed to the driver are 1-based, and traces without info are skipped.
        /// </summary>
        public override bool AddSignals(int deviceIdx, DeviceObj deviceObj)
        {
            try
            {
                TraceMe.Entry(Trace_Level.Level_5, "MonitorUVSpectrumAcquireEngin::AddSignals");
                //convert to get chromtrace with RC interface
                m_ConfigIFSpectraMonitorTrace = m_ifcConfigIF as IRCConfigIFSpectraMonitorTrace;
                if (m_ConfigIFSpectraMonitorTrace == null)
                {
                    return false;
                }

                int totTrace = m_ConfigIFSpectraMonitorTrace.GetTotalNumberOfSpectraMonitorTraces();
                string devSerialNumber = null;
                string devModelNumber = null;
                GetSerialNumberNModelNumber(deviceObj, out devSerialNumber, out devModelNumber);
                StreamWriter streamWriter = null;
                m_InteractSignalBuffer.GetLogObj(out streamWriter);
                
                for (int i = 0; i < totTrace; ++i)
                {
                    m_ConfigIFSpectraMonitorTrace.GetSpectraMonitorTraceInfo(i + 1, out m_RCTraceInfo);
                    if (m_RCTraceInfo != null)
                    {
                        int signalId = GetSignalID(deviceIdx, i);
                        TraceInfo traceInfo = new TraceInfo(signalId, m_RCTraceInfo.DetectorName, m_RCTraceInfo.TraceName, m_RCTraceInfo.YAxisTitle, m_RCTraceInfo.YAxisMult, true);

                        string msg = string.Format("Device: {0}: traceIdx= {1}, detector name= {2}, trace name= {3}",
                            deviceObj.sDeviceName, i, m_RCTraceInfo.DetectorName, m_RCTraceInfo.TraceName);
                        TraceMe.TracePrint(Trace_Level.Level_5, "UVSpectrumAcquireEngin::AddSignals", msg);

                        traceInfo.UniqueTraceID = signalId;
                        m_ModuleTracesCollection[deviceIdx].AddTrace(traceInfo);
                        // Each registered trace is added to the buffer as its own spectrum device
                        // and stream, keyed by its signal ID cast to short.
                        m_InteractSignalBuffer.AddSpectrumDevice(deviceObj.sDeviceName, (short)signalId, deviceIdx);
                        m_InteractSignalBuffer.AddSpectrumStream(deviceIdx, (short)signalId,
                            ERTC_SPECTRUM_TYPE.ERTC_LC_UV_SPECTRUM, ERTC_STREAM_DATA_TYPE.ERTC_SPECTRUM_CT, "UV", ERTC_PLOTTING_STYLE.ERTC_PLOTTING_UNKNOWN);
                        object[,] xAxisInfo = new object[1, 4];  //n x 4: AxisMode (ERTC_XAXIS_MODE), Title, Unit, LabelFormat
                        object[,] yAxisInfo = new object[1, 2];  // n x 2 : Unit, LabelFormat
                        // Only UV spectrum trace info carries the axis titles. Any other kind
                        // throws, after the device and stream above have already been added to the
                        // buffer.
                        IRCUVSpectrumMonitorTraceInfo uvTraceInfo = m_RCTraceInfo as IRCUVSpectrumMonitorTraceInfo;
                        if (uvTraceInfo == null)
                        {
                            throw new Exception(global::SelleDor.Properties.Resources.IDS_NO_UV_SPECTRUM_TRACE_INFO);
                        }
                        buildXYAxisArray(ref xAxisInfo, ref yAxisInfo, uvTraceInfo.XAxisTitle, uvTraceInfo.YAxisTitle);
                        // Called once per registered trace, each time with the same device index
                        // and a fixed wavelength x axis.
                        m_InteractSignalBuffer.SetDeviceAxisData(deviceIdx, ERTC_XAXIS_MODE.ERTC_XAXIS_FIXED_WAVELENGTH, xAxisInfo, yAxisInfo);
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(Trace_Level.Level_1, "MonitorUVSpectrumAcquireEngin::AddSignals", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(Trace_Level.Level_5, "MonitorUVSpectrumAcquireEngin::AddSignals");
            }
        }

        /// <summary>
        /// Fills row 0 of the axis arrays, so both need at least one row, with four columns for x
        /// and two for y. The x row holds mode, title, unit and an empty label format, and the y
        /// row holds the unit and an empty label format.
        /// </summary>
        public void buildXYAxisArray(ref object[,] xAxisArray, ref object[,] yAxisArray, string xAxisUnit, string yAxisUnit)
        {
            try
            {
                TraceMe.Entry(Trace_Level.Level_5, "MonitorUVSpectrumAcquireEngin::buildXYAxisArray");
                ERTC_XAXIS_MODE xAxisMode = ERTC_XAXIS_MODE.ERTC_XAXIS_FIXED_WAVELENGTH;
                xAxisArray[0, 0] = xAxisMode;
                xAxisArray[0, 1] = "Wavelenth";
                xAxisArray[0, 2] = xAxisUnit;
                xAxisArray[0, 3] = "";
                yAxisArray[0, 0] = yAxisUnit;
                yAxisArray[0, 1] = "";
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(Trace_Level.Level_1, "MonitorUVSpectrumAcquireEngin::buildXYAxisArray", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(Trace_Level.Level_5, "MonitorUVSpectrumAcquireEngin::buildXYAxisArray");
            }
        }
        /// <summary>
        /// Returns true if any registered trace delivered at least one spectrum in this pass.
        /// Exceptions are logged and raised as an error event, and false is returned instead of
        /// throwing. ProcessIFs and lcwriter are not used here.
        /// </summary>
        public override bool      CollectTraces(object[] ControlIFs, object[] ProcessIFs, ILCDataWriter lcwriter)
        {
            try
            {
                bool getData = false;
                TraceMe.Entry(Trace_Level.Level_5, "MonitorUVSpectrumAcquireEngin::CollectTraces");
                
                for (int idx = 0; idx < ControlIFs.Length; ++idx)
                {
                    IRCControlRun ControlIFRun = ControlIFs[idx] as IRCControlRun;
                    IRCUnifiedControlRun UnifiedControlRun = ControlIFs[idx] as IRCUnifiedControlRun;
                    IRCUnifiedControlSpectraMonitorTrace ucontrolIfSpectraTrace = ControlIFs[idx] as IRCUnifiedControlSpectraMonitorTrace;
                    IRCControlSpectraMonitorTrace controlIfSpectraTrace = ControlIFs[idx] as IRCControlSpectraMonitorTrace;
                    IRCMonitoringSpectra[] monitoringSpectra = null;
                    IRCMonitorTraceDataInfo traceDataInfo = null;
                    // A device with only a run interface passes this check but fetches nothing,
                    // since neither spectra call below is made.
                    if (controlIfSpectraTrace != null || ControlIFRun != null || UnifiedControlRun != null || ucontrolIfSpectraTrace != null)
                    {
                        List<TraceInfo> traceInfo;
                        m_ModuleTracesCollection[idx].GetTraceInfo(out traceInfo);
                        for (int i = 0; i < m_ModuleTracesCollection[idx].GetTotTraces(); ++i)
                        {
                            // driver trace index this trace was registered under (skipped traces are not registered)
                            int drvIdx = traceInfo[i].UniqueTraceID - GetSignalID(idx, 0);
                            // The plain interface is preferred; the unified one also takes the
                            // device position.
                            if (controlIfSpectraTrace != null)
                                controlIfSpectraTrace.GetSpectraMonitorTraceData(drvIdx + 1, out traceDataInfo, out monitoringSpectra);
                            else if(ucontrolIfSpectraTrace != null)
                                ucontrolIfSpectraTrace.GetSpectraMonitorTraceData(idx, drvIdx + 1, out traceDataInfo, out monitoringSpectra);
                            // Data info without spectra, or spectra without data info, leaves the
                            // trace unreported for this pass.
                            if (traceDataInfo != null && monitoringSpectra != null && monitoringSpectra.Length > 0)
                            {
                                getData = true;
                                int signalID = traceInfo[i].UniqueTraceID;
                                int length = monitoringSpectra.Length;
                                // Only the newest spectrum is forwarded: if a poll returns three
                                // spectra, the first two are dropped.
                                IRCMonitoringUVSpectra uvSpectra = monitoringSpectra[length - 1] as IRCMonitoringUVSpectra;
                                
                                // Scales the driver's array in place; for example, a multiplier of
                                // 1000 turns 0.0025 into 2.5.
                                for (int j = 0, jLen = uvSpectra.DataStream.Length; j < jLen; ++j)
                                {
                                    uvSpectra.DataStream[j] *= traceInfo[i].YAxisMultiplier;
                                }
                                // The logged length is the number of spectra in this poll.
                                string msg = string.Format("Signal Name={0} has monitor UV Spectrum. data length = {1}.", traceDataInfo.TraceName, monitoringSpectra.Length);
                                TraceMe.TracePrint(Trace_Level.Level_5, "MonitorUVSpectrumAcquireEngin::CollectTraces", msg);
                                // The buffer is given a single blank note.
                                string[] notes = new string[] { " " };  // in this case, no note. pass a blank note array
                                // The wavelength start and step come from the spectrum itself,
                                // matching the fixed wavelength axis set in AddSignals.
                                m_InteractSignalBuffer.AddSpectrumData(idx, (short)signalID, uvSpectra.SpectrumWavelengthStart, uvSpectra.SpectrumWavelengthStep, uvSpectra.DataStream, notes);
                            }
                        }
                    }
                 }
                 
                return getData;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(Trace_Level.Level_1, "MonitorUVSpectrumAcquireEngin::CollectTraces", ex.Message);
                m_OutgoingEvent.OnFireLogErrorEvent(global::SelleDor.Properties.Resources.IDS_TRACE_TIMER_THREAD, ex.Message);
                return false;
            }
            finally
            {
                TraceMe.Exit(Trace_Level.Level_5, "MonitorUVSpectrumAcquireEngin::CollectTraces");
            }
        }
        #endregion Implementation
    }  //End of Class
}  //End of namespace
