namespace Agilent.MassSpectrometry.DataAnalysis
{
	/// <summary>
	/// The kind of a sequence. Its users name the same kinds in several spellings; each spelling is
	/// the same value.
	/// </summary>
	public enum E_SEQUENCE_TYPE
	{
		UNKNOWN = 0,
		PEPTIDE = 1,
		peptide = PEPTIDE,
		PROTEIN = 2,
		E_OLIGONUCLEOTIDE = 3,
		OLIGONUCLEOTIDE = E_OLIGONUCLEOTIDE,
		Oligonucleotide = E_OLIGONUCLEOTIDE
	}
}
