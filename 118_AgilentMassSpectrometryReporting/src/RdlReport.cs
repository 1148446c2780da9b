/*
 * Describes one report: settable strings and flags for its configuration, a template list created
 * on first use, and an options control and source XML provider that the interface methods return
 * as they are. The public getters only hand back what was stored, so the class keeps no other
 * state.
 */
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics.CodeAnalysis;

namespace Agilent.MassSpectrometry.Reporting
{
    [SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", Scope = "member", Target = "Agilent.MassSpectrometry.Reporting.RdlReport._reportTemplates", Justification = "Tracked in DEFECT149799.")]
    
    internal sealed class RdlReport : Agilent.MassSpectrometry.Reporting.IRdlXmlProviderReport, IRdlReport
    {

        #region Members

        internal System.Collections.Generic.List<RdlReportTemplate> ReportTemplates
        {
            get
            {
                // The list is created on first read with room for two entries, and later reads
                // return that same instance. Items added through this property are therefore the
                // ones GetReportTemplates returns.
                return (null == _reportTemplates) ? _reportTemplates = new System.Collections.Generic.List<RdlReportTemplate>(2) : _reportTemplates;
            }
        }

        /// <summary>
        /// Stays null until ReportTemplates is first read.
        /// </summary>
        private System.Collections.Generic.List<Agilent.MassSpectrometry.Reporting.RdlReportTemplate> _reportTemplates;

        #endregion

        #region Internal Properties


        internal IReportSourceXmlProvider ReportSourceXmlProvider { get; set; }

        internal IReportOptionsControl ReportOptionControl { get; set; }

        public string DisplayTitle
        {
            get;
            set;
        }

        public string Name
        {
            get;
            set;
        }

        public string DefaultTemplateFile
        {
            get;
            set;
        }

        public IReportOptionsControl GetReportOptionControl()
        {
            // Returns whatever was assigned to ReportOptionControl, which is null if nothing was
            // ever set.
            return ReportOptionControl;
        }

        public IRdlReportTemplate[] GetReportTemplates()
        {
            // Copies the current templates into a new array, so changing the array leaves the list
            // unchanged. With no templates this returns an empty array, because the getter creates
            // the list and never null.
            return ReportTemplates.ToArray();
        }

        #endregion

        #region Public Properties

        public string ConfigFolderPath
        {
            get;
            set;
        }

        public string DefaultReportOutputFolder
        {
            get;
            set;
        }

        public string ReportOptionsUIHelpId
        {
            get;
            set;
        }

        public bool DisplayOnTop
        {
            get;
            set;
        }

        #endregion

        #region Private Properties

        internal string RdlFolderPath
        {
            get;
            set;
        }

        internal string ReportOptionControlAssembly
        {
            get;
            set;
        }

        internal string ReportOptionControlClass
        {
            get;
            set;
        }

        internal string DefaultSourceXmlProviderAssembly
        {
            get;
            set;
        }

        internal string DefaultSourceXmlProviderClass
        {
            get;
            set;
        }
        #endregion

        #region Public Methods

        public IReportSourceXmlProvider GetSourceXmlProvider()
        {
            // Like GetReportOptionControl, this is null until ReportSourceXmlProvider is assigned.
            return ReportSourceXmlProvider;
        }

        #endregion

        public override string ToString()
        {
            // For example, Name "Q1" gives "[Report- Q1]", while a null or empty Name gives
            // "[Invalid Report]".
            if (!string.IsNullOrEmpty(Name))
            {
                return "[Report- " + Name + "]";
            }

            return "[Invalid Report]";
        }
    }
}
