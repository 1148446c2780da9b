namespace Agilent.MassSpectrometry.Reporting {
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// COM-visible; each entry pairs a source xml with its xsd.
    /// </summary>
    [Guid("4231A097-70B9-4348-8231-A0A2660FC624")]
    [ComVisible(true)]

    /// <summary>
	/// Report options with multiple source xml files.
    /// </summary>
    /// <seealso cref="Agilent.MassSpectrometry.Reporting.IReportOptions" />
    public interface IMuiltiSourceXmlReportOptions : IReportOptions {
            /// <summary>
            /// Several sources per report, in addition to the single XmlSourceFilePath inherited
            /// from IReportOptions.
            /// </summary>
            ISourceXmlInfo[] SourceXmlInfo { get; set; }
    }
}
