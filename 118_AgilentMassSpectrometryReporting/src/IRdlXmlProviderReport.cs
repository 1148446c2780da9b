namespace Agilent.MassSpectrometry.Reporting
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Extends a report with a source xml provider so options can be filled from device data
    /// without user input.
    /// </summary>
    [Guid("15CA0912-C363-43f8-898B-20FEF2D8A74C")]
    [ComVisible(true)]

    /// <summary>
    /// Interface IRdlXmlProviderReport extends IRdlReport to add ability to provide 
    /// ability to provider vendor specific, DeviceData.xml files for quick 
    /// loading of interface values for loading sample set information.
    /// </summary>
    public interface IRdlXmlProviderReport : IRdlReport {
        /// <summary>
        /// The returned provider fills IReportOptions.XmlSourceFilePath through
        /// SetXmlSourceFilePath.
        /// </summary>
        IReportSourceXmlProvider GetSourceXmlProvider();
    }
}
