namespace Agilent.MassSpectrometry.LCMSAcquisition.ZalriVik
{
    /// <summary>Trace levels of the column setup dialog's checks, which TraceMe takes as a number.</summary>
    internal static class TraceConstants
    {
        internal static class Level
        {
            public const int Events = 1;
            public const int FuncParms = 3;
            public const int FuncExit = 4;
        }
    }

    /// <summary>Trace level of the grid set-up steps (layouts, drop-downs, grid events).</summary>
    internal static class DebugLevel
    {
        public const int TEMP = 4;
        public const int MAX = 5;
    }

    /// <summary>Trace level of the dialog's informational messages.</summary>
    internal static class LogLevel
    {
        public const int Info = 2;
    }

    public partial class ColumnSetupControl
    {
        /// <summary>Trace level of reading the tagged and user columns at set-up.</summary>
        private const int traceLvlSetup = 1;
    }
}
