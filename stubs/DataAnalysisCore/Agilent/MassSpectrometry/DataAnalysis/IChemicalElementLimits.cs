// Stand-in for the data-analysis core libraries (outside code): per-element count limits at a mass.
namespace Agilent.MassSpectrometry.DataAnalysis
{
    public interface IChemicalElementLimits
    {
        int MinCount(string element, double mass);

        /// <summary>The most atoms of the element at this mass; -1 for no limit.</summary>
        int MaxCount(string element, double mass);
    }
}
