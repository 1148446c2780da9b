/*
 * Groups trace level numbers into small static classes of int constants, so calls can pass a name
 * instead of a bare number.
 */
namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace
{
    // Trace levels the console's files pass to TraceMe (which takes an int level).

    internal static class TraceLevel
    {
        /// <summary>
        /// Several names share a value: Error and Exception are 1, and Info and Informational are
        /// 3. A level received as an int cannot tell them apart.
        /// </summary>
        public const int Off = 0, Error = 1, Exception = 1, Warning = 2, Info = 3, Informational = 3, Trace = 4, Debug = 5, Verbose = 6, Diagnostic = 7;
    }

    /// <summary>
    /// Within this namespace, the bare names TraceEventType, TraceLevel and Trace resolve to these
    /// classes rather than to any imported type of the same name. Types of the enclosing namespace
    /// are found before those from using directives.
    /// </summary>
    internal static class TraceEventType
    {
        public const int Error = 1, Warning = 2, Information = 3, Debug = 5, Verbose = 6;
    }

    internal static class VerbLevelEnum
    {
        public const int Level1 = 1, Level3 = 3, Level5 = 5, Level7 = 7;
    }

    internal static class TraceArea
    {
        public const int MassHunterConsole = 3, MassHunterConsoleVerbose = 6;
    }

    internal static class TraceCategories
    {
        public const int GUI = 3, GUI_Detail = 4, GUI_Debug = 5, GUI_Verbose = 6, GUI_Paint = 7;
    }

    internal static class TMSeverityLevel
    {
        public const int High = 1, Low = 3, Verbose = 6;
    }

    internal static class traceFileAndLvl
    {
        public const int UIDataDetail_TL1 = 1, UIInterfaceDetail_TL1 = 1, UIEvents_TL3 = 3, UIData_TL4 = 4;
    }

    /// <summary>
    /// Scope is reached as Trace.Scope.MainApp. StatusBar and CustomMenu both use 5.
    /// </summary>
    internal static class Trace
    {
        internal static class Scope
        {
            public const int MainApp = 3, StatusBar = 5, CustomMenu = 5, Timer = 6;
        }
    }
}
