/*
 * Collects UV spectra from instrument drivers. AddSignals registers one TraceInfo for each
 * spectrum trace that the device's UV-spectrum config reports, logs each trace's metadata, adds
 * one "uv spectrum" signal to the signal buffer and keeps a SaveUVSpecData per device. For each
 * device, CollectTraces uses a unified spectrum interface, one of three direct spectrum
 * interfaces, or a run interface that reports spectrum support. It reads spectra for every
 * registered trace and appends the non-empty ones, with their wavelength step, to the save object.
 * SaveData writes each device's spectra through the data writer and ClearData empties them. The
 * save list grows by one entry per AddSignals call and is read by device index.
 */
using System;
using System.Collections.Generic;

using Agilent.RapidControl.ConfigInterfaces;
using Agilent.RapidControl.ControlInterfaces;
using Agilent.RapidControl.DataHelper;
using Agilent.RapidControl.DataInterfaces;
using DalvoZo;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyCommShare;
using Agilent.MassSpectrometry.Acquisition;
using InteropSMARTPLOTALGLib;
using Agilent.RapidControl.UnifiedControlInterfaces;

namespace Agilent.MassSpectrometry.LCMSAcquisition.SelleDor
{
    class UVSpectrumCollector : TraceEnginBase
    {
        /// <summary>
        /// UV-spectrum view of the current config interface, cast again on every AddSignals call.
        /// </summary>
        private IRCConfigIFUVSpectrum m_ConfigIFUVSpectrum;

        private SMARTPLOTALGAPP m_SmartPlotAlgApp;

        private Double[,,] m_UVSpecRawData;
        private IRCSpectrumInfo m_RCSpectrumInfo;
        /// <summary>
        /// One entry per AddSignals call, null for a device without UV-spectrum config, read by
        /// device index in the other methods.
        /// </summary>
        private List<SaveUVSpecData> m_SaveUVSpecDataList;


        public UVSpectrumCollector(InteractSignalBuffer InteractSignalBuffer, ref SMARTPLOTALGAPP SmartPlotAlgApp)
            : base(InteractSignalBuffer)
        {
            try
            {
                TallalorVoyTrace.TraceMe.Entry((int)TallalorVoyTrace.TraceFlags.CONSTRUCT, "UVSpectrumCollector::UVSpectrumCollector");

                m_ConfigIFUVSpectrum = null;
                // The trace type becomes the tens digit of every signal ID this collector builds.
                m_TraceType = (int)SelleDor.TraceType.UVSpecType;
                m_SmartPlotAlgApp = SmartPlotAlgApp;
                m_UVSpecRawData = null;
                m_SaveUVSpecDataList = new List<SaveUVSpecData>();
                m_RCSpectrumInfo = null;
            }
            catch (Exception ex)
            {
                TallalorVoyTrace.TraceMe.TracePrint((int)TallalorVoyTrace.TraceFlags.ERROR, "UVSpectrumCollector::UVSpectrumCollector", ex.Message);
                throw;
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit((int)TallalorVoyTrace.TraceFlags.CONSTRUCT, "UVSpectrumCollector::UVSpectrumCollector");
            }
        }

