namespace Agilent.MassSpectrometry.DataAnalysis
{
	/// <summary>
	/// The contract of a chemical element of the chemical data dictionary.
	/// </summary>
	public interface IElement
	{
		string ElementName { get; set; }
		string ElementSymbol { get; set; }
		double ElementAvgMass { get; set; }
		double ElementMonoMass { get; set; }
		double ElementApexMass { get; set; }
		E_ITEMTYPE ElemetType { get; set; }
	}
}
