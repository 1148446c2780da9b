// Stand-in for the LC data writer of the acquisition data-file library (outside code): writes each device block and its signals, chromatograms and spectra as text lines to LCData.txt inside the run's data folder.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Agilent.MassSpectrometry.Acquisition;

namespace Agilent.MassSpectrometry.LCMSAcquisition
{
    public class LCDataWriter : ILCDataWriter
    {
        /// <summary>Name of the file written inside the data folder.</summary>
        public const string FileName = "LCData.txt";

        private StreamWriter m_writer;

        /// <summary>Event records of a run (its name is imported by the logical instrument; it holds no members of its own).</summary>
        public class EventRW
        {
        }

        public void Open(string dataFilePath)
        {
            Close();
            Directory.CreateDirectory(dataFilePath);
            m_writer = new StreamWriter(Path.Combine(dataFilePath, FileName), true);
        }

        public void Close()
        {
            if (m_writer != null)
            {
                m_writer.Dispose();
                m_writer = null;
            }
        }

        public void StartRCDevice(string deviceName, string modelNumber, int ordinalNumber, string serialNumber)
        {
            Write("DEVICE", deviceName, modelNumber, ordinalNumber.ToString(CultureInfo.InvariantCulture), serialNumber);
        }

        public void StartDevice(string deviceName, string modelNumber, int ordinalNumber, string serialNumber, int typeID)
        {
            Write("DEVICE", deviceName, modelNumber, ordinalNumber.ToString(CultureInfo.InvariantCulture), serialNumber, typeID.ToString(CultureInfo.InvariantCulture));
        }

        public void EndRCDevice()
        {
            Write("END");
        }

        public void EndRCSpectraDevice()
        {
            Write("END");
        }

        public void EndDevice()
        {
            Write("END");
        }

        public void AddSignal(string signalName, string signalDescription, double xStart, double xDelta, string yAxisLabel, double[] yData)
        {
            Write("SIGNAL", signalName, signalDescription, Number(xStart), Number(xDelta), yAxisLabel, Numbers(yData));
        }

        public void AddChromatogram(string signalName, string signalDescription, double xStart, double xDelta, string yAxisLabel, double[] yData)
        {
            Write("CHROMATOGRAM", signalName, signalDescription, Number(xStart), Number(xDelta), yAxisLabel, Numbers(yData));
        }

        public void AddSpectrum(double scanTime, double wavelengthStep, double wavelengthStart, double[] yData)
        {
            Write("SPECTRUM", Number(scanTime), Number(wavelengthStep), Number(wavelengthStart), Numbers(yData));
        }

        private void Write(params string[] fields)
        {
            if (m_writer == null)
            {
                throw new InvalidOperationException("The data file is not open.");
            }
            m_writer.WriteLine(string.Join("\t", fields));
            m_writer.Flush();
        }

        private static string Number(double value)
        {
            return value.ToString("R", CultureInfo.InvariantCulture);
        }

        private static string Numbers(double[] values)
        {
            return values == null ? "" : string.Join(" ", values.Select(Number));
        }
    }
}
