namespace Agilent.MassSpectrometry.DataAnalysis
{
	/// <summary>
	/// The contract of a DNA nucleotide of the chemical data dictionary.
	/// </summary>
	public interface IDNANucleotide
	{
		string DNANucleotideName { get; set; }
		string DNANucleotideSymbol { get; set; }
		string DNANucleotideFormula { get; set; }
		E_ITEMTYPE DNANucleotideType { get; set; }
	}
}
