/*
 * Offers two MS/MS precursor-formula entry points that forward to FormulaGenerator2. They pass a
 * default isolation window and a fixed limit on product isotope clusters.
 */
#region

using Agilent.MassSpectrometry.DataAnalysis.MassHunter;

#endregion

namespace Agilent.MassSpectrometry.DataAnalysis;

public class FormulaGeneratorMS2
{
    /// <summary>
    /// Passed as maxProductIsotopeClusterCount, where it becomes MaxProductIonCount of the
    /// product-processing parameters.
    /// </summary>
    private const int MaxFragmentCount = 200;

    /// <summary>
    /// The first isotope peak's centroid becomes the lowest isotope m/z.
    /// </summary>
    public static IPrecursor[] FindPrecursorCompositions(SpectralPeak[] precursorIsotopes,
        IIonSpeciesDetails? precursorIonSpeciesInfo,
        FormulaGenerator.UserParameters parametersForPrecursor,
        IsotopeCharacteristics isotopeCharacteristics,
        SpectralPeak[]? productPeaks,
        double[] productMassAccuracyCoeffients,
        out double precursorNeutralLowestIsotopeMass)
    {
        return FormulaGenerator2.FindPrecursorCompositions(precursorIsotopes, precursorIonSpeciesInfo,
            parametersForPrecursor, isotopeCharacteristics, productPeaks, MaxFragmentCount,
            productMassAccuracyCoeffients, out precursorNeutralLowestIsotopeMass);
    }

    /// <summary>
    /// With no isotope peaks, product peaks are grouped into isotope clusters before scoring.
    /// </summary>
    public static IPrecursor[] FindPrecursorCompositions(double precursorlowestIsotopeMZ,
        IIonSpeciesDetails? precursorIonSpeciesInfo,
        FormulaGenerator.UserParameters parametersForPrecursor,
        IsotopeCharacteristics isotopeCharacteristics,
        SpectralPeak[]? productPeaks,
        double[] productMassAccuracyCoeffients,
        out double precursorNeutralLowestIsotopeMass)
    {
        return FormulaGenerator2.FindPrecursorCompositions(precursorlowestIsotopeMZ, precursorIonSpeciesInfo,
            parametersForPrecursor,
            isotopeCharacteristics, productPeaks, MaxFragmentCount, productMassAccuracyCoeffients,
            out precursorNeutralLowestIsotopeMass);
    }
}
