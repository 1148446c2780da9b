// Stand-in for the data-analysis core libraries (outside code): settings of the isotope pattern calculation.
using Agilent.MassSpectrometry.DataAnalysis;

namespace IsotopePatternCalculator
{
    public class IsotopePatternCalculatorParameters
    {
        /// <summary>Fine structure within a nominal isotope step is not resolved here: each step is one peak.</summary>
        public bool ResolveFineStructure { get; set; }

        /// <summary>Peak width (FWHM) as a function of m/z for the profile; null for a resolution of 20000.</summary>
        public IFunction PeakWidthFunction { get; set; }
    }
}
