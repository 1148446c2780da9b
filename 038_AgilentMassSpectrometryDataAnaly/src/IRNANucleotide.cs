namespace Agilent.MassSpectrometry.DataAnalysis
{
	/// <summary>
	/// The contract of an RNA nucleotide of the chemical data dictionary.
	/// </summary>
	public interface IRNANucleotide
	{
		string RNANucleotideName { get; set; }
		string RNANucleotideSymbol { get; set; }
		string RNANucleotideFormula { get; set; }
		E_ITEMTYPE RNANucleotideType { get; set; }
	}
}
