/*
 * Holds one string constant that names a context action for the method pane.
 */
namespace Agilent.MassSpectrometry.LCMSAcquisition.DravoVia
{
    internal static class ContextActions
    {
        public const string ENABLE_PROPERTIESUI_CONTEXT_ACTION = "MethodPane.EnablePropertiesUI";
    }
}