        /// <summary>
        /// Registers the spectrum traces of the device whose config interface SetThisDevice stored
        /// last and adds one spectrum signal to the buffer. Returns false when the interface has no
        /// UV-spectrum support; other failures are logged and rethrown.
        /// </summary>
        public override bool AddSignals(int deviceIdx, DeviceObj deviceObj)
        {
            try
            {
                TallalorVoyTrace.TraceMe.Entry((int)TallalorVoyTrace.TraceFlags.PUBLIC, "UVSpectrumCollector::AddSignals");

                m_ConfigIFUVSpectrum = m_ifcConfigIF as IRCConfigIFUVSpectrum;

                if (m_ConfigIFUVSpectrum == null)
                {
                    m_SaveUVSpecDataList.Add(null);
                    return false;
                }

                // The trace type is passed as traceIdx too, so the base formula gives
                // deviceIdx*100 + 11 times the type value.
                int singalID = GetSignalID(deviceIdx, (int)TraceType.UVSpecType);
                
                // The base ID is offset by ten times ModuleOrientedValue.ArrayTraceNumber; each
                // trace ID below adds a running count to this base.
                int singalIDCnt = singalID + 10 * (int)ModuleOrientedValue.ArrayTraceNumber;
                
                int totalSpecCnt = 0;
                // The count starts at 1 and grows only for traces whose info the driver returns,
                // so the trace IDs are base+1, base+2 and so on with no gaps, even when some
                // specIdx are skipped.
                short detectorCnt = 1;
                //get module info
                if (m_ConfigIFUVSpectrum != null)
                {
                    // If the count comes back as 0, no traces are registered, but the save object
                    // and the spectrum signal are still added.
                    m_ConfigIFUVSpectrum.GetTotalNumberOfUVSpecTraces(out totalSpecCnt);
                }

                string serialNumber = null;
                string modelNumber = null;
                GetSerialNumberNModelNumber(deviceObj, out serialNumber, out modelNumber);

                System.IO.StreamWriter theLogFile = null;
                m_InteractSignalBuffer.GetLogObj(out theLogFile);

                SaveUVSpecData saveUVSpecData = new SaveUVSpecData(deviceObj.sDeviceName, modelNumber, deviceObj.OrderNumber, serialNumber, deviceIdx, totalSpecCnt, theLogFile);

                //loop for all spec traces               
                for (int specIdx = 0; specIdx < totalSpecCnt; specIdx++)
                {
                    String traceName;
                    String yAxisTitle;
                    Double yAxisMult;
                    Int16 specDataLen;
                    Double[] wavelength;
                    // Driver trace indices are offset by ModuleOrientedValue.ArrayTraceNumber;
                    // CollectTraces applies the same offset for the unified interface.
                    m_ConfigIFUVSpectrum.GetUVSpecTraceInfo(specIdx + (int)ModuleOrientedValue.ArrayTraceNumber, out m_RCSpectrumInfo);

                    if (m_RCSpectrumInfo != null)
                    {
                        ///////////////
                        ////create trace and signal info 
                        traceName = m_RCSpectrumInfo.TraceName;
                        yAxisTitle = m_RCSpectrumInfo.YAxisTitle;
                        yAxisMult = m_RCSpectrumInfo.YAxisMult;
                        specDataLen = m_RCSpectrumInfo.SpectrumDataLen;

                        //get wavelength
                        wavelength = null;
                        // Wavelengths are fetched only for a positive data length, and the log
                        // below reads them only when specDataLen is not 0.
                        if (specDataLen > 0)
                        {
                            m_ConfigIFUVSpectrum.GetElementsInMultipleUVSeg(specIdx + (int)ModuleOrientedValue.ArrayTraceNumber, out wavelength);
                        }
    
                        System.IO.StreamWriter LogFile = null;
                        m_InteractSignalBuffer.GetLogObj(out LogFile);

                        //log spectrum data charateristics  
                        #region Log UVSpectrum Info
                        try
                        {


                            // Exceptions in this logging block are caught and only traced, so a
                            // logging failure does not stop trace registration.
                            if (LogFile != null)
                            {
                                string Temp = string.Empty;

                                LogFile.WriteLine("--------Start from AddSignals() --------");
                                LogFile.WriteLine(";");
                                LogFile.WriteLine("Last acquired time code:" + AcqInstDataBuffer.TimeCode.ToString());
                                LogFile.WriteLine(";");
                                LogFile.WriteLine("Start index:" + AcqInstDataBuffer.StartInterpIdx.ToString());
                                LogFile.WriteLine("End index:" + AcqInstDataBuffer.EndInterpIdx.ToString());
                                LogFile.WriteLine(";");
                                //UV spectrum                                
                                LogFile.WriteLine("<<<<<<<<<<<<<<<<<<<<<<< UV SPECTRUM METADATA >>>>>>>>>>>>>>>>>>>>>>>>");
                                LogFile.WriteLine("UV spectrum traceName:" + traceName);
                                LogFile.WriteLine("UV spectrum yAxisTitle:" + yAxisTitle);
                                LogFile.WriteLine("UV spectrum yAxisMult:" + yAxisMult.ToString());
                                LogFile.WriteLine("UV spectrum specDataLen:" + specDataLen.ToString());

                                // With specDataLen 0 both ends are logged as 0 instead of reading
                                // the null wavelength array.
                                double firstWavelength = (specDataLen == 0) ? 0 : wavelength[0];
                                double lastWavelength = (specDataLen == 0) ? 0 : wavelength[wavelength.Length - 1];
                                Temp = "First/Last Wavelength: " + firstWavelength.ToString("F5") + "," + lastWavelength.ToString("F5");
                                LogFile.WriteLine(Temp);
                                LogFile.WriteLine(";");
                                LogFile.WriteLine(";");

                                LogFile.WriteLine("<<<<<<<<<<<<<<<<<<<<<< END UV SPECTRUM METADATA >>>>>>>>>>>>>>>>>>>>>");
                            }
                        }
                        catch (Exception ex)
                        {
                            TallalorVoyTrace.TraceMe.TracePrint((int)TallalorVoyTrace.TraceFlags.PUBLIC, "UVSpectrumCollector::AddSignals", string.Format("UVSpectrumCollector::AddSignals - Exception logging UVSpectrum metadata: {0}", ex.Message));
                        }
                        #endregion

                        //create trace and signal info
                        int singalIDTemp = singalIDCnt + detectorCnt;
                        // The detector name is built from specIdx, for example "uv spec0";
                        // UniqueTraceID is not set here.
                        TraceInfo theTraceInfo = new TraceInfo(singalIDTemp, "uv spec" + specIdx.ToString(), traceName, yAxisTitle, yAxisMult, true);
                        // No buffer signal is added per trace; the device's single spectrum signal
                        // is added after the loop.
                        m_ModuleTracesCollection[deviceIdx].AddTrace(theTraceInfo);
   
                        detectorCnt++;
                    }
                }

                //Because there is only UV spec trace for spec trace type, add singalIDCnt as signalID
                int addSignalID = singalIDCnt + (int)ConstantValue.AddSignalID;

                string Temp2;
                // Adds one buffer signal per device under this ID narrowed to Int16, even when no
                // spectrum trace was registered.
                m_InteractSignalBuffer.AddSignal((int)deviceIdx, (Int16)addSignalID, "uv spectrum", out Temp2, 1);

                // The entry is added only after the signal, so an exception above leaves no save
                // entry for this device.
                m_SaveUVSpecDataList.Add(saveUVSpecData);


                return true;
            }
            catch (Exception ex)
            {
                TallalorVoyTrace.TraceMe.TracePrint((int)TallalorVoyTrace.TraceFlags.ERROR, "UVSpectrumCollector::AddSignals", ex.Message);
                throw;
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit((int)TallalorVoyTrace.TraceFlags.PUBLIC, "UVSpectrumCollector::AddSignals");
            }
        }
        


