namespace Agilent.MassSpectrometry.DataAnalysis
{
	/// <summary>
	/// The contract of an intact protein modification and its count limit.
	/// </summary>
	public interface IIntactProteinModification
	{
		string ModName { get; set; }
		int MaxLimit { get; set; }
	}
}
