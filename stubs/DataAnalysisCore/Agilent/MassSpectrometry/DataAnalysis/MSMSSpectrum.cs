// Stand-in for the data-analysis core libraries (outside code): an MS/MS spectrum of a compound: its peaks and scan description.
using System.Collections;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    public class MSMSSpectrum : IFXData
    {
        public class RangeCollection : CollectionBase
        {
            public void Add(IRange range) { List.Add(range); }
            public IRange this[int index] { get { return (IRange)List[index]; } }
        }

        public class ScanDetails
        {
            /// <summary>The precursor m/z ranges the scan selected.</summary>
            public RangeCollection MZOfInterest = new RangeCollection();
            public double CollisionEnergy;
            public double FragmentorVoltage;
            public int ChargeState;
        }

        public class SpectrumDescription
        {
            public ScanDetails MSDetails = new ScanDetails();
        }

        public MSMSSpectrum(IPeakList peaks)
        {
            PeakList = peaks;
            Description = new SpectrumDescription();
        }

        public IPeakList PeakList { get; private set; }
        public SpectrumDescription Description { get; private set; }
    }
}