        #region implement interface of TraceEnginBase
        /// <summary>
        /// Drops the raw-data array and clears each device's save object; the module traces and the
        /// buffer signal stay registered.
        /// </summary>
        public override void ClearData()
        {
            try
            {
                TallalorVoyTrace.TraceMe.Entry((int)TallalorVoyTrace.TraceFlags.PUBLIC, "UVSpectrumCollector::ClearData");

                if (m_UVSpecRawData != null)
                {
                    // For a 3-D array, Length is the total element count, so this zeroes every
                    // element.
                    Array.Clear(m_UVSpecRawData, 0, m_UVSpecRawData.Length);
                    m_UVSpecRawData = null;
                }

                for (int deviceIdx = 0; deviceIdx < m_SaveUVSpecDataList.Count; deviceIdx++)
                {
                    if (m_SaveUVSpecDataList[deviceIdx] != null)
                    {
                        m_SaveUVSpecDataList[deviceIdx].ClearData();
                    }
                }
                
                return;
            }
            catch (Exception ex)
            {
                TallalorVoyTrace.TraceMe.TracePrint((int)TallalorVoyTrace.TraceFlags.ERROR, "UVSpectrumCollector::ClearData", ex.Message);
                throw;
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit((int)TallalorVoyTrace.TraceFlags.PUBLIC, "UVSpectrumCollector::ClearData");
            }
        }
        
