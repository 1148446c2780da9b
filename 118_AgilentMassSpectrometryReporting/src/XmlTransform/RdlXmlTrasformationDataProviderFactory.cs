/*
 * Builds RdlXmlTrasformationDataProvider objects for COM clients. Each method passes its paths to
 * the matching constructor, which rejects an empty config or input path with ArgumentException.
 */
namespace Agilent.MassSpectrometry.Reporting.XmlTransform {
    using System;
    using System.Runtime.InteropServices;

    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IRdlXmlTrasformationDataProviderFactory))]
    [Guid("D19D1B66-6416-4e1e-8B7B-8B91F48C0FC6")]
    [ComVisible(true)]
    public class RdlXmlTrasformationDataProviderFactory : IRdlXmlTrasformationDataProviderFactory {
        public IRdlXmlTrasformationDataProvider Create(string configXmlPath, string inputXmlPath) {
            return new RdlXmlTrasformationDataProvider(configXmlPath, inputXmlPath, null, null);
        }

        /// <summary>
        /// Goes through the three-argument constructor, which also rejects an empty output path.
        /// Create passes null for both output and temp, and Create3 does not check the output path.
        /// </summary>
        public IRdlXmlTrasformationDataProvider Create2(string configXmlPath, string inputXmlPath, string outputXmlPath) {
            return new RdlXmlTrasformationDataProvider(configXmlPath, inputXmlPath, outputXmlPath);
        }

        public IRdlXmlTrasformationDataProvider Create3(string configXmlPath, string inputXmlPath, string outputXmlPath, string tempFolderPath) {
            return new RdlXmlTrasformationDataProvider(configXmlPath, inputXmlPath, outputXmlPath, tempFolderPath);
        }
    }
}
