namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace
{
    /// <summary>
    /// Trace levels the pane passes to TraceMe (as int), from the user's actions to the engine data it receives.
    /// </summary>
    internal enum EAgtVoyTrace
    {
        TR_LVL_CLIENT_USER = 1,
        TR_LVL_ENG_RX_MSG = 3,
        TR_LVL_ENG_RX_FUNC = 4,
        TR_LVL_CLIENT_ANALYZE = 5,
        TR_LVL_ENG_RX_DATA = 6
    }
}
