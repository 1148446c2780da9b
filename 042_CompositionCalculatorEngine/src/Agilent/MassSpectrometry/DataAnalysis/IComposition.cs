namespace Agilent.MassSpectrometry.DataAnalysis
{
	public interface IComposition
	{
		float DoubleBondEquivalent { get;}

		string Formula {get;}

		double MonoisotopicMass { get;} // We use Mass in the para names.
		double LowestIsotopeMass {get;}
		double LowestIsotopeMassFromData { get;}

		/// <summary>
		/// MassScore, IsotopeIntensityScore and IsotopeSpacingScore are exposed separately so a
		/// caller can see what went into MatchingScore.
		/// </summary>
		float MatchingScore {get;} // weight sum of MassScore, IsotopeIntensityScore and IsotopeSpacingScore
		float MassScore {get;}
		float IsotopeIntensityScore {get;}
		float IsotopeSpacingScore {get;}

		IsotopePattern IsotopePattern { get;}
		IIonSpeciesDetails IsotopePatternIonSpecies {get;}

		bool IsTarget { get; set;}
	}
}
