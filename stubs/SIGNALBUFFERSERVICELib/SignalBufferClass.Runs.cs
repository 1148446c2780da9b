// Stand-in for the signal buffer service (a COM server): named signals and their runs, the end of an instrument run, and UV spectra (points at wavelength start + i * step).
using System;
using System.Collections.Generic;
using System.Linq;
using RTCSpecificationsLib;

namespace SIGNALBUFFERSERVICELib
{
    public partial class SignalBufferClass : IChemSignalBufferControl, IChemUVSpectrum
    {
        readonly Dictionary<Tuple<int, short>, string> names = new Dictionary<Tuple<int, short>, string>();
        readonly HashSet<Tuple<int, short>> running = new HashSet<Tuple<int, short>>();

        public void AddSignal(int lDeviceId, short sSignalId, string bstrSignalName, string bstrYAxisTitle, SIGNAL_TYPE eSignalType)
        {
            lock (signals)
            {
                if (!devices.ContainsKey(lDeviceId))
                    throw new ArgumentException("The signal buffer has no device " + lDeviceId + ".");
                names[Tuple.Create(lDeviceId, sSignalId)] = bstrSignalName;
            }
        }

        public void StartSignalRun(int lDeviceId, short sSignalId, double dTimeDiffToLastValue)
        {
            lock (signals)
                running.Add(Tuple.Create(lDeviceId, sSignalId));
        }

        public void StopSignalRun(int lDeviceId, short sSignalId)
        {
            lock (signals)
                running.Remove(Tuple.Create(lDeviceId, sSignalId));
        }

        public void StopInstrumentRun()
        {
            lock (signals)
                running.Clear();
        }

        public void AddSpectrumDevice(string bstrDeviceName, short sModuleNumber, int lDeviceId)
        {
            AddDevice(bstrDeviceName, sModuleNumber, lDeviceId);
        }

        public void AddSpectrumStream(int lDeviceId, short sSpectrumId, ERTC_SPECTRUM_TYPE eSpectrumType, ERTC_STREAM_DATA_TYPE eStreamDataType, string bstrStreamTitle, ERTC_PLOTTING_STYLE ePlotStyle)
        {
            AddSignal(lDeviceId, sSpectrumId, bstrStreamTitle, null, SIGNAL_TYPE.ANALOG);
        }

        public void SetDeviceAxisData(int lDeviceId, ERTC_XAXIS_MODE eXAxisMode, object varXAxisSettings, object varYAxisSettings)
        {
            lock (signals)
                if (!devices.ContainsKey(lDeviceId))
                    throw new ArgumentException("The signal buffer has no device " + lDeviceId + ".");
        }

        public void AddSpectrumData(int lDeviceId, short sSpectrumId, double dWavelengthStart, double dWavelengthStep, double[] data, string[] notes)
        {
            double[] x = Enumerable.Range(0, data.Length).Select(i => dWavelengthStart + i * dWavelengthStep).ToArray();
            AddSpectrumXYData(lDeviceId, sSpectrumId, x, data);
        }
    }
}