        /// <summary>
        /// This method collect all traces information
        /// </summary>
        /// <param name="ControlIFs"> the incoming driver interfaces</param>
        /// <param name="ProcessIFs"> the processing interfaces</param>
        /// <param name="lcwriter"> the data file writer</param>
        /// <returns></returns>
        public override bool CollectTraces (object [] ControlIFs, object [] ProcessIFs, ILCDataWriter lcwriter)
        {
            // Becomes true when any trace delivers a non-empty spectrum that passes the data check
            // below; errors are logged and raised as an event, and the method returns false.
            bool isHaveData = false;
            try
            {
                TallalorVoyTrace.TraceMe.Entry((int)TallalorVoyTrace.TraceFlags.PUBLIC, "UVSpectrumCollector::CollectTraces");

                //loop to collect data from all drivers
                for (int deviceIdx = 0; deviceIdx < ControlIFs.Length; deviceIdx++)
                {
                    IRCControlRun ControlIFRun = ControlIFs[deviceIdx] as IRCControlRun;
                    IRCUnifiedControlRun UnifiedControlIFRun = ControlIFs[deviceIdx] as IRCUnifiedControlRun;
                    IRCUnifiedControlSpectrum theUVSpecCollectorIF = ControlIFs[deviceIdx] as IRCUnifiedControlSpectrum;
                    
                    IRCControlSpectrum ControlIF_Spec = ControlIFs[deviceIdx] as IRCControlSpectrum;
                    IRCTestControlUVSpec ControlIF_UVSpeSpec = ControlIFs[deviceIdx] as IRCTestControlUVSpec;
                    IRCTestControlRAD ControlIF_RADSpec = ControlIFs[deviceIdx] as IRCTestControlRAD;
                  
                    bool isSpectrum;
                    //////////////
                    Double[,] spectrumData = null;
                    Double[] wavelengthData = null;
                    IRCSpectrumDataInfo spectrumDataInfo = null;
                    

                    // The unified spectrum interface and the three direct interfaces are used
                    // without a support query; a run interface is first asked whether the
                    // instrument has a spectrum run, and the device is skipped if not.
                    if (theUVSpecCollectorIF != null)
                    {
                        //this IF is preferred over other IF's
                    }
                    else if ((ControlIF_Spec != null) || (ControlIF_UVSpeSpec != null) || (ControlIF_RADSpec != null))
                    {
                        //this IF is preferred over IRCControlInterfaceBase
                    }
                    else if (ControlIFRun != null)
                    {
                        ControlIFRun.QueryRunAttributes(IRCQueryRunAttributesFilter.HasSpectrum, out isSpectrum);

                        if (!isSpectrum)  //it doesn't have spectrum run on this instrument
                        {
                            continue;
                        }
                    }
                    else if (UnifiedControlIFRun != null)
                    {
                        int totPhyDevice, totLogDevice;
                        m_ifcConfigIF.GetDeviceCount(out totPhyDevice, out totLogDevice);

                        UnifiedControlIFRun.QueryRunAttributes(deviceIdx, IRCQueryRunAttributesFilter.HasSpectrum, out isSpectrum);

                        if (!isSpectrum)  //it doesn't have spectrum run on this instrument
                        {
                            continue;
                        }
                    }
                    else
                    {
                        string msg = string.Format("for device index = {0}, theUVSpecCollectorIF = {1}, UnifiedControlIFRun = {2}", deviceIdx, theUVSpecCollectorIF, UnifiedControlIFRun);
                        TallalorVoyTrace.TraceMe.TracePrint((int)TallalorVoyTrace.TraceFlags.PUBLIC, "UVSpectrumCollector::CollectTraces", msg);
                        continue;
                    }
                    
                    //collect spectrum data
                    for (int specIdx = 0; specIdx < m_ModuleTracesCollection[deviceIdx].GetTotTraces(); specIdx++)
                    {
                        long begTime = -1;
                        double[,] wlTM;
                        long  endTime = -1;
                        // Reset for every trace so that arrays from the previous specIdx are not
                        // stored again; the run-interface branches fill them only when specIdx is
                        // 0.
                        spectrumData = null;
                        wavelengthData = null;
                        spectrumDataInfo = null;
                       
                        if (theUVSpecCollectorIF != null)
                        {
                            //Trying to get the spectrum
                            if (theUVSpecCollectorIF.GetSpectrumData(deviceIdx, specIdx + (int)ModuleOrientedValue.ArrayTraceNumber, out wlTM, out begTime, out endTime))
                            {
                                //Get the Spec  thus spectrum data will be processed
                                spectrumData = new double[1, wlTM.GetLength(1)];
                                for (int j = 0; j < wlTM.GetLength(1); j++)
                                {
                                    spectrumData[0, j] = wlTM[1, j];
                                }
                                wavelengthData = new double[ wlTM.GetLength(1)];
                                for (int i = 0; i < wlTM.GetLength(1); i++)
                                {
                                    wavelengthData[i] = wlTM[0, i];
                                }

                            }
                        }
                        else if (ControlIF_Spec != null)
                        {
                              // The direct interfaces take no trace index, so they are called
                              // again on every specIdx pass.
                              ControlIF_Spec.GetSpectrumData(out spectrumData, out wavelengthData, out spectrumDataInfo);
                        }
                        else if (ControlIF_UVSpeSpec != null)
                        {
                            ControlIF_UVSpeSpec.GetSpectrumData(out spectrumData, out wavelengthData, out spectrumDataInfo);
                        }
                        else if (ControlIF_RADSpec != null)
                        {
                            ControlIF_RADSpec.GetSpectrumData(out spectrumData, out wavelengthData, out spectrumDataInfo);
                        }
                        else if (ControlIFRun != null)
                        {
                            if (specIdx == 0)
                            {
                                // The filtered spectrum is read once per device, at specIdx 0;
                                // later passes leave the arrays null and store nothing.
                                ControlIFRun.GetFilteredSpectrumData(out spectrumData, out wavelengthData, out spectrumDataInfo);
                            }
                        }
                        else if (UnifiedControlIFRun != null)
                        {
  
                            if (specIdx == 0)
                            {
                                // The unified run call is keyed by deviceIdx with index 0.
                                UnifiedControlIFRun.GetFilteredSpectrumData(deviceIdx, 0, out spectrumData, out wavelengthData, out spectrumDataInfo);
                            }
                        }
                        

                        ///////////////
                        //process spectrum data
                        if ((spectrumData != null) && (spectrumData.GetLength(1) > 0) && ((theUVSpecCollectorIF != null) || (spectrumDataInfo != null && (!spectrumDataInfo.EndOfData))))  //!spectrumDataInfo.EndOfData force to run-complete; the unified IF gives no data info
                        {
                            // A chunk marked as end of data is dropped instead of stored, and no
                            // run-complete flag is set here.
                            isHaveData = true;

                            //get spectrum data interval
                            Double specDataInterval = 0.0;
                            if (wavelengthData != null)
                            {
                                if ((wavelengthData.Length >= 2))
                                {
                                    // The step comes from the first two wavelengths; for example,
                                    // 190 and 192 give 2.0, and fewer than two values give 0.
                                    specDataInterval = wavelengthData[1] - wavelengthData[0];
                                }
                            }

                            // Stored under specIdx, the trace's position in ModuleTraces, with the
                            // whole 2-D array.
                            m_SaveUVSpecDataList[deviceIdx].AddSpecDataToList(specIdx, spectrumData, specDataInterval);
                        }//if good data

                    }//for spec

                }//for device

                return isHaveData;

            }
            catch (Exception ex)
            {
                TallalorVoyTrace.TraceMe.TracePrint((int)TallalorVoyTrace.TraceFlags.ERROR, "UVSpectrumCollector::CollectTraces", ex.Message);
                m_OutgoingEvent.OnFireLogErrorEvent(global::SelleDor.Properties.Resources.IDS_TRACE_TIMER_THREAD, ex.Message);
                return false;
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit((int)TallalorVoyTrace.TraceFlags.PUBLIC, "UVSpectrumCollector::CollectTraces");
            }
        }

  
        public override void SaveData(int totDevice, ILCDataWriter lcwriter)
        {
            // totDevice must not exceed the save list's length; the inner try reports a device
            // that fails by name and continues with the rest.
            try
            {
                TallalorVoyTrace.TraceMe.Entry((int)TallalorVoyTrace.TraceFlags.PUBLIC, "UVSpectrumCollector::SaveData");

                for (int i = 0; i < totDevice; i++) 
                {
                    if (m_SaveUVSpecDataList[i] == null)
                    {
                        continue;
                    }
                    try
                    {
                        m_SaveUVSpecDataList[i].SaveToDataFile(lcwriter);
                    }
                    catch (Exception ex)
                    {
                        TallalorVoyTrace.TraceMe.TracePrint((int)TallalorVoyTrace.TraceFlags.ERROR, "UVSpectrumCollector::SaveData", ex.Message);
                        string msg = string.Format(global::SelleDor.Properties.Resources.IDS_FAIL_SAVE_DATA, m_SaveUVSpecDataList[i].DeviceName, ex.Message);
                        m_OutgoingEvent.OnFireLogErrorEvent(global::SelleDor.Properties.Resources.IDS_TRACE_TIMER_THREAD, msg);
                    }
                }
                return;
            }
            catch (Exception ex)
            {
                TallalorVoyTrace.TraceMe.TracePrint((int)TallalorVoyTrace.TraceFlags.ERROR, "UVSpectrumCollector::SaveData", ex.Message);

                string deviceName = string.Empty;
                // When totDevice is 0 the error message uses an empty device name.
                if (totDevice > 0)
                {
                    deviceName = m_SaveUVSpecDataList[0].DeviceName;
                }
                string msg = string.Format(global::SelleDor.Properties.Resources.IDS_FAIL_SAVE_DATA, deviceName, ex.Message);
                m_OutgoingEvent.OnFireLogErrorEvent(global::SelleDor.Properties.Resources.IDS_TRACE_TIMER_THREAD, msg);
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit((int)TallalorVoyTrace.TraceFlags.PUBLIC, "UVSpectrumCollector::SaveData");

            }
        }
        #endregion
    }

}
