namespace Agilent.MassSpectrometry.Optimator.Optimizer
{
	/// <summary>
	/// Summary description for QQQMS2FullScanMethod.
	/// </summary>
	internal class QQQMS2FullScanMethod : QQQMethod
	{
		/// <summary>
		/// The constructor still copies the template folder, but CreateSegments writes nothing.
		/// </summary>
		public QQQMS2FullScanMethod(OptimatorRunData pRunData, string mFullName , string outDirPath) : 
			base(pRunData, mFullName, outDirPath)
		{}// className

		private void CreateSegments()
		{
		}// CreateSegments()
	}// class QQQMS2FullScanMethod
}// namespace Agilent.MassSpectrometry.Optimator.Optimizer
