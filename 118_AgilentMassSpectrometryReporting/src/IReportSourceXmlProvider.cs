namespace Agilent.MassSpectrometry.Reporting
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// SetXmlSourceFilePath writes its result into the passed options rather than returning a path.
    /// </summary>
    [Guid("96632F8D-C744-45d1-A359-76DC7BC5C053")]

    [ComVisible(true)]
    /// <summary>
    /// Interface IReportSourceXmlProvider defines methods provide to capability the provide
    /// deviceXml for quick form filling to provide report options.
    /// </summary>
    public interface IReportSourceXmlProvider
	{
        /// <summary>
        /// Sets the source XML file path.
        /// </summary>
		/// <param name="reportOptions">The <see cref="IReportOptions"/> [read/set] of the result</param>
		/// <param name="tempFolderpath">The temp folderpath [read/mandt]</param>
		void SetXmlSourceFilePath(IReportOptions reportOptions, string tempFolderpath);

        /// <summary>
        /// Determines whether this provider can provide source xml for this report.
        /// </summary>
        /// <param name="reportName">Name of the report.</param>
        bool CanProvideSourceXml(string reportName);
    }
}
