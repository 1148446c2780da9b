namespace Agilent.MassSpectrometry.DataAnalysis
{
	/// <summary>
	/// The contract of a DNA point mutation (one amino acid to another) of the chemical data dictionary.
	/// </summary>
	public interface IDNAPointMutation
	{
		string FromAA { get; set; }
		string ToAA { get; set; }
		E_ITEMTYPE DNAMutationType { get; set; }
	}
}
