// Stand-in for the LC data writer interface of the acquisition data-file library (outside code): the calls the LC parts make to store device signals, chromatograms and spectra in a run's data file.
namespace Agilent.MassSpectrometry.Acquisition
{
    public interface ILCDataWriter
    {
        void Open(string dataFilePath);

        void Close();

        void StartRCDevice(string deviceName, string modelNumber, int ordinalNumber, string serialNumber);

        void EndRCDevice();

        void EndRCSpectraDevice();

        void StartDevice(string deviceName, string modelNumber, int ordinalNumber, string serialNumber, int typeID);

        void EndDevice();

        void AddSignal(string signalName, string signalDescription, double xStart, double xDelta, string yAxisLabel, double[] yData);

        void AddChromatogram(string signalName, string signalDescription, double xStart, double xDelta, string yAxisLabel, double[] yData);

        void AddSpectrum(double scanTime, double wavelengthStep, double wavelengthStart, double[] yData);
    }
}
