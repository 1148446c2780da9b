namespace Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace
{
    /// <summary>Trace levels the pane's files pass by name (entry and exit, information, detail).</summary>
    internal static class TraceLevel
    {
        public const int ENTRYEXIT = 1, METHOD = 1, Summary = 2, Info = 3, Detail = 5, Verbose = 7;
    }

    /// <summary>Trace levels of the acquisition main flow and of the method pane.</summary>
    internal static class TraceDefinitions
    {
        public const int TR_ACQMAIN_MIN = 1, TR_ACQMAIN_FLOW = 3, TR_ACQMAIN_MAX = 9, TR_METHODPANE_MIN = 1;
    }

    /// <summary>The trace level of a file's local calls.</summary>
    internal static class LCLCTDetails
    {
        public const int nTraceFlag = 3;
    }

    /// <summary>Trace levels by kind: function entry, trace flow, logic, information, warning.</summary>
    internal enum Level_e
    {
        TrLevelFunc = 1,
        TrLevelTrcFlw = 2,
        TrLevelLogic = 3,
        TrLevelInfo = 5,
        TrLevelWarning = 7
    }

    /// <summary>Trace module names.</summary>
    internal static class ModuleName_e
    {
        public const string MethodPane = "MethodPane";
    }
}
