// Stand-in for the data-analysis core libraries (outside code): an ion species seen through its description.
using Agilent.MassSpectrometry.DataAnalysis;

namespace BasicTypes
{
    public class IonSpeciesAdapter : IIonSpeciesDetails
    {
        readonly IonSpecies species;

        public IonSpeciesAdapter(IonSpecies species) { this.species = species; }

        public int MultimerNumber { get { return species == null ? 1 : species.MultimerNumber; } }
        public string GainedFormula { get { return species == null ? null : species.Gains.Formula; } }
        public string LostFormula { get { return species == null ? null : species.Losses.Formula; } }
        public int ElectronCount { get { return species == null ? 0 : species.ElectronCount; } }
    }
}
