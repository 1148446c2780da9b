/*
 * Reads the report form's localized messages from the assembly's resources. Each property calls
 * Get without an argument, so CallerMemberName supplies the property's name as the resource key.
 * Renaming a property without renaming its resource makes it return null. Lookup uses the current
 * UI culture.
 */
using System.Globalization;
using System.Resources;
using System.Runtime.CompilerServices;

namespace Agilent.MassSpectrometry.Reporting
{
    /// <summary>
    /// Messages of the report form (ReportFormResources.resx).
    /// </summary>
    internal static class ReportFormResources
    {
        /// <summary>
        /// The base name is the class's full name. The resources must be embedded under that name
        /// in this assembly, or lookups throw MissingManifestResourceException.
        /// </summary>
        private static readonly ResourceManager s_resources = new ResourceManager(typeof(ReportFormResources).FullName, typeof(ReportFormResources).Assembly);

        internal static string RDL_ReportForm_CanNotCreateFile { get { return Get(); } }

        internal static string RDL_ReportForm_PrinterSettingsInvalid { get { return Get(); } }

        internal static string RDL_ReportForm_PrintingError { get { return Get(); } }

        internal static string RDL_ReportForm_ReportPathCouldNotBeCreated { get { return Get(); } }

        internal static string RDL_ReportForm_ReportSourceXmlNotLoaded { get { return Get(); } }

        internal static string RDL_ReportForm_ReportXSDNotLoaded { get { return Get(); } }

        internal static string RDL_ReportForm_SourceXmlPathNullOrEmpty { get { return Get(); } }

        private static string Get([CallerMemberName] string name = null)
        {
            return s_resources.GetString(name, CultureInfo.CurrentUICulture);
        }
    }
}
