namespace Agilent.MassSpectrometry.Reporting
{
    using System;
    using System.Runtime.InteropServices;
    using System.Collections.Generic;

    /// <summary>
    /// Parameters is hidden from COM because generic lists cannot be marshalled there.
    /// </summary>
    [ComVisible(true)]
    [Guid("9CE87ADE-3FD0-4479-AE02-D99C50DA856E")]
    public interface IRdlReportTemplate
    {
        /// <summary>
        /// Gets the rdl file name.
        /// </summary>
        string FileName { get; }
        /// <summary>
        /// Gets the description.
        /// </summary>
        string Description { get; }
        /// <summary>
        /// Gets the rdl folder path.
        /// </summary>
        string RdlFolderPath { get; }
        /// <summary>
        /// Gets the XSD path.
        /// </summary>
        string RdlXsdPath { get; }
        /// <summary>
        /// Gets the XSL path.
        /// </summary>
        string XslPath { get; }
        /// <summary>
        /// Gets the sub report templates.
        /// </summary>
        IRdlReportTemplate[] GetSubReportTemplates();
        /// <summary>
        /// Gets the template parameters.
        /// </summary>
        [ComVisible(false)]
        List<RdlReportParameter> Parameters { get; }
    }
}
