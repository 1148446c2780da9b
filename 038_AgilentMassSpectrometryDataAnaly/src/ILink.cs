namespace Agilent.MassSpectrometry.DataAnalysis
{
	/// <summary>
	/// The contract of a cross-link between residues of the chemical data dictionary.
	/// </summary>
	public interface ILink
	{
		string LinkName { get; set; }
		string LinkLossFormula { get; set; }
		string LinkGainFormula { get; set; }
		string LinkSpecificity { get; set; }
		double LinkDeltaMass { get; set; }
		double LinkDeltaAvgMass { get; set; }
		E_ITEMTYPE LinkType { get; set; }
	}
}
