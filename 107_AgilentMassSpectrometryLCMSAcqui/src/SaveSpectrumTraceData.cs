/*
 * Writes a run's UV spectra from one detector into an LC data file through an ILCDataWriter,
 * logging trace messages around each step. SaveToDataFile starts the device on the writer, adds
 * each spectrum in order and records in m_HasCalledStartDevice that a device was started.
 * EndDevice later ends it only if that flag is set, then clears the flag. Device identity and the
 * list of trace entries come from inherited state set up by the constructor.
 */
using System;
using Agilent.RapidControl.DataInterfaces;
using Agilent.LCDrivers.RapidControl.DataHelper;
using System.IO;
using Agilent.MassSpectrometry.Acquisition;


namespace Agilent.MassSpectrometry.LCMSAcquisition.SelleDor
{
    /// <summary>
    /// Derived class Save all the UV signal data to a data file 
    /// </summary>
    class SaveSpectrumTraceData:SaveTraceDataBase
    {
        /// <summary>
        /// True from a SaveToDataFile call that reaches StartRCDevice until the next successful
        /// EndDevice, so EndRCSpectraDevice is never sent for a device that was not started.
        /// </summary>
        protected bool m_HasCalledStartDevice;
        /// <summary>
        /// Passes every argument straight to the base constructor and sets no extra state here.
        /// </summary>
        public SaveSpectrumTraceData(string deviceName, string modelNumber, int ordialNumber, string serialNumber,
            int deviceTypeID, int totSignal, StreamWriter logFileObj)
            : base(deviceName, modelNumber, ordialNumber, serialNumber, deviceTypeID, totSignal, logFileObj)
        {

        }

        public void EndDevice(ILCDataWriter lcwriter)
        {
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace.TraceMe.Entry(TallalorVoyTrace.ModuleTracesDetail, "SaveSpectrumTraceData::EndDevice");
                // If SaveToDataFile returned early or was never called, nothing is sent to the
                // writer. Clearing the flag makes a repeated EndDevice call do nothing.
                if (m_HasCalledStartDevice)
                {
                    lcwriter.EndRCSpectraDevice();
                    m_HasCalledStartDevice = false;
                }
            }
            catch (Exception ex)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace.TraceMe.TracePrint(TallalorVoyTrace.ErrorTraceLevel, "SaveSpectrumTraceData::EndDevice", ex.Message);
                // Errors are logged and rethrown; if EndRCSpectraDevice throws, the flag stays
                // true.
                throw;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace.TraceMe.Exit(TallalorVoyTrace.ModuleTracesDetail, "SaveSpectrumTraceData::EndDevice");
            }
        }


        /// <summary>
        /// Returns false without touching the writer when signalIdx is past the end of the trace
        /// list or SignalData is empty. Otherwise it starts the device, adds every spectrum and
        /// returns true. signalIdx only picks the signal name used in the log.
        /// </summary>
        public bool SaveToDataFile(ILCDataWriter lcwriter, int signalIdx, IRCUVSpectra[] SignalData)
        {
            bool functionReturnValue = false;
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace.TraceMe.Entry(TallalorVoyTrace.ModuleTracesDetail, "SaveSpectrumTraceData::SaveToDataFile");
                if (signalIdx >= m_TraceDataList.Count)
                {
                    return false;
                }

                if (SignalData.Length == 0)
                {
                    return false;
                }

                // Runs on every save that passes the checks, so each call starts the device again
                // before adding its spectra.
                lcwriter.StartRCDevice(m_DeviceName, m_ModelNumber, m_OrdinalNumber, m_SerialNumber);
                m_HasCalledStartDevice = true;
                string tsObj = "";
                for (int i = 0, loopTo = SignalData.Length - 1; i <= loopTo; i++)
                {
                    tsObj = "Tracking MillisecondsSinceStartOfRun:";
                    // Dividing by 60000.0 turns milliseconds into minutes, so 90000 ms becomes
                    // 1.5. The same minute value is logged here and passed to AddSpectrum as the
                    // scan time.
                    tsObj = string.Format("{0} ScanIdx={1}: millisecondsSinceStartOfRun={2}\n", tsObj, i, SignalData[i].MillisecondsSinceStartOfRun / 60000.0);
                    Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace.TraceMe.TracePrint(TallalorVoyTrace.ModuleTracesDetail, "SaveSpectrumTraceData::SaveToDataFile", tsObj);

                    lcwriter.AddSpectrum(SignalData[i].MillisecondsSinceStartOfRun / 60000.0, SignalData[i].SpectrumWavelengthStep,
                        SignalData[i].SpectrumWavelengthStart, SignalData[i].DataStream);

                    tsObj = "LCWriter AddSignal:";
                    tsObj = string.Format("{0}(SignalName:{1},scantime:{2},wavelength step:{3},Wavelength Start:{4},YData:)\n", tsObj, m_TraceDataList[signalIdx].SignalName, SignalData[i].MillisecondsSinceStartOfRun / 60000.0, SignalData[i].SpectrumWavelengthStep, SignalData[i].SpectrumWavelengthStart);
                    Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace.TraceMe.TracePrint(TallalorVoyTrace.DetailLogTraceLevel, "SaveSpectrumTraceData::SaveToDataFile", tsObj);
                    // Each pass appends one value and prints the whole string, so a spectrum of n
                    // points logs n lines, the last one holding all n values.
                    for (int j = 0, loopTo1 = SignalData[i].DataStream.Length - 1; j <= loopTo1; j++)
                    {
                        tsObj = string.Format("{0},{1}", tsObj, SignalData[i].DataStream[j]);
                        Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace.TraceMe.TracePrint(TallalorVoyTrace.DetailLogTraceLevel, "SaveSpectrumTraceData::SaveToDataFile", tsObj);
                    }

                }

                functionReturnValue = true;
                return functionReturnValue;
            }
            catch (Exception ex)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace.TraceMe.TracePrint(TallalorVoyTrace.ErrorTraceLevel, "SaveSpectrumTraceData::SaveToDataFile", ex.Message);
                throw;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace.TraceMe.Exit(TallalorVoyTrace.ModuleTracesDetail, "SaveSpectrumTraceData::SaveToDataFile");
            }
        }
    }
}
