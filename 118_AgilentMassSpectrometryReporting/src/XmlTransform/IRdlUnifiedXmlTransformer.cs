namespace Agilent.MassSpectrometry.Reporting.XmlTransform
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The array overload is hidden from COM, so COM callers can only use the report-based
    /// overload.
    /// </summary>
    [Guid("4293E10F-D1EF-4053-AC78-B2C7B2A20DBF")]
    [ComVisible(true)]

    public interface IRdlUnifiedXmlTransformer
    {
        /// <summary>
        /// Transforms the XML to rdl format.
        /// </summary>
        /// <param name="report">The report.</param>
        /// <param name="sourceXmlFilePath">The source XML path.</param>
        /// <param name="outputXmlPath">The output XML path.</param>
		void TrasformXmlToRdlFormat(IRdlReport report, string sourceXmlFilePath, string outputXmlPath);

        /// <summary>
        /// Transforms the XML to rdl format.
        /// </summary>
        /// <param name="xmlTransformers">The XML transformers.</param>
        /// <param name="outputXmlPath">The output XML path.</param>
        [ComVisible(false)]
		void TrasformXmlToRdlFormat(IRdlXmlTrasformationDataProvider[] xmlTransformers, string outputXmlPath);
    }
}
