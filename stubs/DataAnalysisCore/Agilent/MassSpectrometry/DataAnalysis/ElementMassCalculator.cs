// Stand-in for the data-analysis core libraries (outside code): the mass of one element for a mass choice.
namespace Agilent.MassSpectrometry.DataAnalysis
{
    public class ElementMassCalculator
    {
        readonly MassIsotopeChoice choice;

        public ElementMassCalculator(MassIsotopeChoice choice) { this.choice = choice; }

        public double GetMass(string element)
        {
            Molecule m = Molecule.Parse(element);
            switch (choice)
            {
                case MassIsotopeChoice.MonoisotopicMass: return m.MonoisotopicMass;
                case MassIsotopeChoice.AverageMass: return m.CentroidMass;
                default: return m.LowestIsotopeMass;
            }
        }
    }
}
