namespace Agilent.MassSpectrometry.DataAnalysis
{
	/// <summary>
	/// The contract of an amino acid residue of the chemical data dictionary.
	/// </summary>
	public interface IAminoAcid
	{
		string AminoAcidName { get; set; }
		string AminoAcidSingleLetterSymbol { get; set; }
		string AminoAcidThreeLetterSymbol { get; set; }
		string AminoAcidFormula { get; set; }
		E_ITEMTYPE AminoAcidType { get; set; }
	}
}
