// Stand-in for the data-analysis core libraries (outside code): the isotope peaks of one ion, lightest first.
namespace BasicTypes
{
    public class IsotopeCluster
    {
        public IsotopeCluster(IonSpecies ionSpecies, PeakList peaks, int z)
        {
            IonSpecies = ionSpecies;
            Peaks = peaks;
            Z = z;
        }

        public IonSpecies IonSpecies { get; private set; }
        public PeakList Peaks { get; private set; }

        /// <summary>Charge state; 0 when a lone peak gives none.</summary>
        public int Z { get; private set; }

        public double LowestIsotopeMZ { get { return Peaks[0].Location; } }

        /// <summary>The pattern with heights corrected for detector saturation; no saturation is recorded here, so the heights stand.</summary>
        public PeakList GetSaturationCorrectedIsotopePattern()
        {
            var list = new PeakList();
            for (int i = 0; i < Peaks.Length; i++) list.Add(new Peak2D(Peaks[i].Location, Peaks[i].Height));
            return list;
        }
    }
}
