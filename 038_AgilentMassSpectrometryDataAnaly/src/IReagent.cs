namespace Agilent.MassSpectrometry.DataAnalysis
{
	/// <summary>
	/// The contract of a digestion reagent (cleavage rule, terminal gains and losses) of the chemical data dictionary.
	/// </summary>
	public interface IReagent
	{
		string ReagentName { get; set; }
		string ReagentCleavageRule { get; set; }
		string ReagentNGainFormula { get; set; }
		string ReagentCGainFormula { get; set; }
		string ReagentNLossFormula { get; set; }
		string ReagentCLossFormula { get; set; }
		E_ITEMTYPE ReagentType { get; set; }
	}
}
