// Stand-in for the signal buffer service (a COM server): holds the devices and their signals' points (time traces and
// spectra) in memory and tells its readers when points arrive.
using System;
using System.Collections.Generic;
using System.Linq;

namespace SIGNALBUFFERSERVICELib
{
    public partial class SignalBufferClass : SignalBuffer
    {
        readonly Dictionary<int, string> devices = new Dictionary<int, string>();
        readonly Dictionary<Tuple<int, short>, Tuple<List<double>, List<double>>> signals = new Dictionary<Tuple<int, short>, Tuple<List<double>, List<double>>>();

        readonly HashSet<Tuple<int, short>> spectra = new HashSet<Tuple<int, short>>();

        public event SignalBuffer_OnSignalDataEventHandler OnSignalData;

        public void AddDevice(string bstrDeviceName, short sModuleNumber, int lDeviceId)
        {
            lock (signals)
                devices[lDeviceId] = bstrDeviceName;
        }

        public void AddSignalXYData(int lDeviceId, short sSignalId, object varXData, object varYData)
        {
            double[] x = (double[])varXData, y = (double[])varYData;
            if (x.Length != y.Length)
                throw new ArgumentException("The X and Y arrays differ in length.");
            lock (signals)
            {
                if (!devices.ContainsKey(lDeviceId))
                    throw new ArgumentException("The signal buffer has no device " + lDeviceId + ".");
                Tuple<List<double>, List<double>> points;
                Tuple<int, short> key = Tuple.Create(lDeviceId, sSignalId);
                if (!signals.TryGetValue(key, out points))
                    signals.Add(key, points = Tuple.Create(new List<double>(), new List<double>()));
                points.Item1.AddRange(x);
                points.Item2.AddRange(y);
            }
            SignalBuffer_OnSignalDataEventHandler handler = OnSignalData;
            if (handler != null)
                handler(lDeviceId, sSignalId);
        }

        public void AddSpectrumXYData(int lDeviceId, short sSignalId, object varXData, object varYData)
        {
            lock (signals)
                spectra.Add(Tuple.Create(lDeviceId, sSignalId));
            AddSignalXYData(lDeviceId, sSignalId, varXData, varYData);
        }

        public bool IsSpectrum(int lDeviceId, short sSignalId)
        {
            lock (signals)
                return spectra.Contains(Tuple.Create(lDeviceId, sSignalId));
        }

        public void GetSignalIds(out Array deviceIds, out Array signalIds)
        {
            lock (signals)
            {
                deviceIds = signals.Keys.Select(k => k.Item1).ToArray();
                signalIds = signals.Keys.Select(k => k.Item2).ToArray();
            }
        }

        public string GetDeviceName(int lDeviceId)
        {
            string name;
            lock (signals)
                return devices.TryGetValue(lDeviceId, out name) ? name : null;
        }

        public void GetSignalXYData(int lDeviceId, short sSignalId, out double[] xData, out double[] yData)
        {
            Tuple<List<double>, List<double>> points;
            lock (signals)
            {
                if (!signals.TryGetValue(Tuple.Create(lDeviceId, sSignalId), out points))
                    throw new ArgumentException("The signal buffer has no signal " + sSignalId + " of device " + lDeviceId + ".");
                xData = points.Item1.ToArray();
                yData = points.Item2.ToArray();
            }
        }
    }
}
