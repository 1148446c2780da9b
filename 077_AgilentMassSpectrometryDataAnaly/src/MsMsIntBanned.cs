/*
 * An inclusive index range; RemoveEnd fills one entry per call.
 */
namespace Agilent.MassSpectrometry.DataAnalysis
{
	public struct MsMSIntBanned
	{
		public int banstart;
		public int banend;
	}
}
