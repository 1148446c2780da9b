// Stand-in for the data-analysis core libraries (outside code): the chemistry rules a formula generation applies.
namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Two rule sets: the small-molecule chemistry rules (element caps from the carbon backbone,
    /// content limits) and none beyond the user's bounds (peptides, product ions, all formulas).
    /// Its users name each in several ways; each name of one set is the same value. All_Neutral is
    /// the tighteners' own default.
    /// </summary>
    public enum FormulaGenerationRules
    {
        SmallMoleculeAndCompoundIdentification = 0,
        SeniorityRule = SmallMoleculeAndCompoundIdentification,
        MSPeptideIntactIdentification = 1,
        All = MSPeptideIntactIdentification,
        Off = MSPeptideIntactIdentification,
        BruteForce = MSPeptideIntactIdentification,
        LowerBoundsAllUpperBounds = MSPeptideIntactIdentification,
        Target = MSPeptideIntactIdentification,
        All_Neutral = 2
    }
}
