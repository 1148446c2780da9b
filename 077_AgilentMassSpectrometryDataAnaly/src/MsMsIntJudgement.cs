/*
 * Five judgement states, two of them customized variants of kept and inspect.
 */
namespace Agilent.MassSpectrometry.DataAnalysis
{
	public enum MsMsIntJudgement
	{
		kept,
		inspect,
		discarded,
		customized_kept,
		customized_inspect
	}
}
