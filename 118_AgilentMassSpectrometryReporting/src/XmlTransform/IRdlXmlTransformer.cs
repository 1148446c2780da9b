namespace Agilent.MassSpectrometry.Reporting.XmlTransform
{
    using System;
    using System.Data;
	using System.Runtime.InteropServices;
	using System.Xml; 
    /// <summary>
    /// Implementations apply one config file to one source xml; RdlUnifiedXmlTransformer calls this
    /// once per config file and merges the results.
    /// </summary>
    [Guid("F0FC6CED-77FD-4704-B0BF-0723C746F815")]
    [ComVisible(true)]

    /// <summary>
    /// <para>This interface defines the way to transform a XML into Rdl friendly format.
    /// Implementing this interface allows creating a transformer that can transform an XML
    /// in 'Device Data' format written by AgtVoy using a configuration file as describe 
    /// in RdlConfig.xml.</para>
    /// 
    /// <para>Refer to "<arg path="Scripts/LcmsWorkListScripts/Reports/RDL/Dictionary/DeviceData/Config/Analog.xml">Analog.xml</arg>" 
    /// for help on creating this configuration file.</para> 
    /// </summary>
    public interface IRdlXmlTransformer
    {
        /// <summary>
        /// <para>Transforms the XML to rdl format. Specify the paths for the
        ///input and output file</para>
        ///
        /// <para>(MANDT) Strings should not be null</para>
        ///
        /// <para>(SOURCE) <see cref="Agilent.MassSpectrometry.Reporting.XmlTransform.RdlConfigXmlTransformer.TrasformXmlToRdlFormat"/></para>
        ///
        /// </summary>
        /// <exception cref="ArgumentException"></exception>
        /// <exception cref="InvalidOperationException"></exception>
        /// <exception cref="ReportException"></exception>
        /// <param name="configXmlPath">The configuration XML path.</param>
        /// <param name="inputXmlPath">The input XML path.</param>
        /// <param name="outputXmlPath">The output XML path.</param>
        /// <param name="tempFolderPath">The temp folder path.</param>
        void TrasformXmlToRdlFormat(string configXmlPath, string inputXmlPath, string outputXmlPath, string tempFolderPath);

        /// <summary>
        /// <para>Processes the XML into Rdl friendly format
        /// and saves the result to the specified <paramref name="outputXmlPath"/>
        /// path.</para>
        ///
        /// <para>(MANDT) Strings should not be null</para>
        ///
        /// <para>(SOURCE) <see cref="Agilent.MassSpectrometry.Reporting.XmlTransform.RdlConfigXmlTransformer.ProcessAndSaveXml(string,System.Xml.XmlDocument,string,string)"/></para>
        ///
        /// </summary>
        /// <param name="configXmlPath">The configuration XML path.</param>
        /// <param name="xmlString">The XML string.</param>
        /// <param name="outputXmlPath">The output XML path.</param>
        /// <param name="tempFolderPath">The temp folder path.</param>
        /// <exception cref="ArgumentException"></exception>
        /// <exception cref="InvalidOperationException"></exception>
        void ProcessAndSaveXml(string configXmlPath, string xmlString, string outputXmlPath, string tempFolderPath);

        /// <summary>
        /// <para>Processes the XML into Rdl friendly format
        /// and saves the result to the specified <paramref name="outputXmlPath"/>
        /// path.</para>
        ///
        /// <para>(MANDT) Strings should not be null</para>
        ///
        /// <para>(SOURCE) <see cref="Agilent.MassSpectrometry.Reporting.XmlTransform.RdlConfigXmlTransformer.ProcessAndSaveXml(string,System.Xml.XmlDocument,string,string)"/></para>
        ///
        /// </summary>
        /// <exception cref="ArgumentException"></exception>
        /// <exception cref="InvalidOperationException"></exception>
        /// <param name="configXmlPath">The configuration XML path.</param>
        /// <param name="deviceOrignalXml">The source XML document.</param>
        /// <param name="outputXmlPath">The output XML path.</param>
        /// <param name="tempFolderPath">The temp folder path.</param>
        [ComVisible(false)]
        void ProcessAndSaveXml(string configXmlPath, XmlDocument deviceOrignalXml, string outputXmlPath, string tempFolderPath);

        /// <summary>
        /// Processes the XML into Rdl friendly format and returns the transformed xml.
        /// </summary>
        /// <exception cref="ArgumentException"></exception>
        /// <exception cref="InvalidOperationException"></exception>
        /// <param name="configXmlPath">The configuration XML path.</param>
        /// <param name="xmlString">The XML string.</param>
        /// <param name="tempFolderPath">The temp folder path.</param>
		[ComVisible(false)]
        DataSet ProcessAndCreateDataSet(string configXmlPath, string xmlString, string tempFolderPath);

	}
}
