namespace Agilent.MassSpectrometry.DataAnalysis
{
	/// <summary>
	/// The contract of a residue modification (loss and gain formulas, specificity) of the chemical data dictionary.
	/// </summary>
	public interface IModification
	{
		string ModificationName { get; set; }
		string ModificationLossFormula { get; set; }
		string ModificationGainFormula { get; set; }
		string ModificationSpecificity { get; set; }
		double ModificationDeltaMass { get; set; }
		double ModificationDeltaAvgMass { get; set; }
		E_ITEMTYPE ModificationType { get; set; }
	}
}
