/*
 * Declares three COM methods that build a transformation data provider. They differ only in which
 * paths they take: config and input, then also output, then also a temp folder.
 */
namespace Agilent.MassSpectrometry.Reporting.XmlTransform {
    using System;
    using System.Runtime.InteropServices;

    [Guid("3545E08B-EE14-46a3-9B65-0FA4FBABA1FA")]
    [ComVisible(true)]
    public interface IRdlXmlTrasformationDataProviderFactory {
        IRdlXmlTrasformationDataProvider Create(string configXmlPath, string inputXmlPath);
        IRdlXmlTrasformationDataProvider Create2(string configXmlPath, string inputXmlPath, string outputXmlPath);
        IRdlXmlTrasformationDataProvider Create3(string configXmlPath, string inputXmlPath, string outputXmlPath, string tempFolderPath);
    }
}
