namespace Agilent.MassSpectrometry.DataAnalysis
{
	/// <summary>
	/// The trace messages written when a traced method starts and finishes.
	/// </summary>
	public static class Tm
	{
		public const string Start = "Start";
		public const string Finish = "Finish";
	}
}
