/*
 * Adds write access to a composition's read-only members, letting engine code set the isotope
 * pattern, ion species, score components, matching score and error values.
 */
using Agilent.MassSpectrometry.DataAnalysis;

namespace CompositionCalculatorEngine
{
	public interface IInternalComposition : IComposition
	{
		void SetScoreDetail(float monoMassScore, float intensityPatternScore, float mzSpacingScore);
		void SetMatchingScore(float v);
		IsotopePattern IsotopePattern { set;}
		IIonSpeciesDetails IsotopePatternIonSpecies { set;}

		void SetErrors(float averageMzError, float heightError, float s1Error, float s2Error);
	}
}
