// Stand-in for the signal buffer service's interface (a COM server the acquisition engine owns: devices write their
// signals and spectra into it, live plots read them).
using System;
using System.Runtime.InteropServices;

namespace SIGNALBUFFERSERVICELib
{
    [ComImport, Guid("7B1E2C40-5D3A-4F69-8E21-0C4B9A6D3F15"), CoClass(typeof(SignalBufferClass))]
    public interface SignalBuffer
    {
        /// <summary>Adds a named signal (a time trace) of a device, with its Y axis title and type.</summary>
        void AddSignal(int lDeviceId, short sSignalId, string bstrSignalName, string bstrYAxisTitle, SIGNAL_TYPE eSignalType);
        /// <summary>Starts a run of the signal: its points from now on belong to the run.</summary>
        void StartSignalRun(int lDeviceId, short sSignalId, double dTimeDiffToLastValue);
        /// <summary>Ends the run of the signal.</summary>
        void StopSignalRun(int lDeviceId, short sSignalId);
        void AddDevice(string bstrDeviceName, short sModuleNumber, int lDeviceId);

        /// <summary>Appends points (two double arrays of one length) to the device's signal.</summary>
        void AddSignalXYData(int lDeviceId, short sSignalId, object varXData, object varYData);

        /// <summary>Appends points to the device's spectrum: a signal that spectrum plots show, where the others are time traces.</summary>
        void AddSpectrumXYData(int lDeviceId, short sSignalId, object varXData, object varYData);

        /// <summary>Whether the signal is a spectrum (added by AddSpectrumXYData) rather than a time trace.</summary>
        bool IsSpectrum(int lDeviceId, short sSignalId);

        /// <summary>The device and signal IDs of the signals held, index by index.</summary>
        void GetSignalIds(out Array deviceIds, out Array signalIds);

        string GetDeviceName(int lDeviceId);

        void GetSignalXYData(int lDeviceId, short sSignalId, out double[] xData, out double[] yData);

        /// <summary>Raised after points were added to a signal.</summary>
        event SignalBuffer_OnSignalDataEventHandler OnSignalData;
    }
}
