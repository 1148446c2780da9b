namespace Agilent.MSAcquisition.QQQAcqScriptPlugIn
{
    /// <summary>
    /// The trace helper under the name this part's files call it, with the trace flags they pass;
    /// the tracing itself is the AgtVoyTrace helper's.
    /// </summary>
    internal class TraceMe : Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe
    {
        public const int TR_FLOW_PLUGIN_API_CALLS = 1;
        public const int TR_FLOW_TRACE = 5;
        public const int TRACETAG_MAINLINE = 1;
    }
}
