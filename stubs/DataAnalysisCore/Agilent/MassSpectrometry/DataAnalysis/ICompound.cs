// Stand-in for the data-analysis core libraries (outside code): a found compound: its most reliable isotope cluster and mass.
namespace Agilent.MassSpectrometry.DataAnalysis
{
    public interface ICompound
    {
        /// <summary>A BasicTypes.IsotopeCluster.</summary>
        object MostReliableIsotopeCluster { get; }
        double LowestIsotopeMass { get; }
    }
}
