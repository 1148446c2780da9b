using Agilent.MassSpectrometry.Reporting;

namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyAdditionalCoreDefinitions
{
    /// <summary>
    /// Makes the method reports of a data file from the method report saved in it, one for each report options.
    /// </summary>
    public interface IDataFileMethodReportGenerator
    {
        /// <summary>Makes the reports, on a thread of their own when asyncMode is true.</summary>
        void GenerateReport(string datafilePath, IReportOptions[] options, bool asyncMode);
    }
}
