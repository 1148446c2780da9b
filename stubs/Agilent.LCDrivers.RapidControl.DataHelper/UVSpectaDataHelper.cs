// Stand-in for the LC drivers' data helper (outside code): a UV spectrum that holds the values set on it.
using Agilent.RapidControl.DataInterfaces;

namespace Agilent.LCDrivers.RapidControl.DataHelper
{
    public class UVSpectaDataHelper : IRCUVSpectra
    {
        public double MillisecondsSinceStartOfRun { get; set; }

        public double SpectrumWavelengthStart { get; set; }

        public double SpectrumWavelengthTo { get; set; }

        public double SpectrumWavelengthStep { get; set; }

        public double[] DataStream { get; set; }
    }
}
