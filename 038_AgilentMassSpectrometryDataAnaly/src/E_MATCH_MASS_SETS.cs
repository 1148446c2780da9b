namespace Agilent.MassSpectrometry.DataAnalysis
{
	/// <summary>
	/// The sets of target masses a match is made against: those the dictionary offers per workflow
	/// (GetMatchSetsFor...) and those the peptide matcher tags its targets and matches with.
	/// </summary>
	public enum E_MATCH_MASS_SETS
	{
		UNKNOWN = 0,
		INTACT_MASS_SET = 1,
		UNUSED_MASS_SET = 2,
		NORMAL_MASS_SET = 3,
		UNFRAG_MOD_MASS_SET = 4,
		INTACT = 5,
		EXTRAAA = 6,
		DELAA = 7,
		FMOC = 8,
		TBOC = 9,
		INTACT_UNKNOWN = 10,
		INTACT_OLIGO = 11,
		BuildPept = 12,
		BypassExtraAA = 13,
		PredictFmoc = 14,
		PredictTboc = 15,
		PredictProteinMods = 16,
		PredictProteinModsWithProteaseCut = 17,
		Intact = 18,
		Protein_Modifications = 19,
		UNMATCHEDCOMPOUND = 20,
		FULLDIGEST = 21,
		INCOMPLETEDIGEST = 22,
		PREDMODNOSIDE = 23,
		PREDMODSIDE = 24,
		PREDPTM = 25,
		DNAMUTATION = 26,

		// The intact protein's predicted-modification set is the matcher's set of predicted protein
		// modifications.
		PREDICTED_MOD_MASS_SET = PredictProteinMods,

		// The dictionary offers each workflow's sets (GetMatchSetsFor...) under these names; each is
		// the matcher's set in the same place of that workflow's list.
		E_LYS_ONE_MISCLEAVAGE = FULLDIGEST,
		E_ARG_ONE_MISCLEAVAGE = INCOMPLETEDIGEST,
		E_RESIDUAL = PREDMODSIDE,
		E_LYS_ARG_END = DNAMUTATION,
		E_SYNTHETIC_LIB_FULL = INTACT,
		E_NEW_DD_ENTRY = EXTRAAA,
		E_NON_DD_ENTRY = DELAA,
		E_INTACT_MOD = FMOC,
		E_SAMPLE_ARTIFACT = TBOC,
		E_FASTA_FILE = NORMAL_MASS_SET,
		E_CEL_FILE = PREDICTED_MOD_MASS_SET,
		E_SYNTHETIC_OLI_LIB_FULL = Intact,
		E_SAMPLE_ARTIFACT_OLI = Protein_Modifications
	}
}
