using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.IO;
using System.Xml;
using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;
using Agilent.MassSpectrometry.LCMSAcquisition.FensaVan;
using Agilent.MassSpectrometry.Reporting;

namespace Agilent.MassSpectrometry.LCMSAcquisition.MethodReportPlugin
{
    /// <summary>
    ///Common utilities for Method reports
    /// </summary>
    internal static class Utils
    {
        /// <summary>
        /// Gets immediate child of Xml node with specific name
        /// </summary>
        /// <param name ="parent">The specified node whose child nodes are to be searched.</param>
        /// <param name="childLocalName">local name of the child node to be searched</param>
        public static XmlNode GetChild(this XmlNode parent, string childLocalName)
        {
            // Only direct children are searched, the name comparison ignores case, and null is
            // returned when nothing matches.
            return parent.ChildNodes.Cast<XmlNode>()
                .Where(w => string.Equals(w.LocalName, childLocalName, StringComparison.OrdinalIgnoreCase)).FirstOrDefault();
        }

        /// <summary>
        /// Gets immediate child node list of Xml node with specific name
        /// </summary>
        /// <param name="node">The node to fetch child nodes.</param>
        /// <param name="criterion">Child node search filter.</param>
        /// <returns>Child nodes collection</returns>
        public static IEnumerable<XmlNode> GetChilds(this XmlNode node, Func<XmlNode, bool> criterion)
        {
            foreach (XmlNode child in node.ChildNodes)
            {
                if (criterion(child))
                    yield return child;
            }
            yield break;
        }

        /// <summary>
        /// Determine if there is any child element under current node. 
        /// </summary>
        public static bool HasChildElements(this XmlNode node)
        {
            return node.ChildNodes.OfType<XmlElement>().FirstOrDefault() != null;
        }

        /// <summary>
        /// Helper method to format the value accordingly.
        /// </summary>
        /// <param name="node">XmlNode object.</param>
        /// <param name="defaultText">If node is null.</param>
        /// <returns>Formatted value.</returns>
        public static string GetDefaultTextIfNull(this XmlNode node, string defaultText)
        {
            // A missing node gives the default text; a present but empty node gives its empty
            // inner text, not the default.
            if (node == null)
                return defaultText;
            else
                return node.InnerText;

        }

        public static bool HasPretreatment(this IVoyRCModuleType rcModuleType)
        {
            // Both the pretreatment assembly and object names must be set; a null module type
            // counts as having no pretreatment.
            return rcModuleType != null && !string.IsNullOrEmpty(rcModuleType.PretreatmentUIAsm)
                && !string.IsNullOrEmpty(rcModuleType.PretreatmentUIObj);
        }

        /// <summary>
        /// The report's temporary folder, as the report manager gives it.
        /// </summary>
        public static string GetTempFolderPath(this IRdlReport report)
        {
            return RdlReportManager.GetTemporaryFolderPath(report);
        }

        public static void Savefile(string filePath, DataSet data)
        {
            // Other processes may read the file while it is written, but not write to it.
            using (FileStream fs = new FileStream(filePath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.Read))
            {
                // The file is opened without truncation, so the length is reset first; otherwise a
                // shorter write would leave old trailing bytes and produce invalid XML.
                fs.SetLength(0);
                data.WriteXml(fs);
            }
        }

        public static DataSet ReadXmlInDataSet(string xmlFilePath)
        {
            DataSet dataSet = new DataSet();

            // ReadWrite sharing lets the file be read while another writer, such as Savefile,
            // holds it open.
            using (FileStream fs = new FileStream(xmlFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                // An empty file yields an empty DataSet instead of an XML parse error.
                if (fs.Length > 0)
                {
                    XmlReaderSettings settings = new XmlReaderSettings();
                    // DTDs are skipped and no external resolver is used, so the parser loads
                    // nothing outside this file.
                    settings.DtdProcessing = DtdProcessing.Ignore;
                    settings.XmlResolver = null;
                    using (XmlReader reader = XmlReader.Create(fs, settings))
                    {
                        dataSet.ReadXml(reader);
                    }
                }
            }

            return dataSet;
        }

        /// <summary>
        /// Returns the full path to the acquisition method xml file
        /// within the data folder.
        /// </summary>
        /// <param name="dataFilePath">Path to the data folder.</param>
        /// <returns>xml file path</returns>
        public static string GetDataFileMethodReportXmlFilePath(string dataFilePath)
        {
            // Only null or empty paths are rejected; the folder and file are not checked for
            // existence.
            ThrowHelper.ThrowArgExceptionIf(string.IsNullOrEmpty(dataFilePath), "dataFilePath", "Data file path cannot be null or empty.");
            string acqFolder = Path.Combine(dataFilePath, "AcqData");
            // For example, a data folder "C:\Data\Run1.d" gives
            // "C:\Data\Run1.d\AcqData\AcqMethod.xml".
            return Path.Combine(acqFolder, "AcqMethod.xml");
        }
    }
}
