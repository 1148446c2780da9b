// Stand-in for the data-analysis core libraries (outside code): a product ion matched between a predicted fragment and a measured peak.
namespace Agilent.MassSpectrometry.DataAnalysis
{
    public class BioMatchProductIon
    {
        public BioMatchProductIon() { }

        public BioMatchProductIon(BioMatchProductIon other)
        {
            ProductIonName = other.ProductIonName;
            ProductIonSequence = other.ProductIonSequence;
            ProductIonZ = other.ProductIonZ;
            ProductIonMZ = other.ProductIonMZ;
            ProductIonMeasuredMZ = other.ProductIonMeasuredMZ;
            ProductIonMeasuredAbundance = other.ProductIonMeasuredAbundance;
            AAonNTerm = other.AAonNTerm;
            AAonCTerm = other.AAonCTerm;
        }

        public string ProductIonName { get; set; }
        public string ProductIonSequence { get; set; }
        public int ProductIonZ { get; set; }
        public double ProductIonMZ { get; set; }
        public double ProductIonMeasuredMZ { get; set; }
        public double ProductIonMeasuredAbundance { get; set; }
        public string AAonNTerm { get; set; }
        public string AAonCTerm { get; set; }
    }
}
