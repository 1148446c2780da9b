using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyComErrorCodes;

namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySamplePane
{
    /// <summary>
    /// Patterns the pane checks names with: a device's display name must keep a letter or digit once every other
    /// character is removed.
    /// </summary>
    internal static class Constants
    {
        public const string NonAlphaPattern = "[^A-Za-z0-9]";
    }

    /// <summary>
    /// Error codes the pane's exceptions carry.
    /// </summary>
    internal enum ErrorConstant
    {
        CONTEXT_OBJ_FAILURE = ComErrorCodes.Error_Generic_User
    }
}
