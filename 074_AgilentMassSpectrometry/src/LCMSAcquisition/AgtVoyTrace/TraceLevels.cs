/*
 * Maps the level, category, keyword and event names used by trace callers onto the plain integer
 * levels that TraceMe takes. The uint overloads in the partial TraceMe only narrow their argument
 * and forward it, so every call ends in the int overloads.
 */
namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace
{
    // Trace levels the sample pane's files pass to TraceMe (which takes an int level): 1 errors, 3 information,
    // 5 events and flow, 7 details.

    internal partial class TraceMe
    {
        internal static class TraceGroup
        {
            public const int SAMPLE_PANE = 5;
        }

        // The column dialog passes its level as keyword and category flags (uint); they go on as the level.
        public static void Entry(uint level, string functionName) { Entry(unchecked((int)level), functionName); }

        /// <summary>
        /// As with Entry, the unchecked cast keeps the bit pattern, so a flag value of 0x80000000
        /// arrives as int.MinValue instead of throwing OverflowException in a checked build.
        /// </summary>
        public static void Exit(uint level, string functionName) { Exit(unchecked((int)level), functionName); }

        public static void TracePrint(uint level, string functionName, string message) { TracePrint(unchecked((int)level), functionName, message); }

        public static void TraceException(uint level, string functionName, System.Exception ex) { TraceException(unchecked((int)level), functionName, ex); }
    }

    internal static class TraceLevel
    {
        /// <summary>
        /// Names sharing a value are aliases: Info, E_TRACE_INFO and E_TRACE_USER_ACTION all pass
        /// 3, so they trace identically.
        /// </summary>
        public const int Error = 1, Warning = 2, Info = 3, E_TRACE_INFO = 3, E_TRACE_USER_ACTION = 3, E_TRACE_FLOW = 5,
            E_TRACE_FILE_IO = 5, Debug = 6, Verbose = 7;
    }

    internal static class TraceMeLevel
    {
        /// <summary>
        /// Each value matches the TraceLevel member of the same name, so either class gives the
        /// same level.
        /// </summary>
        public const int Error = 1, Warning = 2, Info = 3, Debug = 6, Verbose = 7;
    }

    internal static class TraceVerbosity
    {
        public const int Error = 1, Warning = 2, Info = 3, Debug = 6;
    }

    internal static class TraceCategories
    {
        /// <summary>
        /// Categories are passed as levels too: Event traces at information level and Function at
        /// detail level.
        /// </summary>
        public const int Event = 3, Method = 5, Function = 7;
    }

    internal static class TraceKeywords
    {
        public const int AgtVoySamplePane = 5;
    }

    internal static class TraceRecipe
    {
        public const int TE_INFO_SYSTEM = 3, TE_UI_AGTVOYSAMPLEPANE = 5, TE_UI_AGTVOYSAMPLEPANE_METHODMSG = 7;
    }

    internal static class TraceDataLevel
    {
        public const int TRACEDATA_L3 = 3;
    }

    internal static class TraceData
    {
        /// <summary>
        /// Every exception name maps to 1 (errors); event names map to 3, 4 or 5, and
        /// TRACEDATAPASTEVENT and TRACEDATAPASTEEVENT both give 5.
        /// </summary>
        public const int TRACEEXCEPTION = 1, TRACEDATA_L1EXCEPTION = 1, TRACEDATAGETINFOEXCEPTION = 1, TRACEDATAINITEXCEPTION = 1,
            TRACEDATAINTERACTIONEXCEPTION = 1, TRACEDATAPASTEEXCEPTION = 1, TRACEDATA_L3EVENT = 3, TRACEDATAINITEVENT = 3,
            TRACEDATASAVEEVENT = 3, TRACEDATAWORKLISTPARSEEVENT = 3, TRACEDATA_L4EVENT = 4, TRACEDATACONSTRUCTOREVENT = 5,
            TRACEDATAGETINFOEVENT = 5, TRACEDATAINTERACTIONEVENT = 5, TRACEDATAPASTEEVENT = 5, TRACEDATAPASTEVENT = 5,
            TRACEDATAUPDATEEVENT = 5;
    }

    internal static class EvriTra
    {
        /// <summary>
        /// SampleRunStart and SampleRunStop share level 3, while WorklistDevInfo1 needs detail
        /// level 7.
        /// </summary>
        public const int Errors = 1, SampleRunStart = 3, SampleRunStop = 3, SampleRunEvent = 5, SampleRunControl = 5,
            WorklistEvent = 5, WorklistDevInfo1 = 7;
    }
}
