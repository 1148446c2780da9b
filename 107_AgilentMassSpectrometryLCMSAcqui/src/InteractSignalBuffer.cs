/*
 * Forwards device, signal, spectrum and run-control calls to a single SignalBuffer COM object,
 * wrapping each call in entry/exit tracing and the same error handling. CreateSignalBufferService
 * creates the buffer once. When the buffer exposes IChemProcessAdvanceData, it also attaches smart
 * plotting, peak finding, peak list and mass calibration helpers. Each forwarding method checks
 * the buffer, then makes one call, either on the buffer itself or through IChemUVSpectrum or
 * IChemSignalBufferControl. Any exception is traced and rethrown. The optional log file and the
 * string list are only handed out to callers through getters.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using SIGNALBUFFERSERVICELib;
using RTCSpecificationsLib;
using Agilent.MassSpectrometry.LCMSAcquisition.BravaTro;
using SyvaTiaException = Agilent.MassSpectrometry.LCMSAcquisition.BravaTro.TallalorVoyException;
using SyvaTiaUserMessage = Agilent.MassSpectrometry.LCMSAcquisition.BravaTro.TallalorVoyUserMessage;
using System.IO;


namespace Agilent.MassSpectrometry.LCMSAcquisition.SelleDor
{
    /// <summary>
    /// Wraps one signal buffer COM object. Every method except the constructor, the getters and the
    /// log helpers throws a SyvaTiaException when CreateSignalBufferService has not run first.
    /// </summary>
    public class InteractSignalBuffer
    {
        /// <summary>
        /// Assigned only by the constructor and CreateSignalBufferService and never cleared
        /// afterwards, so a created buffer lives as long as this wrapper.
        /// </summary>
        private SignalBuffer m_SignalBuffer;
        /// <summary>
        /// Null until EnableLog runs. This class only creates the writer and hands it out; it never
        /// writes to it or closes it.
        /// </summary>
        private System.IO.StreamWriter logFile;

        /// <summary>
        /// Returned by reference from GetTraceInfoStringCollection, so every caller shares this
        /// same list.
        /// </summary>
        List<String> m_TraceInfoStringCollection = new List<string>();
        public InteractSignalBuffer()
        {
            m_SignalBuffer = null;
        }


        /// <summary>
        /// Repeated calls are harmless: a later call finds the buffer already set and returns true
        /// without creating or attaching anything. The method either returns true or throws; it
        /// never returns false.
        /// </summary>
        public Boolean CreateSignalBufferService()
        {
            try
            {
                LCMSAcquisition.TallalorVoyTrace.TraceMe.Entry(5, "InteractSignalBuffer::InteractSignalBuffer");

                if (m_SignalBuffer != null)
                {
                    return true;
                }
                m_SignalBuffer = new SignalBuffer();
                // as gives null when the buffer lacks IChemProcessAdvanceData. The helpers are
                // then created but not attached, and the method still returns true.
                IChemProcessAdvanceData ProcessAdvanceData = m_SignalBuffer as IChemProcessAdvanceData;
                IRTCSmartplotting smartPlot = new SMARTPLOTALGLib.SmartplottingClass();
                IRTCPeakFind PeakFinder = new AGTPICPEAKFINDLib.AgtPicPeakFindClass();
                IRTCPeakList PeakLlist = new AGTPICPEAKFINDLib.AgtPicPeakListClass();
                IRTCMTCalc Masscal = new AGTPICMTLib.AgtPicMTCalcClass();

                if (ProcessAdvanceData != null)
                {
                    ProcessAdvanceData.SetSmartPlot(smartPlot);
                    ProcessAdvanceData.SetPeakFind(PeakFinder);
                    ProcessAdvanceData.SetMassCal(Masscal);
                    ProcessAdvanceData.SetPeakList(PeakLlist);
                    
                }
                return true;
            }
            catch (Exception ex)
            {
                // The message is traced and the exception rethrown unchanged. If the failure
                // happens after the buffer was assigned, m_SignalBuffer is already set, so the
                // next call returns true without retrying the attachments.
                LCMSAcquisition.TallalorVoyTrace.TraceMe.TracePrint(1, "InteractSignalBuffer::InteractSignalBuffer", ex.Message );
                throw;
            }
            finally
            {
                LCMSAcquisition.TallalorVoyTrace.TraceMe.Exit(5, "InteractSignalBuffer::InteractSignalBuffer");
            }

        }

        /// <summary>
        /// Hands out the shared buffer reference, which is null before CreateSignalBufferService.
        /// </summary>
        public void GetSignalBufferService( ref SignalBuffer pSignalBuffer)
        {
            pSignalBuffer = m_SignalBuffer;
        }

        public void AddDevice(string deviceName, int deviceIdx)
        {
            const string methodName = "InteractSignalBuffer.AddDevice";
            LCMSAcquisition.TallalorVoyTrace.TraceMe.Entry(5, methodName);

            try
            {
                if (m_SignalBuffer == null)
                {
                    LCMSAcquisition.TallalorVoyTrace.TraceMe.TraceError(1, methodName, "Signal buffer service is not available. m_SignalBuffer is null.");
                    // The catch below traces this user-facing error and rethrows it, just as it
                    // does with any failure from the COM call.
                    throw new SyvaTiaException(new SyvaTiaUserMessage(UserMessageType.Error, global::SelleDor.Properties.Resources.SignalBuffer_Service_Unavailable));
                }
                // deviceIdx is passed twice, once narrowed to Int16. Unless checked arithmetic is
                // enabled, values outside -32768..32767 wrap; for example, 70000 becomes 4464.
                m_SignalBuffer.AddDevice(deviceName, (Int16)deviceIdx, deviceIdx);
            }
            catch (Exception ex)
            {
                LCMSAcquisition.TallalorVoyTrace.TraceMe.TraceException(1, methodName, ex);
                throw;
            }
            finally
            {
                LCMSAcquisition.TallalorVoyTrace.TraceMe.Exit(5, methodName);
            }

        }

        public List<string> GetTraceInfoStringCollection()
        {
            return m_TraceInfoStringCollection;
        }

        public void AddSignal(int deviceIdx, int signalIdx, TraceInfo traceInfo)
        {
            const string methodName = "InteractSignalBuffer.AddSignal";
            LCMSAcquisition.TallalorVoyTrace.TraceMe.Entry(5, methodName);
            try
            {
                if (m_SignalBuffer == null)
                {
                    LCMSAcquisition.TallalorVoyTrace.TraceMe.TraceError(1, methodName, "Signal buffer service is not available. m_SignalBuffer is null.");
                    throw new SyvaTiaException(new SyvaTiaUserMessage(UserMessageType.Error, global::SelleDor.Properties.Resources.SignalBuffer_Service_Unavailable));
                }
                // Only the name and Y axis title are taken from traceInfo, and the signal is
                // always registered as ANALOG. signalIdx is narrowed to Int16 and wraps the same
                // way as deviceIdx in AddDevice.
                m_SignalBuffer.AddSignal(deviceIdx,(Int16)signalIdx, traceInfo.TraceName, traceInfo.YAxisTitle, SIGNAL_TYPE.ANALOG);
            }
            catch (Exception ex)
            {
                LCMSAcquisition.TallalorVoyTrace.TraceMe.TraceException(1, methodName, ex);
                throw;
            }
            finally
            {
                LCMSAcquisition.TallalorVoyTrace.TraceMe.Exit(5, methodName);
            }
        }

        public void AddSignalXYData(int deviceIdx, Int16 signalID, double[] XDataCollection, double[] YDataCollection)
        {
            const string methodName = "InteractSignalBuffer.AddSignalXYData";
            LCMSAcquisition.TallalorVoyTrace.TraceMe.Entry(5, methodName);
            try
            {
                if (m_SignalBuffer == null)
                {
                    LCMSAcquisition.TallalorVoyTrace.TraceMe.TraceError(1, methodName, "Signal buffer service is not available. m_SignalBuffer is null.");
                    throw new SyvaTiaException(new SyvaTiaUserMessage(UserMessageType.Error, global::SelleDor.Properties.Resources.SignalBuffer_Service_Unavailable));
                }

                // The arrays are upcast to object to match the COM method's object parameters;
                // their contents are not touched here.
                object WrpXDataCollection = (object)XDataCollection;
                object WrpYDataCollection = (object)YDataCollection;
                try
                {
                    m_SignalBuffer.AddSignalXYData(deviceIdx, signalID, WrpXDataCollection, WrpYDataCollection);
                }
                catch (COMException e)
                {
                    // Only this one HRESULT is turned into a user-facing SyvaTiaException with a
                    // fixed message. Any other COMException is rethrown unchanged.
                    if (e.ErrorCode == unchecked((int)0x800706BF))
                    {
                        LCMSAcquisition.TallalorVoyTrace.TraceMe.TraceWarning(1, methodName, "Signal buffer service is in invalid state. Signal data is not added to ther service. Error Code is = " + e.ErrorCode.ToString());
                        // This SyvaTiaException also passes through the outer catch, so it is
                        // traced as an exception there, in addition to the warning logged here.
                        throw new SyvaTiaException(new SyvaTiaUserMessage(UserMessageType.Error, "Signal buffer service is in invalid state"));
                    }

                    throw;
                }
            }
            catch (Exception ex)
            {
                LCMSAcquisition.TallalorVoyTrace.TraceMe.TraceException(1, methodName, ex);
                throw;
            }
            finally
            {
                LCMSAcquisition.TallalorVoyTrace.TraceMe.Exit(5, methodName);
            }

        }
        /// <summary>
        /// Returns true or throws; it never returns false.
        /// </summary>
        public Boolean StopInstrumentRun()
        {
            const string methodName = "InteractSignalBuffer.StopInstrumentRun";
            LCMSAcquisition.TallalorVoyTrace.TraceMe.Entry(5, methodName);
            try
            {
                if (m_SignalBuffer == null)
                {
                    LCMSAcquisition.TallalorVoyTrace.TraceMe.TraceError(1, methodName, "Signal buffer service is not available. m_SignalBuffer is null.");
                    throw new SyvaTiaException(new SyvaTiaUserMessage(UserMessageType.Error, global::SelleDor.Properties.Resources.SignalBuffer_Service_Unavailable));
                }
                // Run control goes through IChemSignalBufferControl. If the buffer lacks that
                // interface, the as cast yields null, the call fails, and the exception is traced
                // and rethrown.
                IChemSignalBufferControl ProcBufferControl = m_SignalBuffer as IChemSignalBufferControl;
                ProcBufferControl.StopInstrumentRun();
                return true;
            }
            catch (Exception ex)
            {
                LCMSAcquisition.TallalorVoyTrace.TraceMe.TraceException(1, methodName, ex);
                throw;
            }
            finally
            {
                LCMSAcquisition.TallalorVoyTrace.TraceMe.Exit(5, methodName);
            }
        }

        public Boolean StopSignalRun( int deviceIdx, Int16 SignalID)
        {
            const string methodName = "InteractSignalBuffer.StopSignalRun";
            LCMSAcquisition.TallalorVoyTrace.TraceMe.Entry(5, methodName);
            try
            {
                if (m_SignalBuffer == null)
                {
                    LCMSAcquisition.TallalorVoyTrace.TraceMe.TraceError(1, methodName, "Signal buffer service is not available. m_SignalBuffer is null.");
                    throw new SyvaTiaException(new SyvaTiaUserMessage(UserMessageType.Error, global::SelleDor.Properties.Resources.SignalBuffer_Service_Unavailable));
                }

                // The signal id already arrives as Int16 here and in StartSignalRun, so these
                // wrappers do no narrowing.
                m_SignalBuffer.StopSignalRun(deviceIdx, SignalID);
                return true;
            }
            catch (Exception ex)
            {
                LCMSAcquisition.TallalorVoyTrace.TraceMe.TraceException(1, methodName, ex);
                throw;
            }
            finally
            {
                LCMSAcquisition.TallalorVoyTrace.TraceMe.Exit(5, methodName);
            }

        }

        public Boolean StartSignalRun( int DeviceIdx, Int16 SignalID, int TimeDiffToLastValue)
        {
            const string methodName = "InteractSignalBuffer.StartSignalRun";
            LCMSAcquisition.TallalorVoyTrace.TraceMe.Entry(5, methodName);
             try 
            {
                if (m_SignalBuffer == null)
                {
                    LCMSAcquisition.TallalorVoyTrace.TraceMe.TraceError(1, methodName, "Signal buffer service is not available. m_SignalBuffer is null.");
                    throw new SyvaTiaException(new SyvaTiaUserMessage(UserMessageType.Error, global::SelleDor.Properties.Resources.SignalBuffer_Service_Unavailable));
                }
                // The int time difference is only widened to double; no unit conversion happens
                // here.
                m_SignalBuffer.StartSignalRun(DeviceIdx, SignalID, (double)TimeDiffToLastValue);
                return true;
            }
            catch (Exception ex)
            {
                LCMSAcquisition.TallalorVoyTrace.TraceMe.TraceException(1, methodName, ex);
                throw;
            }
            finally
            {
                LCMSAcquisition.TallalorVoyTrace.TraceMe.Exit(5, methodName);
            }
        }


        public Boolean AddSpectrumData(int deviceId, short signalID, double SpectrumWavelengthStart, double SpectrumWavelengthStep, double[] DataStream, string[] noteArr)
        {
            const string methodName = "InteractSignalBuffer.AddSpectrumData";
            LCMSAcquisition.TallalorVoyTrace.TraceMe.Entry(5, methodName);
            try
            {
                if (m_SignalBuffer == null)
                {
                    LCMSAcquisition.TallalorVoyTrace.TraceMe.TraceError(1, methodName, "Signal buffer service is not available. m_SignalBuffer is null.");
                    throw new SyvaTiaException(new SyvaTiaUserMessage(UserMessageType.Error, global::SelleDor.Properties.Resources.SignalBuffer_Service_Unavailable));
                }

                // Spectrum calls go through IChemUVSpectrum. DataStream and noteArr are passed
                // through without checks, so a null array is left for the COM call to handle.
                IChemUVSpectrum PsSpecHelper = m_SignalBuffer as IChemUVSpectrum;
                PsSpecHelper.AddSpectrumData(deviceId, signalID, SpectrumWavelengthStart, SpectrumWavelengthStep, DataStream, noteArr);
                return true;
            }
           catch (Exception ex)
            {
                LCMSAcquisition.TallalorVoyTrace.TraceMe.TraceException(1, methodName, ex);
                throw;    
            }
            finally
            {
                LCMSAcquisition.TallalorVoyTrace.TraceMe.Exit(5, "InteractSignalBuffer::AddSpectrumData");
            }
        }

        public void EnableLog()
        {
            // File.CreateText opens mySignalBuffer.log relative to the current working directory
            // and overwrites any existing file. Calling EnableLog again replaces the reference
            // held in logFile.
            logFile = File.CreateText(@"mySignalBuffer.log");
        }

        /// <summary>
        /// Gives out the same writer as GetLogFile, which is null before EnableLog.
        /// </summary>
        public void GetLogObj(out StreamWriter logFileObj) 
        {
            logFileObj = logFile;
        }


        /// <summary>
        /// Unlike AddDevice, which derives both values from one index, this method takes the module
        /// id and device id as separate arguments.
        /// </summary>
        public void AddSpectrumDevice(string deviceName, Int16 moduleId, int deviceId)
        {
            const string methodName = "InteractSignalBuffer.AddSpectrumDevice";
            LCMSAcquisition.TallalorVoyTrace.TraceMe.Entry(5, methodName);

            try
            {
                if (m_SignalBuffer == null)
                {
                    LCMSAcquisition.TallalorVoyTrace.TraceMe.TraceError(1, methodName, "Signal buffer service is not available. m_SignalBuffer is null.");
                    throw new SyvaTiaException(new SyvaTiaUserMessage(UserMessageType.Error, global::SelleDor.Properties.Resources.SignalBuffer_Service_Unavailable));
                }

                IChemUVSpectrum PsSpecHelper = m_SignalBuffer as IChemUVSpectrum;
                PsSpecHelper.AddSpectrumDevice(deviceName, moduleId, deviceId);
            }
            catch (Exception ex)
            {
                LCMSAcquisition.TallalorVoyTrace.TraceMe.TraceException(1, methodName, ex);
                throw;
            }
            finally
            {
                LCMSAcquisition.TallalorVoyTrace.TraceMe.Exit(5, methodName);
            }
        }

        public void AddSpectrumStream(int deviceId, Int16 spectrumId, ERTC_SPECTRUM_TYPE eSpectrumType, ERTC_STREAM_DATA_TYPE eStreamDataType, string bstrStreamTitle, ERTC_PLOTTING_STYLE ePlotStyle)
        {
            const string methodName = "InteractSignalBuffer.AddSpectrumStream";
            LCMSAcquisition.TallalorVoyTrace.TraceMe.Entry(5, methodName);

            try
            {
                if (m_SignalBuffer == null)
                {
                    LCMSAcquisition.TallalorVoyTrace.TraceMe.TraceError(1, methodName, "Signal buffer service is not available. m_SignalBuffer is null.");
                    throw new SyvaTiaException(new SyvaTiaUserMessage(UserMessageType.Error, global::SelleDor.Properties.Resources.SignalBuffer_Service_Unavailable));
                }

                IChemUVSpectrum PsSpecHelper = m_SignalBuffer as IChemUVSpectrum;
                // The enum arguments and the title reach IChemUVSpectrum.AddSpectrumStream without
                // validation.
                PsSpecHelper.AddSpectrumStream(deviceId, spectrumId, eSpectrumType, eStreamDataType, bstrStreamTitle, ePlotStyle);
            }
            catch (Exception ex)
            {
                LCMSAcquisition.TallalorVoyTrace.TraceMe.TraceException(1, methodName, ex);
                throw;
            }
            finally
            {
                LCMSAcquisition.TallalorVoyTrace.TraceMe.Exit(5, methodName);
            }
        }
        public void SetDeviceAxisData(int deviceId, ERTC_XAXIS_MODE eXAxisMode, object varXAxisSettings, object varYAxisSettings)
        {
            const string methodName = "InteractSignalBuffer.SetDeviceAxisData";
 
            LCMSAcquisition.TallalorVoyTrace.TraceMe.Entry(5, methodName);
            try
            {
                if (m_SignalBuffer == null)
                {
                    LCMSAcquisition.TallalorVoyTrace.TraceMe.TraceError(1, methodName, "Signal buffer service is not available. m_SignalBuffer is null.");
                    throw new SyvaTiaException(new SyvaTiaUserMessage(UserMessageType.Error, global::SelleDor.Properties.Resources.SignalBuffer_Service_Unavailable));
                }
                IChemUVSpectrum PsSpecHelper = m_SignalBuffer as IChemUVSpectrum;
                // The axis settings objects are forwarded as they are; this method does not
                // inspect them.
                PsSpecHelper.SetDeviceAxisData(deviceId, eXAxisMode, varXAxisSettings, varYAxisSettings);
            }
            catch (Exception ex)
            {
                LCMSAcquisition.TallalorVoyTrace.TraceMe.TraceException(1, methodName, ex);
                throw;
            }
            finally
            {
                LCMSAcquisition.TallalorVoyTrace.TraceMe.Exit(5, methodName);
            }
        }

        /// <summary>
        /// Returns the same writer that GetLogObj gives out.
        /// </summary>
        public StreamWriter GetLogFile()
        {
            return logFile;
        }
    }
}
