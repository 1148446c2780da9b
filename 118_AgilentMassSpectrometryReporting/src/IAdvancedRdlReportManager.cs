namespace Agilent.MassSpectrometry.Reporting
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// COM callers bind to this Guid; adding members changes the interface layout COM clients
    /// depend on.
    /// </summary>
    [Guid("21ED6772-81D0-464d-B9E7-926D3091686E")]
    [ComVisible(true)]

    ///<summary>
    /// 
    /// <para>Interface for report manager that provides complete control for report generation.</para>  
    /// 
    /// <para><see cref="IReportOptions" /> object can be [get/set] 
    /// usig methods of inherited interface <see cref="IRdlReportManager" /></para>
    /// 
    /// <para>This interface also provides support to <c>persist and retrieve</c> report options.
    /// Suppose if there are two possible report options for a report 1) generate report on screen 
    /// 2) generate report in excel format, with this interface report options can be (optionally) persisted 
    /// after report gneration for advaced support such as automation. Once these report options are persisted 
    /// one can directly generate these reports (without user interaction) using method <see cref="GetOptionsAndGenerateReport" />
    /// </para>
    /// 
    /// 
    /// </summary> 
    public interface IAdvancedRdlReportManager : IRdlReportManager {

        /// <summary>
        ///  If report output options can be persisted for later use. Refer to detailed discussion of this interface
        /// </summary>
        bool UsePersistedReportOptions { get; set; }

        ///<summary>
        /// 
        /// <para>Method to get and set report options and then generate report.</para>
        /// 
        /// <para>Report output options are read from configuration manager. Based on setting information
        /// in this manager the event <c>IRdlReportManager::ReportGenerated</c> may provide report options.</para>
        ///  
        /// </summary>
        void GetOptionsAndGenerateReport(string reportName, bool useAsyncMode);

        ///<summary>
        /// 
        /// <para>Method to generate multiple reports asynchronously and then persist the report options
        /// used to generate these reports.</para>
        /// 
        /// <para>The set <c>IReportOptions[] options</c>, that may have been populated by client may have 
        /// all the information needed to generate reports. If not this method internally read report options.</para>
        ///  
        /// </summary>
        void GenerateMultipleReports(IReportOptions[] options, bool useAsyncMode);

    }
}
