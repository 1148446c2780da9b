using Agilent.MassSpectrometry.Reporting;

namespace Agilent.MassSpectrometry.LCMSAcquisition.MethodReportPlugin
{
    /// <summary>
    /// A report source XML provider that can also save the method report of an acquisition into its data file, for
    /// the data file's method report to be made later (the worklist engine calls it after a run).
    /// </summary>
    public interface IDataFileMethodReportXmlCreator
    {
        /// <summary>Saves the method report of the options' report into the data file folder (AcqData\AcqMethod.xml).</summary>
        void SaveMethodReportXml(IReportOptions options, string dataFilePath);
    }
}
