/*
 * Command strings for the chromatogram pane: Commands holds bare action names with no pane prefix,
 * while ContextActions holds ChromatogramPane-prefixed ones.
 */
namespace Agilent.MassSpectrometry.LCMSAcquisition.PriraTor
{
    static class Commands
    {
        public const string GenerateReport = "GenerateReport";
        public const string GetReportXmlPath = "GetReportXmlPath";
    }

    /// <summary>
    /// Public, unlike Commands, so other assemblies can reach it.
    /// </summary>
    public static class ContextActions
    {
        public const string COMMAND_ENABLE_PANE = "ChromatogramPane.EnablePane";
        public const string COMMAND_ENABLE_CONTEXT_MENU = "ChromatogramPane.EnableContextMenu";
        public const string COMMANDE_GENERATE_REPORT = "ChromatogramPane.GenerateReport";
    }
}
