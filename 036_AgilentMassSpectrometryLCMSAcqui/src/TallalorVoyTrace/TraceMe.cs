/*
 * Gives the instrument status pane one static tracing entry point that forwards every call to the
 * AgtVoyTrace TraceMe class, reached through an alias because both classes share the name. Each
 * trace method takes either a raw int level or a TraceSectionEnum section. The section overloads
 * only cast the section to its number and call the int overload, so a section and the equal number
 * trace identically. TR_SET_MODULE passes its trace key through unchanged.
 */
using System;
using AgtVoyTraceMe = Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe;

namespace Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace
{
    /// <summary>
    /// The trace sections of the instrument status pane, used as trace levels: public calls, UI events, engine events,
    /// driver data store, direct dashboard calls and the status poll.
    /// </summary>
    internal enum TraceSectionEnum
    {
        /// <summary>
        /// The numbers are the levels that get passed on. Value 2 has no member here, so it can
        /// only be traced through the int overloads.
        /// </summary>
        TR_PUBLIC = 1,
        TR_EVENT = 3,
        TR_DEMONACQ = 4,
        TR_DATASTORE = 5,
        TR_DIRECTAPICALL = 6,
        TR_POLLTIMER = 7
    }

    /// <summary>
    /// The pane's trace calls by section or by numeric level; both go to the part's TraceMe (AgtVoyTrace).
    /// </summary>
    internal static class TraceMe
    {
        public static void TR_SET_MODULE(string traceKey) { AgtVoyTraceMe.TR_SET_MODULE(traceKey); }

        public static void Entry(int level, string functionName) { AgtVoyTraceMe.Entry(level, functionName); }
        /// <summary>
        /// For example, Entry(TraceSectionEnum.TR_EVENT, name) becomes Entry(3, name).
        /// </summary>
        public static void Entry(TraceSectionEnum section, string functionName) { Entry((int)section, functionName); }

        public static void Exit(int level, string functionName) { AgtVoyTraceMe.Exit(level, functionName); }
        public static void Exit(TraceSectionEnum section, string functionName) { Exit((int)section, functionName); }

        /// <summary>
        /// TracePrint has only the int form, so pass (int)section to trace by section.
        /// </summary>
        public static void TracePrint(int level, string functionName, string message) { AgtVoyTraceMe.TracePrint(level, functionName, message); }

        /// <summary>
        /// The message and formatArgs reach the underlying TraceInfo unchanged, and any formatting
        /// happens there.
        /// </summary>
        public static void TraceInfo(int level, string functionName, string message, params object[] formatArgs) { AgtVoyTraceMe.TraceInfo(level, functionName, message, formatArgs); }
        public static void TraceInfo(TraceSectionEnum section, string functionName, string message, params object[] formatArgs) { TraceInfo((int)section, functionName, message, formatArgs); }

        public static void TraceWarning(int level, string functionName, string message, params object[] formatArgs) { AgtVoyTraceMe.TraceWarning(level, functionName, message, formatArgs); }
        public static void TraceWarning(TraceSectionEnum section, string functionName, string message, params object[] formatArgs) { TraceWarning((int)section, functionName, message, formatArgs); }

        public static void TraceError(int level, string functionName, string message, params object[] formatArgs) { AgtVoyTraceMe.TraceError(level, functionName, message, formatArgs); }
        public static void TraceError(TraceSectionEnum section, string functionName, string message, params object[] formatArgs) { TraceError((int)section, functionName, message, formatArgs); }

        public static void TraceException(int level, string functionName, string message, params object[] formatArgs) { AgtVoyTraceMe.TraceException(level, functionName, message, formatArgs); }
        public static void TraceException(TraceSectionEnum section, string functionName, string message, params object[] formatArgs) { TraceException((int)section, functionName, message, formatArgs); }
        /// <summary>
        /// The Exception overloads pass the exception object itself in place of a message and
        /// format arguments.
        /// </summary>
        public static void TraceException(int level, string functionName, Exception ex) { AgtVoyTraceMe.TraceException(level, functionName, ex); }
        public static void TraceException(TraceSectionEnum section, string functionName, Exception ex) { TraceException((int)section, functionName, ex); }
    }
}
