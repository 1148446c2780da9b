namespace Agilent.MassSpectrometry.Reporting.XmlTransform
{
    using System;
    using System.Runtime.InteropServices;

    using Agilent.MassSpectrometry.LCMSAcquisition;

    /// <summary>
    /// The output and temp paths are optional; RdlUnifiedXmlTransformer reads only the config and
    /// input paths.
    /// </summary>
    [Guid("8B9E238C-1DAA-4e15-9296-DB0AFAEAD6B2")]
    [ComVisible(true)]

    public interface IRdlXmlTrasformationDataProvider
    {
        /// <summary>
        /// Returns the configuration xml path.
        /// </summary>
        string GetConfigXmlPath();
        /// <summary>
        /// Returns the input xml path.
        /// </summary>
        string GetInputXmlPath();
        /// <summary>
        /// Returns the output xml path, if any.
        /// </summary>
        string GetOutputXmlPath();
        /// <summary>
        /// Returns path to the temporary folder to be used for intermediate transform processing.
        /// </summary>
        string GetTempFolderPath();
    }
}
