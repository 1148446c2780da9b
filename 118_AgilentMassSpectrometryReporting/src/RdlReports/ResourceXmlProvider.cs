/*
 * Reads localized report titles from the assembly's resources. Each property calls Get without an
 * argument, so CallerMemberName passes the property's own name as the resource key. A property's
 * name must therefore match its key exactly.
 */
using System.Globalization;
using System.Resources;
using System.Runtime.CompilerServices;

namespace Agilent.MassSpectrometry.Reporting.RdlReports
{
    /// <summary>
    /// Titles the plot image reports' source XML carries (ResourceXmlProvider.resx).
    /// </summary>
    internal static class ResourceXmlProvider
    {
        private static readonly ResourceManager s_resources = new ResourceManager(typeof(ResourceXmlProvider).FullName, typeof(ResourceXmlProvider).Assembly);

        internal static string RDL_ChromatogramReport_Title { get { return Get(); } }

        internal static string RDL_RTPReport_Title { get { return Get(); } }

        internal static string RDL_SpectrumReport_Title { get { return Get(); } }

        private static string Get([CallerMemberName] string name = null)
        {
            // Lookup uses the current UI culture and returns null when no resource has that name.
            return s_resources.GetString(name, CultureInfo.CurrentUICulture);
        }
    }
}
