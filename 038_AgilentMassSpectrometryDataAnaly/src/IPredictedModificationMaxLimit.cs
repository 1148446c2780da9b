namespace Agilent.MassSpectrometry.DataAnalysis
{
	/// <summary>
	/// The contract of the limits on predicted modifications for proteins and protein digests.
	/// </summary>
	public interface IPredictedModificationMaxLimit
	{
		int ProteinMaxLimit { get; set; }
		int ProteinDigestMaxLimit { get; set; }
	}
}
